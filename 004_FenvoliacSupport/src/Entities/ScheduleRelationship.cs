/*
 * An entity for a schedule relationship that adds only constructors, mirroring Schedule's: the
 * parameterless one passes 0, the identifier one supplies a new
 * ScheduleRelationshipLoadSpan(false), and SetReadOnly defers to the base.
 */
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities
{
    public class ScheduleRelationship : ScheduleRelationshipBase
    {
        #region Constructors

        public ScheduleRelationship()
            : base(0)
        {
        }

        public ScheduleRelationship(int identifier)
            : base(identifier, new ScheduleRelationshipLoadSpan(false))
        {
        }

        public ScheduleRelationship(int identifier, ScheduleRelationshipLoadSpan scheduleRelationshipLoadSpan)
            : base(identifier, scheduleRelationshipLoadSpan)
        {
        }

        #endregion Constructors

        #region Base Members

        internal override void SetReadOnly()
        {
            base.SetReadOnly();
        }

        #endregion Base Members
    }
}
