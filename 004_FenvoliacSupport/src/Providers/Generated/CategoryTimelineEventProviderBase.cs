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
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;

namespace Fenvolia.cSupport.Providers.Generated
{
/// <summary>
/// This class provides the base class for a service class that accesses the CategoryTimelineEvent entity.
/// </summary>
internal abstract class CategoryTimelineEventProviderBase : ProviderBase
{
  #region Public Getter Methods

  /// <summary>
  /// Returns an instance of CategoryTimelineEvent that matches the specified identifier.
  /// </summary>
  /// <param name="identifier">
  /// The unique identifier of the CategoryTimelineEvent that is to be returned.
  /// </param>
  /// <param name="loadSpan">
  /// A CategoryTimelineEventLoadSpan that details what properties on the resulting CategoryTimelineEvent should be set and retrieved.
  /// </param>
  internal virtual CategoryTimelineEvent Get(int identifier, CategoryTimelineEventLoadSpan loadSpan)
  {
    // Builds a fresh entity and loads it by identifier. A missing row throws
    // EntryNotFoundException rather than returning null.
    this.ValidateIdentifier(identifier);
    this.ValidateLoadSpan(loadSpan, "loadSpan");

    CategoryTimelineEvent categoryTimelineEvent = new CategoryTimelineEvent(identifier, loadSpan);
    return this.Load((CategoryTimelineEventBase)categoryTimelineEvent);
  }

  /// <summary>
  /// Fills the supplied CategoryTimelineEvent with a CategoryTimelineEvent from the database.
  /// </summary>
  /// <param name="categoryTimelineEvent">A CategoryTimelineEvent object whose Identifier is populated.</param>
  internal virtual void Fill(CategoryTimelineEventBase categoryTimelineEvent)
  {
    // Fills the given object in place, and the returned reference is the same object.
    this.Load(categoryTimelineEvent);
  }

  #endregion Public Getter Methods

  #region Public Insert, Update, Delete Methods

  /// <summary>
  /// Creates a new record in the database based on the supplied entity.
  /// </summary>
  /// <param name="categoryTimelineEvent">The CategoryTimelineEvent object that is to be added to the database.</param>
  internal virtual void Insert(CategoryTimelineEvent categoryTimelineEvent)
  {
    // Public callers always get one deadlock retry.
    this.Insert(categoryTimelineEvent, true);
  }

  /// <summary>
  /// Creates a new record in the database based on the supplied entity.
  /// </summary>
  /// <param name="categoryTimelineEvent">The CategoryTimelineEvent object that is to be added to the database.</param>
  /// <param name="reTryOnSqlException">Indicates whether the operation should be retried once if a SQL deadlock occurs.</param>
  private void Insert(CategoryTimelineEvent categoryTimelineEvent, bool reTryOnSqlException)
  {
    #region Standard Insert Code

    this.ValidateEntity(categoryTimelineEvent, "categoryTimelineEvent", false);
    this.ValidateLoadSpan(categoryTimelineEvent.LoadSpan, "categoryTimelineEvent.LoadSpan");

    int identifier = 0;

    // Parameters are added inside the try, so the finally block clears them from the shared
    // DataAccessService whether the statement succeeds, fails or is retried.
    try
    {
      StringBuilder insertStatement = new StringBuilder("INSERT INTO CATEGORY_TIMELINE_EVENTS");

      // With no dirty property there is no column to list, so the statement falls back to DEFAULT
      // VALUES.
      if (categoryTimelineEvent.LoadSpan.IsDirty)
      {
        insertStatement.Append(" (");
        StringBuilder valuesStatement = new StringBuilder(" VALUES (");

        if (categoryTimelineEvent.LoadSpan.CreatedDate.State == LoadSpanState.Dirty)
        {
          // DateTime.MinValue is written as NULL, and LoadFromReader maps NULL back to
          // DateTime.MinValue.
          if (categoryTimelineEvent.CreatedDate == DateTime.MinValue)
          {
            DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, DBNull.Value);
          }
          else
          {
            DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, categoryTimelineEvent.CreatedDate);
          }

          insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.CreatedDate);
          valuesStatement.Append("@CreatedDate,");
        }

        if (categoryTimelineEvent.LoadSpan.Incident.State == LoadSpanState.Dirty)
        {
          // A missing or unsaved related record has no database identifier yet, so the foreign key
          // is written as NULL.
          if (categoryTimelineEvent.Incident == null || categoryTimelineEvent.Incident.IsNew)
          {
            DataAccessService.AddParameter("@IncidentIdentifier", DataDefinitionsBase.IncidentIdentifierColumn, DBNull.Value);
          }
          else
          {
          DataAccessService.AddParameter("@IncidentIdentifier", DataDefinitionsBase.IncidentIdentifierColumn, categoryTimelineEvent.Incident.Identifier);
          }

          insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.IncidentIdentifier);
          valuesStatement.Append("@IncidentIdentifier,");
        }

        if (categoryTimelineEvent.LoadSpan.Category.State == LoadSpanState.Dirty)
        {
          if (categoryTimelineEvent.Category == null || categoryTimelineEvent.Category.IsNew)
          {
            DataAccessService.AddParameter("@CategoryIdentifier", DataDefinitionsBase.CategoryIdentifierColumn, DBNull.Value);
          }
          else
          {
          DataAccessService.AddParameter("@CategoryIdentifier", DataDefinitionsBase.CategoryIdentifierColumn, categoryTimelineEvent.Category.Identifier);
          }

          insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.CategoryIdentifier);
          valuesStatement.Append("@CategoryIdentifier,");
        }

        if (categoryTimelineEvent.LoadSpan.Problem.State == LoadSpanState.Dirty)
        {
          if (categoryTimelineEvent.Problem == null || categoryTimelineEvent.Problem.IsNew)
          {
            DataAccessService.AddParameter("@ProblemIdentifier", DataDefinitionsBase.ProblemIdentifierColumn, DBNull.Value);
          }
          else
          {
          DataAccessService.AddParameter("@ProblemIdentifier", DataDefinitionsBase.ProblemIdentifierColumn, categoryTimelineEvent.Problem.Identifier);
          }

          insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.ProblemIdentifier);
          valuesStatement.Append("@ProblemIdentifier,");
        }

        if (categoryTimelineEvent.LoadSpan.Change.State == LoadSpanState.Dirty)
        {
          if (categoryTimelineEvent.Change == null || categoryTimelineEvent.Change.IsNew)
          {
            DataAccessService.AddParameter("@ChangeIdentifier", DataDefinitionsBase.ChangeIdentifierColumn, DBNull.Value);
          }
          else
          {
          DataAccessService.AddParameter("@ChangeIdentifier", DataDefinitionsBase.ChangeIdentifierColumn, categoryTimelineEvent.Change.Identifier);
          }

          insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.ChangeIdentifier);
          valuesStatement.Append("@ChangeIdentifier,");
        }

        // Each column and parameter above ends in a comma, and the last one is removed from both
        // lists before they are closed. A typical result is INSERT INTO CATEGORY_TIMELINE_EVENTS
        // ([DT_CREATED],[ID_CATEGORY]) VALUES (@CreatedDate,@CategoryIdentifier).
        insertStatement.Remove(insertStatement.Length - 1, 1);
        valuesStatement.Remove(valuesStatement.Length - 1, 1);
        valuesStatement.Append(")");
        insertStatement.Append(")");
        insertStatement.Append(valuesStatement.ToString());
      }
      else
      {
        insertStatement.Append(" DEFAULT VALUES");
      }

      DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Int32, 4);
      // SCOPE_IDENTITY returns the identity created in this scope, so identities produced by
      // triggers on other tables do not leak in. It must run in the same batch as the INSERT.
      insertStatement.Append(" SET @identifier = SCOPE_IDENTITY()");
      DataAccessService.Execute(CommandType.Text, insertStatement.ToString());
      DataAccessService.GetParameterValue("@identifier", out identifier);
    }
    catch (System.Data.SqlClient.SqlException sqlException)
    {
      #region Retry Once In Case Of SQL Deadlock

      // 1205 is the SQL Server error number for a deadlock victim. The nested call passes false,
      // so there is at most one retry, and any other error or a second deadlock is rethrown.
      if (reTryOnSqlException && sqlException.Number == 1205)
      {
        LoggingManager.Publish(string.Format("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);
        // The retry adds every parameter again, so the shared parameter set is emptied before it
        // starts.
        DataAccessService.ClearParameters();
        this.Insert(categoryTimelineEvent, false);
        // The nested call has already set the identifier and cleared its parameters. Returning
        // here skips the SetIdentifier below, which would otherwise overwrite it with the local 0.
        return;
      }
      else
      {
        throw;
      }

      #endregion Retry Once In Case Of SQL Deadlock
    }
    finally
    {
      DataAccessService.ClearParameters();
    }

    // Reached only after the INSERT succeeded, because a rethrown exception or the retry's return
    // leaves the method first.
    categoryTimelineEvent.SetIdentifier(identifier);

    #endregion Standard Insert Code
  }

  /// <summary>
  /// Updates an existing record in the database based on the member variable values of the supplied entity.
  /// </summary>
  /// <param name="categoryTimelineEvent">The CategoryTimelineEvent object that is to be updateded in the database.</param>
  internal virtual void Update(CategoryTimelineEvent categoryTimelineEvent)
  {
    // Public callers always get one deadlock retry.
    this.Update(categoryTimelineEvent, true);
  }

  /// <summary>
  /// Updates an existing record in the database based on the member variable values of the supplied entity.
  /// </summary>
  /// <param name="categoryTimelineEvent">The CategoryTimelineEvent object that is to be updateded in the database.</param>
  /// <param name="reTryOnSqlException">Indicates whether the operation should be retried once if a SQL deadlock occurs.</param>
  private void Update(CategoryTimelineEvent categoryTimelineEvent, bool reTryOnSqlException)
  {
    #region Standard Update Code

    this.ValidateEntity(categoryTimelineEvent, "categoryTimelineEvent");
    this.ValidateLoadSpan(categoryTimelineEvent.LoadSpan, "categoryTimelineEvent.LoadSpan");

    // Returns before any parameter is added when no base column is dirty, so no round trip is
    // made.
    if (!categoryTimelineEvent.LoadSpan.IsBaseDirty)
    {
      return;
    }

    StringBuilder updateStatement = new StringBuilder("UPDATE CATEGORY_TIMELINE_EVENTS SET ");

    try
    {
      if (categoryTimelineEvent.LoadSpan.CreatedDate.State == LoadSpanState.Dirty)
      {
        if (categoryTimelineEvent.CreatedDate == DateTime.MinValue)
        {
          DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, DBNull.Value);
        }
        else
        {
          DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, categoryTimelineEvent.CreatedDate);
        }

        updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.CreatedDate, " = @CreatedDate,");
      }

      if (categoryTimelineEvent.LoadSpan.Incident.State == LoadSpanState.Dirty)
      {
        if (categoryTimelineEvent.Incident.IsNew)
        {
          DataAccessService.AddParameter("@IncidentIdentifier", DataDefinitionsBase.IncidentIdentifierColumn, DBNull.Value);
        }
        else
        {
        DataAccessService.AddParameter("@IncidentIdentifier", DataDefinitionsBase.IncidentIdentifierColumn, categoryTimelineEvent.Incident.Identifier);
        }

        updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.IncidentIdentifier, " = @IncidentIdentifier,");
      }

      if (categoryTimelineEvent.LoadSpan.Category.State == LoadSpanState.Dirty)
      {
        if (categoryTimelineEvent.Category.IsNew)
        {
          DataAccessService.AddParameter("@CategoryIdentifier", DataDefinitionsBase.CategoryIdentifierColumn, DBNull.Value);
        }
        else
        {
        DataAccessService.AddParameter("@CategoryIdentifier", DataDefinitionsBase.CategoryIdentifierColumn, categoryTimelineEvent.Category.Identifier);
        }

        updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.CategoryIdentifier, " = @CategoryIdentifier,");
      }

      if (categoryTimelineEvent.LoadSpan.Problem.State == LoadSpanState.Dirty)
      {
        if (categoryTimelineEvent.Problem.IsNew)
        {
          DataAccessService.AddParameter("@ProblemIdentifier", DataDefinitionsBase.ProblemIdentifierColumn, DBNull.Value);
        }
        else
        {
        DataAccessService.AddParameter("@ProblemIdentifier", DataDefinitionsBase.ProblemIdentifierColumn, categoryTimelineEvent.Problem.Identifier);
        }

        updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.ProblemIdentifier, " = @ProblemIdentifier,");
      }

      if (categoryTimelineEvent.LoadSpan.Change.State == LoadSpanState.Dirty)
      {
        if (categoryTimelineEvent.Change.IsNew)
        {
          DataAccessService.AddParameter("@ChangeIdentifier", DataDefinitionsBase.ChangeIdentifierColumn, DBNull.Value);
        }
        else
        {
        DataAccessService.AddParameter("@ChangeIdentifier", DataDefinitionsBase.ChangeIdentifierColumn, categoryTimelineEvent.Change.Identifier);
        }

        updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.ChangeIdentifier, " = @ChangeIdentifier,");
      }

      // Drops the comma after the last assignment, leaving for example UPDATE
      // CATEGORY_TIMELINE_EVENTS SET [DT_CREATED] = @CreatedDate WHERE ID = @identifier.
      updateStatement.Remove(updateStatement.Length - 1, 1);
      updateStatement.Append(" WHERE ID = @identifier");
      // @identifier carries the entity's own key. It is added last, but named parameters do not
      // depend on order.
      DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, categoryTimelineEvent.Identifier);

      DataAccessService.Execute(CommandType.Text, updateStatement.ToString());
    }
    catch (SqlException sqlException)
    {
      #region Retry Once In Case Of SQL Deadlock

      if (reTryOnSqlException && sqlException.Number == 1205)
      {
        LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);
        DataAccessService.ClearParameters();
        // Without a return, control reaches the finally block after the nested call, which clears
        // the parameters again.
        this.Update(categoryTimelineEvent, false);
      }
      else
      {
        throw;
      }

      #endregion Retry Once In Case Of SQL Deadlock
    }
    finally
    {
      DataAccessService.ClearParameters();
    }

    #endregion Standard Update Code
  }

  #endregion Public Insert, Update, Delete Methods

  #region Protected/Internal Loading And Updating Methods

  /// <summary>
  /// Populates a CategoryTimelineEvent based on an existing CategoryTimelineEvent.
  /// </summary>
  /// <param name="categoryTimelineEvent">A CategoryTimelineEvent object whose Identifier is populated.</param>
  protected CategoryTimelineEvent Load(CategoryTimelineEventBase categoryTimelineEvent)
  {
    this.ValidateEntity(categoryTimelineEvent, "categoryTimelineEvent");

    EntityQuery query = new EntityQuery();

    // Qualified with the table name because joins from the query can bring in other tables that
    // also have an ID column.
    query.CustomWhereCondition = string.Format("{0}.{1} = @identifier", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

    try
    {
      // @identifier stays registered for the whole load, including its one retry, which does not
      // clear parameters. The finally block removes it afterwards.
      DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, categoryTimelineEvent.Identifier);

      return this.Load(categoryTimelineEvent, query);
    }
    finally
    {
      DataAccessService.ClearParameters();
    }
  }

  /// <summary>
  /// Populates a CategoryTimelineEvent based on query parameters.
  /// </summary>
  /// <param name="categoryTimelineEvent">A CategoryTimelineEvent object whose Identifier is populated.</param>
  /// <param name="entityQuery">A query that further refines what will be loaded.</param>
  protected CategoryTimelineEvent Load(CategoryTimelineEventBase categoryTimelineEvent, EntityQuery entityQuery)
  {
    return this.Load(categoryTimelineEvent, entityQuery, true);
  }

  /// <summary>
  /// Populates a CategoryTimelineEvent based on query parameters.
  /// </summary>
  /// <param name="categoryTimelineEvent">A CategoryTimelineEvent object whose Identifier is populated.</param>
  /// <param name="entityQuery">A query that further refines what will be loaded.</param>
  /// <param name="reTryOnSqlException">Indicates whether the operation should be retried once if a SQL deadlock occurs.</param>
  private CategoryTimelineEvent Load(CategoryTimelineEventBase categoryTimelineEvent, EntityQuery entityQuery, bool reTryOnSqlException)
  {
    this.ValidateEntity(categoryTimelineEvent, "categoryTimelineEvent");

    IDataReader reader = null;

    try
    {
      reader = this.GetReader(categoryTimelineEvent.LoadSpan, entityQuery);

      // A missing row throws EntryNotFoundException here, whereas the load span overload below
      // returns null.
      if (reader != null && reader.Read())
      {
        // The entity passed in must be a CategoryTimelineEvent. Any other
        // CategoryTimelineEventBase makes this cast throw InvalidCastException.
        return this.LoadFromReader((CategoryTimelineEvent)categoryTimelineEvent, reader);
      }
      else
      {
        // Thrown inside the try, but it is not a SqlException, so it bypasses the retry and only
        // the finally block runs.
        EntryNotFoundException entryNotFoundException = new EntryNotFoundException("No entry was found for the supplied Identifier.");
        entryNotFoundException.AdditionalInformation.Add("Identifier", categoryTimelineEvent.Identifier.ToString());
        throw entryNotFoundException;
      }
    }
    catch (SqlException sqlException)
    {
      #region Retry Once In Case Of SQL Deadlock

      if (reTryOnSqlException && sqlException.Number == 1205)
      {
        LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);
        // The first reader is closed before the retry opens its own, so it is not held open during
        // the second attempt. The finally block closes it again afterwards.
        if (reader != null)
        {
          reader.Close();
        }

        return this.Load(categoryTimelineEvent, entityQuery, false);
      }
      else
      {
        throw;
      }

      #endregion Retry Once In Case Of SQL Deadlock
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
  /// Returns the first CategoryTimelineEvent that matches the query parameters, or null if there is none.
  /// </summary>
  /// <param name="loadSpan">A CategoryTimelineEventLoadSpan that details what properties on the resulting CategoryTimelineEvent should be set and retrieved.</param>
  /// <param name="entityQuery">A query that further refines what will be loaded.</param>
  protected CategoryTimelineEvent Load(CategoryTimelineEventLoadSpan loadSpan, EntityQuery entityQuery)
  {
    return this.Load(loadSpan, entityQuery, true);
  }

  /// <summary>
  /// Returns the first CategoryTimelineEvent that matches the query parameters, or null if there is none.
  /// </summary>
  /// <param name="loadSpan">A CategoryTimelineEventLoadSpan that details what properties on the resulting CategoryTimelineEvent should be set and retrieved.</param>
  /// <param name="entityQuery">A query that further refines what will be loaded.</param>
  /// <param name="reTryOnSqlException">Indicates whether the operation should be retried once if a SQL deadlock occurs.</param>
  private CategoryTimelineEvent Load(CategoryTimelineEventLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
  {
    this.ValidateLoadSpan(loadSpan, "loadSpan");

    IDataReader reader = null;

    try
    {
      reader = this.GetReader(loadSpan, entityQuery);

      if (reader == null || !reader.Read())
      {
        return null;
      }

      // The identifier column is always in the select list, and a NULL would yield 0.
      int identifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0);
      return this.LoadFromReader(new CategoryTimelineEvent(identifier, loadSpan), reader);
    }
    catch (SqlException sqlException)
    {
      #region Retry Once In Case Of SQL Deadlock

      if (reTryOnSqlException && sqlException.Number == 1205)
      {
        LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);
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

      #endregion Retry Once In Case Of SQL Deadlock
    }
    finally
    {
      if (reader != null)
      {
        reader.Close();
      }
    }
  }

  #endregion Protected/Internal Loading And Updating Methods

  #region Protected/Internal Collection-Related Methods

  /// <summary>
  /// Populates a collection based on query parameters.
  /// </summary>
  /// <param name="loadSpan">A CategoryTimelineEventLoadSpan that details what properties on the resulting CategoryTimelineEvent should be set and retrieved.</param>
  /// <param name="entityQuery">A query that further refines what will be loaded.</param>
  protected virtual CategoryTimelineEventCollection LoadCollection(CategoryTimelineEventLoadSpan loadSpan, EntityQuery entityQuery)
  {
    // A null query falls back to 30 seconds.
    if (entityQuery != null)
    {
      return this.LoadCollection(loadSpan, entityQuery, entityQuery.SqlTimeout);
    }
    else
    {
      return this.LoadCollection(loadSpan, entityQuery, 30);
    }
  }

  /// <summary>
  /// Populates a collection based on query parameters.
  /// </summary>
  /// <param name="loadSpan">A CategoryTimelineEventLoadSpan that details what properties on the resulting CategoryTimelineEvent should be set and retrieved.</param>
  /// <param name="entityQuery">A query that further refines what will be loaded.</param>
  /// <param name="commandTimeout">The time in seconds to wait for the SQL command to execute.</param>
  protected virtual CategoryTimelineEventCollection LoadCollection(CategoryTimelineEventLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
  {
    return this.LoadCollection(loadSpan, entityQuery, commandTimeout, true);
  }

  /// <summary>
  /// Populates a collection based on query parameters.
  /// </summary>
  /// <param name="loadSpan">A CategoryTimelineEventLoadSpan that details what properties on the resulting CategoryTimelineEvent should be set and retrieved.</param>
  /// <param name="entityQuery">A query that further refines what will be loaded.</param>
  /// <param name="commandTimeout">The time in seconds to wait for the SQL command to execute.</param>
  /// <param name="reTryOnSqlException">Indicates whether the operation should be retried once if a SQL deadlock occurs.</param>
  private CategoryTimelineEventCollection LoadCollection(CategoryTimelineEventLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
  {
    this.ValidateLoadSpan(loadSpan, "loadSpan");

    IDataReader reader = null;
    CategoryTimelineEventCollection collection = new CategoryTimelineEventCollection();

    try
    {
      reader = this.GetReader(loadSpan, entityQuery, commandTimeout);

      // An empty result returns an empty collection, never null.
      if (reader != null && (reader.Read() == true))
      {
        // IsLoading is true only while reader rows are being added, and it is not touched for an
        // empty result.
        collection.IsLoading = true;
        CategoryTimelineEvent categoryTimelineEvent = null;

        do
        {
          categoryTimelineEvent = new CategoryTimelineEvent(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan);
          collection.Add(this.LoadFromReader(categoryTimelineEvent, reader));
        }
        while (reader.Read());

        collection.IsLoading = false;
      }

      return collection;
    }
    catch (SqlException sqlException)
    {
      #region Retry Once In Case Of SQL Deadlock

      if (reTryOnSqlException && sqlException.Number == 1205)
      {
        LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);
        if (reader != null)
        {
          reader.Close();
        }

        // The retry builds a new collection, so rows read before the deadlock are not added twice.
        return this.LoadCollection(loadSpan, entityQuery, commandTimeout, false);
      }
      else
      {
        throw;
      }

      #endregion Retry Once In Case Of SQL Deadlock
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
  /// Returns the number of CategoryTimelineEvent records in the database that match the query.
  /// </summary>
  /// <param name="entityQuery">A query that further refines what will be counted.</param>
  /// <returns>An integer where the value is the total number of CategoryTimelineEvent records that exist in the database.</returns>
  internal int GetCollectionCount(EntityQuery entityQuery)
  {
    if (entityQuery != null)
    {
      return this.GetCollectionCount(entityQuery, entityQuery.SqlTimeout);
    }
    else
    {
      return this.GetCollectionCount(entityQuery, 30);
    }
  }

  /// <summary>
  /// Returns the number of CategoryTimelineEvent records in the database that match the query.
  /// </summary>
  /// <param name="entityQuery">A query that further refines what will be counted.</param>
  /// <param name="commandTimeout">The time in seconds to wait for the SQL command to execute.</param>
  internal int GetCollectionCount(EntityQuery entityQuery, int commandTimeout)
  {
    return this.GetCollectionCount(entityQuery, commandTimeout, true);
  }

  /// <summary>
  /// Returns the number of CategoryTimelineEvent records in the database that match the query.
  /// </summary>
  /// <param name="entityQuery">A query that further refines what will be counted.</param>
  /// <param name="commandTimeout">The time in seconds to wait for the SQL command to execute.</param>
  /// <param name="reTryOnSqlException">Indicates whether the operation should be retried once if a SQL deadlock occurs.</param>
  private int GetCollectionCount(EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
  {
    StringBuilder selectStatement = new StringBuilder();

    // Produces for example SELECT COUNT(CATEGORY_TIMELINE_EVENTS.ID) FROM
    // CATEGORY_TIMELINE_EVENTS. The column is qualified because joined tables may also have an ID
    // column.
    selectStatement.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

    if (entityQuery != null)
    {
      // Uses the same join and where builders as GetSelectStatement so the count matches the
      // filtered rows. Paging and sorting are left out, which gives the total across all pages.
      selectStatement.Append(entityQuery.GetJoinStatement(new EntityQuery.AddJoinsForPropertyNameDelegate(DataDefinitionsBase.AddJoinsForPropertyName)));
      selectStatement.Append(entityQuery.GetResolvedWhereClause(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
    }

    try
    {
      // Any parameters the where clause needs must already be on DataAccessService, because this
      // method neither adds nor clears them.
      return (int)DataAccessService.ExecuteScalar(CommandType.Text, selectStatement.ToString(), commandTimeout);
    }
    catch (SqlException sqlException)
    {
      #region Retry Once In Case Of SQL Deadlock

      if (reTryOnSqlException && sqlException.Number == 1205)
      {
        LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);
        // No reader is open here, so the retry only runs the count again.
        return this.GetCollectionCount(entityQuery, commandTimeout, false);
      }
      else
      {
        throw;
      }

      #endregion Retry Once In Case Of SQL Deadlock
    }
  }

  #endregion Protected/Internal Collection-Related Methods

  #region IDataReader Generation Methods

  /// <summary>
  /// Returns an IDataReader that contains the records for a CategoryTimelineEvent.
  /// </summary>
  /// <param name="loadSpan">A CategoryTimelineEventLoadSpan that details what properties on the resulting CategoryTimelineEvent should be set and retrieved.</param>
  /// <param name="entityQuery">A query that further refines what will be loaded.</param>
  protected IDataReader GetReader(CategoryTimelineEventLoadSpan loadSpan, EntityQuery entityQuery)
  {
    // Always 30 seconds, because entityQuery.SqlTimeout is not consulted on this path, unlike
    // LoadCollection and GetCollectionCount.
    return this.GetReader(loadSpan, entityQuery, 30);
  }

  /// <summary>
  /// Returns an IDataReader that contains the records for a CategoryTimelineEvent.
  /// </summary>
  /// <param name="loadSpan">A CategoryTimelineEventLoadSpan that details what properties on the resulting CategoryTimelineEvent should be set and retrieved.</param>
  /// <param name="entityQuery">A query that further refines what will be loaded.</param>
  /// <param name="commandTimeout">The time in seconds to wait for the SQL command to execute.</param>
  protected IDataReader GetReader(CategoryTimelineEventLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
  {
    this.ValidateLoadSpan(loadSpan, "loadSpan");

    IDataReader reader = null;

    string query = this.GetSelectStatement(loadSpan, entityQuery);
    // The reader is returned open. The caller owns it and must close it, as every Load method here
    // does in its finally block.
    DataAccessService.Execute(CommandType.Text, query, out reader, commandTimeout);

    return reader;
  }

  /// <summary>
  /// Loads a CategoryTimelineEvent from an IDataReader object.
  /// </summary>
  /// <param name="categoryTimelineEvent">A CategoryTimelineEvent object.</param>
  /// <param name="reader">An IDataReader that contains the data to populate the CategoryTimelineEvent.</param>
  protected CategoryTimelineEvent LoadFromReader(CategoryTimelineEvent categoryTimelineEvent, IDataReader reader)
  {
    this.ValidateEntity(categoryTimelineEvent, "categoryTimelineEvent");

    // With LoadProperties false, only the identifier given at construction is present.
    if (categoryTimelineEvent.LoadSpan.LoadProperties)
    {
      categoryTimelineEvent.SetLoadingStatus(true);

      if (categoryTimelineEvent.LoadSpan.CreatedDate.Load)
      {
        // A dirty property is left untouched so an unsaved change survives a reload.
        // GetColumnsToSelect leaves the same column out of the query, so this test must stay in
        // step with it.
        if (categoryTimelineEvent.LoadSpan.CreatedDate.State != LoadSpanState.Dirty)
        {
          categoryTimelineEvent.CreatedDate = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.CreatedDate, DateTime.MinValue);
        }
      }

      #region Set Lazy-Loaded Properties

      // Shared by the four relation blocks, and each block assigns it before reading it.
      int lazyLoadIdentifier = 0;

      if (categoryTimelineEvent.LoadSpan.Incident.Load)
      {
        if (categoryTimelineEvent.LoadSpan.Incident.State != LoadSpanState.Dirty)
        {
          lazyLoadIdentifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.IncidentIdentifier, 0);
          
          // A positive key keeps the current related object when it already has that identifier,
          // and otherwise replaces it with new Incident(key). A key of 0 or NULL gives a new,
          // unsaved Incident, so the property is not left null after a load.
          if (lazyLoadIdentifier > 0)
          {
            if (lazyLoadIdentifier != categoryTimelineEvent.Incident.Identifier)
            {
              categoryTimelineEvent.Incident = new Incident(lazyLoadIdentifier);
            }
          }
          else
          {
            categoryTimelineEvent.Incident = new Incident();
          }
        }
      }

      if (categoryTimelineEvent.LoadSpan.Category.Load)
      {
        if (categoryTimelineEvent.LoadSpan.Category.State != LoadSpanState.Dirty)
        {
          lazyLoadIdentifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.CategoryIdentifier, 0);
          
          if (lazyLoadIdentifier > 0)
          {
            if (lazyLoadIdentifier != categoryTimelineEvent.Category.Identifier)
            {
              categoryTimelineEvent.Category = new Category(lazyLoadIdentifier);
            }
          }
          else
          {
            categoryTimelineEvent.Category = new Category();
          }
        }
      }

      if (categoryTimelineEvent.LoadSpan.Problem.Load)
      {
        if (categoryTimelineEvent.LoadSpan.Problem.State != LoadSpanState.Dirty)
        {
          lazyLoadIdentifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.ProblemIdentifier, 0);
          
          if (lazyLoadIdentifier > 0)
          {
            if (lazyLoadIdentifier != categoryTimelineEvent.Problem.Identifier)
            {
              categoryTimelineEvent.Problem = new Problem(lazyLoadIdentifier);
            }
          }
          else
          {
            categoryTimelineEvent.Problem = new Problem();
          }
        }
      }

      if (categoryTimelineEvent.LoadSpan.Change.Load)
      {
        if (categoryTimelineEvent.LoadSpan.Change.State != LoadSpanState.Dirty)
        {
          lazyLoadIdentifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.ChangeIdentifier, 0);
          
          if (lazyLoadIdentifier > 0)
          {
            if (lazyLoadIdentifier != categoryTimelineEvent.Change.Identifier)
            {
              categoryTimelineEvent.Change = new Change(lazyLoadIdentifier);
            }
          }
          else
          {
            categoryTimelineEvent.Change = new Change();
          }
        }
      }

      #endregion Set Lazy-Loaded Properties

      categoryTimelineEvent.SetLoadingStatus(false);
    }

    return categoryTimelineEvent;
  }

  #endregion IDataReader Generation Methods

  #region SQL Generation Methods

  /// <summary>
  /// Returns a SQL select statement that can be used to query for CategoryTimelineEvent records.
  /// </summary>
  /// <param name="loadSpan">A CategoryTimelineEventLoadSpan that details what properties on the resulting CategoryTimelineEvent should be set and retrieved.</param>
  /// <param name="entityQuery">A query that further refines what will be loaded.</param>
  protected string GetSelectStatement(CategoryTimelineEventLoadSpan loadSpan, EntityQuery entityQuery)
  {
    #region Initialize Values

    this.ValidateLoadSpan(loadSpan, "loadSpan");

    StringBuilder selectStatement = new StringBuilder("SELECT ");

    #region Add Select Columns

    string columnList = GetColumnsToSelect(loadSpan);
    selectStatement.Append(columnList);

    if (entityQuery != null && entityQuery.EnablePaging)
    {
      // Numbers every filtered row in sort order so the outer query can cut out a page by number.
      // With no sort expression, rows are numbered by identifier.
      selectStatement.Append(", ROW_NUMBER() OVER(ORDER BY ");

      if (string.IsNullOrEmpty(entityQuery.SortExpression))
      {
        selectStatement.Append(string.Format("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier));
      }
      else
      {
        // The sort expression passes through ResolvePropertyName, so it may name only supported
        // properties, or it throws NotSupportedException.
        selectStatement.Append(entityQuery.GetResolvedSortExpression(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
      }

      selectStatement.Append(") as RowNum");
    }

    #endregion Add Select Columns

    #region Add From Table

    selectStatement.AppendFormat(" FROM {0} ", DataDefinitionsBase.Table);

    #endregion Add From Table

    #region Add Joins And Where Clauses

    if (entityQuery != null)
    {
      selectStatement.Append(entityQuery.GetJoinStatement(new EntityQuery.AddJoinsForPropertyNameDelegate(DataDefinitionsBase.AddJoinsForPropertyName)));
      selectStatement.Append(entityQuery.GetResolvedWhereClause(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
    }

    #endregion Add Joins And Where Clauses

    #region Add Ordering

    // Skipped when paging because SQL Server rejects ORDER BY inside a derived table without TOP.
    // When paging, the sort is applied through ROW_NUMBER instead.
    if (entityQuery != null && !string.IsNullOrEmpty(entityQuery.SortExpression) && !entityQuery.EnablePaging)
    {
      selectStatement.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
    }

    #endregion Add Ordering

    #region Complete Paging Statement If Paging Is Enabled

    if (entityQuery != null && entityQuery.EnablePaging)
    {
      // The inner query becomes a derived table aliased with the table name itself. That keeps
      // names in columnList such as CATEGORY_TIMELINE_EVENTS.ID valid in the outer SELECT, and it
      // keeps RowNum out of the result.
      selectStatement.Insert(0, string.Format("SELECT {0} FROM (", columnList));
      // RowNum starts at 1 while StartRowIndex starts at 0. StartRowIndex 20 with MaximumRows 10
      // gives BETWEEN 21 AND 30, and MaximumRows 0 gives BETWEEN 21 AND 20, which returns no rows.
      selectStatement.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", DataDefinitionsBase.Table, (entityQuery.StartRowIndex + 1).ToString(), (entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
    }

    #endregion Complete Paging Statement If Paging Is Enabled

    #endregion Initialize Values

    return selectStatement.ToString();
  }

  /// <summary>
  /// Returns the columns to select for the specified load span.
  /// </summary>
  /// <param name="loadSpan">A CategoryTimelineEventLoadSpan that details what properties on the resulting CategoryTimelineEvent should be set and retrieved.</param>
  protected string GetColumnsToSelect(CategoryTimelineEventLoadSpan loadSpan)
  {
    StringBuilder columnList = new StringBuilder();

    #region Add Columns

    // The identifier is always selected first because every loader reads it. Every other column is
    // selected only when its property is loaded and not dirty, which are the same tests
    // LoadFromReader applies.
    columnList.AppendFormat("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

    if (loadSpan.CreatedDate.Load)
    {
      if (loadSpan.CreatedDate.State != LoadSpanState.Dirty)
      {
        columnList.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.CreatedDate);
      }
    }

    if (loadSpan.Incident.Load)
    {
      if (loadSpan.Incident.State != LoadSpanState.Dirty)
      {
        columnList.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.IncidentIdentifier);
      }
    }

    if (loadSpan.Category.Load)
    {
      if (loadSpan.Category.State != LoadSpanState.Dirty)
      {
        columnList.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.CategoryIdentifier);
      }
    }

    if (loadSpan.Problem.Load)
    {
      if (loadSpan.Problem.State != LoadSpanState.Dirty)
      {
        columnList.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ProblemIdentifier);
      }
    }

    if (loadSpan.Change.Load)
    {
      if (loadSpan.Change.State != LoadSpanState.Dirty)
      {
        columnList.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ChangeIdentifier);
      }
    }

    #endregion Add Columns

    return columnList.ToString();
  }

  /// <summary>
  /// Returns data definitions used for the CategoryTimelineEvent class and all child classes.
  /// </summary>
  internal class DataDefinitionsBase
  {
    #region Table And Column Info

    /// <summary>
    /// The ColumnInfo fields below repeat these column names as literals, so a rename must change
    /// both.
    /// </summary>
    public const string Table = "CATEGORY_TIMELINE_EVENTS";
    public const string Identifier = "ID";
    public const string CreatedDate = "DT_CREATED";
    public const string IncidentIdentifier = "ID_INCIDENT";
    public const string CategoryIdentifier = "ID_CATEGORY";
    public const string ProblemIdentifier = "ID_PROBLEM";
    public const string ChangeIdentifier = "ID_CHANGE";

    public static readonly ColumnInfo IdentifierColumn = new ColumnInfo("ID", ParameterType.Int32);
    /// <summary>
    /// 8 is the storage size in bytes of the SQL Server datetime type.
    /// </summary>
    public static readonly ColumnInfo CreatedDateColumn = new ColumnInfo("DT_CREATED", ParameterType.DateTime, 8);
    public static readonly ColumnInfo IncidentIdentifierColumn = new ColumnInfo("ID_INCIDENT", ParameterType.Int32);
    public static readonly ColumnInfo CategoryIdentifierColumn = new ColumnInfo("ID_CATEGORY", ParameterType.Int32);
    public static readonly ColumnInfo ProblemIdentifierColumn = new ColumnInfo("ID_PROBLEM", ParameterType.Int32);
    public static readonly ColumnInfo ChangeIdentifierColumn = new ColumnInfo("ID_CHANGE", ParameterType.Int32);

    #endregion Table And Column Info

    #region Helper Methods

    /// <summary>
    /// Turns a property path from a sort or where expression into a column reference. "Identifier
    /// DESC" becomes "CATEGORY_TIMELINE_EVENTS.ID DESC", and "Incident.X" is passed on as "X" to
    /// IncidentProviderBase with the alias INCIDENTS__ID_INCIDENT, which must match the alias
    /// AddJoinsForPropertyName gives the join.
    /// </summary>
    public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
    {
      if (string.IsNullOrEmpty(tableAlias))
      {
        tableAlias = Table;
      }
      
      string alias = tableAlias + ".";

      #region Resolve References To Other Entities

      if (valueContainingPropertyName.StartsWith("Incident."))
      {
        valueContainingPropertyName = valueContainingPropertyName.Replace("Incident.", string.Empty);
        return IncidentProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "INCIDENTS", IncidentIdentifier));
      }
      else if (valueContainingPropertyName.StartsWith("Category."))
      {
        valueContainingPropertyName = valueContainingPropertyName.Replace("Category.", string.Empty);
        return CategoryProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "CATEGORIES", CategoryIdentifier));
      }
      else if (valueContainingPropertyName.StartsWith("Problem."))
      {
        valueContainingPropertyName = valueContainingPropertyName.Replace("Problem.", string.Empty);
        return ProblemProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "PROBLEMS", ProblemIdentifier));
      }
      else if (valueContainingPropertyName.StartsWith("Change."))
      {
        valueContainingPropertyName = valueContainingPropertyName.Replace("Change.", string.Empty);
        return ChangeProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "CHANGES", ChangeIdentifier));
      }

      #endregion Resolve References To Other Entities
      #region Resolve References To Columns In The CategoryTimelineEvent Table

      else if (valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier "))
      {
        return valueContainingPropertyName.Replace("Identifier", alias + Identifier);
      }
      else if (valueContainingPropertyName.Equals("CreatedDate") || valueContainingPropertyName.StartsWith("CreatedDate "))
      {
        return valueContainingPropertyName.Replace("CreatedDate", alias + CreatedDate);
      }
      #endregion Resolve References To Columns In The CategoryTimelineEvent Table
      else
      {
        // Any name other than Identifier, CreatedDate or one of the four relation prefixes throws
        // NotSupportedException.
        throw new NotSupportedException(string.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
      }
    }

    /// <summary>
    /// Adds one join for each related table a property path reaches, then recurses for deeper
    /// paths. For "Incident.X" on the base table this adds " LEFT OUTER JOIN INCIDENTS AS
    /// INCIDENTS__ID_INCIDENT ON CATEGORY_TIMELINE_EVENTS.ID_INCIDENT = INCIDENTS__ID_INCIDENT.ID",
    /// or INNER when innerJoin is true.
    /// </summary>
    public static void AddJoinsForPropertyName(string valueContainingPropertyName, List<string> joins, bool innerJoin, string tableAlias)
    {
      string joinTableAlias = null;
      
      if (string.IsNullOrEmpty(tableAlias))
      {
        tableAlias = Table;
      }
      
      if (valueContainingPropertyName.StartsWith("Incident."))
      {        
        joinTableAlias = string.Format("{0}__{1}", "INCIDENTS", IncidentIdentifier);
        
        // A join is added only when no existing join mentions its alias, so several properties of
        // the same related record share one join.
        if (joins.TrueForAll(value => !value.Contains(joinTableAlias)))
        {
          joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", "INCIDENTS", joinTableAlias, tableAlias, IncidentIdentifier, Identifier));
        }
        
        valueContainingPropertyName = valueContainingPropertyName.Replace("Incident.", string.Empty);
        // The rest of the path goes to the related provider with the join alias as its table, so a
        // nested path joins from that alias.
        IncidentProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
      }

      if (valueContainingPropertyName.StartsWith("Category."))
      {        
        joinTableAlias = string.Format("{0}__{1}", "CATEGORIES", CategoryIdentifier);
        
        if (joins.TrueForAll(value => !value.Contains(joinTableAlias)))
        {
          joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", "CATEGORIES", joinTableAlias, tableAlias, CategoryIdentifier, Identifier));
        }
        
        valueContainingPropertyName = valueContainingPropertyName.Replace("Category.", string.Empty);
        CategoryProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
      }

      if (valueContainingPropertyName.StartsWith("Problem."))
      {        
        joinTableAlias = string.Format("{0}__{1}", "PROBLEMS", ProblemIdentifier);
        
        if (joins.TrueForAll(value => !value.Contains(joinTableAlias)))
        {
          joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", "PROBLEMS", joinTableAlias, tableAlias, ProblemIdentifier, Identifier));
        }
        
        valueContainingPropertyName = valueContainingPropertyName.Replace("Problem.", string.Empty);
        ProblemProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
      }

      if (valueContainingPropertyName.StartsWith("Change."))
      {        
        joinTableAlias = string.Format("{0}__{1}", "CHANGES", ChangeIdentifier);
        
        if (joins.TrueForAll(value => !value.Contains(joinTableAlias)))
        {
          joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", "CHANGES", joinTableAlias, tableAlias, ChangeIdentifier, Identifier));
        }
        
        valueContainingPropertyName = valueContainingPropertyName.Replace("Change.", string.Empty);
        ChangeProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
      }
    }

    #endregion Helper Methods
  }

  #endregion SQL Generation Methods
}
}
