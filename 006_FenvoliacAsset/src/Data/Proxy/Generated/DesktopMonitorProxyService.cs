using System;
using System.Data;
using Fenvolia.Data.Access;
using Fenvolia.cAsset.Facade.Schema.Hardware;

namespace Fenvolia.cAsset.Data.Proxy.Generated
{
    /// <summary>
    /// Provides all methods to update DesktopMonitor instances in the 
    /// database
    /// </summary>
    /// <remarks>
    /// Warning! This code is auto-generated. Any updates made directly to
    /// this class will be overwritten next time the code generation tool runs.
    /// </remarks>    
    internal class DesktopMonitorProxyService : DataProxyService
    {
        /// <summary>
        /// Default no-arg constructor for the DesktopMonitorProxyService
        /// </summary>    
        public DesktopMonitorProxyService()
        {
        }

        #region Methods


        /// <summary>
        /// Saves New DesktopMonitor to the DataAccessService
        /// </summary>
        /// <param name="item">the new object we will insert into the database</param>
        /// <returns>Retrieves the newly inserted Record's identifier.  -1 indicates an error.</returns>
        public Int32 Insert(Int32 assetIdentifier, DesktopMonitor item)
        {
            // Stays 0 until the procedure's return value is read. That value reaches the caller
            // unchanged, so 0 or a negative number can come back, and -1 also marks an exception.
            Int32 rval = 0;
            try
            {
                das.AddParameter("@ID_ASSET", ParameterDirection.Input, ParameterType.Int32, 4, assetIdentifier);
                das.AddParameter("@DESCRIPTION_STRING", ParameterDirection.Input, ParameterType.String, 4000, item.Description.Value);
                das.AddParameter("@MONITOR_MANUFACTURER_STRING", ParameterDirection.Input, ParameterType.String, 4000, item.MonitorManufacturer.Value);
                das.AddParameter("@MONITOR_TYPE_STRING", ParameterDirection.Input, ParameterType.String, 4000, item.MonitorType.Value);
                // Resolution and screen sizes go as Decimal with size 8. The screen height and
                // width also send their Text form alongside the value.
                das.AddParameter("@PIXELS_PER_X_LOGICAL_INCH", ParameterDirection.Input, ParameterType.Decimal, 8, item.PixelsPerXLogicalInch.Value);
                das.AddParameter("@PIXELS_PER_Y_LOGICAL_INCH", ParameterDirection.Input, ParameterType.Decimal, 8, item.PixelsPerYLogicalInch.Value);
                das.AddParameter("@SCREEN_HEIGHT", ParameterDirection.Input, ParameterType.Decimal, 8, item.ScreenHeight.Value);
                das.AddParameter("@SCREEN_HEIGHT_STRING", ParameterDirection.Input, ParameterType.String, 4000, item.ScreenHeight.Text);
                das.AddParameter("@SCREEN_WIDTH", ParameterDirection.Input, ParameterType.Decimal, 8, item.ScreenWidth.Value);
                das.AddParameter("@SCREEN_WIDTH_STRING", ParameterDirection.Input, ParameterType.String, 4000, item.ScreenWidth.Text);
                das.AddParameter("@STATUS_STRING", ParameterDirection.Input, ParameterType.String, 4000, item.Status.Value);
                
                // The new row's key is read from the procedure's return value.
                das.AddParameter("@return", ParameterDirection.ReturnValue, ParameterType.Int32, 4);

                das.Execute(CommandType.StoredProcedure, "INSERT_DESKTOP_MONITOR");

                das.GetParameterValue("@return", out rval);

                das.ClearParameters();

                if (rval <= 0)
                {
                    return rval;
                }
            }
            catch (Exception ex)
            {
                // Any exception, whether from reading the item's values or from the database, is
                // turned into -1 and not rethrown.
                return -1;
            }
            finally
            {
                // Clears on every exit path so a reused service begins the next insert with no
                // leftover parameters.
                this.das.ClearParameters();
            }

            return rval;
        }

        #endregion Methods
    }
}
