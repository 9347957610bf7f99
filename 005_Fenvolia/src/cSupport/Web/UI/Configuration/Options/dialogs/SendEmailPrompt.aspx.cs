/*
 * Prefills an e-mail prompt: From gets the current support representative's address, and Subject
 * gets the Subject query value when one is given.
 */
#region Namespace Inclusions
using System;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
#endregion
namespace Fenvolia.cSupport.Web.UI.Configuration.Options.dialogs
{
    public class SendEmailPrompt : LicensedPageBase
    {
        protected System.Web.UI.WebControls.TextBox txtFrom;
        protected System.Web.UI.WebControls.TextBox txtSubject;

        #region Page Load
        private void Page_Load(object sender, System.EventArgs e)
        {
            // Set on every load, postbacks included, so From always shows the current
            // representative's address.
            this.txtFrom.Text = CurrentRepProxyService.SupportRepresentative.EmailAddress;            

            // Without a Subject value, the subject box keeps whatever the markup gives it.
            if (Request.QueryString["Subject"] != null)
            {
                this.txtSubject.Text = Request.QueryString["Subject"].ToString();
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
