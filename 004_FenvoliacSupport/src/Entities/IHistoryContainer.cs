using System;

namespace Fenvolia.cSupport.Entities
{
    /// <summary>
    /// Provides an interface to a history container.
    /// </summary>
    public interface IHistoryContainer
    {
        // Properties
        /// <summary>
        /// Gets the identifier of this container.
        /// </summary>
        int Identifier { get; }
        /// <summary>
        /// Gets or sets the date and time the history was created.
        /// </summary>
        DateTime CreatedDate { get; set; }
        /// <summary>
        /// Gets or sets the information for this history.
        /// </summary>
        string Entry { get; set; }
        /// <summary>
        /// Gets or sets the owner of this history.
        /// </summary>
        SupportRepresentative Owner { get; set; }
        /// <summary>
        /// Gets the type of history.
        /// </summary>
        int HistoryType { get; }
        /// <summary>
        /// Gets or sets the time worked on this history.
        /// </summary>
        int TimeWorked { get; set; }
    }
}
