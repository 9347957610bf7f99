/*
 * Maps IncidentWorkflowGroup entities to rows of one table by building SQL text at run time and
 * running it through the DataAccessService inherited from ProviderBase. Get and Fill both go
 * through Load, which binds @identifier, reads one row through GetReader and copies its columns
 * into the entity with LoadFromReader. LoadCollection and GetCollectionCount apply an
 * EntityQuery's joins, filter, sort and paging, using the name callbacks in DataDefinitionsBase.
 * Insert and Update write only the fields whose load-span state is Dirty. Parameters are held on
 * the shared DataAccessService, so each operation adds them, executes, and clears them in a
 * finally block; a SqlException numbered 1205 makes the operation run itself once more with
 * retrying turned off.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Collections.Generic;
using Fenvolia.Data.Access;
using Fenvolia.Exceptions;
using Fenvolia.LoggingManagement;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Providers.Generated
{
	/// <summary>
	/// Abstract base that holds all of the column mapping; the concrete providers add delete and
	/// collection lookups on top of it and share its DataDefinitionsBase names.
	/// </summary>
	internal abstract class IncidentWorkflowGroupProviderBase : ProviderBase
	{
		#region Get Operations

		/// <summary>
		/// The new entity carries only the identifier and load span until Load fills it. When no
		/// row matches, the call throws EntryNotFoundException rather than returning null.
		/// </summary>
		internal virtual IncidentWorkflowGroup Get(int identifier, IncidentWorkflowGroupLoadSpan loadSpan)
		{
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");

			var incidentWorkflowGroup = new IncidentWorkflowGroup(identifier, loadSpan);
			return Load(incidentWorkflowGroup);
		}

		#endregion

		#region Fill Operations

		/// <summary>
		/// Refreshes an existing entity in place and discards the returned reference.
		/// LoadFromReader skips every field whose load-span state is Dirty, so unsaved edits
		/// survive the refresh.
		/// </summary>
		internal virtual void Fill(IncidentWorkflowGroupBase incidentWorkflowGroup)
		{
			Load(incidentWorkflowGroup);
		}

		#endregion

		#region Save Operations

		#region Insert Methods

		/// <summary>
		/// Public entry point; passing true allows exactly one repeat after error 1205.
		/// </summary>
		internal virtual void Insert(IncidentWorkflowGroup incidentWorkflowGroup)
		{
			Insert(incidentWorkflowGroup, true);
		}

		/// <summary>
		/// Builds an INSERT that lists only the Dirty columns, appends the identity capture to the
		/// same batch, and writes the new key back onto the entity.
		/// </summary>
		private void Insert(IncidentWorkflowGroup incidentWorkflowGroup, bool reTryOnSqlException)
		{
			ValidateEntity(incidentWorkflowGroup, "incidentWorkflowGroup", false);
			ValidateLoadSpan(incidentWorkflowGroup.LoadSpan, "incidentWorkflowGroup.LoadSpan");

			Int32 insertedIdentifier = 0;
			try
			{
				var commandText = new StringBuilder("INSERT INTO " + DataDefinitionsBase.Table + "");
				// When nothing is dirty, the row is created with DEFAULT VALUES and no column list
				// at all.
				if (incidentWorkflowGroup.LoadSpan.IsDirty)
				{
					commandText.Append(" (");
					var valuesText = new StringBuilder(" VALUES (");

					if (incidentWorkflowGroup.LoadSpan.WorkflowGroupGuid.State == LoadSpanState.Dirty)
					{
						// Guid.Empty is treated as "no value" and stored as NULL rather than as an
						// all-zero GUID.
						if (incidentWorkflowGroup.WorkflowGroupGuid == Guid.Empty)
						{
							DataAccessService.AddParameter("@WorkflowGroupGuid", DataDefinitionsBase.WorkflowGroupGuidColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@WorkflowGroupGuid", DataDefinitionsBase.WorkflowGroupGuidColumn, incidentWorkflowGroup.WorkflowGroupGuid);
						}

						commandText.AppendFormat("[{0}],", DataDefinitionsBase.WorkflowGroupGuid);
						valuesText.Append("@WorkflowGroupGuid,");
					}
					if (incidentWorkflowGroup.LoadSpan.Incident.State == LoadSpanState.Dirty)
					{
						// An incident that is absent or still new has no database identifier yet,
						// so the foreign key is written as NULL.
						if (incidentWorkflowGroup.Incident == null || incidentWorkflowGroup.Incident.IsNew)
							DataAccessService.AddParameter("@IncidentIdentifier", DataDefinitionsBase.IncidentIdentifierColumn, DBNull.Value);
						else
							DataAccessService.AddParameter("@IncidentIdentifier", DataDefinitionsBase.IncidentIdentifierColumn, incidentWorkflowGroup.Incident.Identifier);

						commandText.AppendFormat("[{0}],", DataDefinitionsBase.IncidentIdentifier);
						valuesText.Append("@IncidentIdentifier,");
					}
					// Each dirty field leaves a trailing comma, which is cut from both lists here.
					// With both fields dirty, the final text is INSERT INTO
					// INCIDENT_WORKFLOW_GROUP_RELATIONSHIP ([WORKFLOW_GROUP_GUID],[ID_INCIDENT])
					// VALUES (@WorkflowGroupGuid,@IncidentIdentifier).
					commandText.Remove(commandText.Length - 1, 1);
					valuesText.Remove(valuesText.Length - 1, 1);
					valuesText.Append(")");
					commandText.Append(")");
					commandText.Append(valuesText.ToString());
				}
				else
				{
					commandText.Append(" DEFAULT VALUES");
				}

				// SCOPE_IDENTITY() is read in the same batch as the INSERT, so it returns the
				// identity produced by this statement and not one produced by another scope.
				DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Int32, sizeof(Int32));
				commandText.Append(" SET @identifier = SCOPE_IDENTITY()");
				DataAccessService.Execute(CommandType.Text, commandText.ToString());
				DataAccessService.GetParameterValue("@identifier", out insertedIdentifier);
			}
			catch (SqlException ex)
			{
				// 1205 = A SQL deadlock or connection error occurred
				if (reTryOnSqlException && ex.Number == 1205)
				{
					LoggingManager.Publish(
						string.Format(
							"A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}",
							Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Informational);

					// The recursive call adds the same parameter names again, so the list must be
					// emptied first.
					DataAccessService.ClearParameters();
					Insert(incidentWorkflowGroup, false);
					return;
				}
				else
				{
					throw;
				}
			}
			finally
			{
				// This runs on every path, including after a successful repeat, and leaves the
				// shared parameter list empty for the next operation.
				DataAccessService.ClearParameters();
			}

			// The identifier is assigned only after the INSERT has succeeded and the output
			// parameter has been read.
			incidentWorkflowGroup.SetIdentifier(insertedIdentifier);
		}

		#endregion

		#region Update Methods

		internal virtual void Update(IncidentWorkflowGroup incidentWorkflowGroup)
		{
			Update(incidentWorkflowGroup, true);
		}

		/// <summary>
		/// Emits SET clauses only for Dirty fields and matches the row by its identifier.
		/// </summary>
		private void Update(IncidentWorkflowGroup incidentWorkflowGroup, bool reTryOnSqlException)
		{
			ValidateEntity(incidentWorkflowGroup, "incidentWorkflowGroup");
			ValidateLoadSpan(incidentWorkflowGroup.LoadSpan, "incidentWorkflowGroup.LoadSpan");

			// When the base fields are not dirty, the method returns without any database call.
			if (!incidentWorkflowGroup.LoadSpan.IsBaseDirty) return;

			var commandText = new StringBuilder("UPDATE " + DataDefinitionsBase.Table + " SET ");

			try
			{
				if (incidentWorkflowGroup.LoadSpan.WorkflowGroupGuid.State == LoadSpanState.Dirty)
				{
					if (incidentWorkflowGroup.WorkflowGroupGuid == Guid.Empty)
					{
						DataAccessService.AddParameter("@WorkflowGroupGuid", DataDefinitionsBase.WorkflowGroupGuidColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@WorkflowGroupGuid", DataDefinitionsBase.WorkflowGroupGuidColumn, incidentWorkflowGroup.WorkflowGroupGuid);
					}

					commandText.AppendFormat("[{0}]{1}", DataDefinitionsBase.WorkflowGroupGuid, " = @WorkflowGroupGuid,");
				}
				if (incidentWorkflowGroup.LoadSpan.Incident.State == LoadSpanState.Dirty)
				{
					if (incidentWorkflowGroup.Incident == null || incidentWorkflowGroup.Incident.IsNew)
						DataAccessService.AddParameter("@IncidentIdentifier", DataDefinitionsBase.IncidentIdentifierColumn, DBNull.Value);
					else
						DataAccessService.AddParameter("@IncidentIdentifier", DataDefinitionsBase.IncidentIdentifierColumn, incidentWorkflowGroup.Incident.Identifier);

					commandText.AppendFormat("[{0}]{1}", DataDefinitionsBase.IncidentIdentifier, " = @IncidentIdentifier,");
				}

				// Drops the last comma. For example, with only the GUID dirty this gives UPDATE
				// INCIDENT_WORKFLOW_GROUP_RELATIONSHIP SET [WORKFLOW_GROUP_GUID] =
				// @WorkflowGroupGuid WHERE ID = @identifier.
				commandText.Remove(commandText.Length - 1, 1);
				commandText.Append(" WHERE ID = @identifier");

				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, incidentWorkflowGroup.Identifier);
				DataAccessService.Execute(CommandType.Text, commandText.ToString());
			}
			catch (SqlException ex)
			{
				// 1205 = A SQL deadlock or connection error occurred
				if (reTryOnSqlException && ex.Number == 1205)
				{
					LoggingManager.Publish(
						string.Format(
							"A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}",
							Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Informational);

					DataAccessService.ClearParameters();
					// No return is needed here because nothing but the finally block follows the
					// try statement.
					Update(incidentWorkflowGroup, false);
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

		#endregion

		#endregion

		#region Load Data Operations

		#region Load Methods

		protected IncidentWorkflowGroup Load(IncidentWorkflowGroupBase incidentWorkflowGroup)
		{
			ValidateEntity(incidentWorkflowGroup, "incidentWorkflowGroup");

			var entityQuery = new EntityQuery();

			// Produces a condition such as INCIDENT_WORKFLOW_GROUP_RELATIONSHIP.ID = @identifier.
			entityQuery.CustomWhereCondition = DataDefinitionsBase.Table + "." + DataDefinitionsBase.Identifier + " = @identifier";

			try
			{
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, incidentWorkflowGroup.Identifier);
				return Load(incidentWorkflowGroup, entityQuery);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		protected IncidentWorkflowGroup Load(IncidentWorkflowGroupBase incidentWorkflowGroup, EntityQuery entityQuery)
		{
			return Load(incidentWorkflowGroup, entityQuery, true);
		}

		private IncidentWorkflowGroup Load(IncidentWorkflowGroupBase incidentWorkflowGroup, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateEntity(incidentWorkflowGroup, "incidentWorkflowGroup");

			IDataReader reader = null;

			try
			{
				reader = GetReader(incidentWorkflowGroup.LoadSpan, entityQuery);
				if (reader != null && reader.Read())
				{
					return LoadFromReader((IncidentWorkflowGroup)incidentWorkflowGroup, reader);
				}
				else
				{
					// This is not a SqlException, so it passes through the catch unchanged; the
					// finally block still closes the reader.
					var exception = new EntryNotFoundException("No entry was found for the supplied Identifier.");
					exception.AdditionalInformation.Add("Identifier", incidentWorkflowGroup.Identifier.ToString());
					throw exception;
				}
			}
			catch (SqlException ex)
			{
				// 1205 = A SQL deadlock or connection error occurred
				if (reTryOnSqlException && ex.Number == 1205)
				{
					LoggingManager.Publish(
						string.Format(
							"A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}"
							, Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Informational);

					// Closes the failed reader before the second attempt opens a new one.
					if (reader != null) reader.Close();
					return Load(incidentWorkflowGroup, entityQuery, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				if (reader != null) reader.Close();
			}
		}

		protected IncidentWorkflowGroup Load(IncidentWorkflowGroupLoadSpan loadSpan, EntityQuery entityQuery)
		{
			return Load(loadSpan, entityQuery, true);
		}

		/// <summary>
		/// Unlike the overload above, this one creates a new entity from the first matching row and
		/// returns null when there is no row.
		/// </summary>
		private IncidentWorkflowGroup Load(IncidentWorkflowGroupLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;

			try
			{
				reader = GetReader(loadSpan, entityQuery);
				if (reader != null && reader.Read())
				{
					// The key comes from the ID column, which GetColumnsToSelect always selects; a
					// NULL value there would give 0.
					var newIncidentWorkflowGroup = new IncidentWorkflowGroup(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, default(Int32)), loadSpan);
					return LoadFromReader(newIncidentWorkflowGroup, reader);
				}

				return null;
			}
			catch (SqlException ex)
			{
				// 1205 = A SQL deadlock or connection error occurred
				if (reTryOnSqlException && ex.Number == 1205)
				{
					LoggingManager.Publish(
						string.Format(
							"A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}"
							, Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Informational);

					if (reader != null) reader.Close();
					return Load(loadSpan, entityQuery, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				if (reader != null) reader.Close();
			}
		}

		#endregion

		#region LoadCollection Methods

		/// <summary>
		/// Without a query, the timeout is 30; with a query, it is the query's SqlTimeout.
		/// </summary>
		protected virtual IncidentWorkflowGroupCollection LoadCollection(IncidentWorkflowGroupLoadSpan loadSpan, EntityQuery entityQuery)
		{
			if (entityQuery != null)
				return LoadCollection(loadSpan, entityQuery, entityQuery.SqlTimeout);
			else
				return LoadCollection(loadSpan, entityQuery, 30);
		}

		protected virtual IncidentWorkflowGroupCollection LoadCollection(IncidentWorkflowGroupLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			return LoadCollection(loadSpan, entityQuery, commandTimeout, true);
		}

		/// <summary>
		/// An empty result gives an empty collection, not null. IsLoading is set to true only while
		/// the rows are being added.
		/// </summary>
		private IncidentWorkflowGroupCollection LoadCollection(IncidentWorkflowGroupLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			var incidentWorkflowGroupCollection = new IncidentWorkflowGroupCollection();

			try
			{
				reader = GetReader(loadSpan, entityQuery, commandTimeout);
				if (reader != null && reader.Read())
				{
					incidentWorkflowGroupCollection.IsLoading = true;

					IncidentWorkflowGroup newIncidentWorkflowGroup = null;
					do
					{
						newIncidentWorkflowGroup = new IncidentWorkflowGroup(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, default(Int32)), loadSpan);
						incidentWorkflowGroupCollection.Add(LoadFromReader(newIncidentWorkflowGroup, reader));
					} while (reader.Read());

					incidentWorkflowGroupCollection.IsLoading = false;
				}

				return incidentWorkflowGroupCollection;
			}
			catch (SqlException ex)
			{
				// 1205 = A SQL deadlock or connection error occurred
				if (reTryOnSqlException && ex.Number == 1205)
				{
					LoggingManager.Publish(
						string.Format(
							"A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}"
							, Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Informational);

					if (reader != null) reader.Close();
					return LoadCollection(loadSpan, entityQuery, commandTimeout, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				if (reader != null) reader.Close();
			}
		}

		internal int GetCollectionCount(EntityQuery entityQuery)
		{
			if (entityQuery != null)
				return GetCollectionCount(entityQuery, entityQuery.SqlTimeout);
			else
				return GetCollectionCount(entityQuery, 30);
		}

		internal int GetCollectionCount(EntityQuery entityQuery, int commandTimeout)
		{
			return GetCollectionCount(entityQuery, commandTimeout, true);
		}

		/// <summary>
		/// Builds SELECT COUNT(INCIDENT_WORKFLOW_GROUP_RELATIONSHIP.ID) FROM
		/// INCIDENT_WORKFLOW_GROUP_RELATIONSHIP followed by the query's joins and where clause.
		/// Sorting and paging are left out because they do not change the count.
		/// </summary>
		private int GetCollectionCount(EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			var selectStatement = new StringBuilder();
			selectStatement.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			if (entityQuery != null)
			{
				selectStatement.Append(entityQuery.GetJoinStatement(DataDefinitionsBase.AddJoinsForPropertyName));
				selectStatement.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
			}

			try
			{
				// The cast unboxes the scalar, so it expects the COUNT result to come back as an
				// Int32.
				return (Int32)DataAccessService.ExecuteScalar(CommandType.Text, selectStatement.ToString(), commandTimeout);
			}
			catch (SqlException ex)
			{
				// 1205 = A SQL deadlock or connection error occurred
				if (reTryOnSqlException && ex.Number == 1205)
				{
					LoggingManager.Publish(
						string.Format(
							"A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}"
							, Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Informational);

					return GetCollectionCount(entityQuery, commandTimeout, false);
				}
				else
				{
					throw;
				}
			}
		}

		#endregion

		#region Misc methods

		/// <summary>
		/// The single-row Load paths use this overload, so they run with a fixed timeout of 30
		/// whatever the query's SqlTimeout is.
		/// </summary>
		protected IDataReader GetReader(IncidentWorkflowGroupLoadSpan loadSpan, EntityQuery entityQuery)
		{
			return GetReader(loadSpan, entityQuery, 30);
		}

		protected IDataReader GetReader(IncidentWorkflowGroupLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			String selectStatement = GetSelectStatement(loadSpan, entityQuery);
			DataAccessService.Execute(CommandType.Text, selectStatement, out reader, commandTimeout);
			return reader;
		}

		/// <summary>
		/// Reads exactly the columns that GetColumnsToSelect chose, by checking the same Load and
		/// not-Dirty conditions, so each column it reads is present in the reader.
		/// </summary>
		protected IncidentWorkflowGroup LoadFromReader(IncidentWorkflowGroup incidentWorkflowGroup, IDataReader reader)
		{
			ValidateEntity(incidentWorkflowGroup, "incidentWorkflowGroup");

			// With LoadProperties off, only the identifier given at construction is set.
			if (!incidentWorkflowGroup.LoadSpan.LoadProperties) return incidentWorkflowGroup;
			// The loading status brackets the property assignments below and is switched off again
			// before the method returns.
			incidentWorkflowGroup.SetLoadingStatus(true);

			if (incidentWorkflowGroup.LoadSpan.WorkflowGroupGuid.Load && incidentWorkflowGroup.LoadSpan.WorkflowGroupGuid.State != LoadSpanState.Dirty)
				incidentWorkflowGroup.WorkflowGroupGuid = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.WorkflowGroupGuid, Guid.Empty);

			var incidentIdentifier = default(Int32);
			if (incidentWorkflowGroup.LoadSpan.Incident.Load && incidentWorkflowGroup.LoadSpan.Incident.State != LoadSpanState.Dirty)
			{
				incidentIdentifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.IncidentIdentifier, default(Int32));
				// A positive key replaces Incident only when it differs from the current one. A
				// NULL or 0 key reads as default 0 and installs an empty new Incident().
				if (incidentIdentifier > 0)
				{
					if (incidentIdentifier != incidentWorkflowGroup.Incident.Identifier)
						incidentWorkflowGroup.Incident = new Incident(incidentIdentifier);
				}
				else
				{
					incidentWorkflowGroup.Incident = new Incident();
				}
			}

			incidentWorkflowGroup.SetLoadingStatus(false);
			return incidentWorkflowGroup;
		}

		#region Statement Helper Methods

		/// <summary>
		/// With paging on, and for example StartRowIndex 20 and MaximumRows 10, the result is
		/// SELECT cols FROM (SELECT cols, ROW_NUMBER() OVER(ORDER BY sort or ID) as RowNum FROM
		/// table joins where) as INCIDENT_WORKFLOW_GROUP_RELATIONSHIP WHERE RowNum BETWEEN 21 AND
		/// 30 ORDER BY RowNum.
		/// </summary>
		protected String GetSelectStatement(IncidentWorkflowGroupLoadSpan loadSpan, EntityQuery entityQuery)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			var selectStatement = new StringBuilder("SELECT ");
			String columnsToSelect = GetColumnsToSelect(loadSpan);

			selectStatement.Append(columnsToSelect);

			if (entityQuery != null && entityQuery.EnablePaging)
			{
				selectStatement.Append(", ROW_NUMBER() OVER(ORDER BY ");
				if (String.IsNullOrEmpty(entityQuery.SortExpression))
				{
					selectStatement.Append(String.Format("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier));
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
				selectStatement.Append(entityQuery.GetJoinStatement(DataDefinitionsBase.AddJoinsForPropertyName));
				selectStatement.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
			}

			// A plain ORDER BY is added only without paging; with paging, the order comes from
			// ROW_NUMBER and the outer ORDER BY RowNum.
			if (entityQuery != null && !String.IsNullOrEmpty(entityQuery.SortExpression) && !entityQuery.EnablePaging)
			{
				selectStatement.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
			}

			if (entityQuery != null && entityQuery.EnablePaging)
			{
				// The outer column list keeps its table-qualified names, which still resolve
				// because the subquery is aliased with the table name.
				selectStatement.Insert(0, String.Format("SELECT {0} FROM (", columnsToSelect));
				selectStatement.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum",
					DataDefinitionsBase.Table,
					(entityQuery.StartRowIndex + 1).ToString(),
					(entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
			}

			return selectStatement.ToString();
		}

		/// <summary>
		/// ID is always first. Dirty fields are left out, so a reload cannot overwrite them.
		/// </summary>
		protected String GetColumnsToSelect(IncidentWorkflowGroupLoadSpan loadSpan)
		{
			var columnsToSelect = new StringBuilder();

			columnsToSelect.AppendFormat("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);
			if (loadSpan.WorkflowGroupGuid.Load && loadSpan.WorkflowGroupGuid.State != LoadSpanState.Dirty)
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.WorkflowGroupGuid);

			if (loadSpan.Incident.Load && loadSpan.Incident.State != LoadSpanState.Dirty)
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.IncidentIdentifier);

			return columnsToSelect.ToString();
		}

		#endregion

		#endregion

		#endregion

		/// <summary>
		/// Holds the table and column names, the ColumnInfo parameter types, and the callbacks
		/// EntityQuery uses to turn property names into SQL.
		/// </summary>
		internal class DataDefinitionsBase
		{
			public const String Table = "INCIDENT_WORKFLOW_GROUP_RELATIONSHIP";
			public const String Identifier = "ID";
			public const String WorkflowGroupGuid = "WORKFLOW_GROUP_GUID";
			public const String IncidentIdentifier = "ID_INCIDENT";

			public static readonly ColumnInfo IdentifierColumn = new ColumnInfo("ID", ParameterType.Int32);
			public static readonly ColumnInfo WorkflowGroupGuidColumn = new ColumnInfo("WORKFLOW_GROUP_GUID", ParameterType.Guid, 16);
			public static readonly ColumnInfo IncidentIdentifierColumn = new ColumnInfo("ID_INCIDENT", ParameterType.Int32);

			/// <summary>
			/// Turns a property name in a sort or where expression into a qualified column. For
			/// example, "WorkflowGroupGuid DESC" becomes
			/// "INCIDENT_WORKFLOW_GROUP_RELATIONSHIP.WORKFLOW_GROUP_GUID DESC". Paths that start
			/// with "Incident." are handed to the incident definitions under the alias
			/// INCIDENTS__ID_INCIDENT, and any other name throws NotSupportedException.
			/// </summary>
			public static String ResolvePropertyName(String valueContainingPropertyName, String tableAlias)
			{
				if (String.IsNullOrEmpty(tableAlias)) tableAlias = Table;

				String tableAliasNameString = tableAlias + ".";

				if (valueContainingPropertyName.StartsWith("Incident."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("Incident.", String.Empty);
					return IncidentProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, String.Format("{0}__{1}", "INCIDENTS", IncidentIdentifier));
				}

				if (valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier "))
					return valueContainingPropertyName.Replace("Identifier", tableAliasNameString + Identifier);
				if (valueContainingPropertyName.Equals("WorkflowGroupGuid") || valueContainingPropertyName.StartsWith("WorkflowGroupGuid "))
					return valueContainingPropertyName.Replace("WorkflowGroupGuid", tableAliasNameString + WorkflowGroupGuid);

				throw new NotSupportedException(String.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
			}

			/// <summary>
			/// For an "Incident." path, adds one join from tableAlias.ID_INCIDENT to INCIDENTS.ID
			/// under the alias INCIDENTS__ID_INCIDENT. The join is skipped when an existing join
			/// already contains that alias. The method then recurses into the incident definitions
			/// so that deeper paths add their own joins, while other names add nothing.
			/// </summary>
			public static void AddJoinsForPropertyName(String valueContainingPropertyName, List<String> joins, Boolean innerJoin, String tableAlias)
			{
				String joinTableAlias = null;
				if (String.IsNullOrEmpty(tableAlias)) tableAlias = Table;

				if (valueContainingPropertyName.StartsWith("Incident."))
				{
					joinTableAlias = String.Format("{0}__{1}", "INCIDENTS", IncidentIdentifier);
					if (joins.TrueForAll(value => !value.Contains(joinTableAlias)))
					{
						joins.Add(String.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}",
						innerJoin ? "INNER" : "LEFT OUTER", "INCIDENTS", joinTableAlias,
						tableAlias, IncidentIdentifier, Identifier));
					}

					valueContainingPropertyName = valueContainingPropertyName.Replace("Incident.", String.Empty);
					IncidentProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}
			}
		}
	}
}
