/*
 * Assigns one cost center and job function to a batch of customers or companies chosen elsewhere,
 * then closes its own window. The chosen identifiers survive postbacks as a comma-joined hidden
 * field. Hidden fields also carry the picked ids and display texts, which are restored into the
 * selector control on each postback. On submit, the query-string work item type decides which
 * entity is saved.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Web.Desktop.UserControls.QueryEngine.Actions;
using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Web.UI.Common.Dialogs
{
    public partial class AssociateCostCenter : ActionPageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // On first load the identifiers are stored for later postbacks: for example, ids 4
                // and 9 become "4,9", and a postback splits this back to "4" and "9". An empty
                // field leaves SelectedIdentifiers as it was.
                uxHiddenField_SelectedIdentifiers.Value = this.SelectedIdentifiers == null ? string.Empty : string.Join(",", this.SelectedIdentifiers);
            }
            else
            {
                //State persistor is in the hidden field
                if(uxHiddenField_SelectedIdentifiers.Value != string.Empty)
                    this.SelectedIdentifiers = uxHiddenField_SelectedIdentifiers.Value.Split(',');
            }
            
            if (this.Page.IsPostBack)
            {
                // Restoring the texts on every postback keeps the selector showing the user's
                // choice.
                uxCostCenterSelect.CostCenterText = uxHiddenField_CostCenterText.Value;
                uxCostCenterSelect.JobFunctionText = uxHiddenField_JobFunctionText.Value;
            }

        }

        protected void uxButton_Submit_Click(object sender, EventArgs e)
        {
            if (this.SelectedIdentifiers != null && this.SelectedIdentifiers.Length > 0)
            {

                if (Request.QueryString["workItemType"] != null)
                {
                    int costCenterId;
                    int jobFunctionId;
                    // If either id does not parse, the method returns before the close script is
                    // registered, so the dialog stays open.
                    if (!int.TryParse(uxHiddenField_CostCenterId.Value, out costCenterId) ||
                        !int.TryParse(uxHiddenField_JobFunctionId.Value, out jobFunctionId))
                        return;

                    // Any work item type other than these two cases saves nothing, but the window
                    // still closes.
                    switch (int.Parse(Request.QueryString["workItemType"]))
                    {
                        case Fenvolia.cSupport.Entities.QueryEngineModule.Customers:
                            foreach (var id in this.SelectedIdentifiers)
                            {
                                var customer = new Customer(int.Parse(id)) { CostCenter = new CostCenter(costCenterId), JobFunction = new JobFunction(jobFunctionId) };
                                // The name load flags are set on each entity before it is saved.
                                customer.LoadSpan.CostCenter.Name.Load = true;
                                customer.LoadSpan.JobFunction.Name.Load = true;
                                CustomerService.Save(customer);
                            }
                            break;
                        case Fenvolia.cSupport.Entities.QueryEngineModule.Companies:
                            foreach (var id in this.SelectedIdentifiers)
                            {
                                var company = new Company(int.Parse(id)) { CostCenter = new CostCenter(costCenterId), JobFunction = new JobFunction(jobFunctionId) };
                                company.LoadSpan.CostCenter.Name.Load = true;
                                company.LoadSpan.JobFunction.Name.Load = true;
                                CompanyService.Save(company);
                            }
                            break;
                    }
                }
            }

            // This runs even when no identifiers or no work item type were given.
            ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "closeAssociateCostCenters", "self.close();", true);
        }
    }
}
