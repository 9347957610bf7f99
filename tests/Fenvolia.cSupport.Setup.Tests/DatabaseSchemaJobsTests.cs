using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using Xunit;

namespace Fenvolia.cSupport.Setup.Tests
{
	/// <summary>
	/// Jobs that need a column, a row or a procedure of the setup's scripts, through the services
	/// that the pages call, on the databases the setup creates; and the scripts against what the
	/// code names.
	/// </summary>
	public class DatabaseSchemaJobsTests : IClassFixture<ProcedureTests.Databases>
	{
		public DatabaseSchemaJobsTests(ProcedureTests.Databases databases)
		{
		}

		private static readonly string ConnectionString = ConfigurationManager.ConnectionStrings["Connection.String"].ConnectionString;

		/// <summary>Runs the statement in cSupport with @p0, @p1 ... and returns the first column of its first row.</summary>
		private static object Scalar(string sql, params object[] args)
		{
			using (SqlConnection connection = new SqlConnection(ConnectionString))
			using (SqlCommand command = new SqlCommand(sql, connection))
			{
				for (int i = 0; i < args.Length; i++)
				{
					command.Parameters.AddWithValue("@p" + i, args[i]);
				}
				connection.Open();
				return command.ExecuteScalar();
			}
		}

		private static int NewId(string sql, params object[] args)
		{
			return Convert.ToInt32(Scalar(sql + "; SELECT SCOPE_IDENTITY()", args));
		}

		private static string Tag()
		{
			return Guid.NewGuid().ToString("N").Substring(0, 8);
		}

		[Fact]
		public void A_change_a_purchase_and_a_service_contract_open_with_their_full_load_spans()
		{
			string tag = Tag();
			int change = NewId("INSERT INTO CHANGES (NUMBER, DT_CREATED) VALUES (@p0, GETDATE())", "C" + tag);
			Scalar("INSERT INTO CHANGE_CUSTOM_FIELDS (ID_FIELD, ID_CHANGE, DATA) VALUES (1, @p0, N'kept')", change);
			Change opened = ChangeService.Get(change, new ChangeLoadSpan(true));
			Assert.Equal("kept", opened.CustomFields[0].Value);

			int jobFunction = NewId("INSERT INTO JOB_FUNCTIONS (NAME) VALUES (@p0)", "Buyer " + tag);
			int purchase = NewId("INSERT INTO PURCHASES (NUMBER, DT_CREATED, ID_JOB_FUNCTION) VALUES (@p0, GETDATE(), @p1)", "P" + tag, jobFunction);
			Assert.Equal(jobFunction, PurchaseService.Get(purchase, new PurchaseLoadSpan(true)).JobFunction.Identifier);

			int contract = NewId("INSERT INTO SERVICE_CONTRACTS (NUMBER, DT_CREATED) VALUES (@p0, GETDATE())", "S" + tag);
			Scalar("INSERT INTO SERVICE_CONTRACT_BLOCK_DATES (ID_SERVICE_CONTRACT, DATE) VALUES (@p0, @p1)", contract, new DateTime(2026, 12, 24));
			ServiceContract read = ServiceContractService.Get(contract, new ServiceContractLoadSpan(true));
			Assert.Equal(new DateTime(2026, 12, 24), Convert.ToDateTime(read.BlockedDates[0]));
		}

		[Fact]
		public void The_images_page_opens_the_root_folder()
		{
			ImageDataLoadSpan span = new ImageDataLoadSpan(true);
			span.Name.Load = true;
			span.IsDirectory.Load = true;

			ImageData root = ImageDataService.Get(1, span);

			Assert.Equal("Images", root.Name);
			Assert.True(root.IsDirectory);
		}

		[Fact]
		public void The_rep_page_offers_the_seeded_groups()
		{
			List<string> names = GroupCollectionService.GetSupportRepGroups(new GroupLoadSpan(true)).Cast<Fenvolia.cSupport.Entities.Group>().Select(g => g.Name).ToList();

			Assert.Contains("Administrators", names);
			Assert.Contains("Support", names);
		}

		[Fact]
		public void A_category_with_a_child_is_deleted_with_its_child()
		{
			string tag = Tag();
			int parent = NewId("INSERT INTO CATEGORIES (ID_PARENT, CAT_LEVEL, CHILDREN, ENTRY, PENDING_DELETION) VALUES (0, 1, 1, @p0, 0)", "Top " + tag);
			int child = NewId("INSERT INTO CATEGORIES (ID_PARENT, CAT_LEVEL, CHILDREN, ENTRY, PENDING_DELETION) VALUES (@p0, 2, 0, @p1, 0)", parent, "Below " + tag);

			CategoryService.Delete(CategoryService.Get(parent, new CategoryLoadSpan(true)));

			Assert.Equal(0, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM CATEGORIES WHERE ID IN (@p0, @p1)", parent, child)));
		}

		[Fact]
		public void An_end_user_desktop_loads_as_the_designer_loads_it()
		{
			int eud = Convert.ToInt32(Scalar("SELECT TOP 1 ID FROM CONFIG_EUD ORDER BY ID"));
			Scalar("INSERT INTO EUD_INCIDENT_STATUSES_TO_DISPLAY (ID_STATUS, ID_CONFIG_EUD) VALUES (1, @p0)", eud);

			Fenvolia.cSupport.DomainObjects.EndUserDesktop desktop = EndUserDesktopService.Get(eud);

			Assert.Equal(eud, desktop.Identifier);
			Assert.Contains(EndUserDesktopService.GetAll().Cast<Fenvolia.cSupport.DomainObjects.EndUserDesktop>(), d => d.Identifier == eud);
		}

		[Fact]
		public void A_view_made_the_default_of_a_reps_dashboard_is_kept_there()
		{
			int dashboard = NewId("INSERT INTO DASHBOARDS (NAME, TEAM_DASHBOARD, IS_VIEW_TAB, IS_DEFAULT, ID_AUTHOR) VALUES (@p0, 0, 1, 0, 1)", "View " + Tag());
			SupportRepresentativeService.SaveAssociatedDashboard(new SupportRepresentative(1), new NewDashboard(dashboard));

			QueryService.SetDefaultQueryForRepDashboard(new Query(42), new NewDashboard(dashboard), new SupportRepresentative(1));

			Assert.Equal(42, Convert.ToInt32(Scalar("SELECT ID_QUERY FROM REP_DASHBOARDS WHERE ID_REP = 1 AND ID_DASHBOARD = @p0", dashboard)));
		}

		/// <summary>The folder of the sources: the test assembly is built to tests/X/bin/Debug/net48 (and run from a shadow copy).</summary>
		private static string Root()
		{
			return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(new Uri(typeof(DatabaseSchemaJobsTests).Assembly.CodeBase).LocalPath), "..", "..", "..", "..", ".."));
		}

		[Fact]
		public void Every_procedure_the_code_calls_is_in_the_scripts()
		{
			string scripts = string.Join("\n", new[] { "Latest.cSupport_Archive", "Latest.cAsset", "Latest.cSurvey", "Latest.cSupport", "Latest.cSupport_Workflow" }
				.Select(name => SqlServices.ReadScriptResource("Fenvolia.Create_Scripts." + name + ".sql")));
			HashSet<string> defined = new HashSet<string>(Regex.Matches(scripts, @"CREATE\s+(?:PROCEDURE|FUNCTION)\s+(?:\[?dbo\]?\.)?\[?(\w+)", RegexOptions.IgnoreCase)
				.Cast<Match>().Select(m => m.Groups[1].Value), StringComparer.OrdinalIgnoreCase);

			// The names the code hands to CommandType.StoredProcedure (a literal, or a constant of the same file), runs with
			// EXEC in its SQL, or passes to the methods that run one of several procedures.
			List<string> missing = new List<string>();
			foreach (string part in new[] { "001_Fenvolia", "002_Fenvolia", "003_mivaTixFrameworkWeb", "004_FenvoliacSupport", "005_Fenvolia", "006_FenvoliacAsset", "007_Fenvolia" })
			{
				foreach (string file in Directory.GetFiles(Path.Combine(Root(), part), "*.cs", SearchOption.AllDirectories).Where(f => !f.Contains("/bin/") && !f.Contains("/obj/")))
				{
					string code = File.ReadAllText(file);
					Dictionary<string, string> constants = new Dictionary<string, string>();
					foreach (Match m in Regex.Matches(code, @"(\w+)\s*=\s*@?""(\w+)""\s*;"))
					{
						constants[m.Groups[1].Value] = m.Groups[2].Value;
					}
					IEnumerable<string> names = Regex.Matches(code, @"CommandType\.StoredProcedure\s*,\s*(?:@?""(\w+)""|(?:\w+\.)*(\w+))").Cast<Match>()
						.Select(m => m.Groups[1].Success ? m.Groups[1].Value : (constants.ContainsKey(m.Groups[2].Value) ? constants[m.Groups[2].Value] : null))
						.Concat(Regex.Matches(code, @"""[^""\n]*\bEXEC(?:UTE)?\s+(?:\[?dbo\]?\.)?\[?([A-Z][A-Z0-9_]+)\b").Cast<Match>().Select(m => m.Groups[1].Value))
						.Concat(Regex.Matches(code, @"(?:GetCorrespondence|GetAttachment|base\.Insert)\([^;]*?""((?:GET|INSERT)_[A-Z0-9_]+)""").Cast<Match>().Select(m => m.Groups[1].Value))
						.Concat(Regex.Matches(code, @"new SqlCommand\(""([A-Z][A-Z0-9_]+)""").Cast<Match>().Select(m => m.Groups[1].Value));
					foreach (string name in names.Where(n => n != null && !n.StartsWith("sp_", StringComparison.OrdinalIgnoreCase) && !defined.Contains(n)))
					{
						missing.Add(name + " (" + file.Substring(Root().Length) + ")");
					}
				}
			}
			Assert.Empty(missing);
		}

		[Fact]
		public void Every_column_of_the_providers_definitions_is_in_its_table()
		{
			// Each provider's data definitions: its table (Table, or a link table XTable with its XColumn definitions) and columns.
			List<string> missing = new List<string>();
			using (SqlConnection connection = new SqlConnection(ConfigurationManager.ConnectionStrings["Connection.String"].ConnectionString))
			{
				connection.Open();
				// The workflow types don't load under Mono (its System.Workflow is empty); the rest do.
				Type[] types;
				try
				{
					types = typeof(IncidentService).Assembly.GetTypes();
				}
				catch (ReflectionTypeLoadException ex)
				{
					types = ex.Types.Where(t => t != null).ToArray();
				}
				foreach (Type type in types.Where(t => t.Name.StartsWith("DataDefinitions")))
				{
					FieldInfo[] fields = type.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.DeclaredOnly);
					foreach (FieldInfo table in fields.Where(f => f.IsLiteral && f.FieldType == typeof(string) && f.Name.EndsWith("Table")))
					{
						string prefix = table.Name == "Table" ? null : table.Name.Substring(0, table.Name.Length - 5);
						// The generated base names its own columns; a derived definition adds only the columns of its link tables.
						if (prefix == null && !type.Name.EndsWith("Base"))
						{
							continue;
						}
						List<string> columns = fields.Where(f => f.FieldType == typeof(Fenvolia.Data.Access.ColumnInfo) && (prefix == null || (f.Name.StartsWith(prefix) && !f.Name.StartsWith(table.Name))))
							.Select(f => ((Fenvolia.Data.Access.ColumnInfo)f.GetValue(null)).Name).Where(c => !c.Contains(".")).ToList();
						if (columns.Count == 0)
						{
							continue;
						}
						HashSet<string> have = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
						using (SqlCommand command = new SqlCommand("SELECT TOP 0 * FROM " + (string)table.GetValue(null), connection))
						using (SqlDataReader reader = command.ExecuteReader())
						{
							for (int i = 0; i < reader.FieldCount; i++)
							{
								have.Add(reader.GetName(i));
							}
						}
						missing.AddRange(columns.Where(c => !have.Contains(c)).Select(c => table.GetValue(null) + "." + c + " (" + type.FullName + ")"));
					}
				}
			}
			Assert.Empty(missing);
		}
	}
}
