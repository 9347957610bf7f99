using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Entities
{
    /// <summary>
    /// The CorrespondenceAttachment entity.
    /// </summary>
    public class CorrespondenceAttachment : CorrespondenceAttachmentBase
    {
        #region Constructors
        /// <summary>
        /// Constructs a new instance of the <see cref="CorrespondenceAttachment"/>
        /// entity.
        /// </summary>
        public CorrespondenceAttachment() : base(0) { }
        /// <summary>
        /// Passes a new span built with false, the same span the base builds when none is given.
        /// </summary>
        public CorrespondenceAttachment(int identifier) : base(identifier, new CorrespondenceAttachmentLoadSpan(false)) { }
        
        public CorrespondenceAttachment(int identifier, CorrespondenceAttachmentLoadSpan correspondenceAttachmentLoadSpan)
            : base(identifier, correspondenceAttachmentLoadSpan) { }
        #endregion

        #region Base Overriden Methods
        /// <summary>
        /// Marks the object as read-only.
        /// </summary>
        /// <remarks>
        /// Only offspring can call this to mark an object read-only. If a
        /// client wants an object read-only then the <see cref="EditableGuard"/> 
        /// is to be used.
        /// </remarks>
        internal override void SetReadOnly()
        {
            // Nothing is added to the base lock, because an attachment holds no child entities to
            // cascade to.
            base.SetReadOnly();
        }
        #endregion
    }
}
