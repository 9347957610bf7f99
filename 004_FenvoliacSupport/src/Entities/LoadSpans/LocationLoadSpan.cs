/*
 * A load span for locations that only forwards to LocationLoadSpanBase. It declares no elements,
 * so what it selects, merges and reports as dirty is decided entirely by the base.
 */
using Fenvolia;
using Fenvolia.cSupport;
using Fenvolia.Data;
using System.Workflow.Activities ;
using System.Resources;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;

namespace Fenvolia.cSupport.Entities.LoadSpans
{
	public class LocationLoadSpan : LocationLoadSpanBase
	{
		public LocationLoadSpan() : this(false, null)
		{
		}

		public LocationLoadSpan(bool loadAllProperties) : this(loadAllProperties, null)
		{
		}

		internal LocationLoadSpan(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan)
		{
		}

		/// <summary>
		/// The copy constructor relies wholly on the base to copy the given span's selection. This
		/// class holds no extra state, so there is nothing more to copy here.
		/// </summary>
		internal LocationLoadSpan(LocationLoadSpan loadSpan) : base(loadSpan)
		{
		}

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

		internal override void Merge(LocationLoadSpan loadSpan)
		{
			base.Merge(loadSpan);
		}

		public override void LoadAllProperties()
		{
			base.LoadAllProperties();
		}
	}
}
