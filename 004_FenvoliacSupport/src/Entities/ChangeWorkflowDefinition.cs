using System;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities
{
	/// <summary>
	/// A change workflow definition (hierarchy template): a tree of workflow items, each naming the
	/// change template its change is created from. The tree is kept as XML in
	/// <see cref="Generated.ChangeWorkflowDefinitionBase.Workflow"/>; a change workflow starts as a
	/// copy of it.
	/// </summary>
	public class ChangeWorkflowDefinition : Fenvolia.cSupport.Entities.Generated.ChangeWorkflowDefinitionBase
	{
		#region Constructors

		public ChangeWorkflowDefinition()
			: base()
		{
		}

		public ChangeWorkflowDefinition(Int32 identifier)
			: base(identifier, new ChangeWorkflowDefinitionLoadSpan(false))
		{
		}

		public ChangeWorkflowDefinition(Int32 identifier, ChangeWorkflowDefinitionLoadSpan changeWorkflowDefinitionLoadSpan)
			: base(identifier, changeWorkflowDefinitionLoadSpan)
		{
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets the hierarchy read from <see cref="Generated.ChangeWorkflowDefinitionBase.Workflow"/>.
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
		/// Defers to the base; the definition holds no linked records.
		/// </summary>
		internal override void SetReadOnly()
		{
			base.SetReadOnly();
		}

		#endregion
	}
}
