using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using Fenvolia.cSupport.Api.Entities;
using System.Xml;
using Fenvolia.Globalization;
using Fenvolia.Data;
using Fenvolia.Data.Access;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.Web;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Data.Proxy;
using SupportRepresentative = Fenvolia.cSupport.Api.Entities.SupportRepresentative;
using Group = Fenvolia.cSupport.Api.Entities.Group;
using IncidentRouteMethod = Fenvolia.cSupport.Api.Entities.IncidentRouteMethod;
using EntityTypes = Fenvolia.cSupport.Api.Entities.EntityTypes;
using RepWorkHistory = Fenvolia.cSupport.Api.Entities.RepWorkHistory;
using ServiceLevelAgreement = Fenvolia.cSupport.Api.Entities.ServiceLevelAgreement;
using UrgencyImpactMapping = Fenvolia.cSupport.Api.Entities.UrgencyImpactMapping;
using Incident = Fenvolia.cSupport.Entities.Incident;
using Change = Fenvolia.cSupport.Entities.Change;
using IncidentNotification = Fenvolia.cSupport.Data.Proxy.IncidentNotification;
using HistoryTypes = Fenvolia.cSupport.Enums.HistoryTypes;
using Fenvolia.cSupport.Enums;

namespace Fenvolia.cSupport.Api.Services
{
    /// <summary>
    /// Class responsible for all service methods
    /// </summary>
    public partial class ApiService
    {

        #region Service Methods

        #region WorkHistory

        /// <summary>
        /// Converts the api-level work history entry to a history entry and then saves the history.
        /// </summary>
        /// <param name="repWorkHistory">Object representation of the end user's view of the data model.</param>
        public void SaveRepWorkHistory(RepWorkHistory repWorkHistory)
        {
            HistoryEntryData historyDataInstance = new HistoryEntryData();
            historyDataInstance.DateCreated = repWorkHistory.CreatedDate;
            // Angle brackets are stored as entities so the entry stays plain text. The trim runs
            // after escaping, so an entry of only whitespace becomes empty and gets the generated
            // text below. A null Entry throws here, before anything is saved.
            historyDataInstance.Entry = repWorkHistory.Entry.Replace("<", "&lt;").Replace(">", "&gt;").Trim();
            historyDataInstance.RepID = repWorkHistory.Owner.Identifier;
            historyDataInstance.IncidentNumber = repWorkHistory.IncidentNumber;
            historyDataInstance.IsEditable = true;
            historyDataInstance.RepGroupID = repWorkHistory.OwnerGroup.Identifier;
            historyDataInstance.TimeWorked = repWorkHistory.TimeWorked;

            // Integer division and modulo split the minutes worked. For example, TimeWorked 135
            // gives hours 2 and minutes 15, producing "Recorded 2 hour(s) and 15 minute(s) of time
            // worked."
            int hours = historyDataInstance.TimeWorked / 60;
            string hourString = hours.ToString();
            string minuteString = (historyDataInstance.TimeWorked % 60).ToString();

            //only post customer work history if it is set to auto-post and rep properly gave description
            bool postCustWorkHistory = false;
            // An empty entry is replaced with the generated time text and is never posted to the
            // customer, even when auto-post is on. Only an entry the rep actually wrote can reach
            // the customer history.
            if (historyDataInstance.Entry == string.Empty)
            {
                historyDataInstance.Entry = string.Format("- Recorded {0} hour(s) and {1} minute(s) of time worked.", hourString, minuteString);
            }
            else if (SysConfig.Incident.CustWorkHistory.Enabled
                                    && SysConfig.Incident.CustWorkHistory.AutoPost == CustWHPostMethod.Automatically)
            {
                postCustWorkHistory = true;
            }

            IncidentNotification notificationData = null;

            if (postCustWorkHistory)
            {
                IncidentNotificationService notificationService = new IncidentNotificationService();
                // The notification is looked up by IncidentIdentifier, while the history entry is
                // keyed by IncidentNumber. Both must refer to the same ticket.
                notificationData = notificationService.GetNotification(new Incident(repWorkHistory.IncidentIdentifier), IncidentNotifcationEvent.CustomerWorkHistory);
                // The notification message is the escaped and trimmed entry, the same text saved
                // to both histories.
                notificationData.Message = historyDataInstance.Entry;
            }

            try
            {
                // The rep history entry, the customer history entry and the notification are all
                // written inside this one transaction. Either all of them are committed or none
                // are. The notification itself is fetched before the transaction begins.
                TransactionManager.BeginTransaction();
                //Transactional Work
                //User Level
                using (HistoryProxyService proxyService = new HistoryProxyService())
                {
                    proxyService.SaveEntryToHistory(Fenvolia.cSupport.Data.Proxy.HistoryTypes.IncidentRep, historyDataInstance);

                    //Admin Level
                    if (postCustWorkHistory)
                    {
                        // The same HistoryEntryData instance, with the same date, text and time,
                        // is saved a second time as customer history.
                        proxyService.SaveEntryToHistory(Fenvolia.cSupport.Data.Proxy.HistoryTypes.IncidentCustomer, historyDataInstance);

                        using (IncidentNotificationProxyService proxy = new IncidentNotificationProxyService())
                        {
                            proxy.AddNotification(notificationData);
                        }
                    }
                }

                // The proxies are disposed before the commit, because their using blocks close
                // first.
                TransactionManager.ActiveTransaction.Commit();
            }
            catch (Exception ex)
            {
                // BeginTransaction is inside the try, so a failure can happen before any
                // transaction exists. The check keeps Rollback from running on a missing
                // transaction. The bare throw rethrows the original exception with its stack.
                if (TransactionManager.InTransaction)
                {
                    TransactionManager.ActiveTransaction.Rollback(ex);
                }
                throw;
            }
        }

        /// <summary>
        /// Builds an object representation of the end user's view of the data model that is used to request data
        /// </summary>
        /// <param name="loadspan">A service-level entity load span representing the data model</param>
        /// <param name="propertiesToLoad">Collection of strings representing a concatenated tree of the properties the end user wants to load</param>
        public void BuildRepWorkHistoryLoadSpan(RepWorkHistoryLoadSpan loadspan, List<string> propertiesToLoad)
        {
            // "ALL" is matched case-sensitively and sets only the top-level properties. Nested
            // paths such as "Owner.FirstName" are still handled by the loop below.
            if (propertiesToLoad.Contains("ALL"))
            {
                LoadRepWorkHistoryProperty(loadspan, "CreatedDate");
                LoadRepWorkHistoryProperty(loadspan, "Entry");
                LoadRepWorkHistoryProperty(loadspan, "IncidentNumber");
                LoadRepWorkHistoryProperty(loadspan, "TimeWorked");
                LoadRepWorkHistoryProperty(loadspan, "Owner");
                LoadRepWorkHistoryProperty(loadspan, "OwnerGroupIdentifier");
            }
            else
            {
                // Names are case-sensitive. Unknown names and dotted paths match no case and are
                // ignored, so a dotted path does not by itself set the parent's Load flag here.
                foreach (string propertyToLoad in propertiesToLoad)
                {
                    LoadRepWorkHistoryProperty(loadspan, propertyToLoad);
                }
            }

            List<string> propertiesToLoadForOwner = new List<string>();
            List<string> propertiesToLoadForOwnerGroupIdentifier = new List<string>();
            // Everything after the first dot is passed to the child builder. For example,
            // "Owner.Location.Name" becomes "Location.Name" for the rep builder, which in turn
            // passes "Name" to the location builder.
            foreach (string propertyToLoad in propertiesToLoad)
            {
                if (propertyToLoad.StartsWith("Owner."))
                {
                    propertiesToLoadForOwner.Add(propertyToLoad.Substring(propertyToLoad.IndexOf(".") + 1));
                }
                if (propertyToLoad.StartsWith("OwnerGroupIdentifier."))
                {
                    propertiesToLoadForOwnerGroupIdentifier.Add(propertyToLoad.Substring(propertyToLoad.IndexOf(".") + 1));
                }
            }

            // A child builder is called only when there is at least one nested path, so child
            // spans are left untouched otherwise.
            if (propertiesToLoadForOwner.Count > 0)
            {
                BuildSupportRepresentativeLoadSpan(loadspan.Owner, propertiesToLoadForOwner);
            }
            if (propertiesToLoadForOwnerGroupIdentifier.Count > 0)
            {
                BuildGroupLoadSpan(loadspan.OwnerGroupIdentifier, propertiesToLoadForOwnerGroupIdentifier);
            }
        }

        /// <summary>
        /// Sets the loadspan to load a specific property of the object
        /// </summary>
        /// <param name="loadspan">Application-level load span to be modified</param>
        /// <param name="propertyToLoad">Property for entity instances to populate in the DTO</param>
        private void LoadRepWorkHistoryProperty(RepWorkHistoryLoadSpan loadspan, string propertyToLoad)
        {
            // Names with no matching case, including dotted paths, fall through without effect.
            switch (propertyToLoad)
            {
                case "CreatedDate":
                    loadspan.CreatedDate.Load = true;
                    break;
                case "Entry":
                    loadspan.Entry.Load = true;
                    break;
                case "IncidentNumber":
                    loadspan.IncidentNumber.Load = true;
                    break;
                case "TimeWorked":
                    loadspan.TimeWorked.Load = true;
                    break;
                case "Owner":
                    loadspan.Owner.Load = true;
                    break;
                case "OwnerGroupIdentifier":
                    loadspan.OwnerGroupIdentifier.Load = true;
                    break;
            }
        }

        #endregion WorkHistory

        #region ServiceLevelAgreement

        /// <summary>
        /// Gets the api entity for a specific service level agreement.
        /// </summary>
        /// <param name="identifier">Identifier for a specific service level agreement to be retrieved</param>
        /// <param name="propertiesToLoad">Collection of strings representing a concatenated tree of the properties the end user wants to load</param>
        /// <returns>Specific service level agreement identified by the input parameter</returns>
        public ServiceLevelAgreement GetServiceLevelAgreement(int identifier, List<string> propertiesToLoad)
        {
            ServiceLevelAgreementLoadSpan loadspan = new ServiceLevelAgreementLoadSpan();

            BuildServiceLevelAgreementLoadSpan(loadspan, propertiesToLoad);

            return (ServiceLevelAgreement)ServiceLevelAgreementService.Get(identifier, loadspan);
        }

        /// <summary>
        /// Gets the api entity for a list of service level agreements subject to query parameters
        /// </summary>
        /// <param name="query">Query subject to which service level agreements are to be returned</param>
        /// <param name="propertiesToLoad">Collection of strings representing a concatenated tree of the properties the end user wants to load</param>
        /// <returns>List of service level agreements subject to query parameters</returns>
        public List<ServiceLevelAgreement> GetServiceLevelAgreementCollection(EntityQuery query, List<string> propertiesToLoad)
        {
            ServiceLevelAgreementLoadSpan loadspan = new ServiceLevelAgreementLoadSpan();

            BuildServiceLevelAgreementLoadSpan(loadspan, propertiesToLoad);

            return ServiceLevelAgreementCollection.ConvertToApiList(ServiceLevelAgreementCollectionService.Get(query, loadspan));
        }

        /// <summary>
        /// Builds an object representation of the end user's view of the data model that is used to request data
        /// </summary>
        /// <param name="loadspan">A service-level entity load span representing the data model</param>
        /// <param name="propertiesToLoad">Collection of strings representing a concatenated tree of the properties the end user wants to load</param>
        public void BuildServiceLevelAgreementLoadSpan(ServiceLevelAgreementLoadSpan loadspan, List<string> propertiesToLoad)
        {
            // "ALL" loads only Name. Nested paths are not handled for service level agreements.
            if (propertiesToLoad.Contains("ALL"))
            {
                LoadServiceLevelAgreementProperty(loadspan, "Name");
            }
            else
            {
                foreach (string propertyToLoad in propertiesToLoad)
                {
                    LoadServiceLevelAgreementProperty(loadspan, propertyToLoad);
                }
            }
        }

        /// <summary>
        /// Sets the loadspan to load a specific property of the object
        /// </summary>
        /// <param name="loadspan">Application-level load span to be modified</param>
        /// <param name="propertyToLoad">Property for entity instances to populate in the DTO</param>
        private void LoadServiceLevelAgreementProperty(ServiceLevelAgreementLoadSpan loadspan, string propertyToLoad)
        {
            switch (propertyToLoad)
            {
                case "Name":
                    loadspan.Name.Load = true;
                    break;
            }
        }

        #endregion ServiceLevelAgreement

        #region SupportRepresentative

        /// <summary>
        /// Gets the api entity for a specific service supportRepresentative.
        /// </summary>
        /// <param name="identifier">Identifier for a specific service supportRepresentative to be retrieved</param>
        /// <param name="propertiesToLoad">Collection of strings representing a concatenated tree of the properties the end user wants to load</param>
        /// <returns>Specific service supportRepresentative identified by the input parameter</returns>
        public SupportRepresentative GetSupportRepresentative(int identifier, List<string> propertiesToLoad)
        {
            SupportRepresentativeLoadSpan loadspan = new SupportRepresentativeLoadSpan();

            BuildSupportRepresentativeLoadSpan(loadspan, propertiesToLoad);

            return (SupportRepresentative)SupportRepresentativeService.Get(identifier, loadspan);
        }

        /// <summary>
        /// Gets the api entity for a list of service supportRepresentatives subject to query parameters
        /// </summary>
        /// <param name="query">Query subject to which service supportRepresentatives are to be returned</param>
        /// <param name="propertiesToLoad">Collection of strings representing a concatenated tree of the properties the end user wants to load</param>
        /// <returns>List of service supportRepresentatives subject to query parameters</returns>
        public List<SupportRepresentative> GetSupportRepresentativeCollection(EntityQuery query, List<string> propertiesToLoad)
        {
            SupportRepresentativeLoadSpan loadspan = new SupportRepresentativeLoadSpan();

            BuildSupportRepresentativeLoadSpan(loadspan, propertiesToLoad);

            return SupportRepresentativeCollection.ConvertToApiList(SupportRepresentativeCollectionService.Get(query, loadspan));
        }

        /// <summary>
        /// Gets the count of support representatives subject to query parameters
        /// </summary>
        /// <param name="query">Query subject to which support representatives are to be counted</param>
        /// <returns>Number of support representatives subject to query parameters</returns>
        public int GetSupportRepresentativeCollectionCount(EntityQuery query)
        {
            return SupportRepresentativeCollectionService.GetCount(query);
        }

        /// <summary>
        /// Gets the list of support reps available for routing subject to
        /// the logic of the route method, the load balancing method, and the current context item
        /// </summary>
        /// <param name="routeMethod">The route method that determines the candidate set of support reps</param>
        /// <param name="loadBalancedRoute">Flag value specifying whether to factor load balancing into the route method logic</param>
        /// <param name="routeMethodIdentifier">Identifier of group, location, or incident type associated to the route method</param>
        /// <param name="workItemIdentifier">Identifier of incident, change, problem, task</param>
        /// <param name="entityType">EntityType of the entity being filtered by</param>
        /// <param name="currentRep">SupportRepresentative to indicate if "try to route to self" is valid</param>
        /// <returns>List of service reps</returns>
        public List<SupportRepresentative> GetSupportRepresentativesAvailableForRouting(IncidentRouteMethod routeMethod, bool loadBalancedRoute, int routeMethodIdentifier, int workItemIdentifier, EntityTypes entityType, SupportRepresentative currentRep)
        {
            // For any entity type other than Incident or Change, an empty incident is used. In
            // that case workItemIdentifier is ignored, and the routing service is built from that
            // blank item's assignee.
            IEscalationContainer workItem = new Incident();

            if (entityType == EntityTypes.Incident)
            {
                IncidentLoadSpan ils = new IncidentLoadSpan();
                // Only the assignee is loaded, because the routing service is constructed from the
                // assignee's identifier.
                ils.Assignee.Load = true;
                workItem = new Incident(workItemIdentifier, ils);
            }
            else if (entityType == EntityTypes.Change)
            {
                ChangeLoadSpan chls = new ChangeLoadSpan();
                chls.Assignee.Load = true;
                workItem = new Change(workItemIdentifier, chls);
            }

            DataSet repSet = null;
            Facade.Services.IncidentRoutingService svc = new Facade.Services.IncidentRoutingService(workItem.Assignee.Identifier);
            // The API route method is converted to the entity enum through its numeric value. The
            // two enums must keep matching numbers for each member.
            Fenvolia.cSupport.Entities.IncidentRouteMethod entRouteMethod = (Fenvolia.cSupport.Entities.IncidentRouteMethod)(int)routeMethod;
            
            if (loadBalancedRoute)
            {
                // The overloads that take a rep identifier are used only when currentRep is given.
                // A null currentRep selects the overloads without it.
                if (currentRep != null)
                {
                    repSet = svc.GetRoutingCandidates(entRouteMethod, true, routeMethodIdentifier, null, workItem, false, currentRep.Identifier);
                }
                else
                {
                    repSet = svc.GetRoutingCandidates(entRouteMethod, true, routeMethodIdentifier, null, workItem, false);
                }
                
                // If the first load-balanced query returns no rows, the same query is run again
                // with the sixth argument set to true. The second result is used as is, even when
                // it is also empty. Without load balancing there is a single query and no retry.
                if (!DataAccessHelper.DataSetContainsRows(repSet))
                {
                    if (currentRep != null)
                    {
                        repSet = svc.GetRoutingCandidates(entRouteMethod, true, routeMethodIdentifier, null, workItem, true, currentRep.Identifier);
                    }
                    else
                    {
                        repSet = svc.GetRoutingCandidates(entRouteMethod, true, routeMethodIdentifier, null, workItem, true);
                    }
                }
            }
            else if (currentRep != null)
            {
                repSet = svc.GetRoutingCandidates(entRouteMethod, routeMethodIdentifier, null, currentRep.Identifier);
            }
            else
            {
                repSet = svc.GetRoutingCandidates(entRouteMethod, routeMethodIdentifier, null);
            }

            // The caller always gets a list, never null. It is empty when no candidate rows come
            // back.
            List<SupportRepresentative> reps = new List<SupportRepresentative>();

            if (DataAccessHelper.DataSetContainsRows(repSet))
            {
                SupportRepresentative rep;
                // Only the first table of the result is read. ID and ID_GROUP are unboxed directly
                // as int, so they must be non-null integer columns. The name columns go through
                // ToString, so a DBNull name becomes an empty string.
                foreach (DataRow row in repSet.Tables[0].Rows)
                {
                    rep = new SupportRepresentative();
                    rep.Identifier = (int)row["ID"];
                    rep.FirstName = row["FNAME"].ToString();
                    rep.LastName = row["LNAME"].ToString();
                    rep.DefaultGroup = new Group();
                    rep.DefaultGroup.Identifier = (int)row["ID_GROUP"];
                    rep.DefaultGroup.Name = row["GROUP_NAME"].ToString();

                    reps.Add(rep);
                }
            }
            return reps;
        }

        /// <summary>
        /// Saves the attributes relevant to the api-consumed mobile application for cSupport to the db.
        /// </summary>
        /// <param name="supportRepresentative">The data transfer object with the define data members that are to be saved.</param>
        public void SaveSupportRepresentativeMobilePreferences(SupportRepresentative supportRepresentative)
        {
            // A new entity carrying only the identifier and the three mobile settings is saved. No
            // other member of the DTO is passed to the save.
            SupportRepresentativeService.Save(new Fenvolia.cSupport.Entities.SupportRepresentative(supportRepresentative.Identifier)
            {
                IsAvailableForRouting = supportRepresentative.IsAvailableForRouting,
                EnableMobileStyles = supportRepresentative.EnableMobileStyles,
                MobileCustomFieldCount = supportRepresentative.MobileCustomFieldCount
            });
        }

        /// <summary>
        /// Builds an object representation of the end user's view of the data model that is used to request data
        /// </summary>
        /// <param name="loadspan">A service-level entity load span representing the data model</param>
        /// <param name="propertiesToLoad">Collection of strings representing a concatenated tree of the properties the end user wants to load</param>
        public void BuildSupportRepresentativeLoadSpan(SupportRepresentativeLoadSpan loadspan, List<string> propertiesToLoad)
        {
            // "ALL" covers every top-level name the switch below accepts. "Permissions" in this
            // list loads the Roles span.
            if (propertiesToLoad.Contains("ALL"))
            {
                LoadSupportRepresentativeProperty(loadspan, "FirstName");
                LoadSupportRepresentativeProperty(loadspan, "LastName");
                LoadSupportRepresentativeProperty(loadspan, "EmailAddress");
                LoadSupportRepresentativeProperty(loadspan, "PagerAddress");
                LoadSupportRepresentativeProperty(loadspan, "IsAvailableForRouting");
                LoadSupportRepresentativeProperty(loadspan, "AllowApproverOverride");
                LoadSupportRepresentativeProperty(loadspan, "Phone");
                LoadSupportRepresentativeProperty(loadspan, "EnableMobileStyles");
                LoadSupportRepresentativeProperty(loadspan, "MobileCustomFieldCount");
                LoadSupportRepresentativeProperty(loadspan, "Location");
                LoadSupportRepresentativeProperty(loadspan, "DefaultGroup");
                LoadSupportRepresentativeProperty(loadspan, "Groups");
                LoadSupportRepresentativeProperty(loadspan, "Permissions");
                LoadSupportRepresentativeProperty(loadspan, "AvatarImage");
            }
            else
            {
                foreach (string propertyToLoad in propertiesToLoad)
                {
                    LoadSupportRepresentativeProperty(loadspan, propertyToLoad);
                }
            }

            List<string> propertiesToLoadForLocation = new List<string>();
            List<string> propertiesToLoadForDefaultGroup = new List<string>();
            List<string> propertiesToLoadForAvatarImage = new List<string>();
            List<string> propertiesToLoadForGroups = new List<string>();
            // Nested paths are split at the first dot, as in the work history builder. For
            // example, "DefaultGroup.Name" passes "Name" to the group builder.
            foreach (string propertyToLoad in propertiesToLoad)
            {
                if (propertyToLoad.StartsWith("Location."))
                {
                    propertiesToLoadForLocation.Add(propertyToLoad.Substring(propertyToLoad.IndexOf(".") + 1));
                }
                if (propertyToLoad.StartsWith("DefaultGroup."))
                {
                    propertiesToLoadForDefaultGroup.Add(propertyToLoad.Substring(propertyToLoad.IndexOf(".") + 1));
                }
                if (propertyToLoad.StartsWith("AvatarImage."))
                {
                    propertiesToLoadForAvatarImage.Add(propertyToLoad.Substring(propertyToLoad.IndexOf(".") + 1));
                }
                if (propertyToLoad.StartsWith("Groups."))
                {
                    propertiesToLoadForGroups.Add(propertyToLoad.Substring(propertyToLoad.IndexOf(".") + 1));
                }
            }

            if (propertiesToLoadForLocation.Count > 0)
            {
                BuildLocationLoadSpan(loadspan.Location, propertiesToLoadForLocation);
            }
            if (propertiesToLoadForDefaultGroup.Count > 0)
            {
                BuildGroupLoadSpan(loadspan.DefaultGroup, propertiesToLoadForDefaultGroup);
            }
            if (propertiesToLoadForGroups.Count > 0)
            {
                // Groups uses the same group builder as DefaultGroup, so nested group names mean
                // the same thing for both.
                BuildGroupLoadSpan(loadspan.Groups, propertiesToLoadForGroups);
            }
            if (propertiesToLoadForAvatarImage.Count > 0)
            {
                BuildUserAvatarImageLoadSpan(loadspan.AvatarImage, propertiesToLoadForAvatarImage);
            }
        }

        /// <summary>
        /// Sets the loadspan to load a specific property of the object
        /// </summary>
        /// <param name="loadspan">Application-level load span to be modified</param>
        /// <param name="propertyToLoad">Property for entity instances to populate in the DTO</param>
        private void LoadSupportRepresentativeProperty(SupportRepresentativeLoadSpan loadspan, string propertyToLoad)
        {
            switch (propertyToLoad)
            {
                case "FirstName":
                    loadspan.FirstName.Load = true;
                    break;
                case "LastName":
                    loadspan.LastName.Load = true;
                    break;
                case "EmailAddress":
                    loadspan.EmailAddress.Load = true;
                    break;
                case "PagerAddress":
                    loadspan.PagerAddress.Load = true;
                    break;
                case "IsAvailableForRouting":
                    loadspan.IsAvailableForRouting.Load = true;
                    break;
                case "AllowApproverOverride":
                    loadspan.AllowApproverOverride.Load = true;
                    break;
                case "Phone":
                    loadspan.Phone.Load = true;
                    break;
                case "EnableMobileStyles":
                    loadspan.EnableMobileStyles.Load = true;
                    break;
                case "MobileCustomFieldCount":
                    loadspan.MobileCustomFieldCount.Load = true;
                    break;
                case "Location":
                    loadspan.Location.Load = true;
                    break;
                case "DefaultGroup":
                    loadspan.DefaultGroup.Load = true;
                    break;
                case "AvatarImage":
                    loadspan.AvatarImage.Load = true;
                    break;
                case "Groups":
                    loadspan.Groups.Load = true;
                    break;
                case "Permissions":
                    // The public name "Permissions" maps to the Roles span. A nested
                    // "Permissions." path is not routed to any child builder.
                    loadspan.Roles.Load = true;
                    break;
            }
        }

        #endregion SupportRepresentative

        #region WorkHistoryEntry

        /// <summary>
        /// Generates the XML for history
        /// </summary>
        /// <param name="id">Id of the history workitem</param>
        /// <param name="number">Work Item Number</param>
        /// <param name="entityType">Entity Type Id</param>
        /// <param name="historyTypes">History type ie CustomerHistory, etc</param>
        /// <param name="timelineDisplayInt">Timeline Display TimeLine, Priority, Assignee, Category, Status</param>
        /// <param name="supportRepresentativeId">The rep's Id</param>
        /// <returns>xml string that represents the history for the given workitem</returns>
        public string GetXmlForWorkItem(int id, string number, int entityType, int historyTypes, int timelineDisplayInt, int supportRepresentativeId)
        {
            // Both integers are cast to enums without range checks. A display value that matches
            // no case produces just the empty data element.
            TimelineDisplay display = (TimelineDisplay)timelineDisplayInt;
            SupportedHistoryEntities seType = (SupportedHistoryEntities)entityType;

            XmlDocument doc = new XmlDocument();

            XmlElement element = doc.CreateElement("data");

            IWorkItem workItem = null;

            SupportRepresentativeLoadSpan suppLoadspan = new SupportRepresentativeLoadSpan();
            suppLoadspan.TimeZoneKey.Load = true;
            // Only the time zone key is loaded, because the rep is used only to convert dates and
            // to build timeline entry text.
            Fenvolia.cSupport.Entities.SupportRepresentative rep = SupportRepresentativeService.Get(supportRepresentativeId, suppLoadspan);

            switch ((int)display)
            {
                case TimelineDisplay.History:

                    // Unlike the other displays, the plain timeline does not require id > 0. The
                    // number and history type are passed through as given.
                    List<IHistoryContainer> historyEvents = HistoryCollectionService.Get(id, number, (Fenvolia.cSupport.Enums.SupportedHistoryEntities)entityType, (HistoryTypes)historyTypes, 0, 1000);

                    foreach (var e in historyEvents)
                    {
                        element.AppendChild(HistoryEntryXml(doc, e, rep));
                    }
                    break;

                case TimelineDisplay.Priority:
                    // A non-positive id, or an entity type other than incident, change or problem,
                    // leaves workItem null and yields no events.
                    if (id > 0)
                    {
                                if (seType == SupportedHistoryEntities.Incident)
                                {
                                    IncidentLoadSpan spanIncident = new IncidentLoadSpan();
                                    spanIncident.PriorityTimelineEvents.LoadAllProperties();
                                    workItem = IncidentService.Get(id, spanIncident);
                                }
                                else if (seType == SupportedHistoryEntities.Change)
                                {
                                    ChangeLoadSpan spanChange = new ChangeLoadSpan();
                                    spanChange.PriorityTimelineEvents.LoadAllProperties();
                                    workItem = ChangeService.Get(id, spanChange);
                                }
                                else if (seType == SupportedHistoryEntities.Problem)
                                {
                                    ProblemLoadSpan spanProblem = new ProblemLoadSpan();
                                    spanProblem.PriorityTimelineEvents.LoadAllProperties();
                                    workItem = ProblemService.Get(id, spanProblem);
                                }
                        if(workItem != null)
                        {
                            // The events are read in their stored order, and that order sets both
                            // the end dates and which event ends at the current time.
                            for (int i = 0; i < workItem.PriorityTimelineEvents.Count; i++)
                            {
                                //last end event is as of RIGHT NOW!
                                element.AppendChild(GetTimelineEventXml(doc, workItem.PriorityTimelineEvents[i], i == workItem.PriorityTimelineEvents.Count - 1 ? DateTime.Now : workItem.PriorityTimelineEvents[i + 1].CreatedDate, (int)workItem.PriorityTimelineEvents[i].Priority, rep));
                            }
                        }
                    }
                    break;

                case TimelineDisplay.Assignee:
                    if (id > 0)
                    {
                        if (seType == SupportedHistoryEntities.Incident)
                        {
                            IncidentLoadSpan spanIncident = new IncidentLoadSpan();
                            spanIncident.AssigneeTimelineEvents.LoadAllProperties();
                            spanIncident.AssigneeTimelineEvents.Assignee.DisplayName.Load = true;
                            workItem = IncidentService.Get(id, spanIncident);
                        }
                        else if (seType == SupportedHistoryEntities.Change)
                        {
                            ChangeLoadSpan spanChange = new ChangeLoadSpan();
                            spanChange.AssigneeTimelineEvents.LoadAllProperties();
                            spanChange.AssigneeTimelineEvents.Assignee.DisplayName.Load = true;
                            workItem = ChangeService.Get(id, spanChange);
                        }
                        else if (seType == SupportedHistoryEntities.Problem)
                        {
                            ProblemLoadSpan spanProblem = new ProblemLoadSpan();
                            spanProblem.AssigneeTimelineEvents.LoadAllProperties();
                            spanProblem.AssigneeTimelineEvents.Assignee.DisplayName.Load = true;
                            workItem = ProblemService.Get(id, spanProblem);
                        }

                        if (workItem != null)
                        {
                            for (int i = 0; i < workItem.AssigneeTimelineEvents.Count; i++)
                            {
                                //last end event is as of RIGHT NOW!
                                element.AppendChild(GetTimelineEventXml(doc, workItem.AssigneeTimelineEvents[i], i == workItem.AssigneeTimelineEvents.Count - 1 ? DateTime.Now : workItem.AssigneeTimelineEvents[i + 1].CreatedDate, i % 6, rep));
                            }
                        }
                    }
                    break;

                case TimelineDisplay.Category:
                    if (id > 0)
                    {
                        if (seType == SupportedHistoryEntities.Incident)
                        {
                            IncidentLoadSpan spanIncident = new IncidentLoadSpan();
                            spanIncident.CategoryTimelineEvents.LoadAllProperties();
                            spanIncident.CategoryTimelineEvents.Category.Entry.Load = true;
                            workItem = IncidentService.Get(id, spanIncident);
                        }
                        else if (seType == SupportedHistoryEntities.Change)
                        {
                            ChangeLoadSpan spanChange = new ChangeLoadSpan();
                            spanChange.CategoryTimelineEvents.LoadAllProperties();
                            spanChange.CategoryTimelineEvents.Category.Entry.Load = true;
                            workItem = ChangeService.Get(id, spanChange);
                        }
                        else if (seType == SupportedHistoryEntities.Problem)
                        {
                            ProblemLoadSpan spanProblem = new ProblemLoadSpan();
                            spanProblem.CategoryTimelineEvents.LoadAllProperties();
                            spanProblem.CategoryTimelineEvents.Category.Entry.Load = true;
                            workItem = ProblemService.Get(id, spanProblem);
                        }

                        if (workItem != null)
                        {
                            for (int i = 0; i < workItem.CategoryTimelineEvents.Count; i++)
                            {
                                //last end event is as of RIGHT NOW!
                                element.AppendChild(GetTimelineEventXml(doc, workItem.CategoryTimelineEvents[i], i == workItem.CategoryTimelineEvents.Count - 1 ? DateTime.Now : workItem.CategoryTimelineEvents[i + 1].CreatedDate, i % 6, rep));
                            }
                        }

                    }
                    break;

                case TimelineDisplay.Status:
                    if (id > 0)
                    {
                        if (seType == SupportedHistoryEntities.Incident)
                        {
                            IncidentLoadSpan spanIncident = new IncidentLoadSpan();
                            spanIncident.StatusTimelineEvents.LoadAllProperties();
                            spanIncident.StatusTimelineEvents.Title.Load = true;
                            workItem = IncidentService.Get(id, spanIncident);
                        }
                        else if (seType == SupportedHistoryEntities.Change)
                        {
                            ChangeLoadSpan spanChange = new ChangeLoadSpan();
                            spanChange.StatusTimelineEvents.LoadAllProperties();
                            spanChange.StatusTimelineEvents.Title.Load = true;
                            workItem = ChangeService.Get(id, spanChange);
                        }
                        else if (seType == SupportedHistoryEntities.Problem)
                        {
                            ProblemLoadSpan spanProblem = new ProblemLoadSpan();
                            spanProblem.StatusTimelineEvents.LoadAllProperties();
                            spanProblem.StatusTimelineEvents.Title.Load = true;
                            workItem = ProblemService.Get(id, spanProblem);
                        }

                        if (workItem != null)
                        {
                            for (int i = 0; i < workItem.StatusTimelineEvents.Count; i++)
                            {
                                //last end event is as of RIGHT NOW!
                                element.AppendChild(GetTimelineEventXml(doc, workItem.StatusTimelineEvents[i], i == workItem.StatusTimelineEvents.Count - 1 ? DateTime.Now : workItem.StatusTimelineEvents[i + 1].CreatedDate, i % 6, rep));
                            }
                        }
                    }
                    break;
            }

            // The root element is attached only after all events have been appended. No XML
            // declaration is added, so OuterXml starts with the data element.
            doc.AppendChild(element);

            return doc.OuterXml;
        }

        /// <summary>
        /// Generates the xml representation of the history contained in the corresponding entry
        /// </summary>
        /// <param name="doc">The XmlDocument that contains the XmlElement that will be built using this method</param>
        /// <param name="entry">The history item itself that utilizes the IHistoryContainer interface</param>
        /// <param name="rep">The Rep that is requesting the history data</param>
        /// <returns>XmlElement that represents a single entry of the history</returns>
        public XmlElement HistoryEntryXml(XmlDocument doc, IHistoryContainer entry, Fenvolia.cSupport.Entities.SupportRepresentative rep)
        {
            XmlElement htmlDisabled = doc.CreateElement("event");

            XmlAttribute htmlDisabledAttribute = doc.CreateAttribute("start");
            // The start time and the title are both the created date converted to the rep's time
            // zone and formatted with DateTime.ToString. That format follows the culture of the
            // current thread.
            htmlDisabledAttribute.Value = WorldTimeZone.Convert(rep.TimeZone, entry.CreatedDate).ToString();
            htmlDisabled.Attributes.Append(htmlDisabledAttribute);

            htmlDisabledAttribute = doc.CreateAttribute("color");
            // History types outside the six listed get an empty color attribute rather than none.
            htmlDisabledAttribute.Value = GetHistoryTypeColor((HistoryTypes)entry.HistoryType);
            htmlDisabled.Attributes.Append(htmlDisabledAttribute);

            htmlDisabledAttribute = doc.CreateAttribute("title");
            htmlDisabledAttribute.Value = string.Format("{0}", WorldTimeZone.Convert(rep.TimeZone, entry.CreatedDate).ToString());
            htmlDisabled.Attributes.Append(htmlDisabledAttribute);

            // Setting InnerText means the value is escaped on output and never becomes child
            // elements.
            htmlDisabled.InnerText = Fenvolia.Web.HtmlUtility.RemoveHtmlFromTextLeaveEncoded(entry.Entry);

            return htmlDisabled;
        }

        /// <summary>
        /// Generates the xml representation of a single timeline event
        /// </summary>
        /// <param name="doc">The XmlDocument where the XmlElement will be attached</param>
        /// <param name="ite">The object that contains the data to build the XML that is instantiated using the ITimelineEvent interface</param>
        /// <param name="endDate">Specifies the timeline event's end time</param>
        /// <param name="intColor">HtmlColor of the timeline event based on specified timeline display setting</param>
        /// <param name="rep">Rep that is requesting the history</param>
        /// <returns>XmlElement that represents a single event of the timeline based on the ITimelineEvent passed in</returns>
        public XmlElement GetTimelineEventXml(XmlDocument doc, ITimelineEvent ite, DateTime endDate, int intColor, Fenvolia.cSupport.Entities.SupportRepresentative rep)
        {
            XmlElement htmlDisabled = doc.CreateElement("event");

            XmlAttribute htmlDisabledAttribute = doc.CreateAttribute("start");
            htmlDisabledAttribute.Value = WorldTimeZone.Convert(rep.TimeZone, ite.CreatedDate).ToString();
            htmlDisabled.Attributes.Append(htmlDisabledAttribute);

            htmlDisabledAttribute = doc.CreateAttribute("end");
            // The end date goes through the same time zone conversion as stored dates, including
            // the DateTime.Now value used for the last event.
            htmlDisabledAttribute.Value = WorldTimeZone.Convert(rep.TimeZone, endDate).ToString();
            htmlDisabled.Attributes.Append(htmlDisabledAttribute);

            // Every timeline event has both a start and an end, so isDuration is always true.
            htmlDisabledAttribute = doc.CreateAttribute("isDuration");
            htmlDisabledAttribute.Value = "true";
            htmlDisabled.Attributes.Append(htmlDisabledAttribute);

            htmlDisabledAttribute = doc.CreateAttribute("color");
            htmlDisabledAttribute.Value = GetIntColor(intColor);
            htmlDisabled.Attributes.Append(htmlDisabledAttribute);

            htmlDisabledAttribute = doc.CreateAttribute("title");
            htmlDisabledAttribute.Value = ite.Title;
            htmlDisabled.Attributes.Append(htmlDisabledAttribute);

            // The entry text depends on the end date, so the last event's text reflects the
            // current time.
            htmlDisabled.InnerText = ite.GetEntry(endDate, rep);

            return htmlDisabled;
        }

        /// <summary>
        /// Gets the correct history type color
        /// </summary>
        /// <param name="historyType">Type of history</param>
        /// <returns>string representation of that types color</returns>
        public string GetHistoryTypeColor(HistoryTypes historyType)
        {
            // Any history type not listed returns an empty string.
            string returnVal = string.Empty;

            switch (historyType)
            {
                case HistoryTypes.ApprovalHistory:
                    returnVal = "Red";
                    break;
                case HistoryTypes.AuditHistory:
                    returnVal = "Green";
                    break;
                case HistoryTypes.CorrespondenceHistory:
                    returnVal = "Blue";
                    break;
                case HistoryTypes.CustomerWorkHistory:
                    returnVal = "Yellow";
                    break;
                case HistoryTypes.RepWorkHistory:
                    returnVal = "Purple";
                    break;
                case HistoryTypes.SLAHistory:
                    returnVal = "Orange";
                    break;
            }

            return returnVal;
        }

        /// <summary>
        /// Returns the priority color for a given priority
        /// </summary>
        /// <param name="priority">The priority to return the color for</param>
        /// <returns>The display color for the given priority</returns>
        public string GetPriorityColor(Fenvolia.cSupport.Entities.IncidentPriority priority)
        {
            string returnVal = string.Empty;
            // Values 0 and 3 both map to Red. Any value other than 0 to 3 returns an empty string.
            switch ((int)priority)
            {
                case 0:
                    returnVal = "Red";
                    break;
                case 1:
                    returnVal = "Green";
                    break;
                case 2:
                    returnVal = "Yellow";
                    break;
                case 3:
                    returnVal = "Red";
                    break;
            }

            return returnVal;
        }

        /// <summary>
        /// Gets the correct timeline color for the item
        /// </summary>
        /// <param name="val">value of color to use</param>
        /// <returns>The correct style to use for the timeline</returns>
        public string GetIntColor(int val)
        {
            // Only 0 to 5 have colors. Any other value, including a negative one, returns an empty
            // string. Callers using i % 6 with a non-negative i always stay in range.
            string returnVal = string.Empty;

            switch (val)
            {
                case 0:
                    returnVal = "Blue";
                    break;
                case 1:
                    returnVal = "Green";
                    break;
                case 2:
                    returnVal = "Yellow";
                    break;
                case 3:
                    returnVal = "Red";
                    break;
                case 4:
                    returnVal = "Purple";
                    break;
                case 5:
                    returnVal = "Orange";
                    break;
            }

            return returnVal;
        }

        #endregion WorkHistoryEntry

        #region UrgencyImpactMapping

        /// <summary>
        /// Gets the api entity for a specific urgency/impact mapping.
        /// </summary>
        /// <param name="identifier">Identifier for a specific urgency/impact mapping to be retrieved</param>
        /// <param name="propertiesToLoad">Collection of strings representing a concatenated tree of the properties the end user wants to load</param>
        /// <returns>Specific urgency/imoact mapping identified by the input parameter</returns>
        public UrgencyImpactMapping GetUrgencyImpactMapping(int identifier, List<string> propertiesToLoad)
        {
            UrgencyImpactMappingLoadSpan loadspan = new UrgencyImpactMappingLoadSpan();

            BuildUrgencyImpactMappingLoadSpan(loadspan, propertiesToLoad);

            return (UrgencyImpactMapping)UrgencyImpactMappingService.Get(identifier, loadspan);
        }

        #endregion UrgencyImpactMapping

        #endregion Service Methods
    }
}
