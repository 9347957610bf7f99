using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// This class is the collection for the IncidentWorkflowImage object.
	/// </summary>
	public class IncidentWorkflowImageCollection : EntityList<IncidentWorkflowImage, IncidentWorkflowImageLoadSpan>
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public IncidentWorkflowImageCollection()
        {
        }
	}
}
