using System;

using Fenvolia.Exceptions;
using Fenvolia.Data.Access;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
    /// <summary>
    /// Static service for impacts. Urgency-impact mappings are loaded separately, and an impact
    /// that cannot be deleted because of a constraint is marked pending deletion.
    /// </summary>
    public class ImpactService : ServiceBase
    {
        #region [ Constructor(s) and Destructor ]
        private ImpactService() { }
        
        #endregion
        
        #region [ Methods - Public ]
        
        public static Impact Get(int identifier, ImpactLoadSpan loadSpan)
        {
            // Safety checks.
            ServiceBase.ValidateIdentifier(identifier);
            ServiceBase.ValidateLoadSpan(loadSpan, "loadSpan");

            // Declarations.
            Impact impact = null;

            // Get.
            using (ImpactProvider provider = new ImpactProvider())
            {
                impact = provider.Get(identifier, loadSpan);
            }
            
            
            if (impact.LoadSpan.Mappings.Load)
            {              
                // Set Mappings to be loaded false so trying to lazy Load from the service layer won't cause a problem. We
                // want the Service layer to be able to populate it for us.   
                impact.SetLoadingStatus( true ); 
                // A new Impact carrying only the identifier serves as the key for the mapping
                // query.
                impact.Mappings = UrgencyImpactMappingCollectionService.Get(impact.LoadSpan.Mappings, new Impact(impact.Identifier));                    
                impact.SetLoadingStatus( false );   
            }
            
            
            // Return.
            return impact;
        }

        internal static void Fill(Impact impact)
        {
            // Safety checks.
            ServiceBase.ValidateEntity(impact, "impact");
            if (impact.LoadSpan.LoadProperties)
            {
                using (ImpactProvider provider = new ImpactProvider())
                {
                    provider.Fill(impact);
                }
              
         
                if (impact.LoadSpan.Mappings.Load && impact.LoadSpan.Mappings.State != LoadSpanState.Dirty )
                {              
                    // Set Mappings to be loaded false so trying to lazy Load from the service layer won't cause a problem. We
                    // want the Service layer to be able to populate it for us.   
                    impact.SetLoadingStatus( true ); 
                    impact.Mappings = UrgencyImpactMappingCollectionService.Get(impact.LoadSpan.Mappings, new Impact(impact.Identifier));                       
                    impact.SetLoadingStatus( false );                        
                }
            }
        }
        
        public static void Save(Impact impact)
        {
            // Safety checks.
            ServiceBase.ValidateEntity(impact, "impact", false);
            if (!impact.LoadSpan.IsDirty)
            {
                return;
            }
            
            // Declarations.
            bool performDuplicateCheck = impact.IsNew;
            Impact duplicateEntity = null;
            
            // Safety checks.         
            if (impact.IsNew && 
                impact.LoadSpan.Name.State != LoadSpanState.Dirty)
            {
                throw new ArgumentException("The field is required and must be assigned a value.", 
                    "impact.Name");
            }
            if (impact.LoadSpan.Name.State == LoadSpanState.Dirty)
            {
                performDuplicateCheck = true;
            }
            // Name and Position are both required for new impacts. A duplicate check runs for
            // every new impact and whenever the name changes.
            if (impact.IsNew && 
                impact.LoadSpan.Position.State != LoadSpanState.Dirty )
            {
                throw new ArgumentException("The field is required and must be assigned a value.", 
                    "impact.Position");
            }
            
            // Save.
            using (ImpactProvider provider = new ImpactProvider())
            {
                // =====================================================
                // DUPLICATE CHECK
                // -----------------------------------------------------
                if (performDuplicateCheck) 
                {
                    impact.LoadSpan.Name.Load = true;
                    ImpactLoadSpan loadSpan = new ImpactLoadSpan(false);
                    duplicateEntity = provider.GetDuplicateEntity(impact, loadSpan);
                }
                if (duplicateEntity != null)
                {
                    DuplicateEntryException exception = new DuplicateEntryException("Duplicate entry found.");
                    exception.Parameters.Add("Name", impact.Name.ToString());
                    throw exception;
                }
                
                // =====================================================
                // SAVE NEW OR EDITED ENTITY
                // -----------------------------------------------------
                if (impact.IsNew)
                {
                    provider.Insert(impact);
                }
                else
                {
                    provider.Update(impact);
                }
            }
            
            // =====================================================
            // SAVE MAPPINGS
            // -----------------------------------------------------
            if( impact.LoadSpan.Mappings.State == LoadSpanState.Dirty )
            {
		        SaveMappings(impact);
            }

            // Update all dirty Load Spans so they are flagged as Loaded.
            ServiceBase.UpdateDirtyLoadSpanStatuses(impact.LoadSpan);
        }
        
		private static void SaveMappings(Impact impact)
        {
        }          
        
        /// <summary>
        /// Any exception other than FenvoliaConstraintException propagates. On a constraint failure
        /// nothing is deleted; the impact is flagged pending deletion at most once.
        /// </summary>
        public static void Delete(Impact impact)
        {
            // Safety checks.
            ServiceBase.ValidateEntity(impact, "impact");

            using (ImpactProvider provider = new ImpactProvider())
            {
                try
                {
                    provider.Delete(impact);
                }
                catch (FenvoliaConstraintException)
                {
                    // Mark as pending deletion.
                    impact.LoadSpan.PendingDeletion.Load = true;
                    // PendingDeletion was flagged for loading just above so that it can be read
                    // here. An impact that is already pending is not updated again.
                    if (!impact.PendingDeletion)
                    {
                        // Get/store the load span so we can reassign it after we mark
                        // the impact as pending deletion and update it (which will
                        // reset the load span).
                        ImpactLoadSpan tempLoadSpan = impact.LoadSpan;
                        // The fresh span has nothing flagged, so setting PendingDeletion next
                        // marks only that field as changed for the update.
                        impact.SetLoadSpan(new ImpactLoadSpan(false));
                        impact.PendingDeletion = true;
                        provider.Update(impact);

                        tempLoadSpan.PendingDeletion.Load = true;
                        // Marking the field as Loaded in the restored span records the new value
                        // as stored, not as a pending change.
                        tempLoadSpan.PendingDeletion.SetState(LoadSpanState.Loaded);
                        impact.SetLoadSpan(tempLoadSpan);
                    }
                }
            }
        }
        
        #endregion
    }
}
