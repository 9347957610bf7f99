/*
 * Reads, fills, saves and deletes change attachments through ChangeAttachmentProvider, disposing a
 * provider after each call. Get returns the provider's result without filling any references. Save
 * requires FileData only on new attachments before it inserts or updates.
 */
using System;
using Fenvolia;
using Fenvolia.Exceptions;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
	public class ChangeAttachmentService : ServiceBase
	{
	// Constructors

		private ChangeAttachmentService()
		{
		
		}

	// Public methods

		public static ChangeAttachment Get(int identifier, ChangeAttachmentLoadSpan loadSpan)
		{
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");

			ChangeAttachment changeAttachment = null;
			using(ChangeAttachmentProvider provider = new ChangeAttachmentProvider())
			{
				changeAttachment = provider.Get(identifier, loadSpan);
			}

			return changeAttachment;
		}

		internal static void Fill(ChangeAttachment changeAttachment)
		{
			ValidateEntity(changeAttachment, "changeAttachment");

			if(changeAttachment.LoadSpan.LoadProperties == true)
			{
				using(ChangeAttachmentProvider provider = new ChangeAttachmentProvider())
				{
					provider.Fill(changeAttachment);
				}
			}
		}

		public static void Save(ChangeAttachment changeAttachment)
		{
			ValidateEntity(changeAttachment, "changeAttachment", false);

			// An attachment with no dirty fields returns here without creating a provider.
			if(changeAttachment.LoadSpan.IsDirty == false)
			{
				return;
			}

			// Only the state of FileData is tested, not its contents, so any assigned value
			// passes. On an existing attachment, FileData may stay unchanged.
			if((changeAttachment.IsNew == true) && (changeAttachment.LoadSpan.FileData.State != LoadSpanState.Dirty))
			{
				throw new ArgumentException("The field is required and must be assigned a value.", "changeAttachment.FileData");
			}

			using(ChangeAttachmentProvider changeAttachmentProvider = new ChangeAttachmentProvider())
			{
				if(changeAttachment.IsNew == true)
				{
					changeAttachmentProvider.Insert(changeAttachment);
				}
				else
				{
					changeAttachmentProvider.Update(changeAttachment);
				}
			}

			// Skipped when Insert or Update throws, which leaves the span dirty for a retry.
			UpdateDirtyLoadSpanStatuses(changeAttachment.LoadSpan);
		}

		public static void Delete(ChangeAttachment changeAttachment)
		{
			ValidateEntity(changeAttachment, "changeAttachment");

			using(ChangeAttachmentProvider provider = new ChangeAttachmentProvider())
			{
				provider.Delete(changeAttachment);
			}
		}
	}
}
