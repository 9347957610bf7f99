using Fenvolia.Data.Access;
using cNetSchema = Fenvolia.cAsset.Facade.Schema;

namespace Fenvolia.cAsset.Data.Proxy.Generated
{
	/// <summary>
	/// This class represents a Proxy class for the CD_ROM_DRIVE_COLLECTION table in ASP_ASSET database.
	/// </summary>
	internal class CdRomDriveCollectionProxyService :
		DataProxyService
	{
		#region constructor(s)

		public CdRomDriveCollectionProxyService()
			: base()
		{ }

		#endregion

		#region command execution methods

		/// <summary>
		/// Insert a set of items (rows) into the table
		/// </summary>
		public void Insert(int containingTypeIdentifier, cNetSchema.Hardware.CdRomDriveCollection collection)
		{
			// One proxy writes every row. Insert catches its own exceptions and its result is
			// discarded, so one failed drive never stops the others.
			using (var cdRoms = new CdRomDriveProxyService())
				foreach (cNetSchema.Hardware.CdRomDrive cdRom in collection)
					cdRoms.Insert(containingTypeIdentifier, cdRom);
		}

		#endregion
	}
}
