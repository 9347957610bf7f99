/*
 * Gives Schedule entities a named list type: an EntityList paired with ScheduleLoadSpan, adding
 * only a parameterless constructor and no members of its own.
 */
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
    public class ScheduleCollection : EntityList<Schedule, ScheduleLoadSpan>
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the ScheduleCollection class.
        /// 
        /// </summary>
        public ScheduleCollection()
        {
        }
        #endregion
    }
}
