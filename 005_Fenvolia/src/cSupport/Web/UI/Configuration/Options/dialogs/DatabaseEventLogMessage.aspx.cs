/*
 * Shows one database event-log entry as text in a dialog and can email it. On first load the entry
 * index comes from the query string. The entry's date, type, source, event ID and text are loaded
 * and formatted into the message box, or the user is redirected to an error page when no stored
 * entry matches. The send button mails the box's current text, using the recipient, sender and
 * subject held in hidden fields.
 */
using System;
using Fenvolia.Web.UI.WebControls;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Entities;
using System.Text;
using Fenvolia.cSupport.DomainObjects;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Web.UI.Configuration.Options.dialogs
{
	/// <summary>
	/// Description summary for DatabaseEventLogMessage.
	/// </summary>
	public class DatabaseEventLogMessage : LicensedPageBase
	{

		protected System.Web.UI.WebControls.TextBox txtMessageBox;
		protected System.Web.UI.HtmlControls.HtmlInputHidden txtEmailTo;
		protected System.Web.UI.HtmlControls.HtmlInputHidden txtEmailFrom;
		protected System.Web.UI.HtmlControls.HtmlInputHidden txtEmailSubject;
		protected System.Web.UI.HtmlControls.HtmlInputButton btnSendEmail;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!this.IsPostBack)
			{
				// Zero doubles as "no index": a missing or non-numeric index parameter leaves it
				// 0, as does index=0 itself, and every one of these cases ends in the exception
				// below.
				int index = 0;
				if (this.Request.QueryString["index"] != null)
				{
					try
					{
						index = Int32.Parse(this.Request.QueryString["index"]);
					}
					catch{}
				}

				if (index != 0)
				{
					// The span starts with nothing loaded and turns on exactly the five properties
					// that LoadLogMessage prints.
					EventLogEntryLoadSpan lSpan = new EventLogEntryLoadSpan(false);

					lSpan.Date.Load = true;
					lSpan.Type.Load = true;
					lSpan.Source.Load = true;
					lSpan.EventID.Load = true;
					lSpan.Entry.Load = true;

					EventLogEntry entry = EventLogEntryService.Get(index, lSpan);

					LoadLogMessage(entry);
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

		#region Private Methods

		private void LoadLogMessage(EventLogEntry entry)
		{

			StringBuilder sb = new StringBuilder();
			// IsNew is taken as the sign that no stored entry matched the index.
			if (!entry.IsNew)
			{

				sb.Append("Time: ");
				sb.Append(entry.Date.ToString());
				sb.Append(Environment.NewLine);
				sb.Append("Type: ");
				sb.Append(entry.Type);
				sb.Append(Environment.NewLine);
				sb.Append("Source: ");
				sb.Append(entry.Source);
				sb.Append(Environment.NewLine);
				sb.Append("Event ID: ");
				sb.Append(entry.EventID.ToString());
				sb.Append(Environment.NewLine);
				sb.Append("Message: ");
				sb.Append(Environment.NewLine);
				sb.Append(entry.Entry);

				this.txtMessageBox.Text = sb.ToString();
			}
			else
			{
				// Passing true ends the response at the redirect, so no later page processing runs
				// for this request.
				Response.Redirect("~/ErrorPages/CustomError.aspx?Title=" + System.Web.HttpUtility.HtmlEncode("Could not retrieve entry") + "&Message=" + System.Web.HttpUtility.HtmlEncode("The entry no longer exists in the event log."), true);
			}
		}
		#endregion

		private void btnSendEmail_ServerClick(object sender, System.EventArgs e)
		{
			// The box text is built with Environment.NewLine, so replacing it with <br> keeps its
			// line layout in the mail body; it is read from the posted box, so any edits made in
			// the dialog are sent.
			EmailService.Send(new Email ()
			{
				To = txtEmailTo.Value,
				From = txtEmailFrom.Value,
				Subject = txtEmailSubject.Value,
				Priority = Fenvolia.cSupport.Entities.EmailPriority.High,
				Body = this.txtMessageBox.Text.Replace(Environment.NewLine, "<br>" )
			});

			string alertScript = "<script type=\"text/javascript\" language=JavaScript>alert('The Entry has been sent.');</script>";
			// Registered only after Send returns, so the alert appears on the reloaded page only
			// when no exception was thrown.
			this.Page.ClientScript.RegisterStartupScript(GetType(), "EmailDiagnosisjs", alertScript);

		}
	}
}
