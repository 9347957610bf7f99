using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// This class is the collection for the ChangeScheduleRelationship object.
	/// </summary>
	public class ChangeScheduleRelationshipCollection : EntityList<ChangeScheduleRelationship, ChangeScheduleRelationshipLoadSpan>
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public ChangeScheduleRelationshipCollection()
        {
        }
	}
}
