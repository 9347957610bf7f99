/*
 * Loads collections of CMDB relationship entities through the inherited LoadCollection,
 * GetColumnsToSelect and LoadFromReader helpers. The two Get overloads can hide rows whose
 * PENDING_DELETION flag equals 1: they build or extend an EntityQuery's custom WHERE condition and
 * then hand it to LoadCollection. GetForConfigurationItemType writes its own join against the
 * cross-reference table, using names from ConfigurationItemRelationshipProvider.DataDefinitions,
 * and builds the entities row by row. Its parameter is added to DataAccessService before execution
 * and cleared in a finally block, so it is never left attached to a later command.
 */
using System.Data;
using Fenvolia.Data;
using Fenvolia.Data.Access;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.Collections;

namespace Fenvolia.cSupport.Providers
{
    /// <summary>
    /// Provides data operations for collections of <see cref="ConfigurationItemRelationship">CMDB Relationships</see>.
    /// </summary>
    internal class ConfigurationItemRelationshipCollectionProvider
        : Generated.ConfigurationItemRelationshipProviderBase
    {
        #region cSupport data definitions implementation

        /// <summary>
        /// Empty subclass, so DataDefinitions inside this class carries the same constants as
        /// ConfigurationItemRelationshipProvider.DataDefinitions, including the cross-reference
        /// table and column names.
        /// </summary>
        private class DataDefinitions : ConfigurationItemRelationshipProvider.DataDefinitions { }

        #endregion

        #region Collection data operations

        #region Get methods

        /// <summary>
        /// Gets all configuration item relationships.
        /// </summary>
        /// <param name="loadSpan">The load span.</param>
        /// <returns>A collection of <see cref="ConfigurationItemRelationship">configuration item relationships</see>.</returns>
        internal ConfigurationItemRelationshipCollection Get(ConfigurationItemRelationshipLoadSpan loadSpan, bool includePendingDeletion)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            // When pending-deletion rows are wanted, the query stays null and LoadCollection
            // receives no extra condition.
            EntityQuery query = null;

            if (!includePendingDeletion)
            {
                query = new EntityQuery();
                // Produces " CMDB_RELATIONSHIPS.PENDING_DELETION != 1 ". Under standard SQL
                // comparison a NULL flag also fails this test, so only rows with a non-null value
                // other than 1 are returned.
                query.CustomWhereCondition = string.Format(" {0}.{1} != 1 ", "CMDB_RELATIONSHIPS", "PENDING_DELETION");
            }

            return LoadCollection(loadSpan, query);
        }

        /// <summary>
        /// Loads a collection of configuration item relationships based on the given query.
        /// </summary>
        /// <param name="query">The query.</param>
        /// <param name="loadSpan">A reference to a <see cref="ConfigurationItemRelationshipLoadSpan"/> specifying the properties to be loaded.</param>
        /// <returns>A collection of configuration item relationships.</returns>
        internal ConfigurationItemRelationshipCollection Get(EntityQuery query, ConfigurationItemRelationshipLoadSpan loadSpan, bool includePendingDeletion)
        {
            // A query is required here because the pending-deletion filter is written into it.
            if (query == null)
                throw new System.ArgumentNullException("query");

            ValidateLoadSpan(loadSpan, "loadSpan");

            if (!includePendingDeletion)
            {
                string sqlForFilter = string.Format(" {0}.{1} != 1 ", "CMDB_RELATIONSHIPS", "PENDING_DELETION");

                // The filter is written back into the caller's query object. Each call with
                // includePendingDeletion false therefore appends another copy to whatever
                // condition the object already holds.
                if (query.CustomWhereCondition.Length > 0)
                {
                    // Example: a condition of "X = 5" becomes "(X = 5) AND
                    // CMDB_RELATIONSHIPS.PENDING_DELETION != 1 ".
                    query.CustomWhereCondition = string.Format("({0}) AND {1}", query.CustomWhereCondition, sqlForFilter);
                }
                else
                {
                    query.CustomWhereCondition = sqlForFilter;
                }
            }

            return LoadCollection(loadSpan, query);
        }

        /// <summary>
        /// Gets configuration item relationships related to a given CI type.
        /// </summary>
        /// <param name="configurationItemType">The <see cref="ConfigurationItemType"/> the returned relationships are related to.</param>
        /// <param name="loadSpan">The load span.</param>
        /// <returns>A collection of <see cref="ConfigurationItemRelationship">configuration item relationships</see> related to the given type.</returns>
        internal ConfigurationItemRelationshipCollection GetForConfigurationItemType(ConfigurationItemType configurationItemType, ConfigurationItemRelationshipLoadSpan loadSpan)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            IDataReader reader = null;
            ConfigurationItemRelationshipCollection relationships = new ConfigurationItemRelationshipCollection();

            // With the constants substituted, this becomes SELECT <load span columns>, POSITION
            // FROM CMDB_RELATIONSHIPS INNER JOIN CONFIGURATION_ITEM_TYPE_RELATIONSHIPS ON
            // CMDB_RELATIONSHIPS.ID = CONFIGURATION_ITEM_TYPE_RELATIONSHIPS.ID_CMDB_RELATIONSHIP
            // WHERE CONFIGURATION_ITEM_TYPE_RELATIONSHIPS.ID_CONFIGURATION_ITEM_TYPE =
            // @configurationItemTypeId ORDER BY CONFIGURATION_ITEM_TYPE_RELATIONSHIPS.POSITION.
            // The collection therefore follows the stored positions, and no PENDING_DELETION
            // filter is applied.
            string commandText = string.Format
                (
                    "SELECT {0}, {1} " +
                    "FROM {2} INNER JOIN {3} ON {2}.ID = {3}.{4} " +
                    "WHERE {3}.{5} = @configurationItemTypeId " +
                    "ORDER BY {3}.{1}",
                    GetColumnsToSelect(loadSpan),
                    ConfigurationItemRelationshipProvider.DataDefinitions.ConfigurationItemTypeCrossReferencePosition,
                    "CMDB_RELATIONSHIPS",
                    ConfigurationItemRelationshipProvider.DataDefinitions.ConfigurationItemTypeCrossReferenceTable,
                    ConfigurationItemRelationshipProvider.DataDefinitions.ConfigurationItemTypeCrossReferenceRelationshipIdentifier,
                    ConfigurationItemRelationshipProvider.DataDefinitions.ConfigurationItemTypeCrossReferenceConfigurationItemTypeIdentifer
                );

            try
            {
                // The type's Identifier is read directly; configurationItemType itself is not
                // validated before this point.
                DataAccessService.AddParameter
                (
                    "@configurationItemTypeId",
                    ConfigurationItemRelationshipProvider.DataDefinitions.ConfigurationItemTypeCrossReferenceConfigurationItemTypeIdentiferColumn,
                    configurationItemType.Identifier
                );

                DataAccessService.Execute
                (
                    System.Data.CommandType.Text,
                    commandText,
                    out reader
                );

                // The first row is read before the do-while loop. An empty or null result skips
                // the IsLoading toggling and returns the new, empty collection.
                if (reader != null && reader.Read())
                {
                    // IsLoading stays true only while rows are added. If LoadFromReader throws
                    // partway through, it is not reset.
                    relationships.IsLoading = true;

                    ConfigurationItemRelationship configurationItemRelationship;

                    do
                    {

                        configurationItemRelationship = new ConfigurationItemRelationship
                        (
                            DataAccessHelper.GetValueFromReader(reader, "ID", 0),
                              loadSpan
                        );

                        // Position comes from the cross-reference row for this type, not from
                        // CMDB_RELATIONSHIPS. It is set before LoadFromReader fills the columns
                        // chosen by the load span.
                        configurationItemRelationship.Position = DataAccessHelper.GetValueFromReader(reader, ConfigurationItemRelationshipProvider.DataDefinitions.ConfigurationItemTypeCrossReferencePosition, 0);
                        
                        relationships.Add(
                            LoadFromReader
                            (
                                configurationItemRelationship,
                                reader
                            )
                        );
                    }
                    while (reader.Read());

                    relationships.IsLoading = false;
                }

                return relationships;
            }
            finally 
            {
                // Runs whether Execute or the loading loop succeeds or throws. The parameters are
                // cleared and the reader is closed after the collection has been handed back as
                // the return value.
                DataAccessService.ClearParameters();

                if (reader != null)
                {
                    reader.Close();
                }
            }
        }

        #endregion

        #endregion
    }
}
