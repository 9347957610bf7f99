/*
 * Converts a data-layer problem attachment into its web-service form with one explicit cast. The
 * cast copies identifier, file name, type, size and data with no cleaning or checks. Problem's
 * converter applies it to each attachment in a loaded list.
 */
using System;

using Fenvolia.cSupport.WebServices.Entities.Generated;
using cSupport = Fenvolia.cSupport.Entities.Generated;

namespace Fenvolia.cSupport.WebServices.Entities
{
	[Serializable]
	public class ProblemAttachment : ProblemAttachmentBase
	{
		#region Constructors (1) 

		public ProblemAttachment()
		{}

		#endregion Constructors 

		#region Operators (1) 

		public static explicit operator ProblemAttachment(
			Fenvolia.cSupport.Entities.ProblemAttachment problemAttachmentEntity )
		{
			ProblemAttachment retobj = new ProblemAttachment();

			#region Simple Types

            retobj.Identifier = problemAttachmentEntity.Identifier;
            retobj.FileName = problemAttachmentEntity.FileName;
            retobj.FileType = problemAttachmentEntity.FileType;
            retobj.FileSize = problemAttachmentEntity.FileSize;
            retobj.FileData = problemAttachmentEntity.FileData;
			#endregion

			return retobj;
		}
		#endregion
	}
}
