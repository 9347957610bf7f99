using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// This class is the collection for the PurchaseWorkflowGroup object.
	/// </summary>
	public class PurchaseWorkflowGroupCollection : EntityList<PurchaseWorkflowGroup, PurchaseWorkflowGroupLoadSpan>
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public PurchaseWorkflowGroupCollection()
        {
        }
	}
}
