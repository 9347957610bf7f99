/*
 * Converts a domain knowledge entry usefulness entity into the web service
 * KnowledgeEntryUsefulness through an explicit cast, copying the identifier, comments and creation
 * date.
 */
#region

using System.Xml.Serialization;

using Fenvolia.cSupport.WebServices.Entities;
using Fenvolia.cSupport.WebServices.Entities.Generated;
using Fenvolia.cSupport.WebServices.Entities.Collections;


#endregion

namespace Fenvolia.cSupport.WebServices.Entities
{
	public class KnowledgeEntryUsefulness : KnowledgeEntryUsefulnessBase
	{
		#region Property Metadata

		public static explicit operator KnowledgeEntryUsefulness(Fenvolia.cSupport.Entities.KnowledgeEntryUsefulness knowledgeEntryUsefulnessEntity)
		{
			// IsUseful and IsNotUseful are not assigned, so the result always reports both as
			// false.
			return new KnowledgeEntryUsefulness
			       	{
			       		Identifier = knowledgeEntryUsefulnessEntity.Identifier,
			       		Comments = knowledgeEntryUsefulnessEntity.Comments,
			       		CreatedDate = knowledgeEntryUsefulnessEntity.CreatedDate
			       	};
		}

		#endregion
	}
}
