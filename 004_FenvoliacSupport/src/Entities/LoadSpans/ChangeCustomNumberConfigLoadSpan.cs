using Spans = Fenvolia.cSupport.Entities.LoadSpans.Generated;

namespace Fenvolia.cSupport.Entities.LoadSpans
{
	/// <summary>
	/// Represents a dynamic 'view' into the properties defined for the ChangeCustomNumberConfig table.
	/// A LoadSpan may contain only a subset of the potential properites for this table, allowing callers
	/// to simulate 'lazy loading' of properties to minimize database processing.
	/// </summary>
	public class ChangeCustomNumberConfigLoadSpan : Spans.ChangeCustomNumberConfigLoadSpanBase
	{
		/// <summary>
		/// Nothing selected and no instantiating span.
		/// </summary>
		public ChangeCustomNumberConfigLoadSpan() :
			this(false, null)
		{}

		public ChangeCustomNumberConfigLoadSpan(bool loadAllProperties) :
			this(loadAllProperties, null)
		{
		}

		/// <summary>
		/// For spans nested under another, recorded as the instantiating span.
		/// </summary>
		internal ChangeCustomNumberConfigLoadSpan(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) :
			base(loadAllProperties, instantiatingLoadSpan)
		{
		}

		internal ChangeCustomNumberConfigLoadSpan(ChangeCustomNumberConfigLoadSpan loadSpan) :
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
				// The base qualifier matters: the private IsBaseDirty below hides the inherited
				// one within this class, so dropping it would change what IsDirty returns.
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

		internal override void Merge(ChangeCustomNumberConfigLoadSpan loadSpan)
		{
			base.Merge(loadSpan);
		}

		public override void LoadAllProperties()
		{
			base.LoadAllProperties();
		}
	}
}
