/*
 * Keeps an approval cycle's stored approvers in line with its in-memory list, and manages the
 * current approvers of incidents, changes and purchases through ApproverProvider. SaveApprovers
 * compares the stored list with the cycle's list in three passes over one provider: delete the
 * missing approvers, update changed sequences, insert the new ones. It then grants
 * ApprovedToAccessEUD to each customer approver that lacks it. The remaining methods come in
 * Incident, Change and Purchase overloads. Each opens a provider and forwards to the matching
 * provider method. The single-approver setters wrap the approver in a one-element list and reuse
 * the list form.
 */
using System;
using System.Collections.Generic;
using Fenvolia.Exceptions;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
	public class ApproverService
	{
        /// <summary>
        /// Private constructor; the class exposes only static members.
        /// </summary>
        private ApproverService() { }

		#region Save Methods

		internal static void SaveApprovers(ApprovalCycle approvalCycle) {
			
			// Matching below uses Contains and IndexOf, so it depends on how Approver defines
			// equality.
			EntityList<Approver, ApproverLoadSpan> databaseApprovers = ApproverCollectionService.Get(approvalCycle);
			// Removals are collected here and applied after the loop, rather than removing from
			// databaseApprovers while it is being enumerated.
			List<Approver> approversToRemove = new List<Approver>();
			foreach (Approver databaseApprover in databaseApprovers) {
				if (!approvalCycle.Approvers.Contains(databaseApprover)) {
					approversToRemove.Add(databaseApprover);
				}
			}
			using (ApproverProvider provider = new ApproverProvider()) {
				foreach (Approver approverToRemove in approversToRemove) {
					provider.Delete(approverToRemove, approvalCycle);
					// After this pass databaseApprovers holds only approvers still in the cycle,
					// so the IndexOf below always finds a match.
					databaseApprovers.Remove(approverToRemove);
				}
				foreach (Approver databaseApprover in databaseApprovers) {
					int cycleIndex = approvalCycle.Approvers.IndexOf(databaseApprover);
					// Example: a stored sequence of 2 against a cycle sequence of 3 writes an
					// update using the cycle's approver object; equal sequences write nothing.
					if (databaseApprover.Sequence != approvalCycle.Approvers[cycleIndex].Sequence) {
						provider.Update(approvalCycle.Approvers[cycleIndex], approvalCycle);
					}
				}
				foreach (Approver cycleApprover in approvalCycle.Approvers) {
					// Cycle approvers that are not among the remaining stored ones are new and get
					// inserted.
					if (!databaseApprovers.Contains(cycleApprover)) {
						provider.Insert(cycleApprover, approvalCycle);
					}
				}
			}

			// Update this customer's ApprovedToAccessEUD property
			Customer approver = null;
			// Runs after the provider is disposed; approvers whose Entity is not a Customer are
			// skipped.
			foreach (Approver currentApprover in approvalCycle.Approvers) {
				if (currentApprover.Entity is Customer) {
					approver = currentApprover.Entity as Customer;

					// Marks the flag to be loaded before it is read.
					approver.LoadSpan.ApprovedToAccessEUD.Load = true;
					if (approver.ApprovedToAccessEUD == false) {
						// Saves a fresh Customer that carries only the identifier and the flag,
						// rather than the approver's entity object.
						approver = new Customer(approver.Identifier);
						approver.ApprovedToAccessEUD = true;

						CustomerService.Save(approver);
					}
				}
			}
		}
        #endregion

        /// <summary>
        /// Equivalent to SetCurrentApprovers with a one-element list.
        /// </summary>
        internal static void SetCurrentApprover(Incident incident, IApprover approver) {
            List<IApprover> approvers = new List<IApprover>();
            approvers.Add(approver);
            ApproverService.SetCurrentApprovers(incident, approvers);
        }

        internal static void SetCurrentApprover(Change change, IApprover approver)
        {
            List<IApprover> approvers = new List<IApprover>();
            approvers.Add(approver);
            ApproverService.SetCurrentApprovers(change, approvers);
        }
        
        internal static void SetCurrentApprover(Purchase purchase, IApprover approver)
        {
            List<IApprover> approvers = new List<IApprover>();
            approvers.Add(approver);
            ApproverService.SetCurrentApprovers(purchase, approvers);
        }

        /// <summary>
        /// Hands the whole list to the provider in one call.
        /// </summary>
        internal static void SetCurrentApprovers(Incident incident, List<IApprover> approvers)
        {
            using (ApproverProvider provider = new ApproverProvider()) {
                provider.SetCurrentApprovers(incident, approvers);
            }
        }

        internal static void SetCurrentApprovers(Change change, List<IApprover> approvers)
        {
            using (ApproverProvider provider = new ApproverProvider()) {
                provider.SetCurrentApprovers(change, approvers);
            }
        }

        internal static void SetCurrentApprovers(Purchase purchase, List<IApprover> approvers)
        {
            using (ApproverProvider provider = new ApproverProvider()) {
                provider.SetCurrentApprovers(purchase, approvers);
            }
        }

        /// <summary>
        /// Forwards the removal of one approver to the provider.
        /// </summary>
        internal static void RemoveCurrentApprover(Incident incident, IApprover approver) {
            using (ApproverProvider provider = new ApproverProvider()) {
                provider.RemoveCurrentApprover(incident, approver);
            }
        }

        internal static void RemoveCurrentApprover(Change change, IApprover approver) {
            using (ApproverProvider provider = new ApproverProvider()) {
                provider.RemoveCurrentApprover(change, approver);
            }
        }

        internal static void RemoveCurrentApprover(Purchase purchase, IApprover approver) {
            using (ApproverProvider provider = new ApproverProvider()) {
                provider.RemoveCurrentApprover(purchase, approver);
            }
        }

        /// <summary>
        /// Forwards to the provider, which clears every current approver of the incident.
        /// </summary>
        internal static void ClearCurrentApprovers(Incident incident) {
            using (ApproverProvider provider = new ApproverProvider()) {
                provider.ClearCurrentApprovers(incident);
            }
        }

        internal static void ClearCurrentApprovers(Change change) {
            using (ApproverProvider provider = new ApproverProvider()) {
                provider.ClearCurrentApprovers(change);
            }
        }

        internal static void ClearCurrentApprovers(Purchase purchase) {
            using (ApproverProvider provider = new ApproverProvider()) {
                provider.ClearCurrentApprovers(purchase);
            }
        }

        /// <summary>
        /// The provider is disposed before the answer reaches the caller, even though the return is
        /// inside the using block.
        /// </summary>
        public static bool IsCurrentApprover(Incident incident, IApprover approver) {
            using (ApproverProvider provider = new ApproverProvider()) {
                return provider.IsCurrentApprover(incident, approver);
            }
        }

        public static bool IsCurrentApprover(Change change, IApprover approver) {
            using (ApproverProvider provider = new ApproverProvider()) {
                return provider.IsCurrentApprover(change, approver);
            }
        }

        public static bool IsCurrentApprover(Purchase purchase, IApprover approver) {
            using (ApproverProvider provider = new ApproverProvider()) {
                return provider.IsCurrentApprover(purchase, approver);
            }
        }
    }
}
