using System;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace Fenvolia.cSupport.Setup
{
	/// <summary>
	/// SOAP client of SQL Server Reporting Services' ReportService2005.asmx endpoint; the caller
	/// sets Url to the report server's ReportService2005.asmx.
	/// </summary>
	[WebServiceBinding(Name = "ReportingService2005Soap", Namespace = ReportingService2005.ServiceNamespace)]
	public class ReportingService2005 : SoapHttpClientProtocol
	{
		public const string ServiceNamespace = "http://schemas.microsoft.com/sqlserver/2005/06/30/reporting/reportingservices";

		private ServerInfoHeader serverInfoHeaderValue;

		public ReportingService2005()
		{
		}

		/// <summary>
		/// The server's ServerInfoHeader: sent with a request and filled from its response.
		/// </summary>
		public ServerInfoHeader ServerInfoHeaderValue
		{
			get { return serverInfoHeaderValue; }
			set { serverInfoHeaderValue = value; }
		}

		/// <summary>
		/// The names of the tasks the caller may perform on the item at the path ("/" is the
		/// root folder), such as "Create Folder" or "Create Report".
		/// </summary>
		[SoapHeader("ServerInfoHeaderValue", Direction = SoapHeaderDirection.Out)]
		[SoapDocumentMethod(ServiceNamespace + "/GetPermissions",
			RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace,
			Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		[return: XmlArray("Permissions")]
		[return: XmlArrayItem("Operation", IsNullable = false)]
		public string[] GetPermissions(string Item)
		{
			object[] results = this.Invoke("GetPermissions", new object[] { Item });
			return (string[])results[0];
		}
	}

	/// <summary>
	/// The header in which the report server tells its build and edition.
	/// </summary>
	[XmlType(Namespace = ReportingService2005.ServiceNamespace)]
	[XmlRoot(Namespace = ReportingService2005.ServiceNamespace, IsNullable = false)]
	public class ServerInfoHeader : SoapHeader
	{
		private string reportServerVersionNumber;
		private string reportServerEdition;
		private string reportServerVersion;
		private string reportServerDateTime;

		public string ReportServerVersionNumber
		{
			get { return reportServerVersionNumber; }
			set { reportServerVersionNumber = value; }
		}

		/// <summary>
		/// The edition, such as "Standard" or "Enterprise".
		/// </summary>
		public string ReportServerEdition
		{
			get { return reportServerEdition; }
			set { reportServerEdition = value; }
		}

		public string ReportServerVersion
		{
			get { return reportServerVersion; }
			set { reportServerVersion = value; }
		}

		public string ReportServerDateTime
		{
			get { return reportServerDateTime; }
			set { reportServerDateTime = value; }
		}
	}
}
