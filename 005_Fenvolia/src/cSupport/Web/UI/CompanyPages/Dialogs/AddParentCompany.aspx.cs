using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Web.Desktop.UserControls.QueryEngine.Actions;
using Fenvolia.cSupport.Web.UI.Common;
using System.Text;

namespace Fenvolia.cSupport.Web.UI.CompanyPages.Dialogs
{
    /// <summary>
    /// Summary description for AddParentCompany.
    /// </summary>
    public class AddParentCompany : ActionPageBase
    {
        #region control declarations
        protected HtmlForm form1;
        protected ScriptManager ScriptManager1;
        protected UpdatePanel uxUpdatePanel_Main;
        protected HiddenField uxHiddenField_SelectedIdentifiers;
        protected HiddenField uxHiddenField_ParentCompanyIdentifier;
        protected HtmlInputHidden txtUnprocessedIdentifiers;
        #endregion

        #region Protected Members

        /// <summary>
        /// Page load. Used for keeping the selected companies.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Display any state.
            if (txtUnprocessedIdentifiers.Value.Length > 0)
            {
                // The hidden field carries the comma-separated company IDs across postbacks. When
                // it has a value it replaces SelectedIdentifiers; otherwise the current
                // identifiers are written into it.
                SelectedIdentifiers = txtUnprocessedIdentifiers.Value.Split(',');
            }
            else // If there are none.
            {
                //  load them in the text field
                txtUnprocessedIdentifiers.Value = string.Join(",", SelectedIdentifiers);
            }
        }

        /// <summary>
        /// When the parent company is selected, make it the parent of the children, and close.
        /// </summary>
        protected void uxHiddenField_ParentCompanyIdentifier_OnValueChanged(object sender, EventArgs e)
        {
            // The parent company
            Company parentCompany = new Company(int.Parse(uxHiddenField_ParentCompanyIdentifier.Value));

            // If a parent was selected and we have children, perform the action, close and refresh
            if (null != SelectedIdentifiers && SelectedIdentifiers.Length != 0 && !parentCompany.IsNew)
            {
                // Track our changes
                CompanyAuditHistory auditHistory = new CompanyAuditHistory();
                
                // The shared datetime and rep
                auditHistory.CreatedDate = DateTime.Now;
                // One audit entry covers the whole batch. It is recorded against the parent
                // company and owned by the current rep.
                auditHistory.Owner = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
                auditHistory.Company = new Company(parentCompany.Identifier);

                // Used to smart output semicolon
                StringBuilder builder = new StringBuilder();
                // Suppresses the newline before the first line. For children A and B the entry
                // reads "- Added to Children: A." and "- Added to Children: B." on separate lines.
                bool first = true;

                // Go through the companies
                foreach (string childId in SelectedIdentifiers)
                {
                    // Our current child
                    Company childCompany = new Company(int.Parse(childId));

                    // If for some reason we are trying to set itself as a child, skip.
                    if (childCompany.Identifier != parentCompany.Identifier)
                    {
                        // The child is saved with only the parent's identifier. The name load
                        // flags are set before Save, and the child's name is read afterwards for
                        // the audit text.
                        childCompany.Parent = new Company(parentCompany.Identifier);
                        childCompany.LoadSpan.Parent.Name.Load = true;
                        childCompany.LoadSpan.Name.Load = true;
                        CompanyService.Save(childCompany);

                        // Output the changes 
                        builder.AppendFormat(
                            "{0}- Added to Children: {1}.",
                            first ? string.Empty : System.Environment.NewLine,
                            childCompany.Name);

                        first = false;
                    }
                }

                //.NET 3.5 did not have the String.IsNullOrWhiteSpace, use IsNullOrEmpty        
                auditHistory.Entry = builder.ToString();
                // The text is empty when every selected ID equals the parent, and then no audit
                // entry is saved.
                if (!string.IsNullOrEmpty(auditHistory.Entry))
                {
                    CompanyAuditHistoryService.Save(auditHistory);
                }
            }

            // Close
            ScriptManager.RegisterStartupScript(Page, GetType(), "closeAddParentCompany", "cSupport.ViewAction.complete();", true);
        }

        #endregion
    }
}
