/*
 * Builds and sends purchase notification emails and also loads, fills, saves and deletes stored
 * notification entities through a provider. GetNotification or GetApprovalNotification marks the
 * purchase fields to load and wraps them in a PurchaseNotification. SendNotification then picks
 * recipient flags with GetWhoToNotify and runs SendCustomerEmails followed by
 * SendSupportRepEmails. Each of these builds messages with GetCustomerEmail or GetSupportRepEmail,
 * which use a custom template when one exists and built-in text plus RetrievePurchaseDetailText
 * otherwise. The flags of whoever was reached become a history note. The lazily created
 * NotificationServiceHelper sends each email and gathers failure text in InnerErrorMessage;
 * SendNotification resets that buffer and turns it into one exception after all sends.
 */
using System;
using System.Text;
using System.Collections.Generic;

using Fenvolia.cSupport.Providers;
using Fenvolia.cSupport.DomainObjects;
using Fenvolia.cSupport.Utilities;
using Fenvolia.Exceptions;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Data.Proxy;
using Config = Fenvolia.cSupport.Data.Proxy.Config;
using ID = Fenvolia.cSupport.Entities.IncidentNotificationRecipient;
using SupportRepresentative = Fenvolia.cSupport.Entities.SupportRepresentative;
using Fenvolia.cSupport.Enums;

namespace Fenvolia.cSupport.Services
{
  /// <summary>
  /// Provides PurchaseNotification service features
  /// </summary>
  public class PurchaseNotificationService : ServiceBase
  {
    #region Constants
    private const string EMAIL_ERROR_MESSAGE = "Unable to send email to ({1}, {2}) for {3} notification.{0}Reason: {4}{0}";
    private const string EMAIL_LOOP_MESSAGE = "Email was not sent to ({1}, {2} ) for {3} notification.{0}Reason: The address has been flagged for causing an email loop.{0}";
    private const string EMAIL_GLOBAL_REPLY_TO_MESSAGE = "Email was not sent to ({1}, {2} ) for {3} notification.{0}Reason: The address is the same as the configured email notification reply-to address.{0}";
    /// <summary>
    /// {0} receives "for " and {1} the recipient text, or both receive empty strings when the
    /// recipient is "Unassigned". For recipient R the subject reads "… Purchase Request Created for
    /// R.", and for "Unassigned" it ends "Created ." with the two slots empty.
    /// </summary>
    private const string INITIAL_PURCHASE_REQUEST_SAVE_REP_SUBJECT = "[iSupport] Purchase Request Created {0}{1}.";
    /// <summary>
    /// {0} receives either "for " plus the recipient or "on " plus the purchase CreatedDate, so the
    /// sentence reads "created for R." or "created on &lt;date&gt;.".
    /// </summary>
    private const string INITIAL_PURCHASE_REQUEST_SAVE_REP_BODY = "This purchase request was created {0}.";
    private const string INITIAL_PURCHASE_REQUEST_SAVE_CUST_SUBJECT = "[iSupport] Purchase Request Created {0}{1}.";
    private const string INITIAL_PURCHASE_REQUEST_SAVE_CUST_BODY = "This purchase request was created {0}.";
    private const string ITEMS_MARKED_RECEIVED_REP_SUBJECT = "[iSupport] Items Received for {0} {1}";
    private const string ITEMS_MARKED_RECEIVED_REP_BODY = "The following items have been received for {0} {1}.<br /><br />{2}";
    private const string ITEMS_MARKED_RECEIVED_CUST_SUBJECT = "[iSupport] Items Received for {0} {1}";
    private const string ITEMS_MARKED_RECEIVED_CUST_BODY = "The following items have been received for {0} {1}.<br /><br />{2}";
    /// <summary>
    /// {0} is the purchase Title and {1} its Number. In the body, {2} is filled from
    /// notification.Message as the old status and {3} from the purchase's current Status.Label.
    /// </summary>
    private const string PURCHASE_ORDER_STATUS_CHANGE_REP_SUBJECT = "[iSupport] {0} {1} Status Change";
    private const string PURCHASE_ORDER_STATUS_CHANGE_REP_BODY = "The status of {0} {1} has changed from {2} to {3}.";
    private const string PURCHASE_ORDER_STATUS_CHANGE_CUST_SUBJECT = "[iSupport] {0} {1} Status Change";
    private const string PURCHASE_ORDER_STATUS_CHANGE_CUST_BODY = "The status of {0} {1} has changed from {2} to {3}.";
    private const string All_ITEMS_RECEIVED_REP_SUBJECT = "[iSupport] All Items Received for {0} {1}";
    private const string All_ITEMS_RECEIVED_REP_BODY = "All items have been received for {0} {1}.";
    private const string All_ITEMS_RECEIVED_CUST_SUBJECT = "[iSupport] All Items Received for {0} {1}";
    private const string All_ITEMS_RECEIVED_CUST_BODY = "All items have been received for {0} {1}.";
    private const string EMAIL_UPDATED_CUST_SUBJECT = "[iSupport] Acknowledgment of Email Regarding {0} No {1}";
    /// <summary>
    /// {0} appears twice, so the Title fills both the "regarding" phrase and "The {0} has been
    /// updated".
    /// </summary>
    private const string EMAIL_UPDATED_CUST_BODY = "This email is in response to your email regarding {0} number {1}.<P>The {0} has been updated with the information in your email.";
    private const string EMAIL_UPDATED_REP_SUBJECT = "Update Regarding {0} Number {1}";
    /// <summary>
    /// The builders fill {0} with the HTML-encoded sender address and {1} with
    /// notification.Message, which is inserted as given.
    /// </summary>
    private const string EMAIL_UPDATED_REP_BODY = "Update submitted by {0} via Email:<p> {1} ";
    private const string WORK_HISTORY_ADDED_CUST_SUBJECT = "[iSupport] Work History Added to {0} {1}";
    /// <summary>
    /// {0} is the initiating rep's display name, {1} and {2} the Title and Number, and {3} the
    /// message after two line breaks.
    /// </summary>
    private const string WORK_HISTORY_ADDED_CUST_BODY = "{0} added the following work history for {1} {2}.<br /><br />{3}";
    private const string WORK_HISTORY_ADDED_REP_SUBJECT = "[iSupport] Work History Added to {0} {1}";
    private const string WORK_HISTORY_ADDED_REP_BODY = "{0} added the following work history for {1} {2}.<br /><br />{3}";

    /// <summary>
    /// Approval Email Messages
    /// </summary>
    private const string APPROVAL_INITIATED_SUBJECT = "  [iSupport] Approval Initiated for {0} {1}";
    private const string APPROVAL_INITIATED_BODY = "{0} {1} is currently in the approval process.";
    private const string APPROVAL_REQUESTED_SUBJECT = " [iSupport] {0} {1}\u00A0Requires Your Approval";
    private const string APPROVAL_REQUESTED_BODY = "{0} {1} requires your approval.";
    private const string APPROVAL_REQUEST_APPROVED_SUBJECT = " [iSupport] {0} {1} Approval Request Approved";
    private const string APPROVAL_REQUEST_APPROVED_BODY = "{0} approved {1} {2}.";
    /// <summary>
    /// In the override forms, {0} is the rep who acted and {3} is the approver on whose behalf the
    /// request was approved or declined.
    /// </summary>
    private const string APPROVAL_REQUEST_APPROVED_OVERRIDE_BODY = "{0} approved {1} {2} for {3}.";
    private const string APPROVAL_REQUEST_DECLINED_SUBJECT = "[iSupport] {0} {1} Approval Request Declined";
    private const string APPROVAL_REQUEST_DECLINED_BODY = "{0} declined {1} {2}.";
    private const string APPROVAL_REQUEST_DECLINED_OVERRIDE_BODY = "{0} declined {1} {2} for {3}.";
    private const string APPROVAL_FINAL_APPROVAL_SUBJECT = " [iSupport] {0} {1} Approved";
    private const string APPROVAL_FINAL_APPROVAL_BODY = "{0} {1} has been approved.";
    private const string APPROVAL_FINAL_DECLINE_SUBJECT = "[iSupport] {0} {1} Declined";
    private const string APPROVAL_FINAL_DECLINE_BODY = "{0} {1} has been declined.";
    private const string APPROVAL_COMMENTS_ADDED_SUBJECT = "[iSupport] {0} {1} Approver Comments";
    private const string APPROVAL_COMMENTS_ADDED_BODY = "{0} provided comment for {1} {2}. ";
    private const string APPROVAL_CANCELED_SUBJECT = "[iSupport] {0} {1} Approval Process Cancelled";
    /// <summary>
    /// The body has no closing period, because the cancel case appends either " by &lt;name&gt;."
    /// or "." after it.
    /// </summary>
    private const string APPROVAL_CANCELED_BODY = "The {0} approval cycle for {1} {2} has been cancelled";
    private const string APPROVAL_REMINDER_SUBJECT = "[iSupport] {0} {1} Approval Reminder";
    private const string APPROVAL_REMINDER_BODY = "Attention: {0} {1} requires your approval.";

    /// <summary>
    /// Details text
    /// </summary>
    private const string PURCHASE_DETAILS_TEXT = "<b>{0} Details</b>";
    /// <summary>
    /// Every detail line begins with &lt;br /&gt;, so the lines stack under the bold heading in the
    /// order RetrievePurchaseDetailText appends them, not in flag order.
    /// </summary>
    private const string PURCHASE_DETAILS_NUMBER_TEXT = "<br />Number: {0}";
    private const string PURCHASE_DETAILS_DATETIMEOPENED_TEXT = "<br />Date/Time Opened: {0}";
    private const string PURCHASE_DETAILS_REQUESTED_BY_TEXT = "<br />Requested By: {0}";
    private const string PURCHASE_DETAILS_RECIPIENT_TEXT = "<br />Recipient: {0}";
    private const string PURCHASE_DETAILS_TOTAL_AMOUNT_TEXT = "<br />Total Amount: {0}";
    private const string PURCHASE_DETAILS_BILL_TO_TEXT = "<br />Bill To: {0}";
    private const string PURCHASE_DETAILS_VENDOR_TEXT = "<br />Vendor(s): {0}";
    private const string PURCHASE_SHORT_DESCRIPTION_TEXT = "<p><b>Description</b><br />{0}";
    private const string PURCHASE_COMMENTS_TEXT = "<p><b>Comments</b><br />{0}";
    /// <summary>
    /// {1} is used twice, once as the href and once as the visible link text; {0} is the purchase
    /// Title.
    /// </summary>
    private const string VIEW_PURCHASE_LINK = "<p>Click the following link to view this {0}:<br /><a href=\"{1}\">{1}</a>.";
    #endregion

    #region Notification Helper Property/Field
    /// <summary>
    /// Created on first use and kept for the life of this service instance. Its InnerErrorMessage
    /// buffer therefore carries over between sends until SendNotification replaces it.
    /// </summary>
    private NotificationServiceHelper _notificationHelper;
    private NotificationServiceHelper NotificationHelper
    {
      get
      {
        // Lazy creation on first access; a second call returns the same helper, so the error
        // buffer is shared by every send made through this instance.
        if (_notificationHelper == null)
        {
          _notificationHelper = new NotificationServiceHelper();
        }
        return _notificationHelper;
      }
    }
    #endregion

    #region Public Methods
    #region Get
    /// <summary>
    /// Gets an PurchaseNotification entity per the identifier.
    /// </summary>
    /// <param name="identifier">Identfier to use to search for an PurchaseNotification entity.</param>
    /// <param name="loadSpan">PurchaseNotification load span that specifies aspects of the PurchaseNotification entity to load.</param>
    /// <returns>A PurchaseNotification entity.</returns>
    public static PurchaseNotification Get(int identifier, PurchaseNotificationLoadSpan loadSpan)
    {
      // Both checks run before the provider is opened, so a bad identifier or missing load span
      // fails without touching the data source.
      ValidateIdentifier(identifier);
      ValidateLoadSpan(loadSpan, "loadSpan");

      PurchaseNotification purchaseNotification = null;

      // The provider is disposed right after the read. The related Purchase, Author and
      // InitiatingSupportRep are then filled only when their load span state is Loaded, the entity
      // is not new, and LoadProperties is set; otherwise they keep whatever the provider put
      // there.
      using (PurchaseNotificationProvider provider = new PurchaseNotificationProvider())
        purchaseNotification = provider.Get(identifier, loadSpan);

      // Fill the Purchase
      if (purchaseNotification.LoadSpan.Purchase.State == LoadSpanState.Loaded &&
          purchaseNotification.Purchase.IsNew == false && purchaseNotification.LoadSpan.Purchase.LoadProperties)
        PurchaseService.Fill(purchaseNotification.Purchase);

      // Fill the Author
      if (purchaseNotification.LoadSpan.Author.State == LoadSpanState.Loaded &&
          !purchaseNotification.Author.IsNew && purchaseNotification.LoadSpan.Author.LoadProperties)
        SupportRepresentativeService.Fill(purchaseNotification.Author);

      // Fill the Initiating Support Rep
      if (purchaseNotification.LoadSpan.InitiatingSupportRep.State == LoadSpanState.Loaded &&
          !purchaseNotification.InitiatingSupportRep.IsNew && purchaseNotification.LoadSpan.InitiatingSupportRep.LoadProperties)
        SupportRepresentativeService.Fill(purchaseNotification.InitiatingSupportRep);
      return purchaseNotification;
    }

    #endregion

    #region Fill
    /// <summary>
    /// Refreshes wtih the applicable persisted property values for the entity per the load span the entity was created with.
    /// </summary>
    /// <param name="purchaseNotification">PurchaseNotification to fill</param>
    internal static void Fill(PurchaseNotification purchaseNotification)
    {
      // Fill only refreshes values the entity's own load span asks for. When LoadProperties is
      // false the provider is never opened and the entity is left untouched.
      ValidateEntity(purchaseNotification, "purchaseNotification");

      if (purchaseNotification.LoadSpan.LoadProperties)
      {
        using (PurchaseNotificationProvider provider = new PurchaseNotificationProvider())
          provider.Fill(purchaseNotification);
      }
    }
    #endregion

    #region Save
    /// <summary>
    /// Saves an PurchaseNotification entity to the iSupport data source and refreshes the entity.
    /// </summary>
    /// <param name="purchaseNotification">PurchaseNotification to save.</param>
    public static void Save(PurchaseNotification purchaseNotification)
    {
      // Unlike Get, Fill and Delete, this call passes false as the third argument to
      // ValidateEntity.
      ValidateEntity(purchaseNotification, "purchaseNotification", false);

      // An entity with no dirty fields is neither inserted nor updated, so saving an unchanged
      // entity is a no-op.
      if (!purchaseNotification.LoadSpan.IsDirty)
        return;

      // Validate entity properties
      if (purchaseNotification.IsNew)
      {
        // A new notification must have DateCreated, PurchaseEvent and Purchase explicitly assigned
        // (state Dirty). Otherwise an ArgumentException is thrown before any provider is opened.
        if (purchaseNotification.LoadSpan.DateCreated.State != LoadSpanState.Dirty)
          throw new ArgumentException("The field is required and must be assigned a value.", "purchaseNotification.DateCreated");

        if (purchaseNotification.LoadSpan.PurchaseEvent.State != LoadSpanState.Dirty)
          throw new ArgumentException("The field is required and must be assigned a value.", "PurchaseEvent");

        if (purchaseNotification.LoadSpan.Purchase.State != LoadSpanState.Dirty)
          throw new ArgumentException("The field is required and must be assigned a value.", "Purchase");
      }

      using (PurchaseNotificationProvider provider = new PurchaseNotificationProvider())
      {
        // IsNew alone picks between insert and update, so the same method serves both creation and
        // later edits.
        if (purchaseNotification.IsNew)
          provider.Insert(purchaseNotification);
        else
          provider.Update(purchaseNotification);
      }
      // This runs only after the provider call returns. If the insert or update throws, the load
      // span's dirty states are left as they were.
      UpdateDirtyLoadSpanStatuses(purchaseNotification.LoadSpan);
    }

    #endregion

    #region Delete
    /// <summary>
    /// Deletes the persisted copy of a PurchaseNotification entity from the iSupport data source.
    /// </summary>
    /// <param name="purchaseNotification">PurchaseNotification to delete.</param>
    public static void Delete(PurchaseNotification purchaseNotification)
    {
      ValidateEntity(purchaseNotification, "purchaseNotification");

      using (PurchaseNotificationProvider provider = new PurchaseNotificationProvider())
        provider.Delete(purchaseNotification);
    }

    #endregion

    #region Private Methods
    /// <summary>
    /// Routes the history note by event. The eight approval events go to the approval history and
    /// every other event goes to the audit history. PurchaseApprovalCycleReminder has no case here,
    /// so it falls to the default branch and is written to the audit history.
    /// </summary>
    private void AddNotificationsToHistory(PurchaseNotification notification, ID customersNotified, ID supportRepsNotified)
    {
      switch ((int)notification.PurchaseEvent)
      {
        case PurchaseNotificationEvent.PurchaseApprovalCycleInitiated:
        case PurchaseNotificationEvent.PurchaseApprovalRequestNotification:
        case PurchaseNotificationEvent.PurchaseApprovalRequestApproved:
        case PurchaseNotificationEvent.PurchaseApprovalRequestDeclined:
        case PurchaseNotificationEvent.PurchaseApprovalCycleApproved:
        case PurchaseNotificationEvent.PurchaseApprovalCycleDenied:
        case PurchaseNotificationEvent.PurchaseApprovalRequestCommentsUpdated:
        case PurchaseNotificationEvent.PurchaseApprovalCycleCancelled:
          AddNotificationNoteToApprovalHistory(notification, customersNotified, supportRepsNotified);
          break;
        default:
          AddNotificationNoteToAuditHistory(notification, customersNotified, supportRepsNotified);
          break;
      }
    }

    /// <summary>
    /// Builds a note such as "- Final Approval" followed by the helper's list of who was notified.
    /// It saves the note as approval history keyed by notification.PurchaseNumber, with a new
    /// SupportRepresentative as owner and the current local time.
    /// </summary>
    private void AddNotificationNoteToApprovalHistory(PurchaseNotification notification, ID customersNotified, ID supportRepsNotified)
    {
      StringBuilder note = new StringBuilder("- ");
      switch ((int)notification.PurchaseEvent)
      {
        case PurchaseNotificationEvent.PurchaseApprovalCycleInitiated:
          note.Append("Approval Initiated");
          break;
        case PurchaseNotificationEvent.PurchaseApprovalRequestNotification:
          note.Append("Approval Request");
          break;
        case PurchaseNotificationEvent.PurchaseApprovalRequestApproved:
          note.Append("Request Approved");
          break;
        case PurchaseNotificationEvent.PurchaseApprovalRequestDeclined:
          note.Append("Request Declined");
          break;
        case PurchaseNotificationEvent.PurchaseApprovalCycleApproved:
          note.Append("Final Approval");
          break;
        case PurchaseNotificationEvent.PurchaseApprovalCycleDenied:
          note.Append("Final Decline");
          break;
        case PurchaseNotificationEvent.PurchaseApprovalRequestCommentsUpdated:
          note.Append("Comments Added");
          break;
        case PurchaseNotificationEvent.PurchaseApprovalCycleCancelled:
          note.Append("Approval Cancelled");
          break;
      }
      // The sent-to list is built from the two flag sets, so only recipients whose bit was set
      // after a send (or a skipped duplicate) appear in the note.
      note.Append(NotificationHelper.GetNotificationSentToList(customersNotified, supportRepsNotified));
      PurchaseApprovalHistoryService.Save(new PurchaseApprovalHistory
      {
        CreatedDate = DateTime.Now,
        PurchaseNumber = notification.PurchaseNumber,
        Owner = new SupportRepresentative(),
        Entry = note.ToString()
      });
    }

    /// <summary>
    /// Audit-history counterpart. It keys the entry by notification.Purchase.Number rather than
    /// notification.PurchaseNumber and gives the owner as SupportRepresentative(0).
    /// </summary>
    private void AddNotificationNoteToAuditHistory(PurchaseNotification notification, ID customersNotified, ID supportRepsNotified)
    {
      StringBuilder note = new StringBuilder("- ");
      switch ((int)notification.PurchaseEvent)
      {
        case PurchaseNotificationEvent.PurchaseRequestInitialSave:
          note.Append("Initial Purchase Request Save");
          break;
        case PurchaseNotificationEvent.PurchaseOrderItemsReceived:
          note.Append("Items Marked as Received");
          break;
        case PurchaseNotificationEvent.PurchaseOrderStatusChange:
          note.Append("Purchase Order Status Change");
          break;
        case PurchaseNotificationEvent.PurchaseOrderAllItemsReceived:
          note.Append("All Items Marked as Received");
          break;
        case PurchaseNotificationEvent.WorkHistoryAdded:
          note.Append("Work History Added");
          break;
        // Events with no label, such as the approval reminder, produce a note that is just "- "
        // followed by the sent-to list.
        default: note.Append(string.Empty);
          break;
      }
      note.Append(NotificationHelper.GetNotificationSentToList(customersNotified, supportRepsNotified));
      PurchaseAuditHistoryService.Save(new PurchaseAuditHistory
      {
        CreatedDate = DateTime.Now,
        Entry = note.ToString(),
        Owner = new SupportRepresentative(0),
        PurchaseNumber = notification.Purchase.Number
      });
    }

    /// <summary>
    /// Emails support representatives for every rep flag set in whoToNotify and returns the flags
    /// of those reached; the local variable is named customersNotified but holds rep flags. Each
    /// single-recipient block follows the same steps: test the flag, require an existing (not new)
    /// rep, skip the rep whose normalized address equals the initiating rep's, build the message
    /// for that recipient type, send it, and set the bit when SendEmail returns true.
    /// </summary>
    private ID SendSupportRepEmails(PurchaseNotification notification, ID whoToNotify)
    {
      ID customersNotified = 0;
      Email supportRepEmail = null;
      string toEmailAddress = string.Empty;

      // These start as new, empty objects so that a recipient type that was never looked up counts
      // as "no custom template" in the comparisons below.
      PurchaseCustomNotification custom1 = new PurchaseCustomNotification();
      PurchaseCustomNotification custom2 = new PurchaseCustomNotification();
      PurchaseCustomNotification custom3 = new PurchaseCustomNotification();


      // Addresses are lower-cased and trimmed before comparing. When there is no initiating rep
      // the value stays empty, and the empty check in each block then lets every recipient
      // through.
      string initiatingRepEmailAddress = string.Empty;
      if (!notification.InitiatingSupportRep.IsNew)
        initiatingRepEmailAddress = notification.InitiatingSupportRep.EmailAddress.ToLower().Trim();

      if ((whoToNotify & ID.RepAuthor) > 0 && !notification.Purchase.Author.IsNew)
      {
        toEmailAddress = notification.Purchase.Author.EmailAddress.ToLower().Trim();
        if (initiatingRepEmailAddress == string.Empty || toEmailAddress != initiatingRepEmailAddress)
        {
          // The email is built per recipient type because GetSupportRepEmail looks up the custom
          // template for that type. The shared variable is then only retargeted through To.
          supportRepEmail = GetSupportRepEmail(notification, ID.RepAuthor);
          supportRepEmail.To = toEmailAddress;
          if (NotificationHelper.SendEmail(supportRepEmail, notification.Purchase.Author.DisplayName, ID.RepAuthor))
            customersNotified |= ID.RepAuthor;
        }
      }

      if ((whoToNotify & ID.RepRequestedBy) > 0 && !notification.Purchase.RepRequestedBy.IsNew)
      {
        toEmailAddress = notification.Purchase.RepRequestedBy.EmailAddress.ToLower().Trim();
        if (initiatingRepEmailAddress == string.Empty || toEmailAddress != initiatingRepEmailAddress)
        {
          supportRepEmail = GetSupportRepEmail(notification, ID.RepRequestedBy);
          supportRepEmail.To = toEmailAddress;

          // This second lookup uses a default load span and is kept only for the later comparisons
          // in the recipient and bill-to blocks. The template actually sent was already loaded
          // inside GetSupportRepEmail.
          custom1 = PurchaseCustomNotificationService.GetForEventTypeAndRecipient(new PurchaseCustomNotificationLoadSpan(), notification.PurchaseEvent, ID.RepRequestedBy);
          if (NotificationHelper.SendEmail(supportRepEmail, notification.Purchase.RepRequestedBy.DisplayName, ID.RepRequestedBy))
            customersNotified |= ID.RepRequestedBy;
        }
      }

      if ((whoToNotify & ID.RepRecipient) > 0 && !notification.Purchase.RepRecipient.IsNew)
      {
        toEmailAddress = notification.Purchase.RepRecipient.EmailAddress.ToLower().Trim();
        if (initiatingRepEmailAddress == string.Empty || toEmailAddress != initiatingRepEmailAddress)
        {
          supportRepEmail = GetSupportRepEmail(notification, ID.RepRecipient);
          supportRepEmail.To = toEmailAddress;

          custom2 = PurchaseCustomNotificationService.GetForEventTypeAndRecipient(new PurchaseCustomNotificationLoadSpan(), notification.PurchaseEvent, ID.RepRecipient);
          // True when the requested-by flag is set, the purchase's customer requested-by exists,
          // and requested-by and recipient either both lack a custom template or both have one and
          // compare equal with ==. In that case no email is sent to the recipient, but its bit is
          // still set. Example: flags RepRequestedBy|RepRecipient, a customer requested-by present
          // and no templates for either type gives true, so RepRecipient is recorded without a
          // send.
          bool customRequestMessageWillBeUsed = (whoToNotify & ID.RepRequestedBy) > 0 && !notification.Purchase.CustomerRequestedBy.IsNew && 
                                         (custom1.IsNew && custom2.IsNew || !custom1.IsNew && !custom2.IsNew && custom1 == custom2);

          // The && short-circuits, so SendEmail runs only when the flag is false. The else branch
          // records the bit without sending.
          if (!customRequestMessageWillBeUsed && NotificationHelper.SendEmail(supportRepEmail, notification.Purchase.RepRecipient.DisplayName, ID.RepRecipient))
            customersNotified |= ID.RepRecipient;
          else if(customRequestMessageWillBeUsed)
            customersNotified |= ID.RepRecipient;
        }
      }
      if ((whoToNotify & ID.RepBillTo) > 0 && !notification.Purchase.RepBillTo.IsNew)
      {
        toEmailAddress = notification.Purchase.RepBillTo.EmailAddress.ToLower().Trim();
        if (initiatingRepEmailAddress == string.Empty || toEmailAddress != initiatingRepEmailAddress)
        {
          supportRepEmail = GetSupportRepEmail(notification, ID.RepBillTo);
          supportRepEmail.To = toEmailAddress;

          custom3 = PurchaseCustomNotificationService.GetForEventTypeAndRecipient(new PurchaseCustomNotificationLoadSpan(), notification.PurchaseEvent, ID.RepBillTo);
          // The same rule as the recipient block, applied to bill-to against requested-by. The &=
          // that follows also requires the recipient pairing, so a bill-to send is skipped only
          // when both conditions hold.
          bool customRequestMessageWillBeUsed = (whoToNotify & ID.RepRequestedBy) > 0 && !notification.Purchase.CustomerRequestedBy.IsNew && 
                                         (custom1.IsNew && custom3.IsNew || !custom1.IsNew && !custom3.IsNew && custom1 == custom3);
          customRequestMessageWillBeUsed &= (whoToNotify & ID.RepRecipient) > 0 && !notification.Purchase.CustomerRecipient.IsNew &&
                                    (custom2.IsNew && custom3.IsNew || !custom2.IsNew && !custom3.IsNew && custom2 == custom3);

          if (!customRequestMessageWillBeUsed && NotificationHelper.SendEmail(supportRepEmail, notification.Purchase.RepBillTo.DisplayName, ID.RepBillTo))
            customersNotified |= ID.RepBillTo;
          else if(customRequestMessageWillBeUsed)
            customersNotified |= ID.RepBillTo;
        }
      }

      // One message is built for all vendor reps, and only its To changes per product. A rep
      // linked to several products receives one email per product, and the bit is set if at least
      // one send succeeded.
      if ((whoToNotify & ID.RepVendor) > 0 && notification.Purchase.PurchaseProducts.Count > 0)
      {
        bool created = false;
        supportRepEmail = GetSupportRepEmail(notification, ID.RepVendor);
        foreach (PurchaseProduct purchaseProduct in notification.Purchase.PurchaseProducts)
        {
          if (!purchaseProduct.VendorProduct.SupportRepresentative.IsNew)
          {
            supportRepEmail.To = purchaseProduct.VendorProduct.SupportRepresentative.EmailAddress.ToLower().Trim();
            if (NotificationHelper.SendEmail(supportRepEmail, purchaseProduct.VendorProduct.SupportRepresentative.DisplayName, ID.RepVendor))
              created = true;
          }
        }
        if (created)
        {
          if ((customersNotified & ID.RepVendor) <= 0)
            customersNotified |= ID.RepVendor;
        }
      }

      // Only approvers that are SupportRepresentative objects are emailed here. Customer approvers
      // in the same list are handled by SendCustomerEmails.
      if ((whoToNotify & ID.RepAllApprovers) > 0 && notification.Approvers.Count > 0)
      {
        bool created = false;
        supportRepEmail = GetSupportRepEmail(notification, ID.RepAllApprovers);
        foreach (IApprover approver in notification.Approvers)
        {
          if (approver is SupportRepresentative)
          {
            supportRepEmail.To = approver.EmailAddress.ToLower().Trim();
            if (NotificationHelper.SendEmail(supportRepEmail, approver.DisplayName, ID.RepAllApprovers))
              created = true;
          }
        }
        if (created)
        {
          if ((customersNotified & ID.RepAllApprovers) <= 0)
            customersNotified |= ID.RepAllApprovers;
        }
      }
      // With TogetherAll, every rep approver receives both the email-variant and the page-variant
      // message, if both flags are set. With InOrder, only the first approver in the list is
      // contacted. Any other order value sends neither.
      if (notification.ApprovalCycleNotificationOrder == ApprovalCycleNotificationOrderType.TogetherAll)
      {
        if ((whoToNotify & ID.RepApprovalEmail) > 0 && notification.Approvers.Count > 0)
        {
          bool created = false;
          supportRepEmail = GetSupportRepEmail(notification, ID.RepApprovalEmail);
          foreach (IApprover approver in notification.Approvers)
          {
            if (approver is SupportRepresentative)
            {
              supportRepEmail.To = approver.EmailAddress.ToLower().Trim();
              if (NotificationHelper.SendEmail(supportRepEmail, approver.DisplayName, ID.RepApprovalEmail))
              {
                created = true;
                // Tracking for reminders happens only after a successful send.
                // TrackApprovalRequestForReminders itself acts only for the approval-request event
                // when the cycle has reminders enabled.
                TrackApprovalRequestForReminders(approver, notification, ApprovalRequestDeliveryMethod.Email);
              }
            }
          }
          if (created)
            customersNotified |= ID.RepApprovalEmail;
        }

        if ((whoToNotify & ID.RepApprovalPage) > 0 && notification.Approvers.Count > 0)
        {
          bool created = false;
          supportRepEmail = GetSupportRepEmail(notification, ID.RepApprovalPage);
          foreach (IApprover approver in notification.Approvers)
          {
            if (approver is SupportRepresentative)
            {
              supportRepEmail.To = approver.EmailAddress.ToLower().Trim();
              // The page variant is still addressed to the approver's EmailAddress; only the
              // template chosen for RepApprovalPage differs from the email variant.
              if (NotificationHelper.SendEmail(supportRepEmail, approver.DisplayName, ID.RepApprovalPage))
              {
                created = true;
                TrackApprovalRequestForReminders(approver, notification, ApprovalRequestDeliveryMethod.Page);
              }
            }
          }
          if (created)
            customersNotified |= ID.RepApprovalPage;
        }
      }
      else if (notification.ApprovalCycleNotificationOrder == ApprovalCycleNotificationOrderType.InOrder)
      {
        // InOrder reaches only Approvers[0], and only when it is a SupportRepresentative. If the
        // first approver is a customer, nothing is sent from this method and SendCustomerEmails
        // handles it.
        if ((whoToNotify & ID.RepApprovalEmail) > 0 && notification.Approvers.Count > 0 && notification.Approvers[0] is SupportRepresentative)
        {
          IApprover recievingApprover = notification.Approvers[0];
          supportRepEmail = GetSupportRepEmail(notification, ID.RepApprovalEmail);
          supportRepEmail.To = recievingApprover.EmailAddress.ToLower().Trim();
          if (NotificationHelper.SendEmail(supportRepEmail, recievingApprover.DisplayName, ID.RepApprovalEmail))
          {
            customersNotified |= ID.RepApprovalEmail;
            TrackApprovalRequestForReminders(recievingApprover, notification, ApprovalRequestDeliveryMethod.Email);
          }
        }
        if ((whoToNotify & ID.RepApprovalPage) > 0 && notification.Approvers.Count > 0 && notification.Approvers[0] is SupportRepresentative)
        {
          IApprover recievingApprover = notification.Approvers[0];
          supportRepEmail = GetSupportRepEmail(notification, ID.RepApprovalPage);
          supportRepEmail.To = recievingApprover.EmailAddress.ToLower().Trim();
          if (NotificationHelper.SendEmail(supportRepEmail, recievingApprover.DisplayName, ID.RepApprovalPage))
          {
            customersNotified |= ID.RepApprovalPage;
            TrackApprovalRequestForReminders(recievingApprover, notification, ApprovalRequestDeliveryMethod.Page);
          }
        }
      }
      
      // RepAssignedTo reuses the recipient's address, the RepRecipient template and the
      // RepRecipient bit, so the history lists the assignee as the recipient. The initiating-rep
      // skip still applies.
      if ((whoToNotify & ID.RepAssignedTo) > 0 && !notification.Purchase.RepRecipient.IsNew)
      {
        toEmailAddress = notification.Purchase.RepRecipient.EmailAddress.ToLower().Trim();
        if (initiatingRepEmailAddress == string.Empty || toEmailAddress != initiatingRepEmailAddress)
        {
          supportRepEmail = GetSupportRepEmail(notification, ID.RepRecipient);
          supportRepEmail.To = toEmailAddress;
          if (NotificationHelper.SendEmail(supportRepEmail, notification.Purchase.RepRecipient.DisplayName, ID.RepRecipient))
            customersNotified |= ID.RepRecipient;
        }
      }

      return customersNotified;
    }

    /// <summary>
    /// Builds one rep email from the reply-to address. A custom template for this event and
    /// recipient type supplies priority, subject, body and attachments. Otherwise the subject and
    /// body come from the constants for the event, followed by an optional approval comment and the
    /// detail block chosen through the details flags.
    /// </summary>
    private Email GetSupportRepEmail(PurchaseNotification notification, ID recipientType)
    {
      // Stays 0 for events without a case below, such as EmailUpdateAcknowledgment. Those events
      // also leave subject null and fall back to the generic subject.
      NotificationDetails details = 0;
      Email Email = new Email();
      Email.From = Config.SysConfig.Global.DefaultOutboundEmailAccount.OutboundReplyToAddress;

      PurchaseCustomNotification custom = GetCustomNotification(notification, recipientType);
      if (!custom.IsNew)
      {
        // The Guid is assigned before the attachments are copied, so the copied attachments are
        // tied to this particular email object.
        Email.Guid = Guid.NewGuid();
        Email.Priority = custom.DeliveryPriority;
        Email.Subject = custom.Subject;
        Email.Body = custom.Message;
        CorrespondenceAttachmentCollectionService.CopyCustomNoticationAttachments(custom, Email.Guid, notification.Purchase);
      }
      else
      {
        string subject = null;

        StringBuilder body = new StringBuilder("<html><body>");
        switch ((int)notification.PurchaseEvent)
        {
          case PurchaseNotificationEvent.PurchaseRequestInitialSave:
            // The literal "Unassigned" decides the phrasing. With recipient R, the subject gets
            // "for R", the body says "created for R." and OpenedBy is added to the details. With
            // "Unassigned", both subject slots are empty, the body uses "on" and CreatedDate, and
            // only the PurchaseRequest details are shown.
            subject = string.Format(INITIAL_PURCHASE_REQUEST_SAVE_REP_SUBJECT,
                                    notification.Purchase.Recipient != "Unassigned" ?
                                    "for " : string.Empty,
                                    notification.Purchase.Recipient != "Unassigned" ?
                                    notification.Purchase.Recipient : string.Empty);
            body.AppendFormat(INITIAL_PURCHASE_REQUEST_SAVE_REP_BODY, notification.Purchase.Recipient != "Unassigned" ?
                                "for " + notification.Purchase.Recipient : "on " + notification.Purchase.CreatedDate);
            details = notification.Purchase.Recipient != "Unassigned" ?
              NotificationDetails.PurchaseRequest | NotificationDetails.OpenedBy : NotificationDetails.PurchaseRequest;
            break;

          case PurchaseNotificationEvent.WorkHistoryAdded:
            subject = string.Format(WORK_HISTORY_ADDED_REP_SUBJECT, notification.Purchase.Title, notification.Purchase.Number);
            // The body names the initiating rep, which GetNotification sets from the current rep
            // session when one is available.
            body.AppendFormat(WORK_HISTORY_ADDED_REP_BODY, notification.InitiatingSupportRep.DisplayName, notification.Purchase.Title, notification.Purchase.Number, notification.Message);
            details = NotificationDetails.WorkHistNotification;
            break;

          case PurchaseNotificationEvent.PurchaseOrderItemsReceived:
            subject = string.Format(ITEMS_MARKED_RECEIVED_REP_SUBJECT, notification.Purchase.Title, notification.Purchase.Number);
            body.AppendFormat(ITEMS_MARKED_RECEIVED_REP_BODY, notification.Purchase.Title, notification.Purchase.Number, notification.Message);
            details = NotificationDetails.WorkHistNotification;
            break;

          case PurchaseNotificationEvent.PurchaseOrderStatusChange:
            subject = string.Format(PURCHASE_ORDER_STATUS_CHANGE_REP_SUBJECT, notification.Purchase.Title, notification.Purchase.Number);
            // notification.Message fills the "from" slot and the purchase's current Status.Label
            // fills the "to" slot, so callers pass the old status label as the message.
            body.AppendFormat(PURCHASE_ORDER_STATUS_CHANGE_REP_BODY, notification.Purchase.Title, notification.Purchase.Number, notification.Message, notification.Purchase.Status.Label);
            details = NotificationDetails.WorkHistNotification;
            break;

          case PurchaseNotificationEvent.PurchaseOrderAllItemsReceived:
            subject = string.Format(All_ITEMS_RECEIVED_REP_SUBJECT, notification.Purchase.Title, notification.Purchase.Number);
            body.AppendFormat(All_ITEMS_RECEIVED_REP_BODY, notification.Purchase.Title, notification.Purchase.Number);
            details = NotificationDetails.WorkHistNotification;
            break;

          case PurchaseNotificationEvent.UpdateMadeViaEmail:
            subject = string.Format(EMAIL_UPDATED_REP_SUBJECT, notification.Purchase.Title, notification.Purchase.Number);
            // Only the sender address is HTML-encoded; the message is placed into the body as
            // given.
            body.AppendFormat(EMAIL_UPDATED_REP_BODY, System.Net.WebUtility.HtmlEncode(notification.EmailSenderAddress), notification.Message);
            details = NotificationDetails.WorkHistNotification;
            break;

          case PurchaseNotificationEvent.PurchaseApprovalCycleInitiated:
            subject = string.Format(APPROVAL_INITIATED_SUBJECT, notification.Purchase.Title, notification.Purchase.Number);
            body.AppendFormat(APPROVAL_INITIATED_BODY, notification.Purchase.Title, notification.Purchase.Number);
            details = NotificationDetails.WorkHistNotification;
            break;
          case PurchaseNotificationEvent.PurchaseApprovalRequestNotification:
            subject = string.Format(APPROVAL_REQUESTED_SUBJECT, notification.Purchase.Title, notification.Purchase.Number);
            body.AppendFormat(APPROVAL_REQUESTED_BODY, notification.Purchase.Title, notification.Purchase.Number);
            details = NotificationDetails.WorkHistNotification;
            break;
          case PurchaseNotificationEvent.PurchaseApprovalRequestApproved:
            subject = string.Format(APPROVAL_REQUEST_APPROVED_SUBJECT, notification.Purchase.Title, notification.Purchase.Number);
            // ApprovalApproverOverrider is read through IsNew, so it must be a non-null object. A
            // new (empty) overrider selects the plain body, and any other overrider selects the
            // "for <approver>" override wording.
            if (notification.ApprovalApproverOverrider.IsNew)
              body.AppendFormat(APPROVAL_REQUEST_APPROVED_BODY, notification.ApprovalApprover.DisplayName, notification.Purchase.Title, notification.Purchase.Number);
            else
              body.AppendFormat(APPROVAL_REQUEST_APPROVED_OVERRIDE_BODY, notification.ApprovalApproverOverrider.DisplayName, notification.Purchase.Title, notification.Purchase.Number, notification.ApprovalApprover.DisplayName);
            details = NotificationDetails.WorkHistNotification;
            break;
          case PurchaseNotificationEvent.PurchaseApprovalRequestDeclined:
            subject = string.Format(APPROVAL_REQUEST_DECLINED_SUBJECT, notification.Purchase.Title, notification.Purchase.Number);
            if (notification.ApprovalApproverOverrider.IsNew)
              body.AppendFormat(APPROVAL_REQUEST_DECLINED_BODY, notification.ApprovalApprover.DisplayName, notification.Purchase.Title, notification.Purchase.Number);
            else
              body.AppendFormat(APPROVAL_REQUEST_DECLINED_OVERRIDE_BODY, notification.ApprovalApproverOverrider.DisplayName, notification.Purchase.Title, notification.Purchase.Number, notification.ApprovalApprover.DisplayName);
            details = NotificationDetails.WorkHistNotification;
            break;
          case PurchaseNotificationEvent.PurchaseApprovalCycleApproved:
            subject = string.Format(APPROVAL_FINAL_APPROVAL_SUBJECT, notification.Purchase.Title, notification.Purchase.Number);
            body.AppendFormat(APPROVAL_FINAL_APPROVAL_BODY, notification.Purchase.Title, notification.Purchase.Number);
            details = NotificationDetails.WorkHistNotification;
            break;
          case PurchaseNotificationEvent.PurchaseApprovalCycleDenied:
            subject = string.Format(APPROVAL_FINAL_DECLINE_SUBJECT, notification.Purchase.Title, notification.Purchase.Number);
            body.AppendFormat(APPROVAL_FINAL_DECLINE_BODY, notification.Purchase.Title, notification.Purchase.Number);
            details = NotificationDetails.WorkHistNotification;
            break;
          case PurchaseNotificationEvent.PurchaseApprovalRequestCommentsUpdated:
            subject = string.Format(APPROVAL_COMMENTS_ADDED_SUBJECT, notification.Purchase.Title, notification.Purchase.Number);
            body.AppendFormat(APPROVAL_COMMENTS_ADDED_BODY, notification.ApprovalApprover.DisplayName, notification.Purchase.Title, notification.Purchase.Number);
            details = NotificationDetails.WorkHistNotification;
            break;
          case PurchaseNotificationEvent.PurchaseApprovalCycleCancelled:
            subject = string.Format(APPROVAL_CANCELED_SUBJECT, notification.Purchase.Title, notification.Purchase.Number);
            body.AppendFormat(APPROVAL_CANCELED_BODY, notification.ApprovalCycle.Name, notification.Purchase.Title, notification.Purchase.Number);
            // An approver Identifier above zero adds " by <name>."; otherwise only "." closes the
            // sentence.
            if (notification.ApprovalApprover.Identifier > 0)
              body.AppendFormat(" by {0}.", notification.ApprovalApprover.DisplayName);
            else
              body.Append(".");
            details = NotificationDetails.WorkHistNotification;
            break;
          case PurchaseNotificationEvent.PurchaseApprovalCycleReminder:
            // The reminder uses notification.PurchaseNumber rather than Purchase.Number;
            // GetNotification sets both from the same value. Total is added, so the detail block
            // also shows the total amount.
            subject = string.Format(APPROVAL_REMINDER_SUBJECT, notification.Purchase.Title, notification.PurchaseNumber);
            body.AppendFormat(APPROVAL_REMINDER_BODY, notification.Purchase.Title, notification.PurchaseNumber);
            details = NotificationDetails.WorkHistNotification | NotificationDetails.Total;
            break;
        }
        // The approval comment is appended for any event whenever it is non-empty, without HTML
        // encoding.
        if (!String.IsNullOrEmpty(notification.ApprovalComment))
          body.AppendFormat("<p>Comment: {0}<p>", notification.ApprovalComment);

        // The detail block follows the event text and the optional comment, wrapped in paragraph
        // tags.
        body.AppendFormat("<p>{0}<p>", RetrievePurchaseDetailText(notification.Purchase, details));
        
        Email.Priority = EmailPriority.Normal;
        // A null or empty subject, which happens for events with no case above, falls back to the
        // generic notification subject.
        if (subject != null && subject.Length > 0)
          Email.Subject = subject;
        else
          Email.Subject = "[iSupport] Notification";

        Email.Body = body.ToString();
      }
      return Email;
    }

    /// <summary>
    /// Sets the RemindersEnabled load flag before reading RemindersEnabled so the value gets
    /// loaded. Only the approval-request event records a pending request, so approval emails sent
    /// for any other event, including reminders, are not tracked again.
    /// </summary>
    private static void TrackApprovalRequestForReminders(IApprover approver, PurchaseNotification notification,
                                                         ApprovalRequestDeliveryMethod notificationMethod)
    {
      notification.ApprovalCycle.LoadSpan.RemindersEnabled.Load = true;
      if (notification.PurchaseEvent == PurchaseNotificationEvent.PurchaseApprovalRequestNotification &&
          notification.ApprovalCycle.RemindersEnabled)
      {
        PendingApprovalRequestService.TrackApprovalRequestAsPending(approver, notification.ApprovalCycle,
                                                                    notificationMethod, notification.Purchase);
      }
    }

    /// <summary>
    /// Customer-side counterpart of SendSupportRepEmails, and it runs first. It has no
    /// initiating-rep skip, and for approvals it sends only the email variant. Recipient and
    /// bill-to use the same suppression rule against requested-by as the rep side.
    /// </summary>
    private ID SendCustomerEmails(PurchaseNotification notification, ID whoToNotify)
    {
      ID customersNotified = 0;
      Email customerEmail = null;
      PurchaseCustomNotification custom1 = new PurchaseCustomNotification();
      PurchaseCustomNotification custom2 = new PurchaseCustomNotification();
      PurchaseCustomNotification custom3 = new PurchaseCustomNotification();

      if ((whoToNotify & ID.CustRequestedBy) > 0 && !notification.Purchase.CustomerRequestedBy.IsNew)
      {
        customerEmail = GetCustomerEmail(notification, ID.CustRequestedBy);
        customerEmail.To = notification.Purchase.CustomerRequestedBy.EmailAddress.ToLower().Trim();

        // Kept only for the comparisons in the recipient and bill-to blocks; the message itself
        // was built inside GetCustomerEmail.
        custom1 = PurchaseCustomNotificationService.GetForEventTypeAndRecipient(new PurchaseCustomNotificationLoadSpan(), notification.PurchaseEvent, ID.CustRequestedBy);
        if (NotificationHelper.SendEmail(customerEmail, notification.Purchase.CustomerRequestedBy.DisplayName, ID.CustRequestedBy))
          customersNotified |= ID.CustRequestedBy;
      }

      if ((whoToNotify & ID.CustRecipient) > 0 && !notification.Purchase.CustomerRecipient.IsNew)
      {
        customerEmail = GetCustomerEmail(notification, ID.CustRecipient);
        customerEmail.To = notification.Purchase.CustomerRecipient.EmailAddress.ToLower().Trim();

        custom2 = PurchaseCustomNotificationService.GetForEventTypeAndRecipient(new PurchaseCustomNotificationLoadSpan(), notification.PurchaseEvent, ID.CustRecipient);
        // True when requested-by is flagged and exists and both types either lack templates or
        // share an equal one. The recipient is then recorded as notified without an email of its
        // own.
        bool customRequestMessageWillBeUsed = (whoToNotify & ID.CustRequestedBy) > 0 && !notification.Purchase.CustomerRequestedBy.IsNew && 
                                         (custom1.IsNew && custom2.IsNew || !custom1.IsNew && !custom2.IsNew && custom1 == custom2);
        if (!customRequestMessageWillBeUsed && NotificationHelper.SendEmail(customerEmail, notification.Purchase.CustomerRecipient.DisplayName, ID.CustRecipient))
          customersNotified |= ID.CustRecipient;
        else if (customRequestMessageWillBeUsed)
          customersNotified |= ID.CustRecipient;
      }

      if ((whoToNotify & ID.CustBillTo) > 0 && !notification.Purchase.CustomerBillTo.IsNew)
      {
        customerEmail = GetCustomerEmail(notification, ID.CustBillTo);
        customerEmail.To = notification.Purchase.CustomerBillTo.EmailAddress.ToLower().Trim();

        custom3 = PurchaseCustomNotificationService.GetForEventTypeAndRecipient(new PurchaseCustomNotificationLoadSpan(), notification.PurchaseEvent, ID.CustBillTo);
        bool customRequestMessageWillBeUsed = (whoToNotify & ID.CustRequestedBy) > 0 && !notification.Purchase.CustomerRequestedBy.IsNew && 
                                         (custom1.IsNew && custom3.IsNew || !custom1.IsNew && !custom3.IsNew && custom1 == custom3);
        customRequestMessageWillBeUsed &= (whoToNotify & ID.CustRecipient) > 0 && !notification.Purchase.CustomerRecipient.IsNew &&
                                    (custom2.IsNew && custom3.IsNew || !custom2.IsNew && !custom3.IsNew && custom2 == custom3);

        if (!customRequestMessageWillBeUsed && NotificationHelper.SendEmail(customerEmail, notification.Purchase.CustomerBillTo.DisplayName, ID.CustBillTo))
          customersNotified |= ID.CustBillTo;
        else if (customRequestMessageWillBeUsed)
          customersNotified |= ID.CustBillTo;
      }

      // One message is reused for every vendor customer. A customer linked to several products is
      // emailed once per product.
      if ((whoToNotify & ID.CustVendor) > 0 && notification.Purchase.PurchaseProducts.Count > 0)
      {
        bool created = false;
        customerEmail = GetCustomerEmail(notification, ID.CustVendor);
        foreach (PurchaseProduct purchaseProduct in notification.Purchase.PurchaseProducts)
        {
          if (!purchaseProduct.VendorProduct.Customer.IsNew)
          {
            customerEmail.To = purchaseProduct.VendorProduct.Customer.EmailAddress.ToLower().Trim();
            if (NotificationHelper.SendEmail(customerEmail, purchaseProduct.VendorProduct.Customer.DisplayName, ID.CustVendor))
              created = true;
          }
        }
        if (created)
          customersNotified |= ID.CustVendor;
      }

      // Customer approvers get the CustApprover message whatever the notification order; rep
      // approvers are skipped here.
      if ((whoToNotify & ID.CustApprover) > 0 && notification.Approvers.Count > 0)
      {
        bool created = false;
        customerEmail = GetCustomerEmail(notification, ID.CustApprover);
        foreach (IApprover approver in notification.Approvers)
        {
          if (approver is Customer)
          {
            customerEmail.To = approver.EmailAddress.ToLower().Trim();
            if (NotificationHelper.SendEmail(customerEmail, approver.DisplayName, ID.CustApprover))
              created = true;
          }
        }
        if (created)
          customersNotified |= ID.CustApprover;
      }
      // For customers, TogetherAll sends only the approval email variant to every customer
      // approver. InOrder contacts only Approvers[0], and only when it is a Customer.
      if (notification.ApprovalCycleNotificationOrder == ApprovalCycleNotificationOrderType.TogetherAll)
      {
        if ((whoToNotify & ID.CustApprovalEmail) > 0 && notification.Approvers.Count > 0)
        {
          bool created = false;
          customerEmail = GetCustomerEmail(notification, ID.CustApprovalEmail);
          foreach (IApprover approver in notification.Approvers)
          {
            if (approver is Customer)
            {
              customerEmail.To = approver.EmailAddress.ToLower().Trim();
              if (NotificationHelper.SendEmail(customerEmail, approver.DisplayName, ID.CustApprovalEmail))
              {
                created = true;
                TrackApprovalRequestForReminders(approver, notification, ApprovalRequestDeliveryMethod.Email);
              }
            }
          }
          if (created)
            customersNotified |= ID.CustApprovalEmail;
        }
      }
      else if (notification.ApprovalCycleNotificationOrder == ApprovalCycleNotificationOrderType.InOrder)
      {
        if ((whoToNotify & ID.CustApprovalEmail) > 0 && notification.Approvers.Count > 0 && notification.Approvers[0] is Customer)
        {
          IApprover recievingApprover = notification.Approvers[0];
          customerEmail = GetCustomerEmail(notification, ID.CustApprovalEmail);
          customerEmail.To = recievingApprover.EmailAddress.ToLower().Trim();
          if (NotificationHelper.SendEmail(customerEmail, recievingApprover.DisplayName, ID.CustApprovalEmail))
          {
            customersNotified |= ID.CustApprovalEmail;
            TrackApprovalRequestForReminders(recievingApprover, notification, ApprovalRequestDeliveryMethod.Email);
          }
        }
      }
      // The rep flag RepAssignedTo also triggers a customer send here, using the CustRecipient
      // template and bit. For UpdateMadeViaEmail, where GetWhoToNotify returns only RepAssignedTo,
      // both the rep recipient and the customer recipient are emailed.
      if ((whoToNotify & ID.RepAssignedTo) > 0 && !notification.Purchase.CustomerRecipient.IsNew)
      {
        customerEmail = GetCustomerEmail(notification, ID.CustRecipient);
        customerEmail.To = notification.Purchase.CustomerRecipient.EmailAddress.ToLower().Trim();
        if (NotificationHelper.SendEmail(customerEmail, notification.Purchase.CustomerRecipient.DisplayName, ID.CustRecipient))
          customersNotified |= ID.CustRecipient;
      }

      // EmailSenderAddress must be non-null, because Trim runs before the flag test. The send goes
      // to the address exactly as given, with an empty display name.
      if (notification.EmailSenderAddress.Trim() != string.Empty && (whoToNotify & ID.CustUpdater) > 0)
      {
        customerEmail = GetCustomerEmail(notification, ID.CustUpdater);
        customerEmail.To = notification.EmailSenderAddress;
        if (NotificationHelper.SendEmail(customerEmail, string.Empty, ID.CustUpdater))
          customersNotified |= ID.CustUpdater;
      }
      return customersNotified;
    }

    /// <summary>
    /// Same structure as GetSupportRepEmail, but the details use the WithRecipient variants, which
    /// add the end-user link. It reuses the _REP_ subject and body constants, whose text matches
    /// the _CUST_ ones. It also handles EmailUpdateAcknowledgment, which the rep builder does not.
    /// </summary>
    private Email GetCustomerEmail(PurchaseNotification notification, ID recipientType)
    {
      NotificationDetails details = 0;
      Email Email = new Email();
      Email.From = Config.SysConfig.Global.DefaultOutboundEmailAccount.OutboundReplyToAddress;

      PurchaseCustomNotification custom = GetCustomNotification(notification, recipientType);
      if (!custom.IsNew)
      {
        Email.Priority = custom.DeliveryPriority;
        Email.Subject = custom.Subject;
        Email.Body = custom.Message;
        Email.Guid = Guid.NewGuid();
        CorrespondenceAttachmentCollectionService.CopyCustomNoticationAttachments(custom, Email.Guid, notification.Purchase);
      }
      else
      {
        string subject = null;

        StringBuilder body = new StringBuilder("<html><body>");
        switch ((int)notification.PurchaseEvent)
        {
          case PurchaseNotificationEvent.PurchaseRequestInitialSave:
            subject = string.Format(INITIAL_PURCHASE_REQUEST_SAVE_REP_SUBJECT,
                                    notification.Purchase.Recipient != "Unassigned" ?
                                    "for " : string.Empty,
                                    notification.Purchase.Recipient != "Unassigned" ?
                                    notification.Purchase.Recipient : string.Empty);
            body.AppendFormat(INITIAL_PURCHASE_REQUEST_SAVE_REP_BODY, notification.Purchase.Recipient != "Unassigned" ?
                                "for " + notification.Purchase.Recipient : "on " + notification.Purchase.CreatedDate);
            // The rep-link bit is cleared and the end-user-link bit added. Example:
            // PurchaseRequest & ~AllowedSectionLink keeps every other PurchaseRequest section,
            // then AllowedWithRecipient and, for an assigned purchase, OpenedBy are OR-ed back in.
            details = notification.Purchase.Recipient != "Unassigned" ?
              (NotificationDetails.PurchaseRequest & ~NotificationDetails.AllowedSectionLink) | NotificationDetails.AllowedWithRecipient | NotificationDetails.OpenedBy :
              (NotificationDetails.PurchaseRequest & ~NotificationDetails.AllowedSectionLink) | NotificationDetails.AllowedWithRecipient;
            break;

          case PurchaseNotificationEvent.WorkHistoryAdded:
            subject = string.Format(WORK_HISTORY_ADDED_REP_SUBJECT, notification.Purchase.Title, notification.Purchase.Number);
            body.AppendFormat(WORK_HISTORY_ADDED_REP_BODY, notification.InitiatingSupportRep.DisplayName, notification.Purchase.Title, notification.Purchase.Number, notification.Message);
            details = NotificationDetails.WorkHistNotificationWithRecipient;
            break;

          case PurchaseNotificationEvent.PurchaseOrderItemsReceived:
            subject = string.Format(ITEMS_MARKED_RECEIVED_REP_SUBJECT, notification.Purchase.Title, notification.Purchase.Number);
            body.AppendFormat(ITEMS_MARKED_RECEIVED_REP_BODY, notification.Purchase.Title, notification.Purchase.Number, notification.Message);
            details = NotificationDetails.WorkHistNotificationWithRecipient;
            break;

          case PurchaseNotificationEvent.PurchaseOrderStatusChange:
            subject = string.Format(PURCHASE_ORDER_STATUS_CHANGE_REP_SUBJECT, notification.Purchase.Title, notification.Purchase.Number);
            body.AppendFormat(PURCHASE_ORDER_STATUS_CHANGE_REP_BODY, notification.Purchase.Title, notification.Purchase.Number, notification.Message, notification.Purchase.Status.Label);
            details = NotificationDetails.WorkHistNotificationWithRecipient;
            break;

          case PurchaseNotificationEvent.PurchaseOrderAllItemsReceived:
            subject = string.Format(All_ITEMS_RECEIVED_REP_SUBJECT, notification.Purchase.Title, notification.Purchase.Number);
            body.AppendFormat(All_ITEMS_RECEIVED_REP_BODY, notification.Purchase.Title, notification.Purchase.Number);
            details = NotificationDetails.WorkHistNotificationWithRecipient;
            break;

          case PurchaseNotificationEvent.EmailUpdateAcknowledgment:
            subject = string.Format(EMAIL_UPDATED_CUST_SUBJECT, notification.Purchase.Title, notification.Purchase.Number);
            body.AppendFormat(EMAIL_UPDATED_CUST_BODY, notification.Purchase.Title, notification.Purchase.Number);
            details = NotificationDetails.WorkHistNotificationWithRecipient;
            break;
          case PurchaseNotificationEvent.UpdateMadeViaEmail:
            subject = string.Format(EMAIL_UPDATED_REP_SUBJECT, notification.Purchase.Title, notification.Purchase.Number);
            body.AppendFormat(EMAIL_UPDATED_REP_BODY, System.Net.WebUtility.HtmlEncode(notification.EmailSenderAddress), notification.Message);
            // Even on the customer side this event uses WorkHistNotification, so no end-user link
            // flag is added.
            details = NotificationDetails.WorkHistNotification;
            break;
          case PurchaseNotificationEvent.PurchaseApprovalCycleInitiated:
            subject = string.Format(APPROVAL_INITIATED_SUBJECT, notification.Purchase.Title, notification.Purchase.Number);
            body.AppendFormat(APPROVAL_INITIATED_BODY, notification.Purchase.Title, notification.Purchase.Number);
            details = NotificationDetails.WorkHistNotificationWithRecipient;
            break;
          case PurchaseNotificationEvent.PurchaseApprovalRequestNotification:
            subject = string.Format(APPROVAL_REQUESTED_SUBJECT, notification.Purchase.Title, notification.Purchase.Number);
            body.AppendFormat(APPROVAL_REQUESTED_BODY, notification.Purchase.Title, notification.Purchase.Number);
            details = NotificationDetails.WorkHistNotificationWithRecipient;
            break;
          case PurchaseNotificationEvent.PurchaseApprovalRequestApproved:
            subject = string.Format(APPROVAL_REQUEST_APPROVED_SUBJECT, notification.Purchase.Title, notification.Purchase.Number);
            if (notification.ApprovalApproverOverrider.IsNew)
              body.AppendFormat(APPROVAL_REQUEST_APPROVED_BODY, notification.ApprovalApprover.DisplayName, notification.Purchase.Title, notification.Purchase.Number);
            else
              body.AppendFormat(APPROVAL_REQUEST_APPROVED_OVERRIDE_BODY, notification.ApprovalApproverOverrider.DisplayName, notification.Purchase.Title, notification.Purchase.Number, notification.ApprovalApprover.DisplayName);
            details = NotificationDetails.WorkHistNotificationWithRecipient;
            break;
          case PurchaseNotificationEvent.PurchaseApprovalRequestDeclined:
            subject = string.Format(APPROVAL_REQUEST_DECLINED_SUBJECT, notification.Purchase.Title, notification.Purchase.Number);
            if (notification.ApprovalApproverOverrider.IsNew)
              body.AppendFormat(APPROVAL_REQUEST_DECLINED_BODY, notification.ApprovalApprover.DisplayName, notification.Purchase.Title, notification.Purchase.Number);
            else
              body.AppendFormat(APPROVAL_REQUEST_DECLINED_OVERRIDE_BODY, notification.ApprovalApproverOverrider.DisplayName, notification.Purchase.Title, notification.Purchase.Number, notification.ApprovalApprover.DisplayName);
           details = NotificationDetails.WorkHistNotificationWithRecipient;
            break;
          case PurchaseNotificationEvent.PurchaseApprovalCycleApproved:
            subject = string.Format(APPROVAL_FINAL_APPROVAL_SUBJECT, notification.Purchase.Title, notification.Purchase.Number);
            body.AppendFormat(APPROVAL_FINAL_APPROVAL_BODY, notification.Purchase.Title, notification.Purchase.Number);
            details = NotificationDetails.WorkHistNotificationWithRecipient;
            break;
          case PurchaseNotificationEvent.PurchaseApprovalCycleDenied:
            subject = string.Format(APPROVAL_FINAL_DECLINE_SUBJECT, notification.Purchase.Title, notification.Purchase.Number);
            body.AppendFormat(APPROVAL_FINAL_DECLINE_BODY, notification.Purchase.Title, notification.Purchase.Number);
            details = NotificationDetails.WorkHistNotificationWithRecipient;
            break;
          case PurchaseNotificationEvent.PurchaseApprovalRequestCommentsUpdated:
            subject = string.Format(APPROVAL_COMMENTS_ADDED_SUBJECT, notification.Purchase.Title, notification.Purchase.Number);
            body.AppendFormat(APPROVAL_COMMENTS_ADDED_BODY, notification.ApprovalApprover.DisplayName, notification.Purchase.Title, notification.Purchase.Number);
            details = NotificationDetails.WorkHistNotificationWithRecipient;
            break;
          case PurchaseNotificationEvent.PurchaseApprovalCycleCancelled:
            subject = string.Format(APPROVAL_CANCELED_SUBJECT, notification.Purchase.Title, notification.Purchase.Number);
            body.AppendFormat(APPROVAL_CANCELED_BODY, notification.ApprovalCycle.Name, notification.Purchase.Title, notification.Purchase.Number);
            if (notification.ApprovalApprover.Identifier > 0)
              body.AppendFormat(" by {0}.", notification.ApprovalApprover.DisplayName);
            else
              body.Append(".");
            details = NotificationDetails.WorkHistNotificationWithRecipient;
            break;
          case PurchaseNotificationEvent.PurchaseApprovalCycleReminder:
            subject = string.Format(APPROVAL_REMINDER_SUBJECT, notification.Purchase.Title, notification.PurchaseNumber);
            body.AppendFormat(APPROVAL_REMINDER_BODY, notification.Purchase.Title, notification.PurchaseNumber);
            // The reminder variant chooses the WithRecipientAndTel detail set for customers
            // instead of adding Total as the rep side does.
            details = NotificationDetails.WorkHistNotificationWithRecipientAndTel;
            break;

        }
        if (!String.IsNullOrEmpty(notification.ApprovalComment))
          body.AppendFormat("<p>Comment: {0}<p>", notification.ApprovalComment);

        body.AppendFormat("<p>{0}<p>", RetrievePurchaseDetailText(notification.Purchase, details));
        Email.Priority = EmailPriority.Normal;
        if (subject != null && subject.Length > 0)
          Email.Subject = subject;
        else
          Email.Subject = "[iSupport] Notification";

        Email.Body = body.ToString();
      }
      return Email;
    }

    /// <summary>
    /// Turns the details flags into HTML. Each section is appended when its bit is set, in a fixed
    /// order: number, opened date, requester, recipient, bill-to, total, vendors, description, rep
    /// link, end-user link. The heading is left out when details is None or only
    /// AllowedSectionLink.
    /// </summary>
    private string RetrievePurchaseDetailText(Purchase purchase, NotificationDetails details)
    {
      StringBuilder strDetails = new StringBuilder();
      if (details != NotificationDetails.None && details != NotificationDetails.AllowedSectionLink)
        strDetails.AppendFormat(PURCHASE_DETAILS_TEXT, purchase.Title);

      if ((NotificationDetails.PurchaseNumber & (long)details) > 0)
        strDetails.AppendFormat(PURCHASE_DETAILS_NUMBER_TEXT, purchase.Number);
      if ((NotificationDetails.OpenedBy & (long)details) > 0)
        strDetails.AppendFormat(PURCHASE_DETAILS_DATETIMEOPENED_TEXT, purchase.CreatedDate);
      if ((NotificationDetails.Requester & (long)details) > 0)
        strDetails.AppendFormat(PURCHASE_DETAILS_REQUESTED_BY_TEXT, purchase.RequestedBy);
      if ((NotificationDetails.Recipient & (long)details) > 0)
        strDetails.AppendFormat(PURCHASE_DETAILS_RECIPIENT_TEXT, purchase.Recipient);
      if ((NotificationDetails.BillToAccount & (long)details) > 0)
        strDetails.AppendFormat(PURCHASE_DETAILS_BILL_TO_TEXT, purchase.BillTo);
      if ((NotificationDetails.Total & (long)details) > 0)
        strDetails.AppendFormat(PURCHASE_DETAILS_TOTAL_AMOUNT_TEXT, purchase.TotalAmount);
      if ((NotificationDetails.Vendor & (long)details) > 0)
      {
        StringBuilder vendors = new StringBuilder();
        bool insertedVendor = false;
        // Appends each VendorNameAndType unless its VendorName already occurs as a substring of
        // the text built so far, and adds ", " after each inserted vendor except on the last
        // product. Products A, B, A give "A…, B…, " because the repeat on the last product adds
        // nothing, and the trailing ", " is then cut off.
        for (int i = 0; i < purchase.PurchaseProducts.Count; i++)
        {
          if (!vendors.ToString().Contains(purchase.PurchaseProducts[i].VendorProduct.VendorName))
          {
            vendors.Append(purchase.PurchaseProducts[i].VendorProduct.VendorNameAndType);
            insertedVendor = true;
          }
          else
            insertedVendor = false;

          if (i != purchase.PurchaseProducts.Count - 1)
          {
            if (insertedVendor)
              vendors.Append(", ");
          }
        }
        // When the built text ends in a space, the last two characters (the trailing ", ") are
        // removed. With products A, B only, no trailing separator is written, so nothing is
        // removed.
        if (vendors.ToString() != string.Empty && vendors[vendors.Length - 1] == ' ')
          vendors.Remove(vendors.Length - 2, 2);
        strDetails.AppendFormat(PURCHASE_DETAILS_VENDOR_TEXT, vendors.ToString());
      }
      if ((NotificationDetails.ShortDescription & (long)details) > 0)
        strDetails.AppendFormat(PURCHASE_SHORT_DESCRIPTION_TEXT, purchase.ShortDescription);
      // The rep link and the end-user link are separate bits. The end-user link appears only when
      // EUDEnabled is set in global config, so the customer detail sets can end up with no link.
      if ((NotificationDetails.AllowedSectionLink & (long)details) > 0)
        strDetails.AppendFormat(VIEW_PURCHASE_LINK, purchase.Title, UriProvider.GetRepPurchaseUrl(purchase));
      if ((NotificationDetails.AllowedWithRecipient & (long)details) > 0 && Config.SysConfig.Global.EUDEnabled)
        strDetails.AppendFormat(VIEW_PURCHASE_LINK, purchase.Title, UriProvider.GetUserPurchaseUrl(purchase));

      return strDetails.ToString();
    }

    /// <summary>
    /// Loads the custom template for this event and recipient type with a full load span. When one
    /// exists, its subject and message have their tags replaced with purchase values and the
    /// notification message. A new (not found) template is returned as is, and callers treat it as
    /// "use built-in text".
    /// </summary>
    private PurchaseCustomNotification GetCustomNotification(PurchaseNotification notification, ID recipient)
    {
      PurchaseCustomNotification custom = PurchaseCustomNotificationService.GetForEventTypeAndRecipient(
        new PurchaseCustomNotificationLoadSpan(true), notification.PurchaseEvent, recipient);
      if (!custom.IsNew)
      {
        using (CorrespondenceProxyService cps = new CorrespondenceProxyService())
        {
          string value = custom.Subject;
          // Blank or whitespace-only subject and message are left unchanged instead of being sent
          // through tag replacement.
          if (value.Trim().Length > 0)
            custom.Subject = cps.ReplaceTagsWithValues(notification.Purchase, value, notification.Message);

          value = custom.Message;
          if (value.Trim().Length > 0)
            custom.Message = cps.ReplaceTagsWithValues(notification.Purchase, value, notification.Message);
        }
      }
      return custom;
    }

    #endregion

    #region Public Methods
    /// <summary>
    /// Constructs a notification based on a purchase, but does not send the notification
    /// </summary>
    /// <param name="purchase">The purchase to notify about</param>
    /// <param name="notificationEvent">The notification event to cause the notification</param>
    /// <returns></returns>
    public PurchaseNotification GetNotification(Purchase purchase, PurchaseNotificationEvent notificationEvent)
    {
      //Force properties to load that are used
      //Author
      purchase.LoadSpan.Author.DisplayName.Load = true;

      //Customer Recipient
      purchase.LoadSpan.CustomerRecipient.Load = true;
      // Load flags are set before the purchase is read, so every recipient address, name and
      // phone, and every detail field the email builders use, is loaded with the purchase. The
      // purchase object is changed in place.
      purchase.LoadSpan.CustomerRecipient.EmailAddress.Load = true;
      purchase.LoadSpan.CustomerRecipient.DisplayName.Load = true;
      purchase.LoadSpan.CustomerRecipient.Phone.Load = true;

      //Customer Bill To
      purchase.LoadSpan.CustomerBillTo.Load = true;
      purchase.LoadSpan.CustomerBillTo.EmailAddress.Load = true;
      purchase.LoadSpan.CustomerBillTo.DisplayName.Load = true;
      purchase.LoadSpan.CustomerBillTo.Phone.Load = true;

      //Customer Rquested By
      purchase.LoadSpan.CustomerRequestedBy.Load = true;
      purchase.LoadSpan.CustomerRequestedBy.EmailAddress.Load = true;
      purchase.LoadSpan.CustomerRequestedBy.DisplayName.Load = true;
      purchase.LoadSpan.CustomerRequestedBy.Phone.Load = true;

      //Support Rep Recipient
      purchase.LoadSpan.RepRecipient.Load = true;
      purchase.LoadSpan.RepRecipient.EmailAddress.Load = true;
      purchase.LoadSpan.RepRecipient.DisplayName.Load = true;

      //Support Rep Bill To
      purchase.LoadSpan.RepBillTo.Load = true;
      purchase.LoadSpan.RepBillTo.EmailAddress.Load = true;
      purchase.LoadSpan.RepBillTo.DisplayName.Load = true;

      //Support Rep Rquested By
      purchase.LoadSpan.RepRequestedBy.Load = true;
      purchase.LoadSpan.RepRequestedBy.EmailAddress.Load = true;
      purchase.LoadSpan.RepRequestedBy.DisplayName.Load = true;

      //Vendor
      purchase.LoadSpan.PurchaseProducts.VendorProduct.Customer.DisplayName.Load = true;
      // The vendor rep and vendor customer names and addresses feed the per-product vendor loops
      // in both send methods.
      purchase.LoadSpan.PurchaseProducts.VendorProduct.Customer.EmailAddress.Load = true;
      purchase.LoadSpan.PurchaseProducts.VendorProduct.SupportRepresentative.DisplayName.Load = true;
      purchase.LoadSpan.PurchaseProducts.VendorProduct.SupportRepresentative.EmailAddress.Load = true;
      purchase.LoadSpan.PurchaseProducts.VendorProduct.Company.DisplayName.Load = true;

      //Misc. Purchase Properties
      purchase.LoadSpan.Comments.Load = true;
      // Number, CreatedDate, ShortDescription, TotalAmount and Status back the subjects, the
      // status-change body and the detail block.
      purchase.LoadSpan.Number.Load = true;
      purchase.LoadSpan.CreatedDate.Load = true;
      purchase.LoadSpan.ShortDescription.Load = true;
      purchase.LoadSpan.TotalAmount.Load = true;
      purchase.LoadSpan.Status.Type.Load = true;
      purchase.LoadSpan.Status.Label.Load = true;
      purchase.LoadSpan.ApprovalState.Load = true;
      purchase.LoadSpan.IsPendingApproval.Load = true;
      purchase.LoadSpan.Attachments.Load = true;



      PurchaseNotification notification = new PurchaseNotification();
      try
      {
        // Any exception here leaves InitiatingSupportRep as this method did not assign it, and the
        // rep send path then skips its initiating-rep address check.
        notification.InitiatingSupportRep = CurrentRepProxyService.SupportRepresentative;
      }
      catch
      {
        //eud emails that call sendnotification do not have an initiating rep so we just chew the exception
      }
      notification.PurchaseEvent = notificationEvent;
      notification.Purchase = purchase;
      // PurchaseNumber is copied separately because the approval history and the reminder subject
      // read it instead of Purchase.Number.
      notification.PurchaseNumber = purchase.Number;

      return notification;
    }

    /// <summary>
    /// Constructs a notification based on a purchase for approvals, but does not send the notification
    /// </summary>
    /// <param name="purchase">The purchase to notify about</param>
    /// <param name="notificationEvent">The notification event to cause the notification</param>
    /// <param name="approvalNotificationOrder">The Approval notification order order</param>
    /// <param name="approver">The approver who made the action</param>
    /// <param name="overrider">The Rep who did the override (null if none)</param>
    /// <param name="approvalCycle">The approval cycle for this notification</param>
    /// <param name="comment">The Approver's comment</param>
    /// <param name="approvers">The approvers for this notification</param>
    /// <returns></returns>
    public PurchaseNotification GetApprovalNotification(Purchase purchase, PurchaseNotificationEvent notificationEvent,
      ApprovalCycleNotificationOrderType approvalNotificationOrder, IApprover approver, SupportRepresentative overrider,
      ApprovalCycle approvalCycle, string comment, List<IApprover> approvers)
    {
      // Builds the base notification, then adds the approval fields. The notification order picks
      // the TogetherAll or InOrder path, the approvers list drives the approver loops, and the
      // cycle supplies the who-to-notify settings.
      PurchaseNotification notification = GetNotification(purchase, notificationEvent);
      notification.ApprovalCycleNotificationOrder = approvalNotificationOrder;
      notification.ApprovalApprover = approver;
      notification.ApprovalApproverOverrider = overrider;
      notification.ApprovalCycle = approvalCycle;
      notification.ApprovalComment = comment;
      notification.Approvers = approvers;
      return notification;

    }
    /// <summary>
    /// Gets the appropriate who to notify for the notification type and preferences
    /// </summary>
    /// <param name="notification">The notification to be sent</param>
    /// <returns></returns>
    public IncidentNotificationRecipient GetWhoToNotify(PurchaseNotification notification)
    {
      // Purchasing events read global purchasing config, while approval events read the
      // notification's ApprovalCycle, which must be set. The reminder reuses the request setting.
      // UpdateMadeViaEmail notifies the assignee when SendNotificationToAssignee is set or the
      // purchase is Closed. EmailUpdateAcknowledgment notifies the updater only when
      // SendNotificationToAssignee is set. Every other event notifies no one.
      IncidentNotificationRecipient whoToNotify = ID.None;
      switch ((int)notification.PurchaseEvent)
      {
        case PurchaseNotificationEvent.PurchaseRequestInitialSave:
          whoToNotify = Config.SysConfig.Purchasing.WhoToNotifyOnSubmit;
          break;
        case PurchaseNotificationEvent.PurchaseOrderItemsReceived:
          whoToNotify = Config.SysConfig.Purchasing.WhoToNotifyOnItemsReceived;
          break;
        case PurchaseNotificationEvent.PurchaseOrderStatusChange:
          whoToNotify = Config.SysConfig.Purchasing.WhoToNotifyOnPurchaseStatusChange;
          break;
        case PurchaseNotificationEvent.PurchaseOrderAllItemsReceived:
          whoToNotify = Config.SysConfig.Purchasing.WhoToNotifyOnAllItemsReceived;
          break;
        case PurchaseNotificationEvent.WorkHistoryAdded:
          whoToNotify = Config.SysConfig.Purchasing.WhoToNotifyOnWorkHistoryAdded;
          break;
        case PurchaseNotificationEvent.PurchaseApprovalCycleInitiated:
          whoToNotify = notification.ApprovalCycle.WhoToNotifyOnInitiated;
          break;
        case PurchaseNotificationEvent.PurchaseApprovalRequestNotification:
          whoToNotify = notification.ApprovalCycle.WhoToNotifyOnRequest;
          break;
        case PurchaseNotificationEvent.PurchaseApprovalCycleReminder:
          whoToNotify = notification.ApprovalCycle.WhoToNotifyOnRequest;
          break;
        case PurchaseNotificationEvent.PurchaseApprovalRequestApproved:
          whoToNotify = notification.ApprovalCycle.WhoToNotifyOnRequestApproved;
          break;
        case PurchaseNotificationEvent.PurchaseApprovalRequestDeclined:
          whoToNotify = notification.ApprovalCycle.WhoToNotifyOnRequestDeclined;
          break;
        case PurchaseNotificationEvent.PurchaseApprovalCycleApproved:
          whoToNotify = notification.ApprovalCycle.WhoToNotifyOnFinalApproval;
          break;
        case PurchaseNotificationEvent.PurchaseApprovalCycleDenied:
          whoToNotify = notification.ApprovalCycle.WhoToNotifyOnFinalDecline;
          break;
        case PurchaseNotificationEvent.PurchaseApprovalRequestCommentsUpdated:
          whoToNotify = notification.ApprovalCycle.WhoToNotifyOnCommentAdded;
          break;
        case PurchaseNotificationEvent.PurchaseApprovalCycleCancelled:
          whoToNotify = notification.ApprovalCycle.WhoToNotifyOnCanceled;
          break;
        case PurchaseNotificationEvent.UpdateMadeViaEmail:
          if (notification.SendNotificationToAssignee || notification.Purchase.Status.Type == PurchaseStatusTypes.Closed)
            whoToNotify = ID.RepAssignedTo;
          else
            whoToNotify = ID.None;
          break;
        case PurchaseNotificationEvent.EmailUpdateAcknowledgment:
          if (notification.SendNotificationToAssignee)
            whoToNotify = ID.CustUpdater;
          else
            whoToNotify = ID.None;
          break;
        default:
          whoToNotify = ID.None;
          break;
      }
      return whoToNotify;
    }

    /// <summary>
    /// Sends notifications, also adds note to purchase history if applicable
    /// </summary>
    /// <param name="notification"></param>
    public void SendNotification(PurchaseNotification notification)
    {
      // When the SMTP server check fails, the method returns silently. Nothing is sent, no history
      // is written and no exception is raised.
      if (EmailService.IsSmtpServerAlive())
      {
        // A fresh buffer per send, so errors from an earlier notification on this instance are not
        // reported again.
        NotificationHelper.InnerErrorMessage = new StringBuilder();

        // The cycle's who-to-notify field for this event is marked for loading before
        // GetWhoToNotify reads it. Without this step the value may not be loaded when it is read.
        switch ((int)notification.PurchaseEvent)
        {
          case PurchaseNotificationEvent.PurchaseApprovalCycleInitiated:
            notification.ApprovalCycle.LoadSpan.WhoToNotifyOnInitiated.Load = true;
            break;
          case PurchaseNotificationEvent.PurchaseApprovalRequestNotification:
            notification.ApprovalCycle.LoadSpan.WhoToNotifyOnRequest.Load = true;
            break;
          case PurchaseNotificationEvent.PurchaseApprovalRequestApproved:
            notification.ApprovalCycle.LoadSpan.WhoToNotifyOnRequestApproved.Load = true;
            break;
          case PurchaseNotificationEvent.PurchaseApprovalRequestDeclined:
            notification.ApprovalCycle.LoadSpan.WhoToNotifyOnRequestDeclined.Load = true;
            break;
          case PurchaseNotificationEvent.PurchaseApprovalCycleApproved:
            notification.ApprovalCycle.LoadSpan.WhoToNotifyOnFinalApproval.Load = true;
            break;
          case PurchaseNotificationEvent.PurchaseApprovalCycleDenied:
            notification.ApprovalCycle.LoadSpan.WhoToNotifyOnFinalDecline.Load = true;
            break;
          case PurchaseNotificationEvent.PurchaseApprovalRequestCommentsUpdated:
            notification.ApprovalCycle.LoadSpan.WhoToNotifyOnCommentAdded.Load = true;
            break;
          case PurchaseNotificationEvent.PurchaseApprovalCycleCancelled:
            notification.ApprovalCycle.LoadSpan.WhoToNotifyOnCanceled.Load = true;
            break;
        }

        ID whoToNotify = GetWhoToNotify(notification);
        if (whoToNotify != ID.None)
        {
          // Customers are emailed before reps. Both paths add failures to the same helper buffer,
          // and their flags are kept apart for the history note.
          ID customersNotified = SendCustomerEmails(notification, whoToNotify);
          ID supportRepsNotified = SendSupportRepEmails(notification, whoToNotify);

          // History is written only when at least one recipient bit was set, whether by an actual
          // send or by a suppressed duplicate.
          if (customersNotified != 0 || supportRepsNotified != 0)
            AddNotificationsToHistory(notification, customersNotified, supportRepsNotified);
        }
        if (NotificationHelper.InnerErrorMessage.Length > 0)
        {
          // The header fills {3} with Title, {1} with Number, and {2} with a newline twice. For
          // event WorkHistoryAdded on "Purchase Order" 42, it reads "Email was not sent … for the
          // WorkHistoryAdded notification regarding Purchase Order number 42." followed by a blank
          // line.
          NotificationHelper.InnerErrorMessage.Insert(0, string.Format("Email was not sent to the following recipients for the {0} notification regarding {3} number {1}.{2}{2}", notification.PurchaseEvent.ToString(), notification.Purchase.Number, Environment.NewLine, notification.Purchase.Title));
          // Thrown after all sends and history writes, so callers get an exception even when some
          // recipients were reached.
          throw new FenvoliaException(NotificationHelper.InnerErrorMessage.ToString(), ExceptionCodes.SendEmailError);
        }
      }
    }

    /// <summary>
    /// Builds the Purchase Notification to be fired, sends the notification. Used For Activities that have no additional properties.
    /// </summary>
    /// <param name="notificationEvent"></param>
    /// <param name="purchase"></param>
    /// <param name="message"></param>
    /// <param name="emailSenderAddress"></param>
    /// <param name="sendNotificationToSender"></param>
    /// <param name="sendNotificationTypeIsToAssignee"></param>
    public void SendNotification(PurchaseNotificationEvent notificationEvent, Purchase purchase, string message,
      string emailSenderAddress, bool sendNotificationToSender, bool sendNotificationTypeIsToAssignee)
    {
      // The last two flags go into the notification; GetWhoToNotify reads
      // SendNotificationToAssignee for both email-update events.
      PurchaseNotification notification = GetNotification(purchase, notificationEvent);
      notification.Message = message;
      notification.EmailSenderAddress = emailSenderAddress;
      notification.SendNotificationToAssignee = sendNotificationTypeIsToAssignee;
      notification.SendNotificationToSender = sendNotificationToSender;

      SendNotification(notification);
    }

    /// <summary>
    /// Sends one approval reminder to a single recipient, skipping the SMTP check and
    /// GetWhoToNotify. Errors the helper records stay in InnerErrorMessage until the next
    /// SendNotification resets it. History is written even when nothing was sent, as an audit note
    /// for the reminder event.
    /// </summary>
    public void SendApprovalReminder(Purchase purchase, IApprover recipient, ApprovalRequestDeliveryMethod deliveryMethod)
    {
      PurchaseNotification notification = GetNotification(purchase, PurchaseNotificationEvent.PurchaseApprovalCycleReminder);
      notification.Purchase.Customer.LoadSpan.EmailAddress.Load = true;
      notification.Purchase.Customer.LoadSpan.DisplayName.Load = true;
      notification.Purchase.Customer.LoadSpan.Phone.Load = true;
      ID customersNotified = 0;
      ID supportRepsNotified = 0;

      // A recipient that is neither a Customer nor a SupportRepresentative leaves both flag sets
      // at 0, and only the history note is written.
      if (recipient is Customer)
        customersNotified = SendCustomerApprovalReminder(notification, recipient);
      else if (recipient is SupportRepresentative)
        supportRepsNotified = SendSupportRepApprovalReminder(notification, recipient, deliveryMethod);

      AddNotificationsToHistory(notification, customersNotified, supportRepsNotified);
    }

    /// <summary>
    /// Picks the address and template by delivery method: Page uses PagerAddress with the
    /// RepApprovalPage template, and Email uses EmailAddress with the RepApprovalEmail template.
    /// Neither address is lower-cased or trimmed. Any other method leaves the type 0 and the
    /// address empty. Returns the type on success and 0 otherwise.
    /// </summary>
    private ID SendSupportRepApprovalReminder(PurchaseNotification notification, IApprover recipient,
                                              ApprovalRequestDeliveryMethod deliveryMethod)
    {
      Email supportRepEmail = null;
      ID notificationEvent = 0;
      string toEmailAddress = string.Empty;
      SupportRepresentative supportRep = (SupportRepresentative)recipient;

      if (deliveryMethod == ApprovalRequestDeliveryMethod.Page)
      {
        notificationEvent = ID.RepApprovalPage;
        toEmailAddress = supportRep.PagerAddress;
      }
      else if (deliveryMethod == ApprovalRequestDeliveryMethod.Email)
      {
        notificationEvent = ID.RepApprovalEmail;
        toEmailAddress = supportRep.EmailAddress;
      }

      supportRepEmail = GetSupportRepEmail(notification, notificationEvent);
      supportRepEmail.To = toEmailAddress;
      if (NotificationHelper.SendEmail(supportRepEmail, supportRep.DisplayName, notificationEvent))
        return notificationEvent;
      return 0;
    }

    /// <summary>
    /// Customer reminders always go by email, using the CustApprovalEmail template and the
    /// normalized address. The result is CustApprovalEmail when sent and None when not.
    /// </summary>
    private ID SendCustomerApprovalReminder(PurchaseNotification notification, IApprover recipient)
    {
      Email customerEmail = null;
      Customer customer = (Customer)recipient;
      ID notificationEvent = ID.CustApprovalEmail;
      customerEmail = GetCustomerEmail(notification, notificationEvent);
      customerEmail.To = customer.EmailAddress.ToLower().Trim();
      bool wasSent = NotificationHelper.SendEmail(customerEmail, customer.DisplayName, notificationEvent);
      notificationEvent = wasSent ? ID.CustApprovalEmail : ID.None;
      return notificationEvent;
    }
    #endregion
    #endregion
  }
}
