using System;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities
{
    /// <summary>
    /// Provides an interface to access the load span levels of a work item approver.
    /// </summary>
    public interface IApproverLoadSpan
    {
        /// <summary>
        /// Gets a load span indicating whether the display name was loaded.
        /// </summary>
        LoadSpanProperty DisplayName { get;}
        /// <summary>
        /// Gets a load span indicating whether the unique identifier was loaded.
        /// </summary>
        LoadSpanProperty Guid { get;}
    }
}
