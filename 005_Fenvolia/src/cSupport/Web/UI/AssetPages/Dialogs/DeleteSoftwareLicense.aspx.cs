/*
 * Deletes the software licenses chosen in a list view once the user confirms. Page_Load checks the
 * license-delete role and keeps the identifiers in a hidden field across postbacks. The confirm
 * handler deletes each license through SoftwareLicenseService and then registers the client-side
 * completion call.
 */
using System;
using mivaTix.Framework.Web;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Web.UI.Common;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Web.Desktop.UserControls.QueryEngine.Actions;

namespace Fenvolia.cSupport.Web.UI.AssetPages.Dialogs
{
    public class DeleteSoftwareLicense : ActionPageBase
    {
        protected System.Web.UI.HtmlControls.HtmlForm frmDelete;
        protected System.Web.UI.WebControls.Label lblConfirmDelete;
        protected System.Web.UI.WebControls.Button btnConfirmDelete;
        protected System.Web.UI.HtmlControls.HtmlInputHidden txtUnprocessedIdentifiers;

        protected void Page_Load(object sender, System.EventArgs e)
        {
            if (!CurrentRepProxyService.IsInRole(PermissionRoleTypes.License_Management_Delete))
            {
                Response.Redirect("~/ErrorPages/PermissionDenied.aspx", true);
            }

            // The first request seeds the hidden field from SelectedIdentifiers, and later
            // requests read the list back from it.
            if (txtUnprocessedIdentifiers.Value.Length > 0)
            {
                SelectedIdentifiers = txtUnprocessedIdentifiers.Value.Split(',');
            }
            else
            {
                txtUnprocessedIdentifiers.Value = string.Join(",", SelectedIdentifiers);
            }
        }

        protected void btnConfirmDelete_Click(System.Object sender, System.EventArgs e)
        {
            PerformDeletion();
        }

        /// <summary>
        /// Every listed license is deleted, and each identifier must parse as an integer. Nothing
        /// is done when the list is null or empty.
        /// </summary>
        private void PerformDeletion()
        {
            if ((SelectedIdentifiers != null) && (SelectedIdentifiers.Length > 0))
            {
                SoftwareLicense license = null;

                foreach (string identifier in SelectedIdentifiers)
                {
                    license = new SoftwareLicense(int.Parse(identifier));

                    SoftwareLicenseService.Delete(license);
                }

                Page.ClientScript.RegisterClientScriptBlock(GetType(), "closeWindowJS", "<script type=\"text/javascript\" language=\"JavaScript\">cSupport.ViewAction.complete();</script>");
            }
        }
    }
}
