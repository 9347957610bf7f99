/*
 * Deletes the customers picked in a query view once the rep confirms. Page_Load sends reps without
 * the Customer_Delete role to the permission-denied page and keeps the picked ids in a hidden
 * field across postbacks. The confirm button deletes each id in turn and then registers the
 * completion script.
 */
using System;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Web.Desktop.UserControls.QueryEngine.Actions;

namespace Fenvolia.cSupport.Web.UI.CustomerPages.Dialogs
{
	/// <summary>
	/// Summary description for Delete.
	/// </summary>
	public class Delete : ActionPageBase
	{
		protected System.Web.UI.WebControls.Label lblConfirmDelete;
		protected System.Web.UI.WebControls.Button btnConfirmDelete;
		protected System.Web.UI.HtmlControls.HtmlInputHidden txtUnprocessedIdentifiers;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!CurrentRepProxyService.IsInRole(global::mivaTix.Framework.Web.PermissionRoleTypes.Customer_Delete))
			{
				// Passing true ends the response, so the rest of the page does not run for a rep
				// lacking the role.
				Response.Redirect("~/ErrorPages/PermissionDenied.aspx",true);
			}
			if(txtUnprocessedIdentifiers.Value.Length > 0)
			{
				SelectedIdentifiers = txtUnprocessedIdentifiers.Value.Split(',');
			}
			else
			{
				txtUnprocessedIdentifiers.Value = string.Join(",",SelectedIdentifiers);
			}
		}

		private void btnConfirmDelete_Click(object sender, System.EventArgs e)
		{
			PerformDeletion();
		}

		private void PerformDeletion()
		{
			if(SelectedIdentifiers != null && SelectedIdentifiers.Length > 0)
			{
				foreach(string entryIdentifier in SelectedIdentifiers)
				{
					// Each customer is built from its id alone. A non-numeric id makes int.Parse
					// throw, leaving earlier deletions done and the completion script
					// unregistered.
					CustomerService.Delete(new Entities.Customer(int.Parse(entryIdentifier)));
				}
				string closeWindow = @"<script type=""text/javascript"" language=""JavaScript"">cSupport.ViewAction.complete();</script>";
				Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "closeWindowJS", closeWindow);
			}
		}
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
			this.btnConfirmDelete.Click += new System.EventHandler(this.btnConfirmDelete_Click);
		}
		#endregion
	}
}
