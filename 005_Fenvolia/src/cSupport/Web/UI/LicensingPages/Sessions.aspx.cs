/*
 * Code-behind for the licensing sessions page. Its only logic wires Page_Load, which does nothing,
 * to the Load event during OnInit, before PageBase's own initialization runs.
 */
using System;

using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Fenvolia.cSupport.Web.Licensing;
using Fenvolia.cSupport.Data.Proxy.Config;

namespace Fenvolia.cSupport.Web.UI.LicensingPages
{
	/// <summary>
	/// CodeBehind class for a web page that shows the current session
	/// count and list of current sessions.
	/// </summary>
	public class Sessions : PageBase
	{
		private void Page_Load(object sender, System.EventArgs e)
		{
		}

		#region Web Form Designer generated code
		
		protected override void OnInit(EventArgs e)
		{
			// The handlers are attached before base.OnInit runs.
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{this.Load += new System.EventHandler(this.Page_Load);}
		
		#endregion

	}
}
