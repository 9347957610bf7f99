/*
 * Reads, completes, saves and deletes StatusTimelineEvent records through static methods. Each
 * method opens its own StatusTimelineEventProvider in a using block, so the provider is disposed
 * when the call ends, even if it throws. Get reads the event with the caller's load span and then
 * asks the services of up to six related records to fill themselves: incident, problem, change and
 * their three statuses. Fill is internal, for services that hold an event inside their own result.
 * Save writes only when the span reports changes, and then updates the span's dirty statuses.
 */
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
    /// <summary>
    /// Implements member functions for manipulating application objects.
    /// </summary>
    public class StatusTimelineEventService : ServiceBase
    {
        // Declare constructor with no parameters so that it can't be instantiated.
        private StatusTimelineEventService()
        {
        }

        /// <summary>
        /// Gets an application object.
        /// </summary>
        /// <param name="identifier">The object database identifier to retrieve.</param>
        /// <param name="loadSpan">The load span of the object to retrieve.</param>
        /// <returns>The application object.</returns>
        public static StatusTimelineEvent Get(int identifier, StatusTimelineEventLoadSpan loadSpan)
        {
            // Both checks run before any provider is created, so an argument they reject costs no
            // database work.
            ValidateIdentifier(identifier);
            ValidateLoadSpan(loadSpan, "loadSpan");

            StatusTimelineEvent statusTimelineEvent = null;

            using (StatusTimelineEventProvider provider = new StatusTimelineEventProvider())
            {
                // The span passed here sets which related objects come back attached and in what
                // state, and the checks below read those states.
                statusTimelineEvent = provider.Get(identifier, loadSpan);
            }

            // A related record is filled only when three things hold. The provider marked it
            // Loaded, it is not new, and its own span asks for properties. A new record has no
            // stored row to read, because Save sends new records to Insert. For example, an
            // Incident span that is Loaded but has LoadProperties false leaves the incident as the
            // provider returned it.
            if (statusTimelineEvent.LoadSpan.Incident.State == LoadSpanState.Loaded && !statusTimelineEvent.Incident.IsNew && statusTimelineEvent.LoadSpan.Incident.LoadProperties)
            {
                // IncidentService.Fill checks the incident's own span again, so anything nested
                // under the incident follows that span, not the event's.
                IncidentService.Fill(statusTimelineEvent.Incident);
            }
            if (statusTimelineEvent.LoadSpan.Problem.State == LoadSpanState.Loaded && !statusTimelineEvent.Problem.IsNew && statusTimelineEvent.LoadSpan.Problem.LoadProperties)
            {
                ProblemService.Fill(statusTimelineEvent.Problem);
            }
            if (statusTimelineEvent.LoadSpan.Change.State == LoadSpanState.Loaded && !statusTimelineEvent.Change.IsNew && statusTimelineEvent.LoadSpan.Change.LoadProperties)
            {
                ChangeService.Fill(statusTimelineEvent.Change);
            }
            if (statusTimelineEvent.LoadSpan.IncidentStatus.State == LoadSpanState.Loaded && !statusTimelineEvent.IncidentStatus.IsNew && statusTimelineEvent.LoadSpan.IncidentStatus.LoadProperties)
            {
                IncidentStatusService.Fill(statusTimelineEvent.IncidentStatus);
            }
            if (statusTimelineEvent.LoadSpan.ProblemStatus.State == LoadSpanState.Loaded && !statusTimelineEvent.ProblemStatus.IsNew && statusTimelineEvent.LoadSpan.ProblemStatus.LoadProperties)
            {
                ProblemStatusService.Fill(statusTimelineEvent.ProblemStatus);
            }
            if (statusTimelineEvent.LoadSpan.ChangeStatus.State == LoadSpanState.Loaded && !statusTimelineEvent.ChangeStatus.IsNew && statusTimelineEvent.LoadSpan.ChangeStatus.LoadProperties)
            {
                ChangeStatusService.Fill(statusTimelineEvent.ChangeStatus);
            }

            // The six checks are independent of each other, and any relation that fails one is
            // returned unchanged.
            return statusTimelineEvent;
        }

        /// <summary>
        /// Fills properties of an application object.
        /// </summary>
        /// <param name="statusTimelineEvent">The application object to complete.</param>
        internal static void Fill(StatusTimelineEvent statusTimelineEvent)
        {
            ValidateEntity(statusTimelineEvent, "statusTimelineEvent");

            // When the span asks for no properties, no provider is opened and the event stays as
            // it is.
            if (statusTimelineEvent.LoadSpan.LoadProperties)
            {
                using (StatusTimelineEventProvider provider = new StatusTimelineEventProvider())
                {
                    provider.Fill(statusTimelineEvent);
                }
            }
        }

        /// <summary>
        /// Saves an application object.
        /// </summary>
        /// <param name="statusTimelineEvent">The application object to save.</param>
        public static void Save(StatusTimelineEvent statusTimelineEvent)
        {
            ValidateEntity(statusTimelineEvent, "statusTimelineEvent", false);

            // An unchanged event returns here without a database call, and its dirty statuses stay
            // untouched.
            if (!statusTimelineEvent.LoadSpan.IsDirty)
            {
                return;
            }

            using (StatusTimelineEventProvider provider = new StatusTimelineEventProvider())
            {
                // IsNew chooses Insert for an event with no stored row and Update for one that has
                // a row.
                if (statusTimelineEvent.IsNew)
                {
                    provider.Insert(statusTimelineEvent);
                }
                else
                {
                    provider.Update(statusTimelineEvent);
                }
            }

            // This is reached only after Insert or Update has returned. If the write throws, the
            // span keeps its dirty marks, so a later Save still sees the changes.
            UpdateDirtyLoadSpanStatuses(statusTimelineEvent.LoadSpan);
        }

        /// <summary>
        /// Deletes an application object.
        /// </summary>
        /// <param name="statusTimelineEvent">The application object to delete.</param>
        public static void Delete(StatusTimelineEvent statusTimelineEvent)
        {
            ValidateEntity(statusTimelineEvent, "statusTimelineEvent");

            // Only the event itself goes to the provider, and none of its related records is
            // deleted here.
            using (StatusTimelineEventProvider provider = new StatusTimelineEventProvider())
            {
                provider.Delete(statusTimelineEvent);
            }
        }
    }
}
