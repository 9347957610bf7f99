using System;
using System.Web.Services;
using System.Web.Services.Protocols;

namespace Fenvolia.cSupport.Setup.RepClientConfigurationService
{
	/// <summary>
	/// SOAP client of the rep web application's WebServices/ConfigurationService.asmx; the
	/// caller sets Url to the installed desktop's address.
	/// </summary>
	[WebServiceBinding(Name = "ConfigurationServiceSoap", Namespace = "http://webservices.fenvolia.com")]
	public class ConfigurationService : SoapHttpClientProtocol
	{
		public ConfigurationService()
		{
		}

		/// <summary>
		/// The version of the installed desktop, e.g. "9.0.1.0".
		/// </summary>
		[SoapDocumentMethod("http://webservices.fenvolia.com/GetApplicationVersion",
			RequestNamespace = "http://webservices.fenvolia.com", ResponseNamespace = "http://webservices.fenvolia.com",
			Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		public string GetApplicationVersion()
		{
			object[] results = this.Invoke("GetApplicationVersion", new object[0]);
			return (string)results[0];
		}
	}
}
