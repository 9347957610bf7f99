using System;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
	public class ServiceLevelAgreementMatrixEmergencyEntryService : ServiceBase
	{
		private ServiceLevelAgreementMatrixEmergencyEntryService()
		{ 
		}

		public static ServiceLevelAgreementMatrixEmergencyEntry Get(int identifier, ServiceLevelAgreementMatrixEmergencyEntryLoadSpan loadSpan)
		{
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");

			ServiceLevelAgreementMatrixEmergencyEntry serviceLevelAgreementMatrixEmergencyEntry = null;
			using (ServiceLevelAgreementMatrixEmergencyEntryProvider provider = new ServiceLevelAgreementMatrixEmergencyEntryProvider())
			{
				serviceLevelAgreementMatrixEmergencyEntry = provider.Get(identifier, loadSpan);
			}

			return serviceLevelAgreementMatrixEmergencyEntry;
		}

		internal static void Fill(ServiceLevelAgreementMatrixEmergencyEntry serviceLevelAgreementMatrixEmergencyEntry)
		{
			ValidateEntity(serviceLevelAgreementMatrixEmergencyEntry, "serviceLevelAgreementMatrixEmergencyEntry");

			if (serviceLevelAgreementMatrixEmergencyEntry.LoadSpan.LoadProperties)
			{
				using (ServiceLevelAgreementMatrixEmergencyEntryProvider provider = new ServiceLevelAgreementMatrixEmergencyEntryProvider())
				{
                        provider.Fill(serviceLevelAgreementMatrixEmergencyEntry);
                    }
			}
		}

		public static void Save(ServiceLevelAgreementMatrixEmergencyEntry serviceLevelAgreementMatrixEmergencyEntry)
		{
			ValidateEntity(serviceLevelAgreementMatrixEmergencyEntry, "serviceLevelAgreementMatrixEmergencyEntry", false);

			if (!serviceLevelAgreementMatrixEmergencyEntry.LoadSpan.IsDirty)
			{
				return;
			}

			using (ServiceLevelAgreementMatrixEmergencyEntryProvider provider = new ServiceLevelAgreementMatrixEmergencyEntryProvider())
			{
				if (serviceLevelAgreementMatrixEmergencyEntry.IsNew)
				{
					provider.Insert(serviceLevelAgreementMatrixEmergencyEntry);
				}
				else
				{
					provider.Update(serviceLevelAgreementMatrixEmergencyEntry);
				}
			}

				UpdateDirtyLoadSpanStatuses(serviceLevelAgreementMatrixEmergencyEntry.LoadSpan);
			}

		/// <summary>Create an emergency entry to track an Incident's SLA dates</summary>
		/// <param name="incident">The incident to create the SLA entries for</param>
		/// <param name="slaMatrix">The SLA that the incident is under</param>
		/// <param name="creationDate">The datetime of incident creation</param>
		/// <remarks> This computes the number of emergency entries that need to
		/// be created for the incident, and then continues to populate them
		/// by date, taking into account office hours</remarks>
		///	<returns>The first emergency SLA entry created for this Incident</returns>
		public static ServiceLevelAgreementMatrixEmergencyEntry Create(
            Incident incident,
            ServiceLevelAgreementMatrix slaMatrix,
            DateTime creationDate)
		{
			//tell database to load these
			incident.LoadSpan.MissedEmergencyEscalationsCount.Load = true;
			incident.LoadSpan.EffectiveSla.LowPriorityThreshold.Load = true;
			incident.LoadSpan.EffectiveSla.MediumPriorityThreshold.Load = true;
			incident.LoadSpan.EffectiveSla.HighPriorityThreshold.Load = true;
			incident.LoadSpan.EffectiveSla.EmergencyPriorityMaxEscalaions.Load = true;
			incident.LoadSpan.EffectiveSla.EmergencyPriorityThreshold.Load = true;
			incident.LoadSpan.EffectiveSla.EmergencyPriorityWarningInterval.Load = true;

			ServiceLevelAgreementMatrixEmergencyEntry firstEmergency = null;

			int numEscalationsPast = 0;

			//for each lower priority, go past that much
			
            if ((int)incident.Priority < 1) {
				// Lower priorities pass through more tiers. For example, Priority 1 skips this
				// block and adds the Medium and High thresholds, so 4 and 2 give 6. Priority 0
				// adds all three, and 3 or above adds none.
				numEscalationsPast += incident.EffectiveSla.LowPriorityThreshold;
			}
            if ((int)incident.Priority < 2) {
				numEscalationsPast += incident.EffectiveSla.MediumPriorityThreshold;
			}
            if ((int)incident.Priority < 3) {
				numEscalationsPast += incident.EffectiveSla.HighPriorityThreshold;
			}

			//deal withthe emergencies
			int emergenciesLeft = incident.EffectiveSla.EmergencyPriorityMaxEscalaions - incident.MissedEmergencyEscalationsCount;

			// A zero or negative emergenciesLeft skips the loop, and the method returns null.
			// Otherwise one entry is saved per remaining escalation.
			for (int emergencyCounter = 1; emergencyCounter <= emergenciesLeft; emergencyCounter++) {
				ServiceLevelAgreementMatrixEmergencyEntry newEntry = new ServiceLevelAgreementMatrixEmergencyEntry();

				// Escalation n lies n emergency thresholds past the lower tiers. For example, with
				// 6 past, a threshold of 3 and a counter of 2, 12 is passed to
				// GetMinutesToEscalation.
				newEntry.EmergencyExpected = creationDate.AddMinutes(
						ServiceLevelAgreementService.GetMinutesToEscalation(
							creationDate,
							incident.EffectiveSla,
							numEscalationsPast + incident.EffectiveSla.EmergencyPriorityThreshold * emergencyCounter));

				if (incident.EffectiveSla.EmergencyPriorityWarningEnabled) {
					// The warning falls one warning interval earlier. With an interval of 1, the
					// example above passes 11.
					newEntry.EmergencyWarningExpected = creationDate.AddMinutes(
							ServiceLevelAgreementService.GetMinutesToEscalation(
								creationDate,
								incident.EffectiveSla,
								numEscalationsPast + incident.EffectiveSla.EmergencyPriorityThreshold * emergencyCounter - incident.EffectiveSla.EmergencyPriorityWarningInterval));
				}

				// The matrix identifier comes from slaMatrix, while the timings come from
				// incident.EffectiveSla.
				newEntry.SlaMatrixId = slaMatrix.Identifier;

				// Each entry is saved on its own with no enclosing transaction. An exception stops
				// the loop with the earlier entries already stored.
				Save(newEntry);

				//save the first for return
				if (emergencyCounter == 1) {
					firstEmergency = newEntry;
				}
			}

			return firstEmergency;
		}

		public static void Delete(ServiceLevelAgreementMatrixEmergencyEntry serviceLevelAgreementMatrixEmergencyEntry)
		{
			ValidateEntity(serviceLevelAgreementMatrixEmergencyEntry, "serviceLevelAgreementMatrixEmergencyEntry");

			using (ServiceLevelAgreementMatrixEmergencyEntryProvider provider = new ServiceLevelAgreementMatrixEmergencyEntryProvider())
			{
				// Only a constraint conflict is handled here; other exceptions from Delete
				// propagate.
				try {
					provider.Delete(serviceLevelAgreementMatrixEmergencyEntry);
				} catch (Fenvolia.Exceptions.FenvoliaConstraintException) {
					//if deleting caused a constraint conflict:
					//replace old with deletion which doesn't attempt to load the broken
					//foreign keys.
					//actual checking to ensure the emergency entry is still active is done elsewhere

					serviceLevelAgreementMatrixEmergencyEntry.LoadSpan.PendingDeletion.Load = true;

					// An entry already pending deletion gets no further write.
					if (!serviceLevelAgreementMatrixEmergencyEntry.PendingDeletion)
					{
						// A fresh span built with false is swapped in for the update. The original
						// span is restored afterwards with PendingDeletion marked loaded.
						var loadSpan = serviceLevelAgreementMatrixEmergencyEntry.LoadSpan;
						serviceLevelAgreementMatrixEmergencyEntry.SetLoadSpan(new ServiceLevelAgreementMatrixEmergencyEntryLoadSpan(false));
						serviceLevelAgreementMatrixEmergencyEntry.PendingDeletion = true;
						provider.Update(serviceLevelAgreementMatrixEmergencyEntry);
						//reset and mark field as loaded
						loadSpan.PendingDeletion.Load = true;
						loadSpan.PendingDeletion.SetState(LoadSpanState.Loaded);
						serviceLevelAgreementMatrixEmergencyEntry.SetLoadSpan(loadSpan);
					}
				}
			}
		}
	}
}
