/*
 * Converts a data-layer purchase attachment into its web-service form with one explicit cast. The
 * cast copies identifier, file name, type, size, number, data and creation date unchanged.
 * Purchase's converter applies it to each attachment when the attachment list is loaded and not
 * empty.
 */
using System;

using Fenvolia.cSupport.WebServices.Entities.Generated;
using cSupport = Fenvolia.cSupport.Entities.Generated;

namespace Fenvolia.cSupport.WebServices.Entities
{
	[Serializable]
	public class PurchaseAttachment : PurchaseAttachmentBase
	{
		#region Operators (1) 

		public static explicit operator PurchaseAttachment(
			Fenvolia.cSupport.Entities.PurchaseAttachment purchaseAttachmentEntity )
		{
			PurchaseAttachment retobj = new PurchaseAttachment();

			#region Simple Types

            retobj.Identifier = purchaseAttachmentEntity.Identifier;
            retobj.FileName = purchaseAttachmentEntity.FileName;
            retobj.FileType = purchaseAttachmentEntity.FileType;
            retobj.FileSize = purchaseAttachmentEntity.FileSize;
            retobj.Number = purchaseAttachmentEntity.Number;
            retobj.FileData = purchaseAttachmentEntity.FileData;
            retobj.CreatedDate = purchaseAttachmentEntity.CreatedDate;
			#endregion

			return retobj;
		}
		#endregion
	}
}
