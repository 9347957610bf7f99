using System;
using System.Text;
using Fenvolia.Exceptions;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.DomainObjects;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Utilities
{
    /// <summary>
    /// Provides helper functionality for the notification service.
    /// </summary>
    class NotificationServiceHelper
    {
        /// <summary>
        /// Message to log when email fails to be sent.
        /// </summary>
        private const string EMAIL_ERROR_MESSAGE = "Unable to send email to ({1}, {2}) for {3} notification.{0}Reason: {4}{0}";

        /// <summary>
        /// Message to log when email is not sent because it causes an email loop.
        /// </summary>
        private const string EMAIL_LOOP_MESSAGE = "Email was not sent to ({1}, {2} ) for {3} notification.{0}Reason: The address has been flagged for causing an email loop.{0}";

        /// <summary>
        /// Message to log when email is not sent because it is the same as the configured
        /// email notification reply-to address.
        /// </summary>
        private const string EMAIL_GLOBAL_REPLY_TO_MESSAGE = "Email was not sent to ({1}, {2} ) for {3} notification.{0}Reason: The address is the same as the configured email notification reply-to address.{0}";

        /// <summary>
        /// Created on first read and kept across calls, so messages from several sends on one
        /// instance build up. Setting null makes the next read start a new collector.
        /// </summary>
        private StringBuilder innerErrorMessage;
        /// <summary>
        /// Gets or sets the inner error message collector.
        /// </summary>
        public StringBuilder InnerErrorMessage
        {
            get { 
                if (innerErrorMessage == null)
                {
                    innerErrorMessage = new StringBuilder();
                }
                return innerErrorMessage; 
            }
            set { innerErrorMessage = value; }
        }

        /// <summary>
        /// Sends an incident notification email to the corresponding party.
        /// </summary>
        /// <param name="email">Email to send.</param>
        /// <param name="name">The name of the user to send the email to.</param>
        /// <param name="recipientType">Incident notification recipient</param>
        /// <returns>Returns true if email was able to be sent; otherwise, false.</returns>
        public bool SendEmail(Email email, string name, IncidentNotificationRecipient recipientType)
        {
            // The reply-to check comes first, so an address that is both the reply-to and flagged
            // as a loop logs only the reply-to message.
            using (var emailAddressProxyService = new InboundEmailAddressProxyService())
            {
                if (emailAddressProxyService.IsGlobalReplyToAddress(email.To))
                {
                    // Format arguments: {0} newline, {1} name, {2} address, {3} recipient type,
                    // {4} exception message.
                    InnerErrorMessage.AppendFormat(EMAIL_GLOBAL_REPLY_TO_MESSAGE, Environment.NewLine, name, email.To, recipientType.ToString());
                }
                else if (emailAddressProxyService.IsEmailLoop(email.To))
                {
                    InnerErrorMessage.AppendFormat(EMAIL_LOOP_MESSAGE, Environment.NewLine, name, email.To, recipientType.ToString());
                }
                else
                {
                    try
                    {
                        // True is returned only when Send does not throw. Every other path falls
                        // through to false.
                        EmailService.Send(email);

                        // We know this will be a successful send if we get here.
                        return true;
                    }
                    catch (Exception exception)
                    {
                        // Add error information to the inner error message.
                        InnerErrorMessage.AppendFormat(
                            EMAIL_ERROR_MESSAGE, Environment.NewLine, name, email.To, recipientType.ToString(), exception.Message);

                        // Get the inner exceptions if there are any
                        if (exception.InnerException != null)
                        {
                            // The top-level message counts as reason 1, so inner messages are
                            // numbered from 2. Two nested inner exceptions give "Reason (2)" and
                            // "Reason (3)".
                            int count = 1;
                            Exception innerException = exception.InnerException;
                            while (innerException != null)
                            {
                                InnerErrorMessage.AppendFormat("Reason ({1}): {2}{0}", Environment.NewLine, ++count, innerException.Message);

                                innerException = innerException.InnerException;
                            }
                        }
                    }
                }

                // Notification was not able to be sent to the end user.
                return false;
            }
        }

        /// <summary>
        /// Sends a Configuration Item notification email to the corresponding party.
        /// </summary>
        /// <param name="email">Email to send.</param>
        /// <param name="name">The name of the user to send the email to.</param>
        /// <param name="recipientType">The CI notification recipient</param>
        /// <returns>Returns true if email was able to be sent; otherwise, false.</returns>
        public bool SendConfigurationItemEmail(Email email, string name, ConfigurationItemRecipient recipientType)
        {
            // Same check order and error logging as SendEmail.
            using (var emailAddressProxyService = new InboundEmailAddressProxyService())
            {
                if (emailAddressProxyService.IsGlobalReplyToAddress(email.To))
                {
                    InnerErrorMessage.AppendFormat(EMAIL_GLOBAL_REPLY_TO_MESSAGE, Environment.NewLine, name, email.To, recipientType.ToString());
                }
                else if (emailAddressProxyService.IsEmailLoop(email.To))
                {
                    InnerErrorMessage.AppendFormat(EMAIL_LOOP_MESSAGE, Environment.NewLine, name, email.To, recipientType.ToString());
                }
                else
                {
                    try
                    {
                        EmailService.Send(email);
                        return true;
                    }
                    catch (Exception exception)
                    {
                        // Add error information to the inner error message.
                        InnerErrorMessage.AppendFormat(
                            EMAIL_ERROR_MESSAGE, Environment.NewLine, name, email.To, recipientType.ToString(), exception.Message);

                        // Get the inner exceptions if there are any
                        if (exception.InnerException != null)
                        {
                            // Inner messages are numbered from 2, as in SendEmail.
                            int count = 1;
                            Exception innerException = exception.InnerException;
                            while (innerException != null)
                            {
                                InnerErrorMessage.AppendFormat("Reason ({1}): {2}{0}", Environment.NewLine, ++count, innerException.Message);

                                innerException = innerException.InnerException;
                            }
                        }
                    }
                }


                // Email was not able to be sent to the end user.
                return false;
            }
        }

        /// <summary>
        /// Generates a string representing all the recipients.
        /// </summary>
        /// <param name="customersNotified">Notification recipient options to be considered for a customer.</param>
        /// <param name="supportRepsNotified">Notification recipient options to be considered for a support rep.</param>
        /// <returns>Returns a comma separated list of notification recipients.</returns>
        public string GetNotificationSentToList(IncidentNotificationRecipient customersNotified, IncidentNotificationRecipient supportRepsNotified)
        {
            StringBuilder sentToBuilder = new StringBuilder();
            // The result starts with a space so it can follow a label directly. A flag counts as
            // set when its masked value compares above Invalid. If both Customer and CustomerCc
            // are set, only "customer, " is written.
            sentToBuilder.Append(" notification sent to ");
            
            // Customer recipients
            if ((customersNotified & IncidentNotificationRecipient.Customer) > IncidentNotificationRecipient.Invalid)
                sentToBuilder.Append("customer, ");
            else if ((customersNotified & IncidentNotificationRecipient.CustomerCc) > IncidentNotificationRecipient.Invalid)
                sentToBuilder.Append("customer and CC others to notify, ");
            
            if ((customersNotified & IncidentNotificationRecipient.Cc) > IncidentNotificationRecipient.Invalid)
                sentToBuilder.Append("others to notify, ");
            
            if ((customersNotified & IncidentNotificationRecipient.Approver) > IncidentNotificationRecipient.Invalid)
                sentToBuilder.Append("customer approver, ");

            if ((customersNotified & IncidentNotificationRecipient.Sender) > IncidentNotificationRecipient.Invalid)
                sentToBuilder.Append("email sender, ");

            // Support Rep recipients
            if ((supportRepsNotified & IncidentNotificationRecipient.Author) > IncidentNotificationRecipient.Invalid)
                sentToBuilder.Append("author, ");

            // If both are set, AssigneeViaEmail wins over AssigneeCcViaEmail.
            if ((supportRepsNotified & IncidentNotificationRecipient.AssigneeViaEmail) > IncidentNotificationRecipient.Invalid)
                sentToBuilder.Append("current assignee via email, ");
            else if ((supportRepsNotified & IncidentNotificationRecipient.AssigneeCcViaEmail) > IncidentNotificationRecipient.Invalid)
                sentToBuilder.Append("current assignee via email and CC others to notify, ");

            if ((supportRepsNotified & IncidentNotificationRecipient.AssigneeViaPager) > IncidentNotificationRecipient.Invalid)
                sentToBuilder.Append("current assignee via pager, ");

            if ((supportRepsNotified & IncidentNotificationRecipient.AssigneeFirstRepToNotify) > IncidentNotificationRecipient.Invalid)
                sentToBuilder.Append("current assignee's first rep to notify, ");

            if ((supportRepsNotified & IncidentNotificationRecipient.AssigneeSecondRepToNotify) > IncidentNotificationRecipient.Invalid)
                sentToBuilder.Append("current assignee's second rep to notify, ");

            if ((supportRepsNotified & IncidentNotificationRecipient.PreviousAssigneeViaEmail) > IncidentNotificationRecipient.Invalid)
                sentToBuilder.Append("previous assignee via email, ");

            if ((supportRepsNotified & IncidentNotificationRecipient.PreviousAssigneeViaPager) > IncidentNotificationRecipient.Invalid)
                sentToBuilder.Append("previous assignee via pager, ");

            if ((supportRepsNotified & IncidentNotificationRecipient.PreviousAssigneeFirstRepToNotify) > IncidentNotificationRecipient.Invalid)
                sentToBuilder.Append("previous assignee's first rep to notify, ");

            if ((supportRepsNotified & IncidentNotificationRecipient.PreviousAssigneeSecondRepToNotify) > IncidentNotificationRecipient.Invalid)
                sentToBuilder.Append("previous assignee's second rep to notify, ");

            if ((supportRepsNotified & IncidentNotificationRecipient.ApproverViaEmail) > IncidentNotificationRecipient.Invalid)
                sentToBuilder.Append("support rep approver via email, ");

            if ((supportRepsNotified & IncidentNotificationRecipient.ApproverViaPager) > IncidentNotificationRecipient.Invalid)
                sentToBuilder.Append("support rep approver via pager, ");

            // Common rep/customer recipients
            if ((customersNotified & IncidentNotificationRecipient.Approvers) > IncidentNotificationRecipient.Invalid ||
                (supportRepsNotified & IncidentNotificationRecipient.Approvers) > IncidentNotificationRecipient.Invalid)
                sentToBuilder.Append("approvers, ");

            if ((customersNotified & IncidentNotificationRecipient.AssociatedIncidentCustomers) > IncidentNotificationRecipient.Invalid)
                sentToBuilder.Append("associated incidents' customers, ");

            if ((customersNotified & IncidentNotificationRecipient.AssociatedAssetOwners) > IncidentNotificationRecipient.Invalid)
                sentToBuilder.Append("associated assets' owners, ");

            if ((customersNotified & IncidentNotificationRecipient.ClientSubmittingUpdate) > IncidentNotificationRecipient.Invalid)
                sentToBuilder.Append("customer submitting update, ");

            // This and the checks below test both arguments but write the label once, even when
            // both have it set.
            if ((customersNotified & IncidentNotificationRecipient.RequestedBy) > IncidentNotificationRecipient.Invalid ||
                (supportRepsNotified & IncidentNotificationRecipient.RequestedBy) > IncidentNotificationRecipient.Invalid)
                sentToBuilder.Append("requested by, ");

            if ((customersNotified & IncidentNotificationRecipient.Recipient) > IncidentNotificationRecipient.Invalid ||
                (supportRepsNotified & IncidentNotificationRecipient.Recipient) > IncidentNotificationRecipient.Invalid)
                sentToBuilder.Append("recipient, ");

            if ((customersNotified & IncidentNotificationRecipient.BillTo) > IncidentNotificationRecipient.Invalid ||
                (supportRepsNotified & IncidentNotificationRecipient.BillTo) > IncidentNotificationRecipient.Invalid)
                sentToBuilder.Append("bill to, ");

            if ((customersNotified & IncidentNotificationRecipient.Vendor) > IncidentNotificationRecipient.Invalid ||
                (supportRepsNotified & IncidentNotificationRecipient.Vendor) > IncidentNotificationRecipient.Invalid)
                sentToBuilder.Append("vendor, ");

            if ((customersNotified & IncidentNotificationRecipient.CustomerOrCompanyPrimaryContact) > IncidentNotificationRecipient.Invalid ||
                (supportRepsNotified & IncidentNotificationRecipient.CustomerOrCompanyPrimaryContact) > IncidentNotificationRecipient.Invalid)
                sentToBuilder.Append("customer or company's primary contact, ");

            if ((customersNotified & IncidentNotificationRecipient.InternalContacts) > IncidentNotificationRecipient.Invalid ||
                (supportRepsNotified & IncidentNotificationRecipient.InternalContacts) > IncidentNotificationRecipient.Invalid)
                sentToBuilder.Append("internal contacts, ");

            if ((customersNotified & IncidentNotificationRecipient.ExternalContacts) > IncidentNotificationRecipient.Invalid ||
                (supportRepsNotified & IncidentNotificationRecipient.ExternalContacts) > IncidentNotificationRecipient.Invalid)
                sentToBuilder.Append("external contacts, ");
            
            // Replace last comma and space with a period.
            sentToBuilder.Replace(", ", ".", (sentToBuilder.Length - 3), 3);

            // Replace last comma with "and"
            string sentToList = sentToBuilder.ToString();
            // Example: " notification sent to customer, author, " becomes "... customer, author."
            // and then "... customer, and author.". With one label there is no ", " left, so only
            // the period is applied. With none set, " notification sent to " is returned
            // unchanged.
            int lastIndex = sentToList.LastIndexOf(", ");
            if (lastIndex > -1)
            {
                return sentToList.Substring(0, lastIndex + 2) + "and " + sentToList.Substring(lastIndex + 2);
            }

            return sentToList;
        }

        /// <summary>
        /// Generates a string representing all the configuration item recipients.
        /// </summary>
        /// <param name="peopleNotified">Notification recipient options to be considered for a configuration item.</param>
        /// <returns>Returns a comma separated list of notification recipients.</returns>
        public string GetConfigurationItemNotificationSentToList(ConfigurationItemRecipient peopleNotified)
        {
            // Same building and final punctuation rules as GetNotificationSentToList.
            StringBuilder sentToBuilder = new StringBuilder();
            sentToBuilder.Append(" notification sent to ");

            // CI recipients
            if ((peopleNotified & ConfigurationItemRecipient.Owner) > ConfigurationItemRecipient.Invalid)
                sentToBuilder.Append("owner, ");

            if ((peopleNotified & ConfigurationItemRecipient.Vendor) > ConfigurationItemRecipient.Invalid)
                sentToBuilder.Append("vendor, ");

            if ((peopleNotified & ConfigurationItemRecipient.Others) > ConfigurationItemRecipient.Invalid)
                sentToBuilder.Append("others to notify, ");

            // Replace last comma and space with a period.
            sentToBuilder.Replace(", ", ".", (sentToBuilder.Length - 3), 3);

            // Replace last comma with "and"
            string sentToList = sentToBuilder.ToString();
            // Example: "owner, vendor, " ends as "owner, and vendor.". A single label ends as
            // "owner.".
            int lastIndex = sentToList.LastIndexOf(", ");
            if (lastIndex > -1)
            {
                return sentToList.Substring(0, lastIndex + 2) + "and " + sentToList.Substring(lastIndex + 2);
            }

            return sentToList;
        }

        /// <summary>
        /// Removes any image tags in the passed in message
        /// </summary>
        /// <param name="message">Message to have <img> tags removed from</param>
        /// <returns>The message without any <img> tags</returns>
        public string RemoveImageTags(string message)
        {
            // Matching is case-sensitive, so "<IMG" stays. An '<img' with no later '>' is left
            // as it is, together with the text after it. A null message
            // throws.
            int currentIndex = message.IndexOf("<img");
            while (currentIndex != -1)
            {
                // Example: in "a<img src=x>b", the tag spans index 1 to the '>' at 11, so "<img
                // src=x>" is removed.
                int closeIndex = message.IndexOf(">", currentIndex);
                if (closeIndex == -1)
                {
                    break;
                }
                string imgTag = message.Substring(currentIndex, closeIndex + 1 - currentIndex);

                // Replace it with nothing
                message = message.Replace(imgTag, "");

                // Replace removes every copy of the same tag at once. The search then restarts
                // from the start of the shortened message.
                currentIndex = message.IndexOf("<img");
            }

            return message;
        }
    }
}
