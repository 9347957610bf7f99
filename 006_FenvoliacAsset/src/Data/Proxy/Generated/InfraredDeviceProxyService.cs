using System;
using System.Data;

using Fenvolia.Data.Access;
using Schema = Fenvolia.cAsset.Facade.Schema;

namespace Fenvolia.cAsset.Data.Proxy.Generated
{
    /// <summary>
    /// The InfraredDeviceProxyService class provides services for data access
    /// operations over the INFRARED_DEVICE table.
    /// </summary>
    internal class InfraredDeviceProxyService : DataProxyService
    {
        public InfraredDeviceProxyService()
            : base()
            {
            }

        /// <summary>
        ///  Insert a InfraredDeviceProxyService.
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
        public Int32 Insert(Int32 assetIdentifier, Schema.Hardware.InfraredDevice item)
        {

            // Overwritten by the procedure's return value; on success that value, the new row id,
            // is what the method returns.
            Int32 returnValue = 0;

            // Any exception in this block, including a null item or a null field on it, is caught
            // below and turned into -1.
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

							das.AddParameter("@MANUFACTURER_STRING", 
				      ParameterDirection.Input, 
				      ParameterType.AnsiStringFixedLength, 
				      4000,
				      item.Manufacturer.Value);

							das.AddParameter("@NAME_STRING", 
				      ParameterDirection.Input, 
				      ParameterType.AnsiStringFixedLength, 
				      4000,
				      item.Name.Value);

				// ProtocolSupported goes in twice: its Value as a 4-byte Int32 and its Text in the
				// _STRING parameter.
				das.AddParameter("@PROTOCOL_SUPPORTED", 
				      ParameterDirection.Input, 
				      ParameterType.Int32, 
				      4,
				      item.ProtocolSupported.Value);

		das.AddParameter("@PROTOCOL_SUPPORTED_STRING", 
		      ParameterDirection.Input, 
		      ParameterType.AnsiStringFixedLength, 
		      4000,
		      item.ProtocolSupported.Text);

							das.AddParameter("@STATUS_STRING", 
				      ParameterDirection.Input, 
				      ParameterType.AnsiStringFixedLength, 
				      4000,
				      item.Status.Value);


                // Must be added before Execute, or the new row id cannot be read back afterwards.
                das.AddParameter("@return",
				      ParameterDirection.ReturnValue,
				      ParameterType.Int32, 
				      4);

                //
                // execute the STORED_PROCEDURE
                //
                das.Execute(CommandType.StoredProcedure, "INSERT_INFRARED_DEVICE");

				das.GetParameterValue("@return", out returnValue);

				das.ClearParameters();

				// Zero or a negative result from the procedure is returned unchanged rather than
				// mapped to -1.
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
