/*
 * Models a change record on top of the generated ChangeBase. It adds related collections that load
 * on first access, a cached effective service level agreement, calendar and work-item views, and
 * conversions from web-service and API change objects. Each collection property, CustomFields and
 * Schedule follow one pattern: the getter asks ChangeService.Fill to populate the entity while its
 * load-span section is NotLoaded, and the setter records the section as Loaded or Dirty and then
 * binds the value to that section. Setting Customer, Company, Category or Template raises
 * UpdateEffectiveSla, which the EffectiveSla getter consumes by recomputing. IsLoading, IsNew,
 * IsReadOnly and LoadSpan come from the base and steer all of these paths.
 */
using System;
using Fenvolia.cSupport.Api.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Workflow;
using Fenvolia.cSupport.WebServices.Entities;
using WsEntities = Fenvolia.cSupport.WebServices.Entities;
namespace Fenvolia.cSupport.Entities
{
	/// <summary>
	/// Extends ChangeBase with lazily filled associations and derived values. The base supplies the
	/// scalar fields, LoadSpan, and the IsLoading, IsNew and IsReadOnly flags that the accessors
	/// below consult before touching storage or state.
	/// </summary>
	public class Change : Generated.ChangeBase, IOthersToNotifyContainer, ICorrespondenceContainer, IAssetContainer, IAttachmentContainer, IEscalationContainer, IWorkItem, IConfigurationItemContainer, ICustomFieldContainer
	{
        /// <summary>
        /// Each collection field below is paired with a LoadSpan section of the same name, and the
        /// accessors keep the collection's LoadSpan pointing at that very section object so that
        /// state changes made through either side are seen by both. A null field means the
        /// collection has not been created yet; its getter then decides whether to fill from
        /// storage or hand out an empty placeholder.
        /// </summary>
        protected ChangeAttachmentCollection attachments;
		protected AssetCollection assets;
		protected CustomerCollection otherCustomersToNotify;
		protected SupportRepresentativeCollection otherRepsToNotify;
		protected IncidentCollection associatedIncidents;
		protected PurchaseCollection associatedPurchases;
		protected ChangeCollection associatedChanges;
        /// <summary>
        /// Raised by the Customer, Company, Category and Template setters when a value changes
        /// outside loading, consumed by the EffectiveSla getter, and reset only by SetEffectiveSla.
        /// While it stays true every read of EffectiveSla recomputes, so it must be cleared by
        /// SetEffectiveSla rather than left set.
        /// </summary>
        internal bool UpdateEffectiveSla = false;
		/// <summary>
		/// Cached result of the last SLA computation, or an empty read-only placeholder when the
		/// computation produced null.
		/// </summary>
		private ServiceLevelAgreement effectiveSla;
		protected ProblemCollection associatedProblems;
		protected ChangeWorkflowGroupCollection changeWorkflowGroups;
		/// <summary>
		/// Unlike the collections, the schedule is bound to its section through SetLoadSpan and
		/// locked through SetReadOnly rather than through assignable properties.
		/// </summary>
		private ChangeSchedule schedule;
		protected ConfigurationItemCollection associatedConfigurationItems;
		protected PriorityTimelineEventCollection priorityTimelineEvents;
		protected CategoryTimelineEventCollection categoryTimelineEvents;
		protected StatusTimelineEventCollection statusTimelineEvents;
		protected AssigneeTimelineEventCollection assigneeTimelineEvents;

        #region Constructors

        /// <summary>
        /// Passes identifier 0 to the base without supplying a load span, leaving the choice of
        /// span to ChangeBase.
        /// </summary>
        public Change() : base(0)
        {
        }

        /// <summary>
        /// Supplies a fresh ChangeLoadSpan built with false; callers that need particular sections
        /// marked for loading up front use the next overload instead.
        /// </summary>
        public Change(int identifier) : base(identifier, new ChangeLoadSpan(false))
        {
        }

        /// <summary>
        /// Lets the caller pass a prepared load span, so the sections requested are decided before
        /// any getter runs; the converters below rely on the single-argument form instead.
        /// </summary>
        public Change(int identifier, ChangeLoadSpan changeLoadSpan) : base(identifier, changeLoadSpan)
        {
        }

        #endregion

        #region Collections

        /// <summary>
        /// Shows the accessor pattern repeated by the other collection properties in this region;
        /// those differ only in field, collection type and load-span section, so a change to the
        /// pattern here has to be made in each of them too.
        /// </summary>
        public ChangeAttachmentCollection Attachments
        {
			get
			{
				// A fill starts only for an existing entity that is not currently loading and only
				// while the section is NotLoaded. New entities never reach storage through this
				// getter, and a read made while loading is already in progress does not start
				// another fill.
				if (!IsLoading && !this.IsNew && LoadSpan.Attachments.State == LoadSpans.LoadSpanState.NotLoaded)
				{if (!this.LoadSpan.Attachments.Load)
					{
						// Reaching here with Load false means the section was not requested when
						// the entity was set up, so the access is logged as a lazy load and the
						// flag is raised before ChangeService.Fill runs, marking this section as
						// wanted.
						LogLazyLoad();
						this.LoadSpan.Attachments.Load = true;
					}
					// Fill receives the whole entity rather than a single section; whatever it
					// leaves behind, the null check below ensures this getter never returns null.
					ChangeService.Fill(this);
				}

				// Covers new entities, sections that came back empty, and fills that produced
				// nothing. The empty collection's own span is merged into the entity's section
				// first and only then replaced by it; doing the two steps the other way round
				// would merge the section into itself and drop the collection's own settings.
				if (attachments == null)
				{
					attachments = new ChangeAttachmentCollection();
					LoadSpan.Attachments.Merge(attachments.LoadSpan);
					attachments.LoadSpan = LoadSpan.Attachments;
                    // IsListItemsReadOnly is set on every collection this property hands out,
                    // whether created here or passed to the setter.
                    attachments.IsListItemsReadOnly = true;

					// A placeholder created on a read-only entity inherits that state here,
					// because SetReadOnly only reaches collections that already existed when it
					// ran.
					if (IsReadOnly)
					{
						attachments.IsReadOnly = true;
					}
				}

				return this.attachments;
			}
			set
			{
				// VerifyIsEditable is called before the field or the section state is touched.
				VerifyIsEditable();
				ChangeAttachmentCollection value2 = value;

				// During loading the section becomes Loaded. Otherwise it turns Dirty when it was
				// never loaded or when a different instance is assigned, compared with !=.
				// Example: with the section Loaded and holding collection X, assigning X again
				// keeps it Loaded, assigning Y makes it Dirty, and assigning null to a
				// never-loaded section also makes it Dirty. Edits made inside the existing
				// collection are not detected by this check.
				if (IsLoading)
				{
					this.LoadSpan.Attachments.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if(LoadSpan.Attachments.State == LoadSpans.LoadSpanState.NotLoaded || attachments != value2)
				{
					this.LoadSpan.Attachments.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}

				attachments = value2;

				// Null is accepted and stored as is. After any assignment the section is no longer
				// NotLoaded, so the next getter call builds an empty placeholder without calling
				// Fill.
				if (attachments != null)
				{
					// A collection arriving with its own span has that span merged into the
					// entity's section before being rebound to it; one that already shares the
					// section skips the merge.
					if (attachments.LoadSpan != this.LoadSpan.Attachments)
					{
						this.LoadSpan.Attachments.Merge(attachments.LoadSpan);
						attachments.LoadSpan = this.LoadSpan.Attachments;
					}
                    attachments.IsListItemsReadOnly = true;

					if (IsReadOnly)
					{
						attachments.IsReadOnly = true;
					}
				}
			}
        }

        /// <summary>
        /// Same accessor pattern as Attachments, bound to the Assets section. Reading it on an
        /// existing change whose section is NotLoaded issues a fill, and that fill happens even
        /// when no other section was asked for.
        /// </summary>
        [Auditable("Assets", false, false, false, true, 14)]
		public AssetCollection Assets
        {
			get
			{
				if (!IsLoading && !this.IsNew && LoadSpan.Assets.State == LoadSpans.LoadSpanState.NotLoaded)
				{if (!this.LoadSpan.Assets.Load)
					{
						LogLazyLoad();
						this.LoadSpan.Assets.Load = true;
					}
					ChangeService.Fill(this);
				}

				if (assets == null)
				{
					assets = new AssetCollection();
					LoadSpan.Assets.Merge(assets.LoadSpan);
					assets.LoadSpan = LoadSpan.Assets;
                    assets.IsListItemsReadOnly = true;

					if (IsReadOnly)
					{
						assets.IsReadOnly = true;
					}
				}

				return this.assets;
			}
			set
			{
				VerifyIsEditable();
				AssetCollection value2 = value;

				if (IsLoading)
				{
					this.LoadSpan.Assets.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if(LoadSpan.Assets.State == LoadSpans.LoadSpanState.NotLoaded || assets != value2)
				{
					this.LoadSpan.Assets.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}

				assets = value2;

				if (assets != null)
				{
					if (assets.LoadSpan != this.LoadSpan.Assets)
					{
						this.LoadSpan.Assets.Merge(assets.LoadSpan);
						assets.LoadSpan = this.LoadSpan.Assets;
					}
                    assets.IsListItemsReadOnly = true;

					if (IsReadOnly)
					{
						assets.IsReadOnly = true;
					}
				}
			}
        }

        /// <summary>
        /// Same accessor pattern as Attachments, bound to the OtherCustomersToNotify section. Its
        /// audit label "Others to Notify" is also used by OtherRepsToNotify, though each keeps its
        /// own field and section.
        /// </summary>
        [Fenvolia.cSupport.Services.Auditable("Others to Notify", false, false, false, true, 12)]
        public CustomerCollection OtherCustomersToNotify
        {
			get
			{
				if (!IsLoading && !this.IsNew && LoadSpan.OtherCustomersToNotify.State == LoadSpans.LoadSpanState.NotLoaded)
				{if (!this.LoadSpan.OtherCustomersToNotify.Load)
					{
						LogLazyLoad();
						this.LoadSpan.OtherCustomersToNotify.Load = true;
					}
					ChangeService.Fill(this);
				}

				if (otherCustomersToNotify == null)
				{
					otherCustomersToNotify = new CustomerCollection();
					LoadSpan.OtherCustomersToNotify.Merge(otherCustomersToNotify.LoadSpan);
					otherCustomersToNotify.LoadSpan = LoadSpan.OtherCustomersToNotify;
                    otherCustomersToNotify.IsListItemsReadOnly = true;

					if (IsReadOnly)
					{
						otherCustomersToNotify.IsReadOnly = true;
					}
				}

				return this.otherCustomersToNotify;
			}
			set
			{
				VerifyIsEditable();
				CustomerCollection value2 = value;

				if (IsLoading)
				{
					this.LoadSpan.OtherCustomersToNotify.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if(LoadSpan.OtherCustomersToNotify.State == LoadSpans.LoadSpanState.NotLoaded || otherCustomersToNotify != value2)
				{
					this.LoadSpan.OtherCustomersToNotify.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}

				otherCustomersToNotify = value2;

				if (otherCustomersToNotify != null)
				{
					if (otherCustomersToNotify.LoadSpan != this.LoadSpan.OtherCustomersToNotify)
					{
						this.LoadSpan.OtherCustomersToNotify.Merge(otherCustomersToNotify.LoadSpan);
						otherCustomersToNotify.LoadSpan = this.LoadSpan.OtherCustomersToNotify;
					}
                    otherCustomersToNotify.IsListItemsReadOnly = true;

					if (IsReadOnly)
					{
						otherCustomersToNotify.IsReadOnly = true;
					}
				}
			}
        }

        /// <summary>
        /// Representative counterpart of OtherCustomersToNotify with the same accessor pattern,
        /// bound to the OtherRepsToNotify section; the two lists are loaded and marked dirty
        /// independently.
        /// </summary>
        [Fenvolia.cSupport.Services.Auditable("Others to Notify", false, false, false, true, 30)]
        public SupportRepresentativeCollection OtherRepsToNotify
        {
			get
			{
				if (!IsLoading && !this.IsNew && LoadSpan.OtherRepsToNotify.State == LoadSpans.LoadSpanState.NotLoaded)
				{if (!this.LoadSpan.OtherRepsToNotify.Load)
					{
						LogLazyLoad();
						this.LoadSpan.OtherRepsToNotify.Load = true;
					}
					ChangeService.Fill(this);
				}

				if (otherRepsToNotify == null)
				{
					otherRepsToNotify = new SupportRepresentativeCollection();
					LoadSpan.OtherRepsToNotify.Merge(otherRepsToNotify.LoadSpan);
					otherRepsToNotify.LoadSpan = LoadSpan.OtherRepsToNotify;
                    otherRepsToNotify.IsListItemsReadOnly = true;

					if (IsReadOnly)
					{
						otherRepsToNotify.IsReadOnly = true;
					}
				}

				return this.otherRepsToNotify;
			}
			set
			{
				VerifyIsEditable();
				SupportRepresentativeCollection value2 = value;

				if (IsLoading)
				{
					this.LoadSpan.OtherRepsToNotify.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if(LoadSpan.OtherRepsToNotify.State == LoadSpans.LoadSpanState.NotLoaded || otherRepsToNotify != value2)
				{
					this.LoadSpan.OtherRepsToNotify.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}

				otherRepsToNotify = value2;

				if (otherRepsToNotify != null)
				{
					if (otherRepsToNotify.LoadSpan != this.LoadSpan.OtherRepsToNotify)
					{
						this.LoadSpan.OtherRepsToNotify.Merge(otherRepsToNotify.LoadSpan);
						otherRepsToNotify.LoadSpan = this.LoadSpan.OtherRepsToNotify;
					}
                    otherRepsToNotify.IsListItemsReadOnly = true;

					if (IsReadOnly)
					{
						otherRepsToNotify.IsReadOnly = true;
					}
				}
			}
        }

        /// <summary>
        /// Same accessor pattern as Attachments, bound to the AssociatedIncidents section.
        /// </summary>
        [Fenvolia.cSupport.Services.Auditable("Associated Incidents", false, false, false, true, 13)]
        public IncidentCollection AssociatedIncidents
        {
			get
			{
				if (!IsLoading && !this.IsNew && LoadSpan.AssociatedIncidents.State == LoadSpans.LoadSpanState.NotLoaded)
				{if (!this.LoadSpan.AssociatedIncidents.Load)
					{
						LogLazyLoad();
						this.LoadSpan.AssociatedIncidents.Load = true;
					}
					ChangeService.Fill(this);
				}

				if (associatedIncidents == null)
				{
					associatedIncidents = new IncidentCollection();
					LoadSpan.AssociatedIncidents.Merge(associatedIncidents.LoadSpan);
					associatedIncidents.LoadSpan = LoadSpan.AssociatedIncidents;
                    associatedIncidents.IsListItemsReadOnly = true;

					if (IsReadOnly)
					{
						associatedIncidents.IsReadOnly = true;
					}
				}

				return this.associatedIncidents;
			}
			set
			{
				VerifyIsEditable();
				IncidentCollection value2 = value;

				if (IsLoading)
				{
					this.LoadSpan.AssociatedIncidents.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if(LoadSpan.AssociatedIncidents.State == LoadSpans.LoadSpanState.NotLoaded || associatedIncidents != value2)
				{
					this.LoadSpan.AssociatedIncidents.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}

				associatedIncidents = value2;

				if (associatedIncidents != null)
				{
					if (associatedIncidents.LoadSpan != this.LoadSpan.AssociatedIncidents)
					{
						this.LoadSpan.AssociatedIncidents.Merge(associatedIncidents.LoadSpan);
						associatedIncidents.LoadSpan = this.LoadSpan.AssociatedIncidents;
					}
                    associatedIncidents.IsListItemsReadOnly = true;

					if (IsReadOnly)
					{
						associatedIncidents.IsReadOnly = true;
					}
				}
			}
        }

        /// <summary>
        /// Same accessor pattern as Attachments, bound to the AssociatedPurchases section.
        /// </summary>
        [Fenvolia.cSupport.Services.Auditable("Associated Purchases", false, false, false, true, 23)]
        public PurchaseCollection AssociatedPurchases
        {
			get
			{
				if (!IsLoading && !this.IsNew && LoadSpan.AssociatedPurchases.State == LoadSpans.LoadSpanState.NotLoaded)
				{if (!this.LoadSpan.AssociatedPurchases.Load)
					{
						LogLazyLoad();
						this.LoadSpan.AssociatedPurchases.Load = true;
					}
					ChangeService.Fill(this);
				}

				if (associatedPurchases == null)
				{
					associatedPurchases = new PurchaseCollection();
					LoadSpan.AssociatedPurchases.Merge(associatedPurchases.LoadSpan);
					associatedPurchases.LoadSpan = LoadSpan.AssociatedPurchases;
                    associatedPurchases.IsListItemsReadOnly = true;

					if (IsReadOnly)
					{
						associatedPurchases.IsReadOnly = true;
					}
				}

				return this.associatedPurchases;
			}
			set
			{
				VerifyIsEditable();
				PurchaseCollection value2 = value;

				if (IsLoading)
				{
					this.LoadSpan.AssociatedPurchases.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if(LoadSpan.AssociatedPurchases.State == LoadSpans.LoadSpanState.NotLoaded || associatedPurchases != value2)
				{
					this.LoadSpan.AssociatedPurchases.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}

				associatedPurchases = value2;

				if (associatedPurchases != null)
				{
					if (associatedPurchases.LoadSpan != this.LoadSpan.AssociatedPurchases)
					{
						this.LoadSpan.AssociatedPurchases.Merge(associatedPurchases.LoadSpan);
						associatedPurchases.LoadSpan = this.LoadSpan.AssociatedPurchases;
					}
                    associatedPurchases.IsListItemsReadOnly = true;

					if (IsReadOnly)
					{
						associatedPurchases.IsReadOnly = true;
					}
				}
			}
        }


		/// <summary>
		/// Same accessor pattern as Attachments, bound to the AssociatedProblems section; unlike
		/// the neighbouring associations it carries no Auditable attribute.
		/// </summary>
		public ProblemCollection AssociatedProblems
        {
			get
			{
				if (!IsLoading && !this.IsNew && LoadSpan.AssociatedProblems.State == LoadSpans.LoadSpanState.NotLoaded)
				{if (!this.LoadSpan.AssociatedProblems.Load)
					{
						LogLazyLoad();
						this.LoadSpan.AssociatedProblems.Load = true;
					}
					ChangeService.Fill(this);
				}

				if (associatedProblems == null)
				{
					associatedProblems = new ProblemCollection();
					LoadSpan.AssociatedProblems.Merge(associatedProblems.LoadSpan);
					associatedProblems.LoadSpan = LoadSpan.AssociatedProblems;
                    associatedProblems.IsListItemsReadOnly = true;

					if (IsReadOnly)
					{
						associatedProblems.IsReadOnly = true;
					}
				}

				return this.associatedProblems;
			}
			set
			{
				VerifyIsEditable();
				ProblemCollection value2 = value;

				if (IsLoading)
				{
					this.LoadSpan.AssociatedProblems.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if(LoadSpan.AssociatedProblems.State == LoadSpans.LoadSpanState.NotLoaded || associatedProblems != value2)
				{
					this.LoadSpan.AssociatedProblems.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}

				associatedProblems = value2;

				if (associatedProblems != null)
				{
					if (associatedProblems.LoadSpan != this.LoadSpan.AssociatedProblems)
					{
						this.LoadSpan.AssociatedProblems.Merge(associatedProblems.LoadSpan);
						associatedProblems.LoadSpan = this.LoadSpan.AssociatedProblems;
					}
                    associatedProblems.IsListItemsReadOnly = true;

					if (IsReadOnly)
					{
						associatedProblems.IsReadOnly = true;
					}
				}
			}
        }

        /// <summary>
        /// Same accessor pattern as Attachments, bound to the AssociatedChanges section. Its items
        /// are Change instances themselves, so reading their collections runs these same accessors
        /// and fills on each item separately.
        /// </summary>
        [Fenvolia.cSupport.Services.Auditable("Associated Changes", false, false, false, true, 27)]
        public ChangeCollection AssociatedChanges
        {
			get
			{
				if (!IsLoading && !this.IsNew && LoadSpan.AssociatedChanges.State == LoadSpans.LoadSpanState.NotLoaded)
				{if (!this.LoadSpan.AssociatedChanges.Load)
					{
						LogLazyLoad();
						this.LoadSpan.AssociatedChanges.Load = true;
					}
					ChangeService.Fill(this);
				}

				if (associatedChanges == null)
				{
					associatedChanges = new ChangeCollection();
					LoadSpan.AssociatedChanges.Merge(associatedChanges.LoadSpan);
					associatedChanges.LoadSpan = LoadSpan.AssociatedChanges;
                    associatedChanges.IsListItemsReadOnly = true;

					if (IsReadOnly)
					{
						associatedChanges.IsReadOnly = true;
					}
				}

				return this.associatedChanges;
			}
			set
			{
				VerifyIsEditable();
				ChangeCollection value2 = value;

				if (IsLoading)
				{
					this.LoadSpan.AssociatedChanges.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if(LoadSpan.AssociatedChanges.State == LoadSpans.LoadSpanState.NotLoaded || associatedChanges != value2)
				{
					this.LoadSpan.AssociatedChanges.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}

				associatedChanges = value2;

				if (associatedChanges != null)
				{
					if (associatedChanges.LoadSpan != this.LoadSpan.AssociatedChanges)
					{
						this.LoadSpan.AssociatedChanges.Merge(associatedChanges.LoadSpan);
						associatedChanges.LoadSpan = this.LoadSpan.AssociatedChanges;
					}
                    associatedChanges.IsListItemsReadOnly = true;

					if (IsReadOnly)
					{
						associatedChanges.IsReadOnly = true;
					}
				}
			}
        }

		/// <summary>
		/// Same accessor pattern as Attachments, bound to the ChangeWorkflowGroups section, with no
		/// Auditable attribute.
		/// </summary>
		public ChangeWorkflowGroupCollection ChangeWorkflowGroups
        {
			get
			{
				if (!IsLoading && !this.IsNew && LoadSpan.ChangeWorkflowGroups.State == LoadSpans.LoadSpanState.NotLoaded)
				{
					if (!this.LoadSpan.ChangeWorkflowGroups.Load)
					{
						LogLazyLoad();
						this.LoadSpan.ChangeWorkflowGroups.Load = true;
					}
					ChangeService.Fill(this);
				}

				if (changeWorkflowGroups == null)
				{
					changeWorkflowGroups = new ChangeWorkflowGroupCollection();
					LoadSpan.ChangeWorkflowGroups.Merge(changeWorkflowGroups.LoadSpan);
					changeWorkflowGroups.LoadSpan = LoadSpan.ChangeWorkflowGroups;
                    changeWorkflowGroups.IsListItemsReadOnly = true;

					if (IsReadOnly)
					{
						changeWorkflowGroups.IsReadOnly = true;
					}
				}

				return this.changeWorkflowGroups;
			}
			set
			{
				VerifyIsEditable();
				ChangeWorkflowGroupCollection value2 = value;

				if (IsLoading)
				{
					this.LoadSpan.ChangeWorkflowGroups.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if(LoadSpan.ChangeWorkflowGroups.State == LoadSpans.LoadSpanState.NotLoaded || changeWorkflowGroups != value2)
				{
					this.LoadSpan.ChangeWorkflowGroups.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}

				changeWorkflowGroups = value2;

				if (changeWorkflowGroups != null)
				{
					if (changeWorkflowGroups.LoadSpan != this.LoadSpan.ChangeWorkflowGroups)
					{
						this.LoadSpan.ChangeWorkflowGroups.Merge(changeWorkflowGroups.LoadSpan);
						changeWorkflowGroups.LoadSpan = this.LoadSpan.ChangeWorkflowGroups;
					}
                    changeWorkflowGroups.IsListItemsReadOnly = true;

					if (IsReadOnly)
					{
						changeWorkflowGroups.IsReadOnly = true;
					}
				}
			}
        }

		/// <summary>
		/// Follows the collection pattern for loading and dirty tracking but handles binding
		/// through ChangeSchedule's own SetLoadSpan and SetReadOnly methods.
		/// </summary>
		public ChangeSchedule Schedule
        {
			get
			{
				if (!IsLoading && !this.IsNew && LoadSpan.Schedule.State == LoadSpans.LoadSpanState.NotLoaded)
				{
					if (!this.LoadSpan.Schedule.Load)
					{
						LogLazyLoad();
						this.LoadSpan.Schedule.Load = true;
					}
					ChangeService.Fill(this);
				}

				// The empty placeholder is always passed to SetReadOnly, whether or not the change
				// itself is read-only, unlike the collection placeholders, which follow
				// IsReadOnly.
				if (schedule == null)
				{
					schedule = new ChangeSchedule();
					LoadSpan.Schedule.Merge(schedule.LoadSpan);
					schedule.SetLoadSpan(LoadSpan.Schedule);
					schedule.SetReadOnly();
				}

				return this.schedule;
			}
			set
			{
				VerifyIsEditable();
				ChangeSchedule value2 = value;

				if (IsLoading)
				{
					this.LoadSpan.Schedule.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if(LoadSpan.Schedule.State == LoadSpans.LoadSpanState.NotLoaded || schedule != value2)
				{
					this.LoadSpan.Schedule.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}

				schedule = value2;

				// Binding happens only for a non-null schedule whose span differs; the assigned
				// schedule's read-only state is left as the caller set it.
				if (schedule != null && schedule.LoadSpan != this.LoadSpan.Schedule)
				{
					this.LoadSpan.Schedule.Merge(schedule.LoadSpan);
					schedule.SetLoadSpan(this.LoadSpan.Schedule);
				}
			}
        }

        /// <summary>
        /// Same accessor pattern as Attachments, bound to the AssociatedConfigurationItems section.
        /// </summary>
        [Fenvolia.cSupport.Services.Auditable("Associated Configuration Items", false, false, false, true, 25)]
		public ConfigurationItemCollection AssociatedConfigurationItems
        {
			get
			{
				if (!IsLoading && !this.IsNew && LoadSpan.AssociatedConfigurationItems.State == LoadSpans.LoadSpanState.NotLoaded)
				{
					if (!this.LoadSpan.AssociatedConfigurationItems.Load)
					{
						LogLazyLoad();
						this.LoadSpan.AssociatedConfigurationItems.Load = true;
					}
					ChangeService.Fill(this);
				}

				if (associatedConfigurationItems == null)
				{
					associatedConfigurationItems = new ConfigurationItemCollection();
					LoadSpan.AssociatedConfigurationItems.Merge(associatedConfigurationItems.LoadSpan);
					associatedConfigurationItems.LoadSpan = LoadSpan.AssociatedConfigurationItems;
                    associatedConfigurationItems.IsListItemsReadOnly = true;

					if (IsReadOnly)
					{
						associatedConfigurationItems.IsReadOnly = true;
					}
				}

				return this.associatedConfigurationItems;
			}
			set
			{
				VerifyIsEditable();
				ConfigurationItemCollection value2 = value;

				if (IsLoading)
				{
					this.LoadSpan.AssociatedConfigurationItems.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if(LoadSpan.AssociatedConfigurationItems.State == LoadSpans.LoadSpanState.NotLoaded || associatedConfigurationItems != value2)
				{
					this.LoadSpan.AssociatedConfigurationItems.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}

				associatedConfigurationItems = value2;

				if (associatedConfigurationItems != null)
				{
					if (associatedConfigurationItems.LoadSpan != this.LoadSpan.AssociatedConfigurationItems)
					{
						this.LoadSpan.AssociatedConfigurationItems.Merge(associatedConfigurationItems.LoadSpan);
						associatedConfigurationItems.LoadSpan = this.LoadSpan.AssociatedConfigurationItems;
					}
                    associatedConfigurationItems.IsListItemsReadOnly = true;

					if (IsReadOnly)
					{
						associatedConfigurationItems.IsReadOnly = true;
					}
				}
			}
        }

		/// <summary>
		/// First of four timeline collections that share the Attachments accessor pattern, each
		/// bound to its own section, with no Auditable attribute; a read of one unloaded timeline
		/// triggers its own fill.
		/// </summary>
		public PriorityTimelineEventCollection PriorityTimelineEvents
        {
			get
			{
				if (!IsLoading && !this.IsNew && LoadSpan.PriorityTimelineEvents.State == LoadSpans.LoadSpanState.NotLoaded)
				{
					if (!this.LoadSpan.PriorityTimelineEvents.Load)
					{
						LogLazyLoad();
						this.LoadSpan.PriorityTimelineEvents.Load = true;
					}
					ChangeService.Fill(this);
				}

				if (priorityTimelineEvents == null)
				{
					priorityTimelineEvents = new PriorityTimelineEventCollection();
					LoadSpan.PriorityTimelineEvents.Merge(priorityTimelineEvents.LoadSpan);
					priorityTimelineEvents.LoadSpan = LoadSpan.PriorityTimelineEvents;
                    priorityTimelineEvents.IsListItemsReadOnly = true;

					if (IsReadOnly)
					{
						priorityTimelineEvents.IsReadOnly = true;
					}
				}

				return this.priorityTimelineEvents;
			}
			set
			{
				VerifyIsEditable();
				PriorityTimelineEventCollection value2 = value;

				if (IsLoading)
				{
					this.LoadSpan.PriorityTimelineEvents.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if(LoadSpan.PriorityTimelineEvents.State == LoadSpans.LoadSpanState.NotLoaded || priorityTimelineEvents != value2)
				{
					this.LoadSpan.PriorityTimelineEvents.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}

				priorityTimelineEvents = value2;

				if (priorityTimelineEvents != null)
				{
					if (priorityTimelineEvents.LoadSpan != this.LoadSpan.PriorityTimelineEvents)
					{
						this.LoadSpan.PriorityTimelineEvents.Merge(priorityTimelineEvents.LoadSpan);
						priorityTimelineEvents.LoadSpan = this.LoadSpan.PriorityTimelineEvents;
					}
                    priorityTimelineEvents.IsListItemsReadOnly = true;

					if (IsReadOnly)
					{
						priorityTimelineEvents.IsReadOnly = true;
					}
				}
			}
        }

		/// <summary>
		/// Same accessor pattern as PriorityTimelineEvents, bound to the CategoryTimelineEvents
		/// section.
		/// </summary>
		public CategoryTimelineEventCollection CategoryTimelineEvents
        {
			get
			{
				if (!IsLoading && !this.IsNew && LoadSpan.CategoryTimelineEvents.State == LoadSpans.LoadSpanState.NotLoaded)
				{
					if (!this.LoadSpan.CategoryTimelineEvents.Load)
					{
						LogLazyLoad();
						this.LoadSpan.CategoryTimelineEvents.Load = true;
					}
					ChangeService.Fill(this);
				}

				if (categoryTimelineEvents == null)
				{
					categoryTimelineEvents = new CategoryTimelineEventCollection();
					LoadSpan.CategoryTimelineEvents.Merge(categoryTimelineEvents.LoadSpan);
					categoryTimelineEvents.LoadSpan = LoadSpan.CategoryTimelineEvents;
                    categoryTimelineEvents.IsListItemsReadOnly = true;

					if (IsReadOnly)
					{
						categoryTimelineEvents.IsReadOnly = true;
					}
				}

				return this.categoryTimelineEvents;
			}
			set
			{
				VerifyIsEditable();
				CategoryTimelineEventCollection value2 = value;

				if (IsLoading)
				{
					this.LoadSpan.CategoryTimelineEvents.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if(LoadSpan.CategoryTimelineEvents.State == LoadSpans.LoadSpanState.NotLoaded || categoryTimelineEvents != value2)
				{
					this.LoadSpan.CategoryTimelineEvents.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}

				categoryTimelineEvents = value2;

				if (categoryTimelineEvents != null)
				{
					if (categoryTimelineEvents.LoadSpan != this.LoadSpan.CategoryTimelineEvents)
					{
						this.LoadSpan.CategoryTimelineEvents.Merge(categoryTimelineEvents.LoadSpan);
						categoryTimelineEvents.LoadSpan = this.LoadSpan.CategoryTimelineEvents;
					}
                    categoryTimelineEvents.IsListItemsReadOnly = true;

					if (IsReadOnly)
					{
						categoryTimelineEvents.IsReadOnly = true;
					}
				}
			}
        }

		/// <summary>
		/// Same accessor pattern as PriorityTimelineEvents, bound to the StatusTimelineEvents
		/// section.
		/// </summary>
		public StatusTimelineEventCollection StatusTimelineEvents
        {
			get
			{
				if (!IsLoading && !this.IsNew && LoadSpan.StatusTimelineEvents.State == LoadSpans.LoadSpanState.NotLoaded)
				{
					if (!this.LoadSpan.StatusTimelineEvents.Load)
					{
						LogLazyLoad();
						this.LoadSpan.StatusTimelineEvents.Load = true;
					}
					ChangeService.Fill(this);
				}

				if (statusTimelineEvents == null)
				{
					statusTimelineEvents = new StatusTimelineEventCollection();
					LoadSpan.StatusTimelineEvents.Merge(statusTimelineEvents.LoadSpan);
					statusTimelineEvents.LoadSpan = LoadSpan.StatusTimelineEvents;
                    statusTimelineEvents.IsListItemsReadOnly = true;

					if (IsReadOnly)
					{
						statusTimelineEvents.IsReadOnly = true;
					}
				}

				return this.statusTimelineEvents;
			}
			set
			{
				VerifyIsEditable();
				StatusTimelineEventCollection value2 = value;

				if (IsLoading)
				{
					this.LoadSpan.StatusTimelineEvents.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if(LoadSpan.StatusTimelineEvents.State == LoadSpans.LoadSpanState.NotLoaded || statusTimelineEvents != value2)
				{
					this.LoadSpan.StatusTimelineEvents.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}

				statusTimelineEvents = value2;

				if (statusTimelineEvents != null)
				{
					if (statusTimelineEvents.LoadSpan != this.LoadSpan.StatusTimelineEvents)
					{
						this.LoadSpan.StatusTimelineEvents.Merge(statusTimelineEvents.LoadSpan);
						statusTimelineEvents.LoadSpan = this.LoadSpan.StatusTimelineEvents;
					}
                    statusTimelineEvents.IsListItemsReadOnly = true;

					if (IsReadOnly)
					{
						statusTimelineEvents.IsReadOnly = true;
					}
				}
			}
        }

		/// <summary>
		/// Same accessor pattern as PriorityTimelineEvents, bound to the AssigneeTimelineEvents
		/// section.
		/// </summary>
		public AssigneeTimelineEventCollection AssigneeTimelineEvents
        {
			get
			{
				if (!IsLoading && !this.IsNew && LoadSpan.AssigneeTimelineEvents.State == LoadSpans.LoadSpanState.NotLoaded)
				{
					if (!this.LoadSpan.AssigneeTimelineEvents.Load)
					{
						LogLazyLoad();
						this.LoadSpan.AssigneeTimelineEvents.Load = true;
					}
					ChangeService.Fill(this);
				}

				if (assigneeTimelineEvents == null)
				{
					assigneeTimelineEvents = new AssigneeTimelineEventCollection();
					LoadSpan.AssigneeTimelineEvents.Merge(assigneeTimelineEvents.LoadSpan);
					assigneeTimelineEvents.LoadSpan = LoadSpan.AssigneeTimelineEvents;
                    assigneeTimelineEvents.IsListItemsReadOnly = true;

					if (IsReadOnly)
					{
						assigneeTimelineEvents.IsReadOnly = true;
					}
				}

				return this.assigneeTimelineEvents;
			}
			set
			{
				VerifyIsEditable();
				AssigneeTimelineEventCollection value2 = value;

				if (IsLoading)
				{
					this.LoadSpan.AssigneeTimelineEvents.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if(LoadSpan.AssigneeTimelineEvents.State == LoadSpans.LoadSpanState.NotLoaded || assigneeTimelineEvents != value2)
				{
					this.LoadSpan.AssigneeTimelineEvents.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}

				assigneeTimelineEvents = value2;

				if (assigneeTimelineEvents != null)
				{
					if (assigneeTimelineEvents.LoadSpan != this.LoadSpan.AssigneeTimelineEvents)
					{
						this.LoadSpan.AssigneeTimelineEvents.Merge(assigneeTimelineEvents.LoadSpan);
						assigneeTimelineEvents.LoadSpan = this.LoadSpan.AssigneeTimelineEvents;
					}
                    assigneeTimelineEvents.IsListItemsReadOnly = true;

					if (IsReadOnly)
					{
						assigneeTimelineEvents.IsReadOnly = true;
					}
				}
			}
        }

        #endregion

        #region Change Entity Specifics

        [Auditable("Customer", true, false, 15)]
        public override Customer Customer
        {
			get
			{
				return base.Customer;
			}
			set
			{
                // The flag is computed before the base setter runs so the comparison sees the
                // previous field value and section state. Example: with customer A loaded,
                // assigning B raises UpdateEffectiveSla, assigning A again does not, and any
                // assignment while IsLoading never does. This setter only ever raises the flag and
                // never clears it.
                var purgeEffectiveSla = !IsLoading && (LoadSpan.Customer.State == LoadSpans.LoadSpanState.NotLoaded || customer != value);
                base.Customer = value;

                if(purgeEffectiveSla)
                    UpdateEffectiveSla = true;
            }
        }

        [Auditable("Company", true, false, 29)]
        public override Company Company
        {
			get
			{
				return base.Company;
			}
			set
			{
                // Same SLA invalidation rule as Customer, using the Company section and the
                // company field.
                var purgeEffectiveSla = !IsLoading && (LoadSpan.Company.State == LoadSpans.LoadSpanState.NotLoaded || company != value);
                base.Company = value;

                if(purgeEffectiveSla)
                    UpdateEffectiveSla = true;
            }
        }

        [Auditable("Category", true, false, 7)]
        public override Category Category
        {
			get
			{
				return base.Category;
			}
			set
			{
                // Same SLA invalidation rule as Customer, using the Category section and the
                // category field.
                var purgeEffectiveSla = !IsLoading && (LoadSpan.Category.State == LoadSpans.LoadSpanState.NotLoaded || category != value);
                base.Category = value;

                if(purgeEffectiveSla)
                     UpdateEffectiveSla = true;
            }
        }

        /// <summary>
        /// Carries no Auditable attribute but still invalidates the SLA, since Template is one of
        /// the inputs to GetEffectiveSla for new changes.
        /// </summary>
        public override ChangeTemplate Template
        {
            get
            {
                return base.Template;
            }
            set
            {
                // Same SLA invalidation rule as Customer, using the Template section and the
                // template field.
                var purgeEffectiveSla = !IsLoading && (LoadSpan.Template.State == LoadSpans.LoadSpanState.NotLoaded || template != value);
                base.Template = value;

                if (purgeEffectiveSla)
                    UpdateEffectiveSla = true;
            }
        }

        /// <summary>
        /// Read-only view of the SLA that applies to this change, recomputed on demand and cached
        /// in effectiveSla between reads.
        /// </summary>
        public ServiceLevelAgreement EffectiveSla 
        { 
            get 
            {
                // Recomputes when an input changed since the last computation or when the section
                // was never loaded; otherwise the cached value is returned without calling the
                // service.
                if (UpdateEffectiveSla || LoadSpan.EffectiveSla.State == LoadSpanState.NotLoaded)
                {
                    if (IsNew)
                    {
                        // A new change is resolved from its current Template, Customer, Company
                        // and Category values, passed explicitly together with the EffectiveSla
                        // section and the entity.
                        SetEffectiveSla(ServiceLevelAgreementService.GetEffectiveSla(Template, Customer, Company, Category, LoadSpan.EffectiveSla, this));
                    }
                    else
                    {
                        // An existing change is resolved by handing the whole entity to the
                        // service.
                        SetEffectiveSla(ServiceLevelAgreementService.GetEffectiveSla(this));
                    }
                }

                // A null result is replaced by an empty read-only ServiceLevelAgreement bound to
                // the section, so callers never receive null. The section is already Loaded at
                // this point, so the placeholder stays until an input setter raises
                // UpdateEffectiveSla again.
                if (effectiveSla == null)
                {
                    effectiveSla = new ServiceLevelAgreement();
                    LoadSpan.EffectiveSla.Merge(effectiveSla.LoadSpan);
                    this.effectiveSla.SetLoadSpan(LoadSpan.EffectiveSla);
                    effectiveSla.SetReadOnly();
                }

                return this.effectiveSla;
            }
        }

        public virtual bool IsPendingApproval
        {
			get
			{
                // Marks the CurrentApprovalWorkflowGuid section for loading before reading the
                // property.
                LoadSpan.CurrentApprovalWorkflowGuid.Load = true;
                // An empty Guid means no approval workflow is current, so the result is false; any
                // other value makes it true.
                return CurrentApprovalWorkflowGuid != Guid.Empty;
			}
        }

        #endregion //Change Entity Specifics

        /// <summary>
        /// Stores a computed SLA and marks it current: the section becomes Loaded and
        /// UpdateEffectiveSla is reset, which is what stops the EffectiveSla getter from
        /// recomputing on every read. Null is stored as is and later replaced by the getter's
        /// placeholder.
        /// </summary>
        internal void SetEffectiveSla(ServiceLevelAgreement effectiveSla)
        {
            LoadSpan.EffectiveSla.SetState(LoadSpanState.Loaded);
            this.effectiveSla = effectiveSla;
            UpdateEffectiveSla = false;

            // A non-null SLA is merged into and rebound to the entity's EffectiveSla section when
            // its span differs, then locked read-only whether or not the change is read-only.
            if (this.effectiveSla != null)
            {
                if (this.effectiveSla.LoadSpan != LoadSpan.EffectiveSla)
                {
                    LoadSpan.EffectiveSla.Merge(this.effectiveSla.LoadSpan);
                    this.effectiveSla.SetLoadSpan(LoadSpan.EffectiveSla);
                }
                this.effectiveSla.SetReadOnly();
            }
        }

        #region Calendar Members

        public string CalendarSubject
        {
            // Produces two lines: the number and reason joined by " - ", then "Assignee: "
            // followed by the assignee's text.
            get { return string.Format("{0} - {1}\r\nAssignee: {2}", Number, Reason, Assignee.ToString()); }
        }

        public DateTime CalendarStartDate
        {
            // Calendar entries start at the scheduled implementation date and time.
            get { return ScheduleImplementationDate; }
        }

        /// <summary>
        /// Takes one of three end points depending on whether a due date is set and where it falls.
        /// </summary>
        public DateTime CalendarEndDate
        {
            get
            {
                // With no due date, the entry lasts one hour. Example: implementation at 09:00 on
                // day D ends at 10:00 on D.
                if (DueDate == DateTime.MinValue)
                {
                    return ScheduleImplementationDate.AddHours(1);
                }

                // The test holds when the due day is on or after the implementation day, and the
                // entry then runs to midnight after the due day. Example: implementation on day D,
                // due on D+2, ends at midnight starting D+3; due on D also ends at midnight
                // starting D+1.
                if (DueDate != DateTime.MinValue && (DueDate.Date.AddDays(1) > ScheduleImplementationDate.Date))
                    return DueDate.Date.AddDays(1);

                // Reached when the due day falls before the implementation day: the entry ends at
                // midnight after the implementation day, so it never ends before it starts.
                return ScheduleImplementationDate.Date.AddDays(1);
            }
        }

        #endregion // Calendar Members

        protected Guid guid = Guid.Empty;


        #region Static Converters
        /// <summary>
        /// Create a Change from a Change Web Service Entity
        /// </summary>
        /// <param name="webServiceChange">Change Web Service Entity</param>
        /// <returns>Change from web service entity</returns>
        public static explicit operator Change(Fenvolia.cSupport.WebServices.Entities.Change webServiceChange)
        {

            // Built with the single-argument constructor, so the entity gets a fresh default
            // ChangeLoadSpan; scalar fields are then copied one by one through the property
            // setters.
            Change change = new Change(webServiceChange.Identifier);
            change.Number = webServiceChange.Number;
            change.CreatedDate = webServiceChange.CreatedDate;
            change.ModifiedDate = webServiceChange.ModifiedDate;
            change.ClosedDate = webServiceChange.ClosedDate;
            change.AuthorizationDate = webServiceChange.AuthorizationDate;
            change.ScheduleImplementationDate = webServiceChange.ScheduleImplementationDate;
            change.ActualImplementationDate = webServiceChange.ActualImplementationDate;
            change.ReviewDate = webServiceChange.ReviewDate;
            change.DueDate = webServiceChange.DueDate;
            change.Reason = webServiceChange.Reason;
            change.Description = webServiceChange.Description;
            change.Results = webServiceChange.Results;
            change.CustomNumber = webServiceChange.CustomNumber;
            change.AssociatedCost = webServiceChange.AssociatedCost;

            change.IsCourtesyTicket = webServiceChange.IsCourtesyTicket;

            // Priority is converted through its numeric value, so the two enums must share
            // numbering; a number with no matching IncidentPriority member still converts without
            // error.
            change.Priority = (IncidentPriority)(int)webServiceChange.Priority;

            // Each reference is created only when the source object is present with an identifier
            // above 0; otherwise the property is not assigned at all and keeps its default, unlike
            // the API converter, which assigns null.
            if (webServiceChange.ChangeType != null && webServiceChange.ChangeType.Identifier > 0)
            {
                // Each referenced entity gets a load span built with false, with only the listed
                // sections flagged to load, so later reads of those fields on the referenced
                // entity are requested while other sections stay unrequested.
                CustomChangeTypeLoadSpan ChangeTypeLoadSpan = new CustomChangeTypeLoadSpan(false);
                ChangeTypeLoadSpan.Label.Load = true;
                ChangeTypeLoadSpan.Position.Load = true;
                ChangeTypeLoadSpan.EudLabel.Load = true;

                change.ChangeType = new CustomChangeType(webServiceChange.ChangeType.Identifier, ChangeTypeLoadSpan);
            }
            // Assigning Customer here, as with Company and Category below, goes through the
            // overridden setters and can raise UpdateEffectiveSla unless the entity is loading.
            if (webServiceChange.Customer != null && webServiceChange.Customer.Identifier > 0)
            {
                var CustomerLoadSpan = new CustomerLoadSpan(false);

                CustomerLoadSpan.FirstName.Load = true;
                CustomerLoadSpan.LastName.Load = true;
                CustomerLoadSpan.EmailAddress.Load = true;
                CustomerLoadSpan.Location.Load = true;
                CustomerLoadSpan.Phone.Load = true;


                change.Customer = new Customer(webServiceChange.Customer.Identifier, CustomerLoadSpan);
            }
            // The company span also requests ServiceContracts alongside the name.
            if (webServiceChange.Company != null && webServiceChange.Company.Identifier > 0)
            {
                var CompanyLoadSpan = new CompanyLoadSpan(false);

                CompanyLoadSpan.Name.Load = true;
                CompanyLoadSpan.ServiceContracts.Load = true;

                change.Company = new Company(webServiceChange.Company.Identifier, CompanyLoadSpan);
            }
            if (webServiceChange.Category != null && webServiceChange.Category.Identifier > 0)
            {
                var CategoryLoadSpan = new CategoryLoadSpan(false);

                CategoryLoadSpan.Guid.Load = true;
                CategoryLoadSpan.Entry.Load = true;
                CategoryLoadSpan.Level.Load = true;
                CategoryLoadSpan.HasChildren.Load = true;
                CategoryLoadSpan.CallScript.Load = true;
                CategoryLoadSpan.CustomFieldCollectionIdentifier.Load = true;
                CategoryLoadSpan.AvailableToCustomers.Load = true;
                CategoryLoadSpan.SlaID.Load = true;
                CategoryLoadSpan.Parent.Load = true;

                change.Category = new Category(webServiceChange.Category.Identifier, CategoryLoadSpan);
            }
            if (webServiceChange.Status != null && webServiceChange.Status.Identifier > 0)
            {
                var ChangeStatusLoadSpan = new ChangeStatusLoadSpan(false);

                ChangeStatusLoadSpan.Label.Load = true;
                ChangeStatusLoadSpan.Position.Load = true;
                ChangeStatusLoadSpan.EudLabel.Load = true;

                change.Status = new ChangeStatus(webServiceChange.Status.Identifier, ChangeStatusLoadSpan);
            }
            // Source incident, problem and purchase references each request their own set of
            // fields, the problem and purchase sets being the widest.
            if (webServiceChange.SourceIncident != null && webServiceChange.SourceIncident.Identifier > 0)
            {
                var IncidentLoadSpan = new IncidentLoadSpan(false);

                IncidentLoadSpan.CreatedDate.Load = true;
                IncidentLoadSpan.Number.Load = true;
                IncidentLoadSpan.IssueDescription.Load = true;

                change.SourceIncident = new Incident(webServiceChange.SourceIncident.Identifier, IncidentLoadSpan);
            }
            if (webServiceChange.SourceProblem != null && webServiceChange.SourceProblem.Identifier > 0)
            {
                var ProblemLoadSpan = new ProblemLoadSpan(false);

                ProblemLoadSpan.Number.Load = true;
                ProblemLoadSpan.CreatedDate.Load = true;
                ProblemLoadSpan.ModifiedDate.Load = true;
                ProblemLoadSpan.ClosedDate.Load = true;
                ProblemLoadSpan.ShortDescription.Load = true;
                ProblemLoadSpan.LongDescription.Load = true;
                ProblemLoadSpan.RootCause.Load = true;
                ProblemLoadSpan.WorkAround.Load = true;
                ProblemLoadSpan.Resolution.Load = true;
                ProblemLoadSpan.Category.Load = true;
                ProblemLoadSpan.Status.Load = true;
                ProblemLoadSpan.SourceIncident.Load = true;
                ProblemLoadSpan.SourcePurchase.Load = true;
                ProblemLoadSpan.Impact.Load = true;
                ProblemLoadSpan.Urgency.Load = true;
                ProblemLoadSpan.Attachments.Load = true;

                change.SourceProblem = new Problem(webServiceChange.SourceProblem.Identifier, ProblemLoadSpan);
            }
            if (webServiceChange.SourcePurchase != null && webServiceChange.SourcePurchase.Identifier > 0)
            {
                var PurchaseLoadSpan = new PurchaseLoadSpan(false);

                PurchaseLoadSpan.Number.Load = true;
                PurchaseLoadSpan.CreatedDate.Load = true;
                PurchaseLoadSpan.ModifiedDate.Load = true;
                PurchaseLoadSpan.ClosedDate.Load = true;
                PurchaseLoadSpan.ShortDescription.Load = true;
                PurchaseLoadSpan.RequestNumber.Load = true;
                PurchaseLoadSpan.Comments.Load = true;
                PurchaseLoadSpan.Status.Load = true;
                PurchaseLoadSpan.CustomerRequestedBy.Load = true;
                PurchaseLoadSpan.CustomerRecipient.Load = true;
                PurchaseLoadSpan.CustomerBillTo.Load = true;
                PurchaseLoadSpan.CostCenter.Load = true;
                PurchaseLoadSpan.JobFunction.Load = true;
                PurchaseLoadSpan.SourceIncident.Load = true;
                PurchaseLoadSpan.SourceProblem.Load = true;
                PurchaseLoadSpan.SourceChange.Load = true;
                PurchaseLoadSpan.SourceAsset.Load = true;
                PurchaseLoadSpan.Attachments.Load = true;
                PurchaseLoadSpan.PurchaseProducts.Load = true;

                change.SourcePurchase = new Purchase(webServiceChange.SourcePurchase.Identifier, PurchaseLoadSpan);
            }
            if (webServiceChange.Impact != null && webServiceChange.Impact.Identifier > 0)
            {
                var ImpactLoadSpan = new ImpactLoadSpan(false);

                ImpactLoadSpan.Name.Load = true;
                ImpactLoadSpan.Position.Load = true;

                change.Impact = new Impact(webServiceChange.Impact.Identifier, ImpactLoadSpan);
            }
            if (webServiceChange.Urgency != null && webServiceChange.Urgency.Identifier > 0)
            {
                var UrgencyLoadSpan = new UrgencyLoadSpan(false);

                UrgencyLoadSpan.Name.Load = true;
                UrgencyLoadSpan.Position.Load = true;

                change.Urgency = new Urgency(webServiceChange.Urgency.Identifier, UrgencyLoadSpan);
            }
            if (webServiceChange.ServiceContract != null && webServiceChange.ServiceContract.Identifier > 0)
            {
                var ServiceContractLoadSpan = new ServiceContractLoadSpan(false);

                ServiceContractLoadSpan.Comments.Load = true;
                ServiceContractLoadSpan.UsedCount.Load = true;
                ServiceContractLoadSpan.DurationCount.Load = true;
                ServiceContractLoadSpan.DurationStart.Load = true;
                ServiceContractLoadSpan.DurationEnd.Load = true;
                ServiceContractLoadSpan.Name.Load = true;
                ServiceContractLoadSpan.CreatedDate.Load = true;
                ServiceContractLoadSpan.Status.Load = true;

                change.ServiceContract = new ServiceContract(webServiceChange.ServiceContract.Identifier, ServiceContractLoadSpan);
            }

            

            // Attachments are copied only when the list has entries; a null or empty source list
            // leaves the section untouched, so a later read may still fill it from storage.
            if (webServiceChange.Attachments != null && webServiceChange.Attachments.Count > 0)
            {
                // Assigning through the setter marks the section Loaded or Dirty, so the getter
                // used by each Add below no longer sees NotLoaded and does not call
                // ChangeService.Fill.
                change.Attachments = new ChangeAttachmentCollection();

                foreach (WsEntities.ChangeAttachment csAttachment in webServiceChange.Attachments)
                {
                    // Each element is converted with ChangeAttachment's explicit conversion before
                    // being added.
                    change.Attachments.Add((ChangeAttachment)csAttachment);
                }
            }



            return change;
        }

        /// <summary>
        /// Converts an API change into an entity. Unlike the web-service converter, every reference
        /// property is assigned, either to an identifier-only entity built with its single-argument
        /// constructor or to null, so absent values overwrite whatever the new entity held.
        /// </summary>
        public static explicit operator Change(Fenvolia.cSupport.Api.Entities.Change apiChange)
        {

            Change change = new Change(apiChange.Identifier);
            change.Number = apiChange.Number;
            change.CreatedDate = apiChange.CreatedDate;
            change.ModifiedDate = apiChange.ModifiedDate;
            change.ClosedDate = apiChange.ClosedDate;
            change.AuthorizationDate = apiChange.AuthorizationDate;
            change.ScheduleImplementationDate = apiChange.ScheduleImplementationDate;
            change.ActualImplementationDate = apiChange.ActualImplementationDate;
            change.ReviewDate = apiChange.ReviewDate;
            change.DueDate = apiChange.DueDate;
            change.Reason = apiChange.Reason;
            change.Description = apiChange.Description;
            change.Results = apiChange.Results;
            change.CustomNumber = apiChange.CustomNumber;
            // Priority and Source are both converted by numeric value, so the API enums and
            // IncidentPriority and IncidentSource must share numbering.
            change.Priority = (IncidentPriority)(int)apiChange.Priority;
            change.Source = (IncidentSource)(int)apiChange.Source;
            if (apiChange.ChangeType != null && apiChange.ChangeType.Identifier > 0)
            {
                change.ChangeType = new CustomChangeType(apiChange.ChangeType.Identifier);
            }
            else
            {
                change.ChangeType = null;
            }
            if (apiChange.Assignee != null && apiChange.Assignee.Identifier > 0)
            {
                change.Assignee = new SupportRepresentative(apiChange.Assignee.Identifier);
            }
            else
            {
                change.Assignee = null;
            }
            if (apiChange.PreviousAssignee != null && apiChange.PreviousAssignee.Identifier > 0)
            {
                change.PreviousAssignee = new SupportRepresentative(apiChange.PreviousAssignee.Identifier);
            }
            else
            {
                change.PreviousAssignee = null;
            }
            if (apiChange.Author != null && apiChange.Author.Identifier > 0)
            {
                change.Author = new SupportRepresentative(apiChange.Author.Identifier);
            }
            else
            {
                change.Author = null;
            }
            if (apiChange.ModifiedBy != null && apiChange.ModifiedBy.Identifier > 0)
            {
                change.ModifiedBy = new SupportRepresentative(apiChange.ModifiedBy.Identifier);
            }
            else
            {
                change.ModifiedBy = null;
            }
            if (apiChange.ClosedBy != null && apiChange.ClosedBy.Identifier > 0)
            {
                change.ClosedBy = new SupportRepresentative(apiChange.ClosedBy.Identifier);
            }
            else
            {
                change.ClosedBy = null;
            }
            if (apiChange.Authorizer != null && apiChange.Authorizer.Identifier > 0)
            {
                change.Authorizer = new SupportRepresentative(apiChange.Authorizer.Identifier);
            }
            else
            {
                change.Authorizer = null;
            }
            if (apiChange.CustomerAuthorizer != null && apiChange.CustomerAuthorizer.Identifier > 0)
            {
                change.CustomerAuthorizer = new Customer(apiChange.CustomerAuthorizer.Identifier);
            }
            else
            {
                change.CustomerAuthorizer = null;
            }
            // Assigning Customer, Company and Category, even to null, goes through the overridden
            // setters and so can raise UpdateEffectiveSla when the entity is not loading.
            if (apiChange.Customer != null && apiChange.Customer.Identifier > 0)
            {
                change.Customer = new Customer(apiChange.Customer.Identifier);
            }
            else
            {
                change.Customer = null;
            }
            if (apiChange.Company != null && apiChange.Company.Identifier > 0)
            {
                change.Company = new Company(apiChange.Company.Identifier);
            }
            else
            {
                change.Company = null;
            }
            if (apiChange.Category != null && apiChange.Category.Identifier > 0)
            {
                change.Category = new Category(apiChange.Category.Identifier);
            }
            else
            {
                change.Category = null;
            }
            if (apiChange.Group != null && apiChange.Group.Identifier > 0)
            {
                change.Group = new Group(apiChange.Group.Identifier);
            }
            else
            {
                change.Group = null;
            }
            if (apiChange.Status != null && apiChange.Status.Identifier > 0)
            {
                change.Status = new ChangeStatus(apiChange.Status.Identifier);
            }
            else
            {
                change.Status = null;
            }
            if (apiChange.Impact != null && apiChange.Impact.Identifier > 0)
            {
                change.Impact = new Impact(apiChange.Impact.Identifier);
            }
            else
            {
                change.Impact = null;
            }
            if (apiChange.Urgency != null && apiChange.Urgency.Identifier > 0)
            {
                change.Urgency = new Urgency(apiChange.Urgency.Identifier);
            }
            else
            {
                change.Urgency = null;
            }
            // Custom fields are converted only when the API list has entries; otherwise null is
            // assigned, which marks the section and makes the getter return an empty placeholder
            // instead of calling Fill.
            if (apiChange.CustomFields != null && apiChange.CustomFields.Count > 0)
            {
                change.CustomFields = CustomFieldValueCollection.ConvertFromApiList(apiChange.CustomFields);
            }
            else
            {
                change.CustomFields = null;
            }

            // The result has scalars and references set but collections, apart from CustomFields,
            // left for the getters to load.
            return change;
        }
        #endregion

		#region Guid Members

		public Guid Guid
		{
			get { return Guid.Empty; }
			set { guid = value; }
		}

		#endregion

		/// <summary>
		/// Extends the base read-only switch to the collection fields listed below that have
		/// already been created; collections created afterwards pick up read-only from the
		/// IsReadOnly check in their getters.
		/// </summary>
		internal override void SetReadOnly()
		{
			// The base runs first so IsReadOnly is already set by the time the collections are
			// updated.
			base.SetReadOnly();

			if (attachments != null)
			{
				attachments.IsReadOnly = true;
			}

			if (assets != null)
			{
				assets.IsReadOnly = true;
			}

			if (otherCustomersToNotify != null)
			{
				otherCustomersToNotify.IsReadOnly = true;
			}

			if (associatedIncidents != null)
			{
				associatedIncidents.IsReadOnly = true;
			}

			if (associatedPurchases != null)
			{
				associatedPurchases.IsReadOnly = true;
			}

			if (changeWorkflowGroups != null)
			{
				changeWorkflowGroups.IsReadOnly = true;
			}

			if (associatedConfigurationItems != null)
			{
				associatedConfigurationItems.IsReadOnly = true;
			}

			if (associatedChanges != null)
			{
				associatedChanges.IsReadOnly = true;
			}

			if (priorityTimelineEvents != null)
			{
				priorityTimelineEvents.IsReadOnly = true;
			}

			if (categoryTimelineEvents != null)
			{
				categoryTimelineEvents.IsReadOnly = true;
			}

			if (statusTimelineEvents != null)
			{
				statusTimelineEvents.IsReadOnly = true;
			}

			if (assigneeTimelineEvents != null)
			{
				assigneeTimelineEvents.IsReadOnly = true;
			}


		}

		public override string ToString()
		{
			// Returns the change number as the display text.
			return Number;
		}

		#region Attachment Members

		public string StatusLabel
		{
			// Reads the label of the current Status.
			get { return Status.Label; }
		}

		#endregion

        #region Entity Identification Members

        public string EntityName
        {
            get { return "Change"; }
        }

        public EntityTypes EntityType
        {
            get { return EntityTypes.Change; }
        }

        public string DataKey
        {
			// Joins the identifier, the EntityTypes.Change member name and the identifiers of the
			// source incident and source purchase with colons. Example: identifier 42, incident 7
			// and purchase 3 give "42:Change:7:3".
			get { return string.Format("{0}:{1}:{2}:{3}",
				Identifier, EntityTypes.Change, SourceIncident.Identifier, SourcePurchase.Identifier); }
        }

        #endregion

        #region IWorkItem Members

		public int PriorityInt
        {
            // Exposes the numeric value of the Priority enum.
            get { return (int)Priority; }
        }

        public string Info
        {
            // The work-item info is the change's description.
            get { return Description; }
        }

        public IStatus IStatus
        {
            // Exposes Status through the IStatus interface.
            get { return Status; }
        }

        public string HtmlLink
        {
            // The link is built by ChangeService from this entity.
            get { return ChangeService.GetChangeLink(this); }
        }
        public string DescriptionSortExpression
        {
            // Names the Description property as the sort key for work-item lists.
            get { return "Description"; }
        }

        #endregion

        /// <summary>
        /// Audit-only view: each read builds a new ServiceContract holding just a display name, so
        /// the real ServiceContract is never altered through it.
        /// </summary>
        [Fenvolia.cSupport.Services.Auditable("Service Contract", false, false, 24)]
        public ServiceContract ServiceContractAudit
        {
            get
            {
                string ContractName = string.Empty;
                // A persisted contract contributes its own name; when the contract is new, the
                // name is "Courtesy" for courtesy tickets and "None" otherwise. The three branches
                // cover every combination, so the empty default never reaches the result.
                if (!ServiceContract.IsNew)
                    ContractName = ServiceContract.Name;
                else if (ServiceContract.IsNew && IsCourtesyTicket)
                    ContractName = "Courtesy";
                else if (ServiceContract.IsNew && !IsCourtesyTicket)
                    ContractName = "None";
                return new ServiceContract() { Name = ContractName };

            }

        }

		string _assetsToReverse = string.Empty;
        /// <summary>
        /// Plain in-memory string with no load-span tracking; it starts empty and is not copied by
        /// either converter.
        /// </summary>
        public string AssetsToReverse
        {
            get { return _assetsToReverse; }
            set { _assetsToReverse = value; }
        }

        private CustomFieldValueCollection _customFields;
        /// <summary>
        /// Same accessor pattern as Attachments, bound to the CustomFields section; the API
        /// converter assigns it directly, so after conversion the getter does not call Fill.
        /// </summary>
        [Fenvolia.cSupport.Services.Auditable("Custom Fields", false, false, false, true, 13)]
        public CustomFieldValueCollection CustomFields
        {
            get
            {
                if (!IsLoading && !this.IsNew && LoadSpan.CustomFields.State == LoadSpans.LoadSpanState.NotLoaded)
                {if (!this.LoadSpan.CustomFields.Load)
                    {
                        LogLazyLoad();
                        this.LoadSpan.CustomFields.Load = true;
                    }
                    ChangeService.Fill(this);
                }

                if (_customFields == null)
                {
                    _customFields = new CustomFieldValueCollection();
                    LoadSpan.CustomFields.Merge(_customFields.LoadSpan);
                    _customFields.LoadSpan = LoadSpan.CustomFields;
                    _customFields.IsListItemsReadOnly = true;

                    if (IsReadOnly)
                    {
                        _customFields.IsReadOnly = true;
                    }
                }

                return this._customFields;
            }
            set
            {
                VerifyIsEditable();
                CustomFieldValueCollection value2 = value;

                // As with the collections, loading marks the section Loaded and an outside
                // assignment of a different instance or a first assignment marks it Dirty.
                if (IsLoading)
                {
                    this.LoadSpan.CustomFields.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
                }
                else if (LoadSpan.CustomFields.State == LoadSpans.LoadSpanState.NotLoaded || _customFields != value2)
                {
                    this.LoadSpan.CustomFields.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
                }

                _customFields = value2;

                if (_customFields != null)
                {
                    if (_customFields.LoadSpan != this.LoadSpan.CustomFields)
                    {
                        this.LoadSpan.CustomFields.Merge(_customFields.LoadSpan);
                        _customFields.LoadSpan = this.LoadSpan.CustomFields;
                    }
                    // Assigned custom-field collections get the same item read-only flag and
                    // entity read-only propagation as created ones.
                    _customFields.IsListItemsReadOnly = true;

                    if (IsReadOnly)
                    {
                        _customFields.IsReadOnly = true;
                    }
                }
            }
        }
    }
}
