/*
 * Lets the user choose an end user desktop and mark which custom fields it can access. The first
 * load fills the desktop list, builds a notice naming the record types whose custom fields are on,
 * binds the field grid and selects the rows already enabled. Changing the desktop or applying
 * changes rebinds the grid and reselects rows from the stored ENABLED flags, so the selection
 * follows the saved data.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Data;

using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Services;
using Fenvolia.Data.Access;
using Fenvolia.Web.UI;

#endregion

namespace Fenvolia.Desktop.UserControls.Configuration.CustomerManagement {
	public partial class ManageEudCustomFieldAccess : System.Web.UI.UserControl {
		#region Events

		protected void Page_Load(object sender, EventArgs e) {

			if (!IsPostBack) {
				uxDropDownList_Eud.DataSource = EndUserDesktopService.GetAll();
				uxDropDownList_Eud.DataTextField = "URL";
				uxDropDownList_Eud.DataValueField = "Identifier";
				uxDropDownList_Eud.DataBind();

				// Removes each record type whose custom fields or module are turned off. For
				// example, with only incidents on, the string becomes "Incident/", trims to
				// "Incident" and, having no slash, makes the notice say "tab" rather than "tabs".
				string tabList = "Incident/Problem/Change/Purchase";
				if (!SysConfig.Incident.CustomFields.Enabled) {
					tabList = tabList.Replace("Incident/", string.Empty);
				}
				if (!SysConfig.Problem.UseCustomFields || !SysConfig.Global.UseProblemManagement) {
					tabList = tabList.Replace("Problem/", string.Empty);
				}
				if (!SysConfig.Change.UseCustomFields || !SysConfig.Global.UseChangeManagement) {
					tabList = tabList.Replace("Change/", string.Empty);
				}
				if (!SysConfig.Purchasing.UseCustomFields || !SysConfig.Global.UsePurchasing) {
					tabList = tabList.Replace("Purchase", string.Empty);
				}
				tabList = tabList.TrimEnd('/');

				uxLabel_CustomFieldDisclaimer.Text = string.Format("Custom fields must be enabled on the {0} Display tab{1} in the EUD Basics Configuration screen in order for the selected fields to appear on the End User Desktop.", tabList, tabList.Contains("/") ? "s" : string.Empty);
				uxGridView_CustomFields.DataBind();

				SelectEnabledFields();
			}
			// Set on every request, so the cancel button sends the browser back to the
			// configuration list without posting back.
			uxButton_Cancel.Attributes.Add("onClick", string.Format("self.location.href='{0}'", Page.ResolveClientUrl("~/Desktop/TabbedPages/Configuration/ViewConfigDocuments.aspx?menuid=endUserDesktop")));
		}

		protected void uxDropDownList_Eud_SelectedIndexChanged(object sender, EventArgs e) {
			uxGridView_CustomFields.DataBind();
			SelectEnabledFields();
		}

		private void SelectEnabledFields() {

			// Clears the selection first so rows chosen for a previous desktop do not stay
			// selected.
			uxGridView_CustomFields.RowSelector.ClearSelectedRows(uxGridView_CustomFields);
			foreach (System.Web.UI.WebControls.GridViewRow row in uxGridView_CustomFields.Rows) {
				if ((bool)uxGridView_CustomFields.DataKeys[row.RowIndex]["ENABLED"]) {
					uxGridView_CustomFields.RowSelector.SelectedValues.Add(uxGridView_CustomFields.DataKeys[row.RowIndex]["ID"].ToString());
				}
			}
		}

		/// <summary>
		/// Returns an empty view when the desktop has no custom field rows; otherwise it returns
		/// the first table sorted by the given expression. selectedEudId must parse as an integer.
		/// </summary>
		public static DataView uxObjectDataSource_CustomFields_Select(string selectedEudId, string sortExpression) {
			DataSet customFields = null;
			using (CustomFieldProxyService svc = new CustomFieldProxyService()) {
				customFields = svc.GetCustomFieldsByEudAccess(int.Parse(selectedEudId));
			}
			if (DataAccessHelper.DataSetContainsRows(customFields)) {
				customFields.Tables[0].DefaultView.Sort = sortExpression;
				return customFields.Tables[0].DefaultView;
			}
			return new DataView();
		}

		protected void uxButton_ApplyChanges_Click(object sender, EventArgs e) {

			List<int> selectedFields = new List<int>();
			int selectedEudId = int.Parse(uxDropDownList_Eud.SelectedValue);
			// Converts the selected keys, which are ID strings, back to integers for saving.
			foreach (string key in uxGridView_CustomFields.RowSelector.SelectedValues) {
				selectedFields.Add(int.Parse(key));
			}

			using (CustomFieldProxyService svc = new CustomFieldProxyService()) {
				svc.SaveEudCustomFieldAccess(selectedEudId, selectedFields.ToArray());
			}
			// Rebinds after saving to reload the ENABLED flags, so the grid shows what was stored.
			uxGridView_CustomFields.DataBind();
			SelectEnabledFields();
		}


		#endregion
	}
}
