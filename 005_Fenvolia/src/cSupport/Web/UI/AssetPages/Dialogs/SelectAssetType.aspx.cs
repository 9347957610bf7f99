/*
 * Lets the user pick an asset type from a grid, and uses the Action query value to decide what the
 * browser does with the pick. Page_Load registers a client function handleAssetSelection(strID,
 * strType) that either opens the asset page for a new asset, optionally carrying a customer or
 * purchase, or passes the type id to updateAssetType on the opener window. The grid is then filled
 * with the asset types for display. Without an Action the page only alerts and closes.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;

using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.Web.UI.WebControls;

namespace Fenvolia.cSupport.Web.UI.AssetPages.Dialogs
{
	public class SelectAssetType : LicensedPageBase
	{
		protected Fenvolia.Web.UI.WebControls.FenvoliaDataGrid viwAssetTypes;

        private const string NoActionScript = "alert('No action specified');closewindow();";
        private const string NewAssetScript = "function handleAssetSelection( strID, strType){cSupport.openWindow('../Asset.aspx?AssetTypeID=' + strID, '795', '558', '', false, false, true, false, false, false, true);closewindow();}";
        private const string NewAssetFromPurchaseScript = "function handleAssetSelection( strID, strType){cSupport.openWindow('../Asset.aspx?AssetTypeID=' + strID + '&purchaseId={0}&purchaseNumber={1}', '795', '558', '', false, false, true, false, false, false, true);closewindow();}";
		/// <summary>
		/// First and second halves of the new-asset script; the customer id is placed between them
		/// inside the single-quoted URL, and the second half also ends the purchase variant built
		/// inline in Page_Load.
		/// </summary>
		private const string NewAssetSameCustomerScript1 = "function handleAssetSelection( strID, strType){cSupport.openWindow('../Asset.aspx?AssetTypeID=' + strID + '&CustomerID=";
		private const string NewAssetSameCustomerScript2 = "', '795', '558', '', false, false, true, false, false, false, true);closewindow();}";
        /// <summary>
        /// Sends the chosen type id back to updateAssetType in the window that opened this dialog,
        /// then closes.
        /// </summary>
        private const string UpdateAssetScript = "function handleAssetSelection( strID, strType){window.opener.updateAssetType(strID);closewindow();}";

		private void Page_Load(object sender, System.EventArgs e)
		{
			string strAction = Request.QueryString["Action"];
			string strCustomerId = Request.QueryString["CustomerID"];
			string strPurchaseId = Request.QueryString["purchaseId"];
			string strPurchaseNumber = Request.QueryString["purchaseNumber"];
			
			// A missing or empty Action registers the alert as a startup script and returns before
			// the grid is bound.
			if(strAction == null || strAction == String.Empty)
			{
				Page.ClientScript.RegisterStartupScript(GetType(), "noAction", NoActionScript, true);
				return;
			}
            else
            {
                if (strAction == "NewAsset")
                {
					// CustomerID takes precedence; purchase values are used only when no customer
					// id is given and both purchaseId and purchaseNumber are present.
					// JavaScriptStringEncode escapes each value so it stays inside the script's
					// single-quoted string. Every branch uses the same key, and one block is
					// registered per request.
					if( !String.IsNullOrEmpty(strCustomerId) )
						Page.ClientScript.RegisterClientScriptBlock(GetType(), "noAction", NewAssetSameCustomerScript1 + HttpUtility.JavaScriptStringEncode(strCustomerId) + NewAssetSameCustomerScript2, true);
					else if( !String.IsNullOrEmpty(strPurchaseId) && !String.IsNullOrEmpty(strPurchaseNumber))
						Page.ClientScript.RegisterClientScriptBlock(GetType(), "noAction", "function handleAssetSelection( strID, strType){cSupport.openWindow('../Asset.aspx?AssetTypeID=' + strID + '&purchaseId=" + HttpUtility.JavaScriptStringEncode(strPurchaseId) + "&purchaseNumber=" + HttpUtility.JavaScriptStringEncode(strPurchaseNumber) + NewAssetSameCustomerScript2, true);
                    else
                        Page.ClientScript.RegisterClientScriptBlock(GetType(), "noAction", NewAssetScript, true);
				}
                else if (strAction == "UpdateAsset")
                {
                    Page.ClientScript.RegisterClientScriptBlock(GetType(), "noAction", UpdateAssetScript, true);
                }
            }

            // Reached for any non-empty Action, including values other than NewAsset and
            // UpdateAsset, for which no handleAssetSelection is registered.
            using (AssetTypeProxyService ats = new AssetTypeProxyService())
            {
                DataSet dsAssetTypes = null;
                // Get all the Asset Types
                dsAssetTypes = ats.GetAllAssetTypesForDisplay();
                viwAssetTypes.DataSource = dsAssetTypes;
                viwAssetTypes.DataBind();

                // An empty type list still binds the grid, then alerts the user how to define
                // asset types.
                if (dsAssetTypes.Tables[0].Rows.Count == 0)
                    Page.ClientScript.RegisterStartupScript(GetType(), "jsscript", "alert('There are no asset types defined in the Configuration module. \\n\\rTo define an asset type, click the Create link under \\n\\rAsset Types on the Configuration navigator.');", true);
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
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

	}
}
