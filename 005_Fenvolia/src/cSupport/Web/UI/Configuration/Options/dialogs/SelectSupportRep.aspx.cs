#region using ...

using System;
using System.Data;
using System.Web;
using System.Web.Services;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Fenvolia.Web.UI.WebControls;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Entities;

#endregion

namespace Fenvolia.cSupport.Web.UI.Configuration.Options.Dialogs
{
	/// <summary>
	/// Summary description for SelectSupportRep.
	/// </summary>
    public class SelectSupportRep : LicensedPageBase
	{
        protected Fenvolia.Web.UI.WebControls.FenvoliaDataGrid viwSupportReps;

		#region Page Load ...

		/// <summary>
		/// Reps are fetched and bound on every request, postbacks included, so the grid always
		/// reflects the current data.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
            // Get the Reps...
            RepProxyService proxy = new RepProxyService();

            // The finally disposes the proxy even when the fetch or the bind throws.
            try
            {
                // Bind the reps...
                DataSet ds = proxy.GetAllRepsWithGroupNames();
                this.viwSupportReps.DataSource = ds;
                this.viwSupportReps.DataBind();
            }
            finally
            {
                // And dispose of the service...
                proxy.Dispose();
            }
		}

		#endregion

		#region Web Form Designer generated code
		/// <summary>
		/// OnInit
		/// </summary>
		/// <param name="e"></param>
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
        
        /// <summary>
        /// InitializeComponent
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
        }
		#endregion
	}
}
