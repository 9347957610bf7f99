/*
 * Wraps the generated purchase attachment entity and adds an explicit conversion from its web
 * service form. The conversion creates the entity through the identifier constructor, which
 * supplies a load span created with false. It then copies the file name, type, size, number, file
 * data and created date; no object members are carried over.
 */
using System;
using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Entities
{
    public class PurchaseAttachment : Fenvolia.cSupport.Entities.Generated.PurchaseAttachmentBase
    {
        #region Methods

        #region Constructors

        public PurchaseAttachment()
            : base()
        {
        }

        public PurchaseAttachment(Int32 identifier)
            : base(identifier, new LoadSpans.PurchaseAttachmentLoadSpan(false))
        {
        }

        public PurchaseAttachment(Int32 identifier, LoadSpans.PurchaseAttachmentLoadSpan purchaseAttachmentLoadSpan)
            : base(identifier, purchaseAttachmentLoadSpan)
        {
        }

        #endregion

        #region WebService Converter

        public static explicit operator PurchaseAttachment(Fenvolia.cSupport.WebServices.Entities.PurchaseAttachment webServicePurchaseAttachment)
        {
            // The identifier is the only value passed at construction; the six fields below are
            // assigned afterwards through the setters.
            PurchaseAttachment coreEntity = new PurchaseAttachment(webServicePurchaseAttachment.Identifier);

            // Scalar Member
            coreEntity.FileName = webServicePurchaseAttachment.FileName;
            coreEntity.FileType = webServicePurchaseAttachment.FileType;
            coreEntity.FileSize = webServicePurchaseAttachment.FileSize;
            coreEntity.Number = webServicePurchaseAttachment.Number;
            coreEntity.FileData = webServicePurchaseAttachment.FileData;
            coreEntity.CreatedDate = webServicePurchaseAttachment.CreatedDate;

            return coreEntity;
        }

        #endregion

        #endregion

        #region Internal Methods

        /// <summary>
        /// Only delegates to the base implementation; this type adds no read-only handling of its
        /// own.
        /// </summary>
        internal override void SetReadOnly()
        {
            base.SetReadOnly();
        }

        #endregion        
    }
}
