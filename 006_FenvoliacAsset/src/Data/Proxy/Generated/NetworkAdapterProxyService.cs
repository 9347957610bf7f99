/*
 * Writes one network adapter for an asset and then its configuration. Insert sends the adapter's
 * scalar fields to INSERT_NETWORK_ADAPTER, reads the new row id from the return code, and only
 * when that id is positive passes it with the asset id to NetworkAdapterConfigurationProxyService,
 * which writes the configuration row and its list tables. NetworkAdapterCollectionProxyService
 * calls Insert once per adapter under the same asset id.
 */
using System;
using System.Data;

using Fenvolia.Data.Access;
using Schema = Fenvolia.cAsset.Facade.Schema;

namespace Fenvolia.cAsset.Data.Proxy.Generated
{
    /// <summary>
    /// The NetworkAdapterProxyService class provides services for data access
    /// operations over the NETWORK_ADAPTER table.
    /// </summary>
    internal class NetworkAdapterProxyService : DataProxyService
    {
        public NetworkAdapterProxyService()
            : base()
            {
            }

        /// <summary>
        ///  Insert a NetworkAdapterProxyService.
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
        public Int32 Insert(Int32 assetIdentifier, Schema.Hardware.NetworkAdapter item)
        {

            // Holds the adapter row id once read; it is also the value handed to the configuration
            // service.
            Int32 returnValue = 0;

            // The outer catch also covers the nested configuration insert, although that service
            // catches exceptions inside its own Insert and reports them as -1.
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

							das.AddParameter("@TYPE_STRING", 
				      ParameterDirection.Input, 
				      ParameterType.AnsiStringFixedLength, 
				      4000,
				      item.Type.Value);

				das.AddParameter("@AUTO_SENSE", 
				      ParameterDirection.Input, 
				      ParameterType.Boolean, 
				      1,
				      item.AutoSense.Value);

				// Enumerated and numeric fields are sent twice, as the typed Value and as Text in
				// a matching _STRING parameter; Availability and NetConnectionStatus use Int32
				// with size 4.
				das.AddParameter("@AVAILABILITY", 
				      ParameterDirection.Input, 
				      ParameterType.Int32, 
				      4,
				      item.Availability.Value);

		das.AddParameter("@AVAILABILITY_STRING", 
		      ParameterDirection.Input, 
		      ParameterType.AnsiStringFixedLength, 
		      4000,
		      item.Availability.Text);

				// ConfigManagerErrorCode, MaxSpeed, PowerManagementCapabilities and Speed use
				// Int64 with size 8.
				das.AddParameter("@CONFIG_MANAGER_ERROR_CODE", 
				      ParameterDirection.Input, 
				      ParameterType.Int64, 
				      8,
				      item.ConfigManagerErrorCode.Value);

		das.AddParameter("@CONFIG_MANAGER_ERROR_CODE_STRING", 
		      ParameterDirection.Input, 
		      ParameterType.AnsiStringFixedLength, 
		      4000,
		      item.ConfigManagerErrorCode.Text);

							das.AddParameter("@DESCRIPTION_STRING", 
				      ParameterDirection.Input, 
				      ParameterType.AnsiStringFixedLength, 
				      4000,
				      item.Description.Value);

							das.AddParameter("@MAC_ADDRESS_STRING", 
				      ParameterDirection.Input, 
				      ParameterType.AnsiStringFixedLength, 
				      4000,
				      item.MacAddress.Value);

							das.AddParameter("@MANUFACTURER_STRING", 
				      ParameterDirection.Input, 
				      ParameterType.AnsiStringFixedLength, 
				      4000,
				      item.Manufacturer.Value);

				das.AddParameter("@MAX_SPEED", 
				      ParameterDirection.Input, 
				      ParameterType.Int64, 
				      8,
				      item.MaxSpeed.Value);

		das.AddParameter("@MAX_SPEED_STRING", 
		      ParameterDirection.Input, 
		      ParameterType.AnsiStringFixedLength, 
		      4000,
		      item.MaxSpeed.Text);

							das.AddParameter("@NAME_STRING", 
				      ParameterDirection.Input, 
				      ParameterType.AnsiStringFixedLength, 
				      4000,
				      item.Name.Value);

							das.AddParameter("@NET_CONNECTION_ID_STRING", 
				      ParameterDirection.Input, 
				      ParameterType.AnsiStringFixedLength, 
				      4000,
				      item.NetConnectionID.Value);

				das.AddParameter("@NET_CONNECTION_STATUS", 
				      ParameterDirection.Input, 
				      ParameterType.Int32, 
				      4,
				      item.NetConnectionStatus.Value);

		das.AddParameter("@NET_CONNECTION_STATUS_STRING", 
		      ParameterDirection.Input, 
		      ParameterType.AnsiStringFixedLength, 
		      4000,
		      item.NetConnectionStatus.Text);

				das.AddParameter("@POWER_MANAGEMENT_CAPABILITIES", 
				      ParameterDirection.Input, 
				      ParameterType.Int64, 
				      8,
				      item.PowerManagementCapabilities.Value);

		das.AddParameter("@POWER_MANAGEMENT_CAPABILITIES_STRING", 
		      ParameterDirection.Input, 
		      ParameterType.AnsiStringFixedLength, 
		      4000,
		      item.PowerManagementCapabilities.Text);

							das.AddParameter("@PRODUCT_NAME_STRING", 
				      ParameterDirection.Input, 
				      ParameterType.AnsiStringFixedLength, 
				      4000,
				      item.ProductName.Value);

				das.AddParameter("@SPEED", 
				      ParameterDirection.Input, 
				      ParameterType.Int64, 
				      8,
				      item.Speed.Value);

		das.AddParameter("@SPEED_STRING", 
		      ParameterDirection.Input, 
		      ParameterType.AnsiStringFixedLength, 
		      4000,
		      item.Speed.Text);


                // Registered before Execute so the adapter procedure's return code can be read
                // back as the row id.
                das.AddParameter("@return",
				      ParameterDirection.ReturnValue,
				      ParameterType.Int32, 
				      4);

                //
                // execute the STORED_PROCEDURE
                //
                das.Execute(CommandType.StoredProcedure, "INSERT_NETWORK_ADAPTER");

				das.GetParameterValue("@return", out returnValue);

				das.ClearParameters();

				// On 0 or less there is no adapter id, so the configuration is skipped and the
				// code is returned as is.
				if (returnValue <= 0)
				{
	  				return returnValue;
				}

            // 
            // process containing type
            //
				NetworkAdapterConfigurationProxyService
				  networkAdapterConfigurationProxyService =
				  new NetworkAdapterConfigurationProxyService();

				// try/finally disposes the configuration service whether its Insert returns or
				// throws; a thrown exception then reaches the outer catch and becomes -1.
				try
				{
					// returnValue is the adapter row id, sent on as @ID_NETWORK_ADAPTER; this
					// call's own result is discarded, so a -1 there still leaves this method
					// returning the adapter id.
					networkAdapterConfigurationProxyService.Insert(
					  returnValue, 
					  item.Configuration, 
					  assetIdentifier);
				}
				finally
				{
					if(networkAdapterConfigurationProxyService != null)
					{
						networkAdapterConfigurationProxyService.Dispose();
					}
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

            // Returns the positive adapter id whether or not the configuration and its lists were
            // written.
            return returnValue;
        }
    }
}
