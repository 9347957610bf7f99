/*
 * Turns an incident event into HTML notification emails and records who received them. A caller
 * either passes an event and an incident to SendNotification, which builds an IncidentNotification
 * through GetNotification, or builds one itself; GetApprovalNotification adds the approval data.
 * SendNotification marks the fields to load, checks the outbound SMTP server and asks
 * GetWhoToNotify for a recipient flag set taken from the SLA or the approval cycle. It then runs
 * SendCustomerEmails and SendSupportRepEmails, which build bodies with GetCustomerEmail or
 * GetSupportRepEmail and deliver each one through SendEmail. Failures collect in the shared
 * InnerErrorMessage buffer, history is written for whoever was reached, and only then is one
 * exception thrown for all failures. SendApprovalReminder follows the same path for a single
 * approver.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.DirectoryServices.Protocols;
using System.DirectoryServices;
using System.Net.Mail;
using System.Net.Mime;

using Fenvolia.Exceptions;
using Fenvolia.Web;

using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.DomainObjects;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Utilities;
using SupportRepresentative = Fenvolia.cSupport.Entities.SupportRepresentative;
using ApprovalRequestDeliveryMethod = Fenvolia.cSupport.Enums.ApprovalRequestDeliveryMethod;

namespace Fenvolia.cSupport.Services
{
    /// <summary>
    /// Sends notification emails for an incident notification event.  This includes email notification for 
    /// an incident being created, updated and resolved.  Notifications are sent to the appropriate recipient
    /// of the email.  The appropriate email address is aquired from the incident.
    /// </summary>
    public class IncidentNotificationService
    {
        #region constants

        #region Notification Subject and Message.
        /// <summary>
        /// The templates in this region are composite format strings: each {n} is filled by
        /// string.Format or StringBuilder.AppendFormat with the arguments in order. A REP template
        /// is used by GetSupportRepEmail and the matching CUST template by GetCustomerEmail. Adding
        /// a placeholder beyond the arguments a call site supplies makes that call throw
        /// FormatException when the email is built. Extra arguments with no placeholder are
        /// silently ignored.
        /// </summary>
        private const string CREATED_REP_SUBJECT = "[iSupport] New Ticket Created for {0}";
        /// <summary>
        /// {0} receives IncidentPriority.ToString() and {1} the customer display name after
        /// EncodeText, so a name containing angle brackets arrives HTML-escaped in the body.
        /// </summary>
        private const string CREATED_REP_BODY = "This {0} priority incident ticket was created for {1}.";
        /// <summary>
        /// Customer templates with no placeholders are appended with Append rather than
        /// AppendFormat, so literal braces could be added to them without breaking formatting.
        /// </summary>
        private const string CREATED_CUST_SUBJECT = "[iSupport] New Incident Ticket Created";
        private const string CREATED_CUST_BODY = "This incident ticket was created for you.";
        private const string CUST_CREATED_REP_SUBJECT = "[iSupport] New Ticket Submitted by {0}";
        private const string CUST_CREATED_REP_BODY = "This {0} priority incident ticket was submitted by {1}.";
        private const string CUST_CREATED_CUST_SUBJECT = "[iSupport] New Incident Ticket Submitted";
        private const string CUST_CREATED_CUST_BODY = "Your incident ticket has been submitted.";
        /// <summary>
        /// Used for the AutomaticIncident event, the ticket created from an inbound email. {0} in
        /// the subject is the customer display name, which is not encoded because subjects are
        /// plain text.
        /// </summary>
        private const string EMAIL_CREATED_REP_SUBJECT = "[iSupport] New Ticket Submitted by {0} via Email";
        private const string EMAIL_CREATED_REP_BODY = "This {0} priority incident ticket was submitted by {1} via email.";
        private const string EMAIL_CREATED_CUST_SUBJECT = "[iSupport] New Incident Ticket Submitted";
        /// <summary>
        /// {0} and {1} receive DateTime.Now as short date and short time strings at build time, in
        /// the server's local time and culture, not the incident's stored creation time.
        /// </summary>
        private const string EMAIL_CREATED_CUST_BODY = "This incident ticket was created on {0} at {1} from your email.";
        /// <summary>
        /// {0} is the incident number. It is sent to customers for AutomaticEmailUpdate, where the
        /// detail block and view link are deliberately left out of the body.
        /// </summary>
        private const string EMAIL_UPDATED_CUST_SUBJECT = "[iSupport] Acknowledgment of Email Regarding Incident No {0}";
        /// <summary>
        /// Bodies may hold raw HTML such as the paragraph tag here, because every default body is
        /// built inside a StringBuilder that starts with an HTML and body opening.
        /// </summary>
        private const string EMAIL_UPDATED_CUST_BODY = "This email is in response to your email regarding incident number {0}." +
                                                       "<P>The incident has been updated with the information in your email.";
        private const string EMAIL_UPDATED_REP_SUBJECT = "Update Regarding Incident Number {0}";
        /// <summary>
        /// {0} is the sender's email address and {1} the update text from notification.Message.
        /// Both pass through EncodeText before insertion, so markup in the inbound email shows as
        /// text.
        /// </summary>
        private const string EMAIL_UPDATED_REP_BODY = "Update submitted by {0} via Email:<p> {1} ";
        private const string CUST_WORK_HISTORY_ADDED_SUBJECT = "[iSupport] New Activity on Ticket # {0}.";
        /// <summary>
        /// {0} is notification.Message, the text of the added note. The same subject and body are
        /// used for customers and reps on CustomerHistoryAdded.
        /// </summary>
        private const string CUST_WORK_HISTORY_ADDED_BODY = "The following work history note has been added to your ticket: <br>{0}";
        /// <summary>
        /// {0} priority, {1} customer display name, {2} new assignee. The ROUTED_TICKET variants
        /// below replace these when the incident status type is Scheduled.
        /// </summary>
        private const string ROUTED_REP_SUBJECT = "[iSupport] {0} Priority Ticket for {1} Routed to {2}";
        /// <summary>
        /// {1} is the previous assignee and {2} the current one. Both come from the notification's
        /// PreviousRep and CurrentRep, so a route is only described when both are set.
        /// </summary>
        private const string ROUTED_REP_BODY = "This {0} priority incident ticket was assigned to {1} and has been routed to {2}.";
        private const string ROUTED_CUST_SUBJECT = "[iSupport] Incident Ticket Has Been Routed to {0}";
        private const string ROUTED_CUST_BODY = "This incident ticket was assigned to {0} and has been reassigned to {1}.";
        private const string ROUTED_TICKET_REP_SUBJECT = "[iSupport] {0} Ticket for {1} Routed to {2}";
        private const string ROUTED_TICKET_REP_BODY = "This {0} priority ticket was assigned to {1} and has been routed to {2}.";
        private const string ROUTED_TICKET_CUST_SUBJECT = "[iSupport] Ticket Has Been Routed to {0}";
        private const string ROUTED_TICKET_CUST_BODY = "This ticket was assigned to {0} and has been reassigned to {1}.";
        /// <summary>
        /// {0} priority name and {1} customer name. The closed body is followed by the resolution
        /// block in rep emails for every closure.
        /// </summary>
        private const string CLOSED_REP_SUBJECT = "[iSupport] {0} Priority Ticket for {1} Has Been Closed";
        private const string CLOSED_REP_BODY = "This {0} priority incident ticket has been closed.";
        private const string CLOSED_CUST_SUBJECT = "[iSupport] Incident Ticket Has Been Closed";
        private const string CLOSED_CUST_BODY = "This incident ticket has been closed.";
        /// <summary>
        /// {0} is the incident number and {1} the customer display name. The body has no
        /// placeholders but is still passed through AppendFormat, so it must not contain bare
        /// braces.
        /// </summary>
        private const string REOPENED_REP_SUBJECT = "[iSupport] Ticket # {0} for {1} Has Been Reopened";
        private const string REOPENED_REP_BODY = "The following incident has been reopened.";
        private const string REOPENED_CUST_SUBJECT = "[iSupport] Ticket # {0} Has Been Reopened";
        private const string REOPENED_CUST_BODY = "The following incident has been reopened.";
        private const string WARNING_REP_SUBJECT = "[iSupport] Ticket for {0} - {1} Priority Escalation Warning";
        /// <summary>
        /// {0} is the current priority and {1} the priority one enum step higher, computed in
        /// GetSupportRepEmail. {2} and {3} are NextEscalationDate as short date and time, and {4}
        /// is CurrentRepTimeZone.TimeZoneOffset, printed after the time.
        /// </summary>
        private const string WARNING_REP_BODY = "This incident ticket will escalate from {0} priority to {1} priority on {2} at {3} {4}.";
        private const string WARNING_CUST_SUBJECT = "[iSupport] Incident Ticket Escalation Warning";
        /// <summary>
        /// {0} and {1} are NextEscalationDate as short date and time, and {2} is the current rep's
        /// time zone offset, so the customer sees the time in the assignee's zone.
        /// </summary>
        private const string WARNING_CUST_BODY = "This incident ticket will escalate on {0} at {1} {2}.";
        /// <summary>
        /// GetCustomerEmail uses this template for EmergencyPriorityWarning with the priority in
        /// {0}. The CUST-named template on the next line is the one GetSupportRepEmail uses for
        /// that event.
        /// </summary>
        private const string EMERG_WARNING_BODY = "This {0} priority incident ticket will escalate on {1} at {2} {3}.";
        private const string EMERG_WARNING_CUST_BODY = "This incident ticket will escalate on {0} at {1} {2}.";
        private const string ESCALATION_REP_SUBJECT = "[iSupport] Ticket for {0} Has Escalated to {1} Priority";
        /// <summary>
        /// {0} is the priority one enum step below the current one, {1} the current priority, and
        /// {2} and {3} the server's current date and time at build time.
        /// </summary>
        private const string ESCALATION_REP_BODY = "This incident ticket escalated from {0} priority to {1} priority on {2} at {3}.";
        private const string ESCALATION_CUST_SUBJECT = "[iSupport] Incident Ticket Has Escalated";
        private const string ESCALATION_CUST_BODY = "This incident ticket escalated on {0} at {1}.";
        /// <summary>
        /// Sent to reps for the EmergencyPriority event instead of the generic escalation text,
        /// since no higher priority follows; {0} is the customer display name.
        /// </summary>
        private const string EMER_ESCALATION_SUBJECT = "[iSupport] Ticket for {0} Has Exceeded the Emergency Priority";
        private const string EMER_ESCALATION_BODY = "This incident ticket has exceeded the Emergency priority on {0} at {1}.";
        private const string WARNING_AR_REP_SUBJECT = "[iSupport] {0} Priority Ticket for {1} - Auto-Reassignment Warning";
        /// <summary>
        /// {0} priority, {1} current assignee, {2} and {3} NextEscalationDate date and time, {4}
        /// the current rep's time zone offset. It is shared by all four auto-route warning events.
        /// </summary>
        private const string WARNING_AR_REP_BODY = "This {0} priority incident ticket is assigned to {1} and will be auto-reassigned on {2} at {3} {4}.";
        private const string WARNING_AR_CUST_SUBJECT = "[iSupport] Incident Ticket - Auto-Reassignment Warning";
        private const string WARNING_AR_CUST_BODY = "This incident ticket is assigned to {0} and will be reassigned on {1} at {2} {3}.";
        /// <summary>
        /// Acknowledgment subjects take the incident number; the body's {0} is the current rep's
        /// display name, used for both customers and reps.
        /// </summary>
        private const string ACKNOWLEDGMENT_SUBJECT = "[iSupport] Incident #{0} Acknowledged by Assignee";
        private const string ACKNOWLEDGMENT_BODY = "This incident has been acknowledged by {0}.";
        private const string ACKNOWLEDGMENT_WARNING_SUBJECT = "[iSupport] Incident #{0} Acknowledgment Warning";
        /// <summary>
        /// {0} assignee name, {1} incident number, {2} priority, {3} and {4} NextEscalationDate
        /// date and time, {5} time zone offset. The customer version below drops the priority and
        /// the offset.
        /// </summary>
        private const string ACKNOWLEDGMENT_WARNING_REP_BODY =
            "{0} has not acknowledged Incident #{1}; the acknowledgment time limit for this " +
            "{2} priority incident is on {3} at {4} {5}.";
        private const string ACKNOWLEDGMENT_WARNING_CUST_BODY = "{0} has not acknowledged Incident #{1}; the acknowledgment time limit for this " +
                                                                "incident is on {2} at {3}.";
        private const string ACKNOWLEDGMENT_EXCEEDED_SUBJECT = "[iSupport] Incident #{0} Acknowledgment Time Limit Exceeded";
        private const string ACKNOWLEDGMENT_EXCEEDED_REP_BODY = "The acknowledgment time limit for this {0} priority incident was exceeded on {1} at {2}.";
        private const string ACKNOWLEDGMENT_EXCEEDED_CUST_BODY = "The acknowledgment time limit for this incident was exceeded on {0} at {1}.";
        /// <summary>
        /// {0} priority, {1} customer name, {2} new assignee. It is shared by the four auto-route
        /// events, and the body stamps the server's current date and time.
        /// </summary>
        private const string ESCALATION_AR_REP_SUBJECT = "[iSupport] {0} Priority Ticket for {1} Auto-Reassigned to {2}";
        private const string ESCALATION_AR_REP_BODY = "This {0} priority incident ticket was assigned to {1} and has been auto-reassigned to {2} on {3} at {4}.";
        private const string ESCALATION_AR_CUST_SUBJECT = "[iSupport] Incident Ticket Has Been Reassigned to {0}";
        private const string ESCALATION_AR_CUST_BODY = "This incident ticket was assigned to {0} and has been reassigned to {1} on {2} at {3}.";
        private const string CLOSED_WARNING_REP_SUBJECT = "[iSupport] Ticket for {0} Closure Time Limit Warning";
        /// <summary>
        /// {0} priority, {1} and {2} NextEscalationDate date and time, {3} time zone offset.
        /// ClosureWarning has no customer template, so a customer recipient gets the generic
        /// subject and a body with only the detail block.
        /// </summary>
        private const string CLOSED_WARNING_REP_BODY = "The closure time limit for this {0} priority incident ticket will be exceeded on {1} at {2} {3}.";
        private const string CLOSED_EXCEEDED_REP_SUBJECT = "[iSupport] Ticket for {0} Has Not Been Closed";
        private const string CLOSED_EXCEEDED_REP_BODY = "This {0} priority incident ticket did not close by {1} at {2}.";
        private const string CLOSED_EXCEEDED_CUST_SUBJECT = "[iSupport] Incident Ticket Has Not Been Closed";
        private const string CLOSED_EXCEEDED_CUST_BODY = "This incident ticket did not close by {0} at {1}.";
        /// <summary>
        /// The CONVERTED templates describe a scheduled ticket that has turned into an open ticket;
        /// the body's {0} is the incident priority read directly from the incident.
        /// </summary>
        private const string CONVERTED_REP_SUBJECT = "[iSupport] Scheduled Ticket #{0} Now Open";
        private const string CONVERTED_REP_BODY = "This {0} priority scheduled ticket was created for {1}. It is now open.";
        private const string CONVERTED_CUST_SUBJECT = "[iSupport] Scheduled Ticket Now Open";
        private const string CONVERTED_CUST_BODY = "This scheduled ticket is now open.";
        private const string CONVERTED_WARNING_REP_SUBJECT = "[iSupport] Scheduled Ticket #{0} Open Warning";
        /// <summary>
        /// {0} receives Incident.ConversionDate as a DateTime, so it prints with the default
        /// general date and time format of the current culture.
        /// </summary>
        private const string CONVERTED_WARNING_REP_BODY = "The following scheduled ticket will open on {0}.";
        private const string CONVERTED_WARNING_CUST_SUBJECT = "[iSupport] Scheduled Ticket #{0} Will Open Soon";
        private const string CONVERTED_WARNING_CUST_BODY = "The following scheduled ticket will open on {0}.";
        private const string SCHEDULE_GENERATED_REP_SUBJECT = "[iSupport] Scheduled Ticket #{0} Generated";
        /// <summary>
        /// {0} is again the raw ConversionDate, the moment the scheduled ticket will switch to an
        /// open status.
        /// </summary>
        private const string SCHEDULE_GENERATED_REP_BODY = "This scheduled ticket has been generated.  The status will change to an open status at {0}.";
        private const string SCHEDULE_GENERATED_CUST_SUBJECT = "[iSupport] Ticket #{0} Scheduled";
        private const string SCHEDULE_GENERATED_CUST_BODY = "The ticket has been scheduled.  The status will change to an open status at {0}.";
        private const string INITIAL_REQUEST_REP_SUBJECT = "[iSupport] Incident {0} Submitted for Approval";
        private const string INITIAL_REQUEST_REP_BODY = "An approval request has been submitted for incident {0}.";
        private const string INITIAL_REQUEST_CUST_SUBJECT = "[iSupport] Incident {0} Submitted for Approval";
        private const string INITIAL_REQUEST_CUST_BODY = "An approval request has been submitted for incident {0}.";
        private const string IN_PROGRESS_REP_SUBJECT = "[iSupport] Approval for Incident {0} In Progress";
        private const string IN_PROGRESS_REP_BODY = "Incident {0} is currently in the approval process.";
        private const string IN_PROGRESS_CUST_SUBJECT = "[iSupport] Approval for Incident {0} In Progress";
        private const string IN_PROGRESS_CUST_BODY = "Incident {0} is currently in the approval process.";
        private const string DECLINE_REP_SUBJECT = "[iSupport] Incident {0} Approval Request Has Been Declined";
        private const string DECLINE_REP_BODY = "The approval request for incident {0} has been declined.";
        private const string DECLINE_CUST_SUBJECT = "[iSupport] Incident {0} Approval Request Has Been Declined";
        private const string DECLINE_CUST_BODY = "The approval request for incident {0} has been declined.";
        private const string FINAL_APPROVAL_REP_SUBJECT = "[iSupport] Incident {0} Approval Process is Complete";
        private const string FINAL_APPROVAL_REP_BODY = "Incident {0} has been approved.";
        private const string FINAL_APPROVAL_CUST_SUBJECT = "[iSupport] Incident {0} Approval Process is Complete";
        private const string FINAL_APPROVAL_CUST_BODY = "Incident {0} has been approved.";
        /// <summary>
        /// {0} appears twice so the same URL is both the link target and the visible text. The URL
        /// comes from UriProvider: the user URL for customers and the rep URL for support reps.
        /// </summary>
        private const string VIEW_INCIDENT_LINK = "<p>Click the following link to view this incident:<br><a href=\"{0}\">{0}</a>.";
        /// <summary>
        /// Appended to rep emails only when the global MobileDesktopEnabled setting is on and the
        /// ticket is not scheduled.
        /// </summary>
        private const string VIEW_MOBILE_INCIDENT_LINK = "<p>Click the following link to view this incident in the Mobile Desktop:<br><a href=\"{0}\">{0}</a>.";
        private const string VIEW_TICKET_LINK = "<p>Click the following link to view this ticket:<br><a href=\"{0}\">{0}</a>.";
        /// <summary>
        /// Customer details block for rep emails only. All three values pass through EncodeText at
        /// the call site, and a null phone or address is passed through as null, which formats as
        /// empty.
        /// </summary>
        private const string CUSTOMER_DETAILS_TEXT = "<p><b>Customer Details</b><br>Name: {0}<br>Phone: {1}" +
                                                     "<br>Email: {2}<br>";
        /// <summary>
        /// These fragments are assembled by RetrieveIncidentDetailText: heading 1 or 5, then
        /// priority and assignee for reps only, then exactly one of the opened, reopened or
        /// scheduled-open date lines.
        /// </summary>
        private const string INCIDENT_DETAILS_TEXT_1 = "<b>Incident Details</b><br>Ticket Number: {0}<br>";
        private const string INCIDENT_DETAILS_TEXT_2 = "Assignee: {0}<br>";        
        private const string INCIDENT_DETAILS_TEXT_3 = "Date/Time Opened: {0}";
        private const string INCIDENT_DETAILS_TEXT_4 = "Date/Time Reopened: {0}";
        private const string INCIDENT_DETAILS_TEXT_5 = "<b>Ticket Details</b><br>Ticket Number: {0}<br>";
        private const string INCIDENT_DETAILS_TEXT_6 = "Scheduled Open Date/Time: {0}";
        private const string INCIDENT_PRIORITY_TEXT = "Priority: {0}<br>";
        /// <summary>
        /// {0} is the incident description after RemoveImageTags and HtmlUtility.EscapeString, in
        /// that order.
        /// </summary>
        private const string ISSUE_DESC_TEXT = "<b>Description</b><br>{0}";
        private const string ISSUE_RES_TEXT = "<b>Resolution</b><br>{0}";
        /// <summary>
        /// {0} is Environment.NewLine, {1} the recipient's display name, {2} the address, {3} the
        /// recipient flag name and {4} the exception message. One such line is appended to
        /// InnerErrorMessage per failed recipient.
        /// </summary>
        private const string EMAIL_ERROR_MESSAGE = "Unable to send email to ({1}, {2}) for {3} notification.{0}"
                                                 + "Reason: {4}{0}";
        /// <summary>
        /// Same placeholder layout as the error message without a reason argument. It is recorded
        /// when the inbound address service flags the target address as an email loop.
        /// </summary>
        private const string EMAIL_LOOP_MESSAGE = "Email was not sent to ({1}, {2} ) for {3} notification.{0}"
                                        + "Reason: The address has been flagged for causing an email loop.{0}";
        /// <summary>
        /// Recorded instead of sending when the target equals the configured reply-to address. That
        /// check runs before the loop check, so such an address yields this message and not the
        /// loop message.
        /// </summary>
        private const string EMAIL_GLOBAL_REPLY_TO_MESSAGE = "Email was not sent to ({1}, {2} ) for {3} notification.{0}"
                                                 + "Reason: The address is the same as the configured email notification reply-to address.{0}";
        
        //Approval Notification Emails
        private const string APPROVAL_INITIATED_SUBJECT = "  [iSupport] Approval Initiated for Incident {0}";
        private const string APPROVAL_INITIATED_BODY = "Incident {0} is currently in the approval process.";
        private const string APPROVAL_REQUESTED_SUBJECT = " [iSupport] Incident {0}\u00A0Requires Your Approval";
        private const string APPROVAL_REQUESTED_BODY = "Incident {0} requires your approval.";
        private const string APPROVAL_REQUEST_APPROVED_SUBJECT = " [iSupport] Incident {0} Approval Request Approved";
        /// <summary>
        /// {0} approver name and {1} incident number. The OVERRIDE variant adds {2}, the approver
        /// on whose behalf the overriding rep acted, and names the overrider first.
        /// </summary>
        private const string APPROVAL_REQUEST_APPROVED_BODY = "{0} approved Incident {1}.";
        private const string APPROVAL_REQUEST_APPROVED_OVERRIDE_BODY = "{0} approved Incident {1} for {2}.";
        private const string APPROVAL_REQUEST_DECLINED_SUBJECT = "[iSupport] Incident {0} Approval Request Declined";
        private const string APPROVAL_REQUEST_DECLINED_BODY = "{0} declined Incident {1}.";
        private const string APPROVAL_REQUEST_DECLINED_OVERRIDE_BODY = "{0} declined Incident {1} for {2}.";
        private const string APPROVAL_FINAL_APPROVAL_SUBJECT = " [iSupport] Incident {0} Approved";
        private const string APPROVAL_FINAL_APPROVAL_BODY = "Incident {0} has been approved.";
        private const string APPROVAL_FINAL_DECLINE_SUBJECT = "[iSupport] Incident {0} Declined";
        private const string APPROVAL_FINAL_DECLINE_BODY = "Incident {0} has been declined.";
        private const string APPROVAL_COMMENTS_ADDED_SUBJECT = "[iSupport] Incident {0} Approver Comments";
        /// <summary>
        /// {0} is the ApprovalApprover display name. The comment text itself is appended
        /// separately, encoded, whenever ApprovalComment is non-empty.
        /// </summary>
        private const string APPROVAL_COMMENTS_ADDED_BODY = "{0} provided comment for Incident {1}. ";
        private const string APPROVAL_CANCELED_SUBJECT = "[iSupport] Incident {0} Approval Process Cancelled";
        /// <summary>
        /// {0} is the approval cycle name and {1} the incident number. There is no closing period,
        /// because the caller appends either " by name." or "." depending on whether an approver is
        /// set.
        /// </summary>
        private const string APPROVAL_CANCELED_BODY = "The {0} approval cycle for Incident {1} has been cancelled";
        private const string APPROVAL_REMINDER_SUBJECT = "[iSupport] Incident {0} Approval Reminder";
        private const string APPROVAL_REMINDER_BODY = "Attention: Incident {0} requires your approval.";
        #endregion
        #endregion

        #region local fields
        /// <summary>
        /// Backing store for InnerErrorMessage. It holds the per-recipient failure lines for the
        /// current send pass and is shared by every SendEmail call on this instance.
        /// </summary>
        private StringBuilder innerErrorMessage;
        #endregion

        #region properties

        /// <summary>
        /// Contains a minimal representation of the Exception message generated when an 
        /// error occurs sending the message.
        /// </summary>
        private StringBuilder InnerErrorMessage
        {
            // Creates the buffer on first access, so SendEmail can append even when called before
            // any send pass has reset it.
            get
            {
                if (innerErrorMessage == null)
                {
                    innerErrorMessage = new StringBuilder();
                }
                return innerErrorMessage;
            }
            // SendNotification and SendApprovalReminder assign a new buffer at the start of each
            // pass, so failures from an earlier call on the same instance are not repeated in the
            // next exception.
            set
            {
                innerErrorMessage = value;
            }
        }
        #endregion

        #region public methods
        /// <summary>
        /// Creates and sends a notification to the appropriate customer and support rep(s) for the notification 
        /// event passed in.
        /// </summary>
        /// <param name="notificationEvent">The event for which the notification is being sent.</param>
        /// <param name="incident">The incident from which the notification is being sent.</param>
        public void SendNotification(IncidentNotifcationEvent notificationEvent, Incident incident)
        {
            // Two steps: GetNotification marks the incident fields to load and snapshots them into
            // a new IncidentNotification, and the other overload then sends it.
            SendNotification(GetNotification(incident, notificationEvent));
        }

        /// <summary>
        /// Sends a notification to the appropriate customer and support reps, based on the data in the passed in 
        /// notification object.
        /// </summary>
        /// <param name="notification">The notification to be sent.</param>
        public void SendNotification(IncidentNotification notification)
        {
            //29202: Load additional data for the customer and supportrep in a single proxy call
            //this prevents additional hits to the database later in the process.
            notification.Incident.EffectiveSla.LoadSpan.LoadAllProperties();
            // These flags mark what the later builders read: status type for scheduled and closed
            // checks, the full outbound email account for From addresses and sending, and the
            // number for subjects and history.
            notification.Incident.LoadSpan.Status.Type.Load = true;
            notification.Incident.EmailServerAccount.LoadSpan.LoadAllProperties();
            notification.Incident.LoadSpan.Number.Load = true;

            // The customer's phone is only read by CUSTOMER_DETAILS_TEXT in rep emails; the email
            // address and display name feed the customer sends and rep subjects.
            notification.Customer.LoadSpan.EmailAddress.Load = true;
            notification.Customer.LoadSpan.DisplayName.Load = true;
            notification.Customer.LoadSpan.Phone.Load = true;

            // The author's email address is the target of the NonHierarchicalSupportRep recipient
            // flag.
            notification.Author.LoadSpan.EmailAddress.Load = true;

            // Current rep email, pager, name and both reps-to-notify addresses are read by
            // SendSupportRepEmails for the CurrentRep flags and by the detail text for the
            // assignee line.
            notification.CurrentRep.LoadSpan.EmailAddress.Load = true;
            notification.CurrentRep.LoadSpan.PagerAddress.Load = true;
            notification.CurrentRep.LoadSpan.DisplayName.Load = true;
            notification.CurrentRep.LoadSpan.FirstRepToNotify.EmailAddress.Load = true;
            notification.CurrentRep.LoadSpan.SecondRepToNotify.EmailAddress.Load = true;

            // The previous rep's fields serve the PreviousRep flags and the from/to text of route
            // and auto-route messages.
            notification.PreviousRep.LoadSpan.EmailAddress.Load = true;
            notification.PreviousRep.LoadSpan.PagerAddress.Load = true;
            notification.PreviousRep.LoadSpan.DisplayName.Load = true;
            notification.PreviousRep.LoadSpan.FirstRepToNotify.EmailAddress.Load = true;
            notification.PreviousRep.LoadSpan.SecondRepToNotify.EmailAddress.Load = true;

            // The initiating rep's email and pager become the suppression keys in
            // SendSupportRepEmails, so the person who caused the event is not emailed about it.
            notification.InitiatingSupportRep.LoadSpan.EmailAddress.Load = true;
            notification.InitiatingSupportRep.LoadSpan.PagerAddress.Load = true;

            // Each approval event marks only the one ApprovalCycle who-to-notify setting that
            // GetWhoToNotify reads for that same event; non-approval events leave ApprovalCycle
            // untouched here.
            switch ((long)notification.EventType)
            {
                case IncidentNotifcationEvent.APInitiated:
                    notification.ApprovalCycle.LoadSpan.WhoToNotifyOnInitiated.Load = true;
                    break;
                case IncidentNotifcationEvent.APRequestSent:
                    notification.ApprovalCycle.LoadSpan.WhoToNotifyOnRequest.Load = true;
                    break;
                case IncidentNotifcationEvent.APResolutionApproved:
                    notification.ApprovalCycle.LoadSpan.WhoToNotifyOnRequestApproved.Load = true;
                    break;
                case IncidentNotifcationEvent.APResolutionDeclined:
                    notification.ApprovalCycle.LoadSpan.WhoToNotifyOnRequestDeclined.Load = true;
                    break;
                case IncidentNotifcationEvent.APFinalApproval:
                    notification.ApprovalCycle.LoadSpan.WhoToNotifyOnFinalApproval.Load = true;
                    break;
                case IncidentNotifcationEvent.APFinalDecline:
                    notification.ApprovalCycle.LoadSpan.WhoToNotifyOnFinalDecline.Load = true;
                    break;
                case IncidentNotifcationEvent.APCommentsAdded:
                    notification.ApprovalCycle.LoadSpan.WhoToNotifyOnCommentAdded.Load = true;
                    break;
                case IncidentNotifcationEvent.APCanceled:
                    notification.ApprovalCycle.LoadSpan.WhoToNotifyOnCanceled.Load = true;
                    break;
            }

            // Uses the incident's own outbound email account for the reachability check when one
            // is attached (not IsNew), otherwise the parameterless check against the default
            // server.
            bool isServerAlive = false;
            if (!notification.Incident.EmailServerAccount.IsNew)
            {
                isServerAlive = EmailService.IsSmtpServerAlive(notification.Incident.EmailServerAccount);
            }
            else
            {
                isServerAlive = EmailService.IsSmtpServerAlive();
            }

            //if we can't reach the smtp server, don't attempt to send, just discard silently.
            if (isServerAlive)
            {
                // Starts a fresh error buffer for this pass, so the exception below lists only
                // this notification's failures.
                InnerErrorMessage = new StringBuilder();

                IncidentNotificationRecipient whoToNotify, customersNotified, supportRepsNotified;
                // A flag set of None, for example from an event not listed in GetWhoToNotify or an
                // SLA that disables it, skips sending and history, and no exception is raised.
                whoToNotify = GetWhoToNotify(notification);
                if (whoToNotify != IncidentNotificationRecipient.None)
                {
                    // Customers are sent first, then reps. Each method returns only the flags for
                    // recipient groups where at least one send succeeded, while every skip or
                    // failure is appended to InnerErrorMessage.
                    customersNotified = SendCustomerEmails(notification, whoToNotify);
                    supportRepsNotified = SendSupportRepEmails(notification, whoToNotify);
                    if (customersNotified != IncidentNotificationRecipient.None
                        || supportRepsNotified != IncidentNotificationRecipient.None)
                    {
                        // History is written before the error check, so recipients who were
                        // reached are recorded even when others failed and an exception follows.
                        AddNotificationsToHistory(notification, customersNotified, supportRepsNotified);
                    }
                }

                // A non-empty buffer means at least one recipient was skipped or failed. A header
                // naming the event and incident number, followed by a blank line (two newlines),
                // is inserted at position 0.
                if (InnerErrorMessage.Length > 0)
                {
                    InnerErrorMessage.Insert(0, String.Format("Email was not sent to the following recipients for the {0} notification regarding incident number {1}." +
                        "{2}{2}", notification.EventType.ToString(), notification.IncidentNumber, Environment.NewLine));

                    // Thrown after all sends and the history save. Callers receive one exception
                    // with code NotificationFailureNotImportant that summarises every failure; no
                    // sends are retried.
                    throw new FenvoliaException(InnerErrorMessage.ToString(), ExceptionCodes.NotificationFailureNotImportant);
                }
            }
        }

        /// <summary>
        /// Constructs a notification object based on the incident and notification event passed in.
        /// </summary>
        /// <param name="incident">The incident for which to construct the notification.</param>
        /// <param name="notificationEvent">The notification event for which to construct the notification.</param>
        /// <returns>An instance of IncidentNotification.</returns>
        public IncidentNotification GetNotification(Incident incident, IncidentNotifcationEvent notificationEvent)
        {
            //29202: Load additional data for the customer and supportrep in 
            //a single proxy call. this prevents additional hits to the database later in the process.
            incident.LoadSpan.EffectiveSla.Load = true;
            // Each flag must be set before the matching property is read below, so the values come
            // back in one load instead of one trip per property.
            incident.LoadSpan.Author.Load = true;
            incident.LoadSpan.Category.Load = true;
            incident.LoadSpan.Assignee.Load = true; 
            incident.LoadSpan.Customer.Load = true;
            incident.LoadSpan.IssueDescription.Load = true;
            incident.LoadSpan.Number.Load = true;
            incident.LoadSpan.CreatedDate.Load = true;
            incident.LoadSpan.Priority.Load = true;
            incident.LoadSpan.PreviousAssignee.Load = true;
            incident.LoadSpan.Status.Type.Load = true;
            incident.LoadSpan.IssueResolution.Load = true;
            incident.LoadSpan.Attachments.Load = true;
            incident.LoadSpan.EmailServerAccount.Load = true;
            // The notification is a snapshot of the incident's values at this moment; later
            // changes to the incident's scalar fields do not alter what is sent.
            IncidentNotification notification = new IncidentNotification();
            notification.Author = incident.Author;
            notification.Category = incident.Category;
            notification.CurrentRep = incident.Assignee;
            notification.Customer = incident.Customer;
            // EventType drives every later switch: recipients, templates, the history category and
            // the reminder tracking.
            notification.EventType = notificationEvent;
            notification.IncidentDescription = incident.IssueDescription;
            notification.Incident = incident;
            notification.IncidentNumber = incident.Number;
            notification.IncidentOpenedDate = incident.CreatedDate;
            notification.IncidentPriority = incident.Priority;
            notification.PreviousRep = incident.PreviousAssignee;
            notification.Incident.EmailServerAccount = incident.EmailServerAccount;

            //if the status type of the incident is resolved, then set the
            //incident resolution, otherwise, leave it empty.
            if (incident.Status.Type == IncidentStatusTypes.Closed)
            {
                notification.IncidentResolution = incident.IssueResolution;
            }

            return notification;
        }

        /// <summary>
        /// Construct a notification for Approval Cycle notifications.
        /// </summary>
        /// <param name="incident">The incident for which to construct the notification.</param>
        /// <param name="notificationEvent">The notification event for which to construct the notification.</param>
        /// <param name="approvalNotificationOrder">The order in which the cycle is to send notifications.</param>
        /// <param name="approver">The approver for this notification.</param>
        /// <param name="overrider">The overriding Support Rep for this notification.</param>
        /// <param name="approvalCycle">The applicable approval cycle.</param>
        /// <param name="comment">The comment associated with this notification.</param>
        /// <param name="approvers">The approvers for this notification.</param>
        /// <returns>An instance of IncidentNotification.</returns>
        public IncidentNotification GetApprovalNotification(Incident incident, IncidentNotifcationEvent notificationEvent, ApprovalCycleNotificationOrderType approvalNotificationOrder
            , IApprover approver, SupportRepresentative overrider, ApprovalCycle approvalCycle, string comment, List<IApprover> approvers)
        {
            // Starts from the ordinary notification, so all incident fields and load flags are
            // set, then adds the approval-specific data the approval templates read.
            IncidentNotification notification = GetNotification(incident, notificationEvent);
            // Decides in both senders whether every approver in Approvers is emailed at once
            // (AllApproversSimultaneously) or only Approvers[0] (OneAtATime).
            notification.ApprovalCycleNotificationOrder = approvalNotificationOrder;
            notification.ApprovalApprover = approver;
            // The overrider's IsNew state selects between the normal and the OVERRIDE approval
            // texts; it is read for the approved and declined events.
            notification.ApprovalApproverOverrider = overrider;
            notification.ApprovalCycle = approvalCycle;
            notification.ApprovalComment = comment;
            // Approvers is read through Count whenever an approver recipient flag is set, so it
            // must be a list, possibly empty, for those flags; an empty list sends no approver
            // emails.
            notification.Approvers = approvers;
            return notification;
        }
        #endregion

        #region local methods

        /// <summary>
        /// Checks if the status of the incident is open or resolved and returns the appropriate flag value to 
        /// indicate who needs to be notified.
        /// </summary>
        /// <param name="notification">The notification containing the event and incident with the status.</param>
        /// <returns>An IncidentNotificationRecipient flag value indicating who is to be notified.</returns>
        private IncidentNotificationRecipient GetWhoToNotify(IncidentNotification notification)
        {
            // Starts at None; any event not matched below returns None, and SendNotification then
            // sends nothing.
            IncidentNotificationRecipient whoToNotify = IncidentNotificationRecipient.None;
            switch ((long)notification.EventType)
            {
                case IncidentNotifcationEvent.DesktopIncidentSave:
                    // Each SLA value is a combination of IncidentNotificationRecipient flags; for
                    // example Customer combined with CurrentRepViaEmail makes both senders act.
                    whoToNotify = notification.Incident.EffectiveSla.DesktopIncidentCreateWhoToNotify;
                    break;
                case IncidentNotifcationEvent.EUDIncidentSave:
                    whoToNotify = notification.Incident.EffectiveSla.EudIncidentCreateWhoToNotify;
                    break;
                case IncidentNotifcationEvent.DesktopIncidentRoute:
                    whoToNotify = notification.Incident.EffectiveSla.IncidentRouteWhoToNotify;
                    break;
                case IncidentNotifcationEvent.DesktopIncidentClosed:
                    whoToNotify = notification.Incident.EffectiveSla.IncidentClosureWhoToNotify;
                    break;
                case IncidentNotifcationEvent.DesktopIncidentReopen:
                    whoToNotify = notification.Incident.EffectiveSla.IncidentReopenWhoToNotify;
                    break;
                case IncidentNotifcationEvent.AutomaticIncident:
                    // AutomaticIncident, a ticket created from an inbound email, uses the SLA's
                    // email-create setting rather than the desktop or self-service settings.
                    whoToNotify = notification.Incident.EffectiveSla.EmailIncidentCreateWhoToNotify;
                    break;
                case IncidentNotifcationEvent.FirstAutoRouteWarning:
                    whoToNotify = notification.Incident.EffectiveSla.FirstAutoRouteWarningWhoToNotify;
                    break;
                case IncidentNotifcationEvent.FirstAutoRoute:
                    whoToNotify = notification.Incident.EffectiveSla.FirstAutoRouteWhoToNotify;
                    break;
                case IncidentNotifcationEvent.SecondAutoRouteWarning:
                    whoToNotify = notification.Incident.EffectiveSla.SecondAutoRouteWarningWhoToNotify;
                    break;
                case IncidentNotifcationEvent.SecondAutoRoute:
                    whoToNotify = notification.Incident.EffectiveSla.SecondAutoRouteWhoToNotify;
                    break;
                case IncidentNotifcationEvent.ThirdAutoRouteWarning:
                    whoToNotify = notification.Incident.EffectiveSla.ThirdAutoRouteWarningWhoToNotify;
                    break;
                case IncidentNotifcationEvent.ThirdAutoRoute:
                    whoToNotify = notification.Incident.EffectiveSla.ThirdAutoRouteWhoToNotify;
                    break;
                case IncidentNotifcationEvent.FourthAutoRouteWarning:
                    whoToNotify = notification.Incident.EffectiveSla.FourthAutoRouteWarningWhoToNotify;
                    break;
                case IncidentNotifcationEvent.FourthAutoRoute:
                    whoToNotify = notification.Incident.EffectiveSla.FourthAutoRouteWhoToNotify;
                    break;
                case IncidentNotifcationEvent.LowPriorityWarning:
                    whoToNotify = notification.Incident.EffectiveSla.LowPriorityWarningWhoToNotify;
                    break;
                case IncidentNotifcationEvent.LowPriority:
                    whoToNotify = notification.Incident.EffectiveSla.LowPriorityWhoToNotify;
                    break;
                case IncidentNotifcationEvent.MediumPriorityWarning:
                    whoToNotify = notification.Incident.EffectiveSla.MediumPriorityWarningWhoToNotify;
                    break;
                case IncidentNotifcationEvent.MediumPriority:
                    whoToNotify = notification.Incident.EffectiveSla.MediumPriorityWhoToNotify;
                    break;
                case IncidentNotifcationEvent.HighPriorityWarning:
                    whoToNotify = notification.Incident.EffectiveSla.HighPriorityWarningWhoToNotify;
                    break;
                case IncidentNotifcationEvent.HighPriority:
                    whoToNotify = notification.Incident.EffectiveSla.HighPriorityWhoToNotify;
                    break;
                case IncidentNotifcationEvent.EmergencyPriorityWarning:
                    whoToNotify = notification.Incident.EffectiveSla.EmergencyPriorityWarningWhoToNotify;
                    break;
                case IncidentNotifcationEvent.EmergencyPriority:
                    whoToNotify = notification.Incident.EffectiveSla.EmergencyPriorityWhoToNotify;
                    break;
                case IncidentNotifcationEvent.ClosureWarning:
                    whoToNotify = notification.Incident.EffectiveSla.ClosureWarningWhoToNotify;
                    break;
                case IncidentNotifcationEvent.ClosureExceeded:
                    whoToNotify = notification.Incident.EffectiveSla.ClosureExceededWhoToNotify;
                    break;
                case IncidentNotifcationEvent.CustomerHistoryAdded:
                    whoToNotify = notification.Incident.EffectiveSla.CustomerHistoryAddWhoToNotify;
                    break;
                case IncidentNotifcationEvent.AutomaticEmailUpdate:
                    // The flags here come from the notification rather than the SLA. Example:
                    // SendNotficationToAssignee true and SendNotificationToSender true give
                    // CurrentRepViaEmail combined with EmailSender; both false on an open incident
                    // give None.
                    if (notification.SendNotficationToAssignee || notification.Incident.Status.Type == IncidentStatusTypes.Closed)
                    {
                        //notifications are always sent to the current assignee for an email update.
                        //unless the incident is in a waiting status, then we need
                        //to check if the incident is set to send an update to the 
                        //assignee.
                        whoToNotify = IncidentNotificationRecipient.CurrentRepViaEmail;
                    }
                    // The |= keeps any assignee flag set just above. With only the sender flag
                    // true, None combined with EmailSender leaves EmailSender alone.
                    if (notification.SendNotificationToSender)
                    {
                        //if the incident is in a waiting status, then the 
                        //incident does not have an assignee.  therefore,
                        //send it to the person who sent the message.
                        whoToNotify |= IncidentNotificationRecipient.EmailSender;
                    }
                    break;
                case IncidentNotifcationEvent.Acknowledgment:
                    whoToNotify = notification.Incident.EffectiveSla.AcknowledgmentWhoToNotify;
                    break;
                case IncidentNotifcationEvent.AcknowledgmentExceeded:
                    whoToNotify = notification.Incident.EffectiveSla.AcknowledgmentExceededWhoToNotify;
                    break;
                case IncidentNotifcationEvent.AcknowledgmentWarning:
                    whoToNotify = notification.Incident.EffectiveSla.AcknowledgmentWarningWhoToNotify;
                    break;
                case IncidentNotifcationEvent.ConvertedIncident:
                    whoToNotify = notification.Incident.EffectiveSla.ConvertedWhoToNotify;
                    break;
                case IncidentNotifcationEvent.ConversionWarning:
                    whoToNotify = notification.Incident.EffectiveSla.ConvertedWarningWhoToNotify;
                    break;
                case IncidentNotifcationEvent.ScheduledTicketGenerated:
                    whoToNotify = notification.Incident.EffectiveSla.PendingAssignmentWhoToNotify;
                    break;
                case IncidentNotifcationEvent.APInitiated:
                    // Approval events take their recipients from the approval cycle instead of the
                    // SLA; APReminderAll reuses the request recipients.
                    whoToNotify = notification.ApprovalCycle.WhoToNotifyOnInitiated;
                    break;
                case IncidentNotifcationEvent.APRequestSent:
                    whoToNotify = notification.ApprovalCycle.WhoToNotifyOnRequest;
                    break;
                case IncidentNotifcationEvent.APReminderAll:
                    whoToNotify = notification.ApprovalCycle.WhoToNotifyOnRequest;
                    break;
                case IncidentNotifcationEvent.APResolutionApproved:
                    whoToNotify = notification.ApprovalCycle.WhoToNotifyOnRequestApproved;
                    break;
                case IncidentNotifcationEvent.APResolutionDeclined:
                    whoToNotify = notification.ApprovalCycle.WhoToNotifyOnRequestDeclined;
                    break;
                case IncidentNotifcationEvent.APFinalApproval:
                    whoToNotify = notification.ApprovalCycle.WhoToNotifyOnFinalApproval;
                    break;
                case IncidentNotifcationEvent.APFinalDecline:
                    whoToNotify = notification.ApprovalCycle.WhoToNotifyOnFinalDecline;
                    break;
                case IncidentNotifcationEvent.APCommentsAdded:
                    whoToNotify = notification.ApprovalCycle.WhoToNotifyOnCommentAdded;
                    break;
                case IncidentNotifcationEvent.APCanceled:
                    whoToNotify = notification.ApprovalCycle.WhoToNotifyOnCanceled;
                    break;
            }

            return whoToNotify;
        }

        /// <summary>
        /// Sends a notification to the customer.
        /// </summary>
        /// <param name="notification">The notification to be sent.</param>
        /// <param name="whoToNotify">The recipients to be notified.</param>
        private IncidentNotificationRecipient SendCustomerEmails(IncidentNotification notification, IncidentNotificationRecipient whoToNotify)
        {
            // Builds the customer-side flag set bit by bit; only groups with at least one
            // successful send are added.
            IncidentNotificationRecipient customersNotified = IncidentNotificationRecipient.None;
            Email email = null;
            // These two collections are declared here so the CC branch can load them once and the
            // OthersToNotify block below can reuse them instead of querying again.
            CustomerCollection othersToNotifyCC = null;
            SupportRepresentativeCollection customerOtherToNotifyCC = null;

            // A narrow span loading only email address and display name, which is all the CC list
            // and the per-recipient sends read.
            CustomerLoadSpan customerSpan = new CustomerLoadSpan(false);
            customerSpan.EmailAddress.Load = true;
            customerSpan.DisplayName.Load = true;

            SupportRepresentativeLoadSpan srSpan = new SupportRepresentativeLoadSpan(false);
            srSpan.EmailAddress.Load = true;
            srSpan.DisplayName.Load = true;

            //the customer has the email address on the incident.
            if ((whoToNotify & IncidentNotificationRecipient.Customer) > 0)
            {
                // The Customer branch wins over CustomerWithAssociatedOthersToNotify because the
                // second test is an else-if; when both flags are set, the CC variant is never
                // sent.
                email = GetCustomerEmail(notification, IncidentNotificationRecipient.Customer);
                //lowercase and trim the email address from the incident being sent.
                email.To = notification.Customer.EmailAddress.ToLower().Trim();

                bool emailSent;
                // An Identifier above zero means the incident was tied to a specific outbound
                // account; otherwise the global default account is passed.
                if (notification.Incident.EmailServerAccount.Identifier > 0)
                {
                    emailSent = SendEmail(email, notification.Customer.DisplayName, IncidentNotificationRecipient.Customer, notification.Incident.EmailServerAccount);
                }
                else
                {
                    emailSent = SendEmail(email, notification.Customer.DisplayName, IncidentNotificationRecipient.Customer, SysConfig.Global.DefaultOutboundEmailAccount);
                }

                if (emailSent)
                {
                    customersNotified |= IncidentNotificationRecipient.Customer;
                }
            }
            else if (SysConfig.Global.OthersToNotifyEnabled
                && (whoToNotify & IncidentNotificationRecipient.CustomerWithAssociatedOthersToNotify) > 0)
            {
                email = GetCustomerEmail(notification, IncidentNotificationRecipient.CustomerWithAssociatedOthersToNotify);
                //lowercase and trim the email address from the incident being sent.
                email.To = notification.Customer.EmailAddress.ToLower().Trim();

                // Stored in the outer variables so the OthersToNotify block can detect by null
                // that they are already loaded.
                othersToNotifyCC = CustomerCollectionService.GetAllOthersToNotify(notification.Incident, customerSpan);
                customerOtherToNotifyCC = SupportRepresentativeCollectionService.GetAllOthersToNotify(notification.Incident, srSpan);

                // The CC list skips anyone whose normalised address equals the To address.
                // Example: To "b@x", others "A@x" and "b@x" give "a@x, " before trimming, and
                // "a@x" after.
                StringBuilder cc = new StringBuilder();
                if (othersToNotifyCC.Count > 0)
                {
                    foreach (Customer c in othersToNotifyCC)
                    {
                        if (c.EmailAddress.ToLower().Trim() != email.To)
                        {
                            cc.Append(c.EmailAddress.ToLower().Trim());
                            cc.Append(", ");
                        }
                    }
                }

                if (customerOtherToNotifyCC.Count > 0)
                {
                    foreach (SupportRepresentative sr in customerOtherToNotifyCC)
                    {
                        if (sr.EmailAddress.ToLower().Trim() != email.To)
                        {
                            cc.Append(sr.EmailAddress.ToLower().Trim());
                            cc.Append(", ");
                        }
                    }
                }

                if (cc.Length > 0)
                {
                    // Removes the final ", " separator: every appended address is followed by one,
                    // so the last two characters are always that separator.
                    email.Cc = cc.Remove(cc.Length - 2, 2).ToString();
                }

                // The incident's account is passed even when it is new; SendEmail then falls back
                // to the default outbound account itself.
                if (SendEmail(email,
                              notification.Customer.DisplayName,
                              IncidentNotificationRecipient.CustomerWithAssociatedOthersToNotify
                              , notification.Incident.EmailServerAccount)
                )
                {
                    customersNotified |= IncidentNotificationRecipient.CustomerWithAssociatedOthersToNotify;
                }
            }

            // Others to notify are associated to the current support rep.
            if (SysConfig.Global.OthersToNotifyEnabled
                && (whoToNotify & IncidentNotificationRecipient.OthersToNotify) > 0)
            {
                // Loads only what the CC branch did not; when that branch ran, both collections
                // are reused as they are.
                if (othersToNotifyCC == null)
                {
                    othersToNotifyCC = CustomerCollectionService.GetAllOthersToNotify(notification.Incident, customerSpan);
                }

                if (customerOtherToNotifyCC == null)
                {
                    customerOtherToNotifyCC = SupportRepresentativeCollectionService.GetAllOthersToNotify(notification.Incident, srSpan);
                }

                if (othersToNotifyCC.Count > 0 || customerOtherToNotifyCC.Count > 0)
                {
                    //Since the customer primary email may be sent to an external email account, the 
                    //others to notify emails are addressed separately to prevent the concerns about 
                    //sending messages to people outside out the domain.

                    //For some reason Email's BCC property appears to be non-functional, so this
                    //is using the To property for notification.
                    bool emailssent = false;
                    // One Email object is built and reused: only To changes per recipient, so each
                    // person gets an identical subject and body in a separate message, and no one
                    // sees the other addresses.
                    email = GetCustomerEmail(notification, IncidentNotificationRecipient.OthersToNotify);
                    foreach (Customer c in othersToNotifyCC)
                    {
                        email.To = c.EmailAddress.ToLower().Trim();

                        // One success among the recipients is enough to record the group, while
                        // each failure still adds its own line to InnerErrorMessage.
                        if (SendEmail(email, c.DisplayName, IncidentNotificationRecipient.OthersToNotify, notification.Incident.EmailServerAccount))
                        {
                            emailssent = true;
                        }
                    }

                    foreach (SupportRepresentative sr in customerOtherToNotifyCC)
                    {
                        email.To = sr.EmailAddress.ToLower().Trim();

                        if (SendEmail(email, sr.DisplayName, IncidentNotificationRecipient.OthersToNotify, notification.Incident.EmailServerAccount))
                        {
                            emailssent = true;
                        }
                    }


                    if (emailssent)
                    {
                        customersNotified |= IncidentNotificationRecipient.OthersToNotify;
                    }
                }
            }

            // ApproverCustomer notifies every Customer in Approvers regardless of the notification
            // order; support rep approvers in the same list are handled by SendSupportRepEmails.
            if((whoToNotify & IncidentNotificationRecipient.ApproverCustomer) > 0 && notification.Approvers.Count > 0)
            {
                bool emailSend = false;
                email = GetCustomerEmail(notification, IncidentNotificationRecipient.ApproverCustomer);
                foreach (IApprover approver in notification.Approvers)
                {
                    if (approver is Customer)
                    {
                        email.To = approver.EmailAddress.ToLower().Trim();

                        if (SendEmail(email, approver.DisplayName, IncidentNotificationRecipient.ApproverCustomer, notification.Incident.EmailServerAccount))
                        {
                            emailSend = true;
                        }
                    }
                }
                
                if (emailSend)
                {
                    customersNotified |= IncidentNotificationRecipient.ApproverCustomer;
                }
            }

            // The current-approver flag depends on the order: all customer approvers at once, or
            // just the first approver in the list when one at a time.
            if (notification.ApprovalCycleNotificationOrder == ApprovalCycleNotificationOrderType.AllApproversSimultaneously)
            {                
                #region Customer Approver Email Notification
                if ((whoToNotify & IncidentNotificationRecipient.CurrentApproverCustomer) > 0 && notification.Approvers.Count > 0)
                {
                    bool emailSend = false;
                    email = GetCustomerEmail(notification, IncidentNotificationRecipient.CurrentApproverCustomer);
                    foreach (IApprover approver in notification.Approvers)
                    {
                        if (approver is Customer)
                        {
                            email.To = approver.EmailAddress.ToLower().Trim();

                            if (SendEmail(email, approver.DisplayName, IncidentNotificationRecipient.CurrentApproverCustomer, notification.Incident.EmailServerAccount))
                            {
                                emailSend = true;
                                // A reminder is tracked only after a successful send, and
                                // TrackApprovalRequestForReminders further limits tracking to
                                // request events with reminders enabled.
                                TrackApprovalRequestForReminders(approver, notification, ApprovalRequestDeliveryMethod.Email);
                            }
                        }
                    }

                    if (emailSend)
                    {
                        customersNotified |= IncidentNotificationRecipient.CurrentApproverCustomer;
                    }

                }
                #endregion
            }
            else if (notification.ApprovalCycleNotificationOrder == ApprovalCycleNotificationOrderType.OneAtATime)
            {
                #region Customer Approver Email Notification
                if ((whoToNotify & IncidentNotificationRecipient.CurrentApproverCustomer) > 0 && notification.Approvers.Count > 0)
                {
                    // In one-at-a-time order only Approvers[0] is the current approver; when that
                    // approver is a support rep, this branch sends nothing and the rep side sends
                    // instead.
                    if (notification.Approvers[0] is Customer)
                    {
                        IApprover approver = notification.Approvers[0];
                        email = GetCustomerEmail(notification, IncidentNotificationRecipient.CurrentApproverCustomer);
                        email.To = approver.EmailAddress.ToLower().Trim();

                        if (SendEmail(email, approver.DisplayName, IncidentNotificationRecipient.CurrentApproverCustomer, notification.Incident.EmailServerAccount))
                        {
                            customersNotified |= IncidentNotificationRecipient.CurrentApproverCustomer;
                            TrackApprovalRequestForReminders(approver, notification, ApprovalRequestDeliveryMethod.Email);
                        }
                    }
                }
                #endregion
            }

            // The sender address is tested after Trim, so a whitespace-only address is skipped.
            // The To value is used as stored, without the lowercasing applied to other recipients.
            if (notification.EmailSenderAddress.Trim() != string.Empty && ((whoToNotify & IncidentNotificationRecipient.EmailSender) > 0))
            {
                //This is to notify an individual who provided an email update about a change they did not necessarily make.
                //this overrides any settings flags, because it was _their_ email that triggered this.
                email = GetCustomerEmail(notification, IncidentNotificationRecipient.EmailSender);
                email.To = notification.EmailSenderAddress;

                // An empty display name is passed, so a failure line for this recipient shows an
                // empty name before the address.
                if (SendEmail(email, string.Empty, IncidentNotificationRecipient.EmailSender, notification.Incident.EmailServerAccount))
                {
                    customersNotified |= IncidentNotificationRecipient.EmailSender;
                }
            }
            return customersNotified;
        }

        /// <summary>
        /// To track the Approval Notification org that the Approver has recieved a notification.
        /// </summary>
        /// <param name="approver">The approver who received the notification.</param>
        /// <param name="notification">The notification that was sent.</param>
        /// <param name="notificationMethod">The method with which the notification was delivered.</param>
        private static void TrackApprovalRequestForReminders(IApprover approver, IncidentNotification notification, ApprovalRequestDeliveryMethod notificationMethod)
        {
            // The load flag must be set before RemindersEnabled is read on the next line so the
            // value is fetched.
            notification.ApprovalCycle.LoadSpan.RemindersEnabled.Load = true;
            // Only the initial request creates a pending entry; reminders themselves
            // (APReminderAll) and other approval events never track, which keeps one entry per
            // request.
            if (notification.EventType == IncidentNotifcationEvent.APRequestSent && notification.ApprovalCycle.RemindersEnabled)
            {
                PendingApprovalRequestService.TrackApprovalRequestAsPending(approver, notification.ApprovalCycle, notificationMethod, notification.Incident);   
            }
        }

        /// <summary>
        /// Sends a notification to the support representative(s).
        /// </summary>
        /// <param name="notification">The notification to be sent.</param>
        /// <param name="whoToNotify">The recipients to be notified.</param>
        private IncidentNotificationRecipient SendSupportRepEmails(IncidentNotification notification, IncidentNotificationRecipient whoToNotify)
        {
            // Builds the rep-side flag set one recipient group at a time; the checks run in a
            // fixed order and each is independent except the current-rep email pair.
            IncidentNotificationRecipient supportRepsNotified = IncidentNotificationRecipient.None;
            Email email = null;
            string address = string.Empty;
            bool emailSent;
            // repGuid holds the initiating rep's lowercased, trimmed email address and
            // repPagerGuid its pager address. Both stay empty when InitiatingSupportRep is new,
            // which disables the self-suppression checks below.
            string repGuid = string.Empty
                , repPagerGuid = string.Empty;

            if (!notification.InitiatingSupportRep.IsNew)
            {
                //grab the current user's address, as an incident rep can be any
                //rep that modified the current notification
                repGuid = notification.InitiatingSupportRep.EmailAddress.ToLower().Trim();
                repPagerGuid = notification.InitiatingSupportRep.PagerAddress.ToLower().Trim();
            }

            //The incident rep has the email address on the incident.
            if ((whoToNotify & IncidentNotificationRecipient.NonHierarchicalSupportRep) > 0 && !notification.Author.IsNew)
            {
                //lowercase and trim the email address from the incident being sent.
                address = notification.Author.EmailAddress.ToLower().Trim();

                //only resend the message to the author if the author is not also the
                //the current rep.
                if (repGuid == string.Empty || address != repGuid)
                {
                    email = GetSupportRepEmail(notification, IncidentNotificationRecipient.NonHierarchicalSupportRep);
                    email.To = address;
                    if (SendEmail(email, notification.Author.DisplayName, IncidentNotificationRecipient.NonHierarchicalSupportRep, notification.Incident.EmailServerAccount))
                    {
                        supportRepsNotified |= IncidentNotificationRecipient.NonHierarchicalSupportRep;
                    }
                }
            }

            // CurrentRepViaEmail takes precedence over the CC variant through the else-if below,
            // matching the customer-side precedence.
            if ((whoToNotify & IncidentNotificationRecipient.CurrentRepViaEmail) > 0)
            {
                //the current rep has the email address on the incident.
                if (!notification.CurrentRep.IsNew)
                {
                    //lowercase and trim the email address from the incident being sent.
                    address = notification.CurrentRep.EmailAddress.ToLower().Trim();

                    //only resend the message to the rep if the the rep is not also the
                    //author
                    if (repGuid == string.Empty || address != repGuid)
                    {
                        email = GetSupportRepEmail(notification, IncidentNotificationRecipient.CurrentRepViaEmail);
                        email.To = address;

                        // Uses the incident's outbound account when it has an Identifier above
                        // zero, otherwise the default account, so the reply goes out from the
                        // mailbox the incident came through.
                        if (notification.Incident.EmailServerAccount.Identifier > 0)
                        {
                            emailSent = SendEmail(email, notification.CurrentRep.DisplayName, IncidentNotificationRecipient.CurrentRepViaEmail, notification.Incident.EmailServerAccount);
                        }
                        else
                        {
                            emailSent = SendEmail(email, notification.CurrentRep.DisplayName, IncidentNotificationRecipient.CurrentRepViaEmail, SysConfig.Global.DefaultOutboundEmailAccount);
                        }

                        if (emailSent)
                        {
                            supportRepsNotified |= IncidentNotificationRecipient.CurrentRepViaEmail;
                        }
                    }
                }
            }
            else if (SysConfig.Global.OthersToNotifyEnabled
                && (whoToNotify & IncidentNotificationRecipient.CurrentRepViaEmailWithAssociatedOthersToNotify) > 0)
            {
                //the current rep has the email address on the incident.
                if (!notification.CurrentRep.IsNew)
                {
                    address = notification.CurrentRep.EmailAddress.ToLower().Trim();

                    //only resend the message to the rep if the the rep is not also the
                    //author
                    if (repGuid == string.Empty || address != repGuid)
                    {
                        email = GetSupportRepEmail(notification, IncidentNotificationRecipient.CurrentRepViaEmailWithAssociatedOthersToNotify);
                        email.To = address;

                        // Only email addresses are loaded here because the others-to-notify people
                        // appear only in the Cc header.
                        CustomerLoadSpan customerSpan = new CustomerLoadSpan(false);
                        customerSpan.EmailAddress.Load = true;

                        CustomerCollection custColl = CustomerCollectionService.GetAllOthersToNotify(notification.Incident, customerSpan);

                        SupportRepresentativeLoadSpan srSpan = new SupportRepresentativeLoadSpan(false);
                        srSpan.EmailAddress.Load = true;

                        SupportRepresentativeCollection srColl = SupportRepresentativeCollectionService.GetAllOthersToNotify(notification.Incident, srSpan);

                        // Same CC rules as the customer side: skip anyone equal to To and strip
                        // the final ", ". Unlike there, the collections are loaded fresh here.
                        if (custColl.Count > 0 || srColl.Count > 0)
                        {
                            StringBuilder cc = new StringBuilder();
                            foreach (Customer c in custColl)
                            {
                                if (c.EmailAddress.ToLower().Trim() != email.To)
                                {
                                    cc.Append(c.EmailAddress.ToLower().Trim());
                                    cc.Append(", ");
                                }
                            }

                            foreach (SupportRepresentative sr in srColl)
                            {
                                if (sr.EmailAddress.ToLower().Trim() != email.To)
                                {
                                    cc.Append(sr.EmailAddress.ToLower().Trim());
                                    cc.Append(", ");
                                }
                            }

                            if (cc.Length > 0)
                            {
                                email.Cc = cc.Remove(cc.Length - 2, 2).ToString();
                            }
                        }

                        if (SendEmail(email, notification.CurrentRep.DisplayName, IncidentNotificationRecipient.CurrentRepViaEmailWithAssociatedOthersToNotify, notification.Incident.EmailServerAccount))
                        {
                            supportRepsNotified |= IncidentNotificationRecipient.CurrentRepViaEmailWithAssociatedOthersToNotify;
                        }
                    }
                }
            }

            //The current rep has the pager address on the incident.
            if ((whoToNotify & IncidentNotificationRecipient.CurrentRepViaPager) > 0
                && !notification.CurrentRep.IsNew
                && notification.CurrentRep.PagerAddress.Trim() != string.Empty)
            {
                //lowercase and trim the pager address from the incident being sent.
                address = notification.CurrentRep.PagerAddress.ToLower().Trim();

                // Pager suppression compares pager to pager: the current rep is paged unless the
                // initiating rep has the same pager address.
                if (repPagerGuid == string.Empty || address != repPagerGuid)
                {
                    email = GetSupportRepEmail(notification, IncidentNotificationRecipient.CurrentRepViaPager);
                    email.To = address;

                    if (SendEmail(email, notification.CurrentRep.DisplayName, IncidentNotificationRecipient.CurrentRepViaPager, notification.Incident.EmailServerAccount))
                    {
                        supportRepsNotified |= IncidentNotificationRecipient.CurrentRepViaPager;
                    }
                }
            }

            //The current rep's first rep has the email address.
            if ((whoToNotify & IncidentNotificationRecipient.CurrentRepsFirstRepToNotify) > 0
                && !notification.CurrentRep.FirstRepToNotify.IsNew)
            {
                //lowercase and trim the email address from the incident being sent.
                address = notification.CurrentRep.FirstRepToNotify.EmailAddress.ToLower().Trim();

                //only resend the message to the rep if the the rep is not also the
                //current rep.
                if (repGuid == string.Empty || address != repGuid)
                {
                    email = GetSupportRepEmail(notification, IncidentNotificationRecipient.CurrentRepsFirstRepToNotify);
                    email.To = notification.CurrentRep.FirstRepToNotify.EmailAddress.ToLower().Trim();
                    if (SendEmail(email, notification.CurrentRep.FirstRepToNotify.DisplayName, IncidentNotificationRecipient.CurrentRepsFirstRepToNotify, notification.Incident.EmailServerAccount))
                    {
                        supportRepsNotified |= IncidentNotificationRecipient.CurrentRepsFirstRepToNotify;
                    }
                }
            }

            //The current rep's second rep has the email address.
            if ((whoToNotify & IncidentNotificationRecipient.CurrentRepsSecondRepToNotify) > 0
                && !notification.CurrentRep.SecondRepToNotify.IsNew)
            {
                //lowercase and trim the email address from the incident being sent.
                address = notification.CurrentRep.SecondRepToNotify.EmailAddress.ToLower().Trim();

                //only resend the message to the rep if the the rep is not also the
                //current rep.
                if (repGuid == string.Empty || address != repGuid)
                {
                    email = GetSupportRepEmail(notification, IncidentNotificationRecipient.CurrentRepsSecondRepToNotify);
                    email.To = notification.CurrentRep.SecondRepToNotify.EmailAddress.ToLower().Trim();
                    if (SendEmail(email, notification.CurrentRep.SecondRepToNotify.DisplayName, IncidentNotificationRecipient.CurrentRepsSecondRepToNotify, notification.Incident.EmailServerAccount))
                    {
                        supportRepsNotified |= IncidentNotificationRecipient.CurrentRepsSecondRepToNotify;
                    }
                }
            }

            //The previous rep has the email address.
            if (!notification.PreviousRep.IsNew)
            {
                if ((whoToNotify & IncidentNotificationRecipient.PreviousRepViaEmail) > 0)
                {
                    //lowercase and trim the email address from the incident being sent.
                    address = notification.PreviousRep.EmailAddress.ToLower().Trim();

                    //only resend the message to the rep if the the rep is not also the
                    //current rep.
                    if (repGuid == string.Empty || address != repGuid)
                    {
                        email = GetSupportRepEmail(notification, IncidentNotificationRecipient.PreviousRepViaEmail);
                        email.To = address;
                        if (SendEmail(email, notification.PreviousRep.DisplayName, IncidentNotificationRecipient.PreviousRepViaEmail, notification.Incident.EmailServerAccount))
                        {
                            supportRepsNotified |= IncidentNotificationRecipient.PreviousRepViaEmail;
                        }
                    }
                }

                //The previous rep has the pager address on the incident.
                if ((whoToNotify & IncidentNotificationRecipient.PreviousRepViaPager) > 0
                    && notification.PreviousRep.PagerAddress.Trim() != string.Empty)
                {
                    //lowercase and trim the pager address from the incident being sent.
                    address = notification.PreviousRep.PagerAddress.ToLower().Trim();

                    if (repPagerGuid == string.Empty || address != repPagerGuid)
                    {
                        email = GetSupportRepEmail(notification, IncidentNotificationRecipient.PreviousRepViaPager);
                        email.To = address;

                        if (SendEmail(email, notification.PreviousRep.DisplayName, IncidentNotificationRecipient.PreviousRepViaPager, notification.Incident.EmailServerAccount))
                        {
                            supportRepsNotified |= IncidentNotificationRecipient.PreviousRepViaPager;
                        }
                    }
                }

                //The previous rep's first rep has the email address.
                if ((whoToNotify & IncidentNotificationRecipient.PreviousRepsFirstRepToNotify) > 0
                    && !notification.PreviousRep.FirstRepToNotify.IsNew)
                {
                    //lowercase and trim the email address from the incident being sent.
                    address = notification.PreviousRep.FirstRepToNotify.EmailAddress.ToLower().Trim();

                    //only resend the message to the rep if the the rep is not also the
                    //current rep.
                    if (repGuid == string.Empty || address != repGuid)
                    {
                        email = GetSupportRepEmail(notification, IncidentNotificationRecipient.PreviousRepsFirstRepToNotify);
                        email.To = address;
                        if (SendEmail(email, notification.PreviousRep.FirstRepToNotify.DisplayName, IncidentNotificationRecipient.PreviousRepsFirstRepToNotify, notification.Incident.EmailServerAccount))
                        {
                            supportRepsNotified |= IncidentNotificationRecipient.PreviousRepsFirstRepToNotify;
                        }
                    }
                }

                //The previous rep's second rep has the email address.
                if ((whoToNotify & IncidentNotificationRecipient.PreviousRepsSecondRepToNotify) > 0
                    && !notification.PreviousRep.SecondRepToNotify.IsNew)
                {
                    //lowercase and trim the email address from the incident being sent.
                    address = notification.PreviousRep.SecondRepToNotify.EmailAddress.ToLower().Trim();

                    //only resend the message to the rep if the the rep is not also the
                    //current rep.
                    if (repGuid == string.Empty || address != repGuid)
                    {
                        email = GetSupportRepEmail(notification, IncidentNotificationRecipient.PreviousRepsSecondRepToNotify);
                        email.To = address;
                        if (SendEmail(email, notification.PreviousRep.SecondRepToNotify.DisplayName, IncidentNotificationRecipient.PreviousRepsSecondRepToNotify, notification.Incident.EmailServerAccount))
                        {
                            supportRepsNotified |= IncidentNotificationRecipient.PreviousRepsSecondRepToNotify;
                        }
                    }
                }
            }

            // Support rep approvers share the ApproverCustomer flag with customer approvers;
            // history merges both sides into a single "approvers" entry.
            if ((whoToNotify & IncidentNotificationRecipient.ApproverCustomer) > 0 && notification.Approvers.Count > 0)
            {
                bool emailSend = false;
                email = GetSupportRepEmail(notification, IncidentNotificationRecipient.ApproverCustomer);
                foreach (IApprover approver in notification.Approvers)
                {
                    if (approver is SupportRepresentative)
                    {
                        email.To = approver.EmailAddress.ToLower().Trim();

                        if (SendEmail(email, approver.DisplayName, IncidentNotificationRecipient.ApproverCustomer, notification.Incident.EmailServerAccount))
                        {
                            emailSend = true;
                        }
                    }
                }

                // The flag is added when at least one support rep approver was emailed; the extra
                // test on supportRepsNotified does not change the result of the |=.
                if (emailSend && !((supportRepsNotified & IncidentNotificationRecipient.ApproverCustomer) > 0))
                {
                    supportRepsNotified |= IncidentNotificationRecipient.ApproverCustomer;
                }
            }

            if (notification.ApprovalCycleNotificationOrder == ApprovalCycleNotificationOrderType.AllApproversSimultaneously)
            {
                #region SupportRep Approver Email Notification
                // In simultaneous order every support rep approver gets the request by email, and
                // each successful send is tracked for reminders with the Email method.
                if ((whoToNotify & IncidentNotificationRecipient.CurrentApproverSupportRepViaEmail) > 0 && notification.Approvers.Count > 0)
                {
                    bool emailSend = false;
                    email = GetSupportRepEmail(notification, IncidentNotificationRecipient.CurrentApproverSupportRepViaEmail);
                    foreach (IApprover approver in notification.Approvers)
                    {
                        if (approver is SupportRepresentative)
                        {
                            email.To = approver.EmailAddress.ToLower().Trim();

                            if (SendEmail(email, approver.DisplayName, IncidentNotificationRecipient.CurrentApproverSupportRepViaEmail, notification.Incident.EmailServerAccount))
                            {
                                emailSend = true;
                                TrackApprovalRequestForReminders(approver, notification, ApprovalRequestDeliveryMethod.Email);
                            }
                        }
                    }

                    if (emailSend)
                    {
                        supportRepsNotified |= IncidentNotificationRecipient.CurrentApproverSupportRepViaEmail;
                    }

                }
                #endregion

                #region SupportRep Approver Pager Notification
                // The pager branch sends to approver.EmailAddress but tracks the request with the
                // Page delivery method, which decides how SendApprovalReminder later contacts that
                // approver.
                if ((whoToNotify & IncidentNotificationRecipient.CurrentApproverSupportRepViaPager) > 0 && notification.Approvers.Count > 0)
                {
                    bool emailSend = false;
                    email = GetSupportRepEmail(notification, IncidentNotificationRecipient.CurrentApproverSupportRepViaPager);
                    foreach (IApprover approver in notification.Approvers)
                    {
                        if (approver is SupportRepresentative)
                        {
                            email.To = approver.EmailAddress.ToLower().Trim();

                            if (SendEmail(email, approver.DisplayName, IncidentNotificationRecipient.CurrentApproverSupportRepViaPager, notification.Incident.EmailServerAccount))
                            {
                                emailSend = true;
                                TrackApprovalRequestForReminders(approver, notification, ApprovalRequestDeliveryMethod.Page);
                            }
                        }
                    }

                    if (emailSend)
                    {
                        supportRepsNotified |= IncidentNotificationRecipient.CurrentApproverSupportRepViaPager;
                    }
                }
                #endregion
            }
            else if (notification.ApprovalCycleNotificationOrder == ApprovalCycleNotificationOrderType.OneAtATime)
            {
                #region SupportRep Approver Email Notification
                if ((whoToNotify & IncidentNotificationRecipient.CurrentApproverSupportRepViaEmail) > 0 && notification.Approvers.Count > 0)
                {
                    // One-at-a-time order targets only Approvers[0]; when that approver is a
                    // Customer, SendCustomerEmails handled it and nothing is sent here.
                    if (notification.Approvers[0] is SupportRepresentative)
                    {
                        IApprover approver = notification.Approvers[0];
                        email = GetSupportRepEmail(notification, IncidentNotificationRecipient.CurrentApproverSupportRepViaEmail);
                        email.To = approver.EmailAddress.ToLower().Trim();

                        if (SendEmail(email, approver.DisplayName, IncidentNotificationRecipient.CurrentApproverSupportRepViaEmail, notification.Incident.EmailServerAccount))
                        {
                            supportRepsNotified |= IncidentNotificationRecipient.CurrentApproverSupportRepViaEmail;
                            TrackApprovalRequestForReminders(approver, notification, ApprovalRequestDeliveryMethod.Email);
                        }
                    }
                }
                #endregion

                #region SupportRep Approver Pager Notification
                if ((whoToNotify & IncidentNotificationRecipient.CurrentApproverSupportRepViaPager) > 0 && notification.Approvers.Count > 0)
                {
                    if (notification.Approvers[0] is SupportRepresentative)
                    {
                        IApprover approver = notification.Approvers[0];
                        email = GetSupportRepEmail(notification, IncidentNotificationRecipient.CurrentApproverSupportRepViaPager);
                        email.To = approver.EmailAddress.ToLower().Trim();

                        // This call uses the three-argument overload, which sends through the
                        // global default outbound account rather than the incident's account.
                        if (SendEmail(email, approver.DisplayName, IncidentNotificationRecipient.CurrentApproverSupportRepViaPager))
                        {
                            supportRepsNotified |= IncidentNotificationRecipient.CurrentApproverSupportRepViaPager;
                            TrackApprovalRequestForReminders(approver, notification, ApprovalRequestDeliveryMethod.Page);
                        }
                    }
                }
                #endregion
            }

            return supportRepsNotified;
        }

        /// <summary>
        /// Sends a Email message.
        /// </summary>
        /// <param name="email">The email to send.</param>
        /// <param name="name">The intended recipient.</param>
        /// <param name="recipientType">The type of recipient.</param>
        /// <returns>True if the email is sent.</returns>
        private bool SendEmail(Email email, string name, IncidentNotificationRecipient recipientType)
        {
            // Convenience overload that always sends through the global default outbound account.
            return SendEmail(email, name, recipientType, SysConfig.Global.DefaultOutboundEmailAccount);
        }
        
        /// <summary>
        /// Sends a Email message. 
        /// For Reply we need to send them using the same email account as the incident was initiated through.
        /// </summary>
        /// <param name="email">The email to send.</param>
        /// <param name="name">The intended recipient.</param>
        /// <param name="recipientType">The type of recipient.</param>
        /// <param name="emailAccount">The email account used to send the message.</param>
        /// <returns>True if the email is sent.</returns>
        private bool SendEmail(Email email, string name, IncidentNotificationRecipient recipientType, Entities.EmailServerAccount emailAccount)
        {
            // The inbound address service is created per send and disposed by the using block on
            // every path, including the early skips.
            using( InboundEmailAddressProxyService proxyService = new InboundEmailAddressProxyService())
            {
                // Two guards run before any send. Example: if email.To equals the configured
                // reply-to address, sending would mail the system's own inbox, so a line is logged
                // and false is returned.
                if (proxyService.IsGlobalReplyToAddress(email.To))
                {
                    this.InnerErrorMessage.AppendFormat(EMAIL_GLOBAL_REPLY_TO_MESSAGE, Environment.NewLine, name, email.To, recipientType.ToString());
                }
                else
                {
                    // Addresses flagged as causing an email loop are skipped the same way, with
                    // their own message in InnerErrorMessage.
                    if (proxyService.IsEmailLoop(email.To))
                    {
                        this.InnerErrorMessage.AppendFormat(EMAIL_LOOP_MESSAGE, Environment.NewLine, name, email.To, recipientType.ToString());
                    }
                    else
                    {
                        try
                        {
                            // If an incident is associated with the email server account then that particular account is used to send
                            // the email. For the email update we do not associate the incident
                            if (!emailAccount.IsNew)
                            {
                                EmailService.Send(email, emailAccount);
                            } 
                            else
                            {
                                EmailService.Send(email, SysConfig.Global.DefaultOutboundEmailAccount);
                            }
                            // The only path that returns true; every skip and every caught
                            // exception falls through to the false below.
                            return true;
                        }
                        catch (Exception e)
                        {
                            // The exception is logged instead of rethrown, so one bad address does
                            // not stop the remaining recipients; SendNotification raises one
                            // summary exception after all sends.
                            InnerErrorMessage.AppendFormat(EMAIL_ERROR_MESSAGE, Environment.NewLine, name, email.To, recipientType.ToString(), e.Message);
                            //Give a little more information about the cause of the failure.
                            if (e.InnerException != null)
                            {
                                // reasonIndex starts at 1 and is pre-incremented, so numbering
                                // follows the unnumbered top-level reason. Example: an exception
                                // with two nested inner exceptions adds "Reason (2)" and "Reason
                                // (3)" lines.
                                int reasonIndex = 1;
                                for (Exception ex = e.InnerException; ex != null; ex = ex.InnerException)
                                {
                                    InnerErrorMessage.AppendFormat("Reason ({1}): {2}{0}", Environment.NewLine, ++reasonIndex, ex.Message);
                                }
                            }
                        }
                    // End email loop check
                    }
                    // End global reply-to check
                }
            
                // Reached after a reply-to skip, a loop skip or a caught send failure; the caller
                // then leaves that recipient's flag unset.
                return false;
            }
        }

        /// <summary>
        /// Instantiates an instance of email and populates it with the appropriate data for the customer 
        /// based on the passed in recipient type.
        /// </summary>
        /// <param name="notification">The notification which will yield the email.</param>
        /// <param name="recipientType">The recipient for which to construct the email.</param>
        /// <returns>An instance of Email populated with appropriate data.</returns>
        private Email GetCustomerEmail(IncidentNotification notification, IncidentNotificationRecipient recipientType)
        {
            // The From address is the reply-to of the incident's outbound account when one is
            // attached, else of the default account, so replies come back to the matching mailbox.
            Email email = new Email();
            if (!notification.Incident.EmailServerAccount.IsNew)
            {
                email.From = notification.Incident.EmailServerAccount.OutboundReplyToAddress;
            }
            else
            {
                email.From = SysConfig.Global.DefaultOutboundEmailAccount.OutboundReplyToAddress;
            }

            // A configured custom notification for this event and recipient replaces the whole
            // default body and subject, including the detail block and links built below.
            IncidentCustomNotification customNotification = GetCustomNotification(notification, recipientType);
            if (!customNotification.IsNew)
            {                
                email.Priority = customNotification.DeliveryPriority;
                email.Subject = customNotification.Subject;
                email.Body = customNotification.Message;
                // A new Guid per email ties the copied custom attachments to this message; the
                // Guid is only set on the custom path.
                email.Guid = Guid.NewGuid();
                CorrespondenceAttachmentCollectionService.CopyCustomNoticationAttachments(customNotification
                                                                       , email.Guid
                                                                       , notification.Incident);
            }
            else
            {
                string customerSubject = null;
                // The default body starts with the HTML and body opening, and every section below
                // is appended in order: event text, approval comment, details, description,
                // resolution, link.
                StringBuilder customerMessage = new StringBuilder("<html><body>");
                switch ((long)notification.EventType)
                {
                    case IncidentNotifcationEvent.DesktopIncidentSave:
                        customerSubject = CREATED_CUST_SUBJECT;
                        customerMessage.Append(CREATED_CUST_BODY);
                        break;
                    case IncidentNotifcationEvent.EUDIncidentSave:
                        customerSubject = "[iSupport] New Incident Ticket Submitted";
                        customerMessage.Append(CUST_CREATED_CUST_BODY);
                        break;
                    case IncidentNotifcationEvent.CustomerHistoryAdded:
                        customerSubject = string.Format(CUST_WORK_HISTORY_ADDED_SUBJECT, notification.IncidentNumber);
                        customerMessage.AppendFormat(CUST_WORK_HISTORY_ADDED_BODY, notification.Message);
                        break;
                    case IncidentNotifcationEvent.DesktopIncidentRoute:
                        // in case of pior save changes the rep is not set
                        if (notification.PreviousRep.IsNew || notification.CurrentRep.IsNew)
                        {
                            break;
                        }
                        if (notification.Incident.Status.Type != IncidentStatusTypes.Scheduled)
                        {
                            customerSubject = string.Format(ROUTED_CUST_SUBJECT, notification.CurrentRep.DisplayName);
                            customerMessage.AppendFormat(ROUTED_CUST_BODY, notification.PreviousRep.DisplayName, notification.CurrentRep.DisplayName);
                        }
                        else
                        {
                            customerSubject = string.Format(ROUTED_TICKET_CUST_SUBJECT, notification.CurrentRep.DisplayName);
                            customerMessage.AppendFormat(ROUTED_TICKET_CUST_BODY, notification.PreviousRep.DisplayName, notification.CurrentRep.DisplayName);
                        }
                        break;
                    case IncidentNotifcationEvent.DesktopIncidentClosed:
                        customerSubject = CLOSED_CUST_SUBJECT;
                        customerMessage.Append(CLOSED_CUST_BODY);
                        break;
                    case IncidentNotifcationEvent.DesktopIncidentReopen:
                        customerSubject = string.Format(REOPENED_CUST_SUBJECT, notification.IncidentNumber);
                        customerMessage.AppendFormat(REOPENED_CUST_BODY);
                        break;
                    case IncidentNotifcationEvent.AutomaticIncident:
                        customerSubject = "[iSupport] New Incident Ticket Submitted";
                        // The date and time are taken from the clock at build time, not from the
                        // incident.
                        customerMessage.AppendFormat(EMAIL_CREATED_CUST_BODY, DateTime.Now.ToShortDateString()
                                                                       , DateTime.Now.ToShortTimeString());
                        break;
                    case IncidentNotifcationEvent.FirstAutoRouteWarning:
                    case IncidentNotifcationEvent.SecondAutoRouteWarning:
                    case IncidentNotifcationEvent.ThirdAutoRouteWarning:
                    case IncidentNotifcationEvent.FourthAutoRouteWarning:
                        // in case of pior save changes the rep is not set
                        if (notification.CurrentRep.IsNew)
                        {
                            break;
                        }
                        customerSubject = WARNING_AR_CUST_SUBJECT;
                        // The escalation time is shown with the current rep's time zone offset
                        // appended.
                        customerMessage.AppendFormat(WARNING_AR_CUST_BODY, notification.CurrentRep.DisplayName
                            , notification.NextEscalationDate.ToShortDateString()
                            , notification.NextEscalationDate.ToShortTimeString()
                            , notification.CurrentRepTimeZone.TimeZoneOffset);
                        break;
                    case IncidentNotifcationEvent.FirstAutoRoute:
                    case IncidentNotifcationEvent.SecondAutoRoute:
                    case IncidentNotifcationEvent.ThirdAutoRoute:
                    case IncidentNotifcationEvent.FourthAutoRoute:
                        // in case of pior save changes the rep is not set
                        if (notification.PreviousRep.IsNew || notification.CurrentRep.IsNew)
                        {
                            break;
                        }
                        customerSubject = string.Format(ESCALATION_AR_CUST_SUBJECT, notification.CurrentRep.DisplayName);
                        customerMessage.AppendFormat(ESCALATION_AR_CUST_BODY, notification.PreviousRep.DisplayName
                            , notification.CurrentRep.DisplayName, DateTime.Now.ToShortDateString()
                            , DateTime.Now.ToShortTimeString());
                        break;
                    case IncidentNotifcationEvent.LowPriorityWarning:
                    case IncidentNotifcationEvent.MediumPriorityWarning:
                    case IncidentNotifcationEvent.HighPriorityWarning:
                        customerSubject = WARNING_CUST_SUBJECT;
                        // Low, medium and high warnings give customers the date, time and offset
                        // but not the priorities; reps get the priorities in their own template.
                        customerMessage.AppendFormat(WARNING_CUST_BODY, notification.NextEscalationDate.ToShortDateString()
                            , notification.NextEscalationDate.ToShortTimeString(), notification.CurrentRepTimeZone.TimeZoneOffset);
                        break;
                    case IncidentNotifcationEvent.EmergencyPriorityWarning:
                        customerSubject = WARNING_CUST_SUBJECT;
                        customerMessage.AppendFormat(EMERG_WARNING_BODY
                            , notification.IncidentPriority.ToString(), notification.NextEscalationDate.ToShortDateString()
                            , notification.NextEscalationDate.ToShortTimeString(), notification.CurrentRepTimeZone.TimeZoneOffset);
                        break;
                    case IncidentNotifcationEvent.LowPriority:
                    case IncidentNotifcationEvent.MediumPriority:
                    case IncidentNotifcationEvent.HighPriority:
                    case IncidentNotifcationEvent.EmergencyPriority:
                        customerSubject = ESCALATION_CUST_SUBJECT;
                        customerMessage.AppendFormat(ESCALATION_CUST_BODY, DateTime.Now.ToShortDateString()
                            , DateTime.Now.ToShortTimeString());
                        break;
                    case IncidentNotifcationEvent.ClosureExceeded:
                        customerSubject = CLOSED_EXCEEDED_CUST_SUBJECT;
                        customerMessage.AppendFormat(CLOSED_EXCEEDED_CUST_BODY, DateTime.Now.ToShortDateString()
                            , DateTime.Now.ToShortTimeString());
                        break;
                    case IncidentNotifcationEvent.AutomaticEmailUpdate:
                        customerSubject = string.Format(EMAIL_UPDATED_CUST_SUBJECT, notification.IncidentNumber);
                        // The incident number appears in both the subject and the body; the
                        // details and link sections are skipped for this event further down.
                        customerMessage.AppendFormat(EMAIL_UPDATED_CUST_BODY, notification.IncidentNumber);
                        break;
                    case IncidentNotifcationEvent.Acknowledgment:
                        customerSubject = string.Format(ACKNOWLEDGMENT_SUBJECT, notification.IncidentNumber);
                        customerMessage.AppendFormat(ACKNOWLEDGMENT_BODY, notification.CurrentRep.DisplayName);
                        break;
                    case IncidentNotifcationEvent.AcknowledgmentWarning:
                        customerSubject = string.Format(ACKNOWLEDGMENT_WARNING_SUBJECT, notification.IncidentNumber);
                        customerMessage.AppendFormat(ACKNOWLEDGMENT_WARNING_CUST_BODY, notification.CurrentRep.DisplayName
                            , notification.IncidentNumber
                            , notification.NextEscalationDate.ToShortDateString()
                            , notification.NextEscalationDate.ToShortTimeString());
                        break;
                    case IncidentNotifcationEvent.AcknowledgmentExceeded:
                        customerSubject = string.Format(ACKNOWLEDGMENT_EXCEEDED_SUBJECT, notification.IncidentNumber);
                        customerMessage.AppendFormat(ACKNOWLEDGMENT_EXCEEDED_CUST_BODY
                            , DateTime.Now.ToShortDateString(), DateTime.Now.ToShortTimeString());
                        break;
                    case IncidentNotifcationEvent.ConvertedIncident:
                        customerSubject = CONVERTED_CUST_SUBJECT;
                        customerMessage.Append(CONVERTED_CUST_BODY);
                        break;
                    case IncidentNotifcationEvent.ConversionWarning:
                        customerSubject = string.Format(CONVERTED_WARNING_CUST_SUBJECT, notification.IncidentNumber);
                        customerMessage.AppendFormat(CONVERTED_WARNING_CUST_BODY, notification.Incident.ConversionDate);
                        break;
                    case IncidentNotifcationEvent.ScheduledTicketGenerated:
                        customerSubject = string.Format(SCHEDULE_GENERATED_CUST_SUBJECT, notification.IncidentNumber);
                        customerMessage.AppendFormat(SCHEDULE_GENERATED_CUST_BODY, notification.Incident.ConversionDate);
                        break;
                    case IncidentNotifcationEvent.APInitiated:
                        customerSubject = string.Format(APPROVAL_INITIATED_SUBJECT, notification.IncidentNumber);
                        customerMessage.AppendFormat(APPROVAL_INITIATED_BODY, notification.IncidentNumber);
                        break;
                    case IncidentNotifcationEvent.APRequestSent:
                        customerSubject = string.Format(APPROVAL_REQUESTED_SUBJECT, notification.IncidentNumber);
                        customerMessage.AppendFormat(APPROVAL_REQUESTED_BODY, notification.IncidentNumber);
                        break;
                    case IncidentNotifcationEvent.APResolutionApproved:
                        customerSubject = string.Format(APPROVAL_REQUEST_APPROVED_SUBJECT, notification.IncidentNumber);
                        // A new overrider means the approver acted in person; otherwise the
                        // overrider is named first and the approver after "for".
                        if (notification.ApprovalApproverOverrider.IsNew)
                        {
                            customerMessage.AppendFormat(APPROVAL_REQUEST_APPROVED_BODY, notification.ApprovalApprover.DisplayName, notification.IncidentNumber);
                        }
                        else
                        {
                            customerMessage.AppendFormat(APPROVAL_REQUEST_APPROVED_OVERRIDE_BODY, notification.ApprovalApproverOverrider.DisplayName, notification.IncidentNumber, notification.ApprovalApprover.DisplayName);
                        }
                        break;
                    case IncidentNotifcationEvent.APResolutionDeclined:
                        customerSubject = string.Format(APPROVAL_REQUEST_DECLINED_SUBJECT, notification.IncidentNumber);
                        if (notification.ApprovalApproverOverrider.IsNew)
                        {
                            customerMessage.AppendFormat(APPROVAL_REQUEST_DECLINED_BODY, notification.ApprovalApprover.DisplayName, notification.IncidentNumber);
                        }
                        else
                        {
                            customerMessage.AppendFormat(APPROVAL_REQUEST_DECLINED_OVERRIDE_BODY, notification.ApprovalApproverOverrider.DisplayName, notification.IncidentNumber, notification.ApprovalApprover.DisplayName);
                        }
                        break;
                    case IncidentNotifcationEvent.APFinalApproval:
                        customerSubject = string.Format(APPROVAL_FINAL_APPROVAL_SUBJECT, notification.IncidentNumber);
                        customerMessage.AppendFormat(APPROVAL_FINAL_APPROVAL_BODY, notification.IncidentNumber);
                        break;
                    case IncidentNotifcationEvent.APFinalDecline:
                        customerSubject = string.Format(APPROVAL_FINAL_DECLINE_SUBJECT, notification.IncidentNumber);
                        customerMessage.AppendFormat(APPROVAL_FINAL_DECLINE_BODY, notification.IncidentNumber);
                        break;
                    case IncidentNotifcationEvent.APCommentsAdded:
                        customerSubject = string.Format(APPROVAL_COMMENTS_ADDED_SUBJECT, notification.IncidentNumber);
                        customerMessage.AppendFormat(APPROVAL_COMMENTS_ADDED_BODY, notification.ApprovalApprover.DisplayName, notification.IncidentNumber);
                        break;
                    case IncidentNotifcationEvent.APCanceled:
                        customerSubject = string.Format(APPROVAL_CANCELED_SUBJECT, notification.IncidentNumber);
                        customerMessage.AppendFormat(APPROVAL_CANCELED_BODY, notification.ApprovalCycle.Name, notification.IncidentNumber);
                        // Identifier above zero means an approver cancelled the cycle and is
                        // named; otherwise the sentence is closed with a bare period.
                        if (notification.ApprovalApprover.Identifier > 0)
                        {
                            customerMessage.AppendFormat(" by {0}.", notification.ApprovalApprover.DisplayName);
                        }
                        else
                        {
                            customerMessage.Append(".");
                        }
                        break;
                    case IncidentNotifcationEvent.APReminderAll:
                        customerSubject = string.Format(APPROVAL_REMINDER_SUBJECT, notification.IncidentNumber);
                        customerMessage.AppendFormat(APPROVAL_REMINDER_BODY, notification.IncidentNumber);
                        break;
                }
                // An approval comment is appended for any event that carries one, HTML-encoded so
                // the approver's text cannot inject markup.
                if (!string.IsNullOrEmpty(notification.ApprovalComment))
                {
                    customerMessage.AppendFormat("<p>Comment: {0}<p>", EncodeText(notification.ApprovalComment));
                }
                // CustomerHistoryAdded and AutomaticEmailUpdate skip the detail block and
                // description, since their bodies already carry the relevant text.
                if (notification.EventType != IncidentNotifcationEvent.CustomerHistoryAdded && notification.EventType != IncidentNotifcationEvent.AutomaticEmailUpdate)
                {
                    // false hides the priority and assignee lines, which
                    // RetrieveIncidentDetailText shows only to reps.
                    customerMessage.AppendFormat("<p>{0}<p>", RetrieveIncidentDetailText(notification, false));
                    customerMessage.AppendFormat(ISSUE_DESC_TEXT, HtmlUtility.EscapeString(RemoveImageTags(notification.IncidentDescription)));
                }

                // Customers see the resolution only on closure and only when the effective SLA
                // enables it; reps always get it on closure.
                if (notification.EventType == IncidentNotifcationEvent.DesktopIncidentClosed
                    && notification.Incident.EffectiveSla.IncludeResolutionInClosureNotification)
                {
                    customerMessage.Append("<p>");
                    customerMessage.AppendFormat(ISSUE_RES_TEXT, HtmlUtility.EscapeString(RemoveImageTags(notification.IncidentResolution)));
                }

                // Approval requests and reminders always include the user link so the approver can
                // act, even when self-service is off.
                if (notification.EventType == IncidentNotifcationEvent.APRequestSent ||
                    notification.EventType == IncidentNotifcationEvent.APReminderAll)
                {
                    customerMessage.AppendFormat(VIEW_INCIDENT_LINK, UriProvider.GetUserIncidentUrl(notification.Incident.Identifier.ToString(), notification.IncidentNumber));
                }
                else if (notification.EventType != IncidentNotifcationEvent.AutomaticEmailUpdate
                    && SysConfig.Global.EUDEnabled)
                {

                   // Otherwise the link needs the global self-service switch and is left out for
                   // email updates; scheduled tickets get the ticket wording.
                   if(notification.Incident.Status.Type == IncidentStatusTypes.Scheduled)
                    {

                        customerMessage.AppendFormat(VIEW_TICKET_LINK, UriProvider.GetUserIncidentUrl(notification.Incident.Identifier.ToString(), notification.IncidentNumber));
                    }
                    else
                    {

                        customerMessage.AppendFormat(VIEW_INCIDENT_LINK, UriProvider.GetUserIncidentUrl(notification.Incident.Identifier.ToString(), notification.IncidentNumber));
                    }

                }
                 

                // Default bodies are always sent with high priority; custom notifications use
                // their own DeliveryPriority instead.
                email.Priority = EmailPriority.High;
                // A null or empty subject, left by a skipped case or an unlisted event, falls back
                // to a generic notification subject.
                if (customerSubject != null && customerSubject.Length > 0)
                {
                    email.Subject = customerSubject;
                }
                else
                {
                    //use the subject sent in from the Incident passed in.
                    email.Subject = "[iSupport] Notification";
                }

                //use the message sent in from the Incident passed in.
                email.Body = customerMessage.ToString();
            }
            return email;
        }

        /// <summary>
        /// Instantiates an instance of email and populates it with the appropriate data for the support rep 
        /// based on the passed in recipient type.
        /// </summary>
        /// <param name="notification">The notification which will yield the email.</param>
        /// <param name="recipientType">The recipient for which to construct the email.</param>
        /// <returns>An instance of Email populated with appropriate data.</returns>
        private Email GetSupportRepEmail(IncidentNotification notification, IncidentNotificationRecipient recipientType)
        {
            // Same From rule as the customer builder: the incident account's reply-to if attached,
            // else the default account's.
            Email email = new Email();
            if (!notification.Incident.EmailServerAccount.IsNew)
            {
                email.From = notification.Incident.EmailServerAccount.OutboundReplyToAddress;
            }
            else
            {
                email.From = SysConfig.Global.DefaultOutboundEmailAccount.OutboundReplyToAddress;
            }

            var customNotification = GetCustomNotification(notification, recipientType);
            string custMessage = null;

            // For routes to the current rep by email or pager, a non-empty notification.Message is
            // kept as a prefix followed by a paragraph tag.
            if (notification.EventType == IncidentNotifcationEvent.DesktopIncidentRoute)
            {
                if ((recipientType == IncidentNotificationRecipient.CurrentRepViaEmail) ||
                    (recipientType == IncidentNotificationRecipient.CurrentRepViaPager))
                {
                    if (notification.Message.Length > 0)
                    {
                        custMessage = notification.Message + "<p>";
                    }
                }
            }

            // The route prefix is put in front of custom bodies too, so a routing note reaches the
            // new assignee whichever template is used.
            if (!customNotification.IsNew)
            {
                email.Guid = Guid.NewGuid();
                email.Priority = customNotification.DeliveryPriority;
                email.Subject = customNotification.Subject;
                if (custMessage != null)
                {
                    email.Body = custMessage + customNotification.Message;
                }
                else
                {
                    email.Body = customNotification.Message;
                }

                CorrespondenceAttachmentCollectionService.CopyCustomNoticationAttachments(customNotification
                                                                       , email.Guid
                                                                       , notification.Incident);
            }
            else
            {
                string repSubject = null;
                StringBuilder repMessage = new StringBuilder("<html><body>");
                switch ((long)notification.EventType)
                {
                    case IncidentNotifcationEvent.DesktopIncidentSave:
                        repSubject = string.Format(CREATED_REP_SUBJECT, notification.Customer.DisplayName);
                        repMessage.AppendFormat(CREATED_REP_BODY, notification.IncidentPriority.ToString()
                            , EncodeText(notification.Customer.DisplayName));
                        break;
                    case IncidentNotifcationEvent.EUDIncidentSave:
                        repSubject = string.Format(CUST_CREATED_REP_SUBJECT, notification.Customer.DisplayName);
                        repMessage.AppendFormat(CUST_CREATED_REP_BODY, notification.IncidentPriority.ToString()
                            , EncodeText(notification.Customer.DisplayName));
                        break;
                    case IncidentNotifcationEvent.CustomerHistoryAdded:
                        repSubject = string.Format(CUST_WORK_HISTORY_ADDED_SUBJECT, notification.IncidentNumber);
                        repMessage.AppendFormat(CUST_WORK_HISTORY_ADDED_BODY, notification.Message);
                        break;
                    // Route and auto-route texts need both reps; when either is new the case
                    // breaks with a null subject and the generic subject is used.
                    case IncidentNotifcationEvent.DesktopIncidentRoute:
                        // in case of pior save changes the rep is not set
                        if (notification.PreviousRep.IsNew || notification.CurrentRep.IsNew)
                        {
                            break;
                        }
                        if (notification.Incident.Status.Type != IncidentStatusTypes.Scheduled)
                        {
                            repSubject = string.Format(ROUTED_REP_SUBJECT
                                                      , notification.IncidentPriority.ToString()
                                                      , notification.Customer.DisplayName
                                                      , notification.CurrentRep.DisplayName);
                            repMessage.AppendFormat(ROUTED_REP_BODY
                                                   , notification.IncidentPriority.ToString()
                                                   , notification.PreviousRep.DisplayName
                                                   , notification.CurrentRep.DisplayName);
                        }
                        else
                        {
                            repSubject = string.Format(ROUTED_TICKET_REP_SUBJECT
                                                      , notification.IncidentPriority.ToString()
                                                      , notification.Customer.DisplayName
                                                      , notification.CurrentRep.DisplayName);
                            repMessage.AppendFormat(ROUTED_TICKET_REP_BODY
                                                   , notification.IncidentPriority.ToString()
                                                   , notification.PreviousRep.DisplayName
                                                   , notification.CurrentRep.DisplayName);
                        }
                        break;
                    case IncidentNotifcationEvent.DesktopIncidentClosed:
                        repSubject = string.Format(CLOSED_REP_SUBJECT, notification.IncidentPriority.ToString()
                            , notification.Customer.DisplayName);
                        repMessage.AppendFormat(CLOSED_REP_BODY, notification.IncidentPriority.ToString());
                        break;
                    case IncidentNotifcationEvent.AutomaticIncident:
                        repSubject = string.Format(EMAIL_CREATED_REP_SUBJECT, notification.Customer.DisplayName);
                        repMessage.AppendFormat(EMAIL_CREATED_REP_BODY, notification.IncidentPriority.ToString()
                            , EncodeText(notification.Customer.DisplayName));
                        break;
                    case IncidentNotifcationEvent.DesktopIncidentReopen:
                        repSubject = string.Format(
                            REOPENED_REP_SUBJECT, notification.IncidentNumber
                            , notification.Customer.DisplayName);
                        repMessage.AppendFormat(REOPENED_REP_BODY);
                        break;
                    case IncidentNotifcationEvent.FirstAutoRouteWarning:
                    case IncidentNotifcationEvent.SecondAutoRouteWarning:
                    case IncidentNotifcationEvent.ThirdAutoRouteWarning:
                    case IncidentNotifcationEvent.FourthAutoRouteWarning:
                        // in case of pior save changes the rep is not set
                        if (notification.CurrentRep.IsNew)
                        {
                            break;
                        }
                        repSubject = string.Format(WARNING_AR_REP_SUBJECT, notification.IncidentPriority.ToString()
                            , notification.Customer.DisplayName);
                        repMessage.AppendFormat(WARNING_AR_REP_BODY, notification.IncidentPriority.ToString()
                            , notification.CurrentRep.DisplayName
                            , notification.NextEscalationDate.ToShortDateString()
                            , notification.NextEscalationDate.ToShortTimeString()
                            , notification.CurrentRepTimeZone.TimeZoneOffset);
                        break;
                    case IncidentNotifcationEvent.FirstAutoRoute:
                    case IncidentNotifcationEvent.SecondAutoRoute:
                    case IncidentNotifcationEvent.ThirdAutoRoute:
                    case IncidentNotifcationEvent.FourthAutoRoute:
                        // in case of pior save changes the rep is not set
                        if (notification.PreviousRep.IsNew || notification.CurrentRep.IsNew)
                        {
                            break;
                        }
                        repSubject = string.Format(ESCALATION_AR_REP_SUBJECT, notification.IncidentPriority.ToString()
                            , notification.Customer.DisplayName, notification.CurrentRep.DisplayName);
                        repMessage.AppendFormat(ESCALATION_AR_REP_BODY, notification.IncidentPriority.ToString()
                            , notification.PreviousRep.DisplayName, notification.CurrentRep.DisplayName
                            , DateTime.Now.ToShortDateString(), DateTime.Now.ToShortTimeString());
                        break;
                    case IncidentNotifcationEvent.LowPriorityWarning:
                    case IncidentNotifcationEvent.MediumPriorityWarning:
                    case IncidentNotifcationEvent.HighPriorityWarning:
                        repSubject = string.Format(WARNING_REP_SUBJECT, notification.Customer.DisplayName
                            , notification.IncidentPriority.ToString());
                        // Adds one to the enum's underlying value to name the target priority.
                        // Example: a value of 2 becomes 3, and ToString prints that member's name,
                        // or the bare number when no member has that value.
                        IncidentPriority escalatedTo = notification.IncidentPriority + 1;
                        repMessage.AppendFormat(WARNING_REP_BODY, notification.IncidentPriority.ToString()
                            , escalatedTo.ToString()
                            , notification.NextEscalationDate.ToShortDateString()
                            , notification.NextEscalationDate.ToShortTimeString()
                            , notification.CurrentRepTimeZone.TimeZoneOffset);
                        break;
                    case IncidentNotifcationEvent.LowPriority:
                    case IncidentNotifcationEvent.MediumPriority:
                    case IncidentNotifcationEvent.HighPriority:
                        repSubject = string.Format(ESCALATION_REP_SUBJECT, notification.Customer.DisplayName
                            , notification.IncidentPriority.ToString());
                        // Subtracting one names the previous priority, because these events fire
                        // after the escalation, when IncidentPriority already holds the new value.
                        IncidentPriority escalatedFrom = notification.IncidentPriority - 1;
                        repMessage.AppendFormat(ESCALATION_REP_BODY, escalatedFrom.ToString()
                            , notification.IncidentPriority.ToString(), DateTime.Now.ToShortDateString()
                            , DateTime.Now.ToShortTimeString());
                        break;
                    case IncidentNotifcationEvent.EmergencyPriorityWarning:
                        repSubject = string.Format(WARNING_REP_SUBJECT, notification.Customer.DisplayName
                            , notification.IncidentPriority.ToString());
                        // Reps get the text without a priority for the emergency warning, with the
                        // date, time and the current rep's offset.
                        repMessage.AppendFormat(EMERG_WARNING_CUST_BODY
                            , notification.NextEscalationDate.ToShortDateString()
                            , notification.NextEscalationDate.ToShortTimeString()
                            , notification.CurrentRepTimeZone.TimeZoneOffset);
                        break;
                    case IncidentNotifcationEvent.EmergencyPriority:
                        // Exceeding emergency has its own subject and body, since there is no
                        // higher priority to name.
                        repSubject = string.Format(EMER_ESCALATION_SUBJECT, notification.Customer.DisplayName);
                        repMessage.AppendFormat(EMER_ESCALATION_BODY, DateTime.Now.ToShortDateString()
                            , DateTime.Now.ToShortTimeString());
                        break;
                    case IncidentNotifcationEvent.ClosureWarning:
                        repSubject = string.Format(CLOSED_WARNING_REP_SUBJECT, notification.Customer.DisplayName);
                        repMessage.AppendFormat(CLOSED_WARNING_REP_BODY
                            , notification.IncidentPriority.ToString()
                            , notification.NextEscalationDate.ToShortDateString()
                            , notification.NextEscalationDate.ToShortTimeString()
                            , notification.CurrentRepTimeZone.TimeZoneOffset);
                        break;
                    case IncidentNotifcationEvent.ClosureExceeded:
                        repSubject = string.Format(CLOSED_EXCEEDED_REP_SUBJECT, notification.Customer.DisplayName);
                        repMessage.AppendFormat(CLOSED_EXCEEDED_REP_BODY, notification.IncidentPriority.ToString()
                            , DateTime.Now.ToShortDateString(), DateTime.Now.ToShortTimeString());
                        break;
                    case IncidentNotifcationEvent.AutomaticEmailUpdate:
                        repSubject = string.Format(EMAIL_UPDATED_REP_SUBJECT, notification.IncidentNumber);
                        // Both the sender address and the email content are encoded before
                        // insertion into the HTML body.
                        repMessage.AppendFormat(EMAIL_UPDATED_REP_BODY
                            , EncodeText(notification.EmailSenderAddress), EncodeText(notification.Message));
                        break;
                    case IncidentNotifcationEvent.Acknowledgment:
                        repSubject = string.Format(ACKNOWLEDGMENT_SUBJECT, notification.IncidentNumber);
                        repMessage.AppendFormat(ACKNOWLEDGMENT_BODY, notification.CurrentRep.DisplayName);
                        break;
                    case IncidentNotifcationEvent.AcknowledgmentWarning:
                        repSubject = string.Format(ACKNOWLEDGMENT_WARNING_SUBJECT, notification.IncidentNumber);
                        repMessage.AppendFormat(ACKNOWLEDGMENT_WARNING_REP_BODY, notification.CurrentRep.DisplayName
                            , notification.IncidentNumber, notification.IncidentPriority.ToString()
                            , notification.NextEscalationDate.ToShortDateString()
                            , notification.NextEscalationDate.ToShortTimeString()
                            , notification.CurrentRepTimeZone.TimeZoneOffset);
                        break;
                    case IncidentNotifcationEvent.AcknowledgmentExceeded:
                        repSubject = string.Format(ACKNOWLEDGMENT_EXCEEDED_SUBJECT, notification.IncidentNumber);
                        repMessage.AppendFormat(ACKNOWLEDGMENT_EXCEEDED_REP_BODY
                            , notification.IncidentPriority.ToString()
                            , DateTime.Now.ToShortDateString(), DateTime.Now.ToShortTimeString());
                        break;
                    case IncidentNotifcationEvent.ConvertedIncident:
                        repSubject = string.Format(CONVERTED_REP_SUBJECT, notification.IncidentNumber);
                        repMessage.AppendFormat(CONVERTED_REP_BODY, notification.Incident.Priority.ToString()
                            , EncodeText(notification.Customer.DisplayName));
                        break;
                    case IncidentNotifcationEvent.ConversionWarning:
                        repSubject = string.Format(CONVERTED_WARNING_REP_SUBJECT, notification.IncidentNumber);
                        repMessage.AppendFormat(CONVERTED_WARNING_REP_BODY, notification.Incident.ConversionDate);
                        break;
                    case IncidentNotifcationEvent.ScheduledTicketGenerated:
                        repSubject = string.Format(SCHEDULE_GENERATED_REP_SUBJECT, notification.IncidentNumber);
                        repMessage.AppendFormat(SCHEDULE_GENERATED_REP_BODY, notification.Incident.ConversionDate);
                        break;
                    case IncidentNotifcationEvent.APInitiated:
                        repSubject = string.Format(APPROVAL_INITIATED_SUBJECT, notification.IncidentNumber);
                        repMessage.AppendFormat(APPROVAL_INITIATED_BODY, notification.IncidentNumber);
                        break;
                    case IncidentNotifcationEvent.APRequestSent:
                        repSubject = string.Format(APPROVAL_REQUESTED_SUBJECT, notification.IncidentNumber);
                        repMessage.AppendFormat(APPROVAL_REQUESTED_BODY, notification.IncidentNumber);
                        break;
                    case IncidentNotifcationEvent.APResolutionApproved:
                        repSubject = string.Format(APPROVAL_REQUEST_APPROVED_SUBJECT, notification.IncidentNumber);
                        if (notification.ApprovalApproverOverrider.IsNew)
                        {
                            repMessage.AppendFormat(APPROVAL_REQUEST_APPROVED_BODY, notification.ApprovalApprover.DisplayName, notification.IncidentNumber);
                        }
                        else
                        {
                            repMessage.AppendFormat(APPROVAL_REQUEST_APPROVED_OVERRIDE_BODY, notification.ApprovalApproverOverrider.DisplayName, notification.IncidentNumber, notification.ApprovalApprover.DisplayName);
                        }
                        break;
                    case IncidentNotifcationEvent.APResolutionDeclined:
                        repSubject = string.Format(APPROVAL_REQUEST_DECLINED_SUBJECT, notification.IncidentNumber);
                        if (notification.ApprovalApproverOverrider.IsNew)
                        {
                            repMessage.AppendFormat(APPROVAL_REQUEST_DECLINED_BODY, notification.ApprovalApprover.DisplayName, notification.IncidentNumber);
                        }
                        else
                        {
                            repMessage.AppendFormat(APPROVAL_REQUEST_DECLINED_OVERRIDE_BODY, notification.ApprovalApproverOverrider.DisplayName, notification.IncidentNumber, notification.ApprovalApprover.DisplayName);
                        }
                        break;
                    case IncidentNotifcationEvent.APFinalApproval:
                        repSubject = string.Format(APPROVAL_FINAL_APPROVAL_SUBJECT, notification.IncidentNumber);
                        repMessage.AppendFormat(APPROVAL_FINAL_APPROVAL_BODY, notification.IncidentNumber);
                        break;
                    case IncidentNotifcationEvent.APFinalDecline:
                        repSubject = string.Format(APPROVAL_FINAL_DECLINE_SUBJECT, notification.IncidentNumber);
                        repMessage.AppendFormat(APPROVAL_FINAL_DECLINE_BODY, notification.IncidentNumber);
                        break;
                    case IncidentNotifcationEvent.APCommentsAdded:
                        repSubject = string.Format(APPROVAL_COMMENTS_ADDED_SUBJECT, notification.IncidentNumber);
                        repMessage.AppendFormat(APPROVAL_COMMENTS_ADDED_BODY, notification.ApprovalApprover.DisplayName, notification.IncidentNumber);
                        break;
                    case IncidentNotifcationEvent.APCanceled:
                        repSubject = string.Format(APPROVAL_CANCELED_SUBJECT, notification.IncidentNumber);
                        repMessage.AppendFormat(APPROVAL_CANCELED_BODY, notification.ApprovalCycle.Name, notification.IncidentNumber);
                        if (notification.ApprovalApprover.Identifier > 0)
                        {
                            repMessage.AppendFormat(" by {0}.", notification.ApprovalApprover.DisplayName);
                        }
                        else
                        {
                            repMessage.Append(".");
                        }
                        break;
                    case IncidentNotifcationEvent.APReminderAll:
                        repSubject = string.Format(APPROVAL_REMINDER_SUBJECT, notification.IncidentNumber);
                        repMessage.AppendFormat(APPROVAL_REMINDER_BODY, notification.IncidentNumber);
                        break;
                }
                // The approval comment is encoded and added for reps on the same terms as for
                // customers.
                if (!string.IsNullOrEmpty(notification.ApprovalComment))
                {
                    repMessage.AppendFormat("<p>Comment: {0}<p>", EncodeText(notification.ApprovalComment));
                }
                if (notification.EventType != IncidentNotifcationEvent.CustomerHistoryAdded && notification.EventType != IncidentNotifcationEvent.AutomaticEmailUpdate)
                {
                    // Reps also get the customer's name, phone and email, each encoded, ahead of
                    // the incident detail block.
                    repMessage.AppendFormat(CUSTOMER_DETAILS_TEXT, EncodeText(notification.Customer.DisplayName)
                        , EncodeText(notification.Customer.Phone), EncodeText(notification.Customer.EmailAddress));
                    // true adds the priority and assignee lines to the detail block.
                    repMessage.AppendFormat("<p>{0}<p>", RetrieveIncidentDetailText(notification, true));
                    repMessage.AppendFormat(ISSUE_DESC_TEXT, HtmlUtility.EscapeString(RemoveImageTags(notification.IncidentDescription)));
                }

                // Reps get the resolution on every closure, regardless of the SLA switch that
                // governs customers.
                if (notification.EventType == IncidentNotifcationEvent.DesktopIncidentClosed)
                {
                    repMessage.Append("<p>");
                    repMessage.AppendFormat(ISSUE_RES_TEXT, HtmlUtility.EscapeString(RemoveImageTags(notification.IncidentResolution)));
                }


                // Reps always get a link, pointing to the rep desktop URL; scheduled tickets use
                // the ticket wording and never get the mobile link.
                if (notification.Incident.Status.Type == IncidentStatusTypes.Scheduled)
                {
                    repMessage.AppendFormat(VIEW_TICKET_LINK, UriProvider.GetRepIncidentUrl(notification.Incident.Identifier.ToString()));
                }
                else
                {
                    repMessage.AppendFormat(VIEW_INCIDENT_LINK, UriProvider.GetRepIncidentUrl(notification.Incident.Identifier.ToString()));

                    if (SysConfig.Global.MobileDesktopEnabled)
                    {
                        repMessage.AppendFormat(VIEW_MOBILE_INCIDENT_LINK, UriProvider.GetMobileRepIncidentUrl(notification.Incident.Identifier.ToString()));
                    }
                }

                email.Priority = EmailPriority.High;
                if (repSubject != null && repSubject.Length > 0)
                {
                    email.Subject = repSubject;
                }
                else
                {
                    //use the subject sent in from the Incident passed in.
                    email.Subject = "[iSupport] Notification";
                }

                //send the customer notification message to a support rep.
                if (custMessage != null)
                {
                    // The route prefix is inserted at index 0, so it precedes the HTML and body
                    // opening in the final string.
                    repMessage.Insert(0, custMessage);
                }

                email.Body = repMessage.ToString();
            }
            return email;
        }

        /// <summary>
        /// Retrieves a block of standard incident text for use in email notifications.
        /// </summary>
        /// <param name="notification">The incident notification that will provide parameters.</param>
        /// <param name="isRepNotification">A flag indicating wether this notification 
        /// is to a support rep or a customer. 
        /// This is used to prevent leaking support ticket information to end users.</param>
        /// <returns>A string containing a block of standard incident details.</returns>
        private string RetrieveIncidentDetailText(IncidentNotification notification, bool isRepNotification)
        {
            // Builds the heading, optional rep-only lines and one date line. Example for a rep on
            // an open incident: number, priority, assignee, then the opened date.
            string assigneeName = "";
            StringBuilder deatil = new StringBuilder();

            // A new CurrentRep means no assignee, shown as the text "Not Assigned".
            if (notification.CurrentRep.IsNew)
            {
                assigneeName = "Not Assigned";
            }
            else
            {
                assigneeName = notification.CurrentRep.DisplayName;
            }
            // Scheduled tickets use the ticket heading instead of the incident heading.
            if (notification.Incident.Status.Type == IncidentStatusTypes.Scheduled)
            {
                deatil.AppendFormat(INCIDENT_DETAILS_TEXT_5, notification.IncidentNumber);
            } 
            else
            {
                deatil.AppendFormat(INCIDENT_DETAILS_TEXT_1, notification.IncidentNumber);
            }
            // Priority and assignee are added only for rep emails, so customer emails never show
            // them.
            if (isRepNotification)
            {
                deatil.AppendFormat(INCIDENT_PRIORITY_TEXT, notification.IncidentPriority.ToString());
            }

            
            if (isRepNotification)
            {
               deatil.AppendFormat(INCIDENT_DETAILS_TEXT_2, assigneeName);
            }

            // The date line is picked in this order: a reopen shows DateCreated, a scheduled
            // ticket with a real conversion date shows that date, and anything else shows the
            // opened date.
            if (notification.EventType == IncidentNotifcationEvent.DesktopIncidentReopen)
            {
                deatil.AppendFormat(INCIDENT_DETAILS_TEXT_4, notification.DateCreated);
            } 
            else if(notification.Incident.Status.Type == IncidentStatusTypes.Scheduled
                && notification.Incident.ConversionDate != DateTime.MinValue)
            {
                deatil.AppendFormat(INCIDENT_DETAILS_TEXT_6, notification.Incident.ConversionDate);
            }
            else
            {
                deatil.AppendFormat(INCIDENT_DETAILS_TEXT_3, notification.IncidentOpenedDate);
            }

            return deatil.ToString();
        }

        /// <summary>
        /// Approval events are logged in the approval history, and all other events in the incident
        /// history; both use the same recipient-list suffix.
        /// </summary>
        private void AddNotificationsToHistory(IncidentNotification notification
            , IncidentNotificationRecipient customersNotified, IncidentNotificationRecipient supportRepsNotified)
        {
            switch ((long)notification.EventType)
            {
                case IncidentNotifcationEvent.APInitiated:
                case IncidentNotifcationEvent.APRequestSent:
                case IncidentNotifcationEvent.APResolutionApproved:
                case IncidentNotifcationEvent.APResolutionDeclined:
                case IncidentNotifcationEvent.APFinalApproval:
                case IncidentNotifcationEvent.APFinalDecline:
                case IncidentNotifcationEvent.APCommentsAdded:
                case IncidentNotifcationEvent.APCanceled:
                case IncidentNotifcationEvent.APReminderAll:
                    AddNotificationNoteToApprovalHistory(notification, customersNotified, supportRepsNotified);
                    break;
                default:
                    AddNotificationNoteToAuditHistory(notification, customersNotified, supportRepsNotified);
                    break;
            }
        }

        private void AddNotificationNoteToApprovalHistory(IncidentNotification notification
            , IncidentNotificationRecipient customersNotified, IncidentNotificationRecipient supportRepsNotified)
        {
            // The entry is a short event label followed by the list from
            // GetNotificationSentToList, for example "Approval Request notification sent to
            // approvers."
            StringBuilder noteEntry = new StringBuilder();
            switch ((long)notification.EventType)
            {
                case IncidentNotifcationEvent.APInitiated:
                    noteEntry.Append("Approval Initiated");
                    break;
                case IncidentNotifcationEvent.APRequestSent:
                    noteEntry.Append("Approval Request");
                    break;
                case IncidentNotifcationEvent.APResolutionApproved:
                    noteEntry.Append("Request Approved");
                    break;
                case IncidentNotifcationEvent.APResolutionDeclined:
                    noteEntry.Append("Request Declined");
                    break;
                case IncidentNotifcationEvent.APFinalApproval:
                    noteEntry.Append("Final Approval");
                    break;
                case IncidentNotifcationEvent.APFinalDecline:
                    noteEntry.Append("Final Decline");
                    break;
                case IncidentNotifcationEvent.APCommentsAdded:
                    noteEntry.Append("Comments Added");
                    break;
                case IncidentNotifcationEvent.APCanceled:
                    noteEntry.Append("Approval Cancelled");
                    break;
                case IncidentNotifcationEvent.APReminderAll:
                    noteEntry.Append("Approval Reminder");
                    break;
            }
            // An unlisted event leaves the label empty, so the entry starts with the recipient
            // list's leading space.
            noteEntry.Append(this.GetNotificationSentToList(customersNotified, supportRepsNotified));

            // The entry is stamped with the server's local time and given a new, unsaved
            // SupportRepresentative as owner.
            IncidentApprovalHistoryService.Save(new IncidentApprovalHistory
            {
                CreatedDate = DateTime.Now,
                IncidentNumber = notification.IncidentNumber,
                Owner = new SupportRepresentative(),
                Entry = noteEntry.ToString()
            });
        }

        private void AddNotificationNoteToAuditHistory(IncidentNotification notification,
          IncidentNotificationRecipient customersNotified, IncidentNotificationRecipient supportRepsNotified)
        {
            StringBuilder noteEntry = new StringBuilder();
            // Defaults to the audit history; SLA-driven events (auto-route, priority escalation,
            // closure and acknowledgment limits) switch to the SLA history type.
            HistoryTypes histType = HistoryTypes.IncidentAudit;
            switch ((long)notification.EventType)
            {
                case IncidentNotifcationEvent.DesktopIncidentSave:
                    noteEntry.Append("Initial Incident Save");
                    break;
                case IncidentNotifcationEvent.EUDIncidentSave:
                    noteEntry.Append("Initial Incident Save by Customer");
                    break;
                case IncidentNotifcationEvent.DesktopIncidentRoute:
                    noteEntry.Append("Incident Route");
                    break;
                case IncidentNotifcationEvent.DesktopIncidentClosed:
                    noteEntry.Append("Incident Closure");
                    break;
                case IncidentNotifcationEvent.DesktopIncidentReopen:
                    noteEntry.Append("Incident Reopen");
                    break;
                case IncidentNotifcationEvent.AutomaticIncident:
                    noteEntry.Append("Email-Submitted Incident Creation");
                    break;
                case IncidentNotifcationEvent.FirstAutoRouteWarning:
                    noteEntry.Append("First Incident Reassignment Warning");
                    histType = HistoryTypes.IncidentSla;
                    break;
                case IncidentNotifcationEvent.FirstAutoRoute:
                    noteEntry.Append("First Incident Reassignment SLA");
                    histType = HistoryTypes.IncidentSla;
                    break;
                case IncidentNotifcationEvent.SecondAutoRouteWarning:
                    noteEntry.Append("Second Incident Reassignment Warning");
                    histType = HistoryTypes.IncidentSla;
                    break;
                case IncidentNotifcationEvent.SecondAutoRoute:
                    noteEntry.Append("Second Incident Reassignment SLA");
                    histType = HistoryTypes.IncidentSla;
                    break;
                case IncidentNotifcationEvent.ThirdAutoRouteWarning:
                    noteEntry.Append("Third Incident Reassignment Warning");
                    histType = HistoryTypes.IncidentSla;
                    break;
                case IncidentNotifcationEvent.ThirdAutoRoute:
                    noteEntry.Append("Third Incident Reassignment SLA");
                    histType = HistoryTypes.IncidentSla;
                    break;
                case IncidentNotifcationEvent.FourthAutoRouteWarning:
                    noteEntry.Append("Fourth Incident Reassignment Warning");
                    histType = HistoryTypes.IncidentSla;
                    break;
                case IncidentNotifcationEvent.FourthAutoRoute:
                    noteEntry.Append("Fourth Incident Reassignment SLA");
                    histType = HistoryTypes.IncidentSla;
                    break;
                case IncidentNotifcationEvent.LowPriorityWarning:
                    noteEntry.Append("Low Priority Escalation Warning");
                    histType = HistoryTypes.IncidentSla;
                    break;
                case IncidentNotifcationEvent.LowPriority:
                    noteEntry.Append("Low Priority SLA Exceeded");
                    histType = HistoryTypes.IncidentSla;
                    break;
                case IncidentNotifcationEvent.MediumPriorityWarning:
                    noteEntry.Append("Medium Priority Escalation Warning");
                    histType = HistoryTypes.IncidentSla;
                    break;
                case IncidentNotifcationEvent.MediumPriority:
                    noteEntry.Append("Medium Priority SLA Exceeded");
                    histType = HistoryTypes.IncidentSla;
                    break;
                case IncidentNotifcationEvent.HighPriorityWarning:
                    noteEntry.Append("High Priority Escalation Warning");
                    histType = HistoryTypes.IncidentSla;
                    break;
                case IncidentNotifcationEvent.HighPriority:
                    noteEntry.Append("High Priority SLA Exceeded");
                    histType = HistoryTypes.IncidentSla;
                    break;
                case IncidentNotifcationEvent.EmergencyPriorityWarning:
                    noteEntry.Append("Emergency Priority Escalation Warning");
                    histType = HistoryTypes.IncidentSla;
                    break;
                case IncidentNotifcationEvent.EmergencyPriority:
                    noteEntry.Append("Emergency Priority SLA Exceeded");
                    histType = HistoryTypes.IncidentSla;
                    break;
                case IncidentNotifcationEvent.ClosureWarning:
                    noteEntry.Append("Incident Closure Time Limit Warning");
                    histType = HistoryTypes.IncidentSla;
                    break;
                case IncidentNotifcationEvent.ClosureExceeded:
                    noteEntry.Append("Incident Close SLA Exceeded");
                    histType = HistoryTypes.IncidentSla;
                    break;
                case IncidentNotifcationEvent.CustomerHistoryAdded:
                    noteEntry.Append("Customer Work History Entry Save");
                    break;
                case IncidentNotifcationEvent.AutomaticEmailUpdate:
                    noteEntry.Append("Email-Submitted Incident Update");
                    break;
                case IncidentNotifcationEvent.Acknowledgment:
                    noteEntry.Append("Incident Acknowledgment");
                    break;
                case IncidentNotifcationEvent.AcknowledgmentExceeded:
                    noteEntry.Append("Incident Acknowledgment SLA Exceeded");
                    histType = HistoryTypes.IncidentSla;
                    break;
                case IncidentNotifcationEvent.AcknowledgmentWarning:
                    noteEntry.Append("Incident Acknowledgment Time Limit Warning");
                    histType = HistoryTypes.IncidentSla;
                    break;
                case IncidentNotifcationEvent.ConvertedIncident:
                    noteEntry.Append("Scheduled Ticket Change to Open Status");
                    break;
                case IncidentNotifcationEvent.ConversionWarning:
                    noteEntry.Append("Scheduled Ticket Change to Open Warning");
                    break;
                case IncidentNotifcationEvent.ScheduledTicketGenerated:
                    noteEntry.Append("Scheduled Ticket Generated (Not Yet Open)");
                    break;
            }
            // Example entry: "Incident Route notification sent to customer, and author." once the
            // list formatting below has run.
            noteEntry.Append(this.GetNotificationSentToList(customersNotified, supportRepsNotified));
            HistoryEntryData history = new HistoryEntryData();
            history.DateCreated = DateTime.Now;
            history.Entry = noteEntry.ToString();
            history.IncidentNumber = notification.IncidentNumber;
            // The history proxy is disposed in the finally block, so a failed save still releases
            // it before the exception propagates.
            HistoryProxyService proxy = new HistoryProxyService();
            try
            {
                proxy.SaveEntryToHistory(histType, history);
            }
            finally
            {
                if (proxy != null)
                {
                    proxy.Dispose();
                }
            }
        }

        /// <summary>
        /// Builds the text from the flags that were actually delivered, not from the flags that
        /// were requested.
        /// </summary>
        private string GetNotificationSentToList(IncidentNotificationRecipient customersNotified
            , IncidentNotificationRecipient supportRepsNotified)
        {
            StringBuilder recipientList = new StringBuilder();
            recipientList.Append(" notification sent to ");
            // The two customer variants are mutually exclusive here, matching the else-if in
            // SendCustomerEmails.
            if ((customersNotified & IncidentNotificationRecipient.Customer) > 0)
            {
                recipientList.Append("customer, ");
            }
            else if ((customersNotified & IncidentNotificationRecipient.CustomerWithAssociatedOthersToNotify) > 0)
            {
                recipientList.Append("customer and CC others to notify, ");
            }
            if ((customersNotified & IncidentNotificationRecipient.OthersToNotify) > 0)
            {
                recipientList.Append("others to notify, ");
            }
            if ((customersNotified & IncidentNotificationRecipient.CurrentApproverCustomer) > 0)
            {
                recipientList.Append("customer approver, ");
            }
            if ((customersNotified & IncidentNotificationRecipient.EmailSender) > 0)
            {
                recipientList.Append("email sender, ");
            }
            if ((supportRepsNotified & IncidentNotificationRecipient.NonHierarchicalSupportRep) > 0)
            {
                recipientList.Append("author, ");
            }
            // The plain and CC current-assignee variants are likewise mutually exclusive.
            if ((supportRepsNotified & IncidentNotificationRecipient.CurrentRepViaEmail) > 0)
            {
                recipientList.Append("current assignee via email, ");
            }
            else if ((supportRepsNotified & IncidentNotificationRecipient.CurrentRepViaEmailWithAssociatedOthersToNotify) > 0)
            {
                recipientList.Append("current assignee via email and CC others to notify, ");
            }
            if ((supportRepsNotified & IncidentNotificationRecipient.CurrentRepViaPager) > 0)
            {
                recipientList.Append("current assignee via pager, ");
            }
            if ((supportRepsNotified & IncidentNotificationRecipient.CurrentRepsFirstRepToNotify) > 0)
            {
                recipientList.Append("current assignee's first rep to notify, ");
            }
            if ((supportRepsNotified & IncidentNotificationRecipient.CurrentRepsSecondRepToNotify) > 0)
            {
                recipientList.Append("current assignee's second rep to notify, ");
            }
            if ((supportRepsNotified & IncidentNotificationRecipient.PreviousRepViaEmail) > 0)
            {
                recipientList.Append("previous assignee via email, ");
            }
            if ((supportRepsNotified & IncidentNotificationRecipient.PreviousRepViaPager) > 0)
            {
                recipientList.Append("previous assignee via pager, ");
            }
            if ((supportRepsNotified & IncidentNotificationRecipient.PreviousRepsFirstRepToNotify) > 0)
            {
                recipientList.Append("previous assignee's first rep to notify, ");
            }
            if ((supportRepsNotified & IncidentNotificationRecipient.PreviousRepsSecondRepToNotify) > 0)
            {
                recipientList.Append("previous assignee's second rep to notify, ");
            }
            if ((supportRepsNotified & IncidentNotificationRecipient.CurrentApproverSupportRepViaEmail) > 0)
            {
                recipientList.Append("support rep approver via email, ");
            }
            if ((supportRepsNotified & IncidentNotificationRecipient.CurrentApproverSupportRepViaPager) > 0)
            {
                recipientList.Append("support rep approver via pager, ");
            }
            // ApproverCustomer is checked on both flag sets, since customer and rep approvers
            // share that flag, and it appears once as "approvers".
            if ((customersNotified & IncidentNotificationRecipient.ApproverCustomer) > 0
                || (supportRepsNotified & IncidentNotificationRecipient.ApproverCustomer) > 0)
            {
                recipientList.Append("approvers, ");
            }

            // These two flags are listed when a caller sets them on customersNotified; no sender
            // in this class sets them.
            if ((customersNotified & IncidentNotificationRecipient.AssociatedIncidentsCustomers) > 0)
            {
                recipientList.Append("associated incidents' customers, ");
            }

            if ((customersNotified & IncidentNotificationRecipient.AssociatedAssetsOwners) > 0)
            {
                recipientList.Append("associated assets' owners, ");
            }
            // Replaces the trailing ", " with a period by searching only the last three
            // characters. Example: "...customer, author, " becomes "...customer, author." With no
            // recipients the text " notification sent to " is unchanged.
            recipientList.Replace(", ", ".", recipientList.Length - 3, 3);

            string recipientListStr = recipientList.ToString();
            // Inserts "and" after the last remaining separator. Example: "customer, author."
            // becomes "customer, and author."; with one recipient no separator is left and the
            // text is returned as is.
            int j = recipientListStr.LastIndexOf(", ");
            if (j > -1)
            {
                return recipientListStr.Substring(0, j + 2) + "and " + recipientListStr.Substring(j + 2);
            }
            else
            {
                return recipientListStr;
            }
        }

        /// <summary>
        /// Removes the image tag to prevent cross site script injection attacks.
        /// </summary>
        /// <param name="message">The Message to Modify.</param>
        /// <returns>A String with the image tags removed.</returns>
        private string RemoveImageTags(string message)
        {
            //Remove the Image Tag from the Message to prevent Cross Site Scripting Errors.
            return new NotificationServiceHelper().RemoveImageTags(message);
        }

        /// <summary>
        /// Encodes plain text for inclusion in an HTML email body.
        /// </summary>
        /// <param name="value">The text to encode.</param>
        /// <returns>The encoded text.</returns>
        private static string EncodeText(string value)
        {
            // Null and empty values are returned unchanged, so callers can pass optional fields
            // without a null check.
            return string.IsNullOrEmpty(value) ? value : HtmlUtility.EscapeString(value);
        }

        /// <summary>
        /// Retrieves the appropriate custom notification based on the event type and recipient.
        /// </summary>
        /// <param name="notification">The notification.</param>
        /// <param name="recipient">The recipient.</param>
        /// <returns>The custom notification with its tags replaced by values.</returns>
        private IncidentCustomNotification GetCustomNotification(IncidentNotification notification, IncidentNotificationRecipient recipient)
        {
            // Email updates have separate custom templates for the sender and for the assignee, so
            // the event type is remapped by recipient before the lookup.
            IncidentNotifcationEvent evType = notification.EventType;
            if (notification.EventType == IncidentNotifcationEvent.AutomaticEmailUpdate)
            {
                if (recipient == IncidentNotificationRecipient.EmailSender)
                {
                    evType = IncidentNotifcationEvent.AutomaticEmailUpdateSender;
                }
                else
                {
                    evType = IncidentNotifcationEvent.AutomaticEmailUpdateAssignee;
                }
            }
            // The lookup returns an object whose IsNew is true when nothing is configured for this
            // event and recipient; callers then use the default templates.
            IncidentCustomNotification custNotification = IncidentCustomNotificationService
                .GetForEventTypeAndRecipient(new IncidentCustomNotificationLoadSpan(true)
                , evType, recipient);
            if (!custNotification.IsNew)
            {
                using (CorrespondenceProxyService correspondenceProxy = new CorrespondenceProxyService())
                {
                    string subject = custNotification.Subject;
                    // Tag replacement runs only on a subject or message that is not blank after
                    // Trim; notification.Message is passed along for the tag values.
                    if (subject.Trim().Length > 0)
                    {
                        custNotification.Subject
                            = correspondenceProxy.ReplaceTagsWithValues(notification.Incident, subject
                                                                        , notification.Message);
                    }
                    string message = custNotification.Message;
                    if (message.Trim().Length > 0)
                    {
                        custNotification.Message
                            = correspondenceProxy.ReplaceTagsWithValues(notification.Incident, message
                                                                        , notification.Message);
                    }
                }
            }
            return custNotification;
        }
        #endregion

        #region emails for reminders
        /// <summary>
        /// Determines whether or not to send a pending reminder email and send the appropriate message.
        /// </summary>
        /// <param name="incident">The incident being reminded.</param>
        /// <param name="recipient">The approver to be reminded.</param>
        /// <param name="deliveryMethod">The method with which the approver was reminded.</param>
        public void SendApprovalReminder(Incident incident, IApprover recipient, ApprovalRequestDeliveryMethod deliveryMethod)
        {
            // Sends one reminder to one approver. The event is fixed to APReminderAll, so the
            // reminder templates are used, and delivery is by approver type instead of by SLA
            // flags.
            bool isServerAlive = false;
            IncidentNotification notification = this.GetNotification(incident, IncidentNotifcationEvent.APReminderAll);

            // Marks the account, number, customer and current rep fields the reminder builders and
            // the detail text read, so they load together.
            notification.Incident.EmailServerAccount.LoadSpan.LoadAllProperties();
            notification.Incident.LoadSpan.Number.Load = true;

            notification.Customer.LoadSpan.EmailAddress.Load = true;
            notification.Customer.LoadSpan.DisplayName.Load = true;
            notification.Customer.LoadSpan.Phone.Load = true;

            notification.CurrentRep.LoadSpan.EmailAddress.Load = true;
            notification.CurrentRep.LoadSpan.PagerAddress.Load = true;
            notification.CurrentRep.LoadSpan.DisplayName.Load = true;

            // Uses the incident's outbound account for the reachability check when one is
            // attached, otherwise the default server; an unreachable server skips the reminder
            // without any error.
            isServerAlive = notification.Incident.EmailServerAccount.IsNew ? EmailService.IsSmtpServerAlive() : EmailService.IsSmtpServerAlive(notification.Incident.EmailServerAccount);
            
            if (isServerAlive)
            {
                // A fresh error buffer for this pass, as in SendNotification.
                InnerErrorMessage = new StringBuilder();
                IncidentNotificationRecipient customersNotified = IncidentNotificationRecipient.None;
                IncidentNotificationRecipient supportRepsNotified = IncidentNotificationRecipient.None;

                // Dispatch by approver type; an IApprover that is neither a Customer nor a
                // SupportRepresentative leaves both flag sets at None.
                if (recipient is Customer)
                {
                    customersNotified = this.SendCustomerApprovalReminder(notification, recipient);
                }
                else if (recipient is SupportRepresentative)
                {
                    supportRepsNotified = this.SendSupportRepApprovalReminder(notification, recipient, deliveryMethod);
                }

                // History is written unconditionally here, even when nothing was delivered; the
                // recipient list then carries no names.
                this.AddNotificationsToHistory(notification, customersNotified, supportRepsNotified);

                // Any failure line produces the same summary exception as SendNotification.
                if (this.InnerErrorMessage.Length > 0)
                {
                    InnerErrorMessage.Insert(0, String.Format("Email was not sent to the following recipients for the {0} notification regarding incident number {1}." +
                        "{2}{2}", notification.EventType.ToString(), notification.IncidentNumber, Environment.NewLine));

                    throw new FenvoliaException(InnerErrorMessage.ToString(), ExceptionCodes.NotificationFailureNotImportant);
                }
            } // End if server alive check
        }

        private IncidentNotificationRecipient SendSupportRepApprovalReminder(IncidentNotification notification
            , IApprover recipient, ApprovalRequestDeliveryMethod deliveryMethod)
        {
            Email email = null;
            IncidentNotificationRecipient supportRepsNotified = IncidentNotificationRecipient.None;
            string address = String.Empty;
            // The caller guarantees the type through the dispatch above; the cast would throw
            // InvalidCastException for any other approver type.
            SupportRepresentative supportRep = (SupportRepresentative)recipient;

            // Figures out who is to be notified and what type of messaging is required.
            if (deliveryMethod == ApprovalRequestDeliveryMethod.Page)
            {
                supportRepsNotified = IncidentNotificationRecipient.CurrentApproverSupportRepViaPager;
                address = supportRep.PagerAddress;
            }
            else if (deliveryMethod == ApprovalRequestDeliveryMethod.Email)
            {
                supportRepsNotified = IncidentNotificationRecipient.CurrentApproverSupportRepViaEmail;
                address = supportRep.EmailAddress;
            }

            // With any other delivery method the flag stays None and the address empty, and the
            // email is still built with that flag.
            email = this.GetSupportRepEmail(notification, supportRepsNotified);
            email.To = address;

            // Identifier above zero selects the incident's outbound account, otherwise the
            // default.
            if (notification.Incident.EmailServerAccount.Identifier > 0)
            {
                this.SendEmail(email, supportRep.DisplayName, supportRepsNotified, notification.Incident.EmailServerAccount);
            }
            else
            {
                this.SendEmail(email, supportRep.DisplayName, supportRepsNotified, SysConfig.Global.DefaultOutboundEmailAccount);
            }

            // The returned flag reflects the chosen channel, not the result of SendEmail; a failed
            // send appears only as a line in InnerErrorMessage.
            return supportRepsNotified;
        }

        private IncidentNotificationRecipient SendCustomerApprovalReminder(IncidentNotification notification
            , IApprover recipient)
        {
            Email email = null;
            bool emailSend = false;
            Customer customer = (Customer)recipient;
            // Starts as the current-approver flag so it can select the template; it is reset to
            // reflect the real outcome after the send.
            IncidentNotificationRecipient customersNotified = IncidentNotificationRecipient.CurrentApproverCustomer;

            email = this.GetCustomerEmail(notification, customersNotified);
            // The address is lowercased and trimmed, as for customer sends in SendCustomerEmails.
            email.To = customer.EmailAddress.ToLower().Trim();
            
            if (notification.Incident.EmailServerAccount.Identifier > 0)
            {
                emailSend = this.SendEmail(email, customer.DisplayName, customersNotified, notification.Incident.EmailServerAccount);
            }
            else
            {
                emailSend = this.SendEmail(email, customer.DisplayName, customersNotified, SysConfig.Global.DefaultOutboundEmailAccount);
            }
           
            // Returns CurrentApproverCustomer only when SendEmail reported success, otherwise
            // None.
            customersNotified = emailSend ? IncidentNotificationRecipient.CurrentApproverCustomer : IncidentNotificationRecipient.None;

            return customersNotified;
        }
        #endregion

    }
}
