/*
 * Fills a read-only print view of one stored correspondence entry. On load, Load_Existing takes
 * the entry id from SourceEntryIdentifier and loads the correspondence. It writes the sender, sent
 * date and time, priority label, subject and body into the literals, and GetRecipients then loads
 * the entry's recipients and builds the To, Cc and Bcc lists. Both methods share textID, so
 * GetRecipients must run only after Load_Existing has set it. With no id nothing is loaded, and a
 * startup script closes the window instead.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Net.Mail;
using Fenvolia.cSupport.Data;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Web.UI.Common.UserControls;


namespace Fenvolia.cSupport.Web.UI.CorrespondencePages.UserControls
{
	/// <summary>
	///		Summary description for Print.
	/// </summary>
	public class Print : PrintControl
	{
		protected System.Web.UI.WebControls.Label lblFrom;
		protected System.Web.UI.WebControls.Literal txtFrom;
		protected System.Web.UI.WebControls.Label lblDate;
		protected System.Web.UI.WebControls.Literal txtDate;
		protected System.Web.UI.WebControls.Label lblTo;
		protected System.Web.UI.WebControls.Literal txtTo;
		protected System.Web.UI.WebControls.Label lblTime;
		protected System.Web.UI.WebControls.Literal txtTime;
		protected System.Web.UI.WebControls.Label lblCC;
		protected System.Web.UI.WebControls.Literal txtCC;
		protected System.Web.UI.WebControls.Label lblPriority;
		protected System.Web.UI.WebControls.Label lblBCC;
		protected System.Web.UI.WebControls.Literal txtBCC;
		protected System.Web.UI.WebControls.Label lblSubject;
		protected System.Web.UI.WebControls.Literal txtPriority;
		protected System.Web.UI.WebControls.Literal txtSubject;
        protected System.Web.UI.WebControls.Literal txtMailBody;
		private string textID;

		private void Page_Load(object sender, System.EventArgs e)
		{
			Load_Existing();
		}

		protected void Load_Existing()
		{
			// textID keeps the id for GetRecipients and must hold an integer, since int.Parse
			// throws on anything else.
			textID = SourceEntryIdentifier;
			if(textID != String.Empty)
			{
				//This is for viewing/forwarding an existing email.
				Entities.Correspondence correspondence = CorrespondenceService.Get(int.Parse(textID), new CorrespondenceLoadSpan(true));
				string emailDisplay = correspondence.From;
				txtFrom.Text = Server.HtmlEncode(emailDisplay.Insert(emailDisplay.IndexOf("<")+1,Char.ConvertFromUtf32(160)).Insert(emailDisplay.IndexOf(">")+1,Char.ConvertFromUtf32(160)));

				DateTime sentDate = correspondence.Sent;
				txtDate.Text = DateFormatter.FormatDate(sentDate,Fenvolia.Web.DateFormat.ShortDate);
				txtTime.Text = DateFormatter.FormatDate(sentDate,Fenvolia.Web.DateFormat.ShortTime);

				txtPriority.Text   = EmailService.GetPriorityLabel(correspondence.Priority);

				GetRecipients();

				txtSubject.Text = Server.HtmlEncode(correspondence.Subject);
				// The body is HTML (a plain-text mail is kept with <br> for its line breaks): its text is
				// shown with its line breaks, and none of the sender's markup, a script included, reaches
				// the page.
                txtMailBody.Text = Fenvolia.Web.HtmlUtility.HtmlToTextByLine(correspondence.Body, Server);

			}
			else
			{
				//This is used when viewing a new email.
				this.Page.ClientScript.RegisterStartupScript(this.GetType(), "CloseWindow",
					"window.close();");
			}
	
		}

		private void GetRecipients() 	
		{
			CorrespondenceRecipientCollection recipients = new CorrespondenceRecipientCollection();
			CorrespondenceRecipientLoadSpan loadSpan = new CorrespondenceRecipientLoadSpan(true);
			recipients = CorrespondenceRecipientCollectionService.Get(new Entities.Correspondence(int.Parse(textID)),loadSpan);
			foreach(CorrespondenceRecipient recipient in recipients)
			{
				// The type is compared as a byte with the EmailRecipientType values, and
				// recipients of any other type are left out.
				switch((byte)recipient.Type)
				{
					case EmailRecipientType.To:
						// Each address is HTML-encoded and followed by ", ", which the trimming
						// below removes from the last one.
						txtTo.Text += Server.HtmlEncode(recipient.Recipient) + ", ";
						break;
					case EmailRecipientType.Cc:
						txtCC.Text += Server.HtmlEncode(recipient.Recipient) + ", ";
						break;
					case EmailRecipientType.Bcc:
						txtBCC.Text += Server.HtmlEncode(recipient.Recipient) + ", ";
						break;
				}
			}
			if(txtTo.Text.Length > 0)
			{
				txtTo.Text = txtTo.Text.Substring(0,txtTo.Text.Length-2);
			}
			if(txtCC.Text.Length > 0)
			{
				txtCC.Text = txtCC.Text.Substring(0,txtCC.Text.Length-2);
			}
			if(txtBCC.Text.Length > 0)
			{
				txtBCC.Text = txtBCC.Text.Substring(0,txtBCC.Text.Length-2);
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
		}
		#endregion
	}
}
