/*
 * Wraps one audit-trail entry of an incident as an entity that also acts as a history item. It can
 * be built from a web-service or API transfer object. Both casts create the entity by identifier,
 * with a load span built with loadAllProperties false, and then copy the transferred fields onto
 * it.
 */
using System.Xml.Serialization;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.WebServices.Entities;

namespace Fenvolia.cSupport.Entities
{
	public class IncidentAuditHistory : IncidentAuditHistoryBase, IHistoryContainer
	{
		/// <summary>
		/// Constant 1 for every instance; KnowledgeEntryAuditHistory returns the same value.
		/// </summary>
		public int HistoryType { get { return 1; } }
		/// <summary>
		/// Always reads as 0, and the empty setter discards any assigned value, so work time set
		/// through the history interface is dropped.
		/// </summary>
		public int TimeWorked { get { return 0; } set { } }

		#region Construction
		public IncidentAuditHistory() : base(0)
		{

		}

		public IncidentAuditHistory(int identifier) : base(identifier, new Fenvolia.cSupport.Entities.LoadSpans.IncidentAuditHistoryLoadSpan(false))
		{

		}

		public IncidentAuditHistory(int identifier, LoadSpans.IncidentAuditHistoryLoadSpan incidentAuditHistoryLoadSpan)
			: base(identifier, incidentAuditHistoryLoadSpan)
		{

		}
		#endregion

		#region Casting
		public static explicit operator IncidentAuditHistory(Fenvolia.cSupport.WebServices.Entities.IncidentAuditHistory webServiceIncidentAuditHistory)
		{
			// Copies only CreatedDate and Entry; IncidentNumber and Owner stay at whatever the
			// constructor leaves.
			return new IncidentAuditHistory(webServiceIncidentAuditHistory.Identifier)
			{
				CreatedDate = webServiceIncidentAuditHistory.CreatedDate,
				Entry = webServiceIncidentAuditHistory.Entry,
			};
		}

		public static explicit operator IncidentAuditHistory(Fenvolia.cSupport.Api.Entities.IncidentAuditHistory apiIncidentAuditHistory)
		{
			IncidentAuditHistory incidentAuditHistory = new IncidentAuditHistory(apiIncidentAuditHistory.Identifier);
			incidentAuditHistory.CreatedDate = apiIncidentAuditHistory.CreatedDate;
			incidentAuditHistory.Entry = apiIncidentAuditHistory.Entry;
			incidentAuditHistory.IncidentNumber = apiIncidentAuditHistory.IncidentNumber;
			// An owner counts only when its identifier is above 0. A null owner, or an identifier
			// of 0 or below, leaves Owner null rather than making a representative with that id.
			if (apiIncidentAuditHistory.Owner != null && apiIncidentAuditHistory.Owner.Identifier > 0)
			{
				// Only the identifier is carried over; no other representative field is copied
				// here.
				incidentAuditHistory.Owner = new SupportRepresentative(apiIncidentAuditHistory.Owner.Identifier);
			}
			else
			{
				incidentAuditHistory.Owner = null;
			}
			return incidentAuditHistory;
		}
		#endregion

		internal override void SetReadOnly()
		{
			base.SetReadOnly();
		}

		public override string ToString()
		{
			return Entry;
		}
	}
}
