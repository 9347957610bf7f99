using System;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
    /// <summary>
    /// Contains members for retrieving, saving, and deleting IncidentWorkflowImage entities.
    /// </summary>
    public class IncidentWorkflowImageService : ServiceBase
    {
        /// <summary>
        /// All members are static; the private constructor prevents instances.
        /// </summary>
        private IncidentWorkflowImageService() { }

        #region Get Methods

        /// <summary>
        /// Returns a IncidentWorkflowImage entity based on its key properties.
        /// </summary>
        /// <param name="identifier">The unique identifier of the IncidentWorkflowImage to return.</param>
        /// <param name="loadSpan">An object defining the properties to load in the returned IncidentWorkflowImage entity.</param>
        /// <returns>A IncidentWorkflowImage entity.</returns>
        /// <exception cref="System.ArgumentException">Thrown when the identifier parameter value is invalid.</exception>
        /// <exception cref="System.ArgumentNullException">Thrown when a required parameter is not supplied with a valid value.</exception>
        public static IncidentWorkflowImage Get(int identifier, IncidentWorkflowImageLoadSpan loadSpan)
        {
            // validate parameters
            ServiceBase.ValidateIdentifier(identifier);
            ServiceBase.ValidateLoadSpan(loadSpan, "loadSpan");

            // initialize the return value
            IncidentWorkflowImage incidentWorkflowImage = null;

            // get the incident workflow image from the provider
            using (IncidentWorkflowImageProvider provider = new IncidentWorkflowImageProvider())
            {
                // The provider is disposed by the using block before the incident is filled below.
                // That fill runs only when Incident was loaded, is not new and its span asks for
                // properties.
                incidentWorkflowImage = provider.Get(identifier, loadSpan);
            }

            // fill the properties of loaded related entities where requested
            if (incidentWorkflowImage.LoadSpan.Incident.State == LoadSpanState.Loaded && !incidentWorkflowImage.Incident.IsNew && incidentWorkflowImage.LoadSpan.Incident.LoadProperties)
                IncidentService.Fill(incidentWorkflowImage.Incident);

            // return the incident workflow image
            return incidentWorkflowImage;
        }

        /// <summary>
        /// Completes an incident workflow image loaded as a related entity; nothing happens unless
        /// its span asks for properties.
        /// </summary>
        internal static void Fill(IncidentWorkflowImage incidentWorkflowImage)
        {
            // validate parameters
            ServiceBase.ValidateEntity(incidentWorkflowImage, "incidentWorkflowImage");

            // get the incident workflow image from the provider
            if (incidentWorkflowImage.LoadSpan.LoadProperties)
            {
                using (IncidentWorkflowImageProvider provider = new IncidentWorkflowImageProvider())
                {
                    provider.Fill(incidentWorkflowImage);
                }
            }
        }

        #endregion

        #region Save Methods

        /// <summary>
        /// Saves a IncidentWorkflowImage entity.
        /// </summary>
        /// <param name="incidentWorkflowImage">The IncidentWorkflowImage to save.</param>
        /// <exception cref="System.ArgumentException">Thrown when the identifier parameter value is invalid.</exception>
        /// <exception cref="System.ArgumentNullException">Thrown when a required parameter is not supplied with a valid value.</exception>
        /// <exception cref="System.ArgumentOutOfRangeException">Thrown when the supplied value exceeded the values allowed.</exception>
        public static void Save(IncidentWorkflowImage incidentWorkflowImage)
        {
            // validate parameters
            ServiceBase.ValidateEntity(incidentWorkflowImage, "incidentWorkflowImage", false);

            // exit if the entity has not been changed
            if (!incidentWorkflowImage.LoadSpan.IsDirty)
                return;
            
            // verify required properties are explicitly assigned a value
            if (incidentWorkflowImage.IsNew && incidentWorkflowImage.LoadSpan.CreatedDate.State != LoadSpanState.Dirty)
                throw new ArgumentException("The field is required and must be assigned a value.", "incidentWorkflowImage.CreatedDate");
            // Applies to updates as well whenever CreatedDate was assigned; DateTime.MinValue, the
            // default of an unassigned DateTime, and DateTime.MaxValue are refused.
            if (incidentWorkflowImage.LoadSpan.CreatedDate.State == LoadSpanState.Dirty && (incidentWorkflowImage.CreatedDate == DateTime.MinValue || incidentWorkflowImage.CreatedDate == DateTime.MaxValue))
                throw new ArgumentOutOfRangeException("incidentWorkflowImage.CreatedDate", incidentWorkflowImage.CreatedDate, "The value is not valid.");

            // ImageData is required on insert; on update an unassigned ImageData is not checked.
            if (incidentWorkflowImage.IsNew && incidentWorkflowImage.LoadSpan.ImageData.State != LoadSpanState.Dirty)
                throw new ArgumentException("The field is required and must be assigned a value.", "incidentWorkflowImage.ImageData");
            // A null ImageData raises ArgumentOutOfRangeException here, not the
            // ArgumentNullException used for other null fields.
            if (incidentWorkflowImage.LoadSpan.ImageData.State == LoadSpanState.Dirty && incidentWorkflowImage.ImageData == null)
                throw new ArgumentOutOfRangeException("incidentWorkflowImage.ImageData", incidentWorkflowImage.ImageData, "The value is not valid.");

            // Incident must be assigned on insert; when assigned it must be non-null and already
            // saved.
            if (incidentWorkflowImage.IsNew && incidentWorkflowImage.LoadSpan.Incident.State != LoadSpanState.Dirty)
                throw new ArgumentException("The field is required and must be assigned a value.", "Incident");
            if (incidentWorkflowImage.LoadSpan.Incident.State == LoadSpanState.Dirty && incidentWorkflowImage.Incident == null)
                throw new ArgumentNullException("incidentWorkflowImage.Incident", "The parameter cannot be null.");
            // Must follow the null check above, which keeps this line from dereferencing a null
            // Incident. An incident that has not been saved yet is refused.
            if (incidentWorkflowImage.LoadSpan.Incident.State == LoadSpanState.Dirty && incidentWorkflowImage.Incident.IsNew)
                throw new ArgumentOutOfRangeException("incidentWorkflowImage.Incident", incidentWorkflowImage.Incident, "The value is not valid.");

            // insert or update the incident workflow image
            using (IncidentWorkflowImageProvider provider = new IncidentWorkflowImageProvider())
            {
                // With the checks above done, the only decision left is insert for a new entity or
                // update otherwise.
                if (incidentWorkflowImage.IsNew)
                {
                    provider.Insert(incidentWorkflowImage);
                 }
                else
                {
                    provider.Update(incidentWorkflowImage);
                }
            }

            // Reached only after a successful insert or update; a provider failure leaves the span
            // untouched, so a retried Save still sees the changes.
            UpdateDirtyLoadSpanStatuses(incidentWorkflowImage.LoadSpan);
        }

        #endregion

        #region Delete Methods

        /// <summary>
        /// Deletes a IncidentWorkflowImage entity.
        /// </summary>
        /// <param name="incidentWorkflowImage">The IncidentWorkflowImage entity to delete.</param>
        /// <exception cref="System.ArgumentNullException">Thrown when a required parameter is not supplied with a valid value.</exception>
        public static void Delete(IncidentWorkflowImage incidentWorkflowImage)
        {
            // validate parameters
            ServiceBase.ValidateEntity(incidentWorkflowImage, "incidentWorkflowImage");

            // delete the incident workflow image
            using (IncidentWorkflowImageProvider provider = new IncidentWorkflowImageProvider())
            {
                // Delete skips the dirty check and field validation; any validated entity goes to
                // the provider.
                provider.Delete(incidentWorkflowImage);
            }
        }

        #endregion
    }
}
