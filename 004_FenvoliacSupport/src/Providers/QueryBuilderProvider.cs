/*
 * Reads metadata that SQL Server views carry as extended properties, and turns a Query object into
 * a SELECT statement that is either returned for preview or saved as a dbo view. Each read runs
 * one statement through the inherited DataAccessService and returns the first table, or a new
 * empty DataTable when no rows come back. Reads that take a view name add it as @viewName and
 * clear the service's parameters in a finally block, because the parameter list stays on the
 * shared service between calls. GenerateSql builds the select list, then FROM, the joins and the
 * WHERE, in that order, and calls BuildColumnFilters once per column. Names put into the SQL go
 * through EscapeName when they are written inside brackets and through CheckName when they are
 * written bare.
 */
using System;
using System.Data;
using System.Text;
using System.Text.RegularExpressions;

using Fenvolia.Data.Access;
using Fenvolia.cSupport.Entities;
namespace Fenvolia.cSupport.Providers
{
    /// <summary>
    /// Keeps no fields of its own; all database work goes through DataAccessService from
    /// ProviderBase, whose added parameters last until ClearParameters is called.
    /// </summary>
    internal class QueryBuilderProvider : ProviderBase
    {
        /// <summary>
        /// Gets the queryable entities.
        /// </summary>
        /// <param name="isAdmin">if set to <c>true</c> [is admin].</param>
        /// <returns></returns>
        internal DataTable GetQueryableEntities(bool isAdmin)
        {
            // Each view with an EntityName property gives one row, and the other properties are
            // left-joined on the view name. ViewName packs the view name, module, pending-deletion
            // column, rep group access table and required feature into one colon-separated string,
            // and the last three become empty parts when absent, e.g.
            // vwTickets:Support:IsDeleted::. For non-admins the {0} slot gets a WHERE that keeps
            // only views whose IsAdminView is missing or 0. Admins get all entities. Rows are
            // sorted by entity name.
            DataSet entities = null;

            // What this should return is
            // 1) The list of Entities
            // 2) The Module that they belong it
            // 3) The Status filter.
            // We are going to use the extended properties capability and select based on that.
            
            string sqlQuery = string.Format(@"SELECT CONVERT(varchar(300), N.objname) + ':' + CONVERT(varchar(300), M.[value]) + ':' + CONVERT(varchar(300), ISNULL(P.[value], '')) + ':' + CONVERT(varchar(300), ISNULL(G.[value], '')) + ':' + CONVERT(varchar(300), ISNULL(RF.[value], '')) as [ViewName], 
                                                      N.[value] as [EntityName]
                                                      FROM fn_listextendedproperty ('EntityName', 'schema', 'dbo', 'view', default, default, default) AS N 
                                                        LEFT JOIN fn_listextendedproperty ( 'Module', 'schema', 'dbo', 'view', default, default, default) AS M ON N.objname = M.objname 
                                                        LEFT JOIN fn_listextendedproperty ( 'PendingDeletionColumn', 'schema', 'dbo', 'view', default, default, default) AS P ON N.objname = P.objname 
                                                        LEFT JOIN fn_listextendedproperty ('IsAdminView', 'schema', 'dbo', 'view', default, default, default) AS A ON N.objname = A.objname 
                                                        LEFT JOIN fn_listextendedproperty ('RepGroupAccessTable', 'schema', 'dbo', 'view', default, default, default) AS G ON N.objname = G.objname
                                                        LEFT JOIN fn_listextendedproperty ('RequiredFeature', 'schema', 'dbo', 'view', default, default, default) AS RF ON N.objname = RF.objname
                                                        {0} 
                                                        ORDER BY N.[value]", isAdmin ? string.Empty : "WHERE isnull(A.[value], 0) = 0");

            // The result goes into a table named QueryableEntities, and only Tables[0] is used
            // below.
            DataAccessService.Execute(CommandType.Text, sqlQuery, "QueryableEntities", out entities);

            // When no rows are reported, a new DataTable with no columns is returned, so callers
            // can't count on the ViewName and EntityName columns being present.
            if (!Fenvolia.Data.Access.DataAccessHelper.DataSetContainsRows(entities))
            {
                return new DataTable();
            }

            return entities.Tables[0];
        }

        /// <summary>
        /// Gets the required fields for view.
        /// </summary>
        /// <param name="viewName">Name of the view.</param>
        /// <returns></returns>
        internal DataTable GetRequiredFieldsForView(string viewName)
        {
            // The FULL JOIN keeps the row when the view has only one of RequiredFields and
            // StaticQuickSearchFields, with the other value null. Both lookups are limited to
            // @viewName, so the result has at most one row.
            DataSet requiredFields = null;

            string sqlQuery = string.Format(@"SELECT RF.[value] as [RequiredFields],
	                                                  SSF.[value] as [StaticQuickSearchFields]
                                               FROM fn_listextendedproperty ('RequiredFields', 'schema', 'dbo', 'view', @viewName, default, default) AS RF
                                                FULL JOIN 
                                                fn_listextendedproperty ('StaticQuickSearchFields', 'schema', 'dbo', 'view', @viewName, default, default) AS SSF
                                                ON RF.objname = SSF.objname");

            try
            {
                // The view name goes in as a string parameter of size 50 and never becomes part of
                // the SQL text.
                DataAccessService.AddParameter("@viewName", ParameterDirection.Input, ParameterType.String, 50, viewName);

                DataAccessService.Execute(CommandType.Text, sqlQuery, "RequiredFields", out requiredFields);
            }
            finally
            {
                // Runs even when Execute throws, so @viewName can't leak into the next statement
                // run on the shared DataAccessService.
                DataAccessService.ClearParameters();
            }

            if (!Fenvolia.Data.Access.DataAccessHelper.DataSetContainsRows(requiredFields))
            {
                return new DataTable();
            }

            return requiredFields.Tables[0];
        }

        /// <summary>
        /// Gets the captions for view.
        /// </summary>
        /// <param name="viewName">Name of the view.</param>
        /// <returns></returns>
        internal DataTable GetCaptionsForView(string viewName)
        {
            DataSet captions = null;

            // Gives one row per view column that has a Caption, and every other column-level
            // property is left-joined by column name, so it is null when that column lacks it.
            // Sorting on ISNULL(FieldGrouping, Caption) and then Caption keeps grouped columns
            // together under their group name. For example, group Dates with captions Closed and
            // Opened sorts after a lone Customer and before Priority.
            string sqlQuery = @"SELECT C.objname as [Column], 
                                C.[value] as [Caption], 
                                R.[value] as [TableRelationship],
                                F.[value] as [FieldRelationship],
                                JT.[value] as [JoinType],
                                FT.[value] as [FilterType],
                                FEN.[value] as [FilterEnumValues],
                                SE.[value] as [SortExpression],
                                DT.[value] as [IsDetailsTable],
                                CF.[value] as [CustomFieldTableName],
                                CFL.[value] as [CustomFieldViewLabelColumn],
                                CFV.[value] as [CustomFieldViewIdentifierColumn],
                                CFD.[value] as [CustomFieldTableDataColumn],
                                CFI.[value] as [CustomFieldTableIdentifierColumn],
                                CFR.[value] as [CustomFieldTableRelationshipColumn],
                                ACRF.[value] as [AllowCurrentRepFilters],
                                FG.[value] as [FieldGrouping],
                                ACRGF.[value] as [AllowCurrentRepGroupFilters],
                                RF.[value] as [RequiredFeature],
                                DV.[value] as [DisplayValue]
                                FROM fn_listextendedproperty ('Caption', 'schema', 'dbo', 'view', @viewName, 'column', default) as C 
                                left join fn_listextendedproperty ('FieldRelationship', 'schema', 'dbo', 'view', @viewName, 'column', default) as F
                                on C.objname = F.objname
                                left join fn_listextendedproperty ('TableRelationship', 'schema', 'dbo', 'view', @viewName, 'column', default) as R
                                on C.objname = R.objname
                                left join fn_listextendedproperty ('JoinType', 'schema', 'dbo', 'view', @viewName, 'column', default) as JT
                                on C.objname = JT.objname 
                                left join fn_listextendedproperty ('FilterType', 'schema', 'dbo', 'view', @viewName, 'column', default) as FT
                                on C.objname = FT.objname
                                left join fn_listextendedproperty ('FilterEnumValues', 'schema', 'dbo', 'view', @viewName, 'column', default) as FEN
                                on C.objname = FEN.objname
                                left join fn_listextendedproperty ('SortExpression', 'schema', 'dbo', 'view', @viewName, 'column', default) as SE
                                on C.objname = SE.objname
                                left join fn_listextendedproperty ('IsDetailsTable', 'schema', 'dbo', 'view', @viewName, 'column', default) as DT
                                on C.objname = DT.objname
                                left join fn_listextendedproperty ('CustomFieldTableName', 'schema', 'dbo', 'view', @viewName, 'column', default) as CF
                                on C.objname = CF.objname
                                left join fn_listextendedproperty ('CustomFieldViewLabelColumn', 'schema', 'dbo', 'view', @viewName, 'column', default) as CFL
                                on C.objname = CFL.objname
                                left join fn_listextendedproperty ('CustomFieldViewIdentifierColumn', 'schema', 'dbo', 'view', @viewName, 'column', default) as CFV
                                on C.objname = CFV.objname
                                left join fn_listextendedproperty ('CustomFieldTableDataColumn', 'schema', 'dbo', 'view', @viewName, 'column', default) as CFD
                                on C.objname = CFD.objname
                                left join fn_listextendedproperty ('CustomFieldTableIdentifierColumn', 'schema', 'dbo', 'view', @viewName, 'column', default) as CFI
                                on C.objname = CFI.objname
                                left join fn_listextendedproperty ('CustomFieldTableRelationshipColumn', 'schema', 'dbo', 'view', @viewName, 'column', default) as CFR
                                on C.objname = CFR.objname
                                left join fn_listextendedproperty ('AllowCurrentRepFilters', 'schema', 'dbo', 'view', @viewName, 'column', default) as ACRF
                                on C.objname = ACRF.objname
                                left join fn_listextendedproperty ('FieldGrouping', 'schema', 'dbo', 'view', @viewName, 'column', default) as FG
                                on C.objname = FG.objname
                                left join fn_listextendedproperty ('AllowCurrentRepGroupFilters', 'schema', 'dbo', 'view', @viewName, 'column', default) as ACRGF
                                on C.objname = ACRGF.objname
                                left join fn_listextendedproperty ('RequiredFeature', 'schema', 'dbo', 'view', @viewName, 'column', default) as RF
                                on C.objname = RF.objname
                                left join fn_listextendedproperty ('DisplayValue', 'schema', 'dbo', 'view', @viewName, 'column', default) as DV
                                on C.objname = DV.objname
                                ORDER BY ISNULL(FG.[value], C.[value]), C.[value]";

            try
            {
                DataAccessService.AddParameter("@viewName", ParameterDirection.Input, ParameterType.String, 50, viewName);

                // The result table is named RequiredFields here too, but only Tables[0] is
                // returned, so the name does not change the result.
                DataAccessService.Execute(CommandType.Text, sqlQuery, "RequiredFields", out captions);
            }
            finally
            {
                // Cleared in finally for the same reason as in GetRequiredFieldsForView.
                DataAccessService.ClearParameters();
            }

            if (!Fenvolia.Data.Access.DataAccessHelper.DataSetContainsRows(captions))
            {
                return new DataTable();
            }

            return captions.Tables[0];
        }

        /// <summary>
        /// Gets the columns for custom view builder.
        /// </summary>
        /// <param name="viewName">Name of the view.</param>
        /// <returns></returns>
        internal DataTable GetColumnsForCustomViewBuilder(string viewName)
        {
            DataSet viewColumns = null;
            // Lists the name and data type of each column that INFORMATION_SCHEMA.COLUMNS reports
            // for a table or view with this name. The filter matches on name alone, without a
            // schema.
            string sqlQuery = @"SELECT column_name as [Column], data_type as [DataType] 
                                FROM
	                                information_schema.columns
                                WHERE
	                                table_name = @viewName";

            try
            {
                DataAccessService.AddParameter("@viewName", ParameterDirection.Input, ParameterType.String, 50, viewName);

                DataAccessService.Execute(CommandType.Text, sqlQuery, "ColumnsInView", out viewColumns);
            }
            finally
            {
                DataAccessService.ClearParameters();
            }

            if (!Fenvolia.Data.Access.DataAccessHelper.DataSetContainsRows(viewColumns))
            {
                return new DataTable();
            }

            return viewColumns.Tables[0];
        }

        /// <summary>
        /// Gets the custom fields.
        /// </summary>
        /// <param name="viewName">Name of the view.</param>
        /// <returns></returns>
        internal DataTable GetCustomFields(string viewName)
        {
            DataSet customFields = null;

            // Only plain object names may be put into the statement.
            if (viewName == null || !Regex.IsMatch(viewName, @"^[\w\.\[\]]+$"))
            {
                // Null, or a name with any character other than letters, digits, underscore, dot
                // or square brackets, gives an empty table without touching the database. For
                // example, dbo.[vwTickets] passes and "vw Tickets" fails on the space.
                return new DataTable();
            }

            // A FROM target can't be a parameter, so the checked name is joined into the text, and
            // every row and column of that object is read.
            string sqlQuery = "SELECT * FROM " + viewName;

            DataAccessService.Execute(CommandType.Text, sqlQuery, "RequiredFields", out customFields);

            if (!Fenvolia.Data.Access.DataAccessHelper.DataSetContainsRows(customFields))
            {
                return new DataTable();
            }

            return customFields.Tables[0];
        }

        /// <summary>
        /// Saves the view.
        /// </summary>
        /// <param name="query">The query.</param>
        internal void SaveView(Query query)
        {
            // Replaces the dbo view named by query.ViewName in two steps: a DROP if it exists,
            // then a CREATE VIEW whose body is GenerateSql's text.
            StringBuilder sqlStatement = new StringBuilder();

            try
            {
                // {0} sits inside the N'...' literal given to OBJECT_ID, so after ] is doubled the
                // single quotes are doubled as well. For example, O'Brien]x becomes O''Brien]]x in
                // the literal and O'Brien]]x in the bracketed DROP target.
                sqlStatement.AppendFormat(@"
IF  EXISTS (SELECT * FROM sys.views WHERE object_id = OBJECT_ID(N'[dbo].[{0}]'))
DROP VIEW [dbo].[{1}]", EscapeName(query.ViewName).Replace("'", "''"), EscapeName(query.ViewName), Environment.NewLine);

                // Sent as its own batch, because SQL Server requires CREATE VIEW to be the first
                // statement in a batch.
                DataAccessService.Execute(CommandType.Text, sqlStatement.ToString());

                // A fresh builder keeps the DROP text out of the CREATE batch.
                sqlStatement = new StringBuilder();

                // GenerateSql's text starts with a newline and SELECT, and becomes the view body
                // after AS.
                sqlStatement.AppendFormat(@"
CREATE VIEW [dbo].[{0}]

AS

{1}", EscapeName(query.ViewName), this.GenerateSql(query));

                DataAccessService.Execute(CommandType.Text, sqlStatement.ToString());
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Gets the preview SQL statement.
        /// </summary>
        /// <param name="query">The query.</param>
        /// <returns></returns>
        internal string GetPreviewSqlStatement(Query query)
        {
            // Gives the same text SaveView puts after AS without running anything, so a preview
            // matches what gets saved.
            return this.GenerateSql(query);
        }

        /// <summary>
        /// Generates the SQL.
        /// </summary>
        /// <param name="query">The query.</param>
        /// <returns></returns>
        #region GenerateSql
        private string GenerateSql(Query query)
        {
            // The statement starts with the marker !SELECT!, which later steps turn into SELECT
            // DISTINCT, into an outer SELECT * FROM ( wrapper, or finally into a plain SELECT.
            StringBuilder resultingSql = new StringBuilder();

            resultingSql.AppendFormat(@"
!SELECT! {0}", Environment.NewLine);

            // Becomes true once any column counts rows of a details table, which later makes the
            // select DISTINCT.
            bool hasDetailsTable = false;

            // We need to know if we are suppose to only include only on object of the details table
            // that is what this rule has.
            StringBuilder columnsSqlPart = new StringBuilder();

            // Will contain filters specific to the current column.
            StringBuilder dynamicAndWhereClauses = new StringBuilder();

            // Will contain current filter sql
            StringBuilder dynamicWhereClausesPart = new StringBuilder();

            // Will contain filters for details table
            StringBuilder detailsTableDynamicAndWhereClauses = new StringBuilder();

            // Will contain the filter sql statements based on details table
            StringBuilder detailsTableDynamicWhereClausesPart = new StringBuilder();

            // Only the first column written goes in without a leading comma. Columns skipped by
            // the next check leave this flag set.
            bool isFirst = true;
            
            foreach (QueryColumn column in query.QueryDefinition.Columns)
            {
                // A required column is left out when a non-required column with the same alias is
                // in the list, so the alias appears once, with the non-required column's format
                // and filters.
                if (column.Required && query.QueryDefinition.Columns.Find(delegate(QueryColumn c) { return c.ColumnAlias == column.ColumnAlias && !c.Required; }) != null)
                {
                    continue;
                }

                // The Elapsed format are set by default at the expected.
                if (isFirst)
                {
                    // A plain column is written as table alias plus bracketed name, with t0 (the
                    // base view) when TableName is empty. For example, ColumnName Status with
                    // alias Ticket Status gives t0.[Status] as [Ticket Status].
                    if (string.IsNullOrEmpty(column.DetailsTable) && column.DateFormat != QueryColumn.DateColumnFormat.Elapsed && column.DateFormat != QueryColumn.DateColumnFormat.ElapsedDays)
                    {
                        columnsSqlPart.AppendFormat(@"{2}{0} as [{1}]", string.Format("{0}.[{1}]", !string.IsNullOrEmpty(column.TableName) ? CheckName(column.TableName) : @"t0", EscapeName(column.ColumnName)), EscapeName(column.ColumnAlias), Environment.NewLine);
                    }
                    else if (!string.IsNullOrEmpty(column.DetailsTable))
                    {
                        // A details column reads no value of its own: it counts the detail table's
                        // rows whose ID equals the ID of the column's table.
                        columnsSqlPart.AppendFormat(@"{3}(SELECT COUNT(1) FROM {0} WHERE ID = {2}.ID) as [{1}]", CheckName(column.DetailsTable), EscapeName(column.ColumnAlias), !string.IsNullOrEmpty(column.TableName) ? CheckName(column.TableName) : @"t0", Environment.NewLine);
                    }
                    else if (column.DateFormat == QueryColumn.DateColumnFormat.Elapsed)
                    {
                        // Elapsed gives the minutes from the date to now, passed through
                        // dbo.fn_GetFormattedTime.
                        columnsSqlPart.AppendFormat(@"dbo.fn_GetFormattedTime(DATEDIFF(n, {0}, getdate())) as [{1}]", string.Format("{0}.[{1}]", !string.IsNullOrEmpty(column.TableName) ? CheckName(column.TableName) : @"t0", EscapeName(column.ColumnName)), EscapeName(column.ColumnAlias), Environment.NewLine);
                    }
                    else if (column.DateFormat == QueryColumn.DateColumnFormat.ElapsedDays)
                    {
                        // ElapsedDays gives DATEDIFF in days, which counts midnight boundaries
                        // crossed, so 23:59 to 00:01 on the next day is 1.
                        columnsSqlPart.AppendFormat(@"DATEDIFF(day, {0}, getdate()) as [{1}]", string.Format("{0}.[{1}]", !string.IsNullOrEmpty(column.TableName) ? CheckName(column.TableName) : @"t0", EscapeName(column.ColumnName)), EscapeName(column.ColumnAlias), Environment.NewLine);
                    }

                    isFirst = false;
                }
                else
                {
                    // The same four shapes as for the first column, each with a comma and newline
                    // in front.
                    if (string.IsNullOrEmpty(column.DetailsTable) && column.DateFormat != QueryColumn.DateColumnFormat.Elapsed && column.DateFormat != QueryColumn.DateColumnFormat.ElapsedDays)
                    {
                        columnsSqlPart.AppendFormat(@",{2}{0} as [{1}]", string.Format("{0}.[{1}]", !string.IsNullOrEmpty(column.TableName) ? CheckName(column.TableName) : @"t0", EscapeName(column.ColumnName)), EscapeName(column.ColumnAlias), Environment.NewLine);
                    }
                    else if (!string.IsNullOrEmpty(column.DetailsTable))
                    {
                        columnsSqlPart.AppendFormat(@",{3}(SELECT COUNT(1) FROM {0} WHERE ID = {2}.ID) as [{1}]", CheckName(column.DetailsTable), EscapeName(column.ColumnAlias), !string.IsNullOrEmpty(column.TableName) ? CheckName(column.TableName) : @"t0", Environment.NewLine);
                    }
                    else if (column.DateFormat == QueryColumn.DateColumnFormat.Elapsed)
                    {
                        columnsSqlPart.AppendFormat(@",{2}dbo.fn_GetFormattedTime(DATEDIFF(n, {0}, getdate())) as [{1}]", string.Format("{0}.[{1}]", !string.IsNullOrEmpty(column.TableName) ? CheckName(column.TableName) : @"t0", EscapeName(column.ColumnName)), EscapeName(column.ColumnAlias), Environment.NewLine);
                    }
                    else if (column.DateFormat == QueryColumn.DateColumnFormat.ElapsedDays)
                    {
                        columnsSqlPart.AppendFormat(@",{2}DATEDIFF(day, {0}, getdate()) as [{1}]", string.Format("{0}.[{1}]", !string.IsNullOrEmpty(column.TableName) ? CheckName(column.TableName) : @"t0", EscapeName(column.ColumnName)), EscapeName(column.ColumnAlias), Environment.NewLine);
                    }
                }

                if (!string.IsNullOrEmpty(column.SortExpression))
                {
                    // Adds an extra unbracketed column for sorting, checked by CheckName. For
                    // example, TableName t1 and SortExpression Name give t1.Name as t1Name, and
                    // with no TableName it becomes t0.Name as Name.
                    columnsSqlPart.AppendFormat(@",{2} {0} as {1}", string.Format("{0}.{1}", !string.IsNullOrEmpty(column.TableName) ? CheckName(column.TableName) : @"t0", CheckName(column.SortExpression)), string.Format("{0}{1}", !string.IsNullOrEmpty(column.TableName) ? CheckName(column.TableName) : string.Empty, CheckName(column.SortExpression)), Environment.NewLine);
                }

                if (!string.IsNullOrEmpty(column.DisplayValue))
                {
                    // Adds the display column under an alias made of the table name and the
                    // DisplayValue. For example, t2 and Label give t2.[Label] as [t2Label].
                    columnsSqlPart.AppendFormat(@",{2}{0} as [{1}]", string.Format("{0}.[{1}]", !string.IsNullOrEmpty(column.TableName) ? CheckName(column.TableName) : @"t0", EscapeName(column.DisplayValue)), EscapeName(string.Format("{0}{1}", !string.IsNullOrEmpty(column.TableName) ? column.TableName : string.Empty, column.DisplayValue)), Environment.NewLine);
                }

                if (!string.IsNullOrEmpty(column.DetailsTable))
                {
                    hasDetailsTable = true;
                }

                if (string.IsNullOrEmpty(column.DetailsTable))
                {
                    // For ordinary columns, dynamicWhereClausesPart is the per-column scratch and
                    // dynamicAndWhereClauses collects each column's "(...) AND " clause for the
                    // main WHERE, whatever the declaration comments above say.
                    BuildColumnFilters(column, query, columnsSqlPart, dynamicWhereClausesPart, dynamicAndWhereClauses);

                    // BuildColumnFilters only reassigns its own parameter, so the scratch is
                    // replaced here. Without this, the next column's clause would repeat this
                    // column's filter text.
                    dynamicWhereClausesPart = new StringBuilder();
                }
                else
                {
                    // For details columns the roles swap names: detailsTableDynamicAndWhereClauses
                    // is the scratch and detailsTableDynamicWhereClausesPart collects the clauses
                    // for the outer wrapper.
                    BuildColumnFilters(column, query, columnsSqlPart, detailsTableDynamicAndWhereClauses, detailsTableDynamicWhereClausesPart);

                    detailsTableDynamicAndWhereClauses = new StringBuilder();
                }
            }

            resultingSql.Append(columnsSqlPart);

            // The base view is always aliased t0, which matches the default alias used for columns
            // without a TableName.
            resultingSql.AppendFormat(@"{1} FROM [dbo].[{0}] as t0 {1}", EscapeName(query.BaseViewName), Environment.NewLine);

            // We need to construct the joins;  that right.
            foreach (QueryJoin join in query.QueryDefinition.Joins)
            {
                // Joins of type None stay in the list but produce no SQL.
                if (join.Type == QueryJoin.JoinType.None)
                {
                    continue;
                }

                // The return values are ignored: these calls only check the names and throw
                // ArgumentException before any join text is built.
                CheckName(join.ParentAlias);
                CheckName(join.ParentRelationalIdentifier);
                CheckName(join.ChildAlias);
                CheckName(join.ChildRelationalIdentifier);

                StringBuilder joinType = new StringBuilder();

                // The template is filled per join type. The right joins list the child first,
                // which only changes the order of the text, since the condition is an equality.
                StringBuilder clause = new StringBuilder("on {0}.{1} = {2}.{3}");

                switch (join.Type)
                {
                    case QueryJoin.JoinType.Inner:
                        joinType.Append("inner join");
                        clause = new StringBuilder(string.Format(clause.ToString(), join.ParentAlias, join.ParentRelationalIdentifier, join.ChildAlias, join.ChildRelationalIdentifier));
                        break;
                    case QueryJoin.JoinType.LeftOuter:
                        joinType.Append("left outer join");
                        clause = new StringBuilder(string.Format(clause.ToString(), join.ParentAlias, join.ParentRelationalIdentifier, join.ChildAlias, join.ChildRelationalIdentifier));
                        break;
                    case QueryJoin.JoinType.Left:
                        joinType.Append("left join");
                        clause = new StringBuilder(string.Format(clause.ToString(), join.ParentAlias, join.ParentRelationalIdentifier, join.ChildAlias, join.ChildRelationalIdentifier));
                        break;
                    case QueryJoin.JoinType.RightOuter:
                        joinType.Append("right outer join");
                        clause = new StringBuilder(string.Format(clause.ToString(), join.ChildAlias, join.ChildRelationalIdentifier, join.ParentAlias, join.ParentRelationalIdentifier));
                        break;
                    case QueryJoin.JoinType.Right:
                        joinType.Append("right join");
                        clause = new StringBuilder(string.Format(clause.ToString(), join.ChildAlias, join.ChildRelationalIdentifier, join.ParentAlias, join.ParentRelationalIdentifier));
                        break;
                }

                // For example, a Left join from t0.RepID to child vwReps aliased t1 on ID gives
                // "left join [dbo].[vwReps] as t1", then on a new line "on t0.RepID = t1.ID".
                resultingSql.AppendFormat(@"{0} [dbo].[{1}] as {2} {3} {4} {3}", 
                    joinType, 
                    EscapeName(join.ChildTable), 
                    join.ChildAlias,
                    Environment.NewLine,
                    clause);

                if (!string.IsNullOrEmpty(join.ConditionalField) && !string.IsNullOrEmpty(join.ConditionalValue))
                {
                    // Extends the ON condition just written and is added only when both the field
                    // and the value are non-empty. Quotes in the value are doubled, so Kind with
                    // O'Neil adds "and t1.Kind = 'O''Neil'".
                    resultingSql.AppendFormat(
                        @"and {0}.{1} = '{2}'{3}",
                        join.ChildAlias,
                        CheckName(join.ConditionalField),
                        join.ConditionalValue.Replace("'", "''"),
                        Environment.NewLine);
                }
            }

            // Should only include distinct rows when filtering employee information based on employee groups when the view includes the details table.
            // Ex. Work item details
            if (hasDetailsTable)
            {
                // The result still starts with the marker, so the outer-wrapper step below can
                // still find it.
                resultingSql.Replace(@"!SELECT!", @"!SELECT! DISTINCT");
            }

            // Get rid of pending deletions.
            if (query.QueryDefinition.PendingDeletionOption != QueryDefinition.PendingDeletionMode.None &&
                query.QueryDefinition.PendingDeletionOption != QueryDefinition.PendingDeletionMode.Include)
            {
                // Build the filter
                dynamicAndWhereClauses.Insert(0, string.Format(@"t0.{0} = {1} AND ", CheckName(query.QueryDefinition.PendingDeletionColumn), (query.QueryDefinition.PendingDeletionOption == QueryDefinition.PendingDeletionMode.Exclude) ? "0" : "1"));
            }

            // At this point dynamicAndWhereClauses may begin with the pending-deletion test, which
            // compares the column with 0 for Exclude or 1 for any other mode but None and Include.
            // Each entry ends in " AND ". Trim followed by TrimEnd over the letters A, N and D
            // removes the last one, e.g. "(x = 1) AND (y = 2) AND " becomes "(x = 1) AND (y = 2)
            // ". This works because the entries end in ")" or a digit before that AND.
            if (dynamicAndWhereClauses.Length > 0)
            {
                resultingSql.AppendFormat(@" WHERE {0}", dynamicAndWhereClauses.ToString().Trim().TrimEnd("AND".ToCharArray()));
            }

            if (detailsTableDynamicWhereClausesPart.Length > 0)
            {
                // Makes the whole query the derived table ResultSet, so the details-table filters
                // run on its rows. When DISTINCT is already in place, this reads SELECT * FROM
                // (SELECT DISTINCT.
                resultingSql.Replace(@"!SELECT!", string.Format(@"SELECT * FROM ({0}SELECT", Environment.NewLine));

                resultingSql.AppendFormat(@"{0}) as ResultSet", Environment.NewLine);

                // The trailing AND is removed in the same way as for the inner WHERE.
                resultingSql.AppendFormat(@" WHERE {0}", detailsTableDynamicWhereClausesPart.ToString().Trim().TrimEnd("AND".ToCharArray()));
            }

            // Turns any marker still left into a plain SELECT. After the wrapper step none is
            // left.
            resultingSql.Replace(@"!SELECT!", @"SELECT");

            return resultingSql.ToString();
        }

        /// <summary>
        /// Builds the column filters.
        /// </summary>
        /// <param name="column">The column.</param>
        /// <param name="query">The query.</param>
        /// <param name="columnsSqlPart">The columns SQL part.</param>
        /// <param name="filterWhere">The filter where.</param>
        /// <param name="whereClause">The where clause.</param>
        private void BuildColumnFilters(QueryColumn column, Query query, StringBuilder columnsSqlPart, StringBuilder filterWhere, StringBuilder whereClause)
        {
            // Writes each valid filter into filterWhere and, if any text results, appends it in
            // parentheses with " AND " after it to whereClause. filterWhere must be empty on
            // entry, which GenerateSql ensures.
            if (column.Filters.Count > 0)
            {
                bool first = true;

                foreach (QueryFilter filter in column.Filters)
                {
                    // Filters that fail IsValid add nothing and don't change where the operators
                    // go.
                    if (filter.IsValid())
                    {
                        switch (filter.FilterCondition)
                        {
                            case QueryFilter.FilterConditions.Me:
                            case QueryFilter.FilterConditions.MyGroups:
                            case QueryFilter.FilterConditions.MyLocations:
                            case QueryFilter.FilterConditions.MyPrimaryGroups:

                                // Each one of these results in a join, which we don't need here.
                                // But will add to columns
                                QueryJoin join = query.QueryDefinition.Joins.Find(delegate(QueryJoin j) { return j.ChildAlias == column.TableName; });
                                // The four current-user conditions write no WHERE text here.
                                // Instead, the join whose ChildAlias matches the column's
                                // TableName has its parent key added to the select list, e.g.
                                // ",t0.RepID as t0RepID".
                                if (join != null)
                                {
                                    string subColumn = string.Format(@",{3}{0} as {1}{2}", string.Format("{0}.{1}", CheckName(join.ParentAlias), CheckName(join.ParentRelationalIdentifier)), join.ParentAlias, join.ParentRelationalIdentifier, Environment.NewLine);
                                
                                    // The Contains check stops the same key from being added twice
                                    // when several columns or filters point at one join.
                                    if (!columnsSqlPart.ToString().Contains(subColumn))
                                    {
                                        columnsSqlPart.Append(subColumn);
                                    }
                                }

                                // Skips the operator logic, so first keeps its value for the next
                                // filter.
                                continue;
                        }

                        // ToSql can return an empty string, and that case is handled below.
                        string currentFilter = filter.ToSql(column);

                        // The operator comes from the filter being added and goes only between
                        // non-empty pieces. Filters A and then B with Or give "A OR B", so the
                        // combination of the first filter that adds text is never used.
                        if (!first && currentFilter != string.Empty)
                        {
                            filterWhere.AppendFormat(@" {0} ", filter.FilterCombination == QueryFilter.FilterCombinationTypes.And ? "AND" : "OR");
                        }

                        filterWhere.Append(currentFilter);

                        if (currentFilter != string.Empty)
                        {
                            first = false;
                        }
                    }
                }

                if (filterWhere.Length > 0)
                {
                    // For example, "A OR B" becomes "(A OR B) AND ", and GenerateSql strips the
                    // final AND later.
                    whereClause.AppendFormat(@"({0}) AND ", filterWhere.ToString().Trim());

                    // Only rebinds the local parameter; the caller's builder keeps its text, and
                    // GenerateSql replaces it.
                    filterWhere = new StringBuilder();
                }
            }
        }

        /// <summary>
        /// Escapes a name that is placed inside square brackets.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns></returns>
        private static string EscapeName(string name)
        {
            // Doubling ] keeps the name inside its bracket delimiters, e.g. a]b becomes a]]b; null
            // becomes an empty string.
            return name == null ? string.Empty : name.Replace("]", "]]");
        }

        /// <summary>
        /// Ensures a name placed without brackets is a plain object name.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns></returns>
        private static string CheckName(string name)
        {
            // Null or empty names pass unchanged. Anything else must be only letters, digits,
            // underscore, dot and square brackets, or an ArgumentException is thrown. The name is
            // returned so it can be used inline.
            if (!string.IsNullOrEmpty(name) && !Regex.IsMatch(name, @"^[\w\.\[\]]+$"))
            {
                throw new ArgumentException("Invalid object name: " + name);
            }

            return name;
        }
        #endregion

        /// <summary>
        /// Drops the view.
        /// </summary>
        /// <param name="viewName">Name of the view.</param>
        internal void DropView(string viewName)
        {
            // Uses the same conditional drop and escaping as the first step of SaveView, and does
            // nothing when no such view exists.
            StringBuilder sqlStatement = new StringBuilder();

            sqlStatement.AppendFormat(@"IF EXISTS (SELECT * FROM sys.views WHERE object_id = OBJECT_ID(N'[dbo].[{0}]'))
                                    DROP VIEW [dbo].[{1}]", EscapeName(viewName).Replace("'", "''"), EscapeName(viewName), Environment.NewLine);

            DataAccessService.Execute(CommandType.Text, sqlStatement.ToString());
        }
    }
}
