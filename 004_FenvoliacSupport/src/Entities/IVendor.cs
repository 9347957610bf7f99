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
	}
}
