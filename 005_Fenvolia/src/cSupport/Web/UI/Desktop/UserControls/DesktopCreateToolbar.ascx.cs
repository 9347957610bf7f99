/*
 * Builds a quick-create toolbar from the current representative's DesktopCreateToolbarSettings
 * string. It adds one image button for each entity type that the system configuration enables and
 * the representative's roles allow. Page_Load registers the control's client script include on
 * every visible load, but fills the RadToolBar only on the first, non-postback request. Each
 * setting entry is parsed into an entity type number and an optional shortcut, then checked in a
 * switch that either sets a tooltip name and icon or skips the entry. A passing entry becomes a
 * button followed by a separator; after the loop the trailing separator is removed, or the toolbar
 * is hidden when no entry passed.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Telerik.Web.UI;
using Fenvolia.cSupport.Data.Proxy;
using Config = Fenvolia.cSupport.Data.Proxy.Config;

namespace Fenvolia.cSupport.Web.UI.Desktop.UserControls
{
    public partial class DesktopCreateToolbar : UserControl
    {
        /// <summary>
        /// Sets the CSS class.
        /// </summary>
        /// <value>The CSS class.</value>
        public string CssClass
        {
            // Set-only: the value is handed straight to the RadToolBar's CssClass, and there is no
            // getter to read it back.
            set { this.uxToolbar_QuickCreate.CssClass = value; }
        }

        /// <summary>
        /// Handles the Load event of the Page control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // The include is keyed by a fixed name, so when several instances of this control sit
            // on one page the script file is emitted once. This check also runs on postbacks,
            // unlike the toolbar building below, and a hidden control registers nothing.
            if (this.Visible && !this.Page.ClientScript.IsClientScriptIncludeRegistered("DesktopCreateToolbarJavascript"))
                this.Page.ClientScript.RegisterClientScriptInclude("DesktopCreateToolbarJavascript", this.ResolveClientUrl("~/Desktop/UserControls/DesktopCreateToolbar.ascx.js"));

            // Buttons are built only on the first request of a visible control; on postbacks this
            // whole block is skipped and no items are added here.
            if (!this.IsPostBack & this.Visible)
            {
                // Set once any entry survives the switch; after the loop it decides whether the
                // trailing separator is trimmed or the whole toolbar is hidden.
                bool hasItems = false;

                // get the users browser
                string browser = this.Request.Browser.Browser.ToLower();

                // get the client OS
                string platform = this.Request.Browser.Platform.ToLower();

                // get settings value
                string[] itemSettings = CurrentRepProxyService.SupportRepresentative.DesktopCreateToolbarSettings.Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries);

                // loop thru all entities and add button inputs for each one that the SR has access to
                foreach (string item in itemSettings)
                {
                    string name = string.Empty;                                 // name of type
                    string imagePath = string.Empty;                            // path to image
                    string shortCut = string.Empty;                             // shortcut property
                    // Entries are separated by ':' with empty ones dropped, and fields by '|'. For
                    // an entry such as '7|N', parts is ['7','N']: '7' is matched against the
                    // EntityTypes constants and 'N' becomes the shortcut. '7' alone or '7|' leaves
                    // no shortcut, and any field after the second is ignored.
                    string[] parts = item.Split(new char[] { '|' });            // value data and shortcut for each type

                    // do we have a shortcut specified?
                    if (parts.Length > 1 && !string.IsNullOrEmpty(parts[1]))
                        shortCut = parts[1];

                    // apply permissions to input show/hide properties
                    int typeVal = 0;
                    // An entry whose first field isn't an integer, such as 'abc|N', fails TryParse
                    // and is skipped without a button. The same type listed twice gets two
                    // buttons, since nothing tracks which types were already added.
                    if (int.TryParse(parts[0], out typeVal))
                    {
                        // Every case either sets name and imagePath or uses continue, which here
                        // moves on to the next foreach entry. As a result, the button code after
                        // the switch runs only for a known, allowed type. Each check combines a
                        // system configuration switch, a role check on the representative, or
                        // both.
                        switch (typeVal)
                        {
                            // INCIDENT
                            case Fenvolia.cSupport.Entities.EntityTypes.Incident:
                                // Incident is offered unless the license is limited to asset
                                // management, and only to representatives holding the create-new
                                // incident role.
                                if (!Config.SysConfig.License.IsAssetManagementOnly && CurrentRepProxyService.IsInRole(global::mivaTix.Framework.Web.PermissionRoleTypes.Incident_Create_New))
                                {
                                    name = "Incident";
                                    imagePath = "~/Desktop/UserControls/Configuration/Images/Icons/Incident_16.png";
                                }
                                else
                                    continue;
                                break;

                            // PROBLEM
                            case Fenvolia.cSupport.Entities.EntityTypes.Problem:
                                if (Config.SysConfig.Global.UseProblemManagement && CurrentRepProxyService.IsInRole(global::mivaTix.Framework.Web.PermissionRoleTypes.Problem_Create_New))
                                {
                                    name = "Problem";
                                    imagePath = "~/Desktop/UserControls/Configuration/Images/Icons/Problem_16.png";
                                }
                                else
                                    continue;
                                break;

                            // CHANGE
                            case Fenvolia.cSupport.Entities.EntityTypes.Change:
                                if (Config.SysConfig.Global.UseChangeManagement && CurrentRepProxyService.IsInRole(global::mivaTix.Framework.Web.PermissionRoleTypes.Change_Create_New))
                                {
                                    name = "Change";
                                    imagePath = "~/Desktop/UserControls/Configuration/Images/Icons/Change_16.png";
                                }
                                else
                                    continue;
                                break;

                            // ORDER
                            case Fenvolia.cSupport.Entities.EntityTypes.Purchase:
                                // Purchase needs both asset support and purchasing turned on in
                                // the system configuration, plus the role for authoring purchase
                                // requests. Product below uses the same two switches with the
                                // product-authoring role.
                                if (Config.SysConfig.Asset.Enabled && Config.SysConfig.Global.UsePurchasing && CurrentRepProxyService.IsInRole(global::mivaTix.Framework.Web.PermissionRoleTypes.Purchasing_Author_Requests))
                                {
                                    name = "Purchase";
                                    imagePath = "~/Desktop/UserControls/Configuration/Images/Icons/Purchasing_16.png";
                                }
                                else
                                    continue;
                                break;

                            // CUSTOMER
                            case Fenvolia.cSupport.Entities.EntityTypes.Customer:
                                // Customer and Company below are gated by the same
                                // customer-creation role and by no configuration switch.
                                if (CurrentRepProxyService.IsInRole(global::mivaTix.Framework.Web.PermissionRoleTypes.Customer_Create_New))
                                {
                                    name = "Customer";
                                    imagePath = "~/Desktop/UserControls/Configuration/Images/Icons/User-Accounts_16.png";
                                }
                                else
                                    continue;
                                break;

                            // COMPANY
                            case Fenvolia.cSupport.Entities.EntityTypes.Company:
                                if (CurrentRepProxyService.IsInRole(global::mivaTix.Framework.Web.PermissionRoleTypes.Customer_Create_New))
                                {
                                    name = "Company";
                                    imagePath = "~/Desktop/Images/Company.png";
                                }
                                else
                                    continue;
                                break;

                            // ASSET
                            case Fenvolia.cSupport.Entities.EntityTypes.Asset:
                                if (Config.SysConfig.Asset.Enabled && CurrentRepProxyService.IsInRole(global::mivaTix.Framework.Web.PermissionRoleTypes.Asset_Create_New))
                                {
                                    name = "Asset";
                                    imagePath = "~/Resources/Images/Configuration/TreeNode/Asset.png";
                                }
                                else
                                    continue;
                                break;

                            // PRODUCT
                            case Fenvolia.cSupport.Entities.EntityTypes.Product:
                                if (Config.SysConfig.Asset.Enabled && Config.SysConfig.Global.UsePurchasing && CurrentRepProxyService.IsInRole(global::mivaTix.Framework.Web.PermissionRoleTypes.Purchasing_Author_Products))
                                {
                                    name = "Product";
                                    imagePath = "~/Resources/Images/Configuration/TreeNode/Administration.png";
                                }
                                else
                                    continue;
                                break;

                            // KNOWLEDGE
                            case Fenvolia.cSupport.Entities.EntityTypes.KnowledgeEntry:
                                // no sense in doing a permission check for knowledge as auth logins will always have access
                                if (!Config.SysConfig.License.IsAssetManagementOnly)
                                {
                                    name = "Knowledge Entry";
                                    imagePath = "~/Resources/Images/Configuration/TreeNode/Knowledge.png";
                                }
                                else
                                    continue;
                                break;

                            // ASSET SCAN
                            case Fenvolia.cSupport.Entities.EntityTypes.DynamicAssetScan:
                                // Dynamic Asset Scan and Asset Scan Comparison share the same
                                // asset-enabled switch and the same scan role, so a representative
                                // gets both or neither when both are listed.
                                if (Config.SysConfig.Asset.Enabled && CurrentRepProxyService.IsInRole(global::mivaTix.Framework.Web.PermissionRoleTypes.Asset_Scan))
                                {
                                    name = "Dynamic Asset Scan";
                                    imagePath = "~/Desktop/UserControls/Configuration/Images/Icons/Search-Computer-3_16.png";
                                }
                                else
                                    continue;
                                break;

                            // ASSET SCAN COMAPRISON
                            case Fenvolia.cSupport.Entities.EntityTypes.AssetScanComparison:
                                if (Config.SysConfig.Asset.Enabled && CurrentRepProxyService.IsInRole(global::mivaTix.Framework.Web.PermissionRoleTypes.Asset_Scan))
                                {
                                    name = "Asset Scan Comparison";
                                    imagePath = "~/Desktop/UserControls/Configuration/Images/Icons/Copy_16.png";
                                }
                                else
                                    continue;
                                break;

                            // ASSET WIZARD
                            case Fenvolia.cSupport.Entities.EntityTypes.AssetWizard:
                                if (Config.SysConfig.Asset.Enabled && CurrentRepProxyService.IsInRole(global::mivaTix.Framework.Web.PermissionRoleTypes.Use_Multiple_Asset_Wizard))
                                {
                                    name = "Asset Wizard";
                                    imagePath = "~/Resources/Images/Configuration/TreeNode/Configuration.png";
                                }
                                else
                                    continue;
                                break;

                            // HEADLINE
                            case Fenvolia.cSupport.Entities.EntityTypes.Headline:
                                if (!Config.SysConfig.License.IsAssetManagementOnly && CurrentRepProxyService.IsInRole(global::mivaTix.Framework.Web.PermissionRoleTypes.Headline_Create_New))
                                {
                                    name = "Headline";
                                    imagePath = "~/Desktop/UserControls/Configuration/Images/Icons/Information_16.png";
                                }
                                else
                                    continue;
                                break;

                            // SERVICE CONTRACT
                            case Fenvolia.cSupport.Entities.EntityTypes.ServiceContract:
                                // Service Contract needs three conditions at once: a license not
                                // limited to asset management, service contracts enabled globally,
                                // and the service contract authoring role.
                                if (!Config.SysConfig.License.IsAssetManagementOnly && Config.SysConfig.Global.UseServiceContracts && CurrentRepProxyService.IsInRole(global::mivaTix.Framework.Web.PermissionRoleTypes.Service_Contract_Author_Create_New))
                                {
                                    name = "Service Contract";
                                    imagePath = "~/Resources/Images/Configuration/TreeNode/ServiceContract.png";
                                }
                                else
                                    continue;
                                break;

                            // FREQUENTLY ASKED QUESTIONS
                            case Fenvolia.cSupport.Entities.EntityTypes.FAQ:
                                if (!Config.SysConfig.License.IsAssetManagementOnly && CurrentRepProxyService.IsInRole(global::mivaTix.Framework.Web.PermissionRoleTypes.FAQ_Create_New_FAQs))
                                {
                                    name = "FAQ";
                                    imagePath = "~/Desktop/Images/FAQIcon.png";
                                }
                                else
                                    continue;
                                break;

                            // SERVICE REQUEST
                            case Fenvolia.cSupport.Entities.EntityTypes.ServiceCatalog:
                                // Service Request checks only the service catalog switch and
                                // requires no role. Every representative whose settings list this
                                // type sees it once catalogs are on.
                                if (Config.SysConfig.Global.UseServiceCatalogs)
                                {
                                    name = "Service Request";
                                    imagePath = "~/Resources/Images/Configuration/TreeNode/ServiceCatalog.png";
                                }
                                else
                                    continue;
                                break;

                            // LICENSE PROFILE
                            case Fenvolia.cSupport.Entities.EntityTypes.LicenseProfile:
                                if (Config.SysConfig.Asset.Enabled && CurrentRepProxyService.IsInRole(global::mivaTix.Framework.Web.PermissionRoleTypes.License_Management_Create_New))
                                {
                                    name = "License Profile";
                                    imagePath = "~/Desktop/Images/LicenseProfile.png";
                                }
                                else
                                    continue;
                                break;

                            // CONFIG ITEM
                            case Fenvolia.cSupport.Entities.EntityTypes.ConfigurationItem:
                                // Configuration Item needs both the CMDB switch and the
                                // configuration item create role.
                                if (Config.SysConfig.Global.UseCMDB && CurrentRepProxyService.IsInRole(global::mivaTix.Framework.Web.PermissionRoleTypes.ConfigurationItem_Create))
                                {
                                    name = "Configuration Item";
                                    imagePath = "~/Incident/images/tabs/ConfigurationItems.png";
                                }
                                else
                                    continue;
                                break;

                            // A number that matches none of the listed entity types adds nothing
                            // and leaves hasItems unchanged.
                            default:
                                continue;
                        }

                        // flag that we have items for rendering the toolbar
                        hasItems = true;

                        // create button item with property values applied
                        RadToolBarButton radBtn = new RadToolBarButton();
                        radBtn.ImageUrl = imagePath;
                        radBtn.ToolTip = name;
                        // The link does nothing by itself, so clicking the button doesn't navigate
                        // the page; the button's Value carries the type.
                        radBtn.NavigateUrl = "javascript:void(0);";
                        // Value keeps the raw first field rather than the parsed typeVal, so an
                        // entry written as '07' stores '07', not '7'.
                        radBtn.Value = parts[0];
                        // do we have a shortcut to apply?
                        if (!string.IsNullOrEmpty(shortCut))
                        {
                            // AccessKey takes the shortcut text exactly as given; nothing checks
                            // its length or whether another entry uses the same key.
                            radBtn.AccessKey = shortCut;
                            // The tooltip names the key combination, using the lowercased browser
                            // and platform read earlier. For name 'Incident' and shortcut 'I',
                            // browser 'firefox' on a known platform gives 'Incident (Alt + Shift +
                            // I)', and other browsers give 'Incident (Alt + I)'. When the platform
                            // reports 'unknown', no modifier is shown, giving 'Incident (I)'.
                            radBtn.ToolTip = string.Format("{0} ({1}{2})", radBtn.ToolTip, platform != "unknown" ? browser == "firefox" ? "Alt + Shift + " : "Alt + " : string.Empty, shortCut);
                        }
                        // add button item to tool bar
                        this.uxToolbar_QuickCreate.Items.Add(radBtn);

                        // create a separator and add it to the tool bar too
                        radBtn = new RadToolBarButton();
                        // A separator follows every button, including the last one. After the loop
                        // the final separator is removed when hasItems is true, leaving separators
                        // only between buttons.
                        radBtn.IsSeparator = true;
                        this.uxToolbar_QuickCreate.Items.Add(radBtn);
                    }
                }

                // do we have items to display?
                if (hasItems)
                    // remove the last separator
                    this.uxToolbar_QuickCreate.Items.RemoveAt(this.uxToolbar_QuickCreate.Items.Count - 1);
                else
                    // hide the tool bar since there is nothing to show
                    this.uxToolbar_QuickCreate.Visible = false;
            }
        }
    }
}
