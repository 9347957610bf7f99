/*
 * Records which parts of a ConfigurationItemTypeCustomNotificationMap load should include: three
 * scalar property flags and two nested loadspans for the related ConfigurationItemType and
 * ConfigurationItemCustomNotification. Every member is created lazily by its getter, so the
 * aggregate checks (LoadProperties, IsBaseDirty), Merge and LoadAllProperties all work without
 * null checks. The copy constructor takes a snapshot that can be changed apart from its source.
 * Merge folds another span into this one by OR-ing load flags, recursing into nested spans, and
 * then taking over the other span's states.
 */
using System;

namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
	/// <summary>
	/// Loadspan for the ConfigurationItemTypeCustomNotificationMap entity and other entities related to ConfigurationItemTypeCustomNotificationMap.
	/// </summary>
	public abstract class ConfigurationItemTypeCustomNotificationMapLoadSpanBase : LoadSpanBase
	{
		/// <summary>
		/// Scalar property flags stay null until their getter first runs; always read them through
		/// the properties.
		/// </summary>
		private LoadSpanProperty notificationEvent; 
		private LoadSpanProperty recipients; 
		private LoadSpanProperty maintenanceWarrantyRecipients; 
		/// <summary>
		/// Nested loadspans for related entities are null until the getter or the copy constructor
		/// creates them.
		/// </summary>
		private ConfigurationItemTypeLoadSpan configurationItemType;
		private ConfigurationItemCustomNotificationLoadSpan configurationItemCustomNotification;
		
		/// <summary>
		/// Create a loadspan by passing in an instance of the ConfigurationItemTypeCustomNotificationMap loadspan.
		/// This constructor is used to copy an instance of the loadspan to enable changes without
		/// propagating the changes back to the original loadspan instance.
		/// </summary>
		protected ConfigurationItemTypeCustomNotificationMapLoadSpanBase( ConfigurationItemTypeCustomNotificationMapLoadSpanBase loadSpan ) : this (false, null ) 
		{
			// The chained (false, null) constructor leaves the copy unbound to any instantiating
			// loadspan, so only the Load flags are copied over here.
			Load = loadSpan.Load;
			NotificationEvent.Load = loadSpan.NotificationEvent.Load;
			Recipients.Load = loadSpan.Recipients.Load;
			MaintenanceWarrantyRecipients.Load = loadSpan.MaintenanceWarrantyRecipients.Load;
			// A nested span is deep-copied only when the source loads it; otherwise the field
			// stays null and a later read of the getter creates a fresh unloaded span owned by
			// this copy. Reading the source's getter may itself create an empty nested span on the
			// source.
			if( loadSpan.ConfigurationItemType.Load )
			{
				configurationItemType = new ConfigurationItemTypeLoadSpan( loadSpan.ConfigurationItemType );
			}
				
			if( loadSpan.ConfigurationItemCustomNotification.Load )
			{
				configurationItemCustomNotification = new ConfigurationItemCustomNotificationLoadSpan( loadSpan.ConfigurationItemCustomNotification );
			}
				
		}
		
		/// <summary>
		/// Create a new ConfigurationItemTypeCustomNotificationMap loadspan.
		/// </summary>
		/// <param name="loadAllProperties">Include all ConfigurationItemTypeCustomNotificationMap properties in the load.</param> 
		/// <param name="instantiatingLoadSpan">The currently bound loadspan instance.</param> 
		protected ConfigurationItemTypeCustomNotificationMapLoadSpanBase( bool loadAllProperties, LoadSpanBase instantiatingLoadSpan ) : base( loadAllProperties, instantiatingLoadSpan ) {}

		#region Load Span Properties
		
		/// <summary>
        /// The ConfigurationItemTypeCustomNotificationMap.NotificationEvent.
		/// </summary>
		public LoadSpanProperty NotificationEvent
		{
            get
            {
                // The new property is owned by this loadspan, and each read after the first
                // returns the same instance.
                if( notificationEvent == null )
                {
                    notificationEvent = new LoadSpanProperty( this );
                }

                return notificationEvent;
            }
        }
		
		/// <summary>
        /// The ConfigurationItemTypeCustomNotificationMap.Recipients.
		/// </summary>
		public LoadSpanProperty Recipients
		{
            get
            {
                if( recipients == null )
                {
                    recipients = new LoadSpanProperty( this );
                }

                return recipients;
            }
        }
		
		/// <summary>
        /// The ConfigurationItemTypeCustomNotificationMap.MaintenanceWarrantyRecipients.
		/// </summary>
		public LoadSpanProperty MaintenanceWarrantyRecipients
		{
            get
            {
                if( maintenanceWarrantyRecipients == null )
                {
                    maintenanceWarrantyRecipients = new LoadSpanProperty( this );
                }

                return maintenanceWarrantyRecipients;
            }
        }
		
        /// <summary>
        /// The ConfigurationItemTypeCustomNotificationMap.ConfigurationItemType
        /// </summary>
        public ConfigurationItemTypeLoadSpan ConfigurationItemType
        {
            get
            {
                if( configurationItemType == null )
                {
                    // Passing false means no properties of the related type are preselected, and
                    // this is the instantiating loadspan.
                    configurationItemType = new ConfigurationItemTypeLoadSpan( false, this );
                }

                return configurationItemType;
            }
        }
		
        /// <summary>
        /// The ConfigurationItemTypeCustomNotificationMap.ConfigurationItemCustomNotification
        /// </summary>
        public ConfigurationItemCustomNotificationLoadSpan ConfigurationItemCustomNotification
        {
            get
            {
                if( configurationItemCustomNotification == null )
                {
                    configurationItemCustomNotification = new ConfigurationItemCustomNotificationLoadSpan( false, this );
                }

                return configurationItemCustomNotification;
            }
        }
		

		#region Extensions
		#endregion
		#endregion
		
		#region Generated Code
		#region Implementation

		/// <summary>
		/// True when any scalar flag or nested span's own Load flag is set. For example, with only
		/// ConfigurationItemType.Load set it returns true. Evaluating it creates every member that
		/// is still null.
		/// </summary>
		internal virtual bool LoadProperties 
		{
            get 
			{
            	return ( this.NotificationEvent.Load ||  
                         this.Recipients.Load ||  
                         this.MaintenanceWarrantyRecipients.Load ||  
                         this.ConfigurationItemType.Load ||  
                         this.ConfigurationItemCustomNotification.Load ||  
                         false );
			}
        }
        
        /// <summary>
        /// True if any scalar property or nested span reports LoadSpanState.Dirty; evaluation stops
        /// at the first dirty one.
        /// </summary>
        internal bool IsBaseDirty
        {
            get 
            {
                return ( NotificationEvent.State.Equals( LoadSpanState.Dirty ) ||
                         Recipients.State.Equals( LoadSpanState.Dirty ) ||
                         MaintenanceWarrantyRecipients.State.Equals( LoadSpanState.Dirty ) ||
                         ConfigurationItemType.State.Equals( LoadSpanState.Dirty ) ||
                         ConfigurationItemCustomNotification.State.Equals( LoadSpanState.Dirty ) ||
                         false );
            }
        }

		/// <summary>
		/// Load flags are only ever widened: a flag that is true on this span stays true, and one
		/// that is true only on the incoming span becomes true here.
		/// </summary>
		internal virtual void Merge( ConfigurationItemTypeCustomNotificationMapLoadSpan loadSpan )
		{
			this.NotificationEvent.Load = this.NotificationEvent.Load || loadSpan.NotificationEvent.Load;
			this.Recipients.Load = this.Recipients.Load || loadSpan.Recipients.Load;
			this.MaintenanceWarrantyRecipients.Load = this.MaintenanceWarrantyRecipients.Load || loadSpan.MaintenanceWarrantyRecipients.Load;
			// A nested span is merged only if the incoming span loads it, so an unloaded incoming
			// nested span leaves this one's flags as they are.
			if( loadSpan.ConfigurationItemType.Load )
			{
				this.ConfigurationItemType.Merge( loadSpan.ConfigurationItemType );
			}
			
			if( loadSpan.ConfigurationItemCustomNotification.Load )
			{
				this.ConfigurationItemCustomNotification.Merge( loadSpan.ConfigurationItemCustomNotification );
			}
			
			// States are overwritten with the incoming ones after the load flags are merged,
			// whether or not the incoming span loads each member, so the last merged span's states
			// win.
			this.NotificationEvent.SetState(loadSpan.NotificationEvent.State);
			this.Recipients.SetState(loadSpan.Recipients.State);
			this.MaintenanceWarrantyRecipients.SetState(loadSpan.MaintenanceWarrantyRecipients.State);
			this.ConfigurationItemType.SetState(loadSpan.ConfigurationItemType.State);
			this.ConfigurationItemCustomNotification.SetState(loadSpan.ConfigurationItemCustomNotification.State);
		}
        #endregion
		
		/// <summary>
		/// Set all load properties for the loadspan to true.
		/// </summary>
        public override void LoadAllProperties() 
        {
			// Only the nested spans' own Load flags are set here; their inner properties are not
			// switched on, because their LoadAllProperties is not called.
			this.NotificationEvent.Load = true; 
			this.Recipients.Load = true; 
			this.MaintenanceWarrantyRecipients.Load = true; 
			this.ConfigurationItemType.Load = true; 
			this.ConfigurationItemCustomNotification.Load = true; 
        }
		#endregion
	}
}
