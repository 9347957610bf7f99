/*
 * Converts a domain FAQ entity into the web service FrequentlyAskedQuestion through an explicit
 * cast. Question and Answer are run through HtmlUtility.RemoveInvalidHexValues, and the identifier
 * and creation date are copied directly.
 */
#region

using System.Xml.Serialization;
using Fenvolia.cSupport.WebServices.Entities;
using Fenvolia.cSupport.WebServices.Entities.Collections;
using Fenvolia.cSupport.WebServices.Entities.Generated;

#endregion

namespace Fenvolia.cSupport.WebServices.Entities
{
	public class FrequentlyAskedQuestion : FrequentlyAskedQuestionBase
	{
		#region Property Metadata

		public static explicit operator FrequentlyAskedQuestion(Fenvolia.cSupport.Entities.FrequentlyAskedQuestion frequentlyAskedQuestionEntity)
		{
			// AvailableToReps, AvailableToCustomers, Position and Topic are not set here, so they
			// keep false, zero and null.
			return new FrequentlyAskedQuestion
			       	{
			       		Identifier = frequentlyAskedQuestionEntity.Identifier,
			       		Question = Fenvolia.Web.HtmlUtility.RemoveInvalidHexValues(frequentlyAskedQuestionEntity.Question),
			       		Answer = Fenvolia.Web.HtmlUtility.RemoveInvalidHexValues(frequentlyAskedQuestionEntity.Answer),
			       		DateCreated = frequentlyAskedQuestionEntity.DateCreated
			       	};
		}

		#endregion
	}
}
