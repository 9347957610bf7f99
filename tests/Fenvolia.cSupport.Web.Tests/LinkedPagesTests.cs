using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace Fenvolia.cSupport.Web.Tests
{
	/// <summary>
	/// The web application served as 005_Fenvolia/web-start.sh serves it: the built assemblies in
	/// web/bin, the host of stubs/XspHost under Mono serving web/ under /Rep, on a free loopback
	/// port, over the databases that <see cref="WebDatabase"/> makes.
	/// </summary>
	public class WebHostFixture : IDisposable
	{
		private readonly Process host;

		public WebHostFixture()
		{
			this.Database = new WebDatabase();
			string repo = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", ".."));
			string web = Path.Combine(repo, "005_Fenvolia", "web");
			string bin = Path.Combine(web, "bin");
			Directory.CreateDirectory(bin);
			foreach (string dll in Directory.GetFiles(Path.Combine(repo, "005_Fenvolia", "bin", "Debug", "net48"), "*.dll"))
			{
				File.Copy(dll, Path.Combine(bin, Path.GetFileName(dll)), true);
			}
			Run("mcs", "-nologo -warn:0 -out:\"" + Path.Combine(bin, "Fenvolia.WebHost.exe") + "\" -r:System.Web.dll -r:System.ServiceModel.dll \"" + Path.Combine(repo, "stubs", "XspHost", "XspHost.cs") + "\"", repo);

			TcpListener free = new TcpListener(IPAddress.Loopback, 0);
			free.Start();
			int port = ((IPEndPoint)free.LocalEndpoint).Port;
			free.Stop();
			this.BaseUrl = "http://127.0.0.1:" + port + "/Rep/";
			this.host = Process.Start(new ProcessStartInfo("mono", "bin/Fenvolia.WebHost.exe --port " + port + " --address 127.0.0.1 --applications \"/Rep:" + web + "\"")
			{
				WorkingDirectory = web,
				UseShellExecute = false,
				RedirectStandardOutput = true,
				RedirectStandardError = true,
			});
			this.host.OutputDataReceived += delegate { };
			this.host.ErrorDataReceived += delegate { };
			this.host.BeginOutputReadLine();
			this.host.BeginErrorReadLine();

			// As web-start.sh waits: until the login page answers.
			for (DateTime end = DateTime.Now.AddMinutes(3); this.Get("Login.aspx", null, null).Status == 0; )
			{
				Assert.True(DateTime.Now < end && !this.host.HasExited, "the web host did not answer");
				System.Threading.Thread.Sleep(1000);
			}
		}

		public string BaseUrl { get; private set; }

		public WebDatabase Database { get; private set; }

		private static void Run(string file, string arguments, string directory)
		{
			using (Process process = Process.Start(new ProcessStartInfo(file, arguments) { WorkingDirectory = directory, UseShellExecute = false }))
			{
				process.WaitForExit();
				Assert.Equal(0, process.ExitCode);
			}
		}

		/// <summary>
		/// One request without following redirects: a GET, or a POST of the form fields given; the
		/// status is 0 when nothing answers.
		/// </summary>
		public Answer Get(string path, CookieContainer cookies, string form)
		{
			HttpWebRequest request = (HttpWebRequest)WebRequest.Create(this.BaseUrl + path);
			request.AllowAutoRedirect = false;
			request.CookieContainer = cookies;
			request.Timeout = 300000;
			try
			{
				if (form != null)
				{
					byte[] body = Encoding.UTF8.GetBytes(form);
					request.Method = "POST";
					request.ContentType = "application/x-www-form-urlencoded";
					using (Stream stream = request.GetRequestStream())
					{
						stream.Write(body, 0, body.Length);
					}
				}
				using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
				{
					return new Answer(response);
				}
			}
			catch (WebException ex)
			{
				if (ex.Response == null)
				{
					return new Answer();
				}
				using (HttpWebResponse response = (HttpWebResponse)ex.Response)
				{
					return new Answer(response);
				}
			}
		}

		public void Dispose()
		{
			if (!this.host.HasExited)
			{
				this.host.Kill();
			}
			this.host.Dispose();
		}

		public class Answer
		{
			public Answer() { }

			public Answer(HttpWebResponse response)
			{
				this.Status = (int)response.StatusCode;
				this.Location = response.Headers["Location"] ?? string.Empty;
				using (StreamReader reader = new StreamReader(response.GetResponseStream()))
				{
					this.Body = reader.ReadToEnd();
				}
			}

			public int Status;
			public string Location = string.Empty;
			public string Body = string.Empty;
		}
	}

	/// <summary>
	/// The pages that the code links to, requested through the web host as their callers request
	/// them, by the administrator signed in on the login page, and the web resources that they link.
	/// </summary>
	public class LinkedPagesTests : IClassFixture<WebHostFixture>
	{
		private readonly WebHostFixture web;

		public LinkedPagesTests(WebHostFixture web)
		{
			this.web = web;
		}

		/// <summary>
		/// A page's form as the browser posts it back: the fields given, the page's hidden fields and
		/// the first option of each of its lists.
		/// </summary>
		private static string PostBack(string page, string fields)
		{
			StringBuilder form = new StringBuilder(fields);
			foreach (Match field in Regex.Matches(page, "<input type=\"hidden\" name=\"([^\"]+)\" id=\"\\w+\" value=\"([^\"]*)\"|<select name=\"([^\"]+)\"[^>]*>\\s*<option[^>]*value=\"([^\"]*)\""))
			{
				form.Append("&" + Uri.EscapeDataString(field.Groups[1].Value + field.Groups[3].Value) + "=" + Uri.EscapeDataString(WebUtility.HtmlDecode(field.Groups[2].Value + field.Groups[4].Value)));
			}
			return form.ToString();
		}

		/// <summary>Posts the login form (admin / admin) as the browser does.</summary>
		private CookieContainer SignIn()
		{
			CookieContainer cookies = new CookieContainer();
			string page = this.web.Get("Login.aspx", cookies, null).Body;
			WebHostFixture.Answer signedIn = this.web.Get("Login.aspx", cookies, PostBack(page, "Username=admin&Password=admin&btnLogin=Login"));
			Assert.True(signedIn.Status == 302 && signedIn.Location.EndsWith("/Default.aspx"), signedIn.Status + " " + signedIn.Location);
			return cookies;
		}

		[Fact]
		public void LinkedTargetsThatHadNoPageAnswer()
		{
			CookieContainer cookies = this.SignIn();
			// Each target as its caller requests it; the query engine's action dialogs get the
			// selected identifiers and the module posted, as ActionPageBase reads them.
			var targets = new List<KeyValuePair<string, string>>
			{
				new KeyValuePair<string, string>("ErrorPages/PermissionDenied.aspx", null),
				new KeyValuePair<string, string>("Common/Asset/dialogs/DeleteAssetScan.aspx", "txtSelectedIdentifiers=1&txtModule=19"),
				new KeyValuePair<string, string>("Common/Asset/dialogs/DeleteScanComparison.aspx", "txtSelectedIdentifiers=1&txtModule=18"),
				new KeyValuePair<string, string>("Desktop/UserControls/Configuration/Images/GenerateImage.aspx?id=1&type=header", null),
				new KeyValuePair<string, string>("Desktop/TabbedPages/Configuration/SLAManagement/ServiceLevelAgreement.aspx?menuid=incidentServiceLevelAgreements", null),
				new KeyValuePair<string, string>("Desktop/TabbedPages/Configuration/ApprovalManagement/ApprovalCycle.aspx?menuid=incidentApprovals", null),
				new KeyValuePair<string, string>("Desktop/TabbedPages/Configuration/ServiceCatalogManagement/ServiceCatalog.aspx?menuid=serviceCatalogs", null),
				new KeyValuePair<string, string>("Desktop/TabbedPages/Configuration/Notifications/ConfigurationItemCustomNotification.aspx?menuid=cmdbCustomNotifications", null),
				new KeyValuePair<string, string>("Desktop/TabbedPages/Configuration/Notifications/AssetCustomNotification.aspx?menuid=assetCustomNotifications", null),
				new KeyValuePair<string, string>("Desktop/TabbedPages/Configuration/Notifications/AlertCustomNotification.aspx?menuid=alertCustomNotifications", null),
				new KeyValuePair<string, string>("Desktop/TabbedPages/Configuration/Notifications/CorrespondenceTemplates.aspx?menuid=correspondenceTemplates", null),
				new KeyValuePair<string, string>("Desktop/TabbedPages/Configuration/AssetManagement/ScanDefinitions.aspx?menuid=inventoryScanDefinitions", null),
				new KeyValuePair<string, string>("Desktop/TabbedPages/Configuration/ServiceContractManagement/ServiceContractTemplate.aspx?menuid=serviceContractTemplates", null),
				new KeyValuePair<string, string>("Configuration/options/dialogs/SelectConfigurationItems.aspx?PreSelectedItemIds=", null),
				new KeyValuePair<string, string>("Asset/Attachments.aspx?GUID=" + Guid.NewGuid(), null),
				new KeyValuePair<string, string>("Customer/Attachments.aspx?GUID=" + Guid.NewGuid(), null),
				new KeyValuePair<string, string>("KBase/knowledgeentry.aspx", null),
				new KeyValuePair<string, string>("ConfigurationItem/Default.aspx?ID=1", null),
				new KeyValuePair<string, string>("View/view.aspx?Key=1", null),
				new KeyValuePair<string, string>("Desktop/TabbedPages/Reports/Report.aspx?ItemPath=/Reports/Open", null),
				new KeyValuePair<string, string>("ServiceRequest/Default.aspx?CustomerID=1&ServiceID=1&ServiceRequestID=1", null),
				// The FAQ and headline pages, whose group picker lists the seeded support-rep groups.
				new KeyValuePair<string, string>("FAQ/Default.aspx", null),
				new KeyValuePair<string, string>("Headlines/Default.aspx", null),
			};

			foreach (var target in targets)
			{
				WebHostFixture.Answer answer = this.web.Get(target.Key, cookies, target.Value);
				// A page answers, or its licence check sends the rep to the licence error page.
				Assert.True(answer.Status == 200 || (answer.Status == 302 && answer.Location.Contains("/ErrorPages/LicenseError.aspx")), target.Key + ": " + answer.Status + " " + answer.Location);
			}
			Assert.Contains("You do not have permission", this.web.Get("ErrorPages/PermissionDenied.aspx", cookies, null).Body);
		}

		/// <summary>
		/// The session-expired page's Back, where the pages send a rep with their path and query (URL=): it goes
		/// back to that page, and not to another site's address.
		/// </summary>
		[Fact]
		public void SessionExpiredBackGoesBackToThePageOfThisSiteOnly()
		{
			CookieContainer cookies = this.SignIn();
			foreach (string url in new[] { "/Rep/FAQ/Default.aspx?id=1", "http://example.com/" })
			{
				string path = "ErrorPages/CustomError.aspx?Error=SessionExpired&URL=" + Uri.EscapeDataString(url);
				WebHostFixture.Answer back = this.web.Get(path, cookies, PostBack(this.web.Get(path, cookies, null).Body, "uxButton_Back=Back"));

				Assert.Equal(url.StartsWith("/") ? url : string.Empty, back.Location);
			}
		}

		/// <summary>
		/// The licence error page as a new user gets it: its section's script, style and images answer
		/// through WebResource.axd, the section's gradient in one url(...).
		/// </summary>
		[Fact]
		public void LicenceErrorPageSectionResourcesAnswer()
		{
			WebHostFixture.Answer page = this.web.Get("ErrorPages/LicenseError.aspx", null, null);
			Assert.Equal(200, page.Status);
			Assert.Contains("background-image:url(/Rep/WebResource.axd?", page.Body);
			WebHostFixture.Answer[] resources = Regex.Matches(page.Body, "/Rep/(WebResource\\.axd\\?[^\"')]+)").Cast<Match>()
				.Select(m => WebUtility.HtmlDecode(m.Groups[1].Value)).Distinct()
				.Select(url => this.web.Get(url, null, null)).ToArray();
			Assert.All(resources, answer => Assert.Equal(200, answer.Status));
			Assert.Contains(resources, answer => answer.Body.Contains("var Section = {"));
			Assert.Contains(resources, answer => answer.Body.Contains(".SectionHeader {"));
			Assert.Contains(resources, answer => answer.Body.StartsWith("GIF89a"));
			Assert.Contains(resources, answer => answer.Body.StartsWith("\uFFFDPNG"));
		}

		/// <summary>The toggle buttons' sprites, which ToggleButton names beside it for each text style, enabled and disabled, answer a signed-in rep as images.</summary>
		[Fact]
		public void ToggleButtonSpritesAnswer()
		{
			CookieContainer cookies = this.SignIn();
			foreach (string sprite in new[] { "on_off", "yes_no", "true_false", "on_off_disabled", "yes_no_disabled", "true_false_disabled" })
			{
				WebHostFixture.Answer image = this.web.Get("Desktop/UserControls/Configuration/Images/ToggleButton/" + sprite + ".png", cookies, null);
				Assert.Equal(200, image.Status);
				Assert.StartsWith("\uFFFDPNG", image.Body);
			}
		}

		[Fact]
		public void LibraryImageDownloadsWholeThroughItsHandlerSpelledInAnyCase()
		{
			CookieContainer cookies = this.SignIn();
			int image = Convert.ToInt32(this.web.Database.Scalar("INSERT INTO [IMAGE_DATA] ([NAME], [MIME_TYPE], [IS_DIRECTORY], [SIZE], [CONTENT], [PARENT_ID]) VALUES ('Logo.png', 'image/png', 0, 4, 0x89504E47, 1); SELECT CAST(SCOPE_IDENTITY() AS int)"));

			// The handler flushes the file before it ends, so it comes chunked; IIS finds Handlers/ImageHandler.ashx by any case.
			WebHostFixture.Answer file = this.web.Get("handlers/imagehandler.ashx?id=" + image, cookies, null);

			Assert.Equal(200, file.Status);
			Assert.Equal("\uFFFDPNG", file.Body);
		}

		[Fact]
		public void FaqWithoutATopicIsSaved()
		{
			CookieContainer cookies = this.SignIn();
			string page = this.web.Get("FAQ/Default.aspx", cookies, null).Body;

			// With no topics, the topic list offers only the FAQ without one.
			WebHostFixture.Answer saved = this.web.Get("FAQ/Default.aspx", cookies, PostBack(page, "txtQuestion=Where+is+the+printer%3F&txtAnswer=Room+2.&uxButton_Save=Save"));

			Assert.Equal(200, saved.Status);
			Assert.Equal(1, Convert.ToInt32(this.web.Database.Scalar("SELECT COUNT(*) FROM [FAQS] WHERE [QUESTION] = 'Where is the printer?' AND [ID_FAQ_TOPIC] IS NULL")));
		}

		/// <summary>
		/// A new incident's asset viewer (its own markup on a page of its own, the incident's being licensed) shows the
		/// assets that Select Asset hands back (their ids, then its Refresh): one by its name and money in dollars, several
		/// in its list with their row selectors; Update Item Counts' grid and its Update / Cancel show only when asked for, and the
		/// declared-only Customer box not at all.
		/// </summary>
		[Fact]
		public void AssetsPickedThroughSelectAssetAreListedInTheViewer()
		{
			int type = Convert.ToInt32(this.web.Database.Scalar("INSERT INTO [ASSET_TYPES] ([TYPE], [OPTIONAL_FIELDS], [CUSTOM_FIELD_COLLECTION_ID], [IS_INVENTORY_TYPE]) VALUES ('Toner', 2, 0, 1); SELECT CAST(SCOPE_IDENTITY() AS int)"));
			object[] ids = new[] { "Picked Toner A", "Picked Toner B" }.Select(name => this.web.Database.Scalar("INSERT INTO [ASSET] ([ID_TYPE], [NAME], [ITEM_COST_PRICE]) VALUES (@p0, @p1, 12.5); SELECT CAST(SCOPE_IDENTITY() AS int)", type, name)).ToArray();
			string file = Path.Combine(ClientScript.Repo, "005_Fenvolia", "web", "AssetViewer" + Guid.NewGuid().ToString("N") + ".aspx");
			File.WriteAllText(file, "<%@ Page Language=\"C#\" %><%@ Register Src=\"~/Common/userControls/AssetViewer.ascx\" TagPrefix=\"uc\" TagName=\"AssetViewer\" %>" +
				"<script runat=\"server\">void Page_Load(object s, EventArgs e) { if (!IsPostBack) { v.AssetContainer = new Fenvolia.cSupport.Entities.Incident(); } }</script>" +
				"<form runat=\"server\"><asp:ScriptManager ID=\"m\" runat=\"server\" /><uc:AssetViewer ID=\"v\" runat=\"server\" /></form>");
			try
			{
				CookieContainer cookies = this.SignIn();
				string page = this.web.Get(Path.GetFileName(file), cookies, null).Body;
				Assert.DoesNotContain("uxFenvoliaGridView_UpdateItemCounts", page);
				Assert.DoesNotContain("txtCustomerName", page);

				string single = this.web.Get(Path.GetFileName(file), cookies, PostBack(page, "v%24uxHiddenField_AssetIds=" + ids[0] + "&v%24uxButton_Refresh=Refresh")).Body;
				// The picker hands back the new asset before those the viewer had.
				string listed = this.web.Get(Path.GetFileName(file), cookies, PostBack(single, "v%24uxHiddenField_AssetIds=" + ids[1] + "," + ids[0] + "&v%24uxButton_Refresh=Refresh")).Body;

				Assert.Matches("id=\"v_txtAssetName\"[^>]*>Picked Toner A</a>[\\s\\S]*value=\"\\$12\\.50\"", single);
				Assert.Matches("id=\"v_uxGridView_Assets\"[\\s\\S]*uxCheckBox_FenvoliaRowSelector[\\s\\S]*Picked Toner A[\\s\\S]*Picked Toner B", listed);
				Assert.DoesNotContain("uxLinkButton_UpdateItemCountsUpdate", single + listed);
			}
			finally
			{
				File.Delete(file);
			}
		}
	}
}
