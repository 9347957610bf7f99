/*
 * Maps a data-layer approval cycle onto a serializable API object that carries its name,
 * description, verdict thresholds and notification order. The explicit conversion always copies
 * Identifier. It copies each other field only when the entity's load span asks for that field or
 * reports it as anything other than NotLoaded. Unloaded fields keep their defaults: null strings,
 * zero counts and the Null order type.
 */
using System.Runtime.Serialization;
using Fenvolia.cSupport.Entities;

namespace Fenvolia.cSupport.Api.Entities
{
   [DataContract(Namespace = "http://fenvolia.example/")]
   public class ApprovalCycle
   {
      int _identifier;

      /// <summary>
      /// Null is the value sent when the entity's notification order type was not loaded.
      /// </summary>
      private ApprovalCycleNotificationOrderType _notificationOrderType = ApprovalCycleNotificationOrderType.Null;
      private string _name;
      private string _description;
      /// <summary>
      /// Stays 0 when not loaded, so a zero here can mean either an unloaded value or a real zero
      /// threshold.
      /// </summary>
      private int _numberOfVerdictsToApprove;
      private int _numberOfVerdictsToDecline;

      #region Properties ------------------------------------
      [DataMember]
      public int Identifier
      {
         get { return _identifier; }
         set { _identifier = value; }
      }
      [DataMember]
      public string Name
      {
         get { return _name; }
         set { _name = value; }
      }
      [DataMember]
      public string Description
      {
         get { return _description; }
         set { _description = value; }
      }
      [DataMember]
      public int NumberOfVerdictsToApprove
      {
         get { return _numberOfVerdictsToApprove; }
         set { _numberOfVerdictsToApprove = value; }
      }
      [DataMember]
      public int NumberOfVerdictsToDecline
      {
         get { return _numberOfVerdictsToDecline; }
         set { _numberOfVerdictsToDecline = value; }
      }
      [DataMember]
      public ApprovalCycleNotificationOrderType NotificationOrderType
      {
         get { return _notificationOrderType; }
         set { _notificationOrderType = value; }
      }
      #endregion --------------------------------------------

      #region Cast methods
      public static explicit operator ApprovalCycle(Fenvolia.cSupport.Entities.ApprovalCycle approvalCycleEntity)
      {
         var approvalCycleApi = new ApprovalCycle();
         approvalCycleApi.Identifier = approvalCycleEntity.Identifier;

         // Name is copied when the span requested it through Load or when the entity reports a
         // state other than NotLoaded; each block below uses the same test.
         if (approvalCycleEntity.LoadSpan.Name.Load ||
            approvalCycleEntity.LoadSpan.Name.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
         {
            approvalCycleApi.Name = approvalCycleEntity.Name;
         }

         if (approvalCycleEntity.LoadSpan.Description.Load ||
            approvalCycleEntity.LoadSpan.Description.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
         {
            approvalCycleApi.Description = approvalCycleEntity.Description;
         }

         if (approvalCycleEntity.LoadSpan.NumberOfVerdictsToApprove.Load ||
            approvalCycleEntity.LoadSpan.NumberOfVerdictsToApprove.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
         {
            approvalCycleApi.NumberOfVerdictsToApprove = approvalCycleEntity.NumberOfVerdictsToApprove;
         }

         if (approvalCycleEntity.LoadSpan.NumberOfVerdictsToDecline.Load ||
            approvalCycleEntity.LoadSpan.NumberOfVerdictsToDecline.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
         {
            approvalCycleApi.NumberOfVerdictsToDecline = approvalCycleEntity.NumberOfVerdictsToDecline;
         }

         if (approvalCycleEntity.LoadSpan.NotificationOrderType.Load ||
            approvalCycleEntity.LoadSpan.NotificationOrderType.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
         {
            // Converted through int, so the mapping is by numeric value: each entity value becomes
            // the API member with the same number, and a number with no matching API member still
            // becomes an unnamed enum value.
            approvalCycleApi.NotificationOrderType = (ApprovalCycleNotificationOrderType)(int)approvalCycleEntity.NotificationOrderType;
         }

         return approvalCycleApi;
      }
      #endregion
   }
}
