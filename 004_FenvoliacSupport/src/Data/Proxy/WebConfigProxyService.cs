/*
 * Loads application settings into static fields, which the rest of the program reads through
 * static properties and internal fields. Load opens the config file at a given path and reads the
 * main and asset connection strings. It derives a workflow connection string from the main one by
 * switching its database name, and hands the asset string to the asset data proxy. It then passes
 * the cSupportData element to Create. Create is also the IConfigurationSectionHandler entry point;
 * it turns the section into name/value pairs and fills every setting, falling back to constants
 * when the section or a key is absent or unparseable. All state is static, so whichever call runs
 * last decides the values.
 */
using System;
using System.Collections.Specialized;
using System.Configuration;
using System.DirectoryServices.Protocols;
using System.IO;
using System.Web;
using System.Xml;
using Fenvolia.Data.Access;
using Fenvolia.cSupport.Entities;
using Fenvolia.Exceptions;

namespace Fenvolia.cSupport.Data.Proxy
{
	#region WebConfigProxyService

	///<summary>
	/// This proxy service implements the IConfigurationSectionHandler interface, allowing it
	/// to load parameters from a configuration section, such as in web.config.
	///</summary>
	public class WebConfigProxyService : IConfigurationSectionHandler
	{
		/// <summary>
		/// Set by Load, or by Create during a web request; it stays null until one of them runs.
		/// </summary>
		private static string connectionString;

		/// <summary>Gets configuration connection string.</summary>
		public static string ConnectionString { get { return connectionString; } }

		private static string assetConnectionString;

		/// <summary>Gets configuration asset connection string.</summary>
		public static string AssetConnectionString { get { return assetConnectionString; } }

		private static string workflowConnectionString;

		/// <summary>Gets configuration workflow connection string.</summary>
		public static string WorkflowConnectionString { get { return workflowConnectionString; } }

		private const string CONNECTION_STRING_KEY = "Connection.String";
		private const string ASSET_CONNECTION_STRING_KEY = "Asset.Connection.String";
		private const string WORKFLOW_CONNECTION_STRING_KEY = "Workflow.Connection.String";
		/// <summary>
		/// Fallback texts used when no section or no connection string entry is found; both hold
		/// the same text.
		/// </summary>
		private const string CONNECTION_STRING_DEFAULT = "Default Connection String";
		private const string ASSET_CONNECTION_STRING_DEFAULT = "Default Connection String";

		private const string AUTHENTICATION_ROLES_COOKIE_NAME_KEY = "Authentication.RolesCookieName";
		private const string AUTHENTICATION_ROLES_COOKIE_NAME_DEFAULT = "csupportroles";
		private static string authenticationRolesCookieName;

		/// <summary>The configured authentication roles cookie name</summary>
		public static string AuthenticationRolesCookieName { get { return authenticationRolesCookieName; } }

		private const string SESSION_COOKIE_NAME_KEY = "SessionCookieName";
		private const string SESSION_COOKIE_NAME_DEFAULT = "cSupportSession";
		private static string sessionCookieName;

		/// <summary>Gets name of authentication session cookie.</summary>
		public static string SessionCookieName { get { return sessionCookieName; } }

		#region Email Processing

		#region Known Automated Senders / Subjects

		private const string KNOWN_AUTOMATED_EMAIL_SENDERS = "EmailProcessing.KnownAutomatedSenders";
		private const string KNOWN_AUTOMATED_EMAIL_SUBJECTS = "EmailProcessing.KnownAutomatedSubjects";
		/// <summary>
		/// Each list is kept as one pipe-delimited string; this class stores it as read and never
		/// splits it.
		/// </summary>
		private const string KNOWN_AUTOMATED_EMAIL_SENDERS_DEFAULT = "MAILER-DAEMON|postmaster|System Administrator";
		private const string KNOWN_AUTOMATED_EMAIL_SUBJECTS_DEFAULT = "Out of Office AutoReply:|Undeliverable:";

		/// <summary>
		/// Internal fields with no properties, so only code in this assembly can read these
		/// settings.
		/// </summary>
		internal static string knownAutomatedEmailSenders;
		internal static string knownAutomatedEmailSubjects;

		#endregion

		#region Delete Unparseable

		private const string DELET_UNPARSEABLE_INBOUND_EMAIL = "EmailProcessing.DeleteUnparseableInboundEmail";
		private const bool DELET_UNPARSEABLE_INBOUND_EMAIL_DEFAULT = false;

		internal static bool deleteUnparseableInboundEmail;

		#endregion

		#endregion

		private const string CATEGORIZED_VIEW_ENGINE_LIMIT = "ViewEngine.CategorizedViewEngineLimit";
		/// <summary>
		/// Used when the key is missing or its value cannot be converted to an int.
		/// </summary>
		private const int CATEGORIZED_VIEW_ENGINE_LIMIT_DEFAULT = 200000;

		internal static int categorizedViewEngineLimit;

		#region Rules

		private const string APP_URL_REDIRECT_ENABLED_KEY = "ApplicationUrlRedirectEnabled";
		private static bool _applicationUrlRedirectEnabled;

		///<summary>Gets whether to rewrite the base home page.</summary>
		public static bool ApplicationUrlRedirectEnabled
		{
			get { return _applicationUrlRedirectEnabled; }
			// The setter is private, so only Create changes this value.
			private set { _applicationUrlRedirectEnabled = value; }
		}

		#endregion

		private const string INCIDENT_IMAGES_ENABLED = "IncidentImagesEnabled";
		/// <summary>
		/// Starts false, so it reads false until Create runs.
		/// </summary>
		private static bool incidentImagesEnabled = false;

		#region Suggestions
		private const string CONSIDERATION_RANGE_KEY = "Consideration.Range";
		private const string IGN_CAPS_KEY = "Ignore.Capitalized.Words";
		private const string INC_USER_DICT_IN_SUG_KEY = "Include.User.Dictionary.In.Suggestions";
		private const string IGNORE_XML_KEY = "Ignore.XML";
		private const string SEPERATE_HYPEN_WORDS_KEY = "Seperate.Hyphen.Words";
		private const string SUG_METHOD_KEY = "Suggestions.Method";
		private const int CONSIDERATION_RANGE_DEFAULT = 80;
		private const bool IGN_CAPS_DEFAULT = false;
		private const bool INC_USER_DICT_IN_SUG_DEFAULT = false;
		private const bool IGNORE_XML_DEFAULT = false;
		private const bool SEPERATE_HYPEN_WORDS_DEFAULT = false;
		/// <summary>
		/// Suggestion settings are filled only by Create, either from the section or from these
		/// defaults.
		/// </summary>
		private const string SUG_METHOD_DEFAULT = "HASHING_SUGGESTIONS";

		internal static int considerationRange;
		internal static bool ignoreCapitalizedWords;
		internal static bool includeUserDictionaryInSuggestions;
		internal static bool ignoreXML;
		internal static bool separateHyphenWords;
		internal static string suggestionsMethod;

		#endregion

		public static bool IncidentImagesEnabled
		{
			get { return incidentImagesEnabled; }
		}

		///<summary>Loads parameters from the specified web.config file.</summary>
		///<param name="webConfigFilePath">The fully-qualified path to the web.config file.</param>
		public static void Load(string webConfigFilePath)
		{
			// Any failure in here, such as a missing file, a missing connection string entry or a
			// parse error, is rethrown as one FenvoliaException that names the path.
			try
			{
				// Mapping an exe configuration onto an arbitrary path lets a web.config be opened
				// outside ASP.NET; ConfigurationUserLevel.None merges in no per-user
				// configuration.
				ExeConfigurationFileMap eConfigFileMap = new ExeConfigurationFileMap();
				eConfigFileMap.ExeConfigFilename = webConfigFilePath;
				Configuration openedConfig = ConfigurationManager.OpenMappedExeConfiguration(eConfigFileMap,ConfigurationUserLevel.None);

				#region Connection Strings

				// The indexer returns null for an absent name, so a missing entry fails on
				// ConnectionString and ends in the catch below.
				string cs = openedConfig.ConnectionStrings.ConnectionStrings[CONNECTION_STRING_KEY].ConnectionString;
				// Round-trips through the ConnectionString type, so the stored value is the parsed
				// object's ToString form.
				ConnectionString connectionLocal = Fenvolia.Data.Access.ConnectionString.Parse(cs, true);
				connectionString = connectionLocal.ToString();

				// The same parsed object is changed only after connectionString has been captured,
				// so the main string keeps its own database and only the workflow string points at
				// cSupport_Workflow.
				connectionLocal.DatabaseName = "cSupport_Workflow";

				workflowConnectionString = connectionLocal.ToString();

				cs = openedConfig.ConnectionStrings.ConnectionStrings[ASSET_CONNECTION_STRING_KEY].ConnectionString;
				ConnectionString assetConnectionStringLocal = Fenvolia.Data.Access.ConnectionString.Parse(cs, true);
				assetConnectionString = assetConnectionStringLocal.ToString();
				// Pushes the asset string into the asset data proxy's static setting, so that
				// proxy uses the same database.
				Fenvolia.cAsset.Data.Proxy.DataProxyService.ConnectionString = assetConnectionString;

				#endregion

				// The file is read a second time as raw XML because Create needs an XmlNode, not a
				// Configuration object.
				XmlDocument configXml = new XmlDocument();
				configXml.Load(webConfigFilePath);

				// This searches only the direct children of the root element; a null result is
				// passed on, and Create treats a section it cannot read as missing.
				XmlNode configSection = configXml.DocumentElement.SelectSingleNode("cSupportData");

				// An instance exists only because Create is an interface instance method; its
				// return value and the instance are both discarded, since the results land in
				// static fields.
				WebConfigProxyService configProxy = new WebConfigProxyService();
				configProxy.Create(null, null, configSection);
				configProxy = null;
			}
			catch (Exception ex)
			{
				throw new FenvoliaException(string.Format("Unable to Load configuration settings from {0}.", webConfigFilePath), ex);
			}
		}
		///<summary>Loads parameters from the specified configuration section.</summary>
		///<param name="parent"></param>
		///<param name="configContext"></param>
		///<param name="section">The configuration section.</param>
		public object Create(object parent, object configContext, XmlNode section)
		{
			NameValueCollection settings;

			try
			{
				// NameValueSectionHandler turns the section's add elements into key/value pairs;
				// the catch turns any failure into null so that defaults apply instead of an
				// exception.
				NameValueSectionHandler nvSectionHandler = new NameValueSectionHandler();
				//this is a bad cast, but we can't help it.
				settings = (NameValueCollection)nvSectionHandler.Create(parent, configContext, section);
			}
			catch
			{
				settings = null;
			}

			// If the <cSupportData /> section does not exist in the config file, 
			// use the default values.
			if (settings == null)
			{
				// Connection strings already set by an earlier Load survive; for example, after
				// Load fills connectionString, a Create call with no section keeps that value.
				if (connectionString == null)
					connectionString = CONNECTION_STRING_DEFAULT;
				if (assetConnectionString == null)
					assetConnectionString = ASSET_CONNECTION_STRING_DEFAULT;
				// Every other setting is reset to its default without checking its current value.
				authenticationRolesCookieName = AUTHENTICATION_ROLES_COOKIE_NAME_DEFAULT;
				sessionCookieName = SESSION_COOKIE_NAME_DEFAULT;
				
				knownAutomatedEmailSenders = KNOWN_AUTOMATED_EMAIL_SENDERS_DEFAULT;
				knownAutomatedEmailSubjects = KNOWN_AUTOMATED_EMAIL_SUBJECTS_DEFAULT;
				deleteUnparseableInboundEmail = DELET_UNPARSEABLE_INBOUND_EMAIL_DEFAULT;

				categorizedViewEngineLimit = CATEGORIZED_VIEW_ENGINE_LIMIT_DEFAULT;

				#region Rules

				ApplicationUrlRedirectEnabled = false;

				#endregion

				incidentImagesEnabled = false;
				considerationRange = CONSIDERATION_RANGE_DEFAULT;
				ignoreCapitalizedWords = IGN_CAPS_DEFAULT;
				includeUserDictionaryInSuggestions = INC_USER_DICT_IN_SUG_DEFAULT;
				ignoreXML = IGNORE_XML_DEFAULT;
				separateHyphenWords = SEPERATE_HYPEN_WORDS_DEFAULT;
				suggestionsMethod = SUG_METHOD_DEFAULT;
			}
			else
			{
				// web pages don't call the static Load method, so read the connection settings retrieved
				// from the configuration section
				if (HttpContext.Current != null)
				{
					// This overload reads the running application's own connectionStrings, not the
					// section, so in a web request the strings come from the site's configuration;
					// a missing name yields the fallback text, which is then parsed.
					string cs = ReadSetting(CONNECTION_STRING_KEY, CONNECTION_STRING_DEFAULT);
					ConnectionString connectionLocal = Fenvolia.Data.Access.ConnectionString.Parse(cs, true);
					connectionString = connectionLocal.ToString();

					cs = ReadSetting(ASSET_CONNECTION_STRING_KEY, ASSET_CONNECTION_STRING_DEFAULT);
					ConnectionString assetConnectionStringLocal = Fenvolia.Data.Access.ConnectionString.Parse(cs, true);
					assetConnectionString = assetConnectionStringLocal.ToString();
					Fenvolia.cAsset.Data.Proxy.DataProxyService.ConnectionString = assetConnectionString;
				}

				// Each key falls back to its default on its own, so one bad value does not reset
				// the others.
				authenticationRolesCookieName = ReadSetting(settings, AUTHENTICATION_ROLES_COOKIE_NAME_KEY, AUTHENTICATION_ROLES_COOKIE_NAME_DEFAULT);
				sessionCookieName = ReadSetting(settings, SESSION_COOKIE_NAME_KEY, SESSION_COOKIE_NAME_DEFAULT);

				// email processing
				knownAutomatedEmailSenders = ReadSetting(settings, KNOWN_AUTOMATED_EMAIL_SENDERS, KNOWN_AUTOMATED_EMAIL_SENDERS_DEFAULT);
				knownAutomatedEmailSubjects = ReadSetting(settings, KNOWN_AUTOMATED_EMAIL_SUBJECTS, KNOWN_AUTOMATED_EMAIL_SUBJECTS_DEFAULT);
				// A value such as "abc" fails conversion, and the limit falls back to 200000.
				categorizedViewEngineLimit = ReadSetting(settings, CATEGORIZED_VIEW_ENGINE_LIMIT, CATEGORIZED_VIEW_ENGINE_LIMIT_DEFAULT);
				// Convert.ToBoolean accepts "true" or "False" in any case; "1" or "yes" throws and
				// yields the default.
				deleteUnparseableInboundEmail = ReadSetting(settings, DELET_UNPARSEABLE_INBOUND_EMAIL, DELET_UNPARSEABLE_INBOUND_EMAIL_DEFAULT);

				ApplicationUrlRedirectEnabled = ReadSetting(settings, APP_URL_REDIRECT_ENABLED_KEY, false);

				incidentImagesEnabled = ReadSetting(settings, INCIDENT_IMAGES_ENABLED, false);

				considerationRange = ReadSetting(settings, CONSIDERATION_RANGE_KEY, CONSIDERATION_RANGE_DEFAULT);
				ignoreCapitalizedWords = ReadSetting(settings, IGN_CAPS_KEY, IGN_CAPS_DEFAULT);
				includeUserDictionaryInSuggestions = ReadSetting(settings, INC_USER_DICT_IN_SUG_KEY, INC_USER_DICT_IN_SUG_DEFAULT);
				ignoreXML = ReadSetting(settings, IGNORE_XML_KEY, IGNORE_XML_DEFAULT);
				separateHyphenWords = ReadSetting(settings, SEPERATE_HYPEN_WORDS_KEY, SEPERATE_HYPEN_WORDS_DEFAULT);
				suggestionsMethod = ReadSetting(settings, SUG_METHOD_KEY, SUG_METHOD_DEFAULT);
			}

			// The handler returns null, so a GetSection call for this section yields null and
			// callers must read the static members instead.
			return null;
		}


		/// <summary>
		/// A missing key gives the default; a key that is present but blank is returned as is.
		/// </summary>
		private static string ReadSetting(NameValueCollection settings, string key, string defaultValue)
		{
			try
			{
				object value = settings[key];

				return value == null ? defaultValue : (string)value;
			}
			catch
			{
				return defaultValue;
			}
		}

		/// <summary>
		/// Reads ConfigurationManager.ConnectionStrings by name; a missing name makes the indexer
		/// return null, and the resulting NullReferenceException is caught and turned into the
		/// default.
		/// </summary>
		private static string ReadSetting(string key, string defaultValue)
		{
			try
			{
				object value = ConfigurationManager.ConnectionStrings[key].ConnectionString;

				return value == null ? defaultValue : (string)value;
			}
			catch
			{
				return defaultValue;
			}
		}

		/// <summary>
		/// Convert.ToInt32 allows surrounding whitespace, so " 42 " gives 42; text that is not a
		/// number, or that overflows an int such as "99999999999", gives the default.
		/// </summary>
		private static int ReadSetting(NameValueCollection settings, string key, int defaultValue)
		{
			try
			{
				object value = settings[key];

				return value == null ? defaultValue : Convert.ToInt32((string)value);
			}
			catch
			{
				return defaultValue;
			}
		}

		/// <summary>
		/// Any value that Convert.ToBoolean rejects gives the default instead of an exception.
		/// </summary>
		private static bool ReadSetting(NameValueCollection settings, string key, bool defaultValue)
		{
			try
			{
				object value = settings[key];

				return value == null ? defaultValue : Convert.ToBoolean((string)value);
			}
			catch
			{
				return defaultValue;
			}
		}
	}


	#endregion
}
