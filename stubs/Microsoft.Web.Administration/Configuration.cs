// Stand-in for Microsoft.Web.Administration's Configuration and ConfigurationSection, written for
// this Linux build of Fenvolia c.Support (IIS is not here). The application host's sections are
// kept per location in the stand-in's store; a web configuration is the application's own
// web.config file. Attribute values come back typed as IIS gives them: booleans as bool, enums
// (such as system.web/authentication mode) as int, numbers as int, the rest as string.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace Microsoft.Web.Administration
{
	public sealed class Configuration
	{
		private readonly XElement _root;
		private readonly string _filePath;
		private bool _changed;

		/// <summary>
		/// filePath null: the application host's locations element of the store; otherwise the
		/// root element of the web.config at filePath.
		/// </summary>
		internal Configuration(XElement root, string filePath)
		{
			_root = root;
			_filePath = filePath;
		}

		internal void MarkChanged()
		{
			_changed = true;
		}

		internal void SaveFile()
		{
			if (_changed && _filePath != null)
			{
				_root.Document.Save(_filePath);
				_changed = false;
			}
		}

		public ConfigurationSection GetSection(string sectionPath)
		{
			return GetSection(sectionPath, null);
		}

		/// <summary>
		/// The section at the location path ("site/app/folder"); created when first written.
		/// </summary>
		public ConfigurationSection GetSection(string sectionPath, string locationPath)
		{
			if (_filePath != null)
			{
				XElement element = _root;
				foreach (string part in sectionPath.Split('/'))
				{
					XElement child = element.Element(part);
					if (child == null)
					{
						child = new XElement(part);
						element.Add(child);
					}
					element = child;
				}
				return new ConfigurationSection(this, sectionPath, element);
			}

			string location = (locationPath ?? string.Empty).Trim('/');
			XElement locationElement = _root.Elements("location").FirstOrDefault(e => string.Equals(ServerManager.Attribute(e, "path"), location, StringComparison.OrdinalIgnoreCase));
			if (locationElement == null)
			{
				locationElement = new XElement("location", new XAttribute("path", location));
				_root.Add(locationElement);
			}
			XElement section = locationElement.Elements("section").FirstOrDefault(e => ServerManager.Attribute(e, "name") == sectionPath);
			if (section == null)
			{
				section = new XElement("section", new XAttribute("name", sectionPath));
				locationElement.Add(section);
			}
			return new ConfigurationSection(this, sectionPath, section);
		}
	}

	public sealed class ConfigurationSection
	{
		/// <summary>
		/// Enum attributes of the sections the setup reads, by "section@attribute".
		/// </summary>
		private static readonly Dictionary<string, string[]> EnumAttributes = new Dictionary<string, string[]>
		{
			{ "system.web/authentication@mode", new[] { "None", "Windows", "Passport", "Forms" } },
		};

		/// <summary>
		/// Schema defaults of IIS and ASP.NET for attributes not set.
		/// </summary>
		private static readonly Dictionary<string, object> Defaults = new Dictionary<string, object>
		{
			{ "system.web/authentication@mode", 1 },
			{ "system.webServer/security/authentication/anonymousAuthentication@enabled", true },
			{ "system.webServer/security/authentication/windowsAuthentication@enabled", false },
		};

		private readonly Configuration _configuration;
		private readonly string _sectionPath;
		private readonly XElement _element;

		internal ConfigurationSection(Configuration configuration, string sectionPath, XElement element)
		{
			_configuration = configuration;
			_sectionPath = sectionPath;
			_element = element;
		}

		public object this[string attributeName]
		{
			get { return GetAttributeValue(attributeName); }
			set { SetAttributeValue(attributeName, value); }
		}

		public object GetAttributeValue(string attributeName)
		{
			string key = _sectionPath + "@" + attributeName;
			string text = ServerManager.Attribute(_element, attributeName);
			if (text == null)
			{
				object value;
				return Defaults.TryGetValue(key, out value) ? value : null;
			}

			string[] names;
			if (EnumAttributes.TryGetValue(key, out names))
			{
				int index = Array.FindIndex(names, n => string.Equals(n, text, StringComparison.OrdinalIgnoreCase));
				if (index < 0)
				{
					throw new FormatException(string.Format("'{0}' is not a valid value of {1}.", text, key));
				}
				return index;
			}

			bool flag;
			if (bool.TryParse(text, out flag))
			{
				return flag;
			}

			int number;
			if (int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out number))
			{
				return number;
			}

			return text;
		}

		public void SetAttributeValue(string attributeName, object value)
		{
			string key = _sectionPath + "@" + attributeName;
			string text;
			string[] names;
			if (value is int && EnumAttributes.TryGetValue(key, out names))
			{
				text = names[(int)value];
			}
			else if (value is bool)
			{
				text = ((bool)value) ? "true" : "false";
			}
			else
			{
				text = Convert.ToString(value, CultureInfo.InvariantCulture);
			}

			_element.SetAttributeValue(attributeName, text);
			_configuration.MarkChanged();
		}
	}
}
