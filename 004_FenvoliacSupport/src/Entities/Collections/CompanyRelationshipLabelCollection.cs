using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// This class is the collection for the CompanyRelationshipLabel object.
	/// </summary>
	public class CompanyRelationshipLabelCollection : EntityList<CompanyRelationshipLabel, CompanyRelationshipLabelLoadSpan>
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public CompanyRelationshipLabelCollection()
        {
        }
	}
}
