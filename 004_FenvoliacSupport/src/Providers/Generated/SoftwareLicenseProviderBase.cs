/*
 * Maps SoftwareLicense entities to rows of the SOFTWARE_LICENSES table by building SQL text and
 * running it, with named parameters, through DataAccessService. Reads follow one path:
 * GetColumnsToSelect feeds GetSelectStatement, GetReader executes the statement, and
 * LoadFromReader copies a row onto an entity. Get, Fill, the Load overloads and LoadCollection are
 * built on that path. Insert and Update write only the properties whose LoadSpan state is Dirty.
 * Parameters added to DataAccessService stay registered until ClearParameters runs, so each
 * operation adds its parameters, executes once and clears them in a finally block. Insert, Update,
 * the private Load and LoadCollection overloads and GetCollectionCount retry once when a
 * SqlException numbered 1205 occurs.
 */
using System;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using Fenvolia.Data.Access;
using Fenvolia.LoggingManagement;
using Fenvolia.Exceptions;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.Generated;


namespace Fenvolia.cSupport.Providers.Generated
{
    /// <summary>
    /// Provides base functionality for the <see cref="SoftwareLicenseProvider"/> class.
    /// </summary>
    internal abstract class SoftwareLicenseProviderBase : ProviderBase
    {
        #region Data Definitions
        /// <summary>
        /// Holds the table name, column names and typed column descriptions shared by every
        /// statement built below. It also holds the translation from entity property names to
        /// qualified column names that EntityQuery uses when it resolves where clauses and sort
        /// expressions.
        /// </summary>
        internal class DataDefinitionsBase
        {
            /// <summary>
            /// Each ColumnInfo pairs a column name with the parameter type, and for strings the
            /// size, used when AddParameter binds a value. For example NAME is bound as a String of
            /// 50 and NOTIFICATION_TO as a String of 100, while the Text columns COMMENTS and
            /// NOTIFICATION_BODY are given no size.
            /// </summary>
            public static readonly ColumnInfo IdentifierColumn = new ColumnInfo("ID", ParameterType.Int32);
            public static readonly ColumnInfo NameColumn = new ColumnInfo("NAME", ParameterType.String, 50);
            public static readonly ColumnInfo DescriptionColumn = new ColumnInfo("DESCRIPTION", ParameterType.String, 255);
            public static readonly ColumnInfo CommentsColumn = new ColumnInfo("COMMENTS", ParameterType.Text);
            public static readonly ColumnInfo QuantityColumn = new ColumnInfo("QUANTITY", ParameterType.Int32);
            public static readonly ColumnInfo NotificationEnabledColumn = new ColumnInfo("NOTIFICATION_ENABLED", ParameterType.Boolean);
            public static readonly ColumnInfo NotificationToAddressesColumn = new ColumnInfo("NOTIFICATION_TO", ParameterType.String, 100);
            public static readonly ColumnInfo NotificationCcAddressesColumn = new ColumnInfo("NOTIFICATION_CC", ParameterType.String, 100);
            public static readonly ColumnInfo NotificationBccAddressesColumn = new ColumnInfo("NOTIFICATION_BCC", ParameterType.String, 100);
            public static readonly ColumnInfo NotificationSubjectColumn = new ColumnInfo("NOTIFICATION_SUBJECT", ParameterType.String, 255);
            public static readonly ColumnInfo NotificationBodyColumn = new ColumnInfo("NOTIFICATION_BODY", ParameterType.Text);
            /// <summary>
            /// The property name AcualQuantity maps to the column ACTUAL_QUANTITY. The names
            /// differ, so property-based lookups must use AcualQuantity while SQL text uses the
            /// column constant.
            /// </summary>
            public static readonly ColumnInfo AcualQuantityColumn = new ColumnInfo("ACTUAL_QUANTITY", ParameterType.Int32);
            public static readonly ColumnInfo LastEvaluationDateColumn = new ColumnInfo("LAST_EVALUATION_DATE", ParameterType.DateTime);
            public static readonly ColumnInfo ConditionColumn = new ColumnInfo("CONDITION", ParameterType.Int32);
            public static readonly ColumnInfo NofificationPriorityColumn = new ColumnInfo("NOTIFICATION_PRIORITY", ParameterType.Int32);

            /// <summary>
            /// These constants are the column names placed into the generated SQL. LoadFromReader
            /// reads columns through literal strings such as "NAME" rather than through these
            /// constants, so renaming a column means changing both places.
            /// </summary>
            public const string Table = "SOFTWARE_LICENSES";
            public const string Identifier = "ID";
            public const string Name = "NAME";
            public const string Description = "DESCRIPTION";
            public const string Comments = "COMMENTS";
            public const string Quantity = "QUANTITY";
            public const string NotificationEnabled = "NOTIFICATION_ENABLED";
            public const string NotificationToAddresses = "NOTIFICATION_TO";
            public const string NotificationCcAddresses = "NOTIFICATION_CC";
            public const string NotificationBccAddresses = "NOTIFICATION_BCC";
            public const string NotificationSubject = "NOTIFICATION_SUBJECT";
            public const string NotificationBody = "NOTIFICATION_BODY";
            public const string AcualQuantity = "ACTUAL_QUANTITY";
            public const string LastEvaluationDate = "LAST_EVALUATION_DATE";
            public const string Condition = "CONDITION";
            public const string NofificationPriority = "NOTIFICATION_PRIORITY";
            /// <summary>
            /// Turns text that begins with an entity property name into the same text with that
            /// name replaced by a qualified column. For example, "Name DESC" with a null alias
            /// becomes "SOFTWARE_LICENSES.NAME DESC", and "Quantity" with alias "sl" becomes
            /// "sl.QUANTITY". The comparisons are case-sensitive, so "name" matches no branch. A
            /// null input throws NullReferenceException at the first Equals call.
            /// </summary>
            public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
            {
                // When no alias is given, the table name itself qualifies the column, which
                // matches the unaliased FROM clause produced by GetSelectStatement and
                // GetCollectionCount.
                if (string.IsNullOrEmpty(tableAlias))
                {
                    tableAlias = Table;
                }
                string baseReplacement = tableAlias + ".";

                // The property name must be the whole input or be followed by a space. This
                // prevents one property name from matching a longer one that shares its prefix:
                // "Name" does not match "NameX". Only the leading word decides the branch.
                if (valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier "))
                {
                    // String.Replace substitutes every occurrence of the property name in the
                    // input, not only the leading one. Any later text that repeats the name is
                    // rewritten as well.
                    return valueContainingPropertyName.Replace("Identifier", baseReplacement + Identifier);
                }

                if (valueContainingPropertyName.Equals("Name") || valueContainingPropertyName.StartsWith("Name "))
                {
                    return valueContainingPropertyName.Replace("Name", baseReplacement + Name);
                }

                if (valueContainingPropertyName.Equals("Description") || valueContainingPropertyName.StartsWith("Description "))
                {
                    return valueContainingPropertyName.Replace("Description", baseReplacement + Description);
                }

                if (valueContainingPropertyName.Equals("Comments") || valueContainingPropertyName.StartsWith("Comments "))
                {
                    return valueContainingPropertyName.Replace("Comments", baseReplacement + Comments);
                }

                if (valueContainingPropertyName.Equals("Quantity") || valueContainingPropertyName.StartsWith("Quantity "))
                {
                    return valueContainingPropertyName.Replace("Quantity", baseReplacement + Quantity);
                }

                if (valueContainingPropertyName.Equals("NotificationEnabled") || valueContainingPropertyName.StartsWith("NotificationEnabled "))
                {
                    return valueContainingPropertyName.Replace("NotificationEnabled", baseReplacement + NotificationEnabled);
                }

                if (valueContainingPropertyName.Equals("NotificationToAddresses") || valueContainingPropertyName.StartsWith("NotificationToAddresses "))
                {
                    return valueContainingPropertyName.Replace("NotificationToAddresses", baseReplacement + NotificationToAddresses);
                }

                if (valueContainingPropertyName.Equals("NotificationCcAddresses") || valueContainingPropertyName.StartsWith("NotificationCcAddresses "))
                {
                    return valueContainingPropertyName.Replace("NotificationCcAddresses", baseReplacement + NotificationCcAddresses);
                }

                if (valueContainingPropertyName.Equals("NotificationBccAddresses") || valueContainingPropertyName.StartsWith("NotificationBccAddresses "))
                {
                    return valueContainingPropertyName.Replace("NotificationBccAddresses", baseReplacement + NotificationBccAddresses);
                }

                if (valueContainingPropertyName.Equals("NotificationSubject") || valueContainingPropertyName.StartsWith("NotificationSubject "))
                {
                    return valueContainingPropertyName.Replace("NotificationSubject", baseReplacement + NotificationSubject);
                }

                if (valueContainingPropertyName.Equals("NotificationBody") || valueContainingPropertyName.StartsWith("NotificationBody "))
                {
                    return valueContainingPropertyName.Replace("NotificationBody", baseReplacement + NotificationBody);
                }

                if (valueContainingPropertyName.Equals("AcualQuantity") || valueContainingPropertyName.StartsWith("AcualQuantity "))
                {
                    return valueContainingPropertyName.Replace("AcualQuantity", baseReplacement + AcualQuantity);
                }

                if (valueContainingPropertyName.Equals("LastEvaluationDate") || valueContainingPropertyName.StartsWith("LastEvaluationDate "))
                {
                    return valueContainingPropertyName.Replace("LastEvaluationDate", baseReplacement + LastEvaluationDate);
                }

                if (valueContainingPropertyName.Equals("Condition") || valueContainingPropertyName.StartsWith("Condition "))
                {
                    return valueContainingPropertyName.Replace("Condition", baseReplacement + Condition);
                }

                if (valueContainingPropertyName.Equals("NofificationPriority") || valueContainingPropertyName.StartsWith("NofificationPriority "))
                {
                    return valueContainingPropertyName.Replace("NofificationPriority", baseReplacement + NofificationPriority);
                }

                // Any input whose leading word is not one of the listed property names ends here,
                // so an unknown sort or filter property surfaces as NotSupportedException while
                // the SQL text is being built.
                throw new NotSupportedException(string.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
            }
        }
        #endregion

        #region Get
        /// <summary>
        /// Returns <see cref="SoftwareLicense"/> based on its identifier.
        /// </summary>
        internal virtual SoftwareLicense Get(int identifier, SoftwareLicenseLoadSpan loadSpan)
        {
            #region Argument Validation
            // The identifier and load span are checked before any entity is built or any SQL runs,
            // so invalid input fails without touching the database.
            ValidateIdentifier(
                identifier);
            ValidateLoadSpan(loadSpan, "loadSpan");
            #endregion

            // The new entity carries only the identifier and load span. Load queries by that
            // identifier, fills the same instance and throws EntryNotFoundException when no row
            // matches, so this method never returns null.
            SoftwareLicense softwareLicense = new SoftwareLicense(identifier, loadSpan);

            return Load(softwareLicense);
        }
        #endregion

        #region Fill
        /// <summary>
        /// Populates an already constructed <see cref="SoftwareLicense"/> with data.
        /// </summary>
        /// <remarks>
        /// Useful in many disconnected scenarios.
        /// </remarks>
        /// <param name="softwareLicense">The <see cref="SoftwareLicense"/> that should be filled.</param>
        internal virtual void Fill(SoftwareLicenseBase softwareLicense)
        {
            // The return value is not needed because Load fills the supplied instance in place.
            // The private Load casts the argument to SoftwareLicense, so the object passed here
            // must be a SoftwareLicense at runtime.
            Load(softwareLicense);
        }
        #endregion

        #region Insert
        /// <summary>
        /// Saves a new <see cref="SoftwareLicense"/> to the data source.
        /// </summary>
        /// <param name="softwareLicense">The entity being inserted.</param>
        internal virtual void Insert(SoftwareLicense softwareLicense)
        {
            // Public callers always get one retry. The private overload passes false on its
            // recursive call, which limits the retries to one.
            Insert(
                softwareLicense,
                true);
        }

        /// <summary>
        /// Saves a new <see cref="SoftwareLicense"/> to the data source.
        /// </summary>
        /// <param name="softwareLicense">The entity being inserted.</param>
        /// <param name="reTryOnSqlException">
        /// Indicates whether the inserted should be reexecuted upon a SQL error, which could
        /// happen in the event of a deadlock or a connectivity issue.
        /// </param>
        private void Insert(
            SoftwareLicense softwareLicense,
            bool reTryOnSqlException)
        {
            #region Argument Validation
            // Insert and GetDuplicateEntity call ValidateEntity with a third argument of false,
            // while the other operations use the two-argument form.
            ValidateEntity(softwareLicense, "softwareLicense", false);
            ValidateLoadSpan(softwareLicense.LoadSpan, "softwareLicense.LoadSpan");
            #endregion

            // Stays 0 unless the output parameter is read after a successful execute. It is
            // assigned to the entity only at the end.
            int id = 0;

            try
            {
                // The statement is assembled as text, but every value travels as a named
                // parameter. Only column names from DataDefinitionsBase are placed into the SQL
                // itself.
                StringBuilder insertSql = new StringBuilder("INSERT INTO SOFTWARE_LICENSES");

                // When the load span reports nothing dirty, the column list is skipped and the row
                // is created from table defaults.
                if (softwareLicense.LoadSpan.IsDirty)
                {
                    #region Insert Columns / Parameters
                    insertSql.Append(" (");

                    // Column names and parameter placeholders are built in two parallel builders
                    // in the same order, so the Nth column always lines up with the Nth
                    // placeholder.
                    StringBuilder parameters = new StringBuilder(" VALUES (");

                    #region Name
                    // Each block below follows the same pattern: if the property is Dirty, bind
                    // its parameter, then append the bracketed column name and the placeholder,
                    // each followed by a comma. A property that was never set is left out and gets
                    // the table default.
                    if (softwareLicense.LoadSpan.Name.State == LoadSpanState.Dirty)
                    {
                        // A null string is bound as DBNull.Value so the column receives SQL NULL.
                        // Passing null itself would not carry a value into the command.
                        if (softwareLicense.Name == null)
                        {
                            DataAccessService.AddParameter(
                                "@Name",
                                DataDefinitionsBase.NameColumn,
                                DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter(
                                "@Name",
                                DataDefinitionsBase.NameColumn,
                                softwareLicense.Name);
                        }

                        insertSql.AppendFormat("[{0}],", DataDefinitionsBase.Name);
                        parameters.Append("@Name,");
                    }
                    #endregion

                    #region Description
                    if (softwareLicense.LoadSpan.Description.State == LoadSpanState.Dirty)
                    {
                        if (softwareLicense.Description == null)
                        {
                            DataAccessService.AddParameter(
                                "@Description",
                                DataDefinitionsBase.DescriptionColumn,
                                DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter(
                                "@Description",
                                DataDefinitionsBase.DescriptionColumn,
                                softwareLicense.Description);
                        }

                        insertSql.AppendFormat("[{0}],", DataDefinitionsBase.Description);
                        parameters.Append("@Description,");
                    }
                    #endregion

                    #region Comments
                    if (softwareLicense.LoadSpan.Comments.State == LoadSpanState.Dirty)
                    {
                        if (softwareLicense.Comments == null)
                        {
                            DataAccessService.AddParameter(
                                "@Comments",
                                DataDefinitionsBase.CommentsColumn,
                                DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter(
                                "@Comments",
                                DataDefinitionsBase.CommentsColumn,
                                softwareLicense.Comments);
                        }

                        insertSql.AppendFormat("[{0}],", DataDefinitionsBase.Comments);
                        parameters.Append("@Comments,");
                    }
                    #endregion

                    #region Quantity
                    // Quantity is an int and cannot be null, so it is bound directly with no
                    // DBNull branch. NotificationEnabled and AcualQuantity follow the same rule.
                    if (softwareLicense.LoadSpan.Quantity.State == LoadSpanState.Dirty)
                    {
                        DataAccessService.AddParameter(
                            "@Quantity",
                            DataDefinitionsBase.QuantityColumn,
                            softwareLicense.Quantity);

                        insertSql.AppendFormat("[{0}],", DataDefinitionsBase.Quantity);
                        parameters.Append("@Quantity,");
                    }
                    #endregion

                    #region NotificationEnabled
                    if (softwareLicense.LoadSpan.NotificationEnabled.State == LoadSpanState.Dirty)
                    {
                        DataAccessService.AddParameter(
                            "@NotificationEnabled",
                            DataDefinitionsBase.NotificationEnabledColumn,
                            softwareLicense.NotificationEnabled);

                        insertSql.AppendFormat("[{0}],", DataDefinitionsBase.NotificationEnabled);
                        parameters.Append("@NotificationEnabled,");
                    }
                    #endregion

                    #region NotificationToAddresses
                    if (softwareLicense.LoadSpan.NotificationToAddresses.State == LoadSpanState.Dirty)
                    {
                        if (softwareLicense.NotificationToAddresses == null)
                        {
                            DataAccessService.AddParameter(
                                "@NotificationToAddresses",
                                DataDefinitionsBase.NotificationToAddressesColumn,
                                DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter(
                                "@NotificationToAddresses",
                                DataDefinitionsBase.NotificationToAddressesColumn,
                                softwareLicense.NotificationToAddresses);
                        }

                        insertSql.AppendFormat("[{0}],", DataDefinitionsBase.NotificationToAddresses);
                        parameters.Append("@NotificationToAddresses,");
                    }
                    #endregion

                    #region NotificationCcAddresses
                    if (softwareLicense.LoadSpan.NotificationCcAddresses.State == LoadSpanState.Dirty)
                    {
                        if (softwareLicense.NotificationCcAddresses == null)
                        {
                            DataAccessService.AddParameter(
                                "@NotificationCcAddresses",
                                DataDefinitionsBase.NotificationCcAddressesColumn,
                                DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter(
                                "@NotificationCcAddresses",
                                DataDefinitionsBase.NotificationCcAddressesColumn,
                                softwareLicense.NotificationCcAddresses);
                        }

                        insertSql.AppendFormat("[{0}],", DataDefinitionsBase.NotificationCcAddresses);
                        parameters.Append("@NotificationCcAddresses,");
                    }
                    #endregion

                    #region NotificationBccAddresses
                    if (softwareLicense.LoadSpan.NotificationBccAddresses.State == LoadSpanState.Dirty)
                    {
                        if (softwareLicense.NotificationBccAddresses == null)
                        {
                            DataAccessService.AddParameter(
                                "@NotificationBccAddresses",
                                DataDefinitionsBase.NotificationBccAddressesColumn,
                                DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter(
                                "@NotificationBccAddresses",
                                DataDefinitionsBase.NotificationBccAddressesColumn,
                                softwareLicense.NotificationBccAddresses);
                        }

                        insertSql.AppendFormat("[{0}],", DataDefinitionsBase.NotificationBccAddresses);
                        parameters.Append("@NotificationBccAddresses,");
                    }
                    #endregion

                    #region NotificationSubject
                    if (softwareLicense.LoadSpan.NotificationSubject.State == LoadSpanState.Dirty)
                    {
                        if (softwareLicense.NotificationSubject == null)
                        {
                            DataAccessService.AddParameter(
                                "@NotificationSubject",
                                DataDefinitionsBase.NotificationSubjectColumn,
                                DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter(
                                "@NotificationSubject",
                                DataDefinitionsBase.NotificationSubjectColumn,
                                softwareLicense.NotificationSubject);
                        }

                        insertSql.AppendFormat("[{0}],", DataDefinitionsBase.NotificationSubject);
                        parameters.Append("@NotificationSubject,");
                    }
                    #endregion

                    #region NotificationBody
                    if (softwareLicense.LoadSpan.NotificationBody.State == LoadSpanState.Dirty)
                    {
                        if (softwareLicense.NotificationBody == null)
                        {
                            DataAccessService.AddParameter(
                                "@NotificationBody",
                                DataDefinitionsBase.NotificationBodyColumn,
                                DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter(
                                "@NotificationBody",
                                DataDefinitionsBase.NotificationBodyColumn,
                                softwareLicense.NotificationBody);
                        }

                        insertSql.AppendFormat("[{0}],", DataDefinitionsBase.NotificationBody);
                        parameters.Append("@NotificationBody,");
                    }
                    #endregion

                    #region AcualQuantity
                    if (softwareLicense.LoadSpan.AcualQuantity.State == LoadSpanState.Dirty)
                    {
                        DataAccessService.AddParameter(
                            "@AcualQuantity",
                            DataDefinitionsBase.AcualQuantityColumn,
                            softwareLicense.AcualQuantity);

                        insertSql.AppendFormat("[{0}],", DataDefinitionsBase.AcualQuantity);
                        parameters.Append("@AcualQuantity,");
                    }
                    #endregion

                    #region LastEvaluationDate
                    if (softwareLicense.LoadSpan.LastEvaluationDate.State == LoadSpanState.Dirty)
                    {
                        // DateTime.MinValue stands for "no date" and is written as NULL.
                        // LoadFromReader passes DateTime.MinValue as its default when reading this
                        // column, so a missing date round-trips to the same value.
                        if (softwareLicense.LastEvaluationDate == DateTime.MinValue)
                        {
                            DataAccessService.AddParameter(
                                "@LastEvaluationDate",
                                DataDefinitionsBase.LastEvaluationDateColumn,
                                DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter(
                                "@LastEvaluationDate",
                                DataDefinitionsBase.LastEvaluationDateColumn,
                                softwareLicense.LastEvaluationDate);
                        }

                        insertSql.AppendFormat("[{0}],", DataDefinitionsBase.LastEvaluationDate);
                        parameters.Append("@LastEvaluationDate,");
                    }
                    #endregion

                    #region Condition
                    if (softwareLicense.LoadSpan.Condition.State == LoadSpanState.Dirty)
                    {
                        // The enum is cast to int to match the Int32 ColumnInfo. The column
                        // therefore stores the numeric enum value, and LoadFromReader casts it
                        // back.
                        DataAccessService.AddParameter(
                            "@Condition",
                            DataDefinitionsBase.ConditionColumn,
                            (int)softwareLicense.Condition);

                        insertSql.AppendFormat("[{0}],", DataDefinitionsBase.Condition);
                        parameters.Append("@Condition,");
                    }
                    #endregion

                    #region NofificationPriority
                    if (softwareLicense.LoadSpan.NofificationPriority.State == LoadSpanState.Dirty)
                    {
                        DataAccessService.AddParameter(
                            "@NofificationPriority",
                            DataDefinitionsBase.NofificationPriorityColumn,
                            (int)softwareLicense.NofificationPriority);

                        insertSql.AppendFormat("[{0}],", DataDefinitionsBase.NofificationPriority);
                        parameters.Append("@NofificationPriority,");
                    }
                    #endregion

                    // Every column and placeholder was appended with a trailing comma, so one
                    // character is removed from each builder. This relies on IsDirty meaning at
                    // least one block above appended something. With only Name and Quantity dirty,
                    // the result is " ([NAME],[QUANTITY]) VALUES (@Name,@Quantity)".
                    insertSql.Remove(insertSql.Length - 1, 1);
                    parameters.Remove(parameters.Length - 1, 1);

                    parameters.Append(")");
                    insertSql.Append(")");

                    insertSql.Append(parameters.ToString());
                    #endregion
                }
                else
                {
                    // Produces "INSERT INTO SOFTWARE_LICENSES DEFAULT VALUES", which inserts one
                    // row using each column's default.
                    insertSql.Append(" DEFAULT VALUES");
                }

                // Registers an Int32 output parameter of size 4 that receives the new row's
                // identity value.
                DataAccessService.AddParameter(
                    "@identifier",
                    ParameterDirection.Output,
                    Fenvolia.Data.Access.ParameterType.Int32,
                    4);

                // SCOPE_IDENTITY() returns the last identity value generated in the current scope.
                // It is set in the same batch as the INSERT, so it captures this row's ID. The
                // full text for one dirty Name is "INSERT INTO SOFTWARE_LICENSES ([NAME]) VALUES
                // (@Name) SET @identifier = SCOPE_IDENTITY()".
                insertSql.Append(" SET @identifier = SCOPE_IDENTITY()");

                DataAccessService.Execute(
                    CommandType.Text,
                    insertSql.ToString());

                // The output value is read before the finally block clears the parameters; once
                // they are cleared it can no longer be retrieved.
                DataAccessService.GetParameterValue(
                    "@identifier",
                    out id);

            }
            catch (SqlException sqlEx)
            {
                // Only error number 1205 is retried, and only when reTryOnSqlException is true.
                // The recursive call passes false, so a second failure is rethrown, as is every
                // other SqlException.
                if (reTryOnSqlException && sqlEx.Number == 1205)
                {
                    #region Execute another invocation of this method
                    LoggingManager.Publish(
                        string.Format("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlEx)),
                        LogEntryLevel.Warning);

                    // The retry re-adds every parameter from scratch, so the registered ones are
                    // cleared first. Otherwise the same names would be registered twice.
                    DataAccessService.ClearParameters();

                    Insert(
                        softwareLicense,
                        false);
                    // The recursive call has already assigned the identifier. Without this return,
                    // execution would continue to SetIdentifier with this frame's id, which is
                    // still 0, and overwrite the value.
                    return;
                    #endregion
                }
                else
                {
                    throw;
                }
            }
            finally
            {
                // Runs on success, on rethrow and after the retry returns, so no parameters from
                // this insert linger for the next command.
                DataAccessService.ClearParameters();
            }

            // Reached only when the execute in this frame succeeded, so the entity gets the
            // database-generated identity. On rethrow it is never reached.
            softwareLicense.SetIdentifier(id);
        }
        #endregion

        #region Update
        /// <summary>
        /// Updates a <see cref="SoftwareLicense"/>.
        /// </summary>
        /// <param name="softwareLicense">The entity being updated.</param>
        internal virtual void Update(
            SoftwareLicense softwareLicense)
        {
            // Public callers always get one retry; the recursive call in the private overload
            // passes false.
            Update(
                softwareLicense,
                true);
        }

        /// <summary>
        /// Updates a <see cref="SoftwareLicense"/>.
        /// </summary>
        /// <param name="softwareLicense">The entity being updated.</param>
        /// <param name="reTryOnSqlException">
        /// Indicates whether the update should be reexecuted upon a SQL error, which could
        /// happen in the event of a deadlock or a connectivity issue.
        /// </param>
        private void Update(
            SoftwareLicense softwareLicense,
            bool reTryOnSqlException)
        {
            #region Argument Validation
            ValidateEntity(softwareLicense, "softwareLicense");
            ValidateLoadSpan(softwareLicense.LoadSpan, "softwareLicense.LoadSpan");
            #endregion

            // When nothing is dirty, the method returns before any SQL is built. This avoids an
            // UPDATE with an empty SET list, and it sends no command to the database.
            if (!softwareLicense.LoadSpan.IsBaseDirty)
            {
                return;
            }

            // Each dirty property below appends "[COLUMN] = @Param," and binds its value, so only
            // changed columns are written.
            StringBuilder updateSql = new StringBuilder("UPDATE SOFTWARE_LICENSES SET ");

            try
            {
                #region Name
                if (softwareLicense.LoadSpan.Name.State == LoadSpanState.Dirty)
                {
                    // The value is passed as it is. In this method only LastEvaluationDate gets an
                    // explicit mapping to DBNull.
                    DataAccessService.AddParameter(
                            "@Name",
                            DataDefinitionsBase.NameColumn,
                            softwareLicense.Name);

                    updateSql.AppendFormat("[{0}]{1}", DataDefinitionsBase.Name, " = @Name,");
                }
                #endregion

                #region Description
                if (softwareLicense.LoadSpan.Description.State == LoadSpanState.Dirty)
                {
                    DataAccessService.AddParameter(
                            "@Description",
                            DataDefinitionsBase.DescriptionColumn,
                            softwareLicense.Description);

                    updateSql.AppendFormat("[{0}]{1}", DataDefinitionsBase.Description, " = @Description,");
                }
                #endregion

                #region Comments
                if (softwareLicense.LoadSpan.Comments.State == LoadSpanState.Dirty)
                {
                    DataAccessService.AddParameter(
                            "@Comments",
                            DataDefinitionsBase.CommentsColumn,
                            softwareLicense.Comments);

                    updateSql.AppendFormat("[{0}]{1}", DataDefinitionsBase.Comments, " = @Comments,");
                }
                #endregion

                #region Quantity
                if (softwareLicense.LoadSpan.Quantity.State == LoadSpanState.Dirty)
                {
                    DataAccessService.AddParameter(
                            "@Quantity",
                            DataDefinitionsBase.QuantityColumn,
                            softwareLicense.Quantity);

                    updateSql.AppendFormat("[{0}]{1}", DataDefinitionsBase.Quantity, " = @Quantity,");
                }
                #endregion

                #region NotificationEnabled
                if (softwareLicense.LoadSpan.NotificationEnabled.State == LoadSpanState.Dirty)
                {
                    DataAccessService.AddParameter(
                            "@NotificationEnabled",
                            DataDefinitionsBase.NotificationEnabledColumn,
                            softwareLicense.NotificationEnabled);

                    updateSql.AppendFormat("[{0}]{1}", DataDefinitionsBase.NotificationEnabled, " = @NotificationEnabled,");
                }
                #endregion

                #region NotificationToAddresses
                if (softwareLicense.LoadSpan.NotificationToAddresses.State == LoadSpanState.Dirty)
                {
                    DataAccessService.AddParameter(
                            "@NotificationToAddresses",
                            DataDefinitionsBase.NotificationToAddressesColumn,
                            softwareLicense.NotificationToAddresses);

                    updateSql.AppendFormat("[{0}]{1}", DataDefinitionsBase.NotificationToAddresses, " = @NotificationToAddresses,");
                }
                #endregion

                #region NotificationCcAddresses
                if (softwareLicense.LoadSpan.NotificationCcAddresses.State == LoadSpanState.Dirty)
                {
                    DataAccessService.AddParameter(
                            "@NotificationCcAddresses",
                            DataDefinitionsBase.NotificationCcAddressesColumn,
                            softwareLicense.NotificationCcAddresses);

                    updateSql.AppendFormat("[{0}]{1}", DataDefinitionsBase.NotificationCcAddresses, " = @NotificationCcAddresses,");
                }
                #endregion

                #region NotificationBccAddresses
                if (softwareLicense.LoadSpan.NotificationBccAddresses.State == LoadSpanState.Dirty)
                {
                    DataAccessService.AddParameter(
                            "@NotificationBccAddresses",
                            DataDefinitionsBase.NotificationBccAddressesColumn,
                            softwareLicense.NotificationBccAddresses);

                    updateSql.AppendFormat("[{0}]{1}", DataDefinitionsBase.NotificationBccAddresses, " = @NotificationBccAddresses,");
                }
                #endregion

                #region NotificationSubject
                if (softwareLicense.LoadSpan.NotificationSubject.State == LoadSpanState.Dirty)
                {
                    DataAccessService.AddParameter(
                            "@NotificationSubject",
                            DataDefinitionsBase.NotificationSubjectColumn,
                            softwareLicense.NotificationSubject);

                    updateSql.AppendFormat("[{0}]{1}", DataDefinitionsBase.NotificationSubject, " = @NotificationSubject,");
                }
                #endregion

                #region NotificationBody
                if (softwareLicense.LoadSpan.NotificationBody.State == LoadSpanState.Dirty)
                {
                    DataAccessService.AddParameter(
                            "@NotificationBody",
                            DataDefinitionsBase.NotificationBodyColumn,
                            softwareLicense.NotificationBody);

                    updateSql.AppendFormat("[{0}]{1}", DataDefinitionsBase.NotificationBody, " = @NotificationBody,");
                }
                #endregion

                #region AcualQuantity
                if (softwareLicense.LoadSpan.AcualQuantity.State == LoadSpanState.Dirty)
                {
                    DataAccessService.AddParameter(
                            "@AcualQuantity",
                            DataDefinitionsBase.AcualQuantityColumn,
                            softwareLicense.AcualQuantity);

                    updateSql.AppendFormat("[{0}]{1}", DataDefinitionsBase.AcualQuantity, " = @AcualQuantity,");
                }
                #endregion

                #region LastEvaluationDate
                if (softwareLicense.LoadSpan.LastEvaluationDate.State == LoadSpanState.Dirty)
                {
                    // As in Insert, DateTime.MinValue is written as NULL, matching the default
                    // LoadFromReader passes when it reads this column.
                    if (softwareLicense.LastEvaluationDate == DateTime.MinValue)
                    {
                        DataAccessService.AddParameter(
                                "@LastEvaluationDate",
                                DataDefinitionsBase.LastEvaluationDateColumn,
                                DBNull.Value);
                    }
                    else
                    {
                        DataAccessService.AddParameter(
                            "@LastEvaluationDate",
                            DataDefinitionsBase.LastEvaluationDateColumn,
                            softwareLicense.LastEvaluationDate);
                    }

                    updateSql.AppendFormat("[{0}]{1}", DataDefinitionsBase.LastEvaluationDate, " = @LastEvaluationDate,");
                }
                #endregion

                #region Condition
                if (softwareLicense.LoadSpan.Condition.State == LoadSpanState.Dirty)
                {
                    DataAccessService.AddParameter(
                            "@Condition",
                            DataDefinitionsBase.ConditionColumn,
                            (int)softwareLicense.Condition);

                    updateSql.AppendFormat("[{0}]{1}", DataDefinitionsBase.Condition, " = @Condition,");
                }
                #endregion

                #region NofificationPriority
                if (softwareLicense.LoadSpan.NofificationPriority.State == LoadSpanState.Dirty)
                {
                    DataAccessService.AddParameter(
                            "@NofificationPriority",
                            DataDefinitionsBase.NofificationPriorityColumn,
                            (int)softwareLicense.NofificationPriority);

                    updateSql.AppendFormat("[{0}]{1}", DataDefinitionsBase.NofificationPriority, " = @NofificationPriority,");
                }
                #endregion

                // Removes the comma after the last assignment. With Name and Quantity dirty, the
                // final text is "UPDATE SOFTWARE_LICENSES SET [NAME] = @Name,[QUANTITY] =
                // @Quantity WHERE ID = @identifier". This relies on IsBaseDirty implying at least
                // one block above appended an assignment.
                updateSql.Remove(updateSql.Length - 1, 1);

                // The WHERE clause limits the update to the single row whose ID equals the
                // entity's Identifier, which is bound just below.
                updateSql.Append(" WHERE ID = @identifier");

                DataAccessService.AddParameter(
                        "@identifier",
                        DataDefinitionsBase.IdentifierColumn,
                        softwareLicense.Identifier);

                DataAccessService.Execute(CommandType.Text, updateSql.ToString());
            }
            catch (SqlException sqlEx)
            {
                // Same one-retry rule as Insert: only number 1205 with reTryOnSqlException true is
                // retried, and the recursive call passes false.
                if (reTryOnSqlException && sqlEx.Number == 1205)
                {
                    #region Execute another invocation of this method
                    LoggingManager.Publish(
                        string.Format("A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlEx)),
                        LogEntryLevel.Warning);

                    // Cleared before the recursive call, which adds every parameter again. Nothing
                    // follows the call, so no return is needed here.
                    DataAccessService.ClearParameters();

                    Update(
                        softwareLicense,
                        false);
                    #endregion
                }
                else
                {
                    throw;
                }
            }
            finally
            {
                // Runs after success, rethrow or retry, so every path leaves DataAccessService
                // with no parameters.
                DataAccessService.ClearParameters();
            }
        }
        #endregion

        #region Load
        /// <summary>
        /// Returns a <see cref="SoftwareLicense"/> instance using the rules defined within <paramref name="softwareLicense"/>.
        /// </summary>
        /// <param name="softwareLicense">The entity on which the operation will be performed.</param>
        protected SoftwareLicense Load(
            SoftwareLicenseBase softwareLicense)
        {
            #region Argument Validation
            // Loads the row whose ID equals the entity's Identifier. The where condition is
            // qualified with the table name to match the FROM clause of GetSelectStatement.
            ValidateEntity(softwareLicense, "softwareLicense");
            #endregion

            EntityQuery entityQuery = new EntityQuery();
            entityQuery.CustomWhereCondition = string.Format("{0}.{1} = @identifier", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

            try
            {
                // The parameter must be registered before GetReader executes the statement that
                // refers to @identifier.
                DataAccessService.AddParameter(
                    "@identifier",
                    DataDefinitionsBase.IdentifierColumn,
                    softwareLicense.Identifier);

                // The private overload retries without clearing parameters, so @identifier stays
                // bound for the second attempt. This method clears it only after every attempt is
                // finished.
                return Load(
                    softwareLicense,
                    entityQuery);
            }
            finally
            {
                // Clears @identifier whether the row was found, EntryNotFoundException was thrown
                // or the retry also failed.
                DataAccessService.ClearParameters();
            }
        }

        /// <summary>
        /// Returns a <see cref="SoftwareLicense"/> instance using the rules defined within <paramref name="softwareLicense"/>.
        /// </summary>
        /// <param name="softwareLicense">The entity on which the operation will be performed.</param>
        /// <param name="entityQuery">Effects the operation by dictating to which entities the operation should be limited.</param>
        protected SoftwareLicense Load(
            SoftwareLicenseBase softwareLicense,
            EntityQuery entityQuery)
        {
            // Opens the path to the private overload with one retry allowed.
            return Load(
                softwareLicense,
                entityQuery,
                true);
        }

        /// <summary>
        /// Returns a <see cref="SoftwareLicense"/> instance using the rules defined within <paramref name="softwareLicense"/>.
        /// </summary>
        /// <param name="softwareLicense">The entity on which the operation will be performed.</param>
        /// <param name="entityQuery">Effects the operation by dictating to which entities the operation should be limited.</param>
        /// <param name="reTryOnSqlException">
        /// Indicates whether the select statment should be reexecuted upon a SQL error, which could
        /// happen in the event of a deadlock or a connectivity issue.
        /// </param>
        private SoftwareLicense Load(
            SoftwareLicenseBase softwareLicense,
            EntityQuery entityQuery,
            bool reTryOnSqlException)
        {
            #region Argument Validation
            ValidateEntity(softwareLicense, "softwareLicense");
            #endregion

            IDataReader reader = null;

            try
            {
                // The select uses the entity's own load span, so the columns fetched are exactly
                // the ones LoadFromReader will copy onto this entity.
                reader = GetReader(softwareLicense.LoadSpan, entityQuery);

                // Only the first row is used. The entity is cast to SoftwareLicense, so a
                // SoftwareLicenseBase that is not a SoftwareLicense throws InvalidCastException
                // here.
                if (reader != null && reader.Read())
                {
                    // Load the returned data from the DataReader into the supplied entity
                    return LoadFromReader((SoftwareLicense)softwareLicense, reader);
                }
                else
                {
                    #region Entry Not Found
                    // No matching row is reported as an exception carrying the identifier, not as
                    // null. Load by load span returns null in the same case.
                    EntryNotFoundException exception = new EntryNotFoundException("No entry was found for the supplied Identifier.");
                    exception.AdditionalInformation.Add("Identifier", softwareLicense.Identifier.ToString());
                    throw exception;
                    #endregion
                }
            }
            catch (SqlException sqlEx)
            {
                // The retry runs with the same parameters still registered, because they are
                // cleared only by the caller.
                if (reTryOnSqlException && sqlEx.Number == 1205)
                {
                    #region Execute another invocation of this method
                    LoggingManager.Publish(
                        string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlEx)),
                        LogEntryLevel.Warning);

                    // The reader is closed before the retry so that a second reader is not opened
                    // while the first is still open. The finally block also closes it again.
                    if (reader != null)
                    {
                        reader.Close();
                    }

                    return Load(
                        softwareLicense,
                        entityQuery,
                        false);
                    #endregion
                }
                else
                {
                    throw;
                }
            }
            finally
            {
                // Closes the reader on every exit path, including after LoadFromReader returns,
                // because the reader is not handed to callers.
                if (reader != null)
                {
                    reader.Close();
                }
            }
        }

        /// <summary>
        /// Returns a <see cref="SoftwareLicense"/> based on the supplied <paramref name="loadSpan"/> and the rule associated with
        /// the provided <paramref name="entityQuery"/>.  The first entity will be returned from a list of entities,
        /// of which are dictated by the <paramref name="loadSpan"/> and which are affected by the provided <paramref name="entityQuery"/>.
        /// Returns null if the query results in an empty collection.
        /// </summary>
        /// <param name="loadSpan">Determines the depth to which related entities which should also be loaded.</param>
        /// <param name="entityQuery">Effects the operation by dictating to which entities the operation should be limited.</param>
        protected SoftwareLicense Load(
            SoftwareLicenseLoadSpan loadSpan,
            EntityQuery entityQuery)
        {
            // Opens the path to the private overload with one retry allowed.
            return Load(
                loadSpan,
                entityQuery,
                true);
        }

        /// <summary>
        /// Returns a <see cref="SoftwareLicense"/> based on the supplied <paramref name="loadSpan"/> and the rule associated with
        /// the provided <paramref name="entityQuery"/>.  The first entity will be returned from a list of entities,
        /// of which are dictated by the <paramref name="loadSpan"/> and which are affected by the provided <paramref name="entityQuery"/>.
        /// Returns null if the query results in an empty collection.
        /// </summary>
        /// <param name="loadSpan">Determines the depth to which related entities which should also be loaded.</param>
        /// <param name="entityQuery">Effects the operation by dictating to which entities the operation should be limited.</param>
        /// <param name="reTryOnSqlException">
        /// Indicates whether the select statment should be reexecuted upon a SQL error, which could
        /// happen in the event of a deadlock or a connectivity issue.
        /// </param>
        private SoftwareLicense Load(
            SoftwareLicenseLoadSpan loadSpan,
            EntityQuery entityQuery,
            bool reTryOnSqlException)
        {
            #region Argument Validation
            ValidateLoadSpan(loadSpan, "loadSpan");
            #endregion

            IDataReader reader = null;

            try
            {
                // GetReader builds the select from this load span and query. Any parameters the
                // query's where condition needs must already be registered by the caller.
                reader = GetReader(loadSpan, entityQuery);

                // Only the first row is read. The new entity gets its ID from the row, with 0
                // passed as the default, and the load span that shaped the select.
                if (reader != null && reader.Read())
                {
                    // Load the returned data from the DataReader into the supplied entity
                    return LoadFromReader(
                        new SoftwareLicense((int)DataAccessHelper.GetValueFromReader(reader, "ID", 0), loadSpan),
                        reader);
                }
                else
                {
                    // An empty result gives null here, unlike the entity-based Load, which throws
                    // EntryNotFoundException.
                    return null;
                }
            }
            catch (SqlException sqlEx)
            {
                if (reTryOnSqlException && sqlEx.Number == 1205)
                {
                    #region Execute another invocation of this method
                    LoggingManager.Publish(
                        string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlEx)),
                        LogEntryLevel.Warning);

                    if (reader != null)
                    {
                        reader.Close();
                    }

                    return Load(
                        loadSpan,
                        entityQuery,
                        false);
                    #endregion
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
        /// Returns a <see cref="SoftwareLicenseCollection"/> of <see cref="SoftwareLicense"/> objects as defined by the
        /// provided <paramref name="loadSpan"/> and <paramref name="entityQuery"/>.
        /// </summary>
        /// <param name="loadSpan">Determines the depth to which related entities which should also be loaded.</param>
        /// <param name="entityQuery">Provides the ability to delineate the scope of entities returned from the persistence store.</param>
        protected virtual SoftwareLicenseCollection LoadCollection(
            SoftwareLicenseLoadSpan loadSpan,
            EntityQuery entityQuery)
        {
            // The timeout comes from the query when one is given. A null query falls back to 30
            // seconds below.
            if (entityQuery != null)
            {
                return LoadCollection(loadSpan, entityQuery, entityQuery.SqlTimeout);
            }

            // A null entityQuery passes through unchanged, and GetSelectStatement then adds no
            // joins, where clause, sort or paging.
            return LoadCollection(loadSpan, entityQuery, 30);
        }

        /// <summary>
        /// Returns a <see cref="SoftwareLicenseCollection"/> of <see cref="SoftwareLicense"/> objects as defined by the
        /// provided <paramref name="loadSpan"/> and <paramref name="entityQuery"/>.
        /// </summary>
        /// <param name="loadSpan">Determines the depth to which related entities which should also be loaded.</param>
        /// <param name="entityQuery">Provides the ability to delineate the scope of entities returned from the persistence store.</param>
        /// <param name="commandTimeout">The time in seconds to wait for the command to execute.</param>
        protected virtual SoftwareLicenseCollection LoadCollection(
            SoftwareLicenseLoadSpan loadSpan,
            EntityQuery entityQuery,
            int commandTimeout)
        {
            return LoadCollection(
                loadSpan,
                entityQuery,
                commandTimeout,
                true);
        }

        /// <summary>
        /// Returns a <see cref="SoftwareLicenseCollection"/> of <see cref="SoftwareLicense"/> objects as defined by the
        /// provided <paramref name="loadSpan"/> and <paramref name="entityQuery"/>.
        /// </summary>
        /// <param name="loadSpan">Determines the depth to which related entities which should also be loaded.</param>
        /// <param name="entityQuery">Provides the ability to delineate the scope of entities returned from the persistence store.</param>
        /// <param name="commandTimeout">The time in seconds to wait for the command to execute.</param>
        /// <param name="reTryOnSqlException">
        /// Indicates whether the select statment should be reexecuted upon a SQL error, which could
        /// happen in the event of a deadlock or a connectivity issue.
        /// </param>
        private SoftwareLicenseCollection LoadCollection(
            SoftwareLicenseLoadSpan loadSpan,
            EntityQuery entityQuery,
            int commandTimeout,
            bool reTryOnSqlException)
        {
            #region Argument Validation
            ValidateLoadSpan(loadSpan, "loadSpan");
            #endregion

            IDataReader reader = null;
            // Created before the query runs, so a result with no rows returns an empty collection
            // rather than null.
            SoftwareLicenseCollection entityCollection = new SoftwareLicenseCollection();

            try
            {
                reader = GetReader(loadSpan, entityQuery, commandTimeout);

                if (reader != null && reader.Read())
                {
                    // IsLoading is set to true only while rows are added and reset afterward. It
                    // is not reset if an exception is thrown mid-loop.
                    entityCollection.IsLoading = true;

                    SoftwareLicense softwareLicense = null;
                    do
                    {
                        // A fresh entity is created for every row, so each collection item is a
                        // separate instance that shares the same load span object.
                        softwareLicense = new SoftwareLicense((int)DataAccessHelper.GetValueFromReader(reader, "ID", 0), loadSpan);
                        entityCollection.Add(LoadFromReader(softwareLicense, reader));
                    }
                    while (reader.Read());

                    entityCollection.IsLoading = false;
                }

                // Returned with whatever was added. With no rows, it is the empty collection
                // created above.
                return entityCollection;
            }
            catch (SqlException sqlEx)
            {
                if (reTryOnSqlException && sqlEx.Number == 1205)
                {
                    #region Execute another invocation of this method
                    LoggingManager.Publish(
                        string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlEx)),
                        LogEntryLevel.Warning);

                    if (reader != null)
                    {
                        reader.Close();
                    }

                    return LoadCollection(
                        loadSpan,
                        entityQuery,
                        commandTimeout,
                        false);
                    #endregion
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
        /// Returns the number of entities that are in the database. Accepts an
        /// <see cref="EntityQuery"/> to determine which entities should be counted.
        /// <para></para>
        /// <b>Be sure that the corresponding join and where methods in the EntityQuery are set correctly.</b>.
        /// </summary>
        /// <param name="entityQuery">Determines which entities will be counted.</param>
        internal int GetCollectionCount(EntityQuery entityQuery)
        {
            // Uses the query's SqlTimeout when a query is given, otherwise 30 seconds. A null
            // query counts every row of the table.
            if (entityQuery != null)
            {
                return GetCollectionCount(entityQuery, entityQuery.SqlTimeout);
            }

            return GetCollectionCount(entityQuery, 30);
        }

        /// <summary>
        /// Returns the number of entities that are in the database. Accepts an
        /// <see cref="EntityQuery"/> to determine which entities should be counted.
        /// <para></para>
        /// <b>Be sure that the corresponding join and where methods in the EntityQuery are set correctly.</b>.
        /// </summary>
        /// <param name="entityQuery">Determines which entities will be counted.</param>
        /// <param name="commandTimeout">The time in seconds to wait for the command to execute.</param>
        internal int GetCollectionCount(EntityQuery entityQuery, int commandTimeout)
        {
            return GetCollectionCount(entityQuery, commandTimeout, true);
        }

        /// <summary>
        /// Counts rows by running a scalar COUNT over the same joins and resolved where clause that
        /// a select with this query would use. It adds and clears no parameters itself, so any
        /// parameters the where clause needs must be registered, and later cleared, by the caller.
        /// </summary>
        private int GetCollectionCount(EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
        {
            StringBuilder selectSql = new StringBuilder();
            // With no query, this produces "SELECT COUNT(SOFTWARE_LICENSES.ID) FROM
            // SOFTWARE_LICENSES". COUNT over a column skips rows where that column is NULL.
            selectSql.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

            // Paging and sorting are ignored here, since only the filtered row count matters.
            if (entityQuery != null)
            {
                selectSql.Append(entityQuery.GetJoinStatement(null));
                selectSql.Append(
                    entityQuery.GetResolvedWhereClause(
                        new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
            }

            try
            {
                // The scalar result is unboxed as int, matching the value type COUNT returns.
                return (int)DataAccessService.ExecuteScalar(CommandType.Text, selectSql.ToString(), commandTimeout);
            }
            catch (SqlException sqlEx)
            {
                if (reTryOnSqlException && sqlEx.Number == 1205)
                {
                    #region Execute another invocation of this method
                    LoggingManager.Publish(
                        string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlEx)),
                        LogEntryLevel.Warning);

                    // Retried once with the same text and timeout. The recursive call passes
                    // false, so a second failure is rethrown.
                    return GetCollectionCount(
                        entityQuery,
                        commandTimeout,
                        false);
                    #endregion
                }
                else
                {
                    throw;
                }
            }
        }
        #endregion

        #region GetReader
        /// <summary>
        /// Returns an <see cref="IDataReader" /> as defined by the provide rules of <see cref="LoadSpans.SoftwareLicenseLoadSpan" /> and <see cref="EntityQuery" />.
        /// </summary>
        /// <param name="loadSpan">Determines the depth to which related entities which should also be loaded.</param>
        /// <param name="entityQuery">Provides the ability to delineate the scope of entities returned from the persistence store.</param>
        protected IDataReader GetReader(
            SoftwareLicenseLoadSpan loadSpan,
            EntityQuery entityQuery)
        {
            // Always uses 30 seconds and does not read entityQuery.SqlTimeout, unlike
            // LoadCollection and GetCollectionCount.
            return GetReader(loadSpan, entityQuery, 30);
        }

        /// <summary>
        /// Returns an <see cref="IDataReader" /> as defined by the provide rules of <see cref="LoadSpans.SoftwareLicenseLoadSpan" /> and <see cref="EntityQuery" />.
        /// </summary>
        /// <param name="loadSpan">Determines the depth to which related entities which should also be loaded.</param>
        /// <param name="entityQuery">Provides the ability to delineate the scope of entities returned from the persistence store.</param>
        /// <param name="commandTimeout">The time in seconds to wait for the command to execute.</param>
        protected IDataReader GetReader(
            SoftwareLicenseLoadSpan loadSpan,
            EntityQuery entityQuery,
            int commandTimeout)
        {
            #region Argument Validation
            ValidateLoadSpan(loadSpan, "loadSpan");
            #endregion

            IDataReader reader = null;

            // The SQL text depends only on the load span and query. Parameter values are taken
            // from whatever DataAccessService holds when Execute runs.
            string selectStatement = GetSelectStatement(loadSpan, entityQuery);

            // The open reader is handed back to the caller, which must close it. Every caller in
            // this class does so in a finally block.
            DataAccessService.Execute(
                CommandType.Text,
                selectStatement,
                out reader,
                commandTimeout);

            return reader;
        }
        #endregion

        #region LoadFromReader
        /// <summary>
        /// Populates the properties of the supplied <see cref="SoftwareLicense" /> with data that is available in the supplied <paramref name="reader" />.
        /// </summary>
        /// <param name="softwareLicense">The <see cref="SoftwareLicense" /> to be filled with the provided <paramref name="reader" /> data.</param>
        /// <param name="reader">The <see cref="IDataReader" /> from which the <paramref name="softwareLicense" /> should be populated.</param>
        protected SoftwareLicense LoadFromReader(
            SoftwareLicense softwareLicense,
            IDataReader reader)
        {
            #region Argument Validation
            ValidateEntity(softwareLicense, "softwareLicense");
            #endregion

            // When the load span does not ask for properties, the entity is returned with only its
            // identifier set.
            if (softwareLicense.LoadSpan.LoadProperties)
            {
                // Loading status is set before the property assignments and cleared after them, so
                // the entity can tell assignments made while loading apart from user edits.
                softwareLicense.SetLoadingStatus(true);


                #region Name
                // The condition matches the one in GetColumnsToSelect, so every column read here
                // was selected. Dirty properties are skipped so unsaved edits are not overwritten
                // by stored values.
                if (softwareLicense.LoadSpan.Name.Load && softwareLicense.LoadSpan.Name.State != LoadSpanState.Dirty)
                {
                    // string.Empty is passed as the default, so a column with no value comes back
                    // as an empty string rather than null.
                    softwareLicense.Name = (string)DataAccessHelper.GetValueFromReader(
                        reader,
                        "NAME",
                        string.Empty);
                }
                #endregion

                #region Description
                if (softwareLicense.LoadSpan.Description.Load && softwareLicense.LoadSpan.Description.State != LoadSpanState.Dirty)
                {
                    softwareLicense.Description = (string)DataAccessHelper.GetValueFromReader(
                        reader,
                        "DESCRIPTION",
                        string.Empty);
                }
                #endregion

                #region Comments
                if (softwareLicense.LoadSpan.Comments.Load && softwareLicense.LoadSpan.Comments.State != LoadSpanState.Dirty)
                {
                    softwareLicense.Comments = (string)DataAccessHelper.GetValueFromReader(
                        reader,
                        "COMMENTS",
                        string.Empty);
                }
                #endregion

                #region Quantity
                if (softwareLicense.LoadSpan.Quantity.Load && softwareLicense.LoadSpan.Quantity.State != LoadSpanState.Dirty)
                {
                    // 0 is passed as the default for the int columns QUANTITY and ACTUAL_QUANTITY.
                    softwareLicense.Quantity = (int)DataAccessHelper.GetValueFromReader(
                        reader,
                        "QUANTITY",
                        0);
                }
                #endregion

                #region NotificationEnabled
                if (softwareLicense.LoadSpan.NotificationEnabled.Load && softwareLicense.LoadSpan.NotificationEnabled.State != LoadSpanState.Dirty)
                {
                    softwareLicense.NotificationEnabled = (bool)DataAccessHelper.GetValueFromReader(
                        reader,
                        "NOTIFICATION_ENABLED",
                        false);
                }
                #endregion

                #region NotificationToAddresses
                if (softwareLicense.LoadSpan.NotificationToAddresses.Load && softwareLicense.LoadSpan.NotificationToAddresses.State != LoadSpanState.Dirty)
                {
                    softwareLicense.NotificationToAddresses = (string)DataAccessHelper.GetValueFromReader(
                        reader,
                        "NOTIFICATION_TO",
                        string.Empty);
                }
                #endregion

                #region NotificationCcAddresses
                if (softwareLicense.LoadSpan.NotificationCcAddresses.Load && softwareLicense.LoadSpan.NotificationCcAddresses.State != LoadSpanState.Dirty)
                {
                    softwareLicense.NotificationCcAddresses = (string)DataAccessHelper.GetValueFromReader(
                        reader,
                        "NOTIFICATION_CC",
                        string.Empty);
                }
                #endregion

                #region NotificationBccAddresses
                if (softwareLicense.LoadSpan.NotificationBccAddresses.Load && softwareLicense.LoadSpan.NotificationBccAddresses.State != LoadSpanState.Dirty)
                {
                    softwareLicense.NotificationBccAddresses = (string)DataAccessHelper.GetValueFromReader(
                        reader,
                        "NOTIFICATION_BCC",
                        string.Empty);
                }
                #endregion

                #region NotificationSubject
                if (softwareLicense.LoadSpan.NotificationSubject.Load && softwareLicense.LoadSpan.NotificationSubject.State != LoadSpanState.Dirty)
                {
                    softwareLicense.NotificationSubject = (string)DataAccessHelper.GetValueFromReader(
                        reader,
                        "NOTIFICATION_SUBJECT",
                        string.Empty);
                }
                #endregion

                #region NotificationBody
                if (softwareLicense.LoadSpan.NotificationBody.Load && softwareLicense.LoadSpan.NotificationBody.State != LoadSpanState.Dirty)
                {
                    softwareLicense.NotificationBody = (string)DataAccessHelper.GetValueFromReader(
                        reader,
                        "NOTIFICATION_BODY",
                        string.Empty);
                }
                #endregion

                #region AcualQuantity
                if (softwareLicense.LoadSpan.AcualQuantity.Load && softwareLicense.LoadSpan.AcualQuantity.State != LoadSpanState.Dirty)
                {
                    softwareLicense.AcualQuantity = (int)DataAccessHelper.GetValueFromReader(
                        reader,
                        "ACTUAL_QUANTITY",
                        0);
                }
                #endregion

                #region LastEvaluationDate
                if (softwareLicense.LoadSpan.LastEvaluationDate.Load && softwareLicense.LoadSpan.LastEvaluationDate.State != LoadSpanState.Dirty)
                {
                    // DateTime.MinValue is the default. Insert and Update write that same value
                    // back as NULL.
                    softwareLicense.LastEvaluationDate = (DateTime)DataAccessHelper.GetValueFromReader(
                        reader,
                        "LAST_EVALUATION_DATE",
                        DateTime.MinValue);
                }
                #endregion

                #region Condition
                if (softwareLicense.LoadSpan.Condition.Load && softwareLicense.LoadSpan.Condition.State != LoadSpanState.Dirty)
                {
                    // The column is read as an int and cast to MatchingType. The default of -1 is
                    // cast as well, whether or not MatchingType defines such a member.
                    softwareLicense.Condition = (MatchingType)((int)DataAccessHelper.GetValueFromReader(
                        reader,
                        "CONDITION",
                        -1));
                }
                #endregion

                #region NofificationPriority
                if (softwareLicense.LoadSpan.NofificationPriority.Load && softwareLicense.LoadSpan.NofificationPriority.State != LoadSpanState.Dirty)
                {
                    softwareLicense.NofificationPriority = (EmailPriority)((int)DataAccessHelper.GetValueFromReader(
                        reader,
                        "NOTIFICATION_PRIORITY",
                        -1));
                }
                #endregion


                // Cleared only on the path that set it; nothing here catches exceptions, so an
                // exception above leaves it set.
                softwareLicense.SetLoadingStatus(false);
            }

            // The same instance that was passed in is returned, which is why Fill can ignore this
            // value.
            return softwareLicense;
        }
        #endregion

        #region GetSelectStatement
        /// <summary>
        /// Returns a SQL SELECT <see cref="string" /> as defined by the provide rules of <see cref="LoadSpans.SoftwareLicenseLoadSpan" /> and <see cref="EntityQuery" />.
        /// </summary>
        /// <param name="loadSpan">Determines the depth to which related entities which should also be loaded.</param>
        /// <param name="entityQuery">Provides the ability to delineate the scope of entities returned from the persistence store.</param>
        protected string GetSelectStatement(SoftwareLicenseLoadSpan loadSpan, EntityQuery entityQuery)
        {
            #region Argument Validation
            ValidateLoadSpan(loadSpan, "loadSpan");
            #endregion

            // The column list is kept in a variable because paging repeats it in an outer SELECT
            // wrapped around this one.
            StringBuilder sql = new StringBuilder("SELECT ");
            string columnsToSelect = GetColumnsToSelect(loadSpan);

            sql.Append(columnsToSelect);

            // With paging, a ROW_NUMBER column ordered by the sort expression, or by ID when there
            // is none, numbers the filtered rows for the range check added at the end.
            if (entityQuery != null && entityQuery.EnablePaging)
            {
                #region Add ROW_NUMBER() column
                sql.Append(", ROW_NUMBER() OVER(ORDER BY ");

                // Ordering by ID when no sort is given keeps row numbers deterministic, so
                // consecutive pages neither overlap nor skip rows.
                if (string.IsNullOrEmpty(entityQuery.SortExpression))
                {
                    sql.Append(string.Format("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier));
                }
                else
                {
                    sql.Append(
                        entityQuery.GetResolvedSortExpression(
                            new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
                }

                sql.Append(") as RowNum");
                #endregion
            }

            // The FROM clause uses the bare table name, which the columns and
            // ResolvePropertyName's default alias both qualify against.
            sql.AppendFormat(" FROM {0} ", DataDefinitionsBase.Table);

            // Joins come first, then the where clause with property names turned into qualified
            // columns by ResolvePropertyName.
            if (entityQuery != null)
            {
                #region Add Joins / Where Clause / Sort Expressions
                sql.Append(entityQuery.GetJoinStatement(null));

                sql.Append(
                    entityQuery.GetResolvedWhereClause(
                        new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
                #endregion
            }

            // The ORDER BY is added only without paging. With paging, the order lives inside
            // ROW_NUMBER, since SQL Server rejects ORDER BY in a derived table without TOP.
            if (entityQuery != null && !string.IsNullOrEmpty(entityQuery.SortExpression) && !entityQuery.EnablePaging)
            {
                #region Append SortExpression (only if paging isn't enabled)
                sql.AppendFormat(
                        " ORDER BY {0}",
                        entityQuery.GetResolvedSortExpression(
                            new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
                #endregion
            }

            if (entityQuery != null && entityQuery.EnablePaging)
            {
                #region Apply Paging
                // The inner query becomes a derived table. It is aliased with the table name
                // below, so the same "SOFTWARE_LICENSES.column" list selects from it unchanged.
                sql.Insert(0, string.Format("SELECT {0} FROM (", columnsToSelect));

                // StartRowIndex is zero-based and RowNum starts at 1. With StartRowIndex 20 and
                // MaximumRows 10, the range is BETWEEN 21 AND 30, which is rows 21 through 30 in
                // RowNum order.
                sql.AppendFormat(
                    ") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum",
                    DataDefinitionsBase.Table,
                    (entityQuery.StartRowIndex + 1).ToString(),
                    (entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
                #endregion
            }

            return sql.ToString();
        }
        #endregion

        #region GetColumnsToSelect
        /// <summary>
        /// Returns a SQL SELECT list as defined by the provide rules of <see cref="LoadSpans.SoftwareLicenseLoadSpan" />.
        /// </summary>
        /// <param name="loadSpan">Determines the depth to which related entities which should also be loaded.</param>
        protected string GetColumnsToSelect(SoftwareLicenseLoadSpan loadSpan)
        {
            // Builds the select list. ID always comes first because every loader reads "ID" to
            // construct entities.
            StringBuilder columnNames = new StringBuilder();

            // Every column is qualified with the table name to avoid ambiguity when the query adds
            // joins. Column names are bracketed; ID is not.
            columnNames.AppendFormat("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

            // A column is selected when its span entry asks to load it and the value is not Dirty.
            // With only Name loadable, the list is "SOFTWARE_LICENSES.ID,
            // SOFTWARE_LICENSES.[NAME]".
            if (loadSpan.Name.Load && loadSpan.Name.State != LoadSpanState.Dirty)
            {
                columnNames.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Name);
            }

            if (loadSpan.Description.Load && loadSpan.Description.State != LoadSpanState.Dirty)
            {
                columnNames.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Description);
            }

            if (loadSpan.Comments.Load && loadSpan.Comments.State != LoadSpanState.Dirty)
            {
                columnNames.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Comments);
            }

            if (loadSpan.Quantity.Load && loadSpan.Quantity.State != LoadSpanState.Dirty)
            {
                columnNames.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Quantity);
            }

            if (loadSpan.NotificationEnabled.Load && loadSpan.NotificationEnabled.State != LoadSpanState.Dirty)
            {
                columnNames.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.NotificationEnabled);
            }

            if (loadSpan.NotificationToAddresses.Load && loadSpan.NotificationToAddresses.State != LoadSpanState.Dirty)
            {
                columnNames.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.NotificationToAddresses);
            }

            if (loadSpan.NotificationCcAddresses.Load && loadSpan.NotificationCcAddresses.State != LoadSpanState.Dirty)
            {
                columnNames.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.NotificationCcAddresses);
            }

            if (loadSpan.NotificationBccAddresses.Load && loadSpan.NotificationBccAddresses.State != LoadSpanState.Dirty)
            {
                columnNames.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.NotificationBccAddresses);
            }

            if (loadSpan.NotificationSubject.Load && loadSpan.NotificationSubject.State != LoadSpanState.Dirty)
            {
                columnNames.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.NotificationSubject);
            }

            if (loadSpan.NotificationBody.Load && loadSpan.NotificationBody.State != LoadSpanState.Dirty)
            {
                columnNames.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.NotificationBody);
            }

            if (loadSpan.AcualQuantity.Load && loadSpan.AcualQuantity.State != LoadSpanState.Dirty)
            {
                columnNames.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.AcualQuantity);
            }

            if (loadSpan.LastEvaluationDate.Load && loadSpan.LastEvaluationDate.State != LoadSpanState.Dirty)
            {
                columnNames.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.LastEvaluationDate);
            }

            if (loadSpan.Condition.Load && loadSpan.Condition.State != LoadSpanState.Dirty)
            {
                columnNames.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Condition);
            }

            if (loadSpan.NofificationPriority.Load && loadSpan.NofificationPriority.State != LoadSpanState.Dirty)
            {
                columnNames.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.NofificationPriority);
            }


            return columnNames.ToString();
        }
        #endregion

        #region GetDuplicateEntity
        /// <summary>
        /// Returns a <see cref="SoftwareLicense"/> which has matching value(s) in the persistence store.  Null is returned
        /// if there isn't an entity that's considered a duplicate.
        /// </summary>
        internal virtual SoftwareLicense GetDuplicateEntity(SoftwareLicense softwareLicense, SoftwareLicenseLoadSpan loadSpan)
        {
            #region Argument Validation
            // Looks for another row with the same name, ignoring case. The entity itself is
            // excluded by its identifier, so an entity whose Identifier matches no row is compared
            // against every row.
            ValidateEntity(softwareLicense, "softwareLicense", false);
            ValidateLoadSpan(loadSpan, "loadSpan");
            #endregion

            IDataReader reader = null;

            StringBuilder whereClause = new StringBuilder();

            // The resulting condition is "ID != @identifier  AND LOWER([NAME]) = LOWER(@Name)".
            // The ID column is unqualified here, unlike in Load.
            whereClause.Append(DataDefinitionsBase.Identifier);
            whereClause.Append(" != @identifier ");

            try
            {
                DataAccessService.AddParameter(
                    "@identifier",
                    DataDefinitionsBase.IdentifierColumn,
                    softwareLicense.Identifier);

                DataAccessService.AddParameter(
                    "@Name",
                    DataDefinitionsBase.NameColumn,
                    softwareLicense.Name);

                // Applying LOWER to both sides makes the name comparison case-insensitive whatever
                // the column's collation, so "Office" and "office" count as duplicates.
                whereClause.Append(" AND LOWER(");
                whereClause.AppendFormat("[{0}]", DataDefinitionsBase.Name);
                whereClause.Append(") = LOWER(@Name)");

                EntityQuery entityQuery = new EntityQuery();
                entityQuery.CustomWhereCondition = whereClause.ToString();

                // GetReader executes while @identifier and @Name are still registered. They are
                // cleared only in the finally block below.
                reader = GetReader(loadSpan, entityQuery);

                // Only the first matching row is returned, even if several rows share the name. It
                // is loaded with the caller's load span.
                if (reader != null && reader.Read())
                {
                    SoftwareLicense entity = new SoftwareLicense((int)DataAccessHelper.GetValueFromReader(reader, "ID", 0), loadSpan);

                    return LoadFromReader(entity, reader);
                }
                else
                {
                    return null;
                }
            }
            finally
            {
                // The parameters are cleared and the reader is closed on every path. There is no
                // retry here, so a SqlException reaches the caller unchanged.
                DataAccessService.ClearParameters();

                if (reader != null)
                {
                    reader.Close();
                }
            }
        }
        #endregion
    }
}
