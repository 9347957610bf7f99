/*
 * Writes one Processor record for an asset through the INSERT_PROCESSOR stored procedure and
 * returns the identifier that the procedure reports. Insert binds the asset identifier, then each
 * property of the item, to a named parameter on the inherited das. It then appends a return-value
 * slot, executes the procedure, reads the slot and clears the list. Many properties are sent
 * twice, as a number and as its text form, so the procedure receives both. Failures surface only
 * as -1. The finally block empties the parameter list so the shared das is ready for the next
 * call.
 */
using System;
using Fenvolia.Data.Access;
using Fenvolia.cAsset.Facade.Schema.Hardware;

namespace Fenvolia.cAsset.Data.Proxy.Generated
{
	internal class ProcessorProxyService : DataProxyService
	{
		public ProcessorProxyService()
		{
		}
		
		public Int32 Insert(Int32 assetIdentifier, Processor item)
		{
			Int32 identifier = 0;

			try
			{
				// The asset identifier is bound first and ties the processor row to its owning
				// asset.
				das.AddParameter("@ID_ASSET", System.Data.ParameterDirection.Input, ParameterType.Int32, 4, assetIdentifier);

				
				// Each coded property is sent as a pair. Value goes as a number in a parameter
				// without suffix, and Text goes as a Memo of size 4000 in the matching _STRING
				// parameter.
				das.AddParameter("@ADDRESS_WIDTH", System.Data.ParameterDirection.Input, ParameterType.Int32, 4, item.AddressWidth.Value);
				das.AddParameter("@ADDRESS_WIDTH_STRING", System.Data.ParameterDirection.Input, ParameterType.Memo, 4000, item.AddressWidth.Text);
				
				das.AddParameter("@ARCHITECTURE", System.Data.ParameterDirection.Input, ParameterType.Int32, 4, item.Architecture.Value);
				das.AddParameter("@ARCHITECTURE_STRING", System.Data.ParameterDirection.Input, ParameterType.Memo, 4000, item.Architecture.Text);
				
				das.AddParameter("@AVAILABILITY", System.Data.ParameterDirection.Input, ParameterType.Int32, 4, item.Availability.Value);
				das.AddParameter("@AVAILABILITY_STRING", System.Data.ParameterDirection.Input, ParameterType.Memo, 4000, item.Availability.Text);
				
				// Caption, like the other purely textual properties, sends only its Value as a
				// Memo string and has no numeric twin.
				das.AddParameter("@CAPTION_STRING", System.Data.ParameterDirection.Input, ParameterType.Memo, 4000, item.Caption.Value);
				
				das.AddParameter("@CPU_STATUS", System.Data.ParameterDirection.Input, ParameterType.Int32, 4, item.CpuStatus.Value);
				das.AddParameter("@CPU_STATUS_STRING", System.Data.ParameterDirection.Input, ParameterType.Memo, 4000, item.CpuStatus.Text);
				
				// Clock speeds, the external clock and the L2 cache figures use Int64 with size 8,
				// while the other numeric codes use Int32 with size 4.
				das.AddParameter("@CURRENT_CLOCK_SPEED", System.Data.ParameterDirection.Input, ParameterType.Int64, 8, item.CurrentClockSpeed.Value);
				das.AddParameter("@CURRENT_CLOCK_SPEED_STRING", System.Data.ParameterDirection.Input, ParameterType.Memo, 4000, item.CurrentClockSpeed.Text);
				
				das.AddParameter("@CURRENT_VOLTAGE", System.Data.ParameterDirection.Input, ParameterType.Int32, 4, item.CurrentVoltage.Value);
				das.AddParameter("@CURRENT_VOLTAGE_STRING", System.Data.ParameterDirection.Input, ParameterType.Memo, 4000, item.CurrentVoltage.Text);
				
				das.AddParameter("@DATA_WIDTH", System.Data.ParameterDirection.Input, ParameterType.Int32, 4, item.DataWidth.Value);
				das.AddParameter("@DATA_WIDTH_STRING", System.Data.ParameterDirection.Input, ParameterType.Memo, 4000, item.DataWidth.Text);
				
				das.AddParameter("@DESCRIPTION_STRING", System.Data.ParameterDirection.Input, ParameterType.Memo, 4000, item.Description.Value);
				
				das.AddParameter("@EXT_CLOCK", System.Data.ParameterDirection.Input, ParameterType.Int64, 8, item.ExtClock.Value);
				das.AddParameter("@EXT_CLOCK_STRING", System.Data.ParameterDirection.Input, ParameterType.Memo, 4000, item.ExtClock.Text);
				
				das.AddParameter("@FAMILY", System.Data.ParameterDirection.Input, ParameterType.Int32, 4, item.Family.Value);
				das.AddParameter("@FAMILY_STRING", System.Data.ParameterDirection.Input, ParameterType.Memo, 4000, item.Family.Text);
				
				das.AddParameter("@L2_CACHE_SIZE", System.Data.ParameterDirection.Input, ParameterType.Int64, 8, item.L2CacheSize.Value);
				das.AddParameter("@L2_CACHE_SIZE_STRING", System.Data.ParameterDirection.Input, ParameterType.Memo, 4000, item.L2CacheSize.Text);
				
				das.AddParameter("@L2_CACHE_SPEED", System.Data.ParameterDirection.Input, ParameterType.Int64, 8, item.L2CacheSpeed.Value);
				das.AddParameter("@L2_CACHE_SPEED_STRING", System.Data.ParameterDirection.Input, ParameterType.Memo, 4000, item.L2CacheSpeed.Text);
				
				das.AddParameter("@LEVEL", System.Data.ParameterDirection.Input, ParameterType.Int32, 4, item.Level.Value);
				das.AddParameter("@LEVEL_STRING", System.Data.ParameterDirection.Input, ParameterType.Memo, 4000, item.Level.Text);
				
				das.AddParameter("@LOAD_PERCENTAGE", System.Data.ParameterDirection.Input, ParameterType.Int32, 4, item.LoadPercentage.Value);
				das.AddParameter("@LOAD_PERCENTAGE_STRING", System.Data.ParameterDirection.Input, ParameterType.Memo, 4000, item.LoadPercentage.Text);
				
				// Manufacturer, Name, OtherFamilyDescription and ProcessorId are plain strings, so
				// only Value is bound.
				das.AddParameter("@MANUFACTURER_STRING", System.Data.ParameterDirection.Input, ParameterType.Memo, 4000, item.Manufacturer.Value);
				
				das.AddParameter("@MAX_CLOCK_SPEED", System.Data.ParameterDirection.Input, ParameterType.Int64, 8, item.MaxClockSpeed.Value);
				das.AddParameter("@MAX_CLOCK_SPEED_STRING", System.Data.ParameterDirection.Input, ParameterType.Memo, 4000, item.MaxClockSpeed.Text);
				
				das.AddParameter("@NAME_STRING", System.Data.ParameterDirection.Input, ParameterType.Memo, 4000, item.Name.Value);
				
				das.AddParameter("@OTHER_FAMILY_DESCRIPTION_STRING", System.Data.ParameterDirection.Input, ParameterType.Memo, 4000, item.OtherFamilyDescription.Value);
				
				das.AddParameter("@PROCESSOR_ID_STRING", System.Data.ParameterDirection.Input, ParameterType.Memo, 4000, item.ProcessorId.Value);
				
				das.AddParameter("@PROCESSOR_TYPE", System.Data.ParameterDirection.Input, ParameterType.Int32, 4, item.ProcessorType.Value);
				das.AddParameter("@PROCESSOR_TYPE_STRING", System.Data.ParameterDirection.Input, ParameterType.Memo, 4000, item.ProcessorType.Text);
				
				// Revision is the one numeric property here that is bound without a companion
				// _STRING parameter.
				das.AddParameter("@REVISION", System.Data.ParameterDirection.Input, ParameterType.Int32, 4, item.Revision.Value);
				
				das.AddParameter("@ROLE_STRING", System.Data.ParameterDirection.Input, ParameterType.Memo, 4000, item.Role.Value);
				
				das.AddParameter("@SOCKET_DESIGNATION_STRING", System.Data.ParameterDirection.Input, ParameterType.Memo, 4000, item.SocketDesignation.Value);
				
				das.AddParameter("@STATUS_STRING", System.Data.ParameterDirection.Input, ParameterType.Memo, 4000, item.Status.Value);
				
				das.AddParameter("@STATUS_INFO", System.Data.ParameterDirection.Input, ParameterType.Int32, 4, item.StatusInfo.Value);
				das.AddParameter("@STATUS_INFO_STRING", System.Data.ParameterDirection.Input, ParameterType.Memo, 4000, item.StatusInfo.Text);
				
				das.AddParameter("@STEPPING_STRING", System.Data.ParameterDirection.Input, ParameterType.Memo, 4000, item.Stepping.Value);
				
				das.AddParameter("@UPGRADE_METHOD", System.Data.ParameterDirection.Input, ParameterType.Int32, 4, item.UpgradeMethod.Value);
				das.AddParameter("@UPGRADE_METHOD_STRING", System.Data.ParameterDirection.Input, ParameterType.Memo, 4000, item.UpgradeMethod.Text);
				
				das.AddParameter("@VERSION_STRING", System.Data.ParameterDirection.Input, ParameterType.Memo, 4000, item.Version.Value);
				

				// The return-value slot receives the procedure's return code, which becomes the
				// method's result.
				das.AddParameter("@return", System.Data.ParameterDirection.ReturnValue, ParameterType.Int32, 4);

				das.Execute(System.Data.CommandType.StoredProcedure, "INSERT_PROCESSOR");
				// The result is read by the same parameter name it was registered under.
				das.GetParameterValue("@return", out identifier);
				das.ClearParameters();

				// A non-positive result is passed back as it is, so callers see the procedure's
				// own code.
				if (identifier <= 0)
					return identifier;
			}
			catch (Exception)
			{
				// Any exception is swallowed and reported as -1. The finally block still runs
				// afterwards.
				return -1;
			}
			finally
			{
				// Clearing here covers exits through the catch block, where the parameters were
				// never cleared.
				das.ClearParameters();
			}

			return identifier;
		}

	}
}
