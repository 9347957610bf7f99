using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.SqlClient;

using Fenvolia.Data.Access;

using Fenvolia.Exceptions;
using Fenvolia.LoggingManagement;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;
using Fenvolia.cSupport.Entities.Collections;

namespace Fenvolia.cSupport.Providers.Generated
{
  /// <summary>
  /// Abstract class implementing loading, inserting, updating, deleting, 
  /// and the life-time support for <see cref="Fenvolia.cSupport.Entities.ChangeCustomerWorkHistory"/> objects.
  /// </summary>
  internal abstract class ChangeCustomerWorkHistoryProviderBase : ProviderBase
  {
    #region Data Definitions Class

    /// <summary>
    /// Provides all the basic (internal) data definitions specific to the ChangeCustomerWorkHistory object.
    /// </summary>
    internal class DataDefinitionsBase
    {
      #region Public Constants

      /// <summary>
      /// Represents the table name.
      /// </summary>
      public const string Table = "CHANGE_CUSTOMER_WORK_HISTORY";

      /// <summary>
      /// Represents the identifier.
      /// </summary>
      public const string Identifier = "ID";

      /// <summary>
      /// Represents the createdDate.
      /// </summary>
      public const string CreatedDate = "DT_CREATED";

      /// <summary>
      /// Represents the entry.
      /// </summary>
      public const string Entry = "ENTRY";

      /// <summary>
      /// Represents the changeNumber.
      /// </summary>
      public const string ChangeNumber = "CHANGE_NUMBER";

      /// <summary>
      /// Represents the isSystemCreated.
      /// </summary>
      public const string IsSystemCreated = "SYSTEM_CREATED";

      /// <summary>
      /// Represents the owner identifier.
      /// </summary>
      public const string OwnerIdentifier = "ID_OWNER";


      #endregion

      #region Cslid

      /// <summary>
      /// Represents the <seealso cref="Fenvolia.cSupport.Entities.ChangeCustomerWorkHistory"/> identifier.
      /// </summary>
      public readonly static ColumnInfo IdentifierColumn = new ColumnInfo(DataDefinitionsBase.Identifier, ParameterType.Int32);

      /// <summary>
      /// Represents the <seealso cref="Fenvolia.cSupport.Entities.ChangeCustomerWorkHistory"/> createdDate.
      /// </summary>
      public readonly static ColumnInfo CreatedDateColumn = new ColumnInfo(DataDefinitionsBase.CreatedDate, ParameterType.DateTime, 8);

      /// <summary>
      /// Represents the <seealso cref="Fenvolia.cSupport.Entities.ChangeCustomerWorkHistory"/> entry.
      /// </summary>
      public readonly static ColumnInfo EntryColumn = new ColumnInfo(DataDefinitionsBase.Entry, ParameterType.String);

      /// <summary>
      /// Represents the <seealso cref="Fenvolia.cSupport.Entities.ChangeCustomerWorkHistory"/> changeNumber.
      /// </summary>
      public readonly static ColumnInfo ChangeNumberColumn = new ColumnInfo(DataDefinitionsBase.ChangeNumber, ParameterType.AnsiString, 50);

      /// <summary>
      /// Represents the <seealso cref="Fenvolia.cSupport.Entities.ChangeCustomerWorkHistory"/> isSystemCreated.
      /// </summary>
      public readonly static ColumnInfo IsSystemCreatedColumn = new ColumnInfo(DataDefinitionsBase.IsSystemCreated, ParameterType.Boolean);

      /// <summary>
      /// Represents the <seealso cref="Fenvolia.cSupport.Entities.ChangeCustomerWorkHistory"/> owner identifier.
      /// </summary>
      public readonly static ColumnInfo OwnerIdentifierColumn = new ColumnInfo(DataDefinitionsBase.OwnerIdentifier, ParameterType.Int32);

      #endregion

      #region Public Static Methods

      /// <summary>
      /// A method that resolves a valueContainingPropertyName containing a Cslid 
      /// into a fully qualified SQL Column name (e.g. Cslid => TABLE.COLUMN). 
      /// </summary>
      /// <param name="valueContainingPropertyName">The value containing the Cslid.</param>
      /// <param name="tableAlias">The table alias.</param>
      /// <returns>A fully qualified SQL Column name.</returns>
      /// <remarks>Users can always override this method by shadowing this class.</remarks>
      public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
      {
        // An empty alias falls back to the table name, the same qualifier GetColumnsToSelect uses.
        if (String.IsNullOrEmpty(tableAlias))
        {
          tableAlias = DataDefinitionsBase.Table;
        }

        string tableAliasWithDotOperator = tableAlias + ".";

        // Owner paths are resolved against the representative table under the alias
        // REPS__ID_OWNER. This matches the alias AddJoinsForPropertyName gives the join; "Owner.X"
        // is passed on as "X".
        if (valueContainingPropertyName.StartsWith("Owner."))
        {
          valueContainingPropertyName = valueContainingPropertyName.Replace(
            "Owner.", String.Empty);

          return SupportRepresentativeProviderBase.DataDefinitionsBase.ResolvePropertyName(
            valueContainingPropertyName, "REPS" + "__" + OwnerIdentifier);
        }

        // Matching the bare name or the name followed by a space lets sort expressions carry a
        // direction. With no alias, "CreatedDate DESC" becomes
        // "CHANGE_CUSTOMER_WORK_HISTORY.DT_CREATED DESC".
        if (valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier "))
        {
          return valueContainingPropertyName.Replace("Identifier", tableAliasWithDotOperator + Identifier);
        }
        if (valueContainingPropertyName.Equals("CreatedDate") || valueContainingPropertyName.StartsWith("CreatedDate "))
        {
          return valueContainingPropertyName.Replace("CreatedDate", tableAliasWithDotOperator + CreatedDate);
        }
        if (valueContainingPropertyName.Equals("Entry") || valueContainingPropertyName.StartsWith("Entry "))
        {
          return valueContainingPropertyName.Replace("Entry", tableAliasWithDotOperator + Entry);
        }
        if (valueContainingPropertyName.Equals("ChangeNumber") || valueContainingPropertyName.StartsWith("ChangeNumber "))
        {
          return valueContainingPropertyName.Replace("ChangeNumber", tableAliasWithDotOperator + ChangeNumber);
        }
        if (valueContainingPropertyName.Equals("IsSystemCreated") || valueContainingPropertyName.StartsWith("IsSystemCreated "))
        {
          return valueContainingPropertyName.Replace("IsSystemCreated", tableAliasWithDotOperator + IsSystemCreated);
        }

        // Any other name throws, including OwnerIdentifier, which has no branch here.
        throw new NotSupportedException(String.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
      }

      /// <summary>
      /// This method will add a join if the valueContainingPropertyName contains a column
      /// which is part of a join additonal table.
      /// </summary>
      /// <param name="valueContainingPropertyName">The value containing the property name.</param>
      /// <param name="joins">The joins collection.</param>
      /// <param name="tableAlias">The table alias.</param>
      /// <param name="innerJoin">Indicates whether the join to add must be an inner join.</param>
      /// <remarks>Users can always override this method by shadowing this class.</remarks>
      public static void AddJoinsForPropertyName(string valueContainingPropertyName, List<string> joins, bool innerJoin, string tableAlias)
      {
        if (String.IsNullOrEmpty(tableAlias))
        {
          tableAlias = DataDefinitionsBase.Table;
        }

        // Names not starting with "Owner." need no join and leave the list unchanged.
        if (valueContainingPropertyName.StartsWith("Owner."))
        {
          string joinTableAlias = "REPS" + "__" + OwnerIdentifier;
          // The join is added only once per alias, however many Owner properties the query uses.
          if (joins.TrueForAll(delegate(string value) { return !value.Contains(joinTableAlias); }))
          {
            // With innerJoin false this adds " LEFT OUTER JOIN REPS AS REPS__ID_OWNER ON
            // CHANGE_CUSTOMER_WORK_HISTORY.ID_OWNER = REPS__ID_OWNER.ID".
            joins.Add(String.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}",
              innerJoin ? "INNER" : "LEFT OUTER",
              "REPS",
              joinTableAlias,
              tableAlias,
              OwnerIdentifier,
              DataDefinitionsBase.Identifier));
          }

          valueContainingPropertyName = valueContainingPropertyName.Replace(
            "Owner.", String.Empty);

          // Passing the join alias as the table alias lets joins nested under Owner attach to the
          // joined representative table.
          SupportRepresentativeProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
        }
      }
      #endregion
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// Gets the entity with the specified identifier and load properties.
    /// </summary>
    /// <param name="identifier">The identifier of the entity to get.</param>
    /// <param name="loadSpan">The load properties for the entity.</param>
    /// <returns>A <seealso cref="Fenvolia.cSupport.Entities.ChangeCustomerWorkHistory"/> object.</returns>
    internal virtual ChangeCustomerWorkHistory Get(int identifier, ChangeCustomerWorkHistoryLoadSpan loadSpan)
    {
      ValidateIdentifier(identifier);
      ValidateLoadSpan(loadSpan, "loadSpan");

      // Load throws EntryNotFoundException when no row matches, so Get never returns null.
      ChangeCustomerWorkHistory entity = new ChangeCustomerWorkHistory(identifier, loadSpan);
      return Load(entity);
    }

    /// <summary>
    /// Fills the entity.
    /// </summary>
    /// <param name="changeCustomerWorkHistory">The entity.</param>
    internal virtual void Fill(ChangeCustomerWorkHistoryBase changeCustomerWorkHistory)
    {
      // The entity is filled in place; the returned reference is not needed.
      Load(changeCustomerWorkHistory);
    }

    /// <summary>
    /// Inserts the entity in the data store.
    /// </summary>
    /// <param name="changeCustomerWorkHistory">The object to persist.</param>
    internal virtual void Insert(ChangeCustomerWorkHistory changeCustomerWorkHistory)
    {
      // Public inserts allow one retry after a deadlock.
      Insert(changeCustomerWorkHistory, true);
    }

    /// <summary>
    /// Inserts the entity in the data store.
    /// </summary>
    /// <param name="changeCustomerWorkHistory">The object to persist.</param>
    /// <param name="reTryOnSqlException">Indicates whether to retry if a SQL exception occurs.</param>
    /// <exception cref="DatabaseAccessException">A SQL error occurred or another exception occurred.</exception>
    /// <exception cref="ArgumentException">An invalid argument was supplied.</exception>
    private void Insert(ChangeCustomerWorkHistory changeCustomerWorkHistory, bool reTryOnSqlException)
    {
      ValidateEntity(changeCustomerWorkHistory, "changeCustomerWorkHistory", false);
      ValidateLoadSpan(changeCustomerWorkHistory.LoadSpan, "changeCustomerWorkHistory.LoadSpan");

      int identifier = 0;

      try
      {
        StringBuilder insertStatement = new StringBuilder(
          "INSERT INTO " + DataDefinitionsBase.Table);

        if (changeCustomerWorkHistory.LoadSpan.IsDirty)
        {
          insertStatement.Append(" (");
          StringBuilder values = new StringBuilder(" VALUES (");

          if (changeCustomerWorkHistory.LoadSpan.CreatedDate.State == LoadSpanState.Dirty)
          {
            // DateTime.MinValue is written as NULL. Loading reads NULL back as MinValue, so the
            // value survives a round trip.
            if (changeCustomerWorkHistory.CreatedDate == DateTime.MinValue)
            {
              DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, DBNull.Value);
            }
            else
            {
              DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, changeCustomerWorkHistory.CreatedDate);
            }
            insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.CreatedDate);
            values.Append("@CreatedDate,");
          }
          if (changeCustomerWorkHistory.LoadSpan.Entry.State == LoadSpanState.Dirty)
          {
            if (changeCustomerWorkHistory.Entry == null)
            {
              DataAccessService.AddParameter("@Entry", DataDefinitionsBase.EntryColumn, DBNull.Value);
            }
            else
            {
              DataAccessService.AddParameter("@Entry", DataDefinitionsBase.EntryColumn, changeCustomerWorkHistory.Entry);
            }
            insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.Entry);
            values.Append("@Entry,");
          }
          if (changeCustomerWorkHistory.LoadSpan.ChangeNumber.State == LoadSpanState.Dirty)
          {
            if (changeCustomerWorkHistory.ChangeNumber == null)
            {
              DataAccessService.AddParameter("@ChangeNumber", DataDefinitionsBase.ChangeNumberColumn, DBNull.Value);
            }
            else
            {
              DataAccessService.AddParameter("@ChangeNumber", DataDefinitionsBase.ChangeNumberColumn, changeCustomerWorkHistory.ChangeNumber);
            }
            insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.ChangeNumber);
            values.Append("@ChangeNumber,");
          }
          if (changeCustomerWorkHistory.LoadSpan.IsSystemCreated.State == LoadSpanState.Dirty)
          {
            DataAccessService.AddParameter("@IsSystemCreated", DataDefinitionsBase.IsSystemCreatedColumn, changeCustomerWorkHistory.IsSystemCreated);
            insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.IsSystemCreated);
            values.Append("@IsSystemCreated,");
          }
          if (changeCustomerWorkHistory.LoadSpan.Owner.State == LoadSpanState.Dirty)
          {
            // An owner that is null or still new is written as NULL instead of an identifier.
            if (changeCustomerWorkHistory.Owner == null || changeCustomerWorkHistory.Owner.IsNew)
            {
              DataAccessService.AddParameter("@OwnerIdentifier", DataDefinitionsBase.OwnerIdentifierColumn, DBNull.Value);
            }
            else
            {
              DataAccessService.AddParameter("@OwnerIdentifier", DataDefinitionsBase.OwnerIdentifierColumn, changeCustomerWorkHistory.Owner.Identifier);
            }
            insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.OwnerIdentifier);
            values.Append("@OwnerIdentifier,");
          }

          // Each dirty column left a trailing comma in both lists. Dropping the last one yields
          // for example "([ENTRY],[SYSTEM_CREATED]) VALUES (@Entry,@IsSystemCreated)".
          insertStatement.Remove(insertStatement.Length - 1, 1);
          values.Remove(values.Length - 1, 1);
          values.Append(")");
          insertStatement.Append(")");
          insertStatement.Append(values.ToString());
        }
        else
        {
          // With no dirty column the row is built from column defaults alone: INSERT INTO
          // CHANGE_CUSTOMER_WORK_HISTORY DEFAULT VALUES.
          insertStatement.Append(" DEFAULT VALUES");
        }

        DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Int32, 4);
        // SCOPE_IDENTITY runs in the same batch, so it returns the identity produced by this
        // INSERT in this scope, not one from a trigger or another session. The output parameter
        // carries it back.
        insertStatement.Append(" SET @identifier = SCOPE_IDENTITY()");
        DataAccessService.Execute(CommandType.Text, insertStatement.ToString());
        DataAccessService.GetParameterValue("@identifier", out identifier);
      }
      catch (SqlException sqlException)
      {
        // 1205 is the SQL Server error number for a transaction chosen as deadlock victim; any
        // other SqlException is rethrown. The recursive call passes false, so there is at most one
        // retry and a second deadlock propagates.
        if (reTryOnSqlException && sqlException.Number == 1205)
        {
          LoggingManager.Publish(String.Format("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}",
            Environment.NewLine,
            ExceptionManager.BuildMessage(sqlException)),
            LogEntryLevel.Warning);
          // Parameters are cleared before the retry because the recursive call adds @CreatedDate,
          // @identifier and the others again under the same names.
          DataAccessService.ClearParameters();
          Insert(changeCustomerWorkHistory, false);
          return;
        }
        else
        {
          throw;
        }
      }
      finally
      {
        // Parameters are cleared on every exit, so the next command on DataAccessService starts
        // with none.
        DataAccessService.ClearParameters();
      }

      changeCustomerWorkHistory.SetIdentifier(identifier);
    }

    /// <summary>
    /// Updates the entity in the data store.
    /// </summary>
    /// <param name="changeCustomerWorkHistory">The object to persist.</param>
    /// <exception cref="DatabaseAccessException">A SQL error occurred or another exception occurred.</exception>
    /// <exception cref="ArgumentNullException">An argument supplied was null.</exception>
    internal virtual void Update(ChangeCustomerWorkHistory changeCustomerWorkHistory)
    {
      Update(changeCustomerWorkHistory, true);
    }

    /// <summary>
    /// Updates the entity in the data store.
    /// </summary>
    /// <param name="changeCustomerWorkHistory">The object to persist.</param>
    /// <param name="reTryOnSqlException">Indicates whether to retry if a SQL exception occurs.</param>
    private void Update(ChangeCustomerWorkHistory changeCustomerWorkHistory, bool reTryOnSqlException)
    {
      ValidateEntity(changeCustomerWorkHistory, "changeCustomerWorkHistory");
      ValidateLoadSpan(changeCustomerWorkHistory.LoadSpan, "changeCustomerWorkHistory.LoadSpan");

      // Nothing is executed when no base column is dirty, so an unchanged entity costs no round
      // trip.
      if (!((ChangeCustomerWorkHistoryLoadSpanBase)changeCustomerWorkHistory.LoadSpan).IsBaseDirty)
        return;

      StringBuilder updateStatement = new StringBuilder(
        "UPDATE " + DataDefinitionsBase.Table + " SET ");

      try
      {
        if (changeCustomerWorkHistory.LoadSpan.CreatedDate.State == LoadSpanState.Dirty)
        {
          if (changeCustomerWorkHistory.CreatedDate == DateTime.MinValue)
          {
            DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, DBNull.Value);
          }
          else
          {
            DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, changeCustomerWorkHistory.CreatedDate);
          }
          updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.CreatedDate, " = @CreatedDate,");
        }
        if (changeCustomerWorkHistory.LoadSpan.Entry.State == LoadSpanState.Dirty)
        {
          DataAccessService.AddParameter("@Entry", DataDefinitionsBase.EntryColumn, changeCustomerWorkHistory.Entry);
          updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.Entry, " = @Entry,");
        }
        if (changeCustomerWorkHistory.LoadSpan.ChangeNumber.State == LoadSpanState.Dirty)
        {
          DataAccessService.AddParameter("@ChangeNumber", DataDefinitionsBase.ChangeNumberColumn, changeCustomerWorkHistory.ChangeNumber);
          updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.ChangeNumber, " = @ChangeNumber,");
        }
        if (changeCustomerWorkHistory.LoadSpan.IsSystemCreated.State == LoadSpanState.Dirty)
        {
          DataAccessService.AddParameter("@IsSystemCreated", DataDefinitionsBase.IsSystemCreatedColumn, changeCustomerWorkHistory.IsSystemCreated);
          updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.IsSystemCreated, " = @IsSystemCreated,");
        }
        if (changeCustomerWorkHistory.LoadSpan.Owner.State == LoadSpanState.Dirty)
        {
          if (changeCustomerWorkHistory.Owner.IsNew)
          {
            DataAccessService.AddParameter("@OwnerIdentifier", DataDefinitionsBase.OwnerIdentifierColumn, DBNull.Value);
          }
          else
          {
            DataAccessService.AddParameter("@OwnerIdentifier", DataDefinitionsBase.OwnerIdentifierColumn, changeCustomerWorkHistory.Owner.Identifier);
          }
          updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.OwnerIdentifier, " = @OwnerIdentifier,");
        }

        // Drops the comma left by the last SET assignment before the WHERE clause is added.
        updateStatement.Remove(updateStatement.Length - 1, 1);
        updateStatement.Append(" WHERE " + DataDefinitionsBase.Identifier + " = @identifier");
        DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, changeCustomerWorkHistory.Identifier);

        DataAccessService.Execute(CommandType.Text, updateStatement.ToString());
      }
      catch (SqlException sqlException)
      {
        if (reTryOnSqlException && sqlException.Number == 1205)
        {
          LoggingManager.Publish(String.Format("A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}",
            Environment.NewLine,
            ExceptionManager.BuildMessage(sqlException)),
            LogEntryLevel.Warning);
          DataAccessService.ClearParameters();
          Update(changeCustomerWorkHistory, false);
        }
        else
        {
          throw;
        }
      }
      finally
      {
        // Parameters are cleared on every exit, including after the retry.
        DataAccessService.ClearParameters();
      }
    }

    /// <summary>
    /// Loads an entity from the database using its identifier.
    /// </summary>
    /// <param name="changeCustomerWorkHistory">The <seealso cref="Fenvolia.cSupport.Entities.ChangeCustomerWorkHistory"/>.</param>
    /// <returns>The entity.</returns>
    /// <exception cref="DatabaseAccessException">A SQL error occurred or another exception occurred.</exception>
    /// <exception cref="ArgumentNullException">An argument supplied was null.</exception>
    protected ChangeCustomerWorkHistory Load(ChangeCustomerWorkHistoryBase changeCustomerWorkHistory)
    {
      ValidateEntity(changeCustomerWorkHistory, "changeCustomerWorkHistory");

      EntityQuery entityQuery = new EntityQuery();

      entityQuery.CustomWhereCondition = String.Format("{0}.{1} = @identifier",
        DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

      try
      {
        // The where condition above refers to @identifier, so the parameter must exist before the
        // inner Load runs. The inner Load never clears parameters, which keeps @identifier in
        // place for its deadlock retry; this finally clears it afterwards.
        DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, changeCustomerWorkHistory.Identifier);

        return Load(changeCustomerWorkHistory, entityQuery);
      }
      finally
      {
        DataAccessService.ClearParameters();
      }
    }

    /// <summary>
    /// Loads an entity from the database.
    /// </summary>
    /// <param name="changeCustomerWorkHistory">A <seealso cref="Fenvolia.cSupport.Entities.ChangeCustomerWorkHistory"/>.</param>
    /// <param name="entityQuery">An <see cref="EntityQuery"/>.</param>
    /// <returns>The <seealso cref="Fenvolia.cSupport.Entities.ChangeCustomerWorkHistory"/>.</returns>
    /// <exception cref="DatabaseAccessException">A SQL error occurred or another exception occurred.</exception>
    /// <exception cref="ArgumentNullException">An argument supplied was null.</exception>
    /// <exception cref="EntryNotFoundException">No entry was found for the values supplied.</exception>
    /// <exception cref="ArgumentNullException">The identifier supplied was invalid.</exception>
    protected ChangeCustomerWorkHistory Load(ChangeCustomerWorkHistoryBase changeCustomerWorkHistory, EntityQuery entityQuery)
    {
      return Load(changeCustomerWorkHistory, entityQuery, true);
    }

    /// <summary>
    /// Loads an entity from the database.
    /// </summary>
    /// <param name="changeCustomerWorkHistory">A <seealso cref="Fenvolia.cSupport.Entities.ChangeCustomerWorkHistory"/>.</param>
    /// <param name="entityQuery">An <see cref="EntityQuery"/>.</param>
    /// <returns>The <seealso cref="Fenvolia.cSupport.Entities.ChangeCustomerWorkHistory"/>.</returns>
    /// <exception cref="DatabaseAccessException">A SQL error occurred or another exception occurred.</exception>
    /// <exception cref="ArgumentNullException">An argument supplied was null.</exception>
    /// <exception cref="EntryNotFoundException">No entry was found for the values supplied.</exception>
    /// <exception cref="ArgumentNullException">The identifier supplied was invalid.</exception>
    private ChangeCustomerWorkHistory Load(ChangeCustomerWorkHistoryBase changeCustomerWorkHistory, EntityQuery entityQuery, bool reTryOnSqlException)
    {
      ValidateEntity(changeCustomerWorkHistory, "changeCustomerWorkHistory");

      IDataReader reader = null;

      try
      {
        reader = GetReader(changeCustomerWorkHistory.LoadSpan, entityQuery);
        // A missing reader is treated the same as an empty result.
        if (reader != null && reader.Read())
        {
          return LoadFromReader((ChangeCustomerWorkHistory)changeCustomerWorkHistory, reader);
        }
        else
        {
          // Unlike the load-span overload, a missing row here is an error, not null. The requested
          // identifier is carried in AdditionalInformation.
          EntryNotFoundException entryNotFoundException = new EntryNotFoundException("No entry was found for the supplied Identifier.");
          entryNotFoundException.AdditionalInformation.Add("Identifier", changeCustomerWorkHistory.Identifier.ToString());
          throw entryNotFoundException;
        }
      }
      catch (SqlException sqlException)
      {
        if (reTryOnSqlException && sqlException.Number == 1205)
        {
          LoggingManager.Publish(String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}",
            Environment.NewLine,
            ExceptionManager.BuildMessage(sqlException)),
            LogEntryLevel.Warning);

          if (reader != null)
          {
            reader.Close();
          }

          return Load(changeCustomerWorkHistory, entityQuery, false);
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
    /// Loads the first <see cref="Fenvolia.cSupport.Entities.ChangeCustomerWorkHistory"/> entity from the database based on query parameters.
    /// </summary>
    /// <param name="loadSpan">The load properties for the entity.</param>
    /// <param name="entityQuery">Query parameters to use when loading the entity.</param>
    /// <returns>A <see cref="Fenvolia.cSupport.Entities.ChangeCustomerWorkHistory"/> object.</returns>
    protected ChangeCustomerWorkHistory Load(ChangeCustomerWorkHistoryLoadSpan loadSpan, EntityQuery entityQuery)
    {
      return Load(loadSpan, entityQuery, true);
    }

    /// <summary>
    /// Loads the first <see cref="Fenvolia.cSupport.Entities.ChangeCustomerWorkHistory"/> entity from the database based on query parameters.
    /// </summary>
    /// <param name="loadSpan">The load properties for the entity.</param>
    /// <param name="entityQuery">Query parameters to use when loading the entity.</param>
    /// <returns>A <see cref="Fenvolia.cSupport.Entities.ChangeCustomerWorkHistory"/> object.</returns>
    /// <exception cref="DatabaseAccessException">A SQL error occurred or another exception occurred.</exception>
    /// <exception cref="ArgumentNullException">An argument supplied was null.</exception>
    private ChangeCustomerWorkHistory Load(ChangeCustomerWorkHistoryLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
    {
      ValidateLoadSpan(loadSpan, "loadSpan");

      IDataReader reader = null;

      try
      {
        reader = GetReader(loadSpan, entityQuery);
        // A missing reader is treated the same as an empty result.
        if (reader != null && reader.Read())
        {
          ChangeCustomerWorkHistory changeCustomerWorkHistory =
            new ChangeCustomerWorkHistory(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan);
            
          return LoadFromReader(changeCustomerWorkHistory, reader);
        }
        else
        {
          // No matching row yields null instead of an exception.
          return null;
        }
      }
      catch (SqlException sqlException)
      {
        if (reTryOnSqlException && sqlException.Number == 1205)
        {
          LoggingManager.Publish(String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}",
            Environment.NewLine,
            ExceptionManager.BuildMessage(sqlException)),
            LogEntryLevel.Warning);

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
    /// Loads a collection of <see cref="Fenvolia.cSupport.Entities.ChangeCustomerWorkHistory"/> objects from the database based on query parameters.
    /// </summary>
    /// <param name="loadSpan">The load properties to use when loading the entities.</param>
    /// <param name="entityQuery">Query parameters to use when loading entities.</param>
    /// <returns>A <see cref="ChangeCustomerWorkHistoryCollection"/> object.</returns>
    protected virtual ChangeCustomerWorkHistoryCollection LoadCollection(ChangeCustomerWorkHistoryLoadSpan loadSpan, EntityQuery entityQuery)
    {
      if (entityQuery != null)
      {
        return LoadCollection(loadSpan, entityQuery, entityQuery.SqlTimeout);
      }
      else
      {
        // Without a query the command timeout falls back to 30 seconds.
        return LoadCollection(loadSpan, entityQuery, 30);
      }
    }

    /// <summary>
    /// Loads a collection of <see cref="Fenvolia.cSupport.Entities.ChangeCustomerWorkHistory"/> objects from the database based on query parameters.
    /// </summary>
    /// <param name="loadSpan">The load properties to use when loading the entities.</param>
    /// <param name="entityQuery">Query parameters to use when loading entities.</param>
    /// <param name="commandTimeout">The execution time in seconds for SQL commands.</param>
    /// <returns>A <see cref="ChangeCustomerWorkHistoryCollection"/> object.</returns>
    protected virtual ChangeCustomerWorkHistoryCollection LoadCollection(ChangeCustomerWorkHistoryLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
    {
      return LoadCollection(loadSpan, entityQuery, commandTimeout, true);
    }

    /// <summary>
    /// Loads a collection of <see cref="Fenvolia.cSupport.Entities.ChangeCustomerWorkHistory"/> objects from the database based on query parameters.
    /// </summary>
    /// <param name="loadSpan">The load properties to use when loading the entities.</param>
    /// <param name="entityQuery">Query parameters to use when loading entities.</param>
    /// <param name="commandTimeout">The execution time in seconds for SQL commands.</param>
    /// <returns>A <see cref="ChangeCustomerWorkHistoryCollection"/> object.</returns>
    /// <exception cref="DatabaseAccessException">A SQL error occurred or another exception occurred.</exception>
    /// <exception cref="ArgumentNullException">An argument supplied was null.</exception>
    private ChangeCustomerWorkHistoryCollection LoadCollection(ChangeCustomerWorkHistoryLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
    {
      ValidateLoadSpan(loadSpan, "loadSpan");

      IDataReader reader = null;
      ChangeCustomerWorkHistoryCollection entities = new ChangeCustomerWorkHistoryCollection();

      try
      {
        reader = GetReader(loadSpan, entityQuery, commandTimeout);
        if (reader != null && reader.Read())
        {
          // IsLoading stays true only while rows are added. If an exception escapes, this
          // collection is not returned.
          entities.IsLoading = true;
          
          ChangeCustomerWorkHistory changeCustomerWorkHistory = null;

          do
          {
            changeCustomerWorkHistory =
              new ChangeCustomerWorkHistory(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan);
            
            entities.Add(LoadFromReader(changeCustomerWorkHistory, reader));
          }
          while (reader.Read());

          entities.IsLoading = false;
        }

        // An empty result returns an empty collection, never null.
        return entities;
      }
      catch (SqlException sqlException)
      {
        if (reTryOnSqlException && sqlException.Number == 1205)
        {
          LoggingManager.Publish(String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}",
            Environment.NewLine,
            ExceptionManager.BuildMessage(sqlException)),
            LogEntryLevel.Warning);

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

    /// <summary>
    /// Gets the count of database rows using the passed in query parameters.
    /// </summary>
    /// <param name="entityQuery">Query parameters that define count criteria.</param>
    /// <returns>Number of <see cref="Fenvolia.cSupport.Entities.ChangeCustomerWorkHistory"/> entities.</returns>
    internal int GetCollectionCount(EntityQuery entityQuery)
    {
      if (entityQuery != null)
      {
        return GetCollectionCount(entityQuery, entityQuery.SqlTimeout);
      }
      else
      {
        // Without a query the count covers the whole table with a 30-second timeout.
        return GetCollectionCount(entityQuery, 30);
      }
    }

    /// <summary>
    /// Gets the count of database rows using the passed in query parameters.
    /// </summary>
    /// <param name="entityQuery">Query parameters that define count criteria.</param>
    /// <param name="commandTimeout">The execution time in seconds for SQL commands.</param>
    /// <returns>Number of <see cref="Fenvolia.cSupport.Entities.ChangeCustomerWorkHistory"/> entities.</returns>
    internal int GetCollectionCount(EntityQuery entityQuery, int commandTimeout)
    {
      return GetCollectionCount(entityQuery, commandTimeout, true);
    }

    /// <summary>
    /// Gets the count of database rows using the passed in query parameters.
    /// </summary>
    /// <param name="entityQuery">Query parameters that define count criteria.</param>
    /// <param name="commandTimeout">The execution time in seconds for SQL commands.</param>
    /// <returns>Number of <see cref="Fenvolia.cSupport.Entities.ChangeCustomerWorkHistory"/> entities.</returns>
    /// <exception cref="DatabaseAccessException">A SQL error occurred or another exception occurred.</exception>
    private int GetCollectionCount(EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
    {
      StringBuilder selectStatement = new StringBuilder();
      selectStatement.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

      if (entityQuery != null)
      {
        selectStatement.Append(
          entityQuery.GetJoinStatement(DataDefinitionsBase.AddJoinsForPropertyName));
        selectStatement.Append(
          entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
      }

      try
      {
        // COUNT uses the same join and where text as the select but no sort or paging, so it gives
        // the total across all pages. Any parameter named in the where clause must already be
        // added by the caller. Nothing here adds or clears parameters, so the retry reuses them.
        return (int)DataAccessService.ExecuteScalar(CommandType.Text, selectStatement.ToString(), commandTimeout);
      }
      catch (SqlException sqlException)
      {
        if (reTryOnSqlException && sqlException.Number == 1205)
        {
          LoggingManager.Publish(String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}",
            Environment.NewLine,
            ExceptionManager.BuildMessage(sqlException)),
            LogEntryLevel.Warning);

          return GetCollectionCount(entityQuery, commandTimeout, false);
        }
        else
        {
          throw;
        }
      }
    }

    /// <summary>
    /// Gets the reader for a <see cref="ChangeCustomerWorkHistory"/> object.
    /// </summary>
    /// <param name="loadSpan">The load properties for the entity.</param>
    /// <param name="entityQuery">Query parameters to use when loading the entity.</param>
    /// <returns>IDataReader.</returns>
    /// <exception cref="DatabaseAccessException">A SQL error occurred or another exception occurred.</exception>
    /// <exception cref="ArgumentNullException">An argument supplied was null.</exception>
    protected IDataReader GetReader(ChangeCustomerWorkHistoryLoadSpan loadSpan, EntityQuery entityQuery)
    {
      // This overload always uses 30 seconds, whatever entityQuery.SqlTimeout holds.
      return GetReader(loadSpan, entityQuery, 30);
    }

    /// <summary>
    /// Gets the reader for a <see cref="ChangeCustomerWorkHistory"/> object.
    /// </summary>
    /// <param name="loadSpan">The load properties for the entity.</param>
    /// <param name="entityQuery">Query parameters to use when loading the entity.</param>
    /// <param name="commandTimeout">The execution time in seconds for SQL commands.</param>
    /// <returns>IDataReader.</returns>
    /// <exception cref="DatabaseAccessException">A SQL error occurred or another exception occurred.</exception>
    /// <exception cref="ArgumentNullException">An argument supplied was null.</exception>
    protected IDataReader GetReader(ChangeCustomerWorkHistoryLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
    {
      ValidateLoadSpan(loadSpan, "loadSpan");

      IDataReader reader = null;
      string selectStatement = GetSelectStatement(loadSpan, entityQuery);

      DataAccessService.Execute(CommandType.Text, selectStatement, out reader, commandTimeout);

      return reader;
    }

    /// <summary>
    /// Loads a <see cref="Fenvolia.cSupport.Entities.ChangeCustomerWorkHistory"/> object from the database using the values in the supplied IDataReader.
    /// </summary>
    /// <param name="changeCustomerWorkHistory">A <see cref="ChangeCustomerWorkHistory"/>.</param>
    /// <param name="reader">A <see cref="IDataReader"/> that represents a <see cref="ChangeCustomerWorkHistory"/> object.</param>
    /// <returns>A <see cref="Fenvolia.cSupport.Entities.ChangeCustomerWorkHistory"/> object.</returns>
    /// <exception cref="ArgumentNullException">An argument supplied was null.</exception>
    protected ChangeCustomerWorkHistory LoadFromReader(ChangeCustomerWorkHistory changeCustomerWorkHistory, IDataReader reader)
    {
      ValidateEntity(changeCustomerWorkHistory, "changeCustomerWorkHistory");

      // When LoadProperties is false, nothing is read and the entity comes back with only its
      // identifier.
      if (changeCustomerWorkHistory.LoadSpan.LoadProperties)
      {
        // Loading status is switched on for these assignments and off again once all properties
        // are read.
        changeCustomerWorkHistory.SetLoadingStatus(true);

        // A property marked dirty is not read, so unsaved changes survive a reload. This test must
        // match GetColumnsToSelect, which leaves the same columns out of the SELECT; reading a
        // column that was not selected would fail.
        if (changeCustomerWorkHistory.LoadSpan.CreatedDate.Load &&
          changeCustomerWorkHistory.LoadSpan.CreatedDate.State != LoadSpanState.Dirty)
        {
          // A NULL column comes back as the given default: MinValue for the date, an empty string
          // for text, false for the flag, 0 for the owner.
          changeCustomerWorkHistory.CreatedDate = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.CreatedDate, DateTime.MinValue);
        }
        if (changeCustomerWorkHistory.LoadSpan.Entry.Load &&
          changeCustomerWorkHistory.LoadSpan.Entry.State != LoadSpanState.Dirty)
        {
          changeCustomerWorkHistory.Entry = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Entry, String.Empty);
        }
        if (changeCustomerWorkHistory.LoadSpan.ChangeNumber.Load &&
          changeCustomerWorkHistory.LoadSpan.ChangeNumber.State != LoadSpanState.Dirty)
        {
          changeCustomerWorkHistory.ChangeNumber = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.ChangeNumber, String.Empty);
        }
        if (changeCustomerWorkHistory.LoadSpan.IsSystemCreated.Load &&
          changeCustomerWorkHistory.LoadSpan.IsSystemCreated.State != LoadSpanState.Dirty)
        {
          changeCustomerWorkHistory.IsSystemCreated = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.IsSystemCreated, false);
        }

        int ownerIdentifier = 0;
        if (changeCustomerWorkHistory.LoadSpan.Owner.Load &&
          changeCustomerWorkHistory.LoadSpan.Owner.State != LoadSpanState.Dirty)
        {
          ownerIdentifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.OwnerIdentifier, 0);
          // An owner identifier of 0 or NULL gives an empty SupportRepresentative, never null.
          // When the identifier matches the current Owner, the existing object and whatever it
          // already holds are kept.
          if (ownerIdentifier > 0)
          {
            if (ownerIdentifier != changeCustomerWorkHistory.Owner.Identifier)
            {
              changeCustomerWorkHistory.Owner = new SupportRepresentative(ownerIdentifier);
            }
          }
          else
          {
            changeCustomerWorkHistory.Owner = new SupportRepresentative();
          }
        }

        changeCustomerWorkHistory.SetLoadingStatus(false);
      }

      return changeCustomerWorkHistory;
    }

    /// <summary>
    /// A method that generates the select statement for the current <seealso cref="Fenvolia.cSupport.Entities.ChangeCustomerWorkHistory"/> object.
    /// </summary>
    /// <param name="loadSpan">The load properties for the entity.</param>
    /// <param name="entityQuery">Query parameters to use when loading the entity.</param>
    /// <returns>The generated select statement.</returns>
    /// <exception cref="ArgumentNullException">Thrown when an supplied argument is null.</exception>
    protected string GetSelectStatement(ChangeCustomerWorkHistoryLoadSpan loadSpan, EntityQuery entityQuery)
    {
      ValidateLoadSpan(loadSpan, "loadSpan");

      // Always load the identifier
      StringBuilder selectStatement = new StringBuilder("SELECT ");

      string columns = GetColumnsToSelect(loadSpan);
      selectStatement.Append(columns);

      if (entityQuery != null && entityQuery.EnablePaging)
      {
        selectStatement.Append(", ROW_NUMBER() OVER(ORDER BY ");
        // Without a sort expression, rows are numbered by identifier, so each page is a fixed
        // slice of the rows.
        if (String.IsNullOrEmpty(entityQuery.SortExpression))
        {
          selectStatement.Append(String.Format("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier));
        }
        else
        {
          selectStatement.Append(
            entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
        }
        selectStatement.Append(") as RowNum");
      }

      selectStatement.AppendFormat(" FROM {0} ", DataDefinitionsBase.Table);

      if (entityQuery != null)
      {
        selectStatement.Append(
          entityQuery.GetJoinStatement(DataDefinitionsBase.AddJoinsForPropertyName));
        selectStatement.Append(
          entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
      }

      if (entityQuery != null)
      {
        // Under paging the order is applied through the ROW_NUMBER OVER clause instead. SQL Server
        // rejects ORDER BY inside a derived table without TOP, so appending it here would break
        // the paged query.
        if (!String.IsNullOrEmpty(entityQuery.SortExpression))
        {
          // Only use the sort expression if paging is not enabled
          if (!entityQuery.EnablePaging)
          {
            selectStatement.AppendFormat(" ORDER BY {0}",
              entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
          }
        }
      }

      if (entityQuery != null && entityQuery.EnablePaging)
      {
        // Paging wraps the query in a derived table aliased with the table name, so the outer
        // SELECT can reuse the same TABLE.COLUMN list. RowNum is filtered there but never
        // returned. StartRowIndex is zero-based: StartRowIndex 20 and MaximumRows 10 give RowNum
        // BETWEEN 21 AND 30.
        selectStatement.Insert(0, String.Format("SELECT {0} FROM (", columns));
        selectStatement.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum",
          DataDefinitionsBase.Table,
          (entityQuery.StartRowIndex + 1).ToString(),
          (entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
      }

      return selectStatement.ToString();
    }

    /// <summary>
    /// Gets the columns to select for the given load span.
    /// </summary>
    /// <param name="loadSpan">The load properties for the entity.</param>
    /// <returns>The columns to select for the given load span.</returns>
    protected string GetColumnsToSelect(ChangeCustomerWorkHistoryLoadSpan loadSpan)
    {
      StringBuilder columnsToSelect = new StringBuilder();
      // The identifier is always selected first. Every column is qualified with the table name, so
      // it stays unambiguous when the REPS join brings its own ID column. The paged outer SELECT
      // also reuses this list against the derived table.
      columnsToSelect.AppendFormat("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

      // Must stay in step with LoadFromReader: a column is selected exactly when that method will
      // read it.
      if (loadSpan.CreatedDate.Load &&
        loadSpan.CreatedDate.State != LoadSpanState.Dirty)
      {
        columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.CreatedDate);
      }
      if (loadSpan.Entry.Load &&
        loadSpan.Entry.State != LoadSpanState.Dirty)
      {
        columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Entry);
      }
      if (loadSpan.ChangeNumber.Load &&
        loadSpan.ChangeNumber.State != LoadSpanState.Dirty)
      {
        columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ChangeNumber);
      }
      if (loadSpan.IsSystemCreated.Load &&
        loadSpan.IsSystemCreated.State != LoadSpanState.Dirty)
      {
        columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.IsSystemCreated);
      }
      if (loadSpan.Owner.Load &&
        loadSpan.Owner.State != LoadSpanState.Dirty)
      {
        columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.OwnerIdentifier);
      }

      return columnsToSelect.ToString();
    }

    #endregion
  }
}
