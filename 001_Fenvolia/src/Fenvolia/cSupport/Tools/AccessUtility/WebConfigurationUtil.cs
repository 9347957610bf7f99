/*
 * Reads and writes two named connection strings and the authentication mode of a web
 * configuration, using the Config and Authentication members it inherits from ConfigurationUtil.
 * The getters return an empty ConnectionString when the section or entry is missing. They show a
 * message box and return an empty instance when reading or parsing throws. The setters write only
 * into entries that already exist and wrap any failure in InvalidDataException. Switching the
 * authentication mode also sets or resets the forms cookie name and login page.
 */
namespace Fenvolia.cSupport.Tools.AccessUtility
{
    using System;
    using System.Windows.Forms;
    using Fenvolia.Data.Access;
    using System.Web.Configuration;
    using System.IO;
    class WebConfigurationUtil : ConfigurationUtil
    {
        private const string WEB_CONFIG = "Web.config";

        /// <summary>
        /// Entry names looked up in the connectionStrings section.
        /// </summary>
        private const string CSUPPORT_CONNECTION_STRING_KEY = "Connection.String";
        private const string CASSET_CONNECTION_STRING_KEY = "Asset.Connection.String";

        /// <summary>
        /// The given path is handed to the base class as a FileInfo.
        /// </summary>
        public WebConfigurationUtil(string repClientPath) :
            base(new FileInfo(repClientPath))
        {
        }

        public ConnectionString CSupportConnectionString
        {
            get
            {
                try
                {
                    // Each level is checked for null, so a missing section or entry yields an
                    // empty ConnectionString instead of an exception.
                    if (this.Config != null &&
                        this.Config.ConnectionStrings != null &&
                        this.Config.ConnectionStrings.ConnectionStrings != null &&
                        this.Config.ConnectionStrings.ConnectionStrings[CSUPPORT_CONNECTION_STRING_KEY] != null)
                    {
                        // The text is parsed with the same flag that the setter passes to
                        // ToString, keeping reads and writes symmetric.
                        return ConnectionString.Parse(this.Config.ConnectionStrings.ConnectionStrings[CSUPPORT_CONNECTION_STRING_KEY].ConnectionString, true);
                    }
                    else
                    {
                        return new ConnectionString();
                    }
                }
                catch (Exception)
                {
                    // The message box blocks until dismissed. The empty result looks the same as a
                    // missing entry, so callers cannot tell the two apart by the return value.
                    MessageBox.Show("Failed to get connection string.  Verify your version of iSupport is 5.5 or later.");
                    return new ConnectionString();
                }
            }
            set
            {
                try
                {
                    // The entry must already exist. A missing key or a null value fails here and
                    // surfaces as InvalidDataException, and no entry is created.
                    this.Config.ConnectionStrings.ConnectionStrings[CSUPPORT_CONNECTION_STRING_KEY].ConnectionString = value.ToString(true);
                }
                catch (Exception)
                {
                    throw new InvalidDataException("Failed to set connection string.  Verify your version of iSupport is 5.5 or later.");
                }
            }
        }

        public AuthenticationMode AuthenticationMethod
        {
            get
            {
                return Authentication.Mode;
            }
            set
            {
                // Forms mode writes a cookie name and login page. Other modes put back the forms
                // element's defaults (an empty name or login page is refused by its validators), so
                // no Forms settings remain from an earlier choice.
                Authentication.Mode = value;

                if (value == AuthenticationMode.Forms)
                {
                    // These fixed values overwrite any custom cookie name or login page every time
                    // Forms is chosen.
                    Authentication.Forms.Name = ".ASPXFORMSAUTH";
                    Authentication.Forms.LoginUrl = "login.aspx";
                }
                else
                {
                    // Defaults are read from the element's property metadata, so no default values
                    // are repeated in this code.
                    Authentication.Forms.Name = (string)Authentication.Forms.ElementInformation.Properties["name"].DefaultValue;
                    Authentication.Forms.LoginUrl = (string)Authentication.Forms.ElementInformation.Properties["loginUrl"].DefaultValue;
                }
            }
        }
        /// <summary>
        /// Mirrors CSupportConnectionString with the asset key, including its message box and
        /// empty-result behaviour.
        /// </summary>
        public ConnectionString CAssetConnectionString
        {
            get
            {
                try
                {
                    if (this.Config != null &&
                        this.Config.ConnectionStrings != null &&
                        this.Config.ConnectionStrings.ConnectionStrings != null &&
                        this.Config.ConnectionStrings.ConnectionStrings[CASSET_CONNECTION_STRING_KEY] != null)
                    {
                        return ConnectionString.Parse(this.Config.ConnectionStrings.ConnectionStrings[CASSET_CONNECTION_STRING_KEY].ConnectionString, true);
                    }
                    else
                    {
                        return new ConnectionString();
                    }
                }
                catch (Exception)
                {
                    MessageBox.Show("Failed to get connection string.  Verify your version of iSupport is 5.5 or later.");
                    return new ConnectionString();
                }
            }
            set
            {
                try
                {
                    this.Config.ConnectionStrings.ConnectionStrings[CASSET_CONNECTION_STRING_KEY].ConnectionString = value.ToString(true);
                }
                catch (Exception)
                {
                    throw new InvalidDataException("Failed to set connection string.  Verify your version of iSupport is 5.5 or later.");
                }
            }
        }

    }
}
