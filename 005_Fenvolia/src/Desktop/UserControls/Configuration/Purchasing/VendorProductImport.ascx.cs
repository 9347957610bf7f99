/*
 * Imports vendor products from an uploaded Excel sheet in three steps that must run in order.
 * First, loading the file saves it under a temp name and lists its worksheets. Next, choosing a
 * worksheet reads it into a `DataTable` kept in session state through `ExcelProducts`. Third,
 * pairing Excel columns with product fields ("Excel>Field" entries in `uxListBox_MappedColumns`),
 * Populate turns each sheet row into a `VendorProduct` and binds the results to the grid. Import
 * then reads the grid's visible rows back and saves each one for the vendor picked in the two
 * drop-downs. Grid columns 1–6 match the six product fields in a fixed order shared by Populate
 * and Import.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.OleDb;
using System.IO;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Services;

namespace Fenvolia.Desktop.UserControls.Configuration.Purchasing
{
    public partial class VendorProductImport : System.Web.UI.UserControl
    {
        #region Members
        /// <summary>
        /// Per-request cache of the worksheet table; it is empty at the start of each request until
        /// the property getter reads it from session.
        /// </summary>
        private DataTable excelProducts;
        #endregion //Members

        #region Properties
        /// <summary>
        /// Get/set the session data
        /// </summary>
        public DataTable ExcelProducts
        {
            get
            {
                // The session copy is what carries the sheet from the worksheet postback to a
                // later Populate postback.
                if (this.excelProducts == null && this.Page.Session["ExcelProducts"] != null)
                {
                    this.excelProducts = (DataTable)this.Page.Session["ExcelProducts"];
                }

                return this.excelProducts;
            }
            set
            {
                this.excelProducts = value;

                // Either branch leaves the session holding the new table, including null.
                if (this.Page.Session["ExcelProducts"] != null)
                {
                    this.Page.Session["ExcelProducts"] = this.excelProducts;
                }
                else
                {
                    this.Page.Session.Add("ExcelProducts", this.excelProducts);
                }
            }
        }

        #endregion //Properties

        #region Events

        #region Init

        /// <summary>
        /// Raises the <see cref="E:Initialization"/> event.
        /// </summary>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        protected override void OnInit(EventArgs e)
        {
            // The stylesheet link is injected into the page head, so a head without
            // `runat="server"` fails fast here.
            if (Page.Header == null)
            {
                throw new Exception("The head tag of the page must have runat=\"server\"");
            }

            LiteralControl litControl = new LiteralControl(
                                        String.Format("{1}<link href=\"{0}\"  rel=\"stylesheet\" type=\"text/css\"/>",
                                        ResolveUrl("VendorProductImport.ascx.css"),
                                        Environment.NewLine));

            Page.Header.Controls.AddAt(0, litControl);

            base.OnInit(e);
        }

        #endregion //Init

        #region Load
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!this.Page.ClientScript.IsClientScriptIncludeRegistered("VendorProductImportJavascript"))
            {
                this.Page.ClientScript.RegisterClientScriptInclude("VendorProductImportJavascript", this.ResolveClientUrl("~/Desktop/UserControls/Configuration/Purchasing/VendorProductImport.ascx.js"));
            }
        }
        #endregion //Load

        protected void uxDropDownList_VendorType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The selected value is cast straight to `EntityTypes`, so the list values must be
            // numeric entity-type codes.
            EntityTypes entityType = (EntityTypes)int.Parse(this.uxDropDownList_VendorType.SelectedValue);

            this.uxDropDownList_Vendors.Items.Clear();
            // The "0" placeholder is added before binding; Import later parses the selected vendor
            // value as the identifier.
            this.uxDropDownList_Vendors.Items.Add(new ListItem("-- Select a Vendor --", "0"));
            this.uxDropDownList_Vendors.DataSource = VendorProductCollectionService.GetVendorsForVendorType(entityType, new Product(), new List<int>(), new List<int>(), new List<int>()); ;
            this.uxDropDownList_Vendors.DataBind();
        }

        protected void uxButton_Populate_Click(object sender, EventArgs e)
        {
            // A field still listed in `uxListBox_cSupportColumns` has not been mapped yet, since
            // mapping removes it from that box.
            bool nameMatched = this.uxListBox_cSupportColumns.Items.Contains(new ListItem("Name"));
            bool rateMatched = this.uxListBox_cSupportColumns.Items.Contains(new ListItem("Rate"));
            bool assetTypeMatched = this.uxListBox_cSupportColumns.Items.Contains(new ListItem("Asset Type"));

            // Name, Rate and Asset Type are required, so populating starts only when all three
            // have been mapped.
            if (nameMatched || rateMatched || assetTypeMatched)
            {
                this.uxPlaceHolder_MappingMessage.Visible = true;

                // Each required field that is still unmapped is named in the message; for example,
                // if Name and Rate are still listed, the text is "* Map name and rate".
                if (nameMatched && !rateMatched && !assetTypeMatched)
                {
                    this.uxLabel_MappingMessage.Text = "* Map name";
                }
                else if (!nameMatched && rateMatched && !assetTypeMatched)
                {
                    this.uxLabel_MappingMessage.Text = "* Map rate";
                }
                else if (!nameMatched && !rateMatched && assetTypeMatched)
                {
                    this.uxLabel_MappingMessage.Text = "* Map asset type";
                }
                else if (nameMatched && rateMatched && !assetTypeMatched)
                {
                    this.uxLabel_MappingMessage.Text = "* Map name and rate";
                }
                else if (!nameMatched && rateMatched && assetTypeMatched)
                {
                    this.uxLabel_MappingMessage.Text = "* Map rate and asset type";
                }
                else if (nameMatched && !rateMatched && assetTypeMatched)
                {
                    this.uxLabel_MappingMessage.Text = "* Map name and asset type";
                }
                else if (nameMatched && rateMatched && assetTypeMatched)
                {
                    this.uxLabel_MappingMessage.Text = "* Map name, asset type and rate";
                }
            }
            else
            {
                this.uxPlaceHolder_MappingMessage.Visible = false;

                List<VendorProduct> vendorProducts = new List<VendorProduct>();
                List<MappedColumn> mappedColumns = new List<MappedColumn>();

                // Each entry is split back into its Excel column and product field by the
                // `MappedColumn` constructor.
                for (int i = 0; i < this.uxListBox_MappedColumns.Items.Count; i++)
                {
                    mappedColumns.Add(new MappedColumn(this.uxListBox_MappedColumns.Items[i].Text));
                }

                // With no worksheet table in session, the method ends and leaves the grid as it
                // was.
                if (this.ExcelProducts == null)
                {
                    return;
                }

                //Reset all of the columns in the GridView
                for (int i = 0; i < this.uxFenvoliaGridView_Import.Columns.Count; i++)
                {
                    // Every column is hidden first, so only the mapped fields show; column 0 is
                    // never turned back on here.
                    this.uxFenvoliaGridView_Import.Columns[i].Visible = false;
                }

                foreach (MappedColumn column in mappedColumns)
                {
                    // Each field name selects its grid column at a fixed index, and Import reads
                    // cells by the same indexes.
                    switch (column.cSupportColumnString)
                    {
                        case "Name":
                            this.uxFenvoliaGridView_Import.Columns[1].Visible = true;
                            break;
                        case "Description":
                            this.uxFenvoliaGridView_Import.Columns[2].Visible = true;
                            break;
                        case "Rate":
                            this.uxFenvoliaGridView_Import.Columns[3].Visible = true;
                            break;
                        case "Asset Type":
                            this.uxFenvoliaGridView_Import.Columns[4].Visible = true;
                            break;
                        case "Available to EUD":
                            this.uxFenvoliaGridView_Import.Columns[5].Visible = true;
                            break;
                        case "Allow Decimals in Quantities":
                            this.uxFenvoliaGridView_Import.Columns[6].Visible = true;
                            break;
                    }
                }

                //Iterate through data set and grab products
                for (int i = 0; i < this.ExcelProducts.Rows.Count; i++)
                {
                    // Fresh objects per row, so no value carries over from the row before.
                    VendorProduct vendorProduct = new VendorProduct();
                    Product product = new Product();
                    AssetType assetType = new AssetType();

                    try
                    {
                        foreach (MappedColumn mappedColumn in mappedColumns)
                        {
                            switch (mappedColumn.cSupportColumnString)
                            {
                                case "Name":
                                    // Cells are read by the mapped Excel column name, which is the
                                    // `DataTable` column name taken from the sheet.
                                    product.Name = this.ExcelProducts.Rows[i][mappedColumn.ExcelColumnString].ToString();
                                    break;
                                case "Asset Type":
                                    assetType.Type = this.ExcelProducts.Rows[i][mappedColumn.ExcelColumnString].ToString();
                                    product.AssetType = assetType;
                                    break;
                                case "Description":
                                    product.Description = this.ExcelProducts.Rows[i][mappedColumn.ExcelColumnString].ToString();
                                    break;
                                case "Rate":
                                    // Currency style under the current culture; for example, under
                                    // en-US "$1,234.50" becomes 1234.50.
                                    vendorProduct.Price = decimal.Parse(this.ExcelProducts.Rows[i][mappedColumn.ExcelColumnString].ToString(), System.Globalization.NumberStyles.Currency);
                                    break;
                                case "Available to EUD":
                                    // `Boolean.Parse` accepts only "True" or "False" in any letter
                                    // case; "1" or "yes" throws.
                                    product.AvailableToEUD = Boolean.Parse(this.ExcelProducts.Rows[i][mappedColumn.ExcelColumnString].ToString());
                                    break;
                                case "Allow Decimals in Quantities":
                                    product.AllowPartialQuantities = Boolean.Parse(this.ExcelProducts.Rows[i][mappedColumn.ExcelColumnString].ToString());
                                    break;
                            }
                        }


                    }
                    catch
                    {
                        // A row where any mapped value fails to parse is skipped entirely, not
                        // imported in part.
                        continue;
                    }

                    // Rows repeating an earlier row's name and asset type are dropped, and the
                    // first one is kept.
                    if (!ContainsProduct(vendorProducts, product))
                    {
                        vendorProduct.Product = product;

                        vendorProducts.Add(vendorProduct);
                    }
                }

                this.uxFenvoliaGridView_Import.DataSource = vendorProducts;

                uxFenvoliaGridView_Import.DataBind();
            }

        }

        private bool ContainsProduct(List<VendorProduct> vendorProducts, Product product)
        {
            foreach (VendorProduct vp in vendorProducts)
            {
                // Compares names and asset types by exact ordinal string equality, so case or
                // spacing differences count as different products.
                if (vp.Product.Name == product.Name
                    && vp.Product.AssetType.Type == product.AssetType.Type)
                {
                    return true;
                }
            }

            return false;
        }

        protected void uxImageButton_PushRight_Click(object sender, ImageClickEventArgs e)
        {
            if (this.uxListBox_ExcelColumns.SelectedItem != null && this.uxListBox_cSupportColumns.SelectedItem != null)
            {
                // Joins the two selections as "Excel>Field" and removes both from their source
                // boxes, so each column and field can be mapped only once.
                this.uxListBox_MappedColumns.Items.Add(String.Format("{0}>{1}", this.uxListBox_ExcelColumns.SelectedItem.ToString(), this.uxListBox_cSupportColumns.SelectedItem.ToString()));
                this.uxListBox_ExcelColumns.Items.Remove(this.uxListBox_ExcelColumns.SelectedItem);
                this.uxListBox_cSupportColumns.Items.Remove(this.uxListBox_cSupportColumns.SelectedItem);
            }
        }

        protected void uxImageButton_PushLeft_Click(object sender, ImageClickEventArgs e)
        {
            if (this.uxListBox_MappedColumns.SelectedItem != null)
            {
                // Undoing a mapping returns both halves to their source boxes, appended at the
                // end.
                MappedColumn mappedColumn = new MappedColumn(this.uxListBox_MappedColumns.SelectedItem.Text);

                this.uxListBox_ExcelColumns.Items.Add(mappedColumn.ExcelColumnString);
                this.uxListBox_cSupportColumns.Items.Add(mappedColumn.cSupportColumnString);
                this.uxListBox_MappedColumns.Items.Remove(this.uxListBox_MappedColumns.SelectedItem);
            }
        }

        protected void uxButton_LoadFile_Click(object sender, EventArgs e)
        {
            //Clear out all the items in the mapped columns listbox always when you look at a new file
            this.uxListBox_MappedColumns.Items.Clear();

            // Fewer than six entries means some fields were mapped earlier, so the full list of
            // six is rebuilt.
            if (this.uxListBox_cSupportColumns.Items.Count < 6)
            {
                this.uxListBox_cSupportColumns.Items.Clear();
                this.uxListBox_cSupportColumns.Items.Add("Name");
                this.uxListBox_cSupportColumns.Items.Add("Description");
                this.uxListBox_cSupportColumns.Items.Add("Asset Type");
                this.uxListBox_cSupportColumns.Items.Add("Rate");
                this.uxListBox_cSupportColumns.Items.Add("Available to EUD");
                this.uxListBox_cSupportColumns.Items.Add("Allow Decimals in Quantities");

            }

            // A new GUID-named `.xls` file in the temp folder keeps separate uploads from
            // overwriting one another.
            string FileName = Path.Combine(Path.GetTempPath(), String.Format("{0}.xls", Guid.NewGuid().ToString()));
            this.uxInput_FileUpload.PostedFile.SaveAs(FileName);
            // Uses the Jet 4.0 provider with Excel 8.0 properties, which reads `.xls` workbooks.
            string ConnectionString = String.Format("Provider=Microsoft.Jet.OLEDB.4.0;Data Source= {0};Extended Properties=Excel 8.0;", FileName);

            //Create our connection object
            OleDbConnection myConnection = new OleDbConnection(ConnectionString);

            if (myConnection.State != ConnectionState.Open)
            {
                try
                {
                    myConnection.Open();
                }
                catch
                {
                    // If the connection cannot be opened, the handler returns without any message,
                    // and the worksheet list keeps its old contents.
                    return;
                }
            }

            // Each row of the schema's tables list describes one worksheet or named range in the
            // workbook.
            DataTable dtSheet = myConnection.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, null);

            if (dtSheet != null && dtSheet.Rows.Count > 0)
            {
                this.uxHiddenField_FileName.Value = FileName;
                this.uxDropDownList_Worksheets.Items.Clear();
                this.uxDropDownList_Worksheets.Items.Add(new ListItem("-- Select a Worksheet --", String.Empty));

                string sheetName = String.Empty;

                for (int i = 0; i < dtSheet.Rows.Count; i++)
                {
                    sheetName = dtSheet.Rows[i]["TABLE_NAME"].ToString();
                    // The display text drops the last character of the table name (for example
                    // "Sheet1$" shows as "Sheet1"), while the value keeps the full name used in
                    // the `SELECT`.
                    this.uxDropDownList_Worksheets.Items.Add(new ListItem(sheetName.Substring(0, sheetName.Length - 1), sheetName));
                }

                this.uxDropDownList_Worksheets.ClearSelection();
                // Index 1 is the first real sheet after the placeholder; calling the handler
                // directly loads it at once, since setting `SelectedIndex` raises no event.
                this.uxDropDownList_Worksheets.SelectedIndex = 1;
                this.uxDropDownList_Worksheets_SelectedIndexChanged(this.uxDropDownList_Worksheets, new EventArgs());
            }

            // The connection is closed before returning, but the saved file stays in the temp
            // folder for the worksheet handler to reopen.
            if (myConnection.State != ConnectionState.Closed)
            {
                myConnection.Close();
            }
        }

        protected void uxDropDownList_Worksheets_SelectedIndexChanged(object sender, EventArgs e)
        {
            //Clear out all the contents of the MappedColumns box
            this.uxListBox_MappedColumns.Items.Clear();
            //Clear out all the contents of the ExcelColumnsNames box
            this.uxListBox_ExcelColumns.Items.Clear();
            // Rebinding here with no new data source drops whatever rows the grid showed for the
            // previous sheet.
            this.uxFenvoliaGridView_Import.DataBind();

            if (this.uxListBox_cSupportColumns.Items.Count < 6)
            {
                this.uxListBox_cSupportColumns.Items.Clear();
                this.uxListBox_cSupportColumns.Items.Add("Name");
                this.uxListBox_cSupportColumns.Items.Add("Description");
                this.uxListBox_cSupportColumns.Items.Add("Asset Type");
                this.uxListBox_cSupportColumns.Items.Add("Rate");
                this.uxListBox_cSupportColumns.Items.Add("Available to EUD");
                this.uxListBox_cSupportColumns.Items.Add("Allow Decimals in Quantities");

            }

            // The empty value belongs to the "-- Select a Worksheet --" placeholder, which loads
            // nothing.
            if (this.uxDropDownList_Worksheets.SelectedValue != String.Empty)
            {

                // Add your connection string 
                DataSet dsAllSheets = new DataSet();
                string uploadedName = Path.GetFileName(this.uxHiddenField_FileName.Value);
                Guid uploadId;
                // Only a bare file name that is a GUID with an `.xls` extension is accepted,
                // matching the names the load handler creates; anything else ends the handler.
                if (!Guid.TryParse(Path.GetFileNameWithoutExtension(uploadedName), out uploadId)
                    || !String.Equals(Path.GetExtension(uploadedName), ".xls", StringComparison.OrdinalIgnoreCase))
                {
                    return;
                }
                // The path is rebuilt from the parsed GUID and the temp folder rather than taken
                // from the hidden field as posted.
                string FileName = Path.Combine(Path.GetTempPath(), String.Format("{0}.xls", uploadId.ToString()));
                OleDbConnectionStringBuilder connectionStringBuilder = new OleDbConnectionStringBuilder();
                connectionStringBuilder.Provider = "Microsoft.Jet.OLEDB.4.0";
                connectionStringBuilder.DataSource = FileName;
                connectionStringBuilder["Extended Properties"] = "Excel 8.0";
                string ConnectionString = connectionStringBuilder.ConnectionString;


                // The sheet name from the drop-down is placed in brackets because Jet sheet names
                // such as "Sheet1$" need them in a query.
                OleDbDataAdapter excelAdapter = new OleDbDataAdapter(String.Format("SELECT * FROM [{0}]", uxDropDownList_Worksheets.SelectedValue), ConnectionString);
                excelAdapter.Fill(dsAllSheets, "Products");


                // A sheet with no data rows leaves the session table and the Excel column list as
                // they were.
                if (dsAllSheets.Tables[0] != null && dsAllSheets.Tables[0].Rows.Count > 0)
                {
                    DataTable products = dsAllSheets.Tables[0];

                    // Storing through the property puts the table in session for the Populate
                    // postback.
                    this.ExcelProducts = products;



                    this.uxListBox_ExcelColumns.Items.Clear();
                    foreach (DataColumn column in products.Columns)
                    {
                        this.uxListBox_ExcelColumns.Items.Add(column.ColumnName);
                    }
                }

                //Reset all of the columns in the GridView
                for (int i = 0; i < this.uxFenvoliaGridView_Import.Columns.Count; i++)
                {
                    // Columns stay hidden until Populate shows the mapped ones.
                    this.uxFenvoliaGridView_Import.Columns[i].Visible = false;
                }
            }
        }

        protected void uxButton_Cancel_Click(object sender, EventArgs e)
        {
            // Passing true ends the response after the redirect.
            Response.Redirect("~/Desktop/TabbedPages/Configuration/Default.aspx?menuid=purchasing", true);
        }

        protected void uxButton_Import_Click(object sender, EventArgs e)
        {
            foreach (GridViewRow row in this.uxFenvoliaGridView_Import.Rows)
            {
                // Cells are read by the fixed column indexes that Populate made visible: 1 name, 2
                // description, 3 rate, 4 asset type.
                string productName = row.Cells[1].Text;
                string productDescription = row.Cells[2].Text;
                string rate = row.Cells[3].Text;
                string assetType = row.Cells[4].Text;
                // The first control in each of these two cells is cast to `CheckBox`, so columns 5
                // and 6 must render a checkbox as their first control.
                CheckBox cAvailableToEUD = (CheckBox)row.Cells[5].Controls[0];
                CheckBox cAllowPartialQty = (CheckBox)row.Cells[6].Controls[0];

                VendorProduct vendorProduct = new VendorProduct();
                // A rate that does not parse throws here, and rows after it in the loop are not
                // saved.
                vendorProduct.Price = decimal.Parse(rate, System.Globalization.NumberStyles.Currency);
                Product product = new Product();
                product.Name = productName;
                product.Description = productDescription;
                product.AvailableToEUD = cAvailableToEUD.Checked;
                product.AllowPartialQuantities = cAllowPartialQty.Checked;
                AssetType assetTypeObject = new AssetType();
                assetTypeObject.Type = assetType;
                // Parsed again for every row; the "0" placeholder yields identifier 0.
                int identifier = int.Parse(this.uxDropDownList_Vendors.SelectedValue);
                int vendorType = int.Parse(this.uxDropDownList_VendorType.SelectedValue);

                // Sets the owner object that matches the vendor type; any other type code leaves
                // every owner unset, and the code and identifier are still passed to `Save`.
                switch (vendorType)
                {
                    case 1: // Customer
                        vendorProduct.Customer = new Customer(identifier);
                        break;
                    case 2: // Vendor
                        vendorProduct.Company = new Company(identifier);
                        break;
                    case 8: // Support representative
                        vendorProduct.SupportRepresentative = new SupportRepresentative(identifier);
                        break;
                }
                VendorProductService.Save(vendorProduct, assetTypeObject, product, identifier, vendorType);

                // Hiding a saved row keeps it from showing again in the grid.
                row.Visible = false;
            }

            //Reset all of the columns in the GridView
            for (int i = 0; i < this.uxFenvoliaGridView_Import.Columns.Count; i++)
            {
                // Every column is hidden once the import loop ends, so the grid shows no data
                // until the next Populate.
                this.uxFenvoliaGridView_Import.Columns[i].Visible = false;
            }

        }

        #endregion //Events
    }

    /// <summary>
    /// One mapping entry, holding the Excel column name and the product field name it feeds.
    /// </summary>
    public class MappedColumn
    {
        public string ExcelColumnString { get; set; }
        public string cSupportColumnString { get; set; }

        public MappedColumn() { }

        public MappedColumn(string item)
        {
            // Splits on '>', taking the first piece as the Excel column and the second as the
            // product field, in the same order `uxImageButton_PushRight_Click` writes them.
            string[] temp = item.Split(">".ToCharArray());
            this.ExcelColumnString = temp[0];
            this.cSupportColumnString = temp[1];
        }
    }
}
