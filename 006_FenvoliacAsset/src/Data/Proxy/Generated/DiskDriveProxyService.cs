using System;
using System.Data;
using Fenvolia.Data.Access;
using Fenvolia.cAsset.Facade.Schema;
using Fenvolia.cAsset.Facade.Schema.Hardware;

namespace Fenvolia.cAsset.Data.Proxy.Generated
{
    /// <summary>
    /// Provides all methods to update DiskDrive instances in the 
    /// database
    /// </summary>    
    /// <remarks>
    /// Warning! This code is auto-generated. Any updates made directly to
    /// this class will be overwritten next time the code generation tool runs.
    /// </remarks>
    internal class DiskDriveProxyService : DataProxyService
    {
/// <summary>
/// Default no arg constructor of DiskDriveProxyService
/// </summary>    
        public DiskDriveProxyService()
        {
        }

        #region Methods


        /// <summary>
        /// Saves New DiskDrive to the DataAccessService
        /// </summary>
        /// <param name="item">the new object we will insert into the database</param>
        /// <returns>Retrieves the newly inserted Record's identifier.  -1 indicates an error.</returns>
        public Int32 Insert(Int32 assetIdentifier, DiskDrive item)
        {
            // Stays 0 until the procedure's return value is read. 0 or a negative key is returned
            // unchanged, and -1 also marks an exception.
            Int32 rval = 0;
            try
            {
                das.AddParameter("@ID_ASSET", ParameterDirection.Input, ParameterType.Int32, 4, assetIdentifier);
                das.AddParameter("@BYTES_PER_SECTOR", ParameterDirection.Input, ParameterType.Decimal, 8, item.BytesPerSector.Value);
                das.AddParameter("@INTERFACE_TYPE_STRING", ParameterDirection.Input, ParameterType.String, 4000, item.InterfaceType.Value);
                das.AddParameter("@MANUFACTURER_STRING", ParameterDirection.Input, ParameterType.String, 4000, item.Manufacturer.Value);
                das.AddParameter("@MODEL_STRING", ParameterDirection.Input, ParameterType.String, 4000, item.Model.Value);
                das.AddParameter("@SECTORS_PER_TRACK", ParameterDirection.Input, ParameterType.Decimal, 8, item.SectorsPerTrack.Value);
                das.AddParameter("@STATUS_STRING", ParameterDirection.Input, ParameterType.String, 4000, item.Status.Value);
                das.AddParameter("@TOTAL_CYLINDERS", ParameterDirection.Input, ParameterType.Decimal, 8, item.TotalCylinders.Value);
                das.AddParameter("@TOTAL_HEADS", ParameterDirection.Input, ParameterType.Decimal, 8, item.TotalHeads.Value);
                das.AddParameter("@TOTAL_SECTORS", ParameterDirection.Input, ParameterType.Decimal, 8, item.TotalSectors.Value);
                das.AddParameter("@TOTAL_TRACKS", ParameterDirection.Input, ParameterType.Decimal, 8, item.TotalTracks.Value);
                das.AddParameter("@TRACKS_PER_CYLINDER", ParameterDirection.Input, ParameterType.Decimal, 8, item.TracksPerCylinder.Value);
                
                // The new drive's key comes back as the return value and becomes the parent key of
                // its partitions.
                das.AddParameter("@return", ParameterDirection.ReturnValue, ParameterType.Int32, 4);

                das.Execute(CommandType.StoredProcedure, "INSERT_DISK_DRIVE");

                das.GetParameterValue("@return", out rval);

                // Empties this service's parameter list before the partition step runs.
                das.ClearParameters();

                // Partitions need the drive key as their parent. A key of 0 or less skips them and
                // is returned unchanged.
                if (rval <= 0)
                {
                    return rval;
                }

                // Created only after the drive row exists. Dispose sits in finally so it runs even
                // when a partition insert throws.
                DiskPartitionCollectionProxyService diskPartitionCollection = new DiskPartitionCollectionProxyService();
                try
                {
                    // Argument order is drive key, partitions, then asset key. Failed partitions
                    // return -1 inside the collection and are ignored, so the drive key is still
                    // returned.
                    diskPartitionCollection.Insert(rval, item.Partitions, assetIdentifier);
                }
                finally
                {
                    diskPartitionCollection.Dispose();
                }
            }
            catch (Exception ex)
            {
                // An exception from the partition step also lands here and returns -1, even though
                // the drive row was already written.
                return -1;
            }
            finally
            {
                this.das.ClearParameters();
            }

            return rval;
        }

        #endregion Methods
    }
}
