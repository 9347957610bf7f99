namespace Fenvolia.cSupport.Entities
{
	/// <summary>
	/// Provides an interface to a contact of a service contract (a company, a customer or a
	/// support representative).
	/// </summary>
	public interface IServiceContractContact
	{
		/// <summary>
		/// Gets the identifier of the contact.
		/// </summary>
		int Identifier { get; }
	}
}
