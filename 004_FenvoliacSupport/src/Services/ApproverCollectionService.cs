/*
 * Gathers the people who currently approve an incident, change or purchase into one list of
 * IApprover, and passes approval-cycle lookups through to a provider. Each GetCurrentApprovers
 * overload asks CustomerCollectionService and then SupportRepresentativeCollectionService for
 * their current approvers, sets DisplayName to load on each span, and appends both results in that
 * order. The internal Get creates an ApproverCollectionProvider for each call and disposes it once
 * the collection is returned.
 */
using System.Collections.Generic;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
  /// <summary>
  /// Represents an instance of the Approver business entity.
  /// </summary>
  public class ApproverCollectionService
  {
    #region Public Methods

    internal static EntityList<Approver, ApproverLoadSpan> Get(ApprovalCycle approvalCycle)
    {
      // The using block disposes the provider when the method leaves it, whether Get returns
      // normally or throws.
      using (ApproverCollectionProvider provider = new ApproverCollectionProvider())
      {
        return provider.Get(approvalCycle);
      }
    }

    /// <summary>
    /// Retrieves the approvers to the specified incident.
    /// </summary>
    /// <param name="incident">The current incident to draw approvers for.</param>
    public static List<IApprover> GetCurrentApprovers(Incident incident)
    {
      // A new list is built on each call and handed to the caller. It stays empty when neither
      // service reports an approver.
      List<IApprover> approvers = new List<IApprover>();

      CustomerLoadSpan customerLoadSpan = new CustomerLoadSpan(false);
      // DisplayName is the one property this method sets to load, so code reading other customer
      // members from the result should not rely on this span.
      customerLoadSpan.DisplayName.Load = true;
      CustomerCollection customerApprovers = CustomerCollectionService.GetCurrentApprovers(incident, customerLoadSpan);
      foreach (Customer approver in customerApprovers)
      {
        // The cast throws InvalidCastException if a returned Customer does not implement
        // IApprover. Customers are added first, so they precede support representatives in the
        // list.
        approvers.Add((IApprover)approver);
      }

      SupportRepresentativeLoadSpan supportRepresentativeLoadSpan = new SupportRepresentativeLoadSpan(false);
      supportRepresentativeLoadSpan.DisplayName.Load = true;
      // Support representatives are queried second and appended after all customers. With 2
      // customers and 1 representative, the list holds 3 entries in that order.
      SupportRepresentativeCollection supportRepresentativeApprovers = SupportRepresentativeCollectionService.GetCurrentApprovers(incident, supportRepresentativeLoadSpan);
      foreach (SupportRepresentative approver in supportRepresentativeApprovers)
      {
        approvers.Add((IApprover)approver);
      }

      return approvers;
    }

    /// <summary>
    /// Retrieves the approvers to the specified change.
    /// </summary>
    /// <param name="change">The current change to draw approvers for.</param>
    public static List<IApprover> GetCurrentApprovers(Change change)
    {
      // Same steps as the incident overload; only the Change argument passed to both services
      // differs.
      List<IApprover> approvers = new List<IApprover>();

      CustomerLoadSpan customerLoadSpan = new CustomerLoadSpan(false);
      customerLoadSpan.DisplayName.Load = true;
      CustomerCollection customerApprovers = CustomerCollectionService.GetCurrentApprovers(change, customerLoadSpan);
      foreach (Customer approver in customerApprovers)
      {
        approvers.Add((IApprover)approver);
      }

      SupportRepresentativeLoadSpan supportRepresentativeLoadSpan = new SupportRepresentativeLoadSpan(false);
      supportRepresentativeLoadSpan.DisplayName.Load = true;
      SupportRepresentativeCollection supportRepresentativeApprovers = SupportRepresentativeCollectionService.GetCurrentApprovers(change, supportRepresentativeLoadSpan);
      foreach (SupportRepresentative approver in supportRepresentativeApprovers)
      {
        approvers.Add((IApprover)approver);
      }

      return approvers;
    }

    /// <summary>
    /// Retrieves the approvers to the specified purchase.
    /// </summary>
    /// <param name="purchase">The current purchase to draw approvers for.</param>
    public static List<IApprover> GetCurrentApprovers(Purchase purchase)
    {
      // Same steps as the incident overload, with the Purchase passed to both services.
      List<IApprover> approvers = new List<IApprover>();

      CustomerLoadSpan customerLoadSpan = new CustomerLoadSpan(false);
      customerLoadSpan.DisplayName.Load = true;
      CustomerCollection customerApprovers = CustomerCollectionService.GetCurrentApprovers(purchase, customerLoadSpan);
      foreach (Customer approver in customerApprovers)
      {
        approvers.Add((IApprover)approver);
      }

      SupportRepresentativeLoadSpan supportRepresentativeLoadSpan = new SupportRepresentativeLoadSpan(false);
      supportRepresentativeLoadSpan.DisplayName.Load = true;
      SupportRepresentativeCollection supportRepresentativeApprovers = SupportRepresentativeCollectionService.GetCurrentApprovers(purchase, supportRepresentativeLoadSpan);
      foreach (SupportRepresentative approver in supportRepresentativeApprovers)
      {
        approvers.Add((IApprover)approver);
      }

      return approvers;
    }

    #endregion Public Methods
  }
}
