/*
 * Builds the "New" and "Change" drop-down menus on the change details page and sets the visibility
 * and client scripts of the matching toolbar buttons and link buttons. Each menu entry is a
 * FenvoliaRadMenuItem that carries a javascript: action, the parent menu text and uxRadMenu's
 * client id. Whether an entry appears, and whether it is enabled, depends on role checks through
 * CurrentRepProxyService, flags in SysConfig, and the state of CurrentChange: new, pending
 * approval, or its status and previous status. Both builders append to uxRadMenu.Items, so the
 * order in which they are called sets the order of the top-level menus. Both read the visibility
 * of tabs 2 and 3 in uxRadTabStrip, so those tabs must already be set when the builders run.
 */
#region using

using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using Fenvolia.Framework.UI.WebControls;
using Telerik.Web.UI;
using mivaTix.Framework.Web;
using Fenvolia.cSupport.Data.Proxy.Config;

#endregion

#pragma warning disable 1591 // missing XML comment

namespace Fenvolia.cSupport.Web.UI.ChangePages
{
    /// <summary>
    /// Change: Details page
    /// </summary>
    public partial class ChangePage
    {
        /// <summary>
        /// Builds the "New" menu. The correspondence entry is added in every case, so this menu
        /// always has at least one child and is always appended to uxRadMenu. The other entries
        /// depend on roles and on the state of the change.
        /// </summary>
        private void InitNewMenu()
        {
            string menuText = "New";
            string menuClientId = uxRadMenu.ClientID;

            FenvoliaRadMenuItem newChangeMenu = new FenvoliaRadMenuItem( menuText );
            FenvoliaRadMenuItem newRelatedChangeMenu;

            // new change
            if ( CurrentRepProxyService.IsInRole( PermissionRoleTypes.Change_Create_New ) )
            {
                // The plain "Change..." entry opens a blank change page. "Related Change..." opens
                // the same page with ParentID set to the current change's identifier. That entry
                // is still listed for new or pending-approval changes, but it is disabled.
                newChangeMenu.Items.Add( new FenvoliaRadMenuItem( "Change...", string.Format( "javascript:window.open('{0}');", ResolveClientUrl( "~/Change/default.aspx" ) ), menuText, menuClientId ) );
                newRelatedChangeMenu = new FenvoliaRadMenuItem( "Related Change...", string.Format( "javascript:window.open('{0}?ParentID={1}');", ResolveClientUrl( string.Format( "~/Change/default.aspx" ) ), CurrentChange.Identifier.ToString() ), menuText, menuClientId );
                newRelatedChangeMenu.Enabled = !CurrentChange.IsNew && !CurrentChange.IsPendingApproval;
                newChangeMenu.Items.Add( newRelatedChangeMenu );
                // The toolbar shortcut and its separator are made visible only in the branch that
                // has the create role.
                uxToolbar_NewChange.Visible = true;
                uxToolbar_Separator.Visible = true;
            }
            else
            {
                uxToolbar_NewChange.Visible = false;
            }

            // new incident
            // should we show the associated incidents options
            if ( PreviousStatus.Type != ChangeStatusTypes.Closed && AllowEdit && CurrentRepProxyService.IsInRole( PermissionRoleTypes.Incident_Create_New ) && !CurrentChange.IsPendingApproval )
            {
                // Reached only when the previous status is not Closed, editing is allowed, the rep
                // may create incidents and no approval is pending. The script opens the incident
                // page with ChangeID and ChangeNumber in the query string, then sets
                // uxHiddenField_OpenRelatedIncidentsExist to 'true' in the browser.
                string newIncidentClientClick = string.Format( "javascript:window.open('../Incident/Default.aspx?ChangeID={0}&ChangeNumber={1}');" +
                                                               "$get('uxHiddenField_OpenRelatedIncidentsExist').value = 'true';",
                                                               CurrentChange.Identifier.ToString(), CurrentChange.Number );
                FenvoliaRadMenuItem createAssociatedIncidentMenu = new FenvoliaRadMenuItem( "Associated Incident...", newIncidentClientClick, menuText, menuClientId );

                // An unsaved change keeps the menu entry but disables it and hides the inline
                // link. Otherwise the link button reuses the same script as the menu entry.
                if ( CurrentChange.IsNew )
                {
                    createAssociatedIncidentMenu.Enabled = false;
                    uxLinkButton_AssociateNewIncident.Visible = false;
                }
                else
                {                    
                    createAssociatedIncidentMenu.Enabled = true;
                    uxLinkButton_AssociateNewIncident.Visible = true;
                    uxLinkButton_AssociateNewIncident.OnClientClick = newIncidentClientClick;
                }

                newChangeMenu.Items.Add( createAssociatedIncidentMenu );
            }
            else
            {
                // When the incident gate fails, this branch changes only the
                // remove-related-incidents link.
                uxLinkButton_RemoveRelatedIncidents.Visible = false;
            }

            // new purchase
            if ( SysConfig.Global.UsePurchasing && AllowEdit && CurrentChange.Status.Type != ChangeStatusTypes.Closed)
            {
                // A new purchase needs a saved change and the purchasing author role. The script
                // ends with "return false" so that clicking the link button does not also post the
                // page back.
                if ( !CurrentChange.IsNew && CurrentRepProxyService.IsInRole( PermissionRoleTypes.Purchasing_Author_Requests ))
                {
                    uxLinkButton_AssociateNewPurchase.Visible = true;
                    uxLinkButton_AssociateNewPurchase.OnClientClick = string.Format( "javascript:window.open('../Purchase/Default.aspx?ChangeID={0}&ChangeNumber={1}');return false;",
                                                                                   CurrentChange.Identifier.ToString(), CurrentChange.Number);
                }
                else
                {
                    uxLinkButton_AssociateNewPurchase.Visible = false;
                }

                uxLinkButton_AssociateExistingPurchase.Visible = true;
                // The existing-purchase link is shown whenever purchasing is on, editing is
                // allowed and the change is not closed, even for a new change. The EntityTypes
                // values format as their enum names, so the script receives them as bare words
                // rather than quoted strings.
                uxLinkButton_AssociateExistingPurchase.OnClientClick = string.Format( "javascript:WorkItem.addWorkItems('{0}', {1}, {2}); return false;", uxHiddenField_AssociatedPurchaseIds.ClientID, EntityTypes.Change, EntityTypes.Purchase );
            }
            else
            {
                uxLinkButton_AssociateNewPurchase.Visible = false;
                uxLinkButton_AssociateExistingPurchase.Visible = false;
            }

            // associated problems and newissue problems
            if ( PreviousStatus.Type != ChangeStatusTypes.Closed &&
                 CurrentRepProxyService.IsInRole( PermissionRoleTypes.Problem_Create_New ) && !CurrentChange.IsPendingApproval && SysConfig.Global.UseProblemManagement )
            {
                // Looks up the client-side menu items whose values are 'newAssociatedProblem' and
                // 'associateProblem' and hides them. The values are set on this method's problem
                // item and on the one in InitChangeMenu. The try/catch keeps the click working
                // when one of the items is not on the page.
                string hideAssociateProblemMenuItemClientClick = "try{$find(radMenu).findItemByValue('newAssociatedProblem').hide();$find(radMenu).findItemByValue('associateProblem').hide();}catch(e){}";
                // After opening the problem page, the handler runs the hide script and then flags
                // uxHiddenField_OpenRelatedProblemsExist as 'true'. Once a problem is being
                // created from this change, both problem-association entries disappear in the
                // browser.
                string newProblemClickClickHandler = string.Format( "javascript:window.open('../Problem/Default.aspx?ChangeID={0}&ChangeNumber={1}');{2}$get('uxHiddenField_OpenRelatedProblemsExist').value = 'true';",
                                                             CurrentChange.Identifier.ToString(), CurrentChange.Number, hideAssociateProblemMenuItemClientClick );
                FenvoliaRadMenuItem newProblemMenuItem = new FenvoliaRadMenuItem( "Associated Problem...", newProblemClickClickHandler, menuText, menuClientId );
                newProblemMenuItem.Value = "newAssociatedProblem";
                // The value set here is the one the hide script searches for. The entry is enabled
                // only for a saved change.
                newProblemMenuItem.Enabled = !CurrentChange.IsNew;

                // A change can offer a new associated problem only while it has none. With one or
                // more associated problems the item is built and then dropped.
                if ( CurrentChange.AssociatedProblems.Count == 0 )
                {
                    newChangeMenu.Items.Add( newProblemMenuItem );
                }
            }

            // associated purchases
            if ( !CurrentChange.IsNew && SysConfig.Global.UsePurchasing && CurrentRepProxyService.IsInRole( PermissionRoleTypes.Purchasing_Author_Requests ) && !CurrentChange.IsPendingApproval && CurrentChange.Status.Type != ChangeStatusTypes.Closed )
            {
                // The change identifier is formatted into the script unquoted, as a number. The
                // entry requires a saved change that is open, not pending approval, and a rep with
                // the purchasing author role.
                var purchaseMenu = new FenvoliaRadMenuItem( "Associated Purchase Request...", string.Format( "javascript:WorkItem.openPurchaseRequest('{0}', {1})", "Change", CurrentChange.Identifier ), menuText, menuClientId );
                newChangeMenu.Items.Add( purchaseMenu );
            }

            // new asset
            if ( uxRadTabStrip.Tabs[2].Visible && CurrentRepProxyService.IsInRole( PermissionRoleTypes.Asset_Create_New ) )
            {
                // The visibility of tab 2 serves as the gate for asset features. The dialog opens
                // at 660 by 350, and the trailing flags are passed to cSupport.openWindow exactly
                // as written.
                newChangeMenu.Items.Add( new FenvoliaRadMenuItem( "Asset...", "javascript:cSupport.openWindow('../Asset/dialogs/SelectAssetType.aspx?Action=NewAsset', '660', '350', null, false, false, true, false, false, false, false);", menuText, menuClientId ) );
            }

            // new scan
            if ( uxRadTabStrip.Tabs[3].Visible && CurrentRepProxyService.IsInRole( PermissionRoleTypes.Asset_Scan ) && !CurrentChange.IsPendingApproval )
            {
                // Tab 3's visibility gates scans, together with the scan role. A pending approval
                // also blocks the entry and hides the toolbar button.
                newChangeMenu.Items.Add( new FenvoliaRadMenuItem( "Scan...", "javascript:AssetScanViewer.openNewScan()", menuText, menuClientId ) );
                uxToolbar_NewAssetScan.Visible = true;
            }
            else
            {
                uxToolbar_NewAssetScan.Visible = false;
            }

            // new correspondence
            FenvoliaRadMenuItem correspondence = new FenvoliaRadMenuItem( "Correspondence...", "javascript:WorkItem.sendEmail('Change', null)", menuText, menuClientId );

            // Correspondence is always listed, but for a new change it is disabled and its toolbar
            // button is hidden.
            if ( CurrentChange.IsNew )
            {
                correspondence.Enabled = false;
                uxToolbar_NewCorrespondence.Visible = false;
            }
            else
            {
                correspondence.Enabled = true;
                uxToolbar_NewCorrespondence.Visible = true;
            }

            newChangeMenu.Items.Add( correspondence );

            // new menu
            uxRadMenu.Items.Add( newChangeMenu );
        }
        
        /// <summary>
        /// Builds the "Change" menu. The first block runs when editing is allowed and the change is
        /// not closed; it adds association entries and the hierarchy entries. Categorize, routing,
        /// asset, work history, template, approval, override and schedule entries follow, each with
        /// its own gate. The menu is attached only if at least one item was added.
        /// </summary>
        private void InitChangeMenu()
        {
            string menuText = "Change";
            string menuClientId = uxRadMenu.ClientID;

            FenvoliaRadMenuItem changeMenu = new FenvoliaRadMenuItem( menuText );

            // These flags keep their defaults (false, and 0 for the parent id) unless the edit
            // block runs and the change already has a workflow. The later schedule check reads
            // currentChangeHasParent and parentChangeId, so they must stay declared at method
            // scope.
            bool currentChangeIsChildOfCurrentWorflowTemplate = false;
            bool currentChangeIsTemplateCurrentChange = false;
            bool currentChangeHasParent = false;
            bool currentChangeHasChildren = false;
            var parentChangeId = 0;

            // associate related incident
            if ( AllowEdit && CurrentChange.Status.Type != ChangeStatusTypes.Closed )
            {
                FenvoliaRadMenuItem associatedIncidentItem = new FenvoliaRadMenuItem( "Associate Incident" );
                FenvoliaRadMenuItem associatedProblemItem = new FenvoliaRadMenuItem( "Associate Problem", string.Format( "javascript:WorkItem.addWorkItems('{0}', {1}, {2}, false)", 
                                                                                                               uxHiddenField_RelatedProblemId.ClientID, 
                                                                                                               EntityTypes.Change, 
                                                                                                               EntityTypes.Problem ), 
                                                                                                               menuText, menuClientId );
                // This value is what the client-side hide script built in InitNewMenu looks for.
                associatedProblemItem.Value = "associateProblem";

                FenvoliaRadMenuItem disassociatedProblemItem = new FenvoliaRadMenuItem( "Disassociate Problem", "javascript:associateProblem(false)", menuText, menuClientId );

                FenvoliaRadMenuItem associatedPurchaseItem = new FenvoliaRadMenuItem( "Associate Purchase", string.Format( "javascript:WorkItem.addWorkItems('{0}', {1}, {2})", 
                    uxHiddenField_AssociatedPurchaseIds.ClientID, EntityTypes.Change, EntityTypes.Purchase ), menuText, menuClientId );

                // active
                associatedIncidentItem.Items.Add( GetAddIncidentRelationshipSubMenu( IncidentStatusTypes.Active, menuText, menuClientId ) );
                // completed
                associatedIncidentItem.Items.Add( GetAddIncidentRelationshipSubMenu( IncidentStatusTypes.Closed, menuText, menuClientId ) );
                // all
                associatedIncidentItem.Items.Add( GetAddIncidentRelationshipSubMenu( menuText, menuClientId ) );

                // disable if new or pending approval
                if ( CurrentChange.IsNew || CurrentChange.IsPendingApproval )
                {
                    associatedIncidentItem.Enabled = false;
                    associatedProblemItem.Enabled = false;
                    associatedPurchaseItem.Enabled = false;
                    disassociatedProblemItem.Enabled = false;
                }
                else
                {
                    associatedIncidentItem.Enabled = true;
                    associatedProblemItem.Enabled = true;
                    disassociatedProblemItem.Enabled = true;
                    associatedPurchaseItem.Enabled = true;
                }


                // opens the Available Incidents Dialog
                if ( CurrentChange.IsPendingApproval )
                {
                    // The existing-incident link depends only on pending approval. A new change
                    // still shows it.
                    uxLinkButton_AssociateExistingIncident.Visible = false;
                }
                else
                {
                    uxLinkButton_AssociateExistingIncident.Visible = true;
                    uxLinkButton_AssociateExistingIncident.OnClientClick = string.Format( "javascript:WorkItem.addWorkItems('{0}', {1}, {2}); return false;", uxHiddenField_RelatedIncidentIds.ClientID, EntityTypes.Change, EntityTypes.Incident );
                }
                

                // disassociate/associate a problem depending on if there are already problems
                if ( SysConfig.Global.UseProblemManagement )
                {
                    // Only one of the two problem entries is offered. With any associated problem
                    // the menu shows "Disassociate Problem"; with none it shows "Associate
                    // Problem".
                    if ( CurrentChange.AssociatedProblems.Count > 0 )
                    {
                        changeMenu.Items.Add( disassociatedProblemItem );
                    }
                    else
                    {
                        changeMenu.Items.Add( associatedProblemItem );
                    }
                }


                if ( SysConfig.Global.UsePurchasing )
                {
                    changeMenu.Items.Add( associatedPurchaseItem );
                }

                // associate service contract
                if (SysConfig.Global.UseServiceContracts && SysConfig.ServiceContract.UseWithChanges)
                {
                    // Needs both the global service contract switch and the per-change setting.
                    // The same branch enables the service contract info control.
                    changeMenu.Items.Add( new FenvoliaRadMenuItem("Select Service Contract...",
                                                             string.Format(
                                                                 "javascript:WorkItem.selectNewServiceContract({0})",
                                                                 EntityTypes.Change), menuText,
                                                             menuClientId));
                    uxServiceContractInfo.Enabled = true;
                }

                changeMenu.Items.Add( associatedIncidentItem );

                // hierarchy
                #region Hierarchy Menu

                FenvoliaRadMenuItem addToHierarchy = new FenvoliaRadMenuItem( "Add to Hierarchy" );
                // active
                addToHierarchy.Items.Add( GetAddToHierarchySubMenu( ChangeStatusTypes.Open, menuText, menuClientId ) );
                // completed
                addToHierarchy.Items.Add( GetAddToHierarchySubMenu( ChangeStatusTypes.Completed, menuText, menuClientId ) );
                // The submenus are Open, Completed and, through the overload without a status, the
                // unfiltered list.
                addToHierarchy.Items.Add( GetAddToHierarchySubMenu( menuText, menuClientId ) );

                // disable if new or pending approval
                if ( CurrentChange.IsNew || CurrentChange.IsPendingApproval )
                {
                    addToHierarchy.Enabled = false;
                }
                else
                {
                    addToHierarchy.Enabled = true;
                }

                changeMenu.Items.Add( addToHierarchy );

                if ( !CurrentChange.Workflow.IsNew )
                {
                    // The first entry of the workflow hierarchy is treated as its root. For
                    // example, with root ChangeId 10 and TemplateId 5, and current change 12:
                    // child-of-template is true, template-current is false, has-parent is true and
                    // parentChangeId is 10. Note that parentChangeId is always the root's
                    // ChangeId.
                    WorkflowItem hierarchyChange = CurrentChange.Workflow.WorkflowHierarchy.Items[0];
                    currentChangeIsChildOfCurrentWorflowTemplate = (hierarchyChange.ChangeId != CurrentChange.Identifier && hierarchyChange.TemplateId != 0);
                    currentChangeIsTemplateCurrentChange = (hierarchyChange.ChangeId == CurrentChange.Identifier && hierarchyChange.TemplateId != 0);
                    currentChangeHasParent = !(hierarchyChange.ChangeId == CurrentChange.Identifier);
                    parentChangeId = hierarchyChange.ChangeId;
                    // When the current change is the template root, it is taken to have children.
                    // Otherwise its own node is located in the hierarchy and its ChildItems are
                    // counted.
                    currentChangeHasChildren = currentChangeIsTemplateCurrentChange ? currentChangeIsTemplateCurrentChange : CurrentChange.Workflow.WorkflowHierarchy.FindItem( ChangeWorkflowService.FindItemForChange( CurrentChange.Workflow.WorkflowHierarchy.Items, CurrentChange.Identifier ) ).ChildItems.Count > 0;

                    // Changes under a template root never get the remove entry. For a change
                    // outside a template, the entry appears when it has a parent or children. The
                    // submenu then offers: parent and children, all three scopes; parent only,
                    // "self"; children only, "self" and "children". For example, a non-template
                    // change 12 under root 10 with no children gets only "Current Change Only".
                    if (!currentChangeIsChildOfCurrentWorflowTemplate && ((currentChangeIsTemplateCurrentChange && currentChangeHasParent != false) || (!currentChangeIsTemplateCurrentChange && (currentChangeHasParent || currentChangeHasChildren))))
                    {
                        FenvoliaRadMenuItem removeFromHierarchyItem = new FenvoliaRadMenuItem( "Remove From Hierarchy" );

                        if ( currentChangeIsTemplateCurrentChange && currentChangeHasParent != false )
                        {
                            removeFromHierarchyItem.Items.Add( new FenvoliaRadMenuItem( "Current Change and Dependent Hierarchy", "javascript:removeFromHierarchy('parent')", menuText, menuClientId ) );
                        }
                        else if ( currentChangeHasParent && currentChangeHasChildren != false )
                        {
                            removeFromHierarchyItem.Items.Add( new FenvoliaRadMenuItem( "Current Change and Dependent Hierarchy", "javascript:removeFromHierarchy('parent')", menuText, menuClientId ) );
                            removeFromHierarchyItem.Items.Add( new FenvoliaRadMenuItem( "Dependent Hierarchy Below Current Change", "javascript:removeFromHierarchy('children')", menuText, menuClientId ) );
                            removeFromHierarchyItem.Items.Add( new FenvoliaRadMenuItem( "Current Change Only", "javascript:removeFromHierarchy('self')", menuText, menuClientId ) );
                        }
                        else if ( currentChangeHasParent )
                        {
                            removeFromHierarchyItem.Items.Add( new FenvoliaRadMenuItem( "Current Change Only", "javascript:removeFromHierarchy('self')", menuText, menuClientId ) );
                        }
                        else if ( currentChangeHasChildren )
                        {
                            removeFromHierarchyItem.Items.Add( new FenvoliaRadMenuItem( "Current Change Only", "javascript:removeFromHierarchy('self')", menuText, menuClientId ) );
                            removeFromHierarchyItem.Items.Add( new FenvoliaRadMenuItem( "Dependent Hierarchy Below Current Change", "javascript:removeFromHierarchy('children')", menuText, menuClientId ) );
                        }

                        if ( CurrentChange.IsNew )
                        {
                            removeFromHierarchyItem.Enabled = false;
                        }
                        else
                        {
                            removeFromHierarchyItem.Enabled = true;
                        }

                        changeMenu.Items.Add( removeFromHierarchyItem );
                    }
                }

                #endregion Hierarchy Menu
            }

            // categorize
            if ( AllowEdit || CurrentChange.IsNew )
            {
                // The categorize entry is gated by the incident category setting. Its leading
                // separator is skipped for closed changes. Clicking it opens the category tree and
                // switches to the Details tab.
                if ( SysConfig.Incident.Categories.Enabled )
                {
                    // separator
                    if ( CurrentChange.Status.Type != ChangeStatusTypes.Closed )
                    {
                        changeMenu.Items.Add( new FenvoliaRadMenuSeparatorItem() );
                    }

                    changeMenu.Items.Add( new FenvoliaRadMenuItem( "Categorize...", "javascript:CategorySelect.ShowTreeView(); $find(tabs).findTabByText('Details').select();", menuText, menuClientId ) );
                }
            }

            RoutingConfig routConfig = SysConfig.Incident.Routing;

            // route
            if ( !CurrentChange.IsPendingApproval && 
                ( CurrentChange.IsNew || ( CurrentRepProxyService.IsInRole( PermissionRoleTypes.Change_Route ) || 
                  CurrentRepProxyService.IsInRole( PermissionRoleTypes.Change_Route_By_Group_Only ) ) && 
                ( routConfig.GroupBased.Enabled || routConfig.LocationBased.Enabled || routConfig.NameBased.Enabled || routConfig.SkillsBased.Enabled ) ) )
            {
                // Because && binds tighter than ||, a new change gets these entries without
                // checking the routing modes. A saved change needs one of the two route roles and
                // at least one enabled routing mode. A pending approval blocks both cases. "Route
                // to Self", "Remove Assignment" and "Remove Customer" post back using the named
                // buttons as the event target.
                changeMenu.Items.Add( new FenvoliaRadMenuSeparatorItem() );
                changeMenu.Items.Add( new FenvoliaRadMenuItem( "Route...", string.Format( "javascript:ToggleRouteTreeView()" ), menuText, menuClientId ) );
                changeMenu.Items.Add( new FenvoliaRadMenuItem( "Route to Self", "javascript:__doPostBack('uxButton_RouteToSelf','')", menuText, menuClientId ) );
                changeMenu.Items.Add( new FenvoliaRadMenuItem( "Remove Assignment", "javascript:__doPostBack('uxButton_RemoveAssignment','')", menuText, menuClientId ) );
                changeMenu.Items.Add( new FenvoliaRadMenuItem( "Change Assignee's Group...", "javascript:WorkItem.changeGroup()", menuText, menuClientId ) );                
                changeMenu.Items.Add( new FenvoliaRadMenuItem( "Remove Customer", "javascript:__doPostBack('uxButton_RemoveCustomer','')", menuText, menuClientId ) );
                changeMenu.Items.Add( new FenvoliaRadMenuSeparatorItem() );

                uxToolbar_Route.Visible = true;
                // The toolbar click opens the route tree, selects the Details tab, and cancels
                // both bubbling and the default action.
                uxToolbar_Route.Attributes.Add( "onclick", string.Format( "javascript:ToggleRouteTreeView(); $find(tabs).findTabByText('Details').select(); event.cancelBubble = true; return false;" ) );

                uxToolbar_RouteToSelf.Visible = true;

                uxToolbar_RemoveAssignement.Visible = true;

                uxToolbar_RouteEndSeparator.Visible = true;

                //  attributes for the route links
                uxAssigneeInfo.LinkOnClientClick = "ToggleRouteTreeView(); event.cancelBubble = true; return false;";

                // need to disable the change assignee and remove assignment menu items if there is no assignee currently
                if ( CurrentChange.Assignee.IsNew )
                {
                    // The indices count back over the seven items just appended, so anything added
                    // between them would shift the targets. Example: 5 items before gives Count
                    // 12. Count-4 is index 8, "Remove Assignment"; Count-3 is index 9, "Change
                    // Assignee's Group"; Count-2 is index 10, "Remove Customer".
                    changeMenu.Items[changeMenu.Items.Count - 4].Enabled = false;
                    changeMenu.Items[changeMenu.Items.Count - 3].Enabled = false;
                    uxToolbar_RemoveAssignement.Visible = false;
                }


                if ( CurrentChange.Customer.IsNew )
                {
                    changeMenu.Items[changeMenu.Items.Count - 2].Enabled = false;
                }        
            }
            else
            {
                uxToolbar_Route.Visible = false;
                uxToolbar_RouteToSelf.Visible = false;
                uxToolbar_RemoveAssignement.Visible = false;
                uxToolbar_RouteEndSeparator.Visible = false;
            }

            // select an asset
            if ( AllowEdit && uxRadTabStrip.Tabs[2].Visible && !CurrentChange.IsPendingApproval )
            {
                // Selecting an asset needs edit rights, a visible tab 2 and no pending approval.
                changeMenu.Items.Add( new FenvoliaRadMenuItem( "Select Asset...", "javascript:AssetViewer.selectAsset()", menuText, menuClientId ) );
                uxToolbar_SelectAsset.Visible = true;
            }
            else
            {
                uxToolbar_SelectAsset.Visible = false;
            }

            // add entry to work history
            if ( CurrentChange.IsNew || AllowEdit || CurrentRepProxyService.IsInRole( PermissionRoleTypes.Change_Add_Work_History ) )
            {
                // The work history role alone is enough, even for a rep who cannot otherwise edit
                // the change.
                changeMenu.Items.Add( new FenvoliaRadMenuItem( "Add to Work History...", "javascript:WorkItem.addEntryToWorkHistory('change')", menuText, menuClientId ) );
                uxToolbar_AddWorkHistory.Visible = true;
            }
            else
            {
                uxToolbar_AddWorkHistory.Visible = false;
            }
         
            // use template
            if ( ( CurrentChange.IsNew || AllowEdit ) && !CurrentChange.IsPendingApproval)
            {
                #region template menu

                FenvoliaRadMenuItem useTemplateMenu = new FenvoliaRadMenuItem( "Use Change Template" );
                // Three named template types are offered. "All" calls useTemplate with no
                // argument.
                useTemplateMenu.Items.Add( new FenvoliaRadMenuItem( "Standard", string.Format( "javascript:useTemplate('{0}');", "Standard" ), menuText, menuClientId ) );
                useTemplateMenu.Items.Add( new FenvoliaRadMenuItem( "Normal", string.Format( "javascript:useTemplate('{0}');", "Normal" ), menuText, menuClientId ) );
                useTemplateMenu.Items.Add( new FenvoliaRadMenuItem( "Emergency", string.Format( "javascript:useTemplate('{0}');", "Emergency" ), menuText, menuClientId ) );
                useTemplateMenu.Items.Add( new FenvoliaRadMenuItem( "All", "javascript:useTemplate();", menuText, menuClientId ) );
                changeMenu.Items.Add( useTemplateMenu );

                uxToolbar_UseTemplate.Visible = true;

                #endregion template menu
            }
            else
            {
                uxToolbar_UseTemplate.Visible = false;
            }

            // use workflow template
            if ((CurrentChange.IsNew || AllowEdit) && CurrentRepProxyService.IsInRole( PermissionRoleTypes.Change_Use_Workflows ) && !CurrentChange.IsPendingApproval && CurrentChange.Workflow.IsNew)
            {
                // A hierarchy template can be applied only while the change has no workflow, as
                // shown by Workflow.IsNew.
                changeMenu.Items.Add( new FenvoliaRadMenuItem( "Use Hierarchy Template...", "javascript:useWorkflowTemplate()", menuText, menuClientId ) );

                uxToolbar_UseWorkflowTemplate.Visible = true;
            }
            else
            {
                uxToolbar_UseWorkflowTemplate.Visible = false;
            }

            // Lets the ordinary and ad hoc approval entries share a single leading separator.
            var hasAddedApprovalSeparator = false;

            // initiate approvals
            if ( AllowEdit && !CurrentChange.IsNew && SysConfig.Incident.Approvals.Enabled && !CurrentChange.IsPendingApproval && PreviousEffectiveSla.ChangeApprovalRequired )
            {
                // Offered only when the previous effective SLA requires change approval.
                changeMenu.Items.Add( new FenvoliaRadMenuSeparatorItem() );
                hasAddedApprovalSeparator = true;
                changeMenu.Items.Add( new FenvoliaRadMenuItem( "Initiate Approvals...", "javascript:WorkItem.initiateApproval()", menuText, menuClientId ) );
            }

            // initiate ad hoc approvals
            if ( AllowEdit && !CurrentChange.IsNew && SysConfig.Incident.Approvals.Enabled && !CurrentChange.IsPendingApproval && ApprovalCycleCollectionService.GetAdHocCycles( new ApprovalCycleLoadSpan( false ) ).Count > 0 )
            {
                // Each build of the menu queries the ad hoc approval cycles. The entry appears
                // only when at least one cycle exists.
                if ( !hasAddedApprovalSeparator )
                {
                    changeMenu.Items.Add( new FenvoliaRadMenuSeparatorItem() );
                }

                changeMenu.Items.Add( new FenvoliaRadMenuItem( "Initiate Ad Hoc Approval...", "javascript:WorkItem.initiateAdHocApproval()", menuText, menuClientId ) );
            }

            // override data
            if ( !CurrentChange.IsNew && CurrentRepProxyService.AllowDataOverride )
            {
                // A separator is added only when more than two items already exist. A menu holding
                // just two items gets "Override Data..." without one.
                if ( changeMenu.Items.Count > 2 )
                {
                    changeMenu.Items.Add( new FenvoliaRadMenuSeparatorItem() );
                }

                changeMenu.Items.Add( new FenvoliaRadMenuItem( "Override Data...", "javascript:overrideData()", menuText, menuClientId ) );
            }

            bool parentChangeIsNew = true;

            if ( currentChangeHasParent )
            {
                // Loads the change whose id was taken from the hierarchy root, only to read IsNew.
                // Without a parent the flag stays true, so the schedule rule treats a change with
                // no parent like one with an unsaved parent.
                Change parentChange = ChangeService.Get( parentChangeId, new ChangeLoadSpan( false ) );
                parentChangeIsNew = parentChange.IsNew;
            }
            
            // schedule change
            if ( (CurrentChange.IsNew
                 && parentChangeIsNew != false
                 && !CurrentChange.IsPendingApproval)
                 || (CurrentChange.Status.Type == ChangeStatusTypes.Scheduled && CurrentChange.GeneratedDate == DateTime.MinValue) )
            {
                // The schedule entry appears in two cases. First, for an unsaved change whose
                // parent is unsaved or absent and that is not pending approval. Second, for a
                // Scheduled change whose GeneratedDate is still DateTime.MinValue. The separator
                // follows the same more-than-two rule as data override.
                if (changeMenu.Items.Count > 2)
                {
                    changeMenu.Items.Add(new FenvoliaRadMenuSeparatorItem());
                }
                string clientClick = "javascript:ScheduleSetup.Open();";
                changeMenu.Items.Add(new FenvoliaRadMenuItem("Schedule Change...", clientClick, menuText, menuClientId));
                this.uxToolbar_Schedule.Visible = true;
                // The toolbar button runs the same script as the menu entry.
                this.uxToolbar_Schedule.Attributes["onclick"] = clientClick;
            }
            else
            {
                this.uxToolbar_Schedule.Visible = false;
            }

            // add menu if there are submenu items
            if ( changeMenu.Items.Count > 0 )
            {
                // An empty "Change" menu is never attached to uxRadMenu.
                uxRadMenu.Items.Add( changeMenu );
            }
        }

        /// <summary>
        /// The item text is the enum name and the value is its numeric value as text; for example,
        /// IncidentStatusTypes.Active gives "Active" and its integer. Both are passed to the
        /// four-argument overload.
        /// </summary>
        private FenvoliaRadMenuItem GetAddIncidentRelationshipSubMenu(IncidentStatusTypes statusType, string parentMenuText, string menuClientId )
        {
            return GetAddIncidentRelationshipSubMenu( statusType.ToString(), ( (int) statusType ).ToString(), parentMenuText, menuClientId );
        }

        private FenvoliaRadMenuItem GetAddIncidentRelationshipSubMenu( string parentMenuText, string menuClientId )
        {
            // The unfiltered submenu uses "All" as its text and "ALL" as its value instead of a
            // status number.
            return GetAddIncidentRelationshipSubMenu( "All", "ALL", parentMenuText, menuClientId );
        }
    }
}

#pragma warning restore 1591 // missing XML comment
