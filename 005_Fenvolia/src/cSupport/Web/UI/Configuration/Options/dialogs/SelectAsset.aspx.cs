/*
 * Lets a pop-up dialog list assets and hand the chosen ones back to the window that opened it.
 * Page_Load picks a binding path from the "source" query value on every request, postbacks
 * included. With no source, PC assets come from the proxy service as a DataSet. With
 * "AssetGroups.aspx", the full asset collection is loaded and filtered, and the grid gets a row
 * selector column and a visible OK button. The OK click reads the selection from that rebound grid
 * and emits script that calls the opener and closes the window.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace Fenvolia.cSupport.Web.UI.Configuration.Options.Dialogs
{
	public class SelectAsset : LicensedPageBase
	{
		#region Controls

		protected System.Web.UI.HtmlControls.HtmlForm frmSelectAsset;
		protected Fenvolia.Web.UI.WebControls.FenvoliaDataGrid viwAssets;
		protected System.Web.UI.HtmlControls.HtmlGenericControl uxSpanOkButton;
		protected System.Web.UI.WebControls.Button uxButtonOk;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hidRunAutoAssetCreate;
		#endregion

		protected void Page_Load(object sender, System.EventArgs e)
		{
			// A missing or whitespace-only source selects the proxy path; any value other than
			// AssetGroups.aspx, compared case-insensitively, stops the page with an exception.
			if ((Request.QueryString["source"] == null) || (Request.QueryString["source"].Trim() == string.Empty))
			{
				this.BindUsingProxy();
			}
			else if (string.Compare(Request.QueryString["source"], "AssetGroups.aspx", true) == 0)
			{
				this.BindUsingArchitecture();
			}
			else
			{
				throw new Fenvolia.Exceptions.FenvoliaException("An unknown 'source' was passed to this page in the QueryString.");
			}
		}

		private void BindUsingProxy()
		{
			// The run value is only copied into the hidden field when it is present in the query
			// string.
			if (Request.QueryString["run"] != null)
			{
				this.hidRunAutoAssetCreate.Value = Request.QueryString["run"];
			}
			DataSet ds;
			using (Fenvolia.cSupport.Data.Proxy.AssetProxyService service = new Fenvolia.cSupport.Data.Proxy.AssetProxyService())
			{
				ds = service.GetAllAssetsWhere("type.IS_PC_ASSET = 1");
			}
			this.viwAssets.DataSource = ds;
			this.viwAssets.DataBind();
		}

		private void BindUsingArchitecture()
		{
			Fenvolia.cSupport.Entities.Collections.AssetCollection assets = new Fenvolia.cSupport.Entities.Collections.AssetCollection();
			// The span is built with false and only name, location, tag number and type are
			// switched on, so the load is limited to those fields.
			Fenvolia.cSupport.Entities.LoadSpans.AssetLoadSpan span = new Fenvolia.cSupport.Entities.LoadSpans.AssetLoadSpan(false);
			span.Name.Load = true;
			span.Location.Load = true;
			span.TagNumber.Load = true;
			span.Type.Type.Load = true;
			assets = Fenvolia.cSupport.Services.AssetCollectionService.Get(span);

			if (Request.QueryString["exclude"] != null)
			{
				string exclude = Request.QueryString["exclude"];
				if (exclude != string.Empty)
				{
					Fenvolia.cSupport.Entities.Asset asset;
					// exclude is a comma-separated id list: "3,7" removes the assets built from 3
					// and 7, while an empty item or a non-numeric id makes int.Parse throw.
					foreach (string id in exclude.Split(','))
					{
						asset = new Fenvolia.cSupport.Entities.Asset(int.Parse(id));
						assets.Remove(asset);
					}
				}
			}

			viwAssets.ViewKey = "ASSET_GROUP_SELECT_ASSETS";
			Fenvolia.Web.UI.WebControls.RowSelectorColumn rowSelector = new Fenvolia.Web.UI.WebControls.RowSelectorColumn();
			rowSelector.AllowSelectAll = true;
			rowSelector.IdentifierField = "Identifier";
			rowSelector.ItemStyle.Width = System.Web.UI.WebControls.Unit.Parse("1");
			// The selector column is added in code on every load of this path, which is why
			// uxButtonOk_Click can still find it after the postback rebinds the grid.
			viwAssets.Columns.Add(rowSelector);

			this.uxSpanOkButton.Visible = true;
			this.viwAssets.DataSource = assets;
			this.viwAssets.DataBind();
		}

		protected void uxButtonOk_Click(object sender, EventArgs e)
		{
			// Page_Load rebinds before this handler runs, so DataSource is set here; with no rows
			// nothing is emitted and the window stays open.
			if ((this.viwAssets.DataSource != null) && (this.viwAssets.DataSourceView.Count > 0))
			{
				Fenvolia.Web.UI.WebControls.RowSelectorColumn selector = Fenvolia.Web.UI.WebControls.RowSelectorColumn.FindColumn(this.viwAssets);
				List<string> ids = new List<string>();
				foreach (string id in selector.SelectedIdentifiers)
				{
					ids.Add(id);
				}

				System.Text.StringBuilder sb = new System.Text.StringBuilder();
				sb.AppendLine("<script type=\"text/javascript\" language=\"JavaScript\">");
				sb.AppendLine("if ( typeof( window.opener.handleAssetSelection ) != \"undefined\" ) {");
				// The ids are joined into one quoted string, so selecting 12 and 40 gives
				// handleAssetSelection('12,40'). The opener is only called if it defines that
				// function, but the window closes either way.
				sb.AppendLine("window.opener.handleAssetSelection('" + string.Join(",", ids.ToArray()) + "');");
				sb.AppendLine("}");
				sb.AppendLine("self.close();");
				sb.AppendLine("</script>");
				this.ClientScript.RegisterClientScriptBlock(this.GetType(), "uxButtonOk_Click", sb.ToString());
			}
		}

	}
}
