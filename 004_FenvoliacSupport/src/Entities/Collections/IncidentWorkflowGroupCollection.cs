using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// This class is the collection for the IncidentWorkflowGroup object.
	/// </summary>
	public class IncidentWorkflowGroupCollection : EntityList<IncidentWorkflowGroup, IncidentWorkflowGroupLoadSpan>
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public IncidentWorkflowGroupCollection()
        {
        }
	}
}
