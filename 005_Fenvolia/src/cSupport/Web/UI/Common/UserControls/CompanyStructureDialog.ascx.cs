/*
 * Shows a company's structure as a tree inside a client-side dialog. ShowCompanyStructureDialog
 * stores the company and root identifiers in view state, binds the tree to the companies returned
 * for that company, expands every node, registers a script that opens the dialog and refreshes the
 * update panel. While binding, NodeDataBound compares each node's value with CompanyIdentifier to
 * mark the current company. OnInit puts the stylesheet link into the page head, and Page_Load
 * registers the script include.
 */
#region References
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Services;
using Fenvolia.Web.UI.WebControls;
using Fenvolia.Web.UI;
using System.Web.UI.HtmlControls;
using Telerik.Web.UI;
#endregion

namespace Fenvolia.cSupport.Web.UI.Common.UserControls
{
    public partial class CompanyStructureDialog : UserControl
    {
        #region Public Properties
        /// <summary>
        /// Kept in view state so it survives postbacks; reads 0 if it was never set.
        /// </summary>
        public int CompanyIdentifier
        {
            get
            {
                int rv = 0;
                if (ViewState["CompanyIdentifier"] != null)
                {
                    rv = (int)ViewState["CompanyIdentifier"];
                }
                return rv;
            }
            set
            {
                ViewState["CompanyIdentifier"] = value;
            }
        }
        /// <summary>
        /// Uses the same view-state pattern and also reads 0 when unset.
        /// </summary>
        public int RootIdentifier
        {
            get
            {
                int rv = 0;
                if (ViewState["RootIdentifier"] != null)
                {
                    rv = (int)ViewState["RootIdentifier"];
                }
                return rv;
            }
            set
            {
                ViewState["RootIdentifier"] = value;
            }
        }
        #endregion

        #region Event Handlers
        protected override void OnInit(EventArgs e)
        {
            var pageHeader = Page.Header;
            if (pageHeader == null)
            {
                // Page.Header is null unless the head tag runs on the server, and the stylesheet
                // link below needs it.
                throw new Exception("The head tag of the page must have runat=\"server\"");
            }
            var language = new LiteralControl($"{Environment.NewLine}<link href=\"{ResolveUrl("CompanyStructureDialog.ascx.css")}\"  rel=\"stylesheet\" type=\"text/css\"/>");
            // Index 0 puts the link ahead of the rest of the head, so later stylesheets there can
            // override its rules.
            Page.Header.Controls.AddAt(0, language);
            base.OnInit(e);
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            //Setup javascript
            if (!Page.ClientScript.IsClientScriptIncludeRegistered("CompanyStructureDialogJavascript"))
            {
                // The key check keeps the include to one copy even when a page holds several of
                // these controls.
                Page.ClientScript.RegisterClientScriptInclude("CompanyStructureDialogJavascript", ResolveClientUrl("CompanyStructureDialog.ascx.js"));
            }
        }

        public void ShowCompanyStructureDialog(Company company, Company root)
        {
            // This must be set before DataBind, because NodeDataBound reads it for each node.
            CompanyIdentifier = company.Identifier;
            RootIdentifier = root.Identifier;
            uxRadTreeView_CompanyStructure.DataSource = CompanyCollectionService.GetCompaniesForCompany(new Company(company.Identifier));
            uxRadTreeView_CompanyStructure.DataBind();
            uxRadTreeView_CompanyStructure.ExpandAllNodes();

            //Set it as a startup script so that it happens after other calls have been made to postback
            ScriptManager.RegisterStartupScript(Page, Page.GetType(), "showCompanyStructureDialogDialog", String.Format("FenvoliaDialog.open('{0}');", uxFenvoliaDialog_CompanyStructure.ClientID), true);

            //Update
            uxUpdatePanel_Details.Update();
        }
        #endregion

        #region Additional Event Handlers
        protected void uxButton_Close_Click(object sender, EventArgs e)
        {
        }

        protected void uxRadTreeView_CompanyStructure_NodeDataBound(object sender, RadTreeNodeEventArgs e)
        {
            // If CompanyIdentifier is 42, the node with value "42" gets " radTreeNode_Active"
            // appended, and the leading space keeps it apart from existing classes; int.Parse
            // throws if a value is not an integer.
            if (int.Parse(e.Node.Value) == CompanyIdentifier)
            {
                e.Node.CssClass += " radTreeNode_Active";
            }
        }
        #endregion
    }
}
