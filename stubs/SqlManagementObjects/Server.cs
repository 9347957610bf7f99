// Stand-in for SQL Server Management Objects (SMO), written for this Linux build of Fenvolia c.Support:
// a server reached through a ServerConnection, its databases by name, and scripts run in one of them.
using System;
using System.Data;
using Microsoft.SqlServer.Management.Common;

namespace Microsoft.SqlServer.Management.Smo
{
	public class Server
	{
		private readonly ServerConnection _connectionContext;
		private readonly DatabaseCollection _databases;

		public Server(ServerConnection serverConnection)
		{
			if (serverConnection == null) throw new ArgumentNullException("serverConnection");
			_connectionContext = serverConnection;
			_databases = new DatabaseCollection(this);
		}

		/// <summary>A server reached with Windows authentication.</summary>
		public Server(string name)
			: this(new ServerConnection(new SqlConnectionInfo { ServerName = name, UseIntegratedSecurity = true }))
		{
		}

		public ServerConnection ConnectionContext
		{
			get { return _connectionContext; }
		}

		public DatabaseCollection Databases
		{
			get { return _databases; }
		}

		/// <summary>The server's version, such as 10.50.1600.</summary>
		public Version Version
		{
			get { return new Version(_connectionContext.ServerVersionString); }
		}
	}

	/// <summary>The databases of a server, looked up by name in sys.databases when asked for.</summary>
	public class DatabaseCollection
	{
		private readonly Server _parent;

		internal DatabaseCollection(Server parent)
		{
			_parent = parent;
		}

		/// <summary>The database of that name, or null when the server has none.</summary>
		public Database this[string name]
		{
			get { return Contains(name) ? new Database(_parent, name) : null; }
		}

		public bool Contains(string name)
		{
			DataSet found = _parent.ConnectionContext.ExecuteWithResults(
				"SELECT name FROM sys.databases WHERE name = N'" + (name ?? string.Empty).Replace("'", "''") + "'");
			return found.Tables.Count > 0 && found.Tables[0].Rows.Count > 0;
		}
	}

	public class Database
	{
		private readonly Server _parent;
		private readonly string _name;

		internal Database(Server parent, string name)
		{
			_parent = parent;
			_name = name;
		}

		public string Name
		{
			get { return _name; }
		}

		public Server Parent
		{
			get { return _parent; }
		}

		/// <summary>Runs the script (batches separated by GO) in this database.</summary>
		public void ExecuteNonQuery(string sqlCommand)
		{
			try
			{
				_parent.ConnectionContext.ExecuteNonQuery(UseStatement() + sqlCommand);
			}
			catch (ConnectionException ex)
			{
				throw new FailedOperationException("ExecuteNonQuery failed for Database '" + _name + "'.", ex);
			}
		}

		/// <summary>Runs the script in this database and returns its result sets.</summary>
		public DataSet ExecuteWithResults(string sqlCommand)
		{
			try
			{
				return _parent.ConnectionContext.ExecuteWithResults(UseStatement() + sqlCommand);
			}
			catch (ConnectionException ex)
			{
				throw new FailedOperationException("ExecuteWithResults failed for Database '" + _name + "'.", ex);
			}
		}

		/// <summary>SMO switches to the database in a batch of its own before the caller's script.</summary>
		private string UseStatement()
		{
			return "USE [" + _name.Replace("]", "]]") + "]" + Environment.NewLine + "GO" + Environment.NewLine;
		}
	}
}
