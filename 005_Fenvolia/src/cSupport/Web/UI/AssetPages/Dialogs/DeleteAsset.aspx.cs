/*
 * Deletes the assets chosen in a list view after one confirmation, leaving out any asset the
 * current user has no group access to. Page_Load runs on every request: it checks the delete role,
 * keeps the identifiers in a hidden field, and reloads each asset to list the restricted ones in a
 * grid with a changed prompt. The confirm handler reloads each asset again, deletes only those
 * still accessible, and then registers the completion script.
 */
using System;
using mivaTix.Framework.Web;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Web.UI.Common;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Web.Desktop.UserControls.QueryEngine.Actions;

namespace Fenvolia.cSupport.Web.UI.AssetPages.Dialogs
{
    public class DeleteAsset : ActionPageBase
    {
        protected System.Web.UI.WebControls.Label lblConfirmDelete;
        protected System.Web.UI.WebControls.Button btnConfirmDelete;
        protected System.Web.UI.HtmlControls.HtmlInputHidden txtUnprocessedIdentifiers;

        protected System.Web.UI.WebControls.Panel uxRestrictedAssetsPanel;
        protected System.Web.UI.HtmlControls.HtmlTableRow uxRowRestrictedAssetsLabel;
        protected System.Web.UI.HtmlControls.HtmlTableRow uxRowRestrictedAssetsList;
        protected Fenvolia.Web.UI.WebControls.FenvoliaDataGrid dg_RestrictedAssets;

        private void Page_Load(object sender, System.EventArgs e)
        {
            if (!CurrentRepProxyService.IsInRole(PermissionRoleTypes.Asset_Delete))
            {
                Response.Redirect("~/ErrorPages/PermissionDenied.aspx", true);
            }

            // The hidden field carries the identifiers across postbacks. On the first request it
            // is filled from SelectedIdentifiers, and later requests read them back from it.
            if (txtUnprocessedIdentifiers.Value.Length > 0)
            {
                SelectedIdentifiers = txtUnprocessedIdentifiers.Value.Split(',');
            }
            else
            {
                txtUnprocessedIdentifiers.Value = string.Join(",", SelectedIdentifiers);
            }

            bool show = false;

            // The span loads the asset's groups and those groups' access groups, which is the
            // asset data this page passes to HasGroupAccess.
            AssetLoadSpan loadSpan = new AssetLoadSpan(true);
            loadSpan.Groups.Load = true;
            loadSpan.Groups.GroupsWithAccess.Load = true;

            AssetCollection restrictedAssets = new AssetCollection();

            foreach (string deleteAssetIdentifier in SelectedIdentifiers)
            {
                // Each identifier must be an integer, or int.Parse throws FormatException.
                int assetId = int.Parse(deleteAssetIdentifier);
                Asset asset = new Asset(assetId, loadSpan);

                if (!CurrentRepProxyService.HasGroupAccess(asset))
                {
                    show = true;
                    restrictedAssets.Add(asset);
                }
            }

            // With no restricted assets, the grid rows keep their markup display and the prompt
            // text is left unchanged.
            if (show)
            {
                lblConfirmDelete.Text = "OK to delete the remaining assets?";
                uxRowRestrictedAssetsLabel.Style.Add("display", "inline");
                uxRowRestrictedAssetsList.Style.Add("display", "inline");

                dg_RestrictedAssets.DataSource = restrictedAssets;
                dg_RestrictedAssets.DataBind();
            }
        }

        private void btnConfirmDelete_Click(object sender, System.EventArgs e)
        {
            PerformDeletion();
        }

        /// <summary>
        /// Access is checked again here rather than reused from Page_Load. A restricted asset is
        /// skipped without notice, and the completion script is registered even if no asset was
        /// deleted.
        /// </summary>
        private void PerformDeletion()
        {
            if ((SelectedIdentifiers != null) && (SelectedIdentifiers.Length > 0))
            {
                Asset asset = null;

                AssetLoadSpan loadSpan;

                foreach (string identifier in SelectedIdentifiers)
                {
                    // A fresh span is built for each asset, adding the name to the group data that
                    // Page_Load also loads.
                    loadSpan = new AssetLoadSpan(false);

                    loadSpan.Name.Load = true;
                    loadSpan.Groups.Load = true;
                    loadSpan.Groups.GroupsWithAccess.Load = true;

                    asset = new Asset(int.Parse(identifier), loadSpan);

                    if (CurrentRepProxyService.HasGroupAccess(asset))
                    {
                        AssetService.Delete(asset);
                    }
                }

                Page.ClientScript.RegisterClientScriptBlock(GetType(), "closeWindowJS", "<script type=\"text/javascript\" language=\"JavaScript\">cSupport.ViewAction.complete();</script>");
            }
        }
        #region Web Form Designer generated code
        override protected void OnInit(System.EventArgs e)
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
