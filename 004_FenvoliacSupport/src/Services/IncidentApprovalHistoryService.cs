/*
 * Loads, validates, saves and deletes incident approval history records through
 * IncidentApprovalHistoryProvider. Get also fills the owning support representative when that
 * owner was loaded. Save enforces required, valid CreatedDate and Entry values before it inserts
 * or updates.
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
    public class IncidentApprovalHistoryService : ServiceBase
    {
        #region [ Constructor(s) and Destructor ]
        
        private IncidentApprovalHistoryService() { }
        
        #endregion
        
        #region [ Methods - Public ]

        /// <summary>
        /// Validates the identifier and load span first, then returns the provider's record, with
        /// its owner filled further when the conditions below hold.
        /// </summary>
        public static IncidentApprovalHistory Get(int identifier, IncidentApprovalHistoryLoadSpan loadSpan)
        {
            // Safety checks.
            ServiceBase.ValidateIdentifier(identifier);
            ServiceBase.ValidateLoadSpan(loadSpan, "loadSpan");
            
            // Declarations.
            IncidentApprovalHistory incidentApprovalHistory = null;

            // Get.
            using (IncidentApprovalHistoryProvider provider = new IncidentApprovalHistoryProvider())
            {
                incidentApprovalHistory = provider.Get(identifier, loadSpan);
            }

            // The owner is filled only when it was loaded, refers to a stored representative
            // rather than a new one, and its own load span asks for properties.
            if (incidentApprovalHistory.LoadSpan.Owner.State == LoadSpanState.Loaded &&
                !incidentApprovalHistory.Owner.IsNew &&
                incidentApprovalHistory.LoadSpan.Owner.LoadProperties)
            {
                SupportRepresentativeService.Fill(incidentApprovalHistory.Owner);
            }

            // Return.
            return incidentApprovalHistory;
        }

        internal static void Fill(IncidentApprovalHistory incidentApprovalHistory)
        {
            // Safety checks.
            ServiceBase.ValidateEntity(incidentApprovalHistory, "incidentApprovalHistory");
            // Nothing is read unless the record's load span has LoadProperties set.
            if (incidentApprovalHistory.LoadSpan.LoadProperties)
            {
                using (IncidentApprovalHistoryProvider provider = new IncidentApprovalHistoryProvider())
                {
                    provider.Fill(incidentApprovalHistory);
                }
            }
        }

        public static void Save(IncidentApprovalHistory incidentApprovalHistory)
        {
            // Safety checks.
            ServiceBase.ValidateEntity(incidentApprovalHistory, "incidentApprovalHistory", false);
            // An unchanged record returns before any validation or write.
            if (!incidentApprovalHistory.LoadSpan.IsDirty)
            {
                return;
            }
            
            // Safety checks.
            if (incidentApprovalHistory.IsNew && 
                incidentApprovalHistory.LoadSpan.CreatedDate.State != LoadSpanState.Dirty)
            {
                // A new record must have CreatedDate assigned.
                throw new ArgumentException("The field is required and must be assigned a value.", 
                    "incidentApprovalHistory.CreatedDate");
            }
            if (incidentApprovalHistory.LoadSpan.CreatedDate.State == LoadSpanState.Dirty)
            {
                // A changed CreatedDate may not be DateTime.MinValue or DateTime.MaxValue; either
                // is rejected with ArgumentOutOfRangeException.
                if (incidentApprovalHistory.CreatedDate == DateTime.MinValue ||
                    incidentApprovalHistory.CreatedDate == DateTime.MaxValue)
                {
                    throw new ArgumentOutOfRangeException("incidentApprovalHistory.CreatedDate",
                        incidentApprovalHistory.CreatedDate, "The value is not valid.");
                }
            }
            // A new record must also have Entry assigned.
            if (incidentApprovalHistory.IsNew && 
                incidentApprovalHistory.LoadSpan.Entry.State != LoadSpanState.Dirty)
            {
                throw new ArgumentException("The field is required and must be assigned a value.", 
                                            "incidentApprovalHistory.Entry");
            }
            if (incidentApprovalHistory.LoadSpan.Entry.State == LoadSpanState.Dirty)
            {
                // A changed Entry must not be null (ArgumentNullException) or empty
                // (ArgumentOutOfRangeException); whitespace-only text passes.
                if (incidentApprovalHistory.Entry == null)
                {
                    throw new ArgumentNullException("incidentApprovalHistory.Entry", "The parameter cannot be null.");
                }
                if (incidentApprovalHistory.Entry == string.Empty)
                {
                    throw new ArgumentOutOfRangeException("incidentApprovalHistory.Entry", 
                                                          incidentApprovalHistory.Entry, "The value is not valid.");
                }
            }
            
            // Save.
            using (IncidentApprovalHistoryProvider provider = new IncidentApprovalHistoryProvider())
            {
                // Reached only after every check has passed; IsNew picks insert over update.
                if (incidentApprovalHistory.IsNew)
                {
                    provider.Insert(incidentApprovalHistory);
                }
                else
                {
                    provider.Update(incidentApprovalHistory);
                }
            }

            // Update all dirty Load Spans so they are flagged as Loaded.
            ServiceBase.UpdateDirtyLoadSpanStatuses(incidentApprovalHistory.LoadSpan);
        }

        /// <summary>
        /// Validates the record, then deletes it through the provider with no further checks.
        /// </summary>
        public static void Delete(IncidentApprovalHistory incidentApprovalHistory)
        {
            // Safety checks.
            ServiceBase.ValidateEntity(incidentApprovalHistory, "incidentApprovalHistory");

            using (IncidentApprovalHistoryProvider provider = new IncidentApprovalHistoryProvider())
            {
                provider.Delete(incidentApprovalHistory);
            }
        }
        #endregion
    }
}
