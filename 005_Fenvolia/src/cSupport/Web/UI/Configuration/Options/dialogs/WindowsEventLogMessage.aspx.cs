/*
 * Shows one entry of the cSupport Windows event log in a text box and lets the user email that
 * text. On first load, Page_Load reads the index query value and LoadLogMessage finds the entry
 * whose Index matches. It formats the entry's time, type, source, id and message, and redirects to
 * an error page if no entry matches. The send button builds a high-priority email from the hidden
 * fields and the text box, sends it and registers an alert.
 */
using System;

namespace Fenvolia.cSupport.Web.UI.Configuration.Options.dialogs
{
	public class WindowsEventLogMessage : LicensedPageBase
	{
		#region Controls

		protected System.Web.UI.WebControls.TextBox txtMessageBox;
		protected System.Web.UI.HtmlControls.HtmlInputHidden txtEmailTo;
		protected System.Web.UI.HtmlControls.HtmlInputHidden txtEmailFrom;
		protected System.Web.UI.HtmlControls.HtmlInputHidden txtEmailSubject;
		protected System.Web.UI.HtmlControls.HtmlInputButton btnSendEmail;

		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{

			// Only the first request loads the entry; on a postback the text box keeps its posted
			// text, which the send handler then uses.
			if (!IsPostBack)
			{
				int index = 0;
				if (Request.QueryString["index"] != null)
				{
					try
					{
						// A non-numeric value is swallowed and leaves index at 0, so it ends in
						// the same exception as a missing value; an index of 0 is never looked up.
						index = int.Parse(Request.QueryString["index"]);
					}
					catch {}
				}

				if (index != 0)
				{
					LoadLogMessage(index);
				}
				else
				{
					throw new Fenvolia.Exceptions.FenvoliaException("The index parameter was not passed in the query string.");
				}
			}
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
			this.btnSendEmail.ServerClick += new System.EventHandler(this.btnSendEmail_ServerClick);
		}
		#endregion

		private void LoadLogMessage(int index)
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			System.Diagnostics.EventLog log = null;
			System.Diagnostics.EventLogEntry entry = null;
			try
			{
				log = new System.Diagnostics.EventLog("cSupport");
				// Entries are scanned from the last position back, matching on each entry's own
				// Index rather than its position, and the loop stops at the first match.
				for (int i = (log.Entries.Count - 1); i >= 0; i--)
				{
					if (log.Entries[i].Index == index)
					{
						entry = log.Entries[i];
						break;
					}
				}

				if (entry != null)
				{
					sb.Append("Time: ");
					sb.Append(entry.TimeGenerated.ToString());
					sb.Append(Environment.NewLine);
					sb.Append("Type: ");
					sb.Append(entry.EntryType.ToString());
					sb.Append(Environment.NewLine);
					sb.Append("Source: ");
					sb.Append(entry.Source);
					sb.Append(Environment.NewLine);
					sb.Append("Event ID: ");
					sb.Append(entry.InstanceId.ToString());
					sb.Append(Environment.NewLine);
					sb.Append("Message: ");
					sb.Append(Environment.NewLine);
					sb.Append(entry.Message);

					this.txtMessageBox.Text = sb.ToString();
				}
				else
				{
					// Passing true ends the response here; the finally block still closes the log.
					Response.Redirect("~/ErrorPages/CustomError.aspx?Title=" + System.Web.HttpUtility.HtmlEncode("Could not retrieve entry") + "&Message=" + System.Web.HttpUtility.HtmlEncode("The entry no longer exists in the event log."), true);
				}
			}
			finally
			{
				if (log != null)
				{
					log.Close();
				}
			}
		}

		private void btnSendEmail_ServerClick(object sender, EventArgs e)
		{
			Fenvolia.cSupport.DomainObjects.Email email = new Fenvolia.cSupport.DomainObjects.Email();
			email.To = txtEmailTo.Value;
			email.From = txtEmailFrom.Value;
			email.Subject = txtEmailSubject.Value;
			email.Priority = Fenvolia.cSupport.Entities.EmailPriority.High;
			// The text box holds Environment.NewLine line breaks, which become <br> tags in the
			// email body.
			email.Body = txtMessageBox.Text.Replace(Environment.NewLine, "<br>");

			Fenvolia.cSupport.Services.EmailService.Send(email);

			string message = "<script language=JavaScript>alert('The Entry has been sent.');</script>";
			this.Page.ClientScript.RegisterStartupScript(this.GetType(), "EmailDiagnosisjs", message);
	
		}
	}
}
