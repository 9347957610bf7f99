/*
 * Reads and writes custom field values, each stored in a per-container table chosen from the
 * container's runtime type: incidents, configuration items, assets or changes. DataDefinitions
 * maps a container or collection type to its table, its relation column and, for incidents and
 * changes, its number column. It also turns property names in query expressions into SQL column
 * references and joins. Insert and Update build their column lists from the load span, writing
 * only the dirty parts plus the container link. Reads go from GetColumnsToSelect to
 * GetSelectStatement to GetReader to LoadFromReader, which fills only the columns that were
 * selected. Parameters stay on DataAccessService until each operation's finally block clears them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;
using Fenvolia.Data.Access;
using Fenvolia.Exceptions;

namespace Fenvolia.cSupport.Providers
{
	internal class CustomFieldValueProvider : ProviderBase
	{
		/// <summary>
		/// Holds the column names and lookup helpers shared by this provider's SQL builders and by
		/// the resolution callbacks handed to EntityQuery.
		/// </summary>
		internal class DataDefinitions
		{
			public const string IncidentCustomFieldsTable = "INCIDENT_CUSTOM_FIELDS";
			public const string IncidentRelationColumn = "ID_INCIDENT";
			public const string IncidentNumberColumn = "INCIDENT_NUMBER";

			public const string ConfigurationItemCustomFieldsTable = "CONFIGURATION_ITEM_CUSTOM_FIELDS";
			public const string ConfigurationItemRelationColumn = "ID_CONFIGURATION_ITEM";

			public const string AssetCustomFieldsTable = "ASSET_CUSTOM_FIELDS";
			public const string AssetRelationColumn = "ID_ASSET";

			public const string ChangeCustomFieldsTable = "CHANGE_CUSTOM_FIELDS";
			public const string ChangeRelationColumn = "ID_CHANGE";
			public const string ChangeNumberColumn = "CHANGE_NUMBER";

			public const string Identifier = "ID";
			public static readonly ColumnInfo IdentifierColumn = new ColumnInfo(Identifier, ParameterType.Int);

			public const string Value = "DATA";
			/// <summary>
			/// DATA is bound as NVarChar with a size of 4000 whenever it is written.
			/// </summary>
			public static readonly ColumnInfo ValueColumn = new ColumnInfo(Value, ParameterType.NVarChar, 4000);

			public const string DefinitionIdentifier = "ID_FIELD";
			public static readonly ColumnInfo DefinitionIdentifierColumn = new ColumnInfo(DefinitionIdentifier, ParameterType.Int);

			#region TableName

			/// <summary>
			/// Resolves through the container's collection type. Any failure, including an
			/// unsupported container type, is rethrown wrapped around the original exception.
			/// </summary>
			public static string ResolveTableName(ICustomFieldContainer customFieldContainer)
			{
				try
				{ return ResolveTableName(ResolveCollectionType(customFieldContainer)); }
				catch (Exception ex)
				{ throw new Exception("Table Name could no be resolved.", ex); }
			}
			/// <summary>
			/// Only these four collection types have a value table; every other type throws.
			/// </summary>
			public static string ResolveTableName(CustomFieldCollectionTypes collectionType)
			{
				switch ((int)collectionType)
				{
					case CustomFieldCollectionTypes.Incident:
						return DataDefinitions.IncidentCustomFieldsTable;
					case CustomFieldCollectionTypes.ConfigurationItem:
						return DataDefinitions.ConfigurationItemCustomFieldsTable;
					case CustomFieldCollectionTypes.Asset:
						return DataDefinitions.AssetCustomFieldsTable;
					case CustomFieldCollectionTypes.Change:
						return DataDefinitions.ChangeCustomFieldsTable;
					default:
						throw new Exception("Table name could no be resolved.");
				}
			}

			#endregion

			#region Container's Identifier Column

			public static string ResolveContainerIdentifierColumnName(ICustomFieldContainer customFieldContainer)
			{
				try
				{ return ResolveContainerIdentifierColumnName(ResolveCollectionType(customFieldContainer)); }
				catch (Exception ex)
				{ throw new Exception("The container identifier column name could no be resolved.", ex); }
			}
			/// <summary>
			/// Returns the relation column that links a value row to its container's identifier,
			/// one column per table.
			/// </summary>
			public static string ResolveContainerIdentifierColumnName(CustomFieldCollectionTypes collectionType)
			{
				switch ((int)collectionType)
				{
					case CustomFieldCollectionTypes.Incident:
						return DataDefinitions.IncidentRelationColumn;
					case CustomFieldCollectionTypes.ConfigurationItem:
						return DataDefinitions.ConfigurationItemRelationColumn;
					case CustomFieldCollectionTypes.Asset:
						return DataDefinitions.AssetRelationColumn;
					case CustomFieldCollectionTypes.Change:
						return DataDefinitions.ChangeRelationColumn;
					default:
						throw new Exception("The container identifier column name could no be resolved.");
				}
			}

			#endregion

			#region Container's Number Column

			public static string ResolveContainerNumberColumnName(ICustomFieldContainer customFieldContainer)
			{
				try
				{ return ResolveContainerNumberColumnName(ResolveCollectionType(customFieldContainer)); }
				catch (Exception ex)
				{ throw new Exception("The container number column name could no be resolved.", ex); }
			}
			/// <summary>
			/// Only Incident and Change carry a number column; any other type throws, so Insert
			/// and Update call this for those two containers only.
			/// </summary>
			public static string ResolveContainerNumberColumnName(CustomFieldCollectionTypes collectionType)
			{
				switch ((int)collectionType)
				{
					case CustomFieldCollectionTypes.Incident:
						return DataDefinitions.IncidentNumberColumn;
					case CustomFieldCollectionTypes.Change:
						return DataDefinitions.ChangeNumberColumn;
					default:
						throw new Exception("The container number column name could no be resolved.");
				}
			}

			#endregion

			#region PropertyName

			/// <summary>
			/// Turns a property expression into a column reference. The Definition. prefix is
			/// checked first, then Identifier, then Value, and only the first match applies, with
			/// String.Replace rewriting every occurrence. With alias INCIDENT_CUSTOM_FIELDS, "Value
			/// DESC" becomes "INCIDENT_CUSTOM_FIELDS.DATA DESC". Anything else throws
			/// NotSupportedException.
			/// </summary>
			public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
			{
				if (String.IsNullOrEmpty(tableAlias))
					throw new ArgumentNullException("tableAlias");

				var aliasAndDot = tableAlias + ".";

				if (valueContainingPropertyName.StartsWith("Definition."))
				{
					// Strips the prefix so the definition provider's resolver sees its own
					// property name. That name is qualified by the same
					// CUSTOM_FIELD_DEFS__ID_FIELD alias that AddJoinsForPropertyName gives the
					// join.
					valueContainingPropertyName = valueContainingPropertyName.Replace("Definition.", string.Empty);

					return Generated.CustomFieldDefinitionProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "CUSTOM_FIELD_DEFS", DataDefinitions.DefinitionIdentifier));
				}
				else if (valueContainingPropertyName.Contains("Identifier"))
				{
					return valueContainingPropertyName.Replace("Identifier", aliasAndDot + DataDefinitions.Identifier);
				}
				else if (valueContainingPropertyName.Contains("Value"))
				{
					return valueContainingPropertyName.Replace("Value", aliasAndDot + DataDefinitions.Value);
				}

				throw new NotSupportedException(string.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
			}
			/// <summary>
			/// Adds at most one join to CUSTOM_FIELD_DEFS, and only for Definition. properties. The
			/// join matches the value table's ID_FIELD to the definition's ID, and innerJoin
			/// chooses INNER or LEFT OUTER.
			/// </summary>
			public static void AddJoinsForPropertyName(string valueContainingPropertyName, List<string> joins, bool innerJoin, string tableAlias)
			{
				if (String.IsNullOrEmpty(tableAlias))
					throw new ArgumentNullException("tableAlias");

				if (valueContainingPropertyName.StartsWith("Definition."))
				{
					string joinTableAlias = string.Format("{0}__{1}", "CUSTOM_FIELD_DEFS", DataDefinitions.DefinitionIdentifier);

					// Skips the join when any existing entry already mentions the alias, so
					// several Definition. properties in one query share a single join.
					if (joins.TrueForAll(value => { return value.Contains(joinTableAlias) == false; }))
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", (innerJoin) ? "INNER" : "LEFT OUTER", "CUSTOM_FIELD_DEFS", joinTableAlias, tableAlias, DataDefinitions.DefinitionIdentifier, DataDefinitions.Identifier));
				}
			}

			#endregion

			#region CollectionType

			/// <summary>
			/// The first matching type wins, checked in this order. A container of any other type
			/// throws, which makes every resolver above fail for it.
			/// </summary>
			public static CustomFieldCollectionTypes ResolveCollectionType(ICustomFieldContainer customFieldContainer)
			{
				if (customFieldContainer is Incident)
					return CustomFieldCollectionTypes.Incident;
				else if (customFieldContainer is ConfigurationItem)
					return CustomFieldCollectionTypes.ConfigurationItem;
				else if (customFieldContainer is Asset)
					return CustomFieldCollectionTypes.Asset;
				else if (customFieldContainer is Change)
					return CustomFieldCollectionTypes.Change;
				else
					throw new Exception("Collection type could no be resolved.");
			}

			#endregion
		}

		/// <summary>
		/// Reloads the value in place from its own row, keyed by its identifier.
		/// </summary>
		internal virtual void Fill(CustomFieldValue customFieldValue)
		{ Load(customFieldValue); }
		internal virtual void Insert(CustomFieldValue customFieldValue)
		{
			ValidateEntity(customFieldValue, "customFieldValue", false);
			if (customFieldValue.Container == null)
				throw new ArgumentNullException("customFieldValue.Container", "The parameter cannot be null.");
			// A container without a positive identifier cannot be linked, so it is rejected before
			// any SQL is built.
			if (customFieldValue.Container.Identifier <= 0)
				throw new ArgumentOutOfRangeException("customFieldValue.Container.Identifier", customFieldValue.Container.Identifier, "The value is not valid.");

			ValidateLoadSpan(customFieldValue.LoadSpan, "customFieldValue.LoadSpan");

			int identifier = 0;

			try
			{
				var insertStatement = new StringBuilder("INSERT INTO ");
				insertStatement.Append(DataDefinitions.ResolveTableName(customFieldValue.Container));

				// With nothing dirty, the row is created from column defaults and no container
				// link is written.
				if (!customFieldValue.LoadSpan.IsDirty)
				{
					insertStatement.Append(" DEFAULT VALUES");
				}
				else
				{
					insertStatement.Append(" (");

					var valuesStatement = new StringBuilder(" VALUES (");

					#region Data

					// A null value is sent as DBNull.Value, the ADO.NET marker for SQL NULL.
					if (customFieldValue.LoadSpan.Value.State == LoadSpanState.Dirty)
					{
						if (customFieldValue.Value == null)
							DataAccessService.AddParameter("@Value", DataDefinitions.ValueColumn, System.DBNull.Value);
						else
							DataAccessService.AddParameter("@Value", DataDefinitions.ValueColumn, customFieldValue.Value);

						insertStatement.AppendFormat("[{0}],", DataDefinitions.Value);
						valuesStatement.Append("@Value,");
					}

					#endregion

					#region DefinitionIdentifier

					if (customFieldValue.LoadSpan.Definition.State == LoadSpanState.Dirty)
					{
						// A missing definition, or one still marked new, is stored as NULL rather
						// than as an identifier.
						if (customFieldValue.Definition == null || customFieldValue.Definition.IsNew)
							DataAccessService.AddParameter("@DefinitionIdentifier", DataDefinitions.DefinitionIdentifierColumn, System.DBNull.Value);
						else
							DataAccessService.AddParameter("@DefinitionIdentifier", DataDefinitions.DefinitionIdentifierColumn, customFieldValue.Definition.Identifier);

						insertStatement.AppendFormat("[{0}],", DataDefinitions.DefinitionIdentifier);
						valuesStatement.Append("@DefinitionIdentifier,");
					}

					#endregion

					#region Container's Identifier

					// The container identifier is always included once anything is dirty, so the
					// column list is never empty when its trailing comma is trimmed.
					DataAccessService.AddParameter("@ContainerIdentifier", ParameterDirection.Input, ParameterType.Int, 4, customFieldValue.Container.Identifier);

					insertStatement.AppendFormat("[{0}],", DataDefinitions.ResolveContainerIdentifierColumnName(customFieldValue.Container));
					valuesStatement.Append("@ContainerIdentifier,");

					#endregion

					#region Container's Number

					// Only the incident and change tables have a number column.
					if (customFieldValue.Container is Incident || customFieldValue.Container is Change)
					{
						DataAccessService.AddParameter("@ContainerNumber", ParameterDirection.Input, ParameterType.NVarChar, 10, customFieldValue.Container.Number);

						insertStatement.AppendFormat("[{0}],", DataDefinitions.ResolveContainerNumberColumnName(customFieldValue.Container));
						valuesStatement.Append("@ContainerNumber,");
					}

					#endregion

					// Trims the trailing comma of each list before closing it. For an incident
					// with only Value dirty, the result is INSERT INTO INCIDENT_CUSTOM_FIELDS
					// ([DATA],[ID_INCIDENT],[INCIDENT_NUMBER]) VALUES
					// (@Value,@ContainerIdentifier,@ContainerNumber).
					insertStatement.Remove(insertStatement.Length - 1, 1);

					valuesStatement.Remove(valuesStatement.Length - 1, 1);
					valuesStatement.Append(")");

					insertStatement.Append(")");
					insertStatement.Append(valuesStatement.ToString());
				}

				// This runs after both branches, so the DEFAULT VALUES form also returns the new
				// identifier.
				DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Int, 4);
				insertStatement.Append(" SET @identifier = SCOPE_IDENTITY()");

				DataAccessService.Execute(CommandType.Text, insertStatement.ToString());

				DataAccessService.GetParameterValue("@identifier", out identifier);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}

			customFieldValue.SetIdentifier(identifier);
		}
		/// <summary>
		/// Writes the dirty columns plus the container link to the row whose ID equals the entity's
		/// identifier. The container is checked only when something is going to be written.
		/// </summary>
		internal virtual void Update(CustomFieldValue customFieldValue)
		{
			ValidateEntity(customFieldValue, "customFieldValue");
			ValidateLoadSpan(customFieldValue.LoadSpan, "customFieldValue.LoadSpan");

			// Nothing is sent to the database when the base part of the load span is clean.
			if (!((CustomFieldValueLoadSpanBase)customFieldValue.LoadSpan).IsBaseDirty) return;

			if (customFieldValue.Container == null)
				throw new ArgumentNullException("customFieldValue.Container", "The parameter cannot be null.");
			if (customFieldValue.Container.Identifier <= 0)
				throw new ArgumentOutOfRangeException("customFieldValue.Container.Identifier", customFieldValue.Container.Identifier, "The value is not valid.");

			var updateStatement = new StringBuilder();
			updateStatement.AppendFormat("UPDATE {0} SET ", DataDefinitions.ResolveTableName(customFieldValue.Container));
			try
			{
				#region Value

				if (customFieldValue.LoadSpan.Value.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@Value", DataDefinitions.ValueColumn, customFieldValue.Value);

					updateStatement.AppendFormat("[{0}]{1}", DataDefinitions.Value, " = @Value,");
				}

				#endregion

				#region DefinitionIdentifier

				if (customFieldValue.LoadSpan.Definition.State == LoadSpanState.Dirty)
				{
					// Follows the same rule as Insert: a definition still marked new is stored as
					// NULL.
					if (customFieldValue.Definition.IsNew)
						DataAccessService.AddParameter("@DefinitionIdentifier", DataDefinitions.DefinitionIdentifierColumn, System.DBNull.Value);
					else
						DataAccessService.AddParameter("@DefinitionIdentifier", DataDefinitions.DefinitionIdentifierColumn, customFieldValue.Definition.Identifier);

					updateStatement.AppendFormat("[{0}]{1}", DataDefinitions.DefinitionIdentifier, " = @DefinitionIdentifier,");
				}

				#endregion

				#region Container's Identifier

				// The container identifier (and number, where the table has one) is rewritten on
				// every update, which also keeps the SET list non-empty before its trailing comma
				// is trimmed.
				DataAccessService.AddParameter("@ContainerIdentifier", ParameterDirection.Input, ParameterType.Int, 4, customFieldValue.Container.Identifier);

				updateStatement.AppendFormat("[{0}]{1}", DataDefinitions.ResolveContainerIdentifierColumnName(customFieldValue.Container), " = @ContainerIdentifier,");

				#endregion

				#region Container's Number

				// Only the incident and change tables have a number column.
				if (customFieldValue.Container is Incident || customFieldValue.Container is Change)
				{
					DataAccessService.AddParameter("@ContainerNumber", ParameterDirection.Input, ParameterType.NVarChar, 10, customFieldValue.Container.Number);

					updateStatement.AppendFormat("[{0}]{1}", DataDefinitions.ResolveContainerNumberColumnName(customFieldValue.Container), " = @ContainerNumber,");
				}

				#endregion

				// Drops the last comma. For a change with only Definition dirty, this yields
				// UPDATE CHANGE_CUSTOM_FIELDS SET [ID_FIELD] = @DefinitionIdentifier,[ID_CHANGE] =
				// @ContainerIdentifier,[CHANGE_NUMBER] = @ContainerNumber WHERE ID = @identifier.
				updateStatement.Remove(updateStatement.Length - 1, 1);

				updateStatement.Append(" WHERE ID = @identifier");

				DataAccessService.AddParameter("@identifier", DataDefinitions.IdentifierColumn, customFieldValue.Identifier);

				DataAccessService.Execute(CommandType.Text, updateStatement.ToString());
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}
		/// <summary>
		/// The container only picks the table; the row is removed by its ID alone.
		/// </summary>
		internal void Delete(CustomFieldValue customFieldValue)
		{
			ValidateEntity(customFieldValue, "customFieldValue");
			if (customFieldValue.Container == null)
				throw new ArgumentNullException("customFieldValue.Container", "The parameter cannot be null.");

			string deleteStatement = string.Format("DELETE FROM {0} WHERE {1} = @identifier", DataDefinitions.ResolveTableName(customFieldValue.Container), DataDefinitions.Identifier);

			try
			{
				DataAccessService.AddParameter("@identifier", DataDefinitions.IdentifierColumn, customFieldValue.Identifier);

				DataAccessService.Execute(CommandType.Text, deleteStatement.ToString());
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		protected CustomFieldValue Load(CustomFieldValue customFieldValue)
		{
			ValidateEntity(customFieldValue, "customFieldValue");
			if (customFieldValue.Container == null)
				throw new ArgumentNullException("customFieldValue.Container", "The parameter cannot be null.");

			EntityQuery entityQuery = new EntityQuery();
			entityQuery.CustomWhereCondition = string.Format("{0}.{1} = @identifier", DataDefinitions.ResolveTableName(customFieldValue.Container), DataDefinitions.Identifier);

			try
			{
				DataAccessService.AddParameter("@identifier", DataDefinitions.IdentifierColumn, customFieldValue.Identifier);

				return Load(customFieldValue, entityQuery);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}
		/// <summary>
		/// Runs the query and fills the given entity from the first row only. When no row comes
		/// back, it throws EntryNotFoundException with the identifier in AdditionalInformation.
		/// </summary>
		protected CustomFieldValue Load(CustomFieldValue customFieldValue, EntityQuery entityQuery)
		{
			ValidateEntity(customFieldValue, "customFieldValue");
			if (customFieldValue.Container == null)
				throw new ArgumentNullException("customFieldValue.Container", "The parameter cannot be null.");

			CustomFieldCollectionTypes collectionType = DataDefinitions.ResolveCollectionType(customFieldValue.Container);

			IDataReader reader = null;

			try
			{
				reader = GetReader(collectionType, customFieldValue.LoadSpan, entityQuery);

				if (reader == null || !reader.Read())
				{
					var ex = new EntryNotFoundException("No entry was found for the supplied Identifier.");
					ex.AdditionalInformation.Add("Identifier", customFieldValue.Identifier.ToString());
					throw ex;
				}

				return LoadFromReader(customFieldValue, reader);
			}
			finally
			{
				if (reader != null)
					reader.Close();
			}
		}
		/// <summary>
		/// Unlike the entity overload, a missing row returns null. The entity is created here from
		/// the row's ID column, with 0 as the helper's fallback.
		/// </summary>
		protected CustomFieldValue Load(CustomFieldCollectionTypes collectionType, CustomFieldValueLoadSpan loadSpan, EntityQuery entityQuery)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;

			try
			{
				reader = GetReader(collectionType, loadSpan, entityQuery);

				if (reader == null || !reader.Read())
					return null;

				var customFieldValue = new CustomFieldValue(DataAccessHelper.GetValueFromReader(reader, DataDefinitions.Identifier, 0), loadSpan);

				return LoadFromReader(customFieldValue, reader);
			}
			finally
			{
				if (reader != null)
					reader.Close();
			}
		}
		/// <summary>
		/// Builds one entity per row and gives each the same loadSpan object. With no rows, the
		/// result is an empty collection, never null.
		/// </summary>
		protected CustomFieldValueCollection LoadCollection(CustomFieldCollectionTypes collectionType, CustomFieldValueLoadSpan loadSpan, EntityQuery entityQuery)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			CustomFieldValueCollection customFieldValueCollection = new CustomFieldValueCollection();

			try
			{
				reader = GetReader(collectionType, loadSpan, entityQuery);

				if (reader != null && reader.Read())
				{
					// IsLoading stays true while rows are added and is reset after the last one.
					customFieldValueCollection.IsLoading = true;

					CustomFieldValue customFieldValue = null;
					do
					{
						customFieldValue = new CustomFieldValue(DataAccessHelper.GetValueFromReader(reader, DataDefinitions.Identifier, 0), loadSpan);

						customFieldValueCollection.Add(LoadFromReader(customFieldValue, reader));

					} while (reader.Read());

					customFieldValueCollection.IsLoading = false;
				}
				return customFieldValueCollection;
			}
			finally
			{
				if (reader != null)
					reader.Close();
			}
		}
		/// <summary>
		/// Returns an open reader that the caller must close; every caller in this class does so in
		/// a finally block.
		/// </summary>
		protected IDataReader GetReader(CustomFieldCollectionTypes collectionType, CustomFieldValueLoadSpan loadSpan, EntityQuery entityQuery)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			var sql = GetSelectStatement(collectionType, loadSpan, entityQuery);
			DataAccessService.Execute(CommandType.Text, sql, out reader);
			return reader;
		}
		/// <summary>
		/// Assigns only the parts that GetColumnsToSelect selected, using the same
		/// Load-and-not-Dirty test. A reader column is read only when it is in the SELECT list, and
		/// a dirty in-memory value is never overwritten. SetLoadingStatus wraps the assignments.
		/// </summary>
		protected CustomFieldValue LoadFromReader(CustomFieldValue customFieldValue, IDataReader reader)
		{
			ValidateEntity(customFieldValue, "customFieldValue");

			if (customFieldValue.LoadSpan.LoadProperties)
			{
				customFieldValue.SetLoadingStatus(true);

				#region Value

				if (customFieldValue.LoadSpan.Value.Load && customFieldValue.LoadSpan.Value.State != LoadSpanState.Dirty)
					customFieldValue.Value = DataAccessHelper.GetValueFromReader(reader, DataDefinitions.Value, string.Empty);

				#endregion

				#region Definition

				int definitionIdentifier = 0;

				if (customFieldValue.LoadSpan.Definition.Load && customFieldValue.LoadSpan.Definition.State != LoadSpanState.Dirty)
				{
					definitionIdentifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitions.DefinitionIdentifier, 0);

					// A positive identifier replaces the definition only when it differs, so an
					// already loaded definition with the same identifier is kept. A value of 0,
					// which is also the helper's fallback, gives an empty new definition.
					if (definitionIdentifier > 0)
					{
						if (definitionIdentifier != customFieldValue.Definition.Identifier)
							customFieldValue.Definition = new CustomFieldDefinition(definitionIdentifier);
					}
					else
					{
						customFieldValue.Definition = new CustomFieldDefinition();
					}
				}

				#endregion

				customFieldValue.SetLoadingStatus(false);
			}

			return customFieldValue;
		}
		/// <summary>
		/// Builds the SELECT for one value table, and a null query selects every row unsorted. With
		/// paging, StartRowIndex 20 and MaximumRows 10, the ranked query is wrapped as SELECT cols
		/// FROM (...) as TABLE WHERE RowNum BETWEEN 21 AND 30 ORDER BY RowNum.
		/// </summary>
		protected string GetSelectStatement(CustomFieldCollectionTypes collectionType, CustomFieldValueLoadSpan loadSpan, EntityQuery entityQuery)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			// Define the SQL statement.
			string tableName = DataDefinitions.ResolveTableName(collectionType);

			// Define the SELECT statement.
			StringBuilder selectStatement = new StringBuilder("SELECT ");
			string columnsToSelect = GetColumnsToSelect(collectionType, loadSpan);
			selectStatement.Append(columnsToSelect);

			// Are we paging?  If we are paging we need some special SQL.
			if (entityQuery != null && entityQuery.EnablePaging == true)
			{
				// Add the ranking function.
				selectStatement.Append(", ROW_NUMBER() OVER(ORDER BY ");

				// Without a sort expression, rows are ranked by ID, so paging still has a defined
				// order.
				if (string.IsNullOrEmpty(entityQuery.SortExpression))
					selectStatement.Append(string.Format("{0}.{1}", tableName, DataDefinitions.Identifier));
				else
					selectStatement.Append(entityQuery.GetResolvedSortExpression(DataDefinitions.ResolvePropertyName, tableName));

				selectStatement.Append(") as RowNum");
			}
			selectStatement.AppendFormat(" FROM {0} ", tableName);

			// Add the joins and where clauses.
			if (entityQuery != null)
			{
				// Joins come before the WHERE clause so that resolved Definition. columns can
				// refer to the joined alias.
				selectStatement.Append(entityQuery.GetJoinStatement(DataDefinitions.AddJoinsForPropertyName, tableName));
				selectStatement.Append(entityQuery.GetResolvedWhereClause(DataDefinitions.ResolvePropertyName, tableName));
			}

			// Add the ORDER BY clause if we are not paging.  We don't add it in the case
			// of paging because the inner query adds the order by clause.
			if (entityQuery != null && !string.IsNullOrEmpty(entityQuery.SortExpression) && entityQuery.EnablePaging == false)
				selectStatement.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(DataDefinitions.ResolvePropertyName, tableName));

			// We only need to create a 'TableName' for the query results if we are doing
			// a custom query that is using the ranking function for paging.
			if (entityQuery != null && entityQuery.EnablePaging == true)
			{
				// The derived table takes the value table's name as its alias, so the
				// table-qualified column list also works in the outer SELECT.
				selectStatement.Insert(0, string.Format("SELECT {0} FROM (", columnsToSelect));
				selectStatement.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", tableName, (entityQuery.StartRowIndex + 1).ToString(), (entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
			}

			// Return the results.
			return selectStatement.ToString();
		}
		/// <summary>
		/// ID always comes first because the loaders read it for every row. The other columns
		/// follow the same Load-and-not-Dirty rule as LoadFromReader.
		/// </summary>
		protected string GetColumnsToSelect(CustomFieldCollectionTypes collectionType, CustomFieldValueLoadSpan loadSpan)
		{
			StringBuilder columnsToSelect = new StringBuilder();
			string tableName = DataDefinitions.ResolveTableName(collectionType);
			columnsToSelect.AppendFormat("{0}.{1}", tableName, DataDefinitions.Identifier);

			#region Value

			if (loadSpan.Value.Load && loadSpan.Value.State != LoadSpanState.Dirty)
				columnsToSelect.AppendFormat(", {0}.[{1}]", tableName, DataDefinitions.Value);

			#endregion

			#region Definition

			if (loadSpan.Definition.Load && loadSpan.Definition.State != LoadSpanState.Dirty)
				columnsToSelect.AppendFormat(", {0}.[{1}]", tableName, DataDefinitions.DefinitionIdentifier);

			#endregion

			return columnsToSelect.ToString();
		}
	}
}
