using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;

using Fenvolia;
using Fenvolia.Data;
using Fenvolia.Data.Access;
using Fenvolia.LoggingManagement;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Providers.Generated
{
	/// <summary>
	/// Provides functionality for interacting with CustomFieldCollection objects.
	/// </summary>
	internal abstract class CustomFieldCollectionProviderBase : ProviderBase
	{
		#region Methods
		/// <summary>
		/// Returns a CustomFieldCollection object from the database matching the given identifier and load span.
		/// </summary>
		internal virtual CustomFieldCollection Get(int identifier, CustomFieldCollectionLoadSpan loadSpan)
		{
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");

			CustomFieldCollection customFieldCollection = new CustomFieldCollection(identifier, loadSpan);

			return Load(customFieldCollection);
		}

		/// <summary>
		/// Populates the supplied CustomFieldCollection.
		/// </summary>
		internal virtual void Fill(CustomFieldCollectionBase customFieldCollection)
		{
			Load(customFieldCollection);
		}

		/// <summary>
		/// Inserts a record representing the supplied CustomFieldCollection.
		/// </summary>
		internal virtual void Insert(CustomFieldCollection customFieldCollection)
		{
			// Public entry point allows exactly one retry. The private overload passes false on
			// its retry, so a second deadlock is rethrown.
			Insert(customFieldCollection, true);
		}

		/// <summary>
		/// Inserts a record representing the supplied CustomFieldCollection.
		/// </summary>
		private void Insert(CustomFieldCollection customFieldCollection, bool reTryOnSqlException)
		{
			ValidateEntity(customFieldCollection, "customFieldCollection", false);
			ValidateLoadSpan(customFieldCollection.LoadSpan, "customFieldCollection.LoadSpan");

			int identifier = 0;

			try
			{
				StringBuilder sb = new StringBuilder(@"INSERT INTO CUSTOM_FIELD_COLLECTIONS");

				// Only dirty columns are written. With none dirty the row is inserted with DEFAULT
				// VALUES, because an empty column list would not be valid SQL.
				if (customFieldCollection.LoadSpan.IsDirty)
				{
					sb.Append(" (");
					StringBuilder values = new StringBuilder(" VALUES (");

					if (customFieldCollection.LoadSpan.Type.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@Type", DataDefinitionsBase.TypeColumn, customFieldCollection.Type);
						sb.AppendFormat("[{0}],", "TYPE");
						values.Append("@Type,");
					}
					if (customFieldCollection.LoadSpan.Name.State == LoadSpanState.Dirty)
					{
						// A null name is sent as DBNull.Value so the column receives SQL NULL.
						if (customFieldCollection.Name == null)
						{
							DataAccessService.AddParameter("@Name", DataDefinitionsBase.NameColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@Name", DataDefinitionsBase.NameColumn, customFieldCollection.Name);
						}
						sb.AppendFormat("[{0}],", "NAME");
						values.Append("@Name,");
					}
					if (customFieldCollection.LoadSpan.PendingDeletion.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@PendingDeletion", DataDefinitionsBase.PendingDeletionColumn, customFieldCollection.PendingDeletion);
						sb.AppendFormat("[{0}],", "PENDING_DELETION");
						values.Append("@PendingDeletion,");
					}

					// Every branch leaves a trailing comma, so one character is trimmed from each
					// list. This relies on IsDirty meaning at least one of the three fields was
					// appended. With all three dirty the result is "INSERT INTO
					// CUSTOM_FIELD_COLLECTIONS ([TYPE],[NAME],[PENDING_DELETION]) VALUES
					// (@Type,@Name,@PendingDeletion)".
					sb.Remove(sb.Length - 1, 1);

					values.Remove(values.Length - 1, 1);
					values.Append(")");

					sb.Append(")");
					sb.Append(values.ToString());
				}
				else
				{
					sb.Append(" DEFAULT VALUES");
				}

				// Output parameter that receives the new row's identity from the same batch.
				DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Int, 4);

				// SCOPE_IDENTITY returns the identity generated in this scope, so rows inserted by
				// triggers on other tables do not change it.
				sb.Append(" SET @identifier = SCOPE_IDENTITY()");

				DataAccessService.Execute(CommandType.Text, sb.ToString());

				DataAccessService.GetParameterValue("@identifier", out identifier);
			}
			catch (SqlException ex)
			{
				// 1205 is the SQL Server error number for a transaction chosen as deadlock victim.
				// Any other SqlException, or a second 1205 on the retry, is rethrown.
				if (reTryOnSqlException && ex.Number == 1205)
				{
					LoggingManager.Publish(String.Format("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}", Environment.NewLine, Fenvolia.Exceptions.ExceptionManager.BuildMessage(ex)), LogEntryLevel.Warning);

					// Parameters must be cleared before the retry, because the retry adds them
					// again under the same names.
					DataAccessService.ClearParameters();

					Insert(customFieldCollection, false);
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

			customFieldCollection.SetIdentifier(identifier);
		}

		/// <summary>
		/// Updates the database with the values from the supplied CustomFieldCollection.
		/// </summary>
		internal virtual void Update(CustomFieldCollection customFieldCollection)
		{
			Update(customFieldCollection, true);
		}

		/// <summary>
		/// Updates the database with the values from the supplied CustomFieldCollection.
		/// </summary>
		private void Update(CustomFieldCollection customFieldCollection, bool reTryOnSqlException)
		{
			ValidateEntity(customFieldCollection, "customFieldCollection");
			ValidateLoadSpan(customFieldCollection.LoadSpan, "customFieldCollection.LoadSpan");

			// When no base field is dirty, no statement is sent at all.
			if (!customFieldCollection.LoadSpan.IsBaseDirty)
			{
				return;
			}

			StringBuilder sb = new StringBuilder("UPDATE CUSTOM_FIELD_COLLECTIONS SET ");

			try
			{
				if (customFieldCollection.LoadSpan.Type.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@Type", DataDefinitionsBase.TypeColumn, customFieldCollection.Type);
					sb.AppendFormat("[{0}]{1}", "TYPE", " = @Type,");
				}
				if (customFieldCollection.LoadSpan.Name.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@Name", DataDefinitionsBase.NameColumn, customFieldCollection.Name);
					sb.AppendFormat("[{0}]{1}", "NAME", " = @Name,");
				}
				if (customFieldCollection.LoadSpan.PendingDeletion.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@PendingDeletion", DataDefinitionsBase.PendingDeletionColumn, customFieldCollection.PendingDeletion);
					sb.AppendFormat("[{0}]{1}", "PENDING_DELETION", " = @PendingDeletion,");
				}

				// Trims the trailing comma. For example, "SET [TYPE] = @Type,[NAME] = @Name,"
				// becomes "SET [TYPE] = @Type,[NAME] = @Name". At least one field is dirty here,
				// because of the IsBaseDirty check above.
				sb.Remove(sb.Length - 1, 1);

				sb.Append(" WHERE ID = @identifier");

				// Added after the SET parameters. The WHERE clause always targets the entity's own
				// identifier.
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, customFieldCollection.Identifier);

				DataAccessService.Execute(CommandType.Text, sb.ToString());
			}
			catch (SqlException ex)
			{
				if (reTryOnSqlException && ex.Number == 1205)
				{
					LoggingManager.Publish(String.Format("A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}", Environment.NewLine, Fenvolia.Exceptions.ExceptionManager.BuildMessage(ex)), LogEntryLevel.Warning);

					DataAccessService.ClearParameters();

					Update(customFieldCollection, false);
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
		/// Retrieves the data from the database associated with the supplied CustomFieldCollection using the entity's identifier.
		/// </summary>
		protected CustomFieldCollection Load(CustomFieldCollectionBase customFieldCollection)
		{
			ValidateEntity(customFieldCollection, "customFieldCollection");

			EntityQuery query = new EntityQuery();

			// The column is qualified with the table name, for example
			// "CUSTOM_FIELD_COLLECTIONS.ID = @identifier", so it stays unambiguous if the query
			// later adds joins.
			query.CustomWhereCondition = String.Format("{0}.{1} = @identifier", DataDefinitionsBase.Table, Providers.Generated.CustomFieldCollectionProviderBase.DataDefinitionsBase.Identifier);

			try
			{
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, customFieldCollection.Identifier);

				return Load(customFieldCollection, query);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// Retrieves the data from the database associated with the supplied CustomFieldCollection using the supplied query.
		/// </summary>
		protected CustomFieldCollection Load(CustomFieldCollectionBase customFieldCollection, EntityQuery entityQuery)
		{
			return Load(customFieldCollection, entityQuery, true);
		}

		/// <summary>
		/// Retrieves the data from the database associated with the supplied CustomFieldCollection using the supplied query.
		/// </summary>
		private CustomFieldCollection Load(CustomFieldCollectionBase customFieldCollection, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateEntity(customFieldCollection, "customFieldCollection");

			IDataReader reader = null;

			try
			{
				reader = GetReader(customFieldCollection.LoadSpan, entityQuery);

				// Only the first row is used. When no row matches, EntryNotFoundException is
				// thrown carrying the identifier. It is not a SqlException, so it is never
				// retried.
				if (reader != null && reader.Read())
				{
					return LoadFromReader((CustomFieldCollection)customFieldCollection, reader);
				}
				else
				{
					Fenvolia.Exceptions.EntryNotFoundException ex = new Fenvolia.Exceptions.EntryNotFoundException("No entry was found for the supplied Identifier.");
					ex.AdditionalInformation.Add("Identifier", customFieldCollection.Identifier.ToString());
					throw ex;
				}
			}
			catch (SqlException ex)
			{
				if (reTryOnSqlException && ex.Number == 1205)
				{
					LoggingManager.Publish(String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, Fenvolia.Exceptions.ExceptionManager.BuildMessage(ex)), LogEntryLevel.Warning);

					// The reader is closed before the retry opens a new one. The finally block
					// also runs after the retry returns.
					if (reader != null)
					{
						reader.Close();
					}

					return Load(customFieldCollection, entityQuery, false);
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
		/// Retrieves the data from the database using the supplied query and load span to return 
		/// a sinlge CustomFieldCollection as defined by the supplied query and load span parameters.
		/// </summary>
		protected CustomFieldCollection Load(CustomFieldCollectionLoadSpan loadSpan, EntityQuery entityQuery)
		{
			return Load(loadSpan, entityQuery, true);
		}

		/// <summary>
		/// Retrieves the data from the database using the supplied query and load span to return 
		/// a sinlge CustomFieldCollection as defined by the supplied query and load span parameters.
		/// </summary>
		private CustomFieldCollection Load(CustomFieldCollectionLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;

			try
			{
				reader = GetReader(loadSpan, entityQuery);

				// Unlike the entity overload, no match returns null instead of throwing, and only
				// the first row is read.
				if (reader != null && reader.Read())
				{
					// No entity is supplied here, so the identifier is taken from the row before
					// the entity is built.
					int identifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0);
					CustomFieldCollection entity = new CustomFieldCollection(identifier, loadSpan);
					return LoadFromReader(entity, reader);
				}

				return null;
			}
			catch (SqlException ex)
			{
				if (reTryOnSqlException && ex.Number == 1205)
				{
					LoggingManager.Publish(String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, Fenvolia.Exceptions.ExceptionManager.BuildMessage(ex)), LogEntryLevel.Warning);

					if (reader != null)
					{
						reader.Close();
					}

					return Load(loadSpan, entityQuery, false);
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
		/// Retrieves the data from the database using the supplied entity query and load span to return 
		/// a collection of CustomFieldCollection entities as defined by the supplied query and load span parameters.
		/// </summary>
		protected virtual CustomFieldCollectionCollection LoadCollection(CustomFieldCollectionLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// The timeout comes from the query when one is given; otherwise 30 is used.
			if (entityQuery != null)
			{
				return LoadCollection(loadSpan, entityQuery, entityQuery.SqlTimeout);
			}

			return LoadCollection(loadSpan, entityQuery, 30);
		}

		/// <summary>
		/// Retrieves the data from the database using the supplied entity query and load span to return 
		/// a collection of CustomFieldCollection entities as defined by the supplied query and load span parameters.
		/// </summary>
		protected virtual CustomFieldCollectionCollection LoadCollection(CustomFieldCollectionLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			return LoadCollection(loadSpan, entityQuery, commandTimeout, true);
		}

		/// <summary>
		/// Retrieves the data from the database using the supplied entity query and load span to return 
		/// a collection of CustomFieldCollection entities as defined by the supplied query and load span parameters.
		/// </summary>
		private CustomFieldCollectionCollection LoadCollection(CustomFieldCollectionLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;

			CustomFieldCollectionCollection entityCollection = new CustomFieldCollectionCollection();

			try
			{
				reader = GetReader(loadSpan, entityQuery, commandTimeout);

				// With no rows, an empty collection is returned, never null.
				if (reader != null && reader.Read() == true)
				{
					// IsLoading stays true while rows are added and is reset only after the last
					// row.
					entityCollection.IsLoading = true;

					CustomFieldCollection entity = null;

					do
					{
						// The identifier is read from each row because the entity cannot exist
						// before its ID is known.
						entity = new CustomFieldCollection(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan);
						entityCollection.Add(LoadFromReader(entity, reader));
					}
					while(reader.Read() == true);

					entityCollection.IsLoading = false;
				}

				return entityCollection;
			}
			catch (SqlException ex)
			{
				if (reTryOnSqlException && ex.Number == 1205)
				{
					LoggingManager.Publish(String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, Fenvolia.Exceptions.ExceptionManager.BuildMessage(ex)), LogEntryLevel.Warning);

					if (reader != null)
					{
						reader.Close();
					}

					return LoadCollection(loadSpan, entityQuery, commandTimeout, false);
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
		/// Retrieves the count of rows that would be retrieved from the database based 
		/// on the query and load span parameters.
		/// </summary>
		internal int GetCollectionCount(EntityQuery entityQuery, bool includePendingDeletion)
		{
			if (entityQuery != null)
			{
				return GetCollectionCount(entityQuery, includePendingDeletion, entityQuery.SqlTimeout);
			}

			return GetCollectionCount(entityQuery, includePendingDeletion, 30);
		}

		/// <summary>
		/// Retrieves the count of rows that would be retrieved from the database based 
		/// on the query and load span parameters.
		/// </summary>
		internal int GetCollectionCount(EntityQuery entityQuery, bool includePendingDeletion, int commandTimeout)
		{
			return GetCollectionCount(entityQuery, includePendingDeletion, commandTimeout, true);
		}

		/// <summary>
		/// Retrieves the count of rows that would be retrieved from the database based 
		/// on the query and load span parameters.
		/// </summary>
		private int GetCollectionCount(EntityQuery entityQuery, bool includePendingDeletion, int commandTimeout, bool reTryOnSqlException)
		{
			StringBuilder sb = new StringBuilder();

			sb.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", DataDefinitionsBase.Table, Providers.Generated.CustomFieldCollectionProviderBase.DataDefinitionsBase.Identifier);

			// With a query, the pending-deletion filter is appended to the caller's
			// CustomWhereCondition, so the query is modified in place and keeps the filter after
			// this call. Without a query, a WHERE clause is written directly.
			if (!includePendingDeletion)
			{
				if (entityQuery != null)
				{
					string pendingDeletionWhereCondition = String.Format(" {0}.{1} != 1 ", DataDefinitionsBase.Table, Providers.Generated.CustomFieldCollectionProviderBase.DataDefinitionsBase.PendingDeletion);

					if (!String.IsNullOrEmpty(entityQuery.CustomWhereCondition))
					{
						entityQuery.CustomWhereCondition = String.Format("({0}) AND {1}", entityQuery.CustomWhereCondition, pendingDeletionWhereCondition);
					}
					else
					{
						entityQuery.CustomWhereCondition = pendingDeletionWhereCondition;
					}
				}
				else
				{
					sb.AppendFormat(" WHERE {0}.{1} != 1 ", DataDefinitionsBase.Table, Providers.Generated.CustomFieldCollectionProviderBase.DataDefinitionsBase.PendingDeletion);
				}
			}

			// Joins are appended after FROM and before the where clause, which the query resolves
			// through ResolvePropertyName.
			if (entityQuery != null)
			{
				sb.Append(entityQuery.GetJoinStatement(null));
				sb.Append(entityQuery.GetResolvedWhereClause(Providers.Generated.CustomFieldCollectionProviderBase.DataDefinitionsBase.ResolvePropertyName));
			}

			try
			{
				// COUNT returns an int scalar, which the cast relies on.
				return (int)DataAccessService.ExecuteScalar(CommandType.Text, sb.ToString(), commandTimeout);
			}
			catch (SqlException ex)
			{
				if (reTryOnSqlException && ex.Number == 1205)
				{
					LoggingManager.Publish(String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, Fenvolia.Exceptions.ExceptionManager.BuildMessage(ex)), LogEntryLevel.Warning);

					return GetCollectionCount(entityQuery, includePendingDeletion, commandTimeout, false);
				}
				else
				{
					throw;
				}
			}
		}

		/// <summary>
		/// Opens an IDataReader with the proper select statement based on the supplied loadSpan and entityQuery.
		/// </summary>
		protected IDataReader GetReader(CustomFieldCollectionLoadSpan loadSpan, EntityQuery entityQuery)
		{
			return GetReader(loadSpan, entityQuery, 30);
		}

		/// <summary>
		/// Opens an IDataReader with the proper select statement based on the supplied loadSpan and entityQuery.
		/// </summary>
		protected IDataReader GetReader(CustomFieldCollectionLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			
			string selectStatement = GetSelectStatement(loadSpan, entityQuery);

			// The reader is opened by the data access service. Callers own it and must close it,
			// as the Load methods do in their finally blocks.
			DataAccessService.Execute(CommandType.Text, selectStatement, out reader, commandTimeout);

			return reader;
		}

		/// <summary>
		/// Loads the supplied CustomFieldCollection with values from the supplied reader.
		/// </summary>
		protected CustomFieldCollection LoadFromReader(CustomFieldCollection customFieldCollection, IDataReader reader)
		{
			ValidateEntity(customFieldCollection, "customFieldCollection");

			if (customFieldCollection.LoadSpan.LoadProperties)
			{
				// Property assignments below run with loading status set, and it is reset
				// afterwards.
				customFieldCollection.SetLoadingStatus(true);

				// Dirty fields are skipped so a reload does not overwrite unsaved changes. These
				// conditions must match GetColumnsToSelect, or a column would be read that was
				// never selected.
				if (customFieldCollection.LoadSpan.Type.Load && customFieldCollection.LoadSpan.Type.State != LoadSpanState.Dirty)
				{
					customFieldCollection.Type = DataAccessHelper.GetValueFromReader(reader, "TYPE", (byte)0);
				}
				if (customFieldCollection.LoadSpan.Name.Load && customFieldCollection.LoadSpan.Name.State != LoadSpanState.Dirty)
				{
					customFieldCollection.Name = DataAccessHelper.GetValueFromReader(reader, "NAME", String.Empty);
				}
				if (customFieldCollection.LoadSpan.PendingDeletion.Load && customFieldCollection.LoadSpan.PendingDeletion.State != LoadSpanState.Dirty)
				{
					customFieldCollection.PendingDeletion = DataAccessHelper.GetValueFromReader(reader, "PENDING_DELETION", false);
				}

				customFieldCollection.SetLoadingStatus(false);
			}

			return customFieldCollection;
		}

		/// <summary>
		/// Returns a select statement for the CustomFieldCollectionLoadSpan and EntityQuery.
		/// </summary>
		protected string GetSelectStatement(CustomFieldCollectionLoadSpan loadSpan, EntityQuery entityQuery)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			StringBuilder sb = new StringBuilder("SELECT ");

			string columnsToSelect = GetColumnsToSelect(loadSpan);

			sb.Append(columnsToSelect);

			// Paging adds a ROW_NUMBER column to the inner select; the row range is applied by the
			// outer select built below.
			if (entityQuery != null && entityQuery.EnablePaging)
			{
				sb.Append(", ROW_NUMBER() OVER(ORDER BY ");

				// Without a sort expression, rows are numbered by ID so the page boundaries are
				// deterministic.
				if (String.IsNullOrEmpty(entityQuery.SortExpression))
				{
					sb.Append(String.Format("{0}.{1}", DataDefinitionsBase.Table, Providers.Generated.CustomFieldCollectionProviderBase.DataDefinitionsBase.Identifier));
				}
				else
				{
					sb.Append(entityQuery.GetResolvedSortExpression(Providers.Generated.CustomFieldCollectionProviderBase.DataDefinitionsBase.ResolvePropertyName));
				}

				sb.Append(") as RowNum");
			}

			sb.AppendFormat(" FROM {0} ", DataDefinitionsBase.Table);

			if (entityQuery != null)
			{
				sb.Append(entityQuery.GetJoinStatement(null));
				sb.Append(entityQuery.GetResolvedWhereClause(Providers.Generated.CustomFieldCollectionProviderBase.DataDefinitionsBase.ResolvePropertyName));
			}

			// A plain ORDER BY is added only when not paging. When paging, the order comes from
			// ROW_NUMBER.
			if (entityQuery != null && !String.IsNullOrEmpty(entityQuery.SortExpression) && !entityQuery.EnablePaging)
			{
				sb.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(Providers.Generated.CustomFieldCollectionProviderBase.DataDefinitionsBase.ResolvePropertyName));
			}

			if (entityQuery != null && entityQuery.EnablePaging)
			{
				// The inner select is wrapped, and the derived table is aliased with the table's
				// own name, so the qualified column list, for example
				// "CUSTOM_FIELD_COLLECTIONS.ID", still resolves in the outer select.
				sb.Insert(0, String.Format("SELECT {0} FROM (", columnsToSelect));

				// StartRowIndex is zero-based and RowNum is one-based. StartRowIndex 20 with
				// MaximumRows 10 gives "RowNum BETWEEN 21 AND 30".
				sb.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", DataDefinitionsBase.Table, 
					(entityQuery.StartRowIndex + 1).ToString(), (entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
			}

			return sb.ToString();
		}

		/// <summary>
		/// Returns a string of the fields to select for the table based on the CustomFieldCollectionLoadSpan.
		/// </summary>
		protected string GetColumnsToSelect(CustomFieldCollectionLoadSpan loadSpan)
		{
			StringBuilder sb = new StringBuilder();

			// ID is always selected, because the collection loaders read it from every row.
			sb.AppendFormat("{0}.{1}", DataDefinitionsBase.Table, Providers.Generated.CustomFieldCollectionProviderBase.DataDefinitionsBase.Identifier);

			// Dirty fields are left out of the select list; LoadFromReader skips the same fields.
			if (loadSpan.Type.Load && loadSpan.Type.State != LoadSpanState.Dirty)
			{
				sb.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, "TYPE");
			}
			if (loadSpan.Name.Load && loadSpan.Name.State != LoadSpanState.Dirty)
			{
				sb.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, "NAME");
			}
			if (loadSpan.PendingDeletion.Load && loadSpan.PendingDeletion.State != LoadSpanState.Dirty)
			{
				sb.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, "PENDING_DELETION");
			}

			return sb.ToString();
		}

		#endregion Methods

		#region Data Definitions
		/// <summary>
		/// Encapsulates the underlying columns of the CUSTOM_FIELD_COLLECTIONS table.
		/// </summary>
		internal class DataDefinitionsBase
		{
			public const string Table = "CUSTOM_FIELD_COLLECTIONS";

			public const string Identifier = "ID";
			public const string Type = "TYPE";
			public const string Name = "NAME";
			public const string PendingDeletion = "PENDING_DELETION";

			/// <summary>
			/// Parameter types and sizes used for every command. NAME is sent as a 50-character
			/// VarWChar.
			/// </summary>
			public static readonly ColumnInfo IdentifierColumn = new ColumnInfo(Identifier, ParameterType.Int);
			public static readonly ColumnInfo TypeColumn = new ColumnInfo(Type, ParameterType.Byte, 1);
			public static readonly ColumnInfo NameColumn = new ColumnInfo(Name, ParameterType.VarWChar, 50);
			public static readonly ColumnInfo PendingDeletionColumn = new ColumnInfo(PendingDeletion, ParameterType.Bit, 1);

			public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
			{
				// An empty or null alias falls back to the table name, so "Type" resolves to
				// "CUSTOM_FIELD_COLLECTIONS.TYPE".
				if (String.IsNullOrEmpty(tableAlias))
				{
					tableAlias = Table;
				}

				string propertyNamePrefix = tableAlias + ".";

				// Matches the bare name or the name followed by a space. For example, "Name DESC"
				// with alias "c" becomes "c.NAME DESC". Names are tested in this order, and
				// anything else throws NotSupportedException.
				if (valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier "))
				{
					return valueContainingPropertyName.Replace("Identifier", propertyNamePrefix + Identifier);
				}
				if (valueContainingPropertyName.Equals("Type") || valueContainingPropertyName.StartsWith("Type "))
				{
					return valueContainingPropertyName.Replace("Type", propertyNamePrefix + Type);
				}
				if (valueContainingPropertyName.Equals("Name") || valueContainingPropertyName.StartsWith("Name "))
				{
					return valueContainingPropertyName.Replace("Name", propertyNamePrefix + Name);
				}
				if (valueContainingPropertyName.Equals("PendingDeletion") || valueContainingPropertyName.StartsWith("PendingDeletion "))
				{
					return valueContainingPropertyName.Replace("PendingDeletion", propertyNamePrefix + PendingDeletion);
				}

				throw new NotSupportedException(String.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
			}
		}
		#endregion Data Definitions
	}
}
