/*
 * Renders the desktop's tab strip and its right-click menus for the current support rep, and acts
 * on the menu choice that client script posts back through a hidden field. Page_Load picks the
 * side for the create toolbar and shows or hides the entries of the big create menu by license,
 * configuration and role. It calls BuildTabs only on the dashboard and designer pages it
 * recognises by URL path. BuildTabs emits one list item per open dashboard, then optional special
 * tabs and a trailing '+' tab, each with a context menu whose item values take the form choice:id.
 * uxHiddenField_MenuAction_ValueChanged parses the posted value, updates dashboards or the rep's
 * associations, resets the cached rep and redirects to TabbedDock.aspx.
 */
using System;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;

using mivaTix.Framework.Web;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;

using Fenvolia.cSupport.Data;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Services;

using Fenvolia.cSupport.Web.UI;
using Fenvolia.cSupport.Web.UI.Common.userControls;

using Fenvolia.Web.Community;

using Telerik.Web.UI;

namespace Fenvolia.Desktop.UserControls
{
	public partial class TabMenu : System.Web.UI.UserControl
	{
		// private fields for rep permissions...
		// Incident permissions...
		private bool m_ViewMyAssignedIncidents;
		/// <summary>
		/// Like the other m_View fields, this is set by GetComponentsMenuItem from the current
		/// rep's roles each time it builds an enabled Add Content item, so the values reflect the
		/// last such call in the request.
		/// </summary>
		private bool m_ViewMyAuthoredIncidents;
		private bool m_ViewMyGroupsIncidents;
		private bool m_ViewMyLocationIncidents;
		private bool m_ViewAllIncidents;

		// Problem permissions...
		private bool m_ViewMyAssignedProblems;
		private bool m_ViewMyAuthoredProblems;
		private bool m_ViewMyGroupsProblems;
		private bool m_ViewMyLocationProblems;
		private bool m_ViewAllProblems;

		// Change permissions...
		private bool m_ViewMyAssignedChanges;
		private bool m_ViewMyAuthoredChanges;
		private bool m_ViewMyGroupsChanges;
		private bool m_ViewMyLocationChanges;
		private bool m_ViewAllChanges;

		// Purchase permissions...
		private bool m_ViewPurchaseRequests;
		private bool m_ViewPurchaseOrders;
		/// <summary>
		/// True only when the rep holds both the purchase request and the purchase order view
		/// roles.
		/// </summary>
		private bool m_ViewAllPurchases;

		/// <summary>
		/// Backing value for DashboardId. Zero means not yet resolved, so the getter keeps trying
		/// its sources on each read until one gives a non-zero identifier.
		/// </summary>
		private int dashboardId;
		public int DashboardId
		{
			// Resolves lazily in a fixed order: the DashboardId query value, then the rep's
			// default dashboard when it is not new, then the first dashboard in the rep's list.
			// Example: no query value, a new default and dashboards [12, 30] give 12. If none
			// applies it returns 0. A non-numeric query value makes int.Parse throw a
			// FormatException.
			get
			{
                if (dashboardId == 0 && !string.IsNullOrEmpty(Request.QueryString["DashboardId"]))
                {
                    dashboardId = int.Parse(Request.QueryString["DashboardId"]);
                }
                else if (dashboardId == 0 && !CurrentRepProxyService.SupportRepresentative.DefaultDashboard.IsNew)
                {
                    dashboardId = CurrentRepProxyService.SupportRepresentative.DefaultDashboard.Identifier;
                }
                else if (dashboardId == 0 && CurrentRepProxyService.SupportRepresentative.Dashboards.Count > 0)
                {
                    dashboardId = CurrentRepProxyService.SupportRepresentative.Dashboards[0].Identifier;
                }

				return dashboardId;
			}
		}

		// methods, events and handlers...
        protected void Page_Load(Object sender, EventArgs e)
        {
                // Toolbar placement is applied only on the first request; postbacks do not
                // recompute it.
                if (!IsPostBack)
                {
                    // Each placeholder is visible only for its own setting, so a value other than
                    // Left or Right hides both toolbars.
                    uxPlaceHolder_DesktopCreateToolbar_Left.Visible =
                        CurrentRepProxyService.SupportRepresentative.DesktopCreateToolbarLocation ==
                        Fenvolia.cSupport.Entities.DesktopCreateToolbarLocations.Left;

                    uxPlaceHolder_DesktopCreateToolbar_Right.Visible =
                        CurrentRepProxyService.SupportRepresentative.DesktopCreateToolbarLocation ==
                        Fenvolia.cSupport.Entities.DesktopCreateToolbarLocations.Right;
                }

			// Added on every request, postbacks included. ResolveUrl on a user control resolves
			// the bare file name against this control's folder rather than the page's.
			ScriptManager.GetCurrent(Page).Scripts.Add(new ScriptReference(this.ResolveUrl("TabMenu.ascx.js")));

			if (Request.Browser.Browser.ToLower() == "ie" && Request.Browser.MajorVersion == 6)
			{
				//Fix PNG transparent for IE 6

				this.uxLink_Action.Style.Add("behavior", string.Format("url({0})", this.ResolveUrl("~/Resources/PngTransparency/iepngfix.htc")));
			}

			// The tab strip is built only when the lowercased local path contains one of these
			// fragments, and BuildTabs is not called on other pages. BuildTabs checks the same
			// fragments again to choose the active and special tabs, so a page added here also
			// needs a detection there.
			if (Request.Url.LocalPath.ToLower().Contains("tabbeddock")
				|| Request.Url.LocalPath.ToLower().Contains("tabbedpages/configuration/")
				|| Request.Url.LocalPath.ToLower().Contains("chartdesigner")
				|| Request.Url.LocalPath.ToLower().Contains("alertdesigner")
				|| Request.Url.LocalPath.ToLower().Contains("alertmanager")
				|| Request.Url.LocalPath.ToLower().Contains("queryengine/design.aspx")
				|| Request.Url.LocalPath.ToLower().Contains("designcustom.aspx")
				|| Request.Url.LocalPath.ToLower().Contains("manage.aspx")
				|| Request.Url.LocalPath.ToLower().Contains("tabbedpages/reports/explorer.aspx")
				|| Request.Url.LocalPath.ToLower().Contains("preferences.aspx")
				)
			{
				this.BuildTabs();
			}

		    // Each big-menu entry is shown by setting its inline display to an empty string, which
		    // drops the rule, and hidden with 'none'. FindControl looks up every list element by
		    // ID inside the menu's first item. Example: a license with IsAssetManagementOnly true
		    // hides New Incident even when the rep holds Incident_Create_New.
		    this.uxRadContextMenu_BigMenu.Items[0].FindControl("uxLi_NewIncident").As<HtmlGenericControl>().Style[HtmlTextWriterStyle.Display] = !SysConfig.License.IsAssetManagementOnly && CurrentRepProxyService.IsInRole(PermissionRoleTypes.Incident_Create_New) ? string.Empty : "none";
			this.uxRadContextMenu_BigMenu.Items[0].FindControl("uxLi_NewProblem").As<HtmlGenericControl>().Style[HtmlTextWriterStyle.Display] = SysConfig.Global.UseProblemManagement && CurrentRepProxyService.IsInRole(PermissionRoleTypes.Problem_Create_New) ? string.Empty : "none";
			this.uxRadContextMenu_BigMenu.Items[0].FindControl("uxLi_NewChange").As<HtmlGenericControl>().Style[HtmlTextWriterStyle.Display] = SysConfig.Global.UseChangeManagement && CurrentRepProxyService.IsInRole(PermissionRoleTypes.Change_Create_New) ? string.Empty : "none";
			// New Purchase needs asset support enabled, purchasing turned on and the
			// request-author role. Any one of them false hides it.
			this.uxRadContextMenu_BigMenu.Items[0].FindControl("uxLi_NewPurchase").As<HtmlGenericControl>().Style[HtmlTextWriterStyle.Display] = SysConfig.Asset.Enabled && SysConfig.Global.UsePurchasing && CurrentRepProxyService.IsInRole(PermissionRoleTypes.Purchasing_Author_Requests) ? string.Empty : "none";
			// New Customer and New Company below are both gated by the same Customer_Create_New
			// role.
			this.uxRadContextMenu_BigMenu.Items[0].FindControl("uxLi_NewCustomer").As<HtmlGenericControl>().Style[HtmlTextWriterStyle.Display] = CurrentRepProxyService.IsInRole(PermissionRoleTypes.Customer_Create_New) ? string.Empty : "none";
			this.uxRadContextMenu_BigMenu.Items[0].FindControl("uxLi_NewCompany").As<HtmlGenericControl>().Style[HtmlTextWriterStyle.Display] = CurrentRepProxyService.IsInRole(PermissionRoleTypes.Customer_Create_New) ? string.Empty : "none";
			this.uxRadContextMenu_BigMenu.Items[0].FindControl("uxLi_NewAsset").As<HtmlGenericControl>().Style[HtmlTextWriterStyle.Display] = SysConfig.Asset.Enabled && CurrentRepProxyService.IsInRole(PermissionRoleTypes.Asset_Create_New) ? string.Empty : "none";
			this.uxRadContextMenu_BigMenu.Items[0].FindControl("uxLi_NewAssetWizard").As<HtmlGenericControl>().Style[HtmlTextWriterStyle.Display] = SysConfig.Asset.Enabled && CurrentRepProxyService.IsInRole(PermissionRoleTypes.Use_Multiple_Asset_Wizard) ? string.Empty : "none";
			this.uxRadContextMenu_BigMenu.Items[0].FindControl("uxLi_NewDynamicAssetScan").As<HtmlGenericControl>().Style[HtmlTextWriterStyle.Display] = SysConfig.Asset.Enabled && CurrentRepProxyService.IsInRole(PermissionRoleTypes.Asset_Scan) ? string.Empty : "none";
			this.uxRadContextMenu_BigMenu.Items[0].FindControl("uxLi_NewAssetScanComparison").As<HtmlGenericControl>().Style[HtmlTextWriterStyle.Display] = SysConfig.Asset.Enabled && CurrentRepProxyService.IsInRole(PermissionRoleTypes.Asset_Scan) ? string.Empty : "none";
			this.uxRadContextMenu_BigMenu.Items[0].FindControl("uxLi_NewLicenseProfile").As<HtmlGenericControl>().Style[HtmlTextWriterStyle.Display] = SysConfig.Asset.Enabled && CurrentRepProxyService.IsInRole(PermissionRoleTypes.License_Management_Create_New) ? string.Empty : "none";
		    this.uxRadContextMenu_BigMenu.Items[0].FindControl("uxLi_Headline").As<HtmlGenericControl>().Style[HtmlTextWriterStyle.Display] = !SysConfig.License.IsAssetManagementOnly && CurrentRepProxyService.IsInRole(PermissionRoleTypes.Headline_View) ? string.Empty : "none";
		    this.uxRadContextMenu_BigMenu.Items[0].FindControl("uxLi_FAQ").As<HtmlGenericControl>().Style[HtmlTextWriterStyle.Display] = !SysConfig.License.IsAssetManagementOnly && CurrentRepProxyService.IsInRole(PermissionRoleTypes.FAQ_View) ? string.Empty : "none";
			this.uxRadContextMenu_BigMenu.Items[0].FindControl("uxLi_ServiceContract").As<HtmlGenericControl>().Style[HtmlTextWriterStyle.Display] = !SysConfig.License.IsAssetManagementOnly && SysConfig.Global.UseServiceContracts && CurrentRepProxyService.IsInRole(PermissionRoleTypes.Service_Contract_View_Active) ? string.Empty : "none";
			this.uxRadContextMenu_BigMenu.Items[0].FindControl("uxLi_ConfigurationItem").As<HtmlGenericControl>().Style[HtmlTextWriterStyle.Display] = SysConfig.Global.UseCMDB && CurrentRepProxyService.IsInRole(PermissionRoleTypes.ConfigurationItem_View) ? string.Empty : "none";

			// Service catalog visibility depends only on the configuration switch, not on any
			// role.
			this.uxRadContextMenu_BigMenu.Items[0].FindControl("uxLi_ServiceCatalog").As<HtmlGenericControl>().Style[HtmlTextWriterStyle.Display] = SysConfig.Global.UseServiceCatalogs ? string.Empty : "none";

		    this.uxRadContextMenu_BigMenu.Items[0].FindControl("uxLi_NewKnowledgeEntry").As<HtmlGenericControl>().Style[HtmlTextWriterStyle.Display] = !SysConfig.License.IsAssetManagementOnly ? string.Empty : "none";

			this.uxRadContextMenu_BigMenu.Items[0].FindControl("uxLi_NewProduct").As<HtmlGenericControl>().Style[HtmlTextWriterStyle.Display] = SysConfig.Asset.Enabled && SysConfig.Global.UsePurchasing && CurrentRepProxyService.IsInRole(PermissionRoleTypes.Purchasing_View_Products) ? string.Empty : "none";

			// Either the private or the shared create role is enough for Chart Designer. Standard
			// Query on the next line follows the same rule with the view create roles.
			this.uxRadContextMenu_BigMenu.Items[0].FindControl("uxLi_ChartDesigner").As<HtmlGenericControl>().Style[HtmlTextWriterStyle.Display] = CurrentRepProxyService.IsInRole(PermissionRoleTypes.Chart_Create_Private) || CurrentRepProxyService.IsInRole(PermissionRoleTypes.Chart_Create_Shared) ? string.Empty : "none";
			this.uxRadContextMenu_BigMenu.Items[0].FindControl("uxLi_StandardQuery").As<HtmlGenericControl>().Style[HtmlTextWriterStyle.Display] = CurrentRepProxyService.IsInRole(PermissionRoleTypes.View_Create_Private) || CurrentRepProxyService.IsInRole(PermissionRoleTypes.View_Create_Shared) ? string.Empty : "none";
			this.uxRadContextMenu_BigMenu.Items[0].FindControl("uxLi_ManageQueries").As<HtmlGenericControl>().Style[HtmlTextWriterStyle.Display] = CurrentRepProxyService.IsInRole(AccessRoleTypes.View_Author) || CurrentRepProxyService.IsInRole(ModuleRoleTypes.Views) || CurrentRepProxyService.IsInRole(AccessRoleTypes.View_Editor) || CurrentRepProxyService.IsInRole(ModuleRoleTypes.Views) ? string.Empty : "none";
            // The Reports entry appears only when reporting is enabled, the rep has the Reports
            // module role and ShowReportsTab is false. For reps with ShowReportsTab set, BuildTabs
            // adds a Reports tab instead.
            this.uxRadContextMenu_BigMenu.Items[0].FindControl("uxLi_Reports").As<HtmlGenericControl>().Style[HtmlTextWriterStyle.Display] = SysConfig.Global.SqlServerReportingEnabled && CurrentRepProxyService.IsInRole(ModuleRoleTypes.Reports) && !CurrentRepProxyService.SupportRepresentative.ShowReportsTab ? string.Empty : "none";
            
		    // Reads back the display values set just above, so it must stay after them. The Views
		    // and Charts group placeholder is hidden when all four of its entries are hidden, and
		    // shown when at least one is visible.
		    if (this.uxRadContextMenu_BigMenu.Items[0].FindControl("uxLi_ChartDesigner").As<HtmlGenericControl>().Style[HtmlTextWriterStyle.Display] == "none"
				&& this.uxRadContextMenu_BigMenu.Items[0].FindControl("uxLi_StandardQuery").As<HtmlGenericControl>().Style[HtmlTextWriterStyle.Display] == "none"
				&& this.uxRadContextMenu_BigMenu.Items[0].FindControl("uxLi_ManageQueries").As<HtmlGenericControl>().Style[HtmlTextWriterStyle.Display] == "none"
                && this.uxRadContextMenu_BigMenu.Items[0].FindControl("uxLi_Reports").As<HtmlGenericControl>().Style[HtmlTextWriterStyle.Display] == "none")
			{
				this.uxRadContextMenu_BigMenu.Items[0].FindControl("uxPlaceHolder_ViewsCharts").As<PlaceHolder>().Visible = false;
			}
			else
			{
				this.uxRadContextMenu_BigMenu.Items[0].FindControl("uxPlaceHolder_ViewsCharts").As<PlaceHolder>().Visible = true;
			}

			// The action link opens the big menu through the menu's ClientID, which exists only
			// once the control tree is built, so the onclick is written here on the server.
			uxLink_Action.Attributes.Add("onclick", string.Format("showMenu(event, '{0}');", this.uxRadContextMenu_BigMenu.ClientID));
		}

		/// <summary>
		/// Rebuilds the tab strip from scratch. It clears uxUl_Tabs and adds one tab per dashboard
		/// in the rep's list, then the optional Reports, Configuration and page-specific tabs, and
		/// finally the '+' tab. Each context menu goes into uxDiv_ContextMenus and targets the list
		/// item appended just before it, so each menu must be wired before the next item is added.
		/// </summary>
		private void BuildTabs()
		{
			// Clearing first stops a repeated call in the same request from duplicating tabs and
			// control IDs.
			uxUl_Tabs.Controls.Clear();

			// detect tabs displayed outside of TabbedDock and set choice values...

			#region TabID Detections
			bool configurationTabID = Request.Url.LocalPath.ToLower().Contains("tabbedpages/configuration/");
			// Each flag marks the page that is open now. Together they decide which special tab is
			// added and which tab is marked active.
			bool chartDesignerTabID = Request.Url.LocalPath.ToLower().Contains("chartdesigner");
			// Both the alert designer and the alert manager pages share the one Alerts tab.
			bool alertsTabID = Request.Url.LocalPath.ToLower().Contains("alertdesigner") || Request.Url.LocalPath.ToLower().Contains("alertmanager");
			bool viewDesignerTabID = Request.Url.LocalPath.ToLower().Contains("queryengine/design.aspx");
			bool designCustomTabID = Request.Url.LocalPath.ToLower().Contains("designcustom.aspx");
			bool manageTabID = Request.Url.LocalPath.ToLower().Contains("manage.aspx");
			bool reportsTabID = Request.Url.LocalPath.ToLower().Contains("tabbedpages/reports/explorer.aspx");
			// Dashboard tabs can be marked active only on TabbedDock.aspx; on the designer pages
			// none of them is highlighted.
			bool dashboardsTabID = Request.Url.LocalPath.ToLower().Contains("tabbeddock.aspx");
			bool preferenceTabID = Request.Url.LocalPath.ToLower().Contains("preferences.aspx");
			#endregion

			// setup variables for tabs...

			NewDashboardCollection availableDashboards = NewDashboardCollectionService.GetAllAvailableDashboardsForRep(
				CurrentRepProxyService.SupportRepresentative,
				new NewDashboardLoadSpan(false));

			// Both flags are recomputed at the top of each loop pass before they are read.
			bool isRepAuthorOrGroupMember = false;
			bool hasAccessToDashboard = false;
			NewDashboardLoadSpan nd = new NewDashboardLoadSpan(false);
			nd.Name.Load = true;
			nd.Author.Load = true;

			SupportRepresentativeLoadSpan ls = new SupportRepresentativeLoadSpan(false);
			ls.Groups.Load = true;
			ls.Dashboards.Load = true;

			// Source for the Add Existing Tab menu. A fresh rep entity is built by identifier with
			// only its groups and dashboards in the load span. The dashboards load just their name
			// and author, which is all that menu reads.
			NewDashboardCollection notMyTabs = NewDashboardCollectionService.GetAvailableDashboardsForRep(
				new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier, ls),
				nd);

			// Walks the rep's open tabs in the order of that list, so the on-screen tab order
			// follows it.
			foreach (NewDashboard dashboard in CurrentRepProxyService.SupportRepresentative.Dashboards)
			{
				// Membership in the full available set decides whether most menu items on this tab
				// can be enabled at all.
				isRepAuthorOrGroupMember =
					availableDashboards.Contains(dashboard);

				// The rep may manage the tab when it has a saved author and the rep is that
				// author, or when the tab is shared and the rep holds Tab_Edit_Shared.
				hasAccessToDashboard =
					!dashboard.Author.IsNew &&
					(dashboard.Author == CurrentRepProxyService.SupportRepresentative ||
					(dashboard.IsShared && CurrentRepProxyService.IsInRole(PermissionRoleTypes.Tab_Edit_Shared)));


				#region Regular Dashboard Tabs and Context Menu Items
				///////////////////////////////////////////////////////
				//
				// generate the asp.net controls for display...

				// tab...
				HtmlGenericControl li = new HtmlGenericControl("li");

				HyperLink hl = new HyperLink();
				// IDs carry the dashboard identifier so that each tab's link, arrow button and
				// menu stay unique among the dynamic controls.
				hl.ID = string.Format("uxLinkButton_Dashboard{0}", dashboard.Identifier);
				hl.NavigateUrl = string.Format("~/Desktop/TabbedPages/TabbedDock.aspx?DashboardId={0}", dashboard.Identifier);

				hl.ToolTip = string.Format("{0} : {1}",
					dashboard.IsShared ? "Shared" : "Private",
					dashboard.Author.DisplayName);

				// Example: on TabbedDock.aspx?DashboardId=12 only the tab with identifier 12 gets
				// the active class. The Sharing and Add Content items below test that class again,
				// so they are live only on this tab.
				if (
					dashboardsTabID
					&& dashboard.Identifier == this.DashboardId)
				{
					hl.CssClass = "active";
				}

				// Nested spans give the tab its shape: link, then rightSpan, then centerSpan
				// holding the name label and the arrow button.
				HtmlGenericControl rightSpan = new HtmlGenericControl("span");
				rightSpan.Attributes.Add("class", "rightSpan");

				HtmlGenericControl centerSpan = new HtmlGenericControl("span");
				centerSpan.Attributes.Add("class", "centerSpan");
				centerSpan.Style.Add("float", "left !important");

				rightSpan.Controls.Add(centerSpan);
				hl.Controls.Add(rightSpan);

				li.Controls.Add(hl);

				HtmlGenericControl lbl = new HtmlGenericControl("span");
				lbl.InnerHtml = dashboard.Name;
				lbl.Style.Add("float", "left");

				centerSpan.Controls.Add(lbl);

				// The arrow button opens this tab's context menu and reuses the link's tooltip as
				// its alternate text.
				ImageButton ib = new ImageButton();
				ib.ID = string.Format("uxImageButton_Menu{0}", dashboard.Identifier);
				ib.ImageUrl = this.ResolveUrl("~/RadControls/Web20Login/Menu/RootGroupArrowDown.gif");
				ib.Style.Add("float", "left");
				ib.AlternateText = hl.ToolTip;
				ib.Style.Add(HtmlTextWriterStyle.Margin, "-2px -2px 0px 5px");
				ib.Style.Add(HtmlTextWriterStyle.Padding, "2px");
				ib.Style.Add(HtmlTextWriterStyle.VerticalAlign, "middle");

				centerSpan.Controls.Add(ib);

				uxUl_Tabs.Controls.Add(li);

				// context menu...

				RadContextMenu cm = new RadContextMenu();
				cm.ID = string.Format("uxContextMenu_Tab{0}", dashboard.Identifier);
				cm.OnClientItemClicked = "contextMenuItemClicked";
				cm.EnableViewState = false;

				RadMenuItem rmiRenameTab = new RadMenuItem("Rename...");
				// Menu values are choice:identifier. uxHiddenField_MenuAction_ValueChanged splits
				// them on ':' and reads the enum's integer from the first part.
				rmiRenameTab.Value = string.Format("{0}:{1}", ((Int32)TabMenuChoices.RenameTab).ToString(), dashboard.Identifier.ToString());
				// Enabled only when the rep belongs to the available set and may also manage the
				// tab.
				rmiRenameTab.Enabled = isRepAuthorOrGroupMember != false ? hasAccessToDashboard : false;
				cm.Items.Add(rmiRenameTab);

				RadMenuItem rmiSaveTab = new RadMenuItem("Sharing &amp; Permissions...");
				rmiSaveTab.Value = string.Format("{0}:{1}", ((Int32)TabMenuChoices.SaveTab).ToString(), dashboard.Identifier.ToString());
				// Beyond membership and management rights, Sharing needs this to be the active
				// tab, the rep to hold Tab_Edit_Shared, and the dashboard not to be flagged as
				// default.
				rmiSaveTab.Enabled = isRepAuthorOrGroupMember && hl.CssClass == "active" && hasAccessToDashboard != false && (CurrentRepProxyService.IsInRole(PermissionRoleTypes.Tab_Edit_Shared)) && !dashboard.IsDefault;
				cm.Items.Add(rmiSaveTab);

				RadMenuItem rmiNewWindow = new RadMenuItem("Open in New Window...");
				rmiNewWindow.Value = string.Format("{0}:{1}", ((Int32)TabMenuChoices.OpenInNewWindow).ToString(), dashboard.Identifier.ToString());
				// Opening in a new window needs membership only.
				rmiNewWindow.Enabled = isRepAuthorOrGroupMember;
				cm.Items.Add(rmiNewWindow);

				// Add Content is live only on the active, non-view tab that the rep can manage.
				// Otherwise a disabled item with no children takes its place, so every tab menu
				// keeps the same entries.
				if (isRepAuthorOrGroupMember && !dashboard.IsViewTab && hl.CssClass == "active" && hasAccessToDashboard != false)
				{
					cm.Items.Add(this.GetComponentsMenuItem(true));
				}
				else
				{
					cm.Items.Add(this.GetComponentsMenuItem(false));
				}

				RadMenuItem rmiClose = new RadMenuItem("Close");
				rmiClose.Value = string.Format("{0}:{1}", ((Int32)TabMenuChoices.CloseTab).ToString(), dashboard.Identifier.ToString());
				// Close needs at least two open tabs, a shared dashboard, and a dashboard other
				// than the rep's default. Example: with a single tab open, Close is disabled.
				rmiClose.Enabled = CurrentRepProxyService.SupportRepresentative.Dashboards.Count > 1 && dashboard.IsShared && dashboard != CurrentRepProxyService.SupportRepresentative.DefaultDashboard;
				cm.Items.Add(rmiClose);

				RadMenuItem rmiDelete = new RadMenuItem("Delete");
				// The third part carries confirmation text that differs for shared tabs. The
				// server handler reads only the first two parts, and neither text contains ':', so
				// the split is unaffected.
				rmiDelete.Value = string.Format("{0}:{1}:{2}",
						((Int32)TabMenuChoices.DeleteDashboard).ToString(),
						dashboard.Identifier.ToString(),
						dashboard.IsShared ? "This is a shared tab. Deleting it will delete it for everyone. Ok to delete this tab?" : "Ok to delete this tab?");
				// Delete needs two or more open tabs and membership. It also needs either a shared
				// tab with Tab_Edit_Shared or the rep's own private tab with Tab_Create_Private.
				// The dashboard must be neither flagged default nor the rep's default.
				rmiDelete.Enabled = CurrentRepProxyService.SupportRepresentative.Dashboards.Count > 1 &&
						isRepAuthorOrGroupMember &&
						((dashboard.IsShared && CurrentRepProxyService.IsInRole(PermissionRoleTypes.Tab_Edit_Shared)) ||
						(dashboard.Author == CurrentRepProxyService.SupportRepresentative && !dashboard.IsShared && CurrentRepProxyService.IsInRole(PermissionRoleTypes.Tab_Create_Private))) &&
						!dashboard.IsDefault && dashboard != CurrentRepProxyService.SupportRepresentative.DefaultDashboard;
				cm.Items.Add(rmiDelete);


				ContextMenuElementTarget elementTarget = new ContextMenuElementTarget();
				// The last control in uxUl_Tabs is the li appended above, so the menu is attached
				// to this tab. ClientID is read after the li joins the tree, where it gets its
				// naming-container prefix.
				elementTarget.ElementID = uxUl_Tabs.Controls[uxUl_Tabs.Controls.Count - 1].ClientID;

				cm.Targets.Add(elementTarget);

				// only create the cm if you have menu items
				if (cm.Items.Count > 0)
				{
					// The menu is added to the tree before its ClientID is written into the arrow
					// button's click script, so the script names the rendered ID.
					uxDiv_ContextMenus.Controls.Add(cm);

					ib.OnClientClick = string.Format("showMenu(event, '{0}');", cm.ClientID);
				}
				else
				{
					ib.Visible = false;
				}

				#endregion
			}

			// code to show the special tabs as additional tabs
			if (
				reportsTabID
				|| (CurrentRepProxyService.IsInRole(ModuleRoleTypes.Reports) && CurrentRepProxyService.SupportRepresentative.ShowReportsTab)
				)
			{
				// Shown on the reports explorer page itself, or whenever this method runs for a
				// rep with the Reports module role and ShowReportsTab set. It is active only on
				// the explorer page.
				HtmlGenericControl li = new HtmlGenericControl("li");

				HyperLink hl = new HyperLink();
				hl.ID = "uxHyperLink_Reports";
				hl.ToolTip = "Reports";
				hl.NavigateUrl = "~/Desktop/TabbedPages/Reports/Explorer.aspx";
				hl.CssClass = reportsTabID ? "active" : "";

				RadContextMenu cm = new RadContextMenu();
				cm.ID = "uxContextMenu_Reports";
				// Special tabs carry a resolved URL rather than a dashboard identifier after the
				// choice number, so they use specialContextMenuItemClicked instead of the
				// dashboard tab handler.
				cm.OnClientItemClicked = "specialContextMenuItemClicked";
				cm.EnableViewState = false;

				RadMenuItem rmiNewWindow = new RadMenuItem("Open in New Window");
				rmiNewWindow.Value = string.Format("{0}:{1}", ((Int32)TabMenuChoices.OpenInNewWindow).ToString(), this.ResolveUrl("~/Desktop/TabbedPages/Reports/Explorer.aspx"));
				cm.Items.Add(rmiNewWindow);

				HtmlGenericControl rightSpan = new HtmlGenericControl("span");
				rightSpan.Attributes.Add("class", "rightSpan");

				HtmlGenericControl centerSpan = new HtmlGenericControl("span");
				centerSpan.Attributes.Add("class", "centerSpan");
				centerSpan.Style.Add(HtmlTextWriterStyle.PaddingRight, "8px !important");
				centerSpan.InnerHtml = "Reports"; //This is for Reports

				rightSpan.Controls.Add(centerSpan);
				hl.Controls.Add(rightSpan);

				li.Controls.Add(hl);
				uxUl_Tabs.Controls.Add(li);

				ContextMenuElementTarget elementTarget = new ContextMenuElementTarget();
				elementTarget.ElementID = uxUl_Tabs.Controls[uxUl_Tabs.Controls.Count - 1].ClientID;

				cm.Targets.Add(elementTarget);

				uxDiv_ContextMenus.Controls.Add(cm);
			}

			// code to show the special tabs as additional tabs...
			if (
				(
				configurationTabID
				|| CurrentRepProxyService.SupportRepresentative.ShowConfigTab
				)
				&& CurrentRepProxyService.SupportRepresentative.IsAdministrator)
			{
				// The Configuration tab requires IsAdministrator in every case. Being on a
				// configuration page or having ShowConfigTab set is not enough on its own.
				HtmlGenericControl li = new HtmlGenericControl("li");

				HyperLink hl = new HyperLink();
				hl.ID = "uxHyperLink_Configuration";
				hl.ToolTip = "Configuration";
				hl.NavigateUrl = "~/Desktop/TabbedPages/Configuration/Default.aspx";
				hl.CssClass = configurationTabID ? "active" : "";

				RadContextMenu cm = new RadContextMenu();
				cm.ID = "uxContextMenu_Configuration";
				cm.OnClientItemClicked = "specialContextMenuItemClicked";
				cm.EnableViewState = false;

				RadMenuItem rmiNewWindow = new RadMenuItem("Open in New Window");
				rmiNewWindow.Value = string.Format("{0}:{1}", ((Int32)TabMenuChoices.OpenInNewWindow).ToString(), this.ResolveUrl("~/Desktop/TabbedPages/Configuration/Default.aspx"));
				cm.Items.Add(rmiNewWindow);

				HtmlGenericControl rightSpan = new HtmlGenericControl("span");
				rightSpan.Attributes.Add("class", "rightSpan");

				HtmlGenericControl centerSpan = new HtmlGenericControl("span");
				centerSpan.Attributes.Add("class", "centerSpan");
				centerSpan.Style.Add(HtmlTextWriterStyle.PaddingRight, "8px !important");
				centerSpan.InnerHtml = "Configuration"; //This is for Configuration

				rightSpan.Controls.Add(centerSpan);
				hl.Controls.Add(rightSpan);

				li.Controls.Add(hl);
				uxUl_Tabs.Controls.Add(li);

				ContextMenuElementTarget elementTarget = new ContextMenuElementTarget();
				elementTarget.ElementID = uxUl_Tabs.Controls[uxUl_Tabs.Controls.Count - 1].ClientID;

				cm.Targets.Add(elementTarget);

				uxDiv_ContextMenus.Controls.Add(cm);
			}

			// code to show the special tabs as additional tabs...
			if (chartDesignerTabID
			    || alertsTabID
				|| viewDesignerTabID
				|| designCustomTabID
				|| manageTabID
				|| preferenceTabID
				)
			{
				// Only one page-specific tab is added. The first matching flag in this chain wins
				// and sets its label and URL.
				string tabName = string.Empty;
				string tabUrl = string.Empty;

				if (chartDesignerTabID)
				{
					tabName = "Chart Designer";
					tabUrl = this.ResolveUrl("~/Desktop/TabbedPages/QueryEngine/ChartDesigner.aspx");
				}
				else if (alertsTabID)
				{
					tabName = ("Alerts");
					tabUrl = this.ResolveUrl("~/Desktop/TabbedPages/Alerts/AlertManager.aspx");
				}
				else if (viewDesignerTabID
						|| designCustomTabID)
				{
					tabName = "View Designer";
					// Example: on DesignCustom.aspx the URL becomes Design plus Custom, giving
					// .../QueryEngine/DesignCustom.aspx. On Design.aspx the empty string gives
					// .../QueryEngine/Design.aspx. Both are labelled View Designer.
					tabUrl = this.ResolveUrl(string.Format("~/Desktop/TabbedPages/QueryEngine/Design{0}.aspx",
						designCustomTabID ? "Custom" : string.Empty));
				}
				else if (manageTabID)
				{
					tabName = "Content Manager";
					tabUrl = this.ResolveUrl("~/Desktop/TabbedPages/QueryEngine/Manage.aspx");
				}
				else if (preferenceTabID)
				{
					tabName = "Preferences";
					tabUrl = this.ResolveUrl("~/Desktop/TabbedPages/Preferences.aspx");
				}

				HtmlGenericControl li = new HtmlGenericControl("li");

				HyperLink hl = new HyperLink();
				hl.ID = "uxHyperLink_CustomTab";
				hl.ToolTip = tabName; //This is for the custom tabs
				// Always active, since this tab exists only while its own page is open.
				hl.CssClass = "active";
				hl.NavigateUrl = tabUrl;

				RadContextMenu cm = new RadContextMenu();
				cm.ID = "uxContextMenu_CustomTab";
				cm.OnClientItemClicked = "specialContextMenuItemClicked";
				cm.EnableViewState = false;

				RadMenuItem rmiNewWindow = new RadMenuItem("Open in New Window");
				rmiNewWindow.Value = string.Format("{0}:{1}", ((Int32)TabMenuChoices.OpenInNewWindow).ToString(), tabUrl);
				cm.Items.Add(rmiNewWindow);

				HtmlGenericControl rightSpan = new HtmlGenericControl("span");
				rightSpan.Attributes.Add("class", "rightSpan");

				HtmlGenericControl centerSpan = new HtmlGenericControl("span");
				centerSpan.Attributes.Add("class", "centerSpan");
				centerSpan.Style.Add(HtmlTextWriterStyle.PaddingRight, "8px !important");
				centerSpan.InnerHtml = tabName;

				rightSpan.Controls.Add(centerSpan);
				hl.Controls.Add(rightSpan);

				li.Controls.Add(hl);
				uxUl_Tabs.Controls.Add(li);

				ContextMenuElementTarget elementTarget = new ContextMenuElementTarget();
				elementTarget.ElementID = uxUl_Tabs.Controls[uxUl_Tabs.Controls.Count - 1].ClientID;

				cm.Targets.Add(elementTarget);

				uxDiv_ContextMenus.Controls.Add(cm);
			}

			// Add tab control on closing tabs so user can easily get back to their dashboards...
			HtmlGenericControl liAdd = new HtmlGenericControl("li");
			// The '+' tab is always added last, so it sits at the end of the strip and is the last
			// control when its menu target is read below.
			HyperLink hlAdd = new HyperLink();
			hlAdd.ID = "uxLinkButton_AddTab";
			hlAdd.ToolTip = "Add Tab";	//This is for the plus button

			HtmlGenericControl rightSpanAdd = new HtmlGenericControl("span");
			rightSpanAdd.Attributes.Add("class", "rightSpan");

			HtmlGenericControl centerSpanAdd = new HtmlGenericControl("span");
			centerSpanAdd.Attributes.Add("class", "centerSpan");
			centerSpanAdd.Style.Add(HtmlTextWriterStyle.PaddingRight, "8px !important");
			centerSpanAdd.InnerHtml = "+";

			rightSpanAdd.Controls.Add(centerSpanAdd);
			hlAdd.Controls.Add(rightSpanAdd);

			liAdd.Controls.Add(hlAdd);
			uxUl_Tabs.Controls.Add(liAdd);

			// context menu...

			RadContextMenu cmAdd = new RadContextMenu();
			cmAdd.ID = "uxContextMenu_AddTab";
			cmAdd.OnClientItemClicked = "newDashboardContextMenuItemClicked";
			cmAdd.EnableViewState = false;

			RadMenuItem rmiNewPrivateTab = new RadMenuItem("Add New Private Tab");
			// The value is the choice number alone because no dashboard exists yet. These items
			// are handled on the client by newDashboardContextMenuItemClicked.
			rmiNewPrivateTab.Value = string.Format("{0}", ((Int32)TabMenuChoices.AddNewTab).ToString());
			rmiNewPrivateTab.Enabled = CurrentRepProxyService.IsInRole(PermissionRoleTypes.Tab_Create_Private);
			cmAdd.Items.Add(rmiNewPrivateTab);

			RadMenuItem rmiNewSharedTab = new RadMenuItem("Add New Shared Tab");
			rmiNewSharedTab.Value = string.Format("{0}", ((Int32)TabMenuChoices.AddNewSharedTab).ToString());
			rmiNewSharedTab.Enabled = CurrentRepProxyService.IsInRole(PermissionRoleTypes.Tab_Create_Shared);
			cmAdd.Items.Add(rmiNewSharedTab);

			RadMenuItem rmiAddShared = new RadMenuItem();
			RadMenuItem rmiAddMy = new RadMenuItem("My Tabs");
			// The group items use -1 after the choice number because they only hold sub-items.
			rmiAddMy.Value = string.Format("{0}:{1}", ((Int32)TabMenuChoices.AddExistingTab).ToString(), (-1).ToString());

			RadMenuItem rmiAddSub = new RadMenuItem("Shared Tabs");
			rmiAddSub.Value = string.Format("{0}:{1}", ((Int32)TabMenuChoices.AddExistingTab).ToString(), (-1).ToString());

			// Sorts each dashboard the rep may add into My Tabs when the rep authored it, and into
			// Shared Tabs otherwise. Each value repeats the identifier in a third part.
			foreach (NewDashboard ndd in notMyTabs)
			{
				rmiAddShared = new RadMenuItem(ndd.Name);
				rmiAddShared.Value = string.Format("{0}:{1}:{2}",
					((Int32)TabMenuChoices.AddExistingTab).ToString(),
					ndd.Identifier.ToString(),
					ndd.Identifier.ToString());

				if (ndd.Author == CurrentRepProxyService.SupportRepresentative)
				{
					rmiAddMy.Items.Add(rmiAddShared);
				}
				else
				{
					rmiAddSub.Items.Add(rmiAddShared);
				}
			}

			RadMenuItem rmiAdd = new RadMenuItem("Add Existing Tab");
			rmiAdd.Value = string.Format("{0}:{1}", ((Int32)TabMenuChoices.AddExistingTab).ToString(), (-1).ToString());
			// Each group is enabled only when it received at least one dashboard, and the parent
			// only when either group did. With nothing to add, Add Existing Tab shows but cannot
			// be opened.
			rmiAddMy.Enabled = rmiAddMy.Items.Count > 0;
			rmiAdd.Items.Add(rmiAddMy);

			rmiAddSub.Enabled = rmiAddSub.Items.Count > 0;
			rmiAdd.Items.Add(rmiAddSub);

			rmiAdd.Enabled = rmiAddMy.Items.Count > 0 || rmiAddSub.Items.Count > 0;
			cmAdd.Items.Add(rmiAdd);

			ContextMenuElementTarget elementTargetAdd = new ContextMenuElementTarget();
			// Targets liAdd, the last item appended to the strip.
			elementTargetAdd.ElementID = uxUl_Tabs.Controls[uxUl_Tabs.Controls.Count - 1].ClientID;

			cmAdd.Targets.Add(elementTargetAdd);

			uxDiv_ContextMenus.Controls.Add(cmAdd);

			// A left click on the '+' link also opens its menu, since the link has no NavigateUrl
			// to follow.
			hlAdd.Attributes.Add("onclick", string.Format("javascript:showMenu(event, '{0}');", cmAdd.ClientID));
		}

		/// <summary>
		/// Builds the Add Content submenu for a dashboard tab. When disabled it returns at once
		/// with no children and skips all permission and feed lookups. When enabled it caches the
		/// rep's view permissions in the m_ fields and adds one item per component type, some gated
		/// by license, configuration or role. Each child value is CreateComponent:TypeName, with
		/// the enum member's name after the colon.
		/// </summary>
		private RadMenuItem GetComponentsMenuItem(bool enabled)
		{
			RadMenuItem rmiAddContent = new RadMenuItem("Add Content");
			rmiAddContent.Enabled = enabled;

			// bail out if this tab is dead
			if (!rmiAddContent.Enabled)
			{
				return rmiAddContent;
			}

			// cache permission values...

			// Incident permissions...
			m_ViewMyAssignedIncidents = CurrentRepProxyService.IsInRole(PermissionRoleTypes.Incident_View_My_Assigned);
			m_ViewMyAuthoredIncidents = CurrentRepProxyService.IsInRole(PermissionRoleTypes.Incident_View_My_Authored);
			m_ViewMyGroupsIncidents = CurrentRepProxyService.IsInRole(PermissionRoleTypes.Incident_View_My_Groups);
			m_ViewMyLocationIncidents = CurrentRepProxyService.IsInRole(PermissionRoleTypes.Incident_View_My_Location);
			m_ViewAllIncidents = CurrentRepProxyService.IsInRole(PermissionRoleTypes.Incident_View_All);

			// Problem permissions...
			m_ViewMyAssignedProblems = CurrentRepProxyService.IsInRole(PermissionRoleTypes.Problem_View_My_Assigned);
			m_ViewMyAuthoredProblems = CurrentRepProxyService.IsInRole(PermissionRoleTypes.Problem_View_My_Authored);
			m_ViewMyGroupsProblems = CurrentRepProxyService.IsInRole(PermissionRoleTypes.Problem_View_My_Groups);
			m_ViewMyLocationProblems = CurrentRepProxyService.IsInRole(PermissionRoleTypes.Problem_View_My_Location);
			m_ViewAllProblems = CurrentRepProxyService.IsInRole(PermissionRoleTypes.Problem_View_All);

			// Change permissions...
			m_ViewMyAssignedChanges = CurrentRepProxyService.IsInRole(PermissionRoleTypes.Change_View_My_Assigned);
			m_ViewMyAuthoredChanges = CurrentRepProxyService.IsInRole(PermissionRoleTypes.Change_View_My_Authored);
			m_ViewMyGroupsChanges = CurrentRepProxyService.IsInRole(PermissionRoleTypes.Change_View_My_Groups);
			m_ViewMyLocationChanges = CurrentRepProxyService.IsInRole(PermissionRoleTypes.Change_View_My_Location);
			m_ViewAllChanges = CurrentRepProxyService.IsInRole(PermissionRoleTypes.Change_View_All);

			// Purchase permissions...
			m_ViewPurchaseRequests = CurrentRepProxyService.IsInRole(PermissionRoleTypes.Purchasing_View_Requests);
			m_ViewPurchaseOrders = CurrentRepProxyService.IsInRole(PermissionRoleTypes.Purchasing_View_Orders);
			// Example: holding the request view role without the order view role leaves
			// m_ViewAllPurchases false.
			m_ViewAllPurchases = m_ViewPurchaseOrders && m_ViewPurchaseRequests;


			///////////////////////
			//
			// chart viewer...

			RadMenuItem components = new RadMenuItem("Chart Viewer");
			// The value is the CreateComponent number, a colon, and QueryChartViewer, the enum
			// member name produced by ToString.
			components.Value = string.Format("{0}:{1}", ((Int32)TabMenuChoices.CreateComponent).ToString(), PortalComponentType.QueryChartViewer.ToString());
			rmiAddContent.Items.Add(components);

			// support blog and forum posts...
			Boolean feedsFound = false;
			Boolean forumsFound = false;

			CommunityFeeds cf = null;

			// Evaluation licenses construct CommunityFeeds with true. The blog item below appears
			// only when the feeds object reports at least one blog or forum.
			if (!this.IsEvalLicense())
			{
				cf = new CommunityFeeds();
			}
			else
			{
				cf = new CommunityFeeds(true);
			}

			feedsFound = cf.CommunityBlogs.Count > 0;
			forumsFound = cf.CommunityForums.Count > 0;

			if (
				feedsFound ||
				forumsFound
				)
			{
				// don't show if there's nothing to show...
				components = new RadMenuItem("iSupport Blog");
				components.Value = string.Format("{0}:{1}", ((Int32)TabMenuChoices.CreateComponent).ToString(), PortalComponentType.cSupportBlog.ToString());
				rmiAddContent.Items.Add(components);
			}

			// knowledge search...

            if (!SysConfig.License.IsAssetManagementOnly)
            {
                // Hidden for asset-management-only licenses, matching the knowledge entry in the
                // big menu.
                components = new RadMenuItem("Knowledge Search");
                components.Value = String.Format("{0}:{1}", ((Int32) TabMenuChoices.CreateComponent).ToString(),
                                                  PortalComponentType.KnowledgeSearch.ToString());
                rmiAddContent.Items.Add(components);
            }
            
            // parameterized reports...

			if (
				SysConfig.Global.SqlServerReportingEnabled
				&& CurrentRepProxyService.IsInRole(ModuleRoleTypes.Reports)
				)
			{
				// Requires reporting to be enabled and the rep to hold the Reports module role,
				// the same pair Page_Load checks for the Reports menu entry.
				components = new RadMenuItem("Report Viewer");
				components.Value = string.Format("{0}:{1}", ((Int32)TabMenuChoices.CreateComponent).ToString(), PortalComponentType.ReportViewer.ToString());
				rmiAddContent.Items.Add(components);
			}

			// rss feed viewer...

			components = new RadMenuItem("RSS Viewer");
			components.Value = string.Format("{0}:{1}", ((Int32)TabMenuChoices.CreateComponent).ToString(), PortalComponentType.RSSViewer.ToString());
			rmiAddContent.Items.Add(components);

			// to do list...

			components = new RadMenuItem("To Do List");
			components.Value = string.Format("{0}:{1}", ((Int32)TabMenuChoices.CreateComponent).ToString(), PortalComponentType.RepGoals.ToString());
			rmiAddContent.Items.Add(components);

			// twitter feed viewer...

			components = new RadMenuItem("Twitter Viewer");
			components.Value = string.Format("{0}:{1}", ((Int32)TabMenuChoices.CreateComponent).ToString(), PortalComponentType.TwitterViewer.ToString());
			rmiAddContent.Items.Add(components);

			// url viewer...

			components = new RadMenuItem("URL Viewer");
			components.Value = string.Format("{0}:{1}", ((Int32)TabMenuChoices.CreateComponent).ToString(), PortalComponentType.URLViewer.ToString());
			rmiAddContent.Items.Add(components);

			// view viewer...

			components = new RadMenuItem("View");
			components.Value = string.Format("{0}:{1}", ((Int32)TabMenuChoices.CreateComponent).ToString(), PortalComponentType.QueryViewer.ToString());
			rmiAddContent.Items.Add(components);

			// weather...

			components = new RadMenuItem("Weather");
			components.Value = string.Format("{0}:{1}", ((Int32)TabMenuChoices.CreateComponent).ToString(), PortalComponentType.Weather.ToString());
			rmiAddContent.Items.Add(components);

			//configuration item relationship viewer...
			if (SysConfig.Global.UseCMDB && CurrentRepProxyService.IsInRole(PermissionRoleTypes.ConfigurationItem_View))
			{
				// Uses the same CMDB switch and ConfigurationItem_View role that gate the
				// configuration item entry in the big menu.
				components = new RadMenuItem("Configuration Item Relationship Viewer");
				components.Value = string.Format("{0}:{1}", ((Int32)TabMenuChoices.CreateComponent).ToString(), PortalComponentType.ConfigurationItemRelationshipViewer.ToString());
				rmiAddContent.Items.Add(components);
			}

			return rmiAddContent;
		}

		/// <summary>
		/// Runs on postback when client script has changed the hidden field's value. The first
		/// colon-separated part is the TabMenuChoices number, and the meaning of the later parts
		/// depends on the choice. Each handled case ends with Response.Redirect, which ends the
		/// response. A non-numeric first part makes int.Parse throw.
		/// </summary>
		protected void uxHiddenField_MenuAction_ValueChanged(Object sender, EventArgs e)
		{
			// Example: the DeleteDashboard number, a colon and 12 splits into two parts, and the
			// second is parsed as dashboard 12. An empty value gives a single empty part, so the
			// parse fails.
			string[] parts = this.uxHiddenField_MenuAction.Value.Split(":".ToCharArray());
			TabMenuChoices tabChoice = (TabMenuChoices)int.Parse(parts[0]);

			switch (tabChoice)
			{
				// delete tab...
				case TabMenuChoices.DeleteDashboard:
					{
						// The position update comes before the delete and is passed a new, empty
						// rep entity, not the current rep as in the Close case.
						NewDashboard nd = new NewDashboard(int.Parse(parts[1]));
						NewDashboardService.UpdateDashboardPosition(nd, 0, 0, new SupportRepresentative(), true);
						// After the delete, the cached rep is reset so its dashboard list is
						// reloaded. The redirect drops DashboardId when the deleted tab was the
						// one shown, so DashboardId falls back to the default or first tab.
						// Example: viewing 12 and deleting 12 goes to TabbedDock.aspx, while
						// deleting 30 goes to ?DashboardId=12.
						NewDashboardService.Delete(nd);

						// reset support rep variable so that user will have one less tab that they get presented
						CurrentRepProxyService.ResetSupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);

						// redirect...
						this.Response.Redirect(string.Format("~/Desktop/TabbedPages/TabbedDock.aspx{0}",
							this.DashboardId == nd.Identifier ? string.Empty : string.Format("?DashboardId={0}", this.DashboardId.ToString())));
					}
					break;

				// close tab...
				case TabMenuChoices.CloseTab:
					{
						// Closing removes only this rep's association with the dashboard and keeps
						// the dashboard itself. The redirect follows the same rule as Delete.
						NewDashboard nd = new NewDashboard(int.Parse(parts[1]));
						NewDashboardService.UpdateDashboardPosition(nd, 0, 0, new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier), true);
						SupportRepresentativeService.RemoveAssociatedDashboard(new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier), nd);

						// reset support rep variable so that user will have one less tab that they get presented
						CurrentRepProxyService.ResetSupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);

						// redirect...
						this.Response.Redirect(string.Format("~/Desktop/TabbedPages/TabbedDock.aspx{0}",
							this.DashboardId == nd.Identifier ? string.Empty : string.Format("?DashboardId={0}", this.DashboardId.ToString())));
					}
					break;

				// move dashboards...
				case TabMenuChoices.MoveDashboard:
					{
						// parts[1] is the tab being moved and parts[2] the tab it moves to. If the
						// tab being shown is the destination, the redirect goes to the moved tab
						// instead. Example: viewing 30 and moving 12 onto 30 redirects to
						// DashboardId=12.
						NewDashboard ndCurrent = new NewDashboard(int.Parse(parts[1]));
						NewDashboard ndTo = new NewDashboard(int.Parse(parts[2]));
						SupportRepresentativeService.UpdateAssociatedDashboard(new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier), ndCurrent, ndTo);

						// reset support rep variable so that user will have a different sorted list of tabs...
						CurrentRepProxyService.ResetSupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);

						// redirect...
						this.Response.Redirect(string.Format("~/Desktop/TabbedPages/TabbedDock.aspx?DashboardId={0}",
							this.DashboardId == ndTo.Identifier ? ndCurrent.Identifier.ToString() : this.DashboardId.ToString()));
					}
					break;

				// save tab...
				case TabMenuChoices.RenameTab:
					{
						// Serves both renaming and creating. The new name and the shared flag come
						// from their hidden fields, and both fields are reset right after reading
						// so a later postback does not reuse them.
						NewDashboard nd = new NewDashboard(int.Parse(parts[1]));
						nd.Name = this.uxHiddenField_NewTabName.Value;
						this.uxHiddenField_NewTabName.Value = string.Empty;

						// The shared flag only adds ShowAvailability=true to the redirect.
						bool showAvailabilityNotice = this.uxHiddenField_SharedTab.Value == "true";
						this.uxHiddenField_SharedTab.Value = "false";

						// set additional values for save of new dashboard tab...
						bool isNew = nd.IsNew;

						// When the entity reports itself as new, parts[2] must parse as a bool for
						// IsViewTab, and the current rep becomes its author. An existing dashboard
						// instead loads its team, access and author data before saving.
						if (isNew)
						{
							nd.IsViewTab = bool.Parse(parts[2]);
							nd.Author = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
							nd.TeamDashboard = false;
							nd.LoadSpan.GroupsWithAccess.Load = true;
							nd.LoadSpan.SupportRepresentativesWithAccess.Load = true;
						}
						else
						{
							// do load spans for permission management
							nd.LoadSpan.TeamDashboard.Load = true;
							nd.LoadSpan.GroupsWithAccess.Load = true;
							nd.LoadSpan.SupportRepresentativesWithAccess.Load = true;
							nd.LoadSpan.Author.Load = true;
						}

						// validation in save to prevent duplicate names from being created...
						bool wasDuplicateName = false;
						// A DuplicateEntryException from Save becomes a flag rather than an error.
						// Every other exception still propagates.
						try
						{
							NewDashboardService.Save(nd);
						}
						catch (Fenvolia.Exceptions.DuplicateEntryException) { wasDuplicateName = true; }

						// A new tab is attached to the rep only after a successful save, so a
						// duplicate name creates no association and leaves the cached rep as it
						// was.
						if (isNew && !wasDuplicateName)
						{
							SupportRepresentativeService.SaveAssociatedDashboard(CurrentRepProxyService.SupportRepresentative, nd);
						}

						// leave security reset keys alone if this tab's name was a duplicate - this way nothing changes...
						if (!wasDuplicateName)
						{
							CurrentRepProxyService.ResetSupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
						}

						// redirect...
						String tabRedirect = string.Format("~/Desktop/TabbedPages/TabbedDock.aspx?DashboardId={0}{1}",
							wasDuplicateName ? this.DashboardId : nd.Identifier,
							wasDuplicateName ? string.Format("&DuplicateName={0}", HttpUtility.UrlEncode(nd.Name)) : String.Empty);

						if (showAvailabilityNotice)
						{
							tabRedirect += "&ShowAvailability=true";
						}

						// Example: a duplicate name 'Q&A' while viewing 12 redirects to
						// ?DashboardId=12&DuplicateName=Q%26A. A successful save redirects to the
						// saved tab's identifier.
						this.Response.Redirect(tabRedirect);
					}
					break;

				// add existing tab...
				case TabMenuChoices.AddExistingTab:
					{
						// The chosen dashboard is read with its view flag and its components
						// before the association is saved, so the code can decide whether to set a
						// default query.
						int newComponentId = int.Parse(parts[1]);

						// ok, this is clumsy, but I don't want to muck around with what I know works perfectly well.
						// I need secondary data to determine if I should pre-populate the chart designer - I'm doing
						// two separate calls here ... yuk.

						NewDashboardLoadSpan ls = new NewDashboardLoadSpan(false);
						ls.IsViewTab.Load = true;
						ls.PortalComponents.Load = true;
						ls.PortalComponents.Type.Load = true;
						ls.PortalComponents.Parameter_1.Load = true;
						NewDashboard fd = NewDashboardService.Get(newComponentId, ls);

						SupportRepresentativeService.SaveAssociatedDashboard(
						new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier),
						new NewDashboard(newComponentId));

						int queryId = 0;

						// Only a view tab holding exactly one QueryViewer component whose
						// Parameter_1 parses to a positive integer gets that query as the rep's
						// default for the dashboard. Example: '42' sets query 42, while an empty
						// or non-numeric value fails TryParse and is skipped.
						if (fd.IsViewTab && fd.PortalComponents.Count == 1 && fd.PortalComponents[0].Type == PortalComponentType.QueryViewer && int.TryParse(fd.PortalComponents[0].Parameter_1, out queryId) && queryId > 0)
						{
							QueryService.SetDefaultQueryForRepDashboard(new Query(queryId), new NewDashboard(newComponentId), new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier));
						}
						
						// reset support rep variable so that user will have a different sorted list of tabs...
						CurrentRepProxyService.ResetSupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
						this.Response.Redirect(string.Format("~/Desktop/TabbedPages/TabbedDock.aspx?DashboardId={0}", newComponentId));
					}
					break;

			}
			// Reached only when no case redirected. Clearing the action means that a repeat of the
			// same choice still counts as a change on the next postback, so ValueChanged fires
			// again.
			this.uxHiddenField_MenuAction.Value = string.Empty;
			this.uxHiddenField_NewTabName.Value = string.Empty;
		}

        /// <summary>
        /// Reports whether the license validated for LicensedPageBase carries a trial limit. Any
        /// exception during validation or the limit scan yields false, including a null result from
        /// the as cast, so GetComponentsMenuItem then takes the non-evaluation path.
        /// </summary>
        private bool IsEvalLicense()
        {
            Xheo.Licensing.ExtendedLicense vLic;
            bool trialLicenseExists;

            try
            {
                vLic = LicenseManager.Validate(typeof(LicensedPageBase), this.Page) as Xheo.Licensing.ExtendedLicense;

                trialLicenseExists = false;
                // Stops at the first TrialLimit; other kinds of limit are ignored.
                foreach (Xheo.Licensing.Limit l in vLic.Limits)
                {
                    if (l is Xheo.Licensing.TrialLimit)
                    {
                        trialLicenseExists = true;
                        break;
                    }
                }
            }
            catch(Exception)
            {
                trialLicenseExists = false;
            }
            return trialLicenseExists;        
        }

        /// <summary>
        /// Opens the service request page in a new window for the chosen customer, catalog and
        /// catalog entry. The script key includes the current tick count, so each selection
        /// registers its own script instead of being skipped as a repeated key.
        /// </summary>
        protected void uxSelectCustomerDialog_CustomerSelectionCompleted(object sender, SelectCustomerDialog.SelectCustomerDialogEventArgs e)
        {
            ScriptManager.RegisterStartupScript(
                this.Page,
                this.Page.GetType(),
                String.Format("openServiceCatalog_{0}", DateTime.Now.Ticks),
                String.Format(
                    "window.open('{0}?CustomerID={1}&ServiceID={2}&ServiceRequestID={3}');",
                    this.ResolveUrl("~/ServiceRequest/Default.aspx"),
                    e.Customer.Identifier,
                    e.ServiceCatalog.Identifier,
                    e.ServiceCatalogEntry.Identifier
                ),
                true
            );
        }

        /// <summary>
        /// Shows the customer selection dialog with fixed arguments; this postback does nothing
        /// else.
        /// </summary>
        protected void uxButton_SelectServices_Click(object sender, EventArgs e)
        {
            this.uxSelectCustomerDialog.ShowCustomerSelectDialog(
                "serviceCatalog", false, new Company(), "tabMenu", true);
        }
    }
}
