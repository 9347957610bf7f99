using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.Data.Access;
using Fenvolia.Exceptions;
using Fenvolia.LoggingManagement;

using LoadSpans = Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Providers.Generated
{
	/// <summary>
	/// <para>Provides methods to manage the <see cref="IncidentAttachment"/> entity type.</para>
	/// </summary>
	/// <remarks>Code changes outside of class definitions will be overwritten the next time the code is generated.</remarks>
	internal abstract class IncidentAttachmentProviderBase : ProviderBase
	{
		#region Get Methods towards IncidentAttachment

		/// <summary>
		/// Gets an instance of the <see cref="IncidentAttachment"/> class matching the supplied identifier and load span.
		/// </summary>
		/// <param name="identifier">The unique identifier of the entity to get.</param>
		/// <param name="loadSpan">The load span in use.</param>
		/// <returns>A matching <see cref="IncidentAttachment"/> instance.</returns>
		/// <exception cref="EntryNotFoundException">No entry was found for the supplied identifier.</exception>
		/// <exception cref="ArgumentException"><paramref name="identifier"/> was less than or equal to zero.</exception>
		internal virtual IncidentAttachment Get(int identifier, IncidentAttachmentLoadSpan loadSpan)
		{
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");

			// The entity is built with the requested identifier and load span. Load then fills it
			// and throws EntryNotFoundException if no row matches.
			IncidentAttachment incidentAttachment = new IncidentAttachment(identifier, loadSpan);
			return Load(incidentAttachment);
		}

		#endregion // Get Methods towards IncidentAttachment

		#region Fill Methods towards IncidentAttachment

		/// <summary>
		/// Fills an instance of the <see cref="Entities.Generated.IncidentAttachmentBase"/> class.
		/// </summary>
		internal virtual void Fill(Entities.Generated.IncidentAttachmentBase incidentAttachment)
		{
			// Fill populates the supplied instance in place. It shares Load's behaviour, including
			// the exception when the identifier has no row.
			Load(incidentAttachment);
		}

		#endregion // Fill Methods towards IncidentAttachment

		#region Insert Methods towards IncidentAttachment

		/// <summary>
		/// Inserts the supplied entity instance into the database.
		/// </summary>
		/// <param name="incidentAttachment">The entity to insert.</param>
		/// <exception cref="ArgumentNullException"><paramref name="incidentAttachment"/> was null.</exception>
		/// <exception cref="ArgumentException"><paramref name="incidentAttachment"/> was in an invalid state.</exception>
		/// <exception cref="ArgumentException">The identifier of <paramref name="incidentAttachment"/> was set to something other than <see cref="int.MinValue"/> before inserting.</exception>
		internal virtual void Insert(IncidentAttachment incidentAttachment)
		{
			// Public entry point that allows a single deadlock retry.
			Insert(incidentAttachment, true);
		}

		/// <summary>
		/// Inserts a new row in the database based on the supplied entity.
		/// </summary>
		private void Insert(IncidentAttachment incidentAttachment, bool reTryOnSqlException)
		{
			ValidateEntity(incidentAttachment, "incidentAttachment", false);
			ValidateLoadSpan(incidentAttachment.LoadSpan, "incidentAttachment.LoadSpan");
			Int32 identifier = 0;

			try
			{
				System.Text.StringBuilder sqlStatement = new System.Text.StringBuilder("INSERT INTO " + DataDefinitionsBase.Table);

				if (incidentAttachment.LoadSpan.IsDirty)
				{
					sqlStatement.Append(" (");

					// The column list and the VALUES list are built in parallel, in the same
					// order, so each column lines up with its parameter.
					StringBuilder sqlStatementValues = new StringBuilder(" VALUES (");

					// Add a value to the statement if the FileName property is dirty.
					if (incidentAttachment.LoadSpan.FileName.State == LoadSpans.LoadSpanState.Dirty)
					{
						if (incidentAttachment.FileName == null)
						{
							// A null reference is replaced by DBNull.Value, which is how ADO.NET
							// sends SQL NULL for a parameter.
							DataAccessService.AddParameter("@FileName", DataDefinitionsBase.FileNameColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@FileName", DataDefinitionsBase.FileNameColumn, incidentAttachment.FileName);
						}
						sqlStatement.AppendFormat("[{0}],", DataDefinitionsBase.FileName);
						sqlStatementValues.Append("@FileName,");
					}

					// Add a value to the statement if the FileType property is dirty.
					if (incidentAttachment.LoadSpan.FileType.State == LoadSpans.LoadSpanState.Dirty)
					{
						if (incidentAttachment.FileType == null)
						{
							DataAccessService.AddParameter("@FileType", DataDefinitionsBase.FileTypeColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@FileType", DataDefinitionsBase.FileTypeColumn, incidentAttachment.FileType);
						}
						sqlStatement.AppendFormat("[{0}],", DataDefinitionsBase.FileType);
						sqlStatementValues.Append("@FileType,");
					}

					// Add a value to the statement if the FileSize property is dirty.
					if (incidentAttachment.LoadSpan.FileSize.State == LoadSpans.LoadSpanState.Dirty)
					{
							// FileSize is read as an Int32 and is never null, so unlike the other
							// columns there is no DBNull branch.
							DataAccessService.AddParameter("@FileSize", DataDefinitionsBase.FileSizeColumn, incidentAttachment.FileSize);
						sqlStatement.AppendFormat("[{0}],", DataDefinitionsBase.FileSize);
						sqlStatementValues.Append("@FileSize,");
					}

					// Add a value to the statement if the Number property is dirty.
					if (incidentAttachment.LoadSpan.Number.State == LoadSpans.LoadSpanState.Dirty)
					{
						if (incidentAttachment.Number == null)
						{
							DataAccessService.AddParameter("@Number", DataDefinitionsBase.NumberColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@Number", DataDefinitionsBase.NumberColumn, incidentAttachment.Number);
						}
						sqlStatement.AppendFormat("[{0}],", DataDefinitionsBase.Number);
						sqlStatementValues.Append("@Number,");
					}

					// Add a value to the statement if the FileData property is dirty.
					if (incidentAttachment.LoadSpan.FileData.State == LoadSpans.LoadSpanState.Dirty)
					{
						if (incidentAttachment.FileData == null)
						{
							DataAccessService.AddParameter("@FileData", DataDefinitionsBase.FileDataColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@FileData", DataDefinitionsBase.FileDataColumn, incidentAttachment.FileData);
						}
						sqlStatement.AppendFormat("[{0}],", DataDefinitionsBase.FileData);
						sqlStatementValues.Append("@FileData,");
					}

					// Add a value to the statement if the CreatedDate property is dirty.
					if (incidentAttachment.LoadSpan.CreatedDate.State == LoadSpans.LoadSpanState.Dirty)
					{
						// DateTime.MinValue stands for "no date" and is written as NULL.
						// LoadFromReader maps a NULL DT_CREATED back to DateTime.MinValue, so the
						// round trip is consistent.
						if (incidentAttachment.CreatedDate == DateTime.MinValue)
						{
							DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, incidentAttachment.CreatedDate);
						}
						sqlStatement.AppendFormat("[{0}],", DataDefinitionsBase.CreatedDate);
						sqlStatementValues.Append("@CreatedDate,");
					}

					// Every dirty column appended a trailing comma. For example,
					// "([FILE_NAME],[FILE_SIZE]," loses its last comma here, before the closing
					// parenthesis is added.
					sqlStatement.Remove(sqlStatement.Length - 1, 1); // Strip off the last comma (,)

					sqlStatementValues.Remove(sqlStatementValues.Length - 1, 1); // Strip off the last comma (,)
					sqlStatementValues.Append(")");

					sqlStatement.Append(")");
					// Produces "INSERT INTO table ([A],[B]) VALUES (@A,@B)" before the identity
					// clause is appended.
					sqlStatement.Append(sqlStatementValues.ToString());
				}
				else
				{
					// When the load span has no dirty property, the row is inserted with column
					// defaults only, and just the identifier comes back.
					sqlStatement.Append(" DEFAULT VALUES");
				}

				// The output parameter is added after the column parameters, and on both branches,
				// so the identifier is returned whether or not any column was written.
				DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Int32, 4);
				// SCOPE_IDENTITY() returns the identity value created by this INSERT in the same
				// scope. It is passed back through the @identifier output parameter, which is read
				// after Execute.
				sqlStatement.Append(" SET @identifier = SCOPE_IDENTITY()");
				DataAccessService.Execute(CommandType.Text, sqlStatement.ToString());
				DataAccessService.GetParameterValue("@identifier", out identifier);
			}
			catch (SqlException x)
			{
				// Error 1205 is the SQL Server deadlock-victim error. Only that number is retried,
				// and only once, because the retry passes false. Every other SqlException, and a
				// second deadlock, is rethrown.
				if (reTryOnSqlException && x.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}",
						Environment.NewLine,
						ExceptionManager.BuildMessage(x)),
						LogEntryLevel.Warning);

					// The retry adds the same parameter names again, so the parameters from the
					// failed attempt are cleared first. The finally block clears them once more
					// after the retry returns.
					DataAccessService.ClearParameters();
					Insert(incidentAttachment, false);
					// This return is required: the retried call has already stored the new
					// identifier, and falling through would overwrite it with 0, because
					// GetParameterValue never ran in this failed attempt.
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

			// This runs only after a successful insert in this call. A rethrown exception skips
			// it, and a retried insert sets the identifier itself and returns early.
			incidentAttachment.SetIdentifier(identifier);
		}

		#endregion // Insert Methods towards IncidentAttachment

		#region Update Methods towards IncidentAttachment

		/// <summary>
		/// Updates an existing row in the database.
		/// </summary>
		/// <param name="incidentAttachment">The entity to update.</param>
		/// <exception cref="ArgumentNullException"><paramref name="incidentAttachment"/> was null.</exception>
		/// <exception cref="ArgumentException"><paramref name="incidentAttachment"/> was in an invalid state.</exception>
		/// <exception cref="ArgumentException">The identifier of the <paramref name="incidentAttachment"/> was less than or equal to zero.</exception>
		internal virtual void Update(IncidentAttachment incidentAttachment)
		{
			// Public entry point that allows a single deadlock retry.
			Update(incidentAttachment, true);
		}

		/// <summary>
		/// Updates an existing row in the database.
		/// </summary>
		private void Update(IncidentAttachment incidentAttachment, bool reTryOnSqlException)
		{
			ValidateEntity(incidentAttachment, "incidentAttachment");
			ValidateLoadSpan(incidentAttachment.LoadSpan, "incidentAttachment.LoadSpan");

			// Returning when nothing is dirty means the statement is never built with an empty SET
			// list. It also avoids a round trip when there is nothing to write.
			if (!((LoadSpans.Generated.IncidentAttachmentLoadSpanBase)incidentAttachment.LoadSpan).IsBaseDirty)
			{
				return;
			}

			System.Text.StringBuilder sqlStatement = new System.Text.StringBuilder("UPDATE " + DataDefinitionsBase.Table + " SET ");

			try
			{
				// Add a column in the update if the FileName property is dirty.
				if (incidentAttachment.LoadSpan.FileName.State == LoadSpans.LoadSpanState.Dirty)
				{
						DataAccessService.AddParameter("@FileName", DataDefinitionsBase.FileNameColumn, incidentAttachment.FileName);
						sqlStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.FileName, " = @FileName,");
				}

				// Add a column in the update if the FileType property is dirty.
				if (incidentAttachment.LoadSpan.FileType.State == LoadSpans.LoadSpanState.Dirty)
				{
						DataAccessService.AddParameter("@FileType", DataDefinitionsBase.FileTypeColumn, incidentAttachment.FileType);
						sqlStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.FileType, " = @FileType,");
				}

				// Add a column in the update if the FileSize property is dirty.
				if (incidentAttachment.LoadSpan.FileSize.State == LoadSpans.LoadSpanState.Dirty)
				{
						DataAccessService.AddParameter("@FileSize", DataDefinitionsBase.FileSizeColumn, incidentAttachment.FileSize);
						sqlStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.FileSize, " = @FileSize,");
				}

				// Add a column in the update if the Number property is dirty.
				if (incidentAttachment.LoadSpan.Number.State == LoadSpans.LoadSpanState.Dirty)
				{
						DataAccessService.AddParameter("@Number", DataDefinitionsBase.NumberColumn, incidentAttachment.Number);
						sqlStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.Number, " = @Number,");
				}

				// Add a column in the update if the FileData property is dirty.
				if (incidentAttachment.LoadSpan.FileData.State == LoadSpans.LoadSpanState.Dirty)
				{
					if (incidentAttachment.FileData == null)
					{
						DataAccessService.AddParameter("@FileData", DataDefinitionsBase.FileDataColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@FileData", DataDefinitionsBase.FileDataColumn, incidentAttachment.FileData);
					}
					sqlStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.FileData, " = @FileData,");
				}

				// Add a column in the update if the CreatedDate property is dirty.
				if (incidentAttachment.LoadSpan.CreatedDate.State == LoadSpans.LoadSpanState.Dirty)
				{
					if (incidentAttachment.CreatedDate == DateTime.MinValue)
					{
						DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, incidentAttachment.CreatedDate);
					}
					sqlStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.CreatedDate, " = @CreatedDate,");
				}


				// Removes the comma left by the last dirty column. The early return above means at
				// least one column was appended.
				sqlStatement.Remove(sqlStatement.Length - 1, 1); // Strip off the last comma (,)
				
				// ID is the same column as DataDefinitionsBase.Identifier. Only the row with this
				// entity's identifier is updated.
				sqlStatement.Append(" WHERE ID = @identifier");
				
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, incidentAttachment.Identifier);
				
				DataAccessService.Execute(CommandType.Text, sqlStatement.ToString());
			}
			catch (SqlException x)
			{
				if (reTryOnSqlException && x.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}",
						Environment.NewLine,
						ExceptionManager.BuildMessage(x)),
						LogEntryLevel.Warning);

					DataAccessService.ClearParameters();
					// The retry passes false, so a second deadlock is rethrown. No statement after
					// the catch depends on the first attempt.
					Update(incidentAttachment, false);	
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

		#endregion // Update Methods towards IncidentAttachment

		#region Load Methods towards IncidentAttachment

		/// <summary>
		/// Loads and populates an instance of the <see cref="IncidentAttachment"/> class.
		/// </summary>
		/// <returns>The same instance as the one passed in, with any applicable database values loaded.</returns>
		protected IncidentAttachment Load(Entities.Generated.IncidentAttachmentBase incidentAttachment)
		{
			ValidateEntity(incidentAttachment, "incidentAttachment");
			
			EntityQuery entityQuery = new EntityQuery();
			// The condition refers to @identifier. That parameter must be added before the query
			// runs and is removed in the finally block, so it does not leak into the next
			// statement.
			entityQuery.CustomWhereCondition = string.Format("{0}.{1} = @identifier", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);
			
			try
			{
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, incidentAttachment.Identifier);
				return Load(incidentAttachment, entityQuery);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// Loads and populates an instance of the <see cref="Entities.Generated.IncidentAttachmentBase"/> class with information found based on the supplied where condition.
		/// </summary>
		/// <param name="incidentAttachment">The <see cref="Entities.Generated.IncidentAttachmentBase"/> to load.</param>
		/// <param name="entityQuery">A query object defining an entity.</param>
		/// <returns>The same instance as the one passed in, with any database loaded properties applied.</returns>
		protected IncidentAttachment Load(Entities.Generated.IncidentAttachmentBase incidentAttachment, EntityQuery entityQuery)
		{
			return Load(incidentAttachment, entityQuery, true);
		}
		
		/// <summary>
		/// Loads and populates an instance of the <see cref="Entities.Generated.IncidentAttachmentBase"/> class.
		/// </summary>
		/// <param name="incidentAttachment">The <see cref="Entities.Generated.IncidentAttachmentBase"/> to load.</param>
		/// <param name="entityQuery">A query object defining an entity.</param>
		/// <returns>The same instance as the one passed in, with any database loaded properties applied.</returns>
		private IncidentAttachment Load(Entities.Generated.IncidentAttachmentBase incidentAttachment, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateEntity(incidentAttachment, "incidentAttachment");

			IDataReader reader = null;
			
			try
			{
				reader = GetReader(incidentAttachment.LoadSpan, entityQuery);

				// A null reader or an empty result means there is no row for this identifier. This
				// overload throws instead of returning null.
				if ((reader != null) && reader.Read())
				{
					return LoadFromReader((IncidentAttachment)incidentAttachment, reader);
				}
				else
				{
					EntryNotFoundException x = new EntryNotFoundException("No entry was found for the supplied Identifier.");
					// The identifier is attached to the exception so the missing key appears in
					// its details.
					x.AdditionalInformation.Add("Identifier", incidentAttachment.Identifier.ToString());
					throw x;
				}
			}
			catch (SqlException x)
			{
				if (reTryOnSqlException && x.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}",
						Environment.NewLine,
						ExceptionManager.BuildMessage(x)),
						LogEntryLevel.Warning);

					// The reader is closed before the retry opens a new one on the same data
					// access service. The finally block also calls Close on this reader.
					if (reader != null)
					{
						reader.Close();
					}

					return Load(incidentAttachment, entityQuery, false);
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
		/// Loads and populates an instance of the <see cref="IncidentAttachment"/> class.
		/// </summary>
		/// <returns>A new <see cref="IncidentAttachment"/> instance with any applicable database values loaded.</returns>
		protected IncidentAttachment Load(IncidentAttachmentLoadSpan loadSpan, EntityQuery entityQuery)
		{
			return Load(loadSpan, entityQuery, true);
		}
		
		/// <summary>
		/// Loads and populates an instance of the <see cref="IncidentAttachment"/> class.
		/// </summary>
		/// <returns>A new <see cref="IncidentAttachment"/> instance with any applicable database values loaded.</returns>
		private IncidentAttachment Load(IncidentAttachmentLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			
			try
			{
				reader = GetReader(loadSpan, entityQuery);

				if ((reader != null) && reader.Read())
				{
					// The entity is created with the identifier read from the row, which falls
					// back to 0 when the column is NULL. It is then filled according to the
					// supplied load span.
					return LoadFromReader(new IncidentAttachment(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan), reader);
				}
				else
				{
					// Unlike the overload that takes an existing instance, no match returns null
					// rather than throwing EntryNotFoundException.
					return null;
				}
			}
			catch (SqlException x)
			{
				if (reTryOnSqlException && x.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}",
						Environment.NewLine,
						ExceptionManager.BuildMessage(x)),
						LogEntryLevel.Warning);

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

		#endregion // Load Methods towards IncidentAttachment

		#region LoadCollection Methods towards IncidentAttachment

		/// <summary>
		/// Loads a collection of <see cref="IncidentAttachment"/> instances matching the search criterias specified.
		/// </summary>
		/// <returns>The collection of all <see cref="IncidentAttachment"/> entities matching the supplied search criterias.</returns>
		protected virtual Fenvolia.cSupport.Entities.Collections.IncidentAttachmentCollection LoadCollection(IncidentAttachmentLoadSpan loadSpan, EntityQuery entityQuery)
		{
			if (entityQuery != null)
			{
				// The query object's own SqlTimeout overrides the default.
				return LoadCollection(loadSpan, entityQuery, entityQuery.SqlTimeout);
			}
			else
			{
				// Without a query object, the default 30-second command timeout is used.
				return LoadCollection(loadSpan, entityQuery, 30);
			}
		}

		/// <summary>
		/// Loads a collection of <see cref="Entities.IncidentAttachment"/> instances matching the search criterias specified.
		/// </summary>
		/// <param name="commandTimeout">The amount of seconds to wait before the operation times out. The standard is 30 seconds. Provide 0 to prevent timeout.</param>
		/// <param name="loadSpan">The load span defining the properties of the entity which needs to be loaded.</param>
		/// <returns>The collection of all <see cref="Entities.IncidentAttachment"/> entities matching the supplied search criterias.</returns>
		protected virtual Fenvolia.cSupport.Entities.Collections.IncidentAttachmentCollection LoadCollection(IncidentAttachmentLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			return LoadCollection(loadSpan, entityQuery, commandTimeout, true);
		}

		/// <summary>
		/// Loads a collection of <see cref="Entities.IncidentAttachment"/> instances matching the search criterias specified.
		/// </summary>
		/// <param name="commandTimeout">The amount of seconds to wait before the operation times out. The standard is 30 seconds. Provide 0 to prevent timeout.</param>
		/// <param name="loadSpan">The load span defining the properties of the entity which needs to be loaded.</param>
		/// <returns>The collection of all <see cref="Entities.IncidentAttachment"/> entities matching the supplied search criterias.</returns>
		private Fenvolia.cSupport.Entities.Collections.IncidentAttachmentCollection LoadCollection(IncidentAttachmentLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			Entities.Collections.IncidentAttachmentCollection incidentAttachmentCollection = new Entities.Collections.IncidentAttachmentCollection();
			
			try
			{
				reader = GetReader(loadSpan, entityQuery, commandTimeout);

				// No rows gives an empty collection, never null.
				if ((reader != null) && reader.Read())
				{
					// IsLoading brackets the bulk Add calls. It is set only when at least one row
					// exists.
					incidentAttachmentCollection.IsLoading = true;
					
					IncidentAttachment incidentAttachment = null;
					
					do
					{
						// A new entity per row, all sharing the same load span instance.
						incidentAttachment = new IncidentAttachment(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan);
						incidentAttachmentCollection.Add(LoadFromReader(incidentAttachment, reader));
					} while (reader.Read());

					incidentAttachmentCollection.IsLoading = false;
				}

				return incidentAttachmentCollection;
			}
			catch (SqlException x)
			{
				if (reTryOnSqlException && x.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}",
						Environment.NewLine,
						ExceptionManager.BuildMessage(x)),
						LogEntryLevel.Warning);

					if (reader != null)
					{
						reader.Close();
					}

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

		/// <summary>
		/// Gets the number of entities matching the supplied filter.
		/// </summary>
		/// <param name="entityQuery">A query object defining a filter to search by.</param>
		/// <returns>The number of entities matching the supplied filter.</returns>
		/// <remarks>The count is always calculated on the <see cref="Entities.Generated.IncidentAttachmentBase.Identifier"/> column.</remarks>
		internal int GetCollectionCount(EntityQuery entityQuery)
		{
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
		/// Gets the number of entities matching the supplied filter.
		/// </summary>
		/// <param name="entityQuery">A query object defining a filter to search by.</param>
		/// <param name="commandTimeout">The amount of seconds to wait before the operation times out. The standard is 30 seconds. Provide 0 to prevent timeout.</param>
		/// <returns>The number of entities matching the supplied filter.</returns>
		/// <remarks>The count is always calculated on the <see cref="Entities.Generated.IncidentAttachmentBase.Identifier"/> column.</remarks>
		internal int GetCollectionCount(EntityQuery entityQuery, int commandTimeout)
		{
			return GetCollectionCount(entityQuery, commandTimeout, true);
		}

		/// <summary>
		/// Gets the number of entities matching the supplied filter.
		/// </summary>
		/// <param name="entityQuery">A query object defining a filter to search by.</param>
		/// <param name="commandTimeout">The amount of seconds to wait before the operation times out. The standard is 30 seconds. Provide 0 to prevent timeout.</param>
		/// <returns>The number of entities matching the supplied filter.</returns>
		/// <remarks>The count is always calculated on the <see cref="Entities.Generated.IncidentAttachmentBase.Identifier"/> column.</remarks>
		private int GetCollectionCount(EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			StringBuilder sqlStatement = new StringBuilder();
			// COUNT on the identifier column counts matching rows. A join from the query can
			// multiply rows, and those duplicates are counted too.
			sqlStatement.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			if (entityQuery != null)
			{
				sqlStatement.Append(entityQuery.GetJoinStatement(null));
				sqlStatement.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
			}

			try
			{
				// SQL Server's COUNT returns int, so the scalar unboxes directly to int.
				return (int)DataAccessService.ExecuteScalar(CommandType.Text, sqlStatement.ToString(), commandTimeout);
			}
			catch (SqlException x)
			{
				if (reTryOnSqlException && x.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}",
						Environment.NewLine,
						ExceptionManager.BuildMessage(x)),
						LogEntryLevel.Warning);
					
					// No reader is open here, so the retry only re-runs the scalar query with
					// retrying turned off.
					return GetCollectionCount(entityQuery, commandTimeout, false);
				}
				else
				{
					throw;
				}
			}
		}

		#endregion // LoadCollection Methods towards IncidentAttachment

		#region Common GetReader Methods

		/// <summary>
		/// Gets the reader that would otherwise be used to populate an entity.
		/// </summary>
		/// <param name="loadSpan">The specified LoadSpan for this entity type.</param>
		/// <param name="entityQuery">A query object defining an entity.</param>
		/// <returns>A data reader to be used to populate an entity.</returns>
		protected IDataReader GetReader(IncidentAttachmentLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// Single-entity loads always use a fixed 30-second timeout. Only the collection path
			// passes the query's timeout through.
			return GetReader(loadSpan, entityQuery, 30);
		}

		/// <summary>
		/// Gets the reader that would otherwise be used to populate an entity.
		/// </summary>
		/// <param name="loadSpan">The specified LoadSpan for this entity type.</param>
		/// <param name="commandTimeout">The amount of seconds to wait before the operation times out. The standard is 30 seconds. Provide 0 to prevent timeout.</param>
		/// <param name="entityQuery">A query object defining an entity.</param>
		/// <returns>A data reader to be used to populate an entity.</returns>
		protected IDataReader GetReader(IncidentAttachmentLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			string sqlStatement = GetSelectStatement(loadSpan, entityQuery);
			
			DataAccessService.Execute(CommandType.Text, sqlStatement, out reader, commandTimeout);

			return reader;
		}

		#endregion // Common GetReader Methods

		#region Common LoadFromReader Methods

		/// <summary>
		/// Loads the values from the supplied <see cref="IDataReader"/> into an <see cref="IncidentAttachment"/>.
		/// </summary>
		/// <param name="incidentAttachment">The <see cref="IncidentAttachment"/> to load.</param>
		/// <param name="reader">The <see cref="IDataReader"/> to read values from.</param>
		/// <returns>The same instance as the <paramref name="incidentAttachment"/> passed in, but with any applicable database loaded values set.</returns>
		protected IncidentAttachment LoadFromReader(IncidentAttachment incidentAttachment, IDataReader reader)
		{
			ValidateEntity(incidentAttachment, "incidentAttachment");
			
			if (incidentAttachment.LoadSpan.LoadProperties)
			{
				// The property assignments below run between SetLoadingStatus(true) and
				// SetLoadingStatus(false). When LoadProperties is false, the entity is returned
				// without reading any column.
				incidentAttachment.SetLoadingStatus(true);

				// A property is read only if the load span requests it and it is not dirty, so
				// unsaved edits survive a reload. GetColumnsToSelect uses the same condition to
				// build the column list. The two must stay in step, or a column would be read that
				// was never selected.
				if (incidentAttachment.LoadSpan.FileName.Load && incidentAttachment.LoadSpan.FileName.State != LoadSpans.LoadSpanState.Dirty)
				{
					// NULL columns become defaults: strings become string.Empty, FileSize becomes
					// 0, FileData becomes null and CreatedDate becomes DateTime.MinValue.
					incidentAttachment.FileName = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.FileName, string.Empty);

				}

				if (incidentAttachment.LoadSpan.FileType.Load && incidentAttachment.LoadSpan.FileType.State != LoadSpans.LoadSpanState.Dirty)
				{
					incidentAttachment.FileType = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.FileType, string.Empty);

				}

				if (incidentAttachment.LoadSpan.FileSize.Load && incidentAttachment.LoadSpan.FileSize.State != LoadSpans.LoadSpanState.Dirty)
				{
					incidentAttachment.FileSize = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.FileSize, 0);

				}

				if (incidentAttachment.LoadSpan.Number.Load && incidentAttachment.LoadSpan.Number.State != LoadSpans.LoadSpanState.Dirty)
				{
					incidentAttachment.Number = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Number, string.Empty);

				}

				if (incidentAttachment.LoadSpan.FileData.Load && incidentAttachment.LoadSpan.FileData.State != LoadSpans.LoadSpanState.Dirty)
				{
					incidentAttachment.FileData = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.FileData, (Byte[])null);

				}

				if (incidentAttachment.LoadSpan.CreatedDate.Load && incidentAttachment.LoadSpan.CreatedDate.State != LoadSpans.LoadSpanState.Dirty)
				{
					incidentAttachment.CreatedDate = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.CreatedDate, DateTime.MinValue);

				}

				incidentAttachment.SetLoadingStatus(false);
			}

			return incidentAttachment;
		}

		#endregion // Common LoadFromReader Methods

		#region Common GetSelectStatement Methods

		/// <summary>
		/// Gets the select statement that would otherwise be used to select a single or a collection of entities.
		/// </summary>
		/// <param name="loadSpan">The specified LoadSpan for this entity type.</param>
		/// <param name="entityQuery">A query object defining an entity.</param>
		/// <returns>A sql statement to be used when selecting a single or a collection of entities.</returns>
		protected string GetSelectStatement(IncidentAttachmentLoadSpan loadSpan, EntityQuery entityQuery)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			StringBuilder sqlStatement = new StringBuilder("SELECT ");
			string columnsToSelect = GetColumnsToSelect(loadSpan);
			sqlStatement.Append(columnsToSelect);

			if ((entityQuery != null) && entityQuery.EnablePaging)
			{
				// RowNum follows the caller's sort expression. When none is given, it falls back
				// to the identifier, so pages always have a defined order.
				sqlStatement.Append(", ROW_NUMBER() OVER(ORDER BY ");
				if (string.IsNullOrEmpty(entityQuery.SortExpression))
					sqlStatement.Append(string.Format("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier));
				else
					sqlStatement.Append(entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
				sqlStatement.Append(") as RowNum");
			}

			sqlStatement.AppendFormat(" FROM {0} ", DataDefinitionsBase.Table);

			if (entityQuery != null)
			{
				sqlStatement.Append(entityQuery.GetJoinStatement(null));
				sqlStatement.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
			}

			// ORDER BY is added only when not paging. With paging, the sort expression is used
			// inside ROW_NUMBER() instead, and the paged query is wrapped as a derived table in
			// SQL Server, where ORDER BY is not allowed without TOP.
			if ((entityQuery != null) && (!string.IsNullOrEmpty(entityQuery.SortExpression)) && (!entityQuery.EnablePaging))
			{
				sqlStatement.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
			}

			if ((entityQuery != null) && entityQuery.EnablePaging)
			{
				sqlStatement.Insert(0, string.Format("SELECT {0} FROM (", columnsToSelect));
				// The paged query is wrapped so the outer query can filter on RowNum. RowNum is
				// 1-based and BETWEEN is inclusive, so StartRowIndex 20 and MaximumRows 10 give
				// rows 21 to 30. The derived table is aliased with the table name, so the
				// "INCIDENT_ATTACHMENTS.ID" style qualifiers in the column list still resolve in
				// the outer SELECT.
				sqlStatement.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", DataDefinitionsBase.Table, (entityQuery.StartRowIndex + 1).ToString(), (entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
			}

			return sqlStatement.ToString();
		}

		/// <summary>
		/// Gets the columns which are selected towards the supplied LoadSpan.
		/// </summary>
		/// <param name="loadSpan">The specified LoadSpan for the entity type.</param>
		/// <returns>The columns which are selected towards the supplied LoadSpan.</returns>
		protected string GetColumnsToSelect(IncidentAttachmentLoadSpan loadSpan)
		{
			StringBuilder sqlStatement = new StringBuilder();
			// The identifier column is always selected first and unconditionally. The collection
			// and query-based loads read it to construct each entity, whatever the load span says.
			sqlStatement.AppendFormat("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			// This condition must match the one in LoadFromReader. A dirty property's column is
			// left out of the select, and the reader never asks for it.
			if (loadSpan.FileName.Load && loadSpan.FileName.State != LoadSpans.LoadSpanState.Dirty)
			{
				sqlStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.FileName);
			}

			if (loadSpan.FileType.Load && loadSpan.FileType.State != LoadSpans.LoadSpanState.Dirty)
			{
				sqlStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.FileType);
			}

			if (loadSpan.FileSize.Load && loadSpan.FileSize.State != LoadSpans.LoadSpanState.Dirty)
			{
				sqlStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.FileSize);
			}

			if (loadSpan.Number.Load && loadSpan.Number.State != LoadSpans.LoadSpanState.Dirty)
			{
				sqlStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Number);
			}

			if (loadSpan.FileData.Load && loadSpan.FileData.State != LoadSpans.LoadSpanState.Dirty)
			{
				sqlStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.FileData);
			}

			if (loadSpan.CreatedDate.Load && loadSpan.CreatedDate.State != LoadSpans.LoadSpanState.Dirty)
			{
				sqlStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.CreatedDate);
			}

			return sqlStatement.ToString();
		}

		#endregion // Common GetSelectStatement Methods

		#region Constructors

		protected IncidentAttachmentProviderBase() : base()
		{ }

		#endregion // Constructors

		/// <summary>
		/// These constants are spliced directly into SQL text, not passed as parameters. Renaming a
		/// column means changing only the constant here. The ColumnInfo lengths set parameter
		/// sizes: 255 characters for file name and type, and a fixed 10 ANSI characters for the
		/// incident number.
		/// </summary>
		internal class DataDefinitionsBase
		{
			#region Constants

			/// <summary>Defines the name of the table which holds the data.</summary>
			public const string Table = "INCIDENT_ATTACHMENTS";
			/// <summary>Defines the name of the "identifier" column in the database.</summary>
			/// <remarks>Applies to the <see cref="Entities.IncidentAttachment.Identifier"/> property.</remarks>
			public const string Identifier = "ID";
			/// <summary>Defines the name of the "file_name" column in the database.</summary>
			/// <remarks>Applies to the <see cref="Entities.IncidentAttachment.FileName"/> property.</remarks>
			public const string FileName = "FILE_NAME";
			/// <summary>Defines the name of the "file_type" column in the database.</summary>
			/// <remarks>Applies to the <see cref="Entities.IncidentAttachment.FileType"/> property.</remarks>
			public const string FileType = "FILE_TYPE";
			/// <summary>Defines the name of the "file_size" column in the database.</summary>
			/// <remarks>Applies to the <see cref="Entities.IncidentAttachment.FileSize"/> property.</remarks>
			public const string FileSize = "FILE_SIZE";
			/// <summary>Defines the name of the "incident_number" column in the database.</summary>
			/// <remarks>Applies to the <see cref="Entities.IncidentAttachment.Number"/> property.</remarks>
			public const string Number = "INCIDENT_NUMBER";
			/// <summary>Defines the name of the "file_data" column in the database.</summary>
			/// <remarks>Applies to the <see cref="Entities.IncidentAttachment.FileData"/> property.</remarks>
			public const string FileData = "FILE_DATA";
			/// <summary>Defines the name of the "dt_created" column in the database.</summary>
			/// <remarks>Applies to the <see cref="Entities.IncidentAttachment.CreatedDate"/> property.</remarks>
			public const string CreatedDate = "DT_CREATED";

			#endregion Constants

			#region ColumnInfo

			/// <summary>The column info object for the <see cref="Entities.IncidentAttachment.Identifier"/> property and the <see cref="Identifier"/> column.</summary>
			public static readonly Fenvolia.Data.Access.ColumnInfo IdentifierColumn = new Fenvolia.Data.Access.ColumnInfo(DataDefinitionsBase.Identifier, ParameterType.Int32);

			/// <summary>The column info object for the <see cref="Entities.IncidentAttachment.FileName"/> property and the <see cref="FileName"/> column.</summary>
			public static readonly Fenvolia.Data.Access.ColumnInfo FileNameColumn = new Fenvolia.Data.Access.ColumnInfo(DataDefinitionsBase.FileName, ParameterType.String, 255);

			/// <summary>The column info object for the <see cref="Entities.IncidentAttachment.FileType"/> property and the <see cref="FileType"/> column.</summary>
			public static readonly Fenvolia.Data.Access.ColumnInfo FileTypeColumn = new Fenvolia.Data.Access.ColumnInfo(DataDefinitionsBase.FileType, ParameterType.String, 255);

			/// <summary>The column info object for the <see cref="Entities.IncidentAttachment.FileSize"/> property and the <see cref="FileSize"/> column.</summary>
			public static readonly Fenvolia.Data.Access.ColumnInfo FileSizeColumn = new Fenvolia.Data.Access.ColumnInfo(DataDefinitionsBase.FileSize, ParameterType.Int32, 4);

			/// <summary>The column info object for the <see cref="Entities.IncidentAttachment.Number"/> property and the <see cref="Number"/> column.</summary>
			public static readonly Fenvolia.Data.Access.ColumnInfo NumberColumn = new Fenvolia.Data.Access.ColumnInfo(DataDefinitionsBase.Number, ParameterType.AnsiStringFixedLength, 10);

			/// <summary>The column info object for the <see cref="Entities.IncidentAttachment.FileData"/> property and the <see cref="FileData"/> column.</summary>
			public static readonly Fenvolia.Data.Access.ColumnInfo FileDataColumn = new Fenvolia.Data.Access.ColumnInfo(DataDefinitionsBase.FileData, ParameterType.Binary);

			/// <summary>The column info object for the <see cref="Entities.IncidentAttachment.CreatedDate"/> property and the <see cref="CreatedDate"/> column.</summary>
			public static readonly Fenvolia.Data.Access.ColumnInfo CreatedDateColumn = new Fenvolia.Data.Access.ColumnInfo(DataDefinitionsBase.CreatedDate, ParameterType.DateTime, 8);

			#endregion ColumnInfo

			#region ResolvePropertyName

			/// <summary>
			/// Resolves the genuine property name (a property name in the data access layer) from a property name used in the business logic layer.
			/// </summary>
			/// <param name="valueContainingPropertyName">The property name combined with a compare operator in a single string.</param>
			/// <param name="tableAlias">The alias of the table which to use. If <see langword="null"/> the table name will be used instead.</param>
			/// <returns>
			/// The supplied <paramref name="valueContainingPropertyName"/> with all relevant property names replaced with column names.
			/// </returns>
			/// <remarks>If the operator is specified as "Number = 5" the "Number" will be replaced with the actual column name on the corresponding table.</remarks>
			/// <exception cref="System.NotSupportedException">A supported property name was not found in <paramref name="valueContainingPropertyName"/>.</exception>
			public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
			{
				// A null or empty alias falls back to the table name, so the resolved column is
				// always qualified.
				if (string.IsNullOrEmpty(tableAlias))
				{
					tableAlias = DataDefinitionsBase.Table;
				}

				string tableAliasWithDot = (tableAlias + ".");
				

				// The property name matches only on its own or followed by a space, so "FileName =
				// @x" matches and "FileNameX" does not. For example, "FileSize > 100" with no
				// alias becomes "INCIDENT_ATTACHMENTS.FILE_SIZE > 100". Replace changes every
				// occurrence of the name in the string.
				if (valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier "))
				{
					return valueContainingPropertyName.Replace("Identifier", tableAliasWithDot + DataDefinitionsBase.Identifier);
				}
				if (valueContainingPropertyName.Equals("FileName") || valueContainingPropertyName.StartsWith("FileName "))
				{
					return valueContainingPropertyName.Replace("FileName", tableAliasWithDot + DataDefinitionsBase.FileName);
				}
				if (valueContainingPropertyName.Equals("FileType") || valueContainingPropertyName.StartsWith("FileType "))
				{
					return valueContainingPropertyName.Replace("FileType", tableAliasWithDot + DataDefinitionsBase.FileType);
				}
				if (valueContainingPropertyName.Equals("FileSize") || valueContainingPropertyName.StartsWith("FileSize "))
				{
					return valueContainingPropertyName.Replace("FileSize", tableAliasWithDot + DataDefinitionsBase.FileSize);
				}
				if (valueContainingPropertyName.Equals("Number") || valueContainingPropertyName.StartsWith("Number "))
				{
					return valueContainingPropertyName.Replace("Number", tableAliasWithDot + DataDefinitionsBase.Number);
				}
				if (valueContainingPropertyName.Equals("FileData") || valueContainingPropertyName.StartsWith("FileData "))
				{
					return valueContainingPropertyName.Replace("FileData", tableAliasWithDot + DataDefinitionsBase.FileData);
				}
				if (valueContainingPropertyName.Equals("CreatedDate") || valueContainingPropertyName.StartsWith("CreatedDate "))
				{
					return valueContainingPropertyName.Replace("CreatedDate", tableAliasWithDot + DataDefinitionsBase.CreatedDate);
				}

				// Any text that does not start with a known property name is rejected, so unknown
				// names never reach the SQL text.
				throw new NotSupportedException(string.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
			}

			#endregion // ResolvePropertyName
		}
	}
}
