/*
 * Selects which approver fields to load, with one lazily created LoadSpanProperty each for
 * DisplayName and Guid. ApprovalCycleLoadSpan uses it as its nested Approvers span, setting this
 * span's own Load and calling its Merge.
 */
namespace Fenvolia.cSupport.Entities.LoadSpans
{
	using System;
	using Fenvolia.cSupport.Data;

	public class ApproverLoadSpan : LoadSpanBase, IApproverLoadSpan
	{

		private LoadSpanProperty _displayName;
		private LoadSpanProperty _guid;

		public ApproverLoadSpan() : this(false, null)
		{
		}

		public ApproverLoadSpan(bool loadAllProperties) : this(loadAllProperties, null)
		{
		}

		internal ApproverLoadSpan(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan)
		{
		}

		/// <summary>
		/// The copy starts with no parent and copies only the Load flags, not State.
		/// </summary>
		internal ApproverLoadSpan(ApproverLoadSpan loadSpan) : this(false, null)
		{
			Load = loadSpan.Load;
			DisplayName.Load = loadSpan.DisplayName.Load;
			Guid.Load = loadSpan.Guid.Load;
		}

		public LoadSpanProperty DisplayName
		{
			get
			{
				if (_displayName == null)
				{
					_displayName = new LoadSpanProperty(this);
				}
				return _displayName;
			}
		}

		public LoadSpanProperty Guid
		{
			get
			{
				if (_guid == null)
				{
					_guid = new LoadSpanProperty(this);
				}
				return _guid;
			}
		}

		internal bool LoadProperties
		{
			get
			{
				return DisplayName.Load || Guid.Load;
			}
		}

		public bool IsDirty
		{
			get
			{
				return DisplayName.State.Equals(LoadSpanState.Dirty) || Guid.State.Equals(LoadSpanState.Dirty);
			}
		}

		/// <summary>
		/// ORs each field's Load so a selection is never cleared, then passes the source State to
		/// SetState. The span's own Load is left to the caller.
		/// </summary>
		internal void Merge(ApproverLoadSpan loadSpan)
		{
			DisplayName.Load = (DisplayName.Load || loadSpan.DisplayName.Load);
			DisplayName.SetState(loadSpan.DisplayName.State);
			Guid.Load = (Guid.Load || loadSpan.Guid.Load);
			Guid.SetState(loadSpan.Guid.State);
		}

		public override void LoadAllProperties()
		{
			DisplayName.Load = true;
			Guid.Load = true;
		}
	}

}
