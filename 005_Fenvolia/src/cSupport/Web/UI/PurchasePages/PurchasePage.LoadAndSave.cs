/*
 * Copies a saved purchase into the page's controls and writes the edited purchase back to storage
 * inside a transaction. LoadFieldValues fills labels, text boxes and hidden fields from
 * CurrentPurchase, decides whether the custom number can be edited, and calls FillImportantPeople
 * for the contact panels. LoadStatuses binds the status drop-down list. Both save buttons call
 * SavePurchase, which may first hand off to a save dialog, then checks roles, builds notification
 * flags, stamps audit fields, saves the purchase and any source-item audit entry, and commits.
 * After the commit it either reloads the page through LoadFieldValues or registers a script that
 * closes the window.
 */
using System;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;
using Fenvolia.Data.Access;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.Exceptions;
using mivaTix.Framework.Web;
using Telerik.Web.UI;

namespace Fenvolia.cSupport.Web.UI.PurchasePages
{
    public partial class PurchasePage : LicensedPageBase
    {
        /// <summary>
        /// Does nothing for a new purchase, so every control keeps its current value until the
        /// purchase has been saved once.
        /// </summary>
        private void LoadFieldValues()
        {             
            if (!CurrentPurchase.IsNew)
            {
                uxLabel_PurchaseNumber.Text = CurrentPurchase.Number;
                uxHiddenField_Number.Value = CurrentPurchase.Number;
                uxTextBoxCustomNumber.Text = CurrentPurchase.CustomNumber;
                uxLabelAlternateNumberReadOnly.Text = CurrentPurchase.CustomNumber;
                
                bool enabled = false;
                bool requireCheck = false;

                // Three outcomes. With AutoGenerate on, the text box is hidden, the read-only
                // label is shown and no check is required. With ReadOnlyOnceSaved and
                // RequireOnSave both set, the number stays editable only while it is empty and is
                // always required. Otherwise it is always editable and required only if
                // RequireOnSave is set.
                if (!customNumberConfig.AutoGenerate)
                {
                    if (customNumberConfig.ReadOnlyOnceSaved && customNumberConfig.RequireOnSave)
                    {
                        // Only an exact empty string counts as unset here; a null custom number
                        // compares unequal, so the text box would be hidden.
                        enabled = CurrentPurchase.CustomNumber == string.Empty;
                        requireCheck = true;
                    }
                    else
                    {
                        enabled = true;
                        requireCheck = customNumberConfig.RequireOnSave;
                    }
                }
                
                uxTextBoxCustomNumber.Visible = enabled;
                uxLabelAlternateNumberReadOnly.Visible = !enabled;
                // Lower-casing turns the bool into the text "true" or "false".
                uxHiddenField_RequireCustomNumberOnSave.Value = requireCheck.ToString().ToLower();

                // The date panel shows the closed date for closed purchases and the modified date
                // for any other status, never both from this branch.
                if (CurrentPurchase.Status.Type == PurchaseStatusTypes.Closed)
                {
                    uxDateInfo.DateClosed = CurrentPurchase.ClosedDate;
                }
                else
                {
                    uxDateInfo.DateModified = CurrentPurchase.ModifiedDate;
                }

                // Set Hidden Field Values
                uxHiddenField_CreatedDate.Value = CurrentPurchase.CreatedDate.ToString();
                // Each related entity's identifier is stored as a string in its own hidden field,
                // so the page holds the purchase's links without keeping the entities themselves.
                uxHiddenField_AuthorId.Value = CurrentPurchase.Author.Identifier.ToString();
                uxHiddenField_CustomerRequestedById.Value = CurrentPurchase.CustomerRequestedBy.Identifier.ToString();
                uxHiddenField_CustomerRecipientId.Value = CurrentPurchase.CustomerRecipient.Identifier.ToString();
                
                // Set the identifier for the product viewer.
                uxPurchaseProductViewer.ForId = CurrentPurchase.CustomerRecipient.Identifier;
                uxHiddenField_CustomerBillToId.Value = CurrentPurchase.CustomerBillTo.Identifier.ToString();
                uxHiddenField_CustomerRequestedByCompanyId.Value = CurrentPurchase.CustomerRequestedByCompany.Identifier.ToString();
                uxHiddenField_CustomerRecipientCompanyId.Value = CurrentPurchase.CustomerRecipientCompany.Identifier.ToString();
                uxHiddenField_CustomerBillToCompanyId.Value = CurrentPurchase.CustomerBillToCompany.Identifier.ToString();
                uxHiddenField_RepRequestedById.Value = CurrentPurchase.RepRequestedBy.Identifier.ToString();
                uxHiddenField_RepRecipientId.Value = CurrentPurchase.RepRecipient.Identifier.ToString();
                uxHiddenField_RepBillToId.Value = CurrentPurchase.RepBillTo.Identifier.ToString();
                uxHiddenField_ModifiedById.Value = CurrentPurchase.ModifiedBy.Identifier.ToString();
                uxHiddenField_ClosedBy.Value = CurrentPurchase.ClosedBy.Identifier.ToString();
                uxHiddenField_ClosedDate.Value = CurrentPurchase.ClosedDate.ToString();

                uxHiddenField_CostCenterId.Value = CurrentPurchase.CostCenter.Identifier.ToString();
                uxHiddenField_JobFunctionId.Value = CurrentPurchase.JobFunction.Identifier.ToString();
                uxCostCenterSelect.CostCenterText = CurrentPurchase.CostCenter.Name;
                uxCostCenterSelect.JobFunctionText = CurrentPurchase.JobFunction.Name;

                uxHiddenField_SourceIncidentId.Value = CurrentPurchase.SourceIncident.Identifier.ToString();
                uxHiddenField_SourceProblemId.Value = CurrentPurchase.SourceProblem.Identifier.ToString();
                uxHiddenField_SourceChangeId.Value = CurrentPurchase.SourceChange.Identifier.ToString();
                uxHiddenField_SourceAssetId.Value = CurrentPurchase.SourceAsset.Identifier.ToString();
                uxHiddenField_TemplateId.Value = CurrentPurchase.Template.Identifier.ToString();

                // Builds a comma-separated id list. For incidents 12 and 15 the loop yields
                // "12,15,", and the trim gives "12,15". With no incidents the value stays empty,
                // and the length check skips the trim.
                uxHiddenField_AssociatedIncidentIds.Value = String.Empty;
                foreach (Incident incident in CurrentPurchase.AssociatedIncidents)
                {
                    uxHiddenField_AssociatedIncidentIds.Value += incident.Identifier + ",";
                }
                if (uxHiddenField_AssociatedIncidentIds.Value.Length > 0)
                {
                    uxHiddenField_AssociatedIncidentIds.Value = uxHiddenField_AssociatedIncidentIds.Value.TrimEnd(new[] { ',' });
                }

                // Same list building as for incidents, applied to associated problems.
                uxHiddenField_AssociatedProblemIds.Value = String.Empty;
                foreach (Problem problem in CurrentPurchase.AssociatedProblems)
                {
                    uxHiddenField_AssociatedProblemIds.Value += problem.Identifier + ",";
                }
                if (uxHiddenField_AssociatedProblemIds.Value.Length > 0)
                {
                    uxHiddenField_AssociatedProblemIds.Value = uxHiddenField_AssociatedProblemIds.Value.TrimEnd(new[] { ',' });
                }

                // Same list building again, for associated changes.
                uxHiddenField_AssociatedChangeIds.Value = String.Empty;
                foreach (Change change in CurrentPurchase.AssociatedChanges)
                {
                    uxHiddenField_AssociatedChangeIds.Value += change.Identifier + ",";
                }
                if (uxHiddenField_AssociatedChangeIds.Value.Length > 0)
                {
                    uxHiddenField_AssociatedChangeIds.Value = uxHiddenField_AssociatedChangeIds.Value.TrimEnd(new[] { ',' });
                }

                /* Fill Important People */
                FillImportantPeople();

                uxTextBox_ShortDescription.Text = CurrentPurchase.ShortDescription;
                uxTextBox_RequestNumber.Text = CurrentPurchase.RequestNumber;
                uxDateInfo.DateOpened = CurrentPurchase.CreatedDate;
                uxFenvoliaEditor_Comments.Html = CurrentPurchase.Comments;

                /* Purchase Status */
                PurchaseStatusLoadSpan purchaseStatusLoadSpan = new PurchaseStatusLoadSpan(false);
                purchaseStatusLoadSpan.Type.Load = true;
                purchaseStatusLoadSpan.Label.Load = true;
                // The stored status is fetched again and kept in PreviousStatus, and its id goes
                // into a hidden field, so the status as it was at load time stays available after
                // the user picks another one.
                PreviousStatus = PurchaseStatusService.Get(CurrentPurchase.Status.Identifier, purchaseStatusLoadSpan);
                uxHiddenField_PreviousStatusId.Value = CurrentPurchase.Status.Identifier.ToString();
                uxDropDownList_PurchaseStatus.SelectedPurchaseStatus = CurrentPurchase.Status;

                /* Responsible Rep */
                uxAssigneeInfo.Assignee = CurrentPurchase.Author;

                /* Associated Cost */
                uxPlaceHolder_AssociatedCost.Visible = SysConfig.Global.UseServiceCatalogs && CurrentPurchase.AssociatedCost > 0;
                uxLabel_AssociatedCost.Text = string.Format("{0:C}", CurrentPurchase.AssociatedCost);
            }
        }

        /// <summary>
        /// The script template receives each contact's customer identifier. For identifier 42 the
        /// click handler becomes "WorkItem.sendEmail('Purchase', '42'); return false;", where the
        /// trailing return false stops the link's default navigation.
        /// </summary>
        private void FillImportantPeople()
        {
            string script = "WorkItem.sendEmail('Purchase', '{0}'); return false;";

            uxRecipientInfo.Company = CurrentPurchase.CustomerRecipientCompany;
            uxRecipientInfo.Person = CurrentPurchase.RecipientEntity;
            uxRecipientInfo.EmailClientClick = string.Format(script, CurrentPurchase.CustomerRecipient.Identifier);
            // Email links are turned off while the purchase is unsaved.
            uxRecipientInfo.EmailLinkEnabled = !CurrentPurchase.IsNew;

            uxRequestedByInfo.Person = CurrentPurchase.RequestedByEntity;
            uxRequestedByInfo.Company = CurrentPurchase.CustomerRequestedByCompany;
            uxRequestedByInfo.EmailClientClick = string.Format(script, CurrentPurchase.CustomerRequestedBy.Identifier);
            uxRequestedByInfo.EmailLinkEnabled = !CurrentPurchase.IsNew;

            uxBillToInfo.Company = CurrentPurchase.CustomerBillToCompany;
            uxBillToInfo.Person = CurrentPurchase.BillToEntity;
            uxBillToInfo.EmailClientClick = string.Format(script, CurrentPurchase.CustomerBillTo.Identifier);
            uxBillToInfo.EmailLinkEnabled = !CurrentPurchase.IsNew;
        }

        /// <summary>
        /// Binds every purchase status, with label and type loaded, and then preselects the default
        /// status from purchasing configuration.
        /// </summary>
        private void LoadStatuses()
        {
            PurchaseStatusLoadSpan statusLoadSpan = new PurchaseStatusLoadSpan(false);
            statusLoadSpan.Label.Load = true;
            statusLoadSpan.Type.Load = true;
            uxDropDownList_PurchaseStatus.DataSource = PurchaseStatusCollectionService.Get(statusLoadSpan);
            uxDropDownList_PurchaseStatus.DataBind();
            uxDropDownList_PurchaseStatus.SelectedPurchaseStatus = SysConfig.Purchasing.DefaultStatus;
        }

        private void DenyPermission()
        {
            // Passing true ends the response during the redirect, so the page does no further
            // processing. The callers still return straight after the call.
            Response.Redirect("~/ErrorPages/PermissionDenied.aspx", true);
        }

        protected void uxButton_SaveAndClose_Click(object sender, EventArgs e)
        {
            // Passes true so the window closes after a successful save.
            SavePurchase(true);
        }

        protected void uxButton_Save_Click(object sender, EventArgs e)
        {
            // Passes false so the page stays open and reloads after saving.
            SavePurchase(false);
        }

        /// <summary>
        /// Central save path for both buttons; closeWindow chooses between reloading the page and
        /// closing the window once the commit has happened.
        /// </summary>
        private void SavePurchase(bool closeWindow)
        {
            // When the work-history dialog is on and has not been handled yet, the close choice is
            // kept in CloseWindow and control goes to HandleSaveDialog. Nothing is saved on this
            // call.
            if (SysConfig.Incident.WorkHistory.RepHistoryDialogEnabled && !SaveDialogHandled)
            {
                CloseWindow = closeWindow;
                HandleSaveDialog();
                return;
            }
 
            DateTime now = DateTime.Now;
            Purchase purchase = null;
            bool addToSource = false;
            
            // A new purchase needs the author role. addToSource marks it as new for the
            // source-linking and product steps further down.
            if (CurrentPurchase.IsNew)
            {
                if (!CurrentRepProxyService.IsInRole(PermissionRoleTypes.Purchasing_Author_Requests))
                {
                    DenyPermission();
                    return;
                }
                purchase = new Purchase();
                addToSource = true;
            }
            else
            {
                // An existing purchase may be saved if AllowEdit is set or if the rep holds either
                // the author role or the edit-status role.
                if (!AllowEdit && !CurrentRepProxyService.IsInRole(PermissionRoleTypes.Purchasing_Author_Requests)
                    && !CurrentRepProxyService.IsInRole(PermissionRoleTypes.Purchasing_Edit_Request_Status))
                {
                    DenyPermission();
                    return;
                }

                // Loads the stored copy with only status type and label, so its status can be
                // compared with the edited one.
                PurchaseLoadSpan purchaseLoadSpan = new PurchaseLoadSpan(false);
                purchaseLoadSpan.Status.Type.Load = true;
                purchaseLoadSpan.Status.Label.Load = true;
                purchase = PurchaseService.Get(CurrentPurchase.Identifier, purchaseLoadSpan);
            }

            PurchaseNotificationEvent events = PurchaseNotificationEvent.None;

            try
            {
                try
                {
                    TransactionManager.BeginTransaction();

                    /* Notification Events */
                    if (CurrentPurchase.IsNew)
                    {
                        events = PurchaseNotificationEvent.PurchaseCreated;
                    }

                    /* Status Changed */
                    if (!CurrentPurchase.IsNew && CurrentPurchase.Status != purchase.Status)
	                {
		                events = events | PurchaseNotificationEvent.StatusUpdated;
                        previousStatusString = purchase.Status.Label;
	                }

                    // The sent flag is set before the save, so it is stored with the purchase and
                    // the all-received notification is not queued again on later saves.
                    if (CurrentPurchase.AllProductsRecieved && !CurrentPurchase.AllItemsReceivedNotificationSent)
                    {
                        events = events | PurchaseNotificationEvent.AllItemsRecieved;
                        CurrentPurchase.AllItemsReceivedNotificationSent = true;
                    }

                    /* Update Audit History */
                    CurrentPurchase.ModifiedBy = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
                    CurrentPurchase.ModifiedDate = now;
                    // ClosedBy and ClosedDate get the same timestamp as ModifiedDate, and they are
                    // set again on every save while the status stays closed.
                    if (CurrentPurchase.Status.Type == PurchaseStatusTypes.Closed)
                    {
                        CurrentPurchase.ClosedBy = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
                        CurrentPurchase.ClosedDate = now;
                    }

                    // Runs before the source-linking steps, so the purchase identifier and number
                    // that they embed are read after saving.
                    PurchaseService.Save(CurrentPurchase);

                    // At most one source item is linked. The incident is checked first, then the
                    // problem, then the change. Each branch registers a startup script that passes
                    // the purchase id with the source and purchase entity types, and writes an
                    // audit entry on the source item.
                    if (addToSource && !SourceIncident.IsNew)
                    {
                        ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "updateSourceIncident", string.Format("WorkItem.returnNewWorkItem({0}, {1}, {2})", CurrentPurchase.Identifier, (int)EntityTypes.Incident, (int)EntityTypes.Purchase), true);
                        
                        IncidentAuditHistory IncidentAuditHistory = new IncidentAuditHistory();

                        IncidentAuditHistory.CreatedDate = now;
                        IncidentAuditHistory.IncidentNumber = SourceIncident.Number;
                        IncidentAuditHistory.Owner = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
                        IncidentAuditHistory.Entry = string.Format("- Added to Associated Purchases: {0}.", CurrentPurchase.Number);
                        IncidentAuditHistoryService.Save(IncidentAuditHistory);
                    }
                    else if (addToSource && !SourceProblem.IsNew)
                    {
                        ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "updateSourceProblem", string.Format("WorkItem.returnNewWorkItem({0}, {1}, {2})", CurrentPurchase.Identifier, (int)EntityTypes.Problem, (int)EntityTypes.Purchase), true);

                        ProblemAuditHistory problemAuditHistory = new ProblemAuditHistory();

                        problemAuditHistory.CreatedDate = now;
                        problemAuditHistory.ProblemNumber = SourceProblem.Number;
                        problemAuditHistory.Owner = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
                        problemAuditHistory.Entry = string.Format("- Added to Associated Purchases: {0}.", CurrentPurchase.Number);
                        ProblemAuditHistoryService.Save(problemAuditHistory);
                    }
                    else if (addToSource && !SourceChange.IsNew)
                    {
                        ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "updateSourceChange", string.Format("WorkItem.returnNewWorkItem({0}, {1}, {2})", CurrentPurchase.Identifier, (int)EntityTypes.Change, (int)EntityTypes.Purchase), true);
                        ChangeAuditHistory changeAuditHistory = new ChangeAuditHistory();

                        changeAuditHistory.CreatedDate = now;
                        changeAuditHistory.ChangeNumber = SourceChange.Number;
                        changeAuditHistory.Owner = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
                        changeAuditHistory.Entry = string.Format("- Added to Associated Purchases: {0}.", CurrentPurchase.Number);
                        ChangeAuditHistoryService.Save(changeAuditHistory);
                    }

                    // if this is a new purchase, add any unsaved PurchaseProduct items
                    if (addToSource)
                    {
                        // Products added before the first save are attached only on the save that
                        // creates the purchase.
                        uxPurchaseProductViewer.UpdatePreInsertPurchaseProducts(CurrentPurchase);
                    }

                    HandleSaveDialogWorkHistory();

                    customFields.SubmitCustField(CurrentPurchase.Number, CustomCollectionType.PURCHASES, CurrentPurchase.Identifier);

                    // Notifications are queued inside the transaction, so a rollback below also
                    // drops them along with the data.
                    if(events != PurchaseNotificationEvent.None)
                    {
                        PlaceNotificationsInQueue(events);
                    }

                    TransactionManager.ActiveTransaction.Commit();

                    // bool.Parse accepts only "true" or "false" in any letter case; any other
                    // value throws, and the general catch below rolls back and rethrows.
                    if (!bool.Parse(uxHiddenField_ClosePurchase.Value) && !closeWindow)
                    {
                        uxHiddenField_Identifier.Value = CurrentPurchase.Identifier.ToString();
                        uxAssetViewer.AssetsToReverse = string.Empty;
                        uxAssetViewer.AssetContainer = CurrentPurchase;

                        allowEditLoaded = false;   
                     
                        // Fields and UI are rebuilt from the purchase as just saved.
                        LoadFieldValues();
                        InitializeUI();

                        // Approvals
                        uxRadTabStrip.Tabs[6].Visible = uxPageView_ApprovalGraph.Visible = SysConfig.Incident.Approvals.Enabled && !IsFirefoxOrSafari;
                        uxPlaceHolder_ViewApprovals.Visible = SysConfig.Incident.Approvals.Enabled && IsFirefoxOrSafari && CurrentPurchase.PurchaseWorkflowGroups.Count > 0;
                        LoadApprovalGraph();

                        RefreshHistory();
                        uxPurchaseProductViewer.DataBindViewer();
                    }
                    else
                    {
                        // Taken when the hidden close flag is true or Save and Close was clicked;
                        // the browser closes the window after the response loads.
                        ScriptManager.RegisterStartupScript(this, GetType(), "closeWindow", "self.close();", true);
                    }

                }
                /* Duplicate Entry */
                catch (DuplicateEntryException ex)
                {
                    ExceptionManager.Publish(ex);

                    StringBuilder redirectPath = new StringBuilder("../ErrorPages/CustomError.aspx");
                    redirectPath.AppendFormat("?Error=DuplicateEntry&Message=Purchase {0} {1} has been saved.", (CurrentPurchase.IsRequest) ? "Request" : "Order", ex.Parameters["Number"]);

                    if (TransactionManager.InTransaction)
                    {
                        TransactionManager.ActiveTransaction.Rollback(ex);
                    }
                    Response.Redirect(redirectPath.ToString());
                }
                /* Other Exceptions */
                catch (Exception ex)
                {
                    // Any other failure rolls back an open transaction and is rethrown with its
                    // original stack trace.
                    if (TransactionManager.InTransaction)
                    {
                        TransactionManager.ActiveTransaction.Rollback(ex);
                    }
                    throw;
                }
            }
            finally
            {
                // Final guard: any transaction still open when the method exits, by any path, is
                // rolled back.
                if (TransactionManager.InTransaction)
                {
                    TransactionManager.ActiveTransaction.Rollback();
                }
            }
        }
    }
}
