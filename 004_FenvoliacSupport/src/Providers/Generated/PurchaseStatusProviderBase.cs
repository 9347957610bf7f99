/*
 * Maps PurchaseStatus entities to rows of the PURCHASE_STATUSES table. It builds SQL text at
 * runtime and runs it through the inherited DataAccessService. Inserts and updates write only the
 * fields whose load-span state is Dirty. Reads select and copy back only the fields the load span
 * requests that are not Dirty, going through GetColumnsToSelect, GetSelectStatement, GetReader and
 * LoadFromReader. Parameters are added to the shared DataAccessService before a statement runs and
 * cleared in finally blocks afterwards. Insert, Update, the Load overloads, LoadCollection and
 * GetCollectionCount catch SqlException number 1205 and run themselves once more with retrying
 * turned off.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using Fenvolia.Data.Access;
using Fenvolia.Exceptions;
using Fenvolia.LoggingManagement;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;

namespace Fenvolia.cSupport.Providers.Generated
{
	/// <summary>
	/// This is the base class for <see cref="PurchaseStatus"/> providers.
	/// </summary>
	internal abstract class PurchaseStatusProviderBase : ProviderBase
	{
    #region Methods

    #region Get

		/// <summary>
		/// Returns a <see cref="PurchaseStatus"/> object by supplying the object's <see cref="PurchaseStatus.Identifier"/>.
		/// </summary>
		/// <remarks>
		/// This method uses the specified <see cref="PurchaseStatusLoadSpan"/> for loading the object's properties.
		/// </remarks>
		/// <param name="identifier">The object's <see cref="PurchaseStatus.Identifier"/>.</param>
		/// <param name="loadSpan">Specifies which properties to load and whether or not to load the object's relations.</param>
		/// <returns><see cref="PurchaseStatus"/> object with the data filled by the database.</returns>
		/// <exception cref="EntryNotFoundException">Thrown if the object's underlying data no longer exists in the database.</exception>
		internal virtual PurchaseStatus
			Get(int identifier, PurchaseStatusLoadSpan loadSpan)
		{
			// Both arguments are validated before any database work. A fresh entity carrying the
			// identifier and load span is then handed to Load, so a missing row surfaces as
			// EntryNotFoundException from Load.
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");

			PurchaseStatus purchaseStatus = new PurchaseStatus(identifier, loadSpan);
			return this.Load(purchaseStatus);
		}
		#endregion
    #region Fill
		/// <summary>
		/// Populates all the object properties provided an already instantiated <see cref="PurchaseStatus"/>'s <see cref="PurchaseStatus.Identifier"/>
		/// </summary>
		/// <param name="purchaseStatus">A previously instantiated <see cref="PurchaseStatus"/>.</param>
		/// <exception cref="EntryNotFoundException">Thrown if the object's underlying data no longer exists in the database.</exception>
		internal virtual void Fill(PurchaseStatusBase purchaseStatus)
		{
			// Fills the caller's own instance; the value Load returns is that same object, so it
			// is not needed here.
			this.Load(purchaseStatus);
		}
		#endregion

    #region Insert

			/// <summary>
			/// Inserts the <see cref="PurchaseStatus"/> object in the database.  This method uses the object's
			/// <see cref="PurchaseStatus.LoadSpan"/>.<see cref="PurchaseStatusLoadSpan.IsDirty"/>
			/// property to determine which properties to save to the database.
			/// </summary>
			internal virtual void Insert(PurchaseStatus purchaseStatus)
			{
				// Entry point that passes true, allowing one retry on SqlException 1205.
				this.Insert(purchaseStatus, true);
			}
			private void Insert(PurchaseStatus purchaseStatus, bool reTryOnSqlException)
			{
				this.ValidateEntity(purchaseStatus, "purchaseStatus", false);
				this.ValidateLoadSpan(purchaseStatus.LoadSpan, "purchaseStatus.LoadSpan");
				// Stays 0 until the output parameter is read back after the INSERT runs.
				int identifier = 0;
				try
				{
					StringBuilder sql = new StringBuilder("INSERT INTO ");
					sql.Append(DataDefinitionsBase.Table);
					// When nothing is dirty, the row is created from column defaults alone: INSERT
					// INTO PURCHASE_STATUSES DEFAULT VALUES.
					if (purchaseStatus.LoadSpan.IsDirty)
					{
						sql.Append(" (");
						// The column list and the VALUES list are built in parallel, so each
						// parameter sits at the same position as its column. With only Label and
						// Type dirty, the text becomes INSERT INTO PURCHASE_STATUSES
						// ([LABEL],[TYPE]) VALUES (@Label,@Type).
						StringBuilder values = new StringBuilder(" VALUES (");
						if (purchaseStatus.LoadSpan.PendingDeletion.State == LoadSpanState.Dirty)
						{
							this.DataAccessService.AddParameter("@PendingDeletion", PurchaseStatusProviderBase.DataDefinitionsBase.PendingDeletionColumn, purchaseStatus.PendingDeletion);
							sql.AppendFormat("[{0}],", DataDefinitionsBase.PendingDeletion);
							values.Append("@PendingDeletion,");
						}
						if (purchaseStatus.LoadSpan.Label.State == LoadSpanState.Dirty)
						{
							// A null Label is sent as DBNull.Value so the column is written as SQL
							// NULL; EudLabel below is handled the same way.
							if (purchaseStatus.Label == null)
								this.DataAccessService.AddParameter("@Label", PurchaseStatusProviderBase.DataDefinitionsBase.LabelColumn, DBNull.Value);
							else
								this.DataAccessService.AddParameter("@Label", PurchaseStatusProviderBase.DataDefinitionsBase.LabelColumn, purchaseStatus.Label);
							sql.AppendFormat("[{0}],", DataDefinitionsBase.Label);
							values.Append("@Label,");
						}
						if (purchaseStatus.LoadSpan.Position.State == LoadSpanState.Dirty)
						{
							this.DataAccessService.AddParameter("@Position", PurchaseStatusProviderBase.DataDefinitionsBase.PositionColumn, purchaseStatus.Position);
							sql.AppendFormat("[{0}],", DataDefinitionsBase.Position);
							values.Append("@Position,");
						}
						if (purchaseStatus.LoadSpan.EudLabel.State == LoadSpanState.Dirty)
						{
							if (purchaseStatus.EudLabel == null)
								this.DataAccessService.AddParameter("@EudLabel", PurchaseStatusProviderBase.DataDefinitionsBase.EudLabelColumn, DBNull.Value);
							else
								this.DataAccessService.AddParameter("@EudLabel", PurchaseStatusProviderBase.DataDefinitionsBase.EudLabelColumn, purchaseStatus.EudLabel);
							sql.AppendFormat("[{0}],", DataDefinitionsBase.EudLabel);
							values.Append("@EudLabel,");
						}
						if (purchaseStatus.LoadSpan.Type.State == LoadSpanState.Dirty)
						{
							// The enum is stored as its int value, matching the Int32 TypeColumn
							// definition.
							this.DataAccessService.AddParameter("@Type", PurchaseStatusProviderBase.DataDefinitionsBase.TypeColumn, (int)purchaseStatus.Type);
							sql.AppendFormat("[{0}],", DataDefinitionsBase.Type);
							values.Append("@Type,");
						}
						// Every column and value was appended with a trailing comma; the last
						// comma of each list is cut before both lists are closed.
						sql.Remove(sql.Length - 1, 1);
						values.Remove(values.Length - 1, 1);
						values.Append(")");
						sql.Append(")");
						sql.Append(values.ToString());
					}
					else
					{
						sql.Append(" DEFAULT VALUES");
					}
					// An Int32 output parameter of size 4 receives SCOPE_IDENTITY(), which runs in
					// the same batch as the INSERT and so reports the identity this statement
					// created.
					this.DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Int32, 4);
					sql.Append(" SET @identifier = SCOPE_IDENTITY()");
					this.DataAccessService.Execute(CommandType.Text, sql.ToString());
					this.DataAccessService.GetParameterValue("@identifier", out identifier);
				}
				catch (SqlException sqlException)
				{
					// Only error number 1205 on the first attempt is retried. Any other
					// SqlException, or a 1205 during the retry, is rethrown.
					if (reTryOnSqlException && (sqlException.Number == 1205))
					{
						LoggingManager.Publish(string.Format("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);
						// Parameters are cleared before the nested call because the retry adds all
						// of them again to the same DataAccessService.
						DataAccessService.ClearParameters();
						this.Insert(purchaseStatus, false);
						// Returning here skips the SetIdentifier below, since the nested call sets
						// the identifier itself when it succeeds.
						return;
					}
					else
					{
						throw;
					}
				}
				finally
				{
					// Runs after success, rethrow and retry alike, so the shared DataAccessService
					// holds no parameters when the next command starts.
					DataAccessService.ClearParameters();
				}
				// Writes the database-generated identity back onto the entity.
				purchaseStatus.SetIdentifier(identifier);
			}
			#endregion

    #region Update

			/// <summary>
			/// Updates the <see cref="PurchaseStatus"/> table in the database.  This method uses the object's
			/// <see cref="PurchaseStatus.LoadSpan"/>.<see cref="PurchaseStatusLoadSpan.IsDirty"/> property to
			/// determine which properties to save to the database.
			/// </summary>
			internal virtual void Update(PurchaseStatus purchaseStatus)
			{
				// Passes true, allowing one retry on SqlException 1205.
				this.Update(purchaseStatus, true);
			}
			private void Update(PurchaseStatus purchaseStatus, bool reTryOnSqlException)
			{
				this.ValidateEntity(purchaseStatus, "purchaseStatus");
				this.ValidateLoadSpan(purchaseStatus.LoadSpan, "purchaseStatus.LoadSpan");

				// When no base field is dirty, the method returns without adding parameters or
				// touching the database.
				if (!((PurchaseStatusLoadSpanBase)purchaseStatus.LoadSpan).IsBaseDirty)
					return;

				StringBuilder sql = new StringBuilder("UPDATE ");
				// A SET assignment is appended only for each dirty field. A dirty Position alone
				// gives UPDATE PURCHASE_STATUSES SET [POSITION] = @Position WHERE ID =
				// @identifier.
				sql.Append(DataDefinitionsBase.Table).Append(" SET ");
				try
				{
					if (purchaseStatus.LoadSpan.PendingDeletion.State == LoadSpanState.Dirty)
					{
						this.DataAccessService.AddParameter("@PendingDeletion", PurchaseStatusProviderBase.DataDefinitionsBase.PendingDeletionColumn, purchaseStatus.PendingDeletion);
						sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.PendingDeletion, " = @PendingDeletion,");
					}
					if (purchaseStatus.LoadSpan.Label.State == LoadSpanState.Dirty)
					{
						this.DataAccessService.AddParameter("@Label", PurchaseStatusProviderBase.DataDefinitionsBase.LabelColumn, purchaseStatus.Label);
						sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.Label, " = @Label,");
					}
					if (purchaseStatus.LoadSpan.Position.State == LoadSpanState.Dirty)
					{
						this.DataAccessService.AddParameter("@Position", PurchaseStatusProviderBase.DataDefinitionsBase.PositionColumn, purchaseStatus.Position);
						sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.Position, " = @Position,");
					}
					if (purchaseStatus.LoadSpan.EudLabel.State == LoadSpanState.Dirty)
					{
						this.DataAccessService.AddParameter("@EudLabel", PurchaseStatusProviderBase.DataDefinitionsBase.EudLabelColumn, purchaseStatus.EudLabel);
						sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.EudLabel, " = @EudLabel,");
					}
					if (purchaseStatus.LoadSpan.Type.State == LoadSpanState.Dirty)
					{
						this.DataAccessService.AddParameter("@Type", PurchaseStatusProviderBase.DataDefinitionsBase.TypeColumn, (int)purchaseStatus.Type);
						sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.Type, " = @Type,");
					}
					// Drops the trailing comma after the last assignment.
					sql.Remove(sql.Length - 1, 1);
					sql.Append(" WHERE ");
					sql.Append(DataDefinitionsBase.Identifier);
					sql.Append(" = @identifier");
					// The row to change is matched by the entity's Identifier.
					this.DataAccessService.AddParameter("@identifier", PurchaseStatusProviderBase.DataDefinitionsBase.IdentifierColumn, purchaseStatus.Identifier);
					this.DataAccessService.Execute(CommandType.Text, sql.ToString());
				}
				catch (SqlException sqlException)
				{
					// A 1205 on the first attempt clears the parameters and reruns the update once
					// with retrying off; otherwise the exception propagates.
					if (reTryOnSqlException && (sqlException.Number == 1205))
					{
						LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);
						DataAccessService.ClearParameters();
						this.Update(purchaseStatus, false);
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

    #region Load one

		// *** Load(purchaseStatus) ***
		protected PurchaseStatus Load(PurchaseStatusBase purchaseStatus)
		{
			// Looks up one row by the entity's Identifier and fills that same instance.
			ValidateEntity(purchaseStatus, "purchaseStatus");

			EntityQuery entityQuery = new EntityQuery();
			// The condition refers to @identifier, so the parameter must be bound before the
			// nested Load executes the SELECT.
			entityQuery.CustomWhereCondition = string.Format("{0}.{1} = @identifier", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);
			try
			{
				this.DataAccessService.AddParameter("@identifier", PurchaseStatusProviderBase.DataDefinitionsBase.IdentifierColumn, purchaseStatus.Identifier);
				return this.Load(purchaseStatus, entityQuery);
			}
			finally
			{
				// Clears @identifier whether the load succeeded, found no row or threw.
				this.DataAccessService.ClearParameters();
			}
		}

		// *** Load(purchaseStatus, entityQuery) ***
		protected PurchaseStatus Load(PurchaseStatusBase purchaseStatus, EntityQuery entityQuery)
		{
			// Passes true, allowing one retry on SqlException 1205.
			return this.Load(purchaseStatus, entityQuery, true);
		}
		private PurchaseStatus Load(PurchaseStatusBase purchaseStatus, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateEntity(purchaseStatus, "purchaseStatus");

			IDataReader reader = null;
			try
			{
				// Only the first row is read; any further rows are ignored.
				reader = GetReader(purchaseStatus.LoadSpan, entityQuery);
				if (reader != null && reader.Read())
				{
					// The argument is typed as PurchaseStatusBase but is cast to PurchaseStatus
					// here, so it must be a PurchaseStatus instance.
					return LoadFromReader((PurchaseStatus)purchaseStatus, reader);
				}
				else
				{
					//There was no data found for the supplied identifier.
					EntryNotFoundException entryNotFoundException = new EntryNotFoundException("No entry was found for the supplied Identifier.");
					// The identifier that was not found is attached to the exception.
					// EntryNotFoundException is not a SqlException, so it never reaches the retry
					// branch.
					entryNotFoundException.AdditionalInformation.Add("Identifier", purchaseStatus.Identifier.ToString());
					throw entryNotFoundException;
				}
			}
			catch (SqlException sqlException)
			{
				if (reTryOnSqlException && (sqlException.Number == 1205))
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);
					// The reader from the failed attempt is closed before the retry opens its own.
					if (reader != null)
						reader.Close();
					return this.Load(purchaseStatus, entityQuery, false);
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
		#endregion

    #region Load Enumerator

    #region GetCollection

		/// <summary>
		/// Returns the first matching row as a new PurchaseStatus, or null when nothing matches;
		/// Load(purchaseStatus, ...) throws in that case instead.
		/// </summary>
		protected PurchaseStatus Load(PurchaseStatusLoadSpan loadSpan, EntityQuery entityQuery)
		{
			return this.Load( loadSpan, entityQuery, true);
		}
		private PurchaseStatus Load(PurchaseStatusLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			try
			{
				reader = GetReader(loadSpan, entityQuery);
				if ((reader != null) && (reader.Read() == true))
				{
					// The identifier is read from the row itself, with 0 passed as the default
					// argument.
					PurchaseStatus purchaseStatus = new PurchaseStatus(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan);
					return LoadFromReader(purchaseStatus, reader);
				}
				else
				{
					return null;
				}
			}
			catch (SqlException sqlException)
			{
				if (reTryOnSqlException && (sqlException.Number == 1205))
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);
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
				if (reader != null)
					reader.Close();
			}
		}
		#endregion

    #region LoadCollection
		/// <summary>
		/// Uses the query's SqlTimeout, or 30 when no query is given.
		/// </summary>
		protected virtual PurchaseStatusCollection LoadCollection(PurchaseStatusLoadSpan loadSpan, EntityQuery entityQuery)
		{
			if (entityQuery != null) return this.LoadCollection(loadSpan, entityQuery, entityQuery.SqlTimeout);
			else return this.LoadCollection(loadSpan, entityQuery, 30);
		}
		protected virtual PurchaseStatusCollection LoadCollection(PurchaseStatusLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			return LoadCollection(loadSpan, entityQuery, commandTimeout, true);
		}
		private PurchaseStatusCollection LoadCollection(PurchaseStatusLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			// The collection is created before the query runs, so an empty result returns an empty
			// collection rather than null.
			PurchaseStatusCollection purchaseStatusCollection = new PurchaseStatusCollection();
			try
			{
				reader = GetReader(loadSpan, entityQuery, commandTimeout);

				if ((reader != null) && (reader.Read() == true))
				{
					// IsLoading stays true while rows are added and is reset after the last row.
					purchaseStatusCollection.IsLoading = true;
					PurchaseStatus purchaseStatus = null;
					// A do-while loop is used because the first Read already positioned the reader
					// on a row. Each row becomes a new entity sharing the same loadSpan.
					do
					{
						purchaseStatus = new PurchaseStatus(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan);
						purchaseStatusCollection.Add(LoadFromReader(purchaseStatus, reader));
					} while (reader.Read());
					purchaseStatusCollection.IsLoading = false;
				}
				return purchaseStatusCollection;
			}
			catch (SqlException sqlException)
			{
				if (reTryOnSqlException && (sqlException.Number == 1205))
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);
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
		#endregion
		/// <summary>
		/// Uses the query's SqlTimeout, or 30 when no query is given.
		/// </summary>
		internal int GetCollectionCount(EntityQuery entityQuery, bool includePendingDeletion)
		{
			if (entityQuery != null) return this.GetCollectionCount(entityQuery, includePendingDeletion, entityQuery.SqlTimeout);
			else return this.GetCollectionCount(entityQuery, includePendingDeletion, 30);
		}
		internal int GetCollectionCount(EntityQuery entityQuery, bool includePendingDeletion, int commandTimeout)
		{
				return this.GetCollectionCount(entityQuery, includePendingDeletion, commandTimeout, true);
		}
		/// <summary>
		/// Builds SELECT COUNT(PURCHASE_STATUSES.ID) FROM PURCHASE_STATUSES, adds the query's joins
		/// and WHERE clause, and returns the scalar result cast to int.
		/// </summary>
		private int GetCollectionCount(EntityQuery entityQuery, bool includePendingDeletion, int commandTimeout, bool reTryOnSqlException)
		{
			StringBuilder sql = new StringBuilder();
			sql.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);
			// With a query, the pending-deletion filter is appended to that query's
			// CustomWhereCondition, which changes the caller's EntityQuery object. A condition X
			// becomes X AND PURCHASE_STATUSES.PENDING_DELETION != 1, and an empty one becomes just
			// the filter. Without a query, the WHERE is written straight into the SQL.
			if (includePendingDeletion == false)
			{
				if (entityQuery != null)
					entityQuery.CustomWhereCondition = entityQuery.CustomWhereCondition + string.Format("{0}{1}.{2} != 1 ", string.IsNullOrEmpty(entityQuery.CustomWhereCondition) ? " " : " AND ", DataDefinitionsBase.Table, DataDefinitionsBase.PendingDeletion);
				else
					sql.AppendFormat(" WHERE {0}.{1} != 1 ", DataDefinitionsBase.Table, DataDefinitionsBase.PendingDeletion);
			}

			if (entityQuery != null)
			{
				sql.Append(entityQuery.GetJoinStatement(null));
				// ResolvePropertyName maps entity property names inside the query to
				// table-qualified column names.
				sql.Append(entityQuery.GetResolvedWhereClause(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
			}

			try
			{
				return (int)this.DataAccessService.ExecuteScalar(CommandType.Text, sql.ToString(), commandTimeout);
			}
			catch (SqlException sqlException)
			{
				if (reTryOnSqlException && (sqlException.Number == 1205))
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);
					return this.GetCollectionCount(entityQuery, includePendingDeletion, commandTimeout, false);
				}
				else
				{
					throw;
				}
			}
		}
		#endregion
		#region Reader

		// ** GetReader(loadSpan, entityQuery) **
		protected IDataReader GetReader(PurchaseStatusLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// This overload always passes a timeout of 30, whatever the query's SqlTimeout is.
			return this.GetReader(loadSpan, entityQuery, 30);
		}
		protected IDataReader GetReader(PurchaseStatusLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader			= null;

			// Any parameter that the generated SELECT refers to must already be on the
			// DataAccessService at this point.
			string sql = this.GetSelectStatement(loadSpan, entityQuery);

			this.DataAccessService.Execute(CommandType.Text, sql, out reader, commandTimeout);

			// The caller owns the returned reader and must close it; every caller in this class
			// does so in a finally block.
			return reader;
		}
		#endregion

    #region LoadProperties
		/// <summary>
		/// Does nothing unless the load span's LoadProperties is true. A field is copied only when
		/// it was requested and is not Dirty, the same test GetColumnsToSelect applies. As a
		/// result, only selected columns are read and unsaved edits on the entity are kept.
		/// </summary>
		protected PurchaseStatus LoadFromReader(PurchaseStatus purchaseStatus, IDataReader reader)
		{
			this.ValidateEntity(purchaseStatus, "purchaseStatus");

			if (purchaseStatus.LoadSpan.LoadProperties == true)
			{
				// SetLoadingStatus(true) brackets the property assignments and is set back to
				// false after the last field.
				purchaseStatus.SetLoadingStatus(true);

				if (purchaseStatus.LoadSpan.PendingDeletion.Load && purchaseStatus.LoadSpan.PendingDeletion.State != LoadSpanState.Dirty)
				{
					purchaseStatus.PendingDeletion = DataAccessHelper.GetValueFromReader(reader, PurchaseStatusProviderBase.DataDefinitionsBase.PendingDeletion, false);
				}
				if (purchaseStatus.LoadSpan.Label.Load && purchaseStatus.LoadSpan.Label.State != LoadSpanState.Dirty)
				{
          purchaseStatus.Label = DataAccessHelper.GetValueFromReader(reader, PurchaseStatusProviderBase.DataDefinitionsBase.Label, string.Empty);
				}
				if (purchaseStatus.LoadSpan.Position.Load && purchaseStatus.LoadSpan.Position.State != LoadSpanState.Dirty)
				{
					purchaseStatus.Position = DataAccessHelper.GetValueFromReader(reader, PurchaseStatusProviderBase.DataDefinitionsBase.Position, 0);
				}
				if (purchaseStatus.LoadSpan.EudLabel.Load && purchaseStatus.LoadSpan.EudLabel.State != LoadSpanState.Dirty)
				{
          purchaseStatus.EudLabel = DataAccessHelper.GetValueFromReader(reader, PurchaseStatusProviderBase.DataDefinitionsBase.EudLabel, string.Empty);
				}
				if (purchaseStatus.LoadSpan.Type.Load && purchaseStatus.LoadSpan.Type.State != LoadSpanState.Dirty)
				{
					// The stored int is cast back to PurchaseStatusTypes.
					purchaseStatus.Type = (PurchaseStatusTypes)DataAccessHelper.GetValueFromReader(reader, PurchaseStatusProviderBase.DataDefinitionsBase.Type, 0);
				}
				purchaseStatus.SetLoadingStatus(false);
			}
			return purchaseStatus;
		}
		#endregion
		/// <summary>
		/// Builds the SELECT for a load span and an optional query, adding paging and sorting only
		/// when a query is given.
		/// </summary>
		protected string GetSelectStatement(PurchaseStatusLoadSpan loadSpan, EntityQuery entityQuery)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			StringBuilder sql = new StringBuilder("SELECT ");
			string columnsToSelet = GetColumnsToSelect(loadSpan);
			sql.Append(columnsToSelet);
			if (entityQuery != null)
			{
				if (entityQuery.EnablePaging == true)
				{
					// With paging, the sort goes inside ROW_NUMBER() OVER, defaulting to the
					// identifier, instead of into an outer ORDER BY.
					sql.Append(", ROW_NUMBER() OVER(ORDER BY ");
					if (String.IsNullOrEmpty(entityQuery.SortExpression))
					{
						sql.Append(string.Format("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier));
					}
					else
					{
						sql.Append(entityQuery.GetResolvedSortExpression(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
					}
					sql.Append(") as RowNum");
				}
			}

			sql.AppendFormat(" FROM {0} ", DataDefinitionsBase.Table);

			if (entityQuery != null)
			{
				sql.Append(entityQuery.GetJoinStatement(null));
				sql.Append(entityQuery.GetResolvedWhereClause(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
			}

			if (entityQuery != null)
			{
				// Without paging, a non-empty sort expression becomes the ORDER BY; with paging it
				// was already placed inside ROW_NUMBER.
				if (String.IsNullOrEmpty(entityQuery.SortExpression) == false)
				{
					if (entityQuery.EnablePaging == false)
					{
						sql.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
					}
				}
			}

			if (entityQuery != null)
			{
				if (entityQuery.EnablePaging == true)
				{
					// The paged query is wrapped as a derived table aliased with the table name,
					// so the table-qualified column list repeated in the outer SELECT still
					// resolves. StartRowIndex is zero-based and RowNum one-based: StartRowIndex 20
					// with MaximumRows 10 selects RowNum BETWEEN 21 AND 30.
					sql.Insert(0, string.Format("SELECT {0} FROM (", columnsToSelet));
					sql.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum",
					DataDefinitionsBase.Table,
					(entityQuery.StartRowIndex + 1).ToString(),
					(entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
				}
			}

			return sql.ToString();
		}
		/// <summary>
		/// The list always starts with the identifier column, which the load methods read to
		/// construct each entity. It then adds each requested, non-Dirty field, for example
		/// PURCHASE_STATUSES.ID, PURCHASE_STATUSES.[LABEL].
		/// </summary>
		protected string GetColumnsToSelect(PurchaseStatusLoadSpan loadSpan)
		{
			StringBuilder sql = new StringBuilder();
			sql.AppendFormat("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			if (loadSpan.PendingDeletion.Load && loadSpan.PendingDeletion.State != LoadSpanState.Dirty)
			{
				sql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.PendingDeletion);
			}
			if (loadSpan.Label.Load && loadSpan.Label.State != LoadSpanState.Dirty)
			{
				sql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Label);
			}
			if (loadSpan.Position.Load && loadSpan.Position.State != LoadSpanState.Dirty)
			{
				sql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Position);
			}
			if (loadSpan.EudLabel.Load && loadSpan.EudLabel.State != LoadSpanState.Dirty)
			{
				sql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.EudLabel);
			}
			if (loadSpan.Type.Load && loadSpan.Type.State != LoadSpanState.Dirty)
			{
				sql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Type);
			}
			return sql.ToString();
		}

    #region Duplicates

		/// <summary>
		/// Looks for a row with a different Identifier whose Label matches case-insensitively,
		/// through LOWER on both sides, and that is not pending deletion. It returns the first such
		/// row loaded with loadSpan, or null.
		/// </summary>
		internal virtual PurchaseStatus GetDuplicateEntity(PurchaseStatus purchaseStatus, PurchaseStatusLoadSpan loadSpan)
		{
			this.ValidateEntity(purchaseStatus, "purchaseStatus", false);
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader			= null;

			StringBuilder whereClause	= new StringBuilder();
						
			whereClause.Append(PurchaseStatusProviderBase.DataDefinitionsBase.Identifier);
			whereClause.Append(" != @identifier ");

			try
			{
				// Both parameters must be added before GetReader runs the SELECT that uses them;
				// the finally block clears them and closes the reader.
				this.DataAccessService.AddParameter("@identifier", PurchaseStatusProviderBase.DataDefinitionsBase.IdentifierColumn, purchaseStatus.Identifier);
				this.DataAccessService.AddParameter("@Label", PurchaseStatusProviderBase.DataDefinitionsBase.LabelColumn, purchaseStatus.Label);

				whereClause.Append(" AND LOWER(");
				whereClause.AppendFormat("[{0}]", PurchaseStatusProviderBase.DataDefinitionsBase.Label);
				whereClause.Append(") = LOWER(@Label)");
				whereClause.AppendFormat(" AND {0} != 1", DataDefinitionsBase.PendingDeletion);

				EntityQuery qry				= new EntityQuery();

				qry.CustomWhereCondition	= whereClause.ToString();

				reader = this.GetReader(loadSpan, qry);
				if (reader != null && reader.Read())
				{
					PurchaseStatus instance = new PurchaseStatus(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan);
					return LoadFromReader(instance, reader);
				}
				else
				{
					return null;
				}
			}
			finally
			{
				this.DataAccessService.ClearParameters();
				if (reader != null)
					reader.Close();
			}
		}
		#endregion

    #endregion

    #region DataDefinitions

	/// <summary>
	/// Holds the table name, the column names and the ColumnInfo parameter definitions used by the
	/// provider's SQL; both label columns are defined with size 20.
	/// </summary>
	internal class DataDefinitionsBase
	{
    public const string Table = "PURCHASE_STATUSES";
    
    public const string Identifier = "ID";
	public static readonly ColumnInfo IdentifierColumn = new ColumnInfo(Identifier, ParameterType.Int32);

    public const string PendingDeletion = "PENDING_DELETION";
    public static readonly ColumnInfo PendingDeletionColumn = new ColumnInfo(PendingDeletion, ParameterType.Boolean, 1);

    public const string Label = "LABEL";
    public static readonly ColumnInfo LabelColumn = new ColumnInfo(Label, ParameterType.String, 20);

    public const string Position = "POSITION";
    public static readonly ColumnInfo PositionColumn = new ColumnInfo(Position, ParameterType.Int32);

    public const string EudLabel = "LABEL_EUD";
    public static readonly ColumnInfo EudLabelColumn = new ColumnInfo(EudLabel, ParameterType.String, 20);

    public const string Type = "TYPE";
    public static readonly ColumnInfo TypeColumn = new ColumnInfo(Type, ParameterType.Int32);

		public DataDefinitionsBase() { }

		/// <summary>
		/// Rewrites a value that is exactly a property name, or starts with one followed by a
		/// space, into a table-qualified column. With no alias, 'Label DESC' becomes
		/// 'PURCHASE_STATUSES.LABEL DESC'; with alias t it becomes 't.LABEL DESC'. Any other input
		/// throws NotSupportedException.
		/// </summary>
		public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
		{
			// A null or empty alias falls back to the table name.
			if (string.IsNullOrEmpty(tableAlias))
				tableAlias = Table;

			string tableNameQualifier = tableAlias + ".";
			
				if (valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier "))
				{
					return valueContainingPropertyName.Replace("Identifier", tableNameQualifier + Identifier);
				}
				if (valueContainingPropertyName.Equals("PendingDeletion") || valueContainingPropertyName.StartsWith("PendingDeletion "))
				{
					return valueContainingPropertyName.Replace("PendingDeletion", tableNameQualifier + PendingDeletion);
				}
				if (valueContainingPropertyName.Equals("Label") || valueContainingPropertyName.StartsWith("Label "))
				{
					return valueContainingPropertyName.Replace("Label", tableNameQualifier + Label);
				}
				if (valueContainingPropertyName.Equals("Position") || valueContainingPropertyName.StartsWith("Position "))
				{
					return valueContainingPropertyName.Replace("Position", tableNameQualifier + Position);
				}
				// 'EudLabel' does not match the Label test above, since it neither equals 'Label'
				// nor starts with 'Label '.
				if (valueContainingPropertyName.Equals("EudLabel") || valueContainingPropertyName.StartsWith("EudLabel "))
				{
					return valueContainingPropertyName.Replace("EudLabel", tableNameQualifier + EudLabel);
				}
				if (valueContainingPropertyName.Equals("Type") || valueContainingPropertyName.StartsWith("Type "))
				{
					return valueContainingPropertyName.Replace("Type", tableNameQualifier + Type);
				}
	
			throw new NotSupportedException(string.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
		}
	}
		#endregion
	}
}
