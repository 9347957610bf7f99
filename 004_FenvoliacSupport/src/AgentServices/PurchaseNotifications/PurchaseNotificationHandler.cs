/*
 * Drains the queue of pending purchase notifications. Execute loads every stored notification with
 * a load span that pulls in the purchase, its customer and rep contacts, product owners and
 * status, then sends each one through PurchaseNotificationService while the SMTP server is
 * reachable. Sent notifications, and notifications whose purchase cannot be found, are deleted
 * from the store. A failed send is reported through Error, then deleted or kept for a later run
 * according to its error code and age. The in-memory collection is consumed from the front, so
 * each pass of the loop handles one notification.
 */
using System;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using Fenvolia.Exceptions;

namespace Fenvolia.cSupport.AgentServices.PurchaseNotifications
{
   ///<summary>
   /// Handles the notification of Purchases.
   ///</summary> 
   public class PurchaseNotificationHandler
   {
      /// <summary>
      /// Raised once for each purchase notification that fails with a FenvoliaException, before the
      /// handler chooses between deleting it and keeping it for a later run.
      /// </summary>
      public event PurchaseNotificationErrorHandler Error;
      /// <summary>
      /// Subscribers run synchronously inside the catch block of Execute, so an exception thrown by
      /// a subscriber ends the run and leaves the remaining notifications stored.
      /// </summary>
      protected virtual void OnError(PurchaseNotificationErrorEventArgs e)
      {
         if (Error != null)
         {
            Error(this, e);
         }
      }
      #region Methods ---------------------------------------
      ///<summary>
      /// Loops thru PurchaseNotifications and sends notifications for each PurchaseNotification.
      /// If there's an exception in sending the notification, the Error event is raised
      /// and the PurchaseNotification isn't deleted so that it can be retreived again on the next 
      /// service run, unless it has expired.
      ///</summary> 
      public void Execute()
      {
         // Every related field the mail needs is flagged here, and loadSpan.Purchase is reused
         // below when a purchase is fetched again, so a refetched purchase carries the same
         // fields.
         var loadSpan = new PurchaseNotificationLoadSpan(true);
         loadSpan.Purchase.IsPendingApproval.Load = true;
         loadSpan.Author.EmailAddress.Load = true;
         loadSpan.InitiatingSupportRep.EmailAddress.Load = true;

         loadSpan.Purchase.Author.DisplayName.Load = true;
         loadSpan.Purchase.CustomerRecipient.Load = true;
         loadSpan.Purchase.CustomerRecipient.EmailAddress.Load = true;
         loadSpan.Purchase.CustomerRecipient.DisplayName.Load = true;
         loadSpan.Purchase.CustomerRecipient.Phone.Load = true;

         loadSpan.Purchase.CustomerBillTo.Load = true;
         loadSpan.Purchase.CustomerBillTo.EmailAddress.Load = true;
         loadSpan.Purchase.CustomerBillTo.DisplayName.Load = true;
         loadSpan.Purchase.CustomerBillTo.Phone.Load = true;

         loadSpan.Purchase.CustomerRequestedBy.Load = true;
         loadSpan.Purchase.CustomerRequestedBy.EmailAddress.Load = true;
         loadSpan.Purchase.CustomerRequestedBy.DisplayName.Load = true;
         loadSpan.Purchase.CustomerRequestedBy.Phone.Load = true;

         loadSpan.Purchase.RepRecipient.Load = true;
         loadSpan.Purchase.RepRecipient.EmailAddress.Load = true;
         loadSpan.Purchase.RepRecipient.DisplayName.Load = true;

         loadSpan.Purchase.RepBillTo.Load = true;
         loadSpan.Purchase.RepBillTo.EmailAddress.Load = true;
         loadSpan.Purchase.RepBillTo.DisplayName.Load = true;

         loadSpan.Purchase.RepRequestedBy.Load = true;
         loadSpan.Purchase.RepRequestedBy.EmailAddress.Load = true;
         loadSpan.Purchase.RepRequestedBy.DisplayName.Load = true;

         loadSpan.Purchase.PurchaseProducts.VendorProduct.Customer.DisplayName.Load = true;
         loadSpan.Purchase.PurchaseProducts.VendorProduct.Customer.EmailAddress.Load = true;

         loadSpan.Purchase.PurchaseProducts.VendorProduct.SupportRepresentative.DisplayName.Load = true;
         loadSpan.Purchase.PurchaseProducts.VendorProduct.SupportRepresentative.EmailAddress.Load = true;

         loadSpan.Purchase.PurchaseProducts.VendorProduct.Company.DisplayName.Load = true;

         loadSpan.Purchase.Comments.Load = true;

         loadSpan.Purchase.Number.Load = true;
         loadSpan.Purchase.CreatedDate.Load = true;
         loadSpan.Purchase.ShortDescription.Load = true;
         loadSpan.Purchase.TotalAmount.Load = true;
         loadSpan.Purchase.Status.Type.Load = true;
         loadSpan.Purchase.Status.Label.Load = true;
         loadSpan.Purchase.ApprovalState.Load = true;

         PurchaseNotificationCollection purchaseNotifications =
             PurchaseNotificationCollectionService.Get(loadSpan);

         // With an empty queue or an unreachable SMTP server nothing is sent and nothing is
         // deleted, so every notification stays stored for a later run.
         if (purchaseNotifications.Count > 0 && EmailService.IsSmtpServerAlive())
         {
            var purchaseNotificationService = new PurchaseNotificationService();
            // Every path through the body that does not leave Execute removes index 0, which is
            // what lets this loop end; any exception other than FenvoliaException leaves the rest
            // of the queue untouched in the store.
            while (purchaseNotifications.Count > 0)
            {
               PurchaseNotification purchaseNotification = purchaseNotifications[0];
               try
               {
                  // A purchase that reports IsNew is fetched again by PurchaseNumber; if it still
                  // reports IsNew, the notification is deleted without any mail being sent.
                  if (purchaseNotification.Purchase.IsNew)
                  {
                     purchaseNotification.Purchase = PurchaseService.Get(purchaseNotification.PurchaseNumber, loadSpan.Purchase);
                     if (purchaseNotification.Purchase.IsNew)
                     {
                        purchaseNotifications.RemoveAt(0);
                        PurchaseNotificationService.Delete(purchaseNotification);
                        continue;
                     }
                  }

                  purchaseNotificationService.SendNotification(purchaseNotification);
                  purchaseNotifications.RemoveAt(0);
                  PurchaseNotificationService.Delete(purchaseNotification);
               }
               catch (FenvoliaException ex)
               {
                  OnError(new PurchaseNotificationErrorEventArgs(purchaseNotification, ex));

                  // This code is never retried: the notification is deleted at once instead of
                  // waiting to expire.
                  if (ex.ExceptionCode == ExceptionCodes.GmailEmailAddressUsed)
                  {
                     purchaseNotifications.RemoveAt(0);
                     PurchaseNotificationService.Delete(purchaseNotification);
                  }
                  else
                  {
                     // Removing it from the list even when it stays stored lets this run move on
                     // to the next notification.
                     purchaseNotifications.RemoveAt(0);
                     // With a threshold of 24 and a notification created at 10:00, a failing run
                     // at 09:59 the next day keeps it for retry, while one at 10:00 or later
                     // deletes it.
                     if (purchaseNotification.DateCreated.AddHours(SysConfig.Agent.NotifyExpirationThreshold) <= DateTime.Now)
                        PurchaseNotificationService.Delete(purchaseNotification);
                  }
               }
            }
         }
      }
      #endregion ------------------------------------------
   }
}
