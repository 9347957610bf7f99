/*
 * Reads and writes VENDOR_PRODUCTS rows for VendorProduct entities by building SQL text and
 * sending it through the shared DataAccessService. Each operation adds its named parameters to
 * DataAccessService first, runs one command, and clears the parameters in a finally block, so
 * commands must not overlap on that service. The load span decides which columns are selected,
 * written or copied back: writes use only fields marked Dirty, and reads skip Dirty fields so
 * unsaved values survive a reload. Every database call is retried once, without the retry flag,
 * when a SqlException carries number 1205; any other SqlException is rethrown. The nested
 * DataDefinitionsBase class maps property paths such as "Customer.Name" to column names and join
 * clauses for EntityQuery filtering and sorting.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;

using Fenvolia.Data.Access;
using Fenvolia.Exceptions;
using Fenvolia.LoggingManagement;

using Fenvolia.cSupport;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.Collections;

namespace Fenvolia.cSupport.Providers.Generated
{
	/// <summary>
	/// Base class for the VendorProductProvider.
	/// </summary>
	internal abstract class VendorProductProviderBase : ProviderBase
	{
		#region Constructors

		/// <summary>
		/// Creates a new VendorProductProviderBase class.
		/// </summary>
		protected VendorProductProviderBase()
		{
		}

		#endregion

		#region CRUD Methods

		/// <summary>
		/// Builds an entity that carries only the identifier and load span, then fills it through
		/// Load; a missing row ends in EntryNotFoundException instead of a null return.
		/// </summary>
		internal virtual VendorProduct Get(int identifier, VendorProductLoadSpan loadSpan)
		{
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");
			VendorProduct vendorProduct = new VendorProduct(identifier, loadSpan);
			return Load(vendorProduct);
		}

		/// <summary>
		/// Refreshes an existing entity in place from its Identifier and LoadSpan; the entity
		/// returned by Load is the same object, so it is discarded here.
		/// </summary>
		internal virtual void Fill(Entities.Generated.VendorProductBase vendorProduct)
		{
			Load(vendorProduct);
		}
		
		/// <summary>
		/// Public entry point that allows one retry; the private overload passes false on its retry
		/// so it cannot repeat more than once.
		/// </summary>
		internal virtual void Insert(VendorProduct vendorProduct)
		{
			Insert(vendorProduct, true);
		}
		
		private void Insert(VendorProduct vendorProduct, bool reTryOnSqlException)
		{
			// The third argument differs from the Update call, so validation rules for a new
			// entity differ from those for a saved one.
			ValidateEntity(vendorProduct, "vendorProduct", false);
			ValidateLoadSpan(vendorProduct.LoadSpan, "vendorProduct.LoadSpan");
			int identityValue = 0;
			try
			{
				// Only fields whose load span state is Dirty become columns; e.g. with Price and
				// Customer dirty the text is "INSERT INTO VENDOR_PRODUCTS ([PRICE],[ID_CUSTOMER])
				// VALUES (@Price,@CustomerIdentifier) SET @identifier = SCOPE_IDENTITY()".
				StringBuilder insertStatement = new StringBuilder("INSERT INTO VENDOR_PRODUCTS");
				if (vendorProduct.LoadSpan.IsDirty)
				{
					insertStatement.Append(" (");
					StringBuilder valueStatement = new StringBuilder(" VALUES (");
					if (vendorProduct.LoadSpan.Price.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@Price", DataDefinitionsBase.PriceColumn, vendorProduct.Price);
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.Price);
						valueStatement.Append("@Price,");
					}
					if (vendorProduct.LoadSpan.Customer.State == LoadSpanState.Dirty)
					{
						// A missing or still-new related entity is written as NULL, because only a
						// saved entity's Identifier is stored in the foreign key column.
						if (vendorProduct.Customer == null || vendorProduct.Customer.IsNew)
						{
							DataAccessService.AddParameter("@CustomerIdentifier", DataDefinitionsBase.CustomerIdentifierColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@CustomerIdentifier", DataDefinitionsBase.CustomerIdentifierColumn, vendorProduct.Customer.Identifier);
						}
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.CustomerIdentifier);
						valueStatement.Append("@CustomerIdentifier,");
					}
					if (vendorProduct.LoadSpan.Company.State == LoadSpanState.Dirty)
					{
						if (vendorProduct.Company == null || vendorProduct.Company.IsNew)
						{
							DataAccessService.AddParameter("@CompanyIdentifier", DataDefinitionsBase.CompanyIdentifierColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@CompanyIdentifier", DataDefinitionsBase.CompanyIdentifierColumn, vendorProduct.Company.Identifier);
						}
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.CompanyIdentifier);
						valueStatement.Append("@CompanyIdentifier,");
					}
					if (vendorProduct.LoadSpan.SupportRepresentative.State == LoadSpanState.Dirty)
					{
						if (vendorProduct.SupportRepresentative == null || vendorProduct.SupportRepresentative.IsNew)
						{
							DataAccessService.AddParameter("@SupportRepresentativeIdentifier", DataDefinitionsBase.SupportRepresentativeIdentifierColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@SupportRepresentativeIdentifier", DataDefinitionsBase.SupportRepresentativeIdentifierColumn, vendorProduct.SupportRepresentative.Identifier);
						}
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.SupportRepresentativeIdentifier);
						valueStatement.Append("@SupportRepresentativeIdentifier,");
					}
					if (vendorProduct.LoadSpan.Product.State == LoadSpanState.Dirty)
					{
						if (vendorProduct.Product == null || vendorProduct.Product.IsNew)
						{
							DataAccessService.AddParameter("@ProductIdentifier", DataDefinitionsBase.ProductIdentifierColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@ProductIdentifier", DataDefinitionsBase.ProductIdentifierColumn, vendorProduct.Product.Identifier);
						}
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.ProductIdentifier);
						valueStatement.Append("@ProductIdentifier,");
					}
					// Each column and value was appended with a trailing comma, so the last
					// character of both lists is dropped before the closing parentheses.
					insertStatement.Remove(insertStatement.Length - 1, 1);
					valueStatement.Remove(valueStatement.Length - 1, 1);
					valueStatement.Append(")");
					insertStatement.Append(")");
					insertStatement.Append(valueStatement.ToString());
				}
				else
				{
					// When nothing is dirty the row is still created, with the column defaults the
					// table defines.
					insertStatement.Append(" DEFAULT VALUES");
				}
				// Output parameter read after Execute; SCOPE_IDENTITY returns the identity created
				// by this INSERT within the same batch.
				DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Int32, 4);
				insertStatement.Append(" SET @identifier = SCOPE_IDENTITY()");
				DataAccessService.Execute(CommandType.Text, insertStatement.ToString());
				DataAccessService.GetParameterValue("@identifier", out identityValue);
			}
			catch (SqlException sqlException)
			{
				// Only SqlException number 1205 with the flag still true triggers the retry; the
				// nested call passes false, so a second failure propagates.
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);
					// Parameters from the failed attempt are removed first, otherwise the retry
					// would add @Price and the others a second time.
					DataAccessService.ClearParameters();
					Insert(vendorProduct, false);
					// Returning here skips SetIdentifier below, where identityValue is still 0;
					// the nested call has already set the identifier.
					return;
				}
				else
				{
					throw;
				}
			}
			finally
			{
				// Runs on success, rethrow and retry alike, so no parameter from this command is
				// left for the next one.
				DataAccessService.ClearParameters();
			}
			// Gives the entity its database identifier, which Update later uses in its WHERE
			// clause.
			vendorProduct.SetIdentifier(identityValue);
		}
		
		internal virtual void Update(VendorProduct vendorProduct)
		{
			Update(vendorProduct, true);
		}
		
		/// <summary>
		/// Same dirty-field and retry pattern as Insert, but writes a SET list against the existing
		/// row identified by vendorProduct.Identifier.
		/// </summary>
		private void Update(VendorProduct vendorProduct, bool reTryOnSqlException)
		{
			ValidateEntity(vendorProduct, "vendorProduct");
			ValidateLoadSpan(vendorProduct.LoadSpan, "vendorProduct.LoadSpan");
			// Nothing is sent when the load span reports no dirty base fields.
			if (!vendorProduct.LoadSpan.IsBaseDirty)
			{
				return;
			}

			// E.g. with only Price dirty and Identifier 7 this becomes "UPDATE VENDOR_PRODUCTS SET
			// [PRICE] = @Price WHERE ID = @identifier" with @identifier set to 7.
			StringBuilder statement = new StringBuilder("UPDATE VENDOR_PRODUCTS SET ");
			try
			{
				
				if(vendorProduct.LoadSpan.Price.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@Price", DataDefinitionsBase.PriceColumn, vendorProduct.Price);
					statement.AppendFormat("[{0}]{1}", DataDefinitionsBase.Price, " = @Price,");
				}
				if(vendorProduct.LoadSpan.Customer.State == LoadSpanState.Dirty)
				{
					// Same null-or-new rule as Insert: the foreign key is cleared to NULL instead
					// of pointing at an unsaved entity.
					if (vendorProduct.Customer == null || vendorProduct.Customer.IsNew)
					{
						DataAccessService.AddParameter("@CustomerIdentifier", DataDefinitionsBase.CustomerIdentifierColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@CustomerIdentifier", DataDefinitionsBase.CustomerIdentifierColumn, vendorProduct.Customer.Identifier);
					}
					statement.AppendFormat("[{0}]{1}", DataDefinitionsBase.CustomerIdentifier, " = @CustomerIdentifier,");
				}
				if(vendorProduct.LoadSpan.Company.State == LoadSpanState.Dirty)
				{
					if (vendorProduct.Company == null || vendorProduct.Company.IsNew)
					{
						DataAccessService.AddParameter("@CompanyIdentifier", DataDefinitionsBase.CompanyIdentifierColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@CompanyIdentifier", DataDefinitionsBase.CompanyIdentifierColumn, vendorProduct.Company.Identifier);
					}
					statement.AppendFormat("[{0}]{1}", DataDefinitionsBase.CompanyIdentifier, " = @CompanyIdentifier,");
				}
				if(vendorProduct.LoadSpan.SupportRepresentative.State == LoadSpanState.Dirty)
				{
					if (vendorProduct.SupportRepresentative == null || vendorProduct.SupportRepresentative.IsNew)
					{
						DataAccessService.AddParameter("@SupportRepresentativeIdentifier", DataDefinitionsBase.SupportRepresentativeIdentifierColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@SupportRepresentativeIdentifier", DataDefinitionsBase.SupportRepresentativeIdentifierColumn, vendorProduct.SupportRepresentative.Identifier);
					}
					statement.AppendFormat("[{0}]{1}", DataDefinitionsBase.SupportRepresentativeIdentifier, " = @SupportRepresentativeIdentifier,");
				}
				if(vendorProduct.LoadSpan.Product.State == LoadSpanState.Dirty)
				{
					if (vendorProduct.Product == null || vendorProduct.Product.IsNew)
					{
						DataAccessService.AddParameter("@ProductIdentifier", DataDefinitionsBase.ProductIdentifierColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@ProductIdentifier", DataDefinitionsBase.ProductIdentifierColumn, vendorProduct.Product.Identifier);
					}
					statement.AppendFormat("[{0}]{1}", DataDefinitionsBase.ProductIdentifier, " = @ProductIdentifier,");
				}
				// Drops the trailing comma left by the last SET item before the WHERE clause is
				// appended.
				statement.Remove(statement.Length - 1, 1);
				statement.Append(" WHERE ID = @identifier");
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, vendorProduct.Identifier);
				DataAccessService.Execute(CommandType.Text, statement.ToString());
			}
			catch (SqlException sqlException)
			{
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					// The retry needs no return because no statement follows the catch block.
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);
					DataAccessService.ClearParameters();
					Update(vendorProduct, false);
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

		#region Load Methods

		/// <summary>
		/// Loads the provided <see cref="Fenvolia.cSupport.Entities.Generated.VendorProductBase"/> by its identifier.
		/// </summary>
		/// <param name="vendorProduct">The <see cref="Fenvolia.cSupport.Entities.Generated.VendorProductBase"/> being loaded.</param>
		/// <exception cref="ArgumentNullException"><em>vendorProduct</em> is a null reference.</exception>
		protected VendorProduct Load(Entities.Generated.VendorProductBase vendorProduct)
		{
			// Builds a WHERE clause "VENDOR_PRODUCTS.ID = @identifier" that is resolved into the
			// select through the EntityQuery.
			ValidateEntity(vendorProduct, "vendorProduct");
			EntityQuery entityQuery = new EntityQuery();
			entityQuery.CustomWhereCondition = string.Format("{0}.{1} = @identifier", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);
			try
			{
				// The parameter must be added before Load runs the reader, since the select text
				// only names @identifier.
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, vendorProduct.Identifier);
				return Load(vendorProduct, entityQuery);
			}
			finally
			{
				// Cleared after the reader has been read and closed, even when Load throws
				// EntryNotFoundException.
				DataAccessService.ClearParameters();
			}
		}

		protected VendorProduct Load(Entities.Generated.VendorProductBase vendorProduct, EntityQuery entityQuery)
		{
			return Load(vendorProduct, entityQuery, true);
		}
		
		/// <summary>
		/// Fills the given entity from the first row only; an empty result raises
		/// EntryNotFoundException carrying the identifier, unlike the load-span overload, which
		/// returns null.
		/// </summary>
		private VendorProduct Load(Entities.Generated.VendorProductBase vendorProduct, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateEntity(vendorProduct, "vendorProduct");
			IDataReader reader = null;
			try
			{
				// The entity's own load span picks the columns, so LoadFromReader reads only what
				// was selected.
				reader = GetReader(vendorProduct.LoadSpan, entityQuery);
				if (reader != null && reader.Read())
				{
					// The cast assumes the passed base-typed entity is in fact a VendorProduct.
					return LoadFromReader((VendorProduct)vendorProduct, reader);
				}
				EntryNotFoundException entryNotFoundException = new EntryNotFoundException("No entry was found for the supplied Identifier.");
				entryNotFoundException.AdditionalInformation.Add("Identifier", vendorProduct.Identifier.ToString());
				throw entryNotFoundException;
			}
			catch (SqlException sqlException)
			{
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);
					// The reader is closed before the retry opens a new one; the finally block
					// closes it again afterwards.
					if (reader != null)
					{
						reader.Close();
					}
					// The parameters added by the caller are not cleared here, so the retried
					// select still finds @identifier.
					return Load(vendorProduct, entityQuery, reTryOnSqlException: false);
				}
				throw;
			}
			finally
			{
				if (reader != null)
				{
					reader.Close();
				}
			}
		}

		protected VendorProduct Load(VendorProductLoadSpan loadSpan, EntityQuery entityQuery)
		{
			return Load(loadSpan, entityQuery, true);
		}

		/// <summary>
		/// Creates a new entity from the first row, taking its identifier from the ID column, or
		/// returns null when no row matches.
		/// </summary>
		private VendorProduct Load(VendorProductLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
			IDataReader reader = null;
			try
			{
				reader = GetReader(loadSpan, entityQuery);
				if (reader != null && reader.Read())
				{
					// GetValueFromReader falls back to 0 when the column gives no value, so the
					// identifier defaults to 0 in that case.
					return LoadFromReader(new VendorProduct(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan), reader);
				}
				return null;
			}
			catch (SqlException sqlException)
			{
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);
					if (reader != null)
					{
						reader.Close();
					}
					return Load(loadSpan, entityQuery, reTryOnSqlException: false);
				}
				throw;
			}
			finally
			{
				if (reader != null)
				{
					reader.Close();
				}
			}
		}
		
		/// <summary>
		/// Uses the query's SqlTimeout, or 30 when no query is given; the unit is whatever
		/// DataAccessService expects for commandTimeout.
		/// </summary>
		protected virtual VendorProductCollection LoadCollection(VendorProductLoadSpan loadSpan, EntityQuery entityQuery)
		{
			if (entityQuery != null)
			{
				return LoadCollection(loadSpan, entityQuery, entityQuery.SqlTimeout);
			}
			return LoadCollection(loadSpan, entityQuery, 30);
		}

		protected virtual VendorProductCollection LoadCollection(VendorProductLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			return LoadCollection(loadSpan, entityQuery, commandTimeout, true);
		}
		
		/// <summary>
		/// Returns an empty collection, never null, when no rows match; each row becomes its own
		/// VendorProduct sharing the one load span object.
		/// </summary>
		private VendorProductCollection LoadCollection(VendorProductLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
			IDataReader reader = null;
			VendorProductCollection collection = new VendorProductCollection();
			try
			{
				reader = GetReader(loadSpan, entityQuery, commandTimeout);
				if (reader != null && reader.Read())
				{
					// IsLoading is set around the adds so the collection can tell loading apart
					// from user additions; an exception inside the loop leaves it true.
					collection.IsLoading = true;
					VendorProduct entity = null;
					do
					{
						entity = new VendorProduct(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan);
						// LoadFromReader returns the same entity it receives, so the filled object
						// is the one added.
						collection.Add(LoadFromReader(entity, reader));
					} while (reader.Read());
					collection.IsLoading = false;
				}
				return collection;
			}
			catch (SqlException sqlException)
			{
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);
					if (reader != null)
					{
						reader.Close();
					}
					return LoadCollection(loadSpan, entityQuery, commandTimeout, false);
				}
				throw;
			}
			finally
			{
				if (reader != null)
				{
					reader.Close();
				}
			}
		}

		/// <summary>
		/// Counts rows matching the query's joins and WHERE clause; a null query counts the whole
		/// table with a 30 timeout.
		/// </summary>
		internal int GetCollectionCount(EntityQuery entityQuery)
		{
			if (entityQuery != null)
			{
				return GetCollectionCount(entityQuery, entityQuery.SqlTimeout);
			}
			return GetCollectionCount(entityQuery, 30);
		}

		internal int GetCollectionCount(EntityQuery entityQuery, int commandTimeout)
		{
			return GetCollectionCount(entityQuery, commandTimeout, true);
		}
		
		private int GetCollectionCount(EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			StringBuilder query = new StringBuilder();
			// E.g. with no query this is "SELECT COUNT(VENDOR_PRODUCTS.ID) FROM VENDOR_PRODUCTS";
			// COUNT of the key counts each row once.
			query.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);
			if(entityQuery != null)
			{
				// The same join and WHERE resolution as GetSelectStatement is used, so counts and
				// loaded pages agree.
				query.Append(entityQuery.GetJoinStatement(DataDefinitionsBase.AddJoinsForPropertyName));
				query.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
			}
			try
			{
				// The scalar is cast straight to int, which COUNT returns for SQL Server.
				return (int)DataAccessService.ExecuteScalar(CommandType.Text, query.ToString(), commandTimeout);
			}
			catch (SqlException sqlException)
			{
				if(reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);
					// No reader or parameters are involved here, so the retry only needs to run
					// the same text again.
					return GetCollectionCount(entityQuery, commandTimeout, false);
				}
				throw;
			}
		}
		
		/// <summary>
		/// Uses a fixed 30 timeout, not entityQuery.SqlTimeout, unlike LoadCollection.
		/// </summary>
		protected IDataReader GetReader(VendorProductLoadSpan loadSpan, EntityQuery entityQuery)
		{
			return GetReader(loadSpan, entityQuery, 30);
		}

		protected IDataReader GetReader(VendorProductLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
			IDataReader reader = null;
			string selectStatement = GetSelectStatement(loadSpan, entityQuery);
			// The reader comes back through the out argument; the caller owns it and must close
			// it, as the Load methods do in finally.
			DataAccessService.Execute(CommandType.Text, selectStatement, out reader, commandTimeout);
			return reader;
		}

		/// <summary>
		/// Copies selected columns onto the entity; the conditions must match GetColumnsToSelect
		/// exactly, since a column read here that was not selected would not be in the reader.
		/// </summary>
		protected VendorProduct LoadFromReader(VendorProduct vendorProduct, IDataReader reader)
		{
			ValidateEntity(vendorProduct, "vendorProduct");
			// When LoadProperties is false only the identifier, already set by the caller, is
			// kept.
			if (vendorProduct.LoadSpan.LoadProperties)
			{
				// Loading status is set around the assignments, so the property setters can tell
				// database values from user changes; an exception before the end leaves it set.
				vendorProduct.SetLoadingStatus(true);
				if (vendorProduct.LoadSpan.Price.Load && vendorProduct.LoadSpan.Price.State != LoadSpanState.Dirty)
				{
					// Dirty fields are skipped so a reload does not overwrite values the user
					// changed but has not saved.
					vendorProduct.Price = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Price, 0.0m);
				}
				int relatedEntityIdentifier = 0;

				#region Load relationship entity Customer

				if (vendorProduct.LoadSpan.Customer.Load && vendorProduct.LoadSpan.Customer.State != LoadSpanState.Dirty)
				{
					// A null foreign key reads as 0 through the default argument, which leads to
					// the empty-entity branch below.
					relatedEntityIdentifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.CustomerIdentifier, 0);
					if (relatedEntityIdentifier > 0)
					{
						// When the stored key equals the current entity's Identifier the existing
						// object, with any data it holds, is kept; only a different key replaces
						// it with a stub built from the identifier.
						if (relatedEntityIdentifier != vendorProduct.Customer.Identifier)
						{
							vendorProduct.Customer = new Customer(relatedEntityIdentifier);
						}
					}
					else
					{
						// A key of 0 or less gives a new empty Customer, which Insert and Update
						// treat as new and write back as NULL.
						vendorProduct.Customer = new Customer();
					}
				}

				#endregion

				#region Load relationship entity Company

				if (vendorProduct.LoadSpan.Company.Load && vendorProduct.LoadSpan.Company.State != LoadSpanState.Dirty)
				{
					// Same rule as Customer: keep a matching entity, replace on a different key,
					// or use an empty Company when the key is 0 or less.
					relatedEntityIdentifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.CompanyIdentifier, 0);
					if (relatedEntityIdentifier > 0)
					{
						if (relatedEntityIdentifier != vendorProduct.Company.Identifier)
						{
							vendorProduct.Company = new Company(relatedEntityIdentifier);
						}
					}
					else
					{
						vendorProduct.Company = new Company();
					}
				}

				#endregion

				#region Load relationship entity SupportRepresentative

				if (vendorProduct.LoadSpan.SupportRepresentative.Load && vendorProduct.LoadSpan.SupportRepresentative.State != LoadSpanState.Dirty)
				{
					// Same keep, replace or empty rule, applied to the ID_REP column.
					relatedEntityIdentifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.SupportRepresentativeIdentifier, 0);
					if (relatedEntityIdentifier > 0)
					{
						if (relatedEntityIdentifier != vendorProduct.SupportRepresentative.Identifier)
						{
							vendorProduct.SupportRepresentative = new SupportRepresentative(relatedEntityIdentifier);
						}
					}
					else
					{
						vendorProduct.SupportRepresentative = new SupportRepresentative();
					}
				}

				#endregion

				#region Load relationship entity Product

				if (vendorProduct.LoadSpan.Product.Load && vendorProduct.LoadSpan.Product.State != LoadSpanState.Dirty)
				{
					// Same keep, replace or empty rule, applied to the ID_PRODUCT column.
					relatedEntityIdentifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.ProductIdentifier, 0);
					if (relatedEntityIdentifier > 0)
					{
						if (relatedEntityIdentifier != vendorProduct.Product.Identifier)
						{
							vendorProduct.Product = new Product(relatedEntityIdentifier);
						}
					}
					else
					{
						vendorProduct.Product = new Product();
					}
				}

				#endregion
				// Reset only when LoadProperties was true, matching the SetLoadingStatus(true)
				// above.
				vendorProduct.SetLoadingStatus(false);
			}
			return vendorProduct;
		}

		#endregion
		#region SQL Related Methods

		/// <summary>
		/// Builds either a plain select or a paged select that numbers rows with ROW_NUMBER and
		/// wraps the result in a derived table.
		/// </summary>
		protected string GetSelectStatement(VendorProductLoadSpan loadSpan, EntityQuery entityQuery)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
			StringBuilder selectStatement = new StringBuilder("SELECT ");
			string columnsToSelect = GetColumnsToSelect(loadSpan);
			selectStatement.Append(columnsToSelect);
			if (entityQuery != null && entityQuery.EnablePaging)
			{
				// The row number follows the query's sort, or the ID column when no sort is given,
				// so pages have a fixed order.
				selectStatement.Append(", ROW_NUMBER() OVER(ORDER BY ");
				if (string.IsNullOrEmpty(entityQuery.SortExpression))
				{
					selectStatement.Append(string.Format("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier));
				}
				else
				{
					selectStatement.Append(entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
				}
				selectStatement.Append(") as RowNum");
			}
			// The trailing space keeps the table name apart from the join text that follows.
			selectStatement.AppendFormat(" FROM {0} ", VendorProductProviderBase.DataDefinitionsBase.Table);
			if(entityQuery != null)
			{
				selectStatement.Append(entityQuery.GetJoinStatement(DataDefinitionsBase.AddJoinsForPropertyName));
				selectStatement.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
			}
			// A paged query gets no inner ORDER BY; its order comes from RowNum in the outer query
			// instead.
			if (entityQuery != null && !string.IsNullOrEmpty(entityQuery.SortExpression) && !entityQuery.EnablePaging)
			{
				selectStatement.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
			}
			if (entityQuery != null && entityQuery.EnablePaging)
			{
				// The outer select reuses the table-qualified column list; this works because the
				// derived table is aliased with the table name.
				selectStatement.Insert(0, string.Format("SELECT {0} FROM (", columnsToSelect));
				// StartRowIndex is zero-based: StartRowIndex 20 and MaximumRows 10 give "RowNum
				// BETWEEN 21 AND 30", which is rows 21 to 30 inclusive.
				selectStatement.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", DataDefinitionsBase.Table, (entityQuery.StartRowIndex + 1).ToString(), (entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
			}
			return selectStatement.ToString();
		}
		
		protected string GetColumnsToSelect(VendorProductLoadSpan loadSpan)
		{
			StringBuilder columnsStatement = new StringBuilder();
			// ID is always selected, because entities are created from it and the count, paging
			// and where clauses use it.
			columnsStatement.AppendFormat("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);
			// Dirty fields are left out on purpose, which mirrors the skips in LoadFromReader.
			if (loadSpan.Price.Load && loadSpan.Price.State != LoadSpanState.Dirty)
			{
				columnsStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Price);
			}
			if (loadSpan.Customer.Load && loadSpan.Customer.State != LoadSpanState.Dirty)
			{
				columnsStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.CustomerIdentifier);
			}
			if (loadSpan.Company.Load && loadSpan.Company.State != LoadSpanState.Dirty)
			{
				columnsStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.CompanyIdentifier);
			}
			if (loadSpan.SupportRepresentative.Load && loadSpan.SupportRepresentative.State != LoadSpanState.Dirty)
			{
				columnsStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.SupportRepresentativeIdentifier);
			}
			if (loadSpan.Product.Load && loadSpan.Product.State != LoadSpanState.Dirty)
			{
				columnsStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ProductIdentifier);
			}
			return columnsStatement.ToString();
		}
		
		#endregion

		#region Nested type: VendorProductDataDefinitions
		
		/// <summary>
		/// Holds the table and column names and the property-path resolvers that EntityQuery uses
		/// to build WHERE, ORDER BY and JOIN text for this table.
		/// </summary>
		internal class DataDefinitionsBase
		{
			#region Constants
			
			/// <summary>
			/// Table name, also used as the default alias and as the alias of the paged derived
			/// table.
			/// </summary>
			public const String Table = "VENDOR_PRODUCTS";
			public const String Identifier = "ID";
			public const String Price = "PRICE";
			public const String CustomerIdentifier = "ID_CUSTOMER";
			public const String CompanyIdentifier = "ID_COMPANY";
			public const String SupportRepresentativeIdentifier = "ID_REP";
			public const String ProductIdentifier = "ID_PRODUCT";
			#endregion

			#region Columns

			/// <summary>
			/// Defines the '<see cref="Fenvolia.cSupport.Entities.VendorProduct.Identifier">Identifier</see>' ColumnInfo.
			/// </summary>
			public static readonly ColumnInfo IdentifierColumn = new ColumnInfo(Identifier, ParameterType.Int32);

			/// <summary>
			/// Defines the '<see cref="Fenvolia.cSupport.Entities.VendorProduct.Price">Price</see>' ColumnInfo.
			/// </summary>
			public static readonly ColumnInfo PriceColumn = new ColumnInfo(Price, ParameterType.Decimal);

			/// <summary>
			/// Defines the 'CustomerIdentifier' ColumnInfo.
			/// </summary>
			public static readonly ColumnInfo CustomerIdentifierColumn = new ColumnInfo(CustomerIdentifier, ParameterType.Int32);

			/// <summary>
			/// Defines the 'CompanyIdentifier' ColumnInfo.
			/// </summary>
			public static readonly ColumnInfo CompanyIdentifierColumn = new ColumnInfo(CompanyIdentifier, ParameterType.Int32);

			/// <summary>
			/// Defines the 'SupportRepresentativeIdentifier' ColumnInfo.
			/// </summary>
			public static readonly ColumnInfo SupportRepresentativeIdentifierColumn = new ColumnInfo(SupportRepresentativeIdentifier, ParameterType.Int32);

			/// <summary>
			/// Defines the 'ProductIdentifier' ColumnInfo.
			/// </summary>
			public static readonly ColumnInfo ProductIdentifierColumn = new ColumnInfo(ProductIdentifier, ParameterType.Int32);

			#endregion
			/// <summary>
			/// Resolves the property name to the database column name based on the value containing the name.
			/// </summary>
			/// <param name="valueContainingPropertyName">An String value that contains the name of the column or property.</param>
			/// <param name="tableAlias">The value of the tableAlias is used to qualify the column back to the correct primary table. The default value will be used if tableAlias value is empty or null.</param>
			public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
			{
				// With no alias the base table name qualifies the column, e.g. "Price DESC"
				// becomes "VENDOR_PRODUCTS.PRICE DESC".
				if (string.IsNullOrEmpty(tableAlias))
				{
					tableAlias = DataDefinitionsBase.Table;
				}
				string columnValue = tableAlias + ".";
				if (valueContainingPropertyName.StartsWith("Customer."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("Customer.", string.Empty);
					// Removes the prefix and hands the rest to the Customer definitions with the
					// alias "CUSTOMERS__ID_CUSTOMER", the same alias AddJoinsForPropertyName gives
					// that join.
					return CustomerProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "CUSTOMERS", DataDefinitionsBase.CustomerIdentifier));
				}
				if (valueContainingPropertyName.StartsWith("Company."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("Company.", string.Empty);
					return CompanyProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "COMPANIES", DataDefinitionsBase.CompanyIdentifier));
				}
				if (valueContainingPropertyName.StartsWith("SupportRepresentative."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("SupportRepresentative.", string.Empty);
					return SupportRepresentativeProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "REPS", DataDefinitionsBase.SupportRepresentativeIdentifier));
				}
				if (valueContainingPropertyName.StartsWith("Product."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("Product.", string.Empty);
					return ProductProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "PRODUCTS", DataDefinitionsBase.ProductIdentifier));
				}
				// The trailing space in the StartsWith check lets a sort direction follow the name
				// while rejecting longer names such as "Identifiers".
				if (valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier "))
				{
					// Replace swaps the property name for the qualified column, leaving any suffix
					// such as " DESC" in place.
					return valueContainingPropertyName.Replace("Identifier", columnValue + Identifier);
				}
				if (valueContainingPropertyName.Equals("Price") || valueContainingPropertyName.StartsWith("Price "))
				{
					return valueContainingPropertyName.Replace("Price", columnValue + Price);
				}
				// Only Identifier, Price and the four relation prefixes are accepted; any other
				// name throws.
				throw new NotSupportedException(string.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
			}

			/// <summary>
			/// Add any necessary joins to the list of joins based on the value containing the name.
			/// </summary>
			/// <param name="valueContainingPropertyName">An String value that contains the name of the column or property.</param>
			/// <param name="joins">The list of joins to which the necessary joins will be added.</param>
			/// <param name="innerJoin">A value indicating whether an inner join should be added instead of the default, which is a left outer join.</param>
			/// <param name="tableAlias">The value of the tableAlias is used to qualify the column back to the correct primary table. The default value will be used if tableAlias value is empty or null.</param>
			public static void AddJoinsForPropertyName(string valueContainingPropertyName, List<string> joins, bool innerJoin, string tableAlias)
			{
				// Adds one join per related table that the property path needs, and skips a join
				// whose alias already appears in the list.
				string joinTableAlias = null;
				if (string.IsNullOrEmpty(tableAlias))
				{
					tableAlias = DataDefinitionsBase.Table;
				}
				if (valueContainingPropertyName.StartsWith("Customer."))
				{
					// The alias joins the table name and foreign key column, e.g.
					// "CUSTOMERS__ID_CUSTOMER", so it matches the alias used by
					// ResolvePropertyName.
					joinTableAlias = string.Format("{0}__{1}", "CUSTOMERS", DataDefinitionsBase.CustomerIdentifier);
					// A join is added only when no existing join text contains this alias, so
					// sorting and filtering on the same relation share one join.
					if (joins.TrueForAll(delegate (string value) { return !value.Contains(joinTableAlias); }))
					{
						// E.g. a left join gives " LEFT OUTER JOIN CUSTOMERS AS
						// CUSTOMERS__ID_CUSTOMER ON VENDOR_PRODUCTS.ID_CUSTOMER =
						// CUSTOMERS__ID_CUSTOMER.ID".
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", "CUSTOMERS", joinTableAlias, tableAlias, DataDefinitionsBase.CustomerIdentifier, DataDefinitionsBase.Identifier));
					}
					valueContainingPropertyName = valueContainingPropertyName.Replace("Customer.", string.Empty);
					// The remaining path goes to the Customer definitions with the new alias as
					// parent, so deeper relations chain their joins from it.
					CustomerProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}
				if (valueContainingPropertyName.StartsWith("Company."))
				{
					joinTableAlias = string.Format("{0}__{1}", "COMPANIES", DataDefinitionsBase.CompanyIdentifier);
					if (joins.TrueForAll(delegate (string value) { return !value.Contains(joinTableAlias); }))
					{
						// Same join shape with the COMPANIES table, the ID_COMPANY foreign key and
						// its own alias.
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", "COMPANIES", joinTableAlias, tableAlias, DataDefinitionsBase.CompanyIdentifier, DataDefinitionsBase.Identifier));
					}
					valueContainingPropertyName = valueContainingPropertyName.Replace("Company.", string.Empty);
					CompanyProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}
				if (valueContainingPropertyName.StartsWith("SupportRepresentative."))
				{
					joinTableAlias = string.Format("{0}__{1}", "REPS", DataDefinitionsBase.SupportRepresentativeIdentifier);
					if (joins.TrueForAll(delegate (string value) { return !value.Contains(joinTableAlias); }))
					{
						// Same join shape with the REPS table, the ID_REP foreign key and its own
						// alias.
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", "REPS", joinTableAlias, tableAlias, DataDefinitionsBase.SupportRepresentativeIdentifier, DataDefinitionsBase.Identifier));
					}
					valueContainingPropertyName = valueContainingPropertyName.Replace("SupportRepresentative.", string.Empty);
					SupportRepresentativeProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}
				if (valueContainingPropertyName.StartsWith("Product."))
				{
					joinTableAlias = string.Format("{0}__{1}", "PRODUCTS", DataDefinitionsBase.ProductIdentifier);
					if (joins.TrueForAll(delegate (string value) { return !value.Contains(joinTableAlias); }))
					{
						// Same join shape with the PRODUCTS table, the ID_PRODUCT foreign key and
						// its own alias.
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", "PRODUCTS", joinTableAlias, tableAlias, DataDefinitionsBase.ProductIdentifier, DataDefinitionsBase.Identifier));
					}
					valueContainingPropertyName = valueContainingPropertyName.Replace("Product.", string.Empty);
					ProductProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}
			}
		}

		#endregion
	}
}
