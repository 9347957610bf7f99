/*
 * Builds a print view of scan comparisons by loading the comparison print user control through the
 * shared print-page logic.
 */
namespace Fenvolia.cSupport.Web.UI.Common.AssetPages.Dialogs
{
    public class PrintAssetScanComparison : PrintPage
    {
        protected System.Web.UI.HtmlControls.HtmlForm frmPrintAssetScanComparison;
        protected void Page_Load(object sender, System.EventArgs e)
        {
            this.LoadPrintUI("../UserControls/PrintAssetScanComparison.ascx");
        }
    }
}
