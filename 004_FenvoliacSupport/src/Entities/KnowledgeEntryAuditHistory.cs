/*
 * Entity for an audit-trail entry of a knowledge entry, exposed as a history item. It uses the
 * same history type, zero work time and Entry display text as the incident audit history.
 */
using System.Xml.Serialization;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.WebServices.Entities;

namespace Fenvolia.cSupport.Entities
{
	public class KnowledgeEntryAuditHistory : KnowledgeEntryAuditHistoryBase, IHistoryContainer
	{
		#region Construction
		public KnowledgeEntryAuditHistory() : base(0)
		{

		}

		public KnowledgeEntryAuditHistory(int identifier) : base(identifier, new Fenvolia.cSupport.Entities.LoadSpans.KnowledgeEntryAuditHistoryLoadSpan(false))
		{

		}

		public KnowledgeEntryAuditHistory(int identifier, LoadSpans.KnowledgeEntryAuditHistoryLoadSpan knowledgeEntryAuditHistoryLoadSpan)
			: base(identifier, knowledgeEntryAuditHistoryLoadSpan)
		{

		}
		#endregion

		/// <summary>
		/// Constant 1, the same value IncidentAuditHistory returns.
		/// </summary>
		public int HistoryType { get { return 1; } }

		/// <summary>
		/// Always reads 0; assignments are discarded.
		/// </summary>
		public int TimeWorked {  get { return 0; } set { } }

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
