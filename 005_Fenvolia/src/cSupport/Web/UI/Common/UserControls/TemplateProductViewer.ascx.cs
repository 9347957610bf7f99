/*
 * Code-behind for a control that lists a purchase template's products in a grid and lets the user
 * add a row, edit quantity, rate and intervals, delete selected rows, and see a running total. The
 * grid's ObjectDataSource goes through Selecting, which supplies templateId, addProduct and
 * preInsertIds to the static Select and SelectCount methods. When a product is being added,
 * Selected puts a blank entity at the top and DataBound turns that row into the edit row.
 * RowDataBound fills the new row's dropdowns and sums row amounts into totalAmount. Cascading
 * SelectedIndexChanged handlers (asset type, then vendor, then product) refill the dropdowns, and
 * RowUpdating builds and saves the entity. While TemplateId is 0, saved ids are kept in a
 * colon-delimited hidden field so they can later be attached to the template through
 * UpdatePreInsertTemplateProducts.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;
using Fenvolia.cSupport;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using Telerik.Web.UI;
using EntityLoadSpan = Fenvolia.cSupport.Entities.LoadSpans.LoadSpanElement;

namespace Fenvolia.cSupport.Web.UI.Common.UserControls
{
	public partial class TemplateProductViewer : UserControl
	{
		#region Constants
		#endregion

		#region Members
        /// <summary>
        /// Set to true only by the add-product click, within the request where it happens.
        /// Selecting, Selected, DataBound and SelectCount read it, so it must be set before the
        /// grid is bound.
        /// </summary>
        private bool _addProduct = false;
        /// <summary>
        /// Running sum for the footer total. It is reset when the header row binds, increased for
        /// each data row, and written out when the footer binds, so it relies on the grid binding
        /// rows in that order.
        /// </summary>
        private decimal totalAmount = 0;
		#endregion


		#region Properties

        /// <summary>
        /// RowUpdating treats 0 as having no saved template yet. In that case new rows are saved
        /// without a template, and their ids are recorded as pre-inserts.
        /// </summary>
        public int TemplateId { get; set; }
        /// <summary>
        /// Builds a new list from the hidden field on every read. For example ":12:15:" splits on
        /// ':' with empty entries dropped, giving [12, 15]. An empty field gives an empty list, and
        /// any non-numeric piece makes int.Parse throw.
        /// </summary>
        public List<int> PreInsertIds
        {
            get
            {
                List<int> ids = new List<int>();

                if(this.uxHiddenField_PreInsertIds.Value != string.Empty)
                {
                    string[] split = this.uxHiddenField_PreInsertIds.Value.Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                    foreach(string idString in split)
                    {
                        ids.Add(int.Parse(idString));
                    }
                }

                return ids;
            }
        }
		#endregion

		#region Methods
        /// <summary>
        /// True when the grid has at least one row besides a row in edit mode. For example, 3 rows
        /// with one being edited gives 3 &gt; 1, which is true, while a single row that is the edit
        /// row gives 1 &gt; 1, which is false. Any row in edit mode is left out of the count,
        /// whether it is new or existing.
        /// </summary>
        public bool SavedProductsExist
        {
            get
            {
                int rowCount = this.uxGridView_Products.Rows.Count;
                int editIdx = this.uxGridView_Products.EditIndex >= 0 ? 1 : 0;

                return rowCount > editIdx;
            }
        }
        #endregion



        #region Event Handlers

        protected void Page_Load(object sender, EventArgs e)
		{
			// The key check means the script include is registered once per page, even when
			// several instances of this control sit on the same page.
			if (!Page.ClientScript.IsClientScriptIncludeRegistered("TemplateProductViewerJavascript"))
			{
				//Include Javascript File
				Page.ClientScript.RegisterClientScriptInclude("TemplateProductViewerJavascript", ResolveClientUrl("~/Common/userControls/TemplateProductViewer.ascx.js"));
			}
		}

        protected void uxGridView_Products_DataBound(object sender, EventArgs e)
        {
            if (_addProduct)
            {
                // Row 0 is the blank TemplateProduct that the Selected handler put at the start of
                // the collection.
                this.uxGridView_Products.EditIndex = 0;
            }
        }
        /// <summary>
        /// Runs once per bound row: header, then each data row, then footer. totalAmount depends on
        /// this order.
        /// </summary>
        protected void uxGridView_Products_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                GridView gridView = sender as GridView;
                // The blank row added for insertion is recognised by identifier 0. Saved rows
                // carry their real key.
                int identifier = (int)gridView.DataKeys[e.Row.RowIndex]["Identifier"];

                //***Updates the row-level select check box
                CheckBox rowSelectCheckBox = e.Row.Cells[e.Row.Cells.Count - 1].Controls[0] as CheckBox;
                // Assumes the last cell's first control is the row checkbox. If it is not, the
                // cast gives null and this line throws.
                rowSelectCheckBox.InputAttributes["alt"] = "Select to Create Asset";

                // Only the new, unsaved row in edit mode gets the cascading pickers. Existing rows
                // keep their read-only product and vendor labels.
                if (identifier == 0 && (e.Row.RowState & DataControlRowState.Edit) > 0)
                {
                    //********************************
                    //***Initialize New Insert Row
                    Label uxProductNameEditItemTemplateLabel = (Label)e.Row.FindControl("uxLabel_ProductNameEditItemTemplate");
                    Label uxLabel_VendorEditItemTemplateLabel = (Label)e.Row.FindControl("uxLabel_VendorEditItemTemplate");
                    DropDownList uxDropDownList_ProductNameEditItemTemplateDropDownList = (DropDownList)e.Row.FindControl("uxDropDownList_ProductNameEditItemTemplate");
                    DropDownList uxDropDownList_AssetTypeEditItemTemplateDropDownList = (DropDownList)e.Row.FindControl("uxDropDownList_AssetTypeEditItemTemplate");
                    DropDownList uxDropDownList_VendorEditItemTemplateDropDownList = (DropDownList)e.Row.FindControl("uxDropDownList_VendorEditItemTemplate");

                    uxProductNameEditItemTemplateLabel.Visible = false;
                    uxLabel_VendorEditItemTemplateLabel.Visible = false;
                    uxDropDownList_ProductNameEditItemTemplateDropDownList.Visible = true;
                    uxDropDownList_AssetTypeEditItemTemplateDropDownList.Visible = true;
                    uxDropDownList_VendorEditItemTemplateDropDownList.Visible = true;

                    uxDropDownList_ProductNameEditItemTemplateDropDownList.Items.Add(new ListItem("-- Select a Product --", "0"));
                    uxDropDownList_AssetTypeEditItemTemplateDropDownList.Items.Add(new ListItem("-- Filter by Asset Type --", "0"));
                    // Vendor values are pairs of the form "id:entityType", so the vendor
                    // placeholder carries two zeros that the vendor handler can split.
                    uxDropDownList_VendorEditItemTemplateDropDownList.Items.Add(new ListItem("-- Filter by Vendor --", "0:0"));

                    // The span is built with false and then only Type is turned on, so the asset
                    // types are fetched with just that field requested.
                    AssetTypeLoadSpan loadSpan = new AssetTypeLoadSpan( false ); loadSpan.Type.Load = true;

                    // Only asset types that have vendor products are offered, so every choice can
                    // lead on to a product.
                    uxDropDownList_AssetTypeEditItemTemplateDropDownList.DataSource = AssetTypeCollectionService.GetAssetTypesWithVendorProducts( loadSpan );
                    uxDropDownList_AssetTypeEditItemTemplateDropDownList.DataBind();
                }


                // Both branches add to the total, but they read the amount from different labels
                // depending on whether the row is in edit mode.
                if ((e.Row.RowState & DataControlRowState.Edit) > 0)
                {
                    Label uxLabel_RateEditItemTemplateCurrencyLabel = (Label)e.Row.FindControl("uxLabel_RateEditItemTemplateCurrency");
                    uxLabel_RateEditItemTemplateCurrencyLabel.Text = System.Globalization.NumberFormatInfo.CurrentInfo.CurrencySymbol;

                    // Removes the current culture's currency symbol before parsing. For example
                    // "$12.50" becomes "12.50", which parses to 12.50.
                    totalAmount += decimal.Parse(((Label)e.Row.FindControl("uxLabel_AmountEditItemTemplate")).Text.Replace(System.Globalization.NumberFormatInfo.CurrentInfo.CurrencySymbol, string.Empty));
                }
                else
                {
                    totalAmount += decimal.Parse(((Label)e.Row.FindControl("uxLabel_AmountItemTemplate")).Text.Replace(System.Globalization.NumberFormatInfo.CurrentInfo.CurrencySymbol, string.Empty));
                }

                // Existing rows in edit mode show their asset type as a label, because the
                // dropdowns are only revealed for the new row.
                if (identifier > 0 && (e.Row.RowState & DataControlRowState.Edit) > 0)
                {
                    Label uxLabel_AssetTypeEditItemTemplateLabel = (Label)e.Row.FindControl("uxLabel_AssetTypeEditItemTemplate");
                    uxLabel_AssetTypeEditItemTemplateLabel.Visible = true;
                }
            }
            else if (e.Row.RowType == DataControlRowType.Header)
            {
                totalAmount = 0;
            }
            else if (e.Row.RowType == DataControlRowType.Footer)
            {
                Label uxLabel_AmountFooterTemplate = (Label)e.Row.FindControl("uxLabel_AmountFooterTemplate");
                // With en-US formatting, rows of 10 and 5.50 produce "Total: $15.50".
                uxLabel_AmountFooterTemplate.Text = string.Format("Total: {0:C}", totalAmount);
            }
        }

        protected void uxObjectDataSource_Products_Selected(object sender, ObjectDataSourceStatusEventArgs e)
        {
            if (_addProduct && e.ReturnValue is TemplateProductCollection)
            {
                TemplateProductCollection tpc = (TemplateProductCollection)e.ReturnValue;
                // Puts an empty entity at index 0, which gives the grid a row to open for editing.
                // This only happens when the select result is a TemplateProductCollection.
                tpc.Insert(0, new TemplateProduct());
            }
        }

        /// <summary>
        /// The ObjectDataSource matches these parameter names to the arguments of the static Select
        /// and SelectCount methods.
        /// </summary>
        protected void uxObjectDataSource_Products_Selecting(object sender, ObjectDataSourceSelectingEventArgs e)
        {
            if (!e.InputParameters.Contains("templateId"))
            {
                e.InputParameters.Add("templateId", this.TemplateId);
            }

            if (!e.InputParameters.Contains("addProduct"))
            {
                e.InputParameters.Add("addProduct", this._addProduct);
            }

            // preInsertIds is always overwritten, so ids added or removed earlier in this request
            // by a save or a delete are the ones used in the query.
            if (!e.InputParameters.Contains("preInsertIds"))
            {
                e.InputParameters.Add("preInsertIds", this.PreInsertIds);
            }
            else
            {
                e.InputParameters["preInsertIds"] = this.PreInsertIds;
            }
        }
        /// <summary>
        /// Static select method called by the ObjectDataSource, with the grid supplying the sort
        /// and paging values. It returns one page of the template's products together with any
        /// pre-inserted ones.
        /// </summary>
        public static TemplateProductCollection uxObjectDataSource_Products_Select(string sortExpression, int maximumRows, int startRowIndex, bool addProduct, int templateId, List<int> preInsertIds)
        {
            EntityQuery eq = new EntityQuery();
            // Paging is done in the query, using the StartRowIndex and MaximumRows the grid asks
            // for.
            eq.EnablePaging = true;
            eq.SortExpression = sortExpression;
            eq.StartRowIndex = startRowIndex;
            eq.MaximumRows = maximumRows;

            //***Construct Load Span
            Fenvolia.cSupport.Entities.LoadSpans.TemplateProductLoadSpan loadSpan = new Fenvolia.cSupport.Entities.LoadSpans.TemplateProductLoadSpan( false );
            // Requests each related field the grid columns and edit templates show, including the
            // partial-quantity flag used for the quantity box.
            loadSpan.VendorProduct.Product.AssetType.Type.Load = true;
            loadSpan.VendorProduct.Product.Name.Load = true;
            loadSpan.VendorProduct.Product.AllowPartialQuantities.Load = true;
            loadSpan.VendorProduct.Company.DisplayName.Load = true;
            loadSpan.VendorProduct.Customer.DisplayName.Load = true;
            loadSpan.VendorProduct.SupportRepresentative.DisplayName.Load = true;
            loadSpan.VendorProduct.Product.Description.Load = true;
            loadSpan.Quantity.Load = true;
            loadSpan.Rate.Load = true;
            loadSpan.Comments.Load = true;
            loadSpan.CreateAssetRecordUponReceipt.Load = true;
            loadSpan.DeliveryDateInterval.Load = true;
            loadSpan.ExpectedDateInterval.Load = true;

            return TemplateProductCollectionService.GetForPurchaseTemplate( loadSpan, eq, new PurchaseTemplate( templateId ), preInsertIds);
        }
        public static int uxObjectDataSource_Products_SelectCount(bool addProduct, int templateId, List<int> preInsertIds)
        {

            // Counts the blank row as well, so paging stays consistent. For example, 10 saved
            // products plus an add in progress gives 11.
            return TemplateProductCollectionService.GetForPurchaseTemplateCount( new PurchaseTemplate( templateId ), preInsertIds) + (addProduct ? 1 : 0);
        }

        /// <summary>
        /// Handles both saving a new row (identifier 0) and updating an existing one. It saves the
        /// entity itself and sets e.Cancel when validation or the save fails.
        /// </summary>
        protected void uxGridView_Products_RowUpdating(object sender, GridViewUpdateEventArgs e)
        {
            //***Check for required fields
            if (e.NewValues["Rate"] == null || e.NewValues["Rate"].ToString().Trim().Length == 0)
            {
                e.Cancel = true;
                // ScriptManager registration makes the alert run after a partial postback as well
                // as after a full one.
                ScriptManager.RegisterClientScriptBlock(this.Page, this.GetType(), "rateRequired", "alert('A rate is required.');", true);
                return;
            }

            Fenvolia.cSupport.Entities.LoadSpans.TemplateProductLoadSpan loadSpan = new Fenvolia.cSupport.Entities.LoadSpans.TemplateProductLoadSpan( true );
            loadSpan.VendorProduct.Product.AllowPartialQuantities.Load = true;

            int identifier = int.Parse(e.Keys["Identifier"].ToString());
            // A new entity is used for the blank row. Saved rows are loaded with their full span
            // so that fields not edited here are kept.
            TemplateProduct tp = identifier != 0 ? TemplateProductService.Get(int.Parse(e.Keys["Identifier"].ToString()), loadSpan) : new TemplateProduct();
            
            //***Update Select Product, Asset Type, and Vendor Only on Inserts
            if (identifier == 0)
            {
                DropDownList uxDropDownList_ProductNameEditItemTemplateDropDownList = (DropDownList)(sender as GridView).Rows[e.RowIndex].FindControl("uxDropDownList_ProductNameEditItemTemplate");
                // Product values have the form "vendorProductId:price". For example "42:19.99"
                // gives vendor product 42.
                string[] splitSelectedValue = uxDropDownList_ProductNameEditItemTemplateDropDownList.SelectedValue.Split(":".ToCharArray());
                int vendorProductId = int.Parse(splitSelectedValue[0]);

                // Zero comes from the placeholder item, so no product has been picked.
                if (vendorProductId == 0)
                {
                    e.Cancel = true;
                    ScriptManager.RegisterClientScriptBlock(this.Page, this.GetType(), "productRequired", "alert('A product is required.');", true);
                    return;
                }


                tp.VendorProduct = new VendorProduct(vendorProductId);
                // Turns on the product name in the entity's own span.
                tp.LoadSpan.VendorProduct.Product.Name.Load = true;
                // With no saved template, the row is saved without one and tracked in the hidden
                // field instead.
                if (TemplateId != 0) 
                    tp.Template = new PurchaseTemplate(TemplateId);
            }

            // The entered quantity is multiplied by 60 and stored as minutes, and the cast
            // truncates. For example 1.5 gives 90, and 0.01 gives 0.6, which becomes 0.
            int quantityInMinutes = (int)(double.Parse(e.NewValues["QuantityConverted"].ToString()) * 60);

            tp.Quantity = quantityInMinutes;
            tp.Rate = decimal.Parse(e.NewValues["Rate"].ToString());

            // Writes the parsed decimal back, so whatever the update goes on to receive is a
            // decimal and not the raw text.
            e.NewValues["Rate"] = tp.Rate;

            tp.Comments = e.NewValues["Comments"] != null ? e.NewValues["Comments"].ToString() : string.Empty;
            tp.CreateAssetRecordUponReceipt = bool.Parse(e.NewValues["CreateAssetRecordUponReceipt"].ToString());
            // An empty box means 0. Non-numeric text throws here, before the try block, so it is
            // not caught by the handler below.
            tp.DeliveryDateInterval = ((sender as GridView).Rows[e.RowIndex].FindControl("uxTextBox_DeliveryDateEditItemTemplate") as TextBox).Text == string.Empty ? 0 : int.Parse(((sender as GridView).Rows[e.RowIndex].FindControl("uxTextBox_DeliveryDateEditItemTemplate") as TextBox).Text);
            tp.ExpectedDateInterval = ((sender as GridView).Rows[e.RowIndex].FindControl("uxTextBox_ExpectedDateEditItemTemplate") as TextBox).Text == string.Empty ? 0 : int.Parse(((sender as GridView).Rows[e.RowIndex].FindControl("uxTextBox_ExpectedDateEditItemTemplate") as TextBox).Text);
            
            try
            {
                bool isNew = tp.IsNew;

                TemplateProductService.Save(tp);

                // Pre-insert mode: the saved id is appended to the hidden field so later selects
                // include it and UpdatePreInsertTemplateProducts can attach it.
                if (this.TemplateId == 0) //Indicates a "pre-insert"
                {
                    if (this.uxHiddenField_PreInsertIds.Value == string.Empty)
                    {
                        // Starting with ':' gives every id a delimiter on both sides. For example
                        // "" becomes ":", then ":12:", then ":12:15:". The delete handler depends
                        // on this when it removes ":id:".
                        this.uxHiddenField_PreInsertIds.Value = ":";
                    }

                    this.uxHiddenField_PreInsertIds.Value += string.Format("{0}:", tp.Identifier);
                }
            }
            catch
            {
                // Any exception from the save or the tracking is swallowed. The update is
                // cancelled and the row stays in edit mode.
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Its parameter names match the values the grid sends. The saving itself is done in
        /// RowUpdating.
        /// </summary>
        public static void uxObjectDataSource_Products_Update(double QuantityConverted, decimal Rate, bool CreateAssetRecordUponReceipt, int DeliveryDateInterval, int ExpectedDateInterval, int Identifier, string Comments)
        {}

        /// <summary>
        /// Runs when the new row's asset type changes. It reloads the vendors for that type and
        /// resets the product list and the quantity and rate fields. It works on the row at
        /// EditIndex, so a row must be in edit mode.
        /// </summary>
        protected void uxDropDownList_AssetTypeEditItemTemplate_SelectedIndexChanged(object sender, EventArgs e)
        {
            DropDownList uxDropDownList_VendorEditItemTemplateDropDownList = (DropDownList)this.uxGridView_Products.Rows[this.uxGridView_Products.EditIndex].FindControl("uxDropDownList_VendorEditItemTemplate");
            DropDownList uxDropDownList_AssetTypeEditItemTemplateDropDownList = (sender as DropDownList);
            DropDownList uxDropDownList_ProductNameEditItemTemplateDropDownList = (DropDownList)this.uxGridView_Products.Rows[this.uxGridView_Products.EditIndex].FindControl("uxDropDownList_ProductNameEditItemTemplate");
            Label uxLabel_VendorEditItemTemplateLabel = (Label)this.uxGridView_Products.Rows[this.uxGridView_Products.EditIndex].FindControl("uxLabel_VendorEditItemTemplate");
            uxLabel_VendorEditItemTemplateLabel.Visible = false; uxDropDownList_VendorEditItemTemplateDropDownList.Visible = true;
            // The placeholder value 0 passes through as AssetType(0).
            AssetType assetType = new AssetType(int.Parse(uxDropDownList_AssetTypeEditItemTemplateDropDownList.SelectedValue));
            List<IVendor> vendors = VendorProductCollectionService.GetVendorsForAssetType(assetType);
            uxDropDownList_VendorEditItemTemplateDropDownList.Items.Clear();
            uxDropDownList_VendorEditItemTemplateDropDownList.Items.Add(new ListItem("-- Filter by Vendor --", "0:0"));
            uxDropDownList_VendorEditItemTemplateDropDownList.DataSource = vendors;
            uxDropDownList_VendorEditItemTemplateDropDownList.DataBind();
            uxDropDownList_ProductNameEditItemTemplateDropDownList.Items.Clear();
            // The product placeholder here uses "0:0", so the product handler's split gets two
            // parts.
            uxDropDownList_ProductNameEditItemTemplateDropDownList.Items.Add(new ListItem("-- Select a Product --", "0:0"));

            this.ClearQuantityRateAndMore();
        }

        /// <summary>
        /// Runs when the vendor changes. It fills the product list for the selected asset type and
        /// vendor, then clears quantity and rate.
        /// </summary>
        protected void uxDropDownList_VendorEditItemTemplate_SelectedIndexChanged(object sender, EventArgs e)
        {
            DropDownList uxDropDownList_ProductNameEditItemTemplateDropDownList = (DropDownList)this.uxGridView_Products.Rows[this.uxGridView_Products.EditIndex].FindControl("uxDropDownList_ProductNameEditItemTemplate");
            DropDownList uxDropDownList_AssetTypeEditItemTemplateDropDownList = (DropDownList)this.uxGridView_Products.Rows[this.uxGridView_Products.EditIndex].FindControl("uxDropDownList_AssetTypeEditItemTemplate");
            DropDownList uxDropDownList_VendorEditItemTemplateDropDownList = (sender as DropDownList);
            // Splits "id:entityType". For example "7:3" gives vendor id 7 and entity type 3. The
            // placeholder gives 0 and 0.
            string[] vendor = uxDropDownList_VendorEditItemTemplateDropDownList.SelectedValue.Split(":".ToCharArray());

            // Only the name, price and description fields are requested for the product list.
            Fenvolia.cSupport.Entities.LoadSpans.VendorProductLoadSpan loadSpan = new Fenvolia.cSupport.Entities.LoadSpans.VendorProductLoadSpan(false);
            loadSpan.Product.Name.Load = true;
            loadSpan.Price.Load = true;
            loadSpan.Product.Description.Load = true;

            uxDropDownList_ProductNameEditItemTemplateDropDownList.Items.Clear();
            uxDropDownList_ProductNameEditItemTemplateDropDownList.Items.Add(new ListItem("-- Select a Product --", "0:0"));
            // Uses the vendor id, the cast entity type, the asset type chosen in the other
            // dropdown, and a Purchase built from TemplateId.
            uxDropDownList_ProductNameEditItemTemplateDropDownList.DataSource = VendorProductCollectionService.GetForAssetTypeAndVendor(loadSpan, int.Parse(vendor[0]), (EntityTypes)int.Parse(vendor[1]), new AssetType(int.Parse(uxDropDownList_AssetTypeEditItemTemplateDropDownList.SelectedValue)), new Purchase(this.TemplateId));
            uxDropDownList_ProductNameEditItemTemplateDropDownList.DataBind();
            this.ClearQuantityRateAndMore();
        }

        /// <summary>
        /// Resets the edit row after any change up the chain: quantity becomes 0, rate becomes "0",
        /// the amount is recalculated, and the product description is hidden.
        /// </summary>
        protected void ClearQuantityRateAndMore()
        {
            TextBox uxTextBox_QuantityEditItemTemplateTextBox = (TextBox)this.uxGridView_Products.Rows[this.uxGridView_Products.EditIndex].FindControl("uxTextBox_QuantityEditItemTemplate");
            RadNumericTextBox uxTextBox_RateEditItemTemplateTextBox = (RadNumericTextBox)this.uxGridView_Products.Rows[this.uxGridView_Products.EditIndex].FindControl("uxTextBox_RateEditItemTemplate");
            uxTextBox_QuantityEditItemTemplateTextBox.Text = "0";
            // The argument is a string, so the C format is not applied and the text is simply "0".
            uxTextBox_RateEditItemTemplateTextBox.Text = string.Format("{0:C}", "0");
            // Called directly to recalculate the amount label. The handler never reads its sender
            // or event arguments, so placeholder objects are enough.
            this.uxTextBox_QuantityOrRateEditItemTemplate_TextChanged(new object(), new EventArgs());
            LinkButton uxLinkButton_ProductDescriptionEditItemTemplateLinkButton = (LinkButton)this.uxGridView_Products.Rows[this.uxGridView_Products.EditIndex].FindControl("uxLinkButton_ProductDescriptionEditItemTemplate");
            RadToolTip uxRadToolTip_ProductDescriptionEditItemTemplateRadToolTip = (RadToolTip)this.uxGridView_Products.Rows[this.uxGridView_Products.EditIndex].FindControl("uxRadToolTip_ProductDescriptionEditItemTemplate");
            System.Web.UI.HtmlControls.HtmlGenericControl uxDiv_ProductDescriptionEditItemTemplate = (System.Web.UI.HtmlControls.HtmlGenericControl)this.uxGridView_Products.Rows[this.uxGridView_Products.EditIndex].FindControl("uxDiv_ProductDescriptionEditItemTemplate");
            // The chained assignment hides the link, the tooltip and the description div together.
            uxLinkButton_ProductDescriptionEditItemTemplateLinkButton.Visible = uxRadToolTip_ProductDescriptionEditItemTemplateRadToolTip.Visible = uxDiv_ProductDescriptionEditItemTemplate.Visible = false;
        }

        /// <summary>
        /// Runs when the product changes. It seeds the rate from the price part of the value, then
        /// either clears the row (for the placeholder) or shows the product description and sets
        /// the quantity box's CSS class.
        /// </summary>
        protected void uxDropDownList_ProductNameEditItemTemplate_SelectedIndexChanged(object sender, EventArgs e)
        {
            DropDownList uxDropDownList_ProductNameEditItemTemplateDropDownList = sender as DropDownList;
            RadNumericTextBox uxTextBox_RateEditItemTemplateTextBox = (RadNumericTextBox)this.uxGridView_Products.Rows[this.uxGridView_Products.EditIndex].FindControl("uxTextBox_RateEditItemTemplate");
            TextBox uxTextBox_QuantityEditItemTemplateTextBox = (TextBox)this.uxGridView_Products.Rows[this.uxGridView_Products.EditIndex].FindControl("uxTextBox_QuantityEditItemTemplate");
            string[] split = uxDropDownList_ProductNameEditItemTemplateDropDownList.SelectedValue.Split(":".ToCharArray());

            // The rate is set before the zero check. For the placeholder, ClearQuantityRateAndMore
            // then overwrites it.
            uxTextBox_RateEditItemTemplateTextBox.Value = double.Parse(split[1]);
            LinkButton uxLinkButton_ProductDescriptionEditItemTemplateLinkButton = (LinkButton)this.uxGridView_Products.Rows[this.uxGridView_Products.EditIndex].FindControl("uxLinkButton_ProductDescriptionEditItemTemplate");
            RadToolTip uxRadToolTip_ProductDescriptionEditItemTemplateRadToolTip = (RadToolTip)this.uxGridView_Products.Rows[this.uxGridView_Products.EditIndex].FindControl("uxRadToolTip_ProductDescriptionEditItemTemplate");
            System.Web.UI.HtmlControls.HtmlGenericControl uxDiv_ProductDescriptionEditItemTemplate = (System.Web.UI.HtmlControls.HtmlGenericControl)this.uxGridView_Products.Rows[this.uxGridView_Products.EditIndex].FindControl("uxDiv_ProductDescriptionEditItemTemplate");

            //***Check Index for No Product Option
            if (int.Parse(split[0]) == 0)
            {
                //***Clear QTY, Rate, Amount
                this.ClearQuantityRateAndMore();

                // The description controls stay hidden and no product lookup happens for the
                // placeholder.
                return;
            }

            uxLinkButton_ProductDescriptionEditItemTemplateLinkButton.Visible = uxRadToolTip_ProductDescriptionEditItemTemplateRadToolTip.Visible = uxDiv_ProductDescriptionEditItemTemplate.Visible = true;

            Fenvolia.cSupport.Entities.LoadSpans.VendorProductLoadSpan loadSpan = new Fenvolia.cSupport.Entities.LoadSpans.VendorProductLoadSpan();
            loadSpan.Product.Description.Load = true;
            loadSpan.Product.AllowPartialQuantities.Load = true;

            VendorProduct vp = VendorProductService.Get(int.Parse(split[0]), loadSpan);
            uxDiv_ProductDescriptionEditItemTemplate.InnerText = vp.Product.Description;
            // The CSS class is chosen by whether the product allows partial quantities.
            uxTextBox_QuantityEditItemTemplateTextBox.CssClass = vp.Product.AllowPartialQuantities ? "decimalNumberFieldKeyPressHandler" : "numericFieldKeyPressHandler";
        }

        /// <summary>
        /// Recalculates the edit row's amount as quantity times rate. For example 2.5 × 40 gives
        /// 100, which shows as "$100.00" under en-US.
        /// </summary>
        protected void uxTextBox_QuantityOrRateEditItemTemplate_TextChanged(object sender, EventArgs e)
        {
            TextBox uxTextBox_QuantityEditItemTemplateTextBox = (TextBox)this.uxGridView_Products.Rows[this.uxGridView_Products.EditIndex].FindControl("uxTextBox_QuantityEditItemTemplate");
            RadNumericTextBox uxTextBox_RateEditItemTemplateTextBox = (RadNumericTextBox)this.uxGridView_Products.Rows[this.uxGridView_Products.EditIndex].FindControl("uxTextBox_RateEditItemTemplate");
            Label uxLabel_AmountEditItemTemplateLabel = (Label)this.uxGridView_Products.Rows[this.uxGridView_Products.EditIndex].FindControl("uxLabel_AmountEditItemTemplate");

            // Empty boxes are filled with 0 first, so the parse below has text to work with.
            if (uxTextBox_QuantityEditItemTemplateTextBox.Text == string.Empty)
            {
                uxTextBox_QuantityEditItemTemplateTextBox.Text = "0";
            }

            if (uxTextBox_RateEditItemTemplateTextBox.Text == string.Empty)
            {
                uxTextBox_RateEditItemTemplateTextBox.Text = string.Format("{0:C}", "0");
            }

            decimal quantity = decimal.Parse(uxTextBox_QuantityEditItemTemplateTextBox.Text);
            // Reads the numeric box's nullable Value. If the box has no value, .Value throws.
            decimal rate = (decimal)uxTextBox_RateEditItemTemplateTextBox.Value.Value;

            uxLabel_AmountEditItemTemplateLabel.Text = string.Format("{0:C}", (quantity * rate));
        }

        protected void uxLinkButton_DeleteProduct_Click(object sender, EventArgs e)
        {
            StringBuilder sb = new StringBuilder();
            TemplateProductLoadSpan tpls = new TemplateProductLoadSpan();
            tpls.VendorProduct.Product.Name.Load = true;

            // Each selected key is deleted one at a time, in the order of the grid's selection.
            foreach (string key in this.uxGridView_Products.RowSelector.SelectedValues)
            {
                TemplateProductService.Delete(new TemplateProduct(int.Parse(key)));

                //***Remove Pre-Insert ID
                if (this.uxHiddenField_PreInsertIds.Value != string.Empty)
                {
                    // Replacing ":id:" with ":" keeps the delimiters intact. For example, removing
                    // 12 from ":12:15:" gives ":15:".
                    this.uxHiddenField_PreInsertIds.Value = this.uxHiddenField_PreInsertIds.Value.Replace(string.Format(":{0}:", key), ":");
                }
            }

            // The selection is cleared before rebinding, so deleted keys do not remain selected.
            this.uxGridView_Products.RowSelector.SelectedValues.Clear();
            this.uxGridView_Products.DataBind();
        }

        protected void uxLinkButton_AddProduct_Click(object sender, EventArgs e)
        {
            this._addProduct = true;
            // Rebinding after setting the flag lets Selecting, Selected, SelectCount and DataBound
            // see it in this request and open a blank edit row.
            this.uxGridView_Products.DataBind();
        }

        /// <summary>
        /// Once the template has been saved, this attaches the products saved while TemplateId was
        /// 0. No service call is made when there are none.
        /// </summary>
        public void UpdatePreInsertTemplateProducts( PurchaseTemplate purchaseTemplate)
        {
            if (this.PreInsertIds.Count > 0)
            {
                TemplateProductCollectionService.UpdatePreInsert( purchaseTemplate, this.PreInsertIds);
            }
        }

        /// <summary>
        /// Lets the hosting page force a rebind, for example after setting TemplateId.
        /// </summary>
        public void DataBindViewer()
        {
            this.uxGridView_Products.DataBind();
        }
		#endregion
	}
}
