/*
 * Writes CMDB relationship data. It deletes a relationship row from CMDB_RELATIONSHIPS and
 * inserts, updates or deletes its rows in the CONFIGURATION_ITEM_TYPE_RELATIONSHIPS
 * cross-reference table, where each row links one configuration item type to one relationship with
 * a position. The nested DataDefinitions holds the table and column names and ColumnInfo
 * descriptions used here and in the collection provider's join query. Each method validates its
 * entities, builds SQL text from those constants, adds named parameters to DataAccessService and
 * executes. It then clears the parameters in a finally block, so a failed command does not leave
 * them bound for the next one. Delete issues no statement against the cross-reference table.
 */
using System.Data;
using Fenvolia.Data;
using Fenvolia.Data.Access;
using Fenvolia.cSupport.Entities;

namespace Fenvolia.cSupport.Providers
{
    /// <summary>
    /// Provides data operations for <see cref="ConfigurationItemRelationship">CMDB Relationships</see>.
    /// </summary>
    internal class ConfigurationItemRelationshipProvider
        : Generated.ConfigurationItemRelationshipProviderBase
    {
        #region cSupport data definitions implementation

        /// <summary>
        /// Hides the base DataDefinitions with new and adds the cross-reference names. The
        /// collection provider's private DataDefinitions derives from this class, so both providers
        /// share these constants.
        /// </summary>
        internal new class DataDefinitions:Generated.ConfigurationItemRelationshipProviderBase.DataDefinitionsBase
        {
            #region Cross-reference with CONFIGURATION_ITEM_TYPES table data definitions
            /// <summary>
            /// The CMDB Table configuration item type cross reference table
            /// </summary>
            public const string ConfigurationItemTypeCrossReferenceTable = "CONFIGURATION_ITEM_TYPE_RELATIONSHIPS";

            /// <summary>
            /// The configuration item type cross reference cmdb relationships identifier
            /// </summary>
            public const string ConfigurationItemTypeCrossReferenceRelationshipIdentifier = "ID_CMDB_RELATIONSHIP";
            public static readonly ColumnInfo ConfigurationItemTypeCrossReferenceRelationshipIdentiferColumn = new ColumnInfo(ConfigurationItemTypeCrossReferenceRelationshipIdentifier, ParameterType.Integer, 4);

            /// <summary>
            /// The configuration item type cross referenceconfiguration item type identifer
            /// </summary>
            public const string ConfigurationItemTypeCrossReferenceConfigurationItemTypeIdentifer = "ID_CONFIGURATION_ITEM_TYPE";
            /// <summary>
            /// InsertMember, UpdateMember and DeleteMember bind every parameter with this integer,
            /// size 4 description, including the relationship identifier and the position.
            /// </summary>
            public static readonly ColumnInfo ConfigurationItemTypeCrossReferenceConfigurationItemTypeIdentiferColumn = new ColumnInfo(ConfigurationItemTypeCrossReferenceConfigurationItemTypeIdentifer, ParameterType.Integer, 4);

            /// <summary>
            /// The configuration item type cross reference position
            /// </summary>
            public const string ConfigurationItemTypeCrossReferencePosition = "POSITION";
            #endregion
        }

        #endregion

        #region Data operations

        #region Delete methods

        /// <summary>
        /// Deletes the given <see cref="ConfigurationItemRelationship"/>.
        /// </summary>
        /// <param name="configurationItemRelationship">A reference to the <see cref="ConfigurationItemRelationship"/> object to be deleted.</param>
        internal void Delete(ConfigurationItemRelationship configurationItemRelationship)
        {
            // The entity is checked before its Identifier is read for the parameter below.
            ValidateEntity(configurationItemRelationship, "configurationItemRelationship");

            // The identifier is bound as @identifier instead of being concatenated into the SQL
            // text. Only the CMDB_RELATIONSHIPS row goes; its links to configuration item types
            // are removed with DeleteMember.
            string commandText = "DELETE FROM CMDB_RELATIONSHIPS WHERE ID = @identifier";

            try
            {
                // Uses the generated base's IdentifierColumn, the description for the ID column of
                // CMDB_RELATIONSHIPS.
                DataAccessService.AddParameter
                (
                    "@identifier",
                    DataDefinitionsBase.IdentifierColumn,
                    configurationItemRelationship.Identifier
                );
                
                DataAccessService.Execute
                (
                    CommandType.Text,
                    commandText.ToString()
                );
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }

        #endregion

        #region ConfigurationItemType Cross-reference methods

        /// <summary>
        /// Adds one link row. For example, type 7, relationship 42 and Position 3 give INSERT INTO
        /// CONFIGURATION_ITEM_TYPE_RELATIONSHIPS ( ID_CONFIGURATION_ITEM_TYPE,
        /// ID_CMDB_RELATIONSHIP, POSITION ) VALUES ( 7, 42, 3 ). GetForConfigurationItemType later
        /// orders that type's relationships by this POSITION.
        /// </summary>
        internal void InsertMember(ConfigurationItemType member, ConfigurationItemRelationship relationship)
        {
            ValidateEntity(member, "member");
            ValidateEntity(relationship, "relationship");

            // The column list order (type, relationship, position) must stay aligned with the
            // order of the VALUES parameters. The parameters are matched by name, but the columns
            // are matched by position.
            string commandText = string.Format
                (
                    "INSERT INTO {0} ( {1}, {2}, {3} ) VALUES ( @configurationItemTypeId, @relationshipId, @position )",
                    ConfigurationItemRelationshipProvider.DataDefinitions.ConfigurationItemTypeCrossReferenceTable,
                    ConfigurationItemRelationshipProvider.DataDefinitions.ConfigurationItemTypeCrossReferenceConfigurationItemTypeIdentifer,
                    ConfigurationItemRelationshipProvider.DataDefinitions.ConfigurationItemTypeCrossReferenceRelationshipIdentifier,
                    ConfigurationItemRelationshipProvider.DataDefinitions.ConfigurationItemTypeCrossReferencePosition
                );

            try
            {
                DataAccessService.AddParameter
                (
                    "@configurationItemTypeId",
                    ConfigurationItemRelationshipProvider.DataDefinitions.ConfigurationItemTypeCrossReferenceConfigurationItemTypeIdentiferColumn,
                    member.Identifier
                );

                DataAccessService.AddParameter
                (
                    "@relationshipId",
                    ConfigurationItemRelationshipProvider.DataDefinitions.ConfigurationItemTypeCrossReferenceConfigurationItemTypeIdentiferColumn,
                    relationship.Identifier
                );

                // Position is one property on the relationship object, set by
                // GetForConfigurationItemType from whichever type it was loaded for. The value
                // written is whatever the object holds at this moment, so the caller must set it
                // for this type first.
                DataAccessService.AddParameter
                (
                    "@position",
                    ConfigurationItemRelationshipProvider.DataDefinitions.ConfigurationItemTypeCrossReferenceConfigurationItemTypeIdentiferColumn,
                    relationship.Position
                );

                DataAccessService.Execute
                (
                    CommandType.Text,
                    commandText
                );
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }

        /// <summary>
        /// Changes only the POSITION of the row matching both identifiers. If no link row exists
        /// for the pair, the UPDATE affects nothing, and this method does not check the affected
        /// row count.
        /// </summary>
        internal void UpdateMember(ConfigurationItemType member, ConfigurationItemRelationship relationship)
        {
            ValidateEntity(member, "member");
            ValidateEntity(relationship, "relationship");

            // The format indexes need not appear in order: {3} (POSITION) is used in SET before
            // {1} and {2} in the WHERE clause. The result is UPDATE
            // CONFIGURATION_ITEM_TYPE_RELATIONSHIPS SET POSITION = @position WHERE
            // ID_CONFIGURATION_ITEM_TYPE = @configurationItemTypeId AND ID_CMDB_RELATIONSHIP =
            // @relationshipId.
            string commandText = string.Format
                (
                 "UPDATE {0} SET {3} = @position WHERE {1} = @configurationItemTypeId AND {2} = @relationshipId" ,
                    ConfigurationItemRelationshipProvider.DataDefinitions.ConfigurationItemTypeCrossReferenceTable,
                    ConfigurationItemRelationshipProvider.DataDefinitions.ConfigurationItemTypeCrossReferenceConfigurationItemTypeIdentifer,
                    ConfigurationItemRelationshipProvider.DataDefinitions.ConfigurationItemTypeCrossReferenceRelationshipIdentifier,
                    ConfigurationItemRelationshipProvider.DataDefinitions.ConfigurationItemTypeCrossReferencePosition
                );

            try
            {
                DataAccessService.AddParameter
                (
                    "@configurationItemTypeId",
                    ConfigurationItemRelationshipProvider.DataDefinitions.ConfigurationItemTypeCrossReferenceConfigurationItemTypeIdentiferColumn,
                    member.Identifier
                );

                DataAccessService.AddParameter
                (
                    "@relationshipId",
                    ConfigurationItemRelationshipProvider.DataDefinitions.ConfigurationItemTypeCrossReferenceConfigurationItemTypeIdentiferColumn,
                    relationship.Identifier
                );

                // Same Position rule as in InsertMember: the object's current Position is stored
                // for this type's link row.
                DataAccessService.AddParameter
                (
                    "@position",
                    ConfigurationItemRelationshipProvider.DataDefinitions.ConfigurationItemTypeCrossReferenceConfigurationItemTypeIdentiferColumn,
                    relationship.Position
                );

                DataAccessService.Execute
                (
                    CommandType.Text,
                    commandText
                );

            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }

        /// <summary>
        /// Removes only the link between the type and the relationship. The relationship row in
        /// CMDB_RELATIONSHIPS remains until Delete is called for it.
        /// </summary>
        internal void DeleteMember(ConfigurationItemType member, ConfigurationItemRelationship relationship)
        {
            ValidateEntity(member, "member");
            ValidateEntity(relationship, "relationship");

            string commandText = string.Format
                (
                 "Delete FROM {0} WHERE {1} = @configurationItemTypeId AND {2} = @relationshipId" ,
                    ConfigurationItemRelationshipProvider.DataDefinitions.ConfigurationItemTypeCrossReferenceTable,
                    ConfigurationItemRelationshipProvider.DataDefinitions.ConfigurationItemTypeCrossReferenceConfigurationItemTypeIdentifer,
                    ConfigurationItemRelationshipProvider.DataDefinitions.ConfigurationItemTypeCrossReferenceRelationshipIdentifier,
                    ConfigurationItemRelationshipProvider.DataDefinitions.ConfigurationItemTypeCrossReferencePosition
                );

            try
            {
                // Both identifiers are needed because the pair, not either id alone, identifies a
                // single link row; deleting needs no position parameter.
                DataAccessService.AddParameter
                (
                    "@configurationItemTypeId",
                    ConfigurationItemRelationshipProvider.DataDefinitions.ConfigurationItemTypeCrossReferenceConfigurationItemTypeIdentiferColumn,
                    member.Identifier
                );

                DataAccessService.AddParameter
                (
                    "@relationshipId",
                    ConfigurationItemRelationshipProvider.DataDefinitions.ConfigurationItemTypeCrossReferenceConfigurationItemTypeIdentiferColumn,
                    relationship.Identifier
                );

                DataAccessService.Execute
                (
                    CommandType.Text,
                    commandText
                );
            }
            finally
            {
                // Cleared even when Execute throws, so these two parameters cannot leak into the
                // next command on the same DataAccessService.
                DataAccessService.ClearParameters();
            }
        }

        #endregion


        #endregion
    }
}
