/*
 * Stores, fetches, deletes and copies knowledge-base attachments through stored procedures on das.
 * Each method adds its parameters, executes, reads @return where one is declared, and then clears
 * the parameters. KBaseAttachmentData carries one file's name, type, size and bytes into
 * SaveAttachmentForKBEntry. Knowledge-base, incident and problem numbers are all passed as Text
 * parameters of size 10.
 */
using System;
using System.Data;

using Fenvolia.Data.Access;

namespace Fenvolia.cSupport.Data.Proxy
{
	/// <summary>
	/// Its fields have no initializers, so FileName, FileType and FileData start null and ID and
	/// FileSize start at 0.
	/// </summary>
	public class KBaseAttachmentData
	{
		public int ID;
		public string FileName;
		public string FileType;
		public int FileSize;
		public byte[] FileData;
	}


	public class KBaseProxyService : DataProxyService
	{
		/// <summary>
		/// Returns attachment details for one knowledge-base number as a DataSet.
		/// </summary>
		public System.Data.DataSet GetAttachmentsForKBEntry(string kbNumber)
		{
			das.AddParameter("@kbNumber", ParameterDirection.Input, ParameterType.Text, 10, kbNumber);
			DataSet results;
			das.Execute(CommandType.StoredProcedure, "GET_KBASE_ATTACHMENT_DETAILS", "KBASE_ATTACHMENTS", out results);
			das.ClearParameters();
			return results;
		}

		public int SaveAttachmentForKBEntry(string kbNumber, KBaseAttachmentData attachment)
		{
			das.AddParameter("@kbNumber", ParameterDirection.Input, ParameterType.Text, 10, kbNumber);
			// FileData is sent as an Image parameter sized Int32.MaxValue. FileSize is sent as
			// given rather than taken from FileData.Length, and ID is not sent at all.
			das.AddParameter("@fileData", ParameterDirection.Input, ParameterType.Image, Int32.MaxValue, attachment.FileData);
			das.AddParameter("@fileName", ParameterDirection.Input, ParameterType.VarChar, 255, attachment.FileName);
			das.AddParameter("@fileSize", ParameterDirection.Input, ParameterType.Int32, 4, attachment.FileSize);
			das.AddParameter("@fileType", ParameterDirection.Input, ParameterType.VarChar, 255, attachment.FileType);
			das.AddParameter("@return", ParameterDirection.ReturnValue, ParameterType.Int32, 4);

			das.Execute(CommandType.StoredProcedure, "SAVE_KBASE_ATTACHMENT");
			int retVal;
			das.GetParameterValue("@return", out retVal);
			das.ClearParameters();
			return retVal;
		}

		/// <summary>
		/// Looks up one attachment by its numeric ID rather than by knowledge-base number.
		/// </summary>
		public System.Data.DataSet GetAttachmentFromKBEntryForDownload(int attachmentID)
		{
			das.AddParameter("@attachmentID", ParameterDirection.Input, ParameterType.Int32, 4, attachmentID);
			DataSet results;
			das.Execute(CommandType.StoredProcedure, "GET_KBASE_ATTACHMENT_FOR_DOWNLOAD", "KBASE_ATTACHMENTS", out results);
			das.ClearParameters();
			return results;
		}


		public int DeleteAttachmentFromKBEntry(int intID)
		{
			das.AddParameter("@id", ParameterDirection.Input, ParameterType.Int32, 4, intID);
			das.AddParameter("@return", ParameterDirection.ReturnValue, ParameterType.Int32, 4);

			das.Execute(CommandType.StoredProcedure, "DELETE_KBASE_ATTACHMENT");
			int retVal;
			das.GetParameterValue("@return", out retVal);
			das.ClearParameters();
			return retVal;
		}

		/// <summary>
		/// The copy happens inside the database. Only the procedure's return value comes back to
		/// the caller.
		/// </summary>
		public int CopyIncidentAttachmentsToKBase(string incidentNumber, string kbNumber)
		{
			das.AddParameter("@incidentNumber", ParameterDirection.Input, ParameterType.Text, 10, incidentNumber);
			das.AddParameter("@kbNumber", ParameterDirection.Input, ParameterType.Text, 10, kbNumber);
			das.AddParameter("@return", ParameterDirection.ReturnValue, ParameterType.Int32, 4);

			das.Execute(CommandType.StoredProcedure, "COPY_INCIDENT_ATTACHMENTS_TO_KBASE");
			int retVal;
			das.GetParameterValue("@return", out retVal);
			das.ClearParameters();
			return retVal;
		}


		/// <summary>
		/// Same pattern as CopyIncidentAttachmentsToKBase, keyed by a problem number.
		/// </summary>
		public int CopyProblemAttachmentsToKBase(string problemNumber, string kbNumber)
		{
			das.AddParameter("@problemNumber", ParameterDirection.Input, ParameterType.Text, 10, problemNumber);
			das.AddParameter("@kbNumber", ParameterDirection.Input, ParameterType.Text, 10, kbNumber);
			das.AddParameter("@return", ParameterDirection.ReturnValue, ParameterType.Int32, 4);

			das.Execute(CommandType.StoredProcedure, "COPY_PROBLEM_ATTACHMENTS_TO_KBASE");
			int retVal;
			das.GetParameterValue("@return", out retVal);
			das.ClearParameters();
			return retVal;
		}

	}
}
