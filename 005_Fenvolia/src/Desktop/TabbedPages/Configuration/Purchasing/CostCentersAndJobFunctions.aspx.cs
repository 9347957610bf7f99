/*
 * Page_Load is empty; the page holds a Telerik tab strip and multipage with cost-center and
 * job-function viewer page views.
 */
using System;
using System.Web;
using Fenvolia.cSupport.Web.UI;

namespace Fenvolia.Desktop.TabbedPages.Configuration.Purchasing {
	public partial class CostCentersAndJobFunctions : LicensedPageBase {
		protected void Page_Load(object sender, EventArgs e) { }
	}
}
