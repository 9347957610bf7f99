/*
 * Processes queued change notifications in one pass. Execute loads every pending
 * ChangeNotification together with the assignee, author and change fields it marks. It works
 * through them only when at least one exists and EmailService reports the SMTP server reachable.
 * Each notification is sent through one ChangeNotificationService instance and then deleted, and a
 * notification whose change cannot be found is deleted without being sent. A FenvoliaException is
 * reported through the Error event, carrying the notification and exception, and its code and the
 * record's age decide whether the record is deleted now or kept for a later run.
 */
using System;

namespace Fenvolia.cSupport.AgentServices.ChangeNotifications
{
    /// <summary>
    /// Carries the notification being processed and the exception raised for it to handlers of the
    /// Error event; both are fixed at construction.
    /// </summary>
    public class ChangeNotificationErrorEventArgs : System.EventArgs
    {
        private readonly Fenvolia.cSupport.Entities.ChangeNotification _changeNotification;
        private readonly Exception _exception;
        public ChangeNotificationErrorEventArgs(Fenvolia.cSupport.Entities.ChangeNotification changeNotification, Exception exception)
        {
            this._changeNotification = changeNotification;
            this._exception = exception;
        }
        public Entities.ChangeNotification ChangeNotification { get { return _changeNotification; } }
        public System.Exception Exception{ get { return this._exception; } }
    }
    public class ChangeNotificationHandler
	{
        #region  * Events             *
        public event ChangeNotificationErrorHandler Error;
        /// <summary>
        /// Raises Error only when a handler is attached; with no subscriber the report is dropped
        /// and the catch logic carries on.
        /// </summary>
        protected virtual void OnError(ChangeNotificationErrorEventArgs e)
        {
            if (Error != null)
            {
                Error(this, e);
            }
        }

        #endregion


        public void Execute()
        {
            // Marks nested fields of the current and previous assignee, their first and second
            // reps, the author, the initiating rep and the change for loading with every
            // notification; loadSpan.Change is reused when a change is fetched again below.
            Fenvolia.cSupport.Entities.LoadSpans.ChangeNotificationLoadSpan loadSpan = new Fenvolia.cSupport.Entities.LoadSpans.ChangeNotificationLoadSpan(true);
            loadSpan.Assignee.EmailAddress.Load = true;
            loadSpan.Assignee.PagerAddress.Load = true;
            loadSpan.Assignee.FirstRepToNotify.EmailAddress.Load = true;
            loadSpan.Assignee.SecondRepToNotify.EmailAddress.Load = true;
            loadSpan.Author.EmailAddress.Load = true;

            loadSpan.OldAssignee.EmailAddress.Load = true;
            loadSpan.OldAssignee.PagerAddress.Load = true;
            loadSpan.OldAssignee.FirstRepToNotify.EmailAddress.Load = true;
            loadSpan.OldAssignee.SecondRepToNotify.EmailAddress.Load = true;
            loadSpan.InitiatingSupportRep.EmailAddress.Load = true;
            loadSpan.Change.Description.Load = true;
            loadSpan.Change.CreatedDate.Load = true;
            loadSpan.Change.Priority.Load = true;
            loadSpan.Change.Number.Load = true;
            loadSpan.Change.Reason.Load = true;
            loadSpan.Change.Results.Load = true;
            loadSpan.Change.Urgency.Name.Load = true;
            loadSpan.Change.Impact.Name.Load = true;
            loadSpan.Change.Assignee.DisplayName.Load = true;
            loadSpan.Change.Customer.EmailAddress.Load = true;
            loadSpan.Change.Customer.DisplayName.Load = true;
            loadSpan.Change.Customer.Phone.Load = true;
            loadSpan.Change.Assets.Owners.DisplayName.Load = true;
            loadSpan.Change.Assets.Owners.EmailAddress.Load = true;
            loadSpan.Change.AssociatedIncidents.Customer.DisplayName.Load = true;
            loadSpan.Change.AssociatedIncidents.Customer.EmailAddress.Load = true;
            loadSpan.Change.ActualImplementationDate.Load = true;
			loadSpan.Change.DueDate.Load = true;
			loadSpan.Change.ReviewDate.Load = true;
			loadSpan.Change.ScheduleImplementationDate.Load = true;
			loadSpan.Change.EffectiveSla.LoadAllProperties();

            Fenvolia.cSupport.Entities.Collections.ChangeNotificationCollection notifications = Fenvolia.cSupport.Services.ChangeNotificationCollectionService.Get(loadSpan);
            // When the list is empty or the SMTP check fails, nothing is sent or deleted and the
            // notifications stay queued.
            if (notifications.Count > 0 && Fenvolia.cSupport.Services.EmailService.IsSmtpServerAlive())
            {
                Fenvolia.cSupport.Services.ChangeNotificationService notificationService = new Fenvolia.cSupport.Services.ChangeNotificationService();
                // Always works on the head of the list and removes it on every handled path, so
                // the loop ends once each item has been tried; an exception other than
                // FenvoliaException leaves Execute and ends the run.
                while (notifications.Count > 0)
                {
                    Fenvolia.cSupport.Entities.ChangeNotification  notification = notifications[0];

                    try
                    {
                        // When the attached change reports IsNew it is fetched again by
                        // ChangeNumber with the change load span; if it still reports IsNew, the
                        // notification is deleted without sending.
                        if (notification.Change.IsNew)
                        {
                            notification.Change = Fenvolia.cSupport.Services.ChangeService.Get(notification.ChangeNumber, loadSpan.Change);
                            if(notification.Change.IsNew)
                            {
                                // Delete notification from the database.
                                notifications.RemoveAt(0);
                                Fenvolia.cSupport.Services.ChangeNotificationService.Delete(notification);
                                continue;
                            }		
                        }
                        notificationService.Send(notification);
						
                        notifications.RemoveAt(0);
                        Fenvolia.cSupport.Services.ChangeNotificationService.Delete(notification);
                    }
                    catch (Fenvolia.Exceptions.FenvoliaException exc)
                    {
                        this.OnError(new ChangeNotificationErrorEventArgs(notification, exc));
						
                        // A send that failed for lack of recipients is deleted at once, whatever
                        // its age.
                        if (exc.ExceptionCode == Fenvolia.Exceptions.ExceptionCodes.EmailSendFailure_NoRecipients)
                        {
                            notifications.RemoveAt(0);
                            Fenvolia.cSupport.Services.ChangeNotificationService.Delete(notification);
                        }
                        else
                        {
                            // Other failures keep the record until it ages out: with
                            // NotifyExpirationThreshold at 24 and DateCreated at 09:00, a failure
                            // deletes it only from 09:00 the next day on; before then it is just
                            // dropped from this run's list and tried again on a later Execute.
                            notifications.RemoveAt(0);
                            if(notification.DateCreated.AddHours(Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Agent.NotifyExpirationThreshold) <= DateTime.Now)
                                Fenvolia.cSupport.Services.ChangeNotificationService.Delete(notification);
                        }
                    }
                }
            }
        }
	}
}
