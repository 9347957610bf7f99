/*
 * Deletes status rows from CMDB_STATUSES and maintains the rows that link a configuration item
 * type to a status, each link carrying a position. Every method follows the same order: validate
 * the entities, build the SQL text from the DataDefinitions names, add named parameters to the
 * shared DataAccessService, execute, then clear those parameters in a finally block. The nested
 * DataDefinitions class holds the link table and column names, and
 * ConfigurationItemStatusCollectionProvider derives from it for the join and ordering in its
 * GetForConfigurationItemType query.
 */
using System.Data;

using Fenvolia.Data.Access;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.Collections;

using Fenvolia.cSupport.Providers.Generated;

namespace Fenvolia.cSupport.Providers
{
    /// <summary>
    /// The three member methods identify a link row by the pair of configuration item type
    /// identifier and status identifier; Delete works on the status table alone.
    /// </summary>
    internal class ConfigurationItemStatusProvider : ConfigurationItemStatusProviderBase
    {
        #region Overrides

        #region Delete

        /// <summary>
        /// Deletes the given configuration item status
        /// </summary>
        /// <param name="configurationItemStatus">Configuration item status to delete</param>
        internal void Delete(ConfigurationItemStatus configurationItemStatus)
        {
            // Validation runs before the try block, so a rejected argument throws before any
            // parameter is added to the shared DataAccessService.
            this.ValidateEntity(configurationItemStatus, "configurationItemStatus");

            // Create the SQL Query
            string sqlQuery = "DELETE FROM CMDB_STATUSES WHERE ID = @identifier";

            // ClearParameters sits in finally so the parameters added here are removed whether
            // Execute succeeds or throws.
            try
            {
                // Execute the Query
                DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, configurationItemStatus.Identifier);
                // The statement removes only the CMDB_STATUSES row; no link rows in
                // CONFIGURATION_ITEM_TYPE_STATUSES are deleted by it.
                DataAccessService.Execute(CommandType.Text, sqlQuery.ToString());
            }
            finally
            {
                // Release the Parameters from the Data Broker
                DataAccessService.ClearParameters();
            }
        }

        #endregion

        #region InsertMember

        /// <summary>
        /// Inserts a member into a configuration item type group
        /// </summary>
        /// <param name="member">Configuration item type to insert</param>
        /// <param name="status">Status to link the type to</param>
        internal void InsertMember(ConfigurationItemType member, ConfigurationItemStatus status)
        {
            this.ValidateEntity(member, "member");
            this.ValidateEntity(status, "status");

            // Table and column names come from DataDefinitions: the first two columns from the
            // ColumnInfo fields and the third from the POSITION constant, matching the three
            // placeholders in VALUES.
            string query = string.Format(
                "INSERT INTO {0} ( {1}, {2}, {3} ) VALUES ( @configurationItemTypeId, @statusId, @position )",
                DataDefinitions.ConfigurationItemTypeCrossReferenceTable,
                DataDefinitions.ConfigurationItemTypeCrossReferenceConfigurationItemTypeIdentiferColumn.ColumnName,
                DataDefinitions.ConfigurationItemTypeCrossReferenceStatusIdentifierColumn.ColumnName,
                DataDefinitions.ConfigurationItemTypeCrossReferencePosition
                );

            // Parameters are added inside the try, so they are cleared even if adding a later one
            // or executing fails.
            try
            {
                // First add the parameters
                DataAccessService.AddParameter("@configurationItemTypeId", DataDefinitions.ConfigurationItemTypeCrossReferenceConfigurationItemTypeIdentiferColumn, member.Identifier);
                DataAccessService.AddParameter("@statusId", DataDefinitions.ConfigurationItemTypeCrossReferenceConfigurationItemTypeIdentiferColumn, status.Identifier);
                // The stored position is whatever the caller has set on status.Position;
                // GetForConfigurationItemType orders by this column and copies it back into
                // Position when loading.
                DataAccessService.AddParameter("@position", DataDefinitions.ConfigurationItemTypeCrossReferenceConfigurationItemTypeIdentiferColumn, status.Position);

                // Executed without a reader because the INSERT returns no rows.
                DataAccessService.Execute(CommandType.Text, query);
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }

        #endregion

        #region UpdateMember

        /// <summary>
        /// Updates a member of a configuration item type group
        /// </summary>
        /// <param name="member">Configuration item type member to update</param>
        /// <param name="status">Status the type is linked to</param>
        internal void UpdateMember(ConfigurationItemType member, ConfigurationItemStatus status)
        {
            this.ValidateEntity(member, "member");
            this.ValidateEntity(status, "status");

            // Only POSITION is changed; the type and status identifiers select the row, so if no
            // link exists for the pair the statement affects zero rows.
            string query = string.Format(
                "UPDATE {0} SET {3} = @position WHERE {1} = @configurationItemTypeId AND {2} = @statusId",
                DataDefinitions.ConfigurationItemTypeCrossReferenceTable,
                DataDefinitions.ConfigurationItemTypeCrossReferenceConfigurationItemTypeIdentiferColumn.ColumnName,
                DataDefinitions.ConfigurationItemTypeCrossReferenceStatusIdentifierColumn.ColumnName,
                DataDefinitions.ConfigurationItemTypeCrossReferencePosition
                );

            try
            {
                // First add the parameters
                DataAccessService.AddParameter("@configurationItemTypeId", DataDefinitions.ConfigurationItemTypeCrossReferenceConfigurationItemTypeIdentiferColumn, member.Identifier);
                DataAccessService.AddParameter("@statusId", DataDefinitions.ConfigurationItemTypeCrossReferenceConfigurationItemTypeIdentiferColumn, status.Identifier);
                // The new position is read from status.Position, so callers set it on the status
                // before calling.
                DataAccessService.AddParameter("@position", DataDefinitions.ConfigurationItemTypeCrossReferenceConfigurationItemTypeIdentiferColumn, status.Position);

                DataAccessService.Execute(CommandType.Text, query);
            }
            finally
            {
                // Cleared in finally, as in the other methods, so these parameters are not left on
                // the shared service.
                DataAccessService.ClearParameters();
            }
        }

        #endregion

        #region DeleteMember

        /// <summary>
        /// Deletes a member from a configuration item type group
        /// </summary>
        /// <param name="member">Configuration item type member to delete</param>
        /// <param name="status">Status the type is linked to</param>
        internal void DeleteMember(ConfigurationItemType member, ConfigurationItemStatus status)
        {
            this.ValidateEntity(member, "member");
            this.ValidateEntity(status, "status");

            // Removes only the link row for the pair, e.g. type 5 and status 3 deletes the row
            // whose type column is 5 and status column is 3; neither the type nor the status
            // itself is removed.
            string query = string.Format(
                "Delete FROM {0} WHERE {1} = @configurationItemTypeId AND {2} = @statusId",
                DataDefinitions.ConfigurationItemTypeCrossReferenceTable,
                DataDefinitions.ConfigurationItemTypeCrossReferenceConfigurationItemTypeIdentiferColumn.ColumnName,
                DataDefinitions.ConfigurationItemTypeCrossReferenceStatusIdentifierColumn.ColumnName,
                DataDefinitions.ConfigurationItemTypeCrossReferencePosition
                );

            try
            {
                // First add the parameters
                DataAccessService.AddParameter("@configurationItemTypeId", DataDefinitions.ConfigurationItemTypeCrossReferenceConfigurationItemTypeIdentiferColumn, member.Identifier);
                // No @position parameter is needed because the DELETE filters only on the two
                // identifiers.
                DataAccessService.AddParameter("@statusId", DataDefinitions.ConfigurationItemTypeCrossReferenceConfigurationItemTypeIdentiferColumn, status.Identifier);

                // Executed without a reader because the DELETE returns no rows.
                DataAccessService.Execute(CommandType.Text, query);
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }
        #endregion

        #endregion

        /// <summary>
        /// Shared names for the type-to-status link table; internal so the collection provider's
        /// private DataDefinitions can derive from it and use the same constants in its SELECT.
        /// </summary>
        internal class DataDefinitions : ConfigurationItemStatusProviderBase.DataDefinitionsBase
        {
            /// <summary>
            /// Link table joining configuration item types to statuses.
            /// </summary>
            public const string ConfigurationItemTypeCrossReferenceTable = "CONFIGURATION_ITEM_TYPE_STATUSES";
            public const string ConfigurationItemTypeCrossReferenceStatusIdentifier = "ID_CMDB_STATUS";
            public const string ConfigurationItemTypeCrossReferenceConfigurationItemTypeIdentifer = "ID_CONFIGURATION_ITEM_TYPE";
            /// <summary>
            /// Position column that orders the statuses of one type; it is selected, sorted on and
            /// written by the member methods.
            /// </summary>
            public const string ConfigurationItemTypeCrossReferencePosition = "POSITION";

            /// <summary>
            /// Integer ColumnInfo descriptors passed to AddParameter when binding the identifier
            /// parameters.
            /// </summary>
            public static readonly ColumnInfo ConfigurationItemTypeCrossReferenceStatusIdentifierColumn = new ColumnInfo(ConfigurationItemTypeCrossReferenceStatusIdentifier, ParameterType.Integer, 4);
            public static readonly ColumnInfo ConfigurationItemTypeCrossReferenceConfigurationItemTypeIdentiferColumn = new ColumnInfo(ConfigurationItemTypeCrossReferenceConfigurationItemTypeIdentifer, ParameterType.Integer, 4);
        }
    }
}
