/*
 * Shows a printable view of one asset scan. On Load it reads the query string to choose the
 * source: a historical inventory scan, the most recent history of an inventory scan, or a dynamic
 * scan. The numeric key is taken from SourceEntryIdentifier. Each loader first checks the
 * Asset_Scan_View role, then fills the shared title, scan date and asset fields and calls Bind,
 * which copies them into assetControl and data-binds it. Without the role, DenyPermission either
 * writes a message into errorMessage or redirects to the permission-denied page.
 */
namespace Fenvolia.cSupport.Web.UI.Common.AssetPages.UserControls
{
	using System;
    using System.Text;
	using System.Web.UI;
	using System.Web.UI.WebControls;
    using System.Web;


	using Fenvolia.cSupport.Data.Proxy;
	using Fenvolia.cSupport.Web.UI;
    using Fenvolia.cSupport.Web.UI.Common.UserControls;
    using Fenvolia.cAsset.Web.UI.WebControls;

    using cAsset = Fenvolia.cAsset.Facade;
    using Entities = Fenvolia.cSupport.Entities;
    using Framework = global::mivaTix.Framework.Web;
    using Services = Fenvolia.cSupport.Services;


    using cAssetProxy = Fenvolia.cAsset.Data.Proxy;
    using cSupportProxy = Fenvolia.cSupport.Data.Proxy;

    public partial class PrintAssetScanControl : PrintControl
    {
        private Guid m_AssetGUID = Guid.Empty;
        private string m_IncidentNumber = string.Empty;

        protected Asset assetControl;
        protected System.Web.UI.WebControls.Label errorMessage;
        /// <summary>
        /// asset, _scanDate and m_Title are set by whichever Load method runs, then read by Bind,
        /// and by DenyPermission when it builds its message.
        /// </summary>
        private cAsset.Schema.Asset asset;
        protected Literal ltlTitle;
        private int m_ScanID;
        private DateTime _scanDate;
        private string m_Title;

        #region Page

        /// <summary>
        /// Attached to Load in InitializeComponent. It marks the response as non-cacheable before
        /// any scan data is loaded.
        /// </summary>
        private void Page_Load(object sender, EventArgs e)
        {
		    // no page caching
            Context.Response.Cache.SetCacheability(HttpCacheability.NoCache);          

            this.LoadScanData();

        }
        /// <summary>
        /// Only the presence of the query keys matters, not their values. With no "id",
        /// "printMostRecentInventoryScan" selects the most-recent-history path and anything else
        /// gets a dynamic scan. With "id", "isInventoryScan" selects the historical inventory scan
        /// and anything else gets a dynamic scan. In every branch the key is the text before the
        /// first colon of SourceEntryIdentifier, which must parse as an int; for example "42:abc"
        /// gives 42.
        /// </summary>
        private void LoadScanData()
        {
            if (Request.QueryString["id"] == null)
            {

                if (Request.QueryString["printMostRecentInventoryScan"] != null)
                {
                    // Here the parsed number is passed straight through as the inventory scan
                    // identifier, so m_ScanID keeps its default of 0.
                    this.LoadMostRecentHistoryForScan(int.Parse(SourceEntryIdentifier.Split(':')[0]));
                }
                else
                {
                    this.m_ScanID = int.Parse(SourceEntryIdentifier.Split(':')[0]);
                    this.LoadDynamicScanResults();
                }
            }
            else
            {
                this.m_ScanID = int.Parse(SourceEntryIdentifier.Split(':')[0]);

                if (Request.QueryString["isInventoryScan"] != null)
                {
                    this.LoadInventoryScanResults();
                }
                else
                {
                    this.LoadDynamicScanResults();
                }
            }
        }

        /// <summary>
        /// The proxy service is disposed by the using block before the result is read. That works
        /// because only the returned history object is used afterwards.
        /// </summary>
        private void LoadInventoryScanResults()
        {
            if (Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.IsInRole(Framework.PermissionRoleTypes.Asset_Scan_View))
            {
                cAssetProxy.InventoryScanHistory scan = null;
                using (cAssetProxy.InventoryScanProxyService service = new cAssetProxy.InventoryScanProxyService())
                {
                    scan = service.GetHistoricalScan(this.m_ScanID);
                }

                if (scan != null)
                {
                    ltlTitle.Text = scan.MachineName;
                    this.asset = scan.Asset;
                    this._scanDate = scan.ScanDate;
                    this.m_Title = "Inventory Scan";
                    this.Bind();
                }
                else
                {
                    // Passing true ends the response, so nothing after the redirect runs for this
                    // request.
                    Response.Redirect("~/ErrorPages/customError.aspx?Message=" + HttpUtility.UrlEncode("No scan found for scan id."), true);
                }

            }
            else this.DenyPermission();
        }

        private void LoadMostRecentHistoryForScan(int scanIdentifier)
        {
            if (Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.IsInRole(Framework.PermissionRoleTypes.Asset_Scan_View))
            {
                cAssetProxy.InventoryScanHistory scan = null;
                using (cAssetProxy.InventoryScanProxyService service = new cAssetProxy.InventoryScanProxyService())
                {
                    scan = service.GetMostRecentHistoryForScan(scanIdentifier, true);
                }

                if (scan != null)
                {
                    ltlTitle.Text = scan.MachineName;
                    this.asset = scan.Asset;
                    this._scanDate = scan.ScanDate;
                    this.m_Title = "Inventory Scan";
                    this.Bind();
                }
                else
                {
                    Response.Redirect("~/ErrorPages/customError.aspx?Message=" + HttpUtility.UrlEncode("No scan found for scan id."), true);
                }

            }
            else this.DenyPermission();
        }

        /// <summary>
        /// Loads the scan through DynamicScanService with a load span built with true. The title is
        /// HTML-encoded before it goes into the Literal, because a Literal writes its Text into the
        /// page as it is.
        /// </summary>
        private void LoadDynamicScanResults()
        {
            if (Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.IsInRole(Framework.PermissionRoleTypes.Asset_Scan_View))
            {
                var scan = Services.DynamicScanService.Get(
                    this.m_ScanID, new Entities.LoadSpans.DynamicScanLoadSpan(true));
                this.m_Title = scan.Title;
                ltlTitle.Text = HttpUtility.HtmlEncode(this.m_Title);
                this._scanDate = scan.ScanDate;
                this.asset = scan.AssetData;
                this.Bind();
            }
            else this.DenyPermission();
        }
        /// <summary>
        /// The outcome depends on whether "id" is in the query string. When it is absent, the
        /// message is shown inline. It names the computer if an asset is already loaded, otherwise
        /// the scan number, and fields not yet loaded appear as their default values. When "id" is
        /// present, the request is redirected and ended instead.
        /// </summary>
        private void DenyPermission()
        {
            if (Request.QueryString["id"] == null)
            {
                // Display something like, "You do not have permission to view this Audit scan information of X computer on Y date."
                StringBuilder error = new StringBuilder("You do not have permission to view the scan of ");
                if (this.asset != null)
                {
                    error.Append(this.asset.ComputerSystem.Name.Text);
                }
                else
                {
                    error.Append(this.m_ScanID);
                }
                error.Append(" on ");
                error.Append(this._scanDate.ToString());
                error.Append("\nTitled: ");
                error.Append(this.m_Title);
                error.Append(".");
                this.RenderError(error.ToString());
            }
            else
            {
                Response.Redirect("~/ErrorPages/PermissionDenied.aspx", true);
            }
        }
        /// <summary>
        /// Hides the asset view so that only the error text is shown in its place.
        /// </summary>
        private void RenderError(string error)
        {
            this.assetControl.Visible = false;
            this.errorMessage.Visible = true;
            this.errorMessage.Text = error;
        }
        /// <summary>
        /// The three properties must be assigned before DataBind, so the child control binds with
        /// this scan's title, date and data.
        /// </summary>
        private void Bind()
        {
            this.assetControl.AssetATitle = this.m_Title;
            this.assetControl.AssetAScanDate = this._scanDate;
            this.assetControl.AssetA = this.asset;
            this.assetControl.DataBind();
        }
        /// <summary>
        /// Any parse failure, including null, empty or out-of-range input, returns 0 instead of
        /// throwing. For example, "17" gives 17 and "x" gives 0.
        /// </summary>
        private int ConvertToInt32(string stringValue)
        {
            try
            {
                return int.Parse(stringValue);
            }
            catch
            {
                return 0;
            }
        }

        #endregion
        #region Web Form Designer generated code

        /// <summary>
        /// Raises the <see cref="E:Init"/> event.
        /// </summary>
        /// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
        protected override void OnInit(EventArgs e)
        {
            // InitializeComponent runs before base.OnInit, so Page_Load is attached before the
            // Load event is raised.
            this.InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        ///		Required method for Designer support - do not modify
        ///		the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
        }

        #endregion
    }
}
