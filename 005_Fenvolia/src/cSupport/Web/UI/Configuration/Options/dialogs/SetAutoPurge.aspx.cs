using System;
using System.Configuration;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Web.UI;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;


namespace Fenvolia.cSupport.Web.UI.Configuration.Options.dialogs
{
    public class SetAutoPurge : LicensedPageBase
    {
        protected System.Web.UI.WebControls.TextBox txtAutoPurge;

        #region Page Load
        private void Page_Load(object sender, EventArgs e)
        {
            // Postbacks save the value; the first request only shows the current one.
            if (IsPostBack)
            {
                // Blank or whitespace input is rejected with an alert and nothing is saved.
                // Non-blank text must parse as an integer, or Int32.Parse throws before anything
                // is stored.
                if (this.txtAutoPurge.Text.Trim().Length > 0)
                {
                    // The using block disposes the proxy once the save and the client-side
                    // callback are registered.
                    using (ConfigProxyService proxy = new ConfigProxyService())
                    {
                        // Update the Database Setting...
                        proxy.SaveInventoryScanLogDaysToAutoPurge(Int32.Parse(this.txtAutoPurge.Text.Trim()));

                        // Update the (web app application/session level) singleton config file that contains these settings
                        string strConfigFilePath = this.Context.Request.ApplicationPath;
                        this.Context.Server.MapPath(strConfigFilePath);
                        // SysConfig is refreshed after the database save, so the cached settings
                        // shown on the next first load carry the new value.
                        SysConfig.Refresh();

                        // Call Client Side Finish JS Function...
                        this.Page.ClientScript.RegisterStartupScript(this.GetType(), "savedJS", "<script language='javascript'>finishSave('" + this.txtAutoPurge.Text.Trim() + "');</script>");
                    }
                }
                else
                {
                    this.Page.ClientScript.RegisterStartupScript(this.GetType(), "VlaidationMessageJS", "<script language='javascript'>alert('Enter the number of days until auto purge.');</script>");
                    return;
                }
            }
            else
            {
                // Shows the value as held in the cached settings.
                this.txtAutoPurge.Text = SysConfig.Asset.InventoryScanLogDaysToAutoPurge.ToString();
            }
        }
        #endregion

        #region Web Form Designer generated code
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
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
        #endregion
    }
}
