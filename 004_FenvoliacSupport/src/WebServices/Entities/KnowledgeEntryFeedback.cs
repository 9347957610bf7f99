/*
 * Converts a domain knowledge entry feedback entity into the web service KnowledgeEntryFeedback
 * through an explicit cast. The identifier, entry text, creation date, rating and author are
 * copied unchanged.
 */
#region

using System.Xml.Serialization;

using Fenvolia.cSupport.WebServices.Entities;
using Fenvolia.cSupport.WebServices.Entities.Generated;
using Fenvolia.cSupport.WebServices.Entities.Collections;


#endregion

namespace Fenvolia.cSupport.WebServices.Entities
{
	public class KnowledgeEntryFeedback : KnowledgeEntryFeedbackBase
	{
		/// <summary>
		/// Added on top of the base fields; it starts as an empty string, not null, until the
		/// conversion overwrites it.
		/// </summary>
		public string Author = string.Empty;

		#region Property Metadata

		public static explicit operator KnowledgeEntryFeedback(Fenvolia.cSupport.Entities.KnowledgeEntryFeedback knowledgeEntryFeedbackEntity)
		{
			return new KnowledgeEntryFeedback
			       	{
			       		Identifier = knowledgeEntryFeedbackEntity.Identifier,
			       		Entry = knowledgeEntryFeedbackEntity.Entry,
			       		CreatedDate = knowledgeEntryFeedbackEntity.CreatedDate,
			       		Rating = knowledgeEntryFeedbackEntity.Rating,
			       		Author = knowledgeEntryFeedbackEntity.Author
			       	};
		}

		#endregion
	}
}
