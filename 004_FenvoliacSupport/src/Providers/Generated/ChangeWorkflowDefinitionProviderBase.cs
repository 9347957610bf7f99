#region

using System;
using System.Data;
using System.Text;
using Fenvolia.Data.Access;
using Fenvolia.Exceptions;
using Fenvolia.LoggingManagement;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;

#endregion

namespace Fenvolia.cSupport.Providers.Generated
{
	/// <summary>
	/// Shared data access for CHANGE_WORKFLOW_DEFINITIONS. Every statement uses the
	/// DataAccessService parameter list, so each path clears it when done. Reads, inserts, updates
	/// and counts run once more when SQL Server reports error 1205 (deadlock victim); a second
	/// failure is rethrown.
	/// </summary>
	internal abstract class ChangeWorkflowDefinitionProviderBase : ProviderBase
  {
    #region Data Definitions

    internal class DataDefinitionsBase
    {
      #region Tables/Columns

      public const string Table = "CHANGE_WORKFLOW_DEFINITIONS";

      public const string Identifier = "ID";
      public const string Workflow = "WORKFLOW";

      public static readonly ColumnInfo IdentifierColumn = new ColumnInfo(Identifier, ParameterType.Int);
      public static readonly ColumnInfo WorkflowColumn = new ColumnInfo(Workflow, ParameterType.Xml);

      #endregion

      #region Property Name Resolver

      /// <summary>
      /// Maps a property name at the start of a sort or where fragment to its qualified column.
      /// With no alias, "Identifier DESC" becomes "CHANGE_WORKFLOW_DEFINITIONS.ID DESC". Replace
      /// rewrites every occurrence in the value, not just the first. Any other name, such as
      /// "Name", throws NotSupportedException.
      /// </summary>
      public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
      {
        // A null or empty alias falls back to the table name, which is also the alias of the
        // derived table in paged selects.
        if(string.IsNullOrEmpty(tableAlias))
        {
          tableAlias = Table;
        }

        string aliasPrefix = tableAlias + ".";

        if(valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier "))
        {
          return valueContainingPropertyName.Replace("Identifier", aliasPrefix + Identifier);
        }

        if(valueContainingPropertyName.Equals("Workflow") || valueContainingPropertyName.StartsWith("Workflow "))
        {
          return valueContainingPropertyName.Replace("Workflow", aliasPrefix + Workflow);
        }

        throw new NotSupportedException(string.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
      }

      #endregion
    }

    #endregion

    #region Generated

    #region Get

    /// <summary>
    /// Gets an entity, based on the primary key, with dependents.
    /// </summary>
    /// <param name="loadSpan">Determines what data gets loaded.</param>
    /// <param name="identifier">The unique id for the entity.</param>
    internal virtual ChangeWorkflowDefinition Get(Int32 identifier, ChangeWorkflowDefinitionLoadSpan loadSpan)
    {
      // When no row has this id, Load throws EntryNotFoundException rather than returning null.
      this.ValidateIdentifier(identifier);
      this.ValidateLoadSpan(loadSpan, "loadSpan");

      ChangeWorkflowDefinition changeWorkflowDefinition = new ChangeWorkflowDefinition(identifier, loadSpan);
      return this.Load(changeWorkflowDefinition);
    }

    internal virtual void Fill(ChangeWorkflowDefinitionBase changeWorkflowDefinition)
    {
      this.Load(changeWorkflowDefinition);
    }

    #endregion

    #region Insert

    /// <summary>
    ///   Inserts new ChangeWorkflowDefinition
    /// </summary>
    /// <param name="changeWorkflowDefinition">Item object to be saved to database.</param>
    internal virtual void Insert(ChangeWorkflowDefinition changeWorkflowDefinition)
    {
      this.Insert(changeWorkflowDefinition, true);
    }

    /// <summary>
    /// reTryOnSqlException is true only on the first attempt. The recursive call passes false, so a
    /// second deadlock is rethrown.
    /// </summary>
    private void Insert(ChangeWorkflowDefinition changeWorkflowDefinition, bool reTryOnSqlException)
    {
      this.ValidateEntity(changeWorkflowDefinition, "changeWorkflowDefinition", false);
      this.ValidateLoadSpan(changeWorkflowDefinition.LoadSpan, "changeWorkflowDefinition.LoadSpan");

      int identifier = 0;

      try
      {
        #region Build sql string and selective parameter list

        StringBuilder sql = new StringBuilder("INSERT INTO CHANGE_WORKFLOW_DEFINITIONS");

        // When nothing is dirty, no column list is built and the row is created with DEFAULT
        // VALUES.
        if (changeWorkflowDefinition.LoadSpan.IsDirty)
        {
          // build the bulk of the sql string
          sql.Append(" (");

          // build the values clause for the sql string
          StringBuilder valuesClause = new StringBuilder(" VALUES (");

          // Only a Dirty Workflow is written. A null value is sent as DBNull so the column stores
          // NULL.
          if (changeWorkflowDefinition.LoadSpan.Workflow.State == LoadSpanState.Dirty)
          {
            // add the parameter
            if (changeWorkflowDefinition.Workflow == null)
            {
              this.DataAccessService.AddParameter("@Workflow", DataDefinitionsBase.WorkflowColumn, DBNull.Value);
            }
            else
            {
              this.DataAccessService.AddParameter("@Workflow", DataDefinitionsBase.WorkflowColumn, changeWorkflowDefinition.Workflow);
            }

            // add the clause
            sql.AppendFormat("[{0}],", DataDefinitionsBase.Workflow);
            valuesClause.Append("@Workflow,");
          }

          // trim last comma from combo end of query and put them together
          sql.Remove(sql.Length - 1, 1);
          // Each column adds a trailing comma to both lists, and one comma is stripped from each
          // before closing. With only Workflow dirty this gives INSERT INTO
          // CHANGE_WORKFLOW_DEFINITIONS ([WORKFLOW]) VALUES (@Workflow).
          valuesClause.Remove(valuesClause.Length - 1, 1);

          // close the sql
          valuesClause.Append(")");
          sql.Append(")");

          // put the values at the end of the query
          sql.Append(valuesClause.ToString());
        }
        else
        {
          sql.Append(" DEFAULT VALUES");
        }

        // ...and append a set statement to return the scope_identity. This saves us from having to query it later.
        this.DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Int, 4);
        // SCOPE_IDENTITY returns the identity created by this insert in the current scope, so
        // identities created by triggers do not replace it. The output parameter is read only
        // after Execute.
        sql.Append(" SET @identifier = SCOPE_IDENTITY()");

        #endregion

        // execute the sql
        this.DataAccessService.Execute(CommandType.Text, sql.ToString());

        // get the identifier
        this.DataAccessService.GetParameterValue("@identifier", out identifier);
      }
      catch (System.Data.SqlClient.SqlException sqlException)
      {
        // Parameters are cleared before the retry because the recursive call adds them again from
        // scratch.
        if (reTryOnSqlException == true && sqlException.Number == 1205)
        {
          // Reade the custom error message
          string logMessage = string.Format("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}", Environment.NewLine, Fenvolia.Exceptions.ExceptionManager.BuildMessage(sqlException));

          // log the error
          LoggingManager.Publish(logMessage, LogEntryLevel.Warning);

          // clear parameters
          this.DataAccessService.ClearParameters();

          // try to insert again, but do not re-try
          this.Insert(changeWorkflowDefinition, false);
          return;
        }
        else
        {
          // rethrow the exception
          throw;
        }
      }
      finally
      {
        this.DataAccessService.ClearParameters();
      }

      // now set the identifier
      changeWorkflowDefinition.SetIdentifier(identifier);
    }

    #endregion

    #region Update

    /// <summary>
    ///   Updates an existing ChangeWorkflowDefinition
    /// </summary>
    /// <param name="changeWorkflowDefinition">Item object to be saved to database.</param>
    internal virtual void Update(ChangeWorkflowDefinition changeWorkflowDefinition)
    {
      this.Update(changeWorkflowDefinition, true);
    }

    private void Update(ChangeWorkflowDefinition changeWorkflowDefinition, bool reTryOnSqlException)
    {
      this.ValidateEntity(changeWorkflowDefinition, "changeWorkflowDefinition");
      this.ValidateLoadSpan(changeWorkflowDefinition.LoadSpan, "changeWorkflowDefinition.LoadSpan");

      // if the base load span is not dirty, then no properties have changed. No need to update.
      if (((Entities.LoadSpans.Generated.ChangeWorkflowDefinitionLoadSpanBase)changeWorkflowDefinition.LoadSpan).IsBaseDirty == false)
      {
        // IsBaseDirty false means no column changed, so nothing is sent to the database.
        return;
      }

      // initialize the sql statement
      StringBuilder sql = new StringBuilder("UPDATE CHANGE_WORKFLOW_DEFINITIONS SET ");

      try
      {
        #region Add the parameter list

        if (changeWorkflowDefinition.LoadSpan.Workflow.State == LoadSpanState.Dirty)
        {
          this.DataAccessService.AddParameter("@Workflow", DataDefinitionsBase.WorkflowColumn, changeWorkflowDefinition.Workflow);
          sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.Workflow, " = @Workflow,");
        }

        // trim last comma from combo end of query and put them together
        sql.Remove(sql.Length - 1, 1);
        // The WHERE clause is appended after the trim, so the comma removal affects only the SET
        // list.
        sql.Append(" WHERE " + DataDefinitionsBase.Identifier + " = @identifier");
        this.DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, changeWorkflowDefinition.Identifier);

        #endregion
          #region Execute SQL Statement

        this.DataAccessService.Execute(CommandType.Text, sql.ToString());

        #endregion
          #region Retry

      }
      catch (System.Data.SqlClient.SqlException sqlException)
      {
        // Same single retry as Insert. Parameters are cleared first because the recursive call
        // rebuilds them.
        if (reTryOnSqlException == true && sqlException.Number == 1205)
        {
          // Reade the custom error message
          string logMessage = string.Format("A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}", Environment.NewLine, Fenvolia.Exceptions.ExceptionManager.BuildMessage(sqlException));

          // log the error
          LoggingManager.Publish(logMessage, LogEntryLevel.Warning);

          // clear parameters
          this.DataAccessService.ClearParameters();

          // try to update again, but do not re-try
          this.Update(changeWorkflowDefinition, false);
        }
        else
        {
          // rethrow the exception
          throw;
        }
      }

      #endregion
      finally
      {
        this.DataAccessService.ClearParameters();
      }
    }

    #endregion

    #region Load

    /// <summary>
    /// Sets properties for the supplied ChangeWorkflowDefinition
    /// </summary>
    /// <param name="changeWorkflowDefinition">Item to set properties for.</param>
    protected ChangeWorkflowDefinition Load(ChangeWorkflowDefinitionBase changeWorkflowDefinition)
    {
      this.ValidateEntity(changeWorkflowDefinition, "changeWorkflowDefinition");

      EntityQuery entityQuery = new EntityQuery();
      // The condition refers to @identifier, so the parameter is added before the reader runs. It
      // is cleared only after Load has read the row.
      entityQuery.CustomWhereCondition = string.Format("{0}.{1} = @identifier", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

      try
      {
        this.DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, changeWorkflowDefinition.Identifier);
        return this.Load(changeWorkflowDefinition, entityQuery);
      }
      finally
      {
        this.DataAccessService.ClearParameters();
      }
    }

    /// <summary>
    /// Sets properties for the supplied ChangeWorkflowDefinition
    /// </summary>
    /// <param name="changeWorkflowDefinition">Item to set properties for.</param>
    /// <param name="entityQuery">Allows for sorting and more complex where conditions.</param>
    protected ChangeWorkflowDefinition Load(ChangeWorkflowDefinitionBase changeWorkflowDefinition, EntityQuery entityQuery)
    {
      return this.Load(changeWorkflowDefinition, entityQuery, true);
    }

    /// <summary>
    /// Fills the supplied entity. A missing row throws EntryNotFoundException, unlike the load span
    /// overload, which returns null.
    /// </summary>
    private ChangeWorkflowDefinition Load(ChangeWorkflowDefinitionBase changeWorkflowDefinition, EntityQuery entityQuery, bool reTryOnSqlException)
    {
      this.ValidateEntity(changeWorkflowDefinition, "changeWorkflowDefinition");

      IDataReader reader = null;

      try
      {
        reader = this.GetReader(changeWorkflowDefinition.LoadSpan, entityQuery);

        if (reader != null && reader.Read())
        {
          return this.LoadFromReader((ChangeWorkflowDefinition)changeWorkflowDefinition, reader);
        }
        
        // If we got this far then yell at the developer
        EntryNotFoundException ex = new EntryNotFoundException("No entry was found for the supplied Identifier.");
        ex.AdditionalInformation.Add("Identifier", changeWorkflowDefinition.Identifier.ToString());
        throw ex;
      }
      catch (System.Data.SqlClient.SqlException sqlException)
      {
        if (reTryOnSqlException == true && sqlException.Number == 1205)
        {
          // Reade the custom error message
          string logMessage = string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, Fenvolia.Exceptions.ExceptionManager.BuildMessage(sqlException));

          // log the error
          LoggingManager.Publish(logMessage, LogEntryLevel.Warning);

          // The reader is closed before retrying so the retry opens a fresh one. The finally block
          // closes it again whenever it is non-null.
          if (reader != null)
          {
						reader.Close();
          }

          // try to select again, but do not re-try
          return this.Load(changeWorkflowDefinition, entityQuery, false);
        }
        
        // rethrow the exception
        throw;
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
    /// Gets the first ChangeWorkflowDefinition matching the query, or null if none is found.
    /// </summary>
    /// <param name="loadSpan">Determines what data gets loaded.</param>
    /// <param name="entityQuery">Allows for sorting and more complex where conditions.</param>
    protected ChangeWorkflowDefinition Load(ChangeWorkflowDefinitionLoadSpan loadSpan, EntityQuery entityQuery)
    {
      return this.Load(loadSpan, entityQuery, true);
    }

    /// <summary>
    /// Builds a new entity from the first row, using the ID read from the reader. Returns null when
    /// nothing matches; extra rows are ignored.
    /// </summary>
    private ChangeWorkflowDefinition Load(ChangeWorkflowDefinitionLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
    {
      this.ValidateLoadSpan(loadSpan, "loadSpan");

      IDataReader reader = null;

      try
      {
        reader = this.GetReader(loadSpan, entityQuery);

        if (reader != null && reader.Read())
        {
          ChangeWorkflowDefinition changeWorkflowDefinition = new ChangeWorkflowDefinition(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan);
          return this.LoadFromReader(changeWorkflowDefinition, reader);
        }

        return null;
      }
      catch (System.Data.SqlClient.SqlException sqlException)
      {
        if (reTryOnSqlException == true && sqlException.Number == 1205)
        {
          // Reade the custom error message
          string logMessage = string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, Fenvolia.Exceptions.ExceptionManager.BuildMessage(sqlException));

          // log the error
          LoggingManager.Publish(logMessage, LogEntryLevel.Warning);

          if (reader != null)
          {
            reader.Close();
          }

          // try to select again, but do not re-try
          return this.Load(loadSpan, entityQuery, false);
        }

        // rethrow the exception
        throw;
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

    #region Load Collection

    /// <summary>
    /// Gets a <see cref="ChangeWorkflowDefinitionCollection"/>.
    /// </summary>
    /// <param name="loadSpan">Determines what data gets loaded.</param>
    /// <param name="entityQuery">Allows for sorting and more complex where conditions. Can be null.</param>
    /// <remarks>
    /// The state of the load Span properties for the returned entities will all be clean. The state of 
    /// the load span itself for entity will be dirty.
    /// </remarks>
    protected virtual ChangeWorkflowDefinitionCollection LoadCollection(ChangeWorkflowDefinitionLoadSpan loadSpan, EntityQuery entityQuery)
    {
      // Get the sql timeout from the property - if the entityQuery is null, a default value will be returned
      if (entityQuery != null)
      {
        return this.LoadCollection(loadSpan, entityQuery, entityQuery.SqlTimeout);
      }
      else
      {
        // A null query has no SqlTimeout, so 30 seconds is used.
        return this.LoadCollection(loadSpan, entityQuery, 30);
      }
    }

    /// <summary>
    /// Gets a <see cref="ChangeWorkflowDefinitionCollection"/>.
    /// </summary>
    /// <param name="loadSpan">Determines what data gets loaded.</param>
    /// <param name="entityQuery">Allows for sorting and more complex where conditions. Can be null.</param>
    /// <param name="commandTimeout">The wait time (in seconds) before terminating the attempt to execute a command and generating an error. Often set to -1 when you want to wait indefinitely. For example, database restore do not time out.</param>
    /// <remarks>
    /// The state of the load Span properties for the returned entities will all be clean. The state of 
    /// the load span itself for entity will be dirty.
    /// </remarks>
    protected virtual ChangeWorkflowDefinitionCollection LoadCollection(ChangeWorkflowDefinitionLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
    {
      return this.LoadCollection(loadSpan, entityQuery, commandTimeout, true);
    }

    /// <summary>
    /// Returns an empty collection, never null, when no row matches.
    /// </summary>
    private ChangeWorkflowDefinitionCollection LoadCollection(ChangeWorkflowDefinitionLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
    {
      this.ValidateLoadSpan(loadSpan, "loadSpan");

      IDataReader reader = null;
      ChangeWorkflowDefinitionCollection collection = new ChangeWorkflowDefinitionCollection();

      try
      {
        reader = this.GetReader(loadSpan, entityQuery, commandTimeout);

        if(reader != null && reader.Read())
        {
          // IsLoading is set only while the rows are being added.
          collection.IsLoading = true;
          ChangeWorkflowDefinition changeWorkflowDefinition = null;

          do
          {
            // Each row gets its own entity sharing the same load span, built from that row's ID.
            changeWorkflowDefinition = new ChangeWorkflowDefinition(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan);

            collection.Add(this.LoadFromReader(changeWorkflowDefinition, reader));
          }
          while(reader.Read());

          collection.IsLoading = false;
        }

        return collection;
      }
      catch (System.Data.SqlClient.SqlException sqlException)
      {
        if (reTryOnSqlException == true && sqlException.Number == 1205)
        {
          // Reade the custom error message
          string logMessage = string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, Fenvolia.Exceptions.ExceptionManager.BuildMessage(sqlException));

          // log the error
          LoggingManager.Publish(logMessage, LogEntryLevel.Warning);

          if (reader != null)
          {
						reader.Close();
          }

          // try to select again, but do not re-try
          return this.LoadCollection(loadSpan, entityQuery, commandTimeout, false);
        }
        
        // rethrow the exception
        throw;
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

    #region Get Collection Count

    /// <summary>
    /// Gets the count of ChangeWorkflowDefinition items
    /// </summary>
    /// <param name="entityQuery">Allows for sorting and more complex where conditions.  Can be null.</param>
    internal int GetCollectionCount(EntityQuery entityQuery)
    {
      // Get the sql timeout from the property - if the entityQuery is null, a default value will be returned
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
    /// Gets the count of ChangeWorkflowDefinition items
    /// </summary>
    /// <param name="entityQuery">Allows for sorting and more complex where conditions.  Can be null.</param>
    /// <param name="commandTimeout">The wait time (in seconds) before terminating the attempt to execute a command and generating an error. Often set to -1 when you want to wait indefinitely. For example, database restore do not time out.</param>
    internal int GetCollectionCount(EntityQuery entityQuery, int commandTimeout)
    {
      return this.GetCollectionCount(entityQuery, commandTimeout, true);
    }

    /// <summary>
    /// Only joins and the where clause are applied. Sort and paging are ignored, so this gives the
    /// full match count for a pager.
    /// </summary>
    private int GetCollectionCount(EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
    {
      StringBuilder sql = new StringBuilder();

      // Just select the identifier column - since it cannot be null, we can count it for the total count.
      sql.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

      if (entityQuery != null)
      {
        sql.Append(entityQuery.GetJoinStatement(null));
        sql.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
      }

      try
      {
        // COUNT returns an int, so the scalar is cast directly.
        return (int)this.DataAccessService.ExecuteScalar(CommandType.Text, sql.ToString(), commandTimeout);
      }
      catch (System.Data.SqlClient.SqlException sqlException)
      {
        // There is no reader to close here, so the retry just reissues the count.
        if (reTryOnSqlException == true && sqlException.Number == 1205)
        {
          // Reade the custom error message
          string logMessage = string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, Fenvolia.Exceptions.ExceptionManager.BuildMessage(sqlException));

          // log the error
          LoggingManager.Publish(logMessage, LogEntryLevel.Warning);

          // try to select again, but do not re-try
          return this.GetCollectionCount(entityQuery, commandTimeout, false);
        }
        
        // rethrow the exception
        throw;
      }
    }

    #endregion

    #region Get Reader

    /// <summary>
    /// Gets a data reader, based on the <see cref="ChangeWorkflowDefinitionLoadSpan"/> supplied.
    /// </summary>
    /// <param name="loadSpan">Determines what data gets loaded.</param>
    /// <param name="entityQuery">Allows for sorting and more complex where conditions.</param>
    protected IDataReader GetReader(ChangeWorkflowDefinitionLoadSpan loadSpan, EntityQuery entityQuery)
    {
      // Get the reader - Default the timeout to 30 seconds
      return this.GetReader(loadSpan, entityQuery, 30);
    }

    /// <summary>
    /// Gets a data reader, based on the <see cref="ChangeWorkflowDefinitionLoadSpan"/> supplied.
    /// </summary>
    /// <param name="loadSpan">Determines what data gets loaded.</param>
    /// <param name="entityQuery">Allows for sorting and more complex where conditions.  Can be null.</param>
    /// <param name="commandTimeout">The wait time (in seconds) before terminating the attempt to execute a command and generating an error. Often set to -1 when you want to wait indefinitely. For example, database restore do not time out.</param>
    protected IDataReader GetReader(ChangeWorkflowDefinitionLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
    {
      this.ValidateLoadSpan(loadSpan, "loadSpan");

      // initialize the reader
      IDataReader reader = null;

      // Get the sql for the Load Span
      string query = GetSelectStatement(loadSpan, entityQuery);

      // Give the sql query to the service and get a reader
      this.DataAccessService.Execute(CommandType.Text, query, out reader, commandTimeout);
      // The caller owns the returned reader and must close it; the Load methods do this in
      // finally.
      return reader;
    }

    #endregion

    #region Load From Reader

    /// <summary>
    /// Loads an entity from a <see cref="IDataReader"/>
    /// </summary>
    protected ChangeWorkflowDefinition LoadFromReader(ChangeWorkflowDefinition changeWorkflowDefinition, IDataReader reader)
    {
      this.ValidateEntity(changeWorkflowDefinition, "changeWorkflowDefinition");

      // Load the properties if a Load Span is supplied
      if (changeWorkflowDefinition.LoadSpan.LoadProperties == true)
      {
        changeWorkflowDefinition.SetLoadingStatus(true);

        // A Dirty Workflow is not overwritten, so unsaved edits survive a reload. This condition
        // must match GetColumnsToSelect so the column is read only when it was selected.
        if (changeWorkflowDefinition.LoadSpan.Workflow.Load == true && changeWorkflowDefinition.LoadSpan.Workflow.State != LoadSpanState.Dirty)
        {
          // string.Empty is passed as the fallback value for the column.
          changeWorkflowDefinition.Workflow = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Workflow, string.Empty);
        }

        changeWorkflowDefinition.SetLoadingStatus(false);
      }

      return changeWorkflowDefinition;
    }

    #endregion

    #region Select Statement

    /// <summary>
    /// Gets a sql string, based on the <see cref="ChangeWorkflowDefinitionLoadSpan"/> supplied.
    /// </summary>
    /// <param name="loadSpan">Determines what data gets loaded.</param>
    /// <param name="entityQuery">Allows for sorting and more complex where conditions.  Can be null.</param>
    protected string GetSelectStatement(ChangeWorkflowDefinitionLoadSpan loadSpan, EntityQuery entityQuery)
    {
      this.ValidateLoadSpan(loadSpan, "loadSpan");

      // Append content to this string later
      StringBuilder sql = new StringBuilder("SELECT ");

      // Build the columns that are going to be selected
      string columns = GetColumnsToSelect(loadSpan);

      // Append the columns
      sql.Append(columns);

      // If EnablePaging is enabled, then we will have to select the RowNum which gives us how many rows are being returned
      if (entityQuery != null && entityQuery.EnablePaging == true)
      {
        // ROW_NUMBER numbers rows from 1 in sort order; the outer paged query filters on it.
        sql.Append(", ROW_NUMBER() OVER(ORDER BY ");

        // Append the sort expresion
        if (string.IsNullOrEmpty(entityQuery.SortExpression) == true)
        {
          // Without a sort expression, rows are numbered by ID.
          sql.Append(string.Format("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier));
        }
        else
        {
          sql.Append(entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
        }
        
        sql.Append(") as RowNum");
      }

      // Append the name of the table
      sql.AppendFormat(" FROM {0} ", DataDefinitionsBase.Table);

      // Get the join statment and where clause from the entity query - it will be null if an entity query was not supplied
      if(entityQuery != null)
      {
        // Append the joins that are needed
        sql.Append(entityQuery.GetJoinStatement(null));

        // Append the where clause
        sql.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
      }

      // If paging is not enabled, order by the sort expression
      if (entityQuery != null && string.IsNullOrEmpty(entityQuery.SortExpression) == false && entityQuery.EnablePaging == false)
      {
        // Add the sort expresion that is in the query
        sql.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
      }

      // Limit the rows returned based on paging if enabled
      if (entityQuery != null && entityQuery.EnablePaging == true)
      {
        // The query is wrapped as a derived table aliased with the table name, so the
        // table-qualified columns in the outer select still resolve.
        sql.Insert(0, string.Format("SELECT {0} FROM (", columns));
        // StartRowIndex is 0-based and RowNum is 1-based. StartRowIndex 20 with MaximumRows 10
        // gives BETWEEN 21 AND 30.
        sql.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", DataDefinitionsBase.Table, (entityQuery.StartRowIndex + 1).ToString(), (entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
      }

      // Return the full sql
      return sql.ToString();
    }

    /// <summary>
    /// Gets a string for columns to select based on the supplied Load Span.
    /// </summary>
    protected string GetColumnsToSelect(ChangeWorkflowDefinitionLoadSpan loadSpan)
    {
      // Append content to this string later
      StringBuilder columns = new StringBuilder();

      // add the primary key - it won't be null
      columns.AppendFormat("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

      // ID is always selected because every entity is constructed from it. Workflow follows the
      // same condition as LoadFromReader.
      if (loadSpan.Workflow.Load == true && loadSpan.Workflow.State != LoadSpanState.Dirty)
      {
        // Enity columns can be null, so they need to be handled in a special way.
        columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Workflow);
      }

      return columns.ToString();
    }

    #endregion

    #endregion
  }
}
