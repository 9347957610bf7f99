/*
 * Deletes the dynamic inventory scans chosen for an action and then tells the client-side view
 * action that it is done. The chosen identifiers are kept in a hidden field so they survive the
 * confirm button's postback. The click handler then deletes each qualifying scan one at a time.
 */
#region Using Directives

using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Web.Desktop.UserControls.QueryEngine.Actions;
using mivaTix.Framework.Web;

#endregion

namespace Fenvolia.cSupport.Web.UI.Common.AssetPages.Dialogs
{
    /// <summary>
    /// Allows support reps to delete dynamic inventory scans.
    /// </summary>
    public class DeleteAssetScan : ActionPageBase
    {
        #region Controls
        protected Label lblConfirmDelete;
        protected Button btnConfirmDelete;
        /// <summary>
        /// Holds a comma-joined copy of SelectedIdentifiers: written on the first load and read
        /// back on each postback.
        /// </summary>
        protected HtmlInputHidden txtUnprocessedIdentifiers;
        #endregion Controls

        #region Event Handlers
        
        /// <summary>
        /// Checks the permission and keeps the selected identifiers across postbacks.
        /// </summary>
        /// <param name="sender">The object that raised the event.</param>
        /// <param name="e">The event arguments.</param>
        private void Page_Load(object sender, EventArgs e)
        {
            // Reps without the Asset_Scan_Delete role are redirected, and the response ends there.
            if (!CurrentRepProxyService.IsInRole(
                    PermissionRoleTypes.Asset_Scan_Delete))
            {
                Response.Redirect("~/ErrorPages/PermissionDenied.aspx", true);
            }

            // A non-empty hidden field means the identifiers were already saved, so they are
            // restored from it rather than overwritten. For example, 12:0,15:0 becomes the two
            // entries 12:0 and 15:0.
            if (txtUnprocessedIdentifiers.Value.Length > 0)
            {
                SelectedIdentifiers = txtUnprocessedIdentifiers.Value.Split(',');
                return;
            }
            // When SelectedIdentifiers is empty the joined value is an empty string, so the next
            // load takes this branch again.
            txtUnprocessedIdentifiers.Value = string.Join(",", SelectedIdentifiers);
        }

        /// <summary>
        /// Deletes the selected dynamic scans and completes the view action.
        /// </summary>
        /// <param name="sender">The object that raised the event.</param>
        /// <param name="e">The event arguments.</param>
        private void btnConfirmDelete_Click(object sender, EventArgs e)
        {
            if (SelectedIdentifiers != null && SelectedIdentifiers.Length > 0)
            {
                foreach (String att in SelectedIdentifiers)
                {
                    // A failure for one identifier is swallowed by the empty catch, and the loop
                    // moves on to the next one; for example, an entry without a colon.
                    try
                    {
                        // Each identifier has the form scanId:value. The scan is deleted only when
                        // the part after the colon parses as an integer of zero or less, so 12:0
                        // deletes scan 12 and 12:3 is skipped.
                        string[] delVals = att.Split(':');
                        var intVal = 0;

                        if ((int.TryParse(delVals[1], out intVal) && intVal <= 0)
                            && (int.TryParse(delVals[1], out intVal) && intVal <= 0))
                        {
                            DynamicScanService.Delete(new DynamicScan(int.Parse(delVals[0])));
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
                // Registered only when there were identifiers. The script calls
                // cSupport.ViewAction.complete on the client.
                Page.ClientScript.RegisterClientScriptBlock(GetType(), "closeWindowJS", "<script type=\"text/javascript\" language=\"JavaScript\">cSupport.ViewAction.complete();</script>");
            }
        }
        #endregion Event Handlers

        #region Web Form Designer generated code

        #region OnInit

        /// <summary>
        /// Raises the Init event to initialize the contained controls. 
        /// </summary>
        /// <param name="e">E.</param>
        protected override void OnInit(EventArgs e)
        {
            // Handlers are attached before base.OnInit, so Load and Click are wired before those
            // events fire.
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            Load += Page_Load;
            btnConfirmDelete.Click += btnConfirmDelete_Click;
        }

        #endregion OnInit

        #endregion Web Form Designer generated code
    }
}
