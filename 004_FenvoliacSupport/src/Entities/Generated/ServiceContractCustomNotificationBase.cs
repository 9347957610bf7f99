/*
 * Holds the stored fields of a service contract custom notification (subject, message, attachment
 * flag, guid, triggering event, recipients and delivery priority) and tracks each field's state in
 * a ServiceContractCustomNotificationLoadSpan. When a saved entity that is not loading reads a
 * field still marked Unloaded, the getter calls ServiceContractCustomNotificationService.Fill on
 * this object before returning the field. It logs that lazy load on the first such read. Every
 * setter first calls VerifyIsEditable. It then marks the field Loaded while the entity is loading,
 * or Dirty otherwise when the value changes or was never loaded. The load span is the state that
 * getters and setters share, and SetLoadSpan can replace it as a whole.
 */
#region Include Directives

using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Xml.Serialization;


using Fenvolia.cSupport;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Entities.LoadSpans;

#endregion

namespace Fenvolia.cSupport.Entities.Generated
{
	/// <summary>
	/// Base business entity for . This class
	/// should not be modified. Please perform
	/// modifications in the derived class.
	/// </summary>
	public abstract partial class ServiceContractCustomNotificationBase : EntityBase
	{
		/// <summary>
		/// Chains to the two-argument constructor with identifier 0 and no load span, so a span
		/// built from false is used.
		/// </summary>
		public ServiceContractCustomNotificationBase() : this(default(int))
		{
		}
		
		public ServiceContractCustomNotificationBase(int identifier) : this(identifier, null)
		{
		}
		
		protected string subject = string.Empty;
		protected string message = string.Empty;
		protected bool includeAttachments;
		protected Guid guid = System.Guid.Empty;
		protected Fenvolia.cSupport.Entities.ServiceContractNotificationEvent notificationEvent = default(Fenvolia.cSupport.Entities.ServiceContractNotificationEvent);
		/// <summary>
		/// Recipients start at None, while the event starts at its enum default.
		/// </summary>
		protected Fenvolia.cSupport.Entities.IncidentNotificationRecipient recipients = Fenvolia.cSupport.Entities.IncidentNotificationRecipient.None;
		/// <summary>
		/// Starts at the underlying value -1 rather than default(EmailPriority).
		/// </summary>
		protected Fenvolia.cSupport.Entities.EmailPriority deliveryPriority = ((Fenvolia.cSupport.Entities.EmailPriority) (-1));

		private ServiceContractCustomNotificationLoadSpan loadSpan;
		/// <summary>
		/// Always stores a newly built load span rather than the argument itself. The span is built
		/// from the given span when one is passed, or from false when null is passed.
		/// </summary>
		public ServiceContractCustomNotificationBase(int identifier, ServiceContractCustomNotificationLoadSpan serviceContractCustomNotificationLoadSpan) : base(identifier)
		{
			if (null == serviceContractCustomNotificationLoadSpan)
			{
				loadSpan = new ServiceContractCustomNotificationLoadSpan(false);
			}
			else
			{
				loadSpan = new ServiceContractCustomNotificationLoadSpan(serviceContractCustomNotificationLoadSpan);
			}
		}
		
		/// <summary>
		/// Rebuilds a span from false if the field is ever null, so property code can use LoadSpan
		/// without a null check.
		/// </summary>
		public ServiceContractCustomNotificationLoadSpan LoadSpan
		{
			get
			{
				if (null == loadSpan)
				{
					loadSpan = new ServiceContractCustomNotificationLoadSpan(false);
				}
				return loadSpan;
			}
		}
		
		public virtual string Subject
		{
			get
			{
				// Lazy loading happens only for a saved entity outside loading, and only while
				// this field is Unloaded. A new entity gets the field's initializer back, here
				// string.Empty.
				if (!IsLoading && !IsNew && (LoadSpan.Subject.State == LoadSpanState.Unloaded))
				{
					// The Load flag is set once, so LogLazyLoad runs only on the first lazy read
					// of this field. Fill runs on every read that still finds the state Unloaded.
					if (!LoadSpan.Subject.Load)
					{
						LogLazyLoad();
						loadSpan.Subject.Load = true;
					}
					// The cast needs the runtime object to be a ServiceContractCustomNotification,
					// or it throws InvalidCastException.
					Fenvolia.cSupport.Services.ServiceContractCustomNotificationService.Fill((ServiceContractCustomNotification) this);
				}
		
				return subject;
			}
		
			set
			{
				VerifyIsEditable();
				// Null becomes empty and surrounding whitespace is trimmed. So assigning "  Hi "
				// when subject is already "Hi" and Loaded leaves the state Loaded.
				string newValue = (null == value) ? string.Empty : value.Trim();
		
				if (IsLoading)
				{
					LoadSpan.Subject.SetState(LoadSpanState.Loaded);
				}
				else if ((LoadSpan.Subject.State == LoadSpanState.Unloaded) || (subject != newValue))
				{
					// An Unloaded field is marked Dirty even for an equal value, because the held
					// value was never loaded to compare against.
					LoadSpan.Subject.SetState(LoadSpanState.Dirty);
				}
		
				// The field is assigned in every branch; only the state change differs.
				subject = newValue;
			}
		}
		
		public virtual string Message
		{
			get
			{
				if (!IsLoading && !IsNew && (LoadSpan.Message.State == LoadSpanState.Unloaded))
				{
					if (!LoadSpan.Message.Load)
					{
						LogLazyLoad();
						loadSpan.Message.Load = true;
					}
					Fenvolia.cSupport.Services.ServiceContractCustomNotificationService.Fill((ServiceContractCustomNotification) this);
				}
		
				return message;
			}
		
			set
			{
				VerifyIsEditable();
				// Same normalisation as Subject: a null message is stored as string.Empty, never
				// as null.
				string newValue = (null == value) ? string.Empty : value.Trim();
		
				if (IsLoading)
				{
					LoadSpan.Message.SetState(LoadSpanState.Loaded);
				}
				else if ((LoadSpan.Message.State == LoadSpanState.Unloaded) || (message != newValue))
				{
					LoadSpan.Message.SetState(LoadSpanState.Dirty);
				}
		
				message = newValue;
			}
		}
		
		public virtual bool IncludeAttachments
		{
			get
			{
				if (!IsLoading && !IsNew && (LoadSpan.IncludeAttachments.State == LoadSpanState.Unloaded))
				{
					if (!LoadSpan.IncludeAttachments.Load)
					{
						LogLazyLoad();
						loadSpan.IncludeAttachments.Load = true;
					}
					Fenvolia.cSupport.Services.ServiceContractCustomNotificationService.Fill((ServiceContractCustomNotification) this);
				}
		
				return includeAttachments;
			}
		
			set
			{
				VerifyIsEditable();
				// Booleans are not normalised. A change from the held value, or an Unloaded state,
				// is what marks the field Dirty.
				bool newValue = value;
		
				if (IsLoading)
				{
					LoadSpan.IncludeAttachments.SetState(LoadSpanState.Loaded);
				}
				else if ((LoadSpan.IncludeAttachments.State == LoadSpanState.Unloaded) || (includeAttachments != newValue))
				{
					LoadSpan.IncludeAttachments.SetState(LoadSpanState.Dirty);
				}
		
				includeAttachments = newValue;
			}
		}
		
		public virtual Guid Guid
		{
			get
			{
				if (!IsLoading && !IsNew && (LoadSpan.Guid.State == LoadSpanState.Unloaded))
				{
					if (!LoadSpan.Guid.Load)
					{
						LogLazyLoad();
						loadSpan.Guid.Load = true;
					}
					Fenvolia.cSupport.Services.ServiceContractCustomNotificationService.Fill((ServiceContractCustomNotification) this);
				}
		
				return guid;
			}
		
			set
			{
				VerifyIsEditable();
				// Guid.Empty is accepted like any other value. On a field still at its Guid.Empty
				// initializer and already Loaded, setting Guid.Empty leaves the state unchanged.
				Guid newValue = value;
		
				if (IsLoading)
				{
					LoadSpan.Guid.SetState(LoadSpanState.Loaded);
				}
				else if ((LoadSpan.Guid.State == LoadSpanState.Unloaded) || (guid != newValue))
				{
					LoadSpan.Guid.SetState(LoadSpanState.Dirty);
				}
		
				guid = newValue;
			}
		}
		
		public virtual Fenvolia.cSupport.Entities.ServiceContractNotificationEvent NotificationEvent
		{
			get
			{
				if (!IsLoading && !IsNew && (LoadSpan.NotificationEvent.State == LoadSpanState.Unloaded))
				{
					if (!LoadSpan.NotificationEvent.Load)
					{
						LogLazyLoad();
						loadSpan.NotificationEvent.Load = true;
					}
					Fenvolia.cSupport.Services.ServiceContractCustomNotificationService.Fill((ServiceContractCustomNotification) this);
				}
		
				return notificationEvent;
			}
		
			set
			{
				VerifyIsEditable();
				Fenvolia.cSupport.Entities.ServiceContractNotificationEvent newValue = value;
		
				if (IsLoading)
				{
					LoadSpan.NotificationEvent.SetState(LoadSpanState.Loaded);
				}
				else if ((LoadSpan.NotificationEvent.State == LoadSpanState.Unloaded) || (notificationEvent != newValue))
				{
					LoadSpan.NotificationEvent.SetState(LoadSpanState.Dirty);
				}
		
				notificationEvent = newValue;
			}
		}
		
		public virtual Fenvolia.cSupport.Entities.IncidentNotificationRecipient Recipients
		{
			get
			{
				if (!IsLoading && !IsNew && (LoadSpan.Recipients.State == LoadSpanState.Unloaded))
				{
					if (!LoadSpan.Recipients.Load)
					{
						LogLazyLoad();
						loadSpan.Recipients.Load = true;
					}
					Fenvolia.cSupport.Services.ServiceContractCustomNotificationService.Fill((ServiceContractCustomNotification) this);
				}
		
				return recipients;
			}
		
			set
			{
				VerifyIsEditable();
				// Enum values are stored without range checks.
				Fenvolia.cSupport.Entities.IncidentNotificationRecipient newValue = value;
		
				if (IsLoading)
				{
					LoadSpan.Recipients.SetState(LoadSpanState.Loaded);
				}
				else if ((LoadSpan.Recipients.State == LoadSpanState.Unloaded) || (recipients != newValue))
				{
					LoadSpan.Recipients.SetState(LoadSpanState.Dirty);
				}
		
				recipients = newValue;
			}
		}
		
		public virtual Fenvolia.cSupport.Entities.EmailPriority DeliveryPriority
		{
			get
			{
				if (!IsLoading && !IsNew && (LoadSpan.DeliveryPriority.State == LoadSpanState.Unloaded))
				{
					if (!LoadSpan.DeliveryPriority.Load)
					{
						LogLazyLoad();
						loadSpan.DeliveryPriority.Load = true;
					}
					Fenvolia.cSupport.Services.ServiceContractCustomNotificationService.Fill((ServiceContractCustomNotification) this);
				}
		
				return deliveryPriority;
			}
		
			set
			{
				VerifyIsEditable();
				Fenvolia.cSupport.Entities.EmailPriority newValue = value;
		
				if (IsLoading)
				{
					LoadSpan.DeliveryPriority.SetState(LoadSpanState.Loaded);
				}
				else if ((LoadSpan.DeliveryPriority.State == LoadSpanState.Unloaded) || (deliveryPriority != newValue))
				{
					LoadSpan.DeliveryPriority.SetState(LoadSpanState.Dirty);
				}
		
				deliveryPriority = newValue;
			}
		}
		
		/// <summary>
		/// Unlike the constructor, keeps the given reference itself, so later changes through
		/// either reference affect this entity. Null is rejected with ArgumentNullException.
		/// </summary>
		internal void SetLoadSpan(ServiceContractCustomNotificationLoadSpan loadSpan)
		{
			if (null == loadSpan) { throw new System.ArgumentNullException("loadSpan"); }
			this.loadSpan = loadSpan;
		}
		
		/// <summary>
		/// Only calls the base; this class adds no read-only handling of its own.
		/// </summary>
		internal override void SetReadOnly()
		{
			base.SetReadOnly();
		}
	}
}
