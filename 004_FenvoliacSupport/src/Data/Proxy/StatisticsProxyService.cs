/*
 * Reads and writes per-incident SLA statistic rows through the das data-access object inherited
 * from DataProxyService. Each method adds parameters to das, runs a stored procedure or text
 * query, reads any result and then clears the parameters. das is shared, so one call's parameters
 * must be cleared before the next call adds its own. SaveSLAStatistic stores an SLAStatisticsData.
 * The two GetCurrent methods rebuild one from the database. AddMinutesToSLAStat adds time to an
 * existing row, and GetActiveIncidents lists the incidents that are not closed out.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Data.SqlClient;
using Fenvolia.Exceptions;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.Data.Access;
using Fenvolia.cSupport.Entities;

namespace Fenvolia.cSupport.Data.Proxy
{
	public class StatisticsProxyService : DataProxyService
	{
		#region SLA Statistic calculations
		/// <summary>
		/// Saves an SLA statistic.
		/// </summary>
		/// <param name="slaStatistic"><code>SLAStatisticsData</code> object containing the data to save</param>
		/// <returns>The identifier of the stat that was saved.</returns>
		public int SaveSLAStatistic(SLAStatisticsData slaStatistic)
		{
			int identifier = 0;

			// The @id parameter is added only for a positive ID. With an ID of 0, the procedure
			// gets no @id at all.
			if ( slaStatistic.ID > 0 )
			{
				das.AddParameter("@id", ParameterDirection.Input, ParameterType.Int32, 4, (object) slaStatistic.ID);
			}

			das.AddParameter("@incidentIdentifier", ParameterDirection.Input, ParameterType.Int32, 4, (object) slaStatistic.IncidentIdentifier);
			das.AddParameter("@status", ParameterDirection.Input, ParameterType.Int32, 4, (object) slaStatistic.Status.Identifier);
			das.AddParameter("@priority", ParameterDirection.Input, ParameterType.Int32, 4, (object) slaStatistic.Priority);

			// A RepID of 0 stands for no rep, so @repID is left out.
			if ( slaStatistic.RepID > 0 )
			{
				das.AddParameter("@repID", ParameterDirection.Input, ParameterType.Int32, 4, (object) slaStatistic.RepID);
			}

			// The bool goes in as a one-character NChar parameter, the same way SLAProxyService
			// sends its flags.
			das.AddParameter("@isCurrentStat", ParameterDirection.Input, ParameterType.NChar, 1, (object)slaStatistic.IsCurrentStat);
			
			// If no date specified, set to current time
			DateTime updated = slaStatistic.Updated;
			// DateTime.MinValue is the default of an unset DateTime field, so a statistic built
			// without Updated is stamped with the local current time.
			if ( updated == DateTime.MinValue )
			{
				updated = DateTime.Now;
			}
			das.AddParameter("@updated", ParameterDirection.Input, ParameterType.DateTime, 8, (object) updated);
			
			// The return-value parameter must be added before Execute, and it is read back only
			// after Execute finishes.
			das.AddParameter("@returnID", ParameterDirection.ReturnValue, ParameterType.Int32);
			das.Execute(CommandType.StoredProcedure, "SAVE_SLA_STATS_FOR_INCIDENT");
			das.GetParameterValue("@returnID", out identifier);
			das.ClearParameters();

			return identifier;
		}
	
		/// <summary>
		/// Gets the SLA statistics for an incident.
		/// </summary>
		/// <param name="incidentIdentifier"></param>
		/// <returns></returns>
		public DataSet GetSLAStatsForIncident(int incidentIdentifier)
		{
			DataSet ds = null;

			das.AddParameter("@incidentID", ParameterDirection.Input, ParameterType.Int32, 4, (object) incidentIdentifier);
			// The results land in a table named STATS_SLA_COUNTERS inside the returned DataSet.
			das.Execute(CommandType.StoredProcedure, "GET_SLA_STATS_FOR_INCIDENT", "STATS_SLA_COUNTERS", out ds);
			das.ClearParameters();

			return ds;
		}
		
		/// <summary>
		/// Gets a reference to the most recent SLA statistic for the incident.
		/// </summary>
		/// <param name="incidentIdentifier"></param>
		/// <returns></returns>
		public SLAStatisticsData GetCurrentSLAStateForIncident(int incidentIdentifier)
		{
			SLAStatisticsData slaStatistic = null;
			IDataReader reader = null;

			try
			{
				// The LEFT JOIN keeps the incident row even when no counter matches its current
				// status, priority and assignee. In that case stat.ID and stat.UPDATED come back
				// NULL. A NULL assignee matches only a NULL rep. For example, an incident assigned
				// to rep 7 whose counters all belong to rep 5 still returns one row, with ID NULL.
				string strSQL = @"SELECT	stat.ID, inc.PRIORITY, inc.ID_STATUS, inc.ID_ASSIGNEE AS 'ID_REP', stat.UPDATED
							    FROM	INCIDENTS AS inc
							    LEFT OUTER JOIN STATS_SLA_COUNTERS AS stat
							      ON	stat.ID_INCIDENT = inc.ID
									    AND	stat.ID_STATUS = inc.ID_STATUS
									    AND	stat.PRIORITY = inc.PRIORITY
									    AND	(stat.ID_REP = inc.ID_ASSIGNEE
									      OR stat.ID_REP IS NULL AND inc.ID_ASSIGNEE IS NULL)
							    WHERE	inc.ID = @IncidentId";

				das.AddParameter("@IncidentId", ParameterDirection.Input, ParameterType.Int32, 4, (object) incidentIdentifier);
				das.Execute(CommandType.Text, strSQL, out reader);
				
				// No row is returned when the incident ID doesn't exist, so the method returns
				// null.
				if ( reader.Read() )
				{
					slaStatistic = new SLAStatisticsData();
					// A missing counter gives ID 0, which makes SaveSLAStatistic leave out @id.
					if ( reader.IsDBNull( 0 ) )
					{
						slaStatistic.ID = 0;
					}
					else
					{
						slaStatistic.ID = (int) reader[0];
					}

					slaStatistic.IncidentIdentifier = incidentIdentifier;
					slaStatistic.Priority = (int) reader[1];
					slaStatistic.Status = new IncidentStatus(Convert.ToInt32(reader[2]), new IncidentStatusLoadSpan(false));
										
					// For an unassigned incident, RepID stays at its default of 0.
					if ( !reader.IsDBNull( 3 ) )
					{
						slaStatistic.RepID = (int) reader[3];
					}

					// The result is always flagged as current, whether or not a counter row
					// matched.
					slaStatistic.IsCurrentStat = true;

					// When no counter matched, the time defaults to now.
					if ( reader.IsDBNull(4) )
					{
						slaStatistic.Updated = DateTime.Now;
					}
					else
					{
						slaStatistic.Updated = (DateTime) reader[4];
					}

				}
			}
			finally
			{
				if(reader != null) reader.Close();
				if(das != null) das.ClearParameters();
			}
			
			return slaStatistic;
		}
	
		
		/// <summary>
		/// Get the current SLA statistic for the incident.
		/// </summary>
		/// <param name="incidentIdentifier"></param>
		/// <returns></returns>
		public SLAStatisticsData GetCurrentSLAStatisticForIncident(int incidentIdentifier)
		{
			IDataReader reader = null;
			SLAStatisticsData ssd = null;

			try
			{
				das.AddParameter("@incidentIdentifier", ParameterDirection.Input, ParameterType.Int32, 4, (object) incidentIdentifier);
				das.Execute(CommandType.StoredProcedure, "GET_CURRENT_SLA_STAT_FOR_INCIDENT", out reader);

				if ( reader.Read() )
				{
					ssd = new SLAStatisticsData();
					ssd.IncidentIdentifier = (int) reader["ID_INCIDENT"];
					ssd.Priority = (int) reader["PRIORITY"];
					ssd.Status = new IncidentStatus((int) reader["ID_STATUS"], new IncidentStatusLoadSpan(false));
					ssd.ID = (int) reader["ID"];

					// A NULL UPDATED falls back to now, just as in GetCurrentSLAStateForIncident.
					if ( reader.IsDBNull( 5 ) )
					{
						ssd.Updated = DateTime.Now;
					}
					else
					{
						ssd.Updated = (DateTime) reader["UPDATED"];
					}

					ssd.Minutes = (int) reader["MINUTES"];

					// A NULL rep becomes 0, the same 'no rep' value that SaveSLAStatistic omits.
					if ( reader.IsDBNull( 4 ) )
					{
						ssd.RepID = 0;
					}
					else
					{
						ssd.RepID = (int) reader["ID_REP"];
					}
				}
			}
			finally
			{
				if(reader != null) reader.Close();
				if(das != null) das.ClearParameters();
			}

			return ssd;
		}
	
		/// <summary>
		/// Adds minutes to an existing statistic.
		/// </summary>
		/// <param name="statisticIdentifier"></param>
		/// <param name="minutesToAdd"></param>
		/// <param name="eventDate"></param>
		public void AddMinutesToSLAStat(int statisticIdentifier, int minutesToAdd, DateTime eventDate)
		{
			try
			{
				das.AddParameter("@statisticIdentifier", ParameterDirection.Input, ParameterType.Int32, 4, (object) statisticIdentifier);
				das.AddParameter("@minutes", ParameterDirection.Input, ParameterType.Int32, 4, (object) minutesToAdd);
				// eventDate is passed through unchanged as @updatedDate. Unlike SaveSLAStatistic,
				// this method has no fallback for DateTime.MinValue.
				das.AddParameter("@updatedDate", ParameterDirection.Input, ParameterType.DateTime, 8, (object) eventDate);
				das.Execute(CommandType.StoredProcedure, "ADD_MINUTES_TO_SLA_STAT");
			}
			finally
			{
				if(das != null) das.ClearParameters();
			}
		}

		/// <summary>
		/// Returns a list of all open incident identifiers.
		/// </summary>
		/// <returns></returns>
		public List<int> GetActiveIncidents()
		{
			List<int> activeIncidents = new List<int>();
			IDataReader reader = null;

			try
			{
				// This skips incidents whose status row has TYPE 2; every other status type counts
				// as active. The INNER JOIN also drops incidents whose ID_STATUS has no matching
				// row.
				string strSQL = @"SELECT inc.ID
							    FROM	INCIDENTS AS inc
							    INNER JOIN INCIDENT_STATUSES AS incidentStatus
							      ON incidentStatus.ID = inc.ID_STATUS
							    WHERE	incidentStatus.TYPE != 2";
				das.Execute(CommandType.Text, strSQL, out reader);
				
				// When no row matches, the method returns an empty list, not null.
				while ( reader.Read() )
				{
					// Add all incident identifiers to the list.
					activeIncidents.Add( Convert.ToInt32( reader[0] ) );
				}
			}
			finally
			{
				// Close the reader and clear any existing parameters.
				if(reader != null) reader.Close();
				if(das != null) das.ClearParameters();
			}
			
			// Return the list of active incident identifiers.
			return activeIncidents;
		}
		#endregion
	}
}
