/*
 * Confirms and runs deletion of the survey requests or responses chosen in a query view action.
 * Page_Load checks the delete permission, requires the type query value, and sets the prompt once.
 * It also round-trips the selected identifiers through a hidden comma-separated field so they
 * survive the confirm postback. The confirm handler then deletes through the survey proxy and
 * registers script that completes the view action.
 */
using System;
using System.Web.UI.HtmlControls;
using System.Collections;
using cSupport = Fenvolia.cSupport;
using Fenvolia.Exceptions;
using Fenvolia.cSupport.Data.Proxy;

namespace Fenvolia.cSupport.Web.UI.Common.dialogs
{
    public class DeleteSurvey : Fenvolia.cSupport.Web.Desktop.UserControls.QueryEngine.Actions.ActionPageBase
    {
        #region Controls

        protected System.Web.UI.WebControls.Label lblConfirmDelete;
        protected System.Web.UI.WebControls.Button btnConfirmDelete;
        protected HtmlTableRow trConfirmDelete;
        protected HtmlInputHidden txtUnprocessedIdentifiers;
        protected HtmlInputHidden txtIsInitialLoad;

        #endregion

        #region Fields

        /// <summary>
        /// Set from the query string on every load, so the confirm handler, which runs after Load,
        /// sees it.
        /// </summary>
        private string type;

        #endregion

        #region Methods

        private void Page_Load(object sender, EventArgs e)
        {
            if (!CurrentRepProxyService.IsInRole(global::mivaTix.Framework.Web.PermissionRoleTypes.Survey_Request_And_Response_Delete))
            {
                // Passing true ends the current response, so nothing below runs for a user without
                // the permission.
                Response.Redirect("~/ErrorPages/PermissionDenied.aspx", true);
            }

            //Determines and sets the type of survey we are deleting
            type = Request.QueryString["type"];
            // A missing or empty type stops the page with an exception rather than guessing which
            // kind to delete.
            if (type == null || type == string.Empty)
            {
                throw new FenvoliaConstraintException("The type QueryString was not passed correctly");
            }

            if (txtIsInitialLoad.Value == "True")
            {
                //This is done to prevent the user from selecting a
                //survey and receiving the wrong message when running the delete action
                if (type == "Response")
                {
                    // Only the exact, case-sensitive value "Response" counts as responses; every
                    // other type is treated as requests, here and in the delete.
                    lblConfirmDelete.Text = "OK to delete the selected survey responses?";
                }
                else
                {
                    lblConfirmDelete.Text = "OK to delete the selected survey request?";
                }
                // Flipping the value to "False" keeps the prompt from being set again on later
                // posts.
                txtIsInitialLoad.Value = "False";
            }
            //Loads the selected identifiers that were trimmed from the action processing
            if (txtUnprocessedIdentifiers.Value.Length > 0)
            {
                // On later posts the hidden field wins: "4,9" restores SelectedIdentifiers as "4"
                // and "9".
                SelectedIdentifiers = txtUnprocessedIdentifiers.Value.Split(',');
            }
            else
            {
                // On the first pass the identifiers are saved as a comma-joined string for the
                // confirm postback.
                txtUnprocessedIdentifiers.Value = String.Join(",", SelectedIdentifiers);
            }

        }

        #region Web Form Designer generated code

        override protected void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// Required method for Designer support - do not modify the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnConfirmDelete.Click += new System.EventHandler(this.btnConfirmDelete_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

        private void btnConfirmDelete_Click(object sender, EventArgs e)
        {
            // A null or empty selection skips deletion, but the completion script below still
            // runs. The proxy is disposed when the using block ends.
            if (SelectedIdentifiers != null && SelectedIdentifiers.Length > 0)
            {
                using (SurveyProxyService proxy = new SurveyProxyService())
                {
                    ArrayList identifiers = new ArrayList(this.SelectedIdentifiers);

                    if (type == "Response")
                    {

                            proxy.DeleteSurveyResponse(identifiers);
                    }
                    else
                    {
                        proxy.DeleteSurveyRequest(identifiers);
                    }
                }
            }

            this.Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "closeWindowJS", "<script type=\"text/javascript\" language=\"JavaScript\">cSupport.ViewAction.complete();</script>");
        }

        #endregion
    }
}
