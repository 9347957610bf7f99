/*
 * Dialog that grants the can-view-service-cost permission to a batch of selected customers.
 * Page_Load sends users without Customer_Edit to the permission-denied page and carries the
 * selected ids across postbacks in a hidden field. Confirming loads those customers, sets the flag
 * to true on each, saves them one by one, and then tells the client script the action is complete.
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

    public class AddCanViewServiceCostPermission : ActionPageBase
    {
        protected HtmlTableRow Tr1;
        protected Label lblConfirmAddPermission;
        protected Button btnConfirmAddPermission;
        protected HtmlInputHidden txtUnprocessedIdentifiers;
        protected HtmlForm frmAddCanViewServiceCostPermission;
        protected HtmlHead Head1;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Redirecting with true ends the response, so nothing below runs for users without the
            // role.
            if (!(CurrentRepProxyService.IsInRole(PermissionRoleTypes.Customer_Edit)))
            {
                //redirect to permission denied page
                Response.Redirect("~/ErrorPages/PermissionDenied.aspx", true);
            }

            // On first display the base class's ids are written into the hidden field as a comma
            // list. On later posts they are read back from it, e.g. "12,40" becomes ["12", "40"].
            if (txtUnprocessedIdentifiers.Value.Length > 0)
                this.SelectedIdentifiers = txtUnprocessedIdentifiers.Value.Split(',');
            else
                txtUnprocessedIdentifiers.Value = string.Join(",", this.SelectedIdentifiers);
        }

        protected void btnConfirmAddPermission_Click(object sender, EventArgs e)
        {
            PerformAddPermission();
        }

        private void PerformAddPermission()
        {
            // With no ids, nothing is saved and no completion script is sent.
            if (this.SelectedIdentifiers != null && this.SelectedIdentifiers.Length > 0)
            {
                // Asks the customer load for the CanViewServiceCost field.
                CustomerLoadSpan loadspan = new CustomerLoadSpan();
                loadspan.CanViewServiceCost.Load = true;

                // Each id goes through int.Parse, so one non-numeric entry throws before any
                // customer is changed.
                CustomerCollection customers = CustomerCollectionService.Get(this.SelectedIdentifiers.Select(s => int.Parse(s)).ToArray(), loadspan);

                foreach (Customer customer in customers)
                {
                    customer.CanViewServiceCost = true;
                    CustomerService.Save(customer);
                }

                // Calls cSupport.ViewAction.complete on the client after every save has returned.
                Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "closeWindowJS", "<script type=\"text/javascript\" language=\"JavaScript\">cSupport.ViewAction.complete();</script>");
            }
        }

    }
}
