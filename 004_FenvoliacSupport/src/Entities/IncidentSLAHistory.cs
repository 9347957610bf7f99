/*
 * Wraps one service-level history entry of an incident, built from a web-service transfer object
 * and exposed as a history item whose display text is its Entry.
 */
using System.Xml.Serialization;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.WebServices.Entities;

namespace Fenvolia.cSupport.Entities
{
	public class IncidentSLAHistory : IncidentSLAHistoryBase, IHistoryContainer
	{
		/// <summary>
		/// Constant 8 for every instance, unlike the two audit histories, which return 1.
		/// </summary>
		public int HistoryType { get { return 8; } }
		/// <summary>
		/// Always 0; the setter discards its value.
		/// </summary>
		public int TimeWorked { get { return 0; } set { } }

		#region Construction
		public IncidentSLAHistory() : base(0)
		{

		}

		public IncidentSLAHistory(int identifier) : base(identifier, new Fenvolia.cSupport.Entities.LoadSpans.IncidentSLAHistoryLoadSpan(false))
		{

		}

		public IncidentSLAHistory(int identifier, LoadSpans.IncidentSLAHistoryLoadSpan incidentSLAHistoryLoadSpan)
			: base(identifier, incidentSLAHistoryLoadSpan)
		{

		}
		#endregion

		#region Casting
		public static explicit operator IncidentSLAHistory(Fenvolia.cSupport.WebServices.Entities.IncidentSLAHistory webServiceIncidentSLAHistory)
		{
			// Only Identifier, CreatedDate and Entry are taken from the web-service object.
			return new IncidentSLAHistory(webServiceIncidentSLAHistory.Identifier)
			{
				CreatedDate = webServiceIncidentSLAHistory.CreatedDate,
				Entry = webServiceIncidentSLAHistory.Entry,
			};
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
