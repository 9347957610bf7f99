namespace Fenvolia.cSupport.Web.Desktop.TabbedPages.Configuration.CMDB
{
    public partial class CustomFields : Fenvolia.cSupport.Web.UI.LicensedPageBase
    {
        /// <summary>
        /// Page_Load
        /// </summary>
        protected void Page_Load(object sender, System.EventArgs e)
        {

        }
    }
}
