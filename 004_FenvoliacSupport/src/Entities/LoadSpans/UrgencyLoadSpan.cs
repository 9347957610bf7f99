/*
 * Describes which parts of an urgency to load. It adds a nested Mappings span for the
 * urgency-impact mappings, created on first read with this span as its parent. Copying, merging,
 * LoadAllProperties, LoadProperties and IsDirty each carry Mappings after the base.
 */
#region usings

using System;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;

#endregion

namespace Fenvolia.cSupport.Entities.LoadSpans
{
	public class UrgencyLoadSpan : UrgencyLoadSpanBase 
	{
		/// <summary>
		/// Null until Mappings is read, or until the copy constructor finds the source's mappings
		/// requested.
		/// </summary>
		private UrgencyImpactMappingLoadSpan mappings;
		#region Constructors / Deconstructor
		
		public UrgencyLoadSpan() : this(false, null)
		{
		}

		public UrgencyLoadSpan(bool loadAllProperties) : this(loadAllProperties, null)
		{
		}

		internal UrgencyLoadSpan(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan)
		{
		}

		internal UrgencyLoadSpan(UrgencyLoadSpan loadSpan) : base(loadSpan)
		{
// Copied only when the source requests mappings. Otherwise a fresh unrequested span is built later
// by the getter.
if (loadSpan.Mappings.Load) { mappings = new UrgencyImpactMappingLoadSpan(loadSpan.Mappings); }
		}

		#endregion

		public UrgencyImpactMappingLoadSpan Mappings
	   {
			get	
			{ 
				if ( mappings == null )
				{
					mappings = new UrgencyImpactMappingLoadSpan(false, this);
				}
				return mappings; 
			}
		}

		internal override bool LoadProperties
		{			
			get 
			{ 
				// Mappings is read, and created if absent, only when the base result is false.
				return base.LoadProperties || Mappings.Load; 
			}
		}
		
		public bool IsDirty
		{
			get
			{
				return 
					base.IsBaseDirty ||
					Mappings.State.Equals(LoadSpanState.Dirty);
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

		internal override void Merge(UrgencyLoadSpan loadSpan)
		{
			base.Merge(loadSpan);

			// Mappings are merged only when requested on the other side. The state copy below runs
			// in every case.
			if (loadSpan.Mappings.Load) { Mappings.Merge(loadSpan.Mappings); }

Mappings.SetState(loadSpan.Mappings.State);
		}
		
		public override void LoadAllProperties()
		{
			base.LoadAllProperties();
			
			// Requests the nested mappings after all base members.
			Mappings.Load = true;
		}
	}
}
