using System.Data;
using Fenvolia.Data.Access;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers.Generated;


namespace Fenvolia.cSupport.Providers
{
	/// <summary>
	///  Overrides the generated provider so that we can tack on cSupport pseudo-application security
	///  functionality.
	/// </summary>
	/// <remarks>
	///  This layer allows us to modify generated behavior without having to regenerate the tier.
	/// </remarks>
	internal class KnowledgeEntryProvider : KnowledgeEntryProviderBase
    {
        #region Internal Methods

        /// <summary>
        /// Deletes the persisted KnowledgeEntry represented by the specified in-memory KnowledgeEntry.
        /// </summary>
        /// <param name="knowledgeEntry">In-memory object whose persisted equivalent we want to delete.</param>
        internal void Delete(KnowledgeEntry knowledgeEntry)
        {
            // Validation runs outside the try, before any parameter has been added.
            ValidateEntity(knowledgeEntry, "knowledgeEntry");

			// This statement touches only the KBASE row with the given ID.
			string strSQL = "DELETE FROM KBASE WHERE ID = @identifier";
            
            try
            {
                DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, knowledgeEntry.Identifier);
                DataAccessService.Execute(CommandType.Text, strSQL.ToString());
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }

        /// <summary>
        /// Returns all custom fields associated with this knowledge entry as read-only data.
        /// </summary>
        /// <param name="knowledgeEntry">Knowledge entry whose custom field data you want.</param>
        /// <param name="eudId">End user identifier passed to the stored procedure.</param>
        /// <returns>A dataset containing tables with all of the custom field data for the specified knowledge base entry.</returns>
        internal DataSet GetCustomFieldsForKnowledgeEntry( KnowledgeEntry knowledgeEntry, int eudId )
        {
			// An unsaved entry has no row to read custom fields for, so callers get null rather
			// than an empty DataSet. knowledgeEntry itself is not checked for null.
			if (knowledgeEntry.IsNew)
			{
				return null;
			}

            try
            {
                DataAccessService.AddParameter("@knowledgeEntryID", ParameterDirection.Input, ParameterType.Int, 4, knowledgeEntry.Identifier);
                DataAccessService.AddParameter("@eudID", ParameterDirection.Input, ParameterType.Int, 4, eudId);
                DataSet customFieldData;

                // The result table is named KBASE_CUSTOM_FIELDS, which equals
                // DataDefinitions.CustomFieldsTable, so consumers can look it up by that constant.
                DataAccessService.Execute(CommandType.StoredProcedure, "GET_KNOWLEDGE_ENTRY_CUSTOM_FIELDS", "KBASE_CUSTOM_FIELDS", out customFieldData);
                return customFieldData;
            }
            finally 
            {
                // Both parameters are cleared even if the stored procedure fails.
                DataAccessService.ClearParameters();
            }
        }
        #endregion



        #region Class DataDefinitions

		internal class DataDefinitions : DataDefinitionsBase
		{
            #region Public Constants

            /// <summary>
            /// The table name doubles as the DataSet table name used in
            /// GetCustomFieldsForKnowledgeEntry; the remaining constants name that table's columns.
            /// </summary>
            public const string CustomFieldsTable = "KBASE_CUSTOM_FIELDS";
            public const string CustomFieldsFieldId = "ID_FIELD";
            public const string CustomFieldsKBaseNumber = "KBASE_NUMBER";
            public const string CustomFieldsData = "DATA";
            public const string CustomFieldsKBaseId = "ID_KBASE";

            #endregion
        }

		#endregion

	}
}
