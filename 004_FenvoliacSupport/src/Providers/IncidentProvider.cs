/*
 * Adds incident-specific reads and writes on top of the generated incident provider. Each method
 * that touches the database registers named parameters on the shared DataAccessService, then runs
 * inline SQL, a stored procedure or the base Load, and clears the parameters in a finally block so
 * the next command starts with an empty parameter list. DataDefinitions adds table, column and
 * procedure names for the route history, problem and change link tables, and
 * ProblemRelatedIncidents re-exposes two of them for another provider. The operations cover
 * loading by workflow instance or number, finding a parent, detecting source incidents, storing
 * the effective SLA, workflow dependencies, route history, data copying and custom field linking.
 */
using System;
using System.Data;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers.Generated;
using Fenvolia.Data.Access;

namespace Fenvolia.cSupport.Providers
{
	/// <summary>
	/// This class represents a specific data provider for <see cref="Incident"/>
	/// It can be extended and modified to customize the 
	/// data retrieval and sending operations.
	/// </summary>
	internal class IncidentProvider : IncidentProviderBase
	{
		#region PrivateTypes
		/// <summary>
		/// Extends the base definitions; the new modifier hides any inherited member with the same
		/// name, and every column added here is an Int column.
		/// </summary>
		internal class DataDefinitions : DataDefinitionsBase
		{
			public static readonly new ColumnInfo EffectiveSlaIdentifierColumn = new ColumnInfo(DataDefinitions.EffectiveSlaIdentifier, ParameterType.Int);
			public static readonly new ColumnInfo IncidentRouteIncidentIdentifierColumn = new ColumnInfo(DataDefinitions.IncidentRouteIncidentIdentifier, ParameterType.Int);
			public static readonly new ColumnInfo IncidentRouteAssigneeIdentifierColumn = new ColumnInfo(DataDefinitions.IncidentRouteAssigneeIdentifier, ParameterType.Int);
			public static readonly new ColumnInfo ProblemRelatedIncidentsIncidentIdentifierColumn = new ColumnInfo(DataDefinitions.ProblemRelatedIncidentsIncidentIdentifier, ParameterType.Int);
			public static readonly new ColumnInfo ProblemRelatedIncidentsProblemIdentifierColumn = new ColumnInfo(DataDefinitions.ProblemRelatedIncidentsProblemIdentifier, ParameterType.Int);
			public static readonly new ColumnInfo ChangeAssociatedIncidentsIncidentIdentifierColumn = new ColumnInfo(DataDefinitions.ChangeAssociatedIncidentsIncidentIdentifier, ParameterType.Int);
			public static readonly new ColumnInfo ChangeAssociatedIncidentsChangeIdentifierColumn = new ColumnInfo(DataDefinitions.ChangeAssociatedIncidentsChangeIdentifier, ParameterType.Int);
			public static readonly new ColumnInfo ChangeAssociatedAssetsAssetIdentifierColumn = new ColumnInfo(DataDefinitions.ChangeAssociatedAssetsAssetIdentifier, ParameterType.Int);
			public static readonly new ColumnInfo ChangeAssociatedAssetsChangeIdentifierColumn = new ColumnInfo(DataDefinitions.ChangeAssociatedAssetsChangeIdentifier, ParameterType.Int);

			/// <summary>
			/// ID_INCIDENT is the incident key in three different link tables, so each table keeps
			/// its own constant even though the values match.
			/// </summary>
			public const string EffectiveSlaIdentifier = "ID_SLA";
			public const string IncidentRouteHistoryTable = "INC_LOAD_BAL_ROUTE_HISTORY";
			public const string IncidentRouteIncidentIdentifier = "ID_INCIDENT";
			public const string IncidentRouteAssigneeIdentifier = "ID_ASSIGNEE";

			/// <summary>
			/// Stored procedure run by GetParent; it is expected to return a row with an ID column.
			/// </summary>
			public const string IncidentGetParent = "INCIDENT_GET_PARENT";

			public const string ProblemRelatedIncidentsTable = "PROBLEM_RELATED_INCIDENTS";
			public const string ProblemRelatedIncidentsIncidentIdentifier = "ID_INCIDENT";
			public const string ProblemRelatedIncidentsProblemIdentifier = "ID_PROBLEM";

			public const string ChangeAssociatedIncidentsTable = "CHANGE_ASSOCIATED_INCIDENTS";
			public const string ChangeAssociatedIncidentsIncidentIdentifier = "ID_INCIDENT";
			public const string ChangeAssociatedIncidentsChangeIdentifier = "ID_CHANGE";

			public const string ChangeAssociatedAssetsTable = "CHANGE_ASSETS";
			public const string ChangeAssociatedAssetsAssetIdentifier = "ID_ASSET";
			public const string ChangeAssociatedAssetsChangeIdentifier = "ID_CHANGE";

			/// <summary>
			/// The INCIDENTS table under the spelling of the customer collection provider's
			/// end-user desktop queries.
			/// </summary>
			public const string INCIDENTS_TABLE = Table;
		}

		/// <summary>
		/// PROBLEM_RELATED_INCIDENTS as the problem collection provider reads it: the table name
		/// and the column definitions of its two keys.
		/// </summary>
		internal static class ProblemRelatedIncidents
		{
			/// <summary>
			/// Aliases of the DataDefinitions entries, so readers of the link table need no
			/// knowledge of DataDefinitions.
			/// </summary>
			internal const string TableName = DataDefinitions.ProblemRelatedIncidentsTable;
			internal static readonly ColumnInfo ProblemIdentifierDefinition = DataDefinitions.ProblemRelatedIncidentsProblemIdentifierColumn;
			internal static readonly ColumnInfo IncidentIdentifierDefinition = DataDefinitions.ProblemRelatedIncidentsIncidentIdentifierColumn;
		}
		#endregion

		#region ApprovalWorkflow

		/// <summary>
		/// Loads the incident whose current approval workflow GUID matches the given instance;
		/// Guid.Empty is rejected before any parameter is registered.
		/// </summary>
		internal Incident GetApprovalWorkflowIncident(Guid workflowInstanceIdentifier, IncidentLoadSpan loadSpan)
		{
			if (workflowInstanceIdentifier == Guid.Empty)
			{
				throw new ArgumentException("The workflow instance identifier cannot be empty.", "workflowInstanceIdentifier");
			}

			EntityQuery query = new EntityQuery();
			// The column is qualified with the incidents table name so the condition stays
			// unambiguous if Load joins other tables.
			query.CustomWhereCondition = string.Format("{0}.{1} = @workflowIdentifier", DataDefinitions.Table, DataDefinitions.CurrentApprovalWorkflowGuid);

			try
			{
				// The parameter must be registered before Load, because Load runs the query whose
				// condition refers to @workflowIdentifier.
				DataAccessService.AddParameter("@workflowIdentifier", DataDefinitions.CurrentApprovalWorkflowGuidColumn, workflowInstanceIdentifier);
				return this.Load(loadSpan, query);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		#endregion

		#region GetParent

		/// <summary>
		/// Returns the incident's parent incident, if any.
		/// </summary>
		internal Incident GetParent(Incident incident, IncidentLoadSpan loadSpan)
		{
			// Dereferences incident, so a null argument throws NullReferenceException rather than
			// ArgumentNullException.
			return GetParent(incident.Identifier, loadSpan);
		}

		/// <summary>
		/// Returns the incident's parent incident, if any.
		/// </summary>
		internal Incident GetParent(int identifier, IncidentLoadSpan loadSpan)
		{
			// Validation runs before any parameter is added, so a rejected load span leaves no
			// parameter behind.
			this.ValidateLoadSpan(loadSpan, "loadSpan");
			Incident parent = null;
			int id = 0;
			IDataReader reader = null;
			DataAccessService.AddParameter("@incidentIdentifier", ParameterDirection.Input, ParameterType.Int, 4, identifier);

			try
			{
				// Only the first row is read; its ID column defaults to 0 when the value is
				// missing.
				DataAccessService.Execute(CommandType.StoredProcedure, DataDefinitions.IncidentGetParent, out reader);
				if (reader != null && reader.Read())
				{
					id = DataAccessHelper.GetValueFromReader(reader, "ID", 0);
					parent = new Incident(id, loadSpan);
				}
				else
				{
					// With no row, an empty incident is returned instead of null.
					parent = new Incident(); //empty
				}

			}
			finally
			{
				if (reader != null)
				{
					reader.Close();
				}
				DataAccessService.ClearParameters();
				if (parent == null)
				{
					parent = new Incident();//empty
				}
			}
			// Callers get a loaded parent or an empty incident, never null, unless an exception
			// escapes.
			return parent;
		}
		#endregion

		#region UpdateStaticEffectiveSla

		/// <summary>
		/// Returns true when at least one CHANGES or PROBLEMS row names this incident as its source
		/// incident.
		/// </summary>
		internal bool IsSourceIncident(Incident incident)
		{
			// With both left joins, rows where neither side matched are filtered out. Example: one
			// change and two problems referencing the incident give 1×2 = 2 joined rows, count 2,
			// so true; with no references the single unmatched row is removed, count 0, so false.
			string _Select = string.Format(
				"SELECT COUNT({0}.{1})" +
				" FROM {0}" +
				" LEFT OUTER JOIN {2} ON {0}.{1} = {2}.{3}" +
				" LEFT OUTER JOIN {4} ON {0}.{1} = {4}.{5}" +
				" WHERE {0}.{1} = @idIncident" +
				" AND ({2}.{3} IS NOT NULL OR {4}.{5} IS NOT NULL)",
				IncidentProvider.DataDefinitions.Table,
				IncidentProvider.DataDefinitions.Identifier,
				"CHANGES",
				"ID_SOURCE_INCIDENT",
				"PROBLEMS",
				"ID_SOURCE_INCIDENT");
			try
			{
				DataAccessService.AddParameter("@idIncident", DataDefinitions.IdentifierColumn, incident.Identifier);
				// The scalar is unboxed as int before comparing with zero.
				return ((int)DataAccessService.ExecuteScalar(CommandType.Text, _Select) > 0);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// Updates the static assigned effective SLA identifier in the database.
		/// </summary>
		/// <param name="incident"></param>
		internal void UpdateStaticEffectiveSla(Incident incident)
		{
			// Writes the incident's effective SLA identifier into ID_SLA, or NULL when there is no
			// stored SLA.
			System.Text.StringBuilder updateSql = new System.Text.StringBuilder("UPDATE ");
			updateSql.Append(DataDefinitions.Table);
			updateSql.Append(" SET ");
			updateSql.Append(DataDefinitions.EffectiveSlaIdentifier);
			updateSql.Append(" = @StaticEffectiveSlaIdentifier");
			updateSql.Append(" WHERE ");
			updateSql.Append(DataDefinitions.Identifier);
			updateSql.Append(" = @identifier");

			try
			{
				// Marks the effective SLA in the incident's load span as to be loaded before it is
				// read below.
				incident.LoadSpan.EffectiveSla.Load = true;
				// A new (unsaved) effective SLA has no database row, so the column is cleared with
				// DBNull instead of storing its identifier.
				if (incident.EffectiveSla.IsNew)
				{
					DataAccessService.AddParameter("@StaticEffectiveSlaIdentifier", DataDefinitions.StaticEffectiveSlaIdentifierColumn, System.DBNull.Value);
				}
				else
					DataAccessService.AddParameter("@StaticEffectiveSlaIdentifier", DataDefinitions.StaticEffectiveSlaIdentifierColumn, incident.EffectiveSla.Identifier);
				DataAccessService.AddParameter("@identifier", DataDefinitions.IdentifierColumn, incident.Identifier);

				DataAccessService.Execute(CommandType.Text, updateSql.ToString());
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}
		#endregion

		#region UpdateWorkflowDependencies
		/// <summary>
		/// Runs the workflow dependency procedure inside its own transaction. It commits on
		/// success; on failure it rolls back and rethrows, and it clears the parameters either way.
		/// </summary>
		internal void UpdateWorkflowDependencies(Incident incident, bool validateDependancies)
		{
			try
			{
				TransactionManager.BeginTransaction();

				DataAccessService.AddParameter("@incidentID", DataDefinitions.IdentifierColumn, incident.Identifier);
				DataAccessService.AddParameter("@validateDependancies", DataDefinitions.IdentifierColumn, validateDependancies);
				DataAccessService.Execute(CommandType.StoredProcedure, "INCIDENT_WORKFLOW_UPDATE_DEPENDENCIES");

				TransactionManager.ActiveTransaction.Commit();
			}
			catch (Exception ex)
			{
				// The failure may come from BeginTransaction itself, when no transaction is active
				// to roll back.
				if (TransactionManager.InTransaction)
				{
					TransactionManager.ActiveTransaction.Rollback(ex);
				}
				// A bare throw rethrows the original exception with its stack trace intact.
				throw;
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}
		#endregion

		#region Incident Route History
		/// <summary>
		/// Appends to the route history in two statements. The first records the previous assignee
		/// only when the incident has no history yet. The second always records the current
		/// assignee. Example: reassigning from A to B on an empty history stores A then B; a later
		/// move to C stores only C, giving A, B, C. PreviousAssignee and Assignee must both be set.
		/// </summary>
		internal void AddIncidentRouteHistory(Incident incident)
		{
			// The existence check reads an ID column of the history table, so that table must have
			// one.
			string _Insert
				= string.Format(
					"IF NOT EXISTS (SELECT ID FROM {0} WHERE {1} = @identifier) " +
					"BEGIN " +
					" INSERT INTO {0}" +
					" ({1}, {2})" +
					" VALUES (@identifier, @assigneeID) " +
					" END ",
					IncidentProvider.DataDefinitions.IncidentRouteHistoryTable,
					IncidentProvider.DataDefinitions.IncidentRouteIncidentIdentifier,
					IncidentProvider.DataDefinitions.IncidentRouteAssigneeIdentifier);
					
			try
			{
				DataAccessService.AddParameter("@identifier",
					IncidentProvider.DataDefinitions.IncidentRouteIncidentIdentifierColumn,
					incident.Identifier);
				DataAccessService.AddParameter("@assigneeID",
					IncidentProvider.DataDefinitions.IncidentRouteAssigneeIdentifierColumn,
					incident.PreviousAssignee.Identifier);

				DataAccessService.Execute(CommandType.Text, _Insert);
			}
			finally
			{
				// Clearing here is required, because the second statement registers the same
				// parameter names again.
				DataAccessService.ClearParameters();
			}


			string sql = string.Format(
					"INSERT INTO {0}" +
					" ({1}, {2})" +
					" VALUES (@identifier, @assigneeID)",
					IncidentProvider.DataDefinitions.IncidentRouteHistoryTable,
					IncidentProvider.DataDefinitions.IncidentRouteIncidentIdentifier,
					IncidentProvider.DataDefinitions.IncidentRouteAssigneeIdentifier);
			try
			{
				DataAccessService.AddParameter("@identifier",
					IncidentProvider.DataDefinitions.IncidentRouteIncidentIdentifierColumn,
					incident.Identifier);
				DataAccessService.AddParameter("@assigneeID",
					IncidentProvider.DataDefinitions.IncidentRouteAssigneeIdentifierColumn,
					incident.Assignee.Identifier);

				DataAccessService.Execute(CommandType.Text, sql);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// Deletes every route history row for the incident; if there are none, nothing changes.
		/// </summary>
		internal void ClearIncidentRouteHistory(Incident incident)
		{

			string sql = string.Format(
				@"DELETE FROM {0} WHERE {1} = @identifier", 
				IncidentProvider.DataDefinitions.IncidentRouteHistoryTable,
				IncidentProvider.DataDefinitions.IncidentRouteIncidentIdentifier);

			try
			{
				DataAccessService.AddParameter("@identifier",
					IncidentProvider.DataDefinitions.IncidentRouteIncidentIdentifierColumn,
					incident.Identifier);

				DataAccessService.Execute(CommandType.Text, sql);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}
		#endregion

		#region GetIncidentByNumber
		/// <summary>
		/// Gets the incident by number.
		/// </summary>
		/// <param name="loadSpan">The load span.</param>
		/// <param name="number">The number.</param>
		internal Incident GetIncidentByNumber(IncidentLoadSpan loadSpan, string number)
		{
			// The Number column is used unqualified in the condition.
			Incident incident = null;
			ValidateLoadSpan(loadSpan, "loadSpan");

			EntityQuery query = new EntityQuery();
			query.CustomWhereCondition = string.Format("{0} = @number", DataDefinitions.Number);

			try
			{
				DataAccessService.AddParameter("@number", DataDefinitions.NumberColumn, number);
				incident = this.Load(loadSpan, query);

				// A number that matches nothing yields an incident built with identifier 0 and the
				// given load span instead of null.
				return incident ?? new Incident(0, loadSpan);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		#endregion

		#region CopyIncidentData

		/// <summary>
		/// Passes both incidents' identifiers and numbers to COPY_INCIDENT_DATA, with a fixed work
		/// item type value of 16.
		/// </summary>
		internal void CopyIncidentData(Incident parent, Incident child)
		{
			try
			{
				DataAccessService.AddParameter("@id_parent", DataDefinitions.IdentifierColumn, parent.Identifier);
				DataAccessService.AddParameter("@id_child", DataDefinitions.IdentifierColumn, child.Identifier);
				DataAccessService.AddParameter("@incident_number_parent", DataDefinitions.NumberColumn, parent.Number);
				DataAccessService.AddParameter("@incident_number_child", DataDefinitions.NumberColumn, child.Number);
				DataAccessService.AddParameter("@workitem_type", ParameterDirection.Input, ParameterType.Int, 4, 16);

				DataAccessService.Execute(CommandType.StoredProcedure, "COPY_INCIDENT_DATA");
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}
		#endregion

		#region UpdateCustomFieldIdentifiers

		/// <summary>
		/// Links custom field rows stored under the incident's number to its identifier by setting
		/// ID_INCIDENT on every row with that number.
		/// </summary>
		internal void UpdateCustomFieldIdentifiers(Incident incident)
		{
			System.Text.StringBuilder updateSql = new System.Text.StringBuilder();

			// Update the Incident custom fields so that the incident number are updated
			updateSql.AppendFormat("UPDATE {0} SET {1} = @incidentId WHERE {2} = @incidentNumber",
				"INCIDENT_CUSTOM_FIELDS",
				"ID_INCIDENT",
				"INCIDENT_NUMBER");

			try
			{
				DataAccessService.AddParameter("@incidentId", ParameterDirection.Input, ParameterType.Int, 4, incident.Identifier);
				// The number is sent as NVarChar with size 10.
				DataAccessService.AddParameter("@incidentNumber", ParameterDirection.Input, ParameterType.NVarChar, 10, incident.Number);
				DataAccessService.Execute(CommandType.Text, updateSql.ToString());
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}
		#endregion
	}
}
