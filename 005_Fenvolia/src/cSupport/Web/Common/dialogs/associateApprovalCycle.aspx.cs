/*
 * Lets a user attach an approval cycle, and optionally a purchasing approval cycle, to a batch of
 * customers or companies. The base page fills SelectedIdentifiers from the posted form during
 * OnInit. The first Page_Load copies them into a hidden field as a comma-joined list, and later
 * postbacks split that field back into SelectedIdentifiers so the submit handler still has them.
 * On first load both drop-down lists are bound from one approval cycle collection, with a leading
 * "None" item of value 0. On submit, the workItemType query value picks which entity kind is
 * loaded, changed and saved per identifier, and the dialog then closes itself by script.
 */
#region Usings

using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Web.Desktop.UserControls.QueryEngine.Actions;

#endregion

namespace Fenvolia.cSupport.Web.Common.dialogs
{
    public partial class AssociateApprovalCycle : ActionPageBase
    {
        #region Event Handlers

        protected void Page_Load(object sender, EventArgs e)
        {
            // Only the first request sets up the hidden field, panel visibility, list items and
            // label text; they are kept across postbacks in page state, and rebinding the lists on
            // a postback would replace the item the user posted.
            if (!IsPostBack)
            {
                // sets the selected identifiers from the base page
                uxHiddenField_SelectedIdentifiers.Value = SelectedIdentifiers == null ? string.Empty : string.Join(",", SelectedIdentifiers);

                // purchasing approval cycle should only be available if purchasing is used
                uxPanelPurchasingApprovalCycleDetails.Visible = SysConfig.Global.UsePurchasing;

                // load the available approval cycles
                LoadApprovalCycles();

                // purchasing approval cycle should only be available if purchasing is used
                if (SysConfig.Global.UsePurchasing == false)
                {
                    uxPanelPurchasingApprovalCycleDetails.Visible = false;
                }

                // sets the label display for the approval cycle
                if (SysConfig.Global.UseChangeManagement == true)
                {
                    uxLabelAssociateApprovalCycle.Text = "Associate Approval Cycle for Incident/Change:";
                }
                else
                {
                    uxLabelAssociateApprovalCycle.Text = "Associate Approval Cycle for Incident:";
                }
            }
            else
            {
                // On a postback the base OnInit only finds identifiers if txtSelectedIdentifiers
                // is posted again, so they are restored from the hidden field written on first
                // load; an empty field leaves whatever OnInit set, which may be null.
                if (uxHiddenField_SelectedIdentifiers.Value != string.Empty)
                {
                    // Example: a hidden value "12,40,7" becomes {"12","40","7"}. Each entry is
                    // later passed to Int32.Parse in the submit handler, so a non-numeric entry
                    // throws there.
                    SelectedIdentifiers = uxHiddenField_SelectedIdentifiers.Value.Split(new char[] { ',' });
                }
            }

        }

        #endregion

        #region Methods

        /// <summary>
        /// Loads every approval cycle with only Name switched on in a load span built with false,
        /// then binds that one collection to both lists, so both always offer the same cycles.
        /// </summary>
        private void LoadApprovalCycles()
        {
            ApprovalCycleLoadSpan loadSpan = new ApprovalCycleLoadSpan(false);
            loadSpan.Name.Load = true;
            ApprovalCycleCollection approvalCycles = ApprovalCycleCollectionService.Get(loadSpan);

            // Insert all the collection into approval cycle dropdown list
            uxDropDownList_ApprovalCycle.DataTextField = "Name";
            // Each item shows the cycle's Name and carries its Identifier as the value, which the
            // submit handler parses back into an int to build an ApprovalCycle.
            uxDropDownList_ApprovalCycle.DataValueField = "Identifier";
            uxDropDownList_ApprovalCycle.DataSource = approvalCycles;
            uxDropDownList_ApprovalCycle.DataBind();

            // Add a none option
            var noneItem = new ListItem("None", "0");
            // Inserted after DataBind because binding replaces the existing items. At index 0,
            // "None" is the default selection, and its value "0" reaches the submit handler as new
            // ApprovalCycle(0).
            uxDropDownList_ApprovalCycle.Items.Insert(0, noneItem);

            // Insert all the collection into purchasing approval cycle dropdown list 
            if (SysConfig.Global.UsePurchasing == true)
            {
                uxDropDownList_PurchasingApprovalCycle.DataTextField = "Name";
                uxDropDownList_PurchasingApprovalCycle.DataValueField = "Identifier";
                uxDropDownList_PurchasingApprovalCycle.DataSource = approvalCycles;
                uxDropDownList_PurchasingApprovalCycle.DataBind();
                // A new ListItem is made for the second list so the two lists do not share one
                // item's Selected state.
                noneItem = new ListItem("None", "0");
                uxDropDownList_PurchasingApprovalCycle.Items.Insert(0, noneItem);
            }
        }

        #endregion

        #region Control Event Handlers

        /// <summary>
        /// Runs on postback after Page_Load has restored SelectedIdentifiers. Nothing is saved
        /// unless identifiers exist and workItemType is present, but the close script is registered
        /// in either case.
        /// </summary>
        protected void uxButton_Submit_Click(object sender, EventArgs e)
        {

            // make sure we were actually passed some ids to associate the approval cycles
            if (this.SelectedIdentifiers != null && this.SelectedIdentifiers.Length > 0 && Request.QueryString["workItemType"] != null)
            {
                // workItemType must be integer text; int.Parse throws on anything else. Any value
                // other than Customers or Companies matches no case, so nothing is changed.
                int workItemType = int.Parse(Request.QueryString["workItemType"]);
                switch (workItemType)
                {
                    case Fenvolia.cSupport.Entities.QueryEngineModule.Customers:
                        // Each identifier is fetched, changed and saved one at a time. An
                        // exception part-way through leaves the earlier customers already saved
                        // and skips the close script.
                        foreach (string identifier in SelectedIdentifiers)
                        {
                            // have to explitly tell to load the approval cycles so the update works properly
                            // since we load approval cycles is case we're modifying one of them, we just load
                            // name instead of all its properties
                            CustomerLoadSpan loadSpan = new CustomerLoadSpan(false);
                            // When a toggle is off, its property keeps the value read through this
                            // load span, and that value is what Save receives.
                            loadSpan.ApprovalCycle.Load = true;
                            loadSpan.ApprovalCycle.Name.Load = true;
                            loadSpan.PurchasingApprovalCycle.Load = true;
                            loadSpan.PurchasingApprovalCycle.Name.Load = true;
                            Customer customer = CustomerService.Get(Int32.Parse(identifier), loadSpan);

                            // sets the approval cycle if the association toggle button is on
                            if (this.uxToggleButtonAssociateApprovalCyle.On == true)
                            {
                                // Choosing "None" gives new ApprovalCycle(0), so the customer is
                                // saved with a cycle whose identifier is 0.
                                customer.ApprovalCycle = new ApprovalCycle(Int32.Parse(this.uxDropDownList_ApprovalCycle.SelectedValue));
                            }

                            // sets the purchasing approval cycle if the association toggle button is on
                            if (uxPanelPurchasingApprovalCycleDetails.Visible == true && this.uxToggleButtonAssociatePurchasingApprovalCyle.On == true)
                            {
                                // Applied only while the panel is visible, which first load ties
                                // to UsePurchasing and page state keeps. A hidden panel therefore
                                // never changes the purchasing cycle, whatever its toggle posts.
                                customer.PurchasingApprovalCycle = new ApprovalCycle(Int32.Parse(this.uxDropDownList_PurchasingApprovalCycle.SelectedValue));
                            }

                            // this will update the approval cycles according to the settings above
                            CustomerService.Save(customer);
                        }
                        break;
                    case Fenvolia.cSupport.Entities.QueryEngineModule.Companies:
                        // Same sequence as the customer branch: load both cycles by name,
                        // overwrite only the toggled ones, and save each company in turn. A
                        // failure stops the loop with the earlier companies already saved.
                        foreach (string identifier in SelectedIdentifiers)
                        {
                            // have to explitly tell to load the approval cycles so the update works properly
                            // since we load approval cycles is case we're modifying one of them, we just load
                            // name instead of all its properties
                            CompanyLoadSpan loadSpan = new CompanyLoadSpan(false);
                            loadSpan.ApprovalCycle.Load = true;
                            loadSpan.ApprovalCycle.Name.Load = true;
                            loadSpan.PurchasingApprovalCycle.Load = true;
                            loadSpan.PurchasingApprovalCycle.Name.Load = true;
                            Company company = CompanyService.Get(Int32.Parse(identifier), loadSpan);

                            // sets the approval cycle if the association toggle button is on
                            if (this.uxToggleButtonAssociateApprovalCyle.On == true)
                            {
                                company.ApprovalCycle = new ApprovalCycle(Int32.Parse(this.uxDropDownList_ApprovalCycle.SelectedValue));
                            }

                            // sets the purchasing approval cycle if the association toggle button is on
                            if (uxPanelPurchasingApprovalCycleDetails.Visible == true && this.uxToggleButtonAssociatePurchasingApprovalCyle.On == true)
                            {
                                company.PurchasingApprovalCycle = new ApprovalCycle(Int32.Parse(this.uxDropDownList_PurchasingApprovalCycle.SelectedValue));
                            }

                            // this will update the approval cycles according to the settings above
                            CompanyService.Save(company);
                        }
                        break;
                }
            }
            // close dialog when done
            ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "closeAssociateApprovalCycle", "self.close();", true);
        }

        #endregion
    }
}
