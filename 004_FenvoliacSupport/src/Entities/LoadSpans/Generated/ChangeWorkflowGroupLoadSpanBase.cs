/*
 * Tracks load flags and dirtiness for a change workflow group: a plain WorkflowGroupGuid member
 * and a nested ChangeLoadSpan, both created lazily with this span as owner. The copy constructor
 * and Merge touch the nested Change span only when the source loads it, deep-copying or
 * recursively merging it.
 */
using System;
using Fenvolia;
using Fenvolia.Data;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
	public abstract class ChangeWorkflowGroupLoadSpanBase : LoadSpanBase
	{
		private LoadSpanProperty workflowGroupGuid;
		private ChangeLoadSpan change;

		protected ChangeWorkflowGroupLoadSpanBase(ChangeWorkflowGroupLoadSpanBase loadSpan)
			: this(false, null)
		{
			Load = loadSpan.Load;
			WorkflowGroupGuid.Load = loadSpan.WorkflowGroupGuid.Load;
			if (loadSpan.Change.Load)
			{
				change = new ChangeLoadSpan(loadSpan.Change);
			}
		}

		protected ChangeWorkflowGroupLoadSpanBase(
			bool loadAllProperties,
			LoadSpanBase instantiatingLoadSpan
			)
			:
			base(loadAllProperties, instantiatingLoadSpan)
		{
		}

		public LoadSpanProperty WorkflowGroupGuid
		{
			get
			{
				if (workflowGroupGuid == null)
				{
					workflowGroupGuid = new LoadSpanProperty(this);
				}
				return workflowGroupGuid;
			}
		}

		public ChangeLoadSpan Change
		{
			get
			{
				if (change == null)
				{
					change = new ChangeLoadSpan(false, this);
				}
				return change;
			}
		}

		/// <summary>
		/// Short-circuits: if WorkflowGroupGuid loads, Change is not read or created.
		/// </summary>
		internal virtual bool LoadProperties
		{
			get
			{
				return WorkflowGroupGuid.Load || Change.Load;
			}
		}

		internal bool IsBaseDirty
		{
			get
			{
				return WorkflowGroupGuid.State.Equals(LoadSpanState.Dirty) || Change.State.Equals(LoadSpanState.Dirty);
			}
		}

		internal virtual void Merge(
			ChangeWorkflowGroupLoadSpan loadSpan)
		{
			WorkflowGroupGuid.Load = WorkflowGroupGuid.Load || loadSpan.WorkflowGroupGuid.Load;
			if (loadSpan.Change.Load)
			{
				Change.Merge(loadSpan.Change);
			}
			// States are applied after the load flags, and Change's state is taken even when it
			// was not merged above.
			WorkflowGroupGuid.SetState(loadSpan.WorkflowGroupGuid.State);
			Change.SetState(loadSpan.Change.State);
		}

		public override void LoadAllProperties()
		{
			WorkflowGroupGuid.Load = true;
			// Sets only Change's own flag, not the flags inside the nested span.
			Change.Load = true;
		}
	}
}
