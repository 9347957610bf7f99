/*
 * Runs the Agent Manager's data agents one at a time through the class fixture's Run, after
 * seeding the source rows that each agent reads and the CONFIG settings that switch it on or point
 * it at a template. Rows go in through the fixture's Scalar with @p0, @p1 and so on bound from the
 * extra arguments, and Id returns the new identity. Each test then reads back what the agent
 * produced: licence counts, assets, configuration items, relationships or customers. The import
 * definitions point back at the same server as their source.
 */
using System;
using System.Data.SqlClient;
using System.Text;
using Fenvolia.cSupport.Data.Proxy.Config;
using Xunit;

namespace Fenvolia.cSupport.Tests
{
	/// <summary>
	/// The agents of the c.Support Agent Manager that bring data in or build it from other data
	/// (configuration item auto create and group sync, assets from inventory scans, asset and
	/// configuration item imports, software licence evaluation, directory synchronisation from a
	/// remote database and from Microsoft CRM), each run as the program runs it
	/// on data put in the databases that the setup's scripts create.
	/// </summary>
	public class AgentImportTests : IClassFixture<AgentDatabase>
	{
		// The import definitions read their source from the stand-in itself.
		private const string Source = "Data Source=127.0.0.1,1433;Initial Catalog=cSupport";

		/// <summary>
		/// One fixture is shared by every test in the class, so rows seeded by earlier tests stay
		/// in place.
		/// </summary>
		private readonly AgentDatabase db;

		public AgentImportTests(AgentDatabase db)
		{
			this.db = db;
		}

		private int Id(string sql, params object[] args)
		{
			// SCOPE_IDENTITY appended to the batch returns the new row's identity as a decimal,
			// which is why it goes through Convert.ToInt32.
			return Convert.ToInt32(this.db.Scalar(sql + "; SELECT SCOPE_IDENTITY()", args));
		}

		/// <summary>
		/// The SQL login's password as base64 of its ASCII bytes; the definition and CRM settings
		/// receive it in this form, while the remote database connection string below takes it as
		/// plain text.
		/// </summary>
		private static string Password
		{
			get { return Convert.ToBase64String(Encoding.ASCII.GetBytes("StandIn!2024")); }
		}

		/// <summary>A scanned machine in c.Asset: its scan, its computer system name and manufacturer.</summary>
		private int Scan(string name)
		{
			// @p0 serves as both key and name of the asset row.
			int scan = this.Id("INSERT INTO cAsset.dbo.[ASSET] ([KEY], [NAME]) VALUES (@p0, @p0)", name);
			// The manufacturer string is inserted again on every scan, so MAX(ID) picks the copy
			// from this batch, as does the MAX for the name string.
			this.db.Scalar("INSERT INTO cAsset.dbo.[COMPUTER_SYSTEM_STRINGS] ([VALUE]) VALUES (@p1), ('Dell'); " +
				"INSERT INTO cAsset.dbo.[COMPUTER_SYSTEM] ([ID_ASSET], [ID_NAME_STRING], [ID_MANUFACTURER_STRING]) " +
				"SELECT @p0, (SELECT MAX([ID]) FROM cAsset.dbo.[COMPUTER_SYSTEM_STRINGS] WHERE [VALUE] = @p1), MAX([ID]) FROM cAsset.dbo.[COMPUTER_SYSTEM_STRINGS] WHERE [VALUE] = 'Dell'", scan, name);
			return scan;
		}

		private int ConfigurationItemTemplate()
		{
			// Creates a type and a configuration item of that type; the item's ID is what the
			// CONFIG template settings point to.
			int type = this.Id("INSERT INTO [CONFIGURATION_ITEM_TYPES] ([NAME], [PENDING_DELETION]) VALUES ('Person', 0)");
			return this.Id("INSERT INTO [CONFIGURATION_ITEMS] ([NAME], [DESCRIPTION], [ID_CONFIGURATION_ITEM_TYPE], [PENDING_DELETION]) VALUES ('Person template', 'A person.', @p0, 0)", type);
		}

		[Fact]
		public void A_licence_counts_the_machines_that_have_its_title_installed()
		{
			this.db.Scalar("INSERT INTO cAsset.dbo.[SOFTWARE_TITLE_STRINGS] ([VALUE]) VALUES ('Office'), ('Acme'), ('16.0'), ('Paint')");
			foreach (string machine in new[] { "PC-1", "PC-2" })
			{
				this.db.Scalar("INSERT INTO cAsset.dbo.[SOFTWARE_TITLE] ([ID_ASSET], [ID_NAME_STRING], [ID_PUBLISHER_STRING], [ID_VERSION_STRING]) " +
					"SELECT @p0, n.[ID], p.[ID], v.[ID] FROM cAsset.dbo.[SOFTWARE_TITLE_STRINGS] n, cAsset.dbo.[SOFTWARE_TITLE_STRINGS] p, cAsset.dbo.[SOFTWARE_TITLE_STRINGS] v " +
					"WHERE n.[VALUE] = 'Office' AND p.[VALUE] = 'Acme' AND v.[VALUE] = '16.0'", this.Scan(machine));
			}
			// MAX(ID_ASSET) is the last scanned machine, which also gets a second title that the
			// licence must not count.
			this.db.Scalar("INSERT INTO cAsset.dbo.[SOFTWARE_TITLE] ([ID_ASSET], [ID_NAME_STRING]) SELECT MAX([ID_ASSET]), (SELECT [ID] FROM cAsset.dbo.[SOFTWARE_TITLE_STRINGS] WHERE [VALUE] = 'Paint') FROM cAsset.dbo.[SOFTWARE_TITLE]");
			int licence = this.Id("INSERT INTO [SOFTWARE_LICENSES] ([NAME], [QUANTITY], [NOTIFICATION_ENABLED], [CONDITION]) VALUES ('Office seats', 5, 0, 0)");
			// The licence's title row names the title at version 16.0 with publisher '*'. After
			// the run its actual quantity is 2, the two machines holding that title, independent
			// of the purchased quantity of 5 and of the extra title.
			this.db.Scalar("INSERT INTO [SOFTWARE_TITLES] ([TITLE], [PUBLISHER], [VERSION], [ID_SOFTWARE_LICENSE]) VALUES ('Office', '*', '16.0', @p0)", licence);

			this.db.Run("License Management");

			Assert.Equal(2, Convert.ToInt32(this.db.Scalar("SELECT [ACTUAL_QUANTITY] FROM [SOFTWARE_LICENSES] WHERE [ID] = @p0", licence)));
		}

		[Fact]
		public void A_scanned_machine_becomes_an_asset_of_the_templates_type()
		{
			int type = this.Id("INSERT INTO [ASSET_TYPES] ([TYPE]) VALUES ('Workstation')");
			int template = this.Id("INSERT INTO [ASSET] ([ID_TYPE], [NAME]) VALUES (@p0, 'Workstation template')", type);
			// CONFIG points the auto-create agent at the template asset; the asset it creates
			// takes the template's type and links to the scan through ID_INVENTORY_ASSET.
			this.db.Scalar("UPDATE [CONFIG] SET [AGENT_AUTO_ASSET_CREATE_TEMPLATE_ID] = @p0", template);
			int scan = this.Scan("WS-0042");

			this.db.Run("Auto Asset Create from Inventory Scan");

			Assert.Equal(type, Convert.ToInt32(this.db.Scalar("SELECT [ID_TYPE] FROM [ASSET] WHERE [ID_INVENTORY_ASSET] = @p0 AND [NAME] = 'WS-0042'", scan)));
		}

		[Fact]
		public void An_asset_integration_definition_imports_the_rows_of_its_query_as_assets()
		{
			int type = this.Id("INSERT INTO [ASSET_TYPES] ([TYPE]) VALUES ('Plotter')");
			// The query yields one row. ASSET_NAME_COLUMN picks ASSET as the name, MAPPED_COLUMNS
			// pairs SERIAL with SERIAL_NUMBER, and DEFAULT_ASSET_TYPE supplies the type.
			int definition = this.Id("INSERT INTO [CONFIG_ASSET_RDB_INTEGRATION_DEFINITIONS] ([LABEL], [CONNECTION_STRING], [IS_WINDOWS_AUTH], [USERNAME], [PASSWORD], [SQL_QUERY], [ASSET_NAME_COLUMN], " +
				"[MAP_ASSET_TYPE], [MAP_OWNER], [CREATE_OWNER], [MAPPED_COLUMNS], [IS_ACTIVE], [AGENT_THRESHOLD], [OVERRIDE_SCHEDULE], [PENDING_DELETION], [SYNC_FIELDS], [DEFAULT_ASSET_TYPE]) " +
				"VALUES ('Plotters', @p0, 0, 'sa', @p1, 'SELECT ''Plotter 7'' AS [ASSET], ''SN-77'' AS [SERIAL]', 'ASSET', 0, 0, 0, 'SERIAL,SERIAL_NUMBER', 1, 60, 1, 0, 0, @p2)", Source, Password, type);

			this.db.Run("Asset Import");

			Assert.Equal("SN-77", this.db.Scalar("SELECT [SERIAL_NUMBER] FROM [ASSET] WHERE [NAME] = 'Plotter 7' AND [ID_TYPE] = @p0 AND [ID_ASSET_RDB_INTEGRATION_DEFINITION] = @p1", type, definition));
			// OVERRIDE_SCHEDULE goes in as 1 and is expected back as 0 with DATE_LAST_RUN set, so
			// the run clears the override.
			Assert.NotNull(this.db.Scalar("SELECT [DATE_LAST_RUN] FROM [CONFIG_ASSET_RDB_INTEGRATION_DEFINITIONS] WHERE [ID] = @p0 AND [OVERRIDE_SCHEDULE] = 0", definition));
		}

		[Fact]
		public void A_configuration_item_integration_definition_imports_the_rows_of_its_query_as_configuration_items()
		{
			int type = this.Id("INSERT INTO [CONFIGURATION_ITEM_TYPES] ([NAME], [PENDING_DELETION]) VALUES ('Switch', 0)");
			// The default rep owner and status come from the admin rep and the Active status
			// already in the database; if either row is missing, the SELECT inserts no definition.
			int definition = this.Id("INSERT INTO [CONFIGURATION_ITEM_INTEGRATION_DEFINITIONS] ([LABEL], [CONNECTION_STRING], [IS_WINDOWS_AUTH], [USERNAME], [PASSWORD], [SQL_QUERY], [CONFIGURATION_ITEM_NAME_COLUMN], " +
				"[MAP_CONFIGURATION_ITEM_TYPE], [MAP_CONFIGURATION_ITEM_STATUS], [MAP_OWNER], [MAPPED_COLUMNS], [MAPPED_CUSTOM_FIELD_COLUMNS], [IS_ACTIVE], [AGENT_THRESHOLD], [OVERRIDE_SCHEDULE], [PENDING_DELETION], [SYNC_FIELDS], " +
				"[MAP_OWNER_TYPE], [DEFAULT_REP_OWNER], [DEFAULT_CONFIGURATION_ITEM_TYPE], [DEFAULT_CONFIGURATION_ITEM_STATUS]) " +
				"SELECT 'Switches', @p0, 0, 'sa', @p1, 'SELECT ''Core switch'' AS [CI]', 'CI', 0, 0, 0, '', '', 1, 60, 1, 0, 0, 8, r.[ID], @p2, s.[ID] " +
				"FROM [REPS] r, [CMDB_STATUSES] s WHERE r.[LOGIN] = 'admin' AND s.[LABEL] = 'Active'", Source, Password, type);

			this.db.Run("Configuration Item Import");

			Assert.Equal(type, Convert.ToInt32(this.db.Scalar("SELECT [ID_CONFIGURATION_ITEM_TYPE] FROM [CONFIGURATION_ITEMS] WHERE [NAME] = 'Core switch' AND [ID_CONFIGURATION_ITEM_INTEGRATION_DEFINITION] = @p0", definition)));
		}

		[Fact]
		public void A_customer_without_a_configuration_item_gets_one_from_the_template()
		{
			this.db.Scalar("UPDATE [CONFIG] SET [AGENT_CONFIGURATION_ITEM_AUTO_CREATE_CUSTOMER_TEMPLATE_ID] = @p0", this.ConfigurationItemTemplate());
			// The customer starts without a configuration item; after the run it holds the ID of
			// an item created from the template and named after the customer.
			int customer = this.Id("INSERT INTO [CUSTOMERS] ([FNAME], [LNAME], [EMAIL], [PENDING_DELETION]) VALUES ('Nora', 'Finch', 'nora.finch@customer.example', 0)");

			this.db.Run("Configuration Item Auto Create");

			Assert.Equal(Convert.ToInt32(this.db.Scalar("SELECT [ID_CONFIGURATION_ITEM] FROM [CUSTOMERS] WHERE [ID] = @p0", customer)),
				Convert.ToInt32(this.db.Scalar("SELECT [ID] FROM [CONFIGURATION_ITEMS] WHERE [ID_ASSOCIATED_CUSTOMER] = @p0 AND [NAME] LIKE '%Finch%'", customer)));
		}

		[Fact]
		public void A_member_of_a_customer_group_is_related_to_the_groups_configuration_item()
		{
			// The group sync needs both the template for the customer's own item and the
			// relationship to link it with.
			this.db.Scalar("UPDATE [CONFIG] SET [AGENT_CONFIGURATION_ITEM_AUTO_CREATE_CUSTOMER_TEMPLATE_ID] = @p0, [AGENT_CONFIGURATION_ITEM_GROUP_SYNC_CUSTOMER_RELATIONSHIP_ID] = @p1",
				this.ConfigurationItemTemplate(), this.Id("INSERT INTO [CMDB_RELATIONSHIPS] ([LABEL], [OPPOSITE_LABEL], [PENDING_DELETION]) VALUES ('Contains', 'Member of', 0)"));
			int groupItem = this.Id("INSERT INTO [CONFIGURATION_ITEMS] ([NAME], [PENDING_DELETION]) VALUES ('Sales team', 0)");
			int group = this.Id("INSERT INTO [GROUPS] ([GROUP_NAME], [GROUP_TYPE], [PENDING_DELETION], [ID_CONFIGURATION_ITEM]) VALUES ('Sales', 0, 0, @p0)", groupItem);
			int customer = this.Id("INSERT INTO [CUSTOMERS] ([FNAME], [LNAME], [EMAIL], [PENDING_DELETION]) VALUES ('Ivo', 'Marsh', 'ivo.marsh@customer.example', 0)");
			this.db.Scalar("INSERT INTO [CUSTOMER_GROUPS] ([ID_MEMBER], [ID_GROUP]) VALUES (@p0, @p1)", customer, group);

			this.db.Run("Configuration Item Group Synchronization");

			// Exactly one map row is expected, with the group's item as parent and the customer's
			// item, created by this run, as child.
			Assert.Equal(1, Convert.ToInt32(this.db.Scalar("SELECT COUNT(*) FROM [CONFIGURATION_ITEM_RELATIONSHIP_MAP] m INNER JOIN [CUSTOMERS] c ON c.[ID_CONFIGURATION_ITEM] = m.[ID_CONFIGURATION_ITEM_CHILD] " +
				"WHERE c.[ID] = @p0 AND m.[ID_CONFIGURATION_ITEM_PARENT] = @p1", customer, groupItem)));
		}

		[Fact]
		public void The_remote_database_synchronisation_makes_customers_of_the_rows_of_its_query()
		{
			RdbColumData columns = new RdbColumData();
			// Each pair maps a query column onto a customer column; the serialized list goes into
			// RDB_COLUM_DATA.
			foreach (string[] pair in new[] { new[] { "GIVEN", "FNAME" }, new[] { "SURNAME", "LNAME" }, new[] { "MAIL", "EMAIL" } })
			{
				columns.ColumnList.MappedColumns.MappedCols.Add(new RdbMappedColumn { SourceColumn = pair[0], DestinationColumn = pair[1] });
			}
			this.db.Scalar("UPDATE [CONFIG] SET [RDB_SYNC_ENABLED] = 1, [RDB_CONNECTION_STRING] = @p0, [RDB_COLUM_DATA] = @p1, " +
				"[RDB_QUERY] = 'SELECT ''Lena'' AS [GIVEN], ''Hart'' AS [SURNAME], ''lena.hart@customer.example'' AS [MAIL]'", Source + ";User ID=sa;Password=StandIn!2024", columns.Serialize());

			this.db.Run("Remote Database Synchronization");

			Assert.Equal("Hart", this.db.Scalar("SELECT [LNAME] FROM [CUSTOMERS] WHERE [FNAME] = 'Lena' AND [EMAIL] = 'lena.hart@customer.example'"));
		}

		[Fact]
		public void The_crm_synchronisation_makes_customers_of_the_crms_contacts()
		{
			// The tables of a Microsoft CRM database that the synchronisation reads, in a database of their own.
			using (SqlConnection connection = new SqlConnection("Data Source=127.0.0.1,1433;Initial Catalog=master;User ID=sa;Password=StandIn!2024;Pooling=false"))
			using (SqlCommand command = connection.CreateCommand())
			{
				connection.Open();
				command.CommandText = "IF DB_ID('Fenvolia_MSCRM') IS NOT NULL DROP DATABASE [Fenvolia_MSCRM]; CREATE DATABASE [Fenvolia_MSCRM]";
				command.ExecuteNonQuery();
				// One account, one contact belonging to it, and address number 1 whose parent is
				// the contact; the agent has to join all three into one customer.
				command.CommandText = "USE [Fenvolia_MSCRM]; " +
					"CREATE TABLE [AccountBase] ([AccountId] uniqueidentifier, [Name] nvarchar(160)); " +
					"CREATE TABLE [CustomerAddressBase] ([ParentId] uniqueidentifier, [AddressNumber] int, [Name] nvarchar(200), [Line1] nvarchar(250), [Line2] nvarchar(250), [Line3] nvarchar(250), " +
					"[City] nvarchar(80), [StateOrProvince] nvarchar(50), [PostalCode] nvarchar(20), [Country] nvarchar(80)); " +
					"CREATE TABLE [ContactBase] ([ContactId] uniqueidentifier, [AccountId] uniqueidentifier, [FirstName] nvarchar(50), [LastName] nvarchar(50), [EMailAddress1] nvarchar(100), " +
					"[Telephone1] nvarchar(50), [Fax] nvarchar(50), [MobilePhone] nvarchar(50), [Department] nvarchar(100), [JobTitle] nvarchar(100), [ManagerName] nvarchar(100)); " +
					"DECLARE @account uniqueidentifier = NEWID(), @contact uniqueidentifier = NEWID(); " +
					"INSERT INTO [AccountBase] VALUES (@account, 'Contoso'); " +
					"INSERT INTO [ContactBase] ([ContactId], [AccountId], [FirstName], [LastName], [EMailAddress1]) VALUES (@contact, @account, 'Olga', 'Berg', 'olga.berg@contoso.example'); " +
					"INSERT INTO [CustomerAddressBase] ([ParentId], [AddressNumber], [City]) VALUES (@contact, 1, 'Lund')";
				command.ExecuteNonQuery();
			}
			// The CRM settings name the server, database and login, with the password in its
			// base64 form.
			this.db.Scalar("UPDATE [CONFIG] SET [CRM_SYNC_ENABLED] = 1, [CRM_SERVER] = '127.0.0.1,1433', [CRM_DATABASE] = 'Fenvolia_MSCRM', [CRM_SQL_USERNAME] = 'sa', [CRM_SQL_PASSWORD] = @p0", Password);

			this.db.Run("Microsoft CRM Synchronization");

			// The customer must carry the address's city and belong to a company named after the
			// account.
			Assert.Equal("Lund", this.db.Scalar("SELECT c.[CITY] FROM [CUSTOMERS] c INNER JOIN [COMPANIES] o ON o.[ID] = c.[ID_COMPANY] " +
				"WHERE c.[FNAME] = 'Olga' AND c.[LNAME] = 'Berg' AND c.[EMAIL] = 'olga.berg@contoso.example' AND o.[COMPANY_NAME] = 'Contoso'"));
		}
	}
}
