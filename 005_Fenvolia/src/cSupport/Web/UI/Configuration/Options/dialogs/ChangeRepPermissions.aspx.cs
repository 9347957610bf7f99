/*
 * Applies one permission set to several reps at once. On OK it reads the roles chosen in the
 * Permissions user control and sets them on every rep ID in the comma-separated hidden field
 * through a single RepProxyService. It then disposes the proxy and calls the client
 * finishSelection() function.
 */
using System;
using Fenvolia.cSupport;
using mivaTix.Framework.Web;
using Fenvolia.cSupport.Data;
using Fenvolia.cSupport.Data.Proxy;

namespace Fenvolia.cSupport.Web.UI.Configuration.Options.Dialogs
{
	public class ChangeRepPermissions : LicensedPageBase
	{
		protected System.Web.UI.HtmlControls.HtmlInputButton btnPerformOK;
		protected System.Web.UI.HtmlControls.HtmlInputHidden txtSelectedRepIDs;
		protected Fenvolia.cSupport.Web.UI.Common.UserControls.Permissions permissions;



		private void Page_Load(object sender, System.EventArgs e)
		{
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
			this.btnPerformOK.ServerClick += new System.EventHandler(this.btnPerformOK_ServerClick);

		}
		#endregion

		private void btnPerformOK_ServerClick(object sender, System.EventArgs e)
		{
			// Read once, so every rep in the list receives the same AuthorizationRoles value.
			AuthorizationRoles newRoles = this.permissions.Roles;
			RepProxyService proxy = new RepProxyService();
			
			// Each comma-separated entry must be an integer; an empty field gives one empty entry,
			// which int.Parse rejects with an exception.
			string[] reps = this.txtSelectedRepIDs.Value.Split(new char[]{','});
			foreach(string rep in reps)
			{
				proxy.SetRepRoles(int.Parse(rep), newRoles);
			}

            proxy.Dispose();

			this.Page.ClientScript.RegisterStartupScript(GetType(), "finishSelectionJS", "<script type=\"text/javascript\" language=\"JavaScript\">finishSelection();</script>");
		}
	}
}
