/*
 * Retrieves, fills, saves and deletes incident attachments by delegating to
 * IncidentAttachmentProvider, with one rule of its own: a new attachment must carry FileData.
 */
using System;

using Fenvolia.Exceptions;
using Fenvolia.Data.Access;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
    public class IncidentAttachmentService : ServiceBase
    {
        #region [ Constructor(s) and Destructor ]
        
        private IncidentAttachmentService() { }
        
        #endregion
        
        #region [ Methods - Public ]

        /// <summary>
        /// Validates the identifier and load span before any provider is created, then returns what
        /// the provider loads.
        /// </summary>
        public static IncidentAttachment Get(int identifier, IncidentAttachmentLoadSpan loadSpan)
        {
            // Safety checks.
            ServiceBase.ValidateIdentifier(identifier);
            ServiceBase.ValidateLoadSpan(loadSpan, "loadSpan");
            
            // Declarations.
            IncidentAttachment incidentAttachment = null;

            // Get.
            using (IncidentAttachmentProvider provider = new IncidentAttachmentProvider())
            {
                incidentAttachment = provider.Get(identifier, loadSpan);
            }

            // Return.
            return incidentAttachment;
        }

        internal static void Fill(IncidentAttachment incidentAttachment)
        {
            // Safety checks.
            ServiceBase.ValidateEntity(incidentAttachment, "incidentAttachment");
            // The provider populates the instance only when its load span has LoadProperties set;
            // otherwise the call does nothing.
            if (incidentAttachment.LoadSpan.LoadProperties)
            {
                using (IncidentAttachmentProvider provider = new IncidentAttachmentProvider())
                {
                    provider.Fill(incidentAttachment);
                }
            }
        }

        public static void Save(IncidentAttachment incidentAttachment)
        {
            // Safety checks.
            ServiceBase.ValidateEntity(incidentAttachment, "incidentAttachment", false);
            // An unchanged attachment returns before any validation or write.
            if (!incidentAttachment.LoadSpan.IsDirty)
            {
                return;
            }

            // Safety checks.
            if (incidentAttachment.IsNew && 
                incidentAttachment.LoadSpan.FileData.State != LoadSpanState.Dirty)
            {
                // A new attachment without FileData assigned is rejected; existing attachments may
                // be saved without touching FileData.
                throw new ArgumentException("The field is required and must be assigned a value.", 
                    "incidentAttachment.FileData");
            }
            
            // Save.
            using (IncidentAttachmentProvider provider = new IncidentAttachmentProvider())
            {
                // IsNew picks insert over update; afterwards the dirty load span states are marked
                // as loaded.
                if (incidentAttachment.IsNew)
                {
                    provider.Insert(incidentAttachment);
                }
                else
                {
                    provider.Update(incidentAttachment);
                }
            }

            // Update all dirty Load Spans so they are flagged as Loaded.
            ServiceBase.UpdateDirtyLoadSpanStatuses(incidentAttachment.LoadSpan);
        }

        /// <summary>
        /// Validates the attachment, then deletes it through the provider.
        /// </summary>
        public static void Delete(IncidentAttachment incidentAttachment)
        {
            // Safety checks.
            ServiceBase.ValidateEntity(incidentAttachment, "incidentAttachment");

            using (IncidentAttachmentProvider provider = new IncidentAttachmentProvider())
            {
                provider.Delete(incidentAttachment);
            }
        }
        #endregion
    }
}
