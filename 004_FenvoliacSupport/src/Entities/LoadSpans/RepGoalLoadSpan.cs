/*
 * Specifies what to load for a rep goal, relying entirely on the base span. With no members of its
 * own, its constructors, Merge, LoadAllProperties and LoadProperties simply pass through to the
 * base.
 */
#region usings

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;

#endregion

namespace Fenvolia.cSupport.Entities.LoadSpans
{
	public class RepGoalLoadSpan : RepGoalLoadSpanBase 
	{
		#region Constructors / Deconstructor
		
		public RepGoalLoadSpan() : this(false, null)
		{
		}

		public RepGoalLoadSpan(bool loadAllProperties) : this(loadAllProperties, null)
		{
		}

		internal RepGoalLoadSpan(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan)
		{
		}

		internal RepGoalLoadSpan(RepGoalLoadSpan loadSpan) : base(loadSpan)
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
				// Only the base dirty flag counts, since there are no child spans here.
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

		internal override void Merge(RepGoalLoadSpan loadSpan)
		{
			// The base merge covers everything; no extra flags or states need combining.
			base.Merge(loadSpan);

		}
		
		public override void LoadAllProperties()
		{
			base.LoadAllProperties();
			
		}
	}
}
