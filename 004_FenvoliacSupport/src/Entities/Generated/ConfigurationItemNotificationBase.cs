/*
 * Holds a configuration item notification's column values and three referenced entities, and loads
 * each one lazily through a per-property load span. When a persisted entity is read and that
 * property's part is still NotLoaded, the getter flags the part, logs the first lazy load and
 * calls ConfigurationItemNotificationService.Fill on this entity before returning the field.
 * Setters first check editability, then mark the part Loaded during a load, or Dirty when the
 * value changed or was never loaded. Referenced entities are bound to this entity's sub-spans and
 * made read-only whenever they are created or assigned here.
 */
using System;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Generated 
{
	/// <summary>
	/// Base class for the <see cref="ConfigurationItemNotification"/> class.  This code generated class
	/// provides the following public members for each database
	/// column that exists on <see cref="gardenor_dbConfigurationItemNotification"/>:
	/// <list type="bullet">
	/// <item><description>ConfigurationItem property</description></item>
	/// <item><description>InitiatingSupportRep property</description></item>
	/// <item><description>PreviousStatus property</description></item>
	/// <item><description>DateCreated property</description></item>
	/// <item><description>Message property</description></item>
	/// <item><description>NotificationEvent property</description></item>
	/// </list>
	/// </summary>
	public abstract class ConfigurationItemNotificationBase : EntityBase
	{
		#region MEMBERS

		/// <summary>
		/// Holds per-property load and dirty state; the constructor always assigns it, and
		/// SetLoadSpan can replace it with a span object shared with another entity.
		/// </summary>
		private ConfigurationItemNotificationLoadSpan loadSpan;
		/// <summary>
		/// The referenced entities stay null until they are assigned, filled or first read; on a
		/// read the getters put an empty read-only placeholder here.
		/// </summary>
		protected ConfigurationItem configurationItem;
		protected SupportRepresentative initiatingSupportRep;
		protected ConfigurationItemStatus previousStatus;

		#endregion

		#region PROPERTIES

		/// <summary>
		/// Gets the load span.
		/// </summary>
		public ConfigurationItemNotificationLoadSpan LoadSpan {
			get
			{
				// Creates an empty span if none is set, so callers never get null from LoadSpan.
				if (loadSpan == null) {
					loadSpan = new ConfigurationItemNotificationLoadSpan(false);
				}
				return loadSpan;
			}
		}

		/// <summary>
		/// Gets or sets the <see cref="DateCreated" />.
		/// </summary>
		public virtual System.DateTime DateCreated
		{
			get
			{
				// Only a persisted entity that is not being loaded and whose DateCreated part is
				// NotLoaded triggers a fill; a new entity just returns the field's default.
				if (!IsLoading && !IsNew && LoadSpan.DateCreated.State == LoadSpanState.NotLoaded)
				{
					// The Load flag marks this part as wanted; the log entry is written only while
					// the flag is still false, so later reads that fill again do not log again.
					if (!LoadSpan.DateCreated.Load)
					{
						LogLazyLoad();
						loadSpan.DateCreated.Load = true;
					}
					// The service takes the concrete ConfigurationItemNotification type, so this
					// cast throws for any other subclass.
					Fenvolia.cSupport.Services.ConfigurationItemNotificationService.Fill((ConfigurationItemNotification)this);
				}
				// Returns DateTime.MinValue if nothing has set the field.
				return dateCreated;
			}
			set
			{
				// Editability is checked before the span or the field is touched.
				VerifyIsEditable();
				System.DateTime compareValue = value;
				// During a load the value comes from storage, so the part becomes Loaded, not
				// Dirty; outside a load, an equal value on a loaded part leaves the state
				// unchanged.
				if (IsLoading)
				{
					LoadSpan.DateCreated.SetState(LoadSpanState.Loaded);
				}
				else if (LoadSpan.DateCreated.State == LoadSpanState.NotLoaded || dateCreated != compareValue)
				{
					LoadSpan.DateCreated.SetState(LoadSpanState.Dirty);
				}
				dateCreated = compareValue;
			}
		}
		/// <summary>
		/// Gets or sets the <see cref="Message" />.
		/// </summary>
		public virtual System.String Message
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.Message.State == LoadSpanState.NotLoaded)
				{
					if (!LoadSpan.Message.Load)
					{
						LogLazyLoad();
						loadSpan.Message.Load = true;
					}
					Fenvolia.cSupport.Services.ConfigurationItemNotificationService.Fill((ConfigurationItemNotification)this);
				}
				return message;
			}
			set
			{
				VerifyIsEditable();
				// Null becomes an empty string and other text is trimmed before the comparison, so
				// setting "  Disk full " stores "Disk full", and setting it again on a loaded part
				// does not mark it Dirty.
				System.String compareValue = value == null ? string.Empty : value.Trim();
				if (IsLoading)
				{
					LoadSpan.Message.SetState(LoadSpanState.Loaded);
				}
				else if (LoadSpan.Message.State == LoadSpanState.NotLoaded || message != compareValue)
				{
					LoadSpan.Message.SetState(LoadSpanState.Dirty);
				}
				message = compareValue;
			}
		}
		/// <summary>
		/// Gets or sets the <see cref="NotificationEvent" />.
		/// </summary>
		public virtual ConfigurationItemNotificationEvent NotificationEvent
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.NotificationEvent.State == LoadSpanState.NotLoaded)
				{
					if (!LoadSpan.NotificationEvent.Load)
					{
						LogLazyLoad();
						loadSpan.NotificationEvent.Load = true;
					}
					Fenvolia.cSupport.Services.ConfigurationItemNotificationService.Fill((ConfigurationItemNotification)this);
				}
				return notificationEvent;
			}
			set
			{
				VerifyIsEditable();
				// The default of an unset field is the enum's 0 value.
				ConfigurationItemNotificationEvent compareValue = value;
				if (IsLoading)
				{
					LoadSpan.NotificationEvent.SetState(LoadSpanState.Loaded);
				}
				else if (LoadSpan.NotificationEvent.State == LoadSpanState.NotLoaded || notificationEvent != compareValue)
				{
					LoadSpan.NotificationEvent.SetState(LoadSpanState.Dirty);
				}
				notificationEvent = compareValue;
			}
		}
		/// <summary>
		/// Gets or sets the <see cref="ConfigurationItem" />.
		/// </summary>
		public virtual ConfigurationItem ConfigurationItem
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.ConfigurationItem.State == LoadSpanState.NotLoaded)
				{
					if (!LoadSpan.ConfigurationItem.Load)
					{
						LogLazyLoad();
						LoadSpan.ConfigurationItem.Load = true;
					}
					Fenvolia.cSupport.Services.ConfigurationItemNotificationService.Fill((ConfigurationItemNotification)this);
				}
				// After any fill, a reference that is still missing is replaced by an empty
				// ConfigurationItem, so this getter never returns null.
				if (configurationItem == null)
				{
					this.configurationItem = new Fenvolia.cSupport.Entities.ConfigurationItem();
					// Folds the placeholder's own span into this entity's ConfigurationItem
					// sub-span, then points the placeholder at that sub-span, so both objects
					// track one state before the placeholder is locked.
					LoadSpan.ConfigurationItem.Merge(this.configurationItem.LoadSpan);
					this.configurationItem.SetLoadSpan(LoadSpan.ConfigurationItem);
					this.configurationItem.SetReadOnly();
				}
				return configurationItem;
			}
			set
			{
				VerifyIsEditable();
				ConfigurationItem compareValue = value;
				if (IsLoading)
				{
					LoadSpan.ConfigurationItem.SetState(LoadSpanState.Loaded);
				}
				else if (LoadSpan.ConfigurationItem.State == LoadSpanState.NotLoaded || configurationItem != compareValue)
				{
					LoadSpan.ConfigurationItem.SetState(LoadSpanState.Dirty);
				}
				configurationItem = compareValue;
				// Assigning null clears the reference; the next read then creates a placeholder.
				if (configurationItem != null)
				{
					// Rebinding happens only when the assigned entity does not already use this
					// sub-span, so assigning the same object twice does not merge twice.
					if (configurationItem.LoadSpan != LoadSpan.ConfigurationItem)
					{
						LoadSpan.ConfigurationItem.Merge(configurationItem.LoadSpan);
						configurationItem.SetLoadSpan(LoadSpan.ConfigurationItem);
					}
					// The caller's own object becomes read-only once it is assigned here.
					configurationItem.SetReadOnly();
				}
			}
		}
		/// <summary>
		/// Gets or sets the <see cref="InitiatingSupportRep" />.
		/// </summary>
		public virtual SupportRepresentative InitiatingSupportRep
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.InitiatingSupportRep.State == LoadSpanState.NotLoaded)
				{
					if (!LoadSpan.InitiatingSupportRep.Load)
					{
						LogLazyLoad();
						LoadSpan.InitiatingSupportRep.Load = true;
					}
					Fenvolia.cSupport.Services.ConfigurationItemNotificationService.Fill((ConfigurationItemNotification)this);
				}
				if (initiatingSupportRep == null)
				{
					// Same placeholder pattern as ConfigurationItem, but with the
					// InitiatingSupportRep sub-span.
					this.initiatingSupportRep = new Fenvolia.cSupport.Entities.SupportRepresentative();
					LoadSpan.InitiatingSupportRep.Merge(this.initiatingSupportRep.LoadSpan);
					this.initiatingSupportRep.SetLoadSpan(LoadSpan.InitiatingSupportRep);
					this.initiatingSupportRep.SetReadOnly();
				}
				return initiatingSupportRep;
			}
			set
			{
				VerifyIsEditable();
				SupportRepresentative compareValue = value;
				if (IsLoading)
				{
					LoadSpan.InitiatingSupportRep.SetState(LoadSpanState.Loaded);
				}
				else if (LoadSpan.InitiatingSupportRep.State == LoadSpanState.NotLoaded || initiatingSupportRep != compareValue)
				{
					LoadSpan.InitiatingSupportRep.SetState(LoadSpanState.Dirty);
				}
				initiatingSupportRep = compareValue;
				if (initiatingSupportRep != null)
				{
					if (initiatingSupportRep.LoadSpan != LoadSpan.InitiatingSupportRep)
					{
						LoadSpan.InitiatingSupportRep.Merge(initiatingSupportRep.LoadSpan);
						initiatingSupportRep.SetLoadSpan(LoadSpan.InitiatingSupportRep);
					}
					initiatingSupportRep.SetReadOnly();
				}
			}
		}
		/// <summary>
		/// Gets or sets the <see cref="PreviousStatus" />.
		/// </summary>
		public virtual ConfigurationItemStatus PreviousStatus
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.PreviousStatus.State == LoadSpanState.NotLoaded)
				{
					if (!LoadSpan.PreviousStatus.Load)
					{
						LogLazyLoad();
						LoadSpan.PreviousStatus.Load = true;
					}
					Fenvolia.cSupport.Services.ConfigurationItemNotificationService.Fill((ConfigurationItemNotification)this);
				}
				if (previousStatus == null)
				{
					// Same placeholder pattern, bound to the PreviousStatus sub-span.
					this.previousStatus = new Fenvolia.cSupport.Entities.ConfigurationItemStatus();
					LoadSpan.PreviousStatus.Merge(this.previousStatus.LoadSpan);
					this.previousStatus.SetLoadSpan(LoadSpan.PreviousStatus);
					this.previousStatus.SetReadOnly();
				}
				return previousStatus;
			}
			set
			{
				VerifyIsEditable();
				ConfigurationItemStatus compareValue = value;
				if (IsLoading)
				{
					LoadSpan.PreviousStatus.SetState(LoadSpanState.Loaded);
				}
				else if (LoadSpan.PreviousStatus.State == LoadSpanState.NotLoaded || previousStatus != compareValue)
				{
					LoadSpan.PreviousStatus.SetState(LoadSpanState.Dirty);
				}
				previousStatus = compareValue;
				if (previousStatus != null)
				{
					if (previousStatus.LoadSpan != LoadSpan.PreviousStatus)
					{
						LoadSpan.PreviousStatus.Merge(previousStatus.LoadSpan);
						previousStatus.SetLoadSpan(LoadSpan.PreviousStatus);
					}
					previousStatus.SetReadOnly();
				}
			}
		}

		#endregion

		#region METHODS

		internal void SetLoadSpan(ConfigurationItemNotificationLoadSpan loadSpan)
		{
			// Null is rejected, so the LoadSpan getter's fallback cannot be reached through this
			// path.
			if (loadSpan == null) throw new ArgumentNullException("loadSpan");
			// Keeps the reference as given, so the caller and this entity share one span object;
			// this differs from the constructor, which builds a new span.
			this.loadSpan = loadSpan;
		}

		/// <summary>
		/// This operation sets the entity in a read only state.  This means that the entity's properties and properties
		/// of any entity's that it contains cannot be modified.
		/// </summary>
		internal override void SetReadOnly()
		{
			// Locks the base state first, then only the children already created; children created
			// or assigned later are locked by the getters and setters themselves.
			base.SetReadOnly();
			if (this.configurationItem != null) this.configurationItem.SetReadOnly();
			if (this.initiatingSupportRep != null) this.initiatingSupportRep.SetReadOnly();
			if (this.previousStatus != null) this.previousStatus.SetReadOnly();
		}

		#endregion

		#region CONSTRUCTORS

		/// <summary>
		/// Initializes a new instance of the <see cref="ConfigurationItemNotification"/> class.
		/// </summary>
		public ConfigurationItemNotificationBase() : this(0, null) { }

		/// <summary>
		/// Initializes a new instance of the <see cref="ConfigurationItemNotification"/> class.
		/// </summary>
		/// <param name="identifier">The primary key value.</param>
		public ConfigurationItemNotificationBase(System.Int32 identifier) : this(identifier, null) { }

		/// <summary>
		/// Initializes a new instance of the <see cref="ConfigurationItemNotification"/> class.
		/// </summary>
		/// <param name="identifier">The primary key value.</param>
		/// <param name="configurationItemNotificationLoadSpan">The load span.</param>
		public ConfigurationItemNotificationBase(System.Int32 identifier, ConfigurationItemNotificationLoadSpan configurationItemNotificationLoadSpan) : base(identifier)
		{
			// A null span gives a fresh span built with false; a supplied span is passed to a new
			// span's constructor instead of being kept.
			if (configurationItemNotificationLoadSpan == null) {
				this.loadSpan = new ConfigurationItemNotificationLoadSpan(false);
			} else {
				this.loadSpan = new ConfigurationItemNotificationLoadSpan(configurationItemNotificationLoadSpan);
			}
		}

		#endregion

		#region MEMBERS

		/// <summary>
		/// These are the values getters return on a new entity or before a fill: DateTime.MinValue,
		/// an empty string and the enum's 0 value.
		/// </summary>
		protected System.DateTime dateCreated = System.DateTime.MinValue;
		protected System.String message = string.Empty;
		protected ConfigurationItemNotificationEvent notificationEvent = (ConfigurationItemNotificationEvent)0;

		#endregion
	}
}
