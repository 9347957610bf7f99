/*
 * Reads collections of support representatives, and their counts, through
 * SupportRepresentativeCollectionProvider. Most methods check their arguments with the ServiceBase
 * validators, open a provider in a using block for one call or a short sequence of calls, and
 * return what the provider gives back. Overloads without includePendingDeletion or
 * getAvailableToEud forward false. The GetAllOthersToNotify overloads build a combined
 * notification list: they set Load flags on the entity's load span before reading related
 * properties, ask the provider for each related container (the item, its customer and company, and
 * its category chain), and merge the results into one collection.
 */
using System;
using System.Collections.Generic;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
  /// <summary>
  /// Stateless static facade. Callers never hold a provider; each call opens one and disposes it
  /// before returning.
  /// </summary>
  public class SupportRepresentativeCollectionService : ServiceBase
  {
    /// <summary>
    /// Private so the class cannot be instantiated; every member shown is static.
    /// </summary>
    private SupportRepresentativeCollectionService()
    {
    }

    public static SupportRepresentativeCollection Get(
      SupportRepresentativeLoadSpan loadSpan)
    {
      // Leaves out representatives pending deletion.
      return SupportRepresentativeCollectionService.Get(loadSpan, false);
    }

    public static SupportRepresentativeCollection Get(
      SupportRepresentativeLoadSpan loadSpan,
      bool includePendingDeletion)
    {
      // The load span is checked before a provider is constructed, so an invalid span fails
      // without opening one.
      ServiceBase.ValidateLoadSpan((LoadSpanBase) loadSpan, nameof (loadSpan));
      // The return sits inside the using block, so the provider is disposed after Get returns its
      // collection. The caller therefore gets a collection that outlives the provider.
      using (SupportRepresentativeCollectionProvider representativeCollectionProvider = new SupportRepresentativeCollectionProvider())
        return representativeCollectionProvider.Get(loadSpan, includePendingDeletion);
    }

    public static SupportRepresentativeCollection Get(
      EntityQuery query,
      SupportRepresentativeLoadSpan loadSpan)
    {
      return SupportRepresentativeCollectionService.Get(query, loadSpan, false);
    }

    public static SupportRepresentativeCollection Get(
      EntityQuery query,
      SupportRepresentativeLoadSpan loadSpan,
      bool includePendingDeletion)
    {
      // Unlike the count overloads, which pass a null query through, a query-based fetch rejects
      // null here.
      if (query == null)
        throw new ArgumentNullException(nameof (query));
      ServiceBase.ValidateLoadSpan((LoadSpanBase) loadSpan, nameof (loadSpan));
      using (SupportRepresentativeCollectionProvider representativeCollectionProvider = new SupportRepresentativeCollectionProvider())
        return representativeCollectionProvider.Get(query, loadSpan, includePendingDeletion);
    }

    public static SupportRepresentativeCollection Get(
      int[] identifiers,
      SupportRepresentativeLoadSpan loadSpan)
    {
      // Only the load span is validated; the identifiers array goes to the provider as given,
      // including null or empty.
      ServiceBase.ValidateLoadSpan((LoadSpanBase) loadSpan, nameof (loadSpan));
      using (SupportRepresentativeCollectionProvider representativeCollectionProvider = new SupportRepresentativeCollectionProvider())
        return representativeCollectionProvider.Get(identifiers, loadSpan);
    }

    public static int GetCount()
    {
      // Forwards a null query and false, so no query filter is supplied and pending deletions are
      // left out.
      return SupportRepresentativeCollectionService.GetCount((EntityQuery) null, false);
    }

    public static int GetCount(bool includePendingDeletion)
    {
      return SupportRepresentativeCollectionService.GetCount((EntityQuery) null, includePendingDeletion);
    }

    public static int GetCount(EntityQuery query)
    {
      return SupportRepresentativeCollectionService.GetCount(query, false);
    }

    public static int GetCount(EntityQuery query, bool includePendingDeletion)
    {
      // Performs no validation; query may be null, as the parameterless and bool-only overloads
      // rely on.
      using (SupportRepresentativeCollectionProvider representativeCollectionProvider = new SupportRepresentativeCollectionProvider())
        return representativeCollectionProvider.GetCollectionCount(query, includePendingDeletion);
    }

    public static SupportRepresentativeCollection GetRepVendors(
      Product product,
      List<int> preInsertIds)
    {
      // Neither product nor preInsertIds is validated before reaching the provider.
      using (SupportRepresentativeCollectionProvider representativeCollectionProvider = new SupportRepresentativeCollectionProvider())
        return representativeCollectionProvider.GetRepVendors(product, preInsertIds);
    }

    public static SupportRepresentativeCollection GetGroupMembers(
      Group group,
      SupportRepresentativeLoadSpan loadSpan)
    {
      // Validates the group before the load span, so a bad group is reported first when both are
      // wrong.
      ServiceBase.ValidateEntity((EntityBase) group, nameof (group));
      ServiceBase.ValidateLoadSpan((LoadSpanBase) loadSpan, nameof (loadSpan));
      using (SupportRepresentativeCollectionProvider representativeCollectionProvider = new SupportRepresentativeCollectionProvider())
        return representativeCollectionProvider.GetGroupMembers(group, loadSpan);
    }

    public static SupportRepresentativeCollection GetPrimaryGroupMembers(
      Group group,
      SupportRepresentativeLoadSpan loadSpan)
    {
      // Leaves out representatives pending deletion.
      return SupportRepresentativeCollectionService.GetPrimaryGroupMembers(group, loadSpan, false);
    }

    public static SupportRepresentativeCollection GetPrimaryGroupMembers(
      Group group,
      SupportRepresentativeLoadSpan loadSpan,
      bool includePendingDeletion)
    {
      ServiceBase.ValidateEntity((EntityBase) group, nameof (group));
      ServiceBase.ValidateLoadSpan((LoadSpanBase) loadSpan, nameof (loadSpan));
      using (SupportRepresentativeCollectionProvider representativeCollectionProvider = new SupportRepresentativeCollectionProvider())
        return representativeCollectionProvider.GetPrimaryGroupMembers(group, loadSpan, includePendingDeletion);
    }

    public static SupportRepresentativeCollection GetCurrentApprovers(
      Incident incident,
      SupportRepresentativeLoadSpan loadSpan)
    {
      // No validation of incident or loadSpan is done here; both go to the provider unchecked, as
      // in the Change and Purchase overloads.
      using (SupportRepresentativeCollectionProvider representativeCollectionProvider = new SupportRepresentativeCollectionProvider())
        return representativeCollectionProvider.GetCurrentApprovers(incident, loadSpan);
    }

    public static SupportRepresentativeCollection GetCurrentApprovers(
      Change change,
      SupportRepresentativeLoadSpan loadSpan)
    {
      using (SupportRepresentativeCollectionProvider representativeCollectionProvider = new SupportRepresentativeCollectionProvider())
        return representativeCollectionProvider.GetCurrentApprovers(change, loadSpan);
    }

    public static SupportRepresentativeCollection GetCurrentApprovers(
      Purchase purchase,
      SupportRepresentativeLoadSpan loadSpan)
    {
      using (SupportRepresentativeCollectionProvider representativeCollectionProvider = new SupportRepresentativeCollectionProvider())
        return representativeCollectionProvider.GetCurrentApprovers(purchase, loadSpan);
    }

    public static SupportRepresentativeCollection GetRepVendorsForAssetType(
      AssetType assetType)
    {
      // Forwards false for getAvailableToEud.
      return SupportRepresentativeCollectionService.GetRepVendorsForAssetType(assetType, false);
    }

    public static SupportRepresentativeCollection GetRepVendorsForAssetType(
      AssetType assetType,
      bool getAvailableToEud)
    {
      using (SupportRepresentativeCollectionProvider representativeCollectionProvider = new SupportRepresentativeCollectionProvider())
        return representativeCollectionProvider.GetRepVendorsForAssetType(assetType, getAvailableToEud);
    }

    public static SupportRepresentativeCollection GetAllOthersToNotify(
      Problem problem,
      SupportRepresentativeLoadSpan loadSpan)
    {
      ServiceBase.ValidateEntity((EntityBase) problem, nameof (problem));
      ServiceBase.ValidateLoadSpan((LoadSpanBase) loadSpan, nameof (loadSpan));
      // Flags the category for loading before problem.Category is read in the IsNew check below.
      problem.LoadSpan.Category.Load = true;
      SupportRepresentativeCollection othersToNotify;
      using (SupportRepresentativeCollectionProvider representativeCollectionProvider = new SupportRepresentativeCollectionProvider())
        othersToNotify = representativeCollectionProvider.GetOthersToNotify((IOthersToNotifyContainer) problem, loadSpan);
      // A category that IsNew is treated as absent and adds nothing. Otherwise the category
      // overload walks it and all its ancestors, and the result is merged after the problem's own
      // list.
      if (!problem.Category.IsNew)
        othersToNotify.Merge(SupportRepresentativeCollectionService.GetAllOthersToNotify(problem.Category, loadSpan));
      return othersToNotify;
    }

    public static SupportRepresentativeCollection GetAllOthersToNotify(
      Incident incident,
      SupportRepresentativeLoadSpan loadSpan)
    {
      ServiceBase.ValidateEntity((EntityBase) incident, nameof (incident));
      ServiceBase.ValidateLoadSpan((LoadSpanBase) loadSpan, nameof (loadSpan));
      // All four related values are flagged before any of them is read. Customer, Category and
      // Company are used in the checks and calls below.
      incident.LoadSpan.Guid.Load = true;
      incident.LoadSpan.Customer.Load = true;
      incident.LoadSpan.Category.Load = true;
      incident.LoadSpan.Company.Load = true;
      SupportRepresentativeCollection othersToNotify;
      using (SupportRepresentativeCollectionProvider representativeCollectionProvider = new SupportRepresentativeCollectionProvider())
        othersToNotify = representativeCollectionProvider.GetOthersToNotify((IOthersToNotifyContainer) incident, loadSpan);
      // The incident's own Company is passed, not the customer's company, so the company list
      // comes from the incident. The customer's list is merged before the category chain.
      if (!incident.Customer.IsNew)
        othersToNotify.Merge(SupportRepresentativeCollectionService.GetAllOthersToNotify(incident.Customer, incident.Company, loadSpan));
      if (!incident.Category.IsNew)
        othersToNotify.Merge(SupportRepresentativeCollectionService.GetAllOthersToNotify(incident.Category, loadSpan));
      return othersToNotify;
    }

    public static SupportRepresentativeCollection GetAllOthersToNotify(
      Change change,
      SupportRepresentativeLoadSpan loadSpan)
    {
      ServiceBase.ValidateEntity((EntityBase) change, nameof (change));
      ServiceBase.ValidateLoadSpan((LoadSpanBase) loadSpan, nameof (loadSpan));
      // Customer, category and company are flagged before they are read below.
      change.LoadSpan.Customer.Load = true;
      change.LoadSpan.Category.Load = true;
      change.LoadSpan.Company.Load = true;
      SupportRepresentativeCollection othersToNotify;
      using (SupportRepresentativeCollectionProvider representativeCollectionProvider = new SupportRepresentativeCollectionProvider())
        othersToNotify = representativeCollectionProvider.GetOthersToNotify((IOthersToNotifyContainer) change, loadSpan);
      // The category chain is merged before the customer here, the reverse of the incident
      // overload. Both are still added when they are not new.
      if (!change.Category.IsNew)
        othersToNotify.Merge(SupportRepresentativeCollectionService.GetAllOthersToNotify(change.Category, loadSpan));
      if (!change.Customer.IsNew)
        othersToNotify.Merge(SupportRepresentativeCollectionService.GetAllOthersToNotify(change.Customer, change.Company, loadSpan));
      return othersToNotify;
    }

    public static SupportRepresentativeCollection GetAllOthersToNotify(
      Purchase purchase,
      SupportRepresentativeLoadSpan loadSpan)
    {
      ServiceBase.ValidateEntity((EntityBase) purchase, nameof (purchase));
      ServiceBase.ValidateLoadSpan((LoadSpanBase) loadSpan, nameof (loadSpan));
      // Starts from an empty collection, so a purchase whose CustomerRecipient IsNew yields an
      // empty result. No provider call is made for the purchase itself.
      SupportRepresentativeCollection othersToNotify = new SupportRepresentativeCollection();
      if (!purchase.CustomerRecipient.IsNew)
        othersToNotify = SupportRepresentativeCollectionService.GetAllOthersToNotify(purchase.CustomerRecipient, loadSpan);
      return othersToNotify;
    }

    public static SupportRepresentativeCollection GetAllOthersToNotify(
      ConfigurationItem configurationItem,
      SupportRepresentativeLoadSpan loadSpan)
    {
      ServiceBase.ValidateEntity((EntityBase) configurationItem, nameof (configurationItem));
      ServiceBase.ValidateLoadSpan((LoadSpanBase) loadSpan, nameof (loadSpan));
      SupportRepresentativeCollection othersToNotify;
      using (SupportRepresentativeCollectionProvider representativeCollectionProvider = new SupportRepresentativeCollectionProvider())
        othersToNotify = representativeCollectionProvider.GetOthersToNotify((IOthersToNotifyContainer) configurationItem, loadSpan);
      return othersToNotify;
    }

    public static SupportRepresentativeCollection GetAllOthersToNotify(
      Customer customer,
      SupportRepresentativeLoadSpan loadSpan)
    {
      ServiceBase.ValidateEntity((EntityBase) customer, nameof (customer));
      ServiceBase.ValidateLoadSpan((LoadSpanBase) loadSpan, nameof (loadSpan));
      // Flags the company before customer.Company is read below.
      customer.LoadSpan.Company.Load = true;
      SupportRepresentativeCollection othersToNotify;
      using (SupportRepresentativeCollectionProvider representativeCollectionProvider = new SupportRepresentativeCollectionProvider())
      {
        // Both provider calls share the single provider opened above, rather than going through
        // the public overloads.
        othersToNotify = representativeCollectionProvider.GetOthersToNotify((IOthersToNotifyContainer) customer, loadSpan);
        if (!customer.Company.IsNew)
          othersToNotify.Merge(representativeCollectionProvider.GetOthersToNotify((IOthersToNotifyContainer) customer.Company, loadSpan));
      }
      return othersToNotify;
    }

    public static SupportRepresentativeCollection GetAllOthersToNotify(
      Customer customer,
      Company company,
      SupportRepresentativeLoadSpan loadSpan)
    {
      ServiceBase.ValidateEntity((EntityBase) customer, nameof (customer));
      ServiceBase.ValidateLoadSpan((LoadSpanBase) loadSpan, nameof (loadSpan));
      // Sets the customer's Company load flag even though the company used below comes from the
      // parameter.
      customer.LoadSpan.Company.Load = true;
      SupportRepresentativeCollection othersToNotify;
      using (SupportRepresentativeCollectionProvider representativeCollectionProvider = new SupportRepresentativeCollectionProvider())
      {
        othersToNotify = representativeCollectionProvider.GetOthersToNotify((IOthersToNotifyContainer) customer, loadSpan);
        // The company parameter is not validated; it is only checked with IsNew before its list is
        // merged.
        if (!company.IsNew)
          othersToNotify.Merge(representativeCollectionProvider.GetOthersToNotify((IOthersToNotifyContainer) company, loadSpan));
      }
      return othersToNotify;
    }

    public static SupportRepresentativeCollection GetAllOthersToNotify(
      Category category,
      SupportRepresentativeLoadSpan loadSpan)
    {
      ServiceBase.ValidateEntity((EntityBase) category, nameof (category));
      ServiceBase.ValidateLoadSpan((LoadSpanBase) loadSpan, nameof (loadSpan));
      // Guid and Parent are flagged so that the loop can read Parent and query the first category.
      category.LoadSpan.Guid.Load = true;
      category.LoadSpan.Parent.Load = true;
      // Starts empty, so a category that is already IsNew returns an empty collection without any
      // provider call.
      SupportRepresentativeCollection othersToNotify = new SupportRepresentativeCollection();
      using (SupportRepresentativeCollectionProvider representativeCollectionProvider = new SupportRepresentativeCollectionProvider())
      {
        // Walks up the tree until a Parent comes back new, meaning there is no parent. For
        // example, leaf, then mid, then root, with root's Parent new, makes three provider calls,
        // and their lists are merged in that order.
        while (!category.IsNew)
        {
          othersToNotify.Merge(representativeCollectionProvider.GetOthersToNotify((IOthersToNotifyContainer) category, loadSpan));
          // Reassigns only the local parameter; the caller's category reference is unchanged.
          category = category.Parent;
          // Flags the parent's own Parent and Guid before the next IsNew check and query, so the
          // walk can continue one more level.
          category.LoadSpan.Parent.Load = true;
          category.LoadSpan.Guid.Load = true;
        }
      }
      return othersToNotify;
    }

    public static SupportRepresentativeCollection GetOthersToNotify(
      IOthersToNotifyContainer othersToNotifyContainer,
      SupportRepresentativeLoadSpan loadSpan)
    {
      // The as cast yields null for a container that is not an EntityBase, and that null is what
      // ValidateEntity receives.
      ServiceBase.ValidateEntity(othersToNotifyContainer as EntityBase, nameof (othersToNotifyContainer));
      ServiceBase.ValidateLoadSpan((LoadSpanBase) loadSpan, nameof (loadSpan));
      using (SupportRepresentativeCollectionProvider representativeCollectionProvider = new SupportRepresentativeCollectionProvider())
        return representativeCollectionProvider.GetOthersToNotify(othersToNotifyContainer, loadSpan);
    }

    public static SupportRepresentativeCollection GetSupportRepresentativesWithAccessForMember(
      ISupportRepresentativeWithAccessMember member,
      SupportRepresentativeLoadSpan loadSpan)
    {
      // The load span is validated before the member here, the reverse of the other overloads, so
      // a bad span is reported first.
      ServiceBase.ValidateLoadSpan((LoadSpanBase) loadSpan, nameof (loadSpan));
      // As above, a member that is not an EntityBase reaches ValidateEntity as null.
      ServiceBase.ValidateEntity(member as EntityBase, nameof (member));
      using (SupportRepresentativeCollectionProvider representativeCollectionProvider = new SupportRepresentativeCollectionProvider())
        return representativeCollectionProvider.GetSupportRepresentativesWithAccessForMember(member, loadSpan);
    }

    public static SupportRepresentativeCollection GetServiceContractRepContacts(
      ServiceContract serviceContract,
      SupportRepresentativeLoadSpan loadSpan,
      ServiceContractContactType serviceContractContactType)
    {
      // Nothing is validated; the contract, load span and contact type go straight to the
      // provider, which selects contacts by the given type.
      using (SupportRepresentativeCollectionProvider representativeCollectionProvider = new SupportRepresentativeCollectionProvider())
        return representativeCollectionProvider.GetServiceContractRepContacts(serviceContract, loadSpan, serviceContractContactType);
    }

    public static SupportRepresentativeCollection GetServiceContractTemplateRepContacts(
      ServiceContractTemplate serviceContractTemplate,
      SupportRepresentativeLoadSpan loadSpan,
      ServiceContractContactType serviceContractContactType)
    {
      // Same pass-through as for contracts, applied to contract templates, again without
      // validation.
      using (SupportRepresentativeCollectionProvider representativeCollectionProvider = new SupportRepresentativeCollectionProvider())
        return representativeCollectionProvider.GetServiceContractTemplateRepContacts(serviceContractTemplate, loadSpan, serviceContractContactType);
    }
  }
}
