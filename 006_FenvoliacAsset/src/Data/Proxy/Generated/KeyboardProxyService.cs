using System;
using System.Data;

using Fenvolia.Data.Access;
using Schema = Fenvolia.cAsset.Facade.Schema;

namespace Fenvolia.cAsset.Data.Proxy.Generated
{
    /// <summary>
    /// The KeyboardProxyService class provides services for data access
    /// operations over the KEYBOARD table.
    /// </summary>
    internal class KeyboardProxyService : DataProxyService
    {
        public KeyboardProxyService()
            : base()
            {
            }

        /// <summary>
        ///  Insert a KeyboardProxyService.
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
        public Int32 Insert(Int32 assetIdentifier, Schema.Hardware.Keyboard item)
        {

            // Holds the procedure's return value once read; a positive value is the new KEYBOARD
            // row id.
            Int32 returnValue = 0;

            // A null item or field throws inside this block and the catch reports it as -1;
            // nothing is rethrown.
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

								das.AddParameter("@DESCRIPTION_STRING", 
				      ParameterDirection.Input, 
				      ParameterType.AnsiStringFixedLength, 
				      4000,
				      item.Description.Value);

							das.AddParameter("@NAME_STRING", 
				      ParameterDirection.Input, 
				      ParameterType.AnsiStringFixedLength, 
				      4000,
				      item.Name.Value);

							das.AddParameter("@PNP_DEVICE_ID_STRING", 
				      ParameterDirection.Input, 
				      ParameterType.AnsiStringFixedLength, 
				      4000,
				      item.PNPDeviceID.Value);

							das.AddParameter("@STATUS_STRING", 
				      ParameterDirection.Input, 
				      ParameterType.AnsiStringFixedLength, 
				      4000,
				      item.Status.Value);


                // Added before Execute so the procedure's return value can be read back after it
                // runs.
                das.AddParameter("@return",
				      ParameterDirection.ReturnValue,
				      ParameterType.Int32, 
				      4);

                //
                // execute the STORED_PROCEDURE
                //
                das.Execute(CommandType.StoredProcedure, "INSERT_KEYBOARD");

				das.GetParameterValue("@return", out returnValue);

				// Cleared here so an early return leaves no parameters behind; the finally clears
				// again on the exception path.
				das.ClearParameters();

				// 0 and negative results pass through as is, so callers must treat any value below
				// 1 as failure.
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

            return returnValue;
        }
    }
}
