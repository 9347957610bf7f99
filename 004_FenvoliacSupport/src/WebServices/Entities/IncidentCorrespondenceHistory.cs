/*
 * Converts a domain incident correspondence history entity into the web service
 * IncidentCorrespondenceHistory through an explicit cast. The identifier and creation date are
 * copied as they are, and Entry is passed through HtmlUtility.RemoveInvalidHexValues.
 */
#region

using System.Xml.Serialization;

using Fenvolia.cSupport.WebServices.Entities;
using Fenvolia.cSupport.WebServices.Entities.Generated;
using Fenvolia.cSupport.WebServices.Entities.Collections;


#endregion

namespace Fenvolia.cSupport.WebServices.Entities
{
	public class IncidentCorrespondenceHistory : IncidentCorrespondenceHistoryBase
	{
		#region Property Metadata

		public static explicit operator IncidentCorrespondenceHistory(Fenvolia.cSupport.Entities.IncidentCorrespondenceHistory incidentCorrespondenceHistoryEntity)
		{
			// No load span is consulted, so all three values are read unconditionally.
			return new IncidentCorrespondenceHistory
			       	{
			       		Identifier = incidentCorrespondenceHistoryEntity.Identifier,
			       		CreatedDate = incidentCorrespondenceHistoryEntity.CreatedDate,
			       		Entry = Fenvolia.Web.HtmlUtility.RemoveInvalidHexValues(incidentCorrespondenceHistoryEntity.Entry)
			       	};
		}

		#endregion
	}
}
