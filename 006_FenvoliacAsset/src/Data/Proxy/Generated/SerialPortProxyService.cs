/*
 * Writes one serial port row for an asset through INSERT_SERIAL_PORT and returns the identifier
 * the procedure reports. All four descriptive properties go as Memo strings of size 4000. Binding
 * the asset link, adding a return slot, executing, reading the result and clearing the parameters
 * happen in that order.
 */
using System;
using Fenvolia.Data.Access;
using Fenvolia.cAsset.Facade.Schema.Hardware;

namespace Fenvolia.cAsset.Data.Proxy.Generated
{
	internal class SerialPortProxyService : DataProxyService
	{
		public SerialPortProxyService()
		{
		}
		
		public Int32 Insert(Int32 assetIdentifier, SerialPort item)
		{
			Int32 identifier = 0;

			try
			{
				das.AddParameter("@ID_ASSET", System.Data.ParameterDirection.Input, ParameterType.Int32, 4, assetIdentifier);

				
				das.AddParameter("@DESCRIPTION_STRING", System.Data.ParameterDirection.Input, ParameterType.Memo, 4000, item.Description.Value);
				
				das.AddParameter("@DEVICE_ID_STRING", System.Data.ParameterDirection.Input, ParameterType.Memo, 4000, item.DeviceID.Value);
				
				das.AddParameter("@NAME_STRING", System.Data.ParameterDirection.Input, ParameterType.Memo, 4000, item.Name.Value);
				
				das.AddParameter("@STATUS_STRING", System.Data.ParameterDirection.Input, ParameterType.Memo, 4000, item.Status.Value);
				

				das.AddParameter("@return", System.Data.ParameterDirection.ReturnValue, ParameterType.Int32, 4);

				das.Execute(System.Data.CommandType.StoredProcedure, "INSERT_SERIAL_PORT");
				// Reads the procedure's return code into identifier by the name registered just
				// above.
				das.GetParameterValue("@return", out identifier);
				das.ClearParameters();

				if (identifier <= 0)
					return identifier;
			}
			catch (Exception)
			{
				// Any exception ends the call with -1, and the finally block still clears the
				// parameters.
				return -1;
			}
			finally
			{
				das.ClearParameters();
			}

			return identifier;
		}

	}
}
