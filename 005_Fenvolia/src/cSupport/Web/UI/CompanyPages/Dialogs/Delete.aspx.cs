namespace Fenvolia.cSupport.Web.UI.CompanyPages.Dialogs
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Fenvolia.cSupport.Data;
	using Fenvolia.cSupport.Entities;
	using Fenvolia.cSupport.Services;
	using Fenvolia.cSupport.Web.Desktop.UserControls.QueryEngine.Actions;

	/// <summary>
	/// Summary description for Delete.
	/// </summary>
	public class Delete : ActionPageBase
	{
		protected System.Web.UI.WebControls.Label lblConfirmDelete;
		protected System.Web.UI.WebControls.Button btnConfirmDelete;
		protected HtmlInputHidden txtUnprocessedIdentifiers;

		private void Page_Load(object sender, System.EventArgs e)
		{
		    // The redirect ends the request, so nothing is deleted without the DeleteCompany role.
		    if (!Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.IsInRole(global::mivaTix.Framework.Web.PermissionRoleTypes.Customer_Delete))
			{
				Response.Redirect("~/ErrorPages/PermissionDenied.aspx", true);
			}

			// The hidden field keeps the selected company ids across the confirm postback.
			if (txtUnprocessedIdentifiers.Value.Length > 0)
				SelectedIdentifiers = txtUnprocessedIdentifiers.Value.Split(',');
			else
				txtUnprocessedIdentifiers.Value = String.Join(",", SelectedIdentifiers);
		}

		private void btnConfirmDelete_Click(object sender, System.EventArgs e)
		{
			PerformDeletion();
		}

		private void PerformDeletion()
		{
			if (SelectedIdentifiers != null && SelectedIdentifiers.Length > 0)
			{
				// To give extra care about dependancies and the transactions, 
				// we are going to perform deletion one by one
				Company company = null;
				foreach (string cmpKey in SelectedIdentifiers)
				{
					// Only the id is set. The company is not loaded before Delete.
					company = new Company(int.Parse(cmpKey));
						
					// There is no catch, so a failure stops the loop. Companies already deleted
					// stay deleted, and the completion script is not registered.
					CompanyService.Delete(company);
				}
			
				Page.ClientScript.RegisterClientScriptBlock(GetType(), "closeWindowJS", @"<script language=""JavaScript"">cSupport.ViewAction.complete();</script>");
			}
		}
		#region Web Form Designer generated code
		protected override void OnInit(EventArgs e)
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
			this.btnConfirmDelete.Click += new System.EventHandler(this.btnConfirmDelete_Click);
		}
		#endregion
	}
}
