using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// This class is the collection for the ChangeWorkflow object.
	/// </summary>
	public class ChangeWorkflowCollection : EntityList<ChangeWorkflow, ChangeWorkflowLoadSpan>
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public ChangeWorkflowCollection()
        {
        }
	}
}
