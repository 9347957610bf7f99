/*
 * Deletes job function rows and adds or removes the rows linking cost centers to job functions,
 * using parameterized SQL run through DataAccessService. Each method adds named parameters,
 * executes a text command, then clears the parameters in a finally block, so one command's values
 * never carry into the next. Table and column names come from the nested DataDefinitions
 * constants, which also pair each link column with its parameter type.
 */
namespace Fenvolia.cSupport.Providers
{
 using System.Data;
 using Entities;
 using Fenvolia.Data.Access;
 using Generated;

 internal class JobFunctionProvider : JobFunctionProviderBase
 {
  internal void Delete(JobFunction jobFunction)
  {
   // Validation runs before the try block, so if it throws, no parameters have been added and
   // there is nothing to clear.
   ValidateEntity(jobFunction, "jobFunction");

   string strSql = "DELETE FROM JOB_FUNCTIONS WHERE ID = @identifier";
   try
   {
    DataAccessService.AddParameter("@identifier", DataDefinitions.IdentifierColumn, jobFunction.Identifier);
    DataAccessService.Execute(CommandType.Text, strSql.ToString());
   }
   finally
   {
    DataAccessService.ClearParameters();
   }
  }

  /// <summary>
  /// Removes only the link row matching both identifiers; the cost center and job function rows
  /// themselves stay.
  /// </summary>
  internal void DeleteCostCenterJobFunction(CostCenter costCenter, JobFunction jobFunction)
  {
   // Only constant table and column names are formatted into the SQL text; both identifier values
   // are passed as parameters.
   string strSql = string.Format("DELETE FROM {0} WHERE {1}=@id_costCenter AND {2}=@id_jobFunction",
    DataDefinitions.CostCenterJobFunctionsTable, DataDefinitions.CostCenterJobFunctionsTableCostCenterIdentifier,
    DataDefinitions.CostCenterJobFunctionsTableJobFunctionIdentifier);
   try
   {
    DataAccessService.AddParameter("@id_costCenter", DataDefinitions.CostCenterJobFunctionsTableCostCenterIdentifierColumn,
     costCenter.Identifier);
    DataAccessService.AddParameter("@id_jobFunction", DataDefinitions.CostCenterJobFunctionsTableJobFunctionIdentifierColumn,
     jobFunction.Identifier);
    DataAccessService.Execute(CommandType.Text, strSql);
   }
   finally
   {
    // Clearing in finally keeps these parameters out of the next command even when Execute throws.
    DataAccessService.ClearParameters();
   }
  }

  /// <summary>
  /// Inserts one link row without checking for an existing pair, so a repeated pair is handled only
  /// by whatever the database enforces.
  /// </summary>
  internal void SaveCostCenterJobFunction(CostCenter costCenter, JobFunction jobFunction)
  {
   string strSql = string.Format("INSERT INTO {0} ({1}, {2}) VALUES (@id_costCenter, @id_jobFunction)",
    DataDefinitions.CostCenterJobFunctionsTable, DataDefinitions.CostCenterJobFunctionsTableCostCenterIdentifier,
    DataDefinitions.CostCenterJobFunctionsTableJobFunctionIdentifier);
   try
   {
    DataAccessService.AddParameter("@id_costCenter", DataDefinitions.CostCenterJobFunctionsTableCostCenterIdentifierColumn,
     costCenter.Identifier);
    DataAccessService.AddParameter("@id_jobFunction", DataDefinitions.CostCenterJobFunctionsTableJobFunctionIdentifierColumn,
     jobFunction.Identifier);
    DataAccessService.Execute(CommandType.Text, strSql);
   }
   finally
   {
    DataAccessService.ClearParameters();
   }
  }

  /// <summary>
  /// Adds the link table's names to the base definitions.
  /// </summary>
  internal class DataDefinitions : JobFunctionProviderBase.DataDefinitionsBase
  {
   public const string CostCenterJobFunctionsTable = "COST_CENTER_JOB_FUNCTIONS";
   public const string CostCenterJobFunctionsTableCostCenterIdentifier = "ID_COST_CENTER";
   public const string CostCenterJobFunctionsTableJobFunctionIdentifier = "ID_JOB_FUNCTION";
   /// <summary>
   /// Both link columns are typed Integer, which AddParameter uses for the identifier values above.
   /// </summary>
   public static readonly ColumnInfo CostCenterJobFunctionsTableCostCenterIdentifierColumn = new ColumnInfo(CostCenterJobFunctionsTableCostCenterIdentifier, ParameterType.Integer);
   public static readonly ColumnInfo CostCenterJobFunctionsTableJobFunctionIdentifierColumn = new ColumnInfo(CostCenterJobFunctionsTableJobFunctionIdentifier, ParameterType.Integer);
  }
 }
}
