/*
 * Groups the service's settings into three serializable sections, global, incident and change,
 * each a nested data contract carried by one property of the outer class. These types only hold
 * values: nothing here reads or checks them, and no setting depends on another in code, so flags
 * such as the routing switches and their methods are paired only by name. Every section and list
 * starts null until a caller assigns it. With DataContractSerializer, only the properties marked
 * DataMember travel, under their property names.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Fenvolia.cSupport.Api.Entities {
	[DataContract(Namespace="http://fenvolia.com/")]
	public class Configuration {
		/// <summary>
		/// System-wide switches, including ChangeEnabled, which sits here beside the per-area
		/// sections rather than inside ChangeConfiguration.
		/// </summary>
		[DataContract(Namespace="http://fenvolia.com/")]
		public class GlobalConfiguration {
			/// <summary>
			/// A plain int with no range check; its unit is not fixed here.
			/// </summary>
			private int _loginTimeOut;

			[DataMember]
			public int LoginTimeOut {
				get { return _loginTimeOut; }
				set { _loginTimeOut = value; }
			}

			private bool _permissionsEnabled;

			[DataMember]
			public bool PermissionsEnabled {
				get { return _permissionsEnabled; }
				set { _permissionsEnabled = value; }
			}

			private bool _mobileDesktopEnabled;

			[DataMember]
			public bool MobileDesktopEnabled {
				get { return _mobileDesktopEnabled; }
				set { _mobileDesktopEnabled = value; }
			}

			private bool _multiLevelCompanyEnabled;

			[DataMember]
			public bool MultiLevelCompanyEnabled {
				get { return _multiLevelCompanyEnabled; }
				set { _multiLevelCompanyEnabled = value; }
			}

			private bool _changeEnabled;

			[DataMember]
			public bool ChangeEnabled {
				get { return _changeEnabled; }
				set { _changeEnabled = value; }
			}

		}

		/// <summary>
		/// Incident settings. ChangeConfiguration repeats most of these names but is a separate
		/// type, so a setting added here does not appear there unless it is declared in both.
		/// </summary>
		[DataContract(Namespace="http://fenvolia.com/")]
		public class IncidentConfiguration {
			private bool _categoriesEnabled;

			[DataMember]
			public bool CategoriesEnabled {
				get { return _categoriesEnabled; }
				set { _categoriesEnabled = value; }
			}

			/// <summary>
			/// Any int is accepted, including zero or negative values, because the setter stores
			/// the value as given.
			/// </summary>
			private int _categoriesDepth;

			[DataMember]
			public int CategoriesDepth {
				get { return _categoriesDepth; }
				set { _categoriesDepth = value; }
			}

			private bool _approvalsEnabled;

			[DataMember]
			public bool ApprovalsEnabled {
				get { return _approvalsEnabled; }
				set { _approvalsEnabled = value; }
			}

			/// <summary>
			/// The work-history prompts and insertion flags below are independent booleans; any
			/// combination can be stored and sent.
			/// </summary>
			private bool _promptForWorkHistoryOnSave;

			[DataMember]
			public bool PromptForWorkHistoryOnSave {
				get { return _promptForWorkHistoryOnSave; }
				set { _promptForWorkHistoryOnSave = value; }
			}

			private bool _promptForCommentsOnRouteToSelf;

			[DataMember]
			public bool PromptForCommentsOnRouteToSelf {
				get { return _promptForCommentsOnRouteToSelf; }
				set { _promptForCommentsOnRouteToSelf = value; }
			}

			private bool _timeWorkedForWorkHistoryRequired;

			[DataMember]
			public bool TimeWorkedForWorkHistoryRequired {
				get { return _timeWorkedForWorkHistoryRequired; }
				set { _timeWorkedForWorkHistoryRequired = value; }
			}

			private bool _insertCallScriptsInWorkHistory;

			[DataMember]
			public bool InsertCallScriptsInWorkHistory {
				get { return _insertCallScriptsInWorkHistory; }
				set { _insertCallScriptsInWorkHistory = value; }
			}

			private bool _insertRouteCommentsInWorkHistory;

			[DataMember]
			public bool InsertRouteCommentsInWorkHistory {
				get { return _insertRouteCommentsInWorkHistory; }
				set { _insertRouteCommentsInWorkHistory = value; }
			}

			/// <summary>
			/// This flag and InsertWorkHistoryInCustomerWorkHistory are set separately, so the
			/// insert type can hold a value while this flag is false.
			/// </summary>
			private bool _customerWorkHistoryEnabled;

			[DataMember]
			public bool CustomerWorkHistoryEnabled {
				get { return _customerWorkHistoryEnabled; }
				set { _customerWorkHistoryEnabled = value; }
			}

			/// <summary>
			/// Objects built with new start at the Null member. DataContractSerializer skips field
			/// initializers when deserializing, so an instance read from a message that omits this
			/// member holds the enum's zero value instead, which is Null only if that member is
			/// zero.
			/// </summary>
			private CustomerWorkHistoryInsertType _insertWorkHistoryInCustomerWorkHistory = CustomerWorkHistoryInsertType.Null;

			[DataMember]
			public CustomerWorkHistoryInsertType InsertWorkHistoryInCustomerWorkHistory {
				get { return _insertWorkHistoryInCustomerWorkHistory; }
				set { _insertWorkHistoryInCustomerWorkHistory = value; }
			}

			private bool _addWorkHistoryToClosedIncidentsEnabled;

			[DataMember]
			public bool AddWorkHistoryToClosedIncidentsEnabled {
				get { return _addWorkHistoryToClosedIncidentsEnabled; }
				set { _addWorkHistoryToClosedIncidentsEnabled = value; }
			}

			/// <summary>
			/// Each routing style has an enabled flag and a RoutingMethod. The method keeps
			/// whatever value it holds when its flag is off, because nothing here clears it.
			/// </summary>
			private bool _groupBasedRoutingEnabled;

			[DataMember]
			public bool GroupBasedRoutingEnabled {
				get { return _groupBasedRoutingEnabled; }
				set { _groupBasedRoutingEnabled = value; }
			}

			private RoutingMethod _groupBasedRoutingMethod;

			[DataMember]
			public RoutingMethod GroupBasedRoutingMethod {
				get { return _groupBasedRoutingMethod; }
				set { _groupBasedRoutingMethod = value; }
			}

			private bool _locationBasedRoutingEnabled;

			[DataMember]
			public bool LocationBasedRoutingEnabled {
				get { return _locationBasedRoutingEnabled; }
				set { _locationBasedRoutingEnabled = value; }
			}

			private RoutingMethod _locationBasedRoutingMethod;

			[DataMember]
			public RoutingMethod LocationBasedRoutingMethod {
				get { return _locationBasedRoutingMethod; }
				set { _locationBasedRoutingMethod = value; }
			}

			private bool _nameBasedRoutingEnabled;

			[DataMember]
			public bool NameBasedRoutingEnabled {
				get { return _nameBasedRoutingEnabled; }
				set { _nameBasedRoutingEnabled = value; }
			}

			private RoutingMethod _nameBasedRoutingMethod;

			[DataMember]
			public RoutingMethod NameBasedRoutingMethod {
				get { return _nameBasedRoutingMethod; }
				set { _nameBasedRoutingMethod = value; }
			}

			/// <summary>
			/// The same initializer rule as InsertWorkHistoryInCustomerWorkHistory applies: the
			/// Null default holds for new instances, not necessarily for deserialized ones.
			/// </summary>
			private IncidentPriority _defaultPriority = IncidentPriority.Null;

			[DataMember]
			public IncidentPriority DefaultPriority {
				get { return _defaultPriority; }
				set { _defaultPriority = value; }
			}

			private bool _acknowledgementEnabled;

			[DataMember]
			public bool AcknowledgementEnabled {
				get { return _acknowledgementEnabled; }
				set { _acknowledgementEnabled = value; }
			}

			private bool _urgencyImpactMappingEnabled;

			[DataMember]
			public bool UrgencyImpactMappingEnabled {
				get { return _urgencyImpactMappingEnabled; }
				set { _urgencyImpactMappingEnabled = value; }
			}

			/// <summary>
			/// The backing field's name differs from the property's. Because DataMember is on the
			/// property, the serialized name is DefaultUrgencyImpactMapping.
			/// </summary>
			private UrgencyImpactMapping _defaultUrgencyImpactMappingEnabled;

			[DataMember]
			public UrgencyImpactMapping DefaultUrgencyImpactMapping {
				get { return _defaultUrgencyImpactMappingEnabled; }
				set { _defaultUrgencyImpactMappingEnabled = value; }
			}

			private bool _customFieldsEnabled;

			[DataMember]
			public bool CustomFieldsEnabled {
				get { return _customFieldsEnabled; }
				set { _customFieldsEnabled = value; }
			}

			/// <summary>
			/// May be null; new instances start with null, not an empty string.
			/// </summary>
			private string _customFieldsTabName;

			[DataMember]
			public string CustomFieldsTabName {
				get { return _customFieldsTabName; }
				set { _customFieldsTabName = value; }
			}
			
			/// <summary>
			/// Holds an API SupportRepresentative and is null until assigned.
			/// </summary>
			private SupportRepresentative _defaultOwner;

			[DataMember]
			public SupportRepresentative DefaultOwner {
				get { return _defaultOwner; }
				set { _defaultOwner = value; }
			}

			private bool _followupDateEnabled;

			[DataMember]
			public bool FollowupDateEnabled {
				get { return _followupDateEnabled; }
				set { _followupDateEnabled = value; }
			}

			/// <summary>
			/// Paired with FollowupDateEnabled by name only; its unit is not defined in this class.
			/// </summary>
			private int _followupDateInterval;

			[DataMember]
			public int FollowupDateInterval {
				get { return _followupDateInterval; }
				set { _followupDateInterval = value; }
			}

			private bool _shortDescriptionEnabled;

			[DataMember]
			public bool ShortDescriptionEnabled {
				get { return _shortDescriptionEnabled; }
				set { _shortDescriptionEnabled = value; }
			}

			/// <summary>
			/// Stored independently of ShortDescriptionEnabled, so any combination of the two can
			/// be set.
			/// </summary>
			private bool _shortDescriptionRequired;

			[DataMember]
			public bool ShortDescriptionRequired {
				get { return _shortDescriptionRequired; }
				set { _shortDescriptionRequired = value; }
			}

			/// <summary>
			/// Holds an IncidentStatus as given; nothing checks that it is one of CustomStatuses.
			/// </summary>
			private IncidentStatus _defaultStatus;

			[DataMember]
			public IncidentStatus DefaultStatus {
				get { return _defaultStatus; }
				set { _defaultStatus = value; }
			}

            /// <summary>
            /// Null until assigned, so readers must handle a missing list as well as an empty one.
            /// The getter hands out the list itself, so changes made through it alter this object.
            /// </summary>
            private List<IncidentStatus> _customStatuses;

            [DataMember]
            public List<IncidentStatus> CustomStatuses
            {
                get { return _customStatuses; }
                set { _customStatuses = value; }
            }
            
		}

		/// <summary>
		/// Change settings. Beyond the shared names, this section adds assignee-as-author, change
		/// types, closure of associated incidents and problem, custom numbering and default
		/// intervals. It leaves out the incident section's priority, acknowledgement,
		/// urgency-impact enabled flag, follow-up date and short description settings.
		/// </summary>
		[DataContract(Namespace="http://fenvolia.com/")]
		public class ChangeConfiguration {
			/// <summary>
			/// These have the same names as in IncidentConfiguration, but the values are separate;
			/// setting one section never changes the other.
			/// </summary>
			private bool _categoriesEnabled;

			[DataMember]
			public bool CategoriesEnabled {
				get { return _categoriesEnabled; }
				set { _categoriesEnabled = value; }
			}

			private int _categoriesDepth;

			[DataMember]
			public int CategoriesDepth {
				get { return _categoriesDepth; }
				set { _categoriesDepth = value; }
			}

			private bool _approvalsEnabled;

			[DataMember]
			public bool ApprovalsEnabled {
				get { return _approvalsEnabled; }
				set { _approvalsEnabled = value; }
			}

			private bool _promptForWorkHistoryOnSave;

			[DataMember]
			public bool PromptForWorkHistoryOnSave {
				get { return _promptForWorkHistoryOnSave; }
				set { _promptForWorkHistoryOnSave = value; }
			}

			private bool _promptForCommentsOnRouteToSelf;

			[DataMember]
			public bool PromptForCommentsOnRouteToSelf {
				get { return _promptForCommentsOnRouteToSelf; }
				set { _promptForCommentsOnRouteToSelf = value; }
			}

			private bool _timeWorkedForWorkHistoryRequired;

			[DataMember]
			public bool TimeWorkedForWorkHistoryRequired {
				get { return _timeWorkedForWorkHistoryRequired; }
				set { _timeWorkedForWorkHistoryRequired = value; }
			}

			private bool _insertCallScriptsInWorkHistory;

			[DataMember]
			public bool InsertCallScriptsInWorkHistory {
				get { return _insertCallScriptsInWorkHistory; }
				set { _insertCallScriptsInWorkHistory = value; }
			}

			private bool _insertRouteCommentsInWorkHistory;

			[DataMember]
			public bool InsertRouteCommentsInWorkHistory {
				get { return _insertRouteCommentsInWorkHistory; }
				set { _insertRouteCommentsInWorkHistory = value; }
			}

			private bool _customerWorkHistoryEnabled;

			[DataMember]
			public bool CustomerWorkHistoryEnabled {
				get { return _customerWorkHistoryEnabled; }
				set { _customerWorkHistoryEnabled = value; }
			}

			/// <summary>
			/// The same initializer rule as in the incident section applies: Null holds for new
			/// objects, while a deserialized object missing this member gets the enum's zero value.
			/// </summary>
			private CustomerWorkHistoryInsertType _insertWorkHistoryInCustomerWorkHistory = CustomerWorkHistoryInsertType.Null;

			[DataMember]
			public CustomerWorkHistoryInsertType InsertWorkHistoryInCustomerWorkHistory {
				get { return _insertWorkHistoryInCustomerWorkHistory; }
				set { _insertWorkHistoryInCustomerWorkHistory = value; }
			}

			private bool _addWorkHistoryToClosedChangesEnabled;

			[DataMember]
			public bool AddWorkHistoryToClosedChangesEnabled {
				get { return _addWorkHistoryToClosedChangesEnabled; }
				set { _addWorkHistoryToClosedChangesEnabled = value; }
			}

			/// <summary>
			/// As in the incident section, each routing flag and its method are separate properties
			/// with no link in code.
			/// </summary>
			private bool _groupBasedRoutingEnabled;

			[DataMember]
			public bool GroupBasedRoutingEnabled {
				get { return _groupBasedRoutingEnabled; }
				set { _groupBasedRoutingEnabled = value; }
			}

			private RoutingMethod _groupBasedRoutingMethod;

			[DataMember]
			public RoutingMethod GroupBasedRoutingMethod {
				get { return _groupBasedRoutingMethod; }
				set { _groupBasedRoutingMethod = value; }
			}

			private bool _locationBasedRoutingEnabled;

			[DataMember]
			public bool LocationBasedRoutingEnabled {
				get { return _locationBasedRoutingEnabled; }
				set { _locationBasedRoutingEnabled = value; }
			}

			private RoutingMethod _locationBasedRoutingMethod;

			[DataMember]
			public RoutingMethod LocationBasedRoutingMethod {
				get { return _locationBasedRoutingMethod; }
				set { _locationBasedRoutingMethod = value; }
			}

			private bool _nameBasedRoutingEnabled;

			[DataMember]
			public bool NameBasedRoutingEnabled {
				get { return _nameBasedRoutingEnabled; }
				set { _nameBasedRoutingEnabled = value; }
			}

			private RoutingMethod _nameBasedRoutingMethod;

			[DataMember]
			public RoutingMethod NameBasedRoutingMethod {
				get { return _nameBasedRoutingMethod; }
				set { _nameBasedRoutingMethod = value; }
			}

			/// <summary>
			/// As in IncidentConfiguration, the field name differs from the property, and the
			/// property name is what is serialized. This section has no matching enabled flag.
			/// </summary>
			private UrgencyImpactMapping _defaultUrgencyImpactMappingEnabled;

			[DataMember]
			public UrgencyImpactMapping DefaultUrgencyImpactMapping {
				get { return _defaultUrgencyImpactMappingEnabled; }
				set { _defaultUrgencyImpactMappingEnabled = value; }
			}

			private bool _customFieldsEnabled;

			[DataMember]
			public bool CustomFieldsEnabled {
				get { return _customFieldsEnabled; }
				set { _customFieldsEnabled = value; }
			}

			private string _customFieldsTabName;

			[DataMember]
			public string CustomFieldsTabName {
				get { return _customFieldsTabName; }
				set { _customFieldsTabName = value; }
			}

			/// <summary>
			/// Holds an API SupportRepresentative and is null until assigned, like the incident
			/// section's default owner.
			/// </summary>
			private SupportRepresentative _defaultOwner;

			[DataMember]
			public SupportRepresentative DefaultOwner {
				get { return _defaultOwner; }
				set { _defaultOwner = value; }
			}

			/// <summary>
			/// A plain flag with no counterpart in IncidentConfiguration.
			/// </summary>
			private bool _setAssigneeAsAuthor;

			[DataMember]
			public bool SetAssigneeAsAuthor {
				get { return _setAssigneeAsAuthor; }
				set { _setAssigneeAsAuthor = value; }
			}

			private ChangeStatus _defaultStatus;

			[DataMember]
			public ChangeStatus DefaultStatus {
				get { return _defaultStatus; }
				set { _defaultStatus = value; }
			}

            /// <summary>
            /// Null until assigned and handed out by reference like the incident list. It holds
            /// ChangeStatus values, whereas IncidentStatusWhenClosedFromChange below uses
            /// IncidentStatus.
            /// </summary>
            private List<ChangeStatus> _customStatuses;
            [DataMember]
            public List<ChangeStatus> CustomStatuses
            {
                get { return _customStatuses; }
                set { _customStatuses = value; }
            }

		    /// <summary>
		    /// Nothing checks that this default appears in CustomChangeTypes; the two are set
		    /// independently.
		    /// </summary>
		    private CustomChangeType _defaultChangeType;

            [DataMember]
            public CustomChangeType DefaultChangeType
            {
                get { return _defaultChangeType; }
                set { _defaultChangeType = value; }
            }

            private List<CustomChangeType> _customChangeTypes;

            [DataMember]
            public List<CustomChangeType> CustomChangeTypes
            {
                get { return _customChangeTypes; }
                set { _customChangeTypes = value; }
            }

		    /// <summary>
		    /// The three closure settings are stored side by side. Nothing in this class links
		    /// IncidentStatusWhenClosedFromChange to this flag, so any pairing is left to the code
		    /// that reads them.
		    /// </summary>
		    private bool _closeAssociatedIncidentsOnChangeClosure;

            [DataMember]
            public bool CloseAssociatedIncidentsOnChangeClosure
            {
                get { return _closeAssociatedIncidentsOnChangeClosure; }
                set { _closeAssociatedIncidentsOnChangeClosure = value; }
            }

            /// <summary>
            /// Stores an IncidentStatus, the incident section's status type, inside the change
            /// section.
            /// </summary>
            private IncidentStatus _incidentStatusWhenClosedFromChange;

            [DataMember]
            public IncidentStatus IncidentStatusWhenClosedFromChange
            {
                get { return _incidentStatusWhenClosedFromChange; }
                set { _incidentStatusWhenClosedFromChange = value; }
            }

            private bool _closeAssociatedProblemOnChangeClosure;

            [DataMember]
            public bool CloseAssociatedProblemOnChangeClosure
            {
                get { return _closeAssociatedProblemOnChangeClosure; }
                set { _closeAssociatedProblemOnChangeClosure = value; }
            }

            private bool _customNumberEnabled;

            [DataMember]
            public bool CustomNumberEnabled
            {
                get { return _customNumberEnabled; }
                set { _customNumberEnabled = value; }
            }

            /// <summary>
            /// The three interval settings are plain ints with no unit or range enforced here; zero
            /// is what a new or unset instance holds.
            /// </summary>
            private int _defaultScheduledImplementationInterval;

            [DataMember]
            public int DefaultScheduledImplementationInterval
            {
                get { return _defaultScheduledImplementationInterval; }
                set { _defaultScheduledImplementationInterval = value; }
            }

            private int _defaultReviewInterval;

            [DataMember]
            public int DefaultReviewInterval
            {
                get { return _defaultReviewInterval; }
                set { _defaultReviewInterval = value; }
            }

            private int _defaultDueInterval;

            [DataMember]
            public int DefaultDueInterval
            {
                get { return _defaultDueInterval; }
                set { _defaultDueInterval = value; }
            }
			
			
		}

		/// <summary>
		/// Null until assigned, as are Incident and Change. A consumer must check each section
		/// before reading its settings, because a partly filled Configuration can carry any of them
		/// as null.
		/// </summary>
		private GlobalConfiguration _global;

		[DataMember]
		public GlobalConfiguration Global {
			get { return _global; }
			set { _global = value; }
		}

		/// <summary>
		/// Holds a reference, so two Configuration instances given the same IncidentConfiguration
		/// object share any change made to it.
		/// </summary>
		private IncidentConfiguration _incident;

		[DataMember]
		public IncidentConfiguration Incident {
			get { return _incident; }
			set { _incident = value; }
		}

		private ChangeConfiguration _change;

		[DataMember]
		public ChangeConfiguration Change {
			get { return _change; }
			set { _change = value; }
		}
	}
}
