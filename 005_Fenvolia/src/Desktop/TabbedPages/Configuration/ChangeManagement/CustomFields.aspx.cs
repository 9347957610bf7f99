using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

/// <summary>
/// Page that customized custom fields.
/// </summary>
namespace Fenvolia.Desktop.TabbedPages.Configuration.ChangeManagement
{
    using Fenvolia.cSupport.Web.UI;

    /// <summary>
    /// Custom fields page.
    /// </summary>
    public partial class CustomFields : LicensedPageBase
    {

        #region event handlers

        /// <summary>
        /// Handles the Load event of the Page control.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="System.EventArgs">EventArgs</see> instance containing the event data.
        /// </param>
        protected void Page_Load(object sender, EventArgs e)
        {
        }

        #endregion
    }
}
