using System;
using System.Data;
using Fenvolia.Data.Access;
using Fenvolia.cAsset.Facade.Schema;
using Fenvolia.cAsset.Facade.Schema.Hardware;

namespace Fenvolia.cAsset.Data.Proxy.Generated
{
    /// <summary>
    /// Provides all methods to update DiskPartition instances in the 
    /// database
    /// </summary>    
    /// <remarks>
    /// Warning! This code is auto-generated. Any updates made directly to
    /// this class will be overwritten next time the code generation tool runs.
    /// </remarks>
    internal class DiskPartitionProxyService : DataProxyService
    {
/// <summary>
/// Default no arg constructor of DiskPartitionProxyService
/// </summary>    
        public DiskPartitionProxyService()
        {
        }

        #region Methods


        /// <summary>
        /// Saves New DiskPartition to the DataAccessService
        /// </summary>
        /// <param name="item">the new object we will insert into the database</param>
        /// <returns>Retrieves the newly inserted Record's identifier.  -1 indicates an error.</returns>
        public Int32 Insert(Int32 containingTypeIdentifier, DiskPartition item, Int32 assetIdentifier)
        {
            // Stays 0 until the procedure's return value is read. 0 or a negative key is returned
            // unchanged, and -1 also marks an exception.
            Int32 rval = 0;
            try
            {
                // The containing key is sent as @ID_DISK_DRIVE. Callers must pass the key returned
                // by the disk drive insert, not the asset key.
                das.AddParameter("@ID_DISK_DRIVE", ParameterDirection.Input, ParameterType.Int32, 4, containingTypeIdentifier);
                das.AddParameter("@ID_ASSET", ParameterDirection.Input, ParameterType.Int32, 4, assetIdentifier);
                // Size and BlockSize send both Value and Text, while NumberOfBlocks sends its
                // value only.
                das.AddParameter("@SIZE", ParameterDirection.Input, ParameterType.Decimal, 8, item.Size.Value);
                das.AddParameter("@SIZE_STRING", ParameterDirection.Input, ParameterType.String, 4000, item.Size.Text);
                das.AddParameter("@BLOCK_SIZE", ParameterDirection.Input, ParameterType.Decimal, 8, item.BlockSize.Value);
                das.AddParameter("@BLOCK_SIZE_STRING", ParameterDirection.Input, ParameterType.String, 4000, item.BlockSize.Text);
                das.AddParameter("@NUMBER_OF_BLOCKS", ParameterDirection.Input, ParameterType.Decimal, 8, item.NumberOfBlocks.Value);
                das.AddParameter("@BOOTABLE", ParameterDirection.Input, ParameterType.Boolean, 1, item.Bootable.Value);
                das.AddParameter("@BOOT_PARTITION", ParameterDirection.Input, ParameterType.Boolean, 1, item.BootPartition.Value);
                das.AddParameter("@NAME_STRING", ParameterDirection.Input, ParameterType.String, 4000, item.Name.Value);
                das.AddParameter("@PRIMARY_PARTITION", ParameterDirection.Input, ParameterType.Boolean, 1, item.PrimaryPartition.Value);
                das.AddParameter("@TYPE_STRING", ParameterDirection.Input, ParameterType.String, 4000, item.Type.Value);
                
                // The new partition's key is read from the procedure's return value.
                das.AddParameter("@return", ParameterDirection.ReturnValue, ParameterType.Int32, 4);

                das.Execute(CommandType.StoredProcedure, "INSERT_DISK_PARTITION");

                das.GetParameterValue("@return", out rval);

                das.ClearParameters();

                if (rval <= 0)
                {
                    return rval;
                }
            }
            catch (Exception ex)
            {
                // Any exception becomes -1 and is not rethrown. The collection caller ignores that
                // result.
                return -1;
            }
            finally
            {
                // Clears on every exit path so the shared service starts the next partition with
                // no leftover parameters.
                this.das.ClearParameters();
            }

            return rval;
        }

        #endregion Methods
    }
}
