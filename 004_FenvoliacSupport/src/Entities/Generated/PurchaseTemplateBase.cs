/*
 * Holds the data of a purchase template and loads it lazily. Each public property reads a
 * per-field state from a PurchaseTemplateLoadSpan. When that state is Empty on an entity that is
 * neither loading nor new, the property asks PurchaseTemplateService.Fill to populate this object
 * before returning the backing field. Setters trim strings, turn null strings into empty ones, and
 * mark each field Loaded while the entity is loading, or Dirty when the value changes or was never
 * loaded. Related entities share child spans of this template's span and are made read-only, and
 * SetReadOnly passes the read-only flag on to every related entity already held.
 */
using System;

namespace Fenvolia.cSupport.Entities.Generated {
	public abstract class PurchaseTemplateBase : EntityBase {
		/// <summary>
		/// String fields start as empty strings rather than null, and the setters keep them
		/// non-null by storing null as an empty string.
		/// </summary>
		protected string name = string.Empty;
		protected string shortDescription = string.Empty;
		protected string comments = string.Empty;
		/// <summary>
		/// Plain values carry no load state of their own here; whether each one is Empty, Loaded or
		/// Dirty is kept in the matching member of loadSpan.
		/// </summary>
		protected bool availableToCustomers;
		protected bool availableToReps;
		protected Guid guid = Guid.Empty;
		protected string header = string.Empty;
		protected string footer = string.Empty;
		protected bool appendText;
		/// <summary>
		/// Related-entity fields may be null. Their getters replace null with a new read-only
		/// instance on read, while SetReadOnly skips fields that are still null.
		/// </summary>
		protected PurchaseStatus defaultStatus;
		protected CostCenter costCenter;
		protected JobFunction jobFunction;
		protected Customer customerRequestedBy;
		protected Customer customerRecipient;
		protected Customer customerBillTo;
		protected SupportRepresentative repRequestedBy;
		protected SupportRepresentative repRecipient;
		protected SupportRepresentative repBillTo;
		protected ApprovalCycle approvalCycle;
		protected Company customerRequestedByCompany;
		protected Company customerRecipientCompany;
		protected Company customerBillToCompany;

		/// <summary>
		/// Passes identifier 0 to the base and no span, so the entity ends up with a span built
		/// with false.
		/// </summary>
		public PurchaseTemplateBase() : this(0) {
		}

		/// <summary>
		/// Chains to the full constructor with a null span, which then builds a default span.
		/// </summary>
		public PurchaseTemplateBase(int identifier) : this(identifier, null) {
		}

		/// <summary>
		/// A null span gives a span built with false. Otherwise a new PurchaseTemplateLoadSpan is
		/// constructed from the caller's span, so this entity does not keep the caller's instance
		/// as its own span.
		/// </summary>
		public PurchaseTemplateBase(int identifier, Fenvolia.cSupport.Entities.LoadSpans.PurchaseTemplateLoadSpan purchaseTemplateLoadSpan) : base(identifier) {
			if (purchaseTemplateLoadSpan == null) {
				loadSpan = new Fenvolia.cSupport.Entities.LoadSpans.PurchaseTemplateLoadSpan(false);
			} else {
				loadSpan = new Fenvolia.cSupport.Entities.LoadSpans.PurchaseTemplateLoadSpan(purchaseTemplateLoadSpan);
			}
		}

		#region LoadSpan

		/// <summary>
		/// Used by every property to track each field's state. SetLoadSpan can replace it with a
		/// span held elsewhere, after which all field states are read and written there.
		/// </summary>
		private Fenvolia.cSupport.Entities.LoadSpans.PurchaseTemplateLoadSpan loadSpan;

		/// <summary>
		/// Rebuilds a span with false if the field is ever null, so the property code can
		/// dereference it without a null check.
		/// </summary>
		public Fenvolia.cSupport.Entities.LoadSpans.PurchaseTemplateLoadSpan LoadSpan {
			get {
				if (loadSpan == null) {
					loadSpan = new Fenvolia.cSupport.Entities.LoadSpans.PurchaseTemplateLoadSpan(false);
				}
				return loadSpan;
			}
		}

		#endregion

		/// <summary>
		/// The fetch runs only when the entity is neither loading nor new and Name's state is
		/// Empty. The Load flag is raised once, together with a LogLazyLoad call, on the first such
		/// read. Fill then runs on every such read until something moves the state off Empty. The
		/// cast requires the runtime object to be a PurchaseTemplate; otherwise it throws
		/// InvalidCastException.
		/// </summary>
		public virtual string Name {
			get {
				if (!(IsLoading || IsNew) && (LoadSpan.Name.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Empty)) {
					if (!LoadSpan.Name.Load) {
						LogLazyLoad();
						// Writes through the field rather than the LoadSpan property. This is
						// sound because evaluating the condition above already called LoadSpan,
						// which creates the field if it was null.
						loadSpan.Name.Load = true;
					}
					// Fill receives the whole entity rather than a field name. The getter then
					// returns whatever the name field holds afterwards, even if Fill left it
					// unchanged.
					Fenvolia.cSupport.Services.PurchaseTemplateService.Fill((Fenvolia.cSupport.Entities.PurchaseTemplate) this);
				}
				return name;
			}
			set {
				// Runs before any value or state is touched, so if VerifyIsEditable throws, both
				// the field and its span state stay as they were.
				this.VerifyIsEditable();
				// Null becomes an empty string and surrounding whitespace is removed; for example,
				// "  Kit A  " is stored as "Kit A".
				string newValue = (value == null) ? string.Empty : value.Trim();
				// While loading, the value comes from the store, so the state becomes Loaded
				// whether or not it differs from the current field.
				if (IsLoading) {
					LoadSpan.Name.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				} else if ((LoadSpan.Name.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Empty) || (name != newValue)) {
					LoadSpan.Name.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
				name = newValue;
			}
		}

		/// <summary>
		/// Same lazy-load and dirty-tracking path as Name. The comparison that decides Dirty uses
		/// the trimmed value, so whitespace-only edits do not dirty the field.
		/// </summary>
		public virtual string ShortDescription {
			get {
				if (!(IsLoading || IsNew) && (LoadSpan.ShortDescription.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Empty)) {
					if (!LoadSpan.ShortDescription.Load) {
						LogLazyLoad();
						loadSpan.ShortDescription.Load = true;
					}
					Fenvolia.cSupport.Services.PurchaseTemplateService.Fill((Fenvolia.cSupport.Entities.PurchaseTemplate) this);
				}
				return shortDescription;
			}
			set {
				this.VerifyIsEditable();
				string newValue = (value == null) ? string.Empty : value.Trim();
				if (IsLoading) {
					LoadSpan.ShortDescription.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				} else if ((LoadSpan.ShortDescription.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Empty) || (shortDescription != newValue)) {
					LoadSpan.ShortDescription.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
				shortDescription = newValue;
			}
		}

		/// <summary>
		/// Same handling as Name. Because null is stored as an empty string, clearing the field
		/// with null and with "" give the same value and the same state change.
		/// </summary>
		public virtual string Comments {
			get {
				if (!(IsLoading || IsNew) && (LoadSpan.Comments.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Empty)) {
					if (!LoadSpan.Comments.Load) {
						LogLazyLoad();
						loadSpan.Comments.Load = true;
					}
					Fenvolia.cSupport.Services.PurchaseTemplateService.Fill((Fenvolia.cSupport.Entities.PurchaseTemplate) this);
				}
				return comments;
			}
			set {
				this.VerifyIsEditable();
				string newValue = (value == null) ? string.Empty : value.Trim();
				if (IsLoading) {
					LoadSpan.Comments.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				} else if ((LoadSpan.Comments.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Empty) || (comments != newValue)) {
					LoadSpan.Comments.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
				comments = newValue;
			}
		}

		/// <summary>
		/// Boolean properties follow the string pattern without any normalization. Since false is
		/// both the default and a valid stored value, the Empty state, not the value, decides
		/// whether Fill runs.
		/// </summary>
		public virtual bool AvailableToCustomers {
			get {
				if (!(IsLoading || IsNew) && (LoadSpan.AvailableToCustomers.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Empty)) {
					if (!LoadSpan.AvailableToCustomers.Load) {
						LogLazyLoad();
						loadSpan.AvailableToCustomers.Load = true;
					}
					Fenvolia.cSupport.Services.PurchaseTemplateService.Fill((Fenvolia.cSupport.Entities.PurchaseTemplate) this);
				}
				return availableToCustomers;
			}
			set {
				this.VerifyIsEditable();
				bool newValue = value;
				if (IsLoading) {
					LoadSpan.AvailableToCustomers.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				} else if ((LoadSpan.AvailableToCustomers.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Empty) || (availableToCustomers != newValue)) {
					LoadSpan.AvailableToCustomers.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
				availableToCustomers = newValue;
			}
		}

		/// <summary>
		/// Has its own member in the span, separate from AvailableToCustomers, so reading one can
		/// trigger Fill even when the other is already Loaded.
		/// </summary>
		public virtual bool AvailableToReps {
			get {
				if (!(IsLoading || IsNew) && (LoadSpan.AvailableToReps.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Empty)) {
					if (!LoadSpan.AvailableToReps.Load) {
						LogLazyLoad();
						loadSpan.AvailableToReps.Load = true;
					}
					Fenvolia.cSupport.Services.PurchaseTemplateService.Fill((Fenvolia.cSupport.Entities.PurchaseTemplate) this);
				}
				return availableToReps;
			}
			set {
				this.VerifyIsEditable();
				bool newValue = value;
				if (IsLoading) {
					LoadSpan.AvailableToReps.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				} else if ((LoadSpan.AvailableToReps.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Empty) || (availableToReps != newValue)) {
					LoadSpan.AvailableToReps.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
				availableToReps = newValue;
			}
		}

		/// <summary>
		/// Starts as Guid.Empty. As with the flags, the span state rather than the value shows
		/// whether it has been loaded, and the setter stores the value as given with no check for
		/// Guid.Empty.
		/// </summary>
		public virtual Guid Guid {
			get {
				if (!(IsLoading || IsNew) && (LoadSpan.Guid.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Empty)) {
					if (!LoadSpan.Guid.Load) {
						LogLazyLoad();
						loadSpan.Guid.Load = true;
					}
					Fenvolia.cSupport.Services.PurchaseTemplateService.Fill((Fenvolia.cSupport.Entities.PurchaseTemplate) this);
				}
				return guid;
			}
			set {
				this.VerifyIsEditable();
				Guid newValue = value;
				if (IsLoading) {
					LoadSpan.Guid.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				} else if ((LoadSpan.Guid.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Empty) || (guid != newValue)) {
					LoadSpan.Guid.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
				guid = newValue;
			}
		}

		/// <summary>
		/// Trimmed like the other strings, so leading or trailing spaces and line breaks passed to
		/// the setter are not kept.
		/// </summary>
		public virtual string Header {
			get {
				if (!(IsLoading || IsNew) && (LoadSpan.Header.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Empty)) {
					if (!LoadSpan.Header.Load) {
						LogLazyLoad();
						loadSpan.Header.Load = true;
					}
					Fenvolia.cSupport.Services.PurchaseTemplateService.Fill((Fenvolia.cSupport.Entities.PurchaseTemplate) this);
				}
				return header;
			}
			set {
				this.VerifyIsEditable();
				string newValue = (value == null) ? string.Empty : value.Trim();
				if (IsLoading) {
					LoadSpan.Header.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				} else if ((LoadSpan.Header.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Empty) || (header != newValue)) {
					LoadSpan.Header.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
				header = newValue;
			}
		}

		/// <summary>
		/// Same handling as Header; its lazy load and Dirty state are tracked separately in
		/// LoadSpan.Footer.
		/// </summary>
		public virtual string Footer {
			get {
				if (!(IsLoading || IsNew) && (LoadSpan.Footer.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Empty)) {
					if (!LoadSpan.Footer.Load) {
						LogLazyLoad();
						loadSpan.Footer.Load = true;
					}
					Fenvolia.cSupport.Services.PurchaseTemplateService.Fill((Fenvolia.cSupport.Entities.PurchaseTemplate) this);
				}
				return footer;
			}
			set {
				this.VerifyIsEditable();
				string newValue = (value == null) ? string.Empty : value.Trim();
				if (IsLoading) {
					LoadSpan.Footer.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				} else if ((LoadSpan.Footer.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Empty) || (footer != newValue)) {
					LoadSpan.Footer.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
				footer = newValue;
			}
		}

		/// <summary>
		/// Plain bool with the standard load and dirty tracking; nothing in this class reads it
		/// together with Header or Footer.
		/// </summary>
		public virtual bool AppendText {
			get {
				if (!(IsLoading || IsNew) && (LoadSpan.AppendText.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Empty)) {
					if (!LoadSpan.AppendText.Load) {
						LogLazyLoad();
						loadSpan.AppendText.Load = true;
					}
					Fenvolia.cSupport.Services.PurchaseTemplateService.Fill((Fenvolia.cSupport.Entities.PurchaseTemplate) this);
				}
				return appendText;
			}
			set {
				this.VerifyIsEditable();
				bool newValue = value;
				if (IsLoading) {
					LoadSpan.AppendText.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				} else if ((LoadSpan.AppendText.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Empty) || (appendText != newValue)) {
					LoadSpan.AppendText.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
				appendText = newValue;
			}
		}

		/// <summary>
		/// Related-entity getters first run the same lazy fetch and then make sure the result is
		/// not null. If the field is still null, a new PurchaseStatus is created, its own span is
		/// merged into LoadSpan.DefaultStatus, and the instance is pointed at that shared span and
		/// made read-only. Callers can therefore use the result without a null check, but it is
		/// always marked read-only.
		/// </summary>
		public virtual PurchaseStatus DefaultStatus {
			get {
				if (!(IsLoading || IsNew) && (LoadSpan.DefaultStatus.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Empty)) {
					if (!LoadSpan.DefaultStatus.Load) {
						LogLazyLoad();
						// Unlike the scalar getters, this sets the flag through the LoadSpan
						// property; at this point both reach the same object.
						LoadSpan.DefaultStatus.Load = true;
					}
					Fenvolia.cSupport.Services.PurchaseTemplateService.Fill((Fenvolia.cSupport.Entities.PurchaseTemplate) this);
				}
				if (defaultStatus == null) {
					defaultStatus = new PurchaseStatus();
					// Merge comes before SetLoadSpan, so whatever the new instance's own span held
					// is folded into the template's child span before the instance switches to
					// that child span.
					LoadSpan.DefaultStatus.Merge(defaultStatus.LoadSpan);
					defaultStatus.SetLoadSpan(LoadSpan.DefaultStatus);
					defaultStatus.SetReadOnly();
				}
				return defaultStatus;
			}
			set {
				this.VerifyIsEditable();
				PurchaseStatus newValue = value;
				if (IsLoading) {
					LoadSpan.DefaultStatus.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				} else if ((LoadSpan.DefaultStatus.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Empty) || (defaultStatus != newValue)) {
					LoadSpan.DefaultStatus.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
				// A null value is stored as it is. The next read of DefaultStatus then returns a
				// new blank read-only PurchaseStatus instead of null.
				defaultStatus = newValue;
				if (defaultStatus != null) {
					// The span is re-attached only when the incoming entity is not already using
					// this template's child span. Reassigning the instance the getter returned
					// therefore skips the merge.
					if (defaultStatus.LoadSpan != LoadSpan.DefaultStatus) {
						LoadSpan.DefaultStatus.Merge(defaultStatus.LoadSpan);
						defaultStatus.SetLoadSpan(LoadSpan.DefaultStatus);
					}
					// The passed instance itself becomes read-only, which also applies to any
					// other code holding a reference to it.
					defaultStatus.SetReadOnly();
				}
			}
		}

		/// <summary>
		/// Same pattern as DefaultStatus, with a CostCenter placeholder; if the field is still null
		/// after the fetch, a blank read-only CostCenter is returned instead of null.
		/// </summary>
		public virtual CostCenter CostCenter {
			get {
				if (!(IsLoading || IsNew) && (LoadSpan.CostCenter.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Empty)) {
					if (!LoadSpan.CostCenter.Load) {
						LogLazyLoad();
						LoadSpan.CostCenter.Load = true;
					}
					Fenvolia.cSupport.Services.PurchaseTemplateService.Fill((Fenvolia.cSupport.Entities.PurchaseTemplate) this);
				}
				if (costCenter == null) {
					costCenter = new CostCenter();
					LoadSpan.CostCenter.Merge(costCenter.LoadSpan);
					costCenter.SetLoadSpan(LoadSpan.CostCenter);
					costCenter.SetReadOnly();
				}
				return costCenter;
			}
			set {
				this.VerifyIsEditable();
				CostCenter newValue = value;
				if (IsLoading) {
					LoadSpan.CostCenter.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				} else if ((LoadSpan.CostCenter.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Empty) || (costCenter != newValue)) {
					LoadSpan.CostCenter.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
				costCenter = newValue;
				if (costCenter != null) {
					if (costCenter.LoadSpan != LoadSpan.CostCenter) {
						LoadSpan.CostCenter.Merge(costCenter.LoadSpan);
						costCenter.SetLoadSpan(LoadSpan.CostCenter);
					}
					costCenter.SetReadOnly();
				}
			}
		}

		/// <summary>
		/// Same related-entity pattern; the LoadSpan.JobFunction member is shared with whichever
		/// instance is assigned or created.
		/// </summary>
		public virtual JobFunction JobFunction {
			get {
				if (!(IsLoading || IsNew) && (LoadSpan.JobFunction.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Empty)) {
					if (!LoadSpan.JobFunction.Load) {
						LogLazyLoad();
						LoadSpan.JobFunction.Load = true;
					}
					Fenvolia.cSupport.Services.PurchaseTemplateService.Fill((Fenvolia.cSupport.Entities.PurchaseTemplate) this);
				}
				if (jobFunction == null) {
					jobFunction = new JobFunction();
					LoadSpan.JobFunction.Merge(jobFunction.LoadSpan);
					jobFunction.SetLoadSpan(LoadSpan.JobFunction);
					jobFunction.SetReadOnly();
				}
				return jobFunction;
			}
			set {
				this.VerifyIsEditable();
				JobFunction newValue = value;
				if (IsLoading) {
					LoadSpan.JobFunction.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				} else if ((LoadSpan.JobFunction.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Empty) || (jobFunction != newValue)) {
					LoadSpan.JobFunction.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
				jobFunction = newValue;
				if (jobFunction != null) {
					if (jobFunction.LoadSpan != LoadSpan.JobFunction) {
						LoadSpan.JobFunction.Merge(jobFunction.LoadSpan);
						jobFunction.SetLoadSpan(LoadSpan.JobFunction);
					}
					jobFunction.SetReadOnly();
				}
			}
		}

		/// <summary>
		/// The three Customer properties each have their own child member in LoadSpan. The != span
		/// check and the merge here only ever use LoadSpan.CustomerRequestedBy.
		/// </summary>
		public virtual Customer CustomerRequestedBy {
			get {
				if (!(IsLoading || IsNew) && (LoadSpan.CustomerRequestedBy.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Empty)) {
					if (!LoadSpan.CustomerRequestedBy.Load) {
						LogLazyLoad();
						LoadSpan.CustomerRequestedBy.Load = true;
					}
					Fenvolia.cSupport.Services.PurchaseTemplateService.Fill((Fenvolia.cSupport.Entities.PurchaseTemplate) this);
				}
				if (customerRequestedBy == null) {
					customerRequestedBy = new Customer();
					LoadSpan.CustomerRequestedBy.Merge(customerRequestedBy.LoadSpan);
					customerRequestedBy.SetLoadSpan(LoadSpan.CustomerRequestedBy);
					customerRequestedBy.SetReadOnly();
				}
				return customerRequestedBy;
			}
			set {
				this.VerifyIsEditable();
				Customer newValue = value;
				if (IsLoading) {
					LoadSpan.CustomerRequestedBy.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				} else if ((LoadSpan.CustomerRequestedBy.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Empty) || (customerRequestedBy != newValue)) {
					LoadSpan.CustomerRequestedBy.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
				customerRequestedBy = newValue;
				if (customerRequestedBy != null) {
					if (customerRequestedBy.LoadSpan != LoadSpan.CustomerRequestedBy) {
						LoadSpan.CustomerRequestedBy.Merge(customerRequestedBy.LoadSpan);
						customerRequestedBy.SetLoadSpan(LoadSpan.CustomerRequestedBy);
					}
					customerRequestedBy.SetReadOnly();
				}
			}
		}

		/// <summary>
		/// Bound to LoadSpan.CustomerRecipient; reading it can trigger Fill independently of the
		/// other customer properties.
		/// </summary>
		public virtual Customer CustomerRecipient {
			get {
				if (!(IsLoading || IsNew) && (LoadSpan.CustomerRecipient.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Empty)) {
					if (!LoadSpan.CustomerRecipient.Load) {
						LogLazyLoad();
						LoadSpan.CustomerRecipient.Load = true;
					}
					Fenvolia.cSupport.Services.PurchaseTemplateService.Fill((Fenvolia.cSupport.Entities.PurchaseTemplate) this);
				}
				if (customerRecipient == null) {
					customerRecipient = new Customer();
					LoadSpan.CustomerRecipient.Merge(customerRecipient.LoadSpan);
					customerRecipient.SetLoadSpan(LoadSpan.CustomerRecipient);
					customerRecipient.SetReadOnly();
				}
				return customerRecipient;
			}
			set {
				this.VerifyIsEditable();
				Customer newValue = value;
				if (IsLoading) {
					LoadSpan.CustomerRecipient.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				} else if ((LoadSpan.CustomerRecipient.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Empty) || (customerRecipient != newValue)) {
					LoadSpan.CustomerRecipient.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
				customerRecipient = newValue;
				if (customerRecipient != null) {
					if (customerRecipient.LoadSpan != LoadSpan.CustomerRecipient) {
						LoadSpan.CustomerRecipient.Merge(customerRecipient.LoadSpan);
						customerRecipient.SetLoadSpan(LoadSpan.CustomerRecipient);
					}
					customerRecipient.SetReadOnly();
				}
			}
		}

		/// <summary>
		/// Same path; the placeholder created on a null read is its own new Customer, separate from
		/// the ones the other customer getters create.
		/// </summary>
		public virtual Customer CustomerBillTo {
			get {
				if (!(IsLoading || IsNew) && (LoadSpan.CustomerBillTo.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Empty)) {
					if (!LoadSpan.CustomerBillTo.Load) {
						LogLazyLoad();
						LoadSpan.CustomerBillTo.Load = true;
					}
					Fenvolia.cSupport.Services.PurchaseTemplateService.Fill((Fenvolia.cSupport.Entities.PurchaseTemplate) this);
				}
				if (customerBillTo == null) {
					customerBillTo = new Customer();
					LoadSpan.CustomerBillTo.Merge(customerBillTo.LoadSpan);
					customerBillTo.SetLoadSpan(LoadSpan.CustomerBillTo);
					customerBillTo.SetReadOnly();
				}
				return customerBillTo;
			}
			set {
				this.VerifyIsEditable();
				Customer newValue = value;
				if (IsLoading) {
					LoadSpan.CustomerBillTo.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				} else if ((LoadSpan.CustomerBillTo.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Empty) || (customerBillTo != newValue)) {
					LoadSpan.CustomerBillTo.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
				customerBillTo = newValue;
				if (customerBillTo != null) {
					if (customerBillTo.LoadSpan != LoadSpan.CustomerBillTo) {
						LoadSpan.CustomerBillTo.Merge(customerBillTo.LoadSpan);
						customerBillTo.SetLoadSpan(LoadSpan.CustomerBillTo);
					}
					customerBillTo.SetReadOnly();
				}
			}
		}

		/// <summary>
		/// SupportRepresentative counterpart of CustomerRequestedBy, with the same lazy fetch,
		/// placeholder, span sharing and read-only rules.
		/// </summary>
		public virtual SupportRepresentative RepRequestedBy {
			get {
				if (!(IsLoading || IsNew) && (LoadSpan.RepRequestedBy.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Empty)) {
					if (!LoadSpan.RepRequestedBy.Load) {
						LogLazyLoad();
						LoadSpan.RepRequestedBy.Load = true;
					}
					Fenvolia.cSupport.Services.PurchaseTemplateService.Fill((Fenvolia.cSupport.Entities.PurchaseTemplate) this);
				}
				if (repRequestedBy == null) {
					repRequestedBy = new SupportRepresentative();
					LoadSpan.RepRequestedBy.Merge(repRequestedBy.LoadSpan);
					repRequestedBy.SetLoadSpan(LoadSpan.RepRequestedBy);
					repRequestedBy.SetReadOnly();
				}
				return repRequestedBy;
			}
			set {
				this.VerifyIsEditable();
				SupportRepresentative newValue = value;
				if (IsLoading) {
					LoadSpan.RepRequestedBy.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				} else if ((LoadSpan.RepRequestedBy.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Empty) || (repRequestedBy != newValue)) {
					LoadSpan.RepRequestedBy.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
				repRequestedBy = newValue;
				if (repRequestedBy != null) {
					if (repRequestedBy.LoadSpan != LoadSpan.RepRequestedBy) {
						LoadSpan.RepRequestedBy.Merge(repRequestedBy.LoadSpan);
						repRequestedBy.SetLoadSpan(LoadSpan.RepRequestedBy);
					}
					repRequestedBy.SetReadOnly();
				}
			}
		}

		/// <summary>
		/// Bound to LoadSpan.RepRecipient; assigning null clears the field, and the next read
		/// yields a new blank read-only SupportRepresentative.
		/// </summary>
		public virtual SupportRepresentative RepRecipient {
			get {
				if (!(IsLoading || IsNew) && (LoadSpan.RepRecipient.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Empty)) {
					if (!LoadSpan.RepRecipient.Load) {
						LogLazyLoad();
						LoadSpan.RepRecipient.Load = true;
					}
					Fenvolia.cSupport.Services.PurchaseTemplateService.Fill((Fenvolia.cSupport.Entities.PurchaseTemplate) this);
				}
				if (repRecipient == null) {
					repRecipient = new SupportRepresentative();
					LoadSpan.RepRecipient.Merge(repRecipient.LoadSpan);
					repRecipient.SetLoadSpan(LoadSpan.RepRecipient);
					repRecipient.SetReadOnly();
				}
				return repRecipient;
			}
			set {
				this.VerifyIsEditable();
				SupportRepresentative newValue = value;
				if (IsLoading) {
					LoadSpan.RepRecipient.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				} else if ((LoadSpan.RepRecipient.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Empty) || (repRecipient != newValue)) {
					LoadSpan.RepRecipient.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
				repRecipient = newValue;
				if (repRecipient != null) {
					if (repRecipient.LoadSpan != LoadSpan.RepRecipient) {
						LoadSpan.RepRecipient.Merge(repRecipient.LoadSpan);
						repRecipient.SetLoadSpan(LoadSpan.RepRecipient);
					}
					repRecipient.SetReadOnly();
				}
			}
		}

		/// <summary>
		/// Same pattern; Dirty is set when the state is Empty or the assigned representative
		/// differs under !=.
		/// </summary>
		public virtual SupportRepresentative RepBillTo {
			get {
				if (!(IsLoading || IsNew) && (LoadSpan.RepBillTo.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Empty)) {
					if (!LoadSpan.RepBillTo.Load) {
						LogLazyLoad();
						LoadSpan.RepBillTo.Load = true;
					}
					Fenvolia.cSupport.Services.PurchaseTemplateService.Fill((Fenvolia.cSupport.Entities.PurchaseTemplate) this);
				}
				if (repBillTo == null) {
					repBillTo = new SupportRepresentative();
					LoadSpan.RepBillTo.Merge(repBillTo.LoadSpan);
					repBillTo.SetLoadSpan(LoadSpan.RepBillTo);
					repBillTo.SetReadOnly();
				}
				return repBillTo;
			}
			set {
				this.VerifyIsEditable();
				SupportRepresentative newValue = value;
				if (IsLoading) {
					LoadSpan.RepBillTo.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				} else if ((LoadSpan.RepBillTo.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Empty) || (repBillTo != newValue)) {
					LoadSpan.RepBillTo.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
				repBillTo = newValue;
				if (repBillTo != null) {
					if (repBillTo.LoadSpan != LoadSpan.RepBillTo) {
						LoadSpan.RepBillTo.Merge(repBillTo.LoadSpan);
						repBillTo.SetLoadSpan(LoadSpan.RepBillTo);
					}
					repBillTo.SetReadOnly();
				}
			}
		}

		/// <summary>
		/// The placeholder is stored in the field, so later reads return that same instance rather
		/// than a new one each time; the other related getters behave the same way.
		/// </summary>
		public virtual ApprovalCycle ApprovalCycle {
			get {
				if (!(IsLoading || IsNew) && (LoadSpan.ApprovalCycle.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Empty)) {
					if (!LoadSpan.ApprovalCycle.Load) {
						LogLazyLoad();
						LoadSpan.ApprovalCycle.Load = true;
					}
					Fenvolia.cSupport.Services.PurchaseTemplateService.Fill((Fenvolia.cSupport.Entities.PurchaseTemplate) this);
				}
				if (approvalCycle == null) {
					approvalCycle = new ApprovalCycle();
					LoadSpan.ApprovalCycle.Merge(approvalCycle.LoadSpan);
					approvalCycle.SetLoadSpan(LoadSpan.ApprovalCycle);
					approvalCycle.SetReadOnly();
				}
				return approvalCycle;
			}
			set {
				this.VerifyIsEditable();
				ApprovalCycle newValue = value;
				if (IsLoading) {
					LoadSpan.ApprovalCycle.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				} else if ((LoadSpan.ApprovalCycle.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Empty) || (approvalCycle != newValue)) {
					LoadSpan.ApprovalCycle.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
				approvalCycle = newValue;
				if (approvalCycle != null) {
					if (approvalCycle.LoadSpan != LoadSpan.ApprovalCycle) {
						LoadSpan.ApprovalCycle.Merge(approvalCycle.LoadSpan);
						approvalCycle.SetLoadSpan(LoadSpan.ApprovalCycle);
					}
					approvalCycle.SetReadOnly();
				}
			}
		}

		/// <summary>
		/// Kept in its own field and span member, separate from CustomerRequestedBy; setting one
		/// does not update the other or its state.
		/// </summary>
		public virtual Company CustomerRequestedByCompany {
			get {
				if (!(IsLoading || IsNew) && (LoadSpan.CustomerRequestedByCompany.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Empty)) {
					if (!LoadSpan.CustomerRequestedByCompany.Load) {
						LogLazyLoad();
						LoadSpan.CustomerRequestedByCompany.Load = true;
					}
					Fenvolia.cSupport.Services.PurchaseTemplateService.Fill((Fenvolia.cSupport.Entities.PurchaseTemplate) this);
				}
				if (customerRequestedByCompany == null) {
					customerRequestedByCompany = new Company();
					LoadSpan.CustomerRequestedByCompany.Merge(customerRequestedByCompany.LoadSpan);
					customerRequestedByCompany.SetLoadSpan(LoadSpan.CustomerRequestedByCompany);
					customerRequestedByCompany.SetReadOnly();
				}
				return customerRequestedByCompany;
			}
			set {
				this.VerifyIsEditable();
				Company newValue = value;
				if (IsLoading) {
					LoadSpan.CustomerRequestedByCompany.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				} else if ((LoadSpan.CustomerRequestedByCompany.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Empty) || (customerRequestedByCompany != newValue)) {
					LoadSpan.CustomerRequestedByCompany.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
				customerRequestedByCompany = newValue;
				if (customerRequestedByCompany != null) {
					if (customerRequestedByCompany.LoadSpan != LoadSpan.CustomerRequestedByCompany) {
						LoadSpan.CustomerRequestedByCompany.Merge(customerRequestedByCompany.LoadSpan);
						customerRequestedByCompany.SetLoadSpan(LoadSpan.CustomerRequestedByCompany);
					}
					customerRequestedByCompany.SetReadOnly();
				}
			}
		}

		/// <summary>
		/// Kept separately from CustomerRecipient, with its own lazy fetch and Dirty tracking in
		/// LoadSpan.CustomerRecipientCompany.
		/// </summary>
		public virtual Company CustomerRecipientCompany {
			get {
				if (!(IsLoading || IsNew) && (LoadSpan.CustomerRecipientCompany.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Empty)) {
					if (!LoadSpan.CustomerRecipientCompany.Load) {
						LogLazyLoad();
						LoadSpan.CustomerRecipientCompany.Load = true;
					}
					Fenvolia.cSupport.Services.PurchaseTemplateService.Fill((Fenvolia.cSupport.Entities.PurchaseTemplate) this);
				}
				if (customerRecipientCompany == null) {
					customerRecipientCompany = new Company();
					LoadSpan.CustomerRecipientCompany.Merge(customerRecipientCompany.LoadSpan);
					customerRecipientCompany.SetLoadSpan(LoadSpan.CustomerRecipientCompany);
					customerRecipientCompany.SetReadOnly();
				}
				return customerRecipientCompany;
			}
			set {
				this.VerifyIsEditable();
				Company newValue = value;
				if (IsLoading) {
					LoadSpan.CustomerRecipientCompany.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				} else if ((LoadSpan.CustomerRecipientCompany.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Empty) || (customerRecipientCompany != newValue)) {
					LoadSpan.CustomerRecipientCompany.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
				customerRecipientCompany = newValue;
				if (customerRecipientCompany != null) {
					if (customerRecipientCompany.LoadSpan != LoadSpan.CustomerRecipientCompany) {
						LoadSpan.CustomerRecipientCompany.Merge(customerRecipientCompany.LoadSpan);
						customerRecipientCompany.SetLoadSpan(LoadSpan.CustomerRecipientCompany);
					}
					customerRecipientCompany.SetReadOnly();
				}
			}
		}

		/// <summary>
		/// Like every related entity, this field is listed in SetReadOnly below, so any new related
		/// property must be added there too to keep the cascade complete.
		/// </summary>
		public virtual Company CustomerBillToCompany {
			get {
				if (!(IsLoading || IsNew) && (LoadSpan.CustomerBillToCompany.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Empty)) {
					if (!LoadSpan.CustomerBillToCompany.Load) {
						LogLazyLoad();
						LoadSpan.CustomerBillToCompany.Load = true;
					}
					Fenvolia.cSupport.Services.PurchaseTemplateService.Fill((Fenvolia.cSupport.Entities.PurchaseTemplate) this);
				}
				if (customerBillToCompany == null) {
					customerBillToCompany = new Company();
					LoadSpan.CustomerBillToCompany.Merge(customerBillToCompany.LoadSpan);
					customerBillToCompany.SetLoadSpan(LoadSpan.CustomerBillToCompany);
					customerBillToCompany.SetReadOnly();
				}
				return customerBillToCompany;
			}
			set {
				this.VerifyIsEditable();
				Company newValue = value;
				if (IsLoading) {
					LoadSpan.CustomerBillToCompany.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				} else if ((LoadSpan.CustomerBillToCompany.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Empty) || (customerBillToCompany != newValue)) {
					LoadSpan.CustomerBillToCompany.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
				customerBillToCompany = newValue;
				if (customerBillToCompany != null) {
					if (customerBillToCompany.LoadSpan != LoadSpan.CustomerBillToCompany) {
						LoadSpan.CustomerBillToCompany.Merge(customerBillToCompany.LoadSpan);
						customerBillToCompany.SetLoadSpan(LoadSpan.CustomerBillToCompany);
					}
					customerBillToCompany.SetReadOnly();
				}
			}
		}

		/// <summary>
		/// Replaces the span reference, so this template then reads and writes field states on the
		/// given span, which is shared with any other holder. Null is rejected with
		/// ArgumentNullException, which keeps the span non-null. Unlike the constructor, this
		/// builds no new span from the argument.
		/// </summary>
		internal void SetLoadSpan(Fenvolia.cSupport.Entities.LoadSpans.PurchaseTemplateLoadSpan loadSpan) {
			if (loadSpan == null) {
				throw new ArgumentNullException("loadSpan");
			}
			this.loadSpan = loadSpan;
		}

		/// <summary>
		/// Marks this entity through the base class and then passes the flag on to each related
		/// entity currently held. Null fields are skipped; placeholders the getters create later
		/// are made read-only when they are created.
		/// </summary>
		internal override void SetReadOnly() {
			// Runs first, so this entity is marked read-only before any of its related entities.
			base.SetReadOnly();
			if (defaultStatus != null) {
				defaultStatus.SetReadOnly();
			}
			if (costCenter != null) {
				costCenter.SetReadOnly();
			}
			if (jobFunction != null) {
				jobFunction.SetReadOnly();
			}
			if (customerRequestedBy != null) {
				customerRequestedBy.SetReadOnly();
			}
			if (customerRecipient != null) {
				customerRecipient.SetReadOnly();
			}
			if (customerBillTo != null) {
				customerBillTo.SetReadOnly();
			}
			if (repRequestedBy != null) {
				repRequestedBy.SetReadOnly();
			}
			if (repRecipient != null) {
				repRecipient.SetReadOnly();
			}
			if (repBillTo != null) {
				repBillTo.SetReadOnly();
			}
			if (approvalCycle != null) {
				approvalCycle.SetReadOnly();
			}
			if (customerRequestedByCompany != null) {
				customerRequestedByCompany.SetReadOnly();
			}
			if (customerRecipientCompany != null) {
				customerRecipientCompany.SetReadOnly();
			}
			if (customerBillToCompany != null) {
				customerBillToCompany.SetReadOnly();
			}
		}
	}
}
