/*
 * Holds the load plan for an incident workflow group: one column, WorkflowGroupGuid, and a nested
 * IncidentLoadSpan under Incident for the related incident. The nested span is copied or merged
 * only when the source span has Incident.Load set. Otherwise it is created empty on first read.
 */
using System;
using System.Xml.Serialization;

namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
	public abstract class IncidentWorkflowGroupLoadSpanBase : LoadSpanBase
	{
		#region fields
		
		private LoadSpanProperty workflowGroupGuid;
		/// <summary>
		/// Lazily built with loadAllProperties false and this span as its instantiating span.
		/// </summary>
		private IncidentLoadSpan incident;
		
		#endregion
		
		#region constructor
		protected IncidentWorkflowGroupLoadSpanBase(IncidentWorkflowGroupLoadSpanBase loadSpan)
			: this(false, null)
		{
			this.Load = loadSpan.Load;
			this.WorkflowGroupGuid.Load = loadSpan.WorkflowGroupGuid.Load;
			// Reading loadSpan.Incident creates the source's nested span if it had none. When that
			// span is not loading, this span keeps null until first read.
			if (loadSpan.Incident.Load)
			{
				this.incident = new IncidentLoadSpan(loadSpan.Incident);
			}
		}
		
		protected IncidentWorkflowGroupLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan)
			:base(loadAllProperties, instantiatingLoadSpan)
		{
		}
		
		#endregion
		
		#region public properties
		
		public LoadSpanProperty WorkflowGroupGuid
		{
			get
			{
				if (this.workflowGroupGuid == null)
				{
					this.workflowGroupGuid = new LoadSpanProperty(this);
				}
				
				return this.workflowGroupGuid;
			}
		}
		
		public IncidentLoadSpan Incident
		{
			get
			{
				if (this.incident == null)
				{
					this.incident = new IncidentLoadSpan(false, this);
				}
				
				return this.incident;
			}
		}
		
		internal virtual bool LoadProperties
		{
			get
			{
				// True if either the column flag or the nested span's own Load flag is set.
				return (this.WorkflowGroupGuid.Load || this.Incident.Load);
			}
		}
		
		internal bool IsBaseDirty
		{
			get
			{
				return (this.WorkflowGroupGuid.State.Equals(LoadSpanState.Dirty) ||
				        this.Incident.State.Equals(LoadSpanState.Dirty));
			}
		}
		
		#endregion
		
		#region internal functions
		
		internal virtual void Merge(IncidentWorkflowGroupLoadSpan loadSpan)
		{
			this.WorkflowGroupGuid.Load = this.WorkflowGroupGuid.Load || loadSpan.WorkflowGroupGuid.Load;
			// The nested merge is skipped when the other span does not load Incident, but its
			// state is still passed to SetState below.
			if (loadSpan.Incident.Load)
			{
				this.Incident.Merge(loadSpan.Incident);
			}
			
			this.WorkflowGroupGuid.SetState(loadSpan.WorkflowGroupGuid.State);
			this.Incident.SetState(loadSpan.Incident.State);
		}
		
		#endregion
		
		#region functions
		
		public override void LoadAllProperties()
		{
			this.WorkflowGroupGuid.Load = true;
			// Sets the nested span's Load flag without calling LoadAllProperties on it.
			this.Incident.Load = true;
		}
		
		#endregion
	} // end class IncidentWorkflowGroupLoadSpanBase
} // end namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
