using Spans = Fenvolia.cSupport.Entities.LoadSpans.Generated;

namespace Fenvolia.cSupport.Entities.LoadSpans
{
	/// <summary>
	/// Represents a dynamic 'view' into the properties defined for the ChangeCustomerWorkHistory table.
	/// A LoadSpan may contain only a subset of the potential properites for this table, allowing callers
	/// to simulate 'lazy loading' of properties to minimize database processing.
	/// </summary>
	public class ChangeCustomerWorkHistoryLoadSpan : Spans.ChangeCustomerWorkHistoryLoadSpanBase
	{
		/// <summary>
		/// Starts with no fields selected and no instantiating span.
		/// </summary>
		public ChangeCustomerWorkHistoryLoadSpan() :
			this(false, null)
		{}

		public ChangeCustomerWorkHistoryLoadSpan(bool loadAllProperties) :
			this(loadAllProperties, null)
		{
		}

		/// <summary>
		/// Used when this span is nested under another, which it records as its instantiating span.
		/// </summary>
		internal ChangeCustomerWorkHistoryLoadSpan(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) :
			base(loadAllProperties, instantiatingLoadSpan)
		{
		}

		internal ChangeCustomerWorkHistoryLoadSpan(ChangeCustomerWorkHistoryLoadSpan loadSpan) :
			base(loadSpan)
		{
		}

		internal override bool LoadProperties
		{
			get { return base.LoadProperties; }
		}

		public bool IsDirty
		{
			get
			{
				// The base qualifier is required: inside this class the private IsBaseDirty below
				// hides the inherited one, so an unqualified name would resolve to it instead of
				// the per-field check.
				return
					base.IsBaseDirty;
			}
		}

		private bool IsBaseDirty
		{
			get
			{
				return
					true;
			}
		}

		internal override void Merge(ChangeCustomerWorkHistoryLoadSpan loadSpan)
		{
			base.Merge(loadSpan);
		}

		public override void LoadAllProperties()
		{
			base.LoadAllProperties();
		}
	}
}
