/*
 * Writes one BIOS row for an asset with INSERT_BIOS, then one INSERT_BIOS_BIOS_VERSION row for
 * each entry of its version list. Each version row is tied to both the new BIOS identifier and the
 * asset identifier. Parameters are cleared after every execute so each command starts from an
 * empty list, and any exception returns -1.
 */
using System;
using System.Data;
using Fenvolia.Data.Access;
using cNetSchema = Fenvolia.cAsset.Facade.Schema;

namespace Fenvolia.cAsset.Data.Proxy.Generated
{
	/// <summary>
	/// This class represents a Proxy class for the BIOS table in ASP_ASSET database.
	/// </summary>
	internal class BiosProxyService :
		DataProxyService
	{
		#region constructor(s)

		public BiosProxyService()
			: base()
		{ }

		#endregion

		#region command execution methods

		/// <summary>
		/// Insert a set of items (rows) into the table
		/// </summary>
		public int Insert(int assetIdentifier, cNetSchema.Hardware.Bios item)
		{
			int newIdentifier = 0;

			try
			{
				das.AddParameter("@ID_ASSET", ParameterDirection.Input, ParameterType.Integer, 4, assetIdentifier);
				das.AddParameter("@MANUFACTURER_STRING", ParameterDirection.Input, ParameterType.String, 4000, item.Manufacturer.Value);
				das.AddParameter("@NAME_STRING", ParameterDirection.Input, ParameterType.String, 4000, item.Name.Value);
				das.AddParameter("@PRIMARY_BIOS", ParameterDirection.Input, ParameterType.Bool, 1, item.PrimaryBIOS.Value);
				// The release date goes through the inherited AddInputParameter helper, with a
				// DateTime of 1 January 1900 as an extra argument. The cast throws when the Value
				// is null or not a DateTime, which ends in -1.
				AddInputParameter("@RELEASE_DATE", (DateTime)item.ReleaseDate.Value, new DateTime(1900, 1, 1));
				das.AddParameter("@SERIAL_NUMBER_STRING", ParameterDirection.Input, ParameterType.String, 4000, item.SerialNumber.Value);
				das.AddParameter("@SMBIOSBIOS_VERSION_STRING", ParameterDirection.Input, ParameterType.String, 4000, item.SMBIOSBIOSVersion.Value);
				das.AddParameter("@SMBIOS_MAJOR_VERSION_STRING", ParameterDirection.Input, ParameterType.String, 4000, item.SMBIOSMajorVersion.Value);
				das.AddParameter("@SMBIOS_MINOR_VERSION", ParameterDirection.Input, ParameterType.Integer, 4, item.SMBIOSMinorVersion.Value);
				das.AddParameter("@SMBIOS_PRESENT", ParameterDirection.Input, ParameterType.Bool, 1, item.SMBIOSPresent.Value);
				das.AddParameter("@STATUS_STRING", ParameterDirection.Input, ParameterType.String, 4000, item.Status.Value);
				das.AddParameter("@VERSION_STRING", ParameterDirection.Input, ParameterType.String, 4000, item.Version.Value);
				das.AddParameter("@return", ParameterDirection.ReturnValue, ParameterType.Integer, 4);

				das.Execute(CommandType.StoredProcedure, "INSERT_BIOS");
				das.GetParameterValue("@return", out newIdentifier);
				das.ClearParameters();

				// Version rows are written only when the BIOS row received a positive identifier.
				if (newIdentifier <= 0) return newIdentifier;

				// BIOSVersion.Value must be a string array. If it is null or of another type, this
				// throws after the BIOS row is already stored, and the method returns -1. For
				// three versions, three version rows are written, each with the same BIOS and
				// asset identifiers.
				foreach (var biosVersions in (string[])item.BIOSVersion.Value)
				{
					das.AddParameter("@BIOS_VERSION_STRING", ParameterDirection.Input, ParameterType.String, 4000, biosVersions);
					das.AddParameter("@ID_BIOS", ParameterDirection.Input, ParameterType.Integer, 4, newIdentifier);
					das.AddParameter("@ID_ASSET", ParameterDirection.Input, ParameterType.Integer, 4, assetIdentifier);

					das.Execute(CommandType.StoredProcedure, "INSERT_BIOS_BIOS_VERSION");
					// Clearing inside the loop keeps each iteration from adding a second set of
					// the same parameter names.
					das.ClearParameters();
				}
			}
			catch (Exception) { return -1; }
			finally { das.ClearParameters(); }

			return newIdentifier;
		}

		#endregion
	}
}
