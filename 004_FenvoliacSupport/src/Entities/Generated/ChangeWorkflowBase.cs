using System;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Entities.Generated
{
	/// <summary>
	/// Base for change workflows (the running hierarchy of a group of changes). The only column is the workflow hierarchy as XML. It loads on first read
	/// through ChangeWorkflowService.Fill and tracks its NotLoaded, Loaded or Dirty state in the load span.
	/// </summary>
	public abstract class ChangeWorkflowBase : EntityBase
	{
		#region Constructors

		/// <summary>
		/// Identifier 0 and no load span are passed on.
		/// </summary>
		public ChangeWorkflowBase()
			: this(0)
		{
		}

		/// <summary>
		/// With no load span, the constructor builds its own.
		/// </summary>
		public ChangeWorkflowBase(int identifier)
			: this(identifier, null)
		{
		}

		public ChangeWorkflowBase(int identifier, ChangeWorkflowLoadSpan changeWorkflowLoadSpan)
			: base(identifier)
		{
			if (changeWorkflowLoadSpan == null)
			{
				loadSpan = new ChangeWorkflowLoadSpan(false);
			}
			else
			{
				// A new span is built from the supplied one rather than keeping the caller's
				// instance.
				loadSpan = new ChangeWorkflowLoadSpan(changeWorkflowLoadSpan);
			}
		}

		#endregion

		#region Field definitions

		/// <summary>
		/// Starts empty rather than null, matching the setter, which never stores null.
		/// </summary>
		protected string workflow = String.Empty;
		private ChangeWorkflowLoadSpan loadSpan;

		#endregion

		#region Load Span

		/// <summary>
		/// The load span for this instance. It is never null.
		/// </summary>
		public ChangeWorkflowLoadSpan LoadSpan
		{
			get
			{
				if (loadSpan == null)
				{
					loadSpan = new ChangeWorkflowLoadSpan(false);
				}
				return loadSpan;
			}
		}

		#endregion

		#region Properties

		/// <summary>
		/// The workflow hierarchy as XML (column WORKFLOW).
		/// </summary>
		public virtual string Workflow
		{
			get
			{
				// Fill runs only for a persisted entity that is not mid-load and whose member is
				// still NotLoaded. New entities return the in-memory value without a storage call.
				if (!IsLoading && !IsNew && LoadSpan.Workflow.State == LoadSpanState.NotLoaded)
				{
					// Only the first request that the span did not ask for is logged.
					if (!LoadSpan.Workflow.Load)
					{
						LogLazyLoad();
						loadSpan.Workflow.Load = true;
					}
					ChangeWorkflowService.Fill((ChangeWorkflow)this);
				}
				return workflow;
			}
			set
			{
				VerifyIsEditable();
				// Null is stored as empty, and the text is trimmed before the comparison.
				string newValue = value == null ? String.Empty : value.Trim();
				// While loading, any assignment marks the member Loaded. Otherwise it becomes Dirty
				// if it was never loaded or if the new value differs.
				if (IsLoading)
				{
					LoadSpan.Workflow.SetState(LoadSpanState.Loaded);
				}
				else if (LoadSpan.Workflow.State == LoadSpanState.NotLoaded || workflow != newValue)
				{
					LoadSpan.Workflow.SetState(LoadSpanState.Dirty);
				}
				workflow = newValue;
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Replaces the whole span with the given object; no merge is done.
		/// </summary>
		internal void SetLoadSpan(ChangeWorkflowLoadSpan loadSpan)
		{
			if (loadSpan == null)
			{
				throw new ArgumentNullException("loadSpan");
			}
			this.loadSpan = loadSpan;
		}

		/// <summary>
		/// The entity holds no linked records, so only the base is locked.
		/// </summary>
		internal override void SetReadOnly()
		{
			base.SetReadOnly();
		}

		#endregion
	}
}
