/*
 * Code-behind page for problem-management custom fields; it only declares the configuration user
 * control and adds no logic of its own.
 */
using Fenvolia.cSupport.Web.UI;

namespace Fenvolia.Desktop.TabbedPages.Configuration.ProblemManagement
{
    public class CustomFields : LicensedPageBase
    {
        protected Fenvolia.cSupport.Web.Common.userControls.CustomFieldsConfiguration uxCustomFields;

        #region Events
        
        /// <summary>
        /// Page load event trapping
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, System.EventArgs e)
        {

        }
        #endregion

    }
}
