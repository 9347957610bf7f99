/*
 * Print dialog for a knowledge entry: Page_Load writes the current representative's time-zone name
 * and passes the path of PrintKnowledgeEntryControl to LoadPrintUI from PrintPage.
 */
using System;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Fenvolia.cSupport.Web.UI.Common;
using Fenvolia.cSupport.Data.Proxy;

namespace Fenvolia.cSupport.Web.UI.KBasePages.Dialogs
{
	public class Print : PrintPage
	{
        #region Controls

        /// <summary>
        /// Literal text is written as raw HTML, which is why Page_Load escapes any ampersand in the
        /// time-zone name before assigning it.
        /// </summary>
        protected Literal ltlTimeZone;

        #endregion

        #region Page Event Handlers

		/// <summary> 
		/// Page Load Event Handler
		/// </summary>
		/// <param name="sender">Object firing the event.</param>
		/// <param name="e">Event arguments.</param>
		private void Page_Load(object sender, System.EventArgs e)
		{
            // output current time zone label
            ltlTimeZone.Text = CurrentRepProxyService.TimeZone.Name.Replace("&", "&amp;");

			// The path is relative to this dialog's folder.
			LoadPrintUI("../UserControls/PrintKnowledgeEntryControl.ascx");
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
