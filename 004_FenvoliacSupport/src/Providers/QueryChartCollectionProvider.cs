namespace Fenvolia.cSupport.Providers
{
    using System;
    using System.Data;
    using Fenvolia.cSupport.Providers.Generated;
    using Fenvolia.cSupport.Entities;
    using Fenvolia.cSupport.Entities.Collections;
    using Fenvolia.cSupport.Entities.LoadSpans;
    
    internal class QueryChartCollectionProvider : QueryChartProviderBase
    {
        #region Custom Methods
        

        /// <summary>
	    /// Gets a list of <see cref="QueryChart"/> objects from the database as a collection.
	    /// </summary>
	    /// <param name="loadSpan">
	    /// A combination of <see cref="QueryChartLoadSpan"/> elements that specify how much of the
	    /// <see cref="QueryChart"/> object hierarchy to load.
	    /// </param>
        /// <returns>
        /// A <see cref="QueryChartCollection"/> instance.
        /// </returns>
        internal QueryChartCollection Get(QueryChartLoadSpan loadSpan)
        {
            this.ValidateLoadSpan(loadSpan, "loadSpan");
            return this.LoadCollection(loadSpan, null);
        }

        /// <summary>
        /// Gets a list of <see cref="QueryChart"/> objects from the database as a collection that match
        /// the conditions in the <see cref="EntityQuery"/> object.
        /// This overload can be used to return a limited number of records from the database using
        /// the <see cref="EntityQuery"/>.
        /// </summary>
        /// <param name="query"><see cref="EntityQuery"/>.</param>
        /// <param name="loadSpan">
        /// A combination of <see cref="QueryChartLoadSpan"/> elements that specify how much of the
        /// <see cref="QueryChart"/> object hierarchy to load.
        /// </param>
        /// <returns>
        /// A <see cref="QueryChartCollection"/> instance.
        /// </returns>
        internal QueryChartCollection Get(EntityQuery query, QueryChartLoadSpan loadSpan)
        {
            if (query == null)
            {
                throw new ArgumentNullException("query");
            }

            this.ValidateLoadSpan(loadSpan, "loadSpan");
            return this.LoadCollection(loadSpan, query);
        }

        /// <summary>
        /// Retrieves all <see cref="QueryChart"/> objects from data source that match current user's settings.
        /// </summary>
        /// <param name="loadSpan"><see cref="QueryChartLoadSpan"/>.</param>
        /// <param name="currentRep">
        /// <see cref="SupportRepresentative"/> instance of the currently logged user.
        /// </param>
        /// <param name="entityQuery"><see cref="EntityQuery"/> to filter the result.</param>
        /// <returns>An instance of the <see cref="QueryChartCollection"/> class.</returns>
        internal QueryChartCollection Get(QueryChartLoadSpan loadSpan, SupportRepresentative currentRep, EntityQuery entityQuery)
        {
            this.ValidateLoadSpan(loadSpan, "loadSpan");
            QueryChartCollection collection = new QueryChartCollection();

            try
            {
                // This combines any CustomWhereCondition already on entityQuery with the availability
                // condition, appends two joins to it and adds the @id_rep parameter.
                string customCondition = entityQuery.CustomWhereCondition;
                this.BuildAvailabilityQuery(currentRep, entityQuery);
                if (!string.IsNullOrEmpty(customCondition))
                {
                    entityQuery.CustomWhereCondition = string.Format("({0}) AND ({1})", entityQuery.CustomWhereCondition, customCondition);
                }
                // DISTINCT is needed because the outer joins give one row per share. A chart
                // shared with 2 agents and 3 groups joins to 2 × 3 = 6 rows.
                this.GetDistinct(loadSpan, entityQuery, collection);
            }
            finally
            {
                this.DataAccessService.ClearParameters();
            }

            return collection;
        }

        /// <summary>
        /// Retrieves all <see cref="QueryChart"/> objects from data source that match current user's settings
        /// for a spcified <see cref="Query"/> object.
        /// </summary>
        /// <param name="loadSpan"><see cref="QueryChartLoadSpan"/>.</param>
        /// <param name="currentRep">
        /// <see cref="SupportRepresentative"/> instance of the currently logged user.
        /// </param>
        /// <param name="query">
        /// <see cref="Query"/> instance specifyng which QueryCharts are available for.
        /// </param>
        /// <returns>An instance of the <see cref="QueryChartCollection"/> class.</returns>
        internal QueryChartCollection GetForQuery(QueryChartLoadSpan loadSpan, SupportRepresentative currentRep, Query query)
        {
            this.ValidateLoadSpan(loadSpan, "loadSpan");
            EntityQuery entityQuery = new EntityQuery();
            QueryChartCollection collection = new QueryChartCollection();

            try
            {
                this.BuildAvailabilityQuery(currentRep, entityQuery);

                // The availability condition is an OR chain, so it is wrapped in parentheses.
                // Without them, AND binds tighter and the query filter would limit only the last
                // OR branch.
                if (entityQuery.CustomWhereCondition.Length > 0)
                {
                    entityQuery.CustomWhereCondition = string.Format("({0}) AND {1}.{2} = @id_query", entityQuery.CustomWhereCondition, "QUERY_CHARTS", "ID_QUERY");
                }
                else
                {
                    entityQuery.CustomWhereCondition = string.Format("{0}.{1} = @id_query", "QUERY_CHARTS", "ID_QUERY");
                }

                // This is added after BuildAvailabilityQuery, so both @id_rep and @id_query are
                // set when GetDistinct runs.
                this.DataAccessService.AddParameter("@id_query", DataDefinitions.QueryIdentifierColumn, query.Identifier);
                this.GetDistinct(loadSpan, entityQuery, collection);
            }
            finally
            {
                this.DataAccessService.ClearParameters();
            }

            return collection;
        }

        /// <summary>
        /// Uses a reader to populate a collection with DISTINCT values based on the provided EntityQuery.
        /// </summary>
        /// <param name="loadSpan">
        /// A combination of <see cref="QueryChartLoadSpan"/> elements that specify how much of the
        /// <see cref="QueryChart"/> object hierarchy to load.
        /// </param>
        /// <param name="entityQuery">
        /// <see cref="EntityQuery"/> with conditions specifying which columns must have unique values.
        /// </param>
        /// <param name="collection">
        /// <see cref="QueryChartCollection"/> that will be populated with the result.
        /// </param>
        private void GetDistinct(QueryChartLoadSpan loadSpan, EntityQuery entityQuery, QueryChartCollection collection)
        {
            string sql = this.GetSelectStatement(loadSpan, entityQuery);
            // The statement must contain "SELECT" in upper case, and the first match is used. The
            // 6 is the length of "SELECT", so "SELECT a FROM t" becomes "SELECT DISTINCT  a FROM
            // t".
            sql = sql.Insert(sql.IndexOf("SELECT", 0) + 6, " DISTINCT ");

            IDataReader reader = null;
            this.DataAccessService.Execute(CommandType.Text, sql, out reader);

            try
            {
                if (reader != null)
                {
                    // When there are no rows, the collection stays empty and IsLoading is never
                    // touched.
                    if (reader.Read())
                    {
                        // IsLoading is set back to false only after the last row is added.
                        collection.IsLoading = true;
                        QueryChart queryChart = null;

                        do
                        {
                            // A missing ID value is read as the default 0.
                            queryChart = new QueryChart(Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, "ID", 0), loadSpan);
                            collection.Add(this.LoadFromReader(queryChart, reader));
                        }
                        while (reader.Read());

                        collection.IsLoading = false;
                    }
                }
            }
            finally
            {
                // Only the reader is closed here; the calling method clears the parameters.
                if (reader != null)
                {
                    reader.Close();
                }
            }
        }

        /// <summary>
        /// Build the availability conditions based on the <see cref="SupportRepresentative"/> instance.
        /// </summary>
        /// <param name="currentRep"><see cref="SupportRepresentative"/> instsance.</param>
        /// <param name="query">
        /// <see cref="EntityQuery"/> to include the availability conditions to.
        /// </param>
        private void BuildAvailabilityQuery(SupportRepresentative currentRep, EntityQuery query)
        {
            // LEFT OUTER joins keep charts that have no share rows, such as the agent's own charts
            // and team charts.
            query.Joins.Add(string.Format(" LEFT OUTER JOIN {0} ON {1}.{2} = {0}.{3}", new object[] { QueryChartProvider.DataDefinitions.RepQueryChartsTable, QueryChartProvider.DataDefinitions.QueryChartsTable, QueryChartProvider.DataDefinitions.Identifier, QueryChartProvider.DataDefinitions.RepQueryChartsQueryChartIdentifier }));
            query.Joins.Add(string.Format(" LEFT OUTER JOIN {0} ON {1}.{2} = {0}.{3}", new object[] { QueryChartProvider.DataDefinitions.GroupQueryChartsTable, QueryChartProvider.DataDefinitions.QueryChartsTable, QueryChartProvider.DataDefinitions.Identifier, QueryChartProvider.DataDefinitions.GroupQueryChartsQueryChartIdentifier }));
            string idsFromGroups = string.Empty;

            foreach (Group group in currentRep.Groups)
            {
                // Group identifiers are written into the SQL text, not passed as parameters.
                // Groups 4 and 9 give "4,9,", which is trimmed to "4,9".
                idsFromGroups += string.Format("{0},", group.Identifier);
            }

            // With no groups, "IN (NULL)" matches no row, while an empty "IN ()" would not parse.
            string groupList = idsFromGroups.Length > 0 ? idsFromGroups.TrimEnd(new char[] { ',' }) : "NULL";
            // A chart is visible if the agent wrote it, its team flag is 1, it is shared with the
            // agent, or it is shared with one of the agent's groups.
            query.CustomWhereCondition = string.Format("{0}.{1} = @id_rep OR {0}.{2} = 1 OR {3}.{4} = @id_rep OR {5}.{6} IN ({7})", new object[] { QueryChartProvider.DataDefinitions.QueryChartsTable, QueryChartProvider.DataDefinitions.AuthorIdentifierColumnName, QueryChartProvider.DataDefinitions.TeamChartColumnName, QueryChartProvider.DataDefinitions.RepQueryChartsTable, QueryChartProvider.DataDefinitions.RepQueryChartsRepIdentifier, QueryChartProvider.DataDefinitions.GroupQueryChartsTable, QueryChartProvider.DataDefinitions.GroupQueryChartsGroupIdentifier, groupList });
            // One parameter serves both @id_rep references in the condition.
            this.DataAccessService.AddParameter("@id_rep", DataDefinitions.RepQueryChartsRepIdentifierColumn, currentRep.Identifier);
        }
        #endregion

        /// <summary>
        /// Defines the ids of the columns in the data source
        /// and stores their ids in <see cref="ColumnInfo" /> objects.
        /// Also defines the name and the type of the tables used.
        /// </summary>
        private class DataDefinitions : QueryChartProvider.DataDefinitions
        {
            
        }
    }
}
