/*
 * Writes one ComputerSystem, tied to an asset identifier, to the database through stored
 * procedures on the inherited das parameter list. Insert first sends the scalar properties to
 * INSERT_COMPUTER_SYSTEM and reads the new row identifier from its return value. That identifier
 * and the asset identifier then key one child procedure call per string in each of four string
 * arrays. Because das holds one shared parameter list, each procedure call is followed by
 * ClearParameters so the next call starts empty.
 */
using System;
using System.Data;
using Fenvolia.Data.Access;
using Fenvolia.cAsset.Facade.Schema;
using Fenvolia.cAsset.Facade.Schema.OperatingSystem;

namespace Fenvolia.cAsset.Data.Proxy.Generated
{
    /// <summary>
    /// Provides all methods to update ComputerSystem instances in the 
    /// database
    /// </summary>    
    /// <remarks>
    /// Warning! This code is auto-generated. Any updates made directly to
    /// this class will be overwritten next time the code generation tool runs.
    /// </remarks>
    internal class ComputerSystemProxyService : DataProxyService
    {
/// <summary>
/// Default no arg constructor of ComputerSystemProxyService
/// </summary>    
        public ComputerSystemProxyService()
        {
        }

        #region Methods


        /// <summary>
        /// Saves New ComputerSystem to the DataAccessService
        /// </summary>
        /// <param name="item">the new object we will insert into the database</param>
        /// <returns>Retrieves the newly inserted Record's identifier.  -1 indicates an error.</returns>
        public Int32 Insert(Int32 assetIdentifier, ComputerSystem item)
        {
            // Starts at 0 and is overwritten by the procedure's return value. On success it is
            // returned unchanged, so the caller receives the new row identifier.
            Int32 rval = 0;
            try
            {
                // Every input after the asset identifier comes from item, so a null item or a null
                // property wrapper throws here and ends in the -1 path below.
                das.AddParameter("@ID_ASSET", ParameterDirection.Input, ParameterType.Int32, 4, assetIdentifier);
                das.AddParameter("@BOOT_ROM_SUPPORTED", ParameterDirection.Input, ParameterType.Boolean, 1, item.BootROMSupported.Value);
                das.AddParameter("@BOOTUP_STATE_STRING", ParameterDirection.Input, ParameterType.String, 4000, item.BootupState.Value);
                // Some properties are sent twice: the numeric Value here, and its Text in the
                // following _STRING parameter. The stored procedure therefore receives both forms
                // of the same property.
                das.AddParameter("@CURRENT_TIME_ZONE", ParameterDirection.Input, ParameterType.Decimal, 8, item.CurrentTimeZone.Value);
                das.AddParameter("@CURRENT_TIME_ZONE_STRING", ParameterDirection.Input, ParameterType.String, 4000, item.CurrentTimeZone.Text);
                das.AddParameter("@DAYLIGHT_IN_EFFECT", ParameterDirection.Input, ParameterType.Boolean, 1, item.DaylightInEffect.Value);
                das.AddParameter("@DESCRIPTION_STRING", ParameterDirection.Input, ParameterType.String, 4000, item.Description.Value);
                das.AddParameter("@DOMAIN_STRING", ParameterDirection.Input, ParameterType.String, 4000, item.Domain.Value);
                das.AddParameter("@DOMAIN_ROLE", ParameterDirection.Input, ParameterType.Int32, 4, item.DomainRole.Value);
                das.AddParameter("@DOMAIN_ROLE_STRING", ParameterDirection.Input, ParameterType.String, 4000, item.DomainRole.Text);
                das.AddParameter("@ENABLE_DAYLIGHT_SAVINGS_TIME", ParameterDirection.Input, ParameterType.Boolean, 1, item.EnableDaylightSavingsTime.Value);
                das.AddParameter("@INFRARED_SUPPORTED", ParameterDirection.Input, ParameterType.Boolean, 1, item.InfraredSupported.Value);
                das.AddParameter("@MANUFACTURER_STRING", ParameterDirection.Input, ParameterType.String, 4000, item.Manufacturer.Value);
                das.AddParameter("@MODEL_STRING", ParameterDirection.Input, ParameterType.String, 4000, item.Model.Value);
                das.AddParameter("@NAME_STRING", ParameterDirection.Input, ParameterType.String, 4000, item.Name.Value);
                das.AddParameter("@NETWORK_SERVER_MODE_ENABLED", ParameterDirection.Input, ParameterType.Boolean, 1, item.NetworkServerModeEnabled.Value);
                das.AddParameter("@NUMBER_OF_PROCESSORS", ParameterDirection.Input, ParameterType.Decimal, 8, item.NumberOfProcessors.Value);
                das.AddParameter("@PART_OF_DOMAIN", ParameterDirection.Input, ParameterType.Boolean, 1, item.PartOfDomain.Value);
                das.AddParameter("@PRIMARY_OWNER_NAME_STRING", ParameterDirection.Input, ParameterType.String, 4000, item.PrimaryOwnerName.Value);
                das.AddParameter("@STATUS_STRING", ParameterDirection.Input, ParameterType.String, 4000, item.Status.Value);
                das.AddParameter("@SYSTEM_STARTUP_DELAY", ParameterDirection.Input, ParameterType.Int32, 4, item.SystemStartupDelay.Value);
                das.AddParameter("@SYSTEM_STARTUP_DELAY_STRING", ParameterDirection.Input, ParameterType.String, 4000, item.SystemStartupDelay.Text);
                // SystemStartupSetting.Value is passed as a Char of size 1, while the other coded
                // settings use Int32 or Decimal.
                das.AddParameter("@SYSTEM_STARTUP_SETTING", ParameterDirection.Input, ParameterType.Char, 1, item.SystemStartupSetting.Value);
                das.AddParameter("@SYSTEM_STARTUP_SETTING_STRING", ParameterDirection.Input, ParameterType.String, 4000, item.SystemStartupSetting.Text);
                das.AddParameter("@SYSTEM_TYPE_STRING", ParameterDirection.Input, ParameterType.String, 4000, item.SystemType.Value);
                das.AddParameter("@THERMAL_STATE", ParameterDirection.Input, ParameterType.Int32, 4, item.ThermalState.Value);
                das.AddParameter("@THERMAL_STATE_STRING", ParameterDirection.Input, ParameterType.String, 4000, item.ThermalState.Text);
                das.AddParameter("@TOTAL_PHYSICAL_MEMORY", ParameterDirection.Input, ParameterType.Decimal, 8, item.TotalPhysicalMemory.Value);
                das.AddParameter("@TOTAL_PHYSICAL_MEMORY_STRING", ParameterDirection.Input, ParameterType.String, 4000, item.TotalPhysicalMemory.Text);
                das.AddParameter("@USER_NAME_STRING", ParameterDirection.Input, ParameterType.String, 4000, item.UserName.Value);
                das.AddParameter("@WAKE_UP_TYPE", ParameterDirection.Input, ParameterType.Int32, 4, item.WakeUpType.Value);
                das.AddParameter("@WAKE_UP_TYPE_STRING", ParameterDirection.Input, ParameterType.String, 4000, item.WakeUpType.Text);
                das.AddParameter("@WORKGROUP_STRING", ParameterDirection.Input, ParameterType.String, 4000, item.Workgroup.Value);
                
                // The return-value parameter must be registered before Execute, or
                // GetParameterValue below has no "@return" slot to read.
                das.AddParameter("@return", ParameterDirection.ReturnValue, ParameterType.Int32, 4);

                das.Execute(CommandType.StoredProcedure, "INSERT_COMPUTER_SYSTEM");

                das.GetParameterValue("@return", out rval);

                // Clearing here removes the parent's inputs and "@return", so the child calls
                // below start with only their own three parameters.
                das.ClearParameters();

                // A result of zero or below means no parent identifier was produced. It is
                // returned as it is, so 0 reaches the caller as 0 rather than -1, and no child
                // rows are written.
                if (rval <= 0)
                {
                    return rval;
                }

                // Each array element becomes its own row. For example, two OEM strings run
                // INSERT_COMPUTER_SYSTEM_OEM_STRING_ARRAY twice with the same rval and asset
                // identifier, and an empty array runs it zero times.
                foreach (String item_OEMStringArray in (String[])item.OEMStringArray.Value)
                {
                    das.AddParameter("@OEM_STRING_ARRAY_STRING", ParameterDirection.Input, ParameterType.String, 4000, item_OEMStringArray);

                    // rval links each child row to the computer system row just inserted, and the
                    // asset identifier is repeated so the child row carries both keys.
                    das.AddParameter("@ID_COMPUTER_SYSTEM", ParameterDirection.Input, ParameterType.Int32, 4, rval);
                    das.AddParameter("@ID_ASSET", ParameterDirection.Input, ParameterType.Int32, 4, assetIdentifier);

                    das.Execute(CommandType.StoredProcedure, "INSERT_COMPUTER_SYSTEM_OEM_STRING_ARRAY");

                    // Clearing after each Execute keeps one element's parameters from piling onto
                    // the next element's call.
                    das.ClearParameters();
                }
                // The remaining loops repeat the same pattern for Roles, SupportContactDescription
                // and SystemStartupOptions, each with its own procedure and string parameter name.
                foreach (String item_Roles in (String[])item.Roles.Value)
                {
                    das.AddParameter("@ROLES_STRING", ParameterDirection.Input, ParameterType.String, 4000, item_Roles);

                    das.AddParameter("@ID_COMPUTER_SYSTEM", ParameterDirection.Input, ParameterType.Int32, 4, rval);
                    das.AddParameter("@ID_ASSET", ParameterDirection.Input, ParameterType.Int32, 4, assetIdentifier);

                    das.Execute(CommandType.StoredProcedure, "INSERT_COMPUTER_SYSTEM_ROLES");

                    das.ClearParameters();
                }
                foreach (String item_SupportContactDescription in (String[])item.SupportContactDescription.Value)
                {
                    das.AddParameter("@SUPPORT_CONTACT_DESCRIPTION_STRING", ParameterDirection.Input, ParameterType.String, 4000, item_SupportContactDescription);

                    das.AddParameter("@ID_COMPUTER_SYSTEM", ParameterDirection.Input, ParameterType.Int32, 4, rval);
                    das.AddParameter("@ID_ASSET", ParameterDirection.Input, ParameterType.Int32, 4, assetIdentifier);

                    das.Execute(CommandType.StoredProcedure, "INSERT_COMPUTER_SYSTEM_SUPPORT_CONTACT_DESCRIPTION");

                    das.ClearParameters();
                }
                foreach (String item_SystemStartupOptions in (String[])item.SystemStartupOptions.Value)
                {
                    das.AddParameter("@SYSTEM_STARTUP_OPTIONS_STRING", ParameterDirection.Input, ParameterType.String, 4000, item_SystemStartupOptions);

                    das.AddParameter("@ID_COMPUTER_SYSTEM", ParameterDirection.Input, ParameterType.Int32, 4, rval);
                    das.AddParameter("@ID_ASSET", ParameterDirection.Input, ParameterType.Int32, 4, assetIdentifier);

                    das.Execute(CommandType.StoredProcedure, "INSERT_COMPUTER_SYSTEM_SYSTEM_STARTUP_OPTIONS");

                    das.ClearParameters();
                }
            }
            catch (Exception ex)
            {
                // Any exception becomes -1, whether it comes from building parameters, the parent
                // call or a child call. The main row may already have been written by then, so -1
                // does not guarantee that nothing was stored.
                return -1;
            }
            finally
            {
                // Runs on every exit, including the early return and the catch, so no leftover
                // parameters reach the next use of das.
                this.das.ClearParameters();
            }

            // Reached only when all four loops finish, returning the positive identifier of the
            // new computer system row.
            return rval;
        }

        #endregion Methods
    }
}
