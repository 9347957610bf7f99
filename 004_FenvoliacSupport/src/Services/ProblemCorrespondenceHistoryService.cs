/*
 * Static service that gets, fills, validates and saves, and deletes problem correspondence history
 * records. Each method hands the data work to a new ProblemCorrespondenceHistoryProvider inside a
 * using block, so the provider is disposed before the method goes on. Load span states steer the
 * work: they decide whether Fill loads properties, whether Get also fills the owning
 * representative, and whether Save writes at all. Save checks the required fields before it picks
 * insert or update, then calls UpdateDirtyLoadSpanStatuses on the load span.
 */
using System;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services {
    /// <summary>
    /// Provides services for managing Fenvolia.cSupport.Entities.ProblemCorrespondenceHistory objects.
    /// </summary>
    public class ProblemCorrespondenceHistoryService: ServiceBase {
        #region Constructors

        /// <summary>
        /// This class cannot be instantiated.
        /// </summary>
        private ProblemCorrespondenceHistoryService() { }
        #endregion Constructors

        #region Methods

        /// <summary>
        /// Retrieves a Fenvolia.cSupport.Entities.ProblemCorrespondenceHistory by its Id.
        /// </summary>
        /// <param name="identifier">The identifier of the Fenvolia.cSupport.Entities.ProblemCorrespondenceHistory to retrieve.</param>
        /// <param name="loadSpan">The load span for the Fenvolia.cSupport.Entities.ProblemCorrespondenceHistory.</param>
        /// <returns>A Fenvolia.cSupport.Entities.ProblemCorrespondenceHistory.</returns>
        public static ProblemCorrespondenceHistory Get(int identifier, ProblemCorrespondenceHistoryLoadSpan loadSpan) {
            // Both checks run before any provider is created, so a bad identifier or load span
            // never opens one.
            ValidateIdentifier(identifier);
            ValidateLoadSpan(loadSpan, "loadSpan");

            ProblemCorrespondenceHistory problemCorrespondenceHistory = null;
            // The provider is disposed when this block ends, before the owner is filled below.
            using (ProblemCorrespondenceHistoryProvider provider = new ProblemCorrespondenceHistoryProvider()) {
                problemCorrespondenceHistory = provider.Get(identifier, loadSpan);
            }

            /// Fill required properties.
            if (problemCorrespondenceHistory.LoadSpan.Owner.State == LoadSpanState.Loaded
                    && !problemCorrespondenceHistory.Owner.IsNew
                    && problemCorrespondenceHistory.LoadSpan.Owner.LoadProperties) {
                // The owner is filled only when all three hold: its load span state is Loaded, the
                // owner is not new, and its span asks for properties. A new owner, or one whose
                // span is not Loaded, comes back without this extra fill.
                SupportRepresentativeService.Fill(problemCorrespondenceHistory.Owner);
            }

            return problemCorrespondenceHistory;
        }

        /// <summary>
        /// Fills a Fenvolia.cSupport.Entities.ProblemCorrespondenceHistory with data.
        /// </summary>
        /// <param name="problemCorrespondenceHistory">The Fenvolia.cSupport.Entities.ProblemCorrespondenceHistory to fill.</param>
        internal static void Fill(ProblemCorrespondenceHistory problemCorrespondenceHistory) {
            ValidateEntity(problemCorrespondenceHistory, "problemCorrespondenceHistory");

            /// Fill the properties if required.
            if (problemCorrespondenceHistory.LoadSpan.LoadProperties) {
                // When the span does not ask for properties, no provider is created and the entity
                // is left as it is.
                using (ProblemCorrespondenceHistoryProvider provider = new ProblemCorrespondenceHistoryProvider()) {
                    provider.Fill(problemCorrespondenceHistory);
                }
            }

            return;
        }

        /// <summary>
        /// Saves a Fenvolia.cSupport.Entities.ProblemCorrespondenceHistory.
        /// </summary>
        /// <param name="problemCorrespondenceHistory">The problem correspondence history to save.</param>
        public static void Save(ProblemCorrespondenceHistory problemCorrespondenceHistory) {
            // This call passes an extra false argument that Get, Fill and Delete do not pass.
            ValidateEntity(problemCorrespondenceHistory, "problemCorrespondenceHistory", false);

            /// Save the problem correspondence history only if it has changed.
            if (!problemCorrespondenceHistory.LoadSpan.IsDirty) {
                // An entity with no dirty load span returns here before any field check or
                // provider call, so it is neither validated nor written.
                return;
            }

            /// Check for null or invalid values.
            if (problemCorrespondenceHistory.IsNew && problemCorrespondenceHistory.LoadSpan.CreatedDate.State != LoadSpanState.Dirty) {
                // A new entity must have CreatedDate assigned (its span state Dirty). An existing
                // entity may leave it unassigned and keep its stored value.
                throw new ArgumentException("The field is required and must be assigned a value.", "problemCorrespondenceHistory.CreatedDate");
            }
            if (problemCorrespondenceHistory.LoadSpan.CreatedDate.State == LoadSpanState.Dirty) {
                // Any assigned date other than the two DateTime sentinels passes. For example, a
                // date left at default(DateTime), which equals MinValue, is rejected.
                if (problemCorrespondenceHistory.CreatedDate == DateTime.MinValue || problemCorrespondenceHistory.CreatedDate == DateTime.MaxValue) {
                    throw new ArgumentOutOfRangeException("problemCorrespondenceHistory.CreatedDate", problemCorrespondenceHistory.CreatedDate, "The value is not valid.");
                }
            }

            if (problemCorrespondenceHistory.IsNew && problemCorrespondenceHistory.LoadSpan.Entry.State != LoadSpanState.Dirty) {
                throw new ArgumentException("The field is required and must be assigned a value.", "problemCorrespondenceHistory.Entry");
            }
            if (problemCorrespondenceHistory.LoadSpan.Entry.State == LoadSpanState.Dirty) {
                // Entry and ProblemNumber follow the same pattern. If null, the call throws
                // ArgumentNullException; if exactly String.Empty, it throws
                // ArgumentOutOfRangeException. A value of " " passes both checks.
                if (problemCorrespondenceHistory.Entry == null) {
                    throw new ArgumentNullException("problemCorrespondenceHistory.Entry", "The parameter cannot be null.");
                }
                if (problemCorrespondenceHistory.Entry == System.String.Empty) {
                    throw new ArgumentOutOfRangeException("problemCorrespondenceHistory.Entry", problemCorrespondenceHistory.Entry, "The value is not valid.");
                }
            }

            // Every check finishes before the provider opens. For example, a new entity with
            // CreatedDate and Entry set but no ProblemNumber throws here, and nothing is written.
            if (problemCorrespondenceHistory.IsNew && problemCorrespondenceHistory.LoadSpan.ProblemNumber.State != LoadSpanState.Dirty) {
                throw new ArgumentException("The field is required and must be assigned a value.", "problemCorrespondenceHistory.ProblemNumber");
            }
            if (problemCorrespondenceHistory.LoadSpan.ProblemNumber.State == LoadSpanState.Dirty) {
                if (problemCorrespondenceHistory.ProblemNumber == null) {
                    throw new ArgumentNullException("problemCorrespondenceHistory.ProblemNumber", "The parameter cannot be null.");
                }
                if (problemCorrespondenceHistory.ProblemNumber == System.String.Empty) {
                    throw new ArgumentOutOfRangeException("problemCorrespondenceHistory.ProblemNumber", problemCorrespondenceHistory.ProblemNumber, "The value is not valid.");
                }
            }

            /// Call the appropriate provider methods for saving new or existing problem correspondence histories.
            using (ProblemCorrespondenceHistoryProvider provider = new ProblemCorrespondenceHistoryProvider()) {
                // IsNew alone chooses between insert and update.
                if (problemCorrespondenceHistory.IsNew) {
                    provider.Insert(problemCorrespondenceHistory);
                }
                else {
                    provider.Update(problemCorrespondenceHistory);
                }
            }

            // This runs only after the provider call returns and is disposed. If the insert or
            // update throws, it is skipped.
            UpdateDirtyLoadSpanStatuses(problemCorrespondenceHistory.LoadSpan);
        }

        /// <summary>
        /// Deletes a Fenvolia.cSupport.Entities.ProblemCorrespondenceHistory.
        /// </summary>
        /// <param name="problemCorrespondenceHistory">The Fenvolia.cSupport.Entities.ProblemCorrespondenceHistory to delete.</param>
        public static void Delete(ProblemCorrespondenceHistory problemCorrespondenceHistory) {
            // Delete does not check IsNew or the load span before it calls the provider.
            ValidateEntity(problemCorrespondenceHistory, "problemCorrespondenceHistory");

            using (ProblemCorrespondenceHistoryProvider provider = new ProblemCorrespondenceHistoryProvider()) {
                provider.Delete(problemCorrespondenceHistory);
            }
            return;
        }
        #endregion Methods
    }
}
