/*
 * Reads and writes rows of the ASSET table for Asset entities, building each SQL statement as text
 * from the entity's load span so that Insert and Update write only dirty columns and the select
 * paths read only columns that are requested and not dirty. Insert and Update add named parameters
 * to the shared DataAccessService, run one command and clear the parameters in a finally block.
 * The select paths turn a load span and an optional EntityQuery into a SELECT through
 * GetSelectStatement and GetColumnsToSelect, open a reader with GetReader, and copy each row into
 * an Asset with LoadFromReader. Insert, Update, the Load and LoadCollection paths and
 * GetCollectionCount catch SqlException number 1205 (the SQL Server deadlock-victim error), log it
 * and run themselves once more with retrying turned off. The nested DataDefinitionsBase holds the
 * table and column names, the parameter metadata, and the helpers that turn property-name
 * expressions into qualified columns and join clauses.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.SqlClient;

using Fenvolia.Data;
using Fenvolia.Data.Access;
using Fenvolia.Exceptions;
using Fenvolia.LoggingManagement;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.Collections;

namespace Fenvolia.cSupport.Providers.Generated
{
    /// <summary>
	/// This type supports the framework's infrastructure and is not intended to be used directly from your code. 
	/// Provides a base class for the <see cref="AssetProvider"/> class.	
    /// </summary>
    internal abstract class AssetProviderBase : ProviderBase
    {
        #region Get
        /// <summary>
        /// Fetches one asset by its key: validates the key and the load span, builds an Asset
        /// carrying both, and hands it to Load, which selects the row by ID and fills the requested
        /// properties; a missing row ends in EntryNotFoundException rather than a null result.
        /// </summary>
        internal virtual Asset Get(int identifier, AssetLoadSpan loadSpan)
        {          
            // Validate supplied values.
            ValidateIdentifier(identifier);
            // The load span decides which columns GetColumnsToSelect will put in the SELECT, so it
            // must be valid before any SQL is built.
            ValidateLoadSpan(loadSpan, "loadSpan");
                                    
            // The new entity holds only its identifier and load span at this point; every other
            // property is filled from the reader by LoadFromReader.
            Asset newEntity = new Asset(identifier, loadSpan);
            
            // The cast picks the Load overload that takes an existing entity and filters on its
            // Identifier, instead of the overload that takes a load span and a free-form query.
            return Load((global::Fenvolia.cSupport.Entities.Generated.AssetBase)newEntity);
		}

		/// <summary>
		/// Refreshes an entity that already exists in memory by running the same by-identifier Load
		/// on it; the returned reference is discarded because LoadFromReader writes into the object
		/// that was passed in.
		/// </summary>
		internal virtual void Fill(global::Fenvolia.cSupport.Entities.Generated.AssetBase asset)
		{
			Load(asset);
		}
        #endregion
		
        #region Insert
        /// <summary>
        /// Public entry point for inserting; it turns on the single deadlock retry by passing true
        /// to the private overload.
        /// </summary>
        internal virtual void Insert(Asset asset)
        {
			this.Insert(asset, true);
        }

        /// <summary>
        /// Builds and runs one INSERT for the asset and then stores the database-generated key on
        /// the entity. When reTryOnSqlException is true, a deadlock (error 1205) makes the method
        /// call itself once with the flag false, so it is retried at most once.
        /// </summary>
        private void Insert(Asset asset, bool reTryOnSqlException)
        {         
            // Validate supplied values.
            ValidateEntity(asset, "asset", false);
            // The load span's per-property State values decide which columns go into the INSERT,
            // so the span is checked before any statement text is built.
            ValidateLoadSpan(asset.LoadSpan, "asset.LoadSpan");
                   
			// Stays 0 until GetParameterValue reads the output parameter; on the non-retry path a
			// failing Execute throws, so SetIdentifier at the end is never reached with this
			// placeholder value.
			int identifier = 0;

			try
			{	
				#region Insert Command
				// The column list and the VALUES list are built in two separate builders that grow
				// in step, one bracketed column name in this one and one matching @parameter in
				// the other, so their positions always line up.
				StringBuilder insertStatement = new StringBuilder("INSERT INTO ASSET");

				// If nothing in the load span is dirty, the else branch inserts a row made
				// entirely of column defaults instead of building a column list.
				if (asset.LoadSpan.IsDirty) 
				{
					insertStatement.Append(" (");
				
					// Collects the @parameter names in the same order as the column names appended
					// to insertStatement.
					StringBuilder valueStatement = new StringBuilder(" VALUES (");

					#region Guid
					// Each block below adds a column only when its property is marked Dirty, so
					// properties the caller never set are left to the database's column defaults.
					if (asset.LoadSpan.Guid.State == LoadSpanState.Dirty) 
					{				
						// Guid.Empty is written as NULL, so an unset Guid and a database NULL are
						// the same thing to this provider.
						if (asset.Guid == Guid.Empty)
							DataAccessService.AddParameter("@Guid", DataDefinitionsBase.GuidColumn, DBNull.Value);
						else
							DataAccessService.AddParameter("@Guid", DataDefinitionsBase.GuidColumn, asset.Guid);
						
						// Column names are wrapped in square brackets and followed by a comma; the
						// last comma is stripped after every block has run.
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.GuidColumn.ColumnName);
						valueStatement.Append("@Guid,");
					}							
					#endregion

					#region Name
					// A null string is sent as DBNull.Value so the column gets NULL rather than a
					// failed parameter value.
					if (asset.LoadSpan.Name.State == LoadSpanState.Dirty) 
					{				
						if (asset.Name == null)
							DataAccessService.AddParameter("@Name", DataDefinitionsBase.NameColumn, DBNull.Value);
						else
							DataAccessService.AddParameter("@Name", DataDefinitionsBase.NameColumn, asset.Name);
						
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.NameColumn.ColumnName);
						valueStatement.Append("@Name,");
					}							
					#endregion

					#region InventoryAssetID
					// This value is written as it is, with no mapping of an empty value to NULL as
					// the string, Guid and date columns have.
					if (asset.LoadSpan.InventoryAssetID.State == LoadSpanState.Dirty) 
					{									
						DataAccessService.AddParameter("@InventoryAssetID", DataDefinitionsBase.InventoryAssetIDColumn, asset.InventoryAssetID);
						
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.InventoryAssetIDColumn.ColumnName);
						valueStatement.Append("@InventoryAssetID,");
					}							
					#endregion

					#region Manufacturer
					if (asset.LoadSpan.Manufacturer.State == LoadSpanState.Dirty) 
					{				
						if (asset.Manufacturer == null)
							DataAccessService.AddParameter("@Manufacturer", DataDefinitionsBase.ManufacturerColumn, DBNull.Value);
						else
							DataAccessService.AddParameter("@Manufacturer", DataDefinitionsBase.ManufacturerColumn, asset.Manufacturer);
						
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.ManufacturerColumn.ColumnName);
						valueStatement.Append("@Manufacturer,");
					}							
					#endregion

					#region Model
					if (asset.LoadSpan.Model.State == LoadSpanState.Dirty) 
					{				
						if (asset.Model == null)
							DataAccessService.AddParameter("@Model", DataDefinitionsBase.ModelColumn, DBNull.Value);
						else
							DataAccessService.AddParameter("@Model", DataDefinitionsBase.ModelColumn, asset.Model);
						
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.ModelColumn.ColumnName);
						valueStatement.Append("@Model,");
					}							
					#endregion

					#region Location
					if (asset.LoadSpan.Location.State == LoadSpanState.Dirty) 
					{				
						if (asset.Location == null)
							DataAccessService.AddParameter("@Location", DataDefinitionsBase.LocationColumn, DBNull.Value);
						else
							DataAccessService.AddParameter("@Location", DataDefinitionsBase.LocationColumn, asset.Location);
						
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.LocationColumn.ColumnName);
						valueStatement.Append("@Location,");
					}							
					#endregion

					#region TagNumber
					if (asset.LoadSpan.TagNumber.State == LoadSpanState.Dirty) 
					{				
						if (asset.TagNumber == null)
							DataAccessService.AddParameter("@TagNumber", DataDefinitionsBase.TagNumberColumn, DBNull.Value);
						else
							DataAccessService.AddParameter("@TagNumber", DataDefinitionsBase.TagNumberColumn, asset.TagNumber);
						
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.TagNumberColumn.ColumnName);
						valueStatement.Append("@TagNumber,");
					}							
					#endregion

					#region SerialNumber
					if (asset.LoadSpan.SerialNumber.State == LoadSpanState.Dirty) 
					{				
						if (asset.SerialNumber == null)
							DataAccessService.AddParameter("@SerialNumber", DataDefinitionsBase.SerialNumberColumn, DBNull.Value);
						else
							DataAccessService.AddParameter("@SerialNumber", DataDefinitionsBase.SerialNumberColumn, asset.SerialNumber);
						
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.SerialNumberColumn.ColumnName);
						valueStatement.Append("@SerialNumber,");
					}							
					#endregion

					#region PurchaseDate
					// DateTime.MinValue stands for "no date" and is written as NULL;
					// LoadFromReader uses the same value as its default when reading this column,
					// so an unset date comes back as MinValue.
					if (asset.LoadSpan.PurchaseDate.State == LoadSpanState.Dirty) 
					{				
						if (asset.PurchaseDate == DateTime.MinValue)
							DataAccessService.AddParameter("@PurchaseDate", DataDefinitionsBase.PurchaseDateColumn, DBNull.Value);
						else
							DataAccessService.AddParameter("@PurchaseDate", DataDefinitionsBase.PurchaseDateColumn, asset.PurchaseDate);
						
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.PurchaseDateColumn.ColumnName);
						valueStatement.Append("@PurchaseDate,");
					}							
					#endregion

					#region WarrantyEndDate
					if (asset.LoadSpan.WarrantyEndDate.State == LoadSpanState.Dirty) 
					{				
						if (asset.WarrantyEndDate == DateTime.MinValue)
							DataAccessService.AddParameter("@WarrantyEndDate", DataDefinitionsBase.WarrantyEndDateColumn, DBNull.Value);
						else
							DataAccessService.AddParameter("@WarrantyEndDate", DataDefinitionsBase.WarrantyEndDateColumn, asset.WarrantyEndDate);
						
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.WarrantyEndDateColumn.ColumnName);
						valueStatement.Append("@WarrantyEndDate,");
					}							
					#endregion

					#region MaintenanceEndDate
					if (asset.LoadSpan.MaintenanceEndDate.State == LoadSpanState.Dirty) 
					{				
						if (asset.MaintenanceEndDate == DateTime.MinValue)
							DataAccessService.AddParameter("@MaintenanceEndDate", DataDefinitionsBase.MaintenanceEndDateColumn, DBNull.Value);
						else
							DataAccessService.AddParameter("@MaintenanceEndDate", DataDefinitionsBase.MaintenanceEndDateColumn, asset.MaintenanceEndDate);
						
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.MaintenanceEndDateColumn.ColumnName);
						valueStatement.Append("@MaintenanceEndDate,");
					}							
					#endregion

					#region Comments
					if (asset.LoadSpan.Comments.State == LoadSpanState.Dirty) 
					{				
						if (asset.Comments == null)
							DataAccessService.AddParameter("@Comments", DataDefinitionsBase.CommentsColumn, DBNull.Value);
						else
							DataAccessService.AddParameter("@Comments", DataDefinitionsBase.CommentsColumn, asset.Comments);
						
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.CommentsColumn.ColumnName);
						valueStatement.Append("@Comments,");
					}							
					#endregion

					#region PendingDeletion
					// The flag is stored as it is; GetCollectionCount and GetDuplicateEntity
					// filter on this column with "!= 1".
					if (asset.LoadSpan.PendingDeletion.State == LoadSpanState.Dirty) 
					{									
						DataAccessService.AddParameter("@PendingDeletion", DataDefinitionsBase.PendingDeletionColumn, asset.PendingDeletion);
						
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.PendingDeletionColumn.ColumnName);
						valueStatement.Append("@PendingDeletion,");
					}							
					#endregion

					#region SynchronizationKey
					if (asset.LoadSpan.SynchronizationKey.State == LoadSpanState.Dirty) 
					{				
						if (asset.SynchronizationKey == null)
							DataAccessService.AddParameter("@SynchronizationKey", DataDefinitionsBase.SynchronizationKeyColumn, DBNull.Value);
						else
							DataAccessService.AddParameter("@SynchronizationKey", DataDefinitionsBase.SynchronizationKeyColumn, asset.SynchronizationKey);
						
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.SynchronizationKeyColumn.ColumnName);
						valueStatement.Append("@SynchronizationKey,");
					}							
					#endregion

					#region UnitCount
					if (asset.LoadSpan.UnitCount.State == LoadSpanState.Dirty) 
					{									
						DataAccessService.AddParameter("@UnitCount", DataDefinitionsBase.UnitCountColumn, asset.UnitCount);
						
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.UnitCountColumn.ColumnName);
						valueStatement.Append("@UnitCount,");
					}							
					#endregion

					#region UnitLabel
					if (asset.LoadSpan.UnitLabel.State == LoadSpanState.Dirty) 
					{				
						if (asset.UnitLabel == null)
							DataAccessService.AddParameter("@UnitLabel", DataDefinitionsBase.UnitLabelColumn, DBNull.Value);
						else
							DataAccessService.AddParameter("@UnitLabel", DataDefinitionsBase.UnitLabelColumn, asset.UnitLabel);
						
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.UnitLabelColumn.ColumnName);
						valueStatement.Append("@UnitLabel,");
					}							
					#endregion

					#region ItemCostPrice
					if (asset.LoadSpan.ItemCostPrice.State == LoadSpanState.Dirty) 
					{									
						DataAccessService.AddParameter("@ItemCostPrice", DataDefinitionsBase.ItemCostPriceColumn, asset.ItemCostPrice);
						
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.ItemCostPriceColumn.ColumnName);
						valueStatement.Append("@ItemCostPrice,");
					}							
					#endregion

					#region ItemListPrice
					if (asset.LoadSpan.ItemListPrice.State == LoadSpanState.Dirty) 
					{									
						DataAccessService.AddParameter("@ItemListPrice", DataDefinitionsBase.ItemListPriceColumn, asset.ItemListPrice);
						
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.ItemListPriceColumn.ColumnName);
						valueStatement.Append("@ItemListPrice,");
					}							
					#endregion

					#region LowUnitCountNotifSent
					if (asset.LoadSpan.LowUnitCountNotifSent.State == LoadSpanState.Dirty) 
					{									
						DataAccessService.AddParameter("@LowUnitCountNotifSent", DataDefinitionsBase.LowUnitCountNotifSentColumn, asset.LowUnitCountNotifSent);
						
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.LowUnitCountNotifSentColumn.ColumnName);
						valueStatement.Append("@LowUnitCountNotifSent,");
					}							
					#endregion

					#region Source
					if (asset.LoadSpan.Source.State == LoadSpanState.Dirty) 
					{									
						// The enum is stored by its integer value; LoadFromReader casts the
						// integer back to AssetSource and uses -1 when the column is empty.
						DataAccessService.AddParameter("@Source", DataDefinitionsBase.SourceColumn, ((int)asset.Source));
						
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.SourceColumn.ColumnName);
						valueStatement.Append("@Source,");
					}							
					#endregion

					#region AssociatedConfigurationItem
					if (asset.LoadSpan.AssociatedConfigurationItem.State == LoadSpanState.Dirty) 
					{
						// A related entity that is missing or not yet saved (IsNew) has no usable
						// key, so the foreign-key column is written as NULL; otherwise its
						// Identifier is stored.
						if (asset.AssociatedConfigurationItem == null || asset.AssociatedConfigurationItem.IsNew)
							DataAccessService.AddParameter("@AssociatedConfigurationItemIdentifier", global::Fenvolia.cSupport.Providers.Generated.AssetProviderBase.DataDefinitionsBase.AssociatedConfigurationItemIdentifierColumn, DBNull.Value);
						else
							DataAccessService.AddParameter("@AssociatedConfigurationItemIdentifier", global::Fenvolia.cSupport.Providers.Generated.AssetProviderBase.DataDefinitionsBase.AssociatedConfigurationItemIdentifierColumn, asset.AssociatedConfigurationItem.Identifier);
						
						insertStatement.AppendFormat("[{0}],", global::Fenvolia.cSupport.Providers.Generated.AssetProviderBase.DataDefinitionsBase.AssociatedConfigurationItemIdentifierColumn.ColumnName);
						valueStatement.Append("@AssociatedConfigurationItemIdentifier,");
					}							
					#endregion
						
					#region Type
					if (asset.LoadSpan.Type.State == LoadSpanState.Dirty) 
					{
						if (asset.Type == null || asset.Type.IsNew)
							DataAccessService.AddParameter("@TypeIdentifier", global::Fenvolia.cSupport.Providers.Generated.AssetProviderBase.DataDefinitionsBase.TypeIdentifierColumn, DBNull.Value);
						else
							DataAccessService.AddParameter("@TypeIdentifier", global::Fenvolia.cSupport.Providers.Generated.AssetProviderBase.DataDefinitionsBase.TypeIdentifierColumn, asset.Type.Identifier);
						
						insertStatement.AppendFormat("[{0}],", global::Fenvolia.cSupport.Providers.Generated.AssetProviderBase.DataDefinitionsBase.TypeIdentifierColumn.ColumnName);
						valueStatement.Append("@TypeIdentifier,");
					}							
					#endregion
						
					#region RDBIntegrationDefinition
					if (asset.LoadSpan.RDBIntegrationDefinition.State == LoadSpanState.Dirty) 
					{
						if (asset.RDBIntegrationDefinition == null || asset.RDBIntegrationDefinition.IsNew)
							DataAccessService.AddParameter("@RDBIntegrationDefinitionIdentifier", global::Fenvolia.cSupport.Providers.Generated.AssetProviderBase.DataDefinitionsBase.RDBIntegrationDefinitionIdentifierColumn, DBNull.Value);
						else
							DataAccessService.AddParameter("@RDBIntegrationDefinitionIdentifier", global::Fenvolia.cSupport.Providers.Generated.AssetProviderBase.DataDefinitionsBase.RDBIntegrationDefinitionIdentifierColumn, asset.RDBIntegrationDefinition.Identifier);
						
						insertStatement.AppendFormat("[{0}],", global::Fenvolia.cSupport.Providers.Generated.AssetProviderBase.DataDefinitionsBase.RDBIntegrationDefinitionIdentifierColumn.ColumnName);
						valueStatement.Append("@RDBIntegrationDefinitionIdentifier,");
					}							
					#endregion
						
					// Removes the trailing comma from the column list. If only Name and Source
					// were dirty, the text is now "INSERT INTO ASSET ([name column],[source
					// column]" and, once both lists are closed and joined, becomes "... ) VALUES
					// (@Name,@Source)".
					insertStatement.Remove(insertStatement.Length - 1, 1);

					valueStatement.Remove(valueStatement.Length - 1, 1);
					valueStatement.Append(")");

					insertStatement.Append(")");
					insertStatement.Append(valueStatement.ToString());
				}
				else
				{
					// Gives "INSERT INTO ASSET DEFAULT VALUES", which inserts a row with every
					// column at its database default.
					insertStatement.Append(" DEFAULT VALUES");
				}

				// Registers an Int32 output parameter of size 4 that the appended SET statement
				// fills with the new row's key.
				DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Int32, 4);
				// SCOPE_IDENTITY() returns the last identity value generated in the current scope,
				// so the key comes from this INSERT and not from one fired by a trigger; it runs
				// in the same command text as the INSERT.
				insertStatement.Append(" SET @identifier = SCOPE_IDENTITY()");

				// The command runs with every parameter added above; DataAccessService holds them
				// between AddParameter and Execute, which is why they are cleared in the finally
				// block.
				DataAccessService.Execute(CommandType.Text, insertStatement.ToString());
				// Reads the key back from the output parameter; this must happen before the
				// finally block clears the parameters.
				DataAccessService.GetParameterValue("@identifier", out identifier);
				#endregion
			}
			catch (SqlException sqlException)
			{
				// Only a deadlock (1205) on the first attempt is retried; every other
				// SqlException, and a second deadlock, is rethrown to the caller unchanged.
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					// Logged at Informational level because the operation is about to be attempted
					// again rather than abandoned.
					LoggingManager.Publish("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time." + Environment.NewLine + ExceptionManager.BuildMessage(sqlException), LogEntryLevel.Informational);
					// Clears the parameters of the failed attempt so that the retried call starts
					// from an empty set instead of adding every parameter name a second time.
					DataAccessService.ClearParameters();
					// The retry passes false, so a second deadlock is rethrown instead of
					// recursing again.
					this.Insert(asset, false);
					// The retried call has already stored the new key on the asset; returning here
					// stops this outer call from running SetIdentifier with its own identifier,
					// which is still 0.
					return;
				}
				else
				{
					throw;
				}
			}
			finally
			{
				// Runs after success, after a rethrow and after a retry, so DataAccessService
				// never carries this command's parameters into the next one.
				DataAccessService.ClearParameters();
			}

			// Gives the entity the key SCOPE_IDENTITY() returned, so later Update and Load calls
			// on the same object can find the row.
			asset.SetIdentifier(identifier);
		}
		#endregion

        #region Update
        /// <summary>
        /// Public entry point for updating; it turns on the single deadlock retry by passing true
        /// to the private overload.
        /// </summary>
        internal virtual void Update(Asset asset)
        {      
			this.Update(asset, true);  
		}

		/// <summary>
		/// Writes the dirty properties of an existing asset back to its row with one UPDATE
		/// filtered on ID, and does nothing when none of the entity's own columns are dirty. A
		/// deadlock on the first attempt reruns the whole method once with retrying off.
		/// </summary>
		private void Update(Asset asset, bool reTryOnSqlException)
		{               
			// Validate supplied values.
            ValidateEntity(asset, "asset");          
			ValidateLoadSpan(asset.LoadSpan, "asset.LoadSpan");

			// The cast reaches IsBaseDirty on the generated load-span base; when it is false the
			// method returns before building any SQL or touching the parameters, so a clean entity
			// costs no database round trip.
			if (!((global::Fenvolia.cSupport.Entities.LoadSpans.Generated.AssetLoadSpanBase)asset.LoadSpan).IsBaseDirty)
				return;
					
			// Each dirty property appends "[column] = @param," to this text; the last comma is
			// stripped before the WHERE clause is added.
			StringBuilder updateStatement = new StringBuilder("UPDATE ASSET SET ");
			
			try
			{	
				#region Guid
				if (asset.LoadSpan.Guid.State == LoadSpanState.Dirty) 
				{				
					if (asset.Guid == Guid.Empty)
						DataAccessService.AddParameter("@Guid", DataDefinitionsBase.GuidColumn, DBNull.Value);
					else
						DataAccessService.AddParameter("@Guid", DataDefinitionsBase.GuidColumn, asset.Guid);
					
					// The same Guid.Empty-as-NULL rule as Insert, so both paths store an unset
					// Guid identically.
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.GuidColumn.ColumnName, " = @Guid,");
				}							
				#endregion

				#region Name
				if (asset.LoadSpan.Name.State == LoadSpanState.Dirty) 
				{				
					// In this method the string values are passed to AddParameter as they are,
					// with no separate null-to-DBNull step.
					DataAccessService.AddParameter("@Name", DataDefinitionsBase.NameColumn, asset.Name);
					
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.NameColumn.ColumnName, " = @Name,");
				}							
				#endregion

				#region InventoryAssetID
				if (asset.LoadSpan.InventoryAssetID.State == LoadSpanState.Dirty) 
				{									
					DataAccessService.AddParameter("@InventoryAssetID", DataDefinitionsBase.InventoryAssetIDColumn, asset.InventoryAssetID);
					
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.InventoryAssetIDColumn.ColumnName, " = @InventoryAssetID,");
				}							
				#endregion

				#region Manufacturer
				if (asset.LoadSpan.Manufacturer.State == LoadSpanState.Dirty) 
				{				
					DataAccessService.AddParameter("@Manufacturer", DataDefinitionsBase.ManufacturerColumn, asset.Manufacturer);
					
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.ManufacturerColumn.ColumnName, " = @Manufacturer,");
				}							
				#endregion

				#region Model
				if (asset.LoadSpan.Model.State == LoadSpanState.Dirty) 
				{				
					DataAccessService.AddParameter("@Model", DataDefinitionsBase.ModelColumn, asset.Model);
					
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.ModelColumn.ColumnName, " = @Model,");
				}							
				#endregion

				#region Location
				if (asset.LoadSpan.Location.State == LoadSpanState.Dirty) 
				{				
					DataAccessService.AddParameter("@Location", DataDefinitionsBase.LocationColumn, asset.Location);
					
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.LocationColumn.ColumnName, " = @Location,");
				}							
				#endregion

				#region TagNumber
				if (asset.LoadSpan.TagNumber.State == LoadSpanState.Dirty) 
				{				
					DataAccessService.AddParameter("@TagNumber", DataDefinitionsBase.TagNumberColumn, asset.TagNumber);
					
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.TagNumberColumn.ColumnName, " = @TagNumber,");
				}							
				#endregion

				#region SerialNumber
				if (asset.LoadSpan.SerialNumber.State == LoadSpanState.Dirty) 
				{				
					DataAccessService.AddParameter("@SerialNumber", DataDefinitionsBase.SerialNumberColumn, asset.SerialNumber);
					
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.SerialNumberColumn.ColumnName, " = @SerialNumber,");
				}							
				#endregion

				#region PurchaseDate
				if (asset.LoadSpan.PurchaseDate.State == LoadSpanState.Dirty) 
				{				
					// DateTime.MinValue is written as NULL, as in Insert, so clearing a date on
					// the entity clears it in the table.
					if (asset.PurchaseDate == DateTime.MinValue)
						DataAccessService.AddParameter("@PurchaseDate", DataDefinitionsBase.PurchaseDateColumn, DBNull.Value);
					else
						DataAccessService.AddParameter("@PurchaseDate", DataDefinitionsBase.PurchaseDateColumn, asset.PurchaseDate);
					
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.PurchaseDateColumn.ColumnName, " = @PurchaseDate,");
				}							
				#endregion

				#region WarrantyEndDate
				if (asset.LoadSpan.WarrantyEndDate.State == LoadSpanState.Dirty) 
				{				
					if (asset.WarrantyEndDate == DateTime.MinValue)
						DataAccessService.AddParameter("@WarrantyEndDate", DataDefinitionsBase.WarrantyEndDateColumn, DBNull.Value);
					else
						DataAccessService.AddParameter("@WarrantyEndDate", DataDefinitionsBase.WarrantyEndDateColumn, asset.WarrantyEndDate);
					
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.WarrantyEndDateColumn.ColumnName, " = @WarrantyEndDate,");
				}							
				#endregion

				#region MaintenanceEndDate
				if (asset.LoadSpan.MaintenanceEndDate.State == LoadSpanState.Dirty) 
				{				
					if (asset.MaintenanceEndDate == DateTime.MinValue)
						DataAccessService.AddParameter("@MaintenanceEndDate", DataDefinitionsBase.MaintenanceEndDateColumn, DBNull.Value);
					else
						DataAccessService.AddParameter("@MaintenanceEndDate", DataDefinitionsBase.MaintenanceEndDateColumn, asset.MaintenanceEndDate);
					
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.MaintenanceEndDateColumn.ColumnName, " = @MaintenanceEndDate,");
				}							
				#endregion

				#region Comments
				if (asset.LoadSpan.Comments.State == LoadSpanState.Dirty) 
				{				
					DataAccessService.AddParameter("@Comments", DataDefinitionsBase.CommentsColumn, asset.Comments);
					
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.CommentsColumn.ColumnName, " = @Comments,");
				}							
				#endregion

				#region PendingDeletion
				if (asset.LoadSpan.PendingDeletion.State == LoadSpanState.Dirty) 
				{									
					DataAccessService.AddParameter("@PendingDeletion", DataDefinitionsBase.PendingDeletionColumn, asset.PendingDeletion);
					
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.PendingDeletionColumn.ColumnName, " = @PendingDeletion,");
				}							
				#endregion

				#region SynchronizationKey
				if (asset.LoadSpan.SynchronizationKey.State == LoadSpanState.Dirty) 
				{				
					DataAccessService.AddParameter("@SynchronizationKey", DataDefinitionsBase.SynchronizationKeyColumn, asset.SynchronizationKey);
					
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.SynchronizationKeyColumn.ColumnName, " = @SynchronizationKey,");
				}							
				#endregion

				#region UnitCount
				if (asset.LoadSpan.UnitCount.State == LoadSpanState.Dirty) 
				{									
					DataAccessService.AddParameter("@UnitCount", DataDefinitionsBase.UnitCountColumn, asset.UnitCount);
					
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.UnitCountColumn.ColumnName, " = @UnitCount,");
				}							
				#endregion

				#region UnitLabel
				if (asset.LoadSpan.UnitLabel.State == LoadSpanState.Dirty) 
				{				
					DataAccessService.AddParameter("@UnitLabel", DataDefinitionsBase.UnitLabelColumn, asset.UnitLabel);
					
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.UnitLabelColumn.ColumnName, " = @UnitLabel,");
				}							
				#endregion

				#region ItemCostPrice
				if (asset.LoadSpan.ItemCostPrice.State == LoadSpanState.Dirty) 
				{									
					DataAccessService.AddParameter("@ItemCostPrice", DataDefinitionsBase.ItemCostPriceColumn, asset.ItemCostPrice);
					
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.ItemCostPriceColumn.ColumnName, " = @ItemCostPrice,");
				}							
				#endregion

				#region ItemListPrice
				if (asset.LoadSpan.ItemListPrice.State == LoadSpanState.Dirty) 
				{									
					DataAccessService.AddParameter("@ItemListPrice", DataDefinitionsBase.ItemListPriceColumn, asset.ItemListPrice);
					
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.ItemListPriceColumn.ColumnName, " = @ItemListPrice,");
				}							
				#endregion

				#region LowUnitCountNotifSent
				if (asset.LoadSpan.LowUnitCountNotifSent.State == LoadSpanState.Dirty) 
				{									
					DataAccessService.AddParameter("@LowUnitCountNotifSent", DataDefinitionsBase.LowUnitCountNotifSentColumn, asset.LowUnitCountNotifSent);
					
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.LowUnitCountNotifSentColumn.ColumnName, " = @LowUnitCountNotifSent,");
				}							
				#endregion

				#region Source
				if (asset.LoadSpan.Source.State == LoadSpanState.Dirty) 
				{									
					// The enum is written by its integer value, matching the cast that Insert
					// uses.
					DataAccessService.AddParameter("@Source", DataDefinitionsBase.SourceColumn, ((int)asset.Source));
					
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.SourceColumn.ColumnName, " = @Source,");
				}							
				#endregion

				#region AssociatedConfigurationItem
				if (asset.LoadSpan.AssociatedConfigurationItem.State == LoadSpanState.Dirty)
				{
					// Here IsNew is read straight from the related entity with no null test, so a
					// related entity marked dirty must not be null at this point; a new, unsaved
					// one is written as NULL.
					if (asset.AssociatedConfigurationItem.IsNew)
						DataAccessService.AddParameter("@AssociatedConfigurationItemIdentifier", global::Fenvolia.cSupport.Providers.Generated.AssetProviderBase.DataDefinitionsBase.AssociatedConfigurationItemIdentifierColumn, DBNull.Value);
					else
						DataAccessService.AddParameter("@AssociatedConfigurationItemIdentifier", global::Fenvolia.cSupport.Providers.Generated.AssetProviderBase.DataDefinitionsBase.AssociatedConfigurationItemIdentifierColumn, asset.AssociatedConfigurationItem.Identifier);
						
					updateStatement.AppendFormat("[{0}]{1}", global::Fenvolia.cSupport.Providers.Generated.AssetProviderBase.DataDefinitionsBase.AssociatedConfigurationItemIdentifierColumn.ColumnName, " = @AssociatedConfigurationItemIdentifier,");
				}						
				#endregion
					
				#region Type
				if (asset.LoadSpan.Type.State == LoadSpanState.Dirty) 
				{
					if (asset.Type.IsNew)
						DataAccessService.AddParameter("@TypeIdentifier", global::Fenvolia.cSupport.Providers.Generated.AssetProviderBase.DataDefinitionsBase.TypeIdentifierColumn, DBNull.Value);
					else
						DataAccessService.AddParameter("@TypeIdentifier", global::Fenvolia.cSupport.Providers.Generated.AssetProviderBase.DataDefinitionsBase.TypeIdentifierColumn, asset.Type.Identifier);
					
					updateStatement.AppendFormat("[{0}]{1}", global::Fenvolia.cSupport.Providers.Generated.AssetProviderBase.DataDefinitionsBase.TypeIdentifierColumn.ColumnName, " = @TypeIdentifier,");
				}							
				#endregion
					
				#region RDBIntegrationDefinition
				if (asset.LoadSpan.RDBIntegrationDefinition.State == LoadSpanState.Dirty) 
				{
					if (asset.RDBIntegrationDefinition.IsNew)
						DataAccessService.AddParameter("@RDBIntegrationDefinitionIdentifier", global::Fenvolia.cSupport.Providers.Generated.AssetProviderBase.DataDefinitionsBase.RDBIntegrationDefinitionIdentifierColumn, DBNull.Value);
					else
						DataAccessService.AddParameter("@RDBIntegrationDefinitionIdentifier", global::Fenvolia.cSupport.Providers.Generated.AssetProviderBase.DataDefinitionsBase.RDBIntegrationDefinitionIdentifierColumn, asset.RDBIntegrationDefinition.Identifier);
					
					updateStatement.AppendFormat("[{0}]{1}", global::Fenvolia.cSupport.Providers.Generated.AssetProviderBase.DataDefinitionsBase.RDBIntegrationDefinitionIdentifierColumn.ColumnName, " = @RDBIntegrationDefinitionIdentifier,");
				}							
				#endregion
					
				// Strips the trailing comma. With only Name and UnitCount dirty the text becomes
				// "UPDATE ASSET SET [name column] = @Name,[unit count column] = @UnitCount" before
				// the WHERE clause. Because IsBaseDirty was true, at least one SET item is assumed
				// to be present here.
				updateStatement.Remove(updateStatement.Length - 1, 1);
				// Limits the UPDATE to the single row whose primary key equals the entity's
				// Identifier.
				updateStatement.Append(" WHERE ID = @identifier");

				// The key parameter is added after the SET parameters; the order does not matter
				// because they are bound by name.
				DataAccessService.AddParameter("@identifier", global::Fenvolia.cSupport.Providers.Generated.AssetProviderBase.DataDefinitionsBase.IdentifierColumn, asset.Identifier);

				// The UPDATE affects zero rows if no row has this ID; no row count is read back,
				// so that case raises no error here.
				DataAccessService.Execute(CommandType.Text, updateStatement.ToString());
			}
			catch (SqlException sqlException)
			{
				// The same once-only deadlock retry as Insert; every other SqlException is
				// rethrown.
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish("A SQL deadlock or connection error occurred. The update statment will be executed one more time." + Environment.NewLine + ExceptionManager.BuildMessage(sqlException), LogEntryLevel.Informational);
					DataAccessService.ClearParameters();
					// The retried call runs with reTryOnSqlException false; nothing follows the
					// catch block except the finally, so no explicit return is needed.
					this.Update(asset, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				// Runs on every exit path, leaving the shared parameter set empty for the next
				// command.
				DataAccessService.ClearParameters();
			}
		}	
		#endregion		
		
        #region Load
		protected Asset Load(global::Fenvolia.cSupport.Entities.Generated.AssetBase asset)
		{
			ValidateEntity(asset, "asset");

			EntityQuery entityQuery = new EntityQuery();

			// Produces "ASSET.ID = @identifier"; the value itself is sent as a parameter, not
			// spliced into the text.
			entityQuery.CustomWhereCondition = string.Format("{0}.{1} = @identifier", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);
			
			try
			{
				// Must be added before the reader is opened, because GetReader executes the SELECT
				// that refers to @identifier.
				DataAccessService.AddParameter("@identifier", global::Fenvolia.cSupport.Providers.Generated.AssetProviderBase.DataDefinitionsBase.IdentifierColumn, asset.Identifier);

				// The inner Load does not clear parameters, so @identifier is still present if
				// that method retries after a deadlock.
				return this.Load(asset, entityQuery);
			}
			finally
			{
				// Clears @identifier after the load has succeeded or failed, so it does not leak
				// into the next command on the shared service.
				DataAccessService.ClearParameters();
			}
		}
		
		/// <summary>
		/// Runs the query-based load into an existing entity with the single deadlock retry turned
		/// on.
		/// </summary>
		protected Asset Load(global::Fenvolia.cSupport.Entities.Generated.AssetBase asset, EntityQuery entityQuery)
		{
			return this.Load(asset, entityQuery, true);
		}

		/// <summary>
		/// Opens a reader for the entity's own load span and query and fills the entity from the
		/// first row. An empty result throws EntryNotFoundException carrying the identifier; later
		/// rows, if any, are ignored.
		/// </summary>
		private Asset Load(global::Fenvolia.cSupport.Entities.Generated.AssetBase asset, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateEntity(asset, "asset");
			
			IDataReader reader = null;

			try
			{
				// Uses the entity's load span, so only the columns that span asks for, and that
				// are not dirty, are selected.
				reader = this.GetReader(asset.LoadSpan, entityQuery);

				// LoadFromReader reads from the row the reader is positioned on, so Read() must
				// succeed first.
				if (reader != null && reader.Read())
					return this.LoadFromReader((Asset)asset, reader);
				else
				{
					// No matching row is treated as an error, unlike the load-span overload below,
					// which returns null.
					EntryNotFoundException ex = new EntryNotFoundException("No entry was found for the supplied Identifier.");
					// Stores the identifier as text under "Identifier" in the exception's
					// AdditionalInformation, so whoever handles the exception can tell which key
					// was missing.
					ex.AdditionalInformation.Add("Identifier", asset.Identifier.ToString());
					throw ex;
				}
			}
			catch (SqlException sqlException)
			{
				// On the first deadlock the select is rerun once; parameters the caller added are
				// left in place for the rerun because this method does not clear them.
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish("A SQL deadlock or connection error occurred. The select statment will be executed one more time." + Environment.NewLine + ExceptionManager.BuildMessage(sqlException), LogEntryLevel.Informational);

					// Closes the reader from the failed attempt before the rerun opens a new one.
					if (reader != null)
						reader.Close();

					return this.Load(asset, entityQuery, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				// Closes the reader on every exit path, including after LoadFromReader has
				// returned the entity.
				if (reader != null)
					reader.Close();
			}
		}
		
		/// <summary>
		/// Loads the first row matched by a free-form query into a new Asset, with the single
		/// deadlock retry turned on.
		/// </summary>
		protected Asset Load(AssetLoadSpan loadSpan, EntityQuery entityQuery)
		{          
			return this.Load(loadSpan, entityQuery, true);
		}

		/// <summary>
		/// Selects with the given span and query and builds a new Asset from the first row, taking
		/// its Identifier from the ID column (0 if that value is missing). Returns null when no row
		/// matches, unlike the entity-based Load, which throws.
		/// </summary>
		private Asset Load(AssetLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
            
			try
			{
				reader = this.GetReader(loadSpan, entityQuery);

				// The new Asset gets the row's ID and the caller's loadSpan, and LoadFromReader
				// then copies in the remaining requested columns.
				if (reader != null && reader.Read())
					return this.LoadFromReader(new Asset(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan), reader);
				else
					return null;
			}
			catch (SqlException sqlException)
			{
				// Same once-only deadlock retry as the entity-based overload.
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish("A SQL deadlock or connection error occurred. The select statment will be executed one more time." + Environment.NewLine + ExceptionManager.BuildMessage(sqlException), LogEntryLevel.Informational);

					if (reader != null)
						reader.Close();

					return this.Load(loadSpan, entityQuery, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				// Closes the reader whether a row was found, none was, or an exception was
				// rethrown.
				if (reader != null)
					reader.Close();
			}
		}
		#endregion
        
        #region LoadCollection
		/// <summary>
		/// Uses the query's SqlTimeout as the command timeout, or 30 when no query is given.
		/// </summary>
		protected virtual AssetCollection LoadCollection(AssetLoadSpan loadSpan, EntityQuery entityQuery)
		{
			if (entityQuery != null)
				return this.LoadCollection(loadSpan, entityQuery, entityQuery.SqlTimeout);
			else
				return this.LoadCollection(loadSpan, entityQuery, 30);
		}

		/// <summary>
		/// Passes the explicit timeout on with the single deadlock retry turned on.
		/// </summary>
		protected virtual AssetCollection LoadCollection(AssetLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			return this.LoadCollection(loadSpan, entityQuery, commandTimeout, true);
		}

        /// <summary>
        /// Reads every row the query returns into a new AssetCollection, building one Asset per row
        /// from its ID and the given load span. An empty result returns an empty collection, never
        /// null.
        /// </summary>
        private AssetCollection LoadCollection(AssetLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
            
			IDataReader reader = null;
			// Created before the try block so that the same empty collection can be returned when
			// the reader has no rows.
			AssetCollection collection = new AssetCollection();

			try
			{
				// The timeout goes into the Execute call inside GetReader, so a long paged or
				// joined query can be given more time than the default.
				reader = this.GetReader(loadSpan, entityQuery, commandTimeout);

				if (reader != null && reader.Read())
				{
					// IsLoading is true while the rows are being added and set false once the last
					// one is in; it stays false when no row is read.
					collection.IsLoading = true;

					Asset entity = null;

					// A do-while is used because the first Read() has already moved to a row; a
					// plain while loop would skip the first row.
					do
               { 
						// Each row gets its own Asset, while the same loadSpan argument is passed
						// to every constructor call.
						entity = new Asset(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan);

						collection.Add(this.LoadFromReader(entity, reader));

					} while (reader.Read());

					collection.IsLoading = false;
				}

				// Returned whether or not any row was read, so callers can iterate the result
				// without a null check.
				return collection;
			}
			catch (SqlException sqlException)
			{
				// On the first deadlock the reader is closed and the whole query runs again once;
				// rows added in the failed attempt belong to a collection that is thrown away.
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish("A SQL deadlock or connection error occurred. The select statment will be executed one more time." + Environment.NewLine + ExceptionManager.BuildMessage(sqlException), LogEntryLevel.Informational);

					if (reader != null)
						reader.Close();

					return this.LoadCollection(loadSpan, entityQuery, commandTimeout, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				if (reader != null)
					reader.Close();
			}
		}

		/// <summary>
		/// Counts assets matching a query, using the query's SqlTimeout or 30 when no query is
		/// given; includePendingDeletion false leaves out rows whose PENDING_DELETION is 1.
		/// </summary>
		internal int GetCollectionCount(EntityQuery entityQuery, bool includePendingDeletion)
		{
			if (entityQuery != null)
				return this.GetCollectionCount(entityQuery, includePendingDeletion, entityQuery.SqlTimeout);
			else
				return this.GetCollectionCount(entityQuery, includePendingDeletion, 30);
		}

		/// <summary>
		/// Passes the explicit timeout on with the single deadlock retry turned on.
		/// </summary>
		internal int GetCollectionCount(EntityQuery entityQuery, bool includePendingDeletion, int commandTimeout)
		{
			return this.GetCollectionCount(entityQuery, includePendingDeletion, commandTimeout, true);
		}

		/// <summary>
		/// Builds "SELECT COUNT(ASSET.ID) FROM ASSET" plus any joins and WHERE text from the query,
		/// runs it as a scalar and casts the result to int. A deadlock on the first attempt reruns
		/// the method once.
		/// </summary>
		private int GetCollectionCount(EntityQuery entityQuery, bool includePendingDeletion, int commandTimeout, bool reTryOnSqlException)
		{
			StringBuilder sqlStatement = new StringBuilder();

			// Counts ASSET.ID; as the primary key it has no NULLs, so this equals the number of
			// matching rows.
			sqlStatement.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);
			// The pending-deletion filter goes to one of two places depending on whether a query
			// object exists to carry the WHERE text.
			if (!includePendingDeletion)
			{
				if (entityQuery != null)
				{
					// The filter is written into the caller's EntityQuery object, so its
					// CustomWhereCondition still holds the added text after this method returns.
					// The retry below receives the same object and appends the filter again.
					if (string.IsNullOrEmpty(entityQuery.CustomWhereCondition))
						entityQuery.CustomWhereCondition = string.Format(" {0}.{1} != 1 ", DataDefinitionsBase.Table, DataDefinitionsBase.PendingDeletion);
					else
						entityQuery.CustomWhereCondition += string.Format(" AND {0}.{1} != 1 ", DataDefinitionsBase.Table, DataDefinitionsBase.PendingDeletion);
				}
				else
					sqlStatement.AppendFormat(" WHERE {0}.{1} != 1 ", DataDefinitionsBase.Table, DataDefinitionsBase.PendingDeletion);
			}
			// Joins come before the WHERE text, so conditions on related-entity columns can use
			// the aliases that AddJoinsForPropertyName creates.
			if (entityQuery != null)
			{
				sqlStatement.Append(entityQuery.GetJoinStatement(DataDefinitionsBase.AddJoinsForPropertyName));
				sqlStatement.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
			}

			try
			{
				// ExecuteScalar returns the single COUNT value; the statement is plain SQL text
				// built above, and this path adds no parameters of its own.
				return (int)DataAccessService.ExecuteScalar(CommandType.Text, sqlStatement.ToString(), commandTimeout);
			}
			catch (SqlException sqlException)
			{
				// Retries once on deadlock with the same query object and timeout; other
				// SqlExceptions are rethrown.
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish("A SQL deadlock or connection error occurred. The select statment will be executed one more time." + Environment.NewLine + ExceptionManager.BuildMessage(sqlException), LogEntryLevel.Informational);

					return this.GetCollectionCount(entityQuery, includePendingDeletion, commandTimeout, false);
				}
				else
				{
					throw;
				}
			}
		}
		#endregion		

		#region GetReader
		/// <summary>
		/// Opens a reader with a 30 command timeout for callers that do not supply one.
		/// </summary>
		protected IDataReader GetReader(AssetLoadSpan loadSpan, EntityQuery entityQuery)
		{
			return GetReader(loadSpan, entityQuery, 30);
		}
		/// <summary>
		/// Turns the span and query into SELECT text and runs it; the caller owns the returned
		/// reader and must close it, as every caller here does in a finally block.
		/// </summary>
		protected IDataReader GetReader(AssetLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
                       //Validate supplied values
			ValidateLoadSpan(loadSpan, "loadSpan");
            
			IDataReader reader = null;
				
			// Both the column list and the paging wrapper come from GetSelectStatement, so any
			// change to what is selected belongs there.
			string selectStatement = this.GetSelectStatement(loadSpan, entityQuery);

			// Any parameters the SELECT text names, such as @identifier, must already have been
			// added to DataAccessService before this call.
			DataAccessService.Execute(CommandType.Text, selectStatement, out reader, commandTimeout);
			
			return reader;
		}
		#endregion
        
        #region LoadFromReader

		/// <summary>
		/// Copies the columns of the reader's current row into the entity for every property the
		/// load span asks for and that is not dirty, so values changed in memory and not yet saved
		/// are never overwritten by database values. Returns the same entity it was given.
		/// </summary>
		protected Asset LoadFromReader(Asset asset, IDataReader reader)
		{
			ValidateEntity(asset, "asset");

			// When the span does not ask for properties, the entity is returned as it is, carrying
			// only the identifier it was built with.
			if (asset.LoadSpan.LoadProperties)
			{
				// The property assignments below happen between SetLoadingStatus(true) and
				// SetLoadingStatus(false).
				asset.SetLoadingStatus(true);
								
				#region Guid
				// This Load-and-not-Dirty test matches the one in GetColumnsToSelect, so every
				// column read here was put into the SELECT; the two must change together.
				if (asset.LoadSpan.Guid.Load && asset.LoadSpan.Guid.State != LoadSpanState.Dirty) 
				{
					asset.Guid = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Guid, Guid.Empty);
				}
				#endregion

				#region Name
				if (asset.LoadSpan.Name.Load && asset.LoadSpan.Name.State != LoadSpanState.Dirty) 
				{
					// The third argument is the default handed to GetValueFromReader; for string
					// columns it is string.Empty.
					asset.Name = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Name, string.Empty);
				}
				#endregion

				#region InventoryAssetID
				if (asset.LoadSpan.InventoryAssetID.Load && asset.LoadSpan.InventoryAssetID.State != LoadSpanState.Dirty) 
				{
					asset.InventoryAssetID = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.InventoryAssetID, 0);
				}
				#endregion

				#region Manufacturer
				if (asset.LoadSpan.Manufacturer.Load && asset.LoadSpan.Manufacturer.State != LoadSpanState.Dirty) 
				{
					asset.Manufacturer = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Manufacturer, string.Empty);
				}
				#endregion

				#region Model
				if (asset.LoadSpan.Model.Load && asset.LoadSpan.Model.State != LoadSpanState.Dirty) 
				{
					asset.Model = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Model, string.Empty);
				}
				#endregion

				#region Location
				if (asset.LoadSpan.Location.Load && asset.LoadSpan.Location.State != LoadSpanState.Dirty) 
				{
					asset.Location = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Location, string.Empty);
				}
				#endregion

				#region TagNumber
				if (asset.LoadSpan.TagNumber.Load && asset.LoadSpan.TagNumber.State != LoadSpanState.Dirty) 
				{
					asset.TagNumber = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.TagNumber, string.Empty);
				}
				#endregion

				#region SerialNumber
				if (asset.LoadSpan.SerialNumber.Load && asset.LoadSpan.SerialNumber.State != LoadSpanState.Dirty) 
				{
					asset.SerialNumber = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.SerialNumber, string.Empty);
				}
				#endregion

				#region PurchaseDate
				if (asset.LoadSpan.PurchaseDate.Load && asset.LoadSpan.PurchaseDate.State != LoadSpanState.Dirty) 
				{
					// DateTime.MinValue here pairs with Insert and Update, which write MinValue as
					// NULL, so a NULL date comes back as MinValue.
					asset.PurchaseDate = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.PurchaseDate, DateTime.MinValue);
				}
				#endregion

				#region WarrantyEndDate
				if (asset.LoadSpan.WarrantyEndDate.Load && asset.LoadSpan.WarrantyEndDate.State != LoadSpanState.Dirty) 
				{
					asset.WarrantyEndDate = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.WarrantyEndDate, DateTime.MinValue);
				}
				#endregion

				#region MaintenanceEndDate
				if (asset.LoadSpan.MaintenanceEndDate.Load && asset.LoadSpan.MaintenanceEndDate.State != LoadSpanState.Dirty) 
				{
					asset.MaintenanceEndDate = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.MaintenanceEndDate, DateTime.MinValue);
				}
				#endregion

				#region Comments
				if (asset.LoadSpan.Comments.Load && asset.LoadSpan.Comments.State != LoadSpanState.Dirty) 
				{
					asset.Comments = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Comments, string.Empty);
				}
				#endregion

				#region PendingDeletion
				if (asset.LoadSpan.PendingDeletion.Load && asset.LoadSpan.PendingDeletion.State != LoadSpanState.Dirty) 
				{
					asset.PendingDeletion = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.PendingDeletion, false);
				}
				#endregion

				#region SynchronizationKey
				if (asset.LoadSpan.SynchronizationKey.Load && asset.LoadSpan.SynchronizationKey.State != LoadSpanState.Dirty) 
				{
					asset.SynchronizationKey = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.SynchronizationKey, string.Empty);
				}
				#endregion

				#region UnitCount
				if (asset.LoadSpan.UnitCount.Load && asset.LoadSpan.UnitCount.State != LoadSpanState.Dirty) 
				{
					// Decimal columns use 0.0M as their default.
					asset.UnitCount = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.UnitCount, 0.0M);
				}
				#endregion

				#region UnitLabel
				if (asset.LoadSpan.UnitLabel.Load && asset.LoadSpan.UnitLabel.State != LoadSpanState.Dirty) 
				{
					asset.UnitLabel = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.UnitLabel, string.Empty);
				}
				#endregion

				#region ItemCostPrice
				if (asset.LoadSpan.ItemCostPrice.Load && asset.LoadSpan.ItemCostPrice.State != LoadSpanState.Dirty) 
				{
					asset.ItemCostPrice = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.ItemCostPrice, 0.0M);
				}
				#endregion

				#region ItemListPrice
				if (asset.LoadSpan.ItemListPrice.Load && asset.LoadSpan.ItemListPrice.State != LoadSpanState.Dirty) 
				{
					asset.ItemListPrice = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.ItemListPrice, 0.0M);
				}
				#endregion

				#region LowUnitCountNotifSent
				if (asset.LoadSpan.LowUnitCountNotifSent.Load && asset.LoadSpan.LowUnitCountNotifSent.State != LoadSpanState.Dirty) 
				{
					asset.LowUnitCountNotifSent = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.LowUnitCountNotifSent, false);
				}
				#endregion

				#region Source
				if (asset.LoadSpan.Source.Load && asset.LoadSpan.Source.State != LoadSpanState.Dirty) 
				{
					// The integer column is cast back to AssetSource; -1 is the default passed for
					// this column and is not checked against the enum's defined values.
					asset.Source = (AssetSource)DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Source, -1);
				}
				#endregion

				// Holds the foreign-key value for each of the three related entities in turn; each
				// block overwrites it before use.
				int identifier = 0;

				#region AssociatedConfigurationItem
				// Related entities are not loaded here; only the foreign-key column is read, and
				// the related object is rebuilt from it when needed.
				if (asset.LoadSpan.AssociatedConfigurationItem.Load && asset.LoadSpan.AssociatedConfigurationItem.State != LoadSpanState.Dirty) 
				{
					identifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.AssociatedConfigurationItemIdentifier, 0);
					// A key greater than 0 points at a related row; 0 or less means there is none.
					if (identifier > 0)
					{
						// Keeps the current object when it already has this key and replaces it
						// only when the key differs; a column value of 9 with a current Identifier
						// of 7 gives a new ConfigurationItem(9), while 7 and 7 leave the object
						// untouched.
						if (identifier != asset.AssociatedConfigurationItem.Identifier)
							asset.AssociatedConfigurationItem = new global::Fenvolia.cSupport.Entities.ConfigurationItem(identifier);
					}
					else
					{
						// With no stored key, the property gets a fresh ConfigurationItem built
						// with no identifier; Insert and Update write a related entity whose IsNew
						// is true as NULL.
						asset.AssociatedConfigurationItem = new global::Fenvolia.cSupport.Entities.ConfigurationItem();
					}
				}
				#endregion
						
				#region Type
				if (asset.LoadSpan.Type.Load && asset.LoadSpan.Type.State != LoadSpanState.Dirty) 
				{
					identifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.TypeIdentifier, 0);
					if (identifier > 0)
					{
						// Same keep-or-replace rule as above: a differing key produces a new
						// AssetType carrying only that identifier.
						if (identifier != asset.Type.Identifier)
							asset.Type = new global::Fenvolia.cSupport.Entities.AssetType(identifier);
					}
					else
					{
						asset.Type = new global::Fenvolia.cSupport.Entities.AssetType();
					}
				}
				#endregion
						
				#region RDBIntegrationDefinition
				if (asset.LoadSpan.RDBIntegrationDefinition.Load && asset.LoadSpan.RDBIntegrationDefinition.State != LoadSpanState.Dirty) 
				{
					identifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.RDBIntegrationDefinitionIdentifier, 0);
					if (identifier > 0)
					{
						// Same keep-or-replace rule, applied to the AssetRDBIntegrationDefinition
						// reference.
						if (identifier != asset.RDBIntegrationDefinition.Identifier)
							asset.RDBIntegrationDefinition = new global::Fenvolia.cSupport.Entities.AssetRDBIntegrationDefinition(identifier);
					}
					else
					{
						asset.RDBIntegrationDefinition = new global::Fenvolia.cSupport.Entities.AssetRDBIntegrationDefinition();
					}
				}
				#endregion
						
				// Clears the loading status set before the first assignment.
				asset.SetLoadingStatus(false);
			}

			// Returns the object it was given, so callers such as LoadCollection can add the
			// result directly.
			return asset;
		}
		#endregion
        
        #region GetSelectStatement

		/// <summary>
		/// Builds the full SELECT for a span and optional query: the chosen columns, then FROM
		/// ASSET, joins and WHERE text from the query, then either ORDER BY or, when paging is on,
		/// a ROW_NUMBER wrapper that keeps only one page of rows.
		/// </summary>
		protected string GetSelectStatement(AssetLoadSpan loadSpan, EntityQuery entityQuery)
		{
            //Validate supplied values
			ValidateLoadSpan(loadSpan, "loadSpan");

            StringBuilder selectStatement = new StringBuilder("SELECT ");

			// Stored in a variable because the paging wrapper repeats the same column list in its
			// outer SELECT.
			string columnsToSelect = this.GetColumnsToSelect(loadSpan);

			selectStatement.Append(columnsToSelect);

			// Paging adds a RowNum column numbered in the sort order, or in ID order when no sort
			// expression is given, so rows get stable page positions.
			if (entityQuery != null && entityQuery.EnablePaging)
			{
				selectStatement.Append(", ROW_NUMBER() OVER(ORDER BY ");

				// ASSET.ID as the fallback order gives every row a distinct, repeatable RowNum.
				if (string.IsNullOrEmpty(entityQuery.SortExpression))
					selectStatement.Append(string.Format("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier));
				else
					selectStatement.Append(entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));

				selectStatement.Append(") as RowNum");
			}

			// Every column in the list is qualified with ASSET, so it resolves against this FROM.
			selectStatement.AppendFormat(" FROM {0} ", DataDefinitionsBase.Table);

			// GetJoinStatement and GetResolvedWhereClause receive this provider's name-mapping
			// callbacks, which turn property names into ASSET columns or into columns of the
			// joined tables.
			if (entityQuery != null)
			{
				selectStatement.Append(entityQuery.GetJoinStatement(DataDefinitionsBase.AddJoinsForPropertyName));
				selectStatement.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
			}

			// ORDER BY is left out of the inner query when paging, because the row order then
			// comes from ROW_NUMBER and the outer ORDER BY RowNum.
			if (entityQuery != null && !string.IsNullOrEmpty(entityQuery.SortExpression) && !entityQuery.EnablePaging)
				selectStatement.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
			
			if (entityQuery != null && entityQuery.EnablePaging)
			{
				// Wraps the query as a derived table. Because the derived table is aliased with
				// the same name, ASSET, the outer column list's ASSET. qualifiers still resolve.
				selectStatement.Insert(0, string.Format("SELECT {0} FROM (", columnsToSelect));

				// RowNum starts at 1 while StartRowIndex starts at 0, hence the +1; with
				// StartRowIndex 20 and MaximumRows 10 the filter is "RowNum BETWEEN 21 AND 30",
				// which returns rows 21 to 30 in order.
				selectStatement.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum",
					DataDefinitionsBase.Table,
					(entityQuery.StartRowIndex + 1).ToString(),
				    (entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
			}

            return selectStatement.ToString();
		}

		/// <summary>
		/// Returns a comma-separated list of ASSET-qualified columns: the ID column first, then
		/// each column whose property the span loads and has not marked dirty.
		/// </summary>
		protected string GetColumnsToSelect(AssetLoadSpan loadSpan)
		{
			StringBuilder columnNames = new StringBuilder();

			// The ID column is added in every case because every reader path builds or matches the
			// Asset from it.
			columnNames.AppendFormat("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);
			#region Guid
			// Non-key columns are bracketed, and each entry starts with ", " because ID is already
			// present as the first item.
			if (loadSpan.Guid.Load && loadSpan.Guid.State != LoadSpanState.Dirty)
			{
				columnNames.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Guid);
			}
			#endregion
			#region Name
			if (loadSpan.Name.Load && loadSpan.Name.State != LoadSpanState.Dirty)
			{
				columnNames.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Name);
			}
			#endregion
			#region InventoryAssetID
			if (loadSpan.InventoryAssetID.Load && loadSpan.InventoryAssetID.State != LoadSpanState.Dirty)
			{
				columnNames.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.InventoryAssetID);
			}
			#endregion
			#region Manufacturer
			if (loadSpan.Manufacturer.Load && loadSpan.Manufacturer.State != LoadSpanState.Dirty)
			{
				columnNames.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Manufacturer);
			}
			#endregion
			#region Model
			if (loadSpan.Model.Load && loadSpan.Model.State != LoadSpanState.Dirty)
			{
				columnNames.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Model);
			}
			#endregion
			#region Location
			if (loadSpan.Location.Load && loadSpan.Location.State != LoadSpanState.Dirty)
			{
				columnNames.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Location);
			}
			#endregion
			#region TagNumber
			if (loadSpan.TagNumber.Load && loadSpan.TagNumber.State != LoadSpanState.Dirty)
			{
				columnNames.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.TagNumber);
			}
			#endregion
			#region SerialNumber
			if (loadSpan.SerialNumber.Load && loadSpan.SerialNumber.State != LoadSpanState.Dirty)
			{
				columnNames.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.SerialNumber);
			}
			#endregion
			#region PurchaseDate
			if (loadSpan.PurchaseDate.Load && loadSpan.PurchaseDate.State != LoadSpanState.Dirty)
			{
				columnNames.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.PurchaseDate);
			}
			#endregion
			#region WarrantyEndDate
			if (loadSpan.WarrantyEndDate.Load && loadSpan.WarrantyEndDate.State != LoadSpanState.Dirty)
			{
				columnNames.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.WarrantyEndDate);
			}
			#endregion
			#region MaintenanceEndDate
			if (loadSpan.MaintenanceEndDate.Load && loadSpan.MaintenanceEndDate.State != LoadSpanState.Dirty)
			{
				columnNames.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.MaintenanceEndDate);
			}
			#endregion
			#region Comments
			if (loadSpan.Comments.Load && loadSpan.Comments.State != LoadSpanState.Dirty)
			{
				columnNames.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Comments);
			}
			#endregion
			#region PendingDeletion
			if (loadSpan.PendingDeletion.Load && loadSpan.PendingDeletion.State != LoadSpanState.Dirty)
			{
				columnNames.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.PendingDeletion);
			}
			#endregion
			#region SynchronizationKey
			if (loadSpan.SynchronizationKey.Load && loadSpan.SynchronizationKey.State != LoadSpanState.Dirty)
			{
				columnNames.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.SynchronizationKey);
			}
			#endregion
			#region UnitCount
			if (loadSpan.UnitCount.Load && loadSpan.UnitCount.State != LoadSpanState.Dirty)
			{
				columnNames.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.UnitCount);
			}
			#endregion
			#region UnitLabel
			if (loadSpan.UnitLabel.Load && loadSpan.UnitLabel.State != LoadSpanState.Dirty)
			{
				columnNames.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.UnitLabel);
			}
			#endregion
			#region ItemCostPrice
			if (loadSpan.ItemCostPrice.Load && loadSpan.ItemCostPrice.State != LoadSpanState.Dirty)
			{
				columnNames.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ItemCostPrice);
			}
			#endregion
			#region ItemListPrice
			if (loadSpan.ItemListPrice.Load && loadSpan.ItemListPrice.State != LoadSpanState.Dirty)
			{
				columnNames.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ItemListPrice);
			}
			#endregion
			#region LowUnitCountNotifSent
			if (loadSpan.LowUnitCountNotifSent.Load && loadSpan.LowUnitCountNotifSent.State != LoadSpanState.Dirty)
			{
				columnNames.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.LowUnitCountNotifSent);
			}
			#endregion
			#region Source
			if (loadSpan.Source.Load && loadSpan.Source.State != LoadSpanState.Dirty)
			{
				columnNames.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Source);
			}
			#endregion
			#region AssociatedConfigurationItem
			if (loadSpan.AssociatedConfigurationItem.Load && loadSpan.AssociatedConfigurationItem.State != LoadSpanState.Dirty)
			{
				// For the three relations the foreign-key column name comes from its ColumnInfo
				// rather than from a string constant; only the key is selected, not the related
				// row.
				columnNames.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, global::Fenvolia.cSupport.Providers.Generated.AssetProviderBase.DataDefinitionsBase.AssociatedConfigurationItemIdentifierColumn.ColumnName);
			}
			#endregion
					
			#region Type
			if (loadSpan.Type.Load && loadSpan.Type.State != LoadSpanState.Dirty)
			{
				columnNames.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, global::Fenvolia.cSupport.Providers.Generated.AssetProviderBase.DataDefinitionsBase.TypeIdentifierColumn.ColumnName);
			}
			#endregion
					
			#region RDBIntegrationDefinition
			if (loadSpan.RDBIntegrationDefinition.Load && loadSpan.RDBIntegrationDefinition.State != LoadSpanState.Dirty)
			{
				columnNames.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, global::Fenvolia.cSupport.Providers.Generated.AssetProviderBase.DataDefinitionsBase.RDBIntegrationDefinitionIdentifierColumn.ColumnName);
			}
			#endregion
					
			return columnNames.ToString();
		}	
		#endregion 

		#region GetDuplicateEntity
		/// <summary>
		/// Looks for a different asset whose Name equals this one's with letter case ignored and
		/// that is not pending deletion. It returns the first such row loaded with the given span,
		/// or null when the name is free.
		/// </summary>
		internal virtual Asset GetDuplicateEntity(Asset asset, AssetLoadSpan loadSpan) 
		{
			// The third argument here is the same false value that Insert passes to
			// ValidateEntity.
			ValidateEntity(asset, "asset", false);
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
            StringBuilder whereClause = new StringBuilder();

			#region Unique Keys
			// Excludes the asset itself, so an unchanged saved asset is not reported as its own
			// duplicate.
			whereClause.Append(DataDefinitionsBase.Identifier);
			whereClause.Append(" != @identifier ");
			#endregion         
			
			try 
			{
				// Parameters are added before GetReader executes the SELECT that names @identifier
				// and @Name.
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, asset.Identifier);
				DataAccessService.AddParameter("@Name", DataDefinitionsBase.NameColumn, asset.Name);
				// LOWER on both sides makes the match case-insensitive, so "Printer" and "PRINTER"
				// count as the same name.
				whereClause.Append(" AND LOWER(");
				whereClause.AppendFormat("[{0}]", DataDefinitionsBase.Name);
				whereClause.Append(") = LOWER(@Name)");
				// Column names in this condition are not prefixed with the table name, unlike the
				// conditions built elsewhere in this file. A full condition reads "ID !=
				// @identifier  AND LOWER([name column]) = LOWER(@Name) AND PENDING_DELETION != 1".
				whereClause.AppendFormat(" AND {0} != 1", DataDefinitionsBase.PendingDeletion);
                
                EntityQuery entityQuery = new EntityQuery();
                
                entityQuery.CustomWhereCondition = whereClause.ToString();
                
				// Uses the default 30 timeout; unlike the Load paths, this method has no deadlock
				// retry.
				reader = this.GetReader(loadSpan, entityQuery);

				// Only the first matching row is read; any further duplicates are not looked at.
				if (reader != null && reader.Read()) 
				{
					Asset entity = new Asset(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan);

					return this.LoadFromReader(entity, reader);
				} 
				else
				{
					// No matching row means no other live asset uses this name.
					return null;
				}
			}
			finally 
			{            
				// Parameters are cleared before the reader is closed; both happen on every exit
				// path.
				DataAccessService.ClearParameters();
				if (reader != null)
					reader.Close();
			}
		}	
		#endregion
        
        #region Data Definitions
		/// <summary>
		/// Holds the ASSET table name, its column names, the ColumnInfo parameter metadata for each
		/// column, and the static helpers that the EntityQuery methods call back into to map
		/// property names to columns and joins.
		/// </summary>
		internal class DataDefinitionsBase
		{
			#region Tables
			/// <summary>
			/// Used as the FROM table, as the column qualifier, and as the alias of the paging
			/// derived table.
			/// </summary>
			public const string Table = "ASSET";
			#endregion

			#region Columns
			/// <summary>
			/// Column-name constants used when building SQL text; the foreign-key names are also
			/// used to form the aliases of joined tables.
			/// </summary>
			public const string Identifier = "ID";
			public const string Guid = "GUID";
			public const string Name = "NAME";
			public const string InventoryAssetID = "ID_INVENTORY_ASSET";
			public const string Manufacturer = "MFG";
			public const string Model = "MODEL";
			public const string Location = "LOCATION";
			public const string TagNumber = "TAG_NUMBER";
			public const string SerialNumber = "SERIAL_NUMBER";
			public const string PurchaseDate = "DT_PURCHASE";
			public const string WarrantyEndDate = "DT_WAR_END";
			public const string MaintenanceEndDate = "DT_MAINT_END";
			public const string Comments = "COMMENTS";
			public const string PendingDeletion = "PENDING_DELETION";
			public const string SynchronizationKey = "SYNC_KEY";
			public const string UnitCount = "UNIT_COUNT";
			public const string UnitLabel = "UNIT_LABEL";
			public const string ItemCostPrice = "ITEM_COST_PRICE";
			public const string ItemListPrice = "ITEM_LIST_PRICE";
			public const string LowUnitCountNotifSent = "LOW_UNIT_COUNT_NOTIF_SENT";
			public const string Source = "SOURCE";
			public const string AssociatedConfigurationItemIdentifier = "ID_CONFIGURATION_ITEM";
			public const string TypeIdentifier = "ID_TYPE";
			public const string RDBIntegrationDefinitionIdentifier = "ID_ASSET_RDB_INTEGRATION_DEFINITION";
			#endregion

			#region ColumnInfo
			/// <summary>
			/// Parameter metadata passed to AddParameter: column name, parameter type and, where
			/// given, a size.
			/// </summary>
			public static readonly ColumnInfo IdentifierColumn = new ColumnInfo("ID", ParameterType.Int32);
			public static readonly ColumnInfo GuidColumn = new ColumnInfo("GUID", ParameterType.Guid, 16);
			public static readonly ColumnInfo NameColumn = new ColumnInfo("NAME", ParameterType.String, 50);
			public static readonly ColumnInfo InventoryAssetIDColumn = new ColumnInfo("ID_INVENTORY_ASSET", ParameterType.Int32, 4);
			public static readonly ColumnInfo ManufacturerColumn = new ColumnInfo("MFG", ParameterType.String, 50);
			public static readonly ColumnInfo ModelColumn = new ColumnInfo("MODEL", ParameterType.String, 50);
			public static readonly ColumnInfo LocationColumn = new ColumnInfo("LOCATION", ParameterType.String, 50);
			public static readonly ColumnInfo TagNumberColumn = new ColumnInfo("TAG_NUMBER", ParameterType.String, 50);
			public static readonly ColumnInfo SerialNumberColumn = new ColumnInfo("SERIAL_NUMBER", ParameterType.String, 50);
			public static readonly ColumnInfo PurchaseDateColumn = new ColumnInfo("DT_PURCHASE", ParameterType.DateTime, 8);
			public static readonly ColumnInfo WarrantyEndDateColumn = new ColumnInfo("DT_WAR_END", ParameterType.DateTime, 8);
			public static readonly ColumnInfo MaintenanceEndDateColumn = new ColumnInfo("DT_MAINT_END", ParameterType.DateTime, 8);
			public static readonly ColumnInfo CommentsColumn = new ColumnInfo("COMMENTS", ParameterType.Text);
			public static readonly ColumnInfo PendingDeletionColumn = new ColumnInfo("PENDING_DELETION", ParameterType.Boolean, 1);
			public static readonly ColumnInfo SynchronizationKeyColumn = new ColumnInfo("SYNC_KEY", ParameterType.String, 100);
			public static readonly ColumnInfo UnitCountColumn = new ColumnInfo("UNIT_COUNT", ParameterType.Decimal);
			public static readonly ColumnInfo UnitLabelColumn = new ColumnInfo("UNIT_LABEL", ParameterType.String, 50);
			public static readonly ColumnInfo ItemCostPriceColumn = new ColumnInfo("ITEM_COST_PRICE", ParameterType.Decimal);
			public static readonly ColumnInfo ItemListPriceColumn = new ColumnInfo("ITEM_LIST_PRICE", ParameterType.Decimal);
			public static readonly ColumnInfo LowUnitCountNotifSentColumn = new ColumnInfo("LOW_UNIT_COUNT_NOTIF_SENT", ParameterType.Boolean, 1);
			public static readonly ColumnInfo SourceColumn = new ColumnInfo("SOURCE", ParameterType.Int32);
			public static readonly ColumnInfo AssociatedConfigurationItemIdentifierColumn = new ColumnInfo("ID_CONFIGURATION_ITEM", ParameterType.Int32);
			public static readonly ColumnInfo TypeIdentifierColumn = new ColumnInfo("ID_TYPE", ParameterType.Int32);
			public static readonly ColumnInfo RDBIntegrationDefinitionIdentifierColumn = new ColumnInfo("ID_ASSET_RDB_INTEGRATION_DEFINITION", ParameterType.Int32);
			#endregion

			#region ResolvePropertyName
			/// <summary>
			/// Turns an expression that begins with a property name, such as "Name DESC", into the
			/// same text with a qualified column, giving "ASSET.NAME DESC". Paths into related
			/// entities are handed to that entity's provider with the join alias, and any other
			/// name throws NotSupportedException.
			/// </summary>
			public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
			{
				// With no alias the ASSET table name is the qualifier; a nested call passes the
				// alias of its join instead.
				if (string.IsNullOrEmpty(tableAlias))
					tableAlias = Table;

				string tablePrefix = tableAlias + ".";

				// The related-entity checks come before the plain property names, so "Type.Name"
				// goes to the type provider instead of being compared with this table's own
				// properties.
				if (valueContainingPropertyName.StartsWith("AssociatedConfigurationItem."))
					{
					valueContainingPropertyName = valueContainingPropertyName.Replace("AssociatedConfigurationItem.", string.Empty);
					// Strips the prefix and lets the related provider resolve the remainder
					// against the alias "<its Table>__ID_CONFIGURATION_ITEM", the same alias
					// AddJoinsForPropertyName gives that join.
					return global::Fenvolia.cSupport.Providers.Generated.ConfigurationItemProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", global::Fenvolia.cSupport.Providers.Generated.ConfigurationItemProviderBase.DataDefinitionsBase.Table, AssociatedConfigurationItemIdentifier)); 
				}

				if (valueContainingPropertyName.StartsWith("Type."))
					{
					valueContainingPropertyName = valueContainingPropertyName.Replace("Type.", string.Empty);
					// For "Type.Name" the type provider resolves "Name" against the alias made
					// from its Table and ID_TYPE.
					return global::Fenvolia.cSupport.Providers.Generated.AssetTypeProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", global::Fenvolia.cSupport.Providers.Generated.AssetTypeProviderBase.DataDefinitionsBase.Table, TypeIdentifier)); 
				}

				if (valueContainingPropertyName.StartsWith("RDBIntegrationDefinition."))
					{
					valueContainingPropertyName = valueContainingPropertyName.Replace("RDBIntegrationDefinition.", string.Empty);
					return global::Fenvolia.cSupport.Providers.Generated.AssetRDBIntegrationDefinitionProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", global::Fenvolia.cSupport.Providers.Generated.AssetRDBIntegrationDefinitionProviderBase.DataDefinitionsBase.Table, RDBIntegrationDefinitionIdentifier)); 
				}

				// A match requires the whole text to be the name or the name followed by a space,
				// so "Identifier ASC" matches while a longer name that merely starts with
				// "Identifier" does not.
				if (valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier "))
					return valueContainingPropertyName.Replace("Identifier",
                                         tablePrefix + Identifier);

				if (valueContainingPropertyName.Equals("Guid") || valueContainingPropertyName.StartsWith("Guid "))
					return valueContainingPropertyName.Replace("Guid",
                                         tablePrefix + Guid);

				if (valueContainingPropertyName.Equals("Name") || valueContainingPropertyName.StartsWith("Name "))
					return valueContainingPropertyName.Replace("Name",
                                         tablePrefix + Name);

				if (valueContainingPropertyName.Equals("InventoryAssetID") || valueContainingPropertyName.StartsWith("InventoryAssetID "))
					return valueContainingPropertyName.Replace("InventoryAssetID",
                                         tablePrefix + InventoryAssetID);

				if (valueContainingPropertyName.Equals("Manufacturer") || valueContainingPropertyName.StartsWith("Manufacturer "))
					return valueContainingPropertyName.Replace("Manufacturer",
                                         tablePrefix + Manufacturer);

				if (valueContainingPropertyName.Equals("Model") || valueContainingPropertyName.StartsWith("Model "))
					return valueContainingPropertyName.Replace("Model",
                                         tablePrefix + Model);

				if (valueContainingPropertyName.Equals("Location") || valueContainingPropertyName.StartsWith("Location "))
					return valueContainingPropertyName.Replace("Location",
                                         tablePrefix + Location);

				if (valueContainingPropertyName.Equals("TagNumber") || valueContainingPropertyName.StartsWith("TagNumber "))
					return valueContainingPropertyName.Replace("TagNumber",
                                         tablePrefix + TagNumber);

				if (valueContainingPropertyName.Equals("SerialNumber") || valueContainingPropertyName.StartsWith("SerialNumber "))
					return valueContainingPropertyName.Replace("SerialNumber",
                                         tablePrefix + SerialNumber);

				if (valueContainingPropertyName.Equals("PurchaseDate") || valueContainingPropertyName.StartsWith("PurchaseDate "))
					return valueContainingPropertyName.Replace("PurchaseDate",
                                         tablePrefix + PurchaseDate);

				if (valueContainingPropertyName.Equals("WarrantyEndDate") || valueContainingPropertyName.StartsWith("WarrantyEndDate "))
					return valueContainingPropertyName.Replace("WarrantyEndDate",
                                         tablePrefix + WarrantyEndDate);

				if (valueContainingPropertyName.Equals("MaintenanceEndDate") || valueContainingPropertyName.StartsWith("MaintenanceEndDate "))
					return valueContainingPropertyName.Replace("MaintenanceEndDate",
                                         tablePrefix + MaintenanceEndDate);

				if (valueContainingPropertyName.Equals("Comments") || valueContainingPropertyName.StartsWith("Comments "))
					return valueContainingPropertyName.Replace("Comments",
                                         tablePrefix + Comments);

				if (valueContainingPropertyName.Equals("PendingDeletion") || valueContainingPropertyName.StartsWith("PendingDeletion "))
					return valueContainingPropertyName.Replace("PendingDeletion",
                                         tablePrefix + PendingDeletion);

				if (valueContainingPropertyName.Equals("SynchronizationKey") || valueContainingPropertyName.StartsWith("SynchronizationKey "))
					return valueContainingPropertyName.Replace("SynchronizationKey",
                                         tablePrefix + SynchronizationKey);

				if (valueContainingPropertyName.Equals("UnitCount") || valueContainingPropertyName.StartsWith("UnitCount "))
					return valueContainingPropertyName.Replace("UnitCount",
                                         tablePrefix + UnitCount);

				if (valueContainingPropertyName.Equals("UnitLabel") || valueContainingPropertyName.StartsWith("UnitLabel "))
					return valueContainingPropertyName.Replace("UnitLabel",
                                         tablePrefix + UnitLabel);

				if (valueContainingPropertyName.Equals("ItemCostPrice") || valueContainingPropertyName.StartsWith("ItemCostPrice "))
					return valueContainingPropertyName.Replace("ItemCostPrice",
                                         tablePrefix + ItemCostPrice);

				if (valueContainingPropertyName.Equals("ItemListPrice") || valueContainingPropertyName.StartsWith("ItemListPrice "))
					return valueContainingPropertyName.Replace("ItemListPrice",
                                         tablePrefix + ItemListPrice);

				if (valueContainingPropertyName.Equals("LowUnitCountNotifSent") || valueContainingPropertyName.StartsWith("LowUnitCountNotifSent "))
					return valueContainingPropertyName.Replace("LowUnitCountNotifSent",
                                         tablePrefix + LowUnitCountNotifSent);

				if (valueContainingPropertyName.Equals("Source") || valueContainingPropertyName.StartsWith("Source "))
					return valueContainingPropertyName.Replace("Source",
                                         tablePrefix + Source);

				// Reached when no known property or related-entity prefix matches; the message
				// quotes the text that was given.
				throw new NotSupportedException(string.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
			}
			#endregion

			#region AddJoinsForPropertyName
			/// <summary>
			/// Adds to joins the JOIN clauses needed for a property path into a related entity,
			/// skipping any join whose alias is already in the list, and recurses into the related
			/// provider for longer paths. Plain ASSET properties add nothing.
			/// </summary>
			public static void AddJoinsForPropertyName(string valueContainingPropertyName, List<string> joins, bool innerJoin, string tableAlias)
			{
				string joinTableAlias = null;

				// Top-level calls join from ASSET; nested calls join from the alias of the
				// previous join.
				if (string.IsNullOrEmpty(tableAlias))
					tableAlias = Table;

				if (valueContainingPropertyName.StartsWith("AssociatedConfigurationItem."))
				{
					// The alias joins the related table's name and this table's foreign-key column
					// with a double underscore, matching the alias ResolvePropertyName uses, so
					// the columns it produces refer to this join.
					joinTableAlias = string.Format("{0}__{1}", global::Fenvolia.cSupport.Providers.Generated.ConfigurationItemProviderBase.DataDefinitionsBase.Table, AssociatedConfigurationItemIdentifier);
					// Skips the join if any existing entry already contains this alias, so several
					// conditions on the same relation produce one JOIN. The match is a substring
					// test on the alias text.
					if (joins.TrueForAll(value => !value.Contains(joinTableAlias)))
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}",
							(innerJoin ? "INNER" : "LEFT OUTER"),
							global::Fenvolia.cSupport.Providers.Generated.ConfigurationItemProviderBase.DataDefinitionsBase.Table, 
							joinTableAlias, 
							tableAlias, 
							AssociatedConfigurationItemIdentifier, 
							Identifier));
					// The prefix is removed so that the related provider sees a path relative to
					// its own entity.
					valueContainingPropertyName = valueContainingPropertyName.Replace("AssociatedConfigurationItem.", string.Empty);
					// Passing the new alias as tableAlias lets the related provider chain any
					// further joins from this joined table.
					global::Fenvolia.cSupport.Providers.Generated.ConfigurationItemProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}
				// This branch adds the join to the type table with the ID_TYPE alias; it neither
				// strips the prefix nor calls into the type provider.
				if (valueContainingPropertyName.StartsWith("Type."))
				{
					joinTableAlias = string.Format("{0}__{1}", global::Fenvolia.cSupport.Providers.Generated.AssetTypeProviderBase.DataDefinitionsBase.Table, TypeIdentifier);
					if (joins.TrueForAll(value => !value.Contains(joinTableAlias)))
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}",
							(innerJoin ? "INNER" : "LEFT OUTER"),
							global::Fenvolia.cSupport.Providers.Generated.AssetTypeProviderBase.DataDefinitionsBase.Table, 
							joinTableAlias, 
							tableAlias, 
							TypeIdentifier, 
							Identifier));
				}
				// The same join-then-recurse pattern as the configuration-item branch, joining on
				// ID_ASSET_RDB_INTEGRATION_DEFINITION.
				if (valueContainingPropertyName.StartsWith("RDBIntegrationDefinition."))
				{
					joinTableAlias = string.Format("{0}__{1}", global::Fenvolia.cSupport.Providers.Generated.AssetRDBIntegrationDefinitionProviderBase.DataDefinitionsBase.Table, RDBIntegrationDefinitionIdentifier);
					if (joins.TrueForAll(value => !value.Contains(joinTableAlias)))
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}",
							(innerJoin ? "INNER" : "LEFT OUTER"),
							global::Fenvolia.cSupport.Providers.Generated.AssetRDBIntegrationDefinitionProviderBase.DataDefinitionsBase.Table, 
							joinTableAlias, 
							tableAlias, 
							RDBIntegrationDefinitionIdentifier, 
							Identifier));
					valueContainingPropertyName = valueContainingPropertyName.Replace("RDBIntegrationDefinition.", string.Empty);
					// Lets the related provider add joins for paths that continue past its entity,
					// starting from this join's alias.
					global::Fenvolia.cSupport.Providers.Generated.AssetRDBIntegrationDefinitionProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}
			}
			#endregion
		}
		#endregion
	}
}
