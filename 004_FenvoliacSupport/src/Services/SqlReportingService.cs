using System;
using System.Net;
using System.Web.Services.Protocols;
using Fenvolia.Exceptions;
using Fenvolia.cSupport.ReportingService;

namespace Fenvolia.cSupport.Services
{
    /// <summary>
    /// Static implementation of SQL Server Reporting Services 2005 as proxied by the cSupport web service.
    /// </summary>
    public class SqlReportingService
    {
        /// <summary>
        /// Static singleton instance for the 2005 edition of Reporting Services.
        /// </summary>
        static Fenvolia.cSupport.ReportingService.ReportingService2005 _instance;

        /// <summary>
        /// Static singleton instance of the report server edition.
        /// </summary>
        static string _reportServerEdition;

        /// <summary>
        /// Static constructor that sets up the web service proxy.
        /// </summary>
        static SqlReportingService()
        {
            _reportServerEdition = null;

            try
            {
                _instance = new Fenvolia.cSupport.ReportingService.ReportingService2005();
                _instance.Credentials = CredentialCache.DefaultCredentials;
                // ReportServerEdition reads this header after a call, so it must be set here
                // rather than left null.
                _instance.ServerInfoHeaderValue = new ServerInfoHeader();
            }
            catch (Exception e)
            {
                // A throw from a static constructor reaches callers wrapped in
                // TypeInitializationException, and the type stays unusable for the rest of the app
                // domain.
                throw new FenvoliaException(
                    string.Format(
                        "The attempt to connect to the report server at {0} failed. Make sure report server connection settings are valid.",
                        global::Fenvolia.cSupport.Properties.Settings.Default.Fenvolia_cSupport_ReportingService_ReportingService2005), e);
            }
        }

        /// <summary>
        /// Singleton instance for the 2005 edition of Reporting Services.
        /// </summary>
        public static Fenvolia.cSupport.ReportingService.ReportingService2005 WebService
        {
            get { return _instance; }
        }

        /// <summary>
        /// Report Server edition as a string.
        /// </summary>
        public static string ReportServerEdition
        {
            get
            {
                // need to access the web service to get this value
                if (_reportServerEdition == null)
                {
                    // The listing is discarded; the call is made only so the server info header
                    // holds the edition.
                    WebService.ListChildren("/", false);
                    // If the header holds no edition, this stays null and every later read calls
                    // the server again.
                    _reportServerEdition = WebService.ServerInfoHeaderValue.ReportServerEdition;
                }

                return _reportServerEdition;
            }
        }
    }
}
