/*
 * Turns the conditions gathered by SearchBuilder into one SQL boolean expression, to be appended
 * to a larger query. GetQuery walks the list in order, writes each condition through
 * GetSQLForCondition and joins them with the AND or OR taken from the later condition. Non-date
 * columns are wrapped in ISNULL and compared according to the operator; number operands pass
 * through FormatNumber, and text operands rely on the apostrophe and wildcard escaping done by
 * SearchCondition. Date columns go to AppendSqlForDateSearch, which uses FormatDateInput to move
 * the input day from the current representative's time zone to the server's and write it for
 * CONVERT style 0.
 */
using System;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.Globalization;

namespace Fenvolia.cSupport.Facade.Search
{
    /// <summary>
    /// Derived class for building SQL strings
    /// </summary>
    public class SQLSearchBuilder : SearchBuilder
    {
        /// <summary>
        /// Return a SQL string to be concat with the rest of a
        /// search query
        /// </summary>
        /// <returns></returns>
        public override string GetQuery()
        {
            System.Text.StringBuilder searchQuery = null;
            // A null list and an empty list both give an empty string.
            if (_searchConditions == null)
            {
                return ("");
            }
            if (_searchConditions.Count > 0)
            {
                searchQuery = new System.Text.StringBuilder();
                // The first condition's ConditionCombination is ignored. Joiners add no
                // parentheses, so SQL precedence applies: conditions A, B (Or) and C (And) give "A
                // OR B AND C", which SQL reads as A OR (B AND C).
                searchQuery.Append(this.GetSQLForCondition((SearchCondition)_searchConditions[0]));
                for (int conditionIndex = 1;
                    conditionIndex < _searchConditions.Count;
                    conditionIndex++)
                {
                    // A combination that matches neither case appends no joiner between the two
                    // fragments.
                    switch (((SearchCondition)_searchConditions[conditionIndex]).ConditionCombination)
                    {
                        case SearchConditionCombination.And:
                            searchQuery.Append(" AND ");
                            break;
                        case SearchConditionCombination.Or:
                            searchQuery.Append(" OR ");
                            break;
                    }
                    searchQuery.Append(GetSQLForCondition((SearchCondition)_searchConditions[conditionIndex]));
                }

                return searchQuery.ToString();
            }
            return "";
        }

        /// <summary>
        /// Build a SQL string from a search condition
        /// </summary>
        /// <param name="condition"></param>
        /// <returns></returns>
        private string GetSQLForCondition(SearchCondition condition)
        {
            System.Text.StringBuilder searchQuery = new System.Text.StringBuilder();

            // Boolean values are matched with IndexOf, so any case-sensitive substring of these
            // words counts. "t" or "rue" selects true and "fal" selects false, while "True"
            // selects neither and leaves no comparison after the ISNULL term.
            string validTrueBoolean = "true";
            string validFalseBoolean = "false";

            // An empty column name yields an empty fragment.
            if (condition.ColumnName == "")
            {
                return "";
            }

            if (condition.ColumnDataType == Fenvolia.cSupport.Entities.QueryFilter.FilterTypes.Date)
            {
                // Date columns are written bare, without ISNULL, and AppendSqlForDateSearch adds
                // the comparison. For EqualTo and NotEqualTo, that method replaces this prefix.
                searchQuery.AppendFormat("[{0}]", condition.ColumnName);
                this.AppendSqlForDateSearch(condition, searchQuery);
            }
            else
            {
                if (condition.ColumnDataType == QueryFilter.FilterTypes.Boolean)
                {
                    // ISNULL([rqst_co_fl], '') converts it into a string, and we don't want that to happen
                    searchQuery.AppendFormat("ISNULL([{0}], 0)", condition.ColumnName);
                }
                else
                {
                    // NULLs compare as NullText, quoted as a string literal, so a row with no
                    // value is treated as if it held that text.
                    searchQuery.AppendFormat("ISNULL([{0}], '{1}')", condition.ColumnName, condition.NullText);
                }

                switch (condition.Operator)
                {
                    case SearchOperator.After:
                        // Value1 already has its apostrophes doubled by SearchCondition, so text
                        // such as it's is written as 'it''s' and the literal stays closed.
                        searchQuery.AppendFormat(" > '{0}'", condition.Value1);
                        break;
                    case SearchOperator.Before:
                        searchQuery.AppendFormat(" < '{0}'", condition.Value1);
                        break;
                    // Between is exclusive at both ends and repeats the ISNULL term for the second
                    // comparison. Column Qty with NullText 0 and values 5 and 10 gives
                    // "ISNULL([Qty], '0') > 5 AND ISNULL([Qty], '0') < 10", which excludes 5 and
                    // 10.
                    case SearchOperator.Between:
                        if (condition.ColumnDataType == QueryFilter.FilterTypes.Number)
                        {
                            searchQuery.AppendFormat(" > {0}", FormatNumber(condition.Value1));
                            searchQuery.Append(" AND ");
                            searchQuery.AppendFormat("ISNULL([{0}], '{2}') < {1}", condition.ColumnName, FormatNumber(condition.Value2), condition.NullText);
                        }
                        else
                        {
                            searchQuery.AppendFormat(" > '{0}'", condition.Value1);
                            searchQuery.Append(" AND ");
                            searchQuery.AppendFormat("ISNULL([{0}], '{2}') < '{1}'", condition.ColumnName, condition.Value2, condition.NullText);
                        }
                        break;

                    case SearchOperator.NotBetween:
                        // The opening parenthesis goes in front of the ISNULL term already written
                        // and is closed after the second comparison. This keeps the OR grouped
                        // when the fragment is joined to others with AND.
                        searchQuery.Insert(0, "(");
                        if (condition.ColumnDataType == QueryFilter.FilterTypes.Number)
                        {
                            searchQuery.AppendFormat(" < {0}", FormatNumber(condition.Value1));
                            searchQuery.Append(" OR ");
                            searchQuery.AppendFormat("ISNULL([{0}], '{2}') > {1}", condition.ColumnName, FormatNumber(condition.Value2), condition.NullText);
                        }
                        else
                        {
                            searchQuery.AppendFormat(" < '{0}'", condition.Value1);
                            searchQuery.Append(" OR ");
                            searchQuery.AppendFormat("ISNULL([{0}], '{2}')  > '{1}'", condition.ColumnName, condition.Value2, condition.NullText);
                        }
                        searchQuery.Append(")");
                        break;

                    case SearchOperator.Contains:
                        // EscapedValue1 puts a backslash before % and before backslash, and
                        // ESCAPE('\\') in this C# literal reaches SQL as ESCAPE('\'). A search for
                        // 50% therefore matches the literal text rather than acting as a wildcard.
                        searchQuery.AppendFormat(" LIKE '%{0}%' ESCAPE('\\')", condition.EscapedValue1);
                        break;

                    case SearchOperator.EqualTo:
                        if (condition.ColumnDataType == QueryFilter.FilterTypes.Number)
                        {
                            searchQuery.AppendFormat(" = {0}", FormatNumber(condition.Value1));
                        }
                        else if (condition.ColumnDataType == QueryFilter.FilterTypes.Boolean)
                        {
                            if (validTrueBoolean.IndexOf(condition.Value1) > -1)
                            {
                                searchQuery.Append(" = 1");
                            }
                            else if (validFalseBoolean.IndexOf(condition.Value1) > -1)
                            {
                                searchQuery.Append(" != 1");
                            }
                        }
                        else
                        {
                            // Text equality uses LIKE with no added wildcards, so it must match
                            // the whole value, with escaped % and backslash taken literally.
                            searchQuery.AppendFormat(" LIKE '{0}' ESCAPE('\\')", condition.EscapedValue1);
                        }
                        break;

                    case SearchOperator.NotEqualTo:
                        if (condition.ColumnDataType == QueryFilter.FilterTypes.Number)
                        {
                            searchQuery.AppendFormat(" <> {0}", FormatNumber(condition.Value1));
                        }
                        else if (condition.ColumnDataType == QueryFilter.FilterTypes.Boolean)
                        {
                            if (validTrueBoolean.IndexOf(condition.Value1) > -1)
                            {
                                searchQuery.Append(" != 1");
                            }
                            else if (validFalseBoolean.IndexOf(condition.Value1) > -1)
                            {
                                searchQuery.Append(" = 1");
                            }
                        }
                        else
                        {
                            searchQuery.AppendFormat(" NOT LIKE '{0}' ESCAPE('\\')", condition.EscapedValue1);
                        }
                        break;

                    case SearchOperator.GreaterThan:
                        // GreaterThan and LessThan pass Value1 through FormatNumber whatever the
                        // ColumnDataType, and put no quotes around the result.
                        searchQuery.AppendFormat(" > {0}", FormatNumber(condition.Value1));
                        break;

                    case SearchOperator.LessThan:
                        searchQuery.AppendFormat(" < {0}", FormatNumber(condition.Value1));
                        break;

                    case SearchOperator.NotContained:
                        searchQuery.AppendFormat(" NOT LIKE '%{0}%' ESCAPE('\\')", condition.EscapedValue1);
                        break;

                    case SearchOperator.StartsWith:
                        searchQuery.AppendFormat(" LIKE '{0}%' ESCAPE('\\')", condition.EscapedValue1);
                        break;

                    case SearchOperator.EndsWith:
                        searchQuery.AppendFormat(" LIKE '%{0}' ESCAPE('\\')", condition.EscapedValue1);
                        break;
                } // end switch
            }

            return (searchQuery.ToString());
        }

        // only lets a plain number into the query; anything else becomes NULL
        private string FormatNumber(string value)
        {
            decimal number;
            // NumberStyles.Float with the invariant culture accepts a sign, a decimal point and an
            // exponent but not thousands separators. "-2.50" comes back as "-2.50", while "1,000"
            // fails the parse.
            if (decimal.TryParse(value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out number))
            {
                return number.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
            return "NULL";
        }

        /// <summary>
        /// Appends the date comparison for a date search condition
        /// </summary>
        /// <param name="condition"></param>
        /// <param name="searchQuery"></param>
        private void AppendSqlForDateSearch(SearchCondition condition, System.Text.StringBuilder searchQuery)
        {
            // Returns without appending anything for non-date conditions, leaving only the bare
            // column in the buffer.
            if (condition.ColumnDataType != QueryFilter.FilterTypes.Date)
            {
                return;
            }

            switch (condition.Operator)
            {
                case SearchOperator.After:
                    // After and Before compare against 00:00 of the given day, converted to server
                    // time. After therefore also matches later times on that same day.
                    searchQuery.AppendFormat(" > CONVERT(DATETIME, '{0}', 0)", FormatDateInput(condition.Value1, 0, 0, 0));
                    break;
                case SearchOperator.Before:
                    searchQuery.AppendFormat(" < CONVERT(DATETIME, '{0}', 0)", FormatDateInput(condition.Value1, 0, 0, 0));
                    break;
                // The first comparison continues the bracketed column that GetSQLForCondition
                // wrote, and the second names the column again. Both bounds use 00:00 and are
                // exclusive, so nothing on Value2's day matches.
                case SearchOperator.Between:
                    searchQuery.AppendFormat(" > CONVERT(DATETIME, '{0}', 0)", FormatDateInput(condition.Value1, 0, 0, 0));
                    searchQuery.Append(" AND ");
                    searchQuery.AppendFormat("[{0}] < CONVERT(DATETIME, '{1}', 0)", condition.ColumnName, FormatDateInput(condition.Value2, 0, 0, 0));
                    break;
                case SearchOperator.NotBetween:
                    // Wraps the bracketed column already in the buffer, as in the non-date
                    // NotBetween case.
                    searchQuery.Insert(0, "(");
                    searchQuery.AppendFormat(" < CONVERT(DATETIME, '{0}', 0)", FormatDateInput(condition.Value1, 0, 0, 0));
                    searchQuery.Append(" OR ");
                    searchQuery.AppendFormat("[{0}] > CONVERT(DATETIME, '{1}', 0)", condition.ColumnName, FormatDateInput(condition.Value2, 0, 0, 0));
                    searchQuery.Append(")");
                    break;
                case SearchOperator.EqualTo:
                    // Setting Length to 0 discards the bracketed column, because this form puts
                    // the column, unbracketed, inside DATEDIFF. The input day is set to 12:00 and
                    // 43200 seconds is 12 hours, so any time from that day's 00:00 through the
                    // next 00:00 matches.
                    searchQuery.Length = 0;
                    searchQuery.AppendFormat("ABS(DATEDIFF(ss, {0}, CONVERT(DATETIME, '{1}', 0))) <= 43200", condition.ColumnName, FormatDateInput(condition.Value1, 12, 0, 0));
                    break;
                case SearchOperator.NotEqualTo:
                    // The complement of EqualTo: more than 12 hours from that noon, which is any
                    // other day.
                    searchQuery.Length = 0;
                    searchQuery.AppendFormat("ABS(DATEDIFF(ss, {0}, CONVERT(DATETIME, '{1}', 0))) > 43200", condition.ColumnName, FormatDateInput(condition.Value1, 12, 0, 0));
                    break;
            }
        }

        //convert search date into sql date format
        private string FormatDateInput(string date, int hour, int minute, int second)
        {
            // DateTime.Parse reads the input with the current culture and throws FormatException
            // when it cannot parse it. The input's time of day is then replaced by the given hour,
            // minute and second.
            DateTime date2 = DateTime.Parse(date);
            date2 = new DateTime(date2.Year, date2.Month, date2.Day, hour, minute, second);
            
            // Conversion runs only when the current representative's time zone key differs from
            // the server's local one. It moves the value from the representative's zone to server
            // local time.
            if (WorldTimeZone.LocalTimeZone.KeyName != CurrentRepProxyService.TimeZone.KeyName)
            {
                date2 = WorldTimeZone.Convert(CurrentRepProxyService.TimeZone, WorldTimeZone.LocalTimeZone, date2);
            }

            // The invariant culture gives English month abbreviations and AM/PM, matching the
            // layout CONVERT style 0 expects. Hour 12 prints as 12:00 PM, hour 0 as 12:00 AM, and
            // seconds are not written.
            return date2.ToString("MMM dd yyyy hh:mm tt", System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
