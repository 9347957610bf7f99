using System;

namespace Fenvolia.cSupport.Entities
{
    /// <summary>
    /// Provides an interface to the escalation container.
    /// </summary>
    public interface IEscalationContainer
    {
        // Properties
        /// <summary>
        /// Gets the identifier of this container.
        /// </summary>
        int Identifier { get; }
        /// <summary>
        /// Gets the current assignee.
        /// </summary>
        SupportRepresentative Assignee { get; }
        /// <summary>
        /// Gets the effective SLA attached to this container.
        /// </summary>
        ServiceLevelAgreement EffectiveSla { get; }
        /// <summary>
        /// Gets the category of this container.
        /// </summary>
        Category Category { get; }
        /// <summary>
        /// Gets the group of the assignee.
        /// </summary>
        Group Group { get; }
        /// <summary>
        /// Gets the count of missed escalations.
        /// </summary>
        int MissedEmergencyEscalationsCount { get; }
        /// <summary>
        /// Gets the modified date.
        /// </summary>
        DateTime ModifiedDate { get; }
        /// <summary>
        /// Gets the modified by.
        /// </summary>
        SupportRepresentative ModifiedBy { get; }
        /// <summary>
        /// Gets the number.
        /// </summary>
        string Number { get; }
        /// <summary>
        /// Gets the current priority.
        /// </summary>
        IncidentPriority Priority { get; }
    }
}
