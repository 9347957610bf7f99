/*
 * Static helpers used when SLA escalation reassigns or escalates an incident or change.
 * GetAvalibleRepWithLowestLoad turns the work item's effective SLA route method into a workload
 * query and asks RepProxyService for the least-loaded rep. If that finds no one, it retries once
 * with load-balancing restrictions lifted, then loads the chosen rep through
 * SupportRepresentativeService. UpdateAuditHistory picks an SLA history text and an optional
 * customer note from the escalation type or change event, then saves them to the incident or
 * change history stores. The two methods share no state; each takes everything from the work item
 * passed in.
 */
using System.Data;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.DomainObjects;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Data.Proxy.Config;
using SupportRepresentative = Fenvolia.cSupport.Entities.SupportRepresentative;

namespace Fenvolia.cSupport.Utilities
{
    /// <summary>
    /// Provides helper functionality for the escalation service.
    /// </summary>
    public class EscalationServiceHelper
    {
        /// <summary>
        /// Gets the available support rep with the lowest load based on a SLAs load balancing method.  This 
        /// method gets the load of the supplied incident based on the taxonomy.
        /// </summary>
        /// <param name="workItem">Work item to base load calculation on.</param>
        /// <param name="clearLoadBalancedRouteHistory">Set to true when the load balancing restrictions had to be ignored.</param>
        /// <returns>Returns the support rep with the lowest load or the default support rep, will return null if not found.</returns>
        public static SupportRepresentative GetAvalibleRepWithLowestLoad(IEscalationContainer workItem, out bool clearLoadBalancedRouteHistory)
        {
            // Both ids stay zero when the route method does not use them; name-based and unlisted
            // route methods send zero for both.
            int taxonomyId = 0;
            int locationId = 0;

            RepProxyService.WorkloadSelectionMethod query;
           

            // The route method is compared as an int against IncidentEscalationRouteMethod
            // constants; any value not listed falls to BY_NAME.
            switch ((int)workItem.EffectiveSla.RouteMethod)
            {
                case IncidentEscalationRouteMethod.SkillsBased:
                    taxonomyId = workItem.Category.Identifier;
                    query = RepProxyService.WorkloadSelectionMethod.BY_SKILL;
                    break;
                
                case IncidentEscalationRouteMethod.GroupBased:
                    taxonomyId = workItem.Group.Identifier;
                    query = RepProxyService.WorkloadSelectionMethod.BY_GROUP;
                    break;
                
                case IncidentEscalationRouteMethod.LocationBySkillBased:
                    taxonomyId = workItem.Category.Identifier;
                    // The location comes from the current assignee, so Assignee and its Location
                    // must be set for this route method.
                    locationId = workItem.Assignee.Location.Identifier;
                    query = RepProxyService.WorkloadSelectionMethod.BY_LOCATION_BY_SKILL;
                    break;
                
                default:
                    query = RepProxyService.WorkloadSelectionMethod.BY_NAME;
                    break;
            }

            
            DataSet assigneeDs;

            // The proxy is disposed after both lookups; only the resulting DataSet is used
            // afterwards.
            using (var repProxyService = new RepProxyService())
            {
                // get assigness based on sla route method
                assigneeDs = repProxyService.GetRepWithLowestWorkload(
                    workItem.Assignee.Identifier,
                    query,
                    taxonomyId,
                    locationId,
                    workItem,
                    false);

                //if no assigness were found in the above call then ignore load balancing restrictions and
                //call again.
                if (!DataProxyService.DataSetContainsRows(assigneeDs))
                {
                    // on the second pass the load balancing restrictions are ignored,
                    // only the SLA route method still applies.
                    assigneeDs = repProxyService.GetRepWithLowestWorkload(
                        workItem.Assignee.Identifier,
                        query,
                        taxonomyId,
                        locationId,
                        workItem,
                        true);
                    // Set to true whether or not the relaxed second lookup finds anyone, which
                    // tells the caller that the restrictions were bypassed.
                    clearLoadBalancedRouteHistory = true;
                }
                else
                {
                    clearLoadBalancedRouteHistory = false;
                }
            }

            // Checked again because the relaxed pass may also come back empty; in that case the
            // method returns null.
            if (DataProxyService.DataSetContainsRows(assigneeDs))
            {
                // The rep is fetched with a load span that switches on display name, default group
                // name and groups.
                SupportRepresentativeLoadSpan subLoad = new SupportRepresentativeLoadSpan(false);
                subLoad.DisplayName.Load = true;
                subLoad.DefaultGroup.Name.Load = true;
                subLoad.Groups.Load = true;
                // Only the first row of the first table is used. The (int) unboxing needs the ID
                // column to hold an Int32; any other type throws InvalidCastException.
                return SupportRepresentativeService.Get((int)assigneeDs.Tables[0].Rows[0]["ID"], subLoad);
            }
         
            return null;
        }

        /// <summary>
        /// Updates the incident's history by creating a history entry in their SLA behavior.
        /// Route Method, etc.
        /// </summary>
        /// <param name="workItem">Work item to update.</param>
        /// <param name="escalationType">Escalation type.</param>
        /// <param name="escalationEvent">Change notification event.</param>
        public static void UpdateAuditHistory(Fenvolia.cSupport.Entities.IEscalationContainer workItem, EscalationTypes escalationType, ChangeNotificationEvent escalationEvent)
        {
            // Customer-facing note texts. Only routing and priority escalations to Medium, High or
            // a first Emergency produce one.
            const string INCIDENT_CUSTOMER_NOTE_ESCALATED = "- Incident escalated.";
            const string INCIDENT_CUSTOMER_NOTE_ROUTED = "- Incident routed.";
            const string CHANGE_CUSTOMER_NOTE_ESCALATED = "- Change escalated.";
            const string CHANGE_CUSTOMER_NOTE_ROUTED = "- Change routed.";

            // Both texts start empty. An empty slaEntry is still saved as a history row, while an
            // empty noteEntry skips the customer note.
            string slaEntry = string.Empty;
            string noteEntry = string.Empty;
            
            // escalationType takes precedence; escalationEvent is consulted only when the type is
            // Invalid.
            if (escalationType != EscalationTypes.Invalid)
            {
                switch ((int)escalationType)
                {
                    case EscalationTypes.PriorityChange:
                        // Priorities other than Medium, High and Emergency match no case and leave
                        // both texts empty.
                        switch ((int)workItem.Priority)
                        {
                            case IncidentPriority.Medium:
                                slaEntry = "- " + "SLA agent changed the priority to Medium.";
                                if (workItem is Incident)
                                    noteEntry = INCIDENT_CUSTOMER_NOTE_ESCALATED;
                                else if (workItem is Change)
                                    noteEntry = CHANGE_CUSTOMER_NOTE_ESCALATED;
                                break;

                            case IncidentPriority.High:
                                slaEntry = "- " + "SLA agent changed the priority to High.";
                                if (workItem is Incident)
                                    noteEntry = INCIDENT_CUSTOMER_NOTE_ESCALATED;
                                else if (workItem is Change)
                                    noteEntry = CHANGE_CUSTOMER_NOTE_ESCALATED;
                                break;

                            case IncidentPriority.Emergency:
                                // Repeated emergency escalations are counted. With a limit of 3, a
                                // count of 0 records the priority change and a customer note,
                                // counts 1 and 2 record a time-limit note with no customer note,
                                // and 3 or more record the final notation.
                                if (workItem.MissedEmergencyEscalationsCount == 0)
                                {
                                    slaEntry = "- " + "SLA agent changed the priority to Emergency.";
                                    // Update the work item's history/notes
                                    if (workItem is Incident)
                                        noteEntry = INCIDENT_CUSTOMER_NOTE_ESCALATED;
                                    else if (workItem is Change)
                                        noteEntry = CHANGE_CUSTOMER_NOTE_ESCALATED;
                                }
                                else if (workItem.MissedEmergencyEscalationsCount < workItem.EffectiveSla.EmergencyPriorityMaxEscalaions)
                                {
                                    slaEntry = "- " + "SLA agent - Emergency Priority SLA Time Limit exceeded.";
                                }
                                else
                                {
                                    slaEntry = string.Format("- Emergency Priority Escalation SLA EXCEEDED - Final Notation. Current Limit ({0} notations) has been reached.  No further notes will be made, no emails will be sent.", workItem.EffectiveSla.EmergencyPriorityMaxEscalaions.ToString());
                                }
                                break;
                        }
                        break;

                    case EscalationTypes.RoutedToNewRep:
                        string docType = string.Empty;
                        if (workItem is Incident)
                            docType = "incident";
                        else if (workItem is Change)
                            docType = "change";
                        // Reads the assignee's display name, so the work item must already carry
                        // the new assignee when this runs.
                        slaEntry = "- " + "SLA agent routed " + docType + " to " + workItem.Assignee.DisplayName + ".";
                        // Update the work item's history/notes
                        if (workItem is Incident)
                            noteEntry = INCIDENT_CUSTOMER_NOTE_ROUTED;
                        else if (workItem is Change)
                            noteEntry = CHANGE_CUSTOMER_NOTE_ROUTED;
                        break;

                    // Exceeded-SLA types write only an SLA history text, with no customer note.
                    case EscalationTypes.TicketCloseSLAExceeded:
                        slaEntry = "- " + "Ticket Close Escalation SLA EXCEEDED.";
                        break;

                    case EscalationTypes.IncidentAcknowledgmentSLAExceeded:
                        slaEntry = "- " + "Incident Acknowledgment SLA EXCEEDED.";
                        break;
                }
            }
            else if (escalationEvent != ChangeNotificationEvent.Invalid)
            {
                // Change events produce SLA history text only; events not listed leave slaEntry
                // empty.
                switch ((long)escalationEvent)
                {
                    case ChangeNotificationEvent.ScheduledImplementationDateReached:
                        slaEntry = "- " + "Change Scheduled Implementation Date Met.";
                        break;
                    case ChangeNotificationEvent.ReviewDateReached:
                        slaEntry = "- " + "Change Review Date Met.";
                        break;
                    case ChangeNotificationEvent.ImplementationDateReached:
                        slaEntry = "- " + "Change Implementation Date Met.";
                        break;
                }
            }

            // Save the SLA entry to the work item's SLA history table
            if (workItem is Incident)
            {
                // Create SLA history entry
                IncidentSLAHistory history = new IncidentSLAHistory();
                // The entry's date and owner come from the work item's ModifiedDate and
                // ModifiedBy, so both must be set before calling.
                history.CreatedDate = workItem.ModifiedDate;
                history.Entry = slaEntry;
                history.IncidentNumber = workItem.Number;
                history.Owner = new SupportRepresentative(workItem.ModifiedBy.Identifier);

                // Save the entry
                IncidentSLAHistoryService.Save(history);


                // A customer note is written only when a priority or routing case has set
                // noteEntry.
                if (noteEntry != string.Empty)
                {
                    // Create customer note history entry if not blank
                    HistoryEntryData data = new HistoryEntryData();
                    data.Entry = noteEntry;
                    data.DateCreated = history.CreatedDate;
                    data.IncidentNumber = history.IncidentNumber;

                    using (var historyProxyService = new HistoryProxyService())
                    {
                        // Save the data, overwrite the date to ensure history entries are the in sync.
                        historyProxyService.SaveEntryToHistory(HistoryTypes.IncidentCustomer, data, true);
                    }
                }
            }
            else if (workItem is Change)
            {
                // Mirrors the incident branch with change-specific types. A work item that is
                // neither Incident nor Change gets no history written.
                ChangeSLAHistory entry = new ChangeSLAHistory();
                entry.CreatedDate = workItem.ModifiedDate;
                entry.Entry = slaEntry;
                entry.ChangeNumber = workItem.Number;
                entry.Owner = new SupportRepresentative(workItem.ModifiedBy.Identifier);
                ChangeSLAHistoryService.Save(entry);

                if (noteEntry != string.Empty)
                {
                    // Create the Change note
                    ChangeCustomerWorkHistory cNoteEntry = new ChangeCustomerWorkHistory();
                    cNoteEntry.Entry = noteEntry;
                    // Uses ModifiedDate, the same value the SLA entry got, so both change records
                    // share a timestamp.
                    cNoteEntry.CreatedDate = workItem.ModifiedDate;
                    cNoteEntry.Owner = new SupportRepresentative(workItem.ModifiedBy.Identifier);
                    cNoteEntry.ChangeNumber = workItem.Number;

                    // Save the Change note
                    ChangeCustomerWorkHistoryService.Save(cNoteEntry, true);
                }
            }
        }
    }
}
