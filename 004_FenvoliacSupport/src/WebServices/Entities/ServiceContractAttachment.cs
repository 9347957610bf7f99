/*
 * Converts a persisted service contract attachment into its web-service form by copying the
 * identifier, file name, type, size, data and creation date into a new object; it reads no related
 * objects and checks no load span.
 */
using Fenvolia.cSupport.Entities;


namespace Fenvolia.cSupport.WebServices.Entities
{
	public class ServiceContractAttachment : Fenvolia.cSupport.WebServices.Entities.Generated.ServiceContractAttachmentBase
	{
		public static explicit operator ServiceContractAttachment(Fenvolia.cSupport.Entities.ServiceContractAttachment serviceContractAttachmentEntity)
		{
			ServiceContractAttachment serviceContractAttachmentBo = new ServiceContractAttachment();
			serviceContractAttachmentBo.Identifier = serviceContractAttachmentEntity.Identifier;
			
			serviceContractAttachmentBo.FileName = serviceContractAttachmentEntity.FileName;
			serviceContractAttachmentBo.FileType = serviceContractAttachmentEntity.FileType;
			serviceContractAttachmentBo.FileSize = serviceContractAttachmentEntity.FileSize;
			serviceContractAttachmentBo.FileData = serviceContractAttachmentEntity.FileData;
			serviceContractAttachmentBo.CreatedDate = serviceContractAttachmentEntity.CreatedDate;

			return serviceContractAttachmentBo;
		}
	}
}
