/*
 * Handles postback events for the incident page. One removes the work items selected in the
 * associated-items grid (problems, changes and purchases) from the current incident's collections.
 * One prompts about open tickets when the service contract changes on a new incident. One copies
 * the save dialog's results into page controls and CurrentIncident and then calls SaveIncident.
 * One passes changed assets to the scan viewer. The disassociate and save handlers both write to
 * CurrentIncident and to hidden fields that hold its state between postbacks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Fenvolia.cSupport.Entities;
using System.Xml.Serialization;

using System.Diagnostics.Contracts;

using Fenvolia.Common;
using Fenvolia.cSupport.Web.Common;
using Fenvolia.cSupport.Web.Common.userControls;
using Fenvolia.cSupport.Web.UI.IncidentPages.UserControls;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Utilities;
using Fenvolia.Web.UI.WebControls;
using Fenvolia.cSupport.Entities.Collections;

using Telerik.Web.UI;

using TelerikWeb = Telerik.Web;
using static Fenvolia.cSupport.Web.Common.userControls.AssetViewer;



namespace Fenvolia.cSupport.Web.UI.IncidentPages
{
    public partial class IncidentPage : LicensedPageBase
    {
        private string closedFromProblemLink = string.Empty;
        private bool _allowEdit = true;

        protected void uxLinkButton_DisassociateWorkItems_Click( object sender, EventArgs e )
        {
            // Nothing changes unless at least one grid row is selected.
            if( uxGridView_AssociatedWorkItems.RowSelector.SelectedValues.Count > 0 )
            {
                ProblemLoadSpan pls = new ProblemLoadSpan( false );
                pls.Number.Load = true;
                pls.SourceIncident.Load = true;
              
                ChangeLoadSpan cls = new ChangeLoadSpan( false );
                cls.Number.Load = true;
                cls.SourceIncident.Load = true;
                cls.SourcePurchase.Load = true;

                PurchaseLoadSpan purchasels = new PurchaseLoadSpan( false );
                purchasels.Number.Load = true;
                purchasels.SourceIncident.Load = true;
                purchasels.IsPendingApproval.Load = true;
                purchasels.ApprovalState.Load = true;

                List<int> workItemProblemNumber = new List<int>();
                List<int> workItemChangeNumber = new List<int>();
                List<int> workItemPurchaseOrderNumber = new List<int>();
                string delimiter = ":";
                foreach ( string s in uxGridView_AssociatedWorkItems.RowSelector.SelectedValues )
                {
                    // Each selected value has the form "number:type", so "42:5" gives the number
                    // 42 in tokens[0] and the type code 5 in tokens[1]. A value without a colon,
                    // or with a non-numeric part, throws before any collection is touched.
                    string[] tokens = s.Split(delimiter.ToCharArray());
                    int typeInt = int.Parse(tokens[1]);

                    // Type codes other than Problem, Change and Purchase are skipped silently.
                    switch (typeInt)
                    {
                        case EntityTypes.Problem:
                            workItemProblemNumber.Add( int.Parse( tokens[0] ) );
                            break;

                        case EntityTypes.Change:
                            workItemChangeNumber.Add(int.Parse(tokens[0]) );
                            break;

                        case EntityTypes.Purchase:
                            workItemPurchaseOrderNumber.Add(int.Parse(tokens[0]));
                            break;
                    }
                }

                //remove problems
                ProblemCollection problems = new ProblemCollection();
                // Removal works on a fresh copy of the related problems, and the result is then
                // assigned back to the incident.
                problems.Merge(CurrentIncident.RelatedProblem);
                foreach (int problemNumber in workItemProblemNumber)
                {
                    // The lookup key is a newly constructed Problem, so a match depends on how the
                    // collection compares entries rather than on object identity.
                    if (problems.Contains(new Problem(problemNumber)))
                    {
                        problems.Remove(new Problem(problemNumber));
                    }
                }
                CurrentIncident.RelatedProblem = problems;
                // The hidden field is rebuilt from scratch as a comma-terminated list. Problems 7
                // and 9 give "7,9,", and an empty collection gives "".
                txtProblemIdFromCategory.Value = "";
                foreach ( Problem pr in (ProblemCollection)CurrentIncident.RelatedProblem)
                {
                    txtProblemIdFromCategory.Value += pr.Identifier + ",";
                }

                //remove changes
                ChangeCollection changes = new ChangeCollection();
                changes.Merge(CurrentIncident.AssociatedChanges);
                // The loop variable holds change numbers despite its name. The same copy, remove
                // and assign-back steps as for problems follow.
                foreach (int problemNumber in workItemChangeNumber)
                {
                    if (changes.Contains(new Change(problemNumber)))
                    {
                        changes.Remove(new Change(problemNumber));
                    }
                }
                CurrentIncident.AssociatedChanges = changes;
                uxHiddenField_AssociatedChangeIds.Value = "";
                foreach (Change ch in (ChangeCollection)CurrentIncident.AssociatedChanges)
                {
                    uxHiddenField_AssociatedChangeIds.Value += ch.Identifier + ",";
                }

                //remove purchases
                PurchaseCollection purchases = new PurchaseCollection();
                purchases.Merge(CurrentIncident.AssociatedPurchases);
                // The same steps run for purchase numbers, and the purchase hidden-field list is
                // rebuilt afterwards.
                foreach (int problemNumber in workItemPurchaseOrderNumber)
                {
                    if (purchases.Contains(new Purchase(problemNumber)))
                    {
                        purchases.Remove(new Purchase(problemNumber));
                    }
                }
                CurrentIncident.AssociatedPurchases = purchases;
                uxHiddenField_AssociatedPurchaseIds.Value = "";
                foreach (Purchase pur in (PurchaseCollection)CurrentIncident.AssociatedPurchases)
                {
                    uxHiddenField_AssociatedPurchaseIds.Value += pur.Identifier + ",";
                }

                
                //update menus
                InitMenus();
                // Menus and UI are rebuilt only after all three collections are reassigned, so
                // both reflect the remaining items.
                InitializeUI();

                // The selection is cleared before rebinding so the removed rows are not reported
                // as selected on the next postback.
                uxGridView_AssociatedWorkItems.RowSelector.SelectedValues.Clear();
                uxGridView_AssociatedWorkItems.DataBind();
            }
        }



        protected void uxHiddenField_ServiceContract_ValueChanged( object sender, EventArgs e )
        {
            // The prompt appears only for a new incident with the feature enabled. The open-ticket
            // count is checked by comparing the label's text with "0".
            if ( CurrentIncident.IsNew && (Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Incident.Features.DisplayOpenTicketCustPrompt)
                && uxLabel_OpenTicketCount.Text != "0")
            {
                // The script is registered under a fixed key, so it is added at most once per
                // response. It opens the dialog when the document is ready and resets its minimum
                // height.
                ScriptManager.RegisterStartupScript(
                    this.Page, this.GetType(), "handleCustomerSelectionJS",
                    "$(function () { FenvoliaDialog.open('uxFenvoliaDialog_OpenIncidentsPrompt');" +  
                    "FenvoliaDialog.uxFenvoliaDialog_OpenIncidentsPrompt.css('min-height', '0px'); });",
                     true );
            }
        }

        protected void uxIncidentSaveDialog_SaveCompleted( object sender, Fenvolia.cSupport.Web.UI.IncidentPages.UserControls.Save.IncidentSaveDialogEventArgs e )
        {
            // Casting one side to object makes this a reference comparison, so the status is
            // applied when the dialog returns a different instance, even one with the same
            // identifier.
            if ( !( e.Status as IncidentStatus ).IsNew && ( e.Status as IncidentStatus ) != (object)CurrentIncident.Status )
            {
                // The old status identifier is stored before CurrentIncident.Status is
                // overwritten. Both new status objects reuse the current status's load span.
                uxHiddenField_PreviousStatusId.Value = CurrentIncident.Status.Identifier.ToString();
                this.PreviousStatus = new IncidentStatus( e.Status.Identifier, CurrentIncident.Status.LoadSpan );
                CurrentIncident.Status = new IncidentStatus( e.Status.Identifier, CurrentIncident.Status.LoadSpan );
                uxDropDownList_IncidentStatus.SelectedIncidentStatus = e.Status;
                uxHiddenField_LastStatus.Value = e.Status.Identifier.ToString();
            }
            // A priority of -1 means the dialog supplied none, so the current priority is kept.
            if ( e.Priority != -1 && e.Priority != CurrentIncident.Priority )
            {
                uxUIP_Select.PriorityValue = e.Priority;
                CurrentIncident.Priority = e.Priority;
            }
            // A real date is applied only when the picker is shown and editable, and only if the
            // picker is empty or holds a different date.
            if ( this.uxPlaceHolder_FollowupDate.Visible && this.uxRadDatePicker_FollowupDate.Enabled && e.FollowUpDate != DateTime.MinValue )
            {
                if ( this.uxRadDatePicker_FollowupDate.SelectedDate == null || e.FollowUpDate != uxRadDatePicker_FollowupDate.SelectedDate.Value )
                {
                    this.uxRadDatePicker_FollowupDate.SelectedDate = e.FollowUpDate;
                    CurrentIncident.FollowupDate = e.FollowUpDate;
                }
            }
            // DateTime.MinValue means the date was cleared. The picker is emptied and the incident
            // stores MinValue.
            if ( this.uxPlaceHolder_FollowupDate.Visible && this.uxRadDatePicker_FollowupDate.Enabled && e.FollowUpDate == DateTime.MinValue )
            {
                this.uxRadDatePicker_FollowupDate.Clear();
                CurrentIncident.FollowupDate = e.FollowUpDate;
            }
            // Empty history text leaves any value already in the hidden field unchanged.
            if ( !string.IsNullOrEmpty( e.WorkHistory ) )
            {
                this.uxHiddenField_SaveDialogWorkHistory.Value = e.WorkHistory;
            }
            if ( !string.IsNullOrEmpty( e.CustomerHistory ) )
            {
                this.uxHiddenField_SaveDialogCustomerWorkHistory.Value = e.CustomerHistory;
            }

            // Time worked and the two options are always written as strings, including zero hours
            // or minutes.
            this.uxHiddenField_TimeWorkedHr.Value = e.Hours.ToString();
            this.uxHiddenField_TimeWorkedMin.Value = e.Minutes.ToString();
            this.uxHiddenField_ApplyTimeWorkedToServiceContract.Value = e.ApplyToServiceContract.ToString();
            this.uxHiddenField_SaveKbaseEntry.Value = e.SaveToKbaseOption.ToString();

            // The resolution goes to the editor, the incident and the hidden field even when it is
            // empty.
            this.uxFenvoliaEditor_Resolution.Html = e.Resolution;
            CurrentIncident.IssueResolution = e.Resolution;
            uxHiddenField_DisabledResolution.Value = e.Resolution;

            // SaveIncident runs last, after every value above is in place. The dialog's flag
            // decides whether the window closes after the save.
            SaveIncident( this.uxIncidentSaveDialog.SaveAndCloseWindow);

            return;
        }

        protected void uxAssetViewer_AssetsChanged( object sender, AssetViewerEventArgs e )
        {
            // The scan viewer receives the asset list carried by the event.
            uxAssetScanViewer.CurrentAssets = e.Assets;
            return;
        }
    }
}
