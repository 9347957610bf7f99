/*
 * Print dialog for assets: it shows the user's time zone name and loads the asset print control
 * into the base print page.
 */
using System;
using System.Web;
using Fenvolia.cSupport.Web.UI.Common;
using Fenvolia.cSupport.Data.Proxy;

namespace Fenvolia.cSupport.Web.UI.AssetPages.Dialogs
{
    public class Print : PrintPage
    {
        protected System.Web.UI.WebControls.Literal ltlTimeZone;

        private void Page_Load(object sender, System.EventArgs e)
        {
            // The Literal writes its text unencoded, so the ampersand is escaped here by hand.
            ltlTimeZone.Text = CurrentRepProxyService.TimeZone.Name.Replace("&", "&amp;");
            LoadPrintUI("../UserControls/PrintAssetControl.ascx");
        }

        #region Web Form Designer generated code
        override protected void OnInit(System.EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion
    }
}
