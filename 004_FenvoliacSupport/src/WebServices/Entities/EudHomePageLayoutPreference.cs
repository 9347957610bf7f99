/*
 * Converts a domain home-page layout preference entity into the web service
 * EudHomePageLayoutPreference through an explicit cast. The identifier, EUD ID, customer ID and
 * layout string are copied one-to-one.
 */
#region

using System.Xml.Serialization;
using Fenvolia.cSupport.WebServices.Entities;
using Fenvolia.cSupport.WebServices.Entities.Collections;
using Fenvolia.cSupport.WebServices.Entities.Generated;

#endregion

namespace Fenvolia.cSupport.WebServices.Entities
{
	public class EudHomePageLayoutPreference : EudHomePageLayoutPreferenceBase
	{
		#region Property Metadata

		/// <summary>
		/// Callers must cast explicitly. A null entity still reaches this operator and throws
		/// NullReferenceException on the first property read.
		/// </summary>
		public static explicit operator EudHomePageLayoutPreference(Fenvolia.cSupport.Entities.EudHomePageLayoutPreference eudHomePageLayoutPreferenceEntity)
		{
			return new EudHomePageLayoutPreference
			       	{
			       		Identifier = eudHomePageLayoutPreferenceEntity.Identifier,
			       		EudID = eudHomePageLayoutPreferenceEntity.EudID,
			       		CustomerID = eudHomePageLayoutPreferenceEntity.CustomerID,
			       		HomePageLayout = eudHomePageLayoutPreferenceEntity.HomePageLayout
			       	};
		}

		#endregion
	}
}
