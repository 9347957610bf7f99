using Fenvolia.Data.Access;
using System.Data;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers.Generated;


namespace Fenvolia.cSupport.Providers
{
	/// <summary>
	/// Adds deletion of a single report permission to the shared base provider.
	/// </summary>
	internal class SqlReportPermissionProvider : SqlReportPermissionProviderBase
	{
		#region Public Methods

		/// <summary>
		/// Deletes a <see cref="SqlReportPermission"/> entity.
		/// </summary>
		/// <param name="sqlReportPermission">The <see cref="SqlReportPermission"/> entity to delete from the data source.</param>
		internal void Delete(SqlReportPermission sqlReportPermission)
		{
			ValidateEntity(sqlReportPermission, "sqlReportPermission");

			// Resolves through the inherited definitions to "DELETE FROM SQL_REPORT_PERMISSIONS
			// WHERE ID = @identifier".
			string sql = string.Format("DELETE FROM {0} WHERE {1} = @identifier",
				DataDefinitions.Table,
				DataDefinitions.Identifier
				);

			try
			{
				DataAccessService.AddParameter("@identifier", DataDefinitions.IdentifierColumn, sqlReportPermission.Identifier);

				// Unlike Insert and Update there is no deadlock retry, so a 1205 failure reaches
				// the caller.
				DataAccessService.Execute(CommandType.Text, sql.ToString());
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

        #endregion Public Methods

		#region Nested Types

		/// <summary>
		/// Contains information about the <see cref="SqlReportPermission"/> entity's data layer.
		/// </summary>
		internal new class DataDefinitions : DataDefinitionsBase
		{
		}
		#endregion Nested Types
	}
}
