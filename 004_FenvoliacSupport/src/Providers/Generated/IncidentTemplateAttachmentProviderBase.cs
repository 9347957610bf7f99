using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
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
    /// Defines methods that are used to interact with the <see cref="IncidentTemplateAttachment"/>
    /// entities and the underlying data source.
    /// </summary>
    internal abstract class IncidentTemplateAttachmentProviderBase : ProviderBase
    {
        #region Data Definitions

        /// <summary>
        /// Contains definitions for the underlying data source for <see cref="IncidentTemplateAttachment"/>.
        /// entities.
        /// </summary>
        internal class DataDefinitionsBase
        {
            #region Constants
            /// <summary>
            /// These are the database column names. The statements below wrap them in brackets.
            /// </summary>
            public const string Table = "INCIDENT_TEMPLATES_ATTACHMENTS";
            public const string Identifier = "ID";
            public const string FileName = "FILE_NAME";
            public const string FileType = "FILE_TYPE";
            public const string FileSize = "FILE_SIZE";
            public const string FileData = "FILE_DATA";
            public const string Guid = "GUID";
            #endregion

            #region Columns
            public static readonly ColumnInfo IdentifierColumn = new ColumnInfo(Identifier, ParameterType.Int32);
            /// <summary>
            /// FILE_NAME and FILE_TYPE are declared with a length of 255.
            /// </summary>
            public static readonly ColumnInfo FileNameColumn = new ColumnInfo(FileName, ParameterType.String, 255);
            public static readonly ColumnInfo FileTypeColumn = new ColumnInfo(FileType, ParameterType.String, 255);
            /// <summary>
            /// The sizes given here, 4 and 16, are the byte widths of an int and a Guid.
            /// </summary>
            public static readonly ColumnInfo FileSizeColumn = new ColumnInfo(FileSize, ParameterType.Int32, 4);
            /// <summary>
            /// FILE_DATA is declared without a length.
            /// </summary>
            public static readonly ColumnInfo FileDataColumn = new ColumnInfo(FileData, ParameterType.Binary);
            public static readonly ColumnInfo GuidColumn = new ColumnInfo(Guid, ParameterType.Guid, 16);
            #endregion

            #region Methods
            /// <summary>
            /// This maps a property name to its table-qualified column name. With a null alias,
            /// "FileName DESC" becomes "INCIDENT_TEMPLATES_ATTACHMENTS.FILE_NAME DESC".
            /// </summary>
            public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
            {
                // Set the table alias to the table name if it was not provided.
                if (String.IsNullOrEmpty(tableAlias)) tableAlias = Table;
                // An empty or null alias falls back to the table name, which matches the unaliased
                // FROM clause.
                string prefix = tableAlias + ".";

                // Resolve the string.
                if (valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier ")) return valueContainingPropertyName.Replace("Identifier", prefix + Identifier);
                // The value must equal the property name exactly, or start with it followed by a
                // space. The match is case-sensitive, so "filename" throws NotSupportedException.
                if (valueContainingPropertyName.Equals("FileName") || valueContainingPropertyName.StartsWith("FileName ")) return valueContainingPropertyName.Replace("FileName", prefix + FileName);
                if (valueContainingPropertyName.Equals("FileType") || valueContainingPropertyName.StartsWith("FileType ")) return valueContainingPropertyName.Replace("FileType", prefix + FileType);
                if (valueContainingPropertyName.Equals("FileSize") || valueContainingPropertyName.StartsWith("FileSize ")) return valueContainingPropertyName.Replace("FileSize", prefix + FileSize);
                if (valueContainingPropertyName.Equals("FileData") || valueContainingPropertyName.StartsWith("FileData ")) return valueContainingPropertyName.Replace("FileData", prefix + FileData);
                if (valueContainingPropertyName.Equals("Guid") || valueContainingPropertyName.StartsWith("Guid ")) return valueContainingPropertyName.Replace("Guid", prefix + Guid);

                // Value could not be resolved.
                throw new NotSupportedException(String.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
            }
            #endregion
        }
        #endregion

        #region CRUD Methods

        #region Get

        /// <summary>
        /// Retrieves a <see cref="IncidentTemplateAttachment"/> with the supplied <paramref name="identifier"/> from the
        /// underlying data source.
        /// </summary>
        /// <param name="identifier">The <see cref="IncidentTemplateAttachment.Identifier"/> of the <see cref="IncidentTemplateAttachment"/> to retrieve.</param>
        /// <param name="loadSpan">The <see cref="IncidentTemplateAttachmentLoadSpan"/> which identifies the properties to load for the entity.</param>
        /// <exception cref="EntryNotFoundException">If no <see cref="IncidentTemplateAttachment"/>
        /// that matches the criteria is found in the underlying data source, then a <see cref="EntryNotFoundException"/> will be thrown.</exception>
        internal virtual IncidentTemplateAttachment Get(int identifier, IncidentTemplateAttachmentLoadSpan loadSpan)
        {
            // Validate method arguments.
            ValidateIdentifier(identifier);
            // Both arguments are checked before the temporary entity is built, so invalid input
            // never reaches the database.
            ValidateLoadSpan(loadSpan, "loadSpan");

            // Build a new temporary object that will be used to drive the load operations
            IncidentTemplateAttachment temporaryIncidentTemplateAttachment = new IncidentTemplateAttachment(identifier, loadSpan);

            // Retrieve the object.
            return Load(temporaryIncidentTemplateAttachment);
        }

        /// <summary>
        /// Populates the supplied <paramref name="incidentTemplateAttachment"/> with property
        /// values from the underlying data source.
        /// </summary>
        /// <param name="incidentTemplateAttachment">The <see cref="IncidentTemplateAttachment"/> object that needs must be populated.</param>
        /// <exception cref="EntryNotFoundException">If no <see cref="IncidentTemplateAttachment"/>
        /// that matches the criteria is found in the underlying data source, then a <see cref="EntryNotFoundException"/> will be thrown.</exception>
        internal virtual void  Fill(Fenvolia.cSupport.Entities.Generated.IncidentTemplateAttachmentBase incidentTemplateAttachment)
        {
 // The return value is discarded because the argument is populated in place. Load casts the
 // argument to IncidentTemplateAttachment, so an object of any other subtype of
 // IncidentTemplateAttachmentBase fails with InvalidCastException.
 Load(incidentTemplateAttachment);
        }
        #endregion

        #region Insert

        /// <summary>
        /// Inserts a new <see cref="IncidentTemplateAttachment"/> instance into the underlying data source.
        /// </summary>
        /// <param name="incidentTemplateAttachment">The <see cref="IncidentTemplateAttachment"/> instance to be inserted.</param>
        internal virtual void Insert(IncidentTemplateAttachment incidentTemplateAttachment)
        {
            // Calls from outside the class always allow one deadlock retry.
            Insert(incidentTemplateAttachment, true);
        }

        /// <summary>
        /// Inserts a new <see cref="IncidentTemplateAttachment"/> instance into the underlying data source.
        /// </summary>
        /// <param name="incidentTemplateAttachment">The <see cref="IncidentTemplateAttachment"/> instance to be inserted.</param>
        /// <param name="reTryOnSqlException">Indicates whether or not the insert statement
        /// should be retried once if a <see cref="SqlException"/> caused by a deadlock is thrown.</param>
        private void Insert(IncidentTemplateAttachment incidentTemplateAttachment, bool reTryOnSqlException)
        {
            ValidateEntity(incidentTemplateAttachment, "incidentTemplateAttachment", false);
            // The load span must be valid because it decides which columns go into the INSERT.
            ValidateLoadSpan(incidentTemplateAttachment.LoadSpan, "incidentTemplateAttachment.LoadSpan");
            // Identifier stays 0 unless the output parameter is read successfully.
            int identifier = 0;
            try
            {
                // Build the insert statement
                StringBuilder sqlInsert = new StringBuilder("INSERT INTO INCIDENT_TEMPLATES_ATTACHMENTS");
                // A clean entity still gets a row. SQL Server needs either a column list or
                // DEFAULT VALUES, so an INSERT without dirty properties uses DEFAULT VALUES and
                // every column takes its default.
                if (incidentTemplateAttachment.LoadSpan.IsDirty)
                {
                    sqlInsert.Append(" (");

                    StringBuilder sqlInsertValues = new StringBuilder(" VALUES (");                    
                    // Only Dirty properties are written; every other column takes its database
                    // default. The column list and the value list are built in the same order so
                    // that they line up.
                    if (incidentTemplateAttachment.LoadSpan.FileName.State == LoadSpanState.Dirty)
                    {
                        // ADO.NET does not send a parameter whose value is null, so null is mapped
                        // to DBNull.Value to store SQL NULL.
                        if (incidentTemplateAttachment.FileName == null)
                        {
                            DataAccessService.AddParameter("@FileName", DataDefinitionsBase.FileNameColumn, DBNull.Value); 
                        }
                        else
                        {
                            DataAccessService.AddParameter("@FileName", DataDefinitionsBase.FileNameColumn, incidentTemplateAttachment.FileName);
                        }
                        sqlInsert.AppendFormat("[{0}],", DataDefinitionsBase.FileName);
                        sqlInsertValues.Append("@FileName,");
                    }
                    if (incidentTemplateAttachment.LoadSpan.FileType.State == LoadSpanState.Dirty)
                    {
                        if (incidentTemplateAttachment.FileType == null)
                        {
                            DataAccessService.AddParameter("@FileType", DataDefinitionsBase.FileTypeColumn, DBNull.Value); 
                        }
                        else
                        {
                            DataAccessService.AddParameter("@FileType", DataDefinitionsBase.FileTypeColumn, incidentTemplateAttachment.FileType);
                        }
                        sqlInsert.AppendFormat("[{0}],", DataDefinitionsBase.FileType);
                        sqlInsertValues.Append("@FileType,");
                    }
                    if (incidentTemplateAttachment.LoadSpan.FileSize.State == LoadSpanState.Dirty)
                    {
                        // FileSize is an int and can never be null, so it is always written as a
                        // number.
                        DataAccessService.AddParameter("@FileSize", DataDefinitionsBase.FileSizeColumn, incidentTemplateAttachment.FileSize);
                        sqlInsert.AppendFormat("[{0}],", DataDefinitionsBase.FileSize);
                        sqlInsertValues.Append("@FileSize,");
                    }
                    if (incidentTemplateAttachment.LoadSpan.FileData.State == LoadSpanState.Dirty)
                    {
                        if (incidentTemplateAttachment.FileData == null)
                        {
                            DataAccessService.AddParameter("@FileData", DataDefinitionsBase.FileDataColumn, DBNull.Value); 
                        }
                        else
                        {
                            DataAccessService.AddParameter("@FileData", DataDefinitionsBase.FileDataColumn, incidentTemplateAttachment.FileData);
                        }
                        sqlInsert.AppendFormat("[{0}],", DataDefinitionsBase.FileData);
                        sqlInsertValues.Append("@FileData,");
                    }
                    if (incidentTemplateAttachment.LoadSpan.Guid.State == LoadSpanState.Dirty)
                    {
                        // Guid.Empty is stored as NULL, not as an all-zero uniqueidentifier.
                        if (incidentTemplateAttachment.Guid == System.Guid.Empty)
                        {
                            DataAccessService.AddParameter("@Guid", DataDefinitionsBase.GuidColumn, DBNull.Value); 
                        }
                        else
                        {
                            DataAccessService.AddParameter("@Guid", DataDefinitionsBase.GuidColumn, incidentTemplateAttachment.Guid);
                        }
                        sqlInsert.AppendFormat("[{0}],", DataDefinitionsBase.Guid);
                        sqlInsertValues.Append("@Guid,");
                    }

                    // This drops the trailing comma left after the last column name, for example
                    // "[FILE_NAME],[FILE_SIZE]," becomes "[FILE_NAME],[FILE_SIZE]".
                    sqlInsert.Remove(sqlInsert.Length - 1, 1);

                    sqlInsertValues.Remove(sqlInsertValues.Length - 1, 1);
                    sqlInsertValues.Append(")");
                    sqlInsert.Append(")");
                    // The value list is appended only after the column list has been closed. The
                    // result is "INSERT INTO INCIDENT_TEMPLATES_ATTACHMENTS
                    // ([FILE_NAME],[FILE_SIZE]) VALUES (@FileName,@FileSize)".
                    sqlInsert.Append(sqlInsertValues.ToString());
                }
                else
                {
                    sqlInsert.Append(" DEFAULT VALUES");
                }
                // The output parameter is added in both branches, because the identity is read
                // back whether or not columns were listed.
                DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Int32, 4);
                // This runs in the same batch as the INSERT. SCOPE_IDENTITY() returns the identity
                // created in this scope, not one created by a trigger.
                sqlInsert.Append(" SET @identifier = SCOPE_IDENTITY()");

                // Execute the insert against the database.
                DataAccessService.Execute(CommandType.Text, sqlInsert.ToString());
                // The output value can be read only after Execute has completed.
                DataAccessService.GetParameterValue("@identifier", out identifier);

            }
            catch (SqlException ex)
            {
                // Check to see if this is a deadlock.
                if (reTryOnSqlException && (ex.Number == 1205))
                {
                    // This was a deadlock, re-try the insert statement
                    // loggng a warning that this is happening.
                    LoggingManager.Publish(
                        String.Format("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}"
                            , Environment.NewLine
                            , ExceptionManager.BuildMessage(ex))
                        , LogEntryLevel.Warning);

                    // Parameters are cleared before the retry because the retried Insert adds
                    // every parameter again under the same names.
                    DataAccessService.ClearParameters();
                    // Passing false means a second deadlock is rethrown instead of being retried
                    // again.
                    Insert(incidentTemplateAttachment, false);
                    // The retry has already set the identifier, so this path returns before
                    // SetIdentifier. The finally block still runs.
                    return;
                }
                else
                {
                    // This was a different error, rethrow the exception.
                    throw;
                }
            }
            finally
            {
                // Parameters are held by DataAccessService between calls, so they are cleared on
                // every exit path. Otherwise the next statement would start with stale parameters.
                DataAccessService.ClearParameters();
            }

            // Update the new entity's Identifier.
            incidentTemplateAttachment.SetIdentifier(identifier);
        }
        #endregion
        #region Update

        /// <summary>
        /// Updates underlying data source so that it reflects the values of the supplied <see cref="IncidentTemplateAttachment"/>.
        /// </summary>
        /// <param name="incidentTemplateAttachment">The <see cref="IncidentTemplateAttachment"/> instance that contains the new values to persist.</param>
        internal virtual void Update(IncidentTemplateAttachment incidentTemplateAttachment)
        {
            // Calls from outside the class always allow one deadlock retry.
            Update(incidentTemplateAttachment, true);
        }

        /// <summary>
        /// Updates underlying data source so that it reflects the values of the supplied <see cref="IncidentTemplateAttachment"/>.
        /// </summary>
        /// <param name="incidentTemplateAttachment">The <see cref="IncidentTemplateAttachment"/> instance that contains the new values to persist.</param>
        /// <param name="reTryOnSqlException">Indicates whether or not the update statement
        /// should be retried once if a <see cref="SqlException"/> caused by a deadlock is thrown.</param>
        private void Update(IncidentTemplateAttachment incidentTemplateAttachment, bool reTryOnSqlException)
        {
            ValidateEntity(incidentTemplateAttachment, "incidentTemplateAttachment");
            // The load span must be valid because it decides which columns go into the SET clause.
            ValidateLoadSpan(incidentTemplateAttachment.LoadSpan, "incidentTemplateAttachment.LoadSpan");
            // Nothing is sent when no base property is dirty. Without this check the statement
            // would be "UPDATE ... SET WHERE ...".
            if (!incidentTemplateAttachment.LoadSpan.IsBaseDirty)
            {
                // Nothing needs to be updated.
                return;
            }

            // Build the update statement
            StringBuilder sqlUpdate = new StringBuilder("UPDATE INCIDENT_TEMPLATES_ATTACHMENTS SET ");
            try
            {
                if (incidentTemplateAttachment.LoadSpan.FileName.State == LoadSpanState.Dirty)
                {
                    DataAccessService.AddParameter("@FileName", DataDefinitionsBase.FileNameColumn, incidentTemplateAttachment.FileName);
                    sqlUpdate.AppendFormat("[{0}]{1}",  DataDefinitionsBase.FileName, " = @FileName,");
                }
                if (incidentTemplateAttachment.LoadSpan.FileType.State == LoadSpanState.Dirty)
                {
                    DataAccessService.AddParameter("@FileType", DataDefinitionsBase.FileTypeColumn, incidentTemplateAttachment.FileType);
                    sqlUpdate.AppendFormat("[{0}]{1}",  DataDefinitionsBase.FileType, " = @FileType,");
                }
                if (incidentTemplateAttachment.LoadSpan.FileSize.State == LoadSpanState.Dirty)
                {
                    DataAccessService.AddParameter("@FileSize", DataDefinitionsBase.FileSizeColumn, incidentTemplateAttachment.FileSize);
                    sqlUpdate.AppendFormat("[{0}]{1}",  DataDefinitionsBase.FileSize, " = @FileSize,");
                }
                if (incidentTemplateAttachment.LoadSpan.FileData.State == LoadSpanState.Dirty)
                {
                    if (incidentTemplateAttachment.FileData == null)
                    {
                        DataAccessService.AddParameter("@FileData", DataDefinitionsBase.FileDataColumn, DBNull.Value);                        
                    }
                    else
                    {
                        DataAccessService.AddParameter("@FileData", DataDefinitionsBase.FileDataColumn, incidentTemplateAttachment.FileData);
                    }
                    sqlUpdate.AppendFormat("[{0}]{1}",  DataDefinitionsBase.FileData, " = @FileData,");
                }
                if (incidentTemplateAttachment.LoadSpan.Guid.State == LoadSpanState.Dirty)
                {
                    // As in Insert, Guid.Empty is written as NULL.
                    if (incidentTemplateAttachment.Guid == System.Guid.Empty)
                    {
                        DataAccessService.AddParameter("@Guid", DataDefinitionsBase.GuidColumn, DBNull.Value);                        
                    }
                    else
                    {
                        DataAccessService.AddParameter("@Guid", DataDefinitionsBase.GuidColumn, incidentTemplateAttachment.Guid);
                    }
                    sqlUpdate.AppendFormat("[{0}]{1}",  DataDefinitionsBase.Guid, " = @Guid,");
                }
                // This drops the trailing comma after the last "= @Param" pair.
                sqlUpdate.Remove(sqlUpdate.Length - 1, 1);

                // Only the row whose ID matches the entity's Identifier is updated.
                sqlUpdate.Append(" WHERE ID = @identifier");

                DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, incidentTemplateAttachment.Identifier);

                // Execute the update against the database.
                DataAccessService.Execute(CommandType.Text, sqlUpdate.ToString());
            }
            catch (SqlException ex)
            {
                // Check to see if this is a deadlock.
                if (reTryOnSqlException && (ex.Number == 1205))
                {
                    // This was a deadlock, re-try the update statement
                    // loggng a warning that this is happening.
                    LoggingManager.Publish(
                        String.Format("A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}"
                            , Environment.NewLine
                            , ExceptionManager.BuildMessage(ex))
                        , LogEntryLevel.Warning);

                    // Parameters are cleared before the retry, because the retried Update adds
                    // them all again.
                    DataAccessService.ClearParameters();
                    // Passing false limits the retry to one attempt. The finally block clears
                    // parameters again after the retry returns.
                    Update(incidentTemplateAttachment, false);
                }
                else
                {
                    // This was a different error, rethrow the exception.
                    throw;
                }
            }
            finally
            {
                // This clears the shared parameter set on every exit path.
                DataAccessService.ClearParameters();
            }
        }

        #endregion
        #region Load
        /// <summary>
        /// Populates the supplied <paramref name="incidentTemplateAttachment"/> with values
        /// from the underlying data source.
        /// </summary>
        /// <param name="incidentTemplateAttachment">The <see cref="IncidentTemplateAttachment"/> that needs to be populated.</param>
        /// <remarks>The <see cref="IncidentTemplateAttachment.Identifier"/> property must be set,
        /// all other propeties will be overwritten with the new values.</remarks>
        protected IncidentTemplateAttachment Load(Fenvolia.cSupport.Entities.Generated.IncidentTemplateAttachmentBase incidentTemplateAttachment)
        {
            // Validate the method arguments.
            ValidateEntity(incidentTemplateAttachment, "incidentTemplateAttachment");

            // Build the EntityQuery object
            EntityQuery entityQuery = new EntityQuery();
            // The condition is qualified with the table name so that it stays unambiguous when
            // joins are added.
            entityQuery.CustomWhereCondition = String.Format("{0}.{1} = @identifier", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);
            try
            {
                // Add the identifier parameter used by the query.
                DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, incidentTemplateAttachment.Identifier);

                // Retrieve and return the IncidentTemplateAttachment object.
                return Load(incidentTemplateAttachment, entityQuery);
            }
            finally
            {
                // The @identifier parameter lives only as long as this call, and is cleared after
                // the load or its retry.
                DataAccessService.ClearParameters();
            }
        }

        /// <summary>
        /// Populates the supplied <paramref name="incidentTemplateAttachment"/> with values
        /// queried from the underlying data source.
        /// </summary>
        /// <param name="incidentTemplateAttachment">The <see cref="IncidentTemplateAttachment"/> that needs to be populated.</param>
        /// <param name="entityQuery">The <see cref="EntityQuery"/> instance that identifies the specific values to query for.</param>
        protected IncidentTemplateAttachment Load(Fenvolia.cSupport.Entities.Generated.IncidentTemplateAttachmentBase incidentTemplateAttachment, EntityQuery entityQuery)
        {
            // This entry point allows one deadlock retry.
            return Load(incidentTemplateAttachment, entityQuery, true);
        }

        /// <summary>
        /// Populates the supplied <paramref name="incidentTemplateAttachment"/> with values
        /// queried from the underlying data source.
        /// </summary>
        /// <param name="incidentTemplateAttachment">The <see cref="IncidentTemplateAttachment"/> that needs to be populated.</param>
        /// <param name="entityQuery">The <see cref="EntityQuery"/> instance that identifies the specific values to query for.</param>
        /// <param name="reTryOnSqlException">Indicates whether or not the select statement
        /// should be retried once if a <see cref="SqlException"/> caused by a deadlock is thrown.</param>
        private IncidentTemplateAttachment Load(Fenvolia.cSupport.Entities.Generated.IncidentTemplateAttachmentBase incidentTemplateAttachment, EntityQuery entityQuery, bool reTryOnSqlException)
        {
            // Validate the method arguments.
            ValidateEntity(incidentTemplateAttachment, "incidentTemplateAttachment");

            // Instantiate the DataReader in advance in case an Exception is thrown.
            IDataReader reader = null;
            try
            {
                // This path uses the 30-second default timeout, not entityQuery.SqlTimeout.
                reader = GetReader(incidentTemplateAttachment.LoadSpan, entityQuery);

                if (reader != null && reader.Read())
                {
                    // Populate the data based on the results.
                    return LoadFromReader((IncidentTemplateAttachment)incidentTemplateAttachment, reader);
                }
                else
                {
                    // The object wasn't found.
                    EntryNotFoundException ex =
                        new EntryNotFoundException("No entry was found for the supplied Identifier.");
                    // EntryNotFoundException is not a SqlException, so a missing row is never
                    // retried; it goes straight to the caller.
                    ex.AdditionalInformation.Add("Identifier", incidentTemplateAttachment.Identifier.ToString());
                    throw ex;
                }
            } 
            catch (SqlException ex)
            {
                // Check to see if this is a deadlock.
                if (reTryOnSqlException && (ex.Number == 1205))
                {
                    // This was a deadlock, re-try the select statement
                    // loggng a warning that this is happening.
                    LoggingManager.Publish(
                        String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}"
                            , Environment.NewLine
                            , ExceptionManager.BuildMessage(ex))
                        , LogEntryLevel.Warning);

                    // The first reader is closed before the retry opens a new one on the same
                    // DataAccessService.
                    if (reader != null)
                    {
                        reader.Close();
                    }
                    // Parameters are not cleared before this retry. The @identifier parameter
                    // added by the single-argument Load therefore remains for the retried select,
                    // and that caller's finally block clears it afterwards.
                    return Load(incidentTemplateAttachment, entityQuery, false);
                }
                else
                {
                    // This was a different error, rethrow the exception.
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
        /// Loads a <see cref="IncidentTemplateAttachment"/> instance from the underlying data source.
        /// </summary>
        /// <param name="loadSpan">A <see cref="IncidentTemplateAttachmentLoadSpan"/> that identifies what
        /// data to load into the new <see cref="IncidentTemplateAttachment"/>.</param>
        /// <param name="entityQuery">The <see cref="EntityQuery"/> that identifies which
        /// <see cref="IncidentTemplateAttachment"/> entity to load.</param>
        /// <remarks>Returns null if no entity was found.</remarks>
        protected IncidentTemplateAttachment Load(IncidentTemplateAttachmentLoadSpan loadSpan, EntityQuery entityQuery)
        {
            // This entry point allows one deadlock retry.
            return Load(loadSpan, entityQuery, true);
        }

        /// <summary>
        /// Loads a <see cref="IncidentTemplateAttachment"/> instance from the underlying data source.
        /// </summary>
        /// <param name="loadSpan">A <see cref="IncidentTemplateAttachmentLoadSpan"/> that identifies what
        /// data to load into the new <see cref="IncidentTemplateAttachment"/>.</param>
        /// <param name="entityQuery">The <see cref="EntityQuery"/> that identifies which
        /// <see cref="IncidentTemplateAttachment"/> entity to load.</param>
        /// <param name="reTryOnSqlException">Indicates whether or not the select statement
        /// should be retried once if a <see cref="SqlException"/> caused by a deadlock is thrown.</param>
        private IncidentTemplateAttachment Load(IncidentTemplateAttachmentLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            IDataReader reader = null;
            try
            {
                reader = GetReader(loadSpan, entityQuery);
                // Unlike the overload that fills an existing entity, this one returns null when no
                // row matches.
                if (reader != null && reader.Read())
                {
                    // Create the incidentTemplateAttachment instance.
                    IncidentTemplateAttachment incidentTemplateAttachment = new IncidentTemplateAttachment(Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan);

                    // Populate the data based on the results.
                    return LoadFromReader(incidentTemplateAttachment, reader);
                }
                else
                {
                    // The database doesn't contain the object being requested so 
                    // return null.
                    return null;
                }
            } 
            catch (SqlException ex)
            {
                // Check to see if this is a deadlock.
                if (reTryOnSqlException && (ex.Number == 1205))
                {
                    // This was a deadlock, re-try the select statement
                    // loggng a warning that this is happening.
                    LoggingManager.Publish(
                        String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}"
                            , Environment.NewLine
                            , ExceptionManager.BuildMessage(ex))
                        , LogEntryLevel.Warning);
                    // The first reader is closed before the retry opens a new one.
                    if (reader != null)
                    {
                        reader.Close();
                    }
                    return Load(loadSpan, entityQuery, false);
                }
                else
                {
                    // This was a different error, rethrow the exception.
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
        /// Retrieves a collection of <see cref="IncidentTemplateAttachment"/>
        /// entities from the underlying data source.
        /// </summary>
        /// <param name="loadSpan">A <see cref="IncidentTemplateAttachmentLoadSpan"/> that identifies what
        /// data to load into the new <see cref="IncidentTemplateAttachment"/>.</param>
        /// <param name="entityQuery">The <see cref="EntityQuery"/> instance that identifies which
        /// <see cref="IncidentTemplateAttachment"/>s to load.</param>
        /// <remarks>Returns an empty collection if no entities were found.</remarks>
        protected virtual IncidentTemplateAttachmentCollection LoadCollection(IncidentTemplateAttachmentLoadSpan loadSpan, EntityQuery entityQuery)
        {
            // Retrieve the collection.
            if (entityQuery != null)
            {
                // Each query carries its own timeout. When no query is given, 30 seconds is used,
                // the same default as GetReader.
                return LoadCollection(loadSpan, entityQuery, entityQuery.SqlTimeout);
            }
            else
            {
                return LoadCollection(loadSpan, entityQuery, 30);
            }
        }

        /// <summary>
        /// Retrieves a collection of <see cref="IncidentTemplateAttachment"/>
        /// entities from the underlying data source.
        /// </summary>
        /// <param name="loadSpan">A <see cref="IncidentTemplateAttachmentLoadSpan"/> that identifies what
        /// data to load into the new <see cref="IncidentTemplateAttachment"/>.</param>
        /// <param name="entityQuery">The <see cref="EntityQuery"/> instance that identifies which
        /// <see cref="IncidentTemplateAttachment"/>s to load.</param>
        /// <param name="commandTimeout">The time, in seconds, to wait before timing out the sql command.  Set to 0 for infinite wait.</param>
        /// <remarks>Returns an empty collection if no entities were found.</remarks>
        protected virtual IncidentTemplateAttachmentCollection LoadCollection(IncidentTemplateAttachmentLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
        {
            // This entry point allows one deadlock retry.
            return LoadCollection(loadSpan, entityQuery, commandTimeout, true);
        }

        /// <summary>
        /// Retrieves a collection of <see cref="IncidentTemplateAttachment"/>
        /// entities from the underlying data source.
        /// </summary>
        /// <param name="loadSpan">A <see cref="IncidentTemplateAttachmentLoadSpan"/> that identifies what
        /// data to load into the new <see cref="IncidentTemplateAttachment"/>.</param>
        /// <param name="entityQuery">The <see cref="EntityQuery"/> instance that identifies which
        /// <see cref="IncidentTemplateAttachment"/>s to load.</param>
        /// <param name="commandTimeout">The time, in seconds, to wait before timing out the sql command.  Set to 0 for infinite wait.</param>
        /// <param name="reTryOnSqlException">Indicates whether or not the select statement
        /// should be retried once if a <see cref="SqlException"/> caused by a deadlock is thrown.</param>
        /// <remarks>Returns an empty collection if no entities were found.</remarks>
        private IncidentTemplateAttachmentCollection LoadCollection(IncidentTemplateAttachmentLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            IDataReader reader = null;
            // The collection is created before the query runs, so an empty result returns an empty
            // collection rather than null.
            IncidentTemplateAttachmentCollection incidentTemplateAttachmentCollection = new IncidentTemplateAttachmentCollection();
            try
            {
                reader = GetReader(loadSpan, entityQuery, commandTimeout);

                if (reader != null && reader.Read())
                {
                    // IsLoading stays true for the whole batch of Adds and is reset after the last
                    // row.
                    incidentTemplateAttachmentCollection.IsLoading = true;

                    IncidentTemplateAttachment newIncidentTemplateAttachment;

                    do
                    {
                        // Create the incidentTemplateAttachment instance.
                        newIncidentTemplateAttachment = new IncidentTemplateAttachment(Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan);

                        // Add the new incidentTemplateAttachment instance to the supplied collection.
                        incidentTemplateAttachmentCollection.Add(LoadFromReader(newIncidentTemplateAttachment, reader));
                    }
                    while (reader.Read());

                    incidentTemplateAttachmentCollection.IsLoading = false;
                }
                return incidentTemplateAttachmentCollection;
            } 
            catch (SqlException ex)
            {
                // Check to see if this is a deadlock.
                if (reTryOnSqlException && (ex.Number == 1205))
                {
                    // This was a deadlock, re-try the select statement
                    // loggng a warning that this is happening.
                    LoggingManager.Publish(
                        String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}"
                            , Environment.NewLine
                            , ExceptionManager.BuildMessage(ex))
                        , LogEntryLevel.Warning);
                    // The first reader is closed before the retry opens a new one.
                    if (reader != null)
                    {
                        reader.Close();
                    }
                    // The recursive call builds a fresh collection, so rows added before the
                    // deadlock do not appear twice. The partly filled collection is abandoned.
                    return LoadCollection(loadSpan, entityQuery, commandTimeout, false);
                }
                else
                {
                    // This was a different error, rethrow the exception.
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
        /// Gets the number of rows that would be returned if the supplied query were run.
        /// </summary>
        /// <param name="entityQuery">The <see cref="EntityQuery"/> instance that identifies which
        /// <see cref="IncidentTemplateAttachment"/>s to check the count for.</param>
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
        /// Gets the number of rows that would be returned if the supplied query were run.
        /// </summary>
        /// <param name="entityQuery">The <see cref="EntityQuery"/> instance that identifies which
        /// <see cref="IncidentTemplateAttachment"/>s to check the count for.</param>
        /// <param name="commandTimeout">The time, in seconds, to wait before timing out the sql command.  Set to 0 for infinite wait.</param>
        internal int GetCollectionCount(EntityQuery entityQuery, int commandTimeout)
        {
            // This entry point allows one deadlock retry.
            return GetCollectionCount(entityQuery, commandTimeout, true);
        }

        /// <summary>
        /// Gets the number of rows that would be returned if the supplied query were run.
        /// </summary>
        /// <param name="entityQuery">The <see cref="EntityQuery"/> instance that identifies which
        /// <see cref="IncidentTemplateAttachment"/>s to check the count for.</param>
        /// <param name="commandTimeout">The time, in seconds, to wait before timing out the sql command.  Set to 0 for infinite wait.</param>
        /// <param name="reTryOnSqlException">Indicates whether or not the count statement
        /// should be retried once if a <see cref="SqlException"/> caused by a deadlock is thrown.</param>
        private int GetCollectionCount(EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
        {
            // Build the sql statement.
            StringBuilder sql = new StringBuilder();
            // COUNT(ID) counts only rows whose ID is not null.
            sql.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

            // When no query is given, the count covers the whole table.
            if (entityQuery != null)
            {
                // Optional joins.
                sql.Append(entityQuery.GetJoinStatement(null)); 

                // Optional Where clause.
                sql.Append(entityQuery.GetResolvedWhereClause(  
                    new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));  
            }

            // Only SQL Server error 1205, raised when this statement is chosen as a deadlock
            // victim, leads to a retry. Any other SqlException propagates unchanged.
            try
            {
                // Execute the count sql.
                return (int)DataAccessService.ExecuteScalar(CommandType.Text, sql.ToString(), commandTimeout);
            } 
            catch (SqlException ex)
            {
                // Check to see if this is a deadlock.
                if (reTryOnSqlException && (ex.Number == 1205))
                {
                    // This was a deadlock, re-try the select statement
                    // loggng a warning that this is happening.
                    LoggingManager.Publish(
                        String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}"
                            , Environment.NewLine
                            , ExceptionManager.BuildMessage(ex))
                        , LogEntryLevel.Warning);
                    // No reader or parameter is held here, so the count is simply run once more,
                    // with retry disabled.
                    return GetCollectionCount(entityQuery, commandTimeout, false);
                }
                else
                {
                    // This was a different error, rethrow the exception.
                    throw;
                }
            }
        }
        #endregion

        #endregion

        #region Protected/Private Members

        /// <summary>
        /// Returns a <see cref="IDataReader"/> for the specified <paramref name="entityQuery"/> with a
        /// timeout of 30 seconds.
        /// </summary>
        /// <param name="loadSpan">The <see cref="IncidentTemplateAttachmentLoadSpan"/> that identifies what
        /// data to load into the new <see cref="IncidentTemplateAttachment"/>.</param>
        /// <param name="entityQuery">The businesss <see cref="EntityQuery"/> object.</param>
        /// <returns>An <see cref="IDataReader"/> pointing to the result set defined by the specified <paramref name="entityQuery"/>.</returns>
        protected IDataReader GetReader(IncidentTemplateAttachmentLoadSpan loadSpan, EntityQuery entityQuery)
        {
            // Default the SQL command timeout to 30.
            return GetReader(loadSpan, entityQuery, 30);
        }

        /// <summary>
        /// Returns a <see cref="IDataReader"/> for the specified <paramref name="entityQuery"/>.
        /// </summary>
        /// <param name="loadSpan">The <see cref="IncidentTemplateAttachmentLoadSpan"/> that identifies what
        /// data to load into the new <see cref="IncidentTemplateAttachment"/>.</param>
        /// <param name="entityQuery">The businesss <see cref="EntityQuery"/> object.</param>
        /// <param name="commandTimeout">The time, in seconds, to wait before timing out the sql command.  Set to 0 for infinite wait.</param>
        /// <returns>An <see cref="IDataReader"/> pointing to the result set defined by the specified <paramref name="entityQuery"/>.</returns>
        protected IDataReader GetReader(IncidentTemplateAttachmentLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
        {
            // The load span is validated again here because GetReader can be called directly by
            // derived classes.
            ValidateLoadSpan(loadSpan, "loadSpan");

            IDataReader reader = null;

            // Get the select sql command.
            string sqlSelect = GetSelectStatement(loadSpan, entityQuery);  

            // Query for the data
            DataAccessService.Execute(CommandType.Text, sqlSelect, out reader, commandTimeout);

            // The reader is returned open. The caller owns it and must close it; every caller in
            // this class does so in a finally block.
            return reader;
        }
        
        /// <summary>
        /// Loads the properties for the specified <paramref name="incidentTemplateAttachment"/>
        /// from the supplied data <paramref name="reader"/>.
        /// </summary>
        /// <param name="incidentTemplateAttachment">The supplied <see cref="IncidentTemplateAttachment"/> instance that is to be populated.</param>
        /// <param name="reader">The data source <see cref="IDataReader"/>.</param>
        /// <returns>The <see cref="IncidentTemplateAttachment"/> instance that was populated from the supplied
        /// data <see cref="IDataReader"/>.</returns>
        protected IncidentTemplateAttachment LoadFromReader(IncidentTemplateAttachment incidentTemplateAttachment, IDataReader reader)
        {
            // Valdiate the method arguments.
            ValidateEntity(incidentTemplateAttachment, "incidentTemplateAttachment");
            
            // When LoadProperties is false, the entity is returned with only the identifier it was
            // constructed with.
            if (incidentTemplateAttachment.LoadSpan.LoadProperties)
            {
    
                // Inform the incidentTemplateAttachment that its is in the process of loading properties.
                incidentTemplateAttachment.SetLoadingStatus(true);

                // Properties that are Dirty are skipped so that a reload does not discard values
                // that have not been saved yet.
                if (incidentTemplateAttachment.LoadSpan.FileName.Load && incidentTemplateAttachment.LoadSpan.FileName.State != LoadSpanState.Dirty)
                {
                    incidentTemplateAttachment.FileName = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.FileName, string.Empty);
                }
                if (incidentTemplateAttachment.LoadSpan.FileType.Load && incidentTemplateAttachment.LoadSpan.FileType.State != LoadSpanState.Dirty)
                {
                    incidentTemplateAttachment.FileType = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.FileType, string.Empty);
                }
                if (incidentTemplateAttachment.LoadSpan.FileSize.Load && incidentTemplateAttachment.LoadSpan.FileSize.State != LoadSpanState.Dirty)
                {
                    incidentTemplateAttachment.FileSize = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.FileSize, 0);
                }
                if (incidentTemplateAttachment.LoadSpan.FileData.Load && incidentTemplateAttachment.LoadSpan.FileData.State != LoadSpanState.Dirty)
                {
                    incidentTemplateAttachment.FileData = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.FileData, (byte[])null);
                }
                if (incidentTemplateAttachment.LoadSpan.Guid.Load && incidentTemplateAttachment.LoadSpan.Guid.State != LoadSpanState.Dirty)
                {
                    // Guid.Empty is the value passed to the helper here. This matches Insert and
                    // Update, which write Guid.Empty as NULL.
                    incidentTemplateAttachment.Guid = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Guid, System.Guid.Empty);
                }
                incidentTemplateAttachment.SetLoadingStatus(false);
            }

            return incidentTemplateAttachment;
        }

        /// <summary>
        /// Returns an SQL SELECT statement that should retrieve the requested EntityQuery from the database.
        /// </summary>
        protected string GetSelectStatement(IncidentTemplateAttachmentLoadSpan loadSpan, EntityQuery entityQuery)
        {
            // Validate the loadSpan argument.
            ValidateLoadSpan(loadSpan, "loadSpan");

            StringBuilder sql = new StringBuilder("SELECT ");
            // The column list is kept in a variable because the paging wrapper needs the same list
            // again for its outer SELECT.
            string columns = GetColumnsToSelect(loadSpan);
            sql.Append(columns);
            
            // Add the row number column, so it can be used for paging.
            if(entityQuery != null && entityQuery.EnablePaging)
            {
                sql.Append(", ROW_NUMBER() OVER(ORDER BY ");
                
                // Either add the sortExpression or default to the identifier.
                if (string.IsNullOrEmpty(entityQuery.SortExpression))
                {
                    // ROW_NUMBER() requires an ORDER BY. Without a sort expression, rows are
                    // numbered by ID so that page boundaries stay stable from one call to the
                    // next.
                    sql.Append(String.Format("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier));
                }
                else
                {
                    sql.Append(entityQuery.GetResolvedSortExpression(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
                }

                // Close the parentheses.
                sql.Append(") as RowNum");
            }

            // Append the table name.
            sql.AppendFormat(" FROM {0} ", DataDefinitionsBase.Table);

            // The joins and WHERE clause go inside the paged subquery, so RowNum numbers only the
            // rows that are already filtered.
            if (entityQuery != null)
            {
                // Optional joins.
                sql.Append(entityQuery.GetJoinStatement(null));  
                
                // Optional Where clause.
                sql.Append(entityQuery.GetResolvedWhereClause(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
            }

            // Optional OrderBy. (Managed inside of the RowNum for Paging)
            if(entityQuery != null && !String.IsNullOrEmpty(entityQuery.SortExpression) && !entityQuery.EnablePaging)
            {
                // When paging, the ordering lives only inside ROW_NUMBER() OVER. SQL Server
                // rejects an ORDER BY inside a derived table unless TOP is also used, so this
                // clause is added only for non-paged queries.
                sql.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
            }
            
            // Select the specific columns in the outer Select if paging.
            if (entityQuery != null && entityQuery.EnablePaging) 
            {
                // This wraps the inner query, and the inner query keeps its RowNum column. The
                // outer SELECT reuses the same column list so that RowNum is not returned to the
                // reader.
                sql.Insert(0, string.Format("SELECT {0} FROM (", columns));
                // RowNum counts from 1 while StartRowIndex counts from 0, hence the +1 on the
                // lower bound. For StartRowIndex 20 and MaximumRows 10 this gives "RowNum BETWEEN
                // 21 AND 30", which is rows 21 to 30 inclusive. The derived table is aliased with
                // the table name because the column list selected outside it is qualified with
                // that name, as in INCIDENT_TEMPLATES_ATTACHMENTS.ID.
                sql.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", DataDefinitionsBase.Table, (entityQuery.StartRowIndex + 1).ToString(), (entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
            }

            // When paging is off, the statement is a single SELECT with an optional ORDER BY.
            return sql.ToString();
        }

        /// <summary>
        /// Returns the names of the columns to be selected based on the supplied <paramref name="loadSpan"/>.
        /// </summary>
        protected string GetColumnsToSelect(IncidentTemplateAttachmentLoadSpan loadSpan)
        {
            // Build the Select string from the ordinals.
            StringBuilder selectColumns = new StringBuilder();

            // ID is always selected first, with no leading comma, because Load and LoadCollection
            // read it from the reader to construct each entity. Every following column is prefixed
            // with ", ".
            selectColumns.AppendFormat("{0}.{1}", DataDefinitionsBase.Table,DataDefinitionsBase.Identifier);
            // These conditions must stay identical to the ones in LoadFromReader, so that it reads
            // only the columns selected here. A Dirty property is neither selected nor
            // overwritten, which keeps unsaved changes on the entity.
            if (loadSpan.FileName.Load && loadSpan.FileName.State != LoadSpanState.Dirty)
            {
                selectColumns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table,DataDefinitionsBase.FileName);
            }
            if (loadSpan.FileType.Load && loadSpan.FileType.State != LoadSpanState.Dirty)
            {
                selectColumns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table,DataDefinitionsBase.FileType);
            }
            if (loadSpan.FileSize.Load && loadSpan.FileSize.State != LoadSpanState.Dirty)
            {
                selectColumns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table,DataDefinitionsBase.FileSize);
            }
            if (loadSpan.FileData.Load && loadSpan.FileData.State != LoadSpanState.Dirty)
            {
                selectColumns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table,DataDefinitionsBase.FileData);
            }
            if (loadSpan.Guid.Load && loadSpan.Guid.State != LoadSpanState.Dirty)
            {
                selectColumns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table,DataDefinitionsBase.Guid);
            }


            return selectColumns.ToString();
        }
        #endregion
    }
}
