using System;
using System.Data;
using Fenvolia.Data.Access;
using Fenvolia.cAsset.Facade.Schema.Hardware;

namespace Fenvolia.cAsset.Data.Proxy.Generated
{
    /// <summary>
    /// Wraps the DataProxyService object for the PcmciaController object class.
    /// </summary>
    internal class PcmciaControllerProxyService : DataProxyService
    {
        #region Constructors

		/// <summary>
		/// Default constructor.
		/// </summary>
		public PcmciaControllerProxyService() : base()
		{
            ;
		}
        #endregion

		/// <summary>
		/// Inserts the PcmciaController record into the database.
		/// </summary>
		/// <param name="assetIdentifier">The identifier of the asset.</param>
		/// <param name="item">The item to be inserted.</param>
        /// <returns>The type's identifier.</returns>
        public int Insert(int assetIdentifier, PcmciaController item)
        {
            // Result: a positive identifier on success, the procedure's zero or negative value
            // unchanged, or -1 when anything throws.
            int id = 0;
            try
            {
                // Set up the parameters for the insert stored procedure.
                das.AddParameter("@ID_ASSET", ParameterDirection.Input, ParameterType.Int32, 4, assetIdentifier);
                das.AddParameter("@MANUFACTURER_STRING", ParameterDirection.Input, ParameterType.NChar, 4000, item.Manufacturer.Value);
                das.AddParameter("@NAME_STRING", ParameterDirection.Input, ParameterType.NChar, 4000, item.Name.Value);
                // Registers the procedure's RETURN value, which becomes the identifier read after
                // Execute.
                das.AddParameter("@return", ParameterDirection.ReturnValue, ParameterType.Int32, 4);
                das.Execute(CommandType.StoredProcedure, "INSERT_PCMCIA_CONTROLLER");
                das.GetParameterValue("@return", out id);
                das.ClearParameters();
                // Check for failure.
                if (id <= 0)
                {
                    return id;
                }
            }
            catch (Exception)
            {
                // Any exception is reduced to -1.
                return -1;
            }
            finally
            {
                // Runs whether or not the procedure threw, leaving das empty for the next insert.
                das.ClearParameters();
            }
            return id;
        }
    }
}
