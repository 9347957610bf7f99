/*
 * Writes one pointing device record for an asset through the INSERT_POINTING_DEVICE stored
 * procedure, using the inherited das accessor to hold parameters between AddParameter and Execute.
 * Interface and pointing type travel as a number plus its Text form, the button count as a single
 * Byte, and the remaining fields as NChar strings of size 4000. The return status is the result:
 * positive for the new identifier, zero or negative as reported by the procedure, and -1 for any
 * exception.
 */
using System;
using System.Data;
using Fenvolia.Data.Access;
using Fenvolia.cAsset.Facade.Schema.Hardware;

namespace Fenvolia.cAsset.Data.Proxy.Generated
{
    /// <summary>
    /// Wraps the DataProxyService object for the PointingDevice object class.
    /// </summary>
    internal class PointingDeviceProxyService : DataProxyService
    {
        #region Constructors

		/// <summary>
		/// Default constructor.
		/// </summary>
		public PointingDeviceProxyService() : base()
		{
            ;
		}
        #endregion

		/// <summary>
		/// Inserts the PointingDevice record into the database.
		/// </summary>
		/// <param name="assetIdentifier">The identifier of the asset.</param>
		/// <param name="item">The item to be inserted.</param>
        /// <returns>The type's identifier.</returns>
        public int Insert(int assetIdentifier, PointingDevice item)
        {
            int id = 0;
            try
            {
                // Set up the parameters for the insert stored procedure.
                das.AddParameter("@ID_ASSET", ParameterDirection.Input, ParameterType.Int32, 4, assetIdentifier);
                das.AddParameter("@DESCRIPTION_STRING", ParameterDirection.Input, ParameterType.NChar, 4000, item.Description.Value);
                // DeviceInterface and, below, PointingType each produce two parameters: the
                // numeric Value as Int32 and the Text from the same property under a _STRING name.
                das.AddParameter("@DEVICE_INTERFACE", ParameterDirection.Input, ParameterType.Int32, 4, item.DeviceInterface.Value);
                das.AddParameter("@DEVICE_INTERFACE_STRING", ParameterDirection.Input, ParameterType.NChar, 4000, item.DeviceInterface.Text);
                das.AddParameter("@HARDWARE_TYPE_STRING", ParameterDirection.Input, ParameterType.NChar, 4000, item.HardwareType.Value);
                das.AddParameter("@MANUFACTURER_STRING", ParameterDirection.Input, ParameterType.NChar, 4000, item.Manufacturer.Value);
                das.AddParameter("@NAME_STRING", ParameterDirection.Input, ParameterType.NChar, 4000, item.Name.Value);
                // NumberOfButtons is the one field narrowed to a single Byte.
                das.AddParameter("@NUMBER_OF_BUTTONS", ParameterDirection.Input, ParameterType.Byte, 1, item.NumberOfButtons.Value);
                das.AddParameter("@PNP_DEVICE_ID_STRING", ParameterDirection.Input, ParameterType.NChar, 4000, item.PNPDeviceID.Value);
                das.AddParameter("@POINTING_TYPE", ParameterDirection.Input, ParameterType.Int32, 4, item.PointingType.Value);
                das.AddParameter("@POINTING_TYPE_STRING", ParameterDirection.Input, ParameterType.NChar, 4000, item.PointingType.Text);
                das.AddParameter("@STATUS_STRING", ParameterDirection.Input, ParameterType.NChar, 4000, item.Status.Value);
                das.AddParameter("@return", ParameterDirection.ReturnValue, ParameterType.Int32, 4);
                das.Execute(CommandType.StoredProcedure, "INSERT_POINTING_DEVICE");
                // id is overwritten with the procedure's RETURN status, which the check below
                // treats as failure when it is not positive.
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
                return -1;
            }
            finally
            {
                // Clearing here covers the exception path, where the ClearParameters call after
                // Execute was never reached.
                das.ClearParameters();
            }
            return id;
        }
    }
}
