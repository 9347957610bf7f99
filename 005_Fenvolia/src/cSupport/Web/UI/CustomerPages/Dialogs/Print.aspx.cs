/*
 * Shows the print dialog for a customer: on load, the inherited LoadPrintUI is handed the customer
 * print user control, whose path is relative to this dialog's folder.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Data;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Web.UI.Common;

namespace Fenvolia.cSupport.Web.UI.CustomerPages.Dialogs
{
	/// <summary>
	/// Summary description for _Print.
	/// </summary>
	public class Print : Web.UI.Common.PrintPage
	{
		private void Page_Load(object sender, System.EventArgs e)
        {
			LoadPrintUI("../UserControls/PrintCustomerControl.ascx");
        }

		#region Web Form Designer generated code
		/// <summary>
		/// InitializeComponent wires Page_Load to the Load event before the base OnInit runs.
		/// </summary>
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
