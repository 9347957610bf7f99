using System;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
    /// <summary>
    /// Contains members for retrieving, saving, and deleting IncidentCustomNotification entities.
    /// </summary>
    public class IncidentCustomNotificationService : ServiceBase
    {
        /// <summary>
        /// All members are static; the private constructor prevents instances.
        /// </summary>
        private IncidentCustomNotificationService() { }

        #region Get Methods

        /// <summary>
        /// Returns a IncidentCustomNotification entity based on its key properties.
        /// </summary>
        /// <param name="identifier">The unique identifier of the IncidentCustomNotification to return.</param>
        /// <param name="loadSpan">An object defining the properties to load in the returned IncidentCustomNotification entity.</param>
        /// <returns>A IncidentCustomNotification entity.</returns>
        /// <exception cref="System.ArgumentException">Thrown when the identifier parameter value is invalid.</exception>
        /// <exception cref="System.ArgumentNullException">Thrown when a required parameter is not supplied with a valid value.</exception>
        public static IncidentCustomNotification Get(int identifier, IncidentCustomNotificationLoadSpan loadSpan)
        {
            // validate parameters
            ServiceBase.ValidateIdentifier(identifier);
            // The identifier is validated before the load span, so its error wins when both are
            // bad.
            ServiceBase.ValidateLoadSpan(loadSpan, "loadSpan");

            // initialize the return value
            IncidentCustomNotification incidentCustomNotification = null;

            // get the incident custom notification from the provider
            using (IncidentCustomNotificationProvider provider = new IncidentCustomNotificationProvider())
            {
                // No related entities are filled after this call; the result goes back exactly as
                // the provider built it.
                incidentCustomNotification = provider.Get(identifier, loadSpan);
            }

            // return the incident custom notification
            return incidentCustomNotification;
        }

        /// <summary>
        /// Called by other services for a related incident custom notification; skipped when the
        /// span does not ask for properties.
        /// </summary>
        internal static void Fill(IncidentCustomNotification incidentCustomNotification)
        {
            // validate parameters
            ServiceBase.ValidateEntity(incidentCustomNotification, "incidentCustomNotification");

            // get the incident custom notification from the provider
            if (incidentCustomNotification.LoadSpan.LoadProperties)
            {
                using (IncidentCustomNotificationProvider provider = new IncidentCustomNotificationProvider())
                {
                    provider.Fill(incidentCustomNotification);
                }
            }
        }

        #endregion

        #region Save Methods

        /// <summary>
        /// Saves a IncidentCustomNotification entity.
        /// </summary>
        /// <param name="incidentCustomNotification">The IncidentCustomNotification to save.</param>
        /// <exception cref="System.ArgumentException">Thrown when the identifier parameter value is invalid.</exception>
        /// <exception cref="System.ArgumentNullException">Thrown when a required parameter is not supplied with a valid value.</exception>
        public static void Save(IncidentCustomNotification incidentCustomNotification)
        {
            // validate parameters
            ServiceBase.ValidateEntity(incidentCustomNotification, "incidentCustomNotification", false);

            // exit if the entity has not been changed
            if (!incidentCustomNotification.LoadSpan.IsDirty)
                return;

            // verify required properties are explicitly assigned a value
            if (incidentCustomNotification.IsNew && incidentCustomNotification.LoadSpan.NotificationEvent.State != LoadSpanState.Dirty)
                throw new ArgumentException("The field is required and must be assigned a value.", "NotificationEvent");

            // Only assignment is required on insert; neither NotificationEvent nor Recipients is
            // checked for null or empty here, and on update they are not checked at all.
            if (incidentCustomNotification.IsNew && incidentCustomNotification.LoadSpan.Recipients.State != LoadSpanState.Dirty)
                throw new ArgumentException("The field is required and must be assigned a value.", "Recipients");

            // insert or update the incident custom notification
            using (IncidentCustomNotificationProvider provider = new IncidentCustomNotificationProvider())
            {
                // NotificationEvent and Recipients must be assigned before an insert, as checked
                // above; an update may change any subset.
                if (incidentCustomNotification.IsNew)
                {
                    provider.Insert(incidentCustomNotification);
                 }
                else
                {
                    provider.Update(incidentCustomNotification);
                }
            }

            // Reached only when the insert or update did not throw, so a failed save leaves the
            // span as it was.
            UpdateDirtyLoadSpanStatuses(incidentCustomNotification.LoadSpan);
        }

        #endregion

        #region CustomLoad Methods

        /// <summary>
        /// Retrieves an incident custom notification entity for incidents given an incident event and requester information
        /// </summary>
        public static IncidentCustomNotification GetForEventTypeAndRecipient(IncidentCustomNotificationLoadSpan loadSpan, IncidentNotifcationEvent eventType, IncidentNotificationRecipient recipient)
        {
            // validate loadSpan
            ServiceBase.ValidateLoadSpan(loadSpan, "loadSpan");

            IncidentCustomNotification incidentCustomNotification = null;

            using (IncidentCustomNotificationProvider provider = new IncidentCustomNotificationProvider())
            {
                // eventType and recipient are passed through without validation; only the load
                // span is checked.
                incidentCustomNotification = provider.GetForEventTypeAndRecipient(loadSpan, eventType, recipient);

            }
            // Returned as the provider gives it; no related entities are filled and no null check
            // is made.
            return incidentCustomNotification;
        }
        #endregion

        #region Delete Methods

        /// <summary>
        /// Deletes a IncidentCustomNotification entity.
        /// </summary>
        /// <param name="incidentCustomNotification">The IncidentCustomNotification entity to delete.</param>
        /// <exception cref="System.ArgumentNullException">Thrown when a required parameter is not supplied with a valid value.</exception>
        public static void Delete(IncidentCustomNotification incidentCustomNotification)
        {
            // validate parameters
            ServiceBase.ValidateEntity(incidentCustomNotification, "incidentCustomNotification");

            // delete the incident custom notification
            using (IncidentCustomNotificationProvider provider = new IncidentCustomNotificationProvider())
            {
                // Delete does not consult the dirty state; a validated entity is always passed to
                // the provider.
                provider.Delete(incidentCustomNotification);
            }
        }

        #endregion
    }
}
