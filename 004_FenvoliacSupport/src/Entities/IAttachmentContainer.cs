using System;

namespace Fenvolia.cSupport.Entities
{
    /// <summary>
    /// Provides an interface to the attachment container.
    /// </summary>
    public interface IAttachmentContainer
    {
        // Properties
        /// <summary>
        /// Gets or sets the Guid of this attachment container.
        /// </summary>
        Guid Guid { get; set; }
    }
}
