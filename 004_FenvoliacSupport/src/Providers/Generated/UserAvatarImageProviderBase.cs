/*
 * Reads and writes rows of the USER_AVATAR_IMAGES table for UserAvatarImage entities by building
 * SQL text by hand and running it through the shared DataAccessService. A load span on each entity
 * decides which columns are selected, which are read back into the entity, and which are written
 * on insert and update. Parameters live on DataAccessService between the add and the execute, so
 * each method adds them just before its statement and clears them in a finally block. Every
 * SELECT, INSERT, UPDATE and COUNT catches SqlException number 1205 (SQL Server's deadlock-victim
 * error), logs a warning and runs once more with retrying turned off; any other SqlException is
 * rethrown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.Data.Access;
using Fenvolia.Exceptions;
using Fenvolia.LoggingManagement;
using System.Data.SqlClient;

namespace Fenvolia.cSupport.Providers.Generated
{
  /// <summary>
  /// Subclasses such as UserAvatarImageProvider and UserAvatarImageCollectionProvider add deletes
  /// and collection queries on top of the protected loaders below.
  /// </summary>
  internal abstract class UserAvatarImageProviderBase : ProviderBase
  {
    /// <summary>
    /// Creates an entity that holds only the identifier and load span, then lets Load fill it; if
    /// no row has that ID, Load throws EntryNotFoundException rather than returning null.
    /// </summary>
    internal virtual UserAvatarImage Get(int identifier, UserAvatarImageLoadSpan loadSpan)
    {
      this.ValidateIdentifier(identifier);
      this.ValidateLoadSpan(loadSpan, "loadSpan");

      UserAvatarImage userAvatarImage = new UserAvatarImage(identifier, loadSpan);

      return this.Load(userAvatarImage);
    }

    /// <summary>
    /// Fills the given object in place; the return value can be dropped because LoadFromReader
    /// hands back the same instance it was given.
    /// </summary>
    internal virtual void Fill(UserAvatarImageBase userAvatarImage)
    {
      this.Load(userAvatarImage);
    }

    internal virtual void Insert(UserAvatarImage userAvatarImage)
    {
      this.Insert(userAvatarImage, true);
    }

    /// <summary>
    /// The internal overload passes true, so a deadlocked insert is retried at most once: the
    /// nested call passes false and any second 1205 error is rethrown.
    /// </summary>
    private void Insert(UserAvatarImage userAvatarImage, bool reTryOnSqlException)
    {
      this.ValidateEntity(userAvatarImage, "userAvatarImage", false);
      this.ValidateLoadSpan(userAvatarImage.LoadSpan, "userAvatarImage.LoadSpan");

      // Stays 0 unless the output parameter is read after a successful execute.
      int identity = 0;

      try
      {
        StringBuilder insertStatement = new StringBuilder("INSERT INTO USER_AVATAR_IMAGES");

        // With nothing dirty the row is inserted with DEFAULT VALUES; otherwise only dirty columns
        // are listed.
        bool loadSpanIsDirty = userAvatarImage.LoadSpan.IsDirty;

        if (loadSpanIsDirty)
        {
          insertStatement.Append(" (");

          StringBuilder valueStatement = new StringBuilder(" VALUES (");

          // Only a dirty ImageData is written, and a null value is sent as DBNull.Value so the
          // column gets SQL NULL.
          if (userAvatarImage.LoadSpan.ImageData.State == LoadSpanState.Dirty)
          {
            if (userAvatarImage.ImageData == null)
            {
              this.DataAccessService.AddParameter("@ImageData", UserAvatarImageProviderBase.DataDefinitionsBase.ImageDataColumn, DBNull.Value);
            }
            else
            {
              this.DataAccessService.AddParameter("@ImageData", UserAvatarImageProviderBase.DataDefinitionsBase.ImageDataColumn, userAvatarImage.ImageData);
            }

            insertStatement.AppendFormat("[{0}],", UserAvatarImageProviderBase.DataDefinitionsBase.ImageData);
            valueStatement.Append("@ImageData,");
          }

          // Each column and each value ends with a comma, so the last character is cut before the
          // lists are closed. For a dirty ImageData the finished text is INSERT INTO
          // USER_AVATAR_IMAGES ([IMAGE_DATA]) VALUES (@ImageData) SET @identifier =
          // SCOPE_IDENTITY().
          insertStatement.Remove(insertStatement.Length - 1, 1);
          valueStatement.Remove(valueStatement.Length - 1, 1);
          valueStatement.Append(")");
          insertStatement.Append(")");
          insertStatement.Append(valueStatement.ToString());
        }
        else
        {
          insertStatement.Append(" DEFAULT VALUES");
        }

        // Four-byte output parameter that receives the new row's identity from the SET appended
        // below, which runs in the same batch.
        this.DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Int32, 4);

        // SCOPE_IDENTITY() returns the identity created in this scope, so an identity inserted by
        // another session at the same moment is not picked up.
        insertStatement.Append(" SET @identifier = SCOPE_IDENTITY()");

        this.DataAccessService.Execute(CommandType.Text, insertStatement.ToString());

        this.DataAccessService.GetParameterValue("@identifier", out identity);
      }
      catch (SqlException ex)
      {
        // The statement has been terminated, is the reason it would be good to retry the statement
        if (reTryOnSqlException && ex.Number == 1205)
        {
          LoggingManager.Publish(string.Format("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Warning);
          // Cleared first because the nested call adds @ImageData and @identifier again under the
          // same names.
          this.DataAccessService.ClearParameters();
          this.Insert(userAvatarImage, false);
          // Without this return, execution would fall through to SetIdentifier and overwrite the
          // identifier the retry already set with the 0 still held in this call.
          return;
        }
        else
        {
          throw;
        }
      }
      finally
      {
        // Runs on success, on rethrow and after a retry, so no parameter carries over to the next
        // statement on DataAccessService.
        this.DataAccessService.ClearParameters();
      }

      // Reached only when this call's own execute succeeded.
      userAvatarImage.SetIdentifier(identity);
    }

    internal virtual void Update(UserAvatarImage userAvatarImage)
    {
      this.Update(userAvatarImage, true);
    }

    /// <summary>
    /// Same once-only retry on error 1205 as Insert.
    /// </summary>
    private void Update(UserAvatarImage userAvatarImage, bool reTryOnSqlException)
    {
      this.ValidateEntity(userAvatarImage, "userAvatarImage");
      this.ValidateLoadSpan(userAvatarImage.LoadSpan, "userAvatarImage.LoadSpan");

      // When the span reports no dirty base value, nothing is sent to the database.
      if (!userAvatarImage.LoadSpan.IsBaseDirty)
      {
        return;
      }

      StringBuilder updateStatement = new StringBuilder("UPDATE USER_AVATAR_IMAGES SET ");

      try
      {
        if (userAvatarImage.LoadSpan.ImageData.State == LoadSpanState.Dirty)
        {
          if (userAvatarImage.ImageData == null)
          {
            this.DataAccessService.AddParameter("@ImageData", UserAvatarImageProviderBase.DataDefinitionsBase.ImageDataColumn, DBNull.Value);
          }
          else
          {
            this.DataAccessService.AddParameter("@ImageData", UserAvatarImageProviderBase.DataDefinitionsBase.ImageDataColumn, userAvatarImage.ImageData);
          }

          // Produces [IMAGE_DATA] = @ImageData, with a trailing comma that is cut below.
          updateStatement.AppendFormat("[{0}]{1}", UserAvatarImageProviderBase.DataDefinitionsBase.ImageData, " = @ImageData,");
        }

        // For a dirty ImageData the statement becomes UPDATE USER_AVATAR_IMAGES SET [IMAGE_DATA] =
        // @ImageData WHERE ID = @identifier.
        updateStatement.Remove(updateStatement.Length - 1, 1);
        updateStatement.Append(" WHERE ID = @identifier");

        // The row is matched on the entity's Identifier, bound after the SET parameters.
        this.DataAccessService.AddParameter("@identifier", UserAvatarImageProviderBase.DataDefinitionsBase.IdentifierColumn, userAvatarImage.Identifier);

        this.DataAccessService.Execute(CommandType.Text, updateStatement.ToString());
      }
      catch (SqlException ex)
      {
        // The statement has been terminated, is the reason it would be good to retry the select again
        if (reTryOnSqlException && ex.Number == 1205)
        {
          LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Warning);
          // Cleared so the retried call can add the same parameter names again.
          this.DataAccessService.ClearParameters();
          this.Update(userAvatarImage, false);
        }
        else
        {
          throw;
        }
      }
      finally
      {
        this.DataAccessService.ClearParameters();
      }
    }

    protected UserAvatarImage Load(UserAvatarImageBase userAvatarImage)
    {
      this.ValidateEntity(userAvatarImage, "userAvatarImage");

      EntityQuery entityQuery = new EntityQuery();
      // Yields USER_AVATAR_IMAGES.ID = @identifier.
      entityQuery.CustomWhereCondition = string.Format("{0}.{1} = @identifier", UserAvatarImageProvider.DataDefinitions.Table, UserAvatarImageProvider.DataDefinitions.Identifier);

      try
      {
        this.DataAccessService.AddParameter("@identifier", UserAvatarImageProvider.DataDefinitions.IdentifierColumn, userAvatarImage.Identifier);

        return this.Load(userAvatarImage, entityQuery);
      }
      finally
      {
        this.DataAccessService.ClearParameters();
      }
    }

    protected UserAvatarImage Load(UserAvatarImageBase userAvatarImage, EntityQuery entityQuery)
    {
      return this.Load(userAvatarImage, entityQuery, true);
    }

    /// <summary>
    /// Reads only the first row. A missing row throws EntryNotFoundException carrying the
    /// identifier. The object passed in must really be a UserAvatarImage, because it is cast before
    /// filling.
    /// </summary>
    private UserAvatarImage Load(UserAvatarImageBase userAvatarImage, EntityQuery entityQuery, bool reTryOnSqlException)
    {
      this.ValidateEntity(userAvatarImage, "userAvatarImage");

      IDataReader reader = null;

      try
      {
        reader = this.GetReader(userAvatarImage.LoadSpan, entityQuery);

        if (reader != null && reader.Read())
        {
          return this.LoadFromReader((UserAvatarImage)userAvatarImage, reader);
        }
        else
        {
          EntryNotFoundException exception = new EntryNotFoundException("No entry was found for the supplied Identifier.");

          exception.AdditionalInformation.Add("Identifier", userAvatarImage.Identifier.ToString());

          throw exception;
        }
      }
      catch (SqlException ex)
      {
        // The statement has been terminated, is the reason it would be good to retry the select again
        if (reTryOnSqlException && ex.Number == 1205)
        {
          LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Warning);

          // The reader is closed before the retry opens a new one. Parameters are not cleared
          // here, so the @identifier added by the caller is still bound when the SELECT runs
          // again.
          if (reader != null)
          {
            reader.Close();
          }

          return this.Load(userAvatarImage, entityQuery, false);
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

    protected UserAvatarImage Load(UserAvatarImageLoadSpan loadSpan, EntityQuery entityQuery)
    {
      return this.Load(loadSpan, entityQuery, true);
    }

    /// <summary>
    /// Unlike the entity overload, this one builds a new entity from the ID column of the first row
    /// and returns null when no row matches; any further rows are ignored.
    /// </summary>
    private UserAvatarImage Load(UserAvatarImageLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
    {
      this.ValidateLoadSpan(loadSpan, "loadSpan");

      IDataReader reader = null;

      try
      {
        reader = this.GetReader(loadSpan, entityQuery);

        if (reader != null && reader.Read())
        {
          return this.LoadFromReader(new UserAvatarImage(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan), reader);
        }
        else
        {
          return null;
        }
      }
      catch (SqlException ex)
      {
        // The statement has been terminated, is the reason it would be good to retry the select again
        if (reTryOnSqlException && ex.Number == 1205)
        {
          LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Warning);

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
    /// With no query the timeout passed on is 30; otherwise the query's SqlTimeout is used.
    /// </summary>
    protected virtual UserAvatarImageCollection LoadCollection(UserAvatarImageLoadSpan loadSpan, EntityQuery entityQuery)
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

    protected virtual UserAvatarImageCollection LoadCollection(UserAvatarImageLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
    {
      return this.LoadCollection(loadSpan, entityQuery, commandTimeout, true);
    }

    /// <summary>
    /// Returns an empty collection, never null, when no row matches; IsLoading is true only while
    /// rows are being added.
    /// </summary>
    private UserAvatarImageCollection LoadCollection(UserAvatarImageLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
    {
      this.ValidateLoadSpan(loadSpan, "loadSpan");

      IDataReader reader = null;
      UserAvatarImageCollection collection = new UserAvatarImageCollection();

      try
      {
        reader = this.GetReader(loadSpan, entityQuery, commandTimeout);

        if (reader != null && reader.Read())
        {
          collection.IsLoading = true;

          UserAvatarImage userAvatarImage = null;

          do
          {
            // The identifier comes from the ID column, which GetColumnsToSelect always selects; 0
            // is the fallback passed to GetValueFromReader.
            userAvatarImage = new UserAvatarImage(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan);

            collection.Add(this.LoadFromReader(userAvatarImage, reader));
          }
          while (reader.Read());

          collection.IsLoading = false;
        }

        return collection;
      }
      catch (SqlException ex)
      {
        // The statement has been terminated, is the reason it would be good to retry the select again
        if (reTryOnSqlException && ex.Number == 1205)
        {
          LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Warning);

          if (reader != null)
          {
            reader.Close();
          }

          // The nested call builds its own new collection, so rows added here before the deadlock
          // are not carried into the result.
          return this.LoadCollection(loadSpan, entityQuery, commandTimeout, false);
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
        return this.GetCollectionCount(entityQuery, entityQuery.SqlTimeout);
      }
      else
      {
        return this.GetCollectionCount(entityQuery, 30);
      }
    }

    internal int GetCollectionCount(EntityQuery entityQuery, int commandTimeout)
    {
      return this.GetCollectionCount(entityQuery, commandTimeout, true);
    }

    /// <summary>
    /// Counts IDs using the query's joins and where clause but ignores its sort and paging; with a
    /// null query every row is counted. The text starts as SELECT COUNT(USER_AVATAR_IMAGES.ID) FROM
    /// USER_AVATAR_IMAGES.
    /// </summary>
    private int GetCollectionCount(EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
    {
      StringBuilder sql = new StringBuilder();

      sql.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", UserAvatarImageProvider.DataDefinitions.Table, UserAvatarImageProvider.DataDefinitions.Identifier);

      if (entityQuery != null)
      {
        sql.Append(entityQuery.GetJoinStatement(null));

        sql.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
      }

      try
      {
        // Nothing is cleared here, so any parameters the caller added stay bound for this
        // statement and for the retry.
        return (int)this.DataAccessService.ExecuteScalar(CommandType.Text, sql.ToString(), commandTimeout);
      }
      catch (SqlException ex)
      {
        // The statement has been terminated, is the reason it would be good to retry the select again
        if (reTryOnSqlException && ex.Number == 1205)
        {
          LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Warning);

          return this.GetCollectionCount(entityQuery, commandTimeout, false);
        }
        else
        {
          throw;
        }
      }
    }

    /// <summary>
    /// Always passes a timeout of 30, whatever SqlTimeout the query holds.
    /// </summary>
    protected IDataReader GetReader(UserAvatarImageLoadSpan loadSpan, EntityQuery entityQuery)
    {
      return this.GetReader(loadSpan, entityQuery, 30);
    }

    /// <summary>
    /// The caller owns the returned reader and must close it; the loaders in this class do so in
    /// their finally blocks.
    /// </summary>
    protected IDataReader GetReader(UserAvatarImageLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
    {
      this.ValidateLoadSpan(loadSpan, "loadSpan");

      IDataReader reader = null;

      string sql = this.GetSelectStatement(loadSpan, entityQuery);

      this.DataAccessService.Execute(CommandType.Text, sql, out reader, commandTimeout);

      return reader;
    }

    /// <summary>
    /// Copies ImageData from the current row only when the span asks for it and the entity holds no
    /// unsaved change to it. This is the same test GetColumnsToSelect uses, so when the reader came
    /// from the same span the column is always in the select list.
    /// </summary>
    protected UserAvatarImage LoadFromReader(UserAvatarImage userAvatarImage, IDataReader reader)
    {
      this.ValidateEntity(userAvatarImage, "userAvatarImage");

      // With LoadProperties false the entity comes back holding only its identifier.
      if (userAvatarImage.LoadSpan.LoadProperties)
      {
        userAvatarImage.SetLoadingStatus(true);

        if (userAvatarImage.LoadSpan.ImageData.Load && userAvatarImage.LoadSpan.ImageData.State != LoadSpanState.Dirty)
        {
          userAvatarImage.ImageData = (byte[])DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.ImageData, null);
        }

        userAvatarImage.SetLoadingStatus(false);
      }

      return userAvatarImage;
    }

    /// <summary>
    /// Example with paging, StartRowIndex 20, MaximumRows 10 and no sort: SELECT cols FROM (SELECT
    /// cols, ROW_NUMBER() OVER(ORDER BY USER_AVATAR_IMAGES.ID) as RowNum FROM USER_AVATAR_IMAGES
    /// joins where) as USER_AVATAR_IMAGES WHERE RowNum BETWEEN 21 AND 30 ORDER BY RowNum.
    /// </summary>
    protected string GetSelectStatement(UserAvatarImageLoadSpan loadSpan, EntityQuery entityQuery)
    {
      this.ValidateLoadSpan(loadSpan, "loadSpan");

      StringBuilder selectStatement = new StringBuilder("SELECT ");

      string columnsToSelect = this.GetColumnsToSelect(loadSpan);

      selectStatement.Append(columnsToSelect);

      if (entityQuery != null && entityQuery.EnablePaging)
      {
        selectStatement.Append(", ROW_NUMBER() OVER(ORDER BY ");

        if (string.IsNullOrEmpty(entityQuery.SortExpression))
        {
          selectStatement.Append(string.Format("{0}.{1}", UserAvatarImageProvider.DataDefinitions.Table, UserAvatarImageProvider.DataDefinitions.Identifier));
        }
        else
        {
          selectStatement.Append(entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
        }

        selectStatement.Append(") as RowNum");
      }

      selectStatement.AppendFormat(" FROM {0} ", UserAvatarImageProvider.DataDefinitions.Table);

      if (entityQuery != null)
      {
        selectStatement.Append(entityQuery.GetJoinStatement(null));

        selectStatement.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
      }

      // Without paging the sort becomes a plain ORDER BY; with paging it already sits inside
      // ROW_NUMBER().
      if (entityQuery != null && !string.IsNullOrEmpty(entityQuery.SortExpression) && !entityQuery.EnablePaging)
      {
        selectStatement.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
      }

      if (entityQuery != null && entityQuery.EnablePaging)
      {
        // The outer select reuses the same column list, so RowNum itself is not returned. The
        // inner query is aliased with the table name, so prefixes such as USER_AVATAR_IMAGES.ID
        // still resolve against it.
        selectStatement.Insert(0, string.Format("SELECT {0} FROM (", columnsToSelect));
        // StartRowIndex counts from zero and RowNum from one, which is why 1 is added to the lower
        // bound.
        selectStatement.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", UserAvatarImageProvider.DataDefinitions.Table, (entityQuery.StartRowIndex + 1).ToString(), (entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
      }

      return selectStatement.ToString();
    }

    /// <summary>
    /// ID always comes first. IMAGE_DATA is added only when the span loads it and holds no dirty
    /// value, giving for example USER_AVATAR_IMAGES.ID, USER_AVATAR_IMAGES.[IMAGE_DATA].
    /// </summary>
    protected string GetColumnsToSelect(UserAvatarImageLoadSpan loadSpan)
    {
      StringBuilder columns = new StringBuilder();

      columns.AppendFormat("{0}.{1}", UserAvatarImageProvider.DataDefinitions.Table, UserAvatarImageProvider.DataDefinitions.Identifier);

      if (loadSpan.ImageData.Load && loadSpan.ImageData.State != LoadSpanState.Dirty)
      {
        columns.AppendFormat(", {0}.[{1}]", UserAvatarImageProvider.DataDefinitions.Table, UserAvatarImageProvider.DataDefinitions.ImageData);
      }

      return columns.ToString();
    }

    /// <summary>
    /// Column names and parameter types for USER_AVATAR_IMAGES, used by the SQL builders and
    /// parameter calls above.
    /// </summary>
    internal class DataDefinitionsBase
    {
      public const string Table = @"USER_AVATAR_IMAGES";
      public const string Identifier = @"ID";
      public const string ImageData = @"IMAGE_DATA";

      /// <summary>
      /// Maps a property name at the start of a sort or filter fragment to its qualified column.
      /// "ImageData DESC" with no alias becomes USER_AVATAR_IMAGES.IMAGE_DATA DESC, and
      /// "Identifier" becomes USER_AVATAR_IMAGES.ID. Any text that is neither exactly a name nor a
      /// name followed by a space throws NotSupportedException.
      /// </summary>
      public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
      {
        if (string.IsNullOrEmpty(tableAlias))
        {
          tableAlias = Table;
        }

        string alias = tableAlias + ".";

        if (valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier "))
        {
          // Replace changes every occurrence of the word in the fragment, not only the first one.
          return valueContainingPropertyName.Replace("Identifier", alias + Identifier);
        }
        else if (valueContainingPropertyName.Equals("ImageData") || valueContainingPropertyName.StartsWith("ImageData "))
        {
          return valueContainingPropertyName.Replace("ImageData", alias + ImageData);
        }
        else
        {
          throw new System.NotSupportedException(string.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
        }
      }

      public static readonly ColumnInfo IdentifierColumn = new ColumnInfo(Identifier, ParameterType.Int32);
      public static readonly ColumnInfo ImageDataColumn = new ColumnInfo(ImageData, ParameterType.Object);
    }
  }
}
