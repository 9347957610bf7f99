/*
 * Writes one Process record, tied to an asset, to the database through the INSERT_PROCESS stored
 * procedure and returns the identifier that the procedure reports. Insert fills the parameter list
 * of the inherited das with the asset identifier and each property of the item. It then adds a
 * return-value slot, runs the procedure, reads the slot back and clears the list. Any exception
 * yields -1. The list is cleared on every exit, so the shared das starts empty for the next call.
 */
using System;
using Fenvolia.Data.Access;
using Fenvolia.cAsset.Facade.Schema.Software;

namespace Fenvolia.cAsset.Data.Proxy.Generated
{
	internal class ProcessProxyService : DataProxyService
	{
		public ProcessProxyService()
		{
		}
		
		public Int32 Insert(Int32 assetIdentifier, Process item)
		{
			Int32 identifier = 0;

			try
			{
				// @ID_ASSET links the new row to its owning asset. Collection proxies pass their
				// containing identifier through this argument.
				das.AddParameter("@ID_ASSET", System.Data.ParameterDirection.Input, ParameterType.Int32, 4, assetIdentifier);

				
				das.AddParameter("@COMMAND_LINE_STRING", System.Data.ParameterDirection.Input, ParameterType.Memo, 4000, item.CommandLine.Value);
				
				// The creation date goes through the inherited AddInputParameter helper instead of
				// das.AddParameter, with 1 January 1900 as its third argument.
				AddInputParameter("@CREATION_DATE", (System.DateTime)item.CreationDate.Value, new System.DateTime(1900, 01, 01));
				
				das.AddParameter("@EXECUTABLE_PATH_STRING", System.Data.ParameterDirection.Input, ParameterType.Memo, 4000, item.ExecutablePath.Value);
				
				das.AddParameter("@HANDLE_STRING", System.Data.ParameterDirection.Input, ParameterType.Memo, 4000, item.Handle.Value);
				
				// Counters and sizes are sent as Int64 with size 8, and text fields as Memo with
				// size 4000.
				das.AddParameter("@HANDLE_COUNT", System.Data.ParameterDirection.Input, ParameterType.Int64, 8, item.HandleCount.Value);
				
				das.AddParameter("@KERNEL_MODE_TIME", System.Data.ParameterDirection.Input, ParameterType.Int64, 8, item.KernelModeTime.Value);
				
				das.AddParameter("@NAME_STRING", System.Data.ParameterDirection.Input, ParameterType.Memo, 4000, item.Name.Value);
				
				das.AddParameter("@DESCRIPTION_STRING", System.Data.ParameterDirection.Input, ParameterType.Memo, 4000, item.Description.Value);
				
				das.AddParameter("@OTHER_OPERATION_COUNT", System.Data.ParameterDirection.Input, ParameterType.Int64, 8, item.OtherOperationCount.Value);
				
				das.AddParameter("@OTHER_TRANSFER_COUNT", System.Data.ParameterDirection.Input, ParameterType.Int64, 8, item.OtherTransferCount.Value);
				
				das.AddParameter("@PAGE_FAULTS", System.Data.ParameterDirection.Input, ParameterType.Int64, 8, item.PageFaults.Value);
				
				das.AddParameter("@PRIORITY", System.Data.ParameterDirection.Input, ParameterType.Int64, 8, item.Priority.Value);
				
				das.AddParameter("@PROCESS_ID", System.Data.ParameterDirection.Input, ParameterType.Int64, 8, item.ProcessId.Value);
				
				das.AddParameter("@READ_OPERATION_COUNT", System.Data.ParameterDirection.Input, ParameterType.Int64, 8, item.ReadOperationCount.Value);
				
				das.AddParameter("@READ_TRANSFER_COUNT", System.Data.ParameterDirection.Input, ParameterType.Int64, 8, item.ReadTransferCount.Value);
				
				das.AddParameter("@THREAD_COUNT", System.Data.ParameterDirection.Input, ParameterType.Int64, 8, item.ThreadCount.Value);
				
				das.AddParameter("@WORKING_SET_SIZE", System.Data.ParameterDirection.Input, ParameterType.Int64, 8, item.WorkingSetSize.Value);
				
				das.AddParameter("@WRITE_OPERATION_COUNT", System.Data.ParameterDirection.Input, ParameterType.Int64, 8, item.WriteOperationCount.Value);
				
				das.AddParameter("@WRITE_TRANSFER_COUNT", System.Data.ParameterDirection.Input, ParameterType.Int64, 8, item.WriteTransferCount.Value);
				

				// The procedure's return code lands in this slot, and GetParameterValue reads it
				// back by the same name.
				das.AddParameter("@return", System.Data.ParameterDirection.ReturnValue, ParameterType.Int32, 4);

				das.Execute(System.Data.CommandType.StoredProcedure, "INSERT_PROCESS");
				das.GetParameterValue("@return", out identifier);
				das.ClearParameters();

				// A zero or negative result is returned unchanged, exactly like a positive one, so
				// callers must check the sign themselves.
				if (identifier <= 0)
					return identifier;
			}
			catch (Exception)
			{
				// Any failure while binding, executing or reading the result becomes -1 instead of
				// propagating.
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
