/*
 * Reads, writes and deletes headlines through HeadlineProvider, and handles the list of groups
 * allowed to see a headline alongside the headline itself. Get and Fill load that group list
 * through GroupCollectionService when the load span asks for it. Save checks the required fields
 * and looks for a duplicate, writes the headline, and then, in separate calls, saves a non-empty
 * audit entry and any changed group access. CanGroupAccessHeadline decides visibility for one
 * group from the headline's group list.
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
    public class HeadlineService : ServiceBase
    {
        #region [ Constructor(s) and Destructor ]
        
        private HeadlineService() { }
        
        #endregion
        
        #region [ Methods - Public ]

        /// <summary>
        /// Returns the headline with the parts the load span selects; when GroupsWithAccess is
        /// requested, it is fetched through GroupCollectionService after the provider call.
        /// </summary>
        public static Headline Get(int identifier, HeadlineLoadSpan loadSpan)
        {
            // Safety checks.
            ServiceBase.ValidateIdentifier(identifier);
            ServiceBase.ValidateLoadSpan(loadSpan, "loadSpan");
            
            // Declarations.
            Headline headline = null;
            
            // Get.
            using (HeadlineProvider provider = new HeadlineProvider())
            {
                headline = provider.Get(identifier, loadSpan);
            }

            if (headline.LoadSpan.GroupsWithAccess.Load)
            {
                // The assignment is wrapped in SetLoadingStatus(true) and SetLoadingStatus(false),
                // the same pattern Fill uses.
                headline.SetLoadingStatus(true);
                headline.GroupsWithAccess = GroupCollectionService.GetGroupsWithAccessForMember(headline, headline.LoadSpan.GroupsWithAccess);
                headline.SetLoadingStatus(false);
            }
            
            // Return.
            return headline;
        }

        internal static void Fill(Headline headline)
        {
            // Safety checks.
            ServiceBase.ValidateEntity(headline, "headline");
            // Nothing is read unless the headline's load span has LoadProperties set.
            if (headline.LoadSpan.LoadProperties)
            {
                using (HeadlineProvider provider = new HeadlineProvider())
                {
                    provider.Fill(headline);
                }

                // Unlike Get, the group list is not reloaded when its state is Dirty, so unsaved
                // changes to it on this instance are kept.
                if (headline.LoadSpan.GroupsWithAccess.Load && headline.LoadSpan.GroupsWithAccess.State != LoadSpanState.Dirty )
                {                           
                    headline.SetLoadingStatus( true );                 
                    headline.GroupsWithAccess = 
                        GroupCollectionService.GetGroupsWithAccessForMember(headline, headline.LoadSpan.GroupsWithAccess);     
                    headline.SetLoadingStatus( false );                     
                }                                                   
            }   
        }
        
        public static void Save(Headline headline)
        {
            // Safety checks.
            ServiceBase.ValidateEntity(headline, "headline", false);
            // An unchanged headline returns before any validation, audit or write.
            if (!headline.LoadSpan.IsDirty)
            {
                return;
            }

            // Declarations.
            bool performDuplicateCheck = headline.IsNew;
            Headline duplicateEntity = null;
            
            // Safety checks.
            if (headline.IsNew && 
                headline.LoadSpan.Message.State != LoadSpanState.Dirty)
            {
                // A new headline must have Message assigned before it can be saved.
                throw new ArgumentException("The field is required and must be assigned a value.", 
                    "headline.Headline");
            }
            // A changed Message on an existing headline also triggers the duplicate check.
            if (headline.LoadSpan.Message.State == LoadSpanState.Dirty)
            {
                performDuplicateCheck = true;
            }
            // A new headline also needs ExpirationDate assigned.
            if (headline.IsNew && headline.LoadSpan.ExpirationDate.State != LoadSpanState.Dirty)
            {
                throw new ArgumentException("The field is required and must be assigned a value.",
                                            "headline.ExpirationDate");
            }
            
            // Create audit log history.
            HeadlineEntryAuditHistory tempAuditHistory = new HeadlineEntryAuditHistory(0, new HeadlineEntryAuditHistoryLoadSpan(true));
            // The audit record is built before the write, so AuditService.Audit sees the headline
            // with its pending changes; it is saved further down only if its entry text is
            // non-empty.
            tempAuditHistory.CreatedDate = DateTime.Now;
            tempAuditHistory.Entry = AuditService.Audit(headline);
            SupportRepresentativeLoadSpan tempSupportRepLoadSpan = new SupportRepresentativeLoadSpan(false);
            tempSupportRepLoadSpan.DisplayName.Load = true;
            // The owner is the current support representative from the proxy service, with only
            // DisplayName flagged for loading.
            tempAuditHistory.Owner = new SupportRepresentative(Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.SupportRepresentative.Identifier,
                                      tempSupportRepLoadSpan);
            
            // Save.
            using (HeadlineProvider provider = new HeadlineProvider())
            {
                // =====================================================
                // DUPLICATE CHECK
                // -----------------------------------------------------
                if (performDuplicateCheck) 
                {
                    headline.LoadSpan.Message.Load = true;
                    HeadlineLoadSpan loadSpan = new HeadlineLoadSpan(false);
                    duplicateEntity = provider.GetDuplicateEntity(headline, loadSpan);
                }
                // A match throws with the Message under the key "Headline", before anything is
                // written.
                if (duplicateEntity != null)
                {
                    DuplicateEntryException exception = new DuplicateEntryException("Duplicate entry found.");
                    exception.Parameters.Add("Headline", headline.Message.ToString());
                    throw exception;
                }
                
                // =====================================================
                // SAVE NEW OR EDITED ENTITY
                // -----------------------------------------------------
                if (headline.IsNew)
                {
                    provider.Insert(headline);
                }
                else
                {
                    provider.Update(headline);
                }
            }
            
            // If there's an audit, save it.
            if (!string.IsNullOrEmpty(tempAuditHistory.Entry))
            {
                // Set after the insert or update, so it takes the headline's identifier as it
                // stands after the write.
                tempAuditHistory.HeadlineEntry = new Headline(headline.Identifier);
                HeadlineEntryAuditHistoryService.Save(tempAuditHistory);
            }
            
            // Group access is saved only when the group list was changed on this instance.
            if( headline.LoadSpan.GroupsWithAccess.State == LoadSpanState.Dirty )
            {
	            GroupService.SaveGroupsWithAccessForMember(headline); 
            }

            // Update all dirty Load Spans so they are flagged as Loaded.
            ServiceBase.UpdateDirtyLoadSpanStatuses(headline.LoadSpan);
        }
        
        /// <summary>
        /// Deletes through the provider; this method writes no audit entry.
        /// </summary>
        public static void Delete(Headline headline)
        {
            // Safety checks.
            ServiceBase.ValidateEntity(headline, "headline");

            using (HeadlineProvider provider = new HeadlineProvider())
            {
                provider.Delete(headline);
            }
        }

        /// <summary>
        /// Returns false only when the headline restricts access for the group's GroupType and the
        /// group is absent from GroupsWithAccess; in every other case it returns true.
        /// </summary>
        public static bool CanGroupAccessHeadline(Headline headline, Group group)
        {           
            // if the headline has group access restrictions     
            // get out early if this is the case                 
            if (headline.HasGroupAccessRestrictions(group.GroupType) && !headline.GroupsWithAccess.Contains(group))
            {
                return false; 
            }            
            
            return true; 

        }
        #endregion
    }
}
