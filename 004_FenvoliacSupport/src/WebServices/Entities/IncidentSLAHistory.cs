/*
 * Converts a domain incident SLA history entity into the web service IncidentSLAHistory through an
 * explicit cast. The identifier and creation date are copied, and Entry is passed through
 * HtmlUtility.RemoveInvalidHexValues.
 */
#region

using System.Xml.Serialization;

using Fenvolia.cSupport.WebServices.Entities;
using Fenvolia.cSupport.WebServices.Entities.Generated;
using Fenvolia.cSupport.WebServices.Entities.Collections;


#endregion

namespace Fenvolia.cSupport.WebServices.Entities
{
	public class IncidentSLAHistory : IncidentSLAHistoryBase
	{
		#region Property Metadata

		public static explicit operator IncidentSLAHistory(Fenvolia.cSupport.Entities.IncidentSLAHistory incidentSLAHistoryEntity)
		{
			// No load span is consulted, so all three values are read unconditionally.
			return new IncidentSLAHistory
			       	{
			       		Identifier = incidentSLAHistoryEntity.Identifier,
			       		CreatedDate = incidentSLAHistoryEntity.CreatedDate,
			       		Entry = Fenvolia.Web.HtmlUtility.RemoveInvalidHexValues(incidentSLAHistoryEntity.Entry)
			       	};
		}

		#endregion
	}
}
