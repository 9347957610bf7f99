namespace Fenvolia.cSupport.Providers.Generated
{
	#region Using Directives
	using Fenvolia.Exceptions;
	using Fenvolia.LoggingManagement;

	using System;
	using System.Data;
	using System.Data.SqlClient;
	using System.Text;
	using System.Transactions;

	using Fenvolia.cSupport.Entities;
	using Fenvolia.cSupport.Entities.Collections;
	using Fenvolia.cSupport.Entities.Generated;
	using Fenvolia.cSupport.Entities.LoadSpans;

	using Fenvolia.Data.Access;
	#endregion //Using Directives

	/// <summary>
	/// Provides CRUD functionality for <see cref="EmailMessageCondition" />.
	/// </summary>
	internal abstract class EmailMessageConditionProviderBase : ProviderBase
	{
		#region Methods
		/// <summary>
		/// Loads a fully populated <see cref="EmailMessageCondition" /> object with the specified identifier.
		/// </summary>
		/// <param name="identifier">The identifier.</param>
		/// <param name="loadSpan">Specifies which properties an <see cref="Entity" /> should automatically load.</param>
		/// <returns></returns>
		internal virtual EmailMessageCondition Get(int identifier, EmailMessageConditionLoadSpan loadSpan)
		{
			// verify input parameters
			ValidateIdentifier(identifier);
			// Rejects invalid input before any entity is created or any parameters are bound.
			ValidateLoadSpan(loadSpan, "loadSpan");

			// The entity is cast to the base type so that the overload which throws
			// EntryNotFoundException is chosen instead of the one that returns null.
			EmailMessageCondition entity = new EmailMessageCondition(identifier, loadSpan);
			return Load((EmailMessageConditionBase)entity);
		}

		/// <summary>
		/// Updates the properties of the given entity that are not already set.
		/// </summary>
		/// <param name="emailMessageCondition">The entity that will be filled with data.</param>
		internal virtual void Fill(EmailMessageConditionBase emailMessageCondition)
		{
			// delegate to the overload that accepts an EntityBase.
			Load(emailMessageCondition);
		}

		/// <summary>
		/// Persists a new record that represents the supplied <see cref="EmailMessageCondition" /> 
		/// to the RULE_CONDITIONS table.
		/// </summary>
		/// <param name="emailMessageCondition">The entity that will be inserted.</param>
		internal virtual void Insert(EmailMessageCondition emailMessageCondition)
		{
			// We don't want to call the internal overload where we can prevent 
			// deadlock exceptions or connection errors, calling the Insert method
			// from outside the Provider or the entity itself.
			Insert(emailMessageCondition, true);
		}

		/// <summary>
		/// Persists a new record that represents the supplied <see cref="EmailMessageCondition" /> 
		/// to the RULE_CONDITIONS table.
		/// </summary>
		/// <param name="emailMessageCondition">The entity that will be inserted.</param>
		private void Insert(EmailMessageCondition emailMessageCondition, bool reTryOnSqlException)
		{
			// verify argument value
			ValidateEntity(emailMessageCondition, "emailMessageCondition", false);
			ValidateLoadSpan(emailMessageCondition.LoadSpan, "emailMessageCondition.LoadSpan");

			// Stays 0 until the output parameter is read after execution.
			Int32 identifier = 0;
			try
			{
				StringBuilder cmdText = new StringBuilder("INSERT INTO RULE_CONDITIONS");

				if (emailMessageCondition.LoadSpan.IsDirty)
				{
					cmdText.Append(" (");
					StringBuilder paramText = new StringBuilder(" VALUES (");
					#region addParameters
					if (emailMessageCondition.LoadSpan.Value.State == LoadSpanState.Dirty)
					{
						// A null Value is sent as DBNull so that the column is stored as NULL.
						if (emailMessageCondition.Value == null)
						{
							DataAccessService.AddParameter("@Value", DataDefinitionsBase.ValueColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@Value", DataDefinitionsBase.ValueColumn, emailMessageCondition.Value);
						}
						cmdText.AppendFormat("[{0}],", DataDefinitionsBase.Value);
						paramText.Append("@Value,");
					}
					if (emailMessageCondition.LoadSpan.Position.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@Position", DataDefinitionsBase.PositionColumn, emailMessageCondition.Position);
						cmdText.AppendFormat("[{0}],", DataDefinitionsBase.Position);
						paramText.Append("@Position,");
					}
					if (emailMessageCondition.LoadSpan.Ordering.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@Ordering", DataDefinitionsBase.OrderingColumn, emailMessageCondition.Ordering);
						cmdText.AppendFormat("[{0}],", DataDefinitionsBase.Ordering);
						paramText.Append("@Ordering,");
					}
					if (emailMessageCondition.LoadSpan.RuleID.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@RuleID", DataDefinitionsBase.RuleIDColumn, emailMessageCondition.RuleID);
						cmdText.AppendFormat("[{0}],", DataDefinitionsBase.RuleID);
						paramText.Append("@RuleID,");
					}
					if (emailMessageCondition.LoadSpan.Field.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@Field", DataDefinitionsBase.FieldColumn, (Int32)emailMessageCondition.Field);
						cmdText.AppendFormat("[{0}],", DataDefinitionsBase.Field);
						paramText.Append("@Field,");
					}
					if (emailMessageCondition.LoadSpan.Matching.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@Matching", DataDefinitionsBase.MatchingColumn, (Int32)emailMessageCondition.Matching);
						cmdText.AppendFormat("[{0}],", DataDefinitionsBase.Matching);
						paramText.Append("@Matching,");
					}
					if (emailMessageCondition.LoadSpan.Search.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@Search", DataDefinitionsBase.SearchColumn, (Int32)emailMessageCondition.Search);
						cmdText.AppendFormat("[{0}],", DataDefinitionsBase.Search);
						paramText.Append("@Search,");
					}
					#endregion
					// This strips the trailing comma left by the last column and the last
					// parameter. The column list and the parameter list are appended in the same
					// order, so the values line up positionally.
					cmdText.Remove(cmdText.Length - 1, 1);
					paramText.Remove(paramText.Length - 1, 1);
					paramText.Append(")");
					cmdText.Append(")");
					cmdText.Append(paramText.ToString());
				}
				else
				{
					// With no dirty property, the row is created entirely from column defaults,
					// and no parameters except @identifier are bound.
					cmdText.Append(" DEFAULT VALUES");
				}

				// Output parameter of 4 bytes that receives the new identity.
				DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Int32, 4);

				// This runs in the same batch as the INSERT, so SCOPE_IDENTITY returns the
				// identity created by this statement. Identities from triggers or other sessions
				// are not returned.
				cmdText.Append(" SET @identifier = SCOPE_IDENTITY()");

				DataAccessService.Execute(CommandType.Text, cmdText.ToString());

				DataAccessService.GetParameterValue("@identifier", out identifier);
			}
			catch (SqlException sqlException)
			{
				// SQL error 1205: a deadlock occurred, try again
				if (reTryOnSqlException &&
					sqlException.Number == 1205)
				{
					LoggingManager.Publish(
						String.Format("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)),
						LogEntryLevel.Debug);

					// Parameters are cleared before the retry because the recursive call binds the
					// same parameter names again.
					DataAccessService.ClearParameters();

					// retry executing the same update statement "one more time" 
					Insert(emailMessageCondition, false);
					// The retry call has already set the identifier, so this returns early to skip
					// SetIdentifier below. The finally block still runs and clears parameters.
					return;
				}
				else
				{
					throw;
				}
			}
			finally
			{
				// ensure parameters are cleared
				DataAccessService.ClearParameters();
			}

			// Reached only after a successful execute. The entity keeps its old identifier if the
			// insert throws.
			emailMessageCondition.SetIdentifier(identifier);
		}

		/// <summary>
		/// Updates the specified <see cref="EmailMessageCondition" />
		/// in the RULE_CONDITIONS table.
		/// </summary>
		/// <param name="emailMessageCondition">The entity that will be updated.</param>
		internal virtual void Update(EmailMessageCondition emailMessageCondition)
		{
			// We don't want to call the internal overload where we can prevent 
			// deadlock exceptions or connection errors, calling the Update method
			// from outside the Provider or the entity itself.
			Update(emailMessageCondition, true);
		}

		/// <summary>
		/// Updates the specified <see cref="EmailMessageCondition" />
		/// in the RULE_CONDITIONS table.
		/// </summary>
		/// <param name="emailMessageCondition">The entity that will be updated.</param>
		private void Update(EmailMessageCondition emailMessageCondition, bool reTryOnSqlException)
		{
			// verify argument value
			ValidateEntity(emailMessageCondition, "emailMessageCondition");
			ValidateLoadSpan(emailMessageCondition.LoadSpan, "emailMessageCondition.LoadSpan");

			// only update if dirty properties exist
			//
			//  NOTE:  We don't want to call the IsDirty property because some derived classes can have
			//         extra code in the IsDirty property, and adding that to the query below wouldn't be what
			//         expected, so we'll explicitly check the properties of the class we are updating
			//         without any other system/polymorphism stuff changing things.
			//
			if (!emailMessageCondition.LoadSpan.IsBaseDirty) return;

			StringBuilder cmdText = new StringBuilder("UPDATE RULE_CONDITIONS SET ");

			try
			{
				#region addParameters
				if (emailMessageCondition.LoadSpan.Value.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@Value", DataDefinitionsBase.ValueColumn, emailMessageCondition.Value);
					cmdText.AppendFormat("[{0}]{1}", DataDefinitionsBase.Value, " = @Value,");
				}
				if (emailMessageCondition.LoadSpan.Position.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@Position", DataDefinitionsBase.PositionColumn, emailMessageCondition.Position);
					cmdText.AppendFormat("[{0}]{1}", DataDefinitionsBase.Position, " = @Position,");
				}
				if (emailMessageCondition.LoadSpan.Ordering.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@Ordering", DataDefinitionsBase.OrderingColumn, emailMessageCondition.Ordering);
					cmdText.AppendFormat("[{0}]{1}", DataDefinitionsBase.Ordering, " = @Ordering,");
				}
				if (emailMessageCondition.LoadSpan.RuleID.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@RuleID", DataDefinitionsBase.RuleIDColumn, emailMessageCondition.RuleID);
					cmdText.AppendFormat("[{0}]{1}", DataDefinitionsBase.RuleID, " = @RuleID,");
				}
				if (emailMessageCondition.LoadSpan.Field.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@Field", DataDefinitionsBase.FieldColumn, (Int32)emailMessageCondition.Field);
					cmdText.AppendFormat("[{0}]{1}", DataDefinitionsBase.Field, " = @Field,");
				}
				if (emailMessageCondition.LoadSpan.Matching.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@Matching", DataDefinitionsBase.MatchingColumn, (Int32)emailMessageCondition.Matching);
					cmdText.AppendFormat("[{0}]{1}", DataDefinitionsBase.Matching, " = @Matching,");
				}
				if (emailMessageCondition.LoadSpan.Search.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@Search", DataDefinitionsBase.SearchColumn, (Int32)emailMessageCondition.Search);
					cmdText.AppendFormat("[{0}]{1}", DataDefinitionsBase.Search, " = @Search,");
				}
				#endregion
				// Removes the trailing comma after the last SET assignment.
				cmdText.Remove(cmdText.Length - 1, 1);

				cmdText.Append(" WHERE ID = @identifier");
				// Bound after the SET parameters; parameters are matched by name, so their order
				// in the command does not matter.
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, emailMessageCondition.Identifier);

				// Without a return after the retry, control falls through to the finally block,
				// which clears parameters a second time.
				DataAccessService.Execute(CommandType.Text, cmdText.ToString());
			}
			catch (SqlException sqlException)
			{
				// SQL error 1205: a deadlock occurred, try again
				if (reTryOnSqlException &&
					sqlException.Number == 1205)
				{
					LoggingManager.Publish(
						String.Format("A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)),
						LogEntryLevel.Debug);

					DataAccessService.ClearParameters();

					// retry executing the same update statement "one more time" 
					Update(emailMessageCondition, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				// ensure parameters are cleared
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// Loads a populated <see cref="EmailMessageCondition" /> object 
		/// with the specified identifier.
		/// </summary>
		/// <param name="emailMessageCondition">The entity that will be filled with data.</param>
		protected EmailMessageCondition Load(EmailMessageConditionBase emailMessageCondition)
		{
			// verify argument value
			ValidateEntity(emailMessageCondition, "emailMessageCondition");

			EntityQuery entityQuery = new EntityQuery();

			entityQuery.CustomWhereCondition = String.Format("{0}.{1} = @identifier", 
				DataDefinitionsBase.Table,
				DataDefinitionsBase.Identifier);

			try
			{
				// Bound before the query is built, because the custom where condition above refers
				// to @identifier. The finally block clears it whether or not the load throws.
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, emailMessageCondition.Identifier);

				return Load(emailMessageCondition, entityQuery);
			}
			finally
			{
				// ensure parameters are cleared
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// Loads a populated <see cref="EmailMessageCondition" /> object 
		/// with the specified identifier.
		/// </summary>
		/// <param name="emailMessageCondition">The entity that will be filled with data.</param>
		/// <param name="entityQuery">An <see cref="EntityQuery" /> instance that is used to provide paging information to this method.</param>
		/// <returns>
		/// Returns the fully populated <see cref="EmailMessageCondition" /> if the supplied identifier is found in
		/// the RULE_CONDITIONS table.
		/// </returns>
		/// <exception cref="Fenvolia.Exceptions.EntryNotFoundException">
		/// The specified identifier wasn't found in the RULE_CONDITIONS table.
		/// </exception>
		protected EmailMessageCondition Load(EmailMessageConditionBase emailMessageCondition, EntityQuery entityQuery)
		{
			return Load(emailMessageCondition, entityQuery, true);
		}

		/// <summary>
		/// Loads a populated <see cref="EmailMessageCondition" /> object 
		/// with the specified identifier.
		/// </summary>
		/// <param name="emailMessageCondition">The entity that will be filled with data.</param>
		/// <param name="entityQuery">An <see cref="EntityQuery" /> instance that is used to provide paging information to this method.</param>
		/// <returns>
		/// Returns the fully populated <see cref="EmailMessageCondition" /> if the supplied identifier is found in
		/// the RULE_CONDITIONS table.
		/// </returns>
		/// <exception cref="Fenvolia.Exceptions.EntryNotFoundException">
		/// The specified identifier wasn't found in the RULE_CONDITIONS table.
		/// </exception>
		private EmailMessageCondition Load(EmailMessageConditionBase emailMessageCondition, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			// verify argument value
			ValidateEntity(emailMessageCondition, "emailMessageCondition");

			IDataReader reader = null;
			try
			{
				reader = GetReader(emailMessageCondition.LoadSpan, entityQuery);
				if (reader != null && reader.Read())
				{
					return LoadFromReader((EmailMessageCondition)emailMessageCondition, reader);
				}
				else
				{
					// A missing row is an error in this overload, unlike the loadSpan overload,
					// which returns null. The identifier is attached to the exception for logging.
					EntryNotFoundException exception = new EntryNotFoundException("No entry was found for the supplied Identifier.");
					exception.AdditionalInformation.Add("Identifier", emailMessageCondition.Identifier.ToString());
					throw exception;
				}
			}
			catch (SqlException sqlException)
			{
				// SQL error 1205: a deadlock occurred, try again
				if (reTryOnSqlException &&
					sqlException.Number == 1205)
				{
					LoggingManager.Publish(
						String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)),
						LogEntryLevel.Debug);

					// Parameters are deliberately not cleared before this retry, so @identifier,
					// bound by the caller, is still available to the second select.
					if (reader != null)
					{
						reader.Close();
					}

					// retry the same select statement "one more time" 
					return Load(emailMessageCondition, entityQuery, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				// ensure the resultset is closed
				if (reader != null)
				{
					reader.Close();
				}
			}
		}

		/// <summary>
		/// Loads a populated <see cref="EmailMessageCondition" /> object 
		/// with the specified identifier.
		/// </summary>
		/// <param name="loadSpan">
		/// A <see cref="EmailMessageConditionLoadSpan" /> that is used to identify which Value
		/// properties to automatically load.
		/// </param>
		/// <returns>
		/// Returns the fully populated <see cref="EmailMessageCondition" /> if the supplied identifier is found in
		/// the RULE_CONDITIONS table; otherwise <c>null</c>.
		/// </returns>
		protected EmailMessageCondition Load(EmailMessageConditionLoadSpan loadSpan, EntityQuery entityQuery)
		{
			return Load(loadSpan, entityQuery, true);
		}

		/// <summary>
		/// Loads a populated <see cref="EmailMessageCondition" /> object 
		/// with the specified identifier.
		/// </summary>
		/// <param name="loadSpan">
		/// A <see cref="EmailMessageConditionLoadSpan" /> that is used to identify which Value
		/// properties to automatically load.
		/// </param>
		/// <returns>
		/// Returns the fully populated <see cref="EmailMessageCondition" /> if the supplied identifier is found in
		/// the RULE_CONDITIONS table; otherwise <c>null</c>.
		/// </returns>
		private EmailMessageCondition Load(EmailMessageConditionLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			// verify argument value
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			try
			{
				reader = GetReader(loadSpan, entityQuery);
				if (reader != null && reader.Read())
				{
					// Only the first row is used, and any further rows are ignored. The identifier
					// comes from the reader, defaulting to 0 when it is null.
					return LoadFromReader(new EmailMessageCondition(
						DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0),
						loadSpan),
						reader);
				}

				// No match gives null here, not an exception.
				return null;
			}
			catch (SqlException sqlException)
			{
				// SQL error 1205: a deadlock occurred, try again
				if (reTryOnSqlException &&
					sqlException.Number == 1205)
				{
					LoggingManager.Publish(
						String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)),
						LogEntryLevel.Debug);

					if (reader != null)
					{
						reader.Close();
					}

					// retry the same select statement "one more time" 
					return Load(loadSpan, entityQuery, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				// ensure the resultset is closed
				if (reader != null)
				{
					reader.Close();
				}
			}
		}

		/// <summary>
		/// Reads all <see cref="EmailMessageCondition" />(s) from the RULE_CONDITIONS table.
		/// </summary>
		/// <param name="loadSpan">Specifies which properties an <see cref="Entity" /> should automatically load.</param>
		/// <returns>A collection of <see cref="EmailMessageCondition" />(s).</returns>
		protected virtual EmailMessageConditionCollection LoadCollection(EmailMessageConditionLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// A null query is passed through, and GetSelectStatement then produces an unfiltered,
			// unsorted select of the whole table.
			if (entityQuery != null)
			{
				return LoadCollection(loadSpan, entityQuery, entityQuery.SqlTimeout);
			}
			else
			{
				// Without a query, the collection load uses a fixed 30-second timeout.
				return LoadCollection(loadSpan, entityQuery, 30);
			}
		}

		/// <summary>
		/// Reads all <see cref="EmailMessageCondition" />(s) from the RULE_CONDITIONS table.
		/// </summary>
		/// <param name="loadSpan">Specifies which properties an <see cref="Entity" /> should automatically load.</param>
		/// <param name="commandTimeout">The number of seconds until the command sent to the data store times out</param>
		/// <returns>A collection of <see cref="EmailMessageCondition" />(s).</returns>
		protected virtual EmailMessageConditionCollection LoadCollection(EmailMessageConditionLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			return LoadCollection(loadSpan, entityQuery, commandTimeout, true);
		}

		/// <summary>
		/// Reads all <see cref="EmailMessageCondition" />(s) from the RULE_CONDITIONS table.
		/// </summary>
		/// <param name="loadSpan">Specifies which properties an <see cref="Entity" /> should automatically load.</param>
		/// <param name="commandTimeout">The number of seconds until the command sent to the data store times out</param>
		/// <returns>A collection of <see cref="EmailMessageCondition" />(s).</returns>
		private EmailMessageConditionCollection LoadCollection(EmailMessageConditionLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			// verify argument value
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			EmailMessageConditionCollection emailMessageConditionCollection = new EmailMessageConditionCollection();
			try
			{
				reader = GetReader(loadSpan, entityQuery, commandTimeout);
				if (reader != null)
				{
					if (reader.Read())
					{
						// IsLoading is set only when at least one row exists. An empty result
						// returns an empty collection and never null.
						emailMessageConditionCollection.IsLoading = true;

						EmailMessageCondition emailMessageCondition = null;
						do
						{
							emailMessageCondition = new EmailMessageCondition(
								DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0),
								loadSpan);

							emailMessageConditionCollection.Add(LoadFromReader(
								emailMessageCondition,
								reader));
						} while (reader.Read());

						emailMessageConditionCollection.IsLoading = false;
					}
				}
				return emailMessageConditionCollection;
			}
			catch (SqlException sqlException)
			{
				// SQL error 1205: a deadlock occurred, try again
				if (reTryOnSqlException &&
					sqlException.Number == 1205)
				{
					LoggingManager.Publish(
						String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)),
						LogEntryLevel.Debug);

					if (reader != null)
					{
						reader.Close();
					}

					// retry the same select statement "one more time" 
					return LoadCollection(loadSpan, entityQuery, commandTimeout, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				// ensure the resultset is closed
				if (reader != null)
				{
					reader.Close();
				}
			}
		}

		/// <summary>
		/// Gets the entity collection count that would return if this same qualifier and sort
		/// criteria were used to query the data store.
		/// </summary>
		/// <param name="entityQuery">An <see cref="EntityQuery" /> instance that is used to provide where and sort statements to this method.</param>
		/// <returns></returns>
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
		/// Gets the entity collection count that would return if this same qualifier and sort
		/// criteria were used to query the data store.
		/// </summary>
		/// <param name="entityQuery">An <see cref="EntityQuery" /> instance that is used to provide where and sort statements to this method.</param>
		/// <param name="commandTimeout">The number of seconds until the command sent to the data store times out</param>
		/// <returns></returns>
		internal int GetCollectionCount(EntityQuery entityQuery, int commandTimeout)
		{
			return GetCollectionCount(entityQuery, commandTimeout, true);
		}

		/// <summary>
		/// Gets the entity collection count that would return if this same qualifier and sort
		/// criteria were used to query the data store.
		/// </summary>
		/// <param name="entityQuery">An <see cref="EntityQuery" /> instance that is used to provide where and sort statements to this method.</param>
		/// <param name="commandTimeout">The number of seconds until the command sent to the data store times out</param>
		/// <returns></returns>
		private int GetCollectionCount(EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			System.Text.StringBuilder cmdText = new System.Text.StringBuilder();

			// The count uses the same join and where clause as GetSelectStatement but no sort or
			// paging. The total therefore covers all pages.
			cmdText.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}",
				DataDefinitionsBase.Table,
				DataDefinitionsBase.Identifier
				);

			if (entityQuery != null)
			{
				cmdText.Append(entityQuery.GetJoinStatement(null));
				cmdText.Append(entityQuery.GetResolvedWhereClause(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
			}

			try
			{
				// The scalar is cast directly to Int32, which matches the int type that COUNT
				// returns in SQL Server.
				return (Int32)DataAccessService.ExecuteScalar(CommandType.Text, cmdText.ToString(), commandTimeout);
			}
			catch (SqlException sqlException)
			{
				// SQL error 1205: a deadlock occurred, try again
				if (reTryOnSqlException &&
					sqlException.Number == 1205)
				{
					LoggingManager.Publish(
						String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)),
						LogEntryLevel.Debug);

					// retry the same select statement "one more time" 
					return GetCollectionCount(entityQuery, commandTimeout, false);
				}
				else
				{
					throw;
				}
			}
		}

		/// <summary>
		/// Gets a data reader of all <see cref="EmailMessageCondition" />(s) from the RULE_CONDITIONS table.
		/// </summary>
		/// <param name="loadSpan">Specifies which properties an <see cref="Entity" /> should automatically load.</param>
		/// <returns>A data reader.</returns>
		protected IDataReader GetReader(EmailMessageConditionLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// This overload always uses 30 seconds and ignores entityQuery.SqlTimeout, so the
			// single-entity loads and the duplicate check never honour a custom timeout.
			return GetReader(loadSpan, entityQuery, 30);
		}

		/// <summary>
		/// Gets a data reader of all <see cref="EmailMessageCondition" />(s) from the RULE_CONDITIONS table.
		/// </summary>
		/// <param name="loadSpan">Specifies which properties an <see cref="Entity" /> should automatically load.</param>
		/// <param name="commandTimeout">The number of seconds until the command sent to the data store times out</param>
		/// <returns>A data reader.</returns>
		protected IDataReader GetReader(EmailMessageConditionLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			// verify argument value
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			// The statement text is built fresh on every call, and the select reads whatever
			// parameters are currently bound on DataAccessService.
			string cmdText = GetSelectStatement(loadSpan, entityQuery);
			DataAccessService.Execute(CommandType.Text, cmdText, out reader, commandTimeout);
			return reader;
		}

		/// <summary>
		/// Loads a single <see cref="EmailMessageCondition" /> populated with values
		/// read from the supplied <paramref name="reader" />.
		/// </summary>
		/// <param name="emailMessageCondition">The entity that will be filled with data.</param>
		/// <param name="reader">An IDataReader that contains the values for this Entity.</param>
		protected EmailMessageCondition LoadFromReader(EmailMessageCondition emailMessageCondition, IDataReader reader)
		{
			// verify argument value
			ValidateEntity(emailMessageCondition, "emailMessageCondition");

			// Dirty properties are skipped, so a reload never overwrites unsaved in-memory
			// changes. Null columns fall back to String.Empty, 0 or -1, and -1 is cast straight to
			// the enum type.
			if (emailMessageCondition.LoadSpan.LoadProperties)
			{
				// Loading status is switched on only around the assignments below and switched off
				// again after them.
				emailMessageCondition.SetLoadingStatus(true);

				#region assignValuesFromDataReader
				// Each test here must match the one in GetColumnsToSelect (Load set and not
				// Dirty). If the two diverge, a property is read from a column that was never
				// selected.
				if (emailMessageCondition.LoadSpan.Value.Load &&
					(emailMessageCondition.LoadSpan.Value.State != LoadSpanState.Dirty))
				{
					emailMessageCondition.Value = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Value, String.Empty);
				}
				if (emailMessageCondition.LoadSpan.Position.Load &&
					(emailMessageCondition.LoadSpan.Position.State != LoadSpanState.Dirty))
				{
					emailMessageCondition.Position = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Position, 0);
				}
				if (emailMessageCondition.LoadSpan.Ordering.Load &&
					(emailMessageCondition.LoadSpan.Ordering.State != LoadSpanState.Dirty))
				{
					emailMessageCondition.Ordering = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Ordering, 0);
				}
				if (emailMessageCondition.LoadSpan.RuleID.Load &&
					(emailMessageCondition.LoadSpan.RuleID.State != LoadSpanState.Dirty))
				{
					emailMessageCondition.RuleID = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.RuleID, 0);
				}
				if (emailMessageCondition.LoadSpan.Field.Load &&
					(emailMessageCondition.LoadSpan.Field.State != LoadSpanState.Dirty))
				{
					emailMessageCondition.Field = (FieldType)DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Field, -1);
				}
				if (emailMessageCondition.LoadSpan.Matching.Load &&
					(emailMessageCondition.LoadSpan.Matching.State != LoadSpanState.Dirty))
				{
					emailMessageCondition.Matching = (MatchingType)DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Matching, -1);
				}
				if (emailMessageCondition.LoadSpan.Search.Load &&
					(emailMessageCondition.LoadSpan.Search.State != LoadSpanState.Dirty))
				{
					emailMessageCondition.Search = (SearchType)DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Search, -1);
				}
				#endregion

				emailMessageCondition.SetLoadingStatus(false);
			}

			return emailMessageCondition;
		}

		/// <summary>
		/// Gets the SQL select statement using the supplied parameters.
		/// </summary>
		/// <param name="loadSpan">
		/// A <see cref="EmailMessageConditionLoadSpan" /> that is used to identify which Value
		/// properties to include in the select statement.
		/// </param>
		/// <returns>
		/// A string containing the full SQL select statement.
		/// </returns>
		protected string GetSelectStatement(EmailMessageConditionLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// verify argument values
			ValidateLoadSpan(loadSpan, "loadSpan");

			#region select statement
			StringBuilder cmdText = new StringBuilder("SELECT ");

			string columns = GetColumnsToSelect(loadSpan);

			cmdText.Append(columns);

			if (entityQuery != null &&
				entityQuery.EnablePaging)
			{
				// add the row number column
				cmdText.Append(", ROW_NUMBER() OVER(ORDER BY ");

				if (String.IsNullOrEmpty(entityQuery.SortExpression))
				{
					cmdText.Append(String.Format("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier));
				}
				else
				{
					cmdText.Append(entityQuery.GetResolvedSortExpression(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
				}

				cmdText.Append(") as RowNum");
			}

			cmdText.AppendFormat(" FROM {0} ", DataDefinitionsBase.Table);

			if (entityQuery != null)
			{
				cmdText.Append(entityQuery.GetJoinStatement(null));
				cmdText.Append(entityQuery.GetResolvedWhereClause(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
			}

			// A plain ORDER BY is added only when not paging. When paging, the sort has already
			// gone into ROW_NUMBER above.
			if (entityQuery != null &&
				!String.IsNullOrEmpty(entityQuery.SortExpression) &&
				!entityQuery.EnablePaging)
			{
				cmdText.AppendFormat(" ORDER BY {0}",
					entityQuery.GetResolvedSortExpression(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
			}

			if (entityQuery != null &&
				entityQuery.EnablePaging)
			{
				// When paging, the whole inner query becomes a derived table aliased with the
				// table name. The outer select can then reuse the same table-qualified column
				// list, and it leaves out the RowNum column.
				cmdText.Insert(0, String.Format("SELECT {0} FROM (", columns));

				// ROW_NUMBER starts at 1 and StartRowIndex starts at 0, so the window is shifted
				// by one and both ends are inclusive. For example, StartRowIndex 20 with
				// MaximumRows 10 gives RowNum BETWEEN 21 AND 30.
				cmdText.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", 
					DataDefinitionsBase.Table,
					(entityQuery.StartRowIndex + 1).ToString(),
					(entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
			}
			#endregion

			return cmdText.ToString();
		}

		/// <summary>
		/// Gets columns to be selected based on the supplied <see cref="EmailMessageConditionLoadSpan" />.
		/// </summary>
		/// <param name="loadSpan">
		/// A <see cref="EmailMessageConditionLoadSpan" /> that is used to identify which Value
		/// properties to include in the select statement.
		/// </param>
		/// <returns>
		/// The columns to select.
		/// </returns>
		protected string GetColumnsToSelect(EmailMessageConditionLoadSpan loadSpan)
		{
			StringBuilder cmdText = new StringBuilder();
			// The identifier is always selected, even when no other property loads, because every
			// caller reads ID from each row to construct the entity.
			cmdText.AppendFormat("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);
			if(loadSpan.Value.Load &&
				(loadSpan.Value.State != LoadSpanState.Dirty))
			{
				cmdText.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Value);
			}
			if(loadSpan.Position.Load &&
				(loadSpan.Position.State != LoadSpanState.Dirty))
			{
				cmdText.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Position);
			}
			if(loadSpan.Ordering.Load &&
				(loadSpan.Ordering.State != LoadSpanState.Dirty))
			{
				cmdText.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Ordering);
			}
			if(loadSpan.RuleID.Load &&
				(loadSpan.RuleID.State != LoadSpanState.Dirty))
			{
				cmdText.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.RuleID);
			}
			if(loadSpan.Field.Load &&
				(loadSpan.Field.State != LoadSpanState.Dirty))
			{
				cmdText.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Field);
			}
			if(loadSpan.Matching.Load &&
				(loadSpan.Matching.State != LoadSpanState.Dirty))
			{
				cmdText.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Matching);
			}
			if(loadSpan.Search.Load &&
				(loadSpan.Search.State != LoadSpanState.Dirty))
			{
				cmdText.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Search);
			}
			return cmdText.ToString();
		}

		#region GetDuplicateEntity
		/// <summary>
		/// Returns an existing <see cref="EmailMessageCondition" /> that has the same data
		/// as the supplied <paramref name="emailMessageCondition" />; otherwise <c>null</c>.
		/// </summary>
		/// <param name="emailMessageCondition"></param>
		/// <returns></returns>
		internal virtual EmailMessageCondition GetDuplicateEntity(EmailMessageCondition emailMessageCondition, EmailMessageConditionLoadSpan loadSpan)
		{
			// at least one of the following parameters has to be unique to perform a duplicated check
			ValidateEntity(emailMessageCondition, "emailMessageCondition", false);
			ValidateLoadSpan(loadSpan, "loadSpan");

			// build filter
			IDataReader reader = null;
			System.Text.StringBuilder whereClause = new System.Text.StringBuilder();
			// The entity's own row is excluded, so re-saving an unchanged condition does not find
			// itself as a duplicate.
			whereClause.Append(DataDefinitionsBase.Identifier);
			whereClause.Append(" != @identifier ");
			try
			{
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, emailMessageCondition.Identifier);
				DataAccessService.AddParameter("@Value", DataDefinitionsBase.ValueColumn, emailMessageCondition.Value);
				// Value is compared case-insensitively by lowering both sides. Position, Ordering
				// and Search are not part of the check, so two conditions that differ only in
				// those fields count as duplicates.
				whereClause.Append(" AND LOWER(");
				whereClause.AppendFormat("[{0}]", EmailMessageConditionProviderBase.DataDefinitionsBase.Value);
				whereClause.Append(") = LOWER(@Value)");
				DataAccessService.AddParameter("@RuleID", DataDefinitionsBase.RuleIDColumn, emailMessageCondition.RuleID);
				whereClause.Append(" AND ");
				// Column names here are unqualified. That holds only because this query has no
				// joins.
				whereClause.AppendFormat("[{0}]", EmailMessageConditionProviderBase.DataDefinitionsBase.RuleID);
				whereClause.Append(" = @RuleID");
				DataAccessService.AddParameter("@Field", DataDefinitionsBase.FieldColumn, (Int32)emailMessageCondition.Field);
				whereClause.Append(" AND ");
				whereClause.AppendFormat("[{0}]", EmailMessageConditionProviderBase.DataDefinitionsBase.Field);
				whereClause.Append(" = @Field");
				DataAccessService.AddParameter("@Matching", DataDefinitionsBase.MatchingColumn, (Int32)emailMessageCondition.Matching);
				whereClause.Append(" AND ");
				whereClause.AppendFormat("[{0}]", EmailMessageConditionProviderBase.DataDefinitionsBase.Matching);
				whereClause.Append(" = @Matching");

				EntityQuery entityQuery = new EntityQuery();
				entityQuery.CustomWhereCondition = whereClause.ToString();

				// This uses the 30-second default timeout and has no deadlock retry, unlike the
				// load methods.
				reader = GetReader(loadSpan, entityQuery);
				if (reader != null &&
					reader.Read())
				{
					EmailMessageCondition tmpEntity = new EmailMessageCondition(
						DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0),
						loadSpan);
					// Only the first matching row is returned, even if several rows match.
					return LoadFromReader(tmpEntity, reader);
				}
				return null;
			}
			finally
			{
				// ensure parameters and resultset are cleared
				DataAccessService.ClearParameters();

				// The reader is closed after the parameters are cleared, in the finally block, so
				// both happen even when LoadFromReader throws.
				if (reader != null)
				{
					reader.Close();
				}
			}
		}
		#endregion

		#region DataDefinitionsBase Class
		/// <summary>
		/// Column names and parameter metadata for RULE_CONDITIONS. The constants are the physical
		/// column names that are used in every generated statement.
		/// </summary>
		internal class DataDefinitionsBase
		{
			#region Table
			public const string Table = "RULE_CONDITIONS";
			#endregion

			#region Identifier
			public const string Identifier = "ID";
			public static readonly ColumnInfo IdentifierColumn = new ColumnInfo(DataDefinitionsBase.Identifier, ParameterType.Int32);
			#endregion

			#region Value
			public const string Value = "SEARCH_VALUE";
			/// <summary>
			/// Value parameters are declared with a length of 100.
			/// </summary>
			public static readonly ColumnInfo ValueColumn = new ColumnInfo(DataDefinitionsBase.Value, ParameterType.String, 100);
			#endregion

			#region Position
			public const string Position = "POS";
			public static readonly ColumnInfo PositionColumn = new ColumnInfo(DataDefinitionsBase.Position, ParameterType.Int32, 4);
			#endregion

			#region Ordering
			public const string Ordering = "ORDERING";
			public static readonly ColumnInfo OrderingColumn = new ColumnInfo(DataDefinitionsBase.Ordering, ParameterType.Int32, 4);
			#endregion

			#region RuleID
			public const string RuleID = "RULE_ID";
			public static readonly ColumnInfo RuleIDColumn = new ColumnInfo(DataDefinitionsBase.RuleID, ParameterType.Int32, 4);
			#endregion

			#region Field
			public const string Field = "FIELD_TYPE";
			/// <summary>
			/// Field, Matching and Search are stored as the Int32 values of their enums, which is
			/// why every write casts them to Int32.
			/// </summary>
			public static readonly ColumnInfo FieldColumn = new ColumnInfo(DataDefinitionsBase.Field, ParameterType.Int32);
			#endregion

			#region Matching
			public const string Matching = "MATCHING_TYPE";
			public static readonly ColumnInfo MatchingColumn = new ColumnInfo(DataDefinitionsBase.Matching, ParameterType.Int32);
			#endregion

			#region Search
			public const string Search = "SEARCH_TYPE";
			public static readonly ColumnInfo SearchColumn = new ColumnInfo(DataDefinitionsBase.Search, ParameterType.Int32);
			#endregion

			#region ResolvePropertyName
			/// <summary>
			/// Resolves the physical database column name that the supplied property name maps to.
			/// </summary>
			/// <param name="valueContainingPropertyName">
			/// A string that contains a Value property name.
			/// </param>
			/// <returns></returns>
			public static String ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
			{
				// if no table alias was supplied, then just use the table name
				if (String.IsNullOrEmpty(tableAlias))
				{
					// An empty alias is treated the same as a null one.
					tableAlias = Table;
				}

				// Property names are qualified with the alias, or with the table name when no
				// alias is given.
				string tableNameDot = tableAlias + ".";

				// This matches the bare name or the name followed by a space, so sort suffixes
				// pass through. For example, "Ordering DESC" with alias "c" becomes "c.ORDERING
				// DESC", and "Position" with no alias becomes "RULE_CONDITIONS.POS".
				if (valueContainingPropertyName.Equals("Identifier") ||
					valueContainingPropertyName.StartsWith("Identifier "))
				{
					return valueContainingPropertyName.Replace("Identifier", tableNameDot + Identifier);
				}

				if (valueContainingPropertyName.Equals("Value") ||
					valueContainingPropertyName.StartsWith("Value "))
				{
					return valueContainingPropertyName.Replace("Value", tableNameDot + Value);
				}

				if (valueContainingPropertyName.Equals("Position") ||
					valueContainingPropertyName.StartsWith("Position "))
				{
					return valueContainingPropertyName.Replace("Position", tableNameDot + Position);
				}

				if (valueContainingPropertyName.Equals("Ordering") ||
					valueContainingPropertyName.StartsWith("Ordering "))
				{
					return valueContainingPropertyName.Replace("Ordering", tableNameDot + Ordering);
				}

				if (valueContainingPropertyName.Equals("RuleID") ||
					valueContainingPropertyName.StartsWith("RuleID "))
				{
					return valueContainingPropertyName.Replace("RuleID", tableNameDot + RuleID);
				}

				if (valueContainingPropertyName.Equals("Field") ||
					valueContainingPropertyName.StartsWith("Field "))
				{
					return valueContainingPropertyName.Replace("Field", tableNameDot + Field);
				}

				if (valueContainingPropertyName.Equals("Matching") ||
					valueContainingPropertyName.StartsWith("Matching "))
				{
					return valueContainingPropertyName.Replace("Matching", tableNameDot + Matching);
				}

				if (valueContainingPropertyName.Equals("Search") ||
					valueContainingPropertyName.StartsWith("Search "))
				{
					return valueContainingPropertyName.Replace("Search", tableNameDot + Search);
				}

				// Any name not listed above, including one that differs only in case, is rejected
				// rather than passed into the SQL.
				throw new NotSupportedException(
					String.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
			}
			#endregion
		}
		#endregion
		#endregion
	}
}
