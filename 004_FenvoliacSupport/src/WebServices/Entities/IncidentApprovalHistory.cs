/*
 * Converts a domain incident approval history entity into the web service IncidentApprovalHistory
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
	public class IncidentApprovalHistory : IncidentApprovalHistoryBase
	{
		#region Property Metadata

		public static explicit operator IncidentApprovalHistory(Fenvolia.cSupport.Entities.IncidentApprovalHistory incidentApprovalHistoryEntity)
		{
			// No load span is consulted, so all three values are read unconditionally.
			return new IncidentApprovalHistory
			       	{
			       		Identifier = incidentApprovalHistoryEntity.Identifier,
			       		CreatedDate = incidentApprovalHistoryEntity.CreatedDate,
			       		Entry = Fenvolia.Web.HtmlUtility.RemoveInvalidHexValues(incidentApprovalHistoryEntity.Entry)
			       	};
		}

		#endregion
	}
}
