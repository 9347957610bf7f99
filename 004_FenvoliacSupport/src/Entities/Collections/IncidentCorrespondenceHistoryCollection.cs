using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// This class is the collection for the IncidentCorrespondenceHistory object.
	/// </summary>
	public class IncidentCorrespondenceHistoryCollection : EntityList<IncidentCorrespondenceHistory, IncidentCorrespondenceHistoryLoadSpan>
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public IncidentCorrespondenceHistoryCollection()
        {
        }
	}
}
