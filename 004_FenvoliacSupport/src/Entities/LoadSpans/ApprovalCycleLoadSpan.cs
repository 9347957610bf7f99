/*
 * Selects which approval-cycle data to load. The generated base tracks the scalar fields and the
 * status spans, and this subclass adds a nested ApproverLoadSpan and a display-value flag tied to
 * IsAdHoc. Nested spans are built lazily by their getters and copied only when selected. Merge ORs
 * the load flags, so merging never drops a selection.
 */
namespace Fenvolia.cSupport.Entities.LoadSpans
{
	using System;
	using Fenvolia.cSupport.Data;
	using Fenvolia.cSupport.Entities.LoadSpans.Generated;


	public class ApprovalCycleLoadSpan : ApprovalCycleLoadSpanBase
	{
		private ApproverLoadSpan _approvers;
		private LoadSpanProperty _isAdHocDisplayValue;

		public ApprovalCycleLoadSpan() : this(false, null)
		{
		}

		public ApprovalCycleLoadSpan(bool loadAllProperties) : this(loadAllProperties, null)
		{
		}

		internal ApprovalCycleLoadSpan(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan)
		{
		}

		/// <summary>
		/// The base copy starts from a parentless span. Approvers is cloned only if the source
		/// loads it; otherwise its getter creates a fresh one when first read.
		/// </summary>
		internal ApprovalCycleLoadSpan(ApprovalCycleLoadSpan loadSpan) : base(loadSpan)
		{
			if (loadSpan.Approvers.Load)
			{
				this._approvers = new ApproverLoadSpan(loadSpan.Approvers);
			}
		}

		public ApproverLoadSpan Approvers
		{
			get
			{
				if (_approvers == null)
				{
					_approvers = new ApproverLoadSpan(false, this);
				}
				return _approvers;
			}
		}

		public LoadSpanProperty IsAdHocDisplayValue
		{
			get
			{
				if (_isAdHocDisplayValue == null)
				{
					_isAdHocDisplayValue = new LoadSpanProperty(this);
					// Selecting the display value also sets IsAdHoc.Load, through the handler
					// below.
					_isAdHocDisplayValue.LoadSetTrue += IsAdHocDisplayValue_LoadSetTrue;
				}
				return _isAdHocDisplayValue;
			}

		}


		internal override bool LoadProperties
		{
			get
			{
				return base.LoadProperties || Approvers.Load;
			}
		}

		public bool IsDirty
		{
			get
			{
				return base.IsBaseDirty || Approvers.State.Equals(LoadSpanState.Dirty);
			}
		}

		internal override void Merge(ApprovalCycleLoadSpan loadSpan)
		{
			base.Merge(loadSpan);
			// The Approvers span's own flag is ORed here. Like the nested status spans, its
			// selections and State are merged through its own Merge when loadSpan loads it.
			Approvers.Load = (Approvers.Load || loadSpan.Approvers.Load);
			if (loadSpan.Approvers.Load)
			{
				Approvers.Merge(loadSpan.Approvers);
			}
		}


		public override void LoadAllProperties()
		{
			base.LoadAllProperties();
			Approvers.Load = true;
		}

		private void IsAdHocDisplayValue_LoadSetTrue()
		{
			this.IsAdHoc.Load = true;
		}
	}

}
