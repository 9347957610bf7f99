#region Using

using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.ServiceModel;


using Fenvolia;
using Fenvolia.Collections;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Web.UI.Common.userControls;
using Fenvolia.Framework.UI.WebControls;
using Telerik.Web.UI;
using mivaTix.Framework.Web;

#endregion

namespace Fenvolia.cSupport.Web.UI.ChangePages
{
   public partial class ChangePage : Fenvolia.cSupport.Web.UI.LicensedPageBase
   {
      #region Methods

      /// <summary>
      /// Hides/Shows others to notify fields based on security.
      /// See architecture's web ui section for more details.
      /// </summary>
      private void LoadOthersToNotify()
      {
         CustomerLoadSpan clsOthersToNotify = new CustomerLoadSpan(false);
         clsOthersToNotify.FirstName.Load = true;
         clsOthersToNotify.LastName.Load = true;
         clsOthersToNotify.EmailAddress.Load = true;
         clsOthersToNotify.Company.Name.Load = true;

         SupportRepresentativeLoadSpan srlsOthersToNotify = new SupportRepresentativeLoadSpan(false);
         srlsOthersToNotify.FirstName.Load = true;
         srlsOthersToNotify.LastName.Load = true;
         srlsOthersToNotify.EmailAddress.Load = true;
         srlsOthersToNotify.DisplayName.Load = true;

         // Add and remove links appear only when the control shows local members only and the user
         // can edit, or is creating a change while holding Asset_Edit. In every other case they
         // are hidden.
         if (uxOthersToNotify_Change.ShowLocalMembersOnly && 
         (AllowEdit || (CurrentChange.IsNew && CurrentRepProxyService.IsInRole(PermissionRoleTypes.Asset_Edit))))
            uxOthersToNotify_Change.ShowAddRemoveLinks = true;
         else
            uxOthersToNotify_Change.ShowAddRemoveLinks = false;

         // Get Others To Notify
         if (IsPostBack)
         {
            // If we're not just showing local members of category, we
            // need to get the OTN information.  Otherwise, an event
            // was already raised by the UC with the correct members.

            if (!uxOthersToNotify_Change.ShowLocalMembersOnly)
            {
               // Compile a temporary, current state of OTN.

               CustomerCollection customerCollection = new CustomerCollection();
               // The members already chosen in the control are merged first, so they stay in the
               // full list next to the customer, company and category members merged below.
               customerCollection.Merge(uxOthersToNotify_Change.CurrentOTN);

               SupportRepresentativeCollection supportRepresentativeCollection
                  = new SupportRepresentativeCollection();

               supportRepresentativeCollection.Merge(
                  uxOthersToNotify_Change.CurrentRepsOTN);


               /* We can't reliably get the company id as the
                * company control may be blank, or, if the company
                * control has something in it, the user may have just
                * cleared out the customer control which would
                * invalidate the data we ATTEMPT to grab from the
                * customer control.  So... we'll rely on the
                * hiddenfields and make sure these are KOSHER in UIP
                * and when the control changes via JS.
                */
               int currentCustomerId = 0;
               // int.Parse throws on an empty, non-numeric or out-of-range value. The empty catch
               // then leaves the id at 0, which skips the customer and company lookup below.
               try
               {
                  currentCustomerId = int.Parse(
                     uxHiddenField_CustomerId.Value);
               }
               catch { }
               
               // The same rule applies to the company. A blank company field leaves 0, and the
               // lookup still runs with Company(0) whenever a customer id is present.
               int currentCompanyId = 0;
               try
               {
                  currentCompanyId = int.Parse(
                     uxHiddenField_CompanyId.Value);
               }
               catch { }


               // Customer and company OTN are added only when the hidden field holds a customer id
               // above 0. A company on its own adds nothing.
               if (currentCustomerId > 0)
               {
                  /* These are based on the UIP ajax control and are
                   * NOT THE SAME AS those that would be retrieved by
                   * CurrentCustomer and CurrentCompany below.  This
                   * allows users to update OTN (for local category
                   * members) when changing the UIP, even if he
                   * doesn't save the Change first.
                   */

                  customerCollection.Merge(CustomerCollectionService
                     .GetAllOthersToNotify(
                        new Customer(currentCustomerId),
                        new Company(currentCompanyId),
                        clsOthersToNotify));

                  supportRepresentativeCollection
                     .Merge(SupportRepresentativeCollectionService
                        .GetAllOthersToNotify(
                           new Customer(currentCustomerId),
                           new Company(currentCompanyId),
                           srlsOthersToNotify));
               }

               // Category members are added whether or not a customer is set, so a category with
               // no customer still yields its OTN.
               int currentCategoryID = uxcs_Categories.CategoryID;
               if (currentCategoryID > 0)
               {
                  // Populate Category Only OTN if there is
                  // a category selected
                  customerCollection.Merge(
                     CustomerCollectionService.GetAllOthersToNotify(
                        new Category(currentCategoryID),
                        clsOthersToNotify));

                  supportRepresentativeCollection.Merge(
                     SupportRepresentativeCollectionService.GetAllOthersToNotify(
                        new Category(currentCategoryID),
                        srlsOthersToNotify));
               }
               // Set using params that account for this.
               uxOthersToNotify_Change.AllOTN = customerCollection;
               // On postback only the AllOTN lists are replaced, and CurrentOTN stays as the
               // control posted it.
               uxOthersToNotify_Change.AllOTNReps = supportRepresentativeCollection;
            }
         }
         else
         {
            // First Time Loading this page...
            CustomerCollection customerCollection = new CustomerCollection();
            customerCollection.Merge(uxOthersToNotify_Change.CurrentOTN);

            SupportRepresentativeCollection supportRepresentativeCollection
               = new SupportRepresentativeCollection();

            supportRepresentativeCollection.Merge(
               uxOthersToNotify_Change.CurrentRepsOTN);

            // A new change keeps the OTN the control already holds. A saved change gets its stored
            // OTN only, without the customer, company or category members, which join the AllOTN
            // lists on later postbacks.
            if (!CurrentChange.IsNew)
            {
               // On the first load of a saved Incident, the OTN
               // should not contain any of the Local Stuff yan' know.
               uxOthersToNotify_Change.CurrentOTN = CustomerCollectionService
                  .GetOthersToNotify(CurrentChange, clsOthersToNotify);

               uxOthersToNotify_Change.CurrentRepsOTN = SupportRepresentativeCollectionService
                  .GetOthersToNotify(CurrentChange, srlsOthersToNotify);
            }
         }
      }

      /// <summary>
      /// Responsible for filling in the combo boxes of each statuses.
      /// Since switching between Change Edit and Create will vary the 
      /// values for each combo, we need to change what's loaded to be in
      /// accordance with the proper member collections.
      /// </summary>
      private void LoadStatuses()
      {
         // Change Status's is optional to be active.
         ChangeStatusLoadSpan ChangeStatusLoadSpan = new ChangeStatusLoadSpan(false);
         ChangeStatusLoadSpan.Label.Load = true;
         ChangeStatusLoadSpan.Type.Load = true;

         // Approved, Closed and Resolved are combined as flags into a single argument.
         uxDropDownList_ChangeStatus.DataSource =
            ChangeStatusCollectionService.Get(
               ChangeStatusLoadSpan,
               ChangeStatusTypes.Approved |
               ChangeStatusTypes.Closed |
               ChangeStatusTypes.Closed, false, true);
         // DataBind must run before the default is selected, since the selection can only match
         // items already bound.
         uxDropDownList_ChangeStatus.DataBind();

         // Proper default selection of the combos will be done after we
         // load permissions for the associated project.
         uxDropDownList_ChangeStatus.SelectedChangeStatus =
            SysConfig.Change.DefaultStatus;
      }

      /// <summary>
      /// Populates the dropdownlist with the change types from
      /// the database.
      /// </summary>
      private void LoadChangeTypes()
      {
         // Change type is optional to be active.
         CustomChangeTypeLoadSpan customChangeTypeLoadSpan = new CustomChangeTypeLoadSpan(false);
         customChangeTypeLoadSpan.Label.Load = true;
         customChangeTypeLoadSpan.Type.Load = true;

         uxDropDownList_ChangeType.DataSource =
            CustomChangeTypeCollectionService.Get(customChangeTypeLoadSpan);
         // DataBind must run before the default is selected, since the selection can only match
         // items already bound.
         uxDropDownList_ChangeType.DataBind();

         // Proper default selection of the combos will be done after we
         // load permissions for the associated project.
         uxDropDownList_ChangeType.SelectedCustomChangeType =
            SysConfig.Change.DefaultChangeType;
      }

      /// <summary>
      /// Initializes each UI Control
      /// </summary>
      private void InitializeUI()
      {
         LoadCustomFields();

         // These must go in order or else the CurrentWorkItem will
         // not properly load specialized loads.
         InitMenus();
         LoadMoreInfoDetails();
         uxWorkItemAttachments.m_ReadOnly = false;
         uxWorkItemAttachments.UpdateAttachments();

         // Permission handling and the approval bar apply only to saved changes, so a new change
         // keeps the editable UI.
         if (!CurrentChange.IsNew)
         {
            HandlePermissions();

            // The pending approval UI also locks the editing controls through DisableUI.
            if (SysConfig.Incident.Approvals.Enabled
                && this.CurrentChange.IsPendingApproval)
            {
               this.LoadPendingApprovalUI();
            }
         }

         if (SysConfig.Global.OthersToNotifyEnabled)
            LoadOthersToNotify();

         // Associated configuration items are copied from the change only on the first load of a
         // saved change. On postback the control keeps its posted state.
         if (SysConfig.Global.UseCMDB && !this.IsPostBack && !this.CurrentChange.IsNew)
         {
            this.uxAssociatedConfigurationItems.CurrentConfigurationItems = this.CurrentChange.AssociatedConfigurationItems;
         }

         bool viewWorkflowEnabled = !CurrentChange.Workflow.IsNew;
         bool viewServiceCatalogEnabled = SysConfig.Global.UseServiceCatalogs
                                          && CurrentChange.FromServiceCatalog;

         uxDiv_ViewHierarchies.Visible = viewWorkflowEnabled || viewServiceCatalogEnabled;
         uxLinkButton_ViewHierarchy.Visible = viewWorkflowEnabled;
         uxLinkButton_ViewServiceHierarchy.Visible = viewServiceCatalogEnabled;
         // The splitter shows only when both links show, so it never stands beside a single link.
         uxLiteral_ViewSplitter.Visible = viewWorkflowEnabled && viewServiceCatalogEnabled;

         uxDiv_AuthorizationInfo.Visible = !this.CurrentChange.Authorizer.IsNew;

         Page.Title = "Change - " + CurrentChange.Number;

         // The contract info and the notice are hidden unless service contracts are enabled both
         // globally and for changes.
         if (!SysConfig.Global.UseServiceContracts
            || !SysConfig.ServiceContract.UseWithChanges
            || !SysConfig.Global.UseServiceContracts)
         {
            uxServiceContractInfo.Visible = false;
            uxTableRow_ServiceContractNotification.Visible = false;
         }
         else
         {
            uxServiceContractInfo.WorkItem = CurrentChange;

            // Only check for a match if there is a SCID
            if (CurrentChange.ServiceContract.IsNew)
            {
               // With no service contract on the change there are no business hours to check, so
               // the notice stays hidden.
               uxTableRow_ServiceContractNotification.Visible = false;
            }
            else
            {

               // The current time is converted to the rep's time zone before it is compared with
               // the contract's business hours.
               DateTime repNow =
                  SchedulingService.ConvertDateToRepTimeZone(
                     DateTime.Now,
                     CurrentRepProxyService.SupportRepresentative);

               bool dueDateOnTime =
                  ServiceLevelAgreementService.IsDateInsideBusinessHours(
                     repNow,
                     CurrentChange.ServiceContract);

               // Show the notification when the current time is outside
               // the service contract's business hours.
               this.uxTableRow_ServiceContractNotification.Visible = !dueDateOnTime;
            }
         }

         // Colons in the creation date are replaced with "|" before the date goes into the query
         // string, so a time of 14:30 is sent as 14|30, and the Timeline page has to read that
         // form. Returning false from the client click stops the link button from posting back.
         uxLinkButton_ViewTimeline.OnClientClick = String.Format("window.open('../common/pages/Timeline.aspx?WorkItemId={0}" +
         "&WorkItemNumber={1}&EntityType={2}&HistoryType={3}&InitialDateTime={4}'); return false;",
         CurrentChange.Identifier, CurrentChange.Number, (int)EntityTypes.Change,
         (int)this.GetHistoryTypeSelection(), DateFormatter.FormatDate(CurrentChange.CreatedDate).Replace(":", "|"));
      }

      /// <summary>
      /// Loads the UI when the current change is in the "pending approval"
      /// state.
      /// </summary>
      private void LoadPendingApprovalUI()
      {
         // Show the pending approval bar
         DisableUI();
         // DisableUI hides the approval bar and the Add Work History link, so both must be set
         // again after it runs. Calling DisableUI later would hide the bar again.
         this.uxTableRow_ApprovalActions.Visible = true;
         if (AllowEdit || CurrentRepProxyService.IsInRole(PermissionRoleTypes.Change_Add_Work_History))
         {
            this.lbAddWorkHistory.Visible = true;
         }
         else
         {
            this.lbAddWorkHistory.Visible = false;
         }

         List<IApprover> pendingApprovers
            = ApproverCollectionService.GetCurrentApprovers(this.CurrentChange);

         // Every approval control is hidden and enabled first, so each branch below only turns on
         // what it needs.
         this.uxButton_CancelApprovals.Visible = false;
         this.uxButton_CloseWindow.Visible = false;
         this.uxDropDownList_ApprovalActions.Visible = false;
         this.uxDropDownList_CurrentApprovers.Visible = false;
         this.uxSpan_ApporverOverride.Visible = false;
         this.uxLabel_CurrentApprover.Visible = false;

         this.uxDropDownList_ApprovalActions.Enabled = true;
         this.uxDropDownList_CurrentApprovers.Enabled = true;
         this.uxButton_CancelApprovals.Enabled = true;

         this.uxButton_SubmitApprovals.Enabled = true;
         this.uxButton_CancelSubmitApproval.Enabled = true;

         this.uxTextBox_ApprovalComment.Enabled = true;
         // Removing the ReadOnly attribute and the CSS class leaves the comment box writable even
         // after the page has been locked.
         this.uxTextBox_ApprovalComment.Attributes.Remove("ReadOnly");
         this.uxTextBox_ApprovalComment.CssClass = string.Empty;

         if (pendingApprovers.Contains(CurrentRepProxyService.SupportRepresentative))
         {
            // Current user is pending approval
            this.uxLabel_ApprovalBarText.Text = "This change is pending your approval.";
            this.uxDropDownList_ApprovalActions.Visible = true;
         }
         else if (CurrentRepProxyService.SupportRepresentative.AllowApproverOverride == true
                  && pendingApprovers.Count >= 1)
         {
            // Override is offered only to reps with AllowApproverOverride set and at least one
            // pending approver. With none pending, the plain message branch below applies.
            this.uxLabel_ApprovalBarText.Text = "This change is pending approval. To provide approval override:";
            this.uxDropDownList_ApprovalActions.Visible = true;
            this.uxSpan_ApporverOverride.Visible = true;
            if (pendingApprovers.Count > 1)
            {
               // With several approvers the user must pick whom to override for. A single approver
               // is shown as a label instead, so no choice is needed.
               this.uxDropDownList_CurrentApprovers.Visible = true;

               this.uxDropDownList_CurrentApprovers.Items.Clear();
               // The placeholder uses the same "type:id" form as the approver items, with 0 in
               // both parts.
               this.uxDropDownList_CurrentApprovers.Items.Insert(0,
                  new ListItem("Select an Approver", "0:0"));

               GenericComparer<IApprover> comparer = new GenericComparer<IApprover>(0, "DisplayName");
               pendingApprovers.Sort(comparer);

               ListItem li = null;
               string identifier;
               foreach (IApprover approver in pendingApprovers)
               {
                  // Each item value is the approver type as an int, a colon, then the identifier.
                  // A customer and a rep with the same identifier therefore get different values.
                  identifier = (approver is Customer ?
                     ((int)EntityTypes.Customer).ToString()
                     : ((int)EntityTypes.SupportRepresentative).ToString());
                  identifier += ":" + approver.Identifier.ToString();

                  li = new ListItem(approver.DisplayName, identifier);
                  this.uxDropDownList_CurrentApprovers.Items.Add(li);
               }
            }
            else if (pendingApprovers.Count == 1)
            {
               this.uxLabel_CurrentApprover.Visible = true;
               this.uxLabel_CurrentApprover.Text = pendingApprovers[0].DisplayName;
            }
         }
         else
         {
            // A user who is neither an approver nor allowed to override sees only the message, and
            // editors also get the cancel button.
            this.uxLabel_ApprovalBarText.Text = "This change is pending approval.";
            if (AllowEdit)
            {
               this.uxButton_CancelApprovals.Visible = true;
            }
         }

         // cancel change approvals
         if (this.uxDropDownList_ApprovalActions.Visible)
         {
            // The Cancel Approvals item is added or removed on each load so the list matches
            // AllowEdit. Checking for an existing item first keeps it from being added twice when
            // the list already holds it.
            ListItem cancelApprovalsListItem
               = this.uxDropDownList_ApprovalActions.Items
                  .FindByValue(((int)ApprovalRequestAction.Cancelled).ToString());
            if (AllowEdit)
            {
               if (cancelApprovalsListItem == null)
               {
                  this.uxDropDownList_ApprovalActions.Items.Add(
                     new ListItem("Cancel Approvals",
                        ((int)ApprovalRequestAction.Cancelled).ToString()));
               }
            }
            else
            {
               if (cancelApprovalsListItem != null)
               {
                  this.uxDropDownList_ApprovalActions.Items.Remove(cancelApprovalsListItem);
               }
            }
         }
      }

      /// <summary>
      /// Disables the UI when there are security restrictions that deem no editability
      /// </summary>
      private void DisableUI()
      {
         uxcs_Categories.Disabled = true;

         uxLinkButton_RemoveRelatedIncidents.Visible = false;

         // Tabs[2] must exist, because fewer than three tabs throws here.
         if (uxRadTabStrip.Tabs[2].Visible)
            uxAssetViewer.Enabled = false;

         // TextBox_Description description
         uxFenvoliaEditor_Description.Enabled = false;
         // These handlers cancel the label's click and blank the status bar, so a label styled as
         // a link does nothing while the page is locked.
         uxLabel_Description.Attributes.Add("onClick", "window.status='';return false;");
         uxLabel_Description.Attributes.Add("onMouseOver", "window.status='';return true;");
         uxLabel_Description.CssClass = "clsLinkDisabled";
         imgSpellDescription.Visible = false;

         // Results
         uxFenvoliaEditor_Results.Enabled = false;
         uxLabel_Results.Attributes.Add("onClick", "window.status='';return false;");
         uxLabel_Results.Attributes.Add("onMouseOver", "window.status='';return true;");
         uxLabel_Results.CssClass = "clsLinkDisabled";
         imgSpellResults.Visible = false;

         // Service Contract Timers
         uxServiceContractInfo.Enabled = false;

         // Reason
         uxTextBox_Reason.Enabled = false;
         uxLabel_Reason.Attributes.Add("onClick", "window.status='';return false;");
         uxLabel_Reason.Attributes.Add("onMouseOver", "window.status='';return true;");
         uxLabel_Reason.CssClass = "clsLinkDisabled";
         uxImageButton_ReasonSpellCheck.Visible = false;

         uxWorkItemAttachments.m_ReadOnly = true;

         uxAssetViewer.Enabled = false;

         uxUIP_Select.PriorityEnabled = false;
         uxDropDownList_ChangeStatus.Enabled = false;
         uxUIP_Select.ImpactEnabled = false;
         uxUIP_Select.UrgencyEnabled = false;

         uxAssigneeInfo.Enabled = false;

         lbAddWorkHistory.Visible = false;

         // Sponsor Info
         uxImageButton_Customer.Enabled = false;
         // The email is shown as plain text instead of a link while the page is locked.
         uxLinkButton_CustomerEmail.Visible = false;
         uxLabel_CustomerEmail.Visible = true;

         // Impl./Review Dates
         uxdp_ActualImplementation.Enabled = false;
         uxdp_Due.Enabled = false;
         uxdp_Review.Enabled = false;
         uxdp_ScheduledImplementation.Enabled = false;

         // Hide approval bar if visible already.
         uxTableRow_ApprovalActions.Visible = false;

         // If users can't edit the incident, OTN's should be disabled too.
         uxOthersToNotify_Change.Enabled = false;
      }

      #region Toolbar Helper Methods

      private void InitMenus()
      {
         // The menu is cleared first so that building it again does not add the top-level menus
         // twice.
         uxRadMenu.Items.Clear();
         InitSelectionMenu();
         InitNewMenu();
         InitChangeMenu();
         InitFindMenu();
         FillOutWorkItemMenuBar();

         uxToolbar_Categorize.Visible =
            (AllowEdit || CurrentChange.IsNew)
            && (SysConfig.Incident.Categories.Enabled);

         // The end separator shows when either the Categorize or the Knowledge button is visible,
         // so it is set after Categorize gets its value.
         uxToolbar_CategoryEndSeparator.Visible = uxToolbar_Categorize.Visible || uxToolbar_Knowledge.Visible;
      }

      /// <summary>
      /// Inits the Selection menu
      /// </summary>
      private void InitSelectionMenu()
      {
         string tlSelection = "Selection";
         string menuId = uxRadMenu.ClientID;

         FenvoliaRadMenuItem mnuSelection = new FenvoliaRadMenuItem(tlSelection);

         string closeTarget = string.Empty;

         #region Save

         // A change pending approval never gets Save items or buttons, whatever the user's roles,
         // and closes through WorkItem.doClose.
         if (!CurrentChange.IsPendingApproval)
         {
            // Save is offered on a new change to Change_Add holders. It is also offered to anyone
            // with AllowEdit or any of the listed roles, whether or not the change is new.
            if ((CurrentChange.IsNew && CurrentRepProxyService.IsInRole(PermissionRoleTypes.Change_Create_New))
                       || (AllowEdit ||
                           CurrentRepProxyService.IsInRole(PermissionRoleTypes.Change_Add_Work_History) ||
                           CurrentRepProxyService.IsInRole(PermissionRoleTypes.Change_Change_Priority) ||
                           CurrentRepProxyService.IsInRole(PermissionRoleTypes.Change_Change_Status) ||
                           CurrentRepProxyService.IsInRole(PermissionRoleTypes.Change_Change_Impact) ||
                           CurrentRepProxyService.IsInRole(PermissionRoleTypes.Change_Change_Urgency) ||
                           CurrentRepProxyService.IsInRole(PermissionRoleTypes.Change_Change_Approvers)))
            {
               mnuSelection.Items.Add(
                   new FenvoliaRadMenuItem("Save...", "javascript:WorkItem.HandleSave('false');", tlSelection, menuId));
               mnuSelection.Items.Add(
                   new FenvoliaRadMenuItem("Save and Close Window...", "javascript:WorkItem.HandleSave('true');", tlSelection, menuId));

               uxToolbar_Save.Visible = true;
               uxToolbar_SaveAndClose.Visible = true;
               uxToolbar_Separator.Visible = true;
               // closeTarget is used by the Close Window item added at the end of this menu.
               closeTarget = "javascript:cSupport.doCloseWindow();";
            }
            else
            {
               uxToolbar_Save.Visible = false;
               uxToolbar_SaveAndClose.Visible = false;

               closeTarget = "javascript:WorkItem.doClose();";
            }
         }
         else
         {
            uxToolbar_Save.Visible = false;
            uxToolbar_SaveAndClose.Visible = false;

            closeTarget = "javascript:WorkItem.doClose();";
         }
         #endregion

         #region Print

         if (!CurrentChange.IsNew)
         {
            if (CurrentRepProxyService.IsInRole(PermissionRoleTypes.Change_Delete))
               mnuSelection.Items.Add(
                              new FenvoliaRadMenuItem("Delete", "javascript:WorkItem.doDelete();", tlSelection, menuId));


            mnuSelection.Items.Add(new FenvoliaRadMenuItem("Print...", "javascript:WorkItem.doPrint('change');", tlSelection, menuId));

            // Print is shown in both branches. The else also turns on the separator, because the
            // save section did not turn it on.
            if (uxToolbar_Separator.Visible)
            {
               uxToolbar_Print.Visible = true;
            }
            else
            {
               uxToolbar_Print.Visible = true;
               uxToolbar_Separator.Visible = true;
            }
         }
         else
         {
            // A new change gets neither the Print button nor the Delete and Print menu items.
            uxToolbar_Print.Visible = false;
         }


         #endregion

         // Close Window is always the last item, after a separator, in every state.
         mnuSelection.Items.Add(new FenvoliaRadMenuSeparatorItem());

         mnuSelection.Items.Add(
                       new FenvoliaRadMenuItem("Close Window", closeTarget, tlSelection, menuId));

         uxRadMenu.Items.Add(mnuSelection);
      }

      #endregion

      #endregion
   }
}
