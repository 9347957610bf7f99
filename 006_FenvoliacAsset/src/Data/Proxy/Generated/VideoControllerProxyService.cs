/*
 * Writes one video controller record for an asset through INSERT_VIDEO_CONTROLLER and returns the
 * identifier the procedure reports. Insert binds the asset identifier, then each property of the
 * item, to named parameters on the inherited das. Most numeric properties are sent both as a
 * number and as text. It then adds a return-value slot, executes the procedure and reads the code
 * back. Exceptions collapse to -1, and the finally block empties the parameter list so the shared
 * das starts clean on the next call.
 */
using System;
using Fenvolia.Data.Access;
using Fenvolia.cAsset.Facade.Schema.Hardware;

namespace Fenvolia.cAsset.Data.Proxy.Generated
{
	internal class VideoControllerProxyService : DataProxyService
	{
		public VideoControllerProxyService()
		{
		}
		
		public Int32 Insert(Int32 assetIdentifier, VideoController item)
		{
			Int32 identifier = 0;

			try
			{
				// The asset identifier comes first and ties the controller row to its owning
				// asset.
				das.AddParameter("@ID_ASSET", System.Data.ParameterDirection.Input, ParameterType.Int32, 4, assetIdentifier);

				
				// Adapter RAM, colour depth, resolutions, colour count and refresh rates use Int64
				// with size 8, and each is paired with a _STRING Memo carrying its Text.
				das.AddParameter("@ADAPTER_RAM", System.Data.ParameterDirection.Input, ParameterType.Int64, 8, item.AdapterRAM.Value);
				das.AddParameter("@ADAPTER_RAM_STRING", System.Data.ParameterDirection.Input, ParameterType.Memo, 4000, item.AdapterRAM.Text);
				
				das.AddParameter("@CURRENT_BITS_PER_PIXEL", System.Data.ParameterDirection.Input, ParameterType.Int64, 8, item.CurrentBitsPerPixel.Value);
				das.AddParameter("@CURRENT_BITS_PER_PIXEL_STRING", System.Data.ParameterDirection.Input, ParameterType.Memo, 4000, item.CurrentBitsPerPixel.Text);
				
				das.AddParameter("@CURRENT_HORIZONTAL_RESOLUTION", System.Data.ParameterDirection.Input, ParameterType.Int64, 8, item.CurrentHorizontalResolution.Value);
				das.AddParameter("@CURRENT_HORIZONTAL_RESOLUTION_STRING", System.Data.ParameterDirection.Input, ParameterType.Memo, 4000, item.CurrentHorizontalResolution.Text);
				
				das.AddParameter("@CURRENT_NUMBER_OF_COLORS", System.Data.ParameterDirection.Input, ParameterType.Int64, 8, item.CurrentNumberOfColors.Value);
				das.AddParameter("@CURRENT_NUMBER_OF_COLORS_STRING", System.Data.ParameterDirection.Input, ParameterType.Memo, 4000, item.CurrentNumberOfColors.Text);
				
				das.AddParameter("@CURRENT_REFRESH_RATE", System.Data.ParameterDirection.Input, ParameterType.Int64, 8, item.CurrentRefreshRate.Value);
				das.AddParameter("@CURRENT_REFRESH_RATE_STRING", System.Data.ParameterDirection.Input, ParameterType.Memo, 4000, item.CurrentRefreshRate.Text);
				
				das.AddParameter("@CURRENT_VERTICAL_RESOLUTION", System.Data.ParameterDirection.Input, ParameterType.Int64, 8, item.CurrentVerticalResolution.Value);
				das.AddParameter("@CURRENT_VERTICAL_RESOLUTION_STRING", System.Data.ParameterDirection.Input, ParameterType.Memo, 4000, item.CurrentVerticalResolution.Text);
				
				das.AddParameter("@DESCRIPTION_STRING", System.Data.ParameterDirection.Input, ParameterType.Memo, 4000, item.Description.Value);
				
				das.AddParameter("@DRIVER_SPECIFIC_PENS", System.Data.ParameterDirection.Input, ParameterType.Int64, 8, item.DriverSpecificPens.Value);
				das.AddParameter("@DRIVER_SPECIFIC_PENS_STRING", System.Data.ParameterDirection.Input, ParameterType.Memo, 4000, item.DriverSpecificPens.Text);
				
				// The driver date goes through the inherited AddInputParameter helper with 1
				// January 1900 as its third argument.
				AddInputParameter("@DRIVER_DATE", (System.DateTime)item.DriverDate.Value, new System.DateTime(1900, 01, 01));
				
				das.AddParameter("@DRIVER_VERSION_STRING", System.Data.ParameterDirection.Input, ParameterType.Memo, 4000, item.DriverVersion.Value);
				
				das.AddParameter("@INSTALLED_DISPLAY_DRIVERS_STRING", System.Data.ParameterDirection.Input, ParameterType.Memo, 4000, item.InstalledDisplayDrivers.Value);
				
				das.AddParameter("@MAX_REFRESH_RATE", System.Data.ParameterDirection.Input, ParameterType.Int64, 8, item.MaxRefreshRate.Value);
				das.AddParameter("@MAX_REFRESH_RATE_STRING", System.Data.ParameterDirection.Input, ParameterType.Memo, 4000, item.MaxRefreshRate.Text);
				
				das.AddParameter("@MIN_REFRESH_RATE", System.Data.ParameterDirection.Input, ParameterType.Int64, 8, item.MinRefreshRate.Value);
				das.AddParameter("@MIN_REFRESH_RATE_STRING", System.Data.ParameterDirection.Input, ParameterType.Memo, 4000, item.MinRefreshRate.Text);
				
				das.AddParameter("@NAME_STRING", System.Data.ParameterDirection.Input, ParameterType.Memo, 4000, item.Name.Value);
				
				das.AddParameter("@STATUS_STRING", System.Data.ParameterDirection.Input, ParameterType.Memo, 4000, item.Status.Value);
				
				// VideoArchitecture and VideoMemoryType are the only numeric codes here sent as
				// Int32 with size 4, each with a text twin.
				das.AddParameter("@VIDEO_ARCHITECTURE", System.Data.ParameterDirection.Input, ParameterType.Int32, 4, item.VideoArchitecture.Value);
				das.AddParameter("@VIDEO_ARCHITECTURE_STRING", System.Data.ParameterDirection.Input, ParameterType.Memo, 4000, item.VideoArchitecture.Text);
				
				das.AddParameter("@VIDEO_MEMORY_TYPE", System.Data.ParameterDirection.Input, ParameterType.Int32, 4, item.VideoMemoryType.Value);
				das.AddParameter("@VIDEO_MEMORY_TYPE_STRING", System.Data.ParameterDirection.Input, ParameterType.Memo, 4000, item.VideoMemoryType.Text);
				
				// Description, mode description, processor and the driver strings carry only
				// Value, as Memo of size 4000.
				das.AddParameter("@VIDEO_MODE_DESCRIPTION_STRING", System.Data.ParameterDirection.Input, ParameterType.Memo, 4000, item.VideoModeDescription.Value);
				
				das.AddParameter("@VIDEO_PROCESSOR_STRING", System.Data.ParameterDirection.Input, ParameterType.Memo, 4000, item.VideoProcessor.Value);
				

				// The procedure's return code lands in this slot and becomes the method's result.
				das.AddParameter("@return", System.Data.ParameterDirection.ReturnValue, ParameterType.Int32, 4);

				das.Execute(System.Data.CommandType.StoredProcedure, "INSERT_VIDEO_CONTROLLER");
				das.GetParameterValue("@return", out identifier);
				das.ClearParameters();

				// A non-positive code is returned as it is, so callers must tell failures from
				// identifiers by sign.
				if (identifier <= 0)
					return identifier;
			}
			catch (Exception)
			{
				// Any exception is swallowed and reported as -1.
				return -1;
			}
			finally
			{
				// Clearing here also covers exits through the catch block, where the parameters
				// were never cleared.
				das.ClearParameters();
			}

			return identifier;
		}

	}
}
