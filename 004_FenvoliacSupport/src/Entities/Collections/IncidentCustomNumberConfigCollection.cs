using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// This class is the collection for the IncidentCustomNumberConfig object.
	/// </summary>
	public class IncidentCustomNumberConfigCollection : EntityList<IncidentCustomNumberConfig, IncidentCustomNumberConfigLoadSpan>
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public IncidentCustomNumberConfigCollection()
        {
        }
	}
}
