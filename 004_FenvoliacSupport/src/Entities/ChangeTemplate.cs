using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities
{
	/// <summary>
	/// Change template entity. Changes are created from it, and as a workflow template it is the
	/// template a workflow item of a change workflow definition points at. Its attachments are
	/// found through its Guid. ToString returns Name, so lists show the template name.
	/// </summary>
	public class ChangeTemplate : ChangeTemplateBase, ITemplateContainer, IAttachmentContainer
	{
		#region Construction

		public ChangeTemplate()
			: base(0)
		{
		}

		/// <summary>
		/// The default span is built with false, so no fields are selected up front.
		/// </summary>
		public ChangeTemplate(int identifier)
			: base(identifier, new ChangeTemplateLoadSpan(false))
		{
		}

		public ChangeTemplate(int identifier, ChangeTemplateLoadSpan changeTemplateLoadSpan)
			: base(identifier, changeTemplateLoadSpan)
		{
		}

		#endregion

		/// <summary>
		/// Defers to the base, which locks every linked record held.
		/// </summary>
		internal override void SetReadOnly()
		{
			base.SetReadOnly();
		}

		public override string ToString()
		{
			return Name;
		}
	}
}
