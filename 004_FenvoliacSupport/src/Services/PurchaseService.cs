#region

using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Text;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;
using Fenvolia.cSupport.Workflow;
using Fenvolia.cSupport.Workflow.ServiceModel;
using Fenvolia.Data.Access;
using Fenvolia.Exceptions;
using Fenvolia.Util;
using Fenvolia.cSupport.DomainObjects;
using Fenvolia.cSupport.Data.Proxy.Config;
using SupportRepresentative = Fenvolia.cSupport.Entities.SupportRepresentative;

#endregion

namespace Fenvolia.cSupport.Services
{
	/// <summary>
	/// Operations for purchase related entities.
	/// </summary>
	public class PurchaseService : ServiceBase
	{
		#region Constructor(s)

		/// <summary>
		/// Private and empty, so no instance can be created; callers use the static members, which
		/// share no instance state.
		/// </summary>
		private PurchaseService()
			: base()
		{
		}

		#endregion

		#region Get Functions

		/// <summary>
		/// Gets the specified <see cref="Fenvolia.cSupport.Entities.Purchase"/> entity.
		/// </summary>
		/// <param name="identifier">The identifier of the entity you are requesting.</param>
		/// <param name="loadSpan">The load span of the object you desire to get.</param>
		/// <returns>
		/// A <see cref="Fenvolia.cSupport.Entities.Purchase"/> entity whose
		/// identifier matches the identifier paramater. If a record does 
		/// not exist with that identifier, a non-nonexistant 
		/// <see cref="Fenvolia.cSupport.Entities.Purchase"/> entity is returned.
		/// </returns>
        public static Purchase Get(int identifier, PurchaseLoadSpan loadSpan)
        {
            // The identifier is checked before any provider is opened; the load span check passes
            // "loadSpan" so its exception names the argument.
            ValidateIdentifier(identifier);
            ValidateLoadSpan(loadSpan, "loadSpan");

            // The provider is disposed before the fill steps below, so those steps run on
            // connections that the other services open for themselves.
            Purchase purchase = null;

            using (PurchaseProvider provider = new PurchaseProvider())
            {
                // The lines below read purchase.LoadSpan with no null check, so this call has to
                // return an object even when no row matches the identifier.
                purchase = provider.Get(identifier, loadSpan);
            }

            //necessary to hydrate properties here after the incident is already created in order
            //to handle the case of recursion that can occur with the incident's representatives.
            if (purchase.LoadSpan.Author.State == LoadSpanState.Loaded
                && !purchase.Author.IsNew
                && purchase.LoadSpan.Author.LoadProperties)
            {
                // Each referenced entity is filled only when three things hold: its span part was
                // loaded together with the purchase, the loaded entity is not IsNew, and its span
                // asks for properties. For example, an Author part with State Loaded, a stored rep
                // and LoadProperties true leads to SupportRepresentativeService.Fill; if any one
                // of these fails, the author is left as the provider returned it.
                SupportRepresentativeService.Fill(purchase.Author);
            }
            if (purchase.LoadSpan.ModifiedBy.State == LoadSpanState.Loaded
                && !purchase.ModifiedBy.IsNew
                && purchase.LoadSpan.ModifiedBy.LoadProperties)
            {
                // Same three-part check as for the author, applied to the rep in ModifiedBy.
                SupportRepresentativeService.Fill(purchase.ModifiedBy);
            }
            if (purchase.LoadSpan.ClosedBy.State == LoadSpanState.Loaded
                && !purchase.ClosedBy.IsNew
                && purchase.LoadSpan.ClosedBy.LoadProperties)
            {
                // A ClosedBy reference that is still IsNew fails the middle test and is not
                // filled.
                SupportRepresentativeService.Fill(purchase.ClosedBy);
            }
            if (purchase.LoadSpan.Status.State == LoadSpanState.Loaded
                && !purchase.Status.IsNew
                && purchase.LoadSpan.Status.LoadProperties)
            {
                // The status has its own service; its Fill receives the same PurchaseStatus object
                // the purchase holds, so the result appears on the purchase.
                PurchaseStatusService.Fill(purchase.Status);
            }
            if (purchase.LoadSpan.CustomerRequestedBy.State == LoadSpanState.Loaded
                && !purchase.CustomerRequestedBy.IsNew
                && purchase.LoadSpan.CustomerRequestedBy.LoadProperties)
            {
                // The three customer roles are checked and filled on their own, so one customer
                // who holds two roles is filled once for each role.
                CustomerService.Fill(purchase.CustomerRequestedBy);
            }
            if (purchase.LoadSpan.CustomerRecipient.State == LoadSpanState.Loaded
                && !purchase.CustomerRecipient.IsNew
                && purchase.LoadSpan.CustomerRecipient.LoadProperties)
            {
                // Recipient customer; later code in Save compares this reference with the stored
                // one to decide whether approval restarts.
                CustomerService.Fill(purchase.CustomerRecipient);
            }
            if (purchase.LoadSpan.CustomerBillTo.State == LoadSpanState.Loaded
                && !purchase.CustomerBillTo.IsNew
                && purchase.LoadSpan.CustomerBillTo.LoadProperties)
            {
                // Bill-to customer, filled through the same CustomerService.Fill as the other two
                // customer roles.
                CustomerService.Fill(purchase.CustomerBillTo);
            }
            if (purchase.LoadSpan.RepRequestedBy.State == LoadSpanState.Loaded
                && !purchase.RepRequestedBy.IsNew
                && purchase.LoadSpan.RepRequestedBy.LoadProperties)
            {
                // The rep roles mirror the customer roles: requested-by, recipient and bill-to
                // each get their own check and Fill call.
                SupportRepresentativeService.Fill(purchase.RepRequestedBy);
            }
            if (purchase.LoadSpan.RepRecipient.State == LoadSpanState.Loaded
                && !purchase.RepRecipient.IsNew
                && purchase.LoadSpan.RepRecipient.LoadProperties)
            {
                SupportRepresentativeService.Fill(purchase.RepRecipient);
            }
            if (purchase.LoadSpan.RepBillTo.State == LoadSpanState.Loaded
                && !purchase.RepBillTo.IsNew
                && purchase.LoadSpan.RepBillTo.LoadProperties)
            {
                // Bill-to rep, the last of the three rep roles.
                SupportRepresentativeService.Fill(purchase.RepBillTo);
            }
            if (purchase.LoadSpan.CostCenter.State == LoadSpanState.Loaded
                && !purchase.CostCenter.IsNew
                && purchase.LoadSpan.CostCenter.LoadProperties)
            {
                // Cost center and job function are separate references, each with its own check.
                CostCenterService.Fill(purchase.CostCenter);
            }
            if (purchase.LoadSpan.JobFunction.State == LoadSpanState.Loaded
                && !purchase.JobFunction.IsNew
                && purchase.LoadSpan.JobFunction.LoadProperties)
            {
                JobFunctionService.Fill(purchase.JobFunction);
            }
            if (purchase.LoadSpan.CurrentApprovalCycle.State == LoadSpanState.Loaded
                && !purchase.CurrentApprovalCycle.IsNew
                && purchase.LoadSpan.CurrentApprovalCycle.LoadProperties)
            {
                // The current approval cycle is filled through ApprovalCycleService when the span
                // loaded it with properties.
                ApprovalCycleService.Fill(purchase.CurrentApprovalCycle);
            }
            if (purchase.LoadSpan.SourceIncident.State == LoadSpanState.Loaded
                && !purchase.SourceIncident.IsNew
                && purchase.LoadSpan.SourceIncident.LoadProperties)
            {
                // The four source references below point at the work item or asset the purchase
                // was raised from; each is filled by the service of that item's type.
                IncidentService.Fill(purchase.SourceIncident);
            }
            if (purchase.LoadSpan.SourceProblem.State == LoadSpanState.Loaded
                && !purchase.SourceProblem.IsNew
                && purchase.LoadSpan.SourceProblem.LoadProperties)
            {
                ProblemService.Fill(purchase.SourceProblem);
            }
            if (purchase.LoadSpan.SourceChange.State == LoadSpanState.Loaded
                && !purchase.SourceChange.IsNew
                && purchase.LoadSpan.SourceChange.LoadProperties)
            {
                ChangeService.Fill(purchase.SourceChange);
            }
            if (purchase.LoadSpan.SourceAsset.State == LoadSpanState.Loaded
                && !purchase.SourceAsset.IsNew
                && purchase.LoadSpan.SourceAsset.LoadProperties)
            {
                // A source asset goes through AssetService.Fill under the same three-part check.
                AssetService.Fill(purchase.SourceAsset);
            }
            if (purchase.LoadSpan.Template.State == LoadSpanState.Loaded
                && !purchase.Template.IsNew
                && purchase.LoadSpan.Template.LoadProperties)
            {
                // Get(string) has no Template step; this is the only Get overload that fills the
                // template's properties.
                PurchaseTemplateService.Fill(purchase.Template);
            }
            if (purchase.LoadSpan.CustomerRequestedByCompany.State == LoadSpanState.Loaded
                && !purchase.CustomerRequestedByCompany.IsNew
                && purchase.LoadSpan.CustomerRequestedByCompany.LoadProperties)
            {
                // A company is stored on the purchase for each customer role; Save fills these
                // from the customer's own company when a new purchase has none.
                CompanyService.Fill(purchase.CustomerRequestedByCompany);
            }
            if (purchase.LoadSpan.CustomerRecipientCompany.State == LoadSpanState.Loaded
                && !purchase.CustomerRecipientCompany.IsNew
                && purchase.LoadSpan.CustomerRecipientCompany.LoadProperties)
            {
                CompanyService.Fill(purchase.CustomerRecipientCompany);
            }
            if (purchase.LoadSpan.CustomerBillToCompany.State == LoadSpanState.Loaded
                && !purchase.CustomerBillToCompany.IsNew
                && purchase.LoadSpan.CustomerBillToCompany.LoadProperties)
            {
                CompanyService.Fill(purchase.CustomerBillToCompany);
            }

            // Collections use the span part's Load flag rather than its State, so they are read
            // whenever requested, even if the span part was never loaded before. The assignment
            // sits between SetLoadingStatus(true) and SetLoadingStatus(false); there is no
            // try/finally, so an exception from the collection service leaves the loading status
            // set to true.
            if (purchase.LoadSpan.Attachments.Load)
            {
                purchase.SetLoadingStatus(true);
                purchase.Attachments = PurchaseAttachmentCollectionService.Get(purchase, purchase.LoadSpan.Attachments);
                purchase.SetLoadingStatus(false);
            }
            if (purchase.LoadSpan.PurchaseProducts.Load)
            {
                purchase.SetLoadingStatus(true);
                // An empty EntityQuery and an empty integer list are passed, so no extra filter or
                // list of identifiers comes from this method.
                purchase.PurchaseProducts = PurchaseProductCollectionService.GetForPurchase(purchase.LoadSpan.PurchaseProducts, new EntityQuery(), purchase, new List<int>());
                purchase.SetLoadingStatus(false);
            }
            if (purchase.LoadSpan.AssociatedIncidents.Load)
            {
                purchase.SetLoadingStatus(true);
                // Associated incidents, problems, changes and purchases are each read by the
                // matching collection service, given this purchase and its own span part.
                purchase.AssociatedIncidents = IncidentCollectionService.GetPurchaseAssociatedIncidents(purchase, purchase.LoadSpan.AssociatedIncidents);
                purchase.SetLoadingStatus(false);
            }
            if (purchase.LoadSpan.AssociatedProblems.Load)
            {
                purchase.SetLoadingStatus(true);
                purchase.AssociatedProblems = ProblemCollectionService.GetPurchaseAssociatedProblems(purchase, purchase.LoadSpan.AssociatedProblems);
                purchase.SetLoadingStatus(false);
            }
            if (purchase.LoadSpan.AssociatedChanges.Load)
            {
                purchase.SetLoadingStatus(true);
                purchase.AssociatedChanges = ChangeCollectionService.GetPurchaseAssociatedChanges(purchase, purchase.LoadSpan.AssociatedChanges);
                purchase.SetLoadingStatus(false);
            }
            if (purchase.LoadSpan.AssociatedPurchases.Load)
            {
                purchase.SetLoadingStatus(true);
                purchase.AssociatedPurchases = PurchaseCollectionService.GetPurchaseAssociatedPurchases(purchase, purchase.LoadSpan.AssociatedPurchases);
                purchase.SetLoadingStatus(false);
            }
            if (purchase.LoadSpan.Assets.Load)
            {
                purchase.SetLoadingStatus(true);
                // Assets are read through the generic work-item lookup, with the purchase passed
                // as the work item.
                purchase.Assets = AssetCollectionService.GetAssetsForWorkItem(purchase, purchase.LoadSpan.Assets);
                purchase.SetLoadingStatus(false);
            }
            if (purchase.LoadSpan.PurchaseWorkflowGroups.Load)
            {
                // Unlike the other collections, workflow groups are read by a query. Its one
                // filter matches "Purchase.Identifier" to this purchase's identifier, so a
                // purchase with identifier 42 gets only the groups whose purchase is 42.
                EntityQuery query = new EntityQuery();
                query.SearchFilters.Add(new EntityQuery.SearchFilterCriteria("Purchase.Identifier", EntityQuery.SearchFilterCondition.Is, purchase.Identifier));
                purchase.SetLoadingStatus(true);
                purchase.PurchaseWorkflowGroups = PurchaseWorkflowGroupCollectionService.Get(query, purchase.LoadSpan.PurchaseWorkflowGroups);
                purchase.SetLoadingStatus(false);
            }

            // The caller gets the same object the provider returned, with the requested references
            // and collections filled in place.
            return purchase;
        }

		/// <summary>
		/// Gets the specified <see cref="Fenvolia.cSupport.Entities.Purchase"/> entity.
		/// </summary>
		/// <param name="number">The custom number of the entity you are requesting.</param>
		/// <param name="loadSpan">The load span of the object you desire to get.</param>
		/// <returns>
		/// A <see cref="Fenvolia.cSupport.Entities.Purchase"/> entity whose
		/// identifier matches the identifier paramater. If a record does 
		/// not exist with that identifier, a non-nonexistant 
		/// <see cref="Fenvolia.cSupport.Entities.Purchase"/> entity is returned.
		/// </returns>
	    public static Purchase Get(string number, PurchaseLoadSpan loadSpan)
	    {            
            // No format check is made on the number; null or empty numbers are passed straight to
            // the provider.
            ValidateLoadSpan(loadSpan, "loadSpan");
            
            Purchase purchase = null;

            using (PurchaseProvider provider = new PurchaseProvider())
            {
                // Lookup is by purchase number instead of identifier; the returned object carries
                // the span that later steps read.
                purchase = provider.GetPurchaseByNumber(number, loadSpan);
            }
            // When no row has that number the provider's result is IsNew, and it is returned at
            // once, before any other service is called.
            if (purchase.IsNew) return purchase;


            //necessary to hydrate properties here after the incident is already created in order
            //to handle the case of recursion that can occur with the incident's representatives.
            if (purchase.LoadSpan.Author.State == LoadSpanState.Loaded
                && !purchase.Author.IsNew
                && purchase.LoadSpan.Author.LoadProperties)
            {
                // From here on the steps match Get(int): the same three-part check guards each
                // referenced entity.
                SupportRepresentativeService.Fill(purchase.Author);
            }
            if (purchase.LoadSpan.ModifiedBy.State == LoadSpanState.Loaded
                && !purchase.ModifiedBy.IsNew
                && purchase.LoadSpan.ModifiedBy.LoadProperties)
            {
                SupportRepresentativeService.Fill(purchase.ModifiedBy);
            }
            if (purchase.LoadSpan.ClosedBy.State == LoadSpanState.Loaded
                && !purchase.ClosedBy.IsNew
                && purchase.LoadSpan.ClosedBy.LoadProperties)
            {
                SupportRepresentativeService.Fill(purchase.ClosedBy);
            }
            if (purchase.LoadSpan.Status.State == LoadSpanState.Loaded
                && !purchase.Status.IsNew
                && purchase.LoadSpan.Status.LoadProperties)
            {
                // Status is filled through PurchaseStatusService, as in the identifier overload.
                PurchaseStatusService.Fill(purchase.Status);
            }
            if (purchase.LoadSpan.CustomerRequestedBy.State == LoadSpanState.Loaded
                && !purchase.CustomerRequestedBy.IsNew
                && purchase.LoadSpan.CustomerRequestedBy.LoadProperties)
            {
                CustomerService.Fill(purchase.CustomerRequestedBy);
            }
            if (purchase.LoadSpan.CustomerRecipient.State == LoadSpanState.Loaded
                && !purchase.CustomerRecipient.IsNew
                && purchase.LoadSpan.CustomerRecipient.LoadProperties)
            {
                CustomerService.Fill(purchase.CustomerRecipient);
            }
            if (purchase.LoadSpan.CustomerBillTo.State == LoadSpanState.Loaded
                && !purchase.CustomerBillTo.IsNew
                && purchase.LoadSpan.CustomerBillTo.LoadProperties)
            {
                CustomerService.Fill(purchase.CustomerBillTo);
            }
            if (purchase.LoadSpan.RepRequestedBy.State == LoadSpanState.Loaded
                && !purchase.RepRequestedBy.IsNew
                && purchase.LoadSpan.RepRequestedBy.LoadProperties)
            {
                SupportRepresentativeService.Fill(purchase.RepRequestedBy);
            }
            if (purchase.LoadSpan.RepRecipient.State == LoadSpanState.Loaded
                && !purchase.RepRecipient.IsNew
                && purchase.LoadSpan.RepRecipient.LoadProperties)
            {
                SupportRepresentativeService.Fill(purchase.RepRecipient);
            }
            if (purchase.LoadSpan.RepBillTo.State == LoadSpanState.Loaded
                && !purchase.RepBillTo.IsNew
                && purchase.LoadSpan.RepBillTo.LoadProperties)
            {
                SupportRepresentativeService.Fill(purchase.RepBillTo);
            }
            if (purchase.LoadSpan.CostCenter.State == LoadSpanState.Loaded
                && !purchase.CostCenter.IsNew
                && purchase.LoadSpan.CostCenter.LoadProperties)
            {
                // Cost center and job function follow the same pattern as in Get(int).
                CostCenterService.Fill(purchase.CostCenter);
            }
            if (purchase.LoadSpan.JobFunction.State == LoadSpanState.Loaded
                && !purchase.JobFunction.IsNew
                && purchase.LoadSpan.JobFunction.LoadProperties)
            {
                JobFunctionService.Fill(purchase.JobFunction);
            }
            if (purchase.LoadSpan.CurrentApprovalCycle.State == LoadSpanState.Loaded
                && !purchase.CurrentApprovalCycle.IsNew
                && purchase.LoadSpan.CurrentApprovalCycle.LoadProperties)
            {
                ApprovalCycleService.Fill(purchase.CurrentApprovalCycle);
            }
            if (purchase.LoadSpan.SourceIncident.State == LoadSpanState.Loaded
                && !purchase.SourceIncident.IsNew
                && purchase.LoadSpan.SourceIncident.LoadProperties)
            {
                IncidentService.Fill(purchase.SourceIncident);
            }
            if (purchase.LoadSpan.SourceProblem.State == LoadSpanState.Loaded
                && !purchase.SourceProblem.IsNew
                && purchase.LoadSpan.SourceProblem.LoadProperties)
            {
                ProblemService.Fill(purchase.SourceProblem);
            }
            if (purchase.LoadSpan.SourceChange.State == LoadSpanState.Loaded
                && !purchase.SourceChange.IsNew
                && purchase.LoadSpan.SourceChange.LoadProperties)
            {
                ChangeService.Fill(purchase.SourceChange);
            }
            if (purchase.LoadSpan.SourceAsset.State == LoadSpanState.Loaded
                && !purchase.SourceAsset.IsNew
                && purchase.LoadSpan.SourceAsset.LoadProperties)
            {
                // After the source asset this overload goes straight to the companies, with no
                // template step.
                AssetService.Fill(purchase.SourceAsset);
            }
            if (purchase.LoadSpan.CustomerRequestedByCompany.State == LoadSpanState.Loaded
                && !purchase.CustomerRequestedByCompany.IsNew
                && purchase.LoadSpan.CustomerRequestedByCompany.LoadProperties)
            {
                CompanyService.Fill(purchase.CustomerRequestedByCompany);
            }
            if (purchase.LoadSpan.CustomerRecipientCompany.State == LoadSpanState.Loaded
                && !purchase.CustomerRecipientCompany.IsNew
                && purchase.LoadSpan.CustomerRecipientCompany.LoadProperties)
            {
                CompanyService.Fill(purchase.CustomerRecipientCompany);
            }
            if (purchase.LoadSpan.CustomerBillToCompany.State == LoadSpanState.Loaded
                && !purchase.CustomerBillToCompany.IsNew
                && purchase.LoadSpan.CustomerBillToCompany.LoadProperties)
            {
                CompanyService.Fill(purchase.CustomerBillToCompany);
            }

            // Collections again depend only on their Load flags and are bracketed by the
            // loading-status pair.
            if (purchase.LoadSpan.Attachments.Load)
            {
                purchase.SetLoadingStatus(true);
                purchase.Attachments = PurchaseAttachmentCollectionService.Get(purchase, purchase.LoadSpan.Attachments);
                purchase.SetLoadingStatus(false);
            }
            if (purchase.LoadSpan.PurchaseProducts.Load)
            {
                purchase.SetLoadingStatus(true);
                purchase.PurchaseProducts = PurchaseProductCollectionService.GetForPurchase(purchase.LoadSpan.PurchaseProducts, new EntityQuery(), purchase, new List<int>());
                purchase.SetLoadingStatus(false);
            }
            if (purchase.LoadSpan.AssociatedIncidents.Load)
            {
                purchase.SetLoadingStatus(true);
                purchase.AssociatedIncidents = IncidentCollectionService.GetPurchaseAssociatedIncidents(purchase, purchase.LoadSpan.AssociatedIncidents);
                purchase.SetLoadingStatus(false);
            }
            if (purchase.LoadSpan.AssociatedProblems.Load)
            {
                purchase.SetLoadingStatus(true);
                purchase.AssociatedProblems = ProblemCollectionService.GetPurchaseAssociatedProblems(purchase, purchase.LoadSpan.AssociatedProblems);
                purchase.SetLoadingStatus(false);
            }
            if (purchase.LoadSpan.AssociatedChanges.Load)
            {
                purchase.SetLoadingStatus(true);
                purchase.AssociatedChanges = ChangeCollectionService.GetPurchaseAssociatedChanges(purchase, purchase.LoadSpan.AssociatedChanges);
                purchase.SetLoadingStatus(false);
            }
            if (purchase.LoadSpan.AssociatedPurchases.Load)
            {
                purchase.SetLoadingStatus(true);
                purchase.AssociatedPurchases = PurchaseCollectionService.GetPurchaseAssociatedPurchases(purchase, purchase.LoadSpan.AssociatedPurchases);
                purchase.SetLoadingStatus(false);
            }
            if (purchase.LoadSpan.Assets.Load)
            {
                purchase.SetLoadingStatus(true);
                purchase.Assets = AssetCollectionService.GetAssetsForWorkItem(purchase, purchase.LoadSpan.Assets);
                purchase.SetLoadingStatus(false);
            }
            if (purchase.LoadSpan.PurchaseWorkflowGroups.Load)
            {
                EntityQuery query = new EntityQuery();
                // Same identifier filter as in Get(int), using the identifier of the purchase
                // found by number.
                query.SearchFilters.Add(new EntityQuery.SearchFilterCriteria("Purchase.Identifier", EntityQuery.SearchFilterCondition.Is, purchase.Identifier));
                purchase.SetLoadingStatus(true);
                purchase.PurchaseWorkflowGroups = PurchaseWorkflowGroupCollectionService.Get(query, purchase.LoadSpan.PurchaseWorkflowGroups);
                purchase.SetLoadingStatus(false);
            }

            // The returned purchase carries the identifier found for the number, so callers can
            // use it with the identifier-based methods.
            return purchase;
	    }

		/// <summary>
		/// Enforces lazy loading for the <see cref="Fenvolia.cSupport.Entities.Purchase" /> entity.
		/// </summary>
		/// <param name="purchase">The <see cref="Fenvolia.cSupport.Entities.Purchase" /> you want to load.</param>
		internal static void Fill(Purchase purchase)
        {
            // Uses the two-argument ValidateEntity, whereas Save passes an extra false.
            ValidateEntity(purchase, "purchase");

            // When the span does not ask for properties, the method returns with the purchase
            // untouched: no provider call and no collection reads.
            if (purchase.LoadSpan.LoadProperties)
            {
                // Load the purchase's base properties.
                using (PurchaseProvider provider = new PurchaseProvider())
                {
                    // The provider writes the base properties into the purchase object that was
                    // passed in; no new object is returned.
                    provider.Fill(purchase);
                }

                #region Attachments

                // Unlike Get, each collection here is skipped when its span part is Dirty, so a
                // collection the caller has changed but not saved is not replaced by stored data.
                if (purchase.LoadSpan.Attachments.Load && purchase.LoadSpan.Attachments.State != LoadSpanState.Dirty)
                {
                    purchase.SetLoadingStatus(true);
                    purchase.Attachments = PurchaseAttachmentCollectionService.Get(purchase, purchase.LoadSpan.Attachments);
                    purchase.SetLoadingStatus(false);
                }

                #endregion

                #region PurchaseProducts

                if (purchase.LoadSpan.PurchaseProducts.Load && purchase.LoadSpan.PurchaseProducts.State != LoadSpanState.Dirty)
                {
                    purchase.SetLoadingStatus(true);
                    // Same empty query and empty list as in Get, so the products read here match
                    // the ones Get would return.
                    purchase.PurchaseProducts = PurchaseProductCollectionService.GetForPurchase(purchase.LoadSpan.PurchaseProducts, new EntityQuery(), purchase, new List<int>());
                    purchase.SetLoadingStatus(false);
                }

                #endregion

                #region AssociatedIncidents

                if (purchase.LoadSpan.AssociatedIncidents.Load && purchase.LoadSpan.AssociatedIncidents.State != LoadSpanState.Dirty)
                {
                    purchase.SetLoadingStatus(true);
                    // The same Load-and-not-Dirty test guards the associated incidents, problems,
                    // changes and purchases.
                    purchase.AssociatedIncidents = IncidentCollectionService.GetPurchaseAssociatedIncidents(purchase, purchase.LoadSpan.AssociatedIncidents);
                    purchase.SetLoadingStatus(false);
                }

                #endregion

                #region AssociatedProblems

                if (purchase.LoadSpan.AssociatedProblems.Load && purchase.LoadSpan.AssociatedProblems.State != LoadSpanState.Dirty)
                {
                    purchase.SetLoadingStatus(true);
                    purchase.AssociatedProblems = ProblemCollectionService.GetPurchaseAssociatedProblems(purchase, purchase.LoadSpan.AssociatedProblems);
                    purchase.SetLoadingStatus(false);
                }

                #endregion

                #region AssociatedChanges

                if (purchase.LoadSpan.AssociatedChanges.Load && purchase.LoadSpan.AssociatedChanges.State != LoadSpanState.Dirty)
                {
                    purchase.SetLoadingStatus(true);
                    purchase.AssociatedChanges = ChangeCollectionService.GetPurchaseAssociatedChanges(purchase, purchase.LoadSpan.AssociatedChanges);
                    purchase.SetLoadingStatus(false);
                }

                #endregion

                #region AssociatedPurchases

                if (purchase.LoadSpan.AssociatedPurchases.Load && purchase.LoadSpan.AssociatedPurchases.State != LoadSpanState.Dirty)
                {
                    purchase.SetLoadingStatus(true);
                    purchase.AssociatedPurchases = PurchaseCollectionService.GetPurchaseAssociatedPurchases(purchase, purchase.LoadSpan.AssociatedPurchases);
                    purchase.SetLoadingStatus(false);
                }

                #endregion

                #region Assets

                if (purchase.LoadSpan.Assets.Load && purchase.LoadSpan.Assets.State != LoadSpanState.Dirty)
                {
                    purchase.SetLoadingStatus(true);
                    // Assets reload through the work-item lookup only when requested and not
                    // locally changed.
                    purchase.Assets = AssetCollectionService.GetAssetsForWorkItem(purchase, purchase.LoadSpan.Assets);
                    purchase.SetLoadingStatus(false);
                }

                #endregion

                #region PurchaseWorkflowGroups

                if (purchase.LoadSpan.PurchaseWorkflowGroups.Load && purchase.LoadSpan.PurchaseWorkflowGroups.State != LoadSpanState.Dirty)
                {
                    EntityQuery query = new EntityQuery();
                    // The workflow-group query filters on this purchase's identifier, as in Get.
                    query.SearchFilters.Add(new EntityQuery.SearchFilterCriteria("Purchase.Identifier", EntityQuery.SearchFilterCondition.Is, purchase.Identifier));
                    purchase.SetLoadingStatus(true);
                    purchase.PurchaseWorkflowGroups = PurchaseWorkflowGroupCollectionService.Get(query, purchase.LoadSpan.PurchaseWorkflowGroups);
                    purchase.SetLoadingStatus(false);
                }

                #endregion
            }
        }

		#endregion

		#region Save

		/// <summary>
		/// Saves the specified <see cref="Fenvolia.cSupport.Entities.Purchase"/>.
		/// </summary>
		/// <param name="purchase">The <see cref="Fenvolia.cSupport.Entities.Purchase"/> you want to save.</param>
		public static void Save(Purchase purchase)
		{
			// The extra false argument is passed to ValidateEntity here, unlike the delete and
			// fill paths.
			ValidateEntity(purchase, "purchase", false);

            // A purchase whose span is not dirty returns at once: no validation, no transaction,
            // no audit and no change to span statuses.
            if (!purchase.LoadSpan.IsDirty) return;

			#region Field Validation

            //validate null less simple field types
            bool needsDupCheck = purchase.IsNew;
            // A new purchase is duplicate-checked in every case; for an existing one, the check is
            // turned on below only when Number was assigned in this edit.
            Purchase duplicatePurchase = null;
            // A new purchase must have Number assigned (Dirty). An existing purchase may leave
            // Number untouched.
            if (purchase.IsNew && (purchase.LoadSpan.Number.State != LoadSpanState.Dirty))
                throw new ArgumentException("The field is required and must be assigned a value.", "purchase.Number");
            if (purchase.LoadSpan.Number.State == LoadSpanState.Dirty)
            {
                // Null and empty are rejected with different exception types; a number made only
                // of spaces passes both tests.
                if (purchase.Number == null)
                    throw new ArgumentNullException("purchase.Number", "The parameter cannot be null.");
                if (purchase.Number == string.Empty)
                    throw new ArgumentOutOfRangeException("purchase.Number", purchase.Number, "The value is not valid.");
            }

            // Changing the number of a stored purchase also triggers the duplicate lookup.
            if (purchase.LoadSpan.Number.State == LoadSpanState.Dirty) needsDupCheck = true;

			// CreatedDate is required for a new purchase only; for a stored one it is checked only
			// if it was changed.
			if (purchase.IsNew && (purchase.LoadSpan.CreatedDate.State != LoadSpanState.Dirty))
				throw new ArgumentException("The field is required and must be assigned a value.", "purchase.CreatedDate");
            if (purchase.LoadSpan.CreatedDate.State == LoadSpanState.Dirty)
            {
                // DateTime.MinValue and DateTime.MaxValue are refused as unset values; any other
                // date, past or future, passes.
                if ((purchase.CreatedDate == DateTime.MinValue) || (purchase.CreatedDate == DateTime.MaxValue))
                    throw new ArgumentOutOfRangeException("purchase.CreatedDate", purchase.CreatedDate, "The value is not valid.");            
            }

            // ModifiedDate must be assigned before every save, new or existing; a caller that
            // forgets it gets an ArgumentException before any database work.
            if (purchase.LoadSpan.ModifiedDate.State != LoadSpanState.Dirty)
                throw new ArgumentException("The field is required and must be assigned a value.", "purchase.ModifiedDate");
            if (purchase.LoadSpan.ModifiedDate.State == LoadSpanState.Dirty)
            {
                // The same MinValue and MaxValue rule as for CreatedDate.
                if ((purchase.ModifiedDate == DateTime.MinValue) || (purchase.ModifiedDate == DateTime.MaxValue))
                    throw new ArgumentOutOfRangeException("purchase.ModifiedDate", purchase.ModifiedDate, "The value is not valid.");
            }

            // ClosedDate is optional and is checked only when it was set in this edit.
            if (purchase.LoadSpan.ClosedDate.State == LoadSpanState.Dirty)
            {
                if ((purchase.ClosedDate == DateTime.MinValue) || (purchase.ClosedDate == DateTime.MaxValue))
                    throw new ArgumentOutOfRangeException("purchase.ClosedDate", purchase.ClosedDate, "The value is not valid.");
            }

            //validate null less complex (container) field types
		    if (purchase.IsNew 
                && (purchase.LoadSpan.ShortDescription.State != LoadSpanState.Dirty)) 
                throw new ArgumentException("The field is required and must be assigned a value.", "purchase.ShortDescription");
            // ShortDescription and Author are required for new purchases, while ModifiedBy must be
            // assigned on every save, like ModifiedDate.
            if (purchase.IsNew && (purchase.LoadSpan.Author.State != LoadSpanState.Dirty)) throw new ArgumentException("The field is required and must be assigned a value.", "Author");
            if (purchase.LoadSpan.ModifiedBy.State != LoadSpanState.Dirty) throw new ArgumentException("The field is required and must be assigned a value.", "ModifiedBy");

            // Status is required for new purchases. When assigned it must be non-null and not
            // IsNew, so a status object with no stored identity raises
            // ArgumentOutOfRangeException.
            if (purchase.IsNew && (purchase.LoadSpan.Status.State != LoadSpanState.Dirty)) throw new ArgumentException("The field is required and must be assigned a value.", "Status");
            if (purchase.LoadSpan.Status.State == LoadSpanState.Dirty)
            {
                if (purchase.Status == null) throw new ArgumentNullException("purchase.Status", "The parameter cannot be null.");
                if (purchase.Status.IsNew) throw new ArgumentOutOfRangeException("purchase.Status", purchase.Status, "The value is not valid.");
            }

			#endregion Field validation

			// Validation failures above throw before this try, so no transaction exists yet when
			// they occur.
			try
			{
                #region get the current purchase for use later
                // The flag is kept in a local so that the workflow step, which runs after Insert
                // or Update, sees the value from before the write.
                bool isNew = purchase.IsNew;
                Purchase dbPurchase = null;
                if (!isNew)
                {
                    // The stored copy is read with a span built from PurchaseLoadSpan(false), with
                    // only the parts that the comparisons below read turned on.
                    PurchaseLoadSpan LoadSpan = new PurchaseLoadSpan(false);
                    LoadSpan.IsPendingApproval.Load = true;
                    purchase.LoadSpan.ApprovalState.Load = true;
                    LoadSpan.IsCurrentApprovalCycleAdHoc.Load = true;

                    LoadSpan.CustomerRecipient.Load = true;
                    LoadSpan.Template.Load = true;
                    LoadSpan.Status.Type.Load = true;
                    // dbPurchase holds the stored values, so the in-memory edits can be compared
                    // against the database state further down.
                    dbPurchase = Get(purchase.Identifier, LoadSpan);
                }
                #endregion get the current purchase for use later

                // True only for a stored purchase that is being moved into a Closed status type.
                // For example, stored type not Closed and new type Closed gives true; Closed to
                // Closed gives false, so dependents are not evaluated again.
                bool isClosingPurchase = !purchase.IsNew && purchase.Status.Type == PurchaseStatusTypes.Closed
                    && dbPurchase.Status.Type != PurchaseStatusTypes.Closed;

                //editor chooses company by which the customer was rescued, but if not provided just use the company the customer belongs to.
                if (purchase.IsNew && !purchase.CustomerBillTo.IsNew
                    && !purchase.CustomerBillTo.Company.IsNew
                    && purchase.CustomerBillToCompany.IsNew)
                {
                    // A new purchase with a stored bill-to customer who belongs to a stored
                    // company, and no bill-to company chosen, gets that customer's company by
                    // identifier.
                    purchase.CustomerBillToCompany = new Company(purchase.CustomerBillTo.Company.Identifier);
                }
                if (purchase.IsNew && !purchase.CustomerRequestedBy.IsNew
                    && !purchase.CustomerRequestedBy.Company.IsNew
                    && purchase.CustomerRequestedByCompany.IsNew)
                {
                    // The same default for the requesting customer's company.
                    purchase.CustomerRequestedByCompany = new Company(purchase.CustomerRequestedBy.Company.Identifier);
                }
                if (purchase.IsNew && !purchase.CustomerRecipient.IsNew
                    && !purchase.CustomerRecipient.Company.IsNew
                    && purchase.CustomerRecipientCompany.IsNew)
                {
                    // The same default for the recipient's company, which GetApprovalCycles later
                    // reads for a company-level approval cycle.
                    purchase.CustomerRecipientCompany = new Company(purchase.CustomerRecipient.Company.Identifier);
                }

                #region prepare the audit entry
                // The audit entry is prepared before the transaction starts; it is created with
                // identifier 0 and a full span.
                PurchaseAuditHistory audit = new PurchaseAuditHistory(0, new PurchaseAuditHistoryLoadSpan(true));
                // The audit time is the server's local time at save, not the purchase's
                // ModifiedDate.
                audit.CreatedDate = DateTime.Now;
                
                // AuditService.Audit builds the text from the purchase; an empty result means no
                // audit row is saved further down.
                audit.Entry = AuditService.Audit(purchase);

                SupportRepresentativeLoadSpan SupportRepLoadSpan = new SupportRepresentativeLoadSpan(false);
                SupportRepLoadSpan.DisplayName.Load = true;
                try
                {
                    // Owner is the rep from the current rep proxy. Any exception here, for example
                    // when there is no current rep, falls back to rep 0 so the save still goes
                    // ahead.
                    audit.Owner = new SupportRepresentative(Data.Proxy.CurrentRepProxyService.SupportRepresentative.Identifier, SupportRepLoadSpan);
                }
                catch (Exception)
                {
                    audit.Owner = new SupportRepresentative(0, SupportRepLoadSpan);
                }
                #endregion
				
                // From here on, the writes run while this transaction is active, and the catch
                // block rolls it back on any exception.
                TransactionManager.BeginTransaction();

				#region Save Purchase

				using (PurchaseProvider provider = new PurchaseProvider())
				{
					if (needsDupCheck)
					{
                        // The Number span part is marked for load, and the duplicate lookup
                        // receives an otherwise empty span.
                        purchase.LoadSpan.Number.Load = true;
                        PurchaseLoadSpan PurchaseLoadSpan = new PurchaseLoadSpan(false);
                        // A non-null result means another purchase already holds this number.
                        duplicatePurchase = provider.GetDuplicateEntity(purchase, PurchaseLoadSpan);
					}

                    // The duplicate exception carries the number under the key "Number"; the catch
                    // below rolls back without passing it as an error.
                    if (duplicatePurchase != null)
                    {
                        DuplicateEntryException exception = new DuplicateEntryException("Duplicate entry found.");
                        exception.Parameters.Add("Number", purchase.Number.ToString());
                        throw exception;
                    }
                        

					// The isNew local decides between insert and update, matching the state the
					// validation used.
					if (isNew)
						provider.Insert(purchase);
					else
						provider.Update(purchase);

                    // set the number of the audit we're saving since the user may have assigned the number,
                    // or the number might be generated on save of the purchase before we have a chance to
                    // set it, and we need it set in the rollback if something goes wrong.
                    audit.PurchaseNumber = purchase.Number;

                    // The audit number is set after the write, and the row is stored only when the
                    // audit produced text.
                    if (!string.IsNullOrEmpty(audit.Entry))
                    {
                        PurchaseAuditHistoryService.Save(audit);
                    }
				}

				#endregion

                #region start workflow if necessary

                // The approval step runs only when this setting is enabled. It is entered for a
                // new purchase, for a changed recipient when the recipient or the recipient's
                // company has a purchasing cycle, or for a changed template that has a cycle. For
                // example, moving a stored purchase to a recipient with a stored
                // PurchasingApprovalCycle enters it; saving with the same recipient and template
                // does not.
                if (SysConfig.Incident.Approvals.Enabled)
                {
                    if (isNew
                        || (dbPurchase.CustomerRecipient != purchase.CustomerRecipient
                            && (!purchase.CustomerRecipient.PurchasingApprovalCycle.IsNew
                            || !purchase.CustomerRecipientCompany.PurchasingApprovalCycle.IsNew))
                        || (dbPurchase.Template != purchase.Template
                            && !purchase.Template.ApprovalCycle.IsNew))
                    {
                        // An ad-hoc cycle that is pending is not cancelled here; it falls through
                        // to the append branch below.
                        if (!isNew && dbPurchase.IsPendingApproval && !dbPurchase.IsCurrentApprovalCycleAdHoc)
                        {
                            // Have to cancel the current approval here in order to restart approval process
                            // with new approval cycle.
                            CancelApproval(dbPurchase, null, "Customer recipient changed.");
                        }

                        //not closed
                        if (purchase.Status.Type != PurchaseStatusTypes.Closed)
                        {
                            // A stored purchase with a pending ad-hoc cycle gets the new cycle
                            // appended to its running workflow; in other cases a new workflow
                            // instance is started.
                            if (!isNew && dbPurchase.IsPendingApproval && dbPurchase.IsCurrentApprovalCycleAdHoc)
                            {
                                AppendApprovals(purchase);
                            }
                            else
                            {
                                InitiateApprovals(purchase);
                            }
                        }
                    }
                }

                #endregion start workflow if necessary

                // Attachments are handed to SaveAttachments only when their span part is Dirty.
                if (purchase.LoadSpan.Attachments.State == LoadSpanState.Dirty)
                {
                    SaveAttachments(purchase);
                }
                // Assets are saved whenever their span part is loaded at all, Dirty or not, unlike
                // the associations below.
                if (purchase.LoadSpan.Assets.State != LoadSpanState.Unloaded)
                {
                    AssetService.SaveAssetsForWorkItem(purchase);
                }
                // The associated incidents, problems and changes are each synced only when their
                // span part is Dirty.
                if (purchase.LoadSpan.AssociatedIncidents.State == LoadSpanState.Dirty)
                {
                    SaveAssociatedIncidents(purchase);
                }
                if (purchase.LoadSpan.AssociatedProblems.State == LoadSpanState.Dirty)
                {
                    SaveAssociatedProblems(purchase);
                }
                if (purchase.LoadSpan.AssociatedChanges.State == LoadSpanState.Dirty)
                {
                    SaveAssociatedChanges(purchase);
                }

                #region status correction 
                // Dependents are evaluated inside the same transaction, so a failure there also
                // undoes the purchase write.
                if (isClosingPurchase)
                {
                    BuiltServiceCatalogEntryService.EvaluateDependents(purchase);
                }
                #endregion status correction

                // Commit runs only after every step above has succeeded.
                TransactionManager.ActiveTransaction.Commit();
            }
            catch (Exception ex)
            {
                // Rollback runs only if a transaction is still active; exceptions thrown before
                // BeginTransaction reach the rethrow directly.
                if (TransactionManager.InTransaction)
                {
                    if (ex is DuplicateEntryException)
                    {
                        // A duplicate rolls back through the overload without the exception, while
                        // other failures pass the exception to Rollback.
                        TransactionManager.ActiveTransaction.Rollback();
                    }
                    else
                    {
                        TransactionManager.ActiveTransaction.Rollback(ex);
                    }
                }

                // The bare throw keeps the original exception and stack for the caller.
                throw;
            }

            // Reached only after a successful commit, so a failed save leaves the span's dirty
            // statuses as they were.
            ServiceBase.UpdateDirtyLoadSpanStatuses(purchase.LoadSpan);
		}

        /// <summary>
        /// Saves the purchase's attachments.
        /// </summary>
        /// <param name="purchase">The purchase whose attachments are saved.</param>
		private static void SaveAttachments(Purchase purchase)
		{
            //this must be done by PurchaseAttachmentService now...traditional service pattern
		}

		/// <summary>
		/// Syncs stored incident links with the in-memory list: stored links missing from the list
		/// are removed, and list entries missing from storage are added. For example, stored {A, B}
		/// and in memory {B, C} removes A, adds C and leaves B alone, with an incident audit row
		/// for each change.
		/// </summary>
		private static void SaveAssociatedIncidents(Purchase purchase)
		{
			//do the save
			IncidentLoadSpan loadSpan = new IncidentLoadSpan();
            // The stored incidents need only Number loaded, because it is written into their audit
            // rows.
            loadSpan.Number.Load = true;
			IncidentCollection dbIncidentCollection = IncidentCollectionService.GetPurchaseAssociatedIncidents(purchase, loadSpan);

			// Removals are collected first, so dbIncidentCollection is not changed while it is
			// being enumerated.
			IncidentCollection saveCollection = new IncidentCollection();
			foreach (Incident incident in dbIncidentCollection)
			{
				// Membership is decided by the collection's Contains, so this comparison is the
				// one that sets what counts as the same incident.
				if (!purchase.AssociatedIncidents.Contains(incident))
				{
					saveCollection.Add(incident);
				}
			}

			foreach (Incident incident in saveCollection)
			{
                // If the removed incident is the purchase's source, that link is cleared before
                // the association is removed.
                if (purchase.SourceIncident == incident)
                {
                    WorkItemService.ClearPurchaseSource(incident, purchase);
                }
                
				RemoveAssociatedIncident(purchase, incident);
				// Dropping the incident from the stored list keeps that list equal to the database
				// state for the add loop that follows.
				dbIncidentCollection.Remove(incident);

                IncidentAuditHistory incidentAudit = new IncidentAuditHistory();
                try
                {
                    // The audit owner is the purchase's ModifiedBy; if building that rep throws,
                    // rep 0 is used so the sync continues.
                    incidentAudit.Owner = new SupportRepresentative(purchase.ModifiedBy.Identifier, purchase.LoadSpan.ModifiedBy);
                }
                catch (Exception)
                {
                    incidentAudit.Owner = new SupportRepresentative(0, purchase.LoadSpan.ModifiedBy);
                }
				// Audit rows use the purchase's ModifiedDate, so they share the timestamp of the
				// save that caused them.
				incidentAudit.CreatedDate = purchase.ModifiedDate;
				incidentAudit.Entry = String.Format("- Removed from Associated Purchases: {0}.", purchase.Number);
				// The row is filed under the incident's number, so it appears in the incident's
				// history, not the purchase's.
				incidentAudit.IncidentNumber = incident.Number;
				IncidentAuditHistoryService.Save(incidentAudit);
			}

			foreach (Incident incident in purchase.AssociatedIncidents)
			{
				if (!dbIncidentCollection.Contains(incident))
				{
					// New links are written before their audit row, within the caller's
					// transaction.
					SaveAssociatedIncident(purchase, incident);

                    IncidentAuditHistory incidentAudit = new IncidentAuditHistory();
                    try
                    {
                        incidentAudit.Owner = new SupportRepresentative(purchase.ModifiedBy.Identifier, purchase.LoadSpan.ModifiedBy);
                    }
                    catch (Exception)
                    {
                        incidentAudit.Owner = new SupportRepresentative(0, purchase.LoadSpan.ModifiedBy);
                    }
					incidentAudit.CreatedDate = purchase.ModifiedDate;
					incidentAudit.Entry = String.Format("- Added to Associated Purchases: {0}.", purchase.Number);
					incidentAudit.IncidentNumber = incident.Number;
					IncidentAuditHistoryService.Save(incidentAudit);
				}
			}
		}

		/// <summary>
		/// Same diff as for incidents, with one extra step: a removed problem whose SourcePurchase
		/// is this purchase also has that back-link cleared.
		/// </summary>
		private static void SaveAssociatedProblems(Purchase purchase)
		{
			ProblemLoadSpan loadSpan = new ProblemLoadSpan();
            // SourcePurchase is loaded so the back-link test below can compare it with this
            // purchase.
            loadSpan.SourcePurchase.Load = true;
            loadSpan.Number.Load = true;
            ProblemCollection dbProblemCollection = ProblemCollectionService.GetPurchaseAssociatedProblems(purchase, loadSpan);

			ProblemCollection saveCollection = new ProblemCollection();
			foreach (Problem problem in dbProblemCollection)
			{
				if (!purchase.AssociatedProblems.Contains(problem))
				{
					saveCollection.Add(problem);
				}
			}

			foreach (Problem problem in saveCollection)
			{
                if (purchase.SourceProblem == problem)
                {
                    // Clears the purchase's link to this problem as its source.
                    WorkItemService.ClearPurchaseSource(problem, purchase);
                }
                if (problem.SourcePurchase == purchase)
                {
                    // Clears the problem's own link to this purchase as its source.
                    WorkItemService.ClearSourcePurchase(problem);
                }
				RemoveAssociatedProblem(purchase, problem);
				// Keeps the stored list in step with the database for the add loop.
				dbProblemCollection.Remove(problem);

                ProblemAuditHistory problemAudit = new ProblemAuditHistory();
                try
                {
                    // Same owner fallback to rep 0 as in the incident sync.
                    problemAudit.Owner = new SupportRepresentative(purchase.ModifiedBy.Identifier, purchase.LoadSpan.ModifiedBy);
                }
                catch (Exception)
                {
                    problemAudit.Owner = new SupportRepresentative(0, purchase.LoadSpan.ModifiedBy);
                }
				problemAudit.CreatedDate = purchase.ModifiedDate;
				problemAudit.Entry = String.Format("- Removed from Associated Purchases: {0}.", purchase.Number);
				// The audit row belongs to the problem's number.
				problemAudit.ProblemNumber = problem.Number;
				ProblemAuditHistoryService.Save(problemAudit);
			}

			foreach (Problem problem in purchase.AssociatedProblems)
			{
				if (!dbProblemCollection.Contains(problem))
				{
					// Problems present only in memory are linked and audited as added.
					SaveAssociatedProblem(purchase, problem);

                    ProblemAuditHistory problemAudit = new ProblemAuditHistory();
                    try
                    {
                        problemAudit.Owner = new SupportRepresentative(purchase.ModifiedBy.Identifier, purchase.LoadSpan.ModifiedBy);
                    }
                    catch (Exception)
                    {
                        problemAudit.Owner = new SupportRepresentative(0, purchase.LoadSpan.ModifiedBy);
                    }
					problemAudit.CreatedDate = purchase.ModifiedDate;
					problemAudit.Entry = String.Format("- Added to Associated Purchases: {0}.", purchase.Number);
					problemAudit.ProblemNumber = problem.Number;
					ProblemAuditHistoryService.Save(problemAudit);
				}
			}
		}

		/// <summary>
		/// Same diff and back-link clearing as for problems, applied to changes.
		/// </summary>
		private static void SaveAssociatedChanges(Purchase purchase)
		{
			ChangeLoadSpan loadSpan = new ChangeLoadSpan();
            // Both the change's SourcePurchase and its Number are needed below.
            loadSpan.SourcePurchase.Load = true;
            loadSpan.Number.Load = true;
            ChangeCollection dbChangeCollection = ChangeCollectionService.GetPurchaseAssociatedChanges(purchase, loadSpan);

			ChangeCollection saveCollection = new ChangeCollection();
			foreach (Change change in dbChangeCollection)
			{
				if (!purchase.AssociatedChanges.Contains(change))
				{
					saveCollection.Add(change);
				}
			}

			foreach (Change change in saveCollection)
			{
                if (purchase.SourceChange == change)
                {
                    // Clears the purchase's source reference when it is this change.
                    WorkItemService.ClearPurchaseSource(change, purchase);
                }
                if (change.SourcePurchase == purchase)
                {
                    // Clears the change's reference back to this purchase.
                    WorkItemService.ClearSourcePurchase(change);
                }
				RemoveAssociatedChange(purchase, change);
				// The change is also dropped from the stored list so the add loop does not treat
				// it as present.
				dbChangeCollection.Remove(change);

                ChangeAuditHistory changeAudit = new ChangeAuditHistory();
                try
                {
                    // Rep 0 is used as owner if building the ModifiedBy rep throws.
                    changeAudit.Owner = new SupportRepresentative(purchase.ModifiedBy.Identifier, purchase.LoadSpan.ModifiedBy);
                }
                catch (Exception)
                {
                    changeAudit.Owner = new SupportRepresentative(0, purchase.LoadSpan.ModifiedBy);
                }
				changeAudit.CreatedDate = purchase.ModifiedDate;
				changeAudit.Entry = String.Format("- Removed from Associated Purchases: {0}.", purchase.Number);
				// Filed under the change's number.
				changeAudit.ChangeNumber = change.Number;
				ChangeAuditHistoryService.Save(changeAudit);
			}

			foreach (Change change in purchase.AssociatedChanges)
			{
				if (!dbChangeCollection.Contains(change))
				{
					// Changes found only in memory are linked and audited.
					SaveAssociatedChange(purchase, change);

                    ChangeAuditHistory changeAudit = new ChangeAuditHistory();
                    try
                    {
                        changeAudit.Owner = new SupportRepresentative(purchase.ModifiedBy.Identifier, purchase.LoadSpan.ModifiedBy);
                    }
                    catch (Exception)
                    {
                        changeAudit.Owner = new SupportRepresentative(0, purchase.LoadSpan.ModifiedBy);
                    }
					changeAudit.CreatedDate = purchase.ModifiedDate;
					changeAudit.Entry = String.Format("- Added to Associated Purchases: {0}.", purchase.Number);
					changeAudit.ChangeNumber = change.Number;
					ChangeAuditHistoryService.Save(changeAudit);
				}
			}
		}

        /// <summary>
        /// Same remove-then-add diff for purchase-to-purchase links, with no audit rows and no
        /// source clearing; the stored list is read with an empty span.
        /// </summary>
        private static void SaveAssociatedPurchases(Purchase purchase)
		{
            PurchaseCollection dbPurchaseCollection = PurchaseCollectionService.GetPurchaseAssociatedPurchases(purchase, new PurchaseLoadSpan(false));
            PurchaseCollection saveCollection = new PurchaseCollection();
            foreach (Purchase associatedPurchase in dbPurchaseCollection)
            {
                if (!purchase.AssociatedPurchases.Contains(associatedPurchase))
                {
                    saveCollection.Add(associatedPurchase);
                }
            }

            foreach (Purchase associatedPurchase in saveCollection)
            {
                // Removed links are also taken out of the stored list so they are not re-added
                // below.
                RemoveAssociatedPurchase(purchase, associatedPurchase);
                dbPurchaseCollection.Remove(associatedPurchase);
            }

            foreach (Purchase associatedPurchase in purchase.AssociatedPurchases)
            {
                if (!dbPurchaseCollection.Contains(associatedPurchase))
                {
                    // The current purchase is passed first and the associated one second.
                    SaveAssociatedPurchase(purchase, associatedPurchase);
                }
            }
		}

        /// <summary>
        /// Same diff for asset links: stored assets missing from purchase.Assets are unlinked, and
        /// new ones are linked, with no audit rows.
        /// </summary>
        private static void SaveAssets(Purchase purchase)
		{
            AssetCollection dbAssetCollection = AssetCollectionService.GetPurchaseAssociatedAssets(purchase, new AssetLoadSpan(false));
            AssetCollection saveCollection = new AssetCollection();
            foreach (Asset asset in dbAssetCollection)
            {
                if (!purchase.Assets.Contains(asset))
                {
                    saveCollection.Add(asset);
                }
            }

            foreach (Asset asset in saveCollection)
            {
                // The stored list is kept in step with removals before the add loop runs.
                RemoveAssociatedAsset(purchase, asset);
                dbAssetCollection.Remove(asset);
            }

            foreach (Asset asset in purchase.Assets)
            {
                if (!dbAssetCollection.Contains(asset))
                {
                    // Only assets absent from the stored list are linked.
                    SaveAssociatedAsset(purchase, asset);
                }
            }
		}

		#endregion

		#region Delete Function

		/// <summary>
		/// Deletes the specified <see cref="Fenvolia.cSupport.Entities.Purchase"/>.
		/// </summary>
		/// <param name="purchase">The <see cref="Fenvolia.cSupport.Entities.Purchase"/> you want to delete.</param>
        public static void Delete(Purchase purchase)
        {
            // Validates, then deletes through the provider; this method adds no transaction and no
            // audit row.
            ValidateEntity(purchase, "purchase");

            using (PurchaseProvider provider = new PurchaseProvider())
            {
                provider.Delete(purchase);
            }
        }

		#endregion

		#region Other

        /// <summary>
        /// Recomputes total time worked from the database and writes it onto the purchase inside
        /// the loading-status bracket.
        /// </summary>
        public static void UpdateTotalTimeWorked(Purchase currentPurchase)
        {
            using (PurchaseProvider provider = new PurchaseProvider())
            {
                currentPurchase.SetLoadingStatus(true);
                // The provider computes the value for this purchase; the result replaces
                // TotalTimeWorked.
                currentPurchase.TotalTimeWorked = provider.GetTimeWorkedForPurchase(currentPurchase);
                currentPurchase.SetLoadingStatus(false);
            }
        }

        /// <summary>
        /// Rereads the product lines with the purchase's own span part, the same way Get does.
        /// </summary>
        public static void UpdatePurchaseProducts(Purchase currentPurchase)
        {
            using (PurchaseProvider provider = new PurchaseProvider())
            {
                currentPurchase.SetLoadingStatus(true);
                // An empty query and an empty integer list, as in Get.
                currentPurchase.PurchaseProducts = PurchaseProductCollectionService.GetForPurchase(currentPurchase.LoadSpan.PurchaseProducts, new EntityQuery(), currentPurchase, new List<int>());
                currentPurchase.SetLoadingStatus(false);
            }
        }

		public static DataSet GetCustomFieldsForPurchase(Purchase purchase)
		{
			// Passes 0 as the end-user desktop id.
			return GetCustomFieldsForPurchase(purchase, 0);
		}

        /// <summary>
        /// Gets the custom fields specific to end user's environment for the specified end user.
        /// </summary>
        /// <param name="purchase">The <see cref="Fenvolia.cSupport.Entities.Purchase"/> from which to 
        /// get the related custom field values.</param>
        /// <param name="eudId">The Id of the <see cref="EndUserDesktop"/> from which to get 
        /// the applicable custom field definitions and items.</param>
        /// <returns>
        /// A <see cref="DataSet"/> containing three tables. The first table contains the custom field definition information;
        /// the second table contains the custom field item information; the third table contains the custom field value information.
        /// The field value in the custom field value table is the field item id that is selected.
        /// </returns>
        public static DataSet GetCustomFieldsForPurchase(Purchase purchase, int eudId)
        {
            // A purchase that is IsNew returns null instead of an empty DataSet, so callers must
            // test for null.
            if (purchase.IsNew) return null;

            DataSet ds;
            using (PurchaseProvider provider = new PurchaseProvider())
            {
                // The provider builds the three-table DataSet described above for this purchase
                // and desktop id.
                ds = provider.GetCustomFieldsForPurchase(purchase, eudId);
            }

            return ds;
        }

        /// <summary>
        /// Builds an HTML anchor that opens the purchase page in a new window and also links to it.
        /// With a path of "/tech/", identifier 42 and number "P-1", both the onclick and the href
        /// point to "/tech/Purchase/default.aspx?ID=42&amp;Number=P-1" and the link text is "P-1";
        /// the number is inserted exactly as stored.
        /// </summary>
        public static string GetPurchaseLink(Purchase purchase)
        {
            return string.Format("<a onclick=\"window.open('{0}Purchase/default.aspx?ID={1}&Number={2}'); return false;\" href=\"{0}Purchase/default.aspx?ID={1}&Number={2}\">{2}</a>",
                SysConfig.Global.TechClientURLVirtualPath,
                purchase.Identifier.ToString(),
                purchase.Number);
        }

        #region AssociatedProblems

        /// <summary>
        /// The association helpers below share one pattern: validate both entities, then make a
        /// single provider call in its own using block.
        /// </summary>
        public static void SaveAssociatedProblem(Purchase purchase, Problem problem)
        {
            ValidateEntity(purchase, "purchase");
            ValidateEntity(problem, "problem");

            using (PurchaseProvider provider = new PurchaseProvider())
            {
                // Writes one purchase-problem link; the Save path calls this for each problem that
                // is new to the list.
                provider.SaveAssociatedProblem(purchase, problem);
            }
        }

        #endregion

        #region AssociatedIncidents

		public static void SaveAssociatedIncident(Purchase purchase, Incident incident)
		{
			ValidateEntity(purchase, "purchase");
			ValidateEntity(incident, "incident");

			using (PurchaseProvider provider = new PurchaseProvider())
			{
				// Writes one purchase-incident link.
				provider.SaveAssociatedIncident(purchase, incident);
			}
		}

        #endregion

        #region AssociatedChanges

		public static void SaveAssociatedChange(Purchase purchase, Change change)
		{
			ValidateEntity(purchase, "purchase");
			ValidateEntity(change, "change");

			using (PurchaseProvider provider = new PurchaseProvider())
			{
				// Writes one purchase-change link.
				provider.SaveAssociatedChange(purchase, change);
			}
		}

        #endregion

        #region Assets

		public static void SaveAssociatedAsset(Purchase purchase, Asset asset)
		{
            ValidateEntity(purchase, "purchase");
            ValidateEntity(asset, "asset");


			using (PurchaseProvider provider = new PurchaseProvider())
			{
				// Writes one purchase-asset link.
				provider.SaveAssociatedAsset(purchase, asset);
			}
		}

        #endregion

        #region AssociatedPurchases

        /// <summary>
        /// Links two purchases; the arguments are passed to the provider in the order given.
        /// </summary>
        public static void SaveAssociatedPurchase(Purchase firstPurchase, Purchase secondPurchase)
		{
            ValidateEntity(firstPurchase, "firstPurchase");
            ValidateEntity(secondPurchase, "secondPurchase");

            using (PurchaseProvider provider = new PurchaseProvider())
            {
                provider.SaveAssociatedPurchase(firstPurchase, secondPurchase);
            }
		}
        #endregion

        #region AssociatedProblems

        public static void RemoveAssociatedProblem(Purchase purchase, Problem problem)
        {
            ValidateEntity(purchase, "purchase");
            ValidateEntity(problem, "problem");

            using (PurchaseProvider provider = new PurchaseProvider())
            {
                // Deletes one purchase-problem link.
                provider.RemoveAssociatedProblem(purchase, problem);
            }
        }

        #endregion

        #region AssociatedIncidents

		public static void RemoveAssociatedIncident(Purchase purchase, Incident incident)
		{
            ValidateEntity(purchase, "purchase");
            ValidateEntity(incident, "incident");

            using (PurchaseProvider provider = new PurchaseProvider())
			{
				// Deletes one purchase-incident link.
				provider.RemoveAssociatedIncident(purchase, incident);
			}
		}

        #endregion

        #region AssociatedChanges

		public static void RemoveAssociatedChange(Purchase purchase, Change change)
		{
            ValidateEntity(purchase, "purchase");
            ValidateEntity(change, "change");

            using (PurchaseProvider provider = new PurchaseProvider())
			{
				// Deletes one purchase-change link.
				provider.RemoveAssociatedChange(purchase, change);
			}
		}

        #endregion

        #region Assets

		public static void RemoveAssociatedAsset(Purchase purchase, Asset asset)
		{
            ValidateEntity(purchase, "purchase");
            ValidateEntity(asset, "asset");

			using (PurchaseProvider provider = new PurchaseProvider())
			{
				// Deletes one purchase-asset link.
				provider.RemoveAssociatedAsset(purchase, asset);
			}
		}

        #endregion

        #region AssociatedPurchases

		public static void RemoveAssociatedPurchase(Purchase firstPurchase, Purchase secondPurchase)
		{
            ValidateEntity(firstPurchase, "firstPurchase");
            ValidateEntity(secondPurchase, "secondPurchase");

            using (PurchaseProvider provider = new PurchaseProvider())
			{
				// Deletes one purchase-to-purchase link, with arguments passed in the order given.
				provider.RemoveAssociatedPurchase(firstPurchase, secondPurchase);
			}
		}

        #endregion

        #region HelperFunctions

        internal static Purchase GetApprovalWorkflowPurchase(Guid workflowInstanceIdentifier, PurchaseLoadSpan loadSpan)
        {
            // Guid.Empty is refused before the provider is opened.
            if (workflowInstanceIdentifier == Guid.Empty) throw new ArgumentException("The workflow instance identifier cannot be empty.", "workflowInstanceIdentifier");
            ValidateLoadSpan(loadSpan, "loadSpan");

            Purchase purchase;
            using (PurchaseProvider provider = new PurchaseProvider())
            {
                // Finds the purchase tied to the given workflow instance, loaded with the given
                // span.
                purchase = provider.GetApprovalWorkflowPurchase(workflowInstanceIdentifier, loadSpan);
            }

            return purchase;
        }

        public static void InitiateApprovals(Purchase purchase)
        {
            // Uses a new SupportRepresentative as the initiating rep, so history rows get that
            // rep's identifier as owner.
            InitiateApprovals(purchase, new SupportRepresentative());
        }

        public static void InitiateApprovals(Purchase purchase, SupportRepresentative initiatingRep)
        {
            // These span flags are set before the cycle checks below read the recipient, company,
            // template and status.
            purchase.LoadSpan.Status.Label.Load = true;
            purchase.LoadSpan.CustomerRecipient.PurchasingApprovalCycle.Load = true;
            purchase.LoadSpan.CustomerRecipientCompany.PurchasingApprovalCycle.Load = true;
            purchase.LoadSpan.Template.ApprovalCycle.Load = true;
            purchase.LoadSpan.CreatedDate.Load = true;
            
            // Determine if one of the approval cycles is applicable to this purchase.
            if (!SysConfig.Purchasing.DefaultApprovalCycle.IsNew
                || !purchase.CustomerRecipient.PurchasingApprovalCycle.IsNew
                || !purchase.CustomerRecipientCompany.PurchasingApprovalCycle.IsNew
                || !purchase.Template.ApprovalCycle.IsNew)
            {
                //not closed
                if (purchase.Status.Type != PurchaseStatusTypes.Closed)
                {
                    // GetApprovalCycles returns at most one cycle; the call is made as not ad hoc
                    // and without custom approvers.
                    InitiateApprovals(purchase, initiatingRep, GetApprovalCycles(purchase), false, false);
                }
            }
        }

        public static void InitiateApprovals(Purchase purchase, SupportRepresentative initiatingRep, ApprovalCycleCollection approvalCyclesToRun, bool isAdHoc, bool useCustomApprovers)
        {
            // An empty collection does nothing: no rows, no transaction and no workflow call.
            if (approvalCyclesToRun.Count > 0)
            {
                purchase.LoadSpan.Number.Load = true;
                purchase.LoadSpan.Status.Label.Load = true;
                purchase.LoadSpan.CreatedDate.Load = true;
                purchase.LoadSpan.CurrentWorkflowGroup.Load = true;

                // One group Guid ties together every WorkflowApprovalCycle row written in this
                // call.
                Guid workflowInstanceGuid = Guid.NewGuid();

                List<Fenvolia.cSupport.Workflow.Entities.ApprovalCycle> approvalCycles = new List<Fenvolia.cSupport.Workflow.Entities.ApprovalCycle>();
                // firstCycle starts as a new object, and its IsNew marks that no cycle has been
                // saved yet in this call.
                WorkflowApprovalCycle firstCycle = new WorkflowApprovalCycle();
                Fenvolia.cSupport.Workflow.Entities.ApprovalCycle wfApprovalCycle = null;
                foreach (ApprovalCycle approvalCycle in approvalCyclesToRun)
                {
                    wfApprovalCycle = new Fenvolia.cSupport.Workflow.Entities.ApprovalCycle(approvalCycle.Identifier);
                    wfApprovalCycle.Context = Fenvolia.cSupport.Workflow.Entities.ApprovalContext.Purchase;
                    wfApprovalCycle.ContextId = purchase.Identifier;
                    // The workflow list passed to Initiate below gets one entry per cycle, in
                    // collection order, tagged with the purchase context and identifier.
                    approvalCycles.Add(wfApprovalCycle);

                    #region save a WorkflowApprovalCycle entry for this approval cycle
                    WorkflowApprovalCycle currentCycle = new WorkflowApprovalCycle();
                    currentCycle.WorkflowGroupGuid = workflowInstanceGuid;
                    // The first cycle saved gets Pending and later ones Waiting. For cycles X then
                    // Y, X is Pending and Y is Waiting.
                    currentCycle.Status = firstCycle.IsNew ? ApprovalStatus.Pending : ApprovalStatus.Waiting;
                    currentCycle.ApprovalCycle = new ApprovalCycle(approvalCycle.Identifier);
                    // The approver rows below read currentCycle.Identifier after this save.
                    WorkflowApprovalCycleService.Save(currentCycle);
                    
                    // From here on firstCycle is the first cycle saved in this call, and later
                    // iterations compare against it.
                    if (firstCycle.IsNew) firstCycle = currentCycle;

                    // Approvers are marked for load before the loop below reads them.
                    approvalCycle.LoadSpan.Approvers.Load = true;
                    //save a cycle approver entry for this user
                    foreach (Approver approver in approvalCycle.Approvers)
                    {
                        WorkflowCycleApprover approverEntry = new WorkflowCycleApprover();
                        approverEntry.WorkflowApprovalCycle = new WorkflowApprovalCycle(currentCycle.Identifier);
                        // Approvers of the first cycle start as Pending, those of later cycles as
                        // Waiting.
                        approverEntry.Status = firstCycle == currentCycle ? ApprovalStatus.Pending : ApprovalStatus.Waiting;
                        // An approver that is neither a Customer nor a SupportRepresentative is
                        // saved with neither Customer nor Rep set.
                        if (approver.Entity is Customer)
                        {
                            approverEntry.Customer = new Customer(approver.Entity.Identifier);
                        }
                        else if (approver.Entity is SupportRepresentative)
                        {
                            approverEntry.Rep = new SupportRepresentative(approver.Entity.Identifier);
                        }

                        WorkflowCycleApproverService.Save(approverEntry);
                    }
                    #endregion save a WorkflowApprovalCycle entry for this approval cycle
                }

                #region prepare and save audit entries

                // The first cycle in the collection receives the workflow instance; its name,
                // notification order and initial status drive the audit text and the choice of
                // current approvers.
                ApprovalCycle firstApprovalCycleToReceiveInstance = approvalCyclesToRun[0];
                firstApprovalCycleToReceiveInstance.LoadSpan.Name.Load = true;
                firstApprovalCycleToReceiveInstance.LoadSpan.NotificationOrderType.Load = true;
                firstApprovalCycleToReceiveInstance.LoadSpan.Approvers.Load = true;//for the notification order type
                firstApprovalCycleToReceiveInstance.LoadSpan.InitialPurchaseStatus.Label.Load = true; //the first approval cycle in the collection is the receiver of the instance

                DateTime now = DateTime.Now;
                // The status changes when the purchase's current status differs from the first
                // cycle's initial status.
                bool isChangingStatus = purchase.Status != firstApprovalCycleToReceiveInstance.InitialPurchaseStatus;

                //a reload of the purchase is pretty intensive, but we must get this purchase so we know what status we are coming from.
                Purchase freshPurchase = new Purchase(); // prevents overwriting the refreshed copy if we set properties on the passed-in copy.
                PurchaseAuditHistory purchaseAuditHistory = new PurchaseAuditHistory();
                if (isChangingStatus)
                {
                    freshPurchase = Get(purchase.Identifier, new PurchaseLoadSpan(purchase.LoadSpan));
                    purchaseAuditHistory.CreatedDate = now;
                    // This audit row, built only when the status changes, records the move from
                    // the current status label to the cycle's initial status label.
                    purchaseAuditHistory.PurchaseNumber = purchase.Number;
                    purchaseAuditHistory.Owner = new SupportRepresentative(initiatingRep.Identifier);
                    purchaseAuditHistory.Entry = string.Format("- Changed Status <b>From:</b> {0} <b>To:</b> {1}.",
                        purchase.Status.Label, firstApprovalCycleToReceiveInstance.InitialPurchaseStatus.Label);
                }

                PurchaseApprovalHistory purchaseApprovalHistory = new PurchaseApprovalHistory();
                purchaseApprovalHistory.CreatedDate = now;
                purchaseApprovalHistory.PurchaseNumber = purchase.Number;
                purchaseApprovalHistory.Owner = new SupportRepresentative(initiatingRep.Identifier);
                StringBuilder auditEntry = new StringBuilder();
                // For a cycle named "Budget" with custom approvers, the entry reads "- Budget
                // approval cycle initiated using custom approvers." followed by a newline.
                auditEntry.AppendFormat("- {0} approval cycle initiated{1}.{2}",
                              firstApprovalCycleToReceiveInstance.Name,
                              (useCustomApprovers ? " using custom approvers" : string.Empty),
                              Environment.NewLine);
                if (isChangingStatus)
                {
                    // When the status changes, a second line is added naming the new status label.
                    auditEntry.AppendFormat("- Status changed <b>To:</b> {0} due to initiation.{1}",
                              firstApprovalCycleToReceiveInstance.InitialPurchaseStatus.Label,
                              Environment.NewLine);
                }
                purchaseApprovalHistory.Entry = auditEntry.ToString();
                #endregion prepare and save audit entries

                try
                {
                    // The history rows, workflow group, current approvers, purchase update and
                    // workflow call below succeed or roll back together.
                    TransactionManager.BeginTransaction();

                    #region save all audits and history only
                    if (isChangingStatus)
                    {
                        PurchaseAuditHistoryService.Save(purchaseAuditHistory);
                    }
                    PurchaseApprovalHistoryService.Save(purchaseApprovalHistory);
                    // Links the approval history row to the first cycle; it uses
                    // purchaseApprovalHistory.Identifier as read after the save just before it.
                    WorkflowApprovalCycleHistoryService.Save(new WorkflowApprovalCycleHistory()
                    {
                        IsAfter = false,
                        PurchaseApprovalHistoryEntry = new PurchaseApprovalHistory(purchaseApprovalHistory.Identifier),
                        WorkflowApprovalCycle = new WorkflowApprovalCycle(firstCycle.Identifier),
                        Synopsis = "Initialized"
                    });

                    // Create a group that associates the instance of the purchase with the instance
                    // of the workflow so that later when looking at the purchase we can see which
                    // workflows relate to it.
                    PurchaseWorkflowGroupService.Save(new PurchaseWorkflowGroup()
                    {
                        Purchase = new Purchase(purchase.Identifier),
                        WorkflowGroupGuid = firstCycle.WorkflowGroupGuid
                    });

                    #endregion

                    // set the current approval cycle(s) applicable to this purchase
                    ApprovalCycleService.SetCurrentPurchaseApprovalCycles(purchase, approvalCyclesToRun);

                    //we need to next figure out if we send out alerts formany or few users. also, for custom pieces, we need to send directly to the referenced customer.
                    if (firstApprovalCycleToReceiveInstance.NotificationOrderType == ApprovalCycleNotificationOrderType.Serial)
                    {
                        // Serial notification makes only one approver current: the one at index 0
                        // after sorting by Sequence.
                        firstApprovalCycleToReceiveInstance.Approvers.Sort("Sequence");

                        ApproverService.SetCurrentApprover(purchase, firstApprovalCycleToReceiveInstance.Approvers[0].Entity);
                    }
                    else
                    {
                        // Any other notification type makes all of the first cycle's approvers
                        // current at once.
                        List<IApprover> approvers = new List<IApprover>();
                        foreach (Approver approver in firstApprovalCycleToReceiveInstance.Approvers)
                        {
                            approvers.Add(approver.Entity);
                        }

                        ApproverService.SetCurrentApprovers(purchase, approvers);
                    }

                    // These fields are set in memory now and written by the Update call below,
                    // once the workflow Guid is known.
                    purchase.ModifiedDate = now;
                    purchase.ModifiedBy = new SupportRepresentative(initiatingRep.Identifier);
                    purchase.CurrentApprovalCycle = firstApprovalCycleToReceiveInstance;
                    purchase.IsCurrentApprovalCycleAdHoc = isAdHoc;
                    purchase.Status = firstApprovalCycleToReceiveInstance.InitialPurchaseStatus;

                    WorkflowServiceClient workflowService = new WorkflowServiceClient();
                    Guid workflowIdentifier;
                    try
                    {
                        // The workflow service gets the per-cycle list built above; its returned
                        // Guid becomes the purchase's current workflow.
                        workflowIdentifier = workflowService.Initiate(Fenvolia.cSupport.Workflow.Entities.ApprovalContext.Purchase, purchase.Identifier, approvalCycles);
                    }
                    catch (Exception ex)
                    {
                        // A failure is wrapped in a FenvoliaException carrying the purchase
                        // identifier and number, and the outer catch then rolls back.
                        NameValueCollection exceptionParameters = new NameValueCollection();
                        exceptionParameters.Add(purchase.Title + " Identifier", purchase.Identifier.ToString());
                        exceptionParameters.Add(purchase.Title + " Number", purchase.Number);
                        FenvoliaException newEx = new FenvoliaException(string.Format("Failed to initiate approval for {0}.", purchase.Title.ToLower()), exceptionParameters, ex);
                        throw newEx;
                    }
                    purchase.CurrentApprovalWorkflowGuid = workflowIdentifier;
                    using (PurchaseProvider provider = new PurchaseProvider())
                    {
                        // One update persists status, current cycle, ad-hoc flag, modifier and
                        // workflow Guid together.
                        provider.Update(purchase);
                    }

                    TransactionManager.ActiveTransaction.Commit();
                }
                catch (Exception ex)
                {
                    if (TransactionManager.InTransaction)
                    {
                        // Rollback receives the exception, and the bare throw passes it on to the
                        // caller.
                        TransactionManager.ActiveTransaction.Rollback(ex);
                    }

                    throw;
                }
            }
        }

        /// <summary>
        /// Adds the purchase's applicable cycle to its running workflow instead of starting a new
        /// one. Nothing here opens a transaction; the caller's transaction covers it.
        /// </summary>
        private static void AppendApprovals(Purchase purchase)
        {
            ApprovalCycleCollection approvalCycles = GetApprovalCycles(purchase);
            List<Fenvolia.cSupport.Workflow.Entities.ApprovalCycle> workflowApprovalCycles = new List<Fenvolia.cSupport.Workflow.Entities.ApprovalCycle>();
            Fenvolia.cSupport.Workflow.Entities.ApprovalCycle wfApprovalCycle = null;
            foreach (ApprovalCycle approvalCycle in approvalCycles)
            {
                wfApprovalCycle = new Fenvolia.cSupport.Workflow.Entities.ApprovalCycle(approvalCycle.Identifier);
                // Each cycle is tagged with the existing workflow Guid so the service attaches it
                // to that instance.
                wfApprovalCycle.WorkflowId = purchase.CurrentApprovalWorkflowGuid;
                wfApprovalCycle.Context = Fenvolia.cSupport.Workflow.Entities.ApprovalContext.Purchase;
                wfApprovalCycle.ContextId = purchase.Identifier;
                workflowApprovalCycles.Add(wfApprovalCycle);

                // Workflow info is recorded for each cycle before the workflow service is called.
                WorkItemService.RecordWorkflowInfo(purchase, approvalCycle);
            }
            WorkflowServiceClient workflowService = new WorkflowServiceClient();
            try
            {                
                // Failure is wrapped with the purchase identifier and number, so the current
                // cycles below are not updated.
                workflowService.AppendApprovalCycles(purchase.CurrentApprovalWorkflowGuid, workflowApprovalCycles);
            }
            catch (Exception ex)
            {
                NameValueCollection exceptionParameters = new NameValueCollection();
                exceptionParameters.Add(purchase.Title + " Identifier", purchase.Identifier.ToString());
                exceptionParameters.Add(purchase.Title + " Number", purchase.Number);
                FenvoliaException newEx = new FenvoliaException("Failed to append approval cycles.", exceptionParameters, ex);
                throw newEx;
            }

            // Runs after a successful append, with false as the extra argument.
            ApprovalCycleService.SetCurrentPurchaseApprovalCycles(purchase, approvalCycles, false);
        }

        private static ApprovalCycleCollection GetApprovalCycles(Purchase purchase)
        {
            // The recipient's and the company's cycle span parts are marked for load before being
            // read below.
            purchase.LoadSpan.CustomerRecipient.PurchasingApprovalCycle.Load = true;
            purchase.LoadSpan.CustomerRecipientCompany.PurchasingApprovalCycle.Load = true;

            // At most one cycle is picked, in this priority: template, recipient customer,
            // recipient's company, system default. For example, with no template cycle and a
            // recipient cycle present, only the recipient's cycle is returned. When none applies
            // the collection is empty, and InitiateApprovals then does nothing.
            ApprovalCycleCollection approvalCycles = new ApprovalCycleCollection();
            if (!purchase.Template.ApprovalCycle.IsNew)
            {
                approvalCycles.Add(purchase.Template.ApprovalCycle);
            }
            else if (!purchase.CustomerRecipient.PurchasingApprovalCycle.IsNew)
            {
                approvalCycles.Add(purchase.CustomerRecipient.PurchasingApprovalCycle);
            }
            else if (!purchase.CustomerRecipientCompany.PurchasingApprovalCycle.IsNew)
            {
                approvalCycles.Add(purchase.CustomerRecipientCompany.PurchasingApprovalCycle);
            }
            else if (!SysConfig.Purchasing.DefaultApprovalCycle.IsNew)
            {
                approvalCycles.Add(SysConfig.Purchasing.DefaultApprovalCycle);
            }

            return approvalCycles;
        }

        public static void ApproveApproval(Purchase purchase, IApprover approver, SupportRepresentative overrider, string comment)
        {
            //get the latest version to ensure the workflow is approvable
            purchase.LoadSpan.Number.Load = true;
            // These flags are set before IsPendingApproval is read, so the pending test below uses
            // the loaded state.
            purchase.LoadSpan.IsPendingApproval.Load = true;
            purchase.LoadSpan.ApprovalState.Load = true;
            purchase.LoadSpan.CurrentApprovalWorkflowGuid.Load = true;
            purchase.LoadSpan.CurrentApprovalCycle.Name.Load = true;
            
            // A null comment becomes empty, so it is not appended and the workflow gets an empty
            // string.
            if (comment == null) comment = string.Empty;

            // A purchase that is not pending approval returns with nothing recorded and no
            // workflow call.
            if (purchase.IsPendingApproval)
            {
                #region record audit history

                PurchaseApprovalHistory purchaseApprovalHistory = new PurchaseApprovalHistory();
                purchaseApprovalHistory.CreatedDate = DateTime.Now;
                purchaseApprovalHistory.PurchaseNumber = purchase.Number;
                StringBuilder auditEntry = new StringBuilder();
                // With a stored overrider, the overrider owns the history row and the text names
                // both people, for example "- Budget approval cycle: Pat submitted approval for
                // Lee."
                if (overrider != null && !overrider.IsNew)
                {
                    purchaseApprovalHistory.Owner = new SupportRepresentative(overrider.Identifier);
                    auditEntry.AppendFormat("- {0} approval cycle: {1} submitted approval for {2}.{3}",
                        purchase.CurrentApprovalCycle.Name,
                        overrider.DisplayName,
                        approver.DisplayName,
                        Environment.NewLine);
                }
                else
                {
                    // Without an override, a rep approver owns the row; a customer approver leaves
                    // a new SupportRepresentative as owner.
                    if (approver is SupportRepresentative)
                    {
                        purchaseApprovalHistory.Owner = new SupportRepresentative(approver.Identifier);
                    }
                    else
                    {
                        purchaseApprovalHistory.Owner = new SupportRepresentative();
                    }
                    auditEntry.AppendFormat("- {0} approval cycle: {1} submitted approval.{2}",
                        purchase.CurrentApprovalCycle.Name,
                        approver.DisplayName,
                        Environment.NewLine);
                }
                // The comment goes on its own line after "- Comment: ".
                if (!string.IsNullOrEmpty(comment))
                {
                    auditEntry.Append("- Comment: ");
                    auditEntry.AppendLine(comment);
                }
                purchaseApprovalHistory.Entry = auditEntry.ToString();
                
                #endregion record audit history

                try
                {
                    TransactionManager.BeginTransaction();

                    PurchaseApprovalHistoryService.Save(purchaseApprovalHistory);
                    WorkItemService.RecordApproverHistory(purchase, approver, purchaseApprovalHistory, ApprovalStatus.Approved);
                    // The approver stops being current before the workflow is told, inside the
                    // same transaction, so a workflow failure restores both.
                    ApproverService.RemoveCurrentApprover(purchase, approver);

                    WorkflowServiceClient workflowService = new WorkflowServiceClient();

                    try
                    {
                        Fenvolia.cSupport.Workflow.Entities.ApproverType approverType;
                        // A Customer approver maps to the Customer type; any other approver maps
                        // to SupportRep.
                        if (approver is Customer)
                        {
                            approverType = Fenvolia.cSupport.Workflow.Entities.ApproverType.Customer;
                        }
                        else
                        {
                            approverType = Fenvolia.cSupport.Workflow.Entities.ApproverType.SupportRep;
                        }

                        Fenvolia.cSupport.Workflow.Entities.Approver entityApprover = new Fenvolia.cSupport.Workflow.Entities.Approver(approver.Identifier, approverType);
                        // With an override, the overrider is sent as a SupportRep alongside the
                        // approver.
                        if (overrider != null && !overrider.IsNew)
                        {
                            Fenvolia.cSupport.Workflow.Entities.Approver overrideApprover = new Fenvolia.cSupport.Workflow.Entities.Approver(overrider.Identifier, Fenvolia.cSupport.Workflow.Entities.ApproverType.SupportRep);
                            workflowService.Approve(purchase.CurrentApprovalWorkflowGuid, entityApprover, overrideApprover, comment);
                        }
                        else
                        {
                            workflowService.Approve(purchase.CurrentApprovalWorkflowGuid, entityApprover, comment);
                        }
                    }
                    catch (Exception ex)
                    {
                        NameValueCollection exceptionParameters = new NameValueCollection();
                        exceptionParameters.Add(purchase.Title + " Identifier", purchase.Identifier.ToString());
                        exceptionParameters.Add(purchase.Title + " Number", purchase.Number);
                        FenvoliaException newEx = new FenvoliaException("Failed to submit 'Approve' action for " + purchase.Title.ToLower() + " approval.", exceptionParameters, ex);
                        // The message takes the purchase's Title in lower case; the outer catch
                        // rolls back.
                        throw newEx;
                    }

                    TransactionManager.ActiveTransaction.Commit();
                }
                catch (Exception ex)
                {
                    if (TransactionManager.InTransaction)
                    {
                        TransactionManager.ActiveTransaction.Rollback(ex);
                    }

                    throw;
                }
            }

            // Returns in both the pending and the not-pending case; the effect depends on the
            // pending test above.
            return;
        }

        public static void DeclineApproval(Purchase purchase, IApprover approver, SupportRepresentative overrider, string comment)
        {
            //get the latest version to ensure the workflow is approvable
            purchase.LoadSpan.Number.Load = true;
            // Same load flags as ApproveApproval, set before the pending test.
            purchase.LoadSpan.IsPendingApproval.Load = true;
            purchase.LoadSpan.ApprovalState.Load = true;
            purchase.LoadSpan.CurrentApprovalWorkflowGuid.Load = true;
            purchase.LoadSpan.CurrentApprovalCycle.Name.Load = true;
            
            // Null becomes empty, as in ApproveApproval.
            if (comment == null) comment = string.Empty;

            if (purchase.IsPendingApproval)
            {
                #region record audit history

                PurchaseApprovalHistory purchaseApprovalHistory = new PurchaseApprovalHistory();
                purchaseApprovalHistory.CreatedDate = DateTime.Now;
                purchaseApprovalHistory.PurchaseNumber = purchase.Number;
                StringBuilder auditEntry = new StringBuilder();
                // Same owner and wording rules as approve, with "decline" in the text.
                if (overrider != null && !overrider.IsNew)
                {
                    purchaseApprovalHistory.Owner = new SupportRepresentative(overrider.Identifier);
                    auditEntry.AppendFormat("- {0} approval cycle: {1} submitted decline for {2}.{3}",
                        purchase.CurrentApprovalCycle.Name,
                        overrider.DisplayName,
                        approver.DisplayName,
                        Environment.NewLine);
                }
                else
                {
                    if (approver is SupportRepresentative)
                    {
                        purchaseApprovalHistory.Owner = new SupportRepresentative(approver.Identifier);
                    }
                    else
                    {
                        purchaseApprovalHistory.Owner = new SupportRepresentative();
                    }
                    auditEntry.AppendFormat("- {0} approval cycle: {1} submitted decline.{2}",
                        purchase.CurrentApprovalCycle.Name,
                        approver.DisplayName,
                        Environment.NewLine);
                }
                if (!string.IsNullOrEmpty(comment))
                {
                    auditEntry.Append("- Comment: ");
                    auditEntry.AppendLine(comment);
                }
                purchaseApprovalHistory.Entry = auditEntry.ToString();
                
                #endregion record audit history

                try
                {
                    TransactionManager.BeginTransaction();

                    PurchaseApprovalHistoryService.Save(purchaseApprovalHistory);
                    // Recorded with the Declined status; the approver is then removed from the
                    // current approvers.
                    WorkItemService.RecordApproverHistory(purchase, approver, purchaseApprovalHistory, ApprovalStatus.Declined);
                    ApproverService.RemoveCurrentApprover(purchase, approver);

                    WorkflowServiceClient workflowService = new WorkflowServiceClient();

                    try
                    {
                        Fenvolia.cSupport.Workflow.Entities.ApproverType approverType;
                        // Same mapping: Customer or SupportRep.
                        if (approver is Customer)
                        {
                            approverType = Fenvolia.cSupport.Workflow.Entities.ApproverType.Customer;
                        }
                        else
                        {
                            approverType = Fenvolia.cSupport.Workflow.Entities.ApproverType.SupportRep;
                        }

                        Fenvolia.cSupport.Workflow.Entities.Approver entityApprover = new Fenvolia.cSupport.Workflow.Entities.Approver(approver.Identifier, approverType);
                        // Override and plain decline mirror the two approve calls.
                        if (overrider != null && !overrider.IsNew)
                        {
                            Fenvolia.cSupport.Workflow.Entities.Approver overrideApprover = new Fenvolia.cSupport.Workflow.Entities.Approver(overrider.Identifier, Fenvolia.cSupport.Workflow.Entities.ApproverType.SupportRep);
                            workflowService.Decline(purchase.CurrentApprovalWorkflowGuid, entityApprover, overrideApprover, comment);
                        }
                        else
                        {
                            workflowService.Decline(purchase.CurrentApprovalWorkflowGuid, entityApprover, comment);
                        }
                    }
                    catch (Exception ex)
                    {
                        NameValueCollection exceptionParameters = new NameValueCollection();
                        exceptionParameters.Add(purchase.Title + " Identifier", purchase.Identifier.ToString());
                        exceptionParameters.Add(purchase.Title + " Number", purchase.Number);
                        FenvoliaException newEx = new FenvoliaException("Failed to submit 'Decline' action for " + purchase.Title.ToLower() + " approval.", exceptionParameters, ex);
                        throw newEx;
                    }

                    // Commit follows a successful workflow call.
                    TransactionManager.ActiveTransaction.Commit();
                }
                catch (Exception ex)
                {
                    if (TransactionManager.InTransaction)
                    {
                        TransactionManager.ActiveTransaction.Rollback(ex);
                    }

                    throw;
                }
            }

            return;
        }

        public static void CommentOnApproval(Purchase purchase, IApprover approver, string comment)
        {
            //get the latest version to ensure the workflow is approvable
            purchase.LoadSpan.Number.Load = true;
            // Same load flags as the other approval actions.
            purchase.LoadSpan.IsPendingApproval.Load = true;
            purchase.LoadSpan.ApprovalState.Load = true;
            purchase.LoadSpan.CurrentApprovalWorkflowGuid.Load = true;
            purchase.LoadSpan.CurrentApprovalCycle.Name.Load = true;
            
            if (purchase.IsPendingApproval)
            {
                // A null comment throws only when approval is pending; an empty string is
                // accepted.
                if (comment == null) throw new ArgumentNullException("comment", "A comment must be provided to submit");

                #region record audit history

                PurchaseApprovalHistory purchaseApprovalHistory = new PurchaseApprovalHistory();
                purchaseApprovalHistory.CreatedDate = DateTime.Now;
                purchaseApprovalHistory.PurchaseNumber = purchase.Number;
                // Owner rule as in the other actions: a rep approver owns the row, anyone else
                // gets a new rep.
                if (approver is SupportRepresentative)
                {
                    purchaseApprovalHistory.Owner = new SupportRepresentative(approver.Identifier);
                }
                else
                {
                    purchaseApprovalHistory.Owner = new SupportRepresentative();
                }
                StringBuilder auditEntry = new StringBuilder();
                auditEntry.AppendFormat("- {0} approval cycle: {1} submitted comment.{2}",
                    purchase.CurrentApprovalCycle.Name,
                    approver.DisplayName,
                    Environment.NewLine);
                // The comment is always written here, even if it is empty.
                auditEntry.Append("- Comment: ");
                auditEntry.AppendLine(comment);
                purchaseApprovalHistory.Entry = auditEntry.ToString();
                
                #endregion record audit history

                try
                {
                    TransactionManager.BeginTransaction();

                    PurchaseApprovalHistoryService.Save(purchaseApprovalHistory);
                    // Recorded with ApprovalStatus.None, and the current approvers stay as they
                    // are.
                    WorkItemService.RecordApproverHistory(purchase, approver, purchaseApprovalHistory, ApprovalStatus.None);

                    WorkflowServiceClient workflowService = new WorkflowServiceClient();

                    try
                    {
                        Fenvolia.cSupport.Workflow.Entities.ApproverType approverType;
                        // Customer or SupportRep, as in approve and decline.
                        if (approver is Customer)
                        {
                            approverType = Fenvolia.cSupport.Workflow.Entities.ApproverType.Customer;
                        }
                        else
                        {
                            approverType = Fenvolia.cSupport.Workflow.Entities.ApproverType.SupportRep;
                        }

                        Fenvolia.cSupport.Workflow.Entities.Approver entityApprover = new Fenvolia.cSupport.Workflow.Entities.Approver(approver.Identifier, approverType);
                        // The workflow receives the comment without changing approval progress
                        // from this side.
                        workflowService.Comment(purchase.CurrentApprovalWorkflowGuid, entityApprover, comment);
                    }
                    catch (Exception ex)
                    {
                        NameValueCollection exceptionParameters = new NameValueCollection();
                        exceptionParameters.Add(purchase.Title + " Identifier", purchase.Identifier.ToString());
                        exceptionParameters.Add(purchase.Title + " Number", purchase.Number);
                        FenvoliaException newEx = new FenvoliaException("Failed to submit 'Comment Only' action for " + purchase.Title.ToLower() + " approval.", exceptionParameters, ex);
                        throw newEx;
                    }

                    TransactionManager.ActiveTransaction.Commit();
                }
                catch (Exception ex)
                {
                    if (TransactionManager.InTransaction)
                    {
                        TransactionManager.ActiveTransaction.Rollback(ex);
                    }

                    throw;
                }
            }

            return;
        }

        /// <summary>
        /// Cancels the approval and sets the purchase to the approval cycle's canceled status.
        /// </summary>
        /// <param name="purchase">The purchase whose approval is cancelled.</param>
        /// <param name="approver">The approver that requested the cancel, or null in the case of a system initiated cancel.</param>
        /// <param name="comment">The cancellation comment.</param>
        public static void CancelApproval(Purchase purchase, IApprover approver, string comment)
        {
            // Passes true, so the purchase moves to the cycle's canceled status.
            CancelApproval(purchase, approver, comment, true);
        }

        /// <summary>
        /// Cancels the approval, optionally changing the purchase to the approval cycle's canceled status.
        /// </summary>
        /// <param name="purchase">The purchase whose approval is cancelled.</param>
        /// <param name="approver">The approver that requested the cancel, or null in the case of a system initiated cancel.</param>
        /// <param name="comment">The cancellation comment.</param>
        /// <param name="doStatusChange">Whether the purchase status is changed to the canceled status.</param>
        public static void CancelApproval(Purchase purchase, IApprover approver, string comment, bool doStatusChange)
        {
            //get the latest version to ensure the workflow is cancelable
            purchase.LoadSpan.Number.Load = true;
            // The cancel path reads status, workflow, cycle, comment and group data, so all of
            // them are marked for load before the pending test.
            purchase.LoadSpan.Status.Label.Load = true;
            purchase.LoadSpan.Status.Type.Load = true;
            purchase.LoadSpan.IsPendingApproval.Load = true;
            purchase.LoadSpan.ApprovalState.Load = true;
            purchase.LoadSpan.CurrentApprovalWorkflowGuid.Load = true;
            purchase.LoadSpan.IsCurrentApprovalCycleAdHoc.Load = true;
            purchase.LoadSpan.CurrentApprovalCycle.CanceledPurchaseStatus.Label.Load = true;
            purchase.LoadSpan.CurrentApprovalCycle.Name.Load = true;
            purchase.LoadSpan.CreatedDate.Load = true;
            purchase.LoadSpan.Comments.Load = true;
            //this is used to set the purchase group to the last of the indeterminate approvals.
            purchase.LoadSpan.CurrentWorkflowGroup.Load = true;
            
            // A purchase that is not pending approval returns with no change.
            if (purchase.IsPendingApproval)
            {
                #region prepare audit entries
                new Purchase();
                if (approver == null)
                {
                    // When approver is null the is-test is false, so a new SupportRepresentative
                    // stands in and the text below treats the cancel as a system action.
                    approver = (approver is SupportRepresentative) ? (IApprover)new SupportRepresentative(approver.Identifier) : new SupportRepresentative();
                }

                DateTime now = DateTime.Now;
                // A rep approver becomes the modifier and owner; any other approver yields a new
                // rep.
                SupportRepresentative rep = (approver is SupportRepresentative) ? new SupportRepresentative(approver.Identifier) : new SupportRepresentative();
                // The status changes only when doStatusChange is true and the current status
                // differs from the cycle's canceled status.
                bool isChangingStatus = (purchase.Status != purchase.CurrentApprovalCycle.CanceledPurchaseStatus) && doStatusChange;
                PurchaseAuditHistory purchaseAuditHistory = new PurchaseAuditHistory();
                SupportRepresentative originalRep = rep;
                if (isChangingStatus)
                {
                    if (doStatusChange)
                    {
                        //this entry only needs to be created in the status change.
                        //the audit should be done before the Cancel on the workflow has been called just so we can record the status before the change.
                        //it is called again later after the cancel has occurred.
                        Get(purchase.Identifier, new PurchaseLoadSpan(purchase.LoadSpan));
                        // The audit row records the status label from before the change, taken
                        // before the purchase's status is overwritten below.
                        purchaseAuditHistory.CreatedDate = now;
                        purchaseAuditHistory.PurchaseNumber = purchase.Number;
                        purchaseAuditHistory.Owner = rep;
                        purchaseAuditHistory.Entry = string.Format("- Changed Status <b>From:</b> {0} <b>To:</b> {1}.",
                            purchase.Status.Label, purchase.CurrentApprovalCycle.CanceledPurchaseStatus.Label);
                    }
                }

                PurchaseApprovalHistory purchaseApprovalHistory = new PurchaseApprovalHistory();
                purchaseApprovalHistory.CreatedDate = now;
                purchaseApprovalHistory.PurchaseNumber = purchase.Number;
                purchaseApprovalHistory.Owner = new SupportRepresentative(originalRep.Identifier);
                StringBuilder auditEntry = new StringBuilder();
                if (approver.IsNew)
                {
                    auditEntry.AppendFormat("- {0} approval process cancelled.{1}",
                        purchase.CurrentApprovalCycle.Name,
                        Environment.NewLine);
                }
                else
                {
                    auditEntry.AppendFormat("- {0} approval process cancelled by {1}.{2}",
                        purchase.CurrentApprovalCycle.Name,
                        approver.DisplayName,
                        Environment.NewLine);
                }
                if (isChangingStatus)
                {
                    if (doStatusChange)
                    {
                        // A status line is added when the status actually changes.
                        auditEntry.AppendFormat("- Status changed <b>To:</b> {0} due to cancellation.{1}",
                            purchase.CurrentApprovalCycle.CanceledPurchaseStatus.Label,
                            Environment.NewLine);
                    }
                }

                if (!string.IsNullOrEmpty(comment))
                {
                    // The comment follows "- Comments: " on its own line.
                    auditEntry.Append("- Comments: ");
                    auditEntry.AppendLine(comment);
                }
                purchaseApprovalHistory.Entry = auditEntry.ToString();
                
                #endregion prepare audit entries

                #region set the purchase to the appropriate state
                // The workflow Guid is copied before it is cleared, because the workflow cancel
                // below still needs it.
                Guid currentApprovalWorkflowGuid = purchase.CurrentApprovalWorkflowGuid;
                
                purchase.ModifiedDate = now;
                purchase.ModifiedBy = rep;
                //if status is to be changed due to the cancellation
                if (doStatusChange)
                {
                    // With doStatusChange true the status is set to the canceled status, even when
                    // it already equals it.
                    purchase.Status = purchase.CurrentApprovalCycle.CanceledPurchaseStatus;
                }

                // A copy of the current cycle's identifier is kept for the approver history, since
                // the current cycle is reset next.
                ApprovalCycle previousCycle = new ApprovalCycle(purchase.CurrentApprovalCycle.Identifier);

                // Clears the workflow Guid, current cycle and ad-hoc flag, and sets the approval
                // state to Cancel.
                purchase.CurrentApprovalWorkflowGuid = Guid.Empty;
                purchase.CurrentApprovalCycle = new ApprovalCycle();
                purchase.IsCurrentApprovalCycleAdHoc = false;
                purchase.ApprovalState = ApprovalRequestAction.Cancel;

                // If the resulting status type is Closed, the closing helper sets ClosedBy and
                // ClosedDate and may extend the audit with the comment.
                if (purchase.Status.Type == PurchaseStatusTypes.Closed)
                {
                    //handles the closing of the purchase by a system approval action cancellation
                    HandleSystemActionClosingPurchase(purchase, purchaseAuditHistory, approver, comment);
                }
                #endregion set the purchase to the appropriate state
                
                try
                {
                    TransactionManager.BeginTransaction();

                    using (PurchaseProvider provider = new PurchaseProvider())
                    {
                        // The reset purchase is written first; current cycles and approvers are
                        // then cleared inside the same transaction.
                        provider.Update(purchase);
                    }
                    ApprovalCycleService.ClearCurrentPurchaseApprovalCycles(purchase);
                    ApproverService.ClearCurrentApprovers(purchase);

                    // The audit row is saved only when it has text, which happens on a status
                    // change or a closing comment.
                    if (!string.IsNullOrEmpty(purchaseAuditHistory.Entry))
                    {
                        PurchaseAuditHistoryService.Save(purchaseAuditHistory);
                    }
                    PurchaseApprovalHistoryService.Save(purchaseApprovalHistory);
                    // History is recorded against the current workflow group and the previous
                    // cycle, because the purchase's own cycle is already cleared.
                    WorkItemService.RecordApproverHistory(purchase.CurrentWorkflowGroup, previousCycle, approver, purchaseApprovalHistory, ApprovalStatus.Canceled);

                    WorkflowServiceClient workflowService = new WorkflowServiceClient();

                    try
                    {
                        Fenvolia.cSupport.Workflow.Entities.Approver wfApprover = null;
                        if (!approver.IsNew)
                        {
                            Fenvolia.cSupport.Workflow.Entities.ApproverType approverType;
                            if (approver is Customer)
                            {
                                approverType = Fenvolia.cSupport.Workflow.Entities.ApproverType.Customer;
                            }
                            else
                            {
                                approverType = Fenvolia.cSupport.Workflow.Entities.ApproverType.SupportRep;
                            }

                            wfApprover = new Fenvolia.cSupport.Workflow.Entities.Approver(approver.Identifier, approverType);
                        }
                        else
                        {
                            wfApprover = null;
                        }

                        // Uses the Guid copied before the reset.
                        workflowService.Cancel(currentApprovalWorkflowGuid, wfApprover, comment);
                    }
                    catch (Exception ex)
                    {
                        NameValueCollection exceptionParameters = new NameValueCollection();
                        exceptionParameters.Add(purchase.Title + " Identifier", purchase.Identifier.ToString());
                        exceptionParameters.Add(purchase.Title + " Number", purchase.Number);
                        // Failure is wrapped with the purchase identifier and number, and the
                        // outer catch rolls back the purchase update.
                        FenvoliaException newEx = new FenvoliaException("Failed to cancel approval for " + purchase.Title.ToLower() + ".", exceptionParameters, ex);
                        throw newEx;
                    }

                    TransactionManager.ActiveTransaction.Commit();
                }
                catch (Exception ex)
                {
                    if (TransactionManager.InTransaction)
                    {
                        TransactionManager.ActiveTransaction.Rollback(ex);
                    }

                    throw;
                }
            }
        }

        /// <summary>
        /// If the user has some final control over the completion of the activity (ie, a 'Submit' or a 'Cancel' action),
        /// we indicate that information in the history entry.
        /// </summary>
        /// <param name="purchase">The purchase being closed.</param>
        /// <param name="audit">The audit entry to extend.</param>
        /// <param name="response">The workflow response carrying the comment.</param>
        internal static void HandleSystemActionClosingPurchase(Purchase purchase, PurchaseAuditHistory audit, Fenvolia.cSupport.Workflow.Entities.ApprovalResponse response)
        {
            // Both approver and overrider are new reps, so ClosedBy gets a new rep's identifier
            // and the comment comes from the workflow response.
            HandleSystemActionClosingPurchase(purchase, audit, new SupportRepresentative(), new SupportRepresentative(), response.Comment);
        }

        internal static void HandleSystemActionClosingPurchase(Purchase purchase, PurchaseAuditHistory audit, IApprover approver, string comment)
        {
            // A new rep as overrider means the approver decides the closing rep.
            HandleSystemActionClosingPurchase(purchase, audit, approver, new SupportRepresentative(), comment);
        }

        internal static void HandleSystemActionClosingPurchase(Purchase purchase, PurchaseAuditHistory audit, IApprover approver, IApprover overrider, string comment)
        {
            SupportRepresentative rep;
            //if there is an override it is the only action taken on the final step in the approval, thus closing it.
            if (!overrider.IsNew)
            {
                // A stored overrider decides the closing rep; a rep overrider gives its
                // identifier, anything else gives a new rep.
                rep = (overrider is SupportRepresentative) ? new SupportRepresentative(overrider.Identifier) : new SupportRepresentative();
            }
            else
            {
                rep = (approver is SupportRepresentative) ? new SupportRepresentative(approver.Identifier) : new SupportRepresentative();
            }

            // ClosedDate reuses ModifiedDate, so closing and modification share one timestamp.
            purchase.ClosedBy = new SupportRepresentative(rep.Identifier);
            purchase.ClosedDate = purchase.ModifiedDate;

            // Without a comment only ClosedBy and ClosedDate change, and the audit is left as it
            // was.
            if (!string.IsNullOrEmpty(comment))
            {
                if (string.IsNullOrEmpty(purchase.Comments))
                {
                    if (!string.IsNullOrEmpty(audit.Entry))
                    {
                        // An empty purchase comment gets "Set Comments", added as a new line when
                        // the audit already has text.
                        audit.Entry += string.Format("{0}- Set Comments <b>To:</b>", Environment.NewLine);
                    }
                    else
                    {
                        audit.Entry = "- Set Comments <b>To:</b>";
                    }

                    purchase.Comments = comment;
                }
                else
                {
                    if (!string.IsNullOrEmpty(audit.Entry))
                    {
                        // Existing comments get "Changed Comments" with the old text. For example,
                        // comments "a" and comment "b" give Comments "a<br />b".
                        audit.Entry += string.Format("{0}- Changed Comments <b>From:</b> {1} <b>To:</b>",
                            Environment.NewLine, purchase.Comments);
                    }
                    else
                    {
                        audit.Entry = string.Format("- Changed Comments <b>From:</b> {0} <b>To:</b>", purchase.Comments);
                    }

                    purchase.Comments = purchase.Comments + "<br />" + comment;
                }

                // Date, number and owner are set only on this comment path; the status-change path
                // sets them itself.
                audit.CreatedDate = DateTime.Now;
                audit.PurchaseNumber = purchase.Number;
                audit.Owner = new SupportRepresentative(rep.Identifier);
                // The full new comments text ends the audit line, so the example gives "...
                // <b>To:</b> a<br />b."
                audit.Entry += string.Format(" {0}.", purchase.Comments);
            }
        }

	    #endregion HelperFunctions

		#endregion
		
		#region Property-related helper functions
		
		/// <summary>
		/// Determines if a <see cref="Fenvolia.cSupport.Entities.Purchase"/>
		/// been spawned from another object.
		/// </summary>
		/// <param name="purchase">The <see cref="Fenvolia.cSupport.Entities.Purchase"/> that you would like to create.</param>
		/// <returns>
		/// If SourceIncident, SourceChange, SourceProblem or SourceAsset 
		/// is an Entity, this function returns true.
		/// </returns>
		public static bool IsSourcePurchase(Purchase purchase)
		{
			// Validates, then asks the provider whether the purchase has any source set.
			ValidateEntity(purchase, "purchase");
			bool result = false;

			using (PurchaseProvider provider = new PurchaseProvider())
			{
				result = provider.IsSourcePurchase(purchase);
			}

			return result;
		}

        /// <summary>
        /// Create an <see cref="Fenvolia.cSupport.Entities.Purchase"/> entity from the purchase template.
        /// Populates all fields of the purchase from the template,
        /// generates a unique purchase number based on current date/time, 
        /// and records the identifier from the purchase template.
        /// </summary>
        /// <param name="templateId">The identifier for the template from which to create the purchase.</param>
        /// <param name="user">The customer that will be recorded as the requestor/recipient if neither 
        /// is already set in the purchase template and the user is allowed to choose.</param>
        public static Purchase GetPurchaseFromTemplate(int templateId, Customer user, string eudUrl, DateTime dateTimeForUniqueNumber)
        {
            // Uses a new SupportRepresentative as the author.
            return GetPurchaseFromTemplate(templateId, user, eudUrl, dateTimeForUniqueNumber, new SupportRepresentative());
        }

        /// <summary>
        /// Create an <see cref="Fenvolia.cSupport.Entities.Purchase"/> entity from the purchase template.
        /// Populates all fields of the purchase from the template,
        /// generates a unique purchase number based on current date/time, 
        /// and records the identifier from the purchase template.
        /// </summary>
        /// <param name="templateId">The identifier for the template from which to create the purchase.</param>
        /// <param name="user">The customer that will be recorded as the requestor/recipient if neither 
        /// is already set in the purchase template and the user is allowed to choose.</param>
        public static Purchase GetPurchaseFromTemplate(int templateId, Customer user, string eudUrl, DateTime dateTimeForUniqueNumber, SupportRepresentative author)
        {
            Purchase purchase = new Purchase();
            // The template span loads labels and display names so the copied references arrive
            // with readable text.
            PurchaseTemplateLoadSpan loadSpan = new PurchaseTemplateLoadSpan(true);
            loadSpan.DefaultStatus.Label.Load = true;
            loadSpan.CostCenter.Name.Load = true;
            loadSpan.JobFunction.Name.Load = true;
            loadSpan.CustomerBillTo.DisplayName.Load = true;
            loadSpan.CustomerRecipient.DisplayName.Load = true;
            loadSpan.CustomerRequestedBy.DisplayName.Load = true;
            loadSpan.RepBillTo.DisplayName.Load = true;
            loadSpan.RepRecipient.DisplayName.Load = true;
            loadSpan.RepRequestedBy.DisplayName.Load = true;
            PurchaseTemplate template = new PurchaseTemplate();
            // A templateId of 0 or less leaves an empty template, so every template test below
            // falls through to the defaults and purchase.Template stays unset.
            if (templateId > 0)
            {
                template = PurchaseTemplateService.Get(templateId, loadSpan);
                purchase.Template = new PurchaseTemplate(template.Identifier);
                // The template's approval cycle is marked for load, for GetApprovalCycles and for
                // the Save checks.
                purchase.Template.LoadSpan.ApprovalCycle.Load = true;
            }

            // Cost center and job function come from the template as a pair, keyed on the
            // template's cost center.
            if (!template.CostCenter.IsNew)
            {
                purchase.CostCenter = new CostCenter(template.CostCenter.Identifier, template.CostCenter.LoadSpan);
                purchase.JobFunction = new JobFunction(template.JobFunction.Identifier, template.JobFunction.LoadSpan);
            }
            else if (user.Identifier > 0)
            {
                //get the user and pull out the cost center and job function to see if the user wants to use the cost center/job function in the template.

                CustomerLoadSpan customerLoadSpan = new CustomerLoadSpan(false);
                // The user's and company's cost centers and job functions are loaded with names.
                customerLoadSpan.CostCenter.Name.Load = true;
                customerLoadSpan.JobFunction.Name.Load = true;
                customerLoadSpan.Company.CostCenter.Name.Load = true;
                customerLoadSpan.Company.JobFunction.Name.Load = true;
                Customer currentUser = CustomerService.Get(user.Identifier, customerLoadSpan);
                if (!currentUser.CostCenter.IsNew)
                {
                    // The user's own cost center wins over the company's; the job function comes
                    // from the same source as the cost center.
                    purchase.CostCenter = new CostCenter(currentUser.CostCenter.Identifier, customerLoadSpan.CostCenter);
                    purchase.JobFunction = new JobFunction(currentUser.JobFunction.Identifier, customerLoadSpan.JobFunction);
                }
                //check the company associated with the user to see if there is a default cost center/job function set.
                else if (!currentUser.Company.CostCenter.IsNew)
                {
                    purchase.CostCenter = new CostCenter(currentUser.Company.CostCenter.Identifier, customerLoadSpan.CostCenter);
                    purchase.JobFunction = new JobFunction(currentUser.Company.JobFunction.Identifier, customerLoadSpan.JobFunction);
                }
            }

            // Requested-by customer and rep are copied as a pair when either one is set on the
            // template.
            if (!template.CustomerRequestedBy.IsNew || !template.RepRequestedBy.IsNew)
            {
                purchase.CustomerRequestedBy = new Customer(template.CustomerRequestedBy.Identifier, template.CustomerRequestedBy.LoadSpan);
                purchase.RepRequestedBy = new SupportRepresentative(template.RepRequestedBy.Identifier, template.RepRequestedBy.LoadSpan);
            }

            // Recipient customer and rep are copied the same way.
            if (!template.CustomerRecipient.IsNew || !template.RepRecipient.IsNew)
            {
                purchase.CustomerRecipient = new Customer(template.CustomerRecipient.Identifier, template.CustomerRecipient.LoadSpan);
                purchase.RepRecipient = new SupportRepresentative(template.RepRecipient.Identifier, template.RepRecipient.LoadSpan);
            }

            // Bill-to customer and rep are copied the same way.
            if (!template.CustomerBillTo.IsNew || !template.RepBillTo.IsNew)
            {
                purchase.CustomerBillTo = new Customer(template.CustomerBillTo.Identifier, template.CustomerBillTo.LoadSpan);
                purchase.RepBillTo = new SupportRepresentative(template.RepBillTo.Identifier, template.RepBillTo.LoadSpan);
            }

            purchase.Author = author;
            // ModifiedBy is a new rep, and ModifiedDate equals CreatedDate.
            purchase.ModifiedBy = new SupportRepresentative();
            purchase.CreatedDate = DateTime.Now;
            purchase.ModifiedDate = purchase.CreatedDate;

            // Mark this request as coming from the service catalog in order to refresh the user.
            purchase.FromServiceCatalog = true;

            EndUserDesktop eud = EndUserDesktopService.FindByURL(eudUrl);
            // A URL with no matching desktop falls back to allowing the requester to be the
            // submitter.
            bool isRequesterSubmitter = eud != null ? eud.Purchase.RequesterSubmitter : true;
            //no customers available
            if (template.CustomerRecipient.IsNew && template.RepRecipient.IsNew)
            {
                // With no recipient on the template, the user becomes the recipient.
                purchase.CustomerRecipient = new Customer(user.Identifier);
            }
            //no customers available
            if (template.CustomerRequestedBy.IsNew && template.RepRequestedBy.IsNew)
            {
                //if this is a the web ptrofile company and the user isn't allowed to change the requestor/submitter,
                //don't set the customer requestor to anything
                if (isRequesterSubmitter)
                {
                    // The user becomes requester only when the desktop permits it; otherwise
                    // requested-by stays unset.
                    purchase.CustomerRequestedBy = new Customer(user.Identifier);
                }
            }

            #region CustomNumber
            // The recipient's display name is marked for load before the custom number is built.
            purchase.LoadSpan.CustomerRecipient.DisplayName.Load = true;//required for custom number now
            // The config is read by identifier 1; a custom number is generated only when it is
            // both enabled and set to auto-generate.
            PurchaseCustomNumberConfig config = PurchaseCustomNumberConfigService.Get(1, new PurchaseCustomNumberConfigLoadSpan(true));
            if (config.Enable)
            {
                if (config.AutoGenerate)
                {
                    purchase.CustomNumber = PurchaseCustomNumberConfigService.GetPurchaseCustomNumber();
                }
            }
            #endregion CustomNumber

            // The purchase number comes from the supplied date and time, so the caller controls
            // the seed.
            purchase.Number = UniqueNumberGenerator.GetUniqueNumber(dateTimeForUniqueNumber);
            
            purchase.ShortDescription = template.ShortDescription;
            purchase.Comments = template.Comments;

            // The template's attachments are written to the database now, under the new number,
            // before the purchase itself is saved.
            if (!purchase.Template.IsNew)
            {
                //copy all attachments from the purchase template to the purchase in the database
                SavePurchaseAttachmentsFromPurchaseTemplate(template.Guid, purchase.Number);
            }

            // Status is chosen in this order: template default, then the desktop's default status
            // when it is greater than 0, then the system default. For example, with no template
            // default and a desktop default of 7, status 7 is used.
            if (!template.DefaultStatus.IsNew)
            {
                purchase.Status = new PurchaseStatus(template.DefaultStatus.Identifier, template.DefaultStatus.LoadSpan);
            }
            //at the most complex, check the url for an id for the product and ask for the default status for that product line, if set
            else if(eud != null && eud.Identifier > 0 && eud.Purchase.DefaultPurchaseStatus > 0)
            {
                purchase.Status = new PurchaseStatus(eud.Purchase.DefaultPurchaseStatus, template.DefaultStatus.LoadSpan);
            }
            else
            {
                purchase.Status = new PurchaseStatus(SysConfig.Purchasing.DefaultStatus.Identifier);
            }
            // The status and approval flags are marked for later reads by Save and the approval
            // code.
            purchase.LoadSpan.Status.Label.Load = true;
            purchase.LoadSpan.Status.Type.Load = true;
            purchase.LoadSpan.IsPendingApproval.Load = true;
            purchase.LoadSpan.ApprovalState.Load = true;

            // The customer companies are marked for load because Save's company defaults read them
            // for new purchases.
            purchase.LoadSpan.CustomerBillTo.Company.Load = true;
            purchase.LoadSpan.CustomerBillToCompany.Load = true;
            purchase.LoadSpan.CustomerRecipient.Company.Load = true;
            purchase.LoadSpan.CustomerRecipientCompany.Load = true;
            purchase.LoadSpan.CustomerRequestedBy.Company.Load = true;
            purchase.LoadSpan.CustomerRequestedByCompany.Load = true;
			
            return purchase;
        }

        /// <summary>
        /// Copies the template's attachments, found by template Guid, into new purchase attachments
        /// keyed by the purchase number.
        /// </summary>
        private static void SavePurchaseAttachmentsFromPurchaseTemplate(Guid guid, string purchaseNumber)
        {
            PurchaseAttachmentCollection purchaseAttachmentCol = new PurchaseAttachmentCollection();

            PurchaseTemplate purchaseTemplate = new PurchaseTemplate();//guid is the unique identifier for the purchasetemplate not the identifier passed in earlier
            // The template is matched by its Guid, not by an identifier.
            purchaseTemplate.Guid = guid;
            AttachmentCollection attachmentCol = new AttachmentCollection();
            attachmentCol = AttachmentService.GetAll(purchaseTemplate, true); //avoid service references in the domain objects
            Purchase tempPurchase = new Purchase();
            tempPurchase.Number = purchaseNumber;
            DateTime createdDate = DateTime.Now;
            
            // A null collection copies nothing.
            if (attachmentCol != null)
            {
                foreach (Attachment attachment in attachmentCol)
                {
                    PurchaseAttachment purchaseAttach = new PurchaseAttachment();
                    purchaseAttach.FileName = attachment.Name;
                    purchaseAttach.FileSize = attachment.Size;
                    purchaseAttach.FileType = attachment.Type;
                    purchaseAttach.FileData = attachment.Data;
                    // Every copy receives the same creation time, taken once before the loop.
                    purchaseAttach.CreatedDate = createdDate;
                    purchaseAttach.Number = purchaseNumber;

                    // Each attachment is saved on its own through PurchaseAttachmentService;
                    // nothing here opens a transaction.
                    PurchaseAttachmentService.Save(purchaseAttach); 
                }
            }
        }
		#endregion
	}
}
