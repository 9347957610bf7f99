/*
 * Drives an ASP.NET user control that shows the assets attached to a change, company, customer,
 * incident, problem, purchase or service contract. One asset is shown as a detail table built in
 * code, and several are shown in a grid fed through an ObjectDataSource. Setting AssetContainer
 * copies its assets into CurrentAssets, which records their identifiers in view state and hidden
 * fields, and then InitUI picks the view and sets the buttons. On later postbacks CurrentAssets
 * reloads the assets from those identifiers through AssetCollectionService. Per-asset used counts
 * travel between requests as a delimited string in a hidden field, which the update-counts grid
 * edits. Remove and refresh raise AssetsChanged with the new collection.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Web.UI.Common.UserControls;
using Fenvolia.Web.UI.WebControls;
using mivaTix.Framework.Web;

namespace Fenvolia.cSupport.Web.Common.userControls
{
	public partial class AssetViewer : System.Web.UI.UserControl
	{
		/// <summary>
		/// InitOptionalFields creates these detail-table controls anew each time it builds the
		/// table, so they hold nothing until it has run for the current asset.
		/// </summary>
		protected TextBox txtCustomerName;
		protected TextBox txtManufacturer;
		protected TextBox txtModel;
		protected TextBox txtTag;
		protected TextBox txtSerial;
		protected TextBox txtLocation;
		protected TextBox txtPDate;
		protected TextBox txtWarExp;
		protected TextBox txtMainExp;
		protected Label lblcust;
		protected Label lblModel;
		protected Label lblManufacturer;
		protected Label lblTag;
		protected Label lblSerial;
		protected Label lblLocation;
		protected Label lblPDate;
		protected Label lblMainExp;
		protected Label lblWarExp;
		/// <summary>
		/// Controls for the inventory rows of the detail table, also created only by
		/// InitOptionalFields and only for inventory-type assets.
		/// </summary>
		protected Label uxLabel_UsedCountLabel;
		protected TextBox uxTextBox_UsedCount;
		protected Label uxLabel_UnitLabelLabel;
		protected TextBox uxTextBox_UnitLabel;
		protected TextBox uxTextBox_TotalCostPrice;
		protected Label uxLabel_TotalCostPriceLabel;
		protected TextBox uxTextBox_TotalListPrice;
		protected Label uxLabel_TotalListPriceLabel;
		protected TextBox uxTextBox_ItemCostPrice;
		protected Label uxLabel_ItemCostPriceLabel;
		protected TextBox uxTextBox_ItemListPrice;
		protected Label uxLabel_ItemListPriceLabel;

		/// <summary>
		/// Shared load span for the CurrentAssets reload and the refresh handler; InitLoadSpan
		/// switches on the needed fields before each of those fetches.
		/// </summary>
		private AssetLoadSpan loadSpan = new AssetLoadSpan(false);

		/// <summary>
		/// Running sums added up by uxGridView_Assets_RowDataBound over data rows, written into the
		/// footer and then reset to zero so the next bind starts from nothing.
		/// </summary>
		private decimal totalTotalCostPrice = new decimal(0);

		private decimal totalTotalListPrice = new decimal(0);

		/// <summary>
		/// Carries the collection the viewer holds after a remove or refresh to AssetsChanged
		/// subscribers.
		/// </summary>
		public class AssetViewerEventArgs : EventArgs
		{
			private AssetCollection _assets;

			public AssetCollection Assets
			{
				get { return _assets; }
			}

			public AssetViewerEventArgs(AssetCollection assets)
			{
				_assets = assets;
			}
		}

		public delegate void AssetViewerHandler(object sender, AssetViewerEventArgs e);
		public event AssetViewerHandler AssetsChanged;

		/// <summary>
		/// The event is raised only when a handler is attached; invoking an event with no
		/// subscribers would throw.
		/// </summary>
		protected void OnAssetsChanged(AssetViewerEventArgs e)
		{
			if (this.AssetsChanged != null)
			{
				this.AssetsChanged(this, e);
			}
		}

		/// <summary>
		/// Per-request cache; it stays null until CurrentAssets is first read or assigned.
		/// </summary>
		private AssetCollection _currentAssets = null;

		public Fenvolia.cSupport.Entities.Collections.AssetCollection CurrentAssets
		{
			get
			{
				// The getter resolves the assets lazily and at most once per request, unless the
				// setter replaces them.
				if (this._currentAssets == null)
				{
					// Only a postback can carry a list stored by an earlier request, and the type
					// and count checks skip an empty list or some other value.
					if (this.Page.IsPostBack && this.ViewState["CurrentAssets"] is List<int> && (this.ViewState["CurrentAssets"] as List<int>).Count > 0)
					{
						this.InitLoadSpan(this.loadSpan);
						this._currentAssets = Fenvolia.cSupport.Services.AssetCollectionService.Get((this.ViewState["CurrentAssets"] as List<int>).ToArray(), this.loadSpan, this.AssetContainer, false);
					}
					// Reached on first load, for an empty stored list, or when the service returns
					// null, so callers always get a non-null collection.
					if (this._currentAssets == null)
					{
						this._currentAssets = new AssetCollection();
						this._currentAssetsList = new List<int>();
						this.ViewState["CurrentAssets"] = this._currentAssetsList;
					}
				}
				return this._currentAssets;
			}
			private set
			{
				// Rebuilds all per-asset state from the new collection: the view-state id list,
				// the comma-separated id field and the count string. It also empties the new-asset
				// id field, so a pending update-counts request is dropped.
				this._currentAssets = value;
				this._currentAssetsList = new List<int>();
				this.uxHiddenField_AssetIds.Value = string.Empty;
				this.uxHiddenField_NewAssetIds.Value = string.Empty;
				this.uxHiddenField_WorkItemItemCounts.Value = string.Empty;
				foreach (Asset a in this._currentAssets)
				{
					// Each asset's own load span gets the same fields marked for loading as the
					// shared span.
					this.InitLoadSpan(a.LoadSpan);
					this._currentAssetsList.Add(a.Identifier);
					this.uxHiddenField_AssetIds.Value += a.Identifier + ",";
					// Each entry is the id, three bars, the count and the ':|:' separator, so ids
					// 7 and 9 with counts 2 and 0 give '7|||2:|:9|||0:|:'.
					this.uxHiddenField_WorkItemItemCounts.Value += a.Identifier + "|||" + a.WorkItemItemCount + ":|:";
				}
				// Drops the trailing comma, so ids 7 and 9 give '7,9' and an empty collection
				// gives an empty string.
				this.uxHiddenField_AssetIds.Value = this.uxHiddenField_AssetIds.Value.TrimEnd(new char[] { ',' });
				// Kept in view state so the getter can reload the same assets on the next
				// postback.
				this.ViewState["CurrentAssets"] = this._currentAssetsList;
			}
		}

		private IAssetContainer _assetContainer = null;

		public IAssetContainer AssetContainer
		{
			get { return _assetContainer; }
			// Assigning a container replaces CurrentAssets with its assets, records the container
			// kind and rebuilds the UI. A container of none of the listed types leaves the hidden
			// field with whatever value it already held.
			set
			{
				_assetContainer = value;
				CurrentAssets = value.Assets;
				if (_assetContainer is Change)
				{ 
					// The hidden field receives the enum member's name as produced by ToString.
					this.uxHiddenField_ContainerType.Value = AssetCollectionContainerType.Change.ToString();
				}
				else if (_assetContainer is Company)
				{
					this.uxHiddenField_ContainerType.Value = AssetCollectionContainerType.Company.ToString();
				}
				else if (_assetContainer is Customer)
				{
					this.uxHiddenField_ContainerType.Value = AssetCollectionContainerType.Customer.ToString();
				}
				else if (_assetContainer is Incident)
				{
					this.uxHiddenField_ContainerType.Value = AssetCollectionContainerType.Incident.ToString();
				}
				else if (_assetContainer is Problem)
				{
					this.uxHiddenField_ContainerType.Value = AssetCollectionContainerType.Problem.ToString();
				}
				else if (_assetContainer is Purchase)
				{
					this.uxHiddenField_ContainerType.Value = AssetCollectionContainerType.Purchase.ToString();
				}
				else if (_assetContainer is ServiceContract)
				{
					this.uxHiddenField_ContainerType.Value = AssetCollectionContainerType.ServiceContract.ToString();
				}
				InitUI();
			}
		}

		private Fenvolia.cSupport.Entities.AssetCollectionContainerType ContainerType
		{
			// A container assigned in this request decides the type by its runtime class; without
			// one the hidden field is read, and an empty field gives Null.
			get
			{
				if (this.AssetContainer != null)
				{
					if (this.AssetContainer is Incident)
						return AssetCollectionContainerType.Incident;
					else if (this.AssetContainer is Problem)
						return AssetCollectionContainerType.Problem;
					else if (this.AssetContainer is Change)
						return AssetCollectionContainerType.Change;
					else if (_assetContainer is Company)
						return AssetCollectionContainerType.Company;
					else if (_assetContainer is Customer)
						return AssetCollectionContainerType.Customer;
					else if (_assetContainer is Purchase)
						return AssetCollectionContainerType.Purchase;
					else if (_assetContainer is ServiceContract)
						return AssetCollectionContainerType.ServiceContract;
					else
						return AssetCollectionContainerType.Null;
				}
				else if (!string.IsNullOrEmpty(this.uxHiddenField_ContainerType.Value))
				{
					return (AssetCollectionContainerType)int.Parse(this.uxHiddenField_ContainerType.Value);
				}
				else
				{
					return AssetCollectionContainerType.Null;
				}
			}
		}

		private bool ShowItemCounts
		{
			// Counts and totals are hidden for customer and company containers and under an
			// asset-management-only license; every other container type, Null included, shows
			// them.
			get { return ((this.ContainerType != AssetCollectionContainerType.Customer) && (this.ContainerType != AssetCollectionContainerType.Company) && !SysConfig.License.IsAssetManagementOnly); }
		}

		private List<int> _currentAssetsList = null;

		// R11.6 Unit of Measure New Labor Unit Functionality
		private bool ShowUpdateItemCounts
		{
			// Editing counts also needs the current rep to hold the Asset_Edit role.
			get { return CurrentRepProxyService.IsInRole(PermissionRoleTypes.Asset_Edit) && ShowItemCounts; }
		}

		/// <summary>
		/// Raw count string in the 'id|||count:|:' entry format, public so code outside the control
		/// can read or preset it.
		/// </summary>
		public string WorkItemItemCounts
		{
			get
			{
				return this.uxHiddenField_WorkItemItemCounts.Value;
			}
			set
			{
				this.uxHiddenField_WorkItemItemCounts.Value = value;
			}
		}

		public bool Enabled
		{
			get
			{
				// Defaults to true until set, and the value lives in view state, so a single
				// assignment lasts across postbacks.
				if (this.ViewState["Enabled"] == null)
					return true;
				else
					return (bool)this.ViewState["Enabled"];
			}
			set
			{
				this.ViewState["Enabled"] = value;
			}
		}

		public string AssetsToReverse
		{
			get
			{
				// Colon-terminated ids of removed assets, kept in view state and extended on each
				// removal: removing 7 and then 9 gives '7:9:'.
				if (this.ViewState["AssetsToReverse"] == null)
					return string.Empty;
				else
					return (string)this.ViewState["AssetsToReverse"];
			}
			set { this.ViewState["AssetsToReverse"] = value; }
		}

		protected void Page_Load(object sender, EventArgs e)
		{
			// The client script is registered only while the control is visible.
			if (this.Visible)
			{
				ScriptManager.GetCurrent(this.Page).Scripts.Add(new ScriptReference(this.ResolveUrl("AssetViewer.ascx.js")));
			}

			// When client code has filled the new-asset id field and the user may edit counts, the
			// update-counts grid opens at once. The click handler is called directly with null
			// arguments, which it never reads.
			if (!string.IsNullOrEmpty(this.uxHiddenField_NewAssetIds.Value) && this.ShowUpdateItemCounts)
			{
				this.uxLinkButton_UpdateItemCounts_Click(null, null);
			}
			if (!IsPostBack)
			{
				// On first load the update grid is bound to an empty array, so it has no rows
				// before any counts are loaded.
				this.uxFenvoliaGridView_UpdateItemCounts.DataSource = new object[] { };
				this.uxFenvoliaGridView_UpdateItemCounts.DataBind();
			}
		}

		/// <summary>
		/// Sets everything visible from CurrentAssets, ShowItemCounts and Enabled: grid columns,
		/// the panel shown, button visibility and confirm texts, and for one asset the detail table
		/// and custom fields. It ends by swapping views according to the update grid's current
		/// visibility, so an open update-counts view stays open after a rebuild.
		/// </summary>
		private void InitUI()
		{
			// R11.6 Unit of Measure New Labor Unit Functionality
			if (!ShowItemCounts)
			{
				// Columns are addressed by index, so reordering the grid's columns changes what is
				// hidden here; with counts and totals hidden, column 8 widens from 91 to 94
				// percent.
				this.uxGridView_Assets.Columns[5].Visible = false;
				this.uxGridView_Assets.Columns[9].Visible = false; // total cost
				this.uxGridView_Assets.Columns[10].Visible = false; // total list price
				this.uxGridView_Assets.Columns[8].ItemStyle.Width = Unit.Percentage(94);
			}
			else
			{
				this.uxGridView_Assets.Columns[5].Visible = true;
				this.uxGridView_Assets.Columns[9].Visible = true; // total cost
				this.uxGridView_Assets.Columns[10].Visible = true; // total list price
				this.uxGridView_Assets.Columns[8].ItemStyle.Width = Unit.Percentage(91);
				
			}

			if (this.CurrentAssets.Count == 0)
			{
				txtAssetName.Visible = false;
				lblAssetType.Visible = false;
				txtAssetType.Visible = false;
				txtAssetName.Text = string.Empty;
				txtAssetName.ToolTip = string.Empty;
				txtAssetType.Text = string.Empty;
				txtAssetType.ToolTip = string.Empty;
			}
			if (this.CurrentAssets.Count > 1)
			{
				// Find returns the first inventory-type asset or null when there is none, and null
				// hides the update-counts button and display filter. When counts are not shown,
				// the default-constructed asset is tested instead.
				Asset selectAsset = new Asset();
				// R11.6 Unit of Measure New Labor Unit Functionality
				if (ShowItemCounts)
				{
					selectAsset = CurrentAssets.Find(ass => ass.Type.IsInventoryType);
				}
				
				this.uxLinkButton_Remove.Visible = true;
				this.uxLinkButton_Remove.OnClientClick = "return confirm('OK to remove the selected Assets?');";

				// R11.6 Unit of Measure New Labor Unit Functionality
				this.uxLinkButton_UpdateItemCounts.Visible = ShowUpdateItemCounts && selectAsset != null && !selectAsset.IsNew;
				// Returning the client function's result from OnClientClick lets it cancel the
				// postback by returning false; in single view the button always posts.
				this.uxLinkButton_UpdateItemCounts.OnClientClick = "return AssetViewer.doContinue();";
				this.uxRadioButtonList_AssetDisplay.Visible = ShowUpdateItemCounts && selectAsset != null && !selectAsset.IsNew;
				// R11.6 Unit of Measure New Labor Unit Functionality

				this.uxPanel_MultiView.Visible = true;
				this.uxPanel_SingleView.Visible = false;
				this.uxGridView_Assets.DataBind();
			}
			else if (this.CurrentAssets.Count == 1)
			{
				
				// Copies the posted counts onto the single asset before the detail table prints
				// its used count.
				this.UpdateWorkItemItemCounts();

				this.uxLinkButton_Remove.Visible = true;
				this.uxLinkButton_Remove.OnClientClick = "return confirm('OK to remove this Asset?');";

				// R11.6 Unit of Measure New Labor Unit Functionality
				this.uxLinkButton_UpdateItemCounts.Visible = ShowUpdateItemCounts && CurrentAssets[0].IsInventoryType;
				this.uxLinkButton_UpdateItemCounts.OnClientClick = "return true;";

				this.uxPanel_SingleView.Visible = true;
				this.uxPanel_MultiView.Visible = false;
				txtAssetName.Visible = true;
				lblAssetType.Visible = true;
                txtAssetType.Visible = true;
				// Names over 16 characters are cut to 13 plus '...', so the shown text is 16
				// characters at most: a 20-character name shows its first 13 characters and the
				// dots, and the tooltip keeps the full name.
				if(CurrentAssets[0].Name.Length > 16) 
				{
					txtAssetName.Text = CurrentAssets[0].Name.Substring(0,13);
					txtAssetName.Text += "...";
				}
				else
				{
					txtAssetName.Text = CurrentAssets[0].Name;
				}

				// Clicking the name opens the asset in client script and returns false to stop the
				// postback.
				txtAssetName.Attributes["onClick"] = "AssetViewer.openAsset(" + CurrentAssets[0].Identifier + ");return false;";

                txtAssetName.ToolTip = CurrentAssets[0].Name;

				txtAssetType.Text = CurrentAssets[0].TypeDisplayName;
				txtAssetType.ToolTip = CurrentAssets[0].TypeDisplayName;

				int customFieldCollectionID = CurrentAssets[0].Type.CustomFieldCollectionID;

				int optionalFields = CurrentAssets[0].Type.OptionalFields;
				bool trackMaint = CurrentAssets[0].Type.TrackMaintenance;
				bool trackWarranty = CurrentAssets[0].Type.TrackWarranty;

				// The type's optional-field flags and tracking settings decide which detail cells
				// are built.
				this.InitOptionalFields((AssetTypeOptionalFields)optionalFields, CurrentAssets[0], trackMaint, trackWarranty);
				this.LoadCustomFields(customFieldCollectionID, CurrentAssets[0].Identifier);
			}
			else // Count == 0
			{
				// With no assets the empty single view stays visible, and every action control
				// except Add is hidden.
				this.uxLinkButton_Remove.Visible = false;
				this.uxLinkButton_UpdateItemCounts.Visible = false;
				this.uxRadioButtonList_AssetDisplay.Visible = false;
				this.uxPanel_MultiView.Visible = false;
				this.uxPanel_SingleView.Visible = true;

				txtAssetName.Visible = false;
				lblAssetType.Visible = false;
				txtAssetType.Visible = false;
				txtAssetName.Text = string.Empty;
				txtAssetName.ToolTip = string.Empty;
				txtAssetType.Text = string.Empty;
				txtAssetType.ToolTip = string.Empty;
			}

			// A disabled viewer hides Add, Remove and row selection whichever branch ran above;
			// the update-counts button keeps its setting.
			if (!this.Enabled)
			{
				this.uxLinkButton_Remove.Visible = false;
				this.uxLinkButton_Add.Visible = false;
				this.uxGridView_Assets.RowSelector.Visible = false;
			}


			// R11.6 Unit of Measure New Labor Unit Functionality
			this.SwapGridViews(this.uxFenvoliaGridView_UpdateItemCounts.Visible);
		}

		/// <summary>
		/// Marks for loading the fields the viewer reads: the detail-table fields, unit and price
		/// fields, the type fields that drive optional fields, custom fields and tracking, and the
		/// low-count notification flag.
		/// </summary>
		private void InitLoadSpan(AssetLoadSpan assetLoadSpan)
		{
			assetLoadSpan.Name.Load = true;
			assetLoadSpan.Model.Load = true;
			assetLoadSpan.Manufacturer.Load = true;
			assetLoadSpan.TagNumber.Load = true;
			assetLoadSpan.SerialNumber.Load = true;
			assetLoadSpan.Location.Load = true;
			assetLoadSpan.PurchaseDate.Load = true;
			assetLoadSpan.WarrantyEndDate.Load = true;
			assetLoadSpan.MaintenanceEndDate.Load = true;
			// R11.6 Unit of Measure New Labor Unit Functionality
			assetLoadSpan.UnitCount.Load = true;
			assetLoadSpan.UnitLabel.Load = true;
			assetLoadSpan.ItemCostPrice.Load = true;
			assetLoadSpan.ItemListPrice.Load = true;
			assetLoadSpan.IsInventoryType.Load = true;
			assetLoadSpan.TypeDisplayName.Load = true;

			assetLoadSpan.Type.CustomFieldCollectionID.Load = true;
			assetLoadSpan.Type.OptionalFields.Load = true;
			assetLoadSpan.Type.TrackMaintenance.Load = true;
			assetLoadSpan.Type.TrackWarranty.Load = true;
			assetLoadSpan.LowUnitCountNotifSent.Load = true;
		}

		/// <summary>
		/// Rebuilds the detail table below its first row, placing optional fields two to a row as
		/// label, value, spacer, label, value. Each field checks the open row: with none it starts
		/// one, with two cells it adds a one-pixel spacer, and with five it adds the full row and
		/// starts another. For example, Model, Manufacturer and Tag give a five-cell row plus a row
		/// with Tag's two cells, which the closing step pads.
		/// </summary>
		private void InitOptionalFields(AssetTypeOptionalFields intOptionalFields, Asset asset, bool trackMaint, bool trackWarranty)
		{
			TableRow firstTr = this.tlbAssetDetails.Rows[0];
			// Mono's Rows.Clear leaves the rows where Rows.Add looks for a row it holds already, so
			// the first row is taken out on its own before it is put back.
			this.tlbAssetDetails.Rows.Remove(firstTr);
			this.tlbAssetDetails.Rows.Clear();
			this.tlbAssetDetails.Rows.Add(firstTr);

			TableRow tr = null;
			TableCell td = null;
			// Flags are tested with bitwise AND, so any combination of optional fields can be set
			// at once.
			if ((intOptionalFields & AssetTypeOptionalFields.Model) > 0)
			{
				tr = new TableRow();

			    td = new TableCell();
				this.lblModel = new Label();
				this.lblModel.Text = "Model:";
				td.Controls.Add(lblModel);
				td.Wrap = false;
				tr.Cells.Add(td);

				td = new TableCell();
				this.txtModel = new TextBox();
				this.txtModel.ID = "txtModel";
				this.txtModel.ReadOnly = true;
				this.txtModel.Width = Unit.Percentage(100);
				this.txtModel.CssClass = "clsReadOnly";
				this.txtModel.Text = asset.Model;
				this.txtModel.ToolTip = this.txtModel.Text;
				td.Controls.Add(this.txtModel);
				tr.Cells.Add(td);
			}
			if ((intOptionalFields & AssetTypeOptionalFields.Manufacturer) > 0)
			{
				if (tr == null)
				{
					tr = new TableRow();
				}
				else if (tr.Cells.Count == 2)
				{
					td = new TableCell();
					td.Width = 1;
					td.Text = "&nbsp;";
					tr.Cells.Add(td);
				}
				else if (tr.Cells.Count == 5)
				{
					this.tlbAssetDetails.Rows.Add(tr);
					tr = new TableRow();
				}

				td = new TableCell();
				this.lblManufacturer = new Label();
				this.lblManufacturer.Text = "Manufacturer:";
				td.Controls.Add(this.lblManufacturer);
				td.Wrap = false;
				tr.Cells.Add(td);

				td = new TableCell();
				this.txtManufacturer = new TextBox();
				this.txtManufacturer.ID = "txtManufacturer";
				this.txtManufacturer.ReadOnly = true;
				this.txtManufacturer.Width = Unit.Percentage(100);
				this.txtManufacturer.CssClass = "clsReadOnly";
				this.txtManufacturer.Text = asset.Manufacturer;
				this.txtManufacturer.ToolTip = this.txtManufacturer.Text;
				td.Controls.Add(this.txtManufacturer);
				tr.Cells.Add(td);
			}
			if ((intOptionalFields & AssetTypeOptionalFields.Tag_Number) > 0)
			{
				if (tr == null)
				{
					tr = new TableRow();
				}
				else if (tr.Cells.Count == 2)
				{
					td = new TableCell();
					td.Width = 1;
					td.Text = "&nbsp;";
					tr.Cells.Add(td);
				}
				else if (tr.Cells.Count == 5)
				{
					this.tlbAssetDetails.Rows.Add(tr);
					tr = new TableRow();
				}

				td = new TableCell();
				this.lblTag = new Label();
				this.lblTag.Text = "Tag&nbsp;Number:";
				td.Controls.Add(this.lblTag);
				td.Wrap = false;
				tr.Cells.Add(td);

				td = new TableCell();
				this.txtTag = new TextBox();
				this.txtTag.ID = "txtTag";
				this.txtTag.ReadOnly = true;
				this.txtTag.Width = Unit.Percentage(100);
				this.txtTag.CssClass = "clsReadOnly";
				this.txtTag.Text = asset.TagNumber;
				this.txtTag.ToolTip = this.txtTag.Text;
				td.Controls.Add(this.txtTag);
				tr.Cells.Add(td);
			}
			if ((intOptionalFields & AssetTypeOptionalFields.Serial_Number) > 0)
			{
				if (tr == null)
				{
					tr = new TableRow();
				}
				else if (tr.Cells.Count == 2)
				{
					td = new TableCell();
					td.Width = 1;
					td.Text = "&nbsp;";
					tr.Cells.Add(td);
				}
				else if (tr.Cells.Count == 5)
				{
					this.tlbAssetDetails.Rows.Add(tr);
					tr = new TableRow();
				}

				td = new TableCell();
				this.lblSerial = new Label();
				this.lblSerial.Text = "Serial&nbsp;Number:";
				td.Controls.Add(this.lblSerial);
				td.Wrap = false;
				tr.Cells.Add(td);

				td = new TableCell();
				this.txtSerial = new TextBox();
				this.txtSerial.ID = "txtSerial";
				this.txtSerial.ReadOnly = true;
				this.txtSerial.Width = Unit.Percentage(100);
				this.txtSerial.CssClass = "clsReadOnly";
				this.txtSerial.Text = asset.SerialNumber;
				this.txtSerial.ToolTip = this.txtSerial.Text;
				td.Controls.Add(this.txtSerial);
				tr.Cells.Add(td);
			}
			if ((intOptionalFields & AssetTypeOptionalFields.Location) > 0)
			{
				if (tr == null)
				{
					tr = new TableRow();
				}
				else if (tr.Cells.Count == 2)
				{
					td = new TableCell();
					td.Width = 1;
					td.Text = "&nbsp;";
					tr.Cells.Add(td);
				}
				else if (tr.Cells.Count == 5)
				{
					this.tlbAssetDetails.Rows.Add(tr);
					tr = new TableRow();
				}

				td = new TableCell();
				this.lblLocation = new Label();
				this.lblLocation.Text = "Location:";
				td.Controls.Add(this.lblLocation);
				td.Wrap = false;
				tr.Cells.Add(td);

				td = new TableCell();
				this.txtLocation = new TextBox();
				this.txtLocation.ID = "txtLocation";
				this.txtLocation.ReadOnly = true;
				this.txtLocation.Width = Unit.Percentage(100);
				this.txtLocation.CssClass = "clsReadOnly";
				this.txtLocation.Text = asset.Location;
				this.txtLocation.ToolTip = this.txtLocation.Text;
				td.Controls.Add(this.txtLocation);
				tr.Cells.Add(td);
			}
			if ((intOptionalFields & AssetTypeOptionalFields.Purchase_Date) > 0)
			{
				if (tr == null)
				{
					tr = new TableRow();
				}
				else if (tr.Cells.Count == 2)
				{
					td = new TableCell();
					td.Width = 1;
					td.Text = "&nbsp;";
					tr.Cells.Add(td);
				}
				else if (tr.Cells.Count == 5)
				{
					this.tlbAssetDetails.Rows.Add(tr);
					tr = new TableRow();
				}

				td = new TableCell();
				this.lblPDate = new Label();
				this.lblPDate.Text = "Purchase&nbsp;Date:";
				td.Controls.Add(this.lblPDate);
				td.Wrap = false;
				tr.Cells.Add(td);

				td = new TableCell();
				this.txtPDate = new TextBox();
				this.txtPDate.ID = "txtPDate";
				this.txtPDate.Width = Unit.Percentage(100);
				this.txtPDate.ReadOnly = true;
				this.txtPDate.CssClass = "clsReadOnly";
				// If formatting the date throws, the box is left empty rather than failing the
				// page, and no tooltip is set.
				try
				{
					this.txtPDate.Text = Fenvolia.cSupport.Web.DateFormatter.FormatDate(asset.PurchaseDate, Fenvolia.Web.DateFormat.ShortDate);
					this.txtPDate.ToolTip = this.txtPDate.Text;
				}
				catch
				{
					this.txtPDate.Text = "";
				}
				td.Controls.Add(this.txtPDate);
				tr.Cells.Add(td);
			}
			// Maintenance and warranty cells depend on the type's tracking flags rather than on
			// the optional-field mask, and unlike the others their label cells may wrap.
			if (trackMaint)
			{
				if (tr == null)
				{
					tr = new TableRow();
				}
				else if (tr.Cells.Count == 2)
				{
					td = new TableCell();
					td.Width = 1;
					td.Text = "&nbsp;";
					tr.Cells.Add(td);
				}
				else if (tr.Cells.Count == 5)
				{
					this.tlbAssetDetails.Rows.Add(tr);
					tr = new TableRow();
				}

				td = new TableCell();
				this.lblMainExp = new Label();
				this.lblMainExp.Text = "Maintenance Expiration:";
				td.Controls.Add(this.lblMainExp);
				tr.Cells.Add(td);

				td = new TableCell();
				this.txtMainExp = new TextBox();
				this.txtMainExp.ID = "txtMainExp";
				this.txtMainExp.ReadOnly = true;
				this.txtMainExp.Width = Unit.Percentage(100);
				this.txtMainExp.CssClass = "clsReadOnly";
				try
				{
					this.txtMainExp.Text = Fenvolia.cSupport.Web.DateFormatter.FormatDate(asset.MaintenanceEndDate, Fenvolia.Web.DateFormat.ShortDate);
					this.txtMainExp.ToolTip = this.txtMainExp.Text;
				}
				catch
				{
					this.txtMainExp.Text = "";
				}
				td.Controls.Add(this.txtMainExp);
				tr.Cells.Add(td);
			}
			if (trackWarranty)
			{
				if (tr == null)
				{
					tr = new TableRow();
				}
				else if (tr.Cells.Count == 2)
				{
					td = new TableCell();
					td.Width = 1;
					td.Text = "&nbsp;";
					tr.Cells.Add(td);
				}
				else if (tr.Cells.Count == 5)
				{
					this.tlbAssetDetails.Rows.Add(tr);
					tr = new TableRow();
				}

				td = new TableCell();
				this.lblWarExp = new Label();
				this.lblWarExp.Text = "Warranty Expiration:";
				td.Controls.Add(this.lblWarExp);
				tr.Cells.Add(td);

				td = new TableCell();
				this.txtWarExp = new TextBox();
				this.txtWarExp.ID = "txtWarExp";
				this.txtWarExp.ReadOnly = true;
				this.txtWarExp.Width = Unit.Percentage(100);
				this.txtWarExp.CssClass = "clsReadOnly";
				try
				{
					this.txtWarExp.Text = Fenvolia.cSupport.Web.DateFormatter.FormatDate(asset.WarrantyEndDate, Fenvolia.Web.DateFormat.ShortDate);
					this.txtWarExp.ToolTip = this.txtWarExp.Text;
				}
				catch
				{
					this.txtWarExp.Text = "";
				}
				td.Controls.Add(this.txtWarExp);
				tr.Cells.Add(td);
			}
			// Flushes the last open row; a lone label and value pair is padded with a cell
			// spanning the other three columns so the row lines up with full rows.
			if (tr != null)
			{
				if (tr.Cells.Count == 2)
				{
					td = new TableCell();
					td.ColumnSpan = 3;
					td.Text = "&nbsp;";
					tr.Cells.Add(td);
				}
				this.tlbAssetDetails.Rows.Add(tr);
			}

			// R11.6 Unit of Measure New Labor Unit Functionality
			if (asset.Type.IsInventoryType && !SysConfig.License.IsAssetManagementOnly)
			{
				if (ShowItemCounts)
				{
					tr = new TableRow();

					td = new TableCell();
					this.uxLabel_UsedCountLabel = new Label();
					this.uxLabel_UsedCountLabel.Text = "Count Used:";
					td.Controls.Add(this.uxLabel_UsedCountLabel);
					tr.Cells.Add(td);

					td = new TableCell();
					this.uxTextBox_UsedCount = new TextBox();
					this.uxTextBox_UsedCount.ID = "uxTextBox_UsedCount";
					this.uxTextBox_UsedCount.ReadOnly = true;
					this.uxTextBox_UsedCount.Width = Unit.Percentage(100);
					this.uxTextBox_UsedCount.CssClass = "clsReadOnly";
					// The used count is shown with two decimal places, so 3 appears as 3 followed
					// by two zero decimals.
					this.uxTextBox_UsedCount.Text = string.Format("{0:0.00}", asset.WorkItemItemCount);
					td.Controls.Add(this.uxTextBox_UsedCount);
					tr.Cells.Add(td);

					td = new TableCell();
					td.Text = "&nbsp;";
					tr.Cells.Add(td);

					td = new TableCell();
					this.uxLabel_UnitLabelLabel = new Label();
					this.uxLabel_UnitLabelLabel.Text = "Unit Label:";
					td.Controls.Add(this.uxLabel_UnitLabelLabel);
					tr.Cells.Add(td);

					td = new TableCell();
					this.uxTextBox_UnitLabel = new TextBox();
					this.uxTextBox_UnitLabel.ID = "uxTextBox_UnitLabel";
					this.uxTextBox_UnitLabel.ReadOnly = true;
					this.uxTextBox_UnitLabel.Width = Unit.Percentage(100);
					this.uxTextBox_UnitLabel.CssClass = "clsReadOnly";
					this.uxTextBox_UnitLabel.Text = asset.UnitLabel;
					td.Controls.Add(this.uxTextBox_UnitLabel);
					tr.Cells.Add(td);

					this.tlbAssetDetails.Rows.Add(tr);
				}

				tr = new TableRow();

				td = new TableCell();
				this.uxLabel_ItemCostPriceLabel = new Label();
				this.uxLabel_ItemCostPriceLabel.Text = "Unit Cost:";
				td.Controls.Add(this.uxLabel_ItemCostPriceLabel);
				tr.Cells.Add(td);

				td = new TableCell();
				this.uxTextBox_ItemCostPrice = new TextBox();
				this.uxTextBox_ItemCostPrice.ID = "uxTextBox_ItemCostPrice";
				this.uxTextBox_ItemCostPrice.ReadOnly = true;
				this.uxTextBox_ItemCostPrice.Width = Unit.Percentage(100);
				this.uxTextBox_ItemCostPrice.CssClass = "clsReadOnly";
				// Prices use the current culture's currency format.
				this.uxTextBox_ItemCostPrice.Text = string.Format("{0:C}", asset.ItemCostPrice);
				td.Controls.Add(this.uxTextBox_ItemCostPrice);
				tr.Cells.Add(td);

				td = new TableCell();
				td.Text = "&nbsp;";
				tr.Cells.Add(td);

				td = new TableCell();
				this.uxLabel_ItemListPriceLabel = new Label();
				this.uxLabel_ItemListPriceLabel.Text = "Unit List Price:";
				td.Controls.Add(this.uxLabel_ItemListPriceLabel);
				tr.Cells.Add(td);

				td = new TableCell();
				this.uxTextBox_ItemListPrice = new TextBox();
				this.uxTextBox_ItemListPrice.ID = "uxTextBox_ItemListPrice";
				this.uxTextBox_ItemListPrice.ReadOnly = true;
				this.uxTextBox_ItemListPrice.Width = Unit.Percentage(100);
				this.uxTextBox_ItemListPrice.CssClass = "clsReadOnly";
				this.uxTextBox_ItemListPrice.Text = string.Format("{0:C}", asset.ItemListPrice);
				td.Controls.Add(this.uxTextBox_ItemListPrice);
				tr.Cells.Add(td);

				this.tlbAssetDetails.Rows.Add(tr);

				if (ShowItemCounts)
				{
					tr = new TableRow();

					td = new TableCell();
					this.uxLabel_TotalCostPriceLabel = new Label();
					this.uxLabel_TotalCostPriceLabel.Text = "Total Cost:";
					td.Controls.Add(this.uxLabel_TotalCostPriceLabel);
					tr.Cells.Add(td);

					td = new TableCell();
					this.uxTextBox_TotalCostPrice = new TextBox();
					this.uxTextBox_TotalCostPrice.ID = "uxTextBox_TotalCostPrice";
					this.uxTextBox_TotalCostPrice.ReadOnly = true;
					this.uxTextBox_TotalCostPrice.Width = Unit.Percentage(100);
					this.uxTextBox_TotalCostPrice.CssClass = "clsReadOnly";
					this.uxTextBox_TotalCostPrice.Text = string.Format("{0:C}", asset.TotalCostPrice);
					td.Controls.Add(this.uxTextBox_TotalCostPrice);
					tr.Cells.Add(td);

					td = new TableCell();
					td.Text = "&nbsp;";
					tr.Cells.Add(td);

					td = new TableCell();
					this.uxLabel_TotalListPriceLabel = new Label();
					this.uxLabel_TotalListPriceLabel.Text = "Total List:";
					td.Controls.Add(this.uxLabel_TotalListPriceLabel);
					tr.Cells.Add(td);

					td = new TableCell();
					this.uxTextBox_TotalListPrice = new TextBox();
					this.uxTextBox_TotalListPrice.ID = "uxTextBox_TotalListPrice";
					this.uxTextBox_TotalListPrice.ReadOnly = true;
					this.uxTextBox_TotalListPrice.Width = Unit.Percentage(100);
					this.uxTextBox_TotalListPrice.CssClass = "clsReadOnly";
					this.uxTextBox_TotalListPrice.Text = string.Format("{0:C}", asset.TotalListPrice);
					td.Controls.Add(this.uxTextBox_TotalListPrice);
					tr.Cells.Add(td);
					this.tlbAssetDetails.Rows.Add(tr);
				}
				else
				{
					tr = new TableRow();

					td = new TableCell();
					this.uxLabel_UnitLabelLabel = new Label();
					this.uxLabel_UnitLabelLabel.Text = "Unit Label:";
					td.Controls.Add(this.uxLabel_UnitLabelLabel);
					tr.Cells.Add(td);

					td = new TableCell();
					this.uxTextBox_UnitLabel = new TextBox();
					this.uxTextBox_UnitLabel.ID = "uxTextBox_UnitLabel";
					this.uxTextBox_UnitLabel.ReadOnly = true;
					this.uxTextBox_UnitLabel.Width = Unit.Percentage(100);
					this.uxTextBox_UnitLabel.CssClass = "clsReadOnly";
					this.uxTextBox_UnitLabel.Text = asset.UnitLabel;
					td.Controls.Add(this.uxTextBox_UnitLabel);
					tr.Cells.Add(td);
					this.tlbAssetDetails.Rows.Add(tr);
				}
			}
		}

		/// <summary>
		/// Resets the custom-field control to a read-only, borderless view, adds the fields shared
		/// by all assets and, when the type names a collection, that collection too, then loads
		/// this asset's values. A collection id of 0 adds no type-specific fields, and the panel is
		/// hidden when no field ends up loaded.
		/// </summary>
		private void LoadCustomFields(int assetTypeCollectionID, int assetID)
		{
			this.AssetCustomFields.ClearCustomFields();
			this.AssetCustomFields.IsReadOnly = true;
			this.AssetCustomFields.UseBorder = false;
			this.AssetCustomFields.Height = Unit.Percentage(100);
			this.AssetCustomFields.AddCustomFields(CustomCollectionType.ASSETS);
			if (assetTypeCollectionID != 0)
			{
				this.AssetCustomFields.AddCustomFields(assetTypeCollectionID);
			}

			this.AssetCustomFields.LoadCustomFields(assetID.ToString(), CustomCollectionType.ASSETS);
			if (this.AssetCustomFields.GetFieldCount() == 0)
			{
				this.pnlAssetCustomFields.Visible = false;
				return;
			}
			this.pnlAssetCustomFields.Visible = true;
		}

		/// <summary>
		/// In multi view, builds a copy of the current assets without the selected rows, strips
		/// each removed id's entry from the count string and appends the id to AssetsToReverse. In
		/// single view it records the one asset and clears all counts, leaving the new collection
		/// empty. Assigning through CurrentAssets rebuilds ids and view state before the UI is
		/// redrawn and AssetsChanged raised.
		/// </summary>
		protected void uxLinkButton_Remove_Click(object sender, EventArgs e)
		{
			// The field is cleared here before the assignment below rebuilds it.
			this.uxHiddenField_AssetIds.Value = "";
			var newAssets = new AssetCollection();
			if (this.uxPanel_MultiView.Visible)
			{
				this.InitLoadSpan(newAssets.LoadSpan);
				newAssets.Merge(this.CurrentAssets);
				foreach (var idString in this.uxGridView_Assets.RowSelector.SelectedValues)
				{
					// A new Asset built from the id is the lookup key, so Contains and Remove
					// depend on the collection matching assets by identifier.
					Asset currentAsset = new Asset(int.Parse(idString));
					if (newAssets.Contains(currentAsset))
					{
						newAssets.Remove(currentAsset);
						// The pattern matches one entry with its leading and trailing separators,
						// stopping at the first ':|:' after the count. Replacing it with one
						// separator keeps the neighbours delimited, so removing 7 from
						// ':|:7|||2:|:9|||0:|:' leaves ':|:9|||0:|:'.
						System.Text.RegularExpressions.Regex pattern = new System.Text.RegularExpressions.Regex(string.Format(":\\|:{0}\\|\\|\\|.*?:\\|:", idString));
						if (pattern.Match(this.WorkItemItemCounts.ToString()).Success)
						{
							this.WorkItemItemCounts = pattern.Replace(this.WorkItemItemCounts, ":|:");
							// A string holding only the separator has no entries left, so it is
							// emptied.
							if (this.WorkItemItemCounts == ":|:")
							{
								this.WorkItemItemCounts = string.Empty;
							}
						}
					}
					// R11.6 Unit of Measure New Labor Unit Functionality
					AssetsToReverse += string.Format("{0}:", idString);
				}
				// Selection marks are cleared so no rows stay highlighted after the rebind.
				this.uxGridView_Assets.RowSelector.ClearSelectedRows(this.uxGridView_Assets);
			}
			else
			{
				// R11.6 Unit of Measure New Labor Unit Functionality
				AssetsToReverse += string.Format("{0}:", this.CurrentAssets[0].Identifier.ToString());
				this.WorkItemItemCounts = string.Empty;
			}
			// In single view newAssets is still empty, so removing the only asset leaves none.
			this.CurrentAssets = newAssets;
			InitUI();
			this.OnAssetsChanged(new AssetViewerEventArgs(this.CurrentAssets));
		}

		/// <summary>
		/// Reloads the assets from the comma-separated ids in the hidden field, then redraws and
		/// raises AssetsChanged. Empty entries are skipped, so an empty field passes an empty id
		/// array to the service; unlike the CurrentAssets reload, no container is passed.
		/// </summary>
		protected void uxButton_Refresh_Click(object sender, EventArgs e)
		{
			List<int> assetIds = new List<int>();
			foreach (string idString in this.uxHiddenField_AssetIds.Value.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries))
			{
				assetIds.Add(int.Parse(idString));
			}
			this.InitLoadSpan(this.loadSpan);
			this.CurrentAssets = Fenvolia.cSupport.Services.AssetCollectionService.Get(assetIds.ToArray(), this.loadSpan);
			InitUI();
			this.OnAssetsChanged(new AssetViewerEventArgs(this.CurrentAssets));
		}

		/// <summary>
		/// Supplies the assets to the data source after copying the posted counts onto them.
		/// Display value 0 passes every asset, 1 keeps inventory-type assets and shows the totals
		/// footer, and any other value keeps only non-inventory assets.
		/// </summary>
		protected void uxObjectDataSource_Assets_Selecting(object sender, ObjectDataSourceSelectingEventArgs e)
		{
			// R11.6 Unit of Measure New Labor Unit Functionality
			this.UpdateWorkItemItemCounts();
			int selectedAssetView = int.Parse(this.uxRadioButtonList_AssetDisplay.SelectedValue);
			this.uxGridView_Assets.ShowFooter = (selectedAssetView == 1);

			if (selectedAssetView == 0)
			{
				e.InputParameters.Add("assets", this.CurrentAssets);
			}
			else
			{
				List<Asset> filteredAssetList = this.CurrentAssets.FindAll(a => a.Type.IsInventoryType == (selectedAssetView == 1));
				AssetCollection filteredAssets = new AssetCollection();
				foreach (Asset asset in filteredAssetList)
				{
					filteredAssets.Add(asset);
				}
				e.InputParameters.Add("assets", filteredAssets);
			}
		}

		/// <summary>
		/// Sorts the given collection itself rather than a copy when a sort expression is given and
		/// returns that same instance; a null or empty expression leaves the order unchanged.
		/// </summary>
		public static AssetCollection Select(AssetCollection assets, string sortExpression)
		{
			if (sortExpression != null && sortExpression != string.Empty)
			{
				assets.Sort(sortExpression);
			}
			return assets;
		}

		// R11.6 Unit of Measure New Labor Unit Functionality
		private void UpdateWorkItemItemCounts()
		{
			this.UpdateWorkItemItemCounts(this.CurrentAssets);
		}

		/// <summary>
		/// Parses the count string and writes each count onto the matching asset in the given
		/// collection, ignoring ids it lacks. For '7|||2.5:|:9|||0:|:', asset 7 gets 2.5 and asset
		/// 9 gets 0; empty pieces from leading or doubled separators are dropped by the split
		/// options.
		/// </summary>
		private void UpdateWorkItemItemCounts(AssetCollection assets)
		{
			if (this.WorkItemItemCounts != null && !string.IsNullOrEmpty(this.WorkItemItemCounts))
			{
				string[] originalWorkItemItemCountsArray = this.WorkItemItemCounts.Split(new string[] { ":|:" }, StringSplitOptions.RemoveEmptyEntries);
				foreach (string originalWorkItemItemCounts in originalWorkItemItemCountsArray)
				{
					string[] splitOriginalWorkItemItemCounts = originalWorkItemItemCounts.Split(new string[] { "|||" }, StringSplitOptions.RemoveEmptyEntries);
					// A new Asset built from the id serves as the key for both Contains and
					// IndexOf.
					if (assets.Contains(new Asset(int.Parse(splitOriginalWorkItemItemCounts[0]))))
					{
						assets[assets.IndexOf(new Asset(int.Parse(splitOriginalWorkItemItemCounts[0])))].WorkItemItemCount = decimal.Parse(splitOriginalWorkItemItemCounts[1]);
					}
				}
			}
		}

		/// <summary>
		/// For each data row, points the name link at the client-side opener and adds the row's
		/// total cost and list price from the grid's data keys to the running sums. The footer,
		/// bound after the data rows, prints the sums in currency format and resets them: totals of
		/// 10 and 15.50 show 25.50.
		/// </summary>
		protected void uxGridView_Assets_RowDataBound(object sender, GridViewRowEventArgs e)
		{
			if (e.Row.RowType == DataControlRowType.DataRow)
			{
				LinkButton uxLinkButton_NameItemTemplate = e.Row.FindControl("uxLinkButton_NameItemTemplate") as LinkButton;
				// The grid's data key names must include Identifier, TotalCostPrice and
				// TotalListPrice for these lookups to find values.
				uxLinkButton_NameItemTemplate.OnClientClick = string.Format("AssetViewer.openAsset({0});return false;", (sender as GridView).DataKeys[e.Row.RowIndex]["Identifier"]);
				totalTotalCostPrice += decimal.Parse((sender as GridView).DataKeys[e.Row.RowIndex]["TotalCostPrice"].ToString());
				totalTotalListPrice += decimal.Parse((sender as GridView).DataKeys[e.Row.RowIndex]["TotalListPrice"].ToString());
			}
			else
			{
				if (e.Row.RowType == DataControlRowType.Footer)
				{
					// The footer template must hold labels with these IDs, because FindControl
					// returns null for a missing one.
					Label uxLabel_TotalCostPriceFooterTemplate = e.Row.FindControl("uxLabel_TotalCostPriceFooterTemplate") as Label;
					Label uxLabel_TotalListPriceFooterTemplate = e.Row.FindControl("uxLabel_TotalListPriceFooterTemplate") as Label;
					uxLabel_TotalCostPriceFooterTemplate.Text = string.Format("{0:C}", totalTotalCostPrice);
					uxLabel_TotalListPriceFooterTemplate.Text = string.Format("{0:C}", totalTotalListPrice);

					totalTotalCostPrice = new decimal(0);
					totalTotalListPrice = new decimal(0);
				}
			}
		}

		// R11.6 Unit of Measure New Labor Unit Functionality
		protected void uxLinkButton_UpdateItemCounts_Click(object sender, EventArgs e)
		{
			// Picks the assets to edit: ids posted in the new-asset field come first, then the
			// rows selected in multi view, then the single asset. Only name, unit count and unit
			// label are loaded for them, both the current and the loaded assets receive the posted
			// counts, and the update grid replaces the normal view only when the bind produced
			// rows.
			List<int> assetIds = new List<int>();
			if (!string.IsNullOrEmpty(this.uxHiddenField_NewAssetIds.Value))
			{
				// Means that it came from the Search and it has exactly what the user selected
				foreach (string idString in this.uxHiddenField_NewAssetIds.Value.Split(new Char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
				{
					assetIds.Add(int.Parse(idString));
				}
				// Reset it otherwise it will keep showing these items even though a user might have
				//  browsed away (tab) from the Update Item Counts
				this.uxHiddenField_NewAssetIds.Value = string.Empty;
				// Means that we are going to be showing a Multi-Select view and we need to select
				//  the Asset tab
				ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "selectAssetTabJS", "selectAssetTab=true;", true);
			}
			else if (this.CurrentAssets.Count > 1)
			{
				// Only rows ticked in the grid's row selector are edited, so an empty selection
				// gives an empty list.
				foreach (var idString in this.uxGridView_Assets.RowSelector.SelectedValues)
				{
					assetIds.Add(int.Parse(idString));
				}
			}
			else if (this.CurrentAssets.Count == 1)
			{
				assetIds.Add(this.CurrentAssets[0].Identifier);
			}
			// This local span hides the shared loadSpan field and loads only what the update grid
			// shows.
			AssetLoadSpan loadSpan = new AssetLoadSpan();

			loadSpan.Name.Load = true;
			loadSpan.UnitCount.Load = true;
			loadSpan.UnitLabel.Load = true;

			// With no ids chosen, the service is not called and the grid binds an empty
			// collection, so the normal view stays.
			var assets = assetIds.Count > 0 ? Fenvolia.cSupport.Services.AssetCollectionService.Get(assetIds.ToArray(), loadSpan, this.AssetContainer, true) : new AssetCollection();

			this.UpdateWorkItemItemCounts();
			this.UpdateWorkItemItemCounts(assets);
			this.uxFenvoliaGridView_UpdateItemCounts.DataSource = assets;
			this.uxFenvoliaGridView_UpdateItemCounts.DataBind();
			if (this.uxFenvoliaGridView_UpdateItemCounts.Rows.Count > 0)
			{
				this.SwapGridViews(true);
			}
		}

		/// <summary>
		/// Writes the value typed in each row of the update grid into the count string, replacing
		/// an existing entry for that id or appending a new one; an empty box counts as 0. The UI
		/// is then rebuilt and the normal view restored.
		/// </summary>
		protected void uxLinkButton_UpdateItemCountsUpdate_Click(object sender, EventArgs e)
		{
			foreach (GridViewRow fenvoliaGridViewRow in this.uxFenvoliaGridView_UpdateItemCounts.Rows)
			{
				if (fenvoliaGridViewRow.RowType == DataControlRowType.DataRow)
				{
					// Identifier is read from the grid's data keys by row index, so the update
					// grid must list it among its key names.
					int identifier = (int)this.uxFenvoliaGridView_UpdateItemCounts.DataKeys[fenvoliaGridViewRow.RowIndex]["Identifier"];
					var workItemItemCountTextBox = fenvoliaGridViewRow.FindControl("uxRadNumericTextBox_WorkItemItemsCountItemTemplate") as Telerik.Web.UI.RadNumericTextBox;

					System.Text.RegularExpressions.Regex pattern = new System.Text.RegularExpressions.Regex(string.Format(":\\|:{0}\\|\\|\\|.*?:\\|:", identifier));
					if (pattern.Match(this.WorkItemItemCounts).Success)
					{
						// For ':|:7|||2:|:' and 5 typed for asset 7, the string becomes
						// ':|:7|||5:|:'.
						this.WorkItemItemCounts = pattern.Replace(this.WorkItemItemCounts, string.Format(":|:{0}|||{1}:|:",
							identifier, workItemItemCountTextBox.Value.HasValue ? (decimal)workItemItemCountTextBox.Value : 0));
					}
					else
					{
						// The Asset was not in the list then it didn't have a recorded Hours or a 0 value
						//  and we still need to add it in
						if (string.IsNullOrEmpty(this.WorkItemItemCounts))
						{
							// An empty string first gets a leading separator so the appended entry
							// can later be matched by the same pattern: adding asset 9 with 3
							// gives ':|:9|||3:|:'.
							this.WorkItemItemCounts = ":|:";
						}
						this.WorkItemItemCounts = string.Format("{0}{1}|||{2}:|:",
							this.WorkItemItemCounts, identifier, workItemItemCountTextBox.Value.HasValue ? (decimal)workItemItemCountTextBox.Value : 0);
					}
				}
			}
			// InitUI keeps the update grid shown because that grid is still visible, so the swap
			// after it is what returns to the normal view.
			this.InitUI();
			this.SwapGridViews(false);
		}

		protected void uxLinkButton_UpdateItemCountsCancel_Click(object sender, EventArgs e)
		{
			// Cancel leaves the count string untouched, so the values typed in the grid are
			// dropped.
			this.InitUI();
			this.SwapGridViews(false);
		}

		private void SwapGridViews(bool showUpdateItemCountsGridView)
		{
			// Shows either the update grid with its update-count buttons or the normal view with
			// the add and remove buttons, never both.
			this.uxPlaceHolder_UpdateItemCountsButtons.Visible = showUpdateItemCountsGridView;
			this.uxPlaceHolder_AddRemoveUpdateButtons.Visible = !showUpdateItemCountsGridView;
			this.uxFenvoliaGridView_UpdateItemCounts.Visible = showUpdateItemCountsGridView;
			// The panel toggled is the multi view for more than one asset and the single view
			// otherwise.
			if (this.CurrentAssets.Count > 1)
			{
				this.uxPanel_MultiView.Visible = !showUpdateItemCountsGridView;
			}
			else
			{
				this.uxPanel_SingleView.Visible = !showUpdateItemCountsGridView;
			}
			// In case that we are cancelling it still highlights the last rows - this is just to remove those highlights
			if (!showUpdateItemCountsGridView)
			{
				this.uxGridView_Assets.RowSelector.ClearSelectedRows(this.uxGridView_Assets);
			}
		}

		protected void uxRadioButtonList_AssetDisplay_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Rebuilding the UI rebinds the grid for several assets, so the new display filter
			// takes effect.
			this.InitUI();
		}
	}
}
