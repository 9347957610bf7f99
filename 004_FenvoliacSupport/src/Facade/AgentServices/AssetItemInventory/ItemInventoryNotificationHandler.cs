/*
 * Sends low unit count notifications for inventory asset types. SendNotifications loads every
 * asset type flagged as inventory, with its threshold, recipient flags, other-address list and
 * custom notification maps, and passes them to SendNotificationForEvent for the LowUnitCount
 * event. For each type that method queries assets below the threshold whose sent flag is still
 * false. It mails each asset's owners separately and gathers all matching assets into one combined
 * message for the type's semicolon-separated other addresses. The sent flag is set and saved, and
 * an audit entry written, only for sends that finished without exception, which keeps those assets
 * out of the query on later runs; failures are reported through the Error event.
 */
using System;
using Fenvolia.cSupport.Entities;

namespace Fenvolia.cSupport.Facade.AgentServices.AssetItemInventory
{
	public class ItemInventoryNotificationHandler
	{
		/// <summary>
		/// Default subject and body for the per-asset owner message; the body takes the asset name
		/// {0}, the threshold {1} and the unit count {2}, numbers with two decimals: name Toner,
		/// threshold 5 and count 2 give 'The configured notification level for the Toner is 5.00.
		/// Warning: the Toner count is currently at 2.00.'
		/// </summary>
		const string LOW_UNIT_COUNT_MAIL_SUBJECT = "[iSupport] Low Unit Count Notification";
		const string LOW_UNIT_COUNT_MAIL_BODY = "The configured notification level for the {0} is {1:0.00}. Warning: the {0} count is currently at {2:0.00}.";

		/// <summary>
		/// Default subject and opening text for the combined message to other recipients; the text
		/// takes the type name {0} and the threshold {1}.
		/// </summary>
		const string LOW_UNIT_COUNT_NEWSLETTER_SUBJECT = "[iSupport] Low Unit Count Notification";
		const string LOW_UNIT_COUNT_NEWSLETTER_BODY = "The configured notification level for the following assets of type {0} is {1:0.00}.";

		/// <summary>
		/// {0} is placed directly before 'Asset/', so the base client URL has to end with a slash;
		/// {1} is the asset identifier, and both appear twice, as link target and as visible text.
		/// </summary>
		private const string MSG_TEXT_ASSET_LINK = "Click the following link to view this asset: <a href=\"{0}Asset/Asset.aspx?ID={1}\">{0}Asset/Asset.aspx?ID={1}</a>";

		#region  * Events             *
		public event Fenvolia.cSupport.Facade.AgentServices.AssetReminders.AssetNotificationErrorHandler Error;
		/// <summary>
		/// Raises Error only when a handler is attached; send failures reported here do not stop
		/// processing of the next asset or type.
		/// </summary>
		protected virtual void OnError(Fenvolia.cSupport.Facade.AgentServices.AssetReminders.AssetNotificationErrorEventArgs e)
		{
			if(Error != null)
			{
				Error(this, e);
			}
		}
		#endregion


		private void SendNotificationForEvent(Fenvolia.cSupport.Entities.AssetNotificationEvent evt, Fenvolia.cSupport.Entities.Collections.AssetTypeCollection types)
		{
			// The combined message uses the newsletter constants and the owner message uses the
			// mail constants; the variables below are reassigned for each type.
			string lowUnitBodyText = LOW_UNIT_COUNT_NEWSLETTER_BODY;
			string lowUnitSubjectText = LOW_UNIT_COUNT_NEWSLETTER_SUBJECT;
			string otherBodyText = LOW_UNIT_COUNT_MAIL_BODY;
			string otherSubjectText = LOW_UNIT_COUNT_MAIL_SUBJECT;
			

			bool notifyOwner = false;
			bool notifyOther = false;

			System.Text.StringBuilder ownerBody = null;
			System.Text.StringBuilder otherBody = null;

			string ownerSubject = null;

			string otherEmail = null;

			System.Net.Mail.MailMessage ownerMailMessage = null;

			// Make a query to determine which assets need to be notified.
			EntityQuery assetTypeQuery = null;
			EntityQuery.SearchFilterCriteria assertTypeSearchFilterCriteria = null;
			Fenvolia.cSupport.Entities.Collections.AssetCollection availableAssetsNeedingNotify = null;
		
			// Load spans used to send notifications.
			Fenvolia.cSupport.Entities.LoadSpans.AssetLoadSpan assetLoadSpan = new Fenvolia.cSupport.Entities.LoadSpans.AssetLoadSpan();
			// Loads what the message text needs, the sent flag, the type's custom notification
			// maps and the owners' names and addresses for every queried asset.
			assetLoadSpan.Name.Load = true;
			assetLoadSpan.UnitCount.Load = true;
			assetLoadSpan.UnitLabel.Load = true;
			assetLoadSpan.ItemCostPrice.Load = true;
			assetLoadSpan.ItemListPrice.Load = true;
			assetLoadSpan.LowUnitCountNotifSent.Load = true;
			assetLoadSpan.Type.Type.Load = true;
			assetLoadSpan.Type.CustomNotifications.AssetCustomNotification.Subject.Load = true;
			assetLoadSpan.Type.CustomNotifications.AssetCustomNotification.Message.Load = true;
			assetLoadSpan.Type.CustomNotifications.AssetCustomNotification.IncludeAttachments.Load = true;
			assetLoadSpan.Type.CustomNotifications.AssetCustomNotification.DeliveryPriority.Load = true;
			assetLoadSpan.Type.CustomNotifications.AssetCustomNotification.Guid.Load = true;
			assetLoadSpan.Type.CustomNotifications.NotificationEvent.Load = true;
			assetLoadSpan.Type.CustomNotifications.Recipients.Load = true;
			assetLoadSpan.Owners.DisplayName.Load = true;
			assetLoadSpan.Owners.EmailAddress.Load = true;

			foreach(Fenvolia.cSupport.Entities.AssetType type in types)
			{
				// Created per type and never sent itself; it only holds attachments from a custom
				// Other notification until they are added to the combined message.
				System.Net.Mail.MailMessage otherMailMessage = new System.Net.Mail.MailMessage();

				// Picks the first custom map whose event flags overlap evt and whose recipient
				// flags include Owner; the next line does the same for Other. With none found a
				// blank map is used, and the code treats its IsNew as no custom notification,
				// which selects default texts, Normal priority and no attachments.
				Fenvolia.cSupport.Entities.AssetTypeCustomNotificationMap ownerMapping = type.CustomNotifications.Find(delegate (Fenvolia.cSupport.Entities.AssetTypeCustomNotificationMap map) { return ((map.NotificationEvent & evt) > 0) && ((map.Recipients & AssetNotificationRecipient.Owner) > 0); });
				Fenvolia.cSupport.Entities.AssetTypeCustomNotificationMap otherMapping = type.CustomNotifications.Find(delegate(Fenvolia.cSupport.Entities.AssetTypeCustomNotificationMap map) { return ((map.NotificationEvent & evt) > 0) && ((map.Recipients & AssetNotificationRecipient.Other) > 0); });

				if (ownerMapping == null)
					ownerMapping = new Fenvolia.cSupport.Entities.AssetTypeCustomNotificationMap();
				if (otherMapping == null)
					otherMapping = new Fenvolia.cSupport.Entities.AssetTypeCustomNotificationMap();

				// Build query.
				assetTypeQuery = new EntityQuery();
				// Three AND filters: same type, UnitCount strictly below LowUnitThreshold, and
				// sent flag false. With threshold 5 and flag false, an asset at 3 units matches
				// and one at 5 units does not; an asset already flagged is skipped.
				assertTypeSearchFilterCriteria = new EntityQuery.SearchFilterCriteria();
				assertTypeSearchFilterCriteria.IsAndFilter = true;
				assertTypeSearchFilterCriteria.PropertyName = "Type.Identifier";
				assertTypeSearchFilterCriteria.Condition = EntityQuery.SearchFilterCondition.Is;
				assertTypeSearchFilterCriteria.Value = type.Identifier;
				assetTypeQuery.SearchFilters.Add((EntityQuery.SearchFilter)assertTypeSearchFilterCriteria);

				assertTypeSearchFilterCriteria = new EntityQuery.SearchFilterCriteria();
				assertTypeSearchFilterCriteria.IsAndFilter = true;
				assertTypeSearchFilterCriteria.PropertyName = "UnitCount";
				assertTypeSearchFilterCriteria.Condition = EntityQuery.SearchFilterCondition.IsLessThan;
				assertTypeSearchFilterCriteria.Value = type.LowUnitThreshold;
				assetTypeQuery.SearchFilters.Add((EntityQuery.SearchFilter)assertTypeSearchFilterCriteria);

				assertTypeSearchFilterCriteria = new EntityQuery.SearchFilterCriteria();
				assertTypeSearchFilterCriteria.IsAndFilter = true;
				assertTypeSearchFilterCriteria.PropertyName = "LowUnitCountNotifSent";
				assertTypeSearchFilterCriteria.Condition = EntityQuery.SearchFilterCondition.IsFalse;
				assertTypeSearchFilterCriteria.Value = null;
				assetTypeQuery.SearchFilters.Add((EntityQuery.SearchFilter)assertTypeSearchFilterCriteria);
				
				// Get notification who, if any.
				notifyOwner = (type.LowUnitWhoToNotify & AssetNotificationRecipient.Owner) > 0;
				// LowUnitWhoToNotify is a flag set holding Owner, Other, both or neither. With
				// neither, assets are still queried and looped but nothing is sent, saved or
				// audited.
				notifyOther = (type.LowUnitWhoToNotify & AssetNotificationRecipient.Other) > 0;

				// Get other email address if any.
				otherEmail = type.LowUnitOtherEmail;

				// A type with no matching asset produces no message of any kind.
				availableAssetsNeedingNotify = Fenvolia.cSupport.Services.AssetCollectionService.Get(assetTypeQuery, assetLoadSpan, true);
				if(availableAssetsNeedingNotify.Count > 0)
				{
					// Define body of the e-mail notification for all other recipients.
					if(notifyOther)
					{
						// The combined body is started once per type; with no custom Other map it
						// opens with the default text, threshold shown to two decimals.
						otherBody = new System.Text.StringBuilder("<html><body>");

						// If no custom notification defined for Low Unit Count Notification, Add the default header.
						if(otherMapping.IsNew)
						{
							otherBody.AppendFormat(lowUnitBodyText, type.Type, type.LowUnitThreshold);
							otherBody.Append("<p>");
						}
					}

					// Define subject line of email notification.
					if(notifyOwner)
					{
						// The default owner subject comes from the mail subject constant.
						ownerSubject = string.Format(otherSubjectText, DateTime.Now);

					}

					Fenvolia.cSupport.Data.Proxy.CorrespondenceProxyService ccProxy = new Fenvolia.cSupport.Data.Proxy.CorrespondenceProxyService();
					// addCustomNotificationAttachmentsToOtherMail lets the notification's own
					// attachments be fetched for the first asset only, so they appear once in the
					// combined message; lowUnitCountNotifSentForUser records whether this asset's
					// owner message went out.
					bool addCustomNotificationAttachmentsToOtherMail = true;
					bool lowUnitCountNotifSentForUser = false;
					foreach(Fenvolia.cSupport.Entities.Asset asset in availableAssetsNeedingNotify)
					{
						lowUnitCountNotifSentForUser = false;
						if(notifyOwner)
						{
							// Define body of e-mail notification.
							ownerBody = new System.Text.StringBuilder();
							// With no custom Owner map the body is the default text plus a link to
							// the asset; otherwise the stored message has its tags replaced with
							// values for a new Asset built from this identifier.
							if (ownerMapping.IsNew)
							{
								ownerBody.Append("<html><body>");

								ownerBody.AppendFormat(LOW_UNIT_COUNT_MAIL_BODY, asset.Name, type.LowUnitThreshold, asset.UnitCount);

								ownerBody.Append("<br /><br />");
								ownerBody.AppendFormat(MSG_TEXT_ASSET_LINK,
									Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Global.TechClientURL, asset.Identifier.ToString());
								ownerBody.Append("</body></html>");
							}
							else
							{
								ownerBody.Append("<html><body>");
								ownerBody.Append(ccProxy.ReplaceTagsWithValues(new Fenvolia.cSupport.Entities.Asset(asset.Identifier), ownerMapping.AssetCustomNotification.Message));
								ownerBody.Append("</body></html>");
							}

							// Create email notification.
							ownerMailMessage = new System.Net.Mail.MailMessage();
							ownerMailMessage.From = new System.Net.Mail.MailAddress(Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Global.DefaultOutboundEmailAccount.OutboundReplyToAddress);
							// Only owners with a non-empty address are added; with none, To stays
							// empty and the outcome is left to EmailService, whose exception is
							// caught below.
							foreach (Fenvolia.cSupport.Entities.Customer user in asset.Owners)
							{
								if (!string.IsNullOrEmpty(user.EmailAddress))
									ownerMailMessage.To.Add(new System.Net.Mail.MailAddress(user.EmailAddress));
							}
							// A custom owner subject gets the same per-asset tag replacement as
							// the body; a custom priority goes through GetMailPriority.
							ownerMailMessage.Subject = ownerMapping.IsNew ? ownerSubject : ccProxy.ReplaceTagsWithValues(new Fenvolia.cSupport.Entities.Asset(asset.Identifier), ownerMapping.AssetCustomNotification.Subject);
							ownerMailMessage.Priority = ownerMapping.IsNew ? System.Net.Mail.MailPriority.Normal : GetMailPriority(ownerMapping.AssetCustomNotification.DeliveryPriority);
							ownerMailMessage.IsBodyHtml = false;
							// The body is plain text from StripHTML, with the HTML kept in two
							// alternate views; the second uses the system default encoding.
							ownerMailMessage.Body = Fenvolia.cSupport.Services.EmailService.StripHTML(ownerBody.ToString());

							// Add alternative view to fix issue with some browser not showing the character '\n' and '\t'.
							System.Net.Mail.AlternateView htmlView = System.Net.Mail.AlternateView.CreateAlternateViewFromString(ownerBody.ToString(), System.Text.Encoding.UTF8, System.Net.Mime.MediaTypeNames.Text.Html);
							ownerMailMessage.AlternateViews.Add(htmlView);
							// NOTE: To fix issue with main view from AlternateView to be not suitable in MS-Exchange server (.NET 1.1 FCL bug), create a dummy AlternateView with default encoding.
							System.Net.Mail.AlternateView htmlView2 = System.Net.Mail.AlternateView.CreateAlternateViewFromString(ownerBody.ToString(), System.Text.Encoding.Default, System.Net.Mime.MediaTypeNames.Text.Html);
							ownerMailMessage.AlternateViews.Add(htmlView2);

							// A custom map brings the notification's own attachments (true) and,
							// when IncludeAttachments is set, the asset's attachments.
							if (!ownerMapping.IsNew)
								GetCustomNotificationAttachments(ownerMapping, asset, ownerMailMessage, true);

							// Send email notification.
							try
							{
								// The in-memory flag is set only after a send without exception;
								// it decides the save below and becomes the ownerSent value after
								// the combined message.
								Fenvolia.cSupport.Services.EmailService.SendEmail(ownerMailMessage);
								asset.LowUnitCountNotifSent = true;
								lowUnitCountNotifSentForUser = true;
							}
							catch(Exception ex)
							{
								OnError(new Fenvolia.cSupport.Facade.AgentServices.AssetReminders.AssetNotificationErrorEventArgs(asset.Name, evt, true, ex));
							}					
						}

						// Append Asset data to the Other email notification newsletter.
						if(notifyOther)
						{
							// Default entries add a warning line and asset link per asset; custom
							// entries append the tag-replaced message and collect attachments, the
							// notification's own ones only for the first asset.
							if(otherMapping.IsNew)
							{
								otherBody.AppendFormat("Warning: the {0} count is currently at {1:0.00}.", asset.Name, asset.UnitCount);
								otherBody.Append("<br/>");
								otherBody.AppendFormat(MSG_TEXT_ASSET_LINK, Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Global.TechClientURL, asset.Identifier.ToString());
								otherBody.Append("<br/><br/>");
							}
							else
							{
								otherBody.Append(ccProxy.ReplaceTagsWithValues(new Fenvolia.cSupport.Entities.Asset(asset.Identifier), otherMapping.AssetCustomNotification.Message));
								otherBody.Append("<br/>");
								
								GetCustomNotificationAttachments(otherMapping, asset, otherMailMessage, addCustomNotificationAttachmentsToOtherMail);
								addCustomNotificationAttachmentsToOtherMail = false;
							}
							// The flag is set after the loop, once the combined message is sent.
						}

						// Saved here only when the owner send set the flag. Assets in the combined
						// message are saved after it is sent.
						if (asset.LowUnitCountNotifSent)
							Fenvolia.cSupport.Services.AssetService.Save(asset);

						// Add Item Audit History.
						// With other recipients, the entry is written after the combined message.
						if (lowUnitCountNotifSentForUser && !notifyOther)
						{
							// Reached only when the owner send succeeded and there are no other
							// recipients, so the entry always reads '- Low Unit Count notification
							// sent to owner.': the trailing comma is trimmed before the period is
							// added.
							Fenvolia.cSupport.Entities.AssetAuditHistory auditHistory = new Fenvolia.cSupport.Entities.AssetAuditHistory();
							auditHistory.Asset = new Fenvolia.cSupport.Entities.Asset(asset.Identifier);
							auditHistory.CreatedDate = DateTime.Now;
							auditHistory.Owner = new Fenvolia.cSupport.Entities.SupportRepresentative();
							System.Text.StringBuilder loggedListOfRecipientsStringBuilder = new System.Text.StringBuilder();
							loggedListOfRecipientsStringBuilder.Append("- Low Unit Count notification sent to");
							if (lowUnitCountNotifSentForUser)
								loggedListOfRecipientsStringBuilder.Append(" owner,");
							if (notifyOther)
								loggedListOfRecipientsStringBuilder.Append(" other,");
							auditHistory.Entry = loggedListOfRecipientsStringBuilder.ToString().TrimEnd(",".ToCharArray());
							auditHistory.Entry = auditHistory.Entry + ".";
							Fenvolia.cSupport.Services.AssetAuditHistoryService.Save(auditHistory);
						}
					}

					// Email Other notification.
					if(notifyOther)
					{
						// The combined message goes to each non-empty piece of LowUnitOtherEmail
						// split on semicolons: two addresses followed by a trailing semicolon give
						// two recipients.
						System.Net.Mail.MailMessage newsletterMailMessage = new System.Net.Mail.MailMessage();
						newsletterMailMessage.From = new System.Net.Mail.MailAddress(Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Global.DefaultOutboundEmailAccount.OutboundReplyToAddress);
						foreach(string email in otherEmail.Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries))
						{	
							newsletterMailMessage.To.Add(new System.Net.Mail.MailAddress(email));
						}
						// A custom subject is used as stored, with no tag replacement, unlike the
						// per-asset owner subject; priority follows the custom map or is Normal.
						newsletterMailMessage.Subject = otherMapping.IsNew ? lowUnitSubjectText : otherMapping.AssetCustomNotification.Subject;
						newsletterMailMessage.Priority = otherMapping.IsNew ? System.Net.Mail.MailPriority.Normal : GetMailPriority(otherMapping.AssetCustomNotification.DeliveryPriority);
						newsletterMailMessage.IsBodyHtml = false;
						// The closing tags are appended only now, after every asset entry, and
						// before the plain-text body and both HTML views are built from otherBody.
						otherBody.Append("</body></html>");
						newsletterMailMessage.Body = Fenvolia.cSupport.Services.EmailService.StripHTML(otherBody.ToString());
								
						// Add alternative view to fix issue with some browser not showing the character '\n' and '\t'.
						System.Net.Mail.AlternateView htmlOtherView = System.Net.Mail.AlternateView.CreateAlternateViewFromString(otherBody.ToString(), System.Text.Encoding.UTF8, System.Net.Mime.MediaTypeNames.Text.Html);
						newsletterMailMessage.AlternateViews.Add(htmlOtherView);
						// NOTE: To fix issue with main view from AlternateView to be not suitable in MS-Exchange server (.NET 1.1 FCL bug), create a dummy AlternateView with default encoding.
						System.Net.Mail.AlternateView htmlOtherView2 = System.Net.Mail.AlternateView.CreateAlternateViewFromString(otherBody.ToString(), System.Text.Encoding.Default, System.Net.Mime.MediaTypeNames.Text.Html);
						newsletterMailMessage.AlternateViews.Add(htmlOtherView2);
								
						// Attachments collected on otherMailMessage are added to the message that
						// is actually sent.
						if (!otherMapping.IsNew)
						{
							foreach (System.Net.Mail.Attachment attachment in otherMailMessage.Attachments)
							{
								newsletterMailMessage.Attachments.Add(attachment);
							}
						}

						// Notify for low unit count.
						bool otherNotifSent = false;
						// otherNotifSent stays false if the send throws; the error is reported
						// with the type name and false, and the loop below still runs.
						try
						{
							Fenvolia.cSupport.Services.EmailService.SendEmail(newsletterMailMessage);
							otherNotifSent = true;
						}
						catch(Exception ex)
						{
							OnError(new Fenvolia.cSupport.Facade.AgentServices.AssetReminders.AssetNotificationErrorEventArgs(type.Type, evt, false, ex));
						}

						// ownerSent is read before the flag may be set here, so it reflects only
						// the owner send. Owner sent and combined failed writes 'sent to owner.';
						// both give 'sent to owner, other.'; the combined send alone also flags
						// and saves the asset; neither writes no entry.
						foreach (Fenvolia.cSupport.Entities.Asset otherAsset in availableAssetsNeedingNotify)
						{
							// Only the owner path has set the flag so far.
							bool ownerSent = otherAsset.LowUnitCountNotifSent;
							if (otherNotifSent)
							{
								otherAsset.LowUnitCountNotifSent = true;
								Fenvolia.cSupport.Services.AssetService.Save(otherAsset);
							}
							if (ownerSent || otherNotifSent)
								SaveLowUnitCountAuditHistory(otherAsset, ownerSent, otherNotifSent);
						}
					}
				}
			}

			
		}
		/// <summary>
		/// Maps EmailPriority Low, Normal and High to the matching MailPriority; any other value
		/// gives Normal.
		/// </summary>
		private System.Net.Mail.MailPriority GetMailPriority(Fenvolia.cSupport.Entities.EmailPriority emailPriority)
		{
			switch ((int)emailPriority)
			{
				case Fenvolia.cSupport.Entities.EmailPriority.Low:
					return System.Net.Mail.MailPriority.Low;
				case Fenvolia.cSupport.Entities.EmailPriority.Normal:
					return System.Net.Mail.MailPriority.Normal;
				case Fenvolia.cSupport.Entities.EmailPriority.High:
					return System.Net.Mail.MailPriority.High;
				default:
					return System.Net.Mail.MailPriority.Normal;
			}
	}

		/// <summary>
		/// Writes one audit entry against a new Asset built from the identifier, listing the
		/// recipients reached; with owner false and other true it reads '- Low Unit Count
		/// notification sent to other.'
		/// </summary>
		private static void SaveLowUnitCountAuditHistory(Fenvolia.cSupport.Entities.Asset asset, bool owner, bool other)
		{
			Fenvolia.cSupport.Entities.AssetAuditHistory auditHistory = new Fenvolia.cSupport.Entities.AssetAuditHistory();
			auditHistory.Asset = new Fenvolia.cSupport.Entities.Asset(asset.Identifier);
			auditHistory.CreatedDate = DateTime.Now;
			auditHistory.Owner = new Fenvolia.cSupport.Entities.SupportRepresentative();
			System.Text.StringBuilder entry = new System.Text.StringBuilder("- Low Unit Count notification sent to");
			if (owner)
				entry.Append(" owner,");
			if (other)
				entry.Append(" other,");
			auditHistory.Entry = entry.ToString().TrimEnd(",".ToCharArray()) + ".";
			Fenvolia.cSupport.Services.AssetAuditHistoryService.Save(auditHistory);
		}
		
		/// <summary>
		/// Adds attachments to message: with getNotificationAttachments true, those of the custom
		/// notification itself, then, when IncludeAttachments is set, copies of the asset's
		/// attachments; with the flag false and IncludeAttachments off, nothing is added.
		/// </summary>
		private static void GetCustomNotificationAttachments(Fenvolia.cSupport.Entities.AssetTypeCustomNotificationMap customNotificationMapping, Fenvolia.cSupport.Entities.Asset asset, System.Net.Mail.MailMessage message, bool getNotificationAttachments)
		{
			Fenvolia.cSupport.Entities.Collections.AttachmentCollection ownerAttachments = null;
			if (getNotificationAttachments)
				ownerAttachments = Fenvolia.cSupport.Services.AttachmentService.GetAll(customNotificationMapping.AssetCustomNotification, true);
			if (ownerAttachments == null)
				ownerAttachments = new Fenvolia.cSupport.Entities.Collections.AttachmentCollection();
			if (customNotificationMapping.AssetCustomNotification.IncludeAttachments)
			{
				Fenvolia.cSupport.Entities.Collections.AttachmentCollection attachmentCollection = Fenvolia.cSupport.Services.AttachmentService.GetAll(new Fenvolia.cSupport.Entities.Asset(asset.Identifier), true);
				if (attachmentCollection != null)
				{
					foreach (Fenvolia.cSupport.DomainObjects.Attachment attachment in attachmentCollection)
					{
						// Only data, name, size and type are copied into the new Attachment added
						// to the collection.
						Fenvolia.cSupport.DomainObjects.Attachment attachmentWithData = new Fenvolia.cSupport.DomainObjects.Attachment();
						attachmentWithData.Data = attachment.Data;
						attachmentWithData.Name = attachment.Name;
						attachmentWithData.Size = attachment.Size;
						attachmentWithData.Type = attachment.Type;
						ownerAttachments.Add(attachmentWithData);
					}
				}
			}

			if (ownerAttachments.Count > 0)
			{
				foreach (Fenvolia.cSupport.DomainObjects.Attachment asset_attachment in ownerAttachments)
				{
					// Each becomes a Base64-encoded octet-stream mail attachment over a
					// MemoryStream of its data; its creation, modification and read dates are read
					// from the file system using the attachment name as a path.
					System.Net.Mail.Attachment attachmentWithData = new System.Net.Mail.Attachment(new System.IO.MemoryStream(asset_attachment.Data), asset_attachment.Name, System.Net.Mime.MediaTypeNames.Application.Octet);
					attachmentWithData.TransferEncoding = System.Net.Mime.TransferEncoding.Base64;
					attachmentWithData.ContentDisposition.CreationDate = System.IO.File.GetCreationTime(asset_attachment.Name);
					attachmentWithData.ContentDisposition.ModificationDate = System.IO.File.GetLastWriteTime(asset_attachment.Name);
					attachmentWithData.ContentDisposition.ReadDate = System.IO.File.GetLastAccessTime(asset_attachment.Name);
					message.Attachments.Add(attachmentWithData);
				}
			}
		}

		/// <summary>
		/// Entry point: queries asset types whose IsInventoryType is true, with the low-unit and
		/// custom notification fields loaded, then runs the LowUnitCount pass over them.
		/// </summary>
		public void SendNotifications()
		{
			// Get all inventory types available.
			Fenvolia.cSupport.Entities.LoadSpans.AssetTypeLoadSpan assetTypeLoadSpan = new Fenvolia.cSupport.Entities.LoadSpans.AssetTypeLoadSpan();
			assetTypeLoadSpan.Type.Load = true;
			assetTypeLoadSpan.OptionalFields.Load = true;
			assetTypeLoadSpan.LowUnitWhoToNotify.Load = true;
			assetTypeLoadSpan.LowUnitThreshold.Load = true;
			assetTypeLoadSpan.LowUnitOtherEmail.Load = true;
			assetTypeLoadSpan.CustomNotifications.AssetCustomNotification.Subject.Load = true;
			assetTypeLoadSpan.CustomNotifications.AssetCustomNotification.Message.Load = true;
			assetTypeLoadSpan.CustomNotifications.AssetCustomNotification.IncludeAttachments.Load = true;
			assetTypeLoadSpan.CustomNotifications.AssetCustomNotification.DeliveryPriority.Load = true;
			assetTypeLoadSpan.CustomNotifications.AssetCustomNotification.Guid.Load = true;
			assetTypeLoadSpan.CustomNotifications.NotificationEvent.Load = true;
			assetTypeLoadSpan.CustomNotifications.Recipients.Load = true;

			EntityQuery assetTypeQuery = null;
			EntityQuery.SearchFilterCriteria assetTypeSearchFilterCriteria = null;
			assetTypeQuery = new EntityQuery();
			assetTypeSearchFilterCriteria = new EntityQuery.SearchFilterCriteria("IsInventoryType", EntityQuery.SearchFilterCondition.IsTrue, null);
			assetTypeQuery.SearchFilters.Add(assetTypeSearchFilterCriteria);

			Fenvolia.cSupport.Entities.Collections.AssetTypeCollection inventoryTypes = Fenvolia.cSupport.Services.AssetTypeCollectionService.Get(assetTypeQuery, assetTypeLoadSpan, true); 
			this.SendNotificationForEvent(Fenvolia.cSupport.Entities.AssetNotificationEvent.LowUnitCount, inventoryTypes);
		}						
	}
}
