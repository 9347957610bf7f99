/*
 * Gives SLA history records the history-container shape: HistoryType reports the SLAHistory enum
 * value as an int. The identifier-only constructor starts the entity with a new load span built
 * with false.
 */
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.Generated;

namespace Fenvolia.cSupport.Entities
{
	public class ChangeSLAHistory : ChangeSLAHistoryBase, IHistoryContainer
	{
		public ChangeSLAHistory()
			: base()
		{}
		
		public ChangeSLAHistory(int identifier)
			: base(identifier, new ChangeSLAHistoryLoadSpan(false))
		{}

		public ChangeSLAHistory(int identifier, ChangeSLAHistoryLoadSpan changeSLAHistoryLoadSpan)
			: base(identifier, changeSLAHistoryLoadSpan)
		{}

		public int HistoryType
		{
			get { return (int)Fenvolia.cSupport.Enums.HistoryTypes.SLAHistory; }
		}

		/// <summary>
		/// Always 0; assigned values are discarded.
		/// </summary>
		public int TimeWorked
		{
			get { return 0; }
			set {}
		}

		internal override void SetReadOnly()
		{
			base.SetReadOnly();
		}
	}
}
