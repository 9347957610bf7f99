/*
 * Holds the stored fields of a custom notification: subject, message, an include-attachments flag,
 * a guid and a delivery priority. Each has a state entry in an AssetCustomNotificationLoadSpan. A
 * read on a saved entity outside a load, whose field is still Unloaded, switches that field's Load
 * flag on and passes the entity to AssetCustomNotificationService.Fill before returning the field.
 * A write first calls VerifyIsEditable, then records Loaded during a load, or Dirty when the field
 * was Unloaded or receives a different value.
 */
using System;
using Fenvolia;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Entities.Generated
{
	/// <summary>
	/// Represents a base AssetCustomNotification entity.
	/// </summary>
	public abstract partial class AssetCustomNotificationBase : EntityBase
	{
		// private fields
		#region subject
		
		private Fenvolia.cSupport.Entities.LoadSpans.AssetCustomNotificationLoadSpan loadSpan;
		
		/// <summary>
		/// Starts empty, not null; the setter turns null into empty, so Subject never reads as
		/// null.
		/// </summary>
		protected string subject = string.Empty;

		/// <summary>
		/// Gets or sets the subject.
		/// </summary>
		public virtual string Subject
		{
			get
			{
				// Lazy loading happens only for a saved entity that is not loading and whose
				// Subject state is Unloaded. New entities return the field as set, and Loaded or
				// Dirty fields are never fetched again.
				if(!IsLoading && !IsNew && LoadSpan.Subject.State == LoadSpanState.Unloaded)
				{
					// The lazy-load log entry appears only when the Load flag was still off. If it
					// is already on and the state is still Unloaded, Fill is called again without
					// logging.
					if(!LoadSpan.Subject.Load)
					{
						LogLazyLoad();
						this.loadSpan.Subject.Load = true;
					}
					
					// The cast requires the runtime type to be AssetCustomNotification or a
					// subclass, or InvalidCastException is thrown during a lazy read.
					AssetCustomNotificationService.Fill((AssetCustomNotification)this);
				}
				
				return subject;
			}
			set
			{
				
				VerifyIsEditable();
				// Null becomes empty and other text is trimmed, so " Weekly report " is stored as
				// "Weekly report".
				string newValue = value == null ? string.Empty : value.Trim();
				if(IsLoading)
				{
					LoadSpan.Subject.SetState(LoadSpanState.Loaded);
				}
				else
				{
					// Compares against the trimmed value. With "Hello" Loaded, setting " Hello "
					// leaves the state alone and "Hi" marks it Dirty. An Unloaded field becomes
					// Dirty on any set, even an equal one.
					if(LoadSpan.Subject.State == LoadSpanState.Unloaded || subject != newValue)
					{
						LoadSpan.Subject.SetState(LoadSpanState.Dirty);
					}
				}
				
				subject = newValue;
			}
		}
		#endregion
		
		#region message
		
		
		protected string message = string.Empty;

		/// <summary>
		/// Gets or sets the message.
		/// </summary>
		public virtual string Message
		{
			get
			{
				if(!IsLoading && !IsNew && LoadSpan.Message.State == LoadSpanState.Unloaded)
				{
					if(!LoadSpan.Message.Load)
					{
						LogLazyLoad();
						this.loadSpan.Message.Load = true;
					}
					
					AssetCustomNotificationService.Fill((AssetCustomNotification)this);
				}
				
				return message;
			}
			set
			{
				
				VerifyIsEditable();
				string newValue = value == null ? string.Empty : value.Trim();
				if(IsLoading)
				{
					LoadSpan.Message.SetState(LoadSpanState.Loaded);
				}
				else
				{
					if(LoadSpan.Message.State == LoadSpanState.Unloaded || message != newValue)
					{
						LoadSpan.Message.SetState(LoadSpanState.Dirty);
					}
				}
				
				message = newValue;
			}
		}
		#endregion
		
		#region includeAttachments
		
		
		protected bool includeAttachments;

		/// <summary>
		/// Gets or sets the include attachments.
		/// </summary>
		public virtual bool IncludeAttachments
		{
			get
			{
				if(!IsLoading && !IsNew && LoadSpan.IncludeAttachments.State == LoadSpanState.Unloaded)
				{
					if(!LoadSpan.IncludeAttachments.Load)
					{
						LogLazyLoad();
						this.loadSpan.IncludeAttachments.Load = true;
					}
					
					AssetCustomNotificationService.Fill((AssetCustomNotification)this);
				}
				
				return includeAttachments;
			}
			set
			{
				
				VerifyIsEditable();
				bool newValue = value;
				if(IsLoading)
				{
					LoadSpan.IncludeAttachments.SetState(LoadSpanState.Loaded);
				}
				else
				{
					// With false Loaded, setting false keeps it clean and setting true marks it
					// Dirty.
					if(LoadSpan.IncludeAttachments.State == LoadSpanState.Unloaded || includeAttachments != newValue)
					{
						LoadSpan.IncludeAttachments.SetState(LoadSpanState.Dirty);
					}
				}
				
				includeAttachments = newValue;
			}
		}
		#endregion
		
		#region guid
		
		
		protected Guid guid = Guid.Empty;

		/// <summary>
		/// Gets or sets the guid.
		/// </summary>
		public virtual Guid Guid
		{
			get
			{
				if(!IsLoading && !IsNew && LoadSpan.Guid.State == LoadSpanState.Unloaded)
				{
					if(!LoadSpan.Guid.Load)
					{
						LogLazyLoad();
						this.loadSpan.Guid.Load = true;
					}
					
					AssetCustomNotificationService.Fill((AssetCustomNotification)this);
				}
				
				return guid;
			}
			set
			{
				
				VerifyIsEditable();
				Guid newValue = value;
				if(IsLoading)
				{
					LoadSpan.Guid.SetState(LoadSpanState.Loaded);
				}
				else
				{
					if(LoadSpan.Guid.State == LoadSpanState.Unloaded || guid != newValue)
					{
						LoadSpan.Guid.SetState(LoadSpanState.Dirty);
					}
				}
				
				guid = newValue;
			}
		}
		#endregion
		
		#region deliveryPriority
		
		
		/// <summary>
		/// Starts as EmailPriority cast from -1 rather than default(EmailPriority), until a setter
		/// or a load assigns it.
		/// </summary>
		protected EmailPriority deliveryPriority = (EmailPriority)(-1);

		/// <summary>
		/// Gets or sets the delivery priority.
		/// </summary>
		public virtual EmailPriority DeliveryPriority
		{
			get
			{
				if(!IsLoading && !IsNew && LoadSpan.DeliveryPriority.State == LoadSpanState.Unloaded)
				{
					if(!LoadSpan.DeliveryPriority.Load)
					{
						LogLazyLoad();
						this.loadSpan.DeliveryPriority.Load = true;
					}
					
					AssetCustomNotificationService.Fill((AssetCustomNotification)this);
				}
				
				return deliveryPriority;
			}
			set
			{
				
				VerifyIsEditable();
				EmailPriority newValue = value;
				if(IsLoading)
				{
					LoadSpan.DeliveryPriority.SetState(LoadSpanState.Loaded);
				}
				else
				{
					// Enum values compare by their underlying number, so reassigning the current
					// priority to a Loaded field leaves it clean.
					if(LoadSpan.DeliveryPriority.State == LoadSpanState.Unloaded || deliveryPriority != newValue)
					{
						LoadSpan.DeliveryPriority.SetState(LoadSpanState.Dirty);
					}
				}
				
				deliveryPriority = newValue;
			}
		}
		#endregion
		#region ctor
		/// <summary>
		/// Initializes a new instance of the <see cref="AssetCustomNotificationBase"/> class.
		/// </summary>
		public AssetCustomNotificationBase()
			:this(0) {}

		/// <summary>
		/// Initializes a new instance of the <see cref="AssetCustomNotificationBase"/> class.
		/// </summary>
		/// <param name="identifier">The identifier.</param>
		public AssetCustomNotificationBase(int identifier)
			:this(identifier, (AssetCustomNotificationLoadSpan)null)
		{
			
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="AssetCustomNotificationBase"/> class.
		/// </summary>
		/// <param name="identifier">The identifier.</param>
		/// <param name="assetCustomNotificationLoadSpan">A <see cref="AssetCustomNotificationLoadSpan"/> that specifies the properties to load.</param>
		public AssetCustomNotificationBase(int identifier, AssetCustomNotificationLoadSpan assetCustomNotificationLoadSpan)
			:base(identifier)
		{
			// Without a span, a default one built with false is created. With one, a new
			// AssetCustomNotificationLoadSpan is built from it and stored, not the caller's
			// object.
			if(assetCustomNotificationLoadSpan == null)
			{
				this.loadSpan = new AssetCustomNotificationLoadSpan(false);
			}
			else
			{
				this.loadSpan = new AssetCustomNotificationLoadSpan(assetCustomNotificationLoadSpan);
			}
			
		}
		#endregion
		#region LoadSpan
		public AssetCustomNotificationLoadSpan LoadSpan
		{
			get
			{
				// Recreates a default span if the field is null, so every accessor can read its
				// state without a null check.
				if(this.loadSpan == null)
				{
					this.loadSpan = new AssetCustomNotificationLoadSpan(false);
				}
				return this.loadSpan;
			}
		}
		#endregion
		#region SetLoadSpan
		internal void SetLoadSpan(AssetCustomNotificationLoadSpan loadSpan)
		{
			if(loadSpan == null)
			{
				throw new ArgumentNullException("loadSpan");
			}
			
			// Unlike the constructor, this keeps the caller's instance itself, so later state
			// changes through the properties appear in that object.
			this.loadSpan = loadSpan;
		}
		#endregion
		
		
		#region SetReadOnly
		/// <summary>
		/// Adds nothing to the base; AssetCustomNotification's override calls this, which passes
		/// straight on to EntityBase.
		/// </summary>
		internal override void SetReadOnly()
		{
			base.SetReadOnly();
		}
		#endregion
	}
}
