/*
 * Saves one operating system snapshot for an asset: forty-one input parameters are added to the
 * inherited das accessor, INSERT_OPERATING_SYSTEM is executed, and the procedure's return status
 * is read back as the new row's identifier. Parameters stay on das between AddParameter and
 * Execute, so they are cleared after the run and again in finally on every exit path. A zero or
 * negative status is passed back as is, while any exception becomes -1.
 */
using System;
using System.Data;
using Fenvolia.Data.Access;
using Fenvolia.cAsset.Facade.Schema.OperatingSystem;

namespace Fenvolia.cAsset.Data.Proxy.Generated
{
    /// <summary>
    /// Wraps the DataProxyService object for the OperatingSystem object class.
    /// </summary>
    internal class OperatingSystemProxyService : DataProxyService
    {
        #region Constructors

		/// <summary>
		/// Default constructor.
		/// </summary>
		public OperatingSystemProxyService() : base()
		{
            // Nothing to set up here; the das accessor that Insert fills and runs is inherited
            // from DataProxyService.
            ;
		}
        #endregion

		/// <summary>
		/// Inserts the OperatingSystem record into the database.
		/// </summary>
		/// <param name="assetIdentifier">The identifier of the asset.</param>
		/// <param name="item">The item to be inserted.</param>
        /// <returns>The type's identifier.</returns>
        public int Insert(int assetIdentifier, Fenvolia.cAsset.Facade.Schema.OperatingSystem.OperatingSystem item)
        {
            int id = 0;
            // Parameter building sits inside the try too, so a null item or a null property fails
            // into the catch below instead of reaching the caller.
            try
            {
                // Set up the parameters for the insert stored procedure.
                das.AddParameter("@ID_ASSET", ParameterDirection.Input, ParameterType.Int32, 4, assetIdentifier);
                // Text fields go in as NChar with size 4000, each taken from the property's Value.
                das.AddParameter("@BOOT_DEVICE_STRING", ParameterDirection.Input, ParameterType.NChar, 4000, item.BootDevice.Value);
                das.AddParameter("@BUILD_NUMBER_STRING", ParameterDirection.Input, ParameterType.NChar, 4000, item.BuildNumber.Value);
                das.AddParameter("@BUILD_TYPE_STRING", ParameterDirection.Input, ParameterType.NChar, 4000, item.BuildType.Value);
                das.AddParameter("@CSD_VERSION_STRING", ParameterDirection.Input, ParameterType.NChar, 4000, item.CSDVersion.Value);
                das.AddParameter("@CS_NAME_STRING", ParameterDirection.Input, ParameterType.NChar, 4000, item.CSName.Value);
                das.AddParameter("@DEBUG", ParameterDirection.Input, ParameterType.Bit, 1, item.Debug.Value);
                das.AddParameter("@DESCRIPTION_STRING", ParameterDirection.Input, ParameterType.NChar, 4000, item.Description.Value);
                das.AddParameter("@DISTRIBUTED", ParameterDirection.Input, ParameterType.Bit, 1, item.Distributed.Value);
                // Counts and sizes are sent as Int64 with size 8; further down, a few coded fields
                // such as OS_TYPE and SUITE_MASK use Int32 with size 4.
                das.AddParameter("@ENCRYPTION_LEVEL", ParameterDirection.Input, ParameterType.Int64, 8, item.EncryptionLevel.Value);
                das.AddParameter("@FOREGROUND_APPLICATION_BOOST", ParameterDirection.Input, ParameterType.Byte, 1, item.ForegroundApplicationBoost.Value);
                das.AddParameter("@FREE_PHYSICAL_MEMORY", ParameterDirection.Input, ParameterType.Int64, 8, item.FreePhysicalMemory.Value);
                das.AddParameter("@FREE_SPACE_IN_PAGING_FILES", ParameterDirection.Input, ParameterType.Int64, 8, item.FreeSpaceInPagingFiles.Value);
                das.AddParameter("@FREE_VIRTUAL_MEMORY", ParameterDirection.Input, ParameterType.Int64, 8, item.FreeVirtualMemory.Value);
                das.AddParameter("@LARGE_SYSTEM_CACHE", ParameterDirection.Input, ParameterType.Int64, 8, item.LargeSystemCache.Value);
                // The boot time alone goes through the inherited AddInputParameter helper, which
                // is handed the value and a 1 January 1900 fallback date; if the explicit cast to
                // DateTime throws, the catch returns -1 before anything is executed.
                AddInputParameter("@LAST_BOOT_UP_TIME", (DateTime) item.LastBootUpTime.Value, new DateTime(1900, 1, 1));
                das.AddParameter("@MAX_NUMBER_OF_PROCESSES", ParameterDirection.Input, ParameterType.Int64, 8, item.MaxNumberOfProcesses.Value);
                das.AddParameter("@MAX_PROCESS_MEMORY_SIZE", ParameterDirection.Input, ParameterType.Int64, 8, item.MaxProcessMemorySize.Value);
                das.AddParameter("@NAME_STRING", ParameterDirection.Input, ParameterType.NChar, 4000, item.Name.Value);
                das.AddParameter("@NUMBER_OF_LICENSED_USERS", ParameterDirection.Input, ParameterType.Int64, 8, item.NumberOfLicensedUsers.Value);
                das.AddParameter("@NUMBER_OF_PROCESSES", ParameterDirection.Input, ParameterType.Int64, 8, item.NumberOfProcesses.Value);
                das.AddParameter("@NUMBER_OF_USERS", ParameterDirection.Input, ParameterType.Int64, 8, item.NumberOfUsers.Value);
                das.AddParameter("@OS_LANGUAGE", ParameterDirection.Input, ParameterType.Int64, 8, item.OSLanguage.Value);
                das.AddParameter("@OS_PRODUCT_SUITE", ParameterDirection.Input, ParameterType.Int32, 4, item.OSProductSuite.Value);
                das.AddParameter("@OS_TYPE", ParameterDirection.Input, ParameterType.Int32, 4, item.OSType.Value);
                das.AddParameter("@PRODUCT_TYPE", ParameterDirection.Input, ParameterType.Int64, 8, item.ProductType.Value);
                das.AddParameter("@REGISTERED_USER_STRING", ParameterDirection.Input, ParameterType.NChar, 4000, item.RegisteredUser.Value);
                das.AddParameter("@SERIAL_NUMBER_STRING", ParameterDirection.Input, ParameterType.NChar, 4000, item.SerialNumber.Value);
                das.AddParameter("@SERVICE_PACK_MAJOR_VERSION", ParameterDirection.Input, ParameterType.Int32, 4, item.ServicePackMajorVersion.Value);
                das.AddParameter("@SERVICE_PACK_MINOR_VERSION", ParameterDirection.Input, ParameterType.Int32, 4, item.ServicePackMinorVersion.Value);
                das.AddParameter("@SIZE_STORED_IN_PAGING_FILES", ParameterDirection.Input, ParameterType.Int64, 8, item.SizeStoredInPagingFiles.Value);
                das.AddParameter("@STATUS_STRING", ParameterDirection.Input, ParameterType.NChar, 4000, item.Status.Value);
                das.AddParameter("@SUITE_MASK", ParameterDirection.Input, ParameterType.Int32, 4, item.SuiteMask.Value);
                das.AddParameter("@SYSTEM_DEVICE_STRING", ParameterDirection.Input, ParameterType.NChar, 4000, item.SystemDevice.Value);
                das.AddParameter("@SYSTEM_DIRECTORY_STRING", ParameterDirection.Input, ParameterType.NChar, 4000, item.SystemDirectory.Value);
                das.AddParameter("@SYSTEM_DRIVE_STRING", ParameterDirection.Input, ParameterType.NChar, 4000, item.SystemDrive.Value);
                das.AddParameter("@TOTAL_SWAP_SPACE_SIZE", ParameterDirection.Input, ParameterType.Int64, 8, item.TotalSwapSpaceSize.Value);
                das.AddParameter("@TOTAL_VIRTUAL_MEMORY_SIZE", ParameterDirection.Input, ParameterType.Int64, 8, item.TotalVirtualMemorySize.Value);
                das.AddParameter("@TOTAL_VISIBLE_MEMORY_SIZE", ParameterDirection.Input, ParameterType.Int64, 8, item.TotalVisibleMemorySize.Value);
                das.AddParameter("@VERSION_STRING", ParameterDirection.Input, ParameterType.NChar, 4000, item.Version.Value);
                das.AddParameter("@WINDOWS_DIRECTORY_STRING", ParameterDirection.Input, ParameterType.NChar, 4000, item.WindowsDirectory.Value);
                // Declares the slot for the procedure's RETURN status; it carries no input value
                // and is only read after Execute.
                das.AddParameter("@return", ParameterDirection.ReturnValue, ParameterType.Int32, 4);
                das.Execute(CommandType.StoredProcedure, "INSERT_OPERATING_SYSTEM");
                // Copies the return status into id; a positive value is taken as the new row's
                // identifier.
                das.GetParameterValue("@return", out id);
                // Empties the list on the success path, so the next Insert on this same instance
                // starts without this call's parameters.
                das.ClearParameters();
                // Check for failure.
                if (id <= 0)
                {
                    // A zero or negative status is passed back unchanged, so callers see the
                    // procedure's own failure code; for example, a status of 0 returns 0, not -1.
                    return id;
                }
            }
            catch (Exception)
            {
                // Any exception is swallowed and reported as -1, which a caller cannot tell apart
                // from a procedure that itself returned -1.
                return -1;
            }
            finally
            {
                // Runs on every exit, including the early returns and the catch, so no partial
                // parameter set is left on das after a failure.
                das.ClearParameters();
            }
            // Reached only when the status was positive, so the result is the new record's
            // identifier.
            return id;
        }
    }
}
