/*
 * Deletes one configuration item type row by its identifier with a parameterized DELETE, and holds
 * the table and column names that related providers reach through the nested DataDefinitions
 * class.
 */
using System;
using System.Data;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers.Generated;


namespace Fenvolia.cSupport.Providers
{
    internal class ConfigurationItemTypeProvider : ConfigurationItemTypeProviderBase
    {
        #region Data manipulation

        internal void Delete(ConfigurationItemType configurationItemType)
        {
            ValidateEntity(configurationItemType, "configurationItemType");

            string sql = String.Format("DELETE FROM {0} WHERE {1} = @identifier", DataDefinitions.Table, DataDefinitions.IdentifierColumn);

            try
            {
                DataAccessService.AddParameter("@identifier", DataDefinitions.IdentifierColumn, configurationItemType.Identifier);
                DataAccessService.Execute(CommandType.Text, sql.ToString());
            }
            finally
            {
                // Runs even when Execute throws, so @identifier is not left on the shared
                // DataAccessService for the next command.
                DataAccessService.ClearParameters();
            }
        }

        #endregion

        #region Support
        /// <summary>
        /// Being internal lets the collection provider's private DataDefinitions derive from it.
        /// </summary>
        internal class DataDefinitions : DataDefinitionsBase
        {
            #region Table/View

            /// <summary>
            /// Names of the table linking configuration item types to relationships and, below, of
            /// its two identifier columns.
            /// </summary>
            public const string RelationshipsTable = "CONFIGURATION_ITEM_TYPE_RELATIONSHIPS";


            #endregion

            #region Columns

            public const string RelationshipsConfigurationItemTypeIdentifier = "ID_CONFIGURATION_ITEM_TYPE";
            public const string RelationshipsRelationshipIdentifier = "ID_CMDB_RELATIONSHIP";

            #endregion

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
