/*
 * Confirmation dialog that deletes a set of knowledge entries, open only to knowledge approvers.
 * The entry IDs come from SelectedIdentifiers and travel across postbacks as a comma-separated
 * list in the hidden txtUnprocessedIdentifiers field. Page_Load checks permission and syncs the
 * list on every request. Clicking btnConfirmDelete deletes each entry and then asks the parent
 * window to complete the action.
 */
using System;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Web.Desktop.UserControls.QueryEngine.Actions;
using Fenvolia.Exceptions;

namespace Fenvolia.cSupport.Web.UI.KBasePages.Dialogs
{
    public class Delete : ActionPageBase
    {
        #region Controls

        protected Label lblConfirmDelete;
        protected Button btnConfirmDelete;
        /// <summary>
        /// Keeps the selected IDs between the first request and the confirming postback.
        /// </summary>
        protected HtmlInputHidden txtUnprocessedIdentifiers;

        #endregion

        #region Page Event Handlers

        /// <summary>
        /// Page Load event handler.
        /// </summary>
        /// <param name="sender">Object firing the event.</param>
        /// <param name="e">Event args.</param>
        private void Page_Load(object sender, EventArgs e)
        {
            // ensure user has permissions
            if (false == CurrentRepProxyService.SupportRepresentative.IsKnowledgeApprover)
            {
                // Passing true ends the response here, so nothing below runs for a user who is not
                // an approver.
                Response.Redirect("~/ErrorPages/PermissionDenied.aspx", true);
            }

            //obtain identifiers
            if (txtUnprocessedIdentifiers.Value.Length > 0)
            {
                // On postback the hidden field is the source of the IDs: the value 12,15 becomes
                // the array 12 and 15.
                SelectedIdentifiers = txtUnprocessedIdentifiers.Value.Split(new char[] { ',' });
            }
            else
            {
                // On the first request the field is empty, so it is filled from
                // SelectedIdentifiers for the confirming postback.
                txtUnprocessedIdentifiers.Value = string.Join(",", SelectedIdentifiers);
            }
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// btnConfirmDelete button Click handler.
        /// </summary>
        /// <param name="sender">Object firing the event.</param>
        /// <param name="e">Event arguments.</param>
        private void btnConfirmDelete_Click(object sender, EventArgs e)
        {
            PerformDeletion();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Performs bulk deletion of selected Knowledge Entries
        /// </summary>
        private void PerformDeletion()
        {
            // When there are no IDs, nothing is deleted and no completion script is sent.
            if (null != SelectedIdentifiers && SelectedIdentifiers.Length > 0)
            {
                // The completion script after the loop is registered even if some deletions
                // failed.
                foreach (string selectedID in SelectedIdentifiers)
                {
                    // Each ID has its own try, so an unparsable ID or a failed delete is published
                    // with that ID and the loop goes on with the rest.
                    try
                    {
                        // delete Knowledge Entry
                        KnowledgeEntryService.Delete(new KnowledgeEntry(int.Parse(selectedID)));
                    }
                    catch (Exception ex)
                    {
                        ExceptionManager.Publish(new FenvoliaException("Unable to delete specified Knowledge Entry", ex) { AdditionalInformation = { { "Knowledge Entry Identifier", selectedID } } });
                    }
                }

                // call client-side complete method on parent window
                Page.ClientScript.RegisterClientScriptBlock(GetType(), "closeWindowJS", "<script language=\"JavaScript\">cSupport.ViewAction.complete();</script>");
            }
        }

        #endregion

        #region Web Form Designer generated code

        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        ///		Required method for Designer support - do not modify
        ///		the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
            btnConfirmDelete.Click += new System.EventHandler(this.btnConfirmDelete_Click);
        }
        #endregion
    }
}
