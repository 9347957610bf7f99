using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
    /// <summary>
    /// Contains static methods for retrieving objects from, and saving them to persistent storage.
    /// </summary>
    public class PriorityTimelineEventService : ServiceBase
    {

        #region Constructors

        #region PriorityTimelineEventService
        /// <summary>
        /// Initializes a new instance of the <see cref="PriorityTimelineEventService"/> class.
        /// </summary>
        private PriorityTimelineEventService()
        {
        }
        #endregion

        #endregion




        #region Methods

        #region Get
        /// <summary>
        /// Gets an instance of <see cref="PriorityTimelineEvent"/> whose <see cref="PriorityTimelineEvent.Identifier"/> matches the specified value.
        /// </summary>
        /// <param name="identifier">The identifier that is used to identify the instance of <see cref="PriorityTimelineEvent"/> to return.</param>
        /// <param name="loadSpan">Describes the properties of the <see cref="PriorityTimelineEvent"/> to load.</param>
        /// <returns>An instance of <see cref="PriorityTimelineEvent"/>.</returns>
        public static PriorityTimelineEvent Get(int identifier, PriorityTimelineEventLoadSpan loadSpan)
        {
            // The identifier and the load span are checked before a provider is created, so an
            // invalid request never opens one.
            ValidateIdentifier(identifier);
            ValidateLoadSpan(loadSpan, "loadSpan");

            PriorityTimelineEvent priorityTimelineEvent = null;
            using (PriorityTimelineEventProvider provider = new PriorityTimelineEventProvider())
            {
                priorityTimelineEvent = provider.Get(identifier, loadSpan);
            }

            // Related objects are filled only after this provider's using block has ended. Each of
            // these three lines needs the span for its relation to be Loaded, the related object
            // not to be new, and that relation's LoadProperties to be set. If any one fails, that
            // relation is returned as the provider left it.
            if (priorityTimelineEvent.LoadSpan.Incident.State == LoadSpanState.Loaded && priorityTimelineEvent.Incident.IsNew == false && priorityTimelineEvent.LoadSpan.Incident.LoadProperties == true) IncidentService.Fill(priorityTimelineEvent.Incident);
            if (priorityTimelineEvent.LoadSpan.Problem.State == LoadSpanState.Loaded && priorityTimelineEvent.Problem.IsNew == false && priorityTimelineEvent.LoadSpan.Problem.LoadProperties == true) ProblemService.Fill(priorityTimelineEvent.Problem);
            if (priorityTimelineEvent.LoadSpan.Change.State == LoadSpanState.Loaded && priorityTimelineEvent.Change.IsNew == false && priorityTimelineEvent.LoadSpan.Change.LoadProperties == true) ChangeService.Fill(priorityTimelineEvent.Change);

            return priorityTimelineEvent;
        }
        #endregion

        #region Fill
        /// <summary>
        /// Fills the properties of the specified instance of <see cref="PriorityTimelineEvent"/>.
        /// </summary>
        /// <param name="priorityTimelineEvent">The instance of <see cref="PriorityTimelineEvent"/> to fill.</param>
        internal static void Fill(PriorityTimelineEvent priorityTimelineEvent)
        {
            // Fill is internal and reaches the provider only when the event's own load span asks
            // for properties. Otherwise the call does nothing.
            ValidateEntity(priorityTimelineEvent, "priorityTimelineEvent");

            if (priorityTimelineEvent.LoadSpan.LoadProperties)
            {
                using (PriorityTimelineEventProvider provider = new PriorityTimelineEventProvider())
                {
                    provider.Fill(priorityTimelineEvent);
                }
            }
        }
        #endregion

        #region Save
        /// <summary>
        /// Inserts a new or updates an existing instance of <see cref="PriorityTimelineEvent"/> in persistent storage.
        /// </summary>
        /// <param name="priorityTimelineEvent">The instance of <see cref="PriorityTimelineEvent"/> to insert or update.</param>
        public static void Save(PriorityTimelineEvent priorityTimelineEvent)
        {
            // Save passes false where Fill and Delete use the two-argument form. Save has to let
            // new events through, because it inserts them.
            ValidateEntity(priorityTimelineEvent, "priorityTimelineEvent", false);

            // When nothing is dirty, no provider is opened and the load span statuses are left as
            // they are.
            if (priorityTimelineEvent.LoadSpan.IsDirty == false) return;

            using (PriorityTimelineEventProvider provider = new PriorityTimelineEventProvider())
            {
                if (priorityTimelineEvent.IsNew)
                {
                    provider.Insert(priorityTimelineEvent);
                }
                else
                {
                    provider.Update(priorityTimelineEvent);
                }
            }

            // This is reached only when Insert or Update returned without throwing. A failed save
            // leaves the dirty statuses in place, so the same call can be repeated.
            UpdateDirtyLoadSpanStatuses(priorityTimelineEvent.LoadSpan);
        }
        #endregion

        #region Delete
        /// <summary>
        /// Deletes the specified instance of <see cref="PriorityTimelineEvent"/> from persistent storage.
        /// </summary>
        /// <param name="priorityTimelineEvent">The instance of <see cref="PriorityTimelineEvent"/> to delete.</param>
        public static void Delete(PriorityTimelineEvent priorityTimelineEvent)
        {
            ValidateEntity(priorityTimelineEvent, "priorityTimelineEvent");

            using (PriorityTimelineEventProvider provider = new PriorityTimelineEventProvider())
            {
                provider.Delete(priorityTimelineEvent);
            }
        }
        #endregion

        #endregion

    }
}
