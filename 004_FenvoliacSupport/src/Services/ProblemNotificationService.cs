/*
 * Persists problem notification records through a provider and turns each notification into emails
 * for customers and support reps. Send is the entry point: GetWhoToNotify maps the event to a set
 * of recipient bits, taken from configuration or from flags on the notification.
 * SendCustomerEmails and SendSupportRepEmails then each walk the groups whose bits are set, and
 * any group that received mail is recorded in the problem's audit history. Each group's message
 * comes from a stored custom template when one exists for the event and recipient type; otherwise
 * it is built from the subject and body constants plus a details block chosen by flag bits. Send
 * failures gathered in the shared helper's error text during a run are raised as one exception at
 * the end.
 */
using System;
using System.Net;
using System.Text;

using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.DomainObjects;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;
using Fenvolia.cSupport.Utilities;
using SupportRepresentative = Fenvolia.cSupport.Entities.SupportRepresentative;

namespace Fenvolia.cSupport.Services
{
    /// <summary>
    /// Instance members share one NotificationServiceHelper, so one instance carries the error text
    /// of its latest Send. The persistence methods Get, Fill, Save and Delete are static and need
    /// no instance.
    /// </summary>
    public class ProblemNotificationService : ServiceBase
    {
        #region Constants

        /// <summary>
        /// In these format strings {0} appears only at line ends, while {1} onward fill the message
        /// text.
        /// </summary>
        private const string EMAIL_ERROR_MESSAGE = "Unable to send email to ({1}, {2}) for {3} notification.{0}Reason: {4}{0}";
        private const string EMAIL_LOOP_MESSAGE = "Email was not sent to ({1}, {2} ) for {3} notification.{0}Reason: The address has been flagged for causing an email loop.{0}";
        private const string EMAIL_GLOBAL_REPLY_TO_MESSAGE = "Email was not sent to ({1}, {2} ) for {3} notification.{0}Reason: The address is the same as the configured email notification reply-to address.{0}";

        /// <summary>
        /// Built-in subject and body pairs, one per event and audience. The REP texts are used by
        /// GetSupportRepEmail and the CUST texts by GetCustomerEmail, and the matching switch case
        /// there supplies each placeholder. Changing a placeholder count therefore means changing
        /// that case's arguments too.
        /// </summary>
        private const string ADD_WORK_HISTORY_REP_SUBJECT = "[iSupport] Work History Added to Problem {0}";
        private const string ADD_WORK_HISTORY_REP_BODY = "{0} added the following work history entry for Problem {1}.<br>{2}";
        private const string ADD_WORK_HISTORY_CUST_SUBJECT = "[iSupport] Work History Added to Problem {0}";
        private const string ADD_WORK_HISTORY_CUST_BODY = "{0} added the following work history entry for Problem {1}.<br>{2}";
        private const string REASSIGNMENT_REP_SUBJECT = "[iSupport] {0} Priority Problem Routed to {1}";
        private const string REASSIGNMENT_REP_BODY = "This {0} priority problem was assigned to {1} and has been routed to {2} on {3} at {4}.";
        private const string REASSIGNMENT_CUST_SUBJECT = "[iSupport] Problem Has Been Routed to {0}";
        private const string REASSIGNMENT_CUST_BODY = "This problem was assigned to {0} and has been routed to {1} on {2} at {3}.";
        private const string CREATED_REP_SUBJECT = "[iSupport] {0} Problem Created";
        private const string CREATED_REP_BODY = "This {0} priority problem was created on {1}.";
        private const string CREATED_CUST_SUBJECT = "[iSupport] New Problem Created";
        private const string CREATED_CUST_BODY = "This Problem record was created on {0}.";
        private const string WORKAROUND_IDENTIFIED_REP_SUBJECT = "[iSupport] Workaround Identified for Problem {0}";
        private const string WORKAROUND_IDENTIFIED_REP_BODY = "{0} entered the following workaround for Problem {1}:<br>{2}";
        private const string WORKAROUND_IDENTIFIED_CUST_SUBJECT = "[iSupport] Workaround Identified for Problem {0}";
        private const string WORKAROUND_IDENTIFIED_CUST_BODY = "{0} entered the following workaround for Problem {1}:<br>{2}";
        private const string PUBLISH_KNOWN_ISSUE_REP_SUBJECT = "[iSupport] Problem {0} Published to End User Desktop";
        private const string PUBLISH_KNOWN_ISSUE_REP_BODY = "Problem {0} has been published to the iSupport End User Desktop.";
        private const string PUBLISH_KNOWN_ISSUE_CUST_SUBJECT = "[iSupport] Problem {0} Published to End User Desktop";
        private const string PUBLISH_KNOWN_ISSUE_CUST_BODY = "Problem {0} has been published to the iSupport End User Desktop.";
        private const string CLOSED_REP_SUBJECT = "[iSupport] Problem {0} Has Been Closed";
        private const string CLOSED_REP_BODY = "This {0} priority Problem record has been closed.";
        private const string CLOSED_CUST_SUBJECT = "[iSupport] Problem {0} Has Been Closed";
        private const string CLOSED_CUST_BODY = "This {0} priority Problem record has been closed.";
        private const string EMAIL_UPDATED_CUST_SUBJECT = "[iSupport] Acknowledgment of Email Regarding Problem No {0}";
        private const string EMAIL_UPDATED_CUST_BODY = "This email is in response to your email regarding problem number {0}.<P>The problem has been updated with the information in your email.";
        private const string EMAIL_UPDATED_REP_SUBJECT = "Update Regarding Problem Number {0}";
        private const string EMAIL_UPDATED_REP_BODY = "Update submitted by {0} via Email:<p> {1} ";

        /// Text used by only the built-in notifications.

        private const string PROBLEM_DETAILS_TEXT = "<b>Problem Details</b>";
        /// <summary>
        /// Detail lines appended by RetrieveProblemDetailText, each only when its
        /// NotificationDetails bit is set. Each starts with a line or paragraph break, so any
        /// combination stacks cleanly after the heading.
        /// </summary>
        private const string PROBLEM_DETAILS_NUMBER_TEXT = "<br>Problem Number: {0}";
        private const string PROBLEM_DETAILS_ASSIGNEE_TEXT = "<br>Assignee: {0}";
        private const string PROBLEM_DETAILS_DATETIMEOPENED_TEXT = "<br>Date/Time Opened: {0}";
        private const string PROBLEM_DETAILS_IMPACT_TEXT = "<br>Impact: {0}";
        private const string PROBLEM_DETAILS_URGENCY_TEXT = "<br>Urgency: {0}";
        private const string PROBLEM_DETAILS_PRIORITY_TEXT = "<br>Priority: {0}";
        private const string PROBLEM_SHORT_DESC_TEXT = "<p><b>Short Description</b><br>{0}";
        private const string PROBLEM_LONG_DESC_TEXT = "<p><b>Description</b><br>{0}";
        private const string PROBLEM_WORKAROUND_TEXT = "<p><b>Workaround</b><br>{0}";
        private const string PROBLEM_ROOT_CAUSE_TEXT = "<p><b>Root Cause</b><br>{0}";
        private const string PROBLEM_RESOLUTION_TEXT = "<p><b>Resolution</b><br>{0}";
        /// <summary>
        /// Used for both the rep link and the end user link. {0} appears twice, so the same URL is
        /// both the link target and the visible text.
        /// </summary>
        private const string VIEW_PROBLEM_LINK = "<p>Click the following link to view this problem:<br><a href=\"{0}\">{0}</a>.";
        #endregion

        #region Properties

        /// <summary>
        /// Get the object used to send the 
        /// appropriate emails to customers 
        /// and support reps.
        /// </summary>
        private NotificationServiceHelper _notificationHelper;
        /// <summary>
        /// Created on first access and then kept for the life of this instance, so the error text
        /// it holds carries over between calls until Send replaces it.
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

        #region Methods

        /// <summary>
        /// Loads one notification by identifier with the given load span, then fills each related
        /// entity whose span asked for its properties. The related entities are the problem,
        /// assignee, old assignee, author and initiating rep. Each fill goes through that entity's
        /// own service, so the returned object has full related records only where the caller's
        /// span requested them.
        /// </summary>
        public static ProblemNotification Get(int identifier, ProblemNotificationLoadSpan loadSpan)
        {
            ValidateIdentifier(identifier);
            ValidateLoadSpan(loadSpan, "loadSpan");

            ProblemNotification problemNotification = null;
            using (ProblemNotificationProvider provider = new ProblemNotificationProvider())
            {
                problemNotification = provider.Get(identifier, loadSpan);
            }

            // A related entity is filled only when its span state is Loaded. A new entity has no
            // stored record to fill from, so IsNew skips it even when LoadProperties is on.
            if (problemNotification.LoadSpan.Problem.State == LoadSpanState.Loaded)
            {
                if (!problemNotification.Problem.IsNew && problemNotification.LoadSpan.Problem.LoadProperties)
                {
                    ProblemService.Fill(problemNotification.Problem);
                }
            }

            if (problemNotification.LoadSpan.Assignee.State == LoadSpanState.Loaded)
            {
                if (!problemNotification.Assignee.IsNew && problemNotification.LoadSpan.Assignee.LoadProperties)
                {
                    SupportRepresentativeService.Fill(problemNotification.Assignee);
                }
            }

            if (problemNotification.LoadSpan.OldAssignee.State == LoadSpanState.Loaded)
            {
                if (!problemNotification.OldAssignee.IsNew && problemNotification.LoadSpan.OldAssignee.LoadProperties)
                {
                    SupportRepresentativeService.Fill(problemNotification.OldAssignee);
                }
            }

            if (problemNotification.LoadSpan.Author.State == LoadSpanState.Loaded)
            {
                if (!problemNotification.Author.IsNew && problemNotification.LoadSpan.Author.LoadProperties)
                {
                    SupportRepresentativeService.Fill(problemNotification.Author);
                }
            }

            if (problemNotification.LoadSpan.InitiatingSupportRep.State == LoadSpanState.Loaded)
            {
                if (!problemNotification.InitiatingSupportRep.IsNew && problemNotification.LoadSpan.InitiatingSupportRep.LoadProperties)
                {
                    SupportRepresentativeService.Fill(problemNotification.InitiatingSupportRep);
                }
            }

            return problemNotification;
        }
        /// <summary>
        /// Fills the properties of an existing notification in place. When its span does not ask
        /// for properties, nothing is read and the object is left as it is.
        /// </summary>
        internal static void Fill(ProblemNotification problemNotification)
        {
            ValidateEntity(problemNotification, "problemNotification");

            if (problemNotification.LoadSpan.LoadProperties)
            {
                using (ProblemNotificationProvider provider = new ProblemNotificationProvider())
                {
                    provider.Fill(problemNotification);
                }
            }

        }

        /// <summary>
        /// Writes a notification only when its load span reports a change. A new record must have
        /// DateCreated, ProblemEvent and Problem assigned, or an ArgumentException is raised before
        /// any write. IsNew then chooses between insert and update.
        /// </summary>
        public static void Save(Fenvolia.cSupport.Entities.ProblemNotification problemNotification)
        {
            ValidateEntity(problemNotification, "problemNotification", false);
            // An unchanged notification returns here without opening a provider or touching the
            // span states.
            if (!problemNotification.LoadSpan.IsDirty)
            {
                return;
            }

            // These checks run only for new records. Each required field's span state must be
            // Dirty, so a field that was never assigned on a new object fails here before any
            // insert.
            if (problemNotification.IsNew && problemNotification.LoadSpan.DateCreated.State != LoadSpanState.Dirty)
            {
                throw new ArgumentException("The field is required and must be assigned a value.", "problemNotification.DateCreated");
            }

            if (problemNotification.IsNew && problemNotification.LoadSpan.ProblemEvent.State != LoadSpanState.Dirty)
            {
                throw new ArgumentException("The field is required and must be assigned a value.", "ProblemEvent");
            }

            if (problemNotification.IsNew && problemNotification.LoadSpan.Problem.State != LoadSpanState.Dirty)
            {
                throw new ArgumentException("The field is required and must be assigned a value.", "Problem");
            }

            using (ProblemNotificationProvider provider = new ProblemNotificationProvider())
            {
                if (problemNotification.IsNew)
                {
                    provider.Insert(problemNotification);
                }
                else
                {
                    provider.Update(problemNotification);
                }
            }

            // Runs only after Insert or Update returns. If the provider throws, the span keeps its
            // Dirty states.
            UpdateDirtyLoadSpanStatuses(problemNotification.LoadSpan);
        }

        /// <summary>
        /// Runs the whole notification for one event. When the SMTP check fails, nothing is sent,
        /// nothing is logged and no exception is raised. Otherwise customers are mailed before
        /// support reps, and one audit entry records both results. If any send failed, the
        /// collected error text is thrown after the audit entry is saved, so callers get a warning
        /// even though some mail went out.
        /// </summary>
        public void Send(ProblemNotification notification)
        {
            if (EmailService.IsSmtpServerAlive())
            {
                // Reset on every call so that errors from an earlier Send on this instance are not
                // reported again.
                NotificationHelper.InnerErrorMessage = new StringBuilder();

                IncidentNotificationRecipient whoToNotify = GetWhoToNotify(notification);

                // With no recipients for this event, neither sender runs, the error text stays
                // empty and the method ends quietly.
                if (whoToNotify != IncidentNotificationRecipient.None)
                {
                    IncidentNotificationRecipient customersNotified = SendCustomerEmails(notification, whoToNotify);
                    // The two senders run one after the other whatever the first returned, and
                    // both result sets go to the history entry.
                    IncidentNotificationRecipient supportRepsNotified = SendSupportRepEmails(notification, whoToNotify);

                    // The audit entry is written only when at least one group got a message. A run
                    // where every send failed leaves no history, only the exception below.
                    if (customersNotified != IncidentNotificationRecipient.None || supportRepsNotified != IncidentNotificationRecipient.None)
                    {
                        AddNotificationsToHistory(notification, customersNotified, supportRepsNotified);
                    }
                }

                // if there was a problem sending the notification, notify the rep
                if (NotificationHelper.InnerErrorMessage.Length > 0)
                {
                    // The header is inserted at position 0 so it comes before the per-recipient
                    // lines already collected. For example, for problem number 42 the text begins
                    // with the event name and "regarding problem number 42." followed by two line
                    // breaks.
                    NotificationHelper.InnerErrorMessage.Insert(0, string.Format("Email was not sent to the following recipients for the {0} notification regarding problem number {1}.{2}{2}",
                        notification.ProblemEvent.ToString(),
                        notification.Problem.Number,
                        Environment.NewLine));

                    // Raised with the warning code after history is saved. Retrying the whole Send
                    // after catching it would mail the recipients that already succeeded a second
                    // time.
                    throw new Fenvolia.Exceptions.FenvoliaException(NotificationHelper.InnerErrorMessage.ToString(), Fenvolia.Exceptions.ExceptionCodes.WarningInformationNotSavedOrSent);
                }
            }
        }
        /// <summary>
        /// Writes one audit history line per Send: an event label from the switch, followed by the
        /// list of groups that the helper builds from both result flag sets. The entry is stamped
        /// with local time and tied to the problem by its number.
        /// </summary>
        private void AddNotificationsToHistory(ProblemNotification notification, IncidentNotificationRecipient customersNotified, IncidentNotificationRecipient supportRepsNotified)
        {
            StringBuilder entryBuilder = new StringBuilder();

            // The event is cast to int and matched against the ProblemNotificationEvent constants.
            // An event with no case adds an empty label, so its entry holds only the recipient
            // list.
            switch ((int)notification.ProblemEvent)
            {
                case ProblemNotificationEvent.WorkHistoryAdd:
                    entryBuilder.Append("Work History Added");
                    break;

                case ProblemNotificationEvent.Create:
                    entryBuilder.Append("Initial Problem Save");
                    break;

                case ProblemNotificationEvent.PublishedToEud:
                    entryBuilder.Append("Published to EUD");
                    break;

                case ProblemNotificationEvent.Reassignment:
                    entryBuilder.Append("Route");
                    break;

                case ProblemNotificationEvent.Closed:
                    entryBuilder.Append("Closure");
                    break;

                case ProblemNotificationEvent.WorkaroundFound:
                    entryBuilder.Append("Workaround Identified");
                    break;

                case ProblemNotificationEvent.AssigneeUpdatedFromEmail:
                    entryBuilder.Append("Email-Submitted Problem Update to Assignee");
                    break;

                case ProblemNotificationEvent.SenderUpdatedFromEmail:
                    entryBuilder.Append("Email-Submitted Problem Update Confirmation to Sender");
                    break;

                default:
                    entryBuilder.Append(string.Empty);
                    break;
            }


            // GetNotificationSentToList turns the customer and rep flag sets into text appended
            // directly after the label.
            entryBuilder.Append(NotificationHelper.GetNotificationSentToList(customersNotified, supportRepsNotified));

            // CreatedDate comes from DateTime.Now, so the entry carries the server's local time
            // rather than UTC.
            ProblemAuditHistoryService.Save(
                new ProblemAuditHistory()
                {
                    CreatedDate = DateTime.Now,
                    Entry = entryBuilder.ToString(),
                    Owner = new SupportRepresentative(0),
                    ProblemNumber = notification.Problem.Number
                });
        }

        // subjects and bodies are kept together
        // so it's easier to see what corresonds to what
        private IncidentNotificationRecipient SendSupportRepEmails(ProblemNotification notification, IncidentNotificationRecipient whoToNotify)
        {
            // go through the people who we should notify
            // and send the email, there are several groups
            // we have to check.  
            //
            //  NOTE - We need to keep track of who receives the 
            //  message and only send one to each person even 
            //  if they are in multiple groups.

            IncidentNotificationRecipient notificationsSent = IncidentNotificationRecipient.None;

            // Returns the rep groups that at least one message reached. Each group builds a fresh
            // Email through GetSupportRepEmail, sets To and sends it, and its bit is set only when
            // the helper's SendEmail returns true. Send passes these bits to the audit entry.
            Email email = null;
            string emailAddress = string.Empty;

            SupportRepresentativeCollection otherReps = null;
            SupportRepresentativeLoadSpan repSpan = new SupportRepresentativeLoadSpan(false);

            // we use this so we don't
            // send the notification twice
            // in the event that the initiator
            // requested to be notifed and is also
            // the assignee or otherwise is in one of the groups
            string initiatorAddress = string.Empty;
            string initiatorPagerAddress = string.Empty;
            // Addresses are lowercased and trimmed so the comparisons below ignore case and
            // padding. They stay empty when there is no saved initiating rep, which turns every
            // skip check off.
            if (!notification.InitiatingSupportRep.IsNew)
            {
                initiatorAddress = notification.InitiatingSupportRep.EmailAddress.ToLower().Trim();
                initiatorPagerAddress = notification.InitiatingSupportRep.PagerAddress.ToLower().Trim();
            }

            // Auther notification.
            if ((whoToNotify & IncidentNotificationRecipient.Author) > 0)
            {
                // are we sending to the person who noticed that
                // an email came in on an open problem?  we want to send
                // this notification to this person no matter what the
                // 'return' setting is.  We check this because we would
                // rather not send this email out 2 seperate times if the
                // person is a rep who updated the record and is also the
                // assignee for instance
                if (!notification.Author.IsNew)
                {
                    // Example: an initiator address "Ann@Host " and an author address "ann@host"
                    // both become "ann@host". The author mail is then never built and the Author
                    // bit stays clear.
                    emailAddress = notification.Author.EmailAddress.ToLower().Trim();

                    if (initiatorAddress == string.Empty || emailAddress != initiatorAddress)
                    {
                        email = GetSupportRepEmail(notification, IncidentNotificationRecipient.Author);
                        email.To = emailAddress;

                        if (NotificationHelper.SendEmail(email, notification.Author.DisplayName, IncidentNotificationRecipient.Author))
                        {
                            notificationsSent |= IncidentNotificationRecipient.Author;
                        }
                    }
                }
            }

            // Assignee notification.
            if ((whoToNotify & IncidentNotificationRecipient.Assignee) > 0)
            {
                // we use this to check if the initiator also
                // is one of the groups below, that way we
                // don't send a notification twice and waste
                // resources doing so
                if (!notification.Assignee.IsNew)
                {
                    // Same rule as the author: an unsaved assignee gets nothing, and an address
                    // equal to the initiator's is skipped.
                    emailAddress = notification.Assignee.EmailAddress.ToLower().Trim();

                    if (initiatorAddress == string.Empty || emailAddress != initiatorAddress)
                    {
                        email = GetSupportRepEmail(notification, IncidentNotificationRecipient.Assignee);
                        email.To = emailAddress;

                        if (NotificationHelper.SendEmail(email, notification.Assignee.DisplayName, IncidentNotificationRecipient.Assignee))
                        {
                            notificationsSent |= IncidentNotificationRecipient.Assignee;
                        }
                    }
                }
            }

            // Assignee pager notification.
            if ((whoToNotify & IncidentNotificationRecipient.AssigneePager) > 0)
            {
                // The pager group needs a saved assignee with a non-blank pager address. It is
                // compared with the initiator's pager address, not the email address, so a rep can
                // get the pager message while the email copy was skipped.
                if (!notification.Assignee.IsNew && notification.Assignee.PagerAddress.Trim() != string.Empty)
                {
                    emailAddress = notification.Assignee.PagerAddress.ToLower().Trim();

                    if (initiatorPagerAddress == string.Empty || emailAddress != initiatorPagerAddress)
                    {
                        email = GetSupportRepEmail(notification, IncidentNotificationRecipient.AssigneePager);
                        email.To = emailAddress;

                        if (NotificationHelper.SendEmail(email, notification.Assignee.DisplayName, IncidentNotificationRecipient.AssigneePager))
                        {
                            notificationsSent |= IncidentNotificationRecipient.AssigneePager;
                        }
                    }
                }
            }

            // Assigned group first choice notification.
            if ((whoToNotify & IncidentNotificationRecipient.AssigneeGroupFirstRepToNotify) > 0)
            {
                // The first and second choice reps are read from the assignee's record. Each is
                // mailed only when it is a saved record, under its own recipient type, so a custom
                // template can differ per choice.
                if (!notification.Assignee.FirstRepToNotify.IsNew)
                {
                    emailAddress = notification.Assignee.FirstRepToNotify.EmailAddress.ToLower().Trim();

                    if (initiatorAddress == string.Empty || emailAddress != initiatorAddress)
                    {
                        email = GetSupportRepEmail(notification, IncidentNotificationRecipient.AssigneeGroupFirstRepToNotify);
                        email.To = emailAddress;

                        if (NotificationHelper.SendEmail(email, notification.Assignee.FirstRepToNotify.DisplayName, IncidentNotificationRecipient.AssigneeGroupFirstRepToNotify))
                        {
                            notificationsSent |= IncidentNotificationRecipient.AssigneeGroupFirstRepToNotify;
                        }
                    }
                }
            }

            // Assigned group second choice notification.
            if ((whoToNotify & IncidentNotificationRecipient.AssigneeGroupSecondRepToNotify) > 0)
            {
                if (!notification.Assignee.SecondRepToNotify.IsNew)
                {
                    emailAddress = notification.Assignee.SecondRepToNotify.EmailAddress.ToLower().Trim();

                    if (initiatorAddress == string.Empty || emailAddress != initiatorAddress)
                    {
                        email = GetSupportRepEmail(notification, IncidentNotificationRecipient.AssigneeGroupSecondRepToNotify);
                        email.To = emailAddress;

                        if (NotificationHelper.SendEmail(email, notification.Assignee.SecondRepToNotify.DisplayName, IncidentNotificationRecipient.AssigneeGroupSecondRepToNotify))
                        {
                            notificationsSent |= IncidentNotificationRecipient.AssigneeGroupSecondRepToNotify;
                        }
                    }
                }
            }

            // other reps notification.
            if (SysConfig.Global.OthersToNotifyEnabled && (whoToNotify & IncidentNotificationRecipient.OthersToNotify) > 0)
            {
                // This group needs the global OthersToNotify switch as well as its bit. The list
                // is fetched for the problem, and no initiator comparison is applied, so a listed
                // initiator is mailed too.
                if (otherReps == null)
                {
                    otherReps = SupportRepresentativeCollectionService.GetAllOthersToNotify(notification.Problem, repSpan);
                }

                if (otherReps.Count > 0)
                {
                    bool notificationSentToOtherReps = false;
                    StringBuilder otherRepEmailAddresses = new StringBuilder();

                    // One Email serves the whole list, and only To changes per rep, so every rep
                    // gets the same subject, body and Guid. The bit is set if any single send
                    // succeeds.
                    email = GetSupportRepEmail(notification, IncidentNotificationRecipient.OthersToNotify);

                    foreach (SupportRepresentative otherRepContact in otherReps)
                    {
                        email.To = otherRepContact.EmailAddress.ToLower().Trim();

                        if (NotificationHelper.SendEmail(email, otherRepContact.DisplayName, IncidentNotificationRecipient.OthersToNotify))
                        {
                            notificationSentToOtherReps = true;
                        }
                    }

                    if (notificationSentToOtherReps)
                    {
                        notificationsSent |= IncidentNotificationRecipient.OthersToNotify;
                    }
                }
            }

            // All four former-assignee groups depend on a saved OldAssignee. On events without a
            // previous assignee, these bits are ignored even when configured.
            if (!notification.OldAssignee.IsNew)
            {
                // Former assignee notification.
                if ((whoToNotify & IncidentNotificationRecipient.FormerAssignee) > 0)
                {
                    emailAddress = notification.OldAssignee.EmailAddress.ToLower().Trim();

                    if (initiatorAddress == string.Empty || emailAddress != initiatorAddress)
                    {
                        email = GetSupportRepEmail(notification, IncidentNotificationRecipient.FormerAssignee);
                        email.To = emailAddress;

                        if (NotificationHelper.SendEmail(email, notification.OldAssignee.DisplayName, IncidentNotificationRecipient.FormerAssignee))
                        {
                            notificationsSent |= IncidentNotificationRecipient.FormerAssignee;
                        }
                    }
                }

                // Former assignee pager notification.
                if ((whoToNotify & IncidentNotificationRecipient.FormerAssigneePager) > 0)
                {
                    // Blank pager addresses are skipped before lowercasing, and the comparison
                    // again uses the initiator's pager address.
                    if (notification.OldAssignee.PagerAddress.Trim() != string.Empty)
                    {
                        emailAddress = notification.OldAssignee.PagerAddress.ToLower().Trim();

                        if (initiatorPagerAddress == string.Empty || emailAddress != initiatorPagerAddress)
                        {
                            email = GetSupportRepEmail(notification, IncidentNotificationRecipient.FormerAssigneePager);
                            email.To = emailAddress;

                            if (NotificationHelper.SendEmail(email, notification.OldAssignee.DisplayName, IncidentNotificationRecipient.FormerAssigneePager))
                            {
                                notificationsSent |= IncidentNotificationRecipient.FormerAssigneePager;
                            }
                        }
                    }
                }

                // Former assignee group first choice notification.
                if ((whoToNotify & IncidentNotificationRecipient.FormerAssigneeGroupFirstRepToNotify) > 0)
                {
                    // The group choices come from the old assignee's record and follow the same
                    // rules as the current-assignee blocks above.
                    if (!notification.OldAssignee.FirstRepToNotify.IsNew)
                    {
                        emailAddress = notification.OldAssignee.FirstRepToNotify.EmailAddress.ToLower().Trim();

                        if (initiatorAddress == string.Empty || emailAddress != initiatorAddress)
                        {
                            email = GetSupportRepEmail(notification, IncidentNotificationRecipient.FormerAssigneeGroupFirstRepToNotify);
                            email.To = emailAddress;

                            if (NotificationHelper.SendEmail(email, notification.OldAssignee.FirstRepToNotify.DisplayName, IncidentNotificationRecipient.FormerAssigneeGroupFirstRepToNotify))
                            {
                                notificationsSent |= IncidentNotificationRecipient.FormerAssigneeGroupFirstRepToNotify;
                            }
                        }
                    }
                }

                // Former assignee group second choice notification.
                if ((whoToNotify & IncidentNotificationRecipient.FormerAssigneeGroupSecondRepToNotify) > 0)
                {
                    if (!notification.OldAssignee.SecondRepToNotify.IsNew)
                    {
                        emailAddress = notification.OldAssignee.SecondRepToNotify.EmailAddress.ToLower().Trim();

                        if (initiatorAddress == string.Empty || emailAddress != initiatorAddress)
                        {
                            email = GetSupportRepEmail(notification, IncidentNotificationRecipient.FormerAssigneeGroupSecondRepToNotify);
                            email.To = emailAddress;

                            if (NotificationHelper.SendEmail(email, notification.OldAssignee.SecondRepToNotify.DisplayName, IncidentNotificationRecipient.FormerAssigneeGroupSecondRepToNotify))
                            {
                                notificationsSent |= IncidentNotificationRecipient.FormerAssigneeGroupSecondRepToNotify;
                            }
                        }
                    }
                }
            }

            // Example: for bits Assignee | FormerAssignee where both sends succeed, this returns
            // Assignee | FormerAssignee. A failed send leaves its bit clear.
            return notificationsSent;
        }

        /// <summary>
        /// Builds the message that one rep group receives. A stored custom template for the event
        /// and recipient type wins. Otherwise the built-in subject and body for the event are used,
        /// followed by a details block. The sender is always the reply-to address of the default
        /// outbound account.
        /// </summary>
        private Email GetSupportRepEmail(ProblemNotification notification, IncidentNotificationRecipient recipientType)
        {
            // Starts with no detail bits. Events without a case below keep 0 and get an empty
            // details block.
            NotificationDetails notificationDetails = 0;

            Email email = new Email();
            email.From = SysConfig.Global.DefaultOutboundEmailAccount.OutboundReplyToAddress;

            ProblemCustomNotification notificationTemplate = GetCustomNotification(notification, recipientType);

            // the routing message goes in front of the
            // notification sent to the new assignee
            string routingMessage = null;
            // Only the new assignee's email and pager messages on a Reassignment carry the routing
            // note, and only when the notification has message text. Other recipients and events
            // get none.
            if (notification.ProblemEvent == ProblemNotificationEvent.Reassignment)
            {
                if (recipientType == IncidentNotificationRecipient.Assignee || recipientType == IncidentNotificationRecipient.AssigneePager)
                {
                    if (notification.Message.Length > 0)
                    {
                        routingMessage = notification.Message + "<p>";
                    }
                }
            }

            if (!notificationTemplate.IsNew)
            {
                // A new Guid per built Email keys the template attachments copied for this
                // message, so each group's message gets its own copies.
                email.Guid = Guid.NewGuid();
                // Template messages keep their own delivery priority, while the built-in path
                // always uses High.
                email.Priority = notificationTemplate.DeliveryPriority;
                email.Subject = notificationTemplate.Subject;
                if (routingMessage != null)
                {
                    email.Body = routingMessage + notificationTemplate.Message;
                }
                else
                {
                    email.Body = notificationTemplate.Message;
                }

                CorrespondenceAttachmentCollectionService.CopyCustomNoticationAttachments(
                    notificationTemplate, email.Guid, notification.Problem);
            }
            else
            {
                // the default subject line for support reps
                // custom subject lines are overridden in the
                // switch below if not empty.
                string defaultSubject = null;


                // The built-in body starts with the opening html tags, then the event sentence,
                // then the details block in a paragraph.
                StringBuilder bodyBuilder = new StringBuilder("<html><body>");

                // Each case fills the subject, the event sentence and the detail bits for reps.
                // Events without a case, such as SenderUpdatedFromEmail here, leave the subject
                // null and take the generic subject below.
                switch ((int)notification.ProblemEvent)
                {
                    case ProblemNotificationEvent.Create:
                        // Priority.ToString() feeds both the subject and the sentence, so this
                        // subject names the priority rather than the problem number.
                        defaultSubject = string.Format(CREATED_REP_SUBJECT, notification.Problem.Priority.ToString());
                        bodyBuilder.AppendFormat(CREATED_REP_BODY,
                            notification.Problem.Priority.ToString(),
                            notification.Problem.CreatedDate);
                        notificationDetails = NotificationDetails.Number |
                            NotificationDetails.DateTimeOpened |
                            NotificationDetails.Impact |
                            NotificationDetails.Urgency |
                            NotificationDetails.LongDescription |
                            NotificationDetails.WorkAround |
                            NotificationDetails.ViewIncidentLink;
                        break;

                    case ProblemNotificationEvent.WorkHistoryAdd:
                        defaultSubject = string.Format(ADD_WORK_HISTORY_REP_SUBJECT, notification.Problem.Number);
                        // InitiatingSupportRep supplies the name and notification.Message supplies
                        // the entry text.
                        bodyBuilder.AppendFormat(ADD_WORK_HISTORY_REP_BODY,
                                notification.InitiatingSupportRep.DisplayName,
                                notification.Problem.Number,
                                notification.Message);
                        notificationDetails = NotificationDetails.Assignee |
                            NotificationDetails.DateTimeOpened |
                            NotificationDetails.Impact |
                            NotificationDetails.Urgency |
                            NotificationDetails.Priority |
                            NotificationDetails.LongDescription |
                            NotificationDetails.WorkAround |
                            NotificationDetails.ViewIncidentLink;
                        break;

                    case ProblemNotificationEvent.Reassignment:
                        // The subject uses the new assignee's name directly, while the body shows
                        // "Unassigned" for either side that is a new record. Date and time come
                        // from the notification's DateCreated, not from the problem's.
                        defaultSubject = string.Format(REASSIGNMENT_REP_SUBJECT, notification.Problem.Priority.ToString(),
                            notification.Assignee.DisplayName);
                        bodyBuilder.AppendFormat(REASSIGNMENT_REP_BODY,
                            notification.Problem.Priority.ToString(),
                            notification.OldAssignee.IsNew ? "Unassigned" : notification.OldAssignee.DisplayName,
                            notification.Assignee.IsNew ? "Unassigned" : notification.Assignee.DisplayName,
                            notification.DateCreated.ToShortDateString(),
                            notification.DateCreated.ToShortTimeString());
                        notificationDetails = NotificationDetails.Number |
                            NotificationDetails.DateTimeOpened |
                            NotificationDetails.Impact |
                            NotificationDetails.Urgency |
                            NotificationDetails.LongDescription |
                            NotificationDetails.WorkAround |
                            NotificationDetails.ViewIncidentLink;
                        break;

                    case ProblemNotificationEvent.WorkaroundFound:
                        defaultSubject = string.Format(WORKAROUND_IDENTIFIED_REP_SUBJECT, notification.Problem.Number);
                        bodyBuilder.AppendFormat(WORKAROUND_IDENTIFIED_REP_BODY,
                            notification.InitiatingSupportRep.DisplayName,
                            notification.Problem.Number,
                            notification.Message);
                        // Workaround messages request a short detail set.
                        // RetrieveProblemDetailText drops the workaround section if the problem's
                        // WorkAround is empty.
                        notificationDetails = NotificationDetails.Assignee |
                            NotificationDetails.DateTimeOpened |
                            NotificationDetails.WorkAround |
                            NotificationDetails.ViewIncidentLink;
                        break;

                    case ProblemNotificationEvent.PublishedToEud:
                        defaultSubject = string.Format(PUBLISH_KNOWN_ISSUE_REP_SUBJECT, notification.Problem.Number);
                        bodyBuilder.AppendFormat(PUBLISH_KNOWN_ISSUE_REP_BODY,
                            notification.Problem.Number);
                        // Publishing sends the fullest detail set, including root cause and
                        // resolution, each shown only if the problem has text for it.
                        notificationDetails = NotificationDetails.Assignee |
                            NotificationDetails.DateTimeOpened |
                            NotificationDetails.Impact |
                            NotificationDetails.Urgency |
                            NotificationDetails.Priority |
                            NotificationDetails.LongDescription |
                            NotificationDetails.WorkAround |
                            NotificationDetails.RootCause |
                            NotificationDetails.Resolution |
                            NotificationDetails.ViewIncidentLink;
                        break;

                    case ProblemNotificationEvent.Closed:
                        defaultSubject = string.Format(CLOSED_REP_SUBJECT, notification.Problem.Number);
                        bodyBuilder.AppendFormat(CLOSED_REP_BODY,
                            notification.Problem.Priority.ToString());
                        // Closed adds the problem number, root cause and resolution but not the
                        // priority line, since the priority is already in the sentence.
                        notificationDetails = NotificationDetails.Number |
                            NotificationDetails.Assignee |
                            NotificationDetails.DateTimeOpened |
                            NotificationDetails.Impact |
                            NotificationDetails.Urgency |
                            NotificationDetails.LongDescription |
                            NotificationDetails.WorkAround |
                            NotificationDetails.RootCause |
                            NotificationDetails.Resolution |
                            NotificationDetails.ViewIncidentLink;
                        break;

                    case ProblemNotificationEvent.AssigneeUpdatedFromEmail:
                        defaultSubject = string.Format(EMAIL_UPDATED_REP_SUBJECT, notification.Problem.Number);
                        // The sender address is HTML-encoded before it goes into the body. With
                        // only the link bit set, RetrieveProblemDetailText adds no heading.
                        bodyBuilder.AppendFormat(EMAIL_UPDATED_REP_BODY,
                            WebUtility.HtmlEncode(notification.EmailSenderAddress),
                            notification.Message);
                        notificationDetails = NotificationDetails.ViewIncidentLink;
                        break;

                    default:
                        break;
                }

                // Details go inside paragraph tags even when the block is empty, so an event
                // without details still ends with two paragraph tags.
                bodyBuilder.AppendFormat("<p>{0}<p>",
                    RetrieveProblemDetailText(notification.Problem, notificationDetails));

                // set the priority to high and set the subject
                // and text for the message accordingly
                email.Priority = EmailPriority.High;
                // A null or empty subject, from an event without a case, falls back to the generic
                // subject.
                if (defaultSubject != null && defaultSubject.Length > 0)
                {
                    email.Subject = defaultSubject;
                }
                else
                {
                    email.Subject = "[iSupport] Notification";
                }

                if (routingMessage != null)
                {
                    // The routing note is inserted at position 0 of the finished body text.
                    bodyBuilder.Insert(0, routingMessage);
                }

                email.Body = bodyBuilder.ToString();
            }
            
            return email;
        }
   
        private IncidentNotificationRecipient SendCustomerEmails(ProblemNotification notification, IncidentNotificationRecipient whoToNotify)
        {
            // go through the people who we should notify
            // and send the email, there are several groups
            // we have to check
            //
            // NOTE - We need to keep track of who receives the 
            //  message and only send one to each person even 
            //  if they are in multiple groups.

            IncidentNotificationRecipient notificationsSent = IncidentNotificationRecipient.None;
            // Mails each customer-side group whose bit is set and returns the groups reached.
            // Groups that are whole lists build one Email and reuse it across the list, changing
            // only To.
            Email email = null;

            // we fetch all these customers and support reps up front
            // this way if there are multiple people in multiple
            // groups we don't have to call the method over and over
            // again, just enumerate through the collections as needed
            IncidentLoadSpan allProblemCustomersSpan = new IncidentLoadSpan();
            // The incident span loads only each customer's display name and email, the two fields
            // the loop reads.
            allProblemCustomersSpan.Customer.DisplayName.Load = true;
            allProblemCustomersSpan.Customer.EmailAddress.Load = true;
            IncidentCollection allProblemCustomers = new IncidentCollection();

            CustomerCollection allCustomersToNotify = null;
            // The customer and rep spans start from false and then turn on only email and display
            // name for the others-to-notify lists.
            CustomerLoadSpan customerSpan = new CustomerLoadSpan(false);
            customerSpan.EmailAddress.Load = true;
            customerSpan.DisplayName.Load = true;

            SupportRepresentativeCollection allOtherReps = null;

            SupportRepresentativeLoadSpan supportRepSpan = new SupportRepresentativeLoadSpan(false);
            supportRepSpan.EmailAddress.Load = true;
            supportRepSpan.DisplayName.Load = true;

            // we use a variable for formatting reasons, because the
            // lines below are just too long for 100%
            IncidentNotificationRecipient problemCustomers = IncidentNotificationRecipient.ProblemCustomers;

            if ((whoToNotify & problemCustomers) > 0)
            {
                // The email is built before the incident list is fetched, so the template lookup
                // runs even when the problem has no related incidents.
                email = GetCustomerEmail(notification, IncidentNotificationRecipient.ProblemCustomers);

                // Problem customers are the customers of incidents related to the problem. Each
                // incident's customer gets one send, and the bit is set when any send succeeds.
                allProblemCustomers = IncidentCollectionService.GetProblemRelatedIncidents(notification.Problem, allProblemCustomersSpan);

                if (allProblemCustomers.Count > 0)
                {
                    bool notificationSentToProblemCustomers = false;

                    foreach (Incident problemCustomer in allProblemCustomers)
                    {
                        email.To = problemCustomer.Customer.EmailAddress.ToLower().Trim();

                        if (NotificationHelper.SendEmail(email, problemCustomer.Customer.DisplayName, IncidentNotificationRecipient.ProblemCustomers))
                        {
                            notificationSentToProblemCustomers = true;
                        }
                    }

                    if (notificationSentToProblemCustomers)
                    {
                        notificationsSent |= IncidentNotificationRecipient.ProblemCustomers;
                    }
                }
            }

            IncidentNotificationRecipient problemCustomersEnvironment = IncidentNotificationRecipient.ProblemCustomersEnvironment;
            // Environment customers are the owners of each asset on the problem. With no assets,
            // the group is skipped and its bit stays clear even when configured.
            if ((whoToNotify & problemCustomersEnvironment) > 0 && notification.Problem.Assets.Count > 0)
            {
                bool notificationSentProblemCustomersEnvironment = false;
                StringBuilder notifiedEnvironmentalContactInfo = new StringBuilder();
                email = GetCustomerEmail(notification, IncidentNotificationRecipient.ProblemCustomersEnvironment);

                foreach (Asset asset in notification.Problem.Assets)
                {
                    foreach (Customer customer in asset.Owners)
                    {
                        email.To = customer.EmailAddress.ToLower().Trim();

                        if (NotificationHelper.SendEmail(email, customer.DisplayName, IncidentNotificationRecipient.ProblemCustomersEnvironment))
                        {
                            notificationSentProblemCustomersEnvironment = true;
                        }
                    }
                }

                if (notificationSentProblemCustomersEnvironment)
                {
                    notificationsSent |= IncidentNotificationRecipient.ProblemCustomersEnvironment;
                }
            }

            // Needs the global switch and the bit. Customers and support reps on the problem's
            // others-to-notify lists share one customer-facing Email. The reps on that list also
            // get a separate rep message from SendSupportRepEmails when the same bit is set.
            if (SysConfig.Global.OthersToNotifyEnabled && (whoToNotify & IncidentNotificationRecipient.OthersToNotify) > 0)
            {
                if (allCustomersToNotify == null)
                {
                    allCustomersToNotify = CustomerCollectionService.GetAllOthersToNotify(notification.Problem, customerSpan);
                }

                if (allOtherReps == null)
                {
                    allOtherReps = SupportRepresentativeCollectionService.GetAllOthersToNotify(notification.Problem, supportRepSpan);
                }

                // If both lists are empty, no Email is built and the bit stays clear.
                if (allCustomersToNotify.Count > 0 || allOtherReps.Count > 0)
                {
                    bool notificationSent = false;

                    StringBuilder customerEmails = new StringBuilder();

                    // we can use this over and over in the loops below, we only need
                    // to create it once
                    email = GetCustomerEmail(notification, IncidentNotificationRecipient.OthersToNotify);

                    foreach (Customer customerContact in allCustomersToNotify)
                    {
                        email.To = customerContact.EmailAddress.ToLower().Trim();
                        if (NotificationHelper.SendEmail(email, customerContact.DisplayName, IncidentNotificationRecipient.OthersToNotify))
                        {
                            notificationSent = true;
                        }
                    }

                    foreach (SupportRepresentative otherRepContact in allOtherReps)
                    {
                        // send the notification and check the return value to
                        // find out if the email was actually sent correctly
                        email.To = otherRepContact.EmailAddress.ToLower().Trim();
                        if (NotificationHelper.SendEmail(email, otherRepContact.DisplayName, IncidentNotificationRecipient.OthersToNotify))
                        {
                            notificationSent = true;
                        }
                    }

                    if (notificationSent)
                    {
                        notificationsSent |= IncidentNotificationRecipient.OthersToNotify;
                    }
                }
            }

            // The sender path needs a non-blank sender address and the bit. The address is used as
            // stored, not lowercased, and the helper is given an empty display name.
            if (notification.EmailSenderAddress.Trim() != string.Empty && ((whoToNotify & IncidentNotificationRecipient.EmailMessageSender) > 0))
            {
                // NOTE: This is just an email, no names
                email = GetCustomerEmail(notification, IncidentNotificationRecipient.EmailMessageSender);
                email.To = notification.EmailSenderAddress;
                if (NotificationHelper.SendEmail(email, string.Empty, IncidentNotificationRecipient.EmailMessageSender))
                {
                    notificationsSent |= IncidentNotificationRecipient.EmailMessageSender;
                }
            }

            return notificationsSent;
        }

        /// <summary>
        /// Customer-side counterpart of GetSupportRepEmail. It makes the same template-first choice
        /// and uses the same reply-to sender, but takes the CUST texts, uses end user links instead
        /// of rep links, and adds no routing note.
        /// </summary>
        private Email GetCustomerEmail(ProblemNotification notification, IncidentNotificationRecipient recipientType)
        {
            NotificationDetails notificationDetails = 0;

            Email email = new Email();
            email.From = SysConfig.Global.DefaultOutboundEmailAccount.OutboundReplyToAddress;

            ProblemCustomNotification notificationTemplate = GetCustomNotification(notification, recipientType);

            if (!notificationTemplate.IsNew)
            {
                // Template path: the priority comes from the template, and a fresh Guid keys the
                // attachment copies.
                email.Priority = notificationTemplate.DeliveryPriority;
                email.Subject = notificationTemplate.Subject;
                email.Body = notificationTemplate.Message;
                email.Guid = Guid.NewGuid();

                // need to copy the attachments over
                CorrespondenceAttachmentCollectionService.CopyCustomNoticationAttachments(
                    notificationTemplate, email.Guid, notification.Problem);
            }
            else
            {
                string defaultSubject = null;

                StringBuilder bodyBuilder = new StringBuilder("<html><body>");
                switch ((int)notification.ProblemEvent)
                {
                    case ProblemNotificationEvent.Create:
                        // The created subject has no placeholders, so Format returns the constant
                        // unchanged.
                        defaultSubject = string.Format(CREATED_CUST_SUBJECT);
                        bodyBuilder.AppendFormat(CREATED_CUST_BODY,
                            notification.Problem.CreatedDate.ToShortDateString());
                        // Customer details use ViewAccessibleIssueLink, which
                        // RetrieveProblemDetailText renders only when SysConfig.Global.EUDEnabled
                        // is on.
                        notificationDetails = NotificationDetails.Number |
                            NotificationDetails.DateTimeOpened |
                            NotificationDetails.LongDescription |
                            NotificationDetails.ViewAccessibleIssueLink;
                        break;

                    case ProblemNotificationEvent.WorkHistoryAdd:
                        defaultSubject = string.Format(ADD_WORK_HISTORY_CUST_SUBJECT, notification.Problem.Number);
                        bodyBuilder.AppendFormat(ADD_WORK_HISTORY_CUST_BODY,
                                notification.InitiatingSupportRep.DisplayName,
                                notification.Problem.Number,
                                notification.Message);
                        // Customer work-history messages leave out the number and assignee lines;
                        // the number already appears in the subject and sentence.
                        notificationDetails = NotificationDetails.DateTimeOpened |
                            NotificationDetails.LongDescription |
                            NotificationDetails.ViewAccessibleIssueLink;
                        break;

                    case ProblemNotificationEvent.Reassignment:
                        defaultSubject = string.Format(REASSIGNMENT_CUST_SUBJECT, notification.Assignee.DisplayName);
                        bodyBuilder.AppendFormat(REASSIGNMENT_CUST_BODY,
                            notification.OldAssignee.IsNew ? "Unassigned" : notification.OldAssignee.DisplayName,
                            notification.Assignee.IsNew ? "Unassigned" : notification.Assignee.DisplayName,
                            notification.DateCreated.ToShortDateString(),
                            notification.DateCreated.ToShortTimeString());
                        notificationDetails = NotificationDetails.Number |
                            NotificationDetails.DateTimeOpened |
                            NotificationDetails.LongDescription |
                            NotificationDetails.ViewAccessibleIssueLink;
                        break;

                    case ProblemNotificationEvent.WorkaroundFound:
                        defaultSubject = string.Format(WORKAROUND_IDENTIFIED_CUST_SUBJECT, notification.Problem.Number);
                        bodyBuilder.AppendFormat(WORKAROUND_IDENTIFIED_CUST_BODY,
                            notification.InitiatingSupportRep.DisplayName,
                            notification.Problem.Number,
                            notification.Message);
                        notificationDetails = NotificationDetails.DateTimeOpened |
                            NotificationDetails.LongDescription |
                            NotificationDetails.ViewAccessibleIssueLink;
                        break;

                    case ProblemNotificationEvent.PublishedToEud:
                        defaultSubject = string.Format(PUBLISH_KNOWN_ISSUE_CUST_SUBJECT, notification.Problem.Number);
                        bodyBuilder.AppendFormat(PUBLISH_KNOWN_ISSUE_CUST_BODY,
                            notification.Problem.Number);
                        notificationDetails = NotificationDetails.DateTimeOpened |
                            NotificationDetails.LongDescription |
                            NotificationDetails.WorkAround |
                            NotificationDetails.RootCause |
                            NotificationDetails.Resolution |
                            NotificationDetails.ViewAccessibleIssueLink;
                        break;

                    case ProblemNotificationEvent.Closed:
                        defaultSubject = string.Format(CLOSED_CUST_SUBJECT, notification.Problem.Number);
                        bodyBuilder.AppendFormat(CLOSED_CUST_BODY,
                            notification.Problem.Priority.ToString());
                        notificationDetails = NotificationDetails.Number |
                            NotificationDetails.LongDescription |
                            NotificationDetails.WorkAround |
                            NotificationDetails.RootCause |
                            NotificationDetails.Resolution |
                            NotificationDetails.ViewAccessibleIssueLink;
                        break;

                    case ProblemNotificationEvent.SenderUpdatedFromEmail:
                        defaultSubject = string.Format(EMAIL_UPDATED_CUST_SUBJECT, notification.Problem.Number);
                        bodyBuilder.AppendFormat(EMAIL_UPDATED_CUST_BODY, notification.Problem.Number);
                        // The acknowledgment to an email sender carries no details. The details
                        // block is empty, so the body ends with two empty paragraph tags.
                        notificationDetails = 0;
                        break;

                    // AssigneeUpdatedFromEmail has no customer case, so it takes the generic
                    // subject with an empty details block.
                    default:
                        break;
                }

                bodyBuilder.AppendFormat("<p>{0}<p>", RetrieveProblemDetailText(notification.Problem, notificationDetails));

                // set the priority to high and set the subject
                // and text for the message accordingly
                email.Priority = EmailPriority.High;
                if (defaultSubject != null && defaultSubject.Length > 0)
                {
                    email.Subject = defaultSubject;
                }
                else
                {
                    email.Subject = "[iSupport] Notification";
                }

                email.Body = bodyBuilder.ToString();
            }

            return email;
        }

        /// <summary>
        /// Looks up the stored template for this event and recipient type. When one exists, its
        /// subject and message go through the correspondence proxy's tag replacement, using the
        /// problem and the notification's message. The template object is changed in place before
        /// it is returned. A new (unsaved) result means there is no template, and the callers then
        /// build the built-in text.
        /// </summary>
        private ProblemCustomNotification GetCustomNotification(ProblemNotification notification, IncidentNotificationRecipient recipient)
        {
            ProblemCustomNotificationLoadSpan loadSpan = new ProblemCustomNotificationLoadSpan(true);
            ProblemCustomNotification notificationTemplate = ProblemCustomNotificationService.GetForEventTypeAndRecipient(loadSpan,
                notification.ProblemEvent,
                recipient);

            if (!notificationTemplate.IsNew)
            {
                using (Data.Proxy.CorrespondenceProxyService proxyService = new Data.Proxy.CorrespondenceProxyService())
                {
                    // run the tags through a last minute filter check
                    string subject = notificationTemplate.Subject;
                    // Blank subject or message text is left as it is, and the replacement call is
                    // skipped.
                    if (subject.Trim().Length > 0)
                    {
                        notificationTemplate.Subject = proxyService.ReplaceTagsWithValues(notification.Problem, subject, notification.Message);
                    }

                    string message = notificationTemplate.Message;
                    if (message.Trim().Length > 0)
                    {
                        notificationTemplate.Message = proxyService.ReplaceTagsWithValues(notification.Problem, message, notification.Message);
                    }
                }
            }

            return notificationTemplate;
        }

        /// <summary>
        /// Builds the HTML details block from the problem, one section per set bit, in a fixed
        /// order. The order is: heading, number, assignee, opened date, impact, urgency, priority,
        /// description, workaround, root cause, resolution, rep link, end user link.
        /// </summary>
        private string RetrieveProblemDetailText(Problem problem, NotificationDetails details)
        {
            StringBuilder notificationText = new StringBuilder();

            // The heading is left out when no bits are set or when the rep link is the only bit.
            // Example: ViewIncidentLink alone gives just the link paragraph, while Number |
            // ViewIncidentLink gives the heading, the number line and the link.
            if ((long)details != 0 && details != NotificationDetails.ViewIncidentLink)
            {
                notificationText.Append(PROBLEM_DETAILS_TEXT);
            }

            if ((details & NotificationDetails.Number) > 0)
            {
                notificationText.AppendFormat(PROBLEM_DETAILS_NUMBER_TEXT, problem.Number);
            }

            if ((details & NotificationDetails.Assignee) > 0)
            {
                // An unsaved assignee shows as "Unassigned" rather than a blank name.
                notificationText.AppendFormat(PROBLEM_DETAILS_ASSIGNEE_TEXT,
                    problem.Assignee.IsNew ? "Unassigned" : problem.Assignee.DisplayName);
            }

            if ((details & NotificationDetails.DateTimeOpened) > 0)
            {
                // CreatedDate is formatted with the current culture's default date and time
                // pattern.
                notificationText.AppendFormat(PROBLEM_DETAILS_DATETIMEOPENED_TEXT, problem.CreatedDate);
            }

            if ((details & NotificationDetails.Impact) > 0)
            {
                notificationText.AppendFormat(PROBLEM_DETAILS_IMPACT_TEXT, problem.Impact.Name);
            }

            if ((details & NotificationDetails.Urgency) > 0)
            {
                notificationText.AppendFormat(PROBLEM_DETAILS_URGENCY_TEXT, problem.Urgency.Name);
            }

            if ((details & NotificationDetails.Priority) > 0)
            {
                notificationText.AppendFormat(PROBLEM_DETAILS_PRIORITY_TEXT, problem.Priority.ToString());
            }

            if ((details & NotificationDetails.LongDescription) > 0)
            {
                // The long description section is appended even when the text is empty, unlike the
                // three sections below.
                notificationText.AppendFormat(PROBLEM_LONG_DESC_TEXT, problem.LongDescription);
            }

            if ((details & NotificationDetails.WorkAround) > 0)
            {
                // Workaround, root cause and resolution are skipped when empty, so a requested
                // section can be absent from the message.
                if (problem.WorkAround != string.Empty)
                {
                    notificationText.AppendFormat(PROBLEM_WORKAROUND_TEXT, problem.WorkAround);
                }
            }

            if ((details & NotificationDetails.RootCause) > 0)
            {
                if (problem.RootCause != string.Empty)
                {
                    notificationText.AppendFormat(PROBLEM_ROOT_CAUSE_TEXT, problem.RootCause);
                }
            }

            if ((details & NotificationDetails.Resolution) > 0)
            {
                if (problem.Resolution != string.Empty)
                {
                    notificationText.AppendFormat(PROBLEM_RESOLUTION_TEXT, problem.Resolution);
                }
            }

            if ((details & NotificationDetails.ViewIncidentLink) > 0)
            {
                // The rep link appears whenever its bit is set. The end user link below also needs
                // SysConfig.Global.EUDEnabled.
                notificationText.AppendFormat(VIEW_PROBLEM_LINK, UriProvider.GetRepProblemUrl(problem));
            }

            if ((details & NotificationDetails.ViewAccessibleIssueLink) > 0 && SysConfig.Global.EUDEnabled)
            {
                notificationText.AppendFormat(VIEW_PROBLEM_LINK, UriProvider.GetUserProblemUrl(problem));
            }

            return notificationText.ToString();
        }

        #region Getting Who to Notify
        /// <summary>
        /// Turns the event into the recipient bits that the two send methods test. Configured
        /// events read their bits from SysConfig.Problem. The two email-update events ignore
        /// configuration and use flags on the notification instead.
        /// </summary>
        public IncidentNotificationRecipient GetWhoToNotify(ProblemNotification notification)
        {

            // first see what is in the configuration
            // for whether or not we should send a notification
            // to anyone here

            IncidentNotificationRecipient notificationConfigSetting = IncidentNotificationRecipient.None;

            // Example: if NotifyOnClosed holds Assignee | ProblemCustomers, SendCustomerEmails
            // handles the ProblemCustomers bit and SendSupportRepEmails handles the Assignee bit.
            // Each sender checks only the bits of its own groups.
            switch ((int)notification.ProblemEvent)
            {
                case ProblemNotificationEvent.WorkHistoryAdd:
                    notificationConfigSetting = SysConfig.Problem.NotifyOnWorkHistoryAdd;
                    break;

                case ProblemNotificationEvent.Create:
                    notificationConfigSetting = SysConfig.Problem.NotifyOnCreate;
                    break;

                case ProblemNotificationEvent.PublishedToEud:
                    notificationConfigSetting = SysConfig.Problem.NotifyOnPublishedToEud;
                    break;

                case ProblemNotificationEvent.Reassignment:
                    notificationConfigSetting = SysConfig.Problem.NotifyOnReassignment;
                    break;

                case ProblemNotificationEvent.Closed:
                    notificationConfigSetting = SysConfig.Problem.NotifyOnClosed;
                    break;

                case ProblemNotificationEvent.WorkaroundFound:
                    notificationConfigSetting = SysConfig.Problem.NotifyOnWorkaroundFound;
                    break;

                case ProblemNotificationEvent.AssigneeUpdatedFromEmail:
                    // The assignee is told about an emailed update when the notification asks for
                    // it or the problem's status type is Closed. Otherwise the result stays None
                    // and Send mails no one.
                    if (notification.SendNotificationToAssignee || notification.Problem.Status.Type == ProblemStatusTypes.Closed)
                    {
                        notificationConfigSetting = IncidentNotificationRecipient.Assignee;
                    }
                    break;

                // external emails -- For these notification, we want to turn the switch off when we don't want to notifity.
                case ProblemNotificationEvent.SenderUpdatedFromEmail:
                    // Only the sender bit is ever returned here, and only when
                    // SendNotificationToSender is set.
                    if (notification.SendNotificationToSender)
                    {
                        notificationConfigSetting = IncidentNotificationRecipient.EmailMessageSender;
                    }
                    break;

                default:
                    // should not happen
                    notificationConfigSetting = IncidentNotificationRecipient.None;
                    break;
            }

            return notificationConfigSetting;
        }

        #endregion

        /// <summary>
        /// Validates the notification and removes it through the provider. Unlike Save, there is no
        /// dirty check, and no related records are touched here.
        /// </summary>
        public static void Delete(ProblemNotification problemNotification)
        {
            ValidateEntity(problemNotification, "problemNotification");

            using (ProblemNotificationProvider provider = new ProblemNotificationProvider())
            {
                provider.Delete(problemNotification);
            }
        }

        #endregion
    }
}
