/*
 * Code-behind for the page holding the incident custom statuses control; its load handler does
 * nothing, leaving behaviour to that control.
 */
using System;

namespace Fenvolia.cSupport.Web.Desktop.TabbedPages.Configuration.IncidentManagement
{
	/// <summary>
	/// Summary description for CustomStatuses.
	/// </summary>
	public partial class CustomStatuses : Fenvolia.cSupport.Web.UI.LicensedPageBase
	{
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
