/*
 * Loads collections of configuration item types, either all of them, only those not flagged as
 * pending deletion, or only those linked to a given relationship or status through a
 * cross-reference table. Each method validates the load span, builds or amends an EntityQuery with
 * a custom WHERE condition and sometimes a join, and hands it to the inherited LoadCollection. The
 * relationship and status lookups bind their identifier on the shared DataAccessService before
 * loading and clear it in a finally block, so the parameter exists only for the duration of that
 * one call.
 */
using System;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers.Generated;

namespace Fenvolia.cSupport.Providers
{
    internal class ConfigurationItemTypeCollectionProvider : ConfigurationItemTypeProviderBase
    {
        /// <summary>
        /// When includePendingDeletion is true the query stays null and LoadCollection gets no
        /// filter from here; otherwise a fresh query carries only the pending-deletion exclusion.
        /// </summary>
        internal ConfigurationItemTypeCollection Get(ConfigurationItemTypeLoadSpan loadSpan, bool includePendingDeletion)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            EntityQuery query = null;

            if (!includePendingDeletion)
            {
                query = new EntityQuery();
                // Keeps rows whose pending-deletion column holds anything but 1, e.g. " T.P != 1 "
                // built from the DataDefinitions table and column names.
                query.CustomWhereCondition = String.Format(
                    " {0}.{1} != 1 ", 
                    DataDefinitions.Table,
                    DataDefinitions.PendingDeletionColumn);
                    
            }
                
            return LoadCollection( loadSpan, query);
        }

        /// <summary>
        /// The caller's query is changed in place, so passing the same instance again with
        /// includePendingDeletion false appends the exclusion a second time.
        /// </summary>
        internal ConfigurationItemTypeCollection Get(EntityQuery query, ConfigurationItemTypeLoadSpan loadSpan, bool includePendingDeletion)
        {
            if (query == null) 
            {
                throw new ArgumentNullException("query");
            }

            ValidateLoadSpan(loadSpan, "loadSpan");

            if (!includePendingDeletion)
            {
                string condition = String.Format(
                    " {0}.{1} != 1 ", 
                    DataDefinitions.Table,
                    DataDefinitions.PendingDeletionColumn);

                // Example: an existing "A.X = 5" becomes "(A.X = 5) AND  T.P != 1 ", so both
                // conditions must hold.
                if (query.CustomWhereCondition.Length > 0)
                {
                    // The parentheses keep an OR inside the existing condition from binding only
                    // to its last term instead of the whole condition.
                    query.CustomWhereCondition = String.Format("({0}) AND {1}", query.CustomWhereCondition, condition);
                }
                else
                {
                    query.CustomWhereCondition = condition;
                }
            }
                        
            return LoadCollection(loadSpan, query);
        }

        internal ConfigurationItemTypeCollection GetForRelationship(ConfigurationItemRelationship relationship, ConfigurationItemTypeLoadSpan loadSpan)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            EntityQuery query = new EntityQuery();
            
            // The inner join pairs each type row with every cross-reference row that carries its
            // identifier, and the WHERE condition then keeps only rows for the requested
            // relationship.
            query.Joins.Add(String.Format(
                "INNER JOIN {0} ON {0}.{1} = {2}.{3}", 
                ConfigurationItemRelationshipProvider.DataDefinitions.ConfigurationItemTypeCrossReferenceTable, 
                ConfigurationItemRelationshipProvider.DataDefinitions.ConfigurationItemTypeCrossReferenceConfigurationItemTypeIdentiferColumn, 
                DataDefinitions.Table, 
                DataDefinitions.IdentifierColumn));

            query.CustomWhereCondition = String.Format(
                "{0}.{1} = @relationshipId",
                ConfigurationItemRelationshipProvider.DataDefinitions.ConfigurationItemTypeCrossReferenceTable,
                ConfigurationItemRelationshipProvider.DataDefinitions.ConfigurationItemTypeCrossReferenceRelationshipIdentiferColumn);

            try
            {
                // The parameter is stored on the shared DataAccessService rather than on the
                // query, so it has to be added before LoadCollection runs; the finally block
                // clears it even if loading throws, keeping it out of later commands.
                DataAccessService.AddParameter(
                    "@relationshipId",
                    ConfigurationItemRelationshipProvider.DataDefinitions.ConfigurationItemTypeCrossReferenceRelationshipIdentiferColumn,
                    relationship.Identifier);

                return LoadCollection(loadSpan, query);
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }

        internal ConfigurationItemTypeCollection GetForStatus(ConfigurationItemStatus status, ConfigurationItemTypeLoadSpan loadSpan)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            EntityQuery query = new EntityQuery();

            // Same join-and-filter pattern as GetForRelationship, against the status
            // cross-reference table with the status identifier bound to @statusId.
            query.Joins.Add(String.Format(
                "INNER JOIN {0} ON {0}.{1} = {2}.{3}",
                ConfigurationItemStatusProvider.DataDefinitions.ConfigurationItemTypeCrossReferenceTable,
                ConfigurationItemStatusProvider.DataDefinitions.ConfigurationItemTypeCrossReferenceConfigurationItemTypeIdentiferColumn,
                DataDefinitions.Table,
                DataDefinitions.IdentifierColumn));

            query.CustomWhereCondition = String.Format(
                "{0}.{1} = @statusId",
                ConfigurationItemStatusProvider.DataDefinitions.ConfigurationItemTypeCrossReferenceTable,
                ConfigurationItemStatusProvider.DataDefinitions.ConfigurationItemTypeCrossReferenceStatusIdentifierColumn);

            try
            {
                DataAccessService.AddParameter(
                    "@statusId",
                    ConfigurationItemStatusProvider.DataDefinitions.ConfigurationItemTypeCrossReferenceStatusIdentifierColumn,
                    status.Identifier);

                return LoadCollection(loadSpan, query);
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }

        #region Support

        /// <summary>
        /// Gives this provider the table and column names of
        /// ConfigurationItemTypeProvider.DataDefinitions under the short name DataDefinitions.
        /// </summary>
        private class DataDefinitions : ConfigurationItemTypeProvider.DataDefinitions
        {
            #region Methods

            public DataDefinitions()
            {
                ;
            }

            #endregion
        }

        #endregion
    }
}
