using Fenvolia.Data.Access;
using cNetSchema = Fenvolia.cAsset.Facade.Schema;

namespace Fenvolia.cAsset.Data.Proxy.Generated
{
	/// <summary>
	/// This class represents a Proxy class for the BIOS_COLLECTION table in ASP_ASSET database.
	/// </summary>
	internal class BiosCollectionProxyService :
		DataProxyService
	{
		#region constructor(s)

		public BiosCollectionProxyService()
			: base()
		{ }

		#endregion

		#region command execution methods

		/// <summary>
		/// Insert a set of items (rows) into the table
		/// </summary>
		public void Insert(int containingTypeIdentifier, cNetSchema.Hardware.BiosCollection collection)
		{
			// One proxy writes every row. Insert catches its own exceptions and its result is
			// discarded, so one failed BIOS never stops the rest.
			using (var bioses = new BiosProxyService())
				foreach (cNetSchema.Hardware.Bios bios in collection)
					bioses.Insert(containingTypeIdentifier, bios);
		}

		#endregion
	}
}
