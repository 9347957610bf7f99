/*
 * Loads, fills, saves and deletes ChangeWorkHistory records, and each public static call opens its
 * own ChangeWorkHistoryProvider in a using block so it is disposed when the call ends. Get reads
 * the record with the caller's load span and, when that span loaded the owner's properties, has
 * SupportRepresentativeService fill the owner too. Save checks only the fields the load span marks
 * dirty, and demands CreatedDate, Entry and ChangeNumber on new records. It then inserts or
 * updates and passes the span to UpdateDirtyLoadSpanStatuses; a span with nothing dirty makes Save
 * return without opening a provider.
 */
using System;

using Fenvolia.cSupport.Providers;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Services
{
   public class ChangeWorkHistoryService : ServiceBase
   {
      #region Private members

      /// <summary>
      /// The only constructor is private, so the class is never instantiated and is used only
      /// through its static methods.
      /// </summary>
      private ChangeWorkHistoryService()
      {
      }

      #endregion

      #region Public members

      public static ChangeWorkHistory Get(int identifier, ChangeWorkHistoryLoadSpan loadSpan)
      {
         Services.ChangeWorkHistoryService.ValidateIdentifier(identifier);
         Services.ChangeWorkHistoryService.ValidateLoadSpan(loadSpan, "loadSpan");

         ChangeWorkHistory changeWorkHistory = null;
         
         using (ChangeWorkHistoryProvider changeWorkHistoryProvider = new ChangeWorkHistoryProvider())
         {
            changeWorkHistory = changeWorkHistoryProvider.Get(identifier, loadSpan);
         }

         // The owner is filled only when all three conditions hold: its part of the span is
         // Loaded, the owner is not new, and the span asks for its properties. Otherwise the owner
         // is returned as the provider left it.
         if (changeWorkHistory.LoadSpan.Owner.State == LoadSpanState.Loaded && !changeWorkHistory.Owner.IsNew && changeWorkHistory.LoadSpan.Owner.LoadProperties)
         {
            SupportRepresentativeService.Fill(changeWorkHistory.Owner);
         }
         
         return changeWorkHistory;
      }

      internal static void Fill(ChangeWorkHistory changeWorkHistory)
      {
         Services.ChangeWorkHistoryService.ValidateEntity(changeWorkHistory, "changeWorkHistory");

         // Without LoadProperties on the span, Fill returns after the entity check and creates no
         // provider.
         if (changeWorkHistory.LoadSpan.LoadProperties)
         {
            using (ChangeWorkHistoryProvider changeWorkHistoryProvider = new ChangeWorkHistoryProvider())
            {
               changeWorkHistoryProvider.Fill(changeWorkHistory);
            }
         }
      }
      
      public static void Save(ChangeWorkHistory changeWorkHistory)
      {
         Services.ChangeWorkHistoryService.ValidateEntity(changeWorkHistory, "changeWorkHistory", false);

         if (!changeWorkHistory.LoadSpan.IsDirty)
         {
            return;
         }

         // Each required-field check comes before that field's value check, and all checks run
         // before the provider is opened, so a failing check writes nothing. Example: a new record
         // with only Entry and ChangeNumber set stops here with an ArgumentException naming
         // CreatedDate.
         if (changeWorkHistory.IsNew && changeWorkHistory.LoadSpan.CreatedDate.State != LoadSpanState.Dirty)
         {
            throw new ArgumentException("The field is required and must be assigned a value.", "changeWorkHistory.CreatedDate");
         }
         if (changeWorkHistory.LoadSpan.CreatedDate.State == LoadSpanState.Dirty)
         {
            // DateTime.MinValue and DateTime.MaxValue are both refused, so a dirty date must hold
            // some other value.
            if (changeWorkHistory.CreatedDate == DateTime.MinValue || changeWorkHistory.CreatedDate == DateTime.MaxValue)
            {
               throw new ArgumentOutOfRangeException("changeWorkHistory.CreatedDate", changeWorkHistory.CreatedDate, "The value is not valid.");
            }
         }
         if (changeWorkHistory.IsNew && changeWorkHistory.LoadSpan.Entry.State != LoadSpanState.Dirty)
         {
            throw new ArgumentException("The field is required and must be assigned a value.", "changeWorkHistory.Entry");
         }
         if (changeWorkHistory.LoadSpan.Entry.State == LoadSpanState.Dirty)
         {
            if (changeWorkHistory.Entry == null)
            {
               throw new ArgumentNullException("changeWorkHistory.Entry", "The parameter cannot be null.");
            }
            if (changeWorkHistory.Entry == string.Empty)
            {
               throw new ArgumentOutOfRangeException("changeWorkHistory.Entry", changeWorkHistory.Entry, "The value is not valid.");
            }
         }
         if (changeWorkHistory.IsNew && changeWorkHistory.LoadSpan.ChangeNumber.State != LoadSpanState.Dirty)
         {
            throw new ArgumentException("The field is required and must be assigned a value.", "changeWorkHistory.ChangeNumber");
         }
         if (changeWorkHistory.LoadSpan.ChangeNumber.State == LoadSpanState.Dirty)
         {
            if (changeWorkHistory.ChangeNumber == null)
            {
               throw new ArgumentNullException("changeWorkHistory.ChangeNumber", "The parameter cannot be null.");
            }
            if (changeWorkHistory.ChangeNumber == string.Empty)
            {
               throw new ArgumentOutOfRangeException("changeWorkHistory.ChangeNumber", changeWorkHistory.ChangeNumber, "The value is not valid.");
            }
         }

         using (ChangeWorkHistoryProvider changeWorkHistoryProvider = new ChangeWorkHistoryProvider())
         {
            // IsNew picks Insert over Update.
            if (changeWorkHistory.IsNew)
            {
               changeWorkHistoryProvider.Insert(changeWorkHistory);
            }
            else
            {
               changeWorkHistoryProvider.Update(changeWorkHistory);
            }
         }

         Services.ChangeWorkHistoryService.UpdateDirtyLoadSpanStatuses(changeWorkHistory.LoadSpan);
      }
      
      public static void Delete(ChangeWorkHistory changeWorkHistory)
      {
         Services.ChangeWorkHistoryService.ValidateEntity(changeWorkHistory, "changeWorkHistory");

         using (ChangeWorkHistoryProvider changeWorkHistoryProvider = new ChangeWorkHistoryProvider())
         {
            changeWorkHistoryProvider.Delete(changeWorkHistory);
         }
      }

      #endregion
   }
}
