/*
 * Lists the dynamic scans attached to one asset, identified by a GUID, and lets reps with the
 * delete role detach selected ones. On first load the GUID and asset type id come from the query
 * string and are kept in hidden fields so postbacks can recover them. Every load, postbacks
 * included, refetches the scans and binds the grid. btnPerformDelete_ServerClick relies on that
 * binding, since ASP.NET raises Load before postback events, to find the selected rows, detach
 * each scan and rebind the rows that remain.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Fenvolia.cSupport.Data.Proxy;
using global::mivaTix.Framework.Web;

namespace Fenvolia.cSupport.Web.UI.AssetPages
{
	public class DynamicAssetScans : LicensedPageBase
	{
		protected Fenvolia.Web.UI.WebControls.FenvoliaDataGrid	dgDynamicScans;
		protected System.Web.UI.HtmlControls.HtmlInputButton	btnPerformDelete;
		protected System.Web.UI.HtmlControls.HtmlInputHidden	txtAssetGUID;
		protected System.Web.UI.WebControls.Panel			optionsPanel;
		protected System.Web.UI.WebControls.HyperLink		lnkNewScan;
		protected System.Web.UI.WebControls.HyperLink		lnkDeleteScan;
		protected System.Web.UI.HtmlControls.HtmlInputHidden	txtAssetTypeID;
		/// <summary>
		/// Asset GUID text for this request, taken from the query string or the hidden field; it
		/// must parse as a Guid.
		/// </summary>
		private string	m_AssetGUID;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Without scan view or scan rights the redirect ends the request, so nothing below
			// runs.
			if( !CurrentRepProxyService.IsInRole(PermissionRoleTypes.Asset_Scan_View)
			&& !CurrentRepProxyService.IsInRole(PermissionRoleTypes.Asset_Scan))
				DenyPermission();

			if( this.IsPostBack == true )
			{
				m_AssetGUID = this.txtAssetGUID.Value;
			}
			else
			{
				if( Request.QueryString["assetGUID"] != null )
				{
					m_AssetGUID = Request.QueryString[ "assetGUID"];
					this.txtAssetGUID.Value = m_AssetGUID;
				}
				if ( Request.QueryString[ "assetTypeID" ] != null )
				{
					this.txtAssetTypeID.Value = Request.QueryString[ "assetTypeID" ];
				}

				// A missing GUID or an empty type id field sends the user to the error page and
				// ends the request.
				if( ( m_AssetGUID == null ) || ( m_AssetGUID == String.Empty ) || ( this.txtAssetTypeID.Value == String.Empty ) )
					Response.Redirect( "~/ErrorPages/customError.aspx?Message=" + HttpUtility.UrlEncode( "Query string parameters were not passed." ), true );

			}
			lnkNewScan.Visible		= CurrentRepProxyService.IsInRole(PermissionRoleTypes.Asset_Scan);
			lnkDeleteScan.Visible	= CurrentRepProxyService.IsInRole(PermissionRoleTypes.Asset_Scan_Delete);

			// The first grid column follows the same delete role as the delete link.
			dgDynamicScans.Columns[0].Visible			= CurrentRepProxyService.IsInRole(PermissionRoleTypes.Asset_Scan_Delete);
			// The options panel hides when neither link is shown.
			this.optionsPanel.Visible	= lnkNewScan.Visible || lnkDeleteScan.Visible;

			DynamicAssetScanProxyService dynamicAssetScanService = new DynamicAssetScanProxyService();
			DataSet dsScans = null;

			try
			{
				dsScans = dynamicAssetScanService.GetScansForAsset( new System.Guid( m_AssetGUID ) );
			}
			finally
			{
				if( dynamicAssetScanService != null )
					dynamicAssetScanService.Dispose();
			}

			this.dgDynamicScans.DataSource = dsScans;
			this.dgDynamicScans.DataBind();
		}

		private void DenyPermission()
		{
			Response.Redirect( "~/ErrorPages/PermissionDenied.aspx", true );
		}

		private void btnPerformDelete_ServerClick(object sender, System.EventArgs e)
		{
			if( this.dgDynamicScans.DataSource != null 
			&& this.dgDynamicScans.DataSourceView.Count > 0 )
			{
				Fenvolia.Web.UI.WebControls.RowSelectorColumn selectColumn = Fenvolia.Web.UI.WebControls.RowSelectorColumn.FindColumn( this.dgDynamicScans );

				DataView scans = this.dgDynamicScans.DataSourceView;
				DataRow row = null;
				// Makes ID the primary key so Rows.Find can look up each selected scan by number.
				scans.Table.PrimaryKey = new DataColumn[]{ scans.Table.Columns["ID"] };

				int id = 0;
				foreach( string strId in selectColumn.SelectedIdentifiers )
				{
					// Each selected id is detached through the service, then deleted from the
					// bound table. An id that fails to parse, or a failed call, is skipped
					// silently and its row stays.
					try
					{
						id = Int32.Parse( strId );
						this.DeleteEntry( id );
						row = scans.Table.Rows.Find( id );
						if( row != null )
							row.Delete();
					}
					catch
					{}
				}

				// Rebinding the view shows only rows not deleted.
				this.dgDynamicScans.DataSource = scans;
				this.dgDynamicScans.DataBind();
			}
		}

		private void DeleteEntry( int id )
		{
			DynamicAssetScanProxyService service = new DynamicAssetScanProxyService();
			// Detaches scan id from the asset named by m_AssetGUID.
			service.DetachScan( id ,new Guid( this.m_AssetGUID ) );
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
			this.btnPerformDelete.ServerClick += new System.EventHandler(this.btnPerformDelete_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
