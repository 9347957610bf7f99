using System;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
    /// <summary>
    /// Contains members for retrieving, saving, and deleting IncidentCorrespondenceHistory entities.
    /// </summary>
    public class IncidentCorrespondenceHistoryService : ServiceBase
    {
        /// <summary>
        /// All members are static; the private constructor keeps the class from being instantiated.
        /// </summary>
        private IncidentCorrespondenceHistoryService() { }

        #region Get Methods

        /// <summary>
        /// Returns a IncidentCorrespondenceHistory entity based on its key properties.
        /// </summary>
        /// <param name="identifier">The unique identifier of the IncidentCorrespondenceHistory to return.</param>
        /// <param name="loadSpan">An object defining the properties to load in the returned IncidentCorrespondenceHistory entity.</param>
        /// <returns>A IncidentCorrespondenceHistory entity.</returns>
        /// <exception cref="System.ArgumentException">Thrown when the identifier parameter value is invalid.</exception>
        /// <exception cref="System.ArgumentNullException">Thrown when a required parameter is not supplied with a valid value.</exception>
        public static IncidentCorrespondenceHistory Get(int identifier, IncidentCorrespondenceHistoryLoadSpan loadSpan)
        {
            // validate parameters
            ServiceBase.ValidateIdentifier(identifier);
            // The identifier is checked first, so an invalid identifier is reported even when the
            // load span is also missing.
            ServiceBase.ValidateLoadSpan(loadSpan, "loadSpan");

            // initialize the return value
            IncidentCorrespondenceHistory incidentCorrespondenceHistory = null;

            // get the incident correspondence history from the provider
            using (IncidentCorrespondenceHistoryProvider provider = new IncidentCorrespondenceHistoryProvider())
            {
                // The using block disposes this provider before the owner is filled below, so that
                // fill does not share it.
                incidentCorrespondenceHistory = provider.Get(identifier, loadSpan);
            }

            // fill the properties of loaded related entities where requested
            if (incidentCorrespondenceHistory.LoadSpan.Owner.State == LoadSpanState.Loaded && !incidentCorrespondenceHistory.Owner.IsNew && incidentCorrespondenceHistory.LoadSpan.Owner.LoadProperties)
                SupportRepresentativeService.Fill(incidentCorrespondenceHistory.Owner);

            // return the incident correspondence history
            return incidentCorrespondenceHistory;
        }

        /// <summary>
        /// Used by other services to complete an incident correspondence history that was loaded as
        /// a related entity. Does nothing unless its span asks for properties.
        /// </summary>
        internal static void Fill(IncidentCorrespondenceHistory incidentCorrespondenceHistory)
        {
            // validate parameters
            ServiceBase.ValidateEntity(incidentCorrespondenceHistory, "incidentCorrespondenceHistory");

            // get the incident correspondence history from the provider
            if (incidentCorrespondenceHistory.LoadSpan.LoadProperties)
            {
                using (IncidentCorrespondenceHistoryProvider provider = new IncidentCorrespondenceHistoryProvider())
                {
                    provider.Fill(incidentCorrespondenceHistory);
                }
            }
        }

        #endregion

        #region Save Methods

        /// <summary>
        /// Saves a IncidentCorrespondenceHistory entity.
        /// </summary>
        /// <param name="incidentCorrespondenceHistory">The IncidentCorrespondenceHistory to save.</param>
        /// <exception cref="System.ArgumentException">Thrown when the identifier parameter value is invalid.</exception>
        /// <exception cref="System.ArgumentNullException">Thrown when a required parameter is not supplied with a valid value.</exception>
        /// <exception cref="System.ArgumentOutOfRangeException">Thrown when the supplied value exceeded the values allowed.</exception>
        public static void Save(IncidentCorrespondenceHistory incidentCorrespondenceHistory)
        {
            // validate parameters
            ServiceBase.ValidateEntity(incidentCorrespondenceHistory, "incidentCorrespondenceHistory", false);

            // exit if the entity has not been changed
            if (!incidentCorrespondenceHistory.LoadSpan.IsDirty)
                return;
            
            // verify required properties are explicitly assigned a value
            if (incidentCorrespondenceHistory.IsNew && incidentCorrespondenceHistory.LoadSpan.CreatedDate.State != LoadSpanState.Dirty)
                throw new ArgumentException("The field is required and must be assigned a value.", "incidentCorrespondenceHistory.CreatedDate");
            // This check runs for updates too, whenever CreatedDate was assigned.
            // DateTime.MinValue, which is also what an unassigned DateTime holds, and
            // DateTime.MaxValue are both refused.
            if (incidentCorrespondenceHistory.LoadSpan.CreatedDate.State == LoadSpanState.Dirty && (incidentCorrespondenceHistory.CreatedDate == DateTime.MinValue || incidentCorrespondenceHistory.CreatedDate == DateTime.MaxValue))
                throw new ArgumentOutOfRangeException("incidentCorrespondenceHistory.CreatedDate", incidentCorrespondenceHistory.CreatedDate, "The value is not valid.");

            // Entry is required only on insert; an existing entity whose Entry was never assigned
            // keeps its stored value and skips the checks that follow.
            if (incidentCorrespondenceHistory.IsNew && incidentCorrespondenceHistory.LoadSpan.Entry.State != LoadSpanState.Dirty)
                throw new ArgumentException("The field is required and must be assigned a value.", "incidentCorrespondenceHistory.Entry");
            // Null and empty text get different exceptions: null raises ArgumentNullException
            // here, while an empty string raises ArgumentOutOfRangeException below. Whitespace
            // such as a single space passes both checks.
            if (incidentCorrespondenceHistory.LoadSpan.Entry.State == LoadSpanState.Dirty && incidentCorrespondenceHistory.Entry == null)
                throw new ArgumentNullException("incidentCorrespondenceHistory.Entry", "The parameter cannot be null.");
            if (incidentCorrespondenceHistory.LoadSpan.Entry.State == LoadSpanState.Dirty && incidentCorrespondenceHistory.Entry == string.Empty)
                throw new ArgumentOutOfRangeException("incidentCorrespondenceHistory.Entry", incidentCorrespondenceHistory.Entry, "The value is not valid.");

            // IncidentNumber follows the same rules as Entry: it must be assigned on insert, and
            // when assigned it can be neither null nor empty.
            if (incidentCorrespondenceHistory.IsNew && incidentCorrespondenceHistory.LoadSpan.IncidentNumber.State != LoadSpanState.Dirty)
                throw new ArgumentException("The field is required and must be assigned a value.", "incidentCorrespondenceHistory.IncidentNumber");
            if (incidentCorrespondenceHistory.LoadSpan.IncidentNumber.State == LoadSpanState.Dirty && incidentCorrespondenceHistory.IncidentNumber == null)
                throw new ArgumentNullException("incidentCorrespondenceHistory.IncidentNumber", "The parameter cannot be null.");
            if (incidentCorrespondenceHistory.LoadSpan.IncidentNumber.State == LoadSpanState.Dirty && incidentCorrespondenceHistory.IncidentNumber == string.Empty)
                throw new ArgumentOutOfRangeException("incidentCorrespondenceHistory.IncidentNumber", incidentCorrespondenceHistory.IncidentNumber, "The value is not valid.");

            // insert or update the incident correspondence history
            using (IncidentCorrespondenceHistoryProvider provider = new IncidentCorrespondenceHistoryProvider())
            {
                // IsNew alone chooses between insert and update; the dirty check above has already
                // ruled out an unchanged entity.
                if (incidentCorrespondenceHistory.IsNew)
                {
                    provider.Insert(incidentCorrespondenceHistory);
                 }
                else
                {
                    provider.Update(incidentCorrespondenceHistory);
                }
            }

            // Runs only after the insert or update returned; if the provider throws, the load span
            // is left as it was, so a retried Save is not skipped by the IsDirty check.
            UpdateDirtyLoadSpanStatuses(incidentCorrespondenceHistory.LoadSpan);
        }

        #endregion

        #region Delete Methods

        /// <summary>
        /// Deletes a IncidentCorrespondenceHistory entity.
        /// </summary>
        /// <param name="incidentCorrespondenceHistory">The IncidentCorrespondenceHistory entity to delete.</param>
        /// <exception cref="System.ArgumentNullException">Thrown when a required parameter is not supplied with a valid value.</exception>
        public static void Delete(IncidentCorrespondenceHistory incidentCorrespondenceHistory)
        {
            // validate parameters
            ServiceBase.ValidateEntity(incidentCorrespondenceHistory, "incidentCorrespondenceHistory");

            // delete the incident correspondence history
            using (IncidentCorrespondenceHistoryProvider provider = new IncidentCorrespondenceHistoryProvider())
            {
                // Unlike Save, Delete neither skips clean entities nor checks fields; any
                // validated entity reaches the provider.
                provider.Delete(incidentCorrespondenceHistory);
            }
        }

        #endregion
    }
}
