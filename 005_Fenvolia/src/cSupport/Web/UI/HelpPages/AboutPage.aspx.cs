using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Data.Proxy.Config;

using Fenvolia.cSupport.Web;
using Fenvolia.cSupport.Web.UI;
using Fenvolia.cSupport.Web.Licensing;
using Fenvolia.cSupport.Web.UI.WebControls;


namespace Fenvolia.cSupport.Web.UI.HelpPages
{
	public class AboutPage : LicensedPageBase
	{
        protected System.Web.UI.WebControls.Literal ltlVersion;

		private void Page_Load(object sender, System.EventArgs e)
		{
            // A SupportDesk licence takes precedence. Otherwise an asset-only licence shows Asset
            // Management, and anything else shows Incident Management. The version is that of the
            // assembly containing this page.
            this.ltlVersion.Text = String.Format("Version {0}<br/>{1}", System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString(), SysConfig.License.LicenseType == LicenseProvider.LicenseTypes.Full ? "Service Desk Edition" : SysConfig.License.IsAssetManagementOnly ? "Asset Management Edition" : "Incident Management Edition");
		}

		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			// InitializeComponent runs first so that Page_Load is attached before the base
			// initialisation continues.
			base.OnInit(e);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.Load += new System.EventHandler(this.Page_Load);
		}
    }
}
