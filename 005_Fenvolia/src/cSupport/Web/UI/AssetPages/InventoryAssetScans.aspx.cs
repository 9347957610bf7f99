/*
 * Shows the scan history of one inventory asset. The asset id comes from the query string on first
 * load and is kept in a hidden field for postbacks. The page then asks the scan service for that
 * id's history; when there is any, it binds a two-column table of scan id and scan date to the
 * grid.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Fenvolia.cSupport.Data.Proxy;
using global::mivaTix.Framework.Web;
using Fenvolia.cAsset.Data.Proxy;

namespace Fenvolia.cSupport.Web.UI.AssetPages
{
	public class InventoryAssetScans : LicensedPageBase
	{
		protected Fenvolia.Web.UI.WebControls.FenvoliaDataGrid dgInventoryScans;
		protected System.Web.UI.HtmlControls.HtmlInputHidden	txtInventoryAssetID;
		/// <summary>
		/// Stays 0 when the id text fails to parse, since the parse errors are swallowed.
		/// </summary>
		private int m_inventoryAssetID;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Lacking both scan view and scan rights redirects and ends the request.
			if( !CurrentRepProxyService.IsInRole(PermissionRoleTypes.Asset_Scan_View)
				&& !CurrentRepProxyService.IsInRole(PermissionRoleTypes.Asset_Scan))
				DenyPermission();

			if( this.IsPostBack == true )
			{
				try
				{
					m_inventoryAssetID = int.Parse( this.txtInventoryAssetID.Value );
				}
				catch
				{}
			}
			else
			{
				if( Request.QueryString["inventoryAssetID"] != null )
				{
					try
					{
						m_inventoryAssetID = int.Parse( Request.QueryString[ "inventoryAssetID"] );
					}
					catch
					{}
					// Writes the parsed value back, so "abc" in the query string becomes "0" in
					// the hidden field and history for id 0 is requested.
					this.txtInventoryAssetID.Value = m_inventoryAssetID.ToString();
				}
				else
					Response.Redirect( "~/ErrorPages/customError.aspx?Message=" + HttpUtility.UrlEncode( "Query string parameters were not passed." ), true );
			}

			using( InventoryScanProxyService service = new InventoryScanProxyService() )
			{
				List<InventoryScanHistory> history = service.GetHistoryForScan( this.m_inventoryAssetID );
				// With no history the grid is not bound at all.
				if( history.Count > 0 )
				{
					DataSet set = new DataSet();
					set.Tables.Add( "InventoryScans" );
					DataTable scanTable = set.Tables[ "InventoryScans" ];
					scanTable.Columns.Add( new DataColumn( "ID", typeof( string ) ) );
					scanTable.Columns.Add( new DataColumn( "DT_CREATED", typeof( DateTime ) ) );
					foreach( InventoryScanHistory stub in history )
					{
						DataRow scanRow = scanTable.NewRow();
						scanRow[ "ID" ] = stub.Identifier;
						scanRow[ "DT_CREATED" ] = stub.ScanDate;
						scanTable.Rows.Add( scanRow );
					}
					// bind the scans table to our grid
					dgInventoryScans.DataSource = set;
					dgInventoryScans.DataBind();
				}
			}
		}

		private void DenyPermission()
		{
			Response.Redirect( "~/ErrorPages/PermissionDenied.aspx", true );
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
		}
		#endregion
	}
}
