/*
 * Turns an event on a configuration item (first save, status change or added work history) into
 * HTML email notifications, and also loads, saves and deletes the stored notification records.
 * Send first asks GetWhoToNotify which recipient flags the item's type enables for the event. It
 * then sends customer mail and support-rep mail separately, ORs together the flags that actually
 * went out, and writes one audit-history note when any did. Each message comes from
 * GetNotificationEmail: it uses the matching custom template when the type has one, and otherwise
 * builds a body from the constants and RetrieveConfigurationItemDetailText. A lazily created
 * helper holds the send-error buffer that Send clears first and checks last, so the same instance
 * must not run two sends at once.
 */
using System;
using System.Text;
using System.Data.Common;
using System.ComponentModel;

using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;
using Fenvolia.cSupport.Utilities;
using Fenvolia.cSupport.DomainObjects;
using SupportRepresentative = Fenvolia.cSupport.Entities.SupportRepresentative;

namespace Fenvolia.cSupport.Services
{
    /// <summary>
    /// Responsible for operations on the <see cref="ConfigurationItemNotification"/> class.
    /// </summary>
    public class ConfigurationItemNotificationService : ServiceBase
    {
        #region Member Variables
        /// <summary>
        /// Created on first use through NotificationHelper and kept for the life of this service
        /// instance. Its InnerErrorMessage buffer is therefore shared by Send and by every send
        /// helper that Send calls.
        /// </summary>
        NotificationServiceHelper _notificationHelper;
        #endregion

        #region Constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        public ConfigurationItemNotificationService()
        {
        }

        #endregion

        #region Private Properties

        /// <summary>
        /// Gets the <see cref="NotificationServiceHelper"/> object used internally for shared operations.
        /// </summary>
        private NotificationServiceHelper NotificationHelper
        {
            get
            {
                // The first read creates the helper and later reads reuse it. The error buffer
                // therefore survives between calls on one instance until Send replaces it.
                if (_notificationHelper == null) { _notificationHelper = new NotificationServiceHelper(); }

                return _notificationHelper;
            }
        }
        #endregion 


        #region Static Methods

        /// <summary>
        /// Gets a <see cref="ConfigurationItemNotification"/> object.
        /// </summary>
        /// <param name="identifier">The identifier for the <see cref="ConfigurationItemNotification"/>.</param>
        /// <param name="loadSpan">A <see cref="ConfigurationItemNotificationLoadSpan"/> indicating which fields on the <see cref="ConfigurationItemNotification"/> to load.</param>
        /// <returns>A <see cref="ConfigurationItemNotification"/> representing the <see cref="ConfigurationItemNotification"/>.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="identifier"/> is less than 1. -or- <paramref name="loadSpan"/> is null.</exception>
        public static ConfigurationItemNotification Get(Int32 identifier, ConfigurationItemNotificationLoadSpan loadSpan)
        {
            // Both arguments are checked before any provider is opened, so bad input fails without
            // touching the data repository.
            ValidateIdentifier(identifier);
            ValidateLoadSpan(loadSpan, "loadSpan");

            ConfigurationItemNotification configurationItemNotification = null;

            // Retrieve by identifier
            using (ConfigurationItemNotificationProvider provider = new ConfigurationItemNotificationProvider())
            {
                // The provider loads only the fields that loadSpan asks for, and it is disposed as
                // soon as the read is done. Related objects may come back holding only their
                // identifiers.
                configurationItemNotification = provider.Get(identifier, loadSpan);
            }

            // See if this is a request for one with information, but the object came back as a child object.
            // If so, retrieve the parent using its identifier.
            if (configurationItemNotification.LoadSpan.ConfigurationItem.State == LoadSpanState.Loaded && configurationItemNotification.ConfigurationItem.IsNew == false && configurationItemNotification.LoadSpan.ConfigurationItem.LoadProperties == true)
            {
                // All three conditions must hold before the configuration item is filled. Its span
                // must be marked Loaded, the item must be an existing one (not IsNew), and its
                // span must ask for properties. A new or unrequested child is left as returned.
                ConfigurationItemService.Fill(configurationItemNotification.ConfigurationItem);
            }

            // The same three-part check is used for the initiating rep, so a rep that exists only
            // as an identifier gets its properties filled here.
            if (configurationItemNotification.LoadSpan.InitiatingSupportRep.State == LoadSpanState.Loaded && configurationItemNotification.InitiatingSupportRep.IsNew == false && configurationItemNotification.LoadSpan.InitiatingSupportRep.LoadProperties == true)
            {
                SupportRepresentativeService.Fill(configurationItemNotification.InitiatingSupportRep);
            }

            // Return object
            return configurationItemNotification;
        }

        /// <summary>
        /// Fills in <paramref name="configurationItemNotification"/> from the data repository.
        /// </summary>
        /// <param name="configurationItemNotification">The partially populated <see cref="ConfigurationItemNotification"/>
        /// that will be filled with missing information from the data repository.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="configurationItemNotification"/> is null.</exception>
        internal static void Fill(ConfigurationItemNotification configurationItemNotification)
        {
            // Only the null check is done here. Unlike Save, the default form of ValidateEntity is
            // used.
            ValidateEntity(configurationItemNotification, "configurationItemNotification");

            // When the span does not ask for properties, the call does nothing and opens no
            // provider.
            if (configurationItemNotification.LoadSpan.LoadProperties)
            {
                using (ConfigurationItemNotificationProvider provider = new ConfigurationItemNotificationProvider())
                {
                    // The provider writes the missing values straight into the object passed in.
                    // Nothing is returned.
                    provider.Fill(configurationItemNotification);
                }
            }
        }

        /// <summary>
        /// Inserts or updates <paramref name="configurationItemNotification"/> in the data repository.
        /// </summary>
        /// <param name="configurationItemNotification">The <see cref="ConfigurationItemNotification"/> to save.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="configurationItemNotification"/> is null.</exception>
        public static void Save(ConfigurationItemNotification configurationItemNotification)
        {
            // Save returns at once when the span reports no dirty fields. This is also what makes
            // a repeated Save with no changes a no-op, because the dirty states are cleared after
            // every successful write.
            ValidateEntity(configurationItemNotification, "configurationItemNotification", false);

            // Return / do not save if we have nothing to save
            if (configurationItemNotification.LoadSpan.IsDirty == false) return;

            // Make sure the required properties are populated and valid
            if (configurationItemNotification.IsNew && configurationItemNotification.LoadSpan.DateCreated.State != LoadSpanState.Dirty)
            {
                // A new record is refused unless DateCreated, NotificationEvent and
                // ConfigurationItem have each been assigned, which the span records as the Dirty
                // state. Existing records skip these checks, so an update may change any subset of
                // fields.
                throw new ArgumentException("The field is required and must be assigned a value.", "configurationItemNotification.DateCreated");
            }
            // The second required field. The checks run in a fixed order, so only the first
            // missing field is reported.
            if (configurationItemNotification.IsNew && configurationItemNotification.LoadSpan.NotificationEvent.State != LoadSpanState.Dirty)
            {
                throw new ArgumentException("The field is required and must be assigned a value.", "NotificationEvent");
            }
            // The third required field, checked the same way. All three checks run before the
            // provider is opened, so a failed check writes nothing.
            if (configurationItemNotification.IsNew && configurationItemNotification.LoadSpan.ConfigurationItem.State != LoadSpanState.Dirty)
            {
                throw new ArgumentException("The field is required and must be assigned a value.", "ConfigurationItem");
            }

            // Save
            using (ConfigurationItemNotificationProvider provider = new ConfigurationItemNotificationProvider())
            {
                // IsNew decides between insert and update. After either write the span's dirty
                // states are reset, so the next Save with no changes returns early.
                if (configurationItemNotification.IsNew)
                {
                    provider.Insert(configurationItemNotification);
                }
                else
                {
                    provider.Update(configurationItemNotification);
                }
            }

            // Update any dirty load span states
            UpdateDirtyLoadSpanStatuses(configurationItemNotification.LoadSpan);
        }

        /// <summary>
        /// Sends email notification for the the type of notification event that raised an event on <paramref name="notification"/> configuration item.
        /// </summary>
        /// <remarks>
        /// Sends the email to the owners and originators (if configured), and valid email addresses in the others list (if configured).
        /// If configured to create an audit history, the notification information is put into service notes attached to the configuration item.
        /// </remarks>
        /// <param name="notification">The <see cref="ConfigurationItemNotification"/> for this notification event.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="notification"/> is null.</exception>
        public void Send(ConfigurationItemNotification notification)
        {
            // If the SMTP server does not respond, Send returns quietly. No mail is sent, no audit
            // note is written and no exception is raised.
            if (EmailService.IsSmtpServerAlive() == false) return;

            // The buffer is replaced on every call, so errors from an earlier Send on this
            // instance are never reported again.
            NotificationHelper.InnerErrorMessage = new StringBuilder();

            // Determine who should be sent notifications for this event
            ConfigurationItemRecipient whoToNotify = GetWhoToNotify(notification);

            // If the call specified the recipient(s), then send notification to them
            if (whoToNotify != 0)
            {
                // SEND THE CUSTOMER EMAILS
                ConfigurationItemRecipient customerRecipientsSent = SendCustomerEmails(notification, whoToNotify);

                // SEND THE SR EMAILS
                ConfigurationItemRecipient supportRepRecipientsSent = SendSupportRepEmails(notification, whoToNotify);

                // Combine the sent values into a single value.
                ConfigurationItemRecipient allRecipientsNotified = customerRecipientsSent | supportRepRecipientsSent;

                // Send note to item audit history
                if (allRecipientsNotified != 0)
                {
                    // The audit note lists the combined flags. For example, with whoToNotify =
                    // Owner|Vendor|Others, customers may yield Owner and reps Vendor, and the note
                    // then records Owner|Vendor. When nothing went out, no note is written.
                    AddNotificationNoteToAuditHistory(notification, allRecipientsNotified);
                }
            }

            // Check to see if we had any errors.
            if (NotificationHelper.InnerErrorMessage.Length > 0)
            {
                // The heading naming the event and the item is put in front of the collected
                // failures only once they are known to exist.
                NotificationHelper.InnerErrorMessage.Insert(0, string.Format("Email was not sent to the following recipients for the {0} notification regarding configuration item {1}.{2}{2}", notification.NotificationEvent.ToString(), notification.ConfigurationItem.Name, Environment.NewLine));
                // This throw comes after any successful sends and after the audit note. A caller
                // that catches it should not resend, because some recipients may already have
                // mail.
                throw new Fenvolia.Exceptions.FenvoliaException(NotificationHelper.InnerErrorMessage.ToString(), Fenvolia.Exceptions.ExceptionCodes.EmailSendError);
            }
        }

        /// <summary>
        /// Get the list of who should be notified for a given event.
        /// </summary>
        /// <param name="notification">A <see cref="ConfigurationItemNotification"/> class that describes this notification.</param>
        /// <returns>A <see cref="ConfigurationItemRecipient"/> value indicating who should be notified.</returns>
        public ConfigurationItemRecipient GetWhoToNotify(ConfigurationItemNotification notification)
        {
            // Set the default to nothing to notify
            ConfigurationItemRecipient whoToNotify = ConfigurationItemRecipient.None;

            // The event selects which per-type setting applies. For example, a StatusChange event
            // returns the type's NotifyOnStatusChange flags unchanged.
            switch ((int)notification.NotificationEvent)
            {
                case ConfigurationItemNotificationEvent.InitialSave:
                    // The type's stored flags are returned as they are and may combine several
                    // recipients, such as Owner|Others.
                    whoToNotify = notification.ConfigurationItem.Type.NotifyOnInitialSave;
                    break;
                case ConfigurationItemNotificationEvent.StatusChange:
                    whoToNotify = notification.ConfigurationItem.Type.NotifyOnStatusChange;
                    break;
                case ConfigurationItemNotificationEvent.WorkHistoryAdded:
                    whoToNotify = notification.ConfigurationItem.Type.NotifyOnWorkHistoryAdded;
                    break;
                default:
                    // Any other event value gives None, and Send then skips all sending and
                    // auditing.
                    whoToNotify = ConfigurationItemRecipient.None;
                    break;
            }

            // None here makes Send skip the sending and audit steps, although it still checks the
            // error buffer.
            return whoToNotify;
        }

        /// <summary>
        /// Sends the notifications to the support reps.
        /// </summary>
        /// <seealso cref="SendCustomerEmails"/>
        /// <param name="notification">The notification to send.</param>
        /// <param name="whoToNotify">The recipients based on the cfg items type options.</param>
        /// <returns>The recipients that were sent notification.</returns>
        private ConfigurationItemRecipient SendSupportRepEmails(ConfigurationItemNotification notification, ConfigurationItemRecipient whoToNotify)
        {
            // Starts with no flags; each recipient group adds its bit only after at least one
            // successful send.
            ConfigurationItemRecipient recipientsSent = ConfigurationItemRecipient.None;
            Email notificationMessage = null;
            
            string recipientEmailAddress = string.Empty;

            // An empty string means there is no initiator to leave out. That is the case when the
            // initiating rep is new.
            string initiatingRepEmailAddress = string.Empty;
            if (notification.InitiatingSupportRep.IsNew == false)
            {
                // Addresses are lowercased and trimmed before they are compared. An address typed
                // in mixed case with a trailing space therefore still matches the same address in
                // lower case.
                initiatingRepEmailAddress = notification.InitiatingSupportRep.EmailAddress.ToLower().Trim();
            }

            // PROFILE OWNER
            if ((whoToNotify & ConfigurationItemRecipient.Owner) > 0 && notification.ConfigurationItem.PrimaryRepOwner.IsNew == false && string.IsNullOrEmpty(notification.ConfigurationItem.PrimaryOwnerEmailAddress) == false)
            {
                // Rep mail goes to the owner only when a rep owner is set. The customer path
                // checks PrimaryCustomerOwner against the same PrimaryOwnerEmailAddress.
                recipientEmailAddress = notification.ConfigurationItem.PrimaryOwnerEmailAddress.ToLower().Trim();

                //Check if notification initiator already emailed for this event and it is the same user.
                //If it was he is already part of the Audit History entry and does not need to be double logged.
                if (initiatingRepEmailAddress == string.Empty || recipientEmailAddress != initiatingRepEmailAddress)
                {
                    //Build email
                    notificationMessage = GetNotificationEmail(notification, ConfigurationItemRecipient.Owner, false);
                    // The address is already normalised here, so the address compared with the
                    // initiator's is the one the mail is sent to.
                    notificationMessage.To = recipientEmailAddress;

                    // Send Email
                    if (NotificationHelper.SendConfigurationItemEmail(notificationMessage, notification.ConfigurationItem.PrimaryOwnerDisplayName, ConfigurationItemRecipient.Owner))
                    {
                        // The Owner bit is set only when the helper reports success. A failed send
                        // leaves the bit clear, so the audit note leaves that recipient out.
                        recipientsSent = recipientsSent | ConfigurationItemRecipient.Owner;
                    }
                }
            }

            // ADD THE VENDOR IF SET AS VENDOR TO NOTIFY
            if ((whoToNotify & ConfigurationItemRecipient.Vendor) > 0)
            {
                // For reps, only RepVendor counts. The customer path accepts CustomerVendor or
                // CompanyVendor instead.
                if (notification.ConfigurationItem.RepVendor.IsNew == false && string.IsNullOrEmpty(notification.ConfigurationItem.VendorEmailAddress) == false)
                {
                    recipientEmailAddress = notification.ConfigurationItem.VendorEmailAddress.ToLower().Trim();

                    //Check if notification initiator already emailed for this event and it is the same user.
                    //If it was he is already part of the Audit History entry and does not need to be double logged.
                    if (initiatingRepEmailAddress == string.Empty || recipientEmailAddress != initiatingRepEmailAddress)
                    {
                        //Build email
                        notificationMessage = GetNotificationEmail(notification, ConfigurationItemRecipient.Vendor, false);
                        // The initiator exclusion works the same way as for the owner, so the
                        // initiator never gets a vendor copy of their own action.
                        notificationMessage.To = recipientEmailAddress;

                        // Send Email
                        if (NotificationHelper.SendConfigurationItemEmail(notificationMessage, notification.ConfigurationItem.VendorDisplayName, ConfigurationItemRecipient.Vendor))
                        {
                            recipientsSent = recipientsSent | ConfigurationItemRecipient.Vendor;
                        }
                    }
                }
            }
            // MAIL THE IS PEOPLE OTHER LIST
            if (SysConfig.Global.OthersToNotifyEnabled == true && (whoToNotify & ConfigurationItemRecipient.Others) > 0)
            {
                // Tracks whether any single member of the list was mailed. One success is enough
                // to set the Others bit.
                bool recipientsSentAllOthers = false;
                // With an empty list no message is built and the Others bit stays clear.
                if (notification.ConfigurationItem.OtherRepsToNotify.Count > 0)
                {   
                    //Build email
                    notificationMessage = GetNotificationEmail(notification, ConfigurationItemRecipient.Others, false);

                    // One message object is built once and reused; only its To address changes on
                    // each pass. Template work and attachment copying happen once, however many
                    // reps are listed.
                    foreach (SupportRepresentative supportRep in notification.ConfigurationItem.OtherRepsToNotify)
                    {

                        if (string.IsNullOrEmpty(supportRep.EmailAddress) == false)
                        {
                            //Check if notification initiator already emailed for this event and it is the same user.
                            //If it was he is already part of the Audit History entry and does not need to be double logged.
                            if (initiatingRepEmailAddress == string.Empty || supportRep.EmailAddress.ToLower().Trim() != initiatingRepEmailAddress)
                            {
                                // Reps without an address, and the initiator, are skipped without
                                // adding any error, so they never block the Others flag.
                                notificationMessage.To = supportRep.EmailAddress.ToLower().Trim();
                                if (NotificationHelper.SendConfigurationItemEmail(notificationMessage, supportRep.DisplayName, ConfigurationItemRecipient.OtherReps))
                                {
                                    // Each send is reported to the helper under OtherReps, while
                                    // success is recorded below under the Others bit.
                                    recipientsSentAllOthers = true;
                                }
                            }
                        }
                    }
                }

                // Check to see if any other emails went out.
                if (recipientsSentAllOthers == true)
                {
                    // With three listed reps where one send succeeds and two fail, the bit is
                    // still set. The failures show only in the error buffer.
                    recipientsSent = recipientsSent | ConfigurationItemRecipient.Others;
                }
            }

            // Only flags that really went out are returned, so Send's OR reflects delivered mail
            // rather than the configured recipients.
            return recipientsSent;
        }

        /// <summary>
        /// Sends the notifications to the customers.
        /// </summary>
        /// <seealso cref="SendSupportRepEmails"/>
        /// <param name="notification">The notification to send.</param>
        /// <param name="whoToNotify">The recipients based on the cfg items type options.</param>
        /// <returns>The recipients that were sent notification.</returns>
        private ConfigurationItemRecipient SendCustomerEmails(ConfigurationItemNotification notification, ConfigurationItemRecipient whoToNotify)
        {
            // Customer sends mirror SendSupportRepEmails, but no address is compared with the
            // initiator, so a customer is always included.
            ConfigurationItemRecipient recipientsSent = ConfigurationItemRecipient.None;
            Email notificationMessage = null;

            // MAIL THE SP OWNER 
            if ((whoToNotify & ConfigurationItemRecipient.Owner) > 0 && notification.ConfigurationItem.PrimaryCustomerOwner.IsNew == false && string.IsNullOrEmpty(notification.ConfigurationItem.PrimaryOwnerEmailAddress) == false)
            {
                // The true argument picks the customer wording, which uses LabelOnEud status
                // labels and leaves out the rep desktop link.
                notificationMessage = GetNotificationEmail(notification, ConfigurationItemRecipient.Owner, true);
                // The address is normalised the same way as in the rep path before it is sent.
                notificationMessage.To = notification.ConfigurationItem.PrimaryOwnerEmailAddress.ToLower().Trim();

                if (NotificationHelper.SendConfigurationItemEmail(notificationMessage, notification.ConfigurationItem.PrimaryOwnerDisplayName, ConfigurationItemRecipient.Owner))
                {
                    recipientsSent = recipientsSent | ConfigurationItemRecipient.Owner;
                }
            }

            // MAIL THE VENDOR
            if ((whoToNotify & ConfigurationItemRecipient.Vendor) > 0)
            {
                //See if either Vendor is set.
                if ((notification.ConfigurationItem.CustomerVendor.IsNew == false || notification.ConfigurationItem.CompanyVendor.IsNew == false) && string.IsNullOrEmpty(notification.ConfigurationItem.VendorEmailAddress) == false)
                {
                    // The customer path accepts either CustomerVendor or CompanyVendor, as long as
                    // a vendor email address exists.
                    notificationMessage = GetNotificationEmail(notification, ConfigurationItemRecipient.Vendor, true);
                    notificationMessage.To = notification.ConfigurationItem.VendorEmailAddress.ToLower().Trim();

                    if (NotificationHelper.SendConfigurationItemEmail(notificationMessage, notification.ConfigurationItem.VendorDisplayName, ConfigurationItemRecipient.Vendor))
                    {
                        recipientsSent = recipientsSent | ConfigurationItemRecipient.Vendor;
                    }
                }
            }
            // MAIL THE OTHERS LIST
            if (SysConfig.Global.OthersToNotifyEnabled == true && (whoToNotify & ConfigurationItemRecipient.Others) > 0)
            {
                // Like the rep Others block, this records whether at least one listed customer
                // received the message.
                bool recipientsSentAllOthers = false;
                if (notification.ConfigurationItem.OtherCustomersToNotify.Count > 0)
                {
                    //Build email
                    notificationMessage = GetNotificationEmail(notification, ConfigurationItemRecipient.Others, true);

                    // The single message built above is reused for each customer, with only To
                    // changing.
                    foreach (Customer customer in notification.ConfigurationItem.OtherCustomersToNotify)
                    {
                        if (string.IsNullOrEmpty(customer.EmailAddress) == false)
                        {
                            // Customers with an empty address are skipped silently. The rest each
                            // get the same message.
                            notificationMessage.To = customer.EmailAddress.ToLower().Trim();

                            if (NotificationHelper.SendConfigurationItemEmail(notificationMessage, customer.DisplayName, ConfigurationItemRecipient.OtherReps))
                            {
                                // A single success sets the flag, even if other customers in the
                                // list failed.
                                recipientsSentAllOthers = true;
                            }
                        }
                    }
                }

                // Check to see if any other emails went out.
                if (recipientsSentAllOthers == true)
                {
                    recipientsSent = recipientsSent | ConfigurationItemRecipient.Others;
                }
            }

            // Returns the subset of Owner, Vendor and Others bits whose sends succeeded.
            return recipientsSent;
        }

        /// <summary>
        /// Puts together notification emails from configurable message templates.
        /// </summary>
        /// <param name="notification">The notification to send.</param>
        /// <param name="recipientType">The recipient to choose the subject and body for (based on the cfg items type).</param>
        /// <param name="emailIsForCustomers">True if the message is different based on who the email is going to.  False if the message is the same regardless of who the email is going to.</param>
        /// <returns>An email message that represents the event that has taken place.</returns>
        private Email GetNotificationEmail(ConfigurationItemNotification notification, ConfigurationItemRecipient recipientType, bool emailIsForCustomers)
        {
            // What information will be appended to the email message.
            ConfigurationItemDetailsToInclude detailsToInclude = ConfigurationItemDetailsToInclude.None;

            // Every message starts from the global outbound reply-to address. The subject, body
            // and priority are then chosen by one of the two branches below.
            Email notificationEmail = new Email();
            // The sender comes from the global default outbound account, not from the initiating
            // rep or the item.
            notificationEmail.From = Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Global.DefaultOutboundEmailAccount.OutboundReplyToAddress;
            
            // Retrieve the notification setup information
            ConfigurationItemTypeCustomNotificationMap typeNotification = notification.ConfigurationItem.Type.CustomNotifications.Find(delegate(ConfigurationItemTypeCustomNotificationMap map)
                {
                    // A map matches when its event flags overlap the current event and its
                    // recipient flags overlap the requested recipient. Find returns the first such
                    // map, or null when none matches.
                    return ((map.NotificationEvent & notification.NotificationEvent) > 0 && (map.Recipients & recipientType) > 0);
                });

            // Create a new notification setup if cfg item type is not configured for notifications.
            if(typeNotification == null)
                typeNotification = new ConfigurationItemTypeCustomNotificationMap();

            // Create load span to load properties of ConfigurationItemCustomNofification class.
            ConfigurationItemCustomNotificationLoadSpan loadSpan = new ConfigurationItemCustomNotificationLoadSpan(true);
            
            // Load the notification.
            ConfigurationItemCustomNotification customNotification = new ConfigurationItemCustomNotification(typeNotification.ConfigurationItemCustomNotification.Identifier, loadSpan);

            //If Assign to Rep and message is present in the comments/message box, prepend to the email.
            string prependMessage = null;
            // Work-history text is put in front only for Owner mail on an item with a rep owner
            // and a non-empty message. Both template and built-in bodies use it.
            if (notification.NotificationEvent == ConfigurationItemNotificationEvent.WorkHistoryAdded &&
                recipientType == ConfigurationItemRecipient.Owner &&
                !notification.ConfigurationItem.PrimaryRepOwner.IsNew && notification.Message.Length > 0)
            {
                prependMessage = notification.Message + "<p>";
            }

            if (customNotification.IsNew == false)
            {
                // Create a new identifier for the notification attachments
                notificationEmail.Guid = Guid.NewGuid();

                // Set delivery priority
                notificationEmail.Priority = customNotification.DeliveryPriority;

                // The template text is read before any tag replacement, and the proxy then fills
                // in values for this item and message.
                string subject = customNotification.Subject;
                string body = customNotification.Message;

                // The tag-replacing proxy is opened only on this branch and disposed straight
                // after subject and body are done.
                using (CorrespondenceProxyService proxy = new CorrespondenceProxyService())
                {
                    // Replace any tags found with their actual values.
                    if (subject.Trim().Length > 0)
                    {
                        // Blank templates are not sent through the proxy. An empty subject stays
                        // empty, with no fallback subject on this branch.
                        subject = proxy.ReplaceTagsWithValues(notification.ConfigurationItem, subject, notification.Message);
                    }

                    if (body.Trim().Length > 0)
                    {
                        body = proxy.ReplaceTagsWithValues(notification.ConfigurationItem, body, notification.Message);
                    }
                }

                notificationEmail.Subject = subject;

                if (prependMessage != null)
                {
                    // In this branch the prepended work-history text goes in front of the template
                    // body, with no wrapping markup added.
                    notificationEmail.Body = prependMessage + body;
                }
                else
                {
                    // Next, the template's attachments are copied under the new Guid, so each
                    // email's files are kept apart from those of other sends.
                    notificationEmail.Body = body;
                }

                // Load attachment classes and copy its' files to the temp folder
                CorrespondenceAttachmentCollectionService.CopyCustomNoticationAttachments(customNotification, notificationEmail.Guid, notification.ConfigurationItem);
            }
            else
            {
                // Need to retrieve the custom subject and recipient-specific stored within the 
                // common application's setting.  Assign this value to the subject line.
                string subject = null;

                // Need to build the actual messaging portion of the event email.  Retrieve the event
                // setting stored within the common application's settings and carry out the process
                // appropriate for the event.
                StringBuilder message = new StringBuilder("<html><body>");

                // Customer and rep wording differ. Customers see LabelOnEud status labels and get
                // no rep desktop link, while reps see Label and get the RepDesktopUrl link.
                if (emailIsForCustomers)
                {
                    switch ((int)notification.NotificationEvent)
                    {
                        case ConfigurationItemNotificationEvent.InitialSave:
                            subject = CREATED_CUST_SUBJECT;
                            // When the owner display name is empty, the placeholder becomes empty
                            // and the sentence ends after created. Otherwise " for " plus the
                            // encoded name is added.
                            message.AppendFormat(CREATED_BODY, string.IsNullOrEmpty(notification.ConfigurationItem.PrimaryOwnerDisplayName) ? string.Empty : " for " + HtmlEncode(notification.ConfigurationItem.PrimaryOwnerDisplayName));
                            detailsToInclude = ConfigurationItemDetailsToInclude.Source | ConfigurationItemDetailsToInclude.Location | ConfigurationItemDetailsToInclude.Name | ConfigurationItemDetailsToInclude.Type | ConfigurationItemDetailsToInclude.Description;
                            break;
                        case ConfigurationItemNotificationEvent.StatusChange:
                            // The item name goes into the subject without HTML encoding, since the
                            // subject is not HTML. Inside the body it is encoded.
                            subject = string.Format(STATUS_CHANGE_SUBJECT, notification.ConfigurationItem.Name);
                            // With an item named Printer and statuses Open and Closed, the body
                            // reads that the status has changed from Open to Closed.
                            message.AppendFormat(STATUS_CHANGE_BODY, HtmlEncode(notification.ConfigurationItem.Name), HtmlEncode(notification.PreviousStatus.LabelOnEud), HtmlEncode(notification.ConfigurationItem.Status.LabelOnEud));
                            detailsToInclude = ConfigurationItemDetailsToInclude.Source | ConfigurationItemDetailsToInclude.Owner | ConfigurationItemDetailsToInclude.Location | ConfigurationItemDetailsToInclude.Name | ConfigurationItemDetailsToInclude.Type | ConfigurationItemDetailsToInclude.Description;
                            break;
                        case ConfigurationItemNotificationEvent.WorkHistoryAdded:
                            subject = string.Format(ADD_WORK_HISTORY_SUBJECT, notification.ConfigurationItem.Name);
                            // The initiator's name and the item name are encoded. The work-history
                            // message is placed into the body unchanged.
                            message.AppendFormat(ADD_WORK_HISTORY_BODY, HtmlEncode(notification.InitiatingSupportRep.DisplayName), HtmlEncode(notification.ConfigurationItem.Name), notification.Message);
                            detailsToInclude = ConfigurationItemDetailsToInclude.Source | ConfigurationItemDetailsToInclude.Owner | ConfigurationItemDetailsToInclude.Location | ConfigurationItemDetailsToInclude.Name | ConfigurationItemDetailsToInclude.Type | ConfigurationItemDetailsToInclude.Description;
                            break;
                    }
                }
                else
                {
                    switch ((int)notification.NotificationEvent)
                    {
                        case ConfigurationItemNotificationEvent.InitialSave:
                            // The " for name" suffix is built once and used in both the subject
                            // and the body. For example, an owner named Ops Team gives the subject
                            // ending "Configuration Item Created for Ops Team".
                            string initialSaveConfigItemName = string.IsNullOrEmpty(notification.ConfigurationItem.PrimaryOwnerDisplayName) ? string.Empty : " for " + notification.ConfigurationItem.PrimaryOwnerDisplayName;
                            // The rep subject carries the owner suffix, while the customer subject
                            // for the same event has no placeholder.
                            subject = string.Format(CREATED_REP_SUBJECT, initialSaveConfigItemName);
                            message.AppendFormat(CREATED_BODY, HtmlEncode(initialSaveConfigItemName));
                            detailsToInclude = ConfigurationItemDetailsToInclude.Source | ConfigurationItemDetailsToInclude.Location | ConfigurationItemDetailsToInclude.Name | ConfigurationItemDetailsToInclude.Type | ConfigurationItemDetailsToInclude.Description | ConfigurationItemDetailsToInclude.RepDesktopUrl;
                            break;
                        case ConfigurationItemNotificationEvent.StatusChange:
                            subject = string.Format(STATUS_CHANGE_SUBJECT, notification.ConfigurationItem.Name);
                            // Rep mail uses the internal Label of each status instead of
                            // LabelOnEud.
                            message.AppendFormat(STATUS_CHANGE_BODY, HtmlEncode(notification.ConfigurationItem.Name), HtmlEncode(notification.PreviousStatus.Label), HtmlEncode(notification.ConfigurationItem.Status.Label));
                            detailsToInclude = ConfigurationItemDetailsToInclude.Source | ConfigurationItemDetailsToInclude.Owner | ConfigurationItemDetailsToInclude.Location | ConfigurationItemDetailsToInclude.Name | ConfigurationItemDetailsToInclude.Type | ConfigurationItemDetailsToInclude.Description | ConfigurationItemDetailsToInclude.RepDesktopUrl;
                            break;
                        case ConfigurationItemNotificationEvent.WorkHistoryAdded:
                            subject = string.Format(ADD_WORK_HISTORY_SUBJECT, notification.ConfigurationItem.Name);
                            message.AppendFormat(ADD_WORK_HISTORY_BODY, HtmlEncode(notification.InitiatingSupportRep.DisplayName), HtmlEncode(notification.ConfigurationItem.Name), notification.Message);
                            detailsToInclude = ConfigurationItemDetailsToInclude.Source | ConfigurationItemDetailsToInclude.Owner | ConfigurationItemDetailsToInclude.Location | ConfigurationItemDetailsToInclude.Name | ConfigurationItemDetailsToInclude.Type | ConfigurationItemDetailsToInclude.Description | ConfigurationItemDetailsToInclude.RepDesktopUrl;
                            break;
                    }
                }

                // The details block follows the event sentence in its own paragraph. Which lines
                // appear depends on detailsToInclude and on the type's optional fields.
                message.AppendFormat("<p>{0}<p>", RetrieveConfigurationItemDetailText(notification.ConfigurationItem, detailsToInclude));

                // Built-in messages are always sent at High priority. Template messages take the
                // priority stored on the template.
                notificationEmail.Priority = EmailPriority.High;

                // Make sure we have a subject.
                if ((subject != null) && (subject.Length > 0))
                {
                    notificationEmail.Subject = subject;
                }
                else
                {
                    // The fallback subject is used when the event matched none of the switch
                    // cases, because subject is then still null.
                    notificationEmail.Subject = "[iSupport] Notification";
                }

                if (prependMessage != null)
                {
                    // The prepended text is put at index 0, in front of everything the builder
                    // already holds.
                    message.Insert(0, prependMessage);
                }

                // The body is only turned into a string here, after the optional insert at the
                // front.
                notificationEmail.Body = message.ToString();
            }

            // The returned message has no To address. Callers set it before each send.
            return notificationEmail;
        }
        
        /// <summary>
        /// Provides a partial body for the email notification.  This retrieves the configuration item details,
        /// that is the commonly described information about the configuration item.  This information is gathered
        /// from a variety of sources and put into a single formatted body text.  The exact information retrieved 
        /// is based on the configuration item and passed detail ENUM value.
        /// </summary>
        /// <param name="configurationItem">The configuration item for this notification.</param>
        /// <param name="details">The detail options of this notification.</param>
        /// <returns>The details of the configuration item in a notification friendly format.</returns>
        private string RetrieveConfigurationItemDetailText(ConfigurationItem configurationItem, ConfigurationItemDetailsToInclude details)
        {
            // Each requested part adds one line. For example, Source|Name gives the details
            // heading, then a Source line, then a Name line, in the fixed order of the checks
            // below.
            StringBuilder messageBody = new StringBuilder();

            // The heading appears only when at least one flag is requested. None gives an empty
            // string.
            if (details != ConfigurationItemDetailsToInclude.None)
            {
                messageBody.Append(CONFIGURATION_ITEM_DETAILS_TEXT);
            }

            if ((ConfigurationItemDetailsToInclude.Source & details) > 0)
            {
                messageBody.AppendFormat(CONFIGURATION_ITEM_DETAILS_SOURCE_TEXT, HtmlEncode(configurationItem.Source.ToString()));
            }
            // Location is shown only when it is both requested and enabled as an optional field on
            // the item's type. Owner below follows the same rule.
            if ((ConfigurationItemDetailsToInclude.Location & details) > 0 && ((configurationItem.Type.OptionalFields & ConfigurationItemTypeOptionalFields.Location) > 0))
            {
                messageBody.AppendFormat(CONFIGURATION_ITEM_DETAILS_LOCATION_TEXT, HtmlEncode(configurationItem.Location));
            }
            // Owner needs the PrimaryOwner optional field on the type, so customer InitialSave
            // mail, which never asks for Owner, leaves it out in any case.
            if ((ConfigurationItemDetailsToInclude.Owner & details) > 0 && ((configurationItem.Type.OptionalFields & ConfigurationItemTypeOptionalFields.PrimaryOwner) > 0))
            {
                messageBody.AppendFormat(CONFIGURATION_ITEM_DETAILS_OWNER_TEXT, HtmlEncode(configurationItem.PrimaryOwnerDisplayName));
            }
            if ((ConfigurationItemDetailsToInclude.Name & details) > 0)
            {
                messageBody.AppendFormat(CONFIGURATION_ITEM_DETAILS_NAME_TEXT, HtmlEncode(configurationItem.Name));
            }
            if ((ConfigurationItemDetailsToInclude.Type & details) > 0)
            {
                messageBody.AppendFormat(CONFIGURATION_ITEM_DETAILS_TYPE_TEXT, HtmlEncode(configurationItem.Type.Name));
            }
            if ((ConfigurationItemDetailsToInclude.Description & details) > 0)
            {
                // Unlike the other fields, the description is placed into the HTML as it is, with
                // no encoding.
                messageBody.AppendFormat(CONFIGURATION_ITEM_DETAILS_DESCRIPTION_TEXT, configurationItem.Description);
            }
            if ((ConfigurationItemDetailsToInclude.RepDesktopUrl & details) > 0)
            {
                // Get the rep desktop url.
                string url = UriProvider.GetRepConfigurationItemUrl(configurationItem);
                // The rep URL comes from UriProvider and is encoded once, then used as both the
                // link target and the link text.
                messageBody.AppendFormat(VIEW_CONFIGURATION_ITEM_LINK, HtmlEncode(url));
            }
            // The end-user link is added only when the flag is set and the end-user desktop is
            // enabled globally.
            if ((ConfigurationItemDetailsToInclude.EudUrl & details) > 0 && SysConfig.Global.EUDEnabled == true)
            {
                // Get the end user desktop url.
                string url = UriProvider.GetUserConfigurationItemUrl(configurationItem);
                messageBody.AppendFormat(VIEW_CONFIGURATION_ITEM_LINK, HtmlEncode(url));
            }

            // The result is a fragment with no surrounding paragraph. GetNotificationEmail wraps
            // it in paragraph tags.
            return messageBody.ToString();
        }

        /// <summary>
        /// Encodes plain text for inclusion in an HTML email body.
        /// </summary>
        /// <param name="value">The plain text value.</param>
        /// <returns>The HTML-encoded text.</returns>
        private static string HtmlEncode(string value)
        {
            // Wraps the framework's HttpUtility.HtmlEncode so that names and labels placed in
            // bodies cannot add markup.
            return System.Web.HttpUtility.HtmlEncode(value);
        }

        /// <summary>
        /// Create a note based on the notification information and add it to the audit history.
        /// </summary>
        /// <param name="notification">A configuration item notification.</param>
        /// <param name="peopleNotified">A flag indicating who was notified of this notification event.</param>
        private void AddNotificationNoteToAuditHistory(ConfigurationItemNotification notification, ConfigurationItemRecipient peopleNotified)
        {
            //Default note to have a header explaining the notification features.
            StringBuilder notificationSentToEntry = new StringBuilder("- ");

            // The entry starts with "- " followed by a short event label. For example,
            // StatusChange gives "- Status Changed" before the list of who was sent mail.
            switch ((int)notification.NotificationEvent)
            {
                case ConfigurationItemNotificationEvent.InitialSave:
                    notificationSentToEntry.Append("Initial Configuration Item Save");
                    break;
                case ConfigurationItemNotificationEvent.StatusChange:
                    notificationSentToEntry.Append("Status Changed");
                    break;
                case ConfigurationItemNotificationEvent.WorkHistoryAdded:
                    notificationSentToEntry.Append("Work History Added");
                    break;
                default:
                    // An unknown event adds no label, so the entry is just the dash and the
                    // recipient list.
                    notificationSentToEntry.Append(string.Empty);
                    break;
            }

            // The helper turns the flags into readable text. Because it receives only the
            // delivered flags, failed recipients are left out.
            notificationSentToEntry.Append(NotificationHelper.GetConfigurationItemNotificationSentToList(peopleNotified));

            // Save to the audit history
            ConfigurationItemAuditHistoryService.Save(new ConfigurationItemAuditHistory()
            {
                CreatedDate = DateTime.Now,
                Entry = notificationSentToEntry.ToString(),
                Owner = new SupportRepresentative(0),
                ConfigurationItem = new ConfigurationItem(notification.ConfigurationItem.Identifier)
            });
        }
        #endregion 

        #region Constants
        
        /// <summary>
        /// {0} takes either an empty string or " for " plus the owner display name, built in
        /// GetNotificationEmail.
        /// </summary>
        private const string CREATED_REP_SUBJECT = "[iSupport] Configuration Item Created{0}";
        /// <summary>
        /// Shared by customer and rep wording. Its {0} takes the same owner suffix, HTML-encoded.
        /// </summary>
        private const string CREATED_BODY = "This configuration item was created{0}.";
        private const string CREATED_CUST_SUBJECT = "[iSupport] Configuration Item Created";
        private const string STATUS_CHANGE_SUBJECT = "[iSupport] Configuration Item {0} Status Change";
        private const string STATUS_CHANGE_BODY = "The status of Configuration Item {0} has changed from {1} to {2}.";
        private const string ADD_WORK_HISTORY_SUBJECT = "[iSupport] Work History Added for Configuration Item {0}";
        /// <summary>
        /// {0} is the initiator's name, {1} the item name and {2} the work-history text, which
        /// follows a line break.
        /// </summary>
        private const string ADD_WORK_HISTORY_BODY = "{0} added the following work history entry for Configuration Item {1}.<br> {2}";
        private const string ADD_WORK_HISTORY_CUST_BODY = "{0} added work history for Configuration Item {1}.<br>{2}";
        /// <summary>
        /// Every detail line after this heading begins with a line break, so the heading and lines
        /// form one block.
        /// </summary>
        private const string CONFIGURATION_ITEM_DETAILS_TEXT = "<b>Details</b>";
        private const string CONFIGURATION_ITEM_DETAILS_SOURCE_TEXT = "<br>Source: {0}";
        private const string CONFIGURATION_ITEM_DETAILS_LOCATION_TEXT = "<br>Location: {0}";
        private const string CONFIGURATION_ITEM_DETAILS_OWNER_TEXT = "<br>Owner: {0}";
        private const string CONFIGURATION_ITEM_DETAILS_NAME_TEXT = "<br>Name: {0}";
        private const string CONFIGURATION_ITEM_DETAILS_TYPE_TEXT = "<br>Type: {0}";
        private const string CONFIGURATION_ITEM_DETAILS_DESCRIPTION_TEXT = "<p><b>Description</b><br>{0}";
        /// <summary>
        /// The same placeholder is used twice, so the URL appears as both the href value and the
        /// visible link text.
        /// </summary>
        private const string VIEW_CONFIGURATION_ITEM_LINK = "<p>Click the following link to view this item:<br><a href=\"{0}\">{0}</a>.";

        #endregion

        #region Destructor

        /// <summary>
        /// Deletes the specified <see cref="ConfigurationItemNotification"/> from the data repository.
        /// </summary>
        /// <param name="configurationItemNotification">The <see cref="ConfigurationItemNotification"/> to delete.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="configurationItemNotification"/> is null.</exception>
        public static void Delete(ConfigurationItemNotification configurationItemNotification)
        {
            // Only the null check runs first. The provider then removes the record inside a using
            // block, so it is disposed even when the delete throws.
            ValidateEntity(configurationItemNotification, "configurationItemNotification");
            using (ConfigurationItemNotificationProvider provider = new ConfigurationItemNotificationProvider())
            {
                provider.Delete(configurationItemNotification);
            }
        }
        #endregion

        /// <summary>
        /// Private flag set that says which item details RetrieveConfigurationItemDetailText
        /// writes. Each value is its own bit, so parts combine with OR and are tested with AND.
        /// </summary>
        [FlagsAttribute]
        private enum ConfigurationItemDetailsToInclude : int
        {
            /// <summary>
            /// None must stay zero. RetrieveConfigurationItemDetailText compares with None to
            /// decide whether to write the heading, and each AND test relies on zero meaning
            /// absent.
            /// </summary>
            None = 0x00000000,
            Source = 0x00000001,
            Owner = 0x00000002,
            Location = 0x00000004,
            Name = 0x00000008,
            Type = 0x00000010,
            Description = 0x00000020,
            RepDesktopUrl = 0x00000040,
            EudUrl = 0x00000080
        } //flags
    }
}
