/*
 * Declares a page deriving from LicensedPageBase, holding one custom statuses user control field
 * and an empty load handler.
 */
namespace Fenvolia.cSupport.Web.Desktop.TabbedPages.Configuration.ServiceContractManagement
{
    public class CustomStatuses : Web.UI.LicensedPageBase
    {
        protected Web.UI.Common.UserControls.CustomStatuses uxCustomStatuses_Purchase;

        protected void Page_Load(object sender, System.EventArgs e)
        {

        }
    }
}
