/*
 * Builds the problem page's server-side UI: it copies an existing problem's values into visible
 * controls and hidden fields, loads the others-to-notify lists and the status list, and assembles
 * the Selection and New menus along with their matching toolbar buttons. The hidden fields hold
 * previous ids, statuses and comma-separated association lists so later page logic can compare
 * them with what the user submits. LoadFieldValues sets PreviousStatus, and InitNewMenu reads
 * PreviousStatus.Type, so for an existing problem the field load must run before the menus are
 * built. Menu items and toolbar visibility are chosen from the same permission checks, so the menu
 * and the toolbar show the same actions.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Microsoft.Win32;
using Fenvolia.Framework.UI.WebControls;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using mivaTix.Framework.Web;

namespace Fenvolia.cSupport.Web.UI.ProblemPages
{
	/// <summary>
	/// The problem page, used for page creation, modification, and display
	/// of problem items.
	/// </summary>
	public partial class ProblemPage : LicensedPageBase
	{
		#region Private Methods

		/// <summary>
		/// Loads all the data for the problem and sets it to the UI.
		/// </summary>
		private void LoadFieldValues()
		{
			#region Core Problem fields

			// Everything in this method is inside this check, so a new problem gets no values from
			// here and its controls keep their defaults.
			if (!CurrentProblem.IsNew)
			{
			    uxLabel_ProblemNumber.Text = CurrentProblem.Number;
			    uxHiddenField_Number.Value = CurrentProblem.Number;

			    // Setup Categorization for this existing Problem.
			    uxcs_Categories.SourceEntityNumber = CurrentProblem.Number;

			    uxTextBoxCustomNumber.Text = CurrentProblem.CustomNumber;
			    uxLabelAlternateNumberReadOnly.Text = CurrentProblem.CustomNumber;

			    bool showCustomTextBox = false;
			    bool requiredCustomTextBox = false;

			    // For example, with AutoGenerate false, ReadOnlyOnceSaved and RequireOnSave both
			    // true, and an empty CustomNumber, the text box is shown and required. With
			    // CustomNumber "A1" the read-only label is shown instead. With AutoGenerate true,
			    // both flags stay false.
			    if (customNumberConfig.AutoGenerate == false)
			    {
			        if (customNumberConfig.ReadOnlyOnceSaved && customNumberConfig.RequireOnSave)
			        {
			            // Once saved, a required read-only number can be edited only while it is
			            // still empty, but it stays required either way.
			            showCustomTextBox = CurrentProblem.CustomNumber == String.Empty;
			            requiredCustomTextBox = true;
			        }
			        else
			        {
			            showCustomTextBox = true;
			            requiredCustomTextBox = customNumberConfig.RequireOnSave;
			        }
			    }

				// Exactly one of the editable box and the read-only label is visible at a time.
				// Both were given the same text above, so either one shows the current number.
				uxTextBoxCustomNumber.Visible = showCustomTextBox;
				uxLabelAlternateNumberReadOnly.Visible = !showCustomTextBox;
			    // bool.ToString gives "True" or "False". Lowercasing it stores "true" or "false",
			    // the same form used for uxHiddenField_OpenRelatedIncidentsExist below.
			    uxHiddenField_RequireCustomNumberOnSave.Value = requiredCustomTextBox.ToString().ToLower();

			    // Date Information
			    if (CurrentProblem.Status.Type == ProblemStatusTypes.Closed)
			    {
			        // Only one date goes to uxDateInfo. A closed problem shows its closed date,
			        // and any other status shows its modified date.
			        uxDateInfo.DateClosed = CurrentProblem.ClosedDate;
			    }
			    else
			    {
			        uxDateInfo.DateModified = CurrentProblem.ModifiedDate;
			    }
			    uxHiddenField_CreatedDate.Value = CurrentProblem.CreatedDate.ToString();

			    // Populate the Hidden Fields Object ids.
			    uxHiddenField_PreviousCategoryId.Value = CurrentProblem.Category.Identifier.ToString();

			    uxHiddenField_AssigneeId.Value = CurrentProblem.Assignee.Identifier.ToString();
			    // PreviousAssignee is a new object built from the current assignee's identifier.
			    // It records who was assigned when the page loaded, independent of later changes
			    // to Assignee.
			    CurrentProblem.PreviousAssignee = new SupportRepresentative(CurrentProblem.Assignee.Identifier);
			    uxHiddenField_PreviousAssigneeId.Value = CurrentProblem.PreviousAssignee.Identifier.ToString();

			    uxHiddenField_GroupId.Value = CurrentProblem.Group.Identifier.ToString();
			    uxHiddenField_AuthorId.Value = CurrentProblem.Author.Identifier.ToString();
			    uxHiddenField_ModifiedById.Value = CurrentProblem.ModifiedBy.Identifier.ToString();
			    uxHiddenField_ClosedBy.Value = CurrentProblem.ClosedBy.Identifier.ToString();
			    uxHiddenField_SourcePurchaseId.Value = CurrentProblem.SourcePurchase.Identifier.ToString();

			    //populate closed date only when set because 'ClosedDate' column may not be initialized to NULL for some objects!
			    if (CurrentProblem.ClosedDate != DateTime.MinValue)
			    {
			        uxHiddenField_ClosedDate.Value = CurrentProblem.ClosedDate.ToString();
			    }

			    uxHiddenField_SourceIncidentId.Value = CurrentProblem.SourceIncident.Identifier.ToString();

			    //Load Lists
			    uxHiddenField_RelatedIncidentIds.Value = string.Empty;
			    // The ids are joined with commas, so incidents 4 and 9 give "4,9," before trimming
			    // and "4,9" after. With no incidents the field stays empty.
			    foreach (Incident assocIncident in CurrentProblem.AssociatedIncidents)
			    {
			        uxHiddenField_RelatedIncidentIds.Value += assocIncident.Identifier + ",";
			    }

			    //remove trailing comma or uxHiddenField_RelatedIncidentIds.Value.Length will be incorrect.
			    if (uxHiddenField_RelatedIncidentIds.Value.Length > 0)
			    {
			        uxHiddenField_RelatedIncidentIds.Value = uxHiddenField_RelatedIncidentIds.Value.TrimEnd(',');
			    }

			    uxHiddenField_RelatedChangeIds.Value = string.Empty;
			    // Built the same way as the incident list: the ids are joined with commas and the
			    // trailing comma is removed.
			    foreach (Change assocChange in CurrentProblem.AssociatedChanges)
			    {
			        uxHiddenField_RelatedChangeIds.Value += assocChange.Identifier + ",";
			    }

			    //remove trailing comma or uxHiddenField_RelatedChangeIds.Value.Length will be incorrect.
			    if (uxHiddenField_RelatedChangeIds.Value.Length > 0)
			    {
			        uxHiddenField_RelatedChangeIds.Value = uxHiddenField_RelatedChangeIds.Value.TrimEnd(',');
			    }

			    uxHiddenField_AssociatedPurchaseIds.Value = string.Empty;
			    // Built the same way as the other association lists, using the purchase
			    // identifiers.
			    foreach (Purchase assocPurchaseRequest in CurrentProblem.AssociatedPurchases)
			    {
			        uxHiddenField_AssociatedPurchaseIds.Value += assocPurchaseRequest.Identifier + ",";
			    }

			    //remove trailing comma or uxHiddenField_AssociatedPurchaseIds.Value.Length will be incorrect.
			    if (uxHiddenField_AssociatedPurchaseIds.Value.Length > 0)
			    {
			        uxHiddenField_AssociatedPurchaseIds.Value = uxHiddenField_AssociatedPurchaseIds.Value.TrimEnd(',');                    
			    }

			    //Assignee/Group section
			    uxAssigneeInfo.Assignee = CurrentProblem.Assignee;
			    uxAssigneeInfo.GroupName = CurrentProblem.Group.Name;

			    //Problem Info section
			    uxTextBox_ShortDescription.Text = CurrentProblem.ShortDescription;
			    // The four rich-text editors take the stored HTML directly. Only WorkAround is
			    // also saved in a hidden field as its previous value.
			    uxFenvoliaEditor_Description.Html = CurrentProblem.LongDescription;
			    uxFenvoliaEditor_RootCause.Html = CurrentProblem.RootCause;
			    uxFenvoliaEditor_WorkAround.Html = CurrentProblem.WorkAround;
			    uxFenvoliaEditor_Resolution.Html = CurrentProblem.Resolution;
			    // Storing the work-around as loaded gives the submitted value something to be
			    // compared against.
			    uxHiddenField_PreviousWorkAround.Value = CurrentProblem.WorkAround;

			    //Problem Info - Status/Impact/Urgency/Priority
                ProblemStatusLoadSpan load = new ProblemStatusLoadSpan(false);
				// The load span starts with nothing selected (false), so only Type and Label are
				// fetched. InitNewMenu later depends on PreviousStatus.Type.
				load.Type.Load = true;
				load.Label.Load = true;

			    // PreviousStatus is fetched again by identifier rather than taken from
			    // CurrentProblem.Status, so it has the Type and Label fields this load span asks
			    // for.
			    PreviousStatus = ProblemStatusService.Get(CurrentProblem.Status.Identifier, load);
			    uxHiddenField_PreviousStatusId.Value = CurrentProblem.Status.Identifier.ToString();

			    uxUIP_Select.ImpactValue = CurrentProblem.Impact;
			    // For an existing problem this replaces the configured default selected by
			    // LoadStatuses. Whichever of the two runs later sets the final selection.
			    uxDropDownList_ProblemStatus.SelectedProblemStatus = CurrentProblem.Status;
			    uxUIP_Select.UrgencyValue = CurrentProblem.Urgency;
			    uxUIP_Select.PriorityValue = CurrentProblem.Priority;

			    //Problem Info - Categorization
			    uxCheckBox_PublishStatus.Checked = 
			        (CurrentProblem.PublishedStatus == ProblemPublishedStatus.Published) ? true : false;
			    // The category selector gets both the category and this problem's id and number,
			    // which ties category lookups to this problem.
			    uxcs_Categories.CategoryID = CurrentProblem.Category.Identifier;
			    uxcs_Categories.SourceEntityID = CurrentProblem.Identifier;

			    // The loop stops at the first associated incident that is Open or Reopened and
			    // sets the flag to "true". If there is no such incident, this code leaves the
			    // field as it was.
			    foreach (Incident currentIncident in CurrentProblem.AssociatedIncidents)
			    {
			        if (currentIncident.Status.Type == IncidentStatusTypes.Reopened ||
			            currentIncident.Status.Type == IncidentStatusTypes.Open)
			        {
			            uxHiddenField_OpenRelatedIncidentsExist.Value = bool.TrueString.ToLower();
			            break;
			        }
			    }
			}
			#endregion
		}

		/// <summary>
		/// Loads the others to notify collection.
		/// </summary>
		private void LoadOthersToNotify()
		{
            // Minimal loadspans for group email... very important for performance.
		    CustomerLoadSpan customerLs = new CustomerLoadSpan(false);
            // Each load span is built with false, so only the fields enabled here are fetched for
            // every recipient: email and names, plus the company name for customers or the display
            // name for representatives.
            customerLs.EmailAddress.Load = true;
		    customerLs.FirstName.Load = true;
		    customerLs.LastName.Load = true;
		    customerLs.Company.Name.Load = true;

            SupportRepresentativeLoadSpan repLs = new SupportRepresentativeLoadSpan(false);
            repLs.EmailAddress.Load = true;
			repLs.DisplayName.Load = true;
            repLs.FirstName.Load = true;
            repLs.LastName.Load = true;

			#region Permissions check for Add/Remove links and related behavior

			// The add/remove links appear only when the control lists local members and the user
			// may edit, or is creating a new problem and holds Incident_Create_New. In every other
			// case they are hidden.
			if (uxOthersToNotify_Problem.ShowLocalMembersOnly)
			{
				if (AllowEdit || (CurrentProblem.IsNew && 
					CurrentRepProxyService.IsInRole(PermissionRoleTypes.Incident_Create_New)))
				{
					uxOthersToNotify_Problem.ShowAddRemoveLinks = true;
				}
				else
				{
					uxOthersToNotify_Problem.ShowAddRemoveLinks = false;
				}
			}
			else
			{
				uxOthersToNotify_Problem.ShowAddRemoveLinks = false;
			}

			#endregion

			// On a first request an existing problem reads its stored recipients. On a postback
			// the control's current lists are used instead, so no stored data is read again then.
			if (IsPostBack)
			{
				if (!uxOthersToNotify_Problem.ShowLocalMembersOnly)
				{
					// The new collections start from the recipients currently held in the control,
					// and category-based recipients are merged in after them. These combined lists
					// feed AllOTN and AllOTNReps, while CurrentOTN is left unchanged.
					CustomerCollection allOthersToNotify = new CustomerCollection();
					allOthersToNotify.Merge(uxOthersToNotify_Problem.CurrentOTN);
					SupportRepresentativeCollection allRepsOthersToNotify = new SupportRepresentativeCollection();
					allRepsOthersToNotify.Merge(uxOthersToNotify_Problem.CurrentRepsOTN);

					int selectedCategoryId = uxcs_Categories.CategoryID;
					// A category id of 0 or less means no category is selected, so no
					// category-based recipients are added.
					if (selectedCategoryId > 0)
					{
						allOthersToNotify.Merge(CustomerCollectionService.GetAllOthersToNotify(new Category(selectedCategoryId), customerLs));
						allRepsOthersToNotify.Merge(
							SupportRepresentativeCollectionService.GetAllOthersToNotify(
								new Category(selectedCategoryId),
								repLs));
					}
					uxOthersToNotify_Problem.AllOTN = allOthersToNotify;
					uxOthersToNotify_Problem.AllOTNReps = allRepsOthersToNotify;
				}
			}
			else
			{
				if (!CurrentProblem.IsNew)
				{
					// Only an existing problem has stored recipients, so a new problem's lists are
					// not set here.
					uxOthersToNotify_Problem.CurrentOTN = CustomerCollectionService.GetOthersToNotify(CurrentProblem, customerLs);
					uxOthersToNotify_Problem.CurrentRepsOTN = SupportRepresentativeCollectionService.GetOthersToNotify(CurrentProblem, repLs);
				}
			}
		}

		/// <summary>
		/// Loads the problem statuses.
		/// </summary>
		private void LoadStatuses()
		{
		    // Only Label and Type are loaded for each status in the drop-down list.
		    ProblemStatusLoadSpan loadSpan = new ProblemStatusLoadSpan(false);
			loadSpan.Label.Load = true;
			loadSpan.Type.Load = true;
			
			uxDropDownList_ProblemStatus.DataSource = ProblemStatusCollectionService.Get(loadSpan);
			uxDropDownList_ProblemStatus.DataBind();
			// The configured default is selected after DataBind, because the selection needs the
			// bound items to be in place.
			uxDropDownList_ProblemStatus.SelectedProblemStatus = 
				SysConfig.Problem.DefaultStatus;
		}
		
		/// <summary>
		/// Denies the current user permission by redirecting
		/// to the denial page.
		/// </summary>
		private void DenyPermission()
		{
			// Passing true ends the response right after the redirect, so no code after the call
			// runs for this request.
			Response.Redirect("~/ErrorPages/PermissionDenied.aspx", true);
		}
		
		/// <summary>
		/// Denies the current user permission by redirecting
		/// to the denial page.
		/// </summary>
		private void DenyCategoryAccess()
		{
			// Works like DenyPermission but sends the user to the custom error page, with the
			// unauthorized-category error named in the query string.
			Response.Redirect("~/ErrorPages/CustomError.aspx?Error=UnauthorizedCategoryAccess", true);
		}

		/// <summary>
		/// Initialize RadMenus
		/// </summary>
		private void InitMenus()
		{
            #region Selection context

            // The menu is cleared first so that calling InitMenus again rebuilds the items instead
            // of adding duplicates. The order of the calls below sets the left-to-right order of
            // the top-level menus.
            uxRadMenu.Items.Clear();
		    InitSelectionMenu();
			InitNewMenu();
			InitProblemMenu();
			InitFindMenu();
			FillOutWorkItemMenuBar();
			#endregion

			#region Categorize Context
			// The Categorize toolbar is shown only when incident categories are enabled in the
			// configuration and the problem is new or editable.
			uxToolbar_Categorize.Visible = ((AllowEdit || CurrentProblem.IsNew) && SysConfig.Incident.Categories.Enabled);
			// The separator is shown if either neighbouring toolbar group is visible, so
			// uxToolbar_Knowledge.Visible must already be set when this line runs.
			uxToolbar_CategoryEndSeparator.Visible = uxToolbar_Categorize.Visible || uxToolbar_Knowledge.Visible;
			#endregion
		}

        /// <summary>
        /// Initialize Selection menu
        /// </summary>
        private void InitSelectionMenu()
        {
            string context = "Selection";
            string parentItem = uxRadMenu.ClientID;
            FenvoliaRadMenuItem selectionMenuItem = new FenvoliaRadMenuItem(context);

            string closeBtnOnClickHandler = string.Empty;

            //i dont like this part at all, but trying hard to avoid refactoring that copy and past hell
            //of a permissions check :/
            if ((CurrentProblem.IsNew && CurrentRepProxyService.IsInRole(PermissionRoleTypes.Problem_Create_New)) ||
                (AllowEdit || 
                CurrentRepProxyService.IsInRole(PermissionRoleTypes.Problem_Change_Status) ||
                CurrentRepProxyService.IsInRole(PermissionRoleTypes.Problem_Publish) ||
                CurrentRepProxyService.IsInRole(PermissionRoleTypes.Problem_Change_Impact) ||
                CurrentRepProxyService.IsInRole(PermissionRoleTypes.Problem_Change_Urgency) ||
                CurrentRepProxyService.IsInRole(PermissionRoleTypes.Problem_Change_Priority) ||
                CurrentRepProxyService.IsInRole(PermissionRoleTypes.Problem_Route)))
            {
                // Both save items call WorkItem.HandleSave and differ only in the flag passed,
                // which is 'false' for save and 'true' for save and close.
                FenvoliaRadMenuItem saveMenuItem = new FenvoliaRadMenuItem(
                    "Save...",
                    "javascript:WorkItem.HandleSave('false');",
                    context,
                    parentItem);

                FenvoliaRadMenuItem saveAndCloseMenuItem = new FenvoliaRadMenuItem(
                    "Save and Close Window...",
                    "javascript:WorkItem.HandleSave('true');",
                    context,
                    parentItem);

                selectionMenuItem.Items.Add(saveMenuItem);
                selectionMenuItem.Items.Add(saveAndCloseMenuItem);

                uxToolbar_Save.Visible = true;
                uxToolbar_SaveAndClose.Visible = true;
                uxToolbar_Separator.Visible = true;

                // The Close Window item's script depends on whether saving is offered. Users who
                // can save get cSupport.doCloseWindow, and the others get WorkItem.doClose.
                closeBtnOnClickHandler = "javascript:cSupport.doCloseWindow();";
            }
            else
            {
                //hide the save buttons in the toolbar
                uxToolbar_Save.Visible = false;
                uxToolbar_SaveAndClose.Visible = false;

                closeBtnOnClickHandler = "javascript:WorkItem.doClose();";
            }

            // Delete and Print need a saved problem. Delete also needs the Problem_Delete role,
            // while Print needs no extra role.
            if (!CurrentProblem.IsNew)
            {
                //okay to show the delete link?
                if (CurrentRepProxyService.IsInRole(PermissionRoleTypes.Problem_Delete))
                {
                    FenvoliaRadMenuItem deleteMenuItem = new FenvoliaRadMenuItem(
                        "Delete",
                        "javascript:WorkItem.doDelete();",
                        context,
                        parentItem);

                    selectionMenuItem.Items.Add(deleteMenuItem);
                }

                FenvoliaRadMenuItem printMenuItem = new FenvoliaRadMenuItem(
                    "Print...",
                    "javascript:WorkItem.doPrint('problem');",
                    context,
                    parentItem);

                selectionMenuItem.Items.Add(printMenuItem);

                uxToolbar_Print.Visible = true;
                uxToolbar_Separator.Visible = true;
            }
            else
            {
                //hide the print button in the toolbar
                uxToolbar_Print.Visible = false;
            }

            // The separator and Close Window are added in every case, so Close Window is always
            // the last item in the Selection menu.
            selectionMenuItem.Items.Add(new FenvoliaRadMenuSeparatorItem());
            FenvoliaRadMenuItem closeMenuItem = new FenvoliaRadMenuItem(
                "Close Window",
                closeBtnOnClickHandler,
                context,
                parentItem);

            selectionMenuItem.Items.Add(closeMenuItem);
            //add drop down menu for Selection
            uxRadMenu.Items.Add(selectionMenuItem);
        }

        /// <summary>
        /// Initialize NewDown menu
        /// </summary>
        private void InitNewMenu()
        {
            string context = "New";
            string parentItem = uxRadMenu.ClientID;
            FenvoliaRadMenuItem newMenuItem = new FenvoliaRadMenuItem(context);

            if (CurrentRepProxyService.IsInRole(PermissionRoleTypes.Problem_Create_New))
            {
                // ResolveClientUrl turns the ~ path into a URL the browser can use. The script
                // opens a blank Problem page in a new window.
                newMenuItem.Items.Add(new FenvoliaRadMenuItem(
                    "Problem",
                    string.Format("javascript:window.open('{0}');", ResolveClientUrl("~/Problem/Default.aspx")),
                    context,
                    uxRadMenu.ClientID));

                uxToolbar_NewProblem.Visible = true;
                uxToolbar_Separator.Visible = true;
            }
            else
            {
                //hide the button
                uxToolbar_NewProblem.Visible = false;
            }

            #region Associated Incident Functionality
            // All three conditions must hold for this item: the status loaded with the page is not
            // Closed, the user may edit, and the user may create incidents. PreviousStatus must be
            // loaded before this point.
            if (PreviousStatus.Type != ProblemStatusTypes.Closed &&
                AllowEdit &&
                CurrentRepProxyService.IsInRole(PermissionRoleTypes.Incident_Create_New))
            {
                // Besides opening the incident page with this problem's id and number in the query
                // string, the script sets the open-related-incidents hidden field to 'true' in the
                // browser without a postback.
                string associatedIncidentClick = string.Format(
                    "javascript:window.open('../Incident/Default.aspx?ProblemID={0}&ProblemNumber={1}');$get('uxHiddenField_OpenRelatedIncidentsExist').value = 'true';", 
                    CurrentProblem.Identifier.ToString(), 
                    CurrentProblem.Number);

                FenvoliaRadMenuItem associatedIncidentMenu = new FenvoliaRadMenuItem(
                    "Associated Incident...",
                    associatedIncidentClick,
                    context,
                    uxRadMenu.ClientID);

                // A new problem has no identifier or number to pass yet, so the menu item is added
                // but disabled and the inline link is hidden.
                if (CurrentProblem.IsNew)
                {
                    //disable the new Incident link in new Problems
                    associatedIncidentMenu.Enabled = false;
                    uxLinkButton_AssociateNewIncident.Visible = false;
                }
                else
                {
                    associatedIncidentMenu.Enabled = true;
                    uxLinkButton_AssociateNewIncident.Visible = true;
                    // The trailing "return false;" stops the LinkButton from posting back after
                    // the script opens the window.
                    uxLinkButton_AssociateNewIncident.OnClientClick = string.Format(
                        "{0} return false;",
                        associatedIncidentClick);
                }

                newMenuItem.Items.Add(associatedIncidentMenu);
            }
            else
            {
                // The remove-related-incidents link is hidden whenever the associate-incident
                // action is not offered.
                uxLinkButton_RemoveRelatedIncidents.Visible = false;
            }
            #endregion
            #region Associated Change Functionality
            // This item appears only when change management is enabled globally, the problem is
            // not Closed, and the user may create changes. For a new problem it appears but is
            // disabled.
            if (SysConfig.Global.UseChangeManagement &&
                PreviousStatus.Type != ProblemStatusTypes.Closed &&
                CurrentRepProxyService.IsInRole(PermissionRoleTypes.Change_Create_New))
            {
                FenvoliaRadMenuItem associatedChangeMenu = new FenvoliaRadMenuItem(
                    "Associated Change...",
                    string.Format(
                        "javascript:window.open('../Change/Default.aspx?ProblemID={0}&ProblemNumber={1}');",
                        CurrentProblem.Identifier.ToString(),
                        CurrentProblem.Number),
                    context,
                    uxRadMenu.ClientID);

                if (CurrentProblem.IsNew)
                {
                    //disable the new Change link in new Problems
                    associatedChangeMenu.Enabled = false;
                }
                else
                {
                    associatedChangeMenu.Enabled = true;
                }

                newMenuItem.Items.Add(associatedChangeMenu);
            }
            #endregion
            #region Associated Purchase Request Functionality
            // The purchase request item follows the same rules as the change item, but is gated by
            // the purchasing setting and the Purchasing_Author_Requests role.
            if (SysConfig.Global.UsePurchasing &&
                PreviousStatus.Type != ProblemStatusTypes.Closed &&
                CurrentRepProxyService.IsInRole(PermissionRoleTypes.Purchasing_Author_Requests))
            {
                FenvoliaRadMenuItem associatedPurchaseMenu = new FenvoliaRadMenuItem(
                    "Associated Purchase Request...",
                    string.Format(
                        "javascript:window.open('../Purchase/Default.aspx?ProblemID={0}&ProblemNumber={1}');",
                        CurrentProblem.Identifier.ToString(),
                        CurrentProblem.Number),
                    context,
                    uxRadMenu.ClientID);

                if (CurrentProblem.IsNew)
                {
                    associatedPurchaseMenu.Enabled = false;
                }
                else
                {
                    associatedPurchaseMenu.Enabled = true;
                }

                newMenuItem.Items.Add(associatedPurchaseMenu);
            }
            #endregion

            #region New Asset Functionality

            // Tabs[2] and Tabs[3] are read by position, so the tab visibility must be set before
            // this method runs, and reordering the tabs changes which item each check controls.
            if (uxRadTabStrip.Tabs[2].Visible &&
                CurrentRepProxyService.IsInRole(PermissionRoleTypes.Asset_Create_New))
            {
                newMenuItem.Items.Add(new FenvoliaRadMenuItem(
                    "Asset...",
                    "javascript:cSupport.openWindow('../Asset/dialogs/SelectAssetType.aspx?Action=NewAsset', '660', '350', null, false, false, false, false, false, false, false);",
					context, 
					uxRadMenu.ClientID));
            }
            #endregion

			#region New Scan
			// The Scan menu item and its toolbar button are shown or hidden together under the
			// same condition.
			if (uxRadTabStrip.Tabs[3].Visible &&
				CurrentRepProxyService.IsInRole(PermissionRoleTypes.Asset_Scan))
			{
				newMenuItem.Items.Add(new FenvoliaRadMenuItem(
					"Scan...",
					"javascript:AssetScanViewer.openNewScan()",
					context,
					uxRadMenu.ClientID));

				uxToolbar_NewAssetScan.Visible = true;
			}
			else
			{
				uxToolbar_NewAssetScan.Visible = false;
			}
			#endregion

			// Correspondence is always added to the New menu. For a new problem it is disabled and
			// its toolbar button is hidden.
			FenvoliaRadMenuItem correspondenceMenuItem = new FenvoliaRadMenuItem(
				"Correspondence...",
				"javascript:WorkItem.sendEmail('Problem', null)",
				context,
				uxRadMenu.ClientID);

            if (CurrentProblem.IsNew)
            {
                correspondenceMenuItem.Enabled = false;
				uxToolbar_NewCorrespondence.Visible = false;
            }
            else
            {
                correspondenceMenuItem.Enabled = true;
				uxToolbar_NewCorrespondence.Visible = true;
			}

            newMenuItem.Items.Add(correspondenceMenuItem);

            //add menu item for New
            uxRadMenu.Items.Add(newMenuItem);
        }

		#endregion
	}
}
