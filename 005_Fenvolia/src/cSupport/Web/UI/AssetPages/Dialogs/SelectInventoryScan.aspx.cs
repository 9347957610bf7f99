using System;
using System.Data;
using System.Web.UI.WebControls;
using Fenvolia.cAsset.Data.Proxy;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.Web.UI.WebControls;

namespace Fenvolia.cSupport.Web.UI.AssetPages.dialogs
{
	/// <summary>
	/// Lists the scans that belong to inventory assets, in a grid bound to a table built from the
	/// scan stubs.
	/// </summary>
	public class SelectInventoryScan : LicensedPageBase
	{
		protected Fenvolia.cSupport.Web.UI.WebControls.cSupportDataGrid dgInventoryAssets;

		private void Page_Load(object sender, System.EventArgs e)
		{
			string[] inventoryAssetIds;
			// Each proxy is disposed before the next one is created. The ID list from the first
			// call is the only thing passed to the second.
			using( AssetProxyService assetProxy = new AssetProxyService() )
			{
				inventoryAssetIds = assetProxy.GetAllInventoryAssetsIds();
			}
				
			Fenvolia.cAsset.Data.Proxy.InventoryScanStubCollection scans;
			using( InventoryScanProxyService scanProxy = new InventoryScanProxyService() )
			{
				scans = scanProxy.GetFilteredScans( inventoryAssetIds );
			}
			// With a null or empty result the grid is never bound.
			if( scans != null
			&& scans.Count > 0 )
			{
				//now create a data table and fill it up with the scan stubs
				DataSet set = new DataSet();
				set.Tables.Add( "InventoryScans" );
				DataTable scanTable = set.Tables[ "InventoryScans" ];
				scanTable.Columns.Add( new DataColumn( "ID", typeof( string ) ) );
				scanTable.Columns.Add( new DataColumn( "MACHINE_NAME", typeof( string ) ) );
				scanTable.Columns.Add( new DataColumn( "PRI_USER", typeof( string ) ) );
				scanTable.Columns.Add( new DataColumn( "USER", typeof( string ) ) );
				foreach( Fenvolia.cAsset.Data.Proxy.InventoryScanStub stub in scans )
				{
					DataRow scanRow = scanTable.NewRow();
					scanRow[ "ID" ] = stub.Identifier;
					// MACHINE_NAME is filled from the stub's ScanKey; there is no separate machine
					// name value.
					scanRow[ "MACHINE_NAME" ] = stub.ScanKey;
					scanRow[ "PRI_USER" ] = stub.PrimaryOwnerName;
					scanRow[ "USER" ] = stub.UserName;
					scanTable.Rows.Add( scanRow );
				}
				// bind the scans table to our grid
				dgInventoryAssets.DataSource = set;
				dgInventoryAssets.DataBind();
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
