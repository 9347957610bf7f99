/*
 * Saves a port connector for an asset in two stages: INSERT_PORT_CONNECTOR creates the parent row
 * and returns its identifier, then INSERT_PORT_CONNECTOR_CONNECTOR_TYPE runs once per value in
 * ConnectorType to link each connector type to that row. The parameter list on the inherited das
 * accessor is emptied between every call, and the parent identifier is what Insert returns.
 */
using System;
using System.Data;
using Fenvolia.Data.Access;
using Fenvolia.cAsset.Facade.Schema.Hardware;

namespace Fenvolia.cAsset.Data.Proxy.Generated
{
    /// <summary>
    /// Wraps the DataProxyService object for the PortConnector object class.
    /// </summary>
    internal class PortConnectorProxyService : DataProxyService
    {
        #region Constructors

		/// <summary>
		/// Default constructor.
		/// </summary>
		public PortConnectorProxyService() : base()
		{
            ;
		}
        #endregion

		/// <summary>
		/// Inserts the PortConnector record into the database.
		/// </summary>
		/// <param name="assetIdentifier">The identifier of the asset.</param>
		/// <param name="item">The item to be inserted.</param>
        /// <returns>The type's identifier.</returns>
        public int Insert(int assetIdentifier, PortConnector item)
        {
            int id = 0;
            try
            {
                // Set up the parameters for the insert stored procedure.
                das.AddParameter("@ID_ASSET", ParameterDirection.Input, ParameterType.Int32, 4, assetIdentifier);
                das.AddParameter("@PORT_TYPE", ParameterDirection.Input, ParameterType.Int32, 4, item.PortType.Value);
                das.AddParameter("@PORT_TYPE_STRING", ParameterDirection.Input, ParameterType.NChar, 4000, item.PortType.Text);
                das.AddParameter("@EXTERNAL_REFERENCE_DESIGNATOR_STRING", ParameterDirection.Input, ParameterType.NChar, 4000, item.ExternalReferenceDesignator.Value);
                das.AddParameter("@return", ParameterDirection.ReturnValue, ParameterType.Int32, 4);
                das.Execute(CommandType.StoredProcedure, "INSERT_PORT_CONNECTOR");
                das.GetParameterValue("@return", out id);
                // Clearing before the loop leaves an empty list, so @ID_ASSET can be added again
                // for each child call.
                das.ClearParameters();
                // Check for failure.
                if (id <= 0)
                {
                    return id;
                }
                // The property's Value is cast to a ushort array; an empty array adds no child
                // rows, and a failed cast lands in the catch and yields -1.
                foreach (ushort value in (ushort[]) item.ConnectorType.Value)
                {
                    // The same raw value is given to both the Int32 and the NChar parameter.
                    das.AddParameter("@CONNECTOR_TYPE", ParameterDirection.Input, ParameterType.Int32, 4, value);
                    das.AddParameter("@CONNECTOR_TYPE_STRING", ParameterDirection.Input, ParameterType.NChar, 4000, value);
                    das.AddParameter("@ID_PORT_CONNECTOR", ParameterDirection.Input, ParameterType.Int32, 4, id);
                    das.AddParameter("@ID_ASSET", ParameterDirection.Input, ParameterType.Int32, 4, assetIdentifier);
                    // The child procedure's return status is not read, so only exceptions count as
                    // failure in this loop.
                    das.Execute(CommandType.StoredProcedure, "INSERT_PORT_CONNECTOR_CONNECTOR_TYPE");
                    das.ClearParameters();
                }
            }
            catch (Exception)
            {
                return -1;
            }
            finally
            {
                das.ClearParameters();
            }
            return id;
        }
    }
}
