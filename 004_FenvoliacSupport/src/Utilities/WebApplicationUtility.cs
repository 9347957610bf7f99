namespace Fenvolia.cSupport.Utilities
{
    using System;
    using System.Reflection;
    using System.IO;
    using Microsoft.Win32;
    using System.Web;
    using Fenvolia.Exceptions;

    /// <summary>
    /// Provides methods that complement the ASP.Net's web application capabilities
    /// </summary>
    public class WebApplicationUtility
    {
        #region Constants
        /// <summary>
        /// The registry key that is used to store the web application
        /// path. Since the registry is not part of this assembly,
        /// we provide the registry key "SOFTWARE\FENVOLIA Software\cSupport\AppRootDir"
        /// </summary>
        private const string REGISTRY_KEY = @"SOFTWARE\FENVOLIA Software\cSupport";

        /// <summary>
        /// The name of the registry key value that stores the path to the web application
        /// </summary>
        private const string REGISTRY_KEY_VALUE_NAME = "AppRootDir";

        /// <summary>
        /// The name of the web configuration file
        /// </summary>
        private const string WEB_CONFIG = "Web.config";
        
        #endregion

        #region GetWebApplicationPath()
        /// <summary>
        /// Returns a string indicating the path to the web application
        /// </summary>
        /// <returns>A path to the current cSupport web application</returns>
        public static string GetWebApplicationPath()
        {
            // The assembly's parent folder is tried first, and the registry only as a fallback.
            // Every failure reaches the caller as a FenvoliaException.
            try
            {
                // First, we get the path of the actual executing assembly
                // minus one directory, which should be the /Bin directory
                // of the web application
                string path = Directory.GetParent(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location)).FullName;

                // Is there a web.config file in the expected directory? If so, return that path
                if (File.Exists(Path.Combine(path, WEB_CONFIG)))
                    return path;
                
                // If there's not, let's move on to getting the registry entry
                string appRoot = string.Empty;
                // OpenSubKey returns null when the key is absent and opens it read-only. A
                // non-string value fails the cast below and is wrapped by the general catch.
                RegistryKey subKey = Registry.LocalMachine.OpenSubKey(REGISTRY_KEY);
                if (subKey != null && subKey.GetValue(REGISTRY_KEY_VALUE_NAME) != null)
                    appRoot = (string)subKey.GetValue(REGISTRY_KEY_VALUE_NAME);

                // Closed before the checks below, so their throws do not leave the key open.
                if (subKey != null)
                    subKey.Close();

                // Do we have a value in the registry
                if (appRoot == string.Empty)
                {
                    // Reached when the key or the value is missing, or the value is empty.
                    // "Expected Path" is the parent of the assembly's folder.
                    FenvoliaException ex = new FenvoliaException("Web.config does not exist in the expected web application path.");
                    ex.AdditionalInformation.Add("Expected Path", path);
                    throw ex;
                }

                // Does the directory in the registry exist?
                if (Directory.Exists(appRoot))
                {
                    // Is there a web.config file in the expected directory? If so, return that path
                    if (File.Exists(Path.Combine(appRoot, WEB_CONFIG)))
                        return appRoot;

                    // The registry folder exists but holds no Web.config.
                    FenvoliaException ex = new FenvoliaException("Web.config does not exist in the expected web application path or the path specified in the registry.");
                    ex.AdditionalInformation.Add("Expected Path", path);
                    ex.AdditionalInformation.Add("Registry Entry", @"SOFTWARE\FENVOLIA Software\cSupport\AppRootDir");
                    ex.AdditionalInformation.Add("Registry Value", appRoot);
                    throw ex;
                }

                // If we got here, the directory path doesn't exist
                FenvoliaException gex = new FenvoliaException("Web.config does not exist in the expected web application path and the path specified in the registry does not exist.");
                // The registry folder itself does not exist.
                gex.AdditionalInformation.Add("Expected Path", path);
                gex.AdditionalInformation.Add("Registry Entry", @"SOFTWARE\FENVOLIA Software\cSupport\AppRootDir");
                gex.AdditionalInformation.Add("Registry Value", appRoot);
                throw gex;
            }
            catch (FenvoliaException)
            {
                // Own exceptions pass through unwrapped, so their messages and
                // AdditionalInformation reach the caller intact.
                throw;
            }
            catch (Exception ex)
            {
                // Anything else, such as registry access, IO or cast failures, is wrapped with the
                // original as the inner exception.
                FenvoliaException gex = new FenvoliaException("An error occurred locating the web application path.", ex);
                throw gex;
            }//catch
        }
        #endregion

        #region GetWebConfigFilePath()
        /// <summary>
        /// Returns the path to the web configuration file using the 
        /// web application path as location
        /// </summary>
        /// <returns>A path to the current cSupport web configuration file</returns>
        public static string GetWebConfigFilePath()
        {
            try
            {
                // GetWebApplicationPath returns only a folder in which Web.config existed when it
                // was checked.
                return Path.Combine(WebApplicationUtility.GetWebApplicationPath(), WEB_CONFIG);
            }
            catch (FenvoliaException)
            {
                // Keeps the detailed lookup exceptions instead of re-wrapping them.
                throw;
            }
            catch (Exception ex)
            {
                // Only non-Fenvolia failures are wrapped here.
                throw new FenvoliaException("Unable to get the path to the Web.config file", ex);
            }
        }
        #endregion
    }
}
