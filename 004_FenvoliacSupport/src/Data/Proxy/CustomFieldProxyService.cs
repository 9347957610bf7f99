using System;
using System.Data;
using System.Text;
using Fenvolia.Exceptions;
using Fenvolia.Data.Access;
using Fenvolia.cSupport.Data.Proxy.Config;


namespace Fenvolia.cSupport.Data.Proxy
{
    /// <summary>Provides methods for getting and setting information related to custom fields.</summary>
    /// <remarks>
    /// <para>
    /// Custom fields are defined for <b>custom field collections</b>.  Custom field collections
    /// are added to other entities, i.e., <b>containers</b>, to allow users the ability to define
    /// additional information not provided by the basic columns in the database.  For example,
    /// default collections will be added to incident records when they are created. Custom fields
    /// might be added to get the customers "farm size", "horsepower", etc.
    /// </para>
    /// <para>
    /// Each custom field in a custom field collection has an individual display position and label.
    /// An example of a custom field with the label "farm size" and display position 0 is any text that
    /// the users enters for that field.  Custom field identifiers, which are stored in the database as
    /// a custom field collection unique column, allow identification of the custom fields values for a
    /// specific container.  The custom field identifiers for all custom field collections can be obtained
    /// by making a *special* call to the <see cref="Fenvolia.Data.Proxy.SysProxyService.GetColumnInfo">SysProxyService->
    /// GetColumnInfo</see> method.
    /// </para>
    /// </remarks>
    public class CustomFieldProxyService : DataProxyService
    {
        #region public

        #region GetCustomFieldsInCollection

            /// <summary>Gets custom fields that are defined for the specified collection type.</summary>
            /// <param name="collectionType">The custom collection type who's custom fields should be returned.</param>
            /// <returns>
            /// A DataSet containing one table ("CUSTOM_FIELD_DEFS") with all of the custom field
            /// definitions for the requested collection type.  If an error occurs NULL will be returned.
            /// </returns>
            public DataSet GetCustomFieldsInCollection( CustomCollectionType collectionType )
            {
                // An EUD ID of 0 is passed through as the stored procedure's @eudID.
                return GetCustomFieldsInCollection( collectionType, 0 );
            }

            /// <summary>Gets custom fields that are defined for the specified collection type.</summary>
            /// <param name="collectionType">The custom collection type who's custom fields should be returned.</param>
            /// <param name="eudId">Custom field definitions with access to the given End User Definition ID should be returned.</param>
            /// <returns>
            /// A DataSet containing one table ("CUSTOM_FIELD_DEFS") with all of the custom field
            /// definitions for the requested collection type.  If an error occurs NULL will be returned.
            /// </returns>
            public DataSet GetCustomFieldsInCollection( CustomCollectionType collectionType, int eudId )
            {
                // Throws FenvoliaException for types without a default collection.
                int collectionID = GetDefaultCustomFieldCollectionID(collectionType);
                return GetCustomFieldsInCollection( collectionID, eudId );
            }

            /// <summary>Gets custom fields that are defined for the specified collection ID.</summary>
            /// <param name="intCollectionID">The custom collection ID who's custom fields should be returned.</param>
            /// <returns>
            /// A DataSet containing one table ("CUSTOM_FIELD_DEFS") with all of the custom field
            /// definitions for the requested collection type.  If an error occurs NULL will be returned.
            /// </returns>
            public DataSet GetCustomFieldsInCollection( int intCollectionID )
            {
                return GetCustomFieldsInCollection( intCollectionID, 0 );
            }

            /// <summary>Gets custom fields that are defined for the specified collection ID.</summary>
            /// <param name="intCollectionID">The custom collection ID who's custom fields should be returned.</param>
            /// <param name="eudId">Custom field definitions with access to the given End User Definition ID should be returned.</param>
            /// <returns>
            /// A DataSet containing one table ("CUSTOM_FIELD_DEFS") with all of the custom field
            /// definitions for the requested collection type.  If an error occurs NULL will be returned.
            /// </returns>
            public DataSet GetCustomFieldsInCollection( int intCollectionID, int eudId )
            {
                DataSet dsData = null;

                das.AddParameter("@intCollectionID", ParameterDirection.Input, ParameterType.Int32, 4, intCollectionID);
                das.AddParameter("@eudID", ParameterDirection.Input, ParameterType.Int32, 4, eudId);
                das.Execute( CommandType.StoredProcedure,
                    "GET_CUSTOM_FIELDS_IN_COLLECTION","CUSTOM_FIELD_DEFS",
                    out dsData );
                // das holds parameters across calls, so each method clears them after executing so
                // the next query starts with an empty set.
                das.ClearParameters();
                return dsData;
            }
        #endregion

        #region GetCustomFieldsInCollection for Display
            /// <summary>Gets custom fields that are defined for the specified collection type.</summary>
            /// <param name="collectionType">The custom collection type who's custom fields should be returned.</param>
            /// <returns>
            /// A DataSet containing one table ("CUSTOM_FIELD_DEFS") with all of the custom field
            /// definitions for the requested collection type.  If an error occurs NULL will be returned.
            /// </returns>
            public DataSet GetCustomFieldsInCollectionForDisplay( CustomCollectionType collectionType )
            {
                int collectionID = GetDefaultCustomFieldCollectionID(collectionType);
                return GetCustomFieldsInCollectionForDisplay( collectionID );
            }

            /// <summary>Gets custom fields that are defined for the specified collection ID.</summary>
            /// <param name="intCollectionID">The custom collection ID who's custom fields should be returned.</param>
            /// <returns>
            /// A DataSet containing one table ("CUSTOM_FIELD_DEFS") with all of the custom field
            /// definitions for the requested collection type.  If an error occurs NULL will be returned.
            /// </returns>
            public DataSet GetCustomFieldsInCollectionForDisplay( int intCollectionID )
            {
                DataSet dsData = null;

                das.AddParameter("@intCollectionID", ParameterDirection.Input, ParameterType.Int32, 4, intCollectionID);
                das.Execute( CommandType.StoredProcedure,
                    "GET_CUSTOM_FIELDS_IN_COLLECTION_FOR_DISPLAY","CUSTOM_FIELD_DEFS",
                    out dsData );
                das.ClearParameters();
                return dsData;
            }
        #endregion

        #region GetDefaultCustomFieldCollectionID

            /// <summary>Gets the id for the default custom field collection associated with the specified collection type.</summary>
            /// <param name="collectionType">The collection type for who's custom field collection ID should be returned.</param>
            /// <returns>The custom field collection ID if successful; -1 if an error occurs.</returns>
            /// <exception cref="FenvoliaException">If a custom collection ID does not have a default collection.</exception>
            public int GetDefaultCustomFieldCollectionID( CustomCollectionType collectionType )
            {
                // Types without a default collection are rejected here, before any parameter is
                // added to das.
                if ( collectionType != CustomCollectionType.INCIDENTS &&
                    collectionType != CustomCollectionType.CUSTOMERS &&
                    collectionType != CustomCollectionType.ASSETS &&
                    collectionType != CustomCollectionType.ASSET_PROFILES &&
                    collectionType != CustomCollectionType.COMPANIES &&
                    collectionType != CustomCollectionType.PROBLEMS &&
                    collectionType != CustomCollectionType.CHANGES &&
                    collectionType != CustomCollectionType.PURCHASES &&
                    collectionType != CustomCollectionType.SERVICE_CONTRACTS &&
                    collectionType != CustomCollectionType.CONFIGURATION_ITEMS &&
                    collectionType != CustomCollectionType.KNOWLEDGE_ENTRY )
                {
                    throw new FenvoliaException("Only Incident, Customer, Problem, Change, Asset, Purchase, Service Contract, CMDB, and Knowledge Entry have default collection types.");
                }

                int intID = 0;

                //Create Parameter.
                if(collectionType == CustomCollectionType.ASSET_PROFILES)
                {
                    //ASSET_PROFILES no longer has its own collection type, but uses the ASSET collection type
                    das.AddParameter("@tinyintCollectionType", ParameterDirection.Input, ParameterType.Int16, 4, (int)CustomCollectionType.ASSETS );
                }
                else
                {
                    // ASSET_PROFILES is sent as ASSETS, so both types resolve to the same
                    // collection ID.
                    das.AddParameter("@tinyintCollectionType", ParameterDirection.Input, ParameterType.Int16, 4, (int)collectionType );
                }
                //Create For Int Return Value.
                das.AddParameter("@return", ParameterDirection.ReturnValue, ParameterType.Int32, 4 );
                das.Execute(CommandType.StoredProcedure, "GET_CUSTOM_FIELD_COLLECTION_ID");
                // The collection ID comes from the procedure's return value, not from a result
                // set.
                das.GetParameterValue("@return", out intID);

                das.ClearParameters();

                return intID;

            }

        #endregion

        #region GetCountOfCustomFieldsInCollectionID
            /// <summary>Gets the count of custom fields defined in the specified custom field collection ID.</summary>
            /// <param name="intCollectionID">The custom field collection ID whose custom field count should be returned.</param>
            /// <returns>The custom field count if successful; -1 if an error occurs.</returns>
            public int GetCountOfCustomFieldsInCollectionID ( int intCollectionID )
            {
                das.AddParameter("@intCollectionID", ParameterDirection.Input, ParameterType.Int32, 4, intCollectionID);
                //Create For Int Return Value.
                das.AddParameter("@return", ParameterDirection.ReturnValue, ParameterType.Int32, 4 );
                das.Execute(CommandType.StoredProcedure, "GET_CUSTOM_FIELD_COUNT_FOR_COLLECTION_ID");

                int intCount;
                das.GetParameterValue("@return", out intCount);
                das.ClearParameters();

                return intCount;
            }

        #endregion

        #region GetCustomFieldsForCategory

            /// <summary>Gets the custom fields that are defined for the category collection.</summary>
            /// <param name="categoryIdentifier">The ID of the category whose custom fields should be retrieved.</param>
            /// <returns>All of the custom fields defined for the category's custom field collection.</returns>
            public DataSet GetCustomFieldsForCategory( int categoryIdentifier )
            {
                // With eudId 0, no EUD join is added, so all definitions for the category that are
                // not pending deletion are returned.
                return GetCustomFieldsForCategory( categoryIdentifier, 0 );
            }

            /// <summary>Gets the custom fields that are defined for the category collection.</summary>
            /// <param name="categoryIdentifier">The ID of the category whose custom fields should be retrieved.</param>
            /// <param name="eudId">Custom field definitions with access to the given End User Definition ID should be returned.</param>
            /// <returns>All of the custom fields defined for the category's custom field collection.</returns>
            public DataSet GetCustomFieldsForCategory( int categoryIdentifier, int eudId )
            {
                DataSet customFields = null;
                // When eudId is positive, the INNER JOIN is placed between the table name and
                // WHERE, so only definitions that have an access row for that EUD are returned.
                // With 0 or a negative value, no join is added and every definition that is not
                // pending deletion is returned. Rows are ordered by POS.
                string sql = string.Format(
                    "SELECT ID, POS, LABEL, TYPE, REQUIRED, OPTIONS, DEFAULT_VALUE, AVAILABLE_TO_CUSTOMERS FROM CUSTOM_FIELD_DEFS {0} " +
                    "WHERE ID_COLLECTION IN " +
                    "(SELECT ID_CUSTOM_FIELD_COLLECTION FROM CATEGORIES WHERE ID=@categoryId) " +
                    "AND PENDING_DELETION != 1 ORDER BY POS ASC",
                    (eudId > 0) ? "INNER JOIN EUD_CUSTOM_FIELD_ACCESS AS eudAccess ON eudAccess.ID_CUSTOM_FIELD_DEF = ID AND eudAccess.ID_CONFIG_EUD = @eudID" : string.Empty
                );
                // @eudID is added only when the join that references it is in the SQL. Both
                // conditions must stay the same.
                if (eudId > 0) { das.AddParameter("@eudID", ParameterDirection.Input, ParameterType.Int32, 4, eudId ); }
                das.AddParameter("@categoryId", ParameterDirection.Input, ParameterType.Int32, 4, categoryIdentifier );
                das.Execute( CommandType.Text, sql, "CUSTOM_FIELD_DEFS", out customFields );
                das.ClearParameters();
                return customFields;
            }

        #endregion

        #region GetCustomFieldByID

            /// <summary>Gets custom field information given the custom field's ID.</summary>
            /// <remarks>The requesting User does not require View Settings permissions.</remarks>
            /// <param name="id">The custom field's ID.</param>
            /// <returns>All of the custom field information if successful; null if an error occurs.</returns>
            public DataSet GetCustomFieldByID( int id )
            {
                das.AddParameter("@id", ParameterDirection.Input, ParameterType.Int32, 4, id );
                DataSet customField;
                das.Execute(CommandType.StoredProcedure, "GET_CUSTOM_FIELD_BY_ID", "CUSTOM_FIELD_DEFS", out customField );
                das.ClearParameters();
                return customField;
            }

        #endregion

        #region GetCustomFieldValues

            /// <summary>Gets the custom field values for a specific entity type. The requesting method must have already connected to the DB.</summary>
            /// <param name="identifier">The identifier for the container that owns the custom field values (i.e. the incident number,
            /// or the customer/company/asset ID).</param>
            /// <param name="intCollectionType">
            /// The type of container for the custom fields associated with the identifier (i.e. HELPDESK_PRO.CustomCollectionType.INCIDENTS).  If you are using
            /// the actual ID of the entity, an Int64 may not hold the value and the call may fail.
            /// </param>
            /// <returns>All of the custom field values for the specified container if successful; NULL is an error occurs.</returns>
            public DataSet GetCustomFieldValues( string identifier, CustomCollectionType intCollectionType )
            {
                return GetCustomFieldValues( identifier, intCollectionType, 0 );
            }

            /// <summary>Gets the custom field values for a specific entity type. The requesting method must have already connected to the DB.</summary>
            /// <param name="identifier">The identifier for the container that owns the custom field values (i.e. the incident number, or the
            /// customer/company/asset ID).</param>
            /// <param name="intCollectionType">
            /// The type of container for the custom fields associated with the identifier (i.e. WorkflowConstants.CustomCollectionType.  If
            /// you are using the actual ID of the entity, an Int64 may not hold the value and the call may fail.
            /// </param>
            /// <param name="incidentID">required for Problems, Changes, and Purchases (container identifier = problem #, change #, or purchase #.</param>
            /// <returns>All of the custom field values for the specified container if successful; NULL is an error occurs.</returns>
            public DataSet GetCustomFieldValues( string identifier, CustomCollectionType intCollectionType, int incidentID )
            {
                DataSet customFieldValues;
                int intID = 0;
                // INCIDENTS sends the identifier as @ownerNumber together with incidentID as the
                // owner ID. PROBLEMS, CHANGES and PURCHASES send only incidentID and ignore the
                // identifier. The remaining listed types parse the identifier into the owner ID.
                switch (intCollectionType)
                {
                    case CustomCollectionType.INCIDENTS:
                        // The incident number is passed as VarChar with size 10.
                        // GetCustomFieldDetails and the update path send it as NVarChar.
                        das.AddParameter("@ownerNumber", ParameterDirection.Input, ParameterType.VarChar, 10, identifier );
                        intID = incidentID;
                        break;
                    case CustomCollectionType.PROBLEMS:
                    case CustomCollectionType.CHANGES:
                    case CustomCollectionType.PURCHASES:
                        intID = incidentID;
                        break;
                    case CustomCollectionType.CUSTOMERS:
                    case CustomCollectionType.ASSETS:
                    case CustomCollectionType.COMPANIES:
                    case CustomCollectionType.ASSET_PROFILES:
                    case CustomCollectionType.SERVICE_CONTRACTS:
                    case CustomCollectionType.CONFIGURATION_ITEMS:
                    case CustomCollectionType.KNOWLEDGE_ENTRY:
                        // If the identifier is not a valid Int32 (non-numeric, null or out of
                        // range), intID stays 0 and the query runs with owner ID 0.
                        try
                        {
                            intID = Int32.Parse( identifier );
                        }
                        catch(Exception){}
                        break;
                }
                // Collection types not listed in the switch also query with owner ID 0.
                das.AddParameter("@intOwnerID", ParameterDirection.Input, ParameterType.Int32, 4, intID );
                das.AddParameter("@tinyintCollectionType", ParameterDirection.Input, ParameterType.Int16 , 1, (int)intCollectionType );
                das.Execute(CommandType.StoredProcedure, "GET_CUSTOM_FIELD_VALUES", "tableName", out customFieldValues );
                das.ClearParameters();
                return customFieldValues;
            }

            /// <summary>
            /// Gets the custom field values for the specified identifiers and of the specified container type.  Normally this
            /// method is used to bulk load custom field values in a container-to-container copy operation.
            /// </summary>
            /// <param name="identifiers">The identifiers of the containers whose custom fields should be returned.</param>
            /// <param name="containerType">The container type of the containers represented by the identifiers array.</param>
            /// <returns>
            /// A DataSet containing the requested data if successful; null if an error occurs or no custom field data exists
            /// for that particular container type.
            /// </returns>
            public DataSet GetCustomFieldValues( int[] identifiers, CustomCollectionType containerType )
            {
                // A null or empty array returns null without building a query or touching das.
                if ( identifiers == null || identifiers.Length == 0 )
                {
                    return null;
                }

                try
                {
                    //Create The Where Clause.
                    string strIDColumn = "ID";
                    switch ( containerType )
                    {
                        case CustomCollectionType.INCIDENTS:
                            strIDColumn = "ID_INCIDENT";
                            break;
                        case CustomCollectionType.CUSTOMERS:
                            strIDColumn = "ID_CUSTOMER";
                            break;
                        case CustomCollectionType.COMPANIES:
                            strIDColumn = "ID_COMPANY";
                            break;
                        case CustomCollectionType.ASSETS:
                            strIDColumn = "ID_ASSET";
                            break;
                    }
                    StringBuilder sbWhere = new StringBuilder(strIDColumn + " IN (");
                    // For {12, 40, 7}, the loop builds "<column> IN (12,40,7," and the Remove below
                    // drops the trailing comma. The array has at least one element here, so there
                    // is always a comma to remove.
                    foreach ( int i in identifiers )
                    {
                        sbWhere.Append( i.ToString() );
                        sbWhere.Append(",");
                    }
                    sbWhere.Remove( sbWhere.Length - 1, 1 );
                    sbWhere.Append(")");

                    // The IDs are matched against the container ID column of the value table.
                    return InternalGetCustomFieldValues( sbWhere.ToString(), containerType );
                }
                finally
                {
                    das.ClearParameters();
                }
            }

            /// <summary>
            /// Only INCIDENTS, CUSTOMERS, COMPANIES and ASSETS are mapped to a value table. The
            /// result table in the DataSet is named after that table.
            /// </summary>
            private DataSet InternalGetCustomFieldValues( string whereClause, CustomCollectionType containerType )
            {
                string strTableName = string.Empty;

                switch ( containerType )
                {
                    case CustomCollectionType.INCIDENTS:
                        strTableName = "INCIDENT_CUSTOM_FIELDS";
                        break;
                    case CustomCollectionType.CUSTOMERS:
                        strTableName = "CUSTOMER_CUSTOM_FIELDS";
                        break;
                    case CustomCollectionType.COMPANIES:
                        strTableName = "COMPANY_CUSTOM_FIELDS";
                        break;
                    case CustomCollectionType.ASSETS:
                        strTableName = "ASSET_CUSTOM_FIELDS";
                        break;
                }

                StringBuilder sbQuery = new StringBuilder( " SELECT ID, ID_FIELD, DATA FROM " );
                sbQuery.Append( strTableName );
                // An empty whereClause selects every row of the value table.
                if ( whereClause.Length > 0 )
                {
                    sbQuery.Append(" WHERE ");
                    sbQuery.Append( whereClause );
                }

                DataSet dsResult = null;
                das.Execute( CommandType.Text, sbQuery.ToString(), strTableName, out dsResult );

                return dsResult;
            }

        #endregion

        #region GetCustomFieldDetails

            /// <summary>Gets custom field values and custom field information.</summary>
            /// <param name="identifier">The identifier for the container that owns the custom field values (i.e. the incident number, or the customer/company/asset ID).</param>
            /// <param name="intCollectionType">
            /// The type of container for the custom fields associated with the identifier (i.e. WorkflowConstants.CustomCollectionType).
            /// If you are using the actual ID of the entity, an Int64 may not hold the value and the call may fail.
            /// </param>
            /// <returns>All of the custom field values for the specified container if successful; NULL is an error occurs.</returns>
            public DataSet GetCustomFieldDetails( string identifier, CustomCollectionType intCollectionType )
            {
                // get the default collection
                int intCustomFieldCollectionID = GetDefaultCustomFieldCollectionID( intCollectionType );

                // GetDefaultCustomFieldCollectionID throws FenvoliaException for types without a
                // default collection, before any query runs.
                return GetCustomFieldDetails( identifier, intCustomFieldCollectionID, intCollectionType );
            }

            /// <summary>Gets custom field values and custom field information.</summary>
            /// <param name="identifier">The identifier for the container that owns the custom field values (i.e. the incident number, or the customer/company/asset ID).</param>
            /// <param name="intCustomFieldCollectionID">The custom field collection ID who's custom fields should be returned.</param>
            /// <param name="intCollectionType">
            /// The type of container for the custom fields associated with the identifier (i.e. WorkflowConstants.CustomCollectionType).
            /// If you are using the actual ID of the entity, an Int64 may not hold the value and the call may fail.
            /// </param>
            /// <returns>All of the custom field values for the specified container if successful; NULL is an error occurs.</returns>
            public DataSet GetCustomFieldDetails( string identifier, int intCustomFieldCollectionID, CustomCollectionType intCollectionType )
            {
                DataSet customFieldValues;

                int intID = 0;
                string strNum = string.Empty;

                // Number-based types send the identifier as @strOwnerNumber with owner ID 0.
                // ID-based types send the parsed ID with an empty number.
                switch (intCollectionType)
                {
                    case CustomCollectionType.INCIDENTS:
                    case CustomCollectionType.PROBLEMS:
                    case CustomCollectionType.CHANGES:
                    case CustomCollectionType.PURCHASES:
                        strNum = identifier;
                        break;
                    case CustomCollectionType.CUSTOMERS:
                    case CustomCollectionType.ASSETS:
                    case CustomCollectionType.COMPANIES:
                    case CustomCollectionType.ASSET_PROFILES:
                    case CustomCollectionType.SERVICE_CONTRACTS:
                    case CustomCollectionType.CONFIGURATION_ITEMS:
                    case CustomCollectionType.KNOWLEDGE_ENTRY:
                        try
                        {
                            intID = Int32.Parse( identifier );
                        }
                        catch ( Exception ) { }
                        break;
                }

                das.AddParameter("@intOwnerID", ParameterDirection.Input, ParameterType.Int32, 4, intID );
                das.AddParameter("@strOwnerNumber", ParameterDirection.Input, ParameterType.NVarChar, 10, strNum );
                das.AddParameter("@intCollectionID", ParameterDirection.Input, ParameterType.Int32, 4, intCustomFieldCollectionID );
                das.AddParameter("@type", ParameterDirection.Input, ParameterType.Int16 , 1, (int)intCollectionType );
                das.Execute( CommandType.StoredProcedure, "GET_CUSTOM_FIELD_DETAILS", "tableName", out customFieldValues );
                das.ClearParameters();
                return customFieldValues;
            }

        #endregion

        #region UpdateCustomFieldValues

            /// <summary>Updates the custom field values for the specified collection type.</summary>
            /// <param name="identifier">The identifier for the container that owns the custom field values (i.e. the incident number, or the customer/company/asset ID).</param>
            /// <param name="intCollectionType">
            /// The type of container for the custom fields associated with the identifier (i.e. CustomCollectionType.INCIDENTS). If you are using
            /// the actual ID of the entity, an Int64 may not hold the value and the call may fail.
            /// </param>
            /// <param name="dsCustomFields">A dataset containing 1 table with 2 columns: intFieldID, and the new custom field value</param>
            public void UpdateCustomFieldValues( string identifier, CustomCollectionType intCollectionType, DataSet dsCustomFields )
            {
                UpdateCustomFieldValues( identifier, intCollectionType, dsCustomFields, 0 );
            }

            /// <summary>Updates the custom field values for the specified collection type.</summary>
            /// <param name="identifier">The identifier for the container that owns the custom field values (i.e. the incident number, or the customer/company/asset ID).</param>
            /// <param name="intCollectionType">The type of container for the custom fields associated with the identifier (i.e. HELPDESK_PRO.CustomCollectionType.INCIDENTS).</param>
            /// <param name="dsCustomFields">A dataset containing 1 table with 2 columns: intFieldID, and the new custom field value.</param>
            /// <param name="incidentID">required for Problems, Changes, and Purchases (container identifier = problem #, change #, or purchase #.</param>
            public void UpdateCustomFieldValues( string identifier, CustomCollectionType intCollectionType, DataSet dsCustomFields, int incidentID )
            {
                int intOwnerID = 0;
                string strOwnerNumber = string.Empty;

                // Number-based types send both the identifier and incidentID. ID-based types parse
                // the identifier, and if parsing fails the owner ID is 0.
                switch ( intCollectionType )
                {
                    case CustomCollectionType.INCIDENTS:
                    case CustomCollectionType.PROBLEMS:
                    case CustomCollectionType.CHANGES:
                    case CustomCollectionType.PURCHASES:
                        strOwnerNumber = identifier;
                        intOwnerID = incidentID;
                        break;
                    case CustomCollectionType.CUSTOMERS:
                    case CustomCollectionType.ASSETS:
                    case CustomCollectionType.COMPANIES:
                    case CustomCollectionType.ASSET_PROFILES:
                    case CustomCollectionType.SERVICE_CONTRACTS:
                    case CustomCollectionType.CONFIGURATION_ITEMS:
                    case CustomCollectionType.KNOWLEDGE_ENTRY:
                        try
                        {
                            intOwnerID = Int32.Parse( identifier );
                        }
                        catch(Exception){}
                        break;
                }

                // Each row causes one stored procedure call. Only the first table is used, and
                // each row must have ID_FIELD and DATA columns. Parameters are cleared after each
                // call so the next row starts with an empty set.
                foreach ( DataRow customField in dsCustomFields.Tables[0].Rows )
                {
                    das.AddParameter("@intFieldID", ParameterDirection.Input, ParameterType.Int32, 4, customField["ID_FIELD"] );
                    das.AddParameter("@intOwnerID", ParameterDirection.Input, ParameterType.Int32, 4, intOwnerID );
                    das.AddParameter("@strOwnerNumber", ParameterDirection.Input, ParameterType.NVarChar, 10, strOwnerNumber );
                    // Values are sent as NVarChar with size 4000.
                    das.AddParameter("@strValue", ParameterDirection.Input, ParameterType.NVarChar, 4000, customField["DATA"]  );
                    das.AddParameter("@tinyintCollectionType", ParameterDirection.Input, ParameterType.Int16 , 1, (int)intCollectionType );
                    das.Execute( CommandType.StoredProcedure, "UPDATE_CUSTOM_FIELD_VALUES" );
                    das.ClearParameters();
                }
            }

        #endregion

        #region SaveCustomFieldValues
            /// <summary>
            /// Saves (deletes existing and inserts new) custom field values based passed container identifier
            /// and container type.
            /// </summary>
            /// <param name="customFieldValues">
            /// A DataSet containing custom field values.  The DataSet must have one table that
            /// has a column for the ID_FIELD and for the DATA.
            /// </param>
            /// <param name="containerIdentifier">
            /// The identifier for the container that owns the custom field values (i.e. the incident number, or
            /// the customer ID, company ID, or asset ID).
            /// </param>
            /// <param name="containerType">
            /// The type of container for the custom field values associated with the container identifier.
            /// The types supported are:
            /// <list type="bullet">
            /// <item><description><see cref="HELPDESK_PRO.CustomCollectionType.CUSTOMERS"/></description></item>
            /// <item><description><see cref="HELPDESK_PRO.CustomCollectionType.COMPANIES"/></description></item>
            /// <item><description><see cref="HELPDESK_PRO.CustomCollectionType.ASSETS"/></description></item>
            /// </list>
            /// </param>
            public void SaveCustomFieldValues( DataSet customFieldValues, int containerIdentifier, CustomCollectionType containerType )
            {
                string strTableName = string.Empty;
                ColumnInfo objIDColumn = null;

                // The empty check runs before the INCIDENTS check. A null or row-less DataSet
                // therefore returns quietly for any container type, including INCIDENTS.
                if ( !DataAccessHelper.DataSetContainsRows( customFieldValues ) )
                {
                    return;
                }

                // Only CUSTOMERS, COMPANIES and ASSETS are mapped to a table and ID column in the
                // switch below.
                if ( containerType == CustomCollectionType.INCIDENTS )
                {
                    throw new NotSupportedException("Not supported for the CustomCollectionType.INCIDENTS container type.");
                }

                switch ( containerType )
                {
                    case CustomCollectionType.CUSTOMERS:
                        strTableName = "CUSTOMER_CUSTOM_FIELDS";
                        objIDColumn = new ColumnInfo("ID_CUSTOMER", ParameterType.Int32);
                        break;
                    case CustomCollectionType.COMPANIES:
                        strTableName = "COMPANY_CUSTOM_FIELDS";
                        objIDColumn = new ColumnInfo("ID_COMPANY", ParameterType.Int32);
                        break;
                    case CustomCollectionType.ASSETS:
                        strTableName = "ASSET_CUSTOM_FIELDS";
                        objIDColumn = new ColumnInfo("ID_ASSET", ParameterType.Int32);
                        break;
                }

                //Create The Query.
                StringBuilder sbQry = new StringBuilder();
                // For each row, the batch deletes the container's existing value for that one
                // field and then inserts the new one, which leaves one value per field. Fields not
                // present in the DataSet keep their stored values. For example, rows for fields 5
                // and 9 on customer 42 replace only those two values.
                sbQry.Append( "DELETE FROM " );
                sbQry.Append( strTableName );
                sbQry.Append( " WHERE " );
                sbQry.Append( objIDColumn );
                sbQry.Append( "=@containerIdentifier AND ID_FIELD = @fieldId" );
                // The leading space keeps the DELETE and INSERT as separate statements in the same
                // command text.
                sbQry.Append( " INSERT INTO " );
                sbQry.Append( strTableName );
                sbQry.Append( "(" );
                sbQry.Append( "ID_FIELD" );
                sbQry.Append( "," );
                sbQry.Append( "DATA" );
                sbQry.Append( "," );
                sbQry.Append( objIDColumn );
                sbQry.Append( ") VALUES (@fieldId, @data, @containerIdentifier)" );

                //Loop Through The Values And Save Them.
                foreach ( DataRow row in customFieldValues.Tables[0].Rows )
                {
                    das.AddParameter("@fieldId", ParameterDirection.Input, ParameterType.Int32, 4, row["ID_FIELD"] );
                    // The container ID parameter takes its type from the ColumnInfo chosen in the
                    // switch, rather than from an explicit ParameterType.
                    das.AddParameter("@containerIdentifier", objIDColumn, containerIdentifier );
                    das.AddParameter("@data", ParameterDirection.Input, ParameterType.NVarChar, 4000, row["DATA"] );
                    das.Execute( CommandType.Text, sbQry.ToString() );
                    das.ClearParameters();
                }
            }
        #endregion

        #region CopyCustomFields
            /// <summary>Copies all custom fields values from the source container to the target container.</summary>
            /// <param name="sourceId">The source container id.</param>
            /// <param name="targetId">The target container id.</param>
            /// <param name="intCollectionType">The type of CustomCollectionType used by source and target containers.</param>
            /// <param name="targetNumber">The identifier for the target container (i.e. the INCIDENT_NUMBER of the target incident).</param>
            public void CopyCustomFields( int sourceId, int targetId, CustomCollectionType intCollectionType, string targetNumber )
            {
                string selSql = "SELECT {0}, {1} FROM {2} WHERE {3} = @id_source";
                string insSql = "INSERT INTO {0} ({1}, {2}, {3}, {4}) VALUES (@id_field, @data, @id_target, @targetNumber)";

                StringBuilder sbSel = new StringBuilder();
                StringBuilder sbIns = new StringBuilder();

                // INCIDENTS, PROBLEMS, CHANGES and PURCHASES write both the target ID and the
                // target number. SERVICE_CONTRACTS, CONFIGURATION_ITEMS and all other types return
                // without copying anything.
                switch ( intCollectionType )
                {
                    case CustomCollectionType.INCIDENTS:
                        sbSel.AppendFormat( selSql, "ID_FIELD", "DATA", "INCIDENT_CUSTOM_FIELDS", "ID_INCIDENT" );
                        // The target number fills the INCIDENT_NUMBER column of the copied rows.
                        sbIns.AppendFormat( insSql, "INCIDENT_CUSTOM_FIELDS", "ID_FIELD", "DATA", "ID_INCIDENT", "INCIDENT_NUMBER" );
                        break;
                    case CustomCollectionType.PROBLEMS:
                        sbSel.AppendFormat( selSql, "ID_FIELD", "DATA", "PROBLEM_CUSTOM_FIELDS", "ID_PROBLEM" );
                        sbIns.AppendFormat( insSql, "PROBLEM_CUSTOM_FIELDS", "ID_FIELD", "DATA", "ID_PROBLEM", "PROBLEM_NUMBER" );
                        break;
                    case CustomCollectionType.CHANGES:
                        sbSel.AppendFormat( selSql, "ID_FIELD", "DATA", "CHANGE_CUSTOM_FIELDS", "ID_CHANGE" );
                        sbIns.AppendFormat( insSql, "CHANGE_CUSTOM_FIELDS", "ID_FIELD", "DATA", "ID_CHANGE", "CHANGE_NUMBER" );
                        break;
                    case CustomCollectionType.PURCHASES:
                        sbSel.AppendFormat( selSql, "ID_FIELD", "DATA", "PURCHASE_CUSTOM_FIELDS", "ID_PURCHASE" );
                        sbIns.AppendFormat( insSql, "PURCHASE_CUSTOM_FIELDS", "ID_FIELD", "DATA", "ID_PURCHASE", "PURCHASE_NUMBER" );
                        break;
                    case CustomCollectionType.KNOWLEDGE_ENTRY:
                        // This data source (KBASE_CUSTOM_FIELDS) doesn't have the INCIDENT_NUMBER column, but we have to provide
                        // values in the @targetNumber paramater for the SQL insert. We must format the insert properly for the target table.
                        sbSel.AppendFormat( selSql, "ID_FIELD", "DATA", "KBASE_CUSTOM_FIELDS", "ID_KBASE" );
                        // This insert has three columns and does not reference @targetNumber. The
                        // parameter is still added for every row below, and targetNumber is unused
                        // for knowledge entries.
                        sbIns.AppendFormat( "INSERT INTO {0} ({1}, {2}, {3}) VALUES (@id_field, @data, @id_target)", "KBASE_CUSTOM_FIELDS", "ID_FIELD", "DATA", "ID_KBASE" );
                        break;
                    case CustomCollectionType.SERVICE_CONTRACTS:
                    case CustomCollectionType.CONFIGURATION_ITEMS:
                        return;
                    default:
                        return;
                }

                //Get The Source Data
                DataSet source;
                try
                {
                    das.AddParameter("@id_source", ParameterDirection.Input, ParameterType.Int32, 4, sourceId );
                    das.Execute( CommandType.Text, sbSel.ToString(), "CUSTOM_FIELD_DEFS", out source );
                }
                finally
                {
                    das.ClearParameters();
                }


                // Copying only inserts and never deletes, so values already on the target stay and
                // the copied rows are added alongside them. A source with no rows copies nothing.
                if ( source.Tables[0].Rows.Count > 0 )
                {
                    //Save Data
                    foreach ( DataRow row in source.Tables[0].Rows )
                    {
                        // Parameters are cleared in finally after each row, so a failed insert
                        // does not leave its parameters on das for the next call.
                        try
                        {
                            das.AddParameter("@id_field", ParameterDirection.Input, ParameterType.Int32, 4, row["ID_FIELD"] );
                            das.AddParameter("@data", ParameterDirection.Input, ParameterType.NVarChar, 4000, row["DATA"] );
                            das.AddParameter("@id_target", ParameterDirection.Input, ParameterType.Int32, 4, targetId );
                            das.AddParameter("@targetNumber", ParameterDirection.Input, ParameterType.NVarChar, 10, targetNumber );
                            das.Execute( CommandType.Text, sbIns.ToString() );
                        }
                        finally
                        {
                            das.ClearParameters();
                        }
                    }
                }
            }

        #endregion

        #region SaveCustomField

            /// <summary>Saves custom field data.</summary>
            /// <remarks>The requesting User category must have View Settings access.</remarks>
            /// <param name="fieldData">The custom field data that should be saved.</param>
            /// <param name="collectionType">The type of collection that the field should be saved in.</param>
            /// <returns>The custom field collection ID of the saved custom field.</returns>
            /// <exception cref="DuplicateEntryException">If a custom field with the same label already exists.</exception>
            public int SaveCustomField( CustomFieldData fieldData, CustomCollectionType collectionType )
            {
                // An ID of 0 marks a new field, and @id is left out so the procedure receives no
                // @id parameter. Any other value is sent so that the existing definition is saved.
                if ( fieldData.ID != 0 )
                {
                    das.AddParameter("@id", ParameterDirection.Input, ParameterType.Int32, 4, fieldData.ID );
                }
                das.AddParameter("@collectionID", ParameterDirection.Input, ParameterType.Int32 , 4, fieldData.CollectionID );
                das.AddParameter("@position", ParameterDirection.Input, ParameterType.Int32 , 4, fieldData.Row );
                das.AddParameter("@type", ParameterDirection.Input, ParameterType.Int32 , 4, (Int32)fieldData.Type );
                das.AddParameter("@label", ParameterDirection.Input, ParameterType.NVarChar, 50, fieldData.Label );
                das.AddParameter("@required", ParameterDirection.Input, ParameterType.Bool, 1, fieldData.RequiredOnSave );
                das.AddParameter("@requiredOnClose", ParameterDirection.Input, ParameterType.Bool, 1, fieldData.RequiredOnClose );
                // Options is trimmed before it is sent, so it must be non-null.
                das.AddParameter("@options", ParameterDirection.Input, ParameterType.Text, 0, fieldData.Options.Trim() );
                das.AddParameter("@collectionType", ParameterDirection.Input, ParameterType.Int32, 4, (Int32) collectionType );
                das.AddParameter("@defaultValue", ParameterDirection.Input, ParameterType.NVarChar, 4000, fieldData.DefaultValue );
                das.AddParameter("@availableToCustomers", ParameterDirection.Input, ParameterType.Bool, 1, fieldData.AvailableToCustomers );
                das.AddParameter("@returnCollectionID", ParameterDirection.Output, ParameterType.Int32, 4, 0 );
                das.AddParameter("@return", ParameterDirection.ReturnValue, ParameterType.Int32 , 4 );
                das.Execute( CommandType.StoredProcedure, "SAVE_CUSTOM_FIELD" );

                int id_custom_field, collectionID;
                //get return id and ids
                das.GetParameterValue("@returnCollectionID", out collectionID );
                das.GetParameterValue("@return", out id_custom_field );

                das.ClearParameters();

                // A return of -10001 from SAVE_CUSTOM_FIELD means the label is already in use. The
                // throw happens after ClearParameters and before the access rows are touched, so
                // existing EUD access is left unchanged.
                if ( id_custom_field == -10001 )
                {
                    string exceptionMessage = string.Format("A custom field entry already exists with the label \"{0}\".", fieldData.Label);
                    throw new DuplicateEntryException(exceptionMessage);
                }

                // Remove all EUD access entries first
                das.Execute(CommandType.Text,
                    string.Format("DELETE FROM {0} WHERE {1} = {2}",	CustomFieldDataDefinitions.EUD_ACCESS_TABLE, 
                                                                        CustomFieldDataDefinitions.EUD_ACCESS_FIELD_CUSTOM_FIELD_ID, 
                                                                        id_custom_field));
                // Add EUD access entries
                if (fieldData.AvailableToCustomers)
                {
                    // Access rows are written only when the field is available to customers.
                    // Because the delete above always runs, a field that is not available to
                    // customers ends up with no EUD access rows. For example, field 31 with EUDs
                    // {2, 5} gets two INSERT statements sent in one batch.
                    StringBuilder sbEudAccess = new StringBuilder();
                    foreach (int eudId in fieldData.EudsWithAccessIds)
                    {
                        sbEudAccess.AppendFormat("INSERT INTO {0} ({1}, {2}) VALUES ({3}, {4}) ", 
                                                    CustomFieldDataDefinitions.EUD_ACCESS_TABLE, 
                                                    CustomFieldDataDefinitions.EUD_ACCESS_FIELD_CUSTOM_FIELD_ID,
                                                    CustomFieldDataDefinitions.EUD_ACCESS_FIELD_CONFIG_EUD_ID,
                                                    id_custom_field,
                                                    eudId);
                    }
                    // An empty EudsWithAccessIds leaves the builder empty and skips the execute,
                    // so the field keeps no access rows. The list itself must be non-null for the
                    // foreach.
                    if (!string.IsNullOrEmpty(sbEudAccess.ToString()))
                    {
                        das.Execute(CommandType.Text, sbEudAccess.ToString());
                    }
                }

                // This returns the collection ID from the output parameter. The new or updated
                // field ID is used only for the access rows.
                return collectionID;
            }

        #endregion

        #region DeleteCustomField

            /// <summary>Deletes the specified custom field entry given the custom field's ID.  The User must have Settings
                /// edit permission privileges.</summary>
            /// <param name="id">The ID of the custom field entry that should be deleted.</param>
            /// <returns>
            /// 0 = Operation completed successfully. <br />
            /// 1 = One or more invalid parameters passed. <br />
            /// 2 = Access denied for requesting user.
            /// </returns>
            public int DeleteCustomField( int id )
            {
                int intStatus;
                try
                {
                    // The delete runs inside a transaction. On any exception it is rolled back if
                    // still active and then rethrown, and the finally clears parameters in every
                    // case.
                    TransactionManager.BeginTransaction();

                    das.AddParameter("@id", ParameterDirection.Input, ParameterType.Int32, 4, id );
                    das.AddParameter("@return", ParameterDirection.ReturnValue, ParameterType.Int32 , 4 );
                    //now, issue your sproc.
                    das.Execute( CommandType.StoredProcedure, "DELETE_CUSTOM_FIELD" );
                    // The status code comes from the procedure's return value and is returned
                    // after the commit.
                    das.GetParameterValue("@return", out intStatus );

                    TransactionManager.ActiveTransaction.Commit();
                }
                catch( Exception e )
                {
                    if ( TransactionManager.InTransaction )
                    {
                        TransactionManager.ActiveTransaction.Rollback(e);
                    }
                    throw;
                }
                finally
                {
                    if ( das != null )
                    {
                        das.ClearParameters();
                    }
                }

                return intStatus;
            }

        #endregion

        #region GetCustomFieldTypeForDisplay

            /// <summary>Gets a string represenation of the given custom field type.</summary>
            /// <param name="customFieldType">The custom field type.</param>
            /// <returns>A string represenation of the given custom field type.</returns>
            public string GetCustomFieldTypeForDisplay( int customFieldType )
            {
                // These labels for types 0 to 10 are repeated in the SQL CASE blocks of
                // GetCustomFieldsByEudAccess, so both places must be kept in step. Any other value
                // returns an empty string.
                switch ( customFieldType )
                {
                    case 0:
                        return "Text Field";
                    case 1:
                        return "Text Area";
                    case 2:
                        return "Radio Button";
                    case 3:
                        return "Check Box";
                    case 4:
                        return "Multiple Selection List Box";
                    case 5:
                        return "Single Selection Drop-Down";
                    case 6:
                        return "Date Field";
                    case 7:
                        return "Date Time Field";
                    case 8:
                        return "Number Only Field";
                    case 9:
                        return "Currency Field";
                    case 10:
                        return "Hyperlink";
                    default:
                        return string.Empty;
                }
            }

        #endregion

        #region GetEudsWithAccess

        /// <summary>
        /// Returns a table of End User Definition IDs associated with a given custom field ID. The table name will be EUD_CUSTOM_FIELD_ACCESS and
        /// have a column ID_CONFIG_EUD.
        /// </summary>
        /// <param name="customFieldId"></param>
        /// <returns></returns>
        public DataSet GetEudsWithAccess(int customFieldId)
        {
            DataSet eudsWithAccess = null;
            das.AddParameter("@intCustomFieldID", ParameterDirection.Input, ParameterType.Int32, 4, customFieldId);
            // The result table is named after the EUD access table and holds only the EUD ID
            // column.
            das.Execute(CommandType.Text, string.Format("SELECT {0} FROM {1} WHERE {2} = @intCustomFieldID",
                CustomFieldDataDefinitions.EUD_ACCESS_FIELD_CONFIG_EUD_ID, CustomFieldDataDefinitions.EUD_ACCESS_TABLE, CustomFieldDataDefinitions.EUD_ACCESS_FIELD_CUSTOM_FIELD_ID),
                CustomFieldDataDefinitions.EUD_ACCESS_TABLE, out eudsWithAccess);
            das.ClearParameters();
            return eudsWithAccess;
        }

        #endregion

        #region GetCustomFieldsByEudAccess
        /// <summary>
        /// Returns a table of all System, Category and Cost Center custom fields.
        /// </summary>
        /// <param name="eudId"></param>
        /// <returns></returns>
        public DataSet GetCustomFieldsByEudAccess(int eudId)
        {
           // Send "False" to the config parameters if we don't use these objects
            string collectionTypesToIgnore = string.Empty;
            // includeCatsAndCC controls only the Category UNION block, and includePTASA controls
            // only the Cost Center UNION block. With service contracts off and everything else on,
            // category fields are still returned but cost center fields are not.
            bool includeCatsAndCC          = true;
            bool includePTASA              = true;

			// Turning off incident custom fields removes incident fields (type 0) and also
			// category custom fields, because includeCatsAndCC is cleared here and nowhere else.
			if (!SysConfig.Incident.CustomFields.Enabled)
			{
                // Each disabled area adds its collection type with a leading comma, because the
                // list goes right after the fixed "1, 2, 4, 3" inside the NOT IN clause. For
                // example, with incident custom fields off and purchasing off the list is ",0,8",
                // which gives "NOT IN (1, 2, 4, 3,0,8)". When everything is enabled the list stays
                // empty and only 1, 2, 4 and 3 are excluded.
                collectionTypesToIgnore = string.Format("{0},0", collectionTypesToIgnore);
                includeCatsAndCC        = false;
			}

            if (!SysConfig.Global.UseProblemManagement || !SysConfig.Problem.UseCustomFields)
            {
                collectionTypesToIgnore = string.Format("{0},6", collectionTypesToIgnore);
            }

            if (!SysConfig.Global.UseChangeManagement || !SysConfig.Change.UseCustomFields)
            {
                collectionTypesToIgnore = string.Format("{0},7", collectionTypesToIgnore);
            }

            // The cost center block is dropped when either purchasing or service contracts is off,
            // since both branches clear includePTASA.
            if (!SysConfig.Global.UsePurchasing || !SysConfig.Purchasing.UseCustomFields)
            {
                collectionTypesToIgnore = string.Format("{0},8", collectionTypesToIgnore);
                includePTASA            = false;
            }

            if (!SysConfig.Global.UseServiceContracts || !SysConfig.ServiceContract.UseCustomFields)
            {
                collectionTypesToIgnore = string.Format("{0},9", collectionTypesToIgnore);
                includePTASA            = false;
            }
		
            // Stores the SQL to get Category custom fields
            string catCustomFieldsSql =
					@"

          UNION

          SELECT
          field.ID,
          CAST(ISNULL((SELECT 1 FROM EUD_CUSTOM_FIELD_ACCESS WHERE ID_CUSTOM_FIELD_DEF = field.ID AND ID_CONFIG_EUD = @eudId), 0) as bit) AS 'ENABLED',
          field.LABEL,
          CASE field.TYPE
			WHEN 0 THEN 'Text Field'
			WHEN 1 THEN 'Text Area'
			WHEN 2 THEN 'Radio Button'
			WHEN 3 THEN 'Check Box'
			WHEN 4 THEN 'Multiple Selection List Box'
			WHEN 5 THEN 'Single Selection Drop-Down'
			WHEN 6 THEN 'Date Field'
			WHEN 7 THEN 'Date Time Field'
			WHEN 8 THEN 'Number Only Field'
			WHEN 9 THEN 'Currency Field'
			WHEN 10 THEN 'Hyperlink'
			ELSE ''
		  END AS 'TYPE_DISPLAY',
          'Category - ' + cat.ENTRY AS 'SOURCE'

          FROM CUSTOM_FIELD_DEFS field
          INNER JOIN CUSTOM_FIELD_COLLECTIONS collections
          ON field.ID_COLLECTION = collections.ID
          INNER JOIN CATEGORIES cat
          ON collections.ID = cat.ID_CUSTOM_FIELD_COLLECTION
          WHERE collections.TYPE IN (3)";

            // Stores the SQL to get Cost Center custom fields
            string costCtrCustomFieldsSql =
					@"

          UNION

          SELECT
          field.ID,
          CAST(ISNULL((SELECT 1 FROM EUD_CUSTOM_FIELD_ACCESS WHERE ID_CUSTOM_FIELD_DEF = field.ID AND ID_CONFIG_EUD = @eudId), 0) as bit) AS 'ENABLED',
          field.LABEL,
          CASE field.TYPE
			WHEN 0 THEN 'Text Field'
			WHEN 1 THEN 'Text Area'
			WHEN 2 THEN 'Radio Button'
			WHEN 3 THEN 'Check Box'
			WHEN 4 THEN 'Multiple Selection List Box'
			WHEN 5 THEN 'Single Selection Drop-Down'
			WHEN 6 THEN 'Date Field'
			WHEN 7 THEN 'Date Time Field'
			WHEN 8 THEN 'Number Only Field'
			WHEN 9 THEN 'Currency Field'
			WHEN 10 THEN 'Hyperlink'
			ELSE ''
		  END AS 'TYPE_DISPLAY',
          'Cost Center - ' + cost.NAME AS 'SOURCE'

          FROM CUSTOM_FIELD_DEFS field
          INNER JOIN CUSTOM_FIELD_COLLECTIONS collections
          ON field.ID_COLLECTION = collections.ID
          INNER JOIN COST_CENTERS cost
          ON collections.ID = cost.ID_CUSTOM_FIELD_COLLECTION
          WHERE collections.TYPE IN (3)";
			
            //stores the SQL for the System custom fields
			string sql = string.Format(
					@"SELECT
          
          field.ID,
          CAST(ISNULL((SELECT 1 FROM EUD_CUSTOM_FIELD_ACCESS WHERE ID_CUSTOM_FIELD_DEF = field.ID AND ID_CONFIG_EUD = @eudId), 0) as bit) AS 'ENABLED',
          field.LABEL,
          CASE field.TYPE
			WHEN 0 THEN 'Text Field'
			WHEN 1 THEN 'Text Area'
			WHEN 2 THEN 'Radio Button'
			WHEN 3 THEN 'Check Box'
			WHEN 4 THEN 'Multiple Selection List Box'
			WHEN 5 THEN 'Single Selection Drop-Down'
			WHEN 6 THEN 'Date Field'
			WHEN 7 THEN 'Date Time Field'
			WHEN 8 THEN 'Number Only Field'
			WHEN 9 THEN 'Currency Field'
			WHEN 10 THEN 'Hyperlink'
			ELSE ''
		  END AS 'TYPE_DISPLAY',
          CASE collections.TYPE
            WHEN 0 THEN 'Incident'
            WHEN 6 THEN 'Problem'
            WHEN 7 THEN 'Change'
            WHEN 8 THEN 'Purchase'
            WHEN 9 THEN 'Service Contract'
          END
          AS 'SOURCE'

          FROM CUSTOM_FIELD_DEFS field
          INNER JOIN CUSTOM_FIELD_COLLECTIONS collections
          ON field.ID_COLLECTION = collections.ID
          LEFT JOIN CATEGORIES cat
          ON collections.ID = cat.ID_CUSTOM_FIELD_COLLECTION
          WHERE collections.TYPE NOT IN (1, 2, 4, 3{0}){1}{2}", collectionTypesToIgnore, 
                                                               (includeCatsAndCC ? catCustomFieldsSql : string.Empty), 				
	                                                           (includePTASA ? costCtrCustomFieldsSql : string.Empty)); 
            
            // The system SELECT excludes collections by type only. Any remaining type that the
            // SOURCE CASE does not name comes back with a NULL SOURCE. Category and cost center
            // fields (collection type 3) are excluded from the system part and appear only through
            // their UNION blocks. UNION also removes duplicate rows across the blocks.
            DataSet customFields = null;

            // One @eudId parameter feeds the ENABLED subquery in the system SELECT and in every
            // appended UNION block. ENABLED is 1 when an access row exists for that definition and
            // this EUD, otherwise 0, so fields without access are still listed.
            das.AddParameter("@eudId", ParameterDirection.Input, ParameterType.Int32, 4, eudId);
            try
            {
                das.Execute(CommandType.Text, sql, CustomFieldDataDefinitions.EUD_ACCESS_TABLE, out customFields);
            }
            finally
            {
                das.ClearParameters();
            }
            return customFields;
        }
        #endregion

        #region SaveEudCustomFieldAccess

        /// <summary>
        /// Saves a list of custom fields that an End User Definition should have access to and removes all entries 
        /// for that End User Definition from the EUD_CUSTOM_FIELD_ACCESS table.
        /// </summary>
        /// <param name="eudId"></param>
        /// <param name="customFieldIds"></param>
        public void SaveEudCustomFieldAccess(int eudId, int[] customFieldIds)
        {
            // Delete all of the access entries for this End User Definition
            das.Execute(CommandType.Text,
                string.Format("DELETE FROM {0} WHERE {1} = {2}", CustomFieldDataDefinitions.EUD_ACCESS_TABLE,
                                                                 CustomFieldDataDefinitions.EUD_ACCESS_FIELD_CONFIG_EUD_ID,
                                                                 eudId));

            // All access rows for this EUD were deleted above. An empty customFieldIds array
            // leaves the EUD with no custom field access. The array must be non-null for the
            // foreach.
            StringBuilder sbEudAccess = new StringBuilder();
            foreach (int customFieldId in customFieldIds)
            {
                sbEudAccess.AppendFormat("INSERT INTO {0} ({1}, {2}) VALUES ({3}, {4}) ",
                                            CustomFieldDataDefinitions.EUD_ACCESS_TABLE,
                                            CustomFieldDataDefinitions.EUD_ACCESS_FIELD_CUSTOM_FIELD_ID,
                                            CustomFieldDataDefinitions.EUD_ACCESS_FIELD_CONFIG_EUD_ID,
                                            customFieldId,
                                            eudId);
            }
            // An empty array produces no INSERT text, so the execute is skipped.
            if (!string.IsNullOrEmpty(sbEudAccess.ToString()))
            {
                das.Execute(CommandType.Text, sbEudAccess.ToString());
            }
        }

        #endregion

        #endregion
    }
}
