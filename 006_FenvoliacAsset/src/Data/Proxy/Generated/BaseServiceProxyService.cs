/*
 * Writes one base service row for an asset through INSERT_BASE_SERVICE and returns the new row's
 * identifier. Each field is read through its Value property and sent as a typed input parameter.
 * The return value is captured as the identifier, and any exception produces -1 instead.
 */
using System;
using System.Data;
using Fenvolia.Data.Access;
using cNetSchema = Fenvolia.cAsset.Facade.Schema;

namespace Fenvolia.cAsset.Data.Proxy.Generated
{
	/// <summary>
	/// This class represents a Proxy class for the BASE_SERVICE table in ASP_ASSET database.
	/// </summary>
	internal class BaseServiceProxyService :
		DataProxyService
	{
		#region constructor(s)

		public BaseServiceProxyService()
			: base()
		{ }

		#endregion

		#region command execution methods

		/// <summary>
		/// Insert a set of items (rows) into the table
		/// </summary>
		public int Insert(int assetIdentifier, cNetSchema.Software.BaseService item)
		{
			int newIdentifier = 0;

			try
			{
				// Every field is dereferenced through .Value, so a null wrapper on any of them
				// throws and the method returns -1 before the procedure runs. The values
				// themselves are passed through without the null-or-empty checks the asset's text
				// fields get.
				das.AddParameter("@ID_ASSET", ParameterDirection.Input, ParameterType.Integer, 4, assetIdentifier);
				das.AddParameter("@ACCEPT_PAUSE", ParameterDirection.Input, ParameterType.Bool, 1, item.AcceptPause.Value);
				das.AddParameter("@ACCEPT_STOP", ParameterDirection.Input, ParameterType.Bool, 1, item.AcceptStop.Value);
				das.AddParameter("@DESCRIPTION_STRING", ParameterDirection.Input, ParameterType.String, 4000, item.Description.Value);
				das.AddParameter("@DESKTOP_INTERACT", ParameterDirection.Input, ParameterType.Bool, 1, item.DesktopInteract.Value);
				das.AddParameter("@DISPLAY_NAME_STRING", ParameterDirection.Input, ParameterType.String, 4000, item.DisplayName.Value);
				das.AddParameter("@PATH_NAME_STRING", ParameterDirection.Input, ParameterType.String, 4000, item.PathName.Value);
				// ProcessID goes out as an 8-byte ULong parameter. It is the only field besides
				// the asset identifier that is neither a string nor a boolean.
				das.AddParameter("@PROCESS_ID", ParameterDirection.Input, ParameterType.ULong, 8, item.ProcessID.Value);
				das.AddParameter("@SERVICE_TYPE_STRING", ParameterDirection.Input, ParameterType.String, 4000, item.ServiceType.Value);
				das.AddParameter("@STARTED", ParameterDirection.Input, ParameterType.Bool, 1, item.Started.Value);
				das.AddParameter("@START_MODE_STRING", ParameterDirection.Input, ParameterType.String, 4000, item.StartMode.Value);
				das.AddParameter("@START_NAME_STRING", ParameterDirection.Input, ParameterType.String, 4000, item.StartName.Value);
				das.AddParameter("@STATE_STRING", ParameterDirection.Input, ParameterType.String, 4000, item.State.Value);
				das.AddParameter("@STATUS_STRING", ParameterDirection.Input, ParameterType.String, 4000, item.Status.Value);
				das.AddParameter("@return", ParameterDirection.ReturnValue, ParameterType.Integer, 4);

				das.Execute(CommandType.StoredProcedure, "INSERT_BASE_SERVICE");
				das.GetParameterValue("@return", out newIdentifier);
				das.ClearParameters();

				// A non-positive identifier comes back unchanged. A service has no child rows, so
				// a positive one is returned the same way below.
				if (newIdentifier <= 0) return newIdentifier;

			}
			catch (Exception) { return -1; }
			finally { das.ClearParameters(); }

			return newIdentifier;
		}

		#endregion
	}
}
