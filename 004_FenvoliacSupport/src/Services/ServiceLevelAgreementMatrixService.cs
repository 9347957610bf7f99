/*
 * Builds, advances, closes and deletes SLA matrix records, which schedule when an incident's next
 * warning or escalation falls due, and writes the matching incident SLA history text. The
 * dispatchers Save(incident, currentIncident) and SaveForApprovals compare the edited incident
 * with the stored one. They then usually Close the current matrix and call the four-argument Save,
 * which computes expected dates from the effective SLA and inserts a new matrix. Update advances
 * an existing matrix after a scheduled event fires: it stamps the actual time and picks the next
 * event and date. Writes open a provider in a using block around each call.
 */
using System;
using System.Text;
using Fenvolia.cSupport.Data;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;
using Fenvolia.Exceptions;

namespace Fenvolia.cSupport.Services
{
	/// <summary>
	/// Provides methods to perform service operations with <see cref="ServiceLevelAgreementMatrix"/> entities.
	/// </summary>
	public class ServiceLevelAgreementMatrixService : ServiceBase
	{		
		#region Constructors
		/// <summary>
		/// This class has only static methods and should never be instantiated.
		/// </summary>
		private ServiceLevelAgreementMatrixService()
		{ }
		#endregion
	
        #region Public Methods

        #region Get
        /// <summary>
        /// Gets a <see cref="ServiceLevelAgreementMatrix"/> corresponding to the specified identifier.
        /// </summary>
        /// <param name="identifier">An Int32 value containing the ID of the ServiceLevelAgreementMatrix to retrieve.</param>
        /// <param name="loadSpan">A <see cref="ServiceLevelAgreementMatrixLoadSpan"/> used to manually control aggregate properties.</param>
        /// <exception cref="CommandFailedException">Thrown when an execution related exception occurs.</exception>
        /// <exception cref="ProviderException">Thrown when a data access exception occurs.</exception>
        /// <exception cref="ArgumentException">Thrown when a passed argument is invalid.</exception>
        /// <returns>A <see cref="ServiceLevelAgreementMatrix"/> containing the record's values.</returns>
        public static ServiceLevelAgreementMatrix Get(Int32 identifier, ServiceLevelAgreementMatrixLoadSpan loadSpan)
        {
            // Both checks run before any provider is created, so a rejected identifier or load
            // span fails without touching the data source.
            ServiceBase.ValidateIdentifier(identifier);
            ServiceBase.ValidateLoadSpan(loadSpan, "loadSpan");

            ServiceLevelAgreementMatrix serviceLevelAgreementMatrix = null;
            // The provider is disposed as soon as its single Get returns. Whatever it returned is
            // handed back after disposal; properties the load span left unloaded are not fetched
            // here.
            using (ServiceLevelAgreementMatrixProvider provider = new ServiceLevelAgreementMatrixProvider())
            {
                serviceLevelAgreementMatrix = provider.Get(identifier, loadSpan);
            }

            return serviceLevelAgreementMatrix;
        } 
		#endregion
		
		#region Fill
		/// <summary>
		/// Populates an entity's properties where the LoadSpan property is set to true when the entity instance is not new.
		/// </summary>
		/// <param name="serviceLevelAgreementMatrix">The existing <see cref="ServiceLevelAgreementMatrix"/> to be populated.</param>
		/// <exception cref="CommandFailedException">Thrown when an execution related exception occurs.</exception>
		/// <exception cref="ProviderException">Thrown when a data access exception occurs.</exception>
		/// <exception cref="ArgumentException">Thrown when a passed argument is invalid.</exception>
		/// <exception cref="ValidationException">Thrown when the the passed instance is invalid according to field validators.</exception>
		internal static void Fill(ServiceLevelAgreementMatrix serviceLevelAgreementMatrix)
		{
			// Fill works only on an existing entity, and this call is its guard. When
			// LoadSpan.LoadProperties is false the method returns without reading anything.
			ServiceBase.ValidateEntity(serviceLevelAgreementMatrix, "serviceLevelAgreementMatrix");
		
			if (serviceLevelAgreementMatrix.LoadSpan.LoadProperties)
			{
				using (ServiceLevelAgreementMatrixProvider provider = new ServiceLevelAgreementMatrixProvider())
				{
					// The provider fills the scalar properties first. The emergency entries are
					// then loaded separately, keyed by the matrix Identifier that this fill has
					// just populated.
					provider.Fill(serviceLevelAgreementMatrix);
				}

				#region EmergencyEntries
				// Entries are fetched only when the span asks for them and their state is not
				// Dirty. A Dirty state means the caller has already assigned the collection in
				// memory, and reloading here would overwrite that unsaved assignment.
				if (serviceLevelAgreementMatrix.LoadSpan.EmergencyEntries.Load
					&& serviceLevelAgreementMatrix.LoadSpan.EmergencyEntries.State != LoadSpanState.Dirty)
				{
					// The loading status is switched on just for the assignment of
					// EmergencyEntries and switched off right after it, so it brackets only the
					// one property set from the data source.
					serviceLevelAgreementMatrix.SetLoadingStatus(true);
					serviceLevelAgreementMatrix.EmergencyEntries = ServiceLevelAgreementMatrixEmergencyEntryCollectionService.GetEntriesForMatrix(serviceLevelAgreementMatrix.LoadSpan.EmergencyEntries, serviceLevelAgreementMatrix.Identifier);
					serviceLevelAgreementMatrix.SetLoadingStatus(false);
				}
				#endregion
			}
		} 
		#endregion

		#region Save
		#region Save(Fenvolia.cSupport.Entities.Incident, string, System.DateTime)
		/// <summary>
		/// Persists a new record corresponding to the passed <see cref="ServiceLevelAgreementMatrix"/> to the data source.
		/// </summary>
		/// <param name="incident">The <see cref="Incident"/> instance to base the matrix upon.</param>
		/// <param name="generationMessage">The reason the matrix was generated.</param>
		/// <param name="creationDate">The creation date of the matrix (if minvalue the incident created date will be used.</param>
		/// <exception cref="CommandFailedException">Thrown when an execution related exception occurs.</exception>
		/// <exception cref="ProviderException">Thrown when a data access exception occurs.</exception>
		/// <exception cref="ArgumentException">Thrown when a passed argument is invalid.</exception>
		/// <returns>The <see cref="ServiceLevelAgreementMatrix"/> being inserted.</returns>
		public static ServiceLevelAgreementMatrix Save(Incident incident, string generationMessage, DateTime creationDate)
		{
			// Delegates with initialMatrix false. The history text then uses the 'SLA matrix
			// created' or 'SLA matrix updated' wording rather than the initial-matrix wording.
			return Save(incident, generationMessage, creationDate, false);
		}
		#endregion

		#region Save(Fenvolia.cSupport.Entities.Incident,string,System.DateTime,bool)		
		/// <summary>
		/// Persists a new record corresponding to the passed <see cref="ServiceLevelAgreementMatrix"/> to the data source.
		/// </summary>
		/// <param name="incident">The <see cref="Incident"/> instance to base the matrix upon.</param>
		/// <param name="generationMessage">The reason the matrix was generated.</param>
		/// <param name="creationDate">The creation date of the matrix (if minvalue the incident created date will be used.</param>		
		/// <param name="initialMatrix">The setting to determin if initial matrix message is being created.</param>
		/// <exception cref="CommandFailedException">Thrown when an execution related exception occurs.</exception>
		/// <exception cref="ProviderException">Thrown when a data access exception occurs.</exception>
		/// <exception cref="ArgumentException">Thrown when a passed argument is invalid.</exception>
		/// <returns>The <see cref="ServiceLevelAgreementMatrix"/> being inserted.</returns>
		public static ServiceLevelAgreementMatrix Save(Incident incident, string generationMessage, DateTime creationDate, bool initialMatrix)
		{
			// set load spans
			incident.LoadSpan.ModifiedDate.Load = true;
			// These flags mark the incident properties read below for the date arithmetic and the
			// messages: dates, priority, status type, escalation event, closure notification
			// status, the whole effective SLA, and parts of the current matrix and acknowledgment.
			// They are set before any of those properties is read.
			incident.LoadSpan.CreatedDate.Load = true;
			incident.LoadSpan.Priority.Load = true;
			incident.LoadSpan.Status.Type.Load = true;
			incident.LoadSpan.EscalationEvent.Load = true;
			incident.LoadSpan.SlaClosureNotificationStatus.Load = true;
			incident.LoadSpan.EffectiveSla.LoadAllProperties();

			incident.LoadSpan.CurrentSlaMatrix.EscalationType.Load = true;
			incident.LoadSpan.CurrentSlaMatrix.ClosureActual.Load = true;
			incident.LoadSpan.CurrentSlaMatrix.EscalationCount.Load = true;
			incident.LoadSpan.CurrentSlaMatrix.EffectiveSla.Name.Load = true;

			incident.LoadSpan.CurrentAcknowledgment.RouteDate.Load = true;

			// A fresh matrix is filled from the incident. The dirty-state checks further down
			// depend on these assignments having been made first.
			ServiceLevelAgreementMatrix matrix = new ServiceLevelAgreementMatrix();
			matrix.ModifiedDate = incident.ModifiedDate;
			// A MinValue creationDate means start from the incident's creation: both the stored
			// CreatedDate and the base for the level dates become incident.CreatedDate. Any other
			// value stays the base for level dates, while the stored CreatedDate takes
			// incident.ModifiedDate.
			if(creationDate == DateTime.MinValue)
			{
				matrix.CreatedDate = incident.CreatedDate;
				creationDate = incident.CreatedDate;
			}
			else
			{	
				matrix.CreatedDate = incident.ModifiedDate;
			}
			// Three bases are adjusted through the effective SLA. creationDate feeds the priority
			// and reassignment levels, incident.CreatedDate feeds the closure warning and closure,
			// and the acknowledgment route date feeds the acknowledgment deadline.
			DateTime adjustedCreationDate = ServiceLevelAgreementService.AdjustBlockedOrDisabledDate(incident.EffectiveSla, creationDate);
			DateTime adjustedIncCreationDate = ServiceLevelAgreementService.AdjustBlockedOrDisabledDate(incident.EffectiveSla, incident.CreatedDate);
			DateTime adjustedIncRouteDate = ServiceLevelAgreementService.AdjustBlockedOrDisabledDate(incident.EffectiveSla, incident.CurrentAcknowledgment.RouteDate);
			matrix.IncidentId = incident.Identifier;
			matrix.EffectiveSla = incident.EffectiveSla;
			matrix.GenerationMessage = generationMessage;
			// EscalationType starts at None. The switch below raises it to Closure, Priority or
			// Reassignment only when a level or a closure deadline actually applies.
			matrix.EscalationType = EscalationTypes.None;

			// Validation runs before the dirty check and before any date is computed, so a matrix
			// rejected here stops the method before anything is written.
			ServiceBase.ValidateEntity(matrix, "serviceLevelAgreementMatrix", false);
			
			// go home early if no work to do
			if(!matrix.LoadSpan.IsDirty) return matrix;
			
			// if the matrix has a different modified date we have a problem
			if(matrix.LoadSpan.ModifiedDate.State != LoadSpanState.Dirty)
				throw new ArgumentException("The field is required and must be assigned a value.", "serviceLevelAgreementMatrix.ModifiedDate");			
			
			// determine whether or not enerceny escalations need to be processed
			Boolean emergencyEscalations = false;
			// nextLevelDate and nextLevelEvent hold the earliest pending event found so far. None
			// with MinValue means nothing is scheduled yet, and several branches test for None to
			// decide whether they are the first to claim the slot.
			DateTime nextLevelDate = DateTime.MinValue;
			EscalationEvents nextLevelEvent = EscalationEvents.None;
			IncidentSLAHistory slaLogEntry;
			// sbReason collects the multi-line text for the incident SLA history entry. That entry
			// is written only after the matrix insert has run.
			System.Text.StringBuilder sbReason = new System.Text.StringBuilder();
			string reason = string.Empty;

            // reason describes what the previous matrix missed and is embedded in the history
            // text. reason2 names the previous SLA with its type and supplies the 'from' side of
            // 'SLA changed from X to Y'.
            string reason2 = string.Empty;
			// newSla and currentSla start as the same SLA name and get suffixes with different
			// casing in each branch. newSla ends up in GenerationMessage; currentSla is used in
			// the history text and changeLog.
			string newSla = incident.EffectiveSla.Name;
			string currentSla = incident.EffectiveSla.Name;
            string changeLog = string.Empty;
			// tempMinutes accumulates the thresholds of earlier levels the incident has not passed
			// yet. This lets each later level be offset from the same base date.
			int tempMinutes = 0;
			// Work out reason as to why the matrix is being generated
			matrix.EscalationType = EscalationTypes.None;
			
			// Worked example: a previous priority matrix with EscalationCount 2, SLA name Standard
			// and no ClosureActual gives reason '\r\n- 2 missed level(s) with Standard priority
			// SLA.' and reason2 'Standard priority SLA'. A set ClosureActual adds the
			// closure-limit sentence to reason.
			if (!incident.CurrentSlaMatrix.IsNew)
			{
                if (incident.CurrentSlaMatrix.EscalationType == EscalationTypes.Priority)
                {
                    if (incident.CurrentSlaMatrix.ClosureActual == DateTime.MinValue)
                    {
                        reason = string.Format("\r\n- {0} missed level(s) with {1} priority SLA.",incident.CurrentSlaMatrix.EscalationCount.ToString() , incident.CurrentSlaMatrix.EffectiveSla.Name);
                    }
                    else
                    {
                        reason = string.Format("\r\n- {0} missed level(s) with {1} priority SLA. Exceeded incident closure time limit.",incident.CurrentSlaMatrix.EscalationCount.ToString() , incident.CurrentSlaMatrix.EffectiveSla.Name);
                    }
                    reason2 = string.Format("{0} priority SLA", incident.CurrentSlaMatrix.EffectiveSla.Name);
                }
                else if (incident.CurrentSlaMatrix.EscalationType == EscalationTypes.Reassignment)
                {
                    // A reassignment matrix words its miss as a number of reassignments, using the
                    // same EscalationCount that counts missed levels for a priority matrix.
                    if (incident.CurrentSlaMatrix.ClosureActual == DateTime.MinValue)
                    {
                        reason = string.Format("\r\n- Incident reassigned {0} time(s) due to missed levels with {1} reassignment SLA.",incident.CurrentSlaMatrix.EscalationCount.ToString(), incident.CurrentSlaMatrix.EffectiveSla.Name);
                    }
                    else
                    {
                        reason = string.Format("\r\n- Incident reassigned {0} time(s) due to missed levels with {1} reassignment SLA. Exceeded incident closure time limit.", incident.CurrentSlaMatrix.EscalationCount.ToString(), incident.CurrentSlaMatrix.EffectiveSla.Name);
                    }
                    
                    reason2 = string.Format("{0} reassignment SLA", incident.CurrentSlaMatrix.EffectiveSla.Name);
                }
                else if (incident.CurrentSlaMatrix.EscalationType == EscalationTypes.Closure)
                {
                    // A closure matrix reports a miss only once its ClosureActual has been
                    // stamped; otherwise it contributes no reason line.
                    if (incident.CurrentSlaMatrix.ClosureActual == DateTime.MinValue)
                    {
                        reason = string.Empty;
                    }
                    else
                    {
                        reason = "\r\n- Exceeded incident closure time limit.";
                    }
                    
					reason2 = string.Format("{0} closure SLA", incident.CurrentSlaMatrix.EffectiveSla.Name);					
                }
                else if (incident.CurrentSlaMatrix.EscalationType == EscalationTypes.None)
                {
                    reason = string.Empty; 
                    // A non-escalating previous matrix adds nothing to reason and only names its
                    // SLA in reason2.
                    reason2 = string.Format("{0} non-escalation SLA", incident.CurrentSlaMatrix.EffectiveSla.Name);
                }
            }
            else
            {
                // With no stored previous matrix there is nothing to report, and reason2 carries
                // no SLA name.
                reason = string.Empty;
                reason2 = string.Format("non-escalation SLA");
            }

			// process new matrix depending on current type
			switch ((int)incident.EffectiveSla.EscalationType)
			{
				#region Non Escalation
				// Only None, Priority and Reassignment have cases here. An effective SLA of any
				// other escalation type leaves the matrix at None with no next event, and the
				// history text stays empty apart from the closing sentence added later.
				case EscalationTypes.None:
					
					matrix.EscalationType = EscalationTypes.None;

					// The acknowledgment deadline is scheduled only when the feature and the SLA
					// setting are both on, an acknowledgment record exists with a warning already
					// sent, and the incident is Open. It is checked first in this case, so it
					// takes the next-event slot before closure is considered.
					if (SysConfig.Incident.Features.AcknowledgementEnabled
						&& incident.EffectiveSla.AcknowledgmentExceededEnabled
						&& !incident.CurrentAcknowledgment.IsNew
						&& incident.CurrentAcknowledgment.LastWarningSentDate != DateTime.MinValue 
						&& incident.Status.Type == IncidentStatusTypes.Open)
					{
						// The deadline counts AcknowledgmentExceededThreshold minutes, as returned
						// by GetMinutesToEscalation, from the adjusted route date rather than from
						// the incident creation.
						matrix.AcknowledgmentExpected = adjustedIncRouteDate.AddMinutes(ServiceLevelAgreementService.GetMinutesToEscalation(adjustedIncRouteDate, incident.EffectiveSla, incident.EffectiveSla.AcknowledgmentExceededThreshold));
						nextLevelDate = matrix.AcknowledgmentExpected;
						nextLevelEvent = EscalationEvents.AcknowledgmentEscalation;
					}

                    // Closure tracking is skipped once the closure-exceeded notification has gone
                    // out, so a regenerated matrix does not schedule that notification again.
                    if (incident.EffectiveSla.ClosureExceededEnabled
                        && incident.SlaClosureNotificationStatus != IncidentClosureNotificationStatus.ClosureExceededNotificationSent)
					{
                        newSla = string.Format("{0} Closure SLA",newSla);
                        currentSla = string.Format("{0} closure SLA",currentSla);
                        // changeLog compares the effective SLA with the one on the current matrix.
                        // The same SLA yields 'SLA matrix updated'; a different one yields 'SLA
                        // changed from' reason2 'to' currentSla.
                        if (incident.EffectiveSla == incident.CurrentSlaMatrix.EffectiveSla)
                        {
                            changeLog = "SLA matrix updated";
                        }
                        else
                        {
                            changeLog = string.Format("SLA changed from {0} to {1}", reason2, currentSla);
                        }
                        // There are three wordings. The initial matrix appends the SLA to the
                        // given message. An opened or reopened incident gets 'SLA matrix created'.
                        // Any other regeneration gets 'SLA matrix updated' plus the previous
                        // matrix's reason, so 'due to incident priority change from Low to High'
                        // becomes 'SLA matrix updated due to incident priority change from Low to
                        // High'.
                        if (initialMatrix)
                        {
                            sbReason.AppendFormat("- {0} {1}.\r\n- Configured settings: {2}", matrix.GenerationMessage, currentSla,GetSlaSettings(incident));
                            matrix.GenerationMessage = string.Format("{0} {1}.", matrix.GenerationMessage, newSla);
                        }
                        else if(incident.EscalationEvent == EscalationEvents.IncidentReOpened || incident.EscalationEvent == EscalationEvents.IncidentOpened)
                        {
                            sbReason.AppendFormat("- Effective SLA: {0}\r\n- Configured settings: {1}", currentSla,GetSlaSettings(incident));
                            matrix.GenerationMessage = string.Format("SLA matrix created {0}", matrix.GenerationMessage);
                        }
                        else
                        {
                            sbReason.AppendFormat("- {0} {1}. {2}\r\n- Configured settings: {3}", changeLog, matrix.GenerationMessage,reason,GetSlaSettings(incident));
                            matrix.GenerationMessage = string.Format("SLA matrix updated {0}", matrix.GenerationMessage);
                        }
                        // Closure dates are computed only for an Open incident. Other statuses
                        // still get the history text but no closure deadline.
                        if (incident.Status.Type == IncidentStatusTypes.Open)
                        {
                            Boolean loadWarning = false;
                            matrix.EscalationType = EscalationTypes.Closure;
                            // The closure deadline counts from the adjusted incident creation
                            // date, not from creationDate, so a regenerated matrix keeps the
                            // incident's original closure limit.
                            matrix.ClosureExpected = adjustedIncCreationDate.AddMinutes(ServiceLevelAgreementService.GetMinutesToEscalation(adjustedIncCreationDate, incident.EffectiveSla, incident.EffectiveSla.ClosureExceededThreshold));
                            // loadWarning records that closure became the first scheduled event
                            // here. The warning block below then replaces it with warning plus
                            // closure, and the comparison block after it is skipped.
                            if (nextLevelEvent == EscalationEvents.None)
                            {
                                nextLevelDate = matrix.ClosureExpected;
                                nextLevelEvent = EscalationEvents.ClosureEscalation;
                                loadWarning = true;
                            }
                            if (incident.EffectiveSla.ClosureWarningEnabled
                                && incident.SlaClosureNotificationStatus != IncidentClosureNotificationStatus.ClosureWarningNotificationSent)
                            {
                                // The warning falls ClosureWarningInterval minutes before the
                                // closure threshold. For example, a threshold of 480 and an
                                // interval of 60 ask GetMinutesToEscalation for 420 minutes from
                                // the same base.
                                matrix.ClosureWarningExpected = adjustedIncCreationDate.AddMinutes(ServiceLevelAgreementService.GetMinutesToEscalation(adjustedIncCreationDate, incident.EffectiveSla, incident.EffectiveSla.ClosureExceededThreshold - incident.EffectiveSla.ClosureWarningInterval));
                                if (nextLevelEvent == EscalationEvents.ClosureEscalation)
                                {
                                    nextLevelDate = matrix.ClosureWarningExpected;
                                    nextLevelEvent = nextLevelEvent | EscalationEvents.Warning;
                                }
                            }
                            // When acknowledgment already holds the slot, closure wins only by
                            // being earlier. With acknowledgment due 10:00, closure warning 09:00
                            // and closure 11:00, the next event is Warning|ClosureEscalation at
                            // 09:00. With the warning at 10:30 and closure at 09:30, closure alone
                            // wins.
                            if (nextLevelEvent != EscalationEvents.None && !loadWarning)
                            {
                                if (matrix.ClosureWarningExpected != DateTime.MinValue
                                    && matrix.ClosureWarningExpected < nextLevelDate)
                                {
                                    nextLevelDate = matrix.ClosureWarningExpected;
                                    nextLevelEvent = EscalationEvents.Warning;
                                    nextLevelEvent = nextLevelEvent | EscalationEvents.ClosureEscalation;
                                }
                                else if (matrix.ClosureExpected < nextLevelDate)
                                {
                                    nextLevelDate = matrix.ClosureExpected;
                                    nextLevelEvent = EscalationEvents.ClosureEscalation;
                                }
                            }
                        }
                    }
                    else
                    {
                        // Without closure tracking the matrix stays a non-escalation matrix. Only
                        // the wording is built, and any acknowledgment deadline set above remains
                        // the next event.
                        currentSla = string.Format("{0} non-escalation SLA",currentSla);
                        newSla = string.Format("{0} Non-escalation SLA",newSla);
                        if (incident.EffectiveSla == incident.CurrentSlaMatrix.EffectiveSla)
                        {
                            changeLog = "SLA matrix updated";
                        }
                        else
                        {
                            changeLog = string.Format("SLA changed from {0} to {1}", reason2, currentSla);
                        }
                        if (initialMatrix)
                        {
                            sbReason.AppendFormat("- {0} {1}.\r\n- Configured settings: {2}", matrix.GenerationMessage,currentSla, GetSlaSettings(incident));
                            matrix.GenerationMessage = string.Format("{0} {1}", matrix.GenerationMessage, newSla);
                        }
                        else if (incident.EscalationEvent == EscalationEvents.IncidentReOpened || incident.EscalationEvent == EscalationEvents.IncidentOpened)
                        {
                            sbReason.AppendFormat("- Effective SLA: {0}\r\n- Configured settings: {1}", currentSla,  GetSlaSettings(incident));
                            matrix.GenerationMessage = string.Format("SLA matrix created {0}", matrix.GenerationMessage);
                        }
                        else
                        {
                            sbReason.AppendFormat("- {0} {1}.{2}\r\n- Configured settings: {3}", changeLog, matrix.GenerationMessage,reason,GetSlaSettings(incident));
                            matrix.GenerationMessage = string.Format("SLA matrix updated {0}", matrix.GenerationMessage);
                        }
                    }
					break;
				#endregion
					
				#region Priority Escalation
				case EscalationTypes.Priority:
					// The matrix is typed Priority up front. If the level matching the incident's
					// own priority is disabled, the checks below drop it back to None.
					matrix.EscalationType = EscalationTypes.Priority;

					// The check flags mark lower levels that count as passed. They start true for
					// every level below the incident's priority, so the chaining conditions below
					// can reach higher levels; a Low incident starts with all three false.
					Boolean lowCheck = false, mediumCheck = false, highCheck = false;
					
					switch ((int)incident.Priority)
					{
						case IncidentPriority.Medium:
							lowCheck = true;
							break;
						case IncidentPriority.High:
							lowCheck = true;
							mediumCheck = true;
							break;
						case IncidentPriority.Emergency:
							lowCheck = true;
							mediumCheck = true;
							highCheck = true;
							break;
					}

                    // The priority history text also records the incident's priority, so the
                    // stored entry shows which starting level applied.
                    currentSla = string.Format("{0} priority SLA", currentSla);
                    newSla = string.Format("{0} Priority SLA", newSla);
                    if (incident.EffectiveSla == incident.CurrentSlaMatrix.EffectiveSla)
                    {
                        changeLog = "SLA matrix updated";
                    }
                    else
                    {
                        changeLog = string.Format("SLA changed from {0} to {1}", reason2, currentSla);
                    }
                    if (initialMatrix)
                    {
                        sbReason.AppendFormat("- {0} {1}.\r\n- Configured settings: {2}\r\n- Priority: {3}.",matrix.GenerationMessage, currentSla, GetSlaSettings(incident), incident.Priority.ToString());
                        matrix.GenerationMessage = string.Format("{0} {1}", matrix.GenerationMessage, newSla);
                    }
                    else if (incident.EscalationEvent == EscalationEvents.IncidentReOpened || incident.EscalationEvent == EscalationEvents.IncidentOpened)
                    {
                        sbReason.AppendFormat("- Effective SLA: {0}\r\n- Configured settings: {1}\r\n- Priority: {2}.",currentSla,  GetSlaSettings(incident), incident.Priority.ToString());
                        matrix.GenerationMessage = string.Format("SLA matrix created {0}", matrix.GenerationMessage);
                    }
                    else
                    {
                        sbReason.AppendFormat("- {0} {1}.{2}\r\n- Configured settings: {3}\r\n- Priority: {4}.", changeLog, matrix.GenerationMessage,reason,GetSlaSettings(incident), incident.Priority.ToString());
                        matrix.GenerationMessage = string.Format("SLA matrix updated {0}", matrix.GenerationMessage);
                    }

					// Levels are scheduled only for an Open incident; the wording above is built
					// whatever the status.
					if (incident.Status.Type == IncidentStatusTypes.Open)
					{

						#region low priority level
						// The Low level applies only to a Low (or lower) incident whose SLA
						// enables it. It counts from adjustedCreationDate, and its warning, if
						// enabled, takes over the next-event slot with the Warning bit added.
						if(incident.EffectiveSla.LowPriorityIncrementEnabled && incident.Priority <= IncidentPriority.Low)
						{
							
								lowCheck = true;
								matrix.LowExpected = adjustedCreationDate.AddMinutes(ServiceLevelAgreementService.GetMinutesToEscalation(adjustedCreationDate, incident.EffectiveSla, incident.EffectiveSla.LowPriorityThreshold));
								if(nextLevelEvent == EscalationEvents.None)
								{
									nextLevelDate = matrix.LowExpected;
									nextLevelEvent = EscalationEvents.LowEscalation;
								}
								if(incident.EffectiveSla.LowPriorityWarningEnabled)
								{
									matrix.LowWarningExpected = adjustedCreationDate.AddMinutes(ServiceLevelAgreementService.GetMinutesToEscalation(adjustedCreationDate, incident.EffectiveSla, incident.EffectiveSla.LowPriorityThreshold - incident.EffectiveSla.LowPriorityWarningInterval));
									if(nextLevelEvent == EscalationEvents.LowEscalation)
									{
										nextLevelDate = matrix.LowWarningExpected;
										nextLevelEvent = nextLevelEvent | EscalationEvents.Warning;
									}
								}
							
						}
						else if(!incident.EffectiveSla.LowPriorityIncrementEnabled && incident.Priority == IncidentPriority.Low)
							matrix.EscalationType = EscalationTypes.None;
						#endregion

						#region medium priority level
						// Medium is reached either by chaining from a scheduled Low level or
						// directly when the incident itself is Medium. For a Low incident whose
						// Low level is disabled, lowCheck stays false, so Medium and every level
						// above it are not scheduled.
						if((lowCheck && incident.EffectiveSla.MediumPriorityIncrementEnabled && incident.Priority <= IncidentPriority.Medium) || (incident.EffectiveSla.MediumPriorityIncrementEnabled && incident.Priority == IncidentPriority.Medium))
						{
							
								mediumCheck = true;
								tempMinutes = 0;
								if(incident.Priority < IncidentPriority.Medium)
									tempMinutes += incident.EffectiveSla.LowPriorityThreshold;
								// Worked example: Low 60, Medium 120 and High 240 minutes on a Low
								// incident. Medium counts 60 + 120 = 180 minutes and High counts
								// 60 + 120 + 240 = 420, each passed to GetMinutesToEscalation from
								// adjustedCreationDate. A Medium incident skips the Low part and
								// counts Medium at 120.
								matrix.MediumExpected = adjustedCreationDate.AddMinutes(ServiceLevelAgreementService.GetMinutesToEscalation(adjustedCreationDate, incident.EffectiveSla, tempMinutes + incident.EffectiveSla.MediumPriorityThreshold));
								if(nextLevelEvent == EscalationEvents.None)
								{
									nextLevelDate = matrix.MediumExpected;
									nextLevelEvent = EscalationEvents.MediumEscalation;
								}
								if(incident.EffectiveSla.MediumPriorityWarningEnabled)
								{
									// The warning uses the same cumulative offset minus the
									// warning interval. With an interval of 30 in the example
									// above, the Medium warning counts 150 minutes.
									matrix.MediumWarningExpected = adjustedCreationDate.AddMinutes(ServiceLevelAgreementService.GetMinutesToEscalation(adjustedCreationDate, incident.EffectiveSla, tempMinutes + incident.EffectiveSla.MediumPriorityThreshold - incident.EffectiveSla.MediumPriorityWarningInterval));
									if(nextLevelEvent == EscalationEvents.MediumEscalation)
									{
										nextLevelDate = matrix.MediumWarningExpected;
										nextLevelEvent = nextLevelEvent | EscalationEvents.Warning;
									}
								}
							
						}
						else if(!incident.EffectiveSla.MediumPriorityIncrementEnabled && incident.Priority == IncidentPriority.Medium)
							matrix.EscalationType = EscalationTypes.None;
						#endregion

						#region high priority level
						// High needs both lower checks, or the incident itself being High. For a
						// High incident tempMinutes stays 0 because neither lower threshold is
						// added.
						if((lowCheck && mediumCheck && incident.EffectiveSla.HighPriorityIncrementEnabled && incident.Priority <= IncidentPriority.High) || (incident.EffectiveSla.HighPriorityIncrementEnabled && incident.Priority == IncidentPriority.High))
						{
							
								highCheck = true;
								tempMinutes = 0;
								if(incident.Priority < IncidentPriority.Medium)
									tempMinutes += incident.EffectiveSla.LowPriorityThreshold;
								if(incident.Priority < IncidentPriority.High)
									tempMinutes += incident.EffectiveSla.MediumPriorityThreshold;
								// A High incident counts only HighPriorityThreshold; a Medium
								// incident adds only the Medium threshold before it.
								matrix.HighExpected = adjustedCreationDate.AddMinutes(ServiceLevelAgreementService.GetMinutesToEscalation(adjustedCreationDate, incident.EffectiveSla, tempMinutes + incident.EffectiveSla.HighPriorityThreshold));
								if(nextLevelEvent == EscalationEvents.None)
								{
									nextLevelDate = matrix.HighExpected;
									nextLevelEvent = EscalationEvents.HighEscalation;
								}
								if(incident.EffectiveSla.HighPriorityWarningEnabled)
								{
									matrix.HighWarningExpected = adjustedCreationDate.AddMinutes(ServiceLevelAgreementService.GetMinutesToEscalation(adjustedCreationDate, incident.EffectiveSla, tempMinutes + incident.EffectiveSla.HighPriorityThreshold - incident.EffectiveSla.HighPriorityWarningInterval));
									if(nextLevelEvent == EscalationEvents.HighEscalation)
									{
										nextLevelDate = matrix.HighWarningExpected;
										nextLevelEvent = nextLevelEvent | EscalationEvents.Warning;
									}
								}
							
						}
						else if(!incident.EffectiveSla.HighPriorityIncrementEnabled && incident.Priority == IncidentPriority.High)
							matrix.EscalationType = EscalationTypes.None;
						#endregion

						#region emergency priority level
						// Emergency dates are not computed here. The flag defers them to
						// ServiceLevelAgreementMatrixEmergencyEntryService.Create, which runs only
						// after the matrix has been inserted.
						if((lowCheck && mediumCheck && highCheck
							&& incident.EffectiveSla.EmergencyPriorityIncrementEnabled && incident.Priority <= IncidentPriority.Emergency)
							|| (incident.EffectiveSla.EmergencyPriorityIncrementEnabled && incident.Priority == IncidentPriority.Emergency))
						{
							emergencyEscalations = true;
						}
						else if(!incident.EffectiveSla.EmergencyPriorityIncrementEnabled && incident.Priority == IncidentPriority.Emergency)
							matrix.EscalationType = EscalationTypes.None;
						#endregion

						// Unlike the non-escalation case, the acknowledgment deadline is computed
						// after the levels. It replaces the next event only when it is earlier,
						// and it then carries no Warning bit.
						if (SysConfig.Incident.Features.AcknowledgementEnabled
							&& incident.EffectiveSla.AcknowledgmentExceededEnabled)
						{
							if (!incident.CurrentAcknowledgment.IsNew
								&& incident.CurrentAcknowledgment.LastWarningSentDate != DateTime.MinValue 
								&& incident.Status.Type == IncidentStatusTypes.Open)
							{
								matrix.AcknowledgmentExpected = adjustedIncRouteDate.AddMinutes(ServiceLevelAgreementService.GetMinutesToEscalation(adjustedIncRouteDate, incident.EffectiveSla, incident.EffectiveSla.AcknowledgmentExceededThreshold));
								if(nextLevelEvent == EscalationEvents.None)
								{
									nextLevelDate = matrix.AcknowledgmentExpected;
									nextLevelEvent = EscalationEvents.AcknowledgmentEscalation;
								}
								else if(matrix.AcknowledgmentExpected < nextLevelDate)
								{
									nextLevelDate = matrix.AcknowledgmentExpected;
									nextLevelEvent = EscalationEvents.AcknowledgmentEscalation;
								}
							}
						}

                        // Closure can take over a matrix that no level claimed: EscalationType
                        // becomes Closure only if it is still None. Scheduling then follows the
                        // same loadWarning rules as the non-escalation case, with the earlier slot
                        // being a priority level or the acknowledgment deadline.
                        if (incident.EffectiveSla.ClosureExceededEnabled
                            && incident.SlaClosureNotificationStatus != IncidentClosureNotificationStatus.ClosureExceededNotificationSent)
						{
							Boolean loadWarning = false;
							if(matrix.EscalationType == EscalationTypes.None)
								matrix.EscalationType = EscalationTypes.Closure;
							matrix.ClosureExpected = adjustedIncCreationDate.AddMinutes(ServiceLevelAgreementService.GetMinutesToEscalation(adjustedIncCreationDate, incident.EffectiveSla, incident.EffectiveSla.ClosureExceededThreshold));
							if(nextLevelEvent == EscalationEvents.None)
							{
								nextLevelDate = matrix.ClosureExpected;
								nextLevelEvent = EscalationEvents.ClosureEscalation;
								loadWarning = true;
							}
							if (incident.EffectiveSla.ClosureWarningEnabled
                                && incident.SlaClosureNotificationStatus != IncidentClosureNotificationStatus.ClosureWarningNotificationSent)
							{
								matrix.ClosureWarningExpected = adjustedIncCreationDate.AddMinutes(ServiceLevelAgreementService.GetMinutesToEscalation(adjustedIncCreationDate, incident.EffectiveSla, incident.EffectiveSla.ClosureExceededThreshold - incident.EffectiveSla.ClosureWarningInterval));
								if(nextLevelEvent == EscalationEvents.ClosureEscalation)
								{
									nextLevelDate = matrix.ClosureWarningExpected;
									nextLevelEvent = nextLevelEvent | EscalationEvents.Warning;
								}
							}
							if(nextLevelEvent != EscalationEvents.None && !loadWarning)
							{
								if(matrix.ClosureWarningExpected != DateTime.MinValue && matrix.ClosureWarningExpected < nextLevelDate)
								{
									nextLevelDate = matrix.ClosureWarningExpected;
									nextLevelEvent = EscalationEvents.Warning;
									nextLevelEvent = nextLevelEvent | EscalationEvents.ClosureEscalation;
								}
								else if(matrix.ClosureExpected < nextLevelDate)
								{
									nextLevelDate = matrix.ClosureExpected;
									nextLevelEvent = EscalationEvents.ClosureEscalation;
								}
							}
						}
					}
					break;
				#endregion 

                #region Reassignment/Action
                case EscalationTypes.Reassignment:
                    // The reassignment wording includes the current assignee's display name.
                    // EscalationType stays None until at least one auto-route level applies.
                    newSla = string.Format("{0} Reassignment SLA", newSla);
                    currentSla = string.Format("{0} reassignment SLA",currentSla);
                    if (incident.EffectiveSla == incident.CurrentSlaMatrix.EffectiveSla)
                    {
                        changeLog = "SLA matrix updated";
                    }
                    else
                    {
                        changeLog = string.Format("SLA changed from {0} to {1}", reason2, currentSla);
                    }
                    if (initialMatrix)
                    {
                        sbReason.AppendFormat("- {0} {1}.\r\n- Configured settings: {2}\r\n- Assignee: {3}.", matrix.GenerationMessage,currentSla, GetSlaSettings(incident), incident.Assignee.DisplayName);
                        matrix.GenerationMessage = string.Format("{0} {1}", matrix.GenerationMessage, newSla);
                    }
                    else if (incident.EscalationEvent == EscalationEvents.IncidentReOpened || incident.EscalationEvent == EscalationEvents.IncidentOpened)
                    {
                        sbReason.AppendFormat("- Effective SLA: {0}\r\n- Configured settings: {1}\r\n- Assignee: {2}.",currentSla,  GetSlaSettings(incident), incident.Assignee.DisplayName);
                        matrix.GenerationMessage = string.Format("SLA matrix created {0}", matrix.GenerationMessage);
                    }
                    else
                    {
                        sbReason.AppendFormat("- {0} {1}.{2}\r\n- Configured settings: {3}\r\n- Assignee: {4}.", changeLog, matrix.GenerationMessage,reason,GetSlaSettings(incident), incident.Assignee.DisplayName);
                        matrix.GenerationMessage = string.Format("SLA matrix updated {0}", matrix.GenerationMessage);
                    }
					if (incident.Status.Type == IncidentStatusTypes.Open)
					{						
						
						#region first auto route
						// AutoRouteLevel counts the routes already performed. Level n is scheduled
						// only while AutoRouteLevel is below n, so passed levels are skipped and
						// their thresholds are not added again.
						if (incident.EffectiveSla.FirstAutoRouteEnabled
							&& incident.AutoRouteLevel < 1)
						{
							matrix.EscalationType = EscalationTypes.Reassignment;
							// Every route level counts from adjustedCreationDate, the same base
							// the priority levels use, not from the time of the last route.
							matrix.FirstAutoRouteExpected = adjustedCreationDate.AddMinutes(ServiceLevelAgreementService.GetMinutesToEscalation(adjustedCreationDate, incident.EffectiveSla, incident.EffectiveSla.FirstAutoRouteThreshold));
							if(nextLevelEvent == EscalationEvents.None)
							{
								nextLevelDate = matrix.FirstAutoRouteExpected;
								nextLevelEvent = EscalationEvents.FirstAutoRouteEscalation;
							}
							if(incident.EffectiveSla.FirstAutoRouteWarningEnabled)
							{
								matrix.FirstAutoRouteWarningExpected = adjustedCreationDate.AddMinutes(ServiceLevelAgreementService.GetMinutesToEscalation(adjustedCreationDate, incident.EffectiveSla, incident.EffectiveSla.FirstAutoRouteThreshold - incident.EffectiveSla.FirstAutoRouteWarningInterval));
								if(nextLevelEvent == EscalationEvents.FirstAutoRouteEscalation)
								{
									nextLevelDate = matrix.FirstAutoRouteWarningExpected;
									nextLevelEvent = nextLevelEvent | EscalationEvents.Warning;
								}
							}
						}
						#endregion

						#region second auto route
						if (incident.EffectiveSla.SecondAutoRouteEnabled
							&& incident.AutoRouteLevel < 2)
						{
							matrix.EscalationType = EscalationTypes.Reassignment;
							tempMinutes = 0;
							if(incident.AutoRouteLevel < 1)
								tempMinutes += incident.EffectiveSla.FirstAutoRouteThreshold;
							// Worked example: thresholds 30, 60, 90 and 120 minutes with
							// AutoRouteLevel 1. The first level is skipped, the second counts 60,
							// the third 60 + 90 = 150 and the fourth 90 + 60 + 120 = 270.
							matrix.SecondAutoRouteExpected = adjustedCreationDate.AddMinutes(ServiceLevelAgreementService.GetMinutesToEscalation(adjustedCreationDate, incident.EffectiveSla, tempMinutes + incident.EffectiveSla.SecondAutoRouteThreshold));
							if(nextLevelEvent == EscalationEvents.None)
							{
								nextLevelDate = matrix.SecondAutoRouteExpected;
								nextLevelEvent = EscalationEvents.SecondAutoRouteEscalation;
							}
							if (incident.EffectiveSla.SecondAutoRouteWarningEnabled)
							{
								matrix.SecondAutoRouteWarningExpected = adjustedCreationDate.AddMinutes(ServiceLevelAgreementService.GetMinutesToEscalation(adjustedCreationDate, incident.EffectiveSla, tempMinutes + incident.EffectiveSla.SecondAutoRouteThreshold - incident.EffectiveSla.SecondAutoRouteWarningInterval));
								if(nextLevelEvent == EscalationEvents.SecondAutoRouteEscalation)
								{
									nextLevelDate = matrix.SecondAutoRouteWarningExpected;
									nextLevelEvent = nextLevelEvent | EscalationEvents.Warning;
								}
							}
						}
						#endregion

						#region third auto route
						if (incident.EffectiveSla.ThirdAutoRouteEnabled
							&& incident.AutoRouteLevel < 3)
						{
							matrix.EscalationType = EscalationTypes.Reassignment;
							tempMinutes = 0;
							if(incident.AutoRouteLevel < 2)
								tempMinutes += incident.EffectiveSla.SecondAutoRouteThreshold;
							if(incident.AutoRouteLevel < 1)
								tempMinutes += incident.EffectiveSla.FirstAutoRouteThreshold;
							// With AutoRouteLevel 0 and the same thresholds, the third level
							// counts 30 + 60 + 90 = 180 and the fourth 300; each warning subtracts
							// its own interval from that total.
							matrix.ThirdAutoRouteExpected = adjustedCreationDate.AddMinutes(ServiceLevelAgreementService.GetMinutesToEscalation(adjustedCreationDate, incident.EffectiveSla, tempMinutes + incident.EffectiveSla.ThirdAutoRouteThreshold));
							if(nextLevelEvent == EscalationEvents.None)
							{
								nextLevelDate = matrix.ThirdAutoRouteExpected;
								nextLevelEvent = EscalationEvents.ThirdAutoRouteEscalation;
							}
							if (incident.EffectiveSla.ThirdAutoRouteWarningEnabled)
							{
								matrix.ThirdAutoRouteWarningExpected = adjustedCreationDate.AddMinutes(ServiceLevelAgreementService.GetMinutesToEscalation(adjustedCreationDate, incident.EffectiveSla, tempMinutes + incident.EffectiveSla.ThirdAutoRouteThreshold - incident.EffectiveSla.ThirdAutoRouteWarningInterval));
								if(nextLevelEvent == EscalationEvents.ThirdAutoRouteEscalation)
								{
									nextLevelDate = matrix.ThirdAutoRouteWarningExpected;
									nextLevelEvent = nextLevelEvent | EscalationEvents.Warning;
								}
							}
						}
						#endregion

						#region fourth auto route
						if (incident.EffectiveSla.FourthAutoRouteEnabled
							&& incident.AutoRouteLevel < 4)
						{
							matrix.EscalationType = EscalationTypes.Reassignment;
							tempMinutes = 0;
							if(incident.AutoRouteLevel < 3)
								tempMinutes += incident.EffectiveSla.ThirdAutoRouteThreshold;
							if(incident.AutoRouteLevel < 2)
								tempMinutes += incident.EffectiveSla.SecondAutoRouteThreshold;
							if(incident.AutoRouteLevel < 1)
								tempMinutes += incident.EffectiveSla.FirstAutoRouteThreshold;
							matrix.FourthAutoRouteExpected = adjustedCreationDate.AddMinutes(ServiceLevelAgreementService.GetMinutesToEscalation(adjustedCreationDate, incident.EffectiveSla, tempMinutes + incident.EffectiveSla.FourthAutoRouteThreshold));
							if(nextLevelEvent == EscalationEvents.None)
							{
								nextLevelDate = matrix.FourthAutoRouteExpected;
								nextLevelEvent = EscalationEvents.FourthAutoRouteEscalation;
							}
							if (incident.EffectiveSla.FourthAutoRouteWarningEnabled)
							{
								matrix.FourthAutoRouteWarningExpected = adjustedCreationDate.AddMinutes(ServiceLevelAgreementService.GetMinutesToEscalation(adjustedCreationDate, incident.EffectiveSla, tempMinutes + incident.EffectiveSla.FourthAutoRouteThreshold - incident.EffectiveSla.FourthAutoRouteWarningInterval));
								if(nextLevelEvent == EscalationEvents.FourthAutoRouteEscalation)
								{
									nextLevelDate = matrix.FourthAutoRouteWarningExpected;
									nextLevelEvent = nextLevelEvent | EscalationEvents.Warning;
								}
							}
						}
						#endregion

						// Same acknowledgment rule as the priority case: the deadline displaces
						// the current next event only when its date is earlier.
						if (SysConfig.Incident.Features.AcknowledgementEnabled
							&& incident.EffectiveSla.AcknowledgmentExceededEnabled)
						{
							if (!incident.CurrentAcknowledgment.IsNew
								&& incident.CurrentAcknowledgment.LastWarningSentDate != DateTime.MinValue 
								&& incident.Status.Type == IncidentStatusTypes.Open)
							{
								matrix.AcknowledgmentExpected = adjustedIncRouteDate.AddMinutes(ServiceLevelAgreementService.GetMinutesToEscalation(adjustedIncRouteDate, incident.EffectiveSla, incident.EffectiveSla.AcknowledgmentExceededThreshold));
								if(nextLevelEvent == EscalationEvents.None)
								{
									nextLevelDate = matrix.AcknowledgmentExpected;
									nextLevelEvent = EscalationEvents.AcknowledgmentEscalation;
								}
								else if(matrix.AcknowledgmentExpected < nextLevelDate)
								{
									nextLevelDate = matrix.AcknowledgmentExpected;
									nextLevelEvent = EscalationEvents.AcknowledgmentEscalation;
								}
							}
						}
						
                        // Closure scheduling mirrors the other two cases. When no route level
                        // remains, the matrix becomes a Closure matrix.
                        if (incident.EffectiveSla.ClosureExceededEnabled
                            && incident.SlaClosureNotificationStatus != IncidentClosureNotificationStatus.ClosureExceededNotificationSent)
						{
							Boolean loadWarning = false;
							if(matrix.EscalationType == EscalationTypes.None)
								matrix.EscalationType = EscalationTypes.Closure;
							matrix.ClosureExpected = adjustedIncCreationDate.AddMinutes(ServiceLevelAgreementService.GetMinutesToEscalation(adjustedIncCreationDate, incident.EffectiveSla, incident.EffectiveSla.ClosureExceededThreshold));
							if(nextLevelEvent == EscalationEvents.None)
							{
								nextLevelDate = matrix.ClosureExpected;
								nextLevelEvent = EscalationEvents.ClosureEscalation;
								loadWarning = true;
							}
							if (incident.EffectiveSla.ClosureWarningEnabled
                                && incident.SlaClosureNotificationStatus != IncidentClosureNotificationStatus.ClosureWarningNotificationSent)
							{
								matrix.ClosureWarningExpected = adjustedIncCreationDate.AddMinutes(ServiceLevelAgreementService.GetMinutesToEscalation(adjustedIncCreationDate, incident.EffectiveSla, incident.EffectiveSla.ClosureExceededThreshold - incident.EffectiveSla.ClosureWarningInterval));
								if(nextLevelEvent == EscalationEvents.ClosureEscalation)
								{
									nextLevelDate = matrix.ClosureWarningExpected;
									nextLevelEvent = nextLevelEvent | EscalationEvents.Warning;
								}
							}
							if(nextLevelEvent != EscalationEvents.None && !loadWarning)
							{
								if(matrix.ClosureWarningExpected != DateTime.MinValue && matrix.ClosureWarningExpected < nextLevelDate)
								{
									nextLevelDate = matrix.ClosureWarningExpected;
									nextLevelEvent = EscalationEvents.Warning;
									nextLevelEvent = nextLevelEvent | EscalationEvents.ClosureEscalation;
								}
								else if(matrix.ClosureExpected < nextLevelDate)
								{
									nextLevelDate = matrix.ClosureExpected;
									nextLevelEvent = EscalationEvents.ClosureEscalation;
								}
							}
						}
					}
					break;
				#endregion
			}

			// The chosen event and date are written even when they are still None and MinValue,
			// which is how a matrix with nothing scheduled is stored.
			matrix.NextEscalationDate = nextLevelDate;
			matrix.NextEscalationEvent = nextLevelEvent;
			// For Unassigned and Evaluation statuses no level, acknowledgment or closure date was
			// computed above, and the message states that escalation waits for an Open status.
			// Example: 'SLA matrix updated due to X' gains '. Incident status is' followed by the
			// label and the type.
			if (incident.Status.Type == IncidentStatusTypes.Unassigned)
			{
				matrix.GenerationMessage = string.Format("{0}. Incident status is {1} ({2}). Escalation will start when the status is changed to an Open status", matrix.GenerationMessage,incident.Status.Label, incident.Status.Type);
			}
			else if (incident.Status.Type == IncidentStatusTypes.Evaluation)
			{
				matrix.GenerationMessage = string.Format("{0}. Incident status is {1} ({2}). Escalation will resume when the status is changed to an Open status", matrix.GenerationMessage,incident.Status.Label, incident.Status.Type);			
			}

			// The insert requires NextEscalationDate to have been assigned; this check throws
			// ArgumentException when its state is not Dirty.
			if(matrix.LoadSpan.NextEscalationDate.State != LoadSpanState.Dirty)
				throw new ArgumentException("The field is required and must be assigned a value.", "serviceLevelAgreementMatrix.NextEscalationDate");
			
			// The matrix is inserted before the history entry and before any emergency entry; the
			// emergency creation below receives this inserted matrix.
			using (ServiceLevelAgreementMatrixProvider provider = new ServiceLevelAgreementMatrixProvider())
			{
				provider.Insert(matrix);
			}

            // The history entry is stamped with the incident's modified date and number, not with
            // the matrix dates.
            slaLogEntry = new IncidentSLAHistory();
            slaLogEntry.CreatedDate = incident.ModifiedDate;
            slaLogEntry.IncidentNumber = incident.Number;
            // The entry gets a default SupportRepresentative as owner for the initial matrix of an
            // e-mail or web incident, and whenever there is no current HTTP context. Otherwise the
            // modifier is looked up, and any exception from that lookup falls back to the default
            // representative.
            if(((incident.Source == IncidentSource.EmailRead
                || incident.Source == IncidentSource.EmailDiscarded
                || incident.Source == IncidentSource.Web)
                && initialMatrix)
                || System.Web.HttpContext.Current == null)
	        {
				slaLogEntry.Owner = new SupportRepresentative();				
	        }
	        else
	        {
				try
				{
					slaLogEntry.Owner = new SupportRepresentative(incident.ModifiedBy.Identifier);
				}
				catch
				{
					slaLogEntry.Owner = new SupportRepresentative();
				}
	        }
            // The closing sentence depends on the final EscalationType, so a non-escalation matrix
            // that schedules only an acknowledgment deadline still gets it.
            if(matrix.EscalationType == EscalationTypes.None)
            {
                sbReason.Append("\r\n- No escalations will occur.");
            }
            slaLogEntry.Entry = sbReason.ToString();
            using (IncidentSLAHistoryProvider provider = new IncidentSLAHistoryProvider())
            {
                provider.Insert(slaLogEntry);
            }
			
			// Emergency entries are created only for an Open incident whose Priority case set
			// emergencyEscalations. Create may return null, and the inserted matrix is then left
			// as stored.
			if(incident.Status.Type == IncidentStatusTypes.Open)
			{
				if(emergencyEscalations)
				{
					ServiceLevelAgreementMatrixEmergencyEntry emergencyEntry = ServiceLevelAgreementMatrixEmergencyEntryService.Create(incident, matrix, adjustedCreationDate);
					if(emergencyEntry != null)
					{
						// The emergency warning, if enabled, replaces the next event when nothing
						// is scheduled or when it is earlier. Otherwise the emergency deadline is
						// considered under the same rule, provided it is set. Example: a next
						// event of Medium at 14:00 and an emergency warning at 13:00 give
						// EmergencyEscalation|Warning at 13:00.
						if(incident.EffectiveSla.EmergencyPriorityWarningEnabled
							&& ((matrix.NextEscalationEvent == EscalationEvents.None)
							|| (emergencyEntry.EmergencyWarningExpected < matrix.NextEscalationDate)))
						{
							matrix.NextEscalationDate = emergencyEntry.EmergencyWarningExpected;
							matrix.NextEscalationEvent = EscalationEvents.EmergencyEscalation;
							matrix.NextEscalationEvent = matrix.NextEscalationEvent | EscalationEvents.Warning;
						}
						else if(emergencyEntry.EmergencyExpected != DateTime.MinValue)
						{
							if((matrix.NextEscalationEvent == EscalationEvents.None)
								|| (emergencyEntry.EmergencyExpected < matrix.NextEscalationDate))
							{
								matrix.NextEscalationDate = emergencyEntry.EmergencyExpected;
								matrix.NextEscalationEvent = EscalationEvents.EmergencyEscalation;
							}
						}
						// The second write of this matrix happens only when it escalates; a matrix
						// left at None is not updated here.
						if(matrix.EscalationType != EscalationTypes.None)
						{
							using (ServiceLevelAgreementMatrixProvider provider = new ServiceLevelAgreementMatrixProvider())
							{
								provider.Update(matrix);
							}
						}
					}
				}
			}
			// This runs last, after every insert and update of this matrix in the method.
			ServiceBase.UpdateDirtyLoadSpanStatuses(matrix.LoadSpan);

			return matrix;
		}

		/// <summary>
		/// Builds the 'Configured settings' text for the history entry from the effective SLA. Each
		/// enabled level contributes its warning interval and threshold, converted from minutes to
		/// hours and rounded to two decimals (90 minutes shows as 1.5 hrs). Acknowledgment and
		/// closure settings follow.
		/// </summary>
		private static string GetSlaSettings(Incident incident)
		{
            System.Text.StringBuilder sbSettings = new System.Text.StringBuilder();
            // Only Reassignment and Priority list level settings. A Closure SLA, or one of any
            // type without a case, goes straight to the acknowledgment and closure parts.
            switch ((int)incident.EffectiveSla.EscalationType)
			{
				#region Reassignment
				case EscalationTypes.Reassignment:
					if (incident.EffectiveSla.FirstAutoRouteEnabled)
					{
						if (incident.EffectiveSla.FirstAutoRouteWarningEnabled)
						{
                            // A warning is listed only inside an enabled level, so a warning
                            // setting on a disabled level never appears.
                            sbSettings.AppendFormat("Reassignment 1 Warning - {0} hrs, ", Math.Round(incident.EffectiveSla.FirstAutoRouteWarningInterval / 60.0,2));
						}
                        sbSettings.AppendFormat("Reassignment 1 - {0} hrs, ", Math.Round(incident.EffectiveSla.FirstAutoRouteThreshold / 60.0, 2));
					}
					if (incident.EffectiveSla.SecondAutoRouteEnabled)
					{
						if (incident.EffectiveSla.SecondAutoRouteWarningEnabled)
						{
                            sbSettings.AppendFormat("Reassignment 2 Warning - {0} hrs, ", Math.Round(incident.EffectiveSla.SecondAutoRouteWarningInterval / 60.0, 2));
						}
                        sbSettings.AppendFormat("Reassignment 2 - {0} hrs, ", Math.Round(incident.EffectiveSla.SecondAutoRouteThreshold / 60.0, 2));
					}
					if (incident.EffectiveSla.ThirdAutoRouteEnabled)
					{
						if (incident.EffectiveSla.ThirdAutoRouteWarningEnabled)
						{
                            sbSettings.AppendFormat("Reassignment 3 Warning - {0} hrs, ", Math.Round(incident.EffectiveSla.ThirdAutoRouteWarningInterval / 60.0, 2));
						}
                        sbSettings.AppendFormat("Reassignment 3 - {0} hrs, ", Math.Round(incident.EffectiveSla.ThirdAutoRouteThreshold / 60.0, 2));
					}
					if (incident.EffectiveSla.FourthAutoRouteEnabled)
					{
						if (incident.EffectiveSla.FourthAutoRouteWarningEnabled)
						{
                            sbSettings.AppendFormat("Reassignment 4 Warning - {0} hrs, ", Math.Round(incident.EffectiveSla.FourthAutoRouteWarningInterval / 60.0, 2));
						}
                        sbSettings.AppendFormat("Reassignment 4 - {0} hrs, ", Math.Round(incident.EffectiveSla.FourthAutoRouteThreshold / 60.0, 2));
					}
					break;
				#endregion

				#region Priority
				case EscalationTypes.Priority:
					if (incident.EffectiveSla.LowPriorityIncrementEnabled)
					{
						if (incident.EffectiveSla.LowPriorityWarningEnabled)
						{
                            sbSettings.AppendFormat("Low Warning - {0} hrs, ", Math.Round(incident.EffectiveSla.LowPriorityWarningInterval / 60.0, 2));
						}
                        // Priority levels are listed from Low upward, whatever the incident's own
                        // priority.
                        sbSettings.AppendFormat("Low - {0} hrs, ", Math.Round(incident.EffectiveSla.LowPriorityThreshold / 60.0, 2));
					}
					if (incident.EffectiveSla.MediumPriorityIncrementEnabled)
					{
						if (incident.EffectiveSla.MediumPriorityWarningEnabled)
						{
                            sbSettings.AppendFormat("Medium Warning - {0} hrs, ", Math.Round(incident.EffectiveSla.MediumPriorityWarningInterval / 60.0, 2));
						}
                        sbSettings.AppendFormat("Medium - {0} hrs, ", Math.Round(incident.EffectiveSla.MediumPriorityThreshold / 60.0, 2));
					}
					if (incident.EffectiveSla.HighPriorityIncrementEnabled)
					{
						if (incident.EffectiveSla.HighPriorityWarningEnabled)
						{
                            sbSettings.AppendFormat("High Warning - {0} hrs, ", Math.Round(incident.EffectiveSla.HighPriorityWarningInterval / 60.0, 2));
						}
                        sbSettings.AppendFormat("High - {0} hrs, ", Math.Round(incident.EffectiveSla.HighPriorityThreshold / 60.0, 2));
					}
					if (incident.EffectiveSla.EmergencyPriorityIncrementEnabled)
					{
						if (incident.EffectiveSla.EmergencyPriorityWarningEnabled)
						{
                            sbSettings.AppendFormat("Emergency Warning - {0} hrs, ", Math.Round(incident.EffectiveSla.EmergencyPriorityWarningInterval / 60.0, 2));
						}
                        sbSettings.AppendFormat("Emergency - {0} hrs, ", Math.Round(incident.EffectiveSla.EmergencyPriorityThreshold / 60.0, 2));
						// The maximum number of emergency occurrences is printed as a plain count,
						// not converted to hours.
						sbSettings.AppendFormat("Emergency Occurrences - {0} max, ", incident.EffectiveSla.EmergencyPriorityMaxEscalaions);
					}
					break;
				#endregion

				#region Closure
				case EscalationTypes.Closure:
					//Nothing to do here.
					break;
				#endregion
			}
			// Acknowledgment settings appear only when both the system feature and the SLA setting
			// are on, the same pair of conditions that gates the acknowledgment deadline.
			if (SysConfig.Incident.Features.AcknowledgementEnabled && incident.EffectiveSla.AcknowledgmentExceededEnabled) 		
			{
				if (incident.EffectiveSla.AcknowledgmentWarningEnabled)
				{
					sbSettings.AppendFormat("Acknowledgment Warning - every {0} hrs, ", Math.Round(incident.EffectiveSla.AcknowledgmentWarningInterval / 60.0, 2));
				}
				sbSettings.AppendFormat("Acknowledgment - {0} hrs, ", Math.Round(incident.EffectiveSla.AcknowledgmentExceededThreshold / 60.0, 2));
			}
			if (incident.EffectiveSla.ClosureExceededEnabled)
			{
				if (incident.EffectiveSla.ClosureWarningEnabled)
				{
                    sbSettings.AppendFormat("Closure Warning - {0} hrs, ", Math.Round(incident.EffectiveSla.ClosureWarningInterval / 60.0, 2));
				}
                // The closure part ends with ',' and no trailing space, unlike the others; the
                // trim below removes the last comma either way.
                sbSettings.AppendFormat("Closure - {0} hrs,", Math.Round(incident.EffectiveSla.ClosureExceededThreshold / 60.0, 2));
			}
            string settings = sbSettings.ToString();
            // Trims the trailing separator and ends the text with a period: 'Low - 1.5 hrs,
            // Closure - 8 hrs,' becomes 'Low - 1.5 hrs, Closure - 8 hrs.'. With nothing enabled
            // the text is 'None.'.
            if (settings.Contains(","))
            {
                settings = settings.Substring(0, settings.LastIndexOf(",")) + ".";
            }
            else if (settings == string.Empty)
            {
                settings = "None.";
            }
            return settings;
		}
        #endregion

		#region Save(incident, currentIncident) Imported from the old SLA class
		/// <summary>
		/// Save SLA for the incident
		/// </summary>
		/// <param name="incident">Incident plain with updated properties ready for saving</param>
		/// <param name="currentIncident">Current marged incident from the data base</param>
		/// <returns>A new <see cref="ServiceLevelAgreementMatrix"/> entity instance</returns>
		public static ServiceLevelAgreementMatrix Save(Incident incident, Incident currentIncident)
		{
			// Marks the incident properties read by the event checks, the SLA sources compared
			// with EffectiveSla, and the display fields used in messages. currentIncident gets the
			// fields that supply the 'from' side of those messages.
			incident.LoadSpan.EscalationEvent.Load = true;
			incident.LoadSpan.ChangeMessage.Load = true;
			incident.LoadSpan.LastEscalationDate.Load = true;
			incident.LoadSpan.ModifiedDate.Load = true;
			incident.LoadSpan.Number.Load = true;
			incident.LoadSpan.Source.Load = true;
			incident.LoadSpan.ClosedDate.Load = true;
			incident.LoadSpan.Template.ServiceLevelAgreement.Load = true;
			incident.LoadSpan.Template.Name.Load = true;
			incident.LoadSpan.CurrentSlaMatrix.EffectiveSla.Load = true;
			incident.LoadSpan.Template.AutoClose.Load = true;
			incident.LoadSpan.EffectiveSla.Load = true;
			incident.LoadSpan.Company.ServiceLevelAgreement.Load = true;
			incident.LoadSpan.Customer.Company.DisplayName.Load = true;
			incident.LoadSpan.Category.ServiceLevelAgreement.Load = true;
			incident.LoadSpan.Priority.Load = true;
			incident.LoadSpan.Status.Label.Load = true;
			incident.LoadSpan.Status.Type.Load = true;
			incident.LoadSpan.Assignee.DisplayName.Load = true;

			currentIncident.LoadSpan.ClosedDate.Load = true;
			currentIncident.LoadSpan.CurrentSlaMatrix.EffectiveSla.Load = true;
			currentIncident.LoadSpan.Category.Entry.Load = true;
			currentIncident.LoadSpan.CurrentAcknowledgment.RouteDate.Load = true;
			currentIncident.LoadSpan.Assignee.DisplayName.Load = true;
			currentIncident.LoadSpan.Customer.DisplayName.Load = true;
			currentIncident.LoadSpan.Customer.Company.DisplayName.Load = true;
			currentIncident.LoadSpan.Status.Type.Load = true;
			currentIncident.LoadSpan.Status.Label.Load = true;
			currentIncident.LoadSpan.Priority.Load = true;

			// Defaults to the incident's current matrix. It is returned unchanged when no branch
			// applies or when a branch only updates that matrix in place.
			ServiceLevelAgreementMatrix resultMatrix = incident.CurrentSlaMatrix;

			//Incident closed
			if (incident.EscalationEvent == EscalationEvents.IncidentClosed)
			{
				// closure matrix
				if(incident.ChangeMessage == "true")
				{
					// A ChangeMessage of 'true' marks a closure that came with a template SLA
					// change. The current matrix is closed with the template reason, a new matrix
					// is created from LastEscalationDate, and that new matrix is closed at once as
					// an incident closure.
					Close(incident.CurrentSlaMatrix, "Incident template application resulting in SLA change", incident.ModifiedDate, incident.Number, incident.Source, incident);
					resultMatrix = Save(incident, string.Format("due to incident template application"), incident.LastEscalationDate);
					// The second close is stamped 0.01 seconds after the first, which gives the
					// two closes distinct, ordered modified dates. Passing
					// currentIncident.ClosedDate limits the closure summary to matrices created
					// after that date.
					Close(resultMatrix, "none", incident.ModifiedDate.AddSeconds(0.01), incident.Number, incident.Source, incident, currentIncident.ClosedDate, true);
					
				}
				else
				{
					// A plain closure: the current matrix is closed as an incident closure. The
					// history summary covers matrices created after the stored ClosedDate, or all
					// of them when that date is MinValue.
					Close(incident.CurrentSlaMatrix, incident.ChangeMessage, incident.ModifiedDate, incident.Number, incident.Source, incident, currentIncident.ClosedDate, true);
				}

				// After any closure the incident is detached from the closed matrix. The return
				// value is still the original current matrix or, in the template case, the new
				// one.
				incident.CurrentSlaMatrix = new ServiceLevelAgreementMatrix();
			}
			else if(incident.EscalationEvent == EscalationEvents.DefaultSlaConfiguration)
			{
				//Default SLA Configuration
				String reason = string.Empty;
				String reason2 = string.Empty;
				// ChangeMessage again doubles as a flag: 'true' marks a default SLA change, and
				// anything else an SLA definition change.
				if(incident.ChangeMessage == "true")
				{
					reason = "Default SLA change resulting in SLA change";
					reason2 = "due to Default SLA change";
				}
				else
				{
					reason = "SLA definition change resulting in SLA change";
					reason2 = "due to SLA definition change";
				}

				// Each configuration-change branch follows the same order: Close the current
				// matrix with a reason, then Save a new one from LastEscalationDate. Close returns
				// early for a matrix that is still new, so an incident without a stored matrix
				// just gets the new one.
				Close(incident.CurrentSlaMatrix, reason, incident.ModifiedDate, incident.Number, incident.Source, incident);
				resultMatrix = Save(incident, reason2, incident.LastEscalationDate);
			}
			else if(incident.EscalationEvent == EscalationEvents.CustomerSlaConfiguration)
			{
				//Customer SLA Configuration
				Close(incident.CurrentSlaMatrix, "Customer's custom SLA change resulting in SLA change", incident.ModifiedDate, incident.Number, incident.Source, incident);
				resultMatrix = Save(incident, string.Format("due to customer's custom SLA change"), incident.LastEscalationDate);
			}
			else if (incident.EscalationEvent == EscalationEvents.CompanySlaConfiguration)
			{
				//Company SLA COnfiguration
				Close(incident.CurrentSlaMatrix, "Company's custom SLA change resulting in SLA change", incident.ModifiedDate, incident.Number, incident.Source, incident);
				resultMatrix = Save(incident, string.Format("due to company's custom SLA change"), incident.LastEscalationDate);
			}
			else if (incident.EscalationEvent == EscalationEvents.CategorySlaConfiguration)
			{
				//Category SLA Configuration
				Close(incident.CurrentSlaMatrix, "Category's custom SLA change resulting in SLA change", incident.ModifiedDate, incident.Number, incident.Source, incident);
				resultMatrix = Save(incident, string.Format("due to category's custom SLA change"), incident.LastEscalationDate);
			}
			else if(incident.EscalationEvent == EscalationEvents.CompanyUpdated)
			{
				//Customer's company Configuration
				Close(incident.CurrentSlaMatrix, "Customer's company change resulting in SLA change", incident.ModifiedDate, incident.Number, incident.Source, incident);
				resultMatrix = Save(incident, string.Format("due to customer's company change"), incident.LastEscalationDate);
			}
			else if (incident.EscalationEvent == EscalationEvents.TemplateSlaConfiguration)
			{
				//template SLA Configuration
				Close(incident.CurrentSlaMatrix, "Template's custom SLA change resulting in SLA change", incident.ModifiedDate, incident.Number, incident.Source, incident);				
				resultMatrix = Save(incident, string.Format("due to template's custom SLA change"), incident.LastEscalationDate);
			}
			else if (incident.EscalationEvent == EscalationEvents.SLAWinnerSettingChanged)
			{
				//SLA winner configuration
				Close(incident.CurrentSlaMatrix, "SLA winner configuration option change resulting in SLA change", incident.ModifiedDate, incident.Number, incident.Source, incident);
				string newSetting = "";
				// The message records which SLA wins when both customer and category thresholds
				// apply, read from the system configuration at save time.
				if (SysConfig.Incident.Features.CustomerSLASettingsWin)
					newSetting = "customer";
				else
					newSetting = "category";

				resultMatrix = Save(incident, string.Format("due to SLA winner configuration option change: winner if both customer and category SLA thresholds are being used is now {0}", newSetting), incident.LastEscalationDate);
			}
			//REOPEN AND UPGRADE
			else if (incident.EscalationEvent == EscalationEvents.IncidentOpened || incident.EscalationEvent == EscalationEvents.IncidentReOpened)
			{
				// Opening and reopening create a new matrix without closing the current one first.
				String reason2;
				if (incident.EscalationEvent == EscalationEvents.IncidentReOpened)
				{
					reason2 = string.Format("due to incident being reopened");
				}
				else
				{
					reason2 = string.Format("due to iSupport upgrade");
				}

				resultMatrix = Save(incident, reason2, incident.LastEscalationDate);
			}
			//Template Updated
			else if (incident.LoadSpan.Template.State == LoadSpanState.Dirty)
			{
				// A template change regenerates only when the effective SLA now comes from the
				// template, or from the template's category, and differs from the current matrix's
				// SLA. An auto-closing template closes the matrix but creates no new one.
				if (incident.Template.ServiceLevelAgreement == incident.EffectiveSla
					&& incident.EffectiveSla != incident.CurrentSlaMatrix.EffectiveSla)
				{
					Close(incident.CurrentSlaMatrix, "Incident template application resulting in SLA change", incident.ModifiedDate, incident.Number, incident.Source, incident);
					if (!incident.Template.AutoClose)
						resultMatrix = Save(incident, string.Format("due to application of {0} incident template", incident.Template.Name), incident.LastEscalationDate);
				}
				else if (incident.Template.Category.ServiceLevelAgreement == incident.EffectiveSla
					&& incident.EffectiveSla != incident.CurrentSlaMatrix.EffectiveSla)
				{
					Close(incident.CurrentSlaMatrix, "Incident template application resulting in SLA change", incident.ModifiedDate, incident.Number, incident.Source, incident);
					if (!incident.Template.AutoClose)
						resultMatrix = Save(incident, string.Format("due to application of {0} incident template", incident.Template.Name), incident.LastEscalationDate);
				}
			}
			//Category Updated
			else
			{
				// A category change regenerates only when the effective SLA is the category's SLA,
				// or the category has none, and it differs from the SLA on currentIncident's
				// matrix. That path returns at once, so the event checks below do not also run.
				if (incident.LoadSpan.Category.State == LoadSpanState.Dirty)
				{
					if ((incident.EffectiveSla == incident.Category.ServiceLevelAgreement) || incident.Category.ServiceLevelAgreement.IsNew)
					{
						if (incident.EffectiveSla != currentIncident.CurrentSlaMatrix.EffectiveSla)
						{
							Close(incident.CurrentSlaMatrix, "Category change resulting in SLA change", incident.ModifiedDate, incident.Number, incident.Source, incident);
							string oldCategoryEntry = string.Empty;
							// A new category, meaning none was set, is shown as 'uncategorized' in
							// the message.
							if (currentIncident.Category.IsNew)
								oldCategoryEntry = "uncategorized";
							else
								oldCategoryEntry = currentIncident.Category.Entry;
							string newCategoryEntry = incident.Category.Entry;
							resultMatrix = Save(incident, string.Format("due to category change from {0} to {1}", oldCategoryEntry, newCategoryEntry), incident.LastEscalationDate);
							return resultMatrix;
						}
					}
				}
				//Ticket Acknowledgement Disabled
				if (incident.EscalationEvent == EscalationEvents.AcknowledgementDisabled)
				{
					// Disabling acknowledgment closes and regenerates the matrix rather than
					// updating it in place.
					Close(incident.CurrentSlaMatrix, "Ticket Acknowledgment disabled", incident.ModifiedDate, incident.Number, incident.Source, incident);
					resultMatrix = Save(incident, string.Format("due to the disabling of ticket acknowledgment"), incident.LastEscalationDate);
				}
				else if (incident.EscalationEvent != EscalationEvents.None)
				{
					// Any other escalation event has fired on the existing matrix and advances it
					// in place through Update. The incident's current matrix serves both as the
					// row to write and as the source of expected dates, and no new matrix is
					// created.
					if (!incident.CurrentSlaMatrix.IsNew)
						Update(incident.CurrentSlaMatrix, incident.EscalationEvent, incident.ModifiedDate, incident.CurrentSlaMatrix, incident);
				}
				else if (SysConfig.Incident.Features.AcknowledgementEnabled
					&& incident.LoadSpan.CurrentAcknowledgment.State == LoadSpanState.Dirty
					&& currentIncident.Assignee != incident.Assignee)
				{
					// A reroute to a different assignee with a new acknowledgment route date
					// regenerates from ModifiedDate rather than LastEscalationDate, so the new
					// reassignment and priority levels count from the reroute.
					if (incident.CurrentAcknowledgment.RouteDate != currentIncident.CurrentAcknowledgment.RouteDate)
					{
						Close(incident.CurrentSlaMatrix, "Incident routed", incident.ModifiedDate, incident.Number, incident.Source, incident);
						resultMatrix = Save(incident, string.Format("due to incident route from {0} to {1}", currentIncident.Assignee.DisplayName, incident.Assignee.DisplayName), incident.ModifiedDate);
					}
				}
				else if (incident.LoadSpan.Customer.State == LoadSpanState.Dirty
					&& incident.EffectiveSla != currentIncident.CurrentSlaMatrix.EffectiveSla)
				{
					//Customer Updated
					if (incident.EffectiveSla == incident.Customer.ServiceLevelAgreement)
					{
						// When the customer changed and the SLA differs, the source of the new
						// effective SLA picks the wording: the customer's own SLA, the company's
						// SLA, the category SLA when customer settings win, or the system default.
						// If none of them matches, nothing is regenerated.
						Close(incident.CurrentSlaMatrix, "Customer change resulting in SLA change", incident.ModifiedDate, incident.Number, incident.Source, incident);
						resultMatrix = Save(incident, string.Format("due to customer change from {0} to {1}", currentIncident.Customer.DisplayName, incident.Customer.DisplayName), incident.LastEscalationDate);
					}
					//Customer's company updated
					else if (incident.EffectiveSla == incident.Company.ServiceLevelAgreement)
					{
						Close(incident.CurrentSlaMatrix, "Company change resulting in SLA change", incident.ModifiedDate, incident.Number, incident.Source, incident);
						string oldCompanyName = string.Empty;
						// An empty company display name on the previous customer is shown as 'no
						// company'.
						if (currentIncident.Customer.Company.DisplayName == string.Empty)
						{
							oldCompanyName = "no company";
						}
						else
						{
							oldCompanyName = currentIncident.Customer.Company.DisplayName;
						}
						resultMatrix = Save(incident, string.Format("due to company change from {0} to {1}", oldCompanyName, incident.Customer.Company.DisplayName), incident.LastEscalationDate);
					}
					else if (SysConfig.Incident.Features.CustomerSLASettingsWin
						&& incident.EffectiveSla == incident.Category.ServiceLevelAgreement) 	// remove possibility of duplicates
					{
						Close(incident.CurrentSlaMatrix, "Customer change resulting in SLA change", incident.ModifiedDate, incident.Number, incident.Source, incident);
						resultMatrix = Save(incident, string.Format("due to customer change from {0} to {1}", currentIncident.Customer.DisplayName, incident.Customer.DisplayName), incident.LastEscalationDate);
					}
					//Default SLA
					else if (incident.EffectiveSla == SysConfig.Incident.Features.DefaultSla)
					{
						Close(incident.CurrentSlaMatrix, "Customer change resulting in SLA change", incident.ModifiedDate, incident.Number, incident.Source, incident);
						resultMatrix = Save(incident, string.Format("due to customer change from {0} to {1}", currentIncident.Customer.DisplayName, incident.Customer.DisplayName), incident.LastEscalationDate);
					}
				}
				else
				{
					// Only a move into or out of Unassigned or Evaluation regenerates, and it then
					// returns at once. Example: Open to Evaluation regenerates; a change between
					// two statuses of neither type falls through to the priority check.
					if (incident.LoadSpan.Status.State == LoadSpanState.Dirty)
					{

						if ((incident.Status.Type == IncidentStatusTypes.Unassigned && currentIncident.Status.Type != IncidentStatusTypes.Unassigned)
							|| (incident.Status.Type == IncidentStatusTypes.Evaluation && currentIncident.Status.Type != IncidentStatusTypes.Evaluation)
							|| (incident.Status.Type != IncidentStatusTypes.Unassigned && currentIncident.Status.Type == IncidentStatusTypes.Unassigned)
							|| (incident.Status.Type != IncidentStatusTypes.Evaluation && currentIncident.Status.Type == IncidentStatusTypes.Evaluation))
						{
							Close(incident.CurrentSlaMatrix, string.Format("Status change from {0} ({1}) to {2} ({3})", currentIncident.Status.Label, currentIncident.Status.Type.ToString(), incident.Status.Label, incident.Status.Type.ToString()), incident.ModifiedDate, incident.Number, incident.Source, incident);
							resultMatrix = Save(incident, string.Format("due to incident status change from {0} ({1}) to {2} ({3})", currentIncident.Status.Label, currentIncident.Status.Type.ToString(), incident.Status.Label, incident.Status.Type.ToString()), incident.LastEscalationDate);
							return resultMatrix;
						}
					}
					// A priority change regenerates only when the stored and the new priority
					// differ; a Dirty span alone is not enough.
					if (incident.LoadSpan.Priority.State == LoadSpanState.Dirty
					&& incident.Priority != currentIncident.Priority)
					{
						Close(incident.CurrentSlaMatrix, string.Format("Priority change from {0} to {1}", currentIncident.Priority.ToString(), incident.Priority.ToString()), incident.ModifiedDate, incident.Number, incident.Source, incident);
						resultMatrix = Save(incident, string.Format("due to incident priority change from {0} to {1}", currentIncident.Priority.ToString(), incident.Priority.ToString()), incident.LastEscalationDate);
					}
				}
			}
			return resultMatrix;
		}
		#endregion

		#region SaveForApprovals

		/// <summary>
		/// Save SLA for approvals
		/// </summary>
		/// <param name="incident">Incident plain with updated properties ready for saving</param>
		/// <param name="currentIncident">Current marged incident from the data base</param>
		/// <returns>A new <see cref="ServiceLevelAgreementMatrix"/> entity instance</returns>
		public static ServiceLevelAgreementMatrix SaveForApprovals(Incident incident, Incident currentIncident)
		{
            // A narrower dispatcher for approvals. It handles only closure and the Unassigned or
            // Evaluation status moves, with the same Close-then-Save order as Save(incident,
            // currentIncident).
            incident.LoadSpan.CurrentSlaMatrix.Load = true;
			incident.LoadSpan.ChangeMessage.Load = true;
			incident.LoadSpan.ModifiedDate.Load = true;
			incident.LoadSpan.Number.Load = true;
			incident.LoadSpan.Source.Load = true;
			incident.LoadSpan.ClosedDate.Load = true;
			incident.LoadSpan.Status.Type.Load = true;
			incident.LoadSpan.Status.Label.Load = true;
            incident.LoadSpan.LastEscalationDate.Load = true;
            incident.LoadSpan.MissedEmergencyEscalationsCount.Load = true;

			currentIncident.LoadSpan.ClosedDate.Load = true;
			currentIncident.LoadSpan.Status.Type.Load = true;
			currentIncident.LoadSpan.Status.Label.Load = true;

			ServiceLevelAgreementMatrix resultMatrix = incident.CurrentSlaMatrix;

			//Approve incident
			if (incident.Status.Type == IncidentStatusTypes.Closed)
			{
				// A Closed status closes the current matrix as an incident closure, summarising
				// matrices created after the stored ClosedDate, and detaches that matrix from the
				// incident.
				Close(incident.CurrentSlaMatrix, incident.ChangeMessage, incident.ModifiedDate, incident.Number, incident.Source, incident, currentIncident.ClosedDate, true);
				incident.CurrentSlaMatrix = new ServiceLevelAgreementMatrix();
			}
			else if (incident.LoadSpan.Status.State == LoadSpanState.Dirty)
			{

				// Same status rule as the main dispatcher; any other status change leaves the
				// current matrix untouched and returns it.
				if ((incident.Status.Type == IncidentStatusTypes.Unassigned && currentIncident.Status.Type != IncidentStatusTypes.Unassigned)
					|| (incident.Status.Type == IncidentStatusTypes.Evaluation && currentIncident.Status.Type != IncidentStatusTypes.Evaluation)
					|| (incident.Status.Type != IncidentStatusTypes.Unassigned && currentIncident.Status.Type == IncidentStatusTypes.Unassigned)
					|| (incident.Status.Type != IncidentStatusTypes.Evaluation && currentIncident.Status.Type == IncidentStatusTypes.Evaluation))
				{
					Close(incident.CurrentSlaMatrix, string.Format("Status change from {0} ({1}) to {2} ({3})", currentIncident.Status.Label, currentIncident.Status.Type.ToString(), incident.Status.Label, incident.Status.Type.ToString()), incident.ModifiedDate, incident.Number, incident.Source, incident);
					resultMatrix = Save(incident, string.Format("due to incident status change from {0} ({1}) to {2} ({3})", currentIncident.Status.Label, currentIncident.Status.Type.ToString(), incident.Status.Label, incident.Status.Type.ToString()), incident.LastEscalationDate);
				}
			}
			return resultMatrix;
		}
		#endregion

		#region Update
		/// <summary>
		/// Update incident SLA for the specific event different from escalation
		/// </summary>
		/// <param name="slaMatrix">Matrix that needs to be updated, can have not loaded lazyproperties</param>
		/// <param name="escalationEvent">Specific event</param>
		/// <param name="modifiedDate">Time of the event occurence</param>
		/// <param name="currentMatrix">Current matrix with all it's values load</param>
		/// <param name="incident">The incident</param>
		public static void Update(ServiceLevelAgreementMatrix slaMatrix, EscalationEvents escalationEvent, DateTime modifiedDate, ServiceLevelAgreementMatrix currentMatrix, Incident incident)
		{
			//Changes to matrix
			ServiceLevelAgreementMatrix tempMatrix = new ServiceLevelAgreementMatrix();
			// tempMatrix holds only the changes for one write. A branch builds it from the
			// existing matrix Identifier with a span that loads nothing but the fields flagged
			// here, and it carries the next event, the next date, the escalation count and the one
			// actual field stamped below.
			ServiceLevelAgreementMatrixLoadSpan tempLoadSpan = new ServiceLevelAgreementMatrixLoadSpan(false);
			tempLoadSpan.NextEscalationEvent.Load = true;
			tempLoadSpan.NextEscalationDate.Load = true;
			tempLoadSpan.EscalationCount.Load = true;
			// The count starts from currentMatrix and goes up by one for each level, route or
			// emergency escalation that fires. Warnings, closure and acknowledgment leave it
			// unchanged.
			int tempEscCount = currentMatrix.EscalationCount;
			EscalationEvents tempNextEscEvent = EscalationEvents.None;
			DateTime tempNextEscDate = DateTime.MinValue;
			// tempWarning suppresses the closure re-check after the branches. tempClosure asks for
			// the earliest pending level due before closure once the closure warning has fired.
			// tempErWarning asks for the first pending level once closure itself has fired.
			Boolean tempWarning = false;
			Boolean tempClosure = false;
			Boolean tempErWarning = false;
			//Warnings
			if ((escalationEvent & EscalationEvents.Warning) > 0)
			{
				// The event is a flags value: Warning combined with one escalation bit means that
				// level's warning fired. The closure bit is tested first, so
				// Warning|ClosureEscalation is handled as the closure warning, and closure itself
				// becomes next at ClosureExpected.
				if ((escalationEvent & EscalationEvents.ClosureEscalation) > 0)
				{
					tempLoadSpan.ClosureWarningActual.Load = true;
					tempMatrix = new ServiceLevelAgreementMatrix(slaMatrix.Identifier, tempLoadSpan);
					tempMatrix.ClosureWarningActual = modifiedDate;

					tempNextEscEvent = EscalationEvents.ClosureEscalation;
					tempNextEscDate = currentMatrix.ClosureExpected;
					tempWarning = true;
					tempClosure = true;
				}
				else if ((escalationEvent & EscalationEvents.LowEscalation) > 0)
				{
					// Example: LowEscalation|Warning stamps LowWarningActual with modifiedDate and
					// schedules LowEscalation at currentMatrix.LowExpected. The closure re-check
					// below may still move the next event to an earlier closure date.
					tempLoadSpan.LowWarningActual.Load = true;
					tempMatrix = new ServiceLevelAgreementMatrix(slaMatrix.Identifier, tempLoadSpan);
					tempMatrix.LowWarningActual = modifiedDate;

					tempNextEscEvent = EscalationEvents.LowEscalation;
					tempNextEscDate = currentMatrix.LowExpected;
				}
				else if ((escalationEvent & EscalationEvents.MediumEscalation) > 0)
				{
					tempLoadSpan.MediumWarningActual.Load = true;
					tempMatrix = new ServiceLevelAgreementMatrix(slaMatrix.Identifier, tempLoadSpan);
					tempMatrix.MediumWarningActual = modifiedDate;

					tempNextEscEvent = EscalationEvents.MediumEscalation;
					tempNextEscDate = currentMatrix.MediumExpected;
				}
				else if ((escalationEvent & EscalationEvents.HighEscalation) > 0)
				{
					tempLoadSpan.HighWarningActual.Load = true;
					tempMatrix = new ServiceLevelAgreementMatrix(slaMatrix.Identifier, tempLoadSpan);
					tempMatrix.HighWarningActual = modifiedDate;

					tempNextEscEvent = EscalationEvents.HighEscalation;
					tempNextEscDate = currentMatrix.HighExpected;
				}
				else if ((escalationEvent & EscalationEvents.EmergencyEscalation) > 0)
				{
					ServiceLevelAgreementMatrixEmergencyEntryLoadSpan tempMatrixLoadSpan = new ServiceLevelAgreementMatrixEmergencyEntryLoadSpan(false);
					tempMatrixLoadSpan.EmergencyWarningActual.Load = true;
					tempMatrixLoadSpan.EmergencyExpected.Load = true;
					// For an emergency warning, the first entry with no EmergencyWarningActual is
					// the one that fired. It is stamped and saved through its own provider, and
					// the next event becomes that entry's EmergencyExpected. If every entry
					// already has a warning time, tempMatrix is never rebuilt and nothing is
					// written for the matrix.
					Fenvolia.cSupport.Entities.Collections.ServiceLevelAgreementMatrixEmergencyEntryCollection collection = ServiceLevelAgreementMatrixEmergencyEntryCollectionService.GetEntriesForMatrix(tempMatrixLoadSpan, slaMatrix.Identifier);
					for(int i = 0; i < collection.Count; i ++)
					{
						if(collection[i].EmergencyWarningActual == DateTime.MinValue)
						{
							collection[i].EmergencyWarningActual = modifiedDate;
							using (var provider = new ServiceLevelAgreementMatrixEmergencyEntryProvider())
							{
								provider.Update(collection[i]);
							}
							
							tempNextEscEvent = EscalationEvents.EmergencyEscalation;
							tempNextEscDate = collection[i].EmergencyExpected;
							tempMatrix = new ServiceLevelAgreementMatrix(slaMatrix.Identifier, tempLoadSpan);
							break;							
						}
					}
				}
				else if ((escalationEvent & EscalationEvents.FirstAutoRouteEscalation) > 0)
				{
					tempLoadSpan.FirstAutoRouteWarningActual.Load = true;
					tempMatrix = new ServiceLevelAgreementMatrix(slaMatrix.Identifier, tempLoadSpan);
					tempMatrix.FirstAutoRouteWarningActual = modifiedDate;

					tempNextEscEvent = EscalationEvents.FirstAutoRouteEscalation;
					tempNextEscDate = currentMatrix.FirstAutoRouteExpected;
				}
				else if ((escalationEvent & EscalationEvents.SecondAutoRouteEscalation) > 0)
				{
					tempLoadSpan.SecondAutoRouteWarningActual.Load = true;
					tempMatrix = new ServiceLevelAgreementMatrix(slaMatrix.Identifier, tempLoadSpan);
					tempMatrix.SecondAutoRouteWarningActual = modifiedDate;

					tempNextEscEvent = EscalationEvents.SecondAutoRouteEscalation;
					tempNextEscDate = currentMatrix.SecondAutoRouteExpected;
				}
				else if ((escalationEvent & EscalationEvents.ThirdAutoRouteEscalation) > 0)
				{
					tempLoadSpan.ThirdAutoRouteWarningActual.Load = true;
					tempMatrix = new ServiceLevelAgreementMatrix(slaMatrix.Identifier, tempLoadSpan);
					tempMatrix.ThirdAutoRouteWarningActual = modifiedDate;

					tempNextEscEvent = EscalationEvents.ThirdAutoRouteEscalation;
					tempNextEscDate = currentMatrix.ThirdAutoRouteExpected;
				}
				else if ((escalationEvent & EscalationEvents.FourthAutoRouteEscalation) > 0)
				{
					tempLoadSpan.FourthAutoRouteWarningActual.Load = true;
					tempMatrix = new ServiceLevelAgreementMatrix(slaMatrix.Identifier, tempLoadSpan);
					tempMatrix.FourthAutoRouteWarningActual = modifiedDate;

					tempNextEscEvent = EscalationEvents.FourthAutoRouteEscalation;
					tempNextEscDate = currentMatrix.FourthAutoRouteExpected;
				}
			}
			//Escalations
			else if ((escalationEvent & EscalationEvents.ClosureEscalation) > 0)
			{
				// When closure itself fires, ClosureActual is stamped and tempErWarning makes the
				// block after the branches look for the first level still pending.
				tempLoadSpan.ClosureActual.Load = true;
				tempMatrix = new ServiceLevelAgreementMatrix(slaMatrix.Identifier, tempLoadSpan);
				tempMatrix.ClosureActual = modifiedDate;
				tempErWarning = true;
			}
			else if ((escalationEvent & EscalationEvents.AcknowledgmentEscalation) > 0)
			{
				// After acknowledgment fires, the next event is the first pending item in schedule
				// order for the matrix type. Pending means expected is set and actual is not. Each
				// level's warning comes before the level, Low before Medium before High, then the
				// emergency entries; route levels one to four for reassignment; closure warning
				// then closure for a closure matrix; None for any other type.
				tempLoadSpan.AcknowledgmentActual.Load = true;
				tempMatrix = new ServiceLevelAgreementMatrix(slaMatrix.Identifier, tempLoadSpan);
				tempMatrix.AcknowledgmentActual = modifiedDate;
				if (currentMatrix.EscalationType == EscalationTypes.Priority)
				{
					if (currentMatrix.EffectiveSla.LowPriorityWarningEnabled
						&& currentMatrix.LowWarningExpected != DateTime.MinValue
						&& currentMatrix.LowWarningActual == DateTime.MinValue)
					{
						tempNextEscDate = currentMatrix.LowWarningExpected;
						tempNextEscEvent = EscalationEvents.LowEscalation;
						tempNextEscEvent = tempNextEscEvent | EscalationEvents.Warning;
					}
					else if (currentMatrix.EffectiveSla.LowPriorityIncrementEnabled
						&& currentMatrix.LowExpected != DateTime.MinValue
						&& currentMatrix.LowActual == DateTime.MinValue)
					{
						tempNextEscDate = currentMatrix.LowExpected;
						tempNextEscEvent = EscalationEvents.LowEscalation;
					}
					else if (currentMatrix.EffectiveSla.MediumPriorityWarningEnabled
						&& currentMatrix.MediumWarningExpected != DateTime.MinValue
						&& currentMatrix.MediumWarningActual == DateTime.MinValue)
					{
						tempNextEscDate = currentMatrix.MediumWarningExpected;
						tempNextEscEvent = EscalationEvents.MediumEscalation;
						tempNextEscEvent = tempNextEscEvent | EscalationEvents.Warning;
					}
					else if (currentMatrix.EffectiveSla.MediumPriorityIncrementEnabled
						&& currentMatrix.MediumExpected != DateTime.MinValue
						&& currentMatrix.MediumActual == DateTime.MinValue)
					{
						tempNextEscDate = currentMatrix.MediumExpected;
						tempNextEscEvent = EscalationEvents.MediumEscalation;
					}
					else if (currentMatrix.EffectiveSla.HighPriorityWarningEnabled
						&& currentMatrix.HighWarningExpected != DateTime.MinValue
						&& currentMatrix.HighWarningActual == DateTime.MinValue)
					{
						tempNextEscDate = currentMatrix.HighWarningExpected;
						tempNextEscEvent = EscalationEvents.HighEscalation;
						tempNextEscEvent = tempNextEscEvent | EscalationEvents.Warning;
					}
					else if (currentMatrix.EffectiveSla.HighPriorityIncrementEnabled
						&& currentMatrix.HighExpected != DateTime.MinValue
						&& currentMatrix.HighActual == DateTime.MinValue)
					{
						tempNextEscDate = currentMatrix.HighExpected;
						tempNextEscEvent = EscalationEvents.HighEscalation;
					}
					else if (currentMatrix.EffectiveSla.EmergencyPriorityIncrementEnabled)
					{
						// Emergency entries are read in collection order, and the first one with
						// an unsent warning or an unfired deadline wins. If none qualifies, the
						// next event stays None.
						ServiceLevelAgreementMatrixEmergencyEntryLoadSpan tempMatrixLoadSpan = new ServiceLevelAgreementMatrixEmergencyEntryLoadSpan(false);
						tempMatrixLoadSpan.LoadAllProperties();
						Fenvolia.cSupport.Entities.Collections.ServiceLevelAgreementMatrixEmergencyEntryCollection collection = ServiceLevelAgreementMatrixEmergencyEntryCollectionService.GetEntriesForMatrix(tempMatrixLoadSpan, slaMatrix.Identifier);
						for (int i = 0; i < collection.Count; i++)
						{
							if (currentMatrix.EffectiveSla.EmergencyPriorityWarningEnabled
								&& collection[i].EmergencyWarningExpected != DateTime.MinValue
								&& collection[i].EmergencyWarningActual == DateTime.MinValue)
							{
								tempNextEscDate = collection[i].EmergencyWarningExpected;
								tempNextEscEvent = EscalationEvents.EmergencyEscalation;
								tempNextEscEvent = tempNextEscEvent | EscalationEvents.Warning;
								break;
							}
							else if (currentMatrix.EffectiveSla.EmergencyPriorityIncrementEnabled
								&& collection[i].EmergencyExpected != DateTime.MinValue
								&& collection[i].EmergencyActual == DateTime.MinValue)
							{
								tempNextEscDate = collection[i].EmergencyExpected;
								tempNextEscEvent = EscalationEvents.EmergencyEscalation;
								break;
							}
						}
					}
				}
				else if (currentMatrix.EscalationType == EscalationTypes.Reassignment)
				{
					if (currentMatrix.EffectiveSla.FirstAutoRouteWarningEnabled
						&& currentMatrix.FirstAutoRouteWarningExpected != DateTime.MinValue
						&& currentMatrix.FirstAutoRouteWarningActual == DateTime.MinValue)
					{
						tempNextEscDate = currentMatrix.FirstAutoRouteWarningExpected;
						tempNextEscEvent = EscalationEvents.FirstAutoRouteEscalation;
						tempNextEscEvent = tempNextEscEvent | EscalationEvents.Warning;
					}
					else if (currentMatrix.EffectiveSla.FirstAutoRouteEnabled
						&& currentMatrix.FirstAutoRouteExpected != DateTime.MinValue
						&& currentMatrix.FirstAutoRouteActual == DateTime.MinValue)
					{
						tempNextEscDate = currentMatrix.FirstAutoRouteExpected;
						tempNextEscEvent = EscalationEvents.FirstAutoRouteEscalation;
					}
					else if (currentMatrix.EffectiveSla.SecondAutoRouteWarningEnabled
						&& currentMatrix.SecondAutoRouteWarningExpected != DateTime.MinValue
						&& currentMatrix.SecondAutoRouteWarningActual == DateTime.MinValue)
					{
						tempNextEscDate = currentMatrix.SecondAutoRouteWarningExpected;
						tempNextEscEvent = EscalationEvents.SecondAutoRouteEscalation;
						tempNextEscEvent = tempNextEscEvent | EscalationEvents.Warning;
					}
					else if (currentMatrix.EffectiveSla.SecondAutoRouteEnabled
						&& currentMatrix.SecondAutoRouteExpected != DateTime.MinValue
						&& currentMatrix.SecondAutoRouteActual == DateTime.MinValue)
					{
						tempNextEscDate = currentMatrix.SecondAutoRouteExpected;
						tempNextEscEvent = EscalationEvents.SecondAutoRouteEscalation;
					}
					else if (currentMatrix.EffectiveSla.ThirdAutoRouteWarningEnabled
						&& currentMatrix.ThirdAutoRouteWarningExpected != DateTime.MinValue
						&& currentMatrix.ThirdAutoRouteWarningActual == DateTime.MinValue)
					{
						tempNextEscDate = currentMatrix.ThirdAutoRouteWarningExpected;
						tempNextEscEvent = EscalationEvents.ThirdAutoRouteEscalation;
						tempNextEscEvent = tempNextEscEvent | EscalationEvents.Warning;
					}
					else if (currentMatrix.EffectiveSla.ThirdAutoRouteEnabled
						&& currentMatrix.ThirdAutoRouteExpected != DateTime.MinValue
						&& currentMatrix.ThirdAutoRouteActual == DateTime.MinValue)
					{
						tempNextEscDate = currentMatrix.ThirdAutoRouteExpected;
						tempNextEscEvent = EscalationEvents.ThirdAutoRouteEscalation;
					}
					else if (currentMatrix.EffectiveSla.FourthAutoRouteWarningEnabled
						&& currentMatrix.FourthAutoRouteWarningExpected != DateTime.MinValue
						&& currentMatrix.FourthAutoRouteWarningActual == DateTime.MinValue)
					{
						tempNextEscDate = currentMatrix.FourthAutoRouteWarningExpected;
						tempNextEscEvent = EscalationEvents.FourthAutoRouteEscalation;
						tempNextEscEvent = tempNextEscEvent | EscalationEvents.Warning;
					}
					else if (currentMatrix.EffectiveSla.FourthAutoRouteEnabled
						&& currentMatrix.FourthAutoRouteExpected != DateTime.MinValue
						&& currentMatrix.FourthAutoRouteActual == DateTime.MinValue)
					{
						tempNextEscDate = currentMatrix.FourthAutoRouteExpected;
						tempNextEscEvent = EscalationEvents.FourthAutoRouteEscalation;
					}
				}
				else if (currentMatrix.EscalationType == EscalationTypes.Closure)
				{
					// A closure matrix skips its warning once either closure notification has been
					// sent, and skips closure once the exceeded notification has. tempWarning then
					// keeps the post-branch closure re-check from reconsidering the choice.
					if (currentMatrix.EffectiveSla.ClosureWarningEnabled
						&& currentMatrix.ClosureWarningActual == DateTime.MinValue
                        && incident.SlaClosureNotificationStatus != IncidentClosureNotificationStatus.ClosureWarningNotificationSent
                        && incident.SlaClosureNotificationStatus != IncidentClosureNotificationStatus.ClosureExceededNotificationSent)	//no point in sending closure warning at this point. Just closure exceeded
					{
						tempNextEscDate = currentMatrix.ClosureWarningExpected;
						tempNextEscEvent = EscalationEvents.ClosureEscalation;
						tempNextEscEvent = tempNextEscEvent | EscalationEvents.Warning;
						tempWarning = true;
					}
					else if (currentMatrix.EffectiveSla.ClosureExceededEnabled
						&& currentMatrix.ClosureActual == DateTime.MinValue
                        && incident.SlaClosureNotificationStatus != IncidentClosureNotificationStatus.ClosureExceededNotificationSent)
					{
						tempNextEscDate = currentMatrix.ClosureExpected;
						tempNextEscEvent = EscalationEvents.ClosureEscalation;
						tempWarning = true;
					}
				}
				else // Default State = Not above or SLA has been removed
				{
					tempNextEscDate = DateTime.MinValue;
					tempNextEscEvent = EscalationEvents.None;
				}
			}
			else if ((escalationEvent & EscalationEvents.LowEscalation) > 0)
			{
				// Low fired: the count goes up. The next event is Medium's warning when enabled,
				// else Medium, else the closure warning, else closure, else None.
				tempLoadSpan.LowActual.Load = true;
				tempMatrix = new ServiceLevelAgreementMatrix(slaMatrix.Identifier, tempLoadSpan);
				tempMatrix.LowActual = modifiedDate;
				tempEscCount++;

				if (currentMatrix.EffectiveSla.MediumPriorityWarningEnabled)
				{
					tempNextEscDate = currentMatrix.MediumWarningExpected;
					tempNextEscEvent = EscalationEvents.MediumEscalation;
					tempNextEscEvent = tempNextEscEvent | EscalationEvents.Warning;
				}
				else if (currentMatrix.EffectiveSla.MediumPriorityIncrementEnabled)
				{
					tempNextEscDate = currentMatrix.MediumExpected;
					tempNextEscEvent = EscalationEvents.MediumEscalation;
				}
				else if (currentMatrix.EffectiveSla.ClosureWarningEnabled
					&& currentMatrix.ClosureWarningActual == DateTime.MinValue
                    && incident.SlaClosureNotificationStatus != IncidentClosureNotificationStatus.ClosureWarningNotificationSent
                    && incident.SlaClosureNotificationStatus != IncidentClosureNotificationStatus.ClosureExceededNotificationSent)	//no point in sending closure warning at this point. Just closure exceeded
				{
					tempNextEscDate = currentMatrix.ClosureWarningExpected;
					tempNextEscEvent = EscalationEvents.ClosureEscalation;
					tempNextEscEvent = tempNextEscEvent | EscalationEvents.Warning;
					tempWarning = true;
				}
				else if (currentMatrix.EffectiveSla.ClosureExceededEnabled
					&& currentMatrix.ClosureActual == DateTime.MinValue
                    && incident.SlaClosureNotificationStatus != IncidentClosureNotificationStatus.ClosureExceededNotificationSent)
				{
					tempNextEscDate = currentMatrix.ClosureExpected;
					tempNextEscEvent = EscalationEvents.ClosureEscalation;
					tempWarning = true;
				}
				else // Default State = Not above or SLA has been removed
				{
					tempNextEscDate = DateTime.MinValue;
					tempNextEscEvent = EscalationEvents.None;
				}
			}
			else if ((escalationEvent & EscalationEvents.MediumEscalation) > 0)
			{
				// Medium fired: the same pattern one level up, moving to High's warning or High
				// before falling back to closure.
				tempLoadSpan.MediumActual.Load = true;
				tempMatrix = new ServiceLevelAgreementMatrix(slaMatrix.Identifier, tempLoadSpan);
				tempMatrix.MediumActual = modifiedDate;
				tempEscCount++;

				if (currentMatrix.EffectiveSla.HighPriorityWarningEnabled)
				{
					tempNextEscDate = currentMatrix.HighWarningExpected;
					tempNextEscEvent = EscalationEvents.HighEscalation;
					tempNextEscEvent = tempNextEscEvent | EscalationEvents.Warning;
				}
				else if (currentMatrix.EffectiveSla.HighPriorityIncrementEnabled)
				{
					tempNextEscDate = currentMatrix.HighExpected;
					tempNextEscEvent = EscalationEvents.HighEscalation;
				}
				else if (currentMatrix.EffectiveSla.ClosureWarningEnabled
					&& currentMatrix.ClosureWarningActual == DateTime.MinValue
                    && incident.SlaClosureNotificationStatus != IncidentClosureNotificationStatus.ClosureWarningNotificationSent
                    && incident.SlaClosureNotificationStatus != IncidentClosureNotificationStatus.ClosureExceededNotificationSent)	//no point in sending closure warning at this point. Just closure exceeded
				{
					tempNextEscDate = currentMatrix.ClosureWarningExpected;
					tempNextEscEvent = EscalationEvents.ClosureEscalation;
					tempNextEscEvent = tempNextEscEvent | EscalationEvents.Warning;
					tempWarning = true;
				}
				else if (currentMatrix.EffectiveSla.ClosureExceededEnabled
					&& currentMatrix.ClosureActual == DateTime.MinValue
                    && incident.SlaClosureNotificationStatus != IncidentClosureNotificationStatus.ClosureExceededNotificationSent)
				{
					tempNextEscDate = currentMatrix.ClosureExpected;
					tempNextEscEvent = EscalationEvents.ClosureEscalation;
					tempWarning = true;
				}
				else // Default State = Not above or SLA has been removed
				{
					tempNextEscDate = DateTime.MinValue;
					tempNextEscEvent = EscalationEvents.None;
				}
			}
			else if ((escalationEvent & EscalationEvents.HighEscalation) > 0)
			{
				tempLoadSpan.HighActual.Load = true;
				tempMatrix = new ServiceLevelAgreementMatrix(slaMatrix.Identifier, tempLoadSpan);
				tempMatrix.HighActual = modifiedDate;
				// High fired: the next candidate is the first emergency entry's warning or
				// deadline. When the matrix has no emergency entries none of these choices run,
				// the next event stays None with date MinValue, and the closure re-check, which
				// needs a non-None event, does not run either.
				tempEscCount++;

				ServiceLevelAgreementMatrixEmergencyEntryLoadSpan tempMatrixLoadSpan = new ServiceLevelAgreementMatrixEmergencyEntryLoadSpan(false);
				tempMatrixLoadSpan.LoadAllProperties();
				Fenvolia.cSupport.Entities.Collections.ServiceLevelAgreementMatrixEmergencyEntryCollection collection = ServiceLevelAgreementMatrixEmergencyEntryCollectionService.GetEntriesForMatrix(tempMatrixLoadSpan, slaMatrix.Identifier);
				if (collection.Count > 0)
				{
					Fenvolia.cSupport.Entities.ServiceLevelAgreementMatrixEmergencyEntry emerEntry = collection[0];
					if (currentMatrix.EffectiveSla.EmergencyPriorityWarningEnabled)
					{
						tempNextEscDate = emerEntry.EmergencyWarningExpected;
						tempNextEscEvent = EscalationEvents.EmergencyEscalation;
						tempNextEscEvent = tempNextEscEvent | EscalationEvents.Warning;
					}
					else if (currentMatrix.EffectiveSla.EmergencyPriorityIncrementEnabled)
					{
						tempNextEscDate = emerEntry.EmergencyExpected;
						tempNextEscEvent = EscalationEvents.EmergencyEscalation;
					}
					else if (currentMatrix.EffectiveSla.ClosureWarningEnabled
						&& currentMatrix.ClosureWarningActual == DateTime.MinValue
                        && incident.SlaClosureNotificationStatus != IncidentClosureNotificationStatus.ClosureWarningNotificationSent
                        && incident.SlaClosureNotificationStatus != IncidentClosureNotificationStatus.ClosureExceededNotificationSent)	//no point in sending closure warning at this point. Just closure exceeded
					{
						tempNextEscDate = currentMatrix.ClosureWarningExpected;
						tempNextEscEvent = EscalationEvents.ClosureEscalation;
						tempNextEscEvent = tempNextEscEvent | EscalationEvents.Warning;
						tempWarning = true;
					}
					else if (currentMatrix.EffectiveSla.ClosureExceededEnabled
						&& currentMatrix.ClosureActual == DateTime.MinValue
                        && incident.SlaClosureNotificationStatus != IncidentClosureNotificationStatus.ClosureExceededNotificationSent)
					{
						tempNextEscDate = currentMatrix.ClosureExpected;
						tempNextEscEvent = EscalationEvents.ClosureEscalation;
						tempWarning = true;
					}
					else // Default State = Not above or SLA has been removed
					{
						tempNextEscDate = DateTime.MinValue;
						tempNextEscEvent = EscalationEvents.None;
					}
				}


			}
			else if ((escalationEvent & EscalationEvents.EmergencyEscalation) > 0)
			{
				ServiceLevelAgreementMatrixEmergencyEntryLoadSpan tempMatrixLoadSpan = new ServiceLevelAgreementMatrixEmergencyEntryLoadSpan(false);
				tempMatrixLoadSpan.LoadAllProperties();
				// Emergency fired: the first entry without EmergencyActual is stamped, saved and
				// counted. If a later entry exists, its warning (when enabled) or its deadline is
				// next; for the last entry the choice falls back to closure warning, closure or
				// None. Example: with three entries and the first already fired, firing the second
				// makes the third's warning next.
				Fenvolia.cSupport.Entities.Collections.ServiceLevelAgreementMatrixEmergencyEntryCollection collection = ServiceLevelAgreementMatrixEmergencyEntryCollectionService.GetEntriesForMatrix(tempMatrixLoadSpan, slaMatrix.Identifier);
				for (int i = 0; i < collection.Count; i++)
				{
					if(collection[i].EmergencyActual == DateTime.MinValue)
					{
						collection[i].EmergencyActual = modifiedDate;
						using (var provider = new ServiceLevelAgreementMatrixEmergencyEntryProvider())
						{
							provider.Update(collection[i]);
						}
						
						// tempMatrix is built only once an unfired entry is found. When every
						// entry has already fired, nothing is written for the matrix.
						tempMatrix = new ServiceLevelAgreementMatrix(slaMatrix.Identifier, tempLoadSpan);
						tempEscCount++;

						if (currentMatrix.EffectiveSla.EmergencyPriorityWarningEnabled
							&& i < collection.Count - 1)
						{
							tempNextEscDate = collection[i+1].EmergencyWarningExpected;
							tempNextEscEvent = EscalationEvents.EmergencyEscalation;
							tempNextEscEvent = tempNextEscEvent | EscalationEvents.Warning;
							break;
						}
						else if (currentMatrix.EffectiveSla.EmergencyPriorityIncrementEnabled
							&& i < collection.Count - 1)
						{
							tempNextEscDate = collection[i+1].EmergencyExpected;
							tempNextEscEvent = EscalationEvents.EmergencyEscalation;
							break;
						}
						else if (currentMatrix.EffectiveSla.ClosureWarningEnabled
							&& currentMatrix.ClosureWarningActual == DateTime.MinValue
                            && incident.SlaClosureNotificationStatus != IncidentClosureNotificationStatus.ClosureWarningNotificationSent
                            && incident.SlaClosureNotificationStatus != IncidentClosureNotificationStatus.ClosureExceededNotificationSent)	//no point in sending closure warning at this point. Just closure exceeded
						{
							tempNextEscDate = currentMatrix.ClosureWarningExpected;
							tempNextEscEvent = EscalationEvents.ClosureEscalation;
							tempNextEscEvent = tempNextEscEvent | EscalationEvents.Warning;
							tempWarning = true;
							break;
						}
						else if (currentMatrix.EffectiveSla.ClosureExceededEnabled
							&& currentMatrix.ClosureActual == DateTime.MinValue
                            && incident.SlaClosureNotificationStatus != IncidentClosureNotificationStatus.ClosureExceededNotificationSent)
						{
							tempNextEscDate = currentMatrix.ClosureExpected;
							tempNextEscEvent = EscalationEvents.ClosureEscalation;
							tempWarning = true;
							break;
						}
                        else // Default State = Not above or SLA has been removed
                        {
                            tempNextEscDate = DateTime.MinValue;
                            tempNextEscEvent = EscalationEvents.None;
                            break;
                        }
					}
				}
			}
			else if ((escalationEvent & EscalationEvents.FirstAutoRouteEscalation) > 0)
			{
				// First route fired: the count goes up. The next event is the second route's
				// warning or deadline, else the closure warning, else closure, else None.
				tempLoadSpan.FirstAutoRouteActual.Load = true;
				tempMatrix = new ServiceLevelAgreementMatrix(slaMatrix.Identifier, tempLoadSpan);
				tempMatrix.FirstAutoRouteActual = modifiedDate;
				tempEscCount++;

				if (currentMatrix.EffectiveSla.SecondAutoRouteWarningEnabled)
				{
					tempNextEscDate = currentMatrix.SecondAutoRouteWarningExpected;
					tempNextEscEvent = EscalationEvents.SecondAutoRouteEscalation;
					tempNextEscEvent = tempNextEscEvent | EscalationEvents.Warning;
				}
				else if (currentMatrix.EffectiveSla.SecondAutoRouteEnabled)
				{
					tempNextEscDate = currentMatrix.SecondAutoRouteExpected;
					tempNextEscEvent = EscalationEvents.SecondAutoRouteEscalation;
				}
				else if (currentMatrix.EffectiveSla.ClosureWarningEnabled
					&& currentMatrix.ClosureWarningActual == DateTime.MinValue
                    && incident.SlaClosureNotificationStatus != IncidentClosureNotificationStatus.ClosureWarningNotificationSent
                    && incident.SlaClosureNotificationStatus != IncidentClosureNotificationStatus.ClosureExceededNotificationSent)	//no point in sending closure warning at this point. Just closure exceeded
				{
					tempNextEscDate = currentMatrix.ClosureWarningExpected;
					tempNextEscEvent = EscalationEvents.ClosureEscalation;
					tempNextEscEvent = tempNextEscEvent | EscalationEvents.Warning;
					tempWarning = true;
				}
				else if (currentMatrix.EffectiveSla.ClosureExceededEnabled
					&& currentMatrix.ClosureActual == DateTime.MinValue
                    && incident.SlaClosureNotificationStatus != IncidentClosureNotificationStatus.ClosureExceededNotificationSent)
				{
					tempNextEscDate = currentMatrix.ClosureExpected;
					tempNextEscEvent = EscalationEvents.ClosureEscalation;
					tempWarning = true;
				}
                else // Default State = Not above or SLA has been removed
                {
                    tempNextEscDate = DateTime.MinValue;
                    tempNextEscEvent = EscalationEvents.None;
                }
			}
			else if ((escalationEvent & EscalationEvents.SecondAutoRouteEscalation) > 0)
			{
				// Second route fired: moves on to the third level in the same pattern.
				tempLoadSpan.SecondAutoRouteActual.Load = true;
				tempMatrix = new ServiceLevelAgreementMatrix(slaMatrix.Identifier, tempLoadSpan);
				tempMatrix.SecondAutoRouteActual = modifiedDate;
				tempEscCount++;

				if (currentMatrix.EffectiveSla.ThirdAutoRouteWarningEnabled)
				{
					tempNextEscDate = currentMatrix.ThirdAutoRouteWarningExpected;
					tempNextEscEvent = EscalationEvents.ThirdAutoRouteEscalation;
					tempNextEscEvent = tempNextEscEvent | EscalationEvents.Warning;
				}
				else if (currentMatrix.EffectiveSla.ThirdAutoRouteEnabled)
				{
					tempNextEscDate = currentMatrix.ThirdAutoRouteExpected;
					tempNextEscEvent = EscalationEvents.ThirdAutoRouteEscalation;
				}
				else if (currentMatrix.EffectiveSla.ClosureWarningEnabled
					&& currentMatrix.ClosureWarningActual == DateTime.MinValue
                    && incident.SlaClosureNotificationStatus != IncidentClosureNotificationStatus.ClosureWarningNotificationSent
                    && incident.SlaClosureNotificationStatus != IncidentClosureNotificationStatus.ClosureExceededNotificationSent)	//no point in sending closure warning at this point. Just closure exceeded
				{
					tempNextEscDate = currentMatrix.ClosureWarningExpected;
					tempNextEscEvent = EscalationEvents.ClosureEscalation;
					tempNextEscEvent = tempNextEscEvent | EscalationEvents.Warning;
					tempWarning = true;
				}
				else if (currentMatrix.EffectiveSla.ClosureExceededEnabled
					&& currentMatrix.ClosureActual == DateTime.MinValue
                    && incident.SlaClosureNotificationStatus != IncidentClosureNotificationStatus.ClosureExceededNotificationSent)
				{
					tempNextEscDate = currentMatrix.ClosureExpected;
					tempNextEscEvent = EscalationEvents.ClosureEscalation;
					tempWarning = true;
				}
                else // Default State = Not above or SLA has been removed
                {
                    tempNextEscDate = DateTime.MinValue;
                    tempNextEscEvent = EscalationEvents.None;
                }
			}
			else if ((escalationEvent & EscalationEvents.ThirdAutoRouteEscalation) > 0)
			{
				// Third route fired: moves on to the fourth level, which is the last route level.
				tempLoadSpan.ThirdAutoRouteActual.Load = true;
				tempMatrix = new ServiceLevelAgreementMatrix(slaMatrix.Identifier, tempLoadSpan);
				tempMatrix.ThirdAutoRouteActual = modifiedDate;
				tempEscCount++;

				if (currentMatrix.EffectiveSla.FourthAutoRouteWarningEnabled)
				{
					tempNextEscDate = currentMatrix.FourthAutoRouteWarningExpected;
					tempNextEscEvent = EscalationEvents.FourthAutoRouteEscalation;
					tempNextEscEvent = tempNextEscEvent | EscalationEvents.Warning;
				}
				else if (currentMatrix.EffectiveSla.FourthAutoRouteEnabled)
				{
					tempNextEscDate = currentMatrix.FourthAutoRouteExpected;
					tempNextEscEvent = EscalationEvents.FourthAutoRouteEscalation;
				}
				else if (currentMatrix.EffectiveSla.ClosureWarningEnabled
					&& currentMatrix.ClosureWarningActual == DateTime.MinValue
                    && incident.SlaClosureNotificationStatus != IncidentClosureNotificationStatus.ClosureWarningNotificationSent
                    && incident.SlaClosureNotificationStatus != IncidentClosureNotificationStatus.ClosureExceededNotificationSent)	//no point in sending closure warning at this point. Just closure exceeded
				{
					tempNextEscDate = currentMatrix.ClosureWarningExpected;
					tempNextEscEvent = EscalationEvents.ClosureEscalation;
					tempNextEscEvent = tempNextEscEvent | EscalationEvents.Warning;
					tempWarning = true;
				}
				else if (currentMatrix.EffectiveSla.ClosureExceededEnabled
					&& currentMatrix.ClosureActual == DateTime.MinValue
                    && incident.SlaClosureNotificationStatus != IncidentClosureNotificationStatus.ClosureExceededNotificationSent)
				{
					tempNextEscDate = currentMatrix.ClosureExpected;
					tempNextEscEvent = EscalationEvents.ClosureEscalation;
					tempWarning = true;
				}
                else // Default State = Not above or SLA has been removed
                {
                    tempNextEscDate = DateTime.MinValue;
                    tempNextEscEvent = EscalationEvents.None;
                }
			}
			else if ((escalationEvent & EscalationEvents.FourthAutoRouteEscalation) > 0)
			{
				// Fourth route fired: only closure is left. tempWarning is not set here, so the
				// closure re-check below can still replace a chosen closure deadline with an
				// earlier pending closure warning.
				tempLoadSpan.FourthAutoRouteActual.Load = true;
				tempMatrix = new ServiceLevelAgreementMatrix(slaMatrix.Identifier, tempLoadSpan);
				tempMatrix.FourthAutoRouteActual = modifiedDate;
				tempEscCount++;

				if (currentMatrix.EffectiveSla.ClosureWarningEnabled
					&& currentMatrix.ClosureWarningActual == DateTime.MinValue
                    && incident.SlaClosureNotificationStatus != IncidentClosureNotificationStatus.ClosureWarningNotificationSent
                    && incident.SlaClosureNotificationStatus != IncidentClosureNotificationStatus.ClosureExceededNotificationSent)	//no point in sending closure warning at this point. Just closure exceeded
				{
					tempNextEscDate = currentMatrix.ClosureWarningExpected;
					tempNextEscEvent = EscalationEvents.ClosureEscalation;
					tempNextEscEvent = tempNextEscEvent | EscalationEvents.Warning;
				}
				else if (currentMatrix.EffectiveSla.ClosureExceededEnabled
					&& currentMatrix.ClosureActual == DateTime.MinValue
                    && incident.SlaClosureNotificationStatus != IncidentClosureNotificationStatus.ClosureExceededNotificationSent)
				{
					tempNextEscDate = currentMatrix.ClosureExpected;
					tempNextEscEvent = EscalationEvents.ClosureEscalation;
				}
				else // Default State = Not above or SLA has been removed
				{
					tempNextEscEvent = EscalationEvents.None;
					tempNextEscDate = DateTime.MinValue;
				}
			}

			//Set following completion again to watch out for closure level
			if((tempNextEscEvent != EscalationEvents.None) && !tempWarning)
			{
				// Unless a closure choice was already made, an earlier pending closure warning or
				// closure deadline takes over the next slot. Example: MediumEscalation at 14:00
				// with the closure warning due 12:00 becomes Warning|ClosureEscalation at 12:00.
				// If the warning was already sent, a closure deadline at 13:00 would win instead.
				if((currentMatrix.EffectiveSla.ClosureWarningEnabled
					&& currentMatrix.ClosureWarningActual == DateTime.MinValue
                    && currentMatrix.ClosureWarningExpected < tempNextEscDate
                    && incident.SlaClosureNotificationStatus != IncidentClosureNotificationStatus.ClosureWarningNotificationSent
                    && incident.SlaClosureNotificationStatus != IncidentClosureNotificationStatus.ClosureExceededNotificationSent))	//If closure warning is disabled or already sent, we want to skip this
				{
					tempNextEscDate = currentMatrix.ClosureWarningExpected;
					tempNextEscEvent = EscalationEvents.Warning;
					tempNextEscEvent = tempNextEscEvent | EscalationEvents.ClosureEscalation;
				}
				else if(currentMatrix.EffectiveSla.ClosureExceededEnabled
					&& currentMatrix.ClosureActual == DateTime.MinValue
					&& currentMatrix.ClosureExpected < tempNextEscDate
                    && incident.SlaClosureNotificationStatus != IncidentClosureNotificationStatus.ClosureExceededNotificationSent)
				{
					tempNextEscDate = currentMatrix.ClosureExpected;
					tempNextEscEvent = EscalationEvents.ClosureEscalation;
				}

			}
			

			//Closure is last event, always load
			if (tempClosure)
			{
				// After the closure warning fired, the next event defaults to closure, but the
				// first pending level due before ClosureExpected replaces it. Example: with
				// closure at 16:00, a High level pending at 15:00 becomes next; a High level due
				// at 17:00 leaves closure in place.
				if (currentMatrix.EscalationType == EscalationTypes.Priority)
				{
					if (currentMatrix.EffectiveSla.LowPriorityWarningEnabled
						&& currentMatrix.LowWarningExpected != DateTime.MinValue
						&& currentMatrix.LowWarningActual == DateTime.MinValue
						&& currentMatrix.LowWarningExpected < currentMatrix.ClosureExpected)
					{
						tempNextEscDate = currentMatrix.LowWarningExpected;
						tempNextEscEvent = EscalationEvents.LowEscalation;
						tempNextEscEvent = tempNextEscEvent | EscalationEvents.Warning;
					}
					else if (currentMatrix.EffectiveSla.LowPriorityIncrementEnabled
						&& currentMatrix.LowExpected != DateTime.MinValue
						&& currentMatrix.LowActual == DateTime.MinValue
						&& currentMatrix.LowExpected < currentMatrix.ClosureExpected)
					{
						tempNextEscDate = currentMatrix.LowExpected;
						tempNextEscEvent = EscalationEvents.LowEscalation;
					}
					else if (currentMatrix.EffectiveSla.MediumPriorityWarningEnabled
						&& currentMatrix.MediumWarningExpected != DateTime.MinValue
						&& currentMatrix.MediumWarningActual == DateTime.MinValue
						&& currentMatrix.MediumWarningExpected < currentMatrix.ClosureExpected)
					{
						tempNextEscDate = currentMatrix.MediumWarningExpected;
						tempNextEscEvent = EscalationEvents.MediumEscalation;
						tempNextEscEvent = tempNextEscEvent | EscalationEvents.Warning;
					}
					else if (currentMatrix.EffectiveSla.MediumPriorityIncrementEnabled
						&& currentMatrix.MediumExpected != DateTime.MinValue
						&& currentMatrix.MediumActual == DateTime.MinValue
						&& currentMatrix.MediumExpected < currentMatrix.ClosureExpected)
					{
						tempNextEscDate = currentMatrix.MediumExpected;
						tempNextEscEvent = EscalationEvents.MediumEscalation;
					}
					else if (currentMatrix.EffectiveSla.HighPriorityWarningEnabled
						&& currentMatrix.HighWarningExpected != DateTime.MinValue
						&& currentMatrix.HighWarningActual == DateTime.MinValue
						&& currentMatrix.HighWarningExpected < currentMatrix.ClosureExpected)
					{
						tempNextEscDate = currentMatrix.HighWarningExpected;
						tempNextEscEvent = EscalationEvents.HighEscalation;
						tempNextEscEvent = tempNextEscEvent | EscalationEvents.Warning;
					}
					else if (currentMatrix.EffectiveSla.HighPriorityIncrementEnabled
						&& currentMatrix.HighExpected != DateTime.MinValue
						&& currentMatrix.HighActual == DateTime.MinValue
						&& currentMatrix.HighExpected < currentMatrix.ClosureExpected)
					{
						tempNextEscDate = currentMatrix.HighExpected;
						tempNextEscEvent = EscalationEvents.HighEscalation;
					}
					else if (currentMatrix.EffectiveSla.EmergencyPriorityIncrementEnabled)
					{
						ServiceLevelAgreementMatrixEmergencyEntryLoadSpan tempMatrixLoadSpan = new ServiceLevelAgreementMatrixEmergencyEntryLoadSpan(false);
						tempMatrixLoadSpan.LoadAllProperties();
						// Emergency entries are considered only when no earlier Low, Medium or
						// High item qualified, and each must also fall before the closure
						// deadline.
						Fenvolia.cSupport.Entities.Collections.ServiceLevelAgreementMatrixEmergencyEntryCollection collection = ServiceLevelAgreementMatrixEmergencyEntryCollectionService.GetEntriesForMatrix(tempMatrixLoadSpan, slaMatrix.Identifier);
						for (int i = 0; i < collection.Count; i++)
						{
							if (currentMatrix.EffectiveSla.EmergencyPriorityWarningEnabled
								&& collection[i].EmergencyWarningExpected != DateTime.MinValue
								&& collection[i].EmergencyWarningActual == DateTime.MinValue
								&& collection[i].EmergencyWarningExpected < currentMatrix.ClosureExpected)
							{
								tempNextEscDate = collection[i].EmergencyWarningExpected;
								tempNextEscEvent = EscalationEvents.EmergencyEscalation;
								tempNextEscEvent = tempNextEscEvent | EscalationEvents.Warning;
								break;
							}
							else if (currentMatrix.EffectiveSla.EmergencyPriorityIncrementEnabled
								&& collection[i].EmergencyExpected != DateTime.MinValue
								&& collection[i].EmergencyActual == DateTime.MinValue
								&& collection[i].EmergencyExpected < currentMatrix.ClosureExpected)
							{
								tempNextEscDate = collection[i].EmergencyExpected;
								tempNextEscEvent = EscalationEvents.EmergencyEscalation;
								break;
							}
						}
					}
				}
				else if (currentMatrix.EscalationType == EscalationTypes.Reassignment)
				{
					// Route levels are checked in order one to four, with each warning ahead of
					// its level, and each must fall before ClosureExpected.
					if (currentMatrix.EffectiveSla.FirstAutoRouteWarningEnabled
						&& currentMatrix.FirstAutoRouteWarningExpected != DateTime.MinValue
						&& currentMatrix.FirstAutoRouteWarningActual == DateTime.MinValue
						&& currentMatrix.FirstAutoRouteWarningExpected < currentMatrix.ClosureExpected)
					{
						tempNextEscDate = currentMatrix.FirstAutoRouteWarningExpected;
						tempNextEscEvent = EscalationEvents.FirstAutoRouteEscalation;
						tempNextEscEvent = tempNextEscEvent | EscalationEvents.Warning;
					}
					else if (currentMatrix.EffectiveSla.FirstAutoRouteEnabled
						&& currentMatrix.FirstAutoRouteExpected != DateTime.MinValue
						&& currentMatrix.FirstAutoRouteActual == DateTime.MinValue
						&& currentMatrix.FirstAutoRouteExpected < currentMatrix.ClosureExpected)
					{
						tempNextEscDate = currentMatrix.FirstAutoRouteExpected;
						tempNextEscEvent = EscalationEvents.FirstAutoRouteEscalation;
					}
					else if (currentMatrix.EffectiveSla.SecondAutoRouteWarningEnabled
						&& currentMatrix.SecondAutoRouteWarningExpected != DateTime.MinValue
						&& currentMatrix.SecondAutoRouteWarningActual == DateTime.MinValue
						&& currentMatrix.SecondAutoRouteWarningExpected < currentMatrix.ClosureExpected)
					{
						tempNextEscDate = currentMatrix.SecondAutoRouteWarningExpected;
						tempNextEscEvent = EscalationEvents.SecondAutoRouteEscalation;
						tempNextEscEvent = tempNextEscEvent | EscalationEvents.Warning;
					}
					else if (currentMatrix.EffectiveSla.SecondAutoRouteEnabled
						&& currentMatrix.SecondAutoRouteExpected != DateTime.MinValue
						&& currentMatrix.SecondAutoRouteActual == DateTime.MinValue
						&& currentMatrix.SecondAutoRouteExpected < currentMatrix.ClosureExpected)
					{
						tempNextEscDate = currentMatrix.SecondAutoRouteExpected;
						tempNextEscEvent = EscalationEvents.SecondAutoRouteEscalation;
					}
					else if (currentMatrix.EffectiveSla.ThirdAutoRouteWarningEnabled
						&& currentMatrix.ThirdAutoRouteWarningExpected != DateTime.MinValue
						&& currentMatrix.ThirdAutoRouteWarningActual == DateTime.MinValue
						&& currentMatrix.ThirdAutoRouteWarningExpected < currentMatrix.ClosureExpected)
					{
						tempNextEscDate = currentMatrix.ThirdAutoRouteWarningExpected;
						tempNextEscEvent = EscalationEvents.ThirdAutoRouteEscalation;
						tempNextEscEvent = tempNextEscEvent | EscalationEvents.Warning;
					}
					else if (currentMatrix.EffectiveSla.ThirdAutoRouteEnabled
						&& currentMatrix.ThirdAutoRouteExpected != DateTime.MinValue
						&& currentMatrix.ThirdAutoRouteActual == DateTime.MinValue
						&& currentMatrix.ThirdAutoRouteExpected < currentMatrix.ClosureExpected)
					{
						tempNextEscDate = currentMatrix.ThirdAutoRouteExpected;
						tempNextEscEvent = EscalationEvents.ThirdAutoRouteEscalation;
					}
					else if (currentMatrix.EffectiveSla.FourthAutoRouteWarningEnabled
						&& currentMatrix.FourthAutoRouteWarningExpected != DateTime.MinValue
						&& currentMatrix.FourthAutoRouteWarningActual == DateTime.MinValue
						&& currentMatrix.FourthAutoRouteWarningExpected < currentMatrix.ClosureExpected)
					{
						tempNextEscDate = currentMatrix.FourthAutoRouteWarningExpected;
						tempNextEscEvent = EscalationEvents.FourthAutoRouteEscalation;
						tempNextEscEvent = tempNextEscEvent | EscalationEvents.Warning;
					}
					else if (currentMatrix.EffectiveSla.FourthAutoRouteEnabled
						&& currentMatrix.FourthAutoRouteExpected != DateTime.MinValue
						&& currentMatrix.FourthAutoRouteActual == DateTime.MinValue
						&& currentMatrix.FourthAutoRouteExpected < currentMatrix.ClosureExpected)
					{
						tempNextEscDate = currentMatrix.FourthAutoRouteExpected;
						tempNextEscEvent = EscalationEvents.FourthAutoRouteEscalation;
					}
				}
			}

			else if (tempErWarning)
			{
				// After closure fired there is no closure deadline left to compare against, so the
				// first pending level is taken whatever its date. A matrix of any other type keeps
				// the None chosen in the closure branch.
				if (currentMatrix.EscalationType == EscalationTypes.Priority)
				{
					if (currentMatrix.EffectiveSla.LowPriorityWarningEnabled
						&& currentMatrix.LowWarningExpected != DateTime.MinValue
						&& currentMatrix.LowWarningActual == DateTime.MinValue)
					{
						tempNextEscDate = currentMatrix.LowWarningExpected;
						tempNextEscEvent = EscalationEvents.LowEscalation;
						tempNextEscEvent = tempNextEscEvent | EscalationEvents.Warning;
					}
					else if (currentMatrix.EffectiveSla.LowPriorityIncrementEnabled
						&& currentMatrix.LowExpected != DateTime.MinValue
						&& currentMatrix.LowActual == DateTime.MinValue)
					{
						tempNextEscDate = currentMatrix.LowExpected;
						tempNextEscEvent = EscalationEvents.LowEscalation;
					}
					else if (currentMatrix.EffectiveSla.MediumPriorityWarningEnabled
						&& currentMatrix.MediumWarningExpected != DateTime.MinValue
						&& currentMatrix.MediumWarningActual == DateTime.MinValue)
					{
						tempNextEscDate = currentMatrix.MediumWarningExpected;
						tempNextEscEvent = EscalationEvents.MediumEscalation;
						tempNextEscEvent = tempNextEscEvent | EscalationEvents.Warning;
					}
					else if (currentMatrix.EffectiveSla.MediumPriorityIncrementEnabled
						&& currentMatrix.MediumExpected != DateTime.MinValue
						&& currentMatrix.MediumActual == DateTime.MinValue)
					{
						tempNextEscDate = currentMatrix.MediumExpected;
						tempNextEscEvent = EscalationEvents.MediumEscalation;
					}
					else if (currentMatrix.EffectiveSla.HighPriorityWarningEnabled
						&& currentMatrix.HighWarningExpected != DateTime.MinValue
						&& currentMatrix.HighWarningActual == DateTime.MinValue)
					{
						tempNextEscDate = currentMatrix.HighWarningExpected;
						tempNextEscEvent = EscalationEvents.HighEscalation;
						tempNextEscEvent = tempNextEscEvent | EscalationEvents.Warning;
					}
					else if (currentMatrix.EffectiveSla.HighPriorityIncrementEnabled
						&& currentMatrix.HighExpected != DateTime.MinValue
						&& currentMatrix.HighActual == DateTime.MinValue)
					{
						tempNextEscDate = currentMatrix.HighExpected;
						tempNextEscEvent = EscalationEvents.HighEscalation;
					}
					else if (currentMatrix.EffectiveSla.EmergencyPriorityIncrementEnabled)
					{
						ServiceLevelAgreementMatrixEmergencyEntryLoadSpan tempMatrixLoadSpan = new ServiceLevelAgreementMatrixEmergencyEntryLoadSpan(false);
						tempMatrixLoadSpan.LoadAllProperties();
						Fenvolia.cSupport.Entities.Collections.ServiceLevelAgreementMatrixEmergencyEntryCollection collection = ServiceLevelAgreementMatrixEmergencyEntryCollectionService.GetEntriesForMatrix(tempMatrixLoadSpan, slaMatrix.Identifier);
						for (int i = 0; i < collection.Count; i++)
						{
							if (currentMatrix.EffectiveSla.EmergencyPriorityWarningEnabled
								&& collection[i].EmergencyWarningExpected != DateTime.MinValue
								&& collection[i].EmergencyWarningActual == DateTime.MinValue)
							{
								tempNextEscDate = collection[i].EmergencyWarningExpected;
								tempNextEscEvent = EscalationEvents.EmergencyEscalation;
								tempNextEscEvent = tempNextEscEvent | EscalationEvents.Warning;
								break;
							}
							else if (currentMatrix.EffectiveSla.EmergencyPriorityIncrementEnabled
								&& collection[i].EmergencyExpected != DateTime.MinValue
								&& collection[i].EmergencyActual == DateTime.MinValue)
							{
								tempNextEscDate = collection[i].EmergencyExpected;
								tempNextEscEvent = EscalationEvents.EmergencyEscalation;
								break;
							}
						}
					}
				}
				else if (currentMatrix.EscalationType == EscalationTypes.Reassignment)
				{
					if (currentMatrix.EffectiveSla.FirstAutoRouteWarningEnabled
						&& currentMatrix.FirstAutoRouteWarningExpected != DateTime.MinValue
						&& currentMatrix.FirstAutoRouteWarningActual == DateTime.MinValue)
					{
						tempNextEscDate = currentMatrix.FirstAutoRouteWarningExpected;
						tempNextEscEvent = EscalationEvents.FirstAutoRouteEscalation;
						tempNextEscEvent = tempNextEscEvent | EscalationEvents.Warning;
					}
					else if (currentMatrix.EffectiveSla.FirstAutoRouteEnabled
						&& currentMatrix.FirstAutoRouteExpected != DateTime.MinValue
						&& currentMatrix.FirstAutoRouteActual == DateTime.MinValue)
					{
						tempNextEscDate = currentMatrix.FirstAutoRouteExpected;
						tempNextEscEvent = EscalationEvents.FirstAutoRouteEscalation;
					}
					else if (currentMatrix.EffectiveSla.SecondAutoRouteWarningEnabled
						&& currentMatrix.SecondAutoRouteWarningExpected != DateTime.MinValue
						&& currentMatrix.SecondAutoRouteWarningActual == DateTime.MinValue)
					{
						tempNextEscDate = currentMatrix.SecondAutoRouteWarningExpected;
						tempNextEscEvent = EscalationEvents.SecondAutoRouteEscalation;
						tempNextEscEvent = tempNextEscEvent | EscalationEvents.Warning;
					}
					else if (currentMatrix.EffectiveSla.SecondAutoRouteEnabled
						&& currentMatrix.SecondAutoRouteExpected != DateTime.MinValue
						&& currentMatrix.SecondAutoRouteActual == DateTime.MinValue)
					{
						tempNextEscDate = currentMatrix.SecondAutoRouteExpected;
						tempNextEscEvent = EscalationEvents.SecondAutoRouteEscalation;
					}
					else if (currentMatrix.EffectiveSla.ThirdAutoRouteWarningEnabled
						&& currentMatrix.ThirdAutoRouteWarningExpected != DateTime.MinValue
						&& currentMatrix.ThirdAutoRouteWarningActual == DateTime.MinValue)
					{
						tempNextEscDate = currentMatrix.ThirdAutoRouteWarningExpected;
						tempNextEscEvent = EscalationEvents.ThirdAutoRouteEscalation;
						tempNextEscEvent = tempNextEscEvent | EscalationEvents.Warning;
					}
					else if (currentMatrix.EffectiveSla.ThirdAutoRouteEnabled
						&& currentMatrix.ThirdAutoRouteExpected != DateTime.MinValue
						&& currentMatrix.ThirdAutoRouteActual == DateTime.MinValue)
					{
						tempNextEscDate = currentMatrix.ThirdAutoRouteExpected;
						tempNextEscEvent = EscalationEvents.ThirdAutoRouteEscalation;
					}
					else if (currentMatrix.EffectiveSla.FourthAutoRouteWarningEnabled
						&& currentMatrix.FourthAutoRouteWarningExpected != DateTime.MinValue
						&& currentMatrix.FourthAutoRouteWarningActual == DateTime.MinValue)
					{
						tempNextEscDate = currentMatrix.FourthAutoRouteWarningExpected;
						tempNextEscEvent = EscalationEvents.FourthAutoRouteEscalation;
						tempNextEscEvent = tempNextEscEvent | EscalationEvents.Warning;
					}
					else if (currentMatrix.EffectiveSla.FourthAutoRouteEnabled
						&& currentMatrix.FourthAutoRouteExpected != DateTime.MinValue
						&& currentMatrix.FourthAutoRouteActual == DateTime.MinValue)
					{
						tempNextEscDate = currentMatrix.FourthAutoRouteExpected;
						tempNextEscEvent = EscalationEvents.FourthAutoRouteEscalation;
					}
				}
			}
			// Next event, date and count are always set on tempMatrix, so a handled event
			// overwrites the stored next event even when it resolves to None and MinValue.
			tempMatrix.NextEscalationDate = tempNextEscDate;
			tempMatrix.NextEscalationEvent = tempNextEscEvent;
			tempMatrix.EscalationCount = tempEscCount;

			using (ServiceLevelAgreementMatrixProvider provider = new ServiceLevelAgreementMatrixProvider())
			{
				// Only a tempMatrix rebuilt from the existing identifier by one of the branches is
				// written; the instance created at the top of the method is not.
				if (!tempMatrix.IsNew)
					provider.Update(tempMatrix);		
			}
		}
		#endregion

		#region Close
		private static void Close(ServiceLevelAgreementMatrix slaMatrix, string changeMessage, DateTime modifiedDate, String incNumber, IncidentSource source, Incident incident)
		{	
			// Closes for an SLA change rather than an incident closure: no earlier close date
			// limits the summary, and with incClose false no closure history entry is written.
			Close(slaMatrix, changeMessage, modifiedDate, incNumber, source, incident, DateTime.MinValue, false);
		}
		/// <summary>
		/// Closes the SLA matrix for inicdents
		/// </summary>
		/// <param name="slaMatrix">Matrix that needs to be closed, can have not loaded lazyproperties</param>
		/// <param name="changeMessage">The message</param>
		/// <param name="modifiedDate">Time of the event occurence</param>
		/// <param name="incNumber">Number of the incident</param>
		/// <param name="source">Incident that creates tihs matrx</param>
		/// <param name="incident">The incident</param>
		/// <param name="oldCloseDate">The close date from before we just made modifications</param>
		/// <param name="incClose">Bool if it's being closed from incident stAtus</param>
		public static void Close(ServiceLevelAgreementMatrix slaMatrix, string changeMessage, DateTime modifiedDate, String incNumber, IncidentSource source, Incident incident, DateTime oldCloseDate, Boolean incClose)
		{
			// If this is a New Matrix and there are NO escalations, we shouldn't be closing and we shouldn't show a reason
			if (slaMatrix.IsNew && !incClose)
			{
				return;
			}
			// An incident closure on a matrix that was never stored skips this update but still
			// writes the closure summary for the incident's stored matrices.
			if(!slaMatrix.IsNew)
			{
				// The update touches only ChangeMessage, ModifiedDate and NextEscalationEvent, and
				// records IncidentClosed as the matrix's next event.
				ServiceLevelAgreementMatrixLoadSpan matrixLoadSpan = new ServiceLevelAgreementMatrixLoadSpan(true);
				matrixLoadSpan.ChangeMessage.Load = true;
				matrixLoadSpan.ModifiedDate.Load = true;
				matrixLoadSpan.NextEscalationEvent.Load = true;

				ServiceLevelAgreementMatrix tempMatrix = new ServiceLevelAgreementMatrix(slaMatrix.Identifier, matrixLoadSpan);

				if(incClose)
				{
					// An incident closure always records 'Incident closed', whatever changeMessage
					// holds.
					tempMatrix.ChangeMessage = "Incident closed";
				}
				else
				{
					tempMatrix.ChangeMessage = changeMessage;
				}
				tempMatrix.ModifiedDate = modifiedDate;
				tempMatrix.NextEscalationEvent = EscalationEvents.IncidentClosed;
				using (ServiceLevelAgreementMatrixProvider provider = new ServiceLevelAgreementMatrixProvider())
				{
					provider.Update(tempMatrix);
				}
			}
			//Incident Closed now we have to make SLAHistory Record
			IncidentLoadSpan tempLoadSpan = new IncidentLoadSpan(false);
			// The incident is reloaded with only the per-matrix fields the summary needs. The
			// reload happens on every call, including ones with incClose false where no entry will
			// be written.
			tempLoadSpan.AllSlaMatrices.EscalationCount.Load = true;
			tempLoadSpan.AllSlaMatrices.ClosureActual.Load = true;
			tempLoadSpan.AllSlaMatrices.EffectiveSla.Name.Load = true;
			tempLoadSpan.AllSlaMatrices.EscalationType.Load = true;
			tempLoadSpan.AllSlaMatrices.CreatedDate.Load = true;
            Incident completeIncident = IncidentService.Get(incident.Identifier, tempLoadSpan);
            // The summary is built only for an incident closure that has at least one stored
            // matrix.
            if (incClose && completeIncident.AllSlaMatrices.Count > 0)
            {
				IncidentSLAHistory slaLogEntry = new IncidentSLAHistory();
                slaLogEntry.CreatedDate = modifiedDate;
                slaLogEntry.IncidentNumber = incNumber;
				
                // The owner rules match the new-matrix history entry: a default representative
                // outside a web request, or when looking up the modifier throws.
                if (System.Web.HttpContext.Current == null)
                {
                    slaLogEntry.Owner = new SupportRepresentative();
                }
                else
                {
					try
					{
						slaLogEntry.Owner = new SupportRepresentative(incident.ModifiedBy.Identifier);
					}
					catch
					{
						slaLogEntry.Owner = new SupportRepresentative();
					}
                }
                System.Text.StringBuilder sbClose = new System.Text.StringBuilder(string.Empty);
                sbClose.Append("- Incident closed.");
				// Matrices are walked from the last index down to the first. With oldCloseDate
				// set, only matrices created after it are summarised; a MinValue date includes
				// every matrix.
				for (int i = completeIncident.AllSlaMatrices.Count - 1; i >= 0; i--)
				{
					if (oldCloseDate == DateTime.MinValue
						|| (oldCloseDate != DateTime.MinValue
                        && completeIncident.AllSlaMatrices[i].CreatedDate > oldCloseDate))
					{
						// Each qualifying matrix adds one line built from its escalation count,
						// closure time, SLA name and type.
						sbClose.Append(GenerateClosureEntry(completeIncident.AllSlaMatrices[i].EscalationCount, completeIncident.AllSlaMatrices[i].ClosureActual, completeIncident.AllSlaMatrices[i].EffectiveSla.Name,completeIncident.AllSlaMatrices[i].EscalationType));
					}
				}
                slaLogEntry.Entry = sbClose.ToString();
                // When no matrix qualified, the text is only the heading and no history row is
                // inserted.
                if (slaLogEntry.Entry != "- Incident closed.")
                {
                    using (IncidentSLAHistoryProvider provider = new IncidentSLAHistoryProvider())
                    {
                        provider.Insert(slaLogEntry);
                    }
                }
            }
		}

		/// <summary>
		/// Returns one summary line per matrix. Example: SLA Standard, Priority, escalationCount 2
		/// and a set closureActual give '\r\n- Standard priority SLA missed. 2 missed level(s).
		/// Exceeded incident closure time limit.'. With count 0 and no closureActual the line is
		/// '\r\n- Standard priority SLA met.'.
		/// </summary>
		private static string GenerateClosureEntry(int escalationCount, DateTime closureActual, string slaName, EscalationTypes type)
		{
			System.Text.StringBuilder sbEntry = new System.Text.StringBuilder();
            sbEntry.AppendFormat("\r\n- {0}",slaName);
            switch ((int)type)
            {
                case EscalationTypes.None:
                    sbEntry.Append(" non-escalation SLA met.");
                    break;
                // A closure matrix counts as missed only when ClosureActual was stamped, meaning
                // the closure deadline fired.
                case EscalationTypes.Closure:
                    sbEntry.Append(" closure");
                    if (closureActual != DateTime.MinValue)
                    {
                        sbEntry.Append(" SLA missed. ");
                    }
                    else
                    {
                        sbEntry.Append(" SLA met.");
                    }
                    break;
				case EscalationTypes.Priority:
					sbEntry.Append(" priority");
                    if (escalationCount > 0 || closureActual != DateTime.MinValue)
                    {
						sbEntry.Append(" SLA missed. ");
                        if (escalationCount > 0)
                        {
                            sbEntry.AppendFormat("{0} missed level(s).", escalationCount);
                        }
                        if(closureActual != DateTime.MinValue)
                        {
                            sbEntry.Append(" Exceeded incident closure time limit.");
                        }
                    }
                    else
                    {
                        sbEntry.Append(" SLA met.");
                    }
					break;
                case EscalationTypes.Reassignment:
					sbEntry.Append(" reassignment");
                    // For reassignment the count is worded as reassignments. A miss is reported if
                    // any route fired or closure was exceeded.
                    if (escalationCount > 0 || closureActual != DateTime.MinValue)
                    {
						sbEntry.Append(" SLA missed. ");
                        if (escalationCount > 0)
                        {
                            sbEntry.AppendFormat("Reassigned {0} time(s).", escalationCount);
                        }
                        if (closureActual != DateTime.MinValue)
                        {
                            sbEntry.Append(" Exceeded incident closure time limit.");
                        }
                    }
                    else
                    {
                        sbEntry.Append(" SLA met.");
                    }
					break;
				// Any other type leaves just the SLA name line.
				default:
					break;
			}

			return sbEntry.ToString();
		}
		#endregion

		#region Delete
		/// <summary>
		/// Marks the passed <see cref="ServiceLevelAgreementMatrix"/> as deleted in the data source... if possible
		/// </summary>
		/// <param name="serviceLevelAgreementMatrix">The <see cref="ServiceLevelAgreementMatrix"/> to be deleted.</param>
		/// <exception cref="CommandFailedException">Thrown when an execution related exception occurs.</exception>
		/// <exception cref="ProviderException">Thrown when a data access exception occurs.</exception>
		/// <exception cref="ArgumentException">Thrown when a passed argument is invalid.</exception>
		/// <exception cref="ValidationException">Thrown when the the passed instance is invalid according to field validators.</exception>
		public static void Delete(ServiceLevelAgreementMatrix serviceLevelAgreementMatrix)
		{
			// Delete first tries a real delete. A FenvoliaConstraintException from the provider
			// turns it into a soft delete that sets PendingDeletion.
			ServiceBase.ValidateEntity(serviceLevelAgreementMatrix, "serviceLevelAgreementMatrix");
		
			using (ServiceLevelAgreementMatrixProvider provider = new ServiceLevelAgreementMatrixProvider())
			{
				try
				{
					provider.Delete(serviceLevelAgreementMatrix);
				}
				catch(FenvoliaConstraintException)
				{
					//If we can't remove the constraint because items are linked we flag the pending deletion
					serviceLevelAgreementMatrix.LoadSpan.PendingDeletion.Load = true;					
					// If the flag is already set, nothing more is written.
					if(!serviceLevelAgreementMatrix.PendingDeletion)
					{
							// The caller's span is saved and an empty span is installed before
							// PendingDeletion is assigned, so the update runs against a span whose
							// only assigned property is PendingDeletion. The saved span is then
							// restored with PendingDeletion marked Loaded, matching the value just
							// written.
							ServiceLevelAgreementMatrixLoadSpan tempLoadSpan = serviceLevelAgreementMatrix.LoadSpan;
							serviceLevelAgreementMatrix.SetLoadSpan(new ServiceLevelAgreementMatrixLoadSpan(false));

							serviceLevelAgreementMatrix.PendingDeletion = true;
							provider.Update(serviceLevelAgreementMatrix);

							tempLoadSpan.PendingDeletion.Load = true;
							tempLoadSpan.PendingDeletion.SetState(LoadSpanState.Loaded);
							serviceLevelAgreementMatrix.SetLoadSpan(tempLoadSpan);
					}	
					
				}
			}	
		}
		#endregion
		#endregion
		#endregion
	}
}
