namespace Fenvolia.cSupport.Entities
{
	/// <summary>
	/// Provides an interface to an object that service contracts cover (an asset, a company or a
	/// customer).
	/// </summary>
	public interface IServiceContractContainer
	{
		/// <summary>
		/// Gets the identifier of the covered object.
		/// </summary>
		int Identifier { get; }

		/// <summary>
		/// Gets the kind of the covered object, as the service contract pages pass it on.
		/// </summary>
		EntityTypes ContactEntityType { get; }
	}
}
