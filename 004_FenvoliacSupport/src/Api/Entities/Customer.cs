using System;
using System.Runtime.Serialization;
using System.Collections.Generic;
using Fenvolia.cSupport.Entities;

namespace Fenvolia.cSupport.Api.Entities
{
	/// <summary>
	/// A customer represents a contact that interacts with cSupport. There are two source of customer
	/// values, customers that are imported from external systems and customers that are authenticated
	/// internal credentials.
	/// </summary>
	[DataContract(Namespace = "http://csupport.example/")]
	public class Customer
	{
	    private int _identifier;
		private string _firstName;
		private string _lastName;
		private string _emailAddress;
		private string _customerID;
		private string _location;
		private string _department;
		private string _phone;
		private string _cellular;
		private string _manager;
		private string _title;
		private string _comments;
		private string _address1;
		private string _address2;
		private string _address3;
		private string _city;
		private string _addressState;
		private string _postalCode;
		private string _country;
		private string _login;
		/// <summary>
		/// An unloaded ApprovedToAccessEUD converts to false, and a client cannot tell that apart
		/// from a stored false.
		/// </summary>
		private bool _approvedToAccessEUD;
		private string _secondaryLogin;
		/// <summary>
		/// Starts at CustomerSource.Null, so a customer converted without a loaded Source reports
		/// Null.
		/// </summary>
		private CustomerSource _source = CustomerSource.Null;
		private Company _company;
		private Group _primaryGroup;
		private UserAvatarImage _avatarImage;
		/// <summary>
		/// Stays null unless the converter saw Companies loaded or set.
		/// </summary>
		private List<Company> _companies;
		
		/// <summary>
		/// DataMember names default to the property names, so renaming any property here changes
		/// the contract seen by service clients.
		/// </summary>
		[DataMember]
		public int Identifier
		{
			get { return _identifier; }
			set { _identifier = value; }
		}

		/// <summary>The first name portion of the customer's name.
		/// </summary>
		[DataMember]
		public string FirstName
		{
			get { return _firstName; }
			set { _firstName = value; }
		}

		[DataMember]
		public string LastName
		{
			get { return _lastName; }
			set { _lastName = value; }
		}

		/// <summary>An email address. Used when emailing the customer as notification,
		/// and used as a login alias.
		/// </summary>
		[DataMember]
		public string EmailAddress
		{
			get { return _emailAddress; }
			set { _emailAddress = value; }
		}

		/// <summary>An external ID that uniquely identifies the customer.
		/// </summary>
		[DataMember]
		public string CustomerID
		{
			get { return _customerID; }
			set { _customerID = value; }
		}

		/// <summary>The location, such as a branch or store, field office, division, or outlet.
		/// </summary>
		[DataMember]
		public string Location
		{
			get { return _location; }
			set { _location = value; }
		}

		/// <summary>The department within the company that this customer is associated.
		/// </summary>
		[DataMember]
		public string Department
		{
			get { return _department; }
			set { _department = value; }
		}

		/// <summary>A work contact phone number.
		/// </summary>
		[DataMember]
		public string Phone
		{
			get { return _phone; }
			set { _phone = value; }
		}

		/// <summary>A mobile phone number.
		/// </summary>
		[DataMember]
		public string Cellular
		{
			get { return _cellular; }
			set { _cellular = value; }
		}

		/// <summary>A first or last name of this customer's manager.
		/// </summary>
		[DataMember]
		public string Manager
		{
			get { return _manager; }
			set { _manager = value; }
		}

		/// <summary>The job title of the customer.
		/// </summary>
		[DataMember]
		public string Title
		{
			get { return _title; }
			set { _title = value; }
		}

		[DataMember]
		public string Comments
		{
			get { return _comments; }
			set { _comments = value; }
		}

		/// <summary>The first line of a mailing address.
		/// </summary>
		[DataMember]
		public string Address1
		{
			get { return _address1; }
			set { _address1 = value; }
		}

		/// <summary>The second line of a mailing address.
		/// </summary>
		[DataMember]
		public string Address2
		{
			get { return _address2; }
			set { _address2 = value; }
		}

		/// <summary>The third line of a mailing address.
		/// </summary>
		[DataMember]
		public string Address3
		{
			get { return _address3; }
			set { _address3 = value; }
		}

		/// <summary>The city portion of a mailing address.
		/// </summary>
		[DataMember]
		public string City
		{
			get { return _city; }
			set { _city = value; }
		}

		/// <summary>The state portion of a mailing address.
		/// </summary>
		[DataMember]
		public string AddressState
		{
			get { return _addressState; }
			set { _addressState = value; }
		}

		/// <summary>The postal (zip) code portion of a mailing address.
		/// </summary>
		[DataMember]
		public string PostalCode
		{
			get { return _postalCode; }
			set { _postalCode = value; }
		}

		/// <summary>The country portion of a mailing address.
		/// </summary>
		[DataMember]
		public string Country
		{
			get { return _country; }
			set { _country = value; }
		}

		/// <summary>A unique login for internal authentication.
		/// </summary>
		[DataMember]
		public string Login
		{
			get { return _login; }
			set { _login = value; }
		}

		/// <summary>If true then the customer will find themselves eligible to access the End User Dashboard.
		/// Assuming a website has been properly configured.
		/// </summary>
		[DataMember]
		public bool ApprovedToAccessEUD
		{
			get { return _approvedToAccessEUD; }
			set { _approvedToAccessEUD = value; }
		}

		/// <summary>A secondary unique login for internal authentication.
		/// </summary>
		[DataMember]
		public string SecondaryLogin
		{
			get { return _secondaryLogin; }
			set { _secondaryLogin = value; }
		}

		/// <summary>The source of this customer value.
		/// </summary>
		[DataMember]
		public CustomerSource Source
		{
			get { return _source; }
			set { _source = value; }
		}

		[DataMember]
		public Company Company
		{
			get { return _company; }
			set { _company = value; }
		}

        /// <summary>
        /// The group to which the user is assigned.
        /// </summary>
        [DataMember]
        public Group PrimaryGroup
        {
            get { return _primaryGroup; }
            set { _primaryGroup = value; }
        }

		[DataMember]
		public UserAvatarImage AvatarImage
		{
			get { return _avatarImage; }
			set { _avatarImage = value; }
		}

		[DataMember]
		public List<Company> Companies
		{
			get { return _companies; }
			set { _companies = value; }
		}
		
		/// <summary>
		/// Converter
		/// </summary>
		public static explicit operator Customer(Fenvolia.cSupport.Entities.Customer customerEntity)
		{
		    // The entity must be non-null because its Identifier is read first. Identifier is
		    // always copied. Each other member is copied only when its LoadSpan entry was
		    // requested or its state is not Default. Otherwise the member keeps its field default:
		    // null for strings and objects, false for ApprovedToAccessEUD, CustomerSource.Null for
		    // Source.
		    Customer customer = new Customer();
		    customer.Identifier = customerEntity.Identifier;
		    if (customerEntity.LoadSpan.FirstName.Load ||
		        customerEntity.LoadSpan.FirstName.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Default)
		        customer.FirstName = customerEntity.FirstName;
		    if (customerEntity.LoadSpan.LastName.Load ||
		        customerEntity.LoadSpan.LastName.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Default)
		        customer.LastName = customerEntity.LastName;
		    if (customerEntity.LoadSpan.EmailAddress.Load ||
		        customerEntity.LoadSpan.EmailAddress.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Default)
		        customer.EmailAddress = customerEntity.EmailAddress;
		    if (customerEntity.LoadSpan.CustomerID.Load ||
		        customerEntity.LoadSpan.CustomerID.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Default)
		        customer.CustomerID = customerEntity.CustomerID;
		    if (customerEntity.LoadSpan.Location.Load ||
		        customerEntity.LoadSpan.Location.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Default)
		        customer.Location = customerEntity.Location;
		    if (customerEntity.LoadSpan.Department.Load ||
		        customerEntity.LoadSpan.Department.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Default)
		        customer.Department = customerEntity.Department;
		    if (customerEntity.LoadSpan.Phone.Load ||
		        customerEntity.LoadSpan.Phone.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Default)
		        customer.Phone = customerEntity.Phone;
		    if (customerEntity.LoadSpan.Cellular.Load ||
		        customerEntity.LoadSpan.Cellular.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Default)
		        customer.Cellular = customerEntity.Cellular;
		    if (customerEntity.LoadSpan.Manager.Load ||
		        customerEntity.LoadSpan.Manager.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Default)
		        customer.Manager = customerEntity.Manager;
		    if (customerEntity.LoadSpan.Title.Load ||
		        customerEntity.LoadSpan.Title.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Default)
		        customer.Title = customerEntity.Title;
		    if (customerEntity.LoadSpan.Comments.Load ||
		        customerEntity.LoadSpan.Comments.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Default)
		        customer.Comments = customerEntity.Comments;
		    if (customerEntity.LoadSpan.Address1.Load ||
		        customerEntity.LoadSpan.Address1.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Default)
		        customer.Address1 = customerEntity.Address1;
		    if (customerEntity.LoadSpan.Address2.Load ||
		        customerEntity.LoadSpan.Address2.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Default)
		        customer.Address2 = customerEntity.Address2;
		    if (customerEntity.LoadSpan.Address3.Load ||
		        customerEntity.LoadSpan.Address3.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Default)
		        customer.Address3 = customerEntity.Address3;
		    if (customerEntity.LoadSpan.City.Load ||
		        customerEntity.LoadSpan.City.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Default)
		        customer.City = customerEntity.City;
		    if (customerEntity.LoadSpan.AddressState.Load ||
		        customerEntity.LoadSpan.AddressState.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Default)
		        customer.AddressState = customerEntity.AddressState;
		    if (customerEntity.LoadSpan.PostalCode.Load ||
		        customerEntity.LoadSpan.PostalCode.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Default)
		        customer.PostalCode = customerEntity.PostalCode;
		    if (customerEntity.LoadSpan.Country.Load ||
		        customerEntity.LoadSpan.Country.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Default)
		        customer.Country = customerEntity.Country;
		    if (customerEntity.LoadSpan.Login.Load ||
		        customerEntity.LoadSpan.Login.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Default)
		        customer.Login = customerEntity.Login;
		    if (customerEntity.LoadSpan.ApprovedToAccessEUD.Load ||
		        customerEntity.LoadSpan.ApprovedToAccessEUD.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Default)
		        customer.ApprovedToAccessEUD = customerEntity.ApprovedToAccessEUD;
		    if (customerEntity.LoadSpan.SecondaryLogin.Load ||
		        customerEntity.LoadSpan.SecondaryLogin.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Default)
		        customer.SecondaryLogin = customerEntity.SecondaryLogin;
		    // Where both CustomerSource types are enums, this cast maps by numeric value, so the
		    // two must keep the same numbering.
		    if (customerEntity.LoadSpan.Source.Load ||
		        customerEntity.LoadSpan.Source.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Default)
		        customer.Source = (CustomerSource)(int)customerEntity.Source;
		    // Company and AvatarImage are converted through their own explicit operators, not
		    // copied by reference.
		    if (customerEntity.LoadSpan.Company.Load ||
		        customerEntity.LoadSpan.Company.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Default)
		        customer.Company = (Company)customerEntity.Company;
		    // The Group converter reads Identifier from its argument without a check, so a
		    // PrimaryGroup that passes the load test must not be null.
		    if (customerEntity.LoadSpan.PrimaryGroup.Load ||
		        customerEntity.LoadSpan.PrimaryGroup.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Default)
		        customer.PrimaryGroup = (Group)customerEntity.PrimaryGroup;
		    if (customerEntity.LoadSpan.AvatarImage.Load ||
		        customerEntity.LoadSpan.AvatarImage.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Default)
		        customer.AvatarImage = (UserAvatarImage)customerEntity.AvatarImage;
		    // Companies is built only when loaded or set. Otherwise it stays null, not empty, so a
		    // null list means "not loaded" and an empty list means "loaded with no companies".
		    if (customerEntity.LoadSpan.Companies.Load ||
		        customerEntity.LoadSpan.Companies.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Default)
		    {
		      customer.Companies = new List<Company>();
		      // foreach needs customerEntity.Companies to be non-null once this branch is taken.
		      // Each element goes through the Company explicit operator.
		      foreach (Fenvolia.cSupport.Entities.Company company in customerEntity.Companies)
		        customer.Companies.Add((Company)company);
		    }
		    return customer;
		}			
	}
}
