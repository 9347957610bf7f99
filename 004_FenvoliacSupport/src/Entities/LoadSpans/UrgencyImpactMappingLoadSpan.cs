/*
 * Specifies what to load for an urgency-impact mapping, with nothing beyond the base span. It is
 * also used as the nested Mappings span of the urgency span. Its constructors, Merge and
 * LoadAllProperties forward to the base.
 */
#region usings

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;

#endregion

namespace Fenvolia.cSupport.Entities.LoadSpans
{
	public class UrgencyImpactMappingLoadSpan : UrgencyImpactMappingLoadSpanBase 
	{
		#region Constructors / Deconstructor
		
		public UrgencyImpactMappingLoadSpan() : this(false, null)
		{
		}

		public UrgencyImpactMappingLoadSpan(bool loadAllProperties) : this(loadAllProperties, null)
		{
		}

		internal UrgencyImpactMappingLoadSpan(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan)
		{
		}

		internal UrgencyImpactMappingLoadSpan(UrgencyImpactMappingLoadSpan loadSpan) : base(loadSpan)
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
				// Only the base flag counts, since this span holds no child spans.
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

		internal override void Merge(UrgencyImpactMappingLoadSpan loadSpan)
		{
			// All combining happens in the base merge, because no members are added here.
			base.Merge(loadSpan);

		}
		
		public override void LoadAllProperties()
		{
			base.LoadAllProperties();
			
		}
	}
}
