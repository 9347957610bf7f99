/*
 * Generated base for the custom-notification entity, holding subject, message, an attachments
 * flag, a Guid and a delivery priority. Each field has a state in the load span. Reading an
 * Uninitialized field of a saved entity outside loading flags it and calls
 * ConfigurationItemCustomNotificationService.Fill. Writes made while IsLoading mark a field
 * Loaded, and outside writes mark it Dirty when first or changed. No related entities are held, so
 * read-only status covers only the entity itself.
 */
using System;
using System.Data.SqlTypes;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Entities.Generated
{
	/// <summary>
	/// The base implementation of a ConfigurationItemCustomNotification.
	///	This class should never be modified. Instead extend the class
	///	Fenvolia.cSupport.Entities.ConfigurationItemCustomNotification.
	/// </summary>
    public abstract class ConfigurationItemCustomNotificationBase : EntityBase
    {
		#region Member Variables
		protected string subject = String.Empty;
		protected string message = String.Empty;
		protected bool includeAttachments = false;
		protected Guid guid = Guid.Empty;
		/// <summary>
		/// Starts as (EmailPriority)(-1) rather than the enum's zero value.
		/// </summary>
		protected Fenvolia.cSupport.Entities.EmailPriority deliveryPriority = (Fenvolia.cSupport.Entities.EmailPriority) (-1); 
		private ConfigurationItemCustomNotificationLoadSpan loadSpan;
		#endregion

		#region Constructors
		public ConfigurationItemCustomNotificationBase() : this(0) { }
		public ConfigurationItemCustomNotificationBase(Int32 identifier) : this(identifier, null) { }
		/// <summary>
		/// A null span is replaced by a default built with false; any other is used to build a new
		/// span, so later edits to the caller's span do not reach this entity.
		/// </summary>
		public ConfigurationItemCustomNotificationBase(Int32 identifier, ConfigurationItemCustomNotificationLoadSpan configurationItemCustomNotificationLoadSpan) : base(identifier)
		{
			if(configurationItemCustomNotificationLoadSpan == null)
			{
				this.loadSpan = new ConfigurationItemCustomNotificationLoadSpan(false);
			}
			else
			{
				this.loadSpan = new ConfigurationItemCustomNotificationLoadSpan(configurationItemCustomNotificationLoadSpan);
			}
		}
		#endregion

		#region LoadSpan Property
		/// <summary>
		/// Falls back to a new default span only when the field is null.
		/// </summary>
		public ConfigurationItemCustomNotificationLoadSpan LoadSpan
		{
			get
			{
				if(this.loadSpan == null)
				{
					this.loadSpan = new ConfigurationItemCustomNotificationLoadSpan(false);
				}
				return this.loadSpan;
			}
		}
		#endregion

		#region Public Properties
		public virtual string Subject
		{
			get
			{
				// Unsaved or loading entities return their field directly, so a new notification
				// reads an empty subject with no service call.
				if ((this.IsLoading == false) && (this.IsNew == false) && (this.LoadSpan.Subject.State == LoadSpanState.Uninitialized))
				{
					// The load span did not include this field, so the lazy read is logged and the
					// field flagged before Fill runs.
					if(this.LoadSpan.Subject.Load == false)
					{
						this.LogLazyLoad();
						this.loadSpan.Subject.Load = true;
					}
					ConfigurationItemCustomNotificationService.Fill(this as ConfigurationItemCustomNotification);
				}
				return this.subject;
			}
			set
			{
				this.VerifyIsEditable();
				// Null is stored as empty and text is trimmed before the compare, so "Alert " over
				// a loaded "Alert" leaves the state untouched.
				string newValue = value == null ? String.Empty : value.Trim();
				if(this.IsLoading)
				{
					// Loaded stops the getter from filling this field again; an outside write
					// becomes Dirty when the field was Uninitialized or the value changed.
					this.LoadSpan.Subject.SetState(LoadSpanState.Loaded);
				}
				else if ((this.LoadSpan.Subject.State == LoadSpanState.Uninitialized) || (this.subject != newValue))
				{
					this.LoadSpan.Subject.SetState(LoadSpanState.Dirty);
				}
				this.subject = newValue;
			}
		}
		public virtual string Message
		{
			get
			{
				if ((this.IsLoading == false) && (this.IsNew == false) && (this.LoadSpan.Message.State == LoadSpanState.Uninitialized))
				{
					if(this.LoadSpan.Message.Load == false)
					{
						this.LogLazyLoad();
						this.loadSpan.Message.Load = true;
					}
					ConfigurationItemCustomNotificationService.Fill(this as ConfigurationItemCustomNotification);
				}
				return this.message;
			}
			set
			{
				this.VerifyIsEditable();
				// Message follows the Subject rules: null to empty, trimmed, Dirty only on a first
				// or changed write.
				string newValue = value == null ? String.Empty : value.Trim();
				if(this.IsLoading)
				{
					this.LoadSpan.Message.SetState(LoadSpanState.Loaded);
				}
				else if ((this.LoadSpan.Message.State == LoadSpanState.Uninitialized) || (this.message != newValue))
				{
					this.LoadSpan.Message.SetState(LoadSpanState.Dirty);
				}
				this.message = newValue;
			}
		}
		public virtual bool IncludeAttachments
		{
			get
			{
				if ((this.IsLoading == false) && (this.IsNew == false) && (this.LoadSpan.IncludeAttachments.State == LoadSpanState.Uninitialized))
				{
					if(this.LoadSpan.IncludeAttachments.Load == false)
					{
						this.LogLazyLoad();
						this.loadSpan.IncludeAttachments.Load = true;
					}
					ConfigurationItemCustomNotificationService.Fill(this as ConfigurationItemCustomNotification);
				}
				return this.includeAttachments;
			}
			set
			{
				this.VerifyIsEditable();
				// Booleans are stored as given; writing false to a never-initialised field still
				// marks it Dirty, because the state check comes before the value check.
				bool newValue = value;
				if(this.IsLoading)
				{
					this.LoadSpan.IncludeAttachments.SetState(LoadSpanState.Loaded);
				}
				else if ((this.LoadSpan.IncludeAttachments.State == LoadSpanState.Uninitialized) || (this.includeAttachments != newValue))
				{
					this.LoadSpan.IncludeAttachments.SetState(LoadSpanState.Dirty);
				}
				this.includeAttachments = newValue;
			}
		}
		public virtual Guid Guid
		{
			get
			{
				if ((this.IsLoading == false) && (this.IsNew == false) && (this.LoadSpan.Guid.State == LoadSpanState.Uninitialized))
				{
					if(this.LoadSpan.Guid.Load == false)
					{
						this.LogLazyLoad();
						this.loadSpan.Guid.Load = true;
					}
					ConfigurationItemCustomNotificationService.Fill(this as ConfigurationItemCustomNotification);
				}
				return this.guid;
			}
			set
			{
				this.VerifyIsEditable();
				// A Guid is taken unchanged; Guid.Empty stays the value until a write or fill.
				Guid newValue = value;
				if(this.IsLoading)
				{
					this.LoadSpan.Guid.SetState(LoadSpanState.Loaded);
				}
				else if ((this.LoadSpan.Guid.State == LoadSpanState.Uninitialized) || (this.guid != newValue))
				{
					this.LoadSpan.Guid.SetState(LoadSpanState.Dirty);
				}
				this.guid = newValue;
			}
		}
		public virtual Fenvolia.cSupport.Entities.EmailPriority DeliveryPriority
		{
			get
			{
				if ((this.IsLoading == false) && (this.IsNew == false) && (this.LoadSpan.DeliveryPriority.State == LoadSpanState.Uninitialized))
				{
					if(this.LoadSpan.DeliveryPriority.Load == false)
					{
						this.LogLazyLoad();
						this.loadSpan.DeliveryPriority.Load = true;
					}
					ConfigurationItemCustomNotificationService.Fill(this as ConfigurationItemCustomNotification);
				}
				// A new entity, or one whose priority was never filled, returns
				// (EmailPriority)(-1).
				return this.deliveryPriority;
			}
			set
			{
				this.VerifyIsEditable();
				Fenvolia.cSupport.Entities.EmailPriority newValue = value;
				if(this.IsLoading)
				{
					this.LoadSpan.DeliveryPriority.SetState(LoadSpanState.Loaded);
				}
				else if ((this.LoadSpan.DeliveryPriority.State == LoadSpanState.Uninitialized) || (this.deliveryPriority != newValue))
				{
					this.LoadSpan.DeliveryPriority.SetState(LoadSpanState.Dirty);
				}
				this.deliveryPriority = newValue;
			}
		}
		#endregion

		#region Internal Methods
		/// <summary>
		/// Keeps the given span itself; null throws ArgumentNullException.
		/// </summary>
		internal void SetLoadSpan(ConfigurationItemCustomNotificationLoadSpan loadSpan)
		{
			if(loadSpan == null)
			{
				throw new ArgumentNullException("loadSpan");
			}
			this.loadSpan = loadSpan;
		}
		/// <summary>
		/// No related entities are held, so only the base is made read-only.
		/// </summary>
		internal override void SetReadOnly()
		{
			base.SetReadOnly();
		}
		#endregion

    }
}
