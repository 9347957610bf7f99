/*
 * Reads and writes rows of the EMAIL_ATTACHMENT_TEMPLATE table for attachment entities. It builds
 * SQL text from a load span that marks which properties to fetch and which hold unsaved (dirty)
 * values. Insert and Update put only dirty properties into their statements, while the read path
 * selects only properties that are requested and not dirty, so a reload never overwrites a pending
 * edit. Get, Fill and the collection loaders all go through GetReader, which runs the text built
 * by GetSelectStatement; LoadFromReader then copies columns onto entities. Values are bound as
 * parameters on the shared DataAccessService, added before execution and cleared afterwards, and
 * each reading and writing path retries once on a deadlock.
 */
namespace Fenvolia.cSupport.Providers.Generated
{
  using System;
  using System.Data;
  using System.Data.SqlClient;
  using System.Text;
  
  using Fenvolia.cSupport.Entities;
  using Fenvolia.cSupport.Entities.Collections;
  using Fenvolia.cSupport.Entities.LoadSpans;
  using Fenvolia.LoggingManagement;
  using Fenvolia.Exceptions;
  using Fenvolia.Data.Access;
  
  /// <summary>
  /// Each entry point wraps a private overload that takes a retry flag. The first call passes true.
  /// On SQL Server error 1205 (deadlock victim) the method logs a warning and calls itself with
  /// false, so a second deadlock is rethrown rather than retried again. Any other SqlException
  /// number is rethrown at once.
  /// </summary>
  internal abstract class CorrespondenceTemplateAttachmentProviderBase : ProviderBase
  {    
    #region GetByIdentifier
    
    /// <summary>
    /// Builds a fresh entity that carries only the identifier and the load span, then fills it from
    /// the row with that ID. When no such row exists, Load throws EntryNotFoundException rather
    /// than returning null.
    /// </summary>
    internal virtual CorrespondenceTemplateAttachment Get(int identifier, CorrespondenceTemplateAttachmentLoadSpan loadSpan)
    {
      ValidateIdentifier(identifier);
      ValidateLoadSpan(loadSpan, "loadSpan");
      
      CorrespondenceTemplateAttachment rtnCorrespondenceTemplateAttachment = new CorrespondenceTemplateAttachment(identifier, loadSpan);
      return Load(rtnCorrespondenceTemplateAttachment);
    }
    
    #endregion
    
    #region Fill
    
    /// <summary>
    /// Refreshes an existing entity in place, using its own Identifier and LoadSpan. Properties
    /// marked dirty keep their in-memory values, because neither the column list nor LoadFromReader
    /// touches them.
    /// </summary>
    internal virtual void Fill(Fenvolia.cSupport.Entities.Generated.CorrespondenceTemplateAttachmentBase correspondenceTemplateAttachment)
    {
      Load(correspondenceTemplateAttachment);
    }
    
    #endregion
    
    #region Insert
    
    /// <summary>
    /// Inserts the entity as a new row and writes the database-generated identity back onto it.
    /// </summary>
    internal virtual void Insert(CorrespondenceTemplateAttachment correspondenceTemplateAttachment)
    {
      Insert(correspondenceTemplateAttachment, true);
    }
    
    private void Insert(CorrespondenceTemplateAttachment correspondenceTemplateAttachment, bool reTryOnSqlException)
    {
      ValidateEntity(correspondenceTemplateAttachment, "correspondenceTemplateAttachment", false);
      ValidateLoadSpan(correspondenceTemplateAttachment.LoadSpan, "correspondenceTemplateAttachment.LoadSpan");
      
      // Stays 0 until the output parameter is read. It is applied to the entity only after the try
      // block finishes without an exception.
      int identifier = 0;
      
      try
      {
        // Example: with only FileName and FileSize dirty, the finished text is "INSERT INTO
        // EMAIL_ATTACHMENT_TEMPLATE ([FILE_NAME],[FILE_SIZE]) VALUES (@FILE_NAME,@FILE_SIZE) SET
        // @identifier = SCOPE_IDENTITY()".
        StringBuilder insertStatement = new StringBuilder("INSERT INTO " + DataDefinitionsBase.Table);
        
        // When the load span reports nothing dirty, the row is created with DEFAULT VALUES, which
        // leaves every column to its database default.
        if (correspondenceTemplateAttachment.LoadSpan.IsDirty)
        {
          // The column list and the values list are built in parallel, one entry per dirty
          // property and in the same order, so each column lines up with its parameter.
          insertStatement.Append(" (");
          StringBuilder valuesPartOfStatement = new StringBuilder(" VALUES (");
          
          if (correspondenceTemplateAttachment.LoadSpan.FileName.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
          {
            // A null string is sent as DBNull.Value, so the column is stored as SQL NULL.
            if (correspondenceTemplateAttachment.FileName == null)
            {
              DataAccessService.AddParameter("@" + DataDefinitionsBase.FileName, DataDefinitionsBase.FileNameColumn, DBNull.Value);
            }
            else
            {
              DataAccessService.AddParameter("@" + DataDefinitionsBase.FileName, DataDefinitionsBase.FileNameColumn, correspondenceTemplateAttachment.FileName);
            }
            
            insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.FileName);
            valuesPartOfStatement.Append("@" + DataDefinitionsBase.FileName + ",");
          }
          
          if (correspondenceTemplateAttachment.LoadSpan.FileType.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
          {
            if (correspondenceTemplateAttachment.FileType == null)
            {
              DataAccessService.AddParameter("@" + DataDefinitionsBase.FileType, DataDefinitionsBase.FileTypeColumn, DBNull.Value);
            }
            else
            {
              DataAccessService.AddParameter("@" + DataDefinitionsBase.FileType, DataDefinitionsBase.FileTypeColumn, correspondenceTemplateAttachment.FileType);
            }
            
            insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.FileType);
            valuesPartOfStatement.Append("@" + DataDefinitionsBase.FileType + ",");
          }
          
          // FileSize has no null branch, and its value is always bound as given.
          if (correspondenceTemplateAttachment.LoadSpan.FileSize.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
          {
            DataAccessService.AddParameter("@" + DataDefinitionsBase.FileSize, DataDefinitionsBase.FileSizeColumn, correspondenceTemplateAttachment.FileSize);
            
            insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.FileSize);
            valuesPartOfStatement.Append("@" + DataDefinitionsBase.FileSize + ",");
          }
          
          if (correspondenceTemplateAttachment.LoadSpan.FileData.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
          {
            if (correspondenceTemplateAttachment.FileData == null)
            {
              DataAccessService.AddParameter("@" + DataDefinitionsBase.FileData, DataDefinitionsBase.FileDataColumn, DBNull.Value);
            }
            else
            {
              DataAccessService.AddParameter("@" + DataDefinitionsBase.FileData, DataDefinitionsBase.FileDataColumn, correspondenceTemplateAttachment.FileData);
            }
            
            insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.FileData);
            valuesPartOfStatement.Append("@" + DataDefinitionsBase.FileData + ",");
          }
          
          if (correspondenceTemplateAttachment.LoadSpan.CorrespondenceGuid.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
          {
            // Guid.Empty is stored as NULL rather than as a value. LoadFromReader passes
            // Guid.Empty as the fallback when it reads this column back.
            if (correspondenceTemplateAttachment.CorrespondenceGuid == System.Guid.Empty)
            {
              DataAccessService.AddParameter("@" + DataDefinitionsBase.CorrespondenceGuid, DataDefinitionsBase.CorrespondenceGuidColumn, DBNull.Value);
            }
            else
            {
              DataAccessService.AddParameter("@" + DataDefinitionsBase.CorrespondenceGuid, DataDefinitionsBase.CorrespondenceGuidColumn, correspondenceTemplateAttachment.CorrespondenceGuid);
            }
            
            insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.CorrespondenceGuid);
            valuesPartOfStatement.Append("@" + DataDefinitionsBase.CorrespondenceGuid + ",");
          }
          
          // Every appended column and parameter ends with a comma, so the last character of both
          // builders is dropped before the parentheses are closed.
          insertStatement.Remove(insertStatement.Length - 1, 1);
          valuesPartOfStatement.Remove(valuesPartOfStatement.Length - 1, 1);
          
          valuesPartOfStatement.Append(")");
          insertStatement.Append(")");
          
          insertStatement.Append(valuesPartOfStatement.ToString());
        }
        else
        {
          insertStatement.Append(" DEFAULT VALUES");
        }
        
        // This output parameter receives the new row's identity. SCOPE_IDENTITY returns the
        // identity generated in the current scope, so an identity produced by another scope, such
        // as a trigger, does not replace it.
        DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Int, 4);
        insertStatement.Append(" SET @identifier = SCOPE_IDENTITY()");
        
        DataAccessService.Execute(CommandType.Text, insertStatement.ToString());
        // Copies the output parameter's value into identifier. This must happen before the finally
        // block clears the parameters.
        DataAccessService.GetParameterValue("@identifier", out identifier);
      }
      
      catch (SqlException sqlException)
      {
        // Before the recursive call the parameters are cleared, because the retry adds every
        // parameter again. Without this, the parameter names would already be bound when the retry
        // adds them.
        if (reTryOnSqlException && sqlException.Number == 1205)
        {
          LoggingManager.Publish("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time." + System.Environment.NewLine + ExceptionManager.BuildMessage(sqlException), LogEntryLevel.Warning);
          
          DataAccessService.ClearParameters();
          
          Insert(correspondenceTemplateAttachment, false);
          // The retry has already set the identifier on the entity. Returning here skips the
          // SetIdentifier call below, which would otherwise overwrite it with this attempt's 0.
          // The finally block still runs.
          return;
        }
        else
        {
          // Rethrows with the original stack trace, and the finally block still clears the
          // parameters.
          throw;
        }
      }
      
      finally
      {
        // Runs after success, after failure and after the retry, so no parameter from this
        // statement stays bound on DataAccessService for the next command.
        DataAccessService.ClearParameters();
      }
      
      // Reached only when an attempt completes. A retried call returns before this point because
      // its nested call has already applied the identity.
      correspondenceTemplateAttachment.SetIdentifier(identifier);
    }
    
    #endregion
    
    #region Update
    
    /// <summary>
    /// Writes the dirty properties of the existing row whose ID is the entity's Identifier.
    /// </summary>
    internal virtual void Update(CorrespondenceTemplateAttachment correspondenceTemplateAttachment)
    {
      Update(correspondenceTemplateAttachment, true);
    }
    
    private void Update(CorrespondenceTemplateAttachment correspondenceTemplateAttachment, bool reTryOnSqlException)
    {
      ValidateEntity(correspondenceTemplateAttachment, "correspondenceTemplateAttachment");
      ValidateLoadSpan(correspondenceTemplateAttachment.LoadSpan, "correspondenceTemplateAttachment.LoadSpan");

      // When IsBaseDirty is false, no statement is built and the database is not contacted.
      if (!correspondenceTemplateAttachment.LoadSpan.IsBaseDirty)
      {
        return;
      }
      
      // Example: with only FileSize dirty on entity 7, the text is "UPDATE
      // EMAIL_ATTACHMENT_TEMPLATE SET [FILE_SIZE] = @FILE_SIZE WHERE ID = @identifier", with
      // @identifier bound to 7.
      StringBuilder updateStatement = new StringBuilder("UPDATE " + DataDefinitionsBase.Table + " SET ");
      
      try
      {
        if (correspondenceTemplateAttachment.LoadSpan.FileName.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
        {
          DataAccessService.AddParameter("@" + DataDefinitionsBase.FileName, DataDefinitionsBase.FileNameColumn, correspondenceTemplateAttachment.FileName);
          updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.FileName, " = @" + DataDefinitionsBase.FileName + ",");
        }

        if (correspondenceTemplateAttachment.LoadSpan.FileType.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
        {
          DataAccessService.AddParameter("@" + DataDefinitionsBase.FileType, DataDefinitionsBase.FileTypeColumn, correspondenceTemplateAttachment.FileType);
          updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.FileType, " = @" + DataDefinitionsBase.FileType + ",");
        }

        if (correspondenceTemplateAttachment.LoadSpan.FileSize.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
        {
          DataAccessService.AddParameter("@" + DataDefinitionsBase.FileSize, DataDefinitionsBase.FileSizeColumn, correspondenceTemplateAttachment.FileSize);
          updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.FileSize, " = @" + DataDefinitionsBase.FileSize + ",");
        }

        if (correspondenceTemplateAttachment.LoadSpan.FileData.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
        {
          // Null bytes become DBNull.Value, so the column is set to NULL.
          if (correspondenceTemplateAttachment.FileData == null)
          {
            DataAccessService.AddParameter("@" + DataDefinitionsBase.FileData, DataDefinitionsBase.FileDataColumn, DBNull.Value);
          }
          else
          {
            DataAccessService.AddParameter("@" + DataDefinitionsBase.FileData, DataDefinitionsBase.FileDataColumn, correspondenceTemplateAttachment.FileData);
          }
          
          updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.FileData, " = @" + DataDefinitionsBase.FileData + ",");
        }

        if (correspondenceTemplateAttachment.LoadSpan.CorrespondenceGuid.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
        {
          if (correspondenceTemplateAttachment.CorrespondenceGuid == System.Guid.Empty)
          {
            DataAccessService.AddParameter("@" + DataDefinitionsBase.CorrespondenceGuid, DataDefinitionsBase.CorrespondenceGuidColumn, DBNull.Value);
          }
          else
          {
            DataAccessService.AddParameter("@" + DataDefinitionsBase.CorrespondenceGuid, DataDefinitionsBase.CorrespondenceGuidColumn, correspondenceTemplateAttachment.CorrespondenceGuid);
          }
          
          updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.CorrespondenceGuid, " = @" + DataDefinitionsBase.CorrespondenceGuid + ",");
        }

        // Drops the trailing comma left by the last SET entry before the WHERE clause is appended.
        updateStatement.Remove(updateStatement.Length - 1, 1);
        updateStatement.Append(" WHERE ID = @identifier");
        
        // @identifier is bound after all the SET parameters. The WHERE clause names the ID column
        // directly instead of using DataDefinitionsBase.
        DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, correspondenceTemplateAttachment.Identifier);
        DataAccessService.Execute(CommandType.Text, updateStatement.ToString());
      }
      catch (SqlException sqlException)
      {
        // The parameters are cleared because the retry adds them all again. Unlike Insert, there
        // is nothing to write back afterwards, so no early return is needed.
        if (reTryOnSqlException && sqlException.Number == 1205)
        {
          LoggingManager.Publish("A SQL deadlock or connection error occurred. The update statment will be executed one more time." + System.Environment.NewLine + ExceptionManager.BuildMessage(sqlException), LogEntryLevel.Warning);
          
          DataAccessService.ClearParameters();
          
          Update(correspondenceTemplateAttachment, false);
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
    
    #region Load
    
    protected CorrespondenceTemplateAttachment Load(Fenvolia.cSupport.Entities.Generated.CorrespondenceTemplateAttachmentBase correspondenceTemplateAttachment)
    {
      ValidateEntity(correspondenceTemplateAttachment, "correspondenceTemplateAttachment");

      EntityQuery entityQuery = new EntityQuery();
      entityQuery.CustomWhereCondition = string.Format("{0}.{1} = @identifier", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

      try
      {
        // The parameter must be on DataAccessService before the select runs, because the custom
        // where condition refers to @identifier. It is cleared in the finally block whether the
        // load succeeds, finds no row or throws.
        DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, correspondenceTemplateAttachment.Identifier);
        return Load(correspondenceTemplateAttachment, entityQuery);
      }
      finally
      {
        DataAccessService.ClearParameters();
      }
    }
    
    protected CorrespondenceTemplateAttachment Load(Fenvolia.cSupport.Entities.Generated.CorrespondenceTemplateAttachmentBase correspondenceTemplateAttachment, EntityQuery entityQuery)
    {
      return Load(correspondenceTemplateAttachment, entityQuery, true);
    }
    
    /// <summary>
    /// The passed object must be a CorrespondenceTemplateAttachment at runtime, because it is cast
    /// to that type before being filled; any other object makes the cast throw
    /// InvalidCastException.
    /// </summary>
    private CorrespondenceTemplateAttachment Load(Fenvolia.cSupport.Entities.Generated.CorrespondenceTemplateAttachmentBase correspondenceTemplateAttachment, EntityQuery entityQuery, bool reTryOnSqlException)
    {
      ValidateEntity(correspondenceTemplateAttachment, "correspondenceTemplateAttachment");

      IDataReader reader = null;

      try
      {
        reader = GetReader(correspondenceTemplateAttachment.LoadSpan, entityQuery);
        
        // Only the first row is used, and any further rows returned by the query are ignored.
        if (reader != null && reader.Read())
        {
          return LoadFromReader((CorrespondenceTemplateAttachment)correspondenceTemplateAttachment, reader);
        }
        else
        {
          // A missing row is an error here, unlike the load-span overload below, which returns
          // null. The identifier is recorded in AdditionalInformation on the exception.
          EntryNotFoundException entryNotFoundException = new EntryNotFoundException("No entry was found for the supplied Identifier.");
          entryNotFoundException.AdditionalInformation.Add("Identifier", correspondenceTemplateAttachment.Identifier.ToString());

          throw entryNotFoundException;
        }
      }
      
      catch (SqlException sqlException)
      {
        if (reTryOnSqlException && sqlException.Number == 1205)
        {
          LoggingManager.Publish("A SQL deadlock or connection error occurred. The select statment will be executed one more time." + System.Environment.NewLine + ExceptionManager.BuildMessage(sqlException), LogEntryLevel.Warning);
          
          // Parameters are not cleared before the retry, so the @identifier bound by the calling
          // Load is still there for the repeated select. The old reader is closed before a new one
          // is opened.
          if (reader != null)
          {
            reader.Close();
          }
          
          return Load(correspondenceTemplateAttachment, entityQuery, false);
        }
        else
        {
          throw;
        }
      }
      
      finally
      {
        // Closes the reader on every exit path, including after the not-found exception.
        if (reader != null)
        {
          reader.Close();
        }
      }
    }
    
    protected CorrespondenceTemplateAttachment Load(CorrespondenceTemplateAttachmentLoadSpan loadSpan, EntityQuery entityQuery)
    {
      return Load(loadSpan, entityQuery, true);
    }
    
    /// <summary>
    /// Creates a new entity from the first matching row, taking its identifier from the ID column
    /// with 0 as the fallback. It returns null when the query matches nothing.
    /// </summary>
    private CorrespondenceTemplateAttachment Load(CorrespondenceTemplateAttachmentLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
    {
      ValidateLoadSpan(loadSpan, "loadSpan");

      IDataReader reader = null;

      try
      {
        reader = GetReader(loadSpan, entityQuery);

        if (reader != null && reader.Read())
        {
          return LoadFromReader(new CorrespondenceTemplateAttachment(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan), reader);
        }
        else
        {
          return null;
        }
      }
      
      catch (SqlException sqlException)
      {
        if (reTryOnSqlException && sqlException.Number == 1205)
        {
          LoggingManager.Publish("A SQL deadlock or connection error occurred. The select statment will be executed one more time." + System.Environment.NewLine + ExceptionManager.BuildMessage(sqlException), LogEntryLevel.Warning);
          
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
    
    #region LoadCollection
    
    /// <summary>
    /// When no query is given, the command timeout falls back to 30; otherwise the query's
    /// SqlTimeout is used.
    /// </summary>
    protected virtual CorrespondenceTemplateAttachmentCollection LoadCollection(CorrespondenceTemplateAttachmentLoadSpan loadSpan, EntityQuery entityQuery)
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
    
    protected virtual CorrespondenceTemplateAttachmentCollection LoadCollection(CorrespondenceTemplateAttachmentLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
    {
      return LoadCollection(loadSpan, entityQuery, commandTimeout, true);
    }
    
    /// <summary>
    /// Returns an empty collection, never null, when no row matches. Each row becomes a new entity
    /// that shares the same load span.
    /// </summary>
    private CorrespondenceTemplateAttachmentCollection LoadCollection(CorrespondenceTemplateAttachmentLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
    {
      ValidateLoadSpan(loadSpan, "loadSpan");

      IDataReader reader = null;

      CorrespondenceTemplateAttachmentCollection rtnCorrespondenceTemplateAttachmentCollection = new CorrespondenceTemplateAttachmentCollection();
      
      try
      {
        reader = GetReader(loadSpan, entityQuery, commandTimeout);

        // Read has already advanced to the first row, so the do-while processes that row before
        // reading again and no row is skipped.
        if (reader != null && reader.Read())
        {
          // IsLoading is set to true before the first Add and back to false after the last one, so
          // it brackets the whole fill.
          rtnCorrespondenceTemplateAttachmentCollection.IsLoading = true;
          CorrespondenceTemplateAttachment correspondenceTemplateAttachment = null;

          do
          {
            correspondenceTemplateAttachment = new CorrespondenceTemplateAttachment(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan);
            rtnCorrespondenceTemplateAttachmentCollection.Add(LoadFromReader(correspondenceTemplateAttachment, reader));
          }
          while (reader.Read());

          rtnCorrespondenceTemplateAttachmentCollection.IsLoading = false;
        }
        
        return rtnCorrespondenceTemplateAttachmentCollection;
      }
      
      catch (SqlException sqlException)
      {
        if (reTryOnSqlException && sqlException.Number == 1205)
        {
          LoggingManager.Publish("A SQL deadlock or connection error occurred. The select statment will be executed one more time." + System.Environment.NewLine + ExceptionManager.BuildMessage(sqlException), LogEntryLevel.Warning);
          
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
    
    #endregion CorrespondenceTemplateAttachmentCollection
    
    #region GetCollectionCount
    
    /// <summary>
    /// Counts the rows that match the query's joins and where clause; sort and paging settings play
    /// no part. A null query counts the whole table with a 30-second timeout.
    /// </summary>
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
    
    internal int GetCollectionCount(EntityQuery entityQuery, int commandTimeout)
    {
      return GetCollectionCount(entityQuery, commandTimeout, true);
    }
    
    private int GetCollectionCount(EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
    {
      StringBuilder selectCountStatement = new StringBuilder();
      // Example: with no query, the text is "SELECT COUNT(EMAIL_ATTACHMENT_TEMPLATE.ID) FROM
      // EMAIL_ATTACHMENT_TEMPLATE".
      selectCountStatement.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

      if (entityQuery != null)
      {
        selectCountStatement.Append(entityQuery.GetJoinStatement(null));
        selectCountStatement.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
      }

      try
      {
        // SQL Server's COUNT returns int, so the scalar result unboxes directly to int.
        return (int)DataAccessService.ExecuteScalar(CommandType.Text, selectCountStatement.ToString(), commandTimeout);
      }
      catch (SqlException sqlException)
      {
        if (reTryOnSqlException && sqlException.Number == 1205)
        {
          LoggingManager.Publish("A SQL deadlock or connection error occurred. The select statment will be executed one more time." + System.Environment.NewLine + ExceptionManager.BuildMessage(sqlException), LogEntryLevel.Warning);
          // No reader or parameters are held here, so the retry simply rebuilds and re-executes
          // the same text.
          return GetCollectionCount(entityQuery, commandTimeout, false);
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
    /// Uses a fixed 30-second timeout and does not read entityQuery.SqlTimeout. The single-entity
    /// loads use this overload, while the collection loader passes its own timeout to the overload
    /// below.
    /// </summary>
    protected IDataReader GetReader(CorrespondenceTemplateAttachmentLoadSpan loadSpan, EntityQuery entityQuery)
    {
      return GetReader(loadSpan, entityQuery, 30);
    }
    
    /// <summary>
    /// The caller owns the returned reader and must close it; every loader in this class does so in
    /// a finally block.
    /// </summary>
    protected IDataReader GetReader(CorrespondenceTemplateAttachmentLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
    {
      ValidateLoadSpan(loadSpan, "loadSpan");

      IDataReader reader = null;
      string selectStatement = GetSelectStatement(loadSpan, entityQuery);
      DataAccessService.Execute(CommandType.Text, selectStatement, out reader, commandTimeout);
      
      return reader;
    }
    
    #endregion
    
    #region LoadFromReader
    
    /// <summary>
    /// Copies only the columns that GetColumnsToSelect included, using the same test of Load set
    /// and not dirty, so each read has a matching column in the reader. When LoadProperties is
    /// false, nothing is copied and the entity keeps only its identifier.
    /// </summary>
    protected CorrespondenceTemplateAttachment LoadFromReader(CorrespondenceTemplateAttachment correspondenceTemplateAttachment, IDataReader reader)
    {
      ValidateEntity(correspondenceTemplateAttachment, "correspondenceTemplateAttachment");
      
      if (correspondenceTemplateAttachment.LoadSpan.LoadProperties)
      {
        // The loading status brackets the property writes and is switched off again once all
        // properties are set.
        correspondenceTemplateAttachment.SetLoadingStatus(true);

        if (correspondenceTemplateAttachment.LoadSpan.FileName.Load && correspondenceTemplateAttachment.LoadSpan.FileName.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
        {
          correspondenceTemplateAttachment.FileName = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.FileName, string.Empty);
        }

        if (correspondenceTemplateAttachment.LoadSpan.FileType.Load && correspondenceTemplateAttachment.LoadSpan.FileType.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
        {
          correspondenceTemplateAttachment.FileType = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.FileType, string.Empty);
        }

        if (correspondenceTemplateAttachment.LoadSpan.FileSize.Load && correspondenceTemplateAttachment.LoadSpan.FileSize.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
        {
          correspondenceTemplateAttachment.FileSize = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.FileSize, 0);
        }

        if (correspondenceTemplateAttachment.LoadSpan.FileData.Load && correspondenceTemplateAttachment.LoadSpan.FileData.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
        {
          // The value is cast to byte[], and null is the fallback.
          correspondenceTemplateAttachment.FileData = (byte[])DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.FileData, null);
        }

        if (correspondenceTemplateAttachment.LoadSpan.CorrespondenceGuid.Load && correspondenceTemplateAttachment.LoadSpan.CorrespondenceGuid.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
        {
          correspondenceTemplateAttachment.CorrespondenceGuid = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.CorrespondenceGuid, System.Guid.Empty);
        }

        correspondenceTemplateAttachment.SetLoadingStatus(false);
      }
      
      return correspondenceTemplateAttachment;
    }
    
    #endregion
    
    #region GetSelectStatement
    
    /// <summary>
    /// Paging example: StartRowIndex 20 and MaximumRows 10 give "SELECT cols FROM (SELECT cols,
    /// ROW_NUMBER() OVER(ORDER BY EMAIL_ATTACHMENT_TEMPLATE.ID) as RowNum FROM
    /// EMAIL_ATTACHMENT_TEMPLATE ...) as EMAIL_ATTACHMENT_TEMPLATE WHERE RowNum BETWEEN 21 AND 30
    /// ORDER BY RowNum".
    /// </summary>
    protected string GetSelectStatement(CorrespondenceTemplateAttachmentLoadSpan loadSpan, EntityQuery entityQuery)
    {
      ValidateLoadSpan(loadSpan, "loadSpan");
      
      StringBuilder selectStatement = new StringBuilder("SELECT ");
      string columnsToSelect = GetColumnsToSelect(loadSpan);
      
      selectStatement.Append(columnsToSelect);
      
      // Adds a RowNum column that numbers rows by the sort expression, or by ID when none is
      // given, so every row has a definite position for the page range.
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
      
      // If there is a sort expression and we are not doing our own paging, which would add it to the SQL statement. Do not paginate
      if (entityQuery != null && !string.IsNullOrEmpty(entityQuery.SortExpression) && !entityQuery.EnablePaging)
      {
        selectStatement.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
      }
      
      // Add paging to the SQL Statement
      if (entityQuery != null && entityQuery.EnablePaging)
      {
        // Wraps the query as a derived table named after the table itself, so the outer select's
        // table-qualified column names still resolve. The 0-based StartRowIndex becomes the
        // 1-based numbers that ROW_NUMBER produces.
        selectStatement.Insert(0, string.Format("SELECT {0} FROM (", columnsToSelect));
        selectStatement.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", DataDefinitionsBase.Table, (entityQuery.StartRowIndex + 1).ToString(), (entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
      }
      
      return selectStatement.ToString();
    }
    
    /// <summary>
    /// ID is always selected first, so every reader carries the identifier that the loaders read.
    /// </summary>
    protected string GetColumnsToSelect(CorrespondenceTemplateAttachmentLoadSpan loadSpan)
    {
      StringBuilder columns = new StringBuilder();
      columns.AppendFormat("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);
      
      // A dirty property is left out, so a reload cannot replace an unsaved value. This test must
      // stay the same as the one in LoadFromReader, or a read would ask for a column the select
      // lacks.
      if (loadSpan.FileName.Load && loadSpan.FileName.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
      {
        columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.FileName);
      }

      if (loadSpan.FileType.Load && loadSpan.FileType.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
      {
        columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.FileType);
      }

      if (loadSpan.FileSize.Load && loadSpan.FileSize.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
      {
        columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.FileSize);
      }

      if (loadSpan.FileData.Load && loadSpan.FileData.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
      {
        columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.FileData);
      }

      if (loadSpan.CorrespondenceGuid.Load && loadSpan.CorrespondenceGuid.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
      {
        columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.CorrespondenceGuid);
      }

      return columns.ToString();
    }
    
    #endregion
    
    /// <summary>
    /// Holds the column names and the parameter metadata for the table. The CorrespondenceGuid
    /// property maps to the TEMPLATE_GUID column.
    /// </summary>
    internal class DataDefinitionsBase 
    {
      public const string Table = "EMAIL_ATTACHMENT_TEMPLATE";
      
      public const string Identifier = "ID";
      public const string FileName = "FILE_NAME";
      public const string FileType = "FILE_TYPE";
      public const string FileSize = "FILE_SIZE";
      public const string FileData = "FILE_DATA";
      public const string CorrespondenceGuid = "TEMPLATE_GUID";
      
      public static readonly ColumnInfo IdentifierColumn = new ColumnInfo(Identifier, ParameterType.Int);
      public static readonly ColumnInfo FileNameColumn = new ColumnInfo(FileName, ParameterType.NVarChar, 255);
      public static readonly ColumnInfo FileTypeColumn = new ColumnInfo(FileType, ParameterType.NVarChar, 255);
      public static readonly ColumnInfo FileSizeColumn = new ColumnInfo(FileSize, ParameterType.Int, 4);
      public static readonly ColumnInfo FileDataColumn = new ColumnInfo(FileData, ParameterType.Image);
      public static readonly ColumnInfo CorrespondenceGuidColumn = new ColumnInfo(CorrespondenceGuid, ParameterType.UniqueIdentifier, 16);
      
      /// <summary>
      /// Turns a property name, which may be followed by a space and more text such as a sort
      /// direction, into a table-qualified column. Example: "FileName DESC" with no alias gives
      /// "EMAIL_ATTACHMENT_TEMPLATE.FILE_NAME DESC".
      /// </summary>
      public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
      {
        // A null or empty alias falls back to the table name.
        if (string.IsNullOrEmpty(tableAlias))
        {
          tableAlias = Table;
        }
        
        string columnAlias = tableAlias + ".";
        
        // Requiring an exact match or the name followed by a space keeps partial names such as
        // "FileNameX" from matching. Replace then swaps every occurrence of the name in the
        // string.
        if (valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier "))
        {
          return valueContainingPropertyName.Replace("Identifier", columnAlias + Identifier);
        }
        else if (valueContainingPropertyName.Equals("FileName") || valueContainingPropertyName.StartsWith("FileName "))
        {
          return valueContainingPropertyName.Replace("FileName", columnAlias + FileName);
        }
        else if (valueContainingPropertyName.Equals("FileType") || valueContainingPropertyName.StartsWith("FileType "))
        {
          return valueContainingPropertyName.Replace("FileType", columnAlias + FileType);
        }
        else if (valueContainingPropertyName.Equals("FileSize") || valueContainingPropertyName.StartsWith("FileSize "))
        {
          return valueContainingPropertyName.Replace("FileSize", columnAlias + FileSize);
        }
        else if (valueContainingPropertyName.Equals("FileData") || valueContainingPropertyName.StartsWith("FileData "))
        {
          return valueContainingPropertyName.Replace("FileData", columnAlias + FileData);
        }
        else if (valueContainingPropertyName.Equals("CorrespondenceGuid") || valueContainingPropertyName.StartsWith("CorrespondenceGuid "))
        {
          return valueContainingPropertyName.Replace("CorrespondenceGuid", columnAlias + CorrespondenceGuid);
        }
        else
        {
          // Any name that does not match one of the listed properties throws
          // NotSupportedException.
          throw new NotSupportedException(string.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
        }
      }
    }
  }
}
