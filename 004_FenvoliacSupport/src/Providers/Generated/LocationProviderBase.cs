using System;
using System.Data;
using System.Text;
using System.Collections.Generic;

using Fenvolia.Data.Access;
using Fenvolia.LoggingManagement;
using Fenvolia.Exceptions;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.Collections;

namespace Fenvolia.cSupport.Providers.Generated
{
	/// <summary>
	/// Base class which handles low-level communications with the Database.
	/// </summary>
	internal abstract class LocationProviderBase : ProviderBase
	{

		#region Data Definitions
		internal class DataDefinitionsBase
		{
			public static readonly ColumnInfo IdentifierColumn = new ColumnInfo(Identifier, ParameterType.Int32);
			public static readonly ColumnInfo NameColumn = new ColumnInfo(Name, ParameterType.String, 255);
			public static readonly ColumnInfo PendingDeletionColumn = new ColumnInfo(PendingDeletion, ParameterType.Boolean, 1);

			public const string Table = "LOCATIONS";
			public const string Identifier = "ID";
			public const string Name = "LOCATION_NAME";
			public const string PendingDeletion = "PENDING_DELETION";

			/// <summary>
			/// Resolves a specified property name to the fully qualified property name.
			/// </summary>
			/// <param name="valueContainingPropertyName">The value containing the property name.</param>
			/// <param name="tableAlias">The table that property belongs to.</param>
			/// <returns>The value containing the fully qualified property name.</returns>
			public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
			{
				// Default to standard table reference if not defined.
				if (string.IsNullOrEmpty(tableAlias)) { tableAlias = Table; }

				// Prefix with a '.'.
				string tableReferenceAlias = tableAlias + ".";

				// Matches the bare property name, or the name followed by a space. Sort text such
				// as "Name DESC" becomes "LOCATIONS.LOCATION_NAME DESC", or "l.LOCATION_NAME DESC"
				// with alias "l". Replace swaps every occurrence of the name in the value.
				if (valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier "))
				{
					return valueContainingPropertyName.Replace("Identifier", tableReferenceAlias + Identifier);
				}

				if (valueContainingPropertyName.Equals("Name") || valueContainingPropertyName.StartsWith("Name "))
				{
					return valueContainingPropertyName.Replace("Name", tableReferenceAlias + Name);
				}

				if (valueContainingPropertyName.Equals("PendingDeletion") || valueContainingPropertyName.StartsWith("PendingDeletion "))
				{
					return valueContainingPropertyName.Replace("PendingDeletion", tableReferenceAlias + PendingDeletion);
				}

				// Any other value, including an unknown property or a name joined to other text
				// without a space, is rejected.
				throw new NotSupportedException(string.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
			}
		}
		#endregion

		#region Public Methods

		/// <summary>
		/// Loading by ID throws EntryNotFoundException when no row matches; it never returns null.
		/// </summary>
		internal virtual Location Get(int identifier, LocationLoadSpan loadSpan)
		{
			this.ValidateIdentifier(identifier);
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			Location location = new Location(identifier, loadSpan);
			return this.Load(location);
		}


		#endregion

		#region CRUD

		internal virtual void Fill(Entities.Generated.LocationBase location)
		{
			this.Load(location);
		}

		/// <summary>
		/// Saves a new instance of the <see cref="Location" /> class to the database.
		/// </summary>
		/// <param name="location">The <see cref="Location" /> entity instance.</param>
		/// <remarks>This method will automatically create a new instance of the <see cref="Location"/> class.  For internal use.</remarks>
		internal virtual void Insert(Location location)
		{
			this.Insert(location, true);
		}

		/// <summary>
		/// reTryOnSqlException is true only on the first call and the retry passes false, so a
		/// deadlock is retried at most once.
		/// </summary>
		private void Insert(Location location, bool reTryOnSqlException)
		{
			this.ValidateEntity(location, "location", false);
			this.ValidateLoadSpan(location.LoadSpan, "location.LoadSpan");

			int identifier = 0;

			try
			{
				StringBuilder statement = new StringBuilder("INSERT INTO " + DataDefinitionsBase.Table);

				// With nothing dirty the row is inserted with DEFAULT VALUES. Example with both
				// properties dirty: INSERT INTO LOCATIONS ([LOCATION_NAME],[PENDING_DELETION])
				// VALUES (@Name,@PendingDeletion) SET @identifier = SCOPE_IDENTITY().
				if (location.LoadSpan.IsDirty)
				{
					#region Build INSERT

					statement.Append(" (");
					StringBuilder valuesClause = new StringBuilder(" VALUES (");


					// Name
					if (location.LoadSpan.Name.State == LoadSpanState.Dirty)
					{
						// A null name is sent as DBNull, so the column is written as NULL.
						if (location.Name == null)
						{
							DataAccessService.AddParameter("@Name", DataDefinitionsBase.NameColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@Name", DataDefinitionsBase.NameColumn, location.Name);
						}
						
						statement.AppendFormat("[{0}],", DataDefinitionsBase.Name.Replace(DataDefinitionsBase.Table + ".", ""));
						valuesClause.Append("@Name,");
					}

					// PendingDeletion
					if (location.LoadSpan.PendingDeletion.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@PendingDeletion", DataDefinitionsBase.PendingDeletionColumn, location.PendingDeletion);
						statement.AppendFormat("[{0}],", DataDefinitionsBase.PendingDeletion.Replace(DataDefinitionsBase.Table + ".", ""));
						valuesClause.Append("@PendingDeletion,");
					}
					

					// remove unused commas
					statement.Remove(statement.Length - 1, 1);
					valuesClause.Remove(valuesClause.Length - 1, 1);
					
					// append values to main query and close parenthesis
					valuesClause.Append(")");
					statement.Append(")");
					statement.Append(valuesClause.ToString());

					#endregion
				}
				else
				{
					statement.Append(" DEFAULT VALUES");
				}

				// This output parameter, 4 bytes for an Int32, carries the new ID back after
				// Execute.
				DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Int32, 4);
				// SCOPE_IDENTITY returns only the identity created in this statement's scope, so
				// identities produced by triggers on LOCATIONS are not picked up.
				statement.Append(" SET @identifier = SCOPE_IDENTITY()");
				DataAccessService.Execute(CommandType.Text, statement.ToString());
				DataAccessService.GetParameterValue("@identifier", out identifier);
			}
			catch (System.Data.SqlClient.SqlException sqlException)
			{
				// 1205 is the SQL Server error number for a transaction chosen as deadlock victim.
				// Every other SqlException is rethrown unchanged.
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);
					// The retry adds @Name, @PendingDeletion and @identifier again, so the
					// parameters from the failed attempt must be cleared first.
					DataAccessService.ClearParameters();
					this.Insert(location, false);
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

			location.SetIdentifier(identifier);
		}

		/// <summary>
		/// Saves an existing instance of the <see cref="Location" /> class to the database.
		/// </summary>
		/// <param name="location">The <see cref="Location" /> entity instance.</param>
		/// <remarks>The instance of the entity is expected to be an existing instance.  For internal use.</remarks>
		internal virtual void Update(Location location)
		{
			this.Update(location, true);
		}

		private void Update(Location location, bool reTryOnSqlException)
		{
			this.ValidateEntity(location, "location");
			this.ValidateLoadSpan(location.LoadSpan, "location.LoadSpan");

			// When IsBaseDirty is false the method returns without sending any statement.
			if (!location.LoadSpan.IsBaseDirty)
			{
				return;
			}

			StringBuilder statement = new StringBuilder("UPDATE " + DataDefinitionsBase.Table + " SET ");

			try
			{

				// Name
				if (location.LoadSpan.Name.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@Name", DataDefinitionsBase.NameColumn, location.Name);
					statement.AppendFormat("[{0}]{1}", DataDefinitionsBase.Name.Replace(DataDefinitionsBase.Table + ".", ""), " = @Name,");
				}

				// PendingDeletion
				if (location.LoadSpan.PendingDeletion.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@PendingDeletion", DataDefinitionsBase.PendingDeletionColumn, location.PendingDeletion);
					statement.AppendFormat("[{0}]{1}", DataDefinitionsBase.PendingDeletion.Replace(DataDefinitionsBase.Table + ".", ""), " = @PendingDeletion,");
				}
				

				// remove last unused comma and wrap up query
				statement.Remove(statement.Length - 1, 1);
				// Example with only Name dirty: UPDATE LOCATIONS SET [LOCATION_NAME] = @Name WHERE
				// ID = @identifier.
				statement.Append(" WHERE ID = @identifier");

				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, location.Identifier);
				DataAccessService.Execute(CommandType.Text, statement.ToString());
			}
			catch (System.Data.SqlClient.SqlException sqlException)
			{
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);
					// Cleared before the single retry, which registers the same parameter names
					// again.
					DataAccessService.ClearParameters();
					this.Update(location, false);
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

		/// <summary>
		/// Returns a <see cref="Location" />
		/// based on the specified private key.
		/// </summary>
		/// <param name="location">The entity whose identifier is used to load its values.</param>
		/// <remarks>All properties are loaded.</remarks>
		protected Location Load(Entities.Generated.LocationBase location)
		{
			this.ValidateEntity(location, "location");

			EntityQuery entityQuery = new EntityQuery();
			entityQuery.CustomWhereCondition = string.Format("{0}.{1} = @identifier", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);
			try
			{
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, location.Identifier);
				return this.Load(location, entityQuery);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		protected Location Load(Entities.Generated.LocationBase location, EntityQuery entityQuery)
		{
			return this.Load(location, entityQuery, true);
		}

		private Location Load(Entities.Generated.LocationBase location, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			this.ValidateEntity(location, "location");

			IDataReader reader = null;
			try
			{
				reader = this.GetReader(location.LoadSpan, entityQuery);

				if (reader != null && reader.Read())
				{
					// Only the first row is used, and the cast requires the entity to be a
					// Location.
					return this.LoadFromReader((Location)location, reader);
				}
				else
				{
					// An empty result is an error here, unlike the load-span overload, which
					// returns null.
					EntryNotFoundException entryNotFoundException = new EntryNotFoundException("No entry was found for the supplied Identifier.");
					entryNotFoundException.AdditionalInformation.Add("Identifier", location.Identifier.ToString());
					throw entryNotFoundException;
				}
			}
			catch (System.Data.SqlClient.SqlException exception)
			{
				if (reTryOnSqlException && exception.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(exception)), LogEntryLevel.Warning);
					// The reader from the failed attempt is closed before the retry opens its own
					// reader.
					if (reader != null) { reader.Close(); }
					return this.Load(location, entityQuery, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				if (reader != null) { reader.Close(); }
			}
		}
		#endregion

		#region Load From Span
		/// <summary>
		/// Loads a <see cref="Location"/> instance based on <see cref="EntityQuery"/>.
		/// </summary>
		/// <param name="loadSpan">Load span of the entity being returned.</param>
		/// <param name="entityQuery">An EntityQuery object containing provider where and join conditions.</param>
		/// <returns></returns>
		protected Location Load(LocationLoadSpan loadSpan, EntityQuery entityQuery)
		{
			return this.Load(loadSpan, entityQuery, true);
		}

		private Location Load(LocationLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			try
			{
				reader = this.GetReader(loadSpan, entityQuery);

				if (reader != null && reader.Read())
				{
					return this.LoadFromReader(new Location(DataAccessHelper.GetValueFromReader(reader, "ID", 0), loadSpan), reader);
				}

				// When no row matches, this returns null instead of throwing.
				return null;
			}
			catch (System.Data.SqlClient.SqlException exception)
			{
				if (reTryOnSqlException && exception.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(exception)), LogEntryLevel.Warning);
					if (reader != null) { reader.Close(); }
					return this.Load(loadSpan, entityQuery, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				if (reader != null) { reader.Close(); }
			}
		}
		#endregion
		#region Collection Load

		/// <summary>
		/// Loads a <see cref="LocationCollection"/> instance based on <see cref="EntityQuery"/>.
		/// </summary>
		/// <param name="loadSpan">Load span of the entity being returned.</param>
		/// <param name="entityQuery">An EntityQuery object containing provider where and join conditions.</param>
		/// <returns></returns>
		protected virtual LocationCollection LoadCollection(LocationLoadSpan loadSpan, EntityQuery entityQuery)
		{
			if (entityQuery != null)
			{
				return this.LoadCollection(loadSpan, entityQuery, entityQuery.SqlTimeout);
			}
			// 30 seconds is the timeout used when no query is supplied to provide one.
			return this.LoadCollection(loadSpan, entityQuery, 30);
		}

		/// <summary>
		/// Loads a <see cref="LocationCollection"/> instance based on <see cref="EntityQuery"/>.
		/// </summary>
		/// <param name="loadSpan">Load span of the entity being returned.</param>
		/// <param name="entityQuery">An EntityQuery object containing provider where and join conditions.</param>
		/// <param name="commandTimeout">Timeout for the query.</param>
		/// <returns></returns>
		protected virtual LocationCollection LoadCollection(LocationLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			return this.LoadCollection(loadSpan, entityQuery, commandTimeout, true);
		}

		/// <summary>
		/// Loads a <see cref="LocationCollection"/> instance based on <see cref="EntityQuery"/>.
		/// </summary>
		/// <param name="loadSpan">Load span of the entity being returned.</param>
		/// <param name="entityQuery">An EntityQuery object containing provider where and join conditions.</param>
		/// <param name="commandTimeout">Timeout for the query.</param>
		/// <returns></returns>
		private LocationCollection LoadCollection(LocationLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			LocationCollection collection = new LocationCollection();
			try
			{
				reader = this.GetReader(loadSpan, entityQuery, commandTimeout);

				// Load object values from dataReader
				if (reader != null && reader.Read())
				{
					// IsLoading is set only while rows are being added, and only when at least one
					// row exists. An empty result gives an empty collection, never null.
					collection.IsLoading = true;
					Location entity = null;
					do
					{
						// ID is always in the column list, so each entity is created with its key
						// before the other values are read.
						entity = new Location(DataAccessHelper.GetValueFromReader(reader, "ID", 0), loadSpan);
						collection.Add(this.LoadFromReader(entity, reader));

					}
					while (reader.Read());
					collection.IsLoading = false;
				}

				return collection;
			}
			catch (System.Data.SqlClient.SqlException exception)
			{
				if (reTryOnSqlException && exception.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(exception)), LogEntryLevel.Warning);
					if (reader != null) { reader.Close(); }
					return this.LoadCollection(loadSpan, entityQuery, commandTimeout, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				if (reader != null) { reader.Close(); }
			}
		}

		/// <summary>
		/// Returns count of all entities which match the condition found in the provider EntityQuery.
		/// </summary>
		/// <param name="entityQuery">The EntityQuery object containing provider where and join conditions.</param>
		/// <param name="includePendingDeletion">Whether or not to include entities which are marked PendingDeletion.</param>
		/// <returns>An integer value representing the count of entities which match the EntityQuery condition.</returns>
		internal int GetCollectionCount(EntityQuery entityQuery, bool includePendingDeletion)
		{
			if (entityQuery != null)
			{
				return this.GetCollectionCount(entityQuery, includePendingDeletion, entityQuery.SqlTimeout);
			}
			return this.GetCollectionCount(entityQuery, includePendingDeletion, 30);
		}

		/// <summary>
		/// Returns count of all entities which match the condition found in the provider EntityQuery.
		/// </summary>
		/// <param name="entityQuery">The EntityQuery object containing provider where and join conditions.</param>
		/// <param name="includePendingDeletion">Whether or not to include entities which are marked PendingDeletion.</param>
		/// <param name="commandTimeout">The timeout for the command.</param>
		/// <returns>An integer value representing the count of entities which match the EntityQuery condition.</returns>
		internal int GetCollectionCount(EntityQuery entityQuery, bool includePendingDeletion, int commandTimeout)
		{
			return this.GetCollectionCount(entityQuery, includePendingDeletion, commandTimeout, true);
		}
		
		/// <summary>
		/// Returns count of all entities which match the condition found in the provider EntityQuery.
		/// </summary>
		/// <param name="entityQuery">The EntityQuery object containing provider where and join conditions.</param>
		/// <param name="includePendingDeletion">Whether or not to include entities which are marked PendingDeletion.</param>
		/// <param name="commandTimeout">The timeout for the command.</param>
		/// <returns>An integer value representing the count of entities which match the EntityQuery condition.</returns>
		private int GetCollectionCount(EntityQuery entityQuery, bool includePendingDeletion, int commandTimeout, bool reTryOnSqlException)
		{
			StringBuilder selectStatement = new StringBuilder();
			selectStatement.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			// The pending-deletion filter is written into the caller's query, so it stays on that
			// object after the call.
			if (!includePendingDeletion)
			{
				if (entityQuery != null)
				{
					// Rows with a NULL PENDING_DELETION fail this test as well, since NULL != 1 is
					// not true.
					string pendingDeletionWhereCondition = string.Format(" {0}.{1} != 1 ", DataDefinitionsBase.Table, DataDefinitionsBase.PendingDeletion);
					entityQuery.CustomWhereCondition = string.IsNullOrEmpty(entityQuery.CustomWhereCondition)
						? pendingDeletionWhereCondition
						: string.Format("({0}) AND {1}", entityQuery.CustomWhereCondition, pendingDeletionWhereCondition);
				}
				else
				{
					// Without a query nothing else adds a WHERE clause, so the filter is appended
					// directly. Example: SELECT COUNT(LOCATIONS.ID) FROM LOCATIONS WHERE
					// LOCATIONS.PENDING_DELETION != 1.
					selectStatement.AppendFormat(" WHERE {0}.{1} != 1 ", DataDefinitionsBase.Table, DataDefinitionsBase.PendingDeletion);
				}
			}

			if (entityQuery != null)
			{
				selectStatement.Append(entityQuery.GetJoinStatement(null));
				selectStatement.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
			}

			try
			{
				// COUNT yields an SQL int, which matches this cast.
				return (int)DataAccessService.ExecuteScalar(CommandType.Text, selectStatement.ToString(), commandTimeout);
			}
			catch (System.Data.SqlClient.SqlException exception)
			{
				if (reTryOnSqlException && exception.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(exception)), LogEntryLevel.Warning);
					return this.GetCollectionCount(entityQuery, includePendingDeletion, commandTimeout, false);
				}
				else
				{
					throw;
				}
			}
		}

		#endregion

		#region INTERNAL Load / GetReader / LoadFromReader

		protected IDataReader GetReader(LocationLoadSpan loadSpan, EntityQuery entityQuery)
		{
			return this.GetReader(loadSpan, entityQuery, 30);
		}

		protected IDataReader GetReader(LocationLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			string selectStatement = this.GetSelectStatement(loadSpan, entityQuery);

			// If the Execute returns IDataReader you cannot use parameters otherwise it throws an ObjectDisposed exception when trying to read the data
			DataAccessService.Execute(CommandType.Text, selectStatement, out reader, commandTimeout);

			return reader;
		}

		protected Location LoadFromReader(Location location, IDataReader reader)
		{
			this.ValidateEntity(location, "location");

			// With LoadProperties false, only the ID given at construction is kept.
			if (location.LoadSpan.LoadProperties)
			{
				location.SetLoadingStatus(true);

				#region Load Values
				// Dirty properties are neither selected nor overwritten, so unsaved changes
				// survive a reload. This condition must match the one in GetColumnsToSelect, or
				// the reader is asked for a column the select did not include.
				if (location.LoadSpan.Name.Load && location.LoadSpan.Name.State != LoadSpanState.Dirty)
				{
					// A database NULL falls back to the default passed here: an empty string for
					// Name, false for PendingDeletion.
					location.Name = DataAccessHelper.GetValueFromReader(reader, "LOCATION_NAME", string.Empty);
				}

				if (location.LoadSpan.PendingDeletion.Load && location.LoadSpan.PendingDeletion.State != LoadSpanState.Dirty)
				{
					location.PendingDeletion = DataAccessHelper.GetValueFromReader(reader, "PENDING_DELETION", false);
				}
				#endregion

				location.SetLoadingStatus(false);
			}

			return location;
		}

		protected string GetSelectStatement(LocationLoadSpan loadSpan, EntityQuery entityQuery)
		{
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			StringBuilder selectStatement = new StringBuilder("SELECT ");

			string columnsToSelect = this.GetColumnsToSelect(loadSpan);
			selectStatement.Append(columnsToSelect);

			// With paging the sort moves into ROW_NUMBER. Without a sort expression, rows are
			// numbered by ID.
			if (entityQuery != null && entityQuery.EnablePaging)
			{
				selectStatement.Append(", ROW_NUMBER() OVER(ORDER BY ");
				if (string.IsNullOrEmpty(entityQuery.SortExpression))
				{
					selectStatement.Append(string.Format("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier));
				}
				else
				{
					selectStatement.Append(entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
				}
				selectStatement.Append(") as RowNum");
			}

			selectStatement.AppendFormat(" FROM {0} ", DataDefinitionsBase.Table);

			if (entityQuery != null)
			{
				selectStatement.Append(entityQuery.GetJoinStatement(null));
				selectStatement.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
			}

			// if Paging is enabled then we need to handle the ordering in the ROW_NUMBER function instead of the main query
			if (entityQuery != null && !string.IsNullOrEmpty(entityQuery.SortExpression) && !entityQuery.EnablePaging)
			{
				// SQL Server rejects ORDER BY inside a derived table without TOP. That is why the
				// outer ORDER BY is added only to unpaged queries.
				selectStatement.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
			}

			if (entityQuery != null && entityQuery.EnablePaging)
			{
				// The paged query wraps the inner select as a derived table aliased LOCATIONS, so
				// the table-qualified column list is also valid in the outer select. RowNum is
				// 1-based and StartRowIndex is 0-based: StartRowIndex 20 with MaximumRows 10 gives
				// RowNum BETWEEN 21 AND 30.
				selectStatement.Insert(0, string.Format("SELECT {0} FROM (", columnsToSelect));
				selectStatement.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", DataDefinitionsBase.Table, (entityQuery.StartRowIndex + 1).ToString(), (entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
			}

			return selectStatement.ToString();
		}

		protected string GetColumnsToSelect(LocationLoadSpan loadSpan)
		{
			StringBuilder selectStatement = new StringBuilder();
			// ID is always selected first because every reader path builds the entity from the ID
			// column.
			selectStatement.AppendFormat("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);
			if (loadSpan.Name.Load && loadSpan.Name.State != LoadSpanState.Dirty)
			{
				selectStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Name.Replace(DataDefinitionsBase.Table + ".", ""));
			}
			if (loadSpan.PendingDeletion.Load && loadSpan.PendingDeletion.State != LoadSpanState.Dirty)
			{
				selectStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.PendingDeletion.Replace(DataDefinitionsBase.Table + ".", ""));
			}

			return selectStatement.ToString();
		}

		#endregion
		#region Duplicate Detection

		/// <summary>
		/// Attempts to return a duplicate of the supplied <see cref="Location"/> based on any applicable unique columns.
		/// </summary>
		/// <param name="location">The <see cref="Location"/> to test for duplicates.</param>
		/// <param name="loadSpan">Load Span for the entity that will be returned.  Only required, and supported, if the Entity implements LocationLoadSpan.</param>
		/// <remarks>All properties are loaded.</remarks>
		/// <returns>An existing instance of the entity if one is found; otherwise, NULL.</returns>
		internal virtual Location GetDuplicateEntity(Location location, LocationLoadSpan loadSpan)
		{
			this.ValidateEntity(location, "location", false);
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			StringBuilder statement = new StringBuilder();

			// Excludes the entity's own ID, so an existing location never reports itself as its
			// own duplicate.
			statement.Append(DataDefinitionsBase.Identifier);
			statement.Append(" != @identifier ");

			try
			{
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, location.Identifier);
				DataAccessService.AddParameter("@Name", DataDefinitionsBase.NameColumn, location.Name);
				// Names are compared case-insensitively through LOWER on both sides, so "Main
				// Office" matches "MAIN OFFICE". Rows pending deletion are ignored.
				statement.Append(" AND LOWER(");
				statement.AppendFormat("[{0}]", DataDefinitionsBase.Name.Replace(DataDefinitionsBase.Table + ".", ""));
				statement.Append(") = LOWER(@Name)");
				statement.AppendFormat(" AND {0} != 1", DataDefinitionsBase.PendingDeletion);

				EntityQuery query = new EntityQuery();
				query.CustomWhereCondition = statement.ToString();
				reader = this.GetReader(loadSpan, query);

				// Only the first duplicate found is returned.
				if (reader != null && reader.Read())
				{
					Location foundLocation = new Location(DataAccessHelper.GetValueFromReader(reader, "ID", 0), loadSpan);
					return this.LoadFromReader(foundLocation, reader);
				}

				return null;

			}
			finally
			{
				DataAccessService.ClearParameters();
				if (reader != null) { reader.Close(); }
			}
		}

		#endregion
	}
}
