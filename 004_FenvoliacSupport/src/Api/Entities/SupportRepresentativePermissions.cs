/*
 * Holds a support representative's permission flags in three nested groups, for customers,
 * incidents and changes, each a set of independent boolean switches exposed as serializable
 * properties. Nothing here checks or combines the flags. The outer object only carries one
 * instance of each group, and those three references stay null until a caller assigns them. A
 * group built with new has every flag true, so a caller must turn off whatever a representative
 * may not do. No member sets an Order, so the serializer writes them alphabetically, and
 * reordering the declarations leaves the wire format unchanged.
 */
using System.Runtime.Serialization;
using System.ServiceModel;
using Fenvolia.cSupport.Api;

namespace Fenvolia.cSupport.Api.Entities {
    /// <summary>
    /// Uses the same contract namespace as the nested groups and the other entities in this folder,
    /// so they share one XML namespace on the wire.
    /// </summary>
    [DataContract( Namespace = Global.WebApplicationNamespace )]
	public class SupportRepresentativePermissions {
        /// <summary>
        /// These three group references have no initializer and stay null until set, unlike the
        /// flags inside each group. Code that reads Customer, Incident or Change on a fresh
        /// instance must expect null.
        /// </summary>
        private CustomerPermissions _customer;
        private IncidentPermissions _incident;
        private ChangePermissions _change;

		/// <summary>
		/// A plain pass-through. Assigning null is accepted, and the member is then serialized as
		/// nil.
		/// </summary>
		[DataMember]
		public CustomerPermissions Customer {
			get { return _customer; }
			set { _customer = value; }
		}
		[DataMember]
		public IncidentPermissions Incident {
			get { return _incident; }
			set { _incident = value; }
		}
		[DataMember]
		public ChangePermissions Change {
			get { return _change; }
			set { _change = value; }
		}

        #region IncidentPermissions
		/// <summary>
		/// Holds twenty-one independent flags, each stored in its own field and read back
		/// unchanged. No property consults another, so any rule such as an "all" flag covering the
		/// "my" flags has to live in the code that reads them.
		/// </summary>
		[DataContract( Namespace = Global.WebApplicationNamespace )]
        public class IncidentPermissions {
            /// <summary>
            /// Every flag starts true when the object is built with new. DataContractSerializer
            /// does not run field initializers when it deserializes, so a flag absent from an
            /// incoming message stays false instead.
            /// </summary>
            private bool _hasViewAll = true;
            private bool _hasViewMyAssigned = true;
            private bool _hasViewMyAuthored = true;
            private bool _hasViewMyGroups = true;
			private bool _hasViewMyLocation = true;
            private bool _hasCreateNew = true;
            private bool _hasUseHierarchyTemplate = true;
            private bool _hasAddWorkHistoryToAll = true;
            /// <summary>
            /// _hasEditALL backs the HasEditAll property. The serialized name comes from the
            /// property, so renaming this field alone does not change the contract.
            /// </summary>
            private bool _hasEditALL = true;
            private bool _hasEditMyAssigned = true;
            private bool _hasEditMyAuthored = true;
            private bool _hasEditMyGroups = true;
			private bool _hasEditMyLocation = true;
            /// <summary>
            /// Only incident permissions have this flag; ChangePermissions has no customer-change
            /// flag.
            /// </summary>
            private bool _hasChangeCustomer = true;
            private bool _hasChangePriority = true;
            private bool _hasChangeStatus = true;
            private bool _hasRoute = true;
            private bool _hasRouteByGroupOnly = true;
            private bool _hasDelete = true;
            private bool _hasChangeImpact = true;
            private bool _hasChangeUrgency = true;
            #region Properties
            /// <summary>
            /// Each property below is a plain get/set over its field, with [DataMember] and no
            /// IsRequired, so a message may omit any of them without a deserialization error.
            /// </summary>
            [DataMember]
            public bool HasViewAll {
                get { return _hasViewAll; }
                set { _hasViewAll = value; }
            }
            [DataMember]
            public bool HasViewMyAssigned {
                get { return _hasViewMyAssigned; }
                set { _hasViewMyAssigned = value; }
            }
            [DataMember]
            public bool HasViewMyAuthored {
                get { return _hasViewMyAuthored; }
                set { _hasViewMyAuthored = value; }
            }
            [DataMember]
            public bool HasViewMyGroups {
                get { return _hasViewMyGroups; }
                set { _hasViewMyGroups = value; }
            }
			[DataMember]
			public bool HasViewMyLocation {
				get { return _hasViewMyLocation; }
				set { _hasViewMyLocation = value; }
			}
            [DataMember]
            public bool HasCreateNew {
                get { return _hasCreateNew; }
                set { _hasCreateNew = value; }
            }
            [DataMember]
            public bool HasUseHierarchyTemplate {
                get { return _hasUseHierarchyTemplate; }
                set { _hasUseHierarchyTemplate = value; }
            }
            [DataMember]
            public bool HasAddWorkHistoryToAll {
                get { return _hasAddWorkHistoryToAll; }
                set { _hasAddWorkHistoryToAll = value; }
            }
            [DataMember]
            public bool HasEditAll {
                get { return _hasEditALL; }
                set { _hasEditALL = value; }
            }
            [DataMember]
            public bool HasEditMyAssigned {
                get { return _hasEditMyAssigned; }
                set { _hasEditMyAssigned = value; }
            }
            [DataMember]
            public bool HasEditMyAuthored {
                get { return _hasEditMyAuthored; }
                set { _hasEditMyAuthored = value; }
            }
            [DataMember]
            public bool HasEditMyGroups {
                get { return _hasEditMyGroups; }
                set { _hasEditMyGroups = value; }
            }
			[DataMember]
			public bool HasEditMyLocation {
				get { return _hasEditMyLocation; }
				set { _hasEditMyLocation = value; }
			}
            [DataMember]
            public bool HasChangeCustomer {
                get { return _hasChangeCustomer; }
                set { _hasChangeCustomer = value; }
            }
            [DataMember]
            public bool HasChangePriority {
                get { return _hasChangePriority; }
                set { _hasChangePriority = value; }
            }
            [DataMember]
            public bool HasChangeStatus {
                get { return _hasChangeStatus; }
                set { _hasChangeStatus = value; }
            }
            [DataMember]
            public bool HasRoute {
                get { return _hasRoute; }
                set { _hasRoute = value; }
            }
            /// <summary>
            /// Stored independently of HasRoute. Both default to true, and nothing here stops both
            /// being set at once.
            /// </summary>
            [DataMember]
            public bool HasRouteByGroupOnly {
                get { return _hasRouteByGroupOnly; }
                set { _hasRouteByGroupOnly = value; }
            }
            [DataMember]
            public bool HasDelete {
                get { return _hasDelete; }
                set { _hasDelete = value; }
            }
            [DataMember]
            public bool HasChangeImpact {
                get { return _hasChangeImpact; }
                set { _hasChangeImpact = value; }
            }
            [DataMember]
            public bool HasChangeUrgency {
                get { return _hasChangeUrgency; }
                set { _hasChangeUrgency = value; }
            }
            #endregion
        }
        #endregion

        #region ChangePermissions
		/// <summary>
		/// Has the same flags as IncidentPermissions minus HasChangeCustomer, twenty in all. The
		/// two classes share no base type, so a flag added to one must be added to the other by
		/// hand if both should carry it.
		/// </summary>
		[DataContract( Namespace = Global.WebApplicationNamespace )]
        public class ChangePermissions {
            /// <summary>
            /// Has the same defaults as the incident group: all true after new, and false for any
            /// member missing from a deserialized message.
            /// </summary>
            private bool _hasViewAll = true;
            private bool _hasViewMyAssigned = true;
            private bool _hasViewMyAuthored = true;
            private bool _hasViewMyGroups = true;
			private bool _hasViewMyLocation = true;
            private bool _hasCreateNew = true;
            private bool _hasUseHierarchyTemplate = true;
            private bool _hasAddWorkHistoryToAll = true;
            private bool _hasEditALL = true;
            private bool _hasEditMyAssigned = true;
            private bool _hasEditMyAuthored = true;
            private bool _hasEditMyGroups = true;
			private bool _hasEditMyLocation = true;
            private bool _hasChangePriority = true;
            private bool _hasChangeStatus = true;
            private bool _hasRoute = true;
            private bool _hasRouteByGroupOnly = true;
            private bool _hasDelete = true;
            private bool _hasChangeImpact = true;
            private bool _hasChangeUrgency = true;
            #region Properties
            /// <summary>
            /// Each property is a direct pass-through. The members carry the same names as in the
            /// incident group, so client code can map them by name, except HasChangeCustomer, which
            /// exists only there.
            /// </summary>
            [DataMember]
            public bool HasViewAll {
                get { return _hasViewAll; }
                set { _hasViewAll = value; }
            }
            [DataMember]
            public bool HasViewMyAssigned {
                get { return _hasViewMyAssigned; }
                set { _hasViewMyAssigned = value; }
            }
            [DataMember]
            public bool HasViewMyAuthored {
                get { return _hasViewMyAuthored; }
                set { _hasViewMyAuthored = value; }
            }
            [DataMember]
            public bool HasViewMyGroups {
                get { return _hasViewMyGroups; }
                set { _hasViewMyGroups = value; }
            }
			[DataMember]
			public bool HasViewMyLocation {
				get { return _hasViewMyLocation; }
				set { _hasViewMyLocation = value; }
			}
            [DataMember]
            public bool HasCreateNew {
                get { return _hasCreateNew; }
                set { _hasCreateNew = value; }
            }
            [DataMember]
            public bool HasUseHierarchyTemplate {
                get { return _hasUseHierarchyTemplate; }
                set { _hasUseHierarchyTemplate = value; }
            }
            [DataMember]
            public bool HasAddWorkHistoryToAll {
                get { return _hasAddWorkHistoryToAll; }
                set { _hasAddWorkHistoryToAll = value; }
            }
            [DataMember]
            public bool HasEditAll {
                get { return _hasEditALL; }
                set { _hasEditALL = value; }
            }
            [DataMember]
            public bool HasEditMyAssigned {
                get { return _hasEditMyAssigned; }
                set { _hasEditMyAssigned = value; }
            }
            [DataMember]
            public bool HasEditMyAuthored {
                get { return _hasEditMyAuthored; }
                set { _hasEditMyAuthored = value; }
            }
            [DataMember]
            public bool HasEditMyGroups {
                get { return _hasEditMyGroups; }
                set { _hasEditMyGroups = value; }
            }
			[DataMember]
			public bool HasEditMyLocation {
				get { return _hasEditMyLocation; }
				set { _hasEditMyLocation = value; }
			}
            [DataMember]
            public bool HasChangePriority {
                get { return _hasChangePriority; }
                set { _hasChangePriority = value; }
            }
            [DataMember]
            public bool HasChangeStatus {
                get { return _hasChangeStatus; }
                set { _hasChangeStatus = value; }
            }
            [DataMember]
            public bool HasRoute {
                get { return _hasRoute; }
                set { _hasRoute = value; }
            }
            [DataMember]
            public bool HasRouteByGroupOnly {
                get { return _hasRouteByGroupOnly; }
                set { _hasRouteByGroupOnly = value; }
            }
            [DataMember]
            public bool HasDelete {
                get { return _hasDelete; }
                set { _hasDelete = value; }
            }
            [DataMember]
            public bool HasChangeImpact {
                get { return _hasChangeImpact; }
                set { _hasChangeImpact = value; }
            }
            [DataMember]
            public bool HasChangeUrgency {
                get { return _hasChangeUrgency; }
                set { _hasChangeUrgency = value; }
            }
            #endregion
        }
        #endregion

        #region CustomerPermissions
		/// <summary>
		/// Holds seven customer flags with a single edit switch, rather than the scoped view and
		/// edit sets of the other two groups. HasCreateNewFromIncident is stored apart from
		/// HasCreateNew, and nothing here makes one depend on the other.
		/// </summary>
		[DataContract( Namespace = Global.WebApplicationNamespace )]
        public class CustomerPermissions {
            /// <summary>
            /// All seven start true after new. As with the other groups, deserialization leaves an
            /// absent member false.
            /// </summary>
            private bool _hasViewAll = true;
            private bool _hasCreateNew = true;
            private bool _hasCreateNewFromIncident = true;
            private bool _hasEdit = true;
            private bool _hasChangeEudPassword = true;
            private bool _hasChangeEudAccess = true;
            private bool _hasDelete = true;
            #region Properties
            /// <summary>
            /// This is the only view flag in this group; there are no assigned, authored, group or
            /// location variants as in the other two.
            /// </summary>
            [DataMember]
            public bool HasViewAll {
                get { return _hasViewAll; }
                set { _hasViewAll = value; }
            }
            [DataMember]
            public bool HasCreateNew {
                get { return _hasCreateNew; }
                set { _hasCreateNew = value; }
            }
            [DataMember]
            public bool HasCreateNewFromIncident {
                get { return _hasCreateNewFromIncident; }
                set { _hasCreateNewFromIncident = value; }
            }
            [DataMember]
            public bool HasEdit {
                get { return _hasEdit; }
                set { _hasEdit = value; }
            }
            /// <summary>
            /// Independent of HasChangeEudAccess; each is read and written on its own.
            /// </summary>
            [DataMember]
            public bool HasChangeEudPassword {
                get { return _hasChangeEudPassword; }
                set { _hasChangeEudPassword = value; }
            }
            [DataMember]
            public bool HasChangeEudAccess {
                get { return _hasChangeEudAccess; }
                set { _hasChangeEudAccess = value; }
            }
            /// <summary>
            /// Shares its name with the HasDelete flags of the other groups but is a separate
            /// value, so clearing one does not touch the others.
            /// </summary>
            [DataMember]
            public bool HasDelete {
                get { return _hasDelete; }
                set { _hasDelete = value; }
            }
            #endregion
        }
        #endregion
	}
}
