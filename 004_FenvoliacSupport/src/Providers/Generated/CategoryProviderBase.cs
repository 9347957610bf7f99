/*
 * Maps the Category entity to rows of the CATEGORIES table. It builds parameterized INSERT,
 * UPDATE, SELECT and COUNT statements as text and runs them through the shared DataAccessService.
 * A load span on each entity decides which columns take part: only Dirty fields are written, and
 * only fields flagged to load and not Dirty are selected and read back, so GetColumnsToSelect and
 * LoadFromReader must keep identical conditions. Parameters are added to DataAccessService before
 * a statement runs and cleared in a finally block afterwards. Most database calls are retried once
 * when SQL Server reports error 1205 and rethrown otherwise. The nested DataDefinitionsBase turns
 * property paths into column names and joins for sort and filter expressions.
 */
#region Using directives

using System;
using System.Data;
using System.Text;
using System.ComponentModel;
using System.Data.SqlTypes;
using System.Collections.Generic;
using System.Data.SqlClient;

using Fenvolia;
using Fenvolia.Data.Access;
using Fenvolia.Exceptions;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.LoggingManagement;

#endregion

namespace Fenvolia.cSupport.Providers.Generated
{
	/// <summary>
	/// This class is the base class for all static Provider implementations of the <see cref="Fenvolia.cSupport.Entities.Category"/> entity.
	/// </summary>
	internal abstract class CategoryProviderBase : ProviderBase
	{

		#region Methods

		/// <summary>
		/// Gets an instance of an object with the supplied Identifier.
		/// </summary>
		internal virtual Category Get(int identifier, CategoryLoadSpan loadSpan)
		{
			// Both arguments are validated before anything is built. The new entity carries only
			// the identifier and load span, and Load fills it from the row with that ID. Load
			// throws EntryNotFoundException when no row matches, so Get never returns null.
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");

			Category entity = new Category(identifier, loadSpan);

			return this.Load(entity);

		}

		/// <summary>
		/// Loads the supplied <see cref="Fenvolia.cSupport.Entities.Category"/> instance.
		/// </summary>
		internal virtual void Fill(CategoryBase category)
		{
			// The return value is discarded because Load fills and returns the same instance it
			// was given.
			this.Load(category);
		}

		/// <summary>
		/// Inserts the supplied entity as a new row.
		/// </summary>
		internal virtual void Insert(Category category)
		{
			// The public entry point allows one retry. The private overload passes false on its
			// retry, so a second deadlock is rethrown rather than looping.
			this.Insert(category, true);
		}

		private void Insert(Category category, bool reTryOnSqlException)
		{
			ValidateEntity(category, "category", false);
			ValidateLoadSpan(category.LoadSpan, "category.LoadSpan");

			// This stays 0 until the output parameter is read. On the retry path the method
			// returns early, and the nested call sets the identifier instead.
			int identifier = 0;

			try
			{
				StringBuilder sql = new StringBuilder( "INSERT INTO CATEGORIES" );

				// When the load span reports nothing dirty, the statement becomes INSERT INTO
				// CATEGORIES DEFAULT VALUES and the table's defaults fill the row.
				if (category.LoadSpan.IsDirty == true)
				{
					StringBuilder columns = new StringBuilder(" (");
					StringBuilder values = new StringBuilder(" VALUES (");

					// Each block below adds a bracketed column, a placeholder with a trailing
					// comma and a matching parameter, but only when that field's load span state
					// is Dirty. Fields that were never set are left to the table defaults.
					if (category.LoadSpan.Guid.State == LoadSpanState.Dirty)
					{
						// Guid.Empty is written as DBNull instead of as a Guid value.
						if (category.Guid == Guid.Empty)
						{
							DataAccessService.AddParameter("@Guid", DataDefinitionsBase.GuidColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@Guid", DataDefinitionsBase.GuidColumn, category.Guid);
						}

						columns.AppendFormat("[{0}],", DataDefinitionsBase.Guid);

						values.Append("@Guid,");
					}

					if (category.LoadSpan.Entry.State == LoadSpanState.Dirty)
					{
						// A null Entry is written as DBNull. CallScript below follows the same
						// rule.
						if (category.Entry == null)
						{
							DataAccessService.AddParameter("@Entry", DataDefinitionsBase.EntryColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@Entry", DataDefinitionsBase.EntryColumn, category.Entry);
						}

						columns.AppendFormat("[{0}],", DataDefinitionsBase.Entry);

						values.Append("@Entry,");
					}

					if (category.LoadSpan.Level.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@Level", DataDefinitionsBase.LevelColumn, category.Level);

						columns.AppendFormat("[{0}],", DataDefinitionsBase.Level);

						values.Append("@Level,");
					}

					if (category.LoadSpan.HasChildren.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@HasChildren", DataDefinitionsBase.HasChildrenColumn, category.HasChildren);

						columns.AppendFormat("[{0}],", DataDefinitionsBase.HasChildren);

						values.Append("@HasChildren,");
					}

					if (category.LoadSpan.CallScript.State == LoadSpanState.Dirty)
					{
						if (category.CallScript == null)
						{
							DataAccessService.AddParameter("@CallScript", DataDefinitionsBase.CallScriptColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@CallScript", DataDefinitionsBase.CallScriptColumn, category.CallScript);
						}

						columns.AppendFormat("[{0}],", DataDefinitionsBase.CallScript);

						values.Append("@CallScript,");
					}

					if (category.LoadSpan.CustomFieldCollectionIdentifier.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@CustomFieldCollectionIdentifier", DataDefinitionsBase.CustomFieldCollectionIdentifierColumn, category.CustomFieldCollectionIdentifier);

						columns.AppendFormat("[{0}],", DataDefinitionsBase.CustomFieldCollectionIdentifier);

						values.Append("@CustomFieldCollectionIdentifier,");
					}

					if (category.LoadSpan.AvailableToCustomers.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@AvailableToCustomers", DataDefinitionsBase.AvailableToCustomersColumn, category.AvailableToCustomers);

						columns.AppendFormat("[{0}],", DataDefinitionsBase.AvailableToCustomers);

						values.Append("@AvailableToCustomers,");
					}

					if (category.LoadSpan.PendingDeletion.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@PendingDeletion", DataDefinitionsBase.PendingDeletionColumn, category.PendingDeletion);

						columns.AppendFormat("[{0}],", DataDefinitionsBase.PendingDeletion);

						values.Append("@PendingDeletion,");
					}

					if (category.LoadSpan.SlaID.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@SlaID", DataDefinitionsBase.SlaIDColumn, category.SlaID);

						columns.AppendFormat("[{0}],", DataDefinitionsBase.SlaID);

						values.Append("@SlaID,");
					}

					if (category.LoadSpan.Parent.State == LoadSpanState.Dirty)
					{
						// A null Parent, or one whose IsNew is true, writes NULL to ID_PARENT.
						// Only a parent that is not new contributes its Identifier as the foreign
						// key.
						if (category.Parent == null || category.Parent.IsNew == true)
						{
							DataAccessService.AddParameter("@ParentIdentifier", DataDefinitionsBase.ParentIdentifierColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@ParentIdentifier", DataDefinitionsBase.ParentIdentifierColumn, category.Parent.Identifier);
						}

						columns.AppendFormat("[{0}],", DataDefinitionsBase.ParentIdentifier);

						values.Append("@ParentIdentifier,");
					}

					if (category.LoadSpan.ApprovalCycle.State == LoadSpanState.Dirty)
					{
						// ApprovalCycle follows the same rule as Parent: null or new writes NULL
						// to ID_APPROVAL_CYCLE, otherwise its Identifier is stored.
						if (category.ApprovalCycle == null || category.ApprovalCycle.IsNew == true)
						{
							DataAccessService.AddParameter("@ApprovalCycleIdentifier", DataDefinitionsBase.ApprovalCycleIdentifierColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@ApprovalCycleIdentifier", DataDefinitionsBase.ApprovalCycleIdentifierColumn, category.ApprovalCycle.Identifier);
						}

						columns.AppendFormat("[{0}],", DataDefinitionsBase.ApprovalCycleIdentifier);

						values.Append("@ApprovalCycleIdentifier,");
					}

					// Drops the trailing comma left by the last column and placeholder. For
					// example, with Entry and Level dirty, the two pieces become "
					// ([ENTRY],[CAT_LEVEL])" and " VALUES (@Entry,@Level)".
					columns.Remove(columns.Length - 1, 1);
					values.Remove(values.Length - 1, 1);

					values.Append(")");
					columns.Append(")");

					sql.Append(columns.ToString());
					sql.Append(values.ToString());
				}
				else
				{
					sql.Append(" DEFAULT VALUES");
				}

				// The appended SET statement runs in the same batch as the INSERT. SCOPE_IDENTITY
				// therefore returns the identity generated in this scope, not one produced by a
				// trigger.
				DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Int32, 4);

				sql.Append(" SET @identifier = SCOPE_IDENTITY()");

				DataAccessService.Execute(CommandType.Text, sql.ToString());

				// The generated key is read from the output parameter only after Execute has
				// returned.
				DataAccessService.GetParameterValue("@identifier", out identifier);

			}
			catch (SqlException sqlException)
			{
				if (reTryOnSqlException)
				{
					// 1205 is the SQL Server error for a transaction chosen as a deadlock victim.
					// Only that number triggers the single retry; any other SqlException
					// propagates unchanged.
					if (sqlException.Number == 1205)
					{
						LoggingManager.Publish(string.Format("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time." + Environment.NewLine + "{0}", ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);

						// The failed attempt's parameters are cleared so the nested call starts
						// from an empty parameter set and adds each one again.
						DataAccessService.ClearParameters();

						this.Insert(category, false);

						// The nested call has already set the identifier, so returning here skips
						// SetIdentifier below. The finally block still runs and clears the
						// parameters once more.
						return;
					}
					else
					{
						throw;
					}
				}
				else
				{
					throw;
				}
			}
			finally
			{
				// This runs on success, on rethrow and after a retry, so no parameter from this
				// statement remains on the shared DataAccessService for the next one.
				DataAccessService.ClearParameters();
			}

			// Reached only when this attempt succeeded. The identifier from the output parameter
			// becomes the entity's key.
			category.SetIdentifier(identifier);
		}

		/// <summary>
		/// Updates values of the supplied Entity in the repository.
		/// </summary>
		internal virtual void Update(Category category)
		{
			// Same one-retry pattern as Insert: the private overload receives true here and false
			// on its own retry.
			this.Update(category, true);
		}

		private void Update(Category category, bool reTryOnSqlException)
		{
			ValidateEntity(category, "category");
			ValidateLoadSpan(category.LoadSpan, "category.LoadSpan");
			
			// When IsBaseDirty is false there is nothing to write, so no statement is sent and no
			// parameter is added.
			if (category.LoadSpan.IsBaseDirty == false) { return; }

			// Each dirty field below appends "[COLUMN] = @Param," in the same field order as
			// Insert.
			StringBuilder sql = new StringBuilder("UPDATE CATEGORIES SET ");

			try
			{
				if (category.LoadSpan.Guid.State == LoadSpanState.Dirty)
				{
					// Guid.Empty is written as DBNull, matching Insert.
					if (category.Guid == Guid.Empty)
					{
						DataAccessService.AddParameter("@Guid", DataDefinitionsBase.GuidColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@Guid", DataDefinitionsBase.GuidColumn, category.Guid);
					}

					sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.Guid, " = @Guid,");
				}

				if (category.LoadSpan.Entry.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@Entry", DataDefinitionsBase.EntryColumn, category.Entry);

					sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.Entry, " = @Entry,");
				}

				if (category.LoadSpan.Level.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@Level", DataDefinitionsBase.LevelColumn, category.Level);

					sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.Level, " = @Level,");
				}

				if (category.LoadSpan.HasChildren.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@HasChildren", DataDefinitionsBase.HasChildrenColumn, category.HasChildren);

					sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.HasChildren, " = @HasChildren,");
				}

				if (category.LoadSpan.CallScript.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@CallScript", DataDefinitionsBase.CallScriptColumn, category.CallScript);

					sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.CallScript, " = @CallScript,");
				}

				if (category.LoadSpan.CustomFieldCollectionIdentifier.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@CustomFieldCollectionIdentifier", DataDefinitionsBase.CustomFieldCollectionIdentifierColumn, category.CustomFieldCollectionIdentifier);

					sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.CustomFieldCollectionIdentifier, " = @CustomFieldCollectionIdentifier,");
				}

				if (category.LoadSpan.AvailableToCustomers.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@AvailableToCustomers", DataDefinitionsBase.AvailableToCustomersColumn, category.AvailableToCustomers);

					sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.AvailableToCustomers, " = @AvailableToCustomers,");
				}

				if (category.LoadSpan.PendingDeletion.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@PendingDeletion", DataDefinitionsBase.PendingDeletionColumn, category.PendingDeletion);

					sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.PendingDeletion, " = @PendingDeletion,");
				}

				if (category.LoadSpan.SlaID.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@SlaID", DataDefinitionsBase.SlaIDColumn, category.SlaID);

					sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.SlaID, " = @SlaID,");
				}

				if (category.LoadSpan.Parent.State == LoadSpanState.Dirty)
				{
					// A new parent writes NULL to ID_PARENT; otherwise the parent's Identifier is
					// stored.
					if (category.Parent.IsNew == true)
					{
						DataAccessService.AddParameter("@ParentIdentifier", DataDefinitionsBase.ParentIdentifierColumn, DBNull.Value);
                    }
					else
					{
						DataAccessService.AddParameter("@ParentIdentifier", DataDefinitionsBase.ParentIdentifierColumn, category.Parent.Identifier);
					}

					sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.ParentIdentifier, " = @ParentIdentifier,");
				}

				if (category.LoadSpan.ApprovalCycle.State == LoadSpanState.Dirty)
				{
					// A new approval cycle writes NULL to ID_APPROVAL_CYCLE; otherwise its
					// Identifier is stored.
					if (category.ApprovalCycle.IsNew == true)
					{
						DataAccessService.AddParameter("@ApprovalCycleIdentifier", DataDefinitionsBase.ApprovalCycleIdentifierColumn, DBNull.Value);
                    }
					else
					{
						DataAccessService.AddParameter("@ApprovalCycleIdentifier", DataDefinitionsBase.ApprovalCycleIdentifierColumn, category.ApprovalCycle.Identifier);
					}

					sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.ApprovalCycleIdentifier, " = @ApprovalCycleIdentifier,");
				}

				// Removes the final comma. For example, with only Level dirty, the text becomes
				// "UPDATE CATEGORIES SET [CAT_LEVEL] = @Level WHERE ID = @identifier".
				sql.Remove(sql.Length - 1, 1);
				sql.Append(" WHERE ID = @identifier");

				// The key parameter is added after all SET parameters, and the row is matched on
				// ID alone.
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, category.Identifier);

				DataAccessService.Execute(CommandType.Text, sql.ToString());
			}
			catch (SqlException sqlException)
			{
				if (reTryOnSqlException)
				{
					if (sqlException.Number == 1205)
					{
						LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The update statment will be executed one more time." + Environment.NewLine + "{0}", ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);

						DataAccessService.ClearParameters();

						// Unlike Insert, there is no explicit return. Control falls through to the
						// finally block, which clears parameters after the nested call.
						this.Update(category, false);
					}
					else
					{
						throw;
					}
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

		/// <summary>
		/// Loads an instance of the supplied Entity from the repository.
		/// </summary>
		/// <param name="category">The instance to load.  The Identifier property value of the supplied entity is used to retrieve and load the remaining properties.</param>
		/// <returns>The supplied and loaded instance.</returns>
		protected Category Load(CategoryBase category)
		{
			// Loads by key. The filter is table-qualified, "CATEGORIES.ID = @identifier", and the
			// value is bound as a parameter rather than written into the SQL text.
			ValidateEntity(category, "category");

			EntityQuery entityQuery = new EntityQuery();
			entityQuery.CustomWhereCondition = string.Format("{0}.{1} = @identifier", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			try
			{
				// The parameter is cleared only in this method's finally block, so it is still
				// present if the inner Load retries after a deadlock.
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, category.Identifier);

				return Load(category, entityQuery);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// Loads an instance of the entity based on the <paramref name="entityQuery"/> expression argument.
		/// </summary>
		/// <param name="category">The instance to load.</param>
		/// <param name="entityQuery">An object specifying the parameters of the query used to retrieve the data for the supplied entity.</param>
		/// <returns>The supplied and loaded instance.</returns>
		/// <exception cref="EntryNotFoundException">Thrown if no entry is found in the database matching the provided clauses.</exception>
		protected Category Load(CategoryBase category, EntityQuery entityQuery)
		{
			// Starts the private load with one retry allowed.
			return Load(category, entityQuery, true);
		}

		private Category Load(CategoryBase category, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateEntity(category, "category");

			IDataReader reader = null;
			try
			{
				reader = this.GetReader(category.LoadSpan, entityQuery);

				// A null reader and an empty result both end in EntryNotFoundException carrying
				// the identifier. If several rows match, only the first is used.
				if (reader != null && reader.Read())
				{
					// The cast throws InvalidCastException for a CategoryBase that is not a
					// Category, because LoadFromReader accepts only Category.
					return LoadFromReader((Category)category, reader);
				}
				else
				{
					EntryNotFoundException exception = new EntryNotFoundException("No entry was found for the supplied Identifier.");
					exception.AdditionalInformation.Add("Identifier", category.Identifier.ToString());
					throw exception;
				}
			}
			catch (SqlException sqlException)
			{
				if (reTryOnSqlException)
				{
					if (sqlException.Number == 1205)
					{
						LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time." + Environment.NewLine + "{0}", ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);

						// The failed reader is closed before the retry opens a new one. The
						// finally block of this call still holds the same reader and closes it
						// again.
						if (reader != null)
						{
							reader.Close();
						}

						// Returns the retried result and passes false, so a second 1205 is
						// rethrown.
						return this.Load(category, entityQuery, false);
					}
					else
					{
						throw;
					}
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
		/// Gets an instance of the entity based on the <paramref name="entityQuery"/> expression argument.
		/// </summary>
		/// <param name="loadSpan">Specifies the values to be retrieved from the repository.</param>
		/// <param name="entityQuery">An object specifying the parameters of the query used to retrieve the data for the entity.</param>
		/// <returns>The instance loaded with data from the repository that matches the criteria defined by the parameters.</returns>
		protected Category Load(CategoryLoadSpan loadSpan, EntityQuery entityQuery)
		{
			return Load(loadSpan, entityQuery, true);
		}

		/// <summary>
		/// Unlike the overload that takes an entity, no matching row returns null instead of
		/// throwing.
		/// </summary>
		private Category Load(CategoryLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			try
			{
				reader = this.GetReader(loadSpan, entityQuery);

				if (reader != null && reader.Read())
				{
					// The new entity's key comes from the row's ID column, with 0 as the fallback,
					// before LoadFromReader fills the remaining fields.
					return this.LoadFromReader(new Category(DataAccessHelper.GetValueFromReader(reader, CategoryProviderBase.DataDefinitionsBase.Identifier, 0), loadSpan), reader);
				}
				else
				{
					return null;
				}
			}
			catch (SqlException sqlException)
			{
				if (reTryOnSqlException)
				{
					if (sqlException.Number == 1205)
					{
						LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time." + Environment.NewLine + "{0}", ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);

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
		/// Gets an instance of <see cref="Fenvolia.cSupport.Entities.Collections.CategoryCollection"/> based on the supplied parameters.
		/// </summary>
		/// <param name="loadSpan">Specifies the data members to retrieve from the repository.</param>
		/// <param name="entityQuery">An object specifying the parameters of the query used to retrieve the data for the entity.</param>
		/// <returns>An instance of <see cref="Fenvolia.cSupport.Entities.Collections.CategoryCollection"/> that is filled with data from the repository based on the supplied parameters.</returns>
		protected virtual CategoryCollection LoadCollection(CategoryLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// A null query falls back to a 30-second timeout; otherwise the query's SqlTimeout is
			// used.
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
		/// Gets an instance of <see cref="Fenvolia.cSupport.Entities.Collections.CategoryCollection"/> based on the supplied parameters.
		/// </summary>
		/// <param name="loadSpan">Specifies the data members to retrieve from the repository.</param>
		/// <param name="entityQuery">An object specifying the parameters of the query used to retrieve the data for the entity.</param>
		/// <param name="commandTimeout">The time in seconds to wait for the select statement to execute.</param>
		/// <returns>An instance of <see cref="Fenvolia.cSupport.Entities.Collections.CategoryCollection"/> that is filled with data from the repository based on the supplied parameters.</returns>
		protected virtual CategoryCollection LoadCollection(CategoryLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			return LoadCollection(loadSpan, entityQuery, commandTimeout, true);
		}

		private CategoryCollection LoadCollection(CategoryLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			// The collection is created up front, so an empty result returns an empty collection,
			// never null.
			CategoryCollection categoryCollection = new CategoryCollection();

			try
			{
				reader = this.GetReader(loadSpan, entityQuery, commandTimeout);

				if (reader != null && reader.Read())
				{
					// IsLoading is true while rows are added and reset after the last one. When no
					// row is read, it is left untouched.
					categoryCollection.IsLoading = true;
					Category item = null;

					// A do-while loop is used because the first Read above already positioned the
					// reader on row one. Each row yields a new Category keyed by its ID and loaded
					// with the same load span.
					do
                    {
						item = new Category(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan);

						categoryCollection.Add(this.LoadFromReader(item, reader));
					} while (reader.Read());

					categoryCollection.IsLoading = false;
				}

				return categoryCollection;
			}
			catch (SqlException sqlException)
			{
				if (reTryOnSqlException)
				{
					if (sqlException.Number == 1205)
					{
						LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time." + Environment.NewLine + "{0}", ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);

						if (reader != null)
						{
							reader.Close();
						}

						// The retry keeps the original timeout and passes false, so a second
						// deadlock is rethrown.
						return this.LoadCollection(loadSpan, entityQuery, commandTimeout, false);
					}
					else
					{
						throw;
					}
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
		/// Same timeout rule as LoadCollection: a null query means 30 seconds.
		/// </summary>
		internal int GetCollectionCount(EntityQuery entityQuery, bool includePendingDeletion)
		{
			if (entityQuery != null)
			{
				return GetCollectionCount(entityQuery, includePendingDeletion, entityQuery.SqlTimeout);
			}
			else
			{
				return GetCollectionCount(entityQuery, includePendingDeletion, 30);
			}
		}

		internal int GetCollectionCount(EntityQuery entityQuery, bool includePendingDeletion, int commandTimeout)
		{
			return GetCollectionCount(entityQuery, includePendingDeletion, commandTimeout, true);
		}

		private int GetCollectionCount(EntityQuery entityQuery, bool includePendingDeletion, int commandTimeout, bool reTryOnSqlException)
		{
			StringBuilder sql = new StringBuilder();
			// For example, this yields "SELECT COUNT(CATEGORIES.ID) FROM CATEGORIES".
			sql.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);
			// The caller's condition is saved so it can be restored after it is temporarily
			// widened below.
			string customWhereCondition = entityQuery != null ? entityQuery.CustomWhereCondition : null;

			if (includePendingDeletion == false)
			{
				if (entityQuery == null)
				{
					// With no query, the filter becomes the whole WHERE clause, excluding rows
					// whose PENDING_DELETION is 1. With includePendingDeletion true and no query,
					// every row is counted.
					sql.AppendFormat(" WHERE {0}.{1} != 1 ", DataDefinitionsBase.Table, DataDefinitionsBase.PendingDeletion);
				}
				else
				{
					// The filter is joined with AND to the caller's condition, which is restored
					// once the statement is built.
					string pendingDeletionCondition = string.Format(" {0}.{1} != 1 ", DataDefinitionsBase.Table, DataDefinitionsBase.PendingDeletion);
					// For example, a caller condition "X = 1" becomes "(X = 1) AND
					// CATEGORIES.PENDING_DELETION != 1 ". The parentheses keep an OR in the
					// caller's text from escaping the filter.
					entityQuery.CustomWhereCondition = string.IsNullOrEmpty(customWhereCondition) ? pendingDeletionCondition : string.Format("({0}) AND{1}", customWhereCondition, pendingDeletionCondition);
				}
			}

			if (entityQuery != null)
			{
				try
				{
					// Joins come before the WHERE clause, and both are produced while the widened
					// condition is in place.
					sql.Append(entityQuery.GetJoinStatement(DataDefinitionsBase.AddJoinsForPropertyName));
					sql.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
				}
				finally
				{
					// Restores the caller's condition even if building the clauses throws. The
					// retry below then starts from the original query and widens it again.
					entityQuery.CustomWhereCondition = customWhereCondition;
				}
			}

			try
			{
				// SQL Server's COUNT returns int, so the boxed scalar is unboxed directly.
				return (int)DataAccessService.ExecuteScalar(CommandType.Text, sql.ToString(), commandTimeout);
			}
			catch (SqlException sqlException)
			{
				if (reTryOnSqlException)
				{
					if (sqlException.Number == 1205)
					{
						LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time." + Environment.NewLine + "{0}", ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);

						// The retry rebuilds the whole statement from the restored query and
						// passes false.
						return this.GetCollectionCount(entityQuery, includePendingDeletion, commandTimeout, false);
					}
					else
					{
						throw;
					}
				}
				else
				{
					throw;
				}
			}
		}

		/// <summary>
		/// Returns an <see cref="IDataReader"/> open with the database record specified by the entityQuery parameter.
		/// </summary>
		/// <param name="loadSpan">Specifies the data members to retrieve from the repository.</param>
		/// <param name="entityQuery">An object specifying the parameters of the query used to retrieve the data for the entity.</param>
		/// <returns>An <see cref="IDataReader"/> filled with data from the database based on the supplied parameters.</returns>
		protected IDataReader GetReader(CategoryLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// Single-row reads always use a 30-second timeout; EntityQuery.SqlTimeout is not
			// consulted on this path.
			return this.GetReader(loadSpan, entityQuery, 30);
		}

		/// <summary>
		/// Returns an <see cref="IDataReader"/> open with the database record specified by the entityQuery parameter.
		/// </summary>
		/// <param name="loadSpan">Specifies the data members to retrieve from the repository.</param>
		/// <param name="entityQuery">An object specifying the parameters of the query used to retrieve the data for the entity.</param>
		/// <param name="commandTimeout">The time in seconds to wait for the select statement to execute.</param>
		/// <returns>An <see cref="IDataReader"/> filled with data from the database based on the supplied parameters.</returns>
		protected IDataReader GetReader(CategoryLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;

			// Any parameter the statement refers to, such as @identifier, must already have been
			// added to DataAccessService by the caller.
			string selectStatement = this.GetSelectStatement(loadSpan, entityQuery);

			// The reader is returned open, and each caller closes it in its own finally block.
			DataAccessService.Execute(CommandType.Text, selectStatement, out reader, commandTimeout);

			return reader;
		}
		
		/// <summary>
		/// Loads an instance of the supplied Entity from the supplied <paramref name="reader"/>.
		/// </summary>
		/// <param name="category">The instance to load.</param>
		/// <param name="reader">A <see cref="IDataReader"/> open with required data.</param>
		/// <returns>The supplied and loaded instance.</returns>
		protected Category LoadFromReader(Category category, IDataReader reader)
		{
			ValidateEntity(category, "category");

			// When the load span does not request properties, the entity is returned holding only
			// what it already had.
			if (category.LoadSpan.LoadProperties == true)
			{
				// All property assignments below happen between SetLoadingStatus(true) and
				// SetLoadingStatus(false).
				category.SetLoadingStatus(true);
				// Each condition mirrors GetColumnsToSelect: a field is read only when it was
				// selected. Dirty fields keep their unsaved values instead of being overwritten
				// from the database. Each read passes a type-matching fallback such as Guid.Empty,
				// an empty string, 0 or false.
				if (category.LoadSpan.Guid.Load == true && category.LoadSpan.Guid.State != LoadSpanState.Dirty)
				{
					category.Guid = DataAccessHelper.GetValueFromReader(reader, CategoryProviderBase.DataDefinitionsBase.Guid, Guid.Empty);
				}
				if (category.LoadSpan.Entry.Load == true && category.LoadSpan.Entry.State != LoadSpanState.Dirty)
				{
					category.Entry = DataAccessHelper.GetValueFromReader(reader, CategoryProviderBase.DataDefinitionsBase.Entry, string.Empty);
				}
				if (category.LoadSpan.Level.Load == true && category.LoadSpan.Level.State != LoadSpanState.Dirty)
				{
					category.Level = DataAccessHelper.GetValueFromReader(reader, CategoryProviderBase.DataDefinitionsBase.Level, 0);
				}
				if (category.LoadSpan.HasChildren.Load == true && category.LoadSpan.HasChildren.State != LoadSpanState.Dirty)
				{
					category.HasChildren = DataAccessHelper.GetValueFromReader(reader, CategoryProviderBase.DataDefinitionsBase.HasChildren, false);
				}
				if (category.LoadSpan.CallScript.Load == true && category.LoadSpan.CallScript.State != LoadSpanState.Dirty)
				{
					category.CallScript = DataAccessHelper.GetValueFromReader(reader, CategoryProviderBase.DataDefinitionsBase.CallScript, string.Empty);
				}
				if (category.LoadSpan.CustomFieldCollectionIdentifier.Load == true && category.LoadSpan.CustomFieldCollectionIdentifier.State != LoadSpanState.Dirty)
				{
					category.CustomFieldCollectionIdentifier = DataAccessHelper.GetValueFromReader(reader, CategoryProviderBase.DataDefinitionsBase.CustomFieldCollectionIdentifier, 0);
				}
				if (category.LoadSpan.AvailableToCustomers.Load == true && category.LoadSpan.AvailableToCustomers.State != LoadSpanState.Dirty)
				{
					category.AvailableToCustomers = DataAccessHelper.GetValueFromReader(reader, CategoryProviderBase.DataDefinitionsBase.AvailableToCustomers, false);
				}
				if (category.LoadSpan.PendingDeletion.Load == true && category.LoadSpan.PendingDeletion.State != LoadSpanState.Dirty)
				{
					category.PendingDeletion = DataAccessHelper.GetValueFromReader(reader, CategoryProviderBase.DataDefinitionsBase.PendingDeletion, false);
				}
				if (category.LoadSpan.SlaID.Load == true && category.LoadSpan.SlaID.State != LoadSpanState.Dirty)
				{
					category.SlaID = DataAccessHelper.GetValueFromReader(reader, CategoryProviderBase.DataDefinitionsBase.SlaID, 0);
				}

				// This variable is reused for both foreign keys below.
				int identifier = 0;
				if (category.LoadSpan.Parent.Load == true && category.LoadSpan.Parent.State != LoadSpanState.Dirty)
				{
					identifier = DataAccessHelper.GetValueFromReader(reader, CategoryProviderBase.DataDefinitionsBase.ParentIdentifier, 0);

					// For example, if the row has ID_PARENT 7 and the current Parent's Identifier
					// is 7, the existing Parent object is kept. A different positive value
					// replaces it with new Category(7). A value of 0 replaces it with a
					// parameterless Category.
					if (identifier > 0)
					{
						if (identifier != category.Parent.Identifier)
						{
							category.Parent = new Category(identifier);
						}
					}
					else
					{
						category.Parent = new Category();
					}
				}
				if (category.LoadSpan.ApprovalCycle.Load == true && category.LoadSpan.ApprovalCycle.State != LoadSpanState.Dirty)
				{
					identifier = DataAccessHelper.GetValueFromReader(reader, CategoryProviderBase.DataDefinitionsBase.ApprovalCycleIdentifier, 0);

					// Same rule as Parent. A matching key keeps the current ApprovalCycle object,
					// another positive key creates new ApprovalCycle(key), and 0 creates a
					// parameterless ApprovalCycle.
					if (identifier > 0)
					{
						if (identifier != category.ApprovalCycle.Identifier)
						{
							category.ApprovalCycle = new ApprovalCycle(identifier);
						}
					}
					else
					{
						category.ApprovalCycle = new ApprovalCycle();
					}
				}
				category.SetLoadingStatus(false);
			}

			return category;
		}

		/// <summary>
		/// Gets a select statement based on the supplied parameters.
		/// </summary>
		/// <param name="loadSpan">Specifies the data members to retrieve from the repository.</param>
		/// <param name="entityQuery">An object specifying the parameters of the query used to retrieve the data for the entity.</param>
		/// <returns>A string containing the required SELECT statement.</returns>
		protected string GetSelectStatement(CategoryLoadSpan loadSpan, EntityQuery entityQuery)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			StringBuilder sql = new StringBuilder("SELECT ");

			// Computed once because the paging branch reuses the same list in the outer SELECT.
			string columnsToSelect = GetColumnsToSelect(loadSpan);

			sql.Append(columnsToSelect);

			if (entityQuery != null && entityQuery.EnablePaging == true)
			{
				// With paging, ROW_NUMBER numbers the rows by the resolved sort expression, or by
				// CATEGORIES.ID when no sort expression is given.
				sql.Append(", ROW_NUMBER() OVER(ORDER BY ");
				if (string.IsNullOrEmpty(entityQuery.SortExpression) == true)
				{
					sql.Append(string.Format("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier));
				}
				else
				{
					sql.Append(entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
				}
				sql.Append(") as RowNum");
			}

			sql.AppendFormat(" FROM {0} ", DataDefinitionsBase.Table);

			if (entityQuery != null)
			{
				// Joins needed by property paths such as "Parent.Entry" are added before the WHERE
				// clause that may refer to them.
				sql.Append(entityQuery.GetJoinStatement(DataDefinitionsBase.AddJoinsForPropertyName));
				sql.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
			}


			// ORDER BY is added only without paging. With paging, the order lives in the OVER
			// clause and the outer query orders by RowNum.
			if (entityQuery != null && string.IsNullOrEmpty(entityQuery.SortExpression) == false && entityQuery.EnablePaging == false)
			{
				sql.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
			}

			if (entityQuery != null && entityQuery.EnablePaging == true)
			{
				// Wraps the statement as a derived table aliased CATEGORIES, so the
				// table-qualified column list stays valid in the outer SELECT. For example,
				// StartRowIndex 20 and MaximumRows 10 give RowNum BETWEEN 21 AND 30, since RowNum
				// starts at 1.
				sql.Insert(0, string.Format("SELECT {0} FROM (", columnsToSelect));
				sql.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", DataDefinitionsBase.Table, (entityQuery.StartRowIndex + 1).ToString(), (entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
			}

			return sql.ToString();
		}

		/// <summary>
		/// Returns a comma delimited string of the table.column names that would be used in the select portion of the sql statement.
		/// </summary>
		/// <param name="loadSpan">Specifies the data members to retrieve from the repository.</param>
		/// <returns>A string containing the column names to be retrieved.</returns>
		protected string GetColumnsToSelect(CategoryLoadSpan loadSpan)
		{
			StringBuilder columnsToSelect = new StringBuilder();
			// ID always comes first and unbracketed. Every other column is bracketed and prefixed
			// by the table name.
			columnsToSelect.AppendFormat("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			// Each test below must stay identical to the matching test in LoadFromReader;
			// otherwise a selected column is ignored, or a read asks for a column the statement
			// did not return.
			if (loadSpan.Guid.Load == true && loadSpan.Guid.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Guid);
			}
			if (loadSpan.Entry.Load == true && loadSpan.Entry.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Entry);
			}
			if (loadSpan.Level.Load == true && loadSpan.Level.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Level);
			}
			if (loadSpan.HasChildren.Load == true && loadSpan.HasChildren.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.HasChildren);
			}
			if (loadSpan.CallScript.Load == true && loadSpan.CallScript.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.CallScript);
			}
			if (loadSpan.CustomFieldCollectionIdentifier.Load == true && loadSpan.CustomFieldCollectionIdentifier.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.CustomFieldCollectionIdentifier);
			}
			if (loadSpan.AvailableToCustomers.Load == true && loadSpan.AvailableToCustomers.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.AvailableToCustomers);
			}
			if (loadSpan.PendingDeletion.Load == true && loadSpan.PendingDeletion.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.PendingDeletion);
			}
			if (loadSpan.SlaID.Load == true && loadSpan.SlaID.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.SlaID);
			}
			if (loadSpan.Parent.Load == true && loadSpan.Parent.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ParentIdentifier);
			}
			if (loadSpan.ApprovalCycle.Load == true && loadSpan.ApprovalCycle.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ApprovalCycleIdentifier);
			}

			return columnsToSelect.ToString();
		}

		internal virtual Category GetDuplicateEntity(Category category, CategoryLoadSpan loadSpan)
		{
			// Looks for a different row with the same Entry under the same parent that is not
			// pending deletion, and returns the first match loaded with loadSpan, or null.
			ValidateEntity(category, "category", false);
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;

			StringBuilder where = new StringBuilder();

			where.Append(DataDefinitionsBase.Identifier);
			where.Append(" != @identifier ");

			try
			{
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, category.Identifier);

				// LOWER on both sides makes the Entry comparison case-insensitive, so "Printers"
				// and "printers" count as duplicates.
				DataAccessService.AddParameter("@Entry", DataDefinitionsBase.EntryColumn, category.Entry);
				where.Append(" AND LOWER(");
				where.AppendFormat("[{0}]", DataDefinitionsBase.Entry);
				where.Append(") = LOWER(@Entry)");

				// With no parent, or a new one, a top-level duplicate is any row whose ID_PARENT
				// is NULL or 0. This matches Insert writing NULL for such parents.
				if (category.Parent == null || category.Parent.IsNew == true)
				{
					where.Append(" AND (");
					where.AppendFormat("[{0}] IS NULL OR [{0}] = 0)", DataDefinitionsBase.ParentIdentifier);
				}
				else
				{
					DataAccessService.AddParameter("@Parent", DataDefinitionsBase.ParentIdentifierColumn, category.Parent.Identifier);
					where.Append(" AND ");
					where.AppendFormat("[{0}]", DataDefinitionsBase.ParentIdentifier);
					where.Append(" = @Parent");
				}

				where.AppendFormat(" AND {0} != 1", DataDefinitionsBase.PendingDeletion);

				// The condition uses bare column names. For a category under parent 4, it reads
				// "ID != @identifier  AND LOWER([ENTRY]) = LOWER(@Entry) AND [ID_PARENT] = @Parent
				// AND PENDING_DELETION != 1".
				EntityQuery entityQuery = new EntityQuery();
				entityQuery.CustomWhereCondition = where.ToString();

				// This read has no deadlock retry. A SqlException propagates after the finally
				// block clears the parameters and closes the reader.
				reader = GetReader(loadSpan, entityQuery);

				if (reader != null && reader.Read())
				{
					Category entityToReturn = new Category(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan);
					return LoadFromReader(entityToReturn, reader);
				}
				else
				{
					return null;
				}
			}
			finally
			{
				DataAccessService.ClearParameters();

				if (reader != null)
				{
					reader.Close();
				}
			}
		}
		#endregion


		#region Nested Types
		/// <summary>
		/// Holds the column names and parameter metadata for CATEGORIES, plus the name-resolution
		/// callbacks that GetSelectStatement and GetCollectionCount pass to EntityQuery.
		/// </summary>
		internal class DataDefinitionsBase
		{
			public const string Table = "CATEGORIES";
			public const string Identifier = "ID";
			public const string Guid = "GUID";
			public const string Entry = "ENTRY";
			public const string Level = "CAT_LEVEL";
			public const string HasChildren = "CHILDREN";
			public const string CallScript = "SCRIPT";
			public const string CustomFieldCollectionIdentifier = "ID_CUSTOM_FIELD_COLLECTION";
			public const string AvailableToCustomers = "AVAILABLE_TO_CUSTOMERS";
			public const string PendingDeletion = "PENDING_DELETION";
			public const string SlaID = "ID_SLA";
			public const string ParentIdentifier = "ID_PARENT";
			public const string ApprovalCycleIdentifier = "ID_APPROVAL_CYCLE";

			/// <summary>
			/// Each ColumnInfo pairs a column name with a parameter type and, where given, a size,
			/// such as 50 for ENTRY and 2000 for SCRIPT. The AddParameter calls above bind values
			/// with these.
			/// </summary>
			public static readonly ColumnInfo IdentifierColumn = new ColumnInfo("ID", ParameterType.Int32);
			public static readonly ColumnInfo GuidColumn = new ColumnInfo("GUID", ParameterType.Guid, 16);
			public static readonly ColumnInfo EntryColumn = new ColumnInfo("ENTRY", ParameterType.String, 50);
			public static readonly ColumnInfo LevelColumn = new ColumnInfo("CAT_LEVEL", ParameterType.Int32, 4);
			public static readonly ColumnInfo HasChildrenColumn = new ColumnInfo("CHILDREN", ParameterType.Boolean, 1);
			public static readonly ColumnInfo CallScriptColumn = new ColumnInfo("SCRIPT", ParameterType.String, 2000);
			public static readonly ColumnInfo CustomFieldCollectionIdentifierColumn = new ColumnInfo("ID_CUSTOM_FIELD_COLLECTION", ParameterType.Int32, 4);
			public static readonly ColumnInfo AvailableToCustomersColumn = new ColumnInfo("AVAILABLE_TO_CUSTOMERS", ParameterType.Boolean, 1);
			public static readonly ColumnInfo PendingDeletionColumn = new ColumnInfo("PENDING_DELETION", ParameterType.Boolean, 1);
			public static readonly ColumnInfo SlaIDColumn = new ColumnInfo("ID_SLA", ParameterType.Int32, 4);
			public static readonly ColumnInfo ParentIdentifierColumn = new ColumnInfo("ID_PARENT", ParameterType.Int32);
			public static readonly ColumnInfo ApprovalCycleIdentifierColumn = new ColumnInfo("ID_APPROVAL_CYCLE", ParameterType.Int32);

			/// <summary>
			/// Turns a property name, optionally followed by a space and further text such as "
			/// DESC", into a column qualified by the table or alias.
			/// </summary>
			public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
			{
				if (string.IsNullOrEmpty(tableAlias) == true)
				{
					// An empty alias means the main CATEGORIES table.
					tableAlias = DataDefinitionsBase.Table;
				}

				string table = tableAlias + ".";

				if (valueContainingPropertyName.StartsWith("Parent."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("Parent.", string.Empty);
					// "Parent." paths resolve against this same table under the alias
					// CATEGORIES__ID_PARENT, which AddJoinsForPropertyName creates. For example,
					// "Parent.Entry" becomes "CATEGORIES__ID_PARENT.ENTRY".
					return DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", DataDefinitionsBase.Table, DataDefinitionsBase.ParentIdentifier));
				}
				else if (valueContainingPropertyName.StartsWith("ApprovalCycle."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("ApprovalCycle.", string.Empty);
					// ApprovalCycle paths are handed to that provider's resolver with the alias
					// APPROVAL_CYCLES__ID_APPROVAL_CYCLE.
					return ApprovalCycleProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "APPROVAL_CYCLES", DataDefinitionsBase.ApprovalCycleIdentifier));
				}
				else if (valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier "))
				{
					// Matching either the exact name or the name followed by a space keeps names
					// that share a prefix apart. For example, "Level DESC" becomes
					// "CATEGORIES.CAT_LEVEL DESC".
					return valueContainingPropertyName.Replace("Identifier", table + DataDefinitionsBase.Identifier);
				}
				else if (valueContainingPropertyName.Equals("Guid") || valueContainingPropertyName.StartsWith("Guid "))
				{
					return valueContainingPropertyName.Replace("Guid", table + DataDefinitionsBase.Guid);
				}
				else if (valueContainingPropertyName.Equals("Entry") || valueContainingPropertyName.StartsWith("Entry "))
				{
					return valueContainingPropertyName.Replace("Entry", table + DataDefinitionsBase.Entry);
				}
				else if (valueContainingPropertyName.Equals("Level") || valueContainingPropertyName.StartsWith("Level "))
				{
					return valueContainingPropertyName.Replace("Level", table + DataDefinitionsBase.Level);
				}
				else if (valueContainingPropertyName.Equals("HasChildren") || valueContainingPropertyName.StartsWith("HasChildren "))
				{
					return valueContainingPropertyName.Replace("HasChildren", table + DataDefinitionsBase.HasChildren);
				}
				else if (valueContainingPropertyName.Equals("CallScript") || valueContainingPropertyName.StartsWith("CallScript "))
				{
					return valueContainingPropertyName.Replace("CallScript", table + DataDefinitionsBase.CallScript);
				}
				else if (valueContainingPropertyName.Equals("CustomFieldCollectionIdentifier") || valueContainingPropertyName.StartsWith("CustomFieldCollectionIdentifier "))
				{
					return valueContainingPropertyName.Replace("CustomFieldCollectionIdentifier", table + DataDefinitionsBase.CustomFieldCollectionIdentifier);
				}
				else if (valueContainingPropertyName.Equals("AvailableToCustomers") || valueContainingPropertyName.StartsWith("AvailableToCustomers "))
				{
					return valueContainingPropertyName.Replace("AvailableToCustomers", table + DataDefinitionsBase.AvailableToCustomers);
				}
				else if (valueContainingPropertyName.Equals("PendingDeletion") || valueContainingPropertyName.StartsWith("PendingDeletion "))
				{
					return valueContainingPropertyName.Replace("PendingDeletion", table + DataDefinitionsBase.PendingDeletion);
				}
				else if (valueContainingPropertyName.Equals("SlaID") || valueContainingPropertyName.StartsWith("SlaID "))
				{
					return valueContainingPropertyName.Replace("SlaID", table + DataDefinitionsBase.SlaID);
				}


				// Unknown names end here. So do "Parent" or "ApprovalCycle" on their own, without
				// a property after the dot.
				throw new NotSupportedException(string.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
			}

			/// <summary>
			/// Adds the join clauses that a property path needs to the shared list. Plain column
			/// names add nothing and never throw.
			/// </summary>
			public static void AddJoinsForPropertyName(string valueContainingPropertyName, List<string> joins, bool innerJoin, string tableAlias)
			{
				if (string.IsNullOrEmpty(tableAlias) == true)
				{
					tableAlias = DataDefinitionsBase.Table;
				}

				if (valueContainingPropertyName.StartsWith("Parent."))
				{
					string joinTableAlias = string.Format("{0}__{1}", DataDefinitionsBase.Table, DataDefinitionsBase.ParentIdentifier);

					// The alias check keeps each alias joined once. For example, "Parent.Entry"
					// with innerJoin false adds " LEFT OUTER JOIN CATEGORIES AS
					// CATEGORIES__ID_PARENT ON CATEGORIES.ID_PARENT = CATEGORIES__ID_PARENT.ID".
					if (joins.TrueForAll(value => !value.Contains(joinTableAlias)))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin == true ? "INNER" : "LEFT OUTER", DataDefinitionsBase.Table, joinTableAlias, tableAlias, DataDefinitionsBase.ParentIdentifier, DataDefinitionsBase.Identifier));
					}

					valueContainingPropertyName = valueContainingPropertyName.Replace("Parent.", string.Empty);

					// The remainder is passed on with the join alias as its table alias. A plain
					// column name then adds no further join.
					DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}

				if (valueContainingPropertyName.StartsWith("ApprovalCycle."))
				{
					string joinTableAlias = string.Format("{0}__{1}", "APPROVAL_CYCLES", DataDefinitionsBase.ApprovalCycleIdentifier);

					if (joins.TrueForAll(value => !value.Contains(joinTableAlias)))
					{
						// Joins APPROVAL_CYCLES on ID_APPROVAL_CYCLE of the current alias against
						// that table's ID. The rest of the path is then handed to the approval
						// cycle provider.
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin == true ? "INNER" : "LEFT OUTER", "APPROVAL_CYCLES", joinTableAlias, tableAlias, DataDefinitionsBase.ApprovalCycleIdentifier, DataDefinitionsBase.Identifier));
					}

					valueContainingPropertyName = valueContainingPropertyName.Replace("ApprovalCycle.", string.Empty);

					ApprovalCycleProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}
			}
		}
		#endregion
	}
}
