namespace Fenvolia.cSupport.Providers.Generated
{
  using System;
  using System.Text;
  using System.Collections.Generic;
  using System.Data;
  using System.Data.SqlClient;
  using Fenvolia.Data.Access;
  using Fenvolia.Exceptions;
  using Fenvolia.LoggingManagement;
  using Fenvolia.cSupport.Entities;
  using Fenvolia.cSupport.Entities.Collections;
  using Fenvolia.cSupport.Entities.LoadSpans;
  using Fenvolia.cSupport.Entities.Generated;
  
  /// <summary>
  /// Provides a base class for all <see cref="ChangeScheduleRelationshipProvider"/> and related implemetations to inherit from. (Inheriting from
  /// this base class allows for the consistant generation of database access methods while maintaining those methods close to the data access code
  /// and allow for complete extensibility and/or customization for any inheriting.)
  /// </summary>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("Fenvolia.cEditor", "9.3.2.24")]
  internal abstract class ChangeScheduleRelationshipProviderBase : ProviderBase
  {
    /// <summary>
    /// Retrieves an existing <see cref="ChangeScheduleRelationship"/> with the 
    /// given <paramref name="identifier"/> from the data source.
    /// </summary>
    /// <param name="identifier">The <see cref="IEntity.Identifier"/> of the object to be returned.</param>
    /// <param name="loadSpan">The <see cref="ChangeScheduleRelationshipLoadSpan"/> that defines 
    /// the child objects that should also be returned in the query.</param>
    /// <returns>The <see cref="ChangeScheduleRelationship"/> with the given <see cref="IEntity.Identifier"/>.</returns>
    internal virtual Fenvolia.cSupport.Entities.ChangeScheduleRelationship Get(int identifier, ChangeScheduleRelationshipLoadSpan loadSpan)
    {
      ValidateIdentifier(identifier);
      ValidateLoadSpan(loadSpan, "loadSpan");
      ChangeScheduleRelationship changeScheduleRelationship = new Fenvolia.cSupport.Entities.ChangeScheduleRelationship(identifier, loadSpan);
      return Load(changeScheduleRelationship);
    }

    /// <summary>
    /// Fills an existing <see cref="ChangeScheduleRelationship"/> with values retrieved from the DataBase.
    /// </summary>
    /// <param name="changeScheduleRelationship">The <see cref="ChangeScheduleRelationship"/> to be filled.</param>
    internal virtual void Fill(ChangeScheduleRelationshipBase changeScheduleRelationship)
    {
      Load(changeScheduleRelationship);
    }

    /// <summary>
    /// Inserts a new <see cref="ChangeScheduleRelationship"/> into the data source.
    /// </summary>
    /// <param name="changeScheduleRelationship">The <see cref="ChangeScheduleRelationship"/> to be inserted.</param>
    internal virtual void Insert(Fenvolia.cSupport.Entities.ChangeScheduleRelationship changeScheduleRelationship)
    {
      Insert(changeScheduleRelationship, true);
    }

    /// <summary>
		/// Inserts a new <see cref="ChangeScheduleRelationship"/> into the data source.
		/// </summary>
		/// <param name="changeScheduleRelationship">The <see cref="ChangeScheduleRelationship"/> to be inserted.</param>
    /// <param name="reTryOnSqlException"><b>True</b> to default SQL's transactional behavior; otherwise <b>false</b>.</param>
		private void Insert(Fenvolia.cSupport.Entities.ChangeScheduleRelationship changeScheduleRelationship, bool reTryOnSqlException)
    {
      ValidateEntity(changeScheduleRelationship, "changeScheduleRelationship", false);
      ValidateLoadSpan(changeScheduleRelationship.LoadSpan, "changeScheduleRelationship.LoadSpan");
      int identifier = 0;
      try
      {
        StringBuilder insertCommand = new StringBuilder("INSERT INTO " + ChangeScheduleRelationshipProvider.DataDefinitions.Table);
        if (changeScheduleRelationship.LoadSpan.IsDirty)
        {
          insertCommand.Append(" (");
          StringBuilder valueSql = new StringBuilder(" VALUES (");

          // ID_PARENT
          if (changeScheduleRelationship.LoadSpan.Parent.State == LoadSpanState.Dirty)
          {
            if (changeScheduleRelationship.Parent == null || changeScheduleRelationship.Parent.IsNew)
            {
              DataAccessService.AddParameter("@ParentIdentifier", 
                ChangeScheduleRelationshipProvider.DataDefinitions.ParentIdentifierColumn, DBNull.Value);
            }
            else
            {
              DataAccessService.AddParameter("@ParentIdentifier", 
                ChangeScheduleRelationshipProvider.DataDefinitions.ParentIdentifierColumn, changeScheduleRelationship.Parent.Identifier);
            }
            insertCommand.AppendFormat("[{0}],", ChangeScheduleRelationshipProvider.DataDefinitions.ParentIdentifier);
            valueSql.Append("@ParentIdentifier,");
          }

          // ID_CHILD
          if (changeScheduleRelationship.LoadSpan.Child.State == LoadSpanState.Dirty)
          {
            if (changeScheduleRelationship.Child == null || changeScheduleRelationship.Child.IsNew)
            {
              DataAccessService.AddParameter("@ChildIdentifier", 
                ChangeScheduleRelationshipProvider.DataDefinitions.ChildIdentifierColumn, DBNull.Value);
            }
            else
            {
              DataAccessService.AddParameter("@ChildIdentifier", 
                ChangeScheduleRelationshipProvider.DataDefinitions.ChildIdentifierColumn, changeScheduleRelationship.Child.Identifier);
            }
            insertCommand.AppendFormat("[{0}],", ChangeScheduleRelationshipProvider.DataDefinitions.ChildIdentifier);
            valueSql.Append("@ChildIdentifier,");
          }

          insertCommand.Remove(insertCommand.Length - 1, 1);
          valueSql.Remove(valueSql.Length - 1, 1);
          valueSql.Append(")");
          insertCommand.Append(")");
          insertCommand.Append(valueSql.ToString());
        }
        else
        {
          insertCommand.Append(" DEFAULT VALUES");
        }

        // add the ID parameter
        DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Int32, 4);
        insertCommand.Append(" SET @identifier = SCOPE_IDENTITY()");

        // execute the insert statement
        DataAccessService.Execute(CommandType.Text, insertCommand.ToString());

        // get the identifier value
        DataAccessService.GetParameterValue("@identifier", out identifier);
      }
      catch (SqlException exception)
      {
				// The insert operation was deadlocked.  Attempt once more
				if (reTryOnSqlException && exception.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}",
						Environment.NewLine, ExceptionManager.BuildMessage(exception)), LogEntryLevel.Error);
					DataAccessService.ClearParameters();
					Insert(changeScheduleRelationship, false);
					return;
				}
				else
				{
					throw;
				}
			}
      finally
      {
        // always clear the params
        DataAccessService.ClearParameters();
      }

      changeScheduleRelationship.SetIdentifier(identifier);
    }

    /// <summary>
    /// Updates an existing <see cref="ChangeScheduleRelationship"/> in the data source.
    /// </summary>
    /// <param name="changeScheduleRelationship">The <see cref="ChangeScheduleRelationship"/> to be updated.</param>
    internal virtual void Update(Fenvolia.cSupport.Entities.ChangeScheduleRelationship changeScheduleRelationship)
    {
      Update(changeScheduleRelationship, true);
    }


    /// <summary>
		/// Updates an existing <see cref="ChangeScheduleRelationship"/> in the data source. 
		/// </summary>
		/// <param name="changeScheduleRelationship">The <see cref="ChangeScheduleRelationship"/> to be updated.</param>
		/// <param name="reTryOnSqlException"><b>True</b> to default SQL's transactional behavior; otherwise <b>false</b>.</param>
		private void Update(Fenvolia.cSupport.Entities.ChangeScheduleRelationship changeScheduleRelationship, bool reTryOnSqlException)
    {
      ValidateEntity(changeScheduleRelationship, "changeScheduleRelationship");
      ValidateLoadSpan(changeScheduleRelationship.LoadSpan, "changeScheduleRelationship.LoadSpan");

      // run the update statement only if there is something to update
      if (!changeScheduleRelationship.LoadSpan.IsBaseDirty)
      {
        return; // didn't get marked dirty, no update necessary
      }
      StringBuilder updateCommand = new StringBuilder("UPDATE " + ChangeScheduleRelationshipProvider.DataDefinitions.Table + " SET ");

      try
      {
        // ID_PARENT
        if (changeScheduleRelationship.LoadSpan.Parent.State == LoadSpanState.Dirty)
        {
          if (changeScheduleRelationship.Parent.IsNew)
          {
            DataAccessService.AddParameter("@ParentIdentifier", 
              ChangeScheduleRelationshipProvider.DataDefinitions.ParentIdentifierColumn, DBNull.Value);
          }
          else
          {
            DataAccessService.AddParameter("@ParentIdentifier", 
              ChangeScheduleRelationshipProvider.DataDefinitions.ParentIdentifierColumn, changeScheduleRelationship.Parent.Identifier);
          }
          updateCommand.AppendFormat("[{0}]{1}", ChangeScheduleRelationshipProvider.DataDefinitions.ParentIdentifier, " = @ParentIdentifier,");
        }

        // ID_CHILD
        if (changeScheduleRelationship.LoadSpan.Child.State == LoadSpanState.Dirty)
        {
          if (changeScheduleRelationship.Child.IsNew)
          {
            DataAccessService.AddParameter("@ChildIdentifier", 
              ChangeScheduleRelationshipProvider.DataDefinitions.ChildIdentifierColumn, DBNull.Value);
          }
          else
          {
            DataAccessService.AddParameter("@ChildIdentifier", 
              ChangeScheduleRelationshipProvider.DataDefinitions.ChildIdentifierColumn, changeScheduleRelationship.Child.Identifier);
          }
          updateCommand.AppendFormat("[{0}]{1}", ChangeScheduleRelationshipProvider.DataDefinitions.ChildIdentifier, " = @ChildIdentifier,");
        }

        updateCommand.Remove(updateCommand.Length - 1, 1);
        updateCommand.Append(" WHERE ID = @identifier");
        DataAccessService.AddParameter("@identifier", ChangeScheduleRelationshipProvider.DataDefinitions.IdentifierColumn, changeScheduleRelationship.Identifier);

        // execute the update statement
        DataAccessService.Execute(CommandType.Text, updateCommand.ToString());
      }
      catch (SqlException exception)
      {
				// The update operation was deadlocked.  Attempt once more
				if (reTryOnSqlException && exception.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}",
						Environment.NewLine, ExceptionManager.BuildMessage(exception)), LogEntryLevel.Error);
					DataAccessService.ClearParameters();
					Update(changeScheduleRelationship, false);
				}
				else
				{
					throw;
				}
			}
      finally
      {
        // always clear the params
        DataAccessService.ClearParameters();
      }
    }

    /// <summary>
    /// Loads the <see cref="ChangeScheduleRelationship"/> with the <see cref="IEntity.Identifier"/> 
    /// provided by the given <paramref name="changeScheduleRelationship"/> and updates its <see cref="ChangeScheduleRelationship.LoadSpan"/>.
    /// </summary>
    /// <param name="changeScheduleRelationship">The <see cref="ChangeScheduleRelationship"/> 
    /// with the <see cref="IEntity.Identifier"/> to load.</param>
    /// <returns>The loaded <see cref="ChangeScheduleRelationship"/>.</returns>
    protected Fenvolia.cSupport.Entities.ChangeScheduleRelationship Load(Fenvolia.cSupport.Entities.Generated.ChangeScheduleRelationshipBase changeScheduleRelationship)
    {
      ValidateEntity(changeScheduleRelationship, "changeScheduleRelationship");

      EntityQuery query = new EntityQuery();
      query.CustomWhereCondition = string.Format("{0}.{1} = @identifier", ChangeScheduleRelationshipProvider.DataDefinitions.Table, ChangeScheduleRelationshipProvider.DataDefinitions.Identifier);

      try
      {
        DataAccessService.AddParameter("@identifier", ChangeScheduleRelationshipProvider.DataDefinitions.IdentifierColumn, changeScheduleRelationship.Identifier);
        return Load(changeScheduleRelationship, query);
      }
      finally
      {
        DataAccessService.ClearParameters();
      }
    }

    /// <summary>
    /// Loads the <see cref="ChangeScheduleRelationship"/> in the given <paramref name="changeScheduleRelationship"/> and updates its <see cref="ChangeScheduleRelationship.LoadSpan"/>.
    /// </summary>
    /// <param name="changeScheduleRelationship">The <see cref="ChangeScheduleRelationship"/> to load.</param>
    /// <param name="entityQuery">The <see cref="EntityQuery"/> to be used.</param>
    /// <returns>The loaded <see cref="ChangeScheduleRelationship"/>.</returns>
    protected Fenvolia.cSupport.Entities.ChangeScheduleRelationship Load(Fenvolia.cSupport.Entities.Generated.ChangeScheduleRelationshipBase changeScheduleRelationship, EntityQuery entityQuery)
    {
      return Load(changeScheduleRelationship, entityQuery, true);
    }

    /// <summary>
    /// Loads the <see cref="ChangeScheduleRelationship"/> in the given <paramref name="changeScheduleRelationship"/> and updates its <see cref="ChangeScheduleRelationship.LoadSpan"/>.
    /// </summary>
    /// <param name="changeScheduleRelationship">The <see cref="ChangeScheduleRelationship"/> to load.</param>
    /// <param name="entityQuery">The <see cref="EntityQuery"/> to be used.</param>
		/// <param name="reTryOnSqlException">True to reTry the load if a SQL exception is thrown.</param>
		/// <returns>The loaded <see cref="ChangeScheduleRelationship"/>.</returns>
		private Fenvolia.cSupport.Entities.ChangeScheduleRelationship Load(Fenvolia.cSupport.Entities.Generated.ChangeScheduleRelationshipBase changeScheduleRelationship, 
			EntityQuery entityQuery, bool reTryOnSqlException)
    {
      ValidateEntity(changeScheduleRelationship, "changeScheduleRelationship");
      IDataReader reader = null;

      try
      {
        reader = GetReader(changeScheduleRelationship.LoadSpan, entityQuery);
        if (reader != null && reader.Read())
        {
          return LoadFromReader((Fenvolia.cSupport.Entities.ChangeScheduleRelationship)changeScheduleRelationship, reader);
        }
        else
        {
          EntryNotFoundException exception = new EntryNotFoundException("No entry was found for the supplied Identifier.");
          exception.AdditionalInformation.Add("Identifier", changeScheduleRelationship.Identifier.ToString());
          throw exception;
        }
      }
      catch (SqlException exception)
      {
				// The select operation was deadlocked.  Attempt once more
				if (reTryOnSqlException && exception.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}",
						 Environment.NewLine, ExceptionManager.BuildMessage(exception)), LogEntryLevel.Error);
					if (reader != null)
					{
						reader.Close();
					}
					return Load(changeScheduleRelationship, entityQuery, false);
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
		/// Loads a <see cref="ChangeScheduleRelationship"/>.
		/// </summary>
		/// <param name="entityQuery">The <see cref="EntityQuery"/> to be used.</param>
    /// <param name="loadSpan">The <see cref="ChangeScheduleRelationshipLoadSpan"/> that defines 
    /// the child objects that should also be returned in the query.</param>
		/// <returns>A <see cref="ChangeScheduleRelationship"/> containing values for the provided criteria.</returns>
    protected Fenvolia.cSupport.Entities.ChangeScheduleRelationship Load(ChangeScheduleRelationshipLoadSpan loadSpan, EntityQuery entityQuery)
    {
      return Load(loadSpan, entityQuery, true);
    }

    /// <summary>
    /// Loads a <see cref="ChangeScheduleRelationship"/>.
    /// </summary>
    /// <param name="entityQuery">The <see cref="EntityQuery"/> to be used.</param>
    /// <param name="loadSpan">The <see cref="ChangeScheduleRelationshipLoadSpan"/> that defines 
    /// the child objects that should also be returned in the query.</param>
		/// <param name="reTryOnSqlException">True to reTry the load if a SQL exception is thrown.</param>
		/// <returns>A <see cref="ChangeScheduleRelationship"/> containing values for the provided criteria.</returns>
		private Fenvolia.cSupport.Entities.ChangeScheduleRelationship Load(ChangeScheduleRelationshipLoadSpan loadSpan, 
			EntityQuery entityQuery, bool reTryOnSqlException)
    {
      ValidateLoadSpan(loadSpan, "loadSpan");
      IDataReader reader = null;

      try
      {
        reader = GetReader(loadSpan, entityQuery);
        if (reader != null && reader.Read())
        {
          ChangeScheduleRelationship changeScheduleRelationship = new Fenvolia.cSupport.Entities.ChangeScheduleRelationship(
            DataAccessHelper.GetValueFromReader(reader, ChangeScheduleRelationshipProvider.DataDefinitions.Identifier, 0), loadSpan);
          return LoadFromReader(changeScheduleRelationship, reader);
        }
        else
        {
          return null;
        }
      }
      catch (SqlException exception)
      {
				// The select operation was deadlocked.  Attempt once more
				if (reTryOnSqlException && exception.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}",
						 Environment.NewLine, ExceptionManager.BuildMessage(exception)), LogEntryLevel.Error);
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
    
    /// <summary>
    /// Loads a <see cref="Fenvolia.cSupport.Entities.Collections.ChangeScheduleRelationshipCollection"/>.
    /// </summary>
    /// <param name="entityQuery">The <see cref="EntityQuery"/> to be used.</param>
    /// <param name="loadSpan">The <see cref="ChangeScheduleRelationshipLoadSpan"/> that defines 
    /// the child objects that should also be returned in the query.</param>
    /// <returns>A <see cref="Fenvolia.cSupport.Entities.Collections.ChangeScheduleRelationshipCollection"/> containing values for the provided criteria.</returns>
    protected virtual ChangeScheduleRelationshipCollection LoadCollection(ChangeScheduleRelationshipLoadSpan loadSpan, EntityQuery entityQuery)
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

    /// <summary>
    /// Loads a <see cref="Fenvolia.cSupport.Entities.Collections.ChangeScheduleRelationshipCollection"/>.
    /// </summary>
    /// <param name="entityQuery">The <see cref="EntityQuery"/> to be used.</param>
    /// <param name="loadSpan">The <see cref="ChangeScheduleRelationshipLoadSpan"/> that defines 
    /// the child objects that should also be returned in the query.</param>
    /// <param name="commandTimeout">The timeout for the command being executed.</param>
    /// <returns>A <see cref="Fenvolia.cSupport.Entities.Collections.ChangeScheduleRelationshipCollection"/> containing values for the provided criteria.</returns>
    protected virtual ChangeScheduleRelationshipCollection LoadCollection(ChangeScheduleRelationshipLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
    {
      return LoadCollection(loadSpan, entityQuery, commandTimeout, true);
    }
    

    /// <summary>
		/// Loads a <see cref="Fenvolia.cSupport.Entities.Collections.ChangeScheduleRelationshipCollection"/>.
		/// </summary>
		/// <param name="entityQuery">The <see cref="EntityQuery"/> to be used.</param>
    /// <param name="loadSpan">The <see cref="ChangeScheduleRelationshipLoadSpan"/> that defines 
    /// the child objects that should also be returned in the query.</param>
    /// <param name="commandTimeout">The timeout for the command being executed.</param>
    /// <param name="reTryOnSqlException">True to reTry the load if a SQL exception is thrown.</param>
		/// <returns>A <see cref="Fenvolia.cSupport.Entities.Collections.ChangeScheduleRelationshipCollection"/> containing values for the provided criteria.</returns>
    private	ChangeScheduleRelationshipCollection LoadCollection(ChangeScheduleRelationshipLoadSpan loadSpan, 
      EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
      ValidateLoadSpan(loadSpan, "loadSpan");
      IDataReader reader = null;
			ChangeScheduleRelationshipCollection changeScheduleRelationshipCollection = new ChangeScheduleRelationshipCollection();
			
			try
			{
				reader = GetReader(loadSpan, entityQuery, commandTimeout);
				if (reader != null && reader.Read())
				{
					changeScheduleRelationshipCollection.IsLoading = true;

          ChangeScheduleRelationship changeScheduleRelationship = null;
					do
          {
            changeScheduleRelationship = new ChangeScheduleRelationship(
              DataAccessHelper.GetValueFromReader(reader, ChangeScheduleRelationshipProvider.DataDefinitions.Identifier, 0), loadSpan);
            changeScheduleRelationshipCollection.Add(LoadFromReader(changeScheduleRelationship, reader));
					}
					while (reader.Read());

					changeScheduleRelationshipCollection.IsLoading = false;
				}
				return changeScheduleRelationshipCollection;
			}
			catch (SqlException exception)
			{
				// The select operation was deadlocked.  Attempt once more
				if (reTryOnSqlException && exception.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}",
						 Environment.NewLine, ExceptionManager.BuildMessage(exception)), LogEntryLevel.Error);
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
		/// Gets the count of items that would be in a <see cref="Fenvolia.cSupport.Entities.Collections.ChangeScheduleRelationshipCollection"/>
		/// if the given <paramref name="entityQuery"/> were used.
		/// </summary>
		/// <param name="entityQuery">The <see cref="EntityQuery"/> to be used.</param>
		/// <returns>An <see cref="Int32"/> containing the count that would be returned for the provided criteria.</returns>
		internal int GetCollectionCount(EntityQuery entityQuery, int commandTimeout)
		{
			return GetCollectionCount(entityQuery, commandTimeout, true);
		}

		/// <summary>
		/// Gets the count of items that would be in a <see cref="Fenvolia.cSupport.Entities.Collections.ChangeScheduleRelationshipCollection"/>
		/// if the given <paramref name="entityQuery"/> were used.
		/// </summary>
		/// <param name="entityQuery">The <see cref="EntityQuery"/> to be used.</param>
		/// <param name="reTryOnSqlException">True to reTry the load if a SQL exception is thrown.</param>
		/// <returns>An <see cref="Int32"/> containing the count that would be returned for the provided criteria.</returns>
		private int GetCollectionCount(EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
      StringBuilder selectStatement = new StringBuilder();
      selectStatement.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", ChangeScheduleRelationshipProvider.DataDefinitions.Table, ChangeScheduleRelationshipProvider.DataDefinitions.Identifier);

      if (entityQuery != null)
      {
        selectStatement.Append(entityQuery.GetJoinStatement(new EntityQuery
          .AddJoinsForPropertyNameDelegate(ChangeScheduleRelationshipProvider.DataDefinitions.AddJoinsForPropertyName)));
        selectStatement.Append(entityQuery.GetResolvedWhereClause(new EntityQuery
            .ResolvePropertyNameDelegate(ChangeScheduleRelationshipProvider.DataDefinitions.ResolvePropertyName)));
      }

      try
			{
        return (int)DataAccessService.ExecuteScalar(CommandType.Text, selectStatement.ToString(), commandTimeout);
			}
			catch (SqlException exception)
			{
				// The select operation was deadlocked.  Attempt once more
				if (reTryOnSqlException && exception.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}",
						 Environment.NewLine, ExceptionManager.BuildMessage(exception)), LogEntryLevel.Error);
					return GetCollectionCount(entityQuery, commandTimeout, false);
				}
				else
				{
					throw;
				}
			}
		}

    /// <summary>
    /// Loads a collection of <see cref="Fenvolia.cSupport.Entities.ChangeScheduleRelationship"/> objects from the data source.
    /// </summary>
    /// <param name="loadSpan">The <see cref="ChangeScheduleRelationshipLoadSpan"/> that defines the <see cref="Fenvolia.cSupport.Entities.ChangeScheduleRelationship"/> properties to retrieve.</param>
    /// <param name="entityQuery">The <see cref="EntityQuery"/> to be used.</param>
    /// <returns>A <see cref="System.Data.IDataReader"/> containing the results of the search.</returns>
    protected IDataReader GetReader(ChangeScheduleRelationshipLoadSpan loadSpan, EntityQuery entityQuery)
    {
      return GetReader(loadSpan, entityQuery, 30);
    }

    /// <summary>
    /// Loads a collection of <see cref="Fenvolia.cSupport.Entities.ChangeScheduleRelationship"/> objects from the data source.
    /// </summary>
    /// <param name="loadSpan">The <see cref="ChangeScheduleRelationshipLoadSpan"/> that defines the <see cref="Fenvolia.cSupport.Entities.ChangeScheduleRelationship"/> properties to retrieve.</param>
    /// <param name="entityQuery">The <see cref="EntityQuery"/> to be used.</param>
    /// <param name="commandTimeout">The timeout for the command being executed.</param>
    /// <returns>A <see cref="System.Data.IDataReader"/> containing the results of the search.</returns>
    protected IDataReader GetReader(ChangeScheduleRelationshipLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
    {
      ValidateLoadSpan(loadSpan, "loadSpan");
      IDataReader reader = null;
      string selectStatement = GetSelectStatement(loadSpan, entityQuery);

      DataAccessService.Execute(CommandType.Text, selectStatement, out reader, commandTimeout);
      return reader;
    }

    /// <summary>
		/// Loads a <see cref="ChangeScheduleRelationship"/> object with values from the given <paramref name="reader"/>.
		/// </summary>
		/// <param name="changeScheduleRelationship">The <see cref="ChangeScheduleRelationship"/> to be loaded.</param>
		/// <param name="reader">The <see cref="IDataReader"/> to load the <see cref="ChangeScheduleRelationship"/> from.</param>
		/// <returns>The loaded <see cref="ChangeScheduleRelationship"/>.</returns>
		protected Fenvolia.cSupport.Entities.ChangeScheduleRelationship LoadFromReader(Fenvolia.cSupport.Entities.ChangeScheduleRelationship changeScheduleRelationship, IDataReader reader)
    {
      ValidateEntity(changeScheduleRelationship, "changeScheduleRelationship");
      if (changeScheduleRelationship.LoadSpan.LoadProperties)
      {
        changeScheduleRelationship.SetLoadingStatus(true);
        int linkedIdentifier = 0;

        // ID_PARENT
        if (changeScheduleRelationship.LoadSpan.Parent.Load && changeScheduleRelationship.LoadSpan.Parent.State != LoadSpanState.Dirty)
        {
          linkedIdentifier = DataAccessHelper.GetValueFromReader(reader, ChangeScheduleRelationshipProvider.DataDefinitions.ParentIdentifier, 0);
          if (linkedIdentifier > 0)
          {
            if (linkedIdentifier != changeScheduleRelationship.Parent.Identifier)
            {
              changeScheduleRelationship.Parent = new Change(linkedIdentifier);
            }
          }
          else
          {
            changeScheduleRelationship.Parent = new Change();
          }
        }

        // ID_CHILD
        if (changeScheduleRelationship.LoadSpan.Child.Load && changeScheduleRelationship.LoadSpan.Child.State != LoadSpanState.Dirty)
        {
          linkedIdentifier = DataAccessHelper.GetValueFromReader(reader, ChangeScheduleRelationshipProvider.DataDefinitions.ChildIdentifier, 0);
          if (linkedIdentifier > 0)
          {
            if (linkedIdentifier != changeScheduleRelationship.Child.Identifier)
            {
              changeScheduleRelationship.Child = new Change(linkedIdentifier);
            }
          }
          else
          {
            changeScheduleRelationship.Child = new Change();
          }
        }
        changeScheduleRelationship.SetLoadingStatus(false);
      }
      return changeScheduleRelationship;
    }

    /// <summary>
    /// Builds the FENVOLIA select statement.
    /// </summary>
    /// <param name="loadSpan">The <see cref="ChangeScheduleRelationshipLoadSpan"/>
    /// that defines the properties and linked objects to be retrieved.</param>
    /// <param name="entityQuery">The <see cref="EntityQuery"/> to be used.</param>
    /// <returns>The constructed select statement.</returns>
    protected string GetSelectStatement(ChangeScheduleRelationshipLoadSpan loadSpan, EntityQuery entityQuery)
    {
      ValidateLoadSpan(loadSpan, "loadSpan");
      StringBuilder selectStatement = new StringBuilder("SELECT ");
      string columnsToSelect = GetColumnsToSelect(loadSpan);

      selectStatement.Append(columnsToSelect);

      if (entityQuery != null && entityQuery.EnablePaging)
      {
        selectStatement.Append(", ROW_NUMBER() OVER(ORDER BY ");
        if (string.IsNullOrEmpty(entityQuery.SortExpression))
        {
          selectStatement.Append(string.Format("{0}.{1}", ChangeScheduleRelationshipProvider.DataDefinitions.Table, ChangeScheduleRelationshipProvider.DataDefinitions.Identifier));
        }
        else
        {
          selectStatement.Append(entityQuery.GetResolvedSortExpression(new EntityQuery
            .ResolvePropertyNameDelegate(ChangeScheduleRelationshipProvider.DataDefinitions.ResolvePropertyName)));
        }
        selectStatement.Append(") as RowNum");
      }

      selectStatement.AppendFormat(" FROM {0} ", ChangeScheduleRelationshipProvider.DataDefinitions.Table);

      if (entityQuery != null)
      {
        selectStatement.Append(entityQuery.GetJoinStatement(new EntityQuery
          .AddJoinsForPropertyNameDelegate(ChangeScheduleRelationshipProvider.DataDefinitions.AddJoinsForPropertyName)));
        selectStatement.Append(entityQuery.GetResolvedWhereClause(new EntityQuery
            .ResolvePropertyNameDelegate(ChangeScheduleRelationshipProvider.DataDefinitions.ResolvePropertyName)));
      }

      if (entityQuery != null && !string.IsNullOrEmpty(entityQuery.SortExpression) && !entityQuery.EnablePaging)
      {
        selectStatement.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(new EntityQuery
          .ResolvePropertyNameDelegate(ChangeScheduleRelationshipProvider.DataDefinitions.ResolvePropertyName)));
      }

      if (entityQuery != null && entityQuery.EnablePaging)
      {
        selectStatement.Insert(0, string.Format("SELECT {0} FROM (", columnsToSelect));
        selectStatement.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", ChangeScheduleRelationshipProvider.DataDefinitions.Table,
          (entityQuery.StartRowIndex + 1).ToString(), (entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
      }

      return selectStatement.ToString();
    }

    /// <summary>
    /// Returns a string containing a comma seperated list of column names to return in a FENVOLIA select statement.
    /// </summary>
    /// <param name="loadSpan">The <see cref="ChangeScheduleRelationshipLoadSpan"/>
    /// that defines the properties and linked objects to be retrieved.</param>
    /// <returns>The columns that should be selected in a FENVOLIA select statement</returns>
    protected string GetColumnsToSelect(ChangeScheduleRelationshipLoadSpan loadSpan)
    {
      StringBuilder columnsToSelect = new StringBuilder();

      columnsToSelect.AppendFormat("{0}.{1}", ChangeScheduleRelationshipProvider.DataDefinitions.Table, ChangeScheduleRelationshipProvider.DataDefinitions.Identifier);

      if (loadSpan.Parent.Load && loadSpan.Parent.State != LoadSpanState.Dirty)
      {
        columnsToSelect.AppendFormat(", {0}.[{1}]", ChangeScheduleRelationshipProvider.DataDefinitions.Table, ChangeScheduleRelationshipProvider.DataDefinitions.ParentIdentifier);
      }

      if (loadSpan.Child.Load && loadSpan.Child.State != LoadSpanState.Dirty)
      {
        columnsToSelect.AppendFormat(", {0}.[{1}]", ChangeScheduleRelationshipProvider.DataDefinitions.Table, ChangeScheduleRelationshipProvider.DataDefinitions.ChildIdentifier);
      }

      return columnsToSelect.ToString();
    }



		#region Inner Classes

		/// <summary>
		/// Exposes properties and methods relating to data definitions for the <see cref="ChangeScheduleRelationship"/> class.
		/// </summary>
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Fenvolia.cEditor", "9.3.2.24")]
		internal class DataDefinitionsBase
		{
			/// <summary>
			/// Gets the name of the Table used in SQL command queries.
			/// </summary>
			/// <example><code>ChangeScheduleRelationshipProvider.DataDefinitions.Table</code></example>
			public const string Table = "CHANGE_SCHEDULE_RELATIONSHIPS";

			/// <summary>
			/// The name of the column in <see cref="ChangeScheduleRelationshipProvider.DataDefinitions.Table"/> used as the Identifier.
			/// </summary>
			public const string Identifier = "ID";

      /// <summary>
      /// The FENVOLIA DataAccess <see cref="ColumnInfo"/> for the <see cref="ChangeScheduleRelationship.Identifier"/> property.
      /// </summary>
      /// <remarks>This is useful in <see cref="DataAccessService.AddParameter(string,Fenvolia.Data.Access.ColumnInfo,object)"/> methods.</remarks>
      public static readonly Fenvolia.Data.Access.ColumnInfo IdentifierColumn =
				new Fenvolia.Data.Access.ColumnInfo(ChangeScheduleRelationshipProvider.DataDefinitions.Identifier, Fenvolia.Data.Access.ParameterType.Int32);

			/// <summary>
			/// The name of the ID column in the <see cref="ChangeScheduleRelationshipProvider.DataDefinitions.Table"/> containing the ParentIdentifier.
			/// </summary>
			public const string ParentIdentifier = "ID_PARENT";

      /// <summary>
      /// The FENVOLIA DataAccess <see cref="ColumnInfo"/> for the <see cref="ChangeScheduleRelationship.ParentIdentifier"/> property.
      /// </summary>
      /// <remarks>This is useful in <see cref="DataAccessService.AddParameter(string,Fenvolia.Data.Access.ColumnInfo,object)"/> methods.</remarks>
      public static readonly Fenvolia.Data.Access.ColumnInfo ParentIdentifierColumn =
				new Fenvolia.Data.Access.ColumnInfo("ID_PARENT", Fenvolia.Data.Access.ParameterType.Int32);

			/// <summary>
			/// The name of the ID column in the <see cref="ChangeScheduleRelationshipProvider.DataDefinitions.Table"/> containing the ChildIdentifier.
			/// </summary>
			public const string ChildIdentifier = "ID_CHILD";

      /// <summary>
      /// The FENVOLIA DataAccess <see cref="ColumnInfo"/> for the <see cref="ChangeScheduleRelationship.ChildIdentifier"/> property.
      /// </summary>
      /// <remarks>This is useful in <see cref="DataAccessService.AddParameter(string,Fenvolia.Data.Access.ColumnInfo,object)"/> methods.</remarks>
      public static readonly Fenvolia.Data.Access.ColumnInfo ChildIdentifierColumn =
				new Fenvolia.Data.Access.ColumnInfo("ID_CHILD", Fenvolia.Data.Access.ParameterType.Int32);

      /// <summary>
      /// Resolves the table alias in the given value.
      /// </summary> 
      /// <param name="valueContainingPropertyName">A value containing a property name to alter.</param>
      /// <param name="tableAlias">The alias being used for the <see cref="ChangeScheduleRelationshipProvider.DataDefinitions.Table"/> table.</param>
      /// <returns>The given expression with a resolved table alias</returns>
      public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
      {
        if (string.IsNullOrEmpty(tableAlias))
        {
          tableAlias = Table;
        }
        string tableIdentifier = tableAlias + ".";

        if (valueContainingPropertyName.StartsWith("Parent."))
        {
          valueContainingPropertyName = valueContainingPropertyName.Replace("Parent.", string.Empty);
          return ChangeProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "CHANGES", ParentIdentifier));
        }
        else if (valueContainingPropertyName.StartsWith("Child."))
        {
          valueContainingPropertyName = valueContainingPropertyName.Replace("Child.", string.Empty);
          return ChangeProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "CHANGES", ChildIdentifier));
        }
        else if (valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier "))
        {
          return valueContainingPropertyName.Replace("Identifier", tableIdentifier + Identifier);
        }
        else
        {
          throw new NotSupportedException(string.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
        }
      }

      /// <summary>
      /// Adds JOIN statements to the given List for the tables containing properties provided in the given value.
      /// </summary> 
      /// <param name="valueContainingPropertyName">A value containing a property name to alter.</param>
      /// <param name="joins">The collection JOIN statements to add to.</param>
      /// <param name="innerJoin"><b>True</b> to force the joins to be INNER JOIN; otherwise <b>false</b>.</param>
      /// <param name="tableAlias">The alias to apply to the Table.</param>
      public static void AddJoinsForPropertyName(string valueContainingPropertyName, List<string> joins, bool innerJoin, string tableAlias)
      {
        if (string.IsNullOrEmpty(tableAlias))
        {
          tableAlias = Table;
        }

        if (valueContainingPropertyName.StartsWith("Parent."))
        {
          string joinTableAlias = string.Format("{0}__{1}", "CHANGES", ParentIdentifier);
          if (joins.TrueForAll(delegate(string value) { return !value.Contains(joinTableAlias); }))
          {
            joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}",
              innerJoin ? "INNER" : "LEFT OUTER", "CHANGES", joinTableAlias, tableAlias, ParentIdentifier, Identifier));
          }
          valueContainingPropertyName = valueContainingPropertyName.Replace("Parent.", string.Empty);
          ChangeProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
        }

        if (valueContainingPropertyName.StartsWith("Child."))
        {
          string joinTableAlias = string.Format("{0}__{1}", "CHANGES", ChildIdentifier);
          if (joins.TrueForAll(delegate(string value) { return !value.Contains(joinTableAlias); }))
          {
            joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}",
              innerJoin ? "INNER" : "LEFT OUTER", "CHANGES", joinTableAlias, tableAlias, ChildIdentifier, Identifier));
          }
          valueContainingPropertyName = valueContainingPropertyName.Replace("Child.", string.Empty);
          ChangeProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
        }
      }
     	}
		#endregion
  }
}
