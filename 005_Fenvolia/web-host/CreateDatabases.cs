// Used by web-start.sh on this machine, not part of the product: creates the product's databases
// on the SQL Server stand-in with the setup's own scripts and code (SqlServices, as the setup
// wizard runs them), unless the cSupport database is already there.
// Usage: mono CreateDatabases.exe "Data Source=127.0.0.1,1433;User ID=sa;Password=StandIn!2024"
using System;
using System.Data.SqlClient;
using Fenvolia.cSupport.Setup;

static class CreateDatabases
{
	static readonly string[] Scripts =
	{
		"Fenvolia.Create_Scripts.Latest.cSupport_Archive.sql",
		"Fenvolia.Create_Scripts.Latest.cAsset.sql",
		"Fenvolia.Create_Scripts.Latest.cSurvey.sql",
		"Fenvolia.Create_Scripts.Latest.cSupport.sql",
		"Fenvolia.Create_Scripts.Latest.cSupport_Workflow.sql",
		"Fenvolia.Create_Scripts.InsertInitialData.sql",
	};

	static bool Exists(string server)
	{
		try
		{
			using (var c = new SqlConnection(server + ";Initial Catalog=cSupport"))
			{
				c.Open();
				using (var cmd = c.CreateCommand())
				{
					cmd.CommandText = "SELECT COUNT(*) FROM CONFIG";
					return Convert.ToInt32(cmd.ExecuteScalar()) > 0;
				}
			}
		}
		catch (Exception)
		{
			return false;
		}
	}

	static int Main(string[] args)
	{
		string server = args.Length > 0 ? args[0] : "Data Source=127.0.0.1,1433;User ID=sa;Password=StandIn!2024";
		if (Exists(server))
		{
			Console.WriteLine("The cSupport database is there; nothing to create.");
			return 0;
		}
		Fenvolia.cSupport.Setup.ConnectionString cs = Fenvolia.cSupport.Setup.ConnectionString.Parse(server, false);
		foreach (string script in Scripts)
		{
			Console.WriteLine("Running " + script);
			SqlServices.ExecuteSQL(SqlServices.ReadScriptResource(script), cs);
		}
		Console.WriteLine("Databases created.");
		return 0;
	}
}
