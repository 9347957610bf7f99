using System;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;
using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Services
{
    /// <summary>
    /// Provides access to Approval Cycles in the data store.
    /// </summary>
    public class ApprovalCycleService : ServiceBase
    {
        #region Constructors, Destructors, and Cleanup

        /// <summary>
        /// Initializes a new instance of the ApprovalCycleService class.
        /// </summary>
        private ApprovalCycleService()
        {
        }

        #endregion

        #region Public types, Const/Static fields, Properties, and Indexers

        #endregion

        #region Public Methods

        /// <summary>
        /// Retrieves an individual Approval Cycle that has the specified unique identifier.
        /// </summary>
        /// <param name="identifier">
        /// Unique identifier of the Approval Cycle to be returned.
        /// </param>
        /// <param name="loadSpan">
        /// An ApprovalCycleLoadSpan that specifies the child entities and/or field values to be retrieved.
        /// </param>
        /// <returns>
        /// ApprovalCycle instance.
        /// </returns>
        public static ApprovalCycle Get(int identifier, ApprovalCycleLoadSpan loadSpan)
        {
            // Both arguments are checked before a provider is opened.
            ValidateIdentifier(identifier);
            ValidateLoadSpan(loadSpan, "loadSpan");
            
            ApprovalCycle approvalCycle = null;
            using (ApprovalCycleProvider approvalCycleProvider = new ApprovalCycleProvider())
            {
                approvalCycle = approvalCycleProvider.Get(identifier, loadSpan);
            }

            
            // Approvers come from a separate query, not from the provider's Get. The
            // SetLoadingStatus(true)/(false) pair brackets the assignment and must stay around it.
            if (approvalCycle.LoadSpan.Approvers.Load)
            {
                approvalCycle.SetLoadingStatus(true);
                approvalCycle.Approvers = ApproverCollectionService.Get(approvalCycle);
                approvalCycle.SetLoadingStatus(false);
            }

            //Fill collection fields with newly fetched info
            if (approvalCycle.LoadSpan.InitialStatus.State == LoadSpanState.Loaded 
                && !approvalCycle.InitialStatus.IsNew && approvalCycle.LoadSpan.InitialStatus.LoadProperties)
	        {
                // A status is filled only when its reference was loaded, points to a saved status
                // (not IsNew), and its span asks for properties. Otherwise the status stays as the
                // bare reference the provider returned. The same three-part test guards all eight
                // statuses.
                IncidentStatusService.Fill(approvalCycle.InitialStatus);
	        }
            if (approvalCycle.LoadSpan.FinalApprovalStatus.State == LoadSpanState.Loaded 
                && !approvalCycle.FinalApprovalStatus.IsNew && approvalCycle.LoadSpan.FinalApprovalStatus.LoadProperties)
	        {
                IncidentStatusService.Fill(approvalCycle.FinalApprovalStatus);
	        }
            if (approvalCycle.LoadSpan.FinalDeclineStatus.State == LoadSpanState.Loaded 
                && !approvalCycle.FinalDeclineStatus.IsNew && approvalCycle.LoadSpan.FinalDeclineStatus.LoadProperties)
	        {
                IncidentStatusService.Fill(approvalCycle.FinalDeclineStatus);
	        }
            if (approvalCycle.LoadSpan.CanceledStatus.State == LoadSpanState.Loaded 
                && !approvalCycle.CanceledStatus.IsNew && approvalCycle.LoadSpan.CanceledStatus.LoadProperties)
	        {
                IncidentStatusService.Fill(approvalCycle.CanceledStatus);
	        }
            if (approvalCycle.LoadSpan.InitialChangeStatus.State == LoadSpanState.Loaded 
                && !approvalCycle.InitialChangeStatus.IsNew && approvalCycle.LoadSpan.InitialChangeStatus.LoadProperties)
	        {
                // Change statuses go to ChangeStatusService, while the four incident statuses
                // above go to IncidentStatusService.
                ChangeStatusService.Fill(approvalCycle.InitialChangeStatus);
	        }
            if (approvalCycle.LoadSpan.FinalApprovalChangeStatus.State == LoadSpanState.Loaded 
                && !approvalCycle.FinalApprovalChangeStatus.IsNew && approvalCycle.LoadSpan.FinalApprovalChangeStatus.LoadProperties)
	        {
                ChangeStatusService.Fill(approvalCycle.FinalApprovalChangeStatus);
	        }
            if (approvalCycle.LoadSpan.FinalDeclineChangeStatus.State == LoadSpanState.Loaded 
                && !approvalCycle.FinalDeclineChangeStatus.IsNew && approvalCycle.LoadSpan.FinalDeclineChangeStatus.LoadProperties)
	        {
                ChangeStatusService.Fill(approvalCycle.FinalDeclineChangeStatus);
	        }
            if (approvalCycle.LoadSpan.CanceledChangeStatus.State == LoadSpanState.Loaded 
                && !approvalCycle.CanceledChangeStatus.IsNew && approvalCycle.LoadSpan.CanceledChangeStatus.LoadProperties)
	        {
                ChangeStatusService.Fill(approvalCycle.CanceledChangeStatus);
	        }

            return approvalCycle;
        }

        /// <summary>
        /// Fills the field values and approvers of the specified Approval Cycle.
        /// </summary>
        /// <param name="approvalCycle">
        /// ApprovalCycle instance.
        /// </param>
        internal static void Fill(ApprovalCycle approvalCycle)
        {
            ValidateEntity(approvalCycle, "approvalCycle");

            // When the load span does not ask for properties, Fill does nothing, including for the
            // approvers.
            if (approvalCycle.LoadSpan.LoadProperties)
            {
                using (ApprovalCycleProvider approvalCycleProvider = new ApprovalCycleProvider())
                {
                    approvalCycleProvider.Fill(approvalCycle);
                }

                // Approvers with unsaved edits (Dirty state) are not reloaded, so a Fill does not
                // overwrite changes still waiting for Save.
                if (approvalCycle.LoadSpan.Approvers.Load && approvalCycle.LoadSpan.Approvers.State != LoadSpanState.Dirty)
                {
                    approvalCycle.SetLoadingStatus(true);
                    approvalCycle.Approvers = ApproverCollectionService.Get(approvalCycle);
                    approvalCycle.SetLoadingStatus(false);
                }
            }
        }

        /// <summary>
        /// Stores new Approval Cycles in the data store and saves modifications to existing Approval Cycles.
        /// </summary>
        /// <param name="approvalCycle">
        /// ApprovalCycle instance.
        /// </param>
        public static void Save(ApprovalCycle approvalCycle)
        {
            // The third argument to ValidateEntity is false here, unlike the other calls in this
            // class.
            ValidateEntity(approvalCycle, "approvalCycle", false);

            // No changes to save
            if (!approvalCycle.LoadSpan.IsDirty)
            {
                return;
            }

            // The duplicate-name lookup runs for every new cycle, and also when the flag is set
            // below. For an existing cycle, only fields whose load span state is Dirty are
            // validated. A new cycle must have every required field below assigned.
            bool throwDuplicateException = approvalCycle.IsNew;
            ApprovalCycle duplicateApprovalCycle = null;

            // Validate "Name" field
            if (approvalCycle.IsNew && approvalCycle.LoadSpan.Name.State != LoadSpanState.Dirty)
            {
				throw new System.ArgumentException("The field is required and must be assigned a value.", "approvalCycle.Name");
            }

            // Null and String.Empty are rejected, but a whitespace-only name passes.
            if (approvalCycle.LoadSpan.Name.State == LoadSpanState.Dirty)
            {
                if (approvalCycle.Name == null)
                {
                    throw new System.ArgumentNullException("approvalCycle.Name", "The parameter cannot be null.");
                }

                if (approvalCycle.Name == String.Empty)
                {
                    throw new System.ArgumentOutOfRangeException("approvalCycle.Name", approvalCycle.Name, "The value is not valid.");
                }
            }

            if (approvalCycle.LoadSpan.Name.State == LoadSpanState.Dirty)
            {
			    throwDuplicateException = true;
            }

            // Validate "NotificationOrderType" field
            if (approvalCycle.IsNew && approvalCycle.LoadSpan.NotificationOrderType.State != LoadSpanState.Dirty)
            {
				throw new System.ArgumentException("The field is required and must be assigned a value.", "NotificationOrderType");
            }

            // Validate "WhoToNotifyOnInitiated" field
            if (approvalCycle.IsNew && approvalCycle.LoadSpan.WhoToNotifyOnInitiated.State != LoadSpanState.Dirty)
            {
				throw new System.ArgumentException("The field is required and must be assigned a value.", "WhoToNotifyOnInitiated");
            }

            // Validate "WhoToNotifyOnRequest" field
            if (approvalCycle.IsNew && approvalCycle.LoadSpan.WhoToNotifyOnRequest.State != LoadSpanState.Dirty)
            {
				throw new System.ArgumentException("The field is required and must be assigned a value.", "WhoToNotifyOnRequest");
            }

            // Validate "WhoToNotifyOnRequestApproved" field
            if (approvalCycle.IsNew && approvalCycle.LoadSpan.WhoToNotifyOnRequestApproved.State != LoadSpanState.Dirty)
            {
				throw new System.ArgumentException("The field is required and must be assigned a value.", "WhoToNotifyOnRequestApproved");
            }

            // Validate "WhoToNotifyOnRequestDeclined" field
            if (approvalCycle.IsNew && approvalCycle.LoadSpan.WhoToNotifyOnRequestDeclined.State != LoadSpanState.Dirty)
            {
				throw new System.ArgumentException("The field is required and must be assigned a value.", "WhoToNotifyOnRequestDeclined");
            }

            // Validate "WhoToNotifyOnFinalApproval" field
            if (approvalCycle.IsNew && approvalCycle.LoadSpan.WhoToNotifyOnFinalApproval.State != LoadSpanState.Dirty)
            {
				throw new System.ArgumentException("The field is required and must be assigned a value.", "WhoToNotifyOnFinalApproval");
            }

            // Validate "WhoToNotifyOnFinalDecline" field
            if (approvalCycle.IsNew && approvalCycle.LoadSpan.WhoToNotifyOnFinalDecline.State != LoadSpanState.Dirty)
            {
				throw new System.ArgumentException("The field is required and must be assigned a value.", "WhoToNotifyOnFinalDecline");
            }

            // Validate "WhoToNotifyOnCommentAdded" field
            if (approvalCycle.IsNew && approvalCycle.LoadSpan.WhoToNotifyOnCommentAdded.State != LoadSpanState.Dirty)
            {
				throw new System.ArgumentException("The field is required and must be assigned a value.", "WhoToNotifyOnCommentAdded");
            }

            // Validate "WhoToNotifyOnCanceled" field
            if (approvalCycle.IsNew && approvalCycle.LoadSpan.WhoToNotifyOnCanceled.State != LoadSpanState.Dirty)
            {
				throw new System.ArgumentException("The field is required and must be assigned a value.", "WhoToNotifyOnCanceled");
            }

            // Validate "InitialStatus" field
            if (approvalCycle.IsNew && approvalCycle.LoadSpan.InitialStatus.State != LoadSpanState.Dirty)
            {
				throw new System.ArgumentException("The field is required and must be assigned a value.", "InitialStatus");
            }

            // A status must refer to a status already in the store, so a new unsaved one is
            // rejected. The same rule applies to each of the eight status fields below.
            if (approvalCycle.LoadSpan.InitialStatus.State == LoadSpanState.Dirty)
            {
                if (approvalCycle.InitialStatus == null)
                {
                    throw new System.ArgumentNullException("approvalCycle.InitialStatus", "The parameter cannot be null.");
                }

                if (approvalCycle.InitialStatus.IsNew)
                {
                    throw new System.ArgumentOutOfRangeException("approvalCycle.InitialStatus", approvalCycle.InitialStatus, "The value is not valid.");
                }
            }

            // Validate "FinalApprovalStatus" field
            if (approvalCycle.IsNew && approvalCycle.LoadSpan.FinalApprovalStatus.State != LoadSpanState.Dirty)
            {
				throw new System.ArgumentException("The field is required and must be assigned a value.", "FinalApprovalStatus");
            }

            if (approvalCycle.LoadSpan.FinalApprovalStatus.State == LoadSpanState.Dirty)
            {
                if (approvalCycle.FinalApprovalStatus == null)
                {
                    throw new System.ArgumentNullException("approvalCycle.FinalApprovalStatus", "The parameter cannot be null.");
                }

                if (approvalCycle.FinalApprovalStatus.IsNew)
                {
                    throw new System.ArgumentOutOfRangeException("approvalCycle.FinalApprovalStatus", approvalCycle.FinalApprovalStatus, "The value is not valid.");
                }
            }

            // Validate "FinalDeclineStatus" field
            if (approvalCycle.IsNew && approvalCycle.LoadSpan.FinalDeclineStatus.State != LoadSpanState.Dirty)
            {
				throw new System.ArgumentException("The field is required and must be assigned a value.", "FinalDeclineStatus");
            }

            if (approvalCycle.LoadSpan.FinalDeclineStatus.State == LoadSpanState.Dirty)
            {
                if (approvalCycle.FinalDeclineStatus == null)
                {
                    throw new System.ArgumentNullException("approvalCycle.FinalDeclineStatus", "The parameter cannot be null.");
                }

                if (approvalCycle.FinalDeclineStatus.IsNew)
                {
                    throw new System.ArgumentOutOfRangeException("approvalCycle.FinalDeclineStatus", approvalCycle.FinalDeclineStatus, "The value is not valid.");
                }
            }

            // Validate "CanceledStatus" field
            if (approvalCycle.IsNew && approvalCycle.LoadSpan.CanceledStatus.State != LoadSpanState.Dirty)
            {
				throw new System.ArgumentException("The field is required and must be assigned a value.", "CanceledStatus");
            }

            if (approvalCycle.LoadSpan.CanceledStatus.State == LoadSpanState.Dirty)
            {
                if (approvalCycle.CanceledStatus == null)
                {
                    throw new System.ArgumentNullException("approvalCycle.CanceledStatus", "The parameter cannot be null.");
                }

                if (approvalCycle.CanceledStatus.IsNew)
                {
                    throw new System.ArgumentOutOfRangeException("approvalCycle.CanceledStatus", approvalCycle.CanceledStatus, "The value is not valid.");
                }
            }

            // Validate "InitialChangeStatus" field
            if (approvalCycle.IsNew && approvalCycle.LoadSpan.InitialChangeStatus.State != LoadSpanState.Dirty)
            {
				throw new System.ArgumentException("The field is required and must be assigned a value.", "InitialChangeStatus");
            }

            if (approvalCycle.LoadSpan.InitialChangeStatus.State == LoadSpanState.Dirty)
            {
                if (approvalCycle.InitialChangeStatus == null)
                {
                    throw new System.ArgumentNullException("approvalCycle.InitialChangeStatus", "The parameter cannot be null.");
                }

                if (approvalCycle.InitialChangeStatus.IsNew)
                {
                    throw new System.ArgumentOutOfRangeException("approvalCycle.InitialChangeStatus", approvalCycle.InitialChangeStatus, "The value is not valid.");
                }
            }

            // Validate "FinalApprovalChangeStatus" field
            if (approvalCycle.IsNew && approvalCycle.LoadSpan.FinalApprovalChangeStatus.State != LoadSpanState.Dirty)
            {
				throw new System.ArgumentException("The field is required and must be assigned a value.", "FinalApprovalChangeStatus");
            }

            if (approvalCycle.LoadSpan.FinalApprovalChangeStatus.State == LoadSpanState.Dirty)
            {
                if (approvalCycle.FinalApprovalChangeStatus == null)
                {
                    throw new System.ArgumentNullException("approvalCycle.FinalApprovalChangeStatus", "The parameter cannot be null.");
                }

                if (approvalCycle.FinalApprovalChangeStatus.IsNew)
                {
                    throw new System.ArgumentOutOfRangeException("approvalCycle.FinalApprovalChangeStatus", approvalCycle.FinalApprovalChangeStatus, "The value is not valid.");
                }
            }

            // Validate "FinalDeclineChangeStatus" field
            if (approvalCycle.IsNew && approvalCycle.LoadSpan.FinalDeclineChangeStatus.State != LoadSpanState.Dirty)
            {
				throw new System.ArgumentException("The field is required and must be assigned a value.", "FinalDeclineChangeStatus");
            }

            if (approvalCycle.LoadSpan.FinalDeclineChangeStatus.State == LoadSpanState.Dirty)
            {
                if (approvalCycle.FinalDeclineChangeStatus == null)
                {
                    throw new System.ArgumentNullException("approvalCycle.FinalDeclineChangeStatus", "The parameter cannot be null.");
                }

                if (approvalCycle.FinalDeclineChangeStatus.IsNew)
                {
                    throw new System.ArgumentOutOfRangeException("approvalCycle.FinalDeclineChangeStatus", approvalCycle.FinalDeclineChangeStatus, "The value is not valid.");
                }
            }

            // Validate "CanceledChangeStatus" field
            if (approvalCycle.IsNew && approvalCycle.LoadSpan.CanceledChangeStatus.State != LoadSpanState.Dirty)
            {
				throw new System.ArgumentException("The field is required and must be assigned a value.", "CanceledChangeStatus");
            }

            if (approvalCycle.LoadSpan.CanceledChangeStatus.State == LoadSpanState.Dirty)
            {
                if (approvalCycle.CanceledChangeStatus == null)
                {
                    throw new System.ArgumentNullException("approvalCycle.CanceledChangeStatus", "The parameter cannot be null.");
                }

                if (approvalCycle.CanceledChangeStatus.IsNew)
                {
                    throw new System.ArgumentOutOfRangeException("approvalCycle.CanceledChangeStatus", approvalCycle.CanceledChangeStatus, "The value is not valid.");
                }
            }

            // The transaction opens only after all validation has passed, so an invalid cycle
            // never starts one.
            Fenvolia.Data.Access.TransactionManager.BeginTransaction();
            try
            {
                using (ApprovalCycleProvider approvalCycleProvider = new ApprovalCycleProvider())
                {
                    // The pending-deletion save made by Delete arrives with Name not dirty, so the
                    // flag above is not set. This PendingDeletion test keeps that save from running
                    // the name lookup.
                    if (throwDuplicateException && !approvalCycle.PendingDeletion)
                    {
                        // Check the database for an approval cycle with the same "Name" field values
                        approvalCycle.LoadSpan.Name.Load = true;
                        // The duplicate lookup is asked to load no fields. Only whether a match
                        // exists matters here.
                        ApprovalCycleLoadSpan loadSpanToLoad = new ApprovalCycleLoadSpan(false);

                        duplicateApprovalCycle = approvalCycleProvider.GetDuplicateEntity(approvalCycle, loadSpanToLoad);
                    }

                    // Found duplicate... throw exception
                    if (duplicateApprovalCycle != null)
                    {
                        Fenvolia.Exceptions.DuplicateEntryException ex = new Fenvolia.Exceptions.DuplicateEntryException("Duplicate entry found.");
                        ex.Parameters.Add("Name", approvalCycle.Name.ToString());
                        throw ex;
                    }

                    // Check if we are inserting or updating
                    if (approvalCycle.IsNew)
                    {
                        approvalCycleProvider.Insert(approvalCycle);
                    }
                    else
                    {
                        approvalCycleProvider.Update(approvalCycle);
                    }
                }

                //Save Approvers
                if (approvalCycle.LoadSpan.Approvers.State == LoadSpanState.Dirty)
                {
                    ApproverService.SaveApprovers(approvalCycle);
                }

                Fenvolia.Data.Access.TransactionManager.ActiveTransaction.Commit();
            }
            catch (Exception ex)
            {
                // A duplicate-name failure is rolled back without handing the exception to
                // Rollback. Every other failure is passed to Rollback(ex).
                if (Fenvolia.Data.Access.TransactionManager.InTransaction)
                {
                    if (ex is Fenvolia.Exceptions.DuplicateEntryException)
                    {
                        Fenvolia.Data.Access.TransactionManager.ActiveTransaction.Rollback();
                    }
                    else
                    {
                        Fenvolia.Data.Access.TransactionManager.ActiveTransaction.Rollback(ex);
                    }
                }
                // The rethrow keeps the original stack trace. Because the dirty-state reset after
                // the try block is skipped on failure, the load span stays dirty and a retry
                // resends the same changes.
                throw;
            }

            // Update the dirty state of the approvalCycle.LoadSpan
            UpdateDirtyLoadSpanStatuses(approvalCycle.LoadSpan);
        }

        /// <summary>
        /// Deletes the specified Approval Cycle in the data store.
        /// </summary>
        /// <param name="approvalCycle">
        /// ApprovalCycle instance.
        /// </param>
        public static void Delete(ApprovalCycle approvalCycle)
        {
            ValidateEntity(approvalCycle, "approvalCycle");

            using (ApprovalCycleProvider approvalCycleProvider = new ApprovalCycleProvider())
            {
                try
                {
                    // A hard delete is tried first. If the store refuses it because the cycle is
                    // still referenced, the cycle is only flagged PendingDeletion and saved
                    // instead. No exception reaches the caller in that case.
                    approvalCycleProvider.Delete(approvalCycle);
                }
                catch (Fenvolia.Exceptions.FenvoliaConstraintException)
                {
					// The flag must be marked for loading before it is read here.
					approvalCycle.LoadSpan.PendingDeletion.Load = true;
					// A cycle already flagged PendingDeletion is left as it is. A second delete
					// attempt on a referenced cycle does nothing.
					if(!approvalCycle.PendingDeletion)
					{
						//preserve load span;
						var loadSpan = approvalCycle.LoadSpan;
						// A fresh empty load span stands in for the caller's, so Save has only the
						// PendingDeletion assignment below to write. The caller's other pending
						// edits are left out of this save. Because Name is not dirty and the cycle
						// is not new, none of the required-field checks in Save fire.
						approvalCycle.SetLoadSpan(new ApprovalCycleLoadSpan(false));
						approvalCycle.PendingDeletion = true;
						Save(approvalCycle);
						
						//restore Load Span
						loadSpan.PendingDeletion.Load = true;
						loadSpan.PendingDeletion.SetState(LoadSpanState.Loaded);
						approvalCycle.SetLoadSpan(loadSpan);
					}
				}
            }
        }

        /// <summary>
        /// Deletes the specified Approval Cycle in the data store and replaces it with the provided Approval Cycle on everything.
        /// </summary>
        /// <param name="approvalCycle">
        /// ApprovalCycle instance.
        /// </param>
        /// <param name="replacementApprovalCycle">
        /// The Approval Cycle to replace the other Approval Cycle with on everything.
        /// </param>
        public static void DeleteAndReplace(ApprovalCycle approvalCycle, ApprovalCycle replacementApprovalCycle)
        {
            ValidateEntity(approvalCycle, "approvalCycle");
            // Both cycles must pass entity validation before any reassignment starts.
            ValidateEntity(replacementApprovalCycle, "replacementApprovalCycle");

            // Customers, companies, categories and service agreements are reassigned in one
            // transaction. A failure on any one of them rolls back all of them.
            Fenvolia.Data.Access.TransactionManager.BeginTransaction();
            try
            {
                // Get all Customers for the Approval Cycle
                CustomerLoadSpan customerLoadSpan = new CustomerLoadSpan(false);
                // Only the ApprovalCycle field is requested, so each Save below writes just the
                // new reference.
                customerLoadSpan.ApprovalCycle.Load = true;
                CustomerCollection customersToUpdate = CustomerCollectionService.Get(approvalCycle, customerLoadSpan);
                // Each item gets a new reference built from the replacement's identifier, not the
                // replacement instance itself.
                foreach (Customer customerToUpdate in customersToUpdate)
                {
                    // Set the new Approval Cycle
                    customerToUpdate.ApprovalCycle = new ApprovalCycle(replacementApprovalCycle.Identifier);

                    // Now save the Customer
                    CustomerService.Save(customerToUpdate);
                }

                // Get all Companies for the Approval Cycle
                CompanyLoadSpan companyLoadSpan = new CompanyLoadSpan(false);
                companyLoadSpan.ApprovalCycle.Load = true;
                CompanyCollection companiesToUpdate = CompanyCollectionService.Get(approvalCycle, companyLoadSpan);
                foreach (Company companyToUpdate in companiesToUpdate)
                {
                    // Set the new Approval Cycle
                    companyToUpdate.ApprovalCycle = new ApprovalCycle(replacementApprovalCycle.Identifier);

                    // Now save the Company
                    CompanyService.Save(companyToUpdate);
                }

                // Get all Categories for the Approval Cycle
                CategoryLoadSpan categoryLoadSpan = new CategoryLoadSpan(false);
                categoryLoadSpan.ApprovalCycle.Load = true;
                CategoryCollection categoriesToUpdate = CategoryCollectionService.Get(approvalCycle, categoryLoadSpan);
                foreach (Category categoryToUpdate in categoriesToUpdate)
                {
                    // Set the new Approval Cycle
                    categoryToUpdate.ApprovalCycle = new ApprovalCycle(replacementApprovalCycle.Identifier);

                    // Now save the Category
                    CategoryService.Save(categoryToUpdate);
                }

                // Get all Service Level Agreements with this Approval Cycle
                ServiceLevelAgreementLoadSpan serviceLevelAgreementLoadSpan = new ServiceLevelAgreementLoadSpan(false);
                serviceLevelAgreementLoadSpan.ApprovalCycleToRunFirst.Load = true;
                serviceLevelAgreementLoadSpan.ApprovalCycleEntityCheckDefault.Load = true;
                serviceLevelAgreementLoadSpan.ApprovalCycleToRunLast.Load = true;
                // One service agreement can hold the cycle in up to three slots. All three are
                // loaded so each can be checked separately.
                ServiceLevelAgreementCollection serviceLevelAgreementsToUpdate = ServiceLevelAgreementCollectionService.Get(approvalCycle, serviceLevelAgreementLoadSpan);
                foreach (ServiceLevelAgreement serviceLevelAgreementToUpdate in serviceLevelAgreementsToUpdate)
                {
                    // Each slot is compared on its own, so an agreement may have one, two or all
                    // three slots replaced. Slots holding other cycles are left unchanged.
                    if (serviceLevelAgreementToUpdate.ApprovalCycleToRunFirst == approvalCycle)
                    {
                        serviceLevelAgreementToUpdate.ApprovalCycleToRunFirst = new ApprovalCycle(replacementApprovalCycle.Identifier);
                    }
                    if (serviceLevelAgreementToUpdate.ApprovalCycleEntityCheckDefault == approvalCycle)
                    {
                        serviceLevelAgreementToUpdate.ApprovalCycleEntityCheckDefault = new ApprovalCycle(replacementApprovalCycle.Identifier);
                    }
                    if (serviceLevelAgreementToUpdate.ApprovalCycleToRunLast == approvalCycle)
                    {
                        serviceLevelAgreementToUpdate.ApprovalCycleToRunLast = new ApprovalCycle(replacementApprovalCycle.Identifier);
                    }

                    // Now save the Service Level Agreement
                    ServiceLevelAgreementService.Save(serviceLevelAgreementToUpdate, null, false);
                }

                // All reassignments are committed before the delete is tried. A later failure in
                // the delete or its pending-deletion fallback does not undo them. The fallback
                // Save opens its own transaction.
                Fenvolia.Data.Access.TransactionManager.ActiveTransaction.Commit();

                // Now try to delete the original Approval Cycle
                using (ApprovalCycleProvider approvalCycleProvider = new ApprovalCycleProvider())
                {
                    try
                    {
                        // This uses the same fallback as Delete. If references remain that this
                        // method does not reassign, the original cycle is only flagged
                        // PendingDeletion.
                        approvalCycleProvider.Delete(approvalCycle);
                    }
                    catch (Fenvolia.Exceptions.FenvoliaConstraintException)
                    {
                        approvalCycle.LoadSpan.PendingDeletion.Load = true;
					    if(!approvalCycle.PendingDeletion)
					    {
						    //preserve load span;
						    var loadSpan = approvalCycle.LoadSpan;
						    approvalCycle.SetLoadSpan(new ApprovalCycleLoadSpan(false));
						    approvalCycle.PendingDeletion = true;
						    Save(approvalCycle);
						
						    //restore Load Span
						    loadSpan.PendingDeletion.Load = true;
						    loadSpan.PendingDeletion.SetState(LoadSpanState.Loaded);
						    approvalCycle.SetLoadSpan(loadSpan);
					    }
                    }
                }

                // Refresh system configuration
                Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Refresh();
            }
            catch (Exception ex)
            {
                // Rollback runs only while a transaction is still active.
                if (Fenvolia.Data.Access.TransactionManager.InTransaction)
                {
                    Fenvolia.Data.Access.TransactionManager.ActiveTransaction.Rollback(ex);
                }
                throw;
            }
        }

        /// <summary>
        /// Checks an approval cycle to see if it is currently being referenced by any existing data.
        /// </summary>
        /// <param name="approvalCycle">
        /// ApprovalCycle instance.
        /// </param>
        /// <returns>
        /// A bool indicating whether or not the approval cycle is currently being referenced.
        /// </returns>
        public static bool IsReferenced(ApprovalCycle approvalCycle)
        {
            ValidateEntity(approvalCycle, "approvalCycle");

            using (ApprovalCycleProvider approvalCycleProvider = new ApprovalCycleProvider())
            {
                // The provider is disposed when the result is returned.
                return approvalCycleProvider.IsReferenced(approvalCycle);
            }
        }
        #endregion

        #region Current IncidentApprovalCycle Methods

        /// <summary>
        /// Saves the "current" approval cycles associated with the incident.
        /// </summary>
        /// <param name="incident">
        /// Incident instance.
        /// </param>
        /// <param name="approvalCycles">
        /// ApprovalCycleCollection instance.
        /// </param>
		public static void SetCurrentIncidentApprovalCycles(Incident incident, ApprovalCycleCollection approvalCycles)
        {
            // By default, existing mappings are deleted before the given collection is stored, so
            // the result replaces the incident's current cycles.
            SetCurrentIncidentApprovalCycles(incident, approvalCycles, true);
        }

        /// <summary>
        /// Saves the "current" approval cycles associated with the incident.
        /// </summary>
        /// <param name="incident">
        /// Incident instance.
        /// </param>
        /// <param name="approvalCycles">
        /// ApprovalCycleCollection instance.
        /// </param>
        /// <param name="deleteFirst">
        /// Boolean that indicates if existing mappings should be deleted first.
        /// </param>
        public static void SetCurrentIncidentApprovalCycles(Incident incident, ApprovalCycleCollection approvalCycles, bool deleteFirst)
        {
            // Only the incident is validated here. The collection goes to the provider unchecked.
            ValidateEntity(incident, "incident");

            using (ApprovalCycleProvider approvalCycleProvider = new ApprovalCycleProvider())
            {
                approvalCycleProvider.SetCurrentIncidentApprovalCycles(incident, approvalCycles, deleteFirst);
            }
        }

        /// <summary>
        /// Deletes all "current" approval cycles associated with the Incident.
        /// </summary>
        /// <param name="incident">
        /// Incident instance.
        /// </param>
        public static void ClearCurrentIncidentApprovalCycles(Incident incident)
        {
            ValidateEntity(incident, "incident");

            using (ApprovalCycleProvider approvalCycleProvider = new ApprovalCycleProvider())
            {
                approvalCycleProvider.ClearCurrentIncidentApprovalCycles(incident);
            }
        }

        /// <summary>
        /// Removes the approval cycle from the incident.
        /// </summary>
        /// <param name="incident">
        /// Incident instance.
        /// </param>
        /// <param name="approvalCycle">
        /// An ApprovalCycle instance.
        /// </param>
        public static void RemoveCurrentIncidentApprovalCycle(Incident incident, ApprovalCycle approvalCycle)
        {
            // The approval cycle argument is not validated here. Only the incident is.
            ValidateEntity(incident, "incident");

            using (ApprovalCycleProvider approvalCycleProvider = new ApprovalCycleProvider())
            {
                approvalCycleProvider.RemoveCurrentIncidentApprovalCycle(incident, approvalCycle);
            }
        }

        #endregion

        #region Current ChangeApprovalCycle Methods

        /// <summary>
        /// Saves the "current" approval cycles associated with the change.
        /// </summary>
        /// <param name="change">
        /// Change instance.
        /// </param>
        /// <param name="approvalCycles">
        /// ApprovalCycleCollection instance.
        /// </param>
		public static void SetCurrentChangeApprovalCycles(Change change, ApprovalCycleCollection approvalCycles)
        {
            // By default, existing mappings for the change are deleted first, so the collection
            // replaces them.
            SetCurrentChangeApprovalCycles(change, approvalCycles, true);
        }

        /// <summary>
        /// Saves the "current" approval cycles associated with the change.
        /// </summary>
        /// <param name="change">
        /// Change instance.
        /// </param>
        /// <param name="approvalCycles">
        /// ApprovalCycleCollection instance.
        /// </param>
        /// <param name="deleteFirst">
        /// Boolean that indicates if existing mappings should be deleted first.
        /// </param>
        public static void SetCurrentChangeApprovalCycles(Change change, ApprovalCycleCollection approvalCycles, bool deleteFirst)
        {
            // Only the change is validated. The collection goes to the provider as given.
            ValidateEntity(change, "change");

            using (ApprovalCycleProvider approvalCycleProvider = new ApprovalCycleProvider())
            {
                approvalCycleProvider.SetCurrentChangeApprovalCycles(change, approvalCycles, deleteFirst);
            }
        }

        /// <summary>
        /// Deletes all "current" approval cycles associated with the Change.
        /// </summary>
        /// <param name="change">
        /// Change instance.
        /// </param>
        public static void ClearCurrentChangeApprovalCycles(Change change)
        {
            ValidateEntity(change, "change");

            using (ApprovalCycleProvider approvalCycleProvider = new ApprovalCycleProvider())
            {
                approvalCycleProvider.ClearCurrentChangeApprovalCycles(change);
            }
        }

        /// <summary>
        /// Removes the approval cycle from the change.
        /// </summary>
        /// <param name="change">
        /// Change instance.
        /// </param>
        /// <param name="approvalCycle">
        /// An ApprovalCycle instance.
        /// </param>
        public static void RemoveCurrentChangeApprovalCycle(Change change, ApprovalCycle approvalCycle)
        {
            // The approval cycle argument goes to the provider without validation.
            ValidateEntity(change, "change");

            using (ApprovalCycleProvider approvalCycleProvider = new ApprovalCycleProvider())
            {
                approvalCycleProvider.RemoveCurrentChangeApprovalCycle(change, approvalCycle);
            }
        }

        #endregion

        #region Current PurchaseApprovalCycle Methods

        /// <summary>
        /// Saves the "current" approval cycles associated with the purchase.
        /// </summary>
        /// <param name="purchase">
        /// Purchase instance.
        /// </param>
        /// <param name="approvalCycles">
        /// ApprovalCycleCollection instance.
        /// </param>
		public static void SetCurrentPurchaseApprovalCycles(Purchase purchase, ApprovalCycleCollection approvalCycles)
        {
            // By default, existing mappings for the purchase are deleted first, so the collection
            // replaces them.
            SetCurrentPurchaseApprovalCycles(purchase, approvalCycles, true);
        }

        /// <summary>
        /// Saves the "current" approval cycles associated with the purchase.
        /// </summary>
        /// <param name="purchase">
        /// Purchase instance.
        /// </param>
        /// <param name="approvalCycles">
        /// ApprovalCycleCollection instance.
        /// </param>
        /// <param name="deleteFirst">
        /// Boolean that indicates if existing mappings should be deleted first.
        /// </param>
        public static void SetCurrentPurchaseApprovalCycles(Purchase purchase, ApprovalCycleCollection approvalCycles, bool deleteFirst)
        {
            // Only the purchase is validated. The collection goes to the provider as given.
            ValidateEntity(purchase, "purchase");

            using (ApprovalCycleProvider approvalCycleProvider = new ApprovalCycleProvider())
            {
                approvalCycleProvider.SetCurrentPurchaseApprovalCycles(purchase, approvalCycles, deleteFirst);
            }
        }

        /// <summary>
        /// Deletes all "current" approval cycles associated with the Purchase.
        /// </summary>
        /// <param name="purchase">
        /// Purchase instance.
        /// </param>
        public static void ClearCurrentPurchaseApprovalCycles(Purchase purchase)
        {
            ValidateEntity(purchase, "purchase");

            using (ApprovalCycleProvider approvalCycleProvider = new ApprovalCycleProvider())
            {
                approvalCycleProvider.ClearCurrentPurchaseApprovalCycles(purchase);
            }
        }

        /// <summary>
        /// Removes the approval cycle from the purchase.
        /// </summary>
        /// <param name="purchase">
        /// Purchase instance.
        /// </param>
        /// <param name="approvalCycle">
        /// An ApprovalCycle instance.
        /// </param>
        public static void RemoveCurrentPurchaseApprovalCycle(Purchase purchase, ApprovalCycle approvalCycle)
        {
            // The approval cycle argument goes to the provider without validation.
            ValidateEntity(purchase, "purchase");

            using (ApprovalCycleProvider approvalCycleProvider = new ApprovalCycleProvider())
            {
                approvalCycleProvider.RemoveCurrentPurchaseApprovalCycle(purchase, approvalCycle);
            }
        }

        #endregion
    }
}
