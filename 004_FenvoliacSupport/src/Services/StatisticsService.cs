#region Using Directives
using Fenvolia.cSupport.Data.Proxy;
using System;
using System.Collections.Generic;
using Fenvolia.cSupport.DomainObjects;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.Exceptions;
using Fenvolia.Globalization;
using Fenvolia.cSupport.Entities.LoadSpans;

#endregion

namespace Fenvolia.cSupport.Services
{
    /// <summary>
    /// Keeps per-incident service-level minute counters. UpdateCounters sweeps every active
    /// incident, and UpdateStatistics runs when a single incident changes.
    /// </summary>
    public class StatisticsService
    {
        public event IncidentStatisticsErrorHandler IncidentStatisticsError;

        #region Public Methods

        /// <summary>
        /// One incident failing never stops the sweep. EntryNotFoundException is swallowed, and any
        /// other exception is reported through IncidentStatisticsError before the loop moves on.
        /// </summary>
        public void UpdateCounters()
        {
            using ( StatisticsProxyService proxy = new StatisticsProxyService())
            {
            
                // List of all active incidents
                List<int> allIncidents = proxy.GetActiveIncidents();

                // Iterate through all incidents
                foreach (int incidentId in allIncidents )
                {
                    // Declared outside the try so the catch can hand it to the error event. It is
                    // still null when the fetch itself throws.
                    SLAStatisticsData currentStat = null;

                    try
                    {
                        currentStat = proxy.GetCurrentSLAStateForIncident(incidentId);

                        if (currentStat == null)
                        {
                            continue;
                        }

                        // A stat whose ID is 0 is saved as it stands and gets no minutes on this
                        // pass.
                        if (currentStat.ID == 0)
                        {
                            proxy.SaveSLAStatistic(currentStat);
                            continue;
                        }

                        // We've served this object up using real time information 
                        // so use a time span of current time ie pass in currenttime. 
                        // and don't pass a service level agreement since we don't have one.
                        UpdateStatisticTime(currentStat, null, proxy, DateTime.Now );
                    }
                    catch (EntryNotFoundException)
                    {   //if we get this exception we can't update the statistics,
                        //but we shouldn't prevent any other processes from
                        //finishing so we'll swallow this exception.
                    }
                    catch (Exception exception)
                    {
                        OnIncidentStatisticsError(
                            new IncidentStatisticsErrorEventArgs(currentStat, exception));
                    }
                }
            }
        }

        /// <summary>
        /// A new stat row is written only when the incident differs from its current stat. The
        /// previous stat is first credited with business minutes up to the incident's ModifiedDate.
        /// </summary>
        public static void UpdateStatistics(Incident incident)
        {
            using ( StatisticsProxyService proxy = new StatisticsProxyService())
            {
            
            // Get a new SLAStatistic to replace the old one
            SLAStatisticsData newStat = new SLAStatisticsData();
            newStat.IncidentIdentifier = incident.Identifier;
            newStat.Priority = (int) incident.Priority;
            newStat.Status = incident.Status;
            newStat.RepID = incident.Assignee.Identifier;
            newStat.ID = -1;
            newStat.Minutes = 0;
            newStat.Updated = incident.ModifiedDate;
            newStat.IsCurrentStat = true;

            // Get the most recent stat, if any
            SLAStatisticsData currentStat = proxy.GetCurrentSLAStatisticForIncident(incident.Identifier);

            // With no current stat the incident is treated as new and the branch below seeds its
            // history.
            if (currentStat != null)
            {
                // A match means a field has been changed since last stat
                if (!currentStat.Equals( newStat ) )
                {
                    // A stat with no Updated time has no start point, so no minutes are credited
                    // to it. The new stat is still saved.
                    if (!currentStat.Updated.Equals(DateTime.MinValue))
                    {
                        // For previous stat, figure out how many minutes from updated to now
                        // were within the sla. Set IsCurrentStat to false.
                        UpdateStatisticTime(currentStat, 
                            incident.EffectiveSla, 
                            proxy,incident.ModifiedDate);
                    }
                    
                    // The new stat is saved only after the old one has been credited. An unchanged
                    // incident leaves the current stat untouched.
                    proxy.SaveSLAStatistic( newStat );
                }
            }
            else
            {
                // Kept so the real status can be restored after the seed row is saved under a
                // substitute status.
                IncidentStatus lastStatus = newStat.Status;
                // This is a new incident, create a dummy SLAStat to get
                // things started
                if ( newStat.Status.Type == IncidentStatusTypes.Closed )
                {
                     // When the status type is Closed, the seed row carries the configured default
                     // status. The span from creation to the first change is therefore recorded
                     // under that status.
                     newStat.Status = SysConfig.Incident.Features.DefaultIncidentStatus;
                }
                
                // If this is a new aggregate, use the date of creation
                newStat.Updated = incident.CreatedDate;

                // Save the dummy and use that id on the create date
                newStat.ID = proxy.SaveSLAStatistic( newStat );

                // Update the stat time using updated and creation date
                UpdateStatisticTime( newStat, 
                                    incident.EffectiveSla,
                                    proxy,incident.ModifiedDate);

                // Dummy can now be updated to actual status without
                // changing updated date
                newStat.ID = -1;
                // The second row keeps the real status and starts at ModifiedDate. The seed row's
                // minutes cover creation to ModifiedDate.
                newStat.Status = lastStatus;
                newStat.Updated = incident.ModifiedDate;
                
                proxy.SaveSLAStatistic( newStat );
            }
        }
       }

        #endregion
    
        #region Private Methods
 
        /// <summary>
        /// Adds the business-hours minutes between statistic.Updated and eventDate to the stored
        /// stat. Both times are taken in the representative's support-center zone, or the local
        /// zone when there is no center. Nothing is added when Updated is MinValue or eventDate is
        /// not later than Updated.
        /// </summary>
        private static void UpdateStatisticTime(SLAStatisticsData statistic, 
                                                ServiceLevelAgreement serviceLevelAgreement,
                                                StatisticsProxyService proxy,
                                                DateTime eventDate)
        {
            DateTime current = eventDate;
            int additionalMinutes = 0;
          
            if (statistic.Updated == DateTime.MinValue)
            {
                return;
            }

            if (current > statistic.Updated)
            {
                // The sweep passes no agreement, so the incident's effective agreement is loaded
                // with all its properties.
                if (serviceLevelAgreement == null)
                {
                    // When called from the report, we don't have the extra data
                    IncidentLoadSpan ils = new IncidentLoadSpan(false);
                    ils.EffectiveSla.LoadAllProperties();
                    Incident i = IncidentService.Get(statistic.IncidentIdentifier, ils);

                    serviceLevelAgreement = i.EffectiveSla;
                }
                else
                {
                    //make sure we have all the sla option values loaded
                    serviceLevelAgreement.LoadSpan.LoadAllProperties();
                }

                // Make sure we use the rep's time zone
                DateTime eventDateInZone;
                DateTime statUpdateInZone;
                SupportCenter supportCenter = SupportCentersService.GetForSupportRepresentative(statistic.RepID);
                if (supportCenter != null)
                {
                    eventDateInZone  = WorldTimeZone.Convert(supportCenter.TimeZone, eventDate);
                    statUpdateInZone = WorldTimeZone.Convert(supportCenter.TimeZone, statistic.Updated);
                }
                else
                {
                    eventDateInZone =  WorldTimeZone.Convert(WorldTimeZone.LocalTimeZone, eventDate);
                    statUpdateInZone = WorldTimeZone.Convert(WorldTimeZone.LocalTimeZone, statistic.Updated);
                }
           
                // Only count time in the sla between the updated time and now
                additionalMinutes = ServiceLevelAgreementService.GetElapsedMinutesDuringBusinessHours(
                                                                serviceLevelAgreement,
                                                                statUpdateInZone,
                                                                eventDateInZone);
            }

            // A zero result causes no write at all. eventDate is passed along with the added
            // minutes.
            if (additionalMinutes > 0)
            {
                proxy.AddMinutesToSLAStat(statistic.ID, additionalMinutes, eventDate);
            }
             
        }
 
        /// <summary>
        /// Errors are dropped when no handler is attached.
        /// </summary>
        private void OnIncidentStatisticsError(IncidentStatisticsErrorEventArgs e)
        {
            if (IncidentStatisticsError != null)
            {
                IncidentStatisticsError(this, e);
            }
        }
        #endregion
    }

    #region IncidentStatisticsErrorEventArgs Class
    /// <summary>
    /// Carries the stat that failed to update, which is null if loading failed, along with the
    /// exception that stopped it.
    /// </summary>
    public class IncidentStatisticsErrorEventArgs : EventArgs
    {
        private readonly SLAStatisticsData incidentStatistics;
        private readonly Exception          exception;

        public IncidentStatisticsErrorEventArgs( SLAStatisticsData incidentStatistics, Exception exception )
        {
            this.incidentStatistics = incidentStatistics;
            this.exception          = exception;
        }

        /// <summary>
        /// The SLAStatisticsData that did not get properly updated.
        /// </summary>
        public SLAStatisticsData IncidentStatistics
        {
            get
            {
                return incidentStatistics; 
            }
        }

        /// <summary>
        /// The Exception that prevented the event from being properly updated.
        /// </summary>
        public Exception Exception
        {
            get 
            { 
                return exception; 
            }
        }
    }
    #endregion
}
