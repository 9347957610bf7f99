using System;
using Fenvolia.cSupport.Entities;

namespace Fenvolia.cSupport.Facade.AgentServices.ServiceContractNotifications
{
   ///<summary>
   /// Event data for an error raised while sending a ServiceContractNotification.
   ///</summary> 
   public class ServiceContractNotificationErrorEventArgs : EventArgs
   {
      /// <summary>
      /// Readonly fields with getters only, so the notification and exception cannot be replaced
      /// after the event is raised.
      /// </summary>
      private readonly ServiceContractNotification _serviceContractNotification;
      private readonly Exception _exception;

      /// <summary>
      /// The exception is the FenvoliaException the handler caught while sending this notification.
      /// </summary>
      public ServiceContractNotificationErrorEventArgs(ServiceContractNotification serviceContractNotification, Exception exception)
      {
         _serviceContractNotification = serviceContractNotification;
         _exception = exception;
      }

      #region Properties ------------------------------------
      public ServiceContractNotification ServiceContractNotification
      {
         get { return _serviceContractNotification; }
      }
      public Exception Exception
      {
         get { return _exception; }
      }
      #endregion --------------------------------------------
   }
}
