/*
 * Maps EudPortalComponent entities to rows of the EUD_PORTAL_COMPONENTS table through the
 * inherited DataAccessService, building parameterised SQL text for single-row reads, paged or
 * sorted collection reads, counts, inserts and updates. Each entity carries a LoadSpan that
 * decides which columns are read and which are written. Columns marked Dirty are sent on insert
 * and update, and they are also left out of selects so that local edits are never overwritten.
 * Parameters are added to the shared DataAccessService before a statement runs and are cleared
 * afterwards in finally blocks. Every public path retries exactly once when SQL Server reports
 * error 1205, which is a deadlock.
 */
namespace Fenvolia.cSupport.Providers.Generated
{
    #region Using Directives
    using System;
    using System.Data;
    using System.Text;
    using System.Data.SqlClient;
    using System.Collections.Generic;

    using Fenvolia.LoggingManagement;
    using Fenvolia.Exceptions;
    using Fenvolia.Data.Access;
    using Fenvolia.cSupport.Entities;
    using Fenvolia.cSupport.Entities.Collections;
    using Fenvolia.cSupport.Entities.LoadSpans;

    #endregion

	/// <summary>
	/// This class provides access to the data stored in the database.
	/// </summary>
	internal abstract class EudPortalComponentProviderBase : ProviderBase
	{
        /// <summary>
        /// Builds a fresh entity from the identifier and load span, then delegates to Load. Because
        /// that overload throws EntryNotFoundException when no row matches, this method either
        /// returns a populated entity or throws, and never returns null.
        /// </summary>
        internal virtual EudPortalComponent Get(System.Int32 identifier, EudPortalComponentLoadSpan loadSpan)
        {
            // Validate the arguments
            ValidateIdentifier(identifier);
            ValidateLoadSpan(loadSpan, "loadSpan");

            // The new entity carries the span, so Load and LoadFromReader take the column list
            // from it rather than from a separate argument.
            EudPortalComponent eudPortalComponent = new EudPortalComponent(identifier, loadSpan);
            return Load(eudPortalComponent);
        }

        /// <summary>
        /// Fills the supplied 'EudPortalComponent' and uses the 'LoadSpan' on the supplied 'EudPortalComponent' to determine the properties to load.
        /// </summary>
        /// <param name="eudPortalComponent">The 'EudPortalComponent' instance to fill.</param>
        internal virtual void Fill(Entities.Generated.EudPortalComponentBase eudPortalComponent)
        {
            // The return value is discarded because LoadFromReader writes the column values into
            // the same instance that was passed in. The instance must really be an
            // EudPortalComponent, because Load casts it to that type before filling it.
            Load(eudPortalComponent);
        }
        
        /// <summary>
        /// Inserts the supplied 'EudPortalComponent'.
        /// </summary>
        /// <param name="eudPortalComponent">The 'EudPortalComponent' instance to insert.</param>
        internal virtual void Insert(EudPortalComponent eudPortalComponent)
        {
            // Public entry point that allows one retry on a deadlock. The private overload passes
            // false when it recurses, so a second deadlock is rethrown instead of looping.
            this.Insert(eudPortalComponent, true);
        }

        /// <summary>
        /// Builds an INSERT that lists only the Dirty columns, runs it, reads the new identity from
        /// an output parameter, and stamps that identity on the entity. The identity is set only
        /// after a successful execution. On the retry path, the inner call sets it and this call
        /// returns early.
        /// </summary>
        private void Insert(EudPortalComponent eudPortalComponent, bool reTryOnSqlException)
        {
            // Validate the arguments
            ValidateEntity(eudPortalComponent, "eudPortalComponent", false);
            ValidateLoadSpan(eudPortalComponent.LoadSpan, "eudPortalComponent.LoadSpan");

            // Remains 0 unless the output parameter is read back. SetIdentifier below runs only
            // when the try block completes without an exception.
            Int32 identifier = 0;

            try
            {
                StringBuilder sql = new StringBuilder("INSERT INTO EUD_PORTAL_COMPONENTS");
                // When nothing on the span is dirty, the statement becomes INSERT INTO
                // EUD_PORTAL_COMPONENTS DEFAULT VALUES, which lets the database fill every column.
                if (eudPortalComponent.LoadSpan.IsDirty)
                {
	                sql.Append(" (");
					// The column list and the VALUES list are built side by side so that the Nth
					// column name always lines up with the Nth parameter name.
					StringBuilder valuesStatement = new StringBuilder(" VALUES (");

					if (eudPortalComponent.LoadSpan.UniqueName.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
						{
							// A null string is sent as DBNull.Value so the column is written as
							// SQL NULL. The two reference-typed string branches all follow this
							// pattern, while the integer and enum columns are sent directly.
							if (eudPortalComponent.UniqueName == null)
							{
								DataAccessService.AddParameter("@UniqueName", DataDefinitionsBase.UniqueNameColumn, System.DBNull.Value);
							}
							else
							{
								DataAccessService.AddParameter("@UniqueName", DataDefinitionsBase.UniqueNameColumn, eudPortalComponent.UniqueName);
							}

						sql.AppendFormat("[{0}],", DataDefinitionsBase.UniqueName);
						valuesStatement.Append("@UniqueName,");
						}

					if (eudPortalComponent.LoadSpan.EudID.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
						{
						DataAccessService.AddParameter("@EudID", DataDefinitionsBase.EudIDColumn, eudPortalComponent.EudID);
						sql.AppendFormat("[{0}],", DataDefinitionsBase.EudID);
						valuesStatement.Append("@EudID,");
						}

					if (eudPortalComponent.LoadSpan.Title.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
						{
							if (eudPortalComponent.Title == null)
							{
								DataAccessService.AddParameter("@Title", DataDefinitionsBase.TitleColumn, System.DBNull.Value);
							}
							else
							{
								DataAccessService.AddParameter("@Title", DataDefinitionsBase.TitleColumn, eudPortalComponent.Title);
							}

						sql.AppendFormat("[{0}],", DataDefinitionsBase.Title);
						valuesStatement.Append("@Title,");
						}

					if (eudPortalComponent.LoadSpan.DetailPageTitle.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
						{
							if (eudPortalComponent.DetailPageTitle == null)
							{
								DataAccessService.AddParameter("@DetailPageTitle", DataDefinitionsBase.DetailPageTitleColumn, System.DBNull.Value);
							}
							else
							{
								DataAccessService.AddParameter("@DetailPageTitle", DataDefinitionsBase.DetailPageTitleColumn, eudPortalComponent.DetailPageTitle);
							}

						sql.AppendFormat("[{0}],", DataDefinitionsBase.DetailPageTitle);
						valuesStatement.Append("@DetailPageTitle,");
						}

					if (eudPortalComponent.LoadSpan.Parameter_1.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
						{
							if (eudPortalComponent.Parameter_1 == null)
							{
								DataAccessService.AddParameter("@Parameter_1", DataDefinitionsBase.Parameter_1Column, System.DBNull.Value);
							}
							else
							{
								DataAccessService.AddParameter("@Parameter_1", DataDefinitionsBase.Parameter_1Column, eudPortalComponent.Parameter_1);
							}

						sql.AppendFormat("[{0}],", DataDefinitionsBase.Parameter_1);
						valuesStatement.Append("@Parameter_1,");
						}

					if (eudPortalComponent.LoadSpan.Parameter_2.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
						{
							if (eudPortalComponent.Parameter_2 == null)
							{
								DataAccessService.AddParameter("@Parameter_2", DataDefinitionsBase.Parameter_2Column, System.DBNull.Value);
							}
							else
							{
								DataAccessService.AddParameter("@Parameter_2", DataDefinitionsBase.Parameter_2Column, eudPortalComponent.Parameter_2);
							}

						sql.AppendFormat("[{0}],", DataDefinitionsBase.Parameter_2);
						valuesStatement.Append("@Parameter_2,");
						}

					if (eudPortalComponent.LoadSpan.Parameter_3.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
						{
							if (eudPortalComponent.Parameter_3 == null)
							{
								DataAccessService.AddParameter("@Parameter_3", DataDefinitionsBase.Parameter_3Column, System.DBNull.Value);
							}
							else
							{
								DataAccessService.AddParameter("@Parameter_3", DataDefinitionsBase.Parameter_3Column, eudPortalComponent.Parameter_3);
							}

						sql.AppendFormat("[{0}],", DataDefinitionsBase.Parameter_3);
						valuesStatement.Append("@Parameter_3,");
						}

					if (eudPortalComponent.LoadSpan.Type.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
						{
						// The enum is cast to int so that its numeric value is stored, to match
						// the Int32 TypeColumn definition. LoadFromReader casts it back the same
						// way.
						DataAccessService.AddParameter("@Type", DataDefinitionsBase.TypeColumn, (int)eudPortalComponent.Type);
						sql.AppendFormat("[{0}],", DataDefinitionsBase.Type);
						valuesStatement.Append("@Type,");
						}

					if (eudPortalComponent.LoadSpan.WorkItemQueryType.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
						{
						DataAccessService.AddParameter("@WorkItemQueryType", DataDefinitionsBase.WorkItemQueryTypeColumn, (int)eudPortalComponent.WorkItemQueryType);
						sql.AppendFormat("[{0}],", DataDefinitionsBase.WorkItemQueryType);
						valuesStatement.Append("@WorkItemQueryType,");
						}

                    // Each column and each parameter name was appended with a trailing comma, so
                    // one character is trimmed from both builders. For example, if only Title and
                    // Type are dirty, the result is INSERT INTO EUD_PORTAL_COMPONENTS
                    // ([TITLE],[TYPE]) VALUES (@Title,@Type).
                    sql.Remove(sql.Length - 1, 1);
                    valuesStatement.Remove(valuesStatement.Length - 1, 1);
                    valuesStatement.Append(")");
					sql.Append(")");
					sql.Append(valuesStatement.ToString());
                }
                else
                {
                    sql.Append(" DEFAULT VALUES");
                }

                // The output parameter receives SCOPE_IDENTITY(), the identity value generated by
                // this INSERT in the same scope. This is appended to the same batch so that both
                // run in one Execute call.
                DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Int32, 4);
                sql.Append(" SET @identifier = SCOPE_IDENTITY()");
                DataAccessService.Execute(CommandType.Text, sql.ToString());

                // The output value is read before the finally block clears the parameters. After
                // ClearParameters, the value would no longer be available.
                DataAccessService.GetParameterValue("@identifier", out identifier);
            }
            catch (SqlException sqlException)
            {
                // Only SQL error number 1205 (deadlock victim) triggers the retry. Any other
                // SqlException, or a second deadlock when reTryOnSqlException is false, is
                // rethrown unchanged.
                if (reTryOnSqlException && sqlException.Number == 1205) // "SQL Server deadlock" or "Data access service SQL connection error"
                {
                    LoggingManager.Publish(String.Format(
                        "A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}",
                        Environment.NewLine,
                        ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);
                    // The parameters from the failed attempt must be removed first, because the
                    // recursive call adds @UniqueName, @identifier and the others again on the
                    // same shared DataAccessService.
                    this.DataAccessService.ClearParameters();
                    this.Insert(eudPortalComponent, false);
                    return;
                }
                else throw;
            }
            finally
            {
                // Runs on success, on rethrow and after the retry has returned, so the service is
                // always left without parameters for the next statement.
                DataAccessService.ClearParameters();
            }

            eudPortalComponent.SetIdentifier(identifier);
        }
        
        /// <summary>
        /// Updates the supplied 'EudPortalComponent'.
        /// </summary>
        /// <param name="eudPortalComponent">The 'EudPortalComponent' instance to update.</param>
        internal virtual void Update(EudPortalComponent eudPortalComponent)
        {
            // Public entry point that allows one retry on a deadlock. The private overload runs
            // the second attempt with retries disabled.
            this.Update(eudPortalComponent, true);
        }

        /// <summary>
        /// Writes only the Dirty columns of an existing row, matched by ID. Unlike Insert, null
        /// strings are passed straight to AddParameter without being converted to DBNull.Value
        /// here.
        /// </summary>
        private void Update(EudPortalComponent eudPortalComponent, bool reTryOnSqlException)
        {
            // Validate the arguments
            ValidateEntity(eudPortalComponent, "eudPortalComponent");
            ValidateLoadSpan(eudPortalComponent.LoadSpan, "eudPortalComponent.LoadSpan");
            
            // If the LoadSpan.IsBaseDirty flag is false then there is nothing to do here - 
            // This means the EudPortalComponentLoadSpan.IsBaseDirty flag is false
            if (!eudPortalComponent.LoadSpan.IsBaseDirty)
            {
                return;
            }

            // Each dirty column adds a fragment of the form [COLUMN] = @Param, and the trailing
            // comma from the last one is trimmed. For example, with Title and EudID dirty the
            // statement becomes UPDATE EUD_PORTAL_COMPONENTS SET [ID_CONFIG_EUD] = @EudID,[TITLE]
            // = @Title WHERE ID = @identifier.
            StringBuilder sql = new StringBuilder("UPDATE EUD_PORTAL_COMPONENTS SET ");

            try
            {
				if (eudPortalComponent.LoadSpan.UniqueName.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
					{
					DataAccessService.AddParameter("@UniqueName", DataDefinitionsBase.UniqueNameColumn, eudPortalComponent.UniqueName);
					sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.UniqueName, " = @UniqueName,");
					}

				if (eudPortalComponent.LoadSpan.EudID.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
					{
					DataAccessService.AddParameter("@EudID", DataDefinitionsBase.EudIDColumn, eudPortalComponent.EudID);
					sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.EudID, " = @EudID,");
					}

				if (eudPortalComponent.LoadSpan.Title.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
					{
					DataAccessService.AddParameter("@Title", DataDefinitionsBase.TitleColumn, eudPortalComponent.Title);
					sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.Title, " = @Title,");
					}

				if (eudPortalComponent.LoadSpan.DetailPageTitle.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
					{
					DataAccessService.AddParameter("@DetailPageTitle", DataDefinitionsBase.DetailPageTitleColumn, eudPortalComponent.DetailPageTitle);
					sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.DetailPageTitle, " = @DetailPageTitle,");
					}

				if (eudPortalComponent.LoadSpan.Parameter_1.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
					{
					DataAccessService.AddParameter("@Parameter_1", DataDefinitionsBase.Parameter_1Column, eudPortalComponent.Parameter_1);
					sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.Parameter_1, " = @Parameter_1,");
					}

				if (eudPortalComponent.LoadSpan.Parameter_2.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
					{
					DataAccessService.AddParameter("@Parameter_2", DataDefinitionsBase.Parameter_2Column, eudPortalComponent.Parameter_2);
					sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.Parameter_2, " = @Parameter_2,");
					}

				if (eudPortalComponent.LoadSpan.Parameter_3.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
					{
					DataAccessService.AddParameter("@Parameter_3", DataDefinitionsBase.Parameter_3Column, eudPortalComponent.Parameter_3);
					sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.Parameter_3, " = @Parameter_3,");
					}

				if (eudPortalComponent.LoadSpan.Type.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
					{
					DataAccessService.AddParameter("@Type", DataDefinitionsBase.TypeColumn, (int)eudPortalComponent.Type);
					sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.Type, " = @Type,");
					}

				if (eudPortalComponent.LoadSpan.WorkItemQueryType.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
					{
					DataAccessService.AddParameter("@WorkItemQueryType", DataDefinitionsBase.WorkItemQueryTypeColumn, (int)eudPortalComponent.WorkItemQueryType);
					sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.WorkItemQueryType, " = @WorkItemQueryType,");
					}

                // Remove the last unnecessary text from the update statement
                sql.Remove(sql.Length - 1, 1);

                // Append the where clause
                sql.Append(" WHERE ID = @identifier");

                // The WHERE parameter is added last, after the SET parameters. It uses the
                // identifier already on the entity, so the entity must have been inserted or
                // loaded before this method is called.
                DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, eudPortalComponent.Identifier);
                DataAccessService.Execute(CommandType.Text, sql.ToString());
            }
            catch (SqlException sqlException)
            {
                if (reTryOnSqlException && sqlException.Number == 1205) // "SQL Server deadlock" or "Data access service SQL connection error"
                {
                    LoggingManager.Publish(String.Format(
                        "A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}",
                        Environment.NewLine,
                        ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);
                    // Clears the parameters from the failed attempt so that the retry does not add
                    // duplicate names to the shared service.
                    this.DataAccessService.ClearParameters();
                    this.Update(eudPortalComponent, false);
                    return;
                }
                else throw;
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }
        
        #region Helper Methods
        
        /// <summary>
        /// Utilizes the properties in the 'loadSpan' to determine which fields to select and which sub-entities to load.
        /// </summary>
        /// <param name="eudPortalComponent">The 'EudPortalComponent' instance containing a 'LoadSpan' instance.</param>
		protected EudPortalComponent Load(Fenvolia.cSupport.Entities.Generated.EudPortalComponentBase eudPortalComponent)
		{
            // Validate the arguments
            ValidateEntity(eudPortalComponent, "eudPortalComponent");

            EntityQuery entityQuery = new EntityQuery();
            // Restricts the query to one row with EUD_PORTAL_COMPONENTS.ID = @identifier. The
            // table prefix keeps the column name unambiguous if the EntityQuery contributes joins.
            entityQuery.CustomWhereCondition = String.Format("{0}.{1} = @identifier", EudPortalComponentProviderBase.DataDefinitionsBase.Table, EudPortalComponentProviderBase.DataDefinitionsBase.Identifier);
            
            try
            {
                // The parameter is added here, outside the inner Load. This means it is still
                // present if the inner Load retries after a deadlock, because that retry path does
                // not clear parameters. It is removed only by this method's finally block.
                DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, eudPortalComponent.Identifier);
                return Load(eudPortalComponent, entityQuery);
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
		}

        /// <summary>
        /// Utilizes the properties in the 'loadSpan' to determine which fields to select and which sub-entities to load.
        /// </summary>
        /// <param name="eudPortalComponent">The 'EudPortalComponent' instance containing a 'LoadSpan' instance.</param>
		/// <param name="entityQuery">An EntityQuery instance that can be used to qualify the where clause and sort expression of the SQL query.</param>
		protected EudPortalComponent Load(Fenvolia.cSupport.Entities.Generated.EudPortalComponentBase eudPortalComponent, EntityQuery entityQuery)
        {
            // Enables one deadlock retry for the entity-based load.
            return this.Load(eudPortalComponent, entityQuery, true);
        }

        /// <summary>
        /// Reads the first row of the query into the supplied entity, using the entity's own
        /// LoadSpan for the column list. Any further rows are ignored. When there is no row, it
        /// throws EntryNotFoundException rather than returning null, with the identifier attached
        /// as additional information.
        /// </summary>
        private EudPortalComponent Load(Fenvolia.cSupport.Entities.Generated.EudPortalComponentBase eudPortalComponent, EntityQuery entityQuery, bool reTryOnSqlException)
        {
            // Validate the arguments
            ValidateEntity(eudPortalComponent, "eudPortalComponent");

            IDataReader reader = null;

            try
            {
                reader = this.GetReader(eudPortalComponent.LoadSpan, entityQuery);
			    if (reader != null && reader.Read())
			    {
				    // The cast requires the base-typed argument to be an EudPortalComponent
				    // instance. LoadFromReader fills that same object and returns it.
				    return this.LoadFromReader((EudPortalComponent) eudPortalComponent, reader);
			    }
			    else
			    {
				    EntryNotFoundException entryNotFoundException = new EntryNotFoundException("No entry was found for the supplied Identifier.");
                    entryNotFoundException.AdditionalInformation.Add("Identifier", eudPortalComponent.Identifier.ToString());
				    throw entryNotFoundException;
			    }
            }
            catch (SqlException sqlException)
            {
                if (reTryOnSqlException && sqlException.Number == 1205) // "SQL Server deadlock" or "Data access service SQL connection error"
                {
                    LoggingManager.Publish(String.Format(
                        "A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}",
                        Environment.NewLine,
                        ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);
                    // Closes the reader before the recursive attempt so that the second query does
                    // not run while the first result set is still open. The finally block closes
                    // the reader as well.
                    if (reader != null) reader.Close();
                    return this.Load(eudPortalComponent, entityQuery, false);
                }
                else throw;
            }
            finally 
            { 
                if (reader != null) reader.Close(); 
            }
        }

        /// <summary>
        /// Loads an EudPortalComponent from the data source.
        /// </summary>
        /// <param name="loadSpan">The set of properties to load on the data bound object.</param>
		/// <param name="entityQuery">An EntityQuery instance that can be used to qualify the where clause and sort expression of the SQL query.</param>
		protected EudPortalComponent Load(EudPortalComponentLoadSpan loadSpan, EntityQuery entityQuery)
        {
            // Enables one deadlock retry for the span-based load.
            return this.Load(loadSpan, entityQuery, true);
        }

        /// <summary>
        /// Creates a new entity from the first row returned by the query. Any additional rows are
        /// ignored. If the reader is null or returns no rows, this method returns null, unlike the
        /// entity-based overload, which throws.
        /// </summary>
        private EudPortalComponent Load(EudPortalComponentLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
        {
            // Validate the arguments
            ValidateLoadSpan(loadSpan, "loadSpan");

            IDataReader reader = null;

            try
            {
                reader = this.GetReader(loadSpan, entityQuery);

                if (reader != null && reader.Read())
                {
                   // The identifier is read from the ID column, which GetColumnsToSelect always
                   // puts first. The value 0 is the default passed to the helper. The entity is
                   // built with the caller's span before its other properties are filled.
                   return this.LoadFromReader(new EudPortalComponent(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan), reader);
                }
				else
				{
					return null;
				}
            }
            catch (SqlException sqlException)
            {
                if (reTryOnSqlException && sqlException.Number == 1205) // "SQL Server deadlock" or "Data access service SQL connection error"
                {
                    LoggingManager.Publish(String.Format(
                        "A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}",
                        Environment.NewLine,
                        ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);
                    // The reader from the failed attempt is closed before retrying. The retry
                    // calls GetReader again and regenerates the SQL from the same span and query.
                    if (reader != null) reader.Close();
                    return this.Load(loadSpan, entityQuery, false);
                }
                else throw;
            }
						finally 
						{ 
							if (reader != null) reader.Close(); 
						}
        }

        #region LoadCollection
        /// <summary>
        /// Loads a collection of EudPortalComponent objects from the datasource that meet some criteria defined in the entityQuery.
        /// </summary>
        /// <param name="loadSpan">The properties to load on each data bound object.</param>
        /// <param name="entityQuery">An EntityQuery instance that can be used to qualify the where clause and sort expression of the SQL query. This parameter may be supplied with a NULL value.</param>
        protected virtual EudPortalComponentCollection LoadCollection(EudPortalComponentLoadSpan loadSpan, EntityQuery entityQuery)
 		{
			// When no EntityQuery is supplied there is no SqlTimeout to read, so a 30-second
			// command timeout is used instead.
			if (entityQuery != null)
			{
				return this.LoadCollection(loadSpan, entityQuery, entityQuery.SqlTimeout);
			}
			else
			{
				return this.LoadCollection(loadSpan, entityQuery, 30);
			}
 		}

		/// <summary>
		/// Loads a collection of EudPortalComponent objects from the datasource that meet some criteria defined in the entityQuery.
		/// </summary>
		/// <param name="loadSpan">The properties to load on each data bound object.</param>
		/// <param name="entityQuery">An EntityQuery instance that can be used to qualify the where clause and sort expression of the SQL query. This parameter may be supplied with a NULL value.</param>
		/// <param name="commandTimeout">The amount of time (in seconds) before the SQL command times out.</param>
		protected virtual EudPortalComponentCollection LoadCollection(EudPortalComponentLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
            // Adds the single deadlock retry to the timeout-aware overload.
            return this.LoadCollection(loadSpan, entityQuery, commandTimeout, true);
		}

        /// <summary>
        /// Turns every row returned by the query into a new entity sharing the same load span, and
        /// returns them in a collection. If there are no rows, the collection is empty rather than
        /// null.
        /// </summary>
        private EudPortalComponentCollection LoadCollection(EudPortalComponentLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			// Validate the arguments
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			EudPortalComponentCollection eudPortalComponentCollection = new EudPortalComponentCollection();

			try
			{
                reader = this.GetReader(loadSpan, entityQuery, commandTimeout);

				if (reader != null && reader.Read())
				{
                    // IsLoading stays true while rows are being added and is reset after the last
                    // row. It is set only when at least one row exists. If a read or load throws
                    // partway through, the flag is not reset and the collection is not returned.
                    eudPortalComponentCollection.IsLoading = true;
					EudPortalComponent eudPortalComponent = null;

					// The do-while loop is needed because the first row has already been consumed
					// by the Read call in the if condition. A plain while loop would skip that
					// row.
					do
					{
                        eudPortalComponent = new EudPortalComponent(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan);
                        // Every entity built in the loop shares the same loadSpan instance.
                        eudPortalComponentCollection.Add(this.LoadFromReader(eudPortalComponent, reader));
					} while (reader.Read());
                    eudPortalComponentCollection.IsLoading = false;
				}

				return eudPortalComponentCollection;
			}
            catch (SqlException sqlException)
            {
                if (reTryOnSqlException && sqlException.Number == 1205) // "SQL Server deadlock" or "Data access service SQL connection error"
                {
                    LoggingManager.Publish(String.Format(
                        "A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}",
                        Environment.NewLine,
                        ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);
                    // Closes the partially read reader before retrying. The retry starts with a
                    // new, empty collection, so rows from the failed attempt are not kept.
                    if (reader != null) reader.Close();
                    return this.LoadCollection(loadSpan, entityQuery, commandTimeout, false);
                }
                else throw;
            }
			finally 
			{ 
				if (reader != null) reader.Close(); 
			}
		}
        #endregion

        internal int GetCollectionCount(EntityQuery entityQuery)
        {
            // Falls back to a 30-second timeout when there is no query to supply SqlTimeout.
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

        /// <summary>
        /// Counts matching rows with the same join and resolved WHERE clause that a collection load
        /// would use, but without paging or sorting. When entityQuery is null, it counts every row
        /// in the table. The method adds and clears no parameters of its own.
        /// </summary>
        private int GetCollectionCount(EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
        {
            StringBuilder sql = new StringBuilder();
            // Produces SELECT COUNT(EUD_PORTAL_COMPONENTS.ID) FROM EUD_PORTAL_COMPONENTS. ID is
            // the identity key, so it is never null and the count equals the number of rows.
            sql.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

            if (entityQuery != null)
            {
                sql.Append(entityQuery.GetJoinStatement(null));
                sql.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
            }

            try
            {
                // COUNT returns an int in SQL Server, which is why the scalar result is unboxed
                // directly as Int32.
                return (Int32)DataAccessService.ExecuteScalar(CommandType.Text, sql.ToString(), commandTimeout);
            }
            catch (SqlException sqlException)
            {
                if (reTryOnSqlException && sqlException.Number == 1205) // "SQL Server deadlock" or "Data access service SQL connection error"
                {
                    LoggingManager.Publish(String.Format(
                        "A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}",
                        Environment.NewLine,
                        ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);
                    // There is no reader or parameter state to clean up here, so the retry simply
                    // reissues the same SQL once with retries disabled.
                    return this.GetCollectionCount(entityQuery, commandTimeout, false);
                }
                else throw;
            }
        }

		protected IDataReader GetReader(EudPortalComponentLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// Always uses a 30-second timeout, even when entityQuery carries a SqlTimeout. Only
			// the collection path passes that value through.
			return this.GetReader(loadSpan, entityQuery, 30);
		}
		
		protected IDataReader GetReader(EudPortalComponentLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			// Validate the arguments
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			// The SQL is built from the span and the query. Any parameters it refers to, such as
			// @identifier, must already be on DataAccessService when Execute runs.
			String sql = this.GetSelectStatement(loadSpan, entityQuery);
			this.DataAccessService.Execute(CommandType.Text, sql, out reader, commandTimeout);
			return reader;
		}
			
		/// <summary>
		/// Copies selected columns from the current reader row into the entity and returns the same
		/// instance. A property is set only when its span entry has Load set and its state is not
		/// Dirty. This is the same test that GetColumnsToSelect uses, so every column read here is
		/// present in the SELECT list.
		/// </summary>
		protected EudPortalComponent LoadFromReader(EudPortalComponent eudPortalComponent, IDataReader reader)
		{
			// Validate the arguments
            ValidateEntity(eudPortalComponent, "eudPortalComponent");

            // When LoadProperties is false, no columns are read and the entity is returned
            // unchanged, carrying only the identifier it was built with.
            if (eudPortalComponent.LoadSpan.LoadProperties)
            {
                // The property assignments are bracketed by SetLoadingStatus(true) and
                // SetLoadingStatus(false), which tells the entity it is being populated from the
                // reader.
                eudPortalComponent.SetLoadingStatus(true);

				if (eudPortalComponent.LoadSpan.UniqueName.Load && eudPortalComponent.LoadSpan.UniqueName.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					// The string columns pass string.Empty to the helper as their default value,
					// while EudID and Type pass 0.
					eudPortalComponent.UniqueName = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.UniqueName, string.Empty);
				}

				if (eudPortalComponent.LoadSpan.EudID.Load && eudPortalComponent.LoadSpan.EudID.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					eudPortalComponent.EudID = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.EudID, 0);
				}

				if (eudPortalComponent.LoadSpan.Title.Load && eudPortalComponent.LoadSpan.Title.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					eudPortalComponent.Title = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Title, string.Empty);
				}

				if (eudPortalComponent.LoadSpan.DetailPageTitle.Load && eudPortalComponent.LoadSpan.DetailPageTitle.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					eudPortalComponent.DetailPageTitle = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.DetailPageTitle, string.Empty);
				}

				if (eudPortalComponent.LoadSpan.Parameter_1.Load && eudPortalComponent.LoadSpan.Parameter_1.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					eudPortalComponent.Parameter_1 = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Parameter_1, string.Empty);
				}

				if (eudPortalComponent.LoadSpan.Parameter_2.Load && eudPortalComponent.LoadSpan.Parameter_2.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					eudPortalComponent.Parameter_2 = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Parameter_2, string.Empty);
				}

				if (eudPortalComponent.LoadSpan.Parameter_3.Load && eudPortalComponent.LoadSpan.Parameter_3.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					eudPortalComponent.Parameter_3 = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Parameter_3, string.Empty);
				}

				if (eudPortalComponent.LoadSpan.Type.Load && eudPortalComponent.LoadSpan.Type.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					eudPortalComponent.Type = (Fenvolia.cSupport.Entities.EudPortalComponentType) DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Type, 0);
				}

				if (eudPortalComponent.LoadSpan.WorkItemQueryType.Load && eudPortalComponent.LoadSpan.WorkItemQueryType.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					// This enum column passes -1 to the helper as its default, not 0 like Type.
					// The result is then cast to WorkItemViewerQueryType.
					eudPortalComponent.WorkItemQueryType = (Fenvolia.cSupport.Entities.WorkItemViewerQueryType) DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.WorkItemQueryType, -1);
				}

                eudPortalComponent.SetLoadingStatus(false);
            }
            
            return eudPortalComponent;
		}
		
		/// <summary>
		/// Builds the SELECT text from the span's column list and from the optional query's joins,
		/// WHERE clause, sort and paging. With paging enabled, the core query is wrapped in an
		/// outer select that filters on a ROW_NUMBER column.
		/// </summary>
		protected string GetSelectStatement(EudPortalComponentLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// Validate the incoming entity
			ValidateLoadSpan(loadSpan, "loadSpan");

			StringBuilder sql = new StringBuilder("SELECT ");

			String columnList = GetColumnsToSelect(loadSpan);
			sql.Append(columnList);

			// With paging, the sort order moves into the ROW_NUMBER() OVER(ORDER BY ...) clause.
			// The table's ID column is used as the order when no sort expression is given, so row
			// numbering is always deterministic.
			if (entityQuery != null && entityQuery.EnablePaging)
			{
				sql.Append(", ROW_NUMBER() OVER(ORDER BY ");

				if (String.IsNullOrEmpty(entityQuery.SortExpression))
				{
					sql.Append(String.Format("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier));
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
				sql.Append(entityQuery.GetJoinStatement(null));
				sql.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
			}

			// A plain ORDER BY is added only when paging is off. When paging is on, the order is
			// applied inside OVER and by ORDER BY RowNum in the outer query, because SQL Server
			// does not accept ORDER BY in a derived table without TOP.
			if (entityQuery != null && !String.IsNullOrEmpty(entityQuery.SortExpression) && !entityQuery.EnablePaging)
			{
				sql.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
			}

			if (entityQuery != null && entityQuery.EnablePaging)
			{
				// The outer query reuses the same table-qualified column list. It works because
				// the derived table is given the table name as its alias, so a reference such as
				// EUD_PORTAL_COMPONENTS.TITLE still resolves, and RowNum itself is left out of the
				// result.
				sql.Insert(0, String.Format("SELECT {0} FROM (", columnList));
				// StartRowIndex is zero-based while RowNum starts at 1, hence the +1. For example,
				// StartRowIndex 20 with MaximumRows 10 gives RowNum BETWEEN 21 AND 30, the
				// eleventh page of ten.
				sql.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", EudPortalComponentProviderBase.DataDefinitionsBase.Table, (entityQuery.StartRowIndex + 1).ToString(), (entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
			}

			return sql.ToString();
		}
		
		/// <summary>
		/// Returns a comma-separated, table-qualified column list. It always starts with ID,
		/// because the loaders read the identifier from every row and because an empty span would
		/// otherwise produce no columns.
		/// </summary>
		protected string GetColumnsToSelect(EudPortalComponentLoadSpan loadSpan)
		{
			StringBuilder sql = new StringBuilder();

            sql.AppendFormat("{0}.{1}", EudPortalComponentProviderBase.DataDefinitionsBase.Table, EudPortalComponentProviderBase.DataDefinitionsBase.Identifier);

			// Columns whose span state is Dirty are not selected, so a locally modified value is
			// never fetched and LoadFromReader cannot overwrite it. The same Load-and-not-Dirty
			// test is repeated for each column below.
			if (loadSpan.UniqueName.Load && loadSpan.UniqueName.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				sql.AppendFormat(", {0}.[{1}]", EudPortalComponentProviderBase.DataDefinitionsBase.Table, EudPortalComponentProviderBase.DataDefinitionsBase.UniqueName);
			}

			if (loadSpan.EudID.Load && loadSpan.EudID.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				sql.AppendFormat(", {0}.[{1}]", EudPortalComponentProviderBase.DataDefinitionsBase.Table, EudPortalComponentProviderBase.DataDefinitionsBase.EudID);
			}

			if (loadSpan.Title.Load && loadSpan.Title.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				sql.AppendFormat(", {0}.[{1}]", EudPortalComponentProviderBase.DataDefinitionsBase.Table, EudPortalComponentProviderBase.DataDefinitionsBase.Title);
			}

			if (loadSpan.DetailPageTitle.Load && loadSpan.DetailPageTitle.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				sql.AppendFormat(", {0}.[{1}]", EudPortalComponentProviderBase.DataDefinitionsBase.Table, EudPortalComponentProviderBase.DataDefinitionsBase.DetailPageTitle);
			}

			if (loadSpan.Parameter_1.Load && loadSpan.Parameter_1.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				sql.AppendFormat(", {0}.[{1}]", EudPortalComponentProviderBase.DataDefinitionsBase.Table, EudPortalComponentProviderBase.DataDefinitionsBase.Parameter_1);
			}

			if (loadSpan.Parameter_2.Load && loadSpan.Parameter_2.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				sql.AppendFormat(", {0}.[{1}]", EudPortalComponentProviderBase.DataDefinitionsBase.Table, EudPortalComponentProviderBase.DataDefinitionsBase.Parameter_2);
			}

			if (loadSpan.Parameter_3.Load && loadSpan.Parameter_3.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				sql.AppendFormat(", {0}.[{1}]", EudPortalComponentProviderBase.DataDefinitionsBase.Table, EudPortalComponentProviderBase.DataDefinitionsBase.Parameter_3);
			}

			if (loadSpan.Type.Load && loadSpan.Type.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				sql.AppendFormat(", {0}.[{1}]", EudPortalComponentProviderBase.DataDefinitionsBase.Table, EudPortalComponentProviderBase.DataDefinitionsBase.Type);
			}

			if (loadSpan.WorkItemQueryType.Load && loadSpan.WorkItemQueryType.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				sql.AppendFormat(", {0}.[{1}]", EudPortalComponentProviderBase.DataDefinitionsBase.Table, EudPortalComponentProviderBase.DataDefinitionsBase.WorkItemQueryType);
			}

			return sql.ToString();
		}

        #endregion
        #region DataDefinitionsBase
        /// <summary>
        /// Holds the table name, the database column name for each entity property, and the
        /// ColumnInfo type and size used when binding parameters. The string constants and
        /// ColumnInfo names must stay in step, because SQL text uses the former and parameters use
        /// the latter.
        /// </summary>
        internal class DataDefinitionsBase
        {
            public const string Table = "EUD_PORTAL_COMPONENTS";
            public const string Identifier = "ID";
            public const string UniqueName = "ID_UNIQUE";
            public const string EudID = "ID_CONFIG_EUD";
            public const string Title = "TITLE";
            public const string DetailPageTitle = "DETAIL_PAGE_TITLE";
            public const string Parameter_1 = "PARAM_1";
            public const string Parameter_2 = "PARAM_2";
            public const string Parameter_3 = "PARAM_3";
            public const string Type = "TYPE";
            public const string WorkItemQueryType = "WORK_ITEM_TYPE";

            public static readonly ColumnInfo IdentifierColumn = new ColumnInfo("ID", Fenvolia.Data.Access.ParameterType.Int32);
            /// <summary>
            /// These sizes (150 for names and titles, 500 for the parameter columns) are passed
            /// with the column name to ColumnInfo when the string parameters are bound.
            /// </summary>
            public static readonly ColumnInfo UniqueNameColumn = new ColumnInfo("ID_UNIQUE", Fenvolia.Data.Access.ParameterType.String, 150);
            public static readonly ColumnInfo EudIDColumn = new ColumnInfo("ID_CONFIG_EUD", Fenvolia.Data.Access.ParameterType.Int32, 4);
            public static readonly ColumnInfo TitleColumn = new ColumnInfo("TITLE", Fenvolia.Data.Access.ParameterType.String, 150);
            public static readonly ColumnInfo DetailPageTitleColumn = new ColumnInfo("DETAIL_PAGE_TITLE", Fenvolia.Data.Access.ParameterType.String, 150);
            public static readonly ColumnInfo Parameter_1Column = new ColumnInfo("PARAM_1", Fenvolia.Data.Access.ParameterType.String, 500);
            public static readonly ColumnInfo Parameter_2Column = new ColumnInfo("PARAM_2", Fenvolia.Data.Access.ParameterType.String, 500);
            public static readonly ColumnInfo Parameter_3Column = new ColumnInfo("PARAM_3", Fenvolia.Data.Access.ParameterType.String, 500);
            public static readonly ColumnInfo TypeColumn = new ColumnInfo("TYPE", Fenvolia.Data.Access.ParameterType.Int32);
            public static readonly ColumnInfo WorkItemQueryTypeColumn = new ColumnInfo("WORK_ITEM_TYPE", Fenvolia.Data.Access.ParameterType.Int32);

            /// <summary>
            /// Translates a property name at the start of a sort or where fragment into a
            /// table-qualified column name. The input must be the bare name or the name followed by
            /// a space, such as a sort direction. Any other input throws NotSupportedException.
            /// </summary>
            public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
            {
                // Ensure that a table alias was specified
                if (String.IsNullOrEmpty(tableAlias))
				{
					// A null or empty alias falls back to the table name. For example, an input of
					// "Title DESC" with no alias becomes "EUD_PORTAL_COMPONENTS.TITLE DESC".
					tableAlias = Table;
				}

				string resolvedPropertyValue = tableAlias + ".";
			
				// The checks are exact-match or name-plus-space tests, not simple prefix tests.
				// This is why "WorkItemQueryType" does not match the earlier Type branch and
				// "DetailPageTitle" does not match the Title branch.
				if (valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier "))
				{
                    // Replace substitutes every occurrence of the property name in the input, not
                    // only the leading one.
                    return valueContainingPropertyName.Replace("Identifier", resolvedPropertyValue + Identifier);
				}
			
				else if (valueContainingPropertyName.Equals("UniqueName") || valueContainingPropertyName.StartsWith("UniqueName "))
				{
                    return valueContainingPropertyName.Replace("UniqueName", resolvedPropertyValue + UniqueName);
				}
			
				else if (valueContainingPropertyName.Equals("EudID") || valueContainingPropertyName.StartsWith("EudID "))
				{
                    return valueContainingPropertyName.Replace("EudID", resolvedPropertyValue + EudID);
				}
			
				else if (valueContainingPropertyName.Equals("Title") || valueContainingPropertyName.StartsWith("Title "))
				{
                    return valueContainingPropertyName.Replace("Title", resolvedPropertyValue + Title);
				}
			
				else if (valueContainingPropertyName.Equals("DetailPageTitle") || valueContainingPropertyName.StartsWith("DetailPageTitle "))
				{
                    return valueContainingPropertyName.Replace("DetailPageTitle", resolvedPropertyValue + DetailPageTitle);
				}
			
				else if (valueContainingPropertyName.Equals("Parameter_1") || valueContainingPropertyName.StartsWith("Parameter_1 "))
				{
                    return valueContainingPropertyName.Replace("Parameter_1", resolvedPropertyValue + Parameter_1);
				}
			
				else if (valueContainingPropertyName.Equals("Parameter_2") || valueContainingPropertyName.StartsWith("Parameter_2 "))
				{
                    return valueContainingPropertyName.Replace("Parameter_2", resolvedPropertyValue + Parameter_2);
				}
			
				else if (valueContainingPropertyName.Equals("Parameter_3") || valueContainingPropertyName.StartsWith("Parameter_3 "))
				{
                    return valueContainingPropertyName.Replace("Parameter_3", resolvedPropertyValue + Parameter_3);
				}
			
				else if (valueContainingPropertyName.Equals("Type") || valueContainingPropertyName.StartsWith("Type "))
				{
                    return valueContainingPropertyName.Replace("Type", resolvedPropertyValue + Type);
				}
			
				else if (valueContainingPropertyName.Equals("WorkItemQueryType") || valueContainingPropertyName.StartsWith("WorkItemQueryType "))
				{
                    return valueContainingPropertyName.Replace("WorkItemQueryType", resolvedPropertyValue + WorkItemQueryType);
				}
			
                // Reached when no branch matches, for example for an unknown property or a name
                // followed by something other than a space. This causes the whole query build to
                // fail.
                throw new NotSupportedException(String.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
            }
        }
        #endregion
	}
}
