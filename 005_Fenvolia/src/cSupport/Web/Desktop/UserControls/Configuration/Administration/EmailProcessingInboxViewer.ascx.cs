/*
 * Shows the messages pending on a configured mail server as rows in a grid. The Selecting handler
 * reads the account from session, fetches messages and maps each to an InboxMessage with sender,
 * subject and date. It passes the list as the parameter of the static select method, which returns
 * it unchanged. Failures and missing configuration become a single row of error text instead of an
 * exception. Rebind lets a host refresh the grid, and Close raises CloseClicked.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Facade.AgentServices.EmailProcessing;
using Fenvolia.Net.Mime;
using EmailService = Fenvolia.cSupport.Facade.AgentServices.EmailProcessing.EmailProcessor;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Facade.AgentServices;

namespace Fenvolia.cSupport.Web.Desktop.UserControls.Configuration.Administration
{
	public partial class EmailProcessingInboxViewer : UserControl
	{
		public event EventHandler CloseClicked;


		/// <summary>
		/// Kept in session under a fixed key so it survives postbacks; the first read stores a new
		/// settings object.
		/// </summary>
		public EmailServerAccount EmailServerAccount
		{
			get
			{
				if (Session["EmailProcessorSettings"] == null)
					Session["EmailProcessorSettings"] = new EmailProcessingSettings();
				return (EmailServerAccount)Session["EmailProcessorSettings"];
			}
			set
			{
				Session["EmailProcessorSettings"] = value;
			}
		}
		protected void Page_Load(object sender, EventArgs e)
		{
			if (!IsPostBack)
			{
				uxGridView_InboxMessages.AllowPaging = false;
				uxGridView_InboxMessages.AllowSorting = false;
				// The first load replaces the account with an empty one, so the grid shows the
				// not-configured row until a populated account is assigned.
				this.EmailServerAccount = new EmailServerAccount();
			}
		}
		/// <summary>
		/// The data arrives already built by the Selecting handler.
		/// </summary>
		public static List<InboxMessage> uxObjectDataSource_InboxMessages_Select(List<InboxMessage> pendingEmails)
		{
			return pendingEmails;
		}

		public void Rebind()
		{
			uxGridView_InboxMessages.DataBind();
		}

		protected void uxObjectDataSource_InboxMessages_Selecting(object sender, ObjectDataSourceSelectingEventArgs e)
		{
			List<InboxMessage> pendingEmails = new List<InboxMessage>();

			EmailService emailService = new EmailService();
			// Server name, user name and password must all be non-empty before the server is
			// contacted.
			if (!String.IsNullOrEmpty(EmailServerAccount.ServerName) && !String.IsNullOrEmpty(EmailServerAccount.Username) && !String.IsNullOrEmpty(EmailServerAccount.Password))
			{
				try
				{
					List<Mime> pending = emailService.GetPendingEmails(this.EmailServerAccount);
					string from, subject, date;
					foreach (Mime mime in pending)
					{
						// The error text stays if the sender cannot be formatted; that exception
						// is swallowed so one bad message does not drop the whole list.
						from = "ERROR";
						try
						{
							from = mime.MainEntity.From.ToAddressListString();
						}
						catch { }
						subject = mime.MainEntity.Subject != null ? mime.MainEntity.Subject : "ERROR: Unable to parse this email message.";
						date = mime.MainEntity.Date.ToString();
						// Check for the error email address
						if (mime.MainEntity.From != null)
						{
							MailboxAddress address = (MailboxAddress)mime.MainEntity.From[0];
							if (address.EmailAddress == "error@vendor.example")
							{
								from = "ERROR";
								date = "ERROR";
							}
						}
						pendingEmails.Add(new InboxMessage(from, subject, date));
					}
				}
				catch (Exception ex)
				{
					// A fetch failure yields one row carrying the exception message, and the
					// exception is also published.
					pendingEmails.Add(new InboxMessage("ERROR", ex.Message, "ERROR"));
					Exceptions.ExceptionManager.Publish(ex);
				}
			}
			else
			{
				pendingEmails.Add(new InboxMessage("ERROR", "Email processing is not configured.", "ERROR"));
			}
			// The key must match the select method's parameter name, pendingEmails.
			e.InputParameters.Add("pendingEmails", pendingEmails);
		}

		protected void uxButton_Close_Click(object sender, EventArgs e)
		{
			
			if (CloseClicked != null)
			{
				CloseClicked(sender, e);
			}
		}

		/// <summary>
		/// Plain row type for the grid; the parameterless constructor and settable properties allow
		/// data binding.
		/// </summary>
		public class InboxMessage
		{
			private string _from;
			private string _subject;
			private string _dateRecieved;

			public InboxMessage() { }

			public InboxMessage(string from, string subject, string date)
			{
				_from = from;
				_subject = subject;
				_dateRecieved = date;
			}

			public string From
			{
				get { return _from; }
				set { _from = value; }
			}

			public string Subject
			{
				get { return _subject; }
				set { _subject = value; }
			}

			public string DateRecieved
			{
				get { return _dateRecieved; }
				set { _dateRecieved = value; }
			}
		}
	}
}
