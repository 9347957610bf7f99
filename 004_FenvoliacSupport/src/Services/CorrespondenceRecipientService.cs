/*
 * Reads, saves and deletes the recipients of a correspondence through
 * CorrespondenceRecipientProvider, creating one provider per call inside a using block. Get loads
 * a recipient with the given load span and, when that span loaded the related Correspondence and
 * asks for its properties, has CorrespondenceService fill it. Save checks the dirty Recipient and
 * Correspondence values, inserts or updates according to IsNew, and then passes the span to
 * UpdateDirtyLoadSpanStatuses.
 */
using System;

using Fenvolia.cSupport.Providers;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Services
{
   public class CorrespondenceRecipientService : ServiceBase
   {
      #region Private members

      /// <summary>
      /// No instances: the private constructor leaves only the static methods usable.
      /// </summary>
      private CorrespondenceRecipientService()
      {
      }

      #endregion

      #region Public members

      public static CorrespondenceRecipient Get(int identifier, CorrespondenceRecipientLoadSpan loadSpan)
      {
         Services.CorrespondenceRecipientService.ValidateIdentifier(identifier);
         Services.CorrespondenceRecipientService.ValidateLoadSpan(loadSpan, "loadSpan");

         CorrespondenceRecipient correspondenceRecipient = null;
         
         using (CorrespondenceRecipientProvider correspondenceRecipientProvider = new CorrespondenceRecipientProvider())
         {
            correspondenceRecipient = correspondenceRecipientProvider.Get(identifier, loadSpan);
         }

         // CorrespondenceService.Fill is never called here for a Correspondence that is new, or
         // one whose span part is not Loaded or does not request properties.
         if (correspondenceRecipient.LoadSpan.Correspondence.State == LoadSpanState.Loaded && !correspondenceRecipient.Correspondence.IsNew && correspondenceRecipient.LoadSpan.Correspondence.LoadProperties)
         {
            CorrespondenceService.Fill(correspondenceRecipient.Correspondence);
         }
         
         return correspondenceRecipient;
      }

      internal static void Fill(CorrespondenceRecipient correspondenceRecipient)
      {
         Services.CorrespondenceRecipientService.ValidateEntity(correspondenceRecipient, "correspondenceRecipient");

         // If the span does not ask for properties, no provider is created and the recipient is
         // left as it was.
         if (correspondenceRecipient.LoadSpan.LoadProperties)
         {
            using (CorrespondenceRecipientProvider correspondenceRecipientProvider = new CorrespondenceRecipientProvider())
            {
               correspondenceRecipientProvider.Fill(correspondenceRecipient);
            }
         }
      }
      
      public static void Save(CorrespondenceRecipient correspondenceRecipient)
      {
         Services.CorrespondenceRecipientService.ValidateEntity(correspondenceRecipient, "correspondenceRecipient", false);

         if (!correspondenceRecipient.LoadSpan.IsDirty)
         {
            return;
         }

         // Unlike the other Save methods, this one requires no field on a new recipient; only
         // fields whose span part is Dirty are checked.
         if (correspondenceRecipient.LoadSpan.Recipient.State == LoadSpanState.Dirty)
         {
            if (correspondenceRecipient.Recipient == null)
            {
               throw new ArgumentNullException("correspondenceRecipient.Recipient", "The parameter cannot be null.");
            }
            if (correspondenceRecipient.Recipient == string.Empty)
            {
               throw new ArgumentOutOfRangeException("correspondenceRecipient.Recipient", correspondenceRecipient.Recipient, "The value is not valid.");
            }
         }
         if (correspondenceRecipient.LoadSpan.Correspondence.State == LoadSpanState.Dirty)
         {
            if (correspondenceRecipient.Correspondence == null)
            {
               throw new ArgumentNullException("correspondenceRecipient.Correspondence", "The parameter cannot be null.");
            }
            // The linked Correspondence must already be saved: a new one throws
            // ArgumentOutOfRangeException, so the correspondence has to go through its own save
            // before the recipient.
            if (correspondenceRecipient.Correspondence.IsNew)
            {
               throw new ArgumentOutOfRangeException("correspondenceRecipient.Correspondence", correspondenceRecipient.Correspondence, "The value is not valid.");
            }
         }

         using (CorrespondenceRecipientProvider correspondenceRecipientProvider = new CorrespondenceRecipientProvider())
         {
            // IsNew chooses between Insert and Update; the checks above apply to both.
            if (correspondenceRecipient.IsNew)
            {
               correspondenceRecipientProvider.Insert(correspondenceRecipient);
            }
            else
            {
               correspondenceRecipientProvider.Update(correspondenceRecipient);
            }
         }

         Services.CorrespondenceRecipientService.UpdateDirtyLoadSpanStatuses(correspondenceRecipient.LoadSpan);
      }
      
      public static void Delete(CorrespondenceRecipient correspondenceRecipient)
      {
         Services.CorrespondenceRecipientService.ValidateEntity(correspondenceRecipient, "correspondenceRecipient");

         using (CorrespondenceRecipientProvider correspondenceRecipientProvider = new CorrespondenceRecipientProvider())
         {
            correspondenceRecipientProvider.Delete(correspondenceRecipient);
         }
      }

      #endregion
   }
}
