/*
 * A user control that shows and edits a set of authorization roles. Each area of the permissions
 * tree has radio button lists, or check boxes paired with list boxes of individual permissions.
 * Setting Roles pushes a role set into these controls through setRoles and setSelected. Reading
 * Roles builds a new set from the current control state through getRoles and AddSelected, and adds
 * the access and module roles that the chosen permissions imply. Page_Load hides tree nodes and
 * removes list items according to system configuration and license, so removed items are neither
 * shown nor read back. OnInit requires a server-side head and inserts the control's own stylesheet
 * link there; Page_Load appends the tree theme stylesheet after it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Telerik.Web.UI;
using Fenvolia.cSupport.Data.Proxy.Config;
using mivaTix.Framework.Web;
using Config = Fenvolia.cSupport.Data.Proxy.Config;

namespace Fenvolia.cSupport.Web.UI.Common.UserControls
{
	public partial class Permissions : System.Web.UI.UserControl
	{
		#region Properties

		/// <summary>
		/// Reading this property builds a fresh AuthorizationRoles from the controls on every call.
		/// Setting it overwrites the selection of every radio list, check box and list item present
		/// at that moment. Items that Page_Load has not yet removed are also set.
		/// </summary>
		public AuthorizationRoles Roles
		{
			get { return getRoles(); }
			set { setRoles(value); }
		}

		#endregion

		protected void Page_Load(object sender, EventArgs e)
		{
			// Registered only on the first request and only when permissions are enabled, so the
			// client function Permissions.reportCheckChanged runs once after the page first loads
			// and not on postbacks.
			if (!IsPostBack)
			{
				if (Config.SysConfig.Global.PermissionsEnabled)
					Page.ClientScript.RegisterStartupScript(GetType(), "initPermissions", "Permissions.reportCheckChanged();", true);
			}

			// Use the telerik office 2007 style sheet
			InitializeStyleSheet("FenvoliaOffice2007");

			// Written only on the first, non-async request as a lower-case "true" or "false" for
			// client script to read; later requests keep the posted value. The theme link above is
			// added on every request, because head controls are rebuilt each time.
			if (!Page.IsPostBack && !Page.IsAsync)
			{
				uxHiddenField_IsAssetManagementLicense.Value = Config.SysConfig.License.IsAssetManagementOnly.ToString().ToLower();
			}

			#region Setup Permissions Tree Visibilities

			// Asset Permissions
			// If asset management is disabled then hide the asset permissions tree
			if (!Config.SysConfig.Asset.Enabled)
				PermissionsTree.Nodes[0].Nodes.FindNodeByText("Assets").Visible = false;

			// Purchasing Permissions
			if (!Config.SysConfig.Global.UsePurchasing)
				PermissionsTree.Nodes[0].Nodes.FindNodeByText("Purchasing").Visible = false;

			// Survey Permissions
			// Survey management is disabled for asset management only servers
			if (Config.SysConfig.License.IsAssetManagementOnly || !Config.SysConfig.Survey.Enabled)
				PermissionsTree.Nodes[0].Nodes.FindNodeByText("Surveys").Visible = false;

			// PM Permissions
			if (!Config.SysConfig.Global.UseProblemManagement)
				PermissionsTree.Nodes[0].Nodes.FindNodeByText("Problems").Visible = false;

			// CM Permissions
			if (!Config.SysConfig.Global.UseChangeManagement)
			{
				// If change management is disabled then hide the change permissions tree
				PermissionsTree.Nodes[0].Nodes.FindNodeByText("Changes").Visible = false;

				// Remove the canAssociate permission from Customer Associate list (only used by Change Management)
				var item = lbCustAuthor.Items.FindByValue(((int)PermissionRoleTypes.Customer_Create_New_From_Change).ToString());
				// FindByValue returns null when the item is absent. The item may already be gone,
				// for example when this ran on an earlier request and the list was restored from
				// view state, so null is checked before removing.
				if (item != null) lbCustAuthor.Items.Remove(item);
			}

			// Asset Management Permissions
			if (Config.SysConfig.License.IsAssetManagementOnly)
			{
				// If asset management only then hide the incidents, archives, faqs, headlines and surveys permissions tree
				PermissionsTree.Nodes[0].Nodes.FindNodeByText("Incidents").Visible = false;
				// Incidents is deselected and Assets (below) is selected, so the selected node is
				// a visible one. Node lookups match the display text exactly, so these strings
				// must match the node texts in the markup or no node is found.
				PermissionsTree.Nodes[0].Nodes.FindNodeByText("Incidents").Selected = false;
				PermissionsTree.Nodes[0].Nodes.FindNodeByText("Archives").Visible = false;
				PermissionsTree.Nodes[0].Nodes.FindNodeByText("FAQs").Visible = false;
				PermissionsTree.Nodes[0].Nodes.FindNodeByText("Headlines").Visible = false;
				PermissionsTree.Nodes[0].Nodes.FindNodeByText("Surveys").Visible = false;
				// Surveys is hidden here again even though the survey check above already hides it
				// for asset-only licenses; setting Visible twice has no further effect.
				PermissionsTree.Nodes[0].Nodes.FindNodeByText("Assets").Selected = true;

				// Remove the incident permissions from the customer lists
				var item = lbCustAuthor.Items.FindByValue(((int)PermissionRoleTypes.Customer_Create_New_From_Incident).ToString());
				// These three removals take incident-related choices out of the customer author
				// and editor lists, so getRoles can never add them from those lists.
				if (item != null) lbCustAuthor.Items.Remove(item);
				item = lbCustEditor.Items.FindByValue(((int)PermissionRoleTypes.Customer_Incident_Author).ToString());
				if (item != null) lbCustEditor.Items.Remove(item);
				item = lbCustEditor.Items.FindByValue(((int)PermissionRoleTypes.Customer_Incident_Read_Only).ToString());
				if (item != null) lbCustEditor.Items.Remove(item);

			}
			// Standard Sol-Desk Permissions
			else
			{
				// put some permissions in incident mapping/approvals
				if (!Config.SysConfig.Incident.Features.MappingEnabled)
				{
					// With incident mapping disabled, the map and unmap permissions are taken out
					// of the incident editor list only.
					var item = lbIncEditor.Items.FindByValue(((int)PermissionRoleTypes.Incident_Map).ToString());
					if (item != null) lbIncEditor.Items.Remove(item);
					item = lbIncEditor.Items.FindByValue(((int)PermissionRoleTypes.Incident_Unmap).ToString());
					if (item != null) lbIncEditor.Items.Remove(item);
				}
				if (!Config.SysConfig.Incident.Approvals.Enabled)
				{
					// The incident approvals setting alone decides whether the approver-change
					// permission is removed from all three editor lists: incident, change and
					// purchasing.
					var item = lbIncEditor.Items.FindByValue(((int)PermissionRoleTypes.Incident_Change_Approvers).ToString());
					if (item != null) lbIncEditor.Items.Remove(item);
					item = lbChangeEditor.Items.FindByValue(((int)PermissionRoleTypes.Change_Change_Approvers).ToString());
					if (item != null) lbChangeEditor.Items.Remove(item);
					item = lbPurchasingEditor.Items.FindByValue(((int)PermissionRoleTypes.Purchasing_Change_Approvers).ToString());
					if (item != null) lbPurchasingEditor.Items.Remove(item);
				}
			}

			// Service Contract Permissions
			// Service contract management is disabled for asset management only servers
			if (!Config.SysConfig.License.IsAssetManagementOnly)
			{
				// Outside asset-only licenses the node is hidden only when service contracts are
				// turned off; asset-only licenses hide it unconditionally below.
				if (!Config.SysConfig.Global.UseServiceContracts)
					PermissionsTree.Nodes[0].Nodes.FindNodeByText("Service Contracts").Visible = false;
			}
			else
			{
				PermissionsTree.Nodes[0].Nodes.FindNodeByText("Service Contracts").Visible = false;
			}

			// CMDB Permissions
			if (!Config.SysConfig.Global.UseCMDB)
				PermissionsTree.Nodes[0].Nodes.FindNodeByText("Configuration Items").Visible = false;

			#endregion 
		}

		/// <summary>
		/// Each radio list is expected to hold items "0" and "1"; exactly one of the pair is
		/// selected, "1" when the role set contains the access role. Each check box reflects its
		/// access role, and setSelected mirrors the permissions into its list. The roles argument
		/// must not be null.
		/// </summary>
		private void setRoles(AuthorizationRoles roles)
		{
			/*REPORT / Ad Hoc / Manage*/
			rbReportViewer.Items.FindByValue("0").Selected = !roles.Contains(AccessRoleTypes.Report_Viewer);
			rbReportViewer.Items.FindByValue("1").Selected = roles.Contains(AccessRoleTypes.Report_Viewer);
			uxRadioButtonList_AdHoc.Items.FindByValue("0").Selected = !roles.Contains(AccessRoleTypes.Ad_Hoc_Reports);
			uxRadioButtonList_AdHoc.Items.FindByValue("1").Selected = roles.Contains(AccessRoleTypes.Ad_Hoc_Reports);
			uxRadioButtonList_ManageReports.Items.FindByValue("0").Selected = !roles.Contains(AccessRoleTypes.Report_Manager);
			uxRadioButtonList_ManageReports.Items.FindByValue("1").Selected = roles.Contains(AccessRoleTypes.Report_Manager);
			/*ARCHIVE*/
			rbArchiveViewer.Items.FindByValue("0").Selected = !roles.Contains(AccessRoleTypes.Archive_Viewer);
			rbArchiveViewer.Items.FindByValue("1").Selected = roles.Contains(AccessRoleTypes.Archive_Viewer);
			/*SURVEY*/
			rbSurveyViewer.Items.FindByValue("0").Selected = !roles.Contains(AccessRoleTypes.Survey_Viewer);
			rbSurveyViewer.Items.FindByValue("1").Selected = roles.Contains(AccessRoleTypes.Survey_Viewer);
			rbSurveyEditor.Items.FindByValue("0").Selected = !roles.Contains(AccessRoleTypes.Survey_Response_Editor);
			rbSurveyEditor.Items.FindByValue("1").Selected = roles.Contains(AccessRoleTypes.Survey_Response_Editor);

			/* Permission Options */
			/*INCIDENT*/
			cbIncReader.Checked = roles.Contains(AccessRoleTypes.Incident_Reader);
			setSelected(roles, lbIncReader);
			cbIncAuthor.Checked = roles.Contains(AccessRoleTypes.Incident_Author);
			setSelected(roles, lbIncAuthor);
			cbIncEditor.Checked = roles.Contains(AccessRoleTypes.Incident_Editor);
			setSelected(roles, lbIncEditor);
			/*CUSTOMER*/
			cbCustReader.Checked = roles.Contains(AccessRoleTypes.Customer_Reader);
			setSelected(roles, lbCustReader);
			cbCustAuthor.Checked = roles.Contains(AccessRoleTypes.Customer_Author);
			setSelected(roles, lbCustAuthor);
			cbCustEditor.Checked = roles.Contains(AccessRoleTypes.Customer_Editor);
			setSelected(roles, lbCustEditor);
			/*ASSET*/
			cbAssReader.Checked = roles.Contains(AccessRoleTypes.Asset_Reader);
			setSelected(roles, lbAssReader);
			cbAssAuthor.Checked = roles.Contains(AccessRoleTypes.Asset_Author);
			setSelected(roles, lbAssAuthor);
			cbAssEditor.Checked = roles.Contains(AccessRoleTypes.Asset_Editor);
			setSelected(roles, lbAssEditor);
			/*PURCHASING*/
			cbPurchasingReader.Checked = roles.Contains(AccessRoleTypes.Purchasing_Reader);
			setSelected(roles, lbPurchasingReader);
			cbPurchasingAuthor.Checked = roles.Contains(AccessRoleTypes.Purchasing_Author);
			setSelected(roles, lbPurchasingAuthor);
			cbPurchasingEditor.Checked = roles.Contains(AccessRoleTypes.Purchasing_Editor);
			setSelected(roles, lbPurchasingEditor);
			/*SERVICE CONTRACTS*/
			cbServiceContractReader.Checked = roles.Contains(AccessRoleTypes.ServiceContract_Reader);
			setSelected(roles, lbServiceContractReader);
			cbServiceContractAuthor.Checked = roles.Contains(AccessRoleTypes.ServiceContract_Author);
			setSelected(roles, lbServiceContractAuthor);
			cbServiceContractEditor.Checked = roles.Contains(AccessRoleTypes.ServiceContract_Editor);
			setSelected(roles, lbServiceContractEditor);
			/*ARTICLE*/
			cbContentAuthor.Checked = roles.Contains(AccessRoleTypes.ARTICLE_ANALYST) || roles.Contains(AccessRoleTypes.ARTICLE_ARCH_ANALYST) 
				|| roles.Contains(AccessRoleTypes.ARTICLE_HOT_ANALYST )|| roles.Contains(AccessRoleTypes.ARTICLE_ADMIN_ANALYST);
			// The content author box is checked when any of the four analyst access roles is
			// present. These are the access roles getRoles adds from the content author list, so a
			// saved set reads back with the same check state.
			setSelected(roles, lbContentAuthor);
			// The content editor box likewise covers the four access roles getRoles adds from the
			// content editor list.
			cbContentEditor.Checked = roles.Contains(AccessRoleTypes.ARTICLE_ADMIN ) || roles.Contains(AccessRoleTypes.ARTICLE_ADMIN_ARCH) 
				|| roles.Contains(AccessRoleTypes.ARTICLE_ARCH) || roles.Contains(AccessRoleTypes.ARTICLE_ADMIN_ADMIN);
			setSelected(roles, lbContentEditor);
			/*LICENSING*/
			cbLicenseReader.Checked = roles.Contains(AccessRoleTypes.License_Management_Reader);
			setSelected(roles, lbLicenseReader);
			cbLicenseAuthor.Checked = roles.Contains(AccessRoleTypes.License_Management_Author);
			setSelected(roles, lbLicenseAuthor);
			cbLicenseEditor.Checked = roles.Contains(AccessRoleTypes.License_Management_Editor);
			setSelected(roles, lbLicenseEditor);
			/*PROBLEM*/
			cbProbReader.Checked = roles.Contains(AccessRoleTypes.Problem_Reader);
			setSelected(roles, lbProbReader);
			cbProbAuthor.Checked = roles.Contains(AccessRoleTypes.Problem_Author);
			setSelected(roles, lbProbAuthor);
			cbProbEditor.Checked = roles.Contains(AccessRoleTypes.Problem_Editor);
			setSelected(roles, lbProbEditor);			
			/*CHANGE*/
			cbChangeReader.Checked = roles.Contains(AccessRoleTypes.Change_Reader);
			setSelected(roles, lbChangeReader);
			cbChangeAuthor.Checked = roles.Contains(AccessRoleTypes.Change_Author);
			setSelected(roles, lbChangeAuthor);
			cbChangeEditor.Checked = roles.Contains(AccessRoleTypes.Change_Editor);
			setSelected(roles, lbChangeEditor);
			/*HEADLINE*/
			cbHeadlineReader.Checked = roles.Contains(AccessRoleTypes.Headline_Reader);
			setSelected(roles, lbHeadlineReader);
			cbHeadlineAuthor.Checked = roles.Contains(AccessRoleTypes.Headline_Author);
			setSelected(roles, lbHeadlineAuthor);
			cbHeadlineEditor.Checked = roles.Contains(AccessRoleTypes.Headline_Editor);
			setSelected(roles, lbHeadlineEditor);
			/*FAQ*/
			cbFAQReader.Checked = roles.Contains(AccessRoleTypes.FAQ_Reader);
			setSelected(roles, lbFAQReader);
			cbFAQAuthor.Checked = roles.Contains(AccessRoleTypes.FAQ_Author);
			setSelected(roles, lbFAQAuthor);
			cbFAQEditor.Checked = roles.Contains(AccessRoleTypes.FAQ_Editor);
			setSelected(roles, lbFAQEditor);
			/*CMDB*/
			cbCIAuthor.Checked = roles.Contains(AccessRoleTypes.ConfigurationItem_Author);
			setSelected(roles, lbCIAuthor);
			cbCIEditor.Checked = roles.Contains(AccessRoleTypes.ConfigurationItem_Editor);
            setSelected(roles, lbCIEditor);
			cbCIReader.Checked = roles.Contains(AccessRoleTypes.ConfigurationItem_Reader);
            setSelected(roles, lbCIReader);
		}

		/// <summary>
		/// Replaces, rather than merges, the selection of every item in the list. Each item's Value
		/// is parsed as an int and cast to PermissionRoleTypes, so a non-numeric value makes
		/// int.Parse throw. Permissions in the role set that have no item in the list are ignored.
		/// </summary>
		private void setSelected(AuthorizationRoles roles, ListBox rolesList)
		{
			foreach (ListItem li in rolesList.Items)
			{
				if (roles.Contains((PermissionRoleTypes)int.Parse(li.Value)))
				{
					li.Selected = true;
				}
				else
				{
					li.Selected = false;
				}
			}
		}

		/// <summary>
		/// Builds the role set in three layers. Selected list permissions are added first. An
		/// access role is added only when its check box is checked and AddSelected added at least
		/// one permission. A module role is added once any access role of its area was added.
		/// Example: with cbIncReader checked and two items selected in lbIncReader, the result
		/// holds those two permissions, Incident_Reader and Incidents. Radio lists are read through
		/// SelectedItem, which is null when nothing is selected, so setRoles (or the markup) must
		/// leave one item chosen in each.
		/// </summary>
		private AuthorizationRoles getRoles()
		{
			AuthorizationRoles roles = new AuthorizationRoles();
			bool incTreeChecked = false;
			bool custTreeChecked = false;
			bool arTreeChecked = false;
			bool licTreeChecked = false;
			bool probTreeChecked = false;
			bool changeTreeChecked = false;
			bool assetTreeChecked = false;
			bool faqTreeChecked = false;
			bool hlTreeChecked = false;
			bool invTreeChecked = false;
			bool contTreeChecked = false;
			bool hotTreeChecked = false;
			bool ppTreeChecked = false;
			bool ciTreeChecked = false;
			bool scTreeChecked = false;

			/*REPORT / Ad Hoc / Manage*/
			if ( rbReportViewer.SelectedItem.Value == "1" )
			{
				roles.Add(ModuleRoleTypes.Reports);
				roles.Add(AccessRoleTypes.Report_Viewer);
			}
			// Ad hoc and manage-report access count only when report viewer is "1". Otherwise
			// their selection is ignored. Reports is added in each branch so each branch stands on
			// its own.
			if ( uxRadioButtonList_AdHoc.SelectedValue == "1" && rbReportViewer.SelectedItem.Value == "1")
            {
				roles.Add(ModuleRoleTypes.Reports);
				roles.Add(AccessRoleTypes.Ad_Hoc_Reports);
			}
			if ( uxRadioButtonList_ManageReports.SelectedValue == "1" && rbReportViewer.SelectedItem.Value == "1")
			{
				roles.Add(ModuleRoleTypes.Reports);
				roles.Add(AccessRoleTypes.Report_Manager);
			}
			/*ARCHIVE*/
			if (rbArchiveViewer.SelectedItem.Value == "1")
			{
				roles.Add(ModuleRoleTypes.Archive);
				roles.Add(AccessRoleTypes.Archive_Viewer);
			}
			/*SURVEY*/
			if (rbSurveyViewer.SelectedItem.Value == "1")
			{
				roles.Add(ModuleRoleTypes.Survey);
				roles.Add(AccessRoleTypes.Survey_Viewer);
			}
			// Survey editor does not require survey viewer. It also adds Survey_Request_And_Response_Delete directly,
			// because surveys have no permission list.
			if (rbSurveyEditor.SelectedItem.Value == "1")
			{
				roles.Add(ModuleRoleTypes.Survey);
				roles.Add(AccessRoleTypes.Survey_Response_Editor);
				roles.Add(PermissionRoleTypes.Survey_Request_And_Response_Delete);
			}

			/* Permission Options */
			/*INCIDENT*/
			if (cbIncReader.Checked && AddSelected(roles, lbIncReader))
			{
				// Reached only when both conditions hold. Because && short-circuits, an unchecked
				// box leaves its list unread, so stale selections in it are dropped. A checked box
				// with nothing selected adds nothing.
				roles.Add(AccessRoleTypes.Incident_Reader);
				incTreeChecked = true;
			}
			if (cbIncAuthor.Checked && AddSelected(roles, lbIncAuthor))
			{
				roles.Add(AccessRoleTypes.Incident_Author);
				incTreeChecked = true;
			}
			if (cbIncEditor.Checked && AddSelected(roles, lbIncEditor))
			{
				roles.Add(AccessRoleTypes.Incident_Editor);
				incTreeChecked = true;
			}
			// The module role is added once per area, however many of the three access levels were
			// granted. The same pattern repeats for each area below.
			if (incTreeChecked)
			{
				roles.Add(ModuleRoleTypes.Incidents);
			}
			/*CUSTOMER*/
			if (cbCustReader.Checked && AddSelected(roles, lbCustReader))
			{
				roles.Add(AccessRoleTypes.Customer_Reader);
				custTreeChecked = true;
			}
			if (cbCustAuthor.Checked && AddSelected(roles, lbCustAuthor))
			{
				roles.Add(AccessRoleTypes.Customer_Author);
				custTreeChecked = true;
			}
			if (cbCustEditor.Checked && AddSelected(roles, lbCustEditor))
			{
				roles.Add(AccessRoleTypes.Customer_Editor);
				custTreeChecked = true;
			}
			if (custTreeChecked)
			{
				roles.Add(ModuleRoleTypes.Customers);
			}
			/*ASSET*/
			if (cbAssReader.Checked && AddSelected(roles, lbAssReader))
			{
				roles.Add(AccessRoleTypes.Asset_Reader);
				assetTreeChecked = true;
			}
			if (cbAssAuthor.Checked && AddSelected(roles, lbAssAuthor))
			{
				roles.Add(AccessRoleTypes.Asset_Author);
				assetTreeChecked = true;
			}
			if (cbAssEditor.Checked && AddSelected(roles, lbAssEditor))
			{
				roles.Add(AccessRoleTypes.Asset_Editor);
				assetTreeChecked = true;
			}
			if (assetTreeChecked)
			{
				roles.Add(ModuleRoleTypes.Assets);
			}
			/*PURCHASING*/
			if (cbPurchasingReader.Checked && AddSelected(roles, lbPurchasingReader))
			{
				roles.Add(AccessRoleTypes.Purchasing_Reader);
				ppTreeChecked = true;
			}
			if (cbPurchasingAuthor.Checked && AddSelected(roles, lbPurchasingAuthor))
			{
				roles.Add(AccessRoleTypes.Purchasing_Author);
				ppTreeChecked = true;
			}
			if (cbPurchasingEditor.Checked && AddSelected(roles, lbPurchasingEditor))
			{
				roles.Add(AccessRoleTypes.Purchasing_Editor);
				ppTreeChecked = true;
			}
			if (ppTreeChecked)
			{
				roles.Add(ModuleRoleTypes.Purchasing);
			}
			/*SERVICE CONTRACTS*/
			if (cbServiceContractReader.Checked && AddSelected(roles, lbServiceContractReader))
			{
				roles.Add(AccessRoleTypes.ServiceContract_Reader);
				scTreeChecked = true;
			}
			if (cbServiceContractAuthor.Checked && AddSelected(roles, lbServiceContractAuthor))
			{
				roles.Add(AccessRoleTypes.ServiceContract_Author);
				scTreeChecked = true;
			}
			if (cbServiceContractEditor.Checked && AddSelected(roles, lbServiceContractEditor))
			{
				roles.Add(AccessRoleTypes.ServiceContract_Editor);
				scTreeChecked = true;
			}
			if (scTreeChecked)
			{
				roles.Add(ModuleRoleTypes.ServiceContracts);
			}
			/*LICENSE*/
			if (cbLicenseReader.Checked && AddSelected(roles, lbLicenseReader))
			{
				roles.Add(AccessRoleTypes.License_Management_Reader);
				licTreeChecked = true;
			}
			if (cbLicenseAuthor.Checked && AddSelected(roles, lbLicenseAuthor))
			{
				roles.Add(AccessRoleTypes.License_Management_Author);
				licTreeChecked = true;
			}
			if (cbLicenseEditor.Checked && AddSelected(roles, lbLicenseEditor))
			{
				roles.Add(AccessRoleTypes.License_Management_Editor);
				licTreeChecked = true;
			}
			if (licTreeChecked)
			{
				roles.Add(ModuleRoleTypes.LicenseManagement);
			}
			/*PROBLEM*/
			if (cbProbReader.Checked && AddSelected(roles, lbProbReader))
			{
				roles.Add(AccessRoleTypes.Problem_Reader);
				probTreeChecked = true;
			}
			if (cbProbAuthor.Checked && AddSelected(roles, lbProbAuthor))
			{
				roles.Add(AccessRoleTypes.Problem_Author);
				probTreeChecked = true;
			}
			if (cbProbEditor.Checked && AddSelected(roles, lbProbEditor))
			{
				roles.Add(AccessRoleTypes.Problem_Editor);
				probTreeChecked = true;
			}
			if (probTreeChecked)
			{
				roles.Add(ModuleRoleTypes.Problems);
			}
			/*CHANGE*/
			if (cbChangeReader.Checked && AddSelected(roles, lbChangeReader))
			{
				roles.Add(AccessRoleTypes.Change_Reader);
				changeTreeChecked = true;
			}
			if (cbChangeAuthor.Checked && AddSelected(roles, lbChangeAuthor))
			{
				roles.Add(AccessRoleTypes.Change_Author);
				changeTreeChecked = true;
			}
			if (cbChangeEditor.Checked && AddSelected(roles, lbChangeEditor))
			{
				roles.Add(AccessRoleTypes.Change_Editor);
				changeTreeChecked = true;
			}
			if (changeTreeChecked)
			{
				roles.Add(ModuleRoleTypes.Changes);
			}
			/*HEADLINE*/
			if (cbHeadlineReader.Checked && AddSelected(roles, lbHeadlineReader))
			{
				roles.Add(AccessRoleTypes.Headline_Reader);
				hlTreeChecked = true;
			}
			if (cbHeadlineAuthor.Checked && AddSelected(roles, lbHeadlineAuthor))
			{
				roles.Add(AccessRoleTypes.Headline_Author);
				hlTreeChecked = true;
			}
			if (cbHeadlineEditor.Checked && AddSelected(roles, lbHeadlineEditor))
			{
				roles.Add(AccessRoleTypes.Headline_Editor);
				hlTreeChecked = true;
			}
			if (hlTreeChecked)
			{
				roles.Add(ModuleRoleTypes.Headlines);
			}
			/*FAQ*/
			if (cbFAQReader.Checked && AddSelected(roles, lbFAQReader))
			{
				roles.Add(AccessRoleTypes.FAQ_Reader);
				faqTreeChecked = true;
			}
			if (cbFAQAuthor.Checked && AddSelected(roles, lbFAQAuthor))
			{
				roles.Add(AccessRoleTypes.FAQ_Author);
				faqTreeChecked = true;
			}
			if (cbFAQEditor.Checked && AddSelected(roles, lbFAQEditor))
			{
				roles.Add(AccessRoleTypes.FAQ_Editor);
				faqTreeChecked = true;
			}
			if (faqTreeChecked)
			{
				roles.Add(ModuleRoleTypes.FAQs);
			}
			/*ARTICLE*/
			if (cbContentAuthor.Checked && AddSelected(roles, lbContentAuthor))
			{
				// The article lists do not map one-to-one to access roles. After AddSelected, the
				// set is tested for specific permissions, and each match adds one of four analyst
				// access roles and raises one of four module flags. Example: if only
				// ARTICLE_ADD_ITEM is selected, the result gets ARTICLE_ANALYST and, through
				// contTreeChecked, the ARTICLE module, and nothing else from this branch. If the
				// selected items match none of the four tests, their permissions are still added
				// but no access or module role is.
				if (roles.Contains(PermissionRoleTypes.ARTICLE_ADD_ITEM) || roles.Contains(PermissionRoleTypes.ARTICLE_HTML_CODE_ADD_ITEM))
				{
					roles.Add(AccessRoleTypes.ARTICLE_ANALYST);
					contTreeChecked = true;
				}					
				// This test also accepts ARTICLE_ADMIN_ARCH_ANALYST, so that permission alone is
				// enough to grant ARTICLE_ARCH_ANALYST.
				if (roles.Contains(PermissionRoleTypes.ARTICLE_ARCH_ADD_ITEM) || roles.Contains(PermissionRoleTypes.ARTICLE_ARCH_HTML_CODE_ADD_ITEM) || roles.Contains(PermissionRoleTypes.ARTICLE_ADMIN_ARCH_ANALYST ))
				{
					roles.Add(AccessRoleTypes.ARTICLE_ARCH_ANALYST);
					arTreeChecked = true;
				}
				if (roles.Contains(PermissionRoleTypes.ARTICLE_ADD_SHAREPOINT) || roles.Contains(PermissionRoleTypes.ARTICLE_ARCH_ADD_SHAREPOINT))
				{
					roles.Add(AccessRoleTypes.ARTICLE_HOT_ANALYST);
					hotTreeChecked = true;
				}
				if (roles.Contains(PermissionRoleTypes.ARTICLE_CHANGE_USER_DATES) || roles.Contains(PermissionRoleTypes.ARTICLE_ARCH_CHANGE_USER_DATES))
				{
					roles.Add(AccessRoleTypes.ARTICLE_ADMIN_ANALYST);
					invTreeChecked = true;
				}
			}
			// The editor list feeds the same four module flags as the author list through four
			// editor access roles. Because Contains tests the whole set, permissions added by the
			// author list are visible here as well.
			if (cbContentEditor.Checked && AddSelected(roles, lbContentEditor))
			{
				if (roles.Contains(PermissionRoleTypes.ARTICLE_EDIT_ITEM) || roles.Contains(PermissionRoleTypes.ARTICLE_COIC_ITEM) || roles.Contains(PermissionRoleTypes.ARTICLE_HTML_CODE_ITEM))
				{
					roles.Add(AccessRoleTypes.ARTICLE_ADMIN);
					contTreeChecked = true;
				}					
				if (roles.Contains(PermissionRoleTypes.ARTICLE_ARCH_EDIT_ITEM) || roles.Contains(PermissionRoleTypes.ARTICLE_ARCH_COIC_ITEM) || roles.Contains(PermissionRoleTypes.ARTICLE_ARCH_HTML_CODE_ITEM))
				{
					roles.Add(AccessRoleTypes.ARTICLE_ADMIN_ARCH);
					arTreeChecked = true;
				}
				if (roles.Contains(PermissionRoleTypes.ARTICLE_EDIT_SHAREPOINT) || roles.Contains(PermissionRoleTypes.ARTICLE_COIC_SHAREPOINT) || roles.Contains(PermissionRoleTypes.ARTICLE_ARCH_EDIT_SHAREPOINT) || roles.Contains(PermissionRoleTypes.ARTICLE_ARCH_COIC_SHAREPOINT))
				{
					roles.Add(AccessRoleTypes.ARTICLE_ARCH);
					hotTreeChecked = true;
				}
				if (roles.Contains(PermissionRoleTypes.ARTICLE_EDIT_USER_DATES) || roles.Contains(PermissionRoleTypes.ARTICLE_COIC_USER_DATES))
				{
					roles.Add(AccessRoleTypes.ARTICLE_ADMIN_ADMIN);
					invTreeChecked = true;
				}
			}
			// Each of the four article modules is added once if either the author or the editor
			// branch set its flag: contTreeChecked gives ARTICLE, arTreeChecked ARCHIVE,
			// hotTreeChecked HOT and invTreeChecked ATTACH.
			if (contTreeChecked)
			{
				roles.Add(ModuleRoleTypes.ARTICLE);
			}
			if (arTreeChecked)
			{
				roles.Add(ModuleRoleTypes.ARTICLEARCHIVE);
			}
			if (hotTreeChecked)
			{
				roles.Add(ModuleRoleTypes.ARTICLEHOT);
			}
			if (invTreeChecked)
			{
				roles.Add(ModuleRoleTypes.ARTICLEATTACH);
			}
			/*CMDB*/
			if (cbCIAuthor.Checked && AddSelected(roles, lbCIAuthor))
			{
				// Configuration items have no module-level check box beyond these three; any one
				// granted level adds the ConfigurationItems module below.
				roles.Add(AccessRoleTypes.ConfigurationItem_Author);
				ciTreeChecked = true;
			}
			if (cbCIEditor.Checked && AddSelected(roles, lbCIEditor))
			{
				roles.Add(AccessRoleTypes.ConfigurationItem_Editor);
				ciTreeChecked = true;
			}
			if (cbCIReader.Checked && AddSelected(roles, lbCIReader))
			{
                roles.Add(AccessRoleTypes.ConfigurationItem_Reader);
				ciTreeChecked = true;
			}
			if (ciTreeChecked)
			{
				roles.Add(ModuleRoleTypes.ConfigurationItems);
			}

			// Areas whose tree nodes were hidden in Page_Load are still read here; only list items
			// removed there are excluded.
			return roles;
		}

		/// <summary>
		/// Adds every selected item of the list to the set, casting each parsed Value to
		/// PermissionRoleTypes, and reports whether at least one was added. An empty list or a list
		/// with no selection returns false. A non-numeric value throws from int.Parse.
		/// </summary>
		private bool AddSelected(AuthorizationRoles roles, ListBox rolesList)
		{
			bool rolesAdded = false;

			foreach (ListItem li in rolesList.Items)
			{
				if (li.Selected)
				{
					roles.Add((PermissionRoleTypes)int.Parse(li.Value));
					rolesAdded = true;
				}
			}

			return rolesAdded;
		}

		/// <summary>
		/// Finds the item whose value is the permission's integer value as text and returns its
		/// selection. The item must be present in the list, and Page_Load removes some items
		/// depending on configuration.
		/// </summary>
		private bool IsSelected(PermissionRoleTypes permissionRoleTypes, ListBox rolesList)
		{
			return rolesList.Items.FindByValue(((int)permissionRoleTypes).ToString()).Selected;
		}

		/// <summary>
		/// Appends a tree style sheet link to the page head. For example, "FenvoliaOffice2007" gives
		/// "~/RadControls/FenvoliaOffice2007/TreeView.FenvoliaOffice2007.css". The "~/" is resolved
		/// against the application root.
		/// </summary>
		private void InitializeStyleSheet(string style)
		{
			HtmlLink link = new HtmlLink();
			link.Href = "~/RadControls/" + style + "/TreeView." + style + ".css";
			link.Attributes.Add("type", "text/css");
			link.Attributes.Add("rel", "stylesheet");
			// Appended at the end of the head, after the link that OnInit inserts at index 0, so
			// the tree theme rules come later in the cascade than the control's own stylesheet.
			Page.Header.Controls.Add(link);
		}

		protected override void OnInit(EventArgs e)
		{
			// Called before the header check and before base.OnInit; its body is empty.
			InitializeComponent();

			// Page.Header is null unless the page's head element is a server control, and both
			// stylesheet links need it.
			if (Page.Header == null)
			{
				throw new Exception("The head tag of the page must have runat=\"server\"");
			}

			// ResolveUrl resolves the bare file name relative to this control's folder, so the
			// stylesheet must sit next to the .ascx file. The format places a newline before the
			// link tag.
			LiteralControl lc = new LiteralControl(string.Format("{1}<link href=\"{0}\"  rel=\"stylesheet\" type=\"text/css\"/>", ResolveUrl("Permissions.ascx.css"), System.Environment.NewLine));
			// Inserting at index 0 puts this link before everything else in the head, so page
			// styles and the theme link added later in Page_Load override it.
			Page.Header.Controls.AddAt(0, lc);

			base.OnInit(e);
		}

		private void InitializeComponent()
		{
		}
	}
}
