using System;
using System.Data;

using Fenvolia.cSupport.Entities.LoadSpans;

using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Providers.Generated;
using Fenvolia.Data.Access;

namespace Fenvolia.cSupport.Providers
{
  /// <summary>
  /// <para>The EventLogEntryCollectionProvider type. This type supports the cSupport Entity infrastructure and is
  /// not intended to be used directly from your code. This type is registered with the cSupport.EventLogEntryCollectionProvider entity.</para>
  /// </summary>
  internal class EventLogEntryCollectionProvider : EventLogEntryProviderBase
  {
    #region IProvider Implementations

    /// <summary>
    /// This method calls the base class LoadCollection method.
    /// </summary>
    /// <param name="loadSpan">The loadspan.</param>
    internal EventLogEntryCollection Get(EventLogEntryLoadSpan loadSpan)
    {
      //Validate method parameters
      ValidateLoadSpan(loadSpan, "loadSpan");

      //Retrieve collections
      return base.LoadCollection(loadSpan, null);
    }

    /// <summary>
    /// Unlike the one-argument overload, which passes a null query to load every entry, this
    /// overload requires a query.
    /// </summary>
    internal EventLogEntryCollection Get(EntityQuery query, EventLogEntryLoadSpan loadSpan)
    {
      //Validate method parameters
      if (query == null)
        throw new ArgumentNullException("query");
      
      ValidateLoadSpan(loadSpan, "loadSpan");

      //Retrieve collections
      return base.LoadCollection(loadSpan, query);
    }

    /// <summary>
    /// This method returns all matching rows as a dataset with the given info
    /// </summary>
    internal DataSet GetAsDataSet()
    {
      DataSet retDataSet;
      try
      {

        //Create the sql statement needed to get the event log entry data
        string sqlQueryText =
          string.Format(@"
              SELECT {0}
                  ,{1}
                  ,{2}
                  ,{3}
                  ,{4}
                  ,{5}
              FROM {6}",
            DataDefinitions.IdentifierColumn, //0
            DataDefinitions.DateColumn, //1
            DataDefinitions.TypeColumn, //2
            DataDefinitions.SourceColumn, //3
          DataDefinitions.EventIDColumn, //4
            DataDefinitions.EntryColumn, //5
            DataDefinitions.Table //6
            );

        //Execute the sql
        DataAccessService.Execute(CommandType.Text, sqlQueryText, DataDefinitions.Table, out retDataSet);
      }
      finally
      {
        // This runs even when Execute throws, so no parameters stay on DataAccessService for the
        // next command.
        DataAccessService.ClearParameters();
      }
      return retDataSet;
    }

    internal DataSet GetAsPagedDataSet(int startRowIndex, int maximumRows, string sortExpression)
    {
      //SQL Server is not zero indexed, so we need to handle that
      startRowIndex++;

      //Only a known column with an optional direction may be used for sorting
      if (!IsValidSortExpression(sortExpression))
        sortExpression = String.Empty;

      //Reformat sort expression
      if (sortExpression == String.Empty)
      {
        // Empty or rejected expressions sort newest first. Style 121 gives yyyy-mm-dd
        // hh:mi:ss.mmm, whose text order matches date order.
        sortExpression = String.Format("CONVERT(nvarchar(25),{0},121) DESC", "DATE_TIME");
      }
      else if (sortExpression.IndexOf("DATE_TIME") != -1)
      {
        // The caller's ASC or DESC is kept; only the column is wrapped in the same style-121
        // conversion.
        sortExpression = sortExpression.Replace("DATE_TIME", String.Format("CONVERT(nvarchar(25),{0},121)", "DATE_TIME"));
      }
      else if (sortExpression.ToUpperInvariant().IndexOf("ENTRY") != -1)
      {
        sortExpression = sortExpression.ToUpperInvariant().Replace("ENTRY", String.Format("CONVERT(nvarchar(max),{0})", "ENTRY"));
      }

      DataSet retDataSet;
      // TMPID numbers the IDs from 1 in sort order. SET ROWCOUNT @maxRow caps the insert at the
      // last wanted row, SET ROWCOUNT @maximumRows caps the join, and SET ROWCOUNT 0 restores
      // unlimited rows for the connection.
      try
      {
        //Create the sql statement needed to get the event log entry data and insert it into the temp table
        string sqlQueryText =
          string.Format(@"
                    DECLARE @TempItems TABLE
                    (
                       TMPID int IDENTITY,
                       ID int
                    )
                     
                    DECLARE @maxRow int

                    SET @maxRow = (@startRowIndex + @maximumRows) - 1 

                    SET ROWCOUNT @maxRow

                    INSERT INTO @TempItems ({0})
                    SELECT {0}
                    FROM {6}
                    ORDER BY {7}

                    SET ROWCOUNT @maximumRows

                    SELECT e.{0}
                          ,e.{1}
                          ,e.{2}
                          ,e.{3}
                          ,e.{4}
                          ,e.{5}
                    FROM @TempItems t
                       INNER JOIN {6} e ON
                           e.{0} = t.ID  
                    WHERE t.TMPID >= @startRowIndex

                    SET ROWCOUNT 0",
            DataDefinitions.IdentifierColumn,  //0
            DataDefinitions.DateColumn, //1
            DataDefinitions.TypeColumn, //2
            DataDefinitions.SourceColumn, //3
            DataDefinitions.EventIDColumn, //4
            DataDefinitions.EntryColumn, //5
            DataDefinitions.Table, //6
            sortExpression //7
            );

        DataAccessService.AddParameter("@startRowIndex", ParameterDirection.Input, ParameterType.Int, 4, startRowIndex);
        DataAccessService.AddParameter("@maximumRows", ParameterDirection.Input, ParameterType.Int, 4, maximumRows);

        //Execute the sql
        DataAccessService.Execute(CommandType.Text, sqlQueryText, DataDefinitions.Table, out retDataSet);

      }
      finally
      {
        DataAccessService.ClearParameters();
      }
      return retDataSet;
    }


    /// <summary>
    /// This method returns a count of all the matching row
    /// </summary>
    /// <returns></returns>
    internal int GetCount()
    {

      string sqlQueryText =
        string.Format(@"SELECT COUNT({0}.{1}) FROM {0}",
          DataDefinitions.Table,
          DataDefinitions.IdentifierColumn
        );

      // COUNT returns an int and gives 0 on an empty table, so the unboxing cast never sees null.
      return (int)DataAccessService.ExecuteScalar(CommandType.Text, sqlQueryText);
    }

    /// <summary>
    /// Checks that the sort expression is a known column, optionally followed by ASC or DESC
    /// </summary>
    private static bool IsValidSortExpression(string sortExpression)
    {
      if (String.IsNullOrEmpty(sortExpression))
        return false;

      // Whitespace-only input yields no parts and is rejected; repeated inner spaces are ignored.
      string[] parts = sortExpression.Trim().Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
      if (parts.Length < 1 || parts.Length > 2)
        return false;

      string[] columns = { "ID", "DATE_TIME", "TYPE", "SOURCE", "EVENT_ID", "ENTRY" };
      // Both the column and the direction are matched case-insensitively.
      if (Array.IndexOf(columns, parts[0].ToUpperInvariant()) == -1)
        return false;

      return parts.Length == 1
        || String.Equals(parts[1], "ASC", StringComparison.OrdinalIgnoreCase)
        || String.Equals(parts[1], "DESC", StringComparison.OrdinalIgnoreCase);
    }

    #endregion

    #region Internal Types

    /// <summary>
    /// The new modifier hides the inherited DataDefinitions, so column and table names here come
    /// from EventLogEntryProvider.DataDefinitions.
    /// </summary>
    new private class DataDefinitions : EventLogEntryProvider.DataDefinitions
    {
    }

    #endregion
  }
}
