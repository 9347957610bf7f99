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

		/// <summary>
		/// Gets the name the contact lists show.
		/// </summary>
		string ContactDisplayName { get; }

		/// <summary>
		/// Gets the e-mail address notifications about the contract go to.
		/// </summary>
		string EmailAddress { get; }

		/// <summary>
		/// Gets the kind of contact (company, customer or support representative).
		/// </summary>
		EntityTypes ContactEntityType { get; }

		/// <summary>
		/// Gets the name of the contact's company.
		/// </summary>
		string CompanyName { get; }
	}
}
