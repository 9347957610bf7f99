/*
 * Writes one CD-ROM drive row for an asset with INSERT_CD_ROM_DRIVE, then one
 * INSERT_CD_ROM_DRIVE_CAPABILITIES row for each capability code. Each capability row is linked to
 * the new drive identifier and the asset identifier, and any exception returns -1.
 */
using System;
using System.Data;
using Fenvolia.Data.Access;
using cNetSchema = Fenvolia.cAsset.Facade.Schema;

namespace Fenvolia.cAsset.Data.Proxy.Generated
{
	/// <summary>
	/// This class represents a Proxy class for the CD_ROM_DRIVE table in ASP_ASSET database.
	/// </summary>
	internal class CdRomDriveProxyService :
		DataProxyService
	{
		#region constructor(s)

		public CdRomDriveProxyService()
			: base()
		{ }

		#endregion

		#region command execution methods

		/// <summary>
		/// Insert a set of items (rows) into the table
		/// </summary>
		public int Insert(int assetIdentifier, cNetSchema.Hardware.CdRomDrive item)
		{
			int newIdentifier = 0;

			try
			{
				das.AddParameter("@ID_ASSET", ParameterDirection.Input, ParameterType.Integer, 4, assetIdentifier);
				das.AddParameter("@DRIVE_STRING", ParameterDirection.Input, ParameterType.String, 4000, item.Drive.Value);
				das.AddParameter("@MANUFACTURER_STRING", ParameterDirection.Input, ParameterType.String, 4000, item.Manufacturer.Value);
				das.AddParameter("@NAME_STRING", ParameterDirection.Input, ParameterType.String, 4000, item.Name.Value);
				das.AddParameter("@return", ParameterDirection.ReturnValue, ParameterType.Integer, 4);

				das.Execute(CommandType.StoredProcedure, "INSERT_CD_ROM_DRIVE");
				das.GetParameterValue("@return", out newIdentifier);
				das.ClearParameters();

				if (newIdentifier <= 0) return newIdentifier;

				// Capabilities.Value must be a ushort array. If it is null or of another type,
				// this throws after the drive row is stored and yields -1. Each code is passed
				// unchanged to both @CAPABILITIES and @CAPABILITIES_STRING, so a code of 3 goes
				// out in both parameters.
				foreach (ushort cap in (ushort[])item.Capabilities.Value)
				{
					das.AddParameter("@CAPABILITIES", ParameterDirection.Input, ParameterType.Integer, 4, cap);
					das.AddParameter("@CAPABILITIES_STRING", ParameterDirection.Input, ParameterType.String, 4000, cap);
					das.AddParameter("@ID_CD_ROM_DRIVE", ParameterDirection.Input, ParameterType.Integer, 4, newIdentifier);
					das.AddParameter("@ID_ASSET", ParameterDirection.Input, ParameterType.Integer, 4, assetIdentifier);

					das.Execute(CommandType.StoredProcedure, "INSERT_CD_ROM_DRIVE_CAPABILITIES");
					// Cleared for each code, so every capability call carries only its own four
					// parameters.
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
