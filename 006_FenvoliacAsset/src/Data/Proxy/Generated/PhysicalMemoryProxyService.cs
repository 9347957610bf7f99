/*
 * Stores one physical memory module for an asset by adding its fields as parameters on the
 * inherited das accessor, running INSERT_PHYSICAL_MEMORY and returning the procedure's return
 * status as the new row's identifier. Numeric properties are sent twice, once as the raw number
 * and once as their Text form, so the database gets both the code and its readable rendering.
 * Nonpositive statuses come back unchanged, exceptions become -1, and the finally block clears the
 * parameters on every path.
 */
using System;
using System.Data;
using Fenvolia.Data.Access;
using Fenvolia.cAsset.Facade.Schema.Hardware;

namespace Fenvolia.cAsset.Data.Proxy.Generated
{
    /// <summary>
    /// Wraps the DataProxyService object for the PhysicalMemory object class.
    /// </summary>
    internal class PhysicalMemoryProxyService : DataProxyService
    {
        #region Constructors

		/// <summary>
		/// Default constructor.
		/// </summary>
		public PhysicalMemoryProxyService() : base()
		{
            // Setup lives in DataProxyService; this constructor adds nothing.
            ;
		}
        #endregion

		/// <summary>
		/// Inserts the PhysicalMemory record into the database.
		/// </summary>
		/// <param name="assetIdentifier">The identifier of the asset.</param>
		/// <param name="item">The item to be inserted.</param>
        /// <returns>The type's identifier.</returns>
        public int Insert(int assetIdentifier, PhysicalMemory item)
        {
            int id = 0;
            try
            {
                // Set up the parameters for the insert stored procedure.
                das.AddParameter("@ID_ASSET", ParameterDirection.Input, ParameterType.Int32, 4, assetIdentifier);
                das.AddParameter("@BANK_LABEL_STRING", ParameterDirection.Input, ParameterType.NChar, 4000, item.BankLabel.Value);
                das.AddParameter("@CAPACITY", ParameterDirection.Input, ParameterType.Int64, 8, item.Capacity.Value);
                // Each numeric field is followed by a _STRING twin fed from the same property's
                // Text rather than Value; here Capacity yields both @CAPACITY and
                // @CAPACITY_STRING.
                das.AddParameter("@CAPACITY_STRING", ParameterDirection.Input, ParameterType.NChar, 4000, item.Capacity.Text);
                das.AddParameter("@DATA_WIDTH", ParameterDirection.Input, ParameterType.Int32, 4, item.DataWidth.Value);
                das.AddParameter("@DATA_WIDTH_STRING", ParameterDirection.Input, ParameterType.NChar, 4000, item.DataWidth.Text);
                das.AddParameter("@DEVICE_LOCATOR_STRING", ParameterDirection.Input, ParameterType.NChar, 4000, item.DeviceLocator.Value);
                das.AddParameter("@FORM_FACTOR", ParameterDirection.Input, ParameterType.Int32, 4, item.FormFactor.Value);
                das.AddParameter("@FORM_FACTOR_STRING", ParameterDirection.Input, ParameterType.NChar, 4000, item.FormFactor.Text);
                das.AddParameter("@MANUFACTURER_STRING", ParameterDirection.Input, ParameterType.NChar, 4000, item.Manufacturer.Value);
                das.AddParameter("@MEMORY_TYPE", ParameterDirection.Input, ParameterType.Int32, 4, item.MemoryType.Value);
                das.AddParameter("@MEMORY_TYPE_STRING", ParameterDirection.Input, ParameterType.NChar, 4000, item.MemoryType.Text);
                das.AddParameter("@MODEL_STRING", ParameterDirection.Input, ParameterType.NChar, 4000, item.Model.Value);
                // Like Capacity, PositionInRow goes as Int64 with size 8, whereas DataWidth,
                // FormFactor, MemoryType, TotalWidth and TypeDetail use Int32 with size 4.
                das.AddParameter("@POSITION_IN_ROW", ParameterDirection.Input, ParameterType.Int64, 8, item.PositionInRow.Value);
                das.AddParameter("@POSITION_IN_ROW_STRING", ParameterDirection.Input, ParameterType.NChar, 4000, item.PositionInRow.Text);
                das.AddParameter("@TOTAL_WIDTH", ParameterDirection.Input, ParameterType.Int32, 4, item.TotalWidth.Value);
                das.AddParameter("@TOTAL_WIDTH_STRING", ParameterDirection.Input, ParameterType.NChar, 4000, item.TotalWidth.Text);
                das.AddParameter("@TYPE_DETAIL", ParameterDirection.Input, ParameterType.Int32, 4, item.TypeDetail.Value);
                das.AddParameter("@TYPE_DETAIL_STRING", ParameterDirection.Input, ParameterType.NChar, 4000, item.TypeDetail.Text);
                das.AddParameter("@return", ParameterDirection.ReturnValue, ParameterType.Int32, 4);
                das.Execute(CommandType.StoredProcedure, "INSERT_PHYSICAL_MEMORY");
                // The RETURN status lands in id; a positive value is the new row's identifier.
                das.GetParameterValue("@return", out id);
                das.ClearParameters();
                // Check for failure.
                if (id <= 0)
                {
                    // A zero or negative status is returned as is, so the caller sees the
                    // procedure's code rather than -1.
                    return id;
                }
            }
            catch (Exception)
            {
                // Any exception, such as a null property read while building parameters, is
                // reported as -1.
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
