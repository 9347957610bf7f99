/*
 * Deletes a query chart row by its identifier, and looks for a stored chart that would clash with
 * a given one, building SQL text plus named parameters on the shared DataAccessService. Both
 * methods add their parameters inside a try block and clear them in a finally block, so the next
 * statement on that service starts with an empty parameter list. A clash means the same title,
 * compared without regard to case, and the same module on a different row. It is then narrowed
 * either to shared charts or to charts by the same author. DataDefinitions supplies the table and
 * column names and the typed column info that parameters are bound with.
 */
namespace Fenvolia.cSupport.Providers
{
    using System;
    using System.Data;
    using System.Text;
    using Fenvolia.Data.Access;
    using Fenvolia.cSupport.Providers.Generated;
    using Fenvolia.cSupport.Entities;
    using Fenvolia.cSupport.Entities.Collections;
    using Fenvolia.cSupport.Entities.LoadSpans;
    
    internal class QueryChartProvider : QueryChartProviderBase
    {
        #region Custom Methods

        /// <summary>
        /// Deletes a QueryChart entry in the database.
        /// </summary>
        /// <param name="queryChart">Entity to delete.</param>
        internal void Delete(QueryChart queryChart)
        {
            // The check runs before any parameter is added, so if it throws, the service's
            // parameter list is left as it was.
            this.ValidateEntity(queryChart, "queryChart");

            string sql = string.Format("DELETE FROM {0} WHERE {1} = @identifier", DataDefinitions.QueryChartsTable, DataDefinitions.Identifier);

            try
            {
                // Adding the parameter inside the try lets the finally block remove it even when
                // Execute throws.
                this.DataAccessService.AddParameter("@identifier", DataDefinitions.IdentifierColumn, queryChart.Identifier);
                this.DataAccessService.Execute(CommandType.Text, sql.ToString());
            }
            finally
            {
                this.DataAccessService.ClearParameters();
            }
        }

        /// <summary>
        /// Verifies if a duplicate entry exists in the database based on the specified
        /// <see cref="QueryChart"/> and <see cref="QueryChartLoadSpan"/> object.
        /// </summary>
        /// <param name="queryChart">
        /// <see cref="QueryChart"/> to verify if duplicates exist.
        /// </param>
        /// <param name="loadSpan">
        /// <see cref="QueryChartLoadSpan"/> instance containing information about members to load on <see cref="QueryChart"/> object.
        /// </param>
        /// <returns>
        /// <see cref="QueryChart"/> object from data source with duplicate data.
        /// </returns>
        internal override QueryChart GetDuplicateEntity(QueryChart queryChart, QueryChartLoadSpan loadSpan)
        {
            this.ValidateEntity(queryChart, "query", false);
            this.ValidateLoadSpan(loadSpan, "loadSpan");
            IDataReader reader = null;
            StringBuilder condition = new StringBuilder();
            condition.Append(DataDefinitions.Identifier);
            // Leaving out the chart's own identifier means a chart that is already stored is not
            // reported as its own duplicate when it is checked again.
            condition.Append(" != @identifier ");

            try
            {
                this.DataAccessService.AddParameter("@identifier", DataDefinitions.IdentifierColumn, queryChart.Identifier);
                this.DataAccessService.AddParameter("@name", DataDefinitions.TitleColumn, queryChart.DisplayName);
                this.DataAccessService.AddParameter("@module", DataDefinitions.ModuleColumn, (int)queryChart.Module);
                // LOWER on both sides makes the title match case-insensitive, so "Open Tickets"
                // and "open tickets" count as duplicates.
                condition.Append(" AND LOWER(");
                condition.AppendFormat("[{0}]", DataDefinitions.TitleColumnName);
                condition.Append(") = LOWER(@name)");
                condition.AppendFormat(" AND {0} = @module", DataDefinitions.ModuleColumnName);

                EntityQuery entityQuery = new EntityQuery();

                // A chart that others can see (team flag, or at least one rep or group grant) is
                // compared against every shared chart of any author. A non-null joined rep or
                // group column means the stored row has at least one such grant. Otherwise only
                // the same author's charts count, so two reps may each keep a private chart with
                // the same title.
                if (queryChart.TeamChart || queryChart.SupportRepresentativesWithAccess.Count > 0 || queryChart.GroupsWithAccess.Count > 0)
                {
                    condition.AppendFormat(" AND ( {0}.{1} = 1 OR {2}.{3} IS NOT NULL OR {4}.{5} IS NOT NULL )", QueryChartProvider.DataDefinitions.QueryChartsTable, QueryChartProvider.DataDefinitions.TeamChartColumnName, QueryChartProvider.DataDefinitions.RepQueryChartsTable, QueryChartProvider.DataDefinitions.RepQueryChartsRepIdentifier, QueryChartProvider.DataDefinitions.GroupQueryChartsTable, QueryChartProvider.DataDefinitions.GroupQueryChartsGroupIdentifier);
                    entityQuery.Joins.Add(string.Format("LEFT OUTER JOIN {0} ON {1}.{2} = {0}.{3}", new object[] { QueryChartProvider.DataDefinitions.RepQueryChartsTable, QueryChartProvider.DataDefinitions.QueryChartsTable, QueryChartProvider.DataDefinitions.Identifier, QueryChartProvider.DataDefinitions.RepQueryChartsQueryChartIdentifier }));
                    entityQuery.Joins.Add(string.Format("LEFT OUTER JOIN {0} ON {1}.{2} = {0}.{3}", new object[] { QueryChartProvider.DataDefinitions.GroupQueryChartsTable, QueryChartProvider.DataDefinitions.QueryChartsTable, QueryChartProvider.DataDefinitions.Identifier, QueryChartProvider.DataDefinitions.GroupQueryChartsQueryChartIdentifier }));
                }
                else
                {
                    condition.AppendFormat(" AND {0} = @authorId", DataDefinitions.AuthorIdentifierColumnName);
                    // This branch reads queryChart.Author.Identifier, so the chart needs an author
                    // whenever it has no team flag and no grants.
                    this.DataAccessService.AddParameter("@authorId", DataDefinitions.AuthorIdentifierColumn, queryChart.Author.Identifier);
                }

                entityQuery.CustomWhereCondition = condition.ToString();
                // GetReader builds the select from the load span, the joins and the custom
                // condition, and uses the parameters added above.
                reader = this.GetReader(loadSpan, entityQuery);

                // Only the first row is loaded. The left outer joins can repeat a chart once per
                // grant, but one match is enough to report a duplicate.
                if (reader != null &&
                    reader.Read())
                {
                    QueryChart qc = new QueryChart(Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, "ID", 0), loadSpan);
                    return this.LoadFromReader(qc, reader);
                }
                else
                {
                    return null;
                }
            }
            finally
            {
                // Parameters are cleared on every path, including the early returns above. The
                // reader is closed after that.
                this.DataAccessService.ClearParameters();

                if (reader != null)
                {
                    reader.Close();
                }
            }
        }
        #endregion

        /// <summary>
        /// Defines the ids of the columns in the data source
        /// and stores their ids in <see cref="ColumnInfo" /> objects.
        /// Also defines the name and the type of the tables used.
        /// </summary>
        internal class DataDefinitions : QueryChartProviderBase.DataDefinitionsBase
        {
            #region Custom
            /// <summary>
            /// QUERY_CHARTS and the columns that the duplicate and visibility checks compare, under
            /// the names those checks use.
            /// </summary>
            public const string QueryChartsTable = Table;
            public const string TitleColumnName = Title;
            public const string ModuleColumnName = Module;
            public const string TeamChartColumnName = TeamChart;
            public const string AuthorIdentifierColumnName = AuthorIdentifier;

            /// <summary>
            /// Both link tables point back to QUERY_CHARTS through ID_QUERY_CHART. The joins here
            /// and in the collection provider match that column against the chart identifier.
            /// </summary>
            public const string GroupQueryChartsTable = "GROUP_QUERY_CHARTS";
            public const string GroupQueryChartsGroupIdentifier = "ID_GROUP";
            public const string GroupQueryChartsQueryChartIdentifier = "ID_QUERY_CHART";

            public static readonly ColumnInfo GroupQueryChartsGroupIdentifierColumn = new ColumnInfo(GroupQueryChartsGroupIdentifier, ParameterType.Int32);
            public static readonly ColumnInfo GroupQueryChartsQueryChartIdentifierColumn = new ColumnInfo(GroupQueryChartsQueryChartIdentifier, ParameterType.Int32);

            public const string RepQueryChartsTable = "REP_QUERY_CHARTS";
            public const string RepQueryChartsRepIdentifier = "ID_REP";
            public const string RepQueryChartsQueryChartIdentifier = "ID_QUERY_CHART";

            public static readonly ColumnInfo RepQueryChartsRepIdentifierColumn = new ColumnInfo(RepQueryChartsRepIdentifier, ParameterType.Int32);
            public static readonly ColumnInfo RepQueryChartsQueryChartIdentifierColumn = new ColumnInfo(RepQueryChartsQueryChartIdentifier, ParameterType.Int32);
            #endregion
        }
    }
}
