using System;
using System.Collections.Generic;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using mivaTix.Framework.Web;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Web.Common;
using Fenvolia.cSupport.Web.Desktop.UserControls.QueryEngine.Actions;
using Fenvolia.Data.Access;
using Fenvolia.Exceptions;

namespace Fenvolia.cSupport.Web.UI.ProductPages.Dialogs
{
    public partial class Delete : ActionPageBase
    {
		private void Page_Load(object sender, System.EventArgs e)
        {
			if (!CurrentRepProxyService.IsInRole(PermissionRoleTypes.Purchasing_Delete_Products))
			{
				Response.Redirect("~/ErrorPages/PermissionDenied.aspx", true);
			}

			// An empty hidden field marks the first request. Every later postback works from the
			// identifiers stored then, not from whatever is selected now.
			if (this.txtUnprocessedIdentifiers.Value.Length > 0)
			{
				//If we haven't handled the case of the user denying the delete action yet, the value of txtUnprocessedIdentifiers will be greater than 0.
				//Thus, restore the SelectedIdentifiers from the stored identifiers (for the second pass through this page load).
				this.SelectedIdentifiers = txtUnprocessedIdentifiers.Value.Split(',');
			}
			else
			{
				//This is the first pass through this page, so store all the identifiers so if the user denys the delete action, we can delete
				//the selected identifiers w/o deleting the wrong ones.
				this.txtUnprocessedIdentifiers.Value = String.Join(",", this.SelectedIdentifiers);
				return;
			}
        }

        protected void btnConfirmDelete_Click(object sender, System.EventArgs e)
        {
            this.PerformDeletion();
        }

        private void PerformDeletion()
        {
			// With no identifiers nothing is deleted and the dialog stays open.
			if (SelectedIdentifiers != null && SelectedIdentifiers.Length > 0)
			{
				Product product = new Product();
				List<int> failedIdentifiers = new List<int>();

				foreach (string identifer in SelectedIdentifiers)
				{
					// Each delete stands alone, with no transaction around the loop. A product in
					// use is recorded and skipped, and the ones already deleted stay deleted.
					try
					{
						product = new Product(Int32.Parse(identifer));
						ProductService.Delete(product);
					}
					catch (FenvoliaConstraintException)
					{
						failedIdentifiers.Add(Int32.Parse(identifer));
						continue;
					}
				}

				if (failedIdentifiers.Count == 0)
				{
					// The action completes only when every product was deleted; otherwise the list
					// of products still in use is shown.
					Page.ClientScript.RegisterClientScriptBlock(GetType(), "closeWindowJS", "<script language=\"JavaScript\">cSupport.ViewAction.complete();</script>");
				}
				else
				{
					this.uxPlaceHolder_Delete.Visible = false;
					this.uxPlaceHolder_Message.Visible = true;

					ProductLoadSpan productLS = new ProductLoadSpan(false);

					productLS.Name.Load = true;

					string baseLink = "<a href=\"javascript:void(window.open('../default.aspx?ID={0}'))\">{1}</a>";

					StringBuilder sb = new StringBuilder();

					for (int i = 0; i < failedIdentifiers.Count; i++)
					{
						product = ProductService.Get(failedIdentifiers[i], productLS);

						// Names are HTML-encoded because the Literal writes its text straight into
						// the page.
						sb.AppendFormat(baseLink, product.Identifier, HttpUtility.HtmlEncode(product.Name));

						// Breaks go only between links, so three failures give two breaks.
						if (failedIdentifiers.Count > 1 && i != failedIdentifiers.Count - 1)
						{
							sb.Append("<br />");
						}
					}
					this.uxLiteral_Message.Text = sb.ToString();
				}
			}
        }
    }
}
