using System;
using System.Data;

using Fenvolia.Data.Access;
using Fenvolia.cSupport.Entities;

using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.Collections;

using Fenvolia.cSupport.Providers.Generated;

namespace Fenvolia.cSupport.Providers
{
    /// <summary>
    /// Loads status collections, optionally leaving out rows whose PENDING_DELETION flag is 1, and
    /// lists the statuses linked to a configuration item type in POSITION order.
    /// </summary>
    internal class ConfigurationItemStatusCollectionProvider : ConfigurationItemStatusProviderBase
    {
        /// <summary>
        /// Returns a ConfigurationItemStatusCollection filled with all persisted entities
        /// for which the property values populated in the <see cref="loadSpan"/> are requested.
        /// </summary>
        /// <param name="loadSpan">
        /// The <see cref="ConfigurationItemStatusLoadSpan"/> that determines the amount
        /// and detail of information to load.
        /// </param>
        /// <param name="includePendingDeletion">
        /// Flag indicating whether or not to include configuration item statuses which have a 'pending deletion' flag
        /// </param>
        /// <returns></returns>
        internal ConfigurationItemStatusCollection Get(ConfigurationItemStatusLoadSpan loadSpan, bool includePendingDeletion)
        {
            this.ValidateLoadSpan(loadSpan, "loadSpan");

            // A null query loads every status; it stays null when statuses pending deletion are
            // wanted.
            EntityQuery query = null;

            // Only the value 1 is treated as pending deletion; rows with any other value are kept.
            if (!includePendingDeletion)
            {
                query = new EntityQuery();

                // Ignore any status which has a pending deletion flag
                query.CustomWhereCondition = string.Format(" {0}.{1} != 1 ", "CMDB_STATUSES", "PENDING_DELETION");
            }

            return this.LoadCollection(loadSpan, query);
        }

        /// <summary>
        /// Returns a ConfigurationItemStatusCollection filled with all persisted entities
        /// that match the filter condition defined in the <see cref="query"/> parameter
        /// for which the property values populated in the <see cref="loadSpan"/> are requested.
        /// </summary>
        /// <param name="query">
        /// The <see cref="EntityQuery"/> which is used to define the search 
        /// condition to be used to retrieve the entities.
        /// </param>
        /// <param name="loadSpan">
        /// The <see cref="ConfigurationItemStatusLoadSpan"/> that determines the amount
        /// and detail of information to load.
        /// </param>
        /// <param name="includePendingDeletion">
        /// Flag indicating whether or not to include configuration item statuses which have a 'pending deletion' flag
        /// </param>
        /// <returns></returns>
        internal ConfigurationItemStatusCollection Get(EntityQuery query, ConfigurationItemStatusLoadSpan loadSpan, bool includePendingDeletion)
        {
            if (query == null)
            {
                throw new ArgumentNullException("query");
            }
            this.ValidateLoadSpan(loadSpan, "loadSpan");

            // The caller's query object is changed in place, so the extra condition stays on it
            // after this call returns.
            if (!includePendingDeletion)
            {
                string pendingDeletion = string.Format(" {0}.{1} != 1 ", "CMDB_STATUSES", "PENDING_DELETION");

                // Ignore any status which has a pending deletion flag
                if (query.CustomWhereCondition.Length > 0)
                {
                    // Joined with AND so the caller's filter and the deletion filter must both
                    // hold, e.g. "X = 2" becomes "(X = 2) AND  CMDB_STATUSES.PENDING_DELETION != 1
                    // ".
                    query.CustomWhereCondition = string.Format("({0}) AND {1}", query.CustomWhereCondition, pendingDeletion);
                }
                else
                {
                    query.CustomWhereCondition = pendingDeletion;
                }
            }

            return this.LoadCollection(loadSpan, query);
        }

        /// <summary>
        /// Gets all the members of the given configuration item type
        /// </summary>
        /// <param name="configurationItemType">Type to get the members for</param>
        /// <param name="loadSpan">Load span detailing the information to retrieve</param>
        /// <returns>Members found</returns>
        internal ConfigurationItemStatusCollection GetForConfigurationItemType(ConfigurationItemType configurationItemType, ConfigurationItemStatusLoadSpan loadSpan)
        {
            this.ValidateLoadSpan(loadSpan, "loadSpan");

            IDataReader datareader = null;
            ConfigurationItemStatusCollection collection = new ConfigurationItemStatusCollection();

            // POSITION is read from the cross-reference row, so one status can sit at different
            // positions for different item types, and rows come back in that order.
            string sqlQuery = string.Format(
                "SELECT {0}, {1} FROM {2} INNER JOIN {3} ON {2}.ID = {3}.{4} WHERE {3}.{5} = @configurationItemTypeId ORDER BY {3}.{1}",
                this.GetColumnsToSelect(loadSpan), DataDefinitions.ConfigurationItemTypeCrossReferencePosition,
                "CMDB_STATUSES", DataDefinitions.ConfigurationItemTypeCrossReferenceTable,
                DataDefinitions.ConfigurationItemTypeCrossReferenceStatusIdentifier, DataDefinitions.ConfigurationItemTypeCrossReferenceConfigurationItemTypeIdentifer
                );


            try
            {
                // Retrieve the member entities associated with this group
                DataAccessService.AddParameter("@configurationItemTypeId", DataDefinitions.ConfigurationItemTypeCrossReferenceConfigurationItemTypeIdentiferColumn, configurationItemType.Identifier);
                DataAccessService.Execute(CommandType.Text, sqlQuery, out datareader);

                // With no matching rows the collection is returned empty, not null.
                if (datareader != null && datareader.Read())
                {
                    // IsLoading is true only while rows read from the database are being added.
                    collection.IsLoading = true;

                    ConfigurationItemStatus status = null;

                    do
                    {
                        status = new ConfigurationItemStatus(
                            DataAccessHelper.GetValueFromReader(datareader, "ID", 0),
                            loadSpan
                            );

                        // Position comes from the cross-reference table, not from CMDB_STATUSES,
                        // with 0 as the fallback value.
                        status.Position = DataAccessHelper.GetValueFromReader(datareader, DataDefinitions.ConfigurationItemTypeCrossReferencePosition, 0);

                        collection.Add(LoadFromReader(status, datareader));

                    } while (datareader.Read());

                    collection.IsLoading = false;
                }

                return collection;
            }
            finally
            {
                // Runs on success and on failure, so the next command on DataAccessService does
                // not inherit @configurationItemTypeId and the reader is always closed.
                DataAccessService.ClearParameters();
                if (datareader != null)
                {
                    datareader.Close();
                }
            }
        }
        /// <summary>
        /// Gives this class the cross-reference table and column names declared in
        /// ConfigurationItemStatusProvider.
        /// </summary>
        private class DataDefinitions : ConfigurationItemStatusProvider.DataDefinitions
        {
            public DataDefinitions()
            {
            }
        }
    }
}
