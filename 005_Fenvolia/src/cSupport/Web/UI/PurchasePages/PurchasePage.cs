/*
 * Supplies the page's current purchase through a lazily loaded property. The property first checks
 * that purchasing is enabled. It then builds a load span naming the related data to fetch, and
 * picks the identifier: the hidden field on a postback, the ID query parameter on a first request.
 * Identifier 0 stands for a new, unsaved purchase. The loaded identifier is written back to the
 * hidden field so the next postback finds the same record. Any load failure is wrapped, published
 * and turned into a redirect to the error page.
 */
using System;
using System.Web.UI.WebControls;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Data.Proxy.Config;
using System.Web.UI;
using Fenvolia.Exceptions;


namespace Fenvolia.cSupport.Web.UI.PurchasePages
{
    public partial class PurchasePage : LicensedPageBase
    {
        /// <summary>
        /// Reads build the purchase once and cache it. Later reads in the same request return the
        /// cached object until the setter replaces or clears it.
        /// </summary>
        private Purchase CurrentPurchase
        {
            get
            {
                // The feature check runs on every read, even when a purchase is already cached.
                // Redirect with true ends the response, so nothing below runs when purchasing is
                // switched off.
                if (!SysConfig.Global.UsePurchasing)
                {
                    Response.Redirect("~/ErrorPages/CustomError.aspx?Error=Disabled&Title=Purchasing", true);
                }

                // Loading only happens while the cache is empty.
                if (_currentPurchase==null)
                {
                    try
                    {
                        #region Loadspan

                        // Each flag set below adds that related field to what the service fetches
                        // with the purchase. A field the page needs must be switched on here, or
                        // it is not part of the load.
                        PurchaseLoadSpan span = new PurchaseLoadSpan(true);
                        
                        span.Status.Type.Load = true;
                        span.Status.Label.Load = true;
                        span.Author.DisplayName.Load = true;

                        span.Author.EmailAddress.Load = true;
                        span.Author.Phone.Load = true;
                        span.Author.PagerAddress.Load = true;


                        span.CustomerBillTo.DisplayName.Load = true;
                        span.CustomerBillTo.EmailAddress.Load = true;
                        span.CustomerBillTo.Phone.Load = true;
                        // Addresses are requested through LoadAddress rather than a single Load
                        // flag.
                        span.CustomerBillTo.LoadAddress();
                        span.CustomerBillToCompany.Name.Load = true;
                        span.CustomerBillToCompany.LoadAddress();
                        

                        span.CustomerRecipient.DisplayName.Load = true;
                        span.CustomerRecipient.EmailAddress.Load = true;
                        span.CustomerRecipient.Phone.Load = true;
                        span.CustomerRecipient.LoadAddress();
                        // The approval cycle is requested at three levels: the recipient, the
                        // recipient's company reached through the recipient, and the separate
                        // recipient company entry.
                        span.CustomerRecipient.PurchasingApprovalCycle.Load = true;
                        span.CustomerRecipient.Company.PurchasingApprovalCycle.Load = true;
                        span.CustomerRecipientCompany.Name.Load = true;
                        span.CustomerRecipientCompany.PurchasingApprovalCycle.Load = true;
                        span.CustomerRecipientCompany.CostCenter.Name.Load = true;
                        span.CustomerRecipientCompany.JobFunction.Name.Load = true;
                        span.CustomerRecipientCompany.LoadAddress();

                        span.CustomerRequestedBy.DisplayName.Load = true;
                        span.CustomerRequestedBy.EmailAddress.Load = true;
                        span.CustomerRequestedBy.Phone.Load = true;
                        span.CustomerRequestedBy.LoadAddress();
                        span.CustomerRequestedByCompany.Name.Load = true;
                        span.CustomerRequestedByCompany.LoadAddress();


                        span.RepBillTo.DisplayName.Load = true;
                        span.RepBillTo.EmailAddress.Load = true;
                        span.RepBillTo.Phone.Load = true;
                        span.RepBillTo.PagerAddress.Load = true;

                        span.RepRecipient.DisplayName.Load = true;
                        span.RepRecipient.EmailAddress.Load = true;
                        span.RepRecipient.Phone.Load = true;
                        span.RepRecipient.PagerAddress.Load = true;

                        span.RepRequestedBy.DisplayName.Load = true;
                        span.RepRequestedBy.EmailAddress.Load = true;
                        span.RepRequestedBy.Phone.Load = true;
                        span.RepRequestedBy.PagerAddress.Load = true;

                        span.CostCenter.Name.Load = true;
                        span.CostCenter.CustomFieldCollectionIdentifier.Load = true;
                        span.JobFunction.Name.Load = true;

                        //Incident Stuff
                        span.AssociatedIncidents.Status.Load = true;
                        span.AssociatedIncidents.Status.Type.Load = true;
                        span.AssociatedIncidents.Customer.DisplayName.Load = true;
                        span.AssociatedIncidents.Assignee.DisplayName.Load = true;
                        span.AssociatedIncidents.Number.Load = true;
                        span.AssociatedIncidents.CreatedDate.Load = true;
                        span.AssociatedIncidents.Priority.Load = true;
                        span.AssociatedIncidents.Status.Label.Load = true;

                        //Change Stuff for Relations
                        span.AssociatedChanges.Status.Load = true;
                        span.AssociatedChanges.Status.Type.Load = true;
                        span.AssociatedChanges.Customer.DisplayName.Load = true;
                        span.AssociatedChanges.Assignee.DisplayName.Load = true;
                        span.AssociatedChanges.Number.Load = true;
                        span.AssociatedChanges.CreatedDate.Load = true;
                        span.AssociatedChanges.Priority.Load = true;
                        span.AssociatedChanges.Status.Label.Load = true;
                        span.AssociatedChanges.SourcePurchase.Load = true;
                        span.AssociatedChanges.SourceIncident.Load = true;

                        //Problem Stuff
                        span.AssociatedProblems.Status.Load = true;
                        span.AssociatedProblems.Status.Type.Load = true;
                        span.AssociatedProblems.Assignee.DisplayName.Load = true;
                        span.AssociatedProblems.Number.Load = true;
                        span.AssociatedProblems.CreatedDate.Load = true;
                        span.AssociatedProblems.Priority.Load = true;
                        span.AssociatedProblems.Status.Label.Load = true;
                        span.AssociatedProblems.SourcePurchase.Load = true;
                        span.AssociatedProblems.SourceIncident.Load = true;

                        //PO Relations
                        span.AssociatedPurchases.Status.Load = true;
                        span.AssociatedPurchases.Status.Type.Load = true;
                        span.AssociatedPurchases.Status.Label.Load = true;
                        span.AssociatedPurchases.Number.Load = true;
                        span.AssociatedPurchases.CreatedDate.Load = true;
                        span.AssociatedPurchases.IsPendingApproval.Load = true;
                        span.AssociatedPurchases.ApprovalState.Load = true;
                        span.AssociatedPurchases.SourceIncident.Load = true;
                        span.AssociatedPurchases.CustomerRecipient.DisplayName.Load = true;


                        span.Assets.Name.Load = true;
                        span.SourceChange.Load = true;
                        span.SourceIncident.Load = true;
                        span.SourceProblem.Load = true;
                        span.PurchaseProducts.Quantity.Load = true;
                        span.PurchaseProducts.QuantityReceived.Load = true;


                        // The workflow group GUIDs are the only workflow group data requested.
                        span.PurchaseWorkflowGroups.WorkflowGroupGuid.Load = true;

                        //Template Def
                        span.Template.ApprovalCycle.Load = true;

                        #endregion


                        // On a postback the identifier comes from the hidden field written at the
                        // end of the previous load. This carries the record chosen on first render
                        // across postbacks, whatever the query string says.
                        if (Page.IsPostBack)
                        {
                            // An empty or non-numeric hidden value makes int.Parse throw, which
                            // ends in the catch below.
                            int currentIdentifier = int.Parse(uxHiddenField_Identifier.Value);

                            // Identifier 0 marks a purchase that is not yet saved, so it is built
                            // locally instead of fetched. For example, a hidden value of "0" gives
                            // new Purchase(0, span), while "42" calls PurchaseService.Get(42,
                            // span).
                            if (currentIdentifier == 0) //New
                            { _currentPurchase = new Purchase(currentIdentifier, span); }
                            else //existing
                            {   _currentPurchase = PurchaseService.Get(currentIdentifier, span); }

                        }
                        else
                        {
                            // On first render a missing ID parameter means a new purchase. A
                            // present but non-numeric ID makes int.Parse throw, which also lands
                            // in the catch.
                            if (Request.QueryString["ID"] != null)
                            { _currentPurchase = PurchaseService.Get(int.Parse(Request.QueryString["ID"]), span); }
                            else
                            {_currentPurchase = new Purchase(0, span);}
                        }
                        // Writing the identifier back keeps the hidden field in step with the
                        // loaded purchase, so the next postback reloads the same one.
                        uxHiddenField_Identifier.Value = _currentPurchase.Identifier.ToString();
                    }
                    catch (Exception ex)
                    {

                        // The original exception is kept as the inner exception. Extra details are
                        // attached so a published error shows which request type and which
                        // identifier failed.
                        FenvoliaException gex = new FenvoliaException("Unable to get the specified Purchase", ex);
                        gex.AdditionalInformation.Add("IsPostBack", Page.IsPostBack.ToString());
                        // The identifier is logged from whichever source this request used: the
                        // hidden field on a postback, the query string otherwise.
                        if (Page.IsPostBack)
                        {
                            gex.AdditionalInformation.Add("Purchase Identifier", uxHiddenField_Identifier.Value);
                        }
                        else
                        {
                            gex.AdditionalInformation.Add("Purchase Identifier", Request.QueryString["ID"] );
                        }
                            

                        // Publishing comes before the redirect, because Redirect with true ends
                        // the response and nothing after it would run.
                        ExceptionManager.Publish(gex);

                        // Every failure in the try block leads to this same EntryNotFound page,
                        // whether it was a parse error or an error from the service.
                        Response.Redirect("~/ErrorPages/CustomError.aspx?Error=EntryNotFound", true);
                    }
                }
                // Returns either the purchase just loaded or the one cached by an earlier read or
                // by the setter.
                return _currentPurchase;
            }

            // Assigning a purchase replaces the cache without any loading or feature check.
            set
            {
                _currentPurchase = value;
                // Only a non-null purchase updates the hidden field. Assigning null empties the
                // cache so the next read loads again, and the hidden field still holds the last
                // identifier, so a postback reload picks that one.
                if (_currentPurchase!=null)
                {
                    uxHiddenField_Identifier.Value = _currentPurchase.Identifier.ToString();
                }
            }
        }
    }
}
