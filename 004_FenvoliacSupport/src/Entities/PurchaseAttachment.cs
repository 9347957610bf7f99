/*
 * Concrete attachment entity that PurchaseAttachmentBase casts itself to when calling
 * PurchaseAttachmentService.Fill; its constructors forward to the base with identifier 0 and a
 * null span by default.
 */
using System.CodeDom;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;
namespace Fenvolia.cSupport.Entities
{
    /// <summary>
    /// The purpose of this class is to provide an implementation of purchase_attachment
    /// </summary>
    /// <pdm name="purchase_attachment" hasOneToManyReverseLink="false" />
    public partial class PurchaseAttachment : PurchaseAttachmentBase
    {

        #region Constructors

        public PurchaseAttachment() : this(0)
        {
        }

        public PurchaseAttachment(int identifier) : this(identifier, null)
        {
        }

        public PurchaseAttachment(int identifier, PurchaseAttachmentLoadSpan purchaseAttachmentLoadSpan) : base(identifier, purchaseAttachmentLoadSpan)
        {
        }
        #endregion

        #region Instance Methods

        /// <summary>
        /// Adds no checks of its own and runs only the inherited validation.
        /// </summary>
        override protected void ValidateProperties()
        {
            base.ValidateProperties();
        }

        #endregion
    }
}
