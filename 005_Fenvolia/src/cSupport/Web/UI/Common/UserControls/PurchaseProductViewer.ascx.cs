/*
 * Shows the line items of one purchase in an editable, pageable grid and saves each edited or
 * newly added row. The grid gets its rows from an ObjectDataSource that calls the static Select
 * and SelectCount methods; the Selecting handler passes in the purchase id, the add-product flag
 * and the pre-insert ids. "Add" sets _addProduct and rebinds, and the Selected and DataBound
 * handlers then put a blank item at the top and open it for editing. RowUpdating does the saving,
 * auditing and notifications itself. While PurchaseId is 0, saved items are tracked as pre-insert
 * ids in a hidden field until UpdatePreInsertPurchaseProducts attaches them to the new purchase.
 */
using System;
using System.Text;
using System.Data;
using System.Linq;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Fenvolia.cSupport;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.Web.UI.WebControls;
using Fenvolia.Common.userControls;
using Telerik.Web.UI;

namespace Fenvolia.cSupport.Web.UI.Common.UserControls
{
    /// <summary>
    /// The fields below marked protected are bound by name to controls in the matching markup, so
    /// they must keep the same names as the control ids.
    /// </summary>
    public class PurchaseProductViewer : UserControl
    {
        #region delegates
        /// <summary>
        /// Signature used by LineItemCountChanged; inside this class it takes precedence over
        /// System.EventHandler.
        /// </summary>
        public delegate void EventHandler(object sender, EventArgs e);
        #endregion

        #region constants
        /// <summary>
        /// Audit text for a new line item; {0} is the product name, HTML-encoded by the caller.
        /// </summary>
        private const string PURCHASE_AUDIT_PRODUCT_ADDED = "- Added to Line Items: {0}.<br />";
        /// <summary>
        /// Audit text for a changed line item: {0} is the encoded product name and {1} is the
        /// change log from AuditService, inserted as is.
        /// </summary>
        private const string PURCHASE_AUDIT_PRODUCT_MODIFIED = "- Line Item {0} modified:<br />{1}";
        /// <summary>
        /// Audit text for a deleted line item; several of these are joined into one entry when more
        /// than one row is deleted at once.
        /// </summary>
        private const string PURCHASE_AUDIT_PRODUCT_REMOVED = "- Removed from Line Items: {0}.<br />";
        #endregion

        #region fields
        /// <summary>
        /// True only during the request whose Add click called DataBind; it is not kept between
        /// requests. It makes Selecting pass addProduct, Selected insert a blank item and DataBound
        /// open row 0 for editing.
        /// </summary>
        private bool _addProduct;
        protected UpdatePanel uxUpdatePanel_PurchaseProducts;
        protected LinkButton uxLinkButton_AddProduct;
        protected LinkButton uxLinkButton_DeleteProduct;
        protected FenvoliaGridView uxGridView_Products;
        protected ObjectDataSource uxObjectDataSource_Products;
        /// <summary>
        /// Holds the pre-insert ids as colon-delimited text, for example ":4:9:", so they survive
        /// postbacks while no purchase exists.
        /// </summary>
        protected HiddenField uxHiddenField_PreInsertIds;
        #endregion

        #region properties
        /// <summary>
        /// 0 means no purchase exists yet; saved line items are then tracked as pre-insert ids
        /// rather than attached to a purchase.
        /// </summary>
        public int PurchaseId { get; set; }
        public string PurchaseNumber { get; set; }
        /// <summary>
        /// Passed only to the asset creation wizard, as its purchaseRecipientId query value.
        /// </summary>
        public int ForId { get; set; }
        public bool LinksVisible { set { uxLinkButton_AddProduct.Visible = uxLinkButton_DeleteProduct.Visible = value; } }
        /// <summary>
        /// Column 1 is assumed to be the edit column in the markup; hiding it removes editing from
        /// every row.
        /// </summary>
        public bool CanEdit { set { uxGridView_Products.Columns[1].Visible = value; } }
        /// <summary>
        /// Column 0 is assumed to be the row selector that the delete action reads.
        /// </summary>
        public bool CanSelect { set { uxGridView_Products.Columns[0].Visible = value; } }
        /// <summary>
        /// Counts only the rows rendered for the current page, because paging is on, and includes
        /// the blank insert row while it is shown.
        /// </summary>
        public int ProductCount { get { return uxGridView_Products.Rows.Count; } }
        #endregion

        #region events
        /// <summary>
        /// Raised on a first load, after a new or changed item is saved, and after a delete.
        /// </summary>
        public event EventHandler LineItemCountChanged;
        #endregion

        #region ViewState
        /// <summary>
        /// The ids come from the hidden field, not from ViewState, so a client-side change to that
        /// field also changes this list.
        /// </summary>
        public List<int> PreInsertIds
        {
            get
            {
                List<int> ids = new List<int>();

                // An empty field gives an empty list. Otherwise ":4:9:" splits to "4" and "9",
                // because the empty pieces around the colons are dropped.
                if (uxHiddenField_PreInsertIds.Value != string.Empty)
                {
                    string[] tokens = uxHiddenField_PreInsertIds.Value.Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    foreach (string token in tokens)
                    {
                        // A token that is not an integer makes int.Parse throw.
                        ids.Add(int.Parse(token));
                    }
                }

                return ids;
            }
            // The setter appends to what is already stored and never replaces it. Assigning [4, 9]
            // to an empty field gives ":4:9:", and assigning [12] after that gives ":4:9:12:".
            set
            {
                if (uxHiddenField_PreInsertIds.Value == string.Empty && value.Count > 0)
                {
                    // Starts the field with a colon so that every id is wrapped as ":id:". The
                    // delete handler searches for that exact pattern.
                    uxHiddenField_PreInsertIds.Value = ":";
                }

                foreach (int id in value)
                {
                    uxHiddenField_PreInsertIds.Value = string.Format("{0}{1}:", uxHiddenField_PreInsertIds.Value, id);
                }
            }
        }
        #endregion

        #region methods
        /// <summary>
        /// Throws if the page head is not a server control, because the stylesheet link is added to
        /// Page.Header.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            if (this.Page.Header == null) throw new Exception("The head tag of the page must have runat=\"server\"");

            LiteralControl link = new LiteralControl
                (
                    string.Format(
                            "{1}<link href=\"{0}\"  rel=\"stylesheet\" type=\"text/css\"/>",
                            ResolveUrl("PurchaseProductViewer.ascx.css"), Environment.NewLine)
                );
            // Index 0 puts this stylesheet ahead of the head's existing children, so later page
            // styles can override it.
            this.Page.Header.Controls.AddAt(0, link);
            base.OnInit(e);
        }
        #endregion

        #region event handlers
        protected void Page_Load(object sender, EventArgs e)
        {
            // Adds the control's script to the page's ScriptManager on every load. The page must
            // contain a ScriptManager, or GetCurrent returns nothing to add to.
            ScriptManager.GetCurrent(this.Page).Scripts.Add(new ScriptReference(this.ResolveUrl("PurchaseProductViewer.ascx.js")));

            //if this is a post-back, everything will be taken care of by the ObjectDataSource
            if (this.Page.IsPostBack == false && LineItemCountChanged != null)
            {
                // Lets the host show the line item count when the page is first served; on
                // postbacks the add, save and delete paths raise the event themselves.
                LineItemCountChanged(sender, new EventArgs());
            }
        }

        /// <summary>
        /// Runs after all rows are bound. It forces the blank insert row into edit mode and widens
        /// column 3 while any row is being edited.
        /// </summary>
        protected void uxGridView_Products_DataBound(object sender, EventArgs e)
        {
            if (_addProduct)
            {
                // The blank item is always at index 0 (see Selected), so edit index 0 is the new
                // row.
                uxGridView_Products.EditIndex = 0;
            }

            if (uxGridView_Products.EditIndex >= 0)
            {
                // In edit mode columns 3 and 4 split the width roughly in half, 46% and 47%.
                uxGridView_Products.Columns[3].ItemStyle.Width = new Unit(46, UnitType.Percentage);
                uxGridView_Products.Columns[4].ItemStyle.Width = new Unit(47, UnitType.Percentage);
            }
            else
            {
                // Outside edit mode column 3 shrinks to 1% and column 4 takes 92%.
                uxGridView_Products.Columns[3].ItemStyle.Width = new Unit(1, UnitType.Percentage);
                uxGridView_Products.Columns[4].ItemStyle.Width = new Unit(92, UnitType.Percentage);
            }
        }

        /// <summary>
        /// Running total of the row amounts. It is reset by the header row, added to by each data
        /// row and written out by the footer row, so it depends on GridView binding the header
        /// first and the footer last.
        /// </summary>
        private decimal totalAmount = 0;
        /// <summary>
        /// Sets up each row as it is bound: the insert controls for a new row, the running total,
        /// and the vendor contact details for saved rows.
        /// </summary>
        protected void uxGridView_Products_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // Identifier is 0 only for the blank item inserted by Selected, so an id of 0 in
                // edit state means the insert row.
                int id = (int)(sender as GridView).DataKeys[e.Row.RowIndex]["Identifier"];
                //insert row
                if (
                    id == 0
                    &&
                    (e.Row.RowState & DataControlRowState.Edit) > 0
                )
                {
                    //hide labels, customer, company, rep items
                    Label uxLabel_ProductNameEditItemTemplate = e.Row.FindControl("uxLabel_ProductNameEditItemTemplate") as Label;
                    CustomerOrCompanyOrRepInfo uxCustomerOrCompanyOrRepInfo_VendorEditItemTemplate = e.Row.FindControl("uxCustomerOrCompanyOrRepInfo_VendorEditItemTemplate") as CustomerOrCompanyOrRepInfo;

                    //show dropdowns
                    DropDownList uxDropDownList_ProductNameEditItemTemplate = e.Row.FindControl("uxDropDownList_ProductNameEditItemTemplate") as DropDownList;
                    DropDownList uxDropDownList_AssetTypeEditItemTemplate = e.Row.FindControl("uxDropDownList_AssetTypeEditItemTemplate") as DropDownList;
                    DropDownList uxDropDownList_VendorEditItemTemplate = e.Row.FindControl("uxDropDownList_VendorEditItemTemplate") as DropDownList;
                    RadNumericTextBox uxTextBox_QuantityReceivedEditItemTemplate = e.Row.FindControl("uxTextBox_QuantityReceivedEditItemTemplate") as RadNumericTextBox;

                    // An insert row has no product or vendor yet, so the read-only name and vendor
                    // displays are hidden and the selection dropdowns are shown.
                    uxLabel_ProductNameEditItemTemplate.Visible = uxCustomerOrCompanyOrRepInfo_VendorEditItemTemplate.Visible = false;
                    uxDropDownList_ProductNameEditItemTemplate.Visible = uxDropDownList_AssetTypeEditItemTemplate.Visible = uxDropDownList_VendorEditItemTemplate.Visible = true;
                    // Quantity received is locked while adding a line item, because nothing can
                    // have been received for it yet.
                    uxTextBox_QuantityReceivedEditItemTemplate.Enabled = false;

                    //add default items to dropdowns
                    uxDropDownList_ProductNameEditItemTemplate.Items.Add(new ListItem { Text = "-- Select a Product --", Value = "0" });
                    // Value "0" is the "no asset type" entry. The asset type change handler passes
                    // it on to the vendor lookup as AssetType 0.
                    uxDropDownList_AssetTypeEditItemTemplate.Items.Add(new ListItem { Text = "-- Filter by Asset Type --", Value = "0" });
                    // Vendor values have two colon-separated parts; "0:0" is the empty choice.
                    uxDropDownList_VendorEditItemTemplate.Items.Add(new ListItem { Text = "-- Filter by Vendor --", Value = "0:0" });

                    //load asset types
                    AssetTypeLoadSpan loadSpan = new AssetTypeLoadSpan(false);
                    loadSpan.Type.Load = true;

                    // Only asset types that have vendor products are offered, which limits the
                    // later vendor and product choices.
                    uxDropDownList_AssetTypeEditItemTemplate.DataSource = AssetTypeCollectionService.GetAssetTypesWithVendorProducts(loadSpan);
                    uxDropDownList_AssetTypeEditItemTemplate.DataBind();
                }

                // Data key with two colon-separated parts. In this method the first part is read
                // as the entity type and the second as the vendor id.
                string vendorTypeAndIdentifier = (string)(sender as GridView).DataKeys[e.Row.RowIndex]["VendorTypeAndIdentifier"];
                CustomerOrCompanyOrRepInfo uxCustomerOrCompanyOrRepInfo_Vendor = null;

                //edit row
                if ((e.Row.RowState & DataControlRowState.Edit) > 0)
                {
                    Label uxLabel_RateEditItemTemplateCurrency = e.Row.FindControl("uxLabel_RateEditItemTemplateCurrency") as Label;
                    uxLabel_RateEditItemTemplateCurrency.Text = System.Globalization.NumberFormatInfo.CurrentInfo.CurrencySymbol;
                    // The amount label is rendered as currency, so the symbol is removed before
                    // parsing. With a current culture of en-US, "$1,250.00" becomes "1,250.00" and
                    // adds 1250.00 to the total. A label that cannot be parsed throws here.
                    totalAmount += decimal.Parse((e.Row.FindControl("uxLabel_AmountEditItemTemplate") as Label).Text.Replace(System.Globalization.NumberFormatInfo.CurrentInfo.CurrencySymbol, string.Empty));
                    // Edit rows and item rows use different templates, so the vendor display
                    // control is looked up by a different id for each.
                    uxCustomerOrCompanyOrRepInfo_Vendor = e.Row.FindControl("uxCustomerOrCompanyOrRepInfo_VendorEditItemTemplate") as CustomerOrCompanyOrRepInfo;
                }
                //or item
                else
                {
                    totalAmount += decimal.Parse((e.Row.FindControl("uxLabel_AmountItemTemplate") as Label).Text.Replace(System.Globalization.NumberFormatInfo.CurrentInfo.CurrencySymbol, string.Empty));
                    uxCustomerOrCompanyOrRepInfo_Vendor = e.Row.FindControl("uxCustomerOrCompanyOrRepInfo_VendorItemTemplate") as CustomerOrCompanyOrRepInfo;
                }

                // The blank insert row (id 0) has no vendor, so the contact lookup only runs for
                // saved items.
                if (id > 0)
                {
                    //figure out if we are a customer, a company or a support rep

                    string[] tokens = vendorTypeAndIdentifier.Split(":".ToCharArray());
                    // Expects the key to contain a colon. A vendor id of 0 or less leaves the
                    // vendor control without a Person.
                    int vendorId = int.Parse(tokens[1]);

                    if (vendorId > 0)
                    {
                        // An entity type that matches none of the cases loads nothing, but
                        // EmailLinkEnabled is still set below.
                        switch (int.Parse(tokens[0]))
                        {
                            case EntityTypes.Customer:
                                CustomerLoadSpan customerLoadSpan = new CustomerLoadSpan(false);
                                customerLoadSpan.DisplayName.Load = true;
                                customerLoadSpan.EmailAddress.Load = true;
                                customerLoadSpan.Phone.Load = true;
                                // Loading the address as well lets the vendor control show the
                                // customer's address.
                                customerLoadSpan.LoadAddress();
                                uxCustomerOrCompanyOrRepInfo_Vendor.Person = CustomerService.Get(vendorId, customerLoadSpan);
                                // Only a customer vendor gets a client-side email handler; the
                                // script receives the vendor id, and returning false stops the
                                // postback.
                                uxCustomerOrCompanyOrRepInfo_Vendor.EmailClientClick = string.Format("WorkItem.sendEmail('Purchase', '{0}'); return false;", vendorId);
                                break;
                            case EntityTypes.Company:
                                CompanyLoadSpan companyLoadSpan = new CompanyLoadSpan(false);
                                companyLoadSpan.DisplayName.Load = true;
                                companyLoadSpan.LoadAddress();
                                uxCustomerOrCompanyOrRepInfo_Vendor.Person = CompanyService.Get(vendorId, companyLoadSpan);
                                break;
                            case EntityTypes.SupportRepresentative:
                                SupportRepresentativeLoadSpan supportRepresentativeLoadSpan = new SupportRepresentativeLoadSpan(false);
                                supportRepresentativeLoadSpan.DisplayName.Load = true;
                                supportRepresentativeLoadSpan.EmailAddress.Load = true;
                                supportRepresentativeLoadSpan.Phone.Load = true;
                                supportRepresentativeLoadSpan.PagerAddress.Load = true;
                                uxCustomerOrCompanyOrRepInfo_Vendor.Person = SupportRepresentativeService.Get(vendorId, supportRepresentativeLoadSpan);
                                break;
                        }

                        // The email link works only when the items belong to a saved purchase,
                        // because the email is about that purchase.
                        uxCustomerOrCompanyOrRepInfo_Vendor.EmailLinkEnabled = PurchaseId > 0;
                    }
                }

                //show asset types
                if (id > 0 && (e.Row.RowState & DataControlRowState.Edit) > 0)
                {
                    // Editing an existing item shows its asset type as text; only the insert row
                    // uses the asset type dropdown.
                    Label uxLabel_AssetTypeEditItemTemplate = e.Row.FindControl("uxLabel_AssetTypeEditItemTemplate") as Label;
                    uxLabel_AssetTypeEditItemTemplate.Visible = true;
                }
            }
            //header row
            else if (e.Row.RowType == DataControlRowType.Header)
            {
                // The header is bound before any data row, so clearing here gives the total for
                // the current page only.
                totalAmount = 0;
            }
            //footer row
            else if (e.Row.RowType == DataControlRowType.Footer)
            {
                (e.Row.FindControl("uxLabel_AmountFooterTemplate") as Label).Text = string.Format("Total: {0:C}", totalAmount);
            }
        }

        /// <summary>
        /// Runs after Select returns. When adding, it puts an unsaved PurchaseProduct first, so the
        /// collection the grid binds has the new row at index 0.
        /// </summary>
        protected void uxObjectDataSource_Products_Selected(object sender, ObjectDataSourceStatusEventArgs e)
        {
            //add products sets the edit index to 0, add a blank purchase product
            //to the return value
            if (_addProduct && e.ReturnValue is PurchaseProductCollection)
            {
                PurchaseProductCollection blankPurchaseProductCollection = (PurchaseProductCollection)e.ReturnValue;
                PurchaseProduct purchaseProduct = new PurchaseProduct();
                // Inserting at index 0 matches EditIndex 0 set in DataBound. A new PurchaseProduct
                // is expected to report Identifier 0, which RowDataBound treats as the insert row.
                blankPurchaseProductCollection.Insert(0, purchaseProduct);
            }
        }

        /// <summary>
        /// Fills in the parameters of the static Select and SelectCount methods by name; the names
        /// must match those methods' parameter names.
        /// </summary>
        protected void uxObjectDataSource_Products_Selecting(object sender, ObjectDataSourceSelectingEventArgs e)
        {
            // These two are added only if missing, so a value already supplied by the markup is
            // kept.
            if (!e.InputParameters.Contains("purchaseId")) e.InputParameters.Add("purchaseId", PurchaseId);
            if (!e.InputParameters.Contains("addProduct")) e.InputParameters.Add("addProduct", _addProduct);

            // The pre-insert ids are always replaced with the current hidden-field value, because
            // saves and deletes during this request may have changed it.
            if (!e.InputParameters.Contains("preInsertIds")) e.InputParameters.Add("preInsertIds", PreInsertIds);
            else e.InputParameters["preInsertIds"] = PreInsertIds;
        }

        /// <summary>
        /// Called by the ObjectDataSource. The grid passes sortExpression, maximumRows and
        /// startRowIndex; the rest come from Selecting.
        /// </summary>
        public static PurchaseProductCollection uxObjectDataSource_Products_Select(string sortExpression, int maximumRows, int startRowIndex, bool addProduct, int purchaseId, List<int> preInsertIds)
        {
            EntityQuery query = new EntityQuery();
            // Paging happens in the query, so only one page of items is read; SelectCount gives
            // the grid the overall total.
            query.EnablePaging = true;
            query.SortExpression = sortExpression;
            query.StartRowIndex = startRowIndex;
            query.MaximumRows = maximumRows;

            // With the false argument, only the members set to load below are read. They are what
            // the item and edit templates and the vendor display use.
            PurchaseProductLoadSpan ppLS = new PurchaseProductLoadSpan(false);
            ppLS.VendorProduct.Product.AssetType.Type.Load = true;
            ppLS.VendorProduct.Product.Name.Load = true;
            ppLS.VendorProduct.Product.AllowPartialQuantities.Load = true;
            ppLS.VendorProduct.Company.DisplayName.Load = true;
            ppLS.VendorProduct.Company.LoadAddress();
            ppLS.VendorProduct.Customer.DisplayName.Load = true;
            ppLS.VendorProduct.SupportRepresentative.DisplayName.Load = true;
            ppLS.VendorProduct.Product.Description.Load = true;
            ppLS.VendorProduct.Customer.EmailAddress.Load = true;
            ppLS.VendorProduct.Customer.Phone.Load = true;
            ppLS.VendorProduct.Customer.LoadAddress();
            ppLS.VendorProduct.SupportRepresentative.EmailAddress.Load = true;
            ppLS.VendorProduct.SupportRepresentative.Phone.Load = true;
            ppLS.VendorProduct.SupportRepresentative.PagerAddress.Load = true;
            ppLS.Quantity.Load = true;
            ppLS.QuantityReceived.Load = true;
            ppLS.Rate.Load = true;
            ppLS.CreateAssetRecordUponReceipt.Load = true;
            ppLS.DeliveryDate.Load = true;
            ppLS.ExpectedDate.Load = true;
            ppLS.Comments.Load = true;

            // Returns the purchase's items together with the pre-insert items. With purchaseId 0,
            // the pre-insert items are the ones expected to come back.
            return PurchaseProductCollectionService.GetForPurchase(ppLS, query, new Purchase(purchaseId), preInsertIds);
        }

        public static int uxObjectDataSource_Products_SelectCount(bool addProduct, int purchaseId, List<int> preInsertIds)
        {
            // Adds 1 while adding, so the pager counts the blank row. For example, 10 saved items
            // plus the blank row give 11.
            return PurchaseProductCollectionService.GetForPurchaseCount(new Purchase(purchaseId), preInsertIds) + (addProduct ? 1 : 0);
        }

        /// <summary>
        /// Validates the edited row, copies its values onto a PurchaseProduct and saves it. Any
        /// failed check cancels the grid update and shows a browser alert.
        /// </summary>
        protected void uxGridView_Products_RowUpdating(object sender, GridViewUpdateEventArgs e)
        {
            // A missing or blank rate stops the save before any parsing is done.
            if (e.NewValues["Rate"] == null || e.NewValues["Rate"].ToString().Trim().Length == 0)
            {
                e.Cancel = true;
                ScriptManager.RegisterClientScriptBlock(this.Page, GetType(), "rateRequired", "alert('A rate is required.');", true);
                return;
            }

            // Limits the rate to 18 characters once the decimal points are removed.
            // "1234567890.12345678" has 18 digits and passes; one more digit fails.
            string rateCheckString = e.NewValues["Rate"].ToString().Replace(".", string.Empty);
            if (rateCheckString.Length > 18)
            {
                e.Cancel = true;
                ScriptManager.RegisterClientScriptBlock(this.Page, GetType(), "rateTooBig", "alert('Rate is too large.');", true);
                return;
            }

            // Checked only when both quantities were posted. For example, received 5 against
            // ordered 3 is rejected.
            if (e.NewValues["QuantityReceivedConverted"] != null && e.NewValues["QuantityConverted"] != null)
            {
                double qtyReceivedCheck = double.Parse(e.NewValues["QuantityReceivedConverted"].ToString());
                double qtyCheck = double.Parse(e.NewValues["QuantityConverted"].ToString());
                if (qtyReceivedCheck > qtyCheck)
                {
                    e.Cancel = true;
                    ScriptManager.RegisterClientScriptBlock(this.Page, GetType(), "quantityReceived", "alert('Quantity received cannot be greater than quantity.');", true);
                    return;
                }
            }


            // A new load span for an existing item is replaced by the loaded entity; a new item
            // uses its own LoadSpan, extended at the product name.
            PurchaseProductLoadSpan ppLS = new PurchaseProductLoadSpan(true);
            ppLS.VendorProduct.Product.AllowPartialQuantities.Load = true;
            ppLS.VendorProduct.Product.Name.Load = true;

            int id = int.Parse(e.Keys["Identifier"].ToString());
            PurchaseProduct purchaseProduct;
            int pendingQty = 0;

            if (id != 0)
            {
                purchaseProduct = PurchaseProductService.Get(int.Parse(e.Keys["Identifier"].ToString()), ppLS);
                // For whole-unit products, pendingQty is the increase in quantity received. Old 3
                // and new 5 give 2, and a decrease gives 0.
                if (purchaseProduct.VendorProduct.Product.AllowPartialQuantities == false)
                {
                    // These are parsed as whole numbers, which matches products that do not allow
                    // partial quantities.
                    int origValue = int.Parse(e.OldValues["QuantityReceivedConverted"].ToString());
                    int currentValue = int.Parse(e.NewValues["QuantityReceivedConverted"].ToString());
                    if (currentValue > origValue)
                    {
                        pendingQty = currentValue - origValue;
                    }
                }
            }
            else
            {
                purchaseProduct = new PurchaseProduct();

                //if this was an insert there may be a vendor and product in the dropdowns, next to the RadNumericTextboxes
                if (id == 0)
                {
                    DropDownList uxDropDownList_ProductNameEditItemTemplate = (sender as GridView).Rows[e.RowIndex].FindControl("uxDropDownList_ProductNameEditItemTemplate") as DropDownList;
                    // Product values have the form "vendorProductId:rate"; only the id is needed
                    // here. The default entry "0" or "0:0" gives id 0 and stops the save.
                    string[] tokens = uxDropDownList_ProductNameEditItemTemplate.SelectedValue.Split(":".ToCharArray());
                    int vpId = int.Parse(tokens[0]);

                    if (vpId == 0)
                    {
                        e.Cancel = true;
                        ScriptManager.RegisterClientScriptBlock(this.Page, GetType(), "productRequired", "alert('A product is required.');", true);
                        return;
                    }

                    purchaseProduct.VendorProduct = new VendorProduct(vpId);
                    // Makes the product name load, because the audit entry below uses it.
                    purchaseProduct.LoadSpan.VendorProduct.Product.Name.Load = true;

                    //is this for a purchase?
                    if (PurchaseId != 0) purchaseProduct.Purchase = new Purchase(PurchaseId);
                }
            }

            // Both quantities are stored scaled by 60, truncated to an integer. A value of 2.5 is
            // stored as 150.
            purchaseProduct.QuantityReceived = (int)(double.Parse(e.NewValues["QuantityReceivedConverted"].ToString()) * 60);
            purchaseProduct.Quantity = (int)(double.Parse(e.NewValues["QuantityConverted"].ToString()) * 60);
            purchaseProduct.Rate = decimal.Parse(e.NewValues["Rate"].ToString());
            // The parsed values are written back into NewValues so the ObjectDataSource can pass
            // them to the typed parameters of the Update method.
            e.NewValues["Rate"] = purchaseProduct.Rate;

            e.NewValues["QuantityReceivedConverted"] = double.Parse(e.NewValues["QuantityReceivedConverted"].ToString());
            e.NewValues["QuantityConverted"] = double.Parse(e.NewValues["QuantityConverted"].ToString());
            purchaseProduct.CreateAssetRecordUponReceipt = bool.Parse(e.NewValues["CreateAssetRecordUponReceipt"].ToString());
            purchaseProduct.Comments = (e.NewValues["Comments"] != null) ? e.NewValues["Comments"].ToString() : string.Empty;
            // An empty date picker is stored as DateTime.MinValue rather than null.
            purchaseProduct.DeliveryDate = (!((sender as GridView).Rows[e.RowIndex].FindControl("uxDatePicker_DeliveryDateEditItemTemplate") as RadDatePicker).SelectedDate.HasValue) ? DateTime.MinValue : ((sender as GridView).Rows[e.RowIndex].FindControl("uxDatePicker_DeliveryDateEditItemTemplate") as RadDatePicker).SelectedDate.Value;
            purchaseProduct.ExpectedDate = (!((sender as GridView).Rows[e.RowIndex].FindControl("uxDatePicker_ExpectedDateEditItemTemplate") as RadDatePicker).SelectedDate.HasValue) ? DateTime.MinValue : ((sender as GridView).Rows[e.RowIndex].FindControl("uxDatePicker_ExpectedDateEditItemTemplate") as RadDatePicker).SelectedDate.Value;
            e.NewValues["DeliveryDate"] = purchaseProduct.DeliveryDate;
            e.NewValues["ExpectedDate"] = purchaseProduct.ExpectedDate;

            try
            {
                // These are read before Save so they describe the item as it was going in: whether
                // it is new, and whether quantity received was set dirty in this request.
                bool isNew = purchaseProduct.IsNew;
                bool qtyReceivedHasChanged = purchaseProduct.LoadSpan.QuantityReceived.State == LoadSpanState.Dirty;
                // A change log is made only for existing items. New items get the "added" audit
                // entry instead.
                string changeLog = (!purchaseProduct.IsNew) ? AuditService.Audit(purchaseProduct) : string.Empty;

                PurchaseProductService.Save(purchaseProduct);

                //used preinserting - we cannot have a purchase id when we don't have a purchase - arg!
                if (PurchaseId == 0 && isNew)
                {
                    // Same format as the PreInsertIds setter: the first id gives ":id:" and later
                    // ids are appended after it.
                    if (uxHiddenField_PreInsertIds.Value == string.Empty)
                    {
                        uxHiddenField_PreInsertIds.Value = ":";
                    }

                    // Uses the Identifier assigned by Save, so the next Select brings this item
                    // back even though it has no purchase.
                    uxHiddenField_PreInsertIds.Value = string.Format("{0}{1}:", uxHiddenField_PreInsertIds.Value, purchaseProduct.Identifier);
                }

                //if this is an existing purchase and the qty received has changed
                if (!isNew && qtyReceivedHasChanged)
                {
                    // Records that items were received on an existing line item. Only an existing
                    // item with a dirty quantity received gets here.
                    PurchaseNotification purchaseNotification = new PurchaseNotification();
                    purchaseNotification.DateCreated = DateTime.Now;
                    purchaseNotification.Purchase = new Purchase(PurchaseId);
                    purchaseNotification.PurchaseNumber = PurchaseNumber;
                    purchaseNotification.PurchaseEvent = PurchaseNotificationEvent.PurchaseItemReceived;
                    StringBuilder messageBuilder = new StringBuilder();
                    messageBuilder.Append("<table cellpadding=\"0\" cellspacing=\"5\" border=\"0\"><tr><td>Product</td><td>Quantity Ordered</td><td>Quantity Received</td></tr>");
                    // The product name is HTML-encoded because the message is an HTML table; the
                    // quantities are the converted values.
                    messageBuilder.AppendFormat("<tr><td>{0}</td><td>{1}</td><td>{2}</td></tr></table>", HttpUtility.HtmlEncode(purchaseProduct.VendorProduct.ProductName), purchaseProduct.QuantityConverted, purchaseProduct.QuantityReceivedConverted);
                    purchaseNotification.Message = messageBuilder.ToString();
                    PurchaseNotificationService.Save(purchaseNotification);
                }

                //did we add a product?
                if (isNew == true)
                {
                    // The Owner is the support representative currently signed in.
                    PurchaseAuditHistory auditHistory = new PurchaseAuditHistory();
                    auditHistory.CreatedDate = DateTime.Now;
                    auditHistory.Entry = string.Format(PURCHASE_AUDIT_PRODUCT_ADDED, HttpUtility.HtmlEncode(purchaseProduct.VendorProduct.ProductName));
                    auditHistory.Owner = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
                    auditHistory.PurchaseNumber = PurchaseNumber;
                    PurchaseAuditHistoryService.Save(auditHistory);

                    // A new item changes the line item count, so the host is told.
                    if (LineItemCountChanged != null) LineItemCountChanged(sender, new EventArgs());
                }
                else if (!string.IsNullOrEmpty(changeLog))
                {
                    // An existing item is audited only when AuditService reported changes; an
                    // empty log writes no history.
                    PurchaseAuditHistory auditHistory = new PurchaseAuditHistory();
                    auditHistory.CreatedDate = DateTime.Now;
                    auditHistory.Entry = string.Format(PURCHASE_AUDIT_PRODUCT_MODIFIED, HttpUtility.HtmlEncode(purchaseProduct.VendorProduct.ProductName), changeLog);
                    auditHistory.Owner = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
                    auditHistory.PurchaseNumber = PurchaseNumber;
                    PurchaseAuditHistoryService.Save(auditHistory);

                    if (LineItemCountChanged != null) LineItemCountChanged(sender, new EventArgs());
                }

                //pop modal asset window?
                if (purchaseProduct.CreateAssetRecordUponReceipt && pendingQty > 0)
                {
                    // Opens the asset wizard only for whole-unit products with newly received
                    // units. The query passes the item id, pendingQty as amountToCreate, and the
                    // purchase and recipient values.
                    ScriptManager.RegisterClientScriptBlock(this.Page, GetType(), "assetWizard", string.Format("cSupport.openWindow('{0}', '1024', '768', '', false, false, true, false, false, false, true)", ResolveClientUrl(string.Format("~/Asset/AssetCreationWizard.aspx?purchaseProductId={0}&amountToCreate={1}&purchaseId={2}&purchaseNumber={3}&purchaseRecipientId={4}", purchaseProduct.Identifier, pendingQty, PurchaseId, PurchaseNumber, ForId))), true);
                }
            }
            catch (Exception ex)
            {
                // Any error during saving or the follow-up steps cancels the grid update, is
                // published, and shows a generic alert. Steps that ran before the error are not
                // undone.
                e.Cancel = true;
                Fenvolia.Exceptions.ExceptionManager.Publish(ex);
                ScriptManager.RegisterClientScriptBlock(this.Page, GetType(), "saveFailed", "alert('The line item could not be saved.');", true);
            }
        }

        /// <summary>
        /// The ObjectDataSource calls this after RowUpdating is not cancelled. Its body is empty
        /// because RowUpdating already saved the item; the parameter names and types must match the
        /// NewValues keys.
        /// </summary>
        public static void uxObjectDataSource_Products_Update(double QuantityReceivedConverted, double QuantityConverted, decimal Rate, bool CreateAssetRecordUponReceipt, DateTime DeliveryDate, DateTime ExpectedDate, int Identifier, string VendorTypeAndIdentifier, string Comments)
        {
        }

        /// <summary>
        /// Resets the insert row after an asset type is chosen: it lists the vendors for that type
        /// and clears the product list and the amounts.
        /// </summary>
        protected void uxDropDownList_AssetTypeEditItemTemplate_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The controls are found in the row at EditIndex, so a row must be in edit mode when
            // this runs.
            DropDownList uxDropDownList_VendorEditItemTemplate = (DropDownList)uxGridView_Products.Rows[uxGridView_Products.EditIndex].FindControl("uxDropDownList_VendorEditItemTemplate");
            DropDownList uxDropDownList_AssetTypeEditItemTemplate = sender as DropDownList;
            DropDownList uxDropDownList_ProductNameEditItemTemplate = (DropDownList)uxGridView_Products.Rows[uxGridView_Products.EditIndex].FindControl("uxDropDownList_ProductNameEditItemTemplate");
            CustomerOrCompanyOrRepInfo uxCustomerOrCompanyOrRepInfo_VendorEditItemTemplate = (CustomerOrCompanyOrRepInfo)uxGridView_Products.Rows[uxGridView_Products.EditIndex].FindControl("uxCustomerOrCompanyOrRepInfo_VendorEditItemTemplate");

            uxCustomerOrCompanyOrRepInfo_VendorEditItemTemplate.Visible = false;
            uxDropDownList_VendorEditItemTemplate.Visible = true;

            // Parses the selected asset type id; the default entry "0" gives AssetType 0.
            List<IVendor> vendors = VendorProductCollectionService.GetVendorsForAssetType(new AssetType(int.Parse(uxDropDownList_AssetTypeEditItemTemplate.SelectedValue)));
            // The list is cleared before the default entry is added again, so postbacks do not add
            // duplicate items.
            uxDropDownList_VendorEditItemTemplate.Items.Clear();
            uxDropDownList_VendorEditItemTemplate.Items.Add(new ListItem { Text = "-- Filter by Vendor --", Value = "0:0" });
            uxDropDownList_VendorEditItemTemplate.DataSource = vendors;
            uxDropDownList_VendorEditItemTemplate.DataBind();

            // The product list is emptied because products depend on the vendor, which has just
            // been reset.
            uxDropDownList_ProductNameEditItemTemplate.Items.Clear();
            uxDropDownList_ProductNameEditItemTemplate.Items.Add(new ListItem { Text = "-- Select a Product --", Value = "0:0" });

            // Any earlier product choice is dropped, so the quantity, rate and amount must not
            // keep its values.
            ClearQuantityRateAndMore();
        }

        /// <summary>
        /// Fills the product dropdown with the vendor products that match the chosen vendor, the
        /// asset type and this purchase.
        /// </summary>
        protected void uxDropDownList_VendorEditItemTemplate_SelectedIndexChanged(object sender, EventArgs e)
        {
            DropDownList uxDropDownList_ProductNameEditItemTemplate = (DropDownList)uxGridView_Products.Rows[uxGridView_Products.EditIndex].FindControl("uxDropDownList_ProductNameEditItemTemplate");
            DropDownList uxDropDownList_AssetTypeEditItemTemplate = (DropDownList)uxGridView_Products.Rows[uxGridView_Products.EditIndex].FindControl("uxDropDownList_AssetTypeEditItemTemplate");
            DropDownList uxDropDownList_VendorEditItemTemplate = sender as DropDownList;
            // Splits the "a:b" vendor value; "0:0" is the empty choice.
            string[] tokens = uxDropDownList_VendorEditItemTemplate.SelectedValue.Split(":".ToCharArray());

            // Loads only the name and price, which the product item values use, plus the
            // description.
            VendorProductLoadSpan loadSpan = new VendorProductLoadSpan(false);
            loadSpan.Product.Name.Load = true;
            loadSpan.Price.Load = true;
            loadSpan.Product.Description.Load = true;

            uxDropDownList_ProductNameEditItemTemplate.Items.Clear();
            uxDropDownList_ProductNameEditItemTemplate.Items.Add(new ListItem { Text = "-- Select a Product --", Value = "0:0" });

            // Passes the first token as an int and the second cast to EntityTypes, together with
            // the current asset type and purchase.
            uxDropDownList_ProductNameEditItemTemplate.DataSource =
            VendorProductCollectionService.GetForAssetTypeAndVendor
                (
                loadSpan,
                int.Parse(tokens[0]),
                (EntityTypes)(int.Parse(tokens[1])),
                new AssetType(int.Parse(uxDropDownList_AssetTypeEditItemTemplate.SelectedValue)),
                new Purchase(PurchaseId)
                );

            uxDropDownList_ProductNameEditItemTemplate.DataBind();

            ClearQuantityRateAndMore();
        }

        /// <summary>
        /// Zeroes the quantity, received and rate boxes, updates the amount label to match, and
        /// hides the product description.
        /// </summary>
        protected void ClearQuantityRateAndMore()
        {
            // Relies on a row being in edit mode; all the controls are found in the row at
            // EditIndex.
            RadNumericTextBox uxTextBox_QuantityEditItemTemplate = (RadNumericTextBox)uxGridView_Products.Rows[uxGridView_Products.EditIndex].FindControl("uxTextBox_QuantityEditItemTemplate");
            RadNumericTextBox uxTextBox_QuantityReceivedEditItemTemplate = (RadNumericTextBox)uxGridView_Products.Rows[uxGridView_Products.EditIndex].FindControl("uxTextBox_QuantityReceivedEditItemTemplate");
            RadNumericTextBox uxTextBox_RateEditItemTemplate = (RadNumericTextBox)uxGridView_Products.Rows[uxGridView_Products.EditIndex].FindControl("uxTextBox_RateEditItemTemplate");

            uxTextBox_QuantityEditItemTemplate.Value =
            uxTextBox_QuantityReceivedEditItemTemplate.Value =
            uxTextBox_RateEditItemTemplate.Value = 0;
            // Calls the amount handler directly so the label shows a zero amount. The handler does
            // not use its sender, so any object works.
            uxTextBox_QuantityOrRateEditItemTemplate_TextChanged(new object(), new EventArgs());

            LinkButton uxLinkButton_ProductDescriptionEditItemTemplate = (LinkButton)uxGridView_Products.Rows[uxGridView_Products.EditIndex].FindControl("uxLinkButton_ProductDescriptionEditItemTemplate");
            RadToolTip uxRadToolTip_ProductDescriptionEditItemTemplate = (RadToolTip)uxGridView_Products.Rows[uxGridView_Products.EditIndex].FindControl("uxRadToolTip_ProductDescriptionEditItemTemplate");
            HtmlGenericControl uxDiv_ProductDescriptionEditItemTemplate = (HtmlGenericControl)uxGridView_Products.Rows[uxGridView_Products.EditIndex].FindControl("uxDiv_ProductDescriptionEditItemTemplate");
            // The description link, tooltip and panel are hidden together until a product is
            // chosen.
            uxLinkButton_ProductDescriptionEditItemTemplate.Visible = uxRadToolTip_ProductDescriptionEditItemTemplate.Visible = uxDiv_ProductDescriptionEditItemTemplate.Visible = false;
        }

        /// <summary>
        /// When a product is chosen, sets its rate and shows its description, and limits the
        /// quantity inputs to whole units if the product requires that.
        /// </summary>
        protected void uxDropDownList_ProductNameEditItemTemplate_SelectedIndexChanged(object sender, EventArgs e)
        {
            DropDownList uxDropDownList_ProductNameEditItemTemplate = sender as DropDownList;
            RadNumericTextBox uxTextBox_RateEditItemTemplate = (RadNumericTextBox)uxGridView_Products.Rows[uxGridView_Products.EditIndex].FindControl("uxTextBox_RateEditItemTemplate");
            RadNumericTextBox uxTextBox_QuantityEditItemTemplate = (RadNumericTextBox)uxGridView_Products.Rows[uxGridView_Products.EditIndex].FindControl("uxTextBox_QuantityEditItemTemplate");
            RadNumericTextBox uxTextBox_QuantityReceivedEditItemTemplate = (RadNumericTextBox)uxGridView_Products.Rows[uxGridView_Products.EditIndex].FindControl("uxTextBox_QuantityReceivedEditItemTemplate");

            // Product values have the form "vendorProductId:rate", for example "42:19.99".
            string[] tokens = uxDropDownList_ProductNameEditItemTemplate.SelectedValue.Split(":".ToCharArray());

            // Takes the rate from the second token; a value with no colon has no second token.
            uxTextBox_RateEditItemTemplate.Value = double.Parse(tokens[1]);

            LinkButton uxLinkButton_ProductDescriptionEditItemTemplate = (LinkButton)uxGridView_Products.Rows[uxGridView_Products.EditIndex].FindControl("uxLinkButton_ProductDescriptionEditItemTemplate");
            RadToolTip uxRadToolTip_ProductDescriptionEditItemTemplate = (RadToolTip)uxGridView_Products.Rows[uxGridView_Products.EditIndex].FindControl("uxRadToolTip_ProductDescriptionEditItemTemplate");
            HtmlGenericControl uxDiv_ProductDescriptionEditItemTemplate = (HtmlGenericControl)uxGridView_Products.Rows[uxGridView_Products.EditIndex].FindControl("uxDiv_ProductDescriptionEditItemTemplate");

            // An id of 0 is the "-- Select a Product --" entry and resets the row.
            if (int.Parse(tokens[0]) == 0)
            {
                ClearQuantityRateAndMore();
            }
            else
            {
                uxLinkButton_ProductDescriptionEditItemTemplate.Visible = uxRadToolTip_ProductDescriptionEditItemTemplate.Visible = uxDiv_ProductDescriptionEditItemTemplate.Visible = true;

                VendorProductLoadSpan vpLS = new VendorProductLoadSpan();
                vpLS.Product.Description.Load = true;
                vpLS.Product.AllowPartialQuantities.Load = true;

                // Loads the vendor product again to get its description and partial-quantity
                // setting, which the list item does not carry.
                VendorProduct vendorProduct = VendorProductService.Get(int.Parse(tokens[0]), vpLS);

                // The description is written as raw HTML into the panel.
                uxDiv_ProductDescriptionEditItemTemplate.InnerHtml = vendorProduct.Product.Description;

                // Whole-unit products attach a client key-press handler and show 0 decimal digits;
                // partial-quantity products allow 2.
                uxTextBox_QuantityEditItemTemplate.ClientEvents.OnKeyPress = (vendorProduct.Product.AllowPartialQuantities) ? "" : "telerikNumericFieldKeyPressHandler";
                uxTextBox_QuantityEditItemTemplate.NumberFormat.DecimalDigits = (vendorProduct.Product.AllowPartialQuantities) ? 2 : 0;

                uxTextBox_QuantityReceivedEditItemTemplate.ClientEvents.OnKeyPress = (vendorProduct.Product.AllowPartialQuantities) ? "" : "telerikNumericFieldKeyPressHandler";
                uxTextBox_QuantityReceivedEditItemTemplate.NumberFormat.DecimalDigits = (vendorProduct.Product.AllowPartialQuantities) ? 2 : 0;

            }
        }

        /// <summary>
        /// Works out the amount as quantity × rate. For example, 3 × 12.50 shows as "$37.50" in an
        /// en-US culture.
        /// </summary>
        protected void uxTextBox_QuantityOrRateEditItemTemplate_TextChanged(object sender, EventArgs e)
        {
            RadNumericTextBox uxTextBox_QuantityEditItemTemplate = (RadNumericTextBox)uxGridView_Products.Rows[uxGridView_Products.EditIndex].FindControl("uxTextBox_QuantityEditItemTemplate");
            RadNumericTextBox uxTextBox_QuantityReceivedEditItemTemplate = (RadNumericTextBox)uxGridView_Products.Rows[uxGridView_Products.EditIndex].FindControl("uxTextBox_QuantityReceivedEditItemTemplate");
            RadNumericTextBox uxTextBox_RateEditItemTemplate = (RadNumericTextBox)uxGridView_Products.Rows[uxGridView_Products.EditIndex].FindControl("uxTextBox_RateEditItemTemplate");
            Label uxLabel_AmountEditItemTemplate = (Label)uxGridView_Products.Rows[uxGridView_Products.EditIndex].FindControl("uxLabel_AmountEditItemTemplate");

            // Empty boxes are set to 0 so the multiplication below always has values.
            if (uxTextBox_QuantityEditItemTemplate.Value == null) uxTextBox_QuantityEditItemTemplate.Value = 0;
            if (uxTextBox_QuantityReceivedEditItemTemplate.Value == null) uxTextBox_QuantityReceivedEditItemTemplate.Value = 0;
            if (uxTextBox_RateEditItemTemplate.Value == null) uxTextBox_RateEditItemTemplate.Value = 0;

            // Quantity received is filled in above but is not used for the amount.
            decimal qty = (decimal)uxTextBox_QuantityEditItemTemplate.Value.Value;
            decimal rate = (decimal)uxTextBox_RateEditItemTemplate.Value.Value;
            uxLabel_AmountEditItemTemplate.Text = string.Format("{0:C}", qty * rate);
        }

        /// <summary>
        /// Deletes every selected saved line item, records one combined audit entry and rebinds the
        /// grid.
        /// </summary>
        protected void uxLinkButton_DeleteProduct_Click(object sender, EventArgs e)
        {
            // Collects one "removed" line per deleted item, so several deletes become a single
            // audit entry.
            StringBuilder uncommittedLogBuilder = new StringBuilder();

            PurchaseProductLoadSpan purchaseProductLoadSpan = new PurchaseProductLoadSpan();
            purchaseProductLoadSpan.VendorProduct.Product.Name.Load = true;

            // Selected values are row identifiers as strings; "0" is the unsaved insert row and is
            // skipped.
            foreach (string selection in uxGridView_Products.RowSelector.SelectedValues)
            {
                if (int.Parse(selection) != 0)
                {
                    // The item is loaded only to get its name for the log, before it is deleted.
                    uncommittedLogBuilder.AppendFormat(PURCHASE_AUDIT_PRODUCT_REMOVED, HttpUtility.HtmlEncode(PurchaseProductService.Get(int.Parse(selection), purchaseProductLoadSpan).VendorProduct.ProductName));
                    PurchaseProductService.Delete(new PurchaseProduct(int.Parse(selection)));

                    //used preinserting - remove preinsert id
                    if (uxHiddenField_PreInsertIds.Value != string.Empty)
                    {
                        // Removes ":id:" and leaves one colon. With ":5:7:", deleting 7 gives
                        // ":5:" and deleting 5 gives ":7:".
                        uxHiddenField_PreInsertIds.Value = uxHiddenField_PreInsertIds.Value.Replace(string.Format(":{0}:", selection), ":");
                    }
                }
            }
            // Clears the selection so the deleted ids are not still selected after the rebind.
            uxGridView_Products.RowSelector.SelectedValues.Clear();

            // Leaves edit mode before rebinding, so an open insert row or edit row is dropped.
            uxGridView_Products.EditIndex = -1;
            uxGridView_Products.DataBind();

            // An audit entry is written only if at least one saved item was deleted.
            if (uncommittedLogBuilder.ToString() != string.Empty)
            {
                PurchaseAuditHistory auditHistory = new PurchaseAuditHistory();
                auditHistory.CreatedDate = DateTime.Now;
                auditHistory.Entry = uncommittedLogBuilder.ToString();
                auditHistory.Owner = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
                auditHistory.PurchaseNumber = PurchaseNumber;
                PurchaseAuditHistoryService.Save(auditHistory);
            }

            // Raised on every delete click, even when nothing was deleted.
            if (LineItemCountChanged != null) LineItemCountChanged(sender, new EventArgs());
        }

        /// <summary>
        /// Only sets the flag and rebinds; Selecting, Selected and DataBound add the blank row and
        /// open it for editing.
        /// </summary>
        protected void uxLinkButton_AddProduct_Click(object sender, EventArgs e)
        {
            _addProduct = true;
            uxGridView_Products.DataBind();
        }
        #endregion

        #region business methods
        /// <summary>
        /// Call this once the purchase exists, so that the items saved while PurchaseId was 0 are
        /// attached to it.
        /// </summary>
        public void UpdatePreInsertPurchaseProducts(Purchase purchase)
        {
            // Does nothing when no items were pre-inserted.
            if (PreInsertIds.Count > 0)
            {
                PurchaseProductCollectionService.UpdatePreInsert(purchase, PreInsertIds);
            }
        }

        /// <summary>
        /// Lets the host refresh the grid, for example after setting PurchaseId or the edit and
        /// select options.
        /// </summary>
        public void DataBindViewer()
        {
            uxGridView_Products.DataBind();
        }
        #endregion
    }
}
