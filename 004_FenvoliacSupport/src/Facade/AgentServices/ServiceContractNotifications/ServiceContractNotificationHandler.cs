/*
 * Drains the queue of pending service contract notifications. Execute loads every stored
 * notification with a load span that reaches into the contract's assets, companies, customers,
 * internal and external contacts, status, duration and notify lists. It then sends each
 * notification while the SMTP server is reachable, and sent notifications are deleted. A send that
 * throws FenvoliaException is reported through Error, then deleted or kept for a later run
 * according to its code and its age against the configured expiration threshold. No step reloads a
 * missing contract, so each notification is sent with the contract the collection load returned.
 */
using System;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using Fenvolia.Exceptions;

namespace Fenvolia.cSupport.Facade.AgentServices.ServiceContractNotifications
{
   ///<summary>
   /// Handles the notification of ServiceContracts.
   ///</summary> 
   public class ServiceContractNotificationHandler
   {
      /// <summary>
      /// Raised once for each service contract notification that fails with a FenvoliaException. It
      /// comes before the delete or keep decision, so retried notifications are reported on every
      /// failing run.
      /// </summary>
      public event ServiceContractNotificationErrorHandler Error;
      protected virtual void OnError(ServiceContractNotificationErrorEventArgs e)
      {
         // Subscribers run synchronously from the catch block in Execute, so an exception from one
         // of them ends the run and leaves the remaining notifications stored.
         if (Error != null) Error(this, e);
      }

      #region Methods ---------------------------------------
      ///<summary>
      /// Loops thru ServiceContractNotifications and sends notifications for each ServiceContractNotification.
      /// If there's an exception in sending the notification, the Error event is raised
      /// and the ServiceContractNotification isn't deleted so that it can be retreived again on the next 
      /// service run, unless it has expired.
      ///</summary> 
      public void Execute()
      {
         // The nested initializers set Load on child spans that the new
         // ServiceContractNotificationLoadSpan already holds rather than creating new ones. Each
         // of those properties must therefore be non-null after construction, or the initializer
         // throws NullReferenceException.
         var serviceContractNotifications = ServiceContractNotificationCollectionService.Get(
            new ServiceContractNotificationLoadSpan(true)
            {
               Author = { EmailAddress = { Load = true } },
               InitiatingSupportRep = { EmailAddress = { Load = true } },
               ServiceContract =
               {
                  Assets = { 
                     Name = { Load = true}, 
                     Type = { Type = { Load = true } }, 
                     Location = {Load = true}, 
                     TagNumber = {Load = true}, 
                     Owners = 
                     { 
                        DisplayName = {Load = true}
                     }
                  },
                  Comments = { Load = true },
                  Companies = { Name = { Load = true },
                                Phone = { Load = true },
                                PrimaryContact =
                                {
                                   DisplayName = {Load=true},
                                   EmailAddress = {Load=true}
                                }
                  },
                  ContractID = { Load = true },
                  Name = { Load = true },
                  ContractType = { Load = true },
                  Customers =
                  {
                     DisplayName = { Load = true },
                     Phone = { Load = true },
                     EmailAddress = { Load = true },
                     Company =
                     {
                        Name = { Load = true }
                     }
                  },
                  DurationCount = { Load = true },
                  DurationCountType = { Load = true },
                  DurationEnd = { Load = true },
                  DurationStart = { Load = true },
                  EnableAutomatedReminder = { Load = true },
                  CustomerInternalContacts =
                  {
                     DisplayName = { Load = true },
                     Phone = { Load = true },
                     EmailAddress = { Load = true },
                     Company =
                     {
                        Name = { Load = true }
                     }
                  },
                  CompanyInternalContacts =
                  {
                     Name = { Load = true },
                     Phone = { Load = true },
                     PrimaryContact =
                     {
                        DisplayName = {Load=true},
                        EmailAddress = {Load=true}
                     }
                  },
                  SupportRepresentativeInternalContacts = 
                  {
                     DisplayName = { Load = true },
                     Phone = { Load = true },
                     EmailAddress = { Load = true }
                  },
                  CustomerExternalContacts =
                  {
                     DisplayName = { Load = true },
                     Phone = { Load = true },
                     EmailAddress = { Load = true },
                     Company =
                     {
                        Name = { Load = true }
                     }
                  },
                  CompanyExternalContacts =
                  {
                     Name = { Load = true },
                     Phone = { Load = true },
                     PrimaryContact =
                     {
                        DisplayName = {Load=true},
                        EmailAddress = {Load=true}
                     }
                  },
                  SupportRepresentativeExternalContacts = 
                  {
                     DisplayName = { Load = true },
                     Phone = { Load = true },
                     EmailAddress = { Load = true }
                  },
                  Status =
                  {
                     Label = { Load = true },
                     Type = { Load = true }
                  },
                  WhoToNotifyOnContractDecremented = { Load = true },
                  WhoToNotifyOnDurationChange = { Load = true },
                  WhoToNotifyOnInitialSave = { Load = true },
                  WhoToNotifyOnStatusChange = { Load = true },
                  Number= {Load = true},
                  CreatedDate = {Load = true},
                  DurationLabel = {Load = true}
               }
            });

         // The SMTP check happens once, before the loop; an empty queue or an unreachable server
         // means nothing is sent or deleted this run.
         if (serviceContractNotifications.Count > 0 && EmailService.IsSmtpServerAlive())
         {
            var serviceContractNotificationService = new ServiceContractNotificationService();
            // Every branch that does not leave the method removes index 0, so the list shrinks by
            // one per pass and the loop ends; any exception other than FenvoliaException leaves
            // Execute with the rest of the queue still stored.
            while (serviceContractNotifications.Count > 0)
            {
               // problemNotification holds the service contract notification at the head of the
               // list.
               var problemNotification = serviceContractNotifications[0];
               try
               {
                  serviceContractNotificationService.Send(problemNotification);
                  // The list entry is removed before the stored record is deleted, so the next
                  // pass looks at the following notification.
                  serviceContractNotifications.RemoveAt(0);
                  ServiceContractNotificationService.Delete(problemNotification);
               }
               catch (FenvoliaException ex)
               {
                  OnError(new ServiceContractNotificationErrorEventArgs(problemNotification, ex));

                  // GmailEmailAddressUsed is treated as final: the notification is deleted without
                  // waiting for it to expire.
                  if (ex.ExceptionCode == ExceptionCodes.GmailEmailAddressUsed)
                  {
                     serviceContractNotifications.RemoveAt(0);
                     ServiceContractNotificationService.Delete(problemNotification);
                  }
                  else
                  {
                     // The notification is dropped from the in-memory list in every case so this
                     // run moves on; whether the stored record survives depends on its age below.
                     serviceContractNotifications.RemoveAt(0);
                     // With NotifyExpirationThreshold at 12 and a notification created at 06:00, a
                     // failure at 17:59 keeps it for the next run and a failure at 18:00 or later
                     // deletes it; a threshold of 0 deletes it on the first failure.
                     if (problemNotification.DateCreated.AddHours(Data.Proxy.Config.SysConfig.Agent.NotifyExpirationThreshold) <= DateTime.Now)
                        ServiceContractNotificationService.Delete(problemNotification);
                  }
               }
            }
         }
      }
      #endregion ------------------------------------------
   }
}
