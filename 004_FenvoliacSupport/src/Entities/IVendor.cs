namespace Fenvolia.cSupport.Entities
{
	/// <summary>
	/// Provides an interface to a vendor: a company, customer or support representative that
	/// supplies products.
	/// </summary>
	public interface IVendor
	{
		/// <summary>
		/// Gets the identifier of the vendor.
		/// </summary>
		int Identifier { get; }

		/// <summary>
		/// Gets the name the vendor is shown by.
		/// </summary>
		string DisplayName { get; }

		/// <summary>
		/// Gets the key of the vendor in lists, "identifier:entity type number".
		/// </summary>
		string VendorInfo { get; }

		/// <summary>
		/// Gets the name followed by the kind of vendor, such as "Main Office (Company)".
		/// </summary>
		string DisplayNameAndVendorType { get; }
	}
}
