/*
 * Load span for PurchaseTemplateAttachment with no fields or logic of its own; constructors chain
 * into Generated.PurchaseTemplateAttachmentLoadSpanBase, and LoadProperties, IsDirty, Merge and
 * LoadAllProperties each return or call the matching base member unchanged.
 */
namespace Fenvolia.cSupport.Entities.LoadSpans
{
    public class PurchaseTemplateAttachmentLoadSpan
        : Generated.PurchaseTemplateAttachmentLoadSpanBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PurchaseTemplateAttachmentLoadSpan"/> class.
        /// </summary>
        public PurchaseTemplateAttachmentLoadSpan()
            : this(false, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PurchaseTemplateAttachmentLoadSpan"/> class.
        /// </summary>
        /// <param name="loadAllProperties">if set to <c>true</c>, all PurchaseTemplateAttachment properties will be loaded.</param>
        public PurchaseTemplateAttachmentLoadSpan(bool loadAllProperties)
            : this(loadAllProperties, null)
        {
        }

        /// <summary>
        /// Both public constructors end here with instantiatingLoadSpan null; the parameterless one
        /// also passes loadAllProperties false.
        /// </summary>
        internal PurchaseTemplateAttachmentLoadSpan(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan)
            : base(loadAllProperties, instantiatingLoadSpan)
        {

        }

        /// <summary>
        /// Copy constructor; this class declares no fields, so the base copy is the whole copy.
        /// </summary>
        internal PurchaseTemplateAttachmentLoadSpan(PurchaseTemplateAttachmentLoadSpan loadSpan)
            : base(loadSpan)
        {

        }

        internal override bool LoadProperties
        {
            get
            {
                return base.LoadProperties;
            }
        }

        public bool IsDirty
        {
            get
            {
                // Base access reads the generated class's IsBaseDirty, not the private property of
                // the same name declared below.
                return base.IsBaseDirty;
            }
        }

        bool IsBaseDirty
        {
            get
            {
                return true;
            }
        }

        internal override void Merge(PurchaseTemplateAttachmentLoadSpan loadSpan)
        {
            // Merging is done entirely by the base; this class adds no step before or after.
            base.Merge(loadSpan);
        }

        public override void LoadAllProperties()
        {
            base.LoadAllProperties();
        }



    }
}
