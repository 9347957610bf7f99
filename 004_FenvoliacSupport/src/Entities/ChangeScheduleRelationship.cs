/*
 * Entity linking a parent Change to a child Change, built entirely on its generated base. The
 * parameterless constructor passes identifier 0, and the one-argument constructor supplies a new
 * span built with false. The SetReadOnly override only calls the base.
 */
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Entities
{
    /// <summary>
    /// Represents a ChangeScheduleRelationship entity.
    /// </summary>
    public class ChangeScheduleRelationship
        : Generated.ChangeScheduleRelationshipBase
    {
        #region Constructors

        public ChangeScheduleRelationship() : 
            base(0) { }

        public ChangeScheduleRelationship(int identifier) 
            : base(identifier, new ChangeScheduleRelationshipLoadSpan(false)) { }

        public ChangeScheduleRelationship(int identifier, ChangeScheduleRelationshipLoadSpan changeScheduleRelationshipLoadSpan) 
            : base(identifier, changeScheduleRelationshipLoadSpan) { }
        #endregion Constructors

        #region Methods

        /// <summary>
        /// Only delegates; the base passes read-only status to the parent and child Change objects
        /// it already holds.
        /// </summary>
        internal override void SetReadOnly()
        {
            base.SetReadOnly();
        }
        #endregion Methods
    }
}
