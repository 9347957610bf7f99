using System;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Entities.Generated
{
	/// <summary>
	/// Base for the link between a change and a workflow group. Each field loads on first read
	/// through ChangeWorkflowGroupService.Fill and records whether it was set since loading.
	/// </summary>
	public abstract class ChangeWorkflowGroupBase : EntityBase
	{
		#region Constructors

		public ChangeWorkflowGroupBase()
			: this(0)
		{
		}

		public ChangeWorkflowGroupBase(int identifier)
			: this(identifier, (ChangeWorkflowGroupLoadSpan)null)
		{
		}

		public ChangeWorkflowGroupBase(int identifier, ChangeWorkflowGroupLoadSpan changeWorkflowGroupLoadSpan)
			: base(identifier)
		{
			if (changeWorkflowGroupLoadSpan == null)
			{
				loadSpan = new ChangeWorkflowGroupLoadSpan(false);
			}
			else
			{
				// Builds a new span from the given one instead of keeping the caller's instance.
				loadSpan = new ChangeWorkflowGroupLoadSpan(changeWorkflowGroupLoadSpan);
			}
		}

		#endregion

		#region Load Span

		private ChangeWorkflowGroupLoadSpan loadSpan;

		public ChangeWorkflowGroupLoadSpan LoadSpan
		{
			get
			{
				if (loadSpan == null)
				{
					loadSpan = new ChangeWorkflowGroupLoadSpan(false);
				}
				return loadSpan;
			}
		}

		#endregion

		#region WorkflowGroupGuid Property

		protected System.Guid workflowGroupGuid = System.Guid.Empty;

		public virtual System.Guid WorkflowGroupGuid
		{
			get
			{
				// New entities and ones being loaded return the field as it stands, with no fetch.
				if (!IsLoading && !IsNew && LoadSpan.WorkflowGroupGuid.State == LoadSpanState.NotLoaded)
				{
					// Logging and flagging happen only when the span did not already request this
					// field.
					if (!LoadSpan.WorkflowGroupGuid.Load)
					{
						LogLazyLoad();
						loadSpan.WorkflowGroupGuid.Load = true;
					}
					ChangeWorkflowGroupService.Fill((ChangeWorkflowGroup)this);
				}
				return workflowGroupGuid;
			}
			set
			{
				VerifyIsEditable();
				System.Guid newValue = value;
				if (IsLoading)
				{
					LoadSpan.WorkflowGroupGuid.SetState(LoadSpanState.Loaded);
				}
				else if (LoadSpan.WorkflowGroupGuid.State == LoadSpanState.NotLoaded || workflowGroupGuid != newValue)
				{
					// A field never loaded turns dirty even when the value equals the default,
					// because the stored value is unknown.
					LoadSpan.WorkflowGroupGuid.SetState(LoadSpanState.Dirty);
				}
				workflowGroupGuid = newValue;
			}
		}

		#endregion

		#region Change Property

		protected Change change;

		public virtual Change Change
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.Change.State == LoadSpanState.NotLoaded)
				{
					if (!LoadSpan.Change.Load)
					{
						LogLazyLoad();
						LoadSpan.Change.Load = true;
					}
					ChangeWorkflowGroupService.Fill((ChangeWorkflowGroup)this);
				}
				// This getter never returns null. With no change held, it hands back an empty
				// read-only Change bound to this span's nested change span.
				if (this.change == null)
				{
					this.change = new Change();
					LoadSpan.Change.Merge(this.change.LoadSpan);
					this.change.SetLoadSpan(LoadSpan.Change);
					this.change.SetReadOnly();
				}
				return this.change;
			}
			set
			{
				VerifyIsEditable();
				Change newValue = value;
				if (IsLoading)
				{
					LoadSpan.Change.SetState(LoadSpanState.Loaded);
				}
				else if (LoadSpan.Change.State == LoadSpanState.NotLoaded || this.change != newValue)
				{
					LoadSpan.Change.SetState(LoadSpanState.Dirty);
				}
				this.change = newValue;
				if (this.change != null)
				{
					// The nested span is adopted only when the change carries a different one. The
					// merge runs first, so that span's state is folded in before it is replaced.
					if (this.change.LoadSpan != this.LoadSpan.Change)
					{
						LoadSpan.Change.Merge(this.change.LoadSpan);
						this.change.SetLoadSpan(LoadSpan.Change);
					}
					this.change.SetReadOnly();
				}
			}
		}

		#endregion

		#region Methods

		internal void SetLoadSpan(ChangeWorkflowGroupLoadSpan loadSpan)
		{
			if (loadSpan == null)
			{
				throw new ArgumentNullException("loadSpan");
			}
			this.loadSpan = loadSpan;
		}

		internal override void SetReadOnly()
		{
			base.SetReadOnly();
			if (this.change != null)
			{
				this.change.SetReadOnly();
			}
		}

		#endregion
	}
}
