/*
 * Handles the save step of the change page: it takes the save dialog's choices, records time
 * worked and work log entries, charges time to an hourly service contract, and closes linked
 * incidents and problems. The dialog handler stores every choice in hidden fields, and the other
 * methods read those fields, so the fields are the shared state between the dialog event and the
 * later save logic. CloseAssociatedProblems closes the change's first associated problem and, when
 * configured, that problem's incidents through CloseAssociatedIncidents. Both return a string
 * listing the incidents that were left open. Two further methods set which controls are enabled
 * from the rep's roles, and fill the date and assignee panels from CurrentChange.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI;
using Telerik.Web.UI;
using mivaTix.Framework.Web;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Data.Proxy;
using static Fenvolia.cSupport.Web.UI.ChangePages.UserControls.Save;
using Fenvolia.cSupport.Data.Proxy.Config;

namespace Fenvolia.cSupport.Web.UI.ChangePages
{
    public partial class ChangePage : LicensedPageBase
    {
        /// <summary>
        /// Handles the SaveCompleted event of the save dialog control.
        /// Copies the dialog's choices into the hidden fields and saves the change.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="Fenvolia.cSupport.Web.UI.ChangePages.UserControls.Save.ChangeSaveDialogEventArgs"/> instance containing the event data.</param>
        protected void uxConfigurationItemSaveDialog_SaveCompleted(object sender, ChangeSaveDialogEventArgs e)
        {
            // The other methods in this class read these hidden fields, not the event args, so
            // every dialog value has to be copied here before SaveChange runs.
            uxHiddenField_SaveDialogWorkHistory.Value = e.WorkHistoryEntry;
            uxHiddenField_SaveDialogCustomerWorkHistory.Value = e.CustomerWorkHistoryEntry;
            uxHiddenField_TimeWorkedHr.Value = e.TimeWorkedHours;
            uxHiddenField_TimeWorkedMin.Value = e.TimeWorkedMinutes;
            uxHiddenField_CloseRelatedIncidents.Value = e.CloseIncidents.ToString();
            uxHiddenField_ResolutionForIncidents.Value = e.IncidentResolution;
            uxHiddenField_CloseRelatedProblems.Value = e.CloseProblems.ToString();
            uxHiddenField_ResolutionForProblems.Value = e.ProblemResolution;
            uxHiddenField_CloseChildChanges.Value = e.CloseChildChanges.ToString();
            uxHiddenField_ResultsForChildChanges.Value = e.ChildChangesResolution;
            // Booleans are stored with ToString, which gives "True" or "False". That is the form
            // bool.Parse needs when HandleSaveDialogWorkHistory reads this flag back.
            uxHiddenField_ApplyTimeWorkedToServiceContract.Value = e.ApplyServiceContract.ToString();
            SaveChange(uxChangeSaveDialog.SaveAndCloseWindow);
        }

        /// <summary>
        /// Turns the hidden-field values into a change work history, an optional customer work
        /// history and, for hourly contracts, a charge against the service contract with its
        /// notification and audit entries. Hours and minutes are combined into one minute total,
        /// and every record below uses that total.
        /// </summary>
        private void HandleSaveDialogWorkHistory()
        {
            int hours = 0;
            int minutes = 0;
            // A failed parse leaves the value at zero, so blank or non-numeric input counts as no
            // time.
            int.TryParse(uxHiddenField_TimeWorkedHr.Value, out hours);
            int.TryParse(uxHiddenField_TimeWorkedMin.Value, out minutes);

            // Extra minutes are carried into hours. For example, 1 hour and 135 minutes becomes 3
            // hours 15 minutes, so the history text shows a normal time while the stored total
            // stays 195 minutes.
            if (minutes > 59)
            {
                hours += minutes / 60;
                minutes %= 60;
            }

            ChangeWorkHistory work = new ChangeWorkHistory();
            // With no work log text, a history row is written only when some time was entered, and
            // its text comes from HISTORY_CHANGE_TIME_WORKED. A blank entry with zero time saves
            // nothing, and no notification is queued for these time-only rows.
            if (uxHiddenField_SaveDialogWorkHistory.Value.Trim() == String.Empty)
            {
                // Adding blank WorkHistory in case of merely setting TimeWorked
                if (hours != 0 || minutes != 0)
                {
                    PopulateCommonHistoryProperties(work, DateTime.Now, string.Format(HISTORY_CHANGE_TIME_WORKED, hours.ToString(), minutes.ToString()));
                    work.TimeWorked = minutes + (hours * 60);
                    work.ChangeNumber = CurrentChange.Number;
                    ChangeWorkHistoryService.Save(work);
                }
            }
            else // User has worklog entry
            {
                // Angle brackets in the typed entry are replaced with the tokens shown before
                // saving. The customer work log text below gets the same replacement.
                PopulateCommonHistoryProperties(work, DateTime.Now, uxHiddenField_SaveDialogWorkHistory.Value.Trim().
                       Replace("<", "%lt;").Replace(">", "%gt;"));
                work.TimeWorked = minutes + (hours * 60);
                work.ChangeNumber = CurrentChange.Number;
                ChangeWorkHistoryService.Save(work);

                PlaceNotificationsInQueue(ChangeNotificationEvent.NewChangeWorkHistory, work);

                // The hidden field is cleared after saving so the same text is not written again
                // if this method runs once more on the page.
                uxHiddenField_SaveDialogWorkHistory.Value = "";
            }

                // Customer Worklog was filled in: save as a Customer Worklog (regardless of entity configuration setting)
            if (uxHiddenField_SaveDialogCustomerWorkHistory.Value.Trim() != "")
            {
                // Customer text that was typed into the dialog is always saved as its own record
                // and queued for notification, whatever the configuration says about copying work
                // logs to customers.
                ChangeCustomerWorkHistory customerWork = new ChangeCustomerWorkHistory();
                PopulateCommonHistoryProperties(customerWork, DateTime.Now,
                    uxHiddenField_SaveDialogCustomerWorkHistory
                    .Value.Trim().Replace("<", "%lt;").Replace(">", "%gt;"));
                
                customerWork.ChangeNumber = CurrentChange.Number;

                ChangeCustomerWorkHistoryService.Save(customerWork);

                PlaceCWHNotificationsInQueue(ChangeNotificationEvent.NewCustomerWorkHistory, customerWork);

                uxHiddenField_SaveDialogCustomerWorkHistory.Value = "";
            }
            // Otherwise, maybe save a customer worklog (based on entity configuration) with the Work History entry we just saved 
            else if (uxHiddenField_SaveDialogCustomerWorkHistory.Value.Trim() == string.Empty &&
                work.Entry != string.Empty && SysConfig.Change.IncludeCustomerWorkHistory &&
                SysConfig.Change.IncludeWorkHistoryNotes == 1)
            {
                // This branch copies the work history entry into a customer work history. It runs
                // only when the customer field was blank, work.Entry is not empty, customer work
                // history is enabled and IncludeWorkHistoryNotes is 1.
                ChangeCustomerWorkHistory customerWork = new ChangeCustomerWorkHistory();
                PopulateCommonHistoryProperties(customerWork, DateTime.Now, work.Entry);
                customerWork.ChangeNumber = CurrentChange.Number;
                ChangeCustomerWorkHistoryService.Save(customerWork);

                PlaceCWHNotificationsInQueue(ChangeNotificationEvent.NewCustomerWorkHistory, customerWork);

                uxHiddenField_SaveDialogCustomerWorkHistory.Value = "";
            }
            // If this change is associated to a service contract, update the used amount of the contract
            if (bool.Parse(uxHiddenField_ApplyTimeWorkedToServiceContract.Value) &&
                    CurrentChange.ServiceContract.DurationCountType == (long)DurationCountType.Hours)
            {
                // The flag above is read with bool.Parse, so the hidden field must hold "True" or
                // "False" as set by the dialog handler. Only contracts counted in hours are
                // charged, and only when time was entered. The charge is the same minute total as
                // the work history: 3 h 15 min adds 195 to UsedCount.
                if (hours != 0 || minutes != 0)// TimeWorked was set so we need to update the service contract
                {
                    // The contract is fetched again rather than edited through CurrentChange. The
                    // saved copy then replaces CurrentChange.ServiceContract, so the notification
                    // and audit steps below read the updated contract.
                    ServiceContract serviceContract = ServiceContractService.Get(CurrentChange.ServiceContract.Identifier,
                                                                                CurrentChange.ServiceContract.LoadSpan);
                    serviceContract.UsedCount += minutes + (hours * 60);
                    serviceContract.ModifiedDate = DateTime.Now;
                    serviceContract.ModifiedBy = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
                    ServiceContractService.Save(serviceContract);

                    CurrentChange.ServiceContract = serviceContract;
                    ServiceContractNotification notifcation = new ServiceContractNotification();
                    notifcation.Author = new SupportRepresentative(CurrentChange.ServiceContract.Author.Identifier);
                    notifcation.DateCreated = DateTime.Now;
                    notifcation.InitiatingSupportRep = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
                    notifcation.ServiceContract = new ServiceContract(CurrentChange.ServiceContract.Identifier);
                    notifcation.ServiceContractEvent = ServiceContractNotificationEvent.DecrementContract;
                    // The message names the work item as the Change entity type number and the
                    // change identifier joined by a colon.
                    notifcation.Message = string.Format("{0}:{1}", ((int)EntityTypes.Change).ToString(),
                    CurrentChange.Identifier);
                    notifcation.Guid = Guid.NewGuid();
                    ServiceContractNotificationService.Save(notifcation);

                    ServiceContractAuditHistory history = new ServiceContractAuditHistory();
                    history.CreatedDate = DateTime.Now;
                    // Two audit rows record the same minute total: this one on the service
                    // contract, and the one below on the change itself.
                    history.Entry = ServiceContractAuditHistoryService.AuditServiceContractTimeUsed(CurrentChange, minutes + (hours * 60));
                    history.Owner = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
                    history.ServiceContract = new ServiceContract(CurrentChange.ServiceContract.Identifier);
                    ServiceContractAuditHistoryService.Save(history);

                    // Update the change's audit history
                    ChangeAuditHistory changeAuditHistory = new ChangeAuditHistory();
                    changeAuditHistory.TimeWorked = minutes + (hours * 60);
                    PopulateCommonHistoryProperties(changeAuditHistory, DateTime.Now,
                        ServiceContractAuditHistoryService.AuditWorkItemTimeUsed(CurrentChange.ServiceContract, changeAuditHistory.TimeWorked));
                    changeAuditHistory.ChangeNumber = CurrentChange.Number;
                    ChangeAuditHistoryService.Save(changeAuditHistory);
                }
            }
        }

        /// <summary>
        /// Closes each open or suspended incident in the collection with the configured closure
        /// status and the dialog's resolution, saving audit history and a notification for each.
        /// Incidents it skips are listed in the returned string as identifier:code; entries, where
        /// code 1 means pending approval and code 2 means a workflow parent with open children.
        /// Closed incidents are not listed. isChangeClose picks whether the change or its first
        /// associated problem supplies the closure status, resolution and audit text.
        /// </summary>
        private string CloseAssociatedIncidents(IncidentCollection incidents, bool isChangeClose)
        {
            StringBuilder closedIncidents = new StringBuilder(string.Empty);
            // One timestamp is taken for the whole batch, so every closed incident, audit row and
            // modified date shares the same time.
            DateTime closeTime = DateTime.Now;
            //Load the entity name
            string entityName = isChangeClose ? ChangeService.GetChangeLink(CurrentChange) : ProblemService.GetProblemLink(CurrentChange.AssociatedProblems[0]);
            using (IncidentProxyService incidentProxyService = new IncidentProxyService())
            {
                //Loop through our incidents
                foreach (Incident incident in incidents)
                {
                    // Incidents in any other status are passed over silently and do not appear in
                    // the returned string.
                    if (incident.Status.Type == IncidentStatusTypes.Open
                        || incident.Status.Type == IncidentStatusTypes.Suspended)
                    {
                        if (incident.IsPendingApproval)
                        {
                            // For example, incident 17 awaiting approval and incident 23 with open
                            // child incidents give "17:1;23:2;".
                            closedIncidents.AppendFormat("{0}:{1};", incident.Identifier, 1);
                        }
                        else if (incidentProxyService.DoesIncidentHaveOpenChildren(incident.Identifier) && IncidentRelationshipService.IsWorkflowParent(incident))
                        {
                            closedIncidents.AppendFormat("{0}:{1};", incident.Identifier, 2);
                        }
                        else
                        {
                            incident.Status = new IncidentStatus(isChangeClose
                                            ? SysConfig.Change.IncidentClosureStatus.Identifier : SysConfig.Problem.IncidentClosureStatus.Identifier);
                            string resolution = string.Empty;
                            if (isChangeClose)
                            {
                                resolution = uxHiddenField_ResolutionForIncidents.Value;
                            }
                            else
                            {
                                resolution = uxHiddenField_ResolutionForProblems.Value;
                            }
                            // An existing resolution is kept and the new text is appended after
                            // two line breaks, so repeated closes add text rather than overwrite
                            // it.
                            if (String.IsNullOrEmpty(incident.IssueResolution))
                            {
                                incident.IssueResolution = resolution;
                            }
                            else
                            {
                                incident.IssueResolution = incident.IssueResolution + string.Format("<br /><br />{0}", resolution);
                            }

                            IncidentAuditHistory history = new IncidentAuditHistory();
                            history.CreatedDate = closeTime;
                            history.IncidentNumber = incident.Number;
                            history.Owner = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
                            StringBuilder auditHistory = new StringBuilder();
                            auditHistory.AppendLine(string.Format(isChangeClose ? AUDIT_HISTORY_INCIDENT_CLOSED : AUDIT_HISTORY_PROBLEM_INCIDENT_CLOSED, entityName));
                            history.Entry = auditHistory.ToString();
                            IncidentAuditHistoryService.Save(history);

                            // Send out the notification for the closed incident
                            IncidentNotification notifcation = new IncidentNotification();
                            // The notification is built after the resolution was updated, so it
                            // carries the combined resolution text.
                            notifcation.Author = new SupportRepresentative(incident.Author.Identifier);
                            notifcation.Category = new Category(incident.Category.Identifier);
                            notifcation.CurrentRep = new SupportRepresentative(incident.Assignee.Identifier);
                            notifcation.Customer = new Customer(incident.Customer.Identifier);
                            notifcation.IncidentDescription = incident.IssueDescription;
                            notifcation.Incident = new Incident(incident.Identifier);
                            notifcation.IncidentNumber = incident.Number;
                            notifcation.IncidentOpenedDate = incident.CreatedDate;
                            notifcation.IncidentPriority = incident.Priority;
                            notifcation.IncidentResolution = incident.IssueResolution;
                            notifcation.PreviousRep = new SupportRepresentative(incident.PreviousAssignee.Identifier);
                            notifcation.InitiatingSupportRep = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
                            notifcation.EventType = IncidentNotifcationEvent.ClosedAssociatedToParent;
                            using (IncidentNotificationProxyService service = new IncidentNotificationProxyService())
                            {
                                service.AddNotification(notifcation);
                            }

                            // Modified and closed fields are set last, and the incident is then
                            // saved once with all changes.
                            incident.ModifiedBy = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
                            incident.ModifiedDate = closeTime;
                            incident.ClosedDate = closeTime;
                            incident.ClosedBy = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);

                            IncidentService.Save(incident);
                        }
                    }
                }
            }

            return closedIncidents.ToString();
        }

        /// <summary>
        /// Closes the change's first associated problem if it is open. When configured, it first
        /// closes that problem's incidents and returns the skipped-incident list from that call. It
        /// returns an empty string when incidents were not processed or the problem was not open.
        /// </summary>
        private string CloseAssociatedProblems()
        {
            string closedProblem = string.Empty;
            DateTime closeTime = DateTime.Now;
            string entityName = ChangeService.GetChangeLink(CurrentChange);

            Problem problem = CurrentChange.AssociatedProblems[0];

            if (problem.Status.Type == ProblemStatusTypes.Open)
            {
                if (SysConfig.Problem.CloseIncidentOnProblemClose)
                {
                    closedProblem = CloseAssociatedIncidents(problem.AssociatedIncidents, false);
                }

                // The problem's closure status comes from the Change configuration. The incidents
                // closed above with isChangeClose false take their status from the Problem
                // configuration instead.
                problem.Status = new ProblemStatus(SysConfig.Change.ProblemClosureStatus.Identifier);
                if (String.IsNullOrEmpty(problem.Resolution))
                {
                    problem.Resolution = uxHiddenField_ResolutionForProblems.Value;
                }
                else
                {
                    // As with incidents, an existing resolution is kept and the dialog's problem
                    // resolution is appended after two line breaks.
                    problem.Resolution = problem.Resolution + string.Format("<br /><br />{0}", uxHiddenField_ResolutionForProblems.Value);
                }

                ProblemAuditHistory history = new ProblemAuditHistory();
                history.CreatedDate = closeTime;
                history.ProblemNumber = problem.Number;
                history.Owner = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
                StringBuilder auditHistory = new StringBuilder();
                auditHistory.AppendLine(string.Format(AUDIT_HISTORY_PROBLEM_CLOSED, entityName));
                history.Entry = auditHistory.ToString();
                ProblemAuditHistoryService.Save(history);

                ProblemNotification notification = new ProblemNotification();
                notification.Author = new SupportRepresentative(problem.Author.Identifier);
                notification.Problem = new Problem(problem.Identifier, problem.LoadSpan);
                notification.Assignee = new SupportRepresentative(problem.Assignee.Identifier);
                notification.ProblemNumber = problem.Number;
                notification.DateCreated = closeTime;
                notification.OldAssignee = new SupportRepresentative(problem.PreviousAssignee.Identifier);
                notification.InitiatingSupportRep = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
                notification.ProblemEvent = ProblemNotificationEvent.ClosedAssociatedChange;
                // The notification is saved before the problem itself, using the assignee and
                // previous assignee as they stand at close time.
                ProblemNotificationService.Save(notification);

                problem.ModifiedBy = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
                problem.ModifiedDate = closeTime;
                problem.ClosedDate = closeTime;
                problem.ClosedBy = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);

                ProblemService.Save(problem);
            }
            return closedProblem;
        }

        /// <summary>
        /// Enables or hides controls based on the change's status, AllowEdit and the current rep's
        /// roles. Every check after the first only disables or hides, so order matters. The
        /// remove-incidents link shown for an open change is hidden again when the rep has neither
        /// Change_Edit_All nor AllowEdit.
        /// </summary>
        private void HandlePermissions()
        {
            if (CurrentChange.Status.Type != ChangeStatusTypes.Closed)
            {
                uxLinkButton_RemoveRelatedIncidents.Visible = true;
            }
            if (!CurrentRepProxyService.IsInRole(PermissionRoleTypes.Change_Edit_All) && !AllowEdit)
            {
                uxcs_Categories.Disabled = true;
                uxLinkButton_RemoveRelatedIncidents.Visible = false;
                // The asset viewer is changed only when the third tab is visible.
                if (uxRadTabStrip.Tabs[2].Visible)
                {
                    uxAssetViewer.Enabled = false;
                }
                uxFenvoliaEditor_Description.Enabled = false;
                uxFenvoliaEditor_Results.Enabled = false;
                uxTextBox_Reason.Enabled = false;
                // The reason label is made to look and act disabled: its click is cancelled and
                // hovering clears the status bar text.
                uxLabel_Reason.Attributes.Add("onClick", "window.status='';return false;");
                uxLabel_Reason.Attributes.Add("onMouseOver", "window.status='';return true;");
                uxLabel_Reason.CssClass = "clsLinkDisabled";
                uxImageButton_ReasonSpellCheck.Visible = false;
                uxWorkItemAttachments.m_ReadOnly = true;
                uxOthersToNotify_Change.Enabled = false;
                uxdp_ActualImplementation.Enabled = false;
                uxdp_Due.Enabled = false;
                uxdp_Review.Enabled = false;
                uxdp_ScheduledImplementation.Enabled = false;
                uxImageButton_Customer.Enabled = false;
                uxLinkButton_CustomerEmail.Visible = false;
                uxLabel_CustomerEmail.Visible = true;
            }
            if (!CurrentRepProxyService.IsInRole(PermissionRoleTypes.Change_Change_Priority))
            {
                uxUIP_Select.PriorityEnabled = false;
            }
            if (!CurrentRepProxyService.IsInRole(PermissionRoleTypes.Change_Change_Status))
            {
                uxDropDownList_ChangeStatus.Enabled = false;
            }
            if (!CurrentRepProxyService.IsInRole(PermissionRoleTypes.Change_Change_Impact))
            {
                uxUIP_Select.ImpactEnabled = false;
            }
            if (!CurrentRepProxyService.IsInRole(PermissionRoleTypes.Change_Change_Urgency))
            {
                uxUIP_Select.UrgencyEnabled = false;
            }
            // Routing stays enabled if the rep holds either the group-only route role or the full
            // route role.
            if (!(CurrentRepProxyService.IsInRole(PermissionRoleTypes.Change_Route_By_Group_Only) || CurrentRepProxyService.IsInRole(PermissionRoleTypes.Change_Route)))
            {
                uxAssigneeInfo.Enabled = false;
            }
            // The add work history link is hidden only when the rep lacks both edit rights on this
            // page and the add work history role.
            if (!AllowEdit && !CurrentRepProxyService.IsInRole(PermissionRoleTypes.Change_Add_Work_History))
            {
                lbAddWorkHistory.Visible = false;
            }
        }

        /// <summary>
        /// Fills the date and assignee panels from CurrentChange. The modified fields are set only
        /// for saved changes, and RefreshFields is called after all date values are in place.
        /// </summary>
        private void LoadMoreInfoDetails()
        {
            uxDateInfo.DateOpened = CurrentChange.CreatedDate;
            // An author that IsNew is shown as Customer. A Source of 1 is shown as End User
            // Desktop, and any other value as Direct Entry.
            uxDateInfo.OpenedBy = CurrentChange.Author.IsNew ? "Customer" : CurrentChange.Author.DisplayName;
            uxDateInfo.OpenedVia = CurrentChange.Source == 1 ? "End User Desktop" : "Direct Entry";
            if (!CurrentChange.IsNew)
            {
                uxDateInfo.DateModified = CurrentChange.ModifiedDate;
                // A modifier that IsNew is shown as System.
                uxDateInfo.ModifiedBy = CurrentChange.ModifiedBy.IsNew ? "System" : CurrentChange.ModifiedBy.DisplayName;
            }
            uxDateInfo.DateClosed = CurrentChange.ClosedDate;
            uxDateInfo.ClosedBy = CurrentChange.ClosedBy.DisplayName;
            uxDateInfo.RefreshFields();

            uxAssigneeInfo.GroupName = CurrentChange.Group.Name;
            // Email links are enabled only once the change has been saved.
            uxAssigneeInfo.EmailLinksEnabled = !CurrentChange.IsNew;
            uxAssigneeInfo.Assignee = CurrentChange.Assignee;
            uxAssigneeInfo.ServiceLevelAgreement = CurrentChange.EffectiveSla;
            uxAssigneeInfo.WorkItem = CurrentChange;
            uxAssigneeInfo.Category = CurrentChange.Category;
        }
    }
}
