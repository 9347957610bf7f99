/*
 * Lists the custom fields defined for each record collection on a tab strip of grids, deletes the
 * rows the user selects in any grid, and saves one global setting for forcing a date picker on
 * custom fields. Page_Init puts the tab stylesheet first in the page head. Page_Load sets up every
 * grid, then uses one proxy to show or hide tabs from license and module flags and to bind the
 * grids it keeps. On the first request only, it selects the requested tab and assigns access keys.
 * The delete buttons share DeleteCustomFields, and btnSubmit saves the setting and reloads the
 * cached configuration.
 */
using System;
using System.Web.UI;
using AjaxControlToolkit;
using Fenvolia.Web.UI.WebControls;
using Telerik.Web.UI;
using Fenvolia.cSupport.Data.Proxy;
using Config = Fenvolia.cSupport.Data.Proxy.Config;



namespace Fenvolia.cSupport.Web.Common.userControls
{
    public partial class CustomFieldsConfiguration : System.Web.UI.UserControl
    {
        /// <summary>
        /// Value of the tab to open on the first request. It is ignored when empty, when it matches
        /// no tab's Value, or when it matches only a hidden tab; the strip's default selection then
        /// stays.
        /// </summary>
        public string StartTab { get; set; }
        #region Event Handlers
        protected void Page_Init(object sender, EventArgs e)
        {
            // Trimming the trailing slash keeps the href from starting with "//" when the
            // application runs at the root, where ApplicationPath is "/".
            LiteralControl csl = new LiteralControl(string.Format("{1}<link href=\"{0}/RadControls/FenvoliaOffice2007/TabStrip.FenvoliaOffice2007.css\" type=\"text/css\" rel=\"Stylesheet\" />{1}",
                Request.ApplicationPath.TrimEnd('/'), Environment.NewLine));
            // Inserting at index 0 places this stylesheet before the rest of the head, so later
            // stylesheets can override it. Page.Header is null unless the page's head is a server
            // control.
            Page.Header.Controls.AddAt(0, csl);
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // Registering under a fixed key means the script is included only once, even if the
            // page holds more than one instance of this control.
            if (!Page.ClientScript.IsClientScriptIncludeRegistered("CustomFieldsConfigurationJavascript"))
            {
                Page.ClientScript.RegisterClientScriptInclude("CustomFieldsConfigurationJavascript", ResolveClientUrl("~/Common/userControls/CustomFieldsConfiguration.ascx.js"));
            }

            CustomFieldProxyService proxy = null;
            System.Data.DataSet ds = null;

            // The radio list is loaded from configuration only on the first request. On a postback
            // it keeps the user's choice, which btnSubmit_Click reads from item 0.
            if (!Page.IsPostBack)
            {
                this.rbForceDatePicker.Items[0].Selected = Config.SysConfig.Global.ForceCustomFieldsDatePicker;
                this.rbForceDatePicker.Items[1].Selected = !Config.SysConfig.Global.ForceCustomFieldsDatePicker;
            }

            // Update the grid view images.
            viwAssetCustomFields.DescendingSortImage = viwChangeCustomFields.DescendingSortImage =
                viwCompanyCustomFields.DescendingSortImage = viwCustomerCustomFields.DescendingSortImage =
                viwIncidentCustomFields.DescendingSortImage = viwProblemCustomFields.DescendingSortImage =
                viwPurchaseCustomFields.DescendingSortImage = viwServiceContractCustomFields.DescendingSortImage =
                viwCMDBCustomFields.DescendingSortImage = viwKnowledgeEntryCustomFields.DescendingSortImage =
                this.ResolveClientUrl("~/Common/image/imgSortDown.gif");
            // These grid settings are assigned on every request, postbacks included.
            viwAssetCustomFields.AscendingSortImage = viwChangeCustomFields.AscendingSortImage = 
                viwCompanyCustomFields.AscendingSortImage = viwCustomerCustomFields.AscendingSortImage =
                viwIncidentCustomFields.AscendingSortImage = viwProblemCustomFields.AscendingSortImage =
                viwPurchaseCustomFields.AscendingSortImage = viwServiceContractCustomFields.AscendingSortImage =
                viwCMDBCustomFields.AscendingSortImage = viwKnowledgeEntryCustomFields.AscendingSortImage =
                this.ResolveClientUrl("~/Common/image/imgSortUp.gif");
            viwAssetCustomFields.SourceXML = viwChangeCustomFields.SourceXML = viwCompanyCustomFields.SourceXML =
                viwCustomerCustomFields.SourceXML = viwIncidentCustomFields.SourceXML = viwProblemCustomFields.SourceXML =
                viwPurchaseCustomFields.SourceXML = viwServiceContractCustomFields.SourceXML =
                viwCMDBCustomFields.SourceXML = viwKnowledgeEntryCustomFields.SourceXML =
                ResolveUrl("~/Common/data/FenvoliaDataGridViews.xml");

            // One proxy serves every collection lookup below, and the finally block disposes it
            // even if a lookup throws.
            proxy = new CustomFieldProxyService();
            try
            {
                // Incidents
                uxRadTabStrip.Tabs[0].Visible =
                    !Config.SysConfig.License.IsAssetManagementOnly
                    && Config.SysConfig.Incident.CustomFields.Enabled;

                // Tab indexes are hard-coded: 0 incidents, 1 problems, 2 changes, 5 assets, 6
                // purchases, 7 service contracts, 8 CMDB, 9 knowledge entries. The same condition
                // guards the tab and its data, so no data is fetched for a hidden tab. Reordering
                // the tabs in markup means updating these indexes.
                if (!Config.SysConfig.License.IsAssetManagementOnly
                    && Config.SysConfig.Incident.CustomFields.Enabled)
                {
                    ds = proxy.GetCustomFieldsInCollectionForDisplay(CustomCollectionType.INCIDENTS);
                    viwIncidentCustomFields.DataSource = ds;
                    viwIncidentCustomFields.DataBind();
                }

                // Knowledgebase Entry
                if (!Config.SysConfig.License.IsAssetManagementOnly
                    && Config.SysConfig.Knowledge.UseCustomFields)
                {
                    ds = proxy.GetCustomFieldsInCollectionForDisplay(CustomCollectionType.KNOWLEDGE_ENTRY);
                    viwKnowledgeEntryCustomFields.DataSource = ds;
                    viwKnowledgeEntryCustomFields.DataBind();
                }
                else
                {
                    // Tab 9 is only ever hidden here, never set visible, so when the condition
                    // holds its visibility is whatever the markup or saved state gives it.
                    uxRadTabStrip.Tabs[9].Visible = false;
                }


                // Customers
                ds = proxy.GetCustomFieldsInCollectionForDisplay(CustomCollectionType.CUSTOMERS);
                // Customers and companies are bound with no feature check, and this method does
                // not change their tabs.
                viwCustomerCustomFields.DataSource = ds;
                viwCustomerCustomFields.DataBind();

                // Assets
                uxRadTabStrip.Tabs[5].Visible = Config.SysConfig.Asset.Enabled;

                // Assets depend only on the asset module flag; the asset-only license does not
                // hide them.
                if (Config.SysConfig.Asset.Enabled)
                {
                    ds = proxy.GetCustomFieldsInCollectionForDisplay(CustomCollectionType.ASSETS);
                    viwAssetCustomFields.DataSource = ds;
                    viwAssetCustomFields.DataBind();
                }

                // Companies (Organizations)
                ds = proxy.GetCustomFieldsInCollectionForDisplay(CustomCollectionType.COMPANIES);
                viwCompanyCustomFields.DataSource = ds;
                viwCompanyCustomFields.DataBind();

                // Problems
                uxRadTabStrip.Tabs[1].Visible =
                    Config.SysConfig.Problem.UseCustomFields && Config.SysConfig.Global.UseProblemManagement;

                // Problems, changes and purchases each need both the module switch and that
                // module's custom-field flag.
                if (Config.SysConfig.Problem.UseCustomFields && Config.SysConfig.Global.UseProblemManagement)
                {
                    ds = proxy.GetCustomFieldsInCollectionForDisplay(CustomCollectionType.PROBLEMS);
                    viwProblemCustomFields.DataSource = ds;
                    viwProblemCustomFields.DataBind();
                }

                // Changes
                uxRadTabStrip.Tabs[2].Visible =
                    Config.SysConfig.Change.UseCustomFields && Config.SysConfig.Global.UseChangeManagement;

                if (Config.SysConfig.Change.UseCustomFields && Config.SysConfig.Global.UseChangeManagement)
                {
                    ds = proxy.GetCustomFieldsInCollectionForDisplay(CustomCollectionType.CHANGES);
                    viwChangeCustomFields.DataSource = ds;
                    viwChangeCustomFields.DataBind();
                }

                // Purchases
                uxRadTabStrip.Tabs[6].Visible =
                    Config.SysConfig.Purchasing.UseCustomFields && Config.SysConfig.Global.UsePurchasing;

                if (Config.SysConfig.Purchasing.UseCustomFields && Config.SysConfig.Global.UsePurchasing)
                {
                    ds = proxy.GetCustomFieldsInCollectionForDisplay(CustomCollectionType.PURCHASES);
                    viwPurchaseCustomFields.DataSource = ds;
                    viwPurchaseCustomFields.DataBind();
                }

                // Service Contracts
                uxRadTabStrip.Tabs[7].Visible =
                    !Config.SysConfig.License.IsAssetManagementOnly
                    && Config.SysConfig.ServiceContract.UseCustomFields 
                    && Config.SysConfig.Global.UseServiceContracts;

                // Service contracts are also hidden under the asset-only license.
                if (!Config.SysConfig.License.IsAssetManagementOnly
                    && Config.SysConfig.ServiceContract.UseCustomFields && Config.SysConfig.Global.UseServiceContracts)
                {
                    ds = proxy.GetCustomFieldsInCollectionForDisplay(CustomCollectionType.SERVICE_CONTRACTS);
                    viwServiceContractCustomFields.DataSource = ds;
                    viwServiceContractCustomFields.DataBind();
                }

                // CMDB
                uxRadTabStrip.Tabs[8].Visible = Config.SysConfig.Global.UseCMDB;

                if (Config.SysConfig.Global.UseCMDB)
                {
                    ds = proxy.GetCustomFieldsInCollectionForDisplay(CustomCollectionType.CONFIGURATION_ITEMS);
                    viwCMDBCustomFields.DataSource = ds;
                    viwCMDBCustomFields.DataBind();
                }
            }
            finally
            {
                if (proxy != null)
                    proxy.Dispose();
            }

            // The start tab and access keys are applied only on the first request; postbacks keep
            // the current selection.
            if (!this.IsPostBack)
            {

                // Set the default tab
                if (!String.IsNullOrEmpty(StartTab))
                {
                    foreach (RadTab tab in uxRadTabStrip.Tabs)
                    {
                        // The match is case-sensitive, and a hidden tab is skipped so that a start
                        // value for a disabled module cannot open an invisible page.
                        if (tab.Value == StartTab && tab.Visible)
                        {
                            uxRadTabStrip.SelectedIndex = tab.Index;
                            // The multipage is given the tab's index, so its page views must be in
                            // the same order as the tabs.
                            uxRadMultiPage.SelectedIndex = tab.Index;
                            break;
                        }
                    }
                }

                AdjustTabAccessKeys();
            }
        }

        #endregion

        #region Event Helpers

        /// <summary>
        /// Assigns keys by position: tabs 1 to 9 get "1" to "9", the tenth gets "0" and the
        /// eleventh "Q". A twelfth tab would get "12". Hidden tabs still use up a position, so the
        /// knowledge tab (index 9, tenth) always gets "0".
        /// </summary>
        private void AdjustTabAccessKeys()
        {
            int eachTab = 0;
            foreach (RadTab tab in uxRadTabStrip.Tabs)
            {
                eachTab++;
                switch (eachTab)
                {
                    case 10:
                        tab.AccessKey = "0";
                        break;
                    case 11:
                        tab.AccessKey = "Q";
                        break;
                    default:
                        tab.AccessKey = (eachTab).ToString();
                        break;
                }
            }
        }

        /// <summary>
        /// Each delete handler passes its own grid with the matching collection type, so the rebind
        /// after deleting reloads that same list.
        /// </summary>
        protected void btnPerformIncidentDelete_ServerClick(object sender, EventArgs e)
        {
            DeleteCustomFields(viwIncidentCustomFields, CustomCollectionType.INCIDENTS);
        }

        protected void btnPerformProblemDelete_ServerClick(object sender, EventArgs e)
        {
            DeleteCustomFields(viwProblemCustomFields, CustomCollectionType.PROBLEMS);
        }

        protected void btnPerformChangeDelete_ServerClick(object sender, EventArgs e)
        {
            DeleteCustomFields(viwChangeCustomFields, CustomCollectionType.CHANGES);
        }

        protected void btnPerformPurchaseDelete_ServerClick(object sender, EventArgs e)
        {
            DeleteCustomFields(viwPurchaseCustomFields, CustomCollectionType.PURCHASES);
        }

        protected void btnPerformServiceContractDelete_ServerClick(object sender, EventArgs e)
        {
            DeleteCustomFields(viwServiceContractCustomFields, CustomCollectionType.SERVICE_CONTRACTS);
        }

        protected void btnPerformCustomerDelete_ServerClick(object sender, EventArgs e)
        {
            DeleteCustomFields(viwCustomerCustomFields, CustomCollectionType.CUSTOMERS);
        }

        protected void btnPerformCompanyDelete_ServerClick(object sender, EventArgs e)
        {
            DeleteCustomFields(viwCompanyCustomFields, CustomCollectionType.COMPANIES);
        }

        protected void btnPerformAssetDelete_ServerClick(object sender, EventArgs e)
        {
            DeleteCustomFields(viwAssetCustomFields, CustomCollectionType.ASSETS);
        }

        protected void btnPerformCMDBDelete_ServerClick(object sender, EventArgs e)
        {
            DeleteCustomFields(viwCMDBCustomFields, CustomCollectionType.CONFIGURATION_ITEMS);
        }

        protected void btnPerformKnowledgeEntryDelete_ServerClick(object sender, EventArgs e)
        {
            DeleteCustomFields(viwKnowledgeEntryCustomFields, CustomCollectionType.KNOWLEDGE_ENTRY);
        }

        /// <summary>
        /// Page_Load runs before these click handlers, so the grid is already bound when this runs.
        /// A grid whose collection is disabled has no DataSource, and nothing is deleted.
        /// </summary>
        private void DeleteCustomFields(FenvoliaDataGrid grid, CustomCollectionType type)
        {
            if (grid.DataSource != null && grid.DataSourceView.Count > 0)
            {
                int id = 0;
                RowSelectorColumn col =
                    RowSelectorColumn.FindColumn(grid);
                using (CustomFieldProxyService proxy = new CustomFieldProxyService())
                {
                    // Each selected identifier is handled on its own. Identifiers that are zero or
                    // not numeric are skipped, and any exception from parsing or deleting is
                    // swallowed, so one failure does not stop the rest and no error is shown. For
                    // example, {"12", "abc", "0"} deletes only field 12.
                    foreach (string _id in col.SelectedIdentifiers)
                    {
                        try
                        {
                            id = Int32.Parse(_id);
                            if (id != 0)
                            {
                                proxy.DeleteCustomField(id);
                            }
                        }
                        catch { }
                    }

                    // Rebinding from a fresh query after the deletes makes the grid show only the
                    // fields that remain. It reuses the same proxy before that proxy is disposed.
                    grid.DataSource = proxy.GetCustomFieldsInCollectionForDisplay(type);
                    grid.DataBind();
                }
            }
        }

        #endregion

        #region Event Processing

        #region Tab Save Handlers

        /// <summary>
        /// Saves true when item 0 is selected, which is the "force date picker" choice. The cached
        /// SysConfig is then refreshed so that later reads in this process see the new value.
        /// </summary>
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            using (ConfigProxyService ProxyService = new ConfigProxyService())
            {
                ProxyService.SaveCustomFieldsConfigSettings(rbForceDatePicker.Items[0].Selected);
            }

            // Reload the cached system configuration.
            Config.SysConfig.Refresh();

            // Registering through ScriptManager lets the alert run after both full and partial
            // postbacks. The last argument is false because the script string already contains its
            // own script tags.
            ScriptManager.RegisterStartupScript(this, this.GetType(), "confirmSubmitJS", "<script language=\"JavaScript\">alert('Your configuration changes have been saved and will take effect immediately.')</script>", false);
        }

        #endregion

        #endregion
    }
}
