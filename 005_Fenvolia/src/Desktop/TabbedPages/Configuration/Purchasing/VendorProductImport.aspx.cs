/*
 * Licensed page that hosts the vendor product import user control; its load handler does nothing.
 */
using System;

namespace Fenvolia.Desktop.TabbedPages.Configuration.Purchasing
{
	public class VendorProductImport : Fenvolia.cSupport.Web.UI.LicensedPageBase
	{
		protected Desktop.UserControls.Configuration.Purchasing.VendorProductImport VendorProductImportPage;

		protected void Page_Load(object sender, EventArgs e)
		{

		}
	}
}
