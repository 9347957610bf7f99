using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// This class is the collection for the NewDashboard object.
	/// </summary>
	public class NewDashboardCollection : EntityList<NewDashboard, NewDashboardLoadSpan>
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public NewDashboardCollection()
        {
        }
	}
}
