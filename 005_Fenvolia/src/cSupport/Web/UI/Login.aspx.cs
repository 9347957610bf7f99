/*
 * Logs a support rep in by hashing the entered password and asking RepProxyService for the
 * matching rep ID. On success it clears session state, sets the forms authentication cookie and
 * redirects to the return URL. Any target containing view.aspx is rewritten to the fixed view
 * page, keeping only its Key value. An ID of zero shows an error message instead.
 */
using System;
using System.Web.Security;
using Fenvolia.cSupport.Data.Proxy;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Fenvolia.cSupport.Web.UI
{
	public class Login : Fenvolia.cSupport.Web.UI.PageBase
	{
		protected System.Web.UI.WebControls.Label	StatusMessage;
		protected System.Web.UI.WebControls.TextBox Username;
		protected System.Web.UI.WebControls.TextBox Password;
		protected System.Web.UI.WebControls.Button  btnLogin;
		protected System.Web.UI.HtmlControls.HtmlTable tblLogin;
		protected System.Web.UI.HtmlControls.HtmlTable tblExpiredLicense;

		#region Page Event Handlers

		private void Page_Load(object sender, System.EventArgs e)
		{
			// An already authenticated user on this page is shown an insufficient-access message.
			if (User.Identity.IsAuthenticated)
			{
				this.StatusMessage.Text =
					"You do not have sufficient access to view this portion of the application.";
			}
		}

		private void btnLogin_Click(object sender, System.EventArgs e)
		{
			int supportRepID = 0;
			// The username is lowercased before lookup.
			string username = Username.Text.ToLower();
			// The password is turned into an MD5 hex hash, and only that hash is passed to
			// GetRepID.
			string pwordhash = FormsAuthentication.HashPasswordForStoringInConfigFile(Password.Text, "md5");

			// Obtain SupportRepresentative via RepID lookup
			using (RepProxyService rep = new RepProxyService())
			{
				supportRepID = rep.GetRepID(username, pwordhash);
			}

			// An ID of zero means no rep matched the username and hash.
			if(supportRepID != 0)
			{
				// set forms authentication cookie
				// clear out any existing session state
				Session.Clear();
				// Session state is cleared before the new authentication cookie is written.
				Utilities.UpdateAuthenticationCookie(supportRepID, Response,
					FormsAuthentication.FormsCookieName);

				// GetRedirectUrl yields the requested return URL, or the configured default when
				// there is none.
				string returnUrl = FormsAuthentication.GetRedirectUrl(
					supportRepID.ToString(),false);

				// Ensure view.aspx included in return the url
				if (returnUrl.ToLower().Contains("view.aspx"))
				{	
					if (returnUrl.Contains("Key="))
					{
						// Example: ".../view.aspx?Key=42&x=1" gives "42&x=1" after "Key=", which
						// is cut at "&" to "42". The redirect then goes to
						// "~/View/view.aspx?Key=42". "Key=" is matched case-sensitively, while
						// "view.aspx" is not.
						string viewKey = returnUrl.Substring(returnUrl.IndexOf("Key=") + 4);
						if (viewKey.IndexOf("&") != -1)
						{
							viewKey = viewKey.Substring(0, viewKey.IndexOf("&"));
						}
						Response.Redirect("~/View/view.aspx?Key=" + viewKey, true);
					}
					else
						Response.Redirect("~/View/view.aspx", true);
				}
				else
					Response.Redirect(returnUrl, true);  // true == endResponse			
			}
			else
			{
				this.StatusMessage.Text = "Invalid username or password: Try again.";
			}
		}

		#endregion

		#region Web Form Designer generated code
		
		protected override void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent(){this.btnLogin.Click += new System.EventHandler(this.btnLogin_Click);this.Load += new System.EventHandler(this.Page_Load);}
		
		#endregion

	}
}
