/*
 * Lets a support rep start an ad hoc approval cycle on one work item: an incident, a change or a
 * purchase, chosen from the query string. On the first request it parses the identifiers into view
 * state and loads the item's category, customer and company approval cycles. It then fills a list
 * box with each cycle that GetAdHocCycles returns, marking with an asterisk those tied to the
 * item. On a click it takes a cycle identifier, calls the matching service's InitiateApprovals and
 * registers a client script naming the item. The click reads only the view-state identifiers, so
 * it depends on the first-request branch of Page_Load having stored them.
 */
using System;

namespace Fenvolia.cSupport.Web.UI.IncidentPages.dialogs
{
    public partial class AdHocApprovals : LicensedPageBase
    {
        /// <summary>
        /// Kept in ViewState so the value survives postbacks to the click handler; the unboxing
        /// cast throws if the key was never set, so it must not be read before Page_Load's
        /// first-request branch assigns it.
        /// </summary>
        public int IncidentIdentifier
        {
            get 
            { 
                return (int)ViewState["IncidentIdentifier"];
            }
            set 
            {
                 ViewState["IncidentIdentifier"] = value;
            }
        }

        /// <summary>
        /// Same ViewState rule as IncidentIdentifier; a value of 0 means the dialog is not working
        /// on a change.
        /// </summary>
        public int ChangeIdentifier
        {
            get
            {
                return (int)ViewState["ChangeIdentifier"];
            }
            set
            {
                ViewState["ChangeIdentifier"] = value;
            }
        }

        /// <summary>
        /// Same ViewState rule as IncidentIdentifier; a value of 0 means the dialog is not working
        /// on a purchase.
        /// </summary>
        public int PurchaseIdentifier
        {
            get
            {
                return (int)ViewState["PurchaseIdentifier"];
            }
            set
            {
                ViewState["PurchaseIdentifier"] = value;
            }
        }

        /// <summary>
        /// Builds the cycle list only on the first request, but sets the initiate button's enabled
        /// state on every request, postbacks included.
        /// </summary>
        protected void Page_Load(object sender, System.EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                // A missing or empty parameter leaves its identifier at 0, and the branches below
                // treat anything not above 0 as absent; for example "ID=-5" parses but selects
                // nothing.
                int incidentIdentifier = 0;
                int changeIdentifier = 0;
                int purchaseIdentifier = 0;

                // An absent or empty ID is allowed; one that is present but not an integer, such
                // as "abc", throws instead of falling back to 0.
                if (!string.IsNullOrEmpty(Request.QueryString["ID"]) && !Int32.TryParse(Request.QueryString["ID"].ToString(), out incidentIdentifier))
                {
                    throw new Fenvolia.Exceptions.FenvoliaException("Incident Identifier is not valid");
                }
                
                if (!string.IsNullOrEmpty(Request.QueryString["ChangeID"]) && !Int32.TryParse(Request.QueryString["ChangeID"].ToString(), out changeIdentifier))
                {
                    throw new Fenvolia.Exceptions.FenvoliaException("Change Identifier is not valid");
                }

                if (!string.IsNullOrEmpty(Request.QueryString["PurchaseID"]) && !Int32.TryParse(Request.QueryString["PurchaseID"].ToString(), out purchaseIdentifier))
                {
                    throw new Fenvolia.Exceptions.FenvoliaException("Purchase Identifier is not valid");
                }

                IncidentIdentifier = incidentIdentifier;
                ChangeIdentifier = changeIdentifier;
                PurchaseIdentifier = purchaseIdentifier;

                // Default instances give the association check below objects to compare when no
                // branch runs; for a purchase, category stays this default instance.
                Fenvolia.cSupport.Entities.Category category = new Fenvolia.cSupport.Entities.Category();
                Fenvolia.cSupport.Entities.Customer customer = new Fenvolia.cSupport.Entities.Customer();
                Fenvolia.cSupport.Entities.Company company = new Fenvolia.cSupport.Entities.Company();

                // Only the first positive identifier in the order incident, change, purchase is
                // used, so if both ID and ChangeID are given the incident wins.
                if (IncidentIdentifier > 0)
                {
                    // Starts from a span constructed with false and turns on only the three
                    // approval-cycle loads that the asterisk check reads.
                    Fenvolia.cSupport.Entities.LoadSpans.IncidentLoadSpan incidentLoadSpan = new Fenvolia.cSupport.Entities.LoadSpans.IncidentLoadSpan(false);
                    incidentLoadSpan.Category.ApprovalCycle.Load = true;
                    incidentLoadSpan.Customer.ApprovalCycle.Load = true;
                    incidentLoadSpan.Company.ApprovalCycle.Load = true;

                    Fenvolia.cSupport.Entities.Incident incident = Fenvolia.cSupport.Services.IncidentService.Get(IncidentIdentifier, incidentLoadSpan);

                    category = incident.Category;
                    customer = incident.Customer;
                    company = incident.Company;

                    uxLabel_WorkItemType.Text = "incident";

                    //if rep doesn't have proper perms, disable creating a new cycle
                    if (!Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.IsInRole(global::mivaTix.Framework.Web.PermissionRoleTypes.Incident_Change_Approvers))
                    {
                        // Reps without the approver role lose the create-new-cycle area, and the
                        // list box is set to 10 rows.
                        uxPlaceHolder_CreateNewCycle.Visible = false;
                        uxListBox_AdHocApprovalCycles.Rows = 10;
                    }
                }
                else if (ChangeIdentifier > 0)
                {
                    Fenvolia.cSupport.Entities.LoadSpans.ChangeLoadSpan changeLoadSpan = new Fenvolia.cSupport.Entities.LoadSpans.ChangeLoadSpan(false);
                    changeLoadSpan.Category.ApprovalCycle.Load = true;
                    changeLoadSpan.Customer.ApprovalCycle.Load = true;
                    changeLoadSpan.Company.ApprovalCycle.Load = true;

                    Fenvolia.cSupport.Entities.Change change = Fenvolia.cSupport.Services.ChangeService.Get(ChangeIdentifier, changeLoadSpan);

                    category = change.Category;
                    customer = change.Customer;
                    company = change.Company;

                    uxLabel_WorkItemType.Text = "change";

                    //if rep doesn't have proper perms, disable creating a new cycle
                    if (!Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.IsInRole(global::mivaTix.Framework.Web.PermissionRoleTypes.Change_Change_Approvers))
                    {
                        uxPlaceHolder_CreateNewCycle.Visible = false;
                        uxListBox_AdHocApprovalCycles.Rows = 10;
                    }
                }
                else if (PurchaseIdentifier > 0)
                {
                    // A purchase has no category, so only the recipient's and the recipient
                    // company's purchasing cycles are requested.
                    Fenvolia.cSupport.Entities.LoadSpans.PurchaseLoadSpan purchaseLoadSpan = new Fenvolia.cSupport.Entities.LoadSpans.PurchaseLoadSpan(false);
                    purchaseLoadSpan.CustomerRecipient.PurchasingApprovalCycle.Load = true;
                    purchaseLoadSpan.CustomerRecipientCompany.PurchasingApprovalCycle.Load = true;

                    Fenvolia.cSupport.Entities.Purchase purchase = Fenvolia.cSupport.Services.PurchaseService.Get(PurchaseIdentifier, purchaseLoadSpan);

                    customer = purchase.CustomerRecipient;
                    company = purchase.CustomerRecipient.Company;

                    uxLabel_WorkItemType.Text = "purchase";
                    // Explains the asterisk for purchases, where no category takes part.
                    uxLabel_Associated.Text = "* Associated with recipient and/or recipient's company";

                    //if rep doesn't have proper perms, disable creating a new cycle
                    if (!Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.IsInRole(global::mivaTix.Framework.Web.PermissionRoleTypes.Purchasing_Change_Approvers))
                    {
                        uxPlaceHolder_CreateNewCycle.Visible = false;
                        uxListBox_AdHocApprovalCycles.Rows = 10;
                    }
                }

                // Only the name is requested because it is the sole field shown in the list.
                Fenvolia.cSupport.Entities.LoadSpans.ApprovalCycleLoadSpan approvalCycleLoadSpan = new Fenvolia.cSupport.Entities.LoadSpans.ApprovalCycleLoadSpan(false);
                approvalCycleLoadSpan.Name.Load = true;

                Fenvolia.cSupport.Entities.Collections.ApprovalCycleCollection adHocApprovalCycles = Fenvolia.cSupport.Services.ApprovalCycleCollectionService.GetAdHocCycles(approvalCycleLoadSpan);

                foreach (Fenvolia.cSupport.Entities.ApprovalCycle cycle in adHocApprovalCycles)
                {
                    string name = cycle.Name;
                    bool associatedWithCategoryOrCustomerCompany = false;

                    // The category chain is checked only when categories are enabled in system
                    // configuration.
                    if (Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Incident.Categories.Enabled)
                    {
                        Fenvolia.cSupport.Entities.Category cat = category;

                        // Walks from the item's category up through its parents until it finds
                        // this cycle or reaches a category whose IsNew is true; for example, a
                        // cycle set on the grandparent is found on the third pass.
                        while (!cat.IsNew)
                        {
                            // The load flag is set before ApprovalCycle is read, and the same is
                            // done for Parent before stepping up.
                            cat.LoadSpan.ApprovalCycle.Load = true;

                            //check for case where the category has the approval cycle associated w/it
                            if (cat.ApprovalCycle == cycle)
                            {
                                associatedWithCategoryOrCustomerCompany = true;
                                break;
                            }

                            //if category doesn't have cycle associated w/it, check parent
                            cat.LoadSpan.Parent.Load = true;
                            cat = cat.Parent;
                        }
                    }

                    //check if cycle is associated with customer or customer's company
                    if (associatedWithCategoryOrCustomerCompany
                        || cycle == customer.ApprovalCycle
                        || cycle == company.ApprovalCycle)
                    {
                        // For example a cycle named "Finance" is listed as "Finance*"; the item
                        // value stays the plain identifier, which the click handler parses.
                        name += "*";
                    }

                    var item = new System.Web.UI.WebControls.ListItem(name, cycle.Identifier.ToString());
                    uxListBox_AdHocApprovalCycles.Items.Add(item);
                }

            }
            // Disabled whenever nothing is selected, which is the case right after the list is
            // first filled.
            uxButton_InitiateApproval.Enabled = !(uxListBox_AdHocApprovalCycles.SelectedIndex == -1);
        }

        protected void uxButton_InitiateApproval_Click(object sender, System.EventArgs e)
        {
            Fenvolia.cSupport.Entities.Collections.ApprovalCycleCollection adHocCycles = new Fenvolia.cSupport.Entities.Collections.ApprovalCycleCollection();

            //check to see if a new cycle was created
            bool cycleCreated = string.IsNullOrEmpty(uxHiddenField_NewCycleIdentifier.Value) ? false : true;

            //if cycle was created, new hidden field will have correct ID, otherwise the selected list value will
            string cycleIdentifier = cycleCreated ? uxHiddenField_NewCycleIdentifier.Value : uxListBox_AdHocApprovalCycles.SelectedValue;

            // int.Parse throws a FormatException if both the hidden field and the list selection
            // are empty.
            Fenvolia.cSupport.Entities.ApprovalCycle cycle = new Fenvolia.cSupport.Entities.ApprovalCycle(int.Parse(cycleIdentifier));
            adHocCycles.Add(cycle);
            
            //cycle isn't created yet if empty
            if (uxCheckBox_CreateNewCycle.Checked && string.IsNullOrEmpty(uxHiddenField_NewCycleIdentifier.Value))
            {
                // With the checkbox ticked and no new cycle yet, no approval starts; the client
                // function createNewCycle gets the chosen identifier, and once the hidden field
                // holds a value a click takes an initiate branch with cycleCreated true.
                System.Web.UI.ScriptManager.RegisterStartupScript(this, GetType(), "createNewCycle", string.Format("createNewCycle('{0}');", cycleIdentifier), true);
            }
            else if (IncidentIdentifier > 0)
            {
                // Only the incident branch requests extra data, the workflow groups; the change
                // and purchase branches build the entity from its identifier alone.
                Fenvolia.cSupport.Entities.LoadSpans.IncidentLoadSpan incidentLoadSpan = new Fenvolia.cSupport.Entities.LoadSpans.IncidentLoadSpan(false);
                incidentLoadSpan.IncidentWorkflowGroups.Load = true;

                Fenvolia.cSupport.Entities.Incident incident = new Fenvolia.cSupport.Entities.Incident(IncidentIdentifier, incidentLoadSpan);
                // Passes a representative built from the current rep's identifier, the one-cycle
                // collection, true, and cycleCreated.
                Fenvolia.cSupport.Services.IncidentService.InitiateApprovals(incident,
                    new Fenvolia.cSupport.Entities.SupportRepresentative(Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.SupportRepresentative.Identifier),
                    adHocCycles,
                    true,
                    cycleCreated);

                // For incident 42 the page runs "UpdateIncidentUI(42);" once it loads.
                System.Web.UI.ScriptManager.RegisterStartupScript(this, GetType(), "UpdateIncident", String.Format("UpdateIncidentUI({0});", IncidentIdentifier.ToString()), true);

            }
            else if (ChangeIdentifier > 0)
            {
                // Built from the identifier alone, with no load span, before being handed to the
                // change service.
                Fenvolia.cSupport.Entities.Change change = new Fenvolia.cSupport.Entities.Change(ChangeIdentifier);
                Fenvolia.cSupport.Services.ChangeService.InitiateApprovals(change,
                    new Fenvolia.cSupport.Entities.SupportRepresentative(Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.SupportRepresentative.Identifier),
                    adHocCycles,
                    true,
                    cycleCreated);

                // For change 7 the page runs "UpdateChangeUI(7);" once it loads.
                System.Web.UI.ScriptManager.RegisterStartupScript(this, GetType(), "UpdateChange", String.Format("UpdateChangeUI({0});", ChangeIdentifier.ToString()), true);
            }
            else if (PurchaseIdentifier > 0)
            {
                // Built from the identifier alone, with no load span, before being handed to the
                // purchase service.
                Fenvolia.cSupport.Entities.Purchase purchase = new Fenvolia.cSupport.Entities.Purchase(PurchaseIdentifier);
                Fenvolia.cSupport.Services.PurchaseService.InitiateApprovals(purchase,
                    new Fenvolia.cSupport.Entities.SupportRepresentative(Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.SupportRepresentative.Identifier),
                    adHocCycles,
                    true, 
                    cycleCreated);
                
                // For purchase 15 the page runs "UpdatePurchaseUI(15);" once it loads.
                System.Web.UI.ScriptManager.RegisterStartupScript(this, GetType(), "UpdatePurchase", String.Format("UpdatePurchaseUI({0});", PurchaseIdentifier.ToString()), true);
            }
        }
    }
}
