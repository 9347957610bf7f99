using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// This class is the collection for the ChangeSchedule object.
	/// </summary>
	public class ChangeScheduleCollection : EntityList<ChangeSchedule, ChangeScheduleLoadSpan>
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public ChangeScheduleCollection()
        {
        }
	}
}
