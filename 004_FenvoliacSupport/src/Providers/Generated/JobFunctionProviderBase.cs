/*
 * Maps JobFunction entities to and from the JOB_FUNCTIONS table by building SQL text at run time
 * and running it through the shared DataAccessService. Each method adds named parameters to that
 * service, executes, and clears the parameters in a finally block, so parameters must be added
 * before the statement that uses them runs. Reads go from Get or Fill through Load to GetReader
 * and GetSelectStatement, and then LoadFromReader copies in only the columns that
 * GetColumnsToSelect chose. Insert and Update write only the fields their load span marks dirty.
 * Every statement except the duplicate lookup is retried once when it fails with SQL Server error
 * 1205, the deadlock-victim error.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using Fenvolia.Data.Access;
using Fenvolia.Exceptions;
using Fenvolia.LoggingManagement;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.Generated;

namespace Fenvolia.cSupport.Providers.Generated
{
	/// <summary>
	/// Provider base for the JobFunction Entity
	/// </summary>
	internal abstract class JobFunctionProviderBase : ProviderBase
	{
		#region DataDefinitions

		/// <summary>
		/// Definitions of the data elements of the JOB_FUNCTIONS table.
		/// </summary>
		internal class DataDefinitionsBase
		{
			/// <summary>
			/// Name of the table these definitions are meant for.
			/// </summary>
			public const string Table = "JOB_FUNCTIONS";

			/// <summary>
			/// ColumnInfo for the JOB_FUNCTIONS table ID column.
			/// </summary>
			public static readonly ColumnInfo IdentifierColumn = new ColumnInfo("ID", ParameterType.Integer);

			/// <summary>
			/// ColumnInfo for the JOB_FUNCTIONS table NAME column.
			/// </summary>
			public static readonly ColumnInfo NameColumn = new ColumnInfo("NAME", ParameterType.String, 50);

			/// <summary>
			/// ColumnInfo for the JOB_FUNCTIONS table PENDING_DELETION column.
			/// </summary>
			public static readonly ColumnInfo PendingDeletionColumn = new ColumnInfo("PENDING_DELETION", ParameterType.Boolean, 1);

			/// <summary>
			/// Turns a property-based expression, such as a sort or where term, into column form by
			/// prefixing the table alias, or the table name when no alias is given. A name matches
			/// only exactly or when followed by a space, as with a direction suffix, so "Name DESC"
			/// with a null alias becomes "JOB_FUNCTIONS.NAME DESC". Any other input, including a
			/// lowercase name, raises NotSupportedException. Replace swaps every occurrence of the
			/// matched name in the string, not only the leading one.
			/// </summary>
			public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
			{
				if (string.IsNullOrEmpty(tableAlias))
					tableAlias = Table;

				string tableAliasPrefix = tableAlias + ".";

				if (valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier "))
					return valueContainingPropertyName.Replace("Identifier", tableAliasPrefix + Identifier);

				if (valueContainingPropertyName.Equals("Name") || valueContainingPropertyName.StartsWith("Name "))
					return valueContainingPropertyName.Replace("Name", tableAliasPrefix + Name);

				if (valueContainingPropertyName.Equals("PendingDeletion") || valueContainingPropertyName.StartsWith("PendingDeletion "))
					return valueContainingPropertyName.Replace("PendingDeletion", tableAliasPrefix + PendingDeletion);

				throw new NotSupportedException(string.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
			}

			/// <summary>
			/// Name of the Identifier column.
			/// </summary>
			public const string Identifier = "ID";

			/// <summary>
			/// Name of the Name column.
			/// </summary>
			public const string Name = "NAME";

			/// <summary>
			/// Name of the PendingDeletion column.
			/// </summary>
			public const string PendingDeletion = "PENDING_DELETION";
		}

		#endregion DataDefinitions

		/// <param name="identifier">Identifier that identifies the JobFunction object to load</param>
		/// <param name="loadSpan">JobFunctionLoadSpan that defines how the object is to be loaded</param>
		/// <returns>DataTransferObjects.JobFunction instance loaded with the data from the database.</returns>
		internal virtual JobFunction Get(int identifier, JobFunctionLoadSpan loadSpan)
		{
			// Validation runs before the entity is built, so a bad identifier or span fails
			// without touching the database. The new JobFunction carries the span that decides
			// which columns are selected, and a missing row surfaces as EntryNotFoundException
			// from Load rather than as a null result.
			this.ValidateIdentifier(identifier);
			this.ValidateLoadSpan(loadSpan, "loadSpan");
			JobFunction jobFunction = new JobFunction(identifier, loadSpan);
			return this.Load(jobFunction);
		}

		/// <param name="jobFunction">JobFunction object to be re-loaded with the data from the database.</param>
		internal virtual void Fill(JobFunctionBase jobFunction)
		{
			// Reloads the given instance in place using its own identifier and load span, and the
			// returned reference is discarded. Properties marked dirty keep their unsaved values
			// because LoadFromReader skips them.
			this.Load(jobFunction);
		}

		/// <summary>
		/// Inserts a new JobFunction record into the database.
		/// </summary>
		/// <param name="jobFunction">JobFunction object to be inserted into the database.</param>
		internal virtual void Insert(JobFunction jobFunction)
		{
			// Public entry point that allows one retry after a deadlock.
			this.Insert(jobFunction, true);
		}

		/// <param name="jobFunction">JobFunction object to be inserted into the database.</param>
		/// <remarks>
		/// This method set the Identifier field of the jobFunction object.
		/// </remarks>
		private void Insert(JobFunction jobFunction, bool reTryOnSqlException)
		{
			this.ValidateEntity(jobFunction, "jobFunction", false);
			this.ValidateLoadSpan(jobFunction.LoadSpan, "jobFunction.LoadSpan");

			int returnValue = 0;

			try
			{
				StringBuilder sql = new StringBuilder(
					"INSERT INTO JOB_FUNCTIONS");

				// With no dirty fields the statement becomes INSERT INTO JOB_FUNCTIONS DEFAULT
				// VALUES, so the database fills every column. Otherwise a column list and a
				// matching VALUES list are built in step, one entry per dirty field. With only
				// Name dirty the text reads INSERT INTO JOB_FUNCTIONS ([NAME]) VALUES (@Name).
				if (jobFunction.LoadSpan.IsDirty)
				{
					sql.Append(" (");

					StringBuilder valuesStatement = new StringBuilder(" VALUES (");

					if (jobFunction.LoadSpan.Name.State == LoadSpanState.Dirty)
					{
						// A null Name is sent as DBNull.Value so that the column is written as SQL
						// NULL.
						if (jobFunction.Name == null)
						{
							DataAccessService.AddParameter("@Name", DataDefinitionsBase.NameColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@Name", DataDefinitionsBase.NameColumn, jobFunction.Name);
						}

						sql.AppendFormat("[{0}],", DataDefinitionsBase.Name);

						valuesStatement.Append("@Name,");
					}
					if (jobFunction.LoadSpan.PendingDeletion.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@PendingDeletion", DataDefinitionsBase.PendingDeletionColumn, jobFunction.PendingDeletion);

						sql.AppendFormat("[{0}],", DataDefinitionsBase.PendingDeletion);

						valuesStatement.Append("@PendingDeletion,");
					}
					// Every column and value entry ends with a comma, and removing the last
					// character drops the trailing one before the closing parentheses.
					sql.Remove(sql.Length - 1, 1);

					valuesStatement.Remove(valuesStatement.Length - 1, 1);
					valuesStatement.Append(")");

					sql.Append(")");

					sql.Append(valuesStatement.ToString());
				}
				else
				{
					sql.Append(" DEFAULT VALUES");
				}

				// @identifier is an output parameter. Appending SET @identifier = SCOPE_IDENTITY()
				// to the same batch reads back the identity value this insert generated in this
				// scope, and that value is fetched after Execute.
				DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Integer, 4);

				sql.Append(" SET @identifier = SCOPE_IDENTITY()");

				DataAccessService.Execute(CommandType.Text, sql.ToString());

				DataAccessService.GetParameterValue("@identifier", out returnValue);
			}
			catch (System.Data.SqlClient.SqlException ex)
			{
				// Only error 1205 is retried, and only on the first attempt; the nested call
				// passes false, so a second failure is rethrown. Parameters are cleared first
				// because the nested call adds them again. The return skips SetIdentifier below,
				// since the nested call has already set the identifier and returnValue here is
				// still 0.
				if (reTryOnSqlException && ex.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}", System.Environment.NewLine, Fenvolia.Exceptions.ExceptionManager.BuildMessage(ex)), LogEntryLevel.Warning);
					DataAccessService.ClearParameters();
					this.Insert(jobFunction, false);
					return;
				}
				else
				{
					throw;
				}
			}
			finally
			{
				DataAccessService.ClearParameters();
			}

			// Reached only after a successful execution, so the entity receives its database
			// identifier only when the row was written.
			jobFunction.SetIdentifier(returnValue);
		}


		/// <summary>
		/// Updates an existing JobFunction record in the database.
		/// </summary>
		/// <param name="jobFunction">JobFunction object to be updated in the database.</param>
		internal virtual void Update(JobFunction jobFunction)
		{
			// Public entry point that allows one retry after a deadlock.
			this.Update(jobFunction, true);
		}

		/// <param name="jobFunction">JobFunction object to be updated in the database.</param>
		private void Update(JobFunction jobFunction, bool reTryOnSqlException)
		{
			this.ValidateEntity(jobFunction, "jobFunction");
			this.ValidateLoadSpan(jobFunction.LoadSpan, "jobFunction.LoadSpan");

			// Nothing is sent when no base field is dirty, so an unchanged entity costs no round
			// trip.
			if (!jobFunction.LoadSpan.IsBaseDirty)
				return;

			StringBuilder updateClause = new StringBuilder("UPDATE JOB_FUNCTIONS SET ");

			try
			{
				if (jobFunction.LoadSpan.Name.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@Name", DataDefinitionsBase.NameColumn, jobFunction.Name);

					// Each dirty field adds a "[COLUMN] = @Param," fragment. With both fields
					// dirty, and after the trailing comma is removed, the statement reads UPDATE
					// JOB_FUNCTIONS SET [NAME] = @Name,[PENDING_DELETION] = @PendingDeletion WHERE
					// ID = @identifier.
					updateClause.AppendFormat("[{0}]{1}", DataDefinitionsBase.Name, " = @Name,");
				}
				if (jobFunction.LoadSpan.PendingDeletion.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@PendingDeletion", DataDefinitionsBase.PendingDeletionColumn, jobFunction.PendingDeletion);

					updateClause.AppendFormat("[{0}]{1}", DataDefinitionsBase.PendingDeletion, " = @PendingDeletion,");
				}
				updateClause.Remove(updateClause.Length - 1, 1);

				updateClause.Append(" WHERE ID = @identifier");

				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, jobFunction.Identifier);

				DataAccessService.Execute(CommandType.Text, updateClause.ToString());
			}
			catch (System.Data.SqlClient.SqlException ex)
			{
				// Uses the same single retry as Insert: the flag is false in the nested call, and
				// parameters are cleared because that call adds them again.
				if (reTryOnSqlException && ex.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}", System.Environment.NewLine, Fenvolia.Exceptions.ExceptionManager.BuildMessage(ex)), LogEntryLevel.Warning);
					DataAccessService.ClearParameters();
					this.Update(jobFunction, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}


		protected JobFunction Load(JobFunctionBase jobFunction)
		{
			this.ValidateEntity(jobFunction, "jobFunction");

			EntityQuery query = new EntityQuery();

			query.CustomWhereCondition = string.Format("{0}.{1} = @identifier", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			try
			{
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, jobFunction.Identifier);

				return this.Load(jobFunction, query);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// Entry point that allows one deadlock retry.
		/// </summary>
		protected JobFunction Load(JobFunctionBase jobFunction, EntityQuery entityQuery)
		{
			return this.Load(jobFunction, entityQuery, true);
		}

		/// <summary>
		/// Reads the first row of the query into the given instance, which must actually be a
		/// JobFunction because it is cast before loading. When no row comes back, this throws
		/// EntryNotFoundException tagged with the identifier instead of returning null. Any rows
		/// after the first are ignored.
		/// </summary>
		private JobFunction Load(JobFunctionBase jobFunction, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			this.ValidateEntity(jobFunction, "jobFunction");

			IDataReader reader = null;

			try
			{
				reader = this.GetReader(jobFunction.LoadSpan, entityQuery);

				if (reader != null && reader.Read())
				{
					return this.LoadFromReader((JobFunction)jobFunction, reader);
				}
				else
				{
					EntryNotFoundException ex =
						new EntryNotFoundException("No entry was found for the supplied Identifier.");

					ex.AdditionalInformation.Add("Identifier", jobFunction.Identifier.ToString());

					throw ex;
				}
			}
			catch (System.Data.SqlClient.SqlException ex)
			{
				if (reTryOnSqlException && ex.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", System.Environment.NewLine, Fenvolia.Exceptions.ExceptionManager.BuildMessage(ex)), LogEntryLevel.Warning);
					// The reader from the failed attempt is closed before the retry opens a new
					// one.
					if (reader != null)
					{
						reader.Close();
					}
					return this.Load(jobFunction, entityQuery, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				if (reader != null)
				{
					reader.Close();
				}
			}
		}

		/// <summary>
		/// Unlike the entity overload, this builds a new JobFunction from the ID column of the
		/// first row, and it returns null when the query yields nothing.
		/// </summary>
		protected JobFunction Load(JobFunctionLoadSpan loadSpan, EntityQuery entityQuery)
		{
			return this.Load(loadSpan, entityQuery, true);
		}

		private JobFunction Load(JobFunctionLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;

			try
			{
				reader = this.GetReader(loadSpan, entityQuery);

				if (reader != null && reader.Read())
				{
					return this.LoadFromReader(new JobFunction(DataAccessHelper.GetValueFromReader(reader, "ID", 0), loadSpan), reader);
				}
				else
				{
					return null;
				}
			}
			catch (System.Data.SqlClient.SqlException ex)
			{
				if (reTryOnSqlException && ex.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", System.Environment.NewLine, Fenvolia.Exceptions.ExceptionManager.BuildMessage(ex)), LogEntryLevel.Warning);
					if (reader != null)
					{
						reader.Close();
					}
					return this.Load(loadSpan, entityQuery, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				if (reader != null)
				{
					reader.Close();
				}
			}
		}

		/// <param name="entityQuery">Class containing information dynamically appended to Query.</param>
		protected virtual JobFunctionCollection LoadCollection(JobFunctionLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// Uses the query's SqlTimeout when a query is given and 30 otherwise, and passes that
			// value down as the command timeout.
			if (entityQuery != null)
			{
				return this.LoadCollection(loadSpan, entityQuery, entityQuery.SqlTimeout);
			}
			else
			{
				return this.LoadCollection(loadSpan, entityQuery, 30);
			}
		}

		/// <param name="entityQuery">Class containing information dynamically appended to Query.</param>
		protected virtual JobFunctionCollection LoadCollection(JobFunctionLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			return this.LoadCollection(loadSpan, entityQuery, commandTimeout, true);
		}

		/// <param name="entityQuery">Class containing information dynamically appended to Query.</param>
		private JobFunctionCollection LoadCollection(JobFunctionLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;

			// The collection is created before querying, so an empty result returns an empty
			// collection rather than null.
			JobFunctionCollection resultCollection = new JobFunctionCollection();

			try
			{
				reader = this.GetReader(loadSpan, entityQuery, commandTimeout);

				if (reader != null && reader.Read())
				{
					// IsLoading stays set while rows are added and is reset after the last one.
					// Each row produces a new JobFunction built from its ID column and filled from
					// the same reader position.
					resultCollection.IsLoading = true;

					JobFunction jobFunction = null;

					do
					{
						jobFunction = new JobFunction(DataAccessHelper.GetValueFromReader(reader, "ID", 0), loadSpan);

						resultCollection.Add(
							this.LoadFromReader(jobFunction, reader));
					}
					while (reader.Read());

					resultCollection.IsLoading = false;
				}

				return resultCollection;
			}
			catch (System.Data.SqlClient.SqlException ex)
			{
				if (reTryOnSqlException && ex.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", System.Environment.NewLine, Fenvolia.Exceptions.ExceptionManager.BuildMessage(ex)), LogEntryLevel.Warning);
					if (reader != null)
					{
						reader.Close();
					}
					return this.LoadCollection(loadSpan, entityQuery, commandTimeout, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				if (reader != null)
				{
					reader.Close();
				}
			}
		}

		/// <param name="entityQuery">Class containing information dynamically appended to Query.</param>
		internal int GetCollectionCount(EntityQuery entityQuery, bool includePendingDeletion)
		{
			// Chooses the timeout the same way as LoadCollection: the query's SqlTimeout, or 30
			// when there is no query.
			if (entityQuery != null)
			{
				return this.GetCollectionCount(entityQuery, includePendingDeletion, entityQuery.SqlTimeout);
			}
			else
			{
				return this.GetCollectionCount(entityQuery, includePendingDeletion, 30);
			}
		}

		/// <param name="entityQuery">Class containing information dynamically appended to Query.</param>
		internal int GetCollectionCount(EntityQuery entityQuery, bool includePendingDeletion, int commandTimeout)
		{
			return this.GetCollectionCount(entityQuery, includePendingDeletion, commandTimeout, true);
		}

		/// <param name="entityQuery">Class containing information dynamically appended to Query.</param>
		private int GetCollectionCount(EntityQuery entityQuery, bool includePendingDeletion, int commandTimeout, bool reTryOnSqlException)
		{
			StringBuilder sql = new StringBuilder();

			// Counts IDs in JOB_FUNCTIONS, and any filter, join and where clause are appended
			// afterward.
			sql.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			// To exclude rows flagged for deletion, PENDING_DELETION != 1 goes into the caller's
			// EntityQuery when one exists, joined with AND to any existing condition. This changes
			// that object for later use. Without a query the filter is written as a plain WHERE
			// clause.
			if(!includePendingDeletion)
			{
				if(entityQuery != null)
				{
					if (!string.IsNullOrEmpty(entityQuery.CustomWhereCondition))
						entityQuery.CustomWhereCondition += " AND";
					entityQuery.CustomWhereCondition += string.Format(" {0}.{1} != 1 ", DataDefinitionsBase.Table, DataDefinitionsBase.PendingDeletion);
				}
				else
					sql.AppendFormat(" WHERE {0}.{1} != 1 ", DataDefinitionsBase.Table, DataDefinitionsBase.PendingDeletion);
			}

			if (entityQuery != null)
			{
				sql.Append(entityQuery.GetJoinStatement(null));
				sql.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
			}

			try
			{
				// The scalar result is cast directly to int, since COUNT returns an int in SQL
				// Server.
				return ((int)DataAccessService.ExecuteScalar(CommandType.Text, sql.ToString(), commandTimeout));
			}
			catch (System.Data.SqlClient.SqlException ex)
			{
				if (reTryOnSqlException && ex.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", System.Environment.NewLine, Fenvolia.Exceptions.ExceptionManager.BuildMessage(ex)), LogEntryLevel.Warning);
					return this.GetCollectionCount(entityQuery, includePendingDeletion, commandTimeout, false);
				}
				else
				{
					throw;
				}
			}
		}

		/// <summary>
		/// Applies a fixed timeout of 30.
		/// </summary>
		protected IDataReader GetReader(JobFunctionLoadSpan loadSpan, EntityQuery entityQuery)
		{
			return this.GetReader(loadSpan, entityQuery, 30);
		}

		protected IDataReader GetReader(JobFunctionLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;

			string sql = this.GetSelectStatement(loadSpan, entityQuery);

			// The open reader is returned to the caller, who owns it and must close it. Every
			// caller in this class closes it in a finally block.
			DataAccessService.Execute(CommandType.Text, sql, out reader, commandTimeout);

			return reader;
		}


		/// <summary>
		/// Copies columns into the entity only when the span asks for properties at all.
		/// SetLoadingStatus brackets the assignments, and fields already dirty are skipped so
		/// unsaved edits survive a reload. The conditions match GetColumnsToSelect, so each column
		/// read here was selected. string.Empty and false are the fallback values handed to the
		/// reader helper.
		/// </summary>
		protected JobFunction LoadFromReader(JobFunction jobFunction, IDataReader reader)
		{
			this.ValidateEntity(jobFunction, "jobFunction");

			if (jobFunction.LoadSpan.LoadProperties)
			{
				jobFunction.SetLoadingStatus(true);

				if (jobFunction.LoadSpan.Name.Load && jobFunction.LoadSpan.Name.State != LoadSpanState.Dirty)
				{
					jobFunction.Name = DataAccessHelper.GetValueFromReader(reader, "NAME", string.Empty);
				}
				if (jobFunction.LoadSpan.PendingDeletion.Load && jobFunction.LoadSpan.PendingDeletion.State != LoadSpanState.Dirty)
				{
					jobFunction.PendingDeletion = DataAccessHelper.GetValueFromReader(reader, "PENDING_DELETION", false);
				}
				jobFunction.SetLoadingStatus(false);
			}
			return jobFunction;
		}


		/// <param name="entityQuery">Class containing information dynamically appended to Query.</param>
		protected string GetSelectStatement(JobFunctionLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// Builds SELECT columns FROM JOB_FUNCTIONS, followed by any joins and the resolved
			// where clause. Without paging, a sort expression becomes ORDER BY. With paging, the
			// inner query adds ROW_NUMBER() ordered by the sort expression or by ID, and an outer
			// query wraps it to keep one page.
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			StringBuilder sql = new StringBuilder("SELECT ");

			string columns = this.GetColumnsToSelect(loadSpan);

			sql.Append(columns);

			// if using paging, then add paging statment
			if(entityQuery != null && entityQuery.EnablePaging)
			{
				sql.Append(", ROW_NUMBER() OVER(ORDER BY ");

				if(string.IsNullOrEmpty(entityQuery.SortExpression))
				{
					sql.Append(
						string.Format("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier));
				}
				else
				{
					sql.Append(
						entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
				}

				sql.Append(") as RowNum");
			}

			sql.AppendFormat(" FROM {0} ", DataDefinitionsBase.Table);

			if (entityQuery != null)
			{
				sql.Append(entityQuery.GetJoinStatement(null));
				sql.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
			}

			// ORDER BY is left out when paging, because the outer query orders by RowNum instead.
			if(entityQuery != null && !string.IsNullOrEmpty(entityQuery.SortExpression) && !entityQuery.EnablePaging)
				sql.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));

			// build paging statement
			if(entityQuery != null && entityQuery.EnablePaging)
			{
				// The wrapper reuses the column list with its JOB_FUNCTIONS. prefixes, which works
				// because the derived table is aliased as JOB_FUNCTIONS. StartRowIndex is
				// zero-based, so StartRowIndex 20 and MaximumRows 10 give RowNum BETWEEN 21 AND
				// 30.
				sql.Insert(0, string.Format("SELECT {0} FROM (", columns));
				sql.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", DataDefinitionsBase.Table, (entityQuery.StartRowIndex + 1).ToString(), (entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
			}

			return sql.ToString();
		}

		/// <summary>
		/// ID is always selected because the row loaders read it to construct each entity. Other
		/// columns are added only when the span loads them and they are not dirty. For example,
		/// with Name loaded and PendingDeletion not loaded, the result is JOB_FUNCTIONS.ID,
		/// JOB_FUNCTIONS.[NAME].
		/// </summary>
		protected string GetColumnsToSelect(JobFunctionLoadSpan loadSpan)
		{
			StringBuilder sqlColumns = new StringBuilder();

			sqlColumns.AppendFormat("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			if (loadSpan.Name.Load && loadSpan.Name.State != LoadSpanState.Dirty)
			{
				sqlColumns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Name);
			}
			if (loadSpan.PendingDeletion.Load && loadSpan.PendingDeletion.State != LoadSpanState.Dirty)
			{
				sqlColumns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.PendingDeletion);
			}
			return sqlColumns.ToString();
		}

		/// <param name="loadSpan">JobFunctionLoadSpan that defines how the object is to be loaded</param>
		/// <returns>DataTransferObjects.JobFunction instance loaded with the data from the database.</returns>
		internal virtual JobFunction GetDuplicateEntity(JobFunction jobFunction, JobFunctionLoadSpan loadSpan)
		{
			// Looks for a different row with the same name, compared case-insensitively with LOWER
			// on both sides, and ignores rows flagged for deletion. Returns the first such entity
			// loaded with the given span, or null when no other row has that name.
			this.ValidateEntity(jobFunction, "jobFunction", false);
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			StringBuilder customWhereClause = new StringBuilder();
			customWhereClause.Append("ID");
			customWhereClause.Append(" != @identifier ");

			try
			{
				// Both parameters must be added before GetReader executes the statement that
				// refers to them. The finally block clears them and closes the reader.
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, jobFunction.Identifier);
				DataAccessService.AddParameter("@Name", DataDefinitionsBase.NameColumn, jobFunction.Name);

				customWhereClause.Append(" AND LOWER(");
				customWhereClause.AppendFormat("[{0}]", DataDefinitionsBase.Name);
				customWhereClause.Append(") = LOWER(@Name)");
				customWhereClause.AppendFormat(" AND {0} != 1", DataDefinitionsBase.PendingDeletion);

				EntityQuery entityQuery = new EntityQuery();
				entityQuery.CustomWhereCondition = customWhereClause.ToString();
				reader = this.GetReader(loadSpan, entityQuery);

				if (reader != null && reader.Read())
				{
					JobFunction loadedEntity = new JobFunction(DataAccessHelper.GetValueFromReader(reader, "ID", 0), loadSpan);
					return this.LoadFromReader(loadedEntity, reader);
				}
				return null;
			}
			finally
			{
				DataAccessService.ClearParameters();
				if (reader != null)
				{
					reader.Close();
				}
			}
		}
	}
}
