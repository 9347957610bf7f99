/*
 * Reads and writes problem records and their link rows through the shared DataAccessService. Each
 * method registers named parameters, runs one text command or stored procedure, and clears the
 * parameters in a finally block so none carry over into the next call. The nested DataDefinitions
 * class holds table and column names, plus typed ColumnInfo descriptors that are passed when
 * parameters are added. Some lookups return fallback values instead of null: an empty Problem when
 * no number matches, and zero time when no work rows exist. Route history and related-incident
 * methods maintain link tables keyed by problem identifier, while work time is keyed by problem
 * number.
 */
using System;
using Fenvolia.Data.Access;
using System.Data;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Utilities;
using Fenvolia.cSupport.Providers.Generated;

namespace Fenvolia.cSupport.Providers
{
  /// <summary>
  /// Builds problem-specific commands on ProblemProviderBase, whose DataAccessService,
  /// LoadCollection, ValidateEntity and ValidateLoadSpan members these methods call.
  /// </summary>
  internal class ProblemProvider : ProblemProviderBase
  {
    /// <summary>
    /// Extends the base definitions with names for the custom fields, load-balance route history
    /// and end-user display status tables. Each ColumnInfo pairs a column name with Int32 so a
    /// parameter bound to it gets a typed database binding.
    /// </summary>
    internal class DataDefinitions : ProblemProviderBase.DataDefinitionsBase
    {
      public const string CustomFieldsTable = "PROBLEM_CUSTOM_FIELDS";
      public const string CustomFieldsFieldId = "ID_FIELD";
      public const string CustomFieldsProblemNumber = "PROBLEM_NUMBER";
      public const string CustomFieldsData = "DATA";
      public const string CustomFieldsProblemId = "ID_PROBLEM";

      /// <summary>
      /// Written by AddProblemRouteHistory and emptied per problem by ClearProblemRouteHistory;
      /// rows hold one problem identifier and one assignee identifier.
      /// </summary>
      public const string ProblemRouteHistoryTable = "PROBLEM_LOAD_BALANCE_ROUTE_HISTORY";
      public const string ProblemRouteProblemIdentifier = "ID_PROBLEM";
      public static readonly ColumnInfo ProblemRouteProblemIdentifierColumn = new ColumnInfo("ID_PROBLEM", ParameterType.Int32);
      public const string ProblemRouteAssigneeIdentifier = "ID_ASSIGNEE";
      public static readonly ColumnInfo ProblemRouteAssigneeIdentifierColumn = new ColumnInfo("ID_ASSIGNEE", ParameterType.Int32);

      public static readonly ColumnInfo EudStatusesIdColumn = new ColumnInfo("ID", ParameterType.Int32);
      
      public const string EudStatusToDisplayTable = "EUD_PROBLEM_STATUSES_TO_DISPLAY";
      public const string EUDStatusToDisplayIdentifierColumn = "ID";
      public const string EudStatusToDisplayStatusColumn = "ID_STATUS";
      public static readonly ColumnInfo EudStatusesIdStatusColumn = new ColumnInfo("ID_STATUS", ParameterType.Int32);
      
      public const string EUDStatusToDisplayEudColumn = "ID_CONFIG_EUD";
      public static readonly ColumnInfo EudStatusIdConfigEudColumn = new ColumnInfo("ID_CONFIG_EUD", ParameterType.Int32);

    }

    /// <summary>
    /// PROBLEM_ASSOCIATED_CONFIGURATION_ITEMS as the problem collection provider reads it: the
    /// table name, declared with the configuration item's link tables, and its two keys.
    /// </summary>
    internal static class ProblemAssociatedConfigurationItems
    {
      internal const string TableName = ConfigurationItemProvider.DataDefinitions.ProblemConfigurationItemsRelationshipTable;
      internal static readonly ColumnInfo ProblemIdentifierDefinition = new ColumnInfo(ConfigurationItemProvider.DataDefinitions.ProblemConfigurationItemsRelationshipProblemIdentifier, ParameterType.Int32);
      internal static readonly ColumnInfo ConfigurationIdentifierDefinition = new ColumnInfo(ConfigurationItemProvider.DataDefinitions.ConfigurationItemIdentifier, ParameterType.Int32);
    }

    /// <summary>
    /// Removes the PROBLEMS row whose ID matches the problem; this method issues no deletes against
    /// link tables such as PROBLEM_RELATED_INCIDENTS.
    /// </summary>
    internal void Delete(Problem problem)
    {
      ValidateEntity(problem, "problem");
      string commandText = "DELETE FROM PROBLEMS WHERE ID = @identifier";

      try
      {
        DataAccessService.AddParameter("@identifier", DataDefinitions.IdentifierColumn, problem.Identifier);
        DataAccessService.Execute(CommandType.Text, commandText.ToString());
      }
      finally
      {
        DataAccessService.ClearParameters();
      }
    }

    /// <summary>
    /// Looks up a problem by its NUMBER column and loads it to the depth given by loadSpan.
    /// </summary>
    internal Problem GetProblemByNumber(ProblemLoadSpan loadSpan, string number)
    {
      ValidateLoadSpan(loadSpan, "loadSpan");

      EntityQuery query = new EntityQuery();
      // Only the column name is formatted into the condition; the number value itself travels as
      // the @number parameter.
      query.CustomWhereCondition = string.Format("{0} = @number", "NUMBER");

      try
      {
        // The parameter has to be registered on DataAccessService before LoadCollection runs,
        // because the custom condition refers to @number.
        DataAccessService.AddParameter("@number", DataDefinitions.NumberColumn, number);
        ProblemCollection problems = LoadCollection(loadSpan, query);

        // When nothing matches, the caller gets a new Problem with identifier 0 rather than null;
        // when several rows match, the first one loaded wins.
        return problems.Count > 0 ? problems[0] : new Problem(0, loadSpan);
      }
      finally
      {
        DataAccessService.ClearParameters();
      }
    }

    /// <summary>
    /// Returns the custom field values for one problem and end-user configuration id, or null for a
    /// problem that has not been saved yet.
    /// </summary>
    internal DataSet GetCustomFieldsForProblem(Problem problem, int eudId)
    {
      if (problem.IsNew)
      {
        return null;
      }

      try
      {
        // Both stored procedure inputs are 4-byte Int32 values.
        DataAccessService.AddParameter("@problemID", ParameterDirection.Input, ParameterType.Int32, 4, problem.Identifier);
        DataAccessService.AddParameter("@eudID", ParameterDirection.Input, ParameterType.Int32, 4, eudId);

        DataSet returnDataSet;

        // The result table inside the returned DataSet is named PROBLEM_CUSTOM_FIELDS.
        DataAccessService.Execute(CommandType.StoredProcedure, "GET_PROBLEM_CUSTOM_FIELDS", DataDefinitions.CustomFieldsTable, out returnDataSet);

        return returnDataSet;
      }
      finally
      {
        DataAccessService.ClearParameters();
      }
    }

    /// <summary>
    /// Totals TIME_WORKED from PROBLEM_WORK_HISTORY, matching rows on the problem number rather
    /// than the identifier.
    /// </summary>
    internal int GetTimeWorkedForProblem(Problem problem)
    {
      string commandText = string.Format("SELECT SUM({0}) FROM {1} WHERE {2} = @number", "TIME_WORKED", "PROBLEM_WORK_HISTORY", "PROBLEM_NUMBER");

      try
      {
        DataAccessService.AddParameter("@number", DataDefinitions.NumberColumn, problem.Number);

        object sum = DataAccessService.ExecuteScalar(CommandType.Text, commandText);

        // SUM over zero rows yields database NULL, which maps to 0; for example, rows of 30 and 45
        // return 75, and no rows return 0.
        return (sum == null || sum is DBNull) ? 0 : (int)sum;
      }
      finally
      {
        DataAccessService.ClearParameters();
      }
    }

    /// <summary>
    /// Inserts one link row joining the incident to the problem in PROBLEM_RELATED_INCIDENTS.
    /// </summary>
    internal void SaveRelatedIncident(Problem problem, Incident incident)
    {
      string commandText = string.Format(@"INSERT INTO {0} ({1}, {2}) VALUES (@id_incident, @id_problem)", "PROBLEM_RELATED_INCIDENTS", "ID_INCIDENT", "ID_PROBLEM");

      try
      {
        DataAccessService.AddParameter("@id_incident", IncidentProvider.DataDefinitions.ProblemRelatedIncidentsIncidentIdentifierColumn, incident.Identifier);
        DataAccessService.AddParameter("@id_problem", IncidentProvider.DataDefinitions.ProblemRelatedIncidentsProblemIdentifierColumn, problem.Identifier);
        DataAccessService.Execute(CommandType.Text, commandText.ToString());
      }
      finally
      {
        DataAccessService.ClearParameters();
      }
    }

    /// <summary>
    /// Deletes the link row in PROBLEM_RELATED_INCIDENTS that matches both the problem and the
    /// incident identifiers.
    /// </summary>
    internal void DeleteRelatedIncident(Problem problem, Incident incident)
    {
      string commandText = string.Format(@"DELETE FROM {0} WHERE {1}=@id_problem AND {2}=@id_incident", "PROBLEM_RELATED_INCIDENTS", "ID_PROBLEM", "ID_INCIDENT");

      try
      {
        DataAccessService.AddParameter("@id_problem", IncidentProvider.DataDefinitions.ProblemRelatedIncidentsProblemIdentifierColumn, problem.Identifier);
        DataAccessService.AddParameter("@id_incident", IncidentProvider.DataDefinitions.ProblemRelatedIncidentsIncidentIdentifierColumn, incident.Identifier);
        DataAccessService.Execute(CommandType.Text, commandText.ToString());
      }
      finally
      {
        DataAccessService.ClearParameters();
      }
    }

    /// <summary>
    /// Deletes the PROBLEM_RELATED_INCIDENTS row for this incident and problem pair; the parameters
    /// are bound by name, so the order of the conditions does not matter.
    /// </summary>
    internal void RemoveRelatedIncident(Problem problem, Incident incident)
    {
      string commandText = string.Format(@"DELETE FROM {0} WHERE {1} = @id_incident AND {2} = @id_problem", "PROBLEM_RELATED_INCIDENTS", "ID_INCIDENT", "ID_PROBLEM");

      try
      {
        DataAccessService.AddParameter("@id_incident", IncidentProvider.DataDefinitions.ProblemRelatedIncidentsIncidentIdentifierColumn, incident.Identifier);
        DataAccessService.AddParameter("@id_problem", IncidentProvider.DataDefinitions.ProblemRelatedIncidentsProblemIdentifierColumn, problem.Identifier);
        DataAccessService.Execute(CommandType.Text, commandText.ToString());
      }
      finally
      {
        DataAccessService.ClearParameters();
      }
    }

    /// <summary>
    /// Deletes the CHANGE_ASSOCIATED_PROBLEMS row that links this problem to the change.
    /// </summary>
    internal void RemoveRelatedChange(Problem problem, Change change)
    {
      string commandText = string.Format(@"DELETE FROM {0} WHERE {1} = @id_problem AND {2} = @id_change", "CHANGE_ASSOCIATED_PROBLEMS", "ID_PROBLEM", "ID_CHANGE");

      try
      {
        DataAccessService.AddParameter("@id_problem", ChangeProvider.DataDefinitions.ChangeAssociatedProblemsProblemIdentifierColumn, problem.Identifier);
        DataAccessService.AddParameter("@id_change", ChangeProvider.DataDefinitions.ChangeAssociatedProblemsChangeIdentifierColumn, change.Identifier);
        DataAccessService.Execute(CommandType.Text, commandText.ToString());
      }
      finally
      {
        DataAccessService.ClearParameters();
      }
    }

    /// <summary>
    /// Records an assignee change in two steps. The previous assignee is inserted only if the
    /// problem has no history rows yet, and then the current assignee is always appended. Example:
    /// a problem with no history, previous assignee 7 and current assignee 9 gets rows 7 and 9. A
    /// later call with previous assignee 9 and current assignee 12 skips the first insert and adds
    /// only 12.
    /// </summary>
    internal void AddProblemRouteHistory(Problem problem)
    {
      string commandText = String.Format("IF NOT EXISTS (SELECT ID FROM {0} WHERE {1} = @identifier) " +
                                         "BEGIN  " +
                                         "INSERT INTO {0} ({1}, {2}) VALUES (@identifier, @assigneeID)  " +
                                         "END ",
                                         DataDefinitions.ProblemRouteHistoryTable, DataDefinitions.ProblemRouteProblemIdentifier, DataDefinitions.ProblemRouteAssigneeIdentifier);


      try
      {
        DataAccessService.AddParameter("@identifier", DataDefinitions.ProblemRouteProblemIdentifierColumn, problem.Identifier);

        // PreviousAssignee is dereferenced, so the problem must carry a previous assignee when
        // this runs.
        DataAccessService.AddParameter("@assigneeID", DataDefinitions.ProblemRouteAssigneeIdentifierColumn, problem.PreviousAssignee.Identifier);

        DataAccessService.Execute(CommandType.Text, commandText.ToString());
      }
      finally
      {
        // The parameters are cleared here because the second command registers the same
        // @identifier and @assigneeID names again.
        DataAccessService.ClearParameters();
      }

      commandText = String.Format("INSERT INTO {0} ({1}, {2}) VALUES (@identifier, @assigneeID)",
                                  DataDefinitions.ProblemRouteHistoryTable, DataDefinitions.ProblemRouteProblemIdentifier, DataDefinitions.ProblemRouteAssigneeIdentifier);

      try
      {
        DataAccessService.AddParameter("@identifier", DataDefinitions.ProblemRouteProblemIdentifierColumn, problem.Identifier);

        // Appended on every call, so the history gains one row per call, even if the assignee
        // repeats.
        DataAccessService.AddParameter("@assigneeID", DataDefinitions.ProblemRouteAssigneeIdentifierColumn, problem.Assignee.Identifier);

        DataAccessService.Execute(CommandType.Text, commandText);
      }
      finally
      {
        DataAccessService.ClearParameters();
      }

    }

    /// <summary>
    /// Removes every route history row for the problem, so the next AddProblemRouteHistory call
    /// seeds the previous assignee again.
    /// </summary>
    internal void ClearProblemRouteHistory(Problem problem)
    {
      string commandText = String.Format("DELETE FROM {0} WHERE {1} = @identifier",
                                  DataDefinitions.ProblemRouteHistoryTable, DataDefinitions.ProblemRouteProblemIdentifier);

      try
      {
        DataAccessService.AddParameter("@identifier", DataDefinitions.ProblemRouteProblemIdentifierColumn, problem.Identifier);

        DataAccessService.Execute(CommandType.Text, commandText);
      }
      finally
      {
        DataAccessService.ClearParameters();
      }
    }

    /// <summary>
    /// Returns true when the problem is named as ID_SOURCE_PROBLEM by at least one change or at
    /// least one purchase.
    /// </summary>
    internal bool IsSourceProblem(Problem problem)
    {
      try
      {
        bool returnValue = false;
        string commandText = string.Format(@"SELECT COUNT({0}.{1}) FROM {0} INNER JOIN {2} ON {0}.{1} = {2}.{3} 
                    WHERE {0}.{1} = @idProblem", "PROBLEMS", "ID", "CHANGES", "ID_SOURCE_PROBLEM");

        // @idProblem is added once and serves both queries, because ClearParameters runs only in
        // the finally block after both.
        DataAccessService.AddParameter("@idProblem", DataDefinitions.IdentifierColumn, problem.Identifier);
        returnValue = (int)DataAccessService.ExecuteScalar(CommandType.Text, commandText) > 0;

        commandText = string.Format(@"SELECT COUNT({0}.{1}) FROM {0} INNER JOIN {2} ON {0}.{1} = {2}.{3} 
                    WHERE {0}.{1} = @idProblem", "PROBLEMS", "ID", "PURCHASES", "ID_SOURCE_PROBLEM");
        // The || short-circuits, so when a change already refers to the problem, the PURCHASES
        // count is never executed.
        return returnValue || (int)DataAccessService.ExecuteScalar(CommandType.Text, commandText) > 0;
      }
      finally
      {
        DataAccessService.ClearParameters();
      }
    }
  }
}
