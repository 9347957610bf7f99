/*
 * Builds the action toolbar of a query results grid as a Web Forms item template, appending image
 * buttons and action controls to the given container in a fixed order. A refresh button (only for
 * uncategorized queries) and a hidden cancel-search button come first, then the actions the
 * query's module allows, and an export button floated right comes last. Each module's action set
 * depends on the current representative's roles, rep flags and system configuration settings, all
 * read at the moment the template is instantiated. The enclosing RadGrid is found by walking up
 * the control tree; it is handed to the actions and used to resolve image URLs, while the buttons
 * themselves are added to the original container. The hidden cancel-search button is exposed so
 * other code can reach it after the template has run.
 */
namespace Fenvolia.cSupport.Web.UI.Desktop.UserControls.QueryEngine.Actions
{
    using System.Runtime.CompilerServices;
    using mivaTix.Framework.Web;
    using Fenvolia.cSupport.Data.Proxy;
    using Fenvolia.cSupport.Data.Proxy.Config;
    using Fenvolia.cSupport.Entities;
    using Fenvolia.cSupport.Entities.Generated;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using Telerik.Web.UI;

    /// <summary>
    /// Holds the query whose module and categorized flag choose the toolbar contents; each call to
    /// InstantiateIn overwrites the stored container and cancel-search button.
    /// </summary>
    public class ViewActionItemTemplate : ITemplate
    {
        /// <summary>
        /// The container passed to InstantiateIn, kept unchanged while the local variable walks up
        /// to the grid; CreateItem and every module case add their controls here, so it must be set
        /// before CreateItem runs.
        /// </summary>
        private Control _container;
        /// <summary>
        /// Set on each InstantiateIn call and null until the first one.
        /// </summary>
        private ImageButton _cancelSearchImageButton;
        private Query _query;

        /// <summary>
        /// The query is stored as given; InstantiateIn reads its Categorized and Module properties,
        /// so it must not be null by then.
        /// </summary>
        public ViewActionItemTemplate(Query query)
        {
            this._query = query;
        }

        /// <summary>
        /// Reads roles and configuration on every call, so a change to a rep's roles shows up the
        /// next time the grid instantiates the template.
        /// </summary>
        public void InstantiateIn(Control container)
        {
            // Saved before the walk below reassigns the parameter, so buttons land in the original
            // container rather than in the grid.
            this._container = container;
            // Climbs parent by parent until it reaches a RadGrid; if the container is itself a
            // RadGrid the loop does not run. With no RadGrid ancestor the walk reaches a null
            // Parent and throws a NullReferenceException, so the template must only be used inside
            // a RadGrid.
            while (!(container is RadGrid))
            {
                container = container.Parent;
            }
            // Categorized queries get no refresh button, so the cancel-search button is then the
            // first control in the toolbar.
            if (!this._query.Categorized)
            {
                // CreateItem already adds the button to the container, so only its size and
                // padding need adjusting here.
                ImageButton button = this.CreateItem("Refresh", "Refresh", container.ResolveUrl("~/Desktop/Images/QueryEngine/RefreshButton.png"), "handleRefresh(); return false;", "left");
                // Unit.Empty clears the 24-pixel size that CreateItem set, so the refresh image
                // renders at its natural size, with 2px of top padding instead.
                button.Height = button.Width = Unit.Empty;
                button.Style[HtmlTextWriterStyle.PaddingTop] = "2px";
            }
            // Created for every query and left in the toolbar but hidden; a control with Visible
            // false is not rendered, so it appears only once other code makes it visible through
            // CancelSearchImageButton.
            this._cancelSearchImageButton = this.CreateItem("Cancel Search", "ClearSearch", container.ResolveUrl("~/Desktop/Images/QueryEngine/CancelSearch.png"), "handleCancelSearch(); return false;", "left");
            this._cancelSearchImageButton.Visible = false;
            // The module is cast to int and the case labels are QueryEngineModule members, so
            // those members must be integer constants. A module with no case adds no action
            // controls, leaving only refresh, cancel search and export. Each action receives the
            // grid and the module, only its ActionControl is added, and the order of the Add calls
            // is the order of the toolbar.
            switch ((int)this._query.Module)
            {
                // Incidents get the widest set: open, print, survey, correspondence and relate
                // always; new, delete and route by role; data override by a rep flag.
                case QueryEngineModule.Incidents:
                    this._container.Controls.Add(new OpenDocumentAction(container, this._query.Module).ActionControl);
                    if (CurrentRepProxyService.IsInRole(AccessRoleTypes.Incident_Author))
                    {
                        this._container.Controls.Add(new NewDocumentAction(container, this._query.Module).ActionControl);
                    }
                    this._container.Controls.Add(new PrintDocumentAction(container, this._query.Module).ActionControl);
                    if (CurrentRepProxyService.IsInRole(PermissionRoleTypes.Incident_Delete))
                    {
                        this._container.Controls.Add(new DeleteDocumentAction(container, this._query.Module).ActionControl);
                    }
	                // Routing shows if the rep holds either the full route permission or the
	                // group-only variant; the toolbar does not distinguish which one.
	                if(CurrentRepProxyService.IsInRole(PermissionRoleTypes.Incident_Route) ||
	                    CurrentRepProxyService.IsInRole(PermissionRoleTypes.Incident_Route_By_Group_Only))
	                {
		                this._container.Controls.Add(new RouteDocumentAction(container, this._query.Module).ActionControl);
	                }
                    this._container.Controls.Add(new SendSurveyAction(container, this._query.Module).ActionControl);
                    this._container.Controls.Add(new SendCorrespondenceAction(container, this._query.Module).ActionControl);
                    this._container.Controls.Add(new RelateDocumentAction(container, this._query.Module).ActionControl);
                    // Gated by a flag on the representative record rather than by a role.
                    if (CurrentRepProxyService.SupportRepresentative.AllowIncidentDataOverride)
                    {
                        this._container.Controls.Add(new DataOverrideAction(container, this._query.Module).ActionControl);
                    }
                    break;

                // Changes follow the Incidents pattern minus the survey, correspondence and relate
                // actions.
                case QueryEngineModule.Changes:
                    this._container.Controls.Add(new OpenDocumentAction(container, this._query.Module).ActionControl);
                    if (CurrentRepProxyService.IsInRole(AccessRoleTypes.Change_Author))
                    {
                        this._container.Controls.Add(new NewDocumentAction(container, this._query.Module).ActionControl);
                    }
                    this._container.Controls.Add(new PrintDocumentAction(container, this._query.Module).ActionControl);
                    if (CurrentRepProxyService.IsInRole(PermissionRoleTypes.Change_Delete))
                    {
                        this._container.Controls.Add(new DeleteDocumentAction(container, this._query.Module).ActionControl);
                    }
	                if(CurrentRepProxyService.IsInRole(PermissionRoleTypes.Change_Route) ||
	                    CurrentRepProxyService.IsInRole(PermissionRoleTypes.Change_Route_By_Group_Only))
	                {
		                this._container.Controls.Add(new RouteDocumentAction(container, this._query.Module).ActionControl);
	                }
                    // Changes and Problems read the same AllowIncidentDataOverride flag as
                    // Incidents, so one rep setting controls data override in all three modules.
                    if (CurrentRepProxyService.SupportRepresentative.AllowIncidentDataOverride)
                    {
                        this._container.Controls.Add(new DataOverrideAction(container, this._query.Module).ActionControl);
                    }
                    break;

                // Problems repeat the Changes pattern with the Problem roles.
                case QueryEngineModule.Problems:
                    this._container.Controls.Add(new OpenDocumentAction(container, this._query.Module).ActionControl);
                    if (CurrentRepProxyService.IsInRole(AccessRoleTypes.Problem_Author))
                    {
                        this._container.Controls.Add(new NewDocumentAction(container, this._query.Module).ActionControl);
                    }
                    this._container.Controls.Add(new PrintDocumentAction(container, this._query.Module).ActionControl);
                    if (CurrentRepProxyService.IsInRole(PermissionRoleTypes.Problem_Delete))
                    {
                        this._container.Controls.Add(new DeleteDocumentAction(container, this._query.Module).ActionControl);
                    }
	                if(CurrentRepProxyService.IsInRole(PermissionRoleTypes.Problem_Route) ||
	                    CurrentRepProxyService.IsInRole(PermissionRoleTypes.Problem_Route_By_Group_Only))
	                {
		                this._container.Controls.Add(new RouteDocumentAction(container, this._query.Module).ActionControl);
	                }
                    if (CurrentRepProxyService.SupportRepresentative.AllowIncidentDataOverride)
                    {
                        this._container.Controls.Add(new DataOverrideAction(container, this._query.Module).ActionControl);
                    }
                    break;

                // Purchases have no route or data override; group membership actions appear
                // instead.
                case QueryEngineModule.Purchases:
                    this._container.Controls.Add(new OpenDocumentAction(container, this._query.Module).ActionControl);
                    if (CurrentRepProxyService.IsInRole(AccessRoleTypes.Purchasing_Author))
                    {
                        this._container.Controls.Add(new NewDocumentAction(container, this._query.Module).ActionControl);
                    }
                    this._container.Controls.Add(new PrintDocumentAction(container, this._query.Module).ActionControl);
                    // Add and remove are granted together by the editor role, so a rep never sees
                    // one without the other.
                    if (CurrentRepProxyService.IsInRole(AccessRoleTypes.Purchasing_Editor))
                    {
                        this._container.Controls.Add(new AddToGroupAction(container, this._query.Module).ActionControl);
                        this._container.Controls.Add(new RemoveFromGroupAction(container, this._query.Module).ActionControl);
                    }
                    // Delete uses the request-delete permission, not the editor role, so an editor
                    // can see group actions yet no delete button.
                    if (CurrentRepProxyService.IsInRole(PermissionRoleTypes.Purchasing_Delete_Requests))
                    {
                        this._container.Controls.Add(new DeleteDocumentAction(container, this._query.Module).ActionControl);
                    }
                    break;

                // Customers combine role checks with system settings; the three settings below are
                // read only when the rep holds Customer_Editor.
                case QueryEngineModule.Customers:
                    this._container.Controls.Add(new OpenDocumentAction(container, this._query.Module).ActionControl);
                    if (CurrentRepProxyService.IsInRole(AccessRoleTypes.Customer_Author))
                    {
                        this._container.Controls.Add(new NewDocumentAction(container, this._query.Module).ActionControl);
                    }
                    this._container.Controls.Add(new PrintDocumentAction(container, this._query.Module).ActionControl);
                    if (CurrentRepProxyService.IsInRole(AccessRoleTypes.Customer_Editor))
                    {
                        this._container.Controls.Add(new AddToGroupAction(container, this._query.Module).ActionControl);
                        this._container.Controls.Add(new RemoveFromGroupAction(container, this._query.Module).ActionControl);
                        // Example: a Customer_Editor on a system with purchasing on and approvals
                        // and multi-level companies off gets add to group, remove from group and
                        // associate cost center, in that order.
                        if (SysConfig.Global.UsePurchasing)
                        {
                            this._container.Controls.Add(new AssociateCostCenterAction(container, this._query.Module).ActionControl);
                        }
                        if (SysConfig.Incident.Approvals.Enabled)
                        {
                            this._container.Controls.Add(new AssociateApprovalCycleAction(container, this._query.Module).ActionControl);
                        }
                        // With multi-level companies on, customers get both an add-to-company and
                        // a remove-from-company action.
                        if (SysConfig.Global.UseMultiLevelCompanies)
                        {
                            this._container.Controls.Add(new AddToCompanyAction(container, this._query.Module).ActionControl);
                            this._container.Controls.Add(new RemoveFromCompanyAction(container, this._query.Module).ActionControl);
                        }
                    }
                    // Not nested under the editor check: it needs the service catalogs setting and
                    // Customer_Edit, which comes from PermissionRoleTypes rather than the
                    // AccessRoleTypes Customer_Editor role.
                    if (SysConfig.Global.UseServiceCatalogs && CurrentRepProxyService.IsInRole(PermissionRoleTypes.Customer_Edit))
                    {
                        this._container.Controls.Add(new AddServiceCostViewPermissionAction(container, this._query.Module).ActionControl);
                        this._container.Controls.Add(new RemoveServiceCostViewPermissionAction(container, this._query.Module).ActionControl);
                    }
                    if (CurrentRepProxyService.IsInRole(PermissionRoleTypes.Customer_Delete))
                    {
                        this._container.Controls.Add(new DeleteDocumentAction(container, this._query.Module).ActionControl);
                    }
                    // Survey and correspondence are added with no role check, after the delete
                    // button.
                    this._container.Controls.Add(new SendSurveyAction(container, this._query.Module).ActionControl);
                    this._container.Controls.Add(new SendCorrespondenceAction(container, this._query.Module).ActionControl);
                    break;

                // Uses the same setting checks as Customers, but with multi-level companies a
                // single add-parent-company action replaces the add/remove company pair, and no
                // service catalog, survey or correspondence actions are added.
                case QueryEngineModule.Companies:
                    this._container.Controls.Add(new OpenDocumentAction(container, this._query.Module).ActionControl);
                    // Company records are gated by the Customer create, group-edit and delete
                    // roles, so changing those roles also changes this toolbar.
                    if (CurrentRepProxyService.IsInRole(AccessRoleTypes.Customer_Author))
                    {
                        this._container.Controls.Add(new NewDocumentAction(container, this._query.Module).ActionControl);
                    }
                    this._container.Controls.Add(new PrintDocumentAction(container, this._query.Module).ActionControl);
                    if (CurrentRepProxyService.IsInRole(AccessRoleTypes.Customer_Editor))
                    {
                        this._container.Controls.Add(new AddToGroupAction(container, this._query.Module).ActionControl);
                        this._container.Controls.Add(new RemoveFromGroupAction(container, this._query.Module).ActionControl);
                        if (SysConfig.Global.UsePurchasing)
                        {
                            this._container.Controls.Add(new AssociateCostCenterAction(container, this._query.Module).ActionControl);
                        }
                        if (SysConfig.Incident.Approvals.Enabled)
                        {
                            this._container.Controls.Add(new AssociateApprovalCycleAction(container, this._query.Module).ActionControl);
                        }
                        if (SysConfig.Global.UseMultiLevelCompanies)
                        {
                            this._container.Controls.Add(new AddParentCompanyAction(container, this._query.Module).ActionControl);
                        }
                    }
                    if (CurrentRepProxyService.IsInRole(PermissionRoleTypes.Customer_Delete))
                    {
                        this._container.Controls.Add(new DeleteDocumentAction(container, this._query.Module).ActionControl);
                    }
                    break;

                // Survey responses have no open action; beside the fixed buttons the toolbar holds
                // at most a delete button.
                case QueryEngineModule.SurveyResponses:
                    if (CurrentRepProxyService.IsInRole(PermissionRoleTypes.Survey_Request_And_Response_Delete))
                    {
                        this._container.Controls.Add(new DeleteDocumentAction(container, this._query.Module).ActionControl);
                    }
                    break;

                // Survey requests and responses share one delete permission.
                case QueryEngineModule.SurveyRequests:
                    this._container.Controls.Add(new OpenDocumentAction(container, this._query.Module).ActionControl);
                    if (CurrentRepProxyService.IsInRole(PermissionRoleTypes.Survey_Request_And_Response_Delete))
                    {
                        this._container.Controls.Add(new DeleteDocumentAction(container, this._query.Module).ActionControl);
                    }
                    break;

                // New is added with no role check; delete depends on the rep's knowledge-approver
                // flag rather than on a role.
                case QueryEngineModule.KnowledgeEntries:
                    this._container.Controls.Add(new OpenDocumentAction(container, this._query.Module).ActionControl);
                    this._container.Controls.Add(new NewDocumentAction(container, this._query.Module).ActionControl);
                    this._container.Controls.Add(new PrintDocumentAction(container, this._query.Module).ActionControl);
                    if (CurrentRepProxyService.SupportRepresentative.IsKnowledgeApprover)
                    {
                        this._container.Controls.Add(new DeleteDocumentAction(container, this._query.Module).ActionControl);
                    }
                    break;

                // Correspondence can only be opened from this toolbar.
                case QueryEngineModule.Correspondence:
                    this._container.Controls.Add(new OpenDocumentAction(container, this._query.Module).ActionControl);
                    break;

                case QueryEngineModule.FAQs:
                    this._container.Controls.Add(new OpenDocumentAction(container, this._query.Module).ActionControl);
                    if (CurrentRepProxyService.IsInRole(PermissionRoleTypes.FAQ_Create_New_FAQs))
                    {
                        this._container.Controls.Add(new NewDocumentAction(container, this._query.Module).ActionControl);
                    }
                    this._container.Controls.Add(new PrintDocumentAction(container, this._query.Module).ActionControl);
                    if (CurrentRepProxyService.IsInRole(PermissionRoleTypes.FAQ_Delete_FAQs))
                    {
                        this._container.Controls.Add(new DeleteDocumentAction(container, this._query.Module).ActionControl);
                    }
                    break;

                // Here even open is gated, by the view permission, while print is added for every
                // rep.
                case QueryEngineModule.Headlines:
                    if (CurrentRepProxyService.IsInRole(PermissionRoleTypes.Headline_View))
                    {
                        this._container.Controls.Add(new OpenDocumentAction(container, this._query.Module).ActionControl);
                    }
                    if (CurrentRepProxyService.IsInRole(PermissionRoleTypes.Headline_Create_New))
                    {
                        this._container.Controls.Add(new NewDocumentAction(container, this._query.Module).ActionControl);
                    }
                    this._container.Controls.Add(new PrintDocumentAction(container, this._query.Module).ActionControl);
                    if (CurrentRepProxyService.IsInRole(PermissionRoleTypes.Headline_Delete))
                    {
                        this._container.Controls.Add(new DeleteDocumentAction(container, this._query.Module).ActionControl);
                    }
                    break;

                // Open needs the view-all permission; a rep without it still gets print.
                case QueryEngineModule.ServiceContracts:
                    if (CurrentRepProxyService.IsInRole(PermissionRoleTypes.Service_Contract_View_All))
                    {
                        this._container.Controls.Add(new OpenDocumentAction(container, this._query.Module).ActionControl);
                    }
                    if (CurrentRepProxyService.IsInRole(PermissionRoleTypes.Service_Contract_Author_Create_New))
                    {
                        this._container.Controls.Add(new NewDocumentAction(container, this._query.Module).ActionControl);
                    }
                    this._container.Controls.Add(new PrintDocumentAction(container, this._query.Module).ActionControl);
                    if (CurrentRepProxyService.IsInRole(PermissionRoleTypes.Service_Contract_Delete))
                    {
                        this._container.Controls.Add(new DeleteDocumentAction(container, this._query.Module).ActionControl);
                    }
                    break;

                case QueryEngineModule.ConfigurationItems:
                    this._container.Controls.Add(new OpenDocumentAction(container, this._query.Module).ActionControl);
                    if (CurrentRepProxyService.IsInRole(PermissionRoleTypes.ConfigurationItem_Create))
                    {
                        this._container.Controls.Add(new NewDocumentAction(container, this._query.Module).ActionControl);
                    }
                    this._container.Controls.Add(new PrintDocumentAction(container, this._query.Module).ActionControl);
                    // Delete needs both the delete and the edit permission; holding only one of
                    // them hides it.
                    if (CurrentRepProxyService.IsInRole(PermissionRoleTypes.ConfigurationItem_Delete) && CurrentRepProxyService.IsInRole(PermissionRoleTypes.ConfigurationItem_Edit))
                    {
                        this._container.Controls.Add(new DeleteDocumentAction(container, this._query.Module).ActionControl);
                    }
                    break;

                // Work items get only open and print, with no role checks.
                case QueryEngineModule.WorkItems:
                    this._container.Controls.Add(new OpenDocumentAction(this._container, this._query.Module).ActionControl);
                    this._container.Controls.Add(new PrintDocumentAction(this._container, this._query.Module).ActionControl);
                    break;

                case QueryEngineModule.SoftwareLicenseProfile:
                    this._container.Controls.Add(new OpenDocumentAction(container, this._query.Module).ActionControl);
                    if (CurrentRepProxyService.IsInRole(PermissionRoleTypes.License_Management_Create_New))
                    {
                        this._container.Controls.Add(new NewDocumentAction(container, this._query.Module).ActionControl);
                    }
                    this._container.Controls.Add(new PrintDocumentAction(container, this._query.Module).ActionControl);
                    if (CurrentRepProxyService.IsInRole(PermissionRoleTypes.License_Management_Delete))
                    {
                        this._container.Controls.Add(new DeleteDocumentAction(container, this._query.Module).ActionControl);
                    }
                    break;

                // Scan comparisons have no new action; open and print are shown to every rep.
                case QueryEngineModule.AssetScanComparison:
                    this._container.Controls.Add(new OpenDocumentAction(container, this._query.Module).ActionControl);
                    this._container.Controls.Add(new PrintDocumentAction(container, this._query.Module).ActionControl);
                    if (CurrentRepProxyService.IsInRole(PermissionRoleTypes.Asset_Scan_Delete))
                    {
                        this._container.Controls.Add(new DeleteDocumentAction(container, this._query.Module).ActionControl);
                    }
                    break;

                // Dynamic and inventory scans share the Asset_Scan role for new and
                // Asset_Scan_Delete for delete.
                case QueryEngineModule.DynamicAssetScan:
                    this._container.Controls.Add(new OpenDocumentAction(container, this._query.Module).ActionControl);
                    if (CurrentRepProxyService.IsInRole(PermissionRoleTypes.Asset_Scan))
                    {
                        this._container.Controls.Add(new NewDocumentAction(container, this._query.Module).ActionControl);
                    }
                    this._container.Controls.Add(new PrintDocumentAction(container, this._query.Module).ActionControl);
                    if (CurrentRepProxyService.IsInRole(PermissionRoleTypes.Asset_Scan_Delete))
                    {
                        this._container.Controls.Add(new DeleteDocumentAction(container, this._query.Module).ActionControl);
                    }
                    break;

                case QueryEngineModule.InventoryAssetScan:
                    this._container.Controls.Add(new OpenDocumentAction(container, this._query.Module).ActionControl);
                    if (CurrentRepProxyService.IsInRole(PermissionRoleTypes.Asset_Scan))
                    {
                        this._container.Controls.Add(new NewDocumentAction(container, this._query.Module).ActionControl);
                    }
                    this._container.Controls.Add(new PrintDocumentAction(container, this._query.Module).ActionControl);
                    if (CurrentRepProxyService.IsInRole(PermissionRoleTypes.Asset_Scan_Delete))
                    {
                        this._container.Controls.Add(new DeleteDocumentAction(container, this._query.Module).ActionControl);
                    }
                    break;

                // Archived incidents can only be opened.
                case QueryEngineModule.ArchivedIncidents:
                    this._container.Controls.Add(new OpenDocumentAction(this._container, this._query.Module).ActionControl);
                    break;

                // Products get no print action; new and delete use separate purchasing
                // permissions.
                case QueryEngineModule.Products:
                    this._container.Controls.Add(new OpenDocumentAction(container, this._query.Module).ActionControl);
                    if (CurrentRepProxyService.IsInRole(PermissionRoleTypes.Purchasing_Author_Products))
                    {
                        this._container.Controls.Add(new NewDocumentAction(container, this._query.Module).ActionControl);
                    }
                    if (CurrentRepProxyService.IsInRole(PermissionRoleTypes.Purchasing_Delete_Products))
                    {
                        this._container.Controls.Add(new DeleteDocumentAction(container, this._query.Module).ActionControl);
                    }
                    break;

                // Delete is checked against a PermissionRoleTypes entry, while new and the group
                // actions use AccessRoleTypes entries.
                case QueryEngineModule.Assets:
                    this._container.Controls.Add(new OpenDocumentAction(container, this._query.Module).ActionControl);
                    if (CurrentRepProxyService.IsInRole(AccessRoleTypes.Asset_Author))
                    {
                        this._container.Controls.Add(new NewDocumentAction(container, this._query.Module).ActionControl);
                    }
                    this._container.Controls.Add(new PrintDocumentAction(container, this._query.Module).ActionControl);
                    // Group add and remove share one role, as in Purchases and Customers.
                    if(CurrentRepProxyService.IsInRole(AccessRoleTypes.Asset_Editor))
                    {
                        this._container.Controls.Add(new AddToGroupAction(container, this._query.Module).ActionControl);
                        this._container.Controls.Add(new RemoveFromGroupAction(container, this._query.Module).ActionControl);
                    }
                    if (CurrentRepProxyService.IsInRole(PermissionRoleTypes.Asset_Delete))
                    {
                        this._container.Controls.Add(new DeleteDocumentAction(container, this._query.Module).ActionControl);
                    }
                    break;
            }
            // Added after every module action and floated right, so it sits at the far end however
            // many actions precede it; the returned button is not kept.
            this.CreateItem("Export", "Export", container.ResolveUrl("~/Desktop/Images/QueryEngine/Export.png"), "handleExport(); return false;", "right");
        }

        /// <summary>
        /// Creates an image button, adds it to _container and returns it so the caller can adjust
        /// it further. The command name doubles as the control ID, so the names used here (Refresh,
        /// ClearSearch, Export) must stay distinct within one container.
        /// </summary>
        private ImageButton CreateItem(string toolTip, string commandName, string imageUrl, string clientClick, string floatDirection)
        {
            ImageButton button = new ImageButton();
            button.ToolTip = toolTip;
            button.CommandName = commandName;
            button.ID = commandName;
            button.ImageUrl = imageUrl;
            // 0x18 is 24, so every button starts as a 24-by-24 pixel image; the refresh button
            // clears this afterwards.
            button.Height = Unit.Pixel(0x18);
            button.Width = Unit.Pixel(0x18);
            // Each script passed in ends with return false, which cancels the browser's form
            // submission, so a click runs only the client handler and causes no postback.
            button.OnClientClick = clientClick;
            button.Style[HtmlTextWriterStyle.MarginRight] = "5px";
            button.Style[HtmlTextWriterStyle.MarginLeft] = "5px";
            // The direction is written into the inline style as given: left for refresh and cancel
            // search, right for export.
            button.Style["float"] = floatDirection;
            // Depends on _container, so this can only run after InstantiateIn has stored it.
            this._container.Controls.Add(button);
            return button;
        }

        /// <summary>
        /// Returns the button from the latest InstantiateIn call, or null before the first one,
        /// letting other code reach the hidden cancel-search button, for example to set Visible.
        /// </summary>
        public ImageButton CancelSearchImageButton
        {
            get
            {
                return this._cancelSearchImageButton;
            }
        }
    }
}
