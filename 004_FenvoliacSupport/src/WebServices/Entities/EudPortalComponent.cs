/*
 * Converts a domain portal component entity into the web service EudPortalComponent through an
 * explicit cast. Names, titles and the three parameter strings are copied unchanged, and the two
 * enums are translated.
 */
#region

using System;
using System.Xml.Serialization;
using Fenvolia.cSupport.WebServices.Entities;
using Fenvolia.cSupport.WebServices.Entities.Collections;
using Fenvolia.cSupport.WebServices.Entities.Generated;

#endregion

namespace Fenvolia.cSupport.WebServices.Entities
{
	public class EudPortalComponent : EudPortalComponentBase
	{
		#region Property Metadata

		public static explicit operator EudPortalComponent(Fenvolia.cSupport.Entities.EudPortalComponent eudPortalComponentEntity)
		{
			// Both enums pass through int, so source and target members are matched by numeric
			// value, not by name. For example, a source Type with underlying value 2 becomes
			// whichever EudPortalComponentType member is 2, and a number with no matching member
			// is still stored without error.
			return new EudPortalComponent
			       	{
			       		Identifier = eudPortalComponentEntity.Identifier,
			       		UniqueName = eudPortalComponentEntity.UniqueName,
			       		Title = eudPortalComponentEntity.Title,
			       		DetailPageTitle = eudPortalComponentEntity.DetailPageTitle,
			       		Parameter_1 = eudPortalComponentEntity.Parameter_1,
			       		Parameter_2 = eudPortalComponentEntity.Parameter_2,
			       		Parameter_3 = eudPortalComponentEntity.Parameter_3,
			       		Type = (EudPortalComponentType) (int)eudPortalComponentEntity.Type,
			       		WorkItemQueryType = (WorkItemViewerQueryType) (int)eudPortalComponentEntity.WorkItemQueryType
			       	};
		}

		#endregion
	}
}
