/*
 * Specifies what to load for a software license audit history entry, using only what the base span
 * provides. It adds no members, so construction, copying, Merge and LoadAllProperties all reduce
 * to the base behaviour.
 */
#region usings

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;

#endregion

namespace Fenvolia.cSupport.Entities.LoadSpans
{
	public class SoftwareLicenseAuditHistoryLoadSpan : SoftwareLicenseAuditHistoryLoadSpanBase 
	{
		#region Constructors / Deconstructor
		
		public SoftwareLicenseAuditHistoryLoadSpan() : this(false, null)
		{
		}

		public SoftwareLicenseAuditHistoryLoadSpan(bool loadAllProperties) : this(loadAllProperties, null)
		{
		}

		internal SoftwareLicenseAuditHistoryLoadSpan(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan)
		{
		}

		internal SoftwareLicenseAuditHistoryLoadSpan(SoftwareLicenseAuditHistoryLoadSpan loadSpan) : base(loadSpan)
		{
		}

		#endregion


		internal override bool LoadProperties
		{			
			get 
			{ 
				// Nothing extra is requested at this level, so the base decides alone.
				return base.LoadProperties; 
			}
		}
		
		public bool IsDirty
		{
			get
			{
				// The base dirty flag is the whole answer, because no child spans exist here.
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

		internal override void Merge(SoftwareLicenseAuditHistoryLoadSpan loadSpan)
		{
			// The base merge handles every flag and state this span has.
			base.Merge(loadSpan);

		}
		
		public override void LoadAllProperties()
		{
			base.LoadAllProperties();
			
		}
	}
}
