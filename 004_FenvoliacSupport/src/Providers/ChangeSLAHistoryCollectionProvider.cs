using System;
using System.Text;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Providers
{
    /// <summary>
    /// Implements methods to read and write ChangeSLAHistory Collections to a database.
    /// </summary>
    internal class ChangeSLAHistoryCollectionProvider : Generated.ChangeSLAHistoryProviderBase
    {
        /// <summary>
        /// Gets all rows from the ChangeSLAHistory table in the database and inserts them into a ChangeSLAHistoryCollection.
        /// </summary>
        /// <param name="loadSpan">Specifies which of the entity's child collections should be loaded along with the entity.</param>
        /// <returns>The collection of ChangeSLAHistory entities.</returns>
        internal ChangeSLAHistoryCollection Get(ChangeSLAHistoryLoadSpan loadSpan)
        {
            // A null query is passed on purpose: LoadCollection treats null as a request for every
            // row.
            ValidateLoadSpan(loadSpan, "loadSpan");
            return LoadCollection(loadSpan, null);
        }

        /// <summary>
        /// Retrieves all entities from the database matching the provided query, and inserts them into a ChangeSLAHistoryCollection.
        /// </summary>
        /// <param name="query">Defines the query that will be executed to retrieve the entities.</param>
        /// <param name="loadSpan">Specifies which of the entity's child collections should be loaded along with the entity.</param>
        /// <returns>The collection of ChangeSLAHistory entities matching the provided query.</returns>
        internal ChangeSLAHistoryCollection Get(EntityQuery query, ChangeSLAHistoryLoadSpan loadSpan)
        {
            // Null is rejected here because passing it on would load the whole table.
            if (query == null)
            {
                throw new ArgumentNullException("query");
            }

            ValidateLoadSpan(loadSpan, "loadSpan");
            return LoadCollection(loadSpan, query);
        }

        /// <summary>
        /// Gets all entities from the database with their ChangeNumber property set to the provided change number.
        /// </summary>
        internal ChangeSLAHistoryCollection Get(ChangeSLAHistoryLoadSpan loadSpan, string changeNumber)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            StringBuilder customWhereClause = new StringBuilder();
            // The change number is bound as the @number parameter rather than written into the SQL
            // text.
            customWhereClause.Append("CHANGE_NUMBER = @number");
            // The ordering travels inside the where text, so records come back newest first by
            // DT_CREATED.
            customWhereClause.Append(" ORDER BY DT_CREATED DESC");

            EntityQuery query = new EntityQuery();
            query.CustomWhereCondition = customWhereClause.ToString();

            try
            {
                // Parameters live on the shared DataAccessService, not the query, so @number must
                // be added before the load.
                DataAccessService.AddParameter("@number", DataDefinitions.ChangeNumberColumn, changeNumber);
                return LoadCollection(loadSpan, query);
            }
            finally
            {
                // Cleared even when the load throws, so @number is not left behind for the next
                // command.
                DataAccessService.ClearParameters();
            }
        }

        #region SchemaDefinition Class
        /// <summary>
        /// Defines the names and types of each database column.
        /// </summary>
        private class DataDefinitions : ChangeSLAHistoryProvider.DataDefinitions
        {
        }
        #endregion
    }
}
