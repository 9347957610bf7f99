/*
 * Reads and writes rows of the CONFIG_CHANGE_CUSTOM_NUMBER table for ChangeCustomNumberConfig
 * entities, building every INSERT, UPDATE, SELECT and COUNT statement as text at run time. The
 * entity's load span decides the columns: only Dirty fields are written, and only fields marked
 * Load that are not Dirty are selected and copied back from a reader. Every command goes through
 * the shared DataAccessService, whose parameter list is filled before execution and cleared
 * afterwards, so each method must leave it empty. Each public entry point passes a retry flag of
 * true, and a SqlException numbered 1205 re-runs the same operation once with the flag set to
 * false.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;
using Fenvolia.Data;
using Fenvolia.Data.Access;
using Fenvolia.Exceptions;
using Fenvolia.LoggingManagement;

namespace Fenvolia.cSupport.Providers.Generated
{
    /// <summary>
    /// Provides the base implementation for the ChangeCustomNumberConfig provider.
    /// </summary>
    internal abstract class ChangeCustomNumberConfigProviderBase : ProviderBase
    {
        #region Get methods

        /// <summary>
        /// Gets a <see cref="ChangeCustomNumberConfig"/> object.
        /// </summary>
        /// <param name="identifier">The identifier.</param>
        /// <param name="loadSpan">The load span.</param>
        internal virtual ChangeCustomNumberConfig Get(Int32 identifier, ChangeCustomNumberConfigLoadSpan loadSpan)
        {
            // Both checks run before any entity is built or any SQL runs, so a bad identifier or
            // load span fails without touching the database.
            this.ValidateIdentifier(identifier);
            this.ValidateLoadSpan(loadSpan, "loadSpan");

            // The new entity carries only its identifier and load span. Load fills it from the row
            // with that ID and returns this same instance, because LoadFromReader hands back the
            // object it was given.
            ChangeCustomNumberConfig changeCustomNumberConfig = new ChangeCustomNumberConfig(identifier, loadSpan);
            return this.Load(changeCustomNumberConfig);
        }

        /// <summary>
        /// Fills a <see cref="ChangeCustomNumberConfig"/> object.
        /// </summary>
        /// <param name="changeCustomNumberConfig">The change custom number config.</param>
        internal virtual void Fill(ChangeCustomNumberConfigBase changeCustomNumberConfig)
        {
            // The return value can be ignored because Load fills the passed object in place. When
            // no row matches its Identifier, Load throws EntryNotFoundException rather than
            // leaving the object unfilled.
            this.Load(changeCustomNumberConfig);
        }

        #endregion

        #region Insert methods

        /// <summary>
        /// Inserts a ChangeCustomNumberConfig object.
        /// </summary>
        /// <param name="changeCustomNumberConfig">The entity to insert.</param>
        internal virtual void Insert(ChangeCustomNumberConfig changeCustomNumberConfig)
        {
            // Public inserts start with retrying allowed, so a failing insert is attempted at most
            // twice.
            this.Insert(changeCustomNumberConfig, true);
        }

        /// <summary>
        /// Inserts a ChangeCustomNumberConfig object.
        /// </summary>
        /// <param name="changeCustomNumberConfig">The ChangeCustomNumberConfig object to insert.</param>
        /// <param name="reTryOnSqlException">Indicates whether to retry on SqlException.</param>
        private void Insert(ChangeCustomNumberConfig changeCustomNumberConfig, Boolean reTryOnSqlException)
        {
            // This call passes false as a third argument, which Update's call to ValidateEntity
            // does not pass. The load span is checked separately because every column decision
            // below reads from it.
            this.ValidateEntity(changeCustomNumberConfig, "changeCustomNumberConfig", false);
            this.ValidateLoadSpan(changeCustomNumberConfig.LoadSpan, "changeCustomNumberConfig.LoadSpan");

            // Stays 0 if execution fails. It is overwritten from the output parameter only after a
            // successful Execute.
            Int32 identifier = 0;

            try
            {
                // The statement gets either an explicit column list with matching VALUES, or
                // DEFAULT VALUES when nothing in the load span is dirty.
                StringBuilder query = new StringBuilder("INSERT INTO CONFIG_CHANGE_CUSTOM_NUMBER");

                // Only when the load span reports dirty state are columns listed. Otherwise the
                // else branch inserts a row made entirely of column defaults.
                if (changeCustomNumberConfig.LoadSpan.IsDirty)
                {
                    query.Append(" (");

                    // Column names and placeholders are built side by side so the n-th column
                    // always lines up with the n-th value. With only Enable and CustomPrefix
                    // dirty, the two builders reach " ([ENABLE],[CUSTOM_PREFIX]," and " VALUES
                    // (@Enable,@CustomPrefix,".
                    StringBuilder values = new StringBuilder(" VALUES (");

                    // Each block below does three things in step: it registers a named parameter,
                    // appends the bracketed column name, and appends the matching placeholder.
                    // Dropping any one of the three leaves the column list, the value list and the
                    // parameters out of agreement.
                    if (changeCustomNumberConfig.LoadSpan.Enable.State == LoadSpanState.Dirty)
                    {
                        this.DataAccessService.AddParameter(
                            "@Enable",
                            DataDefinitionsBase.EnableColumn,
                            changeCustomNumberConfig.Enable);

                        // Column names are wrapped in square brackets, and each entry ends with a
                        // comma that is trimmed once all columns have been added.
                        query.AppendFormat("[{0}],", DataDefinitionsBase.Enable);
                        values.Append("@Enable,");
                    }

                    if (changeCustomNumberConfig.LoadSpan.AutoGenerate.State == LoadSpanState.Dirty)
                    {
                        this.DataAccessService.AddParameter(
                            "@AutoGenerate",
                            DataDefinitionsBase.AutoGenerateColumn,
                            changeCustomNumberConfig.AutoGenerate);

                        query.AppendFormat("[{0}],", DataDefinitionsBase.AutoGenerate);
                        values.Append("@AutoGenerate,");
                    }

                    if (changeCustomNumberConfig.LoadSpan.RequireOnSave.State == LoadSpanState.Dirty)
                    {
                        this.DataAccessService.AddParameter(
                            "@RequireOnSave",
                            DataDefinitionsBase.RequireOnSaveColumn,
                            changeCustomNumberConfig.RequireOnSave);

                        query.AppendFormat("[{0}],", DataDefinitionsBase.RequireOnSave);
                        values.Append("@RequireOnSave,");
                    }

                    if (changeCustomNumberConfig.LoadSpan.ReadOnlyOnceSaved.State == LoadSpanState.Dirty)
                    {
                        this.DataAccessService.AddParameter(
                            "@ReadOnlyOnceSaved",
                            DataDefinitionsBase.ReadOnlyOnceSavedColumn,
                            changeCustomNumberConfig.ReadOnlyOnceSaved);

                        query.AppendFormat("[{0}],", DataDefinitionsBase.ReadOnlyOnceSaved);
                        values.Append("@ReadOnlyOnceSaved,");
                    }

                    if (changeCustomNumberConfig.LoadSpan.CustomPrefix.State == LoadSpanState.Dirty)
                    {
                        // A null string is sent as DBNull.Value, so the column is stored as SQL
                        // NULL instead of passing a null object as the parameter value.
                        if (changeCustomNumberConfig.CustomPrefix == null)
                        {
                            this.DataAccessService.AddParameter(
                                "@CustomPrefix",
                                DataDefinitionsBase.CustomPrefixColumn,
                                DBNull.Value);
                        }
                        else
                        {
                            this.DataAccessService.AddParameter(
                                "@CustomPrefix",
                                DataDefinitionsBase.CustomPrefixColumn,
                                changeCustomNumberConfig.CustomPrefix);
                        }

                        // The column and placeholder are appended once, whichever of the two
                        // parameter values was chosen above.
                        query.AppendFormat("[{0}],", DataDefinitionsBase.CustomPrefix);
                        values.Append("@CustomPrefix,");
                    }

                    if (changeCustomNumberConfig.LoadSpan.CustomSuffix.State == LoadSpanState.Dirty)
                    {
                        // Same null-to-DBNull rule as CustomPrefix.
                        if (changeCustomNumberConfig.CustomSuffix == null)
                        {
                            this.DataAccessService.AddParameter(
                                "@CustomSuffix",
                                DataDefinitionsBase.CustomSuffixColumn,
                                DBNull.Value);
                        }
                        else
                        {
                            this.DataAccessService.AddParameter(
                                "@CustomSuffix",
                                DataDefinitionsBase.CustomSuffixColumn,
                                changeCustomNumberConfig.CustomSuffix);
                        }

                        query.AppendFormat("[{0}],", DataDefinitionsBase.CustomSuffix);
                        values.Append("@CustomSuffix,");
                    }

                    if (changeCustomNumberConfig.LoadSpan.PrefixSeparator.State == LoadSpanState.Dirty)
                    {
                        // Same null-to-DBNull rule as CustomPrefix.
                        if (changeCustomNumberConfig.PrefixSeparator == null)
                        {
                            this.DataAccessService.AddParameter(
                                "@PrefixSeparator",
                                DataDefinitionsBase.PrefixSeparatorColumn,
                                DBNull.Value);
                        }
                        else
                        {
                            this.DataAccessService.AddParameter(
                                "@PrefixSeparator",
                                DataDefinitionsBase.PrefixSeparatorColumn,
                                changeCustomNumberConfig.PrefixSeparator);
                        }

                        query.AppendFormat("[{0}],", DataDefinitionsBase.PrefixSeparator);
                        values.Append("@PrefixSeparator,");
                    }

                    if (changeCustomNumberConfig.LoadSpan.SuffixSeparator.State == LoadSpanState.Dirty)
                    {
                        // Same null-to-DBNull rule as CustomPrefix.
                        if (changeCustomNumberConfig.SuffixSeparator == null)
                        {
                            this.DataAccessService.AddParameter(
                                "@SuffixSeparator",
                                DataDefinitionsBase.SuffixSeparatorColumn,
                                DBNull.Value);
                        }
                        else
                        {
                            this.DataAccessService.AddParameter(
                                "@SuffixSeparator",
                                DataDefinitionsBase.SuffixSeparatorColumn,
                                changeCustomNumberConfig.SuffixSeparator);
                        }

                        query.AppendFormat("[{0}],", DataDefinitionsBase.SuffixSeparator);
                        values.Append("@SuffixSeparator,");
                    }

                    if (changeCustomNumberConfig.LoadSpan.SequenceStart.State == LoadSpanState.Dirty)
                    {
                        this.DataAccessService.AddParameter(
                            "@SequenceStart",
                            DataDefinitionsBase.SequenceStartColumn,
                            changeCustomNumberConfig.SequenceStart);

                        query.AppendFormat("[{0}],", DataDefinitionsBase.SequenceStart);
                        values.Append("@SequenceStart,");
                    }

                    if (changeCustomNumberConfig.LoadSpan.SequenceEnd.State == LoadSpanState.Dirty)
                    {
                        this.DataAccessService.AddParameter(
                            "@SequenceEnd",
                            DataDefinitionsBase.SequenceEndColumn,
                            changeCustomNumberConfig.SequenceEnd);

                        query.AppendFormat("[{0}],", DataDefinitionsBase.SequenceEnd);
                        values.Append("@SequenceEnd,");
                    }

                    if (changeCustomNumberConfig.LoadSpan.LastSequenceDate.State == LoadSpanState.Dirty)
                    {
                        // DateTime.MinValue is written as SQL NULL. LoadFromReader passes the same
                        // DateTime.MinValue as its fallback when reading this column back.
                        if (changeCustomNumberConfig.LastSequenceDate == DateTime.MinValue)
                        {
                            this.DataAccessService.AddParameter(
                                "@LastSequenceDate",
                                DataDefinitionsBase.LastSequenceDateColumn,
                                DBNull.Value);
                        }
                        else
                        {
                            this.DataAccessService.AddParameter(
                                "@LastSequenceDate",
                                DataDefinitionsBase.LastSequenceDateColumn,
                                changeCustomNumberConfig.LastSequenceDate);
                        }

                        query.AppendFormat("[{0}],", DataDefinitionsBase.LastSequenceDate);
                        values.Append("@LastSequenceDate,");
                    }

                    if (changeCustomNumberConfig.LoadSpan.LastSequenceNumber.State == LoadSpanState.Dirty)
                    {
                        this.DataAccessService.AddParameter(
                            "@LastSequenceNumber",
                            DataDefinitionsBase.LastSequenceNumberColumn,
                            changeCustomNumberConfig.LastSequenceNumber);

                        query.AppendFormat("[{0}],", DataDefinitionsBase.LastSequenceNumber);
                        values.Append("@LastSequenceNumber,");
                    }

                    if (changeCustomNumberConfig.LoadSpan.RestartSequence.State == LoadSpanState.Dirty)
                    {
                        this.DataAccessService.AddParameter(
                            "@RestartSequence",
                            DataDefinitionsBase.RestartSequenceColumn,
                            changeCustomNumberConfig.RestartSequence);

                        query.AppendFormat("[{0}],", DataDefinitionsBase.RestartSequence);
                        values.Append("@RestartSequence,");
                    }

                    if (changeCustomNumberConfig.LoadSpan.CustomLabel.State == LoadSpanState.Dirty)
                    {
                        // Same null-to-DBNull rule as the other string columns.
                        if (changeCustomNumberConfig.CustomLabel == null)
                        {
                            this.DataAccessService.AddParameter(
                                "@CustomLabel",
                                DataDefinitionsBase.CustomLabelColumn,
                                DBNull.Value);
                        }
                        else
                        {
                            this.DataAccessService.AddParameter(
                                "@CustomLabel",
                                DataDefinitionsBase.CustomLabelColumn,
                                changeCustomNumberConfig.CustomLabel);
                        }

                        query.AppendFormat("[{0}],", DataDefinitionsBase.CustomLabel);
                        values.Append("@CustomLabel,");
                    }

                    if (changeCustomNumberConfig.LoadSpan.PrefixType.State == LoadSpanState.Dirty)
                    {
                        // The enum is cast to Int32 to match the Int type declared for
                        // PrefixTypeColumn.
                        this.DataAccessService.AddParameter(
                            "@PrefixType",
                            DataDefinitionsBase.PrefixTypeColumn,
                            (Int32)changeCustomNumberConfig.PrefixType);

                        query.AppendFormat("[{0}],", DataDefinitionsBase.PrefixType);
                        values.Append("@PrefixType,");
                    }

                    if (changeCustomNumberConfig.LoadSpan.SuffixType.State == LoadSpanState.Dirty)
                    {
                        // Same enum-to-Int32 cast as PrefixType.
                        this.DataAccessService.AddParameter(
                            "@SuffixType",
                            DataDefinitionsBase.SuffixTypeColumn,
                            (Int32)changeCustomNumberConfig.SuffixType);

                        query.AppendFormat("[{0}],", DataDefinitionsBase.SuffixType);
                        values.Append("@SuffixType,");
                    }

                    // Removes the comma left by the last column appended. Example: "
                    // ([ENABLE],[CUSTOM_PREFIX]," becomes " ([ENABLE],[CUSTOM_PREFIX]".
                    query.Remove(
                        query.Length - 1,
                        1);

                    // Trims the matching trailing comma from the placeholder list.
                    values.Remove(
                        values.Length - 1,
                        1);

                    // Closes the VALUES list. The column list is closed next and then followed by
                    // the values, giving "INSERT INTO CONFIG_CHANGE_CUSTOM_NUMBER
                    // ([ENABLE],[CUSTOM_PREFIX]) VALUES (@Enable,@CustomPrefix)".
                    values.Append(")");

                    query.Append(")");
                    // The values text is appended only after both parentheses are closed, so the
                    // column list always comes before VALUES.
                    query.Append(values.ToString());
                }
                else
                {
                    // With no dirty fields the statement becomes "INSERT INTO
                    // CONFIG_CHANGE_CUSTOM_NUMBER DEFAULT VALUES".
                    query.Append(" DEFAULT VALUES");
                }

                // This output parameter is added on both branches. It has no input value and
                // receives the new row's identity once the batch runs.
                this.DataAccessService.AddParameter(
                    "@identifier",
                    ParameterDirection.Output,
                    ParameterType.Int,
                    4);

                // The assignment runs in the same batch as the INSERT. SCOPE_IDENTITY therefore
                // returns the identity generated in this batch's scope and not one created by a
                // trigger.
                query.Append(" SET @identifier = SCOPE_IDENTITY()");

                // Runs the complete text batch with every parameter registered above.
                this.DataAccessService.Execute(
                    CommandType.Text,
                    query.ToString());

                // Reads the output parameter into identifier before the finally block clears the
                // parameter list.
                this.DataAccessService.GetParameterValue(
                    "@identifier",
                    out identifier);
            }
            catch (SqlException ex)
            {
                // Only SqlException number 1205 is retried, and only on the first attempt. Any
                // other SqlException, or a second failure, is rethrown to the caller.
                if (reTryOnSqlException && ex.Number == 1205)
                {
                    // The warning joins a fixed message, a newline and the details that
                    // ExceptionManager builds from the exception.
                    string message = string.Format(
                        "A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}",
                        Environment.NewLine,
                        ExceptionManager.BuildMessage(ex));

                    // The failure is logged at Warning level because the operation is about to be
                    // repeated rather than given up.
                    LoggingManager.Publish(
                        message,
                        LogEntryLevel.Warning);

                    // The parameters must be cleared before recursing. The nested Insert re-adds
                    // every parameter under the same names, including @identifier.
                    this.DataAccessService.ClearParameters();

                    // Passing false means a second 1205 from the nested call is rethrown instead
                    // of starting a third attempt.
                    this.Insert(changeCustomNumberConfig, false);

                    // Returning here skips the SetIdentifier call below, because the nested Insert
                    // has already set the identifier on success. The finally block still runs.
                    return;
                }
                else
                {
                    // A bare throw rethrows the original exception with its stack trace intact.
                    throw;
                }
            }
            finally
            {
                // Runs on success, on rethrow and after a retry, so the shared DataAccessService
                // never carries this insert's parameters into the next command.
                this.DataAccessService.ClearParameters();
            }

            // Reached only after a successful first attempt. The entity receives the database
            // identity, which Update later uses in its WHERE clause.
            changeCustomNumberConfig.SetIdentifier(identifier);
        }

        #endregion

        #region Update methods

        /// <summary>
        /// Updates a ChangeCustomNumberConfig object.
        /// </summary>
        /// <param name="changeCustomNumberConfig">The entity to update.</param>
        internal virtual void Update(ChangeCustomNumberConfig changeCustomNumberConfig)
        {
            // Public updates start with retrying allowed, giving at most two attempts.
            this.Update(changeCustomNumberConfig, true);
        }

        /// <summary>
        /// Updates a ChangeCustomNumberConfig object.
        /// </summary>
        /// <param name="changeCustomNumberConfig">The ChangeCustomNumberConfig object to update.</param>
        /// <param name="reTryOnSqlException">Indicates whether to retry on SqlException.</param>
        private void Update(ChangeCustomNumberConfig changeCustomNumberConfig, Boolean reTryOnSqlException)
        {
            this.ValidateEntity(changeCustomNumberConfig, "changeCustomNumberConfig");
            this.ValidateLoadSpan(changeCustomNumberConfig.LoadSpan, "changeCustomNumberConfig.LoadSpan");

            // When nothing in the load span is dirty at the base level, the method returns before
            // any SQL is built. The cast throws InvalidCastException if the load span does not
            // derive from ChangeCustomNumberConfigLoadSpanBase.
            if (!((ChangeCustomNumberConfigLoadSpanBase)changeCustomNumberConfig.LoadSpan).IsBaseDirty) return;

            // Each dirty field appends "[COLUMN] = @Param," to this builder. The trailing comma is
            // removed after the last one.
            StringBuilder sb = new StringBuilder("UPDATE CONFIG_CHANGE_CUSTOM_NUMBER SET ");

            try
            {
                // Each block pairs one AddParameter call with one SET fragment, mirroring the
                // Insert blocks.
                if (changeCustomNumberConfig.LoadSpan.Enable.State == LoadSpanState.Dirty)
                {
                    this.DataAccessService.AddParameter(
                        "@Enable",
                        DataDefinitionsBase.EnableColumn,
                        changeCustomNumberConfig.Enable);

                    // Produces "[ENABLE] = @Enable," because the format puts the bracketed column
                    // name before the fixed assignment text.
                    sb.AppendFormat("[{0}]{1}", DataDefinitionsBase.Enable, " = @Enable,");
                }

                if (changeCustomNumberConfig.LoadSpan.AutoGenerate.State == LoadSpanState.Dirty)
                {
                    this.DataAccessService.AddParameter(
                        "@AutoGenerate",
                        DataDefinitionsBase.AutoGenerateColumn,
                        changeCustomNumberConfig.AutoGenerate);

                    sb.AppendFormat("[{0}]{1}", DataDefinitionsBase.AutoGenerate, " = @AutoGenerate,");
                }

                if (changeCustomNumberConfig.LoadSpan.RequireOnSave.State == LoadSpanState.Dirty)
                {
                    this.DataAccessService.AddParameter(
                        "@RequireOnSave",
                        DataDefinitionsBase.RequireOnSaveColumn,
                        changeCustomNumberConfig.RequireOnSave);

                    sb.AppendFormat("[{0}]{1}", DataDefinitionsBase.RequireOnSave, " = @RequireOnSave,");
                }

                if (changeCustomNumberConfig.LoadSpan.ReadOnlyOnceSaved.State == LoadSpanState.Dirty)
                {
                    this.DataAccessService.AddParameter(
                        "@ReadOnlyOnceSaved",
                        DataDefinitionsBase.ReadOnlyOnceSavedColumn,
                        changeCustomNumberConfig.ReadOnlyOnceSaved);

                    sb.AppendFormat("[{0}]{1}", DataDefinitionsBase.ReadOnlyOnceSaved, " = @ReadOnlyOnceSaved,");
                }

                if (changeCustomNumberConfig.LoadSpan.CustomPrefix.State == LoadSpanState.Dirty)
                {
                    this.DataAccessService.AddParameter(
                        "@CustomPrefix",
                        DataDefinitionsBase.CustomPrefixColumn,
                        changeCustomNumberConfig.CustomPrefix);

                    sb.AppendFormat("[{0}]{1}", DataDefinitionsBase.CustomPrefix, " = @CustomPrefix,");
                }

                if (changeCustomNumberConfig.LoadSpan.CustomSuffix.State == LoadSpanState.Dirty)
                {
                    this.DataAccessService.AddParameter(
                        "@CustomSuffix",
                        DataDefinitionsBase.CustomSuffixColumn,
                        changeCustomNumberConfig.CustomSuffix);

                    sb.AppendFormat("[{0}]{1}", DataDefinitionsBase.CustomSuffix, " = @CustomSuffix,");
                }

                if (changeCustomNumberConfig.LoadSpan.PrefixSeparator.State == LoadSpanState.Dirty)
                {
                    this.DataAccessService.AddParameter(
                        "@PrefixSeparator",
                        DataDefinitionsBase.PrefixSeparatorColumn,
                        changeCustomNumberConfig.PrefixSeparator);

                    sb.AppendFormat("[{0}]{1}", DataDefinitionsBase.PrefixSeparator, " = @PrefixSeparator,");
                }

                if (changeCustomNumberConfig.LoadSpan.SuffixSeparator.State == LoadSpanState.Dirty)
                {
                    this.DataAccessService.AddParameter(
                        "@SuffixSeparator",
                        DataDefinitionsBase.SuffixSeparatorColumn,
                        changeCustomNumberConfig.SuffixSeparator);

                    sb.AppendFormat("[{0}]{1}", DataDefinitionsBase.SuffixSeparator, " = @SuffixSeparator,");
                }

                if (changeCustomNumberConfig.LoadSpan.SequenceStart.State == LoadSpanState.Dirty)
                {
                    this.DataAccessService.AddParameter(
                        "@SequenceStart",
                        DataDefinitionsBase.SequenceStartColumn,
                        changeCustomNumberConfig.SequenceStart);

                    sb.AppendFormat("[{0}]{1}", DataDefinitionsBase.SequenceStart, " = @SequenceStart,");
                }

                if (changeCustomNumberConfig.LoadSpan.SequenceEnd.State == LoadSpanState.Dirty)
                {
                    this.DataAccessService.AddParameter(
                        "@SequenceEnd",
                        DataDefinitionsBase.SequenceEndColumn,
                        changeCustomNumberConfig.SequenceEnd);

                    sb.AppendFormat("[{0}]{1}", DataDefinitionsBase.SequenceEnd, " = @SequenceEnd,");
                }

                if (changeCustomNumberConfig.LoadSpan.LastSequenceDate.State == LoadSpanState.Dirty)
                {
                    // As in Insert, DateTime.MinValue is stored as NULL.
                    if (changeCustomNumberConfig.LastSequenceDate == DateTime.MinValue)
                    {
                        this.DataAccessService.AddParameter(
                            "@LastSequenceDate",
                            DataDefinitionsBase.LastSequenceDateColumn,
                            DBNull.Value);
                    }
                    else
                    {
                        this.DataAccessService.AddParameter(
                            "@LastSequenceDate",
                            DataDefinitionsBase.LastSequenceDateColumn,
                            changeCustomNumberConfig.LastSequenceDate);
                    }

                    sb.AppendFormat("[{0}]{1}", DataDefinitionsBase.LastSequenceDate, " = @LastSequenceDate,");
                }

                if (changeCustomNumberConfig.LoadSpan.LastSequenceNumber.State == LoadSpanState.Dirty)
                {
                    this.DataAccessService.AddParameter(
                        "@LastSequenceNumber",
                        DataDefinitionsBase.LastSequenceNumberColumn,
                        changeCustomNumberConfig.LastSequenceNumber);

                    sb.AppendFormat("[{0}]{1}", DataDefinitionsBase.LastSequenceNumber, " = @LastSequenceNumber,");
                }

                if (changeCustomNumberConfig.LoadSpan.RestartSequence.State == LoadSpanState.Dirty)
                {
                    this.DataAccessService.AddParameter(
                        "@RestartSequence",
                        DataDefinitionsBase.RestartSequenceColumn,
                        changeCustomNumberConfig.RestartSequence);

                    sb.AppendFormat("[{0}]{1}", DataDefinitionsBase.RestartSequence, " = @RestartSequence,");
                }

                if (changeCustomNumberConfig.LoadSpan.CustomLabel.State == LoadSpanState.Dirty)
                {
                    this.DataAccessService.AddParameter(
                        "@CustomLabel",
                        DataDefinitionsBase.CustomLabelColumn,
                        changeCustomNumberConfig.CustomLabel);

                    sb.AppendFormat("[{0}]{1}", DataDefinitionsBase.CustomLabel, " = @CustomLabel,");
                }

                if (changeCustomNumberConfig.LoadSpan.PrefixType.State == LoadSpanState.Dirty)
                {
                    // The enum is cast to Int32 to match the Int column type.
                    this.DataAccessService.AddParameter(
                        "@PrefixType",
                        DataDefinitionsBase.PrefixTypeColumn,
                        (Int32)changeCustomNumberConfig.PrefixType);

                    sb.AppendFormat("[{0}]{1}", DataDefinitionsBase.PrefixType, " = @PrefixType,");
                }

                if (changeCustomNumberConfig.LoadSpan.SuffixType.State == LoadSpanState.Dirty)
                {
                    this.DataAccessService.AddParameter(
                        "@SuffixType",
                        DataDefinitionsBase.SuffixTypeColumn,
                        (Int32)changeCustomNumberConfig.SuffixType);

                    sb.AppendFormat("[{0}]{1}", DataDefinitionsBase.SuffixType, " = @SuffixType,");
                }

                // Strips the final comma. With Enable and SequenceEnd dirty, the finished
                // statement reads "UPDATE CONFIG_CHANGE_CUSTOM_NUMBER SET [ENABLE] =
                // @Enable,[SEQ_END] = @SequenceEnd WHERE ID = @identifier".
                sb.Remove(
                    sb.Length - 1,
                    1);

                // Add the WHERE statement
                sb.Append(" WHERE ID = @identifier");
                // The WHERE parameter is the entity's Identifier, so only the row with that ID is
                // changed. An identifier that matches no row changes nothing, and no exception is
                // raised here.
                this.DataAccessService.AddParameter(
                    "@identifier",
                    DataDefinitionsBase.IdentifierColumn,
                    changeCustomNumberConfig.Identifier);

                // Runs the UPDATE as text. Nothing is read back after it.
                this.DataAccessService.Execute(
                    CommandType.Text,
                    sb.ToString());
            }
            catch (SqlException ex)
            {
                // Same retry rule as Insert: only number 1205, and only while the flag is still
                // true.
                if (reTryOnSqlException && ex.Number == 1205)
                {
                    string message = string.Format(
                        "A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}",
                        Environment.NewLine,
                        ExceptionManager.BuildMessage(ex));

                    LoggingManager.Publish(
                        message,
                        LogEntryLevel.Warning);

                    // Cleared before recursing because the nested Update registers all of its
                    // parameters again.
                    this.DataAccessService.ClearParameters();

                    // No return is needed, because nothing follows the try block except the
                    // finally block that clears parameters.
                    this.Update(changeCustomNumberConfig, false);
                }
                else
                {
                    throw;
                }
            }
            finally
            {
                // Leaves the shared parameter list empty on every exit path.
                this.DataAccessService.ClearParameters();
            }
        }

        #endregion

        #region Load methods

        /// <summary>
        /// Loads a ChangeCustomNumberConfig object from supplied ChangeCustomNumberConfig object.
        /// </summary>
        /// <param name="changeCustomNumberConfig">The ChangeCustomNumberConfig object to load.</param>
        protected ChangeCustomNumberConfig Load(ChangeCustomNumberConfigBase changeCustomNumberConfig)
        {
            // Validates the entity before its Identifier is read for the parameter.
            this.ValidateEntity(changeCustomNumberConfig, "changeCustomNumberConfig");

            // The filter is a raw condition, "CONFIG_CHANGE_CUSTOM_NUMBER.ID = @identifier", built
            // from the data definition constants. Its only value comes from the parameter added
            // below.
            EntityQuery query = new EntityQuery();

            query.CustomWhereCondition = string.Format(
                "{0}.{1} = @identifier",
                DataDefinitionsBase.Table,
                DataDefinitionsBase.Identifier);

            try
            {
                // The parameter must be registered before the inner Load runs the SELECT. The
                // inner Load never clears parameters, so @identifier is still there if it retries.
                this.DataAccessService.AddParameter(
                    "@identifier",
                    DataDefinitionsBase.IdentifierColumn,
                    changeCustomNumberConfig.Identifier);

                // Returns the same instance that was passed in, now filled. When no row matches,
                // this throws EntryNotFoundException.
                return this.Load(
                    changeCustomNumberConfig,
                    query);
            }
            finally
            {
                // The outer Load owns the parameter it added and clears it here once the read has
                // finished or failed.
                this.DataAccessService.ClearParameters();
            }
        }

        /// <summary>
        /// Loads a ChangeCustomNumberConfig object from supplied ChangeCustomNumberConfig object.
        /// </summary>
        /// <param name="changeCustomNumberConfig">The ChangeCustomNumberConfig object to load.</param>
        /// <param name="entityQuery">The EntityQuery used to filter the data loaded into the data reader.</param>
        protected ChangeCustomNumberConfig Load(ChangeCustomNumberConfigBase changeCustomNumberConfig, EntityQuery entityQuery)
        {
            // Starts the load with retrying allowed.
            return this.Load(changeCustomNumberConfig, entityQuery, true);
        }

        /// <summary>
        /// Loads a ChangeCustomNumberConfig object from supplied ChangeCustomNumberConfig object.
        /// </summary>
        /// <param name="changeCustomNumberConfig">The ChangeCustomNumberConfig object to load.</param>
        /// <param name="entityQuery">The EntityQuery used to filter the data loaded into the data reader.</param>
        /// <param name="reTryOnSqlException">Indicates whether to retry on SqlException.</param>
        private ChangeCustomNumberConfig Load(ChangeCustomNumberConfigBase changeCustomNumberConfig, EntityQuery entityQuery, Boolean reTryOnSqlException)
        {
            this.ValidateEntity(changeCustomNumberConfig, "changeCustomNumberConfig");

            IDataReader reader = null;

            try
            {
                // GetReader builds the SELECT from the entity's own load span and the given query,
                // so the entity decides which columns come back.
                reader = this.GetReader(
                    changeCustomNumberConfig.LoadSpan,
                    entityQuery);

                // Only the first row is used. A null reader or an empty result both count as not
                // found.
                if (reader != null && reader.Read())
                {
                    // The cast requires the object to be a ChangeCustomNumberConfig even though
                    // the parameter type is its base, and throws InvalidCastException otherwise.
                    return LoadFromReader((ChangeCustomNumberConfig)changeCustomNumberConfig, reader);
                }
                else
                {
                    // The missing identifier is recorded in AdditionalInformation so the exception
                    // says which ID was looked up.
                    FenvoliaException ex = new EntryNotFoundException("No entry was found for the supplied Identifier.");

                    ex.AdditionalInformation.Add(
                            "Identifier",
                            changeCustomNumberConfig.Identifier.ToString());

                    // This is not a SqlException, so the retry handler ignores it. The finally
                    // block still closes the reader.
                    throw ex;
                }
            }
            catch (SqlException ex)
            {
                // Only 1205 on the first attempt is retried. Parameters are left in place so the
                // repeated SELECT still has @identifier.
                if (reTryOnSqlException && ex.Number == 1205)
                {
                    string message = string.Format(
                        "A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}",
                        Environment.NewLine,
                        ExceptionManager.BuildMessage(ex));

                    LoggingManager.Publish(
                        message,
                        LogEntryLevel.Warning);

                    // Make sure the reader is closed before retrying.
                    if (reader != null) reader.Close();

                    // The nested call runs with retrying disabled and opens a fresh reader.
                    return this.Load(
                        changeCustomNumberConfig,
                        entityQuery,
                        false);
                }
                else
                {
                    throw;
                }
            }
            finally
            {
                // Closes the reader on every path. When the retry handler has already closed it,
                // it is closed again here.
                if (reader != null) reader.Close();
            }
        }

        /// <summary>
        /// Loads a ChangeCustomNumberConfig object for the supplied load span.
        /// </summary>
        /// <param name="loadSpan">The load span.</param>
        /// <param name="entityQuery">The EntityQuery used to filter the data loaded into the data reader.</param>
        protected ChangeCustomNumberConfig Load(ChangeCustomNumberConfigLoadSpan loadSpan, EntityQuery entityQuery)
        {
            // Starts the span-based load with retrying allowed.
            return this.Load(loadSpan, entityQuery, true);
        }

        /// <summary>
        /// Loads a ChangeCustomNumberConfig object for the supplied load span.
        /// </summary>
        /// <param name="loadSpan">The load span.</param>
        /// <param name="entityQuery">The EntityQuery used to filter the data loaded into the data reader.</param>
        /// <param name="reTryOnSqlException">Indicates whether to retry on SqlException.</param>
        private ChangeCustomNumberConfig Load(ChangeCustomNumberConfigLoadSpan loadSpan, EntityQuery entityQuery, Boolean reTryOnSqlException)
        {
            // Only the load span is checked, because no entity exists yet. The entity is created
            // from the first row read.
            this.ValidateLoadSpan(loadSpan, "loadSpan");

            IDataReader reader = null;

            try
            {
                reader = this.GetReader(
                    loadSpan,
                    entityQuery);

                // Only the first matching row is used. Any further rows are ignored.
                if (reader != null && reader.Read())
                {
                    // The identifier comes from the ID column, with 0 passed as the fallback to
                    // DataAccessHelper. The entity is then created with the caller's load span.
                    ChangeCustomNumberConfig changeCustomNumberConfig = new ChangeCustomNumberConfig(
                        DataAccessHelper.GetValueFromReader(
                            reader,
                            DataDefinitionsBase.Identifier,
                            0),
                        loadSpan);

                    return LoadFromReader(
                        changeCustomNumberConfig,
                        reader);
                }

                // Unlike the entity-based Load, an empty result returns null rather than throwing,
                // so callers must check for null.
                return null;
            }
            catch (SqlException ex)
            {
                // Same single retry on number 1205.
                if (reTryOnSqlException && ex.Number == 1205)
                {
                    string message = string.Format(
                        "A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}",
                        Environment.NewLine,
                        ExceptionManager.BuildMessage(ex));

                    LoggingManager.Publish(
                        message,
                        LogEntryLevel.Warning);

                    // Make sure the reader is closed before retrying.
                    if (reader != null) reader.Close();

                    // Retries once with the same span and query. A second failure propagates to
                    // the caller.
                    return this.Load(
                        loadSpan,
                        entityQuery,
                        false);
                }
                else
                {
                    throw;
                }
            }
            finally
            {
                // Closes the reader whether a row was found, none was found, or an exception
                // escaped.
                if (reader != null) reader.Close();
            }
        }

        /// <summary>
        /// Loads a ChangeCustomNumberConfigCollection collection.
        /// </summary>
        /// <param name="loadSpan">The load span.</param>
        /// <param name="entityQuery">The EntityQuery used to filter the data loaded into the data reader.</param>
        protected virtual ChangeCustomNumberConfigCollection LoadCollection
        (
            ChangeCustomNumberConfigLoadSpan loadSpan,
            EntityQuery entityQuery
        )
        {
            // The query supplies its own SqlTimeout. A null query falls back to 30, which is
            // passed on as the command timeout.
            if (entityQuery != null)
            {
                return this.LoadCollection(
                    loadSpan,
                    entityQuery,
                    entityQuery.SqlTimeout);
            }
            else
            {
                return this.LoadCollection(
                    loadSpan,
                    entityQuery,
                    30);
            }
        }

        /// <summary>
        /// Loads a ChangeCustomNumberConfigCollection collection.
        /// </summary>
        /// <param name="loadSpan">The load span.</param>
        /// <param name="entityQuery">The EntityQuery used to filter the data loaded into the data reader.</param>
        /// <param name="commandTimeout">The sql command timeout to use when executing the sql statement.</param>
        protected virtual ChangeCustomNumberConfigCollection LoadCollection
        (
            ChangeCustomNumberConfigLoadSpan loadSpan,
            EntityQuery entityQuery,
            Int32 commandTimeout
        )
        {
            // Adds the retry flag. Every collection load goes through the private overload below.
            return this.LoadCollection(
                loadSpan,
                entityQuery,
                commandTimeout,
                true);
        }

        /// <summary>
        /// Loads a ChangeCustomNumberConfigCollection collection.
        /// </summary>
        /// <param name="loadSpan">The load span.</param>
        /// <param name="entityQuery">The EntityQuery used to filter the data loaded into the data reader.</param>
        /// <param name="commandTimeout">The sql command timeout to use when executing the sql statement.</param>
        /// <param name="reTryOnSqlException">Indicates whether to retry on SqlException.</param>
        private ChangeCustomNumberConfigCollection LoadCollection
        (
            ChangeCustomNumberConfigLoadSpan loadSpan,
            EntityQuery entityQuery,
            Int32 commandTimeout,
            Boolean reTryOnSqlException
        )
        {
            // Only the load span is validated. A null entityQuery is allowed and produces an
            // unfiltered SELECT.
            this.ValidateLoadSpan(loadSpan, "loadSpan");

            IDataReader reader = null;

            // The collection exists before the query runs, so an empty result returns an empty
            // collection and never null.
            ChangeCustomNumberConfigCollection changeCustomNumberConfigCollection = new ChangeCustomNumberConfigCollection();

            try
            {
                // This is the only reader call in this code that passes a caller-chosen timeout.
                reader = this.GetReader(
                    loadSpan,
                    entityQuery,
                    commandTimeout);

                // The first Read happens here. That is why the loop below is a do/while: it
                // handles the row already read before calling Read again.
                if (reader != null && reader.Read())
                {
                    // IsLoading is true only while rows are being added, and is reset after the
                    // last row.
                    changeCustomNumberConfigCollection.IsLoading = true;

                    ChangeCustomNumberConfig changeCustomNumberConfig = null;

                    do
                    {
                        // Each row gets a new entity with its own ID, read with a fallback of 0.
                        // All entities share the caller's load span.
                        changeCustomNumberConfig = new ChangeCustomNumberConfig(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan);

                        // LoadFromReader returns the entity it filled, so the filled object is
                        // what gets added.
                        changeCustomNumberConfigCollection.Add(LoadFromReader(changeCustomNumberConfig, reader));
                    }
                    while (reader.Read());

                    changeCustomNumberConfigCollection.IsLoading = false;
                }

                // Returns the filled collection, or an empty one when no row was read.
                return changeCustomNumberConfigCollection;
            }
            catch (SqlException ex)
            {
                // A retry rebuilds the collection from scratch in the nested call, so rows from
                // the failed attempt are never mixed in.
                if (reTryOnSqlException && ex.Number == 1205)
                {
                    string message = string.Format(
                        "A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}",
                        Environment.NewLine,
                        ExceptionManager.BuildMessage(ex));

                    LoggingManager.Publish(
                        message,
                        LogEntryLevel.Warning);

                    // Make sure the reader is closed before retrying.
                    if (reader != null) reader.Close();

                    // The timeout is passed unchanged to the second attempt.
                    return this.LoadCollection(
                        loadSpan,
                        entityQuery,
                        commandTimeout,
                        false);
                }
                else
                {
                    throw;
                }
            }
            finally
            {
                // Closes the reader on every path, including after a retry.
                if (reader != null) reader.Close();
            }
        }

        /// <summary>
        /// Gets the count of a ChangeCustomNumberConfigCollection collection.
        /// </summary>
        /// <param name="entityQuery">The EntityQuery used to filter the data loaded into the data reader.</param>
        internal Int32 GetCollectionCount(EntityQuery entityQuery)
        {
            // Timeout choice follows the same rule as LoadCollection: the query's SqlTimeout, or
            // 30 when no query is given.
            if (entityQuery != null)
            {
                return this.GetCollectionCount(
                    entityQuery,
                    entityQuery.SqlTimeout);
            }
            else
            {
                return this.GetCollectionCount(
                    entityQuery,
                    30);
            }
        }

        /// <summary>
        /// Gets the count of a ChangeCustomNumberConfigCollection collection.
        /// </summary>
        /// <param name="entityQuery">The EntityQuery used to filter the data loaded into the data reader.</param>
        /// <param name="commandTimeout">The sql command timeout to use when executing the sql statement.</param>
        internal Int32 GetCollectionCount(EntityQuery entityQuery, Int32 commandTimeout)
        {
            // Adds the retry flag before the count runs.
            return this.GetCollectionCount(
                entityQuery,
                commandTimeout,
                true);
        }

        /// <summary>
        /// Gets the count of a ChangeCustomNumberConfigCollection collection.
        /// </summary>
        /// <param name="entityQuery">The EntityQuery used to filter the data loaded into the data reader.</param>
        /// <param name="commandTimeout">The sql command timeout to use when executing the sql statement.</param>
        /// <param name="reTryOnSqlException">Indicates whether to retry on SqlException.</param>
        private Int32 GetCollectionCount(EntityQuery entityQuery, Int32 commandTimeout, Boolean reTryOnSqlException)
        {
            StringBuilder selectStatement = new StringBuilder();

            // Counts non-null IDs, giving "SELECT COUNT(CONFIG_CHANGE_CUSTOM_NUMBER.ID) FROM
            // CONFIG_CHANGE_CUSTOM_NUMBER".
            selectStatement.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

            // Joins and the WHERE clause come from the query. Sorting and paging are never applied
            // to a count, so the total covers every matching row.
            if (entityQuery != null)
            {
                selectStatement.Append(entityQuery.GetJoinStatement(null));
                // Property names in the query's where clause are mapped to table-qualified columns
                // by ResolvePropertyName.
                selectStatement.Append(entityQuery.GetResolvedWhereClause(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
            }

            try
            {
                // The scalar result is unboxed straight to Int32. No parameters are added here, so
                // there is nothing to clear afterwards.
                return (Int32)this.DataAccessService.ExecuteScalar(CommandType.Text, selectStatement.ToString(), commandTimeout);
            }
            catch (SqlException ex)
            {
                // Same single retry on number 1205.
                if (reTryOnSqlException && ex.Number == 1205)
                {
                    string message = string.Format(
                        "A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}",
                        Environment.NewLine,
                        ExceptionManager.BuildMessage(ex));

                    LoggingManager.Publish(
                        message,
                        LogEntryLevel.Warning);

                    // Repeats the count with retrying disabled. A second 1205 is rethrown.
                    return this.GetCollectionCount(
                        entityQuery,
                        commandTimeout,
                        false);
                }
                else
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Gets an <see cref="IDataReader"/> based on the supplied <see cref="EntityQuery"/>.
        /// </summary>
        /// <param name="loadSpan">The load span.</param>
        /// <param name="entityQuery">The EntityQuery used to filter the data loaded into the data reader.</param>
        protected IDataReader GetReader(ChangeCustomNumberConfigLoadSpan loadSpan, EntityQuery entityQuery)
        {
            // This overload always passes 30, whatever entityQuery.SqlTimeout holds. Only the
            // collection path forwards the query's own timeout.
            return this.GetReader(
                loadSpan,
                entityQuery,
                30);
        }

        /// <summary>
        /// Gets an <see cref="IDataReader"/> based on the supplied <see cref="EntityQuery"/>.
        /// </summary>
        /// <param name="loadSpan">The load span.</param>
        /// <param name="entityQuery">The EntityQuery used to filter the data loaded into the data reader.</param>
        /// <param name="commandTimeout">The sql command timeout to use when executing the sql statement.</param>
        protected IDataReader GetReader(ChangeCustomNumberConfigLoadSpan loadSpan, EntityQuery entityQuery, Int32 commandTimeout)
        {
            this.ValidateLoadSpan(loadSpan, "loadSpan");

            IDataReader reader = null;

            // The full statement, with column list, joins, filter, sorting and paging, is built
            // before anything is executed.
            string sqlStatement = this.GetSelectStatement(
                loadSpan,
                entityQuery);

            // The reader comes back through an out parameter. The callers in this class close it
            // in their finally blocks.
            this.DataAccessService.Execute(
                CommandType.Text,
                sqlStatement,
                out reader,
                commandTimeout);

            return reader;
        }

        /// <summary>
        /// Loads a ChangeCustomNumberConfig object from an IDataReader.
        /// </summary>
        /// <param name="changeCustomNumberConfig">The ChangeCustomNumberConfig object to load.</param>
        /// <param name="reader">The IDataReader to load the ChangeCustomNumberConfig from.</param>
        protected ChangeCustomNumberConfig LoadFromReader(ChangeCustomNumberConfig changeCustomNumberConfig, IDataReader reader)
        {
            // Validation happens before the load span is read.
            this.ValidateEntity(changeCustomNumberConfig, "changeCustomNumberConfig");

            // When the load span says not to load properties, the entity is returned unchanged.
            // The reader row is not read at all.
            if (changeCustomNumberConfig.LoadSpan.LoadProperties)
            {
                // The loading flag stays set while the properties below are assigned, and is
                // cleared after the last one.
                changeCustomNumberConfig.SetLoadingStatus(true);

                // Each field is read only when its Load flag is set and it is not Dirty.
                // GetColumnsToSelect uses the same test, so every field read here was selected,
                // and unsaved edits are never overwritten by stored values.
                if (changeCustomNumberConfig.LoadSpan.Enable.Load && changeCustomNumberConfig.LoadSpan.Enable.State != LoadSpanState.Dirty)
                {
                    // false is passed as the fallback argument to DataAccessHelper for this bit
                    // column.
                    changeCustomNumberConfig.Enable = DataAccessHelper.GetValueFromReader(
                        reader,
                        DataDefinitionsBase.Enable,
                        false);
                }

                if (changeCustomNumberConfig.LoadSpan.AutoGenerate.Load && changeCustomNumberConfig.LoadSpan.AutoGenerate.State != LoadSpanState.Dirty)
                {
                    changeCustomNumberConfig.AutoGenerate = DataAccessHelper.GetValueFromReader(
                        reader,
                        DataDefinitionsBase.AutoGenerate,
                        false);
                }

                if (changeCustomNumberConfig.LoadSpan.RequireOnSave.Load && changeCustomNumberConfig.LoadSpan.RequireOnSave.State != LoadSpanState.Dirty)
                {
                    changeCustomNumberConfig.RequireOnSave = DataAccessHelper.GetValueFromReader(
                        reader,
                        DataDefinitionsBase.RequireOnSave,
                        false);
                }

                if (changeCustomNumberConfig.LoadSpan.ReadOnlyOnceSaved.Load && changeCustomNumberConfig.LoadSpan.ReadOnlyOnceSaved.State != LoadSpanState.Dirty)
                {
                    changeCustomNumberConfig.ReadOnlyOnceSaved = DataAccessHelper.GetValueFromReader(
                        reader,
                        DataDefinitionsBase.ReadOnlyOnceSaved,
                        false);
                }

                if (changeCustomNumberConfig.LoadSpan.CustomPrefix.Load && changeCustomNumberConfig.LoadSpan.CustomPrefix.State != LoadSpanState.Dirty)
                {
                    // String columns pass string.Empty as the fallback. Insert writes DBNull for a
                    // null string instead.
                    changeCustomNumberConfig.CustomPrefix = DataAccessHelper.GetValueFromReader(
                        reader,
                        DataDefinitionsBase.CustomPrefix,
                        string.Empty);
                }

                if (changeCustomNumberConfig.LoadSpan.CustomSuffix.Load && changeCustomNumberConfig.LoadSpan.CustomSuffix.State != LoadSpanState.Dirty)
                {
                    changeCustomNumberConfig.CustomSuffix = DataAccessHelper.GetValueFromReader(
                        reader,
                        DataDefinitionsBase.CustomSuffix,
                        string.Empty);
                }

                if (changeCustomNumberConfig.LoadSpan.PrefixSeparator.Load && changeCustomNumberConfig.LoadSpan.PrefixSeparator.State != LoadSpanState.Dirty)
                {
                    changeCustomNumberConfig.PrefixSeparator = DataAccessHelper.GetValueFromReader(
                        reader,
                        DataDefinitionsBase.PrefixSeparator,
                        string.Empty);
                }

                if (changeCustomNumberConfig.LoadSpan.SuffixSeparator.Load && changeCustomNumberConfig.LoadSpan.SuffixSeparator.State != LoadSpanState.Dirty)
                {
                    changeCustomNumberConfig.SuffixSeparator = DataAccessHelper.GetValueFromReader(
                        reader,
                        DataDefinitionsBase.SuffixSeparator,
                        string.Empty);
                }

                if (changeCustomNumberConfig.LoadSpan.SequenceStart.Load && changeCustomNumberConfig.LoadSpan.SequenceStart.State != LoadSpanState.Dirty)
                {
                    // Integer columns pass 0 as the fallback.
                    changeCustomNumberConfig.SequenceStart = DataAccessHelper.GetValueFromReader(
                        reader,
                        DataDefinitionsBase.SequenceStart,
                        0);
                }

                if (changeCustomNumberConfig.LoadSpan.SequenceEnd.Load && changeCustomNumberConfig.LoadSpan.SequenceEnd.State != LoadSpanState.Dirty)
                {
                    changeCustomNumberConfig.SequenceEnd = DataAccessHelper.GetValueFromReader(
                        reader,
                        DataDefinitionsBase.SequenceEnd,
                        0);
                }

                if (changeCustomNumberConfig.LoadSpan.LastSequenceDate.Load && changeCustomNumberConfig.LoadSpan.LastSequenceDate.State != LoadSpanState.Dirty)
                {
                    // DateTime.MinValue is the fallback, the same value Insert and Update turn
                    // into DBNull when writing.
                    changeCustomNumberConfig.LastSequenceDate = DataAccessHelper.GetValueFromReader(
                        reader,
                        DataDefinitionsBase.LastSequenceDate,
                        DateTime.MinValue);
                }

                if (changeCustomNumberConfig.LoadSpan.LastSequenceNumber.Load && changeCustomNumberConfig.LoadSpan.LastSequenceNumber.State != LoadSpanState.Dirty)
                {
                    changeCustomNumberConfig.LastSequenceNumber = DataAccessHelper.GetValueFromReader(
                        reader,
                        DataDefinitionsBase.LastSequenceNumber,
                        0);
                }

                if (changeCustomNumberConfig.LoadSpan.RestartSequence.Load && changeCustomNumberConfig.LoadSpan.RestartSequence.State != LoadSpanState.Dirty)
                {
                    changeCustomNumberConfig.RestartSequence = DataAccessHelper.GetValueFromReader(
                        reader,
                        DataDefinitionsBase.RestartSequence,
                        false);
                }

                if (changeCustomNumberConfig.LoadSpan.CustomLabel.Load && changeCustomNumberConfig.LoadSpan.CustomLabel.State != LoadSpanState.Dirty)
                {
                    changeCustomNumberConfig.CustomLabel = DataAccessHelper.GetValueFromReader(
                        reader,
                        DataDefinitionsBase.CustomLabel,
                        string.Empty);
                }

                if (changeCustomNumberConfig.LoadSpan.PrefixType.Load && changeCustomNumberConfig.LoadSpan.PrefixType.State != LoadSpanState.Dirty)
                {
                    // The value is read as an int with -1 as the fallback, then cast to
                    // CustomNumberFixTypes.
                    changeCustomNumberConfig.PrefixType = (CustomNumberFixTypes)DataAccessHelper.GetValueFromReader(
                        reader,
                        DataDefinitionsBase.PrefixType,
                        -1);
                }

                if (changeCustomNumberConfig.LoadSpan.SuffixType.Load && changeCustomNumberConfig.LoadSpan.SuffixType.State != LoadSpanState.Dirty)
                {
                    // Read the same way as PrefixType: an int with a -1 fallback, cast to the
                    // enum.
                    changeCustomNumberConfig.SuffixType = (CustomNumberFixTypes)DataAccessHelper.GetValueFromReader(
                        reader,
                        DataDefinitionsBase.SuffixType,
                        -1);
                }

                // Cleared once every eligible property has been assigned.
                changeCustomNumberConfig.SetLoadingStatus(false);
            }

            // Returns the same instance it received, which is what lets the Load and Fill methods
            // return or ignore the result.
            return changeCustomNumberConfig;
        }

        #endregion

        #region Select methods

        /// <summary>
        /// Returns a SQL select statement for a ChangeCustomNumberConfig entity.
        /// </summary>
        /// <param name="loadSpan">The load span.</param>
        /// <param name="entityQuery">The EntityQuery containing querying options.</param>
        protected String GetSelectStatement(ChangeCustomNumberConfigLoadSpan loadSpan, EntityQuery entityQuery)
        {
            this.ValidateLoadSpan(loadSpan, "loadSpan");

            // The statement starts with the plain column list. With paging, this whole text later
            // becomes an inner query.
            StringBuilder selectStatement = new StringBuilder("SELECT ");

            // The column list is kept in a variable because the paging wrapper repeats it in the
            // outer SELECT.
            string columnsToSelect = this.GetColumnsToSelect(
                loadSpan);

            selectStatement.Append(columnsToSelect);

            // Paging adds a ROW_NUMBER column, so rows can be cut by position after sorting.
            if (entityQuery != null && entityQuery.EnablePaging)
            {
                selectStatement.Append(", ROW_NUMBER() OVER(ORDER BY ");

                // Without a sort expression, rows are numbered by ID, so page boundaries stay
                // stable.
                if (String.IsNullOrEmpty(entityQuery.SortExpression))
                {
                    selectStatement.Append(
                            string.Format(
                                "{0}.{1}",
                                DataDefinitionsBase.Table,
                                DataDefinitionsBase.Identifier));
                }
                else
                {
                    // A sort expression is resolved through ResolvePropertyName, so it may use
                    // property names such as "SequenceStart DESC".
                    selectStatement.Append(
                        entityQuery.GetResolvedSortExpression(
                            new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
                }

                // The computed column is aliased RowNum, which the outer query filters and orders
                // on.
                selectStatement.Append(") as RowNum");
            }

            selectStatement.AppendFormat(" FROM {0} ", DataDefinitionsBase.Table);

            if (entityQuery != null)
            {
                // The join text and resolved WHERE clause come straight from the query, after the
                // FROM table.
                selectStatement.Append(entityQuery.GetJoinStatement(null));
                selectStatement.Append(entityQuery.GetResolvedWhereClause(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
            }

            // A plain ORDER BY is added only without paging. With paging, the order is already
            // inside ROW_NUMBER and the outer query orders by RowNum.
            if (entityQuery != null && !String.IsNullOrEmpty(entityQuery.SortExpression) && !entityQuery.EnablePaging)
            {
                selectStatement.AppendFormat(
                    " ORDER BY {0}",
                    entityQuery.GetResolvedSortExpression(
                        new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
            }

            if (entityQuery != null && entityQuery.EnablePaging)
            {
                // The inner statement is wrapped by inserting the outer SELECT at position 0. The
                // outer columns keep their CONFIG_CHANGE_CUSTOM_NUMBER prefix, which resolves
                // because the subquery is aliased with that same table name.
                selectStatement.Insert(
                    0,
                    string.Format("SELECT {0} FROM (", columnsToSelect));

                // StartRowIndex is zero-based and RowNum starts at 1. With StartRowIndex 20 and
                // MaximumRows 10, the filter is "RowNum BETWEEN 21 AND 30", returning the 21st to
                // 30th rows.
                selectStatement.AppendFormat(
                    ") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum",
                    DataDefinitionsBase.Table,
                    (entityQuery.StartRowIndex + 1).ToString(),
                    (entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
            }

            return selectStatement.ToString();
        }

        /// <summary>
        /// Returns a string of the columns to select inside the SELECT statement for entity ChangeCustomNumberConfig.
        /// </summary>
        /// <param name="loadSpan">The load span.</param>
        protected String GetColumnsToSelect(
            ChangeCustomNumberConfigLoadSpan loadSpan)
        {
            StringBuilder sb = new StringBuilder();

            // The ID is always selected, whatever the load span says, because every load path
            // reads it to build or match an entity.
            sb.AppendFormat("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

            // Each optional column is included only when it is marked Load and not Dirty. This
            // keeps the SELECT list in step with what LoadFromReader reads.
            if (loadSpan.Enable.Load && loadSpan.Enable.State != LoadSpanState.Dirty)
            {
                // Each entry is written as ", CONFIG_CHANGE_CUSTOM_NUMBER.[ENABLE]", with the
                // leading comma following the ID.
                sb.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Enable);
            }

            if (loadSpan.AutoGenerate.Load && loadSpan.AutoGenerate.State != LoadSpanState.Dirty)
            {
                sb.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.AutoGenerate);
            }

            if (loadSpan.RequireOnSave.Load && loadSpan.RequireOnSave.State != LoadSpanState.Dirty)
            {
                sb.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.RequireOnSave);
            }

            if (loadSpan.ReadOnlyOnceSaved.Load && loadSpan.ReadOnlyOnceSaved.State != LoadSpanState.Dirty)
            {
                sb.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ReadOnlyOnceSaved);
            }

            if (loadSpan.CustomPrefix.Load && loadSpan.CustomPrefix.State != LoadSpanState.Dirty)
            {
                sb.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.CustomPrefix);
            }

            if (loadSpan.CustomSuffix.Load && loadSpan.CustomSuffix.State != LoadSpanState.Dirty)
            {
                sb.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.CustomSuffix);
            }

            if (loadSpan.PrefixSeparator.Load && loadSpan.PrefixSeparator.State != LoadSpanState.Dirty)
            {
                sb.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.PrefixSeparator);
            }

            if (loadSpan.SuffixSeparator.Load && loadSpan.SuffixSeparator.State != LoadSpanState.Dirty)
            {
                sb.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.SuffixSeparator);
            }

            if (loadSpan.SequenceStart.Load && loadSpan.SequenceStart.State != LoadSpanState.Dirty)
            {
                sb.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.SequenceStart);
            }

            if (loadSpan.SequenceEnd.Load && loadSpan.SequenceEnd.State != LoadSpanState.Dirty)
            {
                sb.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.SequenceEnd);
            }

            if (loadSpan.LastSequenceDate.Load && loadSpan.LastSequenceDate.State != LoadSpanState.Dirty)
            {
                sb.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.LastSequenceDate);
            }

            if (loadSpan.LastSequenceNumber.Load && loadSpan.LastSequenceNumber.State != LoadSpanState.Dirty)
            {
                sb.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.LastSequenceNumber);
            }

            if (loadSpan.RestartSequence.Load && loadSpan.RestartSequence.State != LoadSpanState.Dirty)
            {
                sb.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.RestartSequence);
            }

            if (loadSpan.CustomLabel.Load && loadSpan.CustomLabel.State != LoadSpanState.Dirty)
            {
                sb.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.CustomLabel);
            }

            if (loadSpan.PrefixType.Load && loadSpan.PrefixType.State != LoadSpanState.Dirty)
            {
                sb.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.PrefixType);
            }

            if (loadSpan.SuffixType.Load && loadSpan.SuffixType.State != LoadSpanState.Dirty)
            {
                sb.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.SuffixType);
            }

            // With only Enable loaded, the result is "CONFIG_CHANGE_CUSTOM_NUMBER.ID,
            // CONFIG_CHANGE_CUSTOM_NUMBER.[ENABLE]".
            return sb.ToString();
        }

        #endregion

        #region Data definitions

        /// <summary>
        /// Holds the table, column names and column information of the ChangeCustomNumberConfig entity.
        /// </summary>
        internal class DataDefinitionsBase
        {
            /// <summary>
            /// These constants supply the table and column names used in every statement built in
            /// this class. The unqualified "ID" in Update's WHERE clause is written literally.
            /// </summary>
            public const string Table = "CONFIG_CHANGE_CUSTOM_NUMBER";
            public const string Identifier = "ID";
            public const string Enable = "ENABLE";
            public const string AutoGenerate = "AUTO_GENERATE";
            public const string RequireOnSave = "REQUIRE_ON_SAVE";
            public const string ReadOnlyOnceSaved = "READ_ONLY_ONCE_SAVED";
            public const string CustomPrefix = "CUSTOM_PREFIX";
            public const string CustomSuffix = "CUSTOM_SUFFIX";
            public const string PrefixSeparator = "PREFIX_SEPARATOR";
            public const string SuffixSeparator = "SUFFIX_SEPARATOR";
            public const string SequenceStart = "SEQ_START";
            public const string SequenceEnd = "SEQ_END";
            public const string LastSequenceDate = "LAST_SEQ_DATE";
            public const string LastSequenceNumber = "LAST_SEQ_NUMBER";
            public const string RestartSequence = "RESTART_SEQUENCE";
            public const string CustomLabel = "CUSTOM_NUMBER_LABEL";
            public const string PrefixType = "PREFIX_TYPE";
            public const string SuffixType = "SUFFIX_TYPE";

            /// <summary>
            /// Each ColumnInfo pairs a column name with the ParameterType used when that column's
            /// value is sent as a parameter. The string columns also take the size argument shown.
            /// </summary>
            public static readonly ColumnInfo IdentifierColumn = new ColumnInfo(Identifier, ParameterType.Int);
            public static readonly ColumnInfo EnableColumn = new ColumnInfo(Enable, ParameterType.Bit);
            public static readonly ColumnInfo AutoGenerateColumn = new ColumnInfo(AutoGenerate, ParameterType.Bit);
            public static readonly ColumnInfo RequireOnSaveColumn = new ColumnInfo(RequireOnSave, ParameterType.Bit);
            public static readonly ColumnInfo ReadOnlyOnceSavedColumn = new ColumnInfo(ReadOnlyOnceSaved, ParameterType.Bit);
            public static readonly ColumnInfo CustomPrefixColumn = new ColumnInfo(CustomPrefix, ParameterType.VarChar, 7);
            public static readonly ColumnInfo CustomSuffixColumn = new ColumnInfo(CustomSuffix, ParameterType.VarChar, 7);
            public static readonly ColumnInfo PrefixSeparatorColumn = new ColumnInfo(PrefixSeparator, ParameterType.VarChar, 1);
            public static readonly ColumnInfo SuffixSeparatorColumn = new ColumnInfo(SuffixSeparator, ParameterType.VarChar, 1);
            public static readonly ColumnInfo SequenceStartColumn = new ColumnInfo(SequenceStart, ParameterType.Int);
            public static readonly ColumnInfo SequenceEndColumn = new ColumnInfo(SequenceEnd, ParameterType.Int);
            public static readonly ColumnInfo LastSequenceDateColumn = new ColumnInfo(LastSequenceDate, ParameterType.DateTime);
            public static readonly ColumnInfo LastSequenceNumberColumn = new ColumnInfo(LastSequenceNumber, ParameterType.Int);
            public static readonly ColumnInfo RestartSequenceColumn = new ColumnInfo(RestartSequence, ParameterType.Bit);
            public static readonly ColumnInfo CustomLabelColumn = new ColumnInfo(CustomLabel, ParameterType.VarChar, 15);
            public static readonly ColumnInfo PrefixTypeColumn = new ColumnInfo(PrefixType, ParameterType.Int);
            public static readonly ColumnInfo SuffixTypeColumn = new ColumnInfo(SuffixType, ParameterType.Int);

            /// <summary>
            /// Replaces a property name with its fully qualified column name.
            /// </summary>
            /// <param name="valueContainingPropertyName">The value starting with the property name.</param>
            /// <param name="tableAlias">The table alias; the table name is used when empty.</param>
            public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
            {
                // An empty or null alias falls back to the table name, so unaliased queries still
                // get qualified column names.
                if (string.IsNullOrEmpty(tableAlias))
                {
                    tableAlias = Table;
                }

                // Every resolved name is prefixed as "alias.COLUMN".
                string prefix = tableAlias + ".";

                // A name matches only when it is the whole string or is followed by a space, so
                // "Identifier DESC" resolves but "IdentifierX" does not. The checks run in this
                // order and the first match wins.
                if (valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier "))
                {
                    // Replace changes every occurrence of the property name. Example: "Identifier
                    // DESC" with no alias becomes "CONFIG_CHANGE_CUSTOM_NUMBER.ID DESC".
                    return valueContainingPropertyName.Replace("Identifier", prefix + Identifier);
                }

                if (valueContainingPropertyName.Equals("Enable") || valueContainingPropertyName.StartsWith("Enable "))
                {
                    // Example: "Enable" with alias "c" becomes "c.ENABLE".
                    return valueContainingPropertyName.Replace("Enable", prefix + Enable);
                }

                if (valueContainingPropertyName.Equals("AutoGenerate") || valueContainingPropertyName.StartsWith("AutoGenerate "))
                {
                    return valueContainingPropertyName.Replace("AutoGenerate", prefix + AutoGenerate);
                }

                if (valueContainingPropertyName.Equals("RequireOnSave") || valueContainingPropertyName.StartsWith("RequireOnSave "))
                {
                    return valueContainingPropertyName.Replace("RequireOnSave", prefix + RequireOnSave);
                }

                if (valueContainingPropertyName.Equals("ReadOnlyOnceSaved") || valueContainingPropertyName.StartsWith("ReadOnlyOnceSaved "))
                {
                    return valueContainingPropertyName.Replace("ReadOnlyOnceSaved", prefix + ReadOnlyOnceSaved);
                }

                if (valueContainingPropertyName.Equals("CustomPrefix") || valueContainingPropertyName.StartsWith("CustomPrefix "))
                {
                    return valueContainingPropertyName.Replace("CustomPrefix", prefix + CustomPrefix);
                }

                if (valueContainingPropertyName.Equals("CustomSuffix") || valueContainingPropertyName.StartsWith("CustomSuffix "))
                {
                    return valueContainingPropertyName.Replace("CustomSuffix", prefix + CustomSuffix);
                }

                if (valueContainingPropertyName.Equals("PrefixSeparator") || valueContainingPropertyName.StartsWith("PrefixSeparator "))
                {
                    return valueContainingPropertyName.Replace("PrefixSeparator", prefix + PrefixSeparator);
                }

                if (valueContainingPropertyName.Equals("SuffixSeparator") || valueContainingPropertyName.StartsWith("SuffixSeparator "))
                {
                    return valueContainingPropertyName.Replace("SuffixSeparator", prefix + SuffixSeparator);
                }

                if (valueContainingPropertyName.Equals("SequenceStart") || valueContainingPropertyName.StartsWith("SequenceStart "))
                {
                    return valueContainingPropertyName.Replace("SequenceStart", prefix + SequenceStart);
                }

                if (valueContainingPropertyName.Equals("SequenceEnd") || valueContainingPropertyName.StartsWith("SequenceEnd "))
                {
                    return valueContainingPropertyName.Replace("SequenceEnd", prefix + SequenceEnd);
                }

                if (valueContainingPropertyName.Equals("LastSequenceDate") || valueContainingPropertyName.StartsWith("LastSequenceDate "))
                {
                    // Example: "LastSequenceDate ASC" becomes
                    // "CONFIG_CHANGE_CUSTOM_NUMBER.LAST_SEQ_DATE ASC" when no alias is given.
                    return valueContainingPropertyName.Replace("LastSequenceDate", prefix + LastSequenceDate);
                }

                if (valueContainingPropertyName.Equals("LastSequenceNumber") || valueContainingPropertyName.StartsWith("LastSequenceNumber "))
                {
                    return valueContainingPropertyName.Replace("LastSequenceNumber", prefix + LastSequenceNumber);
                }

                if (valueContainingPropertyName.Equals("RestartSequence") || valueContainingPropertyName.StartsWith("RestartSequence "))
                {
                    return valueContainingPropertyName.Replace("RestartSequence", prefix + RestartSequence);
                }

                if (valueContainingPropertyName.Equals("CustomLabel") || valueContainingPropertyName.StartsWith("CustomLabel "))
                {
                    return valueContainingPropertyName.Replace("CustomLabel", prefix + CustomLabel);
                }

                if (valueContainingPropertyName.Equals("PrefixType") || valueContainingPropertyName.StartsWith("PrefixType "))
                {
                    return valueContainingPropertyName.Replace("PrefixType", prefix + PrefixType);
                }

                if (valueContainingPropertyName.Equals("SuffixType") || valueContainingPropertyName.StartsWith("SuffixType "))
                {
                    return valueContainingPropertyName.Replace("SuffixType", prefix + SuffixType);
                }

                // A name matching none of the properties throws instead of passing unknown text
                // into the SQL. The message includes the value that failed.
                throw new NotSupportedException(string.Format(
                    "A supported property name was not found in \"{0}\".",
                    valueContainingPropertyName));
            }
        }

        #endregion
    }
}
