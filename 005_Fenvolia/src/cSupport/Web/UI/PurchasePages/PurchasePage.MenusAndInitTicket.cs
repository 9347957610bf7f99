/*
 * Builds the purchase page's "New" and "Purchase" drop-down menus and sets the visibility of the
 * matching toolbar buttons and "associate work item" links. Each choice depends on the current
 * purchase's state (unsaved, pending approval, closed), the representative's roles and the global
 * configuration switches. It also prepares the page for either a brand-new purchase (number,
 * status, author, audit history, fields copied from a source work item) or an existing one (field
 * loading plus a view-permission check). InitNewMenu reads PreviousStatus, which InitNewTicket
 * sets for a new purchase. FillOutWorkItemMenuBar only reads link visibility set by the two menu
 * builders, so it is meaningful only after both have run.
 */
using System;
using System.Web.UI.WebControls;
using Telerik.Web.UI;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Entities.Collections;
using System.Collections;
using Fenvolia.cSupport.Data;
using Fenvolia.Framework.UI.WebControls;
using Fenvolia.Util;
using mivaTix.Framework.Web;
using Config = Fenvolia.cSupport.Data.Proxy.Config;

namespace Fenvolia.cSupport.Web.UI.PurchasePages
{
    public partial class PurchasePage : LicensedPageBase
    {
        /// <summary>
        /// Adds the "New" root item to uxRadMenu, with one child per kind of work item the user may
        /// create from this purchase. Each child is gated by its own role, by not being pending
        /// approval, by a non-closed PreviousStatus and, for problems and changes, by a
        /// configuration switch. Correspondence is always added, so the root never ends up empty.
        /// </summary>
        private void InitNewMenu()
        {
            // Nothing in this method makes this link visible again; the incident branch below can
            // hide it as well.
            if (CurrentPurchase.IsNew || CurrentPurchase.Status.Type == PurchaseStatusTypes.Closed)
            {
                uxLinkButton_RemoveAssociatedWorkItems.Visible = false;
            }

            string valNew = "New";
            // The menu's client ID and the root value are passed to every child item built below.
            string radMenu = uxRadMenu.ClientID;

            FenvoliaRadMenuItem radItemNew = new FenvoliaRadMenuItem(valNew);

            // This and the later gates test PreviousStatus, while the check above tests the
            // purchase's current Status.
            if (CurrentRepProxyService.IsInRole(PermissionRoleTypes.Purchasing_Author_Requests) && !CurrentPurchase.IsPendingApproval &&
                PreviousStatus.Type != PurchaseStatusTypes.Closed)
            {
                // Opens a blank purchase page in a new browser window rather than one tied to this
                // purchase.
                radItemNew.Items.Add(new FenvoliaRadMenuItem("Purchase Request...", String.Format("javascript:window.open('{0}');",
                                                ResolveClientUrl("~/Purchase/default.aspx")), valNew, radMenu));
                uxToolbar_NewPurchase.Visible = true;
            }
            else
            {
                uxToolbar_NewPurchase.Visible = false;
            }

            // Unlike the other "New" children, the incident item also requires AllowEdit; when
            // this fails, the remove-work-items link is hidden too.
            if (PreviousStatus.Type != PurchaseStatusTypes.Closed && AllowEdit && CurrentRepProxyService.IsInRole(PermissionRoleTypes.Incident_Create_New) && !CurrentPurchase.IsPendingApproval)
            {
                // Incident
                string assocIncidentClickEvent = string.Format(
                    "javascript:cSupport.openWindow('../Incident/Default.aspx?PurchaseID={0}&PurchaseNumber={1}', '795', '558', null, false, false, true, false, false, false, true); return false;",
                    CurrentPurchase.Identifier.ToString(), CurrentPurchase.Number);

                // The same script string drives both the menu item and the link button; its
                // trailing "return false;" keeps the link from posting back.
                FenvoliaRadMenuItem radItem_NewAssociatedIncident = new FenvoliaRadMenuItem("Associated Incident...", assocIncidentClickEvent, valNew, radMenu);
                // For an unsaved purchase the item is still listed but disabled, and the
                // standalone link is hidden.
                if (CurrentPurchase.IsNew)
                {
                    radItem_NewAssociatedIncident.Enabled = false;
                    uxLinkButton_AssociateNewIncident.Visible = false;
                }
                else
                {
                    radItem_NewAssociatedIncident.Enabled = true;
                    uxLinkButton_AssociateNewIncident.Visible = true;
                    uxLinkButton_AssociateNewIncident.OnClientClick = assocIncidentClickEvent;
                }
                radItemNew.Items.Add(radItem_NewAssociatedIncident);
            }
            else
            {
                uxLinkButton_RemoveAssociatedWorkItems.Visible = false;
            }

            if (PreviousStatus.Type != PurchaseStatusTypes.Closed && CurrentRepProxyService.IsInRole(PermissionRoleTypes.Problem_Create_New) && !CurrentPurchase.IsPendingApproval && Config.SysConfig.Global.UseProblemManagement)
            {
                // Problem
                string disableOptions = "try{$find(radMenu).findItemByValue('newAssociatedProblem').hide();$find(radMenu).findItemByValue('associateProblem').hide();}catch(e){}";

                // After opening the problem page, disableOptions hides the menu items valued
                // newAssociatedProblem and associateProblem. The try/catch swallows the script
                // error if either is absent. The script names radMenu literally; the C# local's
                // value is not inserted into it.
                string assocProblemClickEvent = string.Format(
                     "javascript:window.open('../Problem/Default.aspx?PurchaseID={0}&PurchaseNumber={1}');{2}",
                     CurrentPurchase.Identifier.ToString(), CurrentPurchase.Number, disableOptions);

                FenvoliaRadMenuItem radItem_NewAssociatedProblem = new FenvoliaRadMenuItem("Associated Problem...", assocProblemClickEvent, valNew, radMenu);
                // This value is what findItemByValue('newAssociatedProblem') in disableOptions
                // looks up, so the two strings must stay identical.
                radItem_NewAssociatedProblem.Value = "newAssociatedProblem";
                radItem_NewAssociatedProblem.Enabled = !CurrentPurchase.IsNew;
                radItemNew.Items.Add(radItem_NewAssociatedProblem);
            }

            if (CurrentRepProxyService.IsInRole(PermissionRoleTypes.Change_Create_New) && !CurrentPurchase.IsPendingApproval && Config.SysConfig.Global.UseChangeManagement && PreviousStatus.Type != PurchaseStatusTypes.Closed)
            {
                FenvoliaRadMenuItem radItem_NewAssociatedChange = new FenvoliaRadMenuItem("Associated Change...",
                    string.Format("javascript:window.open('{0}?PurchaseID={1}');",
                    ResolveClientUrl(string.Format("~/Change/default.aspx")), CurrentPurchase.Identifier.ToString()),
                    valNew, radMenu);

                // Listed but disabled until the purchase has been saved, matching the problem and
                // asset items.
                radItem_NewAssociatedChange.Enabled = !CurrentPurchase.IsNew;
                radItemNew.Items.Add(radItem_NewAssociatedChange);
            }

            if (CurrentRepProxyService.IsInRole(PermissionRoleTypes.Asset_Create_New) && PreviousStatus.Type != PurchaseStatusTypes.Closed && !CurrentPurchase.IsPendingApproval)
            {
                // Asset
                FenvoliaRadMenuItem radItem_NewAsset = new FenvoliaRadMenuItem("Asset...", string.Format("javascript:cSupport.openWindow('../Asset/dialogs/SelectAssetType.aspx?Action=NewAsset&purchaseId={0}&purchaseNumber={1}', '660', '350', null, false, false, false, false, false, false, false);", CurrentPurchase.Identifier, CurrentPurchase.Number), valNew, radMenu);
                radItem_NewAsset.Enabled = !CurrentPurchase.IsNew;
                radItemNew.Items.Add(radItem_NewAsset);
            }

            // Added without any role or status check; only its enabled state and the toolbar
            // button depend on whether the purchase is saved.
            FenvoliaRadMenuItem radItem_NewCorrespondence = new FenvoliaRadMenuItem("Correspondence...", "javascript:WorkItem.sendEmail('Purchase', null)", valNew, radMenu);

            if (CurrentPurchase.IsNew)
            {
                radItem_NewCorrespondence.Enabled = false;
                uxToolbar_NewCorrespondence.Visible = false;
            }
            else
            {
                radItem_NewCorrespondence.Enabled = true;
                uxToolbar_NewCorrespondence.Visible = true;
            }
            radItemNew.Items.Add(radItem_NewCorrespondence);

            // Always added, unlike the Purchase root, which is added only when it has children.
            uxRadMenu.Items.Add(radItemNew);
        }

        /// <summary>
        /// Has two jobs. For an editable, non-closed purchase it sets visibility and client scripts
        /// for the associate-new and associate-existing links of incidents, problems and changes.
        /// It then fills the "Purchase" menu with asset, work-history, template and approval items,
        /// attaching it only when at least one was added.
        /// </summary>
        private void InitPurchaseMenu()
        {
            string valPurchase = "Purchase";
            string radMenu = uxRadMenu.ClientID;

            FenvoliaRadMenuItem radItemPurchase = new FenvoliaRadMenuItem(valPurchase);

            bool hasSeperator = false;

            // When not editable or closed, the associate links are left exactly as earlier code or
            // the markup set them.
            if (AllowEdit && (CurrentPurchase.Status.Type != PurchaseStatusTypes.Closed))
            {
                if (CurrentPurchase.IsPendingApproval)
                {
                    uxLinkButton_AssociateNewIncident.Visible = false;
                    uxLinkButton_AssociateExistingIncident.Visible = false;
                }
                else
                {
                    if (!CurrentPurchase.IsNew && CurrentRepProxyService.IsInRole(PermissionRoleTypes.Incident_Create_New))
                    {
                        uxLinkButton_AssociateNewIncident.Visible = true;
                    }
                    else
                    {
                        uxLinkButton_AssociateNewIncident.Visible = false;
                    }
                    uxLinkButton_AssociateExistingIncident.Visible = true;
                    // addWorkItems receives the hidden field that collects associated incident IDs
                    // plus the purchase and incident entity types as integers. The same field is
                    // written by LoadFieldValuesFromSourceIncident.
                    uxLinkButton_AssociateExistingIncident.OnClientClick = String.Format("javascript:WorkItem.addWorkItems('{0}', {1}, {2}); return false;", uxHiddenField_AssociatedIncidentIds.ClientID, (int)EntityTypes.Purchase, (int)EntityTypes.Incident);
                }

                // Only the "associate new" link needs the create role. The "associate existing"
                // link shows whenever problem management is on and no approval is pending.
                if (!Config.SysConfig.Global.UseProblemManagement || CurrentPurchase.IsPendingApproval)
                {
                    uxLinkButton_AssociateNewProblem.Visible = false;
                    uxLinkButton_AssociateExistingProblem.Visible = false;
                }
                else
                {
                    if (!CurrentPurchase.IsNew && CurrentRepProxyService.IsInRole(PermissionRoleTypes.Problem_Create_New))
                    {
                        uxLinkButton_AssociateNewProblem.Visible = true;
                        uxLinkButton_AssociateNewProblem.OnClientClick = String.Format("javascript:window.open('../Problem/Default.aspx?PurchaseID={0}&PurchaseNumber={1}'); return false;", CurrentPurchase.Identifier.ToString(), CurrentPurchase.Number);
                    }
                    else
                    {
                        uxLinkButton_AssociateNewProblem.Visible = false;
                    }
                    uxLinkButton_AssociateExistingProblem.Visible = true;
                    uxLinkButton_AssociateExistingProblem.OnClientClick = String.Format("javascript:WorkItem.addWorkItems('{0}', {1}, {2}); return false;", uxHiddenField_AssociatedProblemIds.ClientID, (int)EntityTypes.Purchase, (int)EntityTypes.Problem);
                }

                // Same pattern as problems, gated by the change-management switch and the
                // change-create role.
                if (!Config.SysConfig.Global.UseChangeManagement || CurrentPurchase.IsPendingApproval)
                {
                    uxLinkButton_AssociateNewChange.Visible = false;
                    uxLinkButton_AssociateExistingChange.Visible = false;
                }
                else
                {
                    if (!CurrentPurchase.IsNew && CurrentRepProxyService.IsInRole(PermissionRoleTypes.Change_Create_New))
                    {
                        uxLinkButton_AssociateNewChange.Visible = true;
                        uxLinkButton_AssociateNewChange.OnClientClick = String.Format("javascript:window.open('../Change/Default.aspx?PurchaseID={0}&PurchaseNumber={1}'); return false;", CurrentPurchase.Identifier.ToString(), CurrentPurchase.Number);
                    }
                    else
                    {
                        uxLinkButton_AssociateNewChange.Visible = false;
                    }
                    uxLinkButton_AssociateExistingChange.Visible = true;
                    uxLinkButton_AssociateExistingChange.OnClientClick = String.Format("javascript:WorkItem.addWorkItems('{0}', {1}, {2}); return false;", uxHiddenField_AssociatedChangeIds.ClientID, (int)EntityTypes.Purchase, (int)EntityTypes.Change);
                }
            }

            // Asset selection needs the asset module enabled, edit rights and no pending approval.
            if (!CurrentPurchase.IsPendingApproval && AllowEdit && Config.SysConfig.Asset.Enabled)
            {
                radItemPurchase.Items.Add(new FenvoliaRadMenuItem("Select Asset...", "javascript:AssetViewer.selectAsset()", valPurchase, radMenu));
                uxToolbar_SelectAsset.Visible = true;
            }
            else
            {
                uxToolbar_SelectAsset.Visible = false;
            }

            // Because of the OR, an unsaved purchase gets the work-history item even when
            // AllowEdit is false.
            if (CurrentPurchase.IsNew || AllowEdit)
            {
                radItemPurchase.Items.Add(new FenvoliaRadMenuItem("Add to Work History...", "javascript:WorkItem.addEntryToWorkHistory('purchase')", valPurchase, radMenu));
                uxToolbar_AddWorkHistory.Visible = true;
            }
            else
            {
                uxToolbar_AddWorkHistory.Visible = false;
            }

            if (CurrentPurchase.IsNew || AllowEdit)
            {
                if (!CurrentPurchase.IsPendingApproval && CurrentRepProxyService.IsInRole(PermissionRoleTypes.Purchasing_Author_Use_Templates))
                {
                    FenvoliaRadMenuItem radIemTemplate = new FenvoliaRadMenuItem("Use Purchase Request Template...", "javascript:useTemplate();", valPurchase, radMenu);
                    radItemPurchase.Items.Add(radIemTemplate);
                    uxToolbar_UseTemplate.Visible = true;

                    // Only requests get these items. Each posts back with the given control name
                    // as the event target, for server-side handlers to clear the matching party.
                    if (CurrentPurchase.IsRequest)
                    {
                        radItemPurchase.Items.Add(new FenvoliaRadMenuItem("Remove Recipient", "javascript:__doPostBack('uxButton_RemoveRecipient','')", valPurchase, radMenu));
                        radItemPurchase.Items.Add(new FenvoliaRadMenuItem("Remove Requested By", "javascript:__doPostBack('uxButton_RemoveRequestedBy','')", valPurchase, radMenu));
                        radItemPurchase.Items.Add(new FenvoliaRadMenuItem("Remove Bill To", "javascript:__doPostBack('uxButton_RemoveBillTo','')", valPurchase, radMenu));
                    }
                }
                else
                {
                    uxToolbar_UseTemplate.Visible = false;
                }
            }
            else
            {
                uxToolbar_UseTemplate.Visible = false;
            }

            // The approval switch read here sits under the Incident configuration section. The
            // item is offered only when ApprovalState is Null or CancelApproval, i.e. no approval
            // is in progress.
            if (!CurrentPurchase.IsPendingApproval && AllowEdit && !CurrentPurchase.IsNew && Config.SysConfig.Incident.Approvals.Enabled)
            {
                if (CurrentPurchase.ApprovalState == ApprovalRequestAction.Null || (CurrentPurchase.ApprovalState == ApprovalRequestAction.CancelApproval))
                {
                    radItemPurchase.Items.Add(new FenvoliaRadMenuSeparatorItem());
                    hasSeperator = true;

                    radItemPurchase.Items.Add(new FenvoliaRadMenuItem("Initiate Approvals...", "javascript:WorkItem.initiateApproval()", valPurchase, radMenu));
                }
            }

            // Ad hoc approval has the same gates plus at least one ad hoc cycle from the service,
            // queried on every call. hasSeperator stops a second separator: if "Initiate
            // Approvals..." already added one, both items share it.
            if (!CurrentPurchase.IsPendingApproval && AllowEdit && !CurrentPurchase.IsNew && Config.SysConfig.Incident.Approvals.Enabled && ApprovalCycleCollectionService.GetAdHocCycles(new ApprovalCycleLoadSpan(false)).Count > 0)
            {
                if (!hasSeperator)
                {
                    radItemPurchase.Items.Add(new FenvoliaRadMenuSeparatorItem());
                }

                radItemPurchase.Items.Add(new FenvoliaRadMenuItem("Initiate Ad Hoc Approval...", "javascript:WorkItem.initiateAdHocApproval()", valPurchase, radMenu));
            }

            // An empty Purchase root is not added, so users without any applicable item see no
            // "Purchase" menu at all.
            if (radItemPurchase.Items.Count > 0)
            {
                uxRadMenu.Items.Add(radItemPurchase);
            }
        }

        private void InitFindMenu()
        {
        }

        /// <summary>
        /// Derives the label and bracket placeholders around the associate links from the
        /// visibility already set on those links. Each work-item group shows its open/close
        /// placeholders when either link is visible, and its separator only when both are. Example:
        /// new incident hidden, existing incident visible, so the incident brackets show and the
        /// incident separator does not.
        /// </summary>
        private void FillOutWorkItemMenuBar()
        {
            uxLabel_AssociateWorkItems.Visible = (uxLinkButton_AssociateExistingIncident.Visible ||
                                                 uxLinkButton_AssociateExistingProblem.Visible ||
                                                 uxLinkButton_AssociateExistingChange.Visible ||
                                                 uxLinkButton_AssociateNewIncident.Visible ||
                                                 uxLinkButton_AssociateNewProblem.Visible ||
                                                 uxLinkButton_AssociateNewChange.Visible);
            uxPlaceHolder_IncidentOpen.Visible = uxPlaceHolder_IncidentClose.Visible = uxLinkButton_AssociateNewIncident.Visible || uxLinkButton_AssociateExistingIncident.Visible;
            uxPlaceHolder_IncidentSeparator.Visible = uxLinkButton_AssociateNewIncident.Visible && uxLinkButton_AssociateExistingIncident.Visible;
            uxPlaceHolder_ProblemOpen.Visible = uxPlaceHolder_ProblemClose.Visible = uxLinkButton_AssociateNewProblem.Visible || uxLinkButton_AssociateExistingProblem.Visible;
            uxPlaceHolder_ProblemSeparator.Visible = uxLinkButton_AssociateNewProblem.Visible && uxLinkButton_AssociateExistingProblem.Visible;
            uxPlaceHolder_ChangeOpen.Visible = uxPlaceHolder_ChangeClose.Visible = uxLinkButton_AssociateNewChange.Visible || uxLinkButton_AssociateExistingChange.Visible;
            uxPlaceHolder_ChangeSeparator.Visible = uxLinkButton_AssociateNewChange.Visible && uxLinkButton_AssociateExistingChange.Visible;
        }

        private void LoadCustomFields()
        {
            customFields.ClearCustomFields();
            // && binds tighter than ||, so fields are read-only when the purchase is saved and not
            // editable, or pending approval, or closed. Example: an unsaved purchase with
            // AllowEdit false is editable unless pending or closed.
            customFields.IsReadOnly = !CurrentPurchase.IsNew && (!AllowEdit) || CurrentPurchase.IsPendingApproval || CurrentPurchase.Status.Type == PurchaseStatusTypes.Closed;
            customFields.AddCustomFields(CustomCollectionType.PURCHASES);

            ArrayList collectionIds = new ArrayList();

            // Get all CustomFieldCollection IDs associated with the Cost Center
            if (!CurrentPurchase.CostCenter.IsNew)
            {
                CostCenter costcenter = CurrentPurchase.CostCenter;

                // Only a positive collection identifier is added, so a cost center without a field
                // collection contributes no extra fields.
                if (costcenter.CustomFieldCollectionIdentifier > 0)
                {
                    collectionIds.Add(costcenter.CustomFieldCollectionIdentifier);
                }
            }

            // Add the relevant CustomField tables to the CustomFieldList
            if (collectionIds.Count > 0)
            {
                // Walks the list in reverse; with at most one entry from the cost center, the
                // order has no effect here.
                for (int i = collectionIds.Count - 1; i >= 0; i--)
                {
                    customFields.AddCustomFields((int)collectionIds[i]);
                }
            }

            // Display the custom field values
            customFields.LoadCustomFields(CurrentPurchase.Number, CustomCollectionType.PURCHASES, CurrentPurchase.Identifier);
        }

        private void InitNewTicket()
        {
            // Creating purchases requires the author-requests role; the same role gates the
            // "Purchase Request..." item in InitNewMenu.
            if (!CurrentRepProxyService.IsInRole(PermissionRoleTypes.Purchasing_Author_Requests))
            {
                DenyPermission();
            }

            // The alternate number is only displayed in the read-only label; it is not assigned to
            // CurrentPurchase here.
            if (customNumberConfig.Enable && customNumberConfig.AutoGenerate)
            {
                uxLabelAlternateNumberReadOnly.Text = PurchaseCustomNumberConfigService.GetPurchaseCustomNumber();
            }
            
            // The number is kept on the entity, in a hidden field that is posted back with the
            // form, and in the visible label.
            CurrentPurchase.Number = UniqueNumberGenerator.GetUniqueNumber();
            uxHiddenField_Number.Value = CurrentPurchase.Number;
            uxLabel_PurchaseNumber.Text = CurrentPurchase.Number;

            // For a new purchase the "previous" status is the configured default, and its
            // identifier is posted back through the hidden field.
            PreviousStatus = Config.SysConfig.Purchasing.DefaultStatus;
            uxHiddenField_PreviousStatusId.Value = PreviousStatus.Identifier.ToString();

            CurrentPurchase.CreatedDate = DateTime.Now;
            uxDateInfo.DateOpened = CurrentPurchase.CreatedDate;
            // The date round-trips as text formatted by DateTime.ToString under the current
            // culture.
            uxHiddenField_CreatedDate.Value = CurrentPurchase.CreatedDate.ToString();

            uxLinkButton_RemoveAssociatedWorkItems.Visible = false;
            // Builds a fresh SupportRepresentative from the current rep's identifier, which also
            // becomes the default assignee below.
            CurrentPurchase.Author = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
            uxHiddenField_AuthorId.Value = CurrentPurchase.Author.Identifier.ToString();

            uxAssigneeInfo.Assignee = CurrentPurchase.Author;
            // E-mail links stay off while the purchase is unsaved.
            uxAssigneeInfo.EmailLinksEnabled = !CurrentPurchase.IsNew;

            uxAssigneeInfo.ShowGroup = false;
            uxAssigneeInfo.IsForPurchase = true;

            // Add the audit history
            if (SourceIncident.IsNew && SourceChange.IsNew && SourceProblem.IsNew && SourceAsset.IsNew)
            {
                // New purchase creation history
                PurchaseAuditHistory auditHistory = new PurchaseAuditHistory();
                // Reached only when no source work item is set. The else-if chain tests incident,
                // problem, change and asset in that order, so if several are set only the first
                // gets a history entry and copied fields.
                PopulateCommonHistoryProperties(auditHistory, DateTime.Now, HISTORY_PURCHASE_CREATED);
                auditHistory.PurchaseNumber = CurrentPurchase.Number;

                PurchaseAuditHistoryService.Save(auditHistory);
            }
            else if (!SourceIncident.IsNew)
            {
                // Purchase created from incident history
                PurchaseAuditHistory auditHistory = new PurchaseAuditHistory();
                // The history text embeds a link to the source incident via the format constant;
                // the field copy runs after the history is saved.
                PopulateCommonHistoryProperties(auditHistory, DateTime.Now, string.Format(HISTORY_PURCHASE_CREATED_FROM_INCIDENT, IncidentService.GetIncidentLink(SourceIncident)));
                auditHistory.PurchaseNumber = CurrentPurchase.Number;

                PurchaseAuditHistoryService.Save(auditHistory);

                LoadFieldValuesFromSourceIncident();
            }
            else if (!SourceProblem.IsNew)
            {
                // Purchase created from problem history
                PurchaseAuditHistory auditHistory = new PurchaseAuditHistory();
                PopulateCommonHistoryProperties(auditHistory, DateTime.Now, string.Format(HISTORY_PURCHASE_CREATED_FROM_PROBLEM, ProblemService.GetProblemLink(SourceProblem)));
                auditHistory.PurchaseNumber = CurrentPurchase.Number;

                PurchaseAuditHistoryService.Save(auditHistory);

                LoadFieldValuesFromSourceProblem();
            }
            else if (!SourceChange.IsNew)
            {
                // Purchase created from change history
                PurchaseAuditHistory auditHistory = new PurchaseAuditHistory();
                PopulateCommonHistoryProperties(auditHistory, DateTime.Now, string.Format(HISTORY_PURCHASE_CREATED_FROM_CHANGE, ChangeService.GetChangeLink(SourceChange)));
                auditHistory.PurchaseNumber = CurrentPurchase.Number;

                PurchaseAuditHistoryService.Save(auditHistory);

                LoadFieldValuesFromSourceChange();
            }
            else if (!SourceAsset.IsNew)
            {
                // Purchase created from asset history
                PurchaseAuditHistory auditHistory = new PurchaseAuditHistory();
                // The asset branch copies no fields. For inventory-type assets it opens the Assets
                // tab, using the page view's index for both the tab strip and the multipage, which
                // assumes tabs and page views line up.
                PopulateCommonHistoryProperties(auditHistory, DateTime.Now, string.Format(HISTORY_PURCHASE_CREATED_FROM_ASSET, AssetService.GetAssetLink(SourceAsset)));
                auditHistory.PurchaseNumber = CurrentPurchase.Number;

                PurchaseAuditHistoryService.Save(auditHistory);

                if (SourceAsset.Type.IsInventoryType)
                {
                    uxRadTabStrip.SelectedIndex = uxRadMultiPage.PageViews.IndexOf(uxPageView_Assets);
                    uxRadMultiPage.SelectedIndex = uxRadMultiPage.PageViews.IndexOf(uxPageView_Assets);
                }
            }

            // Runs for every branch, after any source fields have been copied.
            FillImportantPeople();
        }

        /// <summary>
        /// Links a new purchase to the incident it was created from. It records the source ID, adds
        /// the incident to the associated list and seeds the comments from the incident's issue
        /// description.
        /// </summary>
        private void LoadFieldValuesFromSourceIncident()
        {
            // Load the source incident
            uxHiddenField_SourceIncidentId.Value = SourceIncident.Identifier.ToString();

            // The ID is parsed back from the hidden field just written, and a new Incident is
            // built from it for the SourceIncident reference.
            CurrentPurchase.SourceIncident = new Incident(int.Parse(uxHiddenField_SourceIncidentId.Value));

            // Add to associated incidents
            CurrentPurchase.AssociatedIncidents.Add(SourceIncident);

            // Overwrites the associated-incident ID field with this single ID; addWorkItems uses
            // the same field through the client ID set in InitPurchaseMenu.
            uxHiddenField_AssociatedIncidentIds.Value = SourceIncident.Identifier.ToString();
            // Rebinding after the add makes the source incident appear in the associated work
            // items grid immediately.
            uxGridView_AssociatedWorkItems.DataBind();
            
            CurrentPurchase.Comments = SourceIncident.IssueDescription;
            uxFenvoliaEditor_Comments.Html = CurrentPurchase.Comments;
        }

        /// <summary>
        /// Same steps as for incidents, but copies both the problem's long and short descriptions
        /// into the comments and the short description box.
        /// </summary>
        private void LoadFieldValuesFromSourceProblem()
        {
            // Load the source problem
            uxHiddenField_SourceProblemId.Value = SourceProblem.Identifier.ToString();

            CurrentPurchase.SourceProblem = new Problem(int.Parse(uxHiddenField_SourceProblemId.Value));

            // Add to associated problems
            CurrentPurchase.AssociatedProblems.Add(SourceProblem);

            uxHiddenField_AssociatedProblemIds.Value = SourceProblem.Identifier.ToString();
            uxGridView_AssociatedWorkItems.DataBind();

            CurrentPurchase.Comments = SourceProblem.LongDescription;
            CurrentPurchase.ShortDescription = SourceProblem.ShortDescription;
            uxFenvoliaEditor_Comments.Html = CurrentPurchase.Comments;
            uxTextBox_ShortDescription.Text = CurrentPurchase.ShortDescription;
        }

        /// <summary>
        /// Same steps as for incidents; the comments come from the change's Description.
        /// </summary>
        private void LoadFieldValuesFromSourceChange()
        {
            // Load the source change
            uxHiddenField_SourceChangeId.Value = SourceChange.Identifier.ToString();

            CurrentPurchase.SourceChange = new Change(int.Parse(uxHiddenField_SourceChangeId.Value));

            // Add to associated changes
            CurrentPurchase.AssociatedChanges.Add(SourceChange);

            uxHiddenField_AssociatedChangeIds.Value = SourceChange.Identifier.ToString();
            uxGridView_AssociatedWorkItems.DataBind();

            CurrentPurchase.Comments = SourceChange.Description;
            uxFenvoliaEditor_Comments.Html = CurrentPurchase.Comments;
        }

        /// <summary>
        /// Field values are loaded before the permission check, so DenyPermission sees a fully
        /// loaded purchase.
        /// </summary>
        private void InitExistingTicket()
        {
            LoadFieldValues();

            // With precedence, this reads (order and no order-view right) or (request and no
            // request-view right). Example: a user who may view orders but not requests is denied
            // on a request.
            if (!CurrentPurchase.IsRequest && !m_ViewPurchaseOrders || CurrentPurchase.IsRequest && !m_ViewPurchaseRequests)
            {
                DenyPermission();
            }
        }
    }
}
