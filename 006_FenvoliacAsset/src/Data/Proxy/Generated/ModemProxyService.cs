using System;
using System.Data;

using Fenvolia.Data.Access;
using Schema = Fenvolia.cAsset.Facade.Schema;

namespace Fenvolia.cAsset.Data.Proxy.Generated
{
    /// <summary>
    /// The ModemProxyService class provides services for data access
    /// operations over the MODEM table.
    /// </summary>
    internal class ModemProxyService : DataProxyService
    {
        public ModemProxyService()
            : base()
            {
            }

        /// <summary>
        ///  Insert a ModemProxyService.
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
        public Int32 Insert(Int32 assetIdentifier, Schema.Hardware.Modem item)
        {

            // Receives the procedure's return value; a positive value is the new MODEM row id.
            Int32 returnValue = 0;

            // Exceptions from this block, such as a null field on item, are caught below and
            // returned as -1.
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

							das.AddParameter("@ATTACHED_TO_STRING", 
				      ParameterDirection.Input, 
				      ParameterType.AnsiStringFixedLength, 
				      4000,
				      item.AttachedTo.Value);

							das.AddParameter("@DESCRIPTION_STRING", 
				      ParameterDirection.Input, 
				      ParameterType.AnsiStringFixedLength, 
				      4000,
				      item.Description.Value);

							das.AddParameter("@DEVICE_TYPE_STRING", 
				      ParameterDirection.Input, 
				      ParameterType.AnsiStringFixedLength, 
				      4000,
				      item.DeviceType.Value);

				// If DriverDate.Value cannot be cast to DateTime, the exception lands in the catch
				// and no modem row is written.
				AddInputParameter("@DRIVER_DATE", 
				      (DateTime)item.DriverDate.Value, 
				      new DateTime(1900, 1, 1));

							das.AddParameter("@MODEL_STRING", 
				      ParameterDirection.Input, 
				      ParameterType.AnsiStringFixedLength, 
				      4000,
				      item.Model.Value);

							das.AddParameter("@NAME_STRING", 
				      ParameterDirection.Input, 
				      ParameterType.AnsiStringFixedLength, 
				      4000,
				      item.Name.Value);

							das.AddParameter("@PROVIDER_NAME_STRING", 
				      ParameterDirection.Input, 
				      ParameterType.AnsiStringFixedLength, 
				      4000,
				      item.ProviderName.Value);

							das.AddParameter("@STATUS_STRING", 
				      ParameterDirection.Input, 
				      ParameterType.AnsiStringFixedLength, 
				      4000,
				      item.Status.Value);


                // Added before Execute so the return value can be read once the procedure has run.
                das.AddParameter("@return",
				      ParameterDirection.ReturnValue,
				      ParameterType.Int32, 
				      4);

                //
                // execute the STORED_PROCEDURE
                //
                das.Execute(CommandType.StoredProcedure, "INSERT_MODEM");

				das.GetParameterValue("@return", out returnValue);

				// Cleared before the early return so this instance starts the next Insert with no
				// parameters.
				das.ClearParameters();

				// 0 and negative results are returned unchanged, apart from the -1 produced by the
				// catch.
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
