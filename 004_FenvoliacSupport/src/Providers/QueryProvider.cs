/*
 * Reads and writes query rows and the link tables that tie queries to reps, groups, favorites and
 * rep dashboards, and finds a clashing query before one is saved. Each method that passes values
 * binds them as named parameters on the shared DataAccessService, runs one statement and clears
 * the parameters in a finally block, so a failed command never leaves stale parameters for the
 * next caller. DataDefinitions holds the link-table names and typed columns that both this
 * provider and the query collection provider build SQL from. GetDuplicateEntity builds its filter
 * in steps, and the joins it adds depend on whether the query being checked is shared.
 */
using System.Data;
using System.Text;

using Fenvolia.Data.Access;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Providers
{
	/// <summary>
	/// Provider class for the Query.
	/// </summary>
	internal class QueryProvider : Generated.QueryProviderBase
	{
		/// <summary>
		/// Internal so that the collection provider can build its access and favorite filters from
		/// these names; columns typed ParameterType.Int bind the identifier parameters for each
		/// link table.
		/// </summary>
		internal class DataDefinitions : Generated.QueryProviderBase.DataDefinitionsBase
		{
			/// <summary>
			/// The SUBFOLDER column under the spelling of the query collection provider's folder
			/// lists.
			/// </summary>
			public static readonly ColumnInfo SubFolderColumn = SubfolderColumn;

			public const string GroupQueriesTable = "GROUP_QUERIES";
			/// <summary>
			/// Declaring the ColumnInfo before the string it uses is harmless, because a const is a
			/// compile-time value and is already set when the static field is initialized.
			/// </summary>
			public static readonly ColumnInfo GroupQueriesGroupIdentifierColumn = new ColumnInfo(GroupQueriesGroupIdentifier, ParameterType.Int);
			public const string GroupQueriesGroupIdentifier = "ID_GROUP";
			public static readonly ColumnInfo GroupQueriesQueryIdentifierColumn = new ColumnInfo(GroupQueriesQueryIdentifier, ParameterType.Int);
			public const string GroupQueriesQueryIdentifier = "ID_QUERY";

			public const string RepQueriesTable = "REP_QUERIES";
			public static readonly ColumnInfo RepQueriesRepIdentifierColumn = new ColumnInfo(RepQueriesRepIdentifier, ParameterType.Int);
			public const string RepQueriesRepIdentifier = "ID_REP";
			public static readonly ColumnInfo RepQueriesQueryIdentifierColumn = new ColumnInfo(RepQueriesQueryIdentifier, ParameterType.Int);
			public const string RepQueriesQueryIdentifier = "ID_QUERY";

			public const string RepFavoriteQueriesTable = "REP_FAVORITE_QUERIES";
			public static readonly ColumnInfo RepFavoriteQueriesRepIdentifierColumn = new ColumnInfo(RepFavoriteQueriesRepIdentifier, ParameterType.Int);
			public const string RepFavoriteQueriesRepIdentifier = "ID_REP";
			public static readonly ColumnInfo RepFavoriteQueriesQueryIdentifierColumn = new ColumnInfo(RepFavoriteQueriesQueryIdentifier, ParameterType.Int);
			public const string RepFavoriteQueriesQueryIdentifier = "ID_QUERY";
		}
		
		#region Delete

		/// <summary>
		/// Deletes a query.
		/// </summary>
		/// <param name="query">The query to delete.</param>
		internal void Delete(Fenvolia.cSupport.Entities.Query query)
		{
			ValidateEntity(query, "query");

			// Removes only the QUERIES row whose ID matches; when no row matches, the statement
			// affects nothing and raises no error.
			string sql = "DELETE FROM QUERIES WHERE ID = @identifier";

			try
			{
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, query.Identifier);
				DataAccessService.Execute(CommandType.Text, sql.ToString());
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		#endregion

		#region Data Loading

		/// <summary>
		/// Gets the default query for a rep's dashboard.
		/// </summary>
		/// <param name="dashboard">The dashboard.</param>
		/// <param name="rep">The rep.</param>
		/// <param name="queryLoadSpan">The query load span.</param>
		/// <returns>A query.</returns>
		internal Fenvolia.cSupport.Entities.Query GetDefaultQueryForRepDashboard(NewDashboard dashboard, SupportRepresentative rep, QueryLoadSpan queryLoadSpan)
		{
			EntityQuery query = new EntityQuery();
			// The dashboard and rep identifiers are written into the join as literal numbers, not
			// parameters, and so no parameter is added or cleared. With dashboard 5 and rep 12,
			// the join keeps only the query whose identifier is stored in the link row for
			// dashboard 5 and rep 12.
			query.Joins.Add(string.Format(" INNER JOIN {0} ON {1}.{2} = {0}.{3} AND {0}.{4} = {5} AND {0}.{6} = {7}",
				NewDashboardProvider.DataDefinitions.RepDashboardsTable, DataDefinitions.Table, DataDefinitions.IdentifierColumn.Label,
				NewDashboardProvider.DataDefinitions.RepDashboardsQueryIdentifierColumn.Label, NewDashboardProvider.DataDefinitions.RepDashboardsDashboardIdentifierColumn.Label, dashboard.Identifier,
				NewDashboardProvider.DataDefinitions.RepDashboardsRepIdentifierColumn.Label, rep.Identifier));

			return Load(queryLoadSpan, query);
		}

		#endregion

		#region Data Updating

		/// <summary>
		/// Sets the default query for rep dashboard.
		/// </summary>
		/// <param name="query">The query.</param>
		/// <param name="dashboard">The dashboard.</param>
		/// <param name="rep">The rep.</param>
		internal void SetDefaultQueryForRepDashboard(Fenvolia.cSupport.Entities.Query query, NewDashboard dashboard, SupportRepresentative rep)
		{
			ValidateEntity(query, "query");

			// When rep is null the rep test is dropped, giving "WHERE  col = @id_dashboard", so
			// the new default is written into the row of every rep that has this dashboard. With a
			// rep, the filter becomes "col_rep = @id_rep AND col_dashboard = @id_dashboard".
			string sql = string.Format("UPDATE {0} SET {1} = @id_query WHERE {2} {3} = @id_dashboard",
				NewDashboardProvider.DataDefinitions.RepDashboardsTable,
				NewDashboardProvider.DataDefinitions.RepDashboardsQueryIdentifierColumn.Label,
				rep == null ? string.Empty : string.Format("{0} = @id_rep AND", NewDashboardProvider.DataDefinitions.RepDashboardsRepIdentifierColumn.Label),
				NewDashboardProvider.DataDefinitions.RepDashboardsDashboardIdentifierColumn.Label);

			try
			{
				DataAccessService.AddParameter("@id_query", NewDashboardProvider.DataDefinitions.RepDashboardsQueryIdentifierColumn, query.Identifier);
				// @id_rep is bound only when the rep clause was written into the SQL, so the
				// parameter list matches the statement.
				if (rep != null)
				{
					DataAccessService.AddParameter("@id_rep", NewDashboardProvider.DataDefinitions.RepDashboardsRepIdentifierColumn, rep.Identifier);
				}
				DataAccessService.AddParameter("@id_dashboard", NewDashboardProvider.DataDefinitions.RepDashboardsDashboardIdentifierColumn, dashboard.Identifier);
				DataAccessService.Execute(CommandType.Text, sql);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// Adds the favorite query for rep.
		/// </summary>
		/// <param name="query">The query.</param>
		/// <param name="rep">The rep.</param>
		internal void AddFavoriteQueryForRep(Fenvolia.cSupport.Entities.Query query, SupportRepresentative rep)
		{
			ValidateEntity(query, "query");

			// Adds one rep and query pair; rep must not be null, because its Identifier is read
			// when the parameter is bound.
			string sql = string.Format("INSERT INTO {0} ({1}, {2}) VALUES (@id_rep, @id_query)",
				DataDefinitions.RepFavoriteQueriesTable,
				DataDefinitions.RepFavoriteQueriesRepIdentifierColumn.Label,
				DataDefinitions.RepFavoriteQueriesQueryIdentifierColumn.Label);

			try
			{
				DataAccessService.AddParameter("@id_query", DataDefinitions.RepFavoriteQueriesQueryIdentifierColumn, query.Identifier);
				DataAccessService.AddParameter("@id_rep", DataDefinitions.RepFavoriteQueriesRepIdentifierColumn, rep.Identifier);
				DataAccessService.Execute(CommandType.Text, sql);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}

		}

		/// <summary>
		/// Removes the favorite query for rep.
		/// </summary>
		/// <param name="query">The query.</param>
		/// <param name="rep">The rep.</param>
		internal void RemoveFavoriteQueryForRep(Fenvolia.cSupport.Entities.Query query, SupportRepresentative rep)
		{
			ValidateEntity(query, "query");

			// Removes just the pair for this rep and query; the favorites of other reps who chose
			// the same query stay.
			string sql = string.Format("DELETE FROM {0} WHERE {1} = @id_rep AND {2} = @id_query",
				DataDefinitions.RepFavoriteQueriesTable,
				DataDefinitions.RepFavoriteQueriesRepIdentifierColumn.Label,
				DataDefinitions.RepFavoriteQueriesQueryIdentifierColumn.Label);

			try
			{
				DataAccessService.AddParameter("@id_query", DataDefinitions.RepFavoriteQueriesQueryIdentifierColumn, query.Identifier);
				DataAccessService.AddParameter("@id_rep", DataDefinitions.RepFavoriteQueriesRepIdentifierColumn, rep.Identifier);
				DataAccessService.Execute(CommandType.Text, sql);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		#endregion
		
		#region Duplicate Checking

		internal override Fenvolia.cSupport.Entities.Query GetDuplicateEntity(Fenvolia.cSupport.Entities.Query query, QueryLoadSpan loadSpan)
		{
			ValidateEntity(query, "query", false);
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;

			// build the query
			StringBuilder whereCondition = new StringBuilder();

			// compare by unique index columns first
			whereCondition.Append(DataDefinitions.IdentifierColumn.Label);
			// Excluding the query's own identifier stops a query that is being edited from
			// matching itself.
			whereCondition.Append(" != @identifier ");

			try
			{
				// identifier parameter always gets passed, whether Creating or Editing
				DataAccessService.AddParameter("@identifier", DataDefinitions.IdentifierColumn, query.Identifier);

				DataAccessService.AddParameter("@name", DataDefinitions.DisplayNameColumn, query.DisplayName);
				// The module enum is bound as its integer value, matching how the column is
				// compared.
				DataAccessService.AddParameter("@module", DataDefinitions.ModuleColumn, (int)query.Module);
				DataAccessService.AddParameter("@isCustom", DataDefinitions.IsCustomColumn, query.IsCustom);

				whereCondition.Append(" AND LOWER(");
				// The column name is bracket-quoted, and both sides are lowered, so names that
				// differ only by case count as the same.
				whereCondition.Append(string.Format("[{0}]", DataDefinitions.DisplayNameColumn.Label));
				whereCondition.Append(") = LOWER(@name)");

				whereCondition.Append(string.Format(" AND {0} = @module", DataDefinitions.ModuleColumn.Label));
				whereCondition.Append(string.Format(" AND {0} = @isCustom", DataDefinitions.IsCustomColumn.Label));

				EntityQuery entityQuery = new EntityQuery();

				// check authorID or team and group queries.
				if (query.TeamQuery || query.SupportRepresentativesWithAccess.Count > 0 || query.GroupsWithAccess.Count > 0)
				{
					// A shared query (team, shared with a rep, or shared with a group) clashes
					// with any other shared query of the same name, module and custom flag,
					// whoever wrote it. The LEFT OUTER JOINs below give NULL link columns to a
					// query with no share rows, so the IS NOT NULL tests are true only for queries
					// that have been shared.
					whereCondition.Append(string.Format(" AND ( {0}.{1} = 1 OR {2}.{3} IS NOT NULL OR {4}.{5} IS NOT NULL )",
						DataDefinitions.Table, DataDefinitions.TeamQueryColumn.Label,
						DataDefinitions.RepQueriesTable, DataDefinitions.RepQueriesRepIdentifierColumn.Label,
						DataDefinitions.GroupQueriesTable, DataDefinitions.GroupQueriesGroupIdentifierColumn.Label));

					// A query shared several times yields several joined rows, which is harmless
					// because only the first row is read.
					entityQuery.Joins.Add(string.Format("LEFT OUTER JOIN {0} ON {1}.{2} = {0}.{3}",
						DataDefinitions.RepQueriesTable, DataDefinitions.Table, DataDefinitions.IdentifierColumn.Label,
						DataDefinitions.RepQueriesQueryIdentifierColumn.Label));

					entityQuery.Joins.Add(string.Format("LEFT OUTER JOIN {0} ON {1}.{2} = {0}.{3}",
						DataDefinitions.GroupQueriesTable, DataDefinitions.Table, DataDefinitions.IdentifierColumn.Label,
						DataDefinitions.GroupQueriesQueryIdentifierColumn.Label));
				}
				// if it wasn't a team query, then check authorID.
				else
				{
					// A private query is compared only with queries by the same author, and that
					// author's shared queries also match because this branch adds no share test.
					// query.Author must not be null here.
					whereCondition.Append(string.Format(" AND {0} = @authorId", DataDefinitions.AuthorIdentifierColumn.Label));
					DataAccessService.AddParameter("@authorId", DataDefinitions.AuthorIdentifierColumn, query.Author.Identifier);
				}

				entityQuery.CustomWhereCondition = whereCondition.ToString();

				reader = GetReader(loadSpan, entityQuery);

				// Only the first matching row is used; no match returns null, and the caller
				// treats that as no duplicate.
				if (reader != null && reader.Read())
				{
					// The entity is created from the identifier column first, and LoadFromReader
					// then fills the rest from the same row, before the finally block closes the
					// reader.
					Fenvolia.cSupport.Entities.Query loadedQuery = new Fenvolia.cSupport.Entities.Query(DataAccessHelper.GetValueFromReader(reader, DataDefinitions.IdentifierColumn.Label, 0), loadSpan);

					return LoadFromReader(loadedQuery, reader);
				}

				return null;
			}
			finally
			{
				// Clearing runs even when GetReader throws, and the reader is closed only after
				// the returned entity has been fully read.
				DataAccessService.ClearParameters();

				if (reader != null)
				{
					reader.Close();
				}
			}
		}

		#endregion
	}
}
