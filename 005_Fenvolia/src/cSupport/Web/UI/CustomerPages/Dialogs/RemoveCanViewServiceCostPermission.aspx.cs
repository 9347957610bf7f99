/*
 * Dialog that removes the can-view-service-cost permission from a batch of selected customers.
 * Users without Customer_Edit are redirected to the permission-denied page in Page_Load, and the
 * selected ids are kept across postbacks in a hidden field. Confirming loads those customers, sets
 * the flag to false on each, saves each one, and then calls the client's completion function.
 */
namespace Fenvolia.cSupport.Web.UI.CustomerPages.Dialogs
{
    using global::mivaTix.Framework.Web;
    using Fenvolia.cSupport.Data.Proxy;
    using Fenvolia.cSupport.Entities;
    using Fenvolia.cSupport.Entities.Collections;
    using Fenvolia.cSupport.Entities.LoadSpans;
    using Fenvolia.cSupport.Services;
    using Fenvolia.cSupport.Web.Desktop.UserControls.QueryEngine.Actions;
    using System;
    using System.Linq;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    public class RemoveCanViewServiceCostPermission : ActionPageBase
    {
        protected HtmlTableRow Tr1;
        protected Label lblConfirmRemovePermission;
        protected Button btnConfirmRemovePermission;
        protected HtmlInputHidden txtUnprocessedIdentifiers;
        protected HtmlForm frmRemoveCanViewServiceCostPermission;
        protected HtmlHead Head1;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Passing true to Redirect ends the response, so the rest of the page never runs for
            // users lacking the role.
            if (!(CurrentRepProxyService.IsInRole(PermissionRoleTypes.Customer_Edit)))
            {
                //redirect to permission denied page
                Response.Redirect("~/ErrorPages/PermissionDenied.aspx", true);
            }

            // The first request stores the base class's ids in the hidden field as comma-separated
            // text. Postbacks split that text back into the id array, e.g. "7,9" gives ["7", "9"].
            if (txtUnprocessedIdentifiers.Value.Length > 0)
                this.SelectedIdentifiers = txtUnprocessedIdentifiers.Value.Split(',');
            else
                txtUnprocessedIdentifiers.Value = string.Join(",", this.SelectedIdentifiers);
        }

        protected void btnConfirmRemovePermission_Click(object sender, EventArgs e)
        {
            PerformRemovePermission();
        }

        private void PerformRemovePermission()
        {
            // An empty or null selection changes nothing and sends no completion script.
            if (this.SelectedIdentifiers != null && this.SelectedIdentifiers.Length > 0)
            {
                // The load span requests CanViewServiceCost for the customers.
                CustomerLoadSpan loadspan = new CustomerLoadSpan();
                loadspan.CanViewServiceCost.Load = true;

                // Ids are parsed with int.Parse, so any non-numeric entry throws before any save.
                CustomerCollection customers = CustomerCollectionService.Get(this.SelectedIdentifiers.Select(s => int.Parse(s)).ToArray(), loadspan);

                foreach (Customer customer in customers)
                {
                    customer.CanViewServiceCost = false;
                    CustomerService.Save(customer);
                }

                // Signals the client through cSupport.ViewAction.complete once the loop has saved
                // every customer.
                Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "closeWindowJS", "<script type=\"text/javascript\" language=\"JavaScript\">cSupport.ViewAction.complete();</script>");
            }
        }
    }
}
