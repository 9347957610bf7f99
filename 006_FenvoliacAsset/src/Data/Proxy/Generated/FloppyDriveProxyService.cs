using System;
using System.Data;
using Fenvolia.Data.Access;
using Fenvolia.cAsset.Facade.Schema.Hardware;

namespace Fenvolia.cAsset.Data.Proxy.Generated
{
    /// <summary>
    /// Provides all methods to update FloppyDrive instances in the 
    /// database
    /// </summary>
    /// <remarks>
    /// Warning! This code is auto-generated. Any updates made directly to
    /// this class will be overwritten next time the code generation tool runs.
    /// </remarks>    
    internal class FloppyDriveProxyService : DataProxyService
    {
        /// <summary>
        /// Default no-arg constructor for the FloppyDriveProxyService
        /// </summary>    
        public FloppyDriveProxyService()
        {
        }

        #region Methods


        /// <summary>
        /// Saves New FloppyDrive to the DataAccessService
        /// </summary>
        /// <param name="item">the new object we will insert into the database</param>
        /// <returns>Retrieves the newly inserted Record's identifier.  -1 indicates an error.</returns>
        public Int32 Insert(Int32 assetIdentifier, FloppyDrive item)
        {
            // Stays 0 until the procedure's return value is read. 0 or a negative key is returned
            // unchanged, and -1 also marks an exception.
            Int32 rval = 0;
            try
            {
                // Only the asset key and four text fields are sent for each floppy drive.
                das.AddParameter("@ID_ASSET", ParameterDirection.Input, ParameterType.Int32, 4, assetIdentifier);
                das.AddParameter("@DESCRIPTION_STRING", ParameterDirection.Input, ParameterType.String, 4000, item.Description.Value);
                das.AddParameter("@MANUFACTURER_STRING", ParameterDirection.Input, ParameterType.String, 4000, item.Manufacturer.Value);
                das.AddParameter("@NAME_STRING", ParameterDirection.Input, ParameterType.String, 4000, item.Name.Value);
                das.AddParameter("@STATUS_STRING", ParameterDirection.Input, ParameterType.String, 4000, item.Status.Value);
                
                // The new row's key is read from the procedure's return value.
                das.AddParameter("@return", ParameterDirection.ReturnValue, ParameterType.Int32, 4);

                das.Execute(CommandType.StoredProcedure, "INSERT_FLOPPY_DRIVE");

                das.GetParameterValue("@return", out rval);

                das.ClearParameters();

                if (rval <= 0)
                {
                    return rval;
                }
            }
            catch (Exception ex)
            {
                // Any exception is turned into -1 and not rethrown.
                return -1;
            }
            finally
            {
                // Clears on every exit path so a reused service starts the next insert with an
                // empty parameter list.
                this.das.ClearParameters();
            }

            return rval;
        }

        #endregion Methods
    }
}
