/*
 * Reads and writes TEMPLATE_PRODUCTS rows for TemplateProduct entities by building SQL text and
 * running it through the shared DataAccessService. A load span on each entity chooses the columns:
 * loads select and read only the properties marked to load and not dirty, and inserts and updates
 * send only the dirty properties. Parameters are registered on DataAccessService before a
 * statement runs and are cleared in finally blocks, so each method's parameters must be added and
 * used within one call. Every database call retries once when SQL Server reports error 1205
 * (deadlock victim), then rethrows. Foreign keys are kept as related entity objects and written as
 * their Identifier, or as DBNull when the related entity is new.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using Fenvolia.Data;

using Fenvolia;
using Fenvolia.Data.Access;
using Fenvolia.Exceptions;
using Fenvolia.LoggingManagement;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Providers.Generated {

	internal abstract partial class TemplateProductProviderBase : ProviderBase
	{
		/// <summary>
		/// Checks the identifier and the load span, builds an entity carrying only these two, then
		/// lets Load fill it from the matching row; Load throws EntryNotFoundException if no row
		/// has that identifier.
		/// </summary>
		internal virtual TemplateProduct Get(Int32 identifier, Fenvolia.cSupport.Entities.LoadSpans.TemplateProductLoadSpan loadSpan) {
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");
			TemplateProduct templateProduct = new TemplateProduct(identifier, loadSpan);
			return Load(templateProduct);
		}

		/// <summary>
		/// Refreshes an existing entity in place using its own identifier and load span, and
		/// discards the returned reference because it is the same object.
		/// </summary>
		internal virtual void Fill(Fenvolia.cSupport.Entities.Generated.TemplateProductBase templateProduct) {
			Load(templateProduct);
		}

		#region Insert Methods

#region Insert first overload
		
		/// <summary>
		/// Public entry point; the inserted row's new identity value is written back onto the
		/// entity.
		/// </summary>
		internal virtual void Insert(TemplateProduct templateProduct)
		{
			Insert(templateProduct, true);
		}
#endregion

#region Insert second overload
		
		/// <summary>
		/// The boolean argument allows one retry after a deadlock; the retry passes false, so a
		/// second deadlock is rethrown.
		/// </summary>
		private void Insert(TemplateProduct templateProduct, Boolean reTryOnSqlException)
		{
			ValidateEntity(templateProduct, "templateProduct", false);
			ValidateLoadSpan(templateProduct.LoadSpan, "templateProduct.LoadSpan");
            Int32 identifierToReturn = 0;
			try
			{
				StringBuilder query = new StringBuilder("INSERT INTO ");
				query.Append(DataDefinitionsBase.Table);
				// Only properties whose load-span state is Dirty become columns in the statement,
				// and any other column is left to the database default.
				if (templateProduct.LoadSpan.IsDirty)
				{
					query.Append(" (");
					StringBuilder parameterValues = new StringBuilder(" VALUES (");
					if (templateProduct.LoadSpan.Rate.State == LoadSpanState.Dirty)
					{
						
						DataAccessService.AddParameter("@Rate", DataDefinitionsBase.RateColumn, templateProduct.Rate);
						query.AppendFormat("[{0}],", DataDefinitionsBase.Rate);
						parameterValues.Append("@Rate,");
					}
					if (templateProduct.LoadSpan.Quantity.State == LoadSpanState.Dirty)
					{
						
						DataAccessService.AddParameter("@Quantity", DataDefinitionsBase.QuantityColumn, templateProduct.Quantity);
						query.AppendFormat("[{0}],", DataDefinitionsBase.Quantity);
						parameterValues.Append("@Quantity,");
					}
					if (templateProduct.LoadSpan.CreateAssetRecordUponReceipt.State == LoadSpanState.Dirty)
					{
						
						DataAccessService.AddParameter("@CreateAssetRecordUponReceipt", DataDefinitionsBase.CreateAssetRecordUponReceiptColumn, templateProduct.CreateAssetRecordUponReceipt);
						query.AppendFormat("[{0}],", DataDefinitionsBase.CreateAssetRecordUponReceipt);
						parameterValues.Append("@CreateAssetRecordUponReceipt,");
					}
					if (templateProduct.LoadSpan.DeliveryDateInterval.State == LoadSpanState.Dirty)
					{
						
						DataAccessService.AddParameter("@DeliveryDateInterval", DataDefinitionsBase.DeliveryDateIntervalColumn, templateProduct.DeliveryDateInterval);
						query.AppendFormat("[{0}],", DataDefinitionsBase.DeliveryDateInterval);
						parameterValues.Append("@DeliveryDateInterval,");
					}
					if (templateProduct.LoadSpan.ExpectedDateInterval.State == LoadSpanState.Dirty)
					{
						
						DataAccessService.AddParameter("@ExpectedDateInterval", DataDefinitionsBase.ExpectedDateIntervalColumn, templateProduct.ExpectedDateInterval);
						query.AppendFormat("[{0}],", DataDefinitionsBase.ExpectedDateInterval);
						parameterValues.Append("@ExpectedDateInterval,");
					}
					if (templateProduct.LoadSpan.Comments.State == LoadSpanState.Dirty)
					{
						
						// A null string is sent as DBNull so that the column receives SQL NULL.
						if (templateProduct.Comments == null)
							DataAccessService.AddParameter("@Comments", DataDefinitionsBase.CommentsColumn, DBNull.Value);
						else
							DataAccessService.AddParameter("@Comments", DataDefinitionsBase.CommentsColumn, templateProduct.Comments);
						query.AppendFormat("[{0}],", DataDefinitionsBase.Comments);
						parameterValues.Append("@Comments,");
					}
					if (templateProduct.LoadSpan.Template.State == LoadSpanState.Dirty)
					{
						
						// A missing related entity, or one that is still new and so has no stored
						// identifier, is written as NULL instead of an identifier.
						if (templateProduct.Template == null || templateProduct.Template.IsNew)
							DataAccessService.AddParameter("@TemplateIdentifier", DataDefinitionsBase.TemplateIdentifierColumn, DBNull.Value);
						else
							DataAccessService.AddParameter("@TemplateIdentifier", DataDefinitionsBase.TemplateIdentifierColumn, templateProduct.Template.Identifier);
						query.AppendFormat("[{0}],", DataDefinitionsBase.TemplateIdentifier);
						parameterValues.Append("@TemplateIdentifier,");
					}
					if (templateProduct.LoadSpan.VendorProduct.State == LoadSpanState.Dirty)
					{
						
						if (templateProduct.VendorProduct == null || templateProduct.VendorProduct.IsNew)
							DataAccessService.AddParameter("@VendorProductIdentifier", DataDefinitionsBase.VendorProductIdentifierColumn, DBNull.Value);
						else
							DataAccessService.AddParameter("@VendorProductIdentifier", DataDefinitionsBase.VendorProductIdentifierColumn, templateProduct.VendorProduct.Identifier);
						query.AppendFormat("[{0}],", DataDefinitionsBase.VendorProductIdentifier);
						parameterValues.Append("@VendorProductIdentifier,");
					}
					// Each column and parameter was appended with a trailing comma, so the last
					// character is removed: "[RATE],[QUANTITY]," becomes "[RATE],[QUANTITY]".
					query.Remove(query.Length - 1, 1);
					parameterValues.Remove(parameterValues.Length - 1, 1);
					parameterValues.Append(")");
					query.Append(")");
					query.Append(parameterValues.ToString());
				} 
				else
				{
					// With no dirty property, the row is created entirely from column defaults.
					query.Append(" DEFAULT VALUES");
				}
				// The output parameter is filled in the same batch by SCOPE_IDENTITY(), which
				// returns the identity value produced in the current scope, so the new ID comes
				// back without a second query.
				DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Int32, 4);
				query.Append(" SET @identifier = SCOPE_IDENTITY()");
				DataAccessService.Execute(CommandType.Text, query.ToString());
				DataAccessService.GetParameterValue("@identifier", out identifierToReturn);
			}
			catch (SqlException error)
			{
				// Parameters are cleared before the retry, because the recursive call adds them
				// all again under the same names.
				if (reTryOnSqlException && error.Number == 1205)
				{
					LoggingManager.Publish(String.Format("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(error)), LogEntryLevel.Warning);
					DataAccessService.ClearParameters();
					Insert(templateProduct, false);
					// The retry has already set the identifier, so returning here keeps the code
					// below from overwriting it with 0.
					return;
				}
				else
					throw;
			}
			finally
			{
				// Runs on success, failure and after a retry, so no parameter remains registered
				// for the next statement on the shared service.
				DataAccessService.ClearParameters();
			}
			// Reached only when the statement succeeded; an exception other than the handled
			// deadlock leaves the entity without an identifier.
			templateProduct.SetIdentifier(identifierToReturn);
		}
#endregion
		#endregion

		#region Update Methods

#region Update first overload
		
		internal virtual void Update(TemplateProduct templateProduct)
		{
            Update(templateProduct, true);
        }
#endregion

#region Update second overload
		
        private void Update(TemplateProduct templateProduct, Boolean reTryOnSqlException)
        {
			ValidateEntity(templateProduct, "templateProduct");
			ValidateLoadSpan(templateProduct.LoadSpan, "templateProduct.LoadSpan");
			// Nothing is sent to the database when the load span reports no change.
			if (!templateProduct.LoadSpan.IsBaseDirty) return;

			StringBuilder query = new StringBuilder("UPDATE ");
			query.Append(DataDefinitionsBase.Table);
			query.Append(" SET ");
			try
			{
				if (templateProduct.LoadSpan.Rate.State == LoadSpanState.Dirty)
				{
					
					DataAccessService.AddParameter("@Rate", DataDefinitionsBase.RateColumn, templateProduct.Rate);
					query.AppendFormat("[{0}]{1}", DataDefinitionsBase.Rate, " = @Rate,");
				}
				if (templateProduct.LoadSpan.Quantity.State == LoadSpanState.Dirty)
				{
					
					DataAccessService.AddParameter("@Quantity", DataDefinitionsBase.QuantityColumn, templateProduct.Quantity);
					query.AppendFormat("[{0}]{1}", DataDefinitionsBase.Quantity, " = @Quantity,");
				}
				if (templateProduct.LoadSpan.CreateAssetRecordUponReceipt.State == LoadSpanState.Dirty)
				{
					
					DataAccessService.AddParameter("@CreateAssetRecordUponReceipt", DataDefinitionsBase.CreateAssetRecordUponReceiptColumn, templateProduct.CreateAssetRecordUponReceipt);
					query.AppendFormat("[{0}]{1}", DataDefinitionsBase.CreateAssetRecordUponReceipt, " = @CreateAssetRecordUponReceipt,");
				}
				if (templateProduct.LoadSpan.DeliveryDateInterval.State == LoadSpanState.Dirty)
				{
					
					DataAccessService.AddParameter("@DeliveryDateInterval", DataDefinitionsBase.DeliveryDateIntervalColumn, templateProduct.DeliveryDateInterval);
					query.AppendFormat("[{0}]{1}", DataDefinitionsBase.DeliveryDateInterval, " = @DeliveryDateInterval,");
				}
				if (templateProduct.LoadSpan.ExpectedDateInterval.State == LoadSpanState.Dirty)
				{
					
					DataAccessService.AddParameter("@ExpectedDateInterval", DataDefinitionsBase.ExpectedDateIntervalColumn, templateProduct.ExpectedDateInterval);
					query.AppendFormat("[{0}]{1}", DataDefinitionsBase.ExpectedDateInterval, " = @ExpectedDateInterval,");
				}
				if (templateProduct.LoadSpan.Comments.State == LoadSpanState.Dirty)
				{
					
					DataAccessService.AddParameter("@Comments", DataDefinitionsBase.CommentsColumn, templateProduct.Comments);
					query.AppendFormat("[{0}]{1}", DataDefinitionsBase.Comments, " = @Comments,");
				}
				if (templateProduct.LoadSpan.Template.State == LoadSpanState.Dirty)
				{
					
					// A related entity that is still new is written as NULL, because it has no
					// stored identifier to point to.
					if (templateProduct.Template.IsNew)
						DataAccessService.AddParameter("@TemplateIdentifier", DataDefinitionsBase.TemplateIdentifierColumn, DBNull.Value);
					else
						DataAccessService.AddParameter("@TemplateIdentifier", DataDefinitionsBase.TemplateIdentifierColumn, templateProduct.Template.Identifier);
					query.AppendFormat("[{0}]{1}", DataDefinitionsBase.TemplateIdentifier, " = @TemplateIdentifier,");
				}
				if (templateProduct.LoadSpan.VendorProduct.State == LoadSpanState.Dirty)
				{
					
					if (templateProduct.VendorProduct.IsNew)
						DataAccessService.AddParameter("@VendorProductIdentifier", DataDefinitionsBase.VendorProductIdentifierColumn, DBNull.Value);
					else
						DataAccessService.AddParameter("@VendorProductIdentifier", DataDefinitionsBase.VendorProductIdentifierColumn, templateProduct.VendorProduct.Identifier);
					query.AppendFormat("[{0}]{1}", DataDefinitionsBase.VendorProductIdentifier, " = @VendorProductIdentifier,");
				}
				// Removes the trailing comma left by the last SET assignment.
				query.Remove(query.Length - 1, 1);
				query.Append(" WHERE ");
				query.AppendFormat("{0} = @identifier", DataDefinitionsBase.Identifier);
				
				// The entity's own identifier chooses the single row to update.
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, templateProduct.Identifier);
				DataAccessService.Execute(CommandType.Text, query.ToString());
			}
			catch (SqlException error)
			{
				// Parameters are cleared before the recursive retry, and the finally block clears
				// them again once that retry returns.
				if (reTryOnSqlException && error.Number == 1205)
				{
					LoggingManager.Publish(String.Format("A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(error)), LogEntryLevel.Warning);
					DataAccessService.ClearParameters();
					Update(templateProduct, false);
				}
				else
					throw;
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}
#endregion
		#endregion

		#region Load Methods
		
        protected TemplateProduct Load(Fenvolia.cSupport.Entities.Generated.TemplateProductBase templateProduct)
		{
			ValidateEntity(templateProduct, "templateProduct");
			EntityQuery entityQuery = new EntityQuery();
			entityQuery.CustomWhereCondition = String.Format("{0}.{1} = @identifier", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);
            try
            {
                // The parameter has to be registered before the nested call, because GetReader
                // runs the statement inside that call and finally then removes the parameter.
                DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, templateProduct.Identifier);
				return Load(templateProduct, entityQuery);
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
		}
		
        protected TemplateProduct Load(Fenvolia.cSupport.Entities.Generated.TemplateProductBase templateProduct, EntityQuery entityQuery)
		{
			return Load(templateProduct, entityQuery, true);
		}
		
        /// <summary>
        /// Runs the select and fills the given entity from the first row only; later rows are
        /// ignored. The cast expects the object to be a TemplateProduct.
        /// </summary>
        private TemplateProduct Load(Fenvolia.cSupport.Entities.Generated.TemplateProductBase templateProduct, EntityQuery entityQuery, Boolean reTryOnSqlException)
		{
			ValidateEntity(templateProduct, "templateProduct");
			IDataReader reader = null;
			try
			{
				
				reader = GetReader(templateProduct.LoadSpan, entityQuery);
				if (reader != null && reader.Read())
				{
					return LoadFromReader((TemplateProduct)templateProduct, reader);
				}
				// When no row comes back, this overload throws, and the exception records the
				// identifier that was looked up.
				EntryNotFoundException entryNotFoundException = new EntryNotFoundException("No entry was found for the supplied Identifier.");
				entryNotFoundException.AdditionalInformation.Add("Identifier", templateProduct.Identifier.ToString());
				throw entryNotFoundException;
			}
			catch (SqlException sqlException)
			{
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);
					// The open reader is closed before retrying, so the retry does not run while
					// the first reader still holds the connection.
					if (reader != null)
						reader.Close();
					return Load(templateProduct, entityQuery, false);
				}
				throw;
			}
			finally
			{
				if (reader != null)
					reader.Close();
			}
		}
		
        protected TemplateProduct Load(Fenvolia.cSupport.Entities.LoadSpans.TemplateProductLoadSpan loadSpan, EntityQuery entityQuery)
		{
			return Load(loadSpan, entityQuery, true);
		}
		
        /// <summary>
        /// Unlike the entity overload, this one builds a new entity from the first row's ID and
        /// returns null when the query returns no rows.
        /// </summary>
        private TemplateProduct Load(Fenvolia.cSupport.Entities.LoadSpans.TemplateProductLoadSpan loadSpan, EntityQuery entityQuery, Boolean reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
			IDataReader reader = null;
			try
			{
				
				reader = GetReader(loadSpan, entityQuery);
				if (reader != null && reader.Read())
				{
					// The row's ID column supplies the identifier, which is why GetColumnsToSelect
					// always puts the ID column first.
					return LoadFromReader(new TemplateProduct(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan), reader);
				}
				return null;
			}
			catch (SqlException sqlException)
			{
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);
					if (reader != null)
						reader.Close();
					return Load(loadSpan, entityQuery, false);
				}
				throw;
			}
			finally
			{
				if (reader != null)
					reader.Close();
			}
		}		
		#endregion

		#region LoadCollection Methods
		
        /// <summary>
        /// Uses the query's SqlTimeout when a query is given, otherwise 30 seconds.
        /// </summary>
        protected virtual TemplateProductCollection LoadCollection(Fenvolia.cSupport.Entities.LoadSpans.TemplateProductLoadSpan loadSpan, EntityQuery entityQuery)
		{
			if (entityQuery != null)
				return LoadCollection(loadSpan, entityQuery, entityQuery.SqlTimeout);
			return LoadCollection(loadSpan, entityQuery, 30);
		}
		
        protected virtual TemplateProductCollection LoadCollection(Fenvolia.cSupport.Entities.LoadSpans.TemplateProductLoadSpan loadSpan, EntityQuery entityQuery, Int32 commandTimeout)
		{
			return LoadCollection(loadSpan, entityQuery, commandTimeout, true);
		}
		
        /// <summary>
        /// Builds one entity per returned row, each with the same load span, and adds it to a new
        /// collection.
        /// </summary>
        private TemplateProductCollection LoadCollection(Fenvolia.cSupport.Entities.LoadSpans.TemplateProductLoadSpan loadSpan, EntityQuery entityQuery, Int32 commandTimeout, Boolean reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
			IDataReader reader = null;
			TemplateProductCollection templateProductCollection = new TemplateProductCollection();
			try
			{
				
				reader = GetReader(loadSpan, entityQuery, commandTimeout);
				if (reader != null && reader.Read())
				{
					// IsLoading is set around the adds and cleared after the last row.
					templateProductCollection.IsLoading = true;
					TemplateProduct templateProduct = null;
					do
					{
						templateProduct = new TemplateProduct(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan);
						templateProductCollection.Add(LoadFromReader(templateProduct, reader));
					}
					while (reader.Read());
					templateProductCollection.IsLoading = false;
				}
				// With no rows, an empty collection is returned, never null.
				return templateProductCollection;
			}
			catch (SqlException sqlException)
			{
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);
					if (reader != null)
						reader.Close();
					return LoadCollection(loadSpan, entityQuery, commandTimeout, false);
				}
				throw;
			}
			finally
			{
				if (reader != null)
					reader.Close();
			}
		}
		
        internal Int32 GetCollectionCount(EntityQuery entityQuery)
		{
			if (entityQuery != null)
				return GetCollectionCount(entityQuery, entityQuery.SqlTimeout);
			return GetCollectionCount(entityQuery, 30);
		}
		
        internal Int32 GetCollectionCount(EntityQuery entityQuery, Int32 commandTimeout)
		{
			return GetCollectionCount(entityQuery, commandTimeout, true);
		}
		
        /// <summary>
        /// Counts matching rows with the same JOIN and WHERE text that the select uses, without
        /// paging or sorting, so the count matches the unpaged result set.
        /// </summary>
        private Int32 GetCollectionCount(EntityQuery entityQuery, Int32 commandTimeout, Boolean reTryOnSqlException)
		{
			StringBuilder query = new StringBuilder();
			query.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);
			if (entityQuery != null)
			{
				query.Append(entityQuery.GetJoinStatement(DataDefinitionsBase.AddJoinsForPropertyName));
				query.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
			}
			try
			{
				// ExecuteScalar returns an object, and it is unboxed here as Int32.
				return (Int32)DataAccessService.ExecuteScalar(CommandType.Text, query.ToString(), commandTimeout);
			}
			catch (SqlException sqlException)
			{
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);
					// No reader is open in this method, so the retry runs the scalar query again
					// with nothing to close.
					return GetCollectionCount(entityQuery, commandTimeout, false);
				}
				throw;
			}
		}
		#endregion
		
		#region GetReader Methods
		
        /// <summary>
        /// Always uses 30 seconds; the single-entity Load paths go through this overload, so they
        /// do not use the query's SqlTimeout.
        /// </summary>
        protected IDataReader GetReader(Fenvolia.cSupport.Entities.LoadSpans.TemplateProductLoadSpan loadSpan, EntityQuery entityQuery)
        {
			return GetReader(loadSpan, entityQuery, 30);
        }
        
        /// <summary>
        /// The caller owns the returned reader and must close it; every caller in this class does
        /// so in a finally block.
        /// </summary>
        protected IDataReader GetReader(Fenvolia.cSupport.Entities.LoadSpans.TemplateProductLoadSpan loadSpan, EntityQuery entityQuery, Int32 commandTimeout)
        {
			ValidateLoadSpan(loadSpan, "loadSpan");
			IDataReader reader = null;
			String selectStatement = GetSelectStatement(loadSpan, entityQuery);
			DataAccessService.Execute(CommandType.Text, selectStatement, out reader, commandTimeout);
            return reader;
		}
#endregion

		#region LoadFromReader Methods
		
        /// <summary>
        /// Copies the columns of the current reader row into the entity, only when the load span
        /// asks for properties to be loaded. The checks match the ones in GetColumnsToSelect, so
        /// each property read here was also selected.
        /// </summary>
        protected TemplateProduct LoadFromReader(TemplateProduct templateProduct, IDataReader reader)
        {
			ValidateEntity(templateProduct, "templateProduct");
			if (templateProduct.LoadSpan.LoadProperties)
			{
				
                templateProduct.SetLoadingStatus(true);
			    // Dirty properties are skipped, so loading does not overwrite unsaved changes on
			    // the entity.
			    if (templateProduct.LoadSpan.Rate.Load && templateProduct.LoadSpan.Rate.State != LoadSpanState.Dirty)
			    {
				    // The third argument is the default given to the helper for this column; 0.0M
				    // keeps the decimal type.
				    templateProduct.Rate = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Rate, 0.0M);
			    }
			    if (templateProduct.LoadSpan.Quantity.Load && templateProduct.LoadSpan.Quantity.State != LoadSpanState.Dirty)
			    {
				    templateProduct.Quantity = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Quantity, 0);
			    }
			    if (templateProduct.LoadSpan.CreateAssetRecordUponReceipt.Load && templateProduct.LoadSpan.CreateAssetRecordUponReceipt.State != LoadSpanState.Dirty)
			    {
				    templateProduct.CreateAssetRecordUponReceipt = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.CreateAssetRecordUponReceipt, false);
			    }
			    if (templateProduct.LoadSpan.DeliveryDateInterval.Load && templateProduct.LoadSpan.DeliveryDateInterval.State != LoadSpanState.Dirty)
			    {
				    templateProduct.DeliveryDateInterval = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.DeliveryDateInterval, 0);
			    }
			    if (templateProduct.LoadSpan.ExpectedDateInterval.Load && templateProduct.LoadSpan.ExpectedDateInterval.State != LoadSpanState.Dirty)
			    {
				    templateProduct.ExpectedDateInterval = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.ExpectedDateInterval, 0);
			    }
			    if (templateProduct.LoadSpan.Comments.Load && templateProduct.LoadSpan.Comments.State != LoadSpanState.Dirty)
			    {
				    templateProduct.Comments = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Comments, String.Empty);
			    }
				// A single local variable holds both foreign keys in turn, and each of the two
				// blocks below sets it again before using it.
				Int32 fkIdentifier = 0;
			    if (templateProduct.LoadSpan.Template.Load && templateProduct.LoadSpan.Template.State != LoadSpanState.Dirty)
			    {
				    fkIdentifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.TemplateIdentifier, 0);
				    // A positive key that differs from the current related entity replaces it with
				    // a new entity holding only that identifier. The same key keeps the existing
				    // object and its loaded data. A key of 0 or less sets an empty new entity,
				    // which Insert and Update later write as NULL.
				    if (fkIdentifier > 0)
				    {
				        if (fkIdentifier != templateProduct.Template.Identifier)
				        {
					        templateProduct.Template = new Fenvolia.cSupport.Entities.PurchaseTemplate(fkIdentifier);
				        }
				    }
				    else
				    {
				        templateProduct.Template = new Fenvolia.cSupport.Entities.PurchaseTemplate();
				    }
			    }
			    if (templateProduct.LoadSpan.VendorProduct.Load && templateProduct.LoadSpan.VendorProduct.State != LoadSpanState.Dirty)
			    {
				    fkIdentifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.VendorProductIdentifier, 0);
				    if (fkIdentifier > 0)
				    {
				        if (fkIdentifier != templateProduct.VendorProduct.Identifier)
				        {
					        templateProduct.VendorProduct = new Fenvolia.cSupport.Entities.VendorProduct(fkIdentifier);
				        }
				    }
				    else
				    {
				        templateProduct.VendorProduct = new Fenvolia.cSupport.Entities.VendorProduct();
				    }
			    }
				templateProduct.SetLoadingStatus(false);
			}
			return templateProduct;
        }
		#endregion

		#region GetSelectStatement Methods
		
        /// <summary>
        /// Builds the SELECT text for a load span and an optional query. Without paging, the result
        /// is "SELECT cols FROM TEMPLATE_PRODUCTS" followed by the joins, the WHERE clause and an
        /// optional ORDER BY. With paging, that SELECT gets a ROW_NUMBER column and is wrapped in
        /// an outer query that keeps only the requested rows.
        /// </summary>
        protected String GetSelectStatement(Fenvolia.cSupport.Entities.LoadSpans.TemplateProductLoadSpan loadSpan, EntityQuery entityQuery)
        {
			ValidateLoadSpan(loadSpan, "loadSpan");
			StringBuilder query = new StringBuilder("SELECT ");
			String columnsToSelect = GetColumnsToSelect(loadSpan);
			query.Append(columnsToSelect);
			// With paging, the sort order goes into ROW_NUMBER's OVER clause, and ID is used when
			// no sort expression is given, so row numbers are always well defined.
			if (entityQuery != null && entityQuery.EnablePaging)
			{
				query.Append(", ROW_NUMBER() OVER(ORDER BY ");
				if (String.IsNullOrEmpty(entityQuery.SortExpression))
				{
					query.Append(String.Format("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier));
				}
				else
				{
					query.Append(entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
				}
				query.Append(") as RowNum");
			}
			query.AppendFormat(" FROM {0} ", DataDefinitionsBase.Table);
			if (entityQuery != null)
			{
				query.Append(entityQuery.GetJoinStatement(DataDefinitionsBase.AddJoinsForPropertyName));
				query.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
			}
			// A plain ORDER BY is added only without paging; with paging, the outer query orders
			// by RowNum instead.
			if (entityQuery != null && !String.IsNullOrEmpty(entityQuery.SortExpression) && !entityQuery.EnablePaging)
			{
				query.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
			}
			if (entityQuery != null && entityQuery.EnablePaging)
			{
				// The derived table takes the alias TEMPLATE_PRODUCTS, so the outer column list,
				// qualified with that table name, still resolves. Example: StartRowIndex 20 and
				// MaximumRows 10 give "RowNum BETWEEN 21 AND 30".
				query.Insert(0, String.Format("SELECT {0} FROM (", columnsToSelect));
				query.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", DataDefinitionsBase.Table, (entityQuery.StartRowIndex + 1).ToString(), (entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
			}
			return query.ToString();
		}
		#endregion
		
		#region GetColumnsToSelect Methods
		
        /// <summary>
        /// Returns a comma-separated column list qualified with the table name, for example
        /// "TEMPLATE_PRODUCTS.ID, TEMPLATE_PRODUCTS.[RATE]". A column is included only when its
        /// property is marked to load and is not dirty, using the same test as LoadFromReader.
        /// </summary>
        protected String GetColumnsToSelect(Fenvolia.cSupport.Entities.LoadSpans.TemplateProductLoadSpan loadSpan)
        {
			StringBuilder columnsToSelect = new StringBuilder();
			// The ID column is always selected first, because the loaders read it to build each
			// entity.
			columnsToSelect.AppendFormat("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);
			if (loadSpan.Rate.Load && loadSpan.Rate.State != LoadSpanState.Dirty)
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Rate);
			if (loadSpan.Quantity.Load && loadSpan.Quantity.State != LoadSpanState.Dirty)
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Quantity);
			if (loadSpan.CreateAssetRecordUponReceipt.Load && loadSpan.CreateAssetRecordUponReceipt.State != LoadSpanState.Dirty)
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.CreateAssetRecordUponReceipt);
			if (loadSpan.DeliveryDateInterval.Load && loadSpan.DeliveryDateInterval.State != LoadSpanState.Dirty)
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.DeliveryDateInterval);
			if (loadSpan.ExpectedDateInterval.Load && loadSpan.ExpectedDateInterval.State != LoadSpanState.Dirty)
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ExpectedDateInterval);
			if (loadSpan.Comments.Load && loadSpan.Comments.State != LoadSpanState.Dirty)
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Comments);
			if (loadSpan.Template.Load && loadSpan.Template.State != LoadSpanState.Dirty)
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.TemplateIdentifier);
			if (loadSpan.VendorProduct.Load && loadSpan.VendorProduct.State != LoadSpanState.Dirty)
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.VendorProductIdentifier);
			return columnsToSelect.ToString();
		}
		#endregion
	}
}
