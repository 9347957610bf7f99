using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers.Generated;

namespace Fenvolia.cSupport.Providers
{
	/// <summary>
	/// ChangeApprovalHistoryProvider
	/// </summary>
	internal class ChangeApprovalHistoryProvider : ChangeApprovalHistoryProviderBase
	{
		#region Delete Methods

		/// <summary>
		/// Deletes supplied <paramref name="changeApprovalHistory"/> from the database.
		/// </summary>
		/// <param name="changeApprovalHistory">ChangeApprovalHistory to delete</param>
		/// <exception cref="ArgumentNullException">When <paramref name="changeApprovalHistory"/> is null.</exception>
		/// <exception cref="ArgumentException"><paramref name="changeApprovalHistory"/> has never been saved.</exception>
		internal void Delete(Fenvolia.cSupport.Entities.ChangeApprovalHistory changeApprovalHistory)
		{
			// Checked before any parameter is added, so a rejected entity leaves nothing to clear.
			ValidateEntity(changeApprovalHistory, "changeApprovalHistory");

			// ID identifies a single record, so at most one row is removed.
			string sql = "DELETE FROM CHANGE_APPROVAL_HISTORY WHERE ID = @identifier";

			try
			{
				DataAccessService.AddParameter("@identifier",
					DataDefinitions.IdentifierColumn, changeApprovalHistory.Identifier);

				DataAccessService.Execute(CommandType.Text, sql.ToString());
			}
			finally
			{
				// Clears @identifier even if Execute fails, keeping the shared parameter list
				// empty for the next command.
				DataAccessService.ClearParameters();
			}
		}

		#endregion
		#region DataDefinitions Class

		/// <summary>
		/// The new keyword hides the inherited DataDefinitions member.
		/// </summary>
		internal new class DataDefinitions : ChangeApprovalHistoryProviderBase.DataDefinitionsBase 
		{
		}
		#endregion
	}
}
