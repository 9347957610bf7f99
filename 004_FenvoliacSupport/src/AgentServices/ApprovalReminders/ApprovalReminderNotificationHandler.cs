/*
 * Sends due approval reminders and tracks how many have gone out for each pending request.
 * SendReminders loads the pending requests with their approval cycle's reminder settings and
 * checks each one with ReminderDue. It sends through SendApprovalReminder by entity type, then
 * saves the new count and date, or deletes the request once the cycle's maximum is reached. A
 * failure for one request is caught and formatted by GetExceptionMessage into the shared
 * InnerErrorMessage buffer. It is then raised as an ApprovalReminderError event before the next
 * request, so one bad request does not stop the rest.
 */
#region Using Directives

using System;
using System.Text;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using Fenvolia.Exceptions;
using Fenvolia.cSupport.Enums;

#endregion

namespace Fenvolia.cSupport.AgentServices.ApprovalReminders
{
    public class ApprovalReminderNotificationHandler
    {
        #region Events

        /// <summary>
        /// Raised at most once per request, after that request's attempt; with no subscribers the
        /// error is dropped.
        /// </summary>
        public event ApprovalReminderErrorHandler ApprovalReminderError;

        #endregion

        #region Fields

        private StringBuilder innerErrorMessage;

        #endregion

        #region Properties

        /// <summary>
        /// Created lazily on first read; SendReminders empties it by setting Length to zero rather
        /// than replacing it, so one instance is reused across requests.
        /// </summary>
        private StringBuilder InnerErrorMessage
        {
            get
            {
                if (innerErrorMessage == null)
                {
                    innerErrorMessage = new StringBuilder();
                }
                return innerErrorMessage;
            }
            set { innerErrorMessage = value; }
        }

        #endregion

        #region Public Methods

        /// <summary>
        ///   Processes PendingApprovalRequest objects that are due for reminders
        /// </summary>
        public void SendReminders()
        {
            // Marks the three approval cycle settings the loop and ReminderDue read, so they are
            // fetched with each request.
            var loadSpan = new PendingApprovalRequestLoadSpan(true);
            loadSpan.ApprovalCycle.SendRemindersThreshold.Load = true;
            loadSpan.ApprovalCycle.RemindersEnabled.Load = true;
            loadSpan.ApprovalCycle.MaxNumberOfReminders.Load = true;

            PendingApprovalRequestCollection pendingRequests = PendingApprovalRequestCollectionService.Get(loadSpan);
            foreach (PendingApprovalRequest request in pendingRequests)
            {
                try
                {
                    // ReminderDue runs only for cycles with reminders enabled, because && stops at
                    // the first false operand.
                    if (request.ApprovalCycle.RemindersEnabled == true && ReminderDue(request))
                    {
                        SendApprovalReminder(request);
                        // Count and date change only after the send returns; if the send throws,
                        // neither is updated and the request stays eligible the next time
                        // SendReminders runs.
                        request.RemindersSentCount += 1;
                        request.LastReminderDate = DateTime.Now;
                        // Example: with MaxNumberOfReminders 3, the third reminder brings the
                        // count to 3, so the request is deleted instead of saved and gets no
                        // further reminders.
                        if (request.RemindersSentCount >= request.ApprovalCycle.MaxNumberOfReminders)
                        {
                            PendingApprovalRequestService.Delete(request);
                        }
                        else
                        {
                            PendingApprovalRequestService.Save(request);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Catching per request keeps the loop going; the message names the recipient,
                    // delivery method, cycle and entity.
                    InnerErrorMessage.Append(GetExceptionMessage(request, ex, "Error occurred sending approval reminder "));
                }

                // The buffer becomes one event for this request and is then cleared, so each event
                // holds only that request's errors.
                if (InnerErrorMessage.Length > 0)
                {
                    OnApprovalReminderError(new ApprovalReminderErrorEventArgs(request, new FenvoliaException(InnerErrorMessage.ToString())));
                    InnerErrorMessage.Length = 0;
                }
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Due when the last reminder date plus SendRemindersThreshold minutes is at or before now;
        /// e.g. a last reminder at 09:00 with a threshold of 90 is due from 10:30 on.
        /// </summary>
        private bool ReminderDue(PendingApprovalRequest request)
        {
            if (request.LastReminderDate.AddMinutes((double) request.ApprovalCycle.SendRemindersThreshold) <= DateTime.Now)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Picks the notification service by the entity's runtime type: Incident, Change or
        /// Purchase. Any other type sends nothing and raises no error, and the caller still counts
        /// the reminder as sent.
        /// </summary>
        private void SendApprovalReminder(PendingApprovalRequest request)
        {
            if (request.EntityPendingApproval is Incident)
            {
                var tempService = new IncidentNotificationService();

                tempService.SendApprovalReminder((Incident) request.EntityPendingApproval, request.Recipient, (ApprovalRequestDeliveryMethod) request.ReminderDeliveryMethod);
            }
            else if (request.EntityPendingApproval is Change)
            {
                var tempService = new ChangeNotificationService();

                tempService.SendApprovalReminder((Change) request.EntityPendingApproval, request.Recipient, (ApprovalRequestDeliveryMethod) request.ReminderDeliveryMethod);
            }
            else if (request.EntityPendingApproval is Purchase)
            {
                var tempService = new PurchaseNotificationService();

                tempService.SendApprovalReminder((Purchase) request.EntityPendingApproval, request.Recipient, (ApprovalRequestDeliveryMethod) request.ReminderDeliveryMethod);
            }
        }

        /// <summary>
        /// Builds a one-line summary ending in the outer exception's message, then appends each
        /// inner exception's full ToString text, with blank lines between them.
        /// </summary>
        private string GetExceptionMessage(PendingApprovalRequest request, Exception ex, string byline)
        {
            var tempMessage = new StringBuilder();

            tempMessage.AppendFormat("{0} to {1} via {2} for Approval Cycle {3}, {4} {5}: {6}.",
                                     byline, request.Recipient.DisplayName, request.ReminderDeliveryMethod.ToString(), request.ApprovalCycle.Name, request.EntityPendingApproval.EntityName, request.EntityPendingApproval.Number, ex.Message);
            tempMessage.Append(Environment.NewLine);
            tempMessage.Append(Environment.NewLine);
            for (Exception tempEx = ex.InnerException; (tempEx != null); tempEx = tempEx.InnerException)
            {
                tempMessage.Append(tempEx.ToString());
                tempMessage.Append(Environment.NewLine);
                tempMessage.Append(Environment.NewLine);
            }
            return tempMessage.ToString();
        }

        private void OnApprovalReminderError(ApprovalReminderErrorEventArgs e)
        {
            if (ApprovalReminderError != null)
                ApprovalReminderError(this, e);
        }

        #endregion
    }
}
