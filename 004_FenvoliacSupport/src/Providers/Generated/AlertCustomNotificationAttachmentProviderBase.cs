/*
 * Reads and writes rows of the ALERT_CUSTOM_NOTIFICATIONS_ATTACHMENTS table for attachment
 * entities, using each entity's load span to decide which columns take part. Get and Fill go
 * through the Load overloads, which build a SELECT in GetSelectStatement, run it through GetReader
 * and copy the row into the entity in LoadFromReader. Insert and Update build parameterised SQL
 * only from the fields the load span marks Dirty. Every statement shares the parameter list held
 * by DataAccessService, so parameters are added just before execution and cleared in a finally
 * block. On SQL Server error 1205 (chosen as deadlock victim) each operation logs a warning and
 * runs once more with retry turned off.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using Fenvolia.Data.Access;
using Fenvolia.Exceptions;
using Fenvolia.LoggingManagement;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;

namespace Fenvolia.cSupport.Providers.Generated
{
  /// <summary>
  /// Abstract base for the provider; DataDefinitionsBase below holds the table, column names and
  /// parameter metadata that all the SQL here is built from.
  /// </summary>
  internal abstract class AlertCustomNotificationAttachmentProviderBase : ProviderBase
  {
    #region Methods

    /// <summary>
    /// Returns a fully loaded entity for the identifier, or lets EntryNotFoundException from Load
    /// escape when no row has that ID.
    /// </summary>
    internal virtual AlertCustomNotificationAttachment Get
      (int identifier, AlertCustomNotificationAttachmentLoadSpan loadSpan)
    {
      ValidateIdentifier(identifier);
      ValidateLoadSpan(loadSpan, "loadSpan");
      AlertCustomNotificationAttachment alertCustomNotificationAttachment =
        new AlertCustomNotificationAttachment(identifier, loadSpan);
      // Load fills and returns the same object that was just created, so the caller receives that
      // instance.
      return Load(alertCustomNotificationAttachment);
    }

    #region Fill
    /// <summary>
    /// Refreshes an existing entity in place from its row; the returned instance is dropped because
    /// Load writes into the object passed in.
    /// </summary>
    internal virtual void Fill(AlertCustomNotificationAttachmentBase alertCustomNotificationAttachment)
    {
      Load(alertCustomNotificationAttachment);
    }
    #endregion

    /// <summary>
    /// Public entry point; the first attempt is always allowed one retry on a deadlock.
    /// </summary>
    internal virtual void Insert(AlertCustomNotificationAttachment alertCustomNotificationAttachment)
    {
      Insert(alertCustomNotificationAttachment, true);
    }

    /// <summary>
    /// When reTryOnSqlException is false, this call is itself the retry and any SqlException
    /// propagates to the caller.
    /// </summary>
    private void Insert(AlertCustomNotificationAttachment alertCustomNotificationAttachment, bool reTryOnSqlException)
    {
      ValidateEntity
        (alertCustomNotificationAttachment, "alertCustomNotificationAttachment", false);
      ValidateLoadSpan(alertCustomNotificationAttachment.LoadSpan, "alertCustomNotificationAttachment.LoadSpan");

      // Stays 0 until the output parameter is read, and is only applied to the entity once the try
      // block has completed.
      int scopeIdentity = 0;
      try
      {
        #region beforeInsert

        #endregion

        #region local variables
        // Column and value lists are built in two builders and joined at the end, so the Nth
        // column always lines up with the Nth parameter.
        StringBuilder insertStatement =
          new StringBuilder("INSERT INTO ALERT_CUSTOM_NOTIFICATIONS_ATTACHMENTS");
        #endregion

        // When no field is dirty the row is inserted with DEFAULT VALUES, letting the database
        // supply every column.
        if (alertCustomNotificationAttachment.LoadSpan.IsDirty)
        {
          insertStatement.Append(" (");
          StringBuilder valuesStatement = new StringBuilder(" VALUES (");

          #region FileName
          // Only Dirty fields are written; a null FileName is sent as DBNull so the column is
          // stored as NULL rather than failing the bind.
          if (alertCustomNotificationAttachment.LoadSpan.FileName.State == LoadSpanState.Dirty)
          {
            if (alertCustomNotificationAttachment.FileName == null)
            {
              DataAccessService.AddParameter
                ("@FileName", DataDefinitionsBase.FileNameColumn, DBNull.Value);
            }
            else
            {
              DataAccessService.AddParameter
                ("@FileName", DataDefinitionsBase.FileNameColumn, alertCustomNotificationAttachment.FileName);
            }
            insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.FileNameColumn.Name);
            valuesStatement.Append("@FileName,");
          }
          #endregion

          #region FileType
          if (alertCustomNotificationAttachment.LoadSpan.FileType.State == LoadSpanState.Dirty)
          {
            if (alertCustomNotificationAttachment.FileType == null)
            {
              DataAccessService.AddParameter
                ("@FileType", DataDefinitionsBase.FileTypeColumn, DBNull.Value);
            }
            else
            {
              DataAccessService.AddParameter
                ("@FileType", DataDefinitionsBase.FileTypeColumn, alertCustomNotificationAttachment.FileType);
            }
            insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.FileTypeColumn.Name);
            valuesStatement.Append("@FileType,");
          }
          #endregion

          #region FileSize
          // FileSize is sent as is with no null branch, because the column is bound as Int32.
          if (alertCustomNotificationAttachment.LoadSpan.FileSize.State == LoadSpanState.Dirty)
          {
            DataAccessService.AddParameter
              ("@FileSize", DataDefinitionsBase.FileSizeColumn, alertCustomNotificationAttachment.FileSize);
            insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.FileSizeColumn.Name);
            valuesStatement.Append("@FileSize,");
          }
          #endregion

          #region FileData
          if (alertCustomNotificationAttachment.LoadSpan.FileData.State == LoadSpanState.Dirty)
          {
            if (alertCustomNotificationAttachment.FileData == null)
            {
              DataAccessService.AddParameter
                ("@FileData", DataDefinitionsBase.FileDataColumn, DBNull.Value);
            }
            else
            {
              DataAccessService.AddParameter
                ("@FileData", DataDefinitionsBase.FileDataColumn, alertCustomNotificationAttachment.FileData);
            }
            insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.FileDataColumn.Name);
            valuesStatement.Append("@FileData,");
          }
          #endregion

          #region Guid
          // Guid.Empty is treated as no value and stored as NULL.
          if (alertCustomNotificationAttachment.LoadSpan.Guid.State == LoadSpanState.Dirty)
          {
            if (alertCustomNotificationAttachment.Guid == System.Guid.Empty)
            {
              DataAccessService.AddParameter
                ("@Guid", DataDefinitionsBase.GuidColumn, DBNull.Value);
            }
            else
            {
              DataAccessService.AddParameter
                ("@Guid", DataDefinitionsBase.GuidColumn, alertCustomNotificationAttachment.Guid);
            }
            insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.GuidColumn.Name);
            valuesStatement.Append("@Guid,");
          }
          #endregion

          // Each column and value is appended with a trailing comma; the last one is cut here,
          // e.g. "[FILE_NAME],[GUID]," becomes "[FILE_NAME],[GUID]" before the closing
          // parenthesis.
          insertStatement.Remove(insertStatement.Length - 1, 1);
          valuesStatement.Remove(valuesStatement.Length - 1, 1);
          valuesStatement.Append(")");
          insertStatement.Append(")");
          insertStatement.Append(valuesStatement.ToString());
        }
        else
        {
          // Produces "INSERT INTO ALERT_CUSTOM_NOTIFICATIONS_ATTACHMENTS DEFAULT VALUES".
          insertStatement.Append(" DEFAULT VALUES");
        }

        #region afterInsert
        // The new ID comes back through a 4-byte Int32 output parameter filled by SCOPE_IDENTITY()
        // in the same batch, so it is the identity created by this statement.
        DataAccessService.AddParameter
          ("@identifier", ParameterDirection.Output, ParameterType.Int32, 4);
        insertStatement.Append(" SET @identifier = SCOPE_IDENTITY()");
        DataAccessService.Execute
          (CommandType.Text, insertStatement.ToString());

        // Must run before the finally block clears the parameters, or the output value would be
        // lost.
        DataAccessService.GetParameterValue("@identifier", out scopeIdentity);
        #endregion

      }
      catch (SqlException sqlException)
      {
        // 1205 is the SQL Server error for a transaction chosen as deadlock victim; other errors,
        // and a second 1205 on the retry, are rethrown.
        if (reTryOnSqlException && sqlException.Number == 1205)
        {
          LoggingManager.Publish(string.Format("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}"
            , Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);
          // Parameters from the failed attempt are removed first, because the retry adds the same
          // names again.
          DataAccessService.ClearParameters();
          Insert(alertCustomNotificationAttachment, false);
          // The retry has already set the identifier, so returning here keeps SetIdentifier below
          // from running a second time.
          return;
        }
        else
        {
          throw;
        }
      }
      finally
      {
        // Runs on success, retry and failure alike, so the shared parameter list is empty for the
        // next statement.
        DataAccessService.ClearParameters();
      }

      // Writes the database-generated ID back onto the entity, for example 57 when the row got
      // identity 57.
      alertCustomNotificationAttachment.SetIdentifier(scopeIdentity);

      #region alertCustomNotificationAttachmentInserted

      #endregion

    }

    /// <summary>
    /// Public entry point; as with Insert, one retry is allowed on a deadlock.
    /// </summary>
    internal virtual void Update(AlertCustomNotificationAttachment alertCustomNotificationAttachment)
    {
      Update(alertCustomNotificationAttachment, true);
    }

    private void Update(AlertCustomNotificationAttachment alertCustomNotificationAttachment, bool reTryOnSqlException)
    {
      ValidateEntity(alertCustomNotificationAttachment, "alertCustomNotificationAttachment");
      ValidateLoadSpan(alertCustomNotificationAttachment.LoadSpan, "alertCustomNotificationAttachment.LoadSpan");

      // Returns without touching the database when no mapped field has changed, which also avoids
      // building an UPDATE with an empty SET list.
      if (!((AlertCustomNotificationAttachmentLoadSpanBase)alertCustomNotificationAttachment.LoadSpan).IsBaseDirty)
      {
        return;
      }

      #region local variables
      StringBuilder updateStatement = new StringBuilder
        ("UPDATE ALERT_CUSTOM_NOTIFICATIONS_ATTACHMENTS SET ");
      #endregion

      try
      {
        #region FileName
        // Each dirty field adds one "[COLUMN] = @Param," pair; clean fields keep their stored
        // values.
        if (alertCustomNotificationAttachment.LoadSpan.FileName.State == LoadSpanState.Dirty)
        {
          DataAccessService.AddParameter
            ("@FileName", DataDefinitionsBase.FileNameColumn, alertCustomNotificationAttachment.FileName);
          updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.FileNameColumn.Name, " = @FileName,");
        }
        #endregion

        #region FileType
        if (alertCustomNotificationAttachment.LoadSpan.FileType.State == LoadSpanState.Dirty)
        {
          DataAccessService.AddParameter
            ("@FileType", DataDefinitionsBase.FileTypeColumn, alertCustomNotificationAttachment.FileType);
          updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.FileTypeColumn.Name, " = @FileType,");
        }
        #endregion

        #region FileSize
        if (alertCustomNotificationAttachment.LoadSpan.FileSize.State == LoadSpanState.Dirty)
        {
          DataAccessService.AddParameter
            ("@FileSize", DataDefinitionsBase.FileSizeColumn, alertCustomNotificationAttachment.FileSize);
          updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.FileSizeColumn.Name, " = @FileSize,");
        }
        #endregion

        #region FileData
        if (alertCustomNotificationAttachment.LoadSpan.FileData.State == LoadSpanState.Dirty)
        {
          if (alertCustomNotificationAttachment.FileData == null)
          {
            DataAccessService.AddParameter
              ("@FileData", DataDefinitionsBase.FileDataColumn, DBNull.Value);
          }
          else
          {
            DataAccessService.AddParameter
              ("@FileData", DataDefinitionsBase.FileDataColumn, alertCustomNotificationAttachment.FileData);
          }
          updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.FileDataColumn.Name, " = @FileData,");
        }
        #endregion

        #region Guid
        if (alertCustomNotificationAttachment.LoadSpan.Guid.State == LoadSpanState.Dirty)
        {
          if (alertCustomNotificationAttachment.Guid == System.Guid.Empty)
          {
            DataAccessService.AddParameter
              ("@Guid", DataDefinitionsBase.GuidColumn, DBNull.Value);
          }
          else
          {
            DataAccessService.AddParameter
              ("@Guid", DataDefinitionsBase.GuidColumn, alertCustomNotificationAttachment.Guid);
          }
          updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.GuidColumn.Name, " = @Guid,");
        }
        #endregion

        #region beforeUpdate

        #endregion

        // Drops the trailing comma of the last SET pair, e.g. "[FILE_SIZE] = @FileSize," becomes
        // "[FILE_SIZE] = @FileSize".
        updateStatement.Remove(updateStatement.Length - 1, 1);
        updateStatement.Append(" WHERE ID = @identifier");

        // The row is located by the entity's current Identifier, so the entity must already have
        // been inserted or loaded.
        DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, alertCustomNotificationAttachment.Identifier);

        DataAccessService.Execute(CommandType.Text, updateStatement.ToString());
      }
      catch (SqlException sqlException)
      {
        // Same rule as Insert: only error 1205 on the first attempt is retried.
        if (reTryOnSqlException && sqlException.Number == 1205)
        {
          LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}"
            , Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);
          DataAccessService.ClearParameters();
          // The recursive call runs the whole update again, including its own parameter setup and
          // cleanup.
          Update(alertCustomNotificationAttachment, false);
        }
        else
        {
          throw;
        }
      }
      finally
      {
        // Clears the shared parameters whether the update succeeded, was retried or failed.
        DataAccessService.ClearParameters();
      }

      #region alertCustomNotificationAttachmentUpdated

      #endregion
    }

    /// <summary>
    /// Loads one entity by its Identifier by turning the ID into a custom WHERE condition on the
    /// table's ID column.
    /// </summary>
    protected AlertCustomNotificationAttachment Load(AlertCustomNotificationAttachmentBase alertCustomNotificationAttachment)
    {
      ValidateEntity(alertCustomNotificationAttachment, "alertCustomNotificationAttachment");
      EntityQuery entityQuery = new EntityQuery();
      // Produces "ALERT_CUSTOM_NOTIFICATIONS_ATTACHMENTS.ID = @identifier", which
      // GetSelectStatement places after FROM through the query's where clause.
      entityQuery.CustomWhereCondition = string.Format("{0}.{1} = @identifier", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);
      try
      {
        // The parameter is registered before the reader is opened, because GetReader executes
        // against the shared parameter list.
        DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, alertCustomNotificationAttachment.Identifier);
        return Load(alertCustomNotificationAttachment, entityQuery);
      }
      finally
      {
        // Clearing happens here rather than in the inner Load, so @identifier stays in place for
        // the deadlock retry inside it.
        DataAccessService.ClearParameters();
      }
    }

    protected AlertCustomNotificationAttachment Load(AlertCustomNotificationAttachmentBase alertCustomNotificationAttachment, EntityQuery entityQuery)
    {
      return Load(alertCustomNotificationAttachment, entityQuery, true);
    }

    /// <summary>
    /// Fills the given entity from the first row of the query; further rows are ignored.
    /// </summary>
    private AlertCustomNotificationAttachment Load(AlertCustomNotificationAttachmentBase alertCustomNotificationAttachment, EntityQuery entityQuery, bool reTryOnSqlException)
    {
      ValidateEntity(alertCustomNotificationAttachment, "alertCustomNotificationAttachment");
      IDataReader reader = null;
      try
      {
        reader = GetReader(alertCustomNotificationAttachment.LoadSpan, entityQuery);

        // A null reader and an empty result are handled the same way.
        if (reader != null && reader.Read())
        {
          return LoadFromReader((AlertCustomNotificationAttachment)alertCustomNotificationAttachment, reader);
        }
        else
        {
          // Unlike the load-span overload, a missing row is an error here, with the Identifier
          // attached to the exception for diagnosis.
          EntryNotFoundException exception = new EntryNotFoundException("No entry was found for the supplied Identifier.");
          exception.AdditionalInformation.Add("Identifier", alertCustomNotificationAttachment.Identifier.ToString());
          throw exception;
        }
      }
      catch (SqlException sqlException)
      {
        if (reTryOnSqlException && sqlException.Number == 1205)
        {
          LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}"
            , Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);
          // The failed reader is closed before the retry opens a new one; the finally block only
          // closes the reader of this call.
          if (reader != null)
          {
            reader.Close();
          }
          // Goes through the same query text and the still-registered parameters, with retries
          // turned off.
          return Load(alertCustomNotificationAttachment, entityQuery, false);
        }
        else
        {
          throw;
        }
      }
      finally
      {
        // Closes the reader on every exit path, including after LoadFromReader returns.
        if (reader != null) reader.Close();
      }
    }

    protected AlertCustomNotificationAttachment Load(AlertCustomNotificationAttachmentLoadSpan loadSpan, EntityQuery entityQuery)
    {
      return Load(loadSpan, entityQuery, true);
    }

    /// <summary>
    /// Returns a new entity built from the first matching row, or null when nothing matches.
    /// </summary>
    private AlertCustomNotificationAttachment Load(AlertCustomNotificationAttachmentLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
    {
      ValidateLoadSpan(loadSpan, "loadSpan");
      IDataReader reader = null;
      try
      {
        reader = GetReader(loadSpan, entityQuery);
        if (reader != null && reader.Read())
        {
          // The ID column is always selected by GetColumnsToSelect, so it can seed the new
          // entity's identifier before the other fields are copied.
          return LoadFromReader(new AlertCustomNotificationAttachment(DataAccessHelper.GetValueFromReader(reader, "ID", 0), loadSpan), reader);
        }
        // An empty result is not an error here, unlike the entity overload.
        return null;
      }
      catch (SqlException sqlException)
      {
        if (reTryOnSqlException && sqlException.Number == 1205)
        {
          LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}"
            , Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);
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
        if (reader != null) reader.Close();
      }
    }

    /// <summary>
    /// Uses the query's SqlTimeout when a query is given; with no query the timeout is 30.
    /// </summary>
    protected virtual AlertCustomNotificationAttachmentCollection LoadCollection(AlertCustomNotificationAttachmentLoadSpan loadSpan, EntityQuery entityQuery)
    {
      if (entityQuery != null)
      {
        return LoadCollection(loadSpan, entityQuery, entityQuery.SqlTimeout);
      }
      return LoadCollection(loadSpan, entityQuery, 30);
    }

    protected virtual AlertCustomNotificationAttachmentCollection LoadCollection(AlertCustomNotificationAttachmentLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
    {
      return LoadCollection(loadSpan, entityQuery, commandTimeout, true);
    }

    /// <summary>
    /// Builds a collection with one new entity per row, all sharing the passed load span.
    /// </summary>
    private AlertCustomNotificationAttachmentCollection LoadCollection(AlertCustomNotificationAttachmentLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
    {
      ValidateLoadSpan(loadSpan, "loadSpan");
      IDataReader reader = null;
      AlertCustomNotificationAttachmentCollection collection = new AlertCustomNotificationAttachmentCollection();
      try
      {
        reader = GetReader(loadSpan, entityQuery, commandTimeout);

        // The first Read is done outside the loop, so an empty result skips the loading flag and
        // returns an empty collection, never null.
        if (reader != null && reader.Read())
        {
          // IsLoading is raised for the whole batch of Add calls and lowered only after the last
          // row.
          collection.IsLoading = true;
          AlertCustomNotificationAttachment item = null;
          do
          {
            // Each row gets its own entity keyed by its ID column, with 0 passed as the fallback
            // value.
            item = new AlertCustomNotificationAttachment(DataAccessHelper.GetValueFromReader(reader, "ID", 0), loadSpan);
            collection.Add(LoadFromReader(item, reader));
          } while (reader.Read());
          collection.IsLoading = false;
        }
        return collection;
      }
      catch (SqlException sqlException)
      {
        if (reTryOnSqlException && sqlException.Number == 1205)
        {
          LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}"
            , Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);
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
        if (reader != null) reader.Close();
      }
    }

    /// <summary>
    /// Counts matching rows with the same join and where clause the collection load uses; the
    /// default timeout is 30 when no query is given.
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
    /// Sorting and paging are left out, so the count covers every matching row, not one page.
    /// </summary>
    private int GetCollectionCount(EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
    {
      StringBuilder selectStatement = new StringBuilder();
      // Counts the ID column, e.g. "SELECT COUNT(ALERT_CUSTOM_NOTIFICATIONS_ATTACHMENTS.ID) FROM
      // ALERT_CUSTOM_NOTIFICATIONS_ATTACHMENTS".
      selectStatement.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);
      if (entityQuery != null)
      {
        // Property names in the where clause are turned into table columns through
        // ResolvePropertyName.
        selectStatement.Append(entityQuery.GetJoinStatement(null));
        selectStatement.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
      }

      try
      {
        // COUNT returns a SQL int, which arrives as a boxed Int32 and is unboxed here.
        return (int)DataAccessService.ExecuteScalar(CommandType.Text, selectStatement.ToString(), commandTimeout);
      }
      catch (SqlException sqlException)
      {
        if (reTryOnSqlException && sqlException.Number == 1205)
        {
          LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}"
            , Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);
          return GetCollectionCount(entityQuery, commandTimeout, false);
        }
        else
        {
          throw;
        }
      }
    }

    /// <summary>
    /// This overload always uses a 30-second command timeout rather than the query's own.
    /// </summary>
    protected IDataReader GetReader(AlertCustomNotificationAttachmentLoadSpan loadSpan, EntityQuery entityQuery)
    {
      return GetReader(loadSpan, entityQuery, 30);
    }

    /// <summary>
    /// Runs the SELECT built from the load span and query and returns the open reader; the caller
    /// is responsible for closing it.
    /// </summary>
    protected IDataReader GetReader(AlertCustomNotificationAttachmentLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
    {
      ValidateLoadSpan(loadSpan, "loadSpan");
      IDataReader reader = null;
      string selectStatement = GetSelectStatement(loadSpan, entityQuery);
      DataAccessService.Execute(CommandType.Text, selectStatement, out reader, commandTimeout);
      return reader;
    }

    /// <summary>
    /// Copies the selected columns of the current reader row into the entity and returns the same
    /// instance.
    /// </summary>
    protected AlertCustomNotificationAttachment LoadFromReader(AlertCustomNotificationAttachment alertCustomNotificationAttachment, IDataReader reader)
    {
      ValidateEntity(alertCustomNotificationAttachment, "alertCustomNotificationAttachment");
      // When the load span asks for no properties the entity is returned untouched.
      if (alertCustomNotificationAttachment.LoadSpan.LoadProperties)
      {
        alertCustomNotificationAttachment.SetLoadingStatus(true);

        #region FileName
        // Fields marked Dirty are skipped so unsaved changes are not overwritten;
        // GetColumnsToSelect leaves the same columns out of the SELECT, so both checks must stay
        // in step.
        if (alertCustomNotificationAttachment.LoadSpan.FileName.Load && alertCustomNotificationAttachment.LoadSpan.FileName.State != LoadSpanState.Dirty)
        {
          alertCustomNotificationAttachment.FileName = DataAccessHelper.GetValueFromReader(reader, "FILE_NAME", string.Empty);
        }
        #endregion

        #region FileType
        if (alertCustomNotificationAttachment.LoadSpan.FileType.Load && alertCustomNotificationAttachment.LoadSpan.FileType.State != LoadSpanState.Dirty)
        {
          alertCustomNotificationAttachment.FileType = DataAccessHelper.GetValueFromReader(reader, "FILE_TYPE", string.Empty);
        }
        #endregion

        #region FileSize
        if (alertCustomNotificationAttachment.LoadSpan.FileSize.Load && alertCustomNotificationAttachment.LoadSpan.FileSize.State != LoadSpanState.Dirty)
        {
          alertCustomNotificationAttachment.FileSize = DataAccessHelper.GetValueFromReader(reader, "FILE_SIZE", 0);
        }
        #endregion

        #region FileData
        if (alertCustomNotificationAttachment.LoadSpan.FileData.Load && alertCustomNotificationAttachment.LoadSpan.FileData.State != LoadSpanState.Dirty)
        {
          // null is passed as the fallback and the result is cast to byte[] for the binary column.
          alertCustomNotificationAttachment.FileData = (byte[])DataAccessHelper.GetValueFromReader(reader, "FILE_DATA", null);
        }
        #endregion

        #region Guid
        if (alertCustomNotificationAttachment.LoadSpan.Guid.Load && alertCustomNotificationAttachment.LoadSpan.Guid.State != LoadSpanState.Dirty)
        {
          // Guid.Empty is the fallback, matching Insert and Update, which write Guid.Empty as
          // NULL.
          alertCustomNotificationAttachment.Guid = DataAccessHelper.GetValueFromReader(reader, "GUID", System.Guid.Empty);
        }
        #endregion

        alertCustomNotificationAttachment.SetLoadingStatus(false);
      }

      #region alertCustomNotificationAttachmentLoaded

      #endregion

      return alertCustomNotificationAttachment;
    }

    /// <summary>
    /// Builds the SELECT for a load span and optional query, adding joins, where clause, sort order
    /// and, when paging is enabled, a ROW_NUMBER window.
    /// </summary>
    protected string GetSelectStatement(AlertCustomNotificationAttachmentLoadSpan loadSpan, EntityQuery entityQuery)
    {
      ValidateLoadSpan(loadSpan, "loadSpan");
      StringBuilder selectStatement = new StringBuilder("SELECT ");
      string columnsToSelect = GetColumnsToSelect(loadSpan);
      selectStatement.Append(columnsToSelect);

      // For paging, each row is numbered in the requested sort order, or by ID when no sort
      // expression is given.
      if (entityQuery != null && entityQuery.EnablePaging)
      {
        selectStatement.Append(", ROW_NUMBER() OVER(ORDER BY ");
        if (string.IsNullOrEmpty(entityQuery.SortExpression))
        {
          selectStatement.Append(string.Format("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier));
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
        selectStatement.Append(entityQuery.GetJoinStatement(null));
        selectStatement.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
      }
      // A plain ORDER BY is added only without paging; with paging the order lives in ROW_NUMBER
      // and the outer ORDER BY RowNum.
      if (entityQuery != null && !string.IsNullOrEmpty(entityQuery.SortExpression) && !entityQuery.EnablePaging)
      {
        selectStatement.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
      }
      // Wraps the statement as a derived table aliased with the table name, so the table-prefixed
      // column list still resolves in the outer SELECT.
      if (entityQuery != null && entityQuery.EnablePaging)
      {
        selectStatement.Insert(0, string.Format("SELECT {0} FROM (", columnsToSelect));
        // StartRowIndex is zero-based and RowNum starts at 1, so StartRowIndex 20 with MaximumRows
        // 10 gives "RowNum BETWEEN 21 AND 30".
        selectStatement.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum"
          , DataDefinitionsBase.Table, (entityQuery.StartRowIndex + 1).ToString(), (entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
      }
      return selectStatement.ToString();
    }

    /// <summary>
    /// Returns a comma-separated list of table-qualified columns, always starting with ID.
    /// </summary>
    protected string GetColumnsToSelect(AlertCustomNotificationAttachmentLoadSpan loadSpan)
    {
      StringBuilder columns = new StringBuilder();
      // ID is always selected because the load-span Load and LoadCollection read it to create each
      // entity.
      columns.AppendFormat("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);
      // A column is selected only when the span asks for it and the field is not Dirty, e.g.
      // FileName to load and FileSize dirty gives "ALERT_CUSTOM_NOTIFICATIONS_ATTACHMENTS.ID,
      // ALERT_CUSTOM_NOTIFICATIONS_ATTACHMENTS.[FILE_NAME]".
      if (loadSpan.FileName.Load && loadSpan.FileName.State != LoadSpanState.Dirty)
      {
        columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.FileName);
      }
      if (loadSpan.FileType.Load && loadSpan.FileType.State != LoadSpanState.Dirty)
      {
        columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.FileType);
      }
      if (loadSpan.FileSize.Load && loadSpan.FileSize.State != LoadSpanState.Dirty)
      {
        columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.FileSize);
      }
      if (loadSpan.FileData.Load && loadSpan.FileData.State != LoadSpanState.Dirty)
      {
        columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.FileData);
      }
      if (loadSpan.Guid.Load && loadSpan.Guid.State != LoadSpanState.Dirty)
      {
        columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Guid);
      }

      return columns.ToString();
    }
    #endregion

    #region Nested Type: DataDefinitionsBase

    /// <summary>
    /// Maps entity property names to the table's column names and holds the column metadata used
    /// when binding parameters.
    /// </summary>
    internal class DataDefinitionsBase
    {
      #region Constants

      public const string Table = "ALERT_CUSTOM_NOTIFICATIONS_ATTACHMENTS";
      public const string Identifier = "ID";
      public const string FileName = "FILE_NAME";
      public const string FileType = "FILE_TYPE";
      public const string FileSize = "FILE_SIZE";
      public const string FileData = "FILE_DATA";
      public const string Guid = "GUID";

      #endregion

      #region Column Info

      /// <summary>
      /// Each ColumnInfo pairs a column name with its parameter type and, where given, its size:
      /// 255 for the two string columns, 4 for FILE_SIZE and 16 for GUID.
      /// </summary>
      public static readonly ColumnInfo IdentifierColumn = new ColumnInfo(Identifier, ParameterType.Int32);
      public static readonly ColumnInfo FileNameColumn = new ColumnInfo(FileName, ParameterType.String, 255);
      public static readonly ColumnInfo FileTypeColumn = new ColumnInfo(FileType, ParameterType.String, 255);
      public static readonly ColumnInfo FileSizeColumn = new ColumnInfo(FileSize, ParameterType.Int32, 4);
      public static readonly ColumnInfo FileDataColumn = new ColumnInfo(FileData, ParameterType.Binary);
      public static readonly ColumnInfo GuidColumn = new ColumnInfo(Guid, ParameterType.Guid, 16);

      #endregion

      /// <summary>
      /// Turns a property name, alone or followed by a space and more text such as "FileSize DESC",
      /// into a qualified column, giving "ALERT_CUSTOM_NOTIFICATIONS_ATTACHMENTS.FILE_SIZE DESC"
      /// when no alias is supplied.
      /// </summary>
      public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
      {
        // A null or empty alias falls back to the table name.
        if (string.IsNullOrEmpty(tableAlias))
        {
          tableAlias = Table;
        }

        string alias = tableAlias + ".";

        // Matching is case-sensitive and needs the exact name or the name plus a space, so
        // "FileNames" matches no property.
        if (valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier "))
        {
          return valueContainingPropertyName.Replace("Identifier", alias + Identifier);
        }
        if (valueContainingPropertyName.Equals("FileName") || valueContainingPropertyName.StartsWith("FileName "))
        {
          return valueContainingPropertyName.Replace("FileName", alias + FileName);
        }
        if (valueContainingPropertyName.Equals("FileType") || valueContainingPropertyName.StartsWith("FileType "))
        {
          return valueContainingPropertyName.Replace("FileType", alias + FileType);
        }
        if (valueContainingPropertyName.Equals("FileSize") || valueContainingPropertyName.StartsWith("FileSize "))
        {
          return valueContainingPropertyName.Replace("FileSize", alias + FileSize);
        }
        if (valueContainingPropertyName.Equals("FileData") || valueContainingPropertyName.StartsWith("FileData "))
        {
          return valueContainingPropertyName.Replace("FileData", alias + FileData);
        }
        if (valueContainingPropertyName.Equals("Guid") || valueContainingPropertyName.StartsWith("Guid "))
        {
          return valueContainingPropertyName.Replace("Guid", alias + Guid);
        }
        // Any text that matches no known property is rejected instead of being passed into the
        // SQL.
        throw new NotSupportedException(string.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
      }
    }
    #endregion
  }
}
