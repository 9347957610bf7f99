/*
 * Specifies what to load for a portal component, relying entirely on the base span. It declares no
 * members of its own, so every constructor, Merge and LoadAllProperties forward to the base
 * unchanged.
 */
#region usings

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;

#endregion

namespace Fenvolia.cSupport.Entities.LoadSpans
{
	public class PortalComponentLoadSpan : PortalComponentLoadSpanBase 
	{
		#region Constructors / Deconstructor
		
		public PortalComponentLoadSpan() : this(false, null)
		{
		}

		public PortalComponentLoadSpan(bool loadAllProperties) : this(loadAllProperties, null)
		{
		}

		internal PortalComponentLoadSpan(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan)
		{
		}

		internal PortalComponentLoadSpan(PortalComponentLoadSpan loadSpan) : base(loadSpan)
		{
		}

		#endregion


		internal override bool LoadProperties
		{			
			get 
			{ 
				// With no extra members, the answer is exactly the base's.
				return base.LoadProperties; 
			}
		}
		
		public bool IsDirty
		{
			get
			{
				// No child spans or flags exist here to add to the base dirty check.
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

		internal override void Merge(PortalComponentLoadSpan loadSpan)
		{
			// Nothing beyond the base merge is combined, because this span adds no members.
			base.Merge(loadSpan);

		}
		
		public override void LoadAllProperties()
		{
			base.LoadAllProperties();
			
		}
	}
}
