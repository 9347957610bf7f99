using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// This class is the collection for the ChangeWorkflowDefinition object.
	/// </summary>
	public class ChangeWorkflowDefinitionCollection : EntityList<ChangeWorkflowDefinition, ChangeWorkflowDefinitionLoadSpan>
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public ChangeWorkflowDefinitionCollection()
        {
        }
	}
}
