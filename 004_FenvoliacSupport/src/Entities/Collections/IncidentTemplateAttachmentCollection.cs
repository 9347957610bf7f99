using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// This class is the collection for the IncidentTemplateAttachment object.
	/// </summary>
	public class IncidentTemplateAttachmentCollection : EntityList<IncidentTemplateAttachment, IncidentTemplateAttachmentLoadSpan>
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public IncidentTemplateAttachmentCollection()
        {
        }
	}
}
