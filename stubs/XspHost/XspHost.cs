// Stand-in for Mono's xsp4 on this machine, not part of the product: Debian's mono-xsp4 (4.2)
// does not start on Mono 6.8 (it names Mono.Security TLS types that Mono 6.8 removed,
// mono/mono#18500). Same command line: --port N --address A --root DIR, and xsp4's
// --applications VPATH:DIR to serve the application under a virtual directory, as IIS does
// (the pages write Request.ApplicationPath + "/Common/..." into their links). It serves the
// application through ASP.NET's own hosting (System.Web.Hosting.ApplicationHost), one
// HTTP/1.0 exchange per connection. web-start.sh compiles it with mcs into DIR/bin.
// It also does IIS's part for a WCF service's .svc file, which Mono's ASP.NET leaves undone (see
// ServiceActivation below).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;
using System.Web.Compilation;
using System.Web.Hosting;

namespace Fenvolia.WebHost
{
	[Serializable]
	public class Exchange
	{
		public string Verb, RawUrl, Version = "HTTP/1.1", RemoteAddress, LocalAddress;
		public int RemotePort, LocalPort;
		public List<KeyValuePair<string, string>> Headers = new List<KeyValuePair<string, string>>();
		public byte[] Body = new byte[0];
		public int Status = 200;
		public string StatusText = "OK";
		public List<KeyValuePair<string, string>> ResponseHeaders = new List<KeyValuePair<string, string>>();
		public byte[] ResponseBody = new byte[0];
	}

	/// <summary>Lives in the application's domain and runs one request there.</summary>
	public class Gateway : MarshalByRefObject
	{
		public override object InitializeLifetimeService() { return null; }

		public Exchange Process(Exchange x)
		{
			var wr = new WorkerRequest(x);
			if (wr.GetFilePath().EndsWith(".svc", StringComparison.OrdinalIgnoreCase) && File.Exists(wr.GetFilePathTranslated()))
			{
				try { ServiceActivation.Activate(wr.GetFilePath(), wr.GetFilePathTranslated(), x); }
				catch (Exception ex)
				{
					// As IIS answers a service that fails to activate.
					Exception e = ex is TargetInvocationException && ex.InnerException != null ? ex.InnerException : ex;
					x.Status = 500; x.StatusText = "Internal Server Error";
					x.ResponseHeaders.Add(new KeyValuePair<string, string>("Content-Type", "text/plain; charset=utf-8"));
					x.ResponseBody = Encoding.UTF8.GetBytes("The service " + wr.GetFilePath() + " cannot be activated: " + e);
					return x;
				}
			}
			HttpRuntime.ProcessRequest(wr);
			wr.Done.WaitOne(TimeSpan.FromMinutes(10));
			x.ResponseBody = wr.Output.ToArray();
			return x;
		}
	}

	/// <summary>
	/// IIS's part for a .svc file. Mono's ASP.NET hands .svc requests to its SvcHttpHandler, which
	/// builds the service host through ServiceHostFactory.CreateServiceHost(string, Uri[]), and
	/// Mono's ServiceHostFactory throws NotImplementedException there. So, on the first request for a
	/// .svc, the host is opened here as IIS opens it: the file's directive names the service and its
	/// factory; the factory's CreateServiceHost(Type, Uri[]) (the overload that .NET's public one
	/// calls) builds the host for the .svc's own address; with no endpoint configured, each service
	/// contract gets one BasicHttpBinding endpoint there (WCF 4's default endpoints); the operations
	/// run in the request's HttpContext (ASP.NET compatibility, which Mono's dispatcher does not
	/// give); and Mono's handler for that path is given the opened host, so the request goes on
	/// through ASP.NET (authentication, authorization) into the service.
	/// </summary>
	public static class ServiceActivation
	{
		static readonly Dictionary<string, ServiceHostBase> hosts = new Dictionary<string, ServiceHostBase>(StringComparer.OrdinalIgnoreCase);
		const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

		public static void Activate(string virtualPath, string file, Exchange x)
		{
			lock (hosts)
			{
				if (hosts.ContainsKey(virtualPath)) return;
				string directive = Regex.Match(File.ReadAllText(file), "<%@\\s*ServiceHost(.*?)%>", RegexOptions.Singleline).Groups[1].Value;
				Type serviceType = BuildManager.GetType(Attribute(directive, "Service"), true, false);
				string factoryName = Attribute(directive, "Factory");
				string host = null;
				foreach (var h in x.Headers) if (h.Key.Equals("Host", StringComparison.OrdinalIgnoreCase)) host = h.Value;
				Uri address = new Uri("http://" + (host ?? x.LocalAddress + ":" + x.LocalPort) + virtualPath);

				// Mono's handler factory for .svc files: making it marks the domain as hosted by ASP.NET,
				// so the host's HTTP channels take their requests from its handler rather than listen.
				Assembly serviceModel = typeof(ServiceHost).Assembly;
				Type handlerFactory = serviceModel.GetType("System.ServiceModel.Channels.SvcHttpHandlerFactory", true);
				Activator.CreateInstance(handlerFactory);

				Type factoryType = null;
				ServiceHostBase serviceHost;
				if (factoryName == null) serviceHost = new ServiceHost(serviceType, address);
				else
				{
					factoryType = BuildManager.GetType(factoryName, true, false);
					object factory = Activator.CreateInstance(factoryType);
					MethodInfo create = factoryType.GetMethod("CreateServiceHost", Any, null, new[] { typeof(Type), typeof(Uri[]) }, null);
					serviceHost = (ServiceHostBase)create.Invoke(factory, new object[] { serviceType, new[] { address } });
				}
				if (serviceHost.Description.Endpoints.Count == 0)
					foreach (Type contract in serviceType.GetInterfaces())
						if (contract.IsDefined(typeof(ServiceContractAttribute), false))
							((ServiceHost)serviceHost).AddServiceEndpoint(contract, new BasicHttpBinding(), "");
				foreach (ServiceEndpoint endpoint in serviceHost.Description.Endpoints) endpoint.Behaviors.Add(new AspNetContext());
				// Mono's host leaves a TransactionScope of its own (TransactionChannelListener) as the
				// ambient transaction of the thread that opens it, which would take in that thread's
				// later database work: it is opened on a thread of its own.
				Exception failure = null;
				Thread opener = new Thread(() => { try { serviceHost.Open(); } catch (Exception e) { failure = e; } });
				opener.Start();
				opener.Join();
				if (failure != null) throw failure;

				object handler = Activator.CreateInstance(serviceModel.GetType("System.ServiceModel.Channels.SvcHttpHandler", true), serviceType, factoryType, virtualPath);
				handler.GetType().GetField("host", Any).SetValue(handler, serviceHost);
				IDictionary handlers = (IDictionary)handlerFactory.GetField("handlers", Any).GetValue(null);
				lock (handlers) handlers[virtualPath] = handler;
				hosts[virtualPath] = serviceHost;
				Console.WriteLine("Service {0} opened at {1} by {2}", serviceType, address, factoryType == null ? "ServiceHost" : factoryType.ToString());
			}
		}

		static string Attribute(string directive, string name)
		{
			Match m = Regex.Match(directive, "\\b" + name + "\\s*=\\s*\"([^\"]*)\"", RegexOptions.IgnoreCase);
			return m.Success ? m.Groups[1].Value : null;
		}

		/// <summary>Runs each operation with HttpContext.Current set to the request that carries it.</summary>
		class AspNetContext : IEndpointBehavior, ICallContextInitializer
		{
			public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection parameters) { }
			public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime runtime) { }
			public void Validate(ServiceEndpoint endpoint) { }
			public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher dispatcher)
			{
				foreach (DispatchOperation operation in dispatcher.DispatchRuntime.Operations) operation.CallContextInitializers.Add(this);
			}

			public object BeforeInvoke(InstanceContext instanceContext, IClientChannel channel, Message message)
			{
				HttpContext previous = HttpContext.Current;
				// Mono's request context (HttpRequestContext) holds the request's HttpContextInfo, whose Source is the HttpContext.
				object request = OperationContext.Current.RequestContext;
				object info = request.GetType().GetProperty("Context", Any).GetValue(request, null);
				HttpContext.Current = (HttpContext)info.GetType().GetProperty("Source", Any).GetValue(info, null);
				return previous;
			}

			public void AfterInvoke(object correlationState) { HttpContext.Current = (HttpContext)correlationState; }
		}
	}

	public class WorkerRequest : HttpWorkerRequest
	{
		readonly Exchange x;
		readonly string path, query, pathInfo;
		public readonly ManualResetEvent Done = new ManualResetEvent(false);
		public readonly MemoryStream Output = new MemoryStream();
		int bodyRead;

		static readonly string[] Scripted = { ".aspx", ".asmx", ".ashx", ".svc", ".axd" };

		public WorkerRequest(Exchange x)
		{
			this.x = x;
			string raw = x.RawUrl;
			int q = raw.IndexOf('?');
			string p = q >= 0 ? raw.Substring(0, q) : raw;
			query = q >= 0 ? raw.Substring(q + 1) : "";
			p = HttpUtility.UrlDecode(p);
			pathInfo = "";
			foreach (string ext in Scripted)
			{
				int i = p.IndexOf(ext + "/", StringComparison.OrdinalIgnoreCase);
				if (i > 0) { pathInfo = p.Substring(i + ext.Length); p = p.Substring(0, i + ext.Length); break; }
			}
			path = ActualCase(p);
		}

		/// <summary>
		/// The path with each folder and file spelled as on disk where the request spells it in another letter case:
		/// IIS finds a page whatever the case of its path (Common/dialogs/SelectCompany.aspx is selectCompany.aspx).
		/// </summary>
		static string ActualCase(string p)
		{
			string app = HttpRuntime.AppDomainAppVirtualPath.TrimEnd('/');
			if (!p.StartsWith(app + "/", StringComparison.OrdinalIgnoreCase)) return p;
			string dir = HttpRuntime.AppDomainAppPath, actual = app;
			foreach (string part in p.Substring(app.Length).Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
			{
				string next = Path.Combine(dir, part);
				if (!File.Exists(next) && !Directory.Exists(next) && Directory.Exists(dir))
					foreach (string entry in Directory.GetFileSystemEntries(dir))
						if (string.Equals(Path.GetFileName(entry), part, StringComparison.OrdinalIgnoreCase)) { next = entry; break; }
				actual += "/" + Path.GetFileName(next);
				dir = next;
			}
			return p.EndsWith("/") ? actual + "/" : actual;
		}

		public override string GetUriPath() { return path + pathInfo; }
		public override string GetFilePath() { return path; }
		public override string GetPathInfo() { return pathInfo; }
		public override string GetQueryString() { return query; }
		public override byte[] GetQueryStringRawBytes() { return Encoding.UTF8.GetBytes(query); }
		public override string GetRawUrl() { return x.RawUrl; }
		public override string GetHttpVerbName() { return x.Verb; }
		public override string GetHttpVersion() { return x.Version; }
		public override string GetRemoteAddress() { return x.RemoteAddress; }
		public override int GetRemotePort() { return x.RemotePort; }
		public override string GetLocalAddress() { return x.LocalAddress; }
		public override int GetLocalPort() { return x.LocalPort; }
		public override string GetServerName() { return x.LocalAddress; }
		public override string GetAppPath() { return HttpRuntime.AppDomainAppVirtualPath; }
		public override string GetAppPathTranslated() { return HttpRuntime.AppDomainAppPath; }
		public override string GetFilePathTranslated() { return MapPath(path); }
		public override string MapPath(string virtualPath)
		{
			string app = HttpRuntime.AppDomainAppVirtualPath.TrimEnd('/');
			string p = virtualPath ?? "/";
			if (app.Length > 0 && p.StartsWith(app, StringComparison.OrdinalIgnoreCase)) p = p.Substring(app.Length);
			string rel = p.TrimStart('/').Replace('/', Path.DirectorySeparatorChar);
			return Path.Combine(HttpRuntime.AppDomainAppPath, rel);
		}
		public override string GetProtocol() { return "http"; }
		public override bool IsSecure() { return false; }

		string Header(string name)
		{
			foreach (var h in x.Headers) if (string.Equals(h.Key, name, StringComparison.OrdinalIgnoreCase)) return h.Value;
			return null;
		}
		public override string GetKnownRequestHeader(int index) { return Header(GetKnownRequestHeaderName(index)); }
		public override string GetUnknownRequestHeader(string name) { return Header(name); }
		public override string[][] GetUnknownRequestHeaders()
		{
			var list = new List<string[]>();
			foreach (var h in x.Headers)
				if (GetKnownRequestHeaderIndex(h.Key) < 0) list.Add(new[] { h.Key, h.Value });
			return list.ToArray();
		}
		public override string GetServerVariable(string name)
		{
			switch (name)
			{
				case "HTTPS": return "off";
				case "SERVER_PROTOCOL": return x.Version;
				case "SERVER_SOFTWARE": return "Fenvolia.WebHost";
				default: return null;
			}
		}

		public override byte[] GetPreloadedEntityBody() { return x.Body; }
		public override bool IsEntireEntityBodyIsPreloaded() { return true; }
		public override int GetTotalEntityBodyLength() { return x.Body.Length; }
		public override int GetPreloadedEntityBodyLength() { return x.Body.Length; }
		public override int ReadEntityBody(byte[] buffer, int size)
		{
			int n = Math.Min(size, x.Body.Length - bodyRead);
			if (n <= 0) return 0;
			Array.Copy(x.Body, bodyRead, buffer, 0, n);
			bodyRead += n;
			return n;
		}

		public override void SendStatus(int statusCode, string statusDescription) { x.Status = statusCode; x.StatusText = statusDescription; }
		public override void SendKnownResponseHeader(int index, string value) { SendUnknownResponseHeader(GetKnownResponseHeaderName(index), value); }
		// Mono names the charset of a text response only once the page has read or set Response.Charset, so a page
		// would go out as "text/html" and the browser would guess its encoding: it gets the response's encoding
		// (the configuration's responseEncoding), as IIS sends it.
		public override void SendUnknownResponseHeader(string name, string value)
		{
			if (name.Equals("Content-Type", StringComparison.OrdinalIgnoreCase) && value.StartsWith("text/") && value.IndexOf("charset", StringComparison.OrdinalIgnoreCase) < 0 && HttpContext.Current != null)
				value += "; charset=" + HttpContext.Current.Response.ContentEncoding.WebName;
			x.ResponseHeaders.Add(new KeyValuePair<string, string>(name, value));
		}
		public override void SendResponseFromMemory(byte[] data, int length) { Output.Write(data, 0, length); }
		public override void SendResponseFromFile(string filename, long offset, long length)
		{
			using (var f = File.OpenRead(filename)) SendResponseFromFile(f.SafeFileHandle.DangerousGetHandle(), offset, length, f);
		}
		public override void SendResponseFromFile(IntPtr handle, long offset, long length) { throw new NotSupportedException(); }
		void SendResponseFromFile(IntPtr handle, long offset, long length, FileStream f)
		{
			if (length < 0) length = f.Length - offset;
			f.Seek(offset, SeekOrigin.Begin);
			var buf = new byte[64 * 1024];
			while (length > 0)
			{
				int n = f.Read(buf, 0, (int)Math.Min(buf.Length, length));
				if (n <= 0) break;
				Output.Write(buf, 0, n);
				length -= n;
			}
		}
		public override void FlushResponse(bool finalFlush) { }
		public override void EndOfRequest() { Done.Set(); }
		public override void CloseConnection() { }
		public override bool IsClientConnected() { return true; }
	}

	public static class Program
	{
		static Gateway gateway;
		static string appRoot, appVPath = "/";
		static readonly object gate = new object();

		/// <summary>ASP.NET unloads the application's domain when web.config or bin/ changes; a new one is made then.</summary>
		static Exchange Run(Exchange x)
		{
			for (int attempt = 0; ; attempt++)
			{
				Gateway g;
				lock (gate)
				{
					if (gateway == null) gateway = (Gateway)ApplicationHost.CreateApplicationHost(typeof(Gateway), appVPath, appRoot);
					g = gateway;
				}
				try { return g.Process(x); }
				catch (AppDomainUnloadedException) { if (attempt > 2) throw; }
				catch (System.Runtime.Remoting.RemotingException) { if (attempt > 2) throw; }
				lock (gate) { if (gateway == g) gateway = null; }
			}
		}

		public static int Main(string[] args)
		{
			string address = "127.0.0.1", root = ".";
			int port = 8080;
			for (int i = 0; i < args.Length; i++)
			{
				string v = i + 1 < args.Length ? args[i + 1] : null;
				switch (args[i])
				{
					case "--port": port = int.Parse(v); i++; break;
					case "--address": address = v; i++; break;
					case "--root": root = v; i++; break;
					case "--applications": int c = v.IndexOf(':'); appVPath = "/" + v.Substring(0, c).Trim('/'); root = v.Substring(c + 1); i++; break;
					case "--nonstop": case "--verbose": break;
				}
			}
			root = Path.GetFullPath(root);
			appRoot = root;
			var listener = new TcpListener(IPAddress.Parse(address), port);
			listener.Start(200);
			Console.WriteLine("Listening on http://{0}:{1}{2} serving {3}", address, port, appVPath, root);
			while (true)
			{
				TcpClient client = listener.AcceptTcpClient();
				ThreadPool.QueueUserWorkItem(_ => Serve(client));
			}
		}

		static string ReadLine(Stream s)
		{
			var sb = new StringBuilder();
			int b;
			while ((b = s.ReadByte()) >= 0)
			{
				if (b == '\n') break;
				if (b != '\r') sb.Append((char)b);
			}
			return b < 0 && sb.Length == 0 ? null : sb.ToString();
		}

		/// <summary>The data of a chunked body: each chunk's size line (hexadecimal) and data; Mono's ASP.NET ends a chunk with a blank line more after a flush.</summary>
		static byte[] Unchunk(byte[] body)
		{
			var data = new MemoryStream();
			var s = new MemoryStream(body);
			string line;
			while ((line = ReadLine(s)) != null)
			{
				if (line.Trim().Length == 0) continue;
				int size = Convert.ToInt32(line.Split(';')[0].Trim(), 16);
				if (size == 0) break;
				data.Write(body, (int)s.Position, size);
				s.Position += size;
			}
			return data.ToArray();
		}

		static void Serve(TcpClient client)
		{
			using (client)
			using (NetworkStream s = client.GetStream())
			{
				try
				{
					string line = ReadLine(s);
					if (string.IsNullOrEmpty(line)) return;
					string[] parts = line.Split(' ');
					var x = new Exchange { Verb = parts[0], RawUrl = parts.Length > 1 ? parts[1] : "/", Version = parts.Length > 2 ? parts[2] : "HTTP/1.0" };
					var remote = (IPEndPoint)client.Client.RemoteEndPoint;
					var local = (IPEndPoint)client.Client.LocalEndPoint;
					x.RemoteAddress = remote.Address.ToString(); x.RemotePort = remote.Port;
					x.LocalAddress = local.Address.ToString(); x.LocalPort = local.Port;
					int length = 0;
					while (!string.IsNullOrEmpty(line = ReadLine(s)))
					{
						int c = line.IndexOf(':');
						if (c <= 0) continue;
						string name = line.Substring(0, c).Trim(), value = line.Substring(c + 1).Trim();
						x.Headers.Add(new KeyValuePair<string, string>(name, value));
						if (name.Equals("Content-Length", StringComparison.OrdinalIgnoreCase)) int.TryParse(value, out length);
					}
					if (length > 0)
					{
						x.Body = new byte[length];
						int got = 0;
						while (got < length) { int n = s.Read(x.Body, got, length - got); if (n <= 0) break; got += n; }
					}
					string path = x.RawUrl.Split('?')[0];
					string app = appVPath.TrimEnd('/');
					if (app.Length > 0 && !path.Equals(app, StringComparison.OrdinalIgnoreCase) && !path.StartsWith(app + "/", StringComparison.OrdinalIgnoreCase))
					{
						// Outside the application: the site's root leads to it, anything else is not here.
						x.Status = path == "/" ? 302 : 404;
						x.StatusText = path == "/" ? "Found" : "Not Found";
						if (path == "/") x.ResponseHeaders.Add(new KeyValuePair<string, string>("Location", app + "/"));
					}
					else x = Run(x);
					// A response that ASP.NET flushed before its end comes in chunks (Transfer-Encoding: chunked); the whole of it
					// is here, so it is sent as one body of its length, as the browser reads it from IIS.
					if (x.ResponseHeaders.Exists(h => h.Key.Equals("Transfer-Encoding", StringComparison.OrdinalIgnoreCase))) x.ResponseBody = Unchunk(x.ResponseBody);
					var head = new StringBuilder();
					head.AppendFormat("HTTP/1.1 {0} {1}\r\n", x.Status, x.StatusText);
					foreach (var h in x.ResponseHeaders)
						if (!h.Key.Equals("Content-Length", StringComparison.OrdinalIgnoreCase) && !h.Key.Equals("Connection", StringComparison.OrdinalIgnoreCase) && !h.Key.Equals("Transfer-Encoding", StringComparison.OrdinalIgnoreCase))
							head.AppendFormat("{0}: {1}\r\n", h.Key, h.Value);
					head.AppendFormat("Content-Length: {0}\r\nConnection: close\r\n\r\n", x.ResponseBody.Length);
					byte[] hb = Encoding.UTF8.GetBytes(head.ToString());
					s.Write(hb, 0, hb.Length);
					if (x.Verb != "HEAD") s.Write(x.ResponseBody, 0, x.ResponseBody.Length);
				}
				catch (Exception ex)
				{
					Console.Error.WriteLine(ex);
				}
			}
		}
	}
}
