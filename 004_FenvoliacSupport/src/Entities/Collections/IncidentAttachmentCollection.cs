using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// This class is the collection for the IncidentAttachment object.
	/// </summary>
	public class IncidentAttachmentCollection : EntityList<IncidentAttachment, IncidentAttachmentLoadSpan>
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public IncidentAttachmentCollection()
        {
        }
	}
}
