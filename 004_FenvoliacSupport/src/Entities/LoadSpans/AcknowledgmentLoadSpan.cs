/*
 * Concrete load span for acknowledgments. Every member forwards to AcknowledgmentLoadSpanBase, and
 * IsDirty exposes the base dirty check publicly.
 */
using Fenvolia.cSupport.Entities.LoadSpans.Generated;

namespace Fenvolia.cSupport.Entities.LoadSpans
{
	public class AcknowledgmentLoadSpan : AcknowledgmentLoadSpanBase
	{
		#region Construction
		/// <summary>
		/// The public constructors start with no parent span.
		/// </summary>
		public AcknowledgmentLoadSpan() : this(false, null)
		{

		}

		public AcknowledgmentLoadSpan(bool loadAllProperties) : this(loadAllProperties, null)
		{

		}

		/// <summary>
		/// The instantiating span is the parent that created this one as a nested relationship
		/// span.
		/// </summary>
		internal AcknowledgmentLoadSpan(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan)
			: base(loadAllProperties, instantiatingLoadSpan)
		{

		}

		/// <summary>
		/// Copies the Load flags of another span, cloning nested spans only where they are
		/// requested.
		/// </summary>
		internal AcknowledgmentLoadSpan(AcknowledgmentLoadSpan loadSpan) : base((AcknowledgmentLoadSpanBase)loadSpan)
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

		public bool IsDirty
		{
			get
			{
				return base.IsBaseDirty;
			}
		}

		internal override void Merge(AcknowledgmentLoadSpan loadSpan)
		{
			base.Merge(loadSpan);
		}

		public override void LoadAllProperties()
		{
			base.LoadAllProperties();
		}
	}
}
