/*
 * Lets the user pick customers and support representatives through a selection control, then hands
 * both choices back to a client doReturn function. On every request, Page_Load seeds the control's
 * pre-selected lists from the PreSelectedIDs and PreSelectedRepIDs query values. It also retitles
 * the dialog when a ServiceContractContactType value is given. The OK handler joins each
 * selection's identifiers into a comma-separated string.
 */
using System;
using System.Text;
using System.Web.UI;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;

using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Web.UI;
using Fenvolia.cSupport.Web.UI.Common.UserControls;

namespace Fenvolia.cSupport.Web.UI.Common.dialogs
{
	
    public partial class MultipleSelectCustomerOrRep : LicensedPageBase
    {
        #region Event Handlers

        protected void Page_Load(object sender, System.EventArgs e)
        {
            if (Page.Request.QueryString["PreSelectedIDs"] != null && Page.Request.QueryString["PreSelectedIDs"] != "")
            {
                // Empty entries are skipped, so "3,,8," pre-selects customers 3 and 8; a
                // non-numeric entry makes Int32.Parse throw.
                string[] preSelectedIDs = Page.Request.QueryString["PreSelectedIDs"].Split(new char[] { ',' });
                foreach (string id in preSelectedIDs)
                {
                    if (id != "")
                    {
                        uxAddresseeSelect.PreSelectedCustomers.Add(new Customer(Int32.Parse(id)));
                    }
                }
            }
            if (Page.Request.QueryString["PreSelectedRepIDs"] != null && Page.Request.QueryString["PreSelectedRepIDs"] != "")
            {
                string[] preSelectedIDs = Page.Request.QueryString["PreSelectedRepIDs"].Split(new char[] { ',' });
                foreach (string id in preSelectedIDs)
                {
                    if (id != "")
                    {
                        uxAddresseeSelect.PreSelectedReps.Add(new SupportRepresentative(Int32.Parse(id)));
                    }
                }
            }

            if (Page.IsPostBack == false && string.IsNullOrEmpty(Request.QueryString["ServiceContractContactType"]) == false)
            {
                // Copied only on the first request; the hidden field then carries the value across
                // postbacks.
                uxHiddenField_ServiceContractContactType.Value = Request.QueryString["ServiceContractContactType"];
            }

            // if service contract, display support reps only
            if (!string.IsNullOrEmpty(Request.QueryString["ServiceContractContactType"]))
            {
                uxTitle.Text = "Dialog - Select Support Representatives";
                uxLabel_Header.Text = "Select Support Representatives";
            }
        }

        #endregion

        #region Control Event Handlers

        protected void uxButton_OK_Click(object sender, System.EventArgs e)
        {
            StringBuilder returnCustomerString = new StringBuilder();
            StringBuilder returnRepString = new StringBuilder();

            foreach (Customer customer in uxAddresseeSelect.SelectedCustomers)
            {
                returnCustomerString.AppendFormat("{0},", customer.Identifier.ToString());
            }
            foreach (SupportRepresentative rep in uxAddresseeSelect.SelectedReps)
            {
                returnRepString.AppendFormat("{0},", rep.Identifier.ToString());
            }


            // Trailing commas are trimmed, so customers 3 and 8 with no reps produce
            // doReturn('3,8', ''). As a startup script, the call runs once the returned page has
            // loaded.
            ScriptManager.RegisterStartupScript(Page, GetType(), "doReturnFunction", "doReturn('" + returnCustomerString.ToString().TrimEnd(new char[] {','}) + "',\r\n                    '" + returnRepString.ToString().TrimEnd(new char[] { ',' }) + "');", true);
        }
        #endregion

    }
	
			
		
}
