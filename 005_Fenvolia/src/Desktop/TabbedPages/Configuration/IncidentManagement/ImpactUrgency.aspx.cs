/*
 * Code-behind for a LicensedPageBase page holding an ImpactUrgency user control; the class
 * declares no handlers, so everything it does comes from that control and the base class.
 */
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Telerik.Web.UI;
using Fenvolia.Web.UI.WebControls;
using Fenvolia.cSupport.Data;
using Fenvolia.cSupport.Web.UI;
using Fenvolia.cSupport.Web.UI.WebControls;
using Fenvolia.cSupport.Web.Common.userControls;
using Fenvolia.Desktop.UserControls.Configuration;

namespace Fenvolia.Desktop.TabbedPages.Configuration.IncidentManagement
{
	/// <summary>
	/// Summary description for ImpactUrgency.
	/// </summary>
	public class ImpactUrgency : LicensedPageBase
	{
        protected UserControls.Configuration.ImpactUrgency uxImpactUrgency;
	}
}
