/*
 * Describes a query for entities and renders it into SQL text fragments. The query holds paging
 * values, a sort expression, join lines, a tree of search filters and an extra condition. Callers
 * supply two delegates: one maps a property name, possibly a dotted child path, to a column
 * expression, and the other adds join lines for such a path. GetJoinStatement and
 * GetResolvedWhereClause each walk the filter tree recursively. Groups wrap their children in
 * parentheses, and each filter's IsAndFilter picks AND or OR against the filter before it. Values
 * are written into the text as literals: strings lose % and * and have single quotes doubled.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using System.Globalization;

namespace Fenvolia.cSupport
{
    /// <summary>
    /// Only members marked DataMember are in the contract, so Joins and CustomWhereCondition are
    /// not carried when a query is serialized.
    /// </summary>
    [DataContract(Namespace = "http://entities.example/")]
    public class EntityQuery
    {
        #region Variables

        /// <summary>
        /// The paging values are only stored and serialized here; none of the SQL builders below
        /// reads them.
        /// </summary>
        private bool _enablePaging = false;
        private int _startRowIndex = 0;
        private int _maximumRows = 0;
        private List<string> _joins;
        private List<SearchFilter> _searchFilters = null;
        private string _sortExpression = null;
        private string _customWhereCondition = null;
        #endregion

        #region Methods

        public EntityQuery()
        {
        }

        #endregion

        #region Properties

        [DataMember]
        public bool EnablePaging
        {
            get { return _enablePaging; }
            set { _enablePaging = value; }
        }

        [DataMember]
        public int StartRowIndex
        {
            get { return _startRowIndex; }
            set { _startRowIndex = value; }
        }

        [DataMember]
        public int MaximumRows
        {
            get { return _maximumRows; }
            set { _maximumRows = value; }
        }

        /// <summary>
        /// The command timeout in seconds that a query has until SqlTimeout is set, and that
        /// providers use when they load without a query.
        /// </summary>
        public const int DEFAULT_SQL_COMMAND_TIMEOUT = 30;

        /// <summary>
        /// Starts at DEFAULT_SQL_COMMAND_TIMEOUT, which is 30 seconds. It is only stored and
        /// serialized here, and nothing in this class applies it.
        /// </summary>
        private int _sqlTimeout = DEFAULT_SQL_COMMAND_TIMEOUT;
        [DataMember]
        public int SqlTimeout
        {
            get { return _sqlTimeout; }
            set { _sqlTimeout = value; }
        }

        /// <summary>
        /// Created on first read, so callers can add to it without a null check. GetJoinStatement
        /// works on a copy, never on this list itself.
        /// </summary>
        internal List<string> Joins
        {
            get
            {
                if (_joins == null)
                {
                    _joins = new List<string>();
                }

                return _joins;
            }

            set { _joins = value; }
        }

        [DataMember]
        public List<SearchFilter> SearchFilters
        {
            get 
            {
                // Created on first read. Assigning null makes the next read start a fresh empty
                // list.
                if (_searchFilters == null)
                {
                    _searchFilters = new List<SearchFilter>();
                }

                return _searchFilters;
            }

            set { _searchFilters = value; }
        }

        [DataMember]
        public string SortExpression
        {
            get 
            {
                // A null value reads back as an empty string. That lets GetJoinStatement call
                // Contains on it and hands the resolver a non-null value.
                if (_sortExpression == null)
                {
                    _sortExpression = string.Empty;
                }

                return _sortExpression; 
            }

            set { _sortExpression = value; }
        }

        /// <summary>
        /// Raw SQL text that GetResolvedWhereClause places in front of the filters. It is inserted
        /// exactly as given, with no quoting or character removal.
        /// </summary>
        internal string CustomWhereCondition
        {
            get
            {
                if (_customWhereCondition == null)
                {
                    _customWhereCondition = string.Empty;
                }

                return _customWhereCondition;
            }

            set { _customWhereCondition = value; }
        }

        /// <summary>
        /// Passes the sort expression, empty when unset, to the resolver with no table alias. The
        /// result is whatever the delegate returns.
        /// </summary>
        public string GetResolvedSortExpression(ResolvePropertyNameDelegate resolvePropertyName)
        {
            return GetResolvedSortExpression(resolvePropertyName, null);
        }

        public string GetResolvedSortExpression(ResolvePropertyNameDelegate resolvePropertyName, string tableAlias)
        {
            return resolvePropertyName(this.SortExpression, tableAlias);
        }

        public string GetJoinStatement(AddJoinsForPropertyNameDelegate addJoinsForPropertyName)
        {
            return GetJoinStatement(addJoinsForPropertyName, null);
        }

        public string GetJoinStatement(AddJoinsForPropertyNameDelegate addJoinsForPropertyName, string tableAlias)
        {
            //make a copy of the joins because some could be added if there is a sortexpression or
            //search filter that need them.  But, we do not want these to be added to the actual query
            //because they could cause duplicate inner joins.
            List<string> joins = new List<string>(this.Joins);

            // With a null delegate only the stored joins are written; the sort expression and the
            // filters add nothing.
            if (addJoinsForPropertyName != null)
            {
                //if the sort expression is linking to a child
                if (this.SortExpression.Contains("."))
                {
                    // innerJoin is always passed as false from this class.
                    addJoinsForPropertyName(this.SortExpression, joins, false, tableAlias);
                }

                foreach (SearchFilter filter in this.SearchFilters)
                {
                    AddSearchFilterJoins(filter, joins, addJoinsForPropertyName, tableAlias);
                }
            }

            // Each join goes on its own line, and an empty list gives an empty string.
            StringBuilder retVal = new StringBuilder();
            foreach (string join in joins)
            {
                retVal.AppendLine(join);
            }

            return retVal.ToString();
        }

        /// <summary>
        /// Walks groups at any depth. Only criteria with a dotted PropertyName ask for joins, and
        /// filter kinds other than groups and criteria are ignored.
        /// </summary>
        private void AddSearchFilterJoins(SearchFilter filter, List<string> joins, AddJoinsForPropertyNameDelegate addJoinsForPropertyName, string tableAlias)
        {
            if (filter is SearchFilterGroup)
            {
                foreach (SearchFilter childFilter in ((SearchFilterGroup)filter).SearchFilters)
                {
                    AddSearchFilterJoins(childFilter, joins, addJoinsForPropertyName, tableAlias);
                }
            }
            else if (filter is SearchFilterCriteria)
            {
                SearchFilterCriteria criteria = (SearchFilterCriteria)filter;

                if (criteria.PropertyName.Contains("."))
                {
                    addJoinsForPropertyName(criteria.PropertyName, joins, false, tableAlias);
                }
            }
        }

        public string GetResolvedWhereClause(ResolvePropertyNameDelegate resolvePropertyName)
        {
            return GetResolvedWhereClause(resolvePropertyName, null);
        }

        public string GetResolvedWhereClause(ResolvePropertyNameDelegate resolvePropertyName, string tableAlias)
        {
            // With no filters and no custom condition the result is an empty string rather than a
            // bare WHERE.
            if (this.SearchFilters.Count == 0 && string.IsNullOrEmpty(this.CustomWhereCondition))
            {
                return string.Empty;
            }

            StringBuilder whereClause = new StringBuilder();

            // The first top-level filter gets no connector because the builder is still empty;
            // later filters get AND or OR from their own IsAndFilter. For example, criteria a Is
            // 1, then b Is 2 with IsAndFilter false, give "a = 1", a newline, " OR b = 2", and a
            // newline. An empty group adds nothing, so the filter after it is then treated as the
            // first.
            foreach (SearchFilter filter in this.SearchFilters)
            {
                if (filter is SearchFilterGroup)
                {
                    whereClause.Append(BuildWhereClauseFromFilterGroup((SearchFilterGroup)filter, whereClause.Length > 0, resolvePropertyName, tableAlias));
                }
                else if (filter is SearchFilterCriteria)
                {
                    whereClause.Append(BuildWhereClauseFromFilterCriteria((SearchFilterCriteria)filter, whereClause.Length > 0, resolvePropertyName, tableAlias));
                }
            }

            if (!string.IsNullOrEmpty(this.CustomWhereCondition))
            {
                // With filters present, the custom condition X and the filter text F become "(X)
                // AND (F)". OR connectors inside F therefore stay inside their own parentheses.
                if (whereClause.Length == 0)
                {
                    whereClause.Append(this.CustomWhereCondition);
                }
                else
                {
                    whereClause.Insert(0, string.Format("({0}) AND (", this.CustomWhereCondition)).Append(")");
                }
            }

            if (whereClause.Length > 0)
            {
                // The result begins with a newline followed by WHERE. For example, a single
                // criterion a Is 1 gives a newline, "WHERE a = 1", and the criterion's own
                // trailing newline.
                whereClause.Insert(0, string.Format("{0}WHERE ", Environment.NewLine));
            }

            return whereClause.ToString();
        }

        /// <summary>
        /// Renders a group as its children inside parentheses. When something precedes the group,
        /// its own IsAndFilter picks the connector placed before the opening parenthesis. Children
        /// are joined the same way as top-level filters, and nested groups recurse. A group with no
        /// children returns an empty string, so it adds neither parentheses nor a connector. For
        /// example, an OR group holding a Is 1 and b Is 2, placed after another filter, gives " OR
        /// ( a = 1 AND b = 2 )" with newlines omitted.
        /// </summary>
        private string BuildWhereClauseFromFilterGroup(SearchFilterGroup filter, bool prependAndOR, ResolvePropertyNameDelegate resolvePropertyName, string tableAlias)
        {
            StringBuilder whereClause = new StringBuilder();

            if (filter.SearchFilters.Count > 0)
            {
                foreach (SearchFilter childFilter in filter.SearchFilters)
                {
                    if (childFilter is SearchFilterGroup)
                    {
                        whereClause.Append(BuildWhereClauseFromFilterGroup((SearchFilterGroup)childFilter, whereClause.Length > 0, resolvePropertyName, tableAlias));
                    }
                    else if (childFilter is SearchFilterCriteria)
                    {
                        whereClause.Append(BuildWhereClauseFromFilterCriteria((SearchFilterCriteria)childFilter, whereClause.Length > 0, resolvePropertyName, tableAlias));
                    }
                }

                if (prependAndOR)
                {
                    whereClause.Insert(0, (filter.IsAndFilter) ? " AND ( " : " OR ( ");
                }
                else
                {
                    whereClause.Insert(0, "( ");
                }

                whereClause.Append(" )");
            }

            return whereClause.ToString();
        }

        /// <summary>
        /// Builds one condition as connector, resolved column, then operator and value text. Each
        /// case first checks that Value has a type it can render and throws otherwise. Most cases
        /// end with a line break.
        /// </summary>
        private string BuildWhereClauseFromFilterCriteria(SearchFilterCriteria filter, bool prependAndOR, ResolvePropertyNameDelegate resolvePropertyName, string tableAlias)
        {
            StringBuilder whereClause = new StringBuilder();

            if (prependAndOR)
            {
                whereClause.Append((filter.IsAndFilter) ? " AND " : " OR ");
            }

            whereClause.Append(resolvePropertyName(filter.PropertyName, tableAlias));

            switch (filter.Condition)
            {
                // None is the enum's default value, so a criteria built without setting a
                // condition fails here.
                case EntityQuery.SearchFilterCondition.None:
                    throw new ArgumentOutOfRangeException("filter.Condition", "The filter condition must be set to a value other than None.");

                // The value is wrapped in % on both sides after any % and * it holds are removed
                // and single quotes are doubled. For example, "O'Br%" becomes LIKE '%O''Br%'.
                case EntityQuery.SearchFilterCondition.Contains:
                    if (!(filter.Value is string))
                    {
                        throw new Exception("Value can only be a string when condition is Contains. Value Type: " + filter.Value.GetType().ToString());
                    }

                    whereClause.Append(" LIKE '%");
                    whereClause.Append(filter.Value.ToString().Replace("%", "").Replace("*", "").Replace("'", "''"));
                    whereClause.AppendLine("%'");

                    break;
                // Only a trailing % is added, so this matches values that begin with the text.
                case EntityQuery.SearchFilterCondition.StartsWith:
                    if (!(filter.Value is string))
                    {
                        throw new Exception("Value can only be a string when condition is StartsWith. Value Type: " + filter.Value.GetType().ToString());
                    }

                    whereClause.Append(" LIKE '");
                    whereClause.Append(filter.Value.ToString().Replace("%", "").Replace("*", "").Replace("'", "''"));
                    whereClause.AppendLine("%'");

                    break;
                // Only a leading % is added, so this matches values that end with the text.
                case EntityQuery.SearchFilterCondition.EndsWith:
                    if (!(filter.Value is string))
                    {
                        throw new Exception("Value can only be a string when condition is EndsWith. Value Type: " + filter.Value.GetType().ToString());
                    }

                    whereClause.Append(" LIKE '%");
                    whereClause.Append(filter.Value.ToString().Replace("%", "").Replace("*", "").Replace("'", "''"));
                    whereClause.AppendLine("'");

                    break;
                case EntityQuery.SearchFilterCondition.Is:
                    // A null value asks for a column that holds no value.
                    if (filter.Value == null)
                    {
                        whereClause.AppendLine(" IS NULL");
                        break;
                    }

                    // Is accepts only string, int and DateTime, although ValidateValue allows more
                    // types; a long, decimal or int[] value throws here.
                    if (!(filter.Value is string || filter.Value is int || filter.Value is DateTime))
                    {
                        throw new Exception("Value can only be set to an int or a string or a datetime instance when condition is Is. Value Type: " + filter.Value.GetType().ToString());
                    }

                    if (filter.Value is string)
                    {
                        // Even for an exact match, % and * are removed from the value and single
                        // quotes are doubled.
                        whereClause.Append(" = '");
                        whereClause.Append(filter.Value.ToString().Replace("%", "").Replace("*", "").Replace("'", "''"));
                        whereClause.AppendLine("'");
                    }
                    else if (filter.Value is DateTime)
                    {
                        // A date is the whole day ("d"), as the column also holds the time of day.
                        whereClause.Append(" >= '");
                        // Format "d" in the invariant culture writes month/day/year with no time,
                        // so the lower bound is the start of the given day. The upper bound, from
                        // Date.AddDays(1), is the start of the next day. The column name is
                        // resolved a second time for that upper comparison.
                        whereClause.Append(((DateTime)filter.Value).ToString("d", CultureInfo.InvariantCulture).Replace("%", "").Replace("*", "").Replace("'", "''"));
                        whereClause.Append("' AND ");
                        whereClause.Append(resolvePropertyName(filter.PropertyName, tableAlias));
                        whereClause.Append(" < '");
                        whereClause.Append(((DateTime)filter.Value).Date.AddDays(1).ToString("d", CultureInfo.InvariantCulture));
                        whereClause.AppendLine("'");
                    }
                    else if (filter.Value is int)
                    {
                        whereClause.Append(" = ");
                        whereClause.AppendLine(filter.Value.ToString());
                    }

                    break;
                case EntityQuery.SearchFilterCondition.IsNot:
                    // IsNot mirrors Is for null, string and int values, but does not accept
                    // DateTime.
                    if (filter.Value == null)
                    {
                        whereClause.AppendLine(" IS NOT NULL");
                        break;
                    }

                    if (!(filter.Value is string || filter.Value is int))
                    {
                        throw new Exception("Value can only be set to an int or a string instance when condition is Is. Value Type: " + filter.Value.GetType().ToString());
                    }

                    if (filter.Value is string)
                    {
                        whereClause.Append(" != '");
                        whereClause.Append(filter.Value.ToString().Replace("%", "").Replace("*", "").Replace("'", "''"));
                        whereClause.AppendLine("'");
                    }
                    else if (filter.Value is int)
                    {
                        whereClause.Append(" != ");
                        whereClause.AppendLine(filter.Value.ToString());
                    }

                    break;
                case EntityQuery.SearchFilterCondition.In:
                    // Accepts a non-empty int array or a non-empty string; an empty array or an
                    // empty string throws.
                    if (!(filter.Value is int[]) || ((int[])filter.Value).Length <= 0)
                    {
                        if (!(filter.Value is string) || ((string)filter.Value).Length <= 0)
                        {
                            throw new Exception("Value can only be an int array or a string with a length greater than zero when condition is In. Value Type: " + filter.Value.GetType().ToString());
                        }
                    }

                    whereClause.Append(" IN (");
                    if (filter.Value is int[])
                    {
                        foreach (int i in (int[])filter.Value)
                        {
                            // Each number is followed by a comma and the last comma is then
                            // removed, so {3, 5, 8} gives IN (3,5,8).
                            whereClause.AppendFormat("{0},", i);
                        }
                        whereClause.Remove(whereClause.Length - 1, 1);
                    }
                    else if (filter.Value is string)
                    {
                        // A string value goes through FormatInList, which writes numbers bare and
                        // quotes other items.
                        whereClause.Append(FormatInList(filter.Value.ToString()));
                    }
                    whereClause.AppendLine(")");

                    break;
                case EntityQuery.SearchFilterCondition.NotIn:
                    // NotIn applies the same value rules and rendering as In, with NOT IN.
                    if (!(filter.Value is int[]) || ((int[])filter.Value).Length <= 0)
                    {
                        if (!(filter.Value is string) || ((string)filter.Value).Length <= 0)
                        {
                            throw new Exception("Value can only be an int array or a string with a length greater than zero when condition is NotIn. Value Type: " + filter.Value.GetType().ToString());
                        }
                    }

                    whereClause.Append(" NOT IN (");
                    if (filter.Value is int[])
                    {
                        foreach (int i in (int[])filter.Value)
                        {
                            whereClause.AppendFormat("{0},", i);
                        }
                        whereClause.Remove(whereClause.Length - 1, 1);
                    }
                    else if (filter.Value is string)
                    {
                        whereClause.Append(FormatInList(filter.Value.ToString()));
                    }
                    whereClause.AppendLine(")");

                    break;
                // IsDBNull and IsNotDBNull take no value at all, so unlike Is with null, a
                // non-null Value throws here. These two and IsTrue/IsFalse add no line break.
                case EntityQuery.SearchFilterCondition.IsDBNull:
                    if (filter.Value != null)
                    {
                        throw new Exception("Value can only be null when condition is IsNull. Value Type: " + filter.Value.GetType().ToString());
                    }

                    whereClause.Append(" IS NULL");

                    break;
                case EntityQuery.SearchFilterCondition.IsNotDBNull:
                    if (filter.Value != null)
                    {
                        throw new Exception("Value can only be null when condition is IsNotNull. Value Type: " + filter.Value.GetType().ToString());
                    }

                    whereClause.Append(" IS NOT NULL");

                    break;
                case EntityQuery.SearchFilterCondition.IsTrue:
                    if (filter.Value != null)
                    {
                        throw new Exception("Value can only be null when condition is IsTrue. Value Type: " + filter.Value.GetType().ToString());
                    }

                    // IsTrue and IsFalse compare the column against 1 and 0 and accept no Value.
                    whereClause.Append(" = 1");

                    break;
                case EntityQuery.SearchFilterCondition.IsFalse:
                    if (filter.Value != null)
                    {
                        throw new Exception("Value can only be null when condition is IsFalse. Value Type: " + filter.Value.GetType().ToString());
                    }

                    whereClause.Append(" = 0");

                    break;
                // Value sets the lower bound and Value2 the upper, both inclusive as SQL BETWEEN
                // defines. Value2 is rendered the same way as Value, so with a DateTime Value it
                // is cast and must be a DateTime too.
                case EntityQuery.SearchFilterCondition.Between:
                    if (!(filter.Value is string || filter.Value is int || filter.Value is DateTime))
                    {
                        throw new Exception("Value can only be set to an int, DateTime or a string instance when condition is Between. Value Type: " + filter.Value.GetType().ToString());
                    }

                    if (filter.Value is string)
                    {
                        whereClause.Append(" BETWEEN '");
                        whereClause.Append(filter.Value.ToString().Replace("%", "").Replace("*", "").Replace("'", "''"));
                        whereClause.AppendLine("'");

                        whereClause.Append(" AND '");
                        whereClause.Append(filter.Value2.ToString().Replace("%", "").Replace("*", "").Replace("'", "''"));
                        whereClause.AppendLine("'");
                    }
                    else if (filter.Value is DateTime)
                    {
                        whereClause.Append(" BETWEEN '");
                        // Dates here keep their time: the invariant general format writes date and
                        // time, unlike the day-only format used by Is.
                        whereClause.Append(((DateTime)filter.Value).ToString(CultureInfo.InvariantCulture).Replace("%", "").Replace("*", "").Replace("'", "''"));
                        whereClause.AppendLine("'");

                        whereClause.Append(" AND '");
                        whereClause.Append(((DateTime)filter.Value2).ToString(CultureInfo.InvariantCulture).Replace("%", "").Replace("*", "").Replace("'", "''"));
                        whereClause.AppendLine("'");
                    }
                    else if (filter.Value is int)
                    {
                        whereClause.Append(" BETWEEN ");
                        whereClause.AppendLine(filter.Value.ToString());

                        whereClause.Append(" AND ");
                        whereClause.AppendLine(filter.Value2.ToString());
                    }

                    break;
                case EntityQuery.SearchFilterCondition.InFlag:
                    if (!(filter.Value is int || filter.Value is long))
                    {
                        throw new Exception("Value can only be an int when condition is InFlag. Value Type: " + filter.Value.GetType().ToString());
                    }

                    // Renders a bitwise test. For example, Value 4 on column Flags gives "Flags &
                    // 4 > 0", which holds when that bit is set.
                    whereClause.AppendFormat(" & {0} > 0", filter.Value);

                    break;
                // IsLessThanOrEqual and IsLessThan accept int or decimal and write the value
                // unquoted through ToString.
                case EntityQuery.SearchFilterCondition.IsLessThanOrEqual:
                    if (!(filter.Value is int || filter.Value is decimal))
                    {
                        throw new Exception("Value can only be set to an int or a decimal instance when condition is IsLessThanOrEqual. Value Type: " + filter.Value.GetType().ToString());
                    }

                    whereClause.Append(" <= ");
                    whereClause.AppendLine(filter.Value.ToString());

                    break;
                case EntityQuery.SearchFilterCondition.IsLessThan:
                    if (!(filter.Value is int || filter.Value is decimal))
                    {
                        throw new Exception("Value can only be set to an int or a decimal instance when condition is IsLessThan. Value Type: " + filter.Value.GetType().ToString());
                    }

                    whereClause.Append(" < ");
                    whereClause.AppendLine(filter.Value.ToString());

                    break;
                // Before and After are strict comparisons against the full invariant date and
                // time.
                case EntityQuery.SearchFilterCondition.Before:
                    if (!(filter.Value is DateTime))
                    {
                        throw new Exception("Value can only be set to a datetime instance when condition is Before. Value Type: " + filter.Value.GetType().ToString());
                    }

                    whereClause.Append(" < '");
                    whereClause.Append(((DateTime)filter.Value).ToString(CultureInfo.InvariantCulture).Replace("%", "").Replace("*", "").Replace("'", "''"));
                    whereClause.AppendLine("'");

                    break;
                case EntityQuery.SearchFilterCondition.After:
                    if (!(filter.Value is DateTime))
                    {
                        throw new Exception("Value can only be set to a datetime instance when condition is After. Value Type: " + filter.Value.GetType().ToString());
                    }

                    whereClause.Append(" > '");
                    whereClause.Append(((DateTime)filter.Value).ToString(CultureInfo.InvariantCulture).Replace("%", "").Replace("*", "").Replace("'", "''"));
                    whereClause.AppendLine("'");

                    break;
            }

            return whereClause.ToString();
        }

        /// <summary>
        /// Turns a comma-separated string into SQL list items. Each trimmed item that parses as a
        /// long is written as a number; anything else is quoted, with single quotes doubled. One
        /// pair of surrounding quotes is stripped first and doubled quotes inside it are undone, so
        /// an already-quoted item is not quoted twice. For example, "1, 'a''b', c" gives
        /// 1,'a''b','c', and the empty item in "1,,2" gives 1,'',2.
        /// </summary>
        private static string FormatInList(string value)
        {
            StringBuilder list = new StringBuilder();

            // Splitting happens on every comma, including a comma inside quotes.
            foreach (string rawItem in value.Split(','))
            {
                string item = rawItem.Trim();
                long number;

                if (list.Length > 0)
                {
                    list.Append(",");
                }

                // The Integer style allows a sign and surrounding spaces. A number too large for
                // long falls through to the quoted branch.
                if (long.TryParse(item, NumberStyles.Integer, CultureInfo.InvariantCulture, out number))
                {
                    list.Append(number.ToString(CultureInfo.InvariantCulture));
                }
                else
                {
                    if (item.Length >= 2 && item.StartsWith("'") && item.EndsWith("'"))
                    {
                        item = item.Substring(1, item.Length - 2).Replace("''", "'");
                    }

                    list.Append("'").Append(item.Replace("'", "''")).Append("'");
                }
            }

            return list.ToString();
        }

        #endregion

        #region SearchFilter Entities

        /// <summary>
        /// Base of the filter tree. KnownType and XmlInclude let the data contract and XML
        /// serializers read a SearchFilter-typed list back as groups and criteria. IsAndFilter
        /// defaults to true and decides how this filter joins the one before it in the same list;
        /// it is ignored for the first filter.
        /// </summary>
        [Serializable()]
        [DataContract(Namespace = "http://entities.example/")]
        [KnownType(typeof(SearchFilterCriteria))]
        [KnownType(typeof(SearchFilterGroup))]
        [XmlInclude(typeof(SearchFilterCriteria))]
        [XmlInclude(typeof(SearchFilterGroup))]
        public abstract class SearchFilter
        {
            #region Variables
            private bool _isAndFilter = true;
            #endregion

            #region Constructors

            protected SearchFilter()
            {
            }

            #endregion

            #region Properties

            [DataMember]
            public bool IsAndFilter
            {
                get { return _isAndFilter; }
                set { _isAndFilter = value; }
            }

            #endregion
        }

        /// <summary>
        /// A parenthesized set of child filters. The children use their own IsAndFilter among
        /// themselves, while the group's flag only links the whole group to the filter before it.
        /// </summary>
        [Serializable()]
        [DataContract(Namespace = "http://entities.example/")]
        public class SearchFilterGroup : SearchFilter
        {
            #region Variables
            private List<SearchFilter> _searchFilters;
            #endregion

            #region Constructors

            public SearchFilterGroup()
                : base()
            {
            }

            public SearchFilterGroup(bool isAndFilter)
                : this()
            {
                this.IsAndFilter = isAndFilter;
            }

            #endregion

            #region Properties

            [DataMember]
            public List<SearchFilter> SearchFilters
            {
                get
                {
                    if (_searchFilters == null)
                    {
                        _searchFilters = new List<SearchFilter>();
                    }

                    return _searchFilters;
                }

                set { _searchFilters = value; }
            }

            #endregion
        }

        /// <summary>
        /// A single condition on one property. Value2 is read only by the Between condition.
        /// </summary>
        [Serializable()]
        [DataContract(Namespace = "http://entities.example/")]
        public class SearchFilterCriteria : SearchFilter
        {
            #region Variables
            private string _propertyName;
            private SearchFilterCondition _condition;
            private object _value;
            private object _value2;
            #endregion

            #region Constructors

            public SearchFilterCriteria()
            {
            }

            /// <summary>
            /// The shorter constructors chain to the five-argument one, with isAndFilter true and
            /// Value2 null when not given.
            /// </summary>
            public SearchFilterCriteria(string propertyName, SearchFilterCondition condition, object value)
                : this(true, propertyName, condition, value, null)
            {
            }

            public SearchFilterCriteria(bool isAndFilter, string propertyName, SearchFilterCondition condition, object value)
                : this(isAndFilter, propertyName, condition, value, null)
            {
            }

            public SearchFilterCriteria(string propertyName, SearchFilterCondition condition, object value, object value2)
                : this(true, propertyName, condition, value, value2)
            {
            }

            public SearchFilterCriteria(bool isAndFilter, string propertyName, SearchFilterCondition condition, object value, object value2)
            {
                this.IsAndFilter = isAndFilter;
                _propertyName = propertyName;
                _condition = condition;

                _value = value;
                _value2 = value2;

                // The constructor writes the fields directly and then checks only value. The
                // property setters check each value before storing it.
                ValidateValue(value);
            }

            #endregion

            #region Methods

            /// <summary>
            /// Accepts every type that some condition can render, and each condition then narrows
            /// the set further. For example, Is rejects decimal, so passing this check does not
            /// mean a clause can be built.
            /// </summary>
            private void ValidateValue(object value)
            {
                if (!(value == null || value is int || value is long || value is string || value is int[] || value is DateTime || value is decimal))
                {
                    throw new Exception("Value can only be set to null, int, int[], DateTime, decimal, or a string instance. Value Type: " + value.GetType().ToString());
                }
            }

            #endregion

            #region Properties

            [DataMember]
            public string PropertyName
            {
                get
                {
                    return _propertyName;
                }
                set
                {
                    _propertyName = value;
                }
            }

            [DataMember]
            public SearchFilterCondition Condition
            {
                get
                {
                    return _condition;
                }
                set
                {
                    _condition = value;
                }
            }

            [DataMember]
            public object Value
            {
                get { return _value; }
                set
                {
                    ValidateValue(value);

                    _value = value;
                }
            }

            [DataMember]
            public object Value2
            {
                get { return _value2; }
                set
                {
                    ValidateValue(value);

                    _value2 = value;
                }
            }

            #endregion
        }

        #endregion

        #region Delegates and Enums

        /// <summary>
        /// Receives a dotted property path and the join list to add to. This class always passes
        /// innerJoin false and a copy of Joins.
        /// </summary>
        public delegate void AddJoinsForPropertyNameDelegate(string valueContainingPropertyName, List<string> joins, bool innerJoin, string tableAlias);

        /// <summary>
        /// Maps a property name, optionally qualified by tableAlias, to the column expression
        /// placed in the SQL text. It is called for the sort expression and for every criteria.
        /// </summary>
        public delegate string ResolvePropertyNameDelegate(string valueContainingPropertyName, string tableAlias);

        /// <summary>
        /// None is 0 and is rejected when a clause is built. The other members take 1 upward in
        /// declaration order, so inserting a member in the middle changes the numbers of every
        /// member after it.
        /// </summary>
        public enum SearchFilterCondition
        {
            None = 0,
            Contains,
            StartsWith,
            EndsWith,
            Is,
            In,
            IsDBNull,
            IsNotDBNull,
            Between,
            IsNot,
            IsTrue,
            IsFalse,
            InFlag,
            IsLessThanOrEqual,
            IsLessThan,
            NotIn,
            Before,
            After
        }

        #endregion
    }
}
