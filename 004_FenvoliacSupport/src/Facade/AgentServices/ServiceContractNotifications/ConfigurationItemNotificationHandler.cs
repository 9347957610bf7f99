/*
 * Sends the queued configuration item notifications. Execute loads every pending notification with
 * its item, type settings, contact addresses and status labels. If the SMTP server answers, it
 * sends them one at a time through ConfigurationItemNotificationService and deletes each one that
 * goes out. Failures reach subscribers through the Error event, with
 * ConfigurationItemNotificationErrorEventArgs carrying the notification and its exception.
 */
using System;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.DomainObjects;
using System.Net.Mime;
using Fenvolia.Exceptions;

namespace Fenvolia.cSupport.Facade.AgentServices.ServiceContractNotifications
{
    /// <summary>
    /// Payload for the Error event; both values are set once in the constructor and exposed
    /// read-only.
    /// </summary>
    public class ConfigurationItemNotificationErrorEventArgs : EventArgs
    {
        private readonly ConfigurationItemNotification _configurationItemNotification;
        private readonly Exception _exception;

        public ConfigurationItemNotificationErrorEventArgs(ConfigurationItemNotification configurationItemNotification, Exception exception)
        {
            _configurationItemNotification = configurationItemNotification;
            _exception = exception;
        }

        public ConfigurationItemNotification ConfigurationItemNotification
        {
            get { return _configurationItemNotification; }
        }

        public Exception Exception
        {
            get { return _exception; }
        }
    }

    public class ConfigurationItemNotificationHandler
    {
        /// <summary>
        /// Raised once for each notification whose send throws a FenvoliaException, before the
        /// handler decides whether to delete it.
        /// </summary>
        public event ConfigurationItemNotificationErrorHandler Error;
        protected virtual void OnError(ConfigurationItemNotificationErrorEventArgs e)
        {
            if (Error != null)
                Error(this, e);
        }

        public void Execute()
        {
            // The span loads each notification's item, the type's notify flags and custom
            // notifications, and the owner, vendor, other-customer and other-rep addresses. It
            // also loads the current and previous status labels and the initiating rep's address,
            // so all of this is already present when the notification is sent.
            ConfigurationItemNotificationCollection notifications = ConfigurationItemNotificationCollectionService.Get(new ConfigurationItemNotificationLoadSpan(true)
                {
                    ConfigurationItem =
                        {
                            Type =
                                {
                                    NotifyOnInitialSave = {Load = true},
                                        NotifyOnStatusChange = {Load = true},
                                        NotifyOnWorkHistoryAdded = {Load = true},
                                        CustomNotifications =
                                            {
                                                Recipients = {Load = true},
                                                    NotificationEvent = {Load = true},
                                                    ConfigurationItemCustomNotification = {Load = true}
                                            },
                                        Name = {Load = true},
                                        OptionalFields = {Load = true}
                                },
                            PrimaryOwnerEmailAddress = {Load = true},
                                PrimaryOwnerDisplayName = {Load = true},
                                VendorDisplayName = {Load = true},
                                VendorEmailAddress = {Load = true},
                                OtherCustomersToNotify = {EmailAddress = {Load = true}},
                                OtherRepsToNotify = {EmailAddress = {Load = true}},
                                Source = {Load = true},
                                Location = {Load = true},
                                Name = {Load = true},
                                Description = {Load = true},
                                Status = {Label = {Load = true}, LabelOnEud = {Load = true}}
                        },
                    PreviousStatus = {Label = {Load = true}, LabelOnEud = {Load = true}},
                        InitiatingSupportRep = {EmailAddress = {Load = true}}
                });

            // The SMTP check runs only when something is queued. If the server does not answer,
            // nothing is sent or deleted and the whole queue waits for a later run.
            if (notifications.Count > 0 && EmailService.IsSmtpServerAlive())
            {
                ConfigurationItemNotificationService service = new ConfigurationItemNotificationService();
                // Each pass works on the head of the in-memory list, and every handled path
                // removes it, so the loop ends once each loaded notification has been tried once.
                while (notifications.Count > 0)
                {
                    ConfigurationItemNotification notification = notifications[0];
                    try
                    {
                        service.Send(notification);
                        // On success the notification leaves the in-memory list and is then
                        // deleted from storage.
                        notifications.RemoveAt(0);
                        ConfigurationItemNotificationService.Delete(notification);
                    }
                    catch (FenvoliaException exception)
                    {
                        OnError(new ConfigurationItemNotificationErrorEventArgs(notification, exception));
                        // Delivery errors are dropped at once. Other failures stay queued for
                        // retry until they are NotifyExpirationThreshold hours old. For example,
                        // with a threshold of 24 and a notification created at 09:00, the first
                        // failing run at or after 09:00 the next day deletes it. Exceptions other
                        // than FenvoliaException are not caught; they end the run and leave the
                        // rest of the queue in place.
                        if (exception.ExceptionCode == ExceptionCodes.EmailDeliveryError)
                        {
                            notifications.RemoveAt(0);
                            ConfigurationItemNotificationService.Delete(notification);
                        }
                        else
                        {
                            // Dropped from this run's list either way, so a kept notification is
                            // not retried until a later call to Execute reloads it.
                            notifications.RemoveAt(0);
                            DateTime rightNow = DateTime.Now;
                            if (notification.DateCreated.AddHours(SysConfig.Agent.NotifyExpirationThreshold) <= rightNow)
                            {
                                ConfigurationItemNotificationService.Delete(notification);
                            }
                        }
                    }
                }
            }
        }

        public ConfigurationItemNotificationHandler()
        {
        }
    }
}
