/*
 * Turns a core Customer entity into the web-service Customer used for display. Each scalar field
 * is copied only when its load span was requested or loaded, so unloaded fields keep base defaults
 * such as null or false. Groups are added to a list that always exists, while Companies is created
 * only when loaded and non-empty. Each company goes through the Company conversion, which in turn
 * converts its loaded service contracts.
 */
using Fenvolia.cSupport.WebServices.Entities.Generated;
using GE = Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.WebServices.Entities.Collections;


namespace Fenvolia.cSupport.WebServices.Entities
{
	/// <summary>
	/// Customer structure
	/// </summary>
	public class Customer : CustomerBase
	{
		public static explicit operator Customer(Fenvolia.cSupport.Entities.Customer customerEntity)
		{
			// Simple Properties
			Customer customer = new Customer();
			// The identifier is copied unconditionally, so it is the only field guaranteed to be
			// filled whatever the load span says.
			customer.Identifier = customerEntity.Identifier;

			// Copies when the span asked for the field (Load) or when it has any state other than
			// NotLoaded. If neither is true, FirstName stays null.
			if (customerEntity.LoadSpan.FirstName.Load || customerEntity.LoadSpan.FirstName.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
				customer.FirstName = customerEntity.FirstName;

			if (customerEntity.LoadSpan.LastName.Load || customerEntity.LoadSpan.LastName.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
				customer.LastName = customerEntity.LastName;

			if (customerEntity.LoadSpan.EmailAddress.Load || customerEntity.LoadSpan.EmailAddress.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
				customer.EmailAddress = customerEntity.EmailAddress;

			if (customerEntity.LoadSpan.Location.Load || customerEntity.LoadSpan.Location.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
				customer.Location = customerEntity.Location;

			if (customerEntity.LoadSpan.Department.Load || customerEntity.LoadSpan.Department.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
				customer.Department = customerEntity.Department;

			if (customerEntity.LoadSpan.Phone.Load || customerEntity.LoadSpan.Phone.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
				customer.Phone = customerEntity.Phone;

			if (customerEntity.LoadSpan.DisplayName.Load || customerEntity.LoadSpan.DisplayName.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
				customer.DisplayName = customerEntity.DisplayName;

			// When this span is neither requested nor loaded, IsVendor keeps the default false,
			// which cannot be told apart from a real false.
			if (customerEntity.LoadSpan.IsVendor.Load || customerEntity.LoadSpan.IsVendor.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
				customer.IsVendor = customerEntity.IsVendor;

			if (customerEntity.LoadSpan.AllowedToSubmitPurchase.Load || customerEntity.LoadSpan.AllowedToSubmitPurchase.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
				customer.AllowedToSubmitPurchase = customerEntity.AllowedToSubmitPurchase;

			if (customerEntity.LoadSpan.AllowedToSelectVendor.Load || customerEntity.LoadSpan.AllowedToSelectVendor.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
				customer.AllowedToSelectVendor = customerEntity.AllowedToSelectVendor;

			if (customerEntity.LoadSpan.AllowedToEditRate.Load || customerEntity.LoadSpan.AllowedToEditRate.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
				customer.AllowedToEditRate = customerEntity.AllowedToEditRate;

			if (customerEntity.LoadSpan.CanViewServiceCost.Load || customerEntity.LoadSpan.CanViewServiceCost.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
				customer.CanViewServiceCost = customerEntity.CanViewServiceCost;

			// Reads the company's DisplayName only when that nested span is requested or loaded.
			// Otherwise CompanyName keeps its empty-string default.
			if (customerEntity.LoadSpan.Company.DisplayName.Load || customerEntity.LoadSpan.Company.DisplayName.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
				customer.CompanyName = customerEntity.Company.DisplayName;

			// Groups is already an empty collection from its initializer, so converted groups are
			// appended to it and it is never null. A span that is not loaded leaves it empty.
			if (customerEntity.LoadSpan.Groups.Load || customerEntity.LoadSpan.Groups.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
			{
				foreach (Fenvolia.cSupport.Entities.Group group in customerEntity.Groups)
				{
					Group tempGroup = (Group)group;
					customer.Groups.Add(tempGroup);
				}
			}
			
			if (customerEntity.LoadSpan.Companies.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
			{
				// As in the Company conversion, a loaded but empty Companies set leaves the field
				// null rather than an empty collection.
				if (customerEntity.Companies.Count > 0)
					customer.Companies = new CompanyCollection();

				foreach (GE.Company tempCompanyEntity in customerEntity.Companies)
					customer.Companies.Add((Company)tempCompanyEntity);
			}

			return customer;
		}

		//Display Properties needed specially for Web Service DataGridView
		public string CompanyName = string.Empty;
		/// <summary>
		/// Initialized for every instance so that the conversion can add to it without a null
		/// check.
		/// </summary>
		public GroupCollection Groups = new GroupCollection();
		/// <summary>
		/// Declared here rather than in CustomerBase. It defaults to an empty string and is filled
		/// only when its load span allows.
		/// </summary>
		public string DisplayName = string.Empty;
	}

}
