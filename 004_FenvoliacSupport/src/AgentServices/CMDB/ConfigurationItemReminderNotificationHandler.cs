/*
 * Sends reminder emails for configuration items whose warranty, maintenance contract or lease ends
 * a set number of days from today. SendReminders loads the item types that have each of those
 * three optional fields turned on. It passes each set of types, with its event, to
 * SendReminderForEvent. For each type, that method finds the items ending on the target day and
 * can mail each primary owner separately. It can also send one digest listing all those items to
 * the type's other addresses. Either message uses built-in HTML templates or the type's matching
 * custom notification, and send failures are reported through the Error event without stopping the
 * run.
 */
using System;
using System.Text;
using System.Net.Mail;
using System.Net.Mime;
using System.IO;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.DomainObjects;

namespace Fenvolia.cSupport.AgentServices.CMDB
{
    /// <summary>
    /// Keeps no state between calls apart from Error subscribers, so SendReminders can be called
    /// repeatedly; each run recomputes the target day from the current clock.
    /// </summary>
    public class ConfigurationItemReminderNotificationHandler
    {
        /// <summary>
        /// Templates come in pairs for each event: the MAIL pair builds the individual owner
        /// message and the NEWSLETTER pair builds the digest for other recipients. Every {0} is
        /// filled with the expiration date as a short date string in the current culture.
        /// </summary>
        private const string EXPIRED_MAINT_MAIL_SUBJECT = "[iSupport] Configuration Item Maintenance Expiring on {0}";
        private const string EXPIRED_MAINT_MAIL_BODY = "The maintenance contract for the following asset is set to expire on {0}.";

        private const string EXPIRED_MAINT_NEWSLETTER_SUBJECT = "[iSupport] Configuration Item Maintenance Expiring on {0}";
        private const string EXPIRED_MAINT_NEWSLETTER_BODY = "The maintenance contracts for the following assets are set to expire on {0}:";

        private const string EXPIRED_WARRANTY_MAIL_SUBJECT = "[iSupport] Configuration Item Warranty Expiring on {0}";
        private const string EXPIRED_WARRANTY_MAIL_BODY = "The warranty for the following asset is set to expire on {0}.";

        private const string EXPIRED_WARRANTY_NEWSLETTER_SUBJECT = "[iSupport] Configuration Item Warranties Expiring on {0}";
        private const string EXPIRED_WARRANTY_NEWSLETTER_BODY = "The warranties for the following assets are set to expire on {0}:";

        private const string EXPIRED_LEASE_MAIL_SUBJECT = "[iSupport] Configuration Item Lease Expiring on {0}";
        private const string EXPIRED_LEASE_MAIL_BODY = "The lease for the following configuration items is set to expire on {0}.";

        private const string EXPIRED_LEASE_NEWSLETTER_SUBJECT = "[iSupport] Configuration Item Leases Expiring on {0}";
        private const string EXPIRED_LEASE_NEWSLETTER_BODY = "The leases for the following configuration items are set to expire on {0}:";

        /// <summary>
        /// {0} is SysConfig.Global.TechClientURL and {1} is the item's identifier. The URL is
        /// written both as the href and as the visible text, and the base URL is joined directly to
        /// the path, so it has to end with its own separator.
        /// </summary>
        private const string MSG_TEXT_CONFIGURATION_ITEM_LINK = "Click the following link to view this asset: <a href=\"{0}ConfigurationItem/Default.aspx?ID={1}\">{0}ConfigurationItem/Default.aspx?ID={1}</a>";
        /// <summary>
        /// {0} is the item name and {1} is the type name; the caller appends further detail lines
        /// after this, each preceded by &lt;br&gt;.
        /// </summary>
        private const string MSG_TEXT_CONFIGURATION_ITEM_DETALS = "<b>Configuration Item Details</b><br>Name: {0}<br>Type: {1}";

        /// <summary>
        /// Raised once per failed send. It carries the item name for an owner mail or the type name
        /// for a digest, together with the event and a flag that is true only for owner mail. With
        /// no subscribers, failures are dropped.
        /// </summary>
        public event ConfigurationItemReminderNotificationErrorHandler Error;
        /// <summary>
        /// Raises Error only when at least one handler is attached; derived classes can override
        /// this to intercept each failure.
        /// </summary>
        protected virtual void OnError(ConfigurationItemReminderNotificationErrorEventArgs e)
        {
            if (Error != null)
                Error(this, e);
        }

        public ConfigurationItemReminderNotificationHandler()
        {
        }

        /// <summary>
        /// Runs the three events in turn: warranty, then maintenance, then lease. Each pass is
        /// independent, so an item whose warranty and maintenance both hit their target days gets
        /// two separate reminders in one run.
        /// </summary>
        public void SendReminders()
        {
            // One load span serves all three type queries, so it has to request every field that
            // any of the events reads. That covers the notify flags, lead days and other-address
            // lists for all three events, plus the custom notification maps with their subjects,
            // messages, priorities, attachment flags and recipient flags.
            ConfigurationItemTypeLoadSpan configurationItemTypeLoadSpan = new ConfigurationItemTypeLoadSpan();
            configurationItemTypeLoadSpan.Name.Load = true;
            configurationItemTypeLoadSpan.OptionalFields.Load = true;

            configurationItemTypeLoadSpan.WarrantyWhoToNotify.Load = true;
            configurationItemTypeLoadSpan.WarrantyExpirationDays.Load = true;
            configurationItemTypeLoadSpan.WarrantyOtherEmail.Load = true;

            configurationItemTypeLoadSpan.MaintenanceWhoToNotify.Load = true;
            configurationItemTypeLoadSpan.MaintenanceOtherEmail.Load = true;
            configurationItemTypeLoadSpan.MaintenanceExpirationDays.Load = true;

            configurationItemTypeLoadSpan.LeaseDefaultInterval.Load = true;
            configurationItemTypeLoadSpan.LeaseExpirationDays.Load = true;
            configurationItemTypeLoadSpan.LeaseOtherEmail.Load = true;
            configurationItemTypeLoadSpan.LeaseWhoToNotify.Load = true;

            configurationItemTypeLoadSpan.CustomNotifications.MaintenanceWarrantyRecipients.Load = true;
            configurationItemTypeLoadSpan.CustomNotifications.ConfigurationItemCustomNotification.DeliveryPriority.Load = true;
            configurationItemTypeLoadSpan.CustomNotifications.ConfigurationItemCustomNotification.Guid.Load = true;
            configurationItemTypeLoadSpan.CustomNotifications.ConfigurationItemCustomNotification.Subject.Load = true;
            configurationItemTypeLoadSpan.CustomNotifications.ConfigurationItemCustomNotification.Message.Load = true;
            configurationItemTypeLoadSpan.CustomNotifications.ConfigurationItemCustomNotification.IncludeAttachments.Load = true;
            configurationItemTypeLoadSpan.CustomNotifications.NotificationEvent.Load = true;
            configurationItemTypeLoadSpan.CustomNotifications.Recipients.Load = true;
            
            EntityQuery configurationItemTypeQuery = null;
            EntityQuery.SearchFilterCriteria searchFilterCriteria = null;

            //SEND THE WARRANTY NOTIFICATIONS
            configurationItemTypeQuery = new EntityQuery();
            // Keeps types whose OptionalFields flags include Warranty. A type with several of
            // these flags set is returned by each matching query and is processed once per event.
            searchFilterCriteria = new EntityQuery.SearchFilterCriteria();
            searchFilterCriteria.IsAndFilter = false;
            searchFilterCriteria.PropertyName = "OptionalFields";
            searchFilterCriteria.Condition = EntityQuery.SearchFilterCondition.InFlag;
            searchFilterCriteria.Value = ConfigurationItemTypeOptionalFields.Warranty;
            configurationItemTypeQuery.SearchFilters.Add(searchFilterCriteria);

            ConfigurationItemTypeCollection configurationItemTypeCollection = ConfigurationItemTypeCollectionService.Get(configurationItemTypeQuery, configurationItemTypeLoadSpan, true);
            // Types without the Warranty flag never reach the warranty pass, even if their items
            // have a warranty end date.
            SendReminderForEvent(ConfigurationItemNotificationEvent.WarrantyExpiring, configurationItemTypeCollection);

            
            //SEND THE MAINTENANCE NOTIFICATIONS
            configurationItemTypeQuery = new EntityQuery();
            // Same query shape as the warranty pass, selecting types with the Maintenance flag.
            searchFilterCriteria = new EntityQuery.SearchFilterCriteria();
            searchFilterCriteria.IsAndFilter = false;
            searchFilterCriteria.PropertyName = "OptionalFields";
            searchFilterCriteria.Condition = EntityQuery.SearchFilterCondition.InFlag;
            searchFilterCriteria.Value = ConfigurationItemTypeOptionalFields.Maintenance;
            configurationItemTypeQuery.SearchFilters.Add(searchFilterCriteria);

            configurationItemTypeCollection = ConfigurationItemTypeCollectionService.Get(configurationItemTypeQuery, configurationItemTypeLoadSpan, true);
            SendReminderForEvent(ConfigurationItemNotificationEvent.MaintenanceExpiring, configurationItemTypeCollection);
            

            //SEND THE LEASE NOTIFICATIONS
            configurationItemTypeQuery = new EntityQuery();
            // Same query shape again, selecting types with the Lease flag.
            searchFilterCriteria = new EntityQuery.SearchFilterCriteria();
            searchFilterCriteria.IsAndFilter = false;
            searchFilterCriteria.PropertyName = "OptionalFields";
            searchFilterCriteria.Condition = EntityQuery.SearchFilterCondition.InFlag;
            searchFilterCriteria.Value = ConfigurationItemTypeOptionalFields.Lease;
            configurationItemTypeQuery.SearchFilters.Add(searchFilterCriteria);

            configurationItemTypeCollection = ConfigurationItemTypeCollectionService.Get(configurationItemTypeQuery, configurationItemTypeLoadSpan, true);
            SendReminderForEvent(ConfigurationItemNotificationEvent.LeaseExpiring, configurationItemTypeCollection);
            
        }

        /// <summary>
        /// Handles one event for the given types. For each type it builds an item query by type
        /// identifier plus an end-date window for that event, and picks the owner and other custom
        /// maps. It then sends the owner mails item by item and one digest at the end. A type with
        /// no matching items sends nothing at all.
        /// </summary>
        private void SendReminderForEvent(ConfigurationItemNotificationEvent evt, ConfigurationItemTypeCollection types)
        {
            string newsletterBodyText = null;
            string newsletterSubjectText = null;
            string mailBodyText = null;
            string mailSubjectText = null;
            // Picks the four default templates for the event. Any other event value leaves all
            // four null, though SendReminders passes only the three listed values.
            switch ((int)evt)
            {
                case ConfigurationItemNotificationEvent.MaintenanceExpiring:
                    newsletterBodyText = EXPIRED_MAINT_NEWSLETTER_BODY;
                    newsletterSubjectText = EXPIRED_MAINT_NEWSLETTER_SUBJECT;
                    mailBodyText = EXPIRED_MAINT_MAIL_BODY;
                    mailSubjectText = EXPIRED_MAINT_MAIL_SUBJECT;
                    break;
                case ConfigurationItemNotificationEvent.WarrantyExpiring:
                    newsletterBodyText = EXPIRED_WARRANTY_NEWSLETTER_BODY;
                    newsletterSubjectText = EXPIRED_WARRANTY_NEWSLETTER_SUBJECT;
                    mailBodyText = EXPIRED_WARRANTY_MAIL_BODY;
                    mailSubjectText = EXPIRED_WARRANTY_MAIL_SUBJECT;
                    break;
                case ConfigurationItemNotificationEvent.LeaseExpiring:
                    newsletterBodyText = EXPIRED_LEASE_NEWSLETTER_BODY;
                    newsletterSubjectText = EXPIRED_LEASE_NEWSLETTER_SUBJECT;
                    mailBodyText = EXPIRED_LEASE_MAIL_BODY;
                    mailSubjectText = EXPIRED_LEASE_MAIL_SUBJECT;
                    break;
            }

            // These working variables are declared once and reassigned for every type. Each of the
            // three event branches below sets shouldSendEmail, shouldSendNewsletter, mailTo and
            // expirationDate.
            Boolean shouldSendEmail = false;
            Boolean shouldSendNewsletter = false;
            StringBuilder mailMessage = null;
            StringBuilder newsletterMessage = null;
            String expirationDate = null;
            String mailTo = null;
            String mailSubjectLine = null;
            MailMessage newsletter = null;
            EntityQuery configurationItemQuery = null;
            EntityQuery.SearchFilterCriteria searchFilterCriteria = null;
            ConfigurationItemCollection configurationItemCollection = null;
            // The item load span covers name, source, type name, location, description, status
            // label, all three end dates and the owner's name and email; these feed the default
            // body and the owner address. It also covers the type's custom notification fields
            // used for tag replacement and priority.
            ConfigurationItemLoadSpan cits = new ConfigurationItemLoadSpan();
            cits.Name.Load = true;
            cits.Source.Load = true;
            cits.Type.Name.Load = true;
            cits.Type.CustomNotifications.ConfigurationItemCustomNotification.Subject.Load = true;
            cits.Type.CustomNotifications.ConfigurationItemCustomNotification.Message.Load = true;
            cits.Type.CustomNotifications.ConfigurationItemCustomNotification.IncludeAttachments.Load = true;
            cits.Type.CustomNotifications.ConfigurationItemCustomNotification.DeliveryPriority.Load = true;
            cits.Type.CustomNotifications.ConfigurationItemCustomNotification.Guid.Load = true;
            cits.Type.CustomNotifications.NotificationEvent.Load = true;
            cits.Type.CustomNotifications.Recipients.Load = true;
            cits.Location.Load = true;
            cits.Description.Load = true;
            cits.Status.Label.Load = true;
            cits.WarrantyEndDate.Load = true;
            cits.MaintenanceEndDate.Load = true;
            cits.LeaseEndDate.Load = true;
            cits.PrimaryOwnerDisplayName.Load = true;
            cits.PrimaryOwnerEmailAddress.Load = true;

            // Each type is handled on its own: its own query, its own custom maps, its own owner
            // mails and its own digest.
            foreach (ConfigurationItemType type in types)
            {
                // Every item query starts with a filter on the current type's identifier. The
                // date-window filter for the event is added to the same query below, and both are
                // AND conditions.
                configurationItemQuery = new EntityQuery();
                searchFilterCriteria = new EntityQuery.SearchFilterCriteria();
                searchFilterCriteria.IsAndFilter = true;
                searchFilterCriteria.PropertyName = "Type.Identifier";
                searchFilterCriteria.Condition = EntityQuery.SearchFilterCondition.Is;
                searchFilterCriteria.Value = type.Identifier;
                configurationItemQuery.SearchFilters.Add(searchFilterCriteria);

                // This message is never sent. It only collects the custom notification's
                // attachments for the digest, and they are copied onto the real digest message at
                // the end.
                newsletter = new MailMessage();

                ConfigurationItemTypeCustomNotificationMapCollection customNotifications = type.CustomNotifications;

                // Takes the first custom map whose event flags overlap evt and whose recipient
                // flags include Owner; that map drives the owner mail. The second lookup below
                // does the same for Other and drives the digest.
                ConfigurationItemTypeCustomNotificationMap customNotificationMap = customNotifications.Find(map =>
                        (map.NotificationEvent & evt) > 0 &&
                        (map.MaintenanceWarrantyRecipients & ConfigurationItemMaintenanceWarrantyRecipient.Owner) > 0);

                customNotifications = type.CustomNotifications;

                ConfigurationItemTypeCustomNotificationMap otherManagerCustomNotificationMap = customNotifications.Find(map =>
                        (map.NotificationEvent & evt) > 0 &&
                        (map.MaintenanceWarrantyRecipients & ConfigurationItemMaintenanceWarrantyRecipient.Other) > 0);

                // When no map matches, an empty map is used so later code can test IsNew instead
                // of null. The IsNew branches below are the ones that use the built-in templates.
                if (customNotificationMap == null)
                    customNotificationMap = new ConfigurationItemTypeCustomNotificationMap();

                if (otherManagerCustomNotificationMap == null)
                    otherManagerCustomNotificationMap = new ConfigurationItemTypeCustomNotificationMap();


                if (evt == ConfigurationItemNotificationEvent.MaintenanceExpiring)
                {
                    searchFilterCriteria = new EntityQuery.SearchFilterCriteria();
                    searchFilterCriteria.IsAndFilter = true;
                    searchFilterCriteria.PropertyName = "MaintenanceEndDate";
                    searchFilterCriteria.Condition = EntityQuery.SearchFilterCondition.Between;
                    // Value is midnight of the day N days ahead and Value2 is one tick before the
                    // following midnight, so only end dates on that single calendar day match.
                    // With N = 30, an item matches on any run today only if it ends on the 30th
                    // day from today; an end date on day 29 or 31 does not match this run.
                    searchFilterCriteria.Value = DateTime.Now.Date.AddDays(type.MaintenanceExpirationDays).Date;
                    searchFilterCriteria.Value2 = DateTime.Now.Date.AddDays(type.MaintenanceExpirationDays + 1).Subtract(TimeSpan.FromTicks(1));
                    configurationItemQuery.SearchFilters.Add(searchFilterCriteria);

                    // The Owner bit enables one email per item to its primary owner. The Other bit
                    // enables the digest to the addresses in MaintenanceOtherEmail. Both, either
                    // or neither may be set.
                    shouldSendEmail = (type.MaintenanceWhoToNotify & ConfigurationItemMaintenanceWarrantyRecipient.Owner) > 0;
                    shouldSendNewsletter = (type.MaintenanceWhoToNotify & ConfigurationItemMaintenanceWarrantyRecipient.Other) > 0;
                    mailTo = type.MaintenanceOtherEmail;
                    // Adding whole days to the current time lands on the same calendar day as the
                    // window, so the text names the day the filter matched.
                    expirationDate = DateTime.Now.AddDays(type.MaintenanceExpirationDays).ToShortDateString();

                }
                else if (evt == ConfigurationItemNotificationEvent.WarrantyExpiring)
                {
                    searchFilterCriteria = new EntityQuery.SearchFilterCriteria();
                    searchFilterCriteria.IsAndFilter = true;
                    searchFilterCriteria.PropertyName = "WarrantyEndDate";
                    searchFilterCriteria.Condition = EntityQuery.SearchFilterCondition.Between;
                    // Same window scheme as maintenance, using the warranty lead days, notify
                    // flags and other-address list.
                    searchFilterCriteria.Value = DateTime.Now.Date.AddDays(type.WarrantyExpirationDays).Date;
                    searchFilterCriteria.Value2 = DateTime.Now.Date.AddDays(type.WarrantyExpirationDays + 1).Subtract(TimeSpan.FromTicks(1));
                    configurationItemQuery.SearchFilters.Add(searchFilterCriteria);

                    shouldSendEmail = (type.WarrantyWhoToNotify & ConfigurationItemMaintenanceWarrantyRecipient.Owner) > 0;
                    shouldSendNewsletter = (type.WarrantyWhoToNotify & ConfigurationItemMaintenanceWarrantyRecipient.Other) > 0;
                    mailTo = type.WarrantyOtherEmail;
                    expirationDate = DateTime.Now.AddDays(type.WarrantyExpirationDays).ToShortDateString();
                }
                else if (evt == ConfigurationItemNotificationEvent.LeaseExpiring)
                {
                    searchFilterCriteria = new EntityQuery.SearchFilterCriteria();
                    searchFilterCriteria.IsAndFilter = true;
                    searchFilterCriteria.PropertyName = "LeaseEndDate";
                    searchFilterCriteria.Condition = EntityQuery.SearchFilterCondition.Between;
                    // Same window scheme, using the lease lead days, notify flags and
                    // other-address list.
                    searchFilterCriteria.Value = DateTime.Now.Date.AddDays(type.LeaseExpirationDays).Date;
                    searchFilterCriteria.Value2 = DateTime.Now.Date.AddDays(type.LeaseExpirationDays + 1).Subtract(TimeSpan.FromTicks(1));
                    configurationItemQuery.SearchFilters.Add(searchFilterCriteria);
                    shouldSendEmail = (type.LeaseWhoToNotify & ConfigurationItemMaintenanceWarrantyRecipient.Owner) > 0;
                    shouldSendNewsletter = (type.LeaseWhoToNotify & ConfigurationItemMaintenanceWarrantyRecipient.Other) > 0;
                    mailTo = type.LeaseOtherEmail;
                    expirationDate = DateTime.Now.AddDays(type.LeaseExpirationDays).ToShortDateString();

                }
                configurationItemCollection = ConfigurationItemCollectionService.Get(configurationItemQuery, cits);
                // When no item ends on the target day, nothing is sent for this type, not even the
                // digest.
                if (configurationItemCollection.Count > 0)
                {

                    //WORK ON THE NEWSLETTER TO GO TO EMPLOYEES OTHER THAN THE PRIMARY OWNER
                    if (shouldSendNewsletter)
                    {
                        // The digest body opens here. With the default template it starts with the
                        // event sentence; a custom digest starts directly with the per-item custom
                        // messages.
                        newsletterMessage = new StringBuilder("<html><body>");
                        if (otherManagerCustomNotificationMap.IsNew)
                        {
                            newsletterMessage.AppendFormat(newsletterBodyText, expirationDate);
                            newsletterMessage.Append("<p>");
                        }
                    }

                    //SEND THE EMAILS TO THE PRIMARY OWNER
                    if (shouldSendEmail)
                    {
                        // The default owner subject is the same for every item of this type, so it
                        // is formatted once here. Custom subjects are tag-replaced per item
                        // further down.
                        mailSubjectLine = String.Format(mailSubjectText, expirationDate);
                    }

                    CorrespondenceProxyService correspondanceProxyService = new CorrespondenceProxyService();
                    // Starts true so the custom notification's own attachments are fetched for the
                    // first digest item only; each item's own attachments are still added for
                    // every item when IncludeAttachments is set.
                    Boolean getNotificationAttachments = true;
                    foreach (ConfigurationItem configurationItem in configurationItemCollection)
                    {
                        // Items without a primary owner email skip the individual mail but are
                        // still listed in the digest.
                        if (shouldSendEmail && !String.IsNullOrEmpty(configurationItem.PrimaryOwnerEmailAddress))
                        {
                            mailMessage = new StringBuilder();
                            // The built-in body holds the event sentence, the name and type, and
                            // the source. Each optional field follows only if the type enables it
                            // and the item has a value. A date equal to DateTime.MinValue counts
                            // as unset, as does a Status whose IsNew is true. The description, if
                            // any, and the link close the body.
                            if (customNotificationMap.IsNew)
                            {
                                mailMessage.Append("<html><body>");
                                mailMessage.AppendFormat(mailBodyText, expirationDate);
                                mailMessage.Append("<p>");
                                mailMessage.AppendFormat(MSG_TEXT_CONFIGURATION_ITEM_DETALS, configurationItem.Name, type.Name);
                                mailMessage.AppendFormat("<br>Source: {0}", configurationItem.Source.ToString());
                                if ((type.OptionalFields & ConfigurationItemTypeOptionalFields.Location) > 0 &&
                                    !String.IsNullOrEmpty(configurationItem.Location))
                                {
                                    mailMessage.AppendFormat("<br>Location: {0}", configurationItem.Location);
                                }
                                if ((type.OptionalFields & ConfigurationItemTypeOptionalFields.Status) > 0 &&
                                    !configurationItem.Status.IsNew)
                                {
                                    mailMessage.AppendFormat("<br>Status: {0}", configurationItem.Status.Label);
                                }
                                if ((type.OptionalFields & ConfigurationItemTypeOptionalFields.Warranty) > 0 &&
                                    configurationItem.WarrantyEndDate != DateTime.MinValue)
                                {
                                    mailMessage.AppendFormat("<br>Warranty Expiration Date: {0}", configurationItem.WarrantyEndDate.ToShortDateString());
                                }
                                if ((type.OptionalFields & ConfigurationItemTypeOptionalFields.Maintenance) > 0 &&
                                    configurationItem.MaintenanceEndDate != DateTime.MinValue)
                                {
                                    mailMessage.AppendFormat("<br>Maintenance Expiration Date: {0}", configurationItem.MaintenanceEndDate.ToShortDateString());
                                }
                                if ((type.OptionalFields & ConfigurationItemTypeOptionalFields.Lease) > 0 &&
                                    configurationItem.LeaseEndDate != DateTime.MinValue)
                                {
                                    mailMessage.AppendFormat("<br>Lease Expiration Date: {0}", configurationItem.LeaseEndDate.ToShortDateString());
                                }
                                if (!String.IsNullOrEmpty(configurationItem.Description))
                                {
                                    mailMessage.AppendFormat("<br>Description:<br>{0}", configurationItem.Description);
                                }
                                mailMessage.Append("<br>");
                                // The identifier fills {1} of the link template, so the link opens
                                // this item in the technician client.
                                mailMessage.AppendFormat(MSG_TEXT_CONFIGURATION_ITEM_LINK, SysConfig.Global.TechClientURL, configurationItem.Identifier.ToString());
                                mailMessage.Append("</body></html>");
                            }
                            else
                            {
                                mailMessage.Append("<html><body>");
                                // The custom body is the custom message with its tags replaced for
                                // this item. The item is passed as a new ConfigurationItem built
                                // from its identifier.
                                mailMessage.Append(correspondanceProxyService.ReplaceTagsWithValues(new ConfigurationItem(configurationItem.Identifier), customNotificationMap.ConfigurationItemCustomNotification.Message));
                                mailMessage.Append("</body></html>");
                            }
                            MailMessage email = new MailMessage();
                            // The sender is the reply-to address of the default outbound account,
                            // for both owner mail and digests.
                            email.From = new MailAddress(SysConfig.Global.DefaultOutboundEmailAccount.OutboundReplyToAddress);
                            email.To.Add(new MailAddress(configurationItem.PrimaryOwnerEmailAddress));
                            email.Subject = customNotificationMap.IsNew ? mailSubjectLine : correspondanceProxyService.ReplaceTagsWithValues(new ConfigurationItem(configurationItem.Identifier), customNotificationMap.ConfigurationItemCustomNotification.Subject);
                            // Default mail gets Normal priority; custom mail maps its stored
                            // delivery priority through GetMailPriority.
                            email.Priority = customNotificationMap.IsNew ? MailPriority.Normal : GetMailPriority(customNotificationMap.ConfigurationItemCustomNotification.DeliveryPriority);
                            email.IsBodyHtml = false;
                            // The Body is the HTML with tags stripped, for plain-text readers. The
                            // same HTML is then added twice as text/html alternate views, first in
                            // UTF-8 and then in the system default encoding.
                            email.Body = EmailService.StripHTML(mailMessage.ToString());

                            //ADD HTML VIEW
                            AlternateView htmlView = AlternateView.CreateAlternateViewFromString(mailMessage.ToString(), System.Text.Encoding.UTF8, "text/html");
                            email.AlternateViews.Add(htmlView);
                            AlternateView defaultView = AlternateView.CreateAlternateViewFromString(mailMessage.ToString(), System.Text.Encoding.Default, "text/html");
                            email.AlternateViews.Add(defaultView);

                            // Owner mails pass true each time, so every owner message gets the
                            // custom notification's attachments plus, when enabled, that item's
                            // own attachments.
                            if (!customNotificationMap.IsNew)
                                GetCustomNotificationAttachments(customNotificationMap, configurationItem, email, true);

                            try
                            {
                                EmailService.SendEmail(email);
                            }
                            catch (Exception exceptionSendingEmail)
                            {
                                // The failure is reported with the item name and true for owner
                                // mail, and the loop goes on to the next item.
                                OnError(new ConfigurationItemReminderNotificationErrorEventArgs(configurationItem.Name, evt, true, exceptionSendingEmail));
                            }
                        }

                        if (shouldSendNewsletter)
                        {
                            // The default digest adds one line per item: the type name, a dash and
                            // the item link. A custom digest adds the tag-replaced message and
                            // collects attachments on the holder message.
                            if (otherManagerCustomNotificationMap.IsNew)
                            { 
                                newsletterMessage.Append(type.Name);
                                newsletterMessage.Append(" - ");
                                newsletterMessage.AppendFormat(MSG_TEXT_CONFIGURATION_ITEM_LINK, SysConfig.Global.TechClientURL, configurationItem.Identifier.ToString());
                                newsletterMessage.Append("<br>");
                            }
                            else
                            {
                                newsletterMessage.Append(correspondanceProxyService.ReplaceTagsWithValues(new ConfigurationItem(configurationItem.Identifier), otherManagerCustomNotificationMap.ConfigurationItemCustomNotification.Message));
                                newsletterMessage.Append("<br/>");

                                GetCustomNotificationAttachments(otherManagerCustomNotificationMap, configurationItem, newsletter, getNotificationAttachments);
                                // Cleared after the first call, so later items add only their own
                                // attachments, not the notification's again.
                                getNotificationAttachments = false;
                            }
                        }
                    }

                    // The digest is sent once per type, after every matching item has been
                    // appended.
                    if (shouldSendNewsletter)
                    {
                        MailMessage email = new MailMessage();
                        email.From = new MailAddress(SysConfig.Global.DefaultOutboundEmailAccount.OutboundReplyToAddress);
                        // mailTo is split on semicolons with empty entries dropped, so a list like
                        // "first;;second;" yields two recipients.
                        foreach (String to in mailTo.Split(new String[] { ";" }, StringSplitOptions.RemoveEmptyEntries))
                        {
                            email.To.Add(new MailAddress(to));
                        }
                        // The default subject is formatted with the expiration date. A custom
                        // subject is used as stored, with no tag replacement, because the digest
                        // covers several items.
                        email.Subject = otherManagerCustomNotificationMap.IsNew ? String.Format(newsletterSubjectText, expirationDate) : otherManagerCustomNotificationMap.ConfigurationItemCustomNotification.Subject;
                        email.Priority = otherManagerCustomNotificationMap.IsNew ? MailPriority.Normal : GetMailPriority(otherManagerCustomNotificationMap.ConfigurationItemCustomNotification.DeliveryPriority);
                        email.IsBodyHtml = false;
                        // The closing tags are added before the plain-text body and both HTML
                        // views are produced, so all three come from the same finished text.
                        newsletterMessage.Append("</body></html>");
                        email.Body = EmailService.StripHTML(newsletterMessage.ToString());

                        //ADD HTML VIEW
                        AlternateView htmlView = AlternateView.CreateAlternateViewFromString(newsletterMessage.ToString(), System.Text.Encoding.UTF8, "text/html");
                        email.AlternateViews.Add(htmlView);
                        AlternateView defaultView = AlternateView.CreateAlternateViewFromString(newsletterMessage.ToString(), System.Text.Encoding.Default, "text/html");
                        email.AlternateViews.Add(defaultView);

                        if (!otherManagerCustomNotificationMap.IsNew)
                        {
                            // Moves the attachments gathered on the holder message onto the digest
                            // that is actually sent.
                            foreach (System.Net.Mail.Attachment attachment in newsletter.Attachments)
                            {
                                email.Attachments.Add(attachment);
                            }
                        }

                        try
                        {
                            EmailService.SendEmail(email);
                        }
                        catch (Exception exceptionSendingEmail)
                        {
                            // A digest failure is reported with the type name and false.
                            OnError(new ConfigurationItemReminderNotificationErrorEventArgs(type.Name, evt, false, exceptionSendingEmail));
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Maps Low, Normal and High to the matching MailPriority; any other value falls back to
        /// Normal.
        /// </summary>
        private MailPriority GetMailPriority(EmailPriority emailPriority)
        {
            switch ((int)emailPriority)
            {
                case EmailPriority.Low:
                    return MailPriority.Low;
                case EmailPriority.Normal:
                    return MailPriority.Normal;
                case EmailPriority.High:
                    return MailPriority.High;
                default:
                    return MailPriority.Normal;
            }
        }

        /// <summary>
        /// Adds attachments to message. getNotificationAttachments decides whether the
        /// notification's own attachments are loaded, and IncludeAttachments decides whether the
        /// item's attachments are added. With both off, nothing is added.
        /// </summary>
        private static void GetCustomNotificationAttachments(ConfigurationItemTypeCustomNotificationMap customNotificationMapping, ConfigurationItem configurationItem, MailMessage message, Boolean getNotificationAttachments)
        {
            Fenvolia.cSupport.Entities.Collections.AttachmentCollection collection = null;

            //GET THE CUSTOM NOTIFICATION'S ATTACHMENTS
            if (getNotificationAttachments)
            {
                collection = AttachmentService.GetAll(customNotificationMapping.ConfigurationItemCustomNotification, true);
            }

            // A null result, or a false flag, leaves an empty collection so the item's attachments
            // can still be appended.
            if (collection == null)
                collection = new Fenvolia.cSupport.Entities.Collections.AttachmentCollection();

            //ADD THE ASSET'S ATTACHMENTS
            if (customNotificationMapping.ConfigurationItemCustomNotification.IncludeAttachments)
            {
                Fenvolia.cSupport.Entities.Collections.AttachmentCollection configurationItemAttachments = AttachmentService.GetAll(new ConfigurationItem(configurationItem.Identifier), true);
                if (configurationItemAttachments != null)
                {
                    foreach (Fenvolia.cSupport.DomainObjects.Attachment configurationItemAttachment in configurationItemAttachments)
                    {
                        // Each item attachment is copied into a new Attachment carrying only Data,
                        // Name, Size and Type before it joins the notification's list.
                        Fenvolia.cSupport.DomainObjects.Attachment collectionAttachment = new Fenvolia.cSupport.DomainObjects.Attachment();
                        collectionAttachment.Data = configurationItemAttachment.Data;
                        collectionAttachment.Name = configurationItemAttachment.Name;
                        collectionAttachment.Size = configurationItemAttachment.Size;
                        collectionAttachment.Type = configurationItemAttachment.Type;
                        collection.Add(collectionAttachment);
                    }
                }
            }

            if (collection.Count > 0)
            {
                foreach (Fenvolia.cSupport.DomainObjects.Attachment attachment in collection)
                {
                    // Each entry becomes an application/octet-stream attachment read from a
                    // MemoryStream over its bytes, named by its stored name and sent
                    // Base64-encoded.
                    System.Net.Mail.Attachment mailAttachment = new System.Net.Mail.Attachment(new MemoryStream(attachment.Data), attachment.Name, "application/octet-stream");
                    mailAttachment.TransferEncoding = TransferEncoding.Base64;
                    // These dates are read from the file system using the attachment name as a
                    // path, resolved against the process's current directory when the name is not
                    // rooted.
                    mailAttachment.ContentDisposition.CreationDate = File.GetCreationTime(attachment.Name);
                    mailAttachment.ContentDisposition.ModificationDate = File.GetLastWriteTime(attachment.Name);
                    mailAttachment.ContentDisposition.ReadDate = File.GetLastAccessTime(attachment.Name);
                    message.Attachments.Add(mailAttachment);
                }
            }
        }
    }
}
