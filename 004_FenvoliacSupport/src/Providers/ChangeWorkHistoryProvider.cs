using System.Data;
using System.Text;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.Collections;

namespace Fenvolia.cSupport.Providers
{
	/// <summary>
	/// Provider class for ChangeWorkHistory Entites.
	/// </summary>
	internal class ChangeWorkHistoryProvider : Fenvolia.cSupport.Providers.Generated.ChangeWorkHistoryProviderBase
	{
		#region Public Methods

		
		/// <summary>
		/// Deletes the supplied ChangeWorkHistory from the persistent data store.
		/// </summary>
		/// <param name="changeWorkHistory">The ChangeWorkHistory to delete from the persistent data store.</param>
		internal void Delete(ChangeWorkHistory changeWorkHistory)
		{
			ValidateEntity(changeWorkHistory, "changeWorkHistory");

			StringBuilder sql = new StringBuilder();
			sql.Append("DELETE FROM CHANGE_WORK_HISTORY WHERE ID = @identifier");

			// Clearing in finally keeps @identifier off later commands on the shared service even
			// if the delete fails.
			try
			{
                // Only the identifier picks the row; other fields of the entity play no part in
                // the delete.
                this.DataAccessService.AddParameter("@identifier", DataDefinitions.IdentifierColumn, changeWorkHistory.Identifier);
                
				DataAccessService.Execute(CommandType.Text, sql.ToString());
			}
			finally { this.DataAccessService.ClearParameters(); }
		}

		#endregion
        
        #region Private Classes

        /// <summary>
        /// 'new' hides the inherited DataDefinitions; the collection provider's definitions derive
        /// from this class.
        /// </summary>
        internal new class DataDefinitions : Fenvolia.cSupport.Providers.Generated.ChangeWorkHistoryProviderBase.DataDefinitionsBase
        {
            public DataDefinitions() { }
        }

        #endregion
	}
}
