using System;
using System.Web;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;

namespace Fenvolia.cSupport.Entities.LoadSpans
{
	/// <summary>
	/// Holds information about which properties and descendents to load on an entity.
	/// </summary>
	public class ConfigurationItemTypeLoadSpan : ConfigurationItemTypeLoadSpanBase
	{
		/// <summary>
		/// Collections known only to this class. Each stays null until first read or until the
		/// clone constructor copies it.
		/// </summary>
		private ConfigurationItemStatusLoadSpan statuses;
		private ConfigurationItemRelationshipLoadSpan relationships;
		private ConfigurationItemTypeCustomNotificationMapLoadSpan customNotifications;
		
		/// <summary>
		/// Instantiates a new ConfigurationItemTypeLoadSpan.
		/// </summary>
		public ConfigurationItemTypeLoadSpan() : this(false, null)
		{
		}

		/// <summary>
		/// Instantiates a new ConfigurationItemTypeLoadSpan.
		/// </summary>
		/// <param name="loadAllProperties">Indicates whether writing this load span should automatically load all properties and descendants.</param>
		public ConfigurationItemTypeLoadSpan(bool loadAllProperties) : this(loadAllProperties, null)
		{
		}
	
		internal ConfigurationItemTypeLoadSpan(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan)
		{
		}

		/// <summary>
		/// Creates a clone of the supplied load span.
		/// </summary>
		internal ConfigurationItemTypeLoadSpan(ConfigurationItemTypeLoadSpan loadSpan) : base(loadSpan)
		{
			
			// base(loadSpan) has already copied the base flags and default children. Each
			// collection here is copied only if the source loads it, otherwise left null until
			// first read.
			if(loadSpan.Statuses.Load)
			{
				statuses = new ConfigurationItemStatusLoadSpan(loadSpan.Statuses);
			}
			if(loadSpan.Relationships.Load)
			{
				relationships = new ConfigurationItemRelationshipLoadSpan(loadSpan.Relationships);
			}
			if(loadSpan.CustomNotifications.Load)
			{
				customNotifications = new ConfigurationItemTypeCustomNotificationMapLoadSpan(loadSpan.CustomNotifications);
			}
		}
		
		
		public ConfigurationItemStatusLoadSpan Statuses
		{
			get
			{
				if(statuses == null)
				{
					statuses = new ConfigurationItemStatusLoadSpan(false, this);
				}
				return statuses;
			}
		}
		public ConfigurationItemRelationshipLoadSpan Relationships
		{
			get
			{
				if(relationships == null)
				{
					relationships = new ConfigurationItemRelationshipLoadSpan(false, this);
				}
				return relationships;
			}
		}
		public ConfigurationItemTypeCustomNotificationMapLoadSpan CustomNotifications
		{
			get
			{
				if(customNotifications == null)
				{
					customNotifications = new ConfigurationItemTypeCustomNotificationMapLoadSpan(false, this);
				}
				return customNotifications;
			}
		}
		internal override bool LoadProperties
		{
			get
			{
				// Adds the collections to the base test; each term creates its child if it is
				// still null.
				return base.LoadProperties
					 || Statuses.Load
					 || Relationships.Load
					 || CustomNotifications.Load;
			}
		}

		public bool IsDirty
		{
			get
			{
				// base. selects the inherited internal property; without it the name resolves to
				// the private IsBaseDirty declared in this class.
				return base.IsBaseDirty
					 || Statuses.State.Equals(LoadSpanState.Dirty)
					 || Relationships.State.Equals(LoadSpanState.Dirty)
					 || CustomNotifications.State.Equals(LoadSpanState.Dirty);
			}
		}
		
		private bool IsBaseDirty
		{
			get
			{
				return true;
			}
		}
		
		/// <summary>
		/// Base flags and children are merged first, then the collections. The collection states
		/// are copied from the argument only after their own merges.
		/// </summary>
		internal override void Merge(ConfigurationItemTypeLoadSpan loadSpan)
		{
			base.Merge(loadSpan);
			
			if(loadSpan.Statuses.Load)
			{
				Statuses.Merge(loadSpan.Statuses);
			}
			if(loadSpan.Relationships.Load)
			{
				Relationships.Merge(loadSpan.Relationships);
			}
			if(loadSpan.CustomNotifications.Load)
			{
				CustomNotifications.Merge(loadSpan.CustomNotifications);
			}
			
			// set states now, so that we get a chance to merge dirty ones into our own states before setting the state to match.
			Statuses.SetState(loadSpan.Statuses.State);
			Relationships.SetState(loadSpan.Relationships.State);
			CustomNotifications.SetState(loadSpan.CustomNotifications.State);
		}

		
		public override void LoadAllProperties()
		{
			base.LoadAllProperties();
			
			// Only the collections' own Load flags are set here.
			Statuses.Load = true;
			Relationships.Load = true;
			CustomNotifications.Load = true;
			
		}
	}
}
