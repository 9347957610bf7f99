using System;
using System.Data;
using Fenvolia.Data.Access;
using Fenvolia.cAsset.Facade.Schema.Hardware;

namespace Fenvolia.cAsset.Data.Proxy.Generated
{
    /// <summary>
    /// Wraps the DataProxyService object for the ParallelPort object class.
    /// </summary>
    internal class ParallelPortProxyService : DataProxyService
    {
        #region Constructors

		/// <summary>
		/// Default constructor.
		/// </summary>
		public ParallelPortProxyService() : base()
		{
            ;
		}
        #endregion

		/// <summary>
		/// Inserts the ParallelPort record into the database.
		/// </summary>
		/// <param name="assetIdentifier">The identifier of the asset.</param>
		/// <param name="item">The item to be inserted.</param>
        /// <returns>The type's identifier.</returns>
        public int Insert(int assetIdentifier, ParallelPort item)
        {
            // Returns the new identifier when positive, the procedure's own zero or negative
            // result otherwise, and -1 on any exception.
            int id = 0;
            try
            {
                // Set up the parameters for the insert stored procedure.
                das.AddParameter("@ID_ASSET", ParameterDirection.Input, ParameterType.Int32, 4, assetIdentifier);
                // Text fields go as NChar sized 4000, with .Value passed unchanged.
                das.AddParameter("@DESCRIPTION_STRING", ParameterDirection.Input, ParameterType.NChar, 4000, item.Description.Value);
                das.AddParameter("@DEVICE_ID_STRING", ParameterDirection.Input, ParameterType.NChar, 4000, item.DeviceID.Value);
                das.AddParameter("@NAME_STRING", ParameterDirection.Input, ParameterType.NChar, 4000, item.Name.Value);
                das.AddParameter("@STATUS_STRING", ParameterDirection.Input, ParameterType.NChar, 4000, item.Status.Value);
                das.AddParameter("@return", ParameterDirection.ReturnValue, ParameterType.Int32, 4);
                das.Execute(CommandType.StoredProcedure, "INSERT_PARALLEL_PORT");
                // Read only after Execute; the ReturnValue parameter registered above carries the
                // procedure's RETURN.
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
                // Every exception becomes -1, and its details are dropped.
                return -1;
            }
            finally
            {
                // Clears on every path, so a throw midway leaves no parameters on das for the next
                // call.
                das.ClearParameters();
            }
            return id;
        }
    }
}
