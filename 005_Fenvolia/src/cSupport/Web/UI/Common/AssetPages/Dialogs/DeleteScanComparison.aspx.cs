using System;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Web.Desktop.UserControls.QueryEngine.Actions;
using mivaTix.Framework.Web;

namespace Fenvolia.cSupport.Web.UI.Common.AssetPages.Dialogs
{
    /// <summary>
    /// Confirmation dialog that deletes every selected scan comparison at once. The delete role is
    /// required.
    /// </summary>
    public class DeleteScanComparison : ActionPageBase
    {
        #region Protected Members

        protected System.Web.UI.HtmlControls.HtmlForm uxForm_DeleteScanComparison;
        protected System.Web.UI.HtmlControls.HtmlTableCell uxtd_Delete;
        protected System.Web.UI.WebControls.Label uxlbl_MultipleDelete;
        protected System.Web.UI.WebControls.Button uxButton_ConfirmDelete;
        protected System.Web.UI.WebControls.Button uxButton_DenyDelete;
        protected System.Web.UI.HtmlControls.HtmlInputHidden txtSelectedIdentifiers;

        #endregion

        #region Events

        /// <summary>
        /// Page load event, handles initial load of the page.
        /// </summary>
        /// <param name="sender">The control which fired this event.</param>
        /// <param name="e">Arguments for the event.</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Check for permissions to be here.
            if (!CurrentRepProxyService.IsInRole(PermissionRoleTypes.Asset_Scan_Delete))
            {
                // Redirect to the permission denied page.
                Response.Redirect("~/ErrorPages/PermissionDenied.aspx", true);
            }

            // The permission redirect passes true and ends the response, so this point is reached
            // only with the delete role.
            if (!this.IsPostBack)
            {
                // Store the selected identifiers in a hidden field
                txtSelectedIdentifiers.Value = (SelectedIdentifiers == null) ? String.Empty : string.Join(",", SelectedIdentifiers);
            }
            else
            {
                // On postback the identifiers are restored from the hidden field so the confirm
                // handler loops over the same list. Each entry must parse as an int. A bad entry
                // throws partway through, and deletions already made stay done.
                if (txtSelectedIdentifiers.Value != String.Empty)
                    SelectedIdentifiers = (txtSelectedIdentifiers.Value.Split(','));
            }
        }

        /// <summary>
        /// Event handler called when delete is confirmed by user.
        /// </summary>
        /// <param name="sender">Reference to the button which fired this event.</param>
        /// <param name="e">EventArgs.</param>
        protected void uxButton_ConfirmDelete_Click(object sender, EventArgs e)
        {
            // Loop over our selected identifiers for deletion.
            foreach (string scanComparisonIdentifier in SelectedIdentifiers)
            {
                // Delete this scan comparison.
                ScanComparisonService.Delete(new ScanComparison(Int32.Parse(scanComparisonIdentifier)));
            }

            // Add the javascript for closing down our delete request page.
            Page.ClientScript.RegisterStartupScript(GetType(), "startupJS", "<script type=\"text/javascript\" language=\"JavaScript\">cSupport.ViewAction.complete();</script>");
        }

        #endregion
    }
}
