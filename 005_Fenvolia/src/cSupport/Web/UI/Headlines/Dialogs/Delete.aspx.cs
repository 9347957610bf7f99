/*
 * Confirmation dialog that deletes a batch of headlines whose identifiers come from
 * SelectedIdentifiers. The list is carried across postbacks in a comma-separated hidden input, and
 * after deletion a client script tells the calling view the action is complete.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using mivaTix.Framework.Web;
using Fenvolia.cSupport.Web.Desktop.UserControls.QueryEngine.Actions;
using Fenvolia.cSupport.Services;
using Fenvolia.Exceptions;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Data.Proxy;

namespace Fenvolia.cSupport.Web.UI.Headlines.Dialogs
{
	public partial class Delete : ActionPageBase
	{
	
		private void Page_Load(object sender, System.EventArgs e)
		{
            //Checking for Permissions
            if (!CurrentRepProxyService.IsInRole(PermissionRoleTypes.Headline_Delete))
            {
                // Without the delete role the user is redirected, and nothing is loaded or
                // deleted.
                Response.Redirect("~/ErrorPages/PermissionDenied.aspx");
                return;
            }

			//callback control is not data bound when loading, it must be manually loaded here...
			if(txtUnprocessedIdentifiers.Value.Length > 0)
			{
				// On postbacks the hidden input holds the list written on the first load; for
				// example "4,9" restores identifiers 4 and 9.
				SelectedIdentifiers = txtUnprocessedIdentifiers.Value.Split(',');
			}
			else
			{
				// On the first load the identifiers are written into the hidden input so later
				// postbacks can restore them.
				txtUnprocessedIdentifiers.Value = String.Join(",", SelectedIdentifiers);
			}
		}

		private void btnConfirmDelete_Click(object sender, System.EventArgs e)
		{
            PerformDeletion();
        }
    

        #region Delete
        /// <summary>
		/// Deletes all of the selected headlines after awaiting confirmation from the user. the view will close if the
        /// headlines are deleted successfully.
		/// </summary>
        private void PerformDeletion()
        {
            // With no identifiers nothing happens, and the completion script is not sent either.
            if ((SelectedIdentifiers != null) && (SelectedIdentifiers.Length > 0))
            {
                foreach (string identifier in SelectedIdentifiers)
                {
                    try
                    {
                        // Each headline is deleted separately by its identifier. A parse error or
                        // a failed delete is published together with the identifier, and the loop
                        // moves on to the next one.
                        HeadlineService.Delete(new Headline(int.Parse(identifier)));
                    }
                    catch (Exception ex)
                    {
                        FenvoliaException gException = new FenvoliaException("Unable to delete specified Headline", ex);
                        gException.AdditionalInformation.Add("Headline Identifier", identifier);

                        ExceptionManager.Publish(gException);
                    }
                }

                // The completion script is sent even if some deletions failed. The script tags are
                // written into the string because this overload does not add them.
                this.Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "closeWindowJS", "<script type=\"text/javascript\" language=\"JavaScript\">cSupport.ViewAction.complete();</script>");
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
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
			btnConfirmDelete.Click +=new EventHandler(btnConfirmDelete_Click);
		}
		#endregion
	}
}
