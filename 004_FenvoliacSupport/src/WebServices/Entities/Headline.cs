/*
 * Converts a domain headline entity into the web service Headline through an explicit cast,
 * copying the identifier, message, details and expiration date as they are.
 */
#region

using System.Xml.Serialization;

using Fenvolia.cSupport.WebServices.Entities;
using Fenvolia.cSupport.WebServices.Entities.Generated;
using Fenvolia.cSupport.WebServices.Entities.Collections;


#endregion

namespace Fenvolia.cSupport.WebServices.Entities
{
	public class Headline : HeadlineBase
	{
		#region Property Metadata

		public static explicit operator Headline(Fenvolia.cSupport.Entities.Headline headlineEntity)
		{
			// Audience passes through int, so members are matched by numeric value rather than by
			// name. A number with no matching HeadlineAudience member is still stored without
			// error.
			return new Headline
			       	{
			       		Identifier = headlineEntity.Identifier,
			       		Message = headlineEntity.Message,
			       		Details = headlineEntity.Details,
			       		ExpirationDate = headlineEntity.ExpirationDate,
			       		Audience = (HeadlineAudience) (int)headlineEntity.Audience
			       	};
		}

		#endregion
	}
}
