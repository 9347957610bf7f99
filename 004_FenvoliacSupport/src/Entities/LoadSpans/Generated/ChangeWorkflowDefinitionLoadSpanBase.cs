/*
 * Tracks whether a change workflow definition's single Workflow member should be loaded and
 * whether it is dirty; the copy constructor copies the span's and Workflow's Load flags without
 * state, and Merge ORs Workflow's flag before taking the argument's state.
 */
using System;
using Fenvolia;
using Fenvolia.Data;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
	public abstract class ChangeWorkflowDefinitionLoadSpanBase : LoadSpanBase
	{
		private LoadSpanProperty workflow;

		protected ChangeWorkflowDefinitionLoadSpanBase(ChangeWorkflowDefinitionLoadSpanBase loadSpan)
			: this(false, null)
		{
			Load = loadSpan.Load;
			Workflow.Load = loadSpan.Workflow.Load;
		}

		protected ChangeWorkflowDefinitionLoadSpanBase(
			bool loadAllProperties,
			LoadSpanBase instantiatingLoadSpan
			)
			:
			base(loadAllProperties, instantiatingLoadSpan)
		{
		}

		public LoadSpanProperty Workflow
		{
			get
			{
				if (workflow == null)
				{
					workflow = new LoadSpanProperty(this);
				}
				return workflow;
			}
		}

		internal virtual bool LoadProperties
		{
			get
			{
				return Workflow.Load;
			}
		}

		internal bool IsBaseDirty
		{
			get
			{
				return Workflow.State.Equals(LoadSpanState.Dirty);
			}
		}

		internal virtual void Merge(
			ChangeWorkflowDefinitionLoadSpan loadSpan)
		{
			// OR keeps a flag once set: true merged with false stays true.
			Workflow.Load = Workflow.Load || loadSpan.Workflow.Load;
			Workflow.SetState(loadSpan.Workflow.State);
		}

		public override void LoadAllProperties()
		{
			Workflow.Load = true;
		}
	}
}
