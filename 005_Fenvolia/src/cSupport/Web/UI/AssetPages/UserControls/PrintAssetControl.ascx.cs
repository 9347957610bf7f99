/*
 * Builds a read-only, printable view of one asset inside a PrintControl by filling markup tables
 * and by adding table rows in code. Page_Load parses the asset ID and, when it is nonzero, runs
 * the loaders in a fixed order. The asset type loader runs first because it sets the PC-asset
 * flag, the type's custom field collection ID, the inventory asset ID and the asset GUID, and
 * later loaders read those fields. Data comes from proxy services that return DataSets and from
 * entity services whose load spans choose which properties are fetched. Detail fields are laid out
 * in rows of five columns (label, value, spacer, label, value), and free-text values are
 * HTML-encoded before they are written to Literal or cell text.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;

using Fenvolia.Data.Access;
using Fenvolia.Web;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Web.UI.Common;
using Fenvolia.cSupport.Web.UI.Common.UserControls;


using Fenvolia.cAsset.Data.Proxy;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Entities.Collections;

namespace Fenvolia.cSupport.Web.UI.AssetPages.UserControls
{
    /// <summary>
    /// User Interface components for printing Assets
    /// </summary>
    public class PrintAssetControl : PrintControl
    {
        #region Controls

        /// <summary>
        /// ASP.NET wires these protected fields to the server controls with the same IDs in the
        /// control's markup. InitOptionalFields and LoadOwners reassign several of the detail label
        /// and literal fields to controls they create themselves.
        /// </summary>
        protected Table tblDetails;
        protected Label lblDetailsName;
        protected Literal txtDetailsName;
        protected Label lblDetailsType;
        protected Literal txtDetailsType;
        protected Table uxTable_Items;
        protected Label uxLabel_UnitCount;
        protected Label uxLabel_UnitCountValue;
        protected Label uxLabel_UnitLabel;
        protected Label uxLabel_UnitLabelValue;
        protected Label uxLabel_ItemCostPrice;
        protected Label uxLabel_ItemCostPriceValue;
        protected Label uxLabel_ItemListPrice;
        protected Label uxLabel_ItemListPriceValue;
        protected Table tblComments;
        protected Label lblDetailsComments;
        protected Literal txtDetailsComments;
        protected Table tblSource;
        protected Label lblSource;
        protected Literal txtSource;
        protected TableRow uxTableRow_SourceSpacer;
        protected Table tblAssociatedConfigurationItem;
        protected Label lblAssociatedConfigurationItem;
        protected Literal txtAssociatedConfigurationItem;
        protected PlaceHolder uxPlaceHolder_ServiceContracts;
        protected Table uxTable_ServiceContracts;
        protected HtmlTable tblCustomFields;
        protected PlaceHolder phCustomFields;
        protected Literal literalGroupMembership;
        protected HtmlTable Table1;
        protected Fenvolia.cSupport.Web.UI.WebControls.HistoryGrid historyGrid;
        protected Table tblInventoryScans;
        protected Label Label1;
        protected Literal txtInventoryScanSource;
        protected Table tblDynamicScans;
        protected Label lblDetailsOwner;
        protected Literal txtDetailsOwner;
        protected Label lblDetailsModel;
        protected Literal txtDetailsModel;
        protected Label lblDetailsManufacturer;
        protected Literal txtDetailsManufacturer;
        protected Label lblDetailsPurchaseDate;
        protected Literal txtDetailsPurchaseDate;
        protected Label lblDetailsTagNum;
        protected Literal txtDetailsTagNum;
        protected Label lblDetailsMED;
        protected Literal txtDetailsMED;
        protected Label lblDetailsSerNum;
        protected Literal txtDetailsSerNum;
        protected Label lblDetailsLocation;
        protected Literal txtDetailsLocation;
        protected Label lblDetailsWED;
        protected Literal txtDetailsWED;

        #endregion

        #region Private Member Variables

        /// <summary>
        /// Parsed from SourceEntryIdentifier in Page_Load. A value of 0 makes the whole page skip
        /// loading.
        /// </summary>
        private int m_AssetID;
        /// <summary>
        /// Set by LoadAssetTypeInfo only when the type row has a non-null
        /// CUSTOM_FIELD_COLLECTION_ID, otherwise it stays 0. LoadCustomFieldValues reads it for the
        /// type-specific custom fields, so it must run after LoadAssetTypeInfo.
        /// </summary>
        private int m_AssetTypeCollectionID;

        /// <summary>
        /// Filled in InitOptionalFields from ID_INVENTORY_ASSET, and left at 0 when that column is
        /// null or will not parse. LoadScans uses it to look up the scan machine name and the
        /// imported scan history.
        /// </summary>
        private int m_InventoryAssetID;

        /// <summary>
        /// Stays Guid.Empty unless the asset row has a GUID. LoadScans passes it to the dynamic
        /// scan lookup.
        /// </summary>
        private System.Guid m_AssetGUID = System.Guid.Empty;

        /// <summary>
        /// Read from the asset type's IS_PC_ASSET column. It decides whether Page_Load loads the
        /// scan tables or hides them, so it stays false when the asset or its type row is not
        /// found.
        /// </summary>
        private bool m_IsPCAsset;

        #endregion

        #region Page Load

        protected void Page_Load(object sender, EventArgs e)
        {
            // int.Parse throws on a null or non-numeric identifier, so the base control must
            // supply a numeric string here.
            m_AssetID = int.Parse(this.SourceEntryIdentifier);
            if (m_AssetID == 0)
                return;

            // Must run before the loaders below, because it sets m_AssetTypeCollectionID,
            // m_IsPCAsset, m_InventoryAssetID and m_AssetGUID, which they read.
            LoadAssetTypeInfo();
            LoadCustomFieldValues();
            LoadGroupMembership();
            LoadAuditHistory();
            LoadServiceContracts();

            // Only asset types flagged as PC assets show scan data. For every other type, both
            // scan tables are hidden instead of being left empty.
            if (m_IsPCAsset)
                LoadScans();
            else
            {
                this.tblInventoryScans.Visible = false;
                this.tblDynamicScans.Visible = false;
            }
        }

        #endregion

        #region Control Loaders

        /// <summary>
        /// Finds groups the this asset belongs to and adds them to the page
        /// </summary>
        private void LoadGroupMembership()
        {
            // Builds an Asset from the ID alone, which is enough to identify the member when
            // asking which groups contain it.
            Asset asset = new Asset(
                m_AssetID );

            GroupCollection groupCollection = new GroupCollection();

            // The load span is created with false and then only Name is switched on, so just the
            // group names are requested.
            GroupLoadSpan groupLoadSpan = new GroupLoadSpan( false );
            groupLoadSpan.Name.Load = true;

            groupCollection = GroupCollectionService.GetGroupsForMember( asset, groupLoadSpan );
            
            foreach ( Group group in groupCollection )
            {
                // Appends rather than assigns, so each name follows any text already in the
                // literal. With groups "Servers" and "Lab", the text becomes "Servers<br />Lab<br
                // />".
                this.literalGroupMembership.Text += String.Format("{0}<br />",
                                                                    HttpUtility.HtmlEncode( group.Name ) );
            }
        }

        private void LoadAuditHistory()
        {
            using (HistoryProxyService proxy = new HistoryProxyService())
            {
                // The formatter is assigned before DataBind so that the grid can use it while it
                // renders the bound dates.
                this.historyGrid.DateFormatter = new DateFormatter();
                // DataBind runs inside the using block, so the proxy is not yet disposed while the
                // grid reads its data source.
                this.historyGrid.DataSource = proxy.GetHistoryEntries(HistoryTypes.AssetAudit, this.m_AssetID);
                this.historyGrid.DataBind();
            }
        }

        private void LoadAssetTypeInfo()
        {
            DataSet dsAsset;
            DataRow drAsset;
            using (AssetProxyService proxy = new AssetProxyService())
            {
                // The proxy takes the ID as a string. If no row comes back, the method returns, so
                // the detail table, type name and the fields that later loaders depend on stay
                // unset.
                dsAsset = proxy.GetAssetByID(m_AssetID.ToString());

                bool assetLoaded = DataAccessHelper.DataSetContainsRows(dsAsset);
                if (assetLoaded)
                    drAsset = dsAsset.Tables[0].Rows[0];
                else
                    return;
            }
            //Get the asset type from the query string
            string nTypeId = Request.QueryString["TypeID"];

            // A TypeID query-string value overrides the asset's own ID_TYPE. Only when it is
            // absent is the stored type used, with 0 passed as the default for a missing value.
            if (nTypeId == null)
            {
                //Get the id of the asset type from the asset
                nTypeId = DataAccessHelper.GetValueFromDataRow(drAsset, "ID_TYPE", 0).ToString();
            }

            DataSet assetTypeData;
            using (AssetTypeProxyService proxy = new AssetTypeProxyService())
            {
                assetTypeData = proxy.GetAssetTypeByID(nTypeId);
            }

            //break out Data for asset type
            if (assetTypeData.Tables["ASSET_TYPES"].Rows.Count > 0)
            {
                // Only the first ASSET_TYPES row is used. When the table is empty,
                // InitOptionalFields is never called, so the name, source and optional fields are
                // not filled.
                DataRow dr = assetTypeData.Tables["ASSET_TYPES"].Rows[0];

                // The direct casts here and for TRACK_MAINT and TRACK_WARRANTY require non-null
                // boolean values, because casting DBNull to bool throws.
                this.m_IsPCAsset = (bool) dr["IS_PC_ASSET"];

                //Set asset type name
                this.txtDetailsType.Text = HttpUtility.HtmlEncode(dr["TYPE"].ToString());

                //set the asset type custom field collection id
                if (dr["CUSTOM_FIELD_COLLECTION_ID"] != DBNull.Value)
                    m_AssetTypeCollectionID = int.Parse(dr["CUSTOM_FIELD_COLLECTION_ID"].ToString());

                //determine which optional fields are showing up
                int i = int.Parse(dr["OPTIONAL_FIELDS"].ToString());
                // The maintenance and warranty flags are passed separately from the
                // OPTIONAL_FIELDS bit mask, and each one adds its own date field to the detail
                // rows.
                bool trackMaint = (bool)dr["TRACK_MAINT"];
                bool trackWarranty = (bool)dr["TRACK_WARRANTY"];
                InitOptionalFields((AssetTypeOptionalFields)i, trackMaint, trackWarranty, drAsset);
            }
        }

        /// <summary>
        /// Check for optional fields
        /// </summary>
        private void InitOptionalFields(AssetTypeOptionalFields intOptionalFields, bool trackMaint, bool trackWarranty, DataRow asset)
        {
            // The ID is read back from the asset row rather than from m_AssetID, and it is used
            // for both the entity load and the owner lookup.
            int assetId = int.Parse(asset["ID"].ToString());

            // Passing false starts from an empty load span. The initializer then switches on only
            // the company names, the integration definition label, the source, the configuration
            // item name, the inventory quantities and prices, and the type's inventory flag.
            var assetLoadSpan = new AssetLoadSpan(
                false)
                {
                    // Load companies
                    Companies =
                    {
                        Name = { Load = true }
                    },
                    // To find RID ID
                    RDBIntegrationDefinition = { Label = { Load = true } },
                    // Source
                    Source = { Load = true },

                    // For UI
                    AssociatedConfigurationItem = { Name = { Load = true } },

                    UnitCount = { Load = true },

                    ItemCostPrice = { Load = true },

                    ItemListPrice = { Load = true },

                    UnitLabel = { Load = true },

                    Type =
                    {
                        IsInventoryType = { Load = true }
                    }
                };

            var assetEntity = Fenvolia.cSupport.Services.AssetService.Get(assetId, assetLoadSpan);

            // Only a non-null GUID column is parsed into m_AssetGUID. Otherwise the field keeps
            // Guid.Empty for the dynamic scan lookup.
            if (asset["GUID"] is DBNull == false)
                m_AssetGUID = new Guid(asset["GUID"].ToString());

            // Always display the entity name
            this.txtDetailsName.Text = HttpUtility.HtmlEncode(asset["NAME"].ToString());

            //add Source
            if (assetEntity.IsNew)
                this.txtSource.Text = "Direct Entry";
            else if (assetEntity.Source == AssetSource.RDBSync)
            {
                string id;

                // The integration label is shown only when the definition was loaded and does not
                // report IsNew. Otherwise "Definition Deleted" is shown, so the source text reads
                // "RDBSync - Definition Deleted".
                if (assetEntity.RDBIntegrationDefinition == null || assetEntity.RDBIntegrationDefinition.IsNew)
                    id = "Definition Deleted";
                else
                    id = assetEntity.RDBIntegrationDefinition.Label;

                // The enum name is not encoded, but the label is. A label "Main DB" produces
                // "RDBSync - Main DB".
                this.txtSource.Text = string.Format("{0} - {1}", assetEntity.Source.ToString(), HttpUtility.HtmlEncode(id));
            }
            else if (assetEntity.Source == AssetSource.Null)
                this.txtSource.Text = "Unspecified";
            else
                this.txtSource.Text = string.Format("{0}", assetEntity.Source.ToString());

            // With CMDB on, the configuration item row is shown and the source spacer row is
            // hidden. With it off, the whole configuration item table is hidden instead.
            if (cSupport.Data.Proxy.Config.SysConfig.Global.UseCMDB)
            {
                this.txtAssociatedConfigurationItem.Text = HttpUtility.HtmlEncode(assetEntity.AssociatedConfigurationItem.Name);
                uxTableRow_SourceSpacer.Visible = false;
            }
            else
                this.tblAssociatedConfigurationItem.Visible = false;

            //loads up the id of the inventory_asset as a string
            if (asset["ID_INVENTORY_ASSET"] is DBNull == false)
            {
                // A value that is non-null but will not parse is ignored, and m_InventoryAssetID
                // keeps its current value.
                try
                {
                    m_InventoryAssetID = int.Parse(asset["ID_INVENTORY_ASSET"].ToString());
                }
                catch { }
            }

            // tr holds the row being filled across all the optional-field blocks below, so their
            // order decides the layout. It stays null until the first enabled field creates it.
            TableRow tr = null;
            TableCell tc = null;

            // Each optional field is tested against its bit in the mask. Model is the first block,
            // so it can only ever start a new row.
            if ((intOptionalFields & AssetTypeOptionalFields.Model) > 0)
            {
                tr = new TableRow();

                tc = new TableCell();

                // The protected label field is replaced by a new control that is placed in the
                // generated row.
                this.lblDetailsModel = new Label();
                this.lblDetailsModel.Text = "Model:";

                tc.Controls.Add(this.lblDetailsModel);
                tc.Wrap = false;
                tr.Cells.Add(tc);

                tc = new TableCell();

                tc.Wrap = false;
                this.txtDetailsModel = new Literal();
                this.txtDetailsModel.ID = "txtDetailsModel";
                this.txtDetailsModel.Text = HttpUtility.HtmlEncode(asset["MODEL"].ToString());
                tc.Controls.Add(this.txtDetailsModel);
                tr.Cells.Add(tc);
            }
            if ((intOptionalFields & AssetTypeOptionalFields.Manufacturer) > 0)
            {
                // Every later block uses the same three-way layout check. If no row exists yet,
                // one is created. If the row has 2 cells, a 1-pixel spacer is added so this pair
                // fills columns 4 and 5. If the row has 5 cells, it is added to the table and a
                // new row is started. For example, Model, Manufacturer and Tag Number produce
                // Model|value|spacer|Manufacturer|value and then Tag Number|value.
                if (tr == null)
                {
                    tr = new TableRow();
                }
                else if (tr.Cells.Count == 2)
                {
                    tc = new TableCell();
                    tc.Width = new Unit(1);
                    tc.Text = "&nbsp;";
                    tr.Cells.Add(tc);
                }
                else if (tr.Cells.Count == 5)
                {
                    // Adds the full five-cell row to tblDetails before the next pair starts on a
                    // fresh row.
                    this.tblDetails.Rows.Add(tr);
                    tr = new TableRow();
                }



                tc = new TableCell();

                this.lblDetailsManufacturer = new Label();
                this.lblDetailsManufacturer.Text = "Manufacturer:";

                tc.Controls.Add(this.lblDetailsManufacturer);
                tc.Wrap = false;
                tr.Cells.Add(tc);

                tc = new TableCell();

                tc.Wrap = false;
                this.txtDetailsManufacturer = new Literal();
                this.txtDetailsManufacturer.ID = "txtDetailsManufacturer";
                this.txtDetailsManufacturer.Text = HttpUtility.HtmlEncode(asset["MFG"].ToString());
                tc.Controls.Add(this.txtDetailsManufacturer);
                tr.Cells.Add(tc);
            }
            if ((intOptionalFields & AssetTypeOptionalFields.Tag_Number) > 0)
            {
                if (tr == null)
                {
                    tr = new TableRow();
                }
                else if (tr.Cells.Count == 2)
                {
                    tc = new TableCell();
                    tc.Width = new Unit(1);
                    tc.Text = "&nbsp;";
                    tr.Cells.Add(tc);
                }
                else if (tr.Cells.Count == 5)
                {
                    this.tblDetails.Rows.Add(tr);
                    tr = new TableRow();
                }


                tc = new TableCell();

                this.lblDetailsTagNum = new Label();
                this.lblDetailsTagNum.Text = "Tag Number:";

                tc.Controls.Add(this.lblDetailsTagNum);
                tc.Wrap = false;
                tr.Cells.Add(tc);

                tc = new TableCell();

                tc.Wrap = false;
                this.txtDetailsTagNum = new Literal();
                this.txtDetailsTagNum.ID = "txtDetailsTagNum";
                this.txtDetailsTagNum.Text = HttpUtility.HtmlEncode(asset["TAG_NUMBER"].ToString());
                tc.Controls.Add(this.txtDetailsTagNum);
                tr.Cells.Add(tc);
            }
            if ((intOptionalFields & AssetTypeOptionalFields.Serial_Number) > 0)
            {
                if (tr == null)
                {
                    tr = new TableRow();
                }
                else if (tr.Cells.Count == 2)
                {
                    tc = new TableCell();
                    tc.Width = new Unit(1);
                    tc.Text = "&nbsp;";
                    tr.Cells.Add(tc);
                }
                else if (tr.Cells.Count == 5)
                {
                    this.tblDetails.Rows.Add(tr);
                    tr = new TableRow();
                }


                tc = new TableCell();

                this.lblDetailsSerNum = new Label();
                this.lblDetailsSerNum.Text = "Serial Number:";

                tc.Controls.Add(this.lblDetailsSerNum);
                tc.Wrap = false;
                tr.Cells.Add(tc);

                tc = new TableCell();

                tc.Wrap = false;
                this.txtDetailsSerNum = new Literal();
                this.txtDetailsSerNum.ID = "txtDetailsSerNum";
                this.txtDetailsSerNum.Text = HttpUtility.HtmlEncode(asset["SERIAL_NUMBER"].ToString());
                tc.Controls.Add(this.txtDetailsSerNum);
                tr.Cells.Add(tc);
            }
            if ((intOptionalFields & AssetTypeOptionalFields.Location) > 0)
            {
                if (tr == null)
                {
                    tr = new TableRow();
                }
                else if (tr.Cells.Count == 2)
                {
                    tc = new TableCell();
                    tc.Width = new Unit(1);
                    tc.Text = "&nbsp;";
                    tr.Cells.Add(tc);
                }
                else if (tr.Cells.Count == 5)
                {
                    this.tblDetails.Rows.Add(tr);
                    tr = new TableRow();
                }


                tc = new TableCell();

                this.lblDetailsLocation = new Label();
                this.lblDetailsLocation.Text = "Location:";

                tc.Controls.Add(this.lblDetailsLocation);
                tc.Wrap = false;
                tr.Cells.Add(tc);

                tc = new TableCell();

                tc.Wrap = false;
                this.txtDetailsLocation = new Literal();
                this.txtDetailsLocation.ID = "txtDetailsLocation";
                this.txtDetailsLocation.Text = HttpUtility.HtmlEncode(asset["LOCATION"].ToString());
                tc.Controls.Add(this.txtDetailsLocation);
                tr.Cells.Add(tc);
            }
            if ((intOptionalFields & AssetTypeOptionalFields.Purchase_Date) > 0)
            {
                if (tr == null)
                {
                    tr = new TableRow();
                }
                else if (tr.Cells.Count == 2)
                {
                    tc = new TableCell();
                    tc.Width = new Unit(1);
                    tc.Text = "&nbsp;";
                    tr.Cells.Add(tc);
                }
                else if (tr.Cells.Count == 5)
                {
                    this.tblDetails.Rows.Add(tr);
                    tr = new TableRow();
                }


                tc = new TableCell();

                this.lblDetailsPurchaseDate = new Label();
                this.lblDetailsPurchaseDate.Text = "Purchase Date:";

                tc.Controls.Add(this.lblDetailsPurchaseDate);
                tc.Wrap = false;
                tr.Cells.Add(tc);

                tc = new TableCell();

                tc.Wrap = false;
                this.txtDetailsPurchaseDate = new Literal();
                this.txtDetailsPurchaseDate.ID = "this.txtDetailsPurchaseDate";
                // A null DT_PURCHASE throws when cast to DateTime. The catch turns that, or any
                // formatting failure, into a blank cell.
                try
                {
                    this.txtDetailsPurchaseDate.Text = DateFormatter.FormatDate((DateTime)asset["DT_PURCHASE"], DateFormat.ShortDate);
                }
                catch
                {
                    this.txtDetailsPurchaseDate.Text = "&nbsp;";
                }
                tc.Controls.Add(this.txtDetailsPurchaseDate);
                tr.Cells.Add(tc);
            }
            if (trackMaint)
            {
                if (tr == null)
                {
                    tr = new TableRow();
                }
                else if (tr.Cells.Count == 2)
                {
                    tc = new TableCell();
                    tc.Width = new Unit(1);
                    tc.Text = "&nbsp;";
                    tr.Cells.Add(tc);
                }
                else if (tr.Cells.Count == 5)
                {
                    this.tblDetails.Rows.Add(tr);
                    tr = new TableRow();
                }


                tc = new TableCell();

                // The field is reassigned to a new Label created here and placed in the generated
                // row.
                this.lblDetailsMED = new Label();
                // The &nbsp; between words keeps the label on one line.
                this.lblDetailsMED.Text = "Maintenance&nbsp;Expiration&nbsp;Date:";

                tc.Controls.Add(this.lblDetailsMED);
                tc.Wrap = false;
                tr.Cells.Add(tc);

                tc = new TableCell();

                tc.Wrap = false;
                this.txtDetailsMED = new Literal();
                this.txtDetailsMED.ID = "txtDetailsMED";
                // Same guarded cast as the purchase date, so a missing maintenance end date shows
                // a blank cell.
                try
                {
                    this.txtDetailsMED.Text = DateFormatter.FormatDate((DateTime)asset["DT_MAINT_END"], DateFormat.ShortDate);
                }
                catch
                {
                    this.txtDetailsMED.Text = "&nbsp;";
                }
                tc.Controls.Add(this.txtDetailsMED);
                tr.Cells.Add(tc);
            }
            if (trackWarranty)
            {
                if (tr == null)
                {
                    tr = new TableRow();
                }
                else if (tr.Cells.Count == 2)
                {
                    tc = new TableCell();
                    tc.Width = new Unit(1);
                    tc.Text = "&nbsp;";
                    tr.Cells.Add(tc);
                }
                else if (tr.Cells.Count == 5)
                {
                    this.tblDetails.Rows.Add(tr);
                    tr = new TableRow();
                }


                tc = new TableCell();

                this.lblDetailsWED = new Label();
                this.lblDetailsWED.Text = "Warranty&nbsp;Expiration&nbsp;Date:";

                tc.Controls.Add(this.lblDetailsWED);
                tc.Wrap = false;
                tr.Cells.Add(tc);

                tc = new TableCell();

                tc.Wrap = false;
                this.txtDetailsWED = new Literal();
                this.txtDetailsWED.ID = "txtDetailsWED";
                // Same guarded cast for DT_WAR_END, so a missing warranty end date shows a blank
                // cell.
                try
                {
                    this.txtDetailsWED.Text = DateFormatter.FormatDate((DateTime)asset["DT_WAR_END"], DateFormat.ShortDate);
                }
                catch
                {
                    this.txtDetailsWED.Text = "&nbsp;";
                }

                tc.Controls.Add(this.txtDetailsWED);
                tr.Cells.Add(tc);
            }
            //make sure that the table row has 5 columns
            if (tr != null)
            {
                // A row left with only one label/value pair gets a filler spanning 3 columns, so
                // it still covers the table's five columns. A row that already has 5 cells is
                // added as it is.
                if (tr.Cells.Count == 2)
                {
                    tc = new TableCell();
                    tc.ColumnSpan = 3;
                    tc.Text = "&nbsp;";
                    tr.Cells.Add(tc);

                }
                this.tblDetails.Rows.Add(tr);
            }

            // The comments table is both shown and hidden explicitly, so its visibility depends
            // only on the Comments bit.
            if ((intOptionalFields & AssetTypeOptionalFields.Comments) > 0)
            {
                this.tblComments.Visible = true;
                this.txtDetailsComments.Text = HttpUtility.HtmlEncode(asset["COMMENTS"].ToString());
            }
            else
                this.tblComments.Visible = false;

            // The Company row is added first, and then the owner rows from LoadOwners follow it in
            // tblDetails.
            if ((intOptionalFields & AssetTypeOptionalFields.Owner) > 0)
            {
                DataSet dsOwners = null;

                // Starts a new row even if an optional-field row came before. That earlier row was
                // already added to the table above.
                tr = new TableRow();

                tc = new TableCell();
                tc.Text = "Company:";
                tc.Wrap = false;
                tr.Cells.Add(tc);

                tc = new TableCell();
                tc.Wrap = false;
                // Only the first company is shown, and only when the entity has one that does not
                // report IsNew. Otherwise the value cell is left empty.
                if ( assetEntity.Companies.Count > 0 &&
                     assetEntity.Companies[0].IsNew == false )
                {
                    tc.Text = HttpUtility.HtmlEncode(assetEntity.Companies[0].Name);
                }
                tr.Cells.Add(tc);
                tblDetails.Rows.Add(tr);


                using (AssetProxyService proxy = new AssetProxyService())
                {
                    // The owner details come from a separate proxy call, and only its first table
                    // is passed on.
                    dsOwners = proxy.GetAssetDetails(assetId);
                }

                LoadOwners(intOptionalFields, dsOwners.Tables[0], assetId.ToString());
            }

            // The inventory section is driven by the type's IsInventoryType flag from the load
            // span. Unit count uses two decimals, so 3 becomes "3.00", and the prices use the
            // current culture's currency format.
            if (assetEntity.IsInventoryType)
            {
                this.uxTable_Items.Visible = true;
                this.uxLabel_UnitCountValue.Text = assetEntity.UnitCount.ToString("0.00");
                this.uxLabel_ItemCostPriceValue.Text = assetEntity.ItemCostPrice.ToString("C");
                this.uxLabel_ItemListPriceValue.Text = assetEntity.ItemListPrice.ToString("C");
                this.uxLabel_UnitLabelValue.Text = HttpUtility.HtmlEncode(assetEntity.UnitLabel);
            }
            else
                this.uxTable_Items.Visible = false;
        }

        private void LoadOwners(AssetTypeOptionalFields intOptionalFields, DataTable dataTable, string id)
        {
            // A null or empty owner table adds nothing, so not even the "Owners:" label row
            // appears.
            if (ValidateTable(dataTable) == false)
                return;

            TableRow tr = null;
            TableCell tc = null;

            // The Owner bit is checked again here, so the method adds nothing unless the mask
            // passed in includes it.
            if ((intOptionalFields & AssetTypeOptionalFields.Owner) > 0)
            {
                tr = new TableRow();

                tc = new TableCell();

                this.lblDetailsOwner = new Label();
                this.lblDetailsOwner.Text = "Owners:";

                tc.Controls.Add(this.lblDetailsOwner);
                tc.Wrap = false;
                tr.Cells.Add(tc);


                // Rows with an empty OWNER are skipped entirely.
                foreach (DataRow dataRow in dataTable.Rows)
                {
                    string owners = dataRow["OWNER"].ToString();

                    if (!string.IsNullOrEmpty(owners))
                    {
                        // Once the current row holds a label or spacer plus a value, it is added
                        // to the table. The next row then starts with a blank cell, so later owner
                        // names line up under the first one.
                        if (tr.Cells.Count >= 2)
                        {
                            this.tblDetails.Rows.Add(tr);
                            tr = new TableRow();

                            //add blank cell for spacing
                            tc = new TableCell();
                            tc.Text = "&nbsp;";
                            tr.Cells.Add(tc);
                        }

                        // Only owner rows whose ID matches the asset ID add a value cell, spanning
                        // 4 columns. Two matching owners "A" and "B" give the rows Owners:|A and
                        // blank|B.
                        if (dataRow["ID"].ToString() == id)
                        {
                            tc = new TableCell();

                            tc.Wrap = false;
                            tc.ColumnSpan = 4;
                            this.txtDetailsOwner = new Literal();
                            this.txtDetailsOwner.Text = HttpUtility.HtmlEncode(owners);
                            tc.Controls.Add(this.txtDetailsOwner);
                            tr.Cells.Add(tc);
                        }
                    }
                }

                // If no owner value landed in the last row, a filler spanning 4 columns is added
                // so the label row still covers five columns.
                if (tr.Cells.Count == 1)
                {
                    tc = new TableCell();
                    tc.ColumnSpan = 4;
                    tc.Text = "&nbsp;";
                    tr.Cells.Add(tc);
                }

                this.tblDetails.Rows.Add(tr);
            }
        }

        private void LoadCustomerFieldValues(string strID)
        {
            // An empty ID skips the lookup. Otherwise the first CUSTOMERS row supplies the name.
            if (strID != string.Empty)
            {
                CustomerProxyService proxy = new CustomerProxyService();
                DataSet dsData = proxy.GetCustomerByID(strID);

                if (dsData.Tables["CUSTOMERS"].Rows.Count > 0)
                {
                    DataRow dr = dsData.Tables["CUSTOMERS"].Rows[0];
                    string first = dr["FNAME"].ToString();
                    string last = dr["LNAME"].ToString();
                    // Trimming the joined name removes the stray space when one part is blank. For
                    // example, first "Ann" with an empty last name gives "Ann".
                    string full = first + " " + last;

                    this.txtDetailsOwner.Text = HttpUtility.HtmlEncode(full.Trim());
                }

                // The proxy is disposed only on the normal path. An exception before this line
                // skips the call.
                proxy.Dispose();
            }
        }

        private void LoadCustomFieldValues()
        {
            // Hidden first. AddCustomFields shows the table again only if either call returns at
            // least one field row.
            this.tblCustomFields.Visible = false;

            CustomFieldProxyService proxy = new CustomFieldProxyService();

            try
            {
                // The first call gets the fields defined directly for assets.
                DataSet dsCustomFieldValues = proxy.GetCustomFieldDetails(m_AssetID.ToString(), CustomCollectionType.ASSETS);
                //add in the asset custom fields
                AddCustomFields(dsCustomFieldValues);

                // The second call gets the fields of the asset type's own collection, using the ID
                // set by LoadAssetTypeInfo. That ID is 0 when the type has none.
                dsCustomFieldValues = proxy.GetCustomFieldDetails(m_AssetID.ToString(), m_AssetTypeCollectionID, CustomCollectionType.ASSETS);
                //add in the asset type Specific custom fields
                AddCustomFields(dsCustomFieldValues);
            }
            finally
            {
                // The finally block disposes the proxy even when either lookup or AddCustomFields
                // throws.
                proxy.Dispose();
            }
        }

        private void LoadScans()
        {
            TableRow tr;
            TableCell tc;
            
            using (InventoryScanProxyService proxy = new InventoryScanProxyService())
            {
                //set Scan host name in detail tab
                this.txtInventoryScanSource.Text = HttpUtility.HtmlEncode(proxy.GetMachineNameForScan(m_InventoryAssetID));

                //list out all scans that were imported for this asset
                List<InventoryScanHistory> importedScans = proxy.GetHistoryForScan(m_InventoryAssetID);

                //for each scan set in HostScan Tab
                foreach (InventoryScanHistory importedScan in importedScans)
                {
                    //<tr><td>Scan Date</tr></td>
                    tr = new TableRow();
                    // Each imported scan becomes one full-width cell spanning 3 columns that holds
                    // only its scan date.
                    tc = new TableCell();
                    tc.Width = Unit.Percentage((double)100);
                    tc.ColumnSpan = 3;
                    tc.Text = importedScan.ScanDate.ToString();
                    tr.Cells.Add(tc);
                    this.tblInventoryScans.Rows.Add(tr);
                }
            }

            #region Load Dynamic Asset Scans

            DataSet dynamicHistoryNodes;

            using (DynamicAssetScanProxyService proxy = new DynamicAssetScanProxyService())
            {
                // Dynamic scans are looked up by the asset's GUID, which is Guid.Empty when the
                // asset row had none.
                dynamicHistoryNodes = proxy.GetScansForAsset(this.m_AssetGUID);
            }

            // Guards against a null DataSet, a DataSet with no tables and an empty first table
            // before iterating.
            if (dynamicHistoryNodes != null
                    && dynamicHistoryNodes.Tables.Count > 0 
                        && dynamicHistoryNodes.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow dr in dynamicHistoryNodes.Tables[0].Rows)
                {
                    tr = new TableRow();

                    // Each dynamic scan row has 7 cells: scan date, title, machine name and rep
                    // name, separated by 1-pixel spacer cells.
                    tc = new TableCell();
                    tc.Width = Unit.Percentage(1);
                    tc.Wrap = false;
                    tc.Text = dr["DT_SCAN"].ToString();
                    tr.Cells.Add(tc);

                    tc = new TableCell();
                    tc.Width = Unit.Pixel(1);
                    tc.Text = "&nbsp";
                    tr.Cells.Add(tc);

                    tc = new TableCell();
                    tc.Width = Unit.Percentage(1);
                    tc.Text = HttpUtility.HtmlEncode(dr["TITLE"].ToString());
                    tr.Cells.Add(tc);

                    tc = new TableCell();
                    tc.Width = Unit.Pixel(1);
                    tc.Text = "&nbsp";
                    tr.Cells.Add(tc);

                    tc = new TableCell();
                    tc.Width = Unit.Percentage(1);
                    tc.Wrap = false;
                    tc.Text = HttpUtility.HtmlEncode(dr["MACHINE_NAME"].ToString());
                    tr.Cells.Add(tc);

                    tc = new TableCell();
                    tc.Width = Unit.Pixel(1);
                    tc.Text = "&nbsp";
                    tr.Cells.Add(tc);

                    tc = new TableCell();
                    tc.Width = Unit.Percentage(1);
                    tc.Wrap = false;
                    tc.Text = HttpUtility.HtmlEncode(dr["REP_NAME"].ToString());
                    tr.Cells.Add(tc);

                    this.tblDynamicScans.Rows.Add(tr);
                }
            }

            #endregion
        }

        private void LoadServiceContracts()
        {
            //Only load if we're not in AssetMgmt license mode or
            //Service Contracts is not available
            if (cSupport.Data.Proxy.Config.SysConfig.License.IsAssetManagementOnly == true
                || cSupport.Data.Proxy.Config.SysConfig.Global.UseServiceContracts == false)
            {
                return;
            }

            this.uxPlaceHolder_ServiceContracts.Visible = true;

            // This load span requests only the contract name, contract ID and contract type, so
            // the entity is fetched again separately from the one in InitOptionalFields.
            AssetLoadSpan assetLoadSpan = new AssetLoadSpan();
            assetLoadSpan.ServiceContracts.Name.Load = true;
            assetLoadSpan.ServiceContracts.ContractID.Load = true;
            assetLoadSpan.ServiceContracts.ContractType.Load = true;

            Asset asset = AssetService.Get(m_AssetID, assetLoadSpan);

            TableRow tr;
            TableCell tc;

            foreach (ServiceContract serviceContract in asset.ServiceContracts)
            {
                tr = new TableRow();
            
                // Each contract row has 5 cells: name, contract ID and type, separated by 1-pixel
                // spacers.
                tc = new TableCell();
                tc.Width = Unit.Percentage(1);
                tc.Wrap = false;
                tc.Text = HttpUtility.HtmlEncode(serviceContract.Name);
                tr.Cells.Add(tc);

                tc = new TableCell();
                tc.Width = Unit.Pixel(1);
                tc.Text = "&nbsp";
                tr.Cells.Add(tc);

                tc = new TableCell();
                tc.Width = Unit.Percentage(1);
                tc.Wrap = false;
                tc.Text = HttpUtility.HtmlEncode(serviceContract.ContractID);
                tr.Cells.Add(tc);

                tc = new TableCell();
                tc.Width = Unit.Pixel(1);
                tc.Text = "&nbsp";
                tr.Cells.Add(tc);

                tc = new TableCell();
                tc.Width = Unit.Percentage(1);
                tc.Wrap = false;
                // The contract type is explicitly converted to string before it is encoded.
                tc.Text = HttpUtility.HtmlEncode((string)serviceContract.ContractType);
                tr.Cells.Add(tc);

                this.uxTable_ServiceContracts.Rows.Add(tr);
            }
        }

        #endregion

        #region Table Helpers

        /// <summary>
        /// Adds required custom fields to the View Control 
        /// </summary>
        /// <param name="dsCustomFields">Dataset containing fields to add</param>
        private void AddCustomFields(DataSet dsCustomFields)
        {
            string strValue = "";



            // Only the first table of the DataSet is read. A null or empty table adds no rows and
            // leaves the visibility of tblCustomFields unchanged.
            if (ValidateTable(dsCustomFields.Tables[0]) == true)
            {
                HtmlTableRow tr = null;
                HtmlTableCell tc;
                string strName = "";
                DataRow foundRow;

                this.tblCustomFields.Visible = true;

                tr = new HtmlTableRow();
                DataView dv = new DataView(dsCustomFields.Tables[0]);
                // Sorting a DataView and copying it with ToTable orders the fields by their POS
                // value, for example 1, 2, 10, before the rows are generated.
                dv.Sort = "POS ASC";
                foreach (DataRow foundRow3 in dv.ToTable().Rows)
                {
                    foundRow = foundRow3;
                    strName = foundRow["LABEL"].ToString();

                    // A colon is added only when the label lacks one, so "Color" becomes "Color:"
                    // while "Size:" stays as it is.
                    if (strName.EndsWith(":") == false)
                        strName += ":";

                    tc = new HtmlTableCell("td");
                    tc.NoWrap = true;
                    tc.Width = "1%";
                    // InnerText encodes the text, so labels and values need no separate HtmlEncode
                    // here.
                    tc.InnerText = strName;
                    tr.Cells.Add(tc);


                    tc = new HtmlTableCell("td");
                    tc.Width = "99%";

                    // When TYPE is 9, the current culture's currency symbol is prefixed to the raw
                    // value. Under en-US, "12.50" becomes "$12.50".
                    if (int.Parse(foundRow["TYPE"].ToString()) == 9)
                    {
                        strValue = System.Globalization.NumberFormatInfo.CurrentInfo.CurrencySymbol;
                        strValue += foundRow["DATA"].ToString();
                    }
                    else
                        strValue = foundRow["DATA"].ToString();

                    // A space is added after each comma in the value, so "red,blue" is shown as
                    // "red, blue".
                    tc.InnerText = strValue.Replace(",", ", ");
                    tr.Cells.Add(tc);

                    // Each field gets its own two-cell row (1% label, 99% value) that is added to
                    // the placeholder, and a new row is then started for the next field.
                    if (tr != null)
                        this.phCustomFields.Controls.Add(tr);

                    tr = new HtmlTableRow();
                }
            }
        }

        /// <summary>
        /// Validates the datatable if not null or no rows return Status:FALSE
        /// </summary>
        /// <param name="table">DataTable</param>
        /// <returns>bool</returns>
        private bool ValidateTable(DataTable table)
        {
            // Returns false for a null table or a table with zero rows, and true otherwise.
            if (table == null)
                return false;

            //Fail:  No rows
            if (table.Rows.Count == 0)
                return false;

            return true;
        }

        #endregion

        #region Web Form Designer generated code

        /// <summary>
        /// Runs the designer hook before the base OnInit so that any wiring it adds exists before
        /// initialization continues.
        /// </summary>
        override protected void OnInit(EventArgs e)
        {

            /* CODEGEN: This call is required by the ASP.NET Web Form Designer.
            * Do not modify it using the code editor.
            */
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        ///		Required method for Designer support - do not modify
        ///		the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
        }

        #endregion
    }
}
