/*
 * Represents a file attached to a change. The constructors choose the load span handed to the
 * generated base, and an explicit operator builds an instance from its web-service counterpart.
 */
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Api;
using Apis = Fenvolia.cSupport.Api.Entities;

namespace Fenvolia.cSupport.Entities
{
    public class ChangeAttachment : ChangeAttachmentBase
    {

        public ChangeAttachment() : base(0)
        {
        }

        /// <summary>
        /// A fresh span built with false is passed on, and the base constructor builds its own span
        /// from it.
        /// </summary>
        public ChangeAttachment(int identifier) : base(identifier, new ChangeAttachmentLoadSpan(false))
        {
        }

        public ChangeAttachment( int identifier, ChangeAttachmentLoadSpan changeAttachmentLoadSpan )
            : base( identifier, changeAttachmentLoadSpan )
        {
        }

        /// <summary>
        /// Copies every attachment field through the base setters. FileName, FileType and Number
        /// are trimmed, with null becoming empty, while FileData stores the same array reference.
        /// </summary>
        public static explicit operator ChangeAttachment( global::Fenvolia.cSupport.WebServices.Entities.ChangeAttachment webServiceChangeAttachment ) {
            return new ChangeAttachment( webServiceChangeAttachment.Identifier ) {
                FileName = webServiceChangeAttachment.FileName,
                FileType = webServiceChangeAttachment.FileType,
                FileSize = webServiceChangeAttachment.FileSize,
                Number = webServiceChangeAttachment.Number,
                FileData = webServiceChangeAttachment.FileData,
                CreatedDate = webServiceChangeAttachment.CreatedDate
            };
        }

        internal override void SetReadOnly()
        {
            base.SetReadOnly();
        }
    }

}
