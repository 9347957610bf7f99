/*
 * Writes one network adapter configuration row and then its list-valued properties. Insert first
 * sends the scalar fields, together with the owning adapter's row id and the asset id, to
 * INSERT_NETWORK_ADAPTER_CONFIGURATION and takes a positive return code as the new configuration
 * id. That id is reused as @ID_NETWORK_ADAPTER_CONFIGURATION in seven loops, one per array
 * property, each running its own child procedure once per element. All calls share the inherited
 * das parameter collection, so it is cleared after each execution before the next set is added.
 * NetworkAdapterProxyService calls this right after inserting the adapter row and passes that
 * row's id.
 */
using System;
using System.Data;

using Fenvolia.Data.Access;
using Schema = Fenvolia.cAsset.Facade.Schema;

namespace Fenvolia.cAsset.Data.Proxy.Generated
{
    /// <summary>
    /// The NetworkAdapterConfigurationProxyService class provides services for data access
    /// operations over the NETWORK_ADAPTER_CONFIGURATION table.
    /// </summary>
    internal class NetworkAdapterConfigurationProxyService : DataProxyService
    {
        public NetworkAdapterConfigurationProxyService()
            : base()
            {
            }

        /// <summary>
        ///  Insert a NetworkAdapterConfigurationProxyService.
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
        public Int32 Insert(
			Int32 containingTypeIdentifier, 
			Schema.Hardware.NetworkAdapterConfiguration item, 
			Int32 assetIdentifier)
        {

            // Stays 0 until the main procedure's return code is read; from then on it is the
            // parent id for every list row below.
            Int32 returnValue = 0;

            // One try covers the main insert and every list insert, so an exception in any of them
            // returns -1 even though the configuration row and earlier list rows may already be
            // written.
            try
            {
                // This row carries two foreign keys: the adapter row id passed in as
                // containingTypeIdentifier, added first, and the asset id added after it.
                das.AddParameter(
					"@ID_NETWORK_ADAPTER",
					ParameterDirection.Input,
					ParameterType.Int32,
					4,
					containingTypeIdentifier);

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

				// Boolean flags are sent once with size 1; string fields are sent once as
				// fixed-length ANSI with size 4000.
				das.AddParameter("@DHCP_ENABLED", 
				      ParameterDirection.Input, 
				      ParameterType.Boolean, 
				      1,
				      item.DhcpEnabled.Value);

				// Date fields go through the inherited AddInputParameter helper instead of
				// das.AddParameter, with 1 January 1900 passed as its third argument; the unboxing
				// cast to DateTime throws if Value is null or another type, which ends in -1.
				AddInputParameter("@DHCP_LEASE_EXPIRES", 
				      (DateTime)item.DhcpLeaseExpires.Value, 
				      new DateTime(1900, 1, 1));

				AddInputParameter("@DHCP_LEASE_OBTAINED", 
				      (DateTime)item.DhcpLeaseObtained.Value, 
				      new DateTime(1900, 1, 1));

							das.AddParameter("@DHCP_SERVER_STRING", 
				      ParameterDirection.Input, 
				      ParameterType.AnsiStringFixedLength, 
				      4000,
				      item.DhcpServer.Value);

							das.AddParameter("@DNS_DOMAIN_STRING", 
				      ParameterDirection.Input, 
				      ParameterType.AnsiStringFixedLength, 
				      4000,
				      item.DnsDomain.Value);

				das.AddParameter("@DNS_ENABLED_FOR_WINS_RESOLUTION", 
				      ParameterDirection.Input, 
				      ParameterType.Boolean, 
				      1,
				      item.DnsEnabledForWinsResolution.Value);

							das.AddParameter("@DNS_HOST_NAME_STRING", 
				      ParameterDirection.Input, 
				      ParameterType.AnsiStringFixedLength, 
				      4000,
				      item.DnsHostName.Value);

				das.AddParameter("@FULL_DNS_REGISTRATION_ENABLED", 
				      ParameterDirection.Input, 
				      ParameterType.Boolean, 
				      1,
				      item.FullDnsRegistrationEnabled.Value);

				// The one Int32 scalar here is sent twice, as the value and as its Text in
				// @IP_CONNECTION_METRIC_STRING.
				das.AddParameter("@IP_CONNECTION_METRIC", 
				      ParameterDirection.Input, 
				      ParameterType.Int32, 
				      4,
				      item.IpConnectionMetric.Value);

		das.AddParameter("@IP_CONNECTION_METRIC_STRING", 
		      ParameterDirection.Input, 
		      ParameterType.AnsiStringFixedLength, 
		      4000,
		      item.IpConnectionMetric.Text);

				das.AddParameter("@IP_ENABLED", 
				      ParameterDirection.Input, 
				      ParameterType.Boolean, 
				      1,
				      item.IpEnabled.Value);

				das.AddParameter("@IP_FILTER_SECURITY_ENABLED", 
				      ParameterDirection.Input, 
				      ParameterType.Boolean, 
				      1,
				      item.IpFilterSecurityEnabled.Value);

				das.AddParameter("@IP_USE_ZERO_BROADCAST", 
				      ParameterDirection.Input, 
				      ParameterType.Boolean, 
				      1,
				      item.IpUseZeroBroadcast.Value);

							das.AddParameter("@SERVICE_NAME_STRING", 
				      ParameterDirection.Input, 
				      ParameterType.AnsiStringFixedLength, 
				      4000,
				      item.ServiceName.Value);

				das.AddParameter("@WINS_ENABLE_LM_HOSTS_LOOKUP", 
				      ParameterDirection.Input, 
				      ParameterType.Boolean, 
				      1,
				      item.WinsEnableLmHostsLookup.Value);

							das.AddParameter("@WINS_HOST_LOOKUP_FILE_STRING", 
				      ParameterDirection.Input, 
				      ParameterType.AnsiStringFixedLength, 
				      4000,
				      item.WinsHostLookupFile.Value);

							das.AddParameter("@WINS_PRIMARY_SERVER_STRING", 
				      ParameterDirection.Input, 
				      ParameterType.AnsiStringFixedLength, 
				      4000,
				      item.WinsPrimaryServer.Value);

							das.AddParameter("@WINS_SCOPE_ID_STRING", 
				      ParameterDirection.Input, 
				      ParameterType.AnsiStringFixedLength, 
				      4000,
				      item.WinsScopeId.Value);

							das.AddParameter("@WINS_SECONDARY_SERVER_STRING", 
				      ParameterDirection.Input, 
				      ParameterType.AnsiStringFixedLength, 
				      4000,
				      item.WinsSecondaryServer.Value);


                // Registered before Execute so the main procedure's return code can be read back
                // below.
                das.AddParameter("@return",
				      ParameterDirection.ReturnValue,
				      ParameterType.Int32, 
				      4);

                //
                // execute the STORED_PROCEDURE
                //
                das.Execute(CommandType.StoredProcedure, "INSERT_NETWORK_ADAPTER_CONFIGURATION");

				das.GetParameterValue("@return", out returnValue);

				das.ClearParameters();

				// A result of 0 or less stops here, before any list rows, because there is no
				// configuration id to attach them to.
				if (returnValue <= 0)
				{
	  				return returnValue;
				}

				//
				// next section is for secondary table data (list)
				//
					string[] collection = 
						(string[])item.DefaultIpGateway.Value;

                    // If DefaultIpGateway.Value is null the foreach throws and the method returns
                    // -1; an empty array simply writes no gateway rows, and each element causes
                    // one child procedure call.
                    foreach (string collectionType in collection)
					{

					das.AddParameter("@DEFAULT_IP_GATEWAY_STRING", 
							  ParameterDirection.Input, 
							  ParameterType.AnsiStringFixedLength, 
							  4000,
							  collectionType);


					// returnValue is the configuration id from the main insert; for example with
					// id 12 and two gateway strings, the child procedure runs twice and both rows
					// get 12.
					das.AddParameter("@ID_NETWORK_ADAPTER_CONFIGURATION",
							ParameterDirection.Input,
							ParameterType.Int32,
							4,
							returnValue);

					// @ID_ASSET is added again on every pass because the collection was cleared
					// after the main insert and after each earlier element.
					das.AddParameter("@ID_ASSET", 
									ParameterDirection.Input, 
									ParameterType.Int32, 
									4,
									assetIdentifier);


					// No return slot is registered for the list procedures, so their results are
					// never read; only an exception marks a failure.
					das.Execute(
					  CommandType.StoredProcedure, 
					  "INSERT_NETWORK_ADAPTER_CONFIGURATION_DEFAULT_IP_GATEWAY");

					// Clearing before the next element keeps the three parameter names above from
					// being added a second time to the same collection.
					das.ClearParameters();

					
					}
				//
				// next section is for secondary table data (list)
				//
					string[] collection1 = 
						(string[])item.DnsServerSearchOrder.Value;

                    // DNS server search order follows the same per-element pattern, one
                    // INSERT_..._DNS_SERVER_SEARCH_ORDER call per string, in array order.
                    foreach (string collectionType in collection1)
					{

					das.AddParameter("@DNS_SERVER_SEARCH_ORDER_STRING", 
							  ParameterDirection.Input, 
							  ParameterType.AnsiStringFixedLength, 
							  4000,
							  collectionType);


					das.AddParameter("@ID_NETWORK_ADAPTER_CONFIGURATION",
							ParameterDirection.Input,
							ParameterType.Int32,
							4,
							returnValue);

					das.AddParameter("@ID_ASSET", 
									ParameterDirection.Input, 
									ParameterType.Int32, 
									4,
									assetIdentifier);


					das.Execute(
					  CommandType.StoredProcedure, 
					  "INSERT_NETWORK_ADAPTER_CONFIGURATION_DNS_SERVER_SEARCH_ORDER");

					das.ClearParameters();

					
					}
				//
				// next section is for secondary table data (list)
				//
					UInt16[] collection2 = 
						(UInt16[])item.GatewayCostMetric.Value;

                    // GatewayCostMetric is the only list cast to UInt16[]; a null or differently
                    // typed value throws here and ends in -1.
                    foreach (UInt16 collectionType in collection2)
					{

					// Each cost is sent as Int32, which holds the whole UInt16 range of 0 to
					// 65535, and is added again below as the _STRING parameter.
					das.AddParameter("@GATEWAY_COST_METRIC", 
							  ParameterDirection.Input, 
							  ParameterType.Int32, 
							  4,
							  collectionType);

					das.AddParameter("@GATEWAY_COST_METRIC_STRING", 
							  ParameterDirection.Input, 
							  ParameterType.AnsiStringFixedLength, 
							  4000,
							  collectionType);


					das.AddParameter("@ID_NETWORK_ADAPTER_CONFIGURATION",
							ParameterDirection.Input,
							ParameterType.Int32,
							4,
							returnValue);

					das.AddParameter("@ID_ASSET", 
									ParameterDirection.Input, 
									ParameterType.Int32, 
									4,
									assetIdentifier);


					das.Execute(
					  CommandType.StoredProcedure, 
					  "INSERT_NETWORK_ADAPTER_CONFIGURATION_GATEWAY_COST_METRIC");

					das.ClearParameters();

					
					}
				//
				// next section is for secondary table data (list)
				//
					string[] collection3 = 
						(string[])item.IpAddress.Value;

                    // IP addresses are written one row per string; the later IpSubnet loop is
                    // separate, so nothing in this method pairs an address with its subnet.
                    foreach (string collectionType in collection3)
					{

					das.AddParameter("@IP_ADDRESS_STRING", 
							  ParameterDirection.Input, 
							  ParameterType.AnsiStringFixedLength, 
							  4000,
							  collectionType);


					das.AddParameter("@ID_NETWORK_ADAPTER_CONFIGURATION",
							ParameterDirection.Input,
							ParameterType.Int32,
							4,
							returnValue);

					das.AddParameter("@ID_ASSET", 
									ParameterDirection.Input, 
									ParameterType.Int32, 
									4,
									assetIdentifier);


					das.Execute(
					  CommandType.StoredProcedure, 
					  "INSERT_NETWORK_ADAPTER_CONFIGURATION_IP_ADDRESS");

					das.ClearParameters();

					
					}
				//
				// next section is for secondary table data (list)
				//
					string[] collection4 = 
						(string[])item.IpSecPermitIpProtocols.Value;

                    // The three IpSec permit lists, protocols, TCP ports and UDP ports, each run
                    // their own child procedure with the same three parameters.
                    foreach (string collectionType in collection4)
					{

					das.AddParameter("@IP_SEC_PERMIT_IP_PROTOCOLS_STRING", 
							  ParameterDirection.Input, 
							  ParameterType.AnsiStringFixedLength, 
							  4000,
							  collectionType);


					das.AddParameter("@ID_NETWORK_ADAPTER_CONFIGURATION",
							ParameterDirection.Input,
							ParameterType.Int32,
							4,
							returnValue);

					das.AddParameter("@ID_ASSET", 
									ParameterDirection.Input, 
									ParameterType.Int32, 
									4,
									assetIdentifier);


					das.Execute(
					  CommandType.StoredProcedure, 
					  "INSERT_NETWORK_ADAPTER_CONFIGURATION_IP_SEC_PERMIT_IP_PROTOCOLS");

					das.ClearParameters();

					
					}
				//
				// next section is for secondary table data (list)
				//
					string[] collection5 = 
						(string[])item.IpSecPermitTcpPorts.Value;

                    foreach (string collectionType in collection5)
					{

					das.AddParameter("@IP_SEC_PERMIT_TCP_PORTS_STRING", 
							  ParameterDirection.Input, 
							  ParameterType.AnsiStringFixedLength, 
							  4000,
							  collectionType);


					das.AddParameter("@ID_NETWORK_ADAPTER_CONFIGURATION",
							ParameterDirection.Input,
							ParameterType.Int32,
							4,
							returnValue);

					das.AddParameter("@ID_ASSET", 
									ParameterDirection.Input, 
									ParameterType.Int32, 
									4,
									assetIdentifier);


					das.Execute(
					  CommandType.StoredProcedure, 
					  "INSERT_NETWORK_ADAPTER_CONFIGURATION_IP_SEC_PERMIT_TCP_PORTS");

					das.ClearParameters();

					
					}
				//
				// next section is for secondary table data (list)
				//
					string[] collection6 = 
						(string[])item.IpSecPermitUdpPorts.Value;

                    foreach (string collectionType in collection6)
					{

					das.AddParameter("@IP_SEC_PERMIT_UDP_PORTS_STRING", 
							  ParameterDirection.Input, 
							  ParameterType.AnsiStringFixedLength, 
							  4000,
							  collectionType);


					das.AddParameter("@ID_NETWORK_ADAPTER_CONFIGURATION",
							ParameterDirection.Input,
							ParameterType.Int32,
							4,
							returnValue);

					das.AddParameter("@ID_ASSET", 
									ParameterDirection.Input, 
									ParameterType.Int32, 
									4,
									assetIdentifier);


					das.Execute(
					  CommandType.StoredProcedure, 
					  "INSERT_NETWORK_ADAPTER_CONFIGURATION_IP_SEC_PERMIT_UDP_PORTS");

					das.ClearParameters();

					
					}
				//
				// next section is for secondary table data (list)
				//
					string[] collection7 = 
						(string[])item.IpSubnet.Value;

                    // IpSubnet is the last list; if it throws, every earlier list has already been
                    // written and the method still returns -1.
                    foreach (string collectionType in collection7)
					{

					das.AddParameter("@IP_SUBNET_STRING", 
							  ParameterDirection.Input, 
							  ParameterType.AnsiStringFixedLength, 
							  4000,
							  collectionType);


					das.AddParameter("@ID_NETWORK_ADAPTER_CONFIGURATION",
							ParameterDirection.Input,
							ParameterType.Int32,
							4,
							returnValue);

					das.AddParameter("@ID_ASSET", 
									ParameterDirection.Input, 
									ParameterType.Int32, 
									4,
									assetIdentifier);


					das.Execute(
					  CommandType.StoredProcedure, 
					  "INSERT_NETWORK_ADAPTER_CONFIGURATION_IP_SUBNET");

					das.ClearParameters();

					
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

            // Reached after all seven lists are written and returns the configuration id, which
            // NetworkAdapterProxyService ignores.
            return returnValue;
        }
    }
}
