/*
 * Reads and writes rows of the FAQS table for FrequentlyAskedQuestion entities by building SQL
 * text at run time and running it through DataAccessService. Load spans steer every statement:
 * Insert and Update write only properties marked Dirty, and reads select and copy back only
 * properties set to Load and not Dirty, so GetColumnsToSelect and LoadFromReader must stay in
 * step. Parameters are added to DataAccessService before a statement runs and cleared afterwards,
 * so each operation starts from an empty parameter set. A statement that fails with SQL Server
 * error 1205 (deadlock victim) is run once more with retry turned off, so a second failure
 * propagates. DataDefinitionsBase maps property names to column names and supplies the delegates
 * that resolve sort, where and join text.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using Fenvolia.Data.Access;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.LoggingManagement;
using Fenvolia.Exceptions;

namespace Fenvolia.cSupport.Providers.Generated
{
	/// <summary>
	/// This class is the base class for the FrequentlyAskedQuestionProvider.
	/// </summary>
	internal abstract class FrequentlyAskedQuestionProviderBase : ProviderBase
	{
		#region FrequentlyAskedQuestion Get

		/// <summary>
		/// Gets a FrequentlyAskedQuestion instance that corresponds to the supplied identifier.
		/// </summary>
		/// <param name="identifier">The Identifier of the FrequentlyAskedQuestion to be returned</param>
		/// <param name="loadSpan">This parameter determines the properties that will be loaded on the FrequentlyAskedQuestion instance.</param>
		/// <returns>A FrequentlyAskedQuestion instance or a null reference if the FrequentlyAskedQuestion does not exist</returns>
		internal virtual FrequentlyAskedQuestion Get(Int32 identifier, FrequentlyAskedQuestionLoadSpan loadSpan)
		{
			// Both checks run before any entity is built; the new instance carries the identifier
			// used in Load's WHERE condition and the load span that decides which columns are
			// read.
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");

			FrequentlyAskedQuestion frequentlyAskedQuestion = new FrequentlyAskedQuestion(identifier, loadSpan);
			// Load raises EntryNotFoundException when no row has this identifier, so a missing
			// record reaches the caller as that exception rather than as a null result.
			return this.Load(frequentlyAskedQuestion);
		}

		/// <summary>
		/// Retrieves an existing FrequentlyAskedQuestion by it's identifier and populates the properties on the supplied Entities.Generated.FrequentlyAskedQuestionBase instance.
		/// </summary>
		/// <param name="frequentlyAskedQuestion">The FrequentlyAskedQuestion to be loaded. The Identifier on the supplied instance will be used to retrieve the database record.</param>
		internal virtual void Fill(Fenvolia.cSupport.Entities.Generated.FrequentlyAskedQuestionBase frequentlyAskedQuestion)
		{
			// The returned reference is dropped because LoadFromReader writes the column values
			// into the supplied instance itself, so the caller's object is filled in place.
			Load(frequentlyAskedQuestion);
		}

		#endregion
		
		#region FrequentlyAskedQuestion Insert

		/// <summary>
		/// Inserts a record into the database based on the values in the supplied FrequentlyAskedQuestion instance.
		/// </summary>
		/// <param name="frequentlyAskedQuestion">The entity instance that needs to be persisted.</param>
		internal virtual void Insert(FrequentlyAskedQuestion frequentlyAskedQuestion)
		{
			// The public entry point allows exactly one retry; the private overload passes false
			// on its recursive call, so a second deadlock is rethrown.
			Insert(frequentlyAskedQuestion, true);
		}

		/// <summary>
		/// Inserts a record into the database based on the values in the supplied FrequentlyAskedQuestion instance.
		/// </summary>
		/// <param name="frequentlyAskedQuestion">The entity instance that needs to be persisted.</param>
		/// <param name="reTryOnSqlException">Boolean value indicating if the execution of the statement should be retried wehn a SqlException occurs.</param>
		private void Insert(FrequentlyAskedQuestion frequentlyAskedQuestion, Boolean reTryOnSqlException)
		{
			ValidateEntity(frequentlyAskedQuestion, "frequentlyAskedQuestion", false);
			ValidateLoadSpan(frequentlyAskedQuestion.LoadSpan, "frequentlyAskedQuestion.LoadSpan");

			// Stays 0 unless the statement succeeds and the output parameter is read back after
			// it.
			Int32 newIdentifier = 0;

			try
			{
				// The column list and the VALUES list are built in parallel: each dirty property
				// adds one bracketed column name and one matching parameter name, each with a
				// trailing comma, so both lists keep the same order and count.
				StringBuilder insertStatement = new StringBuilder("INSERT INTO FAQS");
				if (frequentlyAskedQuestion.LoadSpan.IsDirty)
				{
					insertStatement.Append(" (");
					StringBuilder parameterValues = new StringBuilder(" VALUES (");

					if (frequentlyAskedQuestion.LoadSpan.Question.State == LoadSpanState.Dirty)
					{
						// A null string is sent as DBNull, so the column is stored as NULL.
						if (frequentlyAskedQuestion.Question == null)
						{
							DataAccessService.AddParameter("@Question", DataDefinitionsBase.QuestionColumn, System.DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@Question", DataDefinitionsBase.QuestionColumn, frequentlyAskedQuestion.Question);
						}
	
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.Question);
						parameterValues.Append("@Question,");
					}

					if (frequentlyAskedQuestion.LoadSpan.Answer.State == LoadSpanState.Dirty)
					{
						if (frequentlyAskedQuestion.Answer == null)
						{
							DataAccessService.AddParameter("@Answer", DataDefinitionsBase.AnswerColumn, System.DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@Answer", DataDefinitionsBase.AnswerColumn, frequentlyAskedQuestion.Answer);
						}
	
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.Answer);
						parameterValues.Append("@Answer,");
					}

					if (frequentlyAskedQuestion.LoadSpan.DateCreated.State == LoadSpanState.Dirty)
					{
						// DateTime.MinValue stands for no date and is stored as NULL. This mirrors
						// LoadFromReader, which turns a NULL column back into MinValue.
						if (frequentlyAskedQuestion.DateCreated == DateTime.MinValue)
						{
							DataAccessService.AddParameter("@DateCreated", DataDefinitionsBase.DateCreatedColumn, System.DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@DateCreated", DataDefinitionsBase.DateCreatedColumn, frequentlyAskedQuestion.DateCreated);
						}
	
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.DateCreated);
						parameterValues.Append("@DateCreated,");
					}

					if (frequentlyAskedQuestion.LoadSpan.AvailableToReps.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@AvailableToReps", DataDefinitionsBase.AvailableToRepsColumn, frequentlyAskedQuestion.AvailableToReps);
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.AvailableToReps);
						parameterValues.Append("@AvailableToReps,");
					}

					if (frequentlyAskedQuestion.LoadSpan.AvailableToCustomers.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@AvailableToCustomers", DataDefinitionsBase.AvailableToCustomersColumn, frequentlyAskedQuestion.AvailableToCustomers);
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.AvailableToCustomers);
						parameterValues.Append("@AvailableToCustomers,");
					}

					if (frequentlyAskedQuestion.LoadSpan.Position.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@Position", DataDefinitionsBase.PositionColumn, frequentlyAskedQuestion.Position);
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.Position);
						parameterValues.Append("@Position,");
					}

					if (frequentlyAskedQuestion.LoadSpan.Topic.State == LoadSpanState.Dirty)
					{
						// A missing topic, or one not yet saved, has no database identifier to
						// reference, so the foreign key column is written as NULL.
						if (frequentlyAskedQuestion.Topic == null || frequentlyAskedQuestion.Topic.IsNew)
						{
							DataAccessService.AddParameter("@TopicIdentifier", DataDefinitionsBase.TopicIdentifierColumn, System.DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@TopicIdentifier", DataDefinitionsBase.TopicIdentifierColumn, frequentlyAskedQuestion.Topic.Identifier);
						}

						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.TopicIdentifier);
						parameterValues.Append("@TopicIdentifier,");
					}

					// Strips the trailing comma left by the last column. With Question and
					// Position dirty, the text becomes INSERT INTO FAQS ([QUESTION],[POS]) VALUES
					// (@Question,@Position).
					insertStatement.Remove(insertStatement.Length - 1, 1);

					parameterValues.Remove(parameterValues.Length - 1, 1);
					parameterValues.Append(")");

					insertStatement.Append(")");
					insertStatement.Append(parameterValues.ToString());
				}
				else
				{
					// When no property is dirty, the row is created with every column at its
					// database default.
					insertStatement.Append(" DEFAULT VALUES");
				}

				// The output parameter of size 4 receives an Int32. SCOPE_IDENTITY returns the
				// identity generated by this INSERT in the same scope, so identities produced by
				// triggers on other tables are not picked up.
				DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Int32, 4);
				insertStatement.Append(" SET @identifier = SCOPE_IDENTITY()");

				DataAccessService.Execute(CommandType.Text, insertStatement.ToString());
				DataAccessService.GetParameterValue("@identifier", out newIdentifier);
			}
			catch (SqlException sqlException)
			{
				// Only error number 1205, which SQL Server raises for the chosen deadlock victim,
				// is retried, and only on the first attempt. Every other SqlException and every
				// other exception type propagates unchanged.
				if (reTryOnSqlException && sqlException.Number == 1205) // SQL deadlock
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Error);

					// The failed attempt's parameters are cleared so the recursive call, which
					// adds them all again, starts from an empty parameter set.
					DataAccessService.ClearParameters();
					Insert(frequentlyAskedQuestion, false);
					// The inner call has already assigned the new identifier, so this attempt must
					// return before it reaches SetIdentifier with its own value of 0.
					return;
				}
				else
				{
					throw;
				}
			}
			finally
			{
				// Runs on success, on failure and after the retry, so no parameter carries over
				// into the next statement on the shared DataAccessService.
				DataAccessService.ClearParameters();
			}

			// Reached only after a successful attempt in this call; the entity receives the
			// identity value read from the output parameter.
			frequentlyAskedQuestion.SetIdentifier(newIdentifier);
		}

		#endregion

		#region FrequentlyAskedQuestion Update

		/// <summary>
		/// Persists the values in the supplied FrequentlyAskedQuestion instance to the database.
		/// </summary>
		/// <param name="frequentlyAskedQuestion">The entity instance that needs to be persisted.</param>
		internal virtual void Update(FrequentlyAskedQuestion frequentlyAskedQuestion)
		{
			// As with Insert, one retry is allowed on a deadlock.
			Update(frequentlyAskedQuestion, true);
		}

		/// <summary>
		/// Persists the values in the supplied FrequentlyAskedQuestion instance to the database.
		/// </summary>
		/// <param name="frequentlyAskedQuestion">The entity instance that needs to be persisted.</param>
		/// <param name="reTryOnSqlException">Boolean value indicating if the execution of the statement should be retried wehn a SqlException occurs.</param>
		private void Update(FrequentlyAskedQuestion frequentlyAskedQuestion, Boolean reTryOnSqlException)
		{
			ValidateEntity(frequentlyAskedQuestion, "frequentlyAskedQuestion");
			ValidateLoadSpan(frequentlyAskedQuestion.LoadSpan, "frequentlyAskedQuestion.LoadSpan");
			
			// With nothing dirty, the method returns without building a statement or touching the
			// database.
			if (!frequentlyAskedQuestion.LoadSpan.IsBaseDirty)
			{
				return;
			}

			// Each dirty property appends [COLUMN] = @Param followed by a comma, and the last
			// comma is removed before the WHERE clause is added.
			StringBuilder updateStatement = new StringBuilder("UPDATE FAQS SET ");

			try
			{
				if (frequentlyAskedQuestion.LoadSpan.Question.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@Question", DataDefinitionsBase.QuestionColumn, frequentlyAskedQuestion.Question);
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.Question, " = @Question,");
				}

				if (frequentlyAskedQuestion.LoadSpan.Answer.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@Answer", DataDefinitionsBase.AnswerColumn, frequentlyAskedQuestion.Answer);
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.Answer, " = @Answer,");
				}

				if (frequentlyAskedQuestion.LoadSpan.DateCreated.State == LoadSpanState.Dirty)
				{
					// As in Insert, DateTime.MinValue is written as NULL.
					if (frequentlyAskedQuestion.DateCreated == DateTime.MinValue)
					{
						DataAccessService.AddParameter("@DateCreated", DataDefinitionsBase.DateCreatedColumn, System.DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@DateCreated", DataDefinitionsBase.DateCreatedColumn, frequentlyAskedQuestion.DateCreated);
					}

					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.DateCreated, " = @DateCreated,");
				}

				if (frequentlyAskedQuestion.LoadSpan.AvailableToReps.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@AvailableToReps", DataDefinitionsBase.AvailableToRepsColumn, frequentlyAskedQuestion.AvailableToReps);
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.AvailableToReps, " = @AvailableToReps,");
				}

				if (frequentlyAskedQuestion.LoadSpan.AvailableToCustomers.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@AvailableToCustomers", DataDefinitionsBase.AvailableToCustomersColumn, frequentlyAskedQuestion.AvailableToCustomers);
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.AvailableToCustomers, " = @AvailableToCustomers,");
				}

				if (frequentlyAskedQuestion.LoadSpan.Position.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@Position", DataDefinitionsBase.PositionColumn, frequentlyAskedQuestion.Position);
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.Position, " = @Position,");
				}

				if (frequentlyAskedQuestion.LoadSpan.Topic.State == LoadSpanState.Dirty)
				{
					// A topic that is still new has no identifier to reference, so NULL is written
					// for the foreign key.
					if (frequentlyAskedQuestion.Topic.IsNew)
					{
						DataAccessService.AddParameter("@TopicIdentifier", DataDefinitionsBase.TopicIdentifierColumn, System.DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@TopicIdentifier", DataDefinitionsBase.TopicIdentifierColumn, frequentlyAskedQuestion.Topic.Identifier);
					}

					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.TopicIdentifier, " = @TopicIdentifier,");
				}

				// With Answer and Position dirty, the statement becomes UPDATE FAQS SET [ANSWER] =
				// @Answer,[POS] = @Position WHERE ID = @identifier.
				updateStatement.Remove(updateStatement.Length - 1, 1);

				updateStatement.Append(" WHERE ID = @identifier");
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, frequentlyAskedQuestion.Identifier);

				DataAccessService.Execute(CommandType.Text, updateStatement.ToString());
			}
			catch (SqlException sqlException)
			{
				if (reTryOnSqlException && sqlException.Number == 1205) // SQL deadlock
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Error);

					DataAccessService.ClearParameters();
					// There is no return here, unlike in Insert; control passes to finally, which
					// clears the parameters again, and the method ends.
					Update(frequentlyAskedQuestion, false);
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

		#region FrequentlyAskedQuestion Select

		#region By Identifier
		
		/// <summary>
		/// Loads the FrequentlyAskedQuestion instance supplied in the frequentlyAskedQuestion parameter.
		/// </summary>
		/// <returns>Returns the loaded entity; throws an EntryNotFoundException if the entity could not be found.</returns>
		protected FrequentlyAskedQuestion Load(Entities.Generated.FrequentlyAskedQuestionBase frequentlyAskedQuestion)
		{
			// Loads one entity by identifier. The instance supplied is filled and also returned.
			ValidateEntity(frequentlyAskedQuestion, "frequentlyAskedQuestion");

			EntityQuery entityQuery = new EntityQuery();
			// The condition is qualified as FAQS.ID = @identifier, so it stays unambiguous when
			// joins add a topic table alias that has its own ID column.
			entityQuery.CustomWhereCondition = String.Format("{0}.{1} = @identifier", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);
			
			try
			{
				// The parameter is added here and cleared in finally only after the inner Load has
				// read and closed its reader. The inner retry does not clear parameters, so
				// @identifier is still present when the select runs a second time.
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, frequentlyAskedQuestion.Identifier);
				return this.Load(frequentlyAskedQuestion, entityQuery);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		protected FrequentlyAskedQuestion Load(Entities.Generated.FrequentlyAskedQuestionBase frequentlyAskedQuestion, EntityQuery entityQuery)
		{
			// Allows one retry on a deadlock.
			return this.Load(frequentlyAskedQuestion, entityQuery, true);
		}

		private FrequentlyAskedQuestion Load(Entities.Generated.FrequentlyAskedQuestionBase frequentlyAskedQuestion, EntityQuery entityQuery, Boolean reTryOnSqlException)
		{
			ValidateEntity(frequentlyAskedQuestion, "frequentlyAskedQuestion");

			IDataReader reader = null;

			try
			{
				reader = GetReader(frequentlyAskedQuestion.LoadSpan, entityQuery);
				// Only the first row is used; if the reader is null or has no rows, the entity is
				// reported as not found.
				if (reader != null && reader.Read())
				{
					// The base-typed instance is cast to FrequentlyAskedQuestion and filled in
					// place, so it must be of that runtime type or the cast throws
					// InvalidCastException.
					return this.LoadFromReader((FrequentlyAskedQuestion)frequentlyAskedQuestion, reader);
				}

				EntryNotFoundException entryNotFoundException = new EntryNotFoundException("No entry was found for the supplied Identifier.");
				// The identifier is attached to the exception's additional information so the
				// missing key travels with the error.
				entryNotFoundException.AdditionalInformation.Add("Identifier", frequentlyAskedQuestion.Identifier.ToString());
				throw entryNotFoundException;
			}
			catch (SqlException sqlException)
			{
				if (reTryOnSqlException && sqlException.Number == 1205) // SQL deadlock
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Error);
					// The reader from the failed attempt is closed before the retry opens a new
					// one on the same service.
					if (reader != null)
					{
						reader.Close();
					}

					return this.Load(frequentlyAskedQuestion, entityQuery, false);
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

		#region By Multiple
		
		/// <summary>
		/// Runs any query and returns the first matching entity, built from the row's ID column.
		/// Unlike the identifier overload, it returns null when there is no row.
		/// </summary>
		protected FrequentlyAskedQuestion Load(FrequentlyAskedQuestionLoadSpan loadSpan, EntityQuery entityQuery)
		{
			return this.Load(loadSpan, entityQuery, true);
		}

		private FrequentlyAskedQuestion Load(FrequentlyAskedQuestionLoadSpan loadSpan, EntityQuery entityQuery, Boolean reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;

			try
			{
				reader = GetReader(loadSpan, entityQuery);
				if (reader != null && reader.Read())
				{
					// The ID column is read with a default of 0, and that value becomes the new
					// entity's identifier before the other columns are copied.
					FrequentlyAskedQuestion frequentlyAskedQuestion = new FrequentlyAskedQuestion(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan);
					return this.LoadFromReader(frequentlyAskedQuestion, reader);
				}

				return null;
			}
			catch (SqlException sqlException)
			{
				if (reTryOnSqlException && sqlException.Number == 1205) // SQL deadlock
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Error);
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
		#endregion

		#region LoadCollection

		/// <summary>
		/// A null query falls back to a timeout of 30; otherwise the query's own SqlTimeout is
		/// passed on.
		/// </summary>
		protected virtual FrequentlyAskedQuestionCollection LoadCollection(Fenvolia.cSupport.Entities.LoadSpans.FrequentlyAskedQuestionLoadSpan loadSpan, EntityQuery entityQuery)
		{
			if (entityQuery != null)
			{
				return LoadCollection(loadSpan, entityQuery, entityQuery.SqlTimeout);
			}
			else
			{			
				return LoadCollection(loadSpan, entityQuery, 30);
			}
		}

		protected virtual FrequentlyAskedQuestionCollection LoadCollection(Fenvolia.cSupport.Entities.LoadSpans.FrequentlyAskedQuestionLoadSpan loadSpan, EntityQuery entityQuery, Int32 commandTimeout)
		{
			return LoadCollection(loadSpan, entityQuery, commandTimeout, true);
		}

		private FrequentlyAskedQuestionCollection LoadCollection(Fenvolia.cSupport.Entities.LoadSpans.FrequentlyAskedQuestionLoadSpan loadSpan, EntityQuery entityQuery, Int32 commandTimeout, Boolean reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
			
			IDataReader reader = null;
			// Created before the query runs, so an empty result returns an empty collection and
			// never null.
			FrequentlyAskedQuestionCollection eCollection = new FrequentlyAskedQuestionCollection();
		
			try
			{
                reader = GetReader(loadSpan, entityQuery, commandTimeout);
				if (reader != null && reader.Read())
				{
					// IsLoading is set while rows are added and reset after the last one is in.
					eCollection.IsLoading = true;
					FrequentlyAskedQuestion frequentlyAskedQuestion = null;
				
					// A do-while is used because the first Read already placed the reader on row
					// one; a plain while loop would skip that row.
					do 
                    {
						frequentlyAskedQuestion = new FrequentlyAskedQuestion(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan);
						eCollection.Add(this.LoadFromReader(frequentlyAskedQuestion, reader));
					} while (reader.Read());
				
					eCollection.IsLoading = false;
				}

				return eCollection;
			}
			catch (SqlException sqlException)
			{
				if (reTryOnSqlException && sqlException.Number == 1205) // SQL deadlock
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Error);
					if (reader != null)
					{
						reader.Close();
					}

					// The retry builds a fresh collection, so rows added before the deadlock are
					// not added twice.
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
		#endregion

		#region GetCollectionCount

		/// <summary>
		/// As in LoadCollection, a null query uses a timeout of 30.
		/// </summary>
		internal Int32 GetCollectionCount(EntityQuery entityQuery)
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

		internal Int32 GetCollectionCount(EntityQuery entityQuery, Int32 commandTimeout)
		{
			return GetCollectionCount(entityQuery, commandTimeout, true);
		}
	
		private Int32 GetCollectionCount(EntityQuery entityQuery, Int32 commandTimeout, Boolean reTryOnSqlException)
		{
			StringBuilder selectStatement = new StringBuilder();

			// The count uses the same join and where text that GetSelectStatement uses, but it
			// ignores paging, so it counts every row the filter matches rather than one page.
			selectStatement.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", "FAQS", "ID");

			if (entityQuery != null)
			{
				selectStatement.Append(entityQuery.GetJoinStatement(DataDefinitionsBase.AddJoinsForPropertyName));
				selectStatement.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
			}

			try
			{
				// The single scalar from COUNT is unboxed to Int32.
				return (Int32)DataAccessService.ExecuteScalar(CommandType.Text, selectStatement.ToString(), commandTimeout);
			}
			catch (SqlException sqlException)
			{
				if (reTryOnSqlException && sqlException.Number == 1205) // SQL deadlock
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Error);
					// No parameters are bound here, so the retry needs no clearing before it runs.
					return this.GetCollectionCount(entityQuery, commandTimeout, false);
				}
				else
				{
					throw;
				}
			}
		}
		#endregion

		#region GetReader
		
		protected IDataReader GetReader(FrequentlyAskedQuestionLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// Uses a fixed timeout of 30 for callers that do not pass one.
			return GetReader(loadSpan, entityQuery, 30);
		}

		protected IDataReader GetReader(FrequentlyAskedQuestionLoadSpan loadSpan, EntityQuery entityQuery, Int32 commandTimeout)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;

            string selectStatement = GetSelectStatement(loadSpan, entityQuery);
			
			// The reader is returned open; every caller in this class closes it in a finally
			// block.
			DataAccessService.Execute(CommandType.Text, selectStatement, out reader, commandTimeout);

			return reader;
		}
		
		#endregion

		#region LoadFromReader
		
		protected FrequentlyAskedQuestion LoadFromReader(FrequentlyAskedQuestion frequentlyAskedQuestion, IDataReader reader)
		{
			ValidateEntity(frequentlyAskedQuestion, "frequentlyAskedQuestion");
			
			// When LoadProperties is false, the entity is returned untouched and keeps only what
			// it was built with.
			if (frequentlyAskedQuestion.LoadSpan.LoadProperties)
			{
				// The property assignments below are bracketed by SetLoadingStatus(true) and
				// SetLoadingStatus(false).
				frequentlyAskedQuestion.SetLoadingStatus(true);

				// A property is read only if the span asks for it and it is not Dirty.
				// GetColumnsToSelect applies the same test, so every column read here was
				// selected, and unsaved edits are not overwritten.
				if (frequentlyAskedQuestion.LoadSpan.Question.Load && frequentlyAskedQuestion.LoadSpan.Question.State != LoadSpanState.Dirty)
				{
					// NULL columns fall back to the defaults given: empty string,
					// DateTime.MinValue, false or 0.
					frequentlyAskedQuestion.Question = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Question, string.Empty);
				}
	
				if (frequentlyAskedQuestion.LoadSpan.Answer.Load && frequentlyAskedQuestion.LoadSpan.Answer.State != LoadSpanState.Dirty)
				{
					frequentlyAskedQuestion.Answer = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Answer, string.Empty);
				}
	
				if (frequentlyAskedQuestion.LoadSpan.DateCreated.Load && frequentlyAskedQuestion.LoadSpan.DateCreated.State != LoadSpanState.Dirty)
				{
					frequentlyAskedQuestion.DateCreated = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.DateCreated, DateTime.MinValue);
				}
	
				if (frequentlyAskedQuestion.LoadSpan.AvailableToReps.Load && frequentlyAskedQuestion.LoadSpan.AvailableToReps.State != LoadSpanState.Dirty)
				{
					frequentlyAskedQuestion.AvailableToReps = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.AvailableToReps, false);
				}
	
				if (frequentlyAskedQuestion.LoadSpan.AvailableToCustomers.Load && frequentlyAskedQuestion.LoadSpan.AvailableToCustomers.State != LoadSpanState.Dirty)
				{
					frequentlyAskedQuestion.AvailableToCustomers = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.AvailableToCustomers, false);
				}
	
				if (frequentlyAskedQuestion.LoadSpan.Position.Load && frequentlyAskedQuestion.LoadSpan.Position.State != LoadSpanState.Dirty)
				{
					frequentlyAskedQuestion.Position = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Position, (short)0);
				}
	
				Int32 topicIdentifier = 0;
				if (frequentlyAskedQuestion.LoadSpan.Topic.Load && frequentlyAskedQuestion.LoadSpan.Topic.State != LoadSpanState.Dirty)
				{
					topicIdentifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.TopicIdentifier, 0);
					// If the row holds 7 and the current topic has 3, a new
					// FrequentlyAskedQuestionTopic(7) replaces it. If the current topic already
					// has 7, it is kept as is. A value of 0 or less, including NULL read as 0,
					// gives an empty new topic.
					if (topicIdentifier > 0)
					{
						if (topicIdentifier != frequentlyAskedQuestion.Topic.Identifier)
						{
							frequentlyAskedQuestion.Topic = new FrequentlyAskedQuestionTopic(topicIdentifier);
						}
					}
					else
					{
						frequentlyAskedQuestion.Topic = new FrequentlyAskedQuestionTopic();
					}
				}
	
				frequentlyAskedQuestion.SetLoadingStatus(false);
			}
			
			return frequentlyAskedQuestion;
		}
		
		#endregion
		
		#region GetSelectStatement

		protected string GetSelectStatement(FrequentlyAskedQuestionLoadSpan loadSpan, EntityQuery entityQuery)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			StringBuilder selectStatement = new StringBuilder("SELECT ");

			// The column list is kept in a variable because paging reuses it for the outer SELECT.
			String columnNames = GetColumnsToSelect(loadSpan);
			selectStatement.Append(columnNames);

			// With paging, a ROW_NUMBER column is added, ordered by the sort expression or, when
			// none is given, by FAQS.ID.
			if (entityQuery != null && entityQuery.EnablePaging)
			{
				selectStatement.Append(", ROW_NUMBER() OVER(ORDER BY ");

				if (String.IsNullOrEmpty(entityQuery.SortExpression))
				{
					selectStatement.Append(String.Format("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier));
				}
				else
				{
					selectStatement.Append(entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
				}

				selectStatement.Append(") as RowNum");
			}			

			selectStatement.AppendFormat(" FROM {0} ", DataDefinitionsBase.Table);

			if (entityQuery != null)
			{
				selectStatement.Append(entityQuery.GetJoinStatement(DataDefinitionsBase.AddJoinsForPropertyName));
				selectStatement.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
			}

			// ORDER BY is appended only without paging; with paging, the order lives in the OVER
			// clause and the outer query sorts by RowNum.
			if (entityQuery != null && !String.IsNullOrEmpty(entityQuery.SortExpression) && !entityQuery.EnablePaging)
			{
				selectStatement.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
			}

			if (entityQuery != null && entityQuery.EnablePaging)
			{
				// The inner select becomes a derived table aliased FAQS, so the FAQS-qualified
				// names in columnNames resolve against it. For example, StartRowIndex 20 and
				// MaximumRows 10 keep rows 21 through 30, because StartRowIndex counts from zero
				// and RowNum from one.
				selectStatement.Insert(0, String.Format("SELECT {0} FROM (", columnNames));
				selectStatement.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", DataDefinitionsBase.Table, (entityQuery.StartRowIndex + 1).ToString(), (entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
			}

			return selectStatement.ToString(); 
		}
		
		protected string GetColumnsToSelect(FrequentlyAskedQuestionLoadSpan loadSpan)
		{
			StringBuilder columnNames = new StringBuilder();

			// The identifier column is always selected first because every loader reads ID to
			// build or key the entity; the other columns follow only when requested and not dirty.
			columnNames.AppendFormat("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);
			
			if (loadSpan.Question.Load && loadSpan.Question.State != LoadSpanState.Dirty)
			{
				columnNames.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Question);
			}

			if (loadSpan.Answer.Load && loadSpan.Answer.State != LoadSpanState.Dirty)
			{
				columnNames.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Answer);
			}

			if (loadSpan.DateCreated.Load && loadSpan.DateCreated.State != LoadSpanState.Dirty)
			{
				columnNames.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.DateCreated);
			}

			if (loadSpan.AvailableToReps.Load && loadSpan.AvailableToReps.State != LoadSpanState.Dirty)
			{
				columnNames.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.AvailableToReps);
			}

			if (loadSpan.AvailableToCustomers.Load && loadSpan.AvailableToCustomers.State != LoadSpanState.Dirty)
			{
				columnNames.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.AvailableToCustomers);
			}

			if (loadSpan.Position.Load && loadSpan.Position.State != LoadSpanState.Dirty)
			{
				columnNames.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Position);
			}

			if (loadSpan.Topic.Load && loadSpan.Topic.State != LoadSpanState.Dirty)
			{
				columnNames.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.TopicIdentifier);
			}

			return columnNames.ToString();
		}
		#endregion

		
		
		#region GetDuplicateEntity
		
		internal virtual FrequentlyAskedQuestion GetDuplicateEntity(FrequentlyAskedQuestion frequentlyAskedQuestion, FrequentlyAskedQuestionLoadSpan loadSpan)
		{
			// Looks for another FAQS row whose question text matches this entity's question,
			// ignoring case, and returns it loaded with the given span.
			ValidateEntity(frequentlyAskedQuestion, "frequentlyAskedQuestion", false);
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			
			// The WHERE text excludes the row with the entity's own identifier, so an existing
			// record does not match itself.
			StringBuilder whereClause = new StringBuilder();
			whereClause.Append(DataDefinitionsBase.Identifier);
			whereClause.Append(" != @identifier ");

			try
			{
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, frequentlyAskedQuestion.Identifier);
				DataAccessService.AddParameter("@Question", DataDefinitionsBase.QuestionColumn, frequentlyAskedQuestion.Question);
				// LOWER on both sides makes the comparison case-insensitive, so "How do I" and
				// "how do i" count as the same question.
				whereClause.Append(" AND LOWER(");
				whereClause.AppendFormat("[{0}]", DataDefinitionsBase.Question);
				whereClause.Append(") = LOWER(@Question)");

				EntityQuery entityQuery = new EntityQuery();
				entityQuery.CustomWhereCondition = whereClause.ToString();
				
				reader = GetReader(loadSpan, entityQuery);
				// Only the first matching row is returned, and null means no other row has the
				// same question text. This method has no deadlock retry.
				if (reader != null && reader.Read())
				{
					FrequentlyAskedQuestion duplicateEntity = new FrequentlyAskedQuestion(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan);
					return this.LoadFromReader(duplicateEntity, reader);
				}

				return null;
			}
			finally
			{
				// Parameters are cleared and the reader is closed whether or not a duplicate was
				// found, and also when the query throws.
				DataAccessService.ClearParameters();

				if (reader != null)
				{
					reader.Close();
				}
			}
		}
		#endregion

		#endregion
		

		#region DataDefinitionsBase

		/// <summary>
		/// Maps entity properties to FAQS column names and holds ColumnInfo values that pair each
		/// column with the ParameterType used when AddParameter binds a value.
		/// </summary>
		internal class DataDefinitionsBase
		{
			#region Table
			
			public const String Table = "FAQS";
			
			#endregion
			
			#region Identifier 
			public const String Identifier = "ID";
			public static readonly ColumnInfo IdentifierColumn = new ColumnInfo(DataDefinitionsBase.Identifier, ParameterType.Int32);

			#endregion
			
			#region Question 
			public const String Question = "QUESTION";
			public static readonly ColumnInfo QuestionColumn = new ColumnInfo(DataDefinitionsBase.Question, ParameterType.String);

			#endregion
			
			#region Answer 
			public const String Answer = "ANSWER";
			public static readonly ColumnInfo AnswerColumn = new ColumnInfo(DataDefinitionsBase.Answer, ParameterType.String);

			#endregion
			
			#region DateCreated 
			public const String DateCreated = "DT_CREATED";
			public static readonly ColumnInfo DateCreatedColumn = new ColumnInfo(DataDefinitionsBase.DateCreated, ParameterType.DateTime, 4);

			#endregion
			
			#region AvailableToReps 
			public const String AvailableToReps = "AVAILABLE_TO_REPS";
			public static readonly ColumnInfo AvailableToRepsColumn = new ColumnInfo(DataDefinitionsBase.AvailableToReps, ParameterType.Bit, 1);

			#endregion
			
			#region AvailableToCustomers 
			public const String AvailableToCustomers = "AVAILABLE_TO_CUSTOMERS";
			public static readonly ColumnInfo AvailableToCustomersColumn = new ColumnInfo(DataDefinitionsBase.AvailableToCustomers, ParameterType.Bit, 1);

			#endregion
			
			#region Position 
			public const String Position = "POS";
			public static readonly ColumnInfo PositionColumn = new ColumnInfo(DataDefinitionsBase.Position, ParameterType.Int16);

			#endregion
			
			#region TopicIdentifier 
			public const String TopicIdentifier = "ID_FAQ_TOPIC";
			public static readonly ColumnInfo TopicIdentifierColumn = new ColumnInfo(DataDefinitionsBase.TopicIdentifier, ParameterType.Int32);
			#endregion
			
			#region ResolvePropertyNameDelegate

			/// <summary>
			/// Turns a property name, optionally followed by text such as a sort direction, into a
			/// qualified column name. For example, "Position DESC" with no alias becomes "FAQS.POS
			/// DESC". Any text that does not start with a known name throws NotSupportedException.
			/// </summary>
			public static String ResolvePropertyName(String valueContainingPropertyName, String tableAlias)
			{
				if (String.IsNullOrEmpty(tableAlias))
				{
					tableAlias = Table;
				}

				String columnAliasPrefix = tableAlias + ".";

				//nested model: table -> table alias
                if (valueContainingPropertyName.StartsWith("Topic."))
				{
					// Names under Topic. have the prefix removed and are resolved by the topic
					// provider against the join alias, formed as the topic table name, two
					// underscores and ID_FAQ_TOPIC. AddJoinsForPropertyName must build the same
					// alias.
					valueContainingPropertyName = valueContainingPropertyName.Replace("Topic.", String.Empty);
					
					return FrequentlyAskedQuestionTopicProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, String.Format("{0}__{1}", FrequentlyAskedQuestionTopicProviderBase.DataDefinitionsBase.Table, DataDefinitionsBase.TopicIdentifier));
				}
				// The Equals test, or StartsWith with a trailing space, keeps a name such as
				// "PositionX" from matching. Replace then rewrites every occurrence of the
				// property name in the string, not only the first.
				if (valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier "))
				{
					return valueContainingPropertyName.Replace("Identifier", columnAliasPrefix + DataDefinitionsBase.Identifier);
				}
				if (valueContainingPropertyName.Equals("Question") || valueContainingPropertyName.StartsWith("Question "))
				{
					return valueContainingPropertyName.Replace("Question", columnAliasPrefix + DataDefinitionsBase.Question);
				}
				if (valueContainingPropertyName.Equals("Answer") || valueContainingPropertyName.StartsWith("Answer "))
				{
					return valueContainingPropertyName.Replace("Answer", columnAliasPrefix + DataDefinitionsBase.Answer);
				}
				if (valueContainingPropertyName.Equals("DateCreated") || valueContainingPropertyName.StartsWith("DateCreated "))
				{
					return valueContainingPropertyName.Replace("DateCreated", columnAliasPrefix + DataDefinitionsBase.DateCreated);
				}
				if (valueContainingPropertyName.Equals("AvailableToReps") || valueContainingPropertyName.StartsWith("AvailableToReps "))
				{
					return valueContainingPropertyName.Replace("AvailableToReps", columnAliasPrefix + DataDefinitionsBase.AvailableToReps);
				}
				if (valueContainingPropertyName.Equals("AvailableToCustomers") || valueContainingPropertyName.StartsWith("AvailableToCustomers "))
				{
					return valueContainingPropertyName.Replace("AvailableToCustomers", columnAliasPrefix + DataDefinitionsBase.AvailableToCustomers);
				}
				if (valueContainingPropertyName.Equals("Position") || valueContainingPropertyName.StartsWith("Position "))
				{
					return valueContainingPropertyName.Replace("Position", columnAliasPrefix + DataDefinitionsBase.Position);
				}

				throw new NotSupportedException(String.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
			}
			#endregion

			#region AddJoinsForPropertyName

			/// <summary>
			/// Adds the join needed for a Topic. property name to the shared joins list; any other
			/// name leaves the list unchanged.
			/// </summary>
			public static void AddJoinsForPropertyName(String valueContainingPropertyName, List<String> joins, Boolean innerJoin, String tableAlias)
			{
                String joinTableAlias = null;

                //Resolve alias
				if (String.IsNullOrEmpty(tableAlias))
				{
					tableAlias = Table;
                }				
				if (valueContainingPropertyName.StartsWith("Topic."))
				{
					joinTableAlias = String.Format("{0}__{1}", FrequentlyAskedQuestionTopicProviderBase.DataDefinitionsBase.Table, DataDefinitionsBase.TopicIdentifier);
					// A join is added only if no existing entry mentions this alias, so several
					// Topic properties in one query produce a single join.
					if (joins.TrueForAll(value => !value.Contains(joinTableAlias)))
					{
						// With innerJoin false and no alias, this adds LEFT OUTER JOIN to the
						// topic table AS its alias ON FAQS.ID_FAQ_TOPIC = alias.ID, where ID is
						// taken from this class's Identifier constant.
						joins.Add(String.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", FrequentlyAskedQuestionTopicProviderBase.DataDefinitionsBase.Table, joinTableAlias, tableAlias, DataDefinitionsBase.TopicIdentifier, DataDefinitionsBase.Identifier));
					}
				}
			}
			#endregion
		}

		#endregion
	
	}
}
