// Stand-in for a SQL Server Reporting Services report server on this machine, not part of the
// product. It answers the two ReportService2005 SOAP operations that the product's web reference
// (004 ReportingService/Reference.cs) sends, ListChildren and GetReportParameters, each with the
// server's edition in the ServerInfoHeader, from the report definitions (.rdl) of a folder: its
// folders are the catalog's folders, each .rdl a report, its ReportParameters (with their valid
// and default values) the report's parameters. For a report's address (URL access,
// ?/path&rs:Command=Render&name=value, what the report viewer frames) it answers a plain page
// naming the report and the parameter values it was given. At start it makes the empty
// cSupportReporting database, which the reporting install makes and the application's state check
// wants, and points the product's configuration (cSupport.dbo.CONFIG) at itself.
// start.sh compiles it with mcs and runs it under Mono. Settings (environment): RSSTANDIN_PORT
// (8300), RSSTANDIN_REPORTS (the folder of .rdl files), RSSTANDIN_EDITION (Express),
// RSSTANDIN_SQL (connection string of the SQL Server stand-in).
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Web;
using System.Xml.Linq;

namespace Fenvolia.ReportServerStandIn
{
	public static class Program
	{
		static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
		static readonly XNamespace Rs = "http://schemas.microsoft.com/sqlserver/2005/06/30/reporting/reportingservices";
		static string root, edition;

		static string Env(string name, string fallback)
		{
			string value = Environment.GetEnvironmentVariable(name);
			return string.IsNullOrEmpty(value) ? fallback : value;
		}

		public static int Main(string[] args)
		{
			int port = int.Parse(Env("RSSTANDIN_PORT", "8300"));
			root = Path.GetFullPath(Env("RSSTANDIN_REPORTS", "."));
			edition = Env("RSSTANDIN_EDITION", "Express");
			string url = string.Format("http://127.0.0.1:{0}/ReportServer", port);
			string sql = Env("RSSTANDIN_SQL", "Data Source=127.0.0.1,1433;User ID=sa;Password=StandIn!2024");
			bool on = !(args.Length > 0 && args[0] == "off");
			Configure(sql, url, on);
			if (!on) { Console.WriteLine("reporting switched off"); return 0; }
			var listener = new HttpListener();
			listener.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", port));
			listener.Start();
			Console.WriteLine("report server stand-in listening on {0} (reports in {1}, edition {2})", url, root, edition);
			while (true)
			{
				HttpListenerContext context = listener.GetContext();
				try { Answer(context); }
				catch (Exception ex) { Console.WriteLine(ex); try { context.Response.StatusCode = 500; context.Response.Close(); } catch { } }
			}
		}

		/// <summary>The empty reporting database and the configuration's reporting columns (switch and server's address).</summary>
		static void Configure(string connectionString, string url, bool on)
		{
			using (var connection = new SqlConnection(connectionString))
			{
				connection.Open();
				var command = connection.CreateCommand();
				if (on)
				{
					command.CommandText = "IF NOT EXISTS (SELECT name FROM dbo.sysdatabases WHERE name = N'cSupportReporting') CREATE DATABASE [cSupportReporting]";
					command.ExecuteNonQuery();
				}
				command.CommandText = "SELECT COUNT(*) FROM dbo.sysdatabases WHERE name = N'cSupport'";
				if (Convert.ToInt32(command.ExecuteScalar()) == 0) { Console.WriteLine("no cSupport database: its CONFIG is left as it is"); return; }
				command.CommandText = "UPDATE [cSupport].[dbo].[CONFIG] SET [SQL_SERVER_REPORTING_ENABLED] = @on, [SQL_REPORT_SERVER_URL] = @url";
				command.Parameters.AddWithValue("@on", on);
				command.Parameters.AddWithValue("@url", url);
				command.ExecuteNonQuery();
			}
		}

		static void Answer(HttpListenerContext context)
		{
			HttpListenerRequest request = context.Request;
			if (request.HttpMethod == "POST" && request.Url.AbsolutePath.EndsWith("/ReportService2005.asmx", StringComparison.OrdinalIgnoreCase))
			{
				XDocument envelope;
				using (var reader = new StreamReader(request.InputStream, Encoding.UTF8)) envelope = XDocument.Parse(reader.ReadToEnd());
				XElement call = envelope.Root.Element(Soap + "Body").Elements().First();
				XElement result;
				int status = 200;
				try
				{
					switch (call.Name.LocalName)
					{
						case "ListChildren":
							// Each catalog item here carries only Name, Path and Type, while a
							// Reporting Services catalog item also carries fields such as its ID
							// and dates. Folders come first and then reports, each group sorted by
							// name ignoring case.
							result = new XElement(Rs + "ListChildrenResponse", new XElement(Rs + "CatalogItems", ListChildren((string)call.Element(Rs + "Item"), (bool?)call.Element(Rs + "Recursive") ?? false)));
							break;
						case "GetReportParameters":
							// Only the Report element is read. GetReportParameters' other
							// arguments, such as ForRendering and Values, are ignored here, while
							// Reporting Services uses them to work out query-based and dependent
							// values.
							result = new XElement(Rs + "GetReportParametersResponse", new XElement(Rs + "Parameters", ReportParameters((string)call.Element(Rs + "Report"))));
							break;
						default:
							// Any other operation gets a fault with code rsOperationNotSupported,
							// whereas Reporting Services answers the whole ReportService2005
							// operation set.
							throw new Fault("rsOperationNotSupported", "The operation " + call.Name.LocalName + " is not supported by this report server stand-in.");
					}
				}
				catch (Fault fault)
				{
					status = 500;
					result = new XElement(Soap + "Fault", new XElement("faultcode", "soap:Client"), new XElement("faultstring", fault.Message),
						new XElement("detail", new XElement("ErrorCode", fault.Code)));
				}
				// The version number in this header is fixed and the edition comes from
				// RSSTANDIN_EDITION, where Reporting Services reports those of the running server.
				var response = new XDocument(new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", Soap),
					new XElement(Soap + "Header", new XElement(Rs + "ServerInfoHeader", new XElement(Rs + "ReportServerVersionNumber", "9.00.1399.00"), new XElement(Rs + "ReportServerEdition", edition))),
					new XElement(Soap + "Body", result)));
				Send(context, status, "text/xml; charset=utf-8", response.Declaration + response.ToString(SaveOptions.DisableFormatting));
				return;
			}
			int mark = request.RawUrl.IndexOf('?');
			string query = mark < 0 ? string.Empty : request.RawUrl.Substring(mark + 1);
			if (request.HttpMethod == "GET" && (query.StartsWith("/") || query.StartsWith("%2f", StringComparison.OrdinalIgnoreCase)))
			{
				// The report is not rendered. The page only names the report and lists the
				// parameter values from the address, skipping rs: and rc: options such as
				// rs:Format.
				Send(context, 200, "text/html; charset=utf-8", RenderPage(query));
				return;
			}
			Send(context, 404, "text/plain; charset=utf-8", "Not found: " + request.Url.PathAndQuery);
		}

		static void Send(HttpListenerContext context, int status, string type, string text)
		{
			byte[] body = Encoding.UTF8.GetBytes(text);
			context.Response.StatusCode = status;
			context.Response.ContentType = type;
			context.Response.ContentLength64 = body.Length;
			context.Response.OutputStream.Write(body, 0, body.Length);
			context.Response.Close();
		}

		class Fault : Exception
		{
			public readonly string Code;
			public Fault(string code, string message) : base(message) { Code = code; }
		}

		/// <summary>The file or folder under the reports' folder for a catalog path ("/c.Support/Reports/X").</summary>
		static string Local(string path)
		{
			string relative = (path ?? string.Empty).Trim('/');
			if (relative.Split('/').Any(p => p == ".." || p == ".")) throw new Fault("rsInvalidItemPath", "The path of the item '" + path + "' is not valid.");
			return Path.Combine(root, relative.Replace('/', Path.DirectorySeparatorChar));
		}

		static IEnumerable<XElement> ListChildren(string folder, bool recursive)
		{
			string local = Local(folder);
			if (!Directory.Exists(local)) throw new Fault("rsItemNotFound", "The item '" + folder + "' cannot be found.");
			string prefix = folder.TrimEnd('/') + "/";
			foreach (string dir in Directory.GetDirectories(local).OrderBy(d => d, StringComparer.OrdinalIgnoreCase))
			{
				string name = Path.GetFileName(dir);
				yield return Item(name, prefix + name, "Folder");
				if (recursive)
					foreach (XElement child in ListChildren(prefix + name, true)) yield return child;
			}
			foreach (string file in Directory.GetFiles(local, "*.rdl").OrderBy(f => f, StringComparer.OrdinalIgnoreCase))
			{
				string name = Path.GetFileNameWithoutExtension(file);
				yield return Item(name, prefix + name, "Report");
			}
		}

		static XElement Item(string name, string path, string type)
		{
			return new XElement(Rs + "CatalogItem", new XElement(Rs + "Name", name), new XElement(Rs + "Path", path), new XElement(Rs + "Type", type));
		}

		/// <summary>The report definition of a catalog path; a fault when there is none.</summary>
		static XElement Definition(string report)
		{
			string file = Local(report) + ".rdl";
			if (!File.Exists(file)) throw new Fault("rsItemNotFound", "The item '" + report + "' cannot be found.");
			return XDocument.Load(file).Root;
		}

		static XElement Child(XElement e, string name) { return e == null ? null : e.Elements().FirstOrDefault(c => c.Name.LocalName == name); }
		static IEnumerable<XElement> Children(XElement e, string name) { return e == null ? Enumerable.Empty<XElement>() : e.Elements().Where(c => c.Name.LocalName == name); }
		static bool Flag(XElement e, string name) { XElement c = Child(e, name); return c != null && string.Equals(c.Value.Trim(), "true", StringComparison.OrdinalIgnoreCase); }

		/// <summary>The ReportParameters of a report's definition, as GetReportParameters describes them.</summary>
		static IEnumerable<XElement> ReportParameters(string report)
		{
			foreach (XElement p in Children(Child(Definition(report), "ReportParameters"), "ReportParameter"))
			{
				XElement prompt = Child(p, "Prompt");
				XElement validValues = Child(Child(p, "ValidValues"), "ParameterValues");
				XElement defaults = Child(Child(p, "DefaultValue"), "Values");
				string type = Child(p, "DataType") == null ? "String" : Child(p, "DataType").Value.Trim();
				yield return new XElement(Rs + "ReportParameter",
					new XElement(Rs + "Name", (string)p.Attribute("Name")),
					new XElement(Rs + "Type", type),
					new XElement(Rs + "Nullable", Flag(p, "Nullable") ? "true" : "false"),
					new XElement(Rs + "MultiValue", Flag(p, "MultiValue") ? "true" : "false"),
					new XElement(Rs + "Prompt", prompt == null ? string.Empty : prompt.Value),
					new XElement(Rs + "PromptUser", prompt != null && !Flag(p, "Hidden") ? "true" : "false"),
					validValues == null ? null : new XElement(Rs + "ValidValues", Children(validValues, "ParameterValue").Select(v =>
					{
						string value = Child(v, "Value") == null ? null : Child(v, "Value").Value;
						return new XElement(Rs + "ValidValue", new XElement(Rs + "Label", Child(v, "Label") == null ? value : Child(v, "Label").Value), new XElement(Rs + "Value", value));
					})),
					defaults == null ? null : new XElement(Rs + "DefaultValues", Children(defaults, "Value").Select(v => new XElement(Rs + "Value", v.Value))));
			}
		}

		/// <summary>The page for a report's address: the report's name and path and the parameter values given.</summary>
		static string RenderPage(string query)
		{
			string[] parts = query.Split('&');
			string report = HttpUtility.UrlDecode(parts[0]);
			try { Definition(report); }
			catch (Fault fault) { return "<html><body><p>" + HttpUtility.HtmlEncode(fault.Message) + "</p></body></html>"; }
			var page = new StringBuilder("<html><head><title>").Append(HttpUtility.HtmlEncode(report)).Append("</title></head><body>");
			page.Append("<h1>").Append(HttpUtility.HtmlEncode(report.Substring(report.LastIndexOf('/') + 1))).Append("</h1>");
			page.Append("<p class=\"path\">").Append(HttpUtility.HtmlEncode(report)).Append("</p><table class=\"parameters\">");
			foreach (string part in parts.Skip(1))
			{
				int eq = part.IndexOf('=');
				string name = HttpUtility.UrlDecode(eq < 0 ? part : part.Substring(0, eq));
				string value = eq < 0 ? string.Empty : HttpUtility.UrlDecode(part.Substring(eq + 1));
				if (name.StartsWith("rs:", StringComparison.OrdinalIgnoreCase) || name.StartsWith("rc:", StringComparison.OrdinalIgnoreCase)) continue;
				if (name.EndsWith(":isnull", StringComparison.OrdinalIgnoreCase)) { name = name.Substring(0, name.Length - 7); value = "(null)"; }
				page.Append("<tr><th>").Append(HttpUtility.HtmlEncode(name)).Append("</th><td>").Append(HttpUtility.HtmlEncode(value)).Append("</td></tr>");
			}
			return page.Append("</table></body></html>").ToString();
		}
	}
}
