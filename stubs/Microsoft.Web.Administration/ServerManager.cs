// Stand-in for Microsoft.Web.Administration, written for this Linux build of Fenvolia c.Support.
// IIS is not here: the sites, applications, virtual directories, application pools and the
// configuration sections set on locations are kept in one XML file (the path in the environment
// variable FENVOLIA_IIS_STORE, else <CommonApplicationData>/Fenvolia/IIS/applicationHost.xml).
// Only the members that the setup wizard calls are present.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Microsoft.Web.Administration
{
	/// <summary>
	/// Opens the store on construction; changes are written by CommitChanges only.
	/// </summary>
	public sealed class ServerManager : IDisposable
	{
		private readonly string _storePath;
		private readonly XDocument _document;
		private SiteCollection _sites;
		private ApplicationPoolCollection _applicationPools;
		private Configuration _applicationHostConfiguration;
		private readonly List<Configuration> _webConfigurations = new List<Configuration>();

		public ServerManager() : this(DefaultStorePath)
		{
		}

		public ServerManager(string storePath)
		{
			_storePath = storePath;
			_document = File.Exists(storePath) ? XDocument.Load(storePath) : CreateDefaultStore();
		}

		/// <summary>
		/// The file the stand-in keeps IIS's configuration in.
		/// </summary>
		public static string DefaultStorePath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("FENVOLIA_IIS_STORE");
				if (!string.IsNullOrEmpty(path))
				{
					return path;
				}
				return Path.Combine(Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Fenvolia"), "IIS"), "applicationHost.xml");
			}
		}

		internal XElement Root
		{
			get { return _document.Root; }
		}

		public SiteCollection Sites
		{
			get
			{
				if (_sites == null)
				{
					_sites = new SiteCollection(this, Element("sites"));
				}
				return _sites;
			}
		}

		public ApplicationPoolCollection ApplicationPools
		{
			get
			{
				if (_applicationPools == null)
				{
					_applicationPools = new ApplicationPoolCollection(Element("applicationPools"));
				}
				return _applicationPools;
			}
		}

		/// <summary>
		/// Sections read here are set on locations ("site/app/folder") and kept in the store.
		/// </summary>
		public Configuration GetApplicationHostConfiguration()
		{
			if (_applicationHostConfiguration == null)
			{
				_applicationHostConfiguration = new Configuration(Element("locations"), null);
			}
			return _applicationHostConfiguration;
		}

		/// <summary>
		/// Sections read here come from the web.config in the physical folder of the application
		/// (a missing file reads as empty), and changed ones are written back by CommitChanges.
		/// </summary>
		public Configuration GetWebConfiguration(string siteName, string virtualPath)
		{
			Site site = Sites[siteName];
			if (site == null)
			{
				throw new ArgumentException(string.Format("The site '{0}' does not exist.", siteName));
			}

			string path = "/" + (virtualPath ?? string.Empty).Trim('/');
			Application application = site.Applications[path];
			if (application == null)
			{
				throw new ArgumentException(string.Format("The application '{0}' does not exist in site '{1}'.", path, siteName));
			}

			VirtualDirectory root = application.VirtualDirectories["/"] ?? application.VirtualDirectories.FirstOrDefault();
			string webConfigPath = Path.Combine(root.PhysicalPath, "web.config");
			XDocument webConfig = File.Exists(webConfigPath) ? XDocument.Load(webConfigPath) : new XDocument(new XElement("configuration"));
			Configuration configuration = new Configuration(webConfig.Root, webConfigPath);
			_webConfigurations.Add(configuration);
			return configuration;
		}

		public void CommitChanges()
		{
			string folder = Path.GetDirectoryName(_storePath);
			if (!string.IsNullOrEmpty(folder))
			{
				Directory.CreateDirectory(folder);
			}
			_document.Save(_storePath);

			foreach (Configuration configuration in _webConfigurations)
			{
				configuration.SaveFile();
			}
		}

		public void Dispose()
		{
		}

		private XElement Element(string name)
		{
			XElement element = _document.Root.Element(name);
			if (element == null)
			{
				element = new XElement(name);
				_document.Root.Add(element);
			}
			return element;
		}

		/// <summary>
		/// A fresh IIS has the Default Web Site (id 1, port 80) on wwwroot and DefaultAppPool.
		/// </summary>
		private static XDocument CreateDefaultStore()
		{
			string wwwroot = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Fenvolia"), "wwwroot");
			return new XDocument(
				new XElement("applicationHost",
					new XElement("sites",
						new XElement("site", new XAttribute("name", "Default Web Site"), new XAttribute("id", 1),
							new XElement("binding", new XAttribute("protocol", "http"), new XAttribute("bindingInformation", "*:80:")),
							new XElement("application", new XAttribute("path", "/"), new XAttribute("applicationPool", "DefaultAppPool"),
								new XElement("virtualDirectory", new XAttribute("path", "/"), new XAttribute("physicalPath", wwwroot))))),
					new XElement("applicationPools",
						new XElement("add", new XAttribute("name", "DefaultAppPool"), new XAttribute("state", ObjectState.Started.ToString()),
							new XElement("processModel", new XAttribute("identityType", ProcessModelIdentityType.ApplicationPoolIdentity.ToString())))),
					new XElement("locations")));
		}

		internal static string Attribute(XElement element, string name)
		{
			XAttribute attribute = element.Attribute(name);
			return attribute == null ? null : attribute.Value;
		}
	}

	/// <summary>
	/// Base of the named collections: enumerates wrappers of the child elements of one store
	/// element.
	/// </summary>
	public abstract class StoredCollection<T> : IEnumerable<T> where T : class
	{
		private readonly XElement _container;
		private readonly string _childName;

		internal StoredCollection(XElement container, string childName)
		{
			_container = container;
			_childName = childName;
		}

		internal XElement Container
		{
			get { return _container; }
		}

		internal abstract T Wrap(XElement element);

		internal abstract string KeyOf(XElement element);

		public int Count
		{
			get { return _container.Elements(_childName).Count(); }
		}

		/// <summary>
		/// The item of that name (case-insensitive as in IIS), or null.
		/// </summary>
		public T this[string key]
		{
			get
			{
				XElement element = _container.Elements(_childName).FirstOrDefault(e => string.Equals(KeyOf(e), key, StringComparison.OrdinalIgnoreCase));
				return element == null ? null : Wrap(element);
			}
		}

		internal XElement AddElement(XElement element)
		{
			if (this[KeyOf(element)] != null)
			{
				// A duplicate key is refused with InvalidOperationException, where the library
				// raises a COMException with this message.
				throw new InvalidOperationException(string.Format("Cannot add duplicate collection entry '{0}'.", KeyOf(element)));
			}
			_container.Add(element);
			return element;
		}

		internal void RemoveElement(XElement element)
		{
			if (element.Parent == _container)
			{
				element.Remove();
			}
		}

		public IEnumerator<T> GetEnumerator()
		{
			return _container.Elements(_childName).Select(Wrap).ToList().GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}

	public sealed class SiteCollection : StoredCollection<Site>
	{
		private readonly ServerManager _manager;

		internal SiteCollection(ServerManager manager, XElement container) : base(container, "site")
		{
			_manager = manager;
		}

		internal override Site Wrap(XElement element)
		{
			return new Site(element);
		}

		internal override string KeyOf(XElement element)
		{
			return ServerManager.Attribute(element, "name");
		}

		/// <summary>
		/// Adds a site on the next free id, with one application "/" on the physical path.
		/// </summary>
		public Site Add(string name, string bindingProtocol, string bindingInformation, string physicalPath)
		{
			long id = this.Select(s => s.Id).DefaultIfEmpty(0).Max() + 1;
			// The new site's root application always goes to DefaultAppPool, where IIS uses the
			// pool named in its application defaults; ApplicationCollection.Add does the same.
			XElement element = new XElement("site", new XAttribute("name", name), new XAttribute("id", id),
				new XElement("binding", new XAttribute("protocol", bindingProtocol), new XAttribute("bindingInformation", bindingInformation)),
				new XElement("application", new XAttribute("path", "/"), new XAttribute("applicationPool", "DefaultAppPool"),
					new XElement("virtualDirectory", new XAttribute("path", "/"), new XAttribute("physicalPath", physicalPath))));
			return Wrap(AddElement(element));
		}
	}

	public sealed class Site
	{
		private readonly XElement _element;

		internal Site(XElement element)
		{
			_element = element;
		}

		public string Name
		{
			get { return ServerManager.Attribute(_element, "name"); }
			set { _element.SetAttributeValue("name", value); }
		}

		public long Id
		{
			get { return long.Parse(ServerManager.Attribute(_element, "id") ?? "0"); }
			set { _element.SetAttributeValue("id", value); }
		}

		public ApplicationCollection Applications
		{
			get { return new ApplicationCollection(_element); }
		}

		public BindingCollection Bindings
		{
			get { return new BindingCollection(_element); }
		}
	}

	public sealed class BindingCollection : StoredCollection<Binding>
	{
		internal BindingCollection(XElement container) : base(container, "binding")
		{
		}

		internal override Binding Wrap(XElement element)
		{
			return new Binding(element);
		}

		internal override string KeyOf(XElement element)
		{
			return ServerManager.Attribute(element, "bindingInformation");
		}
	}

	public sealed class Binding
	{
		private readonly XElement _element;

		internal Binding(XElement element)
		{
			_element = element;
		}

		public string Protocol
		{
			get { return ServerManager.Attribute(_element, "protocol"); }
		}

		/// <summary>
		/// "address:port:host", e.g. "*:80:".
		/// </summary>
		public string BindingInformation
		{
			get { return ServerManager.Attribute(_element, "bindingInformation"); }
		}
	}

	public sealed class ApplicationCollection : StoredCollection<Application>
	{
		internal ApplicationCollection(XElement site) : base(site, "application")
		{
		}

		internal override Application Wrap(XElement element)
		{
			return new Application(element);
		}

		internal override string KeyOf(XElement element)
		{
			return ServerManager.Attribute(element, "path");
		}

		/// <summary>
		/// Adds the application at the path ("Rep" and "/Rep" are the same) in the site's default
		/// pool, with its root virtual directory on the physical path.
		/// </summary>
		public Application Add(string path, string physicalPath)
		{
			string normalized = "/" + path.Trim('/');
			XElement element = new XElement("application", new XAttribute("path", normalized), new XAttribute("applicationPool", "DefaultAppPool"),
				new XElement("virtualDirectory", new XAttribute("path", "/"), new XAttribute("physicalPath", physicalPath)));
			return Wrap(AddElement(element));
		}

		public new Application this[string path]
		{
			get { return base["/" + path.Trim('/')]; }
		}

		public void Remove(Application application)
		{
			RemoveElement(application.Element);
		}
	}

	public sealed class Application
	{
		private readonly XElement _element;

		internal Application(XElement element)
		{
			_element = element;
		}

		internal XElement Element
		{
			get { return _element; }
		}

		public string Path
		{
			get { return ServerManager.Attribute(_element, "path"); }
			set { _element.SetAttributeValue("path", value); }
		}

		public string ApplicationPoolName
		{
			get { return ServerManager.Attribute(_element, "applicationPool"); }
			set { _element.SetAttributeValue("applicationPool", value); }
		}

		public VirtualDirectoryCollection VirtualDirectories
		{
			get { return new VirtualDirectoryCollection(_element); }
		}
	}

	public sealed class VirtualDirectoryCollection : StoredCollection<VirtualDirectory>
	{
		internal VirtualDirectoryCollection(XElement application) : base(application, "virtualDirectory")
		{
		}

		internal override VirtualDirectory Wrap(XElement element)
		{
			return new VirtualDirectory(element);
		}

		internal override string KeyOf(XElement element)
		{
			return ServerManager.Attribute(element, "path");
		}

		public VirtualDirectory Add(string path, string physicalPath)
		{
			return Wrap(AddElement(new XElement("virtualDirectory", new XAttribute("path", path), new XAttribute("physicalPath", physicalPath))));
		}
	}

	public sealed class VirtualDirectory
	{
		private readonly XElement _element;

		internal VirtualDirectory(XElement element)
		{
			_element = element;
		}

		public string Path
		{
			get { return ServerManager.Attribute(_element, "path"); }
			set { _element.SetAttributeValue("path", value); }
		}

		public string PhysicalPath
		{
			get { return ServerManager.Attribute(_element, "physicalPath"); }
			set { _element.SetAttributeValue("physicalPath", value); }
		}
	}

	public sealed class ApplicationPoolCollection : StoredCollection<ApplicationPool>
	{
		internal ApplicationPoolCollection(XElement container) : base(container, "add")
		{
		}

		internal override ApplicationPool Wrap(XElement element)
		{
			return new ApplicationPool(element);
		}

		internal override string KeyOf(XElement element)
		{
			return ServerManager.Attribute(element, "name");
		}

		/// <summary>
		/// A new pool is started and runs as ApplicationPoolIdentity until given a user.
		/// </summary>
		public ApplicationPool Add(string name)
		{
			return Wrap(AddElement(new XElement("add", new XAttribute("name", name), new XAttribute("state", ObjectState.Started.ToString()),
				new XElement("processModel", new XAttribute("identityType", ProcessModelIdentityType.ApplicationPoolIdentity.ToString())))));
		}

		public void Remove(ApplicationPool pool)
		{
			RemoveElement(pool.Element);
		}
	}

	public enum ObjectState
	{
		Starting = 0,
		Started = 1,
		Stopping = 2,
		Stopped = 3,
		Unknown = 4
	}

	public enum ProcessModelIdentityType
	{
		LocalSystem = 0,
		LocalService = 1,
		NetworkService = 2,
		SpecificUser = 3,
		ApplicationPoolIdentity = 4
	}

	public sealed class ApplicationPool
	{
		private readonly XElement _element;

		internal ApplicationPool(XElement element)
		{
			_element = element;
		}

		internal XElement Element
		{
			get { return _element; }
		}

		public string Name
		{
			get { return ServerManager.Attribute(_element, "name"); }
		}

		public string ManagedRuntimeVersion
		{
			get { return ServerManager.Attribute(_element, "managedRuntimeVersion") ?? "v4.0"; }
			set { _element.SetAttributeValue("managedRuntimeVersion", value); }
		}

		public ObjectState State
		{
			get
			{
				string state = ServerManager.Attribute(_element, "state");
				return state == null ? ObjectState.Started : (ObjectState)Enum.Parse(typeof(ObjectState), state);
			}
		}

		/// <summary>
		/// Takes effect at once, as on IIS; nothing else is committed.
		/// </summary>
		public ObjectState Start()
		{
			// Start and Stop only write the state into the store, so nothing actually runs or
			// stops, and the state is saved by CommitChanges. In IIS, a pool's state is a runtime
			// state, not part of its configuration.
			_element.SetAttributeValue("state", ObjectState.Started.ToString());
			return ObjectState.Started;
		}

		public ObjectState Stop()
		{
			_element.SetAttributeValue("state", ObjectState.Stopped.ToString());
			return ObjectState.Stopped;
		}

		public ApplicationPoolProcessModel ProcessModel
		{
			get
			{
				XElement processModel = _element.Element("processModel");
				if (processModel == null)
				{
					processModel = new XElement("processModel");
					_element.Add(processModel);
				}
				return new ApplicationPoolProcessModel(processModel);
			}
		}
	}

	public sealed class ApplicationPoolProcessModel
	{
		private readonly XElement _element;

		internal ApplicationPoolProcessModel(XElement element)
		{
			_element = element;
		}

		public ProcessModelIdentityType IdentityType
		{
			get
			{
				string value = ServerManager.Attribute(_element, "identityType");
				return value == null ? ProcessModelIdentityType.ApplicationPoolIdentity : (ProcessModelIdentityType)Enum.Parse(typeof(ProcessModelIdentityType), value);
			}
			set { _element.SetAttributeValue("identityType", value.ToString()); }
		}

		public string UserName
		{
			get { return ServerManager.Attribute(_element, "userName") ?? string.Empty; }
			set { _element.SetAttributeValue("userName", value); }
		}

		public string Password
		{
			get { return ServerManager.Attribute(_element, "password") ?? string.Empty; }
			set { _element.SetAttributeValue("password", value); }
		}
	}
}
