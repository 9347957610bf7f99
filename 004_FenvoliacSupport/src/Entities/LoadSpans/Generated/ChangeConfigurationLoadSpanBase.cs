/*
 * Tracks which fields of a change configuration entity should be populated. It keeps one flag
 * holder for each of the fifteen scalar fields and one nested load span for each of the seven
 * referenced entities. Each holder is created lazily by its property getter and tied to this
 * instance, so a getter never returns null. The copy constructor clones another span's load flags.
 * Merge folds another span's flags in by logical OR and then passes its states on through
 * SetState. LoadAllProperties switches every flag on, while LoadProperties and IsBaseDirty scan
 * all twenty-two holders to report whether anything is flagged to load or marked Dirty.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Net.Sockets;
using System.Transactions;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
using Fenvolia.cSupport.Entities;

namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
    /// <summary>
    /// An abstraction of ChangeConfiguration designed to restrict what properties
    /// are or are not populated. Used to mitigate server load and network traffic generated
    /// by XmlSerialization
    /// </summary>
    public abstract class ChangeConfigurationLoadSpanBase : LoadSpanBase
    {
        /// <summary>
        /// IncludeCustomerWorkHistory Load Span
        /// </summary>
        private LoadSpanProperty includeCustomerWorkHistory;

        /// <summary>
        /// CloseIncidentOnChangeClose Load Span
        /// </summary>
        private LoadSpanProperty closeIncidentOnChangeClose;

        /// <summary>
        /// CloseProblemOnChangeClose Load Span
        /// </summary>
        private LoadSpanProperty closeProblemOnChangeClose;

        /// <summary>
        /// UseCustomFields Load Span
        /// </summary>
        private LoadSpanProperty useCustomFields;

        /// <summary>
        /// CustomFieldsTabName Load Span
        /// </summary>
        private LoadSpanProperty customFieldsTabName;

        /// <summary>
        /// InheritCustomFieldValuesOnHierarchies Load Span
        /// </summary>
        private LoadSpanProperty inheritCustomFieldValuesOnHierarchies;

        /// <summary>
        /// CustomerSLASettingsWin Load Span
        /// </summary>
        private LoadSpanProperty customerSLASettingsWin;

        /// <summary>
        /// DefaultScheduledImplementationInterval Load Span
        /// </summary>
        private LoadSpanProperty defaultScheduledImplementationInterval;

        /// <summary>
        /// DefaultReviewInterval Load Span
        /// </summary>
        private LoadSpanProperty defaultReviewInterval;

        /// <summary>
        /// DefaultDueInterval Load Span
        /// </summary>
        private LoadSpanProperty defaultDueInterval;

        /// <summary>
        /// SetAssigneeAsAuthor Load Span
        /// </summary>
        private LoadSpanProperty setAssigneeAsAuthor;

        /// <summary>
        /// DisplayAssetsTab Load Span
        /// </summary>
        private LoadSpanProperty displayAssetsTab;

        /// <summary>
        /// DisplayScansTab Load Span
        /// </summary>
        private LoadSpanProperty displayScansTab;

        /// <summary>
        /// DisplayConfigurationItemsTab Load Span
        /// </summary>
        private LoadSpanProperty displayConfigurationItemsTab;

        /// <summary>
        /// IncludeWorkHistoryNotes Load Span
        /// </summary>
        private LoadSpanProperty includeWorkHistoryNotes;

        /// <summary>
        /// DefaultAssignee Load Span
        /// </summary>
        private SupportRepresentativeLoadSpan defaultAssignee;

        /// <summary>
        /// DefaultMapping Load Span
        /// </summary>
        private UrgencyImpactMappingLoadSpan defaultMapping;

        /// <summary>
        /// DefaultStatus Load Span
        /// </summary>
        private ChangeStatusLoadSpan defaultStatus;

        /// <summary>
        /// IncidentClosureStatus Load Span
        /// </summary>
        private IncidentStatusLoadSpan incidentClosureStatus;

        /// <summary>
        /// ProblemClosureStatus Load Span
        /// </summary>
        private ProblemStatusLoadSpan problemClosureStatus;

        /// <summary>
        /// DefaultChangeType Load Span
        /// </summary>
        private CustomChangeTypeLoadSpan defaultChangeType;

        /// <summary>
        /// DefaultSla Load Span
        /// </summary>
        private ServiceLevelAgreementLoadSpan defaultSla;

        /// <summary>
        /// Initializes a new instance of the <see cref="ChangeConfigurationLoadSpanBase"/> class
        /// from a given instance of <see cref="ChangeConfigurationLoadSpanBase"/>
        /// </summary>
        /// <param name="loadSpan">The instance to copy</param>
        protected ChangeConfigurationLoadSpanBase(ChangeConfigurationLoadSpanBase loadSpan)
            : this(false, null)
        {
            // Runs after the chained constructor, which passed false and a null instantiating
            // span. The copy is therefore built as if loadAllProperties were false and with no
            // parent span, before the instance-level flag and then each field flag are copied
            // over.
            this.Load = loadSpan.Load;
            // Each scalar flag is copied one for one. Reading a source getter creates the source's
            // holder if it was never accessed, so copying fills in the source's lazy fields as a
            // side effect.
            this.IncludeCustomerWorkHistory.Load = loadSpan.IncludeCustomerWorkHistory.Load;
            // Writing through this instance's getter creates the holder here first, so the
            // assignment always has an object to land on.
            this.CloseIncidentOnChangeClose.Load = loadSpan.CloseIncidentOnChangeClose.Load;
            this.CloseProblemOnChangeClose.Load = loadSpan.CloseProblemOnChangeClose.Load;
            this.UseCustomFields.Load = loadSpan.UseCustomFields.Load;
            // Only whether the tab name is loaded is copied; the span tracks load flags, never
            // field values.
            this.CustomFieldsTabName.Load = loadSpan.CustomFieldsTabName.Load;
            this.InheritCustomFieldValuesOnHierarchies.Load = loadSpan.InheritCustomFieldValuesOnHierarchies.Load;
            this.CustomerSLASettingsWin.Load = loadSpan.CustomerSLASettingsWin.Load;
            // The three interval fields are handled as plain load flags like every other scalar
            // field here.
            this.DefaultScheduledImplementationInterval.Load = loadSpan.DefaultScheduledImplementationInterval.Load;
            this.DefaultReviewInterval.Load = loadSpan.DefaultReviewInterval.Load;
            this.DefaultDueInterval.Load = loadSpan.DefaultDueInterval.Load;
            this.SetAssigneeAsAuthor.Load = loadSpan.SetAssigneeAsAuthor.Load;
            this.DisplayAssetsTab.Load = loadSpan.DisplayAssetsTab.Load;
            this.DisplayScansTab.Load = loadSpan.DisplayScansTab.Load;
            this.DisplayConfigurationItemsTab.Load = loadSpan.DisplayConfigurationItemsTab.Load;
            // Last scalar flag; from here on the copy deals only with the seven referenced
            // entities.
            this.IncludeWorkHistoryNotes.Load = loadSpan.IncludeWorkHistoryNotes.Load;
            // A reference is copied only when the source flags it to load. A new span is then
            // built from the source's span with that type's copy constructor, so this instance
            // holds its own span object rather than the source's. When the flag is false the field
            // stays null, and the getter later creates a fresh span tied to this instance.
            if (loadSpan.DefaultAssignee.Load)
            {
                // Assigns the field directly instead of using the getter, which would first build
                // a default span only to have it replaced.
                this.defaultAssignee = new SupportRepresentativeLoadSpan(loadSpan.DefaultAssignee);
            }

            // Same rule as for the assignee: an unflagged source DefaultMapping leaves this field
            // null until it is first read.
            if (loadSpan.DefaultMapping.Load)
            {
                // The copy keeps the source's nested flags for the mapping, built by
                // UrgencyImpactMappingLoadSpan's own copy constructor.
                this.defaultMapping = new UrgencyImpactMappingLoadSpan(loadSpan.DefaultMapping);
            }

            // Checking the flag reads the source getter, which creates the source's DefaultStatus
            // span if it did not exist yet.
            if (loadSpan.DefaultStatus.Load)
            {
                this.defaultStatus = new ChangeStatusLoadSpan(loadSpan.DefaultStatus);
            }

            // Incident and problem closure statuses are separate reference types, each copied with
            // its own constructor.
            if (loadSpan.IncidentClosureStatus.Load)
            {
                this.incidentClosureStatus = new IncidentStatusLoadSpan(loadSpan.IncidentClosureStatus);
            }

            // Skipped when the source's ProblemClosureStatus is not flagged, even if that nested
            // span has fields flagged inside it.
            if (loadSpan.ProblemClosureStatus.Load)
            {
                this.problemClosureStatus = new ProblemStatusLoadSpan(loadSpan.ProblemClosureStatus);
            }

            // Copied under the same flag check as the other references, using
            // CustomChangeTypeLoadSpan's copy constructor.
            if (loadSpan.DefaultChangeType.Load)
            {
                this.defaultChangeType = new CustomChangeTypeLoadSpan(loadSpan.DefaultChangeType);
            }

            // Last of the seven reference copies; the constructor does no further work after this.
            if (loadSpan.DefaultSla.Load)
            {
                this.defaultSla = new ServiceLevelAgreementLoadSpan(loadSpan.DefaultSla);
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ChangeConfigurationLoadSpanBase"/> class
        /// </summary>
        /// <param name="loadAllProperties">if set to <c>true</c> all properties will be loaded
        /// otherwise none will be</param>
        /// <param name="instantiatingLoadSpan">The instantiating load span.</param>
        protected ChangeConfigurationLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan)
            : base(loadAllProperties, instantiatingLoadSpan)
        {
        }

        /// <summary>
        /// Gets a load span representing the IncludeCustomerWorkHistory field
        /// </summary>
        public LoadSpanProperty IncludeCustomerWorkHistory
        {
            // First access creates the holder with this instance as its owner, so callers can set
            // Load without a null check.
            get
            {
                // Null only until the first read; after that the same holder is returned on every
                // call.
                if (this.includeCustomerWorkHistory == null)
                {
                    // The holder receives this span, which links the field's flag back to the
                    // instance it belongs to.
                    this.includeCustomerWorkHistory = new LoadSpanProperty(this);
                }

                return this.includeCustomerWorkHistory;
            }
        }

        /// <summary>
        /// Gets a load span representing the CloseIncidentOnChangeClose field
        /// </summary>
        public LoadSpanProperty CloseIncidentOnChangeClose
        {
            // Same lazy pattern as above; every scalar getter below follows it.
            get
            {
                if (this.closeIncidentOnChangeClose == null)
                {
                    this.closeIncidentOnChangeClose = new LoadSpanProperty(this);
                }

                return this.closeIncidentOnChangeClose;
            }
        }

        /// <summary>
        /// Gets a load span representing the CloseProblemOnChangeClose field
        /// </summary>
        public LoadSpanProperty CloseProblemOnChangeClose
        {
            get
            {
                if (this.closeProblemOnChangeClose == null)
                {
                    this.closeProblemOnChangeClose = new LoadSpanProperty(this);
                }

                return this.closeProblemOnChangeClose;
            }
        }

        /// <summary>
        /// Gets a load span representing the UseCustomFields field
        /// </summary>
        public LoadSpanProperty UseCustomFields
        {
            get
            {
                if (this.useCustomFields == null)
                {
                    this.useCustomFields = new LoadSpanProperty(this);
                }

                return this.useCustomFields;
            }
        }

        /// <summary>
        /// Gets a load span representing the CustomFieldsTabName field
        /// </summary>
        public LoadSpanProperty CustomFieldsTabName
        {
            get
            {
                if (this.customFieldsTabName == null)
                {
                    this.customFieldsTabName = new LoadSpanProperty(this);
                }

                return this.customFieldsTabName;
            }
        }

        /// <summary>
        /// Gets a load span representing the InheritCustomFieldValuesOnHierarchies field
        /// </summary>
        public LoadSpanProperty InheritCustomFieldValuesOnHierarchies
        {
            get
            {
                if (this.inheritCustomFieldValuesOnHierarchies == null)
                {
                    this.inheritCustomFieldValuesOnHierarchies = new LoadSpanProperty(this);
                }

                return this.inheritCustomFieldValuesOnHierarchies;
            }
        }

        /// <summary>
        /// Gets a load span representing the CustomerSLASettingsWin field
        /// </summary>
        public LoadSpanProperty CustomerSLASettingsWin
        {
            get
            {
                if (this.customerSLASettingsWin == null)
                {
                    this.customerSLASettingsWin = new LoadSpanProperty(this);
                }

                return this.customerSLASettingsWin;
            }
        }

        /// <summary>
        /// Gets a load span representing the DefaultScheduledImplementationInterval field
        /// </summary>
        public LoadSpanProperty DefaultScheduledImplementationInterval
        {
            // Read by the copy constructor, Merge, LoadProperties, IsBaseDirty and
            // LoadAllProperties, any of which may be the first to create it.
            get
            {
                if (this.defaultScheduledImplementationInterval == null)
                {
                    this.defaultScheduledImplementationInterval = new LoadSpanProperty(this);
                }

                return this.defaultScheduledImplementationInterval;
            }
        }

        /// <summary>
        /// Gets a load span representing the DefaultReviewInterval field
        /// </summary>
        public LoadSpanProperty DefaultReviewInterval
        {
            get
            {
                if (this.defaultReviewInterval == null)
                {
                    this.defaultReviewInterval = new LoadSpanProperty(this);
                }

                return this.defaultReviewInterval;
            }
        }

        /// <summary>
        /// Gets a load span representing the DefaultDueInterval field
        /// </summary>
        public LoadSpanProperty DefaultDueInterval
        {
            get
            {
                if (this.defaultDueInterval == null)
                {
                    this.defaultDueInterval = new LoadSpanProperty(this);
                }

                return this.defaultDueInterval;
            }
        }

        /// <summary>
        /// Gets a load span representing the SetAssigneeAsAuthor field
        /// </summary>
        public LoadSpanProperty SetAssigneeAsAuthor
        {
            get
            {
                if (this.setAssigneeAsAuthor == null)
                {
                    this.setAssigneeAsAuthor = new LoadSpanProperty(this);
                }

                return this.setAssigneeAsAuthor;
            }
        }

        /// <summary>
        /// Gets a load span representing the DisplayAssetsTab field
        /// </summary>
        public LoadSpanProperty DisplayAssetsTab
        {
            get
            {
                if (this.displayAssetsTab == null)
                {
                    this.displayAssetsTab = new LoadSpanProperty(this);
                }

                return this.displayAssetsTab;
            }
        }

        /// <summary>
        /// Gets a load span representing the DisplayScansTab field
        /// </summary>
        public LoadSpanProperty DisplayScansTab
        {
            get
            {
                if (this.displayScansTab == null)
                {
                    this.displayScansTab = new LoadSpanProperty(this);
                }

                return this.displayScansTab;
            }
        }

        /// <summary>
        /// Gets a load span representing the DisplayConfigurationItemsTab field
        /// </summary>
        public LoadSpanProperty DisplayConfigurationItemsTab
        {
            get
            {
                if (this.displayConfigurationItemsTab == null)
                {
                    this.displayConfigurationItemsTab = new LoadSpanProperty(this);
                }

                return this.displayConfigurationItemsTab;
            }
        }

        /// <summary>
        /// Gets a load span representing the IncludeWorkHistoryNotes field
        /// </summary>
        public LoadSpanProperty IncludeWorkHistoryNotes
        {
            get
            {
                if (this.includeWorkHistoryNotes == null)
                {
                    this.includeWorkHistoryNotes = new LoadSpanProperty(this);
                }

                return this.includeWorkHistoryNotes;
            }
        }

        /// <summary>
        /// Gets a load span representing the DefaultAssignee field
        /// </summary>
        public SupportRepresentativeLoadSpan DefaultAssignee
        {
            // Reference getters follow the same lazy pattern, but they build a full nested load
            // span instead of a single flag holder.
            get
            {
                if (this.defaultAssignee == null)
                {
                    // Passes false for load-all and this instance as the instantiating span, so a
                    // reference first created here is not built in load-all mode.
                    this.defaultAssignee = new SupportRepresentativeLoadSpan(false, this);
                }

                return this.defaultAssignee;
            }
        }

        /// <summary>
        /// Gets a load span representing the DefaultMapping field
        /// </summary>
        public UrgencyImpactMappingLoadSpan DefaultMapping
        {
            get
            {
                if (this.defaultMapping == null)
                {
                    // A mapping span created here starts from the two-argument constructor, not
                    // from a copy of any other span.
                    this.defaultMapping = new UrgencyImpactMappingLoadSpan(false, this);
                }

                return this.defaultMapping;
            }
        }

        /// <summary>
        /// Gets a load span representing the DefaultStatus field
        /// </summary>
        public ChangeStatusLoadSpan DefaultStatus
        {
            get
            {
                if (this.defaultStatus == null)
                {
                    // Created on first read unless the copy constructor already set it from a
                    // flagged source.
                    this.defaultStatus = new ChangeStatusLoadSpan(false, this);
                }

                return this.defaultStatus;
            }
        }

        /// <summary>
        /// Gets a load span representing the IncidentClosureStatus field
        /// </summary>
        public IncidentStatusLoadSpan IncidentClosureStatus
        {
            get
            {
                if (this.incidentClosureStatus == null)
                {
                    this.incidentClosureStatus = new IncidentStatusLoadSpan(false, this);
                }

                return this.incidentClosureStatus;
            }
        }

        /// <summary>
        /// Gets a load span representing the ProblemClosureStatus field
        /// </summary>
        public ProblemStatusLoadSpan ProblemClosureStatus
        {
            get
            {
                if (this.problemClosureStatus == null)
                {
                    this.problemClosureStatus = new ProblemStatusLoadSpan(false, this);
                }

                return this.problemClosureStatus;
            }
        }

        /// <summary>
        /// Gets a load span representing the DefaultChangeType field
        /// </summary>
        public CustomChangeTypeLoadSpan DefaultChangeType
        {
            get
            {
                if (this.defaultChangeType == null)
                {
                    this.defaultChangeType = new CustomChangeTypeLoadSpan(false, this);
                }

                return this.defaultChangeType;
            }
        }

        /// <summary>
        /// Gets a load span representing the DefaultSla field
        /// </summary>
        public ServiceLevelAgreementLoadSpan DefaultSla
        {
            get
            {
                if (this.defaultSla == null)
                {
                    // Last lazily created reference; DefaultSla is also the last term in each of
                    // the scans below.
                    this.defaultSla = new ServiceLevelAgreementLoadSpan(false, this);
                }

                return this.defaultSla;
            }
        }

        /// <summary>
        /// Gets a value indicating whether any property on this instance, or any of the
        /// instances it references, are set to load
        /// </summary>
        /// <value><c>true</c> if [load properties]; otherwise, <c>false</c>.</value>
        internal virtual bool LoadProperties
        {
            // Virtual so a derived span can widen the check; ChangeConfigurationLoadSpan overrides
            // it but simply returns this result.
            get
            {
                // Short-circuit OR stops at the first true flag, so only the holders before it are
                // read and lazily created. Example: if only CloseProblemOnChangeClose is flagged,
                // the first three getters run, the rest are skipped, and the result is true. When
                // nothing is flagged, all twenty-two getters run, every missing holder is created,
                // and the result is false. The instance's own Load flag is not part of the check.
                return this.IncludeCustomerWorkHistory.Load ||
                    this.CloseIncidentOnChangeClose.Load ||
                    this.CloseProblemOnChangeClose.Load ||
                    this.UseCustomFields.Load ||
                    this.CustomFieldsTabName.Load ||
                    this.InheritCustomFieldValuesOnHierarchies.Load ||
                    this.CustomerSLASettingsWin.Load ||
                    this.DefaultScheduledImplementationInterval.Load ||
                    this.DefaultReviewInterval.Load ||
                    this.DefaultDueInterval.Load ||
                    this.SetAssigneeAsAuthor.Load ||
                    this.DisplayAssetsTab.Load ||
                    this.DisplayScansTab.Load ||
                    this.DisplayConfigurationItemsTab.Load ||
                    this.IncludeWorkHistoryNotes.Load ||
                    this.DefaultAssignee.Load ||
                    this.DefaultMapping.Load ||
                    this.DefaultStatus.Load ||
                    this.IncidentClosureStatus.Load ||
                    this.ProblemClosureStatus.Load ||
                    this.DefaultChangeType.Load ||
                    this.DefaultSla.Load;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance only (not including references under this one)
        /// is dirty, meaning a property has been modified
        /// </summary>
        /// <value><c>true</c> if this instance is dirty; otherwise, <c>false</c>.</value>
        internal bool IsBaseDirty
        {
            // Internal and not virtual; the derived class reaches it through a private IsBaseDirty
            // that returns this value.
            get
            {
                // True as soon as any holder's State equals LoadSpanState.Dirty. For the seven
                // references it checks the State each nested span exposes and does not walk that
                // span's fields itself. Like LoadProperties, it creates any holder it reaches that
                // did not yet exist.
                return (this.IncludeCustomerWorkHistory.State.Equals(LoadSpanState.Dirty) || 
                    this.CloseIncidentOnChangeClose.State.Equals(LoadSpanState.Dirty) || 
                    this.CloseProblemOnChangeClose.State.Equals(LoadSpanState.Dirty) || 
                    this.UseCustomFields.State.Equals(LoadSpanState.Dirty) || 
                    this.CustomFieldsTabName.State.Equals(LoadSpanState.Dirty) || 
                    this.InheritCustomFieldValuesOnHierarchies.State.Equals(LoadSpanState.Dirty) || 
                    this.CustomerSLASettingsWin.State.Equals(LoadSpanState.Dirty) || 
                    this.DefaultScheduledImplementationInterval.State.Equals(LoadSpanState.Dirty) || 
                    this.DefaultReviewInterval.State.Equals(LoadSpanState.Dirty) || 
                    this.DefaultDueInterval.State.Equals(LoadSpanState.Dirty) || 
                    this.SetAssigneeAsAuthor.State.Equals(LoadSpanState.Dirty) || 
                    this.DisplayAssetsTab.State.Equals(LoadSpanState.Dirty) || 
                    this.DisplayScansTab.State.Equals(LoadSpanState.Dirty) || 
                    this.DisplayConfigurationItemsTab.State.Equals(LoadSpanState.Dirty) || 
                    this.IncludeWorkHistoryNotes.State.Equals(LoadSpanState.Dirty) || 
                    this.DefaultAssignee.State.Equals(LoadSpanState.Dirty) || 
                    this.DefaultMapping.State.Equals(LoadSpanState.Dirty) || 
                    this.DefaultStatus.State.Equals(LoadSpanState.Dirty) || 
                    this.IncidentClosureStatus.State.Equals(LoadSpanState.Dirty) || 
                    this.ProblemClosureStatus.State.Equals(LoadSpanState.Dirty) || 
                    this.DefaultChangeType.State.Equals(LoadSpanState.Dirty) || 
                    this.DefaultSla.State.Equals(LoadSpanState.Dirty));
            }
        }

        /// <summary>
        /// Merges the specified instance of ChangeConfigurationLoadSpan with this instance.
        /// </summary>
        /// <param name="loadSpan">The ChangeConfigurationLoadSpan to merge.</param>
        internal virtual void Merge(ChangeConfigurationLoadSpan loadSpan)
        {
            // Each scalar flag becomes the OR of both spans, so merging can only turn loading on.
            // False with true gives true, true with false stays true, and two false flags stay
            // false. Merging the same span twice gives the same flags as merging it once.
            this.IncludeCustomerWorkHistory.Load = (this.IncludeCustomerWorkHistory.Load || loadSpan.IncludeCustomerWorkHistory.Load);
            this.CloseIncidentOnChangeClose.Load = (this.CloseIncidentOnChangeClose.Load || loadSpan.CloseIncidentOnChangeClose.Load);
            this.CloseProblemOnChangeClose.Load = (this.CloseProblemOnChangeClose.Load || loadSpan.CloseProblemOnChangeClose.Load);
            this.UseCustomFields.Load = (this.UseCustomFields.Load || loadSpan.UseCustomFields.Load);
            this.CustomFieldsTabName.Load = (this.CustomFieldsTabName.Load || loadSpan.CustomFieldsTabName.Load);
            this.InheritCustomFieldValuesOnHierarchies.Load = (this.InheritCustomFieldValuesOnHierarchies.Load || loadSpan.InheritCustomFieldValuesOnHierarchies.Load);
            this.CustomerSLASettingsWin.Load = (this.CustomerSLASettingsWin.Load || loadSpan.CustomerSLASettingsWin.Load);
            // Interval flags merge exactly like the boolean settings above them.
            this.DefaultScheduledImplementationInterval.Load = (this.DefaultScheduledImplementationInterval.Load || loadSpan.DefaultScheduledImplementationInterval.Load);
            this.DefaultReviewInterval.Load = (this.DefaultReviewInterval.Load || loadSpan.DefaultReviewInterval.Load);
            this.DefaultDueInterval.Load = (this.DefaultDueInterval.Load || loadSpan.DefaultDueInterval.Load);
            this.SetAssigneeAsAuthor.Load = (this.SetAssigneeAsAuthor.Load || loadSpan.SetAssigneeAsAuthor.Load);
            this.DisplayAssetsTab.Load = (this.DisplayAssetsTab.Load || loadSpan.DisplayAssetsTab.Load);
            this.DisplayScansTab.Load = (this.DisplayScansTab.Load || loadSpan.DisplayScansTab.Load);
            this.DisplayConfigurationItemsTab.Load = (this.DisplayConfigurationItemsTab.Load || loadSpan.DisplayConfigurationItemsTab.Load);
            // Last scalar OR; the reference merges below use a flag check instead of an OR.
            this.IncludeWorkHistoryNotes.Load = (this.IncludeWorkHistoryNotes.Load || loadSpan.IncludeWorkHistoryNotes.Load);
            // A reference is merged only when the incoming span flags it to load. The nested Merge
            // then folds the incoming nested flags into this instance's span, which the getter
            // creates first if needed. When the incoming reference is not flagged, this instance's
            // reference keeps its flags unchanged.
            if (loadSpan.DefaultAssignee.Load)
            {
                this.DefaultAssignee.Merge(loadSpan.DefaultAssignee);
            }

            // An unflagged incoming mapping is ignored here even if some of its own fields are
            // flagged.
            if (loadSpan.DefaultMapping.Load)
            {
                this.DefaultMapping.Merge(loadSpan.DefaultMapping);
            }

            // The nested Merge of ChangeStatusLoadSpan decides how its inner fields combine.
            if (loadSpan.DefaultStatus.Load)
            {
                this.DefaultStatus.Merge(loadSpan.DefaultStatus);
            }

            // Incident and problem closure statuses are merged independently of each other.
            if (loadSpan.IncidentClosureStatus.Load)
            {
                this.IncidentClosureStatus.Merge(loadSpan.IncidentClosureStatus);
            }

            if (loadSpan.ProblemClosureStatus.Load)
            {
                this.ProblemClosureStatus.Merge(loadSpan.ProblemClosureStatus);
            }

            // Reading loadSpan.DefaultChangeType creates that span on the incoming object if it
            // was never accessed.
            if (loadSpan.DefaultChangeType.Load)
            {
                this.DefaultChangeType.Merge(loadSpan.DefaultChangeType);
            }

            // Last reference merge; all load flags are settled before any state is passed on.
            if (loadSpan.DefaultSla.Load)
            {
                this.DefaultSla.Merge(loadSpan.DefaultSla);
            }

            // States are passed on only after all load flags are merged, and for all twenty-two
            // holders, including references whose flag merge was skipped above. What SetState
            // keeps of the incoming state is decided by LoadSpanProperty and the nested span
            // types.
            this.IncludeCustomerWorkHistory.SetState(loadSpan.IncludeCustomerWorkHistory.State);
            this.CloseIncidentOnChangeClose.SetState(loadSpan.CloseIncidentOnChangeClose.State);
            this.CloseProblemOnChangeClose.SetState(loadSpan.CloseProblemOnChangeClose.State);
            this.UseCustomFields.SetState(loadSpan.UseCustomFields.State);
            this.CustomFieldsTabName.SetState(loadSpan.CustomFieldsTabName.State);
            // Each holder receives the state of the matching holder in the incoming span, field by
            // field.
            this.InheritCustomFieldValuesOnHierarchies.SetState(loadSpan.InheritCustomFieldValuesOnHierarchies.State);
            this.CustomerSLASettingsWin.SetState(loadSpan.CustomerSLASettingsWin.State);
            this.DefaultScheduledImplementationInterval.SetState(loadSpan.DefaultScheduledImplementationInterval.State);
            this.DefaultReviewInterval.SetState(loadSpan.DefaultReviewInterval.State);
            this.DefaultDueInterval.SetState(loadSpan.DefaultDueInterval.State);
            this.SetAssigneeAsAuthor.SetState(loadSpan.SetAssigneeAsAuthor.State);
            this.DisplayAssetsTab.SetState(loadSpan.DisplayAssetsTab.State);
            this.DisplayScansTab.SetState(loadSpan.DisplayScansTab.State);
            this.DisplayConfigurationItemsTab.SetState(loadSpan.DisplayConfigurationItemsTab.State);
            this.IncludeWorkHistoryNotes.SetState(loadSpan.IncludeWorkHistoryNotes.State);
            // Reference states are passed on unconditionally, unlike the flag merge, which
            // required the incoming reference to be flagged.
            this.DefaultAssignee.SetState(loadSpan.DefaultAssignee.State);
            this.DefaultMapping.SetState(loadSpan.DefaultMapping.State);
            this.DefaultStatus.SetState(loadSpan.DefaultStatus.State);
            this.IncidentClosureStatus.SetState(loadSpan.IncidentClosureStatus.State);
            this.ProblemClosureStatus.SetState(loadSpan.ProblemClosureStatus.State);
            this.DefaultChangeType.SetState(loadSpan.DefaultChangeType.State);
            // Last state step; IsBaseDirty reads these same State values, so it is evaluated
            // against whatever SetState leaves here.
            this.DefaultSla.SetState(loadSpan.DefaultSla.State);
        }

        /// <summary>
        /// Loads every property in this load span and references
        /// </summary>
        public override void LoadAllProperties()
        {
            // Sets every scalar flag to true through the getters, creating any missing holder;
            // unlike Merge, this method touches no state.
            this.IncludeCustomerWorkHistory.Load = true;
            this.CloseIncidentOnChangeClose.Load = true;
            this.CloseProblemOnChangeClose.Load = true;
            this.UseCustomFields.Load = true;
            this.CustomFieldsTabName.Load = true;
            this.InheritCustomFieldValuesOnHierarchies.Load = true;
            this.CustomerSLASettingsWin.Load = true;
            // Interval flags are switched on like the rest; no value is loaded here, only the
            // flag.
            this.DefaultScheduledImplementationInterval.Load = true;
            this.DefaultReviewInterval.Load = true;
            this.DefaultDueInterval.Load = true;
            this.SetAssigneeAsAuthor.Load = true;
            this.DisplayAssetsTab.Load = true;
            this.DisplayScansTab.Load = true;
            this.DisplayConfigurationItemsTab.Load = true;
            // Last scalar flag; the reference flags follow.
            this.IncludeWorkHistoryNotes.Load = true;
            // For the seven references, only their own Load flag is set. This method does not call
            // LoadAllProperties on them, so how far that flag reaches into a nested span's fields
            // depends on that span type.
            this.DefaultAssignee.Load = true;
            this.DefaultMapping.Load = true;
            this.DefaultStatus.Load = true;
            this.IncidentClosureStatus.Load = true;
            this.ProblemClosureStatus.Load = true;
            this.DefaultChangeType.Load = true;
            // After this, LoadProperties returns true at its first check,
            // IncludeCustomerWorkHistory, without reading any later holder.
            this.DefaultSla.Load = true;
        }
    }
}
