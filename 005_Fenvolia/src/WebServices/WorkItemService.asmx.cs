/*
 * Serves paged lists and counts of a customer's incidents, problems, changes and purchases over
 * SOAP, choosing the record kind from an integer query type. Both web methods look up the end-user
 * desktop by URL to learn which statuses to show. They then build an EntityQuery of status and
 * owner filters and call the matching collection service. GetCollection adds paging and sorting
 * and converts each entity to its web-service counterpart, while GetCount asks for a total
 * instead. The pending-approval query types skip the status filters and pass the customer id to
 * dedicated approval lookups. The XmlInclude attributes let the untyped ArrayList carry the four
 * converted entity types when it is serialized.
 */
namespace Fenvolia.WebServices {
    using Fenvolia.cSupport;
    using Fenvolia.cSupport.DomainObjects;
    using Fenvolia.cSupport.Entities;
    using Fenvolia.cSupport.Services;
    using Fenvolia.cSupport.WebServices.Entities;
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Web;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using WorkItemViewerQueryType = Fenvolia.cSupport.WebServices.Entities.WorkItemViewerQueryType;
    using IncidentStatus = Fenvolia.cSupport.Entities.IncidentStatus;
    using ProblemStatus = Fenvolia.cSupport.Entities.ProblemStatus;
    using ChangeStatus = Fenvolia.cSupport.Entities.ChangeStatus;
    using PurchaseStatus = Fenvolia.cSupport.Entities.PurchaseStatus;
    
    
    /// <summary>
    ///  Provides a web service to get a list and count of selfservice work items.
    /// </summary>
    [WebService(Namespace="http://tempuri.org/")]
    [WebServiceBinding(ConformsTo=WsiProfiles.BasicProfile1_1)]
    [ToolboxItem(false)]
    [XmlInclude(typeof(Fenvolia.cSupport.WebServices.Entities.Incident))]
    [XmlInclude(typeof(Fenvolia.cSupport.WebServices.Entities.Problem))]
    [XmlInclude(typeof(Fenvolia.cSupport.WebServices.Entities.Change))]
    [XmlInclude(typeof(Fenvolia.cSupport.WebServices.Entities.Purchase))]
    public class WorkItemService : System.Web.Services.WebService {
        
        #region Web Methods
        
        /// <summary>
        /// Get a list of work items
        /// </summary>
        /// <returns>
        /// Returns an ArrayList 
        /// </returns>
        [WebMethod(Description="Get a list of work items.")]
        public ArrayList GetCollection(int queryType, int customerId, string eudUrl, string sortExpression, int maximumRows, int startRowIndex) {
            // Created up front so that every early exit returns this list empty rather than null,
            // whether the input is invalid or the query type is unmatched.
            ArrayList items = new ArrayList();
            // Ensure we have a customer
            if (((customerId > 0) 
                        && (((WorkItemViewerQueryType)(queryType)) != WorkItemViewerQueryType.Null))) {
                // The desktop is looked up for every query type, but only the four status-filtered
                // cases read its configuration.
                EndUserDesktop eud = EndUserDesktopService.FindByURL(eudUrl);
                // Holds the identifiers of the statuses the desktop is set to display; whichever
                // status-filtered case runs fills it.
                System.Collections.Generic.List<int> statusIdentifiers = new System.Collections.Generic.List<int>();
                EntityQuery eq = new EntityQuery();
                // Paging and sorting go on the same query object that the approval lookups
                // receive, so their results are paged too. For example, startRowIndex 20 with
                // maximumRows 10 asks for the third page of ten.
                eq.EnablePaging = true;
                eq.SortExpression = sortExpression;
                eq.StartRowIndex = startRowIndex;
                eq.MaximumRows = maximumRows;
                // The int is compared with enum values cast to int. A value that passes the Null
                // check but matches no case skips every branch and leaves the list empty.
                switch (queryType) {
                    case ((int)(WorkItemViewerQueryType.Incidents)):
                        // Example: if the desktop displays incident statuses with identifiers 1
                        // and 3, the filters become Status.Identifier In [1, 3] plus
                        // Customer.Identifier Is customerId.
                        foreach (IncidentStatus status in eud.Incident.IncidentStatusesToDisplay) {
                            statusIdentifiers.Add(status.Identifier);
                        }
                        // Ensure we have ids to query on
                        if ((statusIdentifiers.Count == 0)) {
                            // An empty display list means no status qualifies, so the method
                            // returns before any filter or query is built.
                            return items;
                        }
                        eq.SearchFilters.Add(new EntityQuery.SearchFilterCriteria("Status.Identifier", EntityQuery.SearchFilterCondition.In, statusIdentifiers.ToArray()));
                        eq.SearchFilters.Add(new EntityQuery.SearchFilterCriteria("Customer.Identifier", EntityQuery.SearchFilterCondition.Is, customerId));
                        // The shared work-item load span is cast to the incident type; an explicit
                        // reference cast like this throws InvalidCastException if another type
                        // comes back.
                        Fenvolia.cSupport.Entities.LoadSpans.IncidentLoadSpan incidentLoadSpan = ((Fenvolia.cSupport.Entities.LoadSpans.IncidentLoadSpan)(Fenvolia.cSupport.Services.WorkItemService.GetWorkItemLoadSpan(Fenvolia.cSupport.Entities.EntityTypes.Incident)));
                        // Turns on loading of IssueDescription so that it is populated on the
                        // incidents before they are converted.
                        incidentLoadSpan.IssueDescription.Load = true;
                        Fenvolia.cSupport.Entities.Collections.IncidentCollection incidentCollection = Fenvolia.cSupport.Services.IncidentCollectionService.Get(eq, incidentLoadSpan);
                        foreach (Fenvolia.cSupport.Entities.Incident incident in incidentCollection) {
                            // The explicit conversion stores the web-service Incident type, one of
                            // the types the class's XmlInclude attributes declare for
                            // serialization.
                            items.Add(((cSupport.WebServices.Entities.Incident)(incident)));
                        }
                        break;
                    case ((int)(WorkItemViewerQueryType.IncidentsPendingMyApproval)):
                        // Reassigns the incidentLoadSpan declared in the Incidents case. Switch
                        // sections share one scope, so that declaration has to stay in an earlier
                        // section.
                        incidentLoadSpan = ((Fenvolia.cSupport.Entities.LoadSpans.IncidentLoadSpan)(Fenvolia.cSupport.Services.WorkItemService.GetWorkItemLoadSpan(Fenvolia.cSupport.Entities.EntityTypes.Incident)));
                        incidentLoadSpan.IssueDescription.Load = true;
                        // No status or customer filter is added here; the customer id goes to the
                        // approval lookup together with the paged query.
                        Fenvolia.cSupport.Entities.Collections.IncidentCollection incidentCollectionRequiresCustomerApproval = Fenvolia.cSupport.Services.IncidentCollectionService.GetIncidentsRequiringCustomerApproval(incidentLoadSpan, eq, customerId);
                        foreach (Fenvolia.cSupport.Entities.Incident incident in incidentCollectionRequiresCustomerApproval) {
                            items.Add(((cSupport.WebServices.Entities.Incident)(incident)));
                        }
                        break;
                    case ((int)(WorkItemViewerQueryType.Problems)):
                        ProblemService problemService = new ProblemService();
                        // Problems take their load span from a ProblemService instance rather than
                        // from the shared work-item load span.
                        Fenvolia.cSupport.Entities.LoadSpans.ProblemLoadSpan problemLoadSpan = problemService.GetProblemLoadSpan();
                        foreach (Fenvolia.cSupport.Entities.ProblemStatus status in eud.Problem.ProblemStatusesToDisplay) {
                            statusIdentifiers.Add(status.Identifier);
                        }
                        // Ensure we have ids to query on
                        if ((statusIdentifiers.Count == 0)) {
                            return items;
                        }
                        eq.SearchFilters.Add(new EntityQuery.SearchFilterCriteria("Status.Identifier", EntityQuery.SearchFilterCondition.In, statusIdentifiers.ToArray()));
                        // Problems are not limited to the customer. Besides the status filter,
                        // only records whose PublishedStatus equals 2 are returned.
                        eq.SearchFilters.Add(new EntityQuery.SearchFilterCriteria("PublishedStatus", EntityQuery.SearchFilterCondition.Is, 2));
                        Fenvolia.cSupport.Entities.Collections.ProblemCollection problemCollection = Fenvolia.cSupport.Services.ProblemCollectionService.Get(eq, problemLoadSpan);
                        foreach (Fenvolia.cSupport.Entities.Problem problem in problemCollection) {
                            items.Add(((cSupport.WebServices.Entities.Problem)(problem)));
                        }
                        break;
                    case ((int)(WorkItemViewerQueryType.Changes)):
                        foreach (ChangeStatus status in eud.Change.StatusesToDisplay) {
                            statusIdentifiers.Add(status.Identifier);
                        }
                        // Ensure we have ids to query on
                        if ((statusIdentifiers.Count == 0)) {
                            return items;
                        }
                        eq.SearchFilters.Add(new EntityQuery.SearchFilterCriteria("Status.Identifier", EntityQuery.SearchFilterCondition.In, statusIdentifiers.ToArray()));
                        eq.SearchFilters.Add(new EntityQuery.SearchFilterCriteria("Customer.Identifier", EntityQuery.SearchFilterCondition.Is, customerId));
                        // Both changeService and changeLoadSpan, declared here, are reassigned and
                        // reused by the ChangesPendingMyApproval case below.
                        ChangeService changeService = new ChangeService();
                        Fenvolia.cSupport.Entities.LoadSpans.ChangeLoadSpan changeLoadSpan = changeService.GetChangeLoadSpan();
                        Fenvolia.cSupport.Entities.Collections.ChangeCollection changeCollection = Fenvolia.cSupport.Services.ChangeCollectionService.Get(eq, changeLoadSpan);
                        foreach (Fenvolia.cSupport.Entities.Change change in changeCollection) {
                            items.Add(((cSupport.WebServices.Entities.Change)(change)));
                        }
                        break;
                    case ((int)(WorkItemViewerQueryType.ChangesPendingMyApproval)):
                        changeService = new ChangeService();
                        changeLoadSpan = changeService.GetChangeLoadSpan();
                        Fenvolia.cSupport.Entities.Collections.ChangeCollection changeCollectionRequiresCustomerApproval = Fenvolia.cSupport.Services.ChangeCollectionService.GetChangesRequiringCustomerApproval(changeLoadSpan, eq, customerId);
                        foreach (Fenvolia.cSupport.Entities.Change change in changeCollectionRequiresCustomerApproval) {
                            items.Add(((cSupport.WebServices.Entities.Change)(change)));
                        }
                        break;
                    case ((int)(WorkItemViewerQueryType.Purchases)):
                        foreach (PurchaseStatus status in eud.Purchase.StatusesToDisplay) {
                            statusIdentifiers.Add(status.Identifier);
                        }
                        // Ensure we have ids to query on
                        if ((statusIdentifiers.Count == 0)) {
                            return items;
                        }
                        eq.SearchFilters.Add(new EntityQuery.SearchFilterCriteria("Status.Identifier", EntityQuery.SearchFilterCondition.In, statusIdentifiers.ToArray()));
                        // Purchases match the customer through CustomerRecipient.Identifier rather
                        // than Customer.Identifier.
                        eq.SearchFilters.Add(new EntityQuery.SearchFilterCriteria("CustomerRecipient.Identifier", EntityQuery.SearchFilterCondition.Is, customerId));
                        PurchaseService purchaseService = new PurchaseService();
                        Fenvolia.cSupport.Entities.LoadSpans.PurchaseLoadSpan purchaseLoadSpan = purchaseService.GetPurchaseLoadSpan();
                        Fenvolia.cSupport.Entities.Collections.PurchaseCollection purchaseCollection = Fenvolia.cSupport.Services.PurchaseCollectionService.Get(eq, purchaseLoadSpan);
                        foreach (Fenvolia.cSupport.Entities.Purchase purchase in purchaseCollection) {
                            items.Add(((cSupport.WebServices.Entities.Purchase)(purchase)));
                        }
                        break;
                    case ((int)(WorkItemViewerQueryType.PurchaseRequestsPendingMyApproval)):
                        // Unlike the Purchases case, this approval lookup uses the shared
                        // work-item load span, cast to PurchaseLoadSpan.
                        Fenvolia.cSupport.Entities.LoadSpans.PurchaseLoadSpan purchaseLoadSpanRequiresCustomerApproval = ((Fenvolia.cSupport.Entities.LoadSpans.PurchaseLoadSpan)(Fenvolia.cSupport.Services.WorkItemService.GetWorkItemLoadSpan(Fenvolia.cSupport.Entities.EntityTypes.Purchase)));
                        Fenvolia.cSupport.Entities.Collections.PurchaseCollection purchaseCollectionRequiresCustomerApproval = Fenvolia.cSupport.Services.PurchaseCollectionService.GetPurchasesRequiringCustomerApproval(purchaseLoadSpanRequiresCustomerApproval, eq, customerId);
                        foreach (Fenvolia.cSupport.Entities.Purchase purchase in purchaseCollectionRequiresCustomerApproval) {
                            items.Add(((cSupport.WebServices.Entities.Purchase)(purchase)));
                        }
                        break;
                }
            }
            // Returns whatever the matched case added; a case that returned early for an empty
            // status list never reaches this line.
            return items;
        }
        
        /// <summary>
        /// Get a count of work items
        /// </summary>
        /// <returns>
        /// Returns an int 
        /// </returns>
        [WebMethod(Description="Get a count of work items.")]
        public int GetCount(int queryType, int customerId, string eudUrl) {
            // Stays zero when the customer id is not positive, the query type is Null, or no case
            // matches.
            int count = 0;
            // Ensure we have a customer
            if (((customerId > 0) 
                        && (((WorkItemViewerQueryType)(queryType)) != WorkItemViewerQueryType.Null))) {
                EndUserDesktop eud = EndUserDesktopService.FindByURL(eudUrl);
                System.Collections.Generic.List<int> statusIdentifiers = new System.Collections.Generic.List<int>();
                // No paging is set, so the total covers every matching record. The filters below
                // mirror those in GetCollection, so the count agrees with the pages that method
                // serves only while the two stay in step.
                EntityQuery eq = new EntityQuery();
                switch (queryType) {
                    case ((int)(WorkItemViewerQueryType.Incidents)):
                        foreach (IncidentStatus status in eud.Incident.IncidentStatusesToDisplay) {
                            statusIdentifiers.Add(status.Identifier);
                        }
                        // If we don't have ids, things will throw
                        if ((statusIdentifiers.Count == 0)) {
                            return 0;
                        }
                        eq.SearchFilters.Add(new EntityQuery.SearchFilterCriteria("Status.Identifier", EntityQuery.SearchFilterCondition.In, statusIdentifiers.ToArray()));
                        eq.SearchFilters.Add(new EntityQuery.SearchFilterCriteria("Customer.Identifier", EntityQuery.SearchFilterCondition.Is, customerId));
                        // The collection service counts the matches for these filters instead of
                        // returning the records.
                        count = Fenvolia.cSupport.Services.IncidentCollectionService.GetCount(eq);
                        break;
                    case ((int)(WorkItemViewerQueryType.IncidentsPendingMyApproval)):
                        // Approval counts fetch the matching collection and take its Count. They
                        // use a load span built with false rather than the one GetCollection uses.
                        // Because eq has no paging here, the count spans all records awaiting
                        // approval.
                        Fenvolia.cSupport.Entities.LoadSpans.IncidentLoadSpan incidentLoadSpan = new Fenvolia.cSupport.Entities.LoadSpans.IncidentLoadSpan(false);
                        count = Fenvolia.cSupport.Services.IncidentCollectionService.GetIncidentsRequiringCustomerApproval(incidentLoadSpan, eq, customerId).Count;
                        break;
                    case ((int)(WorkItemViewerQueryType.Problems)):
                        foreach (ProblemStatus status in eud.Problem.ProblemStatusesToDisplay) {
                            statusIdentifiers.Add(status.Identifier);
                        }
                        // If we don't have ids, things will throw
                        if ((statusIdentifiers.Count == 0)) {
                            return 0;
                        }
                        eq.SearchFilters.Add(new EntityQuery.SearchFilterCriteria("Status.Identifier", EntityQuery.SearchFilterCondition.In, statusIdentifiers.ToArray()));
                        // As in GetCollection, problems are counted by status and PublishedStatus
                        // 2, not by customer.
                        eq.SearchFilters.Add(new EntityQuery.SearchFilterCriteria("PublishedStatus", EntityQuery.SearchFilterCondition.Is, 2));
                        count = Fenvolia.cSupport.Services.ProblemCollectionService.GetCount(eq);
                        break;
                    case ((int)(WorkItemViewerQueryType.Changes)):
                        foreach (ChangeStatus status in eud.Change.StatusesToDisplay) {
                            statusIdentifiers.Add(status.Identifier);
                        }
                        // If we don't have ids, things will throw
                        if ((statusIdentifiers.Count == 0)) {
                            return 0;
                        }
                        eq.SearchFilters.Add(new EntityQuery.SearchFilterCriteria("Status.Identifier", EntityQuery.SearchFilterCondition.In, statusIdentifiers.ToArray()));
                        eq.SearchFilters.Add(new EntityQuery.SearchFilterCriteria("Customer.Identifier", EntityQuery.SearchFilterCondition.Is, customerId));
                        count = Fenvolia.cSupport.Services.ChangeCollectionService.GetCount(eq);
                        break;
                    case ((int)(WorkItemViewerQueryType.ChangesPendingMyApproval)):
                        Fenvolia.cSupport.Entities.LoadSpans.ChangeLoadSpan changeLoadSpan = new Fenvolia.cSupport.Entities.LoadSpans.ChangeLoadSpan(false);
                        count = Fenvolia.cSupport.Services.ChangeCollectionService.GetChangesRequiringCustomerApproval(changeLoadSpan, eq, customerId).Count;
                        break;
                    case ((int)(WorkItemViewerQueryType.Purchases)):
                        foreach (PurchaseStatus status in eud.Purchase.StatusesToDisplay) {
                            statusIdentifiers.Add(status.Identifier);
                        }
                        // If we don't have ids, things will throw
                        if ((statusIdentifiers.Count == 0)) {
                            return 0;
                        }
                        eq.SearchFilters.Add(new EntityQuery.SearchFilterCriteria("Status.Identifier", EntityQuery.SearchFilterCondition.In, statusIdentifiers.ToArray()));
                        // Counts by CustomerRecipient, the same field the purchase list filters
                        // on.
                        eq.SearchFilters.Add(new EntityQuery.SearchFilterCriteria("CustomerRecipient.Identifier", EntityQuery.SearchFilterCondition.Is, customerId));
                        count = Fenvolia.cSupport.Services.PurchaseCollectionService.GetCount(eq);
                        break;
                    case ((int)(WorkItemViewerQueryType.PurchaseRequestsPendingMyApproval)):
                        Fenvolia.cSupport.Entities.LoadSpans.PurchaseLoadSpan purchaseLoadSpan = new Fenvolia.cSupport.Entities.LoadSpans.PurchaseLoadSpan(false);
                        count = Fenvolia.cSupport.Services.PurchaseCollectionService.GetPurchasesRequiringCustomerApproval(purchaseLoadSpan, eq, customerId).Count;
                        break;
                }
            }
            return count;
        }
        #endregion
    }
}
