// Stand-in for SQL Server used only on this Linux machine (it speaks TDS to System.Data.SqlClient and keeps
// its data in PostgreSQL); it is not part of the product. This file: settings, start-up and the listener.
using System.Net;
using System.Net.Sockets;
using Npgsql;

namespace SqlStandIn;

static class Program
{
	public static int Port = 1433;
	public static string SaUser = "sa", SaPassword = "StandIn!2024";
	public static NpgsqlDataSource Pg;
	public static bool Verbose;

	static string Setting(string[] args, string name, string env, string dflt)
	{
		int i = Array.IndexOf(args, "--" + name);
		if (i >= 0 && i + 1 < args.Length) return args[i + 1];
		return Environment.GetEnvironmentVariable(env) is { Length: > 0 } v ? v : dflt;
	}

	static int Main(string[] args)
	{
		Port = int.Parse(Setting(args, "port", "SQLSTANDIN_PORT", "1433"));
		SaUser = Setting(args, "sa-user", "SQLSTANDIN_SA_USER", SaUser);
		SaPassword = Setting(args, "sa-password", "SQLSTANDIN_SA_PASSWORD", SaPassword);
		Verbose = Setting(args, "verbose", "SQLSTANDIN_VERBOSE", "0") == "1";
		var pg = Setting(args, "pg", "SQLSTANDIN_PG", "Host=127.0.0.1;Port=5432;Username=standin;Password=standin;Database=standin");
		pg += ";Include Error Detail=true";
		var dbs = Setting(args, "databases", "SQLSTANDIN_DATABASES", "master,tempdb,msdb,model");

		// the catalog and the T-SQL functions first, so that the pool's connections know the citext type
		using (var boot = new NpgsqlConnection(pg))
		{
			boot.Open();
			using var rd = new StreamReader(typeof(Program).Assembly.GetManifestResourceStream("compat.sql"));
			using (var c = new NpgsqlCommand("SELECT pg_advisory_lock(7311)", boot)) c.ExecuteNonQuery();
			using (var c = new NpgsqlCommand(rd.ReadToEnd(), boot)) c.ExecuteNonQuery();
			foreach (var d in dbs.Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
				Catalog.CreateDatabase(boot, d, true);
			using (var c = new NpgsqlCommand("SELECT pg_advisory_unlock(7311)", boot)) c.ExecuteNonQuery();
		}
		var b = new NpgsqlDataSourceBuilder(pg + ";Search Path=master,_tsqlstr,_tsql,public");
		Pg = b.Build();

		// Binds only to the loopback address, so unlike SQL Server, which can take connections
		// from other hosts, only clients on this machine can connect.
		var listener = new TcpListener(IPAddress.Loopback, Port);
		listener.Start();
		Console.WriteLine($"SQL Server stand-in listening on 127.0.0.1:{Port}");
		while (true)
		{
			var client = listener.AcceptTcpClient();
			client.NoDelay = true;
			var t = new Thread(() =>
			{
				try { using (client) new Session(client.GetStream()).Run(); }
				catch (Exception e) { Console.WriteLine("session ended: " + e.Message); if (Verbose) Console.WriteLine(e); }
			}) { IsBackground = true };
			t.Start();
		}
	}
}

static class Catalog
{
	public static string Schema(string db) => db.ToLowerInvariant();

	public static void CreateDatabase(NpgsqlConnection c, string name, bool ifMissing)
	{
		var s = Schema(name);
		using var chk = new NpgsqlCommand("SELECT count(*) FROM _tsql.databases WHERE name = $1", c);
		chk.Parameters.AddWithValue(s);
		if ((long)chk.ExecuteScalar() > 0)
		{
			if (ifMissing) return;
			throw new TsqlError(1801, $"Database '{name}' already exists. Choose a different database name.");
		}
		using (var cs = new NpgsqlCommand($"CREATE SCHEMA IF NOT EXISTS \"{s}\"", c)) cs.ExecuteNonQuery();
		using var cmd = new NpgsqlCommand("INSERT INTO _tsql.databases (name, display_name) VALUES ($1, $2)", c);
		cmd.Parameters.AddWithValue(s); cmd.Parameters.AddWithValue(name);
		cmd.ExecuteNonQuery();
	}
}
