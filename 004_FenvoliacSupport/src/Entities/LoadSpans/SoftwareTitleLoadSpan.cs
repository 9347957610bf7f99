/*
 * Specifies what to load for a software title, with nothing beyond the base span. The
 * constructors, Merge, LoadAllProperties and LoadProperties all forward to the base without extra
 * work.
 */
#region usings

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;

#endregion

namespace Fenvolia.cSupport.Entities.LoadSpans
{
	public class SoftwareTitleLoadSpan : SoftwareTitleLoadSpanBase 
	{
		#region Constructors / Deconstructor
		
		public SoftwareTitleLoadSpan() : this(false, null)
		{
		}

		public SoftwareTitleLoadSpan(bool loadAllProperties) : this(loadAllProperties, null)
		{
		}

		internal SoftwareTitleLoadSpan(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan)
		{
		}

		internal SoftwareTitleLoadSpan(SoftwareTitleLoadSpan loadSpan) : base(loadSpan)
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
				// Since no child spans are declared, only the base dirty flag counts.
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

		internal override void Merge(SoftwareTitleLoadSpan loadSpan)
		{
			// The base merge covers every member, because none are added here.
			base.Merge(loadSpan);

		}
		
		public override void LoadAllProperties()
		{
			base.LoadAllProperties();
			
		}
	}
}
