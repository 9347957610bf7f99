/*
 * Builds SQL Server text from ADO.NET DataTable, DataColumn and DataRelation definitions and
 * applies a DataSet's shape to a live database. The statement builders only join names into
 * strings and never touch a connection. The database methods query the system catalogs and run DDL
 * through the private Execute helpers, which open a closed connection before each command.
 * CreateSchema drives the chain: for each table it checks and creates the table, then each missing
 * column, and it adds foreign keys only after all tables. Database-level checks and creation run
 * against master, either on a separate master connection or by switching the open connection there
 * and back.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Fenvolia.Exceptions;

namespace Fenvolia.cAsset.Utilities
{
	/// <summary>
	/// Generates SQL statements and maintains a SQL Server schema from DataSet definitions.
	/// </summary>
	public class SqlUtilities
	{
		/// <summary>
		/// Matches the type's full name to a SQL Server type name. Unsigned types get the signed
		/// type of the same width, so UInt32 gives int, and any unlisted type falls back to
		/// nvarchar. No length or precision is added here; callers append it.
		/// </summary>
		public static string ConvertToSqlType(Type mType)
		{
			// Desc: Convert .Net type to SQL-Server type (SQL-Express/MS Jet - also)
			switch (mType.FullName)
			{
				case "System.Boolean" :
					return "bit";
				case "System.Char" :
					return "nvarchar";
				case "System.DateTime" :
					return "datetime";
				case "System.Single" :
					return "real";
				case "System.Double" :
					return "float";
				case "System.Int16" :
					return "smallint";
				case "System.Int32" :
					return "int";
				case "System.Int64" :
					return "bigint";
				case "System.Decimal" :
					return "decimal";
				case "System.SByte" :
					return "tinyint";
				case "System.String" :
					return "nvarchar";
				case "System.UInt16" :
					return "smallint";
				case "System.UInt32" :
					return "int";
				case "System.UInt64" :
					return "bigint";
				case "System.Byte" :
					return "tinyint";
				case "System.Object" :
					return "sql_variant";
				default:
					return "nvarchar";
			}
		}

		#region Sql Generation Methods

		/// <summary>
		/// Lists every column in column order, so columns ID and Name of table Asset give SELECT
		/// ID,Name FROM Asset. Names go in unquoted, and TrimEnd drops the comma after the last
		/// column.
		/// </summary>
		public static string SqlSelectStatement(DataTable table)
		{
			// Get Columns
			string sql = "SELECT ";
			foreach (DataColumn dc in table.Columns)
				sql += dc.ColumnName + ",";
			sql = sql.TrimEnd(',');

			//Get From Table List
			sql += " FROM " + table.TableName;

			return sql;
		}

		public static string SqlInsertStatement(DataTable table)
		{
			// Setup SQL Begining
			string sql = "INSERT INTO " + table.TableName + " (";
			
			// Get Columns
			foreach (DataColumn dc in table.Columns)
				sql += dc.ColumnName + ",";
			sql = sql.TrimEnd(',');

			// SQL
			sql += ") VALUES (";

			// Get Values
			foreach (DataColumn dc in table.Columns)
				sql += "@" + dc.ColumnName + ",";
			sql = sql.TrimEnd(',');

			// End
			sql += ")";

			return sql;
		}

		public static string SqlUpdateStatement(DataTable table)
		{
			// Setup SQL Begining
			string sql = "UPDATE " + table.TableName + " SET ";

			// Insert Columns/Values
			foreach (DataColumn dc in table.Columns)
				sql += dc.ColumnName + "=@" + dc.ColumnName + ",";
			sql = sql.TrimEnd(',');

			// SQL
			sql += " WHERE ";

			// Get Criteria
			foreach (DataColumn dc in table.PrimaryKey)
				sql += dc.ColumnName + "=@" + dc.ColumnName + " AND ";
			// Cuts the five-character " AND " that the loop leaves after the last key column; this
			// runs only when the key has at least one column.
			if (table.PrimaryKey.Length > 0)
				sql = sql.Substring(0, sql.Length - 5);

			return sql;
		}

		public static string SqlDeleteStatement(DataTable table)
		{
			// Setup SQL Begining
			string sql = "DELETE FROM " + table.TableName;
			
			// SQL
			sql += " WHERE ";

			// Criteria
			foreach (DataColumn dc in table.PrimaryKey)
				sql += dc.ColumnName + "=@" + dc.ColumnName + " AND ";
			if (table.PrimaryKey.Length > 0)
				sql = sql.Substring(0, sql.Length - 5);

			return sql;
		}

		/// <summary>
		/// Produces a drop-and-recreate script as text. The existence test on sysobjects is reused
		/// for both the drop and the create guard. GO lines split the text into batches as script
		/// tools such as sqlcmd read them. A clustered key constraint named PK_ plus the table name
		/// is added when the table has a key.
		/// </summary>
		public static string SqlCreateScript(DataTable table)
		{
			string crlf = Environment.NewLine;
			string sql = "";
			string exists = "(select * from dbo.sysobjects where id = object_id(N'[dbo].[" + table.TableName + "]') and OBJECTPROPERTY(id, N'IsUserTable') = 1)";

			sql += "if exists " + exists + crlf;
			sql += "   drop table [dbo].[" + table.TableName + "]" +crlf;
			sql += "GO" + crlf + crlf;
			sql += "if not exists " + exists + crlf;
			sql += "BEGIN" + crlf;
			sql += "CREATE TABLE [dbo].[" + table.TableName + "] (" + crlf;
			foreach (DataColumn dc in table.Columns)
			{
				sql += "\t" ;
				sql += "[" + dc.ColumnName + "] ";
				sql += "[" + SqlUtilities.ConvertToSqlType(dc.DataType) + "] ";

				// Strings take their MaxLength, or 50 when MaxLength is not positive; a DataColumn
				// reports -1 when it is unset. Decimals always get precision 19 and scale 4.
				if (dc.DataType == typeof(string))
				{
					if (dc.MaxLength > 0)
						sql += "(" + dc.MaxLength.ToString() + ") ";
					else
						sql += "(50) ";
				}
				else if (dc.DataType == typeof(decimal))
					sql += "(19,4) ";

				// Every primary-key column is emitted as IDENTITY with that column's
				// AutoIncrementSeed and AutoIncrementStep, whether or not its AutoIncrement flag
				// is set. The break stops at the first match.
				foreach (DataColumn colPK in table.PrimaryKey)
				{
					if (colPK.ColumnName == dc.ColumnName)
					{	
						sql += "IDENTITY (" + colPK.AutoIncrementSeed.ToString() + "," + colPK.AutoIncrementStep.ToString() + ") ";
						break;
					}
				}

				if (!dc.AllowDBNull)
					sql += "NOT NULL ," + crlf;
				else
					sql += "NULL ," + crlf;
			}
			sql = sql.TrimEnd(',');
			sql += ") ON [PRIMARY] " + crlf;
			sql += "END" + crlf;
			sql += "GO" + crlf + crlf;
			
			// Key columns are listed in PrimaryKey order, which becomes the column order of the
			// clustered index.
			if (table.PrimaryKey.Length > 0)
			{
				string pkCols = "";
				foreach (DataColumn pkCol in table.PrimaryKey)
					pkCols += "[" + pkCol.ColumnName + "],";
				sql += "ALTER TABLE [dbo].[" + table.TableName + "] WITH NOCHECK " + crlf;
				sql += "   ADD CONSTRAINT [PK_" + table.TableName + "] PRIMARY KEY  CLUSTERED " + crlf;
				sql += "   (" + crlf;
				sql += "      " + pkCols.TrimEnd(',') + crlf;
				sql += "   ) ON [PRIMARY] " + crlf;
				sql += "GO" + crlf;
			}


			return sql;
		}
		#endregion

		#region Database Methods

		/// <summary>
		/// Tables and their columns are created before any relation, because a foreign key needs
		/// both tables and columns in place. The connection is always closed and disposed when this
		/// returns or throws, so the caller cannot reuse it. Any failure surfaces as a
		/// FenvoliaException with the cause inside.
		/// </summary>
		public static void CreateSchema(SqlConnection con, DataSet ds)
		{
			try
			{
				foreach (DataTable dt in ds.Tables)
				{
					if (!SqlUtilities.TableExists(con, dt))
					{
						SqlUtilities.CreateTable(con, dt);
					}
					// Columns are checked after the table step because CreateTable makes a table
					// holding only an int ID key. A DataColumn named ID then matches that column
					// in ColumnExists and is skipped rather than added again.
					foreach (DataColumn dc in dt.Columns)
					{
						if (!SqlUtilities.ColumnExists(con, dc))
						{
							SqlUtilities.CreateColumn(con, dc);
						}
					}
				}
				foreach (DataRelation dr in ds.Relations)
				{
					// Checking first lets a rerun against an existing schema skip constraints that
					// are already there instead of adding them twice.
					if (!SqlUtilities.RelationExists(con, dr))
					{
						SqlUtilities.CreateRelation(con, dr);
					}
				}
			}
			catch(Exception ex)
			{
				throw new FenvoliaException("An error occured attempting to create schema", ex);
			}
			finally
			{
				if(con !=null)
				{
					if(con.State == ConnectionState.Open)	
						con.Close();
					con.Dispose();
				}
			}
		
		}

		/// <summary>
		/// Counts rows in master's sysdatabases that match the connection's database name. The name
		/// is read before any switch, so the check and the restore in finally both use the original
		/// catalog.
		/// </summary>
		public static bool DatabaseExists(SqlConnection con)
		{
			bool blnDbExists=false;
			string dbName = con.Database;

			try
			{
				string strExists = "select count(name) from sysdatabases where name = @dbName";
				if (con.State == ConnectionState.Closed)
				{
					// A closed connection may name a missing database, so master is queried on its own connection
					using (SqlConnection master = SqlUtilities.CreateMasterConnection(con))
						blnDbExists = SqlUtilities.ExecuteBooleanQuery(master, strExists, new SqlParameter("@dbName", dbName));
				}
				else
				{
					// Change to Master db
					con.ChangeDatabase("master");
					// On this path the finally block switches the connection back to the original
					// database. On the closed path con never moved, its name still matches, and no
					// switch is made.
					blnDbExists = SqlUtilities.ExecuteBooleanQuery(con, strExists, new SqlParameter("@dbName", dbName));
				}
			}
			catch(Exception ex)
			{
				throw new FenvoliaException("Error determining if Database exists: " + dbName, ex);
			}
			finally
			{
				// Set back to origional DB
				if (con.Database != dbName)
					con.ChangeDatabase(dbName);			
			}

			return blnDbExists;
		}
		
		/// <summary>
		/// Opens a closed connection and leaves it open, so later calls from CreateSchema share it.
		/// The object name is built as [dbo].[name] with each ] doubled, so a table named a]b is
		/// looked up as [dbo].[a]]b]. An unknown name gives object_id NULL, which makes the count 0
		/// and the result false.
		/// </summary>
		public static bool TableExists(SqlConnection con, DataTable dt)
		{
			bool blnTableExists=false;
			try
			{
				// Check Connection
				if (con.State == ConnectionState.Closed)
					con.Open();

				// Table Exists
				string strExists = "(select count(id) from dbo.sysobjects where id = object_id(@objectName) and OBJECTPROPERTY(id, N'IsUserTable') = 1)";

				blnTableExists = SqlUtilities.ExecuteBooleanQuery(con, strExists,
					new SqlParameter("@objectName", "[dbo].[" + dt.TableName.Replace("]", "]]") + "]"));

			}
			catch(Exception ex)
			{
				throw new FenvoliaException("Error determining if table exists: " + dt.TableName + " in database: " + con.Database, ex);
			}
			return blnTableExists;
		}

		/// <summary>
		/// Matches the column name in syscolumns against the id of the user table the DataColumn
		/// belongs to. The table name goes to object_id as given, without schema or brackets, so it
		/// resolves under the connection's default schema.
		/// </summary>
		public static bool ColumnExists(SqlConnection con, DataColumn dc)
		{
			bool blnColumnExists=false;
			try
			{
				// Check Connection
				if (con.State == ConnectionState.Closed)
					con.Open();

				// Column Exists
				string strExists = "select count(name) from dbo.syscolumns where name = @columnName"
					+ " and id = (select id from dbo.sysobjects where id = object_id(@tableName"
					+ ") and OBJECTPROPERTY(id, N'IsUserTable') = 1)";

				blnColumnExists = SqlUtilities.ExecuteBooleanQuery(con, strExists,
					new SqlParameter("@columnName", dc.ColumnName),
					new SqlParameter("@tableName", dc.Table.TableName));
			}
			catch(Exception ex)
			{
				throw new FenvoliaException("Error determining if column exists: " + dc.ColumnName + " in table: " + dc.Table.TableName + " in database: " + con.Database, ex);
			}
			return blnColumnExists;
		}

		/// <summary>
		/// Only the first column of the parent and child keys is used. The query counts
		/// constraint-column rows whose constraint sits on either table and whose column is either
		/// of the two names. The relation counts as present only when that count reaches 3, so 2
		/// matching rows give false.
		/// </summary>
		public static bool RelationExists(SqlConnection con, DataRelation dr)
		{
			bool blnRelationExists=false;
			try
			{
				// Check Connection
				if (con.State == ConnectionState.Closed)
					con.Open();

				// Get Parent/Child Values
				string strParent = dr.ParentTable.TableName;
				string strChild = dr.ChildTable.TableName;
				string strParColumn = dr.ParentColumns[0].ColumnName;
				string strChildColumn = dr.ChildColumns[0].ColumnName;

				// Relation Exists
				string strExists = "";
				strExists += "SELECT count(*) ";
				strExists += "FROM INFORMATION_SCHEMA.TABLE_CONSTRAINTS AS con ";
				strExists += "\tJOIN INFORMATION_SCHEMA.CONSTRAINT_COLUMN_USAGE as col ON ";
				strExists += "\t\t(con.CONSTRAINT_NAME = col.CONSTRAINT_NAME) AND ";
				strExists += "\t\t(con.TABLE_NAME=@parentTable OR con.TABLE_NAME=@childTable) AND ";
				strExists += "\t\t(col.COLUMN_NAME=@childColumn OR col.COLUMN_NAME=@parentColumn)";

				blnRelationExists = (SqlUtilities.ExecuteScalarQuery(con, strExists,
					new SqlParameter("@parentTable", strParent),
					new SqlParameter("@childTable", strChild),
					new SqlParameter("@childColumn", strChildColumn),
					new SqlParameter("@parentColumn", strParColumn)) < 3 ? false : true);
			}
			catch(Exception ex)
			{
				throw new FenvoliaException("Error determining if constraint exists: " + dr.RelationName + " in database: " + con.Database, ex);
			}
			return blnRelationExists;
		}

		/// <summary>
		/// Creates the database named by the connection's catalog, bracketed with each ] doubled,
		/// so a]b becomes [a]]b]. The command always runs from master, and as in DatabaseExists the
		/// finally block returns an open connection to the original name.
		/// </summary>
		public static void CreateDatabase(SqlConnection con)
		{
			string dbName = con.Database;
			try
			{
				// Create DB
				string strCreate = "CREATE DATABASE [" + dbName.Replace("]", "]]") + "] ";
				if (con.State == ConnectionState.Closed)
				{
					// A closed connection cannot open on the missing database, so master gets its own connection
					using (SqlConnection master = SqlUtilities.CreateMasterConnection(con))
						SqlUtilities.ExecuteQuery(master, strCreate);
				}
				else
				{
					// Change to Master db
					con.ChangeDatabase("master");
					SqlUtilities.ExecuteQuery(con, strCreate);
				}
			}
			catch(Exception ex)
			{
				throw new FenvoliaException("Error creating database: " + dbName, ex);
			}
			finally
			{
				// Set back to origional DB
				if (con.Database != dbName)
					con.ChangeDatabase(dbName);			
			}
		}

		/// <summary>
		/// A table cannot be created without columns, so this one gets only a placeholder int ID
		/// primary key. CreateSchema then adds each DataColumn through CreateColumn.
		/// </summary>
		public static void CreateTable(SqlConnection con, DataTable dt)
		{
			try
			{
				// Create Table
				string strCreate = "";
				strCreate += "CREATE TABLE [dbo].[" + dt.TableName + "] (";
				strCreate += "\t[ID] [int] PRIMARY KEY";
				strCreate += ") ON [PRIMARY]";

				SqlUtilities.ExecuteQuery(con, strCreate);
			}
			catch(Exception ex)
			{
				throw new FenvoliaException("Error creating table: " + dt.TableName + " in database: " + con.Database, ex);
			}
		}

		/// <summary>
		/// Emits ALTER TABLE ADD with the mapped type, an optional size and a NULL or NOT NULL
		/// clause. A size is added only for non-primitive types with a positive MaxLength, so a
		/// string column with MaxLength 100 becomes nvarchar(100). A decimal column keeps MaxLength
		/// -1 by default and so reaches the (19,4) branch.
		/// </summary>
		public static void CreateColumn(SqlConnection con, DataColumn dc)
		{
			try
			{
				// Add Column
				string strCreate = "";
				strCreate += "ALTER TABLE [dbo].[" + dc.Table.TableName + "] ";
				strCreate += "ADD [" + dc.ColumnName + "] ";
				strCreate += SqlUtilities.ConvertToSqlType(dc.DataType);

				// Length
				if (!dc.DataType.IsPrimitive && dc.MaxLength > 0 )
					strCreate += "(" + dc.MaxLength.ToString() + ") ";
				// Precision and scale of the asset schema's decimal columns; plain decimal has scale 0
				else if (dc.DataType == typeof(decimal))
					strCreate += "(19,4) ";

				// Nullable
				if (!dc.AllowDBNull)
					strCreate += " NOT";
				strCreate += " NULL";

				// Execute
				SqlUtilities.ExecuteQuery(con, strCreate);
			}
			catch(Exception ex)
			{
				throw new FenvoliaException("Error creating column: " + dc.ColumnName + " in table: " + dc.Table.TableName + " in database: " + con.Database, ex);
			}
		}

		/// <summary>
		/// Adds a foreign key named after the DataRelation on the child's first key column,
		/// referencing the parent's first key column. Relations over several columns are reduced to
		/// that first pair. Only a Cascade delete rule is carried over; any other rule leaves the
		/// constraint without an ON DELETE clause.
		/// </summary>
		public static void CreateRelation(SqlConnection con, DataRelation dr)
		{
			try
			{
				// Get Parent/Child Values
				string strParent = dr.ParentTable.TableName;
				string strChild = dr.ChildTable.TableName;
				string strParColumn = dr.ParentColumns[0].ColumnName;
				string strChildColumn = dr.ChildColumns[0].ColumnName;

				// Add Constraint
				string strCreate = "";
				strCreate += "ALTER TABLE [dbo].[" + strChild + "] ADD ";
				strCreate += "CONSTRAINT [" + dr.RelationName + "] FOREIGN KEY ";
				strCreate += "("; 
				strCreate += "   [" + strChildColumn + "]";
				strCreate += ") REFERENCES [dbo].[" + strParent + "] (";
				strCreate += "   [" + strParColumn + "]";
				strCreate += ") ";
    
				// Note:
				// There a no UpdateRules in SQLServer (You had to write a Trigger or StoreProc)
				if (dr.ChildKeyConstraint.DeleteRule == Rule.Cascade)
					strCreate += "ON DELETE CASCADE";

				// Execute
				SqlUtilities.ExecuteQuery(con, strCreate);

			}
			catch(Exception ex)
			{
				throw new FenvoliaException("Error creating relationship: " + dr.RelationName + " in database: " + con.Database, ex);
			}
		}
		#endregion

		#region Query Methods

		/// <summary>
		/// Copies the whole connection string, credentials included, and changes only Initial
		/// Catalog to master. The new connection is returned closed, and the caller owns and
		/// disposes it.
		/// </summary>
		private static SqlConnection CreateMasterConnection(SqlConnection con)
		{
			SqlConnectionStringBuilder csb = new SqlConnectionStringBuilder(con.ConnectionString);
			csb.InitialCatalog = "master";
			return new SqlConnection(csb.ConnectionString);
		}

		/// <summary>
		/// Opens a closed connection and leaves it open afterwards, so the caller decides when it
		/// closes.
		/// </summary>
		private static void ExecuteQuery(SqlConnection con, string sql)
		{
			if (con.State == ConnectionState.Closed)
				con.Open();
			SqlCommand cmd = new SqlCommand(sql);
			cmd.Connection = con;
			cmd.ExecuteNonQuery();
			cmd.Dispose();
		}

		private static int ExecuteScalarQuery(SqlConnection con, string sql, params SqlParameter[] parameters)
		{
			if (con.State == ConnectionState.Closed)
				con.Open();
			SqlCommand cmd = new SqlCommand(sql);
			cmd.Connection = con;
			if (parameters != null)
				cmd.Parameters.AddRange(parameters);
			// The direct cast needs the query to return an int, which count() does in SQL Server.
			int iResult = (int)cmd.ExecuteScalar();
			cmd.Dispose();

			return iResult;	
		}

		private static bool ExecuteBooleanQuery(SqlConnection con, string sql, params SqlParameter[] parameters)
		{
			// Any positive count is true, so several matching rows still give true, while 0 gives
			// false.
			int iResult = SqlUtilities.ExecuteScalarQuery(con, sql, parameters);
			return (iResult <= 0 ? false : true);		
		}
		#endregion
	}
}
