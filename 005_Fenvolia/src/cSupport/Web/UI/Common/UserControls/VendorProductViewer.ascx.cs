/*
 * Lets a user list, add, re-price and remove the products linked to one vendor (a customer,
 * company or support representative) in an editable, paged grid fed by an object data source.
 * Clicking add sets a flag for the current request only, so the next bind inserts a blank row at
 * the top and opens it for editing, where drop-downs offer the products not yet linked. Saves and
 * deletes call the product services directly from the grid events, write audit entries for
 * customers and companies, and raise the added/removed events. While VendorId is 0, newly saved
 * records are tracked as colon-delimited ids in a hidden field, passed to every query, and later
 * attached to the real vendor through UpdatePreInsertVendorProducts.
 */
#region

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using Fenvolia.Exceptions;

#endregion

namespace Fenvolia.cSupport.Web.UI.Common.UserControls
{
    public partial class VendorProductViewer : UserControl
    {
        /// <summary>
        /// Parameterless signature shared by LineItemAdded and LineItemRemoved; subscribers learn
        /// only that the list changed, not which item.
        /// </summary>
        public delegate void EmptyEventHandler();

        #region Public Constants

        /// <summary>
        /// Audit line format with a trailing HTML break, so several entries can be appended into
        /// one audit record and still show one per line.
        /// </summary>
        public const string VENDOR_AUDIT_PRODUCT_ADDED = "- Added to Vendor Products: {0}.<br>";
        public const string VENDOR_AUDIT_PRODUCT_REMOVED = "- Removed from Vendor Products: {0}.<br>";

        #endregion

        #region Member Variables

        /// <summary>
        /// Plain field, not view state, so it is true only during the postback that handled the add
        /// click and resets on the next request; the select, selected, count and data-bound steps
        /// all read it during that one bind.
        /// </summary>
        private bool _addProduct;

        public int VendorId { get; set; }
        public EntityTypes VendorType { get; set; }

        #endregion

        #region Public Events

        public event EmptyEventHandler LineItemAdded;
        public event EmptyEventHandler LineItemRemoved;

        #endregion

        #region Event Handlers

        protected void Page_Load(object sender, EventArgs e)
        {
        }

        protected void uxGridView_Products_DataBound(object sender, EventArgs e)
        {
            // The blank row was inserted at index 0 by the Selected handler, so edit index 0 opens
            // exactly that row for input.
            if (_addProduct)
            {
                uxGridView_Products.EditIndex = 0;
            }
        }

        protected void uxGridView_Products_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // Identifier 0 marks the blank row added for a new product; saved vendor products
                // have their own positive id.
                var identifier = (int)(sender as GridView).DataKeys[e.Row.RowIndex]["Identifier"];

                // Only the new row in edit mode gets product choosers; an existing row keeps its
                // product fixed and only its price is editable.
                if (identifier == 0 && (e.Row.RowState & DataControlRowState.Edit) > 0)
                {
                    var adminProductEditItemTemplateLabel_ProductName = (Label)e.Row.FindControl("uxLabel_ProductNameEditItemTemplate");
                    var adminProductEditItemTemplateDROP_ProductName = (DropDownList)e.Row.FindControl("uxDropDownList_ProductNameEditItemTemplate");
                    var adminProductEditItemTemplateDROP_AssetType = (DropDownList)e.Row.FindControl("uxDropDownList_AssetTypeEditItemTemplate");

                    adminProductEditItemTemplateLabel_ProductName.Visible = false;
                    adminProductEditItemTemplateDROP_ProductName.Visible = true;
                    adminProductEditItemTemplateDROP_AssetType.Visible = true;

                    // The placeholder has value 0, which RowUpdating treats as "no product chosen"
                    // and rejects.
                    adminProductEditItemTemplateDROP_ProductName.Items.Add(new ListItem("-- Select a Product --", "0"));
                    adminProductEditItemTemplateDROP_AssetType.Items.Add(new ListItem("-- Filter by Asset Type --", "0"));

                    var loadSpan = new ProductLoadSpan(false);
                    loadSpan.Name.Load = true;

                    // Lists products not yet linked to this vendor, also excluding ids saved while
                    // the vendor has no id yet, so the same product cannot be added twice; an
                    // empty AssetType is passed before any filter is picked.
                    adminProductEditItemTemplateDROP_ProductName.DataSource = ProductCollectionService.GetExcludingVendor(loadSpan, VendorId, VendorType, new AssetType(), PreInsertIds);
                    adminProductEditItemTemplateDROP_ProductName.DataBind();

                    var loadSpanAssetType = new AssetTypeLoadSpan(false);
                    loadSpanAssetType.Type.Load = true;

                    adminProductEditItemTemplateDROP_AssetType.DataSource = AssetTypeCollectionService.GetAssetTypesWithProducts(loadSpanAssetType);
                    adminProductEditItemTemplateDROP_AssetType.DataBind();
                }

                // Applies to every edit row, new or existing, so the price box always shows the
                // current culture's currency symbol.
                if ((e.Row.RowState & DataControlRowState.Edit) > 0)
                {
                    var label_CurrencySymbol = (Label)e.Row.FindControl("uxLabel_PriceEditItemTemplateCurrency");

                    label_CurrencySymbol.Text = NumberFormatInfo.CurrentInfo.CurrencySymbol;
                }

                if (identifier > 0 && (e.Row.RowState & DataControlRowState.Edit) > 0)
                {
                    var productEditItemTemplateLABEL_AssetType = (Label)e.Row.FindControl("uxLabel_AssetTypeEditItemTemplate");

                    productEditItemTemplateLABEL_AssetType.Visible = true;
                }
            }
        }

        /// <summary>
        /// Runs when the asset-type filter in the new row changes and rebuilds the product list for
        /// that type, reusing the same exclusions as the first fill.
        /// </summary>
        protected void uxDropDownList_AssetTypeEditItemTemplate_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The drop-down lives inside the row being edited, so the edit index locates the
            // matching product drop-down.
            var rowIndex = uxGridView_Products.EditIndex;

            var adminProductEditItemTemplateDROP_ProductName = (DropDownList)uxGridView_Products.Rows[rowIndex].FindControl("uxDropDownList_ProductNameEditItemTemplate");
            var adminProductEditItemTemplateDROP_AssetType = sender as DropDownList;

            // Cleared first so repeated filter changes do not stack duplicate placeholders and
            // products.
            adminProductEditItemTemplateDROP_ProductName.Items.Clear();
            adminProductEditItemTemplateDROP_ProductName.Items.Add(new ListItem("-- Select a Product --", "0"));

            var loadSpan = new ProductLoadSpan(false);
            loadSpan.Name.Load = true;

            // Selected value 0 (the "filter by asset type" placeholder) is passed as an AssetType
            // with id 0.
            adminProductEditItemTemplateDROP_ProductName.DataSource = ProductCollectionService.GetExcludingVendor(loadSpan, VendorId, VendorType, new AssetType(int.Parse(adminProductEditItemTemplateDROP_AssetType.SelectedValue)), PreInsertIds);
            adminProductEditItemTemplateDROP_ProductName.DataBind();
        }

        /// <summary>
        /// Runs after the select method returns; in add mode it prepends an unsaved VendorProduct,
        /// whose identifier is 0, so the grid renders a blank row for the new entry.
        /// </summary>
        protected void uxObjectDataSource_Products_Selected(object sender, ObjectDataSourceStatusEventArgs e)
        {
            if (_addProduct && e.ReturnValue is VendorProductCollection)
            {
                var collection = (VendorProductCollection)e.ReturnValue;
                var vendorProductAdmins = new VendorProduct();
                collection.Insert(0, vendorProductAdmins);
            }
        }

        /// <summary>
        /// Supplies the control's own values to the static select and count methods, which cannot
        /// reach instance state; existing parameters are kept except preInsertIds.
        /// </summary>
        protected void uxObjectDataSource_Products_Selecting(object sender, ObjectDataSourceSelectingEventArgs e)
        {
            if (!e.InputParameters.Contains("vendorId"))
            {
                e.InputParameters.Add("vendorId", VendorId);
            }

            if (!e.InputParameters.Contains("vendorType"))
            {
                e.InputParameters.Add("vendorType", VendorType);
            }

            if (!e.InputParameters.Contains("addProduct"))
            {
                e.InputParameters.Add("addProduct", _addProduct);
            }

            if (!e.InputParameters.Contains("preInsertIds"))
            {
                e.InputParameters.Add("preInsertIds", PreInsertIds);
            }
            else
            {
                // Always overwritten because the hidden field may have gained or lost ids earlier
                // in this postback, after the parameter was first added.
                e.InputParameters["preInsertIds"] = PreInsertIds;
            }
        }

        /// <summary>
        /// Static select target for the data source: builds a paged, sorted query and loads product
        /// name, price and asset type, which the grid rows display; addProduct is accepted only to
        /// match the parameter set.
        /// </summary>
        public static VendorProductCollection uxObjectDataSource_Products_Select(string sortExpression, int maximumRows, int startRowIndex, int vendorId, EntityTypes vendorType, bool addProduct, List<int> preInsertIds)
        {
            var queryParams = new EntityQuery();
            queryParams.EnablePaging = true;
            queryParams.SortExpression = sortExpression;
            queryParams.StartRowIndex = startRowIndex;
            queryParams.MaximumRows = maximumRows;

            var loadSpan = new VendorProductLoadSpan(false);
            loadSpan.Product.Name.Load = true;
            loadSpan.Price.Load = true;
            loadSpan.Product.AssetType.Type.Load = true;
            return VendorProductCollectionService.GetForVendor(loadSpan, queryParams, vendorId, vendorType, preInsertIds);
        }

        public static int uxObjectDataSource_Products_SelectCount(int vendorId, EntityTypes vendorType, bool addProduct, List<int> preInsertIds)
        {
            // Counts one extra row in add mode so paging includes the blank row; e.g. 12 stored
            // products plus the new row gives 13.
            return VendorProductCollectionService.GetForVendorCount(vendorId, vendorType, preInsertIds) + (addProduct ? 1 : 0);
        }

        protected void uxGridView_Products_RowUpdating(object sender, GridViewUpdateEventArgs e)
        {
            // in case the rate is null or empty
            if (e.NewValues["Price"] == null ||
                e.NewValues["Price"].ToString().Trim().Length == 0)
            {
                e.Cancel = true;
                ScriptManager.RegisterClientScriptBlock(Page, GetType(), "priceRequired", "alert('A rate is required.');", true);
                return;
            }

            // remove the decimal separator from the entered rate
            String currency = e.NewValues["Price"].ToString().Replace(
                CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator, string.Empty);

            // in case the rate has too many characters
            if (currency.Length > 18)
            {
                e.Cancel = true;
                ScriptManager.RegisterClientScriptBlock(Page, GetType(), "priceTooBig", "alert('Rate is too large.');", true);
                return;
            }

            var loadSpan = new VendorProductLoadSpan(false);
            loadSpan.Price.Load = true;
            loadSpan.Product.AssetType.Type.Load = true;

            // Key 0 means the row is the blank new-product row; any other value loads the stored
            // record so only its price changes.
            var identifier = int.Parse(e.Keys["Identifier"].ToString());

            VendorProduct vendorProduct;
            if (identifier != 0)
            {
                vendorProduct = VendorProductService.Get(int.Parse(e.Keys["Identifier"].ToString()), loadSpan);
            }
            else
            {
                vendorProduct = new VendorProduct();

                // Always true in this branch, since identifier was already found to be 0.
                if (identifier == 0)
                {
                    var adminProductEditItemTemplateDROP_ProductName = (DropDownList)(sender as GridView).Rows[e.RowIndex].FindControl("uxDropDownList_ProductNameEditItemTemplate");
                    var productIdentifier = int.Parse(adminProductEditItemTemplateDROP_ProductName.SelectedValue);

                    // in case the product is set to '-- Select a Product --'
                    if (productIdentifier == 0)
                    {
                        e.Cancel = true;
                        ScriptManager.RegisterClientScriptBlock(Page, GetType(), "productRequired", "alert('A product is required.');", true);
                        return;
                    }

                    vendorProduct.Product = new Product(productIdentifier);
                    vendorProduct.LoadSpan.Product.Name.Load = true;

                    // Links the new record to the owning vendor by type; VendorId may still be 0
                    // here, in which case the id is tracked in the hidden field after the save.
                    switch ((int)VendorType)
                    {
                        case EntityTypes.Customer:
                            vendorProduct.Customer = new Customer(VendorId);
                            break;
                        case EntityTypes.Company:
                            vendorProduct.Company = new Company(VendorId);
                            break;
                        case EntityTypes.SupportRepresentative:
                            vendorProduct.SupportRepresentative = new SupportRepresentative(VendorId);
                            break;
                    }
                }
            }

            // Parsed with the current culture; the parsed decimal is written back into NewValues
            // so the data source update receives a decimal rather than the raw text.
            vendorProduct.Price = decimal.Parse(e.NewValues["Price"].ToString());

            e.NewValues["Price"] = vendorProduct.Price;

            try
            {
                // Read before Save so the later branches know whether this edit created a record.
                bool isNew = vendorProduct.IsNew;

                VendorProductService.Save(vendorProduct);

                // The vendor has no id yet, so the saved record's id is appended to the hidden
                // field, e.g. empty becomes ":" then ":17:", and a later save gives ":17:42:".
                if (VendorId == 0 && isNew)
                {
                    if (uxHiddenField_PreInsertIds.Value == string.Empty)
                    {
                        uxHiddenField_PreInsertIds.Value = ":";
                    }

                    uxHiddenField_PreInsertIds.Value = string.Format("{0}{1}:", uxHiddenField_PreInsertIds.Value, vendorProduct.Identifier);
                }

                // Audit entries and the added event occur only for a vendor that already exists;
                // support representatives get no audit entry.
                if (VendorId != 0)
                {
                    if (isNew)
                    {
                        switch ((int)VendorType)
                        {
                            case EntityTypes.Customer:
                                var customerAuditHistory = new CustomerAuditHistory();
                                customerAuditHistory.CreatedDate = DateTime.Now;
                                customerAuditHistory.Entry = String.Format(VENDOR_AUDIT_PRODUCT_ADDED, vendorProduct.ProductName);
                                customerAuditHistory.Owner = new SupportRepresentative(Data.Proxy.CurrentRepProxyService.SupportRepresentative.Identifier);
                                customerAuditHistory.Customer = new Customer(VendorId);
                                CustomerAuditHistoryService.Save(customerAuditHistory);
                                break;
                            case EntityTypes.Company:
                                var companyAuditHistory = new CompanyAuditHistory();
                                companyAuditHistory.CreatedDate = DateTime.Now;
                                companyAuditHistory.Entry = String.Format(VENDOR_AUDIT_PRODUCT_ADDED, vendorProduct.ProductName);
                                companyAuditHistory.Owner = new SupportRepresentative(Data.Proxy.CurrentRepProxyService.SupportRepresentative.Identifier);
                                companyAuditHistory.Company = new Company(VendorId);
                                CompanyAuditHistoryService.Save(companyAuditHistory);
                                break;
                        }

                        LineItemAdded();
                    }
                }
            }
            catch (Exception ex)
            {
                // Any save failure cancels the grid update, keeping the row in edit mode, and is
                // published and reported by alert instead of surfacing as a page error.
                e.Cancel = true;
                ExceptionManager.Publish(ex);
                ScriptManager.RegisterClientScriptBlock(Page, GetType(), "saveFailed", "alert('The product could not be saved.');", true);
            }
        }

        /// <summary>
        /// Update target required by the data source; all saving already happens in RowUpdating, so
        /// this method has no work to do.
        /// </summary>
        public static void uxObjectDataSource_Products_Update(decimal Price, int Identifier, int ProductIdentifier)
        {

        }

        /// <summary>
        /// Deletes every selected vendor product, skipping the blank new row (value 0), and writes
        /// one combined audit entry with a line per removed product.
        /// </summary>
        protected void uxLinkButton_DeleteProduct_Click(object sender, EventArgs e)
        {
            var auditHistoryBuilder = new StringBuilder();
            var loadSpan = new VendorProductLoadSpan();
            loadSpan.Product.Name.Load = true;

            foreach (string rId in uxGridView_Products.RowSelector.SelectedValues)
            {
                try
                {
                    if (int.Parse(rId) != 0)
                    {
                        // The name is loaded before deletion because the record is gone
                        // afterwards.
                        auditHistoryBuilder.AppendFormat(VENDOR_AUDIT_PRODUCT_REMOVED, VendorProductService.Get(int.Parse(rId), loadSpan).ProductName);

                        VendorProductService.Delete(new VendorProduct(int.Parse(rId)));

                        if (uxHiddenField_PreInsertIds.Value != string.Empty)
                        {
                            // Removes the id together with its delimiters, e.g. deleting 17 turns
                            // ":17:42:" into ":42:", so the remaining ids still parse.
                            uxHiddenField_PreInsertIds.Value = uxHiddenField_PreInsertIds.Value.Replace(string.Format(":{0}:", rId), ":");
                        }
                    }
                }
                catch (FenvoliaConstraintException)
                {
                    ScriptManager.RegisterClientScriptBlock(Page, GetType(), "constrainExceptionJS", "alert('The selected vendor product cannot be deleted because it is being used by another feature in iSupport.');", true);
                }
            }

            // Selection is cleared and edit mode is closed before the rebind, so the deleted rows
            // and any open new row disappear from the grid.
            uxGridView_Products.RowSelector.SelectedValues.Clear();

            uxGridView_Products.EditIndex = -1;
            uxGridView_Products.DataBind();

            // The audit entry and the removed event occur only for an existing vendor and only
            // when at least one product was actually deleted.
            if (VendorId != 0 && auditHistoryBuilder.ToString() != string.Empty)
            {
                switch ((int)VendorType)
                {
                    case EntityTypes.Customer:
                        var customerAuditHistory = new CustomerAuditHistory();
                        customerAuditHistory.CreatedDate = DateTime.Now;
                        customerAuditHistory.Entry = auditHistoryBuilder.ToString();
                        customerAuditHistory.Owner = new SupportRepresentative(Data.Proxy.CurrentRepProxyService.SupportRepresentative.Identifier);
                        customerAuditHistory.Customer = new Customer(VendorId);
                        CustomerAuditHistoryService.Save(customerAuditHistory);
                        break;
                    case EntityTypes.Company:
                        var companyAuditHistory = new CompanyAuditHistory();
                        companyAuditHistory.CreatedDate = DateTime.Now;
                        companyAuditHistory.Entry = auditHistoryBuilder.ToString();
                        companyAuditHistory.Owner = new SupportRepresentative(Data.Proxy.CurrentRepProxyService.SupportRepresentative.Identifier);
                        companyAuditHistory.Company = new Company(VendorId);
                        CompanyAuditHistoryService.Save(companyAuditHistory);
                        break;
                }

                LineItemRemoved();
            }
        }

        /// <summary>
        /// Sets the per-request flag and rebinds, which drives the Selecting, Selected, SelectCount
        /// and DataBound steps that add and open the blank row.
        /// </summary>
        protected void uxLinkButton_AddProduct_Click(object sender, EventArgs e)
        {
            _addProduct = true;
            uxGridView_Products.DataBind();
        }

        #endregion

        #region Public Accessors

        /// <summary>
        /// Re-parsed from the hidden field on every read, so it always reflects adds and deletes
        /// made earlier in the request; ":17:42:" yields [17, 42], and empty entries from the outer
        /// colons are dropped.
        /// </summary>
        public List<int> PreInsertIds
        {
            get
            {
                var ids = new List<int>();

                if (uxHiddenField_PreInsertIds.Value != string.Empty)
                {
                    string[] valuesString = uxHiddenField_PreInsertIds.Value.Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    foreach (var vId in valuesString)
                    {
                        ids.Add(int.Parse(vId));
                    }
                }

                return ids;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Called once the vendor has an id: attaches all records saved while VendorId was 0 to it,
        /// then writes one audit entry listing every attached product. The audit branch is chosen
        /// by the control's VendorType property, while the record is keyed by the vendorId
        /// argument.
        /// </summary>
        public void UpdatePreInsertVendorProducts(int vendorId, EntityTypes vendorType)
        {
            if (PreInsertIds.Count > 0)
            {
                VendorProductCollectionService.UpdatePreInsertForVendor(vendorId, vendorType, PreInsertIds);

                var auditHistoryBuilder = new StringBuilder();
                var loadSpan = new VendorProductLoadSpan();
                loadSpan.Product.Name.Load = true;

                foreach (int pId in PreInsertIds)
                {
                    auditHistoryBuilder.AppendFormat(VENDOR_AUDIT_PRODUCT_ADDED, VendorProductService.Get(pId, loadSpan).ProductName);
                }

                switch ((int)VendorType)
                {
                    case EntityTypes.Customer:
                        var customerAuditHistory = new CustomerAuditHistory();
                        customerAuditHistory.CreatedDate = DateTime.Now;
                        customerAuditHistory.Entry = auditHistoryBuilder.ToString();
                        customerAuditHistory.Owner = new SupportRepresentative(Data.Proxy.CurrentRepProxyService.SupportRepresentative.Identifier);
                        customerAuditHistory.Customer = new Customer(vendorId);
                        CustomerAuditHistoryService.Save(customerAuditHistory);
                        break;
                    case EntityTypes.Company:
                        var companyAuditHistory = new CompanyAuditHistory();
                        companyAuditHistory.CreatedDate = DateTime.Now;
                        companyAuditHistory.Entry = auditHistoryBuilder.ToString();
                        companyAuditHistory.Owner = new SupportRepresentative(Data.Proxy.CurrentRepProxyService.SupportRepresentative.Identifier);
                        companyAuditHistory.Company = new Company(vendorId);
                        CompanyAuditHistoryService.Save(companyAuditHistory);
                        break;
                }
            }
        }

        #endregion
    }
}
