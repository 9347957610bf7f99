/*
 * Shows an error message chosen by the ErrorType query value. "ReportServerEdition" gets a fixed
 * message with a link; any other value, or none, gets the default text.
 */
namespace Fenvolia.cSupport.Web.UI.ErrorPages
{
	using System;
	using System.Web;
	using System.Web.SessionState;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Security.Principal;


	public class AlertBoxError : PageBase
	{

		protected System.Web.UI.HtmlControls.HtmlForm form1;
		protected System.Web.UI.HtmlControls.HtmlGenericControl uxMessage;

		protected void Page_Load(object sender, System.EventArgs e)
		{
			string errorType = Request.QueryString["ErrorType"];
			string title = Request.QueryString["Title"];

			string defaultMessage = "Error. To customize this text, supply ErrorType QueryString paramter.";

			if(errorType != null)
			{
				switch(errorType)
				{
					case "ReportServerEdition":
						// Assigned to InnerHtml, so the anchor markup is rendered as a link rather
						// than shown as text.
						uxMessage.InnerHtml = "This functionality is not available in " + 
							"Reporting Services Express Edition. Go to <a target='blank' href=" + 
							"'http://www.microsoft.com'>www.microsoft.com</a> for more information.";
						break;

					default:
						uxMessage.InnerHtml = defaultMessage;

						break;
				}
			}
			else
			{
				uxMessage.InnerHtml = defaultMessage;
			}
		}
	}
}
