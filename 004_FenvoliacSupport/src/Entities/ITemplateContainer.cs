namespace Fenvolia.cSupport.Entities
{
	/// <summary>
	/// Provides an interface to a template that work items are made from.
	/// </summary>
	public interface ITemplateContainer
	{
		/// <summary>
		/// Gets whether the template has not been saved yet.
		/// </summary>
		bool IsNew { get; }
		/// <summary>
		/// Gets the service level agreement the template gives its work items.
		/// </summary>
		ServiceLevelAgreement ServiceLevelAgreement { get; }
	}
}
