using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// This class is the collection for the ChangeStatus object.
	/// </summary>
	public class ChangeStatusCollection : EntityList<ChangeStatus, ChangeStatusLoadSpan>
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public ChangeStatusCollection()
        {
        }
	}
}
