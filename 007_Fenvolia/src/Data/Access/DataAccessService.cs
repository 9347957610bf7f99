using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections;
using Fenvolia.Exceptions;

namespace Fenvolia.Data.Access 
{
	/// <summary>
	/// Runs commands against a SQL Server database, taking part in the active transaction if there is one.
	/// </summary>
	public class DataAccessService : IDisposable
	{
		/// <summary>
		/// Each instance keeps one command and one adapter, and outside a transaction one
		/// connection reused across calls until Dispose.
		/// </summary>
		ConnectionString _connectionString;
		SqlConnection		 _connection;
		SqlTransaction	 _transaction;
		SqlCommand			 _command;
		SqlDataAdapter	 _dataAdapter;

		/// <summary>
		/// Creates a new instance of the DataAccessService using the given connection string.
		/// </summary>
		public DataAccessService(string connectionInfo)
		{
			// The text is used as given; no decoding is tried.
			_connectionString = ConnectionString.Parse( connectionInfo, false );
			_command = new SqlCommand();
			_dataAdapter = new SqlDataAdapter();
		}

		/// <summary>
		/// Executes a non query command that is defined by the statementType, sql, commandType of the object.
		/// </summary>
		public void Execute(CommandType statementType, string sql)
		{
			// 30 is CommandTimeout in seconds, the same value the overloads without a timeout use.
			// In ADO.NET, 0 means wait without limit.
			Execute(statementType, sql, 30);
		}

		/// <summary>
		/// Executes a non query command that is defined by the statementType, sql, commandType of the object.
		/// </summary>
		public void Execute(CommandType statementType, string sql, int commandTimeout)
		{
			try
			{
				GetConnection();
				// set the CommandType and CommandText for _command
				this.SetCommandData(_command, statementType, sql, commandTimeout);
				_command.ExecuteNonQuery();
			}
			catch (SqlException sq)
			{
				int errNumber = sq.Number;
				// 547 is the SQL Server error number for a statement that conflicts with a
				// constraint. Only that number is wrapped; every other SqlException is rethrown
				// unchanged.
				if ( errNumber == 547 ) // SQL Error
				{
					throw new FenvoliaConstraintException( sq.Message, sq );
				}
				else
				{
					throw;
				}
			}
		}

		/// <summary>
		/// Executes a non query command that is defined by the statementType, sql, commandType of the object and returns the number of rows it affected.
		/// </summary>
		public void Execute(CommandType statementType, string sql, out int rowsAffected)
		{
			try
			{
				GetConnection();
				this.SetCommandData(_command, statementType, sql);
				// As ExecuteNonQuery reports it: -1 for a statement that changes no rows, such as a
				// stored procedure run with SET NOCOUNT ON.
				rowsAffected = _command.ExecuteNonQuery();
			}
			catch (SqlException sq)
			{
				int errNumber = sq.Number;
				if ( errNumber == 547 ) // SQL Error
				{
					throw new FenvoliaConstraintException( sq.Message, sq );
				}
				else
				{
					throw;
				}
			}
		}

		/// <summary>
		/// Executes a command that is defined by the statementType, sql, commandType of the object and fills the DataSet object.
		/// </summary>
		public void Execute(CommandType statementType, string sql, string table, out DataSet dataSet)
		{
			Execute(statementType, sql, table, 30, out dataSet);
		}

		/// <summary>
		/// Executes a command that is defined by the statementType, sql, commandType of the object and fills the DataSet object.
		/// </summary>
		public void Execute(CommandType statementType, string sql, string table, int commandTimeout, out DataSet dataSet)
		{
			try
			{
				GetConnection();
				// The select command is created once and reused, so parameters bound by earlier
				// fills stay on it until ClearParameters runs.
				if (_dataAdapter.SelectCommand == null)
				{
					_dataAdapter.SelectCommand = new SqlCommand();
				}
				this.SetCommandData(_dataAdapter.SelectCommand, statementType, sql, commandTimeout);
				// Parameters from AddParameter live on _command. They are copied here because the
				// fill runs on the adapter's own command.
				this.BindParameters(_dataAdapter.SelectCommand);
				dataSet = new DataSet();
				_dataAdapter.Fill(dataSet, table);
				// Output values are set on the adapter's copies, so they are copied back to _command
				// where GetParameterValue reads them.
				foreach (SqlParameter param in _dataAdapter.SelectCommand.Parameters)
				{
					if (param.Direction != ParameterDirection.Input)
					{
						_command.Parameters[param.ParameterName].Value = param.Value;
					}
				}
			}
			catch (SqlException sq)
			{
				int errNumber = sq.Number;
				if ( errNumber == 547 ) // SQL Error
				{
					throw new FenvoliaConstraintException( sq.Message, sq );
				}
				else
				{
					throw;
				}
			}
		}

		/// <summary>
		/// Executes a command that is defined by the statementType, sql, commandType of the object and returns a DataReader.
		/// </summary>
		public void Execute(CommandType statementType, string sql, out IDataReader reader)
		{
			Execute(statementType, sql, out reader, 30);
		}

		/// <summary>
		/// Executes a command that is defined by the statementType, sql, commandType of the object and returns a DataReader.
		/// </summary>
		public void Execute(CommandType statementType, string sql, out IDataReader reader, int commandTimeout)
		{
			try
			{
				GetConnection();
				this.SetCommandData(_command, statementType, sql, commandTimeout);
				// The reader uses this service's connection. Read it to the end before Dispose,
				// which closes that connection outside a transaction.
				reader = _command.ExecuteReader();
			}
			catch (SqlException sq)
			{
				int errNumber = sq.Number;
				if ( errNumber == 547 ) // SQL Error
				{
					throw new FenvoliaConstraintException( sq.Message, sq );
				}
				else
				{
					throw;
				}
			}
		}

		/// <summary>
		/// Executes a command that is defined by the statementType, sql, commandType of the object and returns the primary key or an object.
		/// </summary>
		public void Execute(CommandType statementType, string sql, out object result)
		{
			try
			{
				GetConnection();
				// Always uses the 30-second default; ExecuteScalar accepts a timeout.
				this.SetCommandData(_command, statementType, sql);
				result = _command.ExecuteScalar();
			}
			catch (SqlException sq)
			{
				int errNumber = sq.Number;
				if ( errNumber == 547 ) // SQL Error
				{
					throw new FenvoliaConstraintException( sq.Message, sq );
				}
				else
				{
					throw;
				}
			}
		}

		/// <summary>
		/// Executes a list of insert, update, and delete commands based on the state of each dataTable.
		/// </summary>
		public void Execute(DataSet dataSet, IDictionary commandList)
		{
			// commandList maps a table name to the select SQL that the command builder derives
			// insert and delete statements from. Entries whose SQL is empty or whose table is not
			// in the dataset are skipped, and a value that is not a string throws.
			try
			{
				GetConnection();
				string sql;
				SqlCommand cmd;
				SqlCommandBuilder builder;
				foreach (string tableName in commandList.Keys)
				{
					sql = (string)commandList[tableName];
					if (sql.Length != 0 && dataSet.Tables.Contains(tableName))
					{
						cmd = new SqlCommand();
						SetCommandData(cmd, CommandType.Text, sql);
						_dataAdapter.SelectCommand = cmd;
						// A new builder is made per table because its commands are derived from
						// the select command set just above.
						builder = new SqlCommandBuilder(_dataAdapter);
						_dataAdapter.InsertCommand = builder.GetInsertCommand();
						// The generated commands are pointed at the shared connection so they run
						// on the same one as the select.
						_dataAdapter.InsertCommand.Connection = this._connection;
						_dataAdapter.DeleteCommand = builder.GetDeleteCommand();
						_dataAdapter.DeleteCommand.Connection = this._connection;
						_dataAdapter.Update(dataSet.Tables[tableName]);
					}
				}
			}
			catch (SqlException sq)
			{
				
				int errNumber = sq.Number;
				if ( errNumber == 547 ) // SQL Error
				{
					throw new FenvoliaConstraintException( sq.Message, sq );
				}
				else
				{
					throw;
				}
			}
		}

		/// <summary>
		/// Executes a command that is defined by the statementType, sql, commandType of the object and returns the primary key or an object.
		/// </summary>
		public object ExecuteScalar(CommandType statementType, string sql)
		{
			return ExecuteScalar(statementType, sql, 30);
		}

		/// <summary>
		/// Executes a command that is defined by the statementType, sql, commandType of the object and returns the primary key or an object.
		/// </summary>
		public object ExecuteScalar(CommandType statementType, string sql, int commandTimeout)
		{
			try
			{
				GetConnection();
				this.SetCommandData(_command, statementType, sql, commandTimeout);
				return _command.ExecuteScalar();
			}
			catch (SqlException sq)
			{
				int errNumber = sq.Number;
				if ( errNumber == 547 ) // SQL Error
				{
					throw new FenvoliaConstraintException( sq.Message, sq );
				}
				else
				{
					throw;
				}
			}
		}

		/// <summary>
		/// Executes a command that is defined by the statementType, sql, commandType of the object and returns the schema of the dataset.
		/// </summary>
		public IDataReader GetSchema(CommandType statementType, string sql)
		{
			GetConnection();
			this.SetCommandData(_command, statementType, sql);
			// SchemaOnly returns column metadata without rows. The reader holds the connection
			// just like the one from Execute.
			return _command.ExecuteReader(CommandBehavior.SchemaOnly);
		}

		/// <summary>
		/// Adds a parameter to the underlying Command object.
		/// </summary>
		/// <param name="name">The name of the parameter</param>
		/// <param name="pdDirection">The direction of the parameter</param>
		/// <param name="ptType">The type of the parameter</param>
		/// <param name="size">The size of the parameter</param>
		/// <param name="paramValue">The value of the parameter</param>
		public void AddParameter(string name, ParameterDirection pdDirection, ParameterType ptType, int size, object paramValue)
		{
			// All AddParameter overloads add to _command, and the parameters stay there across
			// Execute calls until ClearParameters.
			SqlParameter param = _command.Parameters.Add(name, GetSqlParameterType(ptType), size);
			param.Direction = pdDirection;
			param.Value = paramValue;
			// An Object parameter takes the type of its value (a string as NVarChar, a byte[] as
			// VarBinary, a Guid as UniqueIdentifier); a null one stays VarBinary.
			if (ptType == ParameterType.Object && paramValue != null && paramValue != DBNull.Value) param.ResetSqlDbType();
		}

		/// <summary>
		/// Adds a parameter to the underlying Command object.
		/// </summary>
		/// <param name="name">The name of the parameter</param>
		/// <param name="pdDirection">The direction of the parameter</param>
		/// <param name="ptType">The type of the parameter</param>
		/// <param name="paramValue">The value of the parameter</param>
		public void AddParameter(string name, ParameterDirection pdDirection, ParameterType ptType, object paramValue)
		{
			SqlParameter param = _command.Parameters.Add(name, GetSqlParameterType(ptType));
			param.Direction = pdDirection;
			param.Value = paramValue;
			if (ptType == ParameterType.Object && paramValue != null && paramValue != DBNull.Value) param.ResetSqlDbType();
		}

		/// <summary>
		/// Adds a parameter to the underlying Command object.
		/// </summary>
		/// <param name="name">The name of the parameter</param>
		/// <param name="pdDirection">The direction of the parameter</param>
		/// <param name="ptType">The type of the parameter</param>
		/// <param name="size">The size of the parameter</param>
		public void AddParameter(string name, ParameterDirection pdDirection, ParameterType ptType, int size)
		{
			SqlParameter param = _command.Parameters.Add(name, GetSqlParameterType(ptType), size);
			param.Direction = pdDirection;
		}

		/// <summary>
		/// Adds a parameter to the underlying Command object.
		/// </summary>
		/// <param name="name">The name of the parameter</param>
		/// <param name="pdDirection">The direction of the parameter</param>
		/// <param name="ptType">The type of the parameter</param>
		public void AddParameter(string name, ParameterDirection pdDirection, ParameterType ptType)
		{
			SqlParameter param = _command.Parameters.Add(name, GetSqlParameterType(ptType));
			param.Direction = pdDirection;
		}

		/// <summary>
		/// Adds an input parameter to the underlying Command object.
		/// </summary>
		/// <param name="name">The name of the parameter</param>
		/// <param name="column">The column data.</param>
		/// <param name="paramValue">The value of the parameter</param>
		public void AddParameter(string name, ColumnInfo column, object paramValue )
		{
			this.AddParameter( name, ParameterDirection.Input, column.Type, column.Size, paramValue );
		}

		/// <summary>
		/// Gets the value of a parameter as type string that has been passed back from a procedure in the output parameters.
		/// </summary>
		public void GetParameterValue( string name, out string output )
		{
			object obj;
			this.GetParameterValue ( name, out obj );
			// A DBNull output gives an empty string here, while a null value throws
			// NullReferenceException.
			output = obj.ToString();
		}

		/// <summary>
		/// Gets the value of a parameter as type short that has been passed back from a procedure in the output parameters.
		/// </summary>
		public void GetParameterValue( string name, out short output )
		{
			object obj;
			this.GetParameterValue ( name, out obj );
			// Unboxing needs the exact boxed type. DBNull throws InvalidCastException, and so does
			// an int value read through the long overload; the other typed overloads behave the
			// same way.
			output = (short)obj;
		}

		/// <summary>
		/// Gets the value of a parameter as type int that has been passed back from a procedure in the output parameters.
		/// </summary>
		public void GetParameterValue( string name, out int output )
		{
			object obj;
			this.GetParameterValue ( name, out obj );
			output = (int)obj;
		}

		/// <summary>
		/// Gets the value of a parameter as type long that has been passed back from a procedure in the output parameters.
		/// </summary>
		public void GetParameterValue( string name, out long output )
		{
			object obj;
			this.GetParameterValue ( name, out obj );
			output = (long)obj;
		}

		/// <summary>
		/// Gets the value of a parameter as type double that has been passed back from a procedure in the output parameters.
		/// </summary>
		public void GetParameterValue( string name, out double output )
		{
			object obj;
			this.GetParameterValue ( name, out obj );
			output = (double)obj;
		}

		/// <summary>
		/// Gets the value of a parameter as type decimal that has been passed back from a procedure in the output parameters.
		/// </summary>
		public void GetParameterValue( string name, out decimal output )
		{
			object obj;
			this.GetParameterValue ( name, out obj );
			output = (decimal)obj;
		}

		/// <summary>
		/// Gets the value of a parameter as type DateTime that has been passed back from a procedure in the output parameters.
		/// </summary>
		public void GetParameterValue( string name, out DateTime output )
		{
			object obj;
			this.GetParameterValue ( name, out obj );
			output = (DateTime)obj;
		}

		/// <summary>
		/// Gets the value of a parameter as type bool that has been passed back from a procedure in the output parameters.
		/// </summary>
		public void GetParameterValue( string name, out bool output )
		{
			object obj;
			this.GetParameterValue ( name, out obj );
			output = (bool)obj;
		}

		/// <summary>
		/// Gets the value of a parameter as type object that has been passed back from a procedure in the output parameters.
		/// </summary>
		public void GetParameterValue( string name, out object output )
		{
			// An unknown name throws IndexOutOfRangeException. Call this after the command has run
			// so that output values are filled.
			output = this._command.Parameters[name].Value;
		}

		/// <summary>
		/// Clears the command parameters.
		/// </summary>
		public void ClearParameters()
		{
			// The null checks let this run after Dispose has dropped the command and adapter, as
			// happens on a second Dispose.
			if(_command != null)
			{
				_command.Parameters.Clear();
			}
			if(_dataAdapter != null)
			{
				if(_dataAdapter.SelectCommand != null)
				{
					if(_dataAdapter.SelectCommand.Parameters.Count > 0)
					{
						_dataAdapter.SelectCommand.Parameters.Clear();
					}
				}
				if(_dataAdapter.UpdateCommand != null)
				{
					if(_dataAdapter.UpdateCommand.Parameters.Count > 0)
					{
						_dataAdapter.UpdateCommand.Parameters.Clear();
					}
				}
				if(_dataAdapter.InsertCommand != null)
				{
					if(_dataAdapter.InsertCommand.Parameters.Count > 0)
					{
						_dataAdapter.InsertCommand.Parameters.Clear();
					}
				}
				if(_dataAdapter.DeleteCommand != null)
				{
					if(_dataAdapter.DeleteCommand.Parameters.Count > 0)
					{
						_dataAdapter.DeleteCommand.Parameters.Clear();
					}
				}
			}
		}

		#region IDisposable Members

		//Implement IDisposable.
		/// <summary>
		/// Disposes the DataAccessService class and cleans up any resources used.
		/// </summary>
		public void Dispose()
		{
			try
			{
				// Inside a transaction the connection belongs to the Transaction, which closes it
				// on Commit or Rollback, so it is left open here.
				if(TransactionManager.InTransaction == false)
				{
					this._transaction = null;
					if (_connection != null)
					{
						_connection.Close();
						_connection = null;
					}
				}
				ClearParameters();
				_command = null;
				_dataAdapter = null;
				return;
			}
				
			catch
			{
				// On failure the references are still dropped before rethrowing, under the same
				// transaction rule.
				if(TransactionManager.InTransaction == false)
				{
					this._transaction = null;
					_connection = null;
				}
				_command = null;
				_dataAdapter = null;
				throw;
			}
		}

		#endregion

		/// <summary>
		/// Bind parameters from "_command" to given command object.
		/// </summary>
		private void BindParameters(SqlCommand command)
		{
			// Copies name, type, size, value and direction onto the target command.
			if (_command.Parameters.Count > 0)
			{
				SqlParameter parameter;
				foreach (SqlParameter param in _command.Parameters)
				{
					parameter = command.Parameters.Add(param.ParameterName, param.SqlDbType, param.Size);
					parameter.Value = param.Value;
					parameter.Direction = param.Direction;
				}
			}
		}

		/// <summary>
		/// Get Corresponding Data Type
		/// </summary>
		/// <param name="ptType">Data Type</param>
		/// <returns>SQL data type.</returns>
		private SqlDbType GetSqlParameterType(ParameterType ptType)
		{
			// Types not listed fall through to Int.
			SqlDbType sqlType = SqlDbType.Int;
			switch(ptType)
			{
				case ParameterType.BigInt:
					sqlType = SqlDbType.BigInt;
					break;
				case ParameterType.Binary:
					sqlType = SqlDbType.Binary;
					break;
				case ParameterType.Char:
					sqlType = SqlDbType.Char;
					break;
				case ParameterType.Currency:
					sqlType = SqlDbType.Money;
					break;
				case ParameterType.DateTime:
					sqlType = SqlDbType.DateTime;
					break;
				case ParameterType.Decimal:
					sqlType = SqlDbType.Decimal;
					break;
				case ParameterType.Double:
					// SQL Server float is double precision, so Double and Float both map to it.
					sqlType = SqlDbType.Float;
					break;
				case ParameterType.Float:
					sqlType = SqlDbType.Float;
					break;
				case ParameterType.Int:
					sqlType = SqlDbType.Int;
					break;
				case ParameterType.SmallDateTime:
					sqlType = SqlDbType.SmallDateTime;
					break;
				case ParameterType.SmallInt:
					sqlType = SqlDbType.SmallInt;
					break;
				case ParameterType.Text:
					sqlType = SqlDbType.Text;
					break;
				case ParameterType.TinyInt:
					sqlType = SqlDbType.TinyInt;
					break;
				case ParameterType.VarBinary:
				case ParameterType.Object:
					// A null Object: SQL Server converts a binary null to any column type.
					sqlType = SqlDbType.VarBinary;
					break;
				case ParameterType.VarChar:
					sqlType = SqlDbType.VarChar;
					break;
				case ParameterType.NChar:
					sqlType = SqlDbType.NChar;
					break;
				case ParameterType.NVarChar:
					sqlType = SqlDbType.NVarChar;
					break;
				case ParameterType.Boolean:
					sqlType = SqlDbType.Bit;
					break;
				case ParameterType.Image:
					sqlType = SqlDbType.Image;
					break;
				case ParameterType.NText:
					sqlType = SqlDbType.NText;
					break;
				case ParameterType.GUID:
					sqlType = SqlDbType.UniqueIdentifier;
					break;
				case ParameterType.Xml:
					sqlType = SqlDbType.Xml;
					break;
				default:
					break;
			}
			return sqlType;
		}

		/// <summary>
		/// Get and Open connection to database
		/// </summary>
		private void GetConnection()
		{
			// Within a transaction, every service using the same connection string gets the one
			// connection and transaction held by the Transaction.
			if (TransactionManager.InTransaction)
			{
				TransactedConnection tc = TransactionManager.ActiveTransaction.GetTransactedConnection(_connectionString);
				_connection = tc.Connection;
				_transaction = tc.Transaction;
			}
			else if (_connection == null)
			{
				// Outside a transaction the connection is built once and kept until Dispose.
				_connection = new SqlConnection(_connectionString.ToString());
				_transaction = null;
			}
			
			// Reopens a connection that was closed since the last call, for example by a Commit.
			if (_connection.State != ConnectionState.Open)
			{
				_connection.Open();
			}
		}

		/// <summary>
		/// Set command with the default 30 second wait time
		/// </summary>
		private void SetCommandData(SqlCommand command, CommandType statementType, string sql)
		{
			SetCommandData(command, statementType, sql, 30);
		}

		/// <summary>
		/// Set command with a user configurable wait time
		/// </summary>
		private void SetCommandData(SqlCommand command, CommandType statementType, string sql, int timeout)
		{
			command.CommandText = sql;
			command.CommandType = statementType;
			command.CommandTimeout = timeout;
			command.Connection = this._connection;
			// _transaction is null outside a transaction. Inside one, SqlClient rejects a command
			// whose Transaction is not the connection's pending one, so both are taken from the
			// same TransactedConnection.
			command.Transaction = _transaction;
		}
	}		
}
