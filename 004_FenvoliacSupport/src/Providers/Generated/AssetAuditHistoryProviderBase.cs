/*
 * Maps AssetAuditHistory entities to and from the ASSET_AUDIT_HISTORY table with hand-built SQL
 * text sent through the inherited DataAccessService. Insert and Update write only the columns the
 * entity's load span marks Dirty. The Load, LoadCollection and GetCollectionCount paths build
 * SELECT statements from the load span plus an optional EntityQuery, then copy reader rows back
 * through LoadFromReader. Every SQL operation catches SqlException number 1205 (a SQL Server
 * deadlock victim) and runs itself once more with the retry flag off. Named parameters live on the
 * shared DataAccessService, so each path clears them when it finishes. DataDefinitionsBase holds
 * the column names and turns property paths into column references and JOIN clauses for
 * EntityQuery.
 */
namespace Fenvolia.cSupport.Providers.Generated
{
	using System;
	using System.Collections.Generic;
	using System.Data;
	using System.Data.SqlClient;
	using System.Text;


	using Fenvolia;
	using Fenvolia.Data;
	using Fenvolia.Data.Access;
	using Fenvolia.LoggingManagement;
	using Fenvolia.Exceptions;

	using Fenvolia.cSupport;
	using Fenvolia.cSupport.Entities;
	using Fenvolia.cSupport.Entities.Collections;
	using Fenvolia.cSupport.Entities.LoadSpans;
	using Fenvolia.cSupport.Providers;
	
	/// <summary>
	/// AssetAuditHistoryProviderBase.
	/// </summary>
	[Serializable]
	internal abstract class AssetAuditHistoryProviderBase
		: ProviderBase
	{
		/// <summary>
		/// Builds an empty entity carrying the identifier and load span, then fills it from the
		/// database; a missing row surfaces as the EntryNotFoundException thrown by the Load chain.
		/// </summary>
		internal virtual AssetAuditHistory Get(int identifier, AssetAuditHistoryLoadSpan loadSpan)
		{
			this.ValidateIdentifier(identifier);
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			AssetAuditHistory assetAuditHistory = new AssetAuditHistory(identifier, loadSpan);
			return this.Load(assetAuditHistory);
		}

		/// <summary>
		/// Reloads an existing entity in place and discards the returned reference, since Load
		/// fills the same instance it was given.
		/// </summary>
		internal virtual void Fill(Entities.Generated.AssetAuditHistoryBase assetAuditHistory)
		{
			this.Load(assetAuditHistory);
		}

		/// <summary>
		/// Public entry point that permits one retry after a deadlock.
		/// </summary>
		internal virtual void Insert(AssetAuditHistory assetAuditHistory)
		{
			this.Insert(assetAuditHistory, true);
		}

		/// <summary>
		/// Only Dirty columns go into the statement, so columns never touched fall back to their
		/// database defaults. The third argument to ValidateEntity here is false, while the other
		/// paths use the two-argument form.
		/// </summary>
		private void Insert(AssetAuditHistory assetAuditHistory, bool reTryOnSqlException)
		{
			this.ValidateEntity(assetAuditHistory, "assetAuditHistory", false);
			this.ValidateLoadSpan(assetAuditHistory.LoadSpan, "assetAuditHistory.LoadSpan");
			
			// Stays 0 unless the output parameter is read successfully.
			int identifier = 0;
	
			try
			{
				// Column list and VALUES list are built in parallel, each item ending in a comma.
				// With CreatedDate and Entry dirty the text becomes "INSERT INTO
				// ASSET_AUDIT_HISTORY ([DT_CREATED],[ENTRY]) VALUES (@CreatedDate,@Entry)".
				StringBuilder query = new StringBuilder("INSERT INTO ASSET_AUDIT_HISTORY");

				if (assetAuditHistory.LoadSpan.IsDirty)
				{
					query.Append(" (");
					
					StringBuilder values = new StringBuilder(" VALUES (");

					if (assetAuditHistory.LoadSpan.CreatedDate.State == LoadSpanState.Dirty)
					{
						// DateTime.MinValue acts as the "no date" marker and is stored as SQL
						// NULL.
						if (assetAuditHistory.CreatedDate == DateTime.MinValue)
						{
							this.DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, DBNull.Value);
						}
						else
						{
							this.DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, assetAuditHistory.CreatedDate);
						}

						query.AppendFormat("[{0}],", "DT_CREATED");
						values.Append("@CreatedDate,");
					} 
	
					if (assetAuditHistory.LoadSpan.Entry.State == LoadSpanState.Dirty)
					{
						if (assetAuditHistory.Entry == null)
						{
							this.DataAccessService.AddParameter("@Entry", DataDefinitionsBase.EntryColumn, DBNull.Value);
						}
						else
						{
							this.DataAccessService.AddParameter("@Entry", DataDefinitionsBase.EntryColumn, assetAuditHistory.Entry);
						}

						query.AppendFormat("[{0}],", "ENTRY");
						values.Append("@Entry,");
					} 
	
					if (assetAuditHistory.LoadSpan.Owner.State == LoadSpanState.Dirty)
					{
						// A missing or not-yet-saved owner has no usable key, so the foreign key
						// is written as NULL rather than 0.
						if (assetAuditHistory.Owner == null || assetAuditHistory.Owner.IsNew)
						{
							this.DataAccessService.AddParameter("@OwnerIdentifier", DataDefinitionsBase.OwnerIdentifierColumn, DBNull.Value);
						}
						else
						{
							this.DataAccessService.AddParameter("@OwnerIdentifier", DataDefinitionsBase.OwnerIdentifierColumn, assetAuditHistory.Owner.Identifier);
						}
							
						query.AppendFormat("[{0}],", "ID_OWNER");
						values.Append("@OwnerIdentifier,");
					} 
	
					if (assetAuditHistory.LoadSpan.Asset.State == LoadSpanState.Dirty)
					{
						if (assetAuditHistory.Asset == null || assetAuditHistory.Asset.IsNew)
						{
							this.DataAccessService.AddParameter("@AssetIdentifier", DataDefinitionsBase.AssetIdentifierColumn, DBNull.Value);
						}
						else
						{
							this.DataAccessService.AddParameter("@AssetIdentifier", DataDefinitionsBase.AssetIdentifierColumn, assetAuditHistory.Asset.Identifier);
						}
							
						query.AppendFormat("[{0}],", "ID_ASSET");
						values.Append("@AssetIdentifier,");
					} 
	
					// Strips the trailing comma from both lists before closing the parentheses.
					query.Remove(query.Length-1, 1);
					values.Remove(values.Length-1, 1);
					values.Append(")");
					
					query.Append(")");
					query.Append(values.ToString());
				}
				else
				{
					// With nothing dirty, the row is created entirely from column defaults.
					query.Append(" DEFAULT VALUES");
				}

				// Setup the output parameters
				this.DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Int32, 4);

				// Appended to the same batch so SCOPE_IDENTITY returns the identity generated by
				// this INSERT and not one from another scope.
				query.Append(" SET @identifier = SCOPE_IDENTITY()");
				
				// All parameters must already be registered on DataAccessService at this point;
				// the statement text refers to them by name only.
				this.DataAccessService.Execute(CommandType.Text, query.ToString());
				
				// Get the output parameters
				this.DataAccessService.GetParameterValue("@identifier", out identifier);
			}
			catch (SqlException sqlException)
			{
				// Only error 1205 is retried, and only on the first attempt; the recursive call
				// passes false, so a second 1205 is rethrown.
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(String.Format("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);
					
					// Parameters from the failed attempt are removed so the retry can register the
					// same names again.
					this.DataAccessService.ClearParameters();
	
					this.Insert(assetAuditHistory, false);
					// The retry has already set the identifier on the entity, so this attempt must
					// stop before its own SetIdentifier with the value 0.
					return;
				}
				else
				{
					throw;
				}
			}
			finally
			{
				// Runs on success, rethrow and retry alike, leaving the shared DataAccessService
				// with no parameters for the next operation.
				this.DataAccessService.ClearParameters();
			}

			// Gives the saved entity its database key, which later Update and Load calls use in
			// their WHERE clauses.
			assetAuditHistory.SetIdentifier(identifier);
		}

		/// <summary>
		/// Public entry point that permits one retry after a deadlock.
		/// </summary>
		internal virtual void Update(AssetAuditHistory assetAuditHistory)
		{
			this.Update(assetAuditHistory, true);
		}

		/// <summary>
		/// Writes only Dirty columns of an existing row, matched by its identifier.
		/// </summary>
		private void Update(AssetAuditHistory assetAuditHistory, bool reTryOnSqlException)
		{
			this.ValidateEntity(assetAuditHistory, "assetAuditHistory");
			this.ValidateLoadSpan(assetAuditHistory.LoadSpan, "assetAuditHistory.LoadSpan");
			
			// Nothing changed, so no statement is sent and no parameters are touched.
			if (!assetAuditHistory.LoadSpan.IsBaseDirty)
			{
				return;
			}
			
			// Each dirty column adds "[COL] = @Param,". With only Entry dirty the final text is
			// "UPDATE ASSET_AUDIT_HISTORY SET [ENTRY] = @Entry WHERE ID = @identifier".
			StringBuilder query = new StringBuilder("UPDATE ASSET_AUDIT_HISTORY SET ");

			try
			{	
				if (assetAuditHistory.LoadSpan.CreatedDate.State == LoadSpanState.Dirty)
				{
					if (assetAuditHistory.CreatedDate == DateTime.MinValue)
					{
						this.DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, DBNull.Value);
					}
					else
					{
						this.DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, assetAuditHistory.CreatedDate);
					}
					query.AppendFormat("[{0}]{1}", "DT_CREATED", " = @CreatedDate,");
				} 
	
				if (assetAuditHistory.LoadSpan.Entry.State == LoadSpanState.Dirty)
				{
					// The value is passed exactly as it stands, with no NULL substitution as in
					// Insert.
					this.DataAccessService.AddParameter("@Entry", DataDefinitionsBase.EntryColumn, assetAuditHistory.Entry);
					query.AppendFormat("[{0}]{1}", "ENTRY", " = @Entry,");
				} 
	
				if (assetAuditHistory.LoadSpan.Owner.State == LoadSpanState.Dirty)
				{
					// Owner is dereferenced without a null test, so this path expects an Owner
					// object whenever the field is Dirty.
					if (assetAuditHistory.Owner.IsNew)
					{
						this.DataAccessService.AddParameter("@OwnerIdentifier", DataDefinitionsBase.OwnerIdentifierColumn, DBNull.Value);
					}
					else
					{
						this.DataAccessService.AddParameter("@OwnerIdentifier", DataDefinitionsBase.OwnerIdentifierColumn, assetAuditHistory.Owner.Identifier);
					}
					query.AppendFormat("[{0}]{1}", "ID_OWNER", " = @OwnerIdentifier,");
				} 
	
				if (assetAuditHistory.LoadSpan.Asset.State == LoadSpanState.Dirty)
				{
					if (assetAuditHistory.Asset.IsNew)
					{
						this.DataAccessService.AddParameter("@AssetIdentifier", DataDefinitionsBase.AssetIdentifierColumn, DBNull.Value);
					}
					else
					{
						this.DataAccessService.AddParameter("@AssetIdentifier", DataDefinitionsBase.AssetIdentifierColumn, assetAuditHistory.Asset.Identifier);
					}
					query.AppendFormat("[{0}]{1}", "ID_ASSET", " = @AssetIdentifier,");
				} 
	
				// Drops the trailing comma after the last assignment.
				query.Remove(query.Length-1, 1);

				// Append where clause
				query.Append(" WHERE ID = @identifier");
				
				// The WHERE parameter is added after the SET parameters; order does not matter
				// because parameters are matched by name.
				this.DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, assetAuditHistory.Identifier);

				this.DataAccessService.Execute(CommandType.Text, query.ToString());
			}
			catch (SqlException sqlException)
			{
				// Same single-retry rule as Insert; the retry's own finally and this one both
				// clear parameters.
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(String.Format("A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);

					this.DataAccessService.ClearParameters();
	
					this.Update(assetAuditHistory, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				this.DataAccessService.ClearParameters();
			}
		}

		protected AssetAuditHistory Load(Entities.Generated.AssetAuditHistoryBase assetAuditHistory)
		{
			this.ValidateEntity(assetAuditHistory, "assetAuditHistory");

			EntityQuery entityQuery = new EntityQuery();
			// Fully qualified as "ASSET_AUDIT_HISTORY.ID" so the condition stays unambiguous when
			// joins bring in other tables that also have an ID column.
			entityQuery.CustomWhereCondition = String.Format("{0}.{1} = @identifier", "ASSET_AUDIT_HISTORY", "ID");

			try
			{
				this.DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, assetAuditHistory.Identifier);
				return this.Load(assetAuditHistory, entityQuery);
			}
			finally
			{
				this.DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// Public overload with one deadlock retry allowed.
		/// </summary>
		protected AssetAuditHistory Load(Entities.Generated.AssetAuditHistoryBase assetAuditHistory, EntityQuery entityQuery)
		{
			return this.Load(assetAuditHistory, entityQuery, true);
		}

		private AssetAuditHistory Load(Entities.Generated.AssetAuditHistoryBase assetAuditHistory, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			this.ValidateEntity(assetAuditHistory, "assetAuditHistory");

			IDataReader reader = null;

			try
			{
				reader = this.GetReader(assetAuditHistory.LoadSpan, entityQuery);
				// Only the first row is read; any further rows are ignored.
				if (reader != null && reader.Read())
				{
					// The cast requires the passed base instance to be an AssetAuditHistory at
					// runtime.
					return this.LoadFromReader((AssetAuditHistory)assetAuditHistory, reader);
				}

				// EntryNotFoundException is not a SqlException, so it passes straight out of the
				// catch below, and the reader is still closed by finally.
				EntryNotFoundException entryNotFoundException = new EntryNotFoundException("No entry was found for the supplied Identifier.");
				entryNotFoundException.AdditionalInformation.Add("Identifier", assetAuditHistory.Identifier.ToString());

				throw entryNotFoundException;
			}
			catch (SqlException sqlException)
			{
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);

					// The failed reader is closed before the recursive attempt opens a new one;
					// finally then checks it again.
					if (reader != null)
					{
						reader.Close();
					}
					
					return this.Load(assetAuditHistory, entityQuery, false);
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

		/// <summary>
		/// Variant that creates the entity itself from the row's ID column.
		/// </summary>
		protected AssetAuditHistory Load(AssetAuditHistoryLoadSpan loadSpan, EntityQuery entityQuery)
		{
			return this.Load(loadSpan, entityQuery, true);
		}

		/// <summary>
		/// Unlike the entity overload, an empty result returns null instead of throwing.
		/// </summary>
		private AssetAuditHistory Load(AssetAuditHistoryLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;

			try
			{
				reader = this.GetReader(loadSpan, entityQuery);
				if (reader != null && reader.Read())
				{
					// ID is always among the selected columns (see GetColumnsToSelect), so the key
					// read here comes from the row.
					int identifier = DataAccessHelper.GetValueFromReader(reader, "ID", 0);
					return this.LoadFromReader(new AssetAuditHistory(identifier, loadSpan), reader);
				}
				else
				{
					return null;
				}
			}
			catch (SqlException sqlException)
			{
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);

					if (reader != null)
					{
						reader.Close();
					}
					
					return this.Load(loadSpan, entityQuery, false);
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

		/// <summary>
		/// A null query has no SqlTimeout to use, so 30 seconds is supplied instead.
		/// </summary>
		protected virtual AssetAuditHistoryCollection LoadCollection(AssetAuditHistoryLoadSpan loadSpan, EntityQuery entityQuery)
		{
			if (entityQuery != null)
			{
				return this.LoadCollection(loadSpan, entityQuery, entityQuery.SqlTimeout);
			}
			else
			{
				return this.LoadCollection(loadSpan, entityQuery, 30);
			}
		}

		protected virtual AssetAuditHistoryCollection LoadCollection(AssetAuditHistoryLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			return this.LoadCollection(loadSpan, entityQuery, commandTimeout, true);
		}
		
		/// <summary>
		/// Returns one entity per row, all sharing the same load span instance. An empty result
		/// returns an empty, non-null collection.
		/// </summary>
		private AssetAuditHistoryCollection LoadCollection(AssetAuditHistoryLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			// Created before the try so the empty-result path can return it.
			AssetAuditHistoryCollection collection = new AssetAuditHistoryCollection();
			
			try
			{
				reader = this.GetReader(loadSpan, entityQuery, commandTimeout);
				if (reader != null && reader.Read())
				{
					// Raised only while rows are added; when there are no rows the flag is never
					// changed.
					collection.IsLoading = true;

					AssetAuditHistory item = null;
	
					do
					{	
						int identifier = DataAccessHelper.GetValueFromReader(reader, "ID", 0);
						// A fresh entity per row, keyed from that row's ID.
						item = new AssetAuditHistory(identifier, loadSpan);
						collection.Add(this.LoadFromReader(item, reader));
					}
					while (reader.Read());

					collection.IsLoading = false;
				}

				return collection;
			}
			catch (SqlException sqlException)
			{
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);

					if (reader != null)
					{
						reader.Close();
					}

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
				{
					reader.Close();
				}
			}
		}

		/// <summary>
		/// Counts rows that match the query's joins and WHERE clause; a null query counts the whole
		/// table.
		/// </summary>
		internal int GetCollectionCount(EntityQuery entityQuery)
		{
			if (entityQuery != null)
			{
				return this.GetCollectionCount(entityQuery, entityQuery.SqlTimeout);
			}
			else
			{
				return this.GetCollectionCount(entityQuery, 30);
			}
		}

		internal int GetCollectionCount(EntityQuery entityQuery, int commandTimeout)
		{
			return this.GetCollectionCount(entityQuery, commandTimeout, true);
		}

		private int GetCollectionCount(EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			// The text takes the form "SELECT COUNT(ASSET_AUDIT_HISTORY.ID) FROM
			// ASSET_AUDIT_HISTORY" followed by any joins and the WHERE clause. Sorting and paging
			// are not applied, so the count covers every matching row and not a single page.
			StringBuilder query = new StringBuilder();

			// Build select
			query.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", "ASSET_AUDIT_HISTORY", "ID");
			
			// Joins come before the WHERE clause because the resolved WHERE can refer to aliases
			// such as REPS__ID_OWNER that only the joins introduce.
			if (entityQuery != null)
			{
				 query.Append(entityQuery.GetJoinStatement(new EntityQuery.AddJoinsForPropertyNameDelegate(DataDefinitionsBase.AddJoinsForPropertyName)));
				 query.Append(entityQuery.GetResolvedWhereClause(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
			}

			try
			{
				// COUNT returns an int, so the unboxing cast matches the scalar result.
				return (int)this.DataAccessService.ExecuteScalar(CommandType.Text, query.ToString(), commandTimeout);
			}
			catch (SqlException sqlException)
			{
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);
					
					// This path adds no parameters, so there is nothing to clear before retrying.
					return this.GetCollectionCount(entityQuery, commandTimeout, false);
				}
				else
				{
					throw;
				}
			}
		}

		/// <summary>
		/// The Load paths use this overload, so they run with a fixed 30-second timeout.
		/// </summary>
		protected IDataReader GetReader(AssetAuditHistoryLoadSpan loadSpan, EntityQuery entityQuery)
		{
			return this.GetReader(loadSpan, entityQuery, 30);
		}

		/// <summary>
		/// Builds the SELECT for the load span and query, then runs it through DataAccessService,
		/// which supplies the open reader through the out argument. The callers close it.
		/// </summary>
		protected IDataReader GetReader(AssetAuditHistoryLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			string selectStatement = this.GetSelectStatement(loadSpan, entityQuery);
			this.DataAccessService.Execute(CommandType.Text, selectStatement, out reader, commandTimeout);
			return reader;
		}
		
		/// <summary>
		/// Copies the selected columns of the current row into the entity. The Load flag and
		/// non-Dirty rule match GetColumnsToSelect, so each column read here was included in the
		/// SELECT.
		/// </summary>
		protected AssetAuditHistory LoadFromReader(AssetAuditHistory assetAuditHistory, IDataReader reader)
		{
			this.ValidateEntity(assetAuditHistory, "assetAuditHistory");
			
			// A span that does not ask for properties leaves the entity untouched, apart from the
			// key set at construction.
			if (assetAuditHistory.LoadSpan.LoadProperties)
			{
				// Assignments made between the two SetLoadingStatus calls count as loading rather
				// than as user edits.
				assetAuditHistory.SetLoadingStatus(true);

				#region Properties

				// Dirty fields are skipped so that unsaved changes in memory are not overwritten
				// by database values.
				if (assetAuditHistory.LoadSpan.CreatedDate.Load && assetAuditHistory.LoadSpan.CreatedDate.State != LoadSpanState.Dirty)
				{
					assetAuditHistory.CreatedDate = DataAccessHelper.GetValueFromReader(reader, "DT_CREATED", DateTime.MinValue);
				}

				if (assetAuditHistory.LoadSpan.Entry.Load && assetAuditHistory.LoadSpan.Entry.State != LoadSpanState.Dirty)
				{
					assetAuditHistory.Entry = DataAccessHelper.GetValueFromReader(reader, "ENTRY", String.Empty);
				}
				
				{
					// One variable serves both foreign keys; each block assigns it before reading
					// it.
					int identifier = 0;
					
					if (assetAuditHistory.LoadSpan.Owner.Load && assetAuditHistory.LoadSpan.Owner.State != LoadSpanState.Dirty)
					{
						identifier = DataAccessHelper.GetValueFromReader(reader, "ID_OWNER", 0);
						// 0, which is also the fallback passed to the reader helper, means no
						// related row, so the reference becomes an empty SupportRepresentative
						// rather than null.
						if (identifier > 0)
						{
							// When the key is unchanged the existing Owner object is kept, along
							// with any data already loaded on it. For example, an existing Owner
							// with Identifier 7 and a row value of 7 leaves it as it is, while 9
							// replaces it with new SupportRepresentative(9).
							if (identifier != assetAuditHistory.Owner.Identifier)
							{
								assetAuditHistory.Owner = new SupportRepresentative(identifier);
							}
						}
						else
						{
							assetAuditHistory.Owner = new SupportRepresentative();
						}
					}
	
					if (assetAuditHistory.LoadSpan.Asset.Load && assetAuditHistory.LoadSpan.Asset.State != LoadSpanState.Dirty)
					{
						identifier = DataAccessHelper.GetValueFromReader(reader, "ID_ASSET", 0);
						if (identifier > 0)
						{
							if (identifier != assetAuditHistory.Asset.Identifier)
							{
								assetAuditHistory.Asset = new Asset(identifier);
							}
						}
						else
						{
							assetAuditHistory.Asset = new Asset();
						}
					}
				}
				#endregion

				// Must run after every assignment so that later changes are tracked as edits
				// again.
				assetAuditHistory.SetLoadingStatus(false);
			}

			return assetAuditHistory;
		}

		/// <summary>
		/// Produces a plain SELECT, or, when paging is on, a ROW_NUMBER query wrapped in an outer
		/// SELECT that filters one page.
		/// </summary>
		protected String GetSelectStatement(AssetAuditHistoryLoadSpan loadSpan, EntityQuery entityQuery)
		{
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			StringBuilder query = new StringBuilder("SELECT ");

			// Build columns to select
			string columnsToSelect = this.GetColumnsToSelect(loadSpan);
			// The same column text is reused by the outer SELECT of the paged form.
			query.Append(columnsToSelect);

			// RowNum numbers rows in the requested sort order, falling back to the table's ID when
			// no sort is given, so that pages are stable.
			if (entityQuery != null && entityQuery.EnablePaging)
			{
				query.Append(", ROW_NUMBER() OVER(ORDER BY ");

				if (String.IsNullOrEmpty(entityQuery.SortExpression))
				{
					query.Append(String.Format("{0}.{1}", "ASSET_AUDIT_HISTORY", "ID"));
				}
				else
				{
					query.Append(entityQuery.GetResolvedSortExpression(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
				}

				query.Append(") as RowNum");
			}

			// The FROM clause is always the base table without an alias, which is why column
			// references use the table name as prefix.
			query.AppendFormat(" FROM {0} ", "ASSET_AUDIT_HISTORY");

			if (entityQuery != null)
			{
				 query.Append(entityQuery.GetJoinStatement(new EntityQuery.AddJoinsForPropertyNameDelegate(DataDefinitionsBase.AddJoinsForPropertyName)));
				 query.Append(entityQuery.GetResolvedWhereClause(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
			}

			// ORDER BY is not allowed inside the derived table of the paged form, so it is only
			// added here when paging is off; the paged form sorts by RowNum instead.
			if (entityQuery != null && !String.IsNullOrEmpty(entityQuery.SortExpression) && !entityQuery.EnablePaging)
			{
				query.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
			}

			if (entityQuery != null && entityQuery.EnablePaging)
			{
				// The derived table is given the alias ASSET_AUDIT_HISTORY, so the table-prefixed
				// column names in the outer SELECT still resolve.
				query.Insert(0, String.Format("SELECT {0} FROM (", columnsToSelect));
				// Row numbers start at 1 while StartRowIndex is zero-based. With StartRowIndex 20
				// and MaximumRows 10 the filter is "RowNum BETWEEN 21 AND 30".
				query.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", "ASSET_AUDIT_HISTORY", (entityQuery.StartRowIndex + 1).ToString(), (entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
			}
			
			return query.ToString();
		}
		
		/// <summary>
		/// Lists the columns to read for a load span, always starting with ID, which the Load paths
		/// need to key each entity.
		/// </summary>
		protected string GetColumnsToSelect(AssetAuditHistoryLoadSpan loadSpan)
		{
			StringBuilder columnsToSelect = new StringBuilder();
			
			columnsToSelect.AppendFormat("{0}.{1}", "ASSET_AUDIT_HISTORY", "ID");

			// Each optional column needs Load set and must not be Dirty, matching the test in
			// LoadFromReader, so dirty fields are neither selected nor overwritten.
			if (loadSpan.CreatedDate.Load && loadSpan.CreatedDate.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", "ASSET_AUDIT_HISTORY", "DT_CREATED");
			}

			if (loadSpan.Entry.Load && loadSpan.Entry.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", "ASSET_AUDIT_HISTORY", "ENTRY");
			}

			if (loadSpan.Owner.Load && loadSpan.Owner.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", "ASSET_AUDIT_HISTORY", "ID_OWNER");
			}

			if (loadSpan.Asset.Load && loadSpan.Asset.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", "ASSET_AUDIT_HISTORY", "ID_ASSET");
			}

			return columnsToSelect.ToString();
		}

		/// <summary>
		/// DataDefinitionsBase.
		/// </summary>
		[Serializable]
		internal class DataDefinitionsBase
		{
			#region Constants

			/// <summary>
			/// Identifies the AssetAuditHistory table in the enterprise data model.
			/// </summary>
			public const string Table = "ASSET_AUDIT_HISTORY";
			
			/// <summary>
			/// The column Identifier.
			/// </summary>
			public const string Identifier = "ID";
			/// <summary>
			/// The column CreatedDate.
			/// </summary>
			public const string CreatedDate = "DT_CREATED";
			/// <summary>
			/// The column Entry.
			/// </summary>
			public const string Entry = "ENTRY";
			/// <summary>
			/// The column OwnerIdentifier.
			/// </summary>
			public const string OwnerIdentifier = "ID_OWNER";
			/// <summary>
			/// The column AssetIdentifier.
			/// </summary>
			public const string AssetIdentifier = "ID_ASSET";
			#endregion
			
			#region Column Info

			/// <summary>
			/// The ColumnInfo for the Identifier column.
			/// </summary>
			public readonly static ColumnInfo IdentifierColumn = new ColumnInfo("ID", ParameterType.Int32);

			/// <summary>
			/// The ColumnInfo for the CreatedDate column.
			/// </summary>
			public readonly static ColumnInfo CreatedDateColumn = new ColumnInfo("DT_CREATED", ParameterType.DateTime, 8);

			/// <summary>
			/// The ColumnInfo for the Entry column.
			/// </summary>
			public readonly static ColumnInfo EntryColumn = new ColumnInfo("ENTRY", ParameterType.String);

			/// <summary>
			/// The ColumnInfo for the OwnerIdentifier column.
			/// </summary>
			public readonly static ColumnInfo OwnerIdentifierColumn = new ColumnInfo("ID_OWNER", ParameterType.Int32);

			/// <summary>
			/// The ColumnInfo for the AssetIdentifier column.
			/// </summary>
			public readonly static ColumnInfo AssetIdentifierColumn = new ColumnInfo("ID_ASSET", ParameterType.Int32);
			#endregion
			
			#region Property to Column Mapping Methods

			/// <summary>
			/// Turns a property-based expression such as "CreatedDate DESC" into
			/// "ASSET_AUDIT_HISTORY.DT_CREATED DESC", using tableAlias in place of the table name
			/// when one is given. Paths through Owner or Asset are handed to the related provider's
			/// definitions, along with the alias that AddJoinsForPropertyName gives that join.
			/// </summary>
			public static String ResolvePropertyName(String valueContainingPropertyName, String tableAlias)
			{
				if (String.IsNullOrEmpty(tableAlias))
				{
					tableAlias = DataDefinitionsBase.Table;
				}

				String prefix = tableAlias + ".";

				#region Entity Reference Resolve Name

				// For example, "Owner.X" becomes "X" and is resolved by the SupportRepresentative
				// definitions against the alias REPS__ID_OWNER.
				if (valueContainingPropertyName.StartsWith("Owner."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("Owner.", String.Empty);
					return SupportRepresentativeProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, String.Format("{0}__{1}", "REPS", DataDefinitionsBase.OwnerIdentifier));
				}
				if (valueContainingPropertyName.StartsWith("Asset."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("Asset.", String.Empty);
					return AssetProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, String.Format("{0}__{1}", "ASSET", DataDefinitionsBase.AssetIdentifier));
				}

				#endregion

				#region Entity Property Resolve Name

				// The name must match exactly or be followed by a space, so "Identifier ASC" is
				// accepted but a longer name that only starts with "Identifier" is not.
				if (valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier "))
				{
					return valueContainingPropertyName.Replace("Identifier", prefix + DataDefinitionsBase.Identifier);
				}
				if (valueContainingPropertyName.Equals("CreatedDate") || valueContainingPropertyName.StartsWith("CreatedDate "))
				{
					return valueContainingPropertyName.Replace("CreatedDate", prefix + DataDefinitionsBase.CreatedDate);
				}
				if (valueContainingPropertyName.Equals("Entry") || valueContainingPropertyName.StartsWith("Entry "))
				{
					return valueContainingPropertyName.Replace("Entry", prefix + DataDefinitionsBase.Entry);
				}
				#endregion

				// Any other name, including bare "Owner" or "Asset" or any value matching none of
				// the tests above, ends here.
				throw new NotSupportedException(String.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
			}

			/// <summary>
			/// Adds the JOIN clauses needed by a property path to joins and recurses into the
			/// related definitions for deeper paths. Plain properties of this table add nothing.
			/// The same joins list collects the clauses through every level.
			/// </summary>
			public static void AddJoinsForPropertyName(string valueContainingPropertyName, List<string> joins, bool innerJoin, string tableAlias)
			{
				if (String.IsNullOrEmpty(tableAlias))
				{
					tableAlias = DataDefinitionsBase.Table;
				}

				#region Entity Reference Resolve Name

				if (valueContainingPropertyName.StartsWith("Owner."))
				{
					String joinTableAlias = String.Format("{0}__{1}", "REPS", DataDefinitionsBase.OwnerIdentifier);
					
					// A join whose alias already appears in the list is not added again, so
					// several conditions on Owner produce a single join.
					if (joins.TrueForAll(delegate(String value) { return !value.Contains(joinTableAlias); }))
					{
						// With the default alias and innerJoin false this adds " LEFT OUTER JOIN
						// REPS AS REPS__ID_OWNER ON ASSET_AUDIT_HISTORY.ID_OWNER =
						// REPS__ID_OWNER.ID".
						joins.Add(String.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", "REPS", joinTableAlias, tableAlias, DataDefinitionsBase.OwnerIdentifier, DataDefinitionsBase.Identifier));
					}
					valueContainingPropertyName = valueContainingPropertyName.Replace("Owner.", String.Empty);
					// The joined alias becomes the parent table for the next level of the path.
					SupportRepresentativeProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}
				if (valueContainingPropertyName.StartsWith("Asset."))
				{
					String joinTableAlias = String.Format("{0}__{1}", "ASSET", DataDefinitionsBase.AssetIdentifier);
					
					if (joins.TrueForAll(delegate(String value) { return !value.Contains(joinTableAlias); }))
					{
						joins.Add(String.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", "ASSET", joinTableAlias, tableAlias, DataDefinitionsBase.AssetIdentifier, DataDefinitionsBase.Identifier));
					}
					valueContainingPropertyName = valueContainingPropertyName.Replace("Asset.", String.Empty);
					AssetProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}

				#endregion
			}
			#endregion
		}
	}
}
