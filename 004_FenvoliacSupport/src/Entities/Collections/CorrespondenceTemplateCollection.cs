using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// This class is the collection for the CorrespondenceTemplate object.
	/// </summary>
	public class CorrespondenceTemplateCollection : EntityList<CorrespondenceTemplate, CorrespondenceTemplateLoadSpan>
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public CorrespondenceTemplateCollection()
        {
        }
	}
}
