/*
 * Describes which parts of a software license to load. It adds one nested SoftwareTitles span,
 * created on first read with this span as its parent. That span is carried through copying,
 * merging, LoadAllProperties and the LoadProperties and IsDirty checks.
 */
#region usings

using System;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;

#endregion

namespace Fenvolia.cSupport.Entities.LoadSpans
{
	public class SoftwareLicenseLoadSpan : SoftwareLicenseLoadSpanBase 
	{
		/// <summary>
		/// Null until SoftwareTitles is read, or until the copy constructor finds the source's
		/// titles requested.
		/// </summary>
		private SoftwareTitleLoadSpan _softwareTitles;
		#region Constructors / Deconstructor
		
		public SoftwareLicenseLoadSpan() : this(false, null)
		{
		}

		public SoftwareLicenseLoadSpan(bool loadAllProperties) : this(loadAllProperties, null)
		{
		}

		internal SoftwareLicenseLoadSpan(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan)
		{
		}

		internal SoftwareLicenseLoadSpan(SoftwareLicenseLoadSpan loadSpan) : base(loadSpan)
		{
// Copied only when the source requests titles. Otherwise the getter later creates a fresh
// unrequested span.
if (loadSpan.SoftwareTitles.Load) { _softwareTitles = new SoftwareTitleLoadSpan(loadSpan.SoftwareTitles); }
		}

		#endregion

		public SoftwareTitleLoadSpan SoftwareTitles
	   {
			get	
			{ 
				if ( _softwareTitles == null )
				{
					_softwareTitles = new SoftwareTitleLoadSpan(false, this);
				}
				return _softwareTitles; 
			}
		}

		internal override bool LoadProperties
		{			
			get 
			{ 
				// When the base result is false, SoftwareTitles is read here and created if
				// absent.
				return base.LoadProperties || SoftwareTitles.Load; 
			}
		}
		
		public bool IsDirty
		{
			get
			{
				return 
					base.IsBaseDirty ||
					SoftwareTitles.State.Equals(LoadSpanState.Dirty);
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

		internal override void Merge(SoftwareLicenseLoadSpan loadSpan)
		{
			base.Merge(loadSpan);

			// The titles are merged only when the other side requests them. Their state is still
			// copied afterwards in every case.
			if (loadSpan.SoftwareTitles.Load) { SoftwareTitles.Merge(loadSpan.SoftwareTitles); }

SoftwareTitles.SetState(loadSpan.SoftwareTitles.State);
		}
		
		public override void LoadAllProperties()
		{
			base.LoadAllProperties();
			
			// Requests the nested titles span as a whole, after the base members.
			SoftwareTitles.Load = true;
		}
	}
}
