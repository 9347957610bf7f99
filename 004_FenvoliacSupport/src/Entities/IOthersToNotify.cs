/*
 * Read-only contact details of one party to notify, with a type and a combined type-and-id string.
 */
namespace Fenvolia.cSupport.Entities
{
	public interface IOthersToNotify
	{
		// Properties
		int Identifier {get; }
		string FirstName {get; }
		string LastName {get; }
		string EmailAddress {get; }
		string CompanyName {get; }
		int TypeToNotify {get; }
		string OthersToNotifyTypeAndId {get; }
	}
}
