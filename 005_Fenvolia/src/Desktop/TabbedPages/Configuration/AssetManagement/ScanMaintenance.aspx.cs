/*
 * Shows and maintains two kinds of asset-scan data in a tabbed page: dynamic scans attached to
 * non-PC assets, and the inventory scan error log. Page_Load runs on every request, postbacks
 * included, and rebinds both grids and the auto-purge text box. Because ASP.NET raises click
 * handlers after Page_Load, the delete handler works on the scan list Page_Load just bound.
 * Detached scans are then removed from that local table, and clearing errors reloads the log
 * through the same method Page_Load uses.
 */
namespace Fenvolia.Desktop.TabbedPages.Configuration.AssetManagement
{
    using System;
    using System.Data;

    using Fenvolia.cAsset.Data.Proxy;
    using Fenvolia.cSupport.Data.Proxy;
    using Fenvolia.cSupport.Data.Proxy.Config;
    using Fenvolia.cSupport.Web.UI;
    using Fenvolia.cSupport.Web.UI.WebControls;
    using global::Telerik.Web.UI;

    using Fenvolia.Web.UI.WebControls;

    /// <summary>
    /// Maintains orphaned dynamic scans and inventory scan errors.
    /// </summary>
    public class ScanMaintenance : LicensedPageBase
    {
        /// <summary>
        /// Protected fields are filled by ASP.NET with the markup controls whose IDs match.
        /// </summary>
        protected RadTabStrip uxRadTabStrip;

        protected RadMultiPage uxRadMultiPage;

        protected RadPageView uxPageViewOrphanedDynamicScans;

        protected System.Web.UI.WebControls.LinkButton uxLinkButton_DeleteOrphanScans;

        protected cSupportDataGrid viwOrphanScans;

        protected RadPageView uxPageViewInventoryScanMessages;

        protected System.Web.UI.WebControls.LinkButton uxLinkButton_Refresh;

        protected System.Web.UI.WebControls.LinkButton uxLinkButton_ClearErrors;

        protected System.Web.UI.WebControls.LinkButton uxLinkButton_SetAutoPurge;

        protected System.Web.UI.WebControls.TextBox uxTextBox_AutoPurge;

        protected cSupportDataGrid viwInventoryScanErrors;


        /// <summary>
        /// Page load event handler. 
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Event arguments.</param>
        protected void
        Page_Load(
            object sender,
            EventArgs e)
        {
            // The service is disposed as soon as the orphan-scan list has been fetched and bound.
            using (DynamicAssetScanProxyService service = new DynamicAssetScanProxyService())
            {
                this.viwOrphanScans.DataSource = service.GetScansAttachedToNonPCAssets();
                this.viwOrphanScans.DataBind();
            }

            // Shows the number of days currently configured for automatic purging of the scan log.
            this.uxTextBox_AutoPurge.Text = SysConfig.Asset.InventoryScanLogDaysToAutoPurge.ToString();

            this.LoadInventoryScanErrors();

        }//Page_Load()


        /// <summary>
        /// Load the Inventory Scan Errors (log) and display them.
        /// </summary>
        private void
        LoadInventoryScanErrors()
        {
            using (InventoryScanProxyService scanProxy = new InventoryScanProxyService())
            {
                
                DataSet scanErrors = scanProxy.GetScanErrors();

                // The Clear Errors link is hidden when the result has no tables or its first table
                // has no rows. For example, a log with zero rows hides the link.
                if ( scanErrors.Tables.Count == 0 || scanErrors.Tables[0].Rows.Count == 0 )
                {
                    this.uxLinkButton_ClearErrors.Visible = false;
                }
                else
                {
                    this.uxLinkButton_ClearErrors.Visible = true;
                }

                this.viwInventoryScanErrors.DataSource = scanProxy.GetScanErrors();
                this.viwInventoryScanErrors.DataBind();
            }//using scanProxy
        }


        /// <summary>
        /// Delete link click event handler. 
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Event arguments.</param>
        protected void
        uxLinkButton_DeleteOrphanScans_Click(
            object sender,
            EventArgs e)
        {
            // Nothing is detached when the grid has no source or lists no rows.
            if (viwOrphanScans.DataSource == null || viwOrphanScans.DataSourceView.Count <= 0)
            {
                return;
            }

            int i = 0;
            RowSelectorColumn rowColumn = RowSelectorColumn.FindColumn(viwOrphanScans);

            DataView view = viwOrphanScans.DataSourceView;
            // Rows.Find needs a primary key on the table, so the ID column is set as the key
            // before the lookups below.
            view.Table.PrimaryKey = new DataColumn[] { view.Table.Columns["ID"] };   // Identity column.

            DataRow row = null;
            Guid assetGuid;

            using ( DynamicAssetScanProxyService dynamicAssetScanProxyService = new DynamicAssetScanProxyService() )
            {
                // Process selected identifiers.
                foreach (string identifier in rowColumn.SelectedIdentifiers)
                {
                    // An identifier whose parse, lookup or detach call throws is skipped, and the
                    // loop moves on to the next one.
                    try
                    {
                        // Selected identifiers arrive as strings and are read as the integer ID
                        // used both as the row key and as the scan ID passed to DetachScan.
                        i = int.Parse(identifier);
                        row = view.Table.Rows.Find(i);
                        assetGuid = new Guid(row["ASSET_GUID"].ToString());
                        dynamicAssetScanProxyService.DetachScan(i, assetGuid);
                        if (row != null)
                        {
                            // Marks the row deleted in the local table, so the rebind below can
                            // reflect the detach without asking the service again.
                            row.Delete();
                        }
                    }
                    catch { }
                }//Foreach - SelectedIdentifier in rowColumn.SelectedIdentifiers
            }

            viwOrphanScans.DataSource = view;
            viwOrphanScans.DataBind();

        }//uxLinkButton_DeleteOrphanScans_Click()


        /// <summary>
        /// Clear Errors link click event handler. 
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Event arguments.</param>
        protected void
        uxLinkButton_ClearErrors_Click(
            object sender,
            EventArgs e)
        {
            using (InventoryScanProxyService scanProxy = new InventoryScanProxyService())
            {
                scanProxy.ClearScanErrors();

                // Reloading rebinds the grid to the cleared log and sets the Clear Errors link's
                // visibility again from the new row count.
                this.LoadInventoryScanErrors();
            }//using scanProxy

        }//uxLinkButton_ClearErrors_Click()

    }// Class
}//Namespace
