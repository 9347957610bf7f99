/*
 * Stores service contract notification records through a provider, turns each notification into
 * HTML emails for customers and support representatives, and records who was emailed in the
 * contract's audit history. Get, Fill, Save and Delete validate their input and wrap one provider
 * call each, and Get also fills the related contract, author and initiating rep when the load span
 * asks for them. Send is the entry point for emailing: it reads the recipient bitmask for the
 * notification's event from the contract, emails customers and then support reps, and passes both
 * resulting masks to the audit step. Each email is either a configured custom notification with
 * its tags replaced, or a built-in subject and body followed by a details block chosen by a
 * NotificationDetails bitmask. Several events carry extra data in the notification's Message as
 * colon-separated values that the builders parse.
 */
namespace Fenvolia.cSupport.Services
{
	using System;
	using System.Text;
	using System.Web;

	using cSupport.DomainObjects;
	using cSupport.Entities;
	using cSupport.Entities.Collections;
	using cSupport.Providers;
	using cSupport.Utilities;
	using Data.Proxy.Config;
	using Data.Proxy;
	using Entities.LoadSpans;
	using Services;
	using NotificationDetails = Entities.NotificationDetails;
	using SupportRepresentative = Entities.SupportRepresentative;
	using ServiceContractCustomNotificationLoadSpan = Entities.LoadSpans.ServiceContractCustomNotificationLoadSpan;
	using ServiceContractNotificationLoadSpan = Entities.LoadSpans.ServiceContractNotificationLoadSpan;
	/// <summary>
	///	Provides static methods for service contract notification related actions.
	/// </summary>
	public class ServiceContractNotificationService : ServiceBase
	{
		#region Inner fields
		/// <summary>
		///	Inner error message in case Email was not sent.
		/// </summary>
		private const string EMAIL_ERROR_MESSAGE = "Unable to send email to ({1}, {2}) for {3} notification.{0}Reason: {4}{0}";
		/// <summary>
		///	Inner error message in case Email was not sent due to loop.
		/// </summary>
		private const string EMAIL_LOOP_MESSAGE = "Email was not sent to ({1}, {2} ) for {3} notification.{0}Reason: The address has been flagged for causing an email loop.{0}";
		/// <summary>
		///	Inner error message in case Email was not sent due to the global reply-to address.
		/// </summary>
		private const string EMAIL_GLOBAL_REPLY_TO_MESSAGE = "Email was not sent to ({1}, {2} ) for {3} notification.{0}Reason: The address is the same as the configured email notification reply-to address.{0}";

		/// <summary>
		/// Constant variables
		/// </summary>
		private const string INITIAL_SAVE_SUBJECT = "[iSupport] Service Contract Created";
		/// <summary>
		/// Built-in text used by GetSupportRepEmail and GetCustomerEmail when no custom
		/// notification exists for the event and recipient type; the rep and customer builders use
		/// separate initial-save bodies but share every other text.
		/// </summary>
		private const string INITIAL_SAVE_REP_BODY = "This service contract was created.";
		private const string INITIAL_SAVE_CUST_BODY = "";
		/// <summary>
		/// In both the subject and the body, {0} is the contract Number.
		/// </summary>
		private const string DURATION_CHANGE_SUBJECT = "[iSupport] Service Contract {0} Duration Change";
		private const string DURATION_CHANGE_BODY = "The duration of Service Contract {0} has changed as follows.";
		private const string CONTRACT_DECREMENTED_SUBJECT = "[iSupport] Service Contract {0} Decremented";
		/// <summary>
		/// {0} is the name of the EntityTypes value parsed from the first part of Message, and {1}
		/// is the contract Number.
		/// </summary>
		private const string CONTRACT_DECREMENTED_BODY = "The following {0} has decremented Service Contract {1}";
		private const string STATUS_CHANGED_SUBJECT = "[iSupport] Service Contract {0} Status Change";
		/// <summary>
		/// {0} is the contract Number, and {1} and {2} are the old and new status labels;
		/// GetStatusString fills and HTML-encodes all three.
		/// </summary>
		private const string STATUS_CHANGED_BODY = "The status of Service Contract {0} has changed from {1} to {2}.";
		private const string AUTOMATED_REMINDER_SUBJECT = "[iSupport] Service Contract Expiring";
		/// <summary>
		/// Has no format placeholder, so the Message argument that the builders pass along with it
		/// does not appear in the body.
		/// </summary>
		private const string AUTOMATED_REMINDER_BODY = "This service contract is about to expire.";

		/// <summary>
		/// Text used in email notifications assembly.
		/// </summary>
		private const string SERVICE_CONTRACT_DETAILS_TEXT = "<br><b>Service Contract Details</b>";
		/// <summary>
		/// HTML fragments appended by RetrieveServiceContractDetailText; each begins with a line
		/// break so the fragments stack as separate lines, and callers HTML-encode text values
		/// before formatting them in, while dates and priorities are inserted as they format.
		/// </summary>
		private const string SERVICE_CONTRACT_DETAILS_NUMBER_TEXT = "<br>Number: {0}";
		private const string SERVICE_CONTRACT_DETAILS_NAME_TEXT = "<br>Name: {0}";
		private const string SERVICE_CONTRACT_DETAILS_DATE_TIME_CREATED_TEXT = "<br>Date/Time Created: {0}";
		private const string SERVICE_CONTRACT_DETAILS_FOR_TEXT = "<br>For: {0}";
		private const string SERVICE_CONTRACT_DETAILS_DURATION_TEXT = "<br>Duration: {0}";
		private const string SERVICE_CONTRACT_DETAILS_PREVIOUS_DURATION_TEXT = "<br>Previous Duration: {0}";
		private const string SERVICE_CONTRACT_DETAILS_CURRENT_DURATION_TEXT = "<br>Current Duration: {0}";
		private const string SERVICE_CONTRACT_DETAILS_USED_TEXT = "<br>Used: {0}";
		private const string SERVICE_CONTRACT_CUSTOMER_DETAILS_TEXT = "<br>Customer Details: {0}";
		private const string SERVICE_CONTRACT_INCIDENT_DETAILS_TEXT = "<br>Incident Details: {0}";
		private const string SERVICE_CONTRACT_CHANGE_DETAILS_TEXT = "<br>Change Details: {0}";
		private const string SERVICE_CONTRACT_COMMENTS_TEXT = "<p><b>Comments</b><br>{0}";
		/// <summary>
		/// The URL fills both the href and the visible link text.
		/// </summary>
		private const string VIEW_SERVICE_CONTRACT_LINK = "<p>Click the following link to view this service contract:<br><a href=\"{0}\">{0}</a>.";
		private const string VIEW_INCIDENT_LINK = "<p>Click the following link to view this incident:<br><a href=\"{0}\">{0}</a>.";
		private const string VIEW_CHANGE_LINK = "<p>Click the following link to view this change:<br><a href=\"{0}\">{0}</a>.";

		/// <summary>
		/// Notification service helper
		/// </summary>
		private NotificationServiceHelper _notificationHelper;
		/// <summary>
		/// Created on first access and kept for the life of this instance, so the InnerErrorMessage
		/// that Send resets and later reads belongs to the same helper whose SendEmail is called in
		/// between.
		/// </summary>
		private NotificationServiceHelper NotificationHelper
		{
			get
			{
				if (_notificationHelper == null)
				{
					_notificationHelper = new NotificationServiceHelper();
				}

				return _notificationHelper;
			}
		}
		#endregion

		#region Constructors
		/// <summary>
		///	Initializes a new instance of the <see cref="ServiceContractNotificationService" /> class.
		/// </summary>
		public ServiceContractNotificationService()
		{
		}
		#endregion

		#region Get
		/// <summary>
		/// Retrieves and populates the provided instance of the <see cref="ServiceContractNotification" /> class.
		/// </summary>
		/// <param name="identifier">
		///	An <see cref="int" /> containing the numeric identifier.
		/// </param>
		/// <param name="loadSpan">
		///	A <see cref="ServiceContractNotificationLoadSpan" /> instance that contains the desired load span.
		/// </param>
		/// <returns>
		///	A new <see cref="ServiceContractNotification" /> class instance that contains
		///	the retrieved data.
		/// </returns>
		/// <exception cref="System.Data.SqlClient.SqlException" />
		public static ServiceContractNotification Get(int identifier, ServiceContractNotificationLoadSpan loadSpan)
		{
			ServiceBase.ValidateIdentifier(identifier);
			ServiceBase.ValidateLoadSpan(loadSpan, "loadSpan");

			ServiceContractNotification resultDataset = null;

			// The provider is disposed before the related entities are filled, so each Fill call
			// below goes through its own service rather than this provider.
			using (ServiceContractNotificationProvider provider = new ServiceContractNotificationProvider())
			{
				resultDataset = provider.Get(identifier, loadSpan);
			}

			// A related entity is filled only when its part of the load span is Loaded, the loaded
			// entity is not new (it refers to a stored record), and the span asks for its
			// properties; otherwise it is left as the provider returned it.
			if (resultDataset.LoadSpan.ServiceContract.State == LoadSpanState.Loaded
				&& !resultDataset.ServiceContract.IsNew)
			{
				if (resultDataset.LoadSpan.ServiceContract.LoadProperties)
				{
					ServiceContractService.Fill(resultDataset.ServiceContract);
				}
			}

			if (resultDataset.LoadSpan.Author.State == LoadSpanState.Loaded
				&& !resultDataset.Author.IsNew)
			{
				if (resultDataset.LoadSpan.Author.LoadProperties)
				{
					SupportRepresentativeService.Fill(resultDataset.Author);
				}
			}

			if (resultDataset.LoadSpan.InitiatingSupportRep.State == LoadSpanState.Loaded
				&& !resultDataset.InitiatingSupportRep.IsNew)
			{
				if (resultDataset.LoadSpan.InitiatingSupportRep.LoadProperties)
				{
					SupportRepresentativeService.Fill(resultDataset.InitiatingSupportRep);
				}
			}

			return resultDataset;
		}
		#endregion

		#region Fill
		/// <summary>
		///	Fills the provided instance of the <see cref="ServiceContractNotification" />
		///	class	with additional data as specified in the <see cref="ServiceContractNotificationLoadSpan" />
		///	instance provided as a property of the <paramref name="serviceContractNotification" />.
		/// </summary>
		/// <param name="serviceContractNotification">
		///	A <see cref="ServiceContractNotification" /> instance to be filled with additional data.
		/// </param>
		/// <exception cref="System.ArgumentNullException" />
		/// <exception cref="System.Data.SqlClient.SqlException" />
		internal static void Fill(ServiceContractNotification serviceContractNotification)
		{
			ServiceBase.ValidateEntity(serviceContractNotification, "serviceContractNotification");

			// Only the notification's own load span decides whether the data store is read; when
			// it does not request properties the call does nothing after validation.
			if (serviceContractNotification.LoadSpan.LoadProperties)
			{
				using (ServiceContractNotificationProvider provider = new ServiceContractNotificationProvider())
				{
					provider.Fill(serviceContractNotification);
				}
			}
		}
		#endregion

		#region Save
		/// <summary>
		///	Save any modifications to the provided <see cref="ServiceContractNotification" /> instance.
		/// </summary>
		/// <param name="serviceContractNotification">
		/// 	A <see cref="ServiceContractNotification" /> instance to be saved.
		/// </param>
		/// <exception cref="System.ArgumentNullException" />
		/// <exception cref="System.Data.SqlClient.SqlException" />
		public static void Save(ServiceContractNotification serviceContractNotification)
		{
			ServiceBase.ValidateEntity(serviceContractNotification, "serviceContractNotification", false);

			// Nothing has been changed since loading or the last save, so no write is made and
			// none of the checks below run.
			if (!serviceContractNotification.LoadSpan.IsDirty)
			{
				return;
			}

			// A new notification must have DateCreated, Guid, ServiceContractEvent and
			// ServiceContract assigned (marked Dirty) before it can be inserted; each missing one
			// raises an ArgumentException naming that field, checked in this order.
			if (serviceContractNotification.IsNew
				&& serviceContractNotification.LoadSpan.DateCreated.State != LoadSpanState.Dirty)
			{
				throw new System.ArgumentException("The field is required and must be assigned a value.", "serviceContractNotification.DateCreated");
			}

			if (serviceContractNotification.IsNew
				&& serviceContractNotification.LoadSpan.Guid.State != LoadSpanState.Dirty)
			{
				throw new System.ArgumentException("The field is required and must be assigned a value.", "serviceContractNotification.Guid");
			}

			// Applies to updates as well: whenever Guid has been assigned, an empty Guid is
			// rejected with ArgumentOutOfRangeException.
			if (serviceContractNotification.LoadSpan.Guid.State == LoadSpanState.Dirty
				&& serviceContractNotification.Guid == System.Guid.Empty)
			{
				throw new System.ArgumentOutOfRangeException("serviceContractNotification.Guid", serviceContractNotification.Guid, "The value is not valid.");
			}
		
			if (serviceContractNotification.IsNew
				&& serviceContractNotification.LoadSpan.ServiceContractEvent.State != LoadSpanState.Dirty)
			{
				throw new System.ArgumentException("The field is required and must be assigned a value.", "ServiceContractEvent");
			}
		
			if (serviceContractNotification.IsNew
				&& serviceContractNotification.LoadSpan.ServiceContract.State != LoadSpanState.Dirty)
			{
				throw new System.ArgumentException("The field is required and must be assigned a value.", "ServiceContract");
			}
		
			using (ServiceContractNotificationProvider provider = new ServiceContractNotificationProvider())
			{
				// IsNew alone picks between Insert and Update.
				if (serviceContractNotification.IsNew)
				{
					provider.Insert(serviceContractNotification);
				}
				else
				{
					provider.Update(serviceContractNotification);
				}
			}

			// Runs only after the provider call returns; if Insert or Update throws, the load span
			// statuses are left as they were.
			ServiceBase.UpdateDirtyLoadSpanStatuses(serviceContractNotification.LoadSpan);
		}
		#endregion

		#region Delete
		/// <summary>
		///	Delete the provided <see cref="ServiceContractNotification" /> instance from the data store.
		/// </summary>
		/// <param name="serviceContractNotification">
		/// 	An <see cref="ServiceContractNotification" /> instance to be deleted from the data store.
		/// </param>
		/// <exception cref="System.ArgumentNullException" />
		/// <exception cref="System.Data.SqlClient.SqlException" />
		public static void Delete(ServiceContractNotification serviceContractNotification)
		{
			ServiceBase.ValidateEntity(serviceContractNotification, "serviceContractNotification");

			using (ServiceContractNotificationProvider provider = new ServiceContractNotificationProvider())
			{
				provider.Delete(serviceContractNotification);
			}
		}
		#endregion

		#region Notify

		#region Send
		/// <summary>
		///	Completes necessary processing of <see cref="ServiceContract"/> events.
		/// </summary>
		public void Send(ServiceContractNotification notification)
		{
			// When the SMTP server is not reachable, Send returns without sending anything,
			// writing history or raising an error.
			if (EmailService.IsSmtpServerAlive())
			{
				// A fresh buffer for each call, so messages from an earlier Send on this instance
				// are not reported again.
				NotificationHelper.InnerErrorMessage = new StringBuilder();

				IncidentNotificationRecipient whoToNotify = GetWhoToNotify(notification);

				// A zero mask means the contract has no recipients configured for this event, or
				// the event is not one of the five that GetWhoToNotify handles, so nothing is sent
				// and no history is written.
				if (whoToNotify != 0)
				{
					// Customers are emailed before support reps; each call returns only the
					// recipient flags for which at least one email was sent successfully.
					IncidentNotificationRecipient customersNotified = SendCustomerEmails(notification, whoToNotify);
					IncidentNotificationRecipient supportRepsNotified = SendSupportRepEmails(notification, whoToNotify);
					
					// History is written only if at least one group received an email, and it is
					// written before the error check below, so partial success is still recorded
					// even when Send then throws.
					if (customersNotified != 0 || supportRepsNotified != 0)
					{
						this.AddNotificationsToHistory(notification, customersNotified, supportRepsNotified);
					}
				}

				// Any text gathered in the helper's buffer during the sends becomes one
				// FenvoliaException, with a header naming the event and contract inserted at
				// position 0.
				if (NotificationHelper.InnerErrorMessage.Length > 0)
				{
					NotificationHelper.InnerErrorMessage.Insert(0, string.Format("Email was not sent to the following recipients for the {0} notification regarding service contract {1}.{2}{2}", notification.ServiceContractEvent.ToString(), notification.ServiceContract.Name, Environment.NewLine));
					throw new Fenvolia.Exceptions.FenvoliaException(NotificationHelper.InnerErrorMessage.ToString(), Fenvolia.Exceptions.ExceptionCodes.GeneralError);
				}
			}
		}

		/// <summary>
		///	Adds the Service Contract audit trail entries.
		/// </summary>
		private void AddNotificationsToHistory(ServiceContractNotification notification, IncidentNotificationRecipient customersNotified, IncidentNotificationRecipient supportRepsNotified)
		{
			StringBuilder result = new StringBuilder();

			// Maps the event to a short label; an unrecognised event adds nothing, leaving only
			// the sent-to list in the entry.
			switch ((int)notification.ServiceContractEvent)
			{
				case ServiceContractNotificationEvent.InitialSave:
					result.Append("Initial Save");
					break;
				case ServiceContractNotificationEvent.StatusChange:
					result.Append("Status Change");
					break;
				case ServiceContractNotificationEvent.DurationChange:
					result.Append("Duration Change");
					break;
				case ServiceContractNotificationEvent.DecrementContract:
					result.Append("Contract Decremented");
					break;
				case ServiceContractNotificationEvent.AutomatedReminder:
					result.Append("Expiration Reminder");
					break;
				default:
					result.Append(string.Empty);
					break;
			}
			
			// The helper turns both recipient masks into the list part of the entry, appended
			// right after the label.
			result.Append(NotificationHelper.GetNotificationSentToList(customersNotified, supportRepsNotified));

			ServiceContractAuditHistory history = new ServiceContractAuditHistory();
			// Local server time, not UTC.
			history.CreatedDate = DateTime.Now;
			history.Entry = result.ToString();
			// The entry is owned by a SupportRepresentative built with identifier 0, and the
			// contract is a new instance carrying only the identifier, so only references are
			// passed to the save.
			history.Owner = new SupportRepresentative(0);
			history.ServiceContract = new ServiceContract(notification.ServiceContract.Identifier);

			ServiceContractAuditHistoryService.Save(history);
		}

		/// <summary>
		///	Sends email notifications, as required, for the provided <see cref="ServiceContractNotification"/> instance.
		/// </summary>
		/// <returns>
		/// The support rep representatives notified.
		/// </returns>
		private IncidentNotificationRecipient SendSupportRepEmails(ServiceContractNotification notification, IncidentNotificationRecipient whoToNotify)
		{
			// Accumulates one flag per group that got at least one email; starts at 0 so a group
			// that was skipped or failed is not reported.
			IncidentNotificationRecipient whoNotified = 0;
			Email email = null;
			string resultAuthor = string.Empty;
			SupportRepresentativeCollection internalCollection = null;
			
			string initiatingSupportRepEmail = string.Empty;

			// The initiating rep's address is lowercased and trimmed so the author comparison
			// below ignores case and surrounding spaces; it stays empty when there is no stored
			// initiating rep.
			if (!notification.InitiatingSupportRep.IsNew)
			{
				initiatingSupportRepEmail = notification.InitiatingSupportRep.EmailAddress.ToLower().Trim();
			}

			// Each group is handled only when its flag is set in whoToNotify, tested with a
			// bitwise AND.
			if ((whoToNotify & IncidentNotificationRecipient.NotifySRIncidentAuthor) > 0)	// notify author
			{
				if (!notification.Author.IsNew)
				{
					resultAuthor = notification.Author.EmailAddress.ToLower().Trim();

					// The author is skipped when their normalised address matches the initiating
					// rep's, so the initiating rep is not emailed again as author; with no
					// initiating rep, a stored author is always emailed.
					if (initiatingSupportRepEmail == string.Empty || resultAuthor != initiatingSupportRepEmail)
					{
						// The author gets an email built with the author recipient type, so a
						// custom notification configured for authors applies to it.
						email = GetSupportRepEmail(notification, IncidentNotificationRecipient.NotifySRIncidentAuthor);
						email.To = resultAuthor;
						if (NotificationHelper.SendEmail(email, notification.Author.DisplayName, IncidentNotificationRecipient.NotifySRIncidentAuthor))
						{
							whoNotified |= IncidentNotificationRecipient.NotifySRIncidentAuthor;
						}
					}
				}
			}
			// One email is built for the group and reused for every contact in it; only To changes
			// between sends, so subject, body, Guid and any copied attachments are shared by the
			// whole group.
			if ((whoToNotify & IncidentNotificationRecipient.NotifySRContractInternalContacts) > 0)	// notify internal contacts
			{
				internalCollection = notification.ServiceContract.SupportRepresentativeInternalContacts;
				if (internalCollection.Count > 0 )
				{
					// The group's flag is reported if at least one contact's send succeeded, even
					// when others in the group failed.
					bool notified = false;

					email = GetSupportRepEmail(notification, IncidentNotificationRecipient.NotifySRContractInternalContacts);
					foreach (SupportRepresentative resultContact in internalCollection)
					{
						email.To = resultContact.EmailAddress.ToLower().Trim();
						if (NotificationHelper.SendEmail(email, resultContact.DisplayName, IncidentNotificationRecipient.NotifySRContractInternalContacts))
						{
							notified = true;
						}
					}
					if (notified)
					{
						whoNotified |= IncidentNotificationRecipient.NotifySRContractInternalContacts;
					}
				}
			}
			if ((whoToNotify & IncidentNotificationRecipient.NotifySRContractExternalContacts) > 0)	// notify external contacts
			{
				// External rep contacts follow the same pattern with their own recipient type, so
				// they can have a different custom notification from internal contacts.
				internalCollection = notification.ServiceContract.SupportRepresentativeExternalContacts;
				if (internalCollection.Count > 0 )
				{
					bool notified = false;

					email = GetSupportRepEmail(notification, IncidentNotificationRecipient.NotifySRContractExternalContacts);
					foreach (SupportRepresentative resultContact in internalCollection)
					{
						email.To = resultContact.EmailAddress.ToLower().Trim();
						if (NotificationHelper.SendEmail(email, resultContact.DisplayName, IncidentNotificationRecipient.NotifySRContractExternalContacts))
						{
							notified = true;
						}
					}
					if (notified)
					{
						whoNotified |= IncidentNotificationRecipient.NotifySRContractExternalContacts;
					}
				}
			}

			return whoNotified;
		}

		/// <summary>
		///	Prepares the Support Rep email.
		/// </summary>
		private Email GetSupportRepEmail(ServiceContractNotification notification, IncidentNotificationRecipient recipientType)
		{
			// Starts empty; the default path sets it per event, and an event with no case of its
			// own, such as SendCustomerSatisfactionNotification, leaves it 0.
			NotificationDetails details = 0;
			Email email = new Email();
			
			// From is always the configured global outbound reply-to address, on both the custom
			// and the built-in path.
			email.From = SysConfig.Global.DefaultOutboundEmailAccount.OutboundReplyToAddress;

			ServiceContractCustomNotification notificationCustomization = this.GetCustomNotification(notification, recipientType);

			// A stored custom notification replaces the built-in text entirely: its priority,
			// subject and message (with tags already replaced by GetCustomNotification) are used,
			// and a new Guid is created first because the attachment copy is keyed by it.
			if (!notificationCustomization.IsNew)
			{
				email.Guid = Guid.NewGuid();
				email.Priority = notificationCustomization.DeliveryPriority;
				email.Subject = notificationCustomization.Subject;
				email.Body = notificationCustomization.Message;

				// move attachments 
				CorrespondenceAttachmentCollectionService.CopyCustomNoticationAttachments(notificationCustomization,
					email.Guid,
					notification.ServiceContract);
			}
			else
			{
				// Built-in path: the body opens with html and body tags, and the event picks the
				// subject, the opening sentence and which details to show.
				string subject = null;
				StringBuilder body = new StringBuilder("<html><body>");

				switch ((int)notification.ServiceContractEvent)
				{
					case ServiceContractNotificationEvent.InitialSave:
						subject = string.Format(INITIAL_SAVE_SUBJECT);
						body.AppendFormat(INITIAL_SAVE_REP_BODY);
						// Rep detail sets include ContractUrlForRep; the customer builder uses the
						// same sets without that flag.
						details = NotificationDetails.ContractStatus
						          | NotificationDetails.ContractAssetsAndCustomers
						          | NotificationDetails.ContractDuration
						          | NotificationDetails.ContractDateAndTimeCreated
						          | NotificationDetails.ContractName
						          | NotificationDetails.ContractNumber
						          | NotificationDetails.ContractUrlForRep;
						break;
					case ServiceContractNotificationEvent.StatusChange:
						subject = string.Format(STATUS_CHANGED_SUBJECT, notification.ServiceContract.Number);
						// GetStatusString loads both status labels from the ids in Message and
						// returns the complete sentence.
						body.AppendFormat(this.GetStatusString(notification));
						details = NotificationDetails.ContractStatus
						          | NotificationDetails.ContractAssetsAndCustomers
						          | NotificationDetails.ContractDuration
						          | NotificationDetails.ContractDateAndTimeCreated
						          | NotificationDetails.ContractName
						          | NotificationDetails.ContractNumber
						          | NotificationDetails.ContractUrlForRep;
						break;
					case ServiceContractNotificationEvent.DurationChange:
						subject = string.Format(DURATION_CHANGE_SUBJECT, notification.ServiceContract.Number);
						body.AppendFormat(DURATION_CHANGE_BODY, notification.ServiceContract.Number);
						// A duration change swaps ContractDuration for the previous and current
						// duration lines, the previous one taken from Message.
						details = NotificationDetails.ContractStatus
						          | NotificationDetails.ContractAssetsAndCustomers
						          | NotificationDetails.ContractDateAndTimeCreated
						          | NotificationDetails.ContractName
						          | NotificationDetails.ContractNumber
						          | NotificationDetails.ContractUrlForRep
						          | NotificationDetails.ContractPreviousDuration
						          | NotificationDetails.ContractCurrentDuration;
						break;
					case ServiceContractNotificationEvent.DecrementContract:
						// Message is expected as type:identifier, both parts integers; for an
						// incident decrement with Message 'type:42', type is the integer
						// EntityTypes value of Incident and 42 the incident's identifier. A
						// non-numeric first part makes int.Parse throw FormatException.
						string[] extraInfo = notification.Message.Split(":".ToCharArray());
						subject = string.Format(CONTRACT_DECREMENTED_SUBJECT, notification.ServiceContract.Number);
						body.AppendFormat(CONTRACT_DECREMENTED_BODY, ((EntityTypes)int.Parse(extraInfo[0])).ToString(), notification.ServiceContract.Number);
						// Incidents get the incident description; any other type gets change
						// details. Both include IncidentCustomerDetails, which
						// RetrieveServiceContractDetailText uses to print the customer of either
						// an incident or a change.
						details = ((EntityTypes)int.Parse(extraInfo[0]) == EntityTypes.Incident)
							? NotificationDetails.ContractDuration 
							        | NotificationDetails.ContractNumber 
							        | NotificationDetails.ContractUrlForRep 
							        | NotificationDetails.IncidentCustomerDetails 
							        | NotificationDetails.IncidentDescription
							: NotificationDetails.ContractDuration 
							        | NotificationDetails.ContractNumber 
							        | NotificationDetails.ContractUrlForRep 
							        | NotificationDetails.IncidentCustomerDetails 
							        | NotificationDetails.ChangeCustomerDetails;
						break;
					case ServiceContractNotificationEvent.AutomatedReminder:
						subject = string.Format(AUTOMATED_REMINDER_SUBJECT);
						body.AppendFormat(AUTOMATED_REMINDER_BODY, notification.Message);
						details = NotificationDetails.ContractStatus
						          | NotificationDetails.ContractAssetsAndCustomers
						          | NotificationDetails.ContractDuration
						          | NotificationDetails.ContractDateAndTimeCreated
						          | NotificationDetails.ContractName
						          | NotificationDetails.ContractNumber
						          | NotificationDetails.ContractUrlForRep;
						break;
					// No subject, body text or details are set, so the subject falls back to the
					// generic one below and the details block comes out empty.
					case ServiceContractNotificationEvent.SendCustomerSatisfactionNotification:
						break;
				}
				// Message is passed as extraInfo for parsing, and true selects the rep URLs for
				// incident and change links.
				body.AppendFormat("<p>{0}<p>", this.RetrieveServiceContractDetailText(notification.ServiceContract, details, notification.Message, true));

				// Built-in emails are always sent with high priority, whatever the event.
				email.Priority = EmailPriority.High;
				// Falls back to a generic subject when the event matched no case that set one.
				if (subject != null && subject.Length > 0)
				{
					email.Subject = subject;
				}
				else
				{
					email.Subject = "[iSupport] Notification";
				}
				email.Body = body.ToString();
			}
			return email;
		}

		/// <summary>
		///	Sends email notifications, as required, for the provided <see cref="ServiceContractNotification"/> instance.
		/// </summary>
		/// <returns>
		///	The customers notified.
		/// </returns>
		private IncidentNotificationRecipient SendCustomerEmails(ServiceContractNotification notification, IncidentNotificationRecipient whoToNotify)
		{
			IncidentNotificationRecipient whoNotified = 0;
			Email email = null;
			CustomerCollection internalCollection = null;
			CompanyCollection companies = null;
			
			// Customer groups follow the same pattern as the rep groups: one email per group
			// reused for each contact, with the group's flag set if any send succeeded.
			if ((whoToNotify & IncidentNotificationRecipient.NotifyContactsInternal) > 0)	// notify internal contacts
			{
				internalCollection = notification.ServiceContract.CustomerInternalContacts;
				if (internalCollection.Count > 0 )
				{
					bool notified = false;

					email = GetCustomerEmail(notification, IncidentNotificationRecipient.NotifyContactsInternal);
					foreach (Customer resultContact in internalCollection)
					{
						email.To = resultContact.EmailAddress.ToLower().Trim();
						if (NotificationHelper.SendEmail(email, resultContact.DisplayName, IncidentNotificationRecipient.NotifyContactsInternal))
						{
							notified = true;
						}
					}
					if (notified)
					{
						whoNotified |= IncidentNotificationRecipient.NotifyContactsInternal;
					}
				}
			}
			if ((whoToNotify & IncidentNotificationRecipient.NotifyContactsExternal) > 0)	// notify external contacts
			{
				internalCollection = notification.ServiceContract.CustomerExternalContacts;
				if (internalCollection.Count > 0 )
				{
					bool notified = false;

					email = GetCustomerEmail(notification, IncidentNotificationRecipient.NotifyContactsExternal);
					foreach (Customer resultContact in internalCollection)
					{
						email.To = resultContact.EmailAddress.ToLower().Trim();
						if (NotificationHelper.SendEmail(email, resultContact.DisplayName, IncidentNotificationRecipient.NotifyContactsExternal))
						{
							notified = true;
						}
					}
					if (notified)
					{
						whoNotified |= IncidentNotificationRecipient.NotifyContactsExternal;
					}
				}
			}
			// The contract's customers and companies share one flag, so a successful send to
			// either marks NotifyContractCustomerAndAsset.
			if ((whoToNotify & IncidentNotificationRecipient.NotifyContractCustomerAndAsset) > 0)	// notify customer(s)
			{
				bool notified = false;
				
				internalCollection = notification.ServiceContract.Customers;
				if (internalCollection.Count > 0 )
				{
					email = GetCustomerEmail(notification, IncidentNotificationRecipient.NotifyContractCustomerAndAsset);
					foreach (Customer resultContact in internalCollection)
					{
						email.To = resultContact.EmailAddress.ToLower().Trim();
						if (NotificationHelper.SendEmail(email, resultContact.DisplayName, IncidentNotificationRecipient.NotifyContractCustomerAndAsset))
						{
							notified = true;
						}
					}
				}

				companies = notification.ServiceContract.Companies;
				if (companies.Count > 0 )
				{
					// Building a second email for companies creates a new Guid and, when a custom
					// notification exists, copies its attachments again.
					email = GetCustomerEmail(notification, IncidentNotificationRecipient.NotifyContractCustomerAndAsset);
					foreach (Company resultContact in companies)
					{
						// Each company is mailed at its own address, but only when it has a stored
						// primary contact, whose display name is passed with the send; companies
						// without one are skipped and do not count toward the flag.
						email.To = resultContact.EmailAddress.ToLower().Trim();
						if (!resultContact.PrimaryContact.IsNew
							&& NotificationHelper.SendEmail(email, resultContact.PrimaryContact.DisplayName, IncidentNotificationRecipient.NotifyContractCustomerAndAsset))
						{
							notified = true;
						}
					}
				}
				
				if (notified)
				{
					whoNotified |= IncidentNotificationRecipient.NotifyContractCustomerAndAsset;
				}
			}

			return whoNotified;
		}

		/// <summary>
		///	Prepares the customer email.
		/// </summary>
		private Email GetCustomerEmail(ServiceContractNotification notification, IncidentNotificationRecipient recipientType)
		{
			NotificationDetails details = 0;
			Email email = new Email();

			email.From = SysConfig.Global.DefaultOutboundEmailAccount.OutboundReplyToAddress;

			ServiceContractCustomNotification notificationCustomization = this.GetCustomNotification(notification, recipientType);

			if (!notificationCustomization.IsNew)
			{
				email.Priority = notificationCustomization.DeliveryPriority;
				email.Subject = notificationCustomization.Subject;
				email.Body = notificationCustomization.Message;
				email.Guid = Guid.NewGuid();

				// move attachments 
				CorrespondenceAttachmentCollectionService.CopyCustomNoticationAttachments(notificationCustomization,
					email.Guid, notification.ServiceContract);
			}
			else
			{
				string subject = null;
				StringBuilder body = new StringBuilder("<html><body>");

				switch ((int)notification.ServiceContractEvent)
				{
					case ServiceContractNotificationEvent.InitialSave:
						subject = string.Format(INITIAL_SAVE_SUBJECT);
						// Customer emails differ from rep emails in this initial-save body and in
						// leaving out ContractUrlForRep, so no rep contract link is added.
						body.AppendFormat(INITIAL_SAVE_CUST_BODY);
						details = NotificationDetails.ContractStatus
						          | NotificationDetails.ContractAssetsAndCustomers
						          | NotificationDetails.ContractDuration
						          | NotificationDetails.ContractDateAndTimeCreated
						          | NotificationDetails.ContractName
						          | NotificationDetails.ContractNumber;
						break;
					case ServiceContractNotificationEvent.StatusChange:
						subject = string.Format(STATUS_CHANGED_SUBJECT, notification.ServiceContract.Number);
						body.AppendFormat(this.GetStatusString(notification));
						details = NotificationDetails.ContractStatus
						          | NotificationDetails.ContractAssetsAndCustomers
						          | NotificationDetails.ContractDuration
						          | NotificationDetails.ContractDateAndTimeCreated
						          | NotificationDetails.ContractName
						          | NotificationDetails.ContractNumber;
						break;
					case ServiceContractNotificationEvent.DurationChange:
						subject = string.Format(DURATION_CHANGE_SUBJECT, notification.ServiceContract.Number);
						body.AppendFormat(DURATION_CHANGE_BODY, notification.ServiceContract.Number);
						details = NotificationDetails.ContractStatus
						          | NotificationDetails.ContractAssetsAndCustomers
						          | NotificationDetails.ContractDateAndTimeCreated
						          | NotificationDetails.ContractName
						          | NotificationDetails.ContractNumber
						          | NotificationDetails.ContractPreviousDuration
						          | NotificationDetails.ContractCurrentDuration;
						break;
					case ServiceContractNotificationEvent.DecrementContract:
						string[] extraInfo = notification.Message.Split(":".ToCharArray());
						subject = string.Format(CONTRACT_DECREMENTED_SUBJECT, notification.ServiceContract.Number);
						body.AppendFormat(CONTRACT_DECREMENTED_BODY, ((EntityTypes)int.Parse(extraInfo[0])).ToString(), notification.ServiceContract.Number);
						details = ((EntityTypes)int.Parse(extraInfo[0]) == EntityTypes.Incident)
						                                ? NotificationDetails.ContractDuration 
						                                          | NotificationDetails.ContractNumber 
						                                          | NotificationDetails.IncidentCustomerDetails 
						                                          | NotificationDetails.IncidentDescription
						                                : NotificationDetails.ContractDuration 
						                                          | NotificationDetails.ContractNumber 
						                                          | NotificationDetails.IncidentCustomerDetails 
						                                          | NotificationDetails.ChangeCustomerDetails;
						break;
					case ServiceContractNotificationEvent.AutomatedReminder:
						subject = string.Format(AUTOMATED_REMINDER_SUBJECT);
						body.AppendFormat(AUTOMATED_REMINDER_BODY, notification.Message);
						details = NotificationDetails.ContractStatus
						          | NotificationDetails.ContractAssetsAndCustomers
						          | NotificationDetails.ContractDuration
						          | NotificationDetails.ContractDateAndTimeCreated
						          | NotificationDetails.ContractName
						          | NotificationDetails.ContractNumber;
						break;
					case ServiceContractNotificationEvent.SendCustomerSatisfactionNotification:
						break;
				}
				// False makes incident and change links point to the user-facing URLs instead of
				// the rep ones.
				body.AppendFormat("<p>{0}<p>", this.RetrieveServiceContractDetailText(notification.ServiceContract, details, notification.Message, false));

				email.Priority = EmailPriority.High;
				if (subject != null && subject.Length > 0)
				{
					email.Subject = subject;
				}
				else
				{
					email.Subject = "[iSupport] Notification";
				}
				email.Body = body.ToString();
			}
			return email;
		}

		/// <summary>
		///	Retrieves a correct status string.
		/// </summary>
		private string GetStatusString(ServiceContractNotification notification)
		{
			// Message is expected as oldStatusId:newStatusId; for example 12:15 loads status 12
			// for the old label and 15 for the new one. Non-numeric parts make int.Parse throw,
			// and fewer than two parts raise IndexOutOfRangeException.
			string[] statusIds = notification.Message.Split(":".ToCharArray());
			ServiceContractStatusLoadSpan loadSpan = new ServiceContractStatusLoadSpan();
			loadSpan.Label.Load = true;

			ServiceContractStatus oldStatus = Services.ServiceContractStatusService.Get(int.Parse(statusIds[0]), loadSpan);

			// A fresh load span for the second lookup, again requesting only Label.
			loadSpan = new ServiceContractStatusLoadSpan();
			loadSpan.Label.Load = true;
			ServiceContractStatus newStatus = Services.ServiceContractStatusService.Get(int.Parse(statusIds[1]), loadSpan);

			// The number and both labels are HTML-encoded because the sentence is placed into an
			// HTML body.
			return string.Format(STATUS_CHANGED_BODY, HttpUtility.HtmlEncode(notification.ServiceContract.Number), HttpUtility.HtmlEncode(oldStatus.Label), HttpUtility.HtmlEncode(newStatus.Label));
		}

		/// <summary>
		///	Returns a custom notification object for this particular event if one
		///	is configured, else an empty dataset on which IsNew == true.
		/// </summary>
		private ServiceContractCustomNotification GetCustomNotification(ServiceContractNotification notification, IncidentNotificationRecipient recipient)
		{
			// The lookup is by event and recipient type, so authors, internal and external
			// contacts and customers can each have their own custom text for the same event.
			ServiceContractCustomNotification customization = Services.ServiceContractCustomNotificationService.GetForEventTypeAndRecipient(new ServiceContractCustomNotificationLoadSpan(true),
				                                                                                                                                notification.ServiceContractEvent, recipient);
			
			// An IsNew result means nothing is configured; it is returned unchanged so the caller
			// builds the built-in email.
			if (!customization.IsNew)
			{
				using (CorrespondenceProxyService proxy = new CorrespondenceProxyService())
				{
					// Blank subjects and messages are left as they are; non-blank ones have their
					// tags replaced using the contract and the notification's Message.
					string email = customization.Subject;
					if (email.Trim().Length > 0)
					{
						customization.Subject = proxy.ReplaceTagsWithValues(notification.ServiceContract, email, notification.Message);
					}
					email = customization.Message;
					if (email.Trim().Length > 0)
					{
						customization.Message = proxy.ReplaceTagsWithValues(notification.ServiceContract, email, notification.Message);
					}
				}
			}

			return customization;
		}

		/// <summary>
		///	Retrieves the service contract detail text for the notifications that are sent out.
		/// </summary>
		private string RetrieveServiceContractDetailText(ServiceContract serviceContract, NotificationDetails details, string extraInfo, bool isRep)
		{
			StringBuilder sb = new StringBuilder();
			// Always split, but the parts are read only when an incident or change flag is present
			// in details.
			string[] extra = extraInfo.Split(":".ToCharArray());
			// Empty instances that are replaced only when the matching entity is loaded below.
			Incident item = new Incident();
			Change change = new Change();
			EntityTypes itemType = 0;

			if ((NotificationDetails.IncidentCustomerDetails & details) > 0
				|| (NotificationDetails.IncidentDescription & details) > 0
				|| (NotificationDetails.ChangeCustomerDetails & details) > 0)
			{
				// The first part gives the entity type and the second its identifier; only
				// Incident and Change load anything, and any other type leaves both placeholders
				// empty.
				itemType = (EntityTypes)int.Parse(extra[0]);

				
				if (itemType == EntityTypes.Incident)
				{
					// Requests only the fields that the customer and incident sections print.
					IncidentLoadSpan itemLoad = new IncidentLoadSpan();
					itemLoad.Customer.DisplayName.Load = true;
					itemLoad.Customer.Phone.Load = true;
					itemLoad.Customer.EmailAddress.Load = true;
					itemLoad.Number.Load = true;
					itemLoad.Priority.Load = true;
					itemLoad.Assignee.DisplayName.Load = true;
					itemLoad.CreatedDate.Load = true;
					itemLoad.IssueDescription.Load = true;
					item = IncidentService.Get(int.Parse(extra[1]), itemLoad);
				}
				else if (itemType == EntityTypes.Change)
				{
					ChangeLoadSpan itemLoad = new ChangeLoadSpan();
					itemLoad.Customer.DisplayName.Load = true;
					itemLoad.Customer.Phone.Load = true;
					itemLoad.Customer.EmailAddress.Load = true;
					itemLoad.Impact.Name.Load = true;
					itemLoad.Urgency.Name.Load = true;
					itemLoad.Assignee.DisplayName.Load = true;
					itemLoad.CreatedDate.Load = true;
					itemLoad.Priority.Load = true;
					itemLoad.Reason.Load = true;
					itemLoad.Description.Load = true;
					change = ChangeService.Get(int.Parse(extra[1]), itemLoad);
				}
			}

			if ((NotificationDetails.IncidentCustomerDetails & details) > 0)
			{
				if (itemType == EntityTypes.Incident)
				{
					sb.Append("<br><b>Customer Details</b>");
					sb.AppendFormat(SERVICE_CONTRACT_DETAILS_NAME_TEXT, HttpUtility.HtmlEncode(item.Customer.DisplayName));
					sb.AppendFormat("<br>Phone: {0}", HttpUtility.HtmlEncode(item.Customer.Phone));
					sb.AppendFormat("<br>Email: {0}", HttpUtility.HtmlEncode(item.Customer.EmailAddress));
				}
				else if (itemType == EntityTypes.Change)
				{
					// A change's customer section is written only when the change has a stored
					// customer, while an incident's is written regardless.
					if (!change.Customer.IsNew)
					{
						sb.Append("<br><b>Customer Details</b>");
						sb.AppendFormat(SERVICE_CONTRACT_DETAILS_NAME_TEXT, HttpUtility.HtmlEncode(change.Customer.DisplayName));
						sb.AppendFormat("<br>Phone: {0}", HttpUtility.HtmlEncode(change.Customer.Phone));
						sb.AppendFormat("<br>Email: {0}", HttpUtility.HtmlEncode(change.Customer.EmailAddress));
					}
				}
			}
			// Reads item, so it shows loaded data only when the type was Incident; the decrement
			// builders set this flag only in that case.
			if ((NotificationDetails.IncidentDescription & details) > 0)
			{
				sb.Append("<br><b>Incident Details</b>");
				sb.AppendFormat(SERVICE_CONTRACT_DETAILS_NUMBER_TEXT, HttpUtility.HtmlEncode(item.Number));
				sb.AppendFormat("<br>Priority: {0}", item.Priority.ToString());
				sb.AppendFormat("<br>Assignee: {0}", HttpUtility.HtmlEncode(item.Assignee.DisplayName));
				sb.AppendFormat("<br>Date/Time Opened: {0}", item.CreatedDate);
				sb.Append("<br><b>Issue Description</b>");
				sb.AppendFormat("<br>{0}<br>", HttpUtility.HtmlEncode(item.IssueDescription));
				// isRep picks the rep incident URL, built from the identifier, or the user URL,
				// which also takes the incident number.
				sb.AppendFormat(VIEW_INCIDENT_LINK, isRep
					? Utilities.UriProvider.GetRepIncidentUrl(item.Identifier.ToString())
					: Utilities.UriProvider.GetUserIncidentUrl(item.Identifier.ToString(), item.Number));
			}
			if ((NotificationDetails.ChangeCustomerDetails & details) > 0)
			{
				sb.Append("<br><b>Change Details</b>");
				sb.AppendFormat("<br>Impact: {0}", HttpUtility.HtmlEncode(change.Impact.Name));
				sb.AppendFormat("<br>Urgency: {0}", HttpUtility.HtmlEncode(change.Urgency.Name));
				sb.AppendFormat("<br>Priority: {0}", change.Priority.ToString());
				sb.AppendFormat("<br>Assignee: {0}", HttpUtility.HtmlEncode(change.Assignee.DisplayName));
				sb.AppendFormat("<br>Date/Time Opened: {0}", change.CreatedDate);
				sb.Append("<br><b>Reason</b>");
				sb.AppendFormat("<br>{0}", HttpUtility.HtmlEncode(change.Reason));
				sb.Append("<br><b>Description</b>");
				sb.AppendFormat("<br>{0}<br>", HttpUtility.HtmlEncode(change.Description));
				sb.AppendFormat(VIEW_CHANGE_LINK, isRep
					? Utilities.UriProvider.GetRepChangeUrl(change)
					: Utilities.UriProvider.GetUserChangeUrl(change));
			}

			// The contract heading is added for any non-empty set except one holding only
			// ContractUrlForRep, so a lone link has no empty heading above it.
			if ((long)details != 0 && details != NotificationDetails.ContractUrlForRep)
			{
				sb.Append(SERVICE_CONTRACT_DETAILS_TEXT);
			}
			if ((NotificationDetails.ContractName & details) > 0)
			{
				sb.AppendFormat(SERVICE_CONTRACT_DETAILS_NAME_TEXT, HttpUtility.HtmlEncode(serviceContract.Name));
			}
			if ((NotificationDetails.ContractNumber & details) > 0)
			{
				// A contract with an empty Number gets no number line.
				if (serviceContract.Number != string.Empty)
				{
					sb.AppendFormat(SERVICE_CONTRACT_DETAILS_NUMBER_TEXT, HttpUtility.HtmlEncode(serviceContract.Number));
				}
			}
			if ((NotificationDetails.ContractDateAndTimeCreated & details) > 0)
			{
				sb.AppendFormat(SERVICE_CONTRACT_DETAILS_DATE_TIME_CREATED_TEXT, serviceContract.CreatedDate);
			}
			if ((NotificationDetails.ContractAssetsAndCustomers & details) > 0)
			{
				// The For section appears only when there are customers, companies, or (with
				// assets enabled) assets; each list heading is plural when it has more than one
				// entry, e.g. 1 company gives Company and 3 give Companies.
				if (serviceContract.Customers.Count > 0 || serviceContract.Companies.Count > 0 || (SysConfig.Asset.Enabled && serviceContract.Assets.Count > 0))
				{
					StringBuilder sbAssetCustList = new StringBuilder();
					sbAssetCustList.Append("<div style='padding-left: 5px;'>");
					if (serviceContract.Customers.Count > 0)
					{
						sbAssetCustList.AppendFormat("<br><u>Customer{0}</u><br>", serviceContract.Customers.Count > 1 ? "s" : string.Empty);
						foreach (Customer cust in serviceContract.Customers)
						{
							sbAssetCustList.AppendFormat("{0}<br>", HttpUtility.HtmlEncode(cust.DisplayName));
						}
					}
					if (serviceContract.Companies.Count > 0)
					{
						sbAssetCustList.AppendFormat("<br><u>Compan{0}</u><br>", serviceContract.Companies.Count > 1 ? "ies" : "y");
						foreach (Company cust in serviceContract.Companies)
						{
							sbAssetCustList.AppendFormat("{0}<br>", HttpUtility.HtmlEncode(cust.DisplayName));
						}
					}
					// Assets are listed only when the asset feature is enabled in SysConfig, even
					// if the contract has some.
					if (SysConfig.Asset.Enabled)
					{
						if (serviceContract.Assets.Count > 0)
						{
							sbAssetCustList.AppendFormat("<br><u>Asset{0}</u><br>", serviceContract.Assets.Count > 1 ? "s" : string.Empty);
							foreach (Asset asse in serviceContract.Assets)
							{
								sbAssetCustList.AppendFormat("{0}<br>", HttpUtility.HtmlEncode(asse.DisplayName));
							}
						}
					}
					sbAssetCustList.Append("</div>");
					sb.AppendFormat(SERVICE_CONTRACT_DETAILS_FOR_TEXT, sbAssetCustList.ToString());
				}
			}
			if ((NotificationDetails.ContractDuration & details) > 0)
			{
				sb.AppendFormat(SERVICE_CONTRACT_DETAILS_DURATION_TEXT, HttpUtility.HtmlEncode(serviceContract.DurationLabel));
			}
			if ((NotificationDetails.ContractPreviousDuration & details) > 0)
			{
				// For duration changes Message holds the previous duration label, and the whole
				// Message, not a split part, is printed.
				sb.AppendFormat(SERVICE_CONTRACT_DETAILS_PREVIOUS_DURATION_TEXT, HttpUtility.HtmlEncode(extraInfo));
			}
			if ((NotificationDetails.ContractCurrentDuration & details) > 0)
			{
				// DurationLabel is read from the contract as it is now, so it shows the duration
				// after the change.
				sb.AppendFormat(SERVICE_CONTRACT_DETAILS_CURRENT_DURATION_TEXT, HttpUtility.HtmlEncode(serviceContract.DurationLabel));
			}
			if ((NotificationDetails.ContractHistory & details) > 0)
			{
				sb.AppendFormat(SERVICE_CONTRACT_DETAILS_USED_TEXT, HttpUtility.HtmlEncode(serviceContract.Comments));
			}
			if ((NotificationDetails.ContractUrlForRep & details) > 0)
			{
				sb.AppendFormat(VIEW_SERVICE_CONTRACT_LINK, Utilities.UriProvider.GetRepServiceContractUrl(serviceContract));
			}
			// The customer-facing contract link also requires EUDEnabled in the global settings.
			if ((NotificationDetails.ContractUrlForCust & details) > 0 && SysConfig.Global.EUDEnabled)
			{
				sb.AppendFormat(VIEW_SERVICE_CONTRACT_LINK, Utilities.UriProvider.GetUserServiceContractUrl(serviceContract));
			}

			return sb.ToString();
		}

		#endregion

		/// <summary>
		///	Gets an IncidentNotificationRecipient which defines who should be notified.
		/// </summary>
		/// <returns>
		///	An IncidentNotificationRecipient which defines whom should be notified.
		/// </returns>
		public IncidentNotificationRecipient GetWhoToNotify(ServiceContractNotification notification)
		{
			IncidentNotificationRecipient whoToNotify = 0;

			// Each handled event reads its own mask from the contract; any other event, including
			// SendCustomerSatisfactionNotification, yields 0, which Send treats as nothing to do.
			switch ((int)notification.ServiceContractEvent)
			{
				case ServiceContractNotificationEvent.InitialSave:
					whoToNotify = notification.ServiceContract.WhoToNotifyOnInitialSave;
					break;
				case ServiceContractNotificationEvent.DurationChange:
					whoToNotify = notification.ServiceContract.WhoToNotifyOnDurationChange;
					break;
				case ServiceContractNotificationEvent.StatusChange:
					whoToNotify = notification.ServiceContract.WhoToNotifyOnStatusChange;
					break;
				case ServiceContractNotificationEvent.DecrementContract:
					whoToNotify = notification.ServiceContract.WhoToNotifyOnContractDecremented;
					break;
				case ServiceContractNotificationEvent.AutomatedReminder:
					whoToNotify = notification.ServiceContract.WhoToNotifyOnAutomatedReminder;
					break;
				default:
					whoToNotify = 0;
					break;
			}

			return whoToNotify;
		}
		#endregion
	}
}
