/*
 * Saves the problem that HandlePostBack has already filled from the form. SaveProblem first checks
 * roles and loads a stored copy of the problem, whose workaround, status type and published status
 * serve as the "before" state. Comparing against that copy detects transitions: workaround added,
 * published, closed and reassigned. It may stop to show the save dialog instead of saving.
 * Otherwise, inside one transaction, it stamps audit fields, optionally closes related incidents,
 * saves the problem and writes an audit entry on the work item it was opened from. It then records
 * dialog work history, optionally copies the problem to the knowledge base, saves custom fields,
 * queues notifications and commits. After that the form is reloaded, or the window is told to
 * close.
 */
using System;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using Telerik.Web.UI;

using mivaTix.Framework;
using mivaTix.Framework.Web;

using Fenvolia;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using Fenvolia.Data.Access;
using Fenvolia.Exceptions;
using Fenvolia.Util;
using Fenvolia.Web;

using ListItem = System.Web.UI.WebControls.ListItem;
using KnowledgeApprovalStatusTypes = Fenvolia.cSupport.Entities.KnowledgeApprovalStatusTypes;

namespace Fenvolia.cSupport.Web.UI.ProblemPages
{
	public partial class ProblemPage : LicensedPageBase
	{
        /// <summary>
        /// The closeWindow flag decides whether the form is reset for further editing or closed
        /// once the save has committed.
        /// </summary>
        private void SaveProblem(bool closeWindow)
        {
            // A single timestamp is shared by the modified date, closed date, route comments,
            // audit entries and the knowledge-base entry, so all of them match.
            DateTime saveTime = DateTime.Now;
            Problem currentProblemClone = null;
            bool isNewProblem = false;
            bool closedIncidents = false;
            ProblemNotificationEvent notificationEventToPublish = ProblemNotificationEvent.None;

            // Make sure the user has permission to perform the save.
            if (CurrentProblem.IsNew)
            {
                if (!CurrentRepProxyService.IsInRole(PermissionRoleTypes.Problem_Create_New))
                {
                    DenyPermission();
                    return;
                }
                // For a new problem, a freshly constructed Problem serves as the prior state in
                // every comparison below.
                currentProblemClone = new Problem();
            }
            else
            {
                // An existing problem may be saved by a rep who can edit it, or who holds any one
                // of the listed create, status, priority or routing roles.
                if (!(AllowEdit ||
                    CurrentRepProxyService.IsInRole(PermissionRoleTypes.Problem_Create_New) ||
                    CurrentRepProxyService.IsInRole(PermissionRoleTypes.Problem_Change_Status) ||
                    CurrentRepProxyService.IsInRole(PermissionRoleTypes.Problem_Change_Priority) ||
                    CurrentRepProxyService.IsInRole(PermissionRoleTypes.Problem_Route_By_Group_Only) ||
                    CurrentRepProxyService.IsInRole(PermissionRoleTypes.Problem_Route)))
                {
                    DenyPermission();
                    return;
                }

                // Only the three fields compared below are loaded from storage: workaround, status
                // type and published status.
                ProblemLoadSpan problemLs = new ProblemLoadSpan(false);
                problemLs.WorkAround.Load = true;
                problemLs.Status.Type.Load = true;
                problemLs.PublishedStatus.Load = true;
                currentProblemClone = ProblemService.Get(CurrentProblem.Identifier, problemLs);
            }

            // When ShowSaveDialog returns true, the dialog is presented and this method returns
            // before the transaction starts, so nothing is written on this request.
            uxProblemSaveDialog.SaveAndCloseWindow = closeWindow;

            // prompt the signal for the dialog if it needs to be prompted for the first time.
            if (uxProblemSaveDialog.ShowSaveDialog(
                    uxHiddenField_OpenRelatedIncidentsExist.Value == "true",
                    currentProblemClone.WorkAround,
                    CurrentProblem.WorkAround,
                    uxHiddenField_PromptOnClose.Value == "true",
                    uxHiddenField_ShowSaveDialog.Value == "true",
                    CurrentProblem.Status.Type,
                    CurrentProblem.Resolution,
                    (uxHiddenField_ShowSaveToKbaseOption.Value == "true"),
                    String.IsNullOrEmpty(uxHiddenField_ClosedDate.Value),
                    txtSolutionFromKBASE.Value == "false"))
            {
                return;
            }

            try
            {
                // Every write from here to the commit belongs to this transaction. Each exit path
                // below rolls it back if it is still active.
                TransactionManager.BeginTransaction();

                if (CurrentProblem.IsNew)
                {
                    isNewProblem = true;
                    notificationEventToPublish = ProblemNotificationEvent.Create;
                }

                string unaffectedAllWorkItems = String.Empty;

                // Adds WorkaroundFound only when the workaround goes from empty to non-empty.
                // Boolean.Parse throws on any text other than "true" or "false", and the general
                // catch then rolls back.
                if (!String.IsNullOrEmpty(CurrentProblem.WorkAround) && String.IsNullOrEmpty(currentProblemClone.WorkAround))
                {
                    // state change to 'Yes' for workaround added
                    notificationEventToPublish |= ProblemNotificationEvent.WorkaroundFound;

                    // close incidents if workaround was added
                    if (Boolean.Parse(uxHiddenField_CloseRelatedIncidents.Value))
                    {
                        unaffectedAllWorkItems = CloseRelatedIncidents();
                        closedIncidents = true;
                    }
                }

                // PublishedStatus is compared as a long against the Published value. The event
                // fires only on the change from not published to published.
                if (CurrentProblem.PublishedStatus == Convert.ToInt64(ProblemPublishedStatus.Published) && currentProblemClone.PublishedStatus != Convert.ToInt64(ProblemPublishedStatus.Published))
                {
                    notificationEventToPublish |= ProblemNotificationEvent.PublishedToEud;
                }

                CurrentProblem.ModifiedBy = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
                CurrentProblem.ModifiedDate = saveTime;

                CurrentProblem.OtherCustomersToNotify = uxOthersToNotify_Problem.CurrentOTN;
                CurrentProblem.OtherRepsToNotify = uxOthersToNotify_Problem.CurrentRepsOTN;

                CurrentProblem.AssociatedConfigurationItems = uxAssociatedConfigurationItems.CurrentConfigurationItems;

                // On the transition to closed, the current rep and the save time are stamped as
                // closer and closed date. Incidents are closed here only if configured to, if the
                // workaround step has not already closed them and if the user asked for it.
                if (CurrentProblem.Status.Type == ProblemStatusTypes.Closed && currentProblemClone.Status.Type != ProblemStatusTypes.Closed)
                {
                    CurrentProblem.ClosedBy = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
                    CurrentProblem.ClosedDate = saveTime;
                    notificationEventToPublish |= ProblemNotificationEvent.Closed;

                    if (SysConfig.Problem.CloseIncidentOnProblemClose && !closedIncidents && Boolean.Parse(uxHiddenField_CloseRelatedIncidents.Value))
                    {
                        unaffectedAllWorkItems = CloseRelatedIncidents();
                    }
                }

                // Display the Unnaffected work items.
                if (unaffectedAllWorkItems.Length > 0)
                {
                    // Display a dialog notifying the user about the uneffected object numbers.
                    ScriptManager.RegisterClientScriptBlock(this, GetType(), "unaffectedWorkItems", String.Format("WorkItem.showUnaffectedWorkItems('{0}', '{1}')", unaffectedAllWorkItems.Substring(0, unaffectedAllWorkItems.Length - 1), CurrentProblem.EntityName), true);
                }

                // if we're saving the problem with a new routing assignee, let's do it.
                if ((object)CurrentProblem.PreviousAssignee != CurrentProblem.Assignee)
                {
                    // Reassigning an existing problem needs a routing role. Response.Redirect with
                    // true aborts the request thread, and the general catch rolls back and
                    // rethrows that abort.
                    if (!CurrentProblem.IsNew && !(CurrentRepProxyService.IsInRole(PermissionRoleTypes.Problem_Route_By_Group_Only) ||
                        CurrentRepProxyService.IsInRole(PermissionRoleTypes.Problem_Route)))
                    {
                        Response.Redirect("~/ErrorPages/CustomError.aspx?Title=" + HttpUtility.HtmlEncode("Permission Denied") + "&Message=" + HttpUtility.HtmlEncode("You do not have permission to route this problem."), true);
                    }

                    // if routing comments on save dialog was populated, attach that to be part of work history
                    if (uxHiddenField_RoutingComments.Value.Length > 0 && SysConfig.Incident.WorkHistory.SaveRouteCommentsToWorkHistory)
                    {
                        // Route comments are HTML-encoded and saved as a separate work-history
                        // entry stamped with the shared save time.
                        ProblemWorkHistory pwh = new ProblemWorkHistory();
                        pwh.Entry = String.Format("Route Comments:{0}{1}", Environment.NewLine, HttpUtility.HtmlEncode(uxHiddenField_RoutingComments.Value));
                        pwh.CreatedDate = saveTime;
                        pwh.Owner = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
                        pwh.ProblemNumber = CurrentProblem.Number;
                        ProblemWorkHistoryService.Save(pwh);
                    }

                    // if the load balancing history needs to be cleared when the problem is saved, clear it.
                    if (uxHiddenField_ClearLoadBalRouteHistory.Value == "1" && !CurrentProblem.IsNew)
                    {
                        // Clears the load-balancing route history only for existing problems, then
                        // resets the flag to "0" so the next save does not repeat it.
                        ProblemService.ClearProblemRouteHistory(CurrentProblem);
                        uxHiddenField_ClearLoadBalRouteHistory.Value = "0";
                    }

                    // RouteCount is incremented before ProblemService.Save, so the stored count
                    // includes this reassignment.
                    CurrentProblem.RouteCount++;
                    notificationEventToPublish |= ProblemNotificationEvent.Reassignment;
                }

                // Later steps read CurrentProblem.Identifier and Number after this save, for
                // scripts, audit links and custom fields.
                ProblemService.Save(CurrentProblem);

                // Only one source is handled, checked in the order incident, change, purchase. The
                // startup script passes the new problem's identifier and the two entity-type codes
                // to WorkItem.returnNewWorkItem.
                if (isNewProblem && !SourceIncident.IsNew)
                {
                    // in case we have opened the problem pane from an incident pane, ask the incident page to update status as Linked with Problem and Problem number as newly generated one.
                    ScriptManager.RegisterStartupScript(
                        this.Page, Page.GetType(),
                        "updateSourceIncident",
                        String.Format("WorkItem.returnNewWorkItem({0}, {1}, {2})",
                            CurrentProblem.Identifier,
                            (int)EntityTypes.Incident,
                            (int)EntityTypes.Problem),
                        true);

                    // Records on the source incident's audit history that it is now associated
                    // with this problem, using the problem link text.
                    IncidentAuditHistory saveAuditEntry = new IncidentAuditHistory();
                    saveAuditEntry.CreatedDate = saveTime;
                    saveAuditEntry.IncidentNumber = SourceIncident.Number;
                    saveAuditEntry.Owner = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
                    string link = ProblemService.GetProblemLink(CurrentProblem);
                    saveAuditEntry.Entry = String.Format("- Associated with Problem {0}.", link);
                    IncidentAuditHistoryService.Save(saveAuditEntry);
                }
                else if (isNewProblem && !SourceChange.IsNew)
                {
                    // in case we have opened the problem pane from an change pane, ask the change page to update status as Linked with Problem and Problem number as newly generated one.
                    ScriptManager.RegisterStartupScript(
                        this.Page, Page.GetType(),
                        "updateSourceChange",
                        String.Format("WorkItem.returnNewWorkItem({0}, {1}, {2})",
                            CurrentProblem.Identifier,
                            (int)EntityTypes.Change,
                            (int)EntityTypes.Problem),
                        true);

                    // Same audit record as for an incident, written to the source change's
                    // history.
                    ChangeAuditHistory saveAuditEntry = new ChangeAuditHistory();
                    saveAuditEntry.CreatedDate = saveTime;
                    saveAuditEntry.ChangeNumber = SourceChange.Number;
                    saveAuditEntry.Owner = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
                    saveAuditEntry.Entry = String.Format("- Associated with Problem {0}.", ProblemService.GetProblemLink(CurrentProblem));
                    ChangeAuditHistoryService.Save(saveAuditEntry);
                }
                else if (isNewProblem && !SourcePurchase.IsNew)
                {
                    // in case we have opened the problem pane from an purchase pane, ask the purchase page to perfrom corresponding actions.
                    ScriptManager.RegisterStartupScript(
                        this.Page, Page.GetType(),
                        "updateSourcePurchase",
                        String.Format("WorkItem.returnNewWorkItem({0}, {1}, {2})",
                            CurrentProblem.Identifier,
                            (int)EntityTypes.Purchase,
                            (int)EntityTypes.Problem),
                        true);

                    // The purchase audit entry uses the plain problem number rather than the
                    // problem link.
                    PurchaseAuditHistory saveAuditEntry = new PurchaseAuditHistory();
                    saveAuditEntry.CreatedDate = saveTime;
                    saveAuditEntry.PurchaseNumber = SourcePurchase.Number;
                    saveAuditEntry.Owner = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
                    saveAuditEntry.Entry = String.Format("- Added to Associated Problems: {0}.", CurrentProblem.Number);
                    PurchaseAuditHistoryService.Save(saveAuditEntry);
                }

                // handle the work history info that was entered in the save dialog.
                HandleSaveDialogWorkHistory();

                // in case the problem was resolved and knowledge base entry was requested
                if (CurrentProblem.Status.Type == ProblemStatusTypes.Closed &&
                    Boolean.Parse(uxHiddenField_SaveKbaseEntry.Value))
                {
                    // Only reached when the problem is closed and the hidden flag asks for a
                    // knowledge-base entry.
                    CopyProblemToKnowledgeBase(saveTime);
                }

                // Save Custom Field Data back ot DB
                customFields.SubmitCustField(
                    CurrentProblem.Number,
                    CustomCollectionType.PROBLEMS,
                    CurrentProblem.Identifier);

                // publish new notifcations if any
                if (notificationEventToPublish != ProblemNotificationEvent.None)
                {
                    // Accumulated event flags are queued as a single call, for example Create |
                    // WorkaroundFound for a new problem saved with a workaround.
                    PlaceNotificationsInQueue(notificationEventToPublish);
                }

                // The commit happens before any UI reset, so a failure while reloading the form
                // cannot undo the save.
                TransactionManager.ActiveTransaction.Commit();

                // Reset the UI so that if a new Problem needs to be loaded: return to a usable form.
                if (!closeWindow)
                {
                    // Storing the identifier lets the next postback work on the saved problem.
                    // Pending asset reversals and the others-to-notify dirty flag are cleared
                    // because they have now been persisted.
                    uxHiddenField_Identifier.Value = CurrentProblem.Identifier.ToString();
                    uxAssetViewer.AssetsToReverse = String.Empty;
                    if (uxRadTabStrip.Tabs[2].Visible)
                        uxAssetViewer.AssetContainer = CurrentProblem;
                    if (uxRadTabStrip.Tabs[3].Visible)
                        uxAssetScanViewer.AssetContainer = CurrentProblem;

                    uxOthersToNotify_Problem.IsOthersToNotifyDirty = bool.FalseString;

                    allowEditLoaded = false;

                    // Reloads the field values and rebuilds the UI from the saved problem.
                    LoadFieldValues();
                    InitializeUI();

                    // Ensure the History is refreshed, this mainly impacts
                    // when the user toggles the visibility of the internal history.
                    RefreshHistory();

                    // Refresh the incident list
                    uxGridView_RelatedIncidents.DataBind();

                    // Reset the dialog for the next save.
                    uxProblemSaveDialog.SaveDialogShown = false;
                }
                else
                {
                    // Closes the browser window once the page response reaches the client.
                    ScriptManager.RegisterStartupScript(
                        this,
                        GetType(),
                        "closeWindow",
                        "self.close();",
                        true);
                }
            }
            catch (DuplicateEntryException ex)
            {
                // A duplicate entry is published and rolled back, and the user is redirected to a
                // message using the Number parameter carried by the exception. This Redirect does
                // not end the response, so the finally block still runs.
                ExceptionManager.Publish(ex);
                StringBuilder redirectUrl = new StringBuilder("../ErrorPages/CustomError.aspx");
                redirectUrl.AppendFormat("?Error=DuplicateEntry&Message=Problem {0} has been saved.", ex.Parameters["Number"]);
                if (TransactionManager.InTransaction)
                {
                    TransactionManager.ActiveTransaction.Rollback(ex);
                }
                Response.Redirect(redirectUrl.ToString());
            }
            catch (Exception exp)
            {
                // Any other failure rolls back first and then rethrows, so it reaches the page's
                // normal error handling.
                if (TransactionManager.InTransaction)
                {
                    TransactionManager.ActiveTransaction.Rollback(exp);
                }
                throw;
            }
            finally
            {
                // Runs after commit and after the catches as well; it rolls back only if a
                // transaction is still reported as active.
                if (TransactionManager.InTransaction)
                {
                    TransactionManager.ActiveTransaction.Rollback();
                }
            }
        }

        // logic for handling work history from save dialog.
        private void HandleSaveDialogWorkHistory()
        {
            // TryParse leaves 0 for empty or non-numeric input. Minutes over 59 are carried into
            // hours: for example, 1 h 135 min becomes 3 h 15 min, stored as TimeWorked 195.
            int timeWorkedHours = 0;
            int timeWorkedMinutes = 0;
            int.TryParse(uxHiddenField_TimeWorkedHr.Value, out timeWorkedHours);
            int.TryParse(uxHiddenField_TimeWorkedMin.Value, out timeWorkedMinutes);
            if (timeWorkedMinutes > 59)
            {
                timeWorkedHours += (timeWorkedMinutes / 60);
                timeWorkedMinutes = timeWorkedMinutes % 60;
            }

            ProblemWorkHistory pw = new ProblemWorkHistory();

            // With no text and no time, nothing is saved. With time but no text, an entry built
            // from the time-worked format is saved, and no notification is queued.
            if (uxHiddenField_SaveDialogWorkHistory.Value.Trim() == String.Empty)
            {
                // If there was not work entry in the save dialog work entry box, and there was no time worked, do not save a work entry
                if (timeWorkedHours != 0 || timeWorkedMinutes != 0)
                {
                    PopulateCommonHistoryProperties(pw, DateTime.Now, String.Format(HISTORY_PROBLEM_TIME_WORKED, timeWorkedHours.ToString(), timeWorkedMinutes.ToString()));
                    pw.TimeWorked = timeWorkedMinutes + (timeWorkedHours * 60);
                    pw.ProblemNumber = CurrentProblem.Number;
                    ProblemWorkHistoryService.Save(pw);
                }
            }
            else
            {
                // Angle brackets in the text are replaced with the "%lt;" and "%gt;" tokens before
                // saving. A work-history notification is queued, and the hidden field is cleared
                // so the same text is not saved again on the next save.
                PopulateCommonHistoryProperties(pw, DateTime.Now, uxHiddenField_SaveDialogWorkHistory.Value.Trim().Replace("<", "%lt;").Replace(">", "%gt;"));
                pw.TimeWorked = timeWorkedMinutes + (timeWorkedHours * 60);
                pw.ProblemNumber = CurrentProblem.Number;
                ProblemWorkHistoryService.Save(pw);
                PlaceNotificationsInQueue(ProblemNotificationEvent.WorkHistoryAdd, pw);
                uxHiddenField_SaveDialogWorkHistory.Value = "";
            }
        }

        /// <summary>
        /// The knowledge-base problem text is the short description, two line breaks and the long
        /// description, or just the short description when the long one is blank. The root cause is
        /// stored with its HTML stripped.
        /// </summary>
        private void CopyProblemToKnowledgeBase(DateTime timeStamp)
        {
            KnowledgeEntry kbEntry = new KnowledgeEntry();
            kbEntry.Category = new Category(CurrentProblem.Category.Identifier);
            kbEntry.CreatedDate = timeStamp;
            if ( CurrentProblem.LongDescription.Trim().Length > 0 )
            {
                kbEntry.Problem = String.Format("{0}<br /><br />{1}", CurrentProblem.ShortDescription, CurrentProblem.LongDescription);
            }
            else
            {
                kbEntry.Problem = CurrentProblem.ShortDescription;
            }
            kbEntry.Resolution = CurrentProblem.Resolution;
            kbEntry.Source = "Known Error";
            kbEntry.Author = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier, new SupportRepresentativeLoadSpan(true));
            kbEntry.Cause = HtmlUtility.RemoveHtmlFromText(CurrentProblem.RootCause, this.Page.Server);
            // Entries are marked ApprovedInternal when knowledge approval is in use; otherwise the
            // approval status is Null.
            if (SysConfig.Knowledge.UseApproval)
            {
                kbEntry.ApprovalStatus = KnowledgeApprovalStatusTypes.ApprovedInternal;
            }
            else
            {
                kbEntry.ApprovalStatus = KnowledgeApprovalStatusTypes.Null;
            }
            // The entry gets a new unique number and is saved first, because copying attachments
            // needs kbEntry.Number.
            kbEntry.Number = UniqueNumberGenerator.GetUniqueNumber();
            kbEntry.ProblemNumber = CurrentProblem.Number;
            KnowledgeEntryService.Save(kbEntry);

            using (KBaseProxyService proxy = new KBaseProxyService())
            {
                proxy.CopyProblemAttachmentsToKBase(CurrentProblem.Number, kbEntry.Number);
            }
        }

        #region Related Incident Methods

        /// <summary>
        /// Closes associated incidents that are Open or InProgress and returns a record of those it
        /// skipped. Each skipped incident appends its identifier, a colon, its integer reason code
        /// and a semicolon. SaveProblem cuts off the final semicolon before showing the list.
        /// </summary>
        private string CloseRelatedIncidents()
        {
            StringBuilder unaffectedObjectNumbers = new StringBuilder(String.Empty);
            DateTime closeTime = DateTime.Now;

            string problemLabel = ProblemService.GetProblemLink(CurrentProblem);
            using (IncidentProxyService incidentProxy = new IncidentProxyService())
            {
                foreach (Incident incident in CurrentProblem.AssociatedIncidents)
                {
                    // we only do work for incident that are open or in progress
                    if (incident.Status.Type == IncidentStatusTypes.Open ||
                        incident.Status.Type == IncidentStatusTypes.InProgress)
                    {
                        // Incidents pending approval are skipped and recorded with the
                        // PendingApproval reason.
                        if (incident.IsPendingApproval)
                        {
                            unaffectedObjectNumbers.AppendFormat("{0}:{1};", incident.Identifier, (int)UnaffectedWorkItemReason.PendingApproval);
                            continue;
                        }
                        else if (incidentProxy.DoesIncidentHaveOpenChildren(incident.Identifier) && IncidentRelationshipService.IsWorkflowParent(incident))
                        {
                            unaffectedObjectNumbers.AppendFormat("{0}:{1};", incident.Identifier, (int)UnaffectedWorkItemReason.Hierarchy);
                            continue;
                        }

                        // Uses the closure status chosen in problem configuration. The resolution
                        // text from the dialog replaces an empty resolution, or is appended after
                        // two line breaks.
                        incident.Status = new IncidentStatus(SysConfig.Problem.IncidentClosureStatus.Identifier);
                        if (String.IsNullOrEmpty(incident.IssueResolution))
                        {
                            incident.IssueResolution = uxHiddenField_ResolutionForIncidents.Value;
                        }
                        else
                        {
                            incident.IssueResolution += String.Format("<br /><br />{0}", uxHiddenField_ResolutionForIncidents.Value);
                        }

                        // Audit History
                        IncidentAuditHistory incidentAuditHistory = new IncidentAuditHistory();
                        // Each closed incident gets an audit entry built from
                        // AUDIT_HISTORY_INCIDENT_CLOSED and the problem's link text.
                        incidentAuditHistory.CreatedDate = closeTime;
                        incidentAuditHistory.IncidentNumber = incident.Number;
                        incidentAuditHistory.Owner = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
                        StringBuilder auditHistory = new StringBuilder();

                        auditHistory.AppendLine(String.Format(AUDIT_HISTORY_INCIDENT_CLOSED, problemLabel));
                        incidentAuditHistory.Entry = auditHistory.ToString();
                        IncidentAuditHistoryService.Save(incidentAuditHistory);

                        // The closed-incident notification copies the incident's author, category,
                        // assignee, customer, description, priority and resolution, and names the
                        // current rep as the one who initiated it.
                        IncidentNotification notification = new IncidentNotification();
                        notification.Author = new SupportRepresentative(incident.Author.Identifier);
                        notification.Category = new Category(incident.Category.Identifier);
                        notification.CurrentRep = new SupportRepresentative(incident.Assignee.Identifier);
                        notification.Customer = new Customer(incident.Customer.Identifier);
                        notification.IncidentDescription = incident.IssueDescription;
                        notification.Incident = new Incident(incident.Identifier);
                        notification.IncidentNumber = incident.Number;
                        notification.IncidentOpenedDate = incident.CreatedDate;
                        notification.IncidentPriority = incident.Priority;
                        notification.IncidentResolution = incident.IssueResolution;
                        notification.PreviousRep = new SupportRepresentative(incident.PreviousAssignee.Identifier);
                        notification.InitiatingSupportRep = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
                        notification.EventType = IncidentNotifcationEvent.INCIDENT_CLOSED;

                        // Publish Email Notifcations
                        using (IncidentNotificationProxyService notificationsProxy = new IncidentNotificationProxyService())
                        {
                            // If the email needs to be sent out, send it out.
                            notificationsProxy.AddNotification(notification);
                        }

                        // Modified and closed stamps use one closeTime per call, so every incident
                        // closed together carries the same time.
                        incident.ModifiedBy = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
                        incident.ModifiedDate = closeTime;
                        incident.ClosedDate = closeTime;
                        incident.ClosedBy = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);

                        IncidentService.Save(incident);
                    }
                }
            }

            // An empty string means nothing was skipped, and the caller then shows no
            // unaffected-items dialog.
            return unaffectedObjectNumbers.ToString();
        }

        #endregion
	}
}
