using System;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities
{
    /// <summary>
    /// Represents an approver in the staging area before processing.
    /// </summary>
    public interface IApprover
    {
        // Properties
        /// <summary>
        /// Gets a value identifying this approver.
        /// </summary>
        int Identifier { get; }
        /// <summary>
        /// Gets a value indicating whether this approver has not yet been saved.
        /// </summary>
        bool IsNew { get; }
        /// <summary>
        /// Gets a value identifying the global unique identifier of this approver.
        /// </summary>
        Guid Guid { get; }
        /// <summary>
        /// Gets the information about the load span levels.
        /// </summary>
        IApproverLoadSpan LoadSpan { get; }

        /// <summary>
        /// Gets a display name of this approver.
        /// </summary>
        /// <returns>A string representing a name of this approver.</returns>
        string DisplayName { get; }
        /// <summary>
        /// Gets a display type of this approver.
        /// </summary>
        /// <returns>A string representing the type of this approver.</returns>
        string DisplayType { get; }
        /// <summary>
        /// Gets an email address for this approver.
        /// </summary>
        /// <returns>A string containing an email address.</returns>
        string EmailAddress { get; }
        /// <summary>
        /// Indicates this entity will never again save it's data.
        /// </summary>
        void SetReadOnly();
    }
}
