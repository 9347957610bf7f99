/*
 * Deletes one change correspondence history row by its identifier through the shared
 * DataAccessService, binding the identifier as a named parameter, running a text command and then
 * clearing the parameter list.
 */
using System.Data;

using Fenvolia.cSupport.Data;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Providers
{
    /// <summary>
    /// Manages data retrieval and updates for <see cref="ChangeCorrespondenceHistory" /> entities.
    /// </summary>
    internal class ChangeCorrespondenceHistoryProvider : Generated.ChangeCorrespondenceHistoryProviderBase
    {
        #region Delete

        internal void Delete(ChangeCorrespondenceHistory changeCorrespondenceHistory)
        {
            // The entity is checked before any parameter is added, so a failed check leaves the
            // shared parameter list untouched.
            ValidateEntity(changeCorrespondenceHistory, "changeCorrespondenceHistory");

            string sql = "DELETE FROM CHANGE_CORRESPONDENCE_HISTORY WHERE ID = @identifier";

            try
            {
                DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, changeCorrespondenceHistory.Identifier);

                DataAccessService.Execute(CommandType.Text, sql.ToString());
            }
            finally
            {
                // Runs even when Execute throws, so @identifier does not carry over into the next
                // command.
                DataAccessService.ClearParameters();
            }
        }

        #endregion

        internal class DataDefinitions : DataDefinitionsBase
        {
        }
    }
}
