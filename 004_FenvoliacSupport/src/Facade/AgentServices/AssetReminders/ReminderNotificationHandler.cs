/*
 * Sends warranty and maintenance expiry reminders for assets by email. SendReminders reads the
 * asset types that track either kind of expiry. For each tracked kind it fetches the matching
 * assets and hands them to SendReminderForEvent. That method uses the type's settings to decide
 * whether the owner, the other addresses, or both get mail: each owner gets one mail per asset,
 * while the other addresses get one combined list per type and event. Bodies come from built-in
 * templates unless the type has a custom notification for that event and recipient kind, in which
 * case tags are filled in and attachments may be added. Mails with no recipient and failed sends
 * raise the Error event rather than throwing.
 */
using System;
using System.Data;
using System.Text;
using System.Net.Mail;
using System.Net.Mime;

using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.DomainObjects;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Entities.LoadSpans;
using File = System.IO.File;
using AssetNotificationRecipient = Fenvolia.cSupport.Entities.AssetNotificationRecipient;

namespace Fenvolia.cSupport.Facade.AgentServices.AssetReminders
{
	public class ReminderNotificationHandler
	{
		/// <summary>
		/// In these templates {0} is the short expiry date computed in SendReminderForEvent.
		/// </summary>
		private const string EXPIRED_WARRANTY_MAIL_SUBJECT = "Asset Warranty Expiring on {0}";
		private const string EXPIRED_WARRANTY_MAIL_BODY = "The warranty for the following asset is set to expire on {0}.";
		private const string EXPIRED_MAINT_MAIL_SUBJECT = "Asset Maintenance Expiring on {0}";
		private const string EXPIRED_MAINT_MAIL_BODY = "The maintenance contract for the following asset is set to expire on {0}.";
		
		private const string EXPIRED_WARRANTY_NEWSLETTER_SUBJECT = "Asset Warranties Expiring on {0}";
		private const string EXPIRED_WARRANTY_NEWSLETTER_BODY = "The warranties for the following assets are set to expire on {0}:";
		private const string EXPIRED_MAINT_NEWSLETTER_SUBJECT = "Asset Maintenance Expiring on {0}";
		private const string EXPIRED_MAINT_NEWSLETTER_BODY = "The maintenance contracts for the following assets are set to expire on {0}:";

		/// <summary>
		/// {0} is the technician client base URL and {1} the asset ID; the path is appended
		/// directly, so the base URL has to end with a separator.
		/// </summary>
		private const string MSG_TEXT_ASSET_LINK = "Click the following link to view this asset: <a href=\"{0}Asset/Asset.aspx?ID={1}\">{0}Asset/Asset.aspx?ID={1}</a>";
		/// <summary>
		/// {0} is the asset name and {1} the asset type name.
		/// </summary>
		private const string MSG_TEXT_ASSET_DETALS = "<b>Asset Details</b><br>Name: {0}<br>Type: {1}";
        
		#region Events
		/// <summary>
		/// Occurs when the email notification system errors out.
		/// </summary>
		public event AssetNotificationErrorHandler Error;

		/// <summary>
		/// Raises the <see cref="Error"/> event.
		/// </summary>
		protected virtual void OnError(AssetNotificationErrorEventArgs e)
		{
			// With no handler attached, reported errors are simply dropped.
			if(Error != null)
				Error(this, e);
		}
		#endregion
		
		public ReminderNotificationHandler()
		{
		}


		/// <summary>
		/// This method does all the mojo for sending the email notifications.
		/// </summary>
		public void SendReminders()
		{
			// The type proxy is disposed right after its single query, while the asset proxy is
			// kept for the whole loop over types.
			AssetTypeProxyService proxy = new AssetTypeProxyService();
			DataSet dsAssetTypes = null;
			AssetProxyService assetProxy = new AssetProxyService();
			DataSet dsExpAssets = null;
		
			
            int intAssetTypeID = 0;

			try
			{
				dsAssetTypes = proxy.GetAllAssetTypes(true,false);  //only get the asset types that track maintenance or warranty
			}
			finally
			{
				if (proxy != null)
					proxy.Dispose();
			}
						
			// If the type query throws, the finally block disposes the proxy and the exception
			// propagates. An empty type table means nothing is sent.
			if(dsAssetTypes.Tables["ASSET_TYPES"].Rows.Count > 0)
			{
				try
				{
				
					foreach(DataRow drAssetType in dsAssetTypes.Tables["ASSET_TYPES"].Rows)
					{                        
                        // A type that tracks both kinds is processed twice, maintenance first and
                        // then warranty, each time with its own list of expiring assets.
                        if ((bool)drAssetType["TRACK_MAINT"])
                        {
                            //iterate through all the assets and find out which ones have an expired maintenance contract
                            intAssetTypeID = int.Parse(drAssetType["ID"].ToString());
                            dsExpAssets = assetProxy.GetAssetsForMaintExpirationNotifs(intAssetTypeID);

                            // Only the first table of the returned dataset is used.
                            SendReminderForEvent(AssetNotificationEvent.MaintenanceExpired, drAssetType, dsExpAssets.Tables[0]);
                        }


                        if ((bool)drAssetType["TRACK_WARRANTY"])
                        {
                            //iterate through all the assets and find out which ones have an expired warranty
                            intAssetTypeID = int.Parse(drAssetType["ID"].ToString());
                            dsExpAssets = assetProxy.GetAssetsForWarrExpirationNotifs(intAssetTypeID);
                            
                            SendReminderForEvent(AssetNotificationEvent.WarrantyExpired, drAssetType, dsExpAssets.Tables[0]);
                        }

					}

				}
				finally
				{
					if (proxy != null)
						assetProxy.Dispose();

				}
			}
		}
	

		/// <summary>
		/// This function builds the messages and sends the notifications for a particular AssetNotificationEvent.
		/// </summary>
		private void SendReminderForEvent(AssetNotificationEvent evt, DataRow drAssetType, DataTable expiredAssets)
		{
			// sbEmailBodyNews is created only when other recipients are notified, and every later
			// use of it is guarded by otherIsRecipient.
			StringBuilder sbEmailBodyNews = null;
			StringBuilder sbEmailBodyDetails = null;
            // Starts at the current time; the type's threshold in days is added below. For
            // example, a threshold of 30 gives a reported expiry 30 days from now.
            DateTime dtExp = DateTime.Now;

            // Both recipient settings are read whatever the event, but only the one matching evt
            // is used. Each stored integer is treated as Owner and Other flags.
            AssetNotificationRecipient whoToNotifyWarrantyExp = (AssetNotificationRecipient)int.Parse(drAssetType["WARRANTY_WHO_TO_NOTIFY"].ToString());
			AssetNotificationRecipient whoToNotifyMaintExp = (AssetNotificationRecipient)int.Parse(drAssetType["MAINT_WHO_TO_NOTIFY"].ToString());

            // Unlike the other columns, ID is unboxed directly, so the column has to hold an int.
            int assetTypeID = (int)drAssetType["ID"];
			
			// Loads only the custom notification fields used below: subject, message, attachment
			// flag, priority and guid, plus the mapping's recipients and event.
			AssetTypeLoadSpan loadSpan = new AssetTypeLoadSpan();				
			loadSpan.CustomNotifications.AssetCustomNotification.Subject.Load = true;
			loadSpan.CustomNotifications.AssetCustomNotification.Message.Load = true;
			loadSpan.CustomNotifications.AssetCustomNotification.IncludeAttachments.Load = true;
			loadSpan.CustomNotifications.AssetCustomNotification.DeliveryPriority.Load = true;
			loadSpan.CustomNotifications.AssetCustomNotification.Guid.Load = true;
			loadSpan.CustomNotifications.Recipients.Load = true;
			loadSpan.CustomNotifications.NotificationEvent.Load = true;

			AssetType assetType = AssetTypeService.Get(assetTypeID,loadSpan);

			MailMessage newsMailMessage = new MailMessage();
			// Takes the first custom notification whose event flags include evt and whose
			// recipients include Owner; the next line does the same for Other.
			AssetTypeCustomNotificationMap ownerNotificationMapping = assetType.CustomNotifications.Find(map => (map.NotificationEvent & evt) > 0 && (map.Recipients & Fenvolia.cSupport.Entities.AssetNotificationRecipient.Owner) > 0);
			AssetTypeCustomNotificationMap otherNotificationMapping = assetType.CustomNotifications.Find(map => (map.NotificationEvent & evt) > 0 && (map.Recipients & Fenvolia.cSupport.Entities.AssetNotificationRecipient.Other) > 0);
			
			// A missing mapping is replaced by a new instance. Its IsNew state is what later
			// selects the built-in templates over custom text.
			if(ownerNotificationMapping == null) 
			{
				ownerNotificationMapping = new AssetTypeCustomNotificationMap();
			}

			if(otherNotificationMapping == null) 
			{
				otherNotificationMapping = new AssetTypeCustomNotificationMap();
			}
			
			bool ownerIsRecipient = false;
			bool otherIsRecipient = false;
			string newsEmailBodyText = "";
			string newsEmailSubjectText = "";
			string ownerEmailBodyText = "";
			string otherEmailSubjectText = "";

			// Any event other than WarrantyExpired takes the maintenance threshold and texts.
			if (evt == AssetNotificationEvent.WarrantyExpired)
			{
				ownerIsRecipient = (whoToNotifyWarrantyExp & AssetNotificationRecipient.Owner) > 0;
				otherIsRecipient = (whoToNotifyWarrantyExp & AssetNotificationRecipient.Other) > 0;
                // The threshold column is parsed as a number of days, so a non-numeric value
                // throws here.
                dtExp = dtExp.AddDays(double.Parse(drAssetType["WARRANTY_EXIPRY_THRESH"].ToString()));
				newsEmailBodyText = EXPIRED_WARRANTY_NEWSLETTER_BODY;
				newsEmailSubjectText = EXPIRED_WARRANTY_NEWSLETTER_SUBJECT;
				ownerEmailBodyText = EXPIRED_WARRANTY_MAIL_BODY;
				otherEmailSubjectText = EXPIRED_WARRANTY_MAIL_SUBJECT;
			}
			else
			{
				ownerIsRecipient = (whoToNotifyMaintExp & AssetNotificationRecipient.Owner) > 0;
				otherIsRecipient = (whoToNotifyMaintExp & AssetNotificationRecipient.Other) > 0;
                dtExp = dtExp.AddDays(double.Parse(drAssetType["MAINT_EXPIRY_THRESH"].ToString()));
				newsEmailBodyText = EXPIRED_MAINT_NEWSLETTER_BODY;
				newsEmailSubjectText = EXPIRED_MAINT_NEWSLETTER_SUBJECT;
				ownerEmailBodyText = EXPIRED_MAINT_MAIL_BODY;
				otherEmailSubjectText = EXPIRED_MAINT_NEWSLETTER_SUBJECT;
			}

			// Formatted with the current culture's short date pattern and used in the built-in
			// subjects and headings.
			string strDateExp = dtExp.ToShortDateString();
			string strEmailMessage = "";

			string expireDate = string.Empty;

			// With no expiring assets, or neither recipient kind enabled, nothing is sent and no
			// error is raised.
			if (expiredAssets.Rows.Count > 0)
			{
				if(ownerIsRecipient || otherIsRecipient)
				{
					// The newsletter body is opened before the loop so that each asset can append
					// its own line.
					if (otherIsRecipient)
					{
						sbEmailBodyNews = new StringBuilder();

						sbEmailBodyNews.Append("<html><body>");
						
						// A custom newsletter gets no built-in heading; each asset's tag-filled
						// custom message is appended in the loop instead.
						if (otherNotificationMapping.IsNew)
						{
							sbEmailBodyNews.AppendFormat(newsEmailBodyText, strDateExp);
							sbEmailBodyNews.Append("<p>");
						}


					}

					if (ownerIsRecipient)
					{
						// The owner subject is formatted once for all assets, with a fixed prefix,
						// and is used only when no custom notification applies.
						strEmailMessage = "[iSupport] " + string.Format(otherEmailSubjectText, strDateExp);
					}

					// One correspondence proxy serves all tag replacement in this call.
					CorrespondenceProxyService correspService = new CorrespondenceProxyService();
					// Lets only the first asset pull the custom notification's own attachments
					// into the shared newsletter, so they are not repeated; later assets add only
					// their own attachments.
					bool firstAssetWithAttachments = true;

					foreach(DataRow drCurAsset in expiredAssets.Rows)
					{                       
						if(ownerIsRecipient)
						{
							// A fresh body is built for every asset, since each owner mail is
							// separate.
							sbEmailBodyDetails = new StringBuilder();
							if(ownerNotificationMapping.IsNew)
							{
								sbEmailBodyDetails.Append("<html><body>");
								sbEmailBodyDetails.AppendFormat(ownerEmailBodyText, strDateExp);
								sbEmailBodyDetails.Append("<p>");
								sbEmailBodyDetails.AppendFormat(MSG_TEXT_ASSET_DETALS, drCurAsset["NAME"].ToString(), drAssetType["TYPE"].ToString());
								// expireDate is reused as a scratch variable for each optional
								// column, and empty values are left out of the body.
								expireDate = drCurAsset["MFG"].ToString();
								if(!expireDate.Equals(string.Empty))
									sbEmailBodyDetails.AppendFormat("<br>Manufacturer: {0}",expireDate);
								expireDate = drCurAsset["MODEL"].ToString();
								if(!expireDate.Equals(string.Empty))
									sbEmailBodyDetails.AppendFormat("<br>Model: {0}",expireDate);
								expireDate = drCurAsset["TAG_NUMBER"].ToString();
								if(!expireDate.Equals(string.Empty))
									sbEmailBodyDetails.AppendFormat("<br>Tag Number: {0}",expireDate);
								expireDate = drCurAsset["SERIAL_NUMBER"].ToString();
								if(!expireDate.Equals(string.Empty))
									sbEmailBodyDetails.AppendFormat("<br>Serial Number: {0}",expireDate);
								expireDate = drCurAsset["LOCATION"].ToString();
								if(!expireDate.Equals(string.Empty))
									sbEmailBodyDetails.AppendFormat("<br>Location: {0}",expireDate);
								// Date columns are checked for DBNull first, so a null date prints
								// nothing.
								expireDate = drCurAsset["DT_PURCHASE"] is DBNull ? string.Empty : drCurAsset["DT_PURCHASE"].ToString();
									if(!expireDate.Equals(string.Empty))
										sbEmailBodyDetails.AppendFormat("<br>Purchase Date: {0}",expireDate);
								expireDate = drCurAsset["DT_MAINT_END"] is DBNull ? string.Empty : drCurAsset["DT_MAINT_END"].ToString();
									if(!expireDate.Equals(string.Empty))
										sbEmailBodyDetails.AppendFormat("<br>Maintenance Expiration Date: {0}",expireDate);
								expireDate = drCurAsset["DT_WAR_END"] is DBNull ? string.Empty : drCurAsset["DT_WAR_END"].ToString();
									if(!expireDate.Equals(string.Empty))
										sbEmailBodyDetails.AppendFormat("<br>Warranty Expiration Date: {0}",expireDate);
								
								sbEmailBodyDetails.Append("</body></html>");
							}
							else
							{
								sbEmailBodyDetails.Append("<html><body>");
								// A custom message has its tags replaced against the current asset
								// and is wrapped in html and body tags.
								sbEmailBodyDetails.Append(correspService.ReplaceTagsWithValues(new Asset((int)drCurAsset["ID"]), ownerNotificationMapping.AssetCustomNotification.Message));
								sbEmailBodyDetails.Append("</body></html>");
							}

							MailMessage detailMailMessage = new MailMessage();
							detailMailMessage.From = new MailAddress(SysConfig.Global.DefaultOutboundEmailAccount.OutboundReplyToAddress);
							// OWNER_EMAIL may hold several addresses separated by semicolons, and
							// empty pieces are skipped. An empty column therefore adds no
							// recipient and leads to the error event below.
							string toAddress = drCurAsset["OWNER_EMAIL"].ToString();
							foreach(string address in toAddress.Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries))
							{
								detailMailMessage.To.Add(new MailAddress(address));
							}
							// A custom subject is tag-filled per asset; otherwise the shared
							// built-in subject is used.
							detailMailMessage.Subject = ownerNotificationMapping.IsNew ? strEmailMessage : correspService.ReplaceTagsWithValues(new Asset((int)drCurAsset["ID"]), ownerNotificationMapping.AssetCustomNotification.Subject);
							detailMailMessage.Priority = ownerNotificationMapping.IsNew ? MailPriority.Normal : GetMailPriority(ownerNotificationMapping.AssetCustomNotification.DeliveryPriority);
							detailMailMessage.IsBodyHtml = false;
							// The plain Body is the HTML with its tags stripped, while the full
							// HTML is attached as alternate views.
							detailMailMessage.Body = EmailService.StripHTML(sbEmailBodyDetails.ToString());
							// The same HTML is added twice as alternate views, first in UTF-8 and
							// then in the system default encoding.
							AlternateView htmlView = System.Net.Mail.AlternateView.CreateAlternateViewFromString(sbEmailBodyDetails.ToString(),
																				Encoding.UTF8, "text/html");
							detailMailMessage.AlternateViews.Add(htmlView);

							AlternateView plainTextView = System.Net.Mail.AlternateView.CreateAlternateViewFromString(sbEmailBodyDetails.ToString(),
																				Encoding.Default, "text/html");
							detailMailMessage.AlternateViews.Add(plainTextView);

							// Owner mails pass true, so they always carry the custom
							// notification's own attachments, plus the asset's attachments if the
							// notification asks for them.
							if (!ownerNotificationMapping.IsNew)
							{
								GetCustomNotificationAttachments(ownerNotificationMapping, drCurAsset, detailMailMessage, true);
							}

							// When no owner address was parsed, Error is raised with the asset
							// name instead of sending. A send failure is reported the same way
							// with its exception, and the loop moves on to the next asset.
							if(detailMailMessage.To.Count == 0)
								OnError(new AssetNotificationErrorEventArgs(drCurAsset["NAME"].ToString(),evt,true));
							else
							{
								try
								{
									EmailService.SendEmail(detailMailMessage);
								}
								catch(Exception ex)
								{
									OnError(new AssetNotificationErrorEventArgs(drCurAsset["NAME"].ToString(),evt,true,ex));
								}
							}
						}

						if (otherIsRecipient)
						{
							if(otherNotificationMapping.IsNew)
							{
								// Each built-in newsletter line is the asset name, a dash and a
								// link to the asset.
								sbEmailBodyNews.Append(drCurAsset["NAME"].ToString());
								sbEmailBodyNews.Append(" - ");
								sbEmailBodyNews.AppendFormat(MSG_TEXT_ASSET_LINK, SysConfig.Global.TechClientURL, drCurAsset["ID"].ToString());
								sbEmailBodyNews.Append("<br>");
							}
							else
							{
								sbEmailBodyNews.Append(correspService.ReplaceTagsWithValues(new Asset((int)drCurAsset["ID"]), otherNotificationMapping.AssetCustomNotification.Message));
								sbEmailBodyNews.Append("<br/>");

								// Attachments accumulate on newsMailMessage, which is never sent
								// itself; after the loop they are copied onto the real newsletter.
								GetCustomNotificationAttachments(otherNotificationMapping, drCurAsset, newsMailMessage, firstAssetWithAttachments);
								firstAssetWithAttachments = false;
							}
						}

					}

					if (otherIsRecipient)
					{
						// The newsletter is sent once per type and event, after every asset has
						// been added.
						MailMessage newsletterMsg = new MailMessage();
						newsletterMsg.From = new MailAddress(SysConfig.Global.DefaultOutboundEmailAccount.OutboundReplyToAddress);
						
                        if (evt == AssetNotificationEvent.WarrantyExpired)
                        {
                            // The other-recipient list comes from the asset type row and is split
                            // on semicolons, like the owner list.
                            string toAddressWarranty = drAssetType["WARRANTY_OTHER_EMAIL"].ToString();
                            foreach (string address in toAddressWarranty.Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries))
                            {
                                newsletterMsg.To.Add(new MailAddress(address));
                            }
                        }
                        else
                        {
                            string toAddressMaint = drAssetType["MAINT_OTHER_EMAIL"].ToString();
                            foreach (string address in toAddressMaint.Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries))
                            {
                                newsletterMsg.To.Add(new MailAddress(address));
                            }
                        }
						
						// A custom newsletter subject is used as stored, with no tag replacement,
						// since it is not tied to one asset.
						newsletterMsg.Subject = otherNotificationMapping.IsNew ? "[iSupport] " + string.Format(newsEmailSubjectText, strDateExp) : otherNotificationMapping.AssetCustomNotification.Subject;
						newsletterMsg.Priority = otherNotificationMapping.IsNew ? MailPriority.Normal : GetMailPriority(otherNotificationMapping.AssetCustomNotification.DeliveryPriority);
						newsletterMsg.IsBodyHtml = false;

						// Closes the HTML opened before the loop; this has to happen before the
						// body is stripped and copied into the views.
						sbEmailBodyNews.Append("</body></html>");

						newsletterMsg.Body = EmailService.StripHTML(sbEmailBodyNews.ToString());
						AlternateView htmlNewsView = System.Net.Mail.AlternateView.CreateAlternateViewFromString(sbEmailBodyNews.ToString(),
																			Encoding.UTF8, "text/html");
						newsletterMsg.AlternateViews.Add(htmlNewsView);


						AlternateView plainTextNewsView = System.Net.Mail.AlternateView.CreateAlternateViewFromString(sbEmailBodyNews.ToString(),
																								Encoding.Default, "text/html");
						newsletterMsg.AlternateViews.Add(plainTextNewsView);

						if (!otherNotificationMapping.IsNew)
						{
							// Moves the attachments gathered during the asset loop onto the
							// message that is actually sent.
							foreach(System.Net.Mail.Attachment attachment in newsMailMessage.Attachments)
							{
								newsletterMsg.Attachments.Add(attachment);
							}
						}

						// Errors here carry the asset type name and a false owner flag, so Message
						// speaks of assets of that type.
						if(newsletterMsg.To.Count == 0)
							OnError(new AssetNotificationErrorEventArgs(drAssetType["TYPE"].ToString(),evt,false));
						else
						{
							try
							{
								EmailService.SendEmail(newsletterMsg);
							}
							catch(Exception ex)
							{
								OnError(new AssetNotificationErrorEventArgs(drAssetType["TYPE"].ToString(),evt,false,ex));
							}
						}				
					}
				}
			}
		}

		/// <summary>
		/// Maps the stored delivery priority to a mail priority; any value other than Low, Normal
		/// or High becomes Normal.
		/// </summary>
		private MailPriority GetMailPriority(EmailPriority emailPriority)
		{
			switch ((int)emailPriority)
			{
				case (EmailPriority.Low):
					return (MailPriority.Low);
				case (EmailPriority.Normal):
					return (MailPriority.Normal);
				case (EmailPriority.High):
					return (MailPriority.High);
				default:
					return (MailPriority.Normal);
			}
		}

		/// <summary>
		/// Collects attachments for one asset and adds them to message. The notification's own
		/// attachments are loaded only when getNotificationAttachments is true, and the asset's
		/// attachments are added when the notification's IncludeAttachments is set. Each attachment
		/// becomes a Base64 octet-stream attachment read from memory.
		/// </summary>
		private static void GetCustomNotificationAttachments(AssetTypeCustomNotificationMap customNotificationMapping, DataRow drCurAsset, MailMessage message, bool getNotificationAttachments)
		{
			Fenvolia.cSupport.Entities.Collections.AttachmentCollection allAttachments = null;

			if (getNotificationAttachments)
			{
				allAttachments = AttachmentService.GetAll(customNotificationMapping.AssetCustomNotification, true);
			}

			// Gives the code below a collection to work on when notification attachments were
			// skipped or none came back.
			if(allAttachments == null)
				allAttachments = new Fenvolia.cSupport.Entities.Collections.AttachmentCollection();
             
			if (customNotificationMapping.AssetCustomNotification.IncludeAttachments)
			{
				Fenvolia.cSupport.Entities.Collections.AttachmentCollection assetAttachments = AttachmentService.GetAll(new Asset((int)drCurAsset["ID"]),true);
				if(assetAttachments != null)
				{
					foreach(Fenvolia.cSupport.DomainObjects.Attachment att in assetAttachments)
					{
						// Copies only the data, name, size and type into a new attachment object
						// before adding it to the combined list.
						Fenvolia.cSupport.DomainObjects.Attachment oneAtt = new Fenvolia.cSupport.DomainObjects.Attachment();
						oneAtt.Data = att.Data;
						oneAtt.Name = att.Name;
						oneAtt.Size = att.Size;
						oneAtt.Type = att.Type;
						allAttachments.Add(oneAtt);                    
					}
				}
			}

			if(allAttachments.Count > 0)
			{
				foreach(Fenvolia.cSupport.DomainObjects.Attachment att in allAttachments)
				{
					System.Net.Mail.Attachment messageAttachment = new System.Net.Mail.Attachment(new System.IO.MemoryStream(att.Data), att.Name, "application/octet-stream");
					messageAttachment.TransferEncoding = System.Net.Mime.TransferEncoding.Base64;
					messageAttachment.ContentDisposition.CreationDate = File.GetCreationTime(att.Name);
					messageAttachment.ContentDisposition.ModificationDate = File.GetLastWriteTime(att.Name);
					messageAttachment.ContentDisposition.ReadDate = File.GetLastAccessTime(att.Name); 
					message.Attachments.Add(messageAttachment);
				}
			}
		}
	}
}
