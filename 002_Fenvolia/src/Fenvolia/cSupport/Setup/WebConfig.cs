/*
 * Reads and rewrites an ASP.NET web.config. WebConfigBase loads the XML on construction and parses
 * the authentication mode from system.web/authentication; its Save writes that mode back and saves
 * to the same path. RepClientWebConfig adds two connection strings kept as add elements under
 * cSupportData, which it parses after the base constructor has loaded the document. Its Save puts
 * the connection strings into the in-memory document first, then calls the base Save, which
 * rewrites the authentication section and does the only write to disk.
 */
using System;
using System.IO;
using System.Xml;
namespace Fenvolia.cSupport.Setup
{
    /// <summary>
    /// Summary description for WebConfigBase.
    /// </summary>
    [Obsolete()]
    public class WebConfigBase
    {
        /// <summary>
        /// The document is loaded once in the constructor and edited in place, and Save writes this
        /// copy back over the file.
        /// </summary>
        protected System.Xml.XmlDocument _xmlDocument;

        private AuthenticationMethod _authenticationMethod;

        [Obsolete()]
        public AuthenticationMethod AuthenticationMethod
        {
            get { return _authenticationMethod; }
            set { _authenticationMethod = value; }
        }

        protected string _filePath = "";
        public string FilePath
        {
            get { return _filePath; }
        }

        [Obsolete()]
        public WebConfigBase(string filePath)
        {
            _filePath = filePath;
            _xmlDocument = GetWebConfigDocument();
            this.AuthenticationMethod = ParseAuthenticationMethod();
        }

        [Obsolete()]
        protected XmlDocument GetWebConfigDocument()
        {
            // A missing file fails fast with FileNotFoundException. Malformed XML is rethrown as a
            // plain Exception whose message includes the parser's text.
            if (!File.Exists(_filePath))
            {
                throw new FileNotFoundException("The specified path does not exist.", _filePath);
            }

            XmlDocument doc = new XmlDocument();

            try
            {
                doc.Load(_filePath);
            }
            catch (XmlException ex)
            {
                throw new Exception("An error occurred while reading " + _filePath + ":\n\n" + ex.ToString());
            }
            return doc;
        }

        [Obsolete()]
        public virtual void Save()
        {
            // Authentication is written into the document before the save; otherwise a changed
            // mode would never reach the file.
            SaveAuthenticationMethod();
            _xmlDocument.Save(_filePath);
        }

        [Obsolete()]
        private AuthenticationMethod ParseAuthenticationMethod()
        {
            if (_xmlDocument == null)
            {
                return AuthenticationMethod.Forms;
            }

            AuthenticationMethod returnValue;

            XmlNode configuration = _xmlDocument.DocumentElement;
            XmlNode authenticationNode = configuration.SelectSingleNode(@"system.web/authentication");

            // A config without an authentication element or without a mode attribute counts as
            // Forms.
            if (authenticationNode == null || authenticationNode.Attributes["mode"] == null)
            {
                return AuthenticationMethod.Forms;
            }

            // Matching ignores case, so "Windows" and "windows" both give Windows. Any other
            // value, including "None", reads back as Forms.
            switch (authenticationNode.Attributes["mode"].Value.ToLower())
            {
                case "windows":
                    returnValue = AuthenticationMethod.Windows;
                    break;
                default:
                    returnValue = AuthenticationMethod.Forms;
                    break;
            }
            return returnValue;
        }

        [Obsolete()]
        private void SaveAuthenticationMethod()
        {
            if (_xmlDocument == null)
            {
                return;
            }

            XmlNode configuration = _xmlDocument.DocumentElement;
            XmlNode systemWeb = null;
            XmlNode authentication = null;

            string mode = "";

            // Missing system.web and authentication elements are created, so saving works even on
            // a config that had neither.
            systemWeb = configuration.SelectSingleNode(@"system.web");
            if (systemWeb == null)
            {
                systemWeb = _xmlDocument.CreateNode(XmlNodeType.Element, "system.web", _xmlDocument.NamespaceURI);
                systemWeb = configuration.AppendChild(systemWeb);
            }

            authentication = systemWeb.SelectSingleNode("authentication");
            if (authentication == null)
            {
                authentication = _xmlDocument.CreateNode(XmlNodeType.Element, "authentication", _xmlDocument.NamespaceURI);
                authentication = systemWeb.AppendChild(authentication);
            }
            // RemoveAll drops both the children and the attributes, so the old mode and any forms
            // settings are gone before the new mode is written.
            authentication.RemoveAll();

            switch (_authenticationMethod)
            {
                case AuthenticationMethod.Windows:
                    mode = "Windows";
                    XmlNode identityNode = systemWeb.SelectSingleNode("identity");
                    // An existing identity element is kept as it is; one with impersonate="false"
                    // is added only when none exists.
                    if (identityNode == null)
                    {
                        identityNode = _xmlDocument.CreateNode(XmlNodeType.Element, "identity", _xmlDocument.NamespaceURI);
                        XmlAttribute attrib = identityNode.Attributes.Append(_xmlDocument.CreateAttribute("impersonate"));
                        attrib.Value = "false";
                        systemWeb.AppendChild(identityNode);
                    }
                    break;
                case AuthenticationMethod.None:
                    mode = "None";
                    break;
                default:
                    mode = "Forms";
                    // Forms mode fills the cleared authentication element with one forms element
                    // that has a fixed cookie name and login page.
                    authentication.InnerXml = "<forms name=\".ASPXFORMSAUTH\" loginUrl=\"login.aspx\"/>";
                    break;
            }
            // The mode attribute is appended last because RemoveAll above removed it.
            XmlAttribute authenticationMode = authentication.Attributes.Append(_xmlDocument.CreateAttribute("mode"));
            authenticationMode.Value = mode;
        }
    }

    /// <summary>
    /// Summary description for RepClientWebConfig.
    /// </summary>
    [Obsolete()]
    public sealed class RepClientWebConfig : WebConfigBase
    {
        private const string SUPPORT_DB_CONNECTION_STRING_KEY = "Connection.String";
        private const string ASSET_DB_CONNECTION_STRING_KEY = "Asset.Connection.String";

        private ConnectionString _supportDBConnectionString;
        [Obsolete()]
        public ConnectionString SupportConnectionString
        {
            get { return _supportDBConnectionString; }
            set { _supportDBConnectionString = value; }
        }

        private ConnectionString _assetDBConnectionString;
        [Obsolete()]
        public ConnectionString AssetConnectionString
        {
            get { return _assetDBConnectionString; }
            set { _assetDBConnectionString = value; }
        }

        public RepClientWebConfig(string filePath)
            : base(filePath)
        {
            // The base constructor has already loaded _xmlDocument, so both keys can be read here.
            // A key that isn't present leaves its property null.
            _supportDBConnectionString = ParseConnectionString(SUPPORT_DB_CONNECTION_STRING_KEY);
            _assetDBConnectionString = ParseConnectionString(ASSET_DB_CONNECTION_STRING_KEY);
        }

        [Obsolete()]
        public override void Save()
        {
            // A null connection string is skipped, which leaves any existing entry in the file
            // unchanged.
            SaveConnectionString(SUPPORT_DB_CONNECTION_STRING_KEY, SupportConnectionString);
            SaveConnectionString(ASSET_DB_CONNECTION_STRING_KEY, AssetConnectionString);
            base.Save();
        }

        [Obsolete()]
        private void SaveConnectionString(string connectionStringKeyName, ConnectionString connectionString)
        {
            if (_xmlDocument == null || connectionString == null)
            {
                return;
            }

            XmlNode configuration = _xmlDocument.DocumentElement;
            XmlNode appSettings = configuration.SelectSingleNode(@"cSupportData");

            XmlNode connectionStringNode = null;
            XmlAttribute node = null;

            // The cSupportData element and the add element for the key are created when absent, so
            // the first save of a key produces <add key="..." value="..."/>.
            if (appSettings == null)
            {
                appSettings = _xmlDocument.CreateNode(XmlNodeType.Element, "cSupportData", _xmlDocument.NamespaceURI);
                appSettings = configuration.AppendChild(appSettings);
            }

            connectionStringNode = appSettings.SelectSingleNode("add[@key='" + connectionStringKeyName + "']");
            if (connectionStringNode == null)
            {
                connectionStringNode = _xmlDocument.CreateNode(XmlNodeType.Element, "add", _xmlDocument.NamespaceURI);
                node = _xmlDocument.CreateAttribute("key");
                node.Value = connectionStringKeyName;
                connectionStringNode.Attributes.Append(node);
                connectionStringNode = appSettings.AppendChild(connectionStringNode);
            }

            // The old value attribute is removed before the new one is appended, so the element
            // never holds two.
            connectionStringNode.Attributes.RemoveNamedItem("value");
            node = _xmlDocument.CreateAttribute("value");
            node.Value = connectionString.ToString(true);
            connectionStringNode.Attributes.Append(node);
        }

        [Obsolete()]
        private ConnectionString ParseConnectionString(string connectionStringKeyName)
        {
            if (_xmlDocument == null)
            {
                return null;
            }

            XmlNode configuration = _xmlDocument.DocumentElement;
            // Looks for the add element whose key attribute equals the requested name; no match
            // gives null.
            XmlNode connectionString = configuration.SelectSingleNode(@"cSupportData/add[@key='" + connectionStringKeyName + "']");

            if (connectionString == null)
            {
                return null;
            }

            return ConnectionString.Parse(connectionString.Attributes["value"].Value, true);
        }
    }
}
