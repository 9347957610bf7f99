/*
 * Shows every rep with their roles, one row per role entry, in a data grid. The rep service is
 * disposed in the finally block. If loading fails, the exception propagates and the grid is never
 * bound.
 */
using System;
using System.Data;
using Fenvolia.cSupport.Data.Proxy;

namespace Fenvolia.Desktop.TabbedPages.Configuration.SupportRepresentatives
{
	public class RepPermissionsFlat : Fenvolia.cSupport.Web.UI.LicensedPageBase
	{
		protected Fenvolia.Web.UI.WebControls.FenvoliaDataGrid viwConfigDocuments;

		protected void Page_Load(object sender, EventArgs e)
		{
			RepProxyService repSvc = null;
			DataSet reps = null;
			string viewMode = "";
			try
			{
				repSvc = new RepProxyService();
				reps = repSvc.GetFlatRolesDataSet();
				viewMode = "REPS_FLAT_WITH_ROLES";
			}
			finally
			{
				if (repSvc != null) repSvc.Dispose();
			}

			// The view key "REPS_FLAT_WITH_ROLES" selects how the grid lays out this data set.
			viwConfigDocuments.ViewKey = viewMode;
			viwConfigDocuments.DataSource = reps;
			viwConfigDocuments.DataBind();
		}
	}
}
