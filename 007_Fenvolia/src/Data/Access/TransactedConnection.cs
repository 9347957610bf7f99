/*
 * Opens a connection from a ConnectionString's plain form and starts a transaction on it at the
 * given isolation level, exposing both only within this assembly.
 */
using System.Data;
using System.Data.SqlClient;

namespace Fenvolia.Data.Access
{
	/// <summary>
	/// An open connection together with the transaction started on it.
	/// </summary>
	public class TransactedConnection
	{
		private SqlConnection connection;
		private SqlTransaction transaction;

		/// <summary>
		/// Opening happens here, so a bad connection string or an unreachable server throws from
		/// construction.
		/// </summary>
		internal TransactedConnection(ConnectionString connectionString, IsolationLevel isolationLevel)
		{
			this.connection = new SqlConnection(connectionString.ToString());
			this.connection.Open();
			this.transaction = this.connection.BeginTransaction(isolationLevel);
		}

		internal SqlConnection Connection
		{
			get {return this.connection;}
		}

		internal SqlTransaction Transaction
		{
			get {return this.transaction;}
		}
	}
}
