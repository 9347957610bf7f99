/*
 * Shows a license error chosen by the ErrorType query value. Most known codes only set the message
 * text. The exceeded end-user-desktop customers code also hides the contact-admin label and shows
 * an OK button, whose click redirects to the RedirectPath query value when one is present.
 */
namespace Fenvolia.cSupport.Web.UI.ErrorPages
{
	using System;
	using System.Web;

	public class LicenseError : PageBase
	{
		protected System.Web.UI.WebControls.Label		lblError;
		protected System.Web.UI.WebControls.Button okButton;
		protected System.Web.UI.WebControls.Label lblContactAdmin;
		protected Fenvolia.cSupport.Web.UI.WebControls.Section errorSection;


		private void Page_Load(object sender, System.EventArgs e)
		{            
			string errormessage = Request.QueryString["ErrorType"];
            // A switch on a null string matches no case, so a missing or unknown ErrorType leaves
            // the label unchanged.
            switch (errormessage)
            {
                case "SESSIONS":
                    lblError.Text = "You have exceeded the number of concurrent users allowed.";
                    break;
                case "TRIAL_EXPIRED":
                    lblError.Text = "Your license has expired.";
                    break;
                case "EUD_USAGE_NOT_PERMITTED":
                    lblError.Text = "Your license does not allow the end user desktop to be enabled.";
                    break;
                case "EXCEEDED_NUMBER_OF_EUD_APPROVED_CUSTOMERS":
                    lblError.Text = "You have exceeded the number of customers allowed to access the end user desktop. Click OK to continue.";
                    // This is the only case that lets the user continue: it hides the admin hint
                    // and shows the OK button.
                    this.lblContactAdmin.Visible = false;
                    this.okButton.Visible = true;
                    break;
                case "NEW_LICENSE_NEEDED":
                    lblError.Text = "The license file currently in use for this system is not valid for this verison of the application.";
                    break;
            };		
		}

		#region Web Form Designer generated code
		
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			// Handlers for OK and Load are attached by InitializeComponent before the base
			// initialization.
			base.OnInit(e);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{	
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void okButton_Click(object sender, System.EventArgs e)
		{
			string redirectTo = Request.QueryString["RedirectPath"];
			// Without a RedirectPath the click does nothing and the page stays as it is.
			if(!string.IsNullOrEmpty(redirectTo))
			{
				Response.Redirect(redirectTo);
			}
		}
	}
}
