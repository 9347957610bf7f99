/*
 * Converts a domain change attachment into the web-service ChangeAttachment by copying its
 * identifier, file name, type, size and data.
 */
using Fenvolia.cSupport.WebServices.Entities.Generated;
using Fenvolia.Web;

namespace Fenvolia.cSupport.WebServices.Entities
{
    public class ChangeAttachment : ChangeAttachmentBase
    {
        public static explicit operator ChangeAttachment( Fenvolia.cSupport.Entities.ChangeAttachment changeAttachmentEntity )
        {
            // Number and CreatedDate are not assigned here, so they keep null and
            // DateTime.MinValue.
            return new ChangeAttachment() {
                Identifier = changeAttachmentEntity.Identifier,
                FileName = changeAttachmentEntity.FileName,
                FileType = changeAttachmentEntity.FileType,
                FileSize = changeAttachmentEntity.FileSize,
                FileData = changeAttachmentEntity.FileData
            };
        }
    }
}
