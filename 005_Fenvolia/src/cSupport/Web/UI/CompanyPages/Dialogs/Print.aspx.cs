namespace Fenvolia.cSupport.Web.UI.CompanyPages.Dialogs
{
    using System;
    using System.Web;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;

    using Fenvolia.cSupport.Web.UI.Common;

    /// <summary>
    /// Summary description for Print.
    /// </summary>
    public class Print : PrintPage
    {
        private void Page_Load(object sender, System.EventArgs e)
        {
        	// All print handling comes from PrintPage. This page only names the company print
        	// control, relative to its own folder.
        	LoadPrintUI("../UserControls/PrintCompanyControl.ascx");
        }
		
        #region Web Form Designer generated code
        protected override void OnInit(EventArgs e)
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
