/*
 * Builds the client-side "Find" menu and the additional-customers context menu for an incident
 * page, and sets the visibility of the matching toolbar links. InitFindMenu assembles the
 * top-level menu by calling the Get…Menu builders, and each builder reads CurrentIncident,
 * SysConfig flags and the rep's roles to decide which items to add and which to disable. Every
 * clickable item is a javascript: URL. Some URLs embed incident, customer, company, category or
 * asset identifiers, and free text is passed through EncodeScriptString first. Several builders
 * also show or hide toolbar controls as a side effect, so the toolbar state follows the menu state
 * for the same incident. FillOutWorkItemMenuBar derives wrapper and separator visibility from link
 * buttons whose visibility must already be set.
 */
#region Using Directives
using System;
using System.Linq;
using System.Web;

using Telerik.Web.UI;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Data;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Web.UI.WebControls;
using Fenvolia.Framework.UI.WebControls;
using mivaTix.Framework.Web;
using Twitterizer;
using System.Web.UI;
using System.Web.UI.WebControls;

#endregion
namespace Fenvolia.cSupport.Web.UI.IncidentPages
{
    /// <summary>
    /// This is the base page for all Incident pages.
    /// It Handles the common features and utility methods.
    /// </summary>
    public partial class IncidentPage : LicensedPageBase
    {
        #region Menu Methods
        #region Find
        /// <summary>
        /// Initialize the Find menu.
        /// </summary>
        private void InitFindMenu()
        {
            // Every leaf item gets this text and the menu's client id along with its label and
            // script.
            string findMenuText = "Find";
            string parentMenuClientId = uxRadMenu.ClientID;
            var findMenu = new FenvoliaRadMenuItem(findMenuText);
            FenvoliaRadMenuItem subMenu;

            #region Knowledge/RightAnswers/CallScript
            // Knowledge and RightAnswers entries are offered only while the incident was not
            // Resolved before this request and is not awaiting approval. In every other case the
            // toolbar knowledge link is hidden.
            if (PreviousStatus.Type != IncidentStatusTypes.Resolved && !CurrentIncident.IsPendingApproval)
            {
                // Categories Or Search RightAnswers
                if (SysConfig.Incident.Categories.Enabled)
                {
                    subMenu = new FenvoliaRadMenuItem("Knowledge for Categorization...", "javascript:WorkItem.checkKnowledge()", findMenuText, parentMenuClientId);
                    // Knowledge lookup needs a saved category, so the menu entry is greyed out and
                    // the toolbar shortcut is hidden together. That keeps the two entry points
                    // consistent.
                    if (CurrentIncident.Category.IsNew)
                    {
                        subMenu.Enabled = false;
                        uxToolbar_Knowledge.Visible = false;
                    }
                    else
                    {
                        uxToolbar_Knowledge.Visible = true;
                    }
                    findMenu.Items.Add(subMenu);
                }
                if (SysConfig.Knowledge.UseRightAnswers)
                {
                    findMenu.Items.Add(new FenvoliaRadMenuItem("Search RightAnswers...", "javascript:searchRightAnswers()", findMenuText, parentMenuClientId));
                }

            }
            else
            {
                uxToolbar_Knowledge.Visible = false;
            }
            // Unlike the knowledge entries, the call script is offered whatever the status, as
            // long as categories are enabled. The category identifier is written into the script
            // even when the category is new, but the item is then disabled.
            if (SysConfig.Incident.Categories.Enabled)
            {
                subMenu = new FenvoliaRadMenuItem("Call Script...", string.Format("javascript:WorkItem.viewCallScript(COMMON_FILES_PATH,{0})", CurrentIncident.Category.Identifier), findMenuText, parentMenuClientId);
				if (CurrentIncident.Category.IsNew)
				{
					subMenu.Enabled = false;
				}
				findMenu.Items.Add(subMenu);
            }

            // Records
            if (findMenu.Items.Count > 0)
            {
                findMenu.Items.Add(new FenvoliaRadMenuSeparatorItem());
            }
            #endregion


            #region Incidents
            // Open, Resolved and All submenus share one layout and differ only in the status token
            // the client script receives.
            var findIncidents = new FenvoliaRadMenuItem("Incidents");
            findIncidents.Items.Add(GetFindIncidentsSubMenu(IncidentStatusTypes.Open, findMenuText, parentMenuClientId));
            findIncidents.Items.Add(GetFindIncidentsSubMenu(IncidentStatusTypes.Resolved, findMenuText, parentMenuClientId));
            findIncidents.Items.Add(GetFindAllIncidentsSubMenu(findMenuText, parentMenuClientId));
            // With no saved customer and no linked assets, none of the per-customer or per-asset
            // lookups can return anything, so the whole Incidents branch is disabled.
            if (CurrentIncident.Customer.IsNew && CurrentIncident.Assets.Count == 0)
            {
                findIncidents.Enabled = false;
            }
            findMenu.Items.Add(findIncidents);
            #endregion


            #region Customers, Assets and Correspondence
            // Besides returning the menu, this call sets the visibility of the toolbar's customer,
            // company and separator links.
            findMenu.Items.Add(GetFindCustomersMenu(findMenuText, parentMenuClientId));

            // Any user with edit permission can see assets for a customer, but only some have
            // access to view asset records directly from here
            if (AllowEdit || CurrentRepProxyService.IsInRole(PermissionRoleTypes.Asset_View))
            {
                // GetFindAssetsMenu returns null when assets are turned off in configuration, so
                // the result must be checked before adding.
                subMenu = GetFindAssetsMenu(findMenuText, parentMenuClientId);
                if (subMenu != null)
                {
                    findMenu.Items.Add(subMenu);
                }
            }

            // We have to have something to show before we can load these, otherwise they cannot collapse
            FenvoliaRadMenuItem findCorrespondence = GetFindCorrespondenceMenu(findMenuText, parentMenuClientId);
            if (findCorrespondence != null)
            {
                findMenu.Items.Add(findCorrespondence);
            }
            #endregion

            // This separator splits the record lookups from the statistics entry only for cases
            // that were not already resolved. The SLA statistics item is always added as the last
            // entry.
            if (PreviousStatus.Type != IncidentStatusTypes.Resolved)
            {
                findMenu.Items.Add(new FenvoliaRadMenuSeparatorItem());
            }
            findMenu.Items.Add(new FenvoliaRadMenuItem("Routing/SLA Statistics...", "javascript:showSLAStatsWindow();", findMenuText, parentMenuClientId));

            // Add Find menu to the menu tree
            uxRadMenu.Items.Add(findMenu);
        }


        /// <summary>
        /// Gets a sub menu of incidents, based upon the passed Incidents 
        /// </summary>
        /// <param name="statusType"></param>
        /// <param name="rootText"></param>
        /// <param name="menuClientId"></param>
        /// <returns></returns>
        private FenvoliaRadMenuItem GetFindIncidentsSubMenu(IncidentStatusTypes statusType, string rootText, string menuClientId)
        {
            // The enum name becomes the label, for example "Resolved Incidents", and the enum's
            // integer value, as text, becomes the status token passed to viewIncidentsForCustomer
            // and viewIncidentsForAsset.
            return GetFindIncidentsSubMenu(statusType.ToString(), ((int)statusType).ToString(), rootText, menuClientId);
        }


        /// <summary>
        /// Gets a sub menu of incidents, based upon the passed Incidents 
        /// </summary>
        /// <param name="rootText"></param>
        /// <param name="menuClientId"></param>
        /// <returns></returns>
        private FenvoliaRadMenuItem GetFindAllIncidentsSubMenu(string rootText, string menuClientId)
        {
            // "ALL" takes the place of a numeric status, so the client receives a word token
            // instead of an enum number for the unfiltered lookup.
            return GetFindIncidentsSubMenu("All", "ALL", rootText, menuClientId);
        }


        /// <summary>
        /// Gets a sub menu of incidents, based upon the passed Incidents 
        /// </summary>
        /// <param name="displayName"></param>
        /// <param name="status"></param>
        /// <param name="rootText"></param>
        /// <param name="menuClientID"></param>
        /// <returns></returns>
        private FenvoliaRadMenuItem GetFindIncidentsSubMenu(string displayName, string status, string rootText, string menuClientID)
        {
            var incidents = new FenvoliaRadMenuItem(displayName + " Incidents");
            // The status is placed inside single quotes in each script. Company name, location and
            // department are free text, so they are escaped before being embedded.
            FenvoliaRadMenuItem viewAssociatedIncidentsByCustomer = new FenvoliaRadMenuItem("For Customer...", string.Format("javascript:viewIncidentsForCustomer('BY_CUSTOMER', '{0}');", status), rootText, menuClientID);
            // The company name is wrapped in double quotes, not single quotes.
            // JavaScriptStringEncode escapes both kinds, so either quoting works.
            FenvoliaRadMenuItem viewAssociatedIncidentsByCompany = new FenvoliaRadMenuItem("For Company...", string.Format("javascript:viewIncidentsForCustomer('BY_COMPANY', '{0}', '{1}', \"{2}\");", status, CurrentIncident.Company.Identifier, EncodeScriptString(CurrentIncident.Company.Name)), rootText, menuClientID);
            FenvoliaRadMenuItem viewAssociatedIncidentsByLocation = new FenvoliaRadMenuItem("For Location...", string.Format("javascript:viewIncidentsForCustomer('BY_LOCATION', '{0}', '{1}');", status, EncodeScriptString(CurrentIncident.Customer.Location)), rootText, menuClientID);
            FenvoliaRadMenuItem viewAssociatedIncidentsByDepartment = new FenvoliaRadMenuItem("For Department...", string.Format("javascript:viewIncidentsForCustomer('BY_DEPARTMENT', '{0}', '{1}');", status, EncodeScriptString(CurrentIncident.Customer.Department)), rootText, menuClientID);
            FenvoliaRadMenuItem viewAssociatedIncidentsByAsset = new FenvoliaRadMenuItem("For Asset");
            // Adds one child per linked asset, each carrying that asset's identifier. With no
            // assets the parent is left empty and is disabled below.
            foreach (Asset associatedAsset in CurrentIncident.Assets)
            {
                viewAssociatedIncidentsByAsset.Items.Add(new FenvoliaRadMenuItem(associatedAsset.Name, string.Format("javascript:viewIncidentsForAsset('{0}', '{1}')", status, associatedAsset.Identifier), rootText, menuClientID));
            }
            if (CurrentIncident.Customer.IsNew)
            {
                viewAssociatedIncidentsByCustomer.Enabled = false;
            }
            if (CurrentIncident.Company.IsNew)
            {
                viewAssociatedIncidentsByCompany.Enabled = false;
            }
            // Location and Department are checked by length, so an empty string disables the item.
            // The values are still formatted into the scripts above.
            if (CurrentIncident.Customer.Location.Length == 0)
            {
                viewAssociatedIncidentsByLocation.Enabled = false;
            }
            if (CurrentIncident.Customer.Department.Length == 0)
            {
                viewAssociatedIncidentsByDepartment.Enabled = false;
            }
            if (CurrentIncident.Assets.Count == 0)
            {
                viewAssociatedIncidentsByAsset.Enabled = false;
            }
            incidents.Items.Add(viewAssociatedIncidentsByCustomer);
            incidents.Items.Add(viewAssociatedIncidentsByCompany);
            incidents.Items.Add(viewAssociatedIncidentsByLocation);
            incidents.Items.Add(viewAssociatedIncidentsByDepartment);
            // The per-asset branch is built every time but is attached only when assets are
            // enabled, so its items never appear otherwise.
            if (SysConfig.Asset.Enabled)
            {
                incidents.Items.Add(viewAssociatedIncidentsByAsset);
            }

            return incidents;
        }


        /// <summary>
        /// Encodes a value for use inside a quoted string literal of a javascript: URL.
        /// </summary>
        private static string EncodeScriptString(string value)
        {
            return HttpUtility.JavaScriptStringEncode(value).Replace("%", "\\u0025");
        }


        /// <summary>
        /// Same shape as the Find incidents overloads: the enum name becomes the label and its
        /// integer value, as text, becomes the status.
        /// </summary>
        private FenvoliaRadMenuItem GetAddIncidentRelationshipSubMenu(IncidentStatusTypes statusType, string rootText, string menuClientID)
        {
            return GetAddIncidentRelationshipSubMenu(statusType.ToString(), ((int)statusType).ToString(), rootText, menuClientID);
        }


        private FenvoliaRadMenuItem GetAddIncidentRelationshipSubMenu(string rootText, string menuClientID)
        {
            // The "ALL" token switches the builder below into unfiltered mode.
            return GetAddIncidentRelationshipSubMenu("All", "ALL", rootText, menuClientID);
        }


        private FenvoliaRadMenuItem GetAddIncidentRelationshipSubMenu(string displayName, string status, string rootText, string menuClientID)
        {
            const int incidentWorkItemType = EntityTypes.Incident;
            // "ALL" means no status filter. Example: for "ALL" the scripts receive false for the
            // filter flag and 0 for the status. For a concrete status they receive true and the
            // numeric status.
            bool isNew = status == "ALL";
            FenvoliaRadMenuItem root = new FenvoliaRadMenuItem(displayName + " Incidents");

            // The three flags after the status filter flag select what to match on: customer is
            // (true, false, false), company is (false, true, false) and category is (false, false,
            // true). The hidden field's client id tells the client where to write the chosen
            // incident ids.
            FenvoliaRadMenuItem addRelatedIncidentsByCustomer = new FenvoliaRadMenuItem("For Customer...", string.Format(
                "javascript:WorkItem.addWorkItems('{0}', {1}, {2}, true, {3}, true, false, false, {4}, {5});",
                uxHiddenField_RelatedIncidentIds.ClientID, incidentWorkItemType, incidentWorkItemType, (!isNew).ToString().ToLower(), isNew ? "0" : status, CurrentIncident.Customer.Identifier), rootText, menuClientID);
            FenvoliaRadMenuItem addRelatedIncidentsByCompany = new FenvoliaRadMenuItem("For Company...", string.Format(
                "javascript:WorkItem.addWorkItems('{0}', {1}, {2}, true, {3}, false, true, false, {4}, {5});",
                uxHiddenField_RelatedIncidentIds.ClientID, incidentWorkItemType, incidentWorkItemType, (!isNew).ToString().ToLower(), isNew ? "0" : status, CurrentIncident.Company.Identifier), rootText, menuClientID);
            FenvoliaRadMenuItem addRelatedIncidentsByCategory = new FenvoliaRadMenuItem("For Category...", string.Format("javascript:WorkItem.addWorkItems('{0}', {1}, {2}, true, {3}, false, false, true, {4}, {5});",
                uxHiddenField_RelatedIncidentIds.ClientID, incidentWorkItemType, incidentWorkItemType, (!isNew).ToString().ToLower(), isNew ? "0" : status, CurrentIncident.Category.Identifier), rootText, menuClientID);
            // The global entry passes only the hidden field and the two work item types, with no
            // status, owner or category filter. That is why it is never disabled below.
            FenvoliaRadMenuItem addRelatedIncidentsGlobal = new FenvoliaRadMenuItem("All...", string.Format("javascript:WorkItem.addWorkItems('{0}', {1}, {2});",
                uxHiddenField_RelatedIncidentIds.ClientID, incidentWorkItemType, incidentWorkItemType), rootText, menuClientID);

            // Each scoped entry is disabled when its owning record is unsaved, because its
            // identifier would not refer to a stored record.
            if (CurrentIncident.Customer.IsNew)
            {
                addRelatedIncidentsByCustomer.Enabled = false;
            }
            if (CurrentIncident.Company.IsNew)
            {
                addRelatedIncidentsByCompany.Enabled = false;
            }
            if (CurrentIncident.Category.IsNew)
            {
                addRelatedIncidentsByCategory.Enabled = false;
            }

            root.Items.Add(addRelatedIncidentsByCustomer);
            root.Items.Add(addRelatedIncidentsByCompany);
            root.Items.Add(addRelatedIncidentsByCategory);
            root.Items.Add(addRelatedIncidentsGlobal);

            return root;
        }


        /// <summary>
        /// Gets the Customers menu.
        /// </summary>
        /// <param name="rootText"></param>
        /// <param name="menuClientId"></param>
        /// <returns></returns>
        private FenvoliaRadMenuItem GetFindCustomersMenu(string rootText, string menuClientId)
        {
            var menu = new FenvoliaRadMenuItem("Customers");

            FenvoliaRadMenuItem viewCustomer = new FenvoliaRadMenuItem("Additional Customers...", "javascript:viewAdditionalCustomers()", rootText, menuClientId);
            FenvoliaRadMenuItem viewPrimaryCustomer = new FenvoliaRadMenuItem("View Customer...", "javascript:viewCustomerRecord()", rootText, menuClientId);
            FenvoliaRadMenuItem viewPrimaryCompany = new FenvoliaRadMenuItem("View Company...", "javascript:viewCompanyRecord()", rootText, menuClientId);

            #region Enable/Disable
            // When the primary customer is unsaved, the view-customer and view-company entries and
            // their toolbar links are all unusable. The Customers menu itself stays enabled only
            // if there are additional customers to list.
            if (CurrentIncident.Customer.IsNew)
            {
                if (!HasAdditionalCustomers)
                {
                    menu.Enabled = false;
                    viewCustomer.Enabled = false;
                }
                viewPrimaryCustomer.Enabled = false;
                uxToolbar_ViewCustomer.Visible = false;
                viewPrimaryCompany.Enabled = false;
                uxToolbar_ViewCompany.Visible = false;
            }
            else
            {
                // With a saved customer, the company entry and its toolbar link still depend on
                // whether a company record exists.
                if (!HasAdditionalCustomers)
                {
                    viewCustomer.Enabled = false;
                }
                uxToolbar_ViewCustomer.Visible = true;
                uxToolbar_Separator.Visible = true;
                if (CurrentIncident.Company.IsNew)
                {
                    viewPrimaryCompany.Enabled = false;
                    uxToolbar_ViewCompany.Visible = false;
                }
                else
                {
                    uxToolbar_ViewCompany.Visible = true;
                }

            }
            #endregion

            menu.Items.Add(viewCustomer);
            // The role check runs last and overrides the visibility set above. Without
            // Customer_View, the customer, company and separator toolbar links are hidden whatever
            // the incident state, and only the additional-customers entry remains in the menu.
            if (CurrentRepProxyService.IsInRole(PermissionRoleTypes.Customer_View))
            {
                menu.Items.Add(new FenvoliaRadMenuSeparatorItem());
                menu.Items.Add(viewPrimaryCustomer);
                menu.Items.Add(viewPrimaryCompany);
                uxToolbar_Separator.Visible = true;
            }
            else
            {
                uxToolbar_ViewCustomer.Visible = false;
                uxToolbar_ViewCompany.Visible = false;
                uxToolbar_Separator.Visible = false;
            }

            return menu;
        }


        /// <summary>
        /// Gets the Assets menu.
        /// </summary>
        /// <param name="rootText"></param>
        /// <param name="menuClientId"></param>
        /// <returns></returns>
        private FenvoliaRadMenuItem GetFindAssetsMenu(string rootText, string menuClientId)
        {
            // Returning null here, not an empty menu, tells InitFindMenu to leave out the Assets
            // entry entirely when assets are disabled.
            if (SysConfig.Asset.Enabled)
            {
                var menu = new FenvoliaRadMenuItem("Assets");

                FenvoliaRadMenuItem viewAssetFromCustomer = new FenvoliaRadMenuItem("For Customer...", "javascript:viewAssetsForCustomer();", rootText, menuClientId);
                FenvoliaRadMenuItem viewAssetRecord = new FenvoliaRadMenuItem("View Assets...", "javascript:viewAssetRecord();", rootText, menuClientId);

                #region Enable/Disable
                // Cases: customer unsaved with no assets disables everything. Customer unsaved
                // with assets disables only "For Customer". Customer saved with no assets disables
                // only "View Assets".
                if (CurrentIncident.Customer.IsNew && CurrentIncident.Assets.Count == 0)
                {
                    menu.Enabled = false;
                    viewAssetFromCustomer.Enabled = false;
                    viewAssetRecord.Enabled = false;
                }
                else
                {
                    if (CurrentIncident.Customer.IsNew)
                    {
                        viewAssetFromCustomer.Enabled = false;
                    }
                    if (CurrentIncident.Assets.Count == 0)
                    {
                        viewAssetRecord.Enabled = false;
                    }
                }
                #endregion

                // Anyone with edit can see it, but only certain people can view them from here
                if (AllowEdit)
                {
                    menu.Items.Add(viewAssetFromCustomer);
                }
                if (CurrentRepProxyService.IsInRole(PermissionRoleTypes.Asset_View))
                {
                    menu.Items.Add(new FenvoliaRadMenuSeparatorItem());
                    menu.Items.Add(viewAssetRecord);
                }

                return menu;
            }

            return null;
        }


        /// <summary>
        /// Gets the Correspondence menu.
        /// </summary>
        /// <param name="rootText"></param>
        /// <param name="menuClientId"></param>
        /// <returns></returns>
        private FenvoliaRadMenuItem GetFindCorrespondenceMenu(string rootText, string menuClientId)
        {
            var menu = new FenvoliaRadMenuItem("Correspondence");
            // The customer correspondence lookup is offered only when m_ViewAllIncidents is set.
            // When the customer is unsaved, the whole Correspondence menu is disabled, not just
            // this entry, which also greys out the incident entry below.
            if (m_ViewAllIncidents) {
                FenvoliaRadMenuItem viewCorrespondenceByCustomer = new FenvoliaRadMenuItem("For Customer...", string.Format("javascript:viewCorrespondence('CORRESPONDENCE_CUSTOMER', '{0}');", CurrentIncident.Customer.Identifier), rootText, menuClientId);
                if (CurrentIncident.Customer.IsNew)
                {
                    menu.Enabled = false;
                }
                menu.Items.Add(viewCorrespondenceByCustomer);
            }
            // Uses the incident's own identifier, which is meaningful only once the incident is
            // saved.
            FenvoliaRadMenuItem viewCorrespondenceByIncident = new FenvoliaRadMenuItem("For Incident...", string.Format("javascript:viewCorrespondence('CORRESPONDENCE_INCIDENT', '{0}');", CurrentIncident.Identifier), rootText, menuClientId);
            if (CurrentIncident.IsNew)
            {
                viewCorrespondenceByIncident.Enabled = false;
            }
            menu.Items.Add(viewCorrespondenceByIncident);

            // Configuration item correspondence needs CMDB turned on, the configuration items tab
            // displayed and the ConfigurationItem_View role. It opens a dialog page directly,
            // sized 700 by 400, instead of calling viewCorrespondence.
            if (SysConfig.Global.UseCMDB &&
                SysConfig.Incident.Features.DisplayConfigurationItemsTab &&
                CurrentRepProxyService.IsInRole(PermissionRoleTypes.ConfigurationItem_View))
            {
                FenvoliaRadMenuItem viewCorrespondenceByConfigurationItem = new FenvoliaRadMenuItem("For Configuration Items...",
                                                                                           string.Format("javascript:cSupport.openWindow('../Common/dialogs/ViewRelatedDocuments.aspx?View=CORRESPONDENCE_CONFIGURATION_ITEM&Incident={0}', 700, 400, 'winRelatedConfigurationItemCorrespondenceDocuments', false, false, true);", CurrentIncident.Identifier),
                                                                                           rootText, menuClientId);
                if (CurrentIncident.IsNew)
                {
                    viewCorrespondenceByConfigurationItem.Enabled = false;
                }
                menu.Items.Add(viewCorrespondenceByConfigurationItem);
            }
            return menu;
        }
        #endregion


        #region Additional Customers
        /// <summary>
        /// Initialize the Additional Customers menu.
        /// </summary>
        private void InitAdditionalCustomersMenu()
        {
            // Clearing first keeps repeated calls from appending a second copy of each item.
            uxRadContextMenu_AdditionalCustomers.Items.Clear();

            // Add and Remove are shown only on cases not already resolved, and only for a new
            // incident or for a rep holding the matching role. View is always present.
            if (PreviousStatus.Type != IncidentStatusTypes.Resolved)
            {
                if (CurrentIncident.IsNew || CurrentRepProxyService.IsInRole(PermissionRoleTypes.Incident_Add_Additional_Customer))
                {
                    // Each script also calls hideAdditionalCustomersMenu after its action so the
                    // context menu closes once the action starts.
                    uxRadContextMenu_AdditionalCustomers.Items.Add(new RadMenuItem("Add...", "javascript:addAdditionalCustomer();hideAdditionalCustomersMenu();"));
                }
            }
            uxRadContextMenu_AdditionalCustomers.Items.Add(new RadMenuItem("View...", "javascript:viewAdditionalCustomers();hideAdditionalCustomersMenu();"));
            if (PreviousStatus.Type != IncidentStatusTypes.Resolved)
            {
                if (CurrentIncident.IsNew || CurrentRepProxyService.IsInRole(PermissionRoleTypes.Incident_Remove_Additional_Customer))
                {
                    uxRadContextMenu_AdditionalCustomers.Items.Add(new RadMenuItem("Remove...", "javascript:removeAdditionalCustomer();hideAdditionalCustomersMenu();"));
                }
            }
        }
        #endregion
        #endregion

        #region Other
        /// <summary>
        /// For the Work Item Menu on the toolbar to work correctly, we have to fake out some of the ASP.NET crap
        /// and put it into the HTML that I should be writing.  Hence, the open and close "<div>" tags.
        /// </summary>
        private void FillOutWorkItemMenuBar()
        {
            // If we have no menu items to display, we don't need to show ANY of the work item crap.
            uxLabel_AssociateWorkItems.Visible = uxLinkButton_AssociateExistingChange.Visible || uxLinkButton_AssociateExistingProblem.Visible || uxLinkButton_AssociateExistingPurchase.Visible || uxLinkButton_AssociateNewChange.Visible || uxLinkButton_AssociateNewProblem.Visible || uxLinkButton_AssociateNewPurchase.Visible;
            // Each work item group, Problem, Change and Purchase, has open and close wrappers that
            // show when either of its two links shows. Its separator shows only when both links
            // show. Example: with only the new-problem link visible, the Problem wrappers render
            // and the Problem separator does not. ASP.NET reports Visible as false for a control
            // whose parent is hidden, so the link buttons' visibility must be final before this
            // runs.
            uxPlaceHolder_ProblemOpen.Visible = uxPlaceHolder_ProblemClose.Visible = uxLinkButton_AssociateNewProblem.Visible || uxLinkButton_AssociateExistingProblem.Visible;
            uxPlaceHolder_ProblemSeparator.Visible = uxLinkButton_AssociateNewProblem.Visible && uxLinkButton_AssociateExistingProblem.Visible;
            uxPlaceHolder_ChangeOpen.Visible = uxPlaceHolder_ChangeClose.Visible = uxLinkButton_AssociateNewChange.Visible || uxLinkButton_AssociateExistingChange.Visible;
            uxPlaceHolder_ChangeSeparator.Visible = uxLinkButton_AssociateNewChange.Visible && uxLinkButton_AssociateExistingChange.Visible;
            uxPlaceHolder_PurchaseOpen.Visible = uxPlaceHolder_PurchaseClose.Visible = uxLinkButton_AssociateNewPurchase.Visible || uxLinkButton_AssociateExistingPurchase.Visible;
            uxPlaceHolder_PurchaseSeparator.Visible = uxLinkButton_AssociateNewPurchase.Visible && uxLinkButton_AssociateExistingPurchase.Visible;
        }
        #endregion
    }
}
