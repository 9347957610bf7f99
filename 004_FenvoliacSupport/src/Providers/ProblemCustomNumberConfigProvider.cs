/*
 * Deletes one problem custom-number configuration row by identifier and fetches the next problem
 * custom number from the GET_NEXT_CUSTOM_NUMBER stored procedure. Each method stages its
 * parameters on the shared DataAccessService, executes, and clears the parameters in a finally
 * block, so nothing carries over into the next command even when execution throws.
 */
using System;
using System.Data;

using Fenvolia;
using Fenvolia.Data.Access;

using Fenvolia.cSupport;
using Fenvolia.cSupport.Enums;
using Fenvolia.cSupport.Providers.Generated;

namespace Fenvolia.cSupport.Providers
{
	internal class ProblemCustomNumberConfigProvider 
		: Generated.ProblemCustomNumberConfigProviderBase
	{
		internal void Delete(Entities.ProblemCustomNumberConfig problemCustomNumberConfig)
		{
		    ValidateEntity(problemCustomNumberConfig, "problemCustomNumberConfig");

		    const string sql 
		        = @"DELETE FROM CONFIG_PROBLEM_CUSTOM_NUMBER WHERE ID = @identifier";

            try
            {
                DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, problemCustomNumberConfig.Identifier);
                DataAccessService.Execute(CommandType.Text, sql.ToString());
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
		}

		internal string GetProblemCustomNumber()
		{
			int rowsAffected = 0;
			string strCustomNumber = string.Empty;
			try
			{
				// Output parameter sized for up to 15 characters. Its value is only readable after
				// Execute, which is why GetParameterValue follows the call.
				DataAccessService.AddParameter("@customNumber", ParameterDirection.Output, ParameterType.String, 15, string.Empty);
				// Passes the Problem source type so the procedure returns a number for problems.
				DataAccessService.AddParameter("@intSourceType", ParameterDirection.Input, ParameterType.Int32, 4, CustomNumberConfigSourceType.Problem);
				DataAccessService.Execute(CommandType.StoredProcedure, "GET_NEXT_CUSTOM_NUMBER", out rowsAffected);
				DataAccessService.GetParameterValue("@customNumber", out strCustomNumber);
				return strCustomNumber;
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		internal class DataDefinitions
			: DataDefinitionsBase
		{
			public DataDefinitions() : base() { }
		}
	}
}
