/*
 * Exposes static read operations that return IncidentCollection results or counts, each one
 * handing its arguments to a new IncidentCollectionProvider. Every method that reaches the
 * provider opens it in a using block, makes one call and lets the block dispose it, so no provider
 * state is shared between calls. Many methods first pass loadSpan to ServiceBase.ValidateLoadSpan,
 * and the status-filtered Get overloads also reject IncidentStatusTypes.None before any provider
 * is created. Several overloads fill in a fixed status mask of Active, Closed, Pending and
 * Waiting, or a null entity, when the caller omits one.
 */
using System;
using System.Text;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;
using mivaTix.Framework.Web;

namespace Fenvolia.cSupport.Services {
    /// <summary>
    /// Service for retrieving <see cref="IncidentCollection"/> instances.
    /// </summary>
    public class IncidentCollectionService : ServiceBase {
        /// <summary>
        /// Private constructor: the class is used only through its static members and cannot be
        /// instantiated from outside.
        /// </summary>
        private IncidentCollectionService() {
        }

        #region Get
        /// <summary>
        /// Unfiltered load; the span goes through ValidateLoadSpan before the provider is
        /// constructed, the same order used by every validating method here.
        /// </summary>
        public static IncidentCollection Get(IncidentLoadSpan loadSpan) {
            ServiceBase.ValidateLoadSpan(loadSpan, "loadSpan");
            using (IncidentCollectionProvider provider = new IncidentCollectionProvider()) {
                return provider.Get(loadSpan);
            }
        }

        /// <summary>
        /// The null check on query runs ahead of the load span check, so a null query is reported
        /// with ArgumentNullException before the span is looked at.
        /// </summary>
        public static IncidentCollection Get(EntityQuery query, IncidentLoadSpan loadSpan) {
            if (query == null) {
                throw new ArgumentNullException("query");
            }
            ServiceBase.ValidateLoadSpan(loadSpan, "loadSpan");
            using (IncidentCollectionProvider provider = new IncidentCollectionProvider()) {
                return provider.Get(query, loadSpan);
            }
        }

        /// <summary>
        /// Same as the two-argument query overload, but commandTimeout is forwarded untouched; this
        /// layer does not check its range, so zero or negative values reach the provider as given.
        /// </summary>
        public static IncidentCollection Get(EntityQuery query, IncidentLoadSpan loadSpan, int commandTimeout) {
            if (query == null) {
                throw new ArgumentNullException("query");
            }
            ServiceBase.ValidateLoadSpan(loadSpan, "loadSpan");
            using (IncidentCollectionProvider provider = new IncidentCollectionProvider()) {
                return provider.Get(query, loadSpan, commandTimeout);
            }
        }

        public static IncidentCollection Get(int[] identifiers, IncidentLoadSpan loadSpan) {
            // An empty identifier array short-circuits: a new empty IncidentCollection is returned
            // without validating loadSpan or creating a provider. For example, Get(new int[0],
            // span) yields an empty collection whatever span is passed.
            if (identifiers.Length <= 0) {
                return new IncidentCollection();
            }
            ServiceBase.ValidateLoadSpan(loadSpan, "loadSpan");
            using (IncidentCollectionProvider provider = new IncidentCollectionProvider()) {
                return provider.Get(identifiers, loadSpan);
            }
        }

        /// <summary>
        /// Validates the span, then requires a status mask other than None; the provider receives a
        /// null entity, which is the only difference from the overload that takes an entity.
        /// </summary>
        public static IncidentCollection Get(IncidentLoadSpan loadSpan, IncidentStatusTypes incidentStatusTypes) {
            ServiceBase.ValidateLoadSpan(loadSpan, "loadSpan");
            // The test compares the whole value with None, so any mask with at least one flag set,
            // such as Active alone, passes.
            if (incidentStatusTypes == IncidentStatusTypes.None) {
                throw new ArgumentException("An IncidentStatusTypes other than None must be specified.", "incidentStatusTypes");
            }
            using (IncidentCollectionProvider provider = new IncidentCollectionProvider()) {
                return provider.Get(loadSpan, incidentStatusTypes, null);
            }
        }

        /// <summary>
        /// entity is not null-checked at this layer; passing null gives the same call the shorter
        /// overload makes.
        /// </summary>
        public static IncidentCollection Get(IncidentLoadSpan loadSpan, IncidentStatusTypes incidentStatusTypes, EntityBase entity) {
            ServiceBase.ValidateLoadSpan(loadSpan, "loadSpan");
            if (incidentStatusTypes == IncidentStatusTypes.None) {
                throw new ArgumentException("An IncidentStatusTypes other than None must be specified.", "incidentStatusTypes");
            }
            using (IncidentCollectionProvider provider = new IncidentCollectionProvider()) {
                return provider.Get(loadSpan, incidentStatusTypes, entity);
            }
        }

        /// <summary>
        /// Unlike Get(query, loadSpan), entityQuery is not null-checked here; after the span and
        /// status checks it goes straight to the provider.
        /// </summary>
        public static IncidentCollection Get(EntityQuery entityQuery, IncidentLoadSpan loadSpan, IncidentStatusTypes incidentStatusTypes) {
            ServiceBase.ValidateLoadSpan(loadSpan, "loadSpan");
            if (incidentStatusTypes == IncidentStatusTypes.None) {
                throw new ArgumentException("An IncidentStatusTypes other than None must be specified.", "incidentStatusTypes");
            }
            using (IncidentCollectionProvider provider = new IncidentCollectionProvider()) {
                return provider.Get(entityQuery, loadSpan, incidentStatusTypes);
            }
        }

        /// <summary>
        /// idList is a string handed to the provider as is, with no null or empty check here,
        /// unlike Get(int[], ...), which handles an empty array itself.
        /// </summary>
        public static IncidentCollection GetByIds(IncidentLoadSpan loadSpan, IncidentStatusTypes incidentStatusTypes, string idList) {
            ServiceBase.ValidateLoadSpan(loadSpan, "loadSpan");
            if (incidentStatusTypes == IncidentStatusTypes.None) {
                throw new ArgumentException("An IncidentStatusTypes other than None must be specified.", "incidentStatusTypes");
            }
            using (IncidentCollectionProvider provider = new IncidentCollectionProvider()) {
                return provider.GetByIds(loadSpan, incidentStatusTypes, idList);
            }
        }
        #endregion

        #region Count
        /// <summary>
        /// Delegates with a null query, so the result is whatever the provider counts when no query
        /// is given.
        /// </summary>
        public static int GetCount() {
            return GetCount(null);
        }

        public static int GetCount(EntityQuery query) {
            // query is deliberately not null-checked, because GetCount() relies on passing null
            // through this overload.
            using (IncidentCollectionProvider provider = new IncidentCollectionProvider()) {
                return provider.GetCollectionCount(query);
            }
        }
        #endregion

        #region Get - Unrelated Incident
        /// <summary>
        /// The four GetUnrelatedIncidents overloads end in the same provider call; those without a
        /// status argument supply Active | Closed | Pending | Waiting, and those without an entity
        /// supply null.
        /// </summary>
        public static IncidentCollection GetUnrelatedIncidents(int currentIncidentNum, IncidentLoadSpan loadSpan, AuthorizationRoles roles, SupportRepresentative rep) {
            ServiceBase.ValidateLoadSpan(loadSpan, "loadSpan");
            using (IncidentCollectionProvider provider = new IncidentCollectionProvider()) {
                return provider.GetUnrelatedIncidents(currentIncidentNum, loadSpan, roles, rep, IncidentStatusTypes.Active | IncidentStatusTypes.Closed | IncidentStatusTypes.Pending | IncidentStatusTypes.Waiting, null);
            }
        }

        /// <summary>
        /// status is forwarded without the None check the status-filtered Get overloads make, so
        /// IncidentStatusTypes.None reaches the provider.
        /// </summary>
        public static IncidentCollection GetUnrelatedIncidents(int currentIncidentNum, IncidentLoadSpan loadSpan, AuthorizationRoles roles, SupportRepresentative rep, IncidentStatusTypes status) {
            ServiceBase.ValidateLoadSpan(loadSpan, "loadSpan");
            using (IncidentCollectionProvider provider = new IncidentCollectionProvider()) {
                return provider.GetUnrelatedIncidents(currentIncidentNum, loadSpan, roles, rep, status, null);
            }
        }

        public static IncidentCollection GetUnrelatedIncidents(int currentIncidentNum, IncidentLoadSpan loadSpan, AuthorizationRoles roles, SupportRepresentative rep, EntityBase entity) {
            ServiceBase.ValidateLoadSpan(loadSpan, "loadSpan");
            using (IncidentCollectionProvider provider = new IncidentCollectionProvider()) {
                return provider.GetUnrelatedIncidents(currentIncidentNum, loadSpan, roles, rep, IncidentStatusTypes.Active | IncidentStatusTypes.Closed | IncidentStatusTypes.Pending | IncidentStatusTypes.Waiting, entity);
            }
        }

        public static IncidentCollection GetUnrelatedIncidents(int currentIncidentNum, IncidentLoadSpan loadSpan, AuthorizationRoles roles, SupportRepresentative rep, IncidentStatusTypes status, EntityBase entity) {
            ServiceBase.ValidateLoadSpan(loadSpan, "loadSpan");
            using (IncidentCollectionProvider provider = new IncidentCollectionProvider()) {
                return provider.GetUnrelatedIncidents(currentIncidentNum, loadSpan, roles, rep, status, entity);
            }
        }
        #endregion

        #region Get - Unassociated Incident
        /// <summary>
        /// Same defaulting scheme as GetUnrelatedIncidents: the four-flag mask when no status is
        /// given and a null entity when none is given; workItem itself is not null-checked here.
        /// </summary>
        public static IncidentCollection GetUnassociatedIncidentsForWorkItem(EntityBase workItem, IncidentLoadSpan loadSpan, AuthorizationRoles roles, SupportRepresentative rep) {
            ServiceBase.ValidateLoadSpan(loadSpan, "loadSpan");
            using (IncidentCollectionProvider provider = new IncidentCollectionProvider()) {
                return provider.GetUnassociatedIncidentsForWorkItem(workItem, loadSpan, roles, rep, IncidentStatusTypes.Active | IncidentStatusTypes.Closed | IncidentStatusTypes.Pending | IncidentStatusTypes.Waiting, null);
            }
        }

        /// <summary>
        /// As with the unrelated lookups, status is forwarded without any None check.
        /// </summary>
        public static IncidentCollection GetUnassociatedIncidentsForWorkItem(EntityBase workItem, IncidentLoadSpan loadSpan, AuthorizationRoles roles, SupportRepresentative rep, IncidentStatusTypes status) {
            ServiceBase.ValidateLoadSpan(loadSpan, "loadSpan");
            using (IncidentCollectionProvider provider = new IncidentCollectionProvider()) {
                return provider.GetUnassociatedIncidentsForWorkItem(workItem, loadSpan, roles, rep, status, null);
            }
        }

        public static IncidentCollection GetUnassociatedIncidentsForWorkItem(EntityBase workItem, IncidentLoadSpan loadSpan, AuthorizationRoles roles, SupportRepresentative rep, EntityBase entity) {
            ServiceBase.ValidateLoadSpan(loadSpan, "loadSpan");
            using (IncidentCollectionProvider provider = new IncidentCollectionProvider()) {
                return provider.GetUnassociatedIncidentsForWorkItem(workItem, loadSpan, roles, rep, IncidentStatusTypes.Active | IncidentStatusTypes.Closed | IncidentStatusTypes.Pending | IncidentStatusTypes.Waiting, entity);
            }
        }

        public static IncidentCollection GetUnassociatedIncidentsForWorkItem(EntityBase workItem, IncidentLoadSpan loadSpan, AuthorizationRoles roles, SupportRepresentative rep, IncidentStatusTypes status, EntityBase entity) {
            ServiceBase.ValidateLoadSpan(loadSpan, "loadSpan");
            using (IncidentCollectionProvider provider = new IncidentCollectionProvider()) {
                return provider.GetUnassociatedIncidentsForWorkItem(workItem, loadSpan, roles, rep, status, entity);
            }
        }
        #endregion

        #region Get - Associated
        /// <summary>
        /// The three associated-incident lookups forward their entity and loadSpan without calling
        /// ValidateLoadSpan and without null checks on problem, change or purchase.
        /// </summary>
        public static IncidentCollection GetProblemRelatedIncidents(Problem problem, IncidentLoadSpan loadSpan) {
            using (IncidentCollectionProvider provider = new IncidentCollectionProvider()) {
                return provider.GetProblemRelatedIncidents(problem, loadSpan);
            }
        }

        public static IncidentCollection GetChangeAssociatedIncidents(Change change, IncidentLoadSpan loadSpan) {
            using (IncidentCollectionProvider provider = new IncidentCollectionProvider()) {
                return provider.GetChangeAssociatedIncidents(change, loadSpan);
            }
        }

        public static IncidentCollection GetPurchaseAssociatedIncidents(Purchase purchase, IncidentLoadSpan loadSpan) {
            using (IncidentCollectionProvider provider = new IncidentCollectionProvider()) {
                return provider.GetPurchaseAssociatedIncidents(purchase, loadSpan);
            }
        }
        #endregion

        #region Get - Related
        /// <summary>
        /// Of the lookups in this region, only GetImmediateChildren passes its load span through
        /// ValidateLoadSpan; the others forward their arguments directly.
        /// </summary>
        public static IncidentCollection GetIncidentsForEud(int eudIdentifier, EntityQuery query, IncidentLoadSpan loadSpan) {
            using (IncidentCollectionProvider provider = new IncidentCollectionProvider()) {
                return provider.GetIncidentsForEud(eudIdentifier, query, loadSpan);
            }
        }

        /// <summary>
        /// Count counterpart of GetIncidentsForEud: it takes the same identifier and query but no
        /// load span.
        /// </summary>
        public static int GetIncidentsForEudCount(int eudIdentifier, EntityQuery query) {
            using (IncidentCollectionProvider provider = new IncidentCollectionProvider()) {
                return provider.GetIncidentsForEudCount(eudIdentifier, query);
            }
        }

        /// <summary>
        /// Uses its own provider instance, separate from GetBaseIncidentChildren, so a count taken
        /// first and a collection loaded afterwards are two independent reads.
        /// </summary>
        public static int GetBaseIncidentChildCount(Incident incident) {
            using (IncidentCollectionProvider provider = new IncidentCollectionProvider()) {
                return provider.GetBaseIncidentChildCount(incident);
            }
        }

        public static IncidentCollection GetBaseIncidentChildren(Incident incident, IncidentLoadSpan loadSpan) {
            using (IncidentCollectionProvider provider = new IncidentCollectionProvider()) {
                return provider.GetBaseIncidentChildren(incident, loadSpan);
            }
        }

        public static IncidentCollection GetImmediateChildren(Incident parent, IncidentLoadSpan loadSpan) {
            ServiceBase.ValidateLoadSpan(loadSpan, "loadSpan");
            using (IncidentCollectionProvider provider = new IncidentCollectionProvider()) {
                return provider.GetImmediateChildren(parent, loadSpan);
            }
        }
        #endregion

        #region Get - Incident Pending Approval
        /// <summary>
        /// Takes only a load span; which incidents count as pending approval is decided entirely by
        /// the provider.
        /// </summary>
        public static IncidentCollection GetIncidentsPendingApproval(IncidentLoadSpan loadSpan) {
            ServiceBase.ValidateLoadSpan(loadSpan, "loadSpan");
            using (IncidentCollectionProvider provider = new IncidentCollectionProvider()) {
                return provider.GetIncidentsPendingApproval(loadSpan);
            }
        }

        /// <summary>
        /// Supplies a new default EntityQuery rather than null, so the provider always receives a
        /// query object from this overload.
        /// </summary>
        public static IncidentCollection GetIncidentsRequiringCustomerApproval(IncidentLoadSpan loadSpan, int customerId) {
            return GetIncidentsRequiringCustomerApproval(loadSpan, new EntityQuery(), customerId);
        }

        /// <summary>
        /// Gets all incidents that belong to specified customer and need customer approval.
        /// </summary>
        public static IncidentCollection GetIncidentsRequiringCustomerApproval(IncidentLoadSpan loadSpan, EntityQuery query, int customerId) {
            ServiceBase.ValidateLoadSpan(loadSpan, "loadSpan");
            using (IncidentCollectionProvider provider = new IncidentCollectionProvider()) {
                return provider.GetIncidentsRequiringCustomerApproval(loadSpan, query, customerId);
            }
        }

        /// <summary>
        /// Gets all incidents for a given rep id that need a rep approval.
        /// </summary>
        public static IncidentCollection GetIncidentsPendingRepsApproval(int repId, EntityQuery query, IncidentLoadSpan loadSpan) {
            ServiceBase.ValidateLoadSpan(loadSpan, "loadSpan");
            using (IncidentCollectionProvider provider = new IncidentCollectionProvider()) {
                return provider.GetIncidentsPendingRepsApproval(repId, query, loadSpan);
            }
        }

        /// <summary>
        /// Gets the count of all incidents that need approval by a given rep
        /// </summary>
        public static int GetIncidentsPendingRepsApprovalCount(int repId, EntityQuery query) {
            // Count counterpart of GetIncidentsPendingRepsApproval; it opens its own provider and
            // takes no load span, so no ValidateLoadSpan call is made.
            using (IncidentCollectionProvider provider = new IncidentCollectionProvider()) {
                return provider.GetIncidentsPendingRepsApprovalCount(repId, query);
            }
        }
        #endregion

        #region Get Incident From Query
        /// <summary>
        /// Only loadSpan is validated; query, rep, statuses and querySelector are forwarded
        /// unchecked, and statuses may be None here.
        /// </summary>
        public static IncidentCollection GetIncidentsForPortal(IncidentLoadSpan loadSpan, EntityQuery query, SupportRepresentative rep, IncidentStatusTypes statuses, IncidentViewerQueryType querySelector) {
            ServiceBase.ValidateLoadSpan(loadSpan, "loadSpan");
            using (IncidentCollectionProvider provider = new IncidentCollectionProvider()) {
                return provider.GetIncidentsForPortal(loadSpan, query, rep, statuses, querySelector);
            }
        }

        /// <summary>
        /// Matching count for the portal view; it takes neither query nor load span, so it cannot
        /// be narrowed by the same EntityQuery as the collection call.
        /// </summary>
        public static int GetIncidentsForPortalCount(SupportRepresentative rep, IncidentStatusTypes statuses, IncidentViewerQueryType querySelector) {
            using (IncidentCollectionProvider provider = new IncidentCollectionProvider()) {
                return provider.GetIncidentsForPortalCount(rep, statuses, querySelector);
            }
        }
        #endregion

        #region Get Related Incidents
        public static IncidentCollection GetByCategory(Category category, IncidentLoadSpan loadSpan) {
            // Default mask Active | Closed | Pending | Waiting, the same four flags the other
            // defaulting overloads in this class use.
            IncidentStatusTypes types = IncidentStatusTypes.Active | IncidentStatusTypes.Closed | IncidentStatusTypes.Pending | IncidentStatusTypes.Waiting;
            return GetByCategory(category, loadSpan, types);
        }

        /// <summary>
        /// types is not checked against None here, unlike the status-filtered Get overloads; the
        /// provider is opened only in this overload.
        /// </summary>
        public static IncidentCollection GetByCategory(Category category, IncidentLoadSpan loadSpan, IncidentStatusTypes types) {
            ServiceBase.ValidateLoadSpan(loadSpan, "loadSpan");
            using (IncidentCollectionProvider provider = new IncidentCollectionProvider()) {
                return provider.GetByCategory(category, loadSpan, types);
            }
        }
        #endregion

        #region Get - Configuration Items
        /// <summary>
        /// Validates only the load span; configurationItem, statusTypes, roles and rep go to the
        /// provider as given.
        /// </summary>
        public static IncidentCollection GetIncidentsForConfigurationItems(ConfigurationItem configurationItem, IncidentLoadSpan loadSpan, IncidentStatusTypes statusTypes, AuthorizationRoles roles, SupportRepresentative rep) {
            ServiceBase.ValidateLoadSpan(loadSpan, "loadSpan");
            using (IncidentCollectionProvider provider = new IncidentCollectionProvider()) {
                return provider.GetIncidentsForConfigurationItems(configurationItem, loadSpan, statusTypes, roles, rep);
            }
        }

        /// <summary>
        /// Returns nothing, so whatever the provider produces can reach the caller only through the
        /// whereClause builder the caller passes in and keeps a reference to.
        /// </summary>
        public static void FilterResults(AuthorizationRoles roles, SupportRepresentative rep, StringBuilder whereClause) {
            using (IncidentCollectionProvider provider = new IncidentCollectionProvider()) {
                provider.FilterResults(roles, rep, whereClause);
            }
        }
        #endregion
    }
}
