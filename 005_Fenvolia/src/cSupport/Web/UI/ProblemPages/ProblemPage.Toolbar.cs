/*
 * Builds the problem page's "Problem" and "Find" drop-down menus and sets which toolbar buttons
 * and association links are visible. Each choice depends on edit rights, whether the problem is
 * new or closed, the representative's roles and system configuration. Most menu items and links
 * run client-side JavaScript, usually writing selected ids into hidden fields, and some post back
 * to the route buttons below. FillOutWorkItemMenuBar reads the link visibility that
 * InitProblemMenu sets, so it must run after it. The related work items grid gets its changes,
 * purchases and incidents from a static sort method, and its rows are then decorated on DataBound.
 * The route and remove-assignment handlers update CurrentProblem and the hidden fields, then
 * rebuild the details and menus.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.Collections;
using Fenvolia.Framework.UI.WebControls;
using mivaTix.Framework.Web;

using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web;

#endregion

#region Namespaces

namespace Fenvolia.cSupport.Web.UI.ProblemPages
{
    public partial class ProblemPage : LicensedPageBase
    {
        /// <summary>
        /// Fills the "Problem" menu and the matching toolbar items, adding each block only when its
        /// conditions hold. The menu is attached to uxRadMenu only if at least one item was added.
        /// </summary>
        private void InitProblemMenu()
        {
            // menuGroup and the menu's client id are passed to every clickable item, so each item
            // knows which group and menu it belongs to.
            string menuGroup = "Problem";
            string issueClientIdentifier = uxRadMenu.ClientID;
            FenvoliaRadMenuItem problemMenu = new FenvoliaRadMenuItem("Problem");

            // Association of incidents is offered only to editors, and only while the problem is
            // not closed.
            if (AllowEdit && CurrentProblem.Status.Type != ProblemStatusTypes.Closed)
            {
                FenvoliaRadMenuItem associateIncidentMenu = new FenvoliaRadMenuItem("Associate Incident");

                // Produces three submenus, "Open Incidents", "Closed Incidents" and "All
                // Incidents". Each submenu has a category-filtered entry and an unfiltered entry.
                associateIncidentMenu.Items.Add(GetAddIncidentRelationshipSubMenu(IncidentStatusTypes.Open, menuGroup, issueClientIdentifier));
                associateIncidentMenu.Items.Add(GetAddIncidentRelationshipSubMenu(IncidentStatusTypes.Closed, menuGroup, issueClientIdentifier));
                associateIncidentMenu.Items.Add(GetAddIncidentRelationshipSubMenu(menuGroup, issueClientIdentifier));

                associateIncidentMenu.Enabled = true;
            
                uxLinkButton_AssociateExistingIncident.Visible = true;
                // The client-side picker writes the chosen incident ids into
                // uxHiddenField_RelatedIncidentIds. return false stops the link from posting back.
                uxLinkButton_AssociateExistingIncident.OnClientClick = string.Format("javascript:WorkItem.addWorkItems('{0}', {1}, {2}); return false;",
                    uxHiddenField_RelatedIncidentIds.ClientID, (int) EntityTypes.Incident, (int) EntityTypes.Incident);

                problemMenu.Items.Add(associateIncidentMenu);
            }

            //Force a save before allowing the user to create change
            if (SysConfig.Global.UseChangeManagement && AllowEdit && CurrentProblem.Status.Type != ProblemStatusTypes.Closed)
            {
                // A new change needs a saved problem because the opened window's URL carries the
                // problem's identifier and number. Without the Change_Create_New role, only the
                // "existing change" link stays visible.
                if (!CurrentProblem.IsNew && CurrentRepProxyService.IsInRole(PermissionRoleTypes.Change_Create_New))
                {
                    uxLinkButton_AssociateNewChange.Visible = true;
                    uxLinkButton_AssociateNewChange.OnClientClick = string.Format(@"javascript:window.open('../Change/Default.aspx?ProblemID={0}&ProblemNumber={1}'); return false;",
                        CurrentProblem.Identifier.ToString(), CurrentProblem.Number);
                }
                else
                {
                    uxLinkButton_AssociateNewChange.Visible = false;
                }

                uxLinkButton_AssociateExistingChange.Visible = true;
                // Selected change ids go into uxHiddenField_RelatedChangeIds, which is separate
                // from the incident ids field.
                uxLinkButton_AssociateExistingChange.OnClientClick = string.Format("javascript:WorkItem.addWorkItems('{0}', {1}, {2}); return false;",
                    uxHiddenField_RelatedChangeIds.ClientID, (int) EntityTypes.Incident, (int) EntityTypes.Change);

                // FillOutWorkItemMenuBar assigns this placeholder again from the two change links
                // alone. Whichever of the two runs last decides what is shown.
                uxPlaceHolder_ChangeSeparator.Visible = (uxLinkButton_AssociateNewChange.Visible
                    || uxLinkButton_AssociateNewIncident.Visible || uxLinkButton_AssociateExistingIncident.Visible);
            }
            else
            {
                uxLinkButton_AssociateNewChange.Visible = false;
                uxLinkButton_AssociateExistingChange.Visible = false;
                uxPlaceHolder_ChangeSeparator.Visible = false;
            }

            #region Associate Purchase

            //Force a save before allowing the user to create purchase
            if (SysConfig.Global.UsePurchasing && AllowEdit && CurrentProblem.Status.Type != ProblemStatusTypes.Closed)
            {
                // Mirrors the change block. A new purchase needs a saved problem and the
                // Purchasing_Author_Requests role, while linking an existing purchase needs only
                // purchasing enabled, edit rights and an open problem.
                if (!CurrentProblem.IsNew && CurrentRepProxyService.IsInRole(PermissionRoleTypes.Purchasing_Author_Requests))
                {
                    uxLinkButton_AssociateNewPurchase.Visible = true;
                    uxLinkButton_AssociateNewPurchase.OnClientClick = string.Format(@"javascript:window.open('../Purchase/Default.aspx?ProblemID={0}&ProblemNumber={1}'); return false;",
                        CurrentProblem.Identifier.ToString(), CurrentProblem.Number);
                }
                else
                {
                    uxLinkButton_AssociateNewPurchase.Visible = false;
                }

                uxLinkButton_AssociateExistingPurchase.Visible = true;
                uxLinkButton_AssociateExistingPurchase.OnClientClick = string.Format("javascript:WorkItem.addWorkItems('{0}', {1}, {2}); return false;",
                    uxHiddenField_AssociatedPurchaseIds.ClientID, (int)EntityTypes.Incident, (int)EntityTypes.Purchase);
            }
            else
            {
                uxLinkButton_AssociateNewPurchase.Visible = false;
                uxLinkButton_AssociateExistingPurchase.Visible = false;
            }

            #endregion
            
            // New problems can be categorized even without AllowEdit.
            if (AllowEdit || CurrentProblem.IsNew)
            {
                if (SysConfig.Incident.Categories.Enabled)
                {
                    // The leading separator is skipped for closed problems. In that case the
                    // associate-incident submenu above was not added, so there is nothing to
                    // separate.
                    if (CurrentProblem.Status.Type != ProblemStatusTypes.Closed)
                        problemMenu.Items.Add(new FenvoliaRadMenuSeparatorItem());

                    // Opens the category tree and switches to the Details tab, where the tree is
                    // shown.
                    problemMenu.Items.Add(new FenvoliaRadMenuItem("Categorize...", "javascript:CategorySelect.ShowTreeView(); $find(tabs).findTabByText('Details').select()", menuGroup, issueClientIdentifier));    
                }
            }

            // Routing modes are read from the incident routing configuration. At least one mode
            // must be enabled for an existing problem to get routing items.
            Fenvolia.cSupport.Data.Proxy.Config.RoutingConfig routingConfig = SysConfig.Incident.Routing;
            // New problems always get routing items. Existing ones need either routing role plus
            // an enabled routing mode.
            if (CurrentProblem.IsNew 
                || ((CurrentRepProxyService.IsInRole(PermissionRoleTypes.Problem_Route)
                  || CurrentRepProxyService.IsInRole(PermissionRoleTypes.Problem_Route_By_Group_Only))
                     && (routingConfig.GroupBased.Enabled || routingConfig.LocationBased.Enabled
                         || routingConfig.NameBased.Enabled || routingConfig.SkillsBased.Enabled)))
            {
                problemMenu.Items.Add(new FenvoliaRadMenuSeparatorItem());
                problemMenu.Items.Add(new FenvoliaRadMenuItem("Route...",
                    string.Format("javascript:ToggleRouteTreeView();$find(tabs).findTabByText('Details').select()"), menuGroup, issueClientIdentifier));
                // These items post back to the hidden route buttons, whose handlers are
                // uxButton_RouteToSelf_Click and uxButton_RemoveAssignment_Click below.
                problemMenu.Items.Add(new FenvoliaRadMenuItem("Route to Self",
                    "javascript:__doPostBack('uxButton_RouteToSelf','')", menuGroup, issueClientIdentifier));
                problemMenu.Items.Add(new FenvoliaRadMenuItem("Remove Assignment",
                    "javascript:__doPostBack('uxButton_RemoveAssignment','')", menuGroup, issueClientIdentifier));
                problemMenu.Items.Add(new FenvoliaRadMenuItem("Change Assignee's Group...", "javascript:WorkItem.changeGroup()", menuGroup, issueClientIdentifier));
                // This trailing separator is the item at Count - 1 that the index arithmetic below
                // depends on.
                problemMenu.Items.Add(new FenvoliaRadMenuSeparatorItem());

                uxToolbar_Route.Visible = true;
                // cancelBubble and return false keep the click from reaching parent elements and
                // from posting back.
                uxToolbar_Route.Attributes.Add("onclick",
                    string.Format("javascript:ToggleRouteTreeView(); $find(tabs).findTabByText('Details').select(); event.cancelBubble = true; return false;"));
                uxToolbar_RouteToSelf.Visible = true;
                uxToolbar_RemoveAssignement.Visible = true;
                uxToolbar_RouteEndSeparator.Visible = true;

                // Clicking the assignee link opens the route tree instead of following the link.
                uxAssigneeInfo.LinkOnClientClick = "ToggleRouteTreeView(); event.cancelBubble = true; return false;";

                // If the Problem currently has no assignee, disable Remove Assignment and Change Assignee's Group
                if (CurrentProblem.Assignee.IsNew)
                {
                    // These indexes count from the end, so they rely on the add order above. Count
                    // - 1 is the separator added last, Count - 2 is "Change Assignee's Group..." and
                    // Count - 3 is "Remove Assignment". Inserting an item after "Route to Self"
                    // shifts which items get disabled.
                    problemMenu.Items[problemMenu.Items.Count - 3].Enabled = false;
                    problemMenu.Items[problemMenu.Items.Count - 2].Enabled = false;

                    // With no assignee there is nothing to remove, so the toolbar button is
                    // hidden, while the menu items are only disabled.
                    uxToolbar_RemoveAssignement.Visible = false;
                }
            }
            else
            {
                uxToolbar_Route.Visible = false;
                uxToolbar_RouteToSelf.Visible = false;
                uxToolbar_RemoveAssignement.Visible = false;
                uxToolbar_RouteEndSeparator.Visible = false;
            }

            // Tabs[2] is taken by position, so reordering the tab strip changes which tab controls
            // asset selection.
            if (AllowEdit && uxRadTabStrip.Tabs[2].Visible)
            {
                problemMenu.Items.Add(new FenvoliaRadMenuItem("Select Asset...", "javascript:AssetViewer.selectAsset()", menuGroup, issueClientIdentifier));
                uxToolbar_SelectAsset.Visible = true;
            }
            else
            {
                uxToolbar_SelectAsset.Visible = false;
            }

            // Users who can't edit can still add work history if they hold
            // Problem_Add_Work_History.
            if (CurrentProblem.IsNew 
                || AllowEdit || CurrentRepProxyService.IsInRole(PermissionRoleTypes.Problem_Add_Work_History))
            {
                problemMenu.Items.Add(new FenvoliaRadMenuItem("Add to Work History...", "javascript:WorkItem.addEntryToWorkHistory('problem')", menuGroup, issueClientIdentifier));
                uxToolbar_AddWorkHistory.Visible = true;
            }
            else
                uxToolbar_AddWorkHistory.Visible = false;

            // Scans associated incidents for one that is Open or Active and stops at the first
            // match. Example: with [Closed, Active] the hidden field is first set to "false", then
            // to "true", and the loop breaks. With no associated incidents the hidden field is not
            // written at all.
            bool openIncidentsExist = false;
            foreach (Incident incident in CurrentProblem.AssociatedIncidents)
            {
                if ((incident.Status.Type == IncidentStatusTypes.Open)
                    || (incident.Status.Type == IncidentStatusTypes.Active))
                {
                    openIncidentsExist = true;
                    // Lower-casing gives "true" or "false", which client script can compare as a
                    // JavaScript boolean string.
                    uxHiddenField_OpenRelatedIncidentsExist.Value = bool.TrueString.ToLower();
                    break;
                }
                else
                {
                    uxHiddenField_OpenRelatedIncidentsExist.Value = bool.FalseString.ToLower();
                }
            }

            // Closing related incidents is offered only for a saved problem with a non-empty
            // workaround and at least one open or active incident.
            if (!CurrentProblem.IsNew && !string.IsNullOrEmpty(CurrentProblem.WorkAround))
                if (openIncidentsExist)
                    problemMenu.Items.Add(new FenvoliaRadMenuItem("Close Open Incidents...", "javascript:closeRelatedIncidents();", menuGroup, issueClientIdentifier));

            if (!CurrentProblem.IsNew && CurrentRepProxyService.AllowDataOverride)
            {
                // A separator is added only when more than two items already exist, so a nearly
                // empty menu does not start with a divider.
                if (problemMenu.Items.Count > 2) problemMenu.Items.Add(new FenvoliaRadMenuSeparatorItem());
                problemMenu.Items.Add(new FenvoliaRadMenuItem("Override Data...", "javascript:overrideData()", menuGroup, issueClientIdentifier));
            }

            if (problemMenu.Items.Count  > 0)
                uxRadMenu.Items.Add(problemMenu);
        }

        /// <summary>
        /// Uses the enum name as the label and its integer value, as a string, as the status filter
        /// passed to the client.
        /// </summary>
        private FenvoliaRadMenuItem GetAddIncidentRelationshipSubMenu(IncidentStatusTypes statusType, string parentMenuText, string menuClientId)
        {
            return GetAddIncidentRelationshipSubMenu(statusType.ToString(), ((int)statusType).ToString(), parentMenuText, menuClientId);
        }

        private FenvoliaRadMenuItem GetAddIncidentRelationshipSubMenu(string parentMenuText, string menuClientId)
        {
            // "ALL" is the sentinel that the four-argument overload checks to turn off status
            // filtering.
            return GetAddIncidentRelationshipSubMenu("All", "ALL", parentMenuText, menuClientId);
        }

        /// <summary>
        /// Builds one "&lt;name&gt; Incidents" submenu with a category-filtered item and an
        /// unfiltered "All..." item. The unfiltered item's script is the same whatever the status.
        /// </summary>
        private FenvoliaRadMenuItem GetAddIncidentRelationshipSubMenu(string displayName, string status, string parentMenuText, string menuClientId)
        {
            // For "ALL", the category item passes false and status 0. For a specific status it
            // passes true and that status's number. In both cases it includes the current
            // problem's category identifier.
            bool isAllStatus = (status == "ALL");
            FenvoliaRadMenuItem statusSubMenu = new FenvoliaRadMenuItem(displayName + " Incidents");
            FenvoliaRadMenuItem categorySpecificMenu = new FenvoliaRadMenuItem("For Category...",
                string.Format("javascript:WorkItem.addWorkItems('{0}', {1}, {2}, true, {3}, false, false, true, {4}, {5});",
                    uxHiddenField_RelatedIncidentIds.ClientID, (int)EntityTypes.Incident, (int)EntityTypes.Incident, (!isAllStatus).ToString().ToLower(), isAllStatus ? "0" : status, CurrentProblem.Category.Identifier),
                    parentMenuText, menuClientId);
            FenvoliaRadMenuItem allMenu = new FenvoliaRadMenuItem("All...",
                string.Format("javascript:WorkItem.addWorkItems('{0}', {1}, {2});", uxHiddenField_RelatedIncidentIds.ClientID, (int)EntityTypes.Incident, (int)EntityTypes.Incident),
                    parentMenuText, menuClientId);

            // Enabled is set only when the problem has a saved category. Otherwise the item keeps
            // whatever default state FenvoliaRadMenuItem gives it.
            if (!CurrentProblem.Category.IsNew)
                categorySpecificMenu.Enabled = true;

            statusSubMenu.Items.Add(categorySpecificMenu);
            statusSubMenu.Items.Add(allMenu);

            return statusSubMenu;
        }

        /// <summary>
        /// Fills the "Find" menu. Unlike the Problem menu, it is always added, because the
        /// correspondence item is always present.
        /// </summary>
        private void InitFindMenu()
        {
            string menuGroup = "Find";
            string issueClientIdentifier = uxRadMenu.ClientID;
            FenvoliaRadMenuItem findMenu = new FenvoliaRadMenuItem("Find");

            // Knowledge, call script and categorization searches all need a category, so the whole
            // block depends on categories being enabled.
            if (SysConfig.Incident.Categories.Enabled)
            {
                #region Knowledge for Category/Call Scripts

                FenvoliaRadMenuItem knowledgeMenu = new FenvoliaRadMenuItem("Knowledge for Categorization...", "javascript:WorkItem.checkKnowledge()", menuGroup, issueClientIdentifier);
                // The call script item embeds the category identifier when the menu is built. A
                // category changed later on the page is not reflected until the menus are rebuilt.
                FenvoliaRadMenuItem callScriptMenu = new FenvoliaRadMenuItem("Call Script...", string.Format("javascript:WorkItem.viewCallScript(COMMON_FILES_PATH,{0})", CurrentProblem.Category.Identifier), menuGroup, issueClientIdentifier);

                #endregion

                FenvoliaRadMenuItem categoryIncidents = new FenvoliaRadMenuItem("Incidents for Categorization");
                FenvoliaRadMenuItem categoryProblems = new FenvoliaRadMenuItem("Problems for Categorization");

                categoryIncidents.Items.Add(new FenvoliaRadMenuItem("Open", "javascript:WorkItem.findWorkItemsForCategory('OPEN', 'INCIDENTS_')", menuGroup, issueClientIdentifier));
                categoryIncidents.Items.Add(new FenvoliaRadMenuItem("Closed", "javascript:WorkItem.findWorkItemsForCategory('CLOSED', 'INCIDENTS_')", menuGroup, issueClientIdentifier));
                categoryIncidents.Items.Add(new FenvoliaRadMenuItem("All", "javascript:WorkItem.findWorkItemsForCategory('ALL', 'INCIDENTS_')", menuGroup, issueClientIdentifier));

                categoryProblems.Items.Add(new FenvoliaRadMenuItem("Open", "javascript:WorkItem.findWorkItemsForCategory('OPEN', 'PROBLEMS_')", menuGroup, issueClientIdentifier));
                categoryProblems.Items.Add(new FenvoliaRadMenuItem("Closed", "javascript:WorkItem.findWorkItemsForCategory('CLOSED', 'PROBLEMS_')", menuGroup, issueClientIdentifier));
                categoryProblems.Items.Add(new FenvoliaRadMenuItem("All", "javascript:WorkItem.findWorkItemsForCategory('ALL', 'PROBLEMS_')", menuGroup, issueClientIdentifier));

                // With no saved category, all four category items are still added but disabled,
                // and the Knowledge toolbar button stays in its default state.
                if (CurrentProblem.Category.IsNew)
                {
                    callScriptMenu.Enabled = false;
                    knowledgeMenu.Enabled = false;
                    categoryIncidents.Enabled = false;
                    categoryProblems.Enabled = false;
                }
                else
                {
                    uxToolbar_Knowledge.Visible = true;
                }
                
                findMenu.Items.Add(knowledgeMenu); 
                findMenu.Items.Add(callScriptMenu);
                findMenu.Items.Add(categoryIncidents);
                findMenu.Items.Add(categoryProblems);
            }

            FenvoliaRadMenuItem correspondenceMenu = new FenvoliaRadMenuItem("Correspondence for Problem...",
                string.Format("javascript:WorkItem.viewCorrespondence('problem', {0})", CurrentProblem.Identifier), menuGroup, issueClientIdentifier);
            // A new problem has no identifier worth querying yet, so the item is shown but
            // disabled.
            if (CurrentProblem.IsNew)
                correspondenceMenu.Enabled = false;
            findMenu.Items.Add(correspondenceMenu);

            #region Get configuration item correspondence

            // Configuration item correspondence needs the CMDB feature, the problem's
            // configuration items tab and the ConfigurationItem_View role.
            if (SysConfig.Global.UseCMDB && SysConfig.Problem.DisplayConfigurationItemsTab
                && CurrentRepProxyService.IsInRole(PermissionRoleTypes.ConfigurationItem_View))
            {
                FenvoliaRadMenuItem ciCorrespondenceMenu = new FenvoliaRadMenuItem("Correspondence for Configuration Items...",
                    string.Format("javascript:cSupport.openWindow('../Common/dialogs/ViewRelatedDocuments.aspx?View=CORRESPONDENCE_CONFIGURATION_ITEM&Problem={0}', 700, 400, 'winRelatedConfigurationItemCorrespondenceDocuments', false, false, true);" ,CurrentProblem.Identifier), menuGroup, issueClientIdentifier);
                if (CurrentProblem.IsNew) ciCorrespondenceMenu.Enabled = false;
                findMenu.Items.Add(ciCorrespondenceMenu);
            }

            #endregion

            uxRadMenu.Items.Add(findMenu);
        }

        /// <summary>
        /// Derives label, bracket and separator visibility from the association links set in
        /// InitProblemMenu. It must therefore run after InitProblemMenu.
        /// </summary>
        private void FillOutWorkItemMenuBar()
        {
            // The "associate" label shows if any of the six links is visible.
            uxLabel_AssociateWorkItems.Visible = (uxLinkButton_AssociateExistingChange.Visible
                || uxLinkButton_AssociateExistingIncident.Visible || uxLinkButton_AssociateExistingPurchase.Visible
                || uxLinkButton_AssociateNewChange.Visible || uxLinkButton_AssociateNewIncident.Visible || uxLinkButton_AssociateNewPurchase.Visible);

            // Each group's opening and closing placeholders show when either of its links is
            // visible. The separator between them shows only when both are visible. Example: only
            // "existing incident" visible gives brackets but no separator.
            uxPlaceHolder_IncidentOpen.Visible = uxPlaceHolder_IncidentClose.Visible =
                (uxLinkButton_AssociateNewIncident.Visible || uxLinkButton_AssociateExistingIncident.Visible);

            uxPlaceHolder_IncidentSeparator.Visible = (uxLinkButton_AssociateNewIncident.Visible && uxLinkButton_AssociateExistingIncident.Visible);

            uxPlaceHolder_ChangeOpen.Visible = uxPlaceHolder_ChangeClose.Visible =
                (uxLinkButton_AssociateNewChange.Visible || uxLinkButton_AssociateExistingChange.Visible);

            uxPlaceHolder_ChangeSeparator.Visible = (uxLinkButton_AssociateNewChange.Visible && uxLinkButton_AssociateExistingChange.Visible);

            uxPlaceHolder_PurchaseOpen.Visible = uxPlaceHolder_PurchaseClose.Visible =
                (uxLinkButton_AssociateNewPurchase.Visible || uxLinkButton_AssociateExistingPurchase.Visible);

            uxPlaceHolder_PurchaseSeparator.Visible = (uxLinkButton_AssociateNewPurchase.Visible && uxLinkButton_AssociateExistingPurchase.Visible);
        }

        
        #region Related Work Items

        #region ObjectDataSource

        // note: we do NOT use this.CurrentProblem as it gets messed up during postback
        public static List<IWorkItem> Select(List<IWorkItem> relatedWorkItems, string sortExpression)
        {
            //Get the sort column and sort order parameters
            if (!string.IsNullOrEmpty(sortExpression))
            {
                // Sorting happens only for a non-empty expression. Otherwise the list is returned
                // in the order it was built.
                GenericComparer<IWorkItem>.SortDirection order = GenericComparer<IWorkItem>.SortDirection.Ascending;

                // The check is case-sensitive and needs a leading space. "Number DESC" sorts
                // descending, while "Number desc" sorts ascending.
                if (sortExpression.Contains(" DESC"))
                {
                    order = GenericComparer<IWorkItem>.SortDirection.Descending;
                }

                // Only the first space-separated token is kept as the property name. Example:
                // "CreatedDate DESC" sorts on "CreatedDate".
                string[] nameValue = sortExpression.Split(' ');

                // Remove ascending or descending
                sortExpression = nameValue[0];

                // The list is sorted in place, and the same instance is returned.
                relatedWorkItems.Sort(new GenericComparer<IWorkItem>(order, sortExpression));
            }
            return relatedWorkItems;
        }

        /// <summary>
        /// Supplies the relatedWorkItems parameter for the static Select method. Changes and
        /// purchases are included only when their features are enabled, and the list order is
        /// changes, then purchases, then incidents.
        /// </summary>
        protected void uxObjectDataSource_RelatedIncidents_Selecting(object sender, ObjectDataSourceSelectingEventArgs e)
        {
            List<IWorkItem> relatedWorkItems = new List<IWorkItem>();

            if (SysConfig.Global.UseChangeManagement)
                foreach (Change change in CurrentProblem.AssociatedChanges)
                    relatedWorkItems.Add(change as IWorkItem);

            if (SysConfig.Global.UsePurchasing)
                foreach (Purchase purchase in CurrentProblem.AssociatedPurchases)
                    relatedWorkItems.Add(purchase as IWorkItem);

            foreach (Incident incident in CurrentProblem.AssociatedIncidents)
                relatedWorkItems.Add(incident as IWorkItem);

            e.InputParameters.Add("relatedWorkItems", relatedWorkItems);
        }

        #endregion

        #region Grid Events

        protected void uxGridView_RelatedIncidents_DataBound(object sender, EventArgs e)
        {
            // The source incident and source purchase ids are turned into strings once, for
            // comparing with each row's id text.
            int selectedRow = CurrentProblem.SourceIncident.Identifier;
            string sourceIncidentId = selectedRow.ToString();
            string sourcePurchaseId = CurrentProblem.SourcePurchase.Identifier.ToString();

            // Decorates each data row: it wires the number link to open the item, marks the source
            // work item, and reformats the created date.
            foreach (GridViewRow row in (sender as GridView).Rows)
            {
                if (row.RowType == DataControlRowType.DataRow)
                {
                    //Get the associated Number link and formats it's value to include how
                    // to open the associated incident
                    string delimiter = ":";
                    // Each row's first data key holds "<id>:<entity type number>". Splitting on
                    // ':' gives the id and the type, which is parsed back into EntityTypes.
                    string[] arguments = (sender as GridView).DataKeys[row.RowIndex][0].ToString().Split(delimiter.ToCharArray());
                    string entityId = arguments[0];
                    EntityTypes entityType = (EntityTypes)int.Parse(arguments[1]);

                    LinkButton uxLinkButton_Number = row.FindControl("uxLinkButton_Number") as LinkButton;
                    // The entity type name is lower-cased and passed to the client so it knows
                    // which kind of item to open.
                    uxLinkButton_Number.OnClientClick = string.Format(@"WorkItem.openWorkItem({0}, '{1}');return false;", entityId, entityType.ToString().ToLower());

                    // Marks the source workItem by the icon
                    Label uxLabel_CreatedDateItemTemplate = row.FindControl("uxLabel_CreatedDateItemTemplate") as Label;
                    Label uxLabel_IsSource = row.FindControl("uxLabel_IsSource") as Label;

                    // A row is marked as source only when its type and id both match and the
                    // source entity is saved. An id alone could match across different entity
                    // types.
                    if (entityType == EntityTypes.Incident && entityId == sourceIncidentId &&
                        !CurrentProblem.SourceIncident.IsNew)
                        uxLabel_IsSource.Visible = true;
                    else if (entityType == EntityTypes.Purchase && entityId == sourcePurchaseId &&
                        !CurrentProblem.SourcePurchase.IsNew)
                        uxLabel_IsSource.Visible = true;

                    // If the text can't be parsed as a date, the exception is swallowed and the
                    // original text stays in the label.
                    try
                    {
                        // Convert the created by value to a string date.
                        uxLabel_CreatedDateItemTemplate.Text = DateFormatter.FormatDate(DateTime.Parse(uxLabel_CreatedDateItemTemplate.Text));
                    }
                    catch { }
                }
            }
        }

        #endregion

        #endregion

        #region Buttons

        /// <summary>
        /// Routing to self does something only when the current assignee differs from the signed-in
        /// representative.
        /// </summary>
        protected void uxButton_RouteToSelf_Click(object sender, EventArgs e)
        {
            if (CurrentProblem.Assignee != CurrentRepProxyService.SupportRepresentative)
            {
                // The previous assignee id is saved before being overwritten, so the change can be
                // seen on the next postback.
                uxHiddenField_PreviousAssigneeId.Value = uxHiddenField_AssigneeId.Value;
                uxHiddenField_AssigneeId.Value = CurrentRepProxyService.SupportRepresentative.Identifier.ToString();
                uxAssigneeInfo.Assignee = CurrentRepProxyService.SupportRepresentative;
                // The group follows the representative's default group, both in the hidden field
                // and on CurrentProblem.
                uxHiddenField_GroupId.Value = CurrentRepProxyService.SupportRepresentative.DefaultGroup.Identifier.ToString();

                // The assignee and group are set as new instances built from the identifiers, not
                // as the representative object itself.
                CurrentProblem.Assignee = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
                CurrentProblem.Group = new Group(CurrentRepProxyService.SupportRepresentative.DefaultGroup.Identifier);

                // When comments are enabled for this case, a client script block is registered
                // that runs WorkItem.routeWorkItem for this problem on the next page load.
                if (SysConfig.Incident.Routing.CommentsForSameAssigneeEnabled)
                {
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "getComments",
                        string.Format("WorkItem.routeWorkItem('problem', true, null, '{0}')", CurrentProblem.Identifier.ToString()), true);
                }   
                

                // Details and menus are rebuilt so that the assignee-dependent items, such as
                // "Remove Assignment", match the new assignee.
                LoadMoreInfoDetails();
                InitMenus();
                
            }
        }

        /// <summary>
        /// Does nothing when there is no assignee. Otherwise it records the previous assignee and
        /// zeroes the assignee and group ids.
        /// </summary>
        protected void uxButton_RemoveAssignment_Click(object sender, EventArgs e)
        {
            if(!CurrentProblem.Assignee.IsNew)
            {
                uxHiddenField_PreviousAssigneeId.Value = uxHiddenField_AssigneeId.Value;
                uxHiddenField_AssigneeId.Value = "0";
                uxHiddenField_GroupId.Value = "0";

                // Empty SupportRepresentative and Group instances stand for "no assignee" and "no
                // group" on CurrentProblem.
                CurrentProblem.Assignee = new SupportRepresentative();
                CurrentProblem.Group = new Group();

                LoadMoreInfoDetails();
                InitMenus();
            }
        }

        /// <summary>
        /// Refreshes the assignee display from CurrentProblem after a route postback, without
        /// rebuilding the menus.
        /// </summary>
        protected void uxButton_Route_Click(object sender, EventArgs e)
        {
            uxAssigneeInfo.Assignee = CurrentProblem.Assignee;
            LoadMoreInfoDetails();
        }

        /// <summary>
        /// The save handlers differ only in the flag passed to SaveProblem. True is passed by Save
        /// and Close, false by Save.
        /// </summary>
        protected void uxButton_SaveAndClose_Click(object sender, EventArgs e)
        {
            SaveProblem(true);
        }

        protected void uxButton_Save_Click(object sender, EventArgs e)
        {
            SaveProblem(false);
        }

        #endregion

    }
}

#endregion
