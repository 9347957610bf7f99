/*
 * Makes the generated audit-history record usable as a history entry: it fixes the history type at
 * 1, reports zero time worked, and prints as its Entry text.
 */
namespace Fenvolia.cSupport.Entities {
	using Fenvolia.cSupport.Entities.Generated;
	using Fenvolia.cSupport.Entities.LoadSpans;
	
	/// <summary>
	/// AssetAuditHistory business entity.
	/// </summary>
	public class AssetAuditHistory : AssetAuditHistoryBase, IHistoryContainer {
		public AssetAuditHistory() : base( 0 ) {
		}

		public AssetAuditHistory( int identifier ) : base( identifier, new AssetAuditHistoryLoadSpan( false ) ) {
		}

		public AssetAuditHistory( int identifier, AssetAuditHistoryLoadSpan assetAuditHistoryLoadSpan ) : base( identifier, assetAuditHistoryLoadSpan ) {
		}

		#region IHistoryContainer Members

		public int HistoryType {
			get { return 1; }
		}

		/// <summary>
		/// Always zero; assigned values are discarded.
		/// </summary>
		public int TimeWorked {
			get { return 0; }
			set { }
		}

		#endregion

		internal override void SetReadOnly() {
			base.SetReadOnly();
		}

		public override string ToString() {
			// Reading Entry may trigger a lazy fill through the base getter.
			return Entry;
		}
	}
}
