/*
 * Reads and writes rows of the PRODUCTS table for Product entities by building SQL text at run
 * time and sending it through DataAccessService. Each product's load span decides which columns
 * are selected, read back, inserted or updated: dirty fields are written and are never overwritten
 * on load. Named parameters are added to DataAccessService before a command runs, and each method
 * that adds parameters clears them in a finally block. The single-entity, collection, count,
 * insert and update paths retry once on SQL Server error 1205, the deadlock-victim number, and
 * rethrow any other SqlException. The nested DataDefinitionsBase maps property names in sort and
 * where expressions to column names and supplies the join to ASSET_TYPES.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Collections.Generic;

using Fenvolia.Data.Access;
using Fenvolia.Exceptions;
using Fenvolia.LoggingManagement;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.Collections;

namespace Fenvolia.cSupport.Providers.Generated
{
	/// <summary>
	/// This is the data access layer component for Fenvolia.cSupport.Entities.Product
	/// </summary>
	internal abstract class ProductProviderBase : ProviderBase
	{
		#region Get overloads

		/// <summary>
		/// Gets a product using its identifier.
		/// </summary>
		/// <param name="identifier">The identifier.</param>
		/// <param name="loadSpan">The load span.</param>
		internal virtual Product Get(int identifier, ProductLoadSpan loadSpan)
		{
			// The identifier and span are checked before a Product is built, so an invalid
			// argument fails without touching the database.
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");

			// The new Product carries only its identifier and span. Load fills its fields and
			// throws EntryNotFoundException when no PRODUCTS row has that ID.
			Product product = new Product(identifier, loadSpan);
			return Load(product);			
		}

		/// <summary>
		/// Fills the product with data
		/// </summary>
		/// <param name="product"></param>
		internal virtual void Fill(Fenvolia.cSupport.Entities.Generated.ProductBase product)
		{
			// Populates the caller's own instance rather than a new one. Load casts it to Product
			// once a row is read, so the argument must really be a Product or an
			// InvalidCastException follows.
			Load(product);
		}

		#endregion

		#region Insert

		/// <summary>
		/// Inserts a new Product in the database.
		/// </summary>
		/// <param name="product">The product.</param>
		internal virtual void Insert(Product product)
		{
			// Public inserts start with one retry allowed. The private overload passes false when
			// it calls itself, which caps the attempts at two.
			Insert(product, true);
		}

		/// <summary>
		/// Inserts a new Product in the database.
		/// </summary>
		/// <param name="product">The product.</param>
		/// <param name="reTryOnSqlException">if set to <c>true</c> retry on sql exception.</param>
		/// <remarks>
		/// You call <b>ClearParameters</b> outside of the exception loop, because the parameters are kept in memory and would throw an exception - for now
		/// </remarks>
		private void Insert(Product product, bool reTryOnSqlException)
		{
			ValidateEntity(product, "product", false); //New products are allowed
			ValidateLoadSpan(product.LoadSpan, "product.LoadSpan");

			// Stays 0 if the command fails. The retry branch returns before this value can reach
			// SetIdentifier.
			int identifier = 0;

			try
			{
				// The column list and the VALUES list are built in parallel: each field adds a
				// bracketed column name and a matching parameter name, each followed by a comma.
				// Example: with only Name and AvailableToEUD dirty, the text becomes INSERT INTO
				// PRODUCTS ([NAME],[AVAILABLE_TO_EUD]) VALUES (@Name,@AvailableToEUD).
				StringBuilder query = new StringBuilder("INSERT INTO " + DataDefinitionsBase.Table);

				if (product.LoadSpan.IsDirty)
				{
					query.Append(" (");
					StringBuilder valuesStatement = new StringBuilder(" VALUES (");

					// Only fields whose span state is Dirty go into the statement. Omitted columns
					// take whatever the table supplies for them.
					if (product.LoadSpan.Name.State == LoadSpanState.Dirty)
					{
						// A null string is sent as DBNull.Value so the column is written as SQL
						// NULL.
						if (product.Name == null)
						{
							DataAccessService.AddParameter("@Name", DataDefinitionsBase.NameColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@Name", DataDefinitionsBase.NameColumn, product.Name);
						}
						query.AppendFormat("[{0}],", DataDefinitionsBase.Name);
						valuesStatement.Append("@Name,");
					}

					if (product.LoadSpan.Description.State == LoadSpanState.Dirty)
					{
						if (product.Description == null)
						{
							DataAccessService.AddParameter("@Description", DataDefinitionsBase.DescriptionColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@Description", DataDefinitionsBase.DescriptionColumn, product.Description);
						}
						query.AppendFormat("[{0}],", DataDefinitionsBase.Description);
						valuesStatement.Append("@Description,");
					}

					// Boolean fields are value types and cannot be null, so they are passed
					// without a DBNull branch.
					if (product.LoadSpan.AvailableToEUD.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@AvailableToEUD", DataDefinitionsBase.AvailableToEUDColumn, product.AvailableToEUD);
						query.AppendFormat("[{0}],", DataDefinitionsBase.AvailableToEUD);
						valuesStatement.Append("@AvailableToEUD,");
					}

					if (product.LoadSpan.AllowPartialQuantities.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@AllowPartialQuantities", DataDefinitionsBase.AllowPartialQuantitiesColumn, product.AllowPartialQuantities);
						query.AppendFormat("[{0}],", DataDefinitionsBase.AllowPartialQuantities);
						valuesStatement.Append("@AllowPartialQuantities,");
					}

					if (product.LoadSpan.AssetType.State == LoadSpanState.Dirty)
					{
						// An asset type that is missing or not yet saved has no usable identifier,
						// so the foreign key column is written as NULL.
						if (product.AssetType == null || product.AssetType.IsNew)
						{
							DataAccessService.AddParameter("@AssetTypeIdentifier", DataDefinitionsBase.AssetTypeIdentifierColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@AssetTypeIdentifier", DataDefinitionsBase.AssetTypeIdentifierColumn, product.AssetType.Identifier);
						}
						query.AppendFormat("[{0}],", DataDefinitionsBase.AssetTypeIdentifier);
						valuesStatement.Append("@AssetTypeIdentifier,");
					}

					// Drops the trailing comma after the last column. The same is done for the
					// VALUES list just below.
					query.Remove(query.Length - 1, 1);

					valuesStatement.Remove(valuesStatement.Length - 1, 1);
					valuesStatement.Append(")");

					query.Append(")");
					query.Append(valuesStatement.ToString());
				}
				else
				{
					// When nothing in the span is dirty, the row is created entirely from table
					// defaults with INSERT INTO PRODUCTS DEFAULT VALUES.
					query.Append(" DEFAULT VALUES");
				}

				// The output parameter is a 4-byte Int32. SCOPE_IDENTITY() fills it with the
				// identity generated by this INSERT in the same batch, and GetParameterValue reads
				// it back after Execute.
				DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Int32, 4);
				query.Append(" SET @identifier = SCOPE_IDENTITY()");

				DataAccessService.Execute(CommandType.Text, query.ToString());
				DataAccessService.GetParameterValue("@identifier", out identifier);
			}
			catch (SqlException sqlException)
			{
				// Parameters are cleared before the recursive call because that call adds the same
				// names again. The return is needed: otherwise the outer call would go on to
				// SetIdentifier with its own identifier still 0, overwriting the value the retry
				// set.
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time." + Environment.NewLine + ExceptionManager.BuildMessage(sqlException), LogEntryLevel.Warning);
					DataAccessService.ClearParameters();
					Insert(product, false);
					return;
				}
				else
				{
					// Any other SqlException, or a second failure during the retry, propagates
					// unchanged after finally clears the parameters.
					throw;
				}
			}
			finally
			{
				DataAccessService.ClearParameters();
			}

			// Reached only after a successful first attempt. The new ID is written back so later
			// Update calls target this row.
			product.SetIdentifier(identifier);
		}

		#endregion

		#region Update

		/// <summary>
		/// Updates an existing Product in the database.
		/// </summary>
		/// <param name="product">The product.</param>
		internal virtual void Update(Product product)
		{
			// Public updates start with one retry allowed. The private overload passes false to
			// itself on its retry.
			Update(product, true);
		}

		/// <summary>
		/// Updates an existing Product in the database.
		/// </summary>
		/// <param name="product">The product.</param>
		/// <param name="reTryOnSqlException">if set to <c>true</c> retry on sql exception.</param>
		/// <remarks>
		/// You call <b>ClearParameters</b> outside of the exception loop, because the parameters are kept in memory and would throw an exception - for now
		/// </remarks>
		private void Update(Product product, bool reTryOnSqlException)
		{
			// Called without the false flag that Insert passes to admit new products, so
			// validation here follows the stricter default.
			ValidateEntity(product, "product");
			ValidateLoadSpan(product.LoadSpan, "product.LoadSpan");

			// When no base field is dirty, the method returns before any parameter is added or SQL
			// is sent, so a clean product costs no round trip.
			if (!product.LoadSpan.IsBaseDirty)
			{
				return;
			}

			// Example: with Name and Description dirty, the final text is UPDATE PRODUCTS SET
			// [NAME] = @Name,[DESCRIPTION] = @Description WHERE ID = @identifier.
			StringBuilder query = new StringBuilder(string.Format("UPDATE {0} SET ", DataDefinitionsBase.Table));
			try
			{
				if (product.LoadSpan.Name.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@Name", DataDefinitionsBase.NameColumn, product.Name);
					query.AppendFormat("[{0}]{1}", DataDefinitionsBase.Name, " = @Name,");
				}
				if (product.LoadSpan.Description.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@Description", DataDefinitionsBase.DescriptionColumn, product.Description);
					query.AppendFormat("[{0}]{1}", DataDefinitionsBase.Description, " = @Description,");
				}
				if (product.LoadSpan.AvailableToEUD.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@AvailableToEUD", DataDefinitionsBase.AvailableToEUDColumn, product.AvailableToEUD);
					query.AppendFormat("[{0}]{1}", DataDefinitionsBase.AvailableToEUD, " = @AvailableToEUD,");
				}
				if (product.LoadSpan.AllowPartialQuantities.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@AllowPartialQuantities", DataDefinitionsBase.AllowPartialQuantitiesColumn, product.AllowPartialQuantities);
					query.AppendFormat("[{0}]{1}", DataDefinitionsBase.AllowPartialQuantities, " = @AllowPartialQuantities,");
				}
				if (product.LoadSpan.AssetType.State == LoadSpanState.Dirty)
				{
					// A new, unsaved asset type sets the foreign key to NULL. Otherwise the asset
					// type's identifier is stored.
					if (product.AssetType.IsNew)
					{
						DataAccessService.AddParameter("@AssetTypeIdentifier", DataDefinitionsBase.AssetTypeIdentifierColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@AssetTypeIdentifier", DataDefinitionsBase.AssetTypeIdentifierColumn, product.AssetType.Identifier);
					}
					query.AppendFormat("[{0}]{1}", DataDefinitionsBase.AssetTypeIdentifier, " = @AssetTypeIdentifier,");
				}

				// Removes the comma left after the last SET assignment.
				query.Remove(query.Length - 1, 1);
				query.Append(" WHERE " + DataDefinitionsBase.Identifier + " = @identifier");

				// @identifier is added after all field parameters and compared with the ID column
				// to pick the row to change.
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, product.Identifier);
				DataAccessService.Execute(CommandType.Text, query.ToString());
			}
			catch (SqlException sqlException)
			{
				// Same single retry as Insert. Parameters are cleared because the recursive call
				// adds them again under the same names, and the outer finally clears again
				// afterward.
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish("A SQL deadlock or connection error occurred. The update statment will be executed one more time." + Environment.NewLine + ExceptionManager.BuildMessage(sqlException), LogEntryLevel.Warning);
					DataAccessService.ClearParameters();
					Update(product, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				DataAccessService.ClearParameters();
			}

		}

		#endregion

		#region Load methods

		/// <summary>
		/// Loads an Product entity.
		/// </summary>
		/// <param name="product">The product to load.</param>
		protected Fenvolia.cSupport.Entities.Product Load(Fenvolia.cSupport.Entities.Generated.ProductBase product)
		{
			ValidateEntity(product, "product");

			// The condition refers to @identifier, which must be on DataAccessService before
			// GetReader runs. The parameter is added inside try so the finally clears it whether
			// the load succeeds, finds nothing or throws.
			EntityQuery entityQuery = new EntityQuery();
			entityQuery.CustomWhereCondition = string.Format("{0}.{1} = @identifier", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			try
			{
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, product.Identifier);
				return Load(product, entityQuery);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// Loads an Product entity using the supplied <paramref name="entityQuery"/> with a default sql timeout.
		/// </summary>
		/// <param name="product">The product to load using the EntityQuery.</param>
		/// <param name="entityQuery"></param>
		protected Product Load(Fenvolia.cSupport.Entities.Generated.ProductBase product, EntityQuery entityQuery)
		{
			// Starts with one retry allowed.
			return Load(product, entityQuery, true);
		}

		/// <summary>
		/// Loads an Product entity using the supplied <paramref name="entityQuery"/>.
		/// </summary>
		/// <param name="product">The product to load using the EntityQuery.</param>
		/// <param name="entityQuery">The entity query.</param>
		/// <param name="reTryOnSqlException">if set to <c>true</c> retry on sql exception.</param>
		private Product Load(Fenvolia.cSupport.Entities.Generated.ProductBase product, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateEntity(product, "product");
			IDataReader reader = null;

			try
			{
				// GetReader builds the SELECT from the product's own load span, so only the
				// columns that span asks for are read.
				reader = GetReader(product.LoadSpan, entityQuery);
				if (reader != null && reader.Read())
				{
					// Only the first row is used, even if the query matches more.
					return LoadFromReader((Product) product, reader);
				}
				// Finding no row is an error on this path, unlike the loadSpan overload, which
				// returns null. This exception is not a SqlException, so it is never retried.
				EntryNotFoundException entryNotFoundException = new EntryNotFoundException("No entry was found for the supplied Identifier.");
				entryNotFoundException.AdditionalInformation.Add("Identifier", product.Identifier.ToString());
				throw entryNotFoundException;
			}
			catch (SqlException sqlException)
			{
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish("A SQL deadlock or connection error occurred. The select statment will be executed one more time." + Environment.NewLine + ExceptionManager.BuildMessage(sqlException), LogEntryLevel.Warning);
					// The failed reader is closed before re-running. Parameters are left in place
					// because the retry still needs the caller's @identifier.
					if (reader != null)
					{
						reader.Close();
					}
					return Load(product, entityQuery, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				// Closes the reader on every exit, including after the entity has been built from
				// it.
				if (reader != null)
				{
					reader.Close();
				}
			}
		}

		/// <summary>
		/// Loads the first Product entity matching the supplied <paramref name="entityQuery"/> and loadSpan.
		/// </summary>
		/// <param name="loadSpan">The loadSpan.</param>
		/// <param name="entityQuery">The entity query.</param>
		/// <returns><b>null</b> if no entry matches, otherwise the first matching entity.</returns>
		protected Product Load(ProductLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// Starts with one retry allowed.
			return Load(loadSpan, entityQuery, true);
		}

		/// <summary>
		/// Loads the first Product entity matching the supplied <paramref name="entityQuery"/> and loadSpan.
		/// </summary>
		/// <param name="loadSpan">The loadSpan.</param>
		/// <param name="entityQuery">The entity query.</param>
		/// <param name="reTryOnSqlException">if set to <c>true</c> retry on sql exception.</param>
		private Product Load(ProductLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
			IDataReader reader = null;

			try
			{
				reader = GetReader(loadSpan, entityQuery);
				if (reader != null && reader.Read())
				{
					// The identifier is read from the row, with 0 as the helper's default. The new
					// Product takes the requested span.
					Product product = new Product(DataAccessHelper.GetValueFromReader<int>(reader, DataDefinitionsBase.Identifier, 0), loadSpan);
					return LoadFromReader(product, reader);
				}
				// No match returns null rather than throwing.
				return null;
			}
			catch (SqlException sqlException)
			{
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish("A SQL deadlock or connection error occurred. The select statment will be executed one more time." + Environment.NewLine + ExceptionManager.BuildMessage(sqlException), LogEntryLevel.Warning);
					if (reader != null)
					{
						reader.Close();
					}
					return Load(loadSpan, entityQuery, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				if (reader != null)
				{
					reader.Close();
				}
			}
		}
		#endregion

		#region Load collection methods

		/// <summary>
		/// Loads a collection of Product entities using the supplied <paramref name="entityQuery"/> with a default sql timeout.
		/// </summary>
		/// <param name="entityQuery">The entity query.</param>
		protected virtual Fenvolia.cSupport.Entities.Collections.ProductCollection LoadCollection(Fenvolia.cSupport.Entities.LoadSpans.ProductLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// A null query gets a timeout of 30. Otherwise the query's own SqlTimeout is used.
			if (entityQuery != null)
			{
				return LoadCollection(loadSpan, entityQuery, entityQuery.SqlTimeout);
			}
			else
			{
			return LoadCollection(loadSpan, entityQuery, 30);
			}
		}

		/// <summary>
		/// Loads a collection of Product entities using the supplied <paramref name="entityQuery"/> and loadSpan.
		/// </summary>
		/// <param name="loadSpan"></param>
		/// <param name="entityQuery">The entity query.</param>
		/// <param name="commandTimeout">The command timeout.</param>
		protected virtual Fenvolia.cSupport.Entities.Collections.ProductCollection LoadCollection(Fenvolia.cSupport.Entities.LoadSpans.ProductLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			return LoadCollection(loadSpan, entityQuery, commandTimeout, true);
		}

		/// <summary>
		/// Loads a collection of Product entities using the supplied <paramref name="entityQuery"/> and loadSpan.
		/// </summary>
		/// <param name="loadSpan"></param>
		/// <param name="entityQuery">The entity query.</param>
		/// <param name="commandTimeout">The command timeout.</param>
		/// <param name="reTryOnSqlException">if set to <c>true</c> retry on sql exception.</param>
		private ProductCollection LoadCollection(Fenvolia.cSupport.Entities.LoadSpans.ProductLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			// Created before the query runs, so a result with no rows returns an empty collection
			// rather than null.
			ProductCollection entities = new ProductCollection();

			try
			{
				reader = GetReader(loadSpan, entityQuery, commandTimeout);
				if (reader != null && reader.Read())
				{
					// IsLoading is raised before the Add loop and lowered after it. The do-while
					// handles the row already consumed by the first Read before it reads the next
					// one.
					entities.IsLoading = true;

					Product product = null;
					do
					{
						// Each row gets its own Product, built from that row's ID and the shared
						// span, then filled by LoadFromReader.
						product = new Product(DataAccessHelper.GetValueFromReader<int>(reader, DataDefinitionsBase.Identifier, 0), loadSpan);
						entities.Add(LoadFromReader(product, reader));
					}
					while (reader.Read());

					entities.IsLoading = false;
				}

				return entities;
			}
			catch (SqlException sqlException)
			{
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish("A SQL deadlock or connection error occurred. The select statment will be executed one more time." + Environment.NewLine + ExceptionManager.BuildMessage(sqlException), LogEntryLevel.Warning);
					if (reader != null)
					{
						reader.Close();
					}
					// The retry reruns with the same span, query and timeout, and allows no
					// further retries.
					return LoadCollection(loadSpan, entityQuery, commandTimeout, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				if (reader != null)
				{
					reader.Close();
				}
			}
		}
		#endregion

		#region GetCollectionCount methods

		/// <summary>
		/// Gets the collection count.
		/// </summary>
		/// <param name="entityQuery">The entity query.</param>
		internal int GetCollectionCount(EntityQuery entityQuery)
		{
			// Same timeout choice as LoadCollection: the query's SqlTimeout, or 30 when no query
			// is given.
			if (entityQuery != null)
			{
				return GetCollectionCount(entityQuery, entityQuery.SqlTimeout);
			}
			else
			{
				return GetCollectionCount(entityQuery, 30);
			}
		}

		/// <summary>
		/// Gets the collection count.
		/// </summary>
		/// <param name="entityQuery">The entity query.</param>
		/// <param name="commandTimeout">The command timeout.</param>
		internal int GetCollectionCount(EntityQuery entityQuery, int commandTimeout)
		{
			return GetCollectionCount(entityQuery, commandTimeout, true);
		}

		/// <summary>
		/// Gets the collection count.
		/// </summary>
		/// <param name="entityQuery">The entity query.</param>
		/// <param name="commandTimeout">The command timeout.</param>
		/// <param name="reTryOnSqlException">if set to <c>true</c> retry on sql exception.</param>
		private int GetCollectionCount(EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			// Example: with no query the text is SELECT COUNT(PRODUCTS.ID) FROM PRODUCTS, counting
			// every row. A query adds its joins and resolved where clause but no sort or paging,
			// so the count covers all matching rows regardless of page.
			StringBuilder query = new StringBuilder();
			query.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);
			if (entityQuery != null)
			{
				query.Append(entityQuery.GetJoinStatement(DataDefinitionsBase.AddJoinsForPropertyName));
				query.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
			}

			try
			{
				// The scalar is unboxed straight to int, which matches COUNT's int result in SQL
				// Server.
				return (int)DataAccessService.ExecuteScalar(CommandType.Text, query.ToString(), commandTimeout);
			}
			catch (SqlException sqlException)
			{
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish("A SQL deadlock or connection error occurred. The select statment will be executed one more time." + Environment.NewLine + ExceptionManager.BuildMessage(sqlException), LogEntryLevel.Warning);
					// No parameters are added in this method, so the retry needs no clearing.
					return GetCollectionCount(entityQuery, commandTimeout, false);
				}
				else
				{
					throw;
				}
			}
		}
		#endregion

		#region GetReader Methods
		/// <summary>
		/// Gets a <see cref="System.Data.IDataReader">IDataReader</see> for an Product.
		/// </summary>
		/// <param name="loadSpan">The loadSpan.</param>
		/// <param name="entityQuery">The entity query.</param>
		protected IDataReader GetReader(ProductLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// Uses 30 regardless of entityQuery.SqlTimeout. Callers that want the query's timeout
			// use the three-argument overload, as LoadCollection does.
			return GetReader(loadSpan, entityQuery, 30);
		}

		/// <summary>
		/// Gets a <see cref="System.Data.IDataReader">IDataReader</see> for an Product.
		/// </summary>
		/// <param name="loadSpan">The loadSpan.</param>
		/// <param name="entityQuery">The entity query.</param>
		/// <param name="commandTimeout">The command timeout.</param>
		protected IDataReader GetReader(ProductLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			// The command runs before the reader is returned. The caller owns the reader and must
			// close it, which each caller here does in a finally block.
			string sql = GetSelectStatement(loadSpan, entityQuery);
			DataAccessService.Execute(CommandType.Text, sql, out reader, commandTimeout);
			return reader;
		}
		#endregion

		#region LoadFromReader

		/// <summary>
		/// Loads the product using the supplied <paramref name="reader"/>.
		/// </summary>
		/// <param name="product">The product.</param>
		/// <param name="reader">The reader.</param>
		protected Product LoadFromReader(Product product, IDataReader reader)
		{
			ValidateEntity(product, "product");

			// When the span does not ask for properties, the product is returned with only the
			// identifier it was built with.
			if (product.LoadSpan.LoadProperties)
			{
				#region EntityData
				// All assignments happen between SetLoadingStatus(true) and
				// SetLoadingStatus(false), so the entity is flagged as loading while its setters
				// run.
				product.SetLoadingStatus(true);
				// A field is read only when the span asks for it and it is not dirty.
				// GetColumnsToSelect uses the same tests, so every column read here is in the
				// SELECT, and unsaved edits are not overwritten.
				if (product.LoadSpan.Name.Load && product.LoadSpan.Name.State != LoadSpanState.Dirty)
				{
					// The helper's default here is string.Empty, not null.
					product.Name = DataAccessHelper.GetValueFromReader<string>(reader, DataDefinitionsBase.Name, string.Empty);
				}
				if (product.LoadSpan.Description.Load && product.LoadSpan.Description.State != LoadSpanState.Dirty)
				{
					product.Description = DataAccessHelper.GetValueFromReader<string>(reader, DataDefinitionsBase.Description, string.Empty);
				}
				if (product.LoadSpan.AvailableToEUD.Load && product.LoadSpan.AvailableToEUD.State != LoadSpanState.Dirty)
				{
					product.AvailableToEUD = DataAccessHelper.GetValueFromReader<bool>(reader, DataDefinitionsBase.AvailableToEUD, false);
				}
				if (product.LoadSpan.AllowPartialQuantities.Load && product.LoadSpan.AllowPartialQuantities.State != LoadSpanState.Dirty)
				{
					product.AllowPartialQuantities = DataAccessHelper.GetValueFromReader<bool>(reader, DataDefinitionsBase.AllowPartialQuantities, false);
				}
				int assetTypeIdentifier = 0;
				if (product.LoadSpan.AssetType.Load && product.LoadSpan.AssetType.State != LoadSpanState.Dirty)
				{
					// 0 is the helper's default here, and any value above 0 is treated as a real
					// asset type.
					assetTypeIdentifier = DataAccessHelper.GetValueFromReader<int>(reader, DataDefinitionsBase.AssetTypeIdentifier, 0);
					if (assetTypeIdentifier > 0)
					{
						// If the current AssetType already has this ID, it is kept with whatever
						// it has loaded. Only a different ID replaces it with a new AssetType
						// holding just that identifier.
						if (assetTypeIdentifier != product.AssetType.Identifier)
						{
							product.AssetType = new AssetType(assetTypeIdentifier);
						}
					}
					else
					{
						// A value of 0 or below leaves the product with an AssetType built by the
						// parameterless constructor.
						product.AssetType = new AssetType();
					}
				}
				product.SetLoadingStatus(false);
				#endregion
			}

			return product;
		}
		#endregion
			
		#region GetSelectStatement
		/// <summary>
		/// Gets the select statement for an Product based on the loadSpan, and entityQuery.
		/// </summary>
		/// <param name="loadSpan">The loadSpan.</param>
		/// <param name="entityQuery">The entity query.</param>
		protected string GetSelectStatement(ProductLoadSpan loadSpan, EntityQuery entityQuery)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
			// Non-paged example: SELECT PRODUCTS.ID, PRODUCTS.[NAME] FROM PRODUCTS, followed by
			// the query's joins, its where clause and an optional ORDER BY.
			StringBuilder query = new StringBuilder("SELECT ");

			string columnsToSelect = GetColumnsToSelect(loadSpan);
			query.Append(columnsToSelect);

			// When paging, the sort goes into ROW_NUMBER() instead of a trailing ORDER BY. It
			// defaults to PRODUCTS.ID when no sort expression is given.
			if (entityQuery != null && entityQuery.EnablePaging)
			{
				query.Append(", ROW_NUMBER() OVER(ORDER BY ");
				if (string.IsNullOrEmpty(entityQuery.SortExpression))
				{
					query.Append(string.Format("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier));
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

			// A plain ORDER BY is added only without paging. The paged form orders by RowNum in
			// the outer query instead.
			if (entityQuery != null && !string.IsNullOrEmpty(entityQuery.SortExpression) && !entityQuery.EnablePaging)
			{
				query.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
			}

			if (entityQuery != null && entityQuery.EnablePaging)
			{
				// The paged inner query becomes a derived table aliased PRODUCTS, which lets the
				// same PRODUCTS-qualified column list select from it. Example: StartRowIndex 20
				// and MaximumRows 10 give RowNum BETWEEN 21 AND 30, the 1-based rows 21 to 30.
				query.Insert(0, string.Format("SELECT {0} FROM (", columnsToSelect));
				query.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", DataDefinitionsBase.Table, (entityQuery.StartRowIndex + 1).ToString(), (entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
			}

			return query.ToString();
		}

		/// <summary>
		/// Gets the columns to select for an Product based on the loadSpan.
		/// </summary>
		/// <param name="loadSpan">The loadSpan.</param>
		protected string GetColumnsToSelect(ProductLoadSpan loadSpan)
		{
			StringBuilder columns = new StringBuilder();
			// ID is always selected first because the Load paths build each Product from it before
			// reading the other columns.
			columns.AppendFormat("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);
			// These conditions match LoadFromReader. Changing one without the other leaves either
			// a column that is read but not selected, or one that is selected and never read.
			if (loadSpan.Name.Load && loadSpan.Name.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Name);
			}
			if (loadSpan.Description.Load && loadSpan.Description.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Description);
			}
			if (loadSpan.AvailableToEUD.Load && loadSpan.AvailableToEUD.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.AvailableToEUD);
			}
			if (loadSpan.AllowPartialQuantities.Load && loadSpan.AllowPartialQuantities.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.AllowPartialQuantities);
			}
			if (loadSpan.AssetType.Load && loadSpan.AssetType.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.AssetTypeIdentifier);
			}

			return columns.ToString();
		}

		#endregion

		#region GetDuplicateEntity
		/// <summary>
		/// Gets a duplicate entity based on the <see cref="Product"/> properties.
		/// </summary>
		/// <param name="product">The product.</param>
		/// <param name="loadSpan">The loadSpan.</param>
		/// <returns><b>null</b> if no duplicate entry exists, otherwise the duplicate existing entity.</returns>
		internal virtual Product GetDuplicateEntity(Product product, ProductLoadSpan loadSpan)
		{
			ValidateEntity(product, "product", false); //New products are allowed
			ValidateLoadSpan(loadSpan, "loadSpan");
			
			IDataReader reader = null;
			StringBuilder whereClause = new StringBuilder();

			// Excluding the product's own ID keeps a saved product from matching itself. For a
			// product not yet saved, its current identifier is compared as is.
			whereClause.Append(DataDefinitionsBase.Identifier);
			whereClause.Append(" != @identifier ");

			try
			{
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, product.Identifier);

				// The duplicate test is a case-insensitive NAME match, using LOWER on both sides,
				// plus an equal ID_ASSET_TYPE. Example: a product named Widget with asset type 7
				// matches any other row named WIDGET or widget whose asset type is 7.
				DataAccessService.AddParameter("@Name", DataDefinitionsBase.NameColumn, product.Name);
				whereClause.Append(" AND LOWER(");
				whereClause.AppendFormat("[{0}]", DataDefinitionsBase.Name);
				whereClause.Append(") = LOWER(@Name)");
				DataAccessService.AddParameter("@AssetType", DataDefinitionsBase.AssetTypeIdentifierColumn, product.AssetType.Identifier);
				whereClause.Append(" AND ");
				whereClause.AppendFormat("[{0}]", DataDefinitionsBase.AssetTypeIdentifier);
				whereClause.Append(" = @AssetType");

				// The clause is passed as a custom condition. The @identifier, @Name and
				// @AssetType parameters must stay on DataAccessService until GetReader has
				// executed.
				EntityQuery entityQuery = new EntityQuery();
				entityQuery.CustomWhereCondition = whereClause.ToString();

				reader = GetReader(loadSpan, entityQuery);
				// Only the first duplicate found is loaded and returned.
				if (reader != null && reader.Read())
				{
					Product entity = new Product(DataAccessHelper.GetValueFromReader<int>(reader, DataDefinitionsBase.Identifier, 0), loadSpan);
					return LoadFromReader(entity, reader);
				}
				else
				{
					return null;
				}
			}
			finally
			{
				// Parameters are cleared and the reader closed on every exit, including a thrown
				// SqlException, which this method does not retry.
				DataAccessService.ClearParameters();
				if (reader != null)
				{
					reader.Close();
				}
			}
		}
		#endregion
		
		/// <summary>
		/// This nested class defines the data table's structure
		/// </summary>
		internal class DataDefinitionsBase
		{
			#region Table Info
			/// <summary>
			/// Names used when building SQL: the table name, each column name, and a ColumnInfo for
			/// each column that gives AddParameter its parameter type, plus a length of 50 for
			/// NAME.
			/// </summary>
			public const string Table = "PRODUCTS";

			public const string Identifier = "ID";
			public static readonly ColumnInfo IdentifierColumn = new ColumnInfo(DataDefinitionsBase.Identifier, ParameterType.Int32);
			public const string Name = "NAME";
			public static readonly ColumnInfo NameColumn = new ColumnInfo(DataDefinitionsBase.Name, ParameterType.String, 50);
			public const string Description = "DESCRIPTION";
			public static readonly ColumnInfo DescriptionColumn = new ColumnInfo(DataDefinitionsBase.Description, ParameterType.Text);
			public const string AvailableToEUD = "AVAILABLE_TO_EUD";
			public static readonly ColumnInfo AvailableToEUDColumn = new ColumnInfo(DataDefinitionsBase.AvailableToEUD, ParameterType.Boolean);
			public const string AllowPartialQuantities = "ALLOW_PARTIAL_QUANTITIES";
			public static readonly ColumnInfo AllowPartialQuantitiesColumn = new ColumnInfo(DataDefinitionsBase.AllowPartialQuantities, ParameterType.Boolean);
			public const string AssetTypeIdentifier = "ID_ASSET_TYPE";
			public static readonly ColumnInfo AssetTypeIdentifierColumn = new ColumnInfo(DataDefinitionsBase.AssetTypeIdentifier, ParameterType.Int32);
			#endregion

			/// <summary>
			/// Maps a property name, optionally followed by text such as a sort direction, to its
			/// qualified column, using the PRODUCTS table name when no alias is given. Example:
			/// "Name DESC" with no alias becomes "PRODUCTS.NAME DESC". A name that no branch
			/// matches throws NotSupportedException.
			/// </summary>
			public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
			{
				if (string.IsNullOrEmpty(tableAlias))
				{
					tableAlias = DataDefinitionsBase.Table;
				}

				string resolvedName = string.Format("{0}.", tableAlias);

				#region Property to Column mappings
				// Paths under AssetType. have that prefix stripped and are resolved by the asset
				// type definitions against the alias ASSET_TYPES__ID_ASSET_TYPE, the same alias
				// that AddJoinsForPropertyName creates.
				if (valueContainingPropertyName.StartsWith("AssetType."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("AssetType.", string.Empty);
					return AssetTypeProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "ASSET_TYPES", DataDefinitionsBase.AssetTypeIdentifier));
				}
				else if (valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier "))
				{
					// A match needs the exact name, or the name followed by a space, so a longer
					// property that merely starts with the same letters is not taken here. Replace
					// swaps every occurrence of the name in the string.
					return valueContainingPropertyName.Replace("Identifier", resolvedName + DataDefinitionsBase.Identifier);
				}
				else if (valueContainingPropertyName.Equals("Name") || valueContainingPropertyName.StartsWith("Name "))
				{
					return valueContainingPropertyName.Replace("Name", resolvedName + DataDefinitionsBase.Name);
				}
				else if (valueContainingPropertyName.Equals("Description") || valueContainingPropertyName.StartsWith("Description "))
				{
					return valueContainingPropertyName.Replace("Description", resolvedName + DataDefinitionsBase.Description);
				}
				else if (valueContainingPropertyName.Equals("AvailableToEUD") || valueContainingPropertyName.StartsWith("AvailableToEUD "))
				{
					return valueContainingPropertyName.Replace("AvailableToEUD", resolvedName + DataDefinitionsBase.AvailableToEUD);
				}
				else if (valueContainingPropertyName.Equals("AllowPartialQuantities") || valueContainingPropertyName.StartsWith("AllowPartialQuantities "))
				{
					return valueContainingPropertyName.Replace("AllowPartialQuantities", resolvedName + DataDefinitionsBase.AllowPartialQuantities);
				}
				#endregion

				throw new NotSupportedException(string.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
			}

			/// <summary>
			/// Adds at most one join to ASSET_TYPES, and only for properties under AssetType.;
			/// other properties add nothing. The anonymous delegate skips the join when any
			/// existing entry already contains the alias, so several AssetType paths share one
			/// join.
			/// </summary>
			public static void AddJoinsForPropertyName(string valueContainingPropertyName, List<string> joins, bool innerJoin, string tableAlias)
			{
				if (string.IsNullOrEmpty(tableAlias))
				{
					tableAlias = DataDefinitionsBase.Table;
				}

				#region Table to Table joins
				if (valueContainingPropertyName.StartsWith("AssetType."))
				{
					string joinTableAlias = string.Format("{0}__{1}", "ASSET_TYPES", DataDefinitionsBase.AssetTypeIdentifier);
					if (joins.TrueForAll(delegate(string value) { return (!value.Contains(joinTableAlias)); }))
					{
						// Example with no alias and innerJoin false: " LEFT OUTER JOIN ASSET_TYPES
						// AS ASSET_TYPES__ID_ASSET_TYPE ON PRODUCTS.ID_ASSET_TYPE =
						// ASSET_TYPES__ID_ASSET_TYPE.ID".
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", "ASSET_TYPES", joinTableAlias, tableAlias, DataDefinitionsBase.AssetTypeIdentifier, Identifier));
					}
				}
				#endregion
			}
		}
	}
}
