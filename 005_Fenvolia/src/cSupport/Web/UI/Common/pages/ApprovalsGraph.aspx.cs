/*
 * Picks one work item from the query string, collects the workflow group Guids of its approvals,
 * and passes them to a Silverlight control as init parameters. Incidents, changes and purchases
 * follow the same steps with their own service and load span. If none of the ids is given, the
 * control gets "none".
 */
#region Using Directives

using System;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.UI.SilverlightControls;

using Fenvolia;
using Fenvolia.cSupport;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Web.UI;

#endregion Using Directives

namespace Fenvolia.cSupport.Web.UI.Common.pages
{
    public class ApprovalsGraph : LicensedPageBase
    {
        protected HtmlForm form1;
        protected ScriptManager uxScriptManager;
        protected HtmlGenericControl uxDiv_Wrapper;
        protected Silverlight uxSilverlight_ApprovalGraph;

        #region Events

        protected void Page_Load(object sender, EventArgs e)
        {
            // The init parameters are set only on the first load.
            if (!IsPostBack)
            {
                // A missing id stays 0, which the branches below treat as not given. A non-numeric
                // id throws.
                int incidentID = 0;
                if (!String.IsNullOrEmpty(Request.QueryString["IncidentID"]))
                {
                    incidentID = Int32.Parse(Request.QueryString["IncidentID"]);
                }

                int changeID = 0;
                if (!String.IsNullOrEmpty(Request.QueryString["ChangeID"]))
                {
                    changeID = Int32.Parse(Request.QueryString["ChangeID"]);
                }

                int purchaseID = 0;
                if (!String.IsNullOrEmpty(Request.QueryString["PurchaseID"]))
                {
                    purchaseID = Int32.Parse(Request.QueryString["PurchaseID"]);
                }

                // Only one item is used, checked in this order: incident, then change, then
                // purchase. A request with both IncidentID and ChangeID graphs the incident.
                if (incidentID > 0)
                {
                    IncidentLoadSpan incidentLS = new IncidentLoadSpan();
                    // The load span asks only for the workflow group Guids, which is all the loop
                    // below reads.
                    incidentLS.IncidentWorkflowGroups.WorkflowGroupGuid.Load = true;

                    // Load the incident
                    Incident incident = IncidentService.Get(incidentID, incidentLS);

                    // Create the initialization parameters that'll be passed to the Silverlight control
                    StringBuilder workflowGroupGuids = new StringBuilder();
                    foreach (IncidentWorkflowGroup incidentWorkflowGroup in incident.IncidentWorkflowGroups)
                    {
                        // Guids are joined with colons and the last one is trimmed, so two groups
                        // give "WorkflowGroupGuid=g1:g2". An item with no groups gives
                        // "WorkflowGroupGuid=" with nothing after it.
                        workflowGroupGuids.AppendFormat("{0}:", incidentWorkflowGroup.WorkflowGroupGuid.ToString());
                    }
                    uxSilverlight_ApprovalGraph.InitParameters = String.Format("WorkflowGroupGuid={0}", workflowGroupGuids.ToString().TrimEnd(':'));
                }
                else if (changeID > 0)
                {
                    ChangeLoadSpan changeLS = new ChangeLoadSpan();
                    changeLS.ChangeWorkflowGroups.WorkflowGroupGuid.Load = true;

                    // Load the change
                    Change change = ChangeService.Get(changeID, changeLS);

                    // Create the initialization parameters that'll be passed to the Silverlight control
                    StringBuilder workflowGroupGuids = new StringBuilder();
                    foreach (ChangeWorkflowGroup changeWorkflowGroup in change.ChangeWorkflowGroups)
                    {
                        workflowGroupGuids.AppendFormat("{0}:", changeWorkflowGroup.WorkflowGroupGuid.ToString());
                    }
                    uxSilverlight_ApprovalGraph.InitParameters = String.Format("WorkflowGroupGuid={0}", workflowGroupGuids.ToString().TrimEnd(':'));
                }
                else if (purchaseID > 0)
                {
                    PurchaseLoadSpan purchaseLS = new PurchaseLoadSpan();
                    purchaseLS.PurchaseWorkflowGroups.WorkflowGroupGuid.Load = true;

                    // Load the purchase
                    Purchase purchase = PurchaseService.Get(purchaseID, purchaseLS);

                    // Create the initialization parameters that'll be passed to the Silverlight control
                    StringBuilder workflowGroupGuids = new StringBuilder();
                    foreach (PurchaseWorkflowGroup purchaseWorkflowGroup in purchase.PurchaseWorkflowGroups)
                    {
                        workflowGroupGuids.AppendFormat("{0}:", purchaseWorkflowGroup.WorkflowGroupGuid.ToString());
                    }
                    uxSilverlight_ApprovalGraph.InitParameters = String.Format("WorkflowGroupGuid={0}", workflowGroupGuids.ToString().TrimEnd(':'));
                }
                else
                {
                    // Used when no valid id was given.
                    uxSilverlight_ApprovalGraph.InitParameters = "WorkflowGroupGuid=none";
                }
            }
        }

        #endregion Events

    }
}
