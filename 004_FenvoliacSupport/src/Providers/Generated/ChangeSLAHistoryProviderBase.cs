using System;
using System.Data;
using System.Data.SqlClient;
using Fenvolia.Data.Access;

namespace Fenvolia.cSupport.Providers.Generated
{
	/// <summary>
	///		Provides a base for building provider implementations for the CHANGE_SLA_HISTORY
	///		table.
	/// </summary>
	/// <remarks>
	///		To cleanly seperate code this class inherits from an internal base provider. If specified properties or procedures
	///		should be customized, they should be overridden in the customized provider. This provider must be extended by providers for a specified table.
	/// </remarks>
	internal abstract class ChangeSLAHistoryProviderBase : ProviderBase
	{
		/// <summary>
		///		Gets an instance of the <see cref="ChangeSLAHistory" /> entity that has its
		///		identifier set to the value passed to the <paramref name="identifier" />
		///		parameter.
		/// </summary>
		/// <param name="identifier">The identifier to set in the <see cref="ChangeSLAHistory" />.</param>
		/// <param name="loadSpan">The entity load span.</param>
		/// <returns>An instance of <see cref="ChangeSLAHistory" />.</returns>
		/// <remarks>
		///		This method is preferred over specifying the <see cref="ChangeSLAHistory"/> constructor explicitly in applicaiton code. This method takes
		///		the identifier by reference so it can be updated. This method calls methods that are abstract so that
		///		application specific implmentations can be implemented.
		/// </remarks>
		internal virtual Fenvolia.cSupport.Entities.ChangeSLAHistory Get(int identifier, Fenvolia.cSupport.Entities.LoadSpans.ChangeSLAHistoryLoadSpan loadSpan)
		{
			// The entity is built with the identifier and then loaded. A missing row throws
			// EntryNotFoundException rather than returning null.
			this.ValidateIdentifier(identifier);
			this.ValidateLoadSpan(loadSpan, "loadSpan");
			Fenvolia.cSupport.Entities.ChangeSLAHistory changeSLAHistory = new Fenvolia.cSupport.Entities.ChangeSLAHistory(identifier, loadSpan);
			return this.Load(changeSLAHistory);
		}

		/// <summary>
		///		Loads the <see cref="Fenvolia.cSupport.Entities.Generated.ChangeSLAHistoryBase" /> defined by the entity and/or load span passed into
		///		this method.
		/// </summary>
		/// <param name="changeSLAHistory">The <see cref="Fenvolia.cSupport.Entities.Generated.ChangeSLAHistoryBase" /> to be loaded.</param>
		internal virtual void Fill(Fenvolia.cSupport.Entities.Generated.ChangeSLAHistoryBase changeSLAHistory)
		{
			// The passed object is populated in place, and the returned reference is discarded.
			this.Load(changeSLAHistory);
		}

		/// <summary>
		///		Inserts the <paramref name="changeSLAHistory" /> entity into the data source.
		/// </summary>
		/// <param name="changeSLAHistory">The <see cref="ChangeSLAHistory" /> to insert.</param>
		internal virtual void Insert(Fenvolia.cSupport.Entities.ChangeSLAHistory changeSLAHistory)
		{
			// The public entry allows one retry after a deadlock.
			this.Insert(changeSLAHistory, true);
		}

		/// <summary>
		///		Inserts the <paramref name="changeSLAHistory" /> entity into the data source.
		/// </summary>
		/// <param name="changeSLAHistory">The <see cref="ChangeSLAHistory" /> to insert.</param>
		/// <param name="reTryOnSqlException">Indicates whether re-try logic should be used on a SQL deadlock exception.</param>
		private void Insert(Fenvolia.cSupport.Entities.ChangeSLAHistory changeSLAHistory, bool reTryOnSqlException)
		{
			this.ValidateEntity(changeSLAHistory, "changeSLAHistory", false);
			this.ValidateLoadSpan(changeSLAHistory.LoadSpan, "changeSLAHistory.LoadSpan");

			/* 	Any insert related business logic, such as defaults, should be set
				before the entity is actually inserted into the database. */
			int identifier = default(int);

			try
			{
				System.Text.StringBuilder cmd = new System.Text.StringBuilder("INSERT INTO CHANGE_SLA_HISTORY");
				if (changeSLAHistory.LoadSpan.IsDirty)
				{
					cmd.Append(" (");
					System.Text.StringBuilder paramList = new System.Text.StringBuilder(" VALUES (");

					if (changeSLAHistory.LoadSpan.CreatedDate.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
					{
						// DateTime.MinValue stands for "no date" and is stored as NULL.
						if (changeSLAHistory.CreatedDate == DateTime.MinValue)
						{
							DataAccessService.AddParameter("@CreatedDate", ChangeSLAHistoryProviderBase.DataDefinitionsBase.CreatedDateColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@CreatedDate", ChangeSLAHistoryProviderBase.DataDefinitionsBase.CreatedDateColumn, changeSLAHistory.CreatedDate);
						}
						cmd.AppendFormat("[{0}],", "DT_CREATED");
						paramList.Append("@CreatedDate,");
					}

					if (changeSLAHistory.LoadSpan.Entry.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
					{
						if (changeSLAHistory.Entry == null)
						{
							DataAccessService.AddParameter("@Entry", ChangeSLAHistoryProviderBase.DataDefinitionsBase.EntryColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@Entry", ChangeSLAHistoryProviderBase.DataDefinitionsBase.EntryColumn, changeSLAHistory.Entry);
						}
						cmd.AppendFormat("[{0}],", "ENTRY");
						paramList.Append("@Entry,");
					}

					if (changeSLAHistory.LoadSpan.ChangeNumber.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
					{
						if (changeSLAHistory.ChangeNumber == null)
						{
							DataAccessService.AddParameter("@ChangeNumber", ChangeSLAHistoryProviderBase.DataDefinitionsBase.ChangeNumberColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@ChangeNumber", ChangeSLAHistoryProviderBase.DataDefinitionsBase.ChangeNumberColumn, changeSLAHistory.ChangeNumber);
						}
						cmd.AppendFormat("[{0}],", "CHANGE_NUMBER");
						paramList.Append("@ChangeNumber,");
					}

					if (changeSLAHistory.LoadSpan.Owner.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
					{
						// A new owner has no stored identifier yet, so it is written as NULL, the
						// same as a missing owner.
						if (changeSLAHistory.Owner == null || changeSLAHistory.Owner.IsNew)
						{
							DataAccessService.AddParameter("@OwnerIdentifier", ChangeSLAHistoryProviderBase.DataDefinitionsBase.OwnerIdentifierColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@OwnerIdentifier", ChangeSLAHistoryProviderBase.DataDefinitionsBase.OwnerIdentifierColumn, changeSLAHistory.Owner.Identifier);
						}
						cmd.AppendFormat("[{0}],", "ID_OWNER");
						paramList.Append("@OwnerIdentifier,");
					}

					// Every column and every parameter above ends with a comma, so the last
					// character of each list is dropped. For example, the result is "INSERT INTO
					// CHANGE_SLA_HISTORY ([DT_CREATED],[ENTRY]) VALUES (@CreatedDate,@Entry)".
					cmd.Remove(cmd.Length - 1, 1);
					paramList.Remove(paramList.Length - 1, 1);
					paramList.Append(")");
					cmd.Append(")");
					cmd.Append(paramList.ToString());
				}
				else
				{
					// When no property is dirty, the row is created entirely from the column
					// defaults.
					cmd.Append(" DEFAULT VALUES");
				}

				// The output parameter is a 4-byte Int32 that receives the new identity.
				DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Int32, 4);
				// SCOPE_IDENTITY returns the identity generated in this batch's scope, so
				// identities created by triggers on other tables do not leak in.
				cmd.Append(" SET @identifier = SCOPE_IDENTITY()");
				DataAccessService.Execute(CommandType.Text, cmd.ToString());
				DataAccessService.GetParameterValue("@identifier", out identifier);
			}
			catch (SqlException ex)
			{
				// Only error 1205, the SQL Server deadlock-victim error, triggers a retry, and
				// only once. The nested call passes false, so a second deadlock is rethrown.
				if (reTryOnSqlException == true && ex.Number == 1205)
				{
					Fenvolia.LoggingManagement.LoggingManager.Publish(string.Format("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}", Environment.NewLine, Fenvolia.Exceptions.ExceptionManager.BuildMessage(ex)), Fenvolia.LoggingManagement.LogEntryLevel.Warning);
					// Parameters accumulate on the shared DataAccessService. They are cleared so
					// that the retry can add the same names again without duplicates.
					DataAccessService.ClearParameters();
					this.Insert(changeSLAHistory, false);
					return;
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

			// Only a first attempt that succeeded reaches here. After a retry, the nested call has
			// already set the identifier, and the return inside the catch skips this line, whose
			// local is still 0.
			changeSLAHistory.SetIdentifier(identifier);
		}

		/// <summary>
		///		Updates the <paramref name="changeSLAHistory" /> entity in the data source.
		/// </summary>
		/// <param name="changeSLAHistory">The <see cref="ChangeSLAHistory" /> to update.</param>
		internal virtual void Update(Fenvolia.cSupport.Entities.ChangeSLAHistory changeSLAHistory)
		{
			// The public entry allows one retry after a deadlock.
			this.Update(changeSLAHistory, true);
		}

		/// <summary>
		///		Updates the <paramref name="changeSLAHistory" /> entity in the data source.
		/// </summary>
		/// <param name="changeSLAHistory">The <see cref="ChangeSLAHistory" /> to update.</param>
		/// <param name="reTryOnSqlException">Indicates whether re-try logic should be used on a SQL deadlock exception.</param>
		private void Update(Fenvolia.cSupport.Entities.ChangeSLAHistory changeSLAHistory, bool reTryOnSqlException)
		{
			this.ValidateEntity(changeSLAHistory, "changeSLAHistory");
			this.ValidateLoadSpan(changeSLAHistory.LoadSpan, "changeSLAHistory.LoadSpan");

			// Nothing is written when no column is dirty, since a SET clause with no assignments
			// would be invalid SQL.
			if (((Fenvolia.cSupport.Entities.LoadSpans.Generated.ChangeSLAHistoryLoadSpanBase)(changeSLAHistory.LoadSpan)).IsBaseDirty == false)
			{
				return;
			}

			System.Text.StringBuilder cmd = new System.Text.StringBuilder("UPDATE CHANGE_SLA_HISTORY SET ");

			try
			{
				if (changeSLAHistory.LoadSpan.CreatedDate.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					if (changeSLAHistory.CreatedDate == DateTime.MinValue)
					{
						DataAccessService.AddParameter("@CreatedDate", ChangeSLAHistoryProviderBase.DataDefinitionsBase.CreatedDateColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@CreatedDate", ChangeSLAHistoryProviderBase.DataDefinitionsBase.CreatedDateColumn, changeSLAHistory.CreatedDate);
					}
					cmd.AppendFormat("[{0}]{1}", "DT_CREATED", " = @CreatedDate,");
				}

				if (changeSLAHistory.LoadSpan.Entry.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@Entry", ChangeSLAHistoryProviderBase.DataDefinitionsBase.EntryColumn, changeSLAHistory.Entry);
					cmd.AppendFormat("[{0}]{1}", "ENTRY", " = @Entry,");
				}

				if (changeSLAHistory.LoadSpan.ChangeNumber.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@ChangeNumber", ChangeSLAHistoryProviderBase.DataDefinitionsBase.ChangeNumberColumn, changeSLAHistory.ChangeNumber);
					cmd.AppendFormat("[{0}]{1}", "CHANGE_NUMBER", " = @ChangeNumber,");
				}

				if (changeSLAHistory.LoadSpan.Owner.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					if (changeSLAHistory.Owner.IsNew == true)
					{
						DataAccessService.AddParameter("@OwnerIdentifier", ChangeSLAHistoryProviderBase.DataDefinitionsBase.OwnerIdentifierColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@OwnerIdentifier", ChangeSLAHistoryProviderBase.DataDefinitionsBase.OwnerIdentifierColumn, changeSLAHistory.Owner.Identifier);
					}
					cmd.AppendFormat("[{0}]{1}", "ID_OWNER", " = @OwnerIdentifier,");
				}

				// Every assignment above ends with a comma, so the last one is removed before the
				// WHERE clause is appended.
				cmd.Remove(cmd.Length - 1, 1);

				cmd.Append(" WHERE ID = @identifier");
				DataAccessService.AddParameter("@identifier", ChangeSLAHistoryProviderBase.DataDefinitionsBase.IdentifierColumn, changeSLAHistory.Identifier);

				DataAccessService.Execute(CommandType.Text, cmd.ToString());
			}
			catch (SqlException ex)
			{
				if (reTryOnSqlException == true && ex.Number == 1205)
				{
					Fenvolia.LoggingManagement.LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}", Environment.NewLine, Fenvolia.Exceptions.ExceptionManager.BuildMessage(ex)), Fenvolia.LoggingManagement.LogEntryLevel.Warning);
					DataAccessService.ClearParameters();
					// Nothing follows the try statement, so no return is needed after the retry.
					// The finally block then clears the parameters again.
					this.Update(changeSLAHistory, false);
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
		///		Loads the specified <paramref name="changeSLAHistory" /> from the data source using the identifier.
		/// </summary>
		/// <param name="changeSLAHistory">The <see cref="Fenvolia.cSupport.Entities.Generated.ChangeSLAHistoryBase" /> to load.</param>
		/// <exception cref="EntryNotFoundException">No entry was found for the supplied identifier.</exception>
		protected Fenvolia.cSupport.Entities.ChangeSLAHistory Load(Fenvolia.cSupport.Entities.Generated.ChangeSLAHistoryBase changeSLAHistory)
		{
			this.ValidateEntity(changeSLAHistory, "changeSLAHistory");

			EntityQuery entityQuery = new EntityQuery();
			// The ID column is qualified with the table name so the condition stays unambiguous
			// when joins bring in other tables with an ID column.
			entityQuery.CustomWhereCondition = string.Concat(string.Format("{0}.{1}", "CHANGE_SLA_HISTORY", "ID"), " = @identifier");

			try
			{
				// The parameter is added before the reader is opened and cleared only after the
				// load has finished with it.
				DataAccessService.AddParameter("@identifier", ChangeSLAHistoryProviderBase.DataDefinitionsBase.IdentifierColumn, changeSLAHistory.Identifier);

				return this.Load(changeSLAHistory, entityQuery);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		///		Loads the specified <paramref name="changeSLAHistory" /> from the data source using the andtecedent primary key.
		/// </summary>
		/// <param name="changeSLAHistory">The <see cref="Fenvolia.cSupport.Entities.Generated.ChangeSLAHistoryBase" /> to load.</param>
		/// <exception cref="EntryNotFoundException">No entry was found for the supplied identifier.</exception> 
		protected Fenvolia.cSupport.Entities.ChangeSLAHistory Load(Fenvolia.cSupport.Entities.Generated.ChangeSLAHistoryBase changeSLAHistory, EntityQuery entityQuery)
		{
			return this.Load(changeSLAHistory, entityQuery, true);
		}

		/// <summary>
		///		Loads the specified <paramref name="changeSLAHistory" /> from the data source using the andtecedent primary key.
		/// </summary>
		/// <param name="changeSLAHistory">The <see cref="Fenvolia.cSupport.Entities.Generated.ChangeSLAHistoryBase" /> to load.</param>
		/// <param name="reTryOnSqlException">Indicates whether re-try logic should be used on a SQL deadlock exception.</param>
		/// <exception cref="EntryNotFoundException">No entry was found for the supplied identifier.</exception> 
		private Fenvolia.cSupport.Entities.ChangeSLAHistory Load(Fenvolia.cSupport.Entities.Generated.ChangeSLAHistoryBase changeSLAHistory, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			this.ValidateEntity(changeSLAHistory, "changeSLAHistory");

			System.Data.IDataReader reader = null;

			try
			{
				reader = this.GetReader(changeSLAHistory.LoadSpan, entityQuery);

				// Only the first row is used. When there is no row, the method falls through to
				// EntryNotFoundException.
				if (reader != null && reader.Read())
				{
					// The cast requires the passed object to actually be a ChangeSLAHistory; any
					// other ChangeSLAHistoryBase throws InvalidCastException.
					Fenvolia.cSupport.Entities.ChangeSLAHistory entity = (Fenvolia.cSupport.Entities.ChangeSLAHistory)changeSLAHistory;

					return this.LoadFromReader(entity, reader);
				}
			}
			catch (System.Data.SqlClient.SqlException ex)
			{
				if (reTryOnSqlException == true && ex.Number == 1205)
				{
					Fenvolia.LoggingManagement.LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, Fenvolia.Exceptions.ExceptionManager.BuildMessage(ex)), Fenvolia.LoggingManagement.LogEntryLevel.Warning);

					if (reader != null)
					{
						reader.Close();
					}

					return this.Load(changeSLAHistory, entityQuery, false);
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

			Fenvolia.Exceptions.EntryNotFoundException entryNotFoundException =
				new Fenvolia.Exceptions.EntryNotFoundException("No entry was found for the supplied Identifier.");

			entryNotFoundException.AdditionalInformation.Add("Identifier", changeSLAHistory.Identifier.ToString());

			throw entryNotFoundException;
		}

		/// <summary>
		///		Loads the specified <paramref name="changeSLAHistory" /> from the data source with the <paramref name="loadSpan" />
		///		specified.
		/// </summary>
		/// <param name="loadSpan">The <see cref="Fenvolia.cSupport.Entities.LoadSpans.Generated.ChangeSLAHistoryLoadSpanBase">load span</see> to use.</param>
		/// <param name="entityQuery">The custom entity query.</param>
		protected Fenvolia.cSupport.Entities.ChangeSLAHistory Load(Fenvolia.cSupport.Entities.LoadSpans.ChangeSLAHistoryLoadSpan loadSpan, EntityQuery entityQuery)
		{
			return this.Load(loadSpan, entityQuery, true);
		}

		/// <summary>
		///		Loads the specified <paramref name="changeSLAHistory" /> from the data source with the <paramref name="loadSpan" />
		///		specified.
		/// </summary>
		/// <param name="loadSpan">The <see cref="Fenvolia.cSupport.Entities.LoadSpans.Generated.ChangeSLAHistoryLoadSpanBase">load span</see> to use.</param>
		/// <param name="entityQuery">The custom entity query.</param>
		/// <param name="reTryOnSqlException">Indicates whether re-try logic should be used on a SQL deadlock exception.</param>
		private Fenvolia.cSupport.Entities.ChangeSLAHistory Load(Fenvolia.cSupport.Entities.LoadSpans.ChangeSLAHistoryLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			System.Data.IDataReader reader = null;

			try
			{
				reader = this.GetReader(loadSpan, entityQuery);

				if (reader != null && reader.Read())
				{
					// Each entity is built with the row's ID and the caller's load span; the ID
					// defaults to 0 when the column is NULL.
					return LoadFromReader(new Fenvolia.cSupport.Entities.ChangeSLAHistory(Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, "ID", 0), loadSpan), reader);
				}
			}
			catch (System.Data.SqlClient.SqlException ex)
			{
				if (reTryOnSqlException == true && ex.Number == 1205)
				{
					Fenvolia.LoggingManagement.LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, Fenvolia.Exceptions.ExceptionManager.BuildMessage(ex)), Fenvolia.LoggingManagement.LogEntryLevel.Warning);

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

			// Unlike the entity-based overload, a missing row yields null here instead of an
			// exception.
			return null;
		}

		/// <summary>
		///		Returns a <see cref="Fenvolia.cSupport.Entities.Collections.ChangeSLAHistoryCollection" /> with the entries from the database 
		///		as a reader.
		/// </summary>
		/// <param name="loadSpan">The load span.</param>
		/// <param name="entityQuery">The entity query.</param>
		/// <returns>A <see cref="Fenvolia.cSupport.Entities.Collections.ChangeSLAHistoryCollection" />.</returns>
		protected virtual Fenvolia.cSupport.Entities.Collections.ChangeSLAHistoryCollection LoadCollection(Fenvolia.cSupport.Entities.LoadSpans.ChangeSLAHistoryLoadSpan loadSpan, EntityQuery entityQuery)
		{
			if (entityQuery != null)
			{
				return this.LoadCollection(loadSpan, entityQuery, entityQuery.SqlTimeout);
			}
			// Without a query there is no SqlTimeout to use, so the timeout is fixed at 30
			// seconds.
			return this.LoadCollection(loadSpan, entityQuery, 30);
		}

		/// <summary>
		///		Returns a <see cref="Fenvolia.cSupport.Entities.Collections.ChangeSLAHistoryCollection" /> with the entries from the database 
		///		as a reader.
		/// </summary>
		/// <param name="loadSpan">The load span.</param>
		/// <param name="entityQuery">The entity query.</param>
		/// <param name="commandTimeout">The SQL command time out.</param>
		/// <returns>A <see cref="Fenvolia.cSupport.Entities.Collections.ChangeSLAHistoryCollection" />.</returns>
		protected virtual Fenvolia.cSupport.Entities.Collections.ChangeSLAHistoryCollection LoadCollection(Fenvolia.cSupport.Entities.LoadSpans.ChangeSLAHistoryLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			return this.LoadCollection(loadSpan, entityQuery, commandTimeout, true);
		}

		/// <summary>
		///		Returns a <see cref="Fenvolia.cSupport.Entities.Collections.ChangeSLAHistoryCollection" /> with the entries from the database 
		///		as a reader.
		/// </summary>
		/// <param name="loadSpan">The load span.</param>
		/// <param name="entityQuery">The entity query.</param>
		/// <param name="commandTimeout">The SQL command time out.</param>
		/// <param name="reTryOnSqlException">Indicates whether re-try logic should be used on a SQL deadlock exception.</param>
		/// <returns>A <see cref="Fenvolia.cSupport.Entities.Collections.ChangeSLAHistoryCollection" />.</returns>
		private Fenvolia.cSupport.Entities.Collections.ChangeSLAHistoryCollection LoadCollection(Fenvolia.cSupport.Entities.LoadSpans.ChangeSLAHistoryLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			System.Data.IDataReader reader = null;
			Fenvolia.cSupport.Entities.Collections.ChangeSLAHistoryCollection collection = new Fenvolia.cSupport.Entities.Collections.ChangeSLAHistoryCollection();

			try
			{
				reader = this.GetReader(loadSpan, entityQuery, commandTimeout);

				// An empty result returns an empty collection, never null.
				if (reader != null && reader.Read())
				{					
					Fenvolia.cSupport.Entities.ChangeSLAHistory changeSLAHistory;
					// IsLoading stays true only while rows are being added.
					collection.IsLoading = true;
					do
					{
						// Every entity in the collection shares the same load span instance.
						changeSLAHistory = new Fenvolia.cSupport.Entities.ChangeSLAHistory(Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, "ID", 0), loadSpan);
						collection.Add(this.LoadFromReader(changeSLAHistory, reader));
					}
					while (reader.Read());
					collection.IsLoading = false;
				}

				return collection;
			}
			catch (SqlException ex)
			{
				if (reTryOnSqlException == true && ex.Number == 1205)
				{
					Fenvolia.LoggingManagement.LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, Fenvolia.Exceptions.ExceptionManager.BuildMessage(ex)), Fenvolia.LoggingManagement.LogEntryLevel.Warning);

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
			System.Text.StringBuilder sqlCommand = new System.Text.StringBuilder();
			// COUNT over ID counts every matching row. No sort or paging is applied here, so the
			// total covers all pages.
			sqlCommand.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", "CHANGE_SLA_HISTORY", "ID");

			if (entityQuery != null)
			{
				// The joins are included because the WHERE clause may refer to Owner.* properties.
				sqlCommand.Append(entityQuery.GetJoinStatement(new EntityQuery.AddJoinsForPropertyNameDelegate(ChangeSLAHistoryProviderBase.DataDefinitionsBase.AddJoinsForPropertyName)));
				sqlCommand.Append(entityQuery.GetResolvedWhereClause(new EntityQuery.ResolvePropertyNameDelegate(ChangeSLAHistoryProviderBase.DataDefinitionsBase.ResolvePropertyName)));
			}

			try
			{
				// COUNT returns an int, so the scalar is unboxed directly as Int32.
				return (Int32)(DataAccessService.ExecuteScalar(CommandType.Text, sqlCommand.ToString(), commandTimeout));
			}
			catch (SqlException ex)
			{
				if (reTryOnSqlException == true && ex.Number == 1205)
				{
					Fenvolia.LoggingManagement.LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, Fenvolia.Exceptions.ExceptionManager.BuildMessage(ex)), Fenvolia.LoggingManagement.LogEntryLevel.Warning);

					return GetCollectionCount(entityQuery, commandTimeout, false);
				}
				else
				{
					throw;
				}
			}
		}

		/// <summary>
		///		Returns an open reader with the entries from the database using the specified <paramref name="loadSpan" /> 
		///		as a data selector.
		/// </summary>
		/// <param name="loadSpan">The load span to use as a selector.</param>
		/// <param name="entityQuery">The custom entity query.</param>
		/// <returns>An open <see cref="IDataReader" />.</returns>
		protected System.Data.IDataReader GetReader(Fenvolia.cSupport.Entities.LoadSpans.ChangeSLAHistoryLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// This overload always uses 30 seconds; callers that need another timeout use the
			// three-argument overload.
			return GetReader(loadSpan, entityQuery, 30);
		}

		/// <summary>
		///		Returns an open reader with the entries from the database using the specified <paramref name="loadSpan" /> 
		///		as a data selector.
		/// </summary>
		/// <param name="loadSpan">The load span to use as a selector.</param>
		/// <param name="entityQuery">The custom entity query.</param>
		/// <param name="commandTimeout">The SQL command time out.</param>
		/// <returns>An open <see cref="IDataReader" />.</returns>
		protected System.Data.IDataReader GetReader(Fenvolia.cSupport.Entities.LoadSpans.ChangeSLAHistoryLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			System.Data.IDataReader reader = null;
			string sqlCommand = this.GetSelectStatement(loadSpan, entityQuery);
			DataAccessService.Execute(CommandType.Text, sqlCommand, out reader, commandTimeout);

			return reader;
		}

		/// <summary>
		///		Loads the supplied <paramref name="changeSLAHistory" /> from the supplied <paramref name="reader" />.
		/// </summary>
		/// <param name="changeSLAHistory">The <see cref="Fenvolia.cSupport.Entities.ChangeSLAHistory" /> to load.</param>
		/// <param name="reader">The ADO.NET <see cref="IDataReader" /> to populate the entity from.</param>
		/// <returns>The loaded <see cref="Fenvolia.cSupport.Entities.ChangeSLAHistory" />.</returns>
		protected Fenvolia.cSupport.Entities.ChangeSLAHistory LoadFromReader(Fenvolia.cSupport.Entities.ChangeSLAHistory changeSLAHistory, System.Data.IDataReader reader)
		{
			this.ValidateEntity(changeSLAHistory, "changeSLAHistory");

			// When LoadProperties is false, the entity is returned unchanged.
			if (changeSLAHistory.LoadSpan.LoadProperties == true)
			{
				// The property assignments below run while loading status is set, which is cleared
				// again at the end.
				changeSLAHistory.SetLoadingStatus(true);

				// Dirty properties are skipped so that unsaved in-memory values are not
				// overwritten. GetColumnsToSelect applies the same Load and Dirty test, so any
				// column read here is in the SELECT; the two conditions must stay in step.
				if (changeSLAHistory.LoadSpan.CreatedDate.Load == true && changeSLAHistory.LoadSpan.CreatedDate.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					// A NULL DT_CREATED reads back as DateTime.MinValue. This matches Insert and
					// Update, which write MinValue as NULL.
					changeSLAHistory.CreatedDate = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, "DT_CREATED", DateTime.MinValue);
				}

				if (changeSLAHistory.LoadSpan.Entry.Load == true && changeSLAHistory.LoadSpan.Entry.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					// A NULL ENTRY reads back as an empty string, not null.
					changeSLAHistory.Entry = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, "ENTRY", string.Empty);
				}

				if (changeSLAHistory.LoadSpan.ChangeNumber.Load == true && changeSLAHistory.LoadSpan.ChangeNumber.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					changeSLAHistory.ChangeNumber = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, "CHANGE_NUMBER", string.Empty);
				}

				int ownerIdentifier = default(int);
				if (changeSLAHistory.LoadSpan.Owner.Load == true && changeSLAHistory.LoadSpan.Owner.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					// A NULL ID_OWNER reads as 0 and falls into the else branch, which assigns an
					// empty SupportRepresentative.
					ownerIdentifier = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, "ID_OWNER", default(int));
					if (ownerIdentifier > 0)
					{
						// When the identifier is unchanged, the existing Owner object is kept
						// rather than replaced by a bare instance.
						if (ownerIdentifier != changeSLAHistory.Owner.Identifier)
						{
							changeSLAHistory.Owner = new Fenvolia.cSupport.Entities.SupportRepresentative(ownerIdentifier);
						}
					}
					else
					{
						changeSLAHistory.Owner = new Fenvolia.cSupport.Entities.SupportRepresentative();
					}
				}

				changeSLAHistory.SetLoadingStatus(false);
			}

			return changeSLAHistory;
		}

		/// <summary>
		///		Returns a SELECT statment that includes the fields defined as loadable within the <see cref="LoadSpan" />.
		/// </summary>
		/// <param name="loadSpan">The <see cref="LoadSpan" /> that defines the fields to be included in the SELECT statment.</param>
		/// <param name="entityQuery">The custom entity query.</param>
		/// <returns>A <see cref="String" /> representing the generated <see cref="SqlCommand" />.</returns>
		protected string GetSelectStatement(Fenvolia.cSupport.Entities.LoadSpans.ChangeSLAHistoryLoadSpan loadSpan, EntityQuery entityQuery)
		{
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			System.Text.StringBuilder cmd = new System.Text.StringBuilder("SELECT ");

			string columnsToSelect = this.GetColumnsToSelect(loadSpan);
			cmd.Append(columnsToSelect);

			// The paged form wraps this query, so ROW_NUMBER is added as an extra column named
			// RowNum.
			if (entityQuery != null && entityQuery.EnablePaging == true)
			{
				// Without a sort expression, rows are numbered by ID, so the page boundaries stay
				// deterministic.
				cmd.Append(", ROW_NUMBER() OVER(ORDER BY ");
				if (string.IsNullOrEmpty(entityQuery.SortExpression) == false)
				{
					cmd.Append(entityQuery.GetResolvedSortExpression(new EntityQuery.ResolvePropertyNameDelegate(ChangeSLAHistoryProviderBase.DataDefinitionsBase.ResolvePropertyName)));
				}
				else
				{
					cmd.Append(string.Format("{0}.{1}", "CHANGE_SLA_HISTORY", "ID"));
				}
				cmd.Append(") as RowNum");
			}
			
			cmd.AppendFormat(" FROM {0} ", "CHANGE_SLA_HISTORY");

			if (entityQuery != null)
			{
				cmd.Append(entityQuery.GetJoinStatement(new EntityQuery.AddJoinsForPropertyNameDelegate(ChangeSLAHistoryProviderBase.DataDefinitionsBase.AddJoinsForPropertyName)));
				cmd.Append(entityQuery.GetResolvedWhereClause(new EntityQuery.ResolvePropertyNameDelegate(ChangeSLAHistoryProviderBase.DataDefinitionsBase.ResolvePropertyName)));
			}

			// When paging, ORDER BY is left out of the inner query because SQL Server rejects
			// ORDER BY in a derived table without TOP. The sort order is carried by RowNum
			// instead.
			if (entityQuery != null && string.IsNullOrEmpty(entityQuery.SortExpression) == false && entityQuery.EnablePaging == false)
			{
				cmd.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(new EntityQuery.ResolvePropertyNameDelegate(ChangeSLAHistoryProviderBase.DataDefinitionsBase.ResolvePropertyName)));
			}

			if (entityQuery != null && entityQuery.EnablePaging == true)
			{
				// The outer SELECT reuses the same table-prefixed column list. This only works
				// because the derived table is aliased as CHANGE_SLA_HISTORY on the next line, so
				// the "CHANGE_SLA_HISTORY.ID" style prefixes still resolve.
				cmd.Insert(0, string.Format("SELECT {0} FROM (", columnsToSelect));
				// ROW_NUMBER starts at 1 while StartRowIndex is zero-based. For example,
				// StartRowIndex 20 with MaximumRows 10 gives RowNum BETWEEN 21 AND 30.
				cmd.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", "CHANGE_SLA_HISTORY", (entityQuery.StartRowIndex + 1), (entityQuery.StartRowIndex + entityQuery.MaximumRows));
			}

			return cmd.ToString();
		}

		/// <summary>
		///		Returns a list of columns to be included in the SELECT statment based on the supplied <see cref="LoadSpan" />.
		/// </summary>
		/// <param name="loadSpan">The <see cref="LoadSpan" /> to use as a selector.</param>
		/// <returns>The column statement.</returns>
		protected string GetColumnsToSelect(Fenvolia.cSupport.Entities.LoadSpans.ChangeSLAHistoryLoadSpan loadSpan)
		{
			System.Text.StringBuilder columns = new System.Text.StringBuilder();

			// ID is always selected first, because the loaders read "ID" to construct each entity
			// whatever the load span says.
			columns.AppendFormat("{0}.{1}", "CHANGE_SLA_HISTORY", "ID");

			if (loadSpan.CreatedDate.Load == true && loadSpan.CreatedDate.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", "CHANGE_SLA_HISTORY", "DT_CREATED");
			}

			if (loadSpan.Entry.Load == true && loadSpan.Entry.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", "CHANGE_SLA_HISTORY", "ENTRY");
			}

			if (loadSpan.ChangeNumber.Load == true && loadSpan.ChangeNumber.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", "CHANGE_SLA_HISTORY", "CHANGE_NUMBER");
			}

			if (loadSpan.Owner.Load == true && loadSpan.Owner.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", "CHANGE_SLA_HISTORY", "ID_OWNER");
			}

			return columns.ToString();
		}


		/// <summary>
		///		Provides defintions of the columns and tables that this provider operates on.
		/// </summary>
		/// <remarks>
		///		This type is not intended to be used outside of any provider implementations.
		/// </remarks>
		internal class DataDefinitionsBase
		{
			/// <summary>
			///		Defines the name of the database table this provider operates against.
			/// </summary>
			public const string Table = "CHANGE_SLA_HISTORY";

			/// <summary>
			///		Defines the name of the database column representing the Identifier property in the domain model.
			/// </summary>
			/// <remarks>
			///		This property is read-only.
			/// </remarks>
			public const string Identifier = "ID";

			/// <summary>
			///		Defines the name of the database column representing the CreatedDate property in the domain model.
			/// </summary>
			/// <remarks>
			///		This property is read-only.
			/// </remarks>
			public const string CreatedDate = "DT_CREATED";

			/// <summary>
			///		Defines the name of the database column representing the Entry property in the domain model.
			/// </summary>
			/// <remarks>
			///		This property is read-only.
			/// </remarks>
			public const string Entry = "ENTRY";

			/// <summary>
			///		Defines the name of the database column representing the ChangeNumber property in the domain model.
			/// </summary>
			/// <remarks>
			///		This property is read-only.
			/// </remarks>
			public const string ChangeNumber = "CHANGE_NUMBER";

			/// <summary>
			///		Defines the name of the database column representing the Owner property in the domain model.
			/// </summary>
			public const string OwnerIdentifier = "ID_OWNER";

			/// <summary>
			///		Resolves a valueContainingPropertyName to a column or calculated value name complete with prefixed table alias in order to appear in a SELECT statment.
			/// </summary>
			/// <param name="valueContainingPropertyName">The extended property name that contains the name of the property to evaluate.</param>
			/// <param name="tableAlias"></param>
			/// <returns></returns>
			/// <remarks>
			///		This method is primarily used for building SELECT statments and inlcudes a table prefix as well as the
			///		appropriate database identifier escape sequences.  Calculated columns are also supported and can be included in the
			///		property paramater as a SQL snippit i.e. "PurcaseOrderLineItemCost * .06".
			/// </remarks>
			public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
			{
				// A null or empty alias means the columns belong to this provider's own table.
				if (string.IsNullOrEmpty(tableAlias) == true)
				{
					tableAlias = "CHANGE_SLA_HISTORY";
				}

				string tableAliasInQuery = tableAlias + ".";

				// Properties on the owner are delegated to the SupportRepresentative definitions
				// under the alias REPS__ID_OWNER. That alias must match the one built in
				// AddJoinsForPropertyName, or the resolved column will reference a table that was
				// never joined.
				if (valueContainingPropertyName.StartsWith("Owner."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("Owner.", string.Empty);
					return Fenvolia.cSupport.Providers.Generated.SupportRepresentativeProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "REPS", OwnerIdentifier));
				}
				else if (valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier "))
				{
					return valueContainingPropertyName.Replace("Identifier", tableAliasInQuery + Identifier);
				}
				else if (valueContainingPropertyName.Equals("CreatedDate") || valueContainingPropertyName.StartsWith("CreatedDate "))
				{
					return valueContainingPropertyName.Replace("CreatedDate", tableAliasInQuery + CreatedDate);
				}
				else if (valueContainingPropertyName.Equals("Entry") || valueContainingPropertyName.StartsWith("Entry "))
				{
					return valueContainingPropertyName.Replace("Entry", tableAliasInQuery + Entry);
				}
				else if (valueContainingPropertyName.Equals("ChangeNumber") || valueContainingPropertyName.StartsWith("ChangeNumber "))
				{
					return valueContainingPropertyName.Replace("ChangeNumber", tableAliasInQuery + ChangeNumber);
				}

				// Any name not listed above throws, including a bare "Owner" without a property
				// after the dot.
				throw new System.NotSupportedException(string.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
			}

			/// <summary>
			///		Evaluates a valueContainingPropertyName and returns if any joins need to be included in the FROM clause.
			/// </summary>
			/// <param name="valueContainingPropertyName">The value to use as a reference when adding joins.</param>
			/// <param name="joins"></param>
			/// <param name="innerJoin"></param>
			/// <param name="tableAlias"></param>
			/// <remarks>
			///		This method is primarily used for building Select statments that includes the required FROM clause joins to properly
			///		filter or sort on an extended property.
			/// </remarks>
			public static void AddJoinsForPropertyName(string valueContainingPropertyName, System.Collections.Generic.List<string> joins, bool innerJoin, string tableAlias)
			{
				if (string.IsNullOrEmpty(tableAlias) == true)
				{
					tableAlias = "CHANGE_SLA_HISTORY";
				}

				if (valueContainingPropertyName.StartsWith("Owner."))
				{
					string alias;
					alias = string.Format("{0}__{1}", "REPS", OwnerIdentifier);

					// The join is added only once per alias, even when several Owner.* properties
					// are used in the filter and sort. The check is a substring test on the
					// existing join texts.
					if (joins.TrueForAll(delegate(string value) { return !value.Contains(alias); }))
					{
						// For example, with innerJoin false and no alias this yields " LEFT OUTER
						// JOIN REPS AS REPS__ID_OWNER ON CHANGE_SLA_HISTORY.ID_OWNER =
						// REPS__ID_OWNER.ID". A LEFT OUTER join keeps history rows that have no
						// owner.
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin == true ? "INNER" : "LEFT OUTER", "REPS", alias, tableAlias, OwnerIdentifier, Identifier));
					}

					valueContainingPropertyName = valueContainingPropertyName.Replace("Owner.", string.Empty);
					// The nested call receives this join's alias, so deeper property paths chain
					// their joins from REPS__ID_OWNER.
					Fenvolia.cSupport.Providers.Generated.SupportRepresentativeProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, alias);
				}
			}

			/// <summary>
			///		The <see cref="ColumnInfo" /> that references the Identifier column in the database.
			/// </summary>
			public static readonly Fenvolia.Data.Access.ColumnInfo IdentifierColumn =
					new Fenvolia.Data.Access.ColumnInfo(Identifier, Fenvolia.Data.Access.ParameterType.Int32);

			/// <summary>
			///		The <see cref="ColumnInfo" /> that references the CreatedDate column in the database.
			/// </summary>
			public static readonly Fenvolia.Data.Access.ColumnInfo CreatedDateColumn =
					new Fenvolia.Data.Access.ColumnInfo(CreatedDate, Fenvolia.Data.Access.ParameterType.DateTime, 8);

			/// <summary>
			///		The <see cref="ColumnInfo" /> that references the Entry column in the database.
			/// </summary>
			public static readonly Fenvolia.Data.Access.ColumnInfo EntryColumn =
					new Fenvolia.Data.Access.ColumnInfo(Entry, Fenvolia.Data.Access.ParameterType.String);

			/// <summary>
			///		The <see cref="ColumnInfo" /> that references the ChangeNumber column in the database.
			/// </summary>
			public static readonly Fenvolia.Data.Access.ColumnInfo ChangeNumberColumn =
					new Fenvolia.Data.Access.ColumnInfo(ChangeNumber, Fenvolia.Data.Access.ParameterType.AnsiString, 50);

			/// <summary>
			///		The <see cref="ColumnInfo" /> that references the Owner column in the database.
			/// </summary>
			public static readonly Fenvolia.Data.Access.ColumnInfo OwnerIdentifierColumn =
					new Fenvolia.Data.Access.ColumnInfo(OwnerIdentifier, Fenvolia.Data.Access.ParameterType.Int32);
		}

	}
}
