// Stand-in for SQL Server Management Objects (SMO), written for this Linux build of Fenvolia c.Support:
// the served SMO is built on Microsoft.Data.SqlClient, the product on System.Data.SqlClient. ServerConnection
// holds one System.Data.SqlClient connection, opened on first use, and runs T-SQL scripts on it batch by
// batch, as SMO does: a line holding only GO (optionally "GO n") ends a batch.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Text.RegularExpressions;

namespace Microsoft.SqlServer.Management.Common
{
	/// <summary>The connection of an SMO Server: built from a connection string or from a SqlConnectionInfo.</summary>
	public class ServerConnection : IDisposable
	{
		private static readonly Regex BatchSeparator = new Regex(@"^\s*GO(?:\s+(?<count>\d+))?\s*(?:--.*)?$", RegexOptions.IgnoreCase | RegexOptions.Multiline);

		private string _connectionString;
		private int _statementTimeout = 600;
		private SqlConnection _connection;

		/// <summary>Info messages (PRINT, RAISERROR below 11) of the statements run on this connection.</summary>
		public event SqlInfoMessageEventHandler InfoMessage;

		public ServerConnection()
		{
		}

		public ServerConnection(SqlConnectionInfo connectionInfo)
		{
			if (connectionInfo == null) throw new ArgumentNullException("connectionInfo");
			_connectionString = connectionInfo.ConnectionString;
		}

		public ServerConnection(SqlConnection sqlConnection)
		{
			if (sqlConnection == null) throw new ArgumentNullException("sqlConnection");
			_connection = sqlConnection;
			_connectionString = sqlConnection.ConnectionString;
			_connection.InfoMessage += OnInfoMessage;
		}

		/// <summary>The connection string; it can be set only while the connection is not open.</summary>
		public string ConnectionString
		{
			get { return _connectionString; }
			set
			{
				if (IsOpen) throw new ConnectionException("The connection string cannot be changed while the connection is open.");
				_connectionString = value;
			}
		}

		/// <summary>Seconds a statement may run (0: no limit).</summary>
		public int StatementTimeout
		{
			get { return _statementTimeout; }
			set { _statementTimeout = value; }
		}

		public bool IsOpen
		{
			get { return _connection != null && _connection.State == ConnectionState.Open; }
		}

		/// <summary>The database the connection is in.</summary>
		public string DatabaseName
		{
			get { return EnsureOpen().Database; }
		}

		/// <summary>The server's version string, such as "10.50.1600.1".</summary>
		public string ServerVersionString
		{
			get { return EnsureOpen().ServerVersion; }
		}

		public SqlConnection SqlConnectionObject
		{
			get
			{
				if (_connection == null) CreateConnection();
				return _connection;
			}
		}

		public void Connect()
		{
			EnsureOpen();
		}

		public void Disconnect()
		{
			if (_connection != null) _connection.Close();
		}

		public void Dispose()
		{
			if (_connection != null)
			{
				_connection.InfoMessage -= OnInfoMessage;
				_connection.Dispose();
				_connection = null;
			}
		}

		/// <summary>Runs the script batch by batch; the first failing batch ends it.</summary>
		public int ExecuteNonQuery(string sqlCommand)
		{
			int affected = 0;
			foreach (string batch in SplitBatches(sqlCommand))
			{
				using (SqlCommand command = CreateCommand(batch))
				{
					affected += Math.Max(0, Run(command, c => c.ExecuteNonQuery(), batch));
				}
			}
			return affected;
		}

		/// <summary>Runs the script batch by batch; every result set of every batch becomes a table of the DataSet.</summary>
		public DataSet ExecuteWithResults(string sqlCommand)
		{
			DataSet results = new DataSet();
			foreach (string batch in SplitBatches(sqlCommand))
			{
				using (SqlCommand command = CreateCommand(batch))
				{
					DataSet batchResults = new DataSet();
					Run(command, c => new SqlDataAdapter(c).Fill(batchResults), batch);
					foreach (DataTable table in batchResults.Tables)
					{
						DataTable copy = table.Copy();
						copy.TableName = results.Tables.Count == 0 ? "Table" : "Table" + results.Tables.Count;
						results.Tables.Add(copy);
					}
				}
			}
			return results;
		}

		/// <summary>The first column of the first row of the last batch's result, or null.</summary>
		public object ExecuteScalar(string sqlCommand)
		{
			object result = null;
			foreach (string batch in SplitBatches(sqlCommand))
			{
				using (SqlCommand command = CreateCommand(batch))
				{
					result = Run(command, c => c.ExecuteScalar(), batch);
				}
			}
			return result;
		}

		/// <summary>Splits a script at its GO lines; "GO n" repeats the batch n times; empty batches are dropped.</summary>
		public static IList<string> SplitBatches(string script)
		{
			List<string> batches = new List<string>();
			if (script == null) return batches;

			int start = 0;
			foreach (Match match in BatchSeparator.Matches(script))
			{
				if (IsInsideCommentOrString(script, start, match.Index)) continue;
				string batch = script.Substring(start, match.Index - start);
				int count = match.Groups["count"].Success ? int.Parse(match.Groups["count"].Value) : 1;
				for (int i = 0; i < count; i++) AddBatch(batches, batch);
				start = match.Index + match.Length;
			}
			AddBatch(batches, script.Substring(start));
			return batches;
		}

		private static void AddBatch(List<string> batches, string batch)
		{
			if (batch.Trim().Length > 0) batches.Add(batch.Trim('\r', '\n'));
		}

		/// <summary>Whether the position lies inside a block comment or a quoted string opened after start.</summary>
		private static bool IsInsideCommentOrString(string script, int start, int position)
		{
			bool inString = false, inBlockComment = false, inLineComment = false;
			for (int i = start; i < position; i++)
			{
				char c = script[i];
				char next = i + 1 < position ? script[i + 1] : '\0';
				if (inLineComment) { if (c == '\n') inLineComment = false; }
				else if (inBlockComment) { if (c == '*' && next == '/') { inBlockComment = false; i++; } }
				else if (inString) { if (c == '\'') inString = false; }
				else if (c == '\'') inString = true;
				else if (c == '-' && next == '-') inLineComment = true;
				else if (c == '/' && next == '*') { inBlockComment = true; i++; }
			}
			return inString || inBlockComment;
		}

		private SqlCommand CreateCommand(string batch)
		{
			SqlCommand command = EnsureOpen().CreateCommand();
			command.CommandText = batch;
			command.CommandType = CommandType.Text;
			command.CommandTimeout = _statementTimeout;
			return command;
		}

		private static T Run<T>(SqlCommand command, Func<SqlCommand, T> action, string batch)
		{
			try
			{
				return action(command);
			}
			catch (SqlException ex)
			{
				throw new ExecutionFailureException("An exception occurred while executing a Transact-SQL statement or batch.", ex);
			}
		}

		private SqlConnection EnsureOpen()
		{
			if (_connection == null) CreateConnection();
			if (_connection.State != ConnectionState.Open)
			{
				try
				{
					_connection.Open();
				}
				catch (SqlException ex)
				{
					throw new ConnectionFailureException("Failed to connect to server " + new SqlConnectionStringBuilder(_connectionString).DataSource + ".", ex);
				}
			}
			return _connection;
		}

		private void CreateConnection()
		{
			if (string.IsNullOrEmpty(_connectionString)) throw new ConnectionException("The connection has no connection string.");
			_connection = new SqlConnection(_connectionString);
			_connection.InfoMessage += OnInfoMessage;
		}

		private void OnInfoMessage(object sender, SqlInfoMessageEventArgs e)
		{
			SqlInfoMessageEventHandler handler = InfoMessage;
			if (handler != null) handler(this, e);
		}
	}
}
