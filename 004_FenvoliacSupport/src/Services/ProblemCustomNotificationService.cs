using System;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services {
    /// <summary>
    /// Provides services for managing Fenvolia.cSupport.Entities.ProblemCustomNotification objects.
    /// </summary>
    public class ProblemCustomNotificationService: ServiceBase {
        #region Constructors

        /// <summary>
        /// This class cannot be instantiated.
        /// </summary>
        private ProblemCustomNotificationService() { }
        #endregion Constructors

        #region Methods

        /// <summary>
        /// Retrieves a Fenvolia.cSupport.Entities.ProblemCustomNotification by its Id.
        /// </summary>
        /// <param name="identifier">The identifier of the Fenvolia.cSupport.Entities.ProblemCustomNotification to retrieve.</param>
        /// <param name="loadSpan">The load span for the Fenvolia.cSupport.Entities.ProblemCustomNotification.</param>
        /// <returns>A Fenvolia.cSupport.Entities.ProblemCustomNotification.</returns>
        public static ProblemCustomNotification Get(int identifier, ProblemCustomNotificationLoadSpan loadSpan) {
            ValidateIdentifier(identifier);
            ValidateLoadSpan(loadSpan, "loadSpan");

            ProblemCustomNotification problemCustomNotification = null;
            using (ProblemCustomNotificationProvider provider = new ProblemCustomNotificationProvider()) {
                problemCustomNotification = provider.Get(identifier, loadSpan);
            }
            // Unlike the correspondence history Get, this does not fill any related entity.
            return problemCustomNotification;
        }

        /// <summary>
        /// Fills a Fenvolia.cSupport.Entities.ProblemCustomNotification with data.
        /// </summary>
        /// <param name="problemCustomNotification">The Fenvolia.cSupport.Entities.ProblemCustomNotification to fill.</param>
        internal static void Fill(ProblemCustomNotification problemCustomNotification) {
            ValidateEntity(problemCustomNotification, "problemCustomNotification");

            /// Fill the properties if required.
            if (problemCustomNotification.LoadSpan.LoadProperties) {
                using (ProblemCustomNotificationProvider provider = new ProblemCustomNotificationProvider()) {
                    provider.Fill(problemCustomNotification);
                }
            }

            return;
        }

        /// <summary>
        /// Saves a Fenvolia.cSupport.Entities.ProblemCustomNotification.
        /// </summary>
        /// <param name="problemCustomNotification">The problem custom notification to save.</param>
        public static void Save(ProblemCustomNotification problemCustomNotification) {
            ValidateEntity(problemCustomNotification, "problemCustomNotification", false);

            /// Save the problem custom notification only if it has changed.
            if (!problemCustomNotification.LoadSpan.IsDirty) {
                return;
            }

            /// Check for null or invalid values.
            if (problemCustomNotification.IsNew && problemCustomNotification.LoadSpan.NotificationEvent.State != LoadSpanState.Dirty) {
                throw new ArgumentException("The field is required and must be assigned a value.", "NotificationEvent");
            }
            if (problemCustomNotification.IsNew && problemCustomNotification.LoadSpan.Recipients.State != LoadSpanState.Dirty) {
                throw new ArgumentException("The field is required and must be assigned a value.", "Recipients");
            }

            /// Call the appropriate provider methods for saving new or existing problem custom notifications.
            using (ProblemCustomNotificationProvider provider = new ProblemCustomNotificationProvider()) {
                // IsNew alone decides between insert and update.
                if (problemCustomNotification.IsNew) {
                    provider.Insert(problemCustomNotification);
                }
                else {
                    provider.Update(problemCustomNotification);
                }
            }

            // This is reached only when the provider call succeeds, so a failed save leaves the
            // span dirty.
            UpdateDirtyLoadSpanStatuses(problemCustomNotification.LoadSpan);
        }

		/// <summary>
		/// This method was designed to obtain a ProblemCustomNotification for a particular Event/Recipient combination.
		/// </summary>
		public static ProblemCustomNotification GetForEventTypeAndRecipient(ProblemCustomNotificationLoadSpan loadSpan
																  , ProblemNotificationEvent eventType
																  , IncidentNotificationRecipient recipient)
		{
            // There is no identifier to validate because the lookup is by event and recipient.
            // eventType and recipient go to the provider unchecked, and the result is whatever the
            // provider returns for that pair.
            ValidateLoadSpan(loadSpan, "loadSpan");

            ProblemCustomNotification problemCustomNotification = null;
            using (ProblemCustomNotificationProvider provider = new ProblemCustomNotificationProvider()) {
				problemCustomNotification = provider.GetForEventTypeAndRecipient(loadSpan, eventType, recipient);
            }
            return problemCustomNotification;
		}
					
        /// <summary>
        /// Deletes a Fenvolia.cSupport.Entities.ProblemCustomNotification.
        /// </summary>
        /// <param name="problemCustomNotification">The Fenvolia.cSupport.Entities.ProblemCustomNotification to delete.</param>
        public static void Delete(ProblemCustomNotification problemCustomNotification) {
            // Delete does not check dirty state, so it runs even for an unchanged entity.
            ValidateEntity(problemCustomNotification, "problemCustomNotification");

            using (ProblemCustomNotificationProvider provider = new ProblemCustomNotificationProvider()) {
                provider.Delete(problemCustomNotification);
            }
            return;
        }
        #endregion Methods
    }
}
