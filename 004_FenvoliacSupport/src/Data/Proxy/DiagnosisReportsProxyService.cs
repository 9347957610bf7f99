/*
 * Wraps the stored procedures for diagnosis reports: a config view, general diagnosis info, a
 * single report by ID, and save and delete. Each call runs one procedure through the inherited
 * das. Parameterized calls clear their parameters afterwards, and save reads the procedure's
 * return value before clearing.
 */
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.Data.Access;
using System.Data;

namespace Fenvolia.cSupport.Data.Proxy
{
	public class DiagnosisReportsProxyService : DataProxyService
	{
		public DataSet GetDiagnosisReportsConfigView()
		{
			DataSet diagnosisReportsConfig;
			das.Execute(CommandType.StoredProcedure, "GET_DIAGNOSIS_REPORTS_CONFIG_VIEW", "DIAGNOSIS_REPORTS", out diagnosisReportsConfig);

			return diagnosisReportsConfig;
		}

		public DataSet GetDiagnosisInfo()
		{
			DataSet diagnosisReports;
			// The result table is named "Table" here, unlike the "DIAGNOSIS_REPORTS" name the
			// other reads use, so callers must index it by that name.
			das.Execute(CommandType.StoredProcedure, "GET_DIAGNOSIS_INFO", "Table", out diagnosisReports);

			return diagnosisReports;
		}

		public DataSet GetDiagnosisReportByID(int intID)
		{
			das.AddParameter("@id", ParameterDirection.Input, ParameterType.Int, 4, intID);

			DataSet diagnosisReport;
			das.Execute(CommandType.StoredProcedure, "GET_DIAGNOSIS_REPORT_BY_ID", "DIAGNOSIS_REPORTS", out diagnosisReport);
			das.ClearParameters();

			return diagnosisReport;
		}

		public int SaveDiagnosisReport(DiagnosisReportsData diagnosisData)
		{
			das.AddParameter("@dateCreated", ParameterDirection.Input, ParameterType.DateTime, 8, diagnosisData.DateCreated);
			das.AddParameter("@title", ParameterDirection.Input, ParameterType.NVarChar, 50, diagnosisData.Title);
			das.AddParameter("@createdBy", ParameterDirection.Input, ParameterType.Int, 4, diagnosisData.CreatedBy);
			das.AddParameter("@comments", ParameterDirection.Input, ParameterType.NVarChar, 500, diagnosisData.Comments);
			// DiagnosisTable is sent as Text with size 0, so the length is not capped as it is for
			// title (50) and comments (500).
			das.AddParameter("@dianosisTable", ParameterDirection.Input, ParameterType.Text, 0, diagnosisData.DiagnosisTable);
			das.AddParameter("@return", ParameterDirection.ReturnValue, ParameterType.Int, 4);
			das.Execute(CommandType.StoredProcedure, "SAVE_DIAGNOSIS_REPORT");

			int returnVal;
			das.GetParameterValue("@return", out returnVal);
			das.ClearParameters();

			// returns the generated ID of the diagnosis report if it was a new one
			return returnVal;
		}

		/// <summary>
		/// Nothing is returned, so the caller cannot tell whether a row with that ID existed.
		/// </summary>
		public void DeleteDiagnosisReport(int intID)
		{
			das.AddParameter("@id", ParameterDirection.Input, ParameterType.Int, 4, intID);
			das.Execute(CommandType.StoredProcedure, "DELETE_DIAGNOSIS_REPORT");
			das.ClearParameters();
		}
	}
}
