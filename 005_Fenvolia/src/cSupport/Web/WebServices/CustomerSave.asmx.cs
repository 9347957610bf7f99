/*
 * Plain holder for the details of one customer record, exposed as public fields. The second
 * constructor copies its nine arguments into the fields of the same names, and the parameterless
 * one leaves them all null.
 */
using System.Web;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Entities;
using Fenvolia.LoggingManagement;

namespace Fenvolia.cSupport.Web.WebServices
{
	/// <summary>
	/// This to lead customer logon information to CustomerSAVE
	/// </summary>
	[WebService(Namespace="http://webservices.fenvolia.com")]
	public class CustomerSAVE : System.Web.Services.WebService
	{
		public string FirstName;
		public string LastName;
		public string CustomerNumber;
		public string Company;
		public string Phone;
		/// <summary>
		/// The explicit null matches the default that every other string field already has.
		/// </summary>
		public string EmailAddress = null;
		public string Location;
		public string Approved;
		public string Source;
	
		public CustomerSAVE()
		{
		}
		public CustomerSAVE(string firstName, string lastName, string customerNumber ,string company, string phone, string emailAddress, string location, string approved, string source)
		{
			FirstName = firstName;
			LastName = lastName;
			CustomerNumber = customerNumber;
			Company = company;
			Phone = phone;
			EmailAddress = emailAddress;
			Location = location;
			Approved = approved;
			Source = source;
		}
	}
}
