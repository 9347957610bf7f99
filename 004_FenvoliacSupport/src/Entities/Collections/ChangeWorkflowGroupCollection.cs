using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// This class is the collection for the ChangeWorkflowGroup object.
	/// </summary>
	public class ChangeWorkflowGroupCollection : EntityList<ChangeWorkflowGroup, ChangeWorkflowGroupLoadSpan>
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public ChangeWorkflowGroupCollection()
        {
        }
	}
}
