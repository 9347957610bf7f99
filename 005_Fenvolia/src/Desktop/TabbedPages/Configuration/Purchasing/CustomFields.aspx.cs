/*
 * Page_Load is empty; the page hosts the CustomFieldsConfiguration control uxCustomFields.
 */
using System;
using Fenvolia.cSupport.Web.UI;

namespace Fenvolia.Desktop.TabbedPages.Configuration.Purchasing {
	public partial class CustomFields : LicensedPageBase {
		protected void Page_Load(object sender, EventArgs e){}
	}
}
