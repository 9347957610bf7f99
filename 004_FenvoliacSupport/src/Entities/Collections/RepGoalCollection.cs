using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// This class is the collection for the RepGoal object.
	/// </summary>
	public class RepGoalCollection : EntityList<RepGoal, RepGoalLoadSpan>
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public RepGoalCollection()
        {
        }
	}
}
