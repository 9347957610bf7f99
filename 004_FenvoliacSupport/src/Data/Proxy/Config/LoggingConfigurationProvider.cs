using System;
using System.IO;
using Fenvolia;
using Fenvolia.Exceptions;
using Fenvolia.LoggingManagement;

namespace Fenvolia.cSupport.Data.Proxy.Config
{
	public class LoggingConfigurationProvider : ILoggingManagementConfigurationProvider
	{
		private const string ERROR_MESSAGE = "The LoggingConfigurationProvider failed to load configuration settings.";
		private const string SECTION_NAME = "loggingManagement";

		private readonly string name;
		private readonly string webConfigFilePath;
		private ConfigurationSettingsModule module;

		/// <summary>
		/// Checks the path at construction so a bad path fails early; the exception carries the
		/// path in AdditionalInformation.
		/// </summary>
		public LoggingConfigurationProvider(string name, string webConfigFilePath)
		{
			this.name = name;

			if(File.Exists(webConfigFilePath))
			{
				this.webConfigFilePath = webConfigFilePath;
			}
			else
			{
				FenvoliaException gwiex = new FenvoliaException("The specified path to Web.Config does not exist.");
				gwiex.AdditionalInformation["Web.Config File Path"] = webConfigFilePath;
				throw gwiex;
			}
		}

		/// <summary>
		/// Loads on the first call only. If no module matches the name, it stays null and the next
		/// call reads the file again.
		/// </summary>
		public ConfigurationSettingsModule GetConfig()
		{
			if(module == null)
			{
				LoadModuleFromConfig();
			}

			return module;
		}

		public void RefreshConfig()
		{
			LoadModuleFromConfig();
		}

		#region Private Method(s)
		/// <summary>
		/// Any failure, including a missing file or section, reaches the caller as a
		/// FenvoliaException with ERROR_MESSAGE and the cause inside.
		/// </summary>
		private void LoadModuleFromConfig()
		{
			try
			{
				System.IO.FileInfo fi = new System.IO.FileInfo(this.webConfigFilePath);

				if(fi.Exists)
				{
					System.Configuration.ExeConfigurationFileMap fileMap = new System.Configuration.ExeConfigurationFileMap();

					fileMap.ExeConfigFilename = this.webConfigFilePath;

					System.Configuration.Configuration config = System.Configuration.ConfigurationManager.OpenMappedExeConfiguration(fileMap, System.Configuration.ConfigurationUserLevel.None);

					// .NET 3.5 need to pass xml to SectionHandler.Create(), otherwise configurationContext will be null
					System.Xml.XmlDocument fakeXmlDocument = new System.Xml.XmlDocument ();
					// GetSection returns null when the section is absent, which fails here and is
					// wrapped below.
					fakeXmlDocument.LoadXml (config.GetSection (SECTION_NAME).SectionInformation.GetRawXml ());

					// Create the section handler for the logging configuration section.
					LoggingManagementSectionHandler sectionHandler = new LoggingManagementSectionHandler();

					/**
					 * The Create method returns the object associated with
					 * the section. Object is the result of the configuration
					 * section handler for the belonging section defined in section 
					 * 'sectionGroup/section name'.
					 */
					ConfigurationSettingsModules modules = (ConfigurationSettingsModules)sectionHandler.Create(null, null, fakeXmlDocument.FirstChild);

					if(modules != null)
					{
						foreach(ConfigurationSettingsModule mod in modules)
						{
							// Names match case-insensitively, and when several match the last one
							// wins. With no match, module keeps its previous value.
							if(mod.Name.ToUpper() == this.name.ToUpper())
							{
                module = mod;
							}
						}
					}
				}
				else
				{
					FenvoliaException gwiex = new FenvoliaException("The specified path to Web.Config does not exist.");
					gwiex.AdditionalInformation["Web.Config File Path"] = this.webConfigFilePath;
					throw gwiex;
				}
			}
			catch(Exception e)
			{
				throw new FenvoliaException(ERROR_MESSAGE, e);
			}
		}
		#endregion
	}
}
