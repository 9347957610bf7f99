/*
 * Maps a purchase custom-number configuration entity onto the CONFIG_PURCHASE_CUSTOM_NUMBER table,
 * building parameterised SQL text by hand for insert, update, single-row load, collection load and
 * row count. A load span on each entity decides which columns take part: only fields marked Dirty
 * are written, and only fields marked Load but not Dirty are selected and copied back from a
 * reader. Every database call goes through the inherited DataAccessService, whose parameter list
 * is shared state: a method adds parameters, executes, then empties the list in a finally block.
 * Each operation catches SqlException number 1205, logs it, and calls itself once more with
 * retrying switched off.
 */
using System;
using System.Data;
using System.Text;
using Fenvolia.Data.Access;
using Fenvolia.Exceptions;
using Fenvolia.LoggingManagement;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Providers.Generated
{
	/// <summary>
	/// An abstract class that exposes provider methods.
	/// </summary>
	internal abstract class PurchaseCustomNumberConfigProviderBase : ProviderBase
	{
		#region Public Get Methods
		
		/// <summary>
		/// Validates the identifier and load span, wraps them in a new entity and passes it to
		/// Load(entity), so a missing row surfaces as EntryNotFoundException rather than a null
		/// result; the load span given here decides which fields the returned entity holds.
		/// </summary>
		internal virtual PurchaseCustomNumberConfig Get(int identifier, PurchaseCustomNumberConfigLoadSpan loadSpan)
		{
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");

			PurchaseCustomNumberConfig purchaseCustomNumberConfig = new PurchaseCustomNumberConfig(identifier, loadSpan);

			return Load(purchaseCustomNumberConfig);
		}

		#endregion

		#region Public Fill Methods

		/// <summary>
		/// Refreshes an existing entity in place from its own Identifier and LoadSpan; Load returns
		/// that same object, so its result is not needed. Fields the span marks Dirty keep their
		/// unsaved values, because LoadFromReader skips them.
		/// </summary>
		internal virtual void Fill(Entities.Generated.PurchaseCustomNumberConfigBase purchaseCustomNumberConfig)
		{
			Load(purchaseCustomNumberConfig);
		}

		#endregion

		#region Public Insert Methods

		/// <summary>
		/// Starts an insert with one deadlock retry allowed; on success the entity's Identifier is
		/// set to the identity value produced by the database.
		/// </summary>
		internal virtual void Insert(PurchaseCustomNumberConfig purchaseCustomNumberConfig)
		{
			Insert(purchaseCustomNumberConfig, true);
		}
		
		#endregion
		
		#region Private Insert Methods

		/// <summary>
		/// Builds an INSERT whose column list and VALUES list grow in step, one entry per Dirty
		/// field, with each value bound as a named parameter rather than written into the text.
		/// When reTryOnSqlException is false, a deadlock is rethrown to the caller.
		/// </summary>
		private void Insert(PurchaseCustomNumberConfig purchaseCustomNumberConfig, bool reTryOnSqlException)
		{
			ValidateEntity(purchaseCustomNumberConfig, "purchaseCustomNumberConfig", false);
			ValidateLoadSpan(purchaseCustomNumberConfig.LoadSpan, "purchaseCustomNumberConfig.LoadSpan");

			// Stays 0 unless the output parameter is read back after a successful execute.
			Int32 identifier = 0;
			
			try
			{
                StringBuilder insertStatement = new StringBuilder("INSERT INTO " + DataDefinitionsBase.Table);

				// When no field is Dirty the statement becomes INSERT INTO ... DEFAULT VALUES.
				// Example with only Enable and CustomPrefix dirty: INSERT INTO
				// CONFIG_PURCHASE_CUSTOM_NUMBER ([ENABLE],[CUSTOM_PREFIX]) VALUES
				// (@Enable,@CustomPrefix) SET @identifier = SCOPE_IDENTITY().
				if (purchaseCustomNumberConfig.LoadSpan.IsDirty)
				{
					insertStatement.Append(" (");
                    StringBuilder insertValuesStatementBuilder = new StringBuilder(" VALUES (");
                    
                    // Each block below adds the parameter, the bracketed column name and the
                    // placeholder together; they must stay in matching order, because the VALUES
                    // list is paired with the column list by position.
                    if (purchaseCustomNumberConfig.LoadSpan.Enable.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@Enable", Fenvolia.cSupport.Providers.Generated.PurchaseCustomNumberConfigProviderBase.DataDefinitionsBase.EnableColumn, purchaseCustomNumberConfig.Enable);
						insertStatement.AppendFormat("[{0}],", "ENABLE");
                        insertValuesStatementBuilder.Append("@Enable,");
					}
					if (purchaseCustomNumberConfig.LoadSpan.AutoGenerate.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@AutoGenerate", Fenvolia.cSupport.Providers.Generated.PurchaseCustomNumberConfigProviderBase.DataDefinitionsBase.AutoGenerateColumn, purchaseCustomNumberConfig.AutoGenerate);
						insertStatement.AppendFormat("[{0}],", "AUTO_GENERATE");
                        insertValuesStatementBuilder.Append("@AutoGenerate,");
					}
					if (purchaseCustomNumberConfig.LoadSpan.RequireOnSave.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@RequireOnSave", Fenvolia.cSupport.Providers.Generated.PurchaseCustomNumberConfigProviderBase.DataDefinitionsBase.RequireOnSaveColumn, purchaseCustomNumberConfig.RequireOnSave);
						insertStatement.AppendFormat("[{0}],", "REQUIRE_ON_SAVE");
                        insertValuesStatementBuilder.Append("@RequireOnSave,");
					}
					if (purchaseCustomNumberConfig.LoadSpan.ReadOnlyOnceSaved.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@ReadOnlyOnceSaved", Fenvolia.cSupport.Providers.Generated.PurchaseCustomNumberConfigProviderBase.DataDefinitionsBase.ReadOnlyOnceSavedColumn, purchaseCustomNumberConfig.ReadOnlyOnceSaved);
						insertStatement.AppendFormat("[{0}],", "READ_ONLY_ONCE_SAVED");
                        insertValuesStatementBuilder.Append("@ReadOnlyOnceSaved,");
					}
					if (purchaseCustomNumberConfig.LoadSpan.CustomPrefix.State == LoadSpanState.Dirty)
					{
						// A null string is sent as DBNull.Value so the column is stored as SQL
						// NULL; the suffix, both separators and the label below follow the same
						// pattern.
						if(purchaseCustomNumberConfig.CustomPrefix == null)
						{
							DataAccessService.AddParameter("@CustomPrefix", Fenvolia.cSupport.Providers.Generated.PurchaseCustomNumberConfigProviderBase.DataDefinitionsBase.CustomPrefixColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@CustomPrefix", Fenvolia.cSupport.Providers.Generated.PurchaseCustomNumberConfigProviderBase.DataDefinitionsBase.CustomPrefixColumn, purchaseCustomNumberConfig.CustomPrefix);
						}
						insertStatement.AppendFormat("[{0}],", "CUSTOM_PREFIX");
                        insertValuesStatementBuilder.Append("@CustomPrefix,");
					}
					if (purchaseCustomNumberConfig.LoadSpan.CustomSuffix.State == LoadSpanState.Dirty)
					{
						if(purchaseCustomNumberConfig.CustomSuffix == null)
						{
							DataAccessService.AddParameter("@CustomSuffix", Fenvolia.cSupport.Providers.Generated.PurchaseCustomNumberConfigProviderBase.DataDefinitionsBase.CustomSuffixColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@CustomSuffix", Fenvolia.cSupport.Providers.Generated.PurchaseCustomNumberConfigProviderBase.DataDefinitionsBase.CustomSuffixColumn, purchaseCustomNumberConfig.CustomSuffix);
						}
						insertStatement.AppendFormat("[{0}],", "CUSTOM_SUFFIX");
                        insertValuesStatementBuilder.Append("@CustomSuffix,");
					}
					if (purchaseCustomNumberConfig.LoadSpan.PrefixSeparator.State == LoadSpanState.Dirty)
					{
						if(purchaseCustomNumberConfig.PrefixSeparator == null)
						{
							DataAccessService.AddParameter("@PrefixSeparator", Fenvolia.cSupport.Providers.Generated.PurchaseCustomNumberConfigProviderBase.DataDefinitionsBase.PrefixSeparatorColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@PrefixSeparator", Fenvolia.cSupport.Providers.Generated.PurchaseCustomNumberConfigProviderBase.DataDefinitionsBase.PrefixSeparatorColumn, purchaseCustomNumberConfig.PrefixSeparator);
						}
						insertStatement.AppendFormat("[{0}],", "PREFIX_SEPARATOR");
                        insertValuesStatementBuilder.Append("@PrefixSeparator,");
					}
					if (purchaseCustomNumberConfig.LoadSpan.SuffixSeparator.State == LoadSpanState.Dirty)
					{
						if(purchaseCustomNumberConfig.SuffixSeparator == null)
						{
							DataAccessService.AddParameter("@SuffixSeparator", Fenvolia.cSupport.Providers.Generated.PurchaseCustomNumberConfigProviderBase.DataDefinitionsBase.SuffixSeparatorColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@SuffixSeparator", Fenvolia.cSupport.Providers.Generated.PurchaseCustomNumberConfigProviderBase.DataDefinitionsBase.SuffixSeparatorColumn, purchaseCustomNumberConfig.SuffixSeparator);
						}
						insertStatement.AppendFormat("[{0}],", "SUFFIX_SEPARATOR");
                        insertValuesStatementBuilder.Append("@SuffixSeparator,");
					}
					if (purchaseCustomNumberConfig.LoadSpan.SequenceStart.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@SequenceStart", Fenvolia.cSupport.Providers.Generated.PurchaseCustomNumberConfigProviderBase.DataDefinitionsBase.SequenceStartColumn, purchaseCustomNumberConfig.SequenceStart);
						insertStatement.AppendFormat("[{0}],", "SEQ_START");
                        insertValuesStatementBuilder.Append("@SequenceStart,");
					}
					if (purchaseCustomNumberConfig.LoadSpan.SequenceEnd.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@SequenceEnd", Fenvolia.cSupport.Providers.Generated.PurchaseCustomNumberConfigProviderBase.DataDefinitionsBase.SequenceEndColumn, purchaseCustomNumberConfig.SequenceEnd);
						insertStatement.AppendFormat("[{0}],", "SEQ_END");
                        insertValuesStatementBuilder.Append("@SequenceEnd,");
					}
					if (purchaseCustomNumberConfig.LoadSpan.LastSequenceDate.State == LoadSpanState.Dirty)
					{
						// DateTime.MinValue marks an absent date on the entity and is written as
						// SQL NULL; LoadFromReader passes the same MinValue as its fallback for
						// this column.
						if(purchaseCustomNumberConfig.LastSequenceDate == DateTime.MinValue)
						{
							DataAccessService.AddParameter("@LastSequenceDate", Fenvolia.cSupport.Providers.Generated.PurchaseCustomNumberConfigProviderBase.DataDefinitionsBase.LastSequenceDateColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@LastSequenceDate", Fenvolia.cSupport.Providers.Generated.PurchaseCustomNumberConfigProviderBase.DataDefinitionsBase.LastSequenceDateColumn, purchaseCustomNumberConfig.LastSequenceDate);
						}
						insertStatement.AppendFormat("[{0}],", "LAST_SEQ_DATE");
                        insertValuesStatementBuilder.Append("@LastSequenceDate,");
					}
					if (purchaseCustomNumberConfig.LoadSpan.LastSequenceNumber.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@LastSequenceNumber", Fenvolia.cSupport.Providers.Generated.PurchaseCustomNumberConfigProviderBase.DataDefinitionsBase.LastSequenceNumberColumn, purchaseCustomNumberConfig.LastSequenceNumber);
						insertStatement.AppendFormat("[{0}],", "LAST_SEQ_NUMBER");
                        insertValuesStatementBuilder.Append("@LastSequenceNumber,");
					}
					if (purchaseCustomNumberConfig.LoadSpan.RestartSequence.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@RestartSequence", Fenvolia.cSupport.Providers.Generated.PurchaseCustomNumberConfigProviderBase.DataDefinitionsBase.RestartSequenceColumn, purchaseCustomNumberConfig.RestartSequence);
						insertStatement.AppendFormat("[{0}],", "RESTART_SEQUENCE");
                        insertValuesStatementBuilder.Append("@RestartSequence,");
					}
					if (purchaseCustomNumberConfig.LoadSpan.CustomLabel.State == LoadSpanState.Dirty)
					{
						if(purchaseCustomNumberConfig.CustomLabel == null)
						{
							DataAccessService.AddParameter("@CustomLabel", Fenvolia.cSupport.Providers.Generated.PurchaseCustomNumberConfigProviderBase.DataDefinitionsBase.CustomLabelColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@CustomLabel", Fenvolia.cSupport.Providers.Generated.PurchaseCustomNumberConfigProviderBase.DataDefinitionsBase.CustomLabelColumn, purchaseCustomNumberConfig.CustomLabel);
						}
						insertStatement.AppendFormat("[{0}],", "CUSTOM_NUMBER_LABEL");
                        insertValuesStatementBuilder.Append("@CustomLabel,");
					}
					if (purchaseCustomNumberConfig.LoadSpan.PrefixType.State == LoadSpanState.Dirty)
					{
						// The enum is cast to int because PrefixTypeColumn is declared
						// ParameterType.Int32; LoadFromReader casts the stored integer back to
						// CustomNumberFixTypes.
						DataAccessService.AddParameter("@PrefixType", Fenvolia.cSupport.Providers.Generated.PurchaseCustomNumberConfigProviderBase.DataDefinitionsBase.PrefixTypeColumn, (int)purchaseCustomNumberConfig.PrefixType);
						insertStatement.AppendFormat("[{0}],", "PREFIX_TYPE");
                        insertValuesStatementBuilder.Append("@PrefixType,");
					}
					if (purchaseCustomNumberConfig.LoadSpan.SuffixType.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@SuffixType", Fenvolia.cSupport.Providers.Generated.PurchaseCustomNumberConfigProviderBase.DataDefinitionsBase.SuffixTypeColumn, (int)purchaseCustomNumberConfig.SuffixType);
						insertStatement.AppendFormat("[{0}],", "SUFFIX_TYPE");
                        insertValuesStatementBuilder.Append("@SuffixType,");
					}

					//	Remove the last comma
					insertStatement.Remove(insertStatement.Length - 1, 1);

                    // Drops the trailing comma left by the last placeholder and closes the VALUES
                    // list, matching the trim of the column list just above.
                    insertValuesStatementBuilder.Remove(insertValuesStatementBuilder.Length - 1, 1);
                    insertValuesStatementBuilder.Append(")");

                    insertStatement.Append(")");

                    // The VALUES clause is appended only after the column list's closing
                    // parenthesis, so the order of these Append calls gives the statement its
                    // shape.
                    insertStatement.Append(insertValuesStatementBuilder.ToString());
				}
				else
				{
					insertStatement.Append(" DEFAULT VALUES");
				}


				// The output parameter is added after every column parameter, and the SET is
				// appended to the same batch, so SCOPE_IDENTITY() returns the identity value this
				// INSERT produced in the same scope; the size 4 goes with ParameterType.Int32.
				DataAccessService.AddParameter("@identifier", ParameterDirection.Output,ParameterType.Int32 ,4);
				insertStatement.Append(" SET @identifier = SCOPE_IDENTITY()");

                // The INSERT and the identity capture run as one text batch in a single Execute
                // call.
                DataAccessService.Execute(CommandType.Text, insertStatement.ToString());

				// Reads the generated key from the output parameter; this has to happen before the
				// finally block clears the parameter list.
				DataAccessService.GetParameterValue("@identifier", out identifier);
			}
			catch (System.Data.SqlClient.SqlException sqlException)
			{
				// If the sql exception is a deadlock then retry the insert statement
				// just once.
				if (reTryOnSqlException && sqlException.Number == 1205 /* Deadlock */)
				{
					// Logged at Error level even though the insert is about to run again, so every
					// deadlock leaves a log entry.
					LoggingManager.Publish(
						string.Format("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}",
						Environment.NewLine,
					ExceptionManager.BuildMessage(sqlException)),
					LogEntryLevel.Error);

					// Clears the failed attempt's parameters first, since the retry adds each one
					// again. The retry passes false, so a second deadlock is rethrown, and the
					// early return skips SetIdentifier because the nested call has already set it.
					DataAccessService.ClearParameters();
					Insert(purchaseCustomNumberConfig, false);
					return;
				}
				else
				{
					// Any other SqlException, or a deadlock on the retry, propagates unchanged
					// once the finally block has cleared the parameters.
					throw;
				}
			}
			finally
			{
				// Runs on success, rethrow and retry alike, so the shared parameter list is empty
				// for whichever operation comes next.
				DataAccessService.ClearParameters();
			}
			
			//	Set the read-only properties
			purchaseCustomNumberConfig.SetIdentifier(identifier);
		}
		
		#endregion
		
		#region Public Update Methods

		/// <summary>
		/// Starts an update with one deadlock retry allowed; an entity whose span reports nothing
		/// to save returns without any database call.
		/// </summary>
		internal virtual void Update(PurchaseCustomNumberConfig purchaseCustomNumberConfig)
		{
			Update(purchaseCustomNumberConfig, true);
		}

		#endregion
		
		#region Private Update Methods

		private void Update(PurchaseCustomNumberConfig purchaseCustomNumberConfig, bool reTryOnSqlException)
		{
			ValidateEntity(purchaseCustomNumberConfig, "purchaseCustomNumberConfig");
			ValidateLoadSpan(purchaseCustomNumberConfig.LoadSpan, "purchaseCustomNumberConfig.LoadSpan");

			// IsBaseDirty false means the method returns before any SQL is built or any parameter
			// is added.
			if (!purchaseCustomNumberConfig.LoadSpan.IsBaseDirty)
			{
				return;
			}

            // Example with only SequenceEnd and RestartSequence dirty: UPDATE
            // CONFIG_PURCHASE_CUSTOM_NUMBER SET [SEQ_END] = @SequenceEnd,[RESTART_SEQUENCE] =
            // @RestartSequence WHERE ID = @identifier.
            StringBuilder updateStatement = new StringBuilder("UPDATE " + DataDefinitionsBase.Table + " SET ");

			try
			{
				// Each SET fragment ends in a comma and is paired with its parameter; the comma
				// after the last fragment is trimmed once every field has been checked.
				if (purchaseCustomNumberConfig.LoadSpan.Enable.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@Enable", Fenvolia.cSupport.Providers.Generated.PurchaseCustomNumberConfigProviderBase.DataDefinitionsBase.EnableColumn, purchaseCustomNumberConfig.Enable);
					updateStatement.AppendFormat("[{0}]{1}", "ENABLE", " = @Enable,");
				}
				if (purchaseCustomNumberConfig.LoadSpan.AutoGenerate.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@AutoGenerate", Fenvolia.cSupport.Providers.Generated.PurchaseCustomNumberConfigProviderBase.DataDefinitionsBase.AutoGenerateColumn, purchaseCustomNumberConfig.AutoGenerate);
					updateStatement.AppendFormat("[{0}]{1}", "AUTO_GENERATE", " = @AutoGenerate,");
				}
				if (purchaseCustomNumberConfig.LoadSpan.RequireOnSave.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@RequireOnSave", Fenvolia.cSupport.Providers.Generated.PurchaseCustomNumberConfigProviderBase.DataDefinitionsBase.RequireOnSaveColumn, purchaseCustomNumberConfig.RequireOnSave);
					updateStatement.AppendFormat("[{0}]{1}", "REQUIRE_ON_SAVE", " = @RequireOnSave,");
				}
				if (purchaseCustomNumberConfig.LoadSpan.ReadOnlyOnceSaved.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@ReadOnlyOnceSaved", Fenvolia.cSupport.Providers.Generated.PurchaseCustomNumberConfigProviderBase.DataDefinitionsBase.ReadOnlyOnceSavedColumn, purchaseCustomNumberConfig.ReadOnlyOnceSaved);
					updateStatement.AppendFormat("[{0}]{1}", "READ_ONLY_ONCE_SAVED", " = @ReadOnlyOnceSaved,");
				}
				if (purchaseCustomNumberConfig.LoadSpan.CustomPrefix.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@CustomPrefix", Fenvolia.cSupport.Providers.Generated.PurchaseCustomNumberConfigProviderBase.DataDefinitionsBase.CustomPrefixColumn, purchaseCustomNumberConfig.CustomPrefix);
					updateStatement.AppendFormat("[{0}]{1}", "CUSTOM_PREFIX", " = @CustomPrefix,");
				}
				if (purchaseCustomNumberConfig.LoadSpan.CustomSuffix.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@CustomSuffix", Fenvolia.cSupport.Providers.Generated.PurchaseCustomNumberConfigProviderBase.DataDefinitionsBase.CustomSuffixColumn, purchaseCustomNumberConfig.CustomSuffix);
					updateStatement.AppendFormat("[{0}]{1}", "CUSTOM_SUFFIX", " = @CustomSuffix,");
				}
				if (purchaseCustomNumberConfig.LoadSpan.PrefixSeparator.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@PrefixSeparator", Fenvolia.cSupport.Providers.Generated.PurchaseCustomNumberConfigProviderBase.DataDefinitionsBase.PrefixSeparatorColumn, purchaseCustomNumberConfig.PrefixSeparator);
					updateStatement.AppendFormat("[{0}]{1}", "PREFIX_SEPARATOR", " = @PrefixSeparator,");
				}
				if (purchaseCustomNumberConfig.LoadSpan.SuffixSeparator.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@SuffixSeparator", Fenvolia.cSupport.Providers.Generated.PurchaseCustomNumberConfigProviderBase.DataDefinitionsBase.SuffixSeparatorColumn, purchaseCustomNumberConfig.SuffixSeparator);
					updateStatement.AppendFormat("[{0}]{1}", "SUFFIX_SEPARATOR", " = @SuffixSeparator,");
				}
				if (purchaseCustomNumberConfig.LoadSpan.SequenceStart.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@SequenceStart", Fenvolia.cSupport.Providers.Generated.PurchaseCustomNumberConfigProviderBase.DataDefinitionsBase.SequenceStartColumn, purchaseCustomNumberConfig.SequenceStart);
					updateStatement.AppendFormat("[{0}]{1}", "SEQ_START", " = @SequenceStart,");
				}
				if (purchaseCustomNumberConfig.LoadSpan.SequenceEnd.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@SequenceEnd", Fenvolia.cSupport.Providers.Generated.PurchaseCustomNumberConfigProviderBase.DataDefinitionsBase.SequenceEndColumn, purchaseCustomNumberConfig.SequenceEnd);
					updateStatement.AppendFormat("[{0}]{1}", "SEQ_END", " = @SequenceEnd,");
				}
				if (purchaseCustomNumberConfig.LoadSpan.LastSequenceDate.State == LoadSpanState.Dirty)
				{
					// As in Insert, DateTime.MinValue marks an absent date and is written as SQL
					// NULL.
					if(purchaseCustomNumberConfig.LastSequenceDate == DateTime.MinValue)
					{
						DataAccessService.AddParameter("@LastSequenceDate", Fenvolia.cSupport.Providers.Generated.PurchaseCustomNumberConfigProviderBase.DataDefinitionsBase.LastSequenceDateColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@LastSequenceDate", Fenvolia.cSupport.Providers.Generated.PurchaseCustomNumberConfigProviderBase.DataDefinitionsBase.LastSequenceDateColumn, purchaseCustomNumberConfig.LastSequenceDate);
					}
 					updateStatement.AppendFormat("[{0}]{1}", "LAST_SEQ_DATE", " = @LastSequenceDate,");
				}
				if (purchaseCustomNumberConfig.LoadSpan.LastSequenceNumber.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@LastSequenceNumber", Fenvolia.cSupport.Providers.Generated.PurchaseCustomNumberConfigProviderBase.DataDefinitionsBase.LastSequenceNumberColumn, purchaseCustomNumberConfig.LastSequenceNumber);
					updateStatement.AppendFormat("[{0}]{1}", "LAST_SEQ_NUMBER", " = @LastSequenceNumber,");
				}
				if (purchaseCustomNumberConfig.LoadSpan.RestartSequence.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@RestartSequence", Fenvolia.cSupport.Providers.Generated.PurchaseCustomNumberConfigProviderBase.DataDefinitionsBase.RestartSequenceColumn, purchaseCustomNumberConfig.RestartSequence);
					updateStatement.AppendFormat("[{0}]{1}", "RESTART_SEQUENCE", " = @RestartSequence,");
				}
				if (purchaseCustomNumberConfig.LoadSpan.CustomLabel.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@CustomLabel", Fenvolia.cSupport.Providers.Generated.PurchaseCustomNumberConfigProviderBase.DataDefinitionsBase.CustomLabelColumn, purchaseCustomNumberConfig.CustomLabel);
					updateStatement.AppendFormat("[{0}]{1}", "CUSTOM_NUMBER_LABEL", " = @CustomLabel,");
				}
				if (purchaseCustomNumberConfig.LoadSpan.PrefixType.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@PrefixType", Fenvolia.cSupport.Providers.Generated.PurchaseCustomNumberConfigProviderBase.DataDefinitionsBase.PrefixTypeColumn, (int)purchaseCustomNumberConfig.PrefixType);
					updateStatement.AppendFormat("[{0}]{1}", "PREFIX_TYPE", " = @PrefixType,");
				}
				if (purchaseCustomNumberConfig.LoadSpan.SuffixType.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@SuffixType", Fenvolia.cSupport.Providers.Generated.PurchaseCustomNumberConfigProviderBase.DataDefinitionsBase.SuffixTypeColumn, (int)purchaseCustomNumberConfig.SuffixType);
					updateStatement.AppendFormat("[{0}]{1}", "SUFFIX_TYPE", " = @SuffixType,");
				}

				//	Remove the last comma
				updateStatement.Remove(updateStatement.Length - 1, 1);

				// The key parameter is added last; its name must match the @identifier placeholder
				// in this WHERE text, and only the row whose ID equals the entity's Identifier is
				// targeted.
				updateStatement.Append(" WHERE " + DataDefinitionsBase.Identifier + " = @identifier");
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, purchaseCustomNumberConfig.Identifier);
				DataAccessService.Execute(CommandType.Text, updateStatement.ToString());
			}
			catch (System.Data.SqlClient.SqlException sqlException)
			{
				// If the sql exception is a deadlock then retry the update statement
				// just once.
				if (reTryOnSqlException && sqlException.Number == 1205 /* Deadlock */)
				{
					LoggingManager.Publish(
						string.Format("A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}",
						Environment.NewLine,
					ExceptionManager.BuildMessage(sqlException)),
					LogEntryLevel.Error);

					// Clears the failed attempt's parameters before calling Update again with
					// retry disabled; nothing follows the catch but the finally block, which
					// clears the list once more after the nested call.
					DataAccessService.ClearParameters();
					Update(purchaseCustomNumberConfig, false);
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

		#region Private Load Methods
		
		/// <summary>
		/// Loads one row by the entity's own Identifier. The parameter is added before the reader
		/// opens and stays registered through any deadlock retry in the inner Load, which does not
		/// clear parameters; this finally block clears it once loading ends.
		/// </summary>
		protected PurchaseCustomNumberConfig Load(Entities.Generated.PurchaseCustomNumberConfigBase purchaseCustomNumberConfig)
		{
			ValidateEntity(purchaseCustomNumberConfig, "purchaseCustomNumberConfig");

			EntityQuery entityQuery = new EntityQuery();

			// Produces CONFIG_PURCHASE_CUSTOM_NUMBER.ID = @identifier; qualifying the column with
			// the table name keeps it unambiguous if the query joins other tables.
			entityQuery.CustomWhereCondition = string.Format("{0}.{1} = @identifier",
			                                                 DataDefinitionsBase.Table,
			                                                 DataDefinitionsBase.Identifier);

			try
			{
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, purchaseCustomNumberConfig.Identifier);

				return Load(purchaseCustomNumberConfig, entityQuery);

			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		
		}

		/// <summary>
		/// Keeps the retry flag out of the protected signature, so callers passing their own
		/// EntityQuery get one deadlock retry.
		/// </summary>
		protected PurchaseCustomNumberConfig Load(Entities.Generated.PurchaseCustomNumberConfigBase purchaseCustomNumberConfig, EntityQuery entityQuery)
		{
			return Load(purchaseCustomNumberConfig, entityQuery, true);
		}
		
		/// <summary>
		/// Fills the entity from the first row read and ignores any further rows; if no row comes
		/// back it throws EntryNotFoundException carrying the Identifier.
		/// </summary>
		private PurchaseCustomNumberConfig Load(Entities.Generated.PurchaseCustomNumberConfigBase purchaseCustomNumberConfig, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateEntity(purchaseCustomNumberConfig, "purchaseCustomNumberConfig");
		
			System.Data.IDataReader reader = null;
			
			try
			{
				reader = GetReader(purchaseCustomNumberConfig.LoadSpan, entityQuery);
				if (reader != null && reader.Read())
				{
					// Casts the base-typed argument to PurchaseCustomNumberConfig; the same object
					// is filled and returned.
					return LoadFromReader((PurchaseCustomNumberConfig)purchaseCustomNumberConfig, reader);
				}

				// Thrown inside the try, this is not a SqlException, so it bypasses the retry
				// branch and leaves after the finally block closes the reader.
				EntryNotFoundException entryNotFoundException = new EntryNotFoundException("No entry was found for the supplied Identifier.");
				entryNotFoundException.AdditionalInformation.Add("Identifier", purchaseCustomNumberConfig.Identifier.ToString());
				throw entryNotFoundException;
			}
			catch (System.Data.SqlClient.SqlException sqlException)
			{
				// If the sql exception is a deadlock then retry the select statement
				// just once.
				if (reTryOnSqlException && sqlException.Number == 1205 /* Deadlock */)
				{
					LoggingManager.Publish(
						string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}",
						Environment.NewLine,
					ExceptionManager.BuildMessage(sqlException)),
					LogEntryLevel.Error);

					// Closes the reader before the retry opens a new one.
					if (reader != null)
					{
						reader.Close();
					}

					// The retry reuses the same EntityQuery and any parameters still registered,
					// including @identifier added by the caller.
					return Load(purchaseCustomNumberConfig, entityQuery, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				// Closes the reader on every exit path, including the return of a filled entity
				// and the not-found throw.
				if (reader != null)
				{
					reader.Close();
				}
			}
		}
		
		/// <summary>
		/// Unlike the entity-based overload, returns null rather than throwing when no row matches,
		/// and builds the entity from the row's ID.
		/// </summary>
		protected PurchaseCustomNumberConfig Load(PurchaseCustomNumberConfigLoadSpan loadSpan, EntityQuery entityQuery)
		{
			return Load(loadSpan, entityQuery, true);
		}
		
		private PurchaseCustomNumberConfig Load(PurchaseCustomNumberConfigLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");		

			System.Data.IDataReader reader = null;
			
			try
			{
				reader = GetReader(loadSpan, entityQuery);
				if (reader != null && reader.Read())
				{
					// ID is always first in the select list (see GetColumnsToSelect), so it can be
					// read here to construct the entity before the remaining fields are copied; 0
					// is passed as the fallback.
					return LoadFromReader(new PurchaseCustomNumberConfig(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan), reader);
				}

				// Only the first matching row is used; which row that is depends on the filter and
				// sort in EntityQuery.
				return null;
			}
			catch (System.Data.SqlClient.SqlException sqlException)
			{
				// If the sql exception is a deadlock then retry the select statement
				// just once.
				if (reTryOnSqlException && sqlException.Number == 1205 /* Deadlock */)
				{
					LoggingManager.Publish(
						string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}",
						Environment.NewLine,
					ExceptionManager.BuildMessage(sqlException)),
					LogEntryLevel.Error);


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

		#region Private LoadCollection Methods

		/// <summary>
		/// A null query loads every row of the table with a timeout of 30; otherwise the query's
		/// own SqlTimeout applies. GetSelectStatement also accepts a null query and then adds no
		/// joins, filter, sort or paging.
		/// </summary>
		protected virtual PurchaseCustomNumberConfigCollection LoadCollection(PurchaseCustomNumberConfigLoadSpan loadSpan, EntityQuery entityQuery)
		{
			if (entityQuery != null)
			{
				return LoadCollection(loadSpan, entityQuery, entityQuery.SqlTimeout);
			}

			return LoadCollection(loadSpan, entityQuery, 30);
		}

		protected virtual PurchaseCustomNumberConfigCollection LoadCollection(PurchaseCustomNumberConfigLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			return LoadCollection(loadSpan, entityQuery, commandTimeout, true);
		}
		
		/// <summary>
		/// Returns an empty collection, never null, when no row matches. Each row yields a new
		/// entity built from that row's ID and the load span passed in.
		/// </summary>
		private PurchaseCustomNumberConfigCollection LoadCollection(PurchaseCustomNumberConfigLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			System.Data.IDataReader reader = null;
			PurchaseCustomNumberConfigCollection purchaseCustomNumberConfigCollection = new PurchaseCustomNumberConfigCollection();
			
			try
			{
				reader = GetReader(loadSpan, entityQuery, commandTimeout);
				if (reader != null && reader.Read())
				{
					// IsLoading is raised for the whole Add loop and lowered after the last row. A
					// do-while is used because the first Read already happened in the if
					// condition, so the first row is processed before the next Read.
					purchaseCustomNumberConfigCollection.IsLoading = true;
					PurchaseCustomNumberConfig purchaseCustomNumberConfig = null;
					do
					{
						purchaseCustomNumberConfig = new PurchaseCustomNumberConfig(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan);
						purchaseCustomNumberConfigCollection.Add(LoadFromReader(purchaseCustomNumberConfig, reader));
					}
					while (reader.Read());

					purchaseCustomNumberConfigCollection.IsLoading = false;
				}

				return purchaseCustomNumberConfigCollection;
			}
			catch (System.Data.SqlClient.SqlException sqlException)
			{
				// If the sql exception is a deadlock then retry the select statement
				// just once.
				if (reTryOnSqlException && sqlException.Number == 1205 /* Deadlock */)
				{
					LoggingManager.Publish(
						string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}",
						Environment.NewLine,
					ExceptionManager.BuildMessage(sqlException)),
					LogEntryLevel.Error);

					if (reader != null)
					{
						reader.Close();
					}

					// On a deadlock the partly filled collection is abandoned; the retry builds a
					// fresh collection from the start, so rows read before the failure are not
					// added twice.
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
		
		#region Public GetCollectionCount Methods

		/// <summary>
		/// Same timeout choice as LoadCollection: the query's SqlTimeout, or 30 when no query is
		/// given.
		/// </summary>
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
		
		/// <summary>
		/// Counts with SELECT COUNT(CONFIG_PURCHASE_CUSTOM_NUMBER.ID) FROM
		/// CONFIG_PURCHASE_CUSTOM_NUMBER followed by the query's joins and where clause; sort and
		/// paging settings are not applied, so the count covers all pages.
		/// </summary>
		private int GetCollectionCount(EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			StringBuilder selectCountStatement = new StringBuilder();
			selectCountStatement.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			if (entityQuery != null)
			{
				// Uses the same join and where calls as GetSelectStatement, so the count matches
				// the rows LoadCollection returns for the same query before paging.
				selectCountStatement.Append(entityQuery.GetJoinStatement(null));
				selectCountStatement.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
			}

			try
			{
				// The scalar is cast straight to Int32, which matches the int type SQL Server
				// returns for COUNT.
				return (Int32)DataAccessService.ExecuteScalar(CommandType.Text, selectCountStatement.ToString(), commandTimeout);
			}
			catch (System.Data.SqlClient.SqlException sqlException)
			{
				// If the sql exception is a deadlock then retry the select statement
				// just once.
				if (reTryOnSqlException && sqlException.Number == 1205 /* Deadlock */)
				{
					LoggingManager.Publish(
						string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}",
						Environment.NewLine,
					ExceptionManager.BuildMessage(sqlException)),
					LogEntryLevel.Error);


					// No reader is held here, so the retry only logs and calls again with retry
					// disabled.
					return GetCollectionCount(entityQuery, commandTimeout, false);
				}
				else
				{
					throw;
				}
			}
		}
		
		#endregion

		#region Private Methods
	
		/// <summary>
		/// Opens a reader with a fixed timeout of 30; both single-entity Load paths use this
		/// overload, while LoadCollection passes its own timeout.
		/// </summary>
		protected IDataReader GetReader(PurchaseCustomNumberConfigLoadSpan loadSpan, EntityQuery entityQuery)
		{
			return GetReader(loadSpan, entityQuery, 30);
		}
		
		/// <summary>
		/// The returned reader belongs to the caller, which has to close it; every Load and
		/// LoadCollection method here does so in a finally block.
		/// </summary>
		protected IDataReader GetReader(PurchaseCustomNumberConfigLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{	
			ValidateLoadSpan(loadSpan, "loadSpan");
			
			IDataReader reader = null;

			string sqlStatement = GetSelectStatement(loadSpan, entityQuery);
			
			DataAccessService.Execute(CommandType.Text, sqlStatement, out reader, commandTimeout);
				
			return reader;
		}
	
		/// <summary>
		/// Copies columns into the entity only when the span's LoadProperties is set; otherwise the
		/// entity is returned unchanged. A field is read only when its span entry is marked Load
		/// and not Dirty, the same test GetColumnsToSelect uses, so the reader is asked only for
		/// columns the SELECT included and unsaved edits are kept.
		/// </summary>
		protected PurchaseCustomNumberConfig LoadFromReader(PurchaseCustomNumberConfig purchaseCustomNumberConfig, IDataReader reader)
		{
			ValidateEntity(purchaseCustomNumberConfig, "purchaseCustomNumberConfig");
		
			if (purchaseCustomNumberConfig.LoadSpan.LoadProperties)
			{
			
				// All property writes happen between SetLoadingStatus(true) and
				// SetLoadingStatus(false); a new field has to be read inside this bracket.
				purchaseCustomNumberConfig.SetLoadingStatus(true);
			
				// Load properties from the reader
			
				if ((purchaseCustomNumberConfig.LoadSpan.Enable.Load) && (purchaseCustomNumberConfig.LoadSpan.Enable.State != LoadSpanState.Dirty))
				{
					purchaseCustomNumberConfig.Enable = DataAccessHelper.GetValueFromReader(reader, "ENABLE", false);
				}
			
				if ((purchaseCustomNumberConfig.LoadSpan.AutoGenerate.Load) && (purchaseCustomNumberConfig.LoadSpan.AutoGenerate.State != LoadSpanState.Dirty))
				{
					purchaseCustomNumberConfig.AutoGenerate = DataAccessHelper.GetValueFromReader(reader, "AUTO_GENERATE", false);
				}
			
				if ((purchaseCustomNumberConfig.LoadSpan.RequireOnSave.Load) && (purchaseCustomNumberConfig.LoadSpan.RequireOnSave.State != LoadSpanState.Dirty))
				{
					purchaseCustomNumberConfig.RequireOnSave = DataAccessHelper.GetValueFromReader(reader, "REQUIRE_ON_SAVE", false);
				}
			
				if ((purchaseCustomNumberConfig.LoadSpan.ReadOnlyOnceSaved.Load) && (purchaseCustomNumberConfig.LoadSpan.ReadOnlyOnceSaved.State != LoadSpanState.Dirty))
				{
					purchaseCustomNumberConfig.ReadOnlyOnceSaved = DataAccessHelper.GetValueFromReader(reader, "READ_ONLY_ONCE_SAVED", false);
				}
			
				if ((purchaseCustomNumberConfig.LoadSpan.CustomPrefix.Load) && (purchaseCustomNumberConfig.LoadSpan.CustomPrefix.State != LoadSpanState.Dirty))
				{
					// String columns pass string.Empty as the fallback value, while Insert writes
					// a null string as SQL NULL.
					purchaseCustomNumberConfig.CustomPrefix = DataAccessHelper.GetValueFromReader(reader, "CUSTOM_PREFIX", string.Empty);
				}
			
				if ((purchaseCustomNumberConfig.LoadSpan.CustomSuffix.Load) && (purchaseCustomNumberConfig.LoadSpan.CustomSuffix.State != LoadSpanState.Dirty))
				{
					purchaseCustomNumberConfig.CustomSuffix = DataAccessHelper.GetValueFromReader(reader, "CUSTOM_SUFFIX", string.Empty);
				}
			
				if ((purchaseCustomNumberConfig.LoadSpan.PrefixSeparator.Load) && (purchaseCustomNumberConfig.LoadSpan.PrefixSeparator.State != LoadSpanState.Dirty))
				{
					purchaseCustomNumberConfig.PrefixSeparator = DataAccessHelper.GetValueFromReader(reader, "PREFIX_SEPARATOR", string.Empty);
				}
			
				if ((purchaseCustomNumberConfig.LoadSpan.SuffixSeparator.Load) && (purchaseCustomNumberConfig.LoadSpan.SuffixSeparator.State != LoadSpanState.Dirty))
				{
					purchaseCustomNumberConfig.SuffixSeparator = DataAccessHelper.GetValueFromReader(reader, "SUFFIX_SEPARATOR", string.Empty);
				}
			
				if ((purchaseCustomNumberConfig.LoadSpan.SequenceStart.Load) && (purchaseCustomNumberConfig.LoadSpan.SequenceStart.State != LoadSpanState.Dirty))
				{
					purchaseCustomNumberConfig.SequenceStart = DataAccessHelper.GetValueFromReader(reader, "SEQ_START", 0);
				}
			
				if ((purchaseCustomNumberConfig.LoadSpan.SequenceEnd.Load) && (purchaseCustomNumberConfig.LoadSpan.SequenceEnd.State != LoadSpanState.Dirty))
				{
					purchaseCustomNumberConfig.SequenceEnd = DataAccessHelper.GetValueFromReader(reader, "SEQ_END", 0);
				}
			
				if ((purchaseCustomNumberConfig.LoadSpan.LastSequenceDate.Load) && (purchaseCustomNumberConfig.LoadSpan.LastSequenceDate.State != LoadSpanState.Dirty))
				{
					// DateTime.MinValue is passed as the fallback, the same value Insert and
					// Update turn into SQL NULL.
					purchaseCustomNumberConfig.LastSequenceDate = DataAccessHelper.GetValueFromReader(reader, "LAST_SEQ_DATE", DateTime.MinValue);
				}
			
				if ((purchaseCustomNumberConfig.LoadSpan.LastSequenceNumber.Load) && (purchaseCustomNumberConfig.LoadSpan.LastSequenceNumber.State != LoadSpanState.Dirty))
				{
					purchaseCustomNumberConfig.LastSequenceNumber = DataAccessHelper.GetValueFromReader(reader, "LAST_SEQ_NUMBER", 0);
				}
			
				if ((purchaseCustomNumberConfig.LoadSpan.RestartSequence.Load) && (purchaseCustomNumberConfig.LoadSpan.RestartSequence.State != LoadSpanState.Dirty))
				{
					purchaseCustomNumberConfig.RestartSequence = DataAccessHelper.GetValueFromReader(reader, "RESTART_SEQUENCE", false);
				}
			
				if ((purchaseCustomNumberConfig.LoadSpan.CustomLabel.Load) && (purchaseCustomNumberConfig.LoadSpan.CustomLabel.State != LoadSpanState.Dirty))
				{
					purchaseCustomNumberConfig.CustomLabel = DataAccessHelper.GetValueFromReader(reader, "CUSTOM_NUMBER_LABEL", string.Empty);
				}
			
				if ((purchaseCustomNumberConfig.LoadSpan.PrefixType.Load) && (purchaseCustomNumberConfig.LoadSpan.PrefixType.State != LoadSpanState.Dirty))
				{
					// The stored integer, or -1 as the fallback, is cast to CustomNumberFixTypes
					// with no range check, mirroring the int cast used when writing.
					purchaseCustomNumberConfig.PrefixType = (CustomNumberFixTypes)DataAccessHelper.GetValueFromReader(reader, "PREFIX_TYPE", -1);
				}
			
				if ((purchaseCustomNumberConfig.LoadSpan.SuffixType.Load) && (purchaseCustomNumberConfig.LoadSpan.SuffixType.State != LoadSpanState.Dirty))
				{
					purchaseCustomNumberConfig.SuffixType = (CustomNumberFixTypes)DataAccessHelper.GetValueFromReader(reader, "SUFFIX_TYPE", -1);
				}
			

				purchaseCustomNumberConfig.SetLoadingStatus(false);
			}
			
			return purchaseCustomNumberConfig;
		}
	
		/// <summary>
		/// Produces SELECT columns FROM table, then the joins, where clause and any ORDER BY; with
		/// paging enabled it wraps that query so only one page of rows comes back.
		/// </summary>
		protected string GetSelectStatement(PurchaseCustomNumberConfigLoadSpan loadSpan, EntityQuery entityQuery)
		{
		
			ValidateLoadSpan(loadSpan, "loadSpan");

			StringBuilder selectStatement = new StringBuilder("SELECT ");
			
			// Build the column names that will be selected
			// based on the input load span.
			string columnsToSelect = GetColumnsToSelect(loadSpan);

			selectStatement.Append(columnsToSelect);

			// Paging adds a ROW_NUMBER column ordered by the resolved sort expression, or by
			// CONFIG_PURCHASE_CUSTOM_NUMBER.ID when none is given, so each row has a position for
			// the page filter.
			if (entityQuery != null && entityQuery.EnablePaging)
			{
				selectStatement.Append(", ROW_NUMBER() OVER(ORDER BY ");

				if (string.IsNullOrEmpty(entityQuery.SortExpression))
				{
					selectStatement.Append(string.Format("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier));
				}
				else
				{
					// Resolve the property in the sort expression to
					// its correct table and column
					selectStatement.Append(entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
				}

				selectStatement.Append(") as RowNum");
			}

			selectStatement.AppendFormat(" FROM {0} ", DataDefinitionsBase.Table);

			if (entityQuery != null)
			{
				selectStatement.Append(entityQuery.GetJoinStatement(null));
				selectStatement.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
			}

			// ORDER BY is added only to an unpaged query; with paging on, the ordering lives in
			// ROW_NUMBER's OVER clause, because SQL Server rejects ORDER BY in a derived table
			// without TOP.
			if (entityQuery != null && !string.IsNullOrEmpty(entityQuery.SortExpression) && !entityQuery.EnablePaging)
			{
				selectStatement.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
			}

			if (entityQuery != null && entityQuery.EnablePaging)
			{
				// The whole statement so far becomes a derived table aliased with the table name,
				// so the table-qualified column list can be reused in the outer SELECT. Example
				// with StartRowIndex 20 and MaximumRows 10: RowNum BETWEEN 21 AND 30, ten rows,
				// since StartRowIndex counts from zero and BETWEEN includes both ends.
				selectStatement.Insert(0, string.Format("SELECT {0} FROM (", columnsToSelect));
				selectStatement.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", DataDefinitionsBase.Table, (entityQuery.StartRowIndex + 1), (entityQuery.StartRowIndex + entityQuery.MaximumRows));
			}

			return selectStatement.ToString();
		}

		/// <summary>
		/// ID is selected first without condition, because the load paths read it to construct
		/// entities. Each other column is added with a leading comma when its span entry is marked
		/// Load and not Dirty; with only Enable qualifying the result is
		/// CONFIG_PURCHASE_CUSTOM_NUMBER.ID, CONFIG_PURCHASE_CUSTOM_NUMBER.[ENABLE].
		/// </summary>
		protected string GetColumnsToSelect(PurchaseCustomNumberConfigLoadSpan loadSpan)
		{
			StringBuilder selectStatement = new StringBuilder();			

			selectStatement.AppendFormat("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);
			
			// Any change to this test must be made in LoadFromReader too, or the reader will be
			// asked for a column the SELECT left out.
			if ((loadSpan.Enable.Load) && (loadSpan.Enable.State != LoadSpanState.Dirty))
			{
				selectStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, "ENABLE");
			}
			
			if ((loadSpan.AutoGenerate.Load) && (loadSpan.AutoGenerate.State != LoadSpanState.Dirty))
			{
				selectStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, "AUTO_GENERATE");
			}
			
			if ((loadSpan.RequireOnSave.Load) && (loadSpan.RequireOnSave.State != LoadSpanState.Dirty))
			{
				selectStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, "REQUIRE_ON_SAVE");
			}
			
			if ((loadSpan.ReadOnlyOnceSaved.Load) && (loadSpan.ReadOnlyOnceSaved.State != LoadSpanState.Dirty))
			{
				selectStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, "READ_ONLY_ONCE_SAVED");
			}
			
			if ((loadSpan.CustomPrefix.Load) && (loadSpan.CustomPrefix.State != LoadSpanState.Dirty))
			{
				selectStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, "CUSTOM_PREFIX");
			}
			
			if ((loadSpan.CustomSuffix.Load) && (loadSpan.CustomSuffix.State != LoadSpanState.Dirty))
			{
				selectStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, "CUSTOM_SUFFIX");
			}
			
			if ((loadSpan.PrefixSeparator.Load) && (loadSpan.PrefixSeparator.State != LoadSpanState.Dirty))
			{
				selectStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, "PREFIX_SEPARATOR");
			}
			
			if ((loadSpan.SuffixSeparator.Load) && (loadSpan.SuffixSeparator.State != LoadSpanState.Dirty))
			{
				selectStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, "SUFFIX_SEPARATOR");
			}
			
			if ((loadSpan.SequenceStart.Load) && (loadSpan.SequenceStart.State != LoadSpanState.Dirty))
			{
				selectStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, "SEQ_START");
			}
			
			if ((loadSpan.SequenceEnd.Load) && (loadSpan.SequenceEnd.State != LoadSpanState.Dirty))
			{
				selectStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, "SEQ_END");
			}
			
			if ((loadSpan.LastSequenceDate.Load) && (loadSpan.LastSequenceDate.State != LoadSpanState.Dirty))
			{
				selectStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, "LAST_SEQ_DATE");
			}
			
			if ((loadSpan.LastSequenceNumber.Load) && (loadSpan.LastSequenceNumber.State != LoadSpanState.Dirty))
			{
				selectStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, "LAST_SEQ_NUMBER");
			}
			
			if ((loadSpan.RestartSequence.Load) && (loadSpan.RestartSequence.State != LoadSpanState.Dirty))
			{
				selectStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, "RESTART_SEQUENCE");
			}
			
			if ((loadSpan.CustomLabel.Load) && (loadSpan.CustomLabel.State != LoadSpanState.Dirty))
			{
				selectStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, "CUSTOM_NUMBER_LABEL");
			}
			
			if ((loadSpan.PrefixType.Load) && (loadSpan.PrefixType.State != LoadSpanState.Dirty))
			{
				selectStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, "PREFIX_TYPE");
			}
			
			if ((loadSpan.SuffixType.Load) && (loadSpan.SuffixType.State != LoadSpanState.Dirty))
			{
				selectStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, "SUFFIX_TYPE");
			}
			
			return selectStatement.ToString();
		}

		#endregion


		/// <summary>
		/// Protected, so only subclasses can create a provider.
		/// </summary>
		protected PurchaseCustomNumberConfigProviderBase() {}

		#region DataDefinitions

		/// <summary>
		/// Holds the table name, each column's name and a ColumnInfo pairing that name with its
		/// parameter type; parameter bindings and ResolvePropertyName draw on these, while the
		/// statements spell column names as literals that must agree with them.
		/// </summary>
		internal class DataDefinitionsBase
		{
			public const string Table = "CONFIG_PURCHASE_CUSTOM_NUMBER";
			public const string Identifier = "ID";
			public static readonly ColumnInfo IdentifierColumn = new ColumnInfo("ID", ParameterType.Int32);
			public const string Enable = "ENABLE";
			public static readonly ColumnInfo EnableColumn = new ColumnInfo("ENABLE", ParameterType.Boolean);
			public const string AutoGenerate = "AUTO_GENERATE";
			public static readonly ColumnInfo AutoGenerateColumn = new ColumnInfo("AUTO_GENERATE", ParameterType.Boolean);
			public const string RequireOnSave = "REQUIRE_ON_SAVE";
			public static readonly ColumnInfo RequireOnSaveColumn = new ColumnInfo("REQUIRE_ON_SAVE", ParameterType.Boolean);
			public const string ReadOnlyOnceSaved = "READ_ONLY_ONCE_SAVED";
			public static readonly ColumnInfo ReadOnlyOnceSavedColumn = new ColumnInfo("READ_ONLY_ONCE_SAVED", ParameterType.Boolean);
			public const string CustomPrefix = "CUSTOM_PREFIX";
			/// <summary>
			/// The string columns carry a size argument: 7 for prefix and suffix, 1 for each
			/// separator and 15 for the label; the other columns use types without one.
			/// </summary>
			public static readonly ColumnInfo CustomPrefixColumn = new ColumnInfo("CUSTOM_PREFIX", ParameterType.StringVariableLength, 7);
			public const string CustomSuffix = "CUSTOM_SUFFIX";
			public static readonly ColumnInfo CustomSuffixColumn = new ColumnInfo("CUSTOM_SUFFIX", ParameterType.StringVariableLength, 7);
			public const string PrefixSeparator = "PREFIX_SEPARATOR";
			public static readonly ColumnInfo PrefixSeparatorColumn = new ColumnInfo("PREFIX_SEPARATOR", ParameterType.StringVariableLength, 1);
			public const string SuffixSeparator = "SUFFIX_SEPARATOR";
			public static readonly ColumnInfo SuffixSeparatorColumn = new ColumnInfo("SUFFIX_SEPARATOR", ParameterType.StringVariableLength, 1);
			public const string SequenceStart = "SEQ_START";
			public static readonly ColumnInfo SequenceStartColumn = new ColumnInfo("SEQ_START", ParameterType.Int32);
			public const string SequenceEnd = "SEQ_END";
			public static readonly ColumnInfo SequenceEndColumn = new ColumnInfo("SEQ_END", ParameterType.Int32);
			public const string LastSequenceDate = "LAST_SEQ_DATE";
			public static readonly ColumnInfo LastSequenceDateColumn = new ColumnInfo("LAST_SEQ_DATE", ParameterType.DateTime);
			public const string LastSequenceNumber = "LAST_SEQ_NUMBER";
			public static readonly ColumnInfo LastSequenceNumberColumn = new ColumnInfo("LAST_SEQ_NUMBER", ParameterType.Int32);
			public const string RestartSequence = "RESTART_SEQUENCE";
			public static readonly ColumnInfo RestartSequenceColumn = new ColumnInfo("RESTART_SEQUENCE", ParameterType.Boolean);
			public const string CustomLabel = "CUSTOM_NUMBER_LABEL";
			public static readonly ColumnInfo CustomLabelColumn = new ColumnInfo("CUSTOM_NUMBER_LABEL", ParameterType.StringVariableLength, 15);
			public const string PrefixType = "PREFIX_TYPE";
			public static readonly ColumnInfo PrefixTypeColumn = new ColumnInfo("PREFIX_TYPE", ParameterType.Int32);
			public const string SuffixType = "SUFFIX_TYPE";
			public static readonly ColumnInfo SuffixTypeColumn = new ColumnInfo("SUFFIX_TYPE", ParameterType.Int32);


			/// <summary>
			/// This method will resolve the property name to its fully qualified property name.
			/// </summary>
			/// <param name="valueContainingPropertyName">The string value containing the property name that should be resolved</param>
			/// <param name="tableAlias">The table alias</param>
			/// <returns>A string value containing the property name to be resolved</returns>
			public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
			{
				// A null or empty alias falls back to the table name, so columns are always
				// qualified.
				if (string.IsNullOrEmpty(tableAlias))
				{
					tableAlias = Table;
				}

				string tableColumnFormat = tableAlias + ".";

				// Resolve the Identifier property
				if (valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier "))
				{
					// A match is either the bare property name or the name followed by a space, as
					// in a sort fragment like "Identifier DESC"; Replace then swaps every
					// occurrence of the name in the string for the qualified column.
					return valueContainingPropertyName.Replace("Identifier", tableColumnFormat + Identifier);
				}
				// Resolve the Enable property
				if (valueContainingPropertyName.Equals("Enable") || valueContainingPropertyName.StartsWith("Enable "))
				{
					// The checks run in a fixed order and the first match returns; because a
					// trailing space is required, a longer name that merely starts with a listed
					// one does not match it.
					return valueContainingPropertyName.Replace("Enable", tableColumnFormat + Enable);
				}
				// Resolve the AutoGenerate property
				if (valueContainingPropertyName.Equals("AutoGenerate") || valueContainingPropertyName.StartsWith("AutoGenerate "))
				{
					return valueContainingPropertyName.Replace("AutoGenerate", tableColumnFormat + AutoGenerate);
				}
				// Resolve the RequireOnSave property
				if (valueContainingPropertyName.Equals("RequireOnSave") || valueContainingPropertyName.StartsWith("RequireOnSave "))
				{
					return valueContainingPropertyName.Replace("RequireOnSave", tableColumnFormat + RequireOnSave);
				}
				// Resolve the ReadOnlyOnceSaved property
				if (valueContainingPropertyName.Equals("ReadOnlyOnceSaved") || valueContainingPropertyName.StartsWith("ReadOnlyOnceSaved "))
				{
					return valueContainingPropertyName.Replace("ReadOnlyOnceSaved", tableColumnFormat + ReadOnlyOnceSaved);
				}
				// Resolve the CustomPrefix property
				if (valueContainingPropertyName.Equals("CustomPrefix") || valueContainingPropertyName.StartsWith("CustomPrefix "))
				{
					return valueContainingPropertyName.Replace("CustomPrefix", tableColumnFormat + CustomPrefix);
				}
				// Resolve the CustomSuffix property
				if (valueContainingPropertyName.Equals("CustomSuffix") || valueContainingPropertyName.StartsWith("CustomSuffix "))
				{
					return valueContainingPropertyName.Replace("CustomSuffix", tableColumnFormat + CustomSuffix);
				}
				// Resolve the PrefixSeparator property
				if (valueContainingPropertyName.Equals("PrefixSeparator") || valueContainingPropertyName.StartsWith("PrefixSeparator "))
				{
					return valueContainingPropertyName.Replace("PrefixSeparator", tableColumnFormat + PrefixSeparator);
				}
				// Resolve the SuffixSeparator property
				if (valueContainingPropertyName.Equals("SuffixSeparator") || valueContainingPropertyName.StartsWith("SuffixSeparator "))
				{
					return valueContainingPropertyName.Replace("SuffixSeparator", tableColumnFormat + SuffixSeparator);
				}
				// Resolve the SequenceStart property
				if (valueContainingPropertyName.Equals("SequenceStart") || valueContainingPropertyName.StartsWith("SequenceStart "))
				{
					// Example with no alias: "SequenceStart DESC" becomes
					// "CONFIG_PURCHASE_CUSTOM_NUMBER.SEQ_START DESC".
					return valueContainingPropertyName.Replace("SequenceStart", tableColumnFormat + SequenceStart);
				}
				// Resolve the SequenceEnd property
				if (valueContainingPropertyName.Equals("SequenceEnd") || valueContainingPropertyName.StartsWith("SequenceEnd "))
				{
					return valueContainingPropertyName.Replace("SequenceEnd", tableColumnFormat + SequenceEnd);
				}
				// Resolve the LastSequenceDate property
				if (valueContainingPropertyName.Equals("LastSequenceDate") || valueContainingPropertyName.StartsWith("LastSequenceDate "))
				{
					return valueContainingPropertyName.Replace("LastSequenceDate", tableColumnFormat + LastSequenceDate);
				}
				// Resolve the LastSequenceNumber property
				if (valueContainingPropertyName.Equals("LastSequenceNumber") || valueContainingPropertyName.StartsWith("LastSequenceNumber "))
				{
					return valueContainingPropertyName.Replace("LastSequenceNumber", tableColumnFormat + LastSequenceNumber);
				}
				// Resolve the RestartSequence property
				if (valueContainingPropertyName.Equals("RestartSequence") || valueContainingPropertyName.StartsWith("RestartSequence "))
				{
					return valueContainingPropertyName.Replace("RestartSequence", tableColumnFormat + RestartSequence);
				}
				// Resolve the CustomLabel property
				if (valueContainingPropertyName.Equals("CustomLabel") || valueContainingPropertyName.StartsWith("CustomLabel "))
				{
					return valueContainingPropertyName.Replace("CustomLabel", tableColumnFormat + CustomLabel);
				}
				// Resolve the PrefixType property
				if (valueContainingPropertyName.Equals("PrefixType") || valueContainingPropertyName.StartsWith("PrefixType "))
				{
					return valueContainingPropertyName.Replace("PrefixType", tableColumnFormat + PrefixType);
				}
				// Resolve the SuffixType property
				if (valueContainingPropertyName.Equals("SuffixType") || valueContainingPropertyName.StartsWith("SuffixType "))
				{
					return valueContainingPropertyName.Replace("SuffixType", tableColumnFormat + SuffixType);
				}
			

				// Any name not listed ends here, including raw column names such as SEQ_START and
				// names in other casing, since Equals and StartsWith compare case-sensitively.
				throw new NotSupportedException(string.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
			}
		}

		#endregion	
	}
}
