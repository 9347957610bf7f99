/*
 * Clears source-link columns on incident, problem, change and purchase rows, and builds grouped
 * count queries over those tables for dashboard-style summaries. Each Clear and Get method stages
 * its parameters on the shared DataAccessService, runs one text command, and clears the parameters
 * in a finally block. Any parameter added earlier in a call, including those added by
 * BuildCountQuery, therefore stays in place until Execute runs. The count methods share
 * BuildCountQuery, which fills separate join and where builders that each method splices into its
 * statement between the FROM table and the grouping. The nested DataDefinitions class maps runtime
 * types and EntityTypes values to table names, column names and parameter column descriptors.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Collections.Generic;
using Fenvolia.Data.Access;
using Fenvolia.cSupport;
using Fenvolia.cSupport.Providers;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Providers.Generated;
using Fenvolia.cSupport.Data.Proxy;

namespace Fenvolia.cSupport.Providers
{
	/// <summary>
	/// Declares no fields of its own, so per-call state lives only in the DataAccessService
	/// parameter collection between AddParameter and ClearParameters.
	/// </summary>
	internal class WorkItemProvider
		: ProviderBase
	{
		#region Update methods

		/// <summary>
		/// Nulls the source-incident column of the one row whose ID matches the work item, in the
		/// table chosen from the item's runtime type. The parameter is described with the ID column
		/// because the WHERE clause filters on ID, not on the column being cleared.
		/// </summary>
		internal void ClearSourceIncident(IWorkItem workItem)
		{
			var commandText = string.Format(
				"UPDATE {0} SET {1} = NULL WHERE {2} = @id_workItem"
				, DataDefinitions.ResolveWorkItemTableName(workItem)
				, DataDefinitions.SourceIncidentIdentifier
				, DataDefinitions.WorkItemIdentifier);

			try
			{
				DataAccessService.AddParameter(
					"@id_workItem"
					, DataDefinitions.WorkItemIdentifierColumn
					, workItem.Identifier);

				DataAccessService
					.Execute(CommandType.Text, commandText);
			}
			finally
			{
				// clear the values on the data access service
				// to prevent it from being used again not intentionally
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// Detaches an incident from every change and problem that names it as their source, by
		/// nulling ID_SOURCE_INCIDENT wherever it equals the incident's identifier. The throwaway
		/// Change and Problem instances only steer ResolveWorkItemTableName to CHANGES and
		/// PROBLEMS.
		/// </summary>
		internal void ClearSourceIncident(Incident incident)
		{
			// Both UPDATE statements run as one batch and share the single @id_incident parameter,
			// so only one AddParameter call is needed.
			var commandText = string.Format(
				"UPDATE {0} SET {1} = NULL WHERE {1} = @id_incident " +
				"UPDATE {2} SET {1} = NULL WHERE {1} = @id_incident"
				, DataDefinitions.ResolveWorkItemTableName(new Change())
				, DataDefinitions.SourceIncidentIdentifier
				, DataDefinitions.ResolveWorkItemTableName(new Problem()));

			try
			{
				DataAccessService.AddParameter(
					"@id_incident"
					, DataDefinitions.SourceIncidentIdentifierColumn
					, incident.Identifier);

				DataAccessService
					.Execute(CommandType.Text, commandText);
			}
			finally
			{
				// clear the values on the data access service
				// to prevent it from being used again not intentionally
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// Works the other way round from ClearSourceIncident(IWorkItem): the table is fixed to
		/// CHANGES, and the WHERE clause compares ID_SOURCE_PROBLEM itself with the given item's
		/// identifier. Every change pointing at that problem is cleared, not a row of the item's
		/// own table.
		/// </summary>
		internal void ClearSourceProblem(IWorkItem workItem)
		{
			var commandText = string.Format(
				"UPDATE {0} SET {1} = NULL WHERE {1} = @id_workItem"
				, DataDefinitions.ResolveWorkItemTableName(new Change())
				, DataDefinitions.SourceProblemIdentifier
				, DataDefinitions.WorkItemIdentifier);

			try
			{
				DataAccessService.AddParameter(
					"@id_workItem"
					, DataDefinitions.SourceProblemIdentifierColumn
					, workItem.Identifier);

				DataAccessService
					.Execute(CommandType.Text, commandText);
			}
			finally
			{
				// clear the values on the data access service
				// to prevent it from being used again not intentionally
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// Clears the purchase-source column on the work item's own row, found by ID in the table
		/// for its runtime type.
		/// </summary>
		internal void ClearSourcePurchase(IWorkItem workItem)
		{
			var commandText = string.Format(
				"UPDATE {0} SET {1} = NULL WHERE {2} = @id_workItem"
				, DataDefinitions.ResolveWorkItemTableName(workItem)
				, DataDefinitions.SourcePurchaseIdentifier
				, DataDefinitions.WorkItemIdentifier);

			try
			{
				DataAccessService.AddParameter(
					"@id_workItem"
					, DataDefinitions.WorkItemIdentifierColumn
					, workItem.Identifier);

				DataAccessService
					.Execute(CommandType.Text, commandText);
			}
			finally
			{
				// clear the values on the data access service
				// to prevent it from being used again not intentionally
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// Clears, on the purchase row itself, whichever source column matches the work item's
		/// type. For example, a Problem and a purchase with identifier 9 null
		/// PURCHASES.ID_SOURCE_PROBLEM where ID = 9. The work item supplies only its type; the
		/// purchase supplies both table and row.
		/// </summary>
		internal void ClearPurchaseSource(IWorkItem workItem, Purchase purchase)
		{
			var commandText = string.Format(
				"UPDATE {0} SET {1} = NULL WHERE {2} = @id_workItem"
				, DataDefinitions.ResolveWorkItemTableName(purchase)
				, DataDefinitions.ResolveWorkItemSource(workItem)
				, DataDefinitions.WorkItemIdentifier);

			try
			{
				DataAccessService.AddParameter(
					"@id_workItem"
					, DataDefinitions.WorkItemIdentifierColumn
					, purchase.Identifier);

				DataAccessService
					.Execute(CommandType.Text, commandText);
			}
			finally
			{
				// clear the values on the data access service
				// to prevent it from being used again not intentionally
				DataAccessService.ClearParameters();
			}
		}

		#endregion

		#region Select methods

		/// <summary>
		/// Counts work items per priority value after the status join and filters from
		/// BuildCountQuery.
		/// </summary>
		internal DataSet GetPriorityCounts(
			EntityTypes workItemType
			, IncidentViewerQueryType filter
			, int statusTypeToDisplay)
		{
			try
			{
				DataSet retVal;

				var workItemInfo = DataDefinitions.GetWorkItemInfo(workItemType);

				var whereClause = new StringBuilder();
				var joinClause = new StringBuilder();

				this.BuildCountQuery(filter, statusTypeToDisplay, workItemInfo, whereClause, joinClause);

				// The simple CASE sends every value other than 0 to 3, NULL included, to
				// 'Unspecified'. Ordering by the numeric PRIORITY rather than the label keeps Low,
				// Medium, High, Emergency in rank order.
				var sql = string.Format(@"select
	                CASE PRIORITY
		                WHEN 0 THEN 'Low'
		                WHEN 1 THEN 'Medium'
		                WHEN 2 THEN 'High'
		                WHEN 3 THEN 'Emergency'
		                ELSE 'Unspecified'
	                END [PRIORITY_DISPLAY]
                ,	COUNT(1) [COUNT]
                ,	PRIORITY
                from
	                {0}
                    {1}
                {2}
                group by
	                PRIORITY
                order by
	                PRIORITY"
					, workItemInfo.TableName
                    , joinClause.ToString()
					, whereClause.ToString());

				DataAccessService
					.Execute(CommandType.Text, sql, workItemInfo.TableName, out retVal);

				return retVal;
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// Counts work items created per calendar month over a window running from the first day of
		/// the current month one year ago through now.
		/// </summary>
		internal DataSet GetDateCounts(
			EntityTypes workItemType
			, IncidentViewerQueryType filter
			, int statusTypeToDisplay)
		{
			try
			{
				DataSet retVal;

				var workItemInfo = DataDefinitions.GetWorkItemInfo(workItemType);

				var whereClause = new StringBuilder();
				var joinClause = new StringBuilder();

				// The day is pinned to 1 so the oldest bucket is a whole month, and subtracting
				// only from Year always yields a valid date. A call made mid-month spans twelve
				// whole months plus the current partial one, so up to thirteen rows come back.
				var start = new DateTime(DateTime.Now.Year - 1, DateTime.Now.Month, 1);
				var end = DateTime.Now;
				// The WHERE is written before BuildCountQuery runs, so that method finds a
				// non-empty builder and joins its own conditions with ' and '. BETWEEN includes
				// both ends of the window.
				whereClause.AppendFormat(" WHERE {0} BETWEEN @firstDate AND @secondDate ", workItemInfo.CreatedDate);
				DataAccessService.AddParameter("@firstDate", workItemInfo.CreatedDateColumn, start);
				DataAccessService.AddParameter("@secondDate", workItemInfo.CreatedDateColumn, end);

				this.BuildCountQuery(filter, statusTypeToDisplay, workItemInfo, whereClause, joinClause);

				// The select list and grouping name DT_CREATED directly instead of
				// workItemInfo.CreatedDate; the two agree for every entity GetWorkItemInfo
				// describes. Labels are the unpadded month number, a dash and the year. Ordering
				// by year before month keeps December ahead of the following January.
				var sql = string.Format(@"select
	                cast(DATEPART(MONTH, DT_CREATED) as nvarchar) + '-' + cast(DATEPART(YEAR, DT_CREATED) as nvarchar) [DATE_DISPLAY] 
                ,	DATEPART(MONTH, DT_CREATED) AS 'MONTH'
                ,	COUNT(1) [COUNT]
                from
	                {0}
                    {1}
                {2}
                group by
	                DATEPART(MONTH, DT_CREATED), DATEPART(YEAR, DT_CREATED)
                order by
	                DATEPART(YEAR, DT_CREATED), DATEPART(MONTH, DT_CREATED)"
					, workItemInfo.TableName
                    , joinClause.ToString()
					, whereClause.ToString());

				DataAccessService
					.Execute(CommandType.Text, sql, workItemInfo.TableName, out retVal);

				return retVal;
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// Produces daily closed and opened counts for the last week. Each timestamp is truncated
		/// to midnight with DATEADD(day, DATEDIFF(day, 0, x), 0).
		/// </summary>
		internal DataSet GetVelocityCounts(
			EntityTypes workItemType
			, IncidentViewerQueryType filter
			, int statusTypeToDisplay)
		{
			try
			{
				DataSet retVal;

				var workItemInfo = DataDefinitions.GetWorkItemInfo(workItemType);

				var whereClause = new StringBuilder();
				var joinClause = new StringBuilder();

				this.BuildCountQuery(filter, statusTypeToDisplay, workItemInfo, whereClause, joinClause);

				// Both subqueries reuse the same join and where text, so they filter the same rows
				// and read the same parameters. Closed counts drive the result: the left outer
				// join keeps only days on which something closed, and such a day with no creations
				// gets a NULL OpenCount. Rows with a NULL dt_closed group into a NULL date, which
				// the is-not-null test drops. The range runs from midnight seven days ago to
				// today's midnight inclusive, so up to eight days return, each with the constant
				// 'X_Label' as DISPLAY.
				var sql = string.Format(@"select
	                c.Date
                ,   'X_Label' as [DISPLAY]
                ,	OpenCount
                ,	ClosedCount
                from

	                (
	                select
		                DATEADD(day, DATEDIFF(day, 0, dt_closed), 0) as [Date]
	                ,	COUNT(1) as [ClosedCount]
	                from
		                {0} {1} {2}

	                group by
		                DATEADD(day, DATEDIFF(day, 0, dt_closed), 0)
	                ) c

                	
	                left outer join
                		
	                (
	                select
		                DATEADD(day, DATEDIFF(day, 0, dt_created), 0) as [Date]
	                ,	COUNT(1) as [OpenCount]
	                from
		                {0} {1} {2}
	                group by
		                DATEADD(day, DATEDIFF(day, 0, dt_created), 0)
	                ) o

		                on c.Date = o.Date

                where
	                c.[Date] is not null
	                and
	                c.[Date] between DATEADD(day, DATEDIFF(day, 0, getdate()), -7) and DATEADD(day, DATEDIFF(day, 0, getdate()), 0)

                order by c.[Date]"
					, workItemInfo.TableName
                    , joinClause.ToString()
					, whereClause.ToString());

				DataAccessService
					.Execute(CommandType.Text, sql, workItemInfo.TableName, out retVal);

				return retVal;
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// Buckets incidents by SLA outcome from the escalation offense count, the CLOSURE_ACT of
		/// the current SLA matrix row, and whether the status type is 2. The inner query always
		/// reads INCIDENTS, while {0} takes the status table name that BuildCountQuery joined.
		/// </summary>
		internal DataSet GetIncidentSlaStatusCounts(EntityTypes workItemType, IncidentViewerQueryType filter, int statusTypeToDisplay)
		{
			try
			{
				DataSet retVal;

				var workItemInfo = DataDefinitions.GetWorkItemInfo(workItemType);

				var whereClause = new StringBuilder();
				var joinClause = new StringBuilder();

				this.BuildCountQuery(filter, statusTypeToDisplay, workItemInfo, whereClause, joinClause);

                // An item with an offense count above zero or a non-null closure act is 'Past Due
                // Closed' when its status type is 2, and 'Past Due Open' otherwise. With neither
                // condition, type 2 gives 'Met' and anything else 'Pending'. DISPLAY_ORDER sorts
                // the groups as Met 1, Pending 2, Past Due Open 3, Past Due Closed 4. The left
                // outer join keeps incidents with no SLA matrix, whose CLOSURE_ACT is then NULL.
                var sql = string.Format(@"SELECT  ESCALATION_STATUS, COUNT(1) AS COUNT
                FROM     (SELECT  CASE WHEN (INCIDENTS.ESC_OFFENSE_COUNT > 0 OR
                                               M.CLOSURE_ACT IS NOT NULL) AND {0}.TYPE = 2
					                THEN 'Past Due Closed' 
					                WHEN INCIDENTS.ESC_OFFENSE_COUNT > 0 OR
                                               M.CLOSURE_ACT IS NOT NULL 
					                THEN 'Past Due Open'
					                WHEN {0}.TYPE = 2 
                                         AND
							        INCIDENTS.ESC_OFFENSE_COUNT = 0 AND
                                    M.CLOSURE_ACT IS NULL THEN 'Met'
					                ELSE 'Pending' END AS ESCALATION_STATUS
                                    ,
                                    CASE WHEN (INCIDENTS.ESC_OFFENSE_COUNT > 0 OR
                                       M.CLOSURE_ACT IS NOT NULL) AND {0}.TYPE = 2
			                        THEN 4 
			                        WHEN INCIDENTS.ESC_OFFENSE_COUNT > 0 OR
                                               M.CLOSURE_ACT IS NOT NULL 
			                        THEN 3
			                        WHEN {0}.TYPE = 2 THEN 1
			                        ELSE 2 END AS DISPLAY_ORDER	
                                     FROM INCIDENTS  
									    LEFT OUTER JOIN
                                               SLA_MATRIX AS M ON M.ID = INCIDENTS.ID_CURRENT_SLA_MATRIX
                                        {1}
                                        {2}
                                 ) AS S_1

                GROUP BY ESCALATION_STATUS, DISPLAY_ORDER
                ORDER BY DISPLAY_ORDER"
					, workItemInfo.StatusTableName
                    , joinClause.ToString()
					, whereClause.ToString());

				DataAccessService
					.Execute(CommandType.Text, sql, workItemInfo.TableName, out retVal);

				return retVal;
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// Appends to the caller's builders the status join, an optional status-type condition and
		/// an optional ownership filter. It adds to DataAccessService any parameters those
		/// conditions need, so it must run inside the caller's try whose finally clears them. Each
		/// condition checks whether whereClause is still empty to choose between ' where ' and '
		/// and ', which lets callers seed their own WHERE first.
		/// </summary>
		private void BuildCountQuery(
			IncidentViewerQueryType filter
			, int statusTypeToDisplay
			, DataDefinitions.WorkItemInfo workItemInfo
			, StringBuilder whereClause
			, StringBuilder joinClause)
		{
			// The status join is unconditional, so rows whose ID_STATUS has no matching status row
			// are left out of every count.
			joinClause.AppendFormat("INNER JOIN {0} ON {1}.ID_STATUS = {0}.ID", workItemInfo.StatusTableName, workItemInfo.TableName);

			if (statusTypeToDisplay != 0)
			{
				if (whereClause.ToString() == string.Empty)
				{
					whereClause.AppendFormat(" where ");
				}
				else
				{
					whereClause.AppendFormat(" and ");
				}

				// Zero means no status-type filter; any other value is written into the SQL as an
				// integer literal.
				whereClause.AppendFormat(" {0}.[TYPE] = {1}", workItemInfo.StatusTableName, statusTypeToDisplay);
			}

			// All and AllOpen add no condition here. Every other filter value gets a connector
			// before the switch writes its condition.
			if (!(filter.Equals(IncidentViewerQueryType.All) || filter.Equals(IncidentViewerQueryType.AllOpen)))
			{
				if (whereClause.ToString() == string.Empty)
				{
					whereClause.AppendFormat(" where ");
				}
				else
				{
					whereClause.AppendFormat(" and ");
				}

				switch ((int)filter)
				{
					case IncidentViewerQueryType.AssignedToMe:
						// Restricts to items assigned to the current representative, with the
						// parameter typed by the entity's assignee column descriptor.
						whereClause.AppendFormat("{0}.{1} = @assigneeId", workItemInfo.TableName, workItemInfo.AssigneeIdentifier);
						DataAccessService.AddParameter("@assigneeId", workItemInfo.AssigneeIdentifierColumn, CurrentRepProxyService.SupportRepresentative.Identifier);
						break;
					case IncidentViewerQueryType.MyGroup:
						// The current representative's group identifiers are copied out and
						// written inline as integers. For groups 4 and 7 the text becomes '
						// T.ID_GROUP IN (4, 7, )', and removing the last ', ' leaves '(4, 7)'.
						// With no groups it becomes 'IN (NULL)', which matches no row because a
						// comparison with NULL is never true.
						var groups = new List<int>();
						foreach (var grp in CurrentRepProxyService.SupportRepresentative.Groups)
						{
							groups.Add(grp.Identifier);
						}
						whereClause.AppendFormat(" {0}.{1} IN (", workItemInfo.TableName, workItemInfo.GroupIdentifier);
						foreach (var group in groups)
						{
							whereClause.AppendFormat("{0}, ", group);
						}
						if (groups.Count == 0)
						{
							whereClause.Append("NULL, ");
						}
						whereClause.Append(")");
						// StringBuilder.Remove edits the builder in place and returns that same
						// instance, so the caller's whereClause sees the trimmed text despite the
						// reassignment.
						whereClause = whereClause.Remove(whereClause.ToString().LastIndexOf(", "), 2);

						break;
					case IncidentViewerQueryType.CreateByMe:
						// Restricts to items whose author is the current representative.
						whereClause.AppendFormat("{0}.{1} = @authorId", workItemInfo.TableName, workItemInfo.AuthorIdentifier);
						DataAccessService.AddParameter("@authorId", workItemInfo.AuthorIdentifierColumn, CurrentRepProxyService.SupportRepresentative.Identifier);
						break;
					case IncidentViewerQueryType.SameLocation:
						// Joins REPS on the assignee so the assignee's location can be compared
						// with the current representative's. Because this is an inner join, it
						// also drops items whose assignee has no REPS row.
						joinClause.AppendFormat(" INNER JOIN {0} ON {1}.{2} = {0}.{3} "
							, "REPS"
							, workItemInfo.TableName
							, workItemInfo.AssigneeIdentifier
							, "ID");

						whereClause.AppendFormat("{0}.{1} = @locationId"
							, "REPS"
							, "ID_LOCATION");
						// The location parameter is typed with the support representative
						// definitions' location column, since the compared column belongs to REPS.
						DataAccessService.AddParameter(
							"@locationId"
							, SupportRepresentativeProviderBase.DataDefinitionsBase.LocationIdentifierColumn
							, CurrentRepProxyService.SupportRepresentative.Location.Identifier);
						break;
				}
			}

		}

		/// <summary>
		/// Counts items per impact. IMPACT is appended to joinClause after BuildCountQuery, so this
		/// left outer join lands after the status join and before the WHERE text.
		/// </summary>
		internal DataSet GetImpactCounts(
			EntityTypes workItemType
			, IncidentViewerQueryType filter
			, int statusTypeToDisplay)
		{
			try
			{
				DataSet retVal;

				var workItemInfo = DataDefinitions.GetWorkItemInfo(workItemType);

				var whereClause = new StringBuilder();
				var joinClause = new StringBuilder();

				this.BuildCountQuery(filter, statusTypeToDisplay, workItemInfo, whereClause, joinClause);
                
                joinClause.AppendFormat(@" LEFT OUTER JOIN IMPACT
					ON {0}.ID_IMPACT = IMPACT.ID"
				    , workItemInfo.TableName);

                // Items with no impact fall into one group with a NULL ID and the label
                // 'Unspecified'. A group named High with 12 items is labelled 'High (12)'.
                // Grouping by both NAME and ID keeps two impacts that share a name in separate
                // rows.
                var sql = string.Format(@"select
	                ISNULL(IMPACT.NAME, 'Unspecified') + ' (' + cast(COUNT(1)as nvarchar(max)) + ')' as [IMPACT_DISPLAY]
                ,	COUNT(1) [COUNT]
                ,	CAST(IMPACT.ID as decimal) as ID
                from
	                {0}
                    {1}
                    {2}
                group by
	                IMPACT.NAME, IMPACT.ID
                order by
	                IMPACT.NAME"
					, workItemInfo.TableName
                    , joinClause.ToString()
					, whereClause.ToString());

				DataAccessService
					.Execute(CommandType.Text, sql, workItemInfo.TableName, out retVal);

				return retVal;
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// Mirrors GetImpactCounts against the URGENCY table and the ID_URGENCY column, with the
		/// same 'Unspecified' fallback and name-plus-count label.
		/// </summary>
		internal DataSet GetUrgencyCounts(
			EntityTypes workItemType
			, IncidentViewerQueryType filter
			, int statusTypeToDisplay)
		{

			try
			{
				DataSet retVal;

				var workItemInfo = DataDefinitions.GetWorkItemInfo(workItemType);

				var whereClause = new StringBuilder();
				var joinClause = new StringBuilder();

				this.BuildCountQuery(filter, statusTypeToDisplay, workItemInfo, whereClause, joinClause);

                joinClause.AppendFormat(@" LEFT OUTER JOIN URGENCY
					ON {0}.ID_URGENCY = URGENCY.ID"
				    , workItemInfo.TableName);

                var sql = string.Format(@"select
	                ISNULL(URGENCY.NAME, 'Unspecified') + ' (' + cast(COUNT(1)as nvarchar(max)) + ')' as [URGENCY_DISPLAY]
                ,	COUNT(1) [COUNT]
                ,	CAST(URGENCY.ID as decimal) as ID
                from
	                {0}
                    {1}
                    {2}
                group by
	                URGENCY.NAME, URGENCY.ID
                order by
	                URGENCY.NAME"
					, workItemInfo.TableName
                    , joinClause.ToString()
					, whereClause.ToString());

				DataAccessService
					.Execute(CommandType.Text, sql, workItemInfo.TableName, out retVal);

				return retVal;
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}
		#endregion

		#region internal
		/// <summary>
		/// Holds static lookup data for the provider: column names, their ColumnInfo descriptors,
		/// and resolvers that map a work item's runtime type to its table and source column.
		/// </summary>
		internal class DataDefinitions
		{
			#region Column definition strings

			/// <summary>
			/// id_source_incident
			/// </summary>
			public const string SourceIncidentIdentifier = "ID_SOURCE_INCIDENT";

			/// <summary>
			/// id_source_problem
			/// </summary>
			public const string SourceProblemIdentifier = "ID_SOURCE_PROBLEM";

			/// <summary>
			/// id_source_change
			/// </summary>
			public const string SourceChangeIdentifier = "ID_SOURCE_CHANGE";

			/// <summary>
			/// id_source_purchase
			/// </summary>
			public const string SourcePurchaseIdentifier = "ID_SOURCE_PURCHASE";

			/// <summary>
			/// id
			/// </summary>
			public const string WorkItemIdentifier = "ID";

			#endregion

			#region method ResolveWorkItemTableName 

			/// <summary>
			/// resolves the name of the table from the type of the entity
			/// </summary>
			/// <param name="workItem"></param>
			public static string ResolveWorkItemTableName(IWorkItem workItem)
			{
				// The checks run in order and also match subclasses. A null or unrecognised work
				// item yields an empty string, which the callers place verbatim into their UPDATE
				// text.
				if (workItem is Incident) 
				{
					return "INCIDENTS";
				}
				if (workItem is Problem)
				{
					return "PROBLEMS";
				}
				if (workItem is Change)
				{
					return "CHANGES";
				}
				if (workItem is Purchase)
				{
					return "PURCHASES";
				}
				return String.Empty;
			}
			#endregion

			#region method ResolveWorkItemSource 

			/// <summary>
			/// resolves the name of the source column from the type of the entity
			/// </summary>
			/// <param name="workItem"></param>
			public static string ResolveWorkItemSource(IWorkItem workItem)
			{
				// Uses the same type order as ResolveWorkItemTableName but returns a column name
				// for splicing into SQL text, as ClearPurchaseSource does.
				if (workItem is Incident) 
				{
					return SourceIncidentIdentifier;
				}
				if (workItem is Problem)
				{
					return SourceProblemIdentifier;
				}
				if (workItem is Change)
				{
					return SourceChangeIdentifier;
				}
				if (workItem is Purchase)
				{
					return SourcePurchaseIdentifier;
				}
				
				return String.Empty;
			}

			#endregion

			/// <summary>
			/// column information for the <see cref="SourceIncidentIdentifier"/> column
			/// </summary>
			public static readonly ColumnInfo SourceIncidentIdentifierColumn = new ColumnInfo(
				SourceIncidentIdentifier
				, ParameterType.Integer);

			/// <summary>
			/// column information for the <see cref="SourceProblemIdentifier"/> column
			/// </summary>
			public static readonly ColumnInfo SourceProblemIdentifierColumn = new ColumnInfo(
				SourceProblemIdentifier
				, ParameterType.Integer);

			/// <summary>
			/// column information for the <see cref="SourceChangeIdentifier"/> column
			/// </summary>
			public static readonly ColumnInfo SourceChangeIdentifierColumn = new ColumnInfo(
				SourceChangeIdentifier
				, ParameterType.Integer);

			/// <summary>
			/// column information for the <see cref="SourcePurchaseIdentifier"/> column
			/// </summary>
			public static readonly ColumnInfo SourcePurchaseIdentifierColumn = new ColumnInfo(
				SourcePurchaseIdentifier
				, ParameterType.Integer);

			/// <summary>
			/// column information for the <see cref="WorkItemIdentifier"/> column
			/// </summary>
			public static readonly ColumnInfo WorkItemIdentifierColumn = new ColumnInfo(
				WorkItemIdentifier
				, ParameterType.Integer);
			
			#region method ResolveWorkItemSourceColumn 

			/// <summary>
			/// resolves the source column information from the type of the entity
			/// </summary>
			/// <param name="workItem"></param>
			public static ColumnInfo ResolveWorkItemSourceColumn(IWorkItem workItem)
			{
				// Returns a default-constructed ColumnInfo rather than null for a null or
				// unrecognised work item.
				if (workItem is Incident) 
				{
					return SourceIncidentIdentifierColumn;
				}
				if (workItem is Problem)
				{
					return SourceProblemIdentifierColumn;
				}
				if (workItem is Change)
				{
					return SourceChangeIdentifierColumn;
				}
				if (workItem is Purchase)
				{
					return SourcePurchaseIdentifierColumn;
				}
				
				return new ColumnInfo();
			}

			#endregion

			/// <summary>
			/// Describes one entity's table and columns for the count queries. As a struct it is
			/// copied when GetWorkItemInfo returns it, and any field left unset keeps its default.
			/// </summary>
			internal struct WorkItemInfo
			{
				public string TableName;
				public string StatusTableName;
				public string AssigneeIdentifier;
				public string AuthorIdentifier;
				public ColumnInfo AssigneeIdentifierColumn;
				public ColumnInfo AuthorIdentifierColumn;
				public string GroupIdentifier;
				public string CreatedDate;
				public ColumnInfo CreatedDateColumn;
			}

			#region method GetWorkItemInfo 

			/// <summary>
			/// Throws ArgumentNullException for EntityTypes.None. Any other value not covered by
			/// the switch returns a WorkItemInfo with every field at its default.
			/// </summary>
			public static WorkItemInfo GetWorkItemInfo(EntityTypes workItemType)
			{
				if (workItemType.Equals(EntityTypes.None))
				{
					throw new ArgumentNullException("workItemType");
				}

				WorkItemInfo info = new WorkItemInfo();

				switch ((int)workItemType)
				{
					// Incidents, problems and changes share the same column names and differ only
					// in table names and in which provider's ColumnInfo descriptors they borrow.
					case EntityTypes.Incident:
						info.TableName = "INCIDENTS";
						info.StatusTableName = "INCIDENT_STATUSES";
						info.AssigneeIdentifier = "ID_ASSIGNEE";
						info.AuthorIdentifier = "ID_AUTHOR";
						info.AssigneeIdentifierColumn = IncidentProviderBase.DataDefinitionsBase.AssigneeIdentifierColumn;
						info.AuthorIdentifierColumn = IncidentProviderBase.DataDefinitionsBase.AuthorIdentifierColumn;
						info.GroupIdentifier = "ID_GROUP";
						info.CreatedDate = "DT_CREATED";
						info.CreatedDateColumn = IncidentProviderBase.DataDefinitionsBase.CreatedDateColumn;
						break ;
					case EntityTypes.Problem:
						info.TableName = "PROBLEMS";
						info.StatusTableName = "PROBLEM_STATUSES";
						info.AssigneeIdentifier = "ID_ASSIGNEE";
						info.AuthorIdentifier = "ID_AUTHOR";
						info.AssigneeIdentifierColumn = ProblemProviderBase.DataDefinitionsBase.AssigneeIdentifierColumn;
						info.AuthorIdentifierColumn = ProblemProviderBase.DataDefinitionsBase.AuthorIdentifierColumn;
						info.GroupIdentifier = "ID_GROUP";
						info.CreatedDate = "DT_CREATED";
						info.CreatedDateColumn = ProblemProviderBase.DataDefinitionsBase.CreatedDateColumn;
						break ;
					case EntityTypes.Change:
						info.TableName = "CHANGES";
						info.StatusTableName = "CHANGE_STATUSES";
						info.AssigneeIdentifier = "ID_ASSIGNEE";
						info.AuthorIdentifier = "ID_AUTHOR";
						info.AssigneeIdentifierColumn = ChangeProviderBase.DataDefinitionsBase.AssigneeIdentifierColumn;
						info.AuthorIdentifierColumn = ChangeProviderBase.DataDefinitionsBase.AuthorIdentifierColumn;
						info.GroupIdentifier = "ID_GROUP";
						info.CreatedDate = "DT_CREATED";
						info.CreatedDateColumn = ChangeProviderBase.DataDefinitionsBase.CreatedDateColumn;
						break ;
					// Purchases get empty assignee and group column names and a default assignee
					// ColumnInfo; only the author and creation-date columns are filled as for the
					// other types.
					case EntityTypes.Purchase:
						info.TableName = "PURCHASES";
						info.StatusTableName = "PURCHASE_STATUSES";
						info.AssigneeIdentifier = String.Empty;
						info.AuthorIdentifier = "ID_AUTHOR";
						info.AssigneeIdentifierColumn = new ColumnInfo();
						info.AuthorIdentifierColumn = PurchaseProviderBase.DataDefinitionsBase.AuthorIdentifierColumn;
						info.GroupIdentifier = String.Empty;
						info.CreatedDate = "DT_CREATED";
						info.CreatedDateColumn = PurchaseProviderBase.DataDefinitionsBase.CreatedDateColumn;
						break ;
				}
				return info;
				
			}

			#endregion
		}

		#endregion
	}
}
