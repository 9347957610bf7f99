/*
 * Concrete load span for asset audit history entries. It adds no behavior and forwards
 * construction, merging and load-all to AssetAuditHistoryLoadSpanBase.
 */
using Fenvolia.cSupport.Entities.LoadSpans.Generated;

namespace Fenvolia.cSupport.Entities.LoadSpans
{
	public class AssetAuditHistoryLoadSpan : AssetAuditHistoryLoadSpanBase
	{
		#region Construction
		public AssetAuditHistoryLoadSpan() : this(false, null)
		{

		}

		/// <summary>
		/// loadAllProperties is passed to the base; the parent span is null.
		/// </summary>
		public AssetAuditHistoryLoadSpan(bool loadAllProperties) : this(loadAllProperties, null)
		{

		}

		internal AssetAuditHistoryLoadSpan(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan)
			: base(loadAllProperties, instantiatingLoadSpan)
		{

		}

		/// <summary>
		/// Copy constructor: duplicates the Load flags of another span, not its states.
		/// </summary>
		internal AssetAuditHistoryLoadSpan(AssetAuditHistoryLoadSpan loadSpan) : base((AssetAuditHistoryLoadSpanBase)loadSpan)
		{
		}
		#endregion

		internal override bool LoadProperties
		{
			get
			{
				return base.LoadProperties;
			}
		}

		/// <summary>
		/// True when any field or relationship of the span is Dirty.
		/// </summary>
		public bool IsDirty
		{
			get
			{
				return base.IsBaseDirty;
			}
		}

		internal override void Merge(AssetAuditHistoryLoadSpan loadSpan)
		{
			base.Merge(loadSpan);
		}

		public override void LoadAllProperties()
		{
			base.LoadAllProperties();
		}
	}
}
