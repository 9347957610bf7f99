/*
 * Public entry point for a headline entry audit history load span; its constructors and overrides
 * pass straight through to the base class.
 */
using Fenvolia.cSupport.Entities.LoadSpans.Generated;

namespace Fenvolia.cSupport.Entities.LoadSpans
{
	public class HeadlineEntryAuditHistoryLoadSpan : HeadlineEntryAuditHistoryLoadSpanBase
	{

		/// <summary>
		/// Both public constructors pass null for the instantiating span, so a span built here has
		/// no parent.
		/// </summary>
		public HeadlineEntryAuditHistoryLoadSpan() : this(false, null) { }
		public HeadlineEntryAuditHistoryLoadSpan(bool loadAllProperties) : this(loadAllProperties, null) { }

		internal HeadlineEntryAuditHistoryLoadSpan(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan) { }

		internal HeadlineEntryAuditHistoryLoadSpan(HeadlineEntryAuditHistoryLoadSpan loadSpan) : base(loadSpan) { }

		internal override bool LoadProperties { get { return base.LoadProperties; } }



		/// <summary>
		/// The base. qualifier reaches the inherited dirty check. Inside this class the unqualified
		/// name IsBaseDirty refers to the private property below, which returns true.
		/// </summary>
		public bool IsDirty { get { return base.IsBaseDirty; } }

		/// <summary>
		/// This private member hides the inherited IsBaseDirty, so any unqualified use of the name
		/// inside this class gets true.
		/// </summary>
		bool IsBaseDirty { get { return true; } }


		#region Merge...

		internal override void Merge(HeadlineEntryAuditHistoryLoadSpan loadSpan)
		{
			base.Merge(loadSpan);
		}
		#endregion

		public override void LoadAllProperties()
		{
			base.LoadAllProperties();
		}
	}
}
