using System;
using System.Collections.Generic;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Providers.Generated
{
    /// <summary>
    /// Provides ADO.NET access to Fenvolia.cSupport.Entities.PendingApprovalRequest entities
    /// using methods that do not include the abstraction of an actual provider. 
    /// </summary>
    internal abstract class PendingApprovalRequestProviderBase : ProviderBase
    {
        #region GetByIdentifier...

        /// <summary>
        /// Returns a <see cref="Fenvolia.cSupport.Entities.PendingApprovalRequest"/> with data populated using the value of <paramref name="identifier"/>.
        /// </summary>
        /// <param name="identifier">The identifier to use to load the entity.</param>
        /// <param name="loadSpan">An instance of <see cref="Fenvolia.cSupport.Entities.LoadSpans.PendingApprovalRequestLoadSpan"/> which loads select properties and collections of the entity.</param>
        internal virtual PendingApprovalRequest Get(int identifier, Fenvolia.cSupport.Entities.LoadSpans.PendingApprovalRequestLoadSpan loadSpan)
        {
            // The identifier is checked before any entity is built or query run.
            ValidateIdentifier(identifier);
            ValidateLoadSpan(loadSpan, "loadSpan");

            // A new entity carrying only the identifier and load span is built. Load then fills it
            // from the row with that ID.
            PendingApprovalRequest pendingApprovalRequest = new PendingApprovalRequest(identifier, loadSpan);
            return Load(pendingApprovalRequest);
        }
        #endregion

        #region Fill(pendingApprovalRequest)

        /// <summary>
        /// Populates all the properties for <paramref name="pendingApprovalRequest"/> using its identifier.
        /// </summary>
        /// <param name="pendingApprovalRequest">The instance of <see cref="Fenvolia.cSupport.Entities.PendingApprovalRequest"/> to use to populate the properties.</param>
        internal virtual void Fill(PendingApprovalRequestBase pendingApprovalRequest)
        {
            // The instance passed in is filled in place, so the returned reference is not needed.
            // A missing row throws EntryNotFoundException.
            Load(pendingApprovalRequest);
        }
        #endregion

        #region Insert(pendingApprovalRequest)
        /// <summary>
        /// Inserts a new row in the database using the property values from <paramref name="pendingApprovalRequest"/>.
        /// </summary>
        /// <param name="pendingApprovalRequest">The instance of <see cref="Fenvolia.cSupport.Entities.PendingApprovalRequest"/> that will be used to add the new row.</param>
        internal virtual void Insert(PendingApprovalRequest pendingApprovalRequest)
        {
            Insert(pendingApprovalRequest, true);
        }


        /// <summary>
        /// Inserts a new row in the database using the property values from <paramref name="pendingApprovalRequest"/>.
        /// </summary>
        /// <param name="pendingApprovalRequest">The instance of <see cref="Fenvolia.cSupport.Entities.PendingApprovalRequest"/> that will be used to add the new row.</param>
        /// <param name="reTryOnSqlException">Indicates whether to retry the statement upon a SqlException. </param>
        private void Insert(PendingApprovalRequest pendingApprovalRequest, bool reTryOnSqlException)
        {
            // Insert passes false as the third argument. Update and Load use the two-argument
            // form.
            ValidateEntity(pendingApprovalRequest, "pendingApprovalRequest", false);
            ValidateLoadSpan(pendingApprovalRequest.LoadSpan, "pendingApprovalRequest.LoadSpan");

			int identifierValue = 0;
			try
            {
                System.Text.StringBuilder insertStatement = new System.Text.StringBuilder("INSERT INTO PENDING_APPROVAL_REQUESTS");
                
               	// Each dirty property adds a column name to insertStatement and its parameter to
               	// valuesStatement in the same order, so the two lists stay paired position by
               	// position. Properties that are not dirty are left to the column defaults.
               	if (pendingApprovalRequest.LoadSpan.IsDirty) 
				{
                    insertStatement.Append(" (");
                    System.Text.StringBuilder valuesStatement = new System.Text.StringBuilder(" VALUES (");
                    
                	if (pendingApprovalRequest.LoadSpan.LastReminderDate.State == LoadSpanState.Dirty)
					{
                    	
                    	// DateTime.MinValue stands for "no date" and is stored as NULL. On read,
                    	// LoadFromReader maps NULL back to DateTime.MinValue, so the value
                    	// survives a round trip.
                    	if (pendingApprovalRequest.LastReminderDate == DateTime.MinValue)
						{
                            DataAccessService.AddParameter("@LastReminderDate", DataDefinitionsBase.LastReminderDateColumn, DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@LastReminderDate", DataDefinitionsBase.LastReminderDateColumn, pendingApprovalRequest.LastReminderDate);
                        }
						
                    	insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.LastReminderDateColumn);
                        valuesStatement.Append("@LastReminderDate,");
                    	
                    }
                    
                    if (pendingApprovalRequest.LoadSpan.RemindersSentCount.State == LoadSpanState.Dirty)
					{
                    	
						// Parameter names must match the placeholders appended to valuesStatement
						// below.
						DataAccessService.AddParameter("@RemindersSentCount", DataDefinitionsBase.RemindersSentCountColumn, pendingApprovalRequest.RemindersSentCount);
						
                    	insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.RemindersSentCountColumn);
                        valuesStatement.Append("@RemindersSentCount,");
                    	
                    }
                    
                    if (pendingApprovalRequest.LoadSpan.ReminderDeliveryMethod.State == LoadSpanState.Dirty)
					{
                    	
						DataAccessService.AddParameter("@ReminderDeliveryMethod", DataDefinitionsBase.ReminderDeliveryMethodColumn, pendingApprovalRequest.ReminderDeliveryMethod);
						
                    	insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.ReminderDeliveryMethodColumn);
                        valuesStatement.Append("@ReminderDeliveryMethod,");
                    	
                    }
                    
                    if (pendingApprovalRequest.LoadSpan.EntityPendingApprovalIdentifier.State == LoadSpanState.Dirty)
					{
                    	
						DataAccessService.AddParameter("@EntityPendingApprovalIdentifier", DataDefinitionsBase.EntityPendingApprovalIdentifierColumn, pendingApprovalRequest.EntityPendingApprovalIdentifier);
						
                    	insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.EntityPendingApprovalIdentifierColumn);
                        valuesStatement.Append("@EntityPendingApprovalIdentifier,");
                    	
                    }
                    
                    if (pendingApprovalRequest.LoadSpan.EntityPendingApprovalType.State == LoadSpanState.Dirty)
					{
                    	
						// The enum is stored as its integer value. LoadFromReader casts it back to
						// EntityTypes.
						DataAccessService.AddParameter("@EntityPendingApprovalType", DataDefinitionsBase.EntityPendingApprovalTypeColumn, (int)pendingApprovalRequest.EntityPendingApprovalType);
						
                    	insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.EntityPendingApprovalTypeColumn);
                        valuesStatement.Append("@EntityPendingApprovalType,");
                    	
                    }
                    
                	if (pendingApprovalRequest.LoadSpan.ApprovalCycle.State == LoadSpanState.Dirty)
					{
                    	
                    	// A missing related record, or one that has not been saved yet, is written
                    	// as a NULL foreign key. An unsaved record has no database identifier to
                    	// reference.
                    	if (pendingApprovalRequest.ApprovalCycle == null || pendingApprovalRequest.ApprovalCycle.IsNew) 
						{
                            DataAccessService.AddParameter("@ApprovalCycleIdentifier", DataDefinitionsBase.ApprovalCycleIdentifierColumn, DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@ApprovalCycleIdentifier", DataDefinitionsBase.ApprovalCycleIdentifierColumn, pendingApprovalRequest.ApprovalCycle.Identifier);
                        }
						
                    	insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.ApprovalCycleIdentifierColumn);
                        valuesStatement.Append("@ApprovalCycleIdentifier,");
                    	
                    }
                    
                	if (pendingApprovalRequest.LoadSpan.CustomerRecipient.State == LoadSpanState.Dirty)
					{
                    	
                    	if (pendingApprovalRequest.CustomerRecipient == null || pendingApprovalRequest.CustomerRecipient.IsNew) 
						{
                            DataAccessService.AddParameter("@CustomerRecipientIdentifier", DataDefinitionsBase.CustomerRecipientIdentifierColumn, DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@CustomerRecipientIdentifier", DataDefinitionsBase.CustomerRecipientIdentifierColumn, pendingApprovalRequest.CustomerRecipient.Identifier);
                        }
						
                    	insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.CustomerRecipientIdentifierColumn);
                        valuesStatement.Append("@CustomerRecipientIdentifier,");
                    	
                    }
                    
                	if (pendingApprovalRequest.LoadSpan.RepRecipient.State == LoadSpanState.Dirty)
					{
                    	
                    	if (pendingApprovalRequest.RepRecipient == null || pendingApprovalRequest.RepRecipient.IsNew) 
						{
                            DataAccessService.AddParameter("@RepRecipientIdentifier", DataDefinitionsBase.RepRecipientIdentifierColumn, DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@RepRecipientIdentifier", DataDefinitionsBase.RepRecipientIdentifierColumn, pendingApprovalRequest.RepRecipient.Identifier);
                        }
						
                    	insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.RepRecipientIdentifierColumn);
                        valuesStatement.Append("@RepRecipientIdentifier,");
                    	
                    }

					// Remove last ","
					insertStatement.Remove(insertStatement.Length - 1, 1);
                    valuesStatement.Remove(valuesStatement.Length - 1, 1);
                    
                    // Both lists had their trailing comma removed above, so each can now be
                    // closed.
                    valuesStatement.Append(")");
					insertStatement.Append(")");
                    
                    insertStatement.Append(valuesStatement.ToString());
                }
                else
                {
                    // When no property is dirty, no column list is written, and the row takes
                    // every column default. "INSERT INTO t DEFAULT VALUES" allows no column list.
                    insertStatement.Append(" DEFAULT VALUES");
                }
                
                // The output parameter is declared as a 4-byte Int32. It receives the identity
                // value of the new row.
                DataAccessService.AddParameter("@identifier", System.Data.ParameterDirection.Output, Fenvolia.Data.Access.ParameterType.Int32, 4);
                // SCOPE_IDENTITY() runs in the same batch as the INSERT. It returns the identity
                // created by this statement, not one created by a trigger in another scope.
                insertStatement.Append(" SET @identifier = SCOPE_IDENTITY()");

                DataAccessService.Execute(System.Data.CommandType.Text, insertStatement.ToString());
				DataAccessService.GetParameterValue("@identifier", out identifierValue);
			}
			catch (System.Data.SqlClient.SqlException sqlException)
			{
				// SQL Server error 1205 means this statement was chosen as a deadlock victim. Only
				// that error is retried, and only once, because the recursive call passes false. A
				// second deadlock, or any other SqlException, is rethrown.
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					Fenvolia.LoggingManagement.LoggingManager.Publish(String.Format("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}", Environment.NewLine, Fenvolia.Exceptions.ExceptionManager.BuildMessage(sqlException)), Fenvolia.LoggingManagement.LogEntryLevel.Warning);
					// Parameters pile up on the shared DataAccessService. They must be cleared
					// before the retry, or the recursive call would add every parameter a second
					// time.
					DataAccessService.ClearParameters();
					Insert(pendingApprovalRequest, false);
					// The retried call has already set the identifier and cleared the parameters.
					// Returning here skips the SetIdentifier below, which would otherwise
					// overwrite the new identifier with 0.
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

			// This line is reached only when the insert succeeded on the first try.
			// identifierValue then holds the SCOPE_IDENTITY value read from the output parameter.
			pendingApprovalRequest.SetIdentifier(identifierValue);
        }
        #endregion

        #region Update(pendingApprovalRequest)
        /// <summary>
        /// Updates the "PENDING_APPROVAL_REQUESTS" table on the database using the data from <paramref name="pendingApprovalRequest"/>. 
		/// </summary>
        internal virtual void Update(PendingApprovalRequest pendingApprovalRequest)
        {
            Update(pendingApprovalRequest, true);
        }


        /// <summary>
        /// Updates the "PENDING_APPROVAL_REQUESTS" table on the database using the data from <paramref name="pendingApprovalRequest"/>.
        /// </summary>
        private void Update(PendingApprovalRequest pendingApprovalRequest, bool reTryOnSqlException)
        {
            ValidateEntity(pendingApprovalRequest, "pendingApprovalRequest");
            ValidateLoadSpan(pendingApprovalRequest.LoadSpan, "pendingApprovalRequest.LoadSpan");

           	// Nothing is sent when no base property is dirty. Without this check, removing the
           	// last character would strip the space after SET and produce invalid SQL.
           	if (!pendingApprovalRequest.LoadSpan.IsBaseDirty)
            {
               	return;
            }
            
            System.Text.StringBuilder updateStatement = new System.Text.StringBuilder("UPDATE PENDING_APPROVAL_REQUESTS SET ");

			try
			{	
                if(pendingApprovalRequest.LoadSpan.LastReminderDate.State == LoadSpanState.Dirty)
				{
                    
					// Same mapping as Insert: DateTime.MinValue is written as NULL.
					if (pendingApprovalRequest.LastReminderDate == DateTime.MinValue) 
					{
						DataAccessService.AddParameter("@LastReminderDate", DataDefinitionsBase.LastReminderDateColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@LastReminderDate", DataDefinitionsBase.LastReminderDateColumn, pendingApprovalRequest.LastReminderDate);
					}
					
				    updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.LastReminderDateColumn, " = @LastReminderDate,");
                    
                }
                if(pendingApprovalRequest.LoadSpan.RemindersSentCount.State == LoadSpanState.Dirty)
				{
                    
					DataAccessService.AddParameter("@RemindersSentCount", DataDefinitionsBase.RemindersSentCountColumn, pendingApprovalRequest.RemindersSentCount);
					
				    updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.RemindersSentCountColumn, " = @RemindersSentCount,");
                    
                }
                if(pendingApprovalRequest.LoadSpan.ReminderDeliveryMethod.State == LoadSpanState.Dirty)
				{
                    
					DataAccessService.AddParameter("@ReminderDeliveryMethod", DataDefinitionsBase.ReminderDeliveryMethodColumn, pendingApprovalRequest.ReminderDeliveryMethod);
					
				    updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.ReminderDeliveryMethodColumn, " = @ReminderDeliveryMethod,");
                    
                }
                if(pendingApprovalRequest.LoadSpan.EntityPendingApprovalIdentifier.State == LoadSpanState.Dirty)
				{
                    
					DataAccessService.AddParameter("@EntityPendingApprovalIdentifier", DataDefinitionsBase.EntityPendingApprovalIdentifierColumn, pendingApprovalRequest.EntityPendingApprovalIdentifier);
					
				    updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.EntityPendingApprovalIdentifierColumn, " = @EntityPendingApprovalIdentifier,");
                    
                }
                if(pendingApprovalRequest.LoadSpan.EntityPendingApprovalType.State == LoadSpanState.Dirty)
				{
                    
					DataAccessService.AddParameter("@EntityPendingApprovalType", DataDefinitionsBase.EntityPendingApprovalTypeColumn, (int)pendingApprovalRequest.EntityPendingApprovalType);
					
				    updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.EntityPendingApprovalTypeColumn, " = @EntityPendingApprovalType,");
                    
                }
                if(pendingApprovalRequest.LoadSpan.ApprovalCycle.State == LoadSpanState.Dirty)
				{
                    
					// An unsaved related record is written as a NULL foreign key. A saved one is
					// written as its identifier.
					if (pendingApprovalRequest.ApprovalCycle.IsNew) 
					{
						DataAccessService.AddParameter("@ApprovalCycleIdentifier", DataDefinitionsBase.ApprovalCycleIdentifierColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@ApprovalCycleIdentifier", DataDefinitionsBase.ApprovalCycleIdentifierColumn, pendingApprovalRequest.ApprovalCycle.Identifier);
					}
					
				    updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.ApprovalCycleIdentifierColumn, " = @ApprovalCycleIdentifier,");
                    
                }
                if(pendingApprovalRequest.LoadSpan.CustomerRecipient.State == LoadSpanState.Dirty)
				{
                    
					if (pendingApprovalRequest.CustomerRecipient.IsNew) 
					{
						DataAccessService.AddParameter("@CustomerRecipientIdentifier", DataDefinitionsBase.CustomerRecipientIdentifierColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@CustomerRecipientIdentifier", DataDefinitionsBase.CustomerRecipientIdentifierColumn, pendingApprovalRequest.CustomerRecipient.Identifier);
					}
					
				    updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.CustomerRecipientIdentifierColumn, " = @CustomerRecipientIdentifier,");
                    
                }
                if(pendingApprovalRequest.LoadSpan.RepRecipient.State == LoadSpanState.Dirty)
				{
                    
					if (pendingApprovalRequest.RepRecipient.IsNew) 
					{
						DataAccessService.AddParameter("@RepRecipientIdentifier", DataDefinitionsBase.RepRecipientIdentifierColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@RepRecipientIdentifier", DataDefinitionsBase.RepRecipientIdentifierColumn, pendingApprovalRequest.RepRecipient.Identifier);
					}
					
				    updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.RepRecipientIdentifierColumn, " = @RepRecipientIdentifier,");
                    
                }

				// Remove last ","
			    updateStatement.Remove(updateStatement.Length - 1, 1);

                // Only the row whose ID matches the entity's identifier is updated.
                updateStatement.Append(" WHERE ID = @identifier");

				// The key parameter is added after the SET parameters. Parameters are matched by
				// name, so the order does not matter.
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, pendingApprovalRequest.Identifier);
			
                DataAccessService.Execute(System.Data.CommandType.Text, updateStatement.ToString());
				}
				catch (System.Data.SqlClient.SqlException sqlException)
				{
					// Same single retry as Insert, for deadlock error 1205 only. Parameters are
					// cleared first because the recursive call rebuilds all of them. The finally
					// block clears them again after the retry returns.
					if (reTryOnSqlException && sqlException.Number == 1205)
					{
						Fenvolia.LoggingManagement.LoggingManager.Publish(String.Format("A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}", Environment.NewLine, Fenvolia.Exceptions.ExceptionManager.BuildMessage(sqlException)), Fenvolia.LoggingManagement.LogEntryLevel.Warning);
						DataAccessService.ClearParameters();
						Update(pendingApprovalRequest, false);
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

        #region Load(PendingApprovalRequestBase pendingApprovalRequest)

        /// <summary>
        /// Populates a <see cref="Fenvolia.cSupport.Entities.PendingApprovalRequest"/> instance with data.
        /// </summary>
        /// <param name="pendingApprovalRequest">The <see cref="Fenvolia.cSupport.Entities.PendingApprovalRequest"/> for which to load data.</param>
        /// <remarks>The identifier of <paramref name="pendingApprovalRequest"/> will be used to load properties.</remarks>
        protected Fenvolia.cSupport.Entities.PendingApprovalRequest Load(PendingApprovalRequestBase pendingApprovalRequest)
        {
            ValidateEntity(pendingApprovalRequest, "pendingApprovalRequest");

			EntityQuery entityQuery = new EntityQuery();
			// The WHERE condition refers to @identifier. That parameter must be added before
			// GetReader runs the query.
			entityQuery.CustomWhereCondition = String.Format("{0}.{1} = @identifier", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

            try
            {
                // The parameter is added inside the try so that ClearParameters in the finally
                // block always removes it, even when the load throws.
                DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, pendingApprovalRequest.Identifier);

                return Load(pendingApprovalRequest, entityQuery);
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }
        #endregion

        #region Load(pendingApprovalRequest, entityQuery)
        /// <summary>
        /// Populates a <see cref="Fenvolia.cSupport.Entities.PendingApprovalRequest"/> instance with data.
        /// </summary>
        /// <param name="pendingApprovalRequest">The <see cref="Fenvolia.cSupport.Entities.PendingApprovalRequest"/> for which to load data.</param>
        protected PendingApprovalRequest Load(PendingApprovalRequestBase pendingApprovalRequest, EntityQuery entityQuery)
        {
            // Entry point with the single deadlock retry enabled.
            return Load(pendingApprovalRequest, entityQuery, true);
        }

        
        /// <summary>
        /// Populates a <see cref="Fenvolia.cSupport.Entities.PendingApprovalRequest"/> instance with data.
        /// </summary>
        /// <param name="pendingApprovalRequest">The <see cref="Fenvolia.cSupport.Entities.PendingApprovalRequest"/> for which to load data.</param>
        private PendingApprovalRequest Load(PendingApprovalRequestBase pendingApprovalRequest, EntityQuery entityQuery, bool reTryOnSqlException)
        {
            ValidateEntity(pendingApprovalRequest, "pendingApprovalRequest");

			System.Data.IDataReader reader = null;

			try
			{
				reader = this.GetReader(pendingApprovalRequest.LoadSpan, entityQuery);

                // A null reader is treated the same as no rows.
                if (reader != null && reader.Read())
                {
					// The cast throws InvalidCastException if the instance is some other subtype
					// of PendingApprovalRequestBase.
					return LoadFromReader((Fenvolia.cSupport.Entities.PendingApprovalRequest) pendingApprovalRequest, reader);
                }
                else
                {
                    // A missing row is an error here, unlike Load(loadSpan, entityQuery), which
                    // returns null.
                    Fenvolia.Exceptions.EntryNotFoundException ex = new Fenvolia.Exceptions.EntryNotFoundException("No entry was found for the supplied Identifier.");
                    ex.AdditionalInformation.Add("Identifier", pendingApprovalRequest.Identifier.ToString());
                    throw ex;
                }
			}
			catch (System.Data.SqlClient.SqlException sqlException)
			{
				// Same single deadlock retry. The @identifier parameter added by the caller is not
				// cleared on this path, so the retried SELECT still has it. The failed reader is
				// closed before a new one is opened.
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					Fenvolia.LoggingManagement.LoggingManager.Publish(String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, Fenvolia.Exceptions.ExceptionManager.BuildMessage(sqlException)), Fenvolia.LoggingManagement.LogEntryLevel.Warning);
					if (reader != null) 
					{
						reader.Close();
					}
					return Load(pendingApprovalRequest, entityQuery, false);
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

        #region Load(loadSpan, entityQuery)
        /// <summary>
        /// Returns a <see cref="Fenvolia.cSupport.Entities.PendingApprovalRequest"/> instance with data loaded by the <paramref name="entityQuery"/>.
		/// If the <paramref name="entityQuery"/> value returns no results, <c>null</c> is returned.
        /// </summary>
        /// <param name="loadSpan">An instance of <see cref="Fenvolia.cSupport.Entities.LoadSpans.PendingApprovalRequestLoadSpan"/> which loads select properties and collections of the entity.</param>
        /// <param name="entityQuery">An instance of <see cref="EntityQuery"/> which contains the SQL WHERE clause for which to base the SELECT.</param>
        /// <returns>A <see cref="Fenvolia.cSupport.Entities.PendingApprovalRequest"/> instance with data loaded by the <paramref name="entityQuery"/>.</returns>
        /// <remarks>If <paramref name="entityQuery"/> value returns no results, <c>null</c> is returned.</remarks>
        protected Fenvolia.cSupport.Entities.PendingApprovalRequest Load(Fenvolia.cSupport.Entities.LoadSpans.PendingApprovalRequestLoadSpan loadSpan, EntityQuery entityQuery)
        {
            // Entry point with the single deadlock retry enabled. Returns null when no row
            // matches.
            return Load(loadSpan, entityQuery, true);
        }

        
		/// <summary>
		/// Returns a <see cref="Fenvolia.cSupport.Entities.PendingApprovalRequest"/> instance with data loaded by the <paramref name="entityQuery"/>.
		/// If the <paramref name="entityQuery"/> value returns no results, <c>null</c> is returned.
		/// </summary>
		/// <param name="loadSpan">An instance of <see cref="Fenvolia.cSupport.Entities.LoadSpans.PendingApprovalRequestLoadSpan"/> which loads select properties and collections of the entity.</param>
		/// <param name="entityQuery">An instance of <see cref="EntityQuery"/> which contains the SQL WHERE clause for which to base the SELECT.</param>
		/// <returns>A <see cref="Fenvolia.cSupport.Entities.PendingApprovalRequest"/> instance with data loaded by the <paramref name="entityQuery"/>.</returns>
		/// <remarks>If <paramref name="entityQuery"/> value returns no results, <c>null</c> is returned.</remarks>
		private Fenvolia.cSupport.Entities.PendingApprovalRequest Load(Fenvolia.cSupport.Entities.LoadSpans.PendingApprovalRequestLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
        {
			ValidateLoadSpan(loadSpan, "loadSpan");

			System.Data.IDataReader reader = null;

			try
			{
                reader = this.GetReader(loadSpan, entityQuery);
                
                if (reader != null && reader.Read()) 
				{
                    // The identifier comes from the ID column, with 0 if that column is NULL.
                    Fenvolia.cSupport.Entities.PendingApprovalRequest pendingApprovalRequest = new Fenvolia.cSupport.Entities.PendingApprovalRequest(Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader<int>(reader, "ID", 0), loadSpan);
					return LoadFromReader(pendingApprovalRequest, reader);
                }
				else
				{
					return null;
				}
			}
			catch (System.Data.SqlClient.SqlException sqlException)
			{
				// Same single deadlock retry. The reader is closed before the query runs again.
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					Fenvolia.LoggingManagement.LoggingManager.Publish(String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, Fenvolia.Exceptions.ExceptionManager.BuildMessage(sqlException)), Fenvolia.LoggingManagement.LogEntryLevel.Warning);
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
        #region LoadCollection(loadSpan, entityQuery)
        
        /// <summary>
        /// Loads a collection of <see cref="Fenvolia.cSupport.Entities.PendingApprovalRequest"/> objects.        
        /// </summary>
        /// <param name="loadSpan">An instance of <see cref="Fenvolia.cSupport.Entities.LoadSpans.PendingApprovalRequestLoadSpan"/> which loads select properties and collections of the entity.</param>
        /// <param name="entityQuery">An instance of <see cref="EntityQuery"/> which contains the SQL WHERE clause for which to base the SELECT and paging options.</param>
        /// <returns>A collection of <see cref="Fenvolia.cSupport.Entities.PendingApprovalRequest"/> objects.</returns>
        protected virtual Fenvolia.cSupport.Entities.Collections.PendingApprovalRequestCollection LoadCollection(Fenvolia.cSupport.Entities.LoadSpans.PendingApprovalRequestLoadSpan loadSpan, EntityQuery entityQuery)
        {
            // When there is no query, a 30-second timeout is used. Otherwise the query's
            // SqlTimeout applies.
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
        /// Loads a collection of <see cref="Fenvolia.cSupport.Entities.PendingApprovalRequest"/> objects.
        /// </summary>
        /// <param name="loadSpan">An instance of <see cref="Fenvolia.cSupport.Entities.LoadSpans.PendingApprovalRequestLoadSpan"/> which loads select properties and collections of the entity.</param>
        /// <param name="commandTimeout">The amount of time in seconds to await real-time information from the server.</param>
        /// <param name="entityQuery">An instance of <see cref="EntityQuery"/> which contains the SQL WHERE clause for which to base the SELECT and paging options.</param>
        /// <returns>A collection of <see cref="Fenvolia.cSupport.Entities.PendingApprovalRequest"/> objects.</returns>
        protected virtual Fenvolia.cSupport.Entities.Collections.PendingApprovalRequestCollection LoadCollection(Fenvolia.cSupport.Entities.LoadSpans.PendingApprovalRequestLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
        {
            // Entry point with the single deadlock retry enabled.
            return LoadCollection(loadSpan, entityQuery, commandTimeout, true);
        }

        
        /// <summary>
		/// Loads a collection of <see cref="Fenvolia.cSupport.Entities.PendingApprovalRequest"/> objects.
		/// </summary>
		/// <param name="loadSpan">An instance of <see cref="Fenvolia.cSupport.Entities.LoadSpans.PendingApprovalRequestLoadSpan"/> which loads select properties and collections of the entity.</param>
		/// <param name="commandTimeout">The amount of time in seconds to await real-time information from the server.</param>
		/// <param name="entityQuery">An instance of <see cref="EntityQuery"/> which contains the SQL WHERE clause for which to base the SELECT and paging options.</param>
		/// <returns>A collection of <see cref="Fenvolia.cSupport.Entities.PendingApprovalRequest"/> objects.</returns>
		private Fenvolia.cSupport.Entities.Collections.PendingApprovalRequestCollection LoadCollection(Fenvolia.cSupport.Entities.LoadSpans.PendingApprovalRequestLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout,  bool reTryOnSqlException)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

			System.Data.IDataReader reader = null;
			PendingApprovalRequestCollection pendingApprovalRequestCollection = new PendingApprovalRequestCollection();

			try
			{
                reader = this.GetReader(loadSpan, entityQuery, commandTimeout);
				
                if (reader != null && reader.Read()) 
                {
                    // IsLoading is set only while rows are added. It is not changed when the query
                    // returns no rows, and the collection is then returned empty.
                    pendingApprovalRequestCollection.IsLoading = true;
                    PendingApprovalRequest pendingApprovalRequest;
                    
                    do
                    {
                        pendingApprovalRequest = new PendingApprovalRequest(Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader<int>(reader, "ID", 0), loadSpan);
						pendingApprovalRequestCollection.Add(LoadFromReader(pendingApprovalRequest, reader));
                    } while (reader.Read());
                    
                    pendingApprovalRequestCollection.IsLoading = false;
                }

                return pendingApprovalRequestCollection;
			}
			catch (System.Data.SqlClient.SqlException sqlException)
			{
				// Same single deadlock retry. The whole collection is rebuilt by the recursive
				// call.
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					Fenvolia.LoggingManagement.LoggingManager.Publish(String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, Fenvolia.Exceptions.ExceptionManager.BuildMessage(sqlException)), Fenvolia.LoggingManagement.LogEntryLevel.Warning);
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
        #endregion

	    #region GetCollectionCount(entityQuery)
        
		/// <summary>
		/// Retrieves a count of items that fit the provided filter in the database.
		/// </summary>
		/// <param name="entityQuery">An instance of <see cref="EntityQuery"/> which contains the SQL WHERE clause for which to base the SELECT.</param>
		/// <returns>An integer value representing the number of items that fit the given filter criteria in the database.</returns>
		internal int GetCollectionCount( EntityQuery entityQuery)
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
		/// Retrieves a count of items that fit the provided filter in the database.
		/// </summary>
		/// <param name="entityQuery">An instance of <see cref="EntityQuery"/> which contains the SQL WHERE clause for which to base the SELECT.</param>
		/// <param name="commandTimeout">The amount of time in seconds to await real-time information from the server.</param>
		/// <returns>An integer value representing the number of items that fit the given filter criteria in the database.</returns>
        internal int GetCollectionCount( EntityQuery entityQuery, int commandTimeout)
		{
            // Entry point with the single deadlock retry enabled.
            return GetCollectionCount(entityQuery, commandTimeout, true);
		}


		/// <summary>
		/// Retrieves a count of items that fit the provided filter in the database.
		/// </summary>
		/// <param name="entityQuery">An instance of <see cref="EntityQuery"/> which contains the SQL WHERE clause for which to base the SELECT.</param>
        /// <param name="commandTimeout">The amount of time in seconds to await real-time information from the server.</param>
		/// <returns>An integer value representing the number of items that fit the given filter criteria in the database.</returns>
		private int GetCollectionCount(EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			System.Text.StringBuilder sqlCount = new System.Text.StringBuilder();
			// COUNT ignores paging and sorting. Only the joins and WHERE clause from the query
			// apply.
			sqlCount.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			if (entityQuery != null)
			{
                // Joins must come before the WHERE clause, because the clause may refer to join
                // aliases.
                sqlCount.Append(entityQuery.GetJoinStatement(new EntityQuery.AddJoinsForPropertyNameDelegate(DataDefinitionsBase.AddJoinsForPropertyName)));
				sqlCount.Append(entityQuery.GetResolvedWhereClause(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
			}

            try
            {
			    // SQL Server returns COUNT as int, so unboxing it to int succeeds.
			    return (int) DataAccessService.ExecuteScalar(System.Data.CommandType.Text, sqlCount.ToString(), commandTimeout);
            }
            catch (System.Data.SqlClient.SqlException sqlException)
			{
				// Same single deadlock retry. No parameters are cleared here.
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
                    Fenvolia.LoggingManagement.LoggingManager.Publish(String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, Fenvolia.Exceptions.ExceptionManager.BuildMessage(sqlException)), Fenvolia.LoggingManagement.LogEntryLevel.Warning);
                    return GetCollectionCount(entityQuery, commandTimeout, false);
				}
				else
				{
					throw;
				}
			}
		}
		#endregion

        #region GetReader(loadSpan, entityQuery)

		/// <summary>
		/// Retrieves a reader that represents all items in the database by the provided filter and loaded with the options specified.
		/// </summary>
		/// <param name="loadSpan">An instance of <see cref="Fenvolia.cSupport.Entities.LoadSpans.PendingApprovalRequestLoadSpan"/> which loads select properties and collections of the entity.</param>
		/// <param name="entityQuery">An instance of <see cref="EntityQuery"/> which contains the SQL WHERE clause for which to base the SELECT and paging options.</param>
		/// <returns>An <see cref="System.Data.IDataReader"/> reader that represents all items in the database by the provided filter and loaded with the options specified.</returns>
		protected System.Data.IDataReader GetReader(Fenvolia.cSupport.Entities.LoadSpans.PendingApprovalRequestLoadSpan loadSpan, EntityQuery entityQuery)
		{
            // This overload always uses a 30-second timeout, whatever SqlTimeout the query holds.
            return this.GetReader(loadSpan, entityQuery, 30);
		}

		/// <summary>
		/// Retrieves a reader that represents all items in the database by the provided filter and loaded with the options specified.
		/// </summary>
		/// <param name="loadSpan">An instance of <see cref="Fenvolia.cSupport.Entities.LoadSpans.PendingApprovalRequestLoadSpan"/> which loads select properties and collections of the entity.</param>
		/// <param name="entityQuery">An instance of <see cref="EntityQuery"/> which contains the SQL WHERE clause for which to base the SELECT and paging options.</param>
        /// <param name="commandTimeout">The amount of time in seconds to await real-time information from the server.</param>
		/// <returns>An <see cref="System.Data.IDataReader"/> reader that represents all items in the database by the provided filter and loaded with the options specified.</returns>
		protected System.Data.IDataReader GetReader(Fenvolia.cSupport.Entities.LoadSpans.PendingApprovalRequestLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

            System.Data.IDataReader reader = null;
			string sqlSelect = this.GetSelectStatement(loadSpan, entityQuery);

            // Execute fills reader through the ref argument. The caller owns the reader and must
            // close it.
            DataAccessService.Execute(System.Data.CommandType.Text, sqlSelect, out reader, commandTimeout);

			return reader;
		}
		#endregion

		#region LoadFromReader(pendingApprovalRequest, reader)

        /// <summary>
        /// Populates the properties for <paramref name="pendingApprovalRequest"/> using the <paramref name="reader"/>.
        /// </summary>
        /// <remarks>This method will iterate thru all the dirty (not loaded from the database) properties of <paramref name="pendingApprovalRequest"/> and populate them with the appropriate value from the reader.</remarks>
        /// <param name="pendingApprovalRequest">The <see cref="Fenvolia.cSupport.Entities.PendingApprovalRequest"/> to populate.</param>
        /// <returns>The <see cref="Fenvolia.cSupport.Entities.PendingApprovalRequest"/> with loaded data.</returns>
		protected Fenvolia.cSupport.Entities.PendingApprovalRequest LoadFromReader(Fenvolia.cSupport.Entities.PendingApprovalRequest pendingApprovalRequest, System.Data.IDataReader reader)
        {
            ValidateEntity(pendingApprovalRequest, "pendingApprovalRequest");
			
            // When LoadProperties is false, the entity comes back with only its identifier set.
            if (pendingApprovalRequest.LoadSpan.LoadProperties) 
            {
                // The assignments below are made with the loading status set. The status is reset
                // at the end of this block.
                pendingApprovalRequest.SetLoadingStatus(true);
                
                // A dirty property holds an unsaved local change, so it is never overwritten from
                // the database. GetColumnsToSelect uses the same Load and not-Dirty test. The two
                // must stay in step, or a value would be read from a column that was never
                // selected.
                if (pendingApprovalRequest.LoadSpan.LastReminderDate.Load && pendingApprovalRequest.LoadSpan.LastReminderDate.State != LoadSpanState.Dirty)
                {
                    // Column names here must match the DataDefinitionsBase constants. A NULL value
                    // falls back to the default given as the last argument.
                    pendingApprovalRequest.LastReminderDate = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader<DateTime>(reader, "DT_LAST_REMINDER_SENT", DateTime.MinValue);
                }
                if (pendingApprovalRequest.LoadSpan.RemindersSentCount.Load && pendingApprovalRequest.LoadSpan.RemindersSentCount.State != LoadSpanState.Dirty)
                {
                    pendingApprovalRequest.RemindersSentCount = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader<int>(reader, "REMINDER_COUNT", 0);
                }
                if (pendingApprovalRequest.LoadSpan.ReminderDeliveryMethod.Load && pendingApprovalRequest.LoadSpan.ReminderDeliveryMethod.State != LoadSpanState.Dirty)
                {
                    pendingApprovalRequest.ReminderDeliveryMethod = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader<int>(reader, "REMINDER_DELIVERY_METHOD", 0);
                }
                if (pendingApprovalRequest.LoadSpan.EntityPendingApprovalIdentifier.Load && pendingApprovalRequest.LoadSpan.EntityPendingApprovalIdentifier.State != LoadSpanState.Dirty)
                {
                    pendingApprovalRequest.EntityPendingApprovalIdentifier = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader<int>(reader, "ID_ENTITY_PENDING_APPROVAL", 0);
                }
                if (pendingApprovalRequest.LoadSpan.EntityPendingApprovalType.Load && pendingApprovalRequest.LoadSpan.EntityPendingApprovalType.State != LoadSpanState.Dirty)
                {
                    // The stored integer is cast back to EntityTypes. A NULL value becomes
                    // (EntityTypes)0.
                    pendingApprovalRequest.EntityPendingApprovalType = (EntityTypes) Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader<int>(reader, "TYPE_ENTITY_PENDING_APPROVAL", 0);
                }
                int returnedIdentifier = 0;
                if(pendingApprovalRequest.LoadSpan.ApprovalCycle.Load && pendingApprovalRequest.LoadSpan.ApprovalCycle.State != LoadSpanState.Dirty)
                {
                    returnedIdentifier = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader<int>(reader, "ID_APPROVAL_CYCLE", 0);
                    // A NULL foreign key is read as 0. In that case the relation is replaced by a
                    // blank ApprovalCycle rather than left null.
                    if (returnedIdentifier > 0)
                    {
                        // The existing related instance is kept when it already has the same
                        // identifier, so any data already loaded into it is not thrown away. A new
                        // instance is created only when the key differs.
                        if (returnedIdentifier != pendingApprovalRequest.ApprovalCycle.Identifier)
                        {
                            pendingApprovalRequest.ApprovalCycle = new Fenvolia.cSupport.Entities.ApprovalCycle(returnedIdentifier);
                        }
                    }
                    else
                    {
                        pendingApprovalRequest.ApprovalCycle = new Fenvolia.cSupport.Entities.ApprovalCycle();
                    }
                }
                if(pendingApprovalRequest.LoadSpan.CustomerRecipient.Load && pendingApprovalRequest.LoadSpan.CustomerRecipient.State != LoadSpanState.Dirty)
                {
                    returnedIdentifier = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader<int>(reader, "ID_CUSTOMER_RECIPIENT", 0);
                    // Same rule as ApprovalCycle: 0 (NULL) gives a blank Customer, and an instance
                    // with the same identifier is kept.
                    if (returnedIdentifier > 0)
                    {
                        if (returnedIdentifier != pendingApprovalRequest.CustomerRecipient.Identifier)
                        {
                            pendingApprovalRequest.CustomerRecipient = new Fenvolia.cSupport.Entities.Customer(returnedIdentifier);
                        }
                    }
                    else
                    {
                        pendingApprovalRequest.CustomerRecipient = new Fenvolia.cSupport.Entities.Customer();
                    }
                }
                if(pendingApprovalRequest.LoadSpan.RepRecipient.Load && pendingApprovalRequest.LoadSpan.RepRecipient.State != LoadSpanState.Dirty)
                {
                    returnedIdentifier = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader<int>(reader, "ID_REP_RECIPIENT", 0);
                    // Same rule as ApprovalCycle: 0 (NULL) gives a blank SupportRepresentative,
                    // and an instance with the same identifier is kept.
                    if (returnedIdentifier > 0)
                    {
                        if (returnedIdentifier != pendingApprovalRequest.RepRecipient.Identifier)
                        {
                            pendingApprovalRequest.RepRecipient = new Fenvolia.cSupport.Entities.SupportRepresentative(returnedIdentifier);
                        }
                    }
                    else
                    {
                        pendingApprovalRequest.RepRecipient = new Fenvolia.cSupport.Entities.SupportRepresentative();
                    }
                }

                pendingApprovalRequest.SetLoadingStatus(false);
            }

            return pendingApprovalRequest;
        }
		#endregion

		#region GetSelectStatement(loadSpan, entityQuery)

		/// <summary>
		/// Generates a <see langword="SELECT"/> statement to be used to retrieve all items in the database, loaded with the options specified.
		/// </summary>
		/// <param name="loadSpan">An instance of <see cref="Fenvolia.cSupport.Entities.LoadSpans.PendingApprovalRequestLoadSpan"/> which loads select properties and collections of the entity.</param>
		/// <param name="entityQuery">An instance of <see cref="EntityQuery"/> which contains the SQL WHERE clause for which to base the SELECT and paging options.</param>
		/// <returns>A SQL statement that represents all items in the database by the provided filter and loaded with the options specified.</returns>
		protected string GetSelectStatement(Fenvolia.cSupport.Entities.LoadSpans.PendingApprovalRequestLoadSpan loadSpan, EntityQuery entityQuery)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
			
			System.Text.StringBuilder sqlSelect = new System.Text.StringBuilder("SELECT ");

			// The same column list is used in both the inner and outer SELECT when paging is on.
			string columnsToSelect = GetColumnsToSelect(loadSpan);

			sqlSelect.Append(columnsToSelect);

            if (entityQuery != null && entityQuery.EnablePaging)
            {
                sqlSelect.Append(", ROW_NUMBER() OVER(ORDER BY ");
                // With no sort expression, rows are numbered by ID, so every page still has a
                // defined numbering order.
                if (string.IsNullOrEmpty(entityQuery.SortExpression))
                {
                    sqlSelect.Append(string.Format("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier));
                }
                else
                {
                    sqlSelect.Append(entityQuery.GetResolvedSortExpression(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
                }
                sqlSelect.Append(") as RowNum");
            }

			// The trailing space separates the table name from join text that may follow.
			sqlSelect.AppendFormat(" FROM {0} ", DataDefinitionsBase.Table);

			if (entityQuery != null)
			{
                sqlSelect.Append(entityQuery.GetJoinStatement(new EntityQuery.AddJoinsForPropertyNameDelegate(DataDefinitionsBase.AddJoinsForPropertyName)));
				sqlSelect.Append(entityQuery.GetResolvedWhereClause(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
			}

            // When paging is on, the sort goes into the ROW_NUMBER() OVER clause above and is left
            // out here. SQL Server rejects an ORDER BY inside a derived table unless TOP or
            // similar is also used.
            if (entityQuery != null && !string.IsNullOrEmpty(entityQuery.SortExpression) && !entityQuery.EnablePaging)
            {
                sqlSelect.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
            }

            if (entityQuery != null && entityQuery.EnablePaging)
            {
                // With paging, the statement built so far becomes a derived table. For example,
                // StartRowIndex 0 and MaximumRows 25 with no sort give "SELECT
                // PENDING_APPROVAL_REQUESTS.ID, ... FROM (SELECT PENDING_APPROVAL_REQUESTS.ID,
                // ..., ROW_NUMBER() OVER(ORDER BY PENDING_APPROVAL_REQUESTS.ID) as RowNum FROM
                // PENDING_APPROVAL_REQUESTS <joins><where>) as PENDING_APPROVAL_REQUESTS WHERE
                // RowNum BETWEEN 1 AND 25". The outer SELECT does not return RowNum.
                sqlSelect.Insert(0, string.Format("SELECT {0} FROM (", columnsToSelect));
                // Row numbers start at 1 and StartRowIndex starts at 0, so the page is
                // StartRowIndex + 1 through StartRowIndex + MaximumRows. For example,
                // StartRowIndex 20 and MaximumRows 10 give RowNum BETWEEN 21 AND 30. The derived
                // table takes the main table's name as its alias, so the table-qualified column
                // list from GetColumnsToSelect still resolves in the outer SELECT.
                sqlSelect.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", DataDefinitionsBase.Table, (entityQuery.StartRowIndex + 1).ToString(), (entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
            }
			
			return sqlSelect.ToString();
		}
		#endregion
		
		#region GetColumnsToSelect(loadSpan)

		/// <summary>
		/// Returns a string to be used within a <see langword="SELECT"/> to retrieve properties for <paramref name="loadSpan"/>.
		/// </summary>
		/// <returns>A string to be used within a <see langword="SELECT"/> to retrieve properties for <paramref name="loadSpan"/>.</returns>
		/// <remarks>The columns returned are based on the load options of <paramref name="loadSpan"/>.</remarks>
		protected string GetColumnsToSelect(Fenvolia.cSupport.Entities.LoadSpans.PendingApprovalRequestLoadSpan loadSpan)
        {
			System.Text.StringBuilder columnsToSelect = new System.Text.StringBuilder();
			// ID is always selected first, because every loader reads "ID" to build the entity.
			columnsToSelect.AppendFormat("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);
            
            if (loadSpan.LastReminderDate.Load && loadSpan.LastReminderDate.State != LoadSpanState.Dirty)
            {
                columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.LastReminderDate);
            }

            if (loadSpan.RemindersSentCount.Load && loadSpan.RemindersSentCount.State != LoadSpanState.Dirty)
            {
                columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.RemindersSentCount);
            }

            if (loadSpan.ReminderDeliveryMethod.Load && loadSpan.ReminderDeliveryMethod.State != LoadSpanState.Dirty)
            {
                columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ReminderDeliveryMethod);
            }

            if (loadSpan.EntityPendingApprovalIdentifier.Load && loadSpan.EntityPendingApprovalIdentifier.State != LoadSpanState.Dirty)
            {
                columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.EntityPendingApprovalIdentifier);
            }

            if (loadSpan.EntityPendingApprovalType.Load && loadSpan.EntityPendingApprovalType.State != LoadSpanState.Dirty)
            {
                columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.EntityPendingApprovalType);
            }

            // For related records, only the foreign key column is selected. The related entity is
            // created from that identifier alone, and its own data is not loaded here.
            if (loadSpan.ApprovalCycle.Load && loadSpan.ApprovalCycle.State != LoadSpanState.Dirty)
            {
                columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ApprovalCycleIdentifier);
            }

            if (loadSpan.CustomerRecipient.Load && loadSpan.CustomerRecipient.State != LoadSpanState.Dirty)
            {
                columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.CustomerRecipientIdentifier);
            }

            if (loadSpan.RepRecipient.Load && loadSpan.RepRecipient.State != LoadSpanState.Dirty)
            {
                columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.RepRecipientIdentifier);
            }

			return columnsToSelect.ToString();
        }
		#endregion
        
		#region DataDefinitions

        /// <summary>
        /// Table and column names for PENDING_APPROVAL_REQUESTS. The ColumnInfo names repeat the
        /// string constants, and the literals in LoadFromReader repeat them too, so all three must
        /// be changed together.
        /// </summary>
        internal class DataDefinitionsBase
        {
            #region Constants

            /// <summary>
            /// The table name in the database represented by the PendingApprovalRequest entity.
            /// </summary>
            public const string Table = "PENDING_APPROVAL_REQUESTS";

            public const string Identifier = "ID";

            public const string LastReminderDate = "DT_LAST_REMINDER_SENT";

            public const string RemindersSentCount = "REMINDER_COUNT";

            public const string ReminderDeliveryMethod = "REMINDER_DELIVERY_METHOD";

            public const string EntityPendingApprovalIdentifier = "ID_ENTITY_PENDING_APPROVAL";

            public const string EntityPendingApprovalType = "TYPE_ENTITY_PENDING_APPROVAL";

            public const string ApprovalCycleIdentifier = "ID_APPROVAL_CYCLE";

            public const string CustomerRecipientIdentifier = "ID_CUSTOMER_RECIPIENT";

            public const string RepRecipientIdentifier = "ID_REP_RECIPIENT";

            #endregion

			#region Columns

			/// <summary>
			/// An instance of <see cref="Fenvolia.Data.Access.ColumnInfo"/> for the field named <c>ID</c> in the database.
			/// </summary>
			public static readonly Fenvolia.Data.Access.ColumnInfo IdentifierColumn = new Fenvolia.Data.Access.ColumnInfo("ID", Fenvolia.Data.Access.ParameterType.Int32);

			/// <summary>
			/// An instance of <see cref="Fenvolia.Data.Access.ColumnInfo"/> for the field named <c>DT_LAST_REMINDER_SENT</c> in the database.
			/// </summary>
            public static readonly Fenvolia.Data.Access.ColumnInfo LastReminderDateColumn = new Fenvolia.Data.Access.ColumnInfo("DT_LAST_REMINDER_SENT", Fenvolia.Data.Access.ParameterType.DateTime, 8);
            
			/// <summary>
			/// An instance of <see cref="Fenvolia.Data.Access.ColumnInfo"/> for the field named <c>REMINDER_COUNT</c> in the database.
			/// </summary>
            public static readonly Fenvolia.Data.Access.ColumnInfo RemindersSentCountColumn = new Fenvolia.Data.Access.ColumnInfo("REMINDER_COUNT", Fenvolia.Data.Access.ParameterType.Int32);
            
			/// <summary>
			/// An instance of <see cref="Fenvolia.Data.Access.ColumnInfo"/> for the field named <c>REMINDER_DELIVERY_METHOD</c> in the database.
			/// </summary>
            public static readonly Fenvolia.Data.Access.ColumnInfo ReminderDeliveryMethodColumn = new Fenvolia.Data.Access.ColumnInfo("REMINDER_DELIVERY_METHOD", Fenvolia.Data.Access.ParameterType.Int32);
            
			/// <summary>
			/// An instance of <see cref="Fenvolia.Data.Access.ColumnInfo"/> for the field named <c>ID_ENTITY_PENDING_APPROVAL</c> in the database.
			/// </summary>
            public static readonly Fenvolia.Data.Access.ColumnInfo EntityPendingApprovalIdentifierColumn = new Fenvolia.Data.Access.ColumnInfo("ID_ENTITY_PENDING_APPROVAL", Fenvolia.Data.Access.ParameterType.Int32);
            
			/// <summary>
			/// An instance of <see cref="Fenvolia.Data.Access.ColumnInfo"/> for the field named <c>TYPE_ENTITY_PENDING_APPROVAL</c> in the database.
			/// </summary>
            public static readonly Fenvolia.Data.Access.ColumnInfo EntityPendingApprovalTypeColumn = new Fenvolia.Data.Access.ColumnInfo("TYPE_ENTITY_PENDING_APPROVAL", Fenvolia.Data.Access.ParameterType.Int32);
            
			/// <summary>
			/// An instance of <see cref="Fenvolia.Data.Access.ColumnInfo"/> for the field named <c>ID_APPROVAL_CYCLE</c> in the database.
			/// </summary>
            public static readonly Fenvolia.Data.Access.ColumnInfo ApprovalCycleIdentifierColumn = new Fenvolia.Data.Access.ColumnInfo("ID_APPROVAL_CYCLE", Fenvolia.Data.Access.ParameterType.Int32);
            
			/// <summary>
			/// An instance of <see cref="Fenvolia.Data.Access.ColumnInfo"/> for the field named <c>ID_CUSTOMER_RECIPIENT</c> in the database.
			/// </summary>
            public static readonly Fenvolia.Data.Access.ColumnInfo CustomerRecipientIdentifierColumn = new Fenvolia.Data.Access.ColumnInfo("ID_CUSTOMER_RECIPIENT", Fenvolia.Data.Access.ParameterType.Int32);
            
			/// <summary>
			/// An instance of <see cref="Fenvolia.Data.Access.ColumnInfo"/> for the field named <c>ID_REP_RECIPIENT</c> in the database.
			/// </summary>
            public static readonly Fenvolia.Data.Access.ColumnInfo RepRecipientIdentifierColumn = new Fenvolia.Data.Access.ColumnInfo("ID_REP_RECIPIENT", Fenvolia.Data.Access.ParameterType.Int32);
			#endregion

          	#region ResolvePropertyName
            /// <summary>
            /// Translates a property name, optionally followed by more text such as a sort
            /// direction, into a table-qualified column. A path starting with a relation name is
            /// handed to that relation's provider under its join alias. A null or empty alias means
            /// the main table.
            /// </summary>
            public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
            {
                if (string.IsNullOrEmpty(tableAlias))
                {
                    tableAlias = Table;
                }

                string tableAliasForSearch = tableAlias + ".";

                if (valueContainingPropertyName.StartsWith("ApprovalCycle."))
                {
                    valueContainingPropertyName = valueContainingPropertyName.Replace("ApprovalCycle.", string.Empty);
                    // The alias must be built exactly as in AddJoinsForPropertyName
                    // ("{table}__{foreign key column}"), so the resolved column refers to the
                    // joined table.
                    return Fenvolia.cSupport.Providers.Generated.ApprovalCycleProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "APPROVAL_CYCLES", ApprovalCycleIdentifier));
                }

                else if (valueContainingPropertyName.StartsWith("CustomerRecipient."))
                {
                    valueContainingPropertyName = valueContainingPropertyName.Replace("CustomerRecipient.", string.Empty);
                    return Fenvolia.cSupport.Providers.Generated.CustomerProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "CUSTOMERS", CustomerRecipientIdentifier));
                }

                else if (valueContainingPropertyName.StartsWith("RepRecipient."))
                {
                    valueContainingPropertyName = valueContainingPropertyName.Replace("RepRecipient.", string.Empty);
                    return Fenvolia.cSupport.Providers.Generated.SupportRepresentativeProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "REPS", RepRecipientIdentifier));
                }

                else if (valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier "))
                {
                    // Every occurrence of the property name is replaced by the qualified column,
                    // so a trailing sort direction is kept. For example, "Identifier DESC" becomes
                    // "PENDING_APPROVAL_REQUESTS.ID DESC".
                    return valueContainingPropertyName.Replace("Identifier", tableAliasForSearch + Identifier);
                }

                else if (valueContainingPropertyName.Equals("LastReminderDate") || valueContainingPropertyName.StartsWith("LastReminderDate "))
                {
                    return valueContainingPropertyName.Replace("LastReminderDate", tableAliasForSearch + LastReminderDate);
                }

                else if (valueContainingPropertyName.Equals("RemindersSentCount") || valueContainingPropertyName.StartsWith("RemindersSentCount "))
                {
                    return valueContainingPropertyName.Replace("RemindersSentCount", tableAliasForSearch + RemindersSentCount);
                }

                else if (valueContainingPropertyName.Equals("ReminderDeliveryMethod") || valueContainingPropertyName.StartsWith("ReminderDeliveryMethod "))
                {
                    return valueContainingPropertyName.Replace("ReminderDeliveryMethod", tableAliasForSearch + ReminderDeliveryMethod);
                }

                else if (valueContainingPropertyName.Equals("EntityPendingApprovalIdentifier") || valueContainingPropertyName.StartsWith("EntityPendingApprovalIdentifier "))
                {
                    return valueContainingPropertyName.Replace("EntityPendingApprovalIdentifier", tableAliasForSearch + EntityPendingApprovalIdentifier);
                }

                else if (valueContainingPropertyName.Equals("EntityPendingApprovalType") || valueContainingPropertyName.StartsWith("EntityPendingApprovalType "))
                {
                    return valueContainingPropertyName.Replace("EntityPendingApprovalType", tableAliasForSearch + EntityPendingApprovalType);
                }

                // Names with no matching property or relation path throw rather than being passed
                // into the SQL.
                throw new NotSupportedException(string.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
            }
            #endregion
            
			#region AddJoinsForPropertyName
			/// <summary>
			/// Adds to joins the JOIN clauses needed to reach a property on a related record.
			/// innerJoin chooses INNER or LEFT OUTER. A name without a relation prefix adds
			/// nothing.
			/// </summary>
			public static void AddJoinsForPropertyName(string valueContainingPropertyName, List<string> joins, bool innerJoin, string tableAlias)
			{
                if (string.IsNullOrEmpty(tableAlias))
                {
                    tableAlias = Table;
                }

                if (valueContainingPropertyName.StartsWith("ApprovalCycle."))
				{
                    string joinTableAlias = string.Format("{0}__{1}", "APPROVAL_CYCLES", ApprovalCycleIdentifier);

					// A join is added once per alias, so several sort or filter paths through the
					// same relation share one join. The test checks whether the alias text appears
					// in any join string already collected.
					if (joins.TrueForAll(delegate(string value) { return (!value.Contains(joinTableAlias)); }))
					{
						// For example, with tableAlias defaulted and innerJoin false, this adds "
						// LEFT OUTER JOIN APPROVAL_CYCLES AS APPROVAL_CYCLES__ID_APPROVAL_CYCLE ON
						// PENDING_APPROVAL_REQUESTS.ID_APPROVAL_CYCLE =
						// APPROVAL_CYCLES__ID_APPROVAL_CYCLE.ID". The related table is joined on
						// its ID column.
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", "APPROVAL_CYCLES", joinTableAlias, tableAlias, ApprovalCycleIdentifier, Identifier));
					}

					valueContainingPropertyName = valueContainingPropertyName.Replace("ApprovalCycle.", string.Empty);

					// The rest of the path is passed to the related provider, with the join alias
					// as its table alias. Deeper paths therefore chain their joins from this one.
					Fenvolia.cSupport.Providers.Generated.ApprovalCycleProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}

				if (valueContainingPropertyName.StartsWith("CustomerRecipient."))
				{
                    string joinTableAlias = string.Format("{0}__{1}", "CUSTOMERS", CustomerRecipientIdentifier);

					if (joins.TrueForAll(delegate(string value) { return (!value.Contains(joinTableAlias)); }))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", "CUSTOMERS", joinTableAlias, tableAlias, CustomerRecipientIdentifier, Identifier));
					}

					valueContainingPropertyName = valueContainingPropertyName.Replace("CustomerRecipient.", string.Empty);

					Fenvolia.cSupport.Providers.Generated.CustomerProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}

				if (valueContainingPropertyName.StartsWith("RepRecipient."))
				{
                    string joinTableAlias = string.Format("{0}__{1}", "REPS", RepRecipientIdentifier);

					if (joins.TrueForAll(delegate(string value) { return (!value.Contains(joinTableAlias)); }))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", "REPS", joinTableAlias, tableAlias, RepRecipientIdentifier, Identifier));
					}

					valueContainingPropertyName = valueContainingPropertyName.Replace("RepRecipient.", string.Empty);

					Fenvolia.cSupport.Providers.Generated.SupportRepresentativeProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}

			}
			#endregion
            
        }
		#endregion
    }
}
