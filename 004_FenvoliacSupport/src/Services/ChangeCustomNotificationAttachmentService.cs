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
	/// <summary>
	/// Fields are checked in two steps. An insert must have assigned each field, and any value
	/// assigned on insert or update must pass a value check. The first failure throws, with the
	/// field named as the parameter.
	/// </summary>
	public class ChangeCustomNotificationAttachmentService : ServiceBase
	{
		
		#region Constructor(s)
		
		
		private ChangeCustomNotificationAttachmentService()
		{
		}

		
		#endregion

	
		#region CRUD
		
		
		public static ChangeCustomNotificationAttachment Get(int identifier, ChangeCustomNotificationAttachmentLoadSpan loadSpan)
		{
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");
			ChangeCustomNotificationAttachment changeCustomNotificationAttachment = null;
			
			using(ChangeCustomNotificationAttachmentProvider provider = new ChangeCustomNotificationAttachmentProvider())
			{
				changeCustomNotificationAttachment = provider.Get(identifier, loadSpan);
			}

		
			return changeCustomNotificationAttachment;
		}
		
		
		internal static void Fill(ChangeCustomNotificationAttachment changeCustomNotificationAttachment)
		{
			ValidateEntity(changeCustomNotificationAttachment, "changeCustomNotificationAttachment");
			
			if (changeCustomNotificationAttachment.LoadSpan.LoadProperties)
			{
				using(ChangeCustomNotificationAttachmentProvider provider = new ChangeCustomNotificationAttachmentProvider())
				{
					provider.Fill(changeCustomNotificationAttachment);
				}
			}
		}

		
		public static void Save(ChangeCustomNotificationAttachment changeCustomNotificationAttachment)
		{
			ValidateEntity(changeCustomNotificationAttachment, "changeCustomNotificationAttachment", false);
			
			// If none of the properties have been changed, then just return
            if (!changeCustomNotificationAttachment.LoadSpan.IsDirty) {
			    return;
			}
			
			// Validate non-nullable fields with NOT NULL database constraints, regardless of whether or not the value has been changed
			if (changeCustomNotificationAttachment.IsNew && changeCustomNotificationAttachment.LoadSpan.FileName.State != LoadSpanState.Dirty)
			{
				throw new ArgumentException("The field is required and must be assigned a value.", "changeCustomNotificationAttachment.FileName");
			}	
			
			// On update this runs only if FileName was reassigned, so an untouched name keeps its
			// stored value. Null and the empty string are refused with different exception types.
			if (changeCustomNotificationAttachment.LoadSpan.FileName.State == LoadSpanState.Dirty)
			{
				// If validating a nullable field then check for null and empty string
				if (changeCustomNotificationAttachment.FileName == null)
				{
					throw new ArgumentNullException("changeCustomNotificationAttachment.FileName", "The parameter cannot be null.");
				}
				
				if (changeCustomNotificationAttachment.FileName == string.Empty)
				{
					throw new ArgumentOutOfRangeException("changeCustomNotificationAttachment.FileName", changeCustomNotificationAttachment.FileName, "The value is not valid.");
				}
			}
			
			
			// Validate non-nullable fields with NOT NULL database constraints, regardless of whether or not the value has been changed
			if (changeCustomNotificationAttachment.IsNew && changeCustomNotificationAttachment.LoadSpan.FileSize.State != LoadSpanState.Dirty)
			{
				throw new ArgumentException("The field is required and must be assigned a value.", "changeCustomNotificationAttachment.FileSize");
			}	
			
			// A reassigned size of zero is refused on update as well as on insert.
			if (changeCustomNotificationAttachment.LoadSpan.FileSize.State == LoadSpanState.Dirty)
			{
				
				if (changeCustomNotificationAttachment.FileSize == 0)
				{
					throw new ArgumentOutOfRangeException("changeCustomNotificationAttachment.FileSize", changeCustomNotificationAttachment.FileSize, "The value is not valid.");
				}
			}
			
			
			// Validate non-nullable fields with NOT NULL database constraints, regardless of whether or not the value has been changed
			if (changeCustomNotificationAttachment.IsNew && changeCustomNotificationAttachment.LoadSpan.FileData.State != LoadSpanState.Dirty)
			{
				throw new ArgumentException("The field is required and must be assigned a value.", "changeCustomNotificationAttachment.FileData");
			}	
			
			// A reassigned FileData of zero length is refused, so an update cannot empty the
			// attachment.
			if (changeCustomNotificationAttachment.LoadSpan.FileData.State == LoadSpanState.Dirty)
			{
				if (changeCustomNotificationAttachment.FileData.Length == 0)
				{
					throw new ArgumentOutOfRangeException("changeCustomNotificationAttachment.FileData", changeCustomNotificationAttachment.FileData, "The value is not valid.");
				}
			}
			
			
			// Validate non-nullable fields with NOT NULL database constraints, regardless of whether or not the value has been changed
			if (changeCustomNotificationAttachment.IsNew && changeCustomNotificationAttachment.LoadSpan.Guid.State != LoadSpanState.Dirty)
			{
				throw new ArgumentException("The field is required and must be assigned a value.", "changeCustomNotificationAttachment.Guid");
			}	
			
			// Guid.Empty is refused whenever Guid is reassigned, so an update cannot clear a
			// stored Guid.
			if (changeCustomNotificationAttachment.LoadSpan.Guid.State == LoadSpanState.Dirty)
			{
				if (changeCustomNotificationAttachment.Guid == System.Guid.Empty)
				{
					throw new ArgumentOutOfRangeException("changeCustomNotificationAttachment.Guid", changeCustomNotificationAttachment.Guid, "The value is not valid.");
				}
			}
			
			
			using(ChangeCustomNotificationAttachmentProvider provider = new ChangeCustomNotificationAttachmentProvider())
			{
				// Reaching here on insert means FileName, FileSize, FileData and Guid were all
				// assigned and passed their checks.
				if (changeCustomNotificationAttachment.IsNew)
				{
					provider.Insert(changeCustomNotificationAttachment);
				}
				else 
				{
					provider.Update(changeCustomNotificationAttachment);
				}
			}
			
			// Update the LoadSpan statuses so the object can be saved again without
			// requireldy having an new or modified instance fetched from the database
		    UpdateDirtyLoadSpanStatuses(changeCustomNotificationAttachment.LoadSpan);
		}
		
		
		public static void Delete(ChangeCustomNotificationAttachment changeCustomNotificationAttachment)
		{
			ValidateEntity(changeCustomNotificationAttachment, "changeCustomNotificationAttachment");
					
			using (ChangeCustomNotificationAttachmentProvider provider = new ChangeCustomNotificationAttachmentProvider())
			{
				// Delete does not look at dirty state; the entity check above is the only guard.
				provider.Delete(changeCustomNotificationAttachment);
			}
		}
		
		
		#endregion

	}
}
