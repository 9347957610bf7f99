/*
 * Converts a domain FAQ topic entity into the web service FrequentlyAskedQuestionTopic through an
 * explicit cast, copying only its identifier and label.
 */
#region

using System.Xml.Serialization;
using Fenvolia.cSupport.WebServices.Entities;
using Fenvolia.cSupport.WebServices.Entities.Collections;
using Fenvolia.cSupport.WebServices.Entities.Generated;

#endregion

namespace Fenvolia.cSupport.WebServices.Entities
{
	public class FrequentlyAskedQuestionTopic : FrequentlyAskedQuestionTopicBase
	{
		#region Property Metadata

		public static explicit operator FrequentlyAskedQuestionTopic(Fenvolia.cSupport.Entities.FrequentlyAskedQuestionTopic frequentlyAskedQuestionTopicEntity)
		{
			// Position is not assigned, so the result carries zero there whatever the entity
			// holds.
			return new FrequentlyAskedQuestionTopic
			       	{
			       		Identifier = frequentlyAskedQuestionTopicEntity.Identifier,
			       		Label = frequentlyAskedQuestionTopicEntity.Label
			       	};
		}

		#endregion
	}
}
