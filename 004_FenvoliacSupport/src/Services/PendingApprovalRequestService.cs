namespace Fenvolia.cSupport.Services
{
    using System;
    using Fenvolia.cSupport.Entities;
    using Fenvolia.cSupport.Entities.LoadSpans;
    using Fenvolia.cSupport.Providers;
    using Fenvolia.Data.Access;

    /// <summary>
    /// Manages the retrieval and persistence of <see cref="PendingApprovalRequest" /> instances.
    /// </summary>
    public class PendingApprovalRequestService : ServiceBase
    {
        #region Constructors

        private PendingApprovalRequestService() { }

        #endregion Constructors

        #region Public Methods

        /// <summary>
        /// Gets an instance of <see cref="PendingApprovalRequest" />.
        /// </summary>
        /// <param name="identifier">The identifier of the pending approval request to load.</param>
        /// <param name="loadSpan">The <see cref="PendingApprovalRequestLoadSpan" /> that defines the properties to load.</param>
        /// <returns>An instance of <see cref="PendingApprovalRequest" />.</returns>
        /// <exception cref="System.ArgumentOutOfRangeException">
        ///     <paramref name="identifier" /> is less than zero.
        /// </exception>
        /// <exception cref="System.ArgumentNullException">
        ///     <paramref name="loadSpan" /> is null.
        /// </exception>
        /// <exception cref="System.ArgumentException">
        ///     <paramref name="loadSpan" /> contains dirty properties.
        /// </exception>
        public static PendingApprovalRequest Get(int identifier, 
                                                 PendingApprovalRequestLoadSpan loadSpan)
        {
            ValidateIdentifier(identifier);
            ValidateLoadSpan(loadSpan, "loadSpan");

            PendingApprovalRequest newObj;

            using (PendingApprovalRequestProvider provider = new PendingApprovalRequestProvider())
            {
                newObj = provider.Get(identifier, loadSpan);
            }

            // Related entities are filled only when the reference was loaded, points at a stored
            // record (IsNew false) and the span asks for its properties.
            if (newObj.LoadSpan.ApprovalCycle.State == LoadSpanState.Loaded &&
                newObj.ApprovalCycle.IsNew == false &&
                newObj.LoadSpan.ApprovalCycle.LoadProperties == true)
            {
                ApprovalCycleService.Fill(newObj.ApprovalCycle);
            }

            if (newObj.LoadSpan.CustomerRecipient.State == LoadSpanState.Loaded &&
                newObj.CustomerRecipient.IsNew == false &&
                newObj.LoadSpan.CustomerRecipient.LoadProperties == true)
            {
                CustomerService.Fill(newObj.CustomerRecipient);
            }

            if (newObj.LoadSpan.RepRecipient.State == LoadSpanState.Loaded &&
                newObj.RepRecipient.IsNew == false &&
                newObj.LoadSpan.RepRecipient.LoadProperties == true)
            {
                SupportRepresentativeService.Fill(newObj.RepRecipient);
            }

            return newObj;
        }

        /// <summary>
        /// Fills the unloaded properties of the supplied <paramref name="pendingApprovalRequest" /> based
        /// on the properties specified by its associated <see cref="PendingApprovalRequestLoadSpan" />.
        /// </summary>
        /// <param name="pendingApprovalRequest">The pending approval request to fill.</param>
        /// <exception cref="System.ArgumentNullException">
        ///     <paramref name="pendingApprovalRequest " />is null.
        /// </exception>
        /// <exception cref="System.ArgumentException">
        /// <paramref name="pendingApprovalRequest "/>.LoadSpan is dirty.
        /// </exception>
        internal static void Fill(PendingApprovalRequest pendingApprovalRequest)
        {
            ValidateEntity(pendingApprovalRequest, "pendingApprovalRequest");

            if (pendingApprovalRequest.LoadSpan.LoadProperties)
            {
                using (PendingApprovalRequestProvider provider = new PendingApprovalRequestProvider())
                {
                    provider.Fill(pendingApprovalRequest);
                }
            }
        }

        /// <summary>
        /// Saves the supplied <paramref name="pendingApprovalRequest" /> to the underlying data store.
        /// </summary>
        /// <param name="pendingApprovalRequest">The pending approval request to save.</param>
        /// <exception cref="System.ArgumentNullException">
        ///     <paramref name="pendingApprovalRequest " />is null.
        /// </exception>
        /// <exception cref="System.ArgumentException">
        /// <paramref name="pendingApprovalRequest "/>.LoadSpan is dirty.
        /// </exception>
        public static void Save(PendingApprovalRequest pendingApprovalRequest)
        {
            ValidateEntity(pendingApprovalRequest, "pendingApprovalRequest", false);

            if (!pendingApprovalRequest.LoadSpan.IsDirty)
            {
                return;
            }

            // LastReminderDate and RemindersSentCount must be assigned on every save, updates
            // included. A caller changing only the delivery method must still assign both, even
            // with unchanged values.
            if (pendingApprovalRequest.LoadSpan.LastReminderDate.State != LoadSpanState.Dirty)
            {
                throw new ArgumentException("The field is required and must be assigned a value.", "pendingApprovalRequest.LastReminderDate");
            }

            if (pendingApprovalRequest.LoadSpan.RemindersSentCount.State != LoadSpanState.Dirty)
            {
                throw new ArgumentException("The field is required and must be assigned a value.", "pendingApprovalRequest.RemindersSentCount");
            }

            // The delivery method, the pending entity's identifier and type, and the approval
            // cycle are required only for a new request. An existing request may leave them
            // untouched.
            if (pendingApprovalRequest.IsNew && pendingApprovalRequest.LoadSpan.ReminderDeliveryMethod.State != LoadSpanState.Dirty)
            {
                throw new ArgumentException("The field is required and must be assigned a value.", "pendingApprovalRequest.ReminderDeliveryMethod");
            }

            if (pendingApprovalRequest.IsNew && pendingApprovalRequest.LoadSpan.EntityPendingApprovalIdentifier.State != LoadSpanState.Dirty)
            {
                throw new ArgumentException("The field is required and must be assigned a value.", "pendingApprovalRequest.EntityPendingApprovalIdentifier");
            }

            if (pendingApprovalRequest.IsNew && pendingApprovalRequest.LoadSpan.EntityPendingApprovalType.State != LoadSpanState.Dirty)
            {
                throw new ArgumentException("The field is required and must be assigned a value.", "EntityPendingApprovalType");
            }

            if (pendingApprovalRequest.IsNew && pendingApprovalRequest.LoadSpan.ApprovalCycle.State != LoadSpanState.Dirty)
            {
                throw new ArgumentException("The field is required and must be assigned a value.", "ApprovalCycle");
            }

            using (PendingApprovalRequestProvider provider = new PendingApprovalRequestProvider())
            {
                if (pendingApprovalRequest.IsNew)
                {
                    provider.Insert(pendingApprovalRequest);
                }
                else
                {
                    provider.Update(pendingApprovalRequest);
                }
            }

            // This is reached only after Insert or Update returns, so a failed write leaves the
            // dirty statuses in place.
            UpdateDirtyLoadSpanStatuses(pendingApprovalRequest.LoadSpan);
        }

        /// <summary>
        /// Creates a new pending request with RemindersSentCount 0 and LastReminderDate set to the
        /// current local time. currentApprovalCycle must be non-null, since only its Identifier is
        /// read into a fresh ApprovalCycle.
        /// </summary>
        public static void TrackApprovalRequestAsPending(IApprover approver, ApprovalCycle currentApprovalCycle, Enums.ApprovalRequestDeliveryMethod notificationMethod,IWorkItem entityPendingApproval)
        {
            // Setting both reminder fields here meets the every-save rule in Save. The enum
            // delivery method is stored as its int value.
            Save(new PendingApprovalRequest
            {
                LastReminderDate = DateTime.Now,
                RemindersSentCount = 0,
                ApprovalCycle = new ApprovalCycle(currentApprovalCycle.Identifier),
                EntityPendingApproval = entityPendingApproval,
                //we expect that approver can and always is EntityBase
                Recipient = approver,
                ReminderDeliveryMethod = (int)notificationMethod
            });
        }
        
        /// <summary>
        /// Deletes each matching request one by one with no transaction. A failure partway leaves
        /// the rest in place. An empty result deletes nothing.
        /// </summary>
        public static void ClearRequestsForApprover(IApprover approver, IWorkItem entityPendingApproval)
        {
            Entities.Collections.PendingApprovalRequestCollection requestsMatchingApprover = PendingApprovalRequestCollectionService.Get(approver, entityPendingApproval, new PendingApprovalRequestLoadSpan());

            foreach (PendingApprovalRequest requestMatchingApprover in requestsMatchingApprover)
            {
                Delete(requestMatchingApprover);
            }
        }

        /// <summary>
        /// Deletes every request for the work item one at a time, with no transaction around the
        /// loop. An empty result deletes nothing.
        /// </summary>
        public static void ClearRequestsForWorkItem(IWorkItem workItem)
        {
            Entities.Collections.PendingApprovalRequestCollection requestsForWorkItem = PendingApprovalRequestCollectionService.Get(workItem, new PendingApprovalRequestLoadSpan());

            foreach (PendingApprovalRequest requestForWorkItem in requestsForWorkItem)
            {
                Delete(requestForWorkItem);
            }
        }

        /// <summary>
        /// Deletes the record for the supplied <paramref name="pendingApprovalRequest" /> from the underlying data store.
        /// </summary>
        /// <param name="pendingApprovalRequest">The pending approval request to delete.</param>
        /// <exception cref="System.ArgumentNullException">
        ///     <paramref name="pendingApprovalRequest" /> is null.
        /// </exception>
        /// <exception cref="System.ArgumentException">
        ///     <paramref name="pendingApprovalRequest" /> is marked as new.
        /// </exception>
        public static void Delete(PendingApprovalRequest pendingApprovalRequest)
        {
            ValidateEntity(pendingApprovalRequest, "pendingApprovalRequest");

            using (PendingApprovalRequestProvider provider = new PendingApprovalRequestProvider())
            {
                provider.Delete(pendingApprovalRequest);
            }
        }

        #endregion Public Methods
    }
}
