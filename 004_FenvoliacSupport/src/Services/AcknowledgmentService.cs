/*
 * Static entry points for loading, completing, saving and deleting Acknowledgment entities. Each
 * call opens its own AcknowledgmentProvider inside a using block, so the provider is disposed when
 * the call ends. Get loads the entity with the requested load span, then completes its
 * representative and incident through the Fill methods of SupportRepresentativeService and
 * IncidentService. Save checks that a new acknowledgment has its required fields assigned, then
 * chooses between insert and update, and afterwards passes the load span to
 * UpdateDirtyLoadSpanStatuses.
 */
using System;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
    public class AcknowledgmentService: ServiceBase
    {
        #region Constructors

        /// <summary>
        ///		Private constructor - all methods are static.
        /// </summary>
        private AcknowledgmentService() { }

        #endregion

        #region Methods

        public static Acknowledgment Get(int identifier, AcknowledgmentLoadSpan loadSpan)
        {
            // Both arguments are checked before a provider is created, so bad input never reaches
            // the provider.
            AcknowledgmentService.ValidateIdentifier(identifier);
            AcknowledgmentService.ValidateLoadSpan(loadSpan, "loadSpan");

            Acknowledgment acknowledgment = null;

            using (AcknowledgmentProvider provider = new AcknowledgmentProvider())
            {
                acknowledgment = provider.Get(identifier, loadSpan);
            }
            
            // The representative is filled only when all three hold: the load span marks it as
            // loaded, it is an existing record rather than a new one, and its properties were
            // requested. A span that loads only the reference leaves the representative unfilled.
            if(acknowledgment.LoadSpan.AcknowledgmentRep.State == LoadSpanState.Loaded &&
                !acknowledgment.AcknowledgmentRep.IsNew &&
                acknowledgment.LoadSpan.AcknowledgmentRep.LoadProperties)
            {
                SupportRepresentativeService.Fill(acknowledgment.AcknowledgmentRep);
            }

            // The incident gets the same three-part check as the representative.
            if(acknowledgment.LoadSpan.AcknowledgmentIncident.State == LoadSpanState.Loaded &&
                !acknowledgment.AcknowledgmentIncident.IsNew  &&
                acknowledgment.LoadSpan.AcknowledgmentIncident.LoadProperties)
            {
                IncidentService.Fill(acknowledgment.AcknowledgmentIncident);
            }

            return acknowledgment;
        }
        
        internal static void Fill(Acknowledgment acknowledgment)
        {
            AcknowledgmentService.ValidateEntity(acknowledgment, "acknowledgment");

            // When the span does not ask for properties, no provider is opened and the entity is
            // left exactly as passed in.
            if(acknowledgment.LoadSpan.LoadProperties)
            {
                using (AcknowledgmentProvider provider = new AcknowledgmentProvider())
                {
                    provider.Fill(acknowledgment);
                }
            }
        }

        public static void Save(Acknowledgment acknowledgment)
        {
            AcknowledgmentService.ValidateEntity(acknowledgment, "acknowledgment", false);

            // Nothing has changed, so neither the required-field checks nor the database call run.
            if(!acknowledgment.LoadSpan.IsDirty) { return; }

            // A new acknowledgment must have RouteDate, representative and incident each in the
            // Dirty state, meaning assigned since creation. The checks run in that order, so the
            // first missing field names the exception. Existing records skip these checks.
            if (acknowledgment.IsNew &&
                acknowledgment.LoadSpan.RouteDate.State != LoadSpanState.Dirty)
            {
                throw new ArgumentException("The field is required and must be assigned a value.", "acknowledgment.RouteDate");
            }

            if (acknowledgment.IsNew &&
                acknowledgment.LoadSpan.AcknowledgmentRep.State != LoadSpanState.Dirty)
            {
                throw new ArgumentException("The field is required and must be assigned a value.", "AcknowledgmentRep");
            }

            if (acknowledgment.IsNew &&
                acknowledgment.LoadSpan.AcknowledgmentIncident.State != LoadSpanState.Dirty)
            {
                throw new ArgumentException("The field is required and must be assigned a value.", "AcknowledgmentIncident");
            }

            using (AcknowledgmentProvider provider = new AcknowledgmentProvider())
            {
                // IsNew decides between insert and update, and both go through the same provider
                // instance.
                if (acknowledgment.IsNew)
                {                    
                    provider.Insert(acknowledgment);
                }
                else
                {                    
                    provider.Update(acknowledgment);
                }
            }

            // This line is reached only if the insert or update did not throw, so the span's
            // statuses are refreshed only after a successful write.
            UpdateDirtyLoadSpanStatuses(acknowledgment.LoadSpan);
        }

        public static void Delete(Acknowledgment acknowledgment)
        {
            AcknowledgmentService.ValidateEntity(acknowledgment, "acknowledgment");

            using(AcknowledgmentProvider provider = new AcknowledgmentProvider())
            {
                provider.Delete(acknowledgment);
            }
        }
        #endregion
    }
}
