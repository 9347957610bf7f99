using System;
using System.Transactions;

using Fenvolia.Data;
using Fenvolia.Exceptions;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
	public class ChangeTemplateAttachmentService : ServiceBase
	{
		
		#region Constructor(s)
		
		
		private ChangeTemplateAttachmentService()
		{
		}

		
		#endregion

	
		#region CRUD
		
		
		public static ChangeTemplateAttachment Get(int identifier, ChangeTemplateAttachmentLoadSpan loadSpan)
		{
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");
			ChangeTemplateAttachment changeTemplateAttachment = null;
			
			using(ChangeTemplateAttachmentProvider provider = new ChangeTemplateAttachmentProvider())
			{
				changeTemplateAttachment = provider.Get(identifier, loadSpan);
			}

		
			return changeTemplateAttachment;
		}
		
		
		internal static void Fill(ChangeTemplateAttachment changeTemplateAttachment)
		{
			ValidateEntity(changeTemplateAttachment, "changeTemplateAttachment");
			
			if (changeTemplateAttachment.LoadSpan.LoadProperties)
			{
				using(ChangeTemplateAttachmentProvider provider = new ChangeTemplateAttachmentProvider())
				{
					provider.Fill(changeTemplateAttachment);
				}
			}
		}

		
		public static void Save(ChangeTemplateAttachment changeTemplateAttachment)
		{
			ValidateEntity(changeTemplateAttachment, "changeTemplateAttachment", false);
			
			// If none of the properties have been changed, then just return
            if (!changeTemplateAttachment.LoadSpan.IsDirty) {
			    return;
			}
			
			// Validate non-nullable fields with NOT NULL database constraints, regardless of whether or not the value has been changed
			if (changeTemplateAttachment.IsNew && changeTemplateAttachment.LoadSpan.FileName.State != LoadSpanState.Dirty)
			{
				throw new ArgumentException("The field is required and must be assigned a value.", "changeTemplateAttachment.FileName");
			}	
			
			// On update this runs only if FileName was reassigned. Null and the empty string are
			// refused with different exception types.
			if (changeTemplateAttachment.LoadSpan.FileName.State == LoadSpanState.Dirty)
			{
				// If validating a nullable field then check for null and empty string
				if (changeTemplateAttachment.FileName == null)
				{
					throw new ArgumentNullException("changeTemplateAttachment.FileName", "The parameter cannot be null.");
				}
				
				if (changeTemplateAttachment.FileName == string.Empty)
				{
					throw new ArgumentOutOfRangeException("changeTemplateAttachment.FileName", changeTemplateAttachment.FileName, "The value is not valid.");
				}
			}
			
			
			// Validate non-nullable fields with NOT NULL database constraints, regardless of whether or not the value has been changed
			if (changeTemplateAttachment.IsNew && changeTemplateAttachment.LoadSpan.FileSize.State != LoadSpanState.Dirty)
			{
				// An insert must assign FileSize and FileData as well as FileName and Guid. An
				// update may leave any of them untouched.
				throw new ArgumentException("The field is required and must be assigned a value.", "changeTemplateAttachment.FileSize");
			}	

			// Validate non-nullable fields with NOT NULL database constraints, regardless of whether or not the value has been changed
			if (changeTemplateAttachment.IsNew && changeTemplateAttachment.LoadSpan.FileData.State != LoadSpanState.Dirty)
			{
				throw new ArgumentException("The field is required and must be assigned a value.", "changeTemplateAttachment.FileData");
			}	

			// Validate non-nullable fields with NOT NULL database constraints, regardless of whether or not the value has been changed
			if (changeTemplateAttachment.IsNew && changeTemplateAttachment.LoadSpan.Guid.State != LoadSpanState.Dirty)
			{
				throw new ArgumentException("The field is required and must be assigned a value.", "changeTemplateAttachment.Guid");
			}	
			
			// Guid.Empty is refused whenever Guid is reassigned, so an update cannot clear a
			// stored Guid.
			if (changeTemplateAttachment.LoadSpan.Guid.State == LoadSpanState.Dirty)
			{
				if (changeTemplateAttachment.Guid == System.Guid.Empty)
				{
					throw new ArgumentOutOfRangeException("changeTemplateAttachment.Guid", changeTemplateAttachment.Guid, "The value is not valid.");
				}
			}
			

			
			// Reaching here on insert means all four required fields were assigned.
			using(ChangeTemplateAttachmentProvider provider = new ChangeTemplateAttachmentProvider())
			{
				if (changeTemplateAttachment.IsNew)
				{
					provider.Insert(changeTemplateAttachment);
				}
				else 
				{
					provider.Update(changeTemplateAttachment);
				}
			}
			
			// Update the LoadSpan statuses so the object can be saved again without
			// requireldy having an new or modified instance fetched from the database
		    UpdateDirtyLoadSpanStatuses(changeTemplateAttachment.LoadSpan);
		}
		
		
		public static void Delete(ChangeTemplateAttachment changeTemplateAttachment)
		{
			ValidateEntity(changeTemplateAttachment, "changeTemplateAttachment");
					
			using (ChangeTemplateAttachmentProvider provider = new ChangeTemplateAttachmentProvider())
			{
				// Delete does not look at dirty state; the entity check above is the only guard.
				provider.Delete(changeTemplateAttachment);
			}
		}
		//added to copy attachments from templates to Change
		public static void CopyChangeTemplateAttachment(ChangeTemplateAttachment attachment, Change change)
		{
		    // Builds a new ChangeAttachment from the template's file fields. The Guid is not
		    // carried over, and CreatedDate is the copy time, not the template's.
		    ChangeAttachment changeAttachment = new ChangeAttachment();
		    changeAttachment.FileData = attachment.FileData;
		    changeAttachment.FileName = attachment.FileName;
		    changeAttachment.FileSize = attachment.FileSize;
		    changeAttachment.FileType = attachment.FileType;
		    changeAttachment.CreatedDate = DateTime.Now;
		    // The copy is tied to the change by its Number, not by its identifier.
		    changeAttachment.Number = change.Number;

		    // Inserts through the provider with no dirty check or field validation. Every call
		    // adds another row, so copying the same template attachment twice gives two change
		    // attachments.
		    using (ChangeAttachmentProvider provider = new ChangeAttachmentProvider())
		    {
		        provider.Insert(changeAttachment);
		    }
		}
		
		#endregion

	}
}
