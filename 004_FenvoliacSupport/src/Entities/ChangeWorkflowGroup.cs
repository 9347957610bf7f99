using System;
using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Entities
{
	/// <summary>
	/// Links a change to the group Guid shared by the workflow approval cycles started together
	/// for it.
	/// </summary>
	public class ChangeWorkflowGroup : Fenvolia.cSupport.Entities.Generated.ChangeWorkflowGroupBase
	{
		#region Methods

		#region Constructors

		public ChangeWorkflowGroup()
			: base()
		{
		}

		public ChangeWorkflowGroup(Int32 identifier)
			: base(identifier, new LoadSpans.ChangeWorkflowGroupLoadSpan(false))
		{
		}

		public ChangeWorkflowGroup(Int32 identifier, LoadSpans.ChangeWorkflowGroupLoadSpan changeWorkflowGroupLoadSpan)
			: base(identifier, changeWorkflowGroupLoadSpan)
		{
		}

		#endregion

		#region Internal Methods

		/// <summary>
		/// Defers to the base, which locks the linked change.
		/// </summary>
		internal override void SetReadOnly()
		{
			base.SetReadOnly();
		}

		#endregion

		#endregion
	}
}
