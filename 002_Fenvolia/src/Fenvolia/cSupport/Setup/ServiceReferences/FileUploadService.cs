using System;
using System.IO;
using System.ServiceModel;

namespace Fenvolia.cSupport.Setup.FileUploadService
{
	/// <summary>
	/// The vendor's file upload service: attaches a file (such as the setup log) to an incident.
	/// </summary>
	[ServiceContract(Namespace = "http://webservices.fenvolia.com/installer", ConfigurationName = "FileUploadService.IFileUploadService")]
	public interface IFileUploadService
	{
		[OperationContract]
		void UploadFile(UploadFileMessage message);
	}

	/// <summary>
	/// Streamed message: the file's name, type and incident go in headers, its bytes in the body.
	/// </summary>
	[MessageContract]
	public class UploadFileMessage
	{
		[MessageHeader] public string FileName;
		[MessageHeader] public string ContentType;
		[MessageHeader] public string IncidentNumber;
		[MessageBodyMember] public Stream Data;
	}

	/// <summary>
	/// The client; its endpoint is read from the program's configuration
	/// (contract FileUploadService.IFileUploadService).
	/// </summary>
	public class FileUploadServiceClient : ClientBase<IFileUploadService>, IDisposable
	{
		public FileUploadServiceClient()
		{
		}

		public void UploadFile(string fileName, string contentType, string incidentNumber, Stream data)
		{
			UploadFileMessage message = new UploadFileMessage();
			message.FileName = fileName;
			message.ContentType = contentType;
			message.IncidentNumber = incidentNumber;
			message.Data = data;
			Channel.UploadFile(message);
		}

		void IDisposable.Dispose()
		{
			if (State == CommunicationState.Faulted)
			{
				Abort();
			}
			else if (State != CommunicationState.Closed)
			{
				Close();
			}
		}
	}
}
