using System;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.Interfaces;

namespace Fenvolia.cSupport.Entities
{
	/// <summary>
	/// Represents a ConfigurationItemCustomNotification entity object.
	/// </summary>
	public class ConfigurationItemCustomNotification : ConfigurationItemCustomNotificationBase, IAttachmentContainer
		,ICustomNotification
	{
		#region Constructors

		public ConfigurationItemCustomNotification() : base() { }
		/// <summary>
		/// Supplies a fresh default span explicitly, matching what the base builds for null.
		/// </summary>
		public ConfigurationItemCustomNotification(Int32 identifier) : base(identifier, new ConfigurationItemCustomNotificationLoadSpan(false)) { }
		public ConfigurationItemCustomNotification(Int32 identifier, ConfigurationItemCustomNotificationLoadSpan configurationItemCustomNotificationLoadSpan) : base(identifier, configurationItemCustomNotificationLoadSpan) { }

		#endregion

		#region Internal Methods

		internal override void SetReadOnly()
		{
			base.SetReadOnly();
		}
		#endregion

		#region ICustomNotification Implmentation
		/// <summary>
		/// A plain auto-property outside the load span, so it is never lazily filled and never
		/// marked Dirty.
		/// </summary>
		public IncidentNotificationRecipient Recipients { get; set; }

		/// <summary>
		/// The events this notification is sent for, as ConfigurationItemNotificationEvent flags.
		/// A configuration item notification holds no event of its own: each configuration item
		/// type map that uses it names one. So this is the OR of the events of those maps, read
		/// on every call; a notification not saved yet, or used by no map, gives None.
		/// </summary>
		public long NotificationEventInt
		{
			get
			{
				int events = ConfigurationItemNotificationEvent.None;

				if (this.IsNew)
				{
					return events;
				}

				EntityQuery query = new EntityQuery();
				query.SearchFilters.Add(new EntityQuery.SearchFilterCriteria(false, "ConfigurationItemCustomNotification.Identifier", EntityQuery.SearchFilterCondition.Is, this.Identifier));

				ConfigurationItemTypeCustomNotificationMapLoadSpan loadSpan = new ConfigurationItemTypeCustomNotificationMapLoadSpan(false);
				loadSpan.NotificationEvent.Load = true;

				foreach (ConfigurationItemTypeCustomNotificationMap map in Fenvolia.cSupport.Services.ConfigurationItemTypeCustomNotificationMapCollectionService.Get(query, loadSpan))
				{
					events |= map.NotificationEvent;
				}

				return events;
			}
		}

		#endregion
	}
}
