using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Entities
{
    /// <summary>
    /// The CorrespondenceRecipient entity.
    /// </summary>
    public class CorrespondenceRecipient : CorrespondenceRecipientBase
    {
        #region Constructors
        /// <summary>
        /// Constructs a new instance of the <see cref="CorrespondenceRecipient"/>
        /// entity.
        /// </summary>
        public CorrespondenceRecipient() : base(0) { }
        /// <summary>
        /// Passes a new span built with false, matching what the base builds when none is given.
        /// </summary>
        public CorrespondenceRecipient(int identifier) : base(identifier, new CorrespondenceRecipientLoadSpan(false)) { }
        
        public CorrespondenceRecipient(int identifier, CorrespondenceRecipientLoadSpan correspondenceRecipientLoadSpan)
            : base(identifier, correspondenceRecipientLoadSpan) { }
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
            // Locking adds nothing here, because the base already cascades to the linked
            // correspondence.
            base.SetReadOnly();
        }
        #endregion
    }
}
