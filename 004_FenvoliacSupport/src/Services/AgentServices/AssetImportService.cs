/*
 * Synchronises assets from external relational databases into the asset store, one integration
 * definition at a time. PerformAssetImport loads the definitions due to run, and for each one
 * DoImport builds a connection string, runs the definition's SQL through a proxy and walks the
 * resulting rows. Each row becomes a candidate asset whose name, type, owner and mapped columns
 * come from the definition. When the definition has sync fields set, a matching stored asset is
 * looked up with a WHERE clause built by GetSynchronizationConfig and updated; otherwise the
 * candidate is saved as new. Both paths write an audit history entry and push custom field values
 * through a second proxy. The mapped* flags are instance state shared by ClearMappedFields,
 * FillMappedValues and AuditFields, so for each row they must be cleared, filled and read in that
 * order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using Fenvolia.cSupport.Data;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.Exceptions;

namespace Fenvolia.cSupport.Services.AgentServices {
    /// <summary>
    /// Service for Asset Sync.
    /// </summary>
    public class AssetImportService {
        #region Audit History Entries

        /// <summary>
        /// Audit text templates used by AuditUpdate and AuditFields; the placeholders are filled
        /// with string.Format, and the &lt;b&gt; tags are stored as part of the entry text.
        /// </summary>
        private const string AUDIT_HISTORY_NEW_ASSET = "New asset record created via Asset Sync.";
        private const string AUDIT_HISTORY_ASSET_UPDATE = "Asset record updated via Asset Sync.";
        /// <summary>
        /// Used for fields of a newly created asset, which have no earlier value: "Model" and
        /// "X100" give "- Model set &lt;b&gt;To:&lt;/b&gt; X100."
        /// </summary>
        private const string AUDIT_HISTORY_CHANGE = "- {0} set <b>To:</b> {1}.";
        /// <summary>
        /// The first placeholder is the list name and the second is a customer's display name. Both
        /// callers pass "Owner", which gives lines such as "- Added to Owner: Jane Doe."
        /// </summary>
        private const string AUDIT_HISTORY_OWNERS_ADD = "- Added to {0}: {1}.";
        private const string AUDIT_HISTORY_OWNERS_REMOVE = "- Removed from {0}: {1}.";
        /// <summary>
        /// Used when a matched asset changes: ("Location", "Room 1", "Room 2") gives "- Location
        /// changed &lt;b&gt;From:&lt;/b&gt; Room 1 &lt;b&gt;To:&lt;/b&gt; Room 2."
        /// </summary>
        private const string AUDIT_HISTORY_FIELD_UPDATE = "- {0} changed <b>From:</b> {1} <b>To:</b> {2}.";

        #endregion

        #region Exceptions

        #region Member Variables

        #region Properties

        /// <summary>
        /// Gets or sets the inner error message.
        /// </summary>
        /// <value>The inner error message.</value>
        private StringBuilder InnerErrorMessage {
            // The builder is created on first read, so callers can append without a null check.
            // Nothing in the class resets it, so text appended for one failed definition is still
            // present when a later definition fails and raises the event again.
            get {
                if( innerErrorMessage == null ) {
                    innerErrorMessage = new StringBuilder();
                }

                return innerErrorMessage;
            }
            set {
                innerErrorMessage = value;
            }
        }

        #endregion

        /// <summary>
        /// Backing field for InnerErrorMessage; it stays null until the getter first runs.
        /// </summary>
        private StringBuilder innerErrorMessage;

        #region Event Handler

        /// <summary>
        /// Backing delegate for AssetImportProcessError. It is null while no handler is subscribed,
        /// and OnAssetImportError checks for that before invoking.
        /// </summary>
        private AssetImportErrorHandler assetImportProcessError;

        /// <summary>
        /// Assets the import process error.
        /// </summary>
        public event AssetImportErrorHandler AssetImportProcessError {
            // Subscribes without a lock. The loop reads the current delegate, builds the combined
            // delegate, and swaps it in only if the field still holds the value that was read. If
            // another thread changed the field in between, CompareExchange returns that other
            // value and the loop retries with it.
            add {
                AssetImportErrorHandler eventDelegate;
                AssetImportErrorHandler previousEventHandler;
                do {
                    eventDelegate = assetImportProcessError;
                    AssetImportErrorHandler newEventHandler = (AssetImportErrorHandler)Delegate.Combine( eventDelegate, value );
                    previousEventHandler = System.Threading.Interlocked.CompareExchange<AssetImportErrorHandler>( ref assetImportProcessError, newEventHandler, eventDelegate );
                } while( previousEventHandler != eventDelegate );
            }
            // Works like add, using Delegate.Remove. Removing a handler that was never added
            // leaves the list unchanged, and removing the last handler sets the field back to
            // null.
            remove {
                AssetImportErrorHandler d;
                AssetImportErrorHandler prevHandler;
                do {
                    d = assetImportProcessError;
                    AssetImportErrorHandler newHandler = (AssetImportErrorHandler)Delegate.Remove( d, value );
                    prevHandler = System.Threading.Interlocked.CompareExchange<AssetImportErrorHandler>( ref assetImportProcessError, newHandler, d );
                } while( prevHandler != d );
            }
        }

        #endregion

        #endregion

        /// <summary>
        /// Called when [asset import error].
        /// </summary>
        /// <param name="e">The e.</param>
        private void OnAssetImportError( AssetImportErrorEventArgs e ) {
            // Raises the event with this service as sender. When nobody is subscribed, the error
            // is dropped silently.
            if( assetImportProcessError != null ) {
                assetImportProcessError( this, e );
            }
        }

        #endregion

        #region Performing the Import

        /// <summary>
        /// Performs the asset import.
        /// </summary>
        public void PerformAssetImport() {
            // Taken once before the loop, so every definition that succeeds in this run gets the
            // same DateTimeLastSync, however long the run takes.
            DateTime dtUpdateTimeStamp = DateTime.Now;
            // Get a list of the Assets that need to be synced
            AssetRDBIntegrationDefinitionCollection definitions = AssetRDBIntegrationDefinitionCollectionService.GetDefinitionsToRun( new AssetRDBIntegrationDefinitionLoadSpan( true ) );
            // Each definition runs inside its own try. A failure in one, such as a bad password
            // encoding, a query error or a bad mapping, is reported and the loop moves on to the
            // next.
            foreach( AssetRDBIntegrationDefinition definition in definitions ) {
                try {
                    // The definition is saved only after DoImport returns. A definition that
                    // throws keeps its earlier OverrideSchedule and DateTimeLastSync values.
                    DoImport( definition );

                    // We have to mark the definition that we have synced and updated the timestamp.
                    definition.OverrideSchedule = false;
                    definition.DateTimeLastSync = dtUpdateTimeStamp;
                    AssetRDBIntegrationDefinitionService.Save( definition );
                } catch( Exception ex ) {
                    // Catch the exception and append the definition ID to the message
                    GetExceptionMessage( ex, "Error occurred performing Asset Import" );

                    // The event carries a new FenvoliaException whose message is the whole
                    // accumulated error text, not the caught exception object.
                    if( InnerErrorMessage.Length > 0 ) {
                        OnAssetImportError( new AssetImportErrorEventArgs( new FenvoliaException( InnerErrorMessage.ToString() ) ) );
                    }
                }
            }
        }

        /// <summary>
        /// Gets the connection string.
        /// </summary>
        /// <param name="definition">The definition.</param>
        /// <returns></returns>
        private string GetConnectionString( AssetRDBIntegrationDefinition definition ) {
            // Check to see if an initial catalog has explicitly been defined
            StringBuilder connectionString = new StringBuilder( definition.ConnectionString );
            // Adds a trailing semicolon so that later key=value pairs can be appended directly:
            // "Server=db1" becomes "Server=db1;", and "Server=db1;" is left as it is.
            connectionString.Append( ( connectionString.ToString().EndsWith( ";" ) ) ? string.Empty : ";" );

            // Gets a valid text string from our encoded password
            string correctPassword = Encoding.UTF8.GetString( Convert.FromBase64String( definition.Password ) );

            // Check to see if we need to connect to the RDB with credentials or Windows Authentication
            if( definition.WindowsAuthentication ) {
                // This is a trusted connection
                if( !connectionString.ToString().ToLower().Contains( "trusted_connection" ) ) {
                    // The whole string is lowercased for the check, so an existing
                    // Trusted_Connection key in any letter case stops a second key from being
                    // added.
                    connectionString.Append( "Trusted_Connection=True;" );
                }
            } else {
                // Not a trusted connection, so we have the use the credentials provided
                connectionString.Append( ( definition.User == string.Empty ) ? string.Empty : string.Format( "User Id={0};", definition.User ) );
                // The stored password is Base64 text decoded as UTF-8 bytes. An invalid Base64
                // value makes Convert.FromBase64String throw a FormatException, which ends this
                // definition's import in PerformAssetImport. Each credential pair is appended only
                // when its value is non-empty, so an empty user name adds no User Id key.
                connectionString.Append( ( correctPassword == string.Empty ) ? string.Empty : string.Format( "Password={0};", correctPassword ) );
            }

            // Example: ConnectionString "Server=db1" with WindowsAuthentication false and User
            // "sync" gives "Server=db1;User Id=sync;" followed by "Password=", the decoded text
            // and a semicolon.
            return connectionString.ToString();
        }

        /// <summary>
        /// Does the import.
        /// </summary>
        /// <param name="definition">The definition.</param>
        private void DoImport( AssetRDBIntegrationDefinition definition ) {
            // Stays null if the proxy returns nothing. The check below treats that like an empty
            // result and skips the definition without an error.
            DataSet rdbResults = null;

            // Get the table column schema for the new query
            using( CustomerProxyService proxyService = new CustomerProxyService() ) {
                // Both the built connection string and the definition's own SQL text go to the
                // proxy. The using block disposes the proxy before any row is processed.
                rdbResults = proxyService.GetRdbColumns( GetConnectionString( definition ), definition.SQLQuery );
            }

            // Make sure we have some results before continuing
            if( rdbResults != null && rdbResults.Tables[0].Rows.Count > 0 ) {
                // Keep track of what from the Definition we're going to sync
                bool mapType = definition.MapAssetType;
                // The definition's flags are read once here and reused for every row.
                bool mapOwner = definition.MapAssetOwner;
                bool createOwner = definition.CreateOwner;
                // Any sync bit switches on the lookup for a stored asset. With SyncFields zero,
                // every row is created as a new asset.
                bool syncExisting = ( definition.SyncFields > 0 );

                // What aspects of the asset are we going to load?
                AssetLoadSpan assetSpan = new AssetLoadSpan( false );
                // This narrow span decides which fields are loaded on a matched asset. It covers
                // what this method overwrites and what AuditUpdate reads from the edited copy,
                // including owners' display names for the audit lines and IsInventoryType for the
                // inventory-only columns.
                assetSpan.Name.Load = true;
                assetSpan.Type.Type.Load = true;
                assetSpan.Type.IsInventoryType.Load = true;
                assetSpan.Owners.DisplayName.Load = true;
                assetSpan.Model.Load = true;
                assetSpan.Manufacturer.Load = true;
                assetSpan.TagNumber.Load = true;
                assetSpan.SerialNumber.Load = true;
                assetSpan.Location.Load = true;
                assetSpan.PurchaseDate.Load = true;
                assetSpan.WarrantyEndDate.Load = true;
                assetSpan.MaintenanceEndDate.Load = true;
                assetSpan.ItemCostPrice.Load = true;
                assetSpan.ItemListPrice.Load = true;
                assetSpan.UnitCount.Load = true;
                assetSpan.UnitLabel.Load = true;

                // Rebuilt for every row because syncOwnerId changes per row. Being a struct, each
                // assignment is a fresh value.
                AssetImportSyncronizationConfig config;

                // This dataset is setup to contain keys and data. This is because the 
                // fields that we are creating do not have TextBoxes that we can throw 
                // values into and submit later......there is no values to submit. So, we 
                // do this magic so that we can update the custom values when we perform
                // the import of every asset.
                DataSet assetCustomFields = new DataSet();
                // Holds two string columns, a field id and its value. FillMappedValues fills the
                // table, and it is handed whole to UpdateCustomFieldValues after the asset is
                // saved; Clear in the loop empties the rows but keeps the columns.
                assetCustomFields.Tables.Add( new DataTable() );
                assetCustomFields.Tables[0].Columns.Add( "ID_FIELD" );
                assetCustomFields.Tables[0].Columns.Add( "DATA" );

                // Go through each row of resulting data from the query and try to sync an asset
                foreach( DataRow row in rdbResults.Tables[0].Rows ) {
                    // Reinitialize the config for every row
                    config = GetSynchronizationConfig( definition );

                    // Clear our custom fields
                    assetCustomFields.Clear();

                    // Decides below whether the row creates a new asset. It becomes true only
                    // after a stored asset has been updated.
                    bool wasSynced = false;
                    Asset importedAsset = new Asset();
                    // The column name comes from the definition. A DBNull value becomes an empty
                    // string through ToString.
                    importedAsset.Name = row[definition.AssetNameColumn].ToString();

                    // The type is resolved before FillMappedValues because the inventory-only
                    // columns check Type.IsInventoryType, and the SPEC custom fields check
                    // Type.CustomFieldCollectionID.
                    AssetType importedAssetType = GetImportAssetType( mapType, row, definition );
                    importedAsset.Type = importedAssetType;

                    Customer importedAssetOwner = GetImportAssetOwner( mapOwner, createOwner, row, definition );
                    // Only a customer that already exists is attached; a customer that is still
                    // new is left off the asset, though its identifier still goes into
                    // syncOwnerId.
                    if( !importedAssetOwner.IsNew ) {
                        importedAsset.Owners.Add( importedAssetOwner );
                    }

                    // If we are mapping the owner, then use the keys created from our join when attempting a sync for an existing asset
                    config.syncOwnerId = importedAssetOwner.Identifier;

                    // Gets our imported asset from the query
                    ClearMappedFields();
                    // The flags were reset just before this call, so AuditFields later sees only
                    // what this row mapped. This call also adds the row's custom field values to
                    // the table.
                    importedAsset = FillMappedValues( importedAsset, row, assetCustomFields, definition.MappedColumns );
                    if( importedAsset.TagNumber.Length == 0 ) {
                        importedAsset.TagNumber = "";
                    }

                    // A fresh GUID for each row. On the update path it is not copied to the
                    // matched asset.
                    importedAsset.Guid = Guid.NewGuid();
                    importedAsset.Source = AssetSource.AssetSync;

                    AssetRDBIntegrationDefinitionLoadSpan definitionSpan = new AssetRDBIntegrationDefinitionLoadSpan( false );
                    definitionSpan.Label.Load = true;
                    // Only the Label is loaded on this definition reference. AuditFields writes it
                    // into the new-asset history as "Integration Definition".
                    importedAsset.RDBIntegrationDefinition = new AssetRDBIntegrationDefinition( definition.Identifier, definitionSpan );

                    // If we are syncing for existing assets that match the parameters set by the configuration tool then attempt such now
                    if( syncExisting ) {
                        // Try to look up one Asset that matches the criteria
                        Asset assetToUpdate = AssetService.GetAssetToSync( config, importedAsset, assetSpan );

                        // A null or still-new result means no stored asset matched the WHERE
                        // clause, so the row falls through to creation below.
                        if( assetToUpdate != null && !assetToUpdate.IsNew ) {
                            // Atleast one match was found, is it a match to one asset?
                            assetToUpdate.Name = row[definition.AssetNameColumn].ToString();
                            // Name and type are always overwritten from the row, whichever fields
                            // were used for matching.
                            assetToUpdate.Type = importedAssetType;

                            // With owner mapping on, the row's owner replaces all existing owners.
                            // With it off, the default owner is added only to an asset that has no
                            // owners, so owners set by other means are kept. An unresolved (new)
                            // owner changes nothing on either path.
                            if( mapOwner ) {
                                if( !importedAssetOwner.IsNew ) {
                                    assetToUpdate.Owners.Clear();
                                    assetToUpdate.Owners.Add( importedAssetOwner );
                                }
                            } else {
                                if( !importedAssetOwner.IsNew && assetToUpdate.Owners.Count == 0 ) {
                                    assetToUpdate.Owners.Add( importedAssetOwner );
                                }
                            }

                            // The mapped columns are applied on top of the stored values. A column
                            // that fails to parse, or an inventory field on a non-inventory type,
                            // leaves the stored value as it was.
                            assetToUpdate = FillMappedValues( assetToUpdate, row, assetCustomFields, definition.MappedColumns );

                            // Perform the update
                            Asset databaseAsset = AssetService.Get( assetToUpdate.Identifier, new AssetLoadSpan( true ) );
                            // The stored copy is loaded with a full span and compared before Save.
                            // Running AuditUpdate after the save would compare the asset with
                            // itself and record no changes.
                            AssetAuditHistory updateHistory = AuditUpdate( databaseAsset, assetToUpdate );

                            AssetService.Save( assetToUpdate, false, false );

                            updateHistory.Asset = assetToUpdate;
                            updateHistory.CreatedDate = DateTime.Now;
                            // An empty entry means no compared field changed, and then no history
                            // record is saved at all. Otherwise the update header line is put in
                            // front of the field lines.
                            if( !string.IsNullOrEmpty( updateHistory.Entry ) ) {
                                updateHistory.Entry = updateHistory.Entry.Insert( 0, AUDIT_HISTORY_ASSET_UPDATE + Environment.NewLine );
                                AssetAuditHistoryService.Save( updateHistory );
                            }

                            // Set after the save so that the creation branch below is skipped for
                            // this row.
                            wasSynced = true;

                            // Update custom field values
                            using( CustomFieldProxyService customFieldService = new CustomFieldProxyService() ) {
                                // The asset identifier is passed as a string, together with the
                                // ID_FIELD/DATA pairs collected for this row.
                                customFieldService.UpdateCustomFieldValues( assetToUpdate.Identifier.ToString(), CustomCollectionType.ASSETS, assetCustomFields );
                            }
                        }
                    }

                    // Should we add this asset? If nothing pulled down or "found" then we add the new asset
                    if( !wasSynced ) {
                        // Read before the save, so it reflects whether the owner list was changed
                        // in this method. It decides whether AuditFields lists the owners.
                        bool auditOwners = ( importedAsset.LoadSpan.Owners.State == LoadSpanState.Dirty );
                        AssetService.Save( importedAsset, false, false );
                        // Called after Save so that the history record refers to the saved asset.
                        AuditFields( importedAsset, auditOwners );

                        // Update custom field values
                        using( CustomFieldProxyService customFieldService = new CustomFieldProxyService() ) {
                            // The same custom field push as on the update path, keyed by the new
                            // asset's identifier after the save.
                            customFieldService.UpdateCustomFieldValues( importedAsset.Identifier.ToString(), CustomCollectionType.ASSETS, assetCustomFields );
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets the synchronization config.
        /// </summary>
        /// <param name="definition">The definition.</param>
        /// <returns></returns>
        private AssetImportSyncronizationConfig GetSynchronizationConfig( AssetRDBIntegrationDefinition definition ) {
            // Builds a fresh struct. The base condition limits matches to assets that are not
            // pending deletion, whose source is Asset Sync, and that carry this same definition's
            // id. A row therefore never matches assets from other definitions or other sources.
            AssetImportSyncronizationConfig config = new AssetImportSyncronizationConfig();
            config.query = new EntityQuery();
            // Example: for definition 7 this gives "ASSET.PENDING_DELETION != 1 AND ASSET.SOURCE =
            // " plus the formatted AssetSync value, then " AND
            // ASSET.ID_ASSET_RDB_INTEGRATION_DEFINITION = 7".
            config.query.CustomWhereCondition = string.Format( "{0}.{1} != 1 AND {0}.{2} = {4} AND {0}.{3} = {5}", "ASSET", "PENDING_DELETION", "SOURCE", "ID_ASSET_RDB_INTEGRATION_DEFINITION", AssetSource.AssetSync, definition.Identifier.ToString() );

            // Determine which fields that we are going to sync
            config.syncName = false;
            // All flags start false. Each sync bit below switches on its own flag and appends one
            // condition.
            config.syncType = false;
            config.syncOwner = false;
            config.syncManufacturer = false;
            config.syncModel = false;
            config.syncLocation = false;
            config.syncTagNumber = false;
            config.syncSerialNumber = false;
            config.syncPurchaseDate = false;
            config.syncWarrantyEndDate = false;
            config.syncMaintenanceEndDate = false;
            config.syncSyncKey = false;
            config.syncUnitCount = false;
            config.syncItemCostPrice = false;
            config.syncItemCostPrice = false;
            config.syncUnitLabel = false;

            // Each check tests one bit of SyncFields, and the condition it adds uses a named
            // parameter that this method gives no value. Example: the Name and SerialNumber bits
            // append " AND ASSET.NAME = @name AND ASSET.SERIAL_NUMBER = @serialNumber", so an
            // asset matches only when both fields equal the row's values.
            if( ( definition.SyncFields & AssetImportSynchronizationFields.Name ) > 0 ) {
                config.query.CustomWhereCondition += string.Format( " AND {0}.{1} = @name", "ASSET", "NAME" );
                config.syncName = true;
            }

            if( ( definition.SyncFields & AssetImportSynchronizationFields.Type ) > 0 ) {
                config.query.CustomWhereCondition += string.Format( " AND {0}.{1} = @type", "ASSET", "ID_TYPE" );
                config.syncType = true;
            }

            if( ( definition.SyncFields & AssetImportSynchronizationFields.Owner ) > 0 ) {
                // Owner matching is added only when an owner can be resolved: either the default
                // owner is saved, or owner mapping and owner creation are both on. Otherwise the
                // owner bit is ignored. The subquery keeps assets that have an ASSET_OWNERS row
                // with the @owner id.
                if( !definition.DefaultOwner.IsNew || ( definition.CreateOwner && definition.MapAssetOwner ) ) {
                    config.query.CustomWhereCondition += string.Format( " AND {0}.{1} IN (SELECT {2}.{3} FROM {2} WHERE {2}.{4} = @owner)", "ASSET", "ID", "ASSET_OWNERS", "ID_ASSET", "ID_ASSET_OWNERS" );
                    config.syncOwner = true;
                }
            }

            if( ( definition.SyncFields & AssetImportSynchronizationFields.Manufacturer ) > 0 ) {
                config.query.CustomWhereCondition += string.Format( " AND {0}.{1} = @manufacturer", "ASSET", "MFG" );
                config.syncManufacturer = true;
            }

            if( ( definition.SyncFields & AssetImportSynchronizationFields.Model ) > 0 ) {
                config.query.CustomWhereCondition += string.Format( " AND {0}.{1} = @model", "ASSET", "MODEL" );
                config.syncModel = true;
            }

            if( ( definition.SyncFields & AssetImportSynchronizationFields.Location ) > 0 ) {
                config.query.CustomWhereCondition += string.Format( " AND {0}.{1} = @location", "ASSET", "LOCATION" );
                config.syncLocation = true;
            }

            if( ( definition.SyncFields & AssetImportSynchronizationFields.TagNumber ) > 0 ) {
                config.query.CustomWhereCondition += string.Format( " AND {0}.{1} = @tagNumber", "ASSET", "TAG_NUMBER" );
                config.syncTagNumber = true;
            }

            if( ( definition.SyncFields & AssetImportSynchronizationFields.SerialNumber ) > 0 ) {
                config.query.CustomWhereCondition += string.Format( " AND {0}.{1} = @serialNumber", "ASSET", "SERIAL_NUMBER" );
                config.syncSerialNumber = true;
            }

            if( ( definition.SyncFields & AssetImportSynchronizationFields.PurchaseDate ) > 0 ) {
                config.query.CustomWhereCondition += string.Format( " AND {0}.{1} = @purchaseDate", "ASSET", "DT_PURCHASE" );
                config.syncPurchaseDate = true;
            }

            if( ( definition.SyncFields & AssetImportSynchronizationFields.WarrantyEndDate ) > 0 ) {
                config.query.CustomWhereCondition += string.Format( " AND {0}.{1} = @warrentyEndDate", "ASSET", "DT_WAR_END" );
                config.syncWarrantyEndDate = true;
            }

            if( ( definition.SyncFields & AssetImportSynchronizationFields.MaintenanceEndDate ) > 0 ) {
                config.query.CustomWhereCondition += string.Format( " AND {0}.{1} = @maintenanceEndDate", "ASSET", "DT_MAINT_END" );
                config.syncMaintenanceEndDate = true;
            }

            if( ( definition.SyncFields & AssetImportSynchronizationFields.SynchronizationKey ) > 0 ) {
                // In this class the sync key is set only from a SYNC_KEY mapped column, so
                // matching on it relies on that mapping.
                config.query.CustomWhereCondition += string.Format( " AND {0}.{1} = @syncKey", "ASSET", "SYNC_KEY" );
                config.syncSyncKey = true;
            }

            if( ( definition.SyncFields & AssetImportSynchronizationFields.UnitCount ) > 0 ) {
                config.query.CustomWhereCondition += string.Format( " AND {0}.{1} = @unitCount", "ASSET", "UNIT_COUNT" );
                config.syncUnitCount = true;
            }

            if( ( definition.SyncFields & AssetImportSynchronizationFields.ItemCostPrice ) > 0 ) {
                config.query.CustomWhereCondition += string.Format( " AND {0}.{1} = @itemCostPrice", "ASSET", "ITEM_COST_PRICE" );
                config.syncItemCostPrice = true;
            }

            if( ( definition.SyncFields & AssetImportSynchronizationFields.ItemListPrice ) > 0 ) {
                config.query.CustomWhereCondition += string.Format( " AND {0}.{1} = @itemListPrice", "ASSET", "ITEM_LIST_PRICE" );
                config.syncItemListPrice = true;
            }

            if( ( definition.SyncFields & AssetImportSynchronizationFields.UnitLabel ) > 0 ) {
                config.query.CustomWhereCondition += string.Format( " AND {0}.{1} = @unitLabel", "ASSET", "UNIT_LABEL" );
                config.syncUnitLabel = true;
            }

            return config;
        }

        /// <summary>
        /// Fills the mapped values.
        /// </summary>
        /// <param name="importedAsset">The asset to fill.</param>
        /// <param name="row">The row.</param>
        /// <param name="assetCustomFields">The custom field keys and data.</param>
        /// <param name="mappedColumns">The mapped columns.</param>
        /// <returns>the imported asset</returns>
        private Asset FillMappedValues( Asset importedAsset, DataRow row, DataSet assetCustomFields, string mappedColumns ) {
            // mappedColumns is a ';'-separated list of "source,target" pairs, and empty entries
            // such as a trailing ';' are dropped. Example: "HOST,MODEL;SN,SERIAL_NUMBER;" gives
            // two mappings.
            string[] mappings = mappedColumns.Split( new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries );

            foreach( string mapping in mappings ) {
                // Every mapping needs at least one comma. Without one, columns[1] throws outside
                // any try and ends the definition's import. A source column missing from the row
                // also throws for the plain text targets, while the targets wrapped in a try below
                // swallow that error.
                string[] columns = mapping.Split( new char[] { ',' } );
                string sourceColumn = columns[0];

                // Known target names set an asset property and its mapped flag. Any other target
                // is treated as a custom field id.
                switch( columns[1] ) {
                    case "MFG":
                        importedAsset.Manufacturer = row[sourceColumn].ToString();
                        mappedManufacturer = true;
                        break;
                    case "MODEL":
                        importedAsset.Model = row[sourceColumn].ToString();
                        mappedModel = true;
                        break;
                    case "LOCATION":
                        importedAsset.Location = row[sourceColumn].ToString();
                        mappedLocation = true;
                        break;
                    case "TAG_NUMBER":
                        importedAsset.TagNumber = row[sourceColumn].ToString();
                        mappedTagNumber = true;
                        break;
                    case "SERIAL_NUMBER":
                        importedAsset.SerialNumber = row[sourceColumn].ToString();
                        mappedSerialNumber = true;
                        break;
                    // SYNC_KEY sets no mapped flag, so the new-asset audit never lists it.
                    case "SYNC_KEY":
                        importedAsset.SynchronizationKey = row[sourceColumn].ToString();
                        break;
                    case "DT_PURCHASE":
                        try {
                            // DateTime.Parse uses the current culture. A DBNull value becomes "",
                            // which fails to parse, and the empty catch leaves both the date and
                            // its flag unchanged.
                            importedAsset.PurchaseDate = DateTime.Parse( row[sourceColumn].ToString() );
                            mappedPurchaseDate = true;
                        } catch { }
                        break;
                    case "DT_WAR_END":
                        try {
                            importedAsset.WarrantyEndDate = DateTime.Parse( row[sourceColumn].ToString() );
                            mappedWarrantyEndDate = true;
                        } catch { }
                        break;
                    case "DT_MAINT_END":
                        try {
                            importedAsset.MaintenanceEndDate = DateTime.Parse( row[sourceColumn].ToString() );
                            mappedMaintenanceEndDate = true;
                        } catch { }
                        break;
                    case "UNIT_COUNT":
                        try {
                            // The inventory-only fields are written only when the resolved type is
                            // an inventory type. Otherwise the column is ignored and the flag
                            // stays false.
                            if( importedAsset.Type.IsInventoryType ) {
                                // A non-numeric value throws into the empty catch, so the field
                                // keeps its earlier value and is not flagged.
                                importedAsset.UnitCount = decimal.Parse( row[sourceColumn].ToString() );
                                mappedUnitCount = true;
                            }
                        } catch { }
                        break;
                    case "ITEM_COST_PRICE":
                        try {
                            if( importedAsset.Type.IsInventoryType ) {
                                importedAsset.ItemCostPrice = decimal.Parse( row[sourceColumn].ToString() );
                                mappedItemCostPrice = true;
                            }
                        } catch { }
                        break;
                    case "ITEM_LIST_PRICE":
                        try {
                            if( importedAsset.Type.IsInventoryType ) {
                                importedAsset.ItemListPrice = decimal.Parse( row[sourceColumn].ToString() );
                                mappedItemListPrice = true;
                            }
                        } catch { }
                        break;
                    case "UNIT_LABEL":
                        try {
                            if( importedAsset.Type.IsInventoryType ) {
                                importedAsset.UnitLabel = row[sourceColumn].ToString();
                                mappedUnitLabel = true;
                            }
                        } catch { }
                        break;
                    default:
                        // We should have a numeric field here that is a Custom Field, make sure we do and can convert it
                        try {
                            // Three parts means "source,fieldId,collectionId". The value is kept
                            // only when both ids are positive integers and the collection equals
                            // the asset type's CustomFieldCollectionID. Example: "CPU,12,5" on a
                            // type with collection 5 adds ID_FIELD "12" with the row's CPU value;
                            // on collection 6 it is skipped.
                            if( columns.Length > 2 ) {
                                // This is a SPEC type field
                                int fieldID = 0;
                                int collectionID = 0;
                                if( !string.IsNullOrEmpty( columns[1] ) && int.TryParse( columns[1], out fieldID ) && int.TryParse( columns[2], out collectionID ) && ( fieldID > 0 ) && ( collectionID > 0 ) ) {
                                    // All done; is it for the current imported asset's Collection?
                                    if( importedAsset.Type.CustomFieldCollectionID == collectionID ) {
                                        DataRow idAndDataRow = assetCustomFields.Tables[0].NewRow();
                                        idAndDataRow["ID_FIELD"] = columns[1];
                                        idAndDataRow["DATA"] = row[sourceColumn].ToString();
                                        assetCustomFields.Tables[0].Rows.Add( idAndDataRow );
                                    }
                                }
                            } else {
                                // This is a Custom Field on a target/expected collection
                                int fieldID = 0;
                                // Two parts means "source,fieldId". A positive integer id is kept
                                // without any collection check, while "CPU,abc" or "CPU,0" is
                                // skipped.
                                if( !string.IsNullOrEmpty( columns[1] ) && int.TryParse( columns[1], out fieldID ) && ( fieldID > 0 ) ) {
                                    DataRow idAndDataRow = assetCustomFields.Tables[0].NewRow();
                                    idAndDataRow["ID_FIELD"] = columns[1];
                                    idAndDataRow["DATA"] = row[sourceColumn].ToString();
                                    assetCustomFields.Tables[0].Rows.Add( idAndDataRow );
                                }
                            }
                        } catch { }
                        break;

                }
            }

            // Returns the same instance that was passed in, changed in place.
            return importedAsset;
        }

        /// <summary>
        /// Gets the type of the import asset.
        /// </summary>
        /// <param name="mapType">if set to <c>true</c> [map type].</param>
        /// <param name="row">The row.</param>
        /// <param name="definition">The definition.</param>
        /// <returns></returns>
        private AssetType GetImportAssetType( bool mapType, DataRow row, AssetRDBIntegrationDefinition definition ) {
            AssetType assetType = null;

            // With type mapping on, the row's type column names the type, and an empty value is
            // looked up as "Imported".
            if( mapType ) {
                // Searching for a new asset type
                AssetType findType = new AssetType();
                findType.Type = row[definition.AssetTypeColumn].ToString();
                if( string.IsNullOrEmpty( findType.Type ) ) {
                    findType.Type = "Imported";
                }
                // The span of the type that is found is then widened so that Type and
                // CustomFieldCollectionID are available to the audits and to SPEC field matching.
                assetType = AssetTypeService.GetAssetTypeByName( findType );

                // Make sure we get the right info from the loadspan
                assetType.LoadSpan.Type.Load = true;
                assetType.LoadSpan.CustomFieldCollectionID.Load = true;
            } else {
                // Getting the default asset type
                AssetTypeLoadSpan span = new AssetTypeLoadSpan( false );
                span.Type.Load = true;
                span.CustomFieldCollectionID.Load = true;
                // Otherwise the definition's default type is loaded by id with only those same two
                // fields.
                assetType = new AssetType( definition.DefaultAssetType.Identifier, span );
            }

            return assetType;
        }

        /// <summary>
        /// Gets the import asset owner.
        /// </summary>
        /// <param name="mapCustomer">if set to <c>true</c> [map customer].</param>
        /// <param name="createCustomer">if set to <c>true</c> [create customer].</param>
        /// <param name="row">The row.</param>
        /// <param name="definition">The definition.</param>
        /// <returns></returns>
        private Customer GetImportAssetOwner( bool mapCustomer, bool createCustomer, DataRow row, AssetRDBIntegrationDefinition definition ) {
            Customer owner = null;

            // With owner mapping on, the owner is looked up by the row's first name, last name and
            // email. createCustomer is passed through to the lookup, and the probe is marked
            // GenericSync with ApprovedToAccessEUD false.
            if( mapCustomer ) {
                // Go lookup the new owner in the system
                Customer findOwner = new Customer();
                findOwner.FirstName = row[definition.OwnerFirstNameColumn].ToString();
                findOwner.LastName = row[definition.OwnerLastNameColumn].ToString();
                findOwner.EmailAddress = row[definition.OwnerEmailColumn].ToString();
                findOwner.Source = CustomerSource.GenericSync;
                findOwner.ApprovedToAccessEUD = false;
                owner = CustomerService.GetCustomerByFirstLastEmail( findOwner, createCustomer );

                // We grabbed nothing, our customer does not already exist. The definition doesn't want it to create.
                if( owner.IsNew && !createCustomer ) {
                    // No match was found and creation is not allowed, so the definition's default
                    // owner is used instead.
                    owner = new Customer( definition.DefaultOwner.Identifier );
                }
            } else {
                // Use the default owner
                owner = new Customer( definition.DefaultOwner.Identifier );
            }

            // The returned customer may still be new; DoImport attaches it only if it is not.
            return owner;
        }

        #endregion

        #region Auditing

        /// <summary>
        /// Creates a new audit history item when an asset has been updated.
        /// </summary>
        /// <param name="assetToUpdate">The asset as stored.</param>
        /// <param name="importedAsset">The imported asset.</param>
        private AssetAuditHistory AuditUpdate( Asset assetToUpdate, Asset importedAsset ) {
            // Compares the freshly loaded stored asset (first parameter) with the edited asset
            // (second parameter). Each field that differs adds one FIELD_UPDATE line.
            StringBuilder auditBuilder = new StringBuilder();
            if( assetToUpdate.Name != importedAsset.Name ) {
                auditBuilder.AppendLine( string.Format( AUDIT_HISTORY_FIELD_UPDATE, "Asset Name", assetToUpdate.Name, importedAsset.Name ) );
            }

            if( assetToUpdate.Type != importedAsset.Type ) {
                auditBuilder.AppendLine( string.Format( AUDIT_HISTORY_FIELD_UPDATE, "Asset Type", assetToUpdate.Type.Type, importedAsset.Type.Type ) );
            }

            // Owner differences are listed in both directions: customers only in the edited list
            // are logged as added, and customers only in the stored list are logged as removed.
            if( assetToUpdate.Owners != importedAsset.Owners ) {
                // Find what was added
                CustomerCollection existingCustomers = assetToUpdate.Owners;
                CustomerCollection importedCustomers = importedAsset.Owners;

                foreach( Customer customer in importedCustomers ) {
                    if( !existingCustomers.Contains( customer ) ) {
                        auditBuilder.AppendLine( string.Format( AUDIT_HISTORY_OWNERS_ADD, "Owner", customer.DisplayName ) );
                    }
                }

                foreach( Customer customer in existingCustomers ) {
                    if( !importedCustomers.Contains( customer ) ) {
                        auditBuilder.AppendLine( string.Format( AUDIT_HISTORY_OWNERS_REMOVE, "Owner", customer.DisplayName ) );
                    }
                }
            }

            if( assetToUpdate.Model != importedAsset.Model ) {
                auditBuilder.AppendLine( string.Format( AUDIT_HISTORY_FIELD_UPDATE, "Model", assetToUpdate.Model, importedAsset.Model ) );
            }

            if( assetToUpdate.Manufacturer != importedAsset.Manufacturer ) {
                auditBuilder.AppendLine( string.Format( AUDIT_HISTORY_FIELD_UPDATE, "Manufacturer", assetToUpdate.Manufacturer, importedAsset.Manufacturer ) );
            }

            if( assetToUpdate.TagNumber != importedAsset.TagNumber ) {
                auditBuilder.AppendLine( string.Format( AUDIT_HISTORY_FIELD_UPDATE, "Tag Number", assetToUpdate.TagNumber, importedAsset.TagNumber ) );
            }

            if( assetToUpdate.SerialNumber != importedAsset.SerialNumber ) {
                auditBuilder.AppendLine( string.Format( AUDIT_HISTORY_FIELD_UPDATE, "Serial Number", assetToUpdate.SerialNumber, importedAsset.SerialNumber ) );
            }

            if( assetToUpdate.Location != importedAsset.Location ) {
                auditBuilder.AppendLine( string.Format( AUDIT_HISTORY_FIELD_UPDATE, "Location", assetToUpdate.Location, importedAsset.Location ) );
            }

            if( assetToUpdate.PurchaseDate != importedAsset.PurchaseDate ) {
                // Dates are shown with ToShortDateString in the current culture, so the line shows
                // only the day even when the times differ.
                auditBuilder.AppendLine( string.Format( AUDIT_HISTORY_FIELD_UPDATE, "Purchase Date", assetToUpdate.PurchaseDate.ToShortDateString(), importedAsset.PurchaseDate.ToShortDateString() ) );
            }

            if( assetToUpdate.MaintenanceEndDate != importedAsset.MaintenanceEndDate ) {
                auditBuilder.AppendLine( string.Format( AUDIT_HISTORY_FIELD_UPDATE, "Maintenance Expiration Date", assetToUpdate.MaintenanceEndDate.ToShortDateString(), importedAsset.MaintenanceEndDate.ToShortDateString() ) );
            }

            if( assetToUpdate.WarrantyEndDate != importedAsset.WarrantyEndDate ) {
                auditBuilder.AppendLine( string.Format( AUDIT_HISTORY_FIELD_UPDATE, "Warranty Expirartion Date", assetToUpdate.WarrantyEndDate.ToShortDateString(), importedAsset.WarrantyEndDate.ToShortDateString() ) );
            }

            if( assetToUpdate.UnitCount != importedAsset.UnitCount ) {
                // Unit count uses two decimals ("0.00"), so 3 appears as "3.00". The prices below
                // use the culture's currency format "C".
                auditBuilder.AppendLine( string.Format( AUDIT_HISTORY_FIELD_UPDATE, "Unit Count", assetToUpdate.UnitCount.ToString( "0.00" ), importedAsset.UnitCount.ToString( "0.00" ) ) );
            }

            if( assetToUpdate.ItemCostPrice != importedAsset.ItemCostPrice ) {
                auditBuilder.AppendLine( string.Format( AUDIT_HISTORY_FIELD_UPDATE, "Unit Cost", assetToUpdate.ItemCostPrice.ToString( "C" ), importedAsset.ItemCostPrice.ToString( "C" ) ) );
            }

            if( assetToUpdate.ItemListPrice != importedAsset.ItemListPrice ) {
                auditBuilder.AppendLine( string.Format( AUDIT_HISTORY_FIELD_UPDATE, "Unit List Price", assetToUpdate.ItemListPrice.ToString( "C" ), importedAsset.ItemListPrice.ToString( "C" ) ) );
            }

            if( assetToUpdate.UnitLabel != importedAsset.UnitLabel ) {
                auditBuilder.AppendLine( string.Format( AUDIT_HISTORY_FIELD_UPDATE, "Unit Label", assetToUpdate.UnitLabel, importedAsset.UnitLabel ) );
            }

            // The entry may be empty, and DoImport skips saving in that case. The caller fills in
            // Asset and CreatedDate after its own save.
            return new AssetAuditHistory() { Entry = auditBuilder.ToString(), Owner = new SupportRepresentative() };
        }

        /// <summary>
        /// Inserts an asset audit history item for the import.
        /// </summary>
        /// <param name="assetToAudit">The asset that was imported.</param>
        /// <param name="auditOwners">if set to <c>true</c> the owners are logged.</param>
        private void AuditFields( Asset assetToAudit, bool auditOwners ) {
            // Creation history: the header, name, type and definition label lines are always
            // written, followed by the optional lines.
            StringBuilder auditBuilder = new StringBuilder();
            auditBuilder.AppendLine( AUDIT_HISTORY_NEW_ASSET );
            auditBuilder.AppendLine( string.Format( AUDIT_HISTORY_CHANGE, "Asset Name", assetToAudit.Name ) );
            auditBuilder.AppendLine( string.Format( AUDIT_HISTORY_CHANGE, "Asset Type", assetToAudit.Type.Type ) );
            auditBuilder.AppendLine( string.Format( AUDIT_HISTORY_CHANGE, "Integration Definition", assetToAudit.RDBIntegrationDefinition.Label ) );

            // Owners are listed only when DoImport saw the owner list marked dirty before saving.
            if( auditOwners ) {
                // Goes through and logs every owner added
                foreach( Customer owner in assetToAudit.Owners ) {
                    auditBuilder.AppendLine( string.Format( AUDIT_HISTORY_OWNERS_ADD, "Owner", owner.DisplayName ) );
                }
            }

            // Text fields are logged only when they were mapped for this row and are non-empty, so
            // a blank column leaves no line.
            if( mappedModel && !string.IsNullOrEmpty( assetToAudit.Model ) ) {
                auditBuilder.AppendLine( string.Format( AUDIT_HISTORY_CHANGE, "Model", assetToAudit.Model ) );
            }

            if( mappedManufacturer && !string.IsNullOrEmpty( assetToAudit.Manufacturer ) ) {
                auditBuilder.AppendLine( string.Format( AUDIT_HISTORY_CHANGE, "Manufacturer", assetToAudit.Manufacturer ) );
            }

            if( mappedTagNumber && !string.IsNullOrEmpty( assetToAudit.TagNumber ) ) {
                auditBuilder.AppendLine( string.Format( AUDIT_HISTORY_CHANGE, "Tag Number", assetToAudit.TagNumber ) );
            }

            if( mappedSerialNumber && !string.IsNullOrEmpty( assetToAudit.SerialNumber ) ) {
                auditBuilder.AppendLine( string.Format( AUDIT_HISTORY_CHANGE, "Serial Number", assetToAudit.SerialNumber ) );
            }

            if( mappedLocation && !string.IsNullOrEmpty( assetToAudit.Location ) ) {
                auditBuilder.AppendLine( string.Format( AUDIT_HISTORY_CHANGE, "Location", assetToAudit.Location ) );
            }

            // A date appears only when one was parsed and it is not DateTime.MinValue.
            if( mappedPurchaseDate && assetToAudit.PurchaseDate != DateTime.MinValue ) {
                auditBuilder.AppendLine( string.Format( AUDIT_HISTORY_CHANGE, "Purchase Date", assetToAudit.PurchaseDate.ToShortDateString() ) );
            }

            if( mappedMaintenanceEndDate && assetToAudit.MaintenanceEndDate != DateTime.MinValue ) {
                auditBuilder.AppendLine( string.Format( AUDIT_HISTORY_CHANGE, "Maintenance Expiration Date", assetToAudit.MaintenanceEndDate.ToShortDateString() ) );
            }

            if( mappedWarrantyEndDate && assetToAudit.WarrantyEndDate != DateTime.MinValue ) {
                auditBuilder.AppendLine( string.Format( AUDIT_HISTORY_CHANGE, "Warranty Expirartion Date", assetToAudit.WarrantyEndDate.ToShortDateString() ) );
            }

            // Numeric and label fields are logged whenever they were mapped, including zero values
            // shown as "0.00".
            if( mappedUnitCount ) {
                auditBuilder.AppendLine( string.Format( AUDIT_HISTORY_CHANGE, "Unit Count", assetToAudit.UnitCount.ToString( "0.00" ) ) );
            }

            if( mappedItemCostPrice ) {
                auditBuilder.AppendLine( string.Format( AUDIT_HISTORY_CHANGE, "Unit Cost", assetToAudit.ItemCostPrice.ToString( "C" ) ) );
            }

            if( mappedItemListPrice ) {
                auditBuilder.AppendLine( string.Format( AUDIT_HISTORY_CHANGE, "Unit List Price", assetToAudit.ItemListPrice.ToString( "C" ) ) );
            }

            if( mappedUnitLabel ) {
                auditBuilder.AppendLine( string.Format( AUDIT_HISTORY_CHANGE, "Unit Label", assetToAudit.UnitLabel ) );
            }

            // Saved at once here, unlike the result of AuditUpdate, which its caller saves.
            AssetAuditHistoryService.Save( new AssetAuditHistory() {
                Asset = assetToAudit,
                CreatedDate = DateTime.Now,
                Entry = auditBuilder.ToString(),
                Owner = new SupportRepresentative()
            } );
        }

        #endregion

        #region Helpers

        #region Member Variables

        /// <summary>
        /// Per-row flags. FillMappedValues sets them, AuditFields reads them, and ClearMappedFields
        /// resets them before each row, so their values mean something only between those calls.
        /// </summary>
        private bool mappedManufacturer = false;
        private bool mappedModel = false;
        private bool mappedLocation = false;
        private bool mappedTagNumber = false;
        private bool mappedSerialNumber = false;
        private bool mappedPurchaseDate = false;
        private bool mappedWarrantyEndDate = false;
        private bool mappedMaintenanceEndDate = false;
        private bool mappedUnitCount = false;
        private bool mappedItemCostPrice = false;
        private bool mappedItemListPrice = false;
        private bool mappedUnitLabel = false;

        #endregion

        /// <summary>
        /// Gets the exception message.
        /// </summary>
        /// <param name="ex">The exception.</param>
        /// <param name="byline">The byline.</param>
        private void GetExceptionMessage( Exception ex, string byline ) {
            // Builds one block per failure: "byline: message" and a blank line, then the full
            // ToString of each inner exception down the chain, each followed by a blank line. The
            // outer exception contributes only its message, not its stack trace.
            InnerErrorMessage.AppendFormat( "{0}: {1}", byline, ex.Message );
            InnerErrorMessage.Append( Environment.NewLine );
            InnerErrorMessage.Append( Environment.NewLine );

            Exception innerException = ex.InnerException;
            while( innerException != null ) {
                InnerErrorMessage.Append( innerException.ToString() );
                InnerErrorMessage.Append( Environment.NewLine );
                InnerErrorMessage.Append( Environment.NewLine );

                innerException = innerException.InnerException;
            }
        }

        /// <summary>
        /// Resets the updated status of the asset fields back to false.
        /// </summary>
        private void ClearMappedFields() {
            // Resets all twelve flags. DoImport calls this before FillMappedValues for every row.
            mappedManufacturer = false;
            mappedModel = false;
            mappedLocation = false;
            mappedTagNumber = false;
            mappedSerialNumber = false;
            mappedPurchaseDate = false;
            mappedWarrantyEndDate = false;
            mappedMaintenanceEndDate = false;
            mappedItemCostPrice = false;
            mappedItemListPrice = false;
            mappedUnitCount = false;
            mappedUnitLabel = false;
        }

        #endregion

        #region Support Classes

        /// <summary>
        /// Simple container to hold the main query string and also a list of extra 
        /// overloaded parameters for the stored proc call.
        /// </summary>
        public struct AssetImportSyncronizationConfig {
            /// <summary>
            /// Passed to AssetService.GetAssetToSync. query holds the WHERE text from
            /// GetSynchronizationConfig, the sync flags record which conditions were added, and
            /// syncOwnerId holds the identifier of the owner resolved for the current row.
            /// </summary>
            public EntityQuery query;
            public bool syncName;
            public bool syncType;
            public bool syncOwner;
            public bool syncManufacturer;
            public bool syncModel;
            public bool syncLocation;
            public bool syncTagNumber;
            public bool syncSerialNumber;
            public bool syncPurchaseDate;
            public bool syncWarrantyEndDate;
            public bool syncMaintenanceEndDate;
            public bool syncSyncKey;
            public bool syncUnitCount;
            public bool syncItemCostPrice;
            public bool syncItemListPrice;
            public bool syncUnitLabel;
            public int syncOwnerId;
        }

        #endregion
    }
}
