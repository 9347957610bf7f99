/*
 * Adds no logic of its own; Page_Load is empty, and the page hosts the CostCenterPage user
 * control.
 */
using System;
using Fenvolia.cSupport.Web.UI;

namespace Fenvolia.Desktop.TabbedPages.Configuration.Purchasing {
	public partial class CostCenter : LicensedPageBase {
		protected void Page_Load(object sender, EventArgs e) { }
	}
}
