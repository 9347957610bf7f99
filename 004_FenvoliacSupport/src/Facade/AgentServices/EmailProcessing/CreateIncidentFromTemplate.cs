/*
 * Turns one received email into a saved incident. CreateIncident builds an escaped issue
 * description from the subject and body and loads the customer. If enabled, it gathers other
 * customers and reps to notify from the Cc and To lists. It then takes priority, status, assignee
 * and follow-up from the email account's defaults, or from the template given to the constructor.
 * After IncidentService.Save it writes default custom field values, audit and customer history,
 * the correspondence and its attachments. Last, it sends a new-incident notification unless the
 * sender or subject is flagged as automated, as the reply-to address or as an email loop.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using System.Text;

using Fenvolia.Data.Access;
using Fenvolia.Exceptions;
using Fenvolia.LoggingManagement;
using Fenvolia.Util;
using Fenvolia.Web.Html;

using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Facade.Services;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.DomainObjects;

namespace Fenvolia.cSupport.Facade.AgentServices.EmailProcessing
{
	/// <summary>
	/// Creates incidents from received email, optionally using an incident template.
	/// </summary>
	internal class CreateIncidentFromTemplate
	{
		#region Constants

		/// <summary>
		/// Audit history texts. The template variant ends in a dash because CreateIncident appends
		/// " using template " or " using auto-close template " and the template name after it. The
		/// three "Set" texts are format strings filled with the saved incident's priority, status
		/// label and customer display name.
		/// </summary>
		private const string HISTORY_INCIDENT_CREATED = @"- New incident created <b>From:</b> Email";
		private const string HISTORY_INCIDENT_CREATED_WITH_TEMPLATE = @"- New incident created <b>From:</b> Email -";
		private const string AUDIT_HISTORY_INITIAL_CUSTOMER = @"- Set Customer <b>To:</b> {0}.";
		private const string AUDIT_HISTORY_INITIAL_PRIORITY = @"- Set Priority <b>To:</b> {0}.";
		private const string AUDIT_HISTORY_INITIAL_STATUS = @"- Set Status <b>To:</b> {0}.";

		#endregion

		#region Fields

		/// <summary>
		/// Template for every incident this instance creates. When it is null, CreateIncident uses
		/// the email account's defaults. Otherwise the template's priority, mapping, category,
		/// description, resolution, follow-up, routing and open or closed status are copied onto
		/// the new incident.
		/// </summary>
		private Fenvolia.cSupport.Entities.IncidentTemplate template;

		#endregion

		#region Constructors

		/// <summary>
		/// Default constructor.
		/// </summary>
		public CreateIncidentFromTemplate()
			: this(null)
		{
		}

		/// <summary>
		/// Constructor to initialize incident template.
		/// </summary>
		/// <param name="template"></param>
		public CreateIncidentFromTemplate(Fenvolia.cSupport.Entities.IncidentTemplate template)
		{
			// The default constructor passes null here, so an instance built without arguments
			// creates incidents only from the email account's defaults.
			this.template = template;
		}

		#endregion

		#region Methods

		/// <summary>
		/// Used on the subject and on the plain-text body before they enter the issue description,
		/// which CreateIncident then stores with &lt;br /&gt; markup.
		/// </summary>
		private static string EncodeText(string text)
		{
			if (string.IsNullOrEmpty(text))
			{
				return text;
			}
			// The ampersand is replaced first so that the entities added after it are not encoded
			// a second time. For example "a<b" becomes "a&lt;b". A null or empty text is returned
			// unchanged.
			return text.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;").Replace("\"", "&quot;");
		}

		/// <summary>
		/// Returns the identifier of the first customer whose stored email, trimmed on both sides,
		/// equals the trimmed address. Returns 0 when none matches, and callers treat only values
		/// above 0 as a match.
		/// </summary>
		private int GetCustomerIDForEmail(string emailAddress)
		{
			// check if to contact is a customer of ours
			EntityQuery query = new EntityQuery();
			EntityQuery.SearchFilterCriteria criteria = new EntityQuery.SearchFilterCriteria();
			criteria.Condition = EntityQuery.SearchFilterCondition.Is;
			criteria.PropertyName = "EmailAddress";
			criteria.Value = emailAddress;
			// The where clause is built as text, so each single quote in the address is doubled to
			// keep it inside the quoted literal; for example a'b becomes 'a''b'.
			query.CustomWhereCondition = string.Format("LTRIM(RTRIM(EMAIL)) = '{0}'", emailAddress.Trim().Replace("'", "''"));
			CustomerCollection customerCollection = 
				CustomerCollectionService.Get(query, new CustomerLoadSpan(), false);
			// When several customers share the address, only the first one returned is used.
			if (customerCollection.Count > 0)
			{ // is a customer
				return customerCollection[0].Identifier;
			} // if contact is a customer

			return 0;
		}

		/// <summary>
		/// Handles sending notifications for incidents, changes and problems
		/// </summary>
		/// <param name="workItem"></param>
		/// <param name="correspondence"></param>
		/// <param name="sendersAddress"></param>
		/// <param name="sendNotificationToSender"></param>
		/// <param name="sendNotificationToAssignee"></param>
		private void SendNotifications(ICorrespondenceContainer workItem, Fenvolia.cSupport.Entities.Correspondence correspondence,
			System.Net.Mail.MailAddress sendersAddress, bool sendNotificationToSender, bool sendNotificationToAssignee)
		{
			// For an Incident work item, its assignee, customer, number, status type and
			// resolution are marked for loading, because the notification data below reads them.
			// For other types itemType stays empty, so the log messages below then name no item
			// type.
			IncidentNotificationService sndInc = new IncidentNotificationService();
			Incident incident = new Incident();
			string itemType = string.Empty;
			if (workItem is Incident)
			{
				itemType = "Incident";
				incident = workItem as Incident;
				incident.LoadSpan.Assignee.Load = true;
				incident.LoadSpan.Customer.Load = true;
				incident.LoadSpan.Number.Load = true;
				incident.LoadSpan.Status.Type.Load = true;
				incident.LoadSpan.IssueResolution.Load = true;
			}
			
			// The notification data is filled only for incidents. Change, purchase and problem
			// items pass their values straight to their own notification services further down.
			IncidentNotification incidentData = new IncidentNotification();
			if (workItem is Incident)
			{
				incidentData.EventType = IncidentNotifcationEvent.NewFromEmail;
				incidentData.CurrentRep = incident.Assignee;
				incidentData.Customer = incident.Customer;
				incidentData.Incident = incident;
				incidentData.IncidentNumber = incident.Number;
				incidentData.IncidentResolution = incident.IssueResolution;
				incidentData.Message = correspondence.Body;
				incidentData.EmailSenderAddress = sendersAddress.Address;
				incidentData.SendNotficationToAssignee = sendNotificationToAssignee;
				incidentData.SendNotificationToSender = sendNotificationToSender;
			}

			// These checks run in order and each returns early, so no notification of any kind is
			// sent once one matches: sender is the global reply-to address, sender is a known
			// automated address, subject matches a known automated message, or sender is flagged
			// for an email loop. Only the first matching reason is published, at medium priority.
			using (InboundEmailAddressProxyService inEmailProxySvc = new InboundEmailAddressProxyService())
			{
				if (inEmailProxySvc.IsGlobalReplyToAddress(sendersAddress.Address))
				{
					ExceptionManager.Publish(new Fenvolia.Exceptions.FenvoliaException(string.Format("Email Processing agent error." +
						"{0}The {1} Updated From Email notification will not be sent for {3} number {2}.{0}" +
						"Reason: The configured email notification reply-to address is the same as the address of the sender.",
						Environment.NewLine, itemType, workItem.Number, itemType.ToLower())), ExceptionPriority.Medium);
					return;
				}
				else if (inEmailProxySvc.IsAutomatedEmailAddress(sendersAddress.ToString()))
				{
					ExceptionManager.Publish(new Fenvolia.Exceptions.FenvoliaException(string.Format("Email Processing agent error." +
						"{0}The {1} Updated From Email notification will not be sent for {4} number {2}.{0}" +
						"Reason: The From address ({3}) is a known automated email sender.",
						Environment.NewLine, itemType, workItem.Number, sendersAddress, itemType.ToLower())), ExceptionPriority.Medium);
					return;
				}
				else if (inEmailProxySvc.IsAutomatedEmailSubject(correspondence.Subject))
				{
					ExceptionManager.Publish(new Fenvolia.Exceptions.FenvoliaException(string.Format("Email Processing agent error." +
						"{0}The {1} Updated From Email notification will not be sent for {4} number {2}.{0}" +
						"Reason: The subject ({3}) contains a known automated message.",
						Environment.NewLine, itemType, workItem.Number, correspondence.Subject, itemType.ToLower())), ExceptionPriority.Medium);
					return;
				}
				else if (inEmailProxySvc.IsPersistantEmailLoop(sendersAddress.Address))
				{
					ExceptionManager.Publish(new Fenvolia.Exceptions.FenvoliaException(string.Format("Email Processing agent error." +
						"{0}The {1} Updated From Email notification will not be sent for {3} number {2}.{0}" +
						"Reason: The has been flagged for causing an email loop.",
						Environment.NewLine, itemType, workItem.Number, itemType.ToLower())), ExceptionPriority.Medium);
					return;
				}
			}

			// Any exception raised while sending is published here and not rethrown, so a failed
			// notification never reaches the caller.
			try
			{
				if (workItem is Incident)
				{
					sndInc.SendNotification(incidentData);
				}
				else if (workItem is Change)
				{
					// Changes get two sends, the assignee-update event and then the
					// customer-update event, each with the same body, sender and both flags.
					// Purchases below follow the same pattern.
					ChangeNotificationService sndChange = new ChangeNotificationService();
					sndChange.SendNotification(ChangeNotificationEvent.AssigneeUpdateFromEmail, workItem as Change, correspondence.Body, sendersAddress.Address, sendNotificationToSender, sendNotificationToAssignee);
					sndChange.SendNotification(ChangeNotificationEvent.CustomerUpdateFromEmail, workItem as Change, correspondence.Body, sendersAddress.Address, sendNotificationToSender, sendNotificationToAssignee);
				}
				else if (workItem is Purchase)
				{
					PurchaseNotificationService sndPurchase = new PurchaseNotificationService();
					sndPurchase.SendNotification(PurchaseNotificationEvent.AssigneeUpdateFromEmail, workItem as Purchase, correspondence.Body, sendersAddress.Address, sendNotificationToSender, sendNotificationToAssignee);
					sndPurchase.SendNotification(PurchaseNotificationEvent.CustomerUpdateFromEmail, workItem as Purchase, correspondence.Body, sendersAddress.Address, sendNotificationToSender, sendNotificationToAssignee);
				}
				else if (workItem is Problem)
				{
					/// Send new notification settings.
					if (sendNotificationToSender || sendNotificationToAssignee)
					{
						// Problem notifications are built only when at least one flag is set. The
						// load span marks every field the messages read: the addresses of the
						// assignee, the old assignee and their first and second reps to notify,
						// plus the author, the initiating rep and the problem's descriptive
						// fields, asset owners and linked incidents' customers.
						ProblemNotificationLoadSpan ls = new ProblemNotificationLoadSpan(true);
						ls.Assignee.EmailAddress.Load = true;
						ls.Assignee.PagerAddress.Load = true;
						ls.Assignee.FirstRepToNotify.EmailAddress.Load = true;
						ls.Assignee.SecondRepToNotify.EmailAddress.Load = true;
						ls.Author.EmailAddress.Load = true;
						ls.OldAssignee.EmailAddress.Load = true;
						ls.OldAssignee.PagerAddress.Load = true;
						ls.OldAssignee.FirstRepToNotify.EmailAddress.Load = true;
						ls.OldAssignee.SecondRepToNotify.EmailAddress.Load = true;
						ls.InitiatingSupportRep.EmailAddress.Load = true;
						ls.Problem.ShortDescription.Load = true;
						ls.Problem.CreatedDate.Load = true;
						ls.Problem.Priority.Load = true;
						ls.Problem.Number.Load = true;
						ls.Problem.LongDescription.Load = true;
						ls.Problem.WorkAround.Load = true;
						ls.Problem.RootCause.Load = true;
						ls.Problem.Resolution.Load = true;
						ls.Problem.Urgency.Name.Load = true;
						ls.Problem.Impact.Name.Load = true;
						ls.Problem.Author.Load = true;
						ls.Problem.Assignee.DisplayName.Load = true;
						ls.Problem.Assets.Owners.DisplayName.Load = true;
						ls.Problem.Assets.Owners.EmailAddress.Load = true;
						ls.Problem.AssociatedIncidents.Customer.DisplayName.Load = true;
						ls.Problem.AssociatedIncidents.Customer.EmailAddress.Load = true;

						ProblemNotificationService sndNotification = new ProblemNotificationService();
						ProblemNotification notification = new ProblemNotification(0, ls);

						// Sender and assignee get separate notifications, each built fresh from
						// the same load span. The sender's uses UpdatedByCustomer. The assignee's
						// uses UpdatedByAssignee and also carries the problem's assignee. When
						// both flags are true, both are sent.
						if (sendNotificationToSender)
						{
							notification = new ProblemNotification(0, ls);
							notification.Problem = new Problem(workItem.Identifier, ls.Problem);
							notification.Message = correspondence.Body;
							notification.EmailSenderAddress = sendersAddress.Address;
							notification.ProblemEvent = ProblemNotificationEvent.UpdatedByCustomer;
							notification.Author = notification.Problem.Author;
							try
							{
								// If reading the current support rep throws, the error is ignored
								// and InitiatingSupportRep stays unset, so the notification is
								// still sent.
								notification.InitiatingSupportRep = CurrentRepProxyService.SupportRepresentative;
							}
							catch
							{
							}

							sndNotification.Send(notification);
						}

						if (sendNotificationToAssignee)
						{
							notification = new ProblemNotification(0, ls);
							notification.Problem = new Problem(workItem.Identifier, ls.Problem);
							notification.Message = correspondence.Body;
							notification.EmailSenderAddress = sendersAddress.Address;
							notification.ProblemEvent = ProblemNotificationEvent.UpdatedByAssignee;

							notification.Author = notification.Problem.Author;
							try
							{
								notification.InitiatingSupportRep = CurrentRepProxyService.SupportRepresentative;
							}
							catch
							{
							}

							notification.Assignee = notification.Problem.Assignee;
							sndNotification.Send(notification);
						}
					}
				}
			}
			catch (Exception ex)
			{
				ExceptionManager.Publish(ex);
			}
		}

		/// <summary>
		/// Creates, saves and announces one incident for customerID from the received
		/// correspondence, using the account chosen by emailAccountIdentifier for defaults and
		/// routing. The order matters. The incident is saved before custom fields, history,
		/// correspondence and attachments are written, because those steps pass the incident or its
		/// Identifier. Subject, Body, Cc and To of the correspondence are read without null checks.
		/// </summary>
		public void CreateIncident(int customerID, Fenvolia.cSupport.Entities.Correspondence correspondence,
			AttachmentCollection attachmentCollection, System.Net.Mail.MailAddress senderAddress, int emailAccountIdentifier)
		{
			// The account load span pulls the default mapping's impact, urgency and priority and
			// the default status label and type. The non-template branch copies these onto the
			// incident.
			EmailServerAccountLoadSpan accountLoadSpan = new EmailServerAccountLoadSpan(true);
			accountLoadSpan.DefaultMapping.Impact.Name.Load = true;
			accountLoadSpan.DefaultMapping.Urgency.Name.Load = true;
			accountLoadSpan.DefaultMapping.Priority.Load = true;
			accountLoadSpan.DefaultStatus.Label.Load = true;
			accountLoadSpan.DefaultStatus.Type.Load = true;
			EmailServerAccount account = EmailServerAccountService.Get(emailAccountIdentifier, accountLoadSpan);

			IncidentRoutingService svcRoute = new IncidentRoutingService();

			StringBuilder history = new StringBuilder();
			StringBuilder historyCustEntry = new StringBuilder();

			Incident incident = new Incident();

			HistoryEntryData historyDataAudit = new HistoryEntryData();
			HistoryEntryData historyDataCustomer = new HistoryEntryData();

			StringBuilder issueDescription = new StringBuilder();
			// With IncludeSubject on, the subject gets a label prefix; otherwise it is added bare.
			// An empty subject adds nothing either way.
			if (account.IncludeSubject)
			{
				if (correspondence.Subject.Length > 0)
				{
					issueDescription.AppendFormat("EMAIL SUBJECT: {0}", EncodeText(correspondence.Subject));
				}
			}
			else
			{
				if (correspondence.Subject.Length > 0)
				{
					issueDescription.Append(EncodeText(correspondence.Subject));
				}
			}

			if (account.IncludeBody)
			{
				// A body made only of <br> tags counts as empty and is skipped. Otherwise it is
				// converted to plain text, escaped and added after a line break. For example,
				// subject "Help" and body "Printer down" with both flags on give "EMAIL SUBJECT:
				// Help", a new line, then "EMAIL BODY: Printer down".
				if (correspondence.Body.Replace("<br>", "").Length > 0)
				{
					issueDescription.Append(Environment.NewLine);
					issueDescription.Append("EMAIL BODY: ");
					issueDescription.Append(EncodeText(HtmlDocument.ConvertHtmlToPlainText(correspondence.Body)));
				}
			}
			else
			{
				if (correspondence.Body.Replace("<br>", "").Length > 0)
				{
					issueDescription.Append(Environment.NewLine);
					issueDescription.Append(EncodeText(HtmlDocument.ConvertHtmlToPlainText(correspondence.Body)));
				}
			}
			// Only display name and company are loaded. The display name is later written into the
			// audit history.
			CustomerLoadSpan custLoadSpan = new CustomerLoadSpan(false);
			custLoadSpan.DisplayName.Load = true;
			custLoadSpan.Company.Load = true;

			incident.Customer = CustomerService.Get(customerID, custLoadSpan);
			// The guid and unique number are assigned before any history is built, since every
			// history entry is keyed by incident.Number.
			incident.Guid = Guid.NewGuid();
			incident.Number = UniqueNumberGenerator.GetUniqueNumber();

			// Other recipients are collected only when the global others-to-notify feature and the
			// account's append option are both on. Addresses are split on commas and semicolons
			// with empty pieces dropped, so "a;b,,c" yields three entries.
			if (SysConfig.Global.OthersToNotifyEnabled && account.AppendAdditionalAddressesToOTN)
			{
				// Check to persion to notfy
				CustomerLoadSpan custOTNLoadSpan = new CustomerLoadSpan(false);
				custOTNLoadSpan.DisplayName.Load = true;
				int custIDToNotify = 0;
				foreach (string to in correspondence.Cc.Split(new char[2] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries))
				{
					to.Trim();

					// check if to contact is a customer of ours
					custIDToNotify = this.GetCustomerIDForEmail(to);
					// One address can match both a customer and a rep, and it is then added to
					// both lists. The Contains checks keep an address repeated across Cc and To
					// from adding the same customer or rep again.
					if (custIDToNotify > 0 && !incident.OtherCustomersToNotify.Contains(new Customer(custIDToNotify)))
					{ // is a customer
						incident.OtherCustomersToNotify.Add(new Customer(custIDToNotify, custOTNLoadSpan));
					} // if contact is a customer

					// check if to contact is a rep
					SupportRepresentativeLoadSpan repOTNLoadSpan = new SupportRepresentativeLoadSpan(false);
					repOTNLoadSpan.DisplayName.Load = true;
					Fenvolia.cSupport.Entities.SupportRepresentative repToNotify = SupportRepresentativeService.Get(to, repOTNLoadSpan);
					// A rep returned with IsNew set is treated as no match for the address and is
					// not added.
					if (!repToNotify.IsNew)
					{ // is a rep
						if (!incident.OtherRepsToNotify.Contains(repToNotify))
						{
							incident.OtherRepsToNotify.Add(repToNotify);
						}
					} // if contact is a rep
				} // for each post item to

				foreach (string to in correspondence.To.Split(new char[2] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries))
				{
					// The To list skips the account's own Username, compared exactly, so the
					// receiving mailbox is not looked up as a customer or rep. Cc entries get no
					// such check.
					if (to != account.Username)
					{
						// check if to contact is a customer of ours
						custIDToNotify = this.GetCustomerIDForEmail(to);
						if (custIDToNotify > 0 && !incident.OtherCustomersToNotify.Contains(new Customer(custIDToNotify)))
						{ // is a customer
							incident.OtherCustomersToNotify.Add(new Customer(custIDToNotify, custOTNLoadSpan));
						} // if contact is a customer

						// check if to contact is a rep
						SupportRepresentativeLoadSpan repOTNLoadSpan = new SupportRepresentativeLoadSpan(false);
						repOTNLoadSpan.DisplayName.Load = true;
						Fenvolia.cSupport.Entities.SupportRepresentative repToNotify = SupportRepresentativeService.Get(to, repOTNLoadSpan);
						if (!repToNotify.IsNew)
						{ // is a rep
							if (!incident.OtherRepsToNotify.Contains(repToNotify))
							{
								incident.OtherRepsToNotify.Add(repToNotify);
							}
						} // if contact is a rep
					}
				}
			}

			// Get incident custom number config
			IncidentCustomNumberConfig incidentCustomNumberConfig = IncidentCustomNumberConfigService.Get(1,
				new IncidentCustomNumberConfigLoadSpan(true));

			// Check if configuration is enabled and set to autogenerate
			if (incidentCustomNumberConfig.Enable && incidentCustomNumberConfig.AutoGenerate)
			{
				// Get Incident Custom Number
				incident.CustomNumber = IncidentCustomNumberConfigService.GetIncidentCustomNumber();
			}

			// Order matters here. CRLF pairs become "<br />" first, then every "<br />" and "<br>"
			// gets one CRLF appended, so each break ends with exactly one line break. For example
			// "a\r\nb<br>c" becomes "a<br />\r\nb<br />\r\nc". A line holding only a non-breaking
			// space is then written as the "&nbsp;" entity.
			incident.IssueDescription = issueDescription.ToString().Replace("\r\n", "<br />").Replace("<br />", "<br />\r\n")
				.Replace("<br>", "<br />\r\n").Replace("<br />\r\n\u00A0<br />\r\n", "<br />\r\n&nbsp;<br />\r\n");
			// Author and ModifiedBy are empty rep objects, and the created, last escalation and
			// modified dates all share one timestamp.
			incident.Author = new Fenvolia.cSupport.Entities.SupportRepresentative();
			incident.ModifiedBy = new Fenvolia.cSupport.Entities.SupportRepresentative();
			incident.CreatedDate = DateTime.Now;
			incident.LastEscalationDate = incident.CreatedDate;
			incident.ModifiedDate = incident.CreatedDate;
			incident.Source = IncidentSource.Email;
			incident.LoadSpan.CurrentSlaMatrix.Load = true;
			incident.LoadSpan.EmailServerAccount.Load = true;
			incident.LoadSpan.AssigneeTimelineEvents.Load = true;
			incident.LoadSpan.CategoryTimelineEvents.Load = true;
			incident.LoadSpan.PriorityTimelineEvents.Load = true;
			incident.LoadSpan.StatusTimelineEvents.Load = true;

			// With short descriptions enabled, the raw subject is stored here without the escaping
			// applied to the issue description.
			if (SysConfig.Incident.Features.ShortDescriptionEnabled)
			{
				incident.ShortDescription = correspondence.Subject;
			}

			// The audit entry has RepID 0 and is not editable. Its Entry text is filled only after
			// the save.
			historyDataAudit.DateCreated = incident.CreatedDate;
			historyDataAudit.IncidentNumber = incident.Number;
			historyDataAudit.IsEditable = false;
			historyDataAudit.RepID = 0;

			// Without a template, the account supplies priority and status. When mapping is
			// enabled, the mapped priority replaces the account priority and impact and urgency
			// are added. Only this branch gives the customer history entry any text.
			if (this.template == null)
			{
				history.Append(HISTORY_INCIDENT_CREATED);
				historyCustEntry.Append(@"-New incident created.");

				incident.Priority = account.DefaultPriority;
				incident.Status = account.DefaultStatus;

				if (SysConfig.Incident.Features.MappingEnabled)
				{
					incident.Priority = account.DefaultMapping.Priority;
					incident.Impact = account.DefaultMapping.Impact;
					incident.Urgency = account.DefaultMapping.Urgency;
				}

				if (SysConfig.Incident.Followup.Enabled)
				{
					// Follow-up is set a configured number of days from now; for example, 3 days
					// gives the current time plus 3 days.
					incident.FollowupDate = DateTime.Now.AddDays(SysConfig.Incident.Followup.Days);
				}

				// The assignee comes from the account's routing. The SLA and routing load flags
				// below are set the same way in both branches.
				svcRoute.SetIncidentAssignee(incident, account);

				incident.LoadSpan.EffectiveSla.LoadAllProperties();
				incident.LoadSpan.SlaClosureNotificationStatus.Load = true;
				incident.LoadSpan.Source.Load = true;
				incident.LoadSpan.MissedEmergencyEscalationsCount.Load = true;
				incident.LoadSpan.EffectiveSla.Name.Load = true;
				incident.LoadSpan.AutoRouteLevel.Load = true;
			} // if not template
			else 
			{
				// The template branch marks the template's fields for loading and routes by the
				// template first. If that leaves the assignee with IsNew set, the account routing
				// is used as a fallback.
				history.Append(HISTORY_INCIDENT_CREATED_WITH_TEMPLATE);

				incident.Template = this.template;
				incident.LoadSpan.Template.Name.Load = true;
				incident.LoadSpan.Template.AutoRecordTime.Load = true;
				incident.LoadSpan.Template.AutoClose.Load = true;
				incident.LoadSpan.Template.DaysToFollowup.Load = true;
				incident.LoadSpan.Template.IssueResolution.Load = true;
				incident.LoadSpan.Template.IssueDescription.Load = true;
				incident.LoadSpan.Template.Priority.Load = true;
				incident.LoadSpan.Template.DefaultMapping.Priority.Load = true;
				incident.LoadSpan.Template.DefaultMapping.Urgency.Load = true;
				incident.LoadSpan.Template.DefaultMapping.Impact.Load = true;

				incident.LoadSpan.EffectiveSla.LoadAllProperties();
				incident.LoadSpan.SlaClosureNotificationStatus.Load = true;
				incident.LoadSpan.Source.Load = true;
				incident.LoadSpan.MissedEmergencyEscalationsCount.Load = true;
				incident.LoadSpan.EffectiveSla.Name.Load = true;
				incident.LoadSpan.AutoRouteLevel.Load = true;

				incident.LoadSpan.Template.RouteMethod.Load = true;
				incident.LoadSpan.Template.LoadBalancedRouteGroup.Load = true;
				incident.LoadSpan.Template.LoadBalancedRouteLocation.Load = true;
				incident.LoadSpan.Template.Category.Load = true;
				incident.LoadSpan.Template.Assignee.Load = true;
				incident.LoadSpan.Template.AssigneeGroup.Load = true;
				incident.LoadSpan.Template.FollowupEnabled.Load = true;
				
				svcRoute.SetIncidentAssigneeFromTemplate(template, incident);
				if ( incident.Assignee.IsNew ) 
				{
					svcRoute.SetIncidentAssignee(incident, account);
				}
				
				// When mapping is enabled, the template's mapped priority overwrites this priority
				// and urgency and impact are added, as in the non-template branch.
				incident.Priority = this.template.Priority;
				
				if (SysConfig.Incident.Features.MappingEnabled)
				{
					incident.Priority = this.template.DefaultMapping.Priority;
					incident.Urgency = this.template.DefaultMapping.Urgency;
					incident.Impact = this.template.DefaultMapping.Impact;
				}
				
				if ( SysConfig.Incident.Categories.Enabled ) 
				{
					// The category also decides, after the save, which category custom field
					// collections supply default values.
					incident.Category = this.template.Category;
				}

				// The template description goes first, then a line holding only a non-breaking
				// space, then the email text. When the email produced no description, the template
				// description is not applied and the description stays empty.
				if ( incident.IssueDescription != null && incident.IssueDescription.Length > 0 ) 
				{
					incident.IssueDescription = this.template.IssueDescription + "<br />\r\n&nbsp;<br />\r\n" +
						incident.IssueDescription;
				}
				incident.IssueResolution = this.template.IssueResolution;

				// With follow-up enabled globally, the template decides: DaysToFollowup days from
				// now, or DateTime.MinValue to leave no follow-up. With follow-up disabled
				// globally, the date is not touched.
				if ( SysConfig.Incident.Followup.Enabled && this.template.FollowupEnabled ) 
				{
					incident.FollowupDate = DateTime.Now.AddDays(this.template.DaysToFollowup); 
				}
				else if ( SysConfig.Incident.Followup.Enabled && !this.template.FollowupEnabled ) 
				{
					incident.FollowupDate = DateTime.MinValue; 
				}

				int statusToSet = 0;
				bool autoCloseSet = false, autoTimeRecorded = false;
				autoCloseSet = this.template.AutoClose;
				autoTimeRecorded = this.template.AutoRecordTime;

				// An auto-close template closes the incident at its creation time, names the
				// template's assignee as closer and uses the template's closed status. Otherwise
				// the template's open status is used.
				if ( autoCloseSet ) 
				{
					incident.ClosedDate = incident.CreatedDate;
					incident.ClosedBy = this.template.Assignee;

					statusToSet = this.template.ClosedStatus.Identifier;

					if ( autoTimeRecorded ) 
					{
						// Time worked is stored in minutes, so 1 hour and 30 minutes gives 90.
						// This entry is saved as rep history under the assignee before the
						// incident itself is saved. RepID is then reset to 0 so the later audit
						// entry has no rep.
						historyDataAudit.TimeWorked = (this.template.TimeWorkedHours * 60) + this.template.TimeWorkedMinutes;
						string hoursToRecord = this.template.TimeWorkedHours.ToString();
						string minsToRecord = this.template.TimeWorkedMinutes.ToString();
						historyDataAudit.Entry = string.Format("- Recorded {0} hour(s) and {1} minute(s) of time worked.",
							hoursToRecord, minsToRecord);
						historyDataAudit.RepID = incident.Assignee.Identifier;
						using (HistoryProxyService historyProxy = new HistoryProxyService())
						{
							historyProxy.SaveEntryToHistory(HistoryTypes.IncidentRep, historyDataAudit);
						}
						historyDataAudit.RepID = 0;
					}

					history.Append(" using auto-close template ");
				}
				else 
				{
					statusToSet = this.template.OpenStatus.Identifier;
					history.Append(" using template ");
				}

				// Only a positive status identifier is looked up. With 0, Status keeps whatever
				// value it already had.
				if ( statusToSet > 0 ) 
				{
					IncidentStatusLoadSpan statusLoadSpan = new IncidentStatusLoadSpan(false);
					statusLoadSpan.Type.Load = true;
					incident.Status = IncidentStatusService.Get(statusToSet, statusLoadSpan);
				}

				// For a template named Printer, the audit text now reads "- New incident created
				// <b>From:</b> Email - using template Printer".
				history.Append(this.template.Name);
			} // if template
			incident.RouteCount = 0;
			incident.PreviousAssignee = new Fenvolia.cSupport.Entities.SupportRepresentative(incident.Assignee.Identifier);

			// Any exception from assigning the account is swallowed so the save below still runs.
			try
			{
				incident.EmailServerAccount = account;
			}
			catch
			{
			}
			
			IncidentService.Save(incident);

			// Status label is marked for loading after the save because the audit text below reads
			// incident.Status.Label.
			incident.LoadSpan.Status.Label.Load = true;

			// Custom field defaults are written after the save, since PopulateDefaultCustomFields
			// passes incident.Identifier and the category set above.
			this.PopulateDefaultCustomFields(incident);

			// The audit text ends with a period, then the Set Priority, Set Status and Set
			// Customer lines, separated by CRLF.
			history.Append(".\r\n");
			history.AppendFormat(AUDIT_HISTORY_INITIAL_PRIORITY, incident.Priority.ToString());
			history.Append("\r\n");
			history.AppendFormat(AUDIT_HISTORY_INITIAL_STATUS, incident.Status.Label);
			history.Append("\r\n");
			history.AppendFormat(AUDIT_HISTORY_INITIAL_CUSTOMER, incident.Customer.DisplayName);
			historyDataAudit.Entry = history.ToString();

			using (HistoryProxyService historyProxy = new HistoryProxyService())
			{
				historyProxy.SaveEntryToHistory(HistoryTypes.IncidentAudit, historyDataAudit);
			}

			historyDataAudit = null;

			historyDataCustomer.DateCreated = incident.CreatedDate;
			historyDataCustomer.IncidentNumber = incident.Number;
			// historyCustEntry only holds text in the non-template branch, so with a template this
			// customer entry is saved with empty text.
			historyDataCustomer.Entry = historyCustEntry.ToString();

			using (HistoryProxyService historyProxy = new HistoryProxyService())
			{
				historyProxy.SaveEntryToHistory(HistoryTypes.IncidentCustomer, historyDataCustomer);
			}
			historyDataCustomer = null;

			// The correspondence is marked received, given a new guid and saved against the
			// incident before its attachments, because AttachmentService.Save takes the
			// correspondence.
			correspondence.Type = CorrespondenceType.Received;
			correspondence.Guid = Guid.NewGuid();

			CorrespondenceService.Save(correspondence, incident);

			// The received-correspondence audit records whether the email carried any attachment
			// other than the generated body and header files.
			bool attachmentExisted = this.NonSystemAttachmentExists(attachmentCollection);

			CorrespondenceService.AuditReceivedCorrespondence(correspondence, incident, attachmentExisted);

			foreach (Attachment attachment in attachmentCollection)
			{
				try
				{
					// An ArgumentException for one attachment is logged with the email's To, From
					// and Subject and the file name, and the loop moves on to the next attachment.
					// Other exceptions are not caught here.
					AttachmentService.Save(attachment, correspondence);
				}
				catch (ArgumentException argEx)
				{
					NameValueCollection nvc = new NameValueCollection();
					nvc.Add("To", correspondence.To);
					nvc.Add("From", correspondence.From);
					nvc.Add("Subject", correspondence.Subject);
					nvc.Add("Attachment File", attachment.Name);
					LoggingManager.Publish(ExceptionManager.BuildMessage(argEx), nvc);
				}
			}

			// Both SLA recipient settings are marked for loading before the condition below reads
			// them.
			incident.LoadSpan.EffectiveSla.EmailIncidentCreateWhoToNotify.Load = true;
			incident.LoadSpan.EffectiveSla.IncidentClosureWhoToNotify.Load = true;

			///Send a new incident email notification
			if (incident.EffectiveSla.EmailIncidentCreateWhoToNotify != IncidentNotificationRecipient.None ||
				(incident.Status.Type == IncidentStatusTypes.Closed && incident.EffectiveSla.IncidentClosureWhoToNotify !=
				IncidentNotificationRecipient.None))
			{
				// The notification goes out when the SLA names recipients for email-created
				// incidents, or when an auto-closed incident has closure recipients. The same four
				// sender and subject checks as in SendNotifications suppress it, and only the
				// first matching reason is published.
				using (InboundEmailAddressProxyService inEmailProxySvc = new InboundEmailAddressProxyService())
				{
					if (inEmailProxySvc.IsGlobalReplyToAddress(senderAddress.Address))
					{
						ExceptionManager.Publish(new Fenvolia.Exceptions.FenvoliaException(string.Format("Email Processing agent error." +
							"{0}The {1} notification will not be sent for incident number {2}.{0}" +
							"Reason: The configured email notification reply-to address is the same as the address of the sender.",
							Environment.NewLine, "Incident Created from Email", incident.Number)), ExceptionPriority.Medium);
					}
					else if (inEmailProxySvc.IsAutomatedEmailAddress(senderAddress.ToString()))
					{
						ExceptionManager.Publish(new Fenvolia.Exceptions.FenvoliaException(string.Format("Email Processing agent error." +
							"{0}The {1} notification will not be sent for incident number {2}.{0}" +
							"Reason: The From address ({3}) is a known automated email sender.",
							Environment.NewLine, "Incident Created from Email", incident.Number, senderAddress)), ExceptionPriority.Medium);
					}
					else if (inEmailProxySvc.IsAutomatedEmailSubject(correspondence.Subject))
					{
						ExceptionManager.Publish(new Fenvolia.Exceptions.FenvoliaException(string.Format("Email Processing agent error." +
							"{0}The {1} notification will not be sent for incident number {2}.{0}" +
							"Reason: The subject ({3}) contains a known automated message.",
							Environment.NewLine, "Incident Created from Email", incident.Number, correspondence.Subject)), ExceptionPriority.Medium);
					}
					else if (inEmailProxySvc.IsPersistantEmailLoop(senderAddress.Address))
					{
						ExceptionManager.Publish(new Fenvolia.Exceptions.FenvoliaException(string.Format("Email Processing agent error." +
							"{0}The {1} notification will not be sent for incident number {2}.{0}" +
							"Reason: The From address ({3}) has been flagged for causing an email loop.",
							Environment.NewLine, "Incident Created from Email", incident.Number, senderAddress.Address)), ExceptionPriority.Medium);
					}
					else
					{
						// The created and closed notifications are sent in separate try blocks, so
						// a failure in the first is published and does not stop the second. The
						// closed notification is sent only when the status type is Closed.
						IncidentNotificationService snd = new IncidentNotificationService();
						try
						{
							snd.SendNotification(IncidentNotifcationEvent.NewFromEmail, incident);
						}
						catch (Exception ex)
						{
							ExceptionManager.Publish(ex);
						}
						try
						{
							if (incident.Status.Type == IncidentStatusTypes.Closed)
							{
								snd.SendNotification(IncidentNotifcationEvent.ClosedFromEmail, incident);
							}
						}
						catch (Exception ex)
						{
							ExceptionManager.Publish(ex);
						}
					}
				}
			}
		}

		/// <summary>
		/// Builds a CUSTOM_FIELD_VALUES table of field ID and default value pairs. It adds the
		/// incident custom field collection first, then the collection linked to each category in
		/// the incident's category ancestry, and saves all rows in one call. Rows are only
		/// appended, so a field found in several collections gets a row for each.
		/// </summary>
		private void PopulateDefaultCustomFields(Incident incident)
		{
			DataSet customFieldCollection, categoryTable;
			int customFieldCollectionID;
			DataSet customFieldValuesDataSet = new DataSet();
			DataTable custFieldValuesTable = customFieldValuesDataSet.Tables.Add("CUSTOM_FIELD_VALUES");
			custFieldValuesTable.Columns.AddRange(new DataColumn[]{new DataColumn("ID_FIELD", typeof(int)),
																	  new DataColumn("DATA", typeof(string))});

			using (CustomFieldProxyService customFieldProxy = new CustomFieldProxyService())
			{
				///Get the default values for fields in the Incidents Custom Field Collection and add them
				///to the collection to update.
				customFieldCollection = customFieldProxy.GetCustomFieldsInCollection(CustomCollectionType.INCIDENTS);
				LoadCustomFieldCollection(customFieldCollection, custFieldValuesTable);

				using (CategoryProxyService categoryProxy = new CategoryProxyService())
				{
					if (incident.Category != null)
					{
						///Get the default values for fields in the Custom Field Collection connected with
						///the category and add them to the collection to update
						categoryTable = categoryProxy.GetCategoryAncestory(incident.Category.Identifier);
						// Ancestry rows whose custom field collection ID is 0 or missing are
						// skipped.
						if (DataAccessHelper.DataSetContainsRows(categoryTable))
						{
							customFieldCollectionID = 0;
							foreach (DataRow row in categoryTable.Tables[0].Rows)
							{
								customFieldCollectionID = (int)DataAccessHelper.GetValueFromDataRow(row,
									"ID_CUSTOM_FIELD_COLLECTION", 0);
								if (customFieldCollectionID > 0)
								{
									customFieldCollection = customFieldProxy.GetCustomFieldsInCollection(customFieldCollectionID);
									LoadCustomFieldCollection(customFieldCollection, custFieldValuesTable);
								} //if valid custom field collection
							} //foreach row
						} //if valid category
					} //if incident.Category != null
				} //using category proxy

				///Save values.
				customFieldProxy.UpdateCustomFieldValues(incident.Number, CustomCollectionType.INCIDENTS,
				customFieldValuesDataSet, incident.Identifier);
			}
		}

		/// <summary>
		/// Returns first and last name joined by a space and trimmed. It falls back to the email
		/// when both names are blank, and returns an empty string when no customer row comes back;
		/// for example FNAME "A" and an empty LNAME give "A".
		/// </summary>
		private string GetCustomerDisplayName(int custID)
		{
			string email;
			email = "";
			DataSet custDs = null;

			using (CustomerProxyService customerSvc = new CustomerProxyService())
			{
				custDs = customerSvc.GetCustomerByID(custID.ToString());
			}

			if ( DataProxyService.DataSetContainsRows(custDs) ) 
			{
				DataRow custRow = custDs.Tables[0].Rows[0];
				email = (custRow["FNAME"].ToString() + " " + custRow["LNAME"].ToString()).Trim();
				if ( email == "" )
				{
					email = custRow["EMAIL"].ToString();
				}
			}
			return email;
		}

		/// <summary>
		/// Checks to see if the attachment collection contains any user added attachments.  These attachments will be
		/// ones that are not system generated (i.e. Htmlbody, rtfbody, txtbody, emailheaders).
		/// </summary>
		/// <param name="attachmentCollection">Collection of attachments.</param>
		/// <returns>True if at least 1 non-system generated attachment exisits.  False otherwise.</returns>
		private bool NonSystemAttachmentExists(AttachmentCollection attachmentCollection)
		{
			string attachmentName = string.Empty;
			bool nonSystemAttachmentFound = false;

			// Names are compared in lower case, so ALTERNATEDESCRIPTION.HTML also counts as
			// generated. The result is true once any other name is seen and false for an empty
			// collection.
			foreach (Attachment attachment in attachmentCollection)
			{
				attachmentName = attachment.Name.ToLower();

				if ((attachmentName != "alternatedescription.html") & (attachmentName != "alternatedescription.rtf") &
					(attachmentName != "alternatedescription.txt") & (attachmentName != "emailheaders.txt"))
				{
					nonSystemAttachmentFound = true;
				}
			}

			return nonSystemAttachmentFound;
		}

		/// <summary>
		/// Appends one row per field in the data set's first table, passing 0 and an empty string
		/// as the fallbacks for ID and DEFAULT_VALUE. A data set without rows adds nothing.
		/// </summary>
		private void LoadCustomFieldCollection(DataSet customFieldCollection,
			DataTable customFieldValuesTable)
		{
			if (DataAccessHelper.DataSetContainsRows(customFieldCollection))
			{
				foreach (DataRow row in customFieldCollection.Tables[0].Rows)
				{
					customFieldValuesTable.Rows.Add(new object[]{
																(int) DataAccessHelper.GetValueFromDataRow(row, "ID", 0), //field ID
																(string) DataAccessHelper.GetValueFromDataRow(row, "DEFAULT_VALUE", ""), //field Default Value
					                        
					                       });
				}
			}
		}
		#endregion
	}
}
