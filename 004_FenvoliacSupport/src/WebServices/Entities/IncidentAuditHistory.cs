/*
 * Converts a domain incident audit history entity into the web service IncidentAuditHistory
 * through an explicit cast. The identifier and creation date are copied, and Entry is passed
 * through HtmlUtility.RemoveInvalidHexValues.
 */
#region

using System.Xml.Serialization;

using Fenvolia.cSupport.WebServices.Entities;
using Fenvolia.cSupport.WebServices.Entities.Generated;
using Fenvolia.cSupport.WebServices.Entities.Collections;


#endregion

namespace Fenvolia.cSupport.WebServices.Entities
{
	public class IncidentAuditHistory : IncidentAuditHistoryBase
	{
		#region Property Metadata

		public static explicit operator IncidentAuditHistory(Fenvolia.cSupport.Entities.IncidentAuditHistory incidentAuditHistoryEntity)
		{
			// No load span is consulted, so all three values are read unconditionally.
			return new IncidentAuditHistory
			       	{
			       		Identifier = incidentAuditHistoryEntity.Identifier,
			       		CreatedDate = incidentAuditHistoryEntity.CreatedDate,
			       		Entry = Fenvolia.Web.HtmlUtility.RemoveInvalidHexValues(incidentAuditHistoryEntity.Entry)
			       	};
		}

		#endregion
	}
}
