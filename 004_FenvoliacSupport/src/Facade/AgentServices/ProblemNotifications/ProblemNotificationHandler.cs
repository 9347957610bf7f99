/*
 * Drains the queue of pending problem notifications. Execute loads every stored notification with
 * a load span covering the old and new assignee with their pager addresses and their first and
 * second reps to notify, the author, and the problem's text, priority, assets and linked
 * incidents. It then sends each notification while the SMTP server is reachable. Sent
 * notifications, and notifications whose problem can no longer be found, are deleted. A failure
 * with a FenvoliaException is reported through Error, then deleted or left stored for the next run
 * according to its code and age.
 */
using System;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using Fenvolia.Exceptions;

namespace Fenvolia.cSupport.Facade.AgentServices.ProblemNotifications
{
   ///<summary>
   /// Handles the notification of Problems.
   ///</summary> 
   public class ProblemNotificationHandler
   {

      /// <summary>
      /// Raised once for each notification that fails with a FenvoliaException. It fires before the
      /// handler decides whether to delete the notification or keep it for retry.
      /// </summary>
      public event ProblemNotificationErrorHandler Error;
      /// <summary>
      /// Subscribers run synchronously inside the catch block of Execute; if one throws, the run
      /// stops and the rest of the queue stays stored.
      /// </summary>
      protected virtual void OnError(ProblemNotificationErrorEventArgs e)
      {
         if (Error != null)
         {
            Error(this, e);
         }
      }

      #region Methods ---------------------------------------
      ///<summary>
      /// Loops thru ProblemNotifications and sends notifications for each ProblemNotification.
      /// If there's an exception in sending the notification, the Error event is raised
      /// and the ProblemNotification isn't deleted so that it can be retreived again on the next 
      /// service run, unless it has expired.
      ///</summary> 
      public void Execute()
      {
         var loadSpan = new ProblemNotificationLoadSpan(true);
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
         loadSpan.Problem.ShortDescription.Load = true;
         loadSpan.Problem.CreatedDate.Load = true;
         loadSpan.Problem.Priority.Load = true;
         loadSpan.Problem.Number.Load = true;
         loadSpan.Problem.LongDescription.Load = true;
         loadSpan.Problem.WorkAround.Load = true;
         loadSpan.Problem.RootCause.Load = true;
         loadSpan.Problem.Resolution.Load = true;
         loadSpan.Problem.Urgency.Name.Load = true;
         loadSpan.Problem.Impact.Name.Load = true;
         loadSpan.Problem.Assignee.DisplayName.Load = true;
         loadSpan.Problem.Assets.Owners.DisplayName.Load = true;
         loadSpan.Problem.Assets.Owners.EmailAddress.Load = true;
         loadSpan.Problem.AssociatedIncidents.Customer.DisplayName.Load = true;
         loadSpan.Problem.AssociatedIncidents.Customer.EmailAddress.Load = true;

         ProblemNotificationCollection problemNotifications =
             ProblemNotificationCollectionService.Get(loadSpan);

         // The SMTP server is checked once per run; an empty queue or an unreachable server leaves
         // all notifications stored.
         if (problemNotifications.Count > 0 && EmailService.IsSmtpServerAlive())
         {
            var problemNotificationService = new ProblemNotificationService();
            // Each pass handles the head of the list, and every path that completes removes it, so
            // the loop ends when the list is empty.
            while (problemNotifications.Count > 0)
            {
               ProblemNotification problemNotification = problemNotifications[0];
               try
               {
                  // A problem that reports IsNew is fetched again by ProblemNumber with the
                  // problem part of the load span; if it is still IsNew, the notification is
                  // deleted unsent and the loop moves on.
                  if(problemNotification.Problem.IsNew)
                  {
                     problemNotification.Problem = ProblemService.Get(problemNotification.ProblemNumber, loadSpan.Problem);
                     if (problemNotification.Problem.IsNew)
                     {
                        problemNotifications.RemoveAt(0);
                        ProblemNotificationService.Delete(problemNotification);
                        continue;
                     }
                  }

                  problemNotificationService.Send(problemNotification);
                  problemNotifications.RemoveAt(0);
                  ProblemNotificationService.Delete(problemNotification);
               }
               catch (FenvoliaException ex)
               {
                  OnError(new ProblemNotificationErrorEventArgs(problemNotification, ex));

                  // GmailEmailAddressUsed is never retried: the notification is deleted straight
                  // away.
                  if (ex.ExceptionCode == ExceptionCodes.GmailEmailAddressUsed)
                  {
                     problemNotifications.RemoveAt(0);
                     ProblemNotificationService.Delete(problemNotification);
                  }
                  else
                  {
                     problemNotifications.RemoveAt(0);
                     // The notification is kept for retry until DateCreated plus
                     // NotifyExpirationThreshold hours is reached. With a threshold of 48, a
                     // notification created at 08:00 is deleted by the first failing run at or
                     // after 08:00 two days later.
                     if (problemNotification.DateCreated.AddHours(SysConfig.Agent.NotifyExpirationThreshold) <= DateTime.Now)
                        ProblemNotificationService.Delete(problemNotification);
                  }
               }
            }
         }
      }
      #endregion ------------------------------------------
   }
}
