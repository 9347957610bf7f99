using System;

using System.Runtime.Remoting.Contexts;
using System.ServiceModel.Activation;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.ServiceModel.Configuration;
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Channels;
using Fenvolia.LoggingManagement;

using System.Collections.Specialized;
using Fenvolia.cSupport.Data;
using Fenvolia.Exceptions;
using System.Linq;
using Proxy = Fenvolia.cSupport.Data.Proxy;

namespace Fenvolia.cSupport.Web.WebServices
{
    /// <summary>
    /// Derived from the .NET ServiceHostFactory class.
    /// Implement the CreateServiceHost method that handles
    /// initializing the ServiceHost.
    /// </summary>
    public class ApiServiceHostFactory : ServiceHostFactory
    {
        /// <summary>
        /// Override of <see cref="ServiceHostFactory"/> that instantiates and returns the <see cref="ServiceHost"/>.
        /// </summary>
        /// <param name="t">Service Type</param>
        /// <param name="baseAddresses">Used to specify the base addresses that the service hosts.</param>
        /// <returns><see cref="ServiceHost"/></returns>
        protected override ServiceHost CreateServiceHost(Type t, Uri[] baseAddresses)
        {
            // Stays null only if both creation attempts throw, and then the outer catch rethrows,
            // so a null host is never returned.
            ServiceHost host = null;

            try
            {
                try
                {
                    host = new ServiceHost(t, baseAddresses);
                }
                catch (Exception exception)
                {
                    // Records each base address that failed as "Base Address 0", "Base Address 1"
                    // and so on, for the warning entry.
                    int baseAddressIndex = 0;
                    NameValueCollection exceptionInformation = new NameValueCollection();
                    foreach (Uri baseAddress in baseAddresses)
                    {
                        exceptionInformation.Add(string.Format("Base Address {0}", baseAddressIndex++), baseAddress.ToString());
                    }

                    // Replaces every supplied address with the single configured one. If this host
                    // also fails to build, control goes to the outer catch and no warning is
                    // logged.
                    baseAddresses = new Uri[] { new Uri(Properties.Settings.Default.Api_Service_Base_Address) };

                    host = new ServiceHost(t, baseAddresses);

                    string message = string.Format("Using Api_Service_Base_Address value from web.config for the Api.{0}{1}",
                                                   Environment.NewLine,
                                                   ExceptionManager.BuildMessage(exception));

                    // Logged only after the fallback host was built.
                    LoggingManager.Publish(message, exceptionInformation, LogEntryLevel.Warning);
                }

				// Check for valid license
				if (Proxy.Config.SysConfig.License.ExpirationDate < DateTime.Now ||
				    Proxy.Config.SysConfig.License.LicenseType == Proxy.Config.LicenseProvider.LicenseTypes.Null ||
				    Proxy.Config.SysConfig.License.LicenseType == Proxy.Config.LicenseProvider.LicenseTypes.AssetManagement)
				{
					// Thrown after the host is built, so an expired licence or a Null or AssetManagement
					// licence type still blocks the service even when hosting succeeded.
					FaultException ex = new FaultException("A c.Support Service Desk License is required to access the c.Support API.");
					throw ex;
				}

                // The API's logins take and free the licensed sessions of this application.
                Fenvolia.cSupport.Api.Services.ApiService.ValidateSessionGuid = Licensing.SessionsLimit.ValidateSessionGuid;
                Fenvolia.cSupport.Api.Services.ApiService.RemoveSession = Licensing.SessionsLimit.RemoveSession;
            }
            catch (Exception exception)
            {
                // Every failure is published once here and then rethrown unchanged.
                ExceptionManager.Publish(exception);

                throw;
            }

            return host;
        }
    }
}
