/*
 * Holds a purchase's stored values and related entities, and loads them on demand through
 * PurchaseService.Fill. A PurchaseLoadSpan records, for each property, whether it is not loaded,
 * loaded or dirty. Reading a property whose entry is NotLoaded, on an entity that is neither new
 * nor loading, sets that entry's Load flag, calls LogLazyLoad the first time, and hands the whole
 * object to the service; the object must therefore be a Purchase. Setters check editability, trim
 * strings and mark the entry Loaded while loading, or Dirty when a value changes. Related entities
 * are given this purchase's sub-spans and made read-only, and a blank read-only instance replaces
 * any that is empty.
 */
namespace Fenvolia.cSupport.Entities.Generated
{
	using System;

	using Fenvolia;
	using Fenvolia.Data;

	using Fenvolia.cSupport;
	using Fenvolia.cSupport.Entities.LoadSpans;
	using Fenvolia.cSupport.Services;

	/// <summary>
	/// This type supports the Fenvolia.cSupport infrastructure and is not intended to be used directly from your code.
	/// </summary>
	public abstract class PurchaseBase : EntityBase
	{
		/// <summary>
		/// Scalar fields without initialisers start at the language defaults, false and 0. A new
		/// purchase reports these values, because no getter ever fills an entity while IsNew is
		/// true.
		/// </summary>
		protected bool isCurrentApprovalCycleAdHoc;
		
		protected bool allItemsReceivedNotificationSent;
		
		protected bool fromServiceCatalog;
		
		protected int totalTimeWorked;
		
		/// <summary>
		/// References to related entities start null. The getters replace null with a blank
		/// read-only instance, so the public properties never return null even though these fields
		/// can hold it.
		/// </summary>
		protected SupportRepresentative author;
		
		protected SupportRepresentative modifiedBy;
		
		protected SupportRepresentative closedBy;
		
		protected PurchaseStatus status;
		
		protected Customer customerRequestedBy;
		
		protected Customer customerRecipient;
		
		protected Customer customerBillTo;
		
		protected SupportRepresentative repRequestedBy;
		
		protected SupportRepresentative repRecipient;
		
		protected SupportRepresentative repBillTo;
		
		protected CostCenter costCenter;
		
		protected JobFunction jobFunction;
		
		protected ApprovalCycle currentApprovalCycle;
		
		/// <summary>
		/// The four source links are independent fields, and no code in this class checks how many
		/// of them are set.
		/// </summary>
		protected Incident sourceIncident;
		
		protected Problem sourceProblem;
		
		protected Change sourceChange;
		
		protected Asset sourceAsset;
		
		protected PurchaseTemplate template;
		
		/// <summary>
		/// The company fields are separate from the customer fields, and nothing here derives one
		/// from the other. Setting CustomerRequestedBy leaves CustomerRequestedByCompany untouched.
		/// </summary>
		protected Company customerRequestedByCompany;
		
		protected Company customerRecipientCompany;
		
		protected Company customerBillToCompany;
		
		/// <summary>
		/// Per-property load state for this purchase. SetLoadSpan replaces it as a whole, and the
		/// reference setters and getters pass its sub-spans to related entities through their
		/// SetLoadSpan.
		/// </summary>
		PurchaseLoadSpan loadSpan;

		/// <summary>
		/// A purchase built without arguments gets identifier 0 and a default span created with
		/// false.
		/// </summary>
		public PurchaseBase() : this(0)
		{
		}

		/// <summary>
		/// Chains with a null span, so the main constructor creates the default one.
		/// </summary>
		public PurchaseBase(int identifier) : this(identifier, null)
		{
		}

		/// <summary>
		/// Strings default to empty rather than null, matching the setters, which store null as an
		/// empty string.
		/// </summary>
		protected string number = String.Empty;
		
		/// <summary>
		/// DateTime.MinValue is what a new purchase reports for each date until one is set.
		/// </summary>
		protected DateTime createdDate = DateTime.MinValue;
		
		protected DateTime modifiedDate = DateTime.MinValue;
		
		protected DateTime closedDate = DateTime.MinValue;
		
		protected string shortDescription = String.Empty;
		
		protected string requestNumber = String.Empty;
		
		protected string comments = String.Empty;
		
		/// <summary>
		/// Guid.Empty is the starting value of both GUID fields on a new purchase.
		/// </summary>
		protected Guid currentApprovalWorkflowGuid = Guid.Empty;
		
		protected string customNumber = String.Empty;
		
		/// <summary>
		/// Both amounts start at zero, and TotalAmount can only change later through the load path.
		/// </summary>
		protected decimal associatedCost = 0.00M;
		
		protected decimal totalAmount = 0.00M;
		
		protected Guid currentWorkflowGroup = Guid.Empty;
		
		protected ApprovalRequestAction approvalState = ApprovalRequestAction.Null;
		
		/// <summary>
		/// The base constructor takes the identifier first. With no span given, a default is
		/// created with false. Otherwise a new PurchaseLoadSpan is built from the one supplied, so
		/// the object the caller passed is not the one stored here.
		/// </summary>
		public PurchaseBase(int identifier, PurchaseLoadSpan purchaseLoadSpan) : base(identifier)
		{
			if (purchaseLoadSpan == null)
			{
				this.loadSpan = new PurchaseLoadSpan(false);
				return;
			}

			this.loadSpan = new PurchaseLoadSpan(purchaseLoadSpan);
		}

		/// <summary>
		/// Creates a default span if the field is empty, so the accessors below and outside callers
		/// can dereference LoadSpan without checking for null.
		/// </summary>
		public PurchaseLoadSpan LoadSpan
		{
			get
			{
				// Call creates instance if does not exist
				if (loadSpan == null)
				{
					this.loadSpan = new PurchaseLoadSpan(false);
				}

				return loadSpan;
			}
		}

		/// <summary>
		/// Read pattern used by every property in this class. The fill runs only for an entity that
		/// is neither new nor loading, and only while this property's entry is NotLoaded. Fill
		/// receives only the purchase itself; the one field-specific input is the Load flag set
		/// just before the call.
		/// </summary>
		public virtual string Number
		{
			get
			{
				// Worked case: on a persisted purchase read outside a load, with Number still
				// NotLoaded, the read goes to the service. A new purchase skips the call and
				// returns the empty default. During a load the field is returned as is, so a read
				// made inside the load does not start another Fill.
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.Number.State == LoadSpanState.NotLoaded)
				{
					// This functions exactly like "AutoLoad" in SprocEntities
					if (!this.LoadSpan.Number.Load)
					{
						// LogLazyLoad runs only while the Load flag is still false, so repeated
						// reads call it once. The fill, however, runs on every read for as long as
						// the entry stays NotLoaded.
						this.LogLazyLoad();
						loadSpan.Number.Load = true;
					}

					// The cast requires the runtime object to be a Purchase; any other subclass of
					// this base throws InvalidCastException here.
					Fenvolia.cSupport.Services.PurchaseService.Fill((Purchase)this);
				}

				return number;
			}
			set
			{
				// The editability check runs before normalising or comparing, so it applies even
				// when the new value equals the current one.
				VerifyIsEditable();

				// Null becomes empty and surrounding whitespace is trimmed. For example, "  PO-7 "
				// is stored as "PO-7", and setting null and then reading returns an empty string.
				string newValue = (value == null) ? String.Empty : value.Trim();

				// During a load, the value is recorded as Loaded and never Dirty, whatever it is.
				if (this.IsLoading)
				{
					// Load does this check to avoid calling IsLoading so many times.
					LoadSpan.Number.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.Number.State == LoadSpanState.NotLoaded || number != newValue)
				{
					// Outside a load, the entry turns Dirty if it was never loaded, even when the
					// value equals the default, or if the trimmed value differs. Assigning "PO-7"
					// over a loaded "PO-7" leaves the state as it was, either Loaded or Dirty.
					LoadSpan.Number.SetState(LoadSpanState.Dirty);
				}

				number = newValue;
			}
		}

		/// <summary>
		/// Same read pattern as Number. A new purchase returns DateTime.MinValue, because it is
		/// never filled.
		/// </summary>
		public virtual DateTime CreatedDate
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.CreatedDate.State == LoadSpanState.NotLoaded)
				{
					// This functions exactly like "AutoLoad" in SprocEntities
					if (!this.LoadSpan.CreatedDate.Load)
					{
						this.LogLazyLoad();
						loadSpan.CreatedDate.Load = true;
					}

					Fenvolia.cSupport.Services.PurchaseService.Fill((Purchase)this);
				}

				return createdDate;
			}
			set
			{
				VerifyIsEditable();

				// Dates are stored exactly as given, with no conversion of kind or time zone.
				DateTime newValue = value;

				if (this.IsLoading)
				{
					// Load does this check to avoid calling IsLoading so many times.
					LoadSpan.CreatedDate.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.CreatedDate.State == LoadSpanState.NotLoaded || createdDate != newValue)
				{
					// DateTime inequality compares ticks only. Two values with equal ticks but a
					// different Kind count as unchanged, while a difference of one tick counts as
					// a change.
					LoadSpan.CreatedDate.SetState(LoadSpanState.Dirty);
				}

				createdDate = newValue;
			}
		}

		/// <summary>
		/// This setter differs from most in the class: outside a load it always marks the entry
		/// Dirty, even when the same date is assigned again.
		/// </summary>
		public virtual DateTime ModifiedDate
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.ModifiedDate.State == LoadSpanState.NotLoaded)
				{
					// This functions exactly like "AutoLoad" in SprocEntities
					if (!this.LoadSpan.ModifiedDate.Load)
					{
						this.LogLazyLoad();
						loadSpan.ModifiedDate.Load = true;
					}

					Fenvolia.cSupport.Services.PurchaseService.Fill((Purchase)this);
				}

				return modifiedDate;
			}
			set
			{
				VerifyIsEditable();

				DateTime newValue = value;

				if (this.IsLoading)
				{
					// Load does this check to avoid calling IsLoading so many times.
					LoadSpan.ModifiedDate.SetState(LoadSpanState.Loaded);
				}
				else
				{
					// There is no comparison with the current value, so reassigning an identical
					// date still makes the field dirty.
					LoadSpan.ModifiedDate.SetState(LoadSpanState.Dirty);
				}

				modifiedDate = newValue;
			}
		}

		/// <summary>
		/// Follows the CreatedDate pattern; a new purchase reports MinValue until a date is set.
		/// </summary>
		public virtual DateTime ClosedDate
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.ClosedDate.State == LoadSpanState.NotLoaded)
				{
					// This functions exactly like "AutoLoad" in SprocEntities
					if (!this.LoadSpan.ClosedDate.Load)
					{
						this.LogLazyLoad();
						loadSpan.ClosedDate.Load = true;
					}

					Fenvolia.cSupport.Services.PurchaseService.Fill((Purchase)this);
				}

				return closedDate;
			}
			set
			{
				VerifyIsEditable();

				DateTime newValue = value;

				if (this.IsLoading)
				{
					// Load does this check to avoid calling IsLoading so many times.
					LoadSpan.ClosedDate.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.ClosedDate.State == LoadSpanState.NotLoaded || closedDate != newValue)
				{
					// Setting ClosedDate to its current loaded value leaves the state alone. The
					// first set on a never-loaded entry marks it Dirty even if the value equals
					// MinValue.
					LoadSpan.ClosedDate.SetState(LoadSpanState.Dirty);
				}

				closedDate = newValue;
			}
		}

		/// <summary>
		/// Carries an Auditable attribute with the label "Short Description". Storage follows
		/// Number: null becomes empty and the value is trimmed.
		/// </summary>
		[Auditable("Short Description", true, false, false, false, 2)]
		public virtual string ShortDescription
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.ShortDescription.State == LoadSpanState.NotLoaded)
				{
					// This functions exactly like "AutoLoad" in SprocEntities
					if (!this.LoadSpan.ShortDescription.Load)
					{
						this.LogLazyLoad();
						loadSpan.ShortDescription.Load = true;
					}

					Fenvolia.cSupport.Services.PurchaseService.Fill((Purchase)this);
				}

				return shortDescription;
			}
			set
			{
				VerifyIsEditable();

				// Trimming happens before the comparison, so " Printer " set over a loaded
				// "Printer" is not a change.
				string newValue = (value == null) ? String.Empty : value.Trim();

				if (this.IsLoading)
				{
					// Load does this check to avoid calling IsLoading so many times.
					LoadSpan.ShortDescription.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.ShortDescription.State == LoadSpanState.NotLoaded || shortDescription != newValue)
				{
					LoadSpan.ShortDescription.SetState(LoadSpanState.Dirty);
				}

				shortDescription = newValue;
			}
		}

		/// <summary>
		/// Kept apart from Number and CustomNumber. Each of the three has its own span entry and is
		/// filled and dirtied on its own.
		/// </summary>
		public virtual string RequestNumber
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.RequestNumber.State == LoadSpanState.NotLoaded)
				{
					// This functions exactly like "AutoLoad" in SprocEntities
					if (!this.LoadSpan.RequestNumber.Load)
					{
						this.LogLazyLoad();
						loadSpan.RequestNumber.Load = true;
					}

					Fenvolia.cSupport.Services.PurchaseService.Fill((Purchase)this);
				}

				return requestNumber;
			}
			set
			{
				VerifyIsEditable();

				// Whitespace-only input trims to empty, so "   " clears the value.
				string newValue = (value == null) ? String.Empty : value.Trim();

				if (this.IsLoading)
				{
					// Load does this check to avoid calling IsLoading so many times.
					LoadSpan.RequestNumber.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.RequestNumber.State == LoadSpanState.NotLoaded || requestNumber != newValue)
				{
					LoadSpan.RequestNumber.SetState(LoadSpanState.Dirty);
				}

				requestNumber = newValue;
			}
		}

		/// <summary>
		/// Stored trimmed like the other strings, so leading indentation and trailing newlines in
		/// entered comments are removed; String.Trim strips all Unicode whitespace at both ends.
		/// </summary>
		[Auditable("Comments", true, false, false, false, 3)]
		public virtual string Comments
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.Comments.State == LoadSpanState.NotLoaded)
				{
					// This functions exactly like "AutoLoad" in SprocEntities
					if (!this.LoadSpan.Comments.Load)
					{
						this.LogLazyLoad();
						loadSpan.Comments.Load = true;
					}

					Fenvolia.cSupport.Services.PurchaseService.Fill((Purchase)this);
				}

				return comments;
			}
			set
			{
				VerifyIsEditable();

				string newValue = (value == null) ? String.Empty : value.Trim();

				if (this.IsLoading)
				{
					// Load does this check to avoid calling IsLoading so many times.
					LoadSpan.Comments.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.Comments.State == LoadSpanState.NotLoaded || comments != newValue)
				{
					// Changing "a" to "a " is not a change, because the trimmed value is what gets
					// compared.
					LoadSpan.Comments.SetState(LoadSpanState.Dirty);
				}

				comments = newValue;
			}
		}

		/// <summary>
		/// Guid.Empty on a new purchase. Setting Guid.Empty on a never-loaded entry still marks it
		/// Dirty, because the NotLoaded test is checked before the value comparison.
		/// </summary>
		public virtual Guid CurrentApprovalWorkflowGuid
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.CurrentApprovalWorkflowGuid.State == LoadSpanState.NotLoaded)
				{
					// This functions exactly like "AutoLoad" in SprocEntities
					if (!this.LoadSpan.CurrentApprovalWorkflowGuid.Load)
					{
						this.LogLazyLoad();
						loadSpan.CurrentApprovalWorkflowGuid.Load = true;
					}

					Fenvolia.cSupport.Services.PurchaseService.Fill((Purchase)this);
				}

				return currentApprovalWorkflowGuid;
			}
			set
			{
				VerifyIsEditable();

				Guid newValue = value;

				if (this.IsLoading)
				{
					// Load does this check to avoid calling IsLoading so many times.
					LoadSpan.CurrentApprovalWorkflowGuid.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.CurrentApprovalWorkflowGuid.State == LoadSpanState.NotLoaded || currentApprovalWorkflowGuid != newValue)
				{
					LoadSpan.CurrentApprovalWorkflowGuid.SetState(LoadSpanState.Dirty);
				}

				currentApprovalWorkflowGuid = newValue;
			}
		}

		/// <summary>
		/// Boolean flag using the common pattern; false on a new purchase.
		/// </summary>
		public virtual bool IsCurrentApprovalCycleAdHoc
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.IsCurrentApprovalCycleAdHoc.State == LoadSpanState.NotLoaded)
				{
					// This functions exactly like "AutoLoad" in SprocEntities
					if (!this.LoadSpan.IsCurrentApprovalCycleAdHoc.Load)
					{
						this.LogLazyLoad();
						loadSpan.IsCurrentApprovalCycleAdHoc.Load = true;
					}

					Fenvolia.cSupport.Services.PurchaseService.Fill((Purchase)this);
				}

				return isCurrentApprovalCycleAdHoc;
			}
			set
			{
				VerifyIsEditable();

				bool newValue = value;

				if (this.IsLoading)
				{
					// Load does this check to avoid calling IsLoading so many times.
					LoadSpan.IsCurrentApprovalCycleAdHoc.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.IsCurrentApprovalCycleAdHoc.State == LoadSpanState.NotLoaded || isCurrentApprovalCycleAdHoc != newValue)
				{
					// Toggling false to true and back to false leaves the entry Dirty. Outside a
					// load, the state never returns to Loaded.
					LoadSpan.IsCurrentApprovalCycleAdHoc.SetState(LoadSpanState.Dirty);
				}

				isCurrentApprovalCycleAdHoc = newValue;
			}
		}

		/// <summary>
		/// False until it is filled or set. Reading it on a persisted purchase whose entry is
		/// NotLoaded triggers a fill of the whole object.
		/// </summary>
		public virtual bool AllItemsReceivedNotificationSent
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.AllItemsReceivedNotificationSent.State == LoadSpanState.NotLoaded)
				{
					// This functions exactly like "AutoLoad" in SprocEntities
					if (!this.LoadSpan.AllItemsReceivedNotificationSent.Load)
					{
						this.LogLazyLoad();
						loadSpan.AllItemsReceivedNotificationSent.Load = true;
					}

					Fenvolia.cSupport.Services.PurchaseService.Fill((Purchase)this);
				}

				return allItemsReceivedNotificationSent;
			}
			set
			{
				VerifyIsEditable();

				bool newValue = value;

				if (this.IsLoading)
				{
					// Load does this check to avoid calling IsLoading so many times.
					LoadSpan.AllItemsReceivedNotificationSent.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.AllItemsReceivedNotificationSent.State == LoadSpanState.NotLoaded || allItemsReceivedNotificationSent != newValue)
				{
					LoadSpan.AllItemsReceivedNotificationSent.SetState(LoadSpanState.Dirty);
				}

				allItemsReceivedNotificationSent = newValue;
			}
		}

		/// <summary>
		/// Audited under the label "Alternate Number". The property name and the label differ, so
		/// search for both when tracing audit output.
		/// </summary>
		[Auditable("Alternate Number", true, false, false, false, 13)]
		public virtual string CustomNumber
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.CustomNumber.State == LoadSpanState.NotLoaded)
				{
					// This functions exactly like "AutoLoad" in SprocEntities
					if (!this.LoadSpan.CustomNumber.Load)
					{
						this.LogLazyLoad();
						loadSpan.CustomNumber.Load = true;
					}

					Fenvolia.cSupport.Services.PurchaseService.Fill((Purchase)this);
				}

				return customNumber;
			}
			set
			{
				VerifyIsEditable();

				// Same normalisation as Number: null becomes empty and the value is trimmed before
				// the comparison.
				string newValue = (value == null) ? String.Empty : value.Trim();

				if (this.IsLoading)
				{
					// Load does this check to avoid calling IsLoading so many times.
					LoadSpan.CustomNumber.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.CustomNumber.State == LoadSpanState.NotLoaded || customNumber != newValue)
				{
					LoadSpan.CustomNumber.SetState(LoadSpanState.Dirty);
				}

				customNumber = newValue;
			}
		}

		/// <summary>
		/// Plain flag with the common pattern; nothing in this class ties it to Template.
		/// </summary>
		public virtual bool FromServiceCatalog
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.FromServiceCatalog.State == LoadSpanState.NotLoaded)
				{
					// This functions exactly like "AutoLoad" in SprocEntities
					if (!this.LoadSpan.FromServiceCatalog.Load)
					{
						this.LogLazyLoad();
						loadSpan.FromServiceCatalog.Load = true;
					}

					Fenvolia.cSupport.Services.PurchaseService.Fill((Purchase)this);
				}

				return fromServiceCatalog;
			}
			set
			{
				VerifyIsEditable();

				bool newValue = value;

				if (this.IsLoading)
				{
					// Load does this check to avoid calling IsLoading so many times.
					LoadSpan.FromServiceCatalog.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.FromServiceCatalog.State == LoadSpanState.NotLoaded || fromServiceCatalog != newValue)
				{
					LoadSpan.FromServiceCatalog.SetState(LoadSpanState.Dirty);
				}

				fromServiceCatalog = newValue;
			}
		}

		/// <summary>
		/// Audited as "Associated Cost". Unlike TotalAmount, it has a public setter and follows the
		/// common dirty rules.
		/// </summary>
		[Auditable("Associated Cost", false, false, false, false, 15)]
		public virtual decimal AssociatedCost
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.AssociatedCost.State == LoadSpanState.NotLoaded)
				{
					// This functions exactly like "AutoLoad" in SprocEntities
					if (!this.LoadSpan.AssociatedCost.Load)
					{
						this.LogLazyLoad();
						loadSpan.AssociatedCost.Load = true;
					}

					Fenvolia.cSupport.Services.PurchaseService.Fill((Purchase)this);
				}

				return associatedCost;
			}
			set
			{
				VerifyIsEditable();

				// Decimal equality ignores trailing zeros, so 5.0M set over a loaded 5.00M is not
				// a change.
				decimal newValue = value;

				if (this.IsLoading)
				{
					// Load does this check to avoid calling IsLoading so many times.
					LoadSpan.AssociatedCost.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.AssociatedCost.State == LoadSpanState.NotLoaded || associatedCost != newValue)
				{
					LoadSpan.AssociatedCost.SetState(LoadSpanState.Dirty);
				}

				associatedCost = newValue;
			}
		}

		/// <summary>
		/// Readable like the others, but writable only from inside the assembly and only while the
		/// entity is loading.
		/// </summary>
		public virtual decimal TotalAmount
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.TotalAmount.State == LoadSpanState.NotLoaded)
				{
					// This functions exactly like "AutoLoad" in SprocEntities
					if (!this.LoadSpan.TotalAmount.Load)
					{
						this.LogLazyLoad();
						loadSpan.TotalAmount.Load = true;
					}

					Fenvolia.cSupport.Services.PurchaseService.Fill((Purchase)this);
				}

				return totalAmount;
			}
			// Because the setter is internal, code outside this assembly cannot set the value at
			// all.
			internal set
			{
				// The editability check still runs first, so a read-only entity fails there before
				// the loading test is reached.
				VerifyIsEditable();

				decimal newValue = value;

				if (this.IsLoading)
				{
					// Load does this check to avoid calling IsLoading so many times.
					LoadSpan.TotalAmount.SetState(LoadSpanState.Loaded);
				}
				else
				{
					// Any set outside a load throws, even with the current value. This setter
					// therefore never marks the entry Dirty; it only records Loaded during a load.
					throw new InvalidOperationException("A set operation on the property can only be performed when loading the entity object.");
				}

				totalAmount = newValue;
			}
		}

		/// <summary>
		/// Same load-only setter as TotalAmount. It is an int and starts at 0.
		/// </summary>
		public virtual int TotalTimeWorked
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.TotalTimeWorked.State == LoadSpanState.NotLoaded)
				{
					// This functions exactly like "AutoLoad" in SprocEntities
					if (!this.LoadSpan.TotalTimeWorked.Load)
					{
						this.LogLazyLoad();
						loadSpan.TotalTimeWorked.Load = true;
					}

					Fenvolia.cSupport.Services.PurchaseService.Fill((Purchase)this);
				}

				return totalTimeWorked;
			}
			internal set
			{
				VerifyIsEditable();

				int newValue = value;

				if (this.IsLoading)
				{
					// Load does this check to avoid calling IsLoading so many times.
					LoadSpan.TotalTimeWorked.SetState(LoadSpanState.Loaded);
				}
				else
				{
					// The throw comes before the assignment, so a failed set leaves
					// totalTimeWorked and its span entry unchanged.
					throw new InvalidOperationException("A set operation on the property can only be performed when loading the entity object.");
				}

				totalTimeWorked = newValue;
			}
		}

		/// <summary>
		/// A third load-only property; Guid.Empty on a new purchase, and settable only while
		/// loading.
		/// </summary>
		public virtual Guid CurrentWorkflowGroup
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.CurrentWorkflowGroup.State == LoadSpanState.NotLoaded)
				{
					// This functions exactly like "AutoLoad" in SprocEntities
					if (!this.LoadSpan.CurrentWorkflowGroup.Load)
					{
						this.LogLazyLoad();
						loadSpan.CurrentWorkflowGroup.Load = true;
					}

					Fenvolia.cSupport.Services.PurchaseService.Fill((Purchase)this);
				}

				return currentWorkflowGroup;
			}
			internal set
			{
				VerifyIsEditable();

				Guid newValue = value;

				if (this.IsLoading)
				{
					// Load does this check to avoid calling IsLoading so many times.
					LoadSpan.CurrentWorkflowGroup.SetState(LoadSpanState.Loaded);
				}
				else
				{
					// A failed set outside a load leaves both the field and its span state
					// untouched, because nothing is written before the throw.
					throw new InvalidOperationException("A set operation on the property can only be performed when loading the entity object.");
				}

				currentWorkflowGroup = newValue;
			}
		}

		/// <summary>
		/// ApprovalState starts as ApprovalRequestAction.Null on a new purchase and follows the
		/// common value pattern.
		/// </summary>
		public virtual ApprovalRequestAction ApprovalState
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.ApprovalState.State == LoadSpanState.NotLoaded)
				{
					// This functions exactly like "AutoLoad" in SprocEntities
					if (!this.LoadSpan.ApprovalState.Load)
					{
						this.LogLazyLoad();
						loadSpan.ApprovalState.Load = true;
					}

					Fenvolia.cSupport.Services.PurchaseService.Fill((Purchase)this);
				}

				return approvalState;
			}
			set
			{
				VerifyIsEditable();

				ApprovalRequestAction newValue = value;

				if (this.IsLoading)
				{
					// Load does this check to avoid calling IsLoading so many times.
					LoadSpan.ApprovalState.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.ApprovalState.State == LoadSpanState.NotLoaded || approvalState != newValue)
				{
					// The action is an enum compared by value, so assigning the same action to a
					// loaded field leaves its state unchanged.
					LoadSpan.ApprovalState.SetState(LoadSpanState.Dirty);
				}

				approvalState = newValue;
			}
		}

		/// <summary>
		/// First of the reference properties. After the usual fill, an empty field is replaced by a
		/// blank SupportRepresentative that uses this purchase's Author sub-span and is read-only,
		/// so callers can read members of Author without checking for null.
		/// </summary>
		public virtual SupportRepresentative Author
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.Author.State == LoadSpanState.NotLoaded)
				{
					// This functions exactly like "AutoLoad" in SprocEntities
					if (!this.LoadSpan.Author.Load)
					{
						this.LogLazyLoad();
						this.LoadSpan.Author.Load = true;
					}

					Fenvolia.cSupport.Services.PurchaseService.Fill((Purchase)this);
				}

				// This check runs after the fill. A placeholder appears only when the fill left
				// the field null, when the entity is new or loading, or after null was assigned.
				if (author == null)
				{
					author = new SupportRepresentative();

					// The blank instance's own span is merged into the purchase's Author entry
					// before the instance is switched to that entry, so nothing recorded on its
					// own span is dropped.
					LoadSpan.Author.Merge(author.LoadSpan);
					author.SetLoadSpan(LoadSpan.Author);

					// The placeholder is stored in the field, so later reads return the same
					// instance until another set.
					author.SetReadOnly();
				}

				return author;
			}
			set
			{
				VerifyIsEditable();

				SupportRepresentative newValue = value;

				if (this.IsLoading)
				{
					// Load does this check to avoid calling IsLoading so many times.
					LoadSpan.Author.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.Author.State == LoadSpanState.NotLoaded || author != newValue)
				{
					// Reassigning the very same instance to a loaded field is not a change; a
					// different instance, or null, makes the entry Dirty.
					LoadSpan.Author.SetState(LoadSpanState.Dirty);
				}

				// Null is stored as given, and the next read then swaps in a blank placeholder
				// instead of returning null.
				author = newValue;

				// Set any load span info
				if (author != null)
				{
					// The identity check skips the merge when the instance already uses this
					// sub-span, for example when the same object is assigned again. This way a
					// span is never merged into itself.
					if (author.LoadSpan != LoadSpan.Author)
					{
						LoadSpan.Author.Merge(author.LoadSpan);
						author.SetLoadSpan(LoadSpan.Author);
					}

					// The assigned entity is made read-only whatever its earlier state. This acts
					// on the object itself, so any other holder of the same instance sees it too.
					author.SetReadOnly();
				}
			}
		}

		/// <summary>
		/// Like ModifiedDate, this setter marks the entry Dirty on every set made outside a load,
		/// including reassigning the same representative.
		/// </summary>
		public virtual SupportRepresentative ModifiedBy
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.ModifiedBy.State == LoadSpanState.NotLoaded)
				{
					// This functions exactly like "AutoLoad" in SprocEntities
					if (!this.LoadSpan.ModifiedBy.Load)
					{
						this.LogLazyLoad();
						this.LoadSpan.ModifiedBy.Load = true;
					}

					Fenvolia.cSupport.Services.PurchaseService.Fill((Purchase)this);
				}

				if (modifiedBy == null)
				{
					modifiedBy = new SupportRepresentative();

					LoadSpan.ModifiedBy.Merge(modifiedBy.LoadSpan);
					modifiedBy.SetLoadSpan(LoadSpan.ModifiedBy);

					modifiedBy.SetReadOnly();
				}

				return modifiedBy;
			}
			set
			{
				VerifyIsEditable();

				SupportRepresentative newValue = value;

				if (this.IsLoading)
				{
					// Load does this check to avoid calling IsLoading so many times.
					LoadSpan.ModifiedBy.SetState(LoadSpanState.Loaded);
				}
				else
				{
					// There is no equality test here, so even setting null over null makes
					// ModifiedBy dirty.
					LoadSpan.ModifiedBy.SetState(LoadSpanState.Dirty);
				}

				modifiedBy = newValue;

				// Set any load span info
				if (modifiedBy != null)
				{
					if (modifiedBy.LoadSpan != LoadSpan.ModifiedBy)
					{
						LoadSpan.ModifiedBy.Merge(modifiedBy.LoadSpan);
						modifiedBy.SetLoadSpan(LoadSpan.ModifiedBy);
					}

					modifiedBy.SetReadOnly();
				}
			}
		}

		/// <summary>
		/// Same reference pattern as Author. The getter always returns an instance, so a null check
		/// on the result never succeeds, even when no closer is stored.
		/// </summary>
		public virtual SupportRepresentative ClosedBy
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.ClosedBy.State == LoadSpanState.NotLoaded)
				{
					// This functions exactly like "AutoLoad" in SprocEntities
					if (!this.LoadSpan.ClosedBy.Load)
					{
						this.LogLazyLoad();
						this.LoadSpan.ClosedBy.Load = true;
					}

					Fenvolia.cSupport.Services.PurchaseService.Fill((Purchase)this);
				}

				if (closedBy == null)
				{
					closedBy = new SupportRepresentative();

					LoadSpan.ClosedBy.Merge(closedBy.LoadSpan);
					closedBy.SetLoadSpan(LoadSpan.ClosedBy);

					closedBy.SetReadOnly();
				}

				return closedBy;
			}
			set
			{
				VerifyIsEditable();

				SupportRepresentative newValue = value;

				if (this.IsLoading)
				{
					// Load does this check to avoid calling IsLoading so many times.
					LoadSpan.ClosedBy.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.ClosedBy.State == LoadSpanState.NotLoaded || closedBy != newValue)
				{
					LoadSpan.ClosedBy.SetState(LoadSpanState.Dirty);
				}

				closedBy = newValue;

				// Set any load span info
				if (closedBy != null)
				{
					if (closedBy.LoadSpan != LoadSpan.ClosedBy)
					{
						LoadSpan.ClosedBy.Merge(closedBy.LoadSpan);
						closedBy.SetLoadSpan(LoadSpan.ClosedBy);
					}

					closedBy.SetReadOnly();
				}
			}
		}

		/// <summary>
		/// Audited as "Status", with a shorter attribute argument list than the string properties.
		/// Otherwise the reference pattern applies, with a blank PurchaseStatus returned when none
		/// is stored.
		/// </summary>
		[Auditable("Status", true, false, 1)]
		public virtual PurchaseStatus Status
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.Status.State == LoadSpanState.NotLoaded)
				{
					// This functions exactly like "AutoLoad" in SprocEntities
					if (!this.LoadSpan.Status.Load)
					{
						this.LogLazyLoad();
						this.LoadSpan.Status.Load = true;
					}

					Fenvolia.cSupport.Services.PurchaseService.Fill((Purchase)this);
				}

				if (status == null)
				{
					status = new PurchaseStatus();

					LoadSpan.Status.Merge(status.LoadSpan);
					status.SetLoadSpan(LoadSpan.Status);

					status.SetReadOnly();
				}

				return status;
			}
			set
			{
				VerifyIsEditable();

				PurchaseStatus newValue = value;

				if (this.IsLoading)
				{
					// Load does this check to avoid calling IsLoading so many times.
					LoadSpan.Status.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.Status.State == LoadSpanState.NotLoaded || status != newValue)
				{
					LoadSpan.Status.SetState(LoadSpanState.Dirty);
				}

				status = newValue;

				// Set any load span info
				if (status != null)
				{
					if (status.LoadSpan != LoadSpan.Status)
					{
						LoadSpan.Status.Merge(status.LoadSpan);
						status.SetLoadSpan(LoadSpan.Status);
					}

					// Read-only is applied after the span hand-off, whether or not a merge took
					// place.
					status.SetReadOnly();
				}
			}
		}

		/// <summary>
		/// The three customer roles and the three representative roles that follow each keep their
		/// own field and span entry; setting one never changes another.
		/// </summary>
		public virtual Customer CustomerRequestedBy
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.CustomerRequestedBy.State == LoadSpanState.NotLoaded)
				{
					// This functions exactly like "AutoLoad" in SprocEntities
					if (!this.LoadSpan.CustomerRequestedBy.Load)
					{
						this.LogLazyLoad();
						this.LoadSpan.CustomerRequestedBy.Load = true;
					}

					Fenvolia.cSupport.Services.PurchaseService.Fill((Purchase)this);
				}

				if (customerRequestedBy == null)
				{
					// A new purchase read outside a load gets a blank Customer here rather than
					// null.
					customerRequestedBy = new Customer();

					LoadSpan.CustomerRequestedBy.Merge(customerRequestedBy.LoadSpan);
					customerRequestedBy.SetLoadSpan(LoadSpan.CustomerRequestedBy);

					customerRequestedBy.SetReadOnly();
				}

				return customerRequestedBy;
			}
			set
			{
				VerifyIsEditable();

				Customer newValue = value;

				if (this.IsLoading)
				{
					// Load does this check to avoid calling IsLoading so many times.
					LoadSpan.CustomerRequestedBy.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.CustomerRequestedBy.State == LoadSpanState.NotLoaded || customerRequestedBy != newValue)
				{
					LoadSpan.CustomerRequestedBy.SetState(LoadSpanState.Dirty);
				}

				customerRequestedBy = newValue;

				// Set any load span info
				if (customerRequestedBy != null)
				{
					if (customerRequestedBy.LoadSpan != LoadSpan.CustomerRequestedBy)
					{
						LoadSpan.CustomerRequestedBy.Merge(customerRequestedBy.LoadSpan);
						customerRequestedBy.SetLoadSpan(LoadSpan.CustomerRequestedBy);
					}

					customerRequestedBy.SetReadOnly();
				}
			}
		}

		/// <summary>
		/// Recipient customer, with the same fill, placeholder and read-only rules as
		/// CustomerRequestedBy.
		/// </summary>
		public virtual Customer CustomerRecipient
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.CustomerRecipient.State == LoadSpanState.NotLoaded)
				{
					// This functions exactly like "AutoLoad" in SprocEntities
					if (!this.LoadSpan.CustomerRecipient.Load)
					{
						this.LogLazyLoad();
						this.LoadSpan.CustomerRecipient.Load = true;
					}

					Fenvolia.cSupport.Services.PurchaseService.Fill((Purchase)this);
				}

				if (customerRecipient == null)
				{
					customerRecipient = new Customer();

					LoadSpan.CustomerRecipient.Merge(customerRecipient.LoadSpan);
					customerRecipient.SetLoadSpan(LoadSpan.CustomerRecipient);

					customerRecipient.SetReadOnly();
				}

				return customerRecipient;
			}
			set
			{
				VerifyIsEditable();

				Customer newValue = value;

				if (this.IsLoading)
				{
					// Load does this check to avoid calling IsLoading so many times.
					LoadSpan.CustomerRecipient.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.CustomerRecipient.State == LoadSpanState.NotLoaded || customerRecipient != newValue)
				{
					LoadSpan.CustomerRecipient.SetState(LoadSpanState.Dirty);
				}

				customerRecipient = newValue;

				// Set any load span info
				if (customerRecipient != null)
				{
					if (customerRecipient.LoadSpan != LoadSpan.CustomerRecipient)
					{
						LoadSpan.CustomerRecipient.Merge(customerRecipient.LoadSpan);
						customerRecipient.SetLoadSpan(LoadSpan.CustomerRecipient);
					}

					customerRecipient.SetReadOnly();
				}
			}
		}

		/// <summary>
		/// Billing customer. A null set clears the field, and the next read stores and returns a
		/// new blank Customer.
		/// </summary>
		public virtual Customer CustomerBillTo
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.CustomerBillTo.State == LoadSpanState.NotLoaded)
				{
					// This functions exactly like "AutoLoad" in SprocEntities
					if (!this.LoadSpan.CustomerBillTo.Load)
					{
						this.LogLazyLoad();
						this.LoadSpan.CustomerBillTo.Load = true;
					}

					Fenvolia.cSupport.Services.PurchaseService.Fill((Purchase)this);
				}

				if (customerBillTo == null)
				{
					customerBillTo = new Customer();

					LoadSpan.CustomerBillTo.Merge(customerBillTo.LoadSpan);
					customerBillTo.SetLoadSpan(LoadSpan.CustomerBillTo);

					customerBillTo.SetReadOnly();
				}

				return customerBillTo;
			}
			set
			{
				VerifyIsEditable();

				Customer newValue = value;

				if (this.IsLoading)
				{
					// Load does this check to avoid calling IsLoading so many times.
					LoadSpan.CustomerBillTo.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.CustomerBillTo.State == LoadSpanState.NotLoaded || customerBillTo != newValue)
				{
					LoadSpan.CustomerBillTo.SetState(LoadSpanState.Dirty);
				}

				customerBillTo = newValue;

				// Set any load span info
				if (customerBillTo != null)
				{
					if (customerBillTo.LoadSpan != LoadSpan.CustomerBillTo)
					{
						LoadSpan.CustomerBillTo.Merge(customerBillTo.LoadSpan);
						customerBillTo.SetLoadSpan(LoadSpan.CustomerBillTo);
					}

					customerBillTo.SetReadOnly();
				}
			}
		}

		/// <summary>
		/// Representative counterpart of CustomerRequestedBy. Both can be set at once, since
		/// nothing here makes them exclusive.
		/// </summary>
		public virtual SupportRepresentative RepRequestedBy
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.RepRequestedBy.State == LoadSpanState.NotLoaded)
				{
					// This functions exactly like "AutoLoad" in SprocEntities
					if (!this.LoadSpan.RepRequestedBy.Load)
					{
						this.LogLazyLoad();
						this.LoadSpan.RepRequestedBy.Load = true;
					}

					Fenvolia.cSupport.Services.PurchaseService.Fill((Purchase)this);
				}

				if (repRequestedBy == null)
				{
					repRequestedBy = new SupportRepresentative();

					LoadSpan.RepRequestedBy.Merge(repRequestedBy.LoadSpan);
					repRequestedBy.SetLoadSpan(LoadSpan.RepRequestedBy);

					repRequestedBy.SetReadOnly();
				}

				return repRequestedBy;
			}
			set
			{
				VerifyIsEditable();

				SupportRepresentative newValue = value;

				if (this.IsLoading)
				{
					// Load does this check to avoid calling IsLoading so many times.
					LoadSpan.RepRequestedBy.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.RepRequestedBy.State == LoadSpanState.NotLoaded || repRequestedBy != newValue)
				{
					LoadSpan.RepRequestedBy.SetState(LoadSpanState.Dirty);
				}

				repRequestedBy = newValue;

				// Set any load span info
				if (repRequestedBy != null)
				{
					if (repRequestedBy.LoadSpan != LoadSpan.RepRequestedBy)
					{
						LoadSpan.RepRequestedBy.Merge(repRequestedBy.LoadSpan);
						repRequestedBy.SetLoadSpan(LoadSpan.RepRequestedBy);
					}

					repRequestedBy.SetReadOnly();
				}
			}
		}

		/// <summary>
		/// Representative recipient, kept independent of CustomerRecipient.
		/// </summary>
		public virtual SupportRepresentative RepRecipient
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.RepRecipient.State == LoadSpanState.NotLoaded)
				{
					// This functions exactly like "AutoLoad" in SprocEntities
					if (!this.LoadSpan.RepRecipient.Load)
					{
						this.LogLazyLoad();
						this.LoadSpan.RepRecipient.Load = true;
					}

					Fenvolia.cSupport.Services.PurchaseService.Fill((Purchase)this);
				}

				if (repRecipient == null)
				{
					repRecipient = new SupportRepresentative();

					LoadSpan.RepRecipient.Merge(repRecipient.LoadSpan);
					repRecipient.SetLoadSpan(LoadSpan.RepRecipient);

					repRecipient.SetReadOnly();
				}

				return repRecipient;
			}
			set
			{
				VerifyIsEditable();

				SupportRepresentative newValue = value;

				if (this.IsLoading)
				{
					// Load does this check to avoid calling IsLoading so many times.
					LoadSpan.RepRecipient.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.RepRecipient.State == LoadSpanState.NotLoaded || repRecipient != newValue)
				{
					LoadSpan.RepRecipient.SetState(LoadSpanState.Dirty);
				}

				repRecipient = newValue;

				// Set any load span info
				if (repRecipient != null)
				{
					if (repRecipient.LoadSpan != LoadSpan.RepRecipient)
					{
						LoadSpan.RepRecipient.Merge(repRecipient.LoadSpan);
						repRecipient.SetLoadSpan(LoadSpan.RepRecipient);
					}

					repRecipient.SetReadOnly();
				}
			}
		}

		/// <summary>
		/// Representative bill-to, kept independent of CustomerBillTo and CustomerBillToCompany.
		/// </summary>
		public virtual SupportRepresentative RepBillTo
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.RepBillTo.State == LoadSpanState.NotLoaded)
				{
					// This functions exactly like "AutoLoad" in SprocEntities
					if (!this.LoadSpan.RepBillTo.Load)
					{
						this.LogLazyLoad();
						this.LoadSpan.RepBillTo.Load = true;
					}

					Fenvolia.cSupport.Services.PurchaseService.Fill((Purchase)this);
				}

				if (repBillTo == null)
				{
					repBillTo = new SupportRepresentative();

					LoadSpan.RepBillTo.Merge(repBillTo.LoadSpan);
					repBillTo.SetLoadSpan(LoadSpan.RepBillTo);

					repBillTo.SetReadOnly();
				}

				return repBillTo;
			}
			set
			{
				VerifyIsEditable();

				SupportRepresentative newValue = value;

				if (this.IsLoading)
				{
					// Load does this check to avoid calling IsLoading so many times.
					LoadSpan.RepBillTo.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.RepBillTo.State == LoadSpanState.NotLoaded || repBillTo != newValue)
				{
					LoadSpan.RepBillTo.SetState(LoadSpanState.Dirty);
				}

				repBillTo = newValue;

				// Set any load span info
				if (repBillTo != null)
				{
					if (repBillTo.LoadSpan != LoadSpan.RepBillTo)
					{
						LoadSpan.RepBillTo.Merge(repBillTo.LoadSpan);
						repBillTo.SetLoadSpan(LoadSpan.RepBillTo);
					}

					repBillTo.SetReadOnly();
				}
			}
		}

		/// <summary>
		/// Audited as "Cost Center"; a blank read-only CostCenter stands in when none is stored.
		/// </summary>
		[Auditable("Cost Center", true, false, 7)]
		public virtual CostCenter CostCenter
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.CostCenter.State == LoadSpanState.NotLoaded)
				{
					// This functions exactly like "AutoLoad" in SprocEntities
					if (!this.LoadSpan.CostCenter.Load)
					{
						this.LogLazyLoad();
						this.LoadSpan.CostCenter.Load = true;
					}

					Fenvolia.cSupport.Services.PurchaseService.Fill((Purchase)this);
				}

				if (costCenter == null)
				{
					costCenter = new CostCenter();

					LoadSpan.CostCenter.Merge(costCenter.LoadSpan);
					costCenter.SetLoadSpan(LoadSpan.CostCenter);

					costCenter.SetReadOnly();
				}

				return costCenter;
			}
			set
			{
				VerifyIsEditable();

				CostCenter newValue = value;

				if (this.IsLoading)
				{
					// Load does this check to avoid calling IsLoading so many times.
					LoadSpan.CostCenter.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.CostCenter.State == LoadSpanState.NotLoaded || costCenter != newValue)
				{
					LoadSpan.CostCenter.SetState(LoadSpanState.Dirty);
				}

				costCenter = newValue;

				// Set any load span info
				if (costCenter != null)
				{
					if (costCenter.LoadSpan != LoadSpan.CostCenter)
					{
						LoadSpan.CostCenter.Merge(costCenter.LoadSpan);
						costCenter.SetLoadSpan(LoadSpan.CostCenter);
					}

					costCenter.SetReadOnly();
				}
			}
		}

		/// <summary>
		/// Audited as "Job Function", with the same placeholder behaviour as CostCenter.
		/// </summary>
		[Auditable("Job Function", true, false, 8)]
		public virtual JobFunction JobFunction
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.JobFunction.State == LoadSpanState.NotLoaded)
				{
					// This functions exactly like "AutoLoad" in SprocEntities
					if (!this.LoadSpan.JobFunction.Load)
					{
						this.LogLazyLoad();
						this.LoadSpan.JobFunction.Load = true;
					}

					Fenvolia.cSupport.Services.PurchaseService.Fill((Purchase)this);
				}

				if (jobFunction == null)
				{
					jobFunction = new JobFunction();

					LoadSpan.JobFunction.Merge(jobFunction.LoadSpan);
					jobFunction.SetLoadSpan(LoadSpan.JobFunction);

					jobFunction.SetReadOnly();
				}

				return jobFunction;
			}
			set
			{
				VerifyIsEditable();

				JobFunction newValue = value;

				if (this.IsLoading)
				{
					// Load does this check to avoid calling IsLoading so many times.
					LoadSpan.JobFunction.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.JobFunction.State == LoadSpanState.NotLoaded || jobFunction != newValue)
				{
					LoadSpan.JobFunction.SetState(LoadSpanState.Dirty);
				}

				jobFunction = newValue;

				// Set any load span info
				if (jobFunction != null)
				{
					if (jobFunction.LoadSpan != LoadSpan.JobFunction)
					{
						LoadSpan.JobFunction.Merge(jobFunction.LoadSpan);
						jobFunction.SetLoadSpan(LoadSpan.JobFunction);
					}

					jobFunction.SetReadOnly();
				}
			}
		}

		/// <summary>
		/// Held apart from CurrentApprovalWorkflowGuid and IsCurrentApprovalCycleAdHoc; setting the
		/// cycle updates neither of them.
		/// </summary>
		public virtual ApprovalCycle CurrentApprovalCycle
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.CurrentApprovalCycle.State == LoadSpanState.NotLoaded)
				{
					// This functions exactly like "AutoLoad" in SprocEntities
					if (!this.LoadSpan.CurrentApprovalCycle.Load)
					{
						this.LogLazyLoad();
						this.LoadSpan.CurrentApprovalCycle.Load = true;
					}

					Fenvolia.cSupport.Services.PurchaseService.Fill((Purchase)this);
				}

				if (currentApprovalCycle == null)
				{
					currentApprovalCycle = new ApprovalCycle();

					LoadSpan.CurrentApprovalCycle.Merge(currentApprovalCycle.LoadSpan);
					currentApprovalCycle.SetLoadSpan(LoadSpan.CurrentApprovalCycle);

					currentApprovalCycle.SetReadOnly();
				}

				return currentApprovalCycle;
			}
			set
			{
				VerifyIsEditable();

				ApprovalCycle newValue = value;

				if (this.IsLoading)
				{
					// Load does this check to avoid calling IsLoading so many times.
					LoadSpan.CurrentApprovalCycle.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.CurrentApprovalCycle.State == LoadSpanState.NotLoaded || currentApprovalCycle != newValue)
				{
					LoadSpan.CurrentApprovalCycle.SetState(LoadSpanState.Dirty);
				}

				currentApprovalCycle = newValue;

				// Set any load span info
				if (currentApprovalCycle != null)
				{
					if (currentApprovalCycle.LoadSpan != LoadSpan.CurrentApprovalCycle)
					{
						LoadSpan.CurrentApprovalCycle.Merge(currentApprovalCycle.LoadSpan);
						currentApprovalCycle.SetLoadSpan(LoadSpan.CurrentApprovalCycle);
					}

					currentApprovalCycle.SetReadOnly();
				}
			}
		}

		/// <summary>
		/// Each source property is read and written on its own. A purchase with no source incident
		/// still returns a blank Incident.
		/// </summary>
		public virtual Incident SourceIncident
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.SourceIncident.State == LoadSpanState.NotLoaded)
				{
					// This functions exactly like "AutoLoad" in SprocEntities
					if (!this.LoadSpan.SourceIncident.Load)
					{
						this.LogLazyLoad();
						this.LoadSpan.SourceIncident.Load = true;
					}

					Fenvolia.cSupport.Services.PurchaseService.Fill((Purchase)this);
				}

				if (sourceIncident == null)
				{
					sourceIncident = new Incident();

					LoadSpan.SourceIncident.Merge(sourceIncident.LoadSpan);
					sourceIncident.SetLoadSpan(LoadSpan.SourceIncident);

					sourceIncident.SetReadOnly();
				}

				return sourceIncident;
			}
			set
			{
				VerifyIsEditable();

				Incident newValue = value;

				if (this.IsLoading)
				{
					// Load does this check to avoid calling IsLoading so many times.
					LoadSpan.SourceIncident.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.SourceIncident.State == LoadSpanState.NotLoaded || sourceIncident != newValue)
				{
					LoadSpan.SourceIncident.SetState(LoadSpanState.Dirty);
				}

				sourceIncident = newValue;

				// Set any load span info
				if (sourceIncident != null)
				{
					if (sourceIncident.LoadSpan != LoadSpan.SourceIncident)
					{
						LoadSpan.SourceIncident.Merge(sourceIncident.LoadSpan);
						sourceIncident.SetLoadSpan(LoadSpan.SourceIncident);
					}

					sourceIncident.SetReadOnly();
				}
			}
		}

		/// <summary>
		/// Source problem, following the same pattern as SourceIncident.
		/// </summary>
		public virtual Problem SourceProblem
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.SourceProblem.State == LoadSpanState.NotLoaded)
				{
					// This functions exactly like "AutoLoad" in SprocEntities
					if (!this.LoadSpan.SourceProblem.Load)
					{
						this.LogLazyLoad();
						this.LoadSpan.SourceProblem.Load = true;
					}

					Fenvolia.cSupport.Services.PurchaseService.Fill((Purchase)this);
				}

				if (sourceProblem == null)
				{
					sourceProblem = new Problem();

					LoadSpan.SourceProblem.Merge(sourceProblem.LoadSpan);
					sourceProblem.SetLoadSpan(LoadSpan.SourceProblem);

					sourceProblem.SetReadOnly();
				}

				return sourceProblem;
			}
			set
			{
				VerifyIsEditable();

				Problem newValue = value;

				if (this.IsLoading)
				{
					// Load does this check to avoid calling IsLoading so many times.
					LoadSpan.SourceProblem.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.SourceProblem.State == LoadSpanState.NotLoaded || sourceProblem != newValue)
				{
					LoadSpan.SourceProblem.SetState(LoadSpanState.Dirty);
				}

				sourceProblem = newValue;

				// Set any load span info
				if (sourceProblem != null)
				{
					if (sourceProblem.LoadSpan != LoadSpan.SourceProblem)
					{
						LoadSpan.SourceProblem.Merge(sourceProblem.LoadSpan);
						sourceProblem.SetLoadSpan(LoadSpan.SourceProblem);
					}

					sourceProblem.SetReadOnly();
				}
			}
		}

		/// <summary>
		/// Source change, following the same pattern as SourceIncident.
		/// </summary>
		public virtual Change SourceChange
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.SourceChange.State == LoadSpanState.NotLoaded)
				{
					// This functions exactly like "AutoLoad" in SprocEntities
					if (!this.LoadSpan.SourceChange.Load)
					{
						this.LogLazyLoad();
						this.LoadSpan.SourceChange.Load = true;
					}

					Fenvolia.cSupport.Services.PurchaseService.Fill((Purchase)this);
				}

				if (sourceChange == null)
				{
					sourceChange = new Change();

					LoadSpan.SourceChange.Merge(sourceChange.LoadSpan);
					sourceChange.SetLoadSpan(LoadSpan.SourceChange);

					sourceChange.SetReadOnly();
				}

				return sourceChange;
			}
			set
			{
				VerifyIsEditable();

				Change newValue = value;

				if (this.IsLoading)
				{
					// Load does this check to avoid calling IsLoading so many times.
					LoadSpan.SourceChange.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.SourceChange.State == LoadSpanState.NotLoaded || sourceChange != newValue)
				{
					LoadSpan.SourceChange.SetState(LoadSpanState.Dirty);
				}

				sourceChange = newValue;

				// Set any load span info
				if (sourceChange != null)
				{
					if (sourceChange.LoadSpan != LoadSpan.SourceChange)
					{
						LoadSpan.SourceChange.Merge(sourceChange.LoadSpan);
						sourceChange.SetLoadSpan(LoadSpan.SourceChange);
					}

					sourceChange.SetReadOnly();
				}
			}
		}

		/// <summary>
		/// Source asset, following the same pattern as SourceIncident.
		/// </summary>
		public virtual Asset SourceAsset
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.SourceAsset.State == LoadSpanState.NotLoaded)
				{
					// This functions exactly like "AutoLoad" in SprocEntities
					if (!this.LoadSpan.SourceAsset.Load)
					{
						this.LogLazyLoad();
						this.LoadSpan.SourceAsset.Load = true;
					}

					Fenvolia.cSupport.Services.PurchaseService.Fill((Purchase)this);
				}

				if (sourceAsset == null)
				{
					sourceAsset = new Asset();

					LoadSpan.SourceAsset.Merge(sourceAsset.LoadSpan);
					sourceAsset.SetLoadSpan(LoadSpan.SourceAsset);

					sourceAsset.SetReadOnly();
				}

				return sourceAsset;
			}
			set
			{
				VerifyIsEditable();

				Asset newValue = value;

				if (this.IsLoading)
				{
					// Load does this check to avoid calling IsLoading so many times.
					LoadSpan.SourceAsset.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.SourceAsset.State == LoadSpanState.NotLoaded || sourceAsset != newValue)
				{
					LoadSpan.SourceAsset.SetState(LoadSpanState.Dirty);
				}

				sourceAsset = newValue;

				// Set any load span info
				if (sourceAsset != null)
				{
					if (sourceAsset.LoadSpan != LoadSpan.SourceAsset)
					{
						LoadSpan.SourceAsset.Merge(sourceAsset.LoadSpan);
						sourceAsset.SetLoadSpan(LoadSpan.SourceAsset);
					}

					sourceAsset.SetReadOnly();
				}
			}
		}

		/// <summary>
		/// Assigning a template here only records the link; no values from it are copied into this
		/// purchase.
		/// </summary>
		public virtual PurchaseTemplate Template
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.Template.State == LoadSpanState.NotLoaded)
				{
					// This functions exactly like "AutoLoad" in SprocEntities
					if (!this.LoadSpan.Template.Load)
					{
						this.LogLazyLoad();
						this.LoadSpan.Template.Load = true;
					}

					Fenvolia.cSupport.Services.PurchaseService.Fill((Purchase)this);
				}

				if (template == null)
				{
					template = new PurchaseTemplate();

					LoadSpan.Template.Merge(template.LoadSpan);
					template.SetLoadSpan(LoadSpan.Template);

					template.SetReadOnly();
				}

				return template;
			}
			set
			{
				VerifyIsEditable();

				PurchaseTemplate newValue = value;

				if (this.IsLoading)
				{
					// Load does this check to avoid calling IsLoading so many times.
					LoadSpan.Template.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.Template.State == LoadSpanState.NotLoaded || template != newValue)
				{
					LoadSpan.Template.SetState(LoadSpanState.Dirty);
				}

				template = newValue;

				// Set any load span info
				if (template != null)
				{
					if (template.LoadSpan != LoadSpan.Template)
					{
						LoadSpan.Template.Merge(template.LoadSpan);
						template.SetLoadSpan(LoadSpan.Template);
					}

					template.SetReadOnly();
				}
			}
		}

		/// <summary>
		/// Audited as "Requested By Company". It is kept apart from CustomerRequestedBy, so the two
		/// can disagree.
		/// </summary>
		[Auditable("Requested By Company", false, false, 16)]
		public virtual Company CustomerRequestedByCompany
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.CustomerRequestedByCompany.State == LoadSpanState.NotLoaded)
				{
					// This functions exactly like "AutoLoad" in SprocEntities
					if (!this.LoadSpan.CustomerRequestedByCompany.Load)
					{
						this.LogLazyLoad();
						this.LoadSpan.CustomerRequestedByCompany.Load = true;
					}

					Fenvolia.cSupport.Services.PurchaseService.Fill((Purchase)this);
				}

				if (customerRequestedByCompany == null)
				{
					customerRequestedByCompany = new Company();

					LoadSpan.CustomerRequestedByCompany.Merge(customerRequestedByCompany.LoadSpan);
					customerRequestedByCompany.SetLoadSpan(LoadSpan.CustomerRequestedByCompany);

					customerRequestedByCompany.SetReadOnly();
				}

				return customerRequestedByCompany;
			}
			set
			{
				VerifyIsEditable();

				Company newValue = value;

				if (this.IsLoading)
				{
					// Load does this check to avoid calling IsLoading so many times.
					LoadSpan.CustomerRequestedByCompany.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.CustomerRequestedByCompany.State == LoadSpanState.NotLoaded || customerRequestedByCompany != newValue)
				{
					LoadSpan.CustomerRequestedByCompany.SetState(LoadSpanState.Dirty);
				}

				customerRequestedByCompany = newValue;

				// Set any load span info
				if (customerRequestedByCompany != null)
				{
					if (customerRequestedByCompany.LoadSpan != LoadSpan.CustomerRequestedByCompany)
					{
						LoadSpan.CustomerRequestedByCompany.Merge(customerRequestedByCompany.LoadSpan);
						customerRequestedByCompany.SetLoadSpan(LoadSpan.CustomerRequestedByCompany);
					}

					customerRequestedByCompany.SetReadOnly();
				}
			}
		}

		/// <summary>
		/// Audited as "Recipient Company" and independent of CustomerRecipient.
		/// </summary>
		[Auditable("Recipient Company", false, false, 17)]
		public virtual Company CustomerRecipientCompany
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.CustomerRecipientCompany.State == LoadSpanState.NotLoaded)
				{
					// This functions exactly like "AutoLoad" in SprocEntities
					if (!this.LoadSpan.CustomerRecipientCompany.Load)
					{
						this.LogLazyLoad();
						this.LoadSpan.CustomerRecipientCompany.Load = true;
					}

					Fenvolia.cSupport.Services.PurchaseService.Fill((Purchase)this);
				}

				if (customerRecipientCompany == null)
				{
					customerRecipientCompany = new Company();

					LoadSpan.CustomerRecipientCompany.Merge(customerRecipientCompany.LoadSpan);
					customerRecipientCompany.SetLoadSpan(LoadSpan.CustomerRecipientCompany);

					customerRecipientCompany.SetReadOnly();
				}

				return customerRecipientCompany;
			}
			set
			{
				VerifyIsEditable();

				Company newValue = value;

				if (this.IsLoading)
				{
					// Load does this check to avoid calling IsLoading so many times.
					LoadSpan.CustomerRecipientCompany.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.CustomerRecipientCompany.State == LoadSpanState.NotLoaded || customerRecipientCompany != newValue)
				{
					LoadSpan.CustomerRecipientCompany.SetState(LoadSpanState.Dirty);
				}

				customerRecipientCompany = newValue;

				// Set any load span info
				if (customerRecipientCompany != null)
				{
					if (customerRecipientCompany.LoadSpan != LoadSpan.CustomerRecipientCompany)
					{
						LoadSpan.CustomerRecipientCompany.Merge(customerRecipientCompany.LoadSpan);
						customerRecipientCompany.SetLoadSpan(LoadSpan.CustomerRecipientCompany);
					}

					customerRecipientCompany.SetReadOnly();
				}
			}
		}

		/// <summary>
		/// Audited as "Bill To Company" and independent of CustomerBillTo.
		/// </summary>
		[Auditable("Bill To Company", false, false, 18)]
		public virtual Company CustomerBillToCompany
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.CustomerBillToCompany.State == LoadSpanState.NotLoaded)
				{
					// This functions exactly like "AutoLoad" in SprocEntities
					if (!this.LoadSpan.CustomerBillToCompany.Load)
					{
						this.LogLazyLoad();
						this.LoadSpan.CustomerBillToCompany.Load = true;
					}

					Fenvolia.cSupport.Services.PurchaseService.Fill((Purchase)this);
				}

				if (customerBillToCompany == null)
				{
					customerBillToCompany = new Company();

					LoadSpan.CustomerBillToCompany.Merge(customerBillToCompany.LoadSpan);
					customerBillToCompany.SetLoadSpan(LoadSpan.CustomerBillToCompany);

					customerBillToCompany.SetReadOnly();
				}

				return customerBillToCompany;
			}
			set
			{
				VerifyIsEditable();

				Company newValue = value;

				if (this.IsLoading)
				{
					// Load does this check to avoid calling IsLoading so many times.
					LoadSpan.CustomerBillToCompany.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.CustomerBillToCompany.State == LoadSpanState.NotLoaded || customerBillToCompany != newValue)
				{
					LoadSpan.CustomerBillToCompany.SetState(LoadSpanState.Dirty);
				}

				customerBillToCompany = newValue;

				// Set any load span info
				if (customerBillToCompany != null)
				{
					if (customerBillToCompany.LoadSpan != LoadSpan.CustomerBillToCompany)
					{
						LoadSpan.CustomerBillToCompany.Merge(customerBillToCompany.LoadSpan);
						customerBillToCompany.SetLoadSpan(LoadSpan.CustomerBillToCompany);
					}

					customerBillToCompany.SetReadOnly();
				}
			}
		}

		/// <summary>
		/// Stores the given span itself, not a new one built from it as the constructor does, so
		/// the caller and this purchase then hold the same object. Null is refused with
		/// ArgumentNullException instead of falling back to a default.
		/// </summary>
		internal void SetLoadSpan(PurchaseLoadSpan loadSpan)
		{
			if (loadSpan == null)
			{
				throw new ArgumentNullException("loadSpan");
			}
			else
			{
				this.loadSpan = loadSpan;
			}
		}

		/// <summary>
		/// Makes the purchase read-only through the base class, then passes the call on to each
		/// related entity already held. Null fields are skipped; a placeholder a getter creates
		/// later is made read-only at that point.
		/// </summary>
		internal override void SetReadOnly()
		{
			base.SetReadOnly();

			if (author != null)
			{
				author.SetReadOnly();
			}

			if (modifiedBy != null)
			{
				modifiedBy.SetReadOnly();
			}

			if (closedBy != null)
			{
				closedBy.SetReadOnly();
			}

			// A blank Status placeholder that a getter has already stored is included here like
			// any assigned status.
			if (status != null)
			{
				status.SetReadOnly();
			}

			if (customerRequestedBy != null)
			{
				customerRequestedBy.SetReadOnly();
			}

			if (customerRecipient != null)
			{
				customerRecipient.SetReadOnly();
			}

			if (customerBillTo != null)
			{
				customerBillTo.SetReadOnly();
			}

			if (repRequestedBy != null)
			{
				repRequestedBy.SetReadOnly();
			}

			if (repRecipient != null)
			{
				repRecipient.SetReadOnly();
			}

			if (repBillTo != null)
			{
				repBillTo.SetReadOnly();
			}

			if (costCenter != null)
			{
				costCenter.SetReadOnly();
			}

			if (jobFunction != null)
			{
				jobFunction.SetReadOnly();
			}

			if (currentApprovalCycle != null)
			{
				currentApprovalCycle.SetReadOnly();
			}

			if (sourceIncident != null)
			{
				sourceIncident.SetReadOnly();
			}

			if (sourceProblem != null)
			{
				sourceProblem.SetReadOnly();
			}

			if (sourceChange != null)
			{
				sourceChange.SetReadOnly();
			}

			if (sourceAsset != null)
			{
				sourceAsset.SetReadOnly();
			}

			if (template != null)
			{
				template.SetReadOnly();
			}

			if (customerRequestedByCompany != null)
			{
				customerRequestedByCompany.SetReadOnly();
			}

			if (customerRecipientCompany != null)
			{
				customerRecipientCompany.SetReadOnly();
			}

			// The last cascade step; the scalar fields need none, since the base call covers the
			// purchase itself.
			if (customerBillToCompany != null)
			{
				customerBillToCompany.SetReadOnly();
			}
		}
	}
}
