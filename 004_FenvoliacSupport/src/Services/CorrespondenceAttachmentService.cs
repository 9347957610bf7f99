/*
 * Manages the stored attachments of a correspondence: Get and Fill read them through
 * CorrespondenceAttachmentProvider, Save validates and then inserts or updates, and Delete removes
 * one. Each call creates its own provider in a using block, so no provider state is shared between
 * calls. Three copy methods build a fresh CorrespondenceAttachment from a template attachment,
 * another correspondence attachment, or a DomainObjects Attachment. Each points the copy at a
 * correspondence by its Guid and inserts it straight through the provider. These copies do not
 * pass through Save, so its field checks and the UpdateDirtyLoadSpanStatuses step are not applied
 * to them.
 */
using System;

using Fenvolia.cSupport.Providers;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.DomainObjects;
using Correspondence = Fenvolia.cSupport.Entities.Correspondence;

namespace Fenvolia.cSupport.Services
{
   public class CorrespondenceAttachmentService : ServiceBase
   {
      #region Private members

      /// <summary>
      /// Private constructor: the class holds only static members and is not meant to be created.
      /// </summary>
      private CorrespondenceAttachmentService()
      {
      }

      #endregion

      #region Public members

      public static CorrespondenceAttachment Get(int identifier, CorrespondenceAttachmentLoadSpan loadSpan)
      {
         Services.CorrespondenceAttachmentService.ValidateIdentifier(identifier);
         Services.CorrespondenceAttachmentService.ValidateLoadSpan(loadSpan, "loadSpan");

         CorrespondenceAttachment correspondenceAttachment = null;
         
         using (CorrespondenceAttachmentProvider correspondenceAttachmentProvider = new CorrespondenceAttachmentProvider())
         {
            // Unlike the Get methods of the other services here, this one fills no related entity
            // after the read; the result is returned as the provider built it.
            correspondenceAttachment = correspondenceAttachmentProvider.Get(identifier, loadSpan);
         }
         
         return correspondenceAttachment;
      }

      internal static void Fill(CorrespondenceAttachment correspondenceAttachment)
      {
         Services.CorrespondenceAttachmentService.ValidateEntity(correspondenceAttachment, "correspondenceAttachment");

         // Fill reads from the store only when the span requests properties; otherwise the entity
         // is left untouched.
         if (correspondenceAttachment.LoadSpan.LoadProperties)
         {
            using (CorrespondenceAttachmentProvider correspondenceAttachmentProvider = new CorrespondenceAttachmentProvider())
            {
               correspondenceAttachmentProvider.Fill(correspondenceAttachment);
            }
         }
      }
      
      public static void Save(CorrespondenceAttachment correspondenceAttachment)
      {
         Services.CorrespondenceAttachmentService.ValidateEntity(correspondenceAttachment, "correspondenceAttachment", false);

         // A span with nothing dirty means there is nothing to write, so Save returns early
         // without validating any field.
         if (!correspondenceAttachment.LoadSpan.IsDirty)
         {
            return;
         }

         // For a new attachment, FileName, FileSize, FileData and CorrespondenceGuid must all be
         // marked dirty, checked in that order. The first one that is missing throws an
         // ArgumentException naming it.
         if (correspondenceAttachment.IsNew && correspondenceAttachment.LoadSpan.FileName.State != LoadSpanState.Dirty)
         {
            throw new ArgumentException("The field is required and must be assigned a value.", "correspondenceAttachment.FileName");
         }
         if (correspondenceAttachment.LoadSpan.FileName.State == LoadSpanState.Dirty)
         {
            if (correspondenceAttachment.FileName == null)
            {
               throw new ArgumentNullException("correspondenceAttachment.FileName", "The parameter cannot be null.");
            }
            if (correspondenceAttachment.FileName == string.Empty)
            {
               throw new ArgumentOutOfRangeException("correspondenceAttachment.FileName", correspondenceAttachment.FileName, "The value is not valid.");
            }
         }
         if (correspondenceAttachment.IsNew && correspondenceAttachment.LoadSpan.FileSize.State != LoadSpanState.Dirty)
         {
            throw new ArgumentException("The field is required and must be assigned a value.", "correspondenceAttachment.FileSize");
         }
         if (correspondenceAttachment.LoadSpan.FileSize.State == LoadSpanState.Dirty)
         {
            // Only zero is refused here; the size is not compared with the length of FileData.
            if (correspondenceAttachment.FileSize == 0)
            {
               throw new ArgumentOutOfRangeException("correspondenceAttachment.FileSize", correspondenceAttachment.FileSize, "The value is not valid.");
            }
         }
         // FileData is required on new attachments, but once it is set its content is not checked,
         // and FileType has no check at all.
         if (correspondenceAttachment.IsNew && correspondenceAttachment.LoadSpan.FileData.State != LoadSpanState.Dirty)
         {
            throw new ArgumentException("The field is required and must be assigned a value.", "correspondenceAttachment.FileData");
         }
         if (correspondenceAttachment.IsNew && correspondenceAttachment.LoadSpan.CorrespondenceGuid.State != LoadSpanState.Dirty)
         {
            throw new ArgumentException("The field is required and must be assigned a value.", "correspondenceAttachment.CorrespondenceGuid");
         }
         if (correspondenceAttachment.LoadSpan.CorrespondenceGuid.State == LoadSpanState.Dirty)
         {
            // Guid.Empty is refused as the correspondence link.
            if (correspondenceAttachment.CorrespondenceGuid == Guid.Empty)
            {
               throw new ArgumentOutOfRangeException("correspondenceAttachment.CorrespondenceGuid", correspondenceAttachment.CorrespondenceGuid, "The value is not valid.");
            }
         }

         using (CorrespondenceAttachmentProvider correspondenceAttachmentProvider = new CorrespondenceAttachmentProvider())
         {
            if (correspondenceAttachment.IsNew)
            {
               correspondenceAttachmentProvider.Insert(correspondenceAttachment);
            }
            else
            {
               correspondenceAttachmentProvider.Update(correspondenceAttachment);
            }
         }

         // Reached only when Insert or Update returned without throwing; a failed write skips this
         // step.
         Services.CorrespondenceAttachmentService.UpdateDirtyLoadSpanStatuses(correspondenceAttachment.LoadSpan);
      }
	  
	  public static void CopyCorrespondenceTemplateAttachment(CorrespondenceTemplateAttachment templateAttachment, 
                                                              Correspondence correspondence)
      {
		  		
		 // The copy is always a new entity, so the provider's Insert is used, never Update.
		 CorrespondenceAttachment correspondenceAttachment = new CorrespondenceAttachment();
		 
		 // Set the correspondence guid
		 correspondenceAttachment.CorrespondenceGuid = correspondence.Guid;
		 
		 // Set the CorrespondenceTemplateAttachment props to the new CorrespondenceAttachment
         correspondenceAttachment.FileData = templateAttachment.FileData;
         // The file fields are copied one by one; only FileData, FileName, FileSize and FileType
         // carry over from the template.
         correspondenceAttachment.FileName = templateAttachment.FileName;
         correspondenceAttachment.FileSize = templateAttachment.FileSize;
         correspondenceAttachment.FileType = templateAttachment.FileType;
         
         // Save the attachment
         using (CorrespondenceAttachmentProvider correspondenceAttachmentProvider = new CorrespondenceAttachmentProvider())
         {
            // The insert uses only the values set above; the source template is read but never
            // changed.
            correspondenceAttachmentProvider.Insert(correspondenceAttachment);
         }
	  }

	  public static void CopyCorrespondenceAttachment(CorrespondenceAttachment attachment, 
                                                           Correspondence correspondence)
      {
         // Same steps as the template copy, but the source is an existing correspondence
         // attachment, so copying it to another correspondence yields a second attachment record
         // holding the same file fields.
         CorrespondenceAttachment correspondenceAttachment = new CorrespondenceAttachment();

         // Set the correspondence guid
         correspondenceAttachment.CorrespondenceGuid = correspondence.Guid;

         // Set the source CorrespondenceAttachment props to the new CorrespondenceAttachment
         correspondenceAttachment.FileData = attachment.FileData;
         correspondenceAttachment.FileName = attachment.FileName;
         correspondenceAttachment.FileSize = attachment.FileSize;
         correspondenceAttachment.FileType = attachment.FileType;

         // Save the attachment
         using (CorrespondenceAttachmentProvider correspondenceAttachmentProvider = new CorrespondenceAttachmentProvider())
         {
            correspondenceAttachmentProvider.Insert(correspondenceAttachment);
         }
      }

      /// <summary>
      /// Save an attachment created for a custom notification.
      /// </summary>
      /// <param name="attachment">Should implement the Fenvolia.cSupport.DomainObjects.Attachment class</param>
      /// <param name="guid">Guid of the correspondence the attachment belongs to</param>
      public static void CopyCustomNotificationAttachment(Attachment attachment,
                                                           Guid guid)
      {
         // The correspondence is given as a bare Guid rather than a Correspondence, and the
         // Attachment's Data, Name, Size and Type map to FileData, FileName, FileSize and
         // FileType.
         CorrespondenceAttachment correspondenceAttachment = new CorrespondenceAttachment();

         // Set the correspondence guid
         correspondenceAttachment.CorrespondenceGuid = guid;

         // Set the Attachment props to the new CorrespondenceAttachment
         correspondenceAttachment.FileData = attachment.Data;
         correspondenceAttachment.FileName = attachment.Name;
         correspondenceAttachment.FileSize = attachment.Size;
         correspondenceAttachment.FileType = attachment.Type;

         // Save the attachment
         using (CorrespondenceAttachmentProvider correspondenceAttachmentProvider = new CorrespondenceAttachmentProvider())
         {
            correspondenceAttachmentProvider.Insert(correspondenceAttachment);
         }
      }

      public static void Delete(CorrespondenceAttachment correspondenceAttachment)
      {
         // Delete calls ValidateEntity with its default arguments, as Fill does, while Save passes
         // false.
         Services.CorrespondenceAttachmentService.ValidateEntity(correspondenceAttachment, "correspondenceAttachment");

         using (CorrespondenceAttachmentProvider correspondenceAttachmentProvider = new CorrespondenceAttachmentProvider())
         {
            correspondenceAttachmentProvider.Delete(correspondenceAttachment);
         }
      }

      #endregion
   }
}
