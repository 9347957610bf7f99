namespace Fenvolia.cSupport.Providers.Generated
{
	using System;
	using System.Data;
	using System.Collections.Generic;
	using System.Data.SqlClient;
	using System.Text;
	using System.Transactions;
	using Configuration = System.Configuration;

	using Fenvolia.LoggingManagement;
	using Fenvolia.Exceptions;
	using Fenvolia.Data.Access;
	using Fenvolia.cSupport.Entities;
	using Fenvolia.cSupport.Entities.Collections;
	using Fenvolia.cSupport.Entities.Generated;
	using Fenvolia.cSupport.Entities.LoadSpans;


	/// <summary>
	/// Provides basic CRUD functionality for <see cref="Fenvolia.cSupport.Entities.KnowledgeEntry"/> objects.
	/// </summary>
	internal abstract class KnowledgeEntryProviderBase : ProviderBase
	{
		#region Public Methods

		/// <summary>
		/// Retrieves an entity by identifier.
		/// </summary>
		/// <param name="identifier">The <see cref="KnowledgeEntry"/> identifier.</param>
		/// <param name="loadSpan">The <see cref="KnowledgeEntryLoadSpan"/> used to identify the properties to load.</param>
		/// <returns>
		/// A <see cref="KnowledgeEntry"/> instance.
		/// </returns>
		internal virtual KnowledgeEntry Get(int identifier, KnowledgeEntryLoadSpan loadSpan)
		{
			// When no row has this identifier, EntryNotFoundException comes up from Load. A
			// returned entity has always been filled.
			this.ValidateIdentifier(identifier);
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			KnowledgeEntry knowledgeEntry = new KnowledgeEntry(identifier, loadSpan);
			return this.Load(knowledgeEntry);
		}

		/// <summary>
		/// Retrieves an entity by identifier.
		/// </summary>
		/// <param name="knowledgeEntry">The <see cref="KnowledgeEntry"/> object whose properties will be retrieved.</param>
		internal virtual void Fill(KnowledgeEntryBase knowledgeEntry)
		{
			// The returned instance is the same one passed in, so ignoring the result loses
			// nothing.
			this.Load(knowledgeEntry);
		}

		/// <summary>
		/// Inserts a new record for the entity.
		/// </summary>
		/// <param name="knowledgeEntry">The <see cref="KnowledgeEntry"/> to insert.</param>
		internal virtual void Insert(KnowledgeEntry knowledgeEntry)
		{
			this.Insert(knowledgeEntry, true);
		}
		
		/// <summary>
		/// The public Insert passes true. The retry calls back with false, so a second deadlock is
		/// rethrown to the caller.
		/// </summary>
		private void Insert(KnowledgeEntry knowledgeEntry, bool reTryOnSqlException)
		{
			this.ValidateEntity(knowledgeEntry, "knowledgeEntry", false);
			this.ValidateLoadSpan(knowledgeEntry.LoadSpan, "knowledgeEntry.LoadSpan");

			int tempIdentifier = 0;

			try
			{				
				StringBuilder insertStatement = new StringBuilder("INSERT INTO KBASE");
				
				// Only dirty properties become columns. Columns not listed get whatever the table
				// defines for them.
				if (knowledgeEntry.LoadSpan.IsDirty)
				{
					insertStatement.Append(" (");
					StringBuilder valuesClause = new StringBuilder(" VALUES (");
					
					if (knowledgeEntry.LoadSpan.Problem.State == LoadSpanState.Dirty)
					{
						if (knowledgeEntry.Problem == null)
						{
							// A null string is sent as DBNull, because a null parameter value
							// alone would not be sent as SQL NULL.
							DataAccessService.AddParameter("@Problem", DataDefinitionsBase.ProblemColumn, DBNull.Value);
						}
						else
						{				
							DataAccessService.AddParameter("@Problem", DataDefinitionsBase.ProblemColumn, knowledgeEntry.Problem);
						}					

						// Column names are bracketed so that names such as NUMBER and SOURCE are
						// read as identifiers.
						insertStatement.AppendFormat("[{0}],", "PROBLEM");
						valuesClause.Append("@Problem,");
					}
					
					if (knowledgeEntry.LoadSpan.Resolution.State == LoadSpanState.Dirty)
					{
						if (knowledgeEntry.Resolution == null)
						{
							DataAccessService.AddParameter("@Resolution", DataDefinitionsBase.ResolutionColumn, DBNull.Value);
						}
						else
						{				
							DataAccessService.AddParameter("@Resolution", DataDefinitionsBase.ResolutionColumn, knowledgeEntry.Resolution);
						}					

						insertStatement.AppendFormat("[{0}],", "RESOLUTION");
						valuesClause.Append("@Resolution,");
					}
					
					if (knowledgeEntry.LoadSpan.CreatedDate.State == LoadSpanState.Dirty)
					{
						// SQL Server datetime cannot hold DateTime.MinValue, which serves here as
						// the unset marker, so it is stored as NULL. LoadFromReader maps NULL back
						// to MinValue, so the value round-trips.
						if (knowledgeEntry.CreatedDate == DateTime.MinValue)
						{
							DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, DBNull.Value);
						}
						else
						{				
							DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, knowledgeEntry.CreatedDate);
						}					

						insertStatement.AppendFormat("[{0}],", "DT_CREATED");
						valuesClause.Append("@CreatedDate,");
					}
					
					if (knowledgeEntry.LoadSpan.Number.State == LoadSpanState.Dirty)
					{
						if (knowledgeEntry.Number == null)
						{
							DataAccessService.AddParameter("@Number", DataDefinitionsBase.NumberColumn, DBNull.Value);
						}
						else
						{				
							DataAccessService.AddParameter("@Number", DataDefinitionsBase.NumberColumn, knowledgeEntry.Number);
						}					

						insertStatement.AppendFormat("[{0}],", "NUMBER");
						valuesClause.Append("@Number,");
					}
					
					if (knowledgeEntry.LoadSpan.Source.State == LoadSpanState.Dirty)
					{
						if (knowledgeEntry.Source == null)
						{
							DataAccessService.AddParameter("@Source", DataDefinitionsBase.SourceColumn, DBNull.Value);
						}
						else
						{				
							DataAccessService.AddParameter("@Source", DataDefinitionsBase.SourceColumn, knowledgeEntry.Source);
						}					

						insertStatement.AppendFormat("[{0}],", "SOURCE");
						valuesClause.Append("@Source,");
					}
					
					if (knowledgeEntry.LoadSpan.DeclineComment.State == LoadSpanState.Dirty)
					{
						if (knowledgeEntry.DeclineComment == null)
						{
							DataAccessService.AddParameter("@DeclineComment", DataDefinitionsBase.DeclineCommentColumn, DBNull.Value);
						}
						else
						{				
							DataAccessService.AddParameter("@DeclineComment", DataDefinitionsBase.DeclineCommentColumn, knowledgeEntry.DeclineComment);
						}					

						insertStatement.AppendFormat("[{0}],", "DECLINE_COMMENT");
						valuesClause.Append("@DeclineComment,");
					}
					
					if (knowledgeEntry.LoadSpan.ErrorMessage.State == LoadSpanState.Dirty)
					{
						if (knowledgeEntry.ErrorMessage == null)
						{
							DataAccessService.AddParameter("@ErrorMessage", DataDefinitionsBase.ErrorMessageColumn, DBNull.Value);
						}
						else
						{				
							DataAccessService.AddParameter("@ErrorMessage", DataDefinitionsBase.ErrorMessageColumn, knowledgeEntry.ErrorMessage);
						}					

						insertStatement.AppendFormat("[{0}],", "ERROR_MESSAGE");
						valuesClause.Append("@ErrorMessage,");
					}
					
					if (knowledgeEntry.LoadSpan.SolutionSteps.State == LoadSpanState.Dirty)
					{
						if (knowledgeEntry.SolutionSteps == null)
						{
							DataAccessService.AddParameter("@SolutionSteps", DataDefinitionsBase.SolutionStepsColumn, DBNull.Value);
						}
						else
						{				
							DataAccessService.AddParameter("@SolutionSteps", DataDefinitionsBase.SolutionStepsColumn, knowledgeEntry.SolutionSteps);
						}					

						insertStatement.AppendFormat("[{0}],", "SOLUTION_STEPS");
						valuesClause.Append("@SolutionSteps,");
					}
					
					if (knowledgeEntry.LoadSpan.Cause.State == LoadSpanState.Dirty)
					{
						if (knowledgeEntry.Cause == null)
						{
							DataAccessService.AddParameter("@Cause", DataDefinitionsBase.CauseColumn, DBNull.Value);
						}
						else
						{				
							DataAccessService.AddParameter("@Cause", DataDefinitionsBase.CauseColumn, knowledgeEntry.Cause);
						}					

						insertStatement.AppendFormat("[{0}],", "CAUSE");
						valuesClause.Append("@Cause,");
					}
					
					if (knowledgeEntry.LoadSpan.WebLink.State == LoadSpanState.Dirty)
					{
						if (knowledgeEntry.WebLink == null)
						{
							DataAccessService.AddParameter("@WebLink", DataDefinitionsBase.WebLinkColumn, DBNull.Value);
						}
						else
						{				
							DataAccessService.AddParameter("@WebLink", DataDefinitionsBase.WebLinkColumn, knowledgeEntry.WebLink);
						}					

						insertStatement.AppendFormat("[{0}],", "WEBLINK");
						valuesClause.Append("@WebLink,");
					}
					
					if (knowledgeEntry.LoadSpan.IncidentNumber.State == LoadSpanState.Dirty)
					{
						if (knowledgeEntry.IncidentNumber == null)
						{
							DataAccessService.AddParameter("@IncidentNumber", DataDefinitionsBase.IncidentNumberColumn, DBNull.Value);
						}
						else
						{				
							DataAccessService.AddParameter("@IncidentNumber", DataDefinitionsBase.IncidentNumberColumn, knowledgeEntry.IncidentNumber);
						}					

						insertStatement.AppendFormat("[{0}],", "INCIDENT_NUMBER");
						valuesClause.Append("@IncidentNumber,");
					}
					
					if (knowledgeEntry.LoadSpan.ProblemNumber.State == LoadSpanState.Dirty)
					{
						if (knowledgeEntry.ProblemNumber == null)
						{
							DataAccessService.AddParameter("@ProblemNumber", DataDefinitionsBase.ProblemNumberColumn, DBNull.Value);
						}
						else
						{				
							DataAccessService.AddParameter("@ProblemNumber", DataDefinitionsBase.ProblemNumberColumn, knowledgeEntry.ProblemNumber);
						}					

						insertStatement.AppendFormat("[{0}],", "PROBLEM_NUMBER");
						valuesClause.Append("@ProblemNumber,");
					}
					
					if (knowledgeEntry.LoadSpan.ApprovalStatus.State == LoadSpanState.Dirty)
					{
						// The enum is stored as its integer value. There is no NULL branch because
						// an enum field cannot be null.
						DataAccessService.AddParameter("@ApprovalStatus", DataDefinitionsBase.ApprovalStatusColumn, (int)knowledgeEntry.ApprovalStatus);

						insertStatement.AppendFormat("[{0}],", "APPROVAL_STATUS");
						valuesClause.Append("@ApprovalStatus,");
					}
					
					if (knowledgeEntry.LoadSpan.Category.State == LoadSpanState.Dirty)
					{
						// A missing or unsaved category has no database identifier, so the foreign
						// key is stored as NULL. LoadFromReader turns that NULL back into a new
						// Category.
						if (knowledgeEntry.Category == null || knowledgeEntry.Category.IsNew)
						{
							DataAccessService.AddParameter("@CategoryIdentifier", DataDefinitionsBase.CategoryIdentifierColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@CategoryIdentifier", DataDefinitionsBase.CategoryIdentifierColumn, knowledgeEntry.Category.Identifier);
						}

						insertStatement.AppendFormat("[{0}],", "ID_CATEGORY");
						valuesClause.Append("@CategoryIdentifier,");
					}
					
					if (knowledgeEntry.LoadSpan.Author.State == LoadSpanState.Dirty)
					{
						// Same rule as for the category: a missing or unsaved author is written as
						// a NULL foreign key.
						if (knowledgeEntry.Author == null || knowledgeEntry.Author.IsNew)
						{
							DataAccessService.AddParameter("@AuthorIdentifier", DataDefinitionsBase.AuthorIdentifierColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@AuthorIdentifier", DataDefinitionsBase.AuthorIdentifierColumn, knowledgeEntry.Author.Identifier);
						}

						insertStatement.AppendFormat("[{0}],", "ID_AUTHOR");
						valuesClause.Append("@AuthorIdentifier,");
					}
					

					// Each column and each value was appended with a trailing comma. The last one
					// is dropped before the lists are closed.
					insertStatement.Remove(insertStatement.Length - 1, 1);
					
					valuesClause.Remove(valuesClause.Length - 1, 1);
					valuesClause.Append(")");

					insertStatement.Append(")");
					insertStatement.Append(valuesClause.ToString());
				}
				else
				{
					insertStatement.Append(" DEFAULT VALUES");					
				}

				// The output parameter is four bytes, the size of an Int32 identity.
				DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Int32, 4);
				// SCOPE_IDENTITY returns the identity generated in this statement's scope, so
				// identities created by triggers on other tables are not picked up. It runs in the
				// same batch, so one Execute fills the output parameter.
				insertStatement.Append(" SET @identifier = SCOPE_IDENTITY()");
				
				DataAccessService.Execute(CommandType.Text, insertStatement.ToString());
				// The new identifier is read before the finally clears the parameter list that
				// holds it.
				DataAccessService.GetParameterValue("@identifier", out tempIdentifier);
			}
			catch (SqlException ex)
			{
				// Error 1205 is SQL Server's deadlock-victim error. Only that error is retried,
				// and only once, because the retry passes false and any second failure is
				// rethrown.
				if (reTryOnSqlException && ex.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Informational);
					
					// The failed attempt left its parameters in the shared DataAccessService list.
					// Clearing them lets the retry add the same names again without duplicates.
					DataAccessService.ClearParameters();					
					this.Insert(knowledgeEntry, false);
					// Return here so the identifier is not set a second time. The retried call has
					// already set it, while this call's tempIdentifier is still 0.
					return;
				}
				else
				{
					throw;
				}
			}
			finally
			{
				// The parameter list is shared, so it is emptied on every exit. The next statement
				// must start from an empty list.
				DataAccessService.ClearParameters();
			}
			
			// This is reached only after a first attempt that succeeded.
			knowledgeEntry.SetIdentifier(tempIdentifier);
		}
				
		/// <summary>
		/// Updates an existing row using the supplied entity.
		/// </summary>
		/// <param name="knowledgeEntry">The <see cref="KnowledgeEntry"/> to update.</param>
		internal virtual void Update(KnowledgeEntry knowledgeEntry)
		{
			this.Update(knowledgeEntry, true);
		}

		/// <summary>
		/// The public Update passes true. The retry calls back with false, so a second deadlock is
		/// rethrown.
		/// </summary>
		private void Update(KnowledgeEntry knowledgeEntry, bool reTryOnSqlException)
		{
			this.ValidateEntity(knowledgeEntry, "knowledgeEntry");
			this.ValidateLoadSpan(knowledgeEntry.LoadSpan, "knowledgeEntry.LoadSpan");
		
			// When no base property has changed, no statement is sent at all.
			if (!knowledgeEntry.LoadSpan.IsBaseDirty)
			{
				return;
			}
			
			StringBuilder updateStatement = new StringBuilder("UPDATE KBASE SET ");
			
			try
			{
				if (knowledgeEntry.LoadSpan.Problem.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@Problem", DataDefinitionsBase.ProblemColumn, knowledgeEntry.Problem);
					updateStatement.AppendFormat("[{0}]{1}", "PROBLEM", " = @Problem,");
				}
				
				if (knowledgeEntry.LoadSpan.Resolution.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@Resolution", DataDefinitionsBase.ResolutionColumn, knowledgeEntry.Resolution);
					updateStatement.AppendFormat("[{0}]{1}", "RESOLUTION", " = @Resolution,");
				}
				
				if (knowledgeEntry.LoadSpan.CreatedDate.State == LoadSpanState.Dirty)
				{
					// Same mapping as in Insert: MinValue is written as NULL because SQL Server
					// datetime cannot represent it.
					if (knowledgeEntry.CreatedDate == DateTime.MinValue)
					{
						DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, DBNull.Value);
					}
					else
					{				
						DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, knowledgeEntry.CreatedDate);
					}					

					updateStatement.AppendFormat("[{0}]{1}", "DT_CREATED", " = @CreatedDate,");
				}
				
				if (knowledgeEntry.LoadSpan.Number.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@Number", DataDefinitionsBase.NumberColumn, knowledgeEntry.Number);
					updateStatement.AppendFormat("[{0}]{1}", "NUMBER", " = @Number,");
				}
				
				if (knowledgeEntry.LoadSpan.Source.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@Source", DataDefinitionsBase.SourceColumn, knowledgeEntry.Source);
					updateStatement.AppendFormat("[{0}]{1}", "SOURCE", " = @Source,");
				}
				
				if (knowledgeEntry.LoadSpan.DeclineComment.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@DeclineComment", DataDefinitionsBase.DeclineCommentColumn, knowledgeEntry.DeclineComment);
					updateStatement.AppendFormat("[{0}]{1}", "DECLINE_COMMENT", " = @DeclineComment,");
				}
				
				if (knowledgeEntry.LoadSpan.ErrorMessage.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@ErrorMessage", DataDefinitionsBase.ErrorMessageColumn, knowledgeEntry.ErrorMessage);
					updateStatement.AppendFormat("[{0}]{1}", "ERROR_MESSAGE", " = @ErrorMessage,");
				}
				
				if (knowledgeEntry.LoadSpan.SolutionSteps.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@SolutionSteps", DataDefinitionsBase.SolutionStepsColumn, knowledgeEntry.SolutionSteps);
					updateStatement.AppendFormat("[{0}]{1}", "SOLUTION_STEPS", " = @SolutionSteps,");
				}
				
				if (knowledgeEntry.LoadSpan.Cause.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@Cause", DataDefinitionsBase.CauseColumn, knowledgeEntry.Cause);
					updateStatement.AppendFormat("[{0}]{1}", "CAUSE", " = @Cause,");
				}
				
				if (knowledgeEntry.LoadSpan.WebLink.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@WebLink", DataDefinitionsBase.WebLinkColumn, knowledgeEntry.WebLink);
					updateStatement.AppendFormat("[{0}]{1}", "WEBLINK", " = @WebLink,");
				}
				
				if (knowledgeEntry.LoadSpan.IncidentNumber.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@IncidentNumber", DataDefinitionsBase.IncidentNumberColumn, knowledgeEntry.IncidentNumber);
					updateStatement.AppendFormat("[{0}]{1}", "INCIDENT_NUMBER", " = @IncidentNumber,");
				}
				
				if (knowledgeEntry.LoadSpan.ProblemNumber.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@ProblemNumber", DataDefinitionsBase.ProblemNumberColumn, knowledgeEntry.ProblemNumber);
					updateStatement.AppendFormat("[{0}]{1}", "PROBLEM_NUMBER", " = @ProblemNumber,");
				}
				
				if (knowledgeEntry.LoadSpan.ApprovalStatus.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@ApprovalStatus", DataDefinitionsBase.ApprovalStatusColumn, (int)knowledgeEntry.ApprovalStatus);
					updateStatement.AppendFormat("[{0}]{1}", "APPROVAL_STATUS", " = @ApprovalStatus,");
				}
				
				if (knowledgeEntry.LoadSpan.Category.State == LoadSpanState.Dirty)
				{
					// An unsaved category is written as NULL. This check reads IsNew, so it
					// assumes Category is not null.
					if (knowledgeEntry.Category.IsNew)
					{
						DataAccessService.AddParameter("@CategoryIdentifier", DataDefinitionsBase.CategoryIdentifierColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@CategoryIdentifier", DataDefinitionsBase.CategoryIdentifierColumn, knowledgeEntry.Category.Identifier);
					}

					updateStatement.AppendFormat("[{0}]{1}", "ID_CATEGORY", " = @CategoryIdentifier,");
				}
				
				if (knowledgeEntry.LoadSpan.Author.State == LoadSpanState.Dirty)
				{
					if (knowledgeEntry.Author.IsNew)
					{
						DataAccessService.AddParameter("@AuthorIdentifier", DataDefinitionsBase.AuthorIdentifierColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@AuthorIdentifier", DataDefinitionsBase.AuthorIdentifierColumn, knowledgeEntry.Author.Identifier);
					}

					updateStatement.AppendFormat("[{0}]{1}", "ID_AUTHOR", " = @AuthorIdentifier,");
				}
				

				// Drops the trailing comma of the last SET item before the WHERE clause is added.
				updateStatement.Remove(updateStatement.Length - 1, 1);
				updateStatement.Append(" WHERE ID = @identifier");
				// The identifier is bound by name, so adding it after the SET parameters is fine.
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, knowledgeEntry.Identifier);

				DataAccessService.Execute(CommandType.Text, updateStatement.ToString());
			}
			catch (SqlException ex)
			{
				if (reTryOnSqlException && ex.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Informational);

					// Clears the failed attempt's parameters so the retry can add the same names
					// again.
					DataAccessService.ClearParameters();					
					this.Update(knowledgeEntry, false);

				}
				else
				{
					throw;
				}
			}
			finally
			{	
				// The parameter list is shared, so it is emptied on every exit. The next statement
				// must start from an empty list.
				DataAccessService.ClearParameters();
			}
		}

		#endregion
		
		#region Private/Internal Methods

		/// <summary>
		/// Loads the <see cref="KnowledgeEntry" /> from the database.
		/// </summary>
		/// <param name="knowledgeEntry">The <see cref="KnowledgeEntry" /> to load.</param>
		/// <returns>
		/// A <see cref="KnowledgeEntry" /> instance.
		/// </returns>
		protected KnowledgeEntry Load(KnowledgeEntryBase knowledgeEntry)
		{
			this.ValidateEntity(knowledgeEntry, "knowledgeEntry");
	
			EntityQuery query = new EntityQuery();
			query.CustomWhereCondition = string.Format("{0}.{1} = @identifier", "KBASE", "ID");

			try
			{
				// The parameter must stay in place across the retry inside Load(entity, query),
				// which clears nothing itself. It is removed only in the finally below, after
				// every attempt has finished.
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, knowledgeEntry.Identifier);
				return this.Load(knowledgeEntry, query);
			}
			finally
			{
				// Runs after all attempts, so the identifier parameter does not leak into the next
				// statement.
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// Loads the supplied entity using the where clause from an existing EntityQuery object.
		/// </summary>
		/// <param name="knowledgeEntry">The <see cref="KnowledgeEntry"/> object whose properties will be retrieved.</param>
		/// <param name="entityQuery">The <see cref="EntityQuery"/> instance to be used.</param>
		/// <returns></returns>
		protected KnowledgeEntry Load(KnowledgeEntryBase knowledgeEntry, EntityQuery entityQuery)
		{
			return this.Load(knowledgeEntry, entityQuery, true);
		}

		private KnowledgeEntry Load(KnowledgeEntryBase knowledgeEntry, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			this.ValidateEntity(knowledgeEntry, "knowledgeEntry");
			
			IDataReader reader = null;

			try
			{
				reader = this.GetReader(knowledgeEntry.LoadSpan, entityQuery);

				if (reader != null && reader.Read())
				{
					// The cast requires the instance to be a KnowledgeEntry, not merely a
					// KnowledgeEntryBase.
					return this.LoadFromReader((KnowledgeEntry)knowledgeEntry, reader);
				}
				
				// This is reached both for an empty result and for a null reader. The overload
				// taking a load span returns null in that case, whereas this one throws.
				EntryNotFoundException entryNotFoundException = new EntryNotFoundException("No entry was found for the supplied Identifier.");
				entryNotFoundException.AdditionalInformation.Add("Identifier", knowledgeEntry.Identifier.ToString());
				throw entryNotFoundException;
			}
			catch (SqlException ex)
			{
				if (reTryOnSqlException && ex.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Informational);
					
					// Closing here releases the reader before the second attempt runs. This call's
					// finally only runs after the retry returns.
					if (reader != null) { reader.Close(); }
					return this.Load(knowledgeEntry, entityQuery, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{	
				if (reader != null) { reader.Close(); }
			}
		}		

		/// <summary>
		/// Loads an instance of the <see cref="Fenvolia.cSupport.Entities.KnowledgeEntry"/> entity.
		/// </summary>
		/// <param name="loadSpan">The <see cref="KnowledgeEntryLoadSpan"/> used to limit the number of properties to load.</param>
		/// <param name="entityQuery">The <see cref="EntityQuery"/> instance to be used.</param>
		/// <returns>A <see cref="Fenvolia.cSupport.Entities.KnowledgeEntry"/> instance.</returns>
		protected KnowledgeEntry Load(KnowledgeEntryLoadSpan loadSpan, EntityQuery entityQuery)
		{
			return this.Load(loadSpan, entityQuery, true);
		}

		private KnowledgeEntry Load(KnowledgeEntryLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;

			try
			{
				reader = this.GetReader(loadSpan, entityQuery);

				if (reader != null && reader.Read())
				{
					// The entity is built from the row's ID, which GetColumnsToSelect always
					// includes.
					KnowledgeEntry knowledgeEntry = new KnowledgeEntry(DataAccessHelper.GetValueFromReader(reader, "ID", 0), loadSpan);
					return this.LoadFromReader(knowledgeEntry, reader);
				}
				
				// No matching row yields null here rather than an exception.
				return null;
			}
			catch (SqlException ex)
			{
				if (reTryOnSqlException && ex.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Informational);

					// The first reader is closed before the retry opens a new one, so the two are
					// not held at once.
					if (reader != null) { reader.Close(); }
					return this.Load(loadSpan, entityQuery, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{	
				if (reader != null) { reader.Close(); }
			}
		}

		/// <summary>
		/// Loads a collection of <see cref="KnowledgeEntry"/> objects from the database.
		/// </summary>
		/// <param name="loadSpan">The <see cref="KnowledgeEntryLoadSpan"/> used to identifier the properties that will be loaded.</param>
		/// <param name="entityQuery">The <see cref="EntityQuery"/> parameters used to determine which <see cref="KnowledgeEntry"/> objects to load.</param>
		/// <returns>A <see cref="KnowledgeEntryCollection"/> instance.</returns>		
		protected virtual KnowledgeEntryCollection LoadCollection(KnowledgeEntryLoadSpan loadSpan, EntityQuery entityQuery)
		{
			if (entityQuery != null)
			{
				return this.LoadCollection(loadSpan, entityQuery, entityQuery.SqlTimeout);
			}
			else
			{
				// Without a query there is no SqlTimeout to read, so 30 seconds is used.
				return this.LoadCollection(loadSpan, entityQuery, 30);
			}
		}

		/// <summary>
		/// Loads a collection of <see cref="KnowledgeEntry"/> objects from the database.
		/// </summary>
		/// <param name="loadSpan">The <see cref="KnowledgeEntryLoadSpan"/> used to identifier the properties that will be loaded.</param>
		/// <param name="entityQuery">The <see cref="EntityQuery"/> parameters used to determine which <see cref="KnowledgeEntry"/> objects to load.</param>
		/// <param name="commandTimeout">The time in seconds to wait for the command to execute.  Valid values are greater than or equal to 0. 0 indicates no limit, and should be avoided in code as this creates an unending wait on the command execution.</param>
		/// <returns>A <see cref="KnowledgeEntryCollection"/> instance.</returns>		
		protected virtual KnowledgeEntryCollection LoadCollection(KnowledgeEntryLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			return this.LoadCollection(loadSpan, entityQuery, commandTimeout, true);
		}

		private KnowledgeEntryCollection LoadCollection(KnowledgeEntryLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			KnowledgeEntryCollection knowledgeEntries = new KnowledgeEntryCollection();

			try
			{
				reader = this.GetReader(loadSpan, entityQuery, commandTimeout);

				// An empty result returns an empty collection, never null.
				if (reader != null && reader.Read())
				{
					// IsLoading is set only while rows are being added, and only when at least one
					// row exists.
					knowledgeEntries.IsLoading = true;
					KnowledgeEntry knowledgeEntry = null;

					do
					{
						// Every entity in the collection shares this same loadSpan instance.
						knowledgeEntry = new KnowledgeEntry(DataAccessHelper.GetValueFromReader(reader, "ID", 0), loadSpan);
						knowledgeEntries.Add(this.LoadFromReader(knowledgeEntry, reader));
					}
					while (reader.Read());
					
					knowledgeEntries.IsLoading = false;
				}

				return knowledgeEntries;			
			}
			catch (SqlException ex)
			{
				if (reTryOnSqlException && ex.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Informational);

					// The first reader is closed before the second attempt opens its own.
					if (reader != null) { reader.Close(); }
					return this.LoadCollection(loadSpan, entityQuery, commandTimeout, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{	
				if (reader != null) { reader.Close(); }
			}
		}

		internal int GetCollectionCount(EntityQuery entityQuery)
		{
			if (entityQuery != null)
			{
				return this.GetCollectionCount(entityQuery, entityQuery.SqlTimeout);
			}
			else
			{
				// Without a query there is no SqlTimeout to read, so 30 seconds is used.
				return this.GetCollectionCount(entityQuery, 30);
			}
		}

		internal int GetCollectionCount(EntityQuery entityQuery, int commandTimeout)
		{
			return this.GetCollectionCount(entityQuery, commandTimeout, true);
		}

		private int GetCollectionCount(EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			StringBuilder selectStatement = new StringBuilder();
			// The count is built from the same joins and where clause as GetSelectStatement, so it
			// covers the same rows the select can page through.
			selectStatement.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", "KBASE", "ID");

			if (entityQuery != null)
			{
				selectStatement.Append(entityQuery.GetJoinStatement(new EntityQuery.AddJoinsForPropertyNameDelegate(DataDefinitionsBase.AddJoinsForPropertyName)));
				selectStatement.Append(entityQuery.GetResolvedWhereClause(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
			}
			
			try
			{
				// COUNT yields an SQL int, which is what this cast expects.
				return (int)DataAccessService.ExecuteScalar(CommandType.Text, selectStatement.ToString(), commandTimeout);
			}
			catch (SqlException ex)
			{
				if (reTryOnSqlException && ex.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Informational);

					// This method adds no parameters of its own, so it clears nothing before
					// retrying.
					return this.GetCollectionCount(entityQuery, commandTimeout, false);
				}
				else
				{
					throw;
				}
			}
		}

		/// <summary>
		/// Retrieves an <see cref="IDataReader"/> containing the properties defined by the supplied <see cref="KnowledgeEntryLoadSpan"/>.
		/// </summary>
		/// <param name="loadSpan">The <see cref="KnowledgeEntryLoadSpan"/> used to identify the properties to load.</param>
		/// <param name="entityQuery">The <see cref="EntityQuery"/> instance to be used.</param>
		/// <returns>An <see cref="IDataReader"/> instance.</returns>
		protected IDataReader GetReader(KnowledgeEntryLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// This overload always uses 30 seconds. It does not consult entityQuery.SqlTimeout.
			return this.GetReader(loadSpan, entityQuery, 30);
		}

		/// <summary>
		/// Retrieves an <see cref="IDataReader"/> containing the properties defined by the supplied <see cref="KnowledgeEntryLoadSpan"/>.
		/// </summary>
		/// <param name="loadSpan">The <see cref="KnowledgeEntryLoadSpan"/> used to identify the properties to load.</param>
		/// <param name="entityQuery">The <see cref="EntityQuery"/> instance to be used.</param>
		/// <param name="commandTimeout">The time in seconds to wait for the command to execute.  Valid values are greater than or equal to 0. 0 indicates no limit, and should be avoided in code as this creates an unending wait on the command execution.</param>
		/// <returns>An <see cref="IDataReader"/> instance.</returns>
		protected IDataReader GetReader(KnowledgeEntryLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			// The statement runs with the supplied timeout and returns the open reader. The caller
			// must close it.
			this.ValidateLoadSpan(loadSpan, "loadSpan");
			
			IDataReader reader = null;
			string selectStatement = this.GetSelectStatement(loadSpan, entityQuery);
			DataAccessService.Execute(CommandType.Text, selectStatement, out reader, commandTimeout);
			
			return reader;
		}

		/// <summary>
		/// Loads the supplied <see cref="KnowledgeEntry"/> using the supplied <see cref="IDataReader"/>.
		/// </summary>
		/// <param name="knowledgeEntry">The <see cref="KnowledgeEntry"/> object whose properties will be loaded.</param>
		/// <param name="reader">The <see cref="IDataReader"/> containing the values.</param>
		/// <returns>A <see cref="KnowledgeEntry"/> instance.</returns>
		protected KnowledgeEntry LoadFromReader(KnowledgeEntry knowledgeEntry, IDataReader reader)
		{
			this.ValidateEntity(knowledgeEntry, "knowledgeEntry");

			// When the span loads no properties, the entity comes back with only its identifier.
			if (knowledgeEntry.LoadSpan.LoadProperties)
			{
				// The loading status brackets the assignments from the reader. Every property
				// setter below runs while it is set.
				knowledgeEntry.SetLoadingStatus(true);
				
				// A dirty property is skipped so that an unsaved change in memory is not
				// overwritten by the stored value. Each condition in this method must match its
				// counterpart in GetColumnsToSelect, which leaves the same columns out of the
				// select.
				if (knowledgeEntry.LoadSpan.Problem.Load && knowledgeEntry.LoadSpan.Problem.State != LoadSpanState.Dirty)
				{
					knowledgeEntry.Problem = DataAccessHelper.GetValueFromReader(reader, "PROBLEM", string.Empty);
				}
				
				if (knowledgeEntry.LoadSpan.Resolution.Load && knowledgeEntry.LoadSpan.Resolution.State != LoadSpanState.Dirty)
				{
					knowledgeEntry.Resolution = DataAccessHelper.GetValueFromReader(reader, "RESOLUTION", string.Empty);
				}
				
				if (knowledgeEntry.LoadSpan.CreatedDate.Load && knowledgeEntry.LoadSpan.CreatedDate.State != LoadSpanState.Dirty)
				{
					knowledgeEntry.CreatedDate = DataAccessHelper.GetValueFromReader(reader, "DT_CREATED", DateTime.MinValue);
				}
				
				if (knowledgeEntry.LoadSpan.Number.Load && knowledgeEntry.LoadSpan.Number.State != LoadSpanState.Dirty)
				{
					knowledgeEntry.Number = DataAccessHelper.GetValueFromReader(reader, "NUMBER", string.Empty);
				}
				
				if (knowledgeEntry.LoadSpan.Source.Load && knowledgeEntry.LoadSpan.Source.State != LoadSpanState.Dirty)
				{
					knowledgeEntry.Source = DataAccessHelper.GetValueFromReader(reader, "SOURCE", string.Empty);
				}
				
				if (knowledgeEntry.LoadSpan.DeclineComment.Load && knowledgeEntry.LoadSpan.DeclineComment.State != LoadSpanState.Dirty)
				{
					knowledgeEntry.DeclineComment = DataAccessHelper.GetValueFromReader(reader, "DECLINE_COMMENT", string.Empty);
				}
				
				if (knowledgeEntry.LoadSpan.ErrorMessage.Load && knowledgeEntry.LoadSpan.ErrorMessage.State != LoadSpanState.Dirty)
				{
					knowledgeEntry.ErrorMessage = DataAccessHelper.GetValueFromReader(reader, "ERROR_MESSAGE", string.Empty);
				}
				
				if (knowledgeEntry.LoadSpan.SolutionSteps.Load && knowledgeEntry.LoadSpan.SolutionSteps.State != LoadSpanState.Dirty)
				{
					knowledgeEntry.SolutionSteps = DataAccessHelper.GetValueFromReader(reader, "SOLUTION_STEPS", string.Empty);
				}
				
				if (knowledgeEntry.LoadSpan.Cause.Load && knowledgeEntry.LoadSpan.Cause.State != LoadSpanState.Dirty)
				{
					knowledgeEntry.Cause = DataAccessHelper.GetValueFromReader(reader, "CAUSE", string.Empty);
				}
				
				if (knowledgeEntry.LoadSpan.WebLink.Load && knowledgeEntry.LoadSpan.WebLink.State != LoadSpanState.Dirty)
				{
					knowledgeEntry.WebLink = DataAccessHelper.GetValueFromReader(reader, "WEBLINK", string.Empty);
				}
				
				if (knowledgeEntry.LoadSpan.IncidentNumber.Load && knowledgeEntry.LoadSpan.IncidentNumber.State != LoadSpanState.Dirty)
				{
					knowledgeEntry.IncidentNumber = DataAccessHelper.GetValueFromReader(reader, "INCIDENT_NUMBER", string.Empty);
				}
				
				if (knowledgeEntry.LoadSpan.ProblemNumber.Load && knowledgeEntry.LoadSpan.ProblemNumber.State != LoadSpanState.Dirty)
				{
					knowledgeEntry.ProblemNumber = DataAccessHelper.GetValueFromReader(reader, "PROBLEM_NUMBER", string.Empty);
				}
				
				if (knowledgeEntry.LoadSpan.ApprovalStatus.Load && knowledgeEntry.LoadSpan.ApprovalStatus.State != LoadSpanState.Dirty)
				{
					// A NULL status reads as -1 and is cast to the enum, whether or not the enum
					// has a member with that value.
					knowledgeEntry.ApprovalStatus = (KnowledgeApprovalStatusTypes)DataAccessHelper.GetValueFromReader(reader, "APPROVAL_STATUS", -1);
				}
				
				// One variable serves both foreign keys, and each branch overwrites it before use.
				int tempIdentifier = 0;

				if (knowledgeEntry.LoadSpan.Category.Load && knowledgeEntry.LoadSpan.Category.State != LoadSpanState.Dirty)
				{
					tempIdentifier = DataAccessHelper.GetValueFromReader(reader, "ID_CATEGORY", 0);
					
					if (tempIdentifier > 0)
					{
						// An unchanged identifier keeps the existing Category instance and
						// whatever it already holds. The comparison assumes Category is not null
						// at this point.
						if (tempIdentifier != knowledgeEntry.Category.Identifier)
						{
							knowledgeEntry.Category = new Category(tempIdentifier);
						}
					}
					else
					{
						// A NULL or non-positive ID_CATEGORY becomes a new, unsaved Category
						// rather than null. Insert and Update write such a Category back as NULL.
						knowledgeEntry.Category = new Category();
					}
				}
				
				if (knowledgeEntry.LoadSpan.Author.Load && knowledgeEntry.LoadSpan.Author.State != LoadSpanState.Dirty)
				{
					tempIdentifier = DataAccessHelper.GetValueFromReader(reader, "ID_AUTHOR", 0);
					
					if (tempIdentifier > 0)
					{
						// An unchanged identifier keeps the existing author instance. This assumes
						// Author is not null here.
						if (tempIdentifier != knowledgeEntry.Author.Identifier)
						{
							knowledgeEntry.Author = new SupportRepresentative(tempIdentifier);
						}
					}
					else
					{
						// A NULL or non-positive ID_AUTHOR becomes a new, unsaved
						// SupportRepresentative. This mirrors the NULL written for new authors on
						// save.
						knowledgeEntry.Author = new SupportRepresentative();
					}
				}
				
				// The status is cleared only after every selected property, including the related
				// entities, has been assigned.
				knowledgeEntry.SetLoadingStatus(false);
			}
			
			return knowledgeEntry;
		}	

		/// <summary>
		/// Constructs a SQL select statement used to retrieve an <see cref="IDataReader"/>.
		/// </summary>
		/// <param name="loadSpan">The <see cref="KnowledgeEntryLoadSpan"/> used to identify the properties to load.</param>
		/// <param name="entityQuery">The <see cref="EntityQuery"/> instance to be used.</param>
		/// <returns>A string containing a SQL select statement.</returns>
		protected string GetSelectStatement(KnowledgeEntryLoadSpan loadSpan, EntityQuery entityQuery)
		{
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			StringBuilder selectStatement = new StringBuilder("SELECT ");
			string columnsToSelect = this.GetColumnsToSelect(loadSpan);
			selectStatement.Append(columnsToSelect);
			
			// Paging wraps the query in a derived table numbered by ROW_NUMBER. This needs the
			// sort order here, not in a trailing ORDER BY.
			if (entityQuery != null && entityQuery.EnablePaging)
			{
				selectStatement.Append(", ROW_NUMBER() OVER(ORDER BY ");
				
				// ROW_NUMBER needs an ORDER BY, so the identifier column is used when no sort
				// expression is given.
				if (string.IsNullOrEmpty(entityQuery.SortExpression))
				{
					selectStatement.Append(string.Format("{0}.{1}", "KBASE", "ID"));
				}
				else
				{
					selectStatement.Append(entityQuery.GetResolvedSortExpression(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
				}
				
				selectStatement.Append(") as RowNum");
			}
			
			selectStatement.AppendFormat(" FROM {0} ", "KBASE");

			// Joins come before the where clause so that conditions on related properties can use
			// the join aliases.
			if (entityQuery != null)
			{
				selectStatement.Append(entityQuery.GetJoinStatement(new EntityQuery.AddJoinsForPropertyNameDelegate(DataDefinitionsBase.AddJoinsForPropertyName)));
				selectStatement.Append(entityQuery.GetResolvedWhereClause(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
			}

			// When paging, the order goes into the ROW_NUMBER window instead, because SQL Server
			// rejects ORDER BY inside a derived table that has no TOP.
			if (entityQuery != null && !string.IsNullOrEmpty(entityQuery.SortExpression) && !entityQuery.EnablePaging)
			{
				selectStatement.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
			}

			if (entityQuery != null && entityQuery.EnablePaging)
			{
				// The outer query reuses the column list qualified with KBASE. These names resolve
				// because the derived table is aliased KBASE below. RowNum is not in that list, so
				// it does not reach the reader.
				selectStatement.Insert(0, string.Format("SELECT {0} FROM (", columnsToSelect));
				// ROW_NUMBER counts from 1 while StartRowIndex counts from 0. For example,
				// StartRowIndex 20 with MaximumRows 10 selects RowNum 21 through 30.
				selectStatement.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", "KBASE", (entityQuery.StartRowIndex + 1).ToString(), (entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
			}

			return selectStatement.ToString();
		}

		/// <summary>
		/// Gets the formatted columns to select based upon the <paramref name="loadSpan"/> provided.
		/// </summary>
		/// <param name="loadSpan">The <see cref="KnowledgeEntryLoadSpan"/> instance the identified which properties will be loaded.</param>
		/// <returns>The SQL text column list suitable for use in an Select statement.</returns>
		protected string GetColumnsToSelect(KnowledgeEntryLoadSpan loadSpan)
		{
			StringBuilder columnsToSelect = new StringBuilder();
			// The identifier is always selected because the loaders construct each new entity from
			// the ID column.
			columnsToSelect.AppendFormat("{0}.{1}", "KBASE", "ID");
			
			// Each condition here must mirror the one in LoadFromReader, which reads exactly the
			// columns listed here.
			if (loadSpan.Problem.Load && loadSpan.Problem.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", "KBASE", "PROBLEM");
			}
			
			if (loadSpan.Resolution.Load && loadSpan.Resolution.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", "KBASE", "RESOLUTION");
			}
			
			if (loadSpan.CreatedDate.Load && loadSpan.CreatedDate.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", "KBASE", "DT_CREATED");
			}
			
			if (loadSpan.Number.Load && loadSpan.Number.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", "KBASE", "NUMBER");
			}
			
			if (loadSpan.Source.Load && loadSpan.Source.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", "KBASE", "SOURCE");
			}
			
			if (loadSpan.DeclineComment.Load && loadSpan.DeclineComment.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", "KBASE", "DECLINE_COMMENT");
			}
			
			if (loadSpan.ErrorMessage.Load && loadSpan.ErrorMessage.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", "KBASE", "ERROR_MESSAGE");
			}
			
			if (loadSpan.SolutionSteps.Load && loadSpan.SolutionSteps.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", "KBASE", "SOLUTION_STEPS");
			}
			
			if (loadSpan.Cause.Load && loadSpan.Cause.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", "KBASE", "CAUSE");
			}
			
			if (loadSpan.WebLink.Load && loadSpan.WebLink.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", "KBASE", "WEBLINK");
			}
			
			if (loadSpan.IncidentNumber.Load && loadSpan.IncidentNumber.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", "KBASE", "INCIDENT_NUMBER");
			}
			
			if (loadSpan.ProblemNumber.Load && loadSpan.ProblemNumber.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", "KBASE", "PROBLEM_NUMBER");
			}
			
			if (loadSpan.ApprovalStatus.Load && loadSpan.ApprovalStatus.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", "KBASE", "APPROVAL_STATUS");
			}
			
			if (loadSpan.Category.Load && loadSpan.Category.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", "KBASE", "ID_CATEGORY");
			}
			
			if (loadSpan.Author.Load && loadSpan.Author.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", "KBASE", "ID_AUTHOR");
			}
			
			return columnsToSelect.ToString();
		}

		#endregion
		#region Constants

		/// <summary>
		/// Holds the table name, column names and parameter metadata for KBASE. The provider
		/// methods above write the same names as string literals, so renaming a column means
		/// changing both places.
		/// </summary>
		internal class DataDefinitionsBase
		{
			#region Table Name Constant
			/// <summary>
			/// Defines the Table name for the <see cref="KnowledgeEntry" /> entity.
			/// </summary>
			public const string Table = "KBASE";
			#endregion

			#region Column Name Constants
			/// <summary>
			/// Defines the Identifier column name for the <see cref="KnowledgeEntry" /> entity.
			/// </summary>
			public const string Identifier = "ID";

			/// <summary>
			/// Defines the Problem column name for the <see cref="KnowledgeEntry" /> entity.
			/// </summary>
			public const string Problem = "PROBLEM";

			/// <summary>
			/// Defines the Resolution column name for the <see cref="KnowledgeEntry" /> entity.
			/// </summary>
			public const string Resolution = "RESOLUTION";

			/// <summary>
			/// Defines the CreatedDate column name for the <see cref="KnowledgeEntry" /> entity.
			/// </summary>
			public const string CreatedDate = "DT_CREATED";

			/// <summary>
			/// Defines the Number column name for the <see cref="KnowledgeEntry" /> entity.
			/// </summary>
			public const string Number = "NUMBER";

			/// <summary>
			/// Defines the Source column name for the <see cref="KnowledgeEntry" /> entity.
			/// </summary>
			public const string Source = "SOURCE";

			/// <summary>
			/// Defines the DeclineComment column name for the <see cref="KnowledgeEntry" /> entity.
			/// </summary>
			public const string DeclineComment = "DECLINE_COMMENT";

			/// <summary>
			/// Defines the ErrorMessage column name for the <see cref="KnowledgeEntry" /> entity.
			/// </summary>
			public const string ErrorMessage = "ERROR_MESSAGE";

			/// <summary>
			/// Defines the SolutionSteps column name for the <see cref="KnowledgeEntry" /> entity.
			/// </summary>
			public const string SolutionSteps = "SOLUTION_STEPS";

			/// <summary>
			/// Defines the Cause column name for the <see cref="KnowledgeEntry" /> entity.
			/// </summary>
			public const string Cause = "CAUSE";

			/// <summary>
			/// Defines the WebLink column name for the <see cref="KnowledgeEntry" /> entity.
			/// </summary>
			public const string WebLink = "WEBLINK";

			/// <summary>
			/// Defines the IncidentNumber column name for the <see cref="KnowledgeEntry" /> entity.
			/// </summary>
			public const string IncidentNumber = "INCIDENT_NUMBER";

			/// <summary>
			/// Defines the ProblemNumber column name for the <see cref="KnowledgeEntry" /> entity.
			/// </summary>
			public const string ProblemNumber = "PROBLEM_NUMBER";

			/// <summary>
			/// Defines the ApprovalStatus column name for the <see cref="KnowledgeEntry" /> entity.
			/// </summary>
			public const string ApprovalStatus = "APPROVAL_STATUS";

			/// <summary>
			/// Defines the Category column name for the <see cref="KnowledgeEntry" /> entity.
			/// </summary>
			public const string CategoryIdentifier = "ID_CATEGORY";

			/// <summary>
			/// Defines the Author column name for the <see cref="KnowledgeEntry" /> entity.
			/// </summary>
			public const string AuthorIdentifier = "ID_AUTHOR";
			#endregion

			#region Column Info Definitions

			/// <summary>
			/// Defines the Identifier column information for the <see cref="KnowledgeEntry" /> entity.
			/// </summary>
			public static readonly ColumnInfo IdentifierColumn = new ColumnInfo("ID", ParameterType.Int32);

			/// <summary>
			/// Defines the Problem column information for the <see cref="KnowledgeEntry" /> entity.
			/// </summary>
			public static readonly ColumnInfo ProblemColumn = new ColumnInfo("PROBLEM", ParameterType.Text);

			/// <summary>
			/// Defines the Resolution column information for the <see cref="KnowledgeEntry" /> entity.
			/// </summary>
			public static readonly ColumnInfo ResolutionColumn = new ColumnInfo("RESOLUTION", ParameterType.Text);

			/// <summary>
			/// Defines the CreatedDate column information for the <see cref="KnowledgeEntry" /> entity.
			/// </summary>
			public static readonly ColumnInfo CreatedDateColumn = new ColumnInfo("DT_CREATED", ParameterType.DateTime, 8);

			/// <summary>
			/// Defines the Number column information for the <see cref="KnowledgeEntry" /> entity.
			/// </summary>
			public static readonly ColumnInfo NumberColumn = new ColumnInfo("NUMBER", ParameterType.VarChar, 50);

			/// <summary>
			/// Defines the Source column information for the <see cref="KnowledgeEntry" /> entity.
			/// </summary>
			public static readonly ColumnInfo SourceColumn = new ColumnInfo("SOURCE", ParameterType.VarChar, 50);

			/// <summary>
			/// Defines the DeclineComment column information for the <see cref="KnowledgeEntry" /> entity.
			/// </summary>
			public static readonly ColumnInfo DeclineCommentColumn = new ColumnInfo("DECLINE_COMMENT", ParameterType.Text);

			/// <summary>
			/// Defines the ErrorMessage column information for the <see cref="KnowledgeEntry" /> entity.
			/// </summary>
			public static readonly ColumnInfo ErrorMessageColumn = new ColumnInfo("ERROR_MESSAGE", ParameterType.Text);

			/// <summary>
			/// Defines the SolutionSteps column information for the <see cref="KnowledgeEntry" /> entity.
			/// </summary>
			public static readonly ColumnInfo SolutionStepsColumn = new ColumnInfo("SOLUTION_STEPS", ParameterType.Text);

			/// <summary>
			/// Defines the Cause column information for the <see cref="KnowledgeEntry" /> entity.
			/// </summary>
			public static readonly ColumnInfo CauseColumn = new ColumnInfo("CAUSE", ParameterType.Text);

			/// <summary>
			/// Defines the WebLink column information for the <see cref="KnowledgeEntry" /> entity.
			/// </summary>
			public static readonly ColumnInfo WebLinkColumn = new ColumnInfo("WEBLINK", ParameterType.Text);

			/// <summary>
			/// Defines the IncidentNumber column information for the <see cref="KnowledgeEntry" /> entity.
			/// </summary>
			public static readonly ColumnInfo IncidentNumberColumn = new ColumnInfo("INCIDENT_NUMBER", ParameterType.Char, 10);

			/// <summary>
			/// Defines the ProblemNumber column information for the <see cref="KnowledgeEntry" /> entity.
			/// </summary>
			public static readonly ColumnInfo ProblemNumberColumn = new ColumnInfo("PROBLEM_NUMBER", ParameterType.Char, 10);

			/// <summary>
			/// Defines the ApprovalStatus column information for the <see cref="KnowledgeEntry" /> entity.
			/// </summary>
			public static readonly ColumnInfo ApprovalStatusColumn = new ColumnInfo("APPROVAL_STATUS", ParameterType.Int32);

			/// <summary>
			/// Defines the Category column information for the <see cref="KnowledgeEntry" /> entity.
			/// </summary>
			public static readonly ColumnInfo CategoryIdentifierColumn = new ColumnInfo("ID_CATEGORY", ParameterType.Int32);

			/// <summary>
			/// Defines the Author column information for the <see cref="KnowledgeEntry" /> entity.
			/// </summary>
			public static readonly ColumnInfo AuthorIdentifierColumn = new ColumnInfo("ID_AUTHOR", ParameterType.Int32);

			#endregion

			#region ResolveColumnName Method

			/// <summary>
			/// Resolves a PropertyName to its appropriate table and column.
			/// </summary>
			/// <param name="valueContainingPropertyName">A value that contains a reference to a PropertyName.</param>
			/// <param name="tableAlias">The table alias to prefix column names with.</param>
			/// <returns>The resolved reference to the correct table and column.</returns>
			/// <remarks>For all complex types and collections mapping table names are not considered for the table alias.</remarks>			
			public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
			{
				// An empty alias means the entity's own table.
				if (string.IsNullOrEmpty(tableAlias))
				{
					tableAlias = Table;
				}

				string tableColumnPrefix = tableAlias + ".";

				// Paths through Category or Author are handed to the related provider with the
				// alias that AddJoinsForPropertyName gives the joined table. The two aliases must
				// stay identical, or the resolved column will name a table that is not in the
				// query.
				if (valueContainingPropertyName.StartsWith("Category."))
				{
					// Replace removes every occurrence of "Category." in the string, not only the
					// leading one.
					valueContainingPropertyName = valueContainingPropertyName.Replace("Category.", string.Empty);
					return CategoryProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, "CATEGORIES__" + KnowledgeEntryProviderBase.DataDefinitionsBase.CategoryIdentifier);
				}
				else if (valueContainingPropertyName.StartsWith("Author."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("Author.", string.Empty);
					return SupportRepresentativeProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, "REPS__" + KnowledgeEntryProviderBase.DataDefinitionsBase.AuthorIdentifier);
				}
				else if (valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier "))
				{
					// Replace swaps every occurrence, so a trailing term such as " DESC" is kept
					// as it is.
					return valueContainingPropertyName.Replace("Identifier", tableColumnPrefix + KnowledgeEntryProviderBase.DataDefinitionsBase.Identifier);
				}
				else if (valueContainingPropertyName.Equals("Problem") || valueContainingPropertyName.StartsWith("Problem "))
				{
					return valueContainingPropertyName.Replace("Problem", tableColumnPrefix + KnowledgeEntryProviderBase.DataDefinitionsBase.Problem);
				}
				else if (valueContainingPropertyName.Equals("Resolution") || valueContainingPropertyName.StartsWith("Resolution "))
				{
					return valueContainingPropertyName.Replace("Resolution", tableColumnPrefix + KnowledgeEntryProviderBase.DataDefinitionsBase.Resolution);
				}
				else if (valueContainingPropertyName.Equals("CreatedDate") || valueContainingPropertyName.StartsWith("CreatedDate "))
				{
					return valueContainingPropertyName.Replace("CreatedDate", tableColumnPrefix + KnowledgeEntryProviderBase.DataDefinitionsBase.CreatedDate);
				}
				else if (valueContainingPropertyName.Equals("Number") || valueContainingPropertyName.StartsWith("Number "))
				{
					return valueContainingPropertyName.Replace("Number", tableColumnPrefix + KnowledgeEntryProviderBase.DataDefinitionsBase.Number);
				}
				else if (valueContainingPropertyName.Equals("Source") || valueContainingPropertyName.StartsWith("Source "))
				{
					return valueContainingPropertyName.Replace("Source", tableColumnPrefix + KnowledgeEntryProviderBase.DataDefinitionsBase.Source);
				}
				else if (valueContainingPropertyName.Equals("DeclineComment") || valueContainingPropertyName.StartsWith("DeclineComment "))
				{
					return valueContainingPropertyName.Replace("DeclineComment", tableColumnPrefix + KnowledgeEntryProviderBase.DataDefinitionsBase.DeclineComment);
				}
				else if (valueContainingPropertyName.Equals("ErrorMessage") || valueContainingPropertyName.StartsWith("ErrorMessage "))
				{
					return valueContainingPropertyName.Replace("ErrorMessage", tableColumnPrefix + KnowledgeEntryProviderBase.DataDefinitionsBase.ErrorMessage);
				}
				else if (valueContainingPropertyName.Equals("SolutionSteps") || valueContainingPropertyName.StartsWith("SolutionSteps "))
				{
					return valueContainingPropertyName.Replace("SolutionSteps", tableColumnPrefix + KnowledgeEntryProviderBase.DataDefinitionsBase.SolutionSteps);
				}
				else if (valueContainingPropertyName.Equals("Cause") || valueContainingPropertyName.StartsWith("Cause "))
				{
					return valueContainingPropertyName.Replace("Cause", tableColumnPrefix + KnowledgeEntryProviderBase.DataDefinitionsBase.Cause);
				}
				else if (valueContainingPropertyName.Equals("WebLink") || valueContainingPropertyName.StartsWith("WebLink "))
				{
					return valueContainingPropertyName.Replace("WebLink", tableColumnPrefix + KnowledgeEntryProviderBase.DataDefinitionsBase.WebLink);
				}
				else if (valueContainingPropertyName.Equals("IncidentNumber") || valueContainingPropertyName.StartsWith("IncidentNumber "))
				{
					return valueContainingPropertyName.Replace("IncidentNumber", tableColumnPrefix + KnowledgeEntryProviderBase.DataDefinitionsBase.IncidentNumber);
				}
				else if (valueContainingPropertyName.Equals("ProblemNumber") || valueContainingPropertyName.StartsWith("ProblemNumber "))
				{
					return valueContainingPropertyName.Replace("ProblemNumber", tableColumnPrefix + KnowledgeEntryProviderBase.DataDefinitionsBase.ProblemNumber);
				}
				else if (valueContainingPropertyName.Equals("ApprovalStatus") || valueContainingPropertyName.StartsWith("ApprovalStatus "))
				{
					return valueContainingPropertyName.Replace("ApprovalStatus", tableColumnPrefix + KnowledgeEntryProviderBase.DataDefinitionsBase.ApprovalStatus);
				}
				else
				{
					// Category or Author without a nested property, as well as any unknown name,
					// ends here.
					throw new NotSupportedException(string.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
				}
			}

			#endregion

			#region AddJoinsForPropertyName Method
			
			/// <summary>
			/// Adds any join statments required for resolution of a column name.
			/// </summary>
			/// <param name="valueContainingPropertyName">A value that contains a reference to a PropertyName.</param>
			/// <param name="joins">The List&lt;string&gt; instance to append join statements to.</param>
			/// <param name="innerJoin">Set to true for inner joins; otherwise, left outer joins will be used.</param>
			/// <param name="tableAlias">The table alias of the parent table.</param>
			public static void AddJoinsForPropertyName(string valueContainingPropertyName, List<string> joins, bool innerJoin, string tableAlias)
			{
				if (string.IsNullOrEmpty(tableAlias))
				{
					tableAlias = Table;
				}

				// A name without a Category. or Author. prefix needs no join and leaves the list
				// unchanged.
				if (valueContainingPropertyName.StartsWith("Category."))
				{
					string joinTableAlias = "CATEGORIES__" + KnowledgeEntryProviderBase.DataDefinitionsBase.CategoryIdentifier;

					// The join is added only once per alias, even when several properties go
					// through it.
					if (joins.TrueForAll(delegate(string value) { return !value.Contains(joinTableAlias); }))
					{
						// With the default alias this yields " LEFT OUTER JOIN CATEGORIES AS
						// CATEGORIES__ID_CATEGORY ON KBASE.ID_CATEGORY =
						// CATEGORIES__ID_CATEGORY.ID". INNER drops entries that have no matching
						// category.
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}",
							innerJoin ? "INNER" : "LEFT OUTER", "CATEGORIES", joinTableAlias, tableAlias, KnowledgeEntryProviderBase.DataDefinitionsBase.CategoryIdentifier, KnowledgeEntryProviderBase.DataDefinitionsBase.Identifier));
					}

					valueContainingPropertyName = valueContainingPropertyName.Replace("Category.", string.Empty);
					// This recurses with the joined alias as the parent, so deeper paths join from
					// the categories table.
					CategoryProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}
				
				if (valueContainingPropertyName.StartsWith("Author."))
				{
					string joinTableAlias = "REPS__" + KnowledgeEntryProviderBase.DataDefinitionsBase.AuthorIdentifier;

					if (joins.TrueForAll(delegate(string value) { return !value.Contains(joinTableAlias); }))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}",
							innerJoin ? "INNER" : "LEFT OUTER", "REPS", joinTableAlias, tableAlias, KnowledgeEntryProviderBase.DataDefinitionsBase.AuthorIdentifier, KnowledgeEntryProviderBase.DataDefinitionsBase.Identifier));
					}

					valueContainingPropertyName = valueContainingPropertyName.Replace("Author.", string.Empty);
					// This recurses with the joined alias as the parent, so deeper paths join from
					// the representatives table.
					SupportRepresentativeProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}
			}

			#endregion
		}

		#endregion
	}
}
