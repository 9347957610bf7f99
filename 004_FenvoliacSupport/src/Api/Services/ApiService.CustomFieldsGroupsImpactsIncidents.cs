/*
 * Turns API requests into calls on the entity services, and the results back into API entities,
 * for custom fields, groups, impacts, incidents, incident approval history and custom number
 * settings. Each read takes a list of property names, which a Build...LoadSpan method turns into
 * Load flags on a load span through a private switch. The span is passed to a service Get, and the
 * result is cast to its API type. Incident reads then add derived values, such as a truncated
 * description and child or workflow flags, only when their name or "ALL" is requested.
 * SaveIncident clears disabled features and compares the incident with the stored copy to detect
 * routing and closing. It then runs child closing, the save, statistics and notifications inside
 * one transaction, which is rolled back and rethrown on any exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Api.Entities;
using System.Data;
using Fenvolia.Data.Access;
using Fenvolia.Exceptions;

namespace Fenvolia.cSupport.Api.Services
{
    public partial class ApiService
    {
        /// <summary>
        /// Turns the caller's property names into Load flags on the given span, changing it in
        /// place. If "ALL" appears anywhere in the list, the nine named properties are switched on
        /// and the rest of the list is not read. Otherwise each name is passed on by itself, so
        /// ["Label","Type"] sets just those two flags.
        /// </summary>
        public void BuildCustomFieldDefinitionLoadSpan(CustomFieldDefinitionLoadSpan loadspan, List<String> propertiesToLoad)
        {
            if (propertiesToLoad.Contains("ALL"))
            {
                this.LoadCustomFieldDefinitionProperty(loadspan, "CollectionId");
                this.LoadCustomFieldDefinitionProperty(loadspan, "Position");
                this.LoadCustomFieldDefinitionProperty(loadspan, "Label");
                this.LoadCustomFieldDefinitionProperty(loadspan, "Requiered");
                this.LoadCustomFieldDefinitionProperty(loadspan, "RequieredOnClose");
                this.LoadCustomFieldDefinitionProperty(loadspan, "Options");
                this.LoadCustomFieldDefinitionProperty(loadspan, "DefaultValue");
                this.LoadCustomFieldDefinitionProperty(loadspan, "AvailableToCustomers");
                this.LoadCustomFieldDefinitionProperty(loadspan, "Type");
            }
            else
            {
                foreach (String property in propertiesToLoad)
                {
                    this.LoadCustomFieldDefinitionProperty(loadspan, property);
                }
            }

        }

        /// <summary>
        /// Maps one property name to its flag. Matching is exact and case-sensitive. A name with no
        /// case, such as "label" or "Definition.Label", falls through the switch and is ignored
        /// without error, as in every switch of this kind below.
        /// </summary>
        private void LoadCustomFieldDefinitionProperty(CustomFieldDefinitionLoadSpan loadspan, String propertyToLoad)
        {
            switch (propertyToLoad)
            {
                case "CollectionId":
                    loadspan.CollectionId.Load = true;
                    break;
                case "Position":
                    loadspan.Position.Load = true;
                    break;
                case "Label":
                    loadspan.Label.Load = true;
                    break;
                case "Requiered":
                    loadspan.Requiered.Load = true;
                    break;
                case "RequieredOnClose":
                    loadspan.RequieredOnClose.Load = true;
                    break;
                case "Options":
                    loadspan.Options.Load = true;
                    break;
                case "DefaultValue":
                    loadspan.DefaultValue.Load = true;
                    break;
                case "AvailableToCustomers":
                    loadspan.AvailableToCustomers.Load = true;
                    break;
                case "Type":
                    loadspan.Type.Load = true;
                    break;
            }
        }

        /// <summary>
        /// Follows the same pattern for a custom field value, then makes a second pass for dotted
        /// names. Each entry starting with "Definition." loses that prefix, and the remainders are
        /// built into the nested definition span. For example, ["Value","Definition.Label"] sets
        /// Value and, through BuildCustomFieldDefinitionLoadSpan, the definition's Label flag.
        /// </summary>
        public void BuildCustomFieldValueLoadSpan(CustomFieldValueLoadSpan loadspan, List<String> propertiesToLoad)
        {
            if (propertiesToLoad.Contains("ALL"))
            {
                this.LoadCustomFieldValueProperty(loadspan, "Value");
                this.LoadCustomFieldValueProperty(loadspan, "Definition");
            }
            else
            {
                // Dotted names such as "Definition.Label" also reach the switch in this loop and
                // match nothing; the pass below handles them.
                foreach (String property in propertiesToLoad)
                {
                    this.LoadCustomFieldValueProperty(loadspan, property);
                }
            }

            // This pass runs even when "ALL" was given, so ["ALL","Definition.Type"] loads Value,
            // Definition and the definition's Type. "ALL" alone adds no definition properties.
            // Naming "Definition.Label" without "Definition" sets only the nested flag, not
            // Definition's own Load flag.
            List<String> definitionProperties = new List<string>();
            foreach (String property in propertiesToLoad)
            {
                if (property.StartsWith("Definition."))
                {
                    // Keeps everything after the first dot, so "Definition.ALL" becomes "ALL" and
                    // switches on every definition property.
                    definitionProperties.Add(property.Substring(property.IndexOf(".") + 1));
                }
            }
            // The nested builder is only called when at least one dotted name was found; otherwise
            // the definition span is left as it was.
            if (definitionProperties.Count > 0)
            {
                this.BuildCustomFieldDefinitionLoadSpan(loadspan.Definition, definitionProperties);
            }
        }

        private void LoadCustomFieldValueProperty(CustomFieldValueLoadSpan loadspan, String propertyToLoad)
        {
            switch (propertyToLoad)
            {
                case "Value":
                    loadspan.Value.Load = true;
                    break;
                case "Definition":
                    loadspan.Definition.Load = true;
                    break;
            }
        }

        /// <summary>
        /// Builds the span from the property names and loads the group by identifier through
        /// GroupService. The loaded entity is then cast to the API group, so which properties are
        /// filled depends on the flags set here.
        /// </summary>
        public Api.Entities.Group GetGroup(Int32 identifier, List<String> propertiesToLoad)
        {
            GroupLoadSpan loadspan = new GroupLoadSpan();
            this.BuildGroupLoadSpan(loadspan, propertiesToLoad);
            Fenvolia.cSupport.Entities.Group group = GroupService.Get(identifier, loadspan);
            return (Api.Entities.Group)group;
        }

        /// <summary>
        /// Uses the same span building, but the query selects the rows.
        /// GroupCollection.ConvertToApiList turns the result into a plain API list.
        /// </summary>
        public List<Api.Entities.Group> GetGroupCollection(EntityQuery query, List<String> propertiesToLoad)
        {
            GroupLoadSpan loadspan = new GroupLoadSpan();
            this.BuildGroupLoadSpan(loadspan, propertiesToLoad);
            GroupCollection collection = GroupCollectionService.Get(query, loadspan);
            return GroupCollection.ConvertToApiList(collection);
        }

        /// <summary>
        /// Returns a list of groups with groups that have reps available for routing
        /// </summary>
        public List<Api.Entities.Group> GetGroupsWithRepsAvailableForRouting(Entities.SupportRepresentative currentRep)
        {
            DataSet groupsDS;
            List<Api.Entities.Group> groupsList = new List<Api.Entities.Group>();

            // The stored query is chosen by whether a rep is given: with one, that rep's
            // identifier goes to the proxy; with null, the overload with no arguments is used. The
            // DataSet is read after the proxy is disposed, which works because a filled DataSet
            // holds its rows without a connection.
            using (GroupProxyService service = new GroupProxyService())
            {
                if (currentRep != null)
                {
                    groupsDS = service.GetGroupsWithAvailableReps(currentRep.Identifier);
                }
                else
                {
                    groupsDS = service.GetGroupsWithAvailableReps();
                }
            }

            // Only the first table is read, and only when the helper reports rows. Otherwise the
            // empty list created above is returned, never null.
            if (DataAccessHelper.DataSetContainsRows(groupsDS))
            {
                foreach (DataRow row in groupsDS.Tables[0].Rows)
                {
                    Fenvolia.cSupport.Api.Entities.Group group = new Entities.Group();
                    // The ID column is unboxed straight to Int32, so it must hold a 32-bit
                    // integer. Only Identifier and Name are filled on each group; the other
                    // properties keep their defaults.
                    group.Identifier = (Int32)row["ID"];
                    group.Name = row["GROUP_NAME"].ToString();
                    groupsList.Add(group);
                }
            }

            return groupsList;
        }

        /// <summary>
        /// "ALL" switches on Name and GroupType; any other list is passed through name by name.
        /// </summary>
        public void BuildGroupLoadSpan(GroupLoadSpan loadspan, List<String> propertiesToLoad)
        {
            if (propertiesToLoad.Contains("ALL"))
            {
                this.LoadGroupProperty(loadspan, "Name");
                this.LoadGroupProperty(loadspan, "GroupType");
            }
            else
            {
                foreach (String property in propertiesToLoad)
                {
                    this.LoadGroupProperty(loadspan, property);
                }
            }
        }

        private void LoadGroupProperty(GroupLoadSpan loadspan, String propertyToLoad)
        {
            switch (propertyToLoad)
            {
                case "Name":
                    loadspan.Name.Load = true;
                    break;
                case "GroupType":
                    loadspan.GroupType.Load = true;
                    break;
            }     
        }

        /// <summary>
        /// Follows the same load-and-cast flow as GetGroup, through ImpactService.
        /// </summary>
        public Entities.Impact GetImpact(Int32 identifier, List<String> propertiesToLoad)
        {
            ImpactLoadSpan loadspan = new ImpactLoadSpan();
            this.BuildImpactLoadSpan(loadspan, propertiesToLoad);
            Fenvolia.cSupport.Entities.Impact impact = ImpactService.Get(identifier, loadspan);
            return (Api.Entities.Impact)impact;
        }

        /// <summary>
        /// Builds the same span and then converts a query-selected collection with
        /// ImpactCollection.ConvertToApiList.
        /// </summary>
        public List<Entities.Impact> GetImpactCollection(EntityQuery query, List<String> propertiesToLoad)
        {
            ImpactLoadSpan loadspan = new ImpactLoadSpan();
            this.BuildImpactLoadSpan(loadspan, propertiesToLoad);
            ImpactCollection collection = ImpactCollectionService.Get(query, loadspan);
            return ImpactCollection.ConvertToApiList(collection);
        }

        /// <summary>
        /// "ALL" covers Name, Position and PendingDeletion; other names map one at a time.
        /// </summary>
        public void BuildImpactLoadSpan(ImpactLoadSpan loadspan, List<String> propertiesToLoad)
        {
            if (propertiesToLoad.Contains("ALL"))
            {
                this.LoadImpactProperty(loadspan, "Name");
                this.LoadImpactProperty(loadspan, "Position");
                this.LoadImpactProperty(loadspan, "PendingDeletion");
            }
            else
            {
                foreach (String property in propertiesToLoad)
                {
                    this.LoadImpactProperty(loadspan, property);
                }
            }

        }

        private void LoadImpactProperty(ImpactLoadSpan loadspan, String propertyToLoad)
        {
            switch (propertyToLoad)
            {
                case "Name":
                    loadspan.Name.Load = true;
                    break;
                case "Position":
                    loadspan.Position.Load = true;
                    break;
                case "PendingDeletion":
                    loadspan.PendingDeletion.Load = true;
                    break;
            }
        }

        /// <summary>
        /// Follows the same load-and-cast flow, through IncidentApprovalHistoryService.
        /// </summary>
        public Entities.IncidentApprovalHistory GetIncidentApprovalHistory(Int32 identifier, List<String> propertiesToLoad)
        {
            IncidentApprovalHistoryLoadSpan loadspan = new IncidentApprovalHistoryLoadSpan();
            this.BuildIncidentApprovalHistoryLoadSpan(loadspan, propertiesToLoad);
            Fenvolia.cSupport.Entities.IncidentApprovalHistory iAH = IncidentApprovalHistoryService.Get(identifier, loadspan);
            return (Api.Entities.IncidentApprovalHistory)iAH;
        }

        public List<Entities.IncidentApprovalHistory> GetIncidentApprovalHistoryCollection(EntityQuery query, List<String> propertiesToLoad)
        {
            IncidentApprovalHistoryLoadSpan loadspan = new IncidentApprovalHistoryLoadSpan();
            this.BuildIncidentApprovalHistoryLoadSpan(loadspan, propertiesToLoad);
            IncidentApprovalHistoryCollection collection = IncidentApprovalHistoryCollectionService.Get(query, loadspan);
            return IncidentApprovalHistoryCollection.ConvertToApiList(collection);
        }

        /// <summary>
        /// Counts the rows the query matches through the collection service. No load span is built,
        /// so the property list a matching collection call would use has no effect on the count.
        /// </summary>
        public Int32 GetIncidentApprovalHistoryCollectionCount(EntityQuery query)
        {
            return IncidentApprovalHistoryCollectionService.GetCount(query);
        }

        /// <summary>
        /// Saves an IncidentApproval history.  Since this is used during an approve/reject, this does not start a transaction.
        /// Because of this, the save service methods don't record system log entries.
        /// </summary>
        public Int32 SaveIncidentApprovalHistory(Api.Entities.IncidentApprovalHistory incidentApprovalHistory)
        {
            // The Identifier is read only after Save returns, so it reflects whatever the save
            // leaves on the entity.
            Fenvolia.cSupport.Entities.IncidentApprovalHistory history = (Fenvolia.cSupport.Entities.IncidentApprovalHistory)incidentApprovalHistory;
            IncidentApprovalHistoryService.Save(history);
            return history.Identifier;
        }

        /// <summary>
        /// "ALL" covers CreatedDate, Entry and Owner. Dotted "Owner." names are then built into the
        /// owner's support representative span; for example, "Owner.Name" passes ["Name"] to
        /// BuildSupportRepresentativeLoadSpan.
        /// </summary>
        public void BuildIncidentApprovalHistoryLoadSpan(IncidentApprovalHistoryLoadSpan loadspan, List<String> propertiesToLoad)
        {
            if (propertiesToLoad.Contains("ALL"))
            {
                this.LoadIncidentApprovalHistoryProperty(loadspan, "CreatedDate");
                this.LoadIncidentApprovalHistoryProperty(loadspan, "Entry");
                this.LoadIncidentApprovalHistoryProperty(loadspan, "Owner");
            }
            else
            {
                foreach (String property in propertiesToLoad)
                {
                    this.LoadIncidentApprovalHistoryProperty(loadspan, property);
                }
            }

            // Like the definition pass above, this runs even after "ALL", and only dotted names
            // feed it.
            List<String> ownerProperties = new List<string>();
            foreach (String property in propertiesToLoad)
            {
                if (property.StartsWith("Owner."))
                {
                    ownerProperties.Add(property.Substring(property.IndexOf(".") + 1));
                }
            }
            if (ownerProperties.Count > 0)
            {
                this.BuildSupportRepresentativeLoadSpan(loadspan.Owner, ownerProperties);
            }
        }

        private void LoadIncidentApprovalHistoryProperty(IncidentApprovalHistoryLoadSpan loadspan, String propertyToLoad)
        {
            switch (propertyToLoad)
            {
                case "CreatedDate":
                    loadspan.CreatedDate.Load = true;
                    break;
                case "Entry":
                    loadspan.Entry.Load = true;
                    break;
                case "Owner":
                    loadspan.Owner.Load = true;
                    break;
            }
        }

        /// <summary>
        /// Follows the same load-and-cast flow, through IncidentCustomNumberConfigService.
        /// </summary>
        public Entities.IncidentCustomNumberConfig GetIncidentCustomNumberConfig(Int32 identifier, List<String> propertiesToLoad)
        {
            IncidentCustomNumberConfigLoadSpan loadspan = new IncidentCustomNumberConfigLoadSpan();
            this.BuildIncidentCustomNumberConfigLoadSpan(loadspan, propertiesToLoad);
            Fenvolia.cSupport.Entities.IncidentCustomNumberConfig incidentCustomNumberConfig = IncidentCustomNumberConfigService.Get(identifier, loadspan);
            return (Api.Entities.IncidentCustomNumberConfig)incidentCustomNumberConfig;
        }

        /// <summary>
        /// "ALL" covers Enable, AutoGenerate, RequireOnSave and ReadOnlyOnceSaved.
        /// </summary>
        public void BuildIncidentCustomNumberConfigLoadSpan(IncidentCustomNumberConfigLoadSpan loadspan, List<String> propertiesToLoad)
        {
            if (propertiesToLoad.Contains("ALL"))
            {
                this.LoadIncidentCustomNumberConfigProperty(loadspan, "Enable");
                this.LoadIncidentCustomNumberConfigProperty(loadspan, "AutoGenerate");
                this.LoadIncidentCustomNumberConfigProperty(loadspan, "RequireOnSave");
                this.LoadIncidentCustomNumberConfigProperty(loadspan, "ReadOnlyOnceSaved");
            }
            else
            {
                foreach (String property in propertiesToLoad)
                {
                    LoadIncidentCustomNumberConfigProperty(loadspan, property);
                }
            }

        }

        private void LoadIncidentCustomNumberConfigProperty(IncidentCustomNumberConfigLoadSpan loadspan, String propertyToLoad)
        {
            switch (propertyToLoad)
            {
                case "Enable":
                    loadspan.Enable.Load = true;
                    break;
                case "AutoGenerate":
                    loadspan.AutoGenerate.Load = true;
                    break;
                case "RequireOnSave":
                    loadspan.RequireOnSave.Load = true;
                    break;
                case "ReadOnlyOnceSaved":
                    loadspan.ReadOnlyOnceSaved.Load = true;
                    break;
            }
        }

        /// <summary>
        /// Loads the incident with a span built from the names and casts it to the API type. It
        /// then fills derived values that the span does not carry. Each one is computed only when
        /// "ALL" or its own name is in the list, so a request for ["Status"] makes no extra calls.
        /// </summary>
        public Api.Entities.Incident GetIncident(Int32 identifier, List<String> propertiesToLoad)
        {
            IncidentLoadSpan loadspan = new IncidentLoadSpan();
            this.BuildIncidentLoadSpan(loadspan, propertiesToLoad);
            Fenvolia.cSupport.Entities.Incident incident = IncidentService.Get(identifier, loadspan);
            Api.Entities.Incident apiIncident = (Api.Entities.Incident)incident;

            // A description over 100 characters is cut with Remove(99), keeping characters 0 to
            // 98: a 150-character text yields 99 characters, while one of exactly 100 is kept
            // whole. A null description gives a null truncated value.
            if (propertiesToLoad.Contains("ALL") || propertiesToLoad.Contains("IssueDescriptionTruncated"))
            {
                if (apiIncident.IssueDescription != null && apiIncident.IssueDescription.Length > 100)
                {
                    apiIncident.IssueDescriptionTruncated = apiIncident.IssueDescription.Remove(99);
                }
                else
                {
                    apiIncident.IssueDescriptionTruncated = apiIncident.IssueDescription;
                }

                // When only the truncated form was requested, the full description is cleared
                // after being read, so only the short form is returned.
                if (!propertiesToLoad.Contains("ALL") && !propertiesToLoad.Contains("IssueDescription"))
                {
                    apiIncident.IssueDescription = null;
                }
            }

            if (propertiesToLoad.Contains("ALL") || propertiesToLoad.Contains("HasOpenChildren"))
            {
                // Each child flag opens and disposes its own proxy service, so requesting both
                // HasOpenChildren and HasChildren makes two separate proxy calls.
                using (IncidentProxyService proxyService = new IncidentProxyService())
                {
                    apiIncident.HasOpenChildren = proxyService.DoesIncidentHaveOpenChildren(apiIncident.Identifier);
                }
            }

            if (propertiesToLoad.Contains("ALL") || propertiesToLoad.Contains("HasChildren"))
            {
                using (IncidentProxyService proxyService = new IncidentProxyService())
                {
                    apiIncident.HasChildren = proxyService.DoesIncidentHaveChildren(apiIncident.Identifier);
                }
            }

            if (propertiesToLoad.Contains("ALL") || propertiesToLoad.Contains("IsWorkflowParent"))
            {
                // The loaded entity is passed here, whereas the collection methods pass a new
                // entity built from the identifier alone.
                apiIncident.IsWorkflowParent = IncidentRelationshipService.IsWorkflowParent(incident);
            }

            if (propertiesToLoad.Contains("ALL") || propertiesToLoad.Contains("IsSourceIncident"))
            {
                apiIncident.IsSourceIncident = IncidentService.IsSourceIncident(incident);
            }

            return apiIncident;
        }

        /// <summary>
        /// Applies the same derived values as GetIncident, computed per incident. Each requested
        /// flag costs one call per incident: a page of 50 with "ALL" makes 50 calls for each of the
        /// four flags, 200 in total.
        /// </summary>
        public List<Api.Entities.Incident> GetIncidentCollection(EntityQuery query, List<String> propertiesToLoad)
        {
            IncidentLoadSpan loadspan = new IncidentLoadSpan();
            this.BuildIncidentLoadSpan(loadspan, propertiesToLoad);
            Fenvolia.cSupport.Entities.Collections.IncidentCollection collection = IncidentCollectionService.Get(query, loadspan);
            List<Api.Entities.Incident> returnList = new List<Entities.Incident>();

            foreach (Fenvolia.cSupport.Entities.Incident entity in collection)
            {
                Api.Entities.Incident apiIncident = (Api.Entities.Incident)entity;
                if (propertiesToLoad.Contains("ALL") || propertiesToLoad.Contains("IssueDescriptionTruncated"))
                {
                    if (apiIncident.IssueDescription != null && apiIncident.IssueDescription.Length > 100)
                    {
                        apiIncident.IssueDescriptionTruncated = apiIncident.IssueDescription.Remove(99);
                    }
                    else
                    {
                        apiIncident.IssueDescriptionTruncated = apiIncident.IssueDescription;
                    }

                    if (!propertiesToLoad.Contains("ALL") && !propertiesToLoad.Contains("IssueDescription"))
                    {
                        apiIncident.IssueDescription = null;
                    }
                }

                if (propertiesToLoad.Contains("ALL") || propertiesToLoad.Contains("HasOpenChildren"))
                {
                    using (IncidentProxyService proxyService = new IncidentProxyService())
                    {
                        apiIncident.HasOpenChildren = proxyService.DoesIncidentHaveOpenChildren(apiIncident.Identifier);
                    }
                }

                if (propertiesToLoad.Contains("ALL") || propertiesToLoad.Contains("HasChildren"))
                {
                    using (IncidentProxyService proxyService = new IncidentProxyService())
                    {
                        apiIncident.HasChildren = proxyService.DoesIncidentHaveChildren(apiIncident.Identifier);
                    }
                }

                if (propertiesToLoad.Contains("ALL") || propertiesToLoad.Contains("IsWorkflowParent"))
                {
                    // Only the identifier is carried into the entity passed here, so the check
                    // sees none of the loaded properties.
                    apiIncident.IsWorkflowParent = IncidentRelationshipService.IsWorkflowParent(new Fenvolia.cSupport.Entities.Incident(apiIncident.Identifier));
                }

                if (propertiesToLoad.Contains("ALL") || propertiesToLoad.Contains("IsSourceIncident"))
                {
                    apiIncident.IsSourceIncident = IncidentService.IsSourceIncident(new Fenvolia.cSupport.Entities.Incident(apiIncident.Identifier));
                }

                returnList.Add(apiIncident);
            }

            return returnList;
        }

        /// <summary>
        /// Counts the matching incidents through the collection service, without a load span.
        /// </summary>
        public Int32 GetIncidentCollectionCount(EntityQuery query)
        {
            return IncidentCollectionService.GetCount(query);
        }

        /// <summary>
        /// Saves an incident. This process is slightly different from the service and the E-Mail handler because of the nature of the API.
        /// We need the route count for sending the notification and we need the user's actions.  The E-Mail handler doesn't send
        /// notifications so it avoids the loudspan loads.
        /// </summary>
        /// <param name="incident">Incident</param>
        /// <returns>Identifier of the incident</returns>
        public Int32 SaveIncident(Api.Entities.Incident incident)
        {
            // The API incident is cast to the entity, and the flags set next switch on routing,
            // status type, escalation, timeline and customer company data on that entity. They are
            // set before the service save so it includes them, and RouteCount is also changed
            // further down.
            Fenvolia.cSupport.Entities.Incident realIncident = (Fenvolia.cSupport.Entities.Incident)incident;

            // Load span grab
            realIncident.LoadSpan.RouteCount.Load = true;
            // Status.Type is needed both for the closed checks below and for the closed
            // notification.
            realIncident.LoadSpan.Status.Type.Load = true;
            realIncident.LoadSpan.PreviousAssignee.Load = true;
            realIncident.LoadSpan.LastEscalationDate.Load = true;
            realIncident.LoadSpan.AssigneeTimelineEvents.Load = true;
            realIncident.LoadSpan.CategoryTimelineEvents.Load = true;
            realIncident.LoadSpan.PriorityTimelineEvents.Load = true;
            realIncident.LoadSpan.StatusTimelineEvents.Load = true;
            realIncident.LoadSpan.Customer.Company.Load = true;

            // Each disabled feature is cleared in two steps, the value and its span state. The
            // same pair is repeated for custom fields, follow-up, mapping and short description.
            if (!SysConfig.Incident.Categories.Enabled)
            {
                // incident categories are not enabled, do not save a category
                realIncident.Category = null;
                realIncident.LoadSpan.Category.SetState(LoadSpanState.NotLoaded);
            }

            if (!SysConfig.Incident.CustomFields.Enabled)
            {
                // incident custom fields are not enabled, do not save custom fields
                realIncident.CustomFields = null;
                realIncident.LoadSpan.CustomFields.SetState(LoadSpanState.NotLoaded);
            }

            if (!SysConfig.Incident.Followup.Enabled)
            {
                // incident followup are not enabled, do not delete the followup date
                realIncident.FollowupDate = DateTime.MinValue;
                realIncident.LoadSpan.FollowupDate.SetState(LoadSpanState.NotLoaded);
            }

            if (!SysConfig.Incident.Features.MappingEnabled)
            {
                // mapping is not enabled, do not save incident urgency and impact
                realIncident.Urgency = null;
                realIncident.LoadSpan.Urgency.SetState(LoadSpanState.NotLoaded);
                realIncident.Impact = null;
                realIncident.LoadSpan.Impact.SetState(LoadSpanState.NotLoaded);
            }

            if (!SysConfig.Incident.Features.ShortDescriptionEnabled)
            {
                // short description is not enabled do not save it
                realIncident.ShortDescription = null;
                realIncident.LoadSpan.ShortDescription.SetState(LoadSpanState.NotLoaded);
            }

            // isNew is captured before the save so the notification step uses the state at entry
            // rather than re-reading IsNew afterwards.
            Boolean isNew = realIncident.IsNew;
            // escalated and assigneeIsDifferent are only ever set on the update path below; a new
            // incident leaves both false.
            Boolean escalated = false;
            Boolean assigneeIsDifferent = false;
            if (isNew)
            {
                // A new incident gets a fresh Guid and a unique number before it is saved.
                realIncident.Guid = Guid.NewGuid();
                realIncident.Number = Fenvolia.Util.UniqueNumberGenerator.GetUniqueNumber();

                // Reads the custom number settings with identifier 1. A custom number is generated
                // only when both Enable and AutoGenerate are true; otherwise any CustomNumber the
                // caller supplied is left unchanged.
                Fenvolia.cSupport.Entities.IncidentCustomNumberConfig config = IncidentCustomNumberConfigService.Get(1,new IncidentCustomNumberConfigLoadSpan(true));
                if (config.Enable && config.AutoGenerate)
                {                    
                    realIncident.CustomNumber =  IncidentCustomNumberConfigService.GetIncidentCustomNumber();
                }


                // A new incident starts its escalation date at its creation date. One created
                // already closed gets the ClosedTicket event but leaves escalated false. Child
                // handling is therefore skipped, and its closed notification comes from the isNew
                // check further down.
                realIncident.LastEscalationDate = realIncident.CreatedDate;
                if (realIncident.Status.Type == Fenvolia.cSupport.Entities.IncidentStatusTypes.Closed)
                {
                    realIncident.EscalationEvent = EscalationEvents.ClosedTicket;
                }
            }
            else
            {
                // Reloads the stored incident with Priority, Status.Type and Assignee switched on,
                // to compare them with the incoming values.
                IncidentLoadSpan span = new IncidentLoadSpan(false);
                span.Priority.Load = true;
                span.Status.Type.Load = true;
                span.Assignee.Load = true;

                Fenvolia.cSupport.Entities.Incident originalIncident = IncidentService.Get(realIncident.Identifier, span);
                // A priority change moves LastEscalationDate to the incoming ModifiedDate.
                if (originalIncident.Priority != realIncident.Priority)
                {
                    realIncident.LastEscalationDate = realIncident.ModifiedDate;
                }

                // Only a change from not closed to closed counts. Saving an incident that was
                // already closed sets nothing here, so its children are not touched and no closed
                // notification is queued again.
                if (realIncident.Status.Type == Fenvolia.cSupport.Entities.IncidentStatusTypes.Closed && originalIncident.Status.Type != Fenvolia.cSupport.Entities.IncidentStatusTypes.Closed)
                {
                    escalated = true;
                    realIncident.EscalationEvent = EscalationEvents.ClosedTicket;
                }

                // A change of assignee adds one to RouteCount (2 becomes 3, for example) and later
                // queues the routed notification.
                if (originalIncident.Assignee != realIncident.Assignee)
                {
                    assigneeIsDifferent = true;
                    realIncident.RouteCount += 1;
                }
            }

            // When saving the incident, the service class honors the timeline flags and other load spanable properties like the products collection
            // these save functions are the same used from the email service
            try
            {
                // Everything from here to Commit shares one transaction: child closing, the
                // incident save, statistics and queued notifications either commit together or are
                // rolled back on any exception.
                TransactionManager.BeginTransaction();

                // Children are only looked at when this save closes the incident and the proxy
                // reports open children for it.
                if (escalated)
                {
                    using (IncidentProxyService s = new IncidentProxyService())
                    {
                        if (s.DoesIncidentHaveOpenChildren(realIncident.Identifier))
                        {
                            // A workflow parent must supply ResolutionForChildren. A null or empty
                            // value throws before anything is saved, and the catch below rolls
                            // back and rethrows. ModifiedBy must be set, since its Identifier is
                            // passed as the closing user.
                            if (IncidentRelationshipService.IsWorkflowParent(realIncident))
                            {
                                // close children of a workflow parent
                                if (String.IsNullOrEmpty(incident.ResolutionForChildren))
                                {
                                    throw new Exception("The ResolutionForChildren property must have a value when closing a incident that is a parent of a workflow.");
                                }

                                // cancel approval processes that are impacted, this will remove the approvalid    
                                IncidentService.CancelApprovalForChildIncidents(realIncident);
                                // close out incident children, do not close workflow children
                                s.CloseAllOpenChildIncidents
                                (
                                    realIncident.Identifier,
                                    realIncident.ModifiedBy.Identifier,
                                    incident.ResolutionForChildren,
                                    realIncident.Status,
                                    true
                                );

                                // After its children are closed, the incident's hierarchy SLA
                                // matrices and acknowledgments are regenerated, still inside the
                                // transaction.
                                IncidentService.GenerateHierarchySlaMatricesAndAcknowledgments(realIncident);
                            }
                            else
                            {
                                // closing a child incident

                                // we need to handle this child incident as we would an incident with routing methods
                                // call update previous depedency actions
                                if (IncidentRelationshipService.IsWorkflowChild(realIncident))
                                {
                                    // For a parent that is not a workflow parent, the workflow
                                    // dependencies are updated only if it is itself a workflow
                                    // child. This happens before the incident is saved.
                                    IncidentService.UpdateWorkflowDependencies(realIncident, true);
                                }

                                // All that is left could be incidents waiting on approval from these close incidents so
                                // we need to close them out and send out approval notifications
                                if (!String.IsNullOrEmpty(incident.ResolutionForChildren))
                                {
                                    // cancel approval processes that are impacted, this will remove the approvalid
                                    IncidentService.CancelApprovalForChildIncidents(realIncident);

                                    // close out incident children, do not close workflow children
                                    s.CloseAllOpenChildIncidents
                                    (
                                        realIncident.Identifier,
                                        realIncident.ModifiedBy.Identifier,
                                        incident.ResolutionForChildren,
                                        realIncident.Status,
                                        true
                                    );

                                    // In this branch the resolution is optional. Without it, the
                                    // open children stay as they are and at most the dependency
                                    // update above runs.
                                    IncidentService.GenerateHierarchySlaMatricesAndAcknowledgments(realIncident);
                                }
                            }
                        }
                    }
                }
                // The incident is saved only after child handling, so a failure while closing
                // children prevents the save as well.
                IncidentService.Save(realIncident);

                // Statistics are updated from the saved incident within the same transaction.
                StatisticsService.UpdateStatistics(realIncident);

                using (IncidentNotificationProxyService notificationService = new IncidentNotificationProxyService())
                {
                    // The events are independent, so one save can queue several. A reassigned
                    // existing incident that is also being closed gets IncidentRouted and
                    // IncidentIsClosed; a new incident created closed gets IncidentCreated and
                    // IncidentIsClosed.
                    if (isNew)
                    {
                        notificationService.AddNotification(IncidentNotifcationEvent.IncidentCreated, realIncident);
                    }
                    if (assigneeIsDifferent)
                    {
                        notificationService.AddNotification(IncidentNotifcationEvent.IncidentRouted, realIncident);
                    }
                    if (escalated || (isNew && realIncident.Status.Type == Fenvolia.cSupport.Entities.IncidentStatusTypes.Closed))
                    {
                        notificationService.AddNotification(IncidentNotifcationEvent.IncidentIsClosed, realIncident);
                    }
                }

                // Commit runs only after the notification service has been disposed at the end of
                // its using block.
                TransactionManager.ActiveTransaction.Commit();
            }
            catch (Exception exception)
            {
                // The rollback is only attempted when a transaction is active. The bare throw then
                // rethrows the original exception with its stack trace.
                if (TransactionManager.InTransaction)
                {
                    TransactionManager.ActiveTransaction.Rollback(exception);
                }

                throw;
            }

            // The identifier is read after the save and commit.
            return realIncident.Identifier;
        }

        /// <summary>
        /// Deletes the specified incident
        /// </summary>
        /// <param name="incident">incident to delete</param>
        /// <param name="deleteChildTickets">true to delete child tickets</param>
        /// <param name="rep">the support rep deleting the tickets, this will be excluded from the notification email</param>
        public void DeleteIncident(Api.Entities.Incident incident, Boolean deleteChildTickets, Api.Entities.SupportRepresentative rep)
        {
            Fenvolia.cSupport.Entities.Incident securedIncident = (Fenvolia.cSupport.Entities.Incident)incident;

            // An incident that reports itself new is not deleted; the method returns without
            // error.
            if (!securedIncident.IsNew)
            {
                IncidentProxyService s = new IncidentProxyService();
                try
                {
                    // Only the rep's identifier is passed on, wrapped in a new entity, so rep must
                    // not be null. deleteChildTickets is handed to the proxy unchanged.
                    s.DeleteIncident(securedIncident.Identifier, deleteChildTickets, new Fenvolia.cSupport.Entities.SupportRepresentative(rep.Identifier));
                }
                catch (EntryNotFoundException)
                {
                    throw;
                }
                finally
                {
                    // The proxy is disposed in finally, so it is released whether the delete
                    // succeeds or throws. An EntryNotFoundException reaches the caller unchanged.
                    s.Dispose();
                }
            }
        }

        /// <summary>
        /// Works like GetIncidentCollection, but the rows come from the service's pending-approval
        /// query for repId. The same per-incident derived values and per-incident call costs apply.
        /// </summary>
        public List<Api.Entities.Incident> GetIncidentsPendingRepsApproval(Int32 repId, EntityQuery query, List<String> propertiesToLoad)
        {
            IncidentLoadSpan loadspan = new IncidentLoadSpan();
            this.BuildIncidentLoadSpan(loadspan, propertiesToLoad);
            Fenvolia.cSupport.Entities.Collections.IncidentCollection collection = IncidentCollectionService.GetIncidentsPendingRepsApproval(repId, query, loadspan);
            List<Api.Entities.Incident> returnList = new List<Entities.Incident>();

            foreach (Fenvolia.cSupport.Entities.Incident entity in collection)
            {
                Api.Entities.Incident apiIncident = (Api.Entities.Incident)entity;
                if (propertiesToLoad.Contains("ALL") || propertiesToLoad.Contains("IssueDescriptionTruncated"))
                {
                    if (apiIncident.IssueDescription != null && apiIncident.IssueDescription.Length > 100)
                    {
                        apiIncident.IssueDescriptionTruncated = apiIncident.IssueDescription.Remove(99);
                    }
                    else
                    {
                        apiIncident.IssueDescriptionTruncated = apiIncident.IssueDescription;
                    }

                    if (!propertiesToLoad.Contains("ALL") && !propertiesToLoad.Contains("IssueDescription"))
                    {
                        apiIncident.IssueDescription = null;
                    }
                }

                if (propertiesToLoad.Contains("ALL") || propertiesToLoad.Contains("HasOpenChildren"))
                {
                    using (IncidentProxyService proxyService = new IncidentProxyService())
                    {
                        apiIncident.HasOpenChildren = proxyService.DoesIncidentHaveOpenChildren(apiIncident.Identifier);
                    }
                }

                if (propertiesToLoad.Contains("ALL") || propertiesToLoad.Contains("HasChildren"))
                {
                    using (IncidentProxyService proxyService = new IncidentProxyService())
                    {
                        apiIncident.HasChildren = proxyService.DoesIncidentHaveChildren(apiIncident.Identifier);
                    }
                }

                if (propertiesToLoad.Contains("ALL") || propertiesToLoad.Contains("IsWorkflowParent"))
                {
                    apiIncident.IsWorkflowParent = IncidentRelationshipService.IsWorkflowParent(new Fenvolia.cSupport.Entities.Incident(apiIncident.Identifier));
                }

                if (propertiesToLoad.Contains("ALL") || propertiesToLoad.Contains("IsSourceIncident"))
                {
                    apiIncident.IsSourceIncident = IncidentService.IsSourceIncident(new Fenvolia.cSupport.Entities.Incident(apiIncident.Identifier));
                }

                returnList.Add(apiIncident);
            }

            return returnList;
        }

        /// <summary>
        /// Counts the same pending-approval set for repId and the query, without a load span.
        /// </summary>
        public Int32 GetIncidentsPendingRepsApprovalCount(Int32 repId, EntityQuery query)
        {
            return IncidentCollectionService.GetIncidentsPendingRepsApprovalCount(repId, query);
        }

        public void ClearIncidentRouteHistory(Api.Entities.Incident incident)
        {
            // Only the identifier is carried over; IncidentService clears the route history on an
            // entity built from it.
            IncidentService.ClearIncidentRouteHistory(new Fenvolia.cSupport.Entities.Incident(incident.Identifier));
        }

        public Boolean IsCurrentIncidentApprover(Api.Entities.Incident incident, Api.Entities.SupportRepresentative supportRep)
        {
            // Both arguments are reduced to new entities holding only their identifiers before
            // ApproverService checks whether the rep is the current approver.
            return ApproverService.IsCurrentApprover(new Fenvolia.cSupport.Entities.Incident(incident.Identifier), new Fenvolia.cSupport.Entities.SupportRepresentative(supportRep.Identifier));
        }
    }
}
