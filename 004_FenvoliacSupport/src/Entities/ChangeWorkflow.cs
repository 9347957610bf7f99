using System;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities
{
	/// <summary>
	/// The running workflow of a group of changes: a copy of a workflow definition's hierarchy
	/// whose items record the changes created for them. The hierarchy is kept as XML in
	/// <see cref="Generated.ChangeWorkflowBase.Workflow"/>.
	/// </summary>
	public class ChangeWorkflow : Fenvolia.cSupport.Entities.Generated.ChangeWorkflowBase
	{
		#region Constructors

		public ChangeWorkflow()
			: base()
		{
		}

		public ChangeWorkflow(Int32 identifier)
			: base(identifier, new ChangeWorkflowLoadSpan(false))
		{
		}

		public ChangeWorkflow(Int32 identifier, ChangeWorkflowLoadSpan changeWorkflowLoadSpan)
			: base(identifier, changeWorkflowLoadSpan)
		{
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets the hierarchy read from <see cref="Generated.ChangeWorkflowBase.Workflow"/>.
		/// </summary>
		/// <remarks>
		/// Every read builds a new hierarchy from the XML, so changes made to it are kept only by
		/// assigning its <see cref="ChangeWorkflowHierarchy.Serialize"/> output back to Workflow.
		/// An empty Workflow gives an empty hierarchy. Reading Workflow may lazy load it.
		/// </remarks>
		public ChangeWorkflowHierarchy WorkflowHierarchy
		{
			get
			{
				return ChangeWorkflowHierarchy.Deserialize(this.Workflow);
			}
		}

		#endregion

		#region Internal Methods

		/// <summary>
		/// Defers to the base; the workflow holds no linked records.
		/// </summary>
		internal override void SetReadOnly()
		{
			base.SetReadOnly();
		}

		#endregion
	}
}
