/*
 * Opens an inventory scan by its number. The scanIdentifier query value is parsed as a base-10
 * integer, the most recent history record for that scan is fetched, and the request is transferred
 * to AssetScanResults.aspx with that record's id. A positive number is looked up, zero or a
 * negative number goes to the custom error page, and a missing or unparsable value returns with
 * nothing else done.
 */
using System;
using Fenvolia.cAsset.Data.Proxy;
using System.Web;

namespace Fenvolia.cSupport.Web.UI.Common.AssetPages
{
    public class OpenInventoryScan : LicensedPageBase
    {
        #region Event Handlers

        #region Page Events

        /// <summary>
        /// Page_Load is called by the .NET environment when the OpenInventoryScan.aspx page is loaded.
        /// </summary>
        /// <remarks>
        /// This method receives a scanIdentifier querystring value that must be an integer value. If the
        /// scanIdentifier is valid, the method finds the most recent InventoryScanHistory item for that
        /// scan and transfers the user to the scan display page.
        /// </remarks>
        /// <param name="sender">The object that raised the event.</param>
        /// <param name="e">Event arguments suppplied by the runtime</param>
        private void Page_Load(object sender, EventArgs e)
        {
            int inventoryScan = 0;

            try
            {
                // A missing value returns at once and leaves an empty response.
                if (Request.QueryString["scanIdentifier"] == null)
                {
                    return;
                }
                // For example, 17 gives 17. The value abc throws FormatException and 99999999999
                // throws OverflowException; both return without any transfer.
                inventoryScan = Convert.ToInt32(Request.QueryString["scanIdentifier"], 10);
            }
            catch (InvalidCastException)
            {
                return;
            }
            catch (FormatException)
            {
                return;
            }
            catch (OverflowException)
            {
                return;
            }

            // Zero and negative numbers, such as 0 or -3, go to the error page instead.
            if (inventoryScan > 0)
            {
                using (InventoryScanProxyService proxy = new InventoryScanProxyService())
                {
                    // The transfer uses the id of the latest history record, not the scan number
                    // itself.
                    InventoryScanHistory history = proxy.GetMostRecentHistoryForScan(inventoryScan);
                    // Server.Transfer runs the target page within this same request, so the
                    // browser's address does not change.
                    Server.Transfer("AssetScanResults.aspx?inventoryScanID=" + history.Identifier.ToString());
                }
            }
            else
            {
                // The message is URL-encoded because it contains spaces.
                Server.Transfer("~/ErrorPages/customError.aspx?Message=" + HttpUtility.UrlEncode("Unable to open the specified inventory scan."));
            }
        }
        #endregion Page Events

        #region Web Form Designer generated code

        #region OnInit

        /// <summary>
        /// Raises the Init event to initialize the contained controls. 
        /// </summary>
        /// <param name="e">E.</param>
        protected override void OnInit(EventArgs e)
        {
            // Load is attached before base.OnInit, so Page_Load runs when the page loads.
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            Load += Page_Load;
        }
        #endregion OnInit

        #endregion Web Form Designer generated code

        #endregion Event Handlers
    }
}
