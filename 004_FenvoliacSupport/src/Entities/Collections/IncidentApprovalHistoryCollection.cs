using System.Collections.Generic;
using Fenvolia.cSupport.Entities.LoadSpans;
using ApiEntities = Fenvolia.cSupport.Api.Entities;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// This class is the collection for the IncidentApprovalHistory object.
	/// </summary>
	public class IncidentApprovalHistoryCollection : EntityList<IncidentApprovalHistory, IncidentApprovalHistoryLoadSpan>
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public IncidentApprovalHistoryCollection()
        {
        }

        /// <summary>
        /// Converts an IncidentApprovalHistory collection to a List of Api.Entities.IncidentApprovalHistory objects, through the
        /// explicit conversion of each entity, in the same order.
        /// </summary>
        public static List<ApiEntities.IncidentApprovalHistory> ConvertToApiList(IncidentApprovalHistoryCollection incidentApprovalHistoryCollection)
        {
            List<ApiEntities.IncidentApprovalHistory> c = new List<ApiEntities.IncidentApprovalHistory>();

            foreach (IncidentApprovalHistory obj in incidentApprovalHistoryCollection)
            {
                c.Add((ApiEntities.IncidentApprovalHistory)obj);
            }

            return c;
        }
	}
}
