using System;
using Fenvolia.cSupport.Entities;

namespace Fenvolia.cSupport.AgentServices.PurchaseNotifications
{
   ///<summary>
   /// Event data for an error raised while sending a PurchaseNotification.
   ///</summary> 
   public class PurchaseNotificationErrorEventArgs : EventArgs
   {
      /// <summary>
      /// Both fields are readonly and have no setters, so handlers can read them but cannot swap
      /// them.
      /// </summary>
      private readonly PurchaseNotification _purchaseNotification;
      private readonly Exception _exception;

      /// <summary>
      /// The exception is the FenvoliaException the handler caught while sending this notification.
      /// </summary>
      public PurchaseNotificationErrorEventArgs(PurchaseNotification purchaseNotification, Exception exception)
      {
         _purchaseNotification = purchaseNotification;
         _exception = exception;
      }

      #region Properties ------------------------------------
      public PurchaseNotification PurchaseNotification
      {
         get { return _purchaseNotification; }
      }
      public Exception Exception
      {
         get { return _exception; }
      }
      #endregion --------------------------------------------
   }
}
