/*
 * Shows the print dialog for a correspondence entry. On load it writes the current rep's time zone
 * name into ltlTimeZone, then has the inherited LoadPrintUI load the correspondence print user
 * control from the sibling UserControls folder.
 */
using System;
using System.Web.UI;
using System.Net.Mail;
using System.Web.UI.WebControls;
using Fenvolia.cSupport.Data;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Web.UI.Common;

namespace Fenvolia.cSupport.Web.UI.CorrespondencePages.Dialogs
{
	/// <summary>
	/// Summary description for Print.
	/// </summary>
	public class Print : Web.UI.Common.PrintPage
    {
        protected System.Web.UI.WebControls.Literal ltlTimeZone;

        private void Page_Load(object sender, System.EventArgs e)
        {
            // Only ampersands are turned into entities, so a zone name such as "A & B" is shown as
            // "A &amp; B".
            ltlTimeZone.Text = CurrentRepProxyService.TimeZone.Name.Replace("&", "&amp;");
            LoadPrintUI("../UserControls/PrintCorrespondenceControl.ascx");
        }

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
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
            this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

	}
}
