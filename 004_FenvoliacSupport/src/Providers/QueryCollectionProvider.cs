using System;
using System.Collections.Generic;
using System.Data;

using Fenvolia.Data.Access;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Providers
{
	/// <summary>
	/// Provider class for the QueryCollection.
	/// </summary>
	internal class QueryCollectionProvider : Generated.QueryProviderBase
	{
		#region Collection Loading

		/// <summary>
		/// Loads all queries, specifying the loadspan.
		/// </summary>
		/// <param name="loadSpan">The load span.</param>
		/// <returns>A <see cref="QueryCollection"/>.</returns>
		internal Fenvolia.cSupport.Entities.Collections.QueryCollection Get(QueryLoadSpan loadSpan)
		{
			// Every query is loaded; passing no EntityQuery leaves the load unfiltered.
			ValidateLoadSpan(loadSpan, "loadSpan");

			return LoadCollection(loadSpan, null);
		}

		/// <summary>
		/// Loads all queries given a query.
		/// </summary>
		/// <param name="query">The query.</param>
		/// <param name="loadSpan">The load span.</param>
		/// <returns>A <see cref="QueryCollection"/>.</returns>
		internal Fenvolia.cSupport.Entities.Collections.QueryCollection Get(EntityQuery query, QueryLoadSpan loadSpan)
		{
			if (query == null)
			{
				throw new ArgumentNullException("query");
			}
			ValidateLoadSpan(loadSpan, "loadSpan");

			return LoadCollection(loadSpan, query);
		}

		/// <summary>
		/// Gets the queries allowed per rep.
		/// </summary>
		/// <param name="loadSpan">The load span.</param>
		/// <param name="currentRep">The current rep.</param>
		/// <returns>A <see cref="QueryCollection"/>.</returns>
		internal Fenvolia.cSupport.Entities.Collections.QueryCollection Get(Fenvolia.cSupport.Entities.LoadSpans.QueryLoadSpan loadSpan, SupportRepresentative currentRep)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			Fenvolia.cSupport.EntityQuery query = new Fenvolia.cSupport.EntityQuery();

			// Builds a comma list of the rep's group ids; groups 3 and 7 give "3,7,", and the
			// trailing comma is trimmed below.
			string groupInSql = string.Empty;
			foreach (Group group in currentRep.Groups)
			{
				groupInSql += string.Format("{0},", group.Identifier);
			}

			// A query is allowed if the rep wrote it, it is a team query, it is shared with the
			// rep, or it is shared with one of the rep's groups. The shares are tested with
			// subqueries, not joins, so a query shared several times still comes back once. With no
			// groups the list becomes IN (NULL), which matches no row, so only the other three tests
			// apply.
			query.CustomWhereCondition = string.Format("{0}.{1} = @id_rep OR {0}.{2} = 1 OR {0}.{8} IN (SELECT {3}.{9} FROM {3} WHERE {3}.{4} = @id_rep) OR {0}.{8} IN (SELECT {5}.{10} FROM {5} WHERE {5}.{6} IN ({7}))",
				QueryProvider.DataDefinitions.Table,
				QueryProvider.DataDefinitions.AuthorIdentifierColumn.Label,
				QueryProvider.DataDefinitions.TeamQueryColumn.Label,
				QueryProvider.DataDefinitions.RepQueriesTable,
				QueryProvider.DataDefinitions.RepQueriesRepIdentifierColumn.Label,
				QueryProvider.DataDefinitions.GroupQueriesTable,
				QueryProvider.DataDefinitions.GroupQueriesGroupIdentifierColumn.Label,
				string.IsNullOrEmpty(groupInSql) ? "NULL" : groupInSql.TrimEnd(','),
				QueryProvider.DataDefinitions.IdentifierColumn.Label,
				QueryProvider.DataDefinitions.RepQueriesQueryIdentifierColumn.Label,
				QueryProvider.DataDefinitions.GroupQueriesQueryIdentifierColumn.Label);

			query.SortExpression = "DisplayName ASC";

			try
			{
				// The parameter stays on the shared DataAccessService until cleared, so the
				// finally block removes it even when loading throws; otherwise @id_rep would carry
				// into the next command.
				DataAccessService.AddParameter("@id_rep", QueryProvider.DataDefinitions.RepQueriesRepIdentifierColumn, currentRep.Identifier);

				return LoadCollection(loadSpan, query);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// Gets the favorite queries for rep.
		/// </summary>
		/// <param name="rep">The rep.</param>
		/// <param name="loadSpan">The load span.</param>
		/// <returns>The queries from the specified supportRep Favorites</returns>
		internal Fenvolia.cSupport.Entities.Collections.QueryCollection GetFavoriteQueriesForRep(SupportRepresentative rep, QueryLoadSpan loadSpan)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			Fenvolia.cSupport.EntityQuery query = new Fenvolia.cSupport.EntityQuery();
			// Inner join: only queries with a favourite row for this rep come back, and a rep with
			// no favourites matches no rows.
			query.Joins.Add(string.Format(" INNER JOIN {0} ON {1}.{2} = {0}.{3}",
				QueryProvider.DataDefinitions.RepFavoriteQueriesTable,
				QueryProvider.DataDefinitions.Table,
				QueryProvider.DataDefinitions.IdentifierColumn.Label,
				QueryProvider.DataDefinitions.RepFavoriteQueriesQueryIdentifierColumn.Label));

			query.CustomWhereCondition = string.Format("{0}.{1} = @id_rep", QueryProvider.DataDefinitions.RepFavoriteQueriesTable, QueryProvider.DataDefinitions.RepFavoriteQueriesRepIdentifierColumn.Label);

			try
			{
				DataAccessService.AddParameter("@id_rep", QueryProvider.DataDefinitions.RepFavoriteQueriesRepIdentifierColumn, rep.Identifier);

				return LoadCollection(loadSpan, query);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		#endregion

        /// <summary>
        /// Gets the distinct subfolders starting from 10 rows from startRowIndex parameter and acording to search text.
        /// </summary>
        /// <param name="startRowIndex">The row index to start from (for paging)</param>
        /// <param name="searchText"> Text used for searching</param>
        /// <returns>The subfolder names of the requested page.</returns>
        internal List<String> GetDistinctSubfolders(int startRowIndex, string searchText)
        {
            List<string> folderList = new List<string>();
            
            // Names are made distinct first and then numbered by name, so pages do not overlap.
            // startRowIndex is zero-based: 0 gives rows 1 to 10, and 20 gives rows 21 to 30. The
            // search is a prefix match, and any % or _ in searchText keeps its LIKE meaning.
            string sql = string.Format(@"SELECT {0}.{1} FROM (SELECT {0}.{1}, ROW_NUMBER() OVER(ORDER BY {0}.{1}) as RowNum FROM (SELECT DISTINCT {0}.{1} FROM {0} WHERE {2}{0}.{1} IS NOT NULL AND {0}.{1} != '') as {0}) as {0} WHERE RowNum BETWEEN {3} AND {4} ORDER BY RowNum",
                    QueryProvider.DataDefinitions.Table,
                    QueryProvider.DataDefinitions.SubFolderColumn.Label,
                    // Adds where (Defines search)
                    string.IsNullOrEmpty(searchText) ? string.Empty : string.Format("{0}.{1} LIKE @searchText + '%' AND ", QueryProvider.DataDefinitions.Table, QueryProvider.DataDefinitions.SubFolderColumn.Label),
                    startRowIndex + 1,      // rows are indexed starting from 0 but SQL starts counting from 1
                    startRowIndex + 10);    // always return 10 rows

            IDataReader reader = null;
            try
            {
                // Bind @searchText only when the SQL text refers to it.
                if (!string.IsNullOrEmpty(searchText))
                {
                    DataAccessService.AddParameter("@searchText", QueryProvider.DataDefinitions.SubFolderColumn, searchText);
                }
                DataAccessService.Execute(CommandType.Text, sql, out reader);
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
            // Parameters were cleared before the rows are read, since the open reader no longer
            // needs them. If Execute throws, reader stays null and there is nothing to close.
            try
            {
                if (reader != null)
                {
                    if (reader.Read())
                    {
                        do
                        {                            
                            // NULL would fall back to an empty string, though the WHERE clause
                            // already drops NULL and empty names.
                            folderList.Add(DataAccessHelper.GetValueFromReader(reader, QueryProvider.DataDefinitions.SubFolderColumn.Label, string.Empty));
                        }
                        while (reader.Read());
                    }
                }
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
            }
            return folderList;
        }

        /// <summary>
        /// Gets the total number of distinct subfolders acording to search text.
        /// </summary>
        /// <param name="searchText">Text used for searching</param>
        /// <returns>The number of distinct subfolders.</returns>
        internal int GetDistinctSubfoldersCount(string searchText)
        {
            // Uses the same filter as GetDistinctSubfolders, so this total matches the rows that
            // paging can reach.
            string sql = string.Format(@"SELECT COUNT(1) FROM (SELECT DISTINCT {0}.{1} FROM {0} WHERE {2}{0}.{1} IS NOT NULL AND {0}.{1} != '') as results",
                    QueryProvider.DataDefinitions.Table,
                    QueryProvider.DataDefinitions.SubFolderColumn.Label,
                    // Adds where (Defines search)
                    string.IsNullOrEmpty(searchText) ? string.Empty : string.Format("{0}.{1} LIKE @searchText + '%' AND ", QueryProvider.DataDefinitions.Table, QueryProvider.DataDefinitions.SubFolderColumn.Label));
            
            try
            {
                if (!string.IsNullOrEmpty(searchText))
                {
                    DataAccessService.AddParameter("@searchText", QueryProvider.DataDefinitions.SubFolderColumn, searchText);
                }
                // COUNT(1) yields an int, which is what the unboxing cast expects.
                return (int)DataAccessService.ExecuteScalar(CommandType.Text, sql.ToString());
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }

		#region Class DataDefinitions

		private class DataDefinitions : QueryProvider.DataDefinitions
		{
			public DataDefinitions()
			{
			}
		}

		#endregion
	}
}
