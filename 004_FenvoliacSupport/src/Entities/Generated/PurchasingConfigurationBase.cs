/*
 * Lazily loaded configuration entity for purchasing. It holds two flags, a custom-fields tab name,
 * per-event notification recipients, a work-history posting choice, and references to a default
 * status, a default closed status and a default approval cycle. When an entity is neither new nor
 * loading, a property's first read checks its entry in the PurchasingConfigurationLoadSpan and, if
 * that entry is NotLoaded, calls PurchasingConfigurationService.Fill with this instance before
 * returning the field. Setters record Loaded while loading, or Dirty when outside loading the
 * entry was NotLoaded or the value changes. Child entities share their load span entry with this
 * entity and are made read-only.
 */
namespace Fenvolia.cSupport.Entities.Generated
{
	using Fenvolia.cSupport.Services;
	using Fenvolia.cSupport.Entities;
	using Fenvolia.cSupport.Entities.LoadSpans;
	using Fenvolia.cSupport.Entities.Collections;
	
	public abstract class PurchasingConfigurationBase : EntityBase
	{
				/// <summary>
				/// Boolean settings start false; a getter returns that default until Fill has run
				/// for a persisted entity.
				/// </summary>
				protected bool includeCustomerWorkHistory;
				protected bool useCustomFields;
				/// <summary>
				/// Starts empty rather than null, and the setter turns null into empty, so code
				/// reading this field never has to handle null.
				/// </summary>
				protected string customFieldsTabName = string.Empty;
				/// <summary>
				/// Every notification recipient field starts at None, so a new entity notifies
				/// nobody on any event until a value is set.
				/// </summary>
				protected IncidentNotificationRecipient whoToNotifyOnInitiated = IncidentNotificationRecipient.None;
				protected IncidentNotificationRecipient whoToNotifyOnRequest = IncidentNotificationRecipient.None;
				protected IncidentNotificationRecipient whoToNotifyOnRequestApproved = IncidentNotificationRecipient.None;
				protected IncidentNotificationRecipient whoToNotifyOnRequestDeclined = IncidentNotificationRecipient.None;
				protected IncidentNotificationRecipient whoToNotifyOnFinalApproval = IncidentNotificationRecipient.None;
				protected IncidentNotificationRecipient whoToNotifyOnFinalDecline = IncidentNotificationRecipient.None;
				protected IncidentNotificationRecipient whoToNotifyOnCommentAdded = IncidentNotificationRecipient.None;
				protected IncidentNotificationRecipient whoToNotifyOnCanceled = IncidentNotificationRecipient.None;
				protected IncidentNotificationRecipient whoToNotifyOnSubmit = IncidentNotificationRecipient.None;
				protected IncidentNotificationRecipient whoToNotifyOnItemsReceived = IncidentNotificationRecipient.None;
				protected IncidentNotificationRecipient whoToNotifyOnPurchaseStatusChange = IncidentNotificationRecipient.None;
				protected IncidentNotificationRecipient whoToNotifyOnAllItemsReceived = IncidentNotificationRecipient.None;
				protected IncidentNotificationRecipient whoToNotifyOnWorkHistoryAdded = IncidentNotificationRecipient.None;
				/// <summary>
				/// Starts at the Null member of CustomerWorkHistoryPostMethod rather than the
				/// enum's zero value.
				/// </summary>
				protected CustomerWorkHistoryPostMethod includeWorkHistoryNotes = CustomerWorkHistoryPostMethod.Null;
				/// <summary>
				/// Child entity references may be null here; the getters below replace null with an
				/// empty read-only instance before returning.
				/// </summary>
				protected PurchaseStatus defaultStatus;
				protected PurchaseStatus defaultClosedStatus;
				protected ApprovalCycle defaultApprovalCycle;
				/// <summary>
				/// Per-property load and change tracking for this entity; each property reads and
				/// updates its own entry here.
				/// </summary>
				private PurchasingConfigurationLoadSpan loadSpan;
		/// <summary>
		/// A new entity gets identifier 0 and, through the chain below, a fresh load span.
		/// </summary>
		public PurchasingConfigurationBase() : this(0)
		{
		}
		
		/// <summary>
		/// Passes a null span, which the main constructor turns into a fresh span built with false.
		/// </summary>
		public PurchasingConfigurationBase(int identifier) : this(identifier, null)
		{
		}
		
		/// <summary>
		/// Main constructor; the identifier goes to EntityBase and the span is set up here.
		/// </summary>
		public PurchasingConfigurationBase(int identifier, PurchasingConfigurationLoadSpan purchasingConfigurationLoadSpan) : base(identifier)
		{
			
			if (purchasingConfigurationLoadSpan == null)
			{
				// With no span supplied, a span is built with false, so no property entry starts
				// out with Load set.
				this.loadSpan = new PurchasingConfigurationLoadSpan(false);
			}
			else
			{
				// A supplied span is never stored as it is; a new span is built from it, so this
				// entity gets a different object from the caller's.
				this.loadSpan = new PurchasingConfigurationLoadSpan(purchasingConfigurationLoadSpan);
			}
		}
  
		/// <summary>
		/// Every property accessor goes through this, so it must return a span even if the field
		/// was never assigned.
		/// </summary>
		public PurchasingConfigurationLoadSpan LoadSpan
		{
			get
			{
				// Creates the same kind of default span as the constructor does with a null
				// argument.
				if (this.loadSpan == null)
				{
					 this.loadSpan = new PurchasingConfigurationLoadSpan(false);
				}
				return this.loadSpan; 
			}
		}
		
					/// <summary>
					/// Reading this can call the database fill. Only a persisted entity outside
					/// loading reaches the fill, and only while its entry is NotLoaded.
					/// </summary>
					public virtual bool IncludeCustomerWorkHistory
			{
				get
				{
					// New entities have nothing stored, and during loading the fill is already
					// running, so both skip the fill. Without the IsLoading check, a read during
					// Fill could call Fill again.
					if (!this.IsLoading && !this.IsNew && this.LoadSpan.IncludeCustomerWorkHistory.State == LoadSpanState.NotLoaded)
					{
						// LogLazyLoad runs only when the entry was not already asked for in
						// advance, so a fill that was planned is not logged. Setting Load then
						// tells Fill to include this property.
						if (!this.LoadSpan.IncludeCustomerWorkHistory.Load)
						{
							this.LogLazyLoad();

							this.loadSpan.IncludeCustomerWorkHistory.Load = true;
						}
						// The cast needs the runtime object to be a PurchasingConfiguration; any
						// other subclass would throw InvalidCastException here.
						PurchasingConfigurationService.Fill((PurchasingConfiguration)this);
					}
					return this.includeCustomerWorkHistory;
				}
				set
				{
					// Runs before any state change, so an entity that is not editable does not
					// have its tracking or value touched first.
					this.VerifyIsEditable();
					
					
						bool newValue = (value);
					
					
					// During loading, values come from storage, so the entry becomes Loaded and
					// never Dirty.
					if (this.IsLoading)
					{
						this.LoadSpan.IncludeCustomerWorkHistory.SetState(LoadSpanState.Loaded);
					}
					else if (this.LoadSpan.IncludeCustomerWorkHistory.State == LoadSpanState.NotLoaded || this.includeCustomerWorkHistory != newValue)
					{
						// Marks Dirty when the entry was NotLoaded or the value differs. For
						// example, with field true and state Loaded, setting true keeps Loaded and
						// setting false gives Dirty. Setting any value on a NotLoaded entry gives
						// Dirty, because the stored value is unknown.
						this.LoadSpan.IncludeCustomerWorkHistory.SetState(LoadSpanState.Dirty);
					}
					// The field is written in all three cases, including when the state was left
					// as it was.
					this.includeCustomerWorkHistory = newValue;
				}
			}
					/// <summary>
					/// Uses the same lazy-load and dirty-tracking steps as
					/// IncludeCustomerWorkHistory, on its own UseCustomFields span entry.
					/// </summary>
					public virtual bool UseCustomFields
			{
				get
				{
					if (!this.IsLoading && !this.IsNew && this.LoadSpan.UseCustomFields.State == LoadSpanState.NotLoaded)
					{
						if (!this.LoadSpan.UseCustomFields.Load)
						{
							this.LogLazyLoad();

							this.loadSpan.UseCustomFields.Load = true;
						}
						PurchasingConfigurationService.Fill((PurchasingConfiguration)this);
					}
					return this.useCustomFields;
				}
				set
				{
					this.VerifyIsEditable();
					
					
						bool newValue = (value);
					
					
					if (this.IsLoading)
					{
						this.LoadSpan.UseCustomFields.SetState(LoadSpanState.Loaded);
					}
					else if (this.LoadSpan.UseCustomFields.State == LoadSpanState.NotLoaded || this.useCustomFields != newValue)
					{
						this.LoadSpan.UseCustomFields.SetState(LoadSpanState.Dirty);
					}
					this.useCustomFields = newValue;
				}
			}
					/// <summary>
					/// Lazy-loaded like the flags, but the setter normalizes the text before it
					/// compares and stores it.
					/// </summary>
					public virtual string CustomFieldsTabName
			{
				get
				{
					if (!this.IsLoading && !this.IsNew && this.LoadSpan.CustomFieldsTabName.State == LoadSpanState.NotLoaded)
					{
						if (!this.LoadSpan.CustomFieldsTabName.Load)
						{
							this.LogLazyLoad();

							this.loadSpan.CustomFieldsTabName.Load = true;
						}
						PurchasingConfigurationService.Fill((PurchasingConfiguration)this);
					}
					return this.customFieldsTabName;
				}
				set
				{
					this.VerifyIsEditable();
					
						// Null becomes empty and other values are trimmed. Storing "Parts" and
						// then setting "  Parts " compares equal, so a Loaded entry stays Loaded.
						string newValue = value == null ? string.Empty : value.Trim();
					
					if (this.IsLoading)
					{
						this.LoadSpan.CustomFieldsTabName.SetState(LoadSpanState.Loaded);
					}
					else if (this.LoadSpan.CustomFieldsTabName.State == LoadSpanState.NotLoaded || this.customFieldsTabName != newValue)
					{
						// Strings are compared by value with !=, so only a change in trimmed text,
						// or a NotLoaded entry, gives Dirty.
						this.LoadSpan.CustomFieldsTabName.SetState(LoadSpanState.Dirty);
					}
					this.customFieldsTabName = newValue;
				}
			}
					/// <summary>
					/// This and the recipient properties after it use the same lazy-load and
					/// dirty-tracking steps, each on its own span entry. Enum values are compared
					/// with != in the setter.
					/// </summary>
					public virtual IncidentNotificationRecipient WhoToNotifyOnInitiated
			{
				get
				{
					if (!this.IsLoading && !this.IsNew && this.LoadSpan.WhoToNotifyOnInitiated.State == LoadSpanState.NotLoaded)
					{
						if (!this.LoadSpan.WhoToNotifyOnInitiated.Load)
						{
							this.LogLazyLoad();

							this.loadSpan.WhoToNotifyOnInitiated.Load = true;
						}
						PurchasingConfigurationService.Fill((PurchasingConfiguration)this);
					}
					return this.whoToNotifyOnInitiated;
				}
				set
				{
					this.VerifyIsEditable();
					
					
						IncidentNotificationRecipient newValue = (value);
					
					
					if (this.IsLoading)
					{
						this.LoadSpan.WhoToNotifyOnInitiated.SetState(LoadSpanState.Loaded);
					}
					else if (this.LoadSpan.WhoToNotifyOnInitiated.State == LoadSpanState.NotLoaded || this.whoToNotifyOnInitiated != newValue)
					{
						this.LoadSpan.WhoToNotifyOnInitiated.SetState(LoadSpanState.Dirty);
					}
					this.whoToNotifyOnInitiated = newValue;
				}
			}
					/// <summary>
					/// Recipients for the request event; it is tracked on its own entry, so a fill
					/// triggered here is independent of the other recipient properties.
					/// </summary>
					public virtual IncidentNotificationRecipient WhoToNotifyOnRequest
			{
				get
				{
					if (!this.IsLoading && !this.IsNew && this.LoadSpan.WhoToNotifyOnRequest.State == LoadSpanState.NotLoaded)
					{
						if (!this.LoadSpan.WhoToNotifyOnRequest.Load)
						{
							this.LogLazyLoad();

							this.loadSpan.WhoToNotifyOnRequest.Load = true;
						}
						PurchasingConfigurationService.Fill((PurchasingConfiguration)this);
					}
					return this.whoToNotifyOnRequest;
				}
				set
				{
					this.VerifyIsEditable();
					
					
						IncidentNotificationRecipient newValue = (value);
					
					
					if (this.IsLoading)
					{
						this.LoadSpan.WhoToNotifyOnRequest.SetState(LoadSpanState.Loaded);
					}
					else if (this.LoadSpan.WhoToNotifyOnRequest.State == LoadSpanState.NotLoaded || this.whoToNotifyOnRequest != newValue)
					{
						this.LoadSpan.WhoToNotifyOnRequest.SetState(LoadSpanState.Dirty);
					}
					this.whoToNotifyOnRequest = newValue;
				}
			}
					/// <summary>
					/// Same pattern for the request-approved event's recipients.
					/// </summary>
					public virtual IncidentNotificationRecipient WhoToNotifyOnRequestApproved
			{
				get
				{
					if (!this.IsLoading && !this.IsNew && this.LoadSpan.WhoToNotifyOnRequestApproved.State == LoadSpanState.NotLoaded)
					{
						if (!this.LoadSpan.WhoToNotifyOnRequestApproved.Load)
						{
							this.LogLazyLoad();

							this.loadSpan.WhoToNotifyOnRequestApproved.Load = true;
						}
						PurchasingConfigurationService.Fill((PurchasingConfiguration)this);
					}
					return this.whoToNotifyOnRequestApproved;
				}
				set
				{
					this.VerifyIsEditable();
					
					
						IncidentNotificationRecipient newValue = (value);
					
					
					if (this.IsLoading)
					{
						this.LoadSpan.WhoToNotifyOnRequestApproved.SetState(LoadSpanState.Loaded);
					}
					else if (this.LoadSpan.WhoToNotifyOnRequestApproved.State == LoadSpanState.NotLoaded || this.whoToNotifyOnRequestApproved != newValue)
					{
						this.LoadSpan.WhoToNotifyOnRequestApproved.SetState(LoadSpanState.Dirty);
					}
					this.whoToNotifyOnRequestApproved = newValue;
				}
			}
					/// <summary>
					/// Same pattern for the request-declined event's recipients.
					/// </summary>
					public virtual IncidentNotificationRecipient WhoToNotifyOnRequestDeclined
			{
				get
				{
					if (!this.IsLoading && !this.IsNew && this.LoadSpan.WhoToNotifyOnRequestDeclined.State == LoadSpanState.NotLoaded)
					{
						if (!this.LoadSpan.WhoToNotifyOnRequestDeclined.Load)
						{
							this.LogLazyLoad();

							this.loadSpan.WhoToNotifyOnRequestDeclined.Load = true;
						}
						PurchasingConfigurationService.Fill((PurchasingConfiguration)this);
					}
					return this.whoToNotifyOnRequestDeclined;
				}
				set
				{
					this.VerifyIsEditable();
					
					
						IncidentNotificationRecipient newValue = (value);
					
					
					if (this.IsLoading)
					{
						this.LoadSpan.WhoToNotifyOnRequestDeclined.SetState(LoadSpanState.Loaded);
					}
					else if (this.LoadSpan.WhoToNotifyOnRequestDeclined.State == LoadSpanState.NotLoaded || this.whoToNotifyOnRequestDeclined != newValue)
					{
						this.LoadSpan.WhoToNotifyOnRequestDeclined.SetState(LoadSpanState.Dirty);
					}
					this.whoToNotifyOnRequestDeclined = newValue;
				}
			}
					/// <summary>
					/// Same pattern for the final-approval event's recipients.
					/// </summary>
					public virtual IncidentNotificationRecipient WhoToNotifyOnFinalApproval
			{
				get
				{
					if (!this.IsLoading && !this.IsNew && this.LoadSpan.WhoToNotifyOnFinalApproval.State == LoadSpanState.NotLoaded)
					{
						if (!this.LoadSpan.WhoToNotifyOnFinalApproval.Load)
						{
							this.LogLazyLoad();

							this.loadSpan.WhoToNotifyOnFinalApproval.Load = true;
						}
						PurchasingConfigurationService.Fill((PurchasingConfiguration)this);
					}
					return this.whoToNotifyOnFinalApproval;
				}
				set
				{
					this.VerifyIsEditable();
					
					
						IncidentNotificationRecipient newValue = (value);
					
					
					if (this.IsLoading)
					{
						this.LoadSpan.WhoToNotifyOnFinalApproval.SetState(LoadSpanState.Loaded);
					}
					else if (this.LoadSpan.WhoToNotifyOnFinalApproval.State == LoadSpanState.NotLoaded || this.whoToNotifyOnFinalApproval != newValue)
					{
						this.LoadSpan.WhoToNotifyOnFinalApproval.SetState(LoadSpanState.Dirty);
					}
					this.whoToNotifyOnFinalApproval = newValue;
				}
			}
					/// <summary>
					/// Same pattern for the final-decline event's recipients.
					/// </summary>
					public virtual IncidentNotificationRecipient WhoToNotifyOnFinalDecline
			{
				get
				{
					if (!this.IsLoading && !this.IsNew && this.LoadSpan.WhoToNotifyOnFinalDecline.State == LoadSpanState.NotLoaded)
					{
						if (!this.LoadSpan.WhoToNotifyOnFinalDecline.Load)
						{
							this.LogLazyLoad();

							this.loadSpan.WhoToNotifyOnFinalDecline.Load = true;
						}
						PurchasingConfigurationService.Fill((PurchasingConfiguration)this);
					}
					return this.whoToNotifyOnFinalDecline;
				}
				set
				{
					this.VerifyIsEditable();
					
					
						IncidentNotificationRecipient newValue = (value);
					
					
					if (this.IsLoading)
					{
						this.LoadSpan.WhoToNotifyOnFinalDecline.SetState(LoadSpanState.Loaded);
					}
					else if (this.LoadSpan.WhoToNotifyOnFinalDecline.State == LoadSpanState.NotLoaded || this.whoToNotifyOnFinalDecline != newValue)
					{
						this.LoadSpan.WhoToNotifyOnFinalDecline.SetState(LoadSpanState.Dirty);
					}
					this.whoToNotifyOnFinalDecline = newValue;
				}
			}
					/// <summary>
					/// Same pattern for the comment-added event's recipients.
					/// </summary>
					public virtual IncidentNotificationRecipient WhoToNotifyOnCommentAdded
			{
				get
				{
					if (!this.IsLoading && !this.IsNew && this.LoadSpan.WhoToNotifyOnCommentAdded.State == LoadSpanState.NotLoaded)
					{
						if (!this.LoadSpan.WhoToNotifyOnCommentAdded.Load)
						{
							this.LogLazyLoad();

							this.loadSpan.WhoToNotifyOnCommentAdded.Load = true;
						}
						PurchasingConfigurationService.Fill((PurchasingConfiguration)this);
					}
					return this.whoToNotifyOnCommentAdded;
				}
				set
				{
					this.VerifyIsEditable();
					
					
						IncidentNotificationRecipient newValue = (value);
					
					
					if (this.IsLoading)
					{
						this.LoadSpan.WhoToNotifyOnCommentAdded.SetState(LoadSpanState.Loaded);
					}
					else if (this.LoadSpan.WhoToNotifyOnCommentAdded.State == LoadSpanState.NotLoaded || this.whoToNotifyOnCommentAdded != newValue)
					{
						this.LoadSpan.WhoToNotifyOnCommentAdded.SetState(LoadSpanState.Dirty);
					}
					this.whoToNotifyOnCommentAdded = newValue;
				}
			}
					/// <summary>
					/// Same pattern for the canceled event's recipients.
					/// </summary>
					public virtual IncidentNotificationRecipient WhoToNotifyOnCanceled
			{
				get
				{
					if (!this.IsLoading && !this.IsNew && this.LoadSpan.WhoToNotifyOnCanceled.State == LoadSpanState.NotLoaded)
					{
						if (!this.LoadSpan.WhoToNotifyOnCanceled.Load)
						{
							this.LogLazyLoad();

							this.loadSpan.WhoToNotifyOnCanceled.Load = true;
						}
						PurchasingConfigurationService.Fill((PurchasingConfiguration)this);
					}
					return this.whoToNotifyOnCanceled;
				}
				set
				{
					this.VerifyIsEditable();
					
					
						IncidentNotificationRecipient newValue = (value);
					
					
					if (this.IsLoading)
					{
						this.LoadSpan.WhoToNotifyOnCanceled.SetState(LoadSpanState.Loaded);
					}
					else if (this.LoadSpan.WhoToNotifyOnCanceled.State == LoadSpanState.NotLoaded || this.whoToNotifyOnCanceled != newValue)
					{
						this.LoadSpan.WhoToNotifyOnCanceled.SetState(LoadSpanState.Dirty);
					}
					this.whoToNotifyOnCanceled = newValue;
				}
			}
					/// <summary>
					/// Same pattern for the submit event's recipients.
					/// </summary>
					public virtual IncidentNotificationRecipient WhoToNotifyOnSubmit
			{
				get
				{
					if (!this.IsLoading && !this.IsNew && this.LoadSpan.WhoToNotifyOnSubmit.State == LoadSpanState.NotLoaded)
					{
						if (!this.LoadSpan.WhoToNotifyOnSubmit.Load)
						{
							this.LogLazyLoad();

							this.loadSpan.WhoToNotifyOnSubmit.Load = true;
						}
						PurchasingConfigurationService.Fill((PurchasingConfiguration)this);
					}
					return this.whoToNotifyOnSubmit;
				}
				set
				{
					this.VerifyIsEditable();
					
					
						IncidentNotificationRecipient newValue = (value);
					
					
					if (this.IsLoading)
					{
						this.LoadSpan.WhoToNotifyOnSubmit.SetState(LoadSpanState.Loaded);
					}
					else if (this.LoadSpan.WhoToNotifyOnSubmit.State == LoadSpanState.NotLoaded || this.whoToNotifyOnSubmit != newValue)
					{
						this.LoadSpan.WhoToNotifyOnSubmit.SetState(LoadSpanState.Dirty);
					}
					this.whoToNotifyOnSubmit = newValue;
				}
			}
					/// <summary>
					/// Same pattern for the items-received event's recipients.
					/// </summary>
					public virtual IncidentNotificationRecipient WhoToNotifyOnItemsReceived
			{
				get
				{
					if (!this.IsLoading && !this.IsNew && this.LoadSpan.WhoToNotifyOnItemsReceived.State == LoadSpanState.NotLoaded)
					{
						if (!this.LoadSpan.WhoToNotifyOnItemsReceived.Load)
						{
							this.LogLazyLoad();

							this.loadSpan.WhoToNotifyOnItemsReceived.Load = true;
						}
						PurchasingConfigurationService.Fill((PurchasingConfiguration)this);
					}
					return this.whoToNotifyOnItemsReceived;
				}
				set
				{
					this.VerifyIsEditable();
					
					
						IncidentNotificationRecipient newValue = (value);
					
					
					if (this.IsLoading)
					{
						this.LoadSpan.WhoToNotifyOnItemsReceived.SetState(LoadSpanState.Loaded);
					}
					else if (this.LoadSpan.WhoToNotifyOnItemsReceived.State == LoadSpanState.NotLoaded || this.whoToNotifyOnItemsReceived != newValue)
					{
						this.LoadSpan.WhoToNotifyOnItemsReceived.SetState(LoadSpanState.Dirty);
					}
					this.whoToNotifyOnItemsReceived = newValue;
				}
			}
					/// <summary>
					/// Same pattern for the purchase-status-change event's recipients.
					/// </summary>
					public virtual IncidentNotificationRecipient WhoToNotifyOnPurchaseStatusChange
			{
				get
				{
					if (!this.IsLoading && !this.IsNew && this.LoadSpan.WhoToNotifyOnPurchaseStatusChange.State == LoadSpanState.NotLoaded)
					{
						if (!this.LoadSpan.WhoToNotifyOnPurchaseStatusChange.Load)
						{
							this.LogLazyLoad();

							this.loadSpan.WhoToNotifyOnPurchaseStatusChange.Load = true;
						}
						PurchasingConfigurationService.Fill((PurchasingConfiguration)this);
					}
					return this.whoToNotifyOnPurchaseStatusChange;
				}
				set
				{
					this.VerifyIsEditable();
					
					
						IncidentNotificationRecipient newValue = (value);
					
					
					if (this.IsLoading)
					{
						this.LoadSpan.WhoToNotifyOnPurchaseStatusChange.SetState(LoadSpanState.Loaded);
					}
					else if (this.LoadSpan.WhoToNotifyOnPurchaseStatusChange.State == LoadSpanState.NotLoaded || this.whoToNotifyOnPurchaseStatusChange != newValue)
					{
						this.LoadSpan.WhoToNotifyOnPurchaseStatusChange.SetState(LoadSpanState.Dirty);
					}
					this.whoToNotifyOnPurchaseStatusChange = newValue;
				}
			}
					/// <summary>
					/// Same pattern for the all-items-received event's recipients.
					/// </summary>
					public virtual IncidentNotificationRecipient WhoToNotifyOnAllItemsReceived
			{
				get
				{
					if (!this.IsLoading && !this.IsNew && this.LoadSpan.WhoToNotifyOnAllItemsReceived.State == LoadSpanState.NotLoaded)
					{
						if (!this.LoadSpan.WhoToNotifyOnAllItemsReceived.Load)
						{
							this.LogLazyLoad();

							this.loadSpan.WhoToNotifyOnAllItemsReceived.Load = true;
						}
						PurchasingConfigurationService.Fill((PurchasingConfiguration)this);
					}
					return this.whoToNotifyOnAllItemsReceived;
				}
				set
				{
					this.VerifyIsEditable();
					
					
						IncidentNotificationRecipient newValue = (value);
					
					
					if (this.IsLoading)
					{
						this.LoadSpan.WhoToNotifyOnAllItemsReceived.SetState(LoadSpanState.Loaded);
					}
					else if (this.LoadSpan.WhoToNotifyOnAllItemsReceived.State == LoadSpanState.NotLoaded || this.whoToNotifyOnAllItemsReceived != newValue)
					{
						this.LoadSpan.WhoToNotifyOnAllItemsReceived.SetState(LoadSpanState.Dirty);
					}
					this.whoToNotifyOnAllItemsReceived = newValue;
				}
			}
					/// <summary>
					/// Same pattern for the work-history-added event's recipients.
					/// </summary>
					public virtual IncidentNotificationRecipient WhoToNotifyOnWorkHistoryAdded
			{
				get
				{
					if (!this.IsLoading && !this.IsNew && this.LoadSpan.WhoToNotifyOnWorkHistoryAdded.State == LoadSpanState.NotLoaded)
					{
						if (!this.LoadSpan.WhoToNotifyOnWorkHistoryAdded.Load)
						{
							this.LogLazyLoad();

							this.loadSpan.WhoToNotifyOnWorkHistoryAdded.Load = true;
						}
						PurchasingConfigurationService.Fill((PurchasingConfiguration)this);
					}
					return this.whoToNotifyOnWorkHistoryAdded;
				}
				set
				{
					this.VerifyIsEditable();
					
					
						IncidentNotificationRecipient newValue = (value);
					
					
					if (this.IsLoading)
					{
						this.LoadSpan.WhoToNotifyOnWorkHistoryAdded.SetState(LoadSpanState.Loaded);
					}
					else if (this.LoadSpan.WhoToNotifyOnWorkHistoryAdded.State == LoadSpanState.NotLoaded || this.whoToNotifyOnWorkHistoryAdded != newValue)
					{
						this.LoadSpan.WhoToNotifyOnWorkHistoryAdded.SetState(LoadSpanState.Dirty);
					}
					this.whoToNotifyOnWorkHistoryAdded = newValue;
				}
			}
					/// <summary>
					/// Same lazy-load and dirty-tracking steps, for the
					/// CustomerWorkHistoryPostMethod value, which starts at Null.
					/// </summary>
					public virtual CustomerWorkHistoryPostMethod IncludeWorkHistoryNotes
			{
				get
				{
					if (!this.IsLoading && !this.IsNew && this.LoadSpan.IncludeWorkHistoryNotes.State == LoadSpanState.NotLoaded)
					{
						if (!this.LoadSpan.IncludeWorkHistoryNotes.Load)
						{
							this.LogLazyLoad();

							this.loadSpan.IncludeWorkHistoryNotes.Load = true;
						}
						PurchasingConfigurationService.Fill((PurchasingConfiguration)this);
					}
					return this.includeWorkHistoryNotes;
				}
				set
				{
					this.VerifyIsEditable();
					
					
						CustomerWorkHistoryPostMethod newValue = (value);
					
					
					if (this.IsLoading)
					{
						this.LoadSpan.IncludeWorkHistoryNotes.SetState(LoadSpanState.Loaded);
					}
					else if (this.LoadSpan.IncludeWorkHistoryNotes.State == LoadSpanState.NotLoaded || this.includeWorkHistoryNotes != newValue)
					{
						this.LoadSpan.IncludeWorkHistoryNotes.SetState(LoadSpanState.Dirty);
					}
					this.includeWorkHistoryNotes = newValue;
				}
			}
					/// <summary>
					/// Child entity property. It lazy-loads like the scalar ones, but the getter
					/// never returns null, and any status reached through it is read-only and
					/// shares this entity's DefaultStatus span entry.
					/// </summary>
					public virtual PurchaseStatus DefaultStatus
			{
				get
				{
					if (!this.IsLoading && !this.IsNew && this.LoadSpan.DefaultStatus.State == LoadSpanState.NotLoaded)
					{
						if (!this.LoadSpan.DefaultStatus.Load)
						{
							this.LogLazyLoad();
							// Unlike the scalar getters, this goes through the LoadSpan property;
							// at this point it returns the same object as the field.
							this.LoadSpan.DefaultStatus.Load = true;
						}
						PurchasingConfigurationService.Fill((PurchasingConfiguration)this);
					}
					
					// The cast to object forces a reference null check, so any == overload on the
					// entity type is bypassed.
					if ((object)this.defaultStatus == null)
					{
						// A missing status, whether never set or still null after Fill, is
						// replaced by an empty PurchaseStatus and kept in the field, so later
						// reads get the same instance.
						this.defaultStatus = new PurchaseStatus();
						
						// The new child's own span is merged into this entity's DefaultStatus
						// entry first, so whatever it tracked is carried over before it is swapped
						// out.
						this.LoadSpan.DefaultStatus.Merge(this.defaultStatus.LoadSpan);
						
						// Replace the load span in the entity
						this.defaultStatus.SetLoadSpan(this.LoadSpan.DefaultStatus);
							
						// Placeholder children are read-only, so callers cannot edit an empty
						// status through this configuration.
						this.defaultStatus.SetReadOnly();
					}
					return this.defaultStatus;
				}
				set
				{
					this.VerifyIsEditable();
					
					
						// The instance passed in is stored by reference, so the caller's object
						// itself gets this entity's span entry and is made read-only below.
						PurchaseStatus newValue = (value);
					
					
					if (this.IsLoading)
					{
						this.LoadSpan.DefaultStatus.SetState(LoadSpanState.Loaded);
					}
					else if (this.LoadSpan.DefaultStatus.State == LoadSpanState.NotLoaded || (object)this.defaultStatus != (object)newValue)
					{
						// Compared by reference, so a different instance with equal contents still
						// counts as a change and gives Dirty.
						this.LoadSpan.DefaultStatus.SetState(LoadSpanState.Dirty);
					}
					
					// Null is accepted and stored; the next read after that replaces it with an
					// empty placeholder.
					this.defaultStatus = newValue;
					
					if ((object)this.defaultStatus != null)
					{
						// The span is merged and swapped only when the child does not already
						// share this entity's entry. Assigning the same instance again therefore
						// does not merge the span into itself.
						if ((object)this.defaultStatus.LoadSpan != (object)this.LoadSpan.DefaultStatus)
						{
							this.LoadSpan.DefaultStatus.Merge(this.defaultStatus.LoadSpan);
							
							// Replace the load span in the entity
							this.defaultStatus.SetLoadSpan(this.LoadSpan.DefaultStatus);
						}
						
						// Every non-null status set here becomes read-only, even when its span
						// already matched.
						this.defaultStatus.SetReadOnly();
					}
				}
			}
					/// <summary>
					/// Same child-entity pattern as DefaultStatus, using the DefaultClosedStatus
					/// span entry.
					/// </summary>
					public virtual PurchaseStatus DefaultClosedStatus
			{
				get
				{
					if (!this.IsLoading && !this.IsNew && this.LoadSpan.DefaultClosedStatus.State == LoadSpanState.NotLoaded)
					{
						if (!this.LoadSpan.DefaultClosedStatus.Load)
						{
							this.LogLazyLoad();
							this.LoadSpan.DefaultClosedStatus.Load = true;
						}
						PurchasingConfigurationService.Fill((PurchasingConfiguration)this);
					}
					
					if ((object)this.defaultClosedStatus == null)
					{
						this.defaultClosedStatus = new PurchaseStatus();
						
						this.LoadSpan.DefaultClosedStatus.Merge(this.defaultClosedStatus.LoadSpan);
						
						// Replace the load span in the entity
						this.defaultClosedStatus.SetLoadSpan(this.LoadSpan.DefaultClosedStatus);
							
						this.defaultClosedStatus.SetReadOnly();
					}
					return this.defaultClosedStatus;
				}
				set
				{
					this.VerifyIsEditable();
					
					
						PurchaseStatus newValue = (value);
					
					
					if (this.IsLoading)
					{
						this.LoadSpan.DefaultClosedStatus.SetState(LoadSpanState.Loaded);
					}
					else if (this.LoadSpan.DefaultClosedStatus.State == LoadSpanState.NotLoaded || (object)this.defaultClosedStatus != (object)newValue)
					{
						this.LoadSpan.DefaultClosedStatus.SetState(LoadSpanState.Dirty);
					}
					
					this.defaultClosedStatus = newValue;
					
					if ((object)this.defaultClosedStatus != null)
					{
						if ((object)this.defaultClosedStatus.LoadSpan != (object)this.LoadSpan.DefaultClosedStatus)
						{
							this.LoadSpan.DefaultClosedStatus.Merge(this.defaultClosedStatus.LoadSpan);
							
							// Replace the load span in the entity
							this.defaultClosedStatus.SetLoadSpan(this.LoadSpan.DefaultClosedStatus);
						}
						
						this.defaultClosedStatus.SetReadOnly();
					}
				}
			}
					/// <summary>
					/// Same child-entity pattern for the approval cycle, with ApprovalCycle
					/// placeholders and the DefaultApprovalCycle span entry.
					/// </summary>
					public virtual ApprovalCycle DefaultApprovalCycle
			{
				get
				{
					if (!this.IsLoading && !this.IsNew && this.LoadSpan.DefaultApprovalCycle.State == LoadSpanState.NotLoaded)
					{
						if (!this.LoadSpan.DefaultApprovalCycle.Load)
						{
							this.LogLazyLoad();
							this.LoadSpan.DefaultApprovalCycle.Load = true;
						}
						PurchasingConfigurationService.Fill((PurchasingConfiguration)this);
					}
					
					if ((object)this.defaultApprovalCycle == null)
					{
						this.defaultApprovalCycle = new ApprovalCycle();
						
						this.LoadSpan.DefaultApprovalCycle.Merge(this.defaultApprovalCycle.LoadSpan);
						
						// Replace the load span in the entity
						this.defaultApprovalCycle.SetLoadSpan(this.LoadSpan.DefaultApprovalCycle);
							
						this.defaultApprovalCycle.SetReadOnly();
					}
					return this.defaultApprovalCycle;
				}
				set
				{
					this.VerifyIsEditable();
					
					
						ApprovalCycle newValue = (value);
					
					
					if (this.IsLoading)
					{
						this.LoadSpan.DefaultApprovalCycle.SetState(LoadSpanState.Loaded);
					}
					else if (this.LoadSpan.DefaultApprovalCycle.State == LoadSpanState.NotLoaded || (object)this.defaultApprovalCycle != (object)newValue)
					{
						this.LoadSpan.DefaultApprovalCycle.SetState(LoadSpanState.Dirty);
					}
					
					this.defaultApprovalCycle = newValue;
					
					if ((object)this.defaultApprovalCycle != null)
					{
						if ((object)this.defaultApprovalCycle.LoadSpan != (object)this.LoadSpan.DefaultApprovalCycle)
						{
							this.LoadSpan.DefaultApprovalCycle.Merge(this.defaultApprovalCycle.LoadSpan);
							
							// Replace the load span in the entity
							this.defaultApprovalCycle.SetLoadSpan(this.LoadSpan.DefaultApprovalCycle);
						}
						
						this.defaultApprovalCycle.SetReadOnly();
					}
				}
			}
		
		/// <summary>
		/// Unlike the constructor, this stores the given span object itself, so the caller and this
		/// entity share it. This is the same kind of sharing the child properties above set up
		/// through SetLoadSpan on their children.
		/// </summary>
		internal void SetLoadSpan(PurchasingConfigurationLoadSpan loadSpan)
		{
			if (loadSpan == null)
			{
				// A null span is rejected, so an assignment here never leaves the field null.
				throw new System.ArgumentNullException("loadSpan");
			}
			this.loadSpan = loadSpan;
		}
		
		/// <summary>
		/// Sets ReadOnly recursively on this entity and all its child entities.
		/// </summary>
		internal override void SetReadOnly()
		{
			// The entity itself is marked first, then each child reference that is not null.
			base.SetReadOnly();
			
			// Null children are skipped; a placeholder created later by a getter is made read-only
			// there instead.
			if ((object)this.defaultStatus != null)
			{
				this.defaultStatus.SetReadOnly();
			}
			
			if ((object)this.defaultClosedStatus != null)
			{
				this.defaultClosedStatus.SetReadOnly();
			}
			
			if ((object)this.defaultApprovalCycle != null)
			{
				this.defaultApprovalCycle.SetReadOnly();
			}
		}
	}
	
}
