#region header
/**
 * SelectCustomerOrRep.aspx.cs
 *
 * This page hosts the AddresseeSelect user control and serves as the primary dialog for Addressee Selection.
 */
#endregion header

#region usings
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
#endregion usings

namespace Fenvolia.cSupport.Web.UI.Common.dialogs
{
	/// <summary>
	/// Summary description for SelectCustomerOrRep.
	/// </summary>
    public class SelectCustomerOrRep : LicensedPageBase
	{
		protected HtmlForm form1;
		protected System.Web.UI.ScriptManager ScriptManager;
		protected Label uxLabel_Header;
		protected Fenvolia.cSupport.Web.UI.Common.UserControls.CustomerAndRepSelect uxAddresseeSelect;

		#region Code Behind Event Handlers

        /// <summary>
        /// Any non-empty OnlyShowReps value, even "false", switches the title and header to
        /// representative selection. They are set only on the first load, not on postbacks.
        /// </summary>
        protected void Page_Load(object sender, System.EventArgs e)
        {
            if (!IsPostBack && !string.IsNullOrEmpty(Request.QueryString["OnlyShowReps"]))
            {
                Page.Title = "Dialog - Select Support Representative";
                uxLabel_Header.Text = "Select Support Representative";
            }
        }
		#endregion Code Behind Event Handlers
    }
}
