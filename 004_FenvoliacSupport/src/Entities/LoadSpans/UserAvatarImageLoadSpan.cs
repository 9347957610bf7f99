/*
 * Specifies what to load for a user avatar image, using only the base span. No members are added,
 * so the constructors, Merge and LoadAllProperties all pass straight through to the base.
 */
#region usings

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;

#endregion

namespace Fenvolia.cSupport.Entities.LoadSpans
{
	public class UserAvatarImageLoadSpan : UserAvatarImageLoadSpanBase 
	{
		#region Constructors / Deconstructor
		
		public UserAvatarImageLoadSpan() : this(false, null)
		{
		}

		public UserAvatarImageLoadSpan(bool loadAllProperties) : this(loadAllProperties, null)
		{
		}

		internal UserAvatarImageLoadSpan(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan)
		{
		}

		internal UserAvatarImageLoadSpan(UserAvatarImageLoadSpan loadSpan) : base(loadSpan)
		{
		}

		#endregion


		internal override bool LoadProperties
		{			
			get 
			{ 
				// Nothing is added at this level, so the base decides.
				return base.LoadProperties; 
			}
		}
		
		public bool IsDirty
		{
			get
			{
				// No child spans exist here, so the base dirty flag is the whole result.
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

		internal override void Merge(UserAvatarImageLoadSpan loadSpan)
		{
			// Every flag and state is handled by the base merge.
			base.Merge(loadSpan);

		}
		
		public override void LoadAllProperties()
		{
			base.LoadAllProperties();
			
		}
	}
}
