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

		#endregion
	}
}
