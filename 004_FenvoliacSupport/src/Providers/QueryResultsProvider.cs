/*
 * Builds SQL Server statements as text and runs them through DataAccessService. They feed paged
 * result grids, category groupings, chart group counts, and gauge rows and counts for a query. The
 * source is either the query's view or its preview SQL wrapped as a derived table. The "Me"
 * filters come from GetTotalMeFilter, which returns a WHERE fragment and also adds the matching
 * parameters (@me, @defaultGroup, @location) to DataAccessService. That call therefore has to come
 * before Execute, and the parameters stay on the service until the ClearParameters call in the
 * caller's finally block. Date-grouped methods get day-month-year text back from SQL and reparse
 * it with the Italian culture, so day and month are not swapped.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Text;

using Fenvolia.Data.Access;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Providers
{
    /// <summary>
    /// Declares no fields beyond two constants, so every call builds fresh SQL; the only thing
    /// carried between steps of a call is the parameter list held by DataAccessService between
    /// AddParameter and ClearParameters.
    /// </summary>
    internal class QueryResultsProvider : ProviderBase
    {
        #region Constant Declaration
        internal const string columnNameConstant = "ColumnName";
        /// <summary>
        /// Indents the generated SQL lines; it is whitespace only and does not change what the
        /// statements mean.
        /// </summary>
        internal const char tabConstant = '\t';
        #endregion Constant Declaration

        #region Results Manager Calls
        /// <summary>
        /// Returns one page of a query's rows. An inner SELECT lists the definition's columns plus
        /// ROW_NUMBER over sortExpression, applies the access-table join and filterExpression, and
        /// the outer SELECT keeps the rows whose number falls in the page window. For startRowIndex
        /// 20 and maximumRows 10 the window is RowNumber 21 to 30, returned in that order with the
        /// number exposed as [Row]. sortExpression and filterExpression are inserted as raw SQL, so
        /// they must be valid against the ViewResults alias.
        /// </summary>
        internal DataTable GetQueryResults(Query query, int startRowIndex, int maximumRows, string sortExpression, string filterExpression)
        {
            DataSet resultSet = null;

            StringBuilder builder = new StringBuilder();
            // Collects the inner SELECT list; it needs its own comma handling because, unlike the
            // outer list, nothing precedes its first column.
            StringBuilder columnsBuilder = new StringBuilder();

            // we need to build the query such that there is no duplicate column names.  This is necessary because
            // a user could have 
            builder.AppendLine("SELECT");
            // The outer list always starts with the row number, so every column line after it can
            // begin with a comma.
            builder.AppendLine(string.Format("{0}RowNumber as [Row]", QueryResultsProvider.tabConstant));            
            bool isFirstColumn = true;
            // A column emitted here goes to both lists in the same order, and a skipped column is
            // left out of both, so every outer name resolves against the inner SELECT.
            foreach (QueryColumn column in query.QueryDefinition.Columns)
            {
                // on the first column we don't need to prepend the comma

                // HUGE hack to resolve ambiguous column issue that can still occur if the table has a column named 
                // the same thing.  This is hard to do with the QueryDefinition serialization that only retains 1 which is the 
                // actual column... but not always with the alias.  This is why only sometimes customers get this issue... it's the
                // result of the columns being in the same order.  Eventually we need to serialize or somehow retain the 
                // alias in the definition so we can utilize it in the query formation
                if (column.Required)
                {
                    // A required column is dropped when a non-required column already carries the
                    // same alias, so that alias is selected once; a required column with a unique
                    // alias is kept.
                    if (query.QueryDefinition.Columns.Find(c => c.ColumnAlias == column.ColumnAlias && c.Required == false) != null)
                        continue;
                }

                builder.AppendLine(string.Format(",{0}[{1}]", QueryResultsProvider.tabConstant, column.ColumnAlias));                
                // A column with a DisplayValue gets a second column named by replacing the column
                // name inside the alias with the display value; alias Tickets_Status, column name
                // Status and display value StatusName give [Tickets_StatusName].
                if (!string.IsNullOrEmpty(column.DisplayValue))
                {                   
                    builder.AppendLine(string.Format(",{0}[{1}]", QueryResultsProvider.tabConstant, column.ColumnAlias.Replace(column.ColumnName, column.DisplayValue)));
                }

                // isFirstColumn flips only when a column is actually emitted, so a skipped
                // required column at the head does not leave the inner list starting with a comma.
                if (isFirstColumn)
                {
                    columnsBuilder.AppendLine(string.Format("{0}{0}[{1}]", QueryResultsProvider.tabConstant, column.ColumnAlias));
                    if (!string.IsNullOrEmpty(column.DisplayValue))
                    {
                        // The first column's display column still takes a comma, because it
                        // follows the first column on the inner list.
                        columnsBuilder.AppendLine(string.Format("{0},{0}[{1}]", QueryResultsProvider.tabConstant, column.ColumnAlias.Replace(column.ColumnName, column.DisplayValue)));
                    }

                    isFirstColumn = false;   
                }
                else
                {
                    columnsBuilder.AppendLine(string.Format("{0},{0}[{1}]", QueryResultsProvider.tabConstant, column.ColumnAlias));
                    if (!string.IsNullOrEmpty(column.DisplayValue))
                    {
                        columnsBuilder.AppendLine(string.Format("{0},{0}[{1}]", QueryResultsProvider.tabConstant, column.ColumnAlias.Replace(column.ColumnName, column.DisplayValue)));
                    }
                }
            }
            // The inner query becomes a derived table so the outer WHERE can filter on the
            // RowNumber alias, which SQL Server does not allow in the same SELECT that defines it.
            builder.AppendLine("FROM");
            builder.AppendLine(string.Format("{0}(", QueryResultsProvider.tabConstant));
            builder.AppendLine(string.Format("{0}SELECT", QueryResultsProvider.tabConstant));
            builder.AppendLine(columnsBuilder.ToString());

            // Order of results is required to page results appropriately.
            // - there is no ORDER by for ROW_NUMBER so falling back to ID
            if (string.IsNullOrEmpty(sortExpression))
            {
                // The fallback assumes the source exposes an ID column, which the access-table
                // join below also relies on.
                sortExpression = "[ID]";
            }

            builder.AppendLine(string.Format("{0},{0}ROW_NUMBER() OVER (ORDER BY {1}) as RowNumber", QueryResultsProvider.tabConstant, sortExpression));
            builder.AppendLine(string.Format("{0}FROM {1} as ViewResults", QueryResultsProvider.tabConstant, GetQueryFromStatement(query)));

            if (!string.IsNullOrEmpty(query.RepGroupAccessTable))
            {
                // Matches ViewResults.ID to the access table's EntityId; being a LEFT OUTER JOIN,
                // rows without a match in that table still appear unless filterExpression excludes
                // them.
                builder.AppendLine(string.Format("{0}LEFT OUTER JOIN {1} ON ViewResults.ID = {1}.EntityId", QueryResultsProvider.tabConstant, query.RepGroupAccessTable));
            }

            // Filter contains ME filters
            if (!string.IsNullOrEmpty(filterExpression))
            {
                // The filter sits inside the inner query, so ROW_NUMBER numbers only rows that
                // pass it and the page windows have no gaps.
                builder.AppendLine(string.Format("{0}WHERE {1}", QueryResultsProvider.tabConstant, filterExpression));
            }

            builder.AppendLine(string.Format("{0}) as RowNumberResultSet", QueryResultsProvider.tabConstant));
            builder.AppendLine("WHERE");
            // @startRowIndex is zero-based: a page starts at @startRowIndex + 1 and holds up to
            // @maximumRows rows, so maximumRows 0 gives BETWEEN 21 AND 20 for start 20 and returns
            // nothing.
            builder.AppendLine(string.Format("{0}RowNumber BETWEEN @startRowIndex + 1 AND (@startRowIndex + @maximumRows) ORDER BY RowNumber", QueryResultsProvider.tabConstant));

            try
            {
                // The paging values are this statement's only parameters; they are added just
                // before Execute and removed in finally, so a failing Execute does not leave them
                // on DataAccessService for the next statement.
                DataAccessService.AddParameter("@startRowIndex", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.Int, 4, startRowIndex);
                DataAccessService.AddParameter("@maximumRows", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.Int, 4, maximumRows);

                DataAccessService.Execute(System.Data.CommandType.Text, builder.ToString(), "QueryResults", 300, out resultSet);
            }
            finally
            {
                DataAccessService.ClearParameters();
            }

            // With no rows the caller gets a new DataTable with no columns, not an empty table
            // with the result's schema.
            return (DataAccessHelper.DataSetContainsRows(resultSet) ? resultSet.Tables[0] : new DataTable());
        }

        /// <summary>
        /// Counts the rows GetQueryResults pages through, using the same source, access-table join
        /// and filter, so the total matches the pages. The source is aliased [t0] here rather than
        /// ViewResults, so a filterExpression naming an alias must resolve under both for the two
        /// to agree.
        /// </summary>
        internal int GetQueryRowCount(Query query, string filterExpression)
        {
            string sqlStatement = string.Format("SELECT COUNT(*) AS [value] FROM {0} AS [t0]", GetQueryFromStatement(query));

            if (!string.IsNullOrEmpty(query.RepGroupAccessTable))
            {
                sqlStatement = string.Format("{0} LEFT OUTER JOIN {1} ON [t0].ID = {1}.EntityId", sqlStatement, query.RepGroupAccessTable);
            }

            if (!string.IsNullOrEmpty(filterExpression))
            {
                sqlStatement = string.Format("{0} WHERE {1}", sqlStatement, filterExpression);
            }

            return Convert.ToInt32(DataAccessService.ExecuteScalar(CommandType.Text, sqlStatement));
        }

        /// <summary>
        /// Groups a query's rows by one column and counts each group, returning the value, or the
        /// truncated date, and its count. Date columns are bucketed to the start of their day,
        /// month or year before grouping, so all times within one bucket count together.
        /// filterExpression is read through Length, so it must not be null here, unlike the other
        /// methods that accept null.
        /// </summary>
        internal DataTable GetQueryCategoriesByLevel(Query query, string filterExpression, QueryColumn column)
        {            
            DataSet resultSet = null;
            StringBuilder builder = new StringBuilder();
            builder.AppendLine("SELECT");

            StringBuilder groupByBuilder = new StringBuilder();
            StringBuilder orderByBuilder = new StringBuilder();
            StringBuilder paramsBuilder = new StringBuilder();

            string columnName = column.ColumnAlias;
            string calcColumnAlias = string.Empty;

            if (column.DateFormat != QueryColumn.DateColumnFormat.None)
            {
                // DATEDIFF from day 0 and DATEADD back onto day 0 drop the finer parts: 2021-03-15
                // 14:20 becomes 2021-03-15 00:00 for Date and DateTime, 2021-03-01 for MonthYear
                // and 2021-01-01 for Year.
                switch (column.DateFormat)
                {
                    case QueryColumn.DateColumnFormat.Date:
                    case QueryColumn.DateColumnFormat.DateTime:
                        columnName = string.Format("DATEADD(DAY, DATEDIFF(DAY, 0, {0}), 0)", column.ColumnAlias);
                        // The truncated expression is named <alias>Calculated so the ORDER BY can
                        // use that name; the GROUP BY still repeats the expression, because SQL
                        // Server cannot group by a SELECT alias.
                        calcColumnAlias = string.Format("{0}Calculated", column.ColumnAlias);
                        break;
                    case QueryColumn.DateColumnFormat.MonthYear:
                        columnName = string.Format("DATEADD(MONTH, DATEDIFF(MONTH, 0, {0}), 0)", column.ColumnAlias);
                        calcColumnAlias = string.Format("{0}Calculated", column.ColumnAlias);
                        break;
                    case QueryColumn.DateColumnFormat.Year:
                        columnName = string.Format("DATEADD(YEAR, DATEDIFF(YEAR, 0, {0}), 0)", column.ColumnAlias);
                        calcColumnAlias = string.Format("{0}Calculated", column.ColumnAlias);
                        break;
                    default:
                        break;
                }
            }

            // The count is the second, unnamed column; a plain column keeps its own alias, with no
            // AS added.
            builder.AppendLine(string.Format("{0}{1}{2},COUNT(1)", 
                QueryResultsProvider.tabConstant, 
                columnName,
                string.IsNullOrEmpty(calcColumnAlias) ? string.Empty : string.Format(" AS {0}", calcColumnAlias)));

            // Ordering is added only when SortOrder is positive. The key is SortExpression
            // prefixed by TableName when set, otherwise the calculated alias or the column itself.
            // The direction is DESC for anything other than Ascending.
            if (column.SortOrder > 0)
            {
                orderByBuilder.AppendFormat("{0} {1},",
                                                (string.IsNullOrEmpty(column.SortExpression) ? (string.IsNullOrEmpty(calcColumnAlias) ? columnName : calcColumnAlias) : string.Format("{0}{1}", (!string.IsNullOrEmpty(column.TableName) ? column.TableName : string.Empty), column.SortExpression)),
                                                (column.SortDirection == QueryColumn.ColumnSortDirection.Ascending ? "ASC" : "DESC"));
            }

            groupByBuilder.AppendFormat("{0},", columnName);
            // A SortExpression is also grouped on, since an ORDER BY term that is neither grouped
            // nor aggregated would be rejected. Both builders end each term with a comma that
            // TrimEnd removes below.
            if (!string.IsNullOrEmpty(column.SortExpression))
            {
                groupByBuilder.AppendFormat("{0}{1},", (!string.IsNullOrEmpty(column.TableName) ? column.TableName : string.Empty), column.SortExpression);
            }

            // The source is aliased CategoryResults, which the access-table join and any alias in
            // filterExpression must use.
            builder.AppendLine(string.Format("{0}FROM {1} as CategoryResults", QueryResultsProvider.tabConstant, GetQueryFromStatement(query)));

            if (!string.IsNullOrEmpty(query.RepGroupAccessTable))
            {
                builder.AppendLine(string.Format("{0}LEFT OUTER JOIN {1} ON CategoryResults.ID = {1}.EntityId", QueryResultsProvider.tabConstant, query.RepGroupAccessTable));
            }

            if (filterExpression.Length > 0)
            {
                builder.AppendLine(string.Format("{0}WHERE {1}", QueryResultsProvider.tabConstant, filterExpression));
            }

            builder.AppendLine(string.Format("{0}GROUP BY {1}", QueryResultsProvider.tabConstant, groupByBuilder.ToString().TrimEnd(',')));

            if (orderByBuilder.Length > 0)
            {
                builder.AppendLine(string.Format("{0}ORDER BY {1}", QueryResultsProvider.tabConstant, orderByBuilder.ToString().TrimEnd(',')));
            }

            // No parameters are added for this statement, so it runs without the try/finally and
            // ClearParameters used elsewhere.
            DataAccessService.Execute(System.Data.CommandType.Text, builder.ToString(), "QueryResults", 300, out resultSet);

            return (DataAccessHelper.DataSetContainsRows(resultSet) ? resultSet.Tables[0] : new DataTable());
        }
        #endregion Results Manager Calls

        #region Intelligent List Group Boxes

        #region Standard Group Counts
        /// <summary>
        /// Counts a view's rows per day, month or year of a date column for a chart. SQL groups by
        /// the numeric DATEPART values and returns each bucket as day-month-year text, which is
        /// then reparsed and reformatted in C#. A non-zero topValue keeps the largest buckets;
        /// otherwise takeValue limits the number of buckets taken in date order.
        /// </summary>
        internal DataSet GetGroupCounts(Query query, 
                                        string columnName, 
                                        string orderBy, 
                                        DatePart chartDate, 
                                        int topValue, 
                                        SupportRepresentative rep, 
                                        ChartSortDirection sortDirection, 
                                        int takeValue)
        {
            DataSet resultSet = null;

            StringBuilder builder = new StringBuilder();
            string nullText = query.GetColumnNullText(columnName);

            string groupBy = string.Empty;
            string dateFunction = string.Empty;
            // Day builds text such as 15-3-2021, Month 3-2021 and Year 2021. The cast to nvarchar
            // writes the DATEPART numbers without leading zeros, and any other value leaves
            // dateFunction empty.
            switch ((int)chartDate)
            {
                case DatePart.Day:
                    dateFunction = string.Format("cast(DATEPART(DAY, {0}) as nvarchar) + '-' + cast(DATEPART(MONTH, {0}) as nvarchar) + '-' + cast(DATEPART(YEAR, {0}) as nvarchar)", columnName);
                    break;
                case DatePart.Month:
                    dateFunction = string.Format("cast(DATEPART(MONTH, {0}) as nvarchar) + '-' + cast(DATEPART(YEAR, {0}) as nvarchar)", columnName);
                    break;
                case DatePart.Year:
                    dateFunction = string.Format("cast(DATEPART(YEAR, {0}) as nvarchar)", columnName);
                    break;
                default:
                    break;
            }
            // TOP uses topValue when it is non-zero, otherwise takeValue when that is non-zero,
            // otherwise no limit; topValue 5 with takeValue 10 gives TOP 5. Quotes in nullText are
            // doubled so it stays one SQL literal.
            builder.AppendLine(string.Format("SELECT {2} COUNT(1) [COUNT], CASE {0} WHEN NULL THEN '{3}' ELSE {1} END as COUNT_DISPLAY", columnName, dateFunction,
                topValue == 0 ? (takeValue == 0 ? string.Empty : string.Format("TOP {0}", takeValue)) : string.Format("TOP {0}", topValue), nullText.Replace("'", "''")));

            // We need to group by the display column also
            switch ((int)chartDate)
            {
                case DatePart.Day:                    
                    // Grouping and ordering by year, then month, then day as numbers keeps
                    // chronological order, where sorting the text would put 10-2021 before 9-2021.
                    // These cases replace the caller's orderBy, and sortDirection's name is
                    // written after each part as the SQL direction.
                    groupBy = string.Format("DATEPART(YEAR, {0}), DATEPART(MONTH, {0}), DATEPART(DAY, {0})", columnName);                    
                    orderBy = string.Format("DATEPART(YEAR, {0}) {1}, DATEPART(MONTH, {0}) {1}, DATEPART(DAY, {0}) {1}", columnName, sortDirection.ToString());
                    break;
                case DatePart.Month:                   
                    groupBy = string.Format("DATEPART(YEAR, {0}), DATEPART(MONTH, {0})", columnName);
                    orderBy = string.Format("DATEPART(YEAR, {0}) {1}, DATEPART(MONTH, {0}) {1}", columnName, sortDirection.ToString());
                    break;
                case DatePart.Year:
                    groupBy = string.Format("DATEPART(YEAR, {0})", columnName);
                    orderBy = string.Format("DATEPART(YEAR, {0}) {1}", columnName, sortDirection.ToString());
                    break;
                default:
                    break;
            }

            // GetTotalMeFilter adds its parameters to DataAccessService at this point; they stay
            // there until ClearParameters in the finally below, which also runs when Execute
            // throws.
            string meFilter = GetTotalMeFilter(query, rep);
            if (!string.IsNullOrEmpty(meFilter))
            {
                meFilter = meFilter.Insert(0, " WHERE ");
            }

            // meFilter is either empty or already starts with WHERE, so the line reads the view,
            // the optional WHERE, then GROUP BY.
            builder.AppendLine(string.Format(" {0}FROM [dbo].[{1}] {2} GROUP BY {3}", QueryResultsProvider.tabConstant, query.ViewName, meFilter, groupBy));
            // With topValue set, rows are ordered by count descending first and by date only among
            // equal counts, so TOP keeps the largest buckets.
            builder.AppendLine(string.Format(" ORDER BY {0} {1}", topValue > 0 ? "[COUNT] DESC," : string.Empty, orderBy));
            
            try
            {                
                DataAccessService.Execute(CommandType.Text, builder.ToString(), "GroupCounts", out resultSet);                
            }
            finally
            {
                DataAccessService.ClearParameters();
            }

            if (DataAccessHelper.DataSetContainsRows(resultSet))
            {
                // Translate date back after grouping by numbers
                string prependDateFormatString = string.Empty;
                string formatString = string.Empty;
                string nvarDate = string.Empty;
                DateTime date = DateTime.MinValue;

                // it-IT reads dates day first, matching the day-month-year text built in SQL; a
                // month-first culture would read 5-3-2021 as May 3 instead of March 5.
                CultureInfo culture = CultureInfo.CreateSpecificCulture("it-IT");

                foreach (DataRow dr in resultSet.Tables[0].Rows)
                {
                    switch ((int)chartDate)
                    {
                        // Day text is already a full date and is written back in the current
                        // culture's short date pattern.
                        case DatePart.Day:   
                            formatString = "d";
                            break;
                        case DatePart.Month:                            
                            // Month text lacks a day, so one is prepended: 3-2021 becomes
                            // 01-3-2021, parses as 1 March 2021 and is written back as 3-2021.
                            prependDateFormatString = "01-";
                            formatString = "M-yyyy";
                            break;
                        case DatePart.Year:                            
                            // Year text gets day and month prepended: 2021 becomes 01-01-2021 and
                            // is written back as 2021.
                            prependDateFormatString = "01-01-";
                            formatString = "yyyy";
                            break;
                        default:
                            break;
                    }

                    // A NULL COUNT_DISPLAY reads as an empty string here. Such a row is given
                    // nullText, unless nullText is itself empty. Rows already holding nullText are
                    // left as they are.
                    nvarDate = dr["COUNT_DISPLAY"].ToString();
                    if (!string.IsNullOrEmpty(nvarDate) && nvarDate != nullText)
                    {
                        // Every other non-empty display value must parse as a date; DateTime.Parse
                        // throws otherwise and the whole result is lost.
                        date = DateTime.Parse(string.Format("{0}{1}", prependDateFormatString, nvarDate), culture);
                        dr["COUNT_DISPLAY"] = date.ToString(formatString);
                    }
                    else if (string.IsNullOrEmpty(nvarDate) && nvarDate != nullText)
                    {
                        dr["COUNT_DISPLAY"] = nullText;
                    }
                }
            }

            return (DataAccessHelper.DataSetContainsRows(resultSet) ? resultSet : new DataSet());
        }

        /// <summary>
        /// Counts a view's rows per distinct value of a column for a chart. The value is shown as
        /// text: an empty string becomes 'Unspecified', NULL becomes the column's null text, and
        /// anything else shows its nvarchar(max) form. Grouping is by orderBy, plus columnName when
        /// they differ, so orderBy must be something a GROUP BY accepts.
        /// </summary>
        internal DataSet GetGroupCounts(Query query,
                                        string columnName, 
                                        string orderBy, 
                                        int topValue, 
                                        SupportRepresentative rep, 
                                        ChartSortDirection sortDirection, 
                                        int takeValue)
        {
            DataSet resultSet = null;
            StringBuilder builder = new StringBuilder();
            string nullText = query.GetColumnNullText(columnName);

            string groupBy = string.Empty;
            // Despite its name, groupBy holds the display expression, used as the ELSE branch of
            // the CASE below, not the GROUP BY list.
            groupBy = string.Format("ISNULL(cast({0} as nvarchar(max)), '{1}')", columnName, nullText.Replace("'", "''"));
            string meFilter;
            // The CASE compares the value's text with an empty string. NULL never equals it, so
            // NULLs fall through to the ISNULL branch and show nullText.
            builder.AppendLine(string.Format("SELECT {2} COUNT(1) [COUNT], CASE cast({0} as nvarchar(max)) WHEN '' THEN 'Unspecified' ELSE {1} END as COUNT_DISPLAY", columnName, groupBy,
                topValue == 0 ? (takeValue == 0 ? string.Empty : string.Format("TOP {0}", takeValue)) : string.Format("TOP {0}", topValue)));
            meFilter = GetTotalMeFilter(query, rep);
            if (!string.IsNullOrEmpty(meFilter))
            {
                meFilter = meFilter.Insert(0, " WHERE ");
            }

            // GROUP BY takes orderBy. When columnName differs, it is appended on the next line,
            // giving GROUP BY orderBy , columnName, because the selected CASE uses columnName and
            // must be grouped on it.
            builder.AppendLine(string.Format(" {0}FROM [dbo].[{1}] {2} GROUP BY {3}", QueryResultsProvider.tabConstant, query.ViewName, meFilter, orderBy));
            if (columnName != orderBy)
            {
                builder.AppendLine(string.Format(" , {0}", columnName));
            }
            // The direction applies to orderBy only; with topValue set, count descending comes
            // first so TOP keeps the most frequent values.
            builder.AppendLine(string.Format(" ORDER BY {0} {1} {2}", topValue > 0 ? "[COUNT] DESC," : string.Empty, orderBy, sortDirection.ToString()));
            
            try
            {                
                DataAccessService.Execute(CommandType.Text, builder.ToString(), "GroupCounts", out resultSet);                
            }
            finally
            {
                DataAccessService.ClearParameters();
            }

            return (DataAccessHelper.DataSetContainsRows(resultSet) ? resultSet : new DataSet());
        }
        #endregion Standard Group Counts

        #region Intelligent List Group Box Rows
        /// <summary>
        /// Lists the distinct values of a column as text, with NULL shown as the column's null
        /// text, for the gauge rows. It returns null when columnName is empty or not a column of
        /// the query, and an empty DataSet when the view yields no rows.
        /// </summary>
        internal DataSet GetGaugeRows(Query query, string columnName, SupportRepresentative rep)
        {
            DataSet resultSet = null;

            // validate that the columnName given is a valid column in our query            
            if (string.IsNullOrEmpty(columnName) || !query.ColumnExists(columnName))
            {
                return resultSet;
            }

            try
            {
                // The Me filter is built inside the try, so the parameters it adds are cleared in
                // finally even if building or executing fails.
                string meFilter = GetTotalMeFilter(query, rep);
                if (!string.IsNullOrEmpty(meFilter))
                {
                    meFilter = meFilter.Insert(0, " WHERE ");
                }
                
                string nullText = query.GetColumnNullText(columnName);

                // GAUGE_VALUE returned here as a string.  We will need to cast the results to the proper data type for row level functionality in the client
                DataAccessService.Execute(CommandType.Text, 
                    string.Format("SELECT DISTINCT ISNULL(cast({0} as nvarchar(max)), '{1}') as GAUGE_VALUE FROM [dbo].[{2}] {3}", 
                                                            columnName, 
                                                            nullText.Replace("'", "''"),
                                                            query.ViewName, 
                                                            meFilter), 
                                                        "GaugeRows",
                                                        out resultSet);
            }
            finally
            {
                DataAccessService.ClearParameters();
            }

            return (DataAccessHelper.DataSetContainsRows(resultSet) ? resultSet : new DataSet());
        }

        /// <summary>
        /// Lists the distinct days, months or years of a date column, newest first. The text is in
        /// the same forms GetGaugeCount's date overload compares against: the current short date
        /// for days, M-yyyy for months and yyyy for years.
        /// </summary>
        internal DataSet GetGaugeRows(Query query, string columnName, SupportRepresentative rep, DatePart datePart)
        {
            DataSet resultSet = null;
            string nullText = string.Empty;

            // validate that the columnName given is a valid column in our query            
            if (string.IsNullOrEmpty(columnName) || !query.ColumnExists(columnName))
            {
                return resultSet;
            }

            try
            {
                string dateFunction = string.Empty;
                string sqlStatement = string.Empty;

                string meFilter = GetTotalMeFilter(query, rep);
                if (!string.IsNullOrEmpty(meFilter))
                {
                    meFilter = meFilter.Insert(0, " WHERE ");
                }

                nullText = query.GetColumnNullText(columnName);

                switch ((int)datePart)
                {
                    case DatePart.Day:
                        dateFunction = string.Format("cast(DATEPART(DAY, {0}) as nvarchar) + '-' + cast(DATEPART(MONTH, {0}) as nvarchar) + '-' + cast(DATEPART(YEAR, {0}) as nvarchar)", columnName);                        
                        // SORT_DATE floors the datetime to midnight by casting through FLOAT, so
                        // days sort by their real date. GAUGE_VALUE is day-month-year text such as
                        // 15-3-2021, and a NULL date shows nullText.
                        sqlStatement = string.Format("SELECT DISTINCT ISNULL({0}, '{1}') as GAUGE_VALUE, CAST( FLOOR( CAST({2} AS FLOAT) ) AS DATETIME) as SORT_DATE FROM [dbo].[{3}] {4} ORDER BY SORT_DATE DESC", dateFunction, nullText.Replace("'", "''"), columnName, query.ViewName, meFilter);
                        break;
                    case DatePart.Month:                        
                        // Style 105 writes dd-mm-yyyy and RIGHT(…, 7) keeps mm-yyyy, for example
                        // 03-2021. The outer query orders by turning 01-03-2021 back into a date,
                        // so months sort chronologically rather than as text.
                        sqlStatement = string.Format("SELECT GAUGE_VALUE FROM ( SELECT DISTINCT RIGHT(CONVERT(NVARCHAR(25), {0}, 105), 7) as GAUGE_VALUE FROM [dbo].[{1}] {2}) AS t ORDER BY CONVERT(DATETIME, '01-' + GAUGE_VALUE, 105) DESC", columnName, query.ViewName, meFilter);
                        break;
                    case DatePart.Year:                        
                        // Years are ordered as text, which matches numeric order while they have
                        // four digits.
                        sqlStatement = string.Format("SELECT DISTINCT cast(DATEPART(YEAR, {0}) as nvarchar) AS GAUGE_VALUE FROM [dbo].[{1}] {2} ORDER BY GAUGE_VALUE DESC", columnName, query.ViewName, meFilter);                        
                        break;
                    default:
                        break;
                }

                // GAUGE_VALUE returned here as a string.  We will need to cast the results to the proper data type for row level functionality in the client
                DataAccessService.Execute(CommandType.Text, sqlStatement, "GaugeRows", out resultSet);
            }
            finally
            {
                DataAccessService.ClearParameters();
            }

            if (DataAccessHelper.DataSetContainsRows(resultSet))
            {
                string prependDateFormatString = string.Empty;
                string formatString = string.Empty;
                string nvarDate = string.Empty;
                DateTime date = DateTime.MinValue;
                
                // Day-first parsing again matches the day-month-year text from SQL.
                CultureInfo culture = CultureInfo.CreateSpecificCulture("it-IT");   

                foreach (DataRow dr in resultSet.Tables[0].Rows)
                {
                    switch ((int)datePart)
                    {
                        case DatePart.Day:
                            formatString = "d";                            
                            break;
                        case DatePart.Month:
                            // Month text such as 03-2021 becomes 01-03-2021 and is written back as
                            // 3-2021.
                            prependDateFormatString = "01-";
                            formatString = "M-yyyy";
                            break;
                        case DatePart.Year:
                            prependDateFormatString = "01-01-";
                            formatString = "yyyy";
                            break;
                        default:
                            break;
                    }

                    nvarDate = dr["GAUGE_VALUE"].ToString();
                    if (!string.IsNullOrEmpty(nvarDate) && nvarDate != nullText)
                    {
                        date = DateTime.Parse(string.Format("{0}{1}", prependDateFormatString, nvarDate), culture);
                        dr["GAUGE_VALUE"] = date.ToString(formatString);
                    }
                    else if (string.IsNullOrEmpty(nvarDate))
                    {
                        dr["GAUGE_VALUE"] = nullText;
                    }
                }
            }

            return (DataAccessHelper.DataSetContainsRows(resultSet) ? resultSet : new DataSet());
        }
        #endregion Intelligent List Group Box Rows

        #region Intelligent List Group Box Counts
        /// <summary>
        /// Counts a view's rows for one gauge value of a column, or every row the Me filters allow
        /// when IsTotalGauge is set. When IsTotalGauge is false and the column is not in the query,
        /// it returns an empty DataSet without running a query.
        /// </summary>
        internal DataSet GetGaugeCount(Query query, string columnName, string gaugeValue, SupportRepresentative rep, bool IsTotalGauge)
        {
            DataSet resultSet = null;

            // validate that the columnName given is a valid column in our query
            if (IsTotalGauge || query.ColumnExists(columnName))
            {
                try
                {
                    string nullText = query.GetColumnNullText(columnName);
                    // nullText is compared in its quote-doubled form, so a null text of can't
                    // matches a gaugeValue of can''t; a match turns the condition into IS NULL.
                    bool isNullValue = nullText.Replace("'", "''") == gaugeValue;

                    string argumentsStatement = IsTotalGauge ? string.Empty : string.Format("{0} {1}", columnName, (isNullValue ? "IS NULL" : "= @gaugeValue"));

                    // Me Filter
                    string meFilter = GetTotalMeFilter(query, rep);
                    // AND is prefixed only when a column condition comes before it; for a total
                    // gauge the Me filter follows WHERE on its own.
                    if (!string.IsNullOrEmpty(meFilter) && !string.IsNullOrEmpty(argumentsStatement))
                    {
                        meFilter = meFilter.Insert(0, " AND ");
                    }

                    if (!IsTotalGauge && !isNullValue)
                    {
                        // Callers hand the value with its quotes doubled, as for a SQL literal (the
                        // null text is compared so above); the parameter takes the value itself.
                        DataAccessService.AddParameter("@gaugeValue", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.VarChar, 4000, gaugeValue.Replace("''", "'"));
                    }

                    // WHERE is written when either part is present, giving for example WHERE
                    // Status = @gaugeValue AND ( … = @me ); with neither, every row of the view is
                    // counted.
                    DataAccessService.Execute(CommandType.Text,
                                            string.Format("SELECT COUNT(1) [COUNT] FROM [dbo].[{0}] {1} {2} {3}",
                                                            query.ViewName,
                                                            (!string.IsNullOrEmpty(argumentsStatement) || !string.IsNullOrEmpty(meFilter) ? " WHERE " : string.Empty),
                                                            argumentsStatement,
                                                            meFilter),
                                                        "GaugeCount",
                                                        out resultSet);
                }
                finally
                {
                    // Removes @gaugeValue together with any Me filter parameters, even when
                    // Execute fails.
                    DataAccessService.ClearParameters();
                }
            }

            return (DataAccessHelper.DataSetContainsRows(resultSet) ? resultSet : new DataSet());
        }

        /// <summary>
        /// Works like the plain overload, but compares the day-month-year text of the date column,
        /// built as in GetGroupCounts, with gaugeValue. A gaugeValue equal to the null text,
        /// compared here without quote doubling, gives IS NULL on that text. Under SQL Server's
        /// default null concatenation, that text is NULL when the date is NULL.
        /// </summary>
        internal DataSet GetGaugeCount(Query query, string columnName, string gaugeValue, SupportRepresentative rep, DatePart datePart, bool IsTotalGauge)
        {
            DataSet resultSet = null;
            string nullText = string.Empty;

            // validate that the columnName given is a valid column in our query
            if (IsTotalGauge || query.ColumnExists(columnName))
            {
                try
                {
                    string dateFunction = string.Empty;
                    nullText = query.GetColumnNullText(columnName);
                    bool isNullValue = nullText == gaugeValue;

                    switch ((int)datePart)
                    {
                        case DatePart.Day:
                            if (!isNullValue)
                            {
                                // due to locality of date values in SQL for Intelligent List Group Box counts on days, there
                                // may be an issue when displaying counts for days greater than a value of 12.  To resolve this, we will 
                                // force format gaugeValue to be in the correct day-month format
                                DateTime newGaugeValue = DateTime.Parse(gaugeValue);
                                // DateTime.Parse uses the current culture, so gaugeValue must be
                                // in a form that culture reads, such as the short date
                                // GetGaugeRows writes; 15 March 2021 becomes 15-3-2021, matching
                                // the unpadded text built below.
                                gaugeValue = newGaugeValue.ToString("d-M-yyyy");
                            }
                            dateFunction = string.Format("cast(DATEPART(DAY, {0}) as nvarchar) + '-' + cast(DATEPART(MONTH, {0}) as nvarchar) + '-' + cast(DATEPART(YEAR, {0}) as nvarchar)", columnName);
                            break;
                        case DatePart.Month:
                            // Month values are passed as given and must match the unpadded M-yyyy
                            // text, such as 3-2021.
                            dateFunction = string.Format("cast(DATEPART(MONTH, {0}) as nvarchar) + '-' + cast(DATEPART(YEAR, {0}) as nvarchar)", columnName);
                            break;
                        case DatePart.Year:
                            dateFunction = string.Format("cast(DATEPART(YEAR, {0}) as nvarchar)", columnName);
                            break;
                        default:
                            break;
                    }


                    // Me Filter
                    string meFilter = GetTotalMeFilter(query, rep);
                    // Checking IsTotalGauge here matches checking for a column condition, since
                    // argumentsStatement below is empty only for a total gauge.
                    if (!string.IsNullOrEmpty(meFilter) && !IsTotalGauge)
                    {
                        meFilter = meFilter.Insert(0, " AND ");
                    }

                    string argumentsStatement = IsTotalGauge ? string.Empty : string.Format("{0} {1}", dateFunction, (isNullValue ? "IS NULL" : "= @gaugeValue"));
                    if (!IsTotalGauge && !isNullValue)
                    {
                        DataAccessService.AddParameter("@gaugeValue", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.VarChar, 4000, gaugeValue);
                    }
                    DataAccessService.Execute(CommandType.Text,
                                            string.Format("SELECT COUNT(1) [COUNT] FROM [dbo].[{0}] {1} {2} {3}",
                                                            query.ViewName,
                                                            (!string.IsNullOrEmpty(argumentsStatement) || !string.IsNullOrEmpty(meFilter) ? " WHERE " : string.Empty),                                                            
                                                            argumentsStatement,
                                                            meFilter),
                                                        "GaugeCount",
                                                        out resultSet);
                }
                finally
                {
                    DataAccessService.ClearParameters();
                }
            }

            return (DataAccessHelper.DataSetContainsRows(resultSet) ? resultSet : new DataSet());
        }

        #endregion Intelligent List Group Box Counts

        #endregion Intelligent List Group Boxes

        #region Query Preview Results
        /// <summary>
        /// Reports whether a table or view named viewName exists in the connected database, in any
        /// schema, using information_schema.tables. The name is passed as a VarChar parameter of
        /// size 50, and any returned row gives true.
        /// </summary>
        internal bool ValidateQueryExists(string viewName)
        {
            DataSet resultSet = null;

            const string sqlSarguement =
                    @"SELECT
	                        TABLE_CATALOG
                         ,	TABLE_SCHEMA
                         ,	TABLE_NAME
                         ,	TABLE_TYPE
                         FROM
	                        information_schema.tables
                         WHERE
	                        table_name = @queryName";

            try
            {
                DataAccessService.AddParameter("@queryName", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.VarChar, 50, viewName);
                DataAccessService.Execute(System.Data.CommandType.Text, sqlSarguement, "CheckQuery", out resultSet);
            }
            finally
            {
                DataAccessService.ClearParameters();
            }

            return (DataAccessHelper.DataSetContainsRows(resultSet));
        }
        #endregion Query Preview Results

        #region Private Members
        private string GetTotalMeFilter(Query query, SupportRepresentative rep)
        {
            StringBuilder statementBuilder = new StringBuilder(string.Empty);
            string statement = string.Empty;

            foreach (QueryColumn queryColumn in query.QueryDefinition.Columns)
            {
                statement = GetMeFilter(query, queryColumn, rep);
                
                if (!string.IsNullOrEmpty(statement))
                {
                    statementBuilder.AppendFormat(" {0} ({1}) ", string.IsNullOrEmpty(statementBuilder.ToString()) ? string.Empty : "AND", statement);
                    statement = string.Empty;
                }
            }

            return statementBuilder.ToString();
        }

        /// <summary>
        /// Builds one column's conditions from its filters, joined with OR, for the rep's own ID,
        /// groups, primary group or location. Each condition tests the parent side of the join
        /// whose ChildAlias equals the column's TableName, written as ParentAlias followed directly
        /// by ParentRelationalIdentifier. A column whose FilterType is neither SupportRep nor
        /// SupportRepGroup adds nothing.
        /// </summary>
        private string GetMeFilter(Query query, QueryColumn queryColumn, SupportRepresentative rep)
        {
            StringBuilder statementBuilder = new StringBuilder(string.Empty);
            SupportRepresentativeLoadSpan loadSpan;
            string groupsList = string.Empty;

            foreach (QueryFilter filter in queryColumn.Filters)
            {
                if (queryColumn.FilterType == QueryFilter.FilterTypes.SupportRep)
                {
                    if (filter.FilterCondition == QueryFilter.FilterConditions.Me)
                    {
                        // A join whose ChildAlias equals the column's TableName must exist,
                        // because the next line reads from it.
                        QueryJoin me = query.QueryDefinition.Joins.Find(j => j.ChildAlias == queryColumn.TableName);
                        statementBuilder.AppendFormat(" {0} {1}{2} = @me", string.IsNullOrEmpty(statementBuilder.ToString()) ? string.Empty : "OR", me.ParentAlias, me.ParentRelationalIdentifier);
                        // @me carries the Identifier of the rep passed in.
                        DataAccessService.AddParameter("@me", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.Int, 4, rep.Identifier);
                    }

                    if (filter.FilterCondition == QueryFilter.FilterConditions.MyGroups)
                    {
                        QueryJoin myGroups = query.QueryDefinition.Joins.Find(j => j.ChildAlias == queryColumn.TableName);

                        loadSpan = new SupportRepresentativeLoadSpan();
                        loadSpan.Groups.Load = true;
                        // rep is reloaded with its groups, and the reloaded object replaces rep
                        // for the rest of the loop, so later filters read from it.
                        rep = SupportRepresentativeService.Get(rep.Identifier, loadSpan);
                                                     
                        groupsList = string.Empty;
                        // Group identifiers are written into the SQL as a list, so groups 4 and 9
                        // give IN (4,9); with no groups the list becomes NULL, and IN (NULL)
                        // matches no row.
                        foreach (Group group in rep.Groups)                        
                            groupsList += string.Format("{0},", group.Identifier);                        

                        statementBuilder.AppendFormat(" {0} {1}{2} IN (SELECT ID_MEMBER FROM REP_GROUPS WHERE ID_GROUP IN ({3}))",
                                                        string.IsNullOrEmpty(statementBuilder.ToString()) ? string.Empty : "OR",
                                                        myGroups.ParentAlias,
                                                        myGroups.ParentRelationalIdentifier, 
                                                        string.IsNullOrEmpty(groupsList) ? "NULL" : groupsList.TrimEnd(','));
                    }

                    if (filter.FilterCondition == QueryFilter.FilterConditions.MyPrimaryGroups)
                    {
                        QueryJoin myPrimaryGroups = query.QueryDefinition.Joins.Find(j => j.ChildAlias == queryColumn.TableName);

                        loadSpan = new SupportRepresentativeLoadSpan();
                        loadSpan.DefaultGroup.Load = true;
                        rep = SupportRepresentativeService.Get(rep.Identifier, loadSpan);

                        // Here the parent value is a rep ID, so it is matched through REPS against
                        // the rep's default group. The SupportRepGroup branch below compares a
                        // group ID directly.
                        statementBuilder.AppendFormat(" {0} {1}{2} IN (SELECT ID FROM REPS WHERE ID_DEFAULT_GROUP IN (@defaultGroup))", 
                                                        string.IsNullOrEmpty(statementBuilder.ToString()) ? string.Empty : "OR", 
                                                        myPrimaryGroups.ParentAlias, 
                                                        myPrimaryGroups.ParentRelationalIdentifier);
                        DataAccessService.AddParameter("@defaultGroup", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.Int, 4, rep.DefaultGroup.Identifier);
                    }
                    
                    if (filter.FilterCondition == QueryFilter.FilterConditions.MyLocations)
                    {
                        QueryJoin myLocations = query.QueryDefinition.Joins.Find(j => j.ChildAlias == queryColumn.TableName);

                        loadSpan = new SupportRepresentativeLoadSpan();
                        loadSpan.Location.Load = true;
                        rep = SupportRepresentativeService.Get(rep.Identifier, loadSpan);

                        statementBuilder.AppendFormat(" {0} {1}{2} IN (SELECT ID FROM REPS WHERE ID_LOCATION IN (@location))",
                                                        string.IsNullOrEmpty(statementBuilder.ToString()) ? string.Empty : "OR",
                                                        myLocations.ParentAlias,
                                                        myLocations.ParentRelationalIdentifier);
                        // @location carries the Identifier of the location on the reloaded rep.
                        DataAccessService.AddParameter("@location", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.Int, 4, rep.Location.Identifier); 
                    }
                }
                else if (queryColumn.FilterType == QueryFilter.FilterTypes.SupportRepGroup)
                {
                    // For group columns the parent value is already a group ID, so it is compared
                    // with the group list directly rather than through REP_GROUPS.
                    if (filter.FilterCondition == QueryFilter.FilterConditions.MyGroups)
                    {
                        QueryJoin myGroups = query.QueryDefinition.Joins.Find(j => j.ChildAlias == queryColumn.TableName);

                        loadSpan = new SupportRepresentativeLoadSpan();
                        loadSpan.Groups.Load = true;
                        rep = SupportRepresentativeService.Get(rep.Identifier, loadSpan);                        

                        groupsList = string.Empty;
                        foreach (Group group in rep.Groups)
                            groupsList += string.Format("{0},", group.Identifier);

                        statementBuilder.AppendFormat(" {0} {1}{2} IN ({3})",
                                                        string.IsNullOrEmpty(statementBuilder.ToString()) ? string.Empty : "OR",
                                                        myGroups.ParentAlias,
                                                        myGroups.ParentRelationalIdentifier,
                                                        string.IsNullOrEmpty(groupsList) ? "NULL" : groupsList.TrimEnd(','));
                    }

                    if (filter.FilterCondition == QueryFilter.FilterConditions.MyPrimaryGroups)
                    {
                        QueryJoin myPrimaryGroups = query.QueryDefinition.Joins.Find(j => j.ChildAlias == queryColumn.TableName);

                        loadSpan = new SupportRepresentativeLoadSpan();
                        loadSpan.DefaultGroup.Load = true;
                        rep = SupportRepresentativeService.Get(rep.Identifier, loadSpan);

                        statementBuilder.AppendFormat(" {0} {1}{2} IN (@defaultGroup)",
                                                        string.IsNullOrEmpty(statementBuilder.ToString()) ? string.Empty : "OR",
                                                        myPrimaryGroups.ParentAlias,
                                                        myPrimaryGroups.ParentRelationalIdentifier);
                        DataAccessService.AddParameter("@defaultGroup", ParameterDirection.Input, Fenvolia.Data.Access.ParameterType.Int, 4, rep.DefaultGroup.Identifier);
                    }
                }
            }

            return statementBuilder.ToString();
        }

        /// <summary>
        /// Finds the first column whose alias equals columnName exactly, case included, or returns
        /// null when none does.
        /// </summary>
        private QueryColumn GetQueryColumn(Query query, string columnName)
        {
            return query.QueryDefinition.Columns.Find(delegate(QueryColumn column) { return column.ColumnAlias == columnName; });
        }

        /// <summary>
        /// Gives the source for a FROM: a preview statement, when set, is wrapped in parentheses so
        /// the caller's alias makes it a derived table; otherwise the dbo view is used. Only
        /// GetQueryResults, GetQueryRowCount and GetQueryCategoriesByLevel come here; the group and
        /// gauge methods always read the view.
        /// </summary>
        private string GetQueryFromStatement(Query query)
        {
            if (!string.IsNullOrEmpty(query.PreviewSqlStatement))
            {
                return string.Format("({0})", query.PreviewSqlStatement);
            }
            else
            {
                return string.Format("[dbo].[{0}]", query.ViewName);
            }
        }
        #endregion
    }
}
