using System;
using System.Collections.Specialized;
using System.Configuration;
using System.Xml;

namespace Fenvolia.LoggingManagement
{
	/// <summary>
	/// Reads a loggingManagement section:
	/// <code>
	/// &lt;loggingManagement&gt;
	///   &lt;module name="cSupportDesktop" level="Warning"&gt;
	///     &lt;publisher type="Fenvolia.LoggingManagement.DatabaseLoggingPublisher, Fenvolia.cSupport" applicationName="c.Support" /&gt;
	///   &lt;/module&gt;
	/// &lt;/loggingManagement&gt;
	/// </code>
	/// Every attribute of a publisher but its type is one of its settings; each publisher also gets
	/// applicationName, the module's name, unless it names its own.
	/// </summary>
	public class LoggingManagementSectionHandler : IConfigurationSectionHandler
	{
		public object Create(object parent, object configContext, XmlNode section)
		{
			ConfigurationSettingsModules modules = new ConfigurationSettingsModules();
			foreach (XmlNode moduleNode in section.SelectNodes("module"))
			{
				ConfigurationSettingsModule module = new ConfigurationSettingsModule(moduleNode.Attributes["name"].Value);
				if (moduleNode.Attributes["level"] != null)
				{
					module.Level = (LogEntryLevel)Enum.Parse(typeof(LogEntryLevel), moduleNode.Attributes["level"].Value, true);
				}
				foreach (XmlNode publisherNode in moduleNode.SelectNodes("publisher"))
				{
					NameValueCollection settings = new NameValueCollection();
					settings["applicationName"] = module.Name;
					foreach (XmlAttribute attribute in publisherNode.Attributes)
					{
						if (attribute.Name != "type")
						{
							settings[attribute.Name] = attribute.Value;
						}
					}
					Type type = Type.GetType(publisherNode.Attributes["type"].Value, true);
					module.Publishers.Add(new ConfigurationSettingsPublisher((ILoggingPublisher)Activator.CreateInstance(type), settings));
				}
				modules.Add(module);
			}
			return modules;
		}
	}
}
