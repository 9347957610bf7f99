/*
 * Deletes one work history row by its identifier with a parameterized SQL text command. It also
 * exposes a DataDefinitions class that other providers, such as the collection provider, inherit
 * column definitions from.
 */
namespace Fenvolia.cSupport.Providers
{
    using System.Data;
    using System.Data.SqlClient;

    using Fenvolia.cSupport.Entities;
    using Fenvolia.cSupport.Entities.Collections;
    using Fenvolia.cSupport.Entities.LoadSpans;
    using Fenvolia.cSupport.Providers.Generated;


    /// <summary>
    /// This class provides basic data access methods
    /// for the <see cref="RepWorkHistory" /> entity.
    /// </summary>
    internal class RepWorkHistoryProvider : RepWorkHistoryProviderBase
    {
        #region Delete Method
        /// <summary>
        /// Validation runs before any parameter is added, so a rejected entity leaves the shared
        /// parameter list untouched.
        /// </summary>
        internal void Delete(RepWorkHistory repWorkHistory)
        {
            // Validation.
            ValidateEntity(repWorkHistory, "repWorkHistory");

            string stp = "DELETE FROM REP_WORK_HISTORY WHERE ID = @identifier";

            // Delete...
            try
            {
                DataAccessService.AddParameter("@identifier", DataDefinitions.IdentifierColumn,
                repWorkHistory.Identifier);
                DataAccessService.Execute(CommandType.Text, stp.ToString());
            }
            finally
            {
                // Clearing in finally, even when Execute throws, stops @identifier from carrying
                // over into the next command on the same DataAccessService.
                DataAccessService.ClearParameters();
            }
        }
        #endregion
        #region Data Definitions
        /// <summary>
        /// This is internal so that other providers' private DataDefinitions classes can derive
        /// from it.
        /// </summary>
        internal class DataDefinitions : RepWorkHistoryProviderBase.DataDefinitionsBase
        {
            #region Constructor
            public DataDefinitions()
            {
            }
            #endregion
        }
        #endregion
    }
}
