/*
 * Incident entity built on the generated IncidentBase. It adds lazily loaded associations,
 * resolution of the effective SLA, change tracking and conversions from two external incident
 * shapes. Each association getter checks one node of the incident's IncidentLoadSpan. If the
 * incident is persisted, not loading and the node is Unloaded, the getter flags the node, calls
 * IncidentService.Fill, and then puts in an empty placeholder if nothing was set. Setters mark the
 * node Loaded during a load and Dirty otherwise, and pass the node to the assigned object so owner
 * and child share one span. Changes to customer, company, category or template raise
 * UpdateEffectiveSla, and the EffectiveSla getter acts on it.
 */
using System;
using System.Web;
using System.Workflow.Runtime;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Services;


namespace Fenvolia.cSupport.Entities
{
	/// <summary>
	/// Besides the generated base, the class implements several container interfaces and IWorkItem;
	/// the IWorkItem members are grouped near the end of the class.
	/// </summary>
	public class Incident
		: Fenvolia.cSupport.Entities.Generated.IncidentBase, ICorrespondenceContainer, IOthersToNotifyContainer, IAssetContainer, IEscalationContainer, IWorkItem, ICustomFieldContainer, IAttachmentContainer, IConfigurationItemContainer
	{
		///<summary>
		/// Creates a new instance of the Incident
		/// </summary>
		public Incident()
			: base(0) {}

		///<summary>
		/// Creates a new instance of the Incident
		/// </summary>
		public Incident(int identifier) :
			base(identifier, new IncidentLoadSpan(false)) { }

		/// <summary>
		/// Lets the caller supply the load span whose nodes the lazy getters below consult, instead
		/// of the new IncidentLoadSpan(false) that the identifier-only overload creates.
		/// </summary>
		public Incident(int identifier, IncidentLoadSpan incidentLoadSpan)
			: base(identifier, incidentLoadSpan) {}

		#region Explicit Operator

		/// <summary>
		/// Copies only Identifier, CreatedDate, Number and IssueDescription; every other property
		/// keeps whatever the identifier constructor gives it. The argument is not checked, so
		/// casting a null web service incident throws NullReferenceException on the Identifier
		/// read.
		/// </summary>
		public static explicit operator Incident(Fenvolia.cSupport.WebServices.Entities.Incident webServiceIncident)
		{
			// Built through the identifier overload, so the result carries a fresh
			// IncidentLoadSpan(false) rather than a caller-supplied span.
			Incident incident = new Incident(webServiceIncident.Identifier);
			incident.CreatedDate = webServiceIncident.CreatedDate;
			incident.Number = webServiceIncident.Number;
			incident.IssueDescription = webServiceIncident.IssueDescription;

			return incident;
		}

		/// <summary>
		/// Converts an API incident field by field: dates and text are copied as they are, enums
		/// are converted by number, references become id-only stubs or null, and custom fields go
		/// through CustomFieldValueCollection. A null argument throws NullReferenceException on the
		/// first Identifier read.
		/// </summary>
		public static explicit operator Incident(Fenvolia.cSupport.Api.Entities.Incident apiIncident)
		{
			Incident incident = new Incident(apiIncident.Identifier);

			// The four dates are copied without any adjustment, so whatever the API object holds,
			// including default values, lands on the entity.
			incident.ClosedDate = apiIncident.ClosedDate;
			incident.CreatedDate = apiIncident.CreatedDate;
			incident.FollowupDate = apiIncident.FollowupDate;
			incident.ModifiedDate = apiIncident.ModifiedDate;

			incident.Number = apiIncident.Number;
			incident.CustomNumber = apiIncident.CustomNumber;
			incident.IssueDescription = apiIncident.IssueDescription;
			incident.IssueResolution = apiIncident.IssueResolution;
			incident.ShortDescription = apiIncident.ShortDescription;
			// Both enums convert by underlying number, not by name: an API priority whose value is
			// 2 becomes the IncidentPriority whose value is 2. A value with no matching member is
			// stored anyway, because C# enum casts do not validate.
			incident.Priority = (IncidentPriority)(int)apiIncident.Priority;
			incident.Source = (IncidentSource)(int)apiIncident.Source;

			// Note: we only want to do this if positive ids exist. Setting these properties sets the Ids
			// too when setting a brand new entity with no other properties to the object

			if (apiIncident.Assignee != null && apiIncident.Assignee.Identifier > 0)
			{
				// Only the identifier crosses over; the stub SupportRepresentative carries none of
				// the API object's other fields. For example, an assignee with Identifier 7
				// becomes new SupportRepresentative(7), while Identifier 0 or -1 falls to the null
				// branch.
				incident.Assignee = new SupportRepresentative(apiIncident.Assignee.Identifier);
			}
			else
			{
				incident.Assignee = null;
			}
			// The same rule applies to each reference below: a missing reference or a non-positive
			// id stores null, and a positive id stores a stub of the matching entity type.
			if (apiIncident.PreviousAssignee != null && apiIncident.PreviousAssignee.Identifier > 0)
			{
				incident.PreviousAssignee = new SupportRepresentative(apiIncident.PreviousAssignee.Identifier);
			}
			else
			{
				incident.PreviousAssignee = null;
			}
			if (apiIncident.Author != null && apiIncident.Author.Identifier > 0)
			{
				incident.Author = new SupportRepresentative(apiIncident.Author.Identifier);
			}
			else
			{
				incident.Author = null;
			}
			if (apiIncident.ModifiedBy != null && apiIncident.ModifiedBy.Identifier > 0)
			{
				incident.ModifiedBy = new SupportRepresentative(apiIncident.ModifiedBy.Identifier);
			}
			else
			{
				incident.ModifiedBy = null;
			}
			if (apiIncident.ClosedBy != null && apiIncident.ClosedBy.Identifier > 0)
			{
				incident.ClosedBy = new SupportRepresentative(apiIncident.ClosedBy.Identifier);
			}
			else
			{
				incident.ClosedBy = null;
			}
			// Customer, Company and Category are assigned through this class's overrides further
			// down, so when the incident is not loading, each of these assignments raises
			// UpdateEffectiveSla.
			if (apiIncident.Customer != null && apiIncident.Customer.Identifier > 0)
			{
				incident.Customer = new Customer(apiIncident.Customer.Identifier);
			}
			else
			{
				incident.Customer = null;
			}
			if (apiIncident.Company != null && apiIncident.Company.Identifier > 0)
			{
				incident.Company = new Company(apiIncident.Company.Identifier);
			}
			else
			{
				incident.Company = null;
			}
			if (apiIncident.Category != null && apiIncident.Category.Identifier > 0)
			{
				incident.Category = new Category(apiIncident.Category.Identifier);
			}
			else
			{
				incident.Category = null;
			}
			if (apiIncident.Group != null && apiIncident.Group.Identifier > 0)
			{
				incident.Group = new Group(apiIncident.Group.Identifier);
			}
			else
			{
				incident.Group = null;
			}
			// Status becomes an IncidentStatus stub holding only the id, so StatusLabel on the
			// result depends on whatever that stub yields.
			if (apiIncident.Status != null && apiIncident.Status.Identifier > 0)
			{
				incident.Status = new IncidentStatus(apiIncident.Status.Identifier);
			}
			else
			{
				incident.Status = null;
			}
			if (apiIncident.CurrentAcknowledgment != null && apiIncident.CurrentAcknowledgment.Identifier > 0)
			{
				// The acknowledgment is reduced to its id in the same way as the representatives
				// above.
				incident.CurrentAcknowledgment = new Acknowledgment(apiIncident.CurrentAcknowledgment.Identifier);
			}
			else
			{
				incident.CurrentAcknowledgment = null;
			}
			if (apiIncident.Impact != null && apiIncident.Impact.Identifier > 0)
			{
				incident.Impact = new Impact(apiIncident.Impact.Identifier);
			}
			else
			{
				incident.Impact = null;
			}
			if (apiIncident.Urgency != null && apiIncident.Urgency.Identifier > 0)
			{
				incident.Urgency = new Urgency(apiIncident.Urgency.Identifier);
			}
			else
			{
				incident.Urgency = null;
			}
			#endregion

			// A non-empty list is converted. A null or empty list stores null, but the setter
			// still moves the node out of Unloaded, so a later read of CustomFields returns an
			// empty placeholder instead of calling Fill.
			if (apiIncident.CustomFields != null && apiIncident.CustomFields.Count > 0)
			{
				incident.CustomFields = CustomFieldValueCollection.ConvertFromApiList(apiIncident.CustomFields);
			}
			else
			{
				incident.CustomFields = null;
			}

			return incident;
		}

		/// <summary>
		/// Backing value for EscalationEvent; it starts at None and is never changed by anything in
		/// this class except the property setter.
		/// </summary>
		private EscalationEvents escalationEvent = EscalationEvents.None;

		/// <summary>
		/// Starts empty rather than null, so ChangeMessage can be read without a null check until
		/// someone assigns null.
		/// </summary>
		private string changeMessage = string.Empty;

		/// <summary>
		/// Backing fields for the lazily loaded associations. Null means nothing has been assigned
		/// yet, and each getter swaps null for an empty placeholder bound to its load span node.
		/// </summary>
		private Incident parent;
		private IncidentCollection immediateChildren;
		private ServiceLevelAgreement effectiveSla;
		/// <summary>
		/// Raised by the Customer, Company, Category and Template setters and cleared by
		/// SetEffectiveSla. While it is true, the next EffectiveSla read resolves the SLA again,
		/// even if that node is already Loaded.
		/// </summary>
		internal bool UpdateEffectiveSla;
		private CustomerCollection otherCustomersToNotify;
		private SupportRepresentativeCollection otherRepsToNotify;
		private ServiceLevelAgreementMatrixCollection allSlaMatrices;
		private Schedule schedule;
		private AssetCollection assets;
		protected ProblemCollection relatedProblem;
		protected ChangeCollection associatedChanges;
		protected PurchaseCollection associatedPurchases;
		protected IncidentAttachmentCollection attachments;
		protected IncidentWorkflowGroupCollection incidentWorkflowGroups;
		protected ConfigurationItemCollection associatedConfigurationItems;
		protected PriorityTimelineEventCollection priorityTimelineEvents;
		protected CategoryTimelineEventCollection categoryTimelineEvents;
		protected StatusTimelineEventCollection statusTimelineEvents;
		protected AssigneeTimelineEventCollection assigneeTimelineEvents;
		/// <summary>
		/// Created eagerly and never lazily loaded or replaced here; it is exposed only through the
		/// explicit IWorkItem.AssociatedIncidents property.
		/// </summary>
		protected IncidentCollection associatedIncidents = new IncidentCollection();

		#region Associated objects

		#region Properties

		public virtual Incident Parent
		{
			// Lazy-load pattern shared by the association getters. Fill runs only when the
			// incident is not loading, is not new and the Parent node is Unloaded; the Load flag
			// is set first, and LogLazyLoad fires only the first time the flag goes from false to
			// true. After Fill, a still-null parent is replaced by a placeholder.
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.Parent.State == LoadSpanState.Unloaded)
				{
					if (!this.LoadSpan.Parent.Load)
					{
						this.LogLazyLoad();
						this.LoadSpan.Parent.Load = true;
					}
					Fenvolia.cSupport.Services.IncidentService.Fill(this);
				}

				// Placeholder parent: a new Incident whose span is merged into and then replaced
				// by this incident's Parent node, and which is made read-only. Callers never get
				// null, even when no parent exists.
				if (this.parent == null)
				{
					this.parent = new Incident();
					this.LoadSpan.Parent.Merge(this.parent.LoadSpan);
					this.parent.SetLoadSpan(this.LoadSpan.Parent);
					this.parent.SetReadOnly();
				}
				return this.parent;
			}
			// VerifyIsEditable runs before any state change, so a read-only incident rejects the
			// assignment with its span untouched. For example, outside a load, assigning a
			// different incident makes the node Dirty. Assigning the instance already held while
			// the node is Loaded leaves it Loaded.
			set
			{
				this.VerifyIsEditable();

				Incident newParent = value;

				// While loading the node becomes Loaded. Otherwise marks Dirty when the parent was
				// never loaded or a different object is assigned.
				// Assigning the object already held leaves the state as it was.
				if (this.IsLoading)
				{
					// A value assigned during a load comes from the store, so the node counts as
					// Loaded rather than Dirty and the getter will not Fill it again.
					this.LoadSpan.Parent.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.Parent.State == LoadSpanState.Unloaded || this.parent != newParent)
				{
					this.LoadSpan.Parent.SetState(LoadSpanState.Dirty);
				}

				// Stored after the state decision because that decision compares the old reference
				// with the new one.
				this.parent = newParent;

				if (this.parent != null)
				{
					// The new parent adopts this incident's Parent node: its own span is merged in
					// first and then replaced, so the owner and the child share one span object.
					// The reference check skips this when the span is already shared.
					if (this.parent.LoadSpan != this.LoadSpan.Parent)
					{
						this.LoadSpan.Parent.Merge(this.parent.LoadSpan);
						this.parent.SetLoadSpan(this.LoadSpan.Parent);
					}
					// The parent is always made read-only, even when this incident is editable, so
					// it cannot be edited through this incident.
					this.parent.SetReadOnly();
				}
			}
		}

		public IncidentCollection ImmediateChildren
		{
			// Same lazy path as Parent. The placeholder collection's items are read-only, and the
			// collection itself is read-only whenever this incident is.
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.ImmediateChildren.State == LoadSpanState.Unloaded)
				{
					if (!this.LoadSpan.ImmediateChildren.Load)
					{
						this.LogLazyLoad();
						this.LoadSpan.ImmediateChildren.Load = true;
					}
					Fenvolia.cSupport.Services.IncidentService.Fill(this);
				}

				if (this.immediateChildren == null)
				{
					this.immediateChildren = new IncidentCollection();
					this.LoadSpan.ImmediateChildren.Merge(this.immediateChildren.LoadSpan);
					this.immediateChildren.LoadSpan = this.LoadSpan.ImmediateChildren;
					this.immediateChildren.IsListItemsReadOnly = true;
					if (this.IsReadOnly)
					{
						this.immediateChildren.IsReadOnly = true;
					}
				}
				return this.immediateChildren;
			}
			// Internal, so only code in this assembly can replace the child collection. Tracking
			// follows the same Loaded/Dirty rule as Parent.
			internal set
			{
				this.VerifyIsEditable();

				IncidentCollection newImmediateChildren = value;

				if (this.IsLoading)
				{
					this.LoadSpan.ImmediateChildren.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.ImmediateChildren.State == LoadSpanState.Unloaded || this.immediateChildren != newImmediateChildren)
				{
					this.LoadSpan.ImmediateChildren.SetState(LoadSpanState.Dirty);
				}

				this.immediateChildren = newImmediateChildren;

				if (this.immediateChildren != null)
				{
					if (this.immediateChildren.LoadSpan != this.LoadSpan.ImmediateChildren)
					{
						this.LoadSpan.ImmediateChildren.Merge(this.immediateChildren.LoadSpan);
						this.immediateChildren.LoadSpan = this.LoadSpan.ImmediateChildren;
					}
					// IsListItemsReadOnly is applied again on every assignment. IsReadOnly is only
					// ever pushed to true here, never cleared, so an assigned collection that was
					// already read-only stays that way.
					this.immediateChildren.IsListItemsReadOnly = true;
					if (this.IsReadOnly)
					{
						this.immediateChildren.IsReadOnly = true;
					}
				}
			}
		}

		/// <summary>
		/// This is sla of the incident or one of its parents.
		/// </summary>
		public ServiceLevelAgreement EffectiveSla
		{
			// Unlike the other getters, this one does not check IsLoading, and it runs for new
			// incidents too. A new incident resolves its SLA from the template, customer, company
			// and category it currently holds; a persisted one lets ServiceLevelAgreementService
			// resolve it from the incident itself.
			get
			{
				if (this.UpdateEffectiveSla || this.LoadSpan.EffectiveSla.State == LoadSpanState.Unloaded)
				{
					if (this.IsNew)
					{
						this.SetEffectiveSla(Fenvolia.cSupport.Services.ServiceLevelAgreementService.GetEffectiveSla(Template, this.Customer, this.Company, this.Category, this.LoadSpan.EffectiveSla, this));
					}
					else
					{
						this.SetEffectiveSla(Fenvolia.cSupport.Services.ServiceLevelAgreementService.GetEffectiveSla(this));
					}
				}

				// Reached when resolution set null or when the node was already Loaded without a
				// value. The read-only empty SLA that takes its place keeps callers free of null
				// checks.
				if (null == this.effectiveSla)
				{
					this.effectiveSla = new ServiceLevelAgreement();
					this.LoadSpan.EffectiveSla.Merge(this.effectiveSla.LoadSpan);
					this.effectiveSla.SetLoadSpan(this.LoadSpan.EffectiveSla);
					this.effectiveSla.SetReadOnly();
				}

				return this.effectiveSla;
			}
		}

		/// <summary>
		/// Save the effective sla on update if null. 
		/// Note: this should only have been used by the Incident Db load.
		/// </summary>
		public new ServiceLevelAgreement StaticEffectiveSla
		{
			// Hides the base property with new, so code holding an IncidentBase reference reaches
			// the base setter without this guard.
			get
			{
				return base.StaticEffectiveSla;
			}
			// Writable only while the incident is loading; any other assignment throws
			// FenvoliaException before the base value changes.
			internal set
			{
				if (!this.IsLoading)
				{
					throw new Fenvolia.Exceptions.FenvoliaException("The StaticEffectiveSla value should never be set.");
				}

				base.StaticEffectiveSla = value;
			}
		}

		/// <summary>
		/// Marks the EffectiveSla node Loaded and clears UpdateEffectiveSla, so the getter returns
		/// this value until another tracked change raises the flag again. Passing null is allowed,
		/// and the getter then substitutes its read-only placeholder.
		/// </summary>
		internal void SetEffectiveSla(ServiceLevelAgreement effectiveSla)
		{
			this.LoadSpan.EffectiveSla.SetState(LoadSpanState.Loaded);
			this.effectiveSla = effectiveSla;
			this.UpdateEffectiveSla = false;

			if (this.effectiveSla != null)
			{
				if (this.effectiveSla.LoadSpan != this.LoadSpan.EffectiveSla)
				{
					this.LoadSpan.EffectiveSla.Merge(this.effectiveSla.LoadSpan);
					this.effectiveSla.SetLoadSpan(this.LoadSpan.EffectiveSla);
				}
				// The stored SLA is made read-only whether or not its span had to be merged.
				this.effectiveSla.SetReadOnly();
			}
		}

		[Fenvolia.cSupport.Services.Auditable("Priority", true, false, 0)]
		public override IncidentPriority Priority
		{
			// Plain pass-through; only the setter adds behaviour.
			get
			{
				return base.Priority;
			}
			set
			{
				// Worked out before base.Priority is assigned, because afterwards this.priority
				// already equals value and the comparison would always say unchanged. For example,
				// with the node Loaded at value High, assigning High keeps the flag, while
				// assigning Low resets SlaPriorityWarningSent to false.
				bool priorityChanged = !this.IsLoading && (this.LoadSpan.Priority.State == LoadSpanState.Unloaded || this.priority != value);
				base.Priority = value;
				if (priorityChanged)
				{
					this.SlaPriorityWarningSent = false;
				}
			}
		}

		[Fenvolia.cSupport.Services.Auditable("Customer", true, false, 2)]
		public override Fenvolia.cSupport.Entities.Customer Customer
		{
			get
			{
				return base.Customer;
			}
			// The same before-assignment check as Priority. Instead of touching the warning flag,
			// a real change raises UpdateEffectiveSla, so the next EffectiveSla read resolves the
			// SLA again for the new customer.
			set
			{
				bool customerChanged = !this.IsLoading && (this.LoadSpan.Customer.State == LoadSpanState.Unloaded || this.customer != value);
				base.Customer = value;
				if (customerChanged)
				{
					this.UpdateEffectiveSla = true;
				}
			}
		}
		[Fenvolia.cSupport.Services.Auditable("Company", true, false, 16)]
		public override Fenvolia.cSupport.Entities.Company Company
		{
			get
			{	
				return base.Company;
			}
			set
			{
				// A different company, or a first assignment while the node is Unloaded, forces
				// the effective SLA to be resolved again; assignments during a load never do.
				bool organizationChanged = !this.IsLoading && (this.LoadSpan.Company.State == LoadSpanState.Unloaded || this.company != value);
				base.Company = value;
				if (organizationChanged)
				{
					this.UpdateEffectiveSla = true;
				}
			}
		}
		[Fenvolia.cSupport.Services.Auditable("Category", true, false, 3)]
		public override Fenvolia.cSupport.Entities.Category Category
		{
			get
			{
				return base.Category;
			}
			set
			{
				// A changed category triggers a new SLA resolution, following the same rule as
				// Customer and Company.
				bool categoryChanged = !this.IsLoading && (this.LoadSpan.Category.State == LoadSpanState.Unloaded || this.category != value);
				base.Category = value;
				if (categoryChanged)
				{
					this.UpdateEffectiveSla = true;
				}
			}
		}
		public override Fenvolia.cSupport.Entities.IncidentTemplate Template
		{
			get
			{
				return base.Template;
			}
			set
			{
				// Not marked Auditable like the three setters above, but a change raises
				// UpdateEffectiveSla in the same way. This matters most for new incidents, whose
				// SLA lookup reads Template directly.
				bool changingTemplate = !this.IsLoading && (this.LoadSpan.Template.State == LoadSpanState.Unloaded || this.template != value);
				base.Template = value;
				if (changingTemplate)
				{
					this.UpdateEffectiveSla = true;
				}
			}
		}

		[Fenvolia.cSupport.Services.Auditable("Other to Notify", true, false, false, true, 12)]
		public CustomerCollection OtherCustomersToNotify
		{
			// Same lazy path as Parent. The placeholder is an empty CustomerCollection bound to
			// the OtherCustomersToNotify node.
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.OtherCustomersToNotify.State == LoadSpanState.Unloaded)
				{
					if (!this.LoadSpan.OtherCustomersToNotify.Load)
					{
						this.LogLazyLoad();
						this.LoadSpan.OtherCustomersToNotify.Load = true;
					}
					Fenvolia.cSupport.Services.IncidentService.Fill(this);
				}

				if (this.otherCustomersToNotify == null)
				{
					this.otherCustomersToNotify = new CustomerCollection();
					this.LoadSpan.OtherCustomersToNotify.Merge(this.otherCustomersToNotify.LoadSpan);
					this.otherCustomersToNotify.LoadSpan = this.LoadSpan.OtherCustomersToNotify;
					this.otherCustomersToNotify.IsListItemsReadOnly = true;
					if (this.IsReadOnly)
					{
						this.otherCustomersToNotify.IsReadOnly = true;
					}
				}
				return this.otherCustomersToNotify;
			}
			// Same tracking and span adoption as the other collection setters; only
			// assembly-independent callers are restricted by VerifyIsEditable.
			set
			{
				this.VerifyIsEditable();

				CustomerCollection newOtherCustomersToNotify = value;

				if (this.IsLoading)
				{
					this.LoadSpan.OtherCustomersToNotify.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.OtherCustomersToNotify.State == LoadSpanState.Unloaded 
					|| this.otherCustomersToNotify != newOtherCustomersToNotify)
				{
					this.LoadSpan.OtherCustomersToNotify.SetState(LoadSpanState.Dirty);
				}

				this.otherCustomersToNotify = newOtherCustomersToNotify;

				if (this.otherCustomersToNotify != null)
				{
					if (this.otherCustomersToNotify.LoadSpan != this.LoadSpan.OtherCustomersToNotify)
					{
						this.LoadSpan.OtherCustomersToNotify.Merge(this.otherCustomersToNotify.LoadSpan);
						this.otherCustomersToNotify.LoadSpan = this.LoadSpan.OtherCustomersToNotify;
					}
					this.otherCustomersToNotify.IsListItemsReadOnly = true;
					if (this.IsReadOnly)
					{
						this.otherCustomersToNotify.IsReadOnly = true;
					}
				}
			}
		}

		[Fenvolia.cSupport.Services.Auditable("Others to Notify", false, false, false, true, 17)]
		public SupportRepresentativeCollection OtherRepsToNotify
		{
			// Lazy-loaded like OtherCustomersToNotify, but through its own OtherRepsToNotify node,
			// so reading one does not flag the other for Fill.
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.OtherRepsToNotify.State == LoadSpanState.Unloaded)
				{
					if (!this.LoadSpan.OtherRepsToNotify.Load)
					{
						this.LogLazyLoad();
						this.LoadSpan.OtherRepsToNotify.Load = true;
					}
					Fenvolia.cSupport.Services.IncidentService.Fill(this);
				}

				if (this.otherRepsToNotify == null)
				{
					this.otherRepsToNotify = new SupportRepresentativeCollection();
					this.LoadSpan.OtherRepsToNotify.Merge(this.otherRepsToNotify.LoadSpan);
					this.otherRepsToNotify.LoadSpan = this.LoadSpan.OtherRepsToNotify;
					this.otherRepsToNotify.IsListItemsReadOnly = true;
					if (this.IsReadOnly)
					{
						this.otherRepsToNotify.IsReadOnly = true;
					}
				}
				return this.otherRepsToNotify;
			}
			set
			{
				// Rejects edits on a read-only incident, then marks the node Loaded or Dirty by
				// the usual rule.
				this.VerifyIsEditable();

				SupportRepresentativeCollection newOtherReps = value;

				if (this.IsLoading)
				{
					this.LoadSpan.OtherRepsToNotify.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.OtherRepsToNotify.State == LoadSpanState.Unloaded 
					|| this.otherRepsToNotify != newOtherReps)
				{
					this.LoadSpan.OtherRepsToNotify.SetState(LoadSpanState.Dirty);
				}

				this.otherRepsToNotify = newOtherReps;

				if (this.otherRepsToNotify != null)
				{
					if (this.otherRepsToNotify.LoadSpan != this.LoadSpan.OtherRepsToNotify)
					{
						this.LoadSpan.OtherRepsToNotify.Merge(this.otherRepsToNotify.LoadSpan);
						this.otherRepsToNotify.LoadSpan = this.LoadSpan.OtherRepsToNotify;
					}
					this.otherRepsToNotify.IsListItemsReadOnly = true;
					if (this.IsReadOnly)
					{
						this.otherRepsToNotify.IsReadOnly = true;
					}
				}
			}
		}

		public ServiceLevelAgreementMatrixCollection AllSlaMatrices
		{
			get
			{
				// Follows the same lazy pattern. The node is only flagged for Fill on the first
				// read of a persisted, non-loading incident.
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.AllSlaMatrices.State == LoadSpanState.Unloaded)
				{
					if (!this.LoadSpan.AllSlaMatrices.Load)
					{
						this.LogLazyLoad();
						this.LoadSpan.AllSlaMatrices.Load = true;
					}
					Fenvolia.cSupport.Services.IncidentService.Fill(this);
				}

				if (this.allSlaMatrices == null)
				{
					this.allSlaMatrices = new ServiceLevelAgreementMatrixCollection();
					this.LoadSpan.AllSlaMatrices.Merge(allSlaMatrices.LoadSpan);
					this.allSlaMatrices.LoadSpan = this.LoadSpan.AllSlaMatrices;
					this.allSlaMatrices.IsListItemsReadOnly = true;
					if (this.IsReadOnly)
					{
						this.allSlaMatrices.IsReadOnly = true;
					}
				}
				return this.allSlaMatrices;
			}
			set
			{
				// Publicly settable. Outside a load, assigning any different collection instance
				// marks the node Dirty, even if its contents are equal.
				this.VerifyIsEditable();

				ServiceLevelAgreementMatrixCollection newSlaMatrices = value;

				if (this.IsLoading)
				{
					this.LoadSpan.AllSlaMatrices.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.AllSlaMatrices.State == LoadSpanState.Unloaded || this.allSlaMatrices != newSlaMatrices)
				{
					this.LoadSpan.AllSlaMatrices.SetState(LoadSpanState.Dirty);
				}

				this.allSlaMatrices = newSlaMatrices;

				if (this.allSlaMatrices != null)
				{
					if (this.allSlaMatrices.LoadSpan != this.LoadSpan.AllSlaMatrices)
					{
						this.LoadSpan.AllSlaMatrices.Merge(this.allSlaMatrices.LoadSpan);
						this.allSlaMatrices.LoadSpan = this.LoadSpan.AllSlaMatrices;
					}
					this.allSlaMatrices.IsListItemsReadOnly = true;
					if (this.IsReadOnly)
					{
						this.allSlaMatrices.IsReadOnly = true;
					}
				}
			}
		}

		public Schedule Schedule
		{
			get
			{
				// Lazy-loaded like the collections, but the placeholder Schedule is not made
				// read-only, and the setter below never applies read-only either.
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.Schedule.State == LoadSpanState.Unloaded)
				{
					if (!this.LoadSpan.Schedule.Load)
					{
						this.LogLazyLoad();
						this.LoadSpan.Schedule.Load = true;
					}
					Fenvolia.cSupport.Services.IncidentService.Fill(this);
				}

				if (this.schedule == null)
				{
				    this.schedule = new Schedule();
					this.LoadSpan.Schedule.Merge(this.schedule.LoadSpan);
					this.schedule.SetLoadSpan(this.LoadSpan.Schedule);
				}
				return this.schedule;
			}
			// Shares its span by calling SetLoadSpan, which is the entity-style call, rather than
			// assigning LoadSpan as the collection setters do.
			set
			{
				this.VerifyIsEditable();

				Schedule newSchedule = value;

				if (this.IsLoading)
				{
					this.LoadSpan.Schedule.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.Schedule.State == LoadSpanState.Unloaded || this.schedule != newSchedule)
				{
					this.LoadSpan.Schedule.SetState(LoadSpanState.Dirty);
				}

				this.schedule = newSchedule;

				if (this.schedule != null)
				{
					if (this.schedule.LoadSpan != this.LoadSpan.Schedule)
					{
						this.LoadSpan.Schedule.Merge(this.schedule.LoadSpan);
						this.schedule.SetLoadSpan(this.LoadSpan.Schedule);
					}
				}
			}
		}

		/// <summary>
		/// Plain virtual state with no load span tracking and no change detection.
		/// </summary>
		public virtual EscalationEvents EscalationEvent
		{
			get
			{
				return escalationEvent;
			}
			set
			{
				escalationEvent = value;
			}
		}
		/// <summary>
		/// Plain virtual string with no tracking; the field starts as an empty string.
		/// </summary>
		public virtual string ChangeMessage
		{
			get
			{
				return this.changeMessage;
			}
			set
			{
				this.changeMessage = value;
			}
		}

		/// <summary>
		/// True whenever CurrentApprovalWorkflowGuid holds any value other than Guid.Empty; a new
		/// Guid() reads as not pending.
		/// </summary>
		public virtual bool IsPendingApproval
		{
			get
			{
				return this.CurrentApprovalWorkflowGuid != Guid.Empty;
			}
		}

		#endregion

		#region Associated Objects

		[Fenvolia.cSupport.Services.Auditable("Assets", true, false, false, true, 11)]
		public AssetCollection Assets
		{
			get
			{
				// Same lazy path as the other collections, through the Assets node.
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.Assets.State == LoadSpanState.Unloaded)
				{
					if (!this.LoadSpan.Assets.Load)
					{
						this.LogLazyLoad();
						this.LoadSpan.Assets.Load = true;
					}
					Fenvolia.cSupport.Services.IncidentService.Fill(this);
				}

				if (this.assets == null)
				{
					this.assets = new AssetCollection();
					this.LoadSpan.Assets.Merge(this.assets.LoadSpan);
					this.assets.LoadSpan = this.LoadSpan.Assets;
					this.assets.IsListItemsReadOnly = true;
					if (this.IsReadOnly)
					{
						this.assets.IsReadOnly = true;
					}
				}
				return this.assets;
			}
			set
			{
				// Rejects edits on a read-only incident; otherwise assigning a different instance
				// outside a load marks the Assets node Dirty.
				this.VerifyIsEditable();

				AssetCollection newAssets = value;

				if (this.IsLoading)
				{
					this.LoadSpan.Assets.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.Assets.State == LoadSpanState.Unloaded 
					|| this.assets != newAssets)
				{
					this.LoadSpan.Assets.SetState(LoadSpanState.Dirty);
				}

				this.assets = newAssets;

				if (this.assets != null)
				{
					if (this.assets.LoadSpan != this.LoadSpan.Assets)
					{
						this.LoadSpan.Assets.Merge(this.assets.LoadSpan);
						this.assets.LoadSpan = this.LoadSpan.Assets;
					}
					this.assets.IsListItemsReadOnly = true;
					if (this.IsReadOnly)
					{
						this.assets.IsReadOnly = true;
					}
				}
			}
		}

		/// <summary>
		/// Plain string passed straight through to _assetsToReverse, with no span tracking.
		/// </summary>
		public string AssetsToReverse
		{
			get
			{
				return this._assetsToReverse;
			}
			set
			{
				this._assetsToReverse = value;
			}
		}

		private string _assetsToReverse = string.Empty;

		[Fenvolia.cSupport.Services.Auditable("Service Contract", false, false, 15)]
		public ServiceContract ServiceContractAudit
		{
			// Builds a new, detached ServiceContract whose only field set is Name, for auditing.
			// An existing contract yields its own name; a new (unsaved) contract yields "Courtesy"
			// when IsCourtesyTicket is set and "None" otherwise. The branches cover every
			// combination, so the name is never left empty through the fallbacks.
			get
			{
				string contractName = string.Empty;
				if (!this.ServiceContract.IsNew)
				{
					contractName = this.ServiceContract.Name;
				}
				else if (this.ServiceContract.IsNew && this.IsCourtesyTicket)
				{
					contractName = "Courtesy";
				}
				else if (this.ServiceContract.IsNew && !this.IsCourtesyTicket)
				{
					contractName = "None";
				}

				ServiceContract auditContract = new ServiceContract();
				auditContract.Name = contractName;
				return auditContract;
			}
		}

		[Fenvolia.cSupport.Services.Auditable("Associated Problem", true, false, false, true, 20)]
		public ProblemCollection RelatedProblem
		{
			get
			{
				// Lazy-loaded through the RelatedProblem node in the same way as the other
				// collections.
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.RelatedProblem.State == LoadSpanState.Unloaded)
				{
					if (!this.LoadSpan.RelatedProblem.Load)
					{
						this.LogLazyLoad();
						this.LoadSpan.RelatedProblem.Load = true;
					}
					Fenvolia.cSupport.Services.IncidentService.Fill(this);
				}

				if (this.relatedProblem == null)
				{
					this.relatedProblem = new ProblemCollection();
					this.LoadSpan.RelatedProblem.Merge(this.relatedProblem.LoadSpan);
					this.relatedProblem.LoadSpan = this.LoadSpan.RelatedProblem;
					this.relatedProblem.IsListItemsReadOnly = true;
					if (this.IsReadOnly)
					{
						this.relatedProblem.IsReadOnly = true;
					}
				}
				return this.relatedProblem;
			}
			set
			{
				// Same editability check and Loaded/Dirty rule as the other collection setters.
				this.VerifyIsEditable();

				ProblemCollection newRelatedProblem = value;

				if (this.IsLoading)
				{
					this.LoadSpan.RelatedProblem.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.RelatedProblem.State == LoadSpanState.Unloaded 
					|| this.relatedProblem != newRelatedProblem)
				{
					this.LoadSpan.RelatedProblem.SetState(LoadSpanState.Dirty);
				}

				this.relatedProblem = newRelatedProblem;

				if (this.relatedProblem != null)
				{
					if (this.relatedProblem.LoadSpan != this.LoadSpan.RelatedProblem)
					{
						this.LoadSpan.RelatedProblem.Merge(this.relatedProblem.LoadSpan);
						this.relatedProblem.LoadSpan = this.LoadSpan.RelatedProblem;
					}
					this.relatedProblem.IsListItemsReadOnly = true;
					if (this.IsReadOnly)
					{
						this.relatedProblem.IsReadOnly = true;
					}
				}
			}
		}

		[Fenvolia.cSupport.Services.Auditable("Associated Changes", true, false, false, true, 18)]
		public ChangeCollection AssociatedChanges
		{
			get
			{
				// Lazy-loaded through its own AssociatedChanges node.
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.AssociatedChanges.State == LoadSpanState.Unloaded)
				{
					if (!this.LoadSpan.AssociatedChanges.Load)
					{
						this.LogLazyLoad();
						this.LoadSpan.AssociatedChanges.Load = true;
					}
					Fenvolia.cSupport.Services.IncidentService.Fill(this);
				}

				if (this.associatedChanges == null)
				{
					this.associatedChanges = new ChangeCollection();
					this.LoadSpan.AssociatedChanges.Merge(this.associatedChanges.LoadSpan);
					this.associatedChanges.LoadSpan = this.LoadSpan.AssociatedChanges;
					this.associatedChanges.IsListItemsReadOnly = true;
					if (this.IsReadOnly)
					{
						this.associatedChanges.IsReadOnly = true;
					}
				}
				return this.associatedChanges;
			}
			set
			{
				// Assigning a different change collection outside a load marks the node Dirty;
				// reassigning the same instance to a Loaded node leaves it unchanged.
				this.VerifyIsEditable();

				ChangeCollection newAssociatedChanges = value;

				if (this.IsLoading)
				{
					this.LoadSpan.AssociatedChanges.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.AssociatedChanges.State == LoadSpanState.Unloaded 
					|| this.associatedChanges != newAssociatedChanges)
				{
					this.LoadSpan.AssociatedChanges.SetState(LoadSpanState.Dirty);
				}

				this.associatedChanges = newAssociatedChanges;

				if (this.associatedChanges != null)
				{
					if (this.associatedChanges.LoadSpan != this.LoadSpan.AssociatedChanges)
					{
						this.LoadSpan.AssociatedChanges.Merge(this.associatedChanges.LoadSpan);
						this.associatedChanges.LoadSpan = this.LoadSpan.AssociatedChanges;
					}
					this.associatedChanges.IsListItemsReadOnly = true;
					if (this.IsReadOnly)
					{
						this.associatedChanges.IsReadOnly = true;
					}
				}
			}
		}

		[Fenvolia.cSupport.Services.Auditable("Associated Purchases", true, false, false, true, 19)]
		public PurchaseCollection AssociatedPurchases
		{
			get
			{
				// Lazy-loaded through its own AssociatedPurchases node.
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.AssociatedPurchases.State == LoadSpanState.Unloaded)
				{
					if (!this.LoadSpan.AssociatedPurchases.Load)
					{
						this.LogLazyLoad();
						this.LoadSpan.AssociatedPurchases.Load = true;
					}
					Fenvolia.cSupport.Services.IncidentService.Fill(this);
				}

				if (this.associatedPurchases == null)
				{
					this.associatedPurchases = new PurchaseCollection();
					this.LoadSpan.AssociatedPurchases.Merge(this.associatedPurchases.LoadSpan);
					this.associatedPurchases.LoadSpan = this.LoadSpan.AssociatedPurchases;
					this.associatedPurchases.IsListItemsReadOnly = true;
					if (this.IsReadOnly)
					{
						this.associatedPurchases.IsReadOnly = true;
					}
				}
				return this.associatedPurchases;
			}
			set
			{
				// Follows the shared setter pattern, adopting the node into the assigned purchase
				// collection.
				this.VerifyIsEditable();

				PurchaseCollection newAssociatedPurchases = value;

				if (this.IsLoading)
				{
					this.LoadSpan.AssociatedPurchases.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.AssociatedPurchases.State == LoadSpanState.Unloaded 
					|| this.associatedPurchases != newAssociatedPurchases)
				{
					this.LoadSpan.AssociatedPurchases.SetState(LoadSpanState.Dirty);
				}

				this.associatedPurchases = newAssociatedPurchases;

				if (this.associatedPurchases != null)
				{
					if (this.associatedPurchases.LoadSpan != this.LoadSpan.AssociatedPurchases)
					{
						this.LoadSpan.AssociatedPurchases.Merge(this.associatedPurchases.LoadSpan);
						this.associatedPurchases.LoadSpan = this.LoadSpan.AssociatedPurchases;
					}
					this.associatedPurchases.IsListItemsReadOnly = true;
					if (this.IsReadOnly)
					{
						this.associatedPurchases.IsReadOnly = true;
					}
				}
			}
		}

		/// <summary>
		/// Not marked Auditable, but loaded and tracked exactly like the audited collections.
		/// </summary>
		public IncidentAttachmentCollection Attachments
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.Attachments.State == LoadSpanState.Unloaded)
				{
					if (!this.LoadSpan.Attachments.Load)
					{
						this.LogLazyLoad();
						this.LoadSpan.Attachments.Load = true;
					}
					Fenvolia.cSupport.Services.IncidentService.Fill(this);
				}

				if (this.attachments == null)
				{
					this.attachments = new IncidentAttachmentCollection();
					this.LoadSpan.Attachments.Merge(this.attachments.LoadSpan);
					this.attachments.LoadSpan = this.LoadSpan.Attachments;
					this.attachments.IsListItemsReadOnly = true;
					if (this.IsReadOnly)
					{
						this.attachments.IsReadOnly = true;
					}
				}
				return this.attachments;
			}
			set
			{
				this.VerifyIsEditable();

				IncidentAttachmentCollection newAttachments = value;

				if (this.IsLoading)
				{
					this.LoadSpan.Attachments.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.Attachments.State == LoadSpanState.Unloaded 
					|| this.attachments != newAttachments)
				{
					this.LoadSpan.Attachments.SetState(LoadSpanState.Dirty);
				}

				this.attachments = newAttachments;

				if (this.attachments != null)
				{
					if (this.attachments.LoadSpan != this.LoadSpan.Attachments)
					{
						this.LoadSpan.Attachments.Merge(this.attachments.LoadSpan);
						this.attachments.LoadSpan = this.LoadSpan.Attachments;
					}
					this.attachments.IsListItemsReadOnly = true;
					if (this.IsReadOnly)
					{
						this.attachments.IsReadOnly = true;
					}
				}
			}
		}

		/// <summary>
		/// Backing field for CustomFields. The API conversion operator may leave it null, and the
		/// getter later substitutes an empty collection.
		/// </summary>
		private CustomFieldValueCollection _customFields;

		[Fenvolia.cSupport.Services.Auditable("Custom Fields", false, false, false, true, 13)]
		public CustomFieldValueCollection CustomFields
		{
			get
			{
				// Same lazy path as the other collections, through the CustomFields node.
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.CustomFields.State == LoadSpanState.Unloaded)
				{
					if (!this.LoadSpan.CustomFields.Load)
					{
						this.LogLazyLoad();
						this.LoadSpan.CustomFields.Load = true;
					}
					Fenvolia.cSupport.Services.IncidentService.Fill(this);
				}

				if (this._customFields == null)
				{
					this._customFields = new CustomFieldValueCollection();
					this.LoadSpan.CustomFields.Merge(this._customFields.LoadSpan);
					this._customFields.LoadSpan = this.LoadSpan.CustomFields;
					this._customFields.IsListItemsReadOnly = true;
					if (this.IsReadOnly)
					{
						this._customFields.IsReadOnly = true;
					}
				}
				return this._customFields;
			}
			set
			{
				// Reached by the API conversion operator too, so that conversion depends on the
				// new incident being editable.
				this.VerifyIsEditable();

				CustomFieldValueCollection newCustomFields = value;

				if (this.IsLoading)
				{
					this.LoadSpan.CustomFields.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.CustomFields.State == LoadSpanState.Unloaded 
					|| this._customFields != newCustomFields)
				{
					this.LoadSpan.CustomFields.SetState(LoadSpanState.Dirty);
				}

				this._customFields = newCustomFields;

				if (this._customFields != null)
				{
					if (this._customFields.LoadSpan != this.LoadSpan.CustomFields)
					{
						this.LoadSpan.CustomFields.Merge(this._customFields.LoadSpan);
						this._customFields.LoadSpan = this.LoadSpan.CustomFields;
					}
					this._customFields.IsListItemsReadOnly = true;
					if (this.IsReadOnly)
					{
						this._customFields.IsReadOnly = true;
					}
				}
			}
		}

		public IncidentWorkflowGroupCollection IncidentWorkflowGroups
		{
			get
			{
				// Lazy-loaded through its own IncidentWorkflowGroups node.
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.IncidentWorkflowGroups.State == LoadSpanState.Unloaded)
				{
					if (!this.LoadSpan.IncidentWorkflowGroups.Load)
					{
						this.LogLazyLoad();
						this.LoadSpan.IncidentWorkflowGroups.Load = true;
					}
					Fenvolia.cSupport.Services.IncidentService.Fill(this);
				}

				if (this.incidentWorkflowGroups == null)
				{
					this.incidentWorkflowGroups = new IncidentWorkflowGroupCollection();
					this.LoadSpan.IncidentWorkflowGroups.Merge(this.incidentWorkflowGroups.LoadSpan);
					this.incidentWorkflowGroups.LoadSpan = this.LoadSpan.IncidentWorkflowGroups;
					this.incidentWorkflowGroups.IsListItemsReadOnly = true;
					if (this.IsReadOnly)
					{
						this.incidentWorkflowGroups.IsReadOnly = true;
					}
				}
				return this.incidentWorkflowGroups;
			}
			set
			{
				// Rejects edits on a read-only incident and then applies the usual Loaded/Dirty
				// rule.
				this.VerifyIsEditable();

				IncidentWorkflowGroupCollection newIncidentWorkflowGroups = value;

				if (this.IsLoading)
				{
					this.LoadSpan.IncidentWorkflowGroups.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.IncidentWorkflowGroups.State == LoadSpanState.Unloaded 
					|| this.incidentWorkflowGroups != newIncidentWorkflowGroups)
				{
					this.LoadSpan.IncidentWorkflowGroups.SetState(LoadSpanState.Dirty);
				}

				this.incidentWorkflowGroups = newIncidentWorkflowGroups;

				if (this.incidentWorkflowGroups != null)
				{
					if (this.incidentWorkflowGroups.LoadSpan != this.LoadSpan.IncidentWorkflowGroups)
					{
						this.LoadSpan.IncidentWorkflowGroups.Merge(this.incidentWorkflowGroups.LoadSpan);
						this.incidentWorkflowGroups.LoadSpan = this.LoadSpan.IncidentWorkflowGroups;
					}
					this.incidentWorkflowGroups.IsListItemsReadOnly = true;
					if (this.IsReadOnly)
					{
						this.incidentWorkflowGroups.IsReadOnly = true;
					}
				}
			}
		}

		/// <summary>
		/// Header and Footer are plain strings with no span tracking, and they start as null.
		/// </summary>
		private string _header;
		private string _footer;

		public string Header
		{
			get
			{
				return this._header;
			}
			set
			{
				this._header = value;
			}
		}

		public string Footer
		{
			get
			{
				return this._footer;
			}
			set
			{
				this._footer = value;
			}
		}

		[Fenvolia.cSupport.Services.Auditable("Associated Configuration Items", false, false, false, true, 25)]
		public ConfigurationItemCollection AssociatedConfigurationItems
		{
			get
			{
				// Same lazy path as the other collections. The placeholder code reads LoadSpan
				// without this., which refers to the same property.
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.AssociatedConfigurationItems.State == LoadSpanState.Unloaded)
				{
					if (!this.LoadSpan.AssociatedConfigurationItems.Load)
					{
						this.LogLazyLoad();
						this.LoadSpan.AssociatedConfigurationItems.Load = true;
					}
					Fenvolia.cSupport.Services.IncidentService.Fill(this);
				}

				if (this.associatedConfigurationItems == null)
				{
					this.associatedConfigurationItems = new ConfigurationItemCollection();
					LoadSpan.AssociatedConfigurationItems.Merge(this.associatedConfigurationItems.LoadSpan);
					this.associatedConfigurationItems.LoadSpan = LoadSpan.AssociatedConfigurationItems;
					this.associatedConfigurationItems.IsListItemsReadOnly = true;
					if (this.IsReadOnly)
					{
						this.associatedConfigurationItems.IsReadOnly = true;
					}
				}
				return this.associatedConfigurationItems;
			}
			set
			{
				// Follows the shared setter pattern for the AssociatedConfigurationItems node.
				this.VerifyIsEditable();

				ConfigurationItemCollection newAssociatedConfigurationItems = value;

				if (this.IsLoading)
				{
					this.LoadSpan.AssociatedConfigurationItems.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.AssociatedConfigurationItems.State == LoadSpanState.Unloaded 
					|| this.associatedConfigurationItems != newAssociatedConfigurationItems)
				{
					this.LoadSpan.AssociatedConfigurationItems.SetState(LoadSpanState.Dirty);
				}

				this.associatedConfigurationItems = newAssociatedConfigurationItems;

				if (this.associatedConfigurationItems != null)
				{
					if (this.associatedConfigurationItems.LoadSpan != this.LoadSpan.AssociatedConfigurationItems)
					{
						this.LoadSpan.AssociatedConfigurationItems.Merge(this.associatedConfigurationItems.LoadSpan);
						this.associatedConfigurationItems.LoadSpan = this.LoadSpan.AssociatedConfigurationItems;
					}
					this.associatedConfigurationItems.IsListItemsReadOnly = true;
					if (this.IsReadOnly)
					{
						this.associatedConfigurationItems.IsReadOnly = true;
					}
				}
			}
		}

		public PriorityTimelineEventCollection PriorityTimelineEvents
		{
			get
			{
				// Each timeline collection has its own node, so reading one does not mark the
				// others for Fill.
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.PriorityTimelineEvents.State == LoadSpanState.Unloaded)
				{
					if (!this.LoadSpan.PriorityTimelineEvents.Load)
					{
						this.LogLazyLoad();
						this.LoadSpan.PriorityTimelineEvents.Load = true;
					}
					Fenvolia.cSupport.Services.IncidentService.Fill(this);
				}

				if (this.priorityTimelineEvents == null)
				{
					this.priorityTimelineEvents = new PriorityTimelineEventCollection();
					this.LoadSpan.PriorityTimelineEvents.Merge(this.priorityTimelineEvents.LoadSpan);
					this.priorityTimelineEvents.LoadSpan = this.LoadSpan.PriorityTimelineEvents;
					this.priorityTimelineEvents.IsListItemsReadOnly = true;
					if (this.IsReadOnly)
					{
						this.priorityTimelineEvents.IsReadOnly = true;
					}
				}
				return this.priorityTimelineEvents;
			}
			set
			{
				// Same tracking as the other collection setters; the timeline collections are
				// publicly replaceable.
				this.VerifyIsEditable();

				PriorityTimelineEventCollection newPriorityTimelineEvents = value;

				if (this.IsLoading)
				{
					this.LoadSpan.PriorityTimelineEvents.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.PriorityTimelineEvents.State == LoadSpanState.Unloaded 
					|| this.priorityTimelineEvents != newPriorityTimelineEvents)
				{
					this.LoadSpan.PriorityTimelineEvents.SetState(LoadSpanState.Dirty);
				}

				this.priorityTimelineEvents = newPriorityTimelineEvents;

				if (this.priorityTimelineEvents != null)
				{
					if (this.priorityTimelineEvents.LoadSpan != this.LoadSpan.PriorityTimelineEvents)
					{
						this.LoadSpan.PriorityTimelineEvents.Merge(this.priorityTimelineEvents.LoadSpan);
						this.priorityTimelineEvents.LoadSpan = this.LoadSpan.PriorityTimelineEvents;
					}
					this.priorityTimelineEvents.IsListItemsReadOnly = true;
					if (this.IsReadOnly)
					{
						this.priorityTimelineEvents.IsReadOnly = true;
					}
				}
			}
		}

		public CategoryTimelineEventCollection CategoryTimelineEvents
		{
			get
			{
				// Lazy-loaded through the CategoryTimelineEvents node.
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.CategoryTimelineEvents.State == LoadSpanState.Unloaded)
				{
					if (!this.LoadSpan.CategoryTimelineEvents.Load)
					{
						this.LogLazyLoad();
						this.LoadSpan.CategoryTimelineEvents.Load = true;
					}
					Fenvolia.cSupport.Services.IncidentService.Fill(this);
				}

				if (this.categoryTimelineEvents == null)
				{
					this.categoryTimelineEvents = new CategoryTimelineEventCollection();
					this.LoadSpan.CategoryTimelineEvents.Merge(this.categoryTimelineEvents.LoadSpan);
					this.categoryTimelineEvents.LoadSpan = this.LoadSpan.CategoryTimelineEvents;
					this.categoryTimelineEvents.IsListItemsReadOnly = true;
					if (this.IsReadOnly)
					{
						this.categoryTimelineEvents.IsReadOnly = true;
					}
				}
				return this.categoryTimelineEvents;
			}
			set
			{
				// Marks the CategoryTimelineEvents node Loaded during a load and Dirty on any
				// other change of instance.
				this.VerifyIsEditable();

				CategoryTimelineEventCollection newCategoryTimelineEvents = value;

				if (this.IsLoading)
				{
					this.LoadSpan.CategoryTimelineEvents.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.CategoryTimelineEvents.State == LoadSpanState.Unloaded 
					|| this.categoryTimelineEvents != newCategoryTimelineEvents)
				{
					this.LoadSpan.CategoryTimelineEvents.SetState(LoadSpanState.Dirty);
				}

				this.categoryTimelineEvents = newCategoryTimelineEvents;

				if (this.categoryTimelineEvents != null)
				{
					if (this.categoryTimelineEvents.LoadSpan != this.LoadSpan.CategoryTimelineEvents)
					{
						this.LoadSpan.CategoryTimelineEvents.Merge(this.categoryTimelineEvents.LoadSpan);
						this.categoryTimelineEvents.LoadSpan = this.LoadSpan.CategoryTimelineEvents;
					}
					this.categoryTimelineEvents.IsListItemsReadOnly = true;
					if (this.IsReadOnly)
					{
						this.categoryTimelineEvents.IsReadOnly = true;
					}
				}
			}
		}

		public StatusTimelineEventCollection StatusTimelineEvents
		{
			get
			{
				// Lazy-loaded through the StatusTimelineEvents node.
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.StatusTimelineEvents.State == LoadSpanState.Unloaded)
				{
					if (!this.LoadSpan.StatusTimelineEvents.Load)
					{
						this.LogLazyLoad();
						this.LoadSpan.StatusTimelineEvents.Load = true;
					}
					Fenvolia.cSupport.Services.IncidentService.Fill(this);
				}

				if (this.statusTimelineEvents == null)
				{
					this.statusTimelineEvents = new StatusTimelineEventCollection();
					this.LoadSpan.StatusTimelineEvents.Merge(this.statusTimelineEvents.LoadSpan);
					this.statusTimelineEvents.LoadSpan = this.LoadSpan.StatusTimelineEvents;
					this.statusTimelineEvents.IsListItemsReadOnly = true;
					if (this.IsReadOnly)
					{
						this.statusTimelineEvents.IsReadOnly = true;
					}
				}
				return this.statusTimelineEvents;
			}
			set
			{
				// Follows the shared setter pattern for status timeline events.
				this.VerifyIsEditable();

				StatusTimelineEventCollection newStatusTimelineEvents = value;

				if (this.IsLoading)
				{
					this.LoadSpan.StatusTimelineEvents.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.StatusTimelineEvents.State == LoadSpanState.Unloaded 
					|| this.statusTimelineEvents != newStatusTimelineEvents)
				{
					this.LoadSpan.StatusTimelineEvents.SetState(LoadSpanState.Dirty);
				}

				this.statusTimelineEvents = newStatusTimelineEvents;

				if (this.statusTimelineEvents != null)
				{
					if (this.statusTimelineEvents.LoadSpan != this.LoadSpan.StatusTimelineEvents)
					{
						this.LoadSpan.StatusTimelineEvents.Merge(this.statusTimelineEvents.LoadSpan);
						this.statusTimelineEvents.LoadSpan = this.LoadSpan.StatusTimelineEvents;
					}
					this.statusTimelineEvents.IsListItemsReadOnly = true;
					if (this.IsReadOnly)
					{
						this.statusTimelineEvents.IsReadOnly = true;
					}
				}
			}
		}

		public AssigneeTimelineEventCollection AssigneeTimelineEvents
		{
			get
			{
				// Lazy-loaded through the AssigneeTimelineEvents node.
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.AssigneeTimelineEvents.State == LoadSpanState.Unloaded)
				{
					if (!this.LoadSpan.AssigneeTimelineEvents.Load)
					{
						this.LogLazyLoad();
						this.LoadSpan.AssigneeTimelineEvents.Load = true;
					}
					Fenvolia.cSupport.Services.IncidentService.Fill(this);
				}

				if (this.assigneeTimelineEvents == null)
				{
					this.assigneeTimelineEvents = new AssigneeTimelineEventCollection();
					this.LoadSpan.AssigneeTimelineEvents.Merge(this.assigneeTimelineEvents.LoadSpan);
					this.assigneeTimelineEvents.LoadSpan = this.LoadSpan.AssigneeTimelineEvents;
					this.assigneeTimelineEvents.IsListItemsReadOnly = true;
					if (this.IsReadOnly)
					{
						this.assigneeTimelineEvents.IsReadOnly = true;
					}
				}
				return this.assigneeTimelineEvents;
			}
			set
			{
				// Follows the shared setter pattern for assignee timeline events.
				this.VerifyIsEditable();

				AssigneeTimelineEventCollection newAssigneeTimelineEvents = value;

				if (this.IsLoading)
				{
					this.LoadSpan.AssigneeTimelineEvents.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.AssigneeTimelineEvents.State == LoadSpanState.Unloaded 
					|| this.assigneeTimelineEvents != newAssigneeTimelineEvents)
				{
					this.LoadSpan.AssigneeTimelineEvents.SetState(LoadSpanState.Dirty);
				}

				this.assigneeTimelineEvents = newAssigneeTimelineEvents;

				if (this.assigneeTimelineEvents != null)
				{
					if (this.assigneeTimelineEvents.LoadSpan != this.LoadSpan.AssigneeTimelineEvents)
					{
						this.LoadSpan.AssigneeTimelineEvents.Merge(this.assigneeTimelineEvents.LoadSpan);
						this.assigneeTimelineEvents.LoadSpan = this.LoadSpan.AssigneeTimelineEvents;
					}
					this.assigneeTimelineEvents.IsListItemsReadOnly = true;
					if (this.IsReadOnly)
					{
						this.assigneeTimelineEvents.IsReadOnly = true;
					}
				}
			}
		}

		#endregion Associated Objects

		#endregion

		/// <summary>
		/// This Property exposes the IWorkItem interface from the IncidentBase class to help with IWorkItem polymorphishm
		/// </summary>
		Fenvolia.cSupport.Entities.Collections.IncidentCollection IWorkItem.AssociatedIncidents
		{
			// Returns the eagerly created collection directly, with no lazy load, so it stays
			// empty unless something adds to it.
			get
			{
				return this.associatedIncidents;
			}
		}

		public string StatusLabel
		{
			get
			{
				// Reads Label straight from Status, so it follows whatever the base Status getter
				// returns.
				return this.Status.Label;
			}
		}

		#region IWorkItem Members

		public string EntityName
		{
			get
			{
				// Constant name used through IWorkItem, independent of the incident's data.
				return "Incident";
			}
		}

		public EntityTypes EntityType
		{
			get
			{
				return EntityTypes.Incident;
			}
		}

		public string DataKey
		{
			get
			{
				// Formats the identifier, the enum name and two fixed zeros; for example, an
				// incident with Identifier 42 yields "42:Incident:0:0", since string.Format writes
				// an enum by its member name.
				return string.Format("{0}:{1}:{2}:{3}", this.Identifier, EntityTypes.Incident, 0, 0);
			}
		}

		/// <summary>
		/// Numeric value of the Priority enum, read through the property, so any Priority override
		/// applies.
		/// </summary>
		public int PriorityInt { get { return (int)this.Priority; } }

		/// <summary>
		/// Always empty for incidents.
		/// </summary>
		public string Info { get { return string.Empty; } }

		public IStatus IStatus
		{
			get
			{
				// Exposes Status through the IStatus interface without conversion.
				return Status;
			}
		}

		/// <summary>
		/// Runs the base read-only logic first, then pushes the flag into the parent and the
		/// effective SLA and sets IsReadOnly on the collections listed here. Only fields already
		/// created are touched; collections created later pick up read-only in their getters, which
		/// check IsReadOnly.
		/// </summary>
		internal override void SetReadOnly()
		{
			base.SetReadOnly();

			if (this.parent != null)
			{
				this.parent.SetReadOnly();
			}
			if (this.effectiveSla != null)
			{
				this.effectiveSla.SetReadOnly();
			}
			if (this.otherCustomersToNotify != null)
			{
				this.otherCustomersToNotify.IsReadOnly = true;
			}
			if (this.otherRepsToNotify != null)
			{
				this.otherRepsToNotify.IsReadOnly = true;
			}
			if (this.allSlaMatrices != null)
			{
				this.allSlaMatrices.IsReadOnly = true;
			}
			if (this.relatedProblem != null)
			{
				this.relatedProblem.IsReadOnly = true;
			}
			if (this.associatedChanges != null)
			{
				this.associatedChanges.IsReadOnly = true;
			}
			if (this.associatedPurchases != null)
			{
				this.associatedPurchases.IsReadOnly = true;
			}
			if (this._customFields != null)
			{
				this._customFields.IsReadOnly = true;
			}
			if (this.associatedConfigurationItems != null)
			{
				this.associatedConfigurationItems.IsReadOnly = true;
			}
			if (this.priorityTimelineEvents != null)
			{
				this.priorityTimelineEvents.IsReadOnly = true;
			}
			if (this.categoryTimelineEvents != null)
			{
				this.categoryTimelineEvents.IsReadOnly = true;
			}
			if (this.statusTimelineEvents != null)
			{
				this.statusTimelineEvents.IsReadOnly = true;
			}
			if (this.assigneeTimelineEvents != null)
			{
				this.assigneeTimelineEvents.IsReadOnly = true;
			}
		}

		public override string ToString()
		{
			// Flags the Number node for loading before reading Number, so any load that read
			// triggers includes the number.
			this.LoadSpan.Number.Load = true;
			return this.Number;
		}

		#endregion

		#region Macro Methods

		public string Description
		{
			get
			{
				// The SysConfig switch picks the text: IssueDescription when short descriptions
				// are disabled, ShortDescription when they are enabled.
				if (!SysConfig.Incident.Features.ShortDescriptionEnabled)
				{
					return IssueDescription;
				}

				return ShortDescription;
			}
		}

		public string DescriptionSortExpression
		{
			get
			{
				// Returns the property name that matches the Description getter's choice. The two
				// must follow the same switch, or sorting and display would use different fields.
				if (!SysConfig.Incident.Features.ShortDescriptionEnabled)
				{
					return "IssueDescription";
				}

				return "ShortDescription";
			}
		}

		public string HtmlLink
		{
			get
			{
				// Builds the link through IncidentService.GetIncidentLink each time it is read;
				// nothing is cached here.
				return Fenvolia.cSupport.Services.IncidentService.GetIncidentLink(this);
			}
		}

		#endregion
	}
}
