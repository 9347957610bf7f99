/*
 * Deletes inventory scans chosen in a list view, one confirmation step at a time. The identifiers
 * still to be handled travel between postbacks in the hidden txtUnprocessedIdentifiers field.
 * PerformDeletion walks them and deletes scans that no asset refers to. It stops at the first scan
 * an asset does refer to and shows a message that lets the user remove that scan from its asset,
 * skip it, or apply either choice to all remaining scans. When no identifiers remain, the
 * client-side ViewAction.complete call is emitted.
 */
using System;
using System.Collections;
using System.Web;
using mivaTix.Framework.Web;
using Fenvolia.cAsset.Data.Proxy;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Web.UI.Common;
using Fenvolia.cSupport.Web.Desktop.UserControls.QueryEngine.Actions;

namespace Fenvolia.cSupport.Web.UI.AssetPages.Dialogs
{
    public class Delete : ActionPageBase
    {
        #region Private constants

        /// <summary>
        /// The format slots are {0} the scan identifier, {1} the HTML-encoded machine name, {2} the
        /// asset ID and {3} the HTML-encoded asset name. The two links open the scan and the asset
        /// in new windows.
        /// </summary>
        private const string DELETE_MESSAGE = "The inventory scan for <a href=\"javascript:void(window.open('../../Common/Asset/dialogs/OpenInventoryScan.aspx?scanIdentifier={0}'))\">{1}</a> is associated with the asset <a href=\"javascript:void(cSupport.openWindow('../Asset.aspx?ID={2}', '795', '558', '', false, false, true, false, false, false, true))\">{3}</a>.  Would you like to remove the inventory scan and its association to the asset?";
       
        #endregion

        #region Web controls

        protected System.Web.UI.WebControls.CheckBox chkApplyToAll;
        protected System.Web.UI.HtmlControls.HtmlInputHidden txtUnprocessedIdentifiers;
        protected System.Web.UI.HtmlControls.HtmlInputHidden txtIsInitialLoad;
        protected System.Web.UI.WebControls.Label lblConfirmDelete;
        protected System.Web.UI.WebControls.Button btnConfirmDelete;
        protected System.Web.UI.HtmlControls.HtmlTableRow trConfirmDelete;
        protected System.Web.UI.WebControls.Literal ltlRemoveFromAsset;
        protected System.Web.UI.WebControls.Button btnRemoveFromAsset;
        protected System.Web.UI.WebControls.Button btnSkipEntry;
        protected System.Web.UI.HtmlControls.HtmlTableRow trRemoveFromAsset;

        #endregion

        #region Page events

        private void Page_Load(object sender, System.EventArgs e)
        {
            // Redirect with endResponse true ends the request, so nothing below runs for a user
            // without the scan-delete role.
            if (!CurrentRepProxyService.IsInRole(PermissionRoleTypes.Asset_Scan_Delete))
            {
                Response.Redirect("~/ErrorPages/PermissionDenied.aspx", true);
            }

            // While the flag reads "True", the prompt rows keep their markup visibility and the
            // flag is set to "False". On any later request both rows start hidden, and
            // PerformDeletion shows trRemoveFromAsset again when it meets a referenced scan.
            if (txtIsInitialLoad.Value == "True")
            {
                txtIsInitialLoad.Value = "False";
            }
            else
            {
                trConfirmDelete.Visible = false;
                trRemoveFromAsset.Visible = false;
            }

            // Once the hidden field holds a list, that list replaces the identifiers passed in, so
            // each postback continues with only what is left. On the first request the field is
            // seeded from SelectedIdentifiers.
            if (txtUnprocessedIdentifiers.Value.Length > 0)
            {
                SelectedIdentifiers = txtUnprocessedIdentifiers.Value.Split(',');
            }
            else
            {
                txtUnprocessedIdentifiers.Value = string.Join(",", SelectedIdentifiers);
            }
        }

        private void btnRemoveFromAsset_Click(object sender, System.EventArgs e)
        {
            PerformDeletion(true, false, chkApplyToAll.Checked);
        }

        private void btnSkipEntry_Click(object sender, System.EventArgs e)
        {
            PerformDeletion(false, true, chkApplyToAll.Checked);
        }

        private void btnConfirmDelete_Click(object sender, System.EventArgs e)
        {
            PerformDeletion(false, false, false);
        }
        #endregion

        #region Perform deletions

        /// <summary>
        /// removeCurrentScan and skipScan say what to do with the first scan. Unless
        /// applyToAllScans is set, both are cleared after that scan, so later scans go back to the
        /// reference check. Example with 5,7,9 and Skip without apply-to-all: 5 is dropped, 7 is
        /// checked, and if an asset refers to 7 the loop stops with "7,9" written back to the
        /// hidden field.
        /// </summary>
        private void PerformDeletion(bool removeCurrentScan, bool skipScan, bool applyToAllScans)
        {
            if ((SelectedIdentifiers != null) && (SelectedIdentifiers.Length > 0))
            {
                // This is a copy of the list from which handled identifiers are removed. Whatever
                // is left after the loop becomes the work for the next request.
                ArrayList prunedIdentifiers = new ArrayList((ICollection)SelectedIdentifiers);

                int scanIdentifier = 0;

                using (AssetProxyService teamAssetProxyService = new AssetProxyService())
                {
                    using (InventoryScanProxyService inventoryScanProxyService = new InventoryScanProxyService())
                    {
                        foreach(string identifier in SelectedIdentifiers)
                        {
                            scanIdentifier = int.Parse(identifier);

                            if (removeCurrentScan)
                            {
                                //Removes the reference between the one or more assets and the inventory scan before deleting it
                                teamAssetProxyService.RemoveReferencesToInventoryScan(scanIdentifier);

                                inventoryScanProxyService.DeleteInventoryScan(scanIdentifier);
                            }
                            else if (!skipScan)
                            {
                                AssetData assetData = teamAssetProxyService.GetAssetReferencingScan(scanIdentifier);

                                if (assetData != null)
                                {
                                    string machineName = inventoryScanProxyService.GetMachineNameForScan(scanIdentifier);
                                    ltlRemoveFromAsset.Text = string.Format(DELETE_MESSAGE, identifier, HttpUtility.HtmlEncode(machineName), assetData.ID, HttpUtility.HtmlEncode(assetData.Name));

                                    trRemoveFromAsset.Visible = true;

                                    // The loop stops before the current identifier is pruned, so
                                    // it stays in the list for the next button press. When only
                                    // this scan is left, the apply-to-all choice is hidden because
                                    // there is nothing more to apply it to.
                                    if (prunedIdentifiers.Count > 1)
                                    {
                                        break;
                                    }
                                    else
                                    {
                                        chkApplyToAll.Visible = false;
                                        break;
                                    }
                                }
                                else
                                {
                                    // No asset refers to this scan, so it is deleted without
                                    // asking.
                                    inventoryScanProxyService.DeleteInventoryScan(scanIdentifier);
                                }
                            }

                            if (!applyToAllScans)
                            {
                                removeCurrentScan = false;
                                skipScan = false;
                            }

                            prunedIdentifiers.Remove(identifier);
                        }

                        // Every identifier was deleted or skipped, so the client-side completion
                        // call is registered.
                        if (prunedIdentifiers.Count == 0)
                        {
                            Page.ClientScript.RegisterClientScriptBlock(GetType(), "closeWindowJS", "<script type=\"text/javascript\" language=\"JavaScript\">cSupport.ViewAction.complete();</script>");
                        }
                        else
                        {
                            string[] unprocessedIdentifiers = (string[])prunedIdentifiers.ToArray(typeof(string));
                            txtUnprocessedIdentifiers.Value = string.Join(",", unprocessedIdentifiers); 
                        }
                    }
                }
            }
        }

        #endregion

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
            this.btnSkipEntry.Click += new System.EventHandler(this.btnSkipEntry_Click);
            this.btnRemoveFromAsset.Click += new System.EventHandler(this.btnRemoveFromAsset_Click);
            this.btnConfirmDelete.Click += new System.EventHandler(this.btnConfirmDelete_Click);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion
    }
}
