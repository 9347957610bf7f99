using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// This class is the collection for the ChangeTemplate object.
	/// </summary>
	public class ChangeTemplateCollection : EntityList<ChangeTemplate, ChangeTemplateLoadSpan>
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public ChangeTemplateCollection()
        {
        }
	}
}
