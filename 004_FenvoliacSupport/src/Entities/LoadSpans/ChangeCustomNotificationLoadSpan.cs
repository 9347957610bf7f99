using Spans = Fenvolia.cSupport.Entities.LoadSpans.Generated;

namespace Fenvolia.cSupport.Entities.LoadSpans
{
	/// <summary>
	/// Represents a dynamic 'view' into the properties defined for the ChangeCustomNotification table.
	/// A LoadSpan may contain only a subset of the potential properites for this table, allowing callers
	/// to simulate 'lazy loading' of properties to minimize database processing.
	/// </summary>
	public class ChangeCustomNotificationLoadSpan : Spans.ChangeCustomNotificationLoadSpanBase
	{
		/// <summary>
		/// Starts with nothing selected and no instantiating span.
		/// </summary>
		public ChangeCustomNotificationLoadSpan() :
			this(false, null)
		{}

		public ChangeCustomNotificationLoadSpan(bool loadAllProperties) :
			this(loadAllProperties, null)
		{
		}

		/// <summary>
		/// For spans nested under another, which becomes the instantiating span.
		/// </summary>
		internal ChangeCustomNotificationLoadSpan(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) :
			base(loadAllProperties, instantiatingLoadSpan)
		{
		}

		internal ChangeCustomNotificationLoadSpan(ChangeCustomNotificationLoadSpan loadSpan) :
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
				// Qualified with base because inside this class the private IsBaseDirty below
				// hides the inherited one.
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

		internal override void Merge(ChangeCustomNotificationLoadSpan loadSpan)
		{
			base.Merge(loadSpan);
		}

		public override void LoadAllProperties()
		{
			base.LoadAllProperties();
		}
	}
}
