/*
 * Gives ScheduleRelationship entities a named list type, an EntityList paired with
 * ScheduleRelationshipLoadSpan. It declares only a parameterless constructor and inherits all list
 * behaviour.
 */
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
    public class ScheduleRelationshipCollection : EntityList<ScheduleRelationship, ScheduleRelationshipLoadSpan>
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the ScheduleRelationshipCollection class.
        /// 
        /// </summary>
        public ScheduleRelationshipCollection()
        {
        }
        #endregion
    }
}
