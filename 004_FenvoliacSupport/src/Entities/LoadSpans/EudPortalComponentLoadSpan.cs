/*
 * Concrete load span for portal components. It adds public and internal constructors and passes
 * load checks, dirty checks, merging and load-all requests to the generated base, which holds one
 * load flag and one state per field.
 */
using Fenvolia.cSupport.Entities.LoadSpans.Generated;

namespace Fenvolia.cSupport.Entities.LoadSpans
{

	public class EudPortalComponentLoadSpan: EudPortalComponentLoadSpanBase
	{
		#region Constructors
		/// <summary>
		/// Constructor
		/// </summary>
		public EudPortalComponentLoadSpan() : this(false, null)
		{
		}


		/// <summary>
		/// Basic Constructor
		/// </summary>
		public EudPortalComponentLoadSpan(bool loadAllProperties) : this(loadAllProperties, null)
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>		
		internal EudPortalComponentLoadSpan(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan)
		{
		}

		/// <summary>
		/// Copy constructor
		/// </summary>		
		internal EudPortalComponentLoadSpan(EudPortalComponentLoadSpan loadSpan) : base(loadSpan)
		{	
		}

		#endregion

		#region Helper Methods
        internal override bool LoadProperties
        {
            get
            {
                return base.LoadProperties;
            }
        }

		/// <summary>
		/// Reads the base class's IsBaseDirty, so the result is true when any of the nine field
		/// properties is in the Dirty state.
		/// </summary>
		public bool IsDirty
		{
			get
			{
				return base.IsBaseDirty;
			}
		}

		private bool IsBaseDirty
		{
			get 
			{ 
				return true;
			}
		}
        /// <summary>
        /// Combines another span into this one by delegating to the base, which ORs the load flags
        /// and takes the other span's states.
        /// </summary>
        internal override void Merge(EudPortalComponentLoadSpan loadSpan)
        {
            base.Merge(loadSpan);
        }

    	#endregion

		public override void LoadAllProperties()
		{
			base.LoadAllProperties();
		}
	}
}
