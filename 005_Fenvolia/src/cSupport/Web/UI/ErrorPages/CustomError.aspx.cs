/*
 * Error page that fills a header and a message from the query string. With no Error value it shows
 * the caller's Title and Message, HTML-encoded. With a known Error code it shows fixed text, some
 * of it containing markup. The SessionExpired case shows a Back button, which returns to the URL
 * query value only when that value is a local path.
 */
namespace Fenvolia.cSupport.Web.UI.ErrorPages
{
	using System;
	using System.ComponentModel;
	using System.Web;
	using System.Web.SessionState;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Security.Principal;
	using Fenvolia.cSupport.Entities;
    using System.Resources;

	public class CustomError : PageBase
	{

		protected System.Web.UI.WebControls.Label		lblError;
		protected System.Web.UI.WebControls.Literal uxLiteral_Header;
		protected System.Web.UI.WebControls.Panel uxPanel_BackButton;
		protected System.Web.UI.WebControls.Button uxButton_Back;

        private void Page_Load(object sender, System.EventArgs e)
        {
            string errorMsg = Request.QueryString["Error"];
			
            // Handle a custom error
            if (errorMsg == null || errorMsg == string.Empty)
            {
                string title = Request.QueryString["Title"];
                string errormessage = Request.QueryString["Message"];
				
                if (title != null && !title.Equals(string.Empty))
                {
                    // Caller text is HTML-encoded, while the fixed messages below put markup such
                    // as line breaks straight into the same controls.
                    uxLiteral_Header.Text = HttpUtility.HtmlEncode(title);
                }

                if (errormessage != null && !errormessage.Equals(string.Empty))
                {
                    lblError.Text = HttpUtility.HtmlEncode(errormessage);
                }
            }

            // Or a predefined exception
            else
            {
                // An unknown code matches no case and leaves both the header and the message
                // unchanged.
                switch (errorMsg)
                {
                    case "UnauthorizedAccess":
                        uxLiteral_Header.Text = "Unauthorized Access";
                        lblError.Text = "An error occurred.  <br /><br />Confirm user name, password, and machine permissions. <br /><br />Details are listed in the c.Support event log in the Configuration module.<br /><br />Refresh browser window (F5) before atempting scan again.";
                        break;

                    case "AddressNotFound":
                        uxLiteral_Header.Text = "Specified Address is Unreachable";
                        lblError.Text = "An error occurred.  <br /><br />Confirm that a valid address is being used, that the target system is on and connected to your network segment. <br /><br />Confirm that the target system has WMI installed and configured correctly. <br /><br />Details are listed in the c.Support event log in the Configuration module.<br /><br />Refresh browser window (F5) before atempting scan again.";
                        break;

                    case "EntryNotFound":
                        uxLiteral_Header.Text = "Entry not found";
                        lblError.Text = "An error occurred. <br /><br />The requested entry was not found.";
                        break;

                    case "DuplicateEntry":
                        // DuplicateEntry clears the header, takes its message from Message the
                        // same way the custom path does, and sets the page title to Refresh.
                        uxLiteral_Header.Text = string.Empty;
						
                        string errormessage = Request.QueryString["Message"];
                        if (errormessage != null && !errormessage.Equals(string.Empty))
                        {
                            lblError.Text = HttpUtility.HtmlEncode(errormessage);
                        }
                        this.Page.Title = "Refresh";
                        break;

                    case "SessionExpired":
                        uxLiteral_Header.Text = "Session Expired";
                        lblError.Text = "Your session has expired. Any changes could not be saved. Click Back to return.";
                        // Only this case shows the Back button panel.
                        this.uxPanel_BackButton.Visible = true;
                        break;

                    case "UnauthorizedCategoryAccess":
                        uxLiteral_Header.Text = "Restricted Access";
                        lblError.Text = "This item cannot be displayed due to group access restrictions.";
                        break;

                    case "Disabled":
                        // Title is encoded once and used in both strings, so Title=Asset gives
                        // "Asset Management is Disabled". A missing Title leaves the module name
                        // blank.
                        string module = HttpUtility.HtmlEncode(Request.QueryString["Title"]);
                        uxLiteral_Header.Text = string.Format("{0} Management is Disabled", module);
                        lblError.Text = string.Format("{0} Management needs to be enabled to access this feature.", module);
                        break;
                }
            }
        }

        protected void uxButton_Back_Click(object sender, System.EventArgs e)
        {
            // The URL query value is decoded once more before it is checked.
            string url = HttpUtility.UrlDecode(Request.QueryString["URL"]);
            // back only to a page of this site (the callers pass Request.Url.PathAndQuery), never to another host
            if (url != null && url.StartsWith("/") && !url.StartsWith("//") && !url.StartsWith("/\\"))
            {
                // When the check fails, nothing happens and the page stays as it is.
                Response.Redirect(url);
            }
        }

        #region Web Form Designer generated code
		
        /// <summary>
        /// Attaches Page_Load and the Back button's click handler before the base initialization
        /// runs.
        /// </summary>
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
			this.uxButton_Back.Click += new EventHandler(this.uxButton_Back_Click);
        }
        #endregion


	}
}
