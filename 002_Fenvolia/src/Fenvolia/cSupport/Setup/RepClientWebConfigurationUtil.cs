using System;
using System.IO;
using System.Xml;

namespace Fenvolia.cSupport.Setup
{
	/// <summary>
	/// Reads the installed rep client's Web.Config ({RepClientFilePath}Web.Config), where the
	/// install wrote the database connections in their encoded form.
	/// </summary>
	public class RepClientWebConfigurationUtil
	{
		private const string WEB_CONFIG = "Web.Config";
		private const string CSUPPORT_CONNECTION_STRING_KEY = "Connection.String";
		private const string CASSET_CONNECTION_STRING_KEY = "Asset.Connection.String";

		private readonly string _filePath;

		/// <summary>
		/// repClientPath is the rep client's folder and ends with a directory separator, as
		/// the wizard keeps it.
		/// </summary>
		public RepClientWebConfigurationUtil(string repClientPath)
		{
			_filePath = repClientPath + WEB_CONFIG;
		}

		public string FilePath
		{
			get { return _filePath; }
		}

		/// <summary>
		/// The c.Support database connection, or null when the file or its entry is missing.
		/// </summary>
		public ConnectionString CSupportConnectionString
		{
			get { return ReadConnectionString(CSUPPORT_CONNECTION_STRING_KEY); }
		}

		/// <summary>
		/// The c.Asset database connection, or null when the file or its entry is missing.
		/// </summary>
		public ConnectionString CAssetConnectionString
		{
			get { return ReadConnectionString(CASSET_CONNECTION_STRING_KEY); }
		}

		private ConnectionString ReadConnectionString(string name)
		{
			if (!File.Exists(_filePath))
			{
				LogService.AddEntryToLog(string.Format("'{0}' was not found.", _filePath));
				return null;
			}

			XmlDocument doc = new XmlDocument();
			doc.Load(_filePath);

			XmlNode addNode = doc.DocumentElement.SelectSingleNode(string.Format("connectionStrings/add[@name='{0}']", name));
			if (addNode == null || addNode.Attributes["connectionString"] == null)
			{
				LogService.AddEntryToLog(string.Format("'{0}' has no connection string named '{1}'.", _filePath, name));
				return null;
			}

			return ConnectionString.Parse(addNode.Attributes["connectionString"].Value, true);
		}
	}
}
