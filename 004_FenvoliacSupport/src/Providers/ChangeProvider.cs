namespace Fenvolia.cSupport.Providers
{
	using System;
	using Fenvolia.Data.Access;
	using Fenvolia.cSupport.Entities;
	using Fenvolia.cSupport.Entities.Collections;
	using Fenvolia.cSupport.Entities.LoadSpans;
	using Fenvolia.cSupport.Providers.Generated;
	// The SQL text of this provider names tables and columns unqualified (CHANGES, ID,
	// CHANGE_ASSOCIATED_PROBLEMS); they are declared in DataDefinitions below.
	using static Fenvolia.cSupport.Providers.ChangeProvider.DataDefinitions;

	/// <summary>This is a component of the mivaTix Framework.</summary>
	internal class ChangeProvider : ChangeProviderBase
	{
		#region internal definitions

		/// <summary>
		/// Table and column names for the custom field, link and route history tables. The
		/// ColumnInfo fields pair a column with its parameter type for AddParameter. They may refer
		/// to constants declared further down, because consts are resolved at compile time.
		/// </summary>
		internal class DataDefinitions : DataDefinitionsBase
		{
			public static readonly ColumnInfo ChangeAssociatedProblemsProblemIdentifierColumn = new ColumnInfo(
				ChangeAssociatedProblemsProblemIdentifier, ParameterType.Integer);
			public static readonly ColumnInfo ChangeAssociatedProblemsChangeIdentifierColumn = new ColumnInfo(
				ChangeAssociatedProblemsChangeIdentifier, ParameterType.Integer);

			public static readonly ColumnInfo ChangeAssociatedChangesFirstChangeIdentifierColumn = new ColumnInfo(
				ChangeAssociatedChangesFirstChangeIdentifier, ParameterType.Integer);
			public static readonly ColumnInfo ChangeAssociatedChangesSecondChangeIdentifierColumn = new ColumnInfo(
				ChangeAssociatedChangesSecondChangeIdentifier, ParameterType.Integer);

			public static readonly ColumnInfo ChangeRouteChangeIdentifierColumn = new ColumnInfo(ChangeRouteChangeIdentifier, ParameterType.Integer);
			public static readonly ColumnInfo ChangeRouteAssigneeIdentifierColumn = new ColumnInfo(ChangeRouteAssigneeIdentifier, ParameterType.Integer);

			public const string CustomFieldsTable = "CHANGE_CUSTOM_FIELDS";

			public const string CustomFieldsFieldId = "ID_FIELD";

			public const string CustomFieldsChangeNumber = "CHANGE_NUMBER";

			public const string CustomFieldsData = "DATA";

			/// <summary>
			/// ID_CHANGE is the name in several tables. Use the constant that belongs to the table
			/// being queried.
			/// </summary>
			public const string CustomFieldsChangeId = "ID_CHANGE";

			public const string ChangeAssociatedProblemsTable = "CHANGE_ASSOCIATED_PROBLEMS";

			public const string ChangeAssociatedProblemsProblemIdentifier = "ID_PROBLEM";

			public const string ChangeAssociatedProblemsChangeIdentifier = "ID_CHANGE";

			public const string ChangeAssociatedChangesTable = "CHANGE_ASSOCIATED_CHANGES";

			public const string ChangeAssociatedChangesFirstChangeIdentifier = "ID_FIRST_CHANGE";

			public const string ChangeAssociatedChangesSecondChangeIdentifier = "ID_SECOND_CHANGE";

			/// <summary>
			/// Each row is one assignee the change was routed to. Rows are added by
			/// AddChangeRouteHistory and removed by ClearChangeRouteHistory.
			/// </summary>
			public const string ChangeRouteHistoryTable = "CHANGE_LOAD_BALANCE_ROUTE_HISTORY";

			public const string ChangeRouteChangeIdentifier = "ID_CHANGE";

			public const string ChangeRouteAssigneeIdentifier = "ID_ASSIGNEE";

			/// <summary>
			/// The upper-case names the SQL text of this provider is written with. The CHANGES
			/// columns alias the generated names; the link and history tables are those of the
			/// database script. CHANGES_TABLE serves the customer collection provider.
			/// </summary>
			internal const string CHANGES = Table;
			internal const string CHANGES_TABLE = Table;
			internal const string ID = Identifier;
			internal const string NUMBER = Number;
			internal const string ID_SLA = StaticEffectiveSlaIdentifier;
			internal const string ID_WORKFLOW = WorkflowIdentifier;
			internal const string APPROVAL_WORKFLOW_GUID = CurrentApprovalWorkflowGuid;

			internal const string ID_CHANGE = "ID_CHANGE";
			internal const string ID_INCIDENT = "ID_INCIDENT";
			internal const string ID_PROBLEM = "ID_PROBLEM";

			internal const string CHANGE_ASSOCIATED_PROBLEMS = ChangeAssociatedProblemsTable;
			internal const string CHANGE_ASSOCIATED_INCIDENTS = "CHANGE_ASSOCIATED_INCIDENTS";
			internal const string CHANGE_ASSOCIATED_CHANGES = ChangeAssociatedChangesTable;
			internal const string ID_FIRST_CHANGE = ChangeAssociatedChangesFirstChangeIdentifier;
			internal const string ID_SECOND_CHANGE = ChangeAssociatedChangesSecondChangeIdentifier;

			/// <summary>
			/// CHANGE_WORK_HISTORY keys its rows by the change's number; TIME_WORKED is an int per
			/// row.
			/// </summary>
			internal const string CHANGE_WORK_HISTORY = "CHANGE_WORK_HISTORY";
			internal const string CHANGE_NUMBER = "CHANGE_NUMBER";
			internal const string TIME_WORKED = "TIME_WORKED";

			/// <summary>
			/// A purchase names the change it was created from in PURCHASES.ID_SOURCE_CHANGE.
			/// </summary>
			internal const string PURCHASES = PurchaseProvider.DataDefinitions.Table;
			internal const string ID_SOURCE_CHANGE = PurchaseProvider.DataDefinitions.SourceChangeIdentifier;

			public DataDefinitions()
			{
			}
		}

		/// <summary>
		/// CHANGE_ASSOCIATED_PROBLEMS as the problem collection provider reads it: the table name
		/// and the column definitions of its two keys.
		/// </summary>
		internal static class ChangeAssociatedProblems
		{
			internal const string TableName = DataDefinitions.ChangeAssociatedProblemsTable;
			internal static readonly ColumnInfo ProblemIdentifierDefinition = DataDefinitions.ChangeAssociatedProblemsProblemIdentifierColumn;
			internal static readonly ColumnInfo ChangeIdentifierDefinition = DataDefinitions.ChangeAssociatedProblemsChangeIdentifierColumn;
		}

		#endregion

		#region internal methods

		/// <summary>
		/// Gets the change by its number.
		/// </summary>
		/// <param name="number"> Change Number </param>
		/// <param name="loadSpan"> LoadSpans specification </param>
		/// <returns></returns>
		internal Change GetChangeByNumber(string number, ChangeLoadSpan loadSpan)
		{
			#region input validation

			ValidateLoadSpan(loadSpan, "loadSpan");

			#endregion

			var loadQuery = new EntityQuery();

			// The number is passed as a parameter and never put into the SQL text.
			loadQuery.CustomWhereCondition = string.Format("{0} = @number", NUMBER);

			try
			{
				DataAccessService.AddParameter("@number", DataDefinitions.NumberColumn, number);

				ChangeCollection changes = this.LoadCollection(loadSpan, loadQuery);

				// If several changes share the number, only the first row loaded is returned.
				if (changes.Count > 0)
				{
					return changes[0];
				}
				else
				{
					// return a change with an identifier nonexistent in the datastore
					return new Change(0, loadSpan);
				}
			}
			finally
			{
				// Parameters live on the shared DataAccessService, so they are cleared even when
				// the load throws. Otherwise the next command would carry @number along.
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// Deletes the specified change.
		/// </summary>
		/// <param name="change"> Change to be deleted. </param>
		internal void Delete(Change change)
		{
			#region input validation

			this.ValidateEntity(change, "change");

			#endregion

			// at first we have to delete dependences

			string updateCommandText = String.Format("UPDATE {0} SET {1} = NULL WHERE {1} = @identifier",
				CHANGE_ASSOCIATED_CHANGES, ID_SECOND_CHANGE);

			string deleteCommandText = String.Format("DELETE FROM {0} WHERE {1} = @identifier", CHANGES, ID);

			try
			{
				DataAccessService.AddParameter("@identifier", DataDefinitions.IdentifierColumn, change.Identifier);

				DataAccessService.Execute(System.Data.CommandType.Text, updateCommandText);

				DataAccessService.Execute(System.Data.CommandType.Text, deleteCommandText);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// Gets all custom fields for selected change.
		/// </summary>
		/// <param name="change"></param>
		/// <param name="eudId">Identifier of employee of view. IdentifierNonexistent for nothing, not impersonated user. </param>
		/// <returns> DataSet with information about custom fields. </returns>
		internal System.Data.DataSet GetCustomFieldsForChange(Change change, int eudId)
		{
			// An unsaved change has no stored fields, so callers get null here rather than an
			// empty DataSet.
			if (change.IsNew)
			{
				return null;
			}

			try
			{
				DataAccessService.AddParameter("@changeID", System.Data.ParameterDirection.Input,
					Fenvolia.Data.Access.ParameterType.Integer, 4, change.Identifier);

				// eudId is passed through unchanged, including the nonexistent-identifier value
				// for a user who is not impersonated.
				DataAccessService.AddParameter("@eudID", System.Data.ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.Integer, 4, eudId);

				System.Data.DataSet data;

				// The result table inside the DataSet is named CHANGE_CUSTOM_FIELDS.
				DataAccessService.Execute(System.Data.CommandType.StoredProcedure, "GET_CHANGE_CUSTOM_FIELDS",
					"CHANGE_CUSTOM_FIELDS", out data);

				return data;
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// Gets the time worked for change.
		/// </summary>
		/// <param name="change"></param>
		/// <returns> Time worked for selected change. </returns>
		internal int GetTimeWorkedForChange(Change change)
		{
			// Sums by change number, not by identifier. With no work rows, SUM gives NULL, and
			// that is returned as 0.
			string sqlQuery = string.Format("SELECT SUM({0}) FROM {1} WHERE {2} = @number",
				TIME_WORKED,
				CHANGE_WORK_HISTORY,
				CHANGE_NUMBER);

			try
			{
				DataAccessService.AddParameter("@number", DataDefinitions.NumberColumn, change.Number);
				object data = DataAccessService.ExecuteScalar(System.Data.CommandType.Text, sqlQuery);

				if (null != data && !(data is System.DBNull))
				{
					// The unboxing cast needs the SUM result to come back as a 32-bit integer. Any
					// other numeric type throws here.
					return (int) data;
				}
				else
				{
					return 0;
				}
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// Relates incident with change.
		/// </summary>
		/// <param name="change"></param>
		/// <param name="incident"></param>
		internal void SaveRelatedIncident(Change change, Incident incident)
		{
			// The link table is described by IncidentProvider, so its column definitions are used
			// for the parameters. As with problems, a repeat call sends another INSERT.
			string sqlQuery = string.Format("INSERT INTO {0} ({1}, {2}) VALUES (@id_incident, @id_change)",
				CHANGE_ASSOCIATED_INCIDENTS, ID_INCIDENT, ID_CHANGE);

			try
			{
				DataAccessService.AddParameter("@id_incident",
					IncidentProvider.DataDefinitions.ChangeAssociatedIncidentsIncidentIdentifierColumn, incident.Identifier);

				DataAccessService.AddParameter("@id_change",
					IncidentProvider.DataDefinitions.ChangeAssociatedIncidentsChangeIdentifierColumn, change.Identifier);

				DataAccessService.Execute(System.Data.CommandType.Text, sqlQuery);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// Relates problem with change.
		/// </summary>
		/// <param name="change"></param>
		/// <param name="problem"></param>
		internal void SaveRelatedProblem(Change change, Problem problem)
		{
			// No existence check is made. Calling this twice for the same pair sends a second
			// INSERT.
			string sqlQuery = string.Format("INSERT INTO {0} ({1}, {2}) VALUES (@id_problem, @id_change)",
				CHANGE_ASSOCIATED_PROBLEMS, ID_PROBLEM, ID_CHANGE);

			try
			{
				DataAccessService.AddParameter("@id_problem",
					ChangeProvider.DataDefinitions.ChangeAssociatedProblemsProblemIdentifierColumn, problem.Identifier);

				DataAccessService.AddParameter("@id_change",
					ChangeProvider.DataDefinitions.ChangeAssociatedProblemsChangeIdentifierColumn, change.Identifier);

				DataAccessService.Execute(System.Data.CommandType.Text, sqlQuery);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// Relates change with change.
		/// </summary>
		/// <param name="firstChange"></param>
		/// <param name="secondChange"></param>
		internal void SaveAssociatedChange(Change firstChange, Change secondChange)
		{
			// The pair is stored in the order given. RemoveAssociatedChange matches only that same
			// order, so a link saved as (A, B) is not removed by (B, A).
			string sqlQuery = string.Format(
				"INSERT INTO {0} ({1}, {2}) VALUES (@id_first_change, @id_second_change)", CHANGE_ASSOCIATED_CHANGES,
				ID_FIRST_CHANGE,
				ID_SECOND_CHANGE);

			try
			{
				DataAccessService.AddParameter("@id_first_change",
					ChangeProvider.DataDefinitions.ChangeAssociatedChangesFirstChangeIdentifierColumn, firstChange.Identifier);

				DataAccessService.AddParameter("@id_second_change",
					ChangeProvider.DataDefinitions.ChangeAssociatedChangesSecondChangeIdentifierColumn, secondChange.Identifier);

				DataAccessService.Execute(System.Data.CommandType.Text, sqlQuery);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// Deletes relation between change and problem.
		/// </summary>
		/// <param name="change"> Related Change. </param>
		/// <param name="problem"> Related problem. </param>
		internal void RemoveRelatedProblem(Change change, Problem problem)
		{
			string sqlQuery = string.Format("DELETE FROM {0} WHERE {1}=@id_change AND {2}=@id_problem",
				CHANGE_ASSOCIATED_PROBLEMS, ID_CHANGE, ID_PROBLEM);

			try
			{
				DataAccessService.AddParameter("@id_change",
					ChangeProvider.DataDefinitions.ChangeAssociatedProblemsChangeIdentifierColumn, change.Identifier);

				DataAccessService.AddParameter("@id_problem",
					ChangeProvider.DataDefinitions.ChangeAssociatedProblemsProblemIdentifierColumn, problem.Identifier);

				DataAccessService.Execute(System.Data.CommandType.Text, sqlQuery);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// Deletes relation between change and incident.
		/// </summary>
		/// <param name="change"> Related Change. </param>
		/// <param name="incident"> Related incident. </param>
		internal void RemoveRelatedIncident(Change change, Incident incident)
		{
			string sqlQuery = string.Format("DELETE FROM {0} WHERE {1} = @id_incident AND {2} = @id_change",
				CHANGE_ASSOCIATED_INCIDENTS, ID_INCIDENT, ID_CHANGE);

			try
			{
				DataAccessService.AddParameter("@id_incident",
					IncidentProvider.DataDefinitions.ChangeAssociatedIncidentsIncidentIdentifierColumn, incident.Identifier);

				DataAccessService.AddParameter("@id_change",
					IncidentProvider.DataDefinitions.ChangeAssociatedIncidentsChangeIdentifierColumn, change.Identifier);

				DataAccessService.Execute(System.Data.CommandType.Text, sqlQuery);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// Deletes relation between two changes
		/// </summary>
		/// <param name="firstChange"></param>
		/// <param name="secondChange"></param>
		internal void RemoveAssociatedChange(Change firstChange, Change secondChange)
		{
			// Matches first and second exactly as passed. It does not also try the reversed pair.
			string sqlQuery =
				string.Format("DELETE FROM {0} WHERE {1}=@id_first_change AND {2}=@id_second_change",
					CHANGE_ASSOCIATED_CHANGES,
					ID_FIRST_CHANGE,
					ID_SECOND_CHANGE);

			try
			{
				DataAccessService.AddParameter("@id_first_change",
					ChangeProvider.DataDefinitions.ChangeAssociatedChangesFirstChangeIdentifierColumn, firstChange.Identifier);

				DataAccessService.AddParameter("@id_second_change",
					ChangeProvider.DataDefinitions.ChangeAssociatedChangesSecondChangeIdentifierColumn, secondChange.Identifier);

				DataAccessService.Execute(System.Data.CommandType.Text, sqlQuery);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// Will run an update query on CHANGES table.
		/// Saves the SLA value, that was calculated for change after saving the change.
		/// Do not update the columns handled automatically by mivaTix:LASTMOD_TIME, LASTMOD_USER.
		/// </summary>
		/// <param name="change"></param>
		internal void UpdateStaticEffectiveSla(Change change)
		{
			System.Text.StringBuilder sql = new System.Text.StringBuilder("UPDATE ");

			sql.Append(CHANGES);
			sql.Append(" SET ");
			sql.Append(ID_SLA);
			sql.Append(" = @StaticEffectiveSlaIdentifier");
			sql.Append(" WHERE ");
			sql.Append(ID);
			sql.Append(" = @identifier");

			try
			{
				// Turned on before change.EffectiveSla is read. The change keeps this setting
				// after the call returns.
				change.LoadSpan.EffectiveSla.Load = true;


				// An SLA that has not been saved writes NULL rather than its identifier.
				if (change.EffectiveSla.IsNew)
				{
					DataAccessService.AddParameter("@StaticEffectiveSlaIdentifier",
						DataDefinitions.StaticEffectiveSlaIdentifierColumn, DBNull.Value);
				}
				else
				{
					DataAccessService.AddParameter("@StaticEffectiveSlaIdentifier",
						DataDefinitions.StaticEffectiveSlaIdentifierColumn, change.EffectiveSla.Identifier);
				}

				DataAccessService.AddParameter("@identifier", DataDefinitions.IdentifierColumn, change.Identifier);

				DataAccessService.Execute(System.Data.CommandType.Text, sql.ToString());
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// Adds new change route record into history.
		/// </summary>
		/// <param name="change"></param>
		internal void AddChangeRouteHistory(Change change)
		{
			// add new record
			String sqlQuery1 =
				String.Format(
					"IF NOT EXISTS (SELECT ID FROM {0} WHERE {1} = @identifier) BEGIN " +
					" INSERT INTO {0} ({1}, {2}) VALUES (@identifier, @assigneeID) " +
					" END ",ChangeProvider.DataDefinitions.ChangeRouteHistoryTable, ChangeProvider.DataDefinitions.ChangeRouteChangeIdentifier,
					ChangeProvider.DataDefinitions.ChangeRouteAssigneeIdentifier);

			try
			{
				DataAccessService.AddParameter("@identifier", ChangeProvider.DataDefinitions.ChangeRouteChangeIdentifierColumn,
					change.Identifier);
				DataAccessService.AddParameter("@assigneeID", ChangeProvider.DataDefinitions.ChangeRouteAssigneeIdentifierColumn,
					change.PreviousAssignee.Identifier);

				DataAccessService.Execute(System.Data.CommandType.Text, sqlQuery1);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
            

            // This INSERT always runs and appends the current assignee. On the first call for a
            // change, the history gets two rows (previous assignee, then current). Each later call
            // adds one row, for the current assignee only.
            string sqlQuery2 =
                String.Format("INSERT INTO {0} ({1}, {2}) VALUES (@identifier, @assigneeID)",
                                ChangeProvider.DataDefinitions.ChangeRouteHistoryTable,
                              ChangeProvider.DataDefinitions.ChangeRouteChangeIdentifier,
                              ChangeProvider.DataDefinitions.ChangeRouteAssigneeIdentifier);

            // The parameters were cleared after the first statement, so both have to be added
            // again here. The same names are reused for the second command.
            try{
                DataAccessService.AddParameter("@identifier",
                                                ChangeProvider.DataDefinitions.ChangeRouteChangeIdentifierColumn,
                                                change.Identifier);
                DataAccessService.AddParameter("@assigneeID",
                                                ChangeProvider.DataDefinitions.ChangeRouteAssigneeIdentifierColumn,
                                                change.Assignee.Identifier);

                DataAccessService.Execute(System.Data.CommandType.Text, sqlQuery2);

            }
               finally
                {
                DataAccessService.ClearParameters();
               }
            
		}

		/// <summary>
		/// Deletes records with route history for change.
		/// </summary>
		/// <param name="change"></param>
		internal void ClearChangeRouteHistory(Change change)
		{
			// Removes every route row for the change. The next AddChangeRouteHistory call then
			// seeds the history again with the previous assignee.
			String sqlQuery =
				String.Format("DELETE FROM {0} WHERE {1} = @identifier", ChangeProvider.DataDefinitions.ChangeRouteHistoryTable,
					ChangeProvider.DataDefinitions.ChangeRouteChangeIdentifier);

			try
			{
				DataAccessService.AddParameter("@identifier", ChangeProvider.DataDefinitions.ChangeRouteChangeIdentifierColumn,
					change.Identifier);

				DataAccessService.Execute(System.Data.CommandType.Text, sqlQuery);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// Update the identifier of the ChangeWorkflow instance.
		/// </summary>
		/// <param name="change">The change.</param>
		/// <param name="workflow">The workflow instance.</param>
		internal void UpdateCurrentWorkflowIdentifier(Change change, ChangeWorkflow workflow)
		{
			// For a new workflow, NULL goes straight into the SQL text and no @id_workflow
			// parameter is added. The condition here and the one below must stay the same, or the
			// command gets a missing or unused parameter.
			string sqlQuery = string.Format(
				"UPDATE {0} SET {1} = {3} WHERE {2} = @id_change",
				CHANGES,
				ID_WORKFLOW,
				ID,
				workflow.IsNew ? "NULL" : "@id_workflow"
				);

			try
			{
				if (!workflow.IsNew)
				{
					DataAccessService.AddParameter("@id_workflow",
						DataDefinitions.WorkflowIdentifierColumn, workflow.Identifier);
				}

				DataAccessService.AddParameter("@id_change", DataDefinitions.IdentifierColumn, change.Identifier);

				DataAccessService.Execute(System.Data.CommandType.Text, sqlQuery);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// Gets the change that owns the ApprovalWorkflow instance
		/// with the specified identifier.
		/// </summary>
		/// <param name="workflowInstanceIdentifier">The ApprovalWorkflow instance identifier.</param>
		/// <param name="loadSpan">The load span.</param>
		/// <returns>Change that owns ApprovalWorkflow instance with specified identifier.</returns>
		internal Change GetApprovalWorkflowChange(Guid workflowInstanceIdentifier, ChangeLoadSpan loadSpan)
		{
			// An empty GUID is rejected before any parameter is added, so nothing needs clearing
			// on that path.
			if (workflowInstanceIdentifier == Guid.Empty)
			{
				throw new ArgumentException("The workflow instance identifier cannot be empty.", "workflowInstanceIdentifier");
			}

			var query = new EntityQuery();

			// The column is qualified with the CHANGES table name inside the custom where
			// condition.
			query.CustomWhereCondition = string.Format("{0}.{1} = @workflowIdentifier",
				CHANGES, APPROVAL_WORKFLOW_GUID);

			try
			{
				DataAccessService.AddParameter("@workflowIdentifier",
					DataDefinitions.CurrentApprovalWorkflowGuidColumn, workflowInstanceIdentifier);

				return Load(loadSpan, query);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// it returns true if the given change was created as a source change for some purchase.
		/// </summary>
		/// <param name="change"></param>
		/// <returns></returns>
		internal bool IsSourceChange(Change change)
		{
			try
			{
				string sqlQuery = string.Format(
					@"SELECT COUNT({0}.{1}) FROM {0} INNER JOIN {2} ON {0}.{1} = {2}.{3} 
                    WHERE {0}.{1} = @idChange", CHANGES, ID, PURCHASES, ID_SOURCE_CHANGE);

				DataAccessService.AddParameter("@idChange", DataDefinitions.IdentifierColumn, change.Identifier);

				// COUNT always returns one row, so the scalar is never null. Any count above zero
				// means at least one purchase names this change as its source.
				return (int) DataAccessService.ExecuteScalar(System.Data.CommandType.Text, sqlQuery) > 0;
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// Copy data from parent to child (currently custom fields and source change).
		/// </summary>
		/// <param name="parent"></param>
		/// <param name="child"></param>
		internal void CopyChangeData(Change parent, Change child)
		{
			try
			{
				// The procedure receives both the identifier and the number of each change.
				DataAccessService.AddParameter("@id_parent", DataDefinitions.IdentifierColumn, parent.Identifier);
				DataAccessService.AddParameter("@id_child", DataDefinitions.IdentifierColumn, child.Identifier);

				DataAccessService.AddParameter("@workitem_number_parent", DataDefinitions.NumberColumn, parent.Number);
				DataAccessService.AddParameter("@workitem_number_child", DataDefinitions.NumberColumn, child.Number);

				// The work item type is sent as a fixed integer of 64.
				DataAccessService.AddParameter("@workitem_type", System.Data.ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.Integer, 4, 64);


				DataAccessService.Execute(System.Data.CommandType.StoredProcedure, "COPY_CHANGE_DATA");
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		#endregion
	}
}
