/*
 * Fills the scan definition form from storage and writes it back. Page_Load runs only on the first
 * request, and only when the query string carries a positive ID. It loads the definition, copies
 * it into the controls and records the ID in a hidden field. On postback, the save handler reads
 * that hidden field, not the query string, to decide between updating and creating. It copies
 * every control back onto a freshly loaded definition, so stored fields that have no control keep
 * their values. It then saves through the service and redirects to the configuration list.
 */
using System;
using System.Globalization;
using System.Web.UI.WebControls;
using Fenvolia.cSupport.Web.UI;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.Desktop.TabbedPages.Configuration.AssetManagement
{
	/// <summary>
	/// The inventory scan definition that the scan definitions list opens (ScanDefinitions.aspx?ID=, no ID for a
	/// new one): what it scans (IP ranges and hosts, DNS hosts or an Active Directory path), when, with which
	/// credentials and whom it tells. InventoryScanDefinitionService reads and saves it.
	/// </summary>
	public class ScanDefinitions : LicensedPageBase
	{
		protected TextBox uxTextBox_Name;
		protected CheckBox uxCheckBox_IsEnabled;
		protected RadioButtonList uxRadioButtonList_ScanType;
		protected TextBox uxTextBox_IPAddressesIncluded;
		protected TextBox uxTextBox_IPAddressesExcluded;
		protected TextBox uxTextBox_IPHosts;
		protected TextBox uxTextBox_DNSHosts;
		protected TextBox uxTextBox_ADPath;
		protected RadioButtonList uxRadioButtonList_Frequency;
		protected TextBox uxTextBox_StartTime;
		protected TextBox uxTextBox_Duration;
		protected CheckBox uxCheckBox_ScheduleOnWeekends;
		protected TextBox uxTextBox_SnmpCommunity;
		protected CheckBox uxCheckBox_WMIImpersonate;
		protected TextBox uxTextBox_WMIUserName;
		protected TextBox uxTextBox_WMIPassword;
		protected CheckBox uxCheckBox_EnableAutoAssetCreate;
		protected CheckBox uxCheckBox_PopulateAssetSerialNumber;
		protected TextBox uxTextBox_EmailAddressesToNotify;
		protected HiddenField uxHiddenField_Identifier;

		protected void Page_Load(object sender, EventArgs e)
		{
			int identifier;
			// The IsPostBack test keeps the user's edits from being overwritten by stored values.
			// A missing, non-numeric or non-positive ID, such as "abc" or "0", leaves the form
			// blank for a new definition.
			if (!IsPostBack && int.TryParse(Request.QueryString["ID"], out identifier) && identifier > 0)
			{
				InventoryScanDefinition definition = InventoryScanDefinitionService.Get(identifier, new InventoryScanDefinitionLoadSpan(true));
				// The save handler parses this field as an integer and treats 0 as "create". For a
				// new definition the field keeps the value it has in the page markup.
				uxHiddenField_Identifier.Value = identifier.ToString();
				uxTextBox_Name.Text = definition.Name;
				uxCheckBox_IsEnabled.Checked = definition.IsEnabled;
				// The list items' values must be the enum's integers as strings. If a stored value
				// matches no item, the SelectedValue setter throws.
				uxRadioButtonList_ScanType.SelectedValue = ((int)definition.ScanType).ToString();
				uxTextBox_IPAddressesIncluded.Text = definition.IPAdressesIncluded;
				uxTextBox_IPAddressesExcluded.Text = definition.IPAdressesExcluded;
				uxTextBox_IPHosts.Text = definition.IPHosts;
				uxTextBox_DNSHosts.Text = definition.DNSHosts;
				uxTextBox_ADPath.Text = definition.ADPath;
				uxRadioButtonList_Frequency.SelectedValue = ((int)definition.ScheduledFrequency).ToString();
				// Only the time of day is shown, for example "14:05". The save handler parses this
				// same invariant form back.
				uxTextBox_StartTime.Text = definition.ScheduledStartTime.ToString("HH:mm", CultureInfo.InvariantCulture);
				uxTextBox_Duration.Text = definition.ScheduledDuration.ToString();
				uxCheckBox_ScheduleOnWeekends.Checked = definition.ScheduleOnWeekends;
				uxTextBox_SnmpCommunity.Text = definition.SnmpCommunityString;
				uxCheckBox_WMIImpersonate.Checked = definition.WMIImpersonate;
				// The WMI password is never written into the form. The save handler keeps the
				// stored one whenever the box is empty.
				uxTextBox_WMIUserName.Text = definition.WMIUserName;
				uxCheckBox_EnableAutoAssetCreate.Checked = definition.EnableAutoAssetCreate;
				uxCheckBox_PopulateAssetSerialNumber.Checked = definition.PopulateAssetSerialNumber;
				uxTextBox_EmailAddressesToNotify.Text = definition.EmailAddressesToNotify;
			}
		}

		/// <summary>
		/// Saves the definition (a new one gets its GUID) and returns to the list; the WMI password is kept when
		/// left empty.
		/// </summary>
		protected void uxButton_Save_Click(object sender, EventArgs e)
		{
			int identifier = int.Parse(uxHiddenField_Identifier.Value);
			// The existing definition is loaded again instead of being carried across the
			// postback, so only the fields set below change.
			InventoryScanDefinition definition = identifier > 0 ? InventoryScanDefinitionService.Get(identifier, new InventoryScanDefinitionLoadSpan(true)) : new InventoryScanDefinition();
			if (identifier == 0)
			{
				// A new definition gets its Guid only here. Updates keep the Guid they already
				// have.
				definition.Guid = Guid.NewGuid();
			}
			definition.Name = uxTextBox_Name.Text.Trim();
			definition.IsEnabled = uxCheckBox_IsEnabled.Checked;
			// The selected value is the integer string that Page_Load wrote, parsed back.
			definition.ScanType = int.Parse(uxRadioButtonList_ScanType.SelectedValue);
			definition.IPAdressesIncluded = uxTextBox_IPAddressesIncluded.Text;
			definition.IPAdressesExcluded = uxTextBox_IPAddressesExcluded.Text;
			definition.IPHosts = uxTextBox_IPHosts.Text;
			definition.DNSHosts = uxTextBox_DNSHosts.Text;
			definition.ADPath = uxTextBox_ADPath.Text;
			definition.ScheduledFrequency = int.Parse(uxRadioButtonList_Frequency.SelectedValue);
			// "14:05" becomes 14:05 on the day of saving. The date part is never shown, and an
			// entry that cannot be parsed throws.
			definition.ScheduledStartTime = DateTime.Today.Add(TimeSpan.Parse(uxTextBox_StartTime.Text, CultureInfo.InvariantCulture));
			// An empty or non-numeric duration throws here, before anything is saved.
			definition.ScheduledDuration = int.Parse(uxTextBox_Duration.Text);
			definition.ScheduleOnWeekends = uxCheckBox_ScheduleOnWeekends.Checked;
			definition.SnmpCommunityString = uxTextBox_SnmpCommunity.Text;
			definition.WMIImpersonate = uxCheckBox_WMIImpersonate.Checked;
			definition.WMIUserName = uxTextBox_WMIUserName.Text;
			// Because an empty box means "keep", this form cannot clear a stored password.
			if (uxTextBox_WMIPassword.Text.Length > 0)
			{
				definition.WMIPassword = uxTextBox_WMIPassword.Text;
			}
			definition.EnableAutoAssetCreate = uxCheckBox_EnableAutoAssetCreate.Checked;
			definition.PopulateAssetSerialNumber = uxCheckBox_PopulateAssetSerialNumber.Checked;
			definition.EmailAddressesToNotify = uxTextBox_EmailAddressesToNotify.Text;

			InventoryScanDefinitionService.Save(definition);
			// The redirect ends the request, so Save must run first. Without a menuid in the query
			// string, the list opens with "inventoryScanDefinitions".
			Response.Redirect("../ViewConfigDocuments.aspx?menuid=" + Server.UrlEncode(Request.QueryString["menuid"] ?? "inventoryScanDefinitions"));
		}
	}
}
