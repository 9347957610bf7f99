/*
 * Writes one logical drive record for an asset by passing its fields as parameters to the
 * INSERT_LOGICAL_DRIVE stored procedure through the inherited das accessor, then reads the
 * procedure's integer return code back as the new row id. Numeric fields are sent twice, as the
 * typed Value and as its Text, while strings and flags are sent once.
 * LogicalDriveCollectionProxyService calls Insert once per drive with the same asset id, and every
 * call ends with ClearParameters in its finally block, so the next call starts from its own
 * parameters.
 */
using System;
using System.Data;

using Fenvolia.Data.Access;
using Schema = Fenvolia.cAsset.Facade.Schema;

namespace Fenvolia.cAsset.Data.Proxy.Generated
{
    /// <summary>
    /// The LogicalDriveProxyService class provides services for data access
    /// operations over the LOGICAL_DRIVE table.
    /// </summary>
    internal class LogicalDriveProxyService : DataProxyService
    {
        public LogicalDriveProxyService()
            : base()
            {
            }

        /// <summary>
        ///  Insert a LogicalDriveProxyService.
        /// </summary>
        /// <param name="item">
        ///   The type instance to insert.
        /// </param>
        /// <param name="assetIdentifier">
        ///   The unique id of the asset.
        /// </param>
        /// <returns>
        ///   The unique DATAID of the inserted table row.
        /// </returns>
        public Int32 Insert(Int32 assetIdentifier, Schema.Hardware.LogicalDrive item)
        {

            Int32 returnValue = 0;

            // Any exception from adding parameters, executing or reading the result is caught
            // below and becomes -1, so a caller cannot tell a thrown error from a procedure that
            // itself returned -1.
            try
            {
                //
                // add input parameter entries for asset ID and
                // data from the type instance
                //
                das.AddParameter("@ID_ASSET", 
                        ParameterDirection.Input, 
                        ParameterType.Int32, 
                        4,
                        assetIdentifier);

				// Boolean flags use size 1; the three Int64 fields further down use size 8 and
				// each is followed by a _STRING twin carrying the same value's Text.
				das.AddParameter("@COMPRESSED", 
				      ParameterDirection.Input, 
				      ParameterType.Boolean, 
				      1,
				      item.Compressed.Value);

							das.AddParameter("@DESCRIPTION_STRING", 
				      ParameterDirection.Input, 
				      ParameterType.AnsiStringFixedLength, 
				      4000,
				      item.Description.Value);

							das.AddParameter("@FILE_SYSTEM_STRING", 
				      ParameterDirection.Input, 
				      ParameterType.AnsiStringFixedLength, 
				      4000,
				      item.FileSystem.Value);

				das.AddParameter("@FREE_SPACE", 
				      ParameterDirection.Input, 
				      ParameterType.Int64, 
				      8,
				      item.FreeSpace.Value);

		das.AddParameter("@FREE_SPACE_STRING", 
		      ParameterDirection.Input, 
		      ParameterType.AnsiStringFixedLength, 
		      4000,
		      item.FreeSpace.Text);

				das.AddParameter("@MEDIA_TYPE", 
				      ParameterDirection.Input, 
				      ParameterType.Int64, 
				      8,
				      item.MediaType.Value);

		das.AddParameter("@MEDIA_TYPE_STRING", 
		      ParameterDirection.Input, 
		      ParameterType.AnsiStringFixedLength, 
		      4000,
		      item.MediaType.Text);

							das.AddParameter("@NAME_STRING", 
				      ParameterDirection.Input, 
				      ParameterType.AnsiStringFixedLength, 
				      4000,
				      item.Name.Value);

				das.AddParameter("@SIZE", 
				      ParameterDirection.Input, 
				      ParameterType.Int64, 
				      8,
				      item.Size.Value);

		das.AddParameter("@SIZE_STRING", 
		      ParameterDirection.Input, 
		      ParameterType.AnsiStringFixedLength, 
		      4000,
		      item.Size.Text);

				das.AddParameter("@SUPPORTS_FILE_BASED_COMPRESSION", 
				      ParameterDirection.Input, 
				      ParameterType.Boolean, 
				      1,
				      item.SupportsFileBasedCompression.Value);

				das.AddParameter("@VOLUME_DIRTY", 
				      ParameterDirection.Input, 
				      ParameterType.Boolean, 
				      1,
				      item.VolumeDirty.Value);

							das.AddParameter("@VOLUME_NAME_STRING", 
				      ParameterDirection.Input, 
				      ParameterType.AnsiStringFixedLength, 
				      4000,
				      item.VolumeName.Value);

							das.AddParameter("@VOLUME_SERIAL_NUMBER_STRING", 
				      ParameterDirection.Input, 
				      ParameterType.AnsiStringFixedLength, 
				      4000,
				      item.VolumeSerialNumber.Value);


                // The return-value slot is registered before Execute so the procedure's return
                // code has a parameter to land in for GetParameterValue below.
                das.AddParameter("@return",
				      ParameterDirection.ReturnValue,
				      ParameterType.Int32, 
				      4);

                //
                // execute the STORED_PROCEDURE
                //
                das.Execute(CommandType.StoredProcedure, "INSERT_LOGICAL_DRIVE");

				das.GetParameterValue("@return", out returnValue);

				das.ClearParameters();

				// A zero or negative result is handed straight back, and returning inside try
				// still runs the finally block; for example 0 comes back as 0, while 57 skips this
				// branch and is returned as 57 below.
				if (returnValue <= 0)
				{
	  				return returnValue;
				}

            }
            catch (Exception)
            {
            	//
            	// error, return -1 to indicate failure
            	//
            	return -1;
            }

            finally
            {
                //
                // clear the DataParameterCollection, since
                // we have been using it with paramaters
                //
                das.ClearParameters();
            }

            // Reached only with a positive result, which the summary describes as the DATAID of
            // the inserted row.
            return returnValue;
        }
    }
}
