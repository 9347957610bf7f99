/*
 * Builds and sends the email notifications raised by events on a change record, and also gets,
 * fills, saves and deletes the notification records themselves through a provider. A caller builds
 * a ChangeNotification with GetNotification or GetApprovalNotification, and SendNotification then
 * requests the fields it will read and looks up which recipient flags the change's SLA or approval
 * cycle enables for the event. It runs the customer-side sender before the rep-side sender. Each
 * sender builds an Email per recipient kind, preferring a stored custom template over the built-in
 * subject and body constants, and returns flags for every kind that got at least one message.
 * Those flags become a note in the audit or approval history, and any failure text gathered in the
 * shared helper is raised afterwards as one mail delivery exception.
 */
namespace Fenvolia.cSupport.Services
{
	using System;
	using System.Collections.Generic;
	using Fenvolia.cSupport.DomainObjects;
	using Fenvolia.cSupport.Entities;
	using Fenvolia.cSupport.Entities.Collections;
	using Fenvolia.cSupport.Entities.LoadSpans;
	using Fenvolia.cSupport.Providers;
	using Fenvolia.cSupport.Utilities;
	using Fenvolia.cSupport.Data.Proxy;
	using Fenvolia.Globalization;
	using Fenvolia;
	using Fenvolia.Exceptions;
	using System.Text;
	using Fenvolia.cSupport.Data.Proxy.Config;
	using Fenvolia.cSupport.Enums;
	using SupportRepresentative = Fenvolia.cSupport.Entities.SupportRepresentative;

	/// <summary>
	/// The static members handle record storage; the instance members do the sending and share one
	/// lazily created helper, so the error text from one send lives on that instance until the next
	/// send on the same instance replaces it.
	/// </summary>
	public class ChangeNotificationService : ServiceBase
	{
		#region Constants

		#region ErrorLogMessages

		/// <summary>
		/// Log templates that take five format arguments: slot {0} separates the parts and ends
		/// each message, slots {1} and {2} fill the parenthesised pair, {3} names the notification
		/// and, here only, {4} gives the reason.
		/// </summary>
		private const string EMAIL_ERROR_MESSAGE = "Unable to send email to ({1}, {2}) for {3} notification.{0}Reason: {4}{0}";
		/// <summary>
		/// The two templates below take the same arguments as the one above but carry a fixed
		/// reason; string.Format ignores surplus arguments, so a value passed in slot {4} does not
		/// show in them.
		/// </summary>
		private const string EMAIL_LOOP_MESSAGE = "Email was not sent to ({1}, {2} ) for {3} notification.{0}Reason: The address has been flagged for causing an email loop.{0}";
		private const string EMAIL_GLOBAL_REPLY_TO_MESSAGE = "Email was not sent to ({1}, {2} ) for {3} notification.{0}Reason: The address is the same as the configured email notification reply-to address.{0}";

		#endregion //ErrorLogMessages

		#region SupportRepNotifications

		/// <summary>
		/// The work-history subject takes the change number; the rep body takes the initiating
		/// rep's display name, the change number and the notification message, and the message is
		/// inserted as is after an HTML line break.
		/// </summary>
		private const string ADD_WORK_HISTORY_REP_SUBJECT = "[iSupport] Work History Added to Change {0}";
		private const string ADD_WORK_HISTORY_REP_BODY = "{0} added the following work history entry for Change {1}.<br> {2}";

		/// <summary>
		/// The customer variant is filled with the same three values as the rep one, in the same
		/// order; the two subjects have the same text.
		/// </summary>
		private const string ADD_WORK_HISTORY_CUST_SUBJECT = "[iSupport] Work History Added to Change {0}";
		private const string ADD_WORK_HISTORY_CUST_BODY = "{0} added work history for Change {1}.<br>{2}";

		/// <summary>
		/// The customer work-history templates are filled like the plain work-history ones:
		/// initiating rep name, change number, then the notification message.
		/// </summary>
		private const string ADD_CUSTOMER_WORK_HISTORY_REP_SUBJECT = "[iSupport] Customer Work History Added to Change {0}";
		private const string ADD_CUSTOMER_WORK_HISTORY_REP_BODY = "{0} added the following customer work history entry for Change {1}.<br> {2}";

		private const string ADD_CUSTOMER_WORK_HISTORY_CUST_SUBJECT = "[iSupport] Customer Work History Added to Change {0}";
		private const string ADD_CUSTOMER_WORK_HISTORY_CUST_BODY = "{0} added customer work history for Change {1}.<br>{2}";

		/// <summary>
		/// Slot {0} is the priority text, {1} is the pre-clause built in GetSupportRepEmail, which
		/// carries its own spaces, and {2} is the new assignee's name. With priority text P,
		/// assignee R and no customer the subject ends "P Priority Change Routed to R"; with
		/// customer C it ends "P Priority Change for C Routed to R".
		/// </summary>
		private const string REASSIGNMENT_REP_SUBJECT = "[iSupport] {0} Priority Change{1}Routed to {2}";
		/// <summary>
		/// Filled with the priority text, the old and new assignee names (or "Unassigned" when
		/// either is new), and the short date and short time of the notification's DateCreated.
		/// </summary>
		private const string REASSIGNMENT_REP_BODY = "This {0} priority change was assigned to {1} and has been routed to {2} on {3} at {4}.";

		/// <summary>
		/// The customer reassignment templates drop the priority: the subject takes the new
		/// assignee's name and the body takes old assignee, new assignee, date and time.
		/// </summary>
		private const string REASSIGNMENT_CUST_SUBJECT = "[iSupport] Change Has Been Routed to {0}";
		private const string REASSIGNMENT_CUST_BODY = "This change was assigned to {0} and has been routed to {1} on {2} at {3}.";

		/// <summary>
		/// Slot {0} of the subject and {1} of the body take the post-clause, which is " for C" when
		/// the change has customer C and empty otherwise, giving "Change Created for C" or "Change
		/// Created"; body slot {0} is the priority text.
		/// </summary>
		private const string CREATED_REP_SUBJECT = "[iSupport] Change Created{0}";
		private const string CREATED_REP_BODY = "This {0} priority change was created{1}.";

		private const string CREATED_CUST_SUBJECT = "[iSupport] New Change Created";
		private const string CREATED_CUST_BODY = "This change was created for you.";

		/// <summary>
		/// Both the subject and the body take the change customer's display name; the body also
		/// takes the priority text first.
		/// </summary>
		private const string CREATED_BY_CUSTOMER_REP_SUBJECT = "[iSupport] New Change Submitted by {0}";
		private const string CREATED_BY_CUSTOMER_REP_BODY = "This {0} priority change was submitted by {1}.";

		private const string CREATED_BY_CUSTOMER_CUST_SUBJECT = "[iSupport] New Change Submitted";
		private const string CREATED_BY_CUSTOMER_CUST_BODY = "This change has been submitted.";

		/// <summary>
		/// The rep subject has no spaces around {0} because the pre-clause supplies them: with no
		/// customer it is a single space, giving "Change Has Been Closed". The customer subject
		/// just below takes the change number instead.
		/// </summary>
		private const string CLOSED_REP_SUBJECT = "[iSupport] Change{0}Has Been Closed";
		private const string CLOSED_REP_BODY = "This {0} priority Change record has been closed.";

		private const string CLOSED_CUST_SUBJECT = "[iSupport] Change {0} Has Been Closed";
		private const string CLOSED_CUST_BODY = "This Change record has been closed.";

		/// <summary>
		/// The customer acknowledgement takes the change number in both parts. The rep update
		/// subject takes the change number, and its body takes the HTML-escaped sender address and
		/// the HTML-escaped message text.
		/// </summary>
		private const string EMAIL_UPDATED_CUST_SUBJECT = "[iSupport] Acknowledgment of Email Regarding Change No {0}";
		private const string EMAIL_UPDATED_CUST_BODY = "This email is in response to your email regarding change number {0}.<P>The change has been updated with the information in your email.";

		private const string EMAIL_UPDATED_REP_SUBJECT = "Update Regarding Change Number {0}";
		private const string EMAIL_UPDATED_REP_BODY = "Update submitted by {0} via Email:<p> {1} ";

		/// <summary>
		/// The date warning subjects take no arguments and are passed through string.Format on
		/// their own, which returns them unchanged. Each body takes the priority text and the short
		/// date string of the scheduled implementation, review or due date.
		/// </summary>
		private const string SCHEDULED_IMP_DATE_WARNING_REP_SUBJECT = "[iSupport] Warning: Scheduled Implementation Date for Change is Approaching";
		private const string SCHEDULED_IMP_DATE_WARNING_REP_BODY = "The scheduled implementation date for this {0} priority change is on {1}.";

		private const string SCHEDULED_IMP_DATE_WARNING_CUST_SUBJECT = "[iSupport] Warning: Scheduled Implementation Date for Change is Approaching";
		private const string SCHEDULED_IMP_DATE_WARNING_CUST_BODY = "The scheduled implementation date for this {0} priority change is on {1}.";

		private const string REVIEW_DATE_WARNING_REP_SUBJECT = "[iSupport] Warning: Review Date for Change is Approaching";
		private const string REVIEW_DATE_WARNING_REP_BODY = "The review date for this {0} priority change is on {1}.";

		private const string REVIEW_DATE_WARNING_CUST_SUBJECT = "[iSupport] Warning: Review Date for Change is Approaching";
		private const string REVIEW_DATE_WARNING_CUST_BODY = "The review date for this {0} priority change is on {1}.";

		private const string DUE_DATE_WARNING_REP_SUBJECT = "[iSupport] Warning: Due Date for Change is Approaching";
		private const string DUE_DATE_WARNING_REP_BODY = "The due date for this {0} priority change is on {1}.";

		private const string DUE_DATE_WARNING_CUST_SUBJECT = "[iSupport] Warning: Due Date for Change is Approaching";
		private const string DUE_DATE_WARNING_CUST_BODY = "The due date for this {0} priority change is on {1}.";

		/// <summary>
		/// The exceeded-date subjects take the priority text; the bodies take the priority text and
		/// the same short date as the matching warning body.
		/// </summary>
		private const string SCHEDULED_IMP_DATE_REP_SUBJECT = "[iSupport] Scheduled Implementation Date Exceeded for {0} Priority Change";
		private const string SCHEDULED_IMP_DATE_REP_BODY = "This {0} priority change was scheduled to be implemented on {1}.";

		private const string SCHEDULED_IMP_DATE_CUST_SUBJECT = "[iSupport] Scheduled Implementation Date Exceeded for {0} Priority Change";
		private const string SCHEDULED_IMP_DATE_CUST_BODY = "This {0} priority change was scheduled to be implemented on {1}.";

		private const string REVIEW_DATE_REP_SUBJECT = "[iSupport] Review Date Exceeded for {0} Priority Change";
		private const string REVIEW_DATE_REP_BODY = "This {0} priority change was scheduled to be reviewed on {1}.";

		private const string REVIEW_DATE_CUST_SUBJECT = "[iSupport] Review Date Exceeded for {0} Priority Change";
		private const string REVIEW_DATE_CUST_BODY = "This {0} priority change was scheduled to be reviewed on {1}.";

		private const string DUE_DATE_REP_SUBJECT = "[iSupport] Due Date Exceeded for {0} Priority Change";
		private const string DUE_DATE_REP_BODY = "This {0} priority change was due on {1}.";

		private const string DUE_DATE_CUST_SUBJECT = "[iSupport] Due Date Exceeded for {0} Priority Change";
		private const string DUE_DATE_CUST_BODY = "This {0} priority change was due on {1}.";

		/// <summary>
		/// Filled with a person's name, the change number and the change's Results text inserted as
		/// is; the rep body uses the initiating rep and the customer body uses the assignee.
		/// </summary>
		private const string RESULTS_RECORDED_REP_SUBJECT = "[iSupport] Results Entered for Change {0}";
		private const string RESULTS_RECORDED_REP_BODY = "{0} entered the following results for Change {1}: {2}";

		private const string RESULTS_RECORDED_CUST_SUBJECT = "[iSupport] Results Entered for Change {0}";
		private const string RESULTS_RECORDED_CUST_BODY = "{0} entered the following results for Change {1}: {2}";

		/// <summary>
		/// Subject slot {0} is the pre-clause and {1} the current priority. Body slots are the
		/// current priority, the priority one step higher, the short date and time of
		/// NextEscalationDate, and the time-zone offset of CurrentRepTimeZone.
		/// </summary>
		private const string WARNING_REP_SUBJECT = "[iSupport] Change{0}- {1} Priority Escalation Warning";
		private const string WARNING_REP_BODY = "This change will escalate from {0} priority to {1} priority on {2} at {3} {4}.";

		private const string WARNING_CUST_SUBJECT = "[iSupport] Change - Escalation Warning";
		private const string WARNING_CUST_BODY = "This change will escalate on {0} at {1} {2}.";

		/// <summary>
		/// The emergency warning bodies take only date, time and time-zone offset, since no next
		/// priority level is named.
		/// </summary>
		private const string EMERG_WARNING_BODY = "This change will escalate on {0} at {1} {2}.";
		private const string EMERG_WARNING_CUST_BODY = "This change will escalate on {0} at {1} {2}.";

		/// <summary>
		/// Subject slots are the pre-clause and the current priority; the body takes the priority
		/// one step lower, the current priority, and the short date and time of NextEscalationDate.
		/// </summary>
		private const string ESCALATION_REP_SUBJECT = "[iSupport] Change{0}Has Escalated to {1} Priority";
		private const string ESCALATION_REP_BODY = "This change escalated from {0} priority to {1} priority on {2} at {3}.";

		private const string ESCALATION_CUST_SUBJECT = "[iSupport] Change Has Escalated";
		private const string ESCALATION_CUST_BODY = "This change escalated on {0} at {1}.";

		/// <summary>
		/// The subject takes only the pre-clause; the body takes the short date and time of
		/// NextEscalationDate.
		/// </summary>
		private const string EMER_ESCALATION_SUBJECT = "[iSupport] Change{0}Has Exceeded the Emergency Priority";
		private const string EMER_ESCALATION_BODY = "This change has exceeded the Emergency priority on {0} at {1}.";

		/// <summary>
		/// The rep subject takes priority text, pre-clause and new assignee name; the rep body
		/// takes priority, old assignee, new assignee and the NextEscalationDate date and time. The
		/// customer pair below takes the new assignee for the subject and old assignee, new
		/// assignee and DateCreated date and time for the body.
		/// </summary>
		private const string ESCALATION_AR_REP_SUBJECT = "[iSupport] {0} Priority Change{1}Auto-Reassigned to {2}";
		private const string ESCALATION_AR_REP_BODY = "This {0} priority change was assigned to {1} and has been auto-reassigned to {2} on {3} at {4}.";

		private const string ESCALATION_AR_CUST_SUBJECT = "[iSupport Change Has Been Reassigned to {0}";
		private const string ESCALATION_AR_CUST_BODY = "This change was assigned to {0} and has been reassigned to {1} on {2} at {3}.";

		/// <summary>
		/// The rep warning subject takes priority text and pre-clause; the rep body takes priority,
		/// current assignee, the NextEscalationDate date and time, and the time-zone offset. The
		/// customer body takes the same values without the priority.
		/// </summary>
		private const string WARNING_AR_REP_SUBJECT = "[iSupport] {0} Priority Change{1}- Auto-Reassignment Warning";
		private const string WARNING_AR_REP_BODY = "This {0} priority change is assigned to {1} and will be auto-reassigned on {2} at {3} {4}.";

		private const string WARNING_AR_CUST_SUBJECT = "[iSupport] Change - Auto-Reassignment Warning";
		private const string WARNING_AR_CUST_BODY = "This change is assigned to {0} and will be reassigned on {1} at {2} {3}.";

		/// <summary>
		/// The approval templates take the change number. Some subjects start with one or two
		/// spaces, and the requested subject holds a non-breaking space (U+00A0) after the number.
		/// </summary>
		private const string APPROVAL_INITIATED_SUBJECT = "  [iSupport] Approval Initiated for Change {0}";
		private const string APPROVAL_INITIATED_BODY = "Change {0} is currently in the approval process.";

		private const string APPROVAL_REQUESTED_SUBJECT = " [iSupport] Change {0}\u00A0Requires Your Approval";
		private const string APPROVAL_REQUESTED_BODY = "Change {0} requires your approval.";

		private const string APPROVAL_REQUEST_APPROVED_SUBJECT = " [iSupport] Change {0} Approval Request Approved";
		/// <summary>
		/// The override body is used when ApprovalApproverOverrider is not new: {0} is the
		/// overrider, {1} the change number and {2} the approver acted for; the plain body takes
		/// only the approver and the number.
		/// </summary>
		private const string APPROVAL_REQUEST_APPROVED_BODY = "{0} approved Change {1}.";
		private const string APPROVAL_REQUEST_APPROVED_OVERRIDE_BODY = "{0} approved Change {1} for {2}.";

		private const string APPROVAL_REQUEST_DECLINED_SUBJECT = "[iSupport] Change {0} Approval Request Declined";
		private const string APPROVAL_REQUEST_DECLINED_BODY = "{0} declined Change {1}.";
		private const string APPROVAL_REQUEST_DECLINED_OVERRIDE_BODY = "{0} declined Change {1} for {2}.";

		private const string APPROVAL_FINAL_APPROVAL_SUBJECT = " [iSupport] Change {0} Approved";
		private const string APPROVAL_FINAL_APPROVAL_BODY = "Change {0} has been approved.";

		private const string APPROVAL_FINAL_DECLINE_SUBJECT = "[iSupport] Change {0} Declined";
		private const string APPROVAL_FINAL_DECLINE_BODY = "Change {0} has been declined.";

		private const string APPROVAL_COMMENTS_ADDED_SUBJECT = "[iSupport] Change {0} Approver Comments";
		private const string APPROVAL_COMMENTS_ADDED_BODY = "{0} provided comment for Change {1}. ";

		/// <summary>
		/// Filled with the approval cycle name and change number and left without a final period;
		/// the caller appends either " by &lt;name&gt;." or "." after it.
		/// </summary>
		private const string APPROVAL_CANCELED_SUBJECT = "[iSupport] Change {0} Approval Process Cancelled";
		private const string APPROVAL_CANCELED_BODY = "The {0} approval cycle for Change {1} has been cancelled";

		private const string APPROVAL_REMINDER_SUBJECT = "[iSupport] Change {0} Approval Reminder";
		private const string APPROVAL_REMINDER_BODY = "Attention: Change {0} requires your approval.";

		/// <summary>
		/// HTML fragments joined by RetrieveChangeDetailText; each one after the heading starts
		/// with its own &lt;br&gt; or &lt;p&gt;, so any subset can be joined in a fixed order
		/// without extra separators.
		/// </summary>
		private const string CHANGE_DETAILS_TEXT = "<b>Change Details</b>";
		private const string CHANGE_DETAILS_NUMBER_TEXT = "<br>Change Number: {0}";
		private const string CHANGE_DETAILS_ASSIGNEE_TEXT = "<br>Assignee: {0}";
		private const string CHANGE_DETAILS_DATETIMEOPENED_TEXT = "<br>Date/Time Opened: {0}";
		private const string CHANGE_DETAILS_IMPACT_TEXT = "<br>Impact: {0}";
		private const string CHANGE_DETAILS_URGENCY_TEXT = "<br>Urgency: {0}";
		private const string CHANGE_DETAILS_PRIORITY_TEXT = "<br>Priority: {0}";
		private const string CHANGE_DETAILS_AID_TEXT = "<br>Actual Implementation Date: {0}";
		private const string CHANGE_CUSTOMER_DETAILS_TEXT = "<p><b>Customer Details</b><br>Name: {0}<br>Phone: {1}<br>Email: {2}<br>";
		private const string CHANGE_REASON_TEXT = "<p><b>Reason</b><br>{0}";
		private const string CHANGE_DESCRIPTION_TEXT = "<p><b>Description</b><br>{0}";
		private const string CHANGE_RESULTS_TEXT = "<p><b>Results</b><br>{0}";
		/// <summary>
		/// Slot {0} is used twice, so the same URL is both the link target and its visible text;
		/// both the rep link and the end-user link use this template.
		/// </summary>
		private const string VIEW_CHANGE_LINK = "<p>Click the following link to view this change:<br><a href=\"{0}\">{0}</a>.";

		/// <summary>
		/// The scheduled-change subjects take the notification's ChangeNumber. The warning and
		/// generated bodies take Change.ConversionDate as an object, so it prints through the
		/// default DateTime formatting rather than as a short date.
		/// </summary>
		private const string CONVERTED_REP_SUBJECT = "[iSupport] Scheduled Change #{0} Now Open";
		private const string CONVERTED_REP_BODY = "This {0} priority scheduled change was created{1}. It is now open.";

		private const string CONVERTED_CUST_SUBJECT = "[iSupport] Scheduled Change Now Open";
		private const string CONVERTED_CUST_BODY = "This scheduled change is now open.";

		private const string CONVERTED_WARNING_REP_SUBJECT = "[iSupport] Scheduled Change #{0} Open Warning";
		private const string CONVERTED_WARNING_REP_BODY = "The following scheduled change will open on {0}.";

		private const string CONVERTED_WARNING_CUST_SUBJECT = "[iSupport] Scheduled Change #{0} Will Open Soon";
		private const string CONVERTED_WARNING_CUST_BODY = "The following scheduled change will open on {0}.";

		private const string SCHEDULE_GENERATED_REP_SUBJECT = "[iSupport] Scheduled Change #{0} Generated";
		private const string SCHEDULE_GENERATED_REP_BODY = "This scheduled change has been generated.  The status will change to an open status at {0}.";

		private const string SCHEDULE_GENERATED_CUST_SUBJECT = "[iSupport] Change #{0} Scheduled";
		private const string SCHEDULED_CHANGE_CUST_BODY = "The change has been scheduled.  The status will change to an open status at {0}.";

		#endregion //SupportRepNotifications

		#endregion //Constants

		#region Private Properties

		/// <summary>
		/// Backing field for the helper; it is created on first use and then reused, so its
		/// InnerErrorMessage buffer collects text from every email sent through this instance until
		/// a send method replaces it.
		/// </summary>
		private NotificationServiceHelper _notificationHelper;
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

		#endregion //Private Properties

		#region Services.ChangeNotifications.Get
		/// <summary>
		/// Loads one notification through the provider, disposes the provider, then fills each
		/// related entity that the load span marked for full loading. Each fill needs three things:
		/// that part of the span was loaded, the related entity is not new, and LoadProperties asks
		/// for its properties.
		/// </summary>
		public static ChangeNotification Get ( int identifier, ChangeNotificationLoadSpan loadSpan )
		{
			// Both arguments are checked before any provider is opened, so a bad identifier or
			// missing span throws without touching storage.
			ValidateIdentifier( identifier );
			ValidateLoadSpan( loadSpan, "loadSpan" );

			ChangeNotification changeNotification = null;
			using ( ChangeNotificationProvider provider = new ChangeNotificationProvider() )
			{
				changeNotification = provider.Get( identifier, loadSpan );
			}

			// The change is filled through ChangeService only when it was loaded, is an existing
			// record and its span asks for properties; a new placeholder change is left as it is.
			if ( changeNotification.LoadSpan.Change.State == LoadSpanState.Loaded &&
				!changeNotification.Change.IsNew &&
				changeNotification.LoadSpan.Change.LoadProperties )
			{
				ChangeService.Fill( changeNotification.Change );
			}

			// The assignee, old assignee, author and initiating rep each go through the same
			// three-part test before SupportRepresentativeService fills them.
			if ( changeNotification.LoadSpan.Assignee.State == LoadSpanState.Loaded &&
				!changeNotification.Assignee.IsNew &&
				changeNotification.LoadSpan.Assignee.LoadProperties )
			{
				SupportRepresentativeService.Fill( changeNotification.Assignee );
			}

			if ( changeNotification.LoadSpan.OldAssignee.State == LoadSpanState.Loaded &&
				!changeNotification.OldAssignee.IsNew &&
				changeNotification.LoadSpan.OldAssignee.LoadProperties )
			{
				SupportRepresentativeService.Fill( changeNotification.OldAssignee );
			}

			if ( changeNotification.LoadSpan.Author.State == LoadSpanState.Loaded &&
				!changeNotification.Author.IsNew &&
				changeNotification.LoadSpan.Author.LoadProperties )
			{
				SupportRepresentativeService.Fill( changeNotification.Author );
			}

			if ( changeNotification.LoadSpan.InitiatingSupportRep.State == LoadSpanState.Loaded &&
				!changeNotification.InitiatingSupportRep.IsNew &&
				changeNotification.LoadSpan.InitiatingSupportRep.LoadProperties )
			{
				SupportRepresentativeService.Fill( changeNotification.InitiatingSupportRep );
			}

			return changeNotification;
		}

		/// <summary>
		/// Fills an entity that already exists by asking the provider to load its properties; when
		/// the notification's span does not request properties, nothing is loaded.
		/// </summary>
		internal static void Fill ( ChangeNotification changeNotification )
		{
			ValidateEntity( changeNotification, "changeNotification" );

			if ( changeNotification.LoadSpan.LoadProperties )
			{
				using ( ChangeNotificationProvider provider = new ChangeNotificationProvider() )
				{
					provider.Fill( changeNotification );
				}
			}
		}
		#endregion //Services.ChangeNotifications.Get

		#region Services.ChangeNotifications.Save

		/// <summary>
		/// If the object is not dirty, the method will simply exit.
		/// </summary>
		/// <exception cref="ArgumentNullException">changeNotification is null</exception>
		/// <exception cref="ArgumentException">changeNotification is not valid</exception>
		/// <exception cref="System.ArgumentException">changeNotification is new, but DateCreated is not set</exception>
		/// <exception cref="System.ArgumentException">changeNotification is new, but ChangeEvent is not set</exception>
		/// <exception cref="System.ArgumentException">changeNotification is new, but Change is not set</exception>
		/// <param name="changeNotification">The ChangeNotification to save.</param>
		public static void Save ( ChangeNotification changeNotification )
		{
			// Validation runs before the dirty check, so a null argument throws instead of
			// returning quietly; this is the only call here that passes false as the third
			// argument.
			ValidateEntity( changeNotification, "changeNotification", false );

			// A span with no dirty parts means nothing changed, so nothing is written and the span
			// statuses are left as they are.
			if ( !changeNotification.LoadSpan.IsDirty )
			{
				return;
			}

			// A new record must have DateCreated, ChangeEvent and Change assigned, which the span
			// shows as the Dirty state; they are checked in this order and the first one missing
			// throws. Existing records skip all three checks.
			if ( changeNotification.IsNew && changeNotification.LoadSpan.DateCreated.State != LoadSpanState.Dirty )
			{
				throw new ArgumentException( "The field is required and must be assigned a value.", "changeNotification.DateCreated" );
			}
			if ( changeNotification.IsNew && changeNotification.LoadSpan.ChangeEvent.State != LoadSpanState.Dirty )
			{
				throw new ArgumentException( "The field is required and must be assigned a value.", "ChangeEvent" );
			}
			if ( changeNotification.IsNew && changeNotification.LoadSpan.Change.State != LoadSpanState.Dirty )
			{
				throw new ArgumentException( "The field is required and must be assigned a value.", "Change" );
			}

			// IsNew picks insert for a record that has not been stored and update for one that
			// has.
			using ( ChangeNotificationProvider provider = new ChangeNotificationProvider() )
			{
				if ( changeNotification.IsNew )
				{
					provider.Insert( changeNotification );
				}
				else
				{
					provider.Update( changeNotification );
				}
			}

			// Runs only after the provider call returns, so an insert or update that throws leaves
			// the dirty markers in place for a later retry.
			UpdateDirtyLoadSpanStatuses( changeNotification.LoadSpan );
		}
		#endregion

		#region Shared Methods
		/// <summary>
		/// Sends one notification to the recipients enabled for its event, writes the result to the
		/// audit history, and throws when any recipient failed. When the SMTP check fails nothing
		/// is sent or recorded. Unlike SendNotification it requests no extra fields and always
		/// writes to the audit history, even for approval events.
		/// </summary>
		public void Send (Fenvolia.cSupport.Entities.ChangeNotification notification)
		{
			if (EmailService.IsSmtpServerAlive())
			{
				// A fresh buffer per send means failures from an earlier send on this instance are
				// not reported again at the end of this one.
				NotificationHelper.InnerErrorMessage = new StringBuilder();

				// The flags come from the change's SLA or the approval cycle; None means the event
				// has no recipients, and the method then only checks the error buffer.
				IncidentNotificationRecipient whoToNotify = GetWhoToNotify(notification);

				if ( whoToNotify != IncidentNotificationRecipient.None )
				{
                    // Customer-side sending runs first and rep-side sending second; both always
                    // run, and each returns only the flags of recipient kinds that had at least
                    // one successful send.
                    IncidentNotificationRecipient customersNotified = SendCustomerEmails(notification, whoToNotify);
                    IncidentNotificationRecipient supportRepsNotified = SendSupportRepEmails(notification, whoToNotify);

					// A history note is written only when someone was reached; failed recipients
					// are still reported by the exception below.
					if (customersNotified != IncidentNotificationRecipient.None || supportRepsNotified != IncidentNotificationRecipient.None)
					{
                        AddNotificationNoteToAuditHistory(notification, customersNotified, supportRepsNotified);
					}
				}

                // The history note is already saved when this runs, so a partial failure keeps the
                // record of who was reached. The header names the event and Change.Number and is
                // followed by two line breaks before the collected failure lines.
                if (NotificationHelper.InnerErrorMessage.Length > 0)
                {
                    NotificationHelper.InnerErrorMessage.Insert(0, String.Format( "Email was not sent to the following recipients for the {0} notification regarding change number {1}.{2}{2}",
                        notification.ChangeEvent.ToString(), notification.Change.Number, Environment.NewLine));

                    throw new FenvoliaException(NotificationHelper.InnerErrorMessage.ToString(), ExceptionCodes.MAIL_DELIVERY_FAILURE);
                }
			}
		}

        /// <summary>
        /// Adds a notification note to the appropriate audit or approval history table, determined by notification type.
        /// </summary>
        private void AddNotificationsToHistory(ChangeNotification notification,
            IncidentNotificationRecipient customersNotified, IncidentNotificationRecipient supportRepsNotified)
        {
            // The eight approval events are noted in the approval history; every other event,
            // including ApprovalReminder, goes to the audit history.
            switch ((long)notification.ChangeEvent)
            {
                case ChangeNotificationEvent.ApprovalInitiated:
                case ChangeNotificationEvent.ApprovalRequested:
                case ChangeNotificationEvent.ApprovalRequestApproved:
                case ChangeNotificationEvent.ApprovalRequestDeclined:
                case ChangeNotificationEvent.ApprovalFinalDecline:
                case ChangeNotificationEvent.ApprovalFinalApproval:
                case ChangeNotificationEvent.ApprovalCommentsAdded:
                case ChangeNotificationEvent.ApprovalCanceled:
                    this.AddNotificationNoteToApprovalHistory(notification, customersNotified, supportRepsNotified);
                    break;
                default:
                    this.AddNotificationNoteToAuditHistory(notification, customersNotified, supportRepsNotified);
                    break;
            }
        }

        /// <summary>
        /// Adds a notification note to an approval history entry.
        /// </summary>
        private void AddNotificationNoteToApprovalHistory(ChangeNotification notification, IncidentNotificationRecipient customersNotified, IncidentNotificationRecipient supportRepsNotified)
        {
            // An event outside these eight gets no label, so the entry holds only the sent-to
            // text.
            StringBuilder entry = new StringBuilder();
            switch ((long)notification.ChangeEvent)
            {
                case ChangeNotificationEvent.ApprovalInitiated: entry.Append("Approval Initiated"); break;
                case ChangeNotificationEvent.ApprovalRequested: entry.Append("Approval Request"); break;
                case ChangeNotificationEvent.ApprovalRequestApproved: entry.Append("Request Approved"); break;
                case ChangeNotificationEvent.ApprovalRequestDeclined: entry.Append("Request Declined"); break;
                case ChangeNotificationEvent.ApprovalFinalApproval: entry.Append("Final Approval"); break;
                case ChangeNotificationEvent.ApprovalFinalDecline: entry.Append("Final Decline"); break;
                case ChangeNotificationEvent.ApprovalCommentsAdded: entry.Append("Comments Added"); break;
                case ChangeNotificationEvent.ApprovalCanceled: entry.Append("Approval Cancelled"); break;
            }
            // The helper turns the two flag sets into the text describing who was notified,
            // appended straight after the label.
            entry.Append(NotificationHelper.GetNotificationSentToList(customersNotified, supportRepsNotified));

            // The approval entry is stamped with the current local time, takes ChangeNumber from
            // the notification, gets a new SupportRepresentative as owner and is saved at once.
            ChangeApprovalHistory approvalHistory = new ChangeApprovalHistory();
            approvalHistory.CreatedDate = DateTime.Now;
            approvalHistory.ChangeNumber = notification.ChangeNumber;
            approvalHistory.Owner = new SupportRepresentative();
            approvalHistory.Entry = entry.ToString();

            ChangeApprovalHistoryService.Save(approvalHistory);
        }

        /// <summary>
        /// Adds a notification note to the audit history.
        /// </summary>
        private void AddNotificationNoteToAuditHistory(ChangeNotification notification, IncidentNotificationRecipient customersNotified, IncidentNotificationRecipient supportRepsNotified)
        {
            // Audit entries start with "- " and then the event label; for example
            // ClosureBySupportRep gives "- Closure" followed by the sent-to text. Events with no
            // case here, such as EmergPriorityEscalated and ApprovalReminder, reach the default
            // and give "- " plus the sent-to text.
            StringBuilder entry = new StringBuilder("- ");
            switch ((long)notification.ChangeEvent)
            {
                case ChangeNotificationEvent.WorkHistoryAdded: entry.Append( "Work History Added" ); break;
                case ChangeNotificationEvent.CustomerWorkHistoryAdded: entry.Append( "Customer Work History Added" ); break;
                case ChangeNotificationEvent.CreationBySupportRep: entry.Append( "Initial Change Save" ); break;
                case ChangeNotificationEvent.CreationByCustomer: entry.Append( "Initial Change Save by Customer" ); break;
                case ChangeNotificationEvent.ClosureBySupportRep: entry.Append( "Closure" ); break;
                case ChangeNotificationEvent.ReassignmentBySupportRep: entry.Append( "Route" ); break;
                case ChangeNotificationEvent.ChangeAutoReassignWarning: entry.Append( "First Change Reassignment Warning" ); break;
                case ChangeNotificationEvent.ChangeAutoReassigned: entry.Append( "First Change Reassignment SLA" ); break;
                case ChangeNotificationEvent.Change2ndAutoReassignWarning: entry.Append( "Second Change Reassignment Warning" ); break;
                case ChangeNotificationEvent.Change2ndAutoReassigned: entry.Append( "Second Change Reassignment SLA" ); break;
                case ChangeNotificationEvent.Change3ndAutoReassignWarning: entry.Append( "Third Change Reassignment Warning" ); break;
                case ChangeNotificationEvent.Change3ndAutoReassigned: entry.Append( "Third Change Reassignment SLA" ); break;
                case ChangeNotificationEvent.Change4ndAutoReassignWarning: entry.Append( "Fourth Change Reassignment Warning" ); break;
                case ChangeNotificationEvent.Change4ndAutoReassigned: entry.Append( "Fourth Change Reassignment SLA" ); break;
                case ChangeNotificationEvent.LowPriorityReminder: entry.Append( "Low Priority Escalation Warning" ); break;
                case ChangeNotificationEvent.LowPriorityEscalated: entry.Append( "Low Priority SLA Exceeded" ); break;
                case ChangeNotificationEvent.MediumPriorityReminder: entry.Append( "Medium Priority Escalation Warning" ); break;
                case ChangeNotificationEvent.MediumPriorityEscalated: entry.Append( "Medium Priority SLA Exceeded" ); break;
                case ChangeNotificationEvent.HighPriorityReminder: entry.Append( "High Priority Escalation Warning" ); break;
                case ChangeNotificationEvent.HighPriorityEscalated: entry.Append( "High Priority SLA Exceeded" ); break;
                case ChangeNotificationEvent.EmergPriorityReminder: entry.Append( "Emergency Priority Escalation Warning" ); break;
                case ChangeNotificationEvent.ScheduledImpDateReminder: entry.Append( "Scheduled Implementation Date Warning" ); break;
                case ChangeNotificationEvent.ScheduledImpDateEscalated: entry.Append( "Scheduled Implementation Date SLA Exceeded" ); break;
                case ChangeNotificationEvent.ReviewDateReminder: entry.Append( "Review Date Warning" ); break;
                case ChangeNotificationEvent.ReviewDateEscalated: entry.Append( "Review Date SLA Exceeded" ); break;
                case ChangeNotificationEvent.DueEscalated: entry.Append( "Due Date SLA Exceeded" ); break;
                case ChangeNotificationEvent.DueToReminder: entry.Append( "Due Date Warning" ); break;
                case ChangeNotificationEvent.ResultsRecorded: entry.Append( "Results Recorded" ); break;
                case ChangeNotificationEvent.UpdatedViaEmail:
                    entry.Append("Email-Submitted Change Update to Assignee");
                    break;
                case ChangeNotificationEvent.UpdatedViaEmailConfirmation:
                    entry.Append("Email-Submitted Change Update Confirmation to Sender");
                    break;
                case ChangeNotificationEvent.ConvertedToOpen:
                    entry.Append("Scheduled Change Change to Open Status");
                    break;
                case ChangeNotificationEvent.ConvertedOpenWarning:
                    entry.Append("Scheduled Change Change to Open Warning");
                    break;
                case ChangeNotificationEvent.ChangeGeneratedPendingAssignment:
                    entry.Append("Scheduled Change Generated (Not Yet Open)");
                    break;
                default:
                    entry.Append(string.Empty);
                    break;
            }
            entry.Append(NotificationHelper.GetNotificationSentToList(customersNotified, supportRepsNotified));

            ChangeAuditHistory auditHistory = new ChangeAuditHistory();
            auditHistory.CreatedDate = DateTime.Now;
            auditHistory.Entry = entry.ToString();
            auditHistory.Owner = new SupportRepresentative(0); // note owner is system, which corresponds to owner id 0
            // The audit entry uses Change.Number, while the approval entry above uses the
            // notification's ChangeNumber; GetNotification copies one into the other, so they
            // match for notifications built there.
            auditHistory.ChangeNumber = notification.Change.Number;

            ChangeAuditHistoryService.Save(auditHistory);
        }

		/// <summary>
		/// Sends the rep-side emails for each recipient flag set in whoToNotify and returns the
		/// flags of the kinds that were reached. Each single-recipient block rebuilds the Email
		/// through GetSupportRepEmail because the template can differ per recipient kind; approver
		/// groups build one Email and only change To between sends. Addresses are lowercased and
		/// trimmed before they are compared or used.
		/// </summary>
		private IncidentNotificationRecipient SendSupportRepEmails(ChangeNotification notification, IncidentNotificationRecipient whoToNotify)
		{
			IncidentNotificationRecipient supportRepsNotified = IncidentNotificationRecipient.None;
			Email email = null;
			string emailAddress = string.Empty;
			string currentRepEmail = string.Empty;
			string currentRepPager = string.Empty;
			// The rep who raised the event is captured so the blocks below can skip sending that
			// person their own notification; when there is no initiating rep both strings stay
			// empty and nobody is skipped.
			if (!notification.InitiatingSupportRep.IsNew)
			{
				currentRepEmail = notification.InitiatingSupportRep.EmailAddress.ToLower().Trim();
				currentRepPager = notification.InitiatingSupportRep.PagerAddress.ToLower().Trim();
			}

			// The author is mailed only when one exists and the address differs from the
			// initiating rep's; a skipped author does not set the Author flag.
			if ((whoToNotify & IncidentNotificationRecipient.IncidentAuthor) > 0)
			{
				if (!notification.Author.IsNew)
				{
					emailAddress = notification.Author.EmailAddress.ToLower().Trim();
					if (currentRepEmail == string.Empty || emailAddress != currentRepEmail)
					{
						email = GetSupportRepEmail(notification, IncidentNotificationRecipient.IncidentAuthor);
						email.To = emailAddress;
						if (NotificationHelper.SendEmail(email, notification.Author.DisplayName, IncidentNotificationRecipient.IncidentAuthor))
						{
							supportRepsNotified |= IncidentNotificationRecipient.IncidentAuthor;
						}
					}
				}
			}

			// The plain assignee flag and the others-to-notify assignee flag exclude each other;
			// when both bits are set only the plain email is sent and no cc list is built.
			if ((whoToNotify & IncidentNotificationRecipient.IncidentAssignee) > 0)
			{
				if (!notification.Assignee.IsNew)
				{
					emailAddress = notification.Assignee.EmailAddress.ToLower().Trim();
					if (currentRepEmail == string.Empty || emailAddress != currentRepEmail)
					{
						email = GetSupportRepEmail(notification, IncidentNotificationRecipient.IncidentAssignee);
						email.To = emailAddress;
						if (NotificationHelper.SendEmail(email, notification.Assignee.DisplayName, IncidentNotificationRecipient.IncidentAssignee))
						{
							supportRepsNotified |= IncidentNotificationRecipient.IncidentAssignee;
						}
					}
				}
			}
			else if ( SysConfig.Global.OthersToNotifyEnabled && 
				( whoToNotify & IncidentNotificationRecipient.IncidentAssigneeOthersToNotify ) > 0 )
			{
				// Reached only when the plain assignee bit is clear, the others-to-notify bit is
				// set and OthersToNotifyEnabled is on globally; the assignee is the To address and
				// the others go on Cc.
				if ( !notification.Assignee.IsNew )
				{
					emailAddress = notification.Assignee.EmailAddress.ToLower().Trim();
					if ( currentRepEmail == string.Empty || emailAddress != currentRepEmail )
					{
						email = GetSupportRepEmail( notification, IncidentNotificationRecipient.IncidentAssigneeOthersToNotify );
						email.To = emailAddress;

						// The spans are created with false and then ask only for the fields used
						// below: email address for customers, email address and display name for
						// reps.
						CustomerLoadSpan customerToNotifyLS = new CustomerLoadSpan( false );
						customerToNotifyLS.EmailAddress.Load = true;

						SupportRepresentativeLoadSpan srToNotifyLS = new SupportRepresentativeLoadSpan( false );
						srToNotifyLS.EmailAddress.Load = true;
						srToNotifyLS.DisplayName.Load = true;

						// Both lists come from the change's others-to-notify settings and are
						// fetched only in this branch.
						CustomerCollection othersToNotifyCustomers = CustomerCollectionService.GetAllOthersToNotify(
							notification.Change,
							customerToNotifyLS );

						SupportRepresentativeCollection othersToNotifyReps = SupportRepresentativeCollectionService.GetAllOthersToNotify(
							notification.Change,
							srToNotifyLS );

						// Each other person is added to Cc unless their normalised address equals
						// the To address, so the assignee is not copied twice.
						if (othersToNotifyCustomers.Count > 0 || othersToNotifyReps.Count > 0)
						{
							StringBuilder cc = new StringBuilder();
							foreach (Customer otherCustomer in othersToNotifyCustomers)
							{
								if (otherCustomer.EmailAddress.ToLower().Trim() != email.To)
								{
									cc.Append(otherCustomer.EmailAddress.ToLower().Trim());
									cc.Append(", ");
								}
							}

							foreach (SupportRepresentative otherRep in othersToNotifyReps)
							{
								if (otherRep.EmailAddress.ToLower().Trim() != email.To)
								{
									cc.Append(otherRep.EmailAddress.ToLower().Trim());
									cc.Append(", ");
								}
							}

							// Cc stays unset when every other person matched the To address.
							// Otherwise the trailing ", " is cut: "a@x, b@x, " has length 10,
							// Remove(8, 2) leaves "a@x, b@x".
							if (cc.Length > 0)
							{
								email.Cc = cc.Remove(cc.Length - 2, 2).ToString();
							}
						}

						// The flag depends only on the send to the assignee address; the Cc
						// recipients have no separate result.
						if (NotificationHelper.SendEmail(email, notification.Assignee.DisplayName, IncidentNotificationRecipient.IncidentAssigneeOthersToNotify))
						{
							supportRepsNotified |= IncidentNotificationRecipient.IncidentAssigneeOthersToNotify;
						}
					}
				}
			}
			// The pager block needs a non-blank pager address and compares against the initiating
			// rep's pager address, not their email.
			if ((whoToNotify & IncidentNotificationRecipient.IncidentAssigneePager) > 0)
			{
				if (!notification.Assignee.IsNew && notification.Assignee.PagerAddress.Trim() != string.Empty)
				{
					emailAddress = notification.Assignee.PagerAddress.ToLower().Trim();
					if (currentRepPager == string.Empty || emailAddress != currentRepPager)
					{
						email = GetSupportRepEmail(notification, IncidentNotificationRecipient.IncidentAssigneePager);
						email.To = emailAddress;
						if (NotificationHelper.SendEmail(email, notification.Assignee.DisplayName, IncidentNotificationRecipient.IncidentAssigneePager))
						{
							supportRepsNotified |= IncidentNotificationRecipient.IncidentAssigneePager;
						}
					}
				}
			}
			// Manager 1 and manager 2 are the assignee's FirstRepToNotify and SecondRepToNotify;
			// each is skipped when not set up or when their email matches the initiating rep's.
			if ((whoToNotify & IncidentNotificationRecipient.IncidentAssigneeManager1) > 0)
			{
				if (!notification.Assignee.FirstRepToNotify.IsNew)
				{
					emailAddress = notification.Assignee.FirstRepToNotify.EmailAddress.ToLower().Trim();
					if (currentRepEmail == string.Empty || emailAddress != currentRepEmail)
					{
						email = GetSupportRepEmail(notification, IncidentNotificationRecipient.IncidentAssigneeManager1);
						email.To = emailAddress;
						if (NotificationHelper.SendEmail(email, notification.Assignee.FirstRepToNotify.DisplayName, IncidentNotificationRecipient.IncidentAssigneeManager1))
						{
							supportRepsNotified |= IncidentNotificationRecipient.IncidentAssigneeManager1;
						}
					}
				}
			}
			if ((whoToNotify & IncidentNotificationRecipient.IncidentAssigneeManager2) > 0)
			{
				if (!notification.Assignee.SecondRepToNotify.IsNew)
				{
					emailAddress = notification.Assignee.SecondRepToNotify.EmailAddress.ToLower().Trim();
					if (currentRepEmail == string.Empty || emailAddress != currentRepEmail)
					{
						email = GetSupportRepEmail(notification, IncidentNotificationRecipient.IncidentAssigneeManager2);
						email.To = emailAddress;
						if (NotificationHelper.SendEmail(email, notification.Assignee.SecondRepToNotify.DisplayName, IncidentNotificationRecipient.IncidentAssigneeManager2))
						{
							supportRepsNotified |= IncidentNotificationRecipient.IncidentAssigneeManager2;
						}
					}
				}
			}
			// All four old-assignee flags are ignored when the change has no previous assignee,
			// whatever whoToNotify holds.
			if (!notification.OldAssignee.IsNew)
			{
				if ((whoToNotify & IncidentNotificationRecipient.IncidentOldAssignee) > 0)
				{
					emailAddress = notification.OldAssignee.EmailAddress.ToLower().Trim();
					if (currentRepEmail == string.Empty || emailAddress != currentRepEmail)
					{
						email = GetSupportRepEmail(notification, IncidentNotificationRecipient.IncidentOldAssignee);
						email.To = emailAddress;
						if (NotificationHelper.SendEmail(email, notification.OldAssignee.DisplayName, IncidentNotificationRecipient.IncidentOldAssignee))
						{
							supportRepsNotified |= IncidentNotificationRecipient.IncidentOldAssignee;
						}
					}
				}
				if ((whoToNotify & IncidentNotificationRecipient.IncidentOldAssigneePager) > 0)
				{
					// As with the current assignee, a blank old-assignee pager address means no
					// page, and the comparison uses the initiating rep's pager address.
					if (notification.OldAssignee.PagerAddress.Trim() != string.Empty)
					{
						emailAddress = notification.OldAssignee.PagerAddress.ToLower().Trim();
						if (currentRepPager == string.Empty || emailAddress != currentRepPager)
						{
							email = GetSupportRepEmail(notification, IncidentNotificationRecipient.IncidentOldAssigneePager);
							email.To = emailAddress;
							if (NotificationHelper.SendEmail(email, notification.OldAssignee.DisplayName, IncidentNotificationRecipient.IncidentOldAssigneePager))
							{
								supportRepsNotified |= IncidentNotificationRecipient.IncidentOldAssigneePager;
							}
						}
					}
				}
				if ((whoToNotify & IncidentNotificationRecipient.IncidentOldAssigneeManager1) > 0)
				{
					if (!notification.OldAssignee.FirstRepToNotify.IsNew)
					{
						emailAddress = notification.OldAssignee.FirstRepToNotify.EmailAddress.ToLower().Trim();
						if (currentRepEmail == string.Empty || emailAddress != currentRepEmail)
						{
							email = GetSupportRepEmail(notification, IncidentNotificationRecipient.IncidentOldAssigneeManager1);
							email.To = emailAddress;
							if (NotificationHelper.SendEmail(email, notification.OldAssignee.FirstRepToNotify.DisplayName, IncidentNotificationRecipient.IncidentOldAssigneeManager1))
							{
								supportRepsNotified |= IncidentNotificationRecipient.IncidentOldAssigneeManager1;
							}
						}
					}
				}
				if ((whoToNotify & IncidentNotificationRecipient.IncidentOldAssigneeManager2) > 0)
				{
					if (!notification.OldAssignee.SecondRepToNotify.IsNew)
					{
						emailAddress = notification.OldAssignee.SecondRepToNotify.EmailAddress.ToLower().Trim();
						if (currentRepEmail == string.Empty || emailAddress != currentRepEmail)
						{
							email = GetSupportRepEmail(notification, IncidentNotificationRecipient.IncidentOldAssigneeManager2);
							email.To = emailAddress;
							if (NotificationHelper.SendEmail(email, notification.OldAssignee.SecondRepToNotify.DisplayName, IncidentNotificationRecipient.IncidentOldAssigneeManager2))
							{
								supportRepsNotified |= IncidentNotificationRecipient.IncidentOldAssigneeManager2;
							}
						}
					}
				}
			}
			// One Email is built for all current approvers and only To changes between sends;
			// customer approvers are skipped here and reached in SendCustomerEmails. The flag is
			// set when at least one rep approver was sent to.
			if ((whoToNotify & IncidentNotificationRecipient.ApprovalRequestsSentToCurrentApprovers) > 0)
			{
				if (notification.Approvers.Count > 0)
				{
					bool containsSupportReps = false;
					email = GetSupportRepEmail(notification, IncidentNotificationRecipient.ApprovalRequestsSentToCurrentApprovers);
					foreach (IApprover approver in notification.Approvers)
					{
						if (approver is SupportRepresentative)
						{
							email.To = approver.EmailAddress.ToLower().Trim();
							if (NotificationHelper.SendEmail(email, approver.DisplayName, IncidentNotificationRecipient.ApprovalRequestsSentToCurrentApprovers))
							{
								containsSupportReps = true;
							}
						}
					}

					if (containsSupportReps && (supportRepsNotified & IncidentNotificationRecipient.ApprovalRequestsSentToCurrentApprovers) <= 0)
					{
						supportRepsNotified |= IncidentNotificationRecipient.ApprovalRequestsSentToCurrentApprovers;
					}
				}
			}
			// In together mode every rep approver is sent the request; in sequential mode only the
			// first approver is, and only when it is a rep. The email and page branches both
			// address the approver's EmailAddress and differ in the template recipient type and
			// the delivery method recorded for reminders.
			if (notification.ApprovalCycleNotificationOrder == ApprovalCycleNotificationOrderType.AllApproversTogether)
			{
				if ((whoToNotify & IncidentNotificationRecipient.ApprovalRequestForEmailApprovalTypeSent) > 0)
				{
					if (notification.Approvers.Count > 0)
					{
						bool containsSupportReps = false;
						email = GetSupportRepEmail(notification, IncidentNotificationRecipient.ApprovalRequestForEmailApprovalTypeSent);
						foreach (IApprover approver in notification.Approvers)
						{
							if (approver is SupportRepresentative)
							{
								email.To = approver.EmailAddress.ToLower().Trim();
								if (NotificationHelper.SendEmail(email, approver.DisplayName, IncidentNotificationRecipient.ApprovalRequestForEmailApprovalTypeSent))
								{
									containsSupportReps = true;
									// Tracking for reminders follows a successful send only, so an
									// approver whose email failed is not recorded as pending.
									TrackApprovalRequestForReminders(approver, notification, ApprovalRequestDeliveryMethod.Email);
								}
							}
						}
						if (containsSupportReps)
						{
							supportRepsNotified |= IncidentNotificationRecipient.ApprovalRequestForEmailApprovalTypeSent;
						}
					}
				}
				if ((whoToNotify & IncidentNotificationRecipient.ApprovalRequestForPageApprovalTypeSent) > 0)
				{
					if (notification.Approvers.Count > 0)
					{
						bool containsSupportReps = false;
						email = GetSupportRepEmail(notification, IncidentNotificationRecipient.ApprovalRequestForPageApprovalTypeSent);
						foreach (IApprover approver in notification.Approvers)
						{
							if (approver is SupportRepresentative)
							{
								email.To = approver.EmailAddress.ToLower().Trim();
								if (NotificationHelper.SendEmail(email, approver.DisplayName, IncidentNotificationRecipient.ApprovalRequestForPageApprovalTypeSent))
								{
									containsSupportReps = true;
									TrackApprovalRequestForReminders(approver, notification, ApprovalRequestDeliveryMethod.Page);
								}
							}
						}
						if (containsSupportReps)
						{
							supportRepsNotified |= IncidentNotificationRecipient.ApprovalRequestForPageApprovalTypeSent;
						}
					}
				}
			}
			else if (notification.ApprovalCycleNotificationOrder == ApprovalCycleNotificationOrderType.SequentialOrderOfApprovers)
			{
				if ((whoToNotify & IncidentNotificationRecipient.ApprovalRequestForEmailApprovalTypeSent) > 0)
				{
					// A customer in first place is handled on the customer side, so a sequential
					// cycle headed by a customer sends no rep request here.
					if (notification.Approvers.Count > 0 && notification.Approvers[0] is SupportRepresentative)
					{
						IApprover approver = notification.Approvers[0];
						email = GetSupportRepEmail(notification, IncidentNotificationRecipient.ApprovalRequestForEmailApprovalTypeSent);
						email.To = approver.EmailAddress.ToLower().Trim();
						if (NotificationHelper.SendEmail(email, approver.DisplayName, IncidentNotificationRecipient.ApprovalRequestForEmailApprovalTypeSent))
						{
							supportRepsNotified |= IncidentNotificationRecipient.ApprovalRequestForEmailApprovalTypeSent;
							TrackApprovalRequestForReminders(approver, notification, ApprovalRequestDeliveryMethod.Email);
						}
					}
				}
				if ((whoToNotify & IncidentNotificationRecipient.ApprovalRequestForPageApprovalTypeSent) > 0)
				{
					if (notification.Approvers.Count > 0 && notification.Approvers[0] is SupportRepresentative)
					{
						IApprover approver = notification.Approvers[0];
						email = GetSupportRepEmail(notification, IncidentNotificationRecipient.ApprovalRequestForPageApprovalTypeSent);
						email.To = approver.EmailAddress.ToLower().Trim();
						if (NotificationHelper.SendEmail(email, approver.DisplayName, IncidentNotificationRecipient.ApprovalRequestForPageApprovalTypeSent))
						{
							supportRepsNotified |= IncidentNotificationRecipient.ApprovalRequestForPageApprovalTypeSent;
							TrackApprovalRequestForReminders(approver, notification, ApprovalRequestDeliveryMethod.Page);
						}
					}
				}
			}

			// The result holds one bit per recipient kind that received at least one email, which
			// AddNotificationsToHistory turns into the sent-to text.
			return supportRepsNotified;
		}

		/// <summary>
		/// Builds, without sending, the email for one rep recipient kind. A custom notice stored
		/// for the event and recipient wins; otherwise the subject and body come from the constants
		/// chosen by event, followed by any approval comment and the change details picked by the
		/// details flags. The caller sets To.
		/// </summary>
		private Email GetSupportRepEmail(Fenvolia.cSupport.Entities.ChangeNotification notification, IncidentNotificationRecipient recipientType)
		{
			// With customer C the pre-clause is " for C " and the post-clause " for C"; without
			// one they are a single space and an empty string, so the templates read naturally
			// either way.
			string preClause = ( ! notification.Change.Customer.IsNew ) ? String.Format(" for {0} ", notification.Change.Customer.DisplayName) : " ";
			string postClause = ( ! notification.Change.Customer.IsNew ) ? String.Format(" for {0}", notification.Change.Customer.DisplayName) : String.Empty;
            // Events that never assign details, such as the scheduled-change ones, end up with an
            // empty detail block.
            NotificationDetails details = NotificationDetails.Nothing;
			Email email = new Email();

			// Every notification is sent from the reply-to address of the default outbound email
			// account.
			email.From = SysConfig.Global.DefaultOutboundEmailAccount.OutboundReplyToAddress;

            ChangeCustomNotification customNotice = GetCustomNotification(notification, recipientType);

            // Only a reassignment email to the assignee or assignee pager carries the notification
            // message as extra text, followed by "<p>"; other recipients and events leave it null.
            string additionalDetails = null;
            if (notification.ChangeEvent == ChangeNotificationEvent.ReassignmentBySupportRep)
            {
                if (recipientType == IncidentNotificationRecipient.IncidentAssignee || recipientType == IncidentNotificationRecipient.IncidentAssigneePager)
                {
                    if (notification.Message.Length > 0)
                    {
                        additionalDetails = notification.Message + "<p>";
                    }
                }
            }

            // Custom path: a new Guid ties the copied attachments to this email, and the delivery
            // priority comes from the notice. The text has no html wrapper, detail block or
            // approval comment added.
            if (!customNotice.IsNew)
            {
                // send custom notification
                email.Guid = Guid.NewGuid();
                email.Priority = customNotice.DeliveryPriority;
                email.Subject = customNotice.Subject;
                if (additionalDetails != null)
                {
                    email.Body = additionalDetails + customNotice.Message;
                }
                else
                {
                    email.Body = customNotice.Message;
                }

                // Attachments are copied once for the built email; when a caller reuses the same
                // Email for several recipients, all of them share this Guid and its attachments.
                CorrespondenceAttachmentCollectionService.CopyCustomNoticationAttachments(customNotice, email.Guid, notification.Change);

            }
            else
            {
                // send default notification

                string tempSubject = null;
                // The default body starts with the html and body tags and grows by append; the
                // detail block is added after the switch.
                StringBuilder tempBody = new StringBuilder("<html><body>");

                switch ((long)notification.ChangeEvent)
                {
                    // Creation emails name the customer through the post-clause and carry the
                    // widest detail set apart from closure.
                    case ChangeNotificationEvent.CreationBySupportRep:
                        tempSubject = string.Format(CREATED_REP_SUBJECT, postClause);
                        tempBody.AppendFormat(CREATED_REP_BODY, notification.Change.Priority.ToString(), postClause);
                        details = (NotificationDetails.ChangeNumber | NotificationDetails.Assignee | NotificationDetails.Priority | NotificationDetails.Impact | NotificationDetails.Urgency | NotificationDetails.DateTimeOpened | NotificationDetails.Link | NotificationDetails.CustomerDetails | NotificationDetails.Reason | NotificationDetails.Description);
                        break;
                    case ChangeNotificationEvent.CreationByCustomer:
                        tempSubject = string.Format(CREATED_BY_CUSTOMER_REP_SUBJECT, notification.Change.Customer.DisplayName);
                        tempBody.AppendFormat(CREATED_BY_CUSTOMER_REP_BODY, notification.Change.Priority.ToString(), notification.Change.Customer.DisplayName);
                        details = (NotificationDetails.ChangeNumber | NotificationDetails.Assignee | NotificationDetails.Priority | NotificationDetails.Impact | NotificationDetails.Urgency | NotificationDetails.DateTimeOpened | NotificationDetails.Link | NotificationDetails.CustomerDetails | NotificationDetails.Reason | NotificationDetails.Description);
                        break;
                    // Work-history emails name the initiating rep and include the notification
                    // message in the body.
                    case ChangeNotificationEvent.WorkHistoryAdded:
                        tempSubject = string.Format(ADD_WORK_HISTORY_REP_SUBJECT, notification.Change.Number);
                        tempBody.AppendFormat(ADD_WORK_HISTORY_REP_BODY, notification.InitiatingSupportRep.DisplayName, notification.Change.Number, notification.Message);
                        details = (NotificationDetails.Assignee | NotificationDetails.DateTimeOpened | NotificationDetails.Urgency | NotificationDetails.Priority | NotificationDetails.Link | NotificationDetails.CustomerDetails | NotificationDetails.Reason | NotificationDetails.Description);
                        break;
                    case ChangeNotificationEvent.CustomerWorkHistoryAdded:
                        tempSubject = string.Format(ADD_CUSTOMER_WORK_HISTORY_REP_SUBJECT, notification.Change.Number);
                        tempBody.AppendFormat(ADD_CUSTOMER_WORK_HISTORY_REP_BODY, notification.InitiatingSupportRep.DisplayName, notification.Change.Number, notification.Message);
                        details = (NotificationDetails.Assignee | NotificationDetails.DateTimeOpened | NotificationDetails.Urgency | NotificationDetails.Priority | NotificationDetails.Link | NotificationDetails.CustomerDetails | NotificationDetails.Reason | NotificationDetails.Description);
                        break;
                    // Reassignment uses "Unassigned" for a missing old or new assignee and stamps
                    // the body with the notification's DateCreated.
                    case ChangeNotificationEvent.ReassignmentBySupportRep:
                        tempSubject = string.Format(REASSIGNMENT_REP_SUBJECT, notification.Change.Priority.ToString(),
                            preClause, notification.Assignee.DisplayName);
                        tempBody.AppendFormat(REASSIGNMENT_REP_BODY, notification.Change.Priority.ToString(),
                            notification.OldAssignee.IsNew ? "Unassigned" : notification.OldAssignee.DisplayName,
                            notification.Assignee.IsNew ? "Unassigned" : notification.Assignee.DisplayName,
                            notification.DateCreated.ToShortDateString(),
                            notification.DateCreated.ToShortTimeString());
                        details = (NotificationDetails.CustomerDetails | NotificationDetails.DateTimeOpened | NotificationDetails.Impact | NotificationDetails.ChangeNumber | NotificationDetails.Urgency | NotificationDetails.Link | NotificationDetails.Reason | NotificationDetails.Description);
                        break;
                    // Closure is the only rep event that also asks for the results and the actual
                    // implementation date.
                    case ChangeNotificationEvent.ClosureBySupportRep:
                        tempSubject = string.Format(CLOSED_REP_SUBJECT, preClause);
                        tempBody.AppendFormat(CLOSED_REP_BODY, notification.Change.Priority.ToString());
                        details = (NotificationDetails.ChangeNumber | NotificationDetails.Assignee | NotificationDetails.Priority | NotificationDetails.Impact | NotificationDetails.Urgency | NotificationDetails.DateTimeOpened | NotificationDetails.Link | NotificationDetails.CustomerDetails | NotificationDetails.Reason | NotificationDetails.Description | NotificationDetails.Results | NotificationDetails.ActualImplementationDate);
                        break;
                    // The sender address and message are HTML-escaped before insertion. Only the
                    // Link flag is set, which RetrieveChangeDetailText treats as "link without the
                    // Change Details heading".
                    case ChangeNotificationEvent.UpdatedViaEmail:
                        tempSubject = string.Format(EMAIL_UPDATED_REP_SUBJECT, notification.Change.Number);
                        tempBody.AppendFormat(EMAIL_UPDATED_REP_BODY, Fenvolia.Web.HtmlUtility.EscapeString(notification.EmailSenderAddress), Fenvolia.Web.HtmlUtility.EscapeString(notification.Message));
                        details = NotificationDetails.Link;
                        break;
                    // The date warning and exceeded cases differ only in template and date source;
                    // all six use the same detail set.
                    case ChangeNotificationEvent.ScheduledImpDateReminder:
                        tempSubject = string.Format(SCHEDULED_IMP_DATE_WARNING_REP_SUBJECT);
                        tempBody.AppendFormat(SCHEDULED_IMP_DATE_WARNING_REP_BODY, notification.Change.Priority.ToString(), notification.Change.ScheduleImplementationDate.ToShortDateString());
                        details = (NotificationDetails.CustomerDetails | NotificationDetails.DateTimeOpened | NotificationDetails.Impact | NotificationDetails.ChangeNumber | NotificationDetails.Urgency | NotificationDetails.Link | NotificationDetails.Reason | NotificationDetails.Description);
                        break;
                    case ChangeNotificationEvent.ScheduledImpDateEscalated:
                        tempSubject = string.Format(SCHEDULED_IMP_DATE_REP_SUBJECT, notification.Change.Priority.ToString());
                        tempBody.AppendFormat(SCHEDULED_IMP_DATE_REP_BODY, notification.Change.Priority.ToString(), notification.Change.ScheduleImplementationDate.ToShortDateString());
                        details = (NotificationDetails.CustomerDetails | NotificationDetails.DateTimeOpened | NotificationDetails.Impact | NotificationDetails.ChangeNumber | NotificationDetails.Urgency | NotificationDetails.Link | NotificationDetails.Reason | NotificationDetails.Description);
                        break;
                    case ChangeNotificationEvent.ReviewDateReminder:
                        tempSubject = string.Format(REVIEW_DATE_WARNING_REP_SUBJECT);
                        tempBody.AppendFormat(REVIEW_DATE_WARNING_REP_BODY, notification.Change.Priority.ToString(), notification.Change.ReviewDate.ToShortDateString());
                        details = (NotificationDetails.CustomerDetails | NotificationDetails.DateTimeOpened | NotificationDetails.Impact | NotificationDetails.ChangeNumber | NotificationDetails.Urgency | NotificationDetails.Link | NotificationDetails.Reason | NotificationDetails.Description);
                        break;
                    case ChangeNotificationEvent.ReviewDateEscalated:
                        tempSubject = string.Format(REVIEW_DATE_REP_SUBJECT, notification.Change.Priority.ToString());
                        tempBody.AppendFormat(REVIEW_DATE_REP_BODY, notification.Change.Priority.ToString(), notification.Change.ReviewDate.ToShortDateString());
                        details = (NotificationDetails.CustomerDetails | NotificationDetails.DateTimeOpened | NotificationDetails.Impact | NotificationDetails.ChangeNumber | NotificationDetails.Urgency | NotificationDetails.Link | NotificationDetails.Reason | NotificationDetails.Description);
                        break;
                    case ChangeNotificationEvent.DueToReminder:
                        tempSubject = string.Format(DUE_DATE_WARNING_REP_SUBJECT);
                        tempBody.AppendFormat(DUE_DATE_WARNING_REP_BODY, notification.Change.Priority.ToString(), notification.Change.DueDate.ToShortDateString());
                        details = (NotificationDetails.CustomerDetails | NotificationDetails.DateTimeOpened | NotificationDetails.Impact | NotificationDetails.ChangeNumber | NotificationDetails.Urgency | NotificationDetails.Link | NotificationDetails.Reason | NotificationDetails.Description);
                        break;
                    case ChangeNotificationEvent.DueEscalated:
                        tempSubject = string.Format(DUE_DATE_REP_SUBJECT, notification.Change.Priority.ToString());
                        tempBody.AppendFormat(DUE_DATE_REP_BODY, notification.Change.Priority.ToString(), notification.Change.DueDate.ToShortDateString());
                        details = (NotificationDetails.CustomerDetails | NotificationDetails.DateTimeOpened | NotificationDetails.Impact | NotificationDetails.ChangeNumber | NotificationDetails.Urgency | NotificationDetails.Link | NotificationDetails.Reason | NotificationDetails.Description);
                        break;
                    // The results text goes into the body as stored, without escaping.
                    case ChangeNotificationEvent.ResultsRecorded:
                        tempSubject = string.Format(RESULTS_RECORDED_REP_SUBJECT, notification.Change.Number);
                        tempBody.AppendFormat(RESULTS_RECORDED_REP_BODY, notification.InitiatingSupportRep.DisplayName, notification.Change.Number, notification.Change.Results);
                        details = (NotificationDetails.Assignee | NotificationDetails.DateTimeOpened | NotificationDetails.Impact | NotificationDetails.Urgency | NotificationDetails.Priority | NotificationDetails.Link | NotificationDetails.CustomerDetails | NotificationDetails.Reason | NotificationDetails.Description);
                        break;
                    case ChangeNotificationEvent.ChangeAutoReassignWarning:
                    case ChangeNotificationEvent.Change2ndAutoReassignWarning:
                    case ChangeNotificationEvent.Change3ndAutoReassignWarning:
                    case ChangeNotificationEvent.Change4ndAutoReassignWarning:
                        // Breaking here leaves the subject null and details at Nothing, so the
                        // email still goes out with the generic subject and a body of the opening
                        // tags, any approval comment and an empty "<p><p>" pair.
                        if (notification.InitiatingSupportRep.IsNew)
                        {
                            break;  // if the initiating rep is not set up, ticket was probably generated from email
                        }
                        //else, continue with warning
                        tempSubject = string.Format(WARNING_AR_REP_SUBJECT, notification.Change.Priority.ToString(), preClause);
                        tempBody.AppendFormat(WARNING_AR_REP_BODY, notification.Change.Priority.ToString(), notification.Assignee.DisplayName, notification.NextEscalationDate.ToShortDateString(), notification.NextEscalationDate.ToShortTimeString(), notification.CurrentRepTimeZone.TimeZoneOffset);
                        details = (NotificationDetails.CustomerDetails | NotificationDetails.DateTimeOpened | NotificationDetails.ChangeNumber | NotificationDetails.Link | NotificationDetails.Reason | NotificationDetails.Description);
                        break;
                    case ChangeNotificationEvent.ChangeAutoReassigned:
                    case ChangeNotificationEvent.Change2ndAutoReassigned:
                    case ChangeNotificationEvent.Change3ndAutoReassigned:
                    case ChangeNotificationEvent.Change4ndAutoReassigned:
                        // Both an old assignee and an initiating rep are required; otherwise the
                        // email falls back to the generic subject with no detail block, as in the
                        // warning case above.
                        if ((notification.OldAssignee.IsNew || notification.InitiatingSupportRep.IsNew))
                        {
                            break;  // if the initiating rep is not set up, ticket was probably generated from email, or was not assigned to anyone
                        }
                        //else, continue with escalation
                        tempSubject = string.Format(ESCALATION_AR_REP_SUBJECT, notification.Change.Priority.ToString(), preClause, notification.Assignee.DisplayName);
                        tempBody.AppendFormat(ESCALATION_AR_REP_BODY, notification.Change.Priority.ToString(), notification.OldAssignee.DisplayName, notification.Assignee.DisplayName, notification.NextEscalationDate.ToShortDateString(), notification.NextEscalationDate.ToShortTimeString());
                        details = (NotificationDetails.CustomerDetails | NotificationDetails.DateTimeOpened | NotificationDetails.Impact | NotificationDetails.ChangeNumber | NotificationDetails.Urgency | NotificationDetails.Link | NotificationDetails.Reason | NotificationDetails.Description);
                        break;
                    case ChangeNotificationEvent.LowPriorityReminder:
                    case ChangeNotificationEvent.MediumPriorityReminder:
                    case ChangeNotificationEvent.HighPriorityReminder:
                        tempSubject = string.Format(WARNING_REP_SUBJECT, preClause, notification.Change.Priority.ToString());
                        IncidentPriority convertedPriority;
                        // The next level is one step above the current priority value: a change
                        // whose priority value is 2 is warned that it will move to 3. Enum
                        // ToString prints the member name for that value, or the bare number if no
                        // member has it.
                        convertedPriority = notification.Change.Priority + 1;
                        tempBody.AppendFormat(WARNING_REP_BODY, notification.Change.Priority.ToString(), convertedPriority.ToString(), notification.NextEscalationDate.ToShortDateString(), notification.NextEscalationDate.ToShortTimeString(), notification.CurrentRepTimeZone.TimeZoneOffset);
                        details = (NotificationDetails.CustomerDetails | NotificationDetails.DateTimeOpened | NotificationDetails.ChangeNumber | NotificationDetails.Link | NotificationDetails.Reason | NotificationDetails.Description);
                        break;
                    // The subject still uses the general warning template with the current
                    // priority, while the body names no target level.
                    case ChangeNotificationEvent.EmergPriorityReminder:
                        tempSubject = string.Format(WARNING_REP_SUBJECT, preClause, notification.Change.Priority.ToString());
                        tempBody.AppendFormat(EMERG_WARNING_BODY, notification.NextEscalationDate.ToShortDateString(), notification.NextEscalationDate.ToShortTimeString(), notification.CurrentRepTimeZone.TimeZoneOffset);
                        details = (NotificationDetails.CustomerDetails | NotificationDetails.DateTimeOpened | NotificationDetails.ChangeNumber | NotificationDetails.Link | NotificationDetails.Reason | NotificationDetails.Description);
                        break;
                    case ChangeNotificationEvent.LowPriorityEscalated:
                    case ChangeNotificationEvent.MediumPriorityEscalated:
                    case ChangeNotificationEvent.HighPriorityEscalated:
                        tempSubject = string.Format(ESCALATION_REP_SUBJECT, preClause, notification.Change.Priority.ToString());
                        IncidentPriority prevPriority;
                        // The escalated emails name the level left as one step below the current
                        // value: a change now at value 3 reports escalating from 2 to 3.
                        prevPriority = notification.Change.Priority - 1;
                        tempBody.AppendFormat(ESCALATION_REP_BODY, prevPriority.ToString(), notification.Change.Priority.ToString(), notification.NextEscalationDate.ToShortDateString(), notification.NextEscalationDate.ToShortTimeString());
                        details = NotificationDetails.CustomerDetails | NotificationDetails.DateTimeOpened | NotificationDetails.ChangeNumber | NotificationDetails.Link | NotificationDetails.Reason | NotificationDetails.Description;
                        break;
                    case ChangeNotificationEvent.EmergPriorityEscalated:
                        tempSubject = string.Format(EMER_ESCALATION_SUBJECT, preClause);
                        tempBody.AppendFormat(EMER_ESCALATION_BODY, notification.NextEscalationDate.ToShortDateString(), notification.NextEscalationDate.ToShortTimeString());
                        details = NotificationDetails.CustomerDetails | NotificationDetails.DateTimeOpened | NotificationDetails.ChangeNumber | NotificationDetails.Link | NotificationDetails.Reason | NotificationDetails.Description;
                        break;
                    // Initiated and requested events share one detail set that includes assignee,
                    // impact, urgency and priority.
                    case ChangeNotificationEvent.ApprovalInitiated:	// approval was started by the rep
                        tempSubject = string.Format(APPROVAL_INITIATED_SUBJECT, notification.Change.Number);
                        tempBody.AppendFormat(APPROVAL_INITIATED_BODY, notification.Change.Number);
                        details = NotificationDetails.Assignee | NotificationDetails.DateTimeOpened | NotificationDetails.Impact | NotificationDetails.Urgency | NotificationDetails.Priority | NotificationDetails.Link | NotificationDetails.CustomerDetails | NotificationDetails.Reason | NotificationDetails.Description;
                        break;
                    case ChangeNotificationEvent.ApprovalRequested:	// the approval process reached a point where this rep should be notified
                        tempSubject = string.Format(APPROVAL_REQUESTED_SUBJECT, notification.Change.Number);
                        tempBody.AppendFormat(APPROVAL_REQUESTED_BODY, notification.Change.Number);
                        details = NotificationDetails.Assignee | NotificationDetails.DateTimeOpened | NotificationDetails.Impact | NotificationDetails.Urgency | NotificationDetails.Priority | NotificationDetails.Link | NotificationDetails.CustomerDetails | NotificationDetails.Reason | NotificationDetails.Description;
                        break;
                    case ChangeNotificationEvent.ApprovalRequestApproved:
                        tempSubject = string.Format(APPROVAL_REQUEST_APPROVED_SUBJECT, notification.Change.Number);
                        // A new overrider means the approver acted themselves; otherwise the body
                        // names the overrider as acting for the approver.
                        if (notification.ApprovalApproverOverrider.IsNew)
                        {
                            tempBody.AppendFormat(APPROVAL_REQUEST_APPROVED_BODY, notification.ApprovalApprover.DisplayName, notification.Change.Number);
                        }
                        else
                        {
                            tempBody.AppendFormat(APPROVAL_REQUEST_APPROVED_OVERRIDE_BODY, notification.ApprovalApproverOverrider.DisplayName, notification.Change.Number, notification.ApprovalApprover.DisplayName);
                        }
                        // The approved detail set leaves out assignee, impact, urgency and
                        // priority, which the declined case below includes.
                        details = NotificationDetails.DateTimeOpened | NotificationDetails.Description | NotificationDetails.Link | NotificationDetails.CustomerDetails | NotificationDetails.Reason;
                        break;
                    case ChangeNotificationEvent.ApprovalRequestDeclined:
                        tempSubject = string.Format(APPROVAL_REQUEST_DECLINED_SUBJECT, notification.Change.Number);
                        if (notification.ApprovalApproverOverrider.IsNew)
                        {
                            tempBody.AppendFormat(APPROVAL_REQUEST_DECLINED_BODY, notification.ApprovalApprover.DisplayName, notification.Change.Number);
                        }
                        else
                        {
                            tempBody.AppendFormat(APPROVAL_REQUEST_DECLINED_OVERRIDE_BODY, notification.ApprovalApproverOverrider.DisplayName, notification.Change.Number, notification.ApprovalApprover.DisplayName);
                        }
                        details = NotificationDetails.Assignee | NotificationDetails.DateTimeOpened | NotificationDetails.Impact | NotificationDetails.Urgency | NotificationDetails.Priority | NotificationDetails.Link | NotificationDetails.CustomerDetails | NotificationDetails.Reason | NotificationDetails.Description;
                        break;
                    case ChangeNotificationEvent.ApprovalFinalApproval:
                        tempSubject = string.Format(APPROVAL_FINAL_APPROVAL_SUBJECT, notification.Change.Number);
                        tempBody.AppendFormat(APPROVAL_FINAL_APPROVAL_BODY, notification.Change.Number);
                        details = NotificationDetails.Assignee | NotificationDetails.DateTimeOpened | NotificationDetails.Impact | NotificationDetails.Urgency | NotificationDetails.Priority | NotificationDetails.Link | NotificationDetails.CustomerDetails | NotificationDetails.Reason | NotificationDetails.Description;
                        break;
                    case ChangeNotificationEvent.ApprovalFinalDecline:
                        tempSubject = string.Format(APPROVAL_FINAL_DECLINE_SUBJECT, notification.Change.Number);
                        tempBody.AppendFormat(APPROVAL_FINAL_DECLINE_BODY, notification.Change.Number);
                        details = NotificationDetails.Assignee | NotificationDetails.DateTimeOpened | NotificationDetails.Impact | NotificationDetails.Urgency | NotificationDetails.Priority | NotificationDetails.Link | NotificationDetails.CustomerDetails | NotificationDetails.Reason | NotificationDetails.Description;
                        break;
                    case ChangeNotificationEvent.ApprovalCommentsAdded:
                        tempSubject = string.Format(APPROVAL_COMMENTS_ADDED_SUBJECT, notification.Change.Number);
                        tempBody.AppendFormat(APPROVAL_COMMENTS_ADDED_BODY, notification.ApprovalApprover.DisplayName, notification.Change.Number);
                        details = NotificationDetails.Assignee | NotificationDetails.DateTimeOpened | NotificationDetails.Priority | NotificationDetails.Link | NotificationDetails.CustomerDetails | NotificationDetails.Reason | NotificationDetails.Description;
                        break;
                    case ChangeNotificationEvent.ApprovalCanceled:
                        tempSubject = string.Format(APPROVAL_CANCELED_SUBJECT, notification.Change.Number);
                        tempBody.AppendFormat(APPROVAL_CANCELED_BODY, notification.ApprovalCycle.Name, notification.Change.Number);
                        // An approver with identifier above zero is named; otherwise the sentence
                        // just ends. Example: cycle "Q", change 12 and identifier 0 give "The Q
                        // approval cycle for Change 12 has been cancelled."
                        if (notification.ApprovalApprover.Identifier > 0)
                        {
                            tempBody.AppendFormat(" by {0}.", notification.ApprovalApprover.DisplayName);
                        }
                        else
                        {
                            tempBody.Append(".");
                        }
                        details = NotificationDetails.Assignee | NotificationDetails.DateTimeOpened | NotificationDetails.Impact | NotificationDetails.Urgency | NotificationDetails.Priority | NotificationDetails.Link | NotificationDetails.CustomerDetails | NotificationDetails.Reason | NotificationDetails.Description;
                        break;
                    // The three scheduled-change cases set no details, so the detail block is
                    // empty; the converted body adds " for C" only when the change has a customer.
                    case ChangeNotificationEvent.ConvertedToOpen:
                        tempSubject = string.Format(CONVERTED_REP_SUBJECT, notification.ChangeNumber);
                        tempBody.AppendFormat(CONVERTED_REP_BODY, notification.Change.Priority.ToString(), (notification.Change.Customer.IsNew ? string.Empty : " for " + notification.Change.Customer.DisplayName));
                        break;
                    case ChangeNotificationEvent.ConvertedOpenWarning:
                        tempSubject = string.Format(CONVERTED_WARNING_REP_SUBJECT, notification.ChangeNumber);
                        tempBody.AppendFormat(CONVERTED_WARNING_REP_BODY, notification.Change.ConversionDate);
                        break;
                    case ChangeNotificationEvent.ChangeGeneratedPendingAssignment:
                        tempSubject = string.Format(SCHEDULE_GENERATED_REP_SUBJECT, notification.ChangeNumber);
                        tempBody.AppendFormat(SCHEDULE_GENERATED_REP_BODY, notification.Change.ConversionDate);
                        break;
                    // The reminder uses the notification's ChangeNumber for both subject and body.
                    case ChangeNotificationEvent.ApprovalReminder:
                        tempSubject = string.Format(APPROVAL_REMINDER_SUBJECT, notification.ChangeNumber);
                        tempBody.AppendFormat(APPROVAL_REMINDER_BODY, notification.ChangeNumber);
                        details = NotificationDetails.Assignee | NotificationDetails.DateTimeOpened | NotificationDetails.Impact | NotificationDetails.Urgency | NotificationDetails.Priority | NotificationDetails.Link | NotificationDetails.CustomerDetails | NotificationDetails.Reason | NotificationDetails.Description;
                        break;
                }
                // Any approval comment is appended for every event, not only approval ones;
                // GetApprovalNotification is where it gets set.
                if (!String.IsNullOrEmpty(notification.ApprovalComment))
                {
                    tempBody.AppendFormat("<p>Comment: {0}<p>", notification.ApprovalComment);
                }

                // The detail text is always wrapped in paragraph tags, so an empty detail set
                // still adds "<p><p>".
                tempBody.AppendFormat("<p>{0}<p>",
                    RetrieveChangeDetailText(notification.Change, details));

                email.Priority = EmailPriority.Normal;

                // A null or empty subject, as left by the early breaks or by events with no case
                // here, is replaced by the generic notification subject.
                if (tempSubject != null && tempSubject.Length > 0)
                {
                    email.Subject = tempSubject;
                }
                else
                {
                    email.Subject = "[iSupport] Notification";
                }

                // The reassignment message is inserted at position 0, ahead of the opening html
                // tags.
                if (additionalDetails != null)
                {
                    tempBody.Insert(0, additionalDetails);
                }

                email.Body = tempBody.ToString();
            }

            return email;
		}

        /// <summary>
        /// Sends the customer-side emails for each recipient flag set in whoToNotify and returns
        /// the flags of the kinds that were reached. Most blocks build one Email through
        /// GetCustomerEmail and only change To between recipients. The others-to-notify lists
        /// fetched in one branch are reused by the next.
        /// </summary>
        private IncidentNotificationRecipient SendCustomerEmails(ChangeNotification notification, IncidentNotificationRecipient whoToNotify)
        {
            IncidentNotificationRecipient customersNotified = IncidentNotificationRecipient.None;
            Email email = null;

            // The span asks only for the customer name and address of each associated incident,
            // which is all the incident loop below reads.
            var associatedIncidentCustLS = new IncidentLoadSpan();
            associatedIncidentCustLS.Customer.DisplayName.Load = true;
            associatedIncidentCustLS.Customer.EmailAddress.Load = true;

            IncidentCollection incidents = new IncidentCollection();

            // The lists stay null until a branch fetches them; the "also" branch checks for null
            // so it can reuse lists fetched by the others-to-notify branch instead of querying
            // again.
            CustomerCollection othersToNotifyCustomers = null;
            var otherLS = new CustomerLoadSpan(false);
            otherLS.EmailAddress.Load = true;
            otherLS.DisplayName.Load = true;

            SupportRepresentativeCollection othersToNotifyReps = null;
            var srLS = new SupportRepresentativeLoadSpan(false);
            srLS.EmailAddress.Load = true;
            srLS.DisplayName.Load = true;

            // The plain customer flag and the others-to-notify flag exclude each other; when both
            // are set only the plain email goes out.
            if ((whoToNotify & IncidentNotificationRecipient.IncidentCustomer) > 0)
            {
                // No email is sent for a change without a customer, and the flag stays clear.
                if ( ! notification.Change.Customer.IsNew )
                {
                    email = GetCustomerEmail(notification, IncidentNotificationRecipient.IncidentCustomer);
                    email.To = notification.Change.Customer.EmailAddress.ToLower().Trim();

					if ( NotificationHelper.SendEmail( 
						email, 
						notification.Change.Customer.DisplayName, 
						IncidentNotificationRecipient.IncidentCustomer ) )
					{
						customersNotified |= IncidentNotificationRecipient.IncidentCustomer;
					}
                }
            }
            else if ( SysConfig.Global.OthersToNotifyEnabled &&
				( whoToNotify & IncidentNotificationRecipient.IncidentOthersToNotify ) > 0 )
            {
                // The customer is the To address and the others go on Cc, minus anyone whose
                // address matches the customer's; without a customer the lists are not fetched
                // here.
                if ( ! notification.Change.Customer.IsNew )
                {
                    email = GetCustomerEmail(notification, IncidentNotificationRecipient.IncidentOthersToNotify);
                    email.To = notification.Change.Customer.EmailAddress.ToLower().Trim();

                    othersToNotifyCustomers = CustomerCollectionService.GetAllOthersToNotify(
                        notification.Change, otherLS);

                    othersToNotifyReps = SupportRepresentativeCollectionService.GetAllOthersToNotify(
                        notification.Change, srLS);

                    if (othersToNotifyCustomers.Count > 0 || othersToNotifyReps.Count > 0)
                    {
                        StringBuilder cc = new StringBuilder();
                        foreach (Customer otherCustomer in othersToNotifyCustomers)
                        {
                            if (otherCustomer.EmailAddress.ToLower().Trim() != email.To)
                            {
                                cc.Append(otherCustomer.EmailAddress.ToLower().Trim());
                                cc.Append(", ");
                            }
                        }

                        foreach (SupportRepresentative otherRep in othersToNotifyReps)
                        {
                            if (otherRep.EmailAddress.ToLower().Trim() != email.To)
                            {
                                cc.Append(otherRep.EmailAddress.ToLower().Trim());
                                cc.Append(", ");
                            }
                        }

                        // If no other address differed from the customer's, Cc is left unset;
                        // otherwise the trailing ", " is removed as in the rep-side list.
                        if (cc.Length > 0)
                        {
                            email.Cc = cc.Remove(cc.Length - 2, 2).ToString();
                        }
                    }

                    if (NotificationHelper.SendEmail(email, notification.Change.Customer.DisplayName, IncidentNotificationRecipient.IncidentOthersToNotify))
                    {
                        customersNotified |= IncidentNotificationRecipient.IncidentOthersToNotify;
                    }
                }
            }
            // Each other person gets their own email here with no Cc. When both others-to-notify
            // bits are set, the same people also appear on the Cc of the customer's email above
            // and so receive two messages.
            if ( SysConfig.Global.OthersToNotifyEnabled && (whoToNotify & IncidentNotificationRecipient.IncidentOthersToNotifyAlso) > 0 )
            {
                if (othersToNotifyCustomers == null)
                {
                    othersToNotifyCustomers = CustomerCollectionService.GetAllOthersToNotify(
                        notification.Change, otherLS);
                }
                if ( othersToNotifyReps == null )
                {
                    othersToNotifyReps = SupportRepresentativeCollectionService.GetAllOthersToNotify(
                        notification.Change, srLS );
                }
                // The flag is set when any single send succeeded, even if others in the lists
                // failed.
                if ( othersToNotifyCustomers.Count > 0 || othersToNotifyReps.Count > 0 )
                {
                    bool succeeded = false;

                    email = GetCustomerEmail( notification, IncidentNotificationRecipient.IncidentOthersToNotifyAlso );

                    foreach ( Customer anotherCustomer in othersToNotifyCustomers )
                    {
                        email.To = anotherCustomer.EmailAddress.ToLower( ).Trim( );
                        if ( NotificationHelper.SendEmail( email, anotherCustomer.DisplayName, IncidentNotificationRecipient.IncidentOthersToNotifyAlso ) )
                        {
                            succeeded = true;
                        }
                    }

                    foreach ( SupportRepresentative anotherRep in othersToNotifyReps )
                    {
                        email.To = anotherRep.EmailAddress.ToLower( ).Trim( );
                        if ( NotificationHelper.SendEmail( email, anotherRep.DisplayName, IncidentNotificationRecipient.IncidentOthersToNotifyAlso ) )
                        {
                            succeeded = true;
                        }
                    }

                    if ( succeeded )
                    {
                        customersNotified |= IncidentNotificationRecipient.IncidentOthersToNotifyAlso;
                    }
                }
            }
            // Every owner of every asset is sent to; an owner of two assets on the change gets two
            // emails, since nothing removes repeats.
            if ((whoToNotify & IncidentNotificationRecipient.IncidentAssetOwners) > 0)
            {
                if (notification.Change.Assets.Count > 0)
                {
                    bool succeeded = false;
                    email = GetCustomerEmail(notification, IncidentNotificationRecipient.IncidentAssetOwners);
                    foreach (Asset asset in notification.Change.Assets)
                    {
                        foreach (Customer owner in asset.Owners)
                        {
                            email.To = owner.EmailAddress.ToLower().Trim();
                            if (NotificationHelper.SendEmail(email, owner.DisplayName, IncidentNotificationRecipient.IncidentAssetOwners))
                            {
                                succeeded = true;
                            }
                        }
                    }
                    if (succeeded)
                    {
                        customersNotified |= IncidentNotificationRecipient.IncidentAssetOwners;
                    }
                }
            }
            // The email is built before the incident count is checked, so the template lookup runs
            // even when the change has no associated incidents. Each incident's customer gets one
            // email per incident.
            if ((whoToNotify & IncidentNotificationRecipient.IncidentAssociatedIncidentOwners) > 0)
            {
                email = GetCustomerEmail(notification, IncidentNotificationRecipient.IncidentAssociatedIncidentOwners);
                incidents = IncidentCollectionService.GetChangeAssociatedIncidents(notification.Change, associatedIncidentCustLS);

                if (incidents.Count > 0)
                {
                    bool receivedNotifications = false;
                    foreach (Incident relatedIncident in incidents)
                    {
                        email.To = relatedIncident.Customer.EmailAddress.ToLower().Trim();
                        if (NotificationHelper.SendEmail(email, relatedIncident.Customer.DisplayName, IncidentNotificationRecipient.IncidentAssociatedIncidentOwners))
                        {
                            receivedNotifications = true;
                        }
                    }

                    if (receivedNotifications)
                    {
                        customersNotified |= IncidentNotificationRecipient.IncidentAssociatedIncidentOwners;
                    }
                }
            }
            // Only customer approvers are sent to here; rep approvers are handled in
            // SendSupportRepEmails.
            if ((whoToNotify & IncidentNotificationRecipient.ApprovalRequestsSentToCurrentApprovers) > 0)
            {
                if (notification.Approvers.Count > 0)
                {
                    bool approvalRequestSentToCustomers = false;
                    email = GetCustomerEmail(notification, IncidentNotificationRecipient.ApprovalRequestsSentToCurrentApprovers);
                    foreach (IApprover approver in notification.Approvers)
                    {
                        if (approver is Customer)
                        {
                            email.To = approver.EmailAddress.ToLower().Trim();
                            if (NotificationHelper.SendEmail(email, approver.DisplayName, IncidentNotificationRecipient.ApprovalRequestsSentToCurrentApprovers))
                            {
                                approvalRequestSentToCustomers = true;
                            }
                        }
                    }
                    if (approvalRequestSentToCustomers)
                    {
                        customersNotified |= IncidentNotificationRecipient.ApprovalRequestsSentToCurrentApprovers;
                    }
                }
            }
            // Together mode sends to every customer approver; sequential mode sends only when the
            // first approver is a customer. Each successful send is tracked for reminders.
            if ((whoToNotify & IncidentNotificationRecipient.ApprovalRequestForCustomerEmailApprovalTypeSent) > 0)
            {
                if (notification.ApprovalCycleNotificationOrder == ApprovalCycleNotificationOrderType.AllApproversTogether)
                {
                    if (notification.Approvers.Count > 0)
                    {
                        bool containsCustomers = false;
                        email = GetCustomerEmail(notification, IncidentNotificationRecipient.ApprovalRequestForCustomerEmailApprovalTypeSent);
                        foreach (IApprover approver in notification.Approvers)
                        {
                            if (approver is Customer)
                            {
                                email.To = approver.EmailAddress.ToLower().Trim();
                                if (NotificationHelper.SendEmail(email, approver.DisplayName, IncidentNotificationRecipient.ApprovalRequestForCustomerEmailApprovalTypeSent))
                                {
                                    containsCustomers = true;
                                    TrackApprovalRequestForReminders(approver, notification, ApprovalRequestDeliveryMethod.Email);
                                }
                            }
                        }
                        if (containsCustomers)
                        {
                            customersNotified |= IncidentNotificationRecipient.ApprovalRequestForCustomerEmailApprovalTypeSent;
                        }
                    }
                }
                else if (notification.ApprovalCycleNotificationOrder == ApprovalCycleNotificationOrderType.SequentialOrderOfApprovers)
                {
                    if ((whoToNotify & IncidentNotificationRecipient.ApprovalRequestForCustomerEmailApprovalTypeSent) > 0)
                    {
                        if (notification.Approvers.Count > 0 && notification.Approvers[0] is Customer)
                        {
                            IApprover approver = notification.Approvers[0];
                            email = GetCustomerEmail(notification, IncidentNotificationRecipient.ApprovalRequestForCustomerEmailApprovalTypeSent);
                            email.To = approver.EmailAddress.ToLower().Trim();
                            if (NotificationHelper.SendEmail(email, approver.DisplayName, IncidentNotificationRecipient.ApprovalRequestForCustomerEmailApprovalTypeSent))
                            {
                                customersNotified |= IncidentNotificationRecipient.ApprovalRequestForCustomerEmailApprovalTypeSent;
                                TrackApprovalRequestForReminders(approver, notification, ApprovalRequestDeliveryMethod.Email);
                            }
                        }
                    }
                }
            }
            // The sender block needs a non-blank sender address; the address is used as given, and
            // the display name passed to the helper is empty.
            if (notification.EmailSenderAddress.Trim(  ) != string.Empty && (whoToNotify & IncidentNotificationRecipient.ChangeSender) > 0)
            {
                email = GetCustomerEmail(notification, IncidentNotificationRecipient.ChangeSender);
                email.To = notification.EmailSenderAddress;

                if (NotificationHelper.SendEmail(email, string.Empty, IncidentNotificationRecipient.ChangeSender))
                {
                    customersNotified |= IncidentNotificationRecipient.ChangeSender;
                }
            }
            return customersNotified;
        }

		/// <summary>
		/// Builds the customer-facing email for one recipient kind. A custom notice wins as in
		/// GetSupportRepEmail; the default path uses the customer templates and the EUDLink flag,
		/// so the rep link never appears. Unlike the rep builder, no reassignment message is
		/// prefixed.
		/// </summary>
		private Email GetCustomerEmail(ChangeNotification notification, IncidentNotificationRecipient recipientType)
        {
            NotificationDetails details = NotificationDetails.Nothing;
            Email email = new Email();

            email.From = SysConfig.Global.DefaultOutboundEmailAccount.OutboundReplyToAddress;

            ChangeCustomNotification customNotice = GetCustomNotification(notification, recipientType);

            // Custom path: priority, subject and message come from the notice, and the new Guid
            // keys the attachments copied for this email.
            if (!customNotice.IsNew)
            {
                // send custom notification
                email.Priority = customNotice.DeliveryPriority;
                email.Subject = customNotice.Subject;
                email.Body = customNotice.Message;
                email.Guid = Guid.NewGuid();

                CorrespondenceAttachmentCollectionService.CopyCustomNoticationAttachments(customNotice, email.Guid, notification.Change);
            }
            else
            {
                string tempSubject = null;
                StringBuilder tempBody = new StringBuilder("<html><body>");
                switch ((long)notification.ChangeEvent)
                {
                    // The creation subjects and bodies take no arguments; string.Format and
                    // AppendFormat with none return or append them unchanged.
                    case ChangeNotificationEvent.CreationBySupportRep:
                        tempSubject = string.Format(CREATED_CUST_SUBJECT);
                        tempBody.AppendFormat(CREATED_CUST_BODY);
                        details = (NotificationDetails.EUDLink | NotificationDetails.DateTimeOpened | NotificationDetails.ChangeNumber | NotificationDetails.Reason | NotificationDetails.Description);
                        break;
                    case ChangeNotificationEvent.CreationByCustomer:
                        tempSubject = string.Format(CREATED_BY_CUSTOMER_CUST_SUBJECT);
                        tempBody.AppendFormat(CREATED_BY_CUSTOMER_CUST_BODY);
                        details = (NotificationDetails.ChangeNumber | NotificationDetails.DateTimeOpened | NotificationDetails.Description | NotificationDetails.EUDLink);
                        break;
                    case ChangeNotificationEvent.WorkHistoryAdded:
                        tempSubject = string.Format(ADD_WORK_HISTORY_CUST_SUBJECT, notification.Change.Number);
                        tempBody.AppendFormat(ADD_WORK_HISTORY_CUST_BODY, notification.InitiatingSupportRep.DisplayName, notification.Change.Number, notification.Message);
                        details = (NotificationDetails.DateTimeOpened | NotificationDetails.Reason | NotificationDetails.Description | NotificationDetails.EUDLink);
                        break;
                    case ChangeNotificationEvent.CustomerWorkHistoryAdded:
                        tempSubject = string.Format(ADD_CUSTOMER_WORK_HISTORY_CUST_SUBJECT, notification.Change.Number);
                        tempBody.AppendFormat(ADD_CUSTOMER_WORK_HISTORY_CUST_BODY, notification.InitiatingSupportRep.DisplayName, notification.Change.Number, notification.Message);
                        details = (NotificationDetails.DateTimeOpened | NotificationDetails.Reason | NotificationDetails.Description | NotificationDetails.EUDLink);
                        break;
                    case ChangeNotificationEvent.ReassignmentBySupportRep:
                        tempSubject = string.Format(REASSIGNMENT_CUST_SUBJECT, notification.Assignee.DisplayName);
                        tempBody.AppendFormat(REASSIGNMENT_CUST_BODY,
                            notification.OldAssignee.IsNew ? "Unassigned" : notification.OldAssignee.DisplayName,
                            notification.Assignee.IsNew ? "Unassigned" : notification.Assignee.DisplayName,
                            notification.DateCreated.ToShortDateString(),
                            notification.DateCreated.ToShortTimeString());
                        details = (NotificationDetails.DateTimeOpened | NotificationDetails.ChangeNumber | NotificationDetails.EUDLink | NotificationDetails.Reason | NotificationDetails.Description);
                        break;
                    case ChangeNotificationEvent.ClosureBySupportRep:
                        tempSubject = string.Format(CLOSED_CUST_SUBJECT, notification.Change.Number);
                        tempBody.AppendFormat(CLOSED_CUST_BODY);
                        details = (NotificationDetails.ChangeNumber | NotificationDetails.DateTimeOpened | NotificationDetails.EUDLink | NotificationDetails.Reason |
                            NotificationDetails.Description | NotificationDetails.Results);
                        break;
                    // The acknowledgement carries no change details, so the body ends with an
                    // empty "<p><p>" pair.
                    case ChangeNotificationEvent.UpdatedViaEmailConfirmation:
                        tempSubject = string.Format(EMAIL_UPDATED_CUST_SUBJECT, notification.Change.Number);
                        tempBody.AppendFormat(EMAIL_UPDATED_CUST_BODY, notification.Change.Number);
                        details = NotificationDetails.Nothing;
                        break;
                    case ChangeNotificationEvent.ScheduledImpDateReminder:
                        tempSubject = string.Format(SCHEDULED_IMP_DATE_WARNING_CUST_SUBJECT);
                        tempBody.AppendFormat(SCHEDULED_IMP_DATE_WARNING_CUST_BODY, notification.Change.Priority.ToString(), notification.Change.ScheduleImplementationDate.ToShortDateString());
                        details = (NotificationDetails.ChangeNumber | NotificationDetails.DateTimeOpened | NotificationDetails.EUDLink | NotificationDetails.Reason | NotificationDetails.Description);
                        break;
                    case ChangeNotificationEvent.ScheduledImpDateEscalated:
                        tempSubject = string.Format(SCHEDULED_IMP_DATE_CUST_SUBJECT, notification.Change.Priority.ToString());
                        tempBody.AppendFormat(SCHEDULED_IMP_DATE_CUST_BODY, notification.Change.Priority.ToString(), notification.Change.ScheduleImplementationDate.ToShortDateString());
                        details = (NotificationDetails.ChangeNumber | NotificationDetails.DateTimeOpened | NotificationDetails.EUDLink | NotificationDetails.Reason | NotificationDetails.Description);
                        break;
                    case ChangeNotificationEvent.ReviewDateReminder:
                        tempSubject = string.Format(REVIEW_DATE_WARNING_CUST_SUBJECT);
                        tempBody.AppendFormat(REVIEW_DATE_WARNING_CUST_BODY, notification.Change.Priority.ToString(), notification.Change.ReviewDate.ToShortDateString());
                        details = (NotificationDetails.ChangeNumber | NotificationDetails.DateTimeOpened | NotificationDetails.EUDLink | NotificationDetails.Reason | NotificationDetails.Description);
                        break;
                    case ChangeNotificationEvent.ReviewDateEscalated:
                        tempSubject = string.Format(REVIEW_DATE_CUST_SUBJECT, notification.Change.Priority.ToString());
                        tempBody.AppendFormat(REVIEW_DATE_CUST_BODY, notification.Change.Priority.ToString(), notification.Change.ReviewDate.ToShortDateString());
                        details = (NotificationDetails.ChangeNumber | NotificationDetails.DateTimeOpened | NotificationDetails.EUDLink | NotificationDetails.Reason | NotificationDetails.Description);
                        break;
                    case ChangeNotificationEvent.DueToReminder:
                        tempSubject = string.Format(DUE_DATE_WARNING_CUST_SUBJECT);
                        tempBody.AppendFormat(DUE_DATE_WARNING_CUST_BODY, notification.Change.Priority.ToString(), notification.Change.DueDate.ToShortDateString());
                        details = (NotificationDetails.ChangeNumber | NotificationDetails.DateTimeOpened | NotificationDetails.EUDLink | NotificationDetails.Reason | NotificationDetails.Description);
                        break;
                    case ChangeNotificationEvent.DueEscalated:
                        tempSubject = string.Format(DUE_DATE_CUST_SUBJECT, notification.Change.Priority.ToString());
                        tempBody.AppendFormat(DUE_DATE_CUST_BODY, notification.Change.Priority.ToString(), notification.Change.DueDate.ToShortDateString());
                        details = (NotificationDetails.ChangeNumber | NotificationDetails.DateTimeOpened | NotificationDetails.EUDLink | NotificationDetails.Reason | NotificationDetails.Description);
                        break;
                    // The customer results body names the assignee, where the rep body names the
                    // initiating rep.
                    case ChangeNotificationEvent.ResultsRecorded:
                        tempSubject = string.Format(RESULTS_RECORDED_CUST_SUBJECT, notification.Change.Number);
                        tempBody.AppendFormat(RESULTS_RECORDED_CUST_BODY, notification.Assignee.DisplayName, notification.Change.Number, notification.Change.Results);
                        details = (NotificationDetails.DateTimeOpened | NotificationDetails.EUDLink | NotificationDetails.Reason | NotificationDetails.Description);
                        break;
                    case ChangeNotificationEvent.ChangeAutoReassignWarning:
                    case ChangeNotificationEvent.Change2ndAutoReassignWarning:
                    case ChangeNotificationEvent.Change3ndAutoReassignWarning:
                    case ChangeNotificationEvent.Change4ndAutoReassignWarning:
                        // The warning text is written only when there is an initiating rep; the
                        // detail set is assigned either way, so without one the email goes out
                        // under the generic subject carrying only the change details.
                        if (!notification.InitiatingSupportRep.IsNew)
                        {
                            tempSubject = WARNING_AR_CUST_SUBJECT;
                            tempBody.AppendFormat(WARNING_AR_CUST_BODY, notification.Assignee.DisplayName,
                                notification.NextEscalationDate.ToShortDateString(), notification.NextEscalationDate.ToShortTimeString(),
                                notification.CurrentRepTimeZone.TimeZoneOffset);
                        }
                        //else, leave the notification blank, there is probably a desination rule for this, or it was generated by email.
                        details = (NotificationDetails.ChangeNumber | NotificationDetails.DateTimeOpened | NotificationDetails.EUDLink |
                            NotificationDetails.Reason | NotificationDetails.Description);
                        break;
                    case ChangeNotificationEvent.ChangeAutoReassigned:
                    case ChangeNotificationEvent.Change2ndAutoReassigned:
                    case ChangeNotificationEvent.Change3ndAutoReassigned:
                    case ChangeNotificationEvent.Change4ndAutoReassigned:
                        // As with the warning, the detail set is assigned even when the subject
                        // and body text are skipped.
                        if (!notification.OldAssignee.IsNew && !notification.InitiatingSupportRep.IsNew)
                        {
                            //this is a valid auto-reassignment
                            tempSubject = string.Format(ESCALATION_AR_CUST_SUBJECT, notification.Assignee.DisplayName);
                            tempBody.AppendFormat(ESCALATION_AR_CUST_BODY, notification.OldAssignee.DisplayName, notification.Assignee.DisplayName,
                                notification.DateCreated.ToShortDateString(), notification.DateCreated.ToShortTimeString());
                        }
                        details = (NotificationDetails.ChangeNumber | NotificationDetails.DateTimeOpened | NotificationDetails.EUDLink |
                            NotificationDetails.Reason | NotificationDetails.Description);
                        break;
                    // Customer warnings leave out priority names and give only the escalation
                    // date, time and time-zone offset.
                    case ChangeNotificationEvent.LowPriorityReminder:
                    case ChangeNotificationEvent.MediumPriorityReminder:
                    case ChangeNotificationEvent.HighPriorityReminder:
                        tempSubject = string.Format(WARNING_CUST_SUBJECT);
                        tempBody.AppendFormat(WARNING_CUST_BODY, notification.NextEscalationDate.ToShortDateString(), notification.NextEscalationDate.ToShortTimeString(), notification.CurrentRepTimeZone.TimeZoneOffset);
                        details = (NotificationDetails.ChangeNumber | NotificationDetails.DateTimeOpened | NotificationDetails.EUDLink |
                            NotificationDetails.Reason | NotificationDetails.Description);
                        break;
                    case ChangeNotificationEvent.EmergPriorityReminder:
                        tempSubject = WARNING_CUST_SUBJECT;
                        tempBody.AppendFormat(EMERG_WARNING_CUST_BODY, notification.NextEscalationDate.ToShortDateString(), notification.NextEscalationDate.ToShortTimeString(), notification.CurrentRepTimeZone.TimeZoneOffset);
                        details = (NotificationDetails.ChangeNumber | NotificationDetails.DateTimeOpened | NotificationDetails.EUDLink |
                            NotificationDetails.Reason | NotificationDetails.Description);
                        break;
                    // Customer escalation emails, including the emergency case, use the
                    // notification's DateCreated, while the rep emails use NextEscalationDate.
                    case ChangeNotificationEvent.LowPriorityEscalated:
                    case ChangeNotificationEvent.MediumPriorityEscalated:
                    case ChangeNotificationEvent.HighPriorityEscalated:
                    case ChangeNotificationEvent.EmergPriorityEscalated:
                        tempSubject = ESCALATION_CUST_SUBJECT;
                        tempBody.AppendFormat(ESCALATION_CUST_BODY, notification.DateCreated.ToShortDateString(), notification.DateCreated.ToShortTimeString());
                        details = (NotificationDetails.ChangeNumber | NotificationDetails.DateTimeOpened | NotificationDetails.EUDLink |
                            NotificationDetails.Reason | NotificationDetails.Description);
                        break;
                    case ChangeNotificationEvent.ApprovalInitiated:	// approval was started by the rep
                        tempSubject = string.Format(APPROVAL_INITIATED_SUBJECT, notification.Change.Number);
                        tempBody.AppendFormat(APPROVAL_INITIATED_BODY, notification.Change.Number);
                        details = NotificationDetails.DateTimeOpened | NotificationDetails.EUDLink | NotificationDetails.Reason | NotificationDetails.Description;
                        break;
                    case ChangeNotificationEvent.ApprovalRequested:	// the approval process reached a point where this customer should be notified
                        tempSubject = string.Format(APPROVAL_REQUESTED_SUBJECT, notification.Change.Number);
                        tempBody.AppendFormat(APPROVAL_REQUESTED_BODY, notification.Change.Number);
                        // Requested and reminder emails to customers include the customer details
                        // block; the other customer approval emails do not.
                        details = NotificationDetails.DateTimeOpened | NotificationDetails.EUDLink | NotificationDetails.CustomerDetails | NotificationDetails.Reason | NotificationDetails.Description;
                        break;
                    case ChangeNotificationEvent.ApprovalRequestApproved:
                        tempSubject = string.Format(APPROVAL_REQUEST_APPROVED_SUBJECT, notification.Change.Number);
                        if (notification.ApprovalApproverOverrider.IsNew)
                        {
                            tempBody.AppendFormat(APPROVAL_REQUEST_APPROVED_BODY, notification.ApprovalApprover.DisplayName, notification.Change.Number);
                        }
                        else
                        {
                            tempBody.AppendFormat(APPROVAL_REQUEST_APPROVED_OVERRIDE_BODY, notification.ApprovalApproverOverrider.DisplayName, notification.Change.Number, notification.ApprovalApprover.DisplayName);
                        }
                        details = NotificationDetails.DateTimeOpened | NotificationDetails.EUDLink | NotificationDetails.Reason | NotificationDetails.Description;
                        break;
                    case ChangeNotificationEvent.ApprovalRequestDeclined:
                        tempSubject = string.Format(APPROVAL_REQUEST_DECLINED_SUBJECT, notification.Change.Number);
                        if (notification.ApprovalApproverOverrider.IsNew)
                        {
                            tempBody.AppendFormat(APPROVAL_REQUEST_DECLINED_BODY, notification.ApprovalApprover.DisplayName, notification.Change.Number);
                        }
                        else
                        {
                            tempBody.AppendFormat(APPROVAL_REQUEST_DECLINED_OVERRIDE_BODY, notification.ApprovalApproverOverrider.DisplayName, notification.Change.Number, notification.ApprovalApprover.DisplayName);
                        }
                        details = NotificationDetails.DateTimeOpened | NotificationDetails.EUDLink | NotificationDetails.Reason | NotificationDetails.Description;
                        break;
                    case ChangeNotificationEvent.ApprovalFinalApproval:
                        tempSubject = string.Format(APPROVAL_FINAL_APPROVAL_SUBJECT, notification.Change.Number);
                        tempBody.AppendFormat(APPROVAL_FINAL_APPROVAL_BODY, notification.Change.Number);
                        details = NotificationDetails.DateTimeOpened | NotificationDetails.EUDLink | NotificationDetails.Reason | NotificationDetails.Description;
                        break;
                    case ChangeNotificationEvent.ApprovalFinalDecline:
                        tempSubject = string.Format(APPROVAL_FINAL_DECLINE_SUBJECT, notification.Change.Number);
                        tempBody.AppendFormat(APPROVAL_FINAL_DECLINE_BODY, notification.Change.Number);
                        details = NotificationDetails.DateTimeOpened | NotificationDetails.EUDLink | NotificationDetails.Reason | NotificationDetails.Description;
                        break;
                    case ChangeNotificationEvent.ApprovalCommentsAdded:
                        tempSubject = string.Format(APPROVAL_COMMENTS_ADDED_SUBJECT, notification.Change.Number);
                        tempBody.AppendFormat(APPROVAL_COMMENTS_ADDED_BODY, notification.ApprovalApprover.DisplayName, notification.Change.Number);
                        details = NotificationDetails.DateTimeOpened | NotificationDetails.EUDLink | NotificationDetails.Reason | NotificationDetails.Description;
                        break;
                    case ChangeNotificationEvent.ApprovalCanceled:
                        tempSubject = string.Format(APPROVAL_CANCELED_SUBJECT, notification.Change.Number);
                        tempBody.AppendFormat(APPROVAL_CANCELED_BODY, notification.ApprovalCycle.Name, notification.Change.Number);
                        if (notification.ApprovalApprover.Identifier > 0)
                        {
                            tempBody.AppendFormat(" by {0}.", notification.ApprovalApprover.DisplayName);
                        }
                        else
                        {
                            tempBody.Append(".");
                        }
                        details = NotificationDetails.DateTimeOpened | NotificationDetails.EUDLink | NotificationDetails.Reason | NotificationDetails.Description;
                        break;
                    // The converted body is appended without formatting because it has no
                    // placeholders, and no details are set.
                    case ChangeNotificationEvent.ConvertedToOpen:
                        tempSubject = string.Format(CONVERTED_CUST_SUBJECT);
                        tempBody.Append(CONVERTED_CUST_BODY);
                        break;
                    case ChangeNotificationEvent.ConvertedOpenWarning:
                        tempSubject = string.Format(CONVERTED_WARNING_CUST_SUBJECT, notification.ChangeNumber);
                        tempBody.AppendFormat(CONVERTED_WARNING_CUST_BODY, notification.Change.ConversionDate);
                        break;
                    case ChangeNotificationEvent.ChangeGeneratedPendingAssignment:
                        tempSubject = string.Format(SCHEDULE_GENERATED_CUST_SUBJECT, notification.ChangeNumber);
                        tempBody.AppendFormat(SCHEDULED_CHANGE_CUST_BODY, notification.Change.ConversionDate);
                        break;
                    case ChangeNotificationEvent.ApprovalReminder:
                        tempSubject = string.Format(APPROVAL_REMINDER_SUBJECT, notification.ChangeNumber);
                        tempBody.AppendFormat(APPROVAL_REMINDER_BODY, notification.ChangeNumber);
                        details = NotificationDetails.DateTimeOpened | NotificationDetails.EUDLink | NotificationDetails.CustomerDetails | NotificationDetails.Reason | NotificationDetails.Description;
                        break;
                }

                if (!String.IsNullOrEmpty(notification.ApprovalComment))
                {
                    tempBody.AppendFormat("<p>Comment: {0}<p>", notification.ApprovalComment);
                }

                // As on the rep side, the detail block is wrapped in paragraph tags even when
                // empty.
                tempBody.AppendFormat("<p>{0}<p>",
                    RetrieveChangeDetailText(notification.Change, details));

                email.Priority = EmailPriority.Normal;

                if (tempSubject != null && tempSubject.Length > 0)
                {
                    email.Subject = tempSubject;
                }
                else
                {
                    email.Subject = "[iSupport] Notification";
                }

                email.Body = tempBody.ToString();
            }

            return email;
        }

        /// <summary>
        /// Requests the cycle's RemindersEnabled field before reading it. A pending request is
        /// recorded only for ApprovalRequested events on cycles with reminders enabled, together
        /// with the delivery method, so other approval events never create pending entries.
        /// </summary>
        private static void TrackApprovalRequestForReminders(IApprover approver, ChangeNotification notification, ApprovalRequestDeliveryMethod notificationMethod)
        {
            notification.ApprovalCycle.LoadSpan.RemindersEnabled.Load = true;

            if (notification.ChangeEvent == ChangeNotificationEvent.ApprovalRequested && notification.ApprovalCycle.RemindersEnabled)
            {
                PendingApprovalRequestService.TrackApprovalRequestAsPending(approver, notification.ApprovalCycle, notificationMethod, notification.Change);
            }
        }
        
        /// <summary>
        /// Looks up a custom notice for this event and recipient kind with a full load span. When
        /// one exists, its subject and message have their tags replaced using the change and the
        /// notification message; blank texts are left unchanged. The result's IsNew tells callers
        /// whether a custom notice was found.
        /// </summary>
        private ChangeCustomNotification GetCustomNotification(ChangeNotification notification, IncidentNotificationRecipient recipient)
		{
            ChangeCustomNotification customNotice = ChangeCustomNotificationService.GetForEventTypeAndRecipient(new ChangeCustomNotificationLoadSpan(true), notification.ChangeEvent, recipient);

			if ( ! customNotice.IsNew )
			{
				using ( CorrespondenceProxyService proxyService = new CorrespondenceProxyService() )
				{
					string subjectText = customNotice.Subject;
					if ( subjectText.Trim().Length > 0 )
					{
						customNotice.Subject = proxyService.ReplaceTagsWithValues(
							notification.Change, subjectText, notification.Message );
					}
					
					string messageText = customNotice.Message;
					if ( messageText.Trim().Length > 0 )
					{
						customNotice.Message = proxyService.ReplaceTagsWithValues(
							notification.Change, messageText, notification.Message );
					}
				}
			}
			return customNotice;
		}

		/// <summary>
		/// Builds the HTML detail block from the selected flags, in a fixed order: customer
		/// details, heading, number, assignee, opened date, impact, urgency, priority,
		/// implementation date, reason, description, results, rep link, end-user link. Example:
		/// ChangeNumber | Link gives the heading, the number line and the rep link.
		/// </summary>
		private string RetrieveChangeDetailText(Fenvolia.cSupport.Entities.Change change, NotificationDetails details)
		{
			StringBuilder changeEventText = new StringBuilder();
			// The customer block needs both the flag and an existing customer, and it comes before
			// the heading.
			if ( ( NotificationDetails.CustomerDetails & details ) > 0 && ! change.Customer.IsNew )
			{
				changeEventText.AppendFormat(CHANGE_CUSTOMER_DETAILS_TEXT, change.Customer.DisplayName, change.Customer.Phone, change.Customer.EmailAddress);
			}

			// The heading is left out only when no flag is set or when Link is the only one. A set
			// holding only CustomerDetails on a change without a customer still prints the heading
			// with nothing under it.
			if ( details != NotificationDetails.Nothing && details != NotificationDetails.Link )
			{
				changeEventText.Append(CHANGE_DETAILS_TEXT);
			}
			if ( ( NotificationDetails.ChangeNumber & details ) > 0 )
			{
				changeEventText.AppendFormat(CHANGE_DETAILS_NUMBER_TEXT, change.Number);
			}
			if ( ( NotificationDetails.Assignee & details ) > 0 )
			{
				// A new assignee prints as "Unassigned" rather than an empty name.
				changeEventText.AppendFormat(CHANGE_DETAILS_ASSIGNEE_TEXT, change.Assignee.IsNew ? "Unassigned" : change.Assignee.DisplayName );
			}
			if ( ( NotificationDetails.DateTimeOpened & details ) > 0 )
			{
				// CreatedDate is formatted with default DateTime formatting, so the date and time
				// both appear.
				changeEventText.AppendFormat(CHANGE_DETAILS_DATETIMEOPENED_TEXT, change.CreatedDate );
			}
			if ( ( NotificationDetails.Impact & details ) > 0 )
			{
				changeEventText.AppendFormat(CHANGE_DETAILS_IMPACT_TEXT, change.Impact.Name );
			}
			if ( ( NotificationDetails.Urgency & details ) > 0 )
			{
				changeEventText.AppendFormat(CHANGE_DETAILS_URGENCY_TEXT, change.Urgency.Name );
			}
			if ( ( NotificationDetails.Priority & details ) > 0 )
			{
				changeEventText.AppendFormat(CHANGE_DETAILS_PRIORITY_TEXT, change.Priority.ToString() );
			}
			// DateTime.MinValue counts as "not implemented yet", so that line is left out.
			if ((NotificationDetails.ActualImplementationDate & details) > 0 && change.ActualImplementationDate != DateTime.MinValue)
			{
				changeEventText.AppendFormat(CHANGE_DETAILS_AID_TEXT, change.ActualImplementationDate);
			}
			if ((NotificationDetails.Reason & details) > 0 )
			{
				changeEventText.AppendFormat(CHANGE_REASON_TEXT, change.Reason );
			}
			// Image tags are stripped by the helper first, and the result is HTML-escaped; an
			// empty description adds nothing.
			if ( ( NotificationDetails.Description & details ) > 0 && change.Description != String.Empty )
			{
				changeEventText.AppendFormat( CHANGE_DESCRIPTION_TEXT, Fenvolia.Web.HtmlUtility.EscapeString( this.NotificationHelper.RemoveImageTags( change.Description ) ) );
			}
			// Results are inserted as stored when not empty; reason and results are not escaped
			// the way the description is.
			if ( ( NotificationDetails.Results & details ) > 0 && change.Results != String.Empty )
			{
				changeEventText.AppendFormat( CHANGE_RESULTS_TEXT, change.Results );
			}
			// The rep link and end-user link are separate flags; the end-user link also needs
			// EUDEnabled globally, and a set with both flags prints both links.
			if ( ( NotificationDetails.Link & details ) > 0 )
			{
				changeEventText.AppendFormat(VIEW_CHANGE_LINK, UriProvider.GetRepChangeUrl( change ));
			}
			if ( ( NotificationDetails.EUDLink & details ) > 0 && SysConfig.Global.EUDEnabled )
			{
				changeEventText.AppendFormat( VIEW_CHANGE_LINK, UriProvider.GetUserChangeUrl( change ) );
			}

			return changeEventText.ToString();
		}

        /// <summary>
        /// The time zone given here supplies the offset text printed in the escalation and
        /// auto-reassignment warning bodies.
        /// </summary>
        public void SendNotification(ChangeNotificationEvent notificationEvent, Change change, WorldTimeZoneInfo timezone)
		{
			ChangeNotification notification = GetNotification(change, notificationEvent);
            notification.CurrentRepTimeZone = timezone;
			SendNotification( notification );
		}

		/// <summary>
		/// The message goes into the templates and tag replacement; the sender address and the two
		/// booleans decide who GetWhoToNotify picks for the email-update events.
		/// </summary>
		public void SendNotification(ChangeNotificationEvent notificationEvent, Change change, string message, string emailSenderAddress, bool sendNotificationToSender, bool sendNotificationTypeIsToAssignee)
		{
			ChangeNotification notification = GetNotification(change, notificationEvent);
            notification.Message = message;
            notification.EmailSenderAddress = emailSenderAddress;
            notification.SendNotificationToAssignee = sendNotificationTypeIsToAssignee;
            notification.SendNotificationToSender = sendNotificationToSender;

			SendNotification( notification );
		}

		/// <summary>
		/// Main send path. It asks for every field the senders and templates read, works out the
		/// recipients, sends customer emails then rep emails, writes the history note to the
		/// approval or audit table, and throws one mail delivery exception listing failures.
		/// Nothing happens when the SMTP check fails.
		/// </summary>
		public void SendNotification(ChangeNotification notification)
		{
			if ( EmailService.IsSmtpServerAlive() )
			{
				// Replacing the buffer here means only this send's failures are reported at the
				// end.
				NotificationHelper.InnerErrorMessage = new StringBuilder();

				// These load requests are made before GetWhoToNotify reads the SLA and before the
				// senders read addresses; the whole SLA is requested because the who-to-notify
				// setting read depends on the event.
				notification.Change.EffectiveSla.LoadSpan.LoadAllProperties();
				notification.Change.LoadSpan.Status.Type.Load = true;
				notification.Change.Customer.LoadSpan.EmailAddress.Load = true;
				notification.Change.Customer.LoadSpan.DisplayName.Load = true;
				notification.Change.Customer.LoadSpan.Phone.Load = true;
				notification.Change.Author.LoadSpan.EmailAddress.Load = true;
				notification.Change.Assignee.LoadSpan.EmailAddress.Load = true;
				notification.Change.Assignee.LoadSpan.PagerAddress.Load = true;
				notification.Change.Assignee.LoadSpan.DisplayName.Load = true;
				notification.Change.Assignee.LoadSpan.FirstRepToNotify.EmailAddress.Load = true;
				notification.Change.Assignee.LoadSpan.SecondRepToNotify.EmailAddress.Load = true;
				notification.Change.LoadSpan.Reason.Load = true;
				notification.OldAssignee.LoadSpan.EmailAddress.Load = true;
				notification.OldAssignee.LoadSpan.PagerAddress.Load = true;
				notification.OldAssignee.LoadSpan.DisplayName.Load = true;
				notification.OldAssignee.LoadSpan.FirstRepToNotify.EmailAddress.Load = true;
				notification.OldAssignee.LoadSpan.SecondRepToNotify.EmailAddress.Load = true;
				notification.InitiatingSupportRep.LoadSpan.EmailAddress.Load = true;

                // Only the approval cycle's who-to-notify field for this event is requested.
                // ApprovalReminder has no case here; reminders are sent through
                // SendApprovalReminder, which does not pass through this method.
                switch ((long)notification.ChangeEvent)
                {
                    case ChangeNotificationEvent.ApprovalInitiated:
                        notification.ApprovalCycle.LoadSpan.WhoToNotifyOnInitiated.Load = true;
                        break;
                    case ChangeNotificationEvent.ApprovalRequested:
                        notification.ApprovalCycle.LoadSpan.WhoToNotifyOnRequest.Load = true;
                        break;
                    case ChangeNotificationEvent.ApprovalRequestApproved:
                        notification.ApprovalCycle.LoadSpan.WhoToNotifyOnRequestApproved.Load = true;
                        break;
                    case ChangeNotificationEvent.ApprovalRequestDeclined:
                        notification.ApprovalCycle.LoadSpan.WhoToNotifyOnRequestDeclined.Load = true;
                        break;
                    case ChangeNotificationEvent.ApprovalFinalApproval:
                        notification.ApprovalCycle.LoadSpan.WhoToNotifyOnFinalApproval.Load = true;
                        break;
                    case ChangeNotificationEvent.ApprovalFinalDecline:
                        notification.ApprovalCycle.LoadSpan.WhoToNotifyOnFinalDecline.Load = true;
                        break;
                    case ChangeNotificationEvent.ApprovalCommentsAdded:
                        notification.ApprovalCycle.LoadSpan.WhoToNotifyOnCommentAdded.Load = true;
                        break;
                    case ChangeNotificationEvent.ApprovalCanceled:
                        notification.ApprovalCycle.LoadSpan.WhoToNotifyOnCanceled.Load = true;
                        break;
                }

				// A None result skips sending and history, leaving only the error check.
				IncidentNotificationRecipient whoToNotify = GetWhoToNotify(notification);

				if (whoToNotify != IncidentNotificationRecipient.None)
				{
                    IncidentNotificationRecipient customersNotified = SendCustomerEmails(notification, whoToNotify);
                    IncidentNotificationRecipient supportRepsNotified = SendSupportRepEmails(notification, whoToNotify);

					if (customersNotified != IncidentNotificationRecipient.None || supportRepsNotified != IncidentNotificationRecipient.None)
					{
						// Unlike Send, this routes approval events to the approval history and the
						// rest to the audit history.
						AddNotificationsToHistory(notification, customersNotified, supportRepsNotified);
					}
				}

				// Checking the buffer's text for emptiness is the same test as Send's length
				// check; the header names the event and the notification's ChangeNumber.
				if (!String.IsNullOrEmpty(NotificationHelper.InnerErrorMessage.ToString()))
				{
                    NotificationHelper.InnerErrorMessage.Insert(0, String.Format( "Email was not sent to the following recipients for the {0} notification regarding change number {1}.{2}{2}",
                        notification.ChangeEvent.ToString(), notification.ChangeNumber, Environment.NewLine));

					throw new FenvoliaException(NotificationHelper.InnerErrorMessage.ToString(), ExceptionCodes.MAIL_DELIVERY_FAILURE);
				}
			}
		}

        /// <summary>
        /// Marks the change fields the templates, details and recipient lookups read, then builds a
        /// notification from the change: author, event, change, number, old and new assignee, and
        /// NextEscalationDate taken from the change's LastEscalationDate.
        /// </summary>
        public ChangeNotification GetNotification(Change change, ChangeNotificationEvent notificationEvent)
        {
            change.LoadSpan.EffectiveSla.Load = true;
            change.LoadSpan.Author.Load = true;
            change.LoadSpan.Category.Load = true;
            change.LoadSpan.Assignee.Load = true;
            change.LoadSpan.Assignee.FirstRepToNotify.EmailAddress.Load = true;
            change.LoadSpan.Assignee.SecondRepToNotify.EmailAddress.Load = true;

            change.LoadSpan.Customer.Load = true;
            change.LoadSpan.Customer.EmailAddress.Load = true;
            change.LoadSpan.Customer.DisplayName.Load = true;
            change.LoadSpan.Customer.Phone.Load = true;

            change.LoadSpan.Assets.Owners.Load = true;
            change.LoadSpan.Assets.Owners.EmailAddress.Load = true;
            change.LoadSpan.Assets.Owners.DisplayName.Load = true;
            change.LoadSpan.Assets.Owners.Phone.Load = true;

            change.LoadSpan.AssociatedIncidents.Customer.Load = true;
            change.LoadSpan.AssociatedIncidents.Customer.EmailAddress.Load = true;
            change.LoadSpan.AssociatedIncidents.Customer.DisplayName.Load = true;
            change.LoadSpan.AssociatedIncidents.Customer.Phone.Load = true;

            change.LoadSpan.Description.Load = true;
            change.LoadSpan.Number.Load = true;
            change.LoadSpan.CreatedDate.Load = true;
            change.LoadSpan.Priority.Load = true;
            change.LoadSpan.PreviousAssignee.Load = true;
            change.LoadSpan.Status.Type.Load = true;
            change.LoadSpan.Results.Load = true;
            change.LoadSpan.LastEscalationDate.Load = true;
            change.LoadSpan.Urgency.Name.Load = true;
            change.LoadSpan.Impact.Name.Load = true;
            change.LoadSpan.Reason.Load = true;
            change.LoadSpan.DueDate.Load = true;
            change.LoadSpan.ReviewDate.Load = true;
            change.LoadSpan.ScheduleImplementationDate.Load = true;
            change.LoadSpan.Attachments.Load = true;

            ChangeNotification notification = new ChangeNotification();
            notification.Author = change.Author;
            // Any exception while reading the current rep is swallowed, leaving
            // InitiatingSupportRep as the new notification holds it; the senders then skip no one
            // and the auto-reassignment templates take their no-rep paths.
            try
            {
                notification.InitiatingSupportRep = CurrentRepProxyService.SupportRepresentative;
            }
            catch { }
            notification.ChangeEvent = notificationEvent;
            notification.Change = change;
            notification.ChangeNumber = change.Number;
            change.LoadSpan.PreviousAssignee.Load = true;
            notification.OldAssignee = change.PreviousAssignee;
            notification.Assignee = change.Assignee;
            notification.NextEscalationDate = change.LastEscalationDate;

            return notification;
        }

        /// <summary>
        /// Builds the base notification and adds the approval fields: notification order, acting
        /// approver, overrider, cycle, comment and the approver list the approval blocks of both
        /// senders loop over. The result is meant for SendNotification.
        /// </summary>
        public ChangeNotification GetApprovalNotification(Change change, Fenvolia.cSupport.Entities.ChangeNotificationEvent notificationEvent, ApprovalCycleNotificationOrderType approvalNotificationOrder, Fenvolia.cSupport.Entities.IApprover approver, Fenvolia.cSupport.Entities.SupportRepresentative overrider, Fenvolia.cSupport.Entities.ApprovalCycle approvalCycle, string comment, List<IApprover> approvers)
        {
            ChangeNotification notification = GetNotification(change, notificationEvent);
            notification.ApprovalCycleNotificationOrder = approvalNotificationOrder;
            notification.ApprovalApprover = approver;
            notification.ApprovalApproverOverrider = overrider;
            notification.ApprovalCycle = approvalCycle;
            notification.ApprovalComment = comment;
            notification.Approvers = approvers;

            return notification;
        }

		#endregion Shared Methods

		#region Private Methods

		/// <summary>
		/// Maps the event to its recipient flags: most events read a setting on the change's
		/// effective SLA, approval events read the approval cycle, and ApprovalReminder reuses the
		/// request setting. The email-update events decide from the notification's own flags.
		/// </summary>
		public IncidentNotificationRecipient GetWhoToNotify(ChangeNotification notification)
		{
			IncidentNotificationRecipient whoToNotify = IncidentNotificationRecipient.None;

			switch ((long)notification.ChangeEvent)
			{
                case ChangeNotificationEvent.WorkHistoryAdded:
                    whoToNotify = notification.Change.EffectiveSla.ChangeWorkHistoryAddWhoToNotify;
                    break;
                case ChangeNotificationEvent.CustomerWorkHistoryAdded:
                    whoToNotify = notification.Change.EffectiveSla.ChangeCustomerWorkHistoryAddWhoToNotify;
                    break;
                case ChangeNotificationEvent.CreationBySupportRep:
                    whoToNotify = notification.Change.EffectiveSla.ChangeCreationWhoToNotify;
                    break;
                case ChangeNotificationEvent.CreationByCustomer:
                    whoToNotify = notification.Change.EffectiveSla.ChangeCustomerCreationWhoToNotify;
                    break;
                case ChangeNotificationEvent.ReassignmentBySupportRep:
                    whoToNotify = notification.Change.EffectiveSla.ChangeReassignmentWhoToNotify;
                    break;
                case ChangeNotificationEvent.ClosureBySupportRep:
                    whoToNotify = notification.Change.EffectiveSla.ChangeClosedWhoToNotify;
                    break;
				case ChangeNotificationEvent.ScheduledImpDateReminder:
					whoToNotify = notification.Change.EffectiveSla.ScheduledImplementationWarningWhoToNotify;
					break;
				case ChangeNotificationEvent.ScheduledImpDateEscalated:
					whoToNotify = notification.Change.EffectiveSla.ScheduledImplementationWhoToNotify;
					break;
				case ChangeNotificationEvent.ReviewDateReminder:
					whoToNotify = notification.Change.EffectiveSla.ReviewWarningWhoToNotify;
					break;
				case ChangeNotificationEvent.ReviewDateEscalated:
					whoToNotify = notification.Change.EffectiveSla.ReviewWhoToNotify;
					break;
				case ChangeNotificationEvent.DueToReminder:
					whoToNotify = notification.Change.EffectiveSla.DueWarningWhoToNotify;
					break;
				case ChangeNotificationEvent.DueEscalated:
					whoToNotify = notification.Change.EffectiveSla.DueWhoToNotify;
					break;
				case ChangeNotificationEvent.ResultsRecorded:
					whoToNotify = notification.Change.EffectiveSla.ResultsRecordedWhoToNotify;
					break;
				case ChangeNotificationEvent.ChangeAutoReassignWarning:
					whoToNotify = notification.Change.EffectiveSla.ChangeFirstAutoRouteWarningWhoToNotify;
					break;
				case ChangeNotificationEvent.ChangeAutoReassigned:
					whoToNotify = notification.Change.EffectiveSla.ChangeFirstAutoRouteWhoToNotify;
					break;
				case ChangeNotificationEvent.Change2ndAutoReassignWarning:
					whoToNotify = notification.Change.EffectiveSla.ChangeSecondAutoRouteWarningWhoToNotify;
					break;
				case ChangeNotificationEvent.Change2ndAutoReassigned:
					whoToNotify = notification.Change.EffectiveSla.ChangeSecondAutoRouteWhoToNotify;
					break;
				case ChangeNotificationEvent.Change3ndAutoReassignWarning:
					whoToNotify = notification.Change.EffectiveSla.ChangeThirdAutoRouteWarningWhoToNotify;
					break;
				case ChangeNotificationEvent.Change3ndAutoReassigned:
					whoToNotify = notification.Change.EffectiveSla.ChangeThirdAutoRouteWhoToNotify;
					break;
				case ChangeNotificationEvent.Change4ndAutoReassignWarning:
					whoToNotify = notification.Change.EffectiveSla.ChangeFourthAutoRouteWarningWhoToNotify;
					break;
				case ChangeNotificationEvent.Change4ndAutoReassigned:
					whoToNotify = notification.Change.EffectiveSla.ChangeFourthAutoRouteWhoToNotify;
					break;
				case ChangeNotificationEvent.LowPriorityReminder:
					whoToNotify = notification.Change.EffectiveSla.ChangeLowPriorityWarningWhoToNotify;
					break;
                case ChangeNotificationEvent.LowPriorityEscalated:
					whoToNotify = notification.Change.EffectiveSla.ChangeLowPriorityWhoToNotify;
					break;
				case ChangeNotificationEvent.MediumPriorityReminder:
					whoToNotify = notification.Change.EffectiveSla.ChangeMediumPriorityWarningWhoToNotify;
					break;
                case ChangeNotificationEvent.MediumPriorityEscalated:
					whoToNotify = notification.Change.EffectiveSla.ChangeMediumPriorityWhoToNotify;
					break;
				case ChangeNotificationEvent.HighPriorityReminder:
					whoToNotify = notification.Change.EffectiveSla.ChangeHighPriorityWarningWhoToNotify;
					break;
                case ChangeNotificationEvent.HighPriorityEscalated:
					whoToNotify = notification.Change.EffectiveSla.ChangeHighPriorityWhoToNotify;
					break;
				case ChangeNotificationEvent.EmergPriorityReminder:
					whoToNotify = notification.Change.EffectiveSla.ChangeEmergencyPriorityWarningWhoToNotify;
					break;
				case ChangeNotificationEvent.EmergPriorityEscalated:
					whoToNotify = notification.Change.EffectiveSla.ChangeEmergencyPriorityWhoToNotify;
					break;
                case ChangeNotificationEvent.ApprovalInitiated:
                    whoToNotify = notification.ApprovalCycle.WhoToNotifyOnInitiated;
                    break;
                case ChangeNotificationEvent.ApprovalRequested:
                    whoToNotify = notification.ApprovalCycle.WhoToNotifyOnRequest;
                    break;
                case ChangeNotificationEvent.ApprovalReminder:
                    whoToNotify = notification.ApprovalCycle.WhoToNotifyOnRequest;
                    break;
                case ChangeNotificationEvent.ApprovalRequestApproved:
                    whoToNotify = notification.ApprovalCycle.WhoToNotifyOnRequestApproved;
                    break;
                case ChangeNotificationEvent.ApprovalRequestDeclined:
                    whoToNotify = notification.ApprovalCycle.WhoToNotifyOnRequestDeclined;
                    break;
                case ChangeNotificationEvent.ApprovalFinalApproval:
                    whoToNotify = notification.ApprovalCycle.WhoToNotifyOnFinalApproval;
                    break;
                case ChangeNotificationEvent.ApprovalFinalDecline:
                    whoToNotify = notification.ApprovalCycle.WhoToNotifyOnFinalDecline;
                    break;
                case ChangeNotificationEvent.ApprovalCommentsAdded:
                    whoToNotify = notification.ApprovalCycle.WhoToNotifyOnCommentAdded;
                    break;
                case ChangeNotificationEvent.ApprovalCanceled:
                    whoToNotify = notification.ApprovalCycle.WhoToNotifyOnCanceled;
                    break;
				case ChangeNotificationEvent.UpdatedViaEmail:
					// The assignee is notified when the caller asked for it or when the change
					// status type is Closed, whatever the caller passed.
					if (notification.SendNotificationToAssignee || notification.Change.Status.Type == ChangeStatusTypes.Closed)
					{
						whoToNotify = IncidentNotificationRecipient.IncidentAssignee;
					}
					break;
				case ChangeNotificationEvent.UpdatedViaEmailConfirmation:
					// The sender confirmation goes out only when the caller asked; the sender
					// block in SendCustomerEmails also needs a non-blank sender address.
					if (notification.SendNotificationToSender)
					{
						whoToNotify = IncidentNotificationRecipient.ChangeSender;
					}
					break;
                case ChangeNotificationEvent.ConvertedToOpen:
                    whoToNotify = notification.Change.EffectiveSla.ChangeConvertedWhoToNotify;
                    break;
                case ChangeNotificationEvent.ConvertedOpenWarning:
                    whoToNotify = notification.Change.EffectiveSla.ChangeConvertedWarningWhoToNotify;
                    break;
                case ChangeNotificationEvent.ChangeGeneratedPendingAssignment:
                    whoToNotify = notification.Change.EffectiveSla.ChangePendingAssignmentWhoToNotify;
                    break;
				// Any event with no case gets None, which makes the send methods skip sending and
				// history.
				default:
					whoToNotify = IncidentNotificationRecipient.None;
					break;
			}

			return whoToNotify;
		}
		#endregion Private Methods

		#region Public Static Methods

		/// <exception cref="System.ArgumentNullException">changeNotification is null</exception>
		/// <exception cref="System.ArgumentException">changeNotification is not valid</exception>
		public static void Delete( ChangeNotification changeNotification )
		{
			// Validates the entity, then lets the provider remove it; the provider is disposed
			// when the call returns or throws.
			ValidateEntity( changeNotification, "changeNotification" );

			using ( ChangeNotificationProvider provider = new ChangeNotificationProvider() )
			{
				provider.Delete( changeNotification );
			}
		}
		#endregion //Public Static Methods

        /// <summary>
        /// Sends a reminder to the given <paramref name="recipient"/> requesting approval of the given <paramref name="change"/>.
        /// </summary>
        /// <param name="change">The change that is in pending approval and will be sent in the reminder</param>
        /// <param name="recipient">A user that has been requested to approve the change</param>
        /// <param name="deliveryMethod">Determines which notification (page or email) will be used to send this reminder</param>
        public void SendApprovalReminder(Change change, IApprover recipient, ApprovalRequestDeliveryMethod deliveryMethod)
        {
            // Sends one approval reminder to one approver and always writes an audit note, even
            // when nothing was sent. It skips the SMTP check, the error buffer reset and the
            // recipient lookup. The customer fields are requested because the customer detail
            // block in the reminder templates reads them.
            ChangeNotification notification = GetNotification(change, ChangeNotificationEvent.ApprovalReminder);
            notification.Change.Customer.LoadSpan.EmailAddress.Load = true;
            notification.Change.Customer.LoadSpan.DisplayName.Load = true;
            notification.Change.Customer.LoadSpan.Phone.Load = true;

            IncidentNotificationRecipient customersNotified = IncidentNotificationRecipient.None;
            IncidentNotificationRecipient supportRepsNotified = IncidentNotificationRecipient.None;

            // A recipient that is neither a customer nor a rep leaves both flag sets at None, and
            // the history note then holds only the sent-to text.
            if (recipient is Customer)
            {
                customersNotified = SendCustomerApprovalReminder(notification, recipient);
            }
            else if (recipient is SupportRepresentative)
            {
                supportRepsNotified = SendSupportRepApprovalReminder(notification, recipient, deliveryMethod);
            }

            AddNotificationsToHistory(notification, customersNotified, supportRepsNotified);
        }

        /// <summary>
        /// The delivery method picks both the address (pager or email) and the flag used as the
        /// template recipient kind; the flag is returned only when the helper reports success. A
        /// method other than Page or Email leaves the address empty and the flag None.
        /// </summary>
        private IncidentNotificationRecipient SendSupportRepApprovalReminder(ChangeNotification notification, IApprover recipient, ApprovalRequestDeliveryMethod deliveryMethod)
        {
            Email email = null;
            IncidentNotificationRecipient supportRepsNotified = IncidentNotificationRecipient.None;
            string emailAddress = string.Empty;
            SupportRepresentative notifiee = (SupportRepresentative)recipient;

            if (deliveryMethod == ApprovalRequestDeliveryMethod.Page)
            {
                supportRepsNotified = IncidentNotificationRecipient.ApprovalRequestForPageApprovalTypeSent;
                emailAddress = notifiee.PagerAddress;
            }
            else if (deliveryMethod == ApprovalRequestDeliveryMethod.Email)
            {
                supportRepsNotified = IncidentNotificationRecipient.ApprovalRequestForEmailApprovalTypeSent;
                emailAddress = notifiee.EmailAddress;
            }

            email = GetSupportRepEmail(notification, supportRepsNotified);
            email.To = emailAddress;
            if (NotificationHelper.SendEmail(email, notifiee.DisplayName, supportRepsNotified))
            {
                return supportRepsNotified;
            }
            return IncidentNotificationRecipient.None;
        }

        /// <summary>
        /// Customer reminders always use the customer email approval type for the template and
        /// return it only when the send succeeds; the address is lowercased and trimmed.
        /// </summary>
        private IncidentNotificationRecipient SendCustomerApprovalReminder(ChangeNotification notification, IApprover recipient)
        {
            Email email = null;
            Customer notifiee = (Customer)recipient;
            IncidentNotificationRecipient customersNotified = IncidentNotificationRecipient.ApprovalRequestForCustomerEmailApprovalTypeSent;

            email = GetCustomerEmail(notification, customersNotified);
            email.To = notifiee.EmailAddress.ToLower().Trim();

            bool wasSent = NotificationHelper.SendEmail(email, notifiee.DisplayName, customersNotified);

            customersNotified = wasSent ? IncidentNotificationRecipient.ApprovalRequestForCustomerEmailApprovalTypeSent : IncidentNotificationRecipient.None;
            return customersNotified;
        }
    }
}
