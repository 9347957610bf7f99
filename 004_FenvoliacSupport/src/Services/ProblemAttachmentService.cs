/*
 * Validates problem attachments and persists them through ProblemAttachmentProvider, opening one
 * provider per call. Save requires FileData to be assigned on new attachments. Apart from that it
 * passes changed fields straight to Insert or Update.
 */
using System;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;
using Fenvolia.Data;
using Fenvolia.Exceptions;

namespace Fenvolia.cSupport.Services
{
	public class ProblemAttachmentService : ServiceBase
	{
		private ProblemAttachmentService() { }
		
		/// <summary>
		/// Returns the provider's result directly, with no related entities filled.
		/// </summary>
		public static ProblemAttachment Get(int identifier, ProblemAttachmentLoadSpan loadSpan)
		{
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");

			ProblemAttachment problemAttachment = null;

			using(ProblemAttachmentProvider problemAttachmentProvider = new ProblemAttachmentProvider())
			{
				problemAttachment = problemAttachmentProvider.Get(identifier, loadSpan);
			}

			return problemAttachment;
		}
		
		internal static void Fill(ProblemAttachment problemAttachment)
		{
			ValidateEntity(problemAttachment, "problemAttachment");

			if(problemAttachment.LoadSpan.LoadProperties)
			{
				using(ProblemAttachmentProvider problemAttachmentProvider = new ProblemAttachmentProvider())
				{
					problemAttachmentProvider.Fill(problemAttachment);
				}
			}
		}
		
		public static void Save(ProblemAttachment problemAttachment)
		{
			ValidateEntity(problemAttachment, "problemAttachment", false);

			// Nothing is validated or written when no part of the load span changed.
			if(!problemAttachment.LoadSpan.IsDirty)
				return;
			
			// Only whether FileData was assigned is checked, not its content. Existing attachments
			// may leave it unchanged.
			if(problemAttachment.IsNew && (problemAttachment.LoadSpan.FileData.State != LoadSpanState.Dirty))
				throw new ArgumentException("The field is required and must be assigned a value.", "problemAttachment.FileData");

			using(ProblemAttachmentProvider problemAttachmentProvider = new ProblemAttachmentProvider())
			{
				if(problemAttachment.IsNew)
					problemAttachmentProvider.Insert(problemAttachment);
				else
					problemAttachmentProvider.Update(problemAttachment);
			}

			// Dirty parts are marked only after the write succeeded.
			UpdateDirtyLoadSpanStatuses(problemAttachment.LoadSpan);
		}

		public static void Delete(ProblemAttachment problemAttachment)
		{
			ValidateEntity(problemAttachment, "problemAttachment");
			
			using(ProblemAttachmentProvider problemAttachmentProvider = new ProblemAttachmentProvider())
			{
				// Any exception from the provider reaches the caller.
				problemAttachmentProvider.Delete(problemAttachment);
			}
		}
	}
}
