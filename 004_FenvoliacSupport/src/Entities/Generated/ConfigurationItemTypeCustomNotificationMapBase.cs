/*
 * Generated base for an entity that holds three enum settings and references to a
 * ConfigurationItemType and a ConfigurationItemCustomNotification. Each getter calls
 * ConfigurationItemTypeCustomNotificationMapService.Fill when its load-span part is NotLoaded and
 * the entity is neither new nor loading. Setters record Loaded during a load and Dirty otherwise.
 * Both referenced objects are given this entity's matching sub-span and are made read-only
 * whenever they are created or assigned, so they can be read but not edited through this entity.
 * SetReadOnly cascades to whichever references are present.
 */
using System;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Entities.Generated
{
	/// <summary>
	/// Base entity class for the ConfigurationItemTypeCustomNotificationMap data object.
	/// </summary>
	public abstract class ConfigurationItemTypeCustomNotificationMapBase : EntityBase
	{
		/// <summary>
		/// Null until loaded or assigned, or until a getter replaces null with an empty
		/// placeholder.
		/// </summary>
		protected ConfigurationItemType configurationItemType = null;
		protected ConfigurationItemCustomNotification configurationItemCustomNotification = null;
		
		/// <summary>
		/// Per-part load state; every constructor sets it, and SetLoadSpan replaces it but refuses
		/// null.
		/// </summary>
		private ConfigurationItemTypeCustomNotificationMapLoadSpan loadSpan = null;
		/// <summary>
		/// Initializes a new instance of this class.
		/// </summary>
        public ConfigurationItemTypeCustomNotificationMapBase() : this(0)
		{
		}
		
		/// <summary>
		/// Initializes a new instance of this class.
		/// </summary>
		/// <param name="identifier">The value for the Identifier.</param>
		public ConfigurationItemTypeCustomNotificationMapBase(int identifier) : this(identifier, (ConfigurationItemTypeCustomNotificationMapLoadSpan)null)
		{
		}
		
		/// <summary>
		/// The settings start at None, which is what reads return on a new entity, since the
		/// getters never call Fill for a new entity.
		/// </summary>
		protected ConfigurationItemNotificationEvent notificationEvent = ConfigurationItemNotificationEvent.None;
		protected ConfigurationItemRecipient recipients = ConfigurationItemRecipient.None;
		protected ConfigurationItemMaintenanceWarrantyRecipient maintenanceWarrantyRecipients = ConfigurationItemMaintenanceWarrantyRecipient.None;
		/// <summary>
		/// Initializes a new instance of this class.
		/// </summary>
		/// <param name="identifier">The value for the Identifier.</param>
		/// <param name="configurationItemTypeCustomNotificationMapLoadSpan">Identifies what data to load.</param>
		public ConfigurationItemTypeCustomNotificationMapBase(int identifier, ConfigurationItemTypeCustomNotificationMapLoadSpan configurationItemTypeCustomNotificationMapLoadSpan) : base(identifier)
		{
			// A null span yields a fresh one built with false; otherwise a new instance is built
			// from the given span, so the entity does not keep the caller's object itself.
			if (configurationItemTypeCustomNotificationMapLoadSpan == null)
			{
				loadSpan = new ConfigurationItemTypeCustomNotificationMapLoadSpan(false);
			}
			else
			{
				loadSpan = new ConfigurationItemTypeCustomNotificationMapLoadSpan(configurationItemTypeCustomNotificationMapLoadSpan);
			}
		}
		
		/// <summary>
		/// Gets the <see cref="Fenvolia.cSupport.Entities.LoadSpans.ConfigurationItemTypeCustomNotificationMapLoadSpan">LoadSpan</see> for this object.
		/// </summary>
		public ConfigurationItemTypeCustomNotificationMapLoadSpan LoadSpan
		{
			get
			{
				if (loadSpan == null)
				{
					loadSpan = new ConfigurationItemTypeCustomNotificationMapLoadSpan(false);
				}
				return loadSpan;
			}
		}
		
		public virtual ConfigurationItemNotificationEvent NotificationEvent
		{
			get
			{
				// Fill runs only when the entity is not new, not mid-load and this part is still
				// NotLoaded.
				if (!IsLoading && !IsNew && LoadSpan.NotificationEvent.State == LoadSpanState.NotLoaded)
				{
					if (!LoadSpan.NotificationEvent.Load)
					{
						LogLazyLoad();
						// The field is used directly because reading LoadSpan in the condition
						// above has already ensured it is not null.
						loadSpan.NotificationEvent.Load = true;
					}
					
					
					// The cast requires this object to be a
					// ConfigurationItemTypeCustomNotificationMap; any other subclass makes it
					// throw InvalidCastException.
					ConfigurationItemTypeCustomNotificationMapService.Fill((ConfigurationItemTypeCustomNotificationMap)this);
				}
				
				return notificationEvent;
			}
            set
            {
				VerifyIsEditable();
				
				ConfigurationItemNotificationEvent c = value;
				
				// During a load the part becomes Loaded; afterwards a write marks it Dirty if the
				// part was never loaded or the value differs. Example: assigning None to a
				// never-loaded NotificationEvent marks it Dirty even though the field already
				// holds None.
				if (IsLoading)
				{
					LoadSpan.NotificationEvent.SetState(LoadSpanState.Loaded);
				}
				else if (LoadSpan.NotificationEvent.State == LoadSpanState.NotLoaded || this.notificationEvent != c)
				{
					LoadSpan.NotificationEvent.SetState(LoadSpanState.Dirty);
				}
				
				this.notificationEvent = c;
			}
		}
		public virtual ConfigurationItemRecipient Recipients
		{
			get
			{
				// Same load and dirty rules as NotificationEvent, driven by the Recipients part.
				if (!IsLoading && !IsNew && LoadSpan.Recipients.State == LoadSpanState.NotLoaded)
				{
					if (!LoadSpan.Recipients.Load)
					{
						LogLazyLoad();
						loadSpan.Recipients.Load = true;
					}
					
					
					ConfigurationItemTypeCustomNotificationMapService.Fill((ConfigurationItemTypeCustomNotificationMap)this);
				}
				
				return recipients;
			}
            set
            {
				VerifyIsEditable();
				
				ConfigurationItemRecipient c = value;
				
				if (IsLoading)
				{
					LoadSpan.Recipients.SetState(LoadSpanState.Loaded);
				}
				else if (LoadSpan.Recipients.State == LoadSpanState.NotLoaded || this.recipients != c)
				{
					LoadSpan.Recipients.SetState(LoadSpanState.Dirty);
				}
				
				this.recipients = c;
			}
		}
		public virtual ConfigurationItemMaintenanceWarrantyRecipient MaintenanceWarrantyRecipients
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.MaintenanceWarrantyRecipients.State == LoadSpanState.NotLoaded)
				{
					if (!LoadSpan.MaintenanceWarrantyRecipients.Load)
					{
						LogLazyLoad();
						loadSpan.MaintenanceWarrantyRecipients.Load = true;
					}
					
					
					ConfigurationItemTypeCustomNotificationMapService.Fill((ConfigurationItemTypeCustomNotificationMap)this);
				}
				
				return maintenanceWarrantyRecipients;
			}
            set
            {
				VerifyIsEditable();
				
				ConfigurationItemMaintenanceWarrantyRecipient c = value;
				
				if (IsLoading)
				{
					LoadSpan.MaintenanceWarrantyRecipients.SetState(LoadSpanState.Loaded);
				}
				else if (LoadSpan.MaintenanceWarrantyRecipients.State == LoadSpanState.NotLoaded || this.maintenanceWarrantyRecipients != c)
				{
					LoadSpan.MaintenanceWarrantyRecipients.SetState(LoadSpanState.Dirty);
				}
				
				this.maintenanceWarrantyRecipients = c;
			}
		}

        public virtual ConfigurationItemType ConfigurationItemType
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.ConfigurationItemType.State == LoadSpanState.NotLoaded)
				{
					if (!LoadSpan.ConfigurationItemType.Load)
					{
						LogLazyLoad();
						LoadSpan.ConfigurationItemType.Load = true;
					}
					
					
			        ConfigurationItemTypeCustomNotificationMapService.Fill((ConfigurationItemTypeCustomNotificationMap)this);
				}

				// If Fill supplied no type, an empty placeholder is created so the getter never
				// returns null; it shares this entity's sub-span and is made read-only at once.
				if (configurationItemType == null)
				{
					configurationItemType = new ConfigurationItemType();
					LoadSpan.ConfigurationItemType.Merge(configurationItemType.LoadSpan);
					configurationItemType.SetLoadSpan(LoadSpan.ConfigurationItemType);
					configurationItemType.SetReadOnly();
				}

				return configurationItemType;
			}
            set
            {
				VerifyIsEditable();
				
				ConfigurationItemType c = value;
				
				if (IsLoading)
				{
					LoadSpan.ConfigurationItemType.SetState(LoadSpanState.Loaded);
				}
				else if (LoadSpan.ConfigurationItemType.State == LoadSpanState.NotLoaded || this.configurationItemType != c)
				{
					LoadSpan.ConfigurationItemType.SetState(LoadSpanState.Dirty);
				}

				this.configurationItemType = c;
				
				if (configurationItemType != null)
				{
					// The sub-span is swapped in only when the assigned object does not already
					// use it.
					if (configurationItemType.LoadSpan != LoadSpan.ConfigurationItemType)
					{
						LoadSpan.ConfigurationItemType.Merge(configurationItemType.LoadSpan);
						configurationItemType.SetLoadSpan(LoadSpan.ConfigurationItemType);
					}

					// SetReadOnly is called on the very object passed in, so the caller's instance
					// becomes read-only too, along with any of its collections that already exist.
					configurationItemType.SetReadOnly();
				}
			}
		}
        /// <summary>
        /// Same pattern as ConfigurationItemType, using the notification part of the load span.
        /// </summary>
        public virtual ConfigurationItemCustomNotification ConfigurationItemCustomNotification
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.ConfigurationItemCustomNotification.State == LoadSpanState.NotLoaded)
				{
					if (!LoadSpan.ConfigurationItemCustomNotification.Load)
					{
						LogLazyLoad();
						LoadSpan.ConfigurationItemCustomNotification.Load = true;
					}
					
					
			        ConfigurationItemTypeCustomNotificationMapService.Fill((ConfigurationItemTypeCustomNotificationMap)this);
				}

				if (configurationItemCustomNotification == null)
				{
					configurationItemCustomNotification = new ConfigurationItemCustomNotification();
					LoadSpan.ConfigurationItemCustomNotification.Merge(configurationItemCustomNotification.LoadSpan);
					configurationItemCustomNotification.SetLoadSpan(LoadSpan.ConfigurationItemCustomNotification);
					configurationItemCustomNotification.SetReadOnly();
				}

				return configurationItemCustomNotification;
			}
            set
            {
				VerifyIsEditable();
				
				ConfigurationItemCustomNotification c = value;
				
				if (IsLoading)
				{
					LoadSpan.ConfigurationItemCustomNotification.SetState(LoadSpanState.Loaded);
				}
				else if (LoadSpan.ConfigurationItemCustomNotification.State == LoadSpanState.NotLoaded || this.configurationItemCustomNotification != c)
				{
					LoadSpan.ConfigurationItemCustomNotification.SetState(LoadSpanState.Dirty);
				}

				this.configurationItemCustomNotification = c;
				
				if (configurationItemCustomNotification != null)
				{
					if (configurationItemCustomNotification.LoadSpan != LoadSpan.ConfigurationItemCustomNotification)
					{
						LoadSpan.ConfigurationItemCustomNotification.Merge(configurationItemCustomNotification.LoadSpan);
						configurationItemCustomNotification.SetLoadSpan(LoadSpan.ConfigurationItemCustomNotification);
					}

					configurationItemCustomNotification.SetReadOnly();
				}
			}
		}

		/// <summary>
		/// Lets a parent entity make this one share its sub-span; a null span throws
		/// ArgumentNullException.
		/// </summary>
		internal void SetLoadSpan(ConfigurationItemTypeCustomNotificationMapLoadSpan loadSpan)
		{
			if (loadSpan == null)
			{
				throw new ArgumentNullException("loadSpan");
			}
			
			this.loadSpan = loadSpan;
		}
		/// <summary>
		/// Sets the Readonly property of all child objects.
		/// </summary>
		internal override void SetReadOnly()
		{
			// Cascades to references already present; placeholders created later are made
			// read-only in their getters.
			base.SetReadOnly();
			
			if (configurationItemType != null)
			{
				configurationItemType.SetReadOnly();
			}
			if (configurationItemCustomNotification != null)
			{
				configurationItemCustomNotification.SetReadOnly();
			}
		}
	}
}
