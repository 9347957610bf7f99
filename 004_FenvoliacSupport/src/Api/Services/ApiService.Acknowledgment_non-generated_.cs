/*
 * Marks an incident acknowledgment as done and maps acknowledgment property names onto a load
 * span. AcknowledgeIncident reads the stored acknowledgment with its incident number and
 * representative, then stamps the current time on it. That same time and representative go into a
 * new audit entry and into the incident's modified fields. The acknowledgment, audit entry and
 * incident are then saved together in one transaction. BuildAcknowledgmentLoadSpan sets flat flags
 * through LoadAcknowledgmentProperty and sends "AcknowledgmentRep." paths on to the support
 * representative span builder.
 */
using System;
using System.Collections.Generic;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using Fenvolia.Data.Access;

namespace Fenvolia.cSupport.Api.Services
{
    /// <summary>
    /// Provides methods for interacting with a cSupport Api.
    /// </summary>
    public partial class ApiService
    {
        #region Acknowledgment

        /// <summary>
        /// Only the Identifier of the argument is read; every other value comes from the stored
        /// acknowledgment and incident.
        /// </summary>
        public void AcknowledgeIncident(Api.Entities.Acknowledgment acknowledgment)
        {
            AcknowledgmentLoadSpan spanAcknowledgment = new AcknowledgmentLoadSpan();
            // The incident number and representative are loaded because the audit entry below
            // copies both of them.
            spanAcknowledgment.AcknowledgmentIncident.Number.Load = true;
            spanAcknowledgment.AcknowledgmentRep.Load = true;

            Acknowledgment acknowledgment_ = AcknowledgmentService.Get(acknowledgment.Identifier, spanAcknowledgment);
            // DateTime.Now is local time, and this one value is reused as the audit date and the
            // incident's modified date so all three records carry the same moment.
            acknowledgment_.AcknowledgmentDate = DateTime.Now;

            IncidentAuditHistory audit = new IncidentAuditHistory();
            audit.CreatedDate = acknowledgment_.AcknowledgmentDate;
            audit.Entry = String.Format("- Incident acknowledged.");
            audit.IncidentNumber = acknowledgment_.AcknowledgmentIncident.Number;
            audit.Owner = acknowledgment_.AcknowledgmentRep;

            IncidentLoadSpan incidentSpan = new IncidentLoadSpan(false);
            incidentSpan.ModifiedBy.Load = true;
            incidentSpan.ModifiedDate.Load = true;
            incidentSpan.Number.Load = true;
            incidentSpan.CurrentSlaMatrix.LoadAllProperties();
            incidentSpan.CurrentSlaMatrix.EffectiveSla.LoadAllProperties();
            incidentSpan.SlaClosureNotificationStatus.Load = true;

            // The span limits the incident load to the fields changed below, plus the SLA matrix,
            // effective SLA and closure notification status loaded with it.
            Incident incident_ = IncidentService.Get(acknowledgment_.AcknowledgmentIncident.Identifier, incidentSpan);
            incident_.ModifiedBy = acknowledgment_.AcknowledgmentRep;
            incident_.ModifiedDate = acknowledgment_.AcknowledgmentDate;
            // Tags the incident with the priority-acknowledged escalation event before it is
            // saved.
            incident_.EscalationEvent = EscalationEvents.DuePriorityIncidentAcknowledged;

            // All three saves share one transaction, so the acknowledgment, its audit line and the
            // incident change are committed together or rolled back together.
            TransactionManager.BeginTransaction();
            try
            {
                AcknowledgmentService.Save(acknowledgment_);
                IncidentAuditHistoryService.Save(audit);
                IncidentService.Save(incident_);
                TransactionManager.ActiveTransaction.Commit();
            }
            catch (Exception ex)
            {
                // Rollback is attempted only while a transaction is still active, and the caught
                // exception is passed to it.
                if (TransactionManager.InTransaction)
                    TransactionManager.ActiveTransaction.Rollback(ex);
            }
        }

        /// <summary>
        /// Builds a loadspan from a list of properties
        /// </summary>
        public void BuildAcknowledgmentLoadSpan(AcknowledgmentLoadSpan loadspan, List<string> propertiesToLoad)
        {
            // "ALL" sets both flat flags and skips the per-name loop; a null list throws a
            // NullReferenceException at this Contains call.
            if (propertiesToLoad.Contains("ALL"))
            {
                LoadAcknowledgmentProperty(loadspan, "AcknowledgmentDate");
                LoadAcknowledgmentProperty(loadspan, "AcknowledgmentRep");
            }
            else
            {
                // Names that match no case in LoadAcknowledgmentProperty, including dotted paths,
                // have no effect here.
                foreach (string propertyToLoad in propertiesToLoad)
                    LoadAcknowledgmentProperty(loadspan, propertyToLoad);
            }

            {
                // Nested paths are read from the full list even when "ALL" is present; for example
                // "AcknowledgmentRep.Name" passes "Name" to the representative's span.
                List<string> repSpanProps = new List<string>();
                foreach (string prop in propertiesToLoad)
                {
                    if (prop.StartsWith("AcknowledgmentRep."))
                        repSpanProps.Add(prop.Substring(prop.IndexOf(".") + 1));
                }
                if (repSpanProps.Count > 0)
                    BuildSupportRepresentativeLoadSpan(loadspan.AcknowledgmentRep, repSpanProps);
            }
        }

        /// <summary>
        /// Load span helper.
        /// </summary>
        private void LoadAcknowledgmentProperty(AcknowledgmentLoadSpan loadspan, string propertyToLoad)
        {
            // Matching is exact and case-sensitive, and unknown names leave the span unchanged.
            switch (propertyToLoad)
            {
                case "AcknowledgmentDate":
                    loadspan.AcknowledgmentDate.Load = true;
                    break;
                case "AcknowledgmentRep":
                    loadspan.AcknowledgmentRep.Load = true;
                    break;
            }
        }

        #endregion
    }
}
