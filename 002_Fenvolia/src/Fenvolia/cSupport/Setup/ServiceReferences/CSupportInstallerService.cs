using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace Fenvolia.cSupport.Setup.CSupportInstallerService
{
	/// <summary>
	/// The vendor's installer service: issues a new licence for a serial number, files an
	/// incident for a failed install and takes the run's statistics.
	/// </summary>
	[ServiceContract(Namespace = "http://webservices.fenvolia.com/installer", ConfigurationName = "CSupportInstallerService.ICSupportInstallerService")]
	public interface ICSupportInstallerService
	{
		[OperationContract]
		GetLicenseResponse GetNewLicense(GetLicenseRequest request);

		[OperationContract]
		CreateIncidentResponce CreateIncident(CreateIncidentRequest request);

		[OperationContract]
		[ServiceKnownType(typeof(bool))]
		[ServiceKnownType(typeof(int))]
		void UploadStatistics(Dictionary<string, object> statistics);
	}

	[DataContract(Namespace = "http://webservices.fenvolia.com/installer")]
	public class GetLicenseRequest
	{
		[DataMember] public string FirstName { get; set; }
		[DataMember] public string LastName { get; set; }
		[DataMember] public string EmailAddress { get; set; }
		[DataMember] public string PhoneNumber { get; set; }
		[DataMember] public Guid SerialNumber { get; set; }
	}

	[DataContract(Namespace = "http://webservices.fenvolia.com/installer")]
	public class GetLicenseResponse
	{
		/// <summary>
		/// The new licence file's text; empty when none was issued (see ErrorMessage).
		/// </summary>
		[DataMember] public string LicenseFileText { get; set; }
		[DataMember] public string ErrorMessage { get; set; }
		[DataMember] public bool EmailSent { get; set; }
	}

	[DataContract(Namespace = "http://webservices.fenvolia.com/installer")]
	public class CreateIncidentRequest
	{
		[DataMember] public Dictionary<string, string> Values { get; set; }
	}

	[DataContract(Namespace = "http://webservices.fenvolia.com/installer")]
	public class CreateIncidentResponce
	{
		[DataMember] public string IncidentNumber { get; set; }
		[DataMember] public string IncidentURL { get; set; }
	}

	/// <summary>
	/// The client; its endpoint is read from the program's configuration
	/// (system.serviceModel/client, contract CSupportInstallerService.ICSupportInstallerService).
	/// </summary>
	public class CSupportInstallerServiceClient : ClientBase<ICSupportInstallerService>, ICSupportInstallerService, IDisposable
	{
		public CSupportInstallerServiceClient()
		{
		}

		public GetLicenseResponse GetNewLicense(GetLicenseRequest request)
		{
			return Channel.GetNewLicense(request);
		}

		public CreateIncidentResponce CreateIncident(CreateIncidentRequest request)
		{
			return Channel.CreateIncident(request);
		}

		public void UploadStatistics(Dictionary<string, object> statistics)
		{
			Channel.UploadStatistics(statistics);
		}

		/// <summary>
		/// Closes the channel, or aborts it when it faulted (Close would throw then).
		/// </summary>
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
