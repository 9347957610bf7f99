using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// This class is the collection for the ChangeCustomerWorkHistory object.
	/// </summary>
	public class ChangeCustomerWorkHistoryCollection : EntityList<ChangeCustomerWorkHistory, ChangeCustomerWorkHistoryLoadSpan>
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public ChangeCustomerWorkHistoryCollection()
        {
        }
	}
}
