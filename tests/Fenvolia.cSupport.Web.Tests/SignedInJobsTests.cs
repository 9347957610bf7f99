using System;
using System.ComponentModel;
using System.Configuration;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using System.Web.Hosting;
using System.Web.Security;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Setup;
using Fenvolia.cSupport.Web.Handlers;
using Fenvolia.cSupport.WebServices;
using mivaTix.Framework.Web;
using Xunit;

namespace Fenvolia.cSupport.Web.Tests
{
	/// <summary>
	/// The databases that the setup's scripts create, made once for these tests, and the first
	/// administrator's identifier as the login page finds it.
	/// </summary>
	public class WebDatabase
	{
		private static readonly string[] Scripts =
		{
			"Fenvolia.DeleteScripts.cSupportDelete.sql",
			"Fenvolia.Create_Scripts.Latest.cSupport_Archive.sql",
			"Fenvolia.Create_Scripts.Latest.cAsset.sql",
			"Fenvolia.Create_Scripts.Latest.cSurvey.sql",
			"Fenvolia.Create_Scripts.Latest.cSupport.sql",
			"Fenvolia.Create_Scripts.Latest.cSupport_Workflow.sql",
			"Fenvolia.Create_Scripts.InsertInitialData.sql",
		};

		private readonly string connectionString;

		public WebDatabase()
		{
			// Read from the file itself: once System.Web has started in this domain, ConfigurationManager reads web configuration instead.
			string file = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;
			System.Configuration.Configuration config = ConfigurationManager.OpenMappedExeConfiguration(new ExeConfigurationFileMap { ExeConfigFilename = file }, ConfigurationUserLevel.None);
			this.connectionString = config.ConnectionStrings.ConnectionStrings["Connection.String"].ConnectionString;
			ConnectionString server = ConnectionString.Parse(config.AppSettings.Settings["SetupServer"].Value, false);
			foreach (string script in Scripts)
			{
				SqlServices.ExecuteSQL(SqlServices.ReadScriptResource(script), server);
			}
			WebConfigProxyService.Load(file);

			// As Login.btnLogin_Click looks the rep up: the login and the MD5 hash of the password.
			string hash;
			using (MD5 md5 = MD5.Create())
			{
				hash = BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes("admin"))).Replace("-", "");
			}
			using (RepProxyService reps = new RepProxyService())
			{
				this.AdministratorId = reps.GetRepID("admin", hash);
			}
		}

		public int AdministratorId { get; private set; }

		public object Scalar(string sql, params object[] args)
		{
			using (SqlConnection connection = new SqlConnection(this.connectionString))
			using (SqlCommand command = connection.CreateCommand())
			{
				connection.Open();
				command.CommandText = sql;
				for (int i = 0; i < args.Length; i++)
				{
					command.Parameters.AddWithValue("@p" + i, args[i]);
				}
				return command.ExecuteScalar();
			}
		}
	}

	/// <summary>
	/// A request outside a web server that keeps the response's bytes and content type, with the
	/// page's whole path as its file path, as the host gives it (Mono's own stops at the first folder).
	/// </summary>
	public class CapturedRequest : SimpleWorkerRequest
	{
		public readonly MemoryStream Body = new MemoryStream();
		public string ContentType;

		public CapturedRequest(string page, string query) : base(page, query, TextWriter.Null) { }

		public override string GetFilePath() { return this.GetUriPath(); }

		public override string GetPathInfo() { return string.Empty; }

		public override void SendResponseFromMemory(byte[] data, int length) { this.Body.Write(data, 0, length); }

		public override void SendKnownResponseHeader(int index, string value)
		{
			if (index == HeaderContentType)
			{
				this.ContentType = value;
			}
		}
	}

	/// <summary>
	/// Jobs that the host reaches once a rep has signed in, tried behind the licence check through
	/// the application's own classes: the sign-in ticket with the rep's roles, a licensed page, a web
	/// service and an image handler.
	/// </summary>
	public class SignedInJobsTests : IClassFixture<WebDatabase>
	{
		private readonly WebDatabase database;

		public SignedInJobsTests(WebDatabase database)
		{
			this.database = database;
		}

		[Fact]
		public void SignInGivesTheRepTheModuleRolesOfHisPermissionsAndTheAdministratorHisRole()
		{
			AuthorizationRoles roles = new AuthorizationRoles();
			roles.Add(ModuleRoleTypes.Incidents);
			roles.Add(AccessRoleTypes.Incident_Reader);
			roles.Add(ModuleRoleTypes.Problems);
			this.database.Scalar("EXEC [SAVE_REP_ROLES] @p0, @p1", this.database.AdministratorId, roles.SerializeRoles());
			HttpResponse response = new HttpResponse(TextWriter.Null);
			// The application's virtual path, which the host gives ASP.NET and forms authentication maps its pages against.
			AppDomain.CurrentDomain.SetData(".appVPath", "/");

			FormsAuthenticationTicket ticket = Utilities.UpdateAuthenticationCookie(this.database.AdministratorId, response, FormsAuthentication.FormsCookieName);

			Assert.Equal(this.database.AdministratorId.ToString(), ticket.Name);
			// The seeded admin (IS_ADMIN) also carries the role that CurrentRepProxyService.IsAdmin asks for.
			Assert.Equal(new[] { ((int)ModuleRoleTypes.Incidents).ToString(), ((int)ModuleRoleTypes.Problems).ToString(), "cSupport_Admin" }, ticket.UserData.Split(','));
			// The cookie that the browser carries back holds the same ticket, which Global reads on each request.
			FormsAuthenticationTicket carried = FormsAuthentication.Decrypt(response.Cookies[FormsAuthentication.FormsCookieName].Value);
			Assert.Equal(ticket.Name, carried.Name);
			Assert.Equal(ticket.UserData, carried.UserData);
		}

		[Fact]
		public void LicensedPageIsRefusedWithoutALicence()
		{
			HttpContext context = new HttpContext(new CapturedRequest("Common/dialogs/FileDownload.aspx", "FileDownloadType=7&Identifier=1"));
			IHttpHandler page = new Fenvolia.cSupport.Web.UI.Common.Dialogs.FileDownload();

			Exception ex = Record.Exception(() => page.ProcessRequest(context));

			// Global.Application_Error sends either form to the licence error page.
			Assert.True(ex is LicenseException || ex.InnerException is LicenseException, ex.ToString());
		}

		[Fact]
		public void FaqServiceAnswersWithTheQuestionsForCustomers()
		{
			int topic = Convert.ToInt32(this.database.Scalar("INSERT INTO [FAQ_TOPICS] ([POS], [LABEL]) VALUES (1, 'Printing'); SELECT CAST(SCOPE_IDENTITY() AS int)"));
			this.database.Scalar("INSERT INTO [FAQS] ([ID_FAQ_TOPIC], [QUESTION], [ANSWER], [DT_CREATED], [AVAILABLE_TO_REPS], [AVAILABLE_TO_CUSTOMERS], [POS]) VALUES (@p0, 'How do I add a printer?', 'Open Devices and Printers.', GETDATE(), 1, 1, 1), (@p0, 'Where is the reps'' printer?', 'Room 2.', GETDATE(), 1, 0, 2)", topic);

			var faqs = new FaqService().GetFaqs().Cast<Fenvolia.cSupport.WebServices.Entities.FrequentlyAskedQuestion>().ToList();

			Assert.Equal(new[] { "How do I add a printer?" }, faqs.Select(f => f.Question));
			Assert.Equal("Open Devices and Printers.", faqs[0].Answer);
		}

		[Fact]
		public void FaqTopicsForRepsKeepATopicWhoseQuestionsAreForRepsOnly()
		{
			int topic = Convert.ToInt32(this.database.Scalar("INSERT INTO [FAQ_TOPICS] ([POS], [LABEL]) VALUES (2, 'Desks'); SELECT CAST(SCOPE_IDENTITY() AS int)"));
			this.database.Scalar("INSERT INTO [FAQS] ([ID_FAQ_TOPIC], [QUESTION], [ANSWER], [DT_CREATED], [AVAILABLE_TO_REPS], [AVAILABLE_TO_CUSTOMERS], [POS]) VALUES (@p0, 'Who books the desks?', 'The office manager.', GETDATE(), 1, 0, 1)", topic);
			int customer = Convert.ToInt32(this.database.Scalar("INSERT INTO [CUSTOMERS] ([FNAME], [LNAME]) VALUES ('Fay', 'Faq'); SELECT CAST(SCOPE_IDENTITY() AS int)"));
			var customerLoadSpan = new Fenvolia.cSupport.Entities.LoadSpans.CustomerLoadSpan(true);
			customerLoadSpan.Groups.Load = true;

			var topics = Fenvolia.cSupport.Services.FrequentlyAskedQuestionTopicCollectionService.Get(new Fenvolia.cSupport.Entities.LoadSpans.FrequentlyAskedQuestionTopicLoadSpan(true),
				Fenvolia.cSupport.Entities.FAQAudience.SupportRepresentatives, new Fenvolia.cSupport.Entities.Customer(customer, customerLoadSpan));

			Assert.Contains("Desks", topics.Cast<Fenvolia.cSupport.Entities.FrequentlyAskedQuestionTopic>().Select(t => t.Label));
		}

		/// <summary>
		/// The knowledge service's attachment, as its entry: given for an entry approved for end users, not for one
		/// approved for internal use.
		/// </summary>
		[Fact]
		public void KnowledgeServiceGivesTheAttachmentsOfEntriesApprovedForEndUsersOnly()
		{
			this.database.Scalar("INSERT INTO [KBASE] ([NUMBER], [PROBLEM], [APPROVAL_STATUS]) VALUES ('KB71', 'Printer jams', 3), ('KB72', 'Server room door code', 4)");
			string attach = "INSERT INTO [KBASE_ATTACHMENTS] ([FILE_NAME], [FILE_TYPE], [FILE_SIZE], [FILE_DATA], [KB_NUMBER]) VALUES (@p0, 'text/plain', 2, 0x6F6B, @p1); SELECT CAST(SCOPE_IDENTITY() AS int)";
			int external = Convert.ToInt32(this.database.Scalar(attach, "jam.txt", "KB71")), internalOnly = Convert.ToInt32(this.database.Scalar(attach, "door.txt", "KB72"));
			var service = new Fenvolia.cSupport.Web.WebServices.KnowledgeService();

			Assert.Equal("jam.txt", service.GetKnowledgeAttachment(external).FileName);
			Assert.Null(service.GetKnowledgeAttachment(internalOnly));
		}

		/// <summary>
		/// The company picker's new company, typed with the name of a company that exists already: the
		/// duplicate names the existing company, whose identifier the picker hands back (txtCompanyID).
		/// </summary>
		[Fact]
		public void NewCompanyOfAnExistingNameNamesTheExistingCompany()
		{
			int existing = Convert.ToInt32(this.database.Scalar("INSERT INTO [COMPANIES] ([COMPANY_NAME], [GUID], [PENDING_DELETION]) VALUES ('Northwind', NEWID(), 0); SELECT CAST(SCOPE_IDENTITY() AS int)"));
			Fenvolia.cSupport.Entities.Company company = new Fenvolia.cSupport.Entities.Company { Guid = Guid.NewGuid(), Name = "Northwind" };

			Fenvolia.Exceptions.DuplicateEntryException ex = Assert.Throws<Fenvolia.Exceptions.DuplicateEntryException>(() => Fenvolia.cSupport.Services.CompanyService.Save(company));

			Assert.Equal(existing, ex.DuplicateIdentifier);
		}

		/// <summary>
		/// A rep added on the first-run wizard's reps step, with his default group only, is a member of it, as
		/// the reps page saves him: the desktop lists his dashboards by his groups.
		/// </summary>
		[Fact]
		public void RepAddedByTheWizardIsAMemberOfHisDefaultGroup()
		{
			// As Global.Application_Start: the settings, whose default dashboard a new rep is given.
			Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Initialize(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile);
			Fenvolia.cSupport.Web.UI.Configuration.Wizard.WizardPage.InsertSupportRepresentative("Ann", "Lee", "ann@example.com", "ann", "secret1", 2);

			Assert.Equal(2, Convert.ToInt32(this.database.Scalar("SELECT g.[ID_GROUP] FROM [REP_GROUPS] AS g INNER JOIN [REPS] AS r ON r.[ID] = g.[ID_MEMBER] WHERE r.[LOGIN] = 'ann'")));
		}

		/// <summary>
		/// The first-run wizard's reps step, Edit then Update: the updating handler gives the data source the rep's
		/// default group before and after the edit, in the old values that the DetailsView hands it (Mono's read-only).
		/// </summary>
		[Fact]
		public void RepEditedByTheWizardGoesToTheDataSourceWithHisOldAndNewDefaultGroup()
		{
			var view = new System.Web.UI.WebControls.DetailsView { AutoGenerateRows = false, DataSource = new[] { 1 } };
			view.Fields.Add(new System.Web.UI.WebControls.TemplateField { EditItemTemplate = new System.Web.UI.CompiledTemplateBuilder(cell =>
			{
				var group = new System.Web.UI.WebControls.DropDownList { ID = "uxDropDownListEditDefaultGroup" };
				group.Items.Add("1");
				cell.Controls.Add(group);
				cell.Controls.Add(new System.Web.UI.WebControls.TextBox { ID = "uxTextBoxEditDefaultGroupOriginalValue", Text = "2" });
			}) });
			view.ChangeMode(System.Web.UI.WebControls.DetailsViewMode.Edit);
			view.DataBind();
			Type type = typeof(Fenvolia.cSupport.Web.UI.Configuration.Wizard.WizardPage);
			object page = Activator.CreateInstance(type);
			System.Web.UI.WebControls.DetailsViewUpdateEventArgs updating = null;
			view.ItemUpdating += (sender, e) => type.GetMethod("DetailsViewSupportRepresentative_ItemUpdating", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(page, new object[] { sender, updating = e });

			view.UpdateItem(false);

			Assert.Equal("2", updating.OldValues["defaultGroupIdentifier"]);
			Assert.Equal("1", updating.NewValues["defaultGroupIdentifier"]);
		}

		/// <summary>
		/// The asset creation wizard's assets, made as its Next and the prompts' OK fill them (a new Guid, the type
		/// chosen from its list, the shared name and values, the owners given): each is saved of its type.
		/// </summary>
		[Fact]
		public void AssetMadeByTheWizardIsSavedOfTheChosenType()
		{
			int type = Convert.ToInt32(this.database.Scalar("INSERT INTO [ASSET_TYPES] ([TYPE], [OPTIONAL_FIELDS], [CUSTOM_FIELD_COLLECTION_ID]) VALUES ('Laptop', 255, 0); SELECT CAST(SCOPE_IDENTITY() AS int)"));
			Fenvolia.cSupport.Entities.Asset asset = new Fenvolia.cSupport.Entities.Asset { Guid = Guid.NewGuid(), Name = "Laptop A", Model = "T14", SerialNumber = "SN-21" };
			asset.Type = Fenvolia.cSupport.Services.AssetTypeService.Get(type, new Fenvolia.cSupport.Entities.LoadSpans.AssetTypeLoadSpan(true));
			asset.Owners = new Fenvolia.cSupport.Entities.Collections.CustomerCollection();

			Fenvolia.cSupport.Services.AssetService.Save(asset);

			Assert.Equal("Laptop A|T14|SN-21|" + type, this.database.Scalar("SELECT [NAME] + '|' + [MODEL] + '|' + [SERIAL_NUMBER] + '|' + CAST([ID_TYPE] AS varchar(10)) FROM [ASSET] WHERE [ID] = @p0", asset.Identifier));
		}

		/// <summary>
		/// An asset's Delete posted by a rep without the delete role (his menu has no Delete): the asset stays and
		/// he is sent to the permission-denied page.
		/// </summary>
		[Fact]
		public void AssetDeletePostedWithoutTheDeleteRoleLeavesTheAsset()
		{
			int type = Convert.ToInt32(this.database.Scalar("INSERT INTO [ASSET_TYPES] ([TYPE], [OPTIONAL_FIELDS], [CUSTOM_FIELD_COLLECTION_ID]) VALUES ('Phone', 255, 0); SELECT CAST(SCOPE_IDENTITY() AS int)"));
			var asset = new Fenvolia.cSupport.Entities.Asset { Guid = Guid.NewGuid(), Name = "Phone A", Type = new Fenvolia.cSupport.Entities.AssetType(type), Owners = new Fenvolia.cSupport.Entities.Collections.CustomerCollection() };
			Fenvolia.cSupport.Services.AssetService.Save(asset);
			int rep = Convert.ToInt32(this.database.Scalar("INSERT INTO [REPS] ([FNAME], [LNAME], [LOGIN], [IS_AVAILABLE], [PENDING_DELETION]) VALUES ('Vic', 'Viewer', 'vic', 1, 0); SELECT CAST(SCOPE_IDENTITY() AS int)"));
			AppDomain.CurrentDomain.SetData(".appVPath", "/");
			AppDomain.CurrentDomain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory);
			HttpContext context = new HttpContext(new CapturedRequest("Asset/Asset.aspx", string.Empty));
			context.User = new System.Security.Principal.GenericPrincipal(new System.Security.Principal.GenericIdentity(rep.ToString()), new string[0]);
			Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Initialize(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile);
			// Permissions on, as the rep's roles count only then; put back after.
			var global = Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Global;
			FieldInfo permissions = global.GetType().GetField("permissionsEnabled", BindingFlags.Instance | BindingFlags.NonPublic);
			object oldPermissions = permissions.GetValue(global);
			permissions.SetValue(global, true);
			var page = new Fenvolia.cSupport.Web.UI.AssetPages.AssetPage();
			typeof(System.Web.UI.Page).GetField("_response", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(page, context.Response);
			typeof(Fenvolia.cSupport.Web.UI.AssetPages.AssetPage).GetField("_currentAsset", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(page, asset);
			HttpContext.Current = context;
			try
			{
				page.btnDelete_Click(page, EventArgs.Empty);
			}
			finally
			{
				HttpContext.Current = null;
				permissions.SetValue(global, oldPermissions);
			}

			Assert.Equal(1, Convert.ToInt32(this.database.Scalar("SELECT COUNT(*) FROM [ASSET] WHERE [ID] = @p0 AND [PENDING_DELETION] = 0", asset.Identifier)));
			Assert.EndsWith("PermissionDenied.aspx", context.Response.RedirectLocation);
		}

		/// <summary>
		/// A profile saved on the wizard's finish step is listed by the profiles grid's data source, by name, and its
		/// name's link reopens it (CurrentProfile's load) with its type and values.
		/// </summary>
		[Fact]
		public void ProfileSavedByTheWizardIsListedByNameAndReopensWithItsType()
		{
			int type = Convert.ToInt32(this.database.Scalar("INSERT INTO [ASSET_TYPES] ([TYPE], [OPTIONAL_FIELDS], [CUSTOM_FIELD_COLLECTION_ID]) VALUES ('Desk', 255, 0); SELECT CAST(SCOPE_IDENTITY() AS int)"));
			foreach (string name in new[] { "Std laptop", "Desk set" })
			{
				Fenvolia.cSupport.Services.AssetProfileService.Save(new Fenvolia.cSupport.Entities.AssetProfile { ProfileName = name, ProfileDescription = "For staff", AssetName = name, SerialNumberPrompt = true, Type = new Fenvolia.cSupport.Entities.AssetType(type) });
			}

			var listed = Fenvolia.cSupport.Web.UI.AssetPages.AssetProfileObjectDataSource.GetAssetProfiles();
			var loadSpan = new Fenvolia.cSupport.Entities.LoadSpans.AssetProfileLoadSpan(true);
			loadSpan.Type.LoadAllProperties();
			loadSpan.Owner.DisplayName.Load = true;
			Fenvolia.cSupport.Entities.AssetProfile reopened = Fenvolia.cSupport.Services.AssetProfileService.Get(listed[1].Identifier, loadSpan);

			Assert.Equal(new[] { "Desk set", "Std laptop" }, listed.Select(p => p.ProfileName));
			Assert.Equal("Std laptop", reopened.AssetName);
			Assert.True(reopened.SerialNumberPrompt);
			Assert.Equal("Desk", reopened.Type.Type);
		}

		[Fact]
		public void ConfigurationItemTypeImageHandlerReturnsTheStoredImage()
		{
			byte[] png = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8z8DwHwAFBQIAX8jx0gAAAABJRU5ErkJggg==");
			int id = Convert.ToInt32(this.database.Scalar("INSERT INTO [CONFIGURATION_ITEM_TYPE_IMAGES] ([NAME], [IMAGE_DATA], [IS_DEFAULT]) VALUES ('dot', @p0, 0); SELECT CAST(SCOPE_IDENTITY() AS int)", png));
			CapturedRequest request = new CapturedRequest("Handlers/ConfigurationItemTypeImageHandler.ashx", "ID=" + id);
			HttpContext context = new HttpContext(request);

			new ConfigurationItemTypeImageHandler().ProcessRequest(context);
			context.Response.Flush();

			Assert.Equal("image/png", request.ContentType);
			Assert.Equal(png, request.Body.ToArray());
		}

		/// <summary>
		/// On a fresh database a new configuration item type is saved with the shipped default icon,
		/// the one the type page's icon picker answers, and its icon is served as a PNG.
		/// </summary>
		[Fact]
		public void NewConfigurationItemTypeIsSavedWithTheDefaultIcon()
		{
			var span = new Fenvolia.cSupport.Entities.LoadSpans.ConfigurationItemTypeImageLoadSpan(false);
			span.IsDefault.Load = true;
			var icon = Fenvolia.cSupport.Services.ConfigurationItemTypeImageCollectionService.Get(new EntityQuery(), span).First(i => i.IsDefault);
			var type = new Fenvolia.cSupport.Entities.ConfigurationItemType { Name = "Router", DefaultRelationshipImage = new Fenvolia.cSupport.Entities.ConfigurationItemTypeImage(icon.Identifier) };
			Fenvolia.cSupport.Services.ConfigurationItemTypeService.Save(type);
			CapturedRequest request = new CapturedRequest("Handlers/ConfigurationItemTypeImageHandler.ashx", "ID=" + this.database.Scalar("SELECT [ID_IMAGE] FROM [CONFIGURATION_ITEM_TYPES] WHERE [ID] = @p0", type.Identifier));
			HttpContext context = new HttpContext(request);

			new ConfigurationItemTypeImageHandler().ProcessRequest(context);
			context.Response.Flush();

			Assert.Equal(System.Drawing.Imaging.ImageFormat.Png.Guid, System.Drawing.Image.FromStream(new MemoryStream(request.Body.ToArray())).RawFormat.Guid);
		}

		/// <summary>
		/// Owners and others to notify given on one request are still the control's on the postback
		/// that saves them (an asset's, a company's, a work item's): it keeps their identifiers in its
		/// view state and reads them back from there.
		/// </summary>
		[Fact]
		public void OthersToNotifyAreReadBackFromViewStateOnThePostback()
		{
			int customer = Convert.ToInt32(this.database.Scalar("INSERT INTO [CUSTOMERS] ([GUID], [FNAME], [LNAME], [EMAIL], [PENDING_DELETION]) VALUES (NEWID(), 'Olga', 'Owner', 'olga@example.com', 0); SELECT CAST(SCOPE_IDENTITY() AS int)"));
			MethodInfo track = typeof(System.Web.UI.Control).GetMethod("TrackViewState", BindingFlags.Instance | BindingFlags.NonPublic);
			var first = new Fenvolia.cSupport.Web.UI.Common.UserControls.OthersToNotify();
			track.Invoke(first, null);
			first.CurrentOTN = new Fenvolia.cSupport.Entities.Collections.CustomerCollection { new Fenvolia.cSupport.Entities.Customer(customer) };
			first.CurrentRepsOTN = new Fenvolia.cSupport.Entities.Collections.SupportRepresentativeCollection { new Fenvolia.cSupport.Entities.SupportRepresentative(this.database.AdministratorId) };
			object state = typeof(System.Web.UI.Control).GetMethod("SaveViewState", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(first, null);
			var postBack = new System.Web.UI.Page();
			typeof(System.Web.UI.Page).GetField("isPostBack", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(postBack, true);
			var second = new Fenvolia.cSupport.Web.UI.Common.UserControls.OthersToNotify { Page = postBack };
			track.Invoke(second, null);

			typeof(System.Web.UI.Control).GetMethod("LoadViewState", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(second, new[] { state });

			Assert.Equal(new[] { customer }, second.CurrentOTN.Select(c => c.Identifier));
			Assert.Equal(new[] { this.database.AdministratorId }, second.CurrentRepsOTN.Select(r => r.Identifier));
		}

		/// <summary>
		/// The incident save dialog opened on an incident whose count contract counts hours: it offers to apply the
		/// time worked to the contract, which the incident page charges to such a contract only.
		/// </summary>
		[Fact]
		public void IncidentSaveDialogOffersApplyingTimeWorkedToAnHoursContract()
		{
			int contract = Convert.ToInt32(this.database.Scalar("INSERT INTO [SERVICE_CONTRACTS] ([NAME], [SERVICE_CONTRACT_TYPE], [DURATION_COUNT_TYPE], [USED_COUNT], [DURATION_COUNT]) VALUES ('Hours pack', 1, 1, 0, 600); SELECT CAST(SCOPE_IDENTITY() AS int)"));
			Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Initialize(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile);
			var global = Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Global;
			FieldInfo useContracts = global.GetType().GetField("useServiceContracts", BindingFlags.Instance | BindingFlags.NonPublic);
			object oldUseContracts = useContracts.GetValue(global);
			var oldContractSettings = Fenvolia.cSupport.Data.Proxy.Config.SysConfig.ServiceContract;
			Type type = typeof(Fenvolia.cSupport.Web.UI.IncidentPages.UserControls.Save);
			object dialog = Activator.CreateInstance(type);
			var row = new System.Web.UI.HtmlControls.HtmlTableRow();
			type.GetField("uxTableRow_ApplyToServiceContract", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(dialog, row);
			type.GetProperty("ServiceContractIdentifier", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(dialog, contract);
			useContracts.SetValue(global, true);
			Fenvolia.cSupport.Data.Proxy.Config.SysConfig.ServiceContract = new Fenvolia.cSupport.Entities.ServiceContractConfiguration { UseWithIncidents = true };
			try
			{
				type.GetMethod("InitServiceContracts", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(dialog, null);
			}
			finally
			{
				useContracts.SetValue(global, oldUseContracts);
				Fenvolia.cSupport.Data.Proxy.Config.SysConfig.ServiceContract = oldContractSettings;
			}

			Assert.True(row.Visible);
		}

		/// <summary>
		/// Remove EUD Access on a category of the categories tree: its lower-level categories lose the
		/// access in storage too, as the tree shows them.
		/// </summary>
		[Fact]
		public void EudAccessRemovedFromACategoryIsRemovedFromItsChildren()
		{
			int parent = Convert.ToInt32(this.database.Scalar("INSERT INTO [CATEGORIES] ([ENTRY], [CAT_LEVEL], [CHILDREN], [AVAILABLE_TO_CUSTOMERS]) VALUES ('Printers', 1, 1, 1); SELECT CAST(SCOPE_IDENTITY() AS int)"));
			int child = Convert.ToInt32(this.database.Scalar("INSERT INTO [CATEGORIES] ([ID_PARENT], [ENTRY], [CAT_LEVEL], [CHILDREN], [AVAILABLE_TO_CUSTOMERS]) VALUES (@p0, 'Toner', 2, 0, 1); SELECT CAST(SCOPE_IDENTITY() AS int)", parent));
			var tree = new Telerik.Web.UI.RadTreeView();
			tree.Nodes.Add(new Telerik.Web.UI.RadTreeNode("Printers", parent.ToString()) { Selected = true });
			Type type = typeof(Fenvolia.Desktop.UserControls.Configuration.IncidentManagement.CategoriesTreeView);
			object control = Activator.CreateInstance(type);
			type.GetField("uxTreeView_Categories", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(control, tree);
			type.GetField("uxLabel_AvailableToEUD", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(control, new System.Web.UI.WebControls.Label());
			Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Initialize(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile);

			type.GetMethod("uxLinkButton_RemoveEUDAccess_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { null, EventArgs.Empty });

			Assert.False(Convert.ToBoolean(this.database.Scalar("SELECT [AVAILABLE_TO_CUSTOMERS] FROM [CATEGORIES] WHERE [ID] = @p0", child)));
		}

		/// <summary>
		/// A customer group's Add with two companies: the kept member list holds the customers of both, each once.
		/// </summary>
		[Fact]
		public void CustomerGroupAddOfTwoCompaniesKeepsTheCustomersOfBoth()
		{
			var ids = new System.Collections.Generic.List<int>();
			foreach (string name in new[] { "Contoso", "Fabrikam" })
			{
				int company = Convert.ToInt32(this.database.Scalar("INSERT INTO [COMPANIES] ([COMPANY_NAME], [GUID], [PENDING_DELETION]) VALUES (@p0, NEWID(), 0); SELECT CAST(SCOPE_IDENTITY() AS int)", name));
				ids.Add(company);
				ids.Add(Convert.ToInt32(this.database.Scalar("INSERT INTO [CUSTOMERS] ([GUID], [FNAME], [LNAME], [ID_COMPANY], [PENDING_DELETION]) VALUES (NEWID(), 'Cy', @p0, @p1, 0); SELECT CAST(SCOPE_IDENTITY() AS int)", name, company)));
			}
			Type type = typeof(Fenvolia.cSupport.Web.Desktop.TabbedPages.Configuration.CustomerManagement.CustomerGroup);
			object page = Activator.CreateInstance(type);
			var customers = new System.Web.UI.HtmlControls.HtmlInputHidden();
			type.GetField("txtCustomers", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(page, customers);
			type.GetField("txtAddComp", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(page, new System.Web.UI.HtmlControls.HtmlInputHidden { Value = ids[0] + "," + ids[2] });

			type.GetMethod("btnAdd_ServerClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(page, new object[] { null, EventArgs.Empty });

			Assert.Equal(ids[1] + "," + ids[3], customers.Value);
		}

		/// <summary>
		/// An image moved to another folder of the editor's image manager is stored there alone: it leaves
		/// the folder it came from.
		/// </summary>
		[Fact]
		public void ImageMovedToAnotherFolderLeavesTheFolderItCameFrom()
		{
			int folder = Convert.ToInt32(this.database.Scalar("INSERT INTO [IMAGE_DATA] ([NAME], [IS_DIRECTORY], [PARENT_ID]) VALUES ('Archive', 1, 1); SELECT CAST(SCOPE_IDENTITY() AS int)"));
			this.database.Scalar("INSERT INTO [IMAGE_DATA] ([NAME], [MIME_TYPE], [IS_DIRECTORY], [SIZE], [CONTENT], [PARENT_ID]) VALUES ('moved.png', 'image/png', 0, 1, 0x00, 1)");
			AppDomain.CurrentDomain.SetData(".appVPath", "/");
			AppDomain.CurrentDomain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory);
			HttpContext.Current = new HttpContext(new CapturedRequest("Common/Pages/Attachments.aspx", string.Empty));
			HttpContext.Current.User = new System.Security.Principal.GenericPrincipal(new System.Security.Principal.GenericIdentity(this.database.AdministratorId.ToString()), new string[0]);
			var provider = new Fenvolia.cSupport.Web.Framework.ImageDataContentProvider(HttpContext.Current, new[] { "*.*" }, new string[0], new string[0], new string[0], string.Empty, string.Empty);

			string error = provider.MoveFile("Images/moved.png", "Images/Archive/moved.png");
			HttpContext.Current = null;

			Assert.Equal(string.Empty, error);
			Assert.Equal(folder, Convert.ToInt32(this.database.Scalar("SELECT MAX([PARENT_ID]) FROM [IMAGE_DATA] WHERE [NAME] = 'moved.png' HAVING COUNT(*) = 1")));
		}

		/// <summary>
		/// The image manager opened on an image (not a folder of its tree): the root folder is selected and its
		/// details shown.
		/// </summary>
		[Fact]
		public void ImageManagementOpenedOnAnImageSelectsTheRootFolder()
		{
			int image = Convert.ToInt32(this.database.Scalar("INSERT INTO [IMAGE_DATA] ([NAME], [MIME_TYPE], [IS_DIRECTORY], [SIZE], [CONTENT], [PARENT_ID]) VALUES ('opened.png', 'image/png', 0, 1, 0x00, 1); SELECT CAST(SCOPE_IDENTITY() AS int)"));
			var page = new Fenvolia.cSupport.Web.Desktop.TabbedPages.Configuration.Administration.ImageManagement();
			foreach (FieldInfo field in page.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic).Where(f => typeof(System.Web.UI.Control).IsAssignableFrom(f.FieldType)))
			{
				field.SetValue(page, Activator.CreateInstance(field.FieldType));
			}
			var tree = (Telerik.Web.UI.RadTreeView)page.GetType().GetField("uxTreeView_ImageDirectories", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(page);

			this.AsRepWithoutRoles("imgs", "Desktop/TabbedPages/Configuration/Administration/ImageManagement.aspx", "identifier=" + image, page, "LoadTreeView");

			Assert.Equal("1", tree.SelectedNode.Value);
		}

		/// <summary>
		/// A shared dashboard made private in the dashboards settings: the updating handler empties its
		/// groups and reps with access, and the save writes both lists, which it does only for a list
		/// marked Dirty.
		/// </summary>
		[Fact]
		public void DashboardMadePrivateIsSavedWithoutItsGroupsAndRepsWithAccess()
		{
			int dashboard = Convert.ToInt32(this.database.Scalar("INSERT INTO [DASHBOARDS] ([NAME], [TEAM_DASHBOARD], [IS_VIEW_TAB], [IS_DEFAULT], [ID_AUTHOR]) VALUES ('Team', 0, 0, 0, @p0); SELECT CAST(SCOPE_IDENTITY() AS int)", this.database.AdministratorId));
			this.database.Scalar("INSERT INTO [GROUP_DASHBOARDS] ([ID_GROUP], [ID_DASHBOARD]) VALUES (2, @p0); INSERT INTO [REP_ACCESS_DASHBOARDS] ([ID_REP], [ID_DASHBOARD]) VALUES (@p1, @p0)", dashboard, this.database.AdministratorId);
			var grid = new Fenvolia.Web.UI.WebControls.FenvoliaGridView { AutoGenerateColumns = false, DataSource = new[] { dashboard } };
			grid.Columns.Add(new System.Web.UI.WebControls.TemplateField { ItemTemplate = new System.Web.UI.CompiledTemplateBuilder(cell =>
			{
				var availability = new System.Web.UI.WebControls.DropDownList { ID = "uxDropDownList_Availability" };
				availability.Items.Add("1");
				cell.Controls.Add(availability);
				cell.Controls.Add(new System.Web.UI.WebControls.CheckBox { ID = "uxCheckBox_IsDefault_EditItemTemplate" });
			}) });
			grid.DataBind();
			Type type = typeof(Fenvolia.cSupport.Web.Desktop.UserControls.Configuration.SupportRepresentatives.DashboardsPage);
			object page = Activator.CreateInstance(type);
			type.GetField("uxGridView_Dashboards", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(page, grid);
			var updating = (System.Web.UI.WebControls.GridViewUpdateEventArgs)Activator.CreateInstance(typeof(System.Web.UI.WebControls.GridViewUpdateEventArgs), BindingFlags.Instance | BindingFlags.NonPublic, null,
				new object[] { 0, new System.Collections.Specialized.OrderedDictionary { { "Identifier", dashboard } }, new System.Collections.Specialized.OrderedDictionary(), new System.Collections.Specialized.OrderedDictionary { { "Name", "Team" } } }, null);

			type.GetMethod("uxGridView_Dashboards_RowUpdating", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(page, new object[] { grid, updating });

			Assert.Equal(0, Convert.ToInt32(this.database.Scalar("SELECT COUNT(*) FROM [GROUP_DASHBOARDS] WHERE [ID_DASHBOARD] = @p0", dashboard)));
			Assert.Equal(0, Convert.ToInt32(this.database.Scalar("SELECT COUNT(*) FROM [REP_ACCESS_DASHBOARDS] WHERE [ID_DASHBOARD] = @p0", dashboard)));
		}

		/// <summary>
		/// A shared tab made "only me" on the tabbed dock: its finish handler empties the tab's groups
		/// and reps with access, and the save writes both lists, which it does only for a list marked Dirty.
		/// </summary>
		[Fact]
		public void TabMadeOnlyMineIsSavedWithoutItsGroupsAndRepsWithAccess()
		{
			int dashboard = Convert.ToInt32(this.database.Scalar("INSERT INTO [DASHBOARDS] ([NAME], [TEAM_DASHBOARD], [IS_VIEW_TAB], [IS_DEFAULT], [ID_AUTHOR]) VALUES ('Shared tab', 0, 0, 0, @p0); SELECT CAST(SCOPE_IDENTITY() AS int)", this.database.AdministratorId));
			this.database.Scalar("INSERT INTO [GROUP_DASHBOARDS] ([ID_GROUP], [ID_DASHBOARD]) VALUES (2, @p0); INSERT INTO [REP_ACCESS_DASHBOARDS] ([ID_REP], [ID_DASHBOARD]) VALUES (@p1, @p0)", dashboard, this.database.AdministratorId);
			// The application's virtual and physical paths, which the host gives ASP.NET before its requests; the page is made outside a request, the handler runs in the rep's.
			AppDomain.CurrentDomain.SetData(".appVPath", "/");
			AppDomain.CurrentDomain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory);
			HttpContext context = new HttpContext(new CapturedRequest("Desktop/TabbedPages/TabbedDock.aspx", string.Empty));
			context.User = new System.Security.Principal.GenericPrincipal(new System.Security.Principal.GenericIdentity(this.database.AdministratorId.ToString()), new string[0]);
			System.Web.SessionState.SessionStateUtility.AddHttpSessionStateToContext(context, new System.Web.SessionState.HttpSessionStateContainer("tab", new System.Web.SessionState.SessionStateItemCollection(), new HttpStaticObjectsCollection(), 20, true, HttpCookieMode.UseCookies, System.Web.SessionState.SessionStateMode.InProc, false));
			Type type = typeof(Fenvolia.cSupport.Web.Desktop.TabbedPages.TabbedDock);
			object page = Activator.CreateInstance(type);
			foreach (string control in new[] { "uxTextBox_Name", "uxDropDownList_Availability", "uxPanel_Availability", "uxPanel_AvailabilityOptions", "uxPanel_Buttons", "uxPanel_View", "RadDockZone1", "uxRadMenu_NewChart", "uxImageButton_MinimizeView" })
			{
				FieldInfo field = type.GetField(control, BindingFlags.Instance | BindingFlags.NonPublic);
				field.SetValue(page, Activator.CreateInstance(field.FieldType));
			}
			type.GetField("dashboardId", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(page, dashboard);
			((System.Web.UI.WebControls.DropDownList)type.GetField("uxDropDownList_Availability", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(page)).Items.Add("0");
			// As Global.Application_Start: the settings, whose global default tab the save reads.
			Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Initialize(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile);
			HttpContext.Current = context;

			type.GetMethod("uxButton_Finish_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(page, new object[] { null, EventArgs.Empty });
			HttpContext.Current = null;

			Assert.Equal(0, Convert.ToInt32(this.database.Scalar("SELECT COUNT(*) FROM [GROUP_DASHBOARDS] WHERE [ID_DASHBOARD] = @p0", dashboard)));
			Assert.Equal(0, Convert.ToInt32(this.database.Scalar("SELECT COUNT(*) FROM [REP_ACCESS_DASHBOARDS] WHERE [ID_DASHBOARD] = @p0", dashboard)));
		}

		/// <summary>
		/// Remove from Favorites on the rep's last favourite view: the picker drops its copy and emptied folder from the
		/// favourites, whose root stays (the picker's first root, where Add to Favorites puts views), and selects the view.
		/// </summary>
		[Fact]
		public void RemovingTheLastFavoriteViewKeepsTheFavoritesRoot()
		{
			var tree = new Telerik.Web.UI.RadTreeView();
			foreach (string root in new[] { "0", "-1" })
			{
				var folder = new Telerik.Web.UI.RadTreeNode("Companies", "Companies");
				folder.Nodes.Add(new Telerik.Web.UI.RadTreeNode("Company list", "2"));
				tree.Nodes.Add(new Telerik.Web.UI.RadTreeNode(root, root));
				tree.Nodes[tree.Nodes.Count - 1].Nodes.Add(folder);
			}
			tree.Nodes[1].Nodes[0].Nodes[0].Selected = true;
			var picker = new Fenvolia.cSupport.Web.UI.Desktop.UserControls.QueryEngine.QueryPicker();
			picker.GetType().GetField("_queryTree", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(picker, tree);

			picker.RemoveFavoriteView();

			Assert.Equal("0", tree.Nodes[0].Value);
			Assert.Empty(tree.Nodes[0].Nodes);
			Assert.True(tree.Nodes[1].Nodes[0].Nodes[0].Selected);
		}

		/// <summary>
		/// A change closed with open related incidents: its save hands the save dialog what the page's
		/// hidden fields keep (open incidents, problems, child changes, workflow parent) before it asks
		/// the dialog to show, as the dialog asks of its host, so the dialog offers to close them.
		/// </summary>
		[Fact]
		public void ChangeSaveHandsTheSaveDialogTheOpenRelatedItemsBeforeShowingIt()
		{
			AppDomain.CurrentDomain.SetData(".appVPath", "/");
			AppDomain.CurrentDomain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory);
			HttpContext context = new HttpContext(new CapturedRequest("Change/Default.aspx", string.Empty));
			context.User = new System.Security.Principal.GenericPrincipal(new System.Security.Principal.GenericIdentity(this.database.AdministratorId.ToString()), new[] { "cSupport_Admin" });
			Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Initialize(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile);
			// Behind the licence check, as in the host with a full licence and change management on; put back after.
			var license = Fenvolia.cSupport.Data.Proxy.Config.SysConfig.License;
			FieldInfo licenseType = license.GetType().GetField("licenseType", BindingFlags.Instance | BindingFlags.NonPublic);
			var global = Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Global;
			FieldInfo useChanges = global.GetType().GetField("useChangeManagement", BindingFlags.Instance | BindingFlags.NonPublic);
			object oldLicense = licenseType.GetValue(license), oldUseChanges = useChanges.GetValue(global);
			licenseType.SetValue(license, Fenvolia.cSupport.Data.Proxy.Config.LicenseProvider.LicenseTypes.Full);
			useChanges.SetValue(global, true);
			Type type = typeof(Fenvolia.cSupport.Web.UI.ChangePages.ChangePage);
			object page = Activator.CreateInstance(type);
			foreach (string hidden in new[] { "uxHiddenField_Identifier", "uxHiddenField_OpenRelatedIncidentsExist", "uxHiddenField_OpenRelatedProblemsExist", "uxHiddenField_OpenChildChangesExist", "uxHiddenField_IsWorkflowParent" })
			{
				type.GetField(hidden, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(page, new System.Web.UI.WebControls.HiddenField { Value = "true" });
			}
			// The dialog without its markup: the save stops inside ShowSaveDialog, before anything is written.
			var dialog = new Fenvolia.cSupport.Web.UI.ChangePages.UserControls.Save();
			type.GetField("uxChangeSaveDialog", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(page, dialog);
			var change = new Fenvolia.cSupport.Entities.Change();
			change.Status = new Fenvolia.cSupport.Entities.ChangeStatus { Type = Fenvolia.cSupport.Entities.ChangeStatusTypes.Closed };
			type.GetField("_currentChange", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(page, change);
			HttpContext.Current = context;
			Exception stopped;
			try
			{
				stopped = Record.Exception(() => type.GetMethod("SaveChange", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(page, new object[] { false }));
			}
			finally
			{
				HttpContext.Current = null;
				licenseType.SetValue(license, oldLicense);
				useChanges.SetValue(global, oldUseChanges);
			}

			Assert.Contains("ShowSaveDialog", stopped.InnerException.StackTrace);
			Assert.True(dialog.OpenIncidentsExist);
			Assert.True(dialog.OpenProblemsExist);
			Assert.True(dialog.OpenChangesExist);
			Assert.True(dialog.IsWorkFlowParent);
		}

		/// <summary>
		/// A customer communication queued by the change page (a route, a reopening): the notice names the change, its
		/// author, assignee and old assignee, whom the notification agent writes to.
		/// </summary>
		[Fact]
		public void ChangeCustomerCommunicationIsQueuedForTheChangeAndItsPeople()
		{
			AppDomain.CurrentDomain.SetData(".appVPath", "/");
			AppDomain.CurrentDomain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory);
			HttpContext context = new HttpContext(new CapturedRequest("Change/Default.aspx", string.Empty));
			context.User = new System.Security.Principal.GenericPrincipal(new System.Security.Principal.GenericIdentity(this.database.AdministratorId.ToString()), new string[0]);
			Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Initialize(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile);
			var global = Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Global;
			FieldInfo useChanges = global.GetType().GetField("useChangeManagement", BindingFlags.Instance | BindingFlags.NonPublic);
			object oldUseChanges = useChanges.GetValue(global);
			useChanges.SetValue(global, true);
			int other = Convert.ToInt32(this.database.Scalar("INSERT INTO [REPS] ([FNAME], [LNAME], [LOGIN], [IS_AVAILABLE], [PENDING_DELETION]) VALUES ('Olly', 'Old', 'olly', 1, 0); SELECT CAST(SCOPE_IDENTITY() AS int)"));
			var rep = new Fenvolia.cSupport.Entities.SupportRepresentative(this.database.AdministratorId);
			var change = new Fenvolia.cSupport.Entities.Change(7) { Number = "7", Author = rep, Assignee = rep, PreviousAssignee = new Fenvolia.cSupport.Entities.SupportRepresentative(other) };
			Type type = typeof(Fenvolia.cSupport.Web.UI.ChangePages.ChangePage);
			object page = Activator.CreateInstance(type);
			type.GetField("_currentChange", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(page, change);
			HttpContext.Current = context;
			try
			{
				type.GetMethod("PlaceCWHNotificationsInQueue", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(page, new object[] { (Fenvolia.cSupport.Entities.ChangeNotificationEvent)Fenvolia.cSupport.Entities.ChangeNotificationEvent.CustomerWorkHistoryEntryAdded, new Fenvolia.cSupport.Entities.ChangeCustomerWorkHistory { Entry = "Routed to Olly." } });
			}
			finally
			{
				HttpContext.Current = null;
				useChanges.SetValue(global, oldUseChanges);
			}

			Assert.Equal(string.Format("7|{0}|{0}|{1}", this.database.AdministratorId, other), this.database.Scalar("SELECT CONCAT([ID_CHANGE], '|', [ID_AUTHOR], '|', [ID_REP], '|', [ID_OLD_REP]) FROM [CHANGE_NOTIFY_QUEUE] WHERE [MESSAGE] = 'Routed to Olly.'"));
		}

		/// <summary>
		/// A change hierarchy step deleted alone, the second of the top-level steps (from the hierarchy
		/// templates list or from the step's own page): its child moves up to the top level, and the
		/// later step that depended on its closure no longer does.
		/// </summary>
		[Theory]
		[InlineData(typeof(Fenvolia.Desktop.TabbedPages.Configuration.ChangeManagement.WorkflowTemplates))]
		[InlineData(typeof(Fenvolia.Desktop.TabbedPages.Configuration.ChangeManagement.EditWorkflowItem))]
		public void ChangeHierarchyStepDeletedAloneLiftsItsChildAndFreesTheLaterStep(Type type)
		{
			Func<string, Fenvolia.cSupport.Entities.WorkflowItem> step = name => new Fenvolia.cSupport.Entities.WorkflowItem
			{
				Guid = Guid.NewGuid(),
				Name = name,
				TemplateId = Convert.ToInt32(this.database.Scalar("INSERT INTO [CHANGE_TEMPLATES] ([NAME], [IS_WORKFLOW_TEMPLATE]) VALUES (@p0, 1); SELECT CAST(SCOPE_IDENTITY() AS int)", name + " " + Guid.NewGuid())),
			};
			var order = step("Order");
			var install = step("Install");
			var test = step("Test");
			install.ChildItems.Add(test);
			var handOver = step("Hand over");
			handOver.DependsUponWorkflowItemGuid = install.Guid;
			var items = new System.Collections.Generic.List<Fenvolia.cSupport.Entities.WorkflowItem> { order, install, handOver };

			type.GetMethod("RemoveWorkflowItemKeepChildren", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Activator.CreateInstance(type), new object[] { install.Guid, items });

			Assert.Equal(new[] { "Order", "Hand over", "Test" }, items.Select(i => i.Name));
			Assert.Empty(order.ChildItems);
			Assert.Equal(Guid.Empty, handOver.DependsUponWorkflowItemGuid);
		}

		/// <summary>
		/// The configuration's diagnosis report with an e-mail rule whose incident template was deleted since: the
		/// rule is still listed (its template cell empty), and the report renders.
		/// </summary>
		[Fact]
		public void DiagnosisReportListsARuleWhoseTemplateWasDeleted()
		{
			int rule = Convert.ToInt32(this.database.Scalar("INSERT INTO [RULES] ([NAME], [ORDERING], [ACTIVE]) VALUES ('From printers', 1, 1); SELECT CAST(SCOPE_IDENTITY() AS int)"));
			this.database.Scalar("INSERT INTO [RULE_ACTIONS] ([ACTION_GUID], [RULE_ID], [ORDERING], [ACTION_TYPE]) VALUES (NEWID(), @p0, 1, 0)", rule);
			Type type = typeof(Fenvolia.cSupport.Web.UI.Configuration.Wizard.WizardPage).Assembly.GetType("Fenvolia.cSupport.Web.UI.Configuration.Utilities");
			var report = new System.Web.UI.HtmlControls.HtmlTable();

			type.GetMethod("AddRulesReport", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Activator.CreateInstance(type, true), new object[] { report });

			StringWriter html = new StringWriter();
			report.RenderControl(new System.Web.UI.HtmlTextWriter(html));
			Assert.Contains("From printers", html.ToString());
		}

		/// <summary>
		/// The scan selector posted back (its Scan button) by a rep without the scan role, whom its first load
		/// refuses: he is sent to the permission-denied page, before the button's scan.
		/// </summary>
		[Fact]
		public void AssetScanSelectorPostedBackWithoutTheScanRoleIsRefused()
		{
			var page = new Fenvolia.cSupport.Web.UI.Common.AssetPages.Dialogs.AssetScanSelector();
			typeof(System.Web.UI.Page).GetField("isPostBack", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(page, true);

			HttpContext context = this.AsRepWithoutRoles("sid", "Common/Asset/dialogs/AssetScanSelector.aspx", string.Empty, page, "Page_Load");

			Assert.EndsWith("PermissionDenied.aspx", context.Response.RedirectLocation);
		}

		/// <summary>
		/// The scan results posted back (its Delete button) by a rep who holds the scan delete role but may not edit
		/// the incident the scan is attached to, for whom the menu offers no Delete: the scan stays.
		/// </summary>
		[Fact]
		public void AssetScanResultsDeletePostedWithoutTheRightToEditTheAttachedIncidentLeavesTheScan()
		{
			var page = this.AssetScanResultsOfAScanAttachedTo("SCN1", out int scan);

			this.AsRepWithoutRoles("dee", "Common/Asset/dialogs/AssetScanResults.aspx", "dynamicScanID=" + scan + "&workItemType=" + (int)Fenvolia.cSupport.Entities.EntityTypes.Incident,
				page, "btnDelete_ServerClick", PermissionRoleTypes.Asset_Scan_Delete);

			Assert.Equal(1, Convert.ToInt32(this.database.Scalar("SELECT COUNT(*) FROM [DYNAMIC_ASSET_SCANS] WHERE [ID] = @p0 AND [PENDING_DELETION] = 0", scan)));
		}

		/// <summary>
		/// A stored scan attached to an incident, opened from the scans list (no workItemType) by a rep who may edit
		/// the incident: the menu (as the first load builds it) offers to detach it from the incident.
		/// </summary>
		[Fact]
		public void AssetScanResultsOpenedWithoutAWorkItemTypeOffersToDetachTheAttachedIncident()
		{
			var page = this.AssetScanResultsOfAScanAttachedTo("SCN2", out int scan);
			var menu = (Fenvolia.cSupport.Web.UI.WebControls.FenvoliaRadMenu)page.GetType().GetField("uxRadMenu", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(page);

			this.AsRepWithoutRoles("dora", "Common/Asset/dialogs/AssetScanResults.aspx", "dynamicScanID=" + scan, page, "InitMenuBar", PermissionRoleTypes.Asset_Scan, PermissionRoleTypes.Incident_Edit_All);

			Assert.Contains("Detach from Incident", menu.GetAllItems().Select(i => i.Text));
		}

		/// <summary>
		/// The same scan deleted (its Delete button) with no workItemType by a rep who may delete scans and edit the
		/// incident: the scan is deleted.
		/// </summary>
		[Fact]
		public void AssetScanResultsDeleteWithoutAWorkItemTypeDeletesAScanAttachedToAnIncident()
		{
			var page = this.AssetScanResultsOfAScanAttachedTo("SCN3", out int scan);

			this.AsRepWithoutRoles("del", "Common/Asset/dialogs/AssetScanResults.aspx", "dynamicScanID=" + scan, page, "btnDelete_ServerClick", PermissionRoleTypes.Asset_Scan_Delete, PermissionRoleTypes.Incident_Edit_All);

			Assert.Equal(0, Convert.ToInt32(this.database.Scalar("SELECT COUNT(*) FROM [DYNAMIC_ASSET_SCANS] WHERE [ID] = @p0 AND [PENDING_DELETION] = 0", scan)));
		}

		/// <summary>
		/// The scan results page for a new stored scan attached to a new incident of that number, with the controls its handlers use.
		/// </summary>
		private Fenvolia.cSupport.Web.UI.Common.AssetPages.Dialogs.AssetScanResults AssetScanResultsOfAScanAttachedTo(string incident, out int scan)
		{
			this.database.Scalar("INSERT INTO [INCIDENTS] ([ID_ASSIGNEE], [ID_STATUS], [PRIORITY], [NUMBER], [DT_CREATED], [GUID]) VALUES (@p0, 1, 0, @p1, GETDATE(), NEWID())", this.database.AdministratorId, incident);
			scan = Convert.ToInt32(this.database.Scalar("INSERT INTO [DYNAMIC_ASSET_SCANS] ([DT_SCAN], [TITLE], [MACHINE_NAME], [SCAN], [PENDING_DELETION]) VALUES (GETDATE(), 'After repair', 'PC-8', @p1, 0); DECLARE @scan int = SCOPE_IDENTITY(); " +
				"INSERT INTO [DYNAMIC_ASSET_SCAN_RELATIONS] ([ID_SCAN], [INCIDENT_NUMBER], [WORK_ITEM_TYPE]) VALUES (@scan, @p2, @p0); SELECT @scan", (int)Fenvolia.cSupport.Entities.EntityTypes.Incident, new Fenvolia.cAsset.Facade.Schema.Asset().Serialize(), incident));
			var page = new Fenvolia.cSupport.Web.UI.Common.AssetPages.Dialogs.AssetScanResults();
			foreach (var control in new System.Collections.Generic.Dictionary<string, System.Web.UI.Control> { { "txtDynamicScanIdentifier", new System.Web.UI.HtmlControls.HtmlInputHidden() },
				{ "uxRadMenu", new Fenvolia.cSupport.Web.UI.WebControls.FenvoliaRadMenu() }, { "assetControl", new Fenvolia.cAsset.Web.UI.WebControls.Asset() } })
			{
				page.GetType().GetField(control.Key, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(page, control.Value);
			}
			return page;
		}

		/// <summary>
		/// The work item's scan list reloaded by a rep without the scan view role, whose first load lists no
		/// asset's scans: an asset posted in the list's hidden field does not list that asset's scan either.
		/// </summary>
		[Fact]
		public void ScanViewerReloadedWithoutTheScanViewRoleListsNoPostedAssetsScan()
		{
			Guid asset = Guid.NewGuid();
			this.database.Scalar("INSERT INTO [DYNAMIC_ASSET_SCANS] ([DT_SCAN], [TITLE], [MACHINE_NAME], [PENDING_DELETION]) VALUES (GETDATE(), 'Inventory', 'PC-7', 0); INSERT INTO [DYNAMIC_ASSET_SCAN_RELATIONS] ([ID_SCAN], [ASSET_GUID]) VALUES (SCOPE_IDENTITY(), @p0)", asset);
			var viewer = new Fenvolia.cSupport.Web.Common.userControls.AssetScanViewer();
			var grid = new Fenvolia.cSupport.Web.UI.WebControls.cSupportDataGrid { SourceXML = "~/Common/data/FenvoliaDataGridViews.xml", ViewKey = "DYNAMIC_ASSET_SCANS" };
			foreach (var control in new System.Collections.Generic.Dictionary<string, System.Web.UI.Control> { { "uxHyperLink_NewScan", new System.Web.UI.WebControls.HyperLink() }, { "uxRadioButtonList_DisplayType", new System.Web.UI.WebControls.RadioButtonList() }, { "dgScans", grid },
				{ "uxHiddenField_ContainerType", new System.Web.UI.WebControls.HiddenField { Value = ((int)Fenvolia.cSupport.Entities.EntityTypes.Incident).ToString() } }, { "uxHiddenField_WorkItemNumber", new System.Web.UI.WebControls.HiddenField { Value = "7702" } },
				{ "uxHiddenField_AssetGuids", new System.Web.UI.WebControls.HiddenField { Value = asset.ToString() } }, { "uxHiddenField_AssetTypeIds", new System.Web.UI.WebControls.HiddenField() }, { "uxHiddenField_InventoryAssetID", new System.Web.UI.WebControls.HiddenField() } })
			{
				viewer.GetType().GetField(control.Key, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(viewer, control.Value);
			}

			this.AsRepWithoutRoles("sue", "Incident/Default.aspx", string.Empty, viewer, "uxButton_Reload_Click");

			Assert.Empty(((System.Data.DataSet)grid.DataSource).Tables[0].Rows);
		}

		/// <summary>
		/// The customers picker opened with a source other than an incident or a change, by a rep without the
		/// customer view role: it offers no new customer, as it does with no source.
		/// </summary>
		[Fact]
		public void MultipleCustomerSelectFromAnotherSourceOffersNoNewCustomerWithoutTheCustomerViewRole()
		{
			var page = new Fenvolia.cSupport.Web.UI.Common.Dialogs.MultipleCustomerSelect();
			var choice = new System.Web.UI.WebControls.RadioButtonList();
			foreach (var control in new System.Collections.Generic.Dictionary<string, System.Web.UI.Control> { { "uxRadioButtonList_Customer", choice }, { "uxHiddenField_Source", new System.Web.UI.HtmlControls.HtmlInputHidden() },
				{ "uxPanel_ExistingCustomer", new System.Web.UI.WebControls.Panel() }, { "uxPanel_NewCustomer", new System.Web.UI.WebControls.Panel() } })
			{
				page.GetType().GetField(control.Key, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(page, control.Value);
			}

			this.AsRepWithoutRoles("nia", "Common/dialogs/MultipleCustomerSelect.aspx", "source=problem", page, "Page_Load");

			Assert.False(choice.Visible);
		}

		/// <summary>
		/// The customer picker opened from the configuration with a company: the chosen customer goes back to the
		/// configuration, as without a company.
		/// </summary>
		[Fact]
		public void SelectCustomerWithACompanyFromTheConfigurationReturnsTheCustomerToIt()
		{
			int company = Convert.ToInt32(this.database.Scalar("INSERT INTO [COMPANIES] ([COMPANY_NAME]) VALUES ('Pick Ltd'); SELECT CAST(SCOPE_IDENTITY() AS int)"));
			var page = new Fenvolia.cSupport.Web.UI.Common.Dialogs.SelectCustomer();
			var finish = new System.Web.UI.WebControls.HiddenField();
			foreach (var control in new System.Collections.Generic.Dictionary<string, System.Web.UI.Control> { { "uxtr_ViewSelection", new System.Web.UI.HtmlControls.HtmlTableRow() }, { "txtSource", new System.Web.UI.HtmlControls.HtmlInputHidden() },
				{ "btnOK", new System.Web.UI.HtmlControls.HtmlInputButton() }, { "uxtr_AddNewCustomer", new System.Web.UI.HtmlControls.HtmlTableRow() }, { "boolPromptedScreen", new System.Web.UI.HtmlControls.HtmlInputHidden() },
				{ "uxCustomerSelect", new Fenvolia.cSupport.Web.UI.Common.UserControls.CustomerSelect() }, { "txtCompanyID", new System.Web.UI.WebControls.HiddenField() }, { "txtCustomerCompany", new System.Web.UI.WebControls.TextBox() }, { "uxHiddenField_Finish", finish } })
			{
				page.GetType().GetField(control.Key, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(page, control.Value);
			}

			this.AsRepWithoutRoles("cal", "Common/dialogs/SelectCustomer.aspx", "source=config&CompanyID=" + company, page, "Page_Load");

			Assert.Equal("returnCustomerToConfig", finish.Value);
		}

		/// <summary>
		/// The customer dialog of Select Services shown again with a company chosen: it opens, returning the
		/// customer to the service catalog.
		/// </summary>
		[Fact]
		public void SelectCustomerDialogShownWithACompanyOpens()
		{
			int company = Convert.ToInt32(this.database.Scalar("INSERT INTO [COMPANIES] ([COMPANY_NAME]) VALUES ('Serve Ltd'); SELECT CAST(SCOPE_IDENTITY() AS int)"));
			var dialog = new Fenvolia.cSupport.Web.UI.Common.userControls.SelectCustomerDialog { Page = new System.Web.UI.Page() };
			var scripts = new System.Web.UI.ScriptManager();
			dialog.Page.Controls.Add(scripts);
			typeof(System.Web.UI.ScriptManager).GetMethod("OnInit", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(scripts, new object[] { EventArgs.Empty });
			var finish = new System.Web.UI.WebControls.HiddenField();
			foreach (var control in new System.Collections.Generic.Dictionary<string, System.Web.UI.Control> { { "txtSource", new System.Web.UI.HtmlControls.HtmlInputHidden { Value = "serviceCatalog" } },
				{ "boolPromptedScreen", new System.Web.UI.HtmlControls.HtmlInputHidden() }, { "txtCompanyID", new System.Web.UI.WebControls.HiddenField { Value = company.ToString() } }, { "uxHiddenField_InitiatedFrom", new System.Web.UI.WebControls.HiddenField() },
				{ "uxHiddenField_NoNewCustomer", new System.Web.UI.WebControls.HiddenField() }, { "uxPlaceHolder_SelectCustomer", new System.Web.UI.WebControls.PlaceHolder() }, { "uxPlaceHolder_SelectServiceCatalog", new System.Web.UI.WebControls.PlaceHolder() },
				{ "uxtr_ViewSelection", new System.Web.UI.HtmlControls.HtmlTableRow() }, { "trOKCancelButtons", new System.Web.UI.HtmlControls.HtmlTableRow() }, { "uxtr_AddNewCustomer", new System.Web.UI.HtmlControls.HtmlTableRow() },
				{ "uxCustomerSelect", new Fenvolia.cSupport.Web.UI.Common.UserControls.CustomerSelect() }, { "txtCustomerCompany", new System.Web.UI.WebControls.TextBox() }, { "uxHiddenField_Finish", finish },
				{ "uxFenvoliaDialog_SelectCustomer", new Fenvolia.Web.UI.WebControls.FenvoliaDialog() }, { "uxUpdatePanel_Details", new System.Web.UI.UpdatePanel { UpdateMode = System.Web.UI.UpdatePanelUpdateMode.Conditional } } })
			{
				dialog.GetType().GetField(control.Key, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(dialog, control.Value);
			}

			this.AsRepWithoutRoles("sam", "Desktop/Default.aspx", string.Empty, dialog, "uxButton_ShowDialog_Click");

			Assert.Equal("returnCustomerForServiceCatalog", finish.Value);
			Assert.True(dialog.Page.ClientScript.IsStartupScriptRegistered(dialog.Page.GetType(), "showSelectCustomerDialog"));
		}

		/// <summary>
		/// Calls a page's or control's handler (or a method without parameters), on a request for the page with the query, as a new rep of that
		/// login who has no roles but the given ones, with permissions on (the rep's roles count only then; put back after).
		/// </summary>
		private HttpContext AsRepWithoutRoles(string login, string page, string query, System.Web.UI.Control target, string handler, params PermissionRoleTypes[] only)
		{
			int rep = Convert.ToInt32(this.database.Scalar("INSERT INTO [REPS] ([FNAME], [LNAME], [LOGIN], [IS_AVAILABLE], [PENDING_DELETION]) VALUES (@p0, 'Tester', @p0, 1, 0); SELECT CAST(SCOPE_IDENTITY() AS int)", login));
			if (only.Length > 0)
			{
				AuthorizationRoles roles = new AuthorizationRoles();
				foreach (PermissionRoleTypes role in only)
				{
					roles.Add(role);
				}
				this.database.Scalar("EXEC [SAVE_REP_ROLES] @p0, @p1", rep, roles.SerializeRoles());
			}
			AppDomain.CurrentDomain.SetData(".appVPath", "/");
			AppDomain.CurrentDomain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory);
			HttpContext context = new HttpContext(new CapturedRequest(page, query));
			context.User = new System.Security.Principal.GenericPrincipal(new System.Security.Principal.GenericIdentity(rep.ToString()), new string[0]);
			if (target is System.Web.UI.Page)
			{
				typeof(System.Web.UI.Page).GetField("_request", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, context.Request);
				typeof(System.Web.UI.Page).GetField("_response", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, context.Response);
			}
			Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Initialize(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile);
			var global = Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Global;
			FieldInfo permissions = global.GetType().GetField("permissionsEnabled", BindingFlags.Instance | BindingFlags.NonPublic);
			object oldPermissions = permissions.GetValue(global);
			permissions.SetValue(global, true);
			HttpContext.Current = context;
			try
			{
				MethodInfo method = target.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic);
				method.Invoke(target, method.GetParameters().Length == 0 ? null : new object[] { target, EventArgs.Empty });
			}
			finally
			{
				HttpContext.Current = null;
				permissions.SetValue(global, oldPermissions);
			}
			return context;
		}
	}
}
