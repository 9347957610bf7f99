/*
 * Lets a user pick a cost center, and then one of its job functions, from a tree, showing the
 * current choices in two labels beside link buttons. OnInit puts the control's stylesheet into the
 * page head, which must be a server control. Page_Load registers the client script file and a
 * global variable holding the control's client id prefix, and re-applies the label text. On the
 * first request only, it fills the tree from the cost center service. The tree holds cost center
 * nodes with job function children, each tagged by category, plus a "Remove" node with value "0"
 * at the start of each non-empty level.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Telerik.Web.UI;

namespace Fenvolia.cSupport.Web.UI.Common.UserControls
{
    public partial class CostCenterSelect : System.Web.UI.UserControl
    {
        #region properties -----------------------------------------------------
        private string _costCenterText;
        public string CostCenterText
        {
            get { return _costCenterText; }
            set
            {
                // Writes the label at once and again in Page_Load, so the text shows whether it is
                // set before or after load.
                _costCenterText = value;
                uxLabel_CostCenter.Text = value;
            }
        }

        private string _jobFunctionText;
        public string JobFunctionText
        {
            get { return _jobFunctionText; }
            set
            {
                _jobFunctionText = value;
                uxLabel_JobFunction.Text = value;
            }
        }

        /// <summary>
        /// Set-only; enables or disables both link buttons together.
        /// </summary>
        public bool LinksEnabled
        {
            set
            {
                uxLinkButton_CostCenter.Enabled = value;
                uxLinkButton_JobFunction.Enabled = value;
            }
        }
        #endregion properties --------------------------------------------------

        protected override void OnInit(EventArgs e)
        {
            // Controls can be added to the head only when it is runat="server". Without it,
            // Page.Header is null and the control stops here with this message.
            if (Page.Header == null)
            {
                throw new Exception("The head tag of the page must have runat=\"server\"");
            }

            LiteralControl css = new LiteralControl(
                    string.Format("{1}<link href=\"{0}\"  rel=\"stylesheet\" type=\"text/css\"/>",
                        ResolveUrl("CostCenterSelect.ascx.css"),
                        System.Environment.NewLine
                        )
                );

            // Inserting at index 0 puts this stylesheet before every other head element, so page
            // styles that come later can override it.
            Page.Header.Controls.AddAt(0, css);
            base.OnInit(e);
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // The include is keyed by name, so several instances on one page emit the script file
            // once.
            if (!Page.ClientScript.IsClientScriptIncludeRegistered("CostCenterSelectJavascript"))
            {
                Page.ClientScript.RegisterClientScriptInclude("CostCenterSelectJavascript",
                    ResolveClientUrl("~/Common/userControls/CostCenterSelect.ascx.js"));
            }

            // The fields hold only what was assigned during this request. On a postback where the
            // properties were not set again, the labels keep the text restored from view state.
            if (this.CostCenterText != null)
            {
                uxLabel_CostCenter.Text = this.CostCenterText;
            }
            if (this.JobFunctionText != null)
            {
                uxLabel_JobFunction.Text = this.JobFunctionText;
            }

            if (!Page.ClientScript.IsClientScriptBlockRegistered("CostCenterSelectClientIdScript"))
            {
                // Example: with ClientID "uxEditor_uxCostCenter", the page gets var
                // CostCenterSelectClientId = 'uxEditor_uxCostCenter_'. The trailing underscore
                // matches the separator that ASP.NET puts before child control ids.
                Page.ClientScript.RegisterClientScriptBlock(GetType(), "CostCenterSelectClientIdScript",
                    string.Format("var CostCenterSelectClientId = '{0}_';", ClientID), true);
            }

            if (!Page.IsPostBack)
            {
                // The tree is filled only on the first request; postbacks do not call
                // LoadCostCenters again.
                LoadCostCenters();
            }
        }

        private void LoadCostCenters()
        {
            // Only cost center names and their job functions' names are switched on in the span
            // before the fetch.
            CostCenterLoadSpan load = new CostCenterLoadSpan(false);
            load.Name.Load = true;
            load.JobFunctions.Name.Load = true;

            //bring back the costCenters and their jobFunctions
            CostCenterCollection costCenters = Services.CostCenterCollectionService.Get(load);

            //create "remove" option first
            if (costCenters.Count > 0)
            {
                // Example: center A with job functions X and Y, and center B with none, give the
                // root order Remove, A, B; A's children are Remove, X, Y, and B has none.
                RadTreeNode removeNode = new RadTreeNode("Remove", "0");
                removeNode.Category = EntityTypes.CostCenter.ToString();
                uxRadTreeView_CostCenters.Nodes.Add(removeNode);

            }

            foreach (CostCenter costCenter in costCenters)
            {
                //build the node for the costCenter
                RadTreeNode costCenterNode = new RadTreeNode(costCenter.Name, costCenter.Identifier.ToString());
                // Cost center and job function nodes both carry numeric identifiers as values, so
                // the category tells which kind a value refers to, including which "0" Remove node
                // was picked.
                costCenterNode.Category = EntityTypes.CostCenter.ToString();

                if (costCenter.JobFunctions.Count > 0)
                {
                    //create "remove" option first
                    RadTreeNode jobFunctionRemoveNode = new RadTreeNode("Remove", "0");
                    jobFunctionRemoveNode.Category = EntityTypes.JobFunction.ToString();
                    costCenterNode.Nodes.Add(jobFunctionRemoveNode);
                }

                //then add the nodes for the jobFunctions
                foreach (JobFunction jobFunction in costCenter.JobFunctions)
                {
                    RadTreeNode jobFunctionNode = new RadTreeNode(jobFunction.Name, jobFunction.Identifier.ToString());
                    jobFunctionNode.Category = EntityTypes.JobFunction.ToString();
                    costCenterNode.Nodes.Add(jobFunctionNode);
                }

                //add the node for this costCenter to the tree
                uxRadTreeView_CostCenters.Nodes.Add(costCenterNode);
            }
        }
    }
}
