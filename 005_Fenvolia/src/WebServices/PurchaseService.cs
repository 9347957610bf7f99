/*
 * Exposes purchase operations as ASMX web methods for the EndUserDesktop client. Each method
 * translates between web-service entity types and domain entities and hands persistence and
 * queries to the domain service classes. Most methods follow one pattern: build a load span that
 * flags the properties to fetch, call a service, then explicitly cast each domain entity into its
 * web counterpart. SavePurchase fills a new purchase from an optional template, the calling
 * customer, the EndUserDesktop settings and system defaults, then saves it with line items, a
 * notification and audit entries in one transaction. The class keeps no state of its own beyond
 * one audit format string.
 */
using System;
using System.Web;
using System.Web.Services;
using System.Web.Services.Protocols;
using Fenvolia.cSupport.WebServices;
using Fenvolia.cSupport.WebServices.Entities;
using Fenvolia.cSupport.WebServices.Entities.Collections;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.Data;
using Fenvolia.Data.Access;
using Fenvolia.cSupport.DomainObjects;
using System.Collections.Generic;
using Fenvolia.cSupport.Data;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;
using Company = Fenvolia.cSupport.Entities.Company;
using CostCenter = Fenvolia.cSupport.Entities.CostCenter;
using JobFunction = Fenvolia.cSupport.Entities.JobFunction;
using PurchaseStatus = Fenvolia.cSupport.Entities.PurchaseStatus;
using Asset = Fenvolia.cSupport.Entities.Asset;
using EntityTypes = Fenvolia.cSupport.Entities.EntityTypes;
using Product = Fenvolia.cSupport.Entities.Product;

namespace Fenvolia.WebServices
{
    /// <summary>
    /// Purchase related functionality for the End User Desktop. 
    /// </summary>
    [WebServiceAttribute(Namespace = "http://webservices.fenvolia.com/")]
    public class PurchaseService : WebService
    {

        /// <summary>
        /// Format string for the audit entry SavePurchase writes once per line item. The {0}
        /// placeholder receives the product name, and the trailing br tag separates successive
        /// entries when they are rendered as HTML. For a product named Monitor the entry reads "-
        /// Added to Line Items: Monitor.&lt;br&gt;".
        /// </summary>
        private const string PURCHASE_AUDIT_PRODUCT_ADDED = "- Added to Line Items: {0}.<br>";


        #region Purchase Methods

        #region GetPurchase

        /// <summary>
        /// Returns a purchase object from the specified id and number.
        /// </summary>
        /// <returns>Returns a purchase object from the specified id and number. </returns>
        [WebMethod(Description="Returns a purchase object from the specified id and number.")]
        public Fenvolia.cSupport.WebServices.Entities.Purchase GetPurchase(int id, string purchaseNumber)
        {
            // Uses the shared span from GetPurchaseLoadSpan, so this method returns the same set
            // of fields as GetPurchasesRequiringCustomerApproval.
            PurchaseLoadSpan loadSpan = GetPurchaseLoadSpan();
            Fenvolia.cSupport.Entities.Purchase item = Fenvolia.cSupport.Services.PurchaseService.Get(id, loadSpan);
            // The number acts as a second key: the caller must supply both the identifier and its
            // matching number. The check is string equality, so it is ordinal and case-sensitive,
            // and a number differing only in case does not match.
            if (item.Number == purchaseNumber)
            {
                // The explicit cast converts the domain purchase into the web-service entity that
                // is serialized back to the caller.
                return (Fenvolia.cSupport.WebServices.Entities.Purchase)item;
            }
            else
            {
                // On a mismatched number the response carries null rather than a fault.
                return null;
            }
        }

        #endregion


        #region SavePurchase

        /// <summary>
        /// Save a purchase
        /// </summary>
        [WebMethod(Description = "Save a purchase")]
        public int SavePurchase(string number, string purchaseAltNumber, int customerId, string shortDescription, string comments,
                                        string eudUrl, int assetId, int[] purchaseProductIds, int templateId, int multiCompanyId)
        {
            // The new purchase is built up field by field below and only reaches storage at the
            // Save call inside the transaction. Everything before that point sets values and load
            // flags only.
            Fenvolia.cSupport.Entities.Purchase purchase = new Fenvolia.cSupport.Entities.Purchase();

            #region Populate Template Stuff (Defaults) and create if applicable

            // Besides what the constructor argument selects, these lines flag the names of the
            // default status, cost center, job function and every customer, company and rep party.
            // Several of these nested spans are later handed on to the purchase's own references.
            PurchaseTemplateLoadSpan templateLoadSpan = new PurchaseTemplateLoadSpan(true);
            templateLoadSpan.DefaultStatus.Label.Load = true;
            templateLoadSpan.CostCenter.Name.Load = true;
            templateLoadSpan.JobFunction.Name.Load = true;
            templateLoadSpan.CustomerBillTo.DisplayName.Load = true;
            templateLoadSpan.CustomerRecipient.DisplayName.Load = true;
            templateLoadSpan.CustomerRequestedBy.DisplayName.Load = true;
            templateLoadSpan.CustomerBillToCompany.Name.Load = true;
            templateLoadSpan.CustomerRecipientCompany.Name.Load = true;
            templateLoadSpan.CustomerRequestedByCompany.Name.Load = true;
            templateLoadSpan.RepBillTo.DisplayName.Load = true;
            templateLoadSpan.RepRecipient.DisplayName.Load = true;
            templateLoadSpan.RepRequestedBy.DisplayName.Load = true;

            PurchaseTemplate template = new PurchaseTemplate();
             // A positive templateId loads the template with the span, and the purchase references
             // it by identifier only, with ApprovalCycle flagged. Otherwise template stays a
             // freshly constructed PurchaseTemplate, the purchase gets an empty one, and every
             // IsNew check below reads that fresh object.
             if(templateId > 0) {
                 template = PurchaseTemplateService.Get(templateId, templateLoadSpan);
                 purchase.Template = new PurchaseTemplate(template.Identifier);
                 purchase.Template.LoadSpan.ApprovalCycle.Load = true;
             }

            else
             {
                 purchase.Template = new PurchaseTemplate();
             }

            // Each party (requested-by, recipient, bill-to) is copied from the template when
            // either its customer or its rep is set there. The customer and rep are always copied
            // as a pair, reusing the template's load spans.
            if (!template.CustomerRequestedBy.IsNew || !template.RepRequestedBy.IsNew)
            {
                purchase.CustomerRequestedBy = new Fenvolia.cSupport.Entities.Customer(template.CustomerRequestedBy.Identifier, template.CustomerRequestedBy.LoadSpan);
                // The company is copied only alongside a real customer, so a template naming just
                // a rep leaves the requested-by company untouched.
                if (!purchase.CustomerRequestedBy.IsNew)
                {
                    purchase.CustomerRequestedByCompany = new Company(template.CustomerRequestedByCompany.Identifier, template.CustomerRequestedByCompany.LoadSpan);
                }
                purchase.RepRequestedBy = new Fenvolia.cSupport.Entities.SupportRepresentative(template.RepRequestedBy.Identifier, template.RepRequestedBy.LoadSpan);
            }
            // Same rule as requested-by, applied to the recipient customer, company and rep.
            if (!template.CustomerRecipient.IsNew || !template.RepRecipient.IsNew)
            {
                purchase.CustomerRecipient = new Fenvolia.cSupport.Entities.Customer(template.CustomerRecipient.Identifier, template.CustomerRecipient.LoadSpan);
                if (!purchase.CustomerRecipient.IsNew)
                {
                    purchase.CustomerRecipientCompany = new Company(template.CustomerRecipientCompany.Identifier, template.CustomerRecipientCompany.LoadSpan);
                }
                purchase.RepRecipient = new Fenvolia.cSupport.Entities.SupportRepresentative(template.RepRecipient.Identifier, template.RepRecipient.LoadSpan);
            }
            // Same rule again for the bill-to customer, company and rep.
            if (!template.CustomerBillTo.IsNew || !template.RepBillTo.IsNew)
            {
                purchase.CustomerBillTo = new Fenvolia.cSupport.Entities.Customer(template.CustomerBillTo.Identifier, template.CustomerBillTo.LoadSpan);
                if (!purchase.CustomerBillTo.IsNew)
                {
                    purchase.CustomerBillToCompany = new Company(template.CustomerBillToCompany.Identifier, template.CustomerBillToCompany.LoadSpan);
                }
                purchase.RepBillTo = new Fenvolia.cSupport.Entities.SupportRepresentative(template.RepBillTo.Identifier, template.RepBillTo.LoadSpan);
            }
            #endregion


            // Author and modifier are empty SupportRepresentative objects. The modified date is
            // copied from the created date instead of a second clock read, so the two are
            // identical.
            purchase.Author = new Fenvolia.cSupport.Entities.SupportRepresentative();
            purchase.ModifiedBy = new Fenvolia.cSupport.Entities.SupportRepresentative();
            purchase.CreatedDate = DateTime.Now;
            purchase.ModifiedDate = purchase.CreatedDate;

            // Find the EUD by its URL
            EndUserDesktop eud = EndUserDesktopService.FindByURL(eudUrl);

            #region Variable Defaults Go here!
            
            // this is when the purchase is being submitted and the contact person is sthe current user
            if (template.CustomerRecipient.IsNew && template.RepRecipient.IsNew)
            {
                // With no recipient from the template, the calling customer becomes the recipient.
                // The company is multiCompanyId when that is positive; otherwise it keeps the
                // identifier purchase.CustomerRecipientCompany already reports. For example,
                // multiCompanyId 12 sets company 12, while 0 falls back to that existing value.
                purchase.CustomerRecipient = new Fenvolia.cSupport.Entities.Customer(customerId);
                purchase.LoadSpan.CustomerRecipientCompany.Load = true;
                purchase.CustomerRecipientCompany = new Company(multiCompanyId > 0 ? multiCompanyId : purchase.CustomerRecipientCompany.Identifier);
            }

            // Requested-by falls back to the caller only when the template sets neither
            // requested-by party and the EndUserDesktop found by URL has RequesterSubmitter on.
            // Otherwise the purchase keeps whatever requested-by the template step gave it.
            if (template.CustomerRequestedBy.IsNew && template.RepRequestedBy.IsNew && eud.Purchase.RequesterSubmitter) // this is when the purchase is being submitted and the contact person is
            {
                purchase.CustomerRequestedBy = new Fenvolia.cSupport.Entities.Customer(customerId);
                purchase.LoadSpan.CustomerRequestedByCompany.Load = true;
                // and the requester is the current user
                purchase.CustomerRequestedByCompany = new Company(multiCompanyId > 0 ? multiCompanyId : purchase.CustomerRequestedByCompany.Identifier);
            }

            // Cost center and job function always travel together and come from the first source
            // that has a cost center: the template, then the calling customer, then the recipient
            // company. If none has one, both stay unset. The job function comes from the same
            // source even though only the cost center is tested.
            if (!template.CostCenter.IsNew)
            {
                purchase.CostCenter = new CostCenter(template.CostCenter.Identifier, template.CostCenter.LoadSpan);
                purchase.JobFunction = new JobFunction(template.JobFunction.Identifier, template.JobFunction.LoadSpan);
            }
            else
            {
                CustomerLoadSpan customerLoadSpan = new CustomerLoadSpan(false);
                customerLoadSpan.CostCenter.Name.Load = true;
                customerLoadSpan.JobFunction.Name.Load = true;
                // The caller is fetched only in this branch, with a span that flags just the cost
                // center and job function names.
                Fenvolia.cSupport.Entities.Customer customer = CustomerService.Get(customerId, customerLoadSpan);
                // These flags are set before the else-if below reads the recipient company's cost
                // center and job function.
                purchase.LoadSpan.CustomerRecipientCompany.CostCenter.Name.Load = true;
                purchase.LoadSpan.CustomerRecipientCompany.JobFunction.Name.Load = true;
                if (!customer.CostCenter.IsNew)
                {
                    // Both references reuse customerLoadSpan's nested spans, so only their names
                    // are flagged for loading.
                    purchase.CostCenter = new CostCenter(customer.CostCenter.Identifier, customerLoadSpan.CostCenter);
                    purchase.JobFunction = new JobFunction(customer.JobFunction.Identifier, customerLoadSpan.JobFunction);
                }
                else if(!purchase.CustomerRecipientCompany.CostCenter.IsNew)
                {
                    // Falls back to the recipient company, which was set either from the template
                    // or from the caller and multiCompanyId above.
                    purchase.CostCenter = new CostCenter(purchase.CustomerRecipientCompany.CostCenter.Identifier, customerLoadSpan.CostCenter);
                    purchase.JobFunction = new JobFunction(purchase.CustomerRecipientCompany.JobFunction.Identifier, customerLoadSpan.JobFunction);
                }
            }

            // needed for submitting purchase from EUD
            purchase.LoadSpan.CustomerRecipient.DisplayName.Load = true;
            purchase.LoadSpan.CustomerRequestedBy.DisplayName.Load = true;
            purchase.LoadSpan.CustomerRecipientCompany.DisplayName.Load = true;
            purchase.LoadSpan.CustomerRequestedByCompany.DisplayName.Load = true;
            purchase.LoadSpan.CustomerRecipient.Company.DisplayName.Load = true;
            purchase.LoadSpan.CustomerRequestedBy.Company.DisplayName.Load = true;

            // The caller's alternative number is the default. When the custom number configuration
            // with identifier 1 is both enabled and set to auto-generate, the generated number
            // replaces it and purchaseAltNumber is discarded.
            purchase.CustomNumber = purchaseAltNumber;
                PurchaseCustomNumberConfig purchaseCustomNumberConfig = PurchaseCustomNumberConfigService.Get(1, new PurchaseCustomNumberConfigLoadSpan(true));
                if (purchaseCustomNumberConfig.Enable && purchaseCustomNumberConfig.AutoGenerate)
                {
                    purchase.CustomNumber = PurchaseCustomNumberConfigService.GetPurchaseCustomNumber();
                }
            // Number is taken as given. It is copied into the notification and every audit entry,
            // which are keyed by number rather than identifier.
            purchase.Number = number;
            purchase.ShortDescription = shortDescription;
            // Normalizes line breaks for HTML display. First a newline followed by one space loses
            // that space, then each newline becomes a br tag plus CRLF. For example, "a\n b"
            // becomes "a\nb" and then "a<br />\r\nb", while "\n  b" keeps one of its two spaces.
            purchase.Comments = comments.Replace("\n ", "\n").Replace("\n", "<br />\r\n");
            
            

            // Status priority: the template's default status first. Next, an EndUserDesktop with a
            // positive identifier and a positive DefaultPurchaseStatus supplies that status. Last
            // comes the system-wide purchasing default. For example, a template without a status
            // and an EndUserDesktop with DefaultPurchaseStatus 4 gives status 4.
            if (!template.DefaultStatus.IsNew)
            {
                purchase.Status = new PurchaseStatus(template.DefaultStatus.Identifier, template.DefaultStatus.LoadSpan);
            }
            else if (eud != null && eud.Identifier > 0 && eud.Purchase.DefaultPurchaseStatus > 0)
            {
                // is eud
                purchase.Status = new PurchaseStatus(eud.Purchase.DefaultPurchaseStatus, template.DefaultStatus.LoadSpan);
            }
            else
            {
                // The last resort takes only the identifier of the purchasing default status held
                // in SysConfig.
                purchase.Status = new PurchaseStatus(SysConfig.Purchasing.DefaultStatus.Identifier);
            }
            // These flags are set after the status is chosen, so they apply whichever branch
            // created it.
            purchase.LoadSpan.Status.Label.Load = true;
            purchase.LoadSpan.Status.Type.Load = true;
            purchase.LoadSpan.IsPendingApproval.Load = true;
            purchase.LoadSpan.ApprovalState.Load = true;
            // A positive assetId links exactly one asset, flagged to load just its name; zero or a
            // negative value links none.
            if (assetId > 0)
            {
                AssetLoadSpan assetLoadSpan = new AssetLoadSpan(false);
                assetLoadSpan.Name.Load = true;
                purchase.Assets.Add(new Asset(assetId, assetLoadSpan));
            }
            #endregion

            #region Purchase Saving
            // Everything from the purchase save to the last audit entry shares one transaction. A
            // failure at any step rolls back the purchase, its line-item update, the notification
            // and the audit rows together.
            try
            {
                TransactionManager.BeginTransaction();
                // Save must come first: purchase.Identifier is read after this call for the line
                // items, the notification and the return value.
                Fenvolia.cSupport.Services.PurchaseService.Save(purchase);

                // Ties the given purchase products to the newly saved purchase; an empty array
                // skips the call.
                if (purchaseProductIds.Length > 0)
                {
                    PurchaseProductCollectionService.UpdatePreInsert(purchase, purchaseProductIds);
                }
                
                // Records a Created notification dated with the purchase's created time. It
                // carries the purchase number and an empty author and initiating rep.
                PurchaseNotification notification = new PurchaseNotification();
                notification.PurchaseEvent = PurchaseNotificationEvent.Created;
                notification.Author = new Fenvolia.cSupport.Entities.SupportRepresentative();
                notification.DateCreated = purchase.CreatedDate;
                // The notification references the purchase through a new object that carries only
                // its identifier.
                notification.Purchase = new Fenvolia.cSupport.Entities.Purchase(purchase.Identifier);
                notification.PurchaseNumber = purchase.Number;
                notification.InitiatingSupportRep = new Fenvolia.cSupport.Entities.SupportRepresentative();
                PurchaseNotificationService.Save(notification);

                // One general audit entry marks the creation, followed by one entry per line item.
                // All entries carry the same purchase number and timestamp.
                Fenvolia.cSupport.Entities.PurchaseAuditHistory audHistory = new Fenvolia.cSupport.Entities.PurchaseAuditHistory();
                audHistory.PurchaseNumber = purchase.Number;
                audHistory.CreatedDate = purchase.CreatedDate;
                audHistory.Entry = "- New purchase request created <b>From:</b> End User Desktop.";
                PurchaseAuditHistoryService.Save(audHistory);

                // Add an audit history for each product added.
                foreach (int purchaseProductId in purchaseProductIds)
                {
                    // Each product is reloaded by identifier with only its vendor product's
                    // product name flagged, which feeds the audit format string.
                    PurchaseProductLoadSpan purchaseProductLoadSpan = new PurchaseProductLoadSpan();
                    purchaseProductLoadSpan.VendorProduct.Product.Name.Load = true;
                    Fenvolia.cSupport.Entities.PurchaseProduct purchaseProduct = PurchaseProductService.Get(purchaseProductId, purchaseProductLoadSpan);

                    Fenvolia.cSupport.Entities.PurchaseAuditHistory audhistoryProduct = new Fenvolia.cSupport.Entities.PurchaseAuditHistory();
                    audhistoryProduct.PurchaseNumber = purchase.Number;
                    audhistoryProduct.CreatedDate = purchase.CreatedDate;
                    audhistoryProduct.Entry = String.Format(PURCHASE_AUDIT_PRODUCT_ADDED, purchaseProduct.VendorProduct.Product.Name);
                    PurchaseAuditHistoryService.Save(audhistoryProduct);
                }

                // Commit runs only after every save above has succeeded.
                TransactionManager.ActiveTransaction.Commit();
            }
            catch (Exception ex)
            {
                // The InTransaction check skips Rollback when there is no active transaction, for
                // instance if BeginTransaction itself failed. The bare throw rethrows the original
                // exception with its stack trace, so the web method reports it as a SOAP fault.
                if (TransactionManager.InTransaction)
                {
                    TransactionManager.ActiveTransaction.Rollback(ex);
                }
                throw;
            }
            #endregion

            // Returns the identifier assigned by the save, which addresses the new purchase in the
            // other methods.
            return purchase.Identifier;
        }

        #endregion

        #region ApprovalRequestAction

        /// <summary>
        /// Submits an approval action for the specified approver and purchase.
        /// </summary>
        /// <param name="purchaseIdentifier">Identifier for the purchase on which to submit approval action.</param>
        /// <param name="customerIdentifier">Identifier for the approving customer.</param>
        /// <param name="action">The approval action being submitted.</param>
        /// <param name="comment">A comment associated with the purchase (if any).</param>
        [WebMethod(Description = "Submits an approval action for the specified approver and purchase.")]
        public void SubmitApprovalAction(int purchaseIdentifier, int customerIdentifier,
            Fenvolia.cSupport.WebServices.Entities.ApprovalRequestAction action, string comment)
        {
            // Create purchase object.
            Fenvolia.cSupport.Entities.Purchase purchase = new Fenvolia.cSupport.Entities.Purchase(purchaseIdentifier);
            // The purchase is referenced by identifier and flagged for its number, status, closed
            // date, approval state, current workflow and approval cycle. The approval service
            // calls receive it with these flags set.
            purchase.LoadSpan.Number.Load = true;
            purchase.LoadSpan.Status.Label.Load = true;
            purchase.LoadSpan.Status.Type.Load = true;
            purchase.LoadSpan.ClosedDate.Load = true;
            purchase.LoadSpan.IsPendingApproval.Load = true;
            purchase.LoadSpan.ApprovalState.Load = true;
            purchase.LoadSpan.CurrentApprovalWorkflowGuid.Load = true;
            purchase.LoadSpan.CurrentApprovalCycle.Name.Load = true;
            purchase.LoadSpan.CurrentApprovalCycle.CanceledStatus.Label.Load = true;
            purchase.LoadSpan.CurrentWorkflowGroup.Load = true;
           
            // Create customer object.
            Fenvolia.cSupport.Entities.Customer customer = new Fenvolia.cSupport.Entities.Customer(customerIdentifier);
            // Only the approver's display name is flagged.
            customer.LoadSpan.DisplayName.Load = true;

            // Submit appropriate approval action.
            switch (action)
            {
                // Approve and decline pass null as their third argument; comment and cancel take
                // only the purchase, customer and comment.
                case Fenvolia.cSupport.WebServices.Entities.ApprovalRequestAction.Approve:
                    Fenvolia.cSupport.Services.PurchaseService.ApproveApproval(purchase, customer, null, comment);
                    break;
                case Fenvolia.cSupport.WebServices.Entities.ApprovalRequestAction.Decline:
                    Fenvolia.cSupport.Services.PurchaseService.DeclineApproval(purchase, customer, null, comment);
                    break;
                case Fenvolia.cSupport.WebServices.Entities.ApprovalRequestAction.Comment:
                    Fenvolia.cSupport.Services.PurchaseService.CommentOnApproval(purchase, customer, comment);
                    break;
                case Fenvolia.cSupport.WebServices.Entities.ApprovalRequestAction.Cancel:
                    Fenvolia.cSupport.Services.PurchaseService.CancelApproval(purchase, customer, comment);
                    break;
                // Any other action value returns without doing anything, so an unrecognized value
                // is ignored rather than reported.
                default:
                    return;
            }
        }

        #endregion


        #region GetPurchasesRequiringCustomerApproval

        /// <summary>
        /// Retrieves a collection of purchases requiring a customers approval
        /// </summary>
        /// <param name="customerId">The identifier of the customer to return a collection of purchases for.</param>
        /// <returns>Collection of purchases requiring a customers approval</returns>
        [WebMethod(Description = "Retrieves a collection of purchases requiring a customers approval")]
        public Fenvolia.cSupport.WebServices.Entities.Collections.PurchaseCollection GetPurchasesRequiringCustomerApproval(int customerId)
        {
            // A customer id of zero or less returns an empty collection without querying.
            if (customerId <= 0)
            {
                return new Fenvolia.cSupport.WebServices.Entities.Collections.PurchaseCollection();
            }

            // Shares the span with GetPurchase, so both methods expose the same fields.
            PurchaseLoadSpan loadSpan = this.GetPurchaseLoadSpan();
            Fenvolia.cSupport.WebServices.Entities.Collections.PurchaseCollection webPurchases = new Fenvolia.cSupport.WebServices.Entities.Collections.PurchaseCollection();
            Fenvolia.cSupport.Entities.Collections.PurchaseCollection purchases = PurchaseCollectionService.GetPurchasesRequiringCustomerApproval(loadSpan, customerId);
            // Each domain purchase is explicitly cast to the web-service type, keeping the order
            // the service returned.
            foreach (Fenvolia.cSupport.Entities.Purchase p in purchases)
            {
                webPurchases.Add((Fenvolia.cSupport.WebServices.Entities.Purchase)p);
            }
            return webPurchases;
        }

        #endregion


        #region IsCurrentCustomerApprover

        /// <summary>
        /// Returns true if the specified customer is a current approver for the specifed purchase.
        /// </summary>
        /// <param name="purchaseIdentifier">The identifier of the purchase being validated.</param>
        /// <param name="customerIdentifier">The identifier of the customer being validated.</param>
        /// <returns>True if the specified customer is a current approver for the specified purchase.</returns>
        [WebMethod(Description = "Returns true if the specified customer is a current approver for the specifed purchase.")]
        public bool IsCurrentCustomerApprover(int purchaseIdentifier, int customerIdentifier)
        {
            // Both entities are built from identifiers only, and nothing about them is loaded
            // here.
            Fenvolia.cSupport.Entities.Purchase purchase = new Fenvolia.cSupport.Entities.Purchase(purchaseIdentifier);
            Fenvolia.cSupport.Entities.Customer customer = new Fenvolia.cSupport.Entities.Customer(customerIdentifier);
            // Approvers are fetched with a span constructed with false. Membership is decided by
            // the collection's Contains against the newly built customer object.
            Fenvolia.cSupport.Entities.Collections.CustomerCollection customers = CustomerCollectionService.GetCurrentApprovers(purchase, new CustomerLoadSpan(false));
            return customers.Contains(customer);
        }

        #endregion


        #region GetApprovalHistory

        /// <summary>
        /// Gets approval history for an existing purchase.
        /// </summary>
        /// <param name="purchaseNumber">The number of the purchase to return approval history for.</param>
        /// <returns>A collection of purchase approval history.</returns>
        [WebMethod(Description = "Gets approval history for an existing purchase.")]
        public Fenvolia.cSupport.WebServices.Entities.Collections.PurchaseApprovalHistoryCollection GetApprovalHistory(string purchaseNumber)
        {
            // Only CreatedDate and Entry are flagged on the history rows, so no other history
            // field is requested.
            Fenvolia.cSupport.WebServices.Entities.Collections.PurchaseApprovalHistoryCollection webHistory = new Fenvolia.cSupport.WebServices.Entities.Collections.PurchaseApprovalHistoryCollection();
            PurchaseApprovalHistoryLoadSpan loadSpan = new PurchaseApprovalHistoryLoadSpan(false);
            loadSpan.CreatedDate.Load = true;
            loadSpan.Entry.Load = true;

            // History is matched by purchase number rather than identifier.
            Fenvolia.cSupport.Entities.Collections.PurchaseApprovalHistoryCollection history =
                PurchaseApprovalHistoryCollectionService.Get(loadSpan, purchaseNumber);
            foreach (Fenvolia.cSupport.Entities.PurchaseApprovalHistory p in history)
            {
                webHistory.Add((Fenvolia.cSupport.WebServices.Entities.PurchaseApprovalHistory)p);
            }
            return webHistory;
        }

        #endregion


        #region  GetAuditHistory

        /// <summary>
        /// Gets Audit history for an existing purchase.
        /// </summary>
        /// <param name="purchaseNumber">The number of the purchase to return audit history for.</param>
        /// <returns>A collection of purchase audit history.</returns>
        [WebMethod(Description = "Gets Audit history for an existing purchase.")]
        public Fenvolia.cSupport.WebServices.Entities.Collections.PurchaseAuditHistoryCollection GetAuditHistory(string purchaseNumber)
        {
            // Same pattern as GetApprovalHistory for audit rows, such as the creation and
            // line-item entries SavePurchase writes under the purchase number.
            Fenvolia.cSupport.WebServices.Entities.Collections.PurchaseAuditHistoryCollection webHistory = new Fenvolia.cSupport.WebServices.Entities.Collections.PurchaseAuditHistoryCollection();
            PurchaseAuditHistoryLoadSpan loadSpan = new PurchaseAuditHistoryLoadSpan(false);
            loadSpan.CreatedDate.Load = true;
            loadSpan.Entry.Load = true;
            
            Fenvolia.cSupport.Entities.Collections.PurchaseAuditHistoryCollection history =
                PurchaseAuditHistoryCollectionService.Get(loadSpan,  purchaseNumber);
            // Each row is cast individually into the web-service collection that is serialized
            // back.
            foreach (Fenvolia.cSupport.Entities.PurchaseAuditHistory p in history)
            {
                webHistory.Add((Fenvolia.cSupport.WebServices.Entities.PurchaseAuditHistory)p);
            }
            return webHistory;
        }

        #endregion

        #region  GetCorrespondenceHistory

        /// <summary>
        /// Gets Correspondence history for an existing purchase.
        /// </summary>
        /// <param name="purchaseNumber">The number of the purchase to return correspondence history for.</param>
        /// <returns>A collection of purchase correspondence history.</returns>
        [WebMethod(Description = "Gets Correspondence history for an existing purchase.")]
        public Fenvolia.cSupport.WebServices.Entities.Collections.PurchaseCorrespondenceHistoryCollection GetCorrespondenceHistory(string purchaseNumber)
        {
            // Same pattern for correspondence history: only CreatedDate and Entry, matched by
            // purchase number.
            Fenvolia.cSupport.WebServices.Entities.Collections.PurchaseCorrespondenceHistoryCollection webHistory = new Fenvolia.cSupport.WebServices.Entities.Collections.PurchaseCorrespondenceHistoryCollection();
            PurchaseCorrespondenceHistoryLoadSpan loadSpan = new PurchaseCorrespondenceHistoryLoadSpan(false);
            loadSpan.CreatedDate.Load = true;
            loadSpan.Entry.Load = true;

            Fenvolia.cSupport.Entities.Collections.PurchaseCorrespondenceHistoryCollection history =
                PurchaseCorrespondenceHistoryCollectionService.Get(loadSpan, purchaseNumber);
            foreach (Fenvolia.cSupport.Entities.PurchaseCorrespondenceHistory p in history)
            {
                webHistory.Add((Fenvolia.cSupport.WebServices.Entities.PurchaseCorrespondenceHistory)p);
            }
            return webHistory;
        }

        #endregion

        #region GetCustomerWorkHistory

        /// <summary>
        /// Gets CustomerWork history for an existing purchase.
        /// </summary>
        /// <param name="purchaseNumber">The number of the purchase to return customer work history for.</param>
        /// <returns>A collection of purchase customer work history.</returns>
        [WebMethod(Description = "Gets CustomerWork history for an existing purchase.")]
        public Fenvolia.cSupport.WebServices.Entities.Collections.PurchaseCustomerWorkHistoryCollection GetCustomerWorkHistory(string purchaseNumber)
        {
            // Same pattern for customer work history: only CreatedDate and Entry, matched by
            // purchase number.
            Fenvolia.cSupport.WebServices.Entities.Collections.PurchaseCustomerWorkHistoryCollection webHistory = new Fenvolia.cSupport.WebServices.Entities.Collections.PurchaseCustomerWorkHistoryCollection();
            PurchaseCustomerWorkHistoryLoadSpan loadSpan = new PurchaseCustomerWorkHistoryLoadSpan(false);
            loadSpan.CreatedDate.Load = true;
            loadSpan.Entry.Load = true;

            Fenvolia.cSupport.Entities.Collections.PurchaseCustomerWorkHistoryCollection history =
                PurchaseCustomerWorkHistoryCollectionService.Get(loadSpan, purchaseNumber);
            foreach (Fenvolia.cSupport.Entities.PurchaseCustomerWorkHistory p in history)
            {
                webHistory.Add((Fenvolia.cSupport.WebServices.Entities.PurchaseCustomerWorkHistory)p);
            }
            return webHistory;
        }

        #endregion

        #region GetPurchasesForEud

        /// <summary>
        /// Retrieves a collection of purchases.
        /// </summary>
        /// <param name="eudIdentifier">Identifier of the EUD from which this web service is being called.</param>
        /// <param name="query">An object of search criteria, EntityQuery, to search by.</param>
        /// <returns>Collection of purchases.</returns>
        [WebMethod(Description = "Retrieves a collection of purchases.")]
        public Fenvolia.cSupport.WebServices.Entities.Collections.PurchaseCollection GetPurchasesForEud(int eudIdentifier, Fenvolia.cSupport.EntityQuery query)
        {
            // This span is built independently of GetPurchaseLoadSpan. It covers the list columns:
            // dates, number, status labels, position and type, recipient name, description, the
            // parties and approval state.
            PurchaseLoadSpan loadSpan = new PurchaseLoadSpan();
            loadSpan.CreatedDate.Load = true;
            loadSpan.Number.Load = true;
            loadSpan.Status.EudLabel.Load = true;
            loadSpan.Status.Label.Load = true;
            loadSpan.Status.Position.Load = true;
            loadSpan.Status.Type.Load = true;
            loadSpan.CustomerRecipient.DisplayName.Load = true;
            loadSpan.ShortDescription.Load = true;
            loadSpan.CustomerBillTo.Load = true;
            loadSpan.CustomerRequestedBy.Load = true;
            loadSpan.RepRequestedBy.Load = true;
            loadSpan.RepBillTo.Load = true;
            loadSpan.ApprovalState.Load = true;
            loadSpan.CurrentApprovalWorkflowGuid.Load = true;

            Fenvolia.cSupport.Entities.Collections.PurchaseCollection items = null;

                // The EndUserDesktop identifier and the caller's EntityQuery are passed through
                // unchanged to the service.
                items = PurchaseCollectionService.GetPurchasesForEud(eudIdentifier, query, loadSpan);

            Fenvolia.cSupport.WebServices.Entities.Collections.PurchaseCollection webPurchases = new Fenvolia.cSupport.WebServices.Entities.Collections.PurchaseCollection();
            // Converts each result into the web-service type in the order the service returned.
            foreach (Fenvolia.cSupport.Entities.Purchase p in items)
            {
                webPurchases.Add((Fenvolia.cSupport.WebServices.Entities.Purchase)p);
            }

            return webPurchases;
        }

        #endregion

        #region GetPurchasesForEudCount

        /// <summary>
        /// Retrieves a count of purchases.
        /// </summary>
        /// <param name="eudIdentifier">Identifier of the EUD from which this web service is being called.</param>
        /// <param name="query">An object of search criteria, EntityQuery, to search by.</param>
        /// <returns>Count of purchases.</returns>
        [WebMethod(Description = "Retrieves a count of purchases.")]
        public int GetPurchasesForEudCount(int eudIdentifier, Fenvolia.cSupport.EntityQuery query)
        {
                // Takes the same two arguments as GetPurchasesForEud, so a client can pair a count
                // with a list request built from the same query.
                return PurchaseCollectionService.GetPurchasesForEudCount(eudIdentifier, query);
        }

        #endregion

        #endregion

        #region Helper Methods

        /// <summary>
        /// Gets a <see cref="PurchaseLoadSpan"/> with the common properties loaded.
        /// </summary>
        /// <returns>A <see cref="PurchaseLoadSpan"/> with the common properties loaded.</returns>
        public PurchaseLoadSpan GetPurchaseLoadSpan()
        {
            // Starts from a span constructed with false and turns on each field that GetPurchase
            // and GetPurchasesRequiringCustomerApproval return. These cover dates, numbers,
            // status, attachments, the three customer parties with contact details, the rep
            // parties, assets, cost center, job function, line items and workflow groups. Any flag
            // added here appears in both results.
            PurchaseLoadSpan loadSpan = new PurchaseLoadSpan(false);
            loadSpan.AssociatedCost.Load = true;
            loadSpan.IsPendingApproval.Load = true;
            loadSpan.ApprovalState.Load = true;
            loadSpan.CreatedDate.Load = true;
            loadSpan.ModifiedDate.Load = true;
            loadSpan.ClosedDate.Load = true;
            loadSpan.RequestNumber.Load = true;
            loadSpan.ShortDescription.Load = true;
            loadSpan.Comments.Load = true;
            loadSpan.Status.EudLabel.Load = true;
            loadSpan.Status.Label.Load = true;
            loadSpan.Status.Position.Load = true;
            loadSpan.Status.Type.Load = true;
            loadSpan.Number.Load = true;
            loadSpan.CustomNumber.Load = true;
            // Attachments, cost center, job function and purchase products load all their own
            // properties; the other nested items load only the fields listed.
            loadSpan.Attachments.LoadAllProperties();
            loadSpan.CustomerRecipient.DisplayName.Load = true;
            loadSpan.CustomerRecipient.EmailAddress.Load = true;
            loadSpan.CustomerRecipient.Location.Load = true;
            loadSpan.CustomerRecipient.Phone.Load = true;
            loadSpan.CustomerRecipient.Company.DisplayName.Load = true;
            loadSpan.CustomerRecipient.IsVendor.Load = true;
            loadSpan.CustomerRecipient.AllowedToSelectVendor.Load = true;
            loadSpan.CustomerRecipient.AllowedToSubmitPurchase.Load = true;
            loadSpan.CustomerRecipientCompany.DisplayName.Load = true;
            loadSpan.CustomerRequestedBy.DisplayName.Load = true;
            loadSpan.CustomerRequestedBy.EmailAddress.Load = true;
            loadSpan.CustomerRequestedBy.Location.Load = true;
            loadSpan.CustomerRequestedBy.Phone.Load = true;
            loadSpan.CustomerRequestedBy.Company.DisplayName.Load = true;
            loadSpan.CustomerRequestedBy.IsVendor.Load = true;
            loadSpan.CustomerRequestedBy.AllowedToSelectVendor.Load = true;
            loadSpan.CustomerRequestedBy.AllowedToSubmitPurchase.Load = true;
            loadSpan.CustomerBillTo.DisplayName.Load = true;
            loadSpan.CustomerBillTo.EmailAddress.Load = true;
            loadSpan.CustomerBillTo.Location.Load = true;
            loadSpan.CustomerBillTo.Phone.Load = true;
            loadSpan.CustomerBillTo.Company.DisplayName.Load = true;
            loadSpan.CustomerBillTo.IsVendor.Load = true;
            loadSpan.CustomerBillTo.AllowedToSelectVendor.Load = true;
            loadSpan.CustomerBillTo.AllowedToSubmitPurchase.Load = true;
            loadSpan.RepRecipient.DisplayName.Load = true;
            loadSpan.RepRecipient.EmailAddress.Load = true;
            loadSpan.RepRequestedBy.DisplayName.Load = true;
            loadSpan.RepRequestedBy.EmailAddress.Load = true;
            loadSpan.RepBillTo.DisplayName.Load = true;
            loadSpan.RepBillTo.EmailAddress.Load = true;
            loadSpan.Assets.Name.Load = true;
            loadSpan.Assets.Type.Type.Load = true;
            loadSpan.Assets.TagNumber.Load = true;
            loadSpan.Assets.SerialNumber.Load = true;
            loadSpan.CostCenter.LoadAllProperties();
            loadSpan.JobFunction.LoadAllProperties();
            // After loading all purchase product properties, the lines below reach into each
            // product's vendor product, product and vendor parties.
            loadSpan.PurchaseProducts.LoadAllProperties();
            loadSpan.PurchaseProducts.VendorProduct.Price.Load = true;
            loadSpan.PurchaseProducts.VendorProduct.Product.Name.Load = true;
            loadSpan.PurchaseProducts.VendorProduct.Product.AllowPartialQuantities.Load = true;
            loadSpan.PurchaseProducts.VendorProduct.Product.AvailableToEUD.Load = true;
            loadSpan.PurchaseProducts.VendorProduct.Product.Description.Load = true;
            loadSpan.PurchaseProducts.VendorProduct.Customer.DisplayName.Load = true;
            loadSpan.PurchaseProducts.VendorProduct.Company.DisplayName.Load = true;
            loadSpan.PurchaseProducts.VendorProduct.SupportRepresentative.DisplayName.Load = true;
            loadSpan.PurchaseProducts.VendorProduct.Product.AssetType.Type.Load = true;
            loadSpan.PurchaseWorkflowGroups.WorkflowGroupGuid.Load = true;
           
            return loadSpan;
        }

        /// <summary>
        /// Builds an unsaved web-service purchase carrying a template's short description,
        /// comments, header, footer, products and attachments. With save false, the product list
        /// stays empty and attachments are only listed. With save true, each template product is
        /// saved as a purchase product and each attachment is copied under purchaseNumber.
        /// </summary>
        [WebMethod]
        public Fenvolia.cSupport.WebServices.Entities.Purchase GetDefaultsFromTemplate(int templateId, string purchaseNumber, bool save)
        {
            Fenvolia.cSupport.WebServices.Entities.Purchase purchase = new Fenvolia.cSupport.WebServices.Entities.Purchase();

            // Only the text fields, Guid and all template product properties are flagged. Guid is
            // what the attachment helper uses to find the template's files.
            PurchaseTemplateLoadSpan templateLoadSpan = new PurchaseTemplateLoadSpan(false);
            templateLoadSpan.ShortDescription.Load = true;
            templateLoadSpan.Comments.Load = true;
            templateLoadSpan.Header.Load = true;
            templateLoadSpan.Footer.Load = true;
            templateLoadSpan.Guid.Load = true;
            templateLoadSpan.TemplateProducts.LoadAllProperties();

            // The template is read through this constructor with the id and span, not through a
            // service Get call.
            PurchaseTemplate template = new PurchaseTemplate(templateId, templateLoadSpan);

            #region Defaults to dynamically pass to the PI

            purchase.ShortDescription = template.ShortDescription;
            purchase.Comments = template.Comments;
            purchase.Header = template.Header;
            purchase.Footer = template.Footer;
            // PurchaseProducts is always assigned, so with save false callers receive an empty
            // list rather than null.
            purchase.PurchaseProducts = new Fenvolia.cSupport.WebServices.Entities.Collections.PurchaseProductCollection();
            if (save)
            {
                foreach(TemplateProduct templateProduct in template.TemplateProducts)
                {
                    // Each template product is explicitly cast into a purchase product and flagged
                    // for vendor, product and date fields. It is then saved and cast again into
                    // the web type for the response.
                    Fenvolia.cSupport.Entities.PurchaseProduct pProd = (Fenvolia.cSupport.Entities.PurchaseProduct)templateProduct;
                    pProd.LoadSpan.VendorProduct.Product.Name.Load = true;
                    pProd.LoadSpan.QuantityReceived.Load = true;
                    pProd.LoadSpan.DeliveryDate.Load = true;
                    pProd.LoadSpan.ExpectedDate.Load = true;
                    pProd.LoadSpan.VendorProduct.Customer.DisplayName.Load = true;
                    pProd.LoadSpan.VendorProduct.Company.DisplayName.Load = true;
                    pProd.LoadSpan.VendorProduct.SupportRepresentative.DisplayName.Load = true;
                    pProd.LoadSpan.VendorProduct.Product.AllowPartialQuantities.Load = true;
                    pProd.LoadSpan.VendorProduct.Product.AssetType.Type.Load = true;
                    pProd.LoadSpan.VendorProduct.Price.Load = true;
                    pProd.LoadSpan.VendorProduct.Product.AvailableToEUD.Load = true;
                    pProd.LoadSpan.VendorProduct.Product.Description.Load = true;
                    PurchaseProductService.Save(pProd);
                    purchase.PurchaseProducts.Add((Fenvolia.cSupport.WebServices.Entities.PurchaseProduct)pProd);
                }   
            }
            // Attachments are resolved after the products, from the template's Guid, with the same
            // save flag.
            purchase.Attachments = GetPurchaseAttachmentsFromPurchaseTemplate(template.Guid, purchaseNumber, save);

            #endregion

            return purchase;
        }

        /// <summary>
        /// Looks up a template's attachments through a PurchaseTemplate that has only its Guid set,
        /// and returns one web attachment per file. When saveAttachments is true, each file's name,
        /// size, type and data is copied into a new PurchaseAttachment under purchaseNumber and
        /// saved.
        /// </summary>
        private Fenvolia.cSupport.WebServices.Entities.Collections.PurchaseAttachmentCollection GetPurchaseAttachmentsFromPurchaseTemplate(Guid guid, string purchaseNumber, bool saveAttachments)
        {
            Fenvolia.cSupport.WebServices.Entities.Collections.PurchaseAttachmentCollection webAttachments = new Fenvolia.cSupport.WebServices.Entities.Collections.PurchaseAttachmentCollection();
            PurchaseTemplate template = new PurchaseTemplate();
            template.Guid = guid;
            AttachmentCollection templateAttachments = new AttachmentCollection();
            templateAttachments = AttachmentService.GetAll(template, true);
            Fenvolia.cSupport.Entities.Purchase purchase = new Fenvolia.cSupport.Entities.Purchase();
            purchase.Number = purchaseNumber;
            // Taken once, so every copied attachment gets the same created date.
            DateTime now = DateTime.Now;

            // A null result from GetAll yields an empty collection instead of an exception.
            if (templateAttachments != null)
            {
                foreach (Fenvolia.cSupport.DomainObjects.Attachment attach in templateAttachments)
                {
                    Fenvolia.cSupport.Entities.PurchaseAttachment pAttach = new Fenvolia.cSupport.Entities.PurchaseAttachment();
                    if(saveAttachments){
                        pAttach.FileName = attach.Name;
                        pAttach.FileSize = attach.Size;
                        pAttach.FileType = attach.Type;
                        pAttach.FileData = attach.Data;
                        pAttach.CreatedDate = now;
                        pAttach.Number = purchaseNumber;
                        PurchaseAttachmentService.Save(pAttach);
                    }
                    // The web entity carries name, size, type and identifier only; the file data
                    // is not copied into it.
                    Fenvolia.cSupport.WebServices.Entities.PurchaseAttachment webPurchaseAttach = new Fenvolia.cSupport.WebServices.Entities.PurchaseAttachment();
                    webPurchaseAttach.FileName = attach.Name;
                    webPurchaseAttach.FileSize = attach.Size;
                    webPurchaseAttach.FileType = attach.Type;
                    // When saveAttachments is false, pAttach was never saved and this is the
                    // identifier of a freshly constructed PurchaseAttachment.
                    webPurchaseAttach.Identifier = pAttach.Identifier;
                    webAttachments.Add(webPurchaseAttach);
                }
            }
            return webAttachments;
        }

        #endregion

        #region Attachment Methods

        /// <summary>
        /// Retrieves a collection of customers with purchases visible to the specified customer.
        /// </summary>
        /// <returns>Collection of customers</returns>
        [WebMethod(Description = "Retrieves a collection of all customers whose tickets may be viewed by the specified customer.")]
        public Fenvolia.cSupport.WebServices.Entities.Collections.CustomerCollection GetCustomersWithPurchases(int currentUserIdentifier, int eudIdentifier)
        {
            // Asks the service for customers with purchase work items tied to the given
            // EndUserDesktop and current user, passing EntityTypes.Purchase as the work item type.
            Fenvolia.cSupport.Entities.Collections.CustomerCollection customers = null;
                customers = CustomerCollectionService.GetCustomersWithEudWorkItems(eudIdentifier, currentUserIdentifier, EntityTypes.Purchase);

            Fenvolia.cSupport.WebServices.Entities.Collections.CustomerCollection webCustomers = new  Fenvolia.cSupport.WebServices.Entities.Collections.CustomerCollection();
            // Each domain customer is explicitly cast into the web-service customer type.
            foreach (Fenvolia.cSupport.Entities.Customer customer in customers)
            {
                webCustomers.Add((Fenvolia.cSupport.WebServices.Entities.Customer)customer);
            }
            return webCustomers;
        }

        #region GetPurchaseAttachment

        /// <summary>
        /// Retreives a file attachment for the specified purchase id.
        /// </summary>
        /// <param name="id">The identifier of the attachment to return.</param>
        /// <returns>The file attachment for the specified id.</returns>
        [WebMethod(Description = "Retreives a file attachment for the specified purchase id.")]
        public Fenvolia.cSupport.WebServices.Entities.PurchaseAttachment GetPurchaseAttachment(int id)
        {
            // Looks up the attachment by its own identifier with a span constructed with true,
            // then casts it to the web type.
            Fenvolia.cSupport.Entities.PurchaseAttachment purchaseFAttachment = PurchaseAttachmentService.Get(id, new PurchaseAttachmentLoadSpan(true));
            return (Fenvolia.cSupport.WebServices.Entities.PurchaseAttachment)purchaseFAttachment;
        }

        #endregion

        #region DeletePurchaseAttachment

        /// <summary>
        /// Deletes a file attachment for the specified id.
        /// </summary>
        /// <param name="id">The identifier of the attachment to delete.</param>
        [WebMethod(Description = "Deletes a file attachment for the specified id.")]
        public void DeletePurchaseAttachment(int id)
        {
            // Deletes through an attachment object built from the identifier alone; nothing is
            // loaded first.
            PurchaseAttachmentService.Delete(new Fenvolia.cSupport.Entities.PurchaseAttachment(id));
        }

        #endregion


        #region SaveAttachment

        /// <summary>
        /// Saves a new attachment for the specified purchase.
        /// </summary>
        /// <param name="purchaseNumber">The number of the purchase the attachment belongs to.</param>
        /// <param name="fileName">The name of the file.</param>
        /// <param name="fileType">The type of the file.</param>
        /// <param name="bytes">The byte array to save.</param>
        /// <returns>The identifier of the added attachment.</returns>
        [WebMethod(Description = "Saves a new attachment for the specified purchase.")]
        public int SaveAttachment(string purchaseNumber, string fileName, string fileType, byte[] bytes)
        {
            // Creates a new attachment keyed to the purchase by number. FileSize is the byte count
            // of the supplied array, for example 2048 for a 2 KB upload. The identifier is read
            // after Save assigns it.
            Fenvolia.cSupport.Entities.PurchaseAttachment attachment = new Fenvolia.cSupport.Entities.PurchaseAttachment();
            attachment.FileName = fileName;
            attachment.FileSize = bytes.Length;
            attachment.FileType = fileType;
            attachment.FileData = bytes;
            attachment.Number = purchaseNumber;
            PurchaseAttachmentService.Save(attachment);
            return attachment.Identifier;
        }

        #endregion

        #endregion

        #region Purhcase Product Methods

        /// <summary>
        /// Gets PurchaseProducts from a list of ids.
        /// </summary>
        /// <param name="preInsertIds">preInsert ids</param>
        /// <returns>Collection of PurchaseProducts</returns>
        [WebMethod(Description = "Gets PurchaseProducts from a list of ids.")]
        public Fenvolia.cSupport.WebServices.Entities.Collections.PurchaseProductCollection GetPurchaseProducts(List<int> preInsertIds)
        {
            // This span is repeated field for field in GetPurchaseProductsFromId; keep the two in
            // step so both return the same fields.
            PurchaseProductLoadSpan loadSpan = new PurchaseProductLoadSpan(false);
            loadSpan.VendorProduct.Product.AssetType.Type.Load = true;
            loadSpan.VendorProduct.Product.Name.Load = true;
            loadSpan.VendorProduct.Product.AllowPartialQuantities.Load = true;
            loadSpan.VendorProduct.Company.DisplayName.Load = true;
            loadSpan.VendorProduct.Customer.DisplayName.Load = true;
            loadSpan.VendorProduct.SupportRepresentative.DisplayName.Load = true;
            loadSpan.VendorProduct.Product.Description.Load = true;
            loadSpan.VendorProduct.Product.AvailableToEUD.Load = true;
            loadSpan.VendorProduct.Price.Load = true;
            loadSpan.Quantity.Load = true;
            loadSpan.QuantityReceived.Load = true;
            loadSpan.Rate.Load = true;
            loadSpan.CreateAssetRecordUponReceipt.Load = true;
            loadSpan.DeliveryDate.Load = true;
            loadSpan.ExpectedDate.Load = true;
            loadSpan.Comments.Load = true;

            // Calls the same service as GetPurchaseProductsFromId, here with a purchase of
            // identifier 0 and the caller's pre-insert ids. That method instead passes a real
            // purchase and an empty list.
            Fenvolia.cSupport.Entities.Collections.PurchaseProductCollection purchaseProducts =
                PurchaseProductCollectionService.GetForPurchase(loadSpan, new Fenvolia.cSupport.EntityQuery(), new Fenvolia.cSupport.Entities.Purchase(0), preInsertIds);

            Fenvolia.cSupport.WebServices.Entities.Collections.PurchaseProductCollection wpc = 
                new Fenvolia.cSupport.WebServices.Entities.Collections.PurchaseProductCollection();

            foreach (Fenvolia.cSupport.Entities.PurchaseProduct pp in purchaseProducts)
            {
                wpc.Add((Fenvolia.cSupport.WebServices.Entities.PurchaseProduct)pp);
            }

            return wpc;
        }

		/// <summary>
		/// Gets PurchaseProducts for a purchase.
		/// </summary>
		[WebMethod(Description = "Gets PurchaseProducts for a purchase.")]
		public Fenvolia.cSupport.WebServices.Entities.Collections.PurchaseProductCollection GetPurchaseProductsFromId(int purchaseId)
		{
			PurchaseProductLoadSpan loadSpan = new PurchaseProductLoadSpan(false);
			loadSpan.VendorProduct.Product.AssetType.Type.Load = true;
			loadSpan.VendorProduct.Product.Name.Load = true;
			loadSpan.VendorProduct.Product.AllowPartialQuantities.Load = true;
			loadSpan.VendorProduct.Company.DisplayName.Load = true;
			loadSpan.VendorProduct.Customer.DisplayName.Load = true;
			loadSpan.VendorProduct.SupportRepresentative.DisplayName.Load = true;
			loadSpan.VendorProduct.Product.Description.Load = true;
			loadSpan.VendorProduct.Product.AvailableToEUD.Load = true;
			loadSpan.VendorProduct.Price.Load = true;
			loadSpan.Quantity.Load = true;
			loadSpan.QuantityReceived.Load = true;
			loadSpan.Rate.Load = true;
			loadSpan.CreateAssetRecordUponReceipt.Load = true;
			loadSpan.DeliveryDate.Load = true;
			loadSpan.ExpectedDate.Load = true;
			loadSpan.Comments.Load = true;

			// Passes the real purchase identifier with an empty id list, the reverse of
			// GetPurchaseProducts.
			Fenvolia.cSupport.Entities.Collections.PurchaseProductCollection purchaseProducts =
				PurchaseProductCollectionService.GetForPurchase(loadSpan, new Fenvolia.cSupport.EntityQuery(), new Fenvolia.cSupport.Entities.Purchase(purchaseId), new List<int>());

			Fenvolia.cSupport.WebServices.Entities.Collections.PurchaseProductCollection wpc =
				new Fenvolia.cSupport.WebServices.Entities.Collections.PurchaseProductCollection();

			foreach (Fenvolia.cSupport.Entities.PurchaseProduct pp in purchaseProducts)
			{
				wpc.Add((Fenvolia.cSupport.WebServices.Entities.PurchaseProduct)pp);
			}

			return wpc;
		}

        /// <summary>
        /// Gets a particular purchase product
        /// </summary>
        [WebMethod(Description="Gets a particular purchase product")]
        public Fenvolia.cSupport.WebServices.Entities.PurchaseProduct GetPurchaseProduct(int identifier)
        {
            // Starts from a span constructed with true, then adds the vendor product's price,
            // product details, asset type and vendor party names.
            PurchaseProductLoadSpan loadSpan = new PurchaseProductLoadSpan(true);
            loadSpan.VendorProduct.Product.AllowPartialQuantities.Load = true;
            loadSpan.VendorProduct.Price.Load = true;
            loadSpan.VendorProduct.Product.Name.Load = true;
            loadSpan.VendorProduct.Product.AllowPartialQuantities.Load = true;
            loadSpan.VendorProduct.Customer.DisplayName.Load = true;
            loadSpan.VendorProduct.Company.DisplayName.Load = true;
            loadSpan.VendorProduct.SupportRepresentative.DisplayName.Load = true;
            loadSpan.VendorProduct.Product.AssetType.Type.Load = true;
            loadSpan.VendorProduct.Product.AvailableToEUD.Load = true;
            loadSpan.VendorProduct.Product.Description.Load = true;

            return (Fenvolia.cSupport.WebServices.Entities.PurchaseProduct)PurchaseProductService.Get(identifier, loadSpan);
        }

        /// <summary>
        /// Save a particular purchase product
        /// </summary>
        [WebMethod(Description="Save a particular purchase product")]
        public int SavePurchaseProduct(Fenvolia.cSupport.WebServices.Entities.PurchaseProduct wsPurchaseProduct)
        {
            // The incoming web entity is explicitly cast into a domain purchase product before
            // saving. The identifier is read after Save, so a new product returns its assigned
            // identifier.
            Fenvolia.cSupport.Entities.PurchaseProduct pp = (Fenvolia.cSupport.Entities.PurchaseProduct)wsPurchaseProduct;
            PurchaseProductService.Save(pp);
            return pp.Identifier;
        }

        #endregion

        #region Vendor/Vendor Product related

        /// <summary>
        /// Get vendors for asset type
        /// </summary>
        [WebMethod(Description = "Get vendors for asset type")]
        public List<Fenvolia.cSupport.WebServices.Entities.Vendor> GetVendorsForAssetType(int assetTypeIdentifier)
        {
            // The asset type is passed as an object holding only its identifier, with true as the
            // second argument.
            List<IVendor> vendors = VendorProductCollectionService.GetVendorsForAssetType(new Fenvolia.cSupport.Entities.AssetType(assetTypeIdentifier), true);
            List<Fenvolia.cSupport.WebServices.Entities.Vendor> wVendors = new List<Fenvolia.cSupport.WebServices.Entities.Vendor>();
            foreach (IVendor vendor in vendors)
            {
                // Each vendor is flattened into a web Vendor from its identifier, display name,
                // vendor info and combined name-and-type text.
                wVendors.Add(new Fenvolia.cSupport.WebServices.Entities.Vendor(vendor.Identifier, vendor.DisplayName, vendor.VendorInfo, vendor.DisplayNameAndVendorType));
            }
            return wVendors;
        }

        /// <summary>
        /// Gets vendor products for a specific asset type and vendor
        /// </summary>
        [WebMethod(Description = "Gets vendor products for a specific asset type and vendor")]
        public List<Fenvolia.cSupport.WebServices.Entities.VendorProduct> GetVendorProductsForAssetTypeAndVendor(int vendorId, int vendorType, int assetTypeId)
        {
            // The same vendor product fields are flagged in GetVendorProductsForAssetType and
            // GetVendorProduct.
            VendorProductLoadSpan loadSpan = new VendorProductLoadSpan();
            loadSpan.Price.Load = true;
            loadSpan.Product.Name.Load = true;
            loadSpan.Product.AllowPartialQuantities.Load = true;
            loadSpan.Product.AvailableToEUD.Load = true;
            loadSpan.Product.Description.Load = true;
            loadSpan.Customer.DisplayName.Load = true;
            loadSpan.Company.DisplayName.Load = true;
            loadSpan.SupportRepresentative.DisplayName.Load = true;
            loadSpan.Product.AssetType.Type.Load = true;
            // vendorType arrives as an int and is cast to EntityTypes, so the client sends the
            // numeric value of the enum member. An empty new Purchase and true are passed along.
            Fenvolia.cSupport.Entities.Collections.VendorProductCollection vendorProducts = VendorProductCollectionService.GetForAssetTypeAndVendor(loadSpan, vendorId, (EntityTypes)vendorType, new Fenvolia.cSupport.Entities.AssetType(assetTypeId), new Fenvolia.cSupport.Entities.Purchase(), true);


            List<Fenvolia.cSupport.WebServices.Entities.VendorProduct> wVendorProducts = new List<Fenvolia.cSupport.WebServices.Entities.VendorProduct>();

            foreach (Fenvolia.cSupport.Entities.VendorProduct vendorProduct in vendorProducts)
            {
                wVendorProducts.Add((Fenvolia.cSupport.WebServices.Entities.VendorProduct)vendorProduct);

            }          
            return wVendorProducts;
        }

        /// <summary>
        /// Gets vendor products for a specific asset type
        /// </summary>
        [WebMethod(Description = "Gets vendor products for a specific asset type")]
        public List<Fenvolia.cSupport.WebServices.Entities.VendorProduct> GetVendorProductsForAssetType(int assetTypeId)
        {
            // Lists the products for the asset type, then takes the lowest-bid vendor product for
            // each, loaded with the span below. The result has one entry per product, in product
            // order.
            Fenvolia.cSupport.Entities.Collections.ProductCollection products = ProductCollectionService.GetForAssetType(new ProductLoadSpan(), new Fenvolia.cSupport.Entities.AssetType(assetTypeId), true);
            VendorProductLoadSpan loadSpan = new VendorProductLoadSpan();
            loadSpan.Price.Load = true;
            loadSpan.Product.Name.Load = true;
            loadSpan.Product.AllowPartialQuantities.Load = true;
            loadSpan.Product.AvailableToEUD.Load = true;
            loadSpan.Product.Description.Load = true;
            loadSpan.Customer.DisplayName.Load = true;
            loadSpan.Company.DisplayName.Load = true;
            loadSpan.SupportRepresentative.DisplayName.Load = true;
            loadSpan.Product.AssetType.Type.Load = true;

            List<Fenvolia.cSupport.WebServices.Entities.VendorProduct> wVendorProducts = new List<Fenvolia.cSupport.WebServices.Entities.VendorProduct>();
            foreach (Product product in products)
            {
                wVendorProducts.Add((Fenvolia.cSupport.WebServices.Entities.VendorProduct)VendorProductService.GetLowestBid(product, loadSpan));
            }

            return wVendorProducts;
        }

        /// <summary>
        /// Gets a vendor product
        /// </summary>
        [WebMethod(Description="Gets a vendor product")]
        public Fenvolia.cSupport.WebServices.Entities.VendorProduct GetVendorProduct(int vendorProductId)
        {
            // Flags the same fields as the other vendor product methods and fetches a single
            // vendor product by identifier.
            VendorProductLoadSpan loadSpan = new VendorProductLoadSpan();
            loadSpan.Price.Load = true;
            loadSpan.Product.Name.Load = true;
            loadSpan.Product.AllowPartialQuantities.Load = true;
            loadSpan.Customer.DisplayName.Load = true;
            loadSpan.Company.DisplayName.Load = true;
            loadSpan.SupportRepresentative.DisplayName.Load = true;
            loadSpan.Product.AssetType.Type.Load = true;
            loadSpan.Product.AvailableToEUD.Load = true;
            loadSpan.Product.Description.Load = true;
            return (Fenvolia.cSupport.WebServices.Entities.VendorProduct)VendorProductService.Get(vendorProductId, loadSpan);
        }


        /// <summary>
        /// Gets asset types
        /// </summary>
        [WebMethod(Description = "Gets asset types")]
        public Fenvolia.cSupport.WebServices.Entities.Collections.AssetTypeCollection GetAssetTypes()
        {
            // Only the Type field is flagged. The service is asked, with true as its flag, for
            // asset types that have vendor products.
            AssetTypeLoadSpan loadSpan = new AssetTypeLoadSpan(false);
            loadSpan.Type.Load = true;
            Fenvolia.cSupport.Entities.Collections.AssetTypeCollection assetTypes = Fenvolia.cSupport.Services.AssetTypeCollectionService.GetAssetTypesWithVendorProducts(loadSpan, true);
            Fenvolia.cSupport.WebServices.Entities.Collections.AssetTypeCollection wTypes = new Fenvolia.cSupport.WebServices.Entities.Collections.AssetTypeCollection();
            foreach (Fenvolia.cSupport.Entities.AssetType type in assetTypes)
            {
                wTypes.Add((Fenvolia.cSupport.WebServices.Entities.AssetType)type);
            }
            return wTypes;
        }

        #endregion
    }
}
