/*
 * Sends queued incident notifications and decides, for each one, whether its database record is
 * deleted or kept for a later run. Execute builds an IncidentNotificationQueue, which loads the
 * pending records, and peeks at each notification in turn. It checks that the relevant SMTP server
 * responds, then sends the notification through IncidentNotificationService. A successful send
 * deletes the record. A failure raises the Error event, then deletes or keeps the record depending
 * on the exception code and the notification's age.
 */
using System;

using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.Exceptions;
using Fenvolia.cSupport.Entities;

namespace Fenvolia.cSupport.Facade.AgentServices.IncidentNotifications
{
    /// <summary>
    /// Carries the failed notification and the caught exception to Error subscribers.
    /// </summary>
    public class IncidentNotificationErrorEventArgs : EventArgs
    {
        private readonly IncidentNotification _incidentNotification;
        private readonly Exception _exception;

        public IncidentNotificationErrorEventArgs(IncidentNotification incidentNotification, Exception exception)
        {
            _incidentNotification = incidentNotification;
            _exception = exception;
        }
        
        public IncidentNotification IncidentNotification 
        {
            get { return _incidentNotification; }
        }

        public Exception Exception
        {
            get { return _exception; }
        }
    }

    public class IncidentNotificationHandler
    {
        public event IncidentNotificationErrorHandler Error;

        /// <summary>
        /// Subscribers run synchronously inside Execute's loop, so an exception thrown by a handler
        /// escapes Execute.
        /// </summary>
        protected virtual void OnError(IncidentNotificationErrorEventArgs e)
        {
            if (Error != null)
            {
                Error(this, e);
            }
        }

        public void Execute()
        {
            IncidentNotification notification = null;

            // Get list of email_notifications to be sent out.
            // This function also cleans up the database of any notifications that don't have
            // a valid incident.
            using (IncidentNotificationQueue iNotifQueue = new IncidentNotificationQueue())
            {
                // One service instance sends every notification in this run.
                IncidentNotificationService incidentNotificationService = new IncidentNotificationService();

                if (iNotifQueue.Count > 0)
                {
                    while (iNotifQueue.Count > 0)
                    {
                        // Peek leaves the notification at the head, so it is removed, and possibly
                        // deleted from the database, only once the outcome is known. Every branch
                        // below dequeues exactly once. The loop therefore ends after the loaded
                        // count, unless an exception other than FenvoliaException escapes.
                        notification = iNotifQueue.Peek();
                        
                        bool emailServerActive = false;
                        
                        // test if the smtp server config is off.... if so, don't try.
                        if (!notification.Incident.EmailServerAccount.IsNew)
                        {
                            // An incident with its own email server account is checked against
                            // that account; otherwise the default SMTP server is checked. The
                            // check is repeated for every notification.
                            emailServerActive = EmailService.IsSmtpServerAlive(notification.Incident.EmailServerAccount);
                        }
                        else
                        {
                            emailServerActive = EmailService.IsSmtpServerAlive();
                        }
                        
                        if (emailServerActive)
                        {
                            try
                            {
                                // keep this in memory until we're done with it
                                // we want to ensure that the acknowledgment notification gets sent once the notification
                                // is removed from the database.
                                incidentNotificationService.SendNotification(notification);
                                // If SendNotification throws, this line is skipped and the catch
                                // decides how to dequeue.
                                notification = iNotifQueue.Dequeue();
                            }
                            catch (FenvoliaException ex)
                            {
                                OnError(new IncidentNotificationErrorEventArgs(notification, ex));
                                // A missing email server setting deletes the notification instead
                                // of keeping it for a retry.
                                if (ex.ExceptionCode == ExceptionCodes.EmailServerNotSpecified)
                                {
                                    notification = iNotifQueue.Dequeue();
                                }
                                else
                                {
                                    // Other failures keep the record while it is younger than
                                    // NotifyExpirationThreshold hours, counted from DateCreated.
                                    // For example, with a threshold of 24, a notification created
                                    // 5 hours ago is kept for the next run, while one created 30
                                    // hours ago is deleted.
                                    if (notification.DateCreated.AddHours(Data.Proxy.Config.SysConfig.Agent.NotifyExpirationThreshold) > DateTime.Now)
                                    {
                                        notification = iNotifQueue.Dequeue(false);
                                    }
                                    else
                                    {
                                        notification = iNotifQueue.Dequeue();
                                    }
                                }
                            }
                        }
                        else
                        {
                            // leave the notification in the database for the next run
                            notification = iNotifQueue.Dequeue(false);
                        }
                    }
                }
            }
        }
    }
}
