/*
 * Renders an asset's details for a printable work item as rows of server-side table controls in
 * tblAsset. InitOptionalFields always writes a first row with the asset's name and type. It then
 * adds the optional fields chosen by a flag value plus the maintenance and warranty flags, two
 * label/value pairs per row. Inventory-type assets get price and used-count rows. LoadOwners then
 * adds the owner rows, gated by the m_AssetOptionalFields member instead of the flags passed in,
 * and a blank five-column row closes the block.
 */
namespace Fenvolia.cSupport.Web.UI.Common.UserControls
{
    using System;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using Data;
    using Data.Proxy;
    using Entities;
    using Entities.Collections;
    using Services;

    public partial class PrintWorkItemControl : PrintControl
    {
        private Guid m_AssetGUID = Guid.Empty;

        /// <summary>
        /// Initializes the optional fields.
        /// </summary>
        /// <param name="intOptionalFields">The int optional fields.</param>
        /// <param name="asset">The asset.</param>
        /// <param name="trackMaint">if set to <c>true</c> [track maint].</param>
        /// <param name="trackWarranty">if set to <c>true</c> [track warranty].</param>
        /// <param name="workItem">The work item.</param>
        private void InitOptionalFields(AssetTypeOptionalFields intOptionalFields, 
            Asset asset, bool trackMaint, bool trackWarranty, IWorkItem workItem)
        {
            // Builds every table row for one asset in a fixed order: name and type, the flagged
            // optional fields, maintenance and warranty dates, inventory totals, then owners. Each
            // label and value control is a new instance assigned to a class member, so after the
            // call each member refers to the control created last. All rows are laid out against
            // five columns: label, value, a narrow spacer, label, value.
            TableRow tr = null;
            TableCell tc = null;
            // *********** first row *********

            // create row
            tr = new TableRow();
            // The first row is not gated by any flag and always holds exactly five cells, so it
            // sets the column widths the later rows follow.
            tc = new TableCell();

            tc.Wrap = false;
            lblAssetName = new Label();
            lblAssetName.Text = "Asset Name:";

            // Name 

            // add to first cell
            tc.Wrap = false;
            // Label cells take 20% and value cells 30%, so two pairs fill 100%, leaving the
            // one-pixel spacer cell between them.
            tc.Width = Unit.Percentage(20);
            tc.Controls.Add(lblAssetName);

            // add first cell
            tr.Cells.Add(tc);

            // 2nd cell
            tc = new TableCell();
            tc.Wrap = false;
            tc.Width = Unit.Percentage(30);
            txtAssetName = new Literal();
            // Asset values are HTML-encoded because a Literal writes its text unchanged, so
            // characters such as < in a name show as text instead of being read as markup.
            txtAssetName.Text = HttpUtility.HtmlEncode(asset.Name);
            tc.Controls.Add(txtAssetName);

            // add 2nd cell
            tr.Cells.Add(tc);

            //spacer cell
            tc = new TableCell();
            // The int converts to a pixel Unit, so this spacer is one pixel wide; the non-breaking
            // space stops the empty cell from collapsing.
            tc.Width = 1;
            tc.Text = "&nbsp;";
            tr.Cells.Add(tc);

            // create 3rd cell
            tc = new TableCell();
            tc.Wrap = false;
            tc.Width = Unit.Percentage(20);
            lblAssetType = new Label();
            lblAssetType.Text = "Asset Type:";
            

            // Type 
            tc.Wrap = false;
            tc.Controls.Add(lblAssetType);

            // add cell
            tr.Cells.Add(tc);


            // create new cell for value
            tc = new TableCell();
            tc.Wrap = false;
            tc.Width = Unit.Percentage(30);
            txtAssetType = new Literal();
            txtAssetType.Text = HttpUtility.HtmlEncode(asset.Type.Type);
            tc.Controls.Add(txtAssetType);

            // add cell
            tr.Cells.Add(tc);

            // add the row
            tblAsset.Rows.Add(tr);


            // *********** model and perhaps man *********
            // create the row
            if ((((int)AssetTypeOptionalFields.Model) & ((int)intOptionalFields)) > 0)
            {
                // The model field always begins a new row, so when the flag is set it is the first
                // field in the two-per-row packing.
                tr = new TableRow();

                // create field cell
                tc = new TableCell();
                lblAssetModel = new Label();
                lblAssetModel.Text = "Model:";
                // Model
                tc.Controls.Add(lblAssetModel);
                tc.Wrap = false;
                tc.Width = Unit.Percentage(20);
                tr.Cells.Add(tc);

                // create value cell
                tc = new TableCell();
                tc.Wrap = false;
                tc.Width = Unit.Percentage(30);
                txtAssetModel = new Literal();
                txtAssetModel.Text = HttpUtility.HtmlEncode(asset.Model);
                tc.Controls.Add(txtAssetModel);

                tr.Cells.Add(tc);
            }

            // A field is shown when its enum bit is set in the flags; for example, if only Model
            // and Tag_Number are set, only those two blocks run and Manufacturer, Serial_Number,
            // Location and Purchase_Date are skipped.
            if ((((int)AssetTypeOptionalFields.Manufacturer) & ((int)intOptionalFields)) > 0)
            {
                if (tr == null)
                    tr = new TableRow();
                else
                {
                    // A row holding one label/value pair (two cells) gets the spacer cell first,
                    // so this field's pair becomes cells four and five.
                    if (tr.Cells.Count == 2)
                    {
                        tc = new TableCell();
                        tc.Width = 1;
                        tc.Text = "&nbsp;";
                        tr.Cells.Add(tc);
                    }
                    else if (tr.Cells.Count == 5)
                    {
                        // A row with five cells is full, so it is added to the table and this
                        // field starts a new row. Tracing Model, Manufacturer and Tag_Number:
                        // Model gives 2 cells, Manufacturer brings the row to 5, and Tag_Number
                        // starts the next row.
                        tblAsset.Rows.Add(tr);
                        tr = new TableRow();
                    }
                }

                // create field cell
                tc = new TableCell();
                lblAssetManufacturer = new Label();
                lblAssetManufacturer.Text = "Manufacturer:";
                tc.Controls.Add(lblAssetManufacturer);
                tc.Wrap = false;
                tc.Width = Unit.Percentage(20);
                tr.Cells.Add(tc);

                // create value cell
                tc = new TableCell();
                tc.Wrap = false;
                tc.Width = Unit.Percentage(30);
                txtAssetManufacturer = new Literal();
                txtAssetManufacturer.Text = HttpUtility.HtmlEncode(asset.Manufacturer);
                tc.Controls.Add(txtAssetManufacturer);

                tr.Cells.Add(tc);
            }

            // *********** Tag Num Info *********
            if ((((int)AssetTypeOptionalFields.Tag_Number) & ((int)intOptionalFields)) > 0)
            {
                // The same packing rule as for the manufacturer is repeated for each later field,
                // so the order of these blocks sets which fields share a row.
                if (tr == null)
                    tr = new TableRow();
                else
                {
                    if (tr.Cells.Count == 2)
                    {
                        tc = new TableCell();
                        tc.Width = 1;
                        tc.Text = "&nbsp;";
                        tr.Cells.Add(tc);
                    }
                    else if (tr.Cells.Count == 5)
                    {
                        tblAsset.Rows.Add(tr);
                        tr = new TableRow();
                    }
                }

                tc = new TableCell();
                lblAssetTagNum = new Label();
                lblAssetTagNum.Text = "Tag Number:";
                tc.Controls.Add(lblAssetTagNum);
                tc.Wrap = false;
                tc.Width = Unit.Percentage(20);
                tr.Cells.Add(tc);

                tc = new TableCell();
                tc.Wrap = false;
                tc.Width = Unit.Percentage(30);
                txtAssetTagNum = new Literal();
                txtAssetTagNum.Text = HttpUtility.HtmlEncode(asset.TagNumber);
                tc.Controls.Add(txtAssetTagNum);

                tr.Cells.Add(tc);
            }

            // *********** Serial Num Info *********
            if ((((int)AssetTypeOptionalFields.Serial_Number) & ((int)intOptionalFields)) > 0)
            {
                // The serial number takes the next free half-row under the same two-or-five cell
                // rule.
                if (tr == null)
                    tr = new TableRow();
                else
                {
                    if (tr.Cells.Count == 2)
                    {
                        tc = new TableCell();
                        tc.Width = 1;
                        tc.Text = "&nbsp;";
                        tr.Cells.Add(tc);
                    }
                    else if (tr.Cells.Count == 5)
                    {
                        tblAsset.Rows.Add(tr);
                        tr = new TableRow();
                    }
                }

                tc = new TableCell();
                lblAssetSerNum = new Label();
                lblAssetSerNum.Text = "Serial Number:";
                tc.Controls.Add(lblAssetSerNum);
                tc.Wrap = false;
                tc.Width = Unit.Percentage(20);
                tr.Cells.Add(tc);

                tc = new TableCell();
                tc.Wrap = false;
                tc.Width = Unit.Percentage(30);
                txtAssetSerNum = new Literal();
                txtAssetSerNum.Text = HttpUtility.HtmlEncode(asset.SerialNumber);
                tc.Controls.Add(txtAssetSerNum);

                tr.Cells.Add(tc);
            }

            // *********** Location Info *********
            if ((((int)AssetTypeOptionalFields.Location) & ((int)intOptionalFields)) > 0)
            {
                // The location takes the next free half-row under the same rule.
                if (tr == null)
                    tr = new TableRow();
                else
                {
                    if (tr.Cells.Count == 2)
                    {
                        tc = new TableCell();
                        tc.Width = 1;
                        tc.Text = "&nbsp;";
                        tr.Cells.Add(tc);
                    }
                    else if (tr.Cells.Count == 5)
                    {
                        tblAsset.Rows.Add(tr);
                        tr = new TableRow();
                    }
                }

                tc = new TableCell();
                lblAssetLocation = new Label();
                lblAssetLocation.Text = "Location:";
                tc.Controls.Add(lblAssetLocation);
                tc.Wrap = false;
                tc.Width = Unit.Percentage(20);
                tr.Cells.Add(tc);

                tc = new TableCell();
                tc.Wrap = false;
                tc.Width = Unit.Percentage(30);
                txtAssetLocation = new Literal();
                txtAssetLocation.Text = HttpUtility.HtmlEncode(asset.Location);
                tc.Controls.Add(txtAssetLocation);

                tr.Cells.Add(tc);
            }

            // *********** purchase date Info *********
            if ((((int)AssetTypeOptionalFields.Purchase_Date) & ((int)intOptionalFields)) > 0)
            {
                // The purchase date takes the next free half-row under the same rule; its value is
                // a formatted date, not encoded text.
                if (tr == null)
                    tr = new TableRow();
                else
                {
                    if (tr.Cells.Count == 2)
                    {
                        tc = new TableCell();
                        tc.Width = 1;
                        tc.Text = "&nbsp;";
                        tr.Cells.Add(tc);
                    }
                    else if (tr.Cells.Count == 5)
                    {
                        tblAsset.Rows.Add(tr);
                        tr = new TableRow();
                    }
                }

                tc = new TableCell();
                lblAssetPurchaseDate = new Label();
                lblAssetPurchaseDate.Text = "Purchase Date:";
                tc.Controls.Add(lblAssetPurchaseDate);
                tc.Wrap = false;
                tc.Width = Unit.Percentage(20);
                tr.Cells.Add(tc);

                tc = new TableCell();
                tc.Wrap = false;
                tc.Width = Unit.Percentage(30);
                txtAssetPurchaseDate = new Literal();
                // DateTime.MinValue is treated as no date set, and a non-breaking space is written
                // so the empty cell keeps its height; otherwise the short date follows the current
                // culture's format.
                if (asset.PurchaseDate != DateTime.MinValue)
                    txtAssetPurchaseDate.Text = asset.PurchaseDate.ToShortDateString();
                else
                    txtAssetPurchaseDate.Text = "&nbsp;";


                tc.Controls.Add(txtAssetPurchaseDate);

                tr.Cells.Add(tc);
            }

            // *********** Maintenance Info **********
            if (trackMaint)
            {
                // The maintenance date depends on the trackMaint argument, not on the
                // optional-field flags, but it takes part in the same packing.
                if (tr == null)
                    tr = new TableRow();
                else
                {
                    if (tr.Cells.Count == 2)
                    {
                        tc = new TableCell();
                        tc.Width = 1;
                        tc.Text = "&nbsp;";
                        tr.Cells.Add(tc);
                    }
                    else if (tr.Cells.Count == 5)
                    {
                        tblAsset.Rows.Add(tr);
                        tr = new TableRow();
                    }
                }

                tc = new TableCell();
                lblAssetMED = new Label();
                // Label text is not encoded, so the &nbsp; entities render as spaces. They keep
                // the label on one line.
                lblAssetMED.Text = "Maintenance&nbsp;Expiration&nbsp;Date:";
                tc.Controls.Add(lblAssetMED);
                tc.Wrap = false;
                tc.Width = Unit.Percentage(20);
                tr.Cells.Add(tc);

                tc = new TableCell();
                tc.Wrap = false;
                tc.Width = Unit.Percentage(30);
                txtAssetMED = new Literal();
                // Same rule as the purchase date: MinValue shows a blank cell instead of a date.
                if (asset.MaintenanceEndDate != DateTime.MinValue)
                    txtAssetMED.Text = asset.MaintenanceEndDate.ToShortDateString();
                else
                    txtAssetMED.Text = "&nbsp;";

                tc.Controls.Add(txtAssetMED);

                tr.Cells.Add(tc);
            }

            // *********** Warranty Info **********
            if (trackWarranty)
            {
                // The warranty date is the last field packed into the shared rows, so its pair may
                // end up alone on a row.
                if (tr == null)
                    tr = new TableRow();
                else
                {
                    if (tr.Cells.Count == 2)
                    {
                        tc = new TableCell();
                        tc.Width = 1;
                        tc.Text = "&nbsp;";
                        tr.Cells.Add(tc);
                    }
                    else if (tr.Cells.Count == 5)
                    {
                        tblAsset.Rows.Add(tr);
                        tr = new TableRow();
                    }
                }

                tc = new TableCell();
                lblAssetWED = new Label();
                lblAssetWED.Text = "Warranty&nbsp;Expiration&nbsp;Date:";
                tc.Controls.Add(lblAssetWED);
                tc.Wrap = false;
                tc.Width = Unit.Percentage(20);
                tr.Cells.Add(tc);

                tc = new TableCell();
                tc.Wrap = false;
                tc.Width = Unit.Percentage(30);
                txtAssetWED = new Literal();
                // Same MinValue rule as the other dates.
                if (asset.WarrantyEndDate != DateTime.MinValue)
                    txtAssetWED.Text = asset.WarrantyEndDate.ToShortDateString();
                else
                    txtAssetWED.Text = "&nbsp;";

                tc.Controls.Add(txtAssetWED);

                tr.Cells.Add(tc);
            }

            if (tr != null)
            {
                // A row left with a single pair gets a cell spanning three columns so it still
                // covers five columns; for example, Model, Manufacturer and Tag_Number end with
                // Tag_Number's 2 cells plus this filler.
                if (tr.Cells.Count == 2)
                {
                    tc = new TableCell();
                    tc.ColumnSpan = 3;
                    tc.Text = "&nbsp;";
                    tr.Cells.Add(tc);
                }
                // The last row is added here because the packing above adds a row only once the
                // next field finds it full.
                tblAsset.Rows.Add(tr);
            }

            // ********* item stuff ************
            if (asset.IsInventoryType)
            {
                // The used count is fetched for this work item and stored on the asset before the
                // rows below are built, and the used-count row reads it back from the asset.
                asset.WorkItemItemCount = AssetService.GetAssetItemCountForWorkItem(workItem, asset);

                tr = new TableRow();

                tc = new TableCell();
                lblAssetItemCostPrice = new Label();
                lblAssetItemCostPrice.Text = "Total&nbsp;Cost&nbsp;Price:";
                tc.Controls.Add(lblAssetItemCostPrice);
                tc.Wrap = false;
                tc.Width = Unit.Percentage(20);
                tr.Cells.Add(tc);

                tc = new TableCell();
                tc.Wrap = false;
                tc.Width = Unit.Percentage(30);
                txtAssetItemCostPrice = new Literal();
                // The {0:C} format writes the total in the current culture's currency style, with
                // its symbol and decimal places.
                txtAssetItemCostPrice.Text = String.Format("{0:C}", asset.TotalCostPrice);
                tc.Controls.Add(txtAssetItemCostPrice);
                tr.Cells.Add(tc);

                // The spacer keeps the price row in the five-column layout so the list price lines
                // up under the right-hand labels.
                tc = new TableCell();
                tc.Width = 1;
                tc.Text = "&nbsp;";
                tr.Cells.Add(tc);

                tc = new TableCell();
                lblAssetItemListPrice = new Label();
                lblAssetItemListPrice.Text = "Total&nbsp;List&nbsp;Price:";
                tc.Controls.Add(lblAssetItemListPrice);
                tc.Wrap = false;
                tc.Width = Unit.Percentage(20);
                tr.Cells.Add(tc);

                tc = new TableCell();
                tc.Wrap = false;
                tc.Width = Unit.Percentage(30);
                txtAssetItemListPrice = new Literal();
                txtAssetItemListPrice.Text = String.Format("{0:C}", asset.TotalListPrice);
                tc.Controls.Add(txtAssetItemListPrice);
                tr.Cells.Add(tc);

                // The price row is complete with five cells, so it is added without the packing
                // checks.
                tblAsset.Rows.Add(tr);

                // ********* used count ************
                tr = new TableRow();

                tc = new TableCell();
                lblAssetWorkItemItemCount = new Label();
                lblAssetWorkItemItemCount.Text = "Used&nbsp;Count:";
                tc.Controls.Add(lblAssetWorkItemItemCount);
                tc.Wrap = false;
                tc.Width = Unit.Percentage(20);
                tr.Cells.Add(tc);

                tc = new TableCell();
                tc.Wrap = false;
                tc.Width = Unit.Percentage(30);
                txtAssetWorkItemItemCount = new Literal();
                // The count is shown with two decimals followed by the encoded unit label; for
                // example, 3 with a unit label of kg gives "3.00 kg".
                txtAssetWorkItemItemCount.Text = String.Format("{0:0.00} {1}", asset.WorkItemItemCount, HttpUtility.HtmlEncode(asset.UnitLabel));
                tc.Controls.Add(txtAssetWorkItemItemCount);
                tr.Cells.Add(tc);

                // This row has only two cells and gets no filler, unlike the packed field rows.
                tblAsset.Rows.Add(tr);
            }

            // ********** owners ************
            LoadOwners(asset.Owners);
            // After the owners, a blank row spanning all five columns separates the asset block
            // from whatever follows in the table.
            tr = new TableRow();
            tc = new TableCell();
            tc.ColumnSpan = 5;
            tc.Text = "&nbsp;";
            tr.Cells.Add(tc);
            tblAsset.Rows.Add(tr);
        }

        /// <summary>
        /// Loads the owners into the table
        /// </summary>
        /// <param name="owners"></param>
        private void LoadOwners(CustomerCollection owners)
        {
            // Adds the owner rows when the Owner bit is set in m_AssetOptionalFields; the flags
            // passed to InitOptionalFields are not consulted here. The first row holds the
            // "Owners:" label and the first owner's name. Each later owner gets its own row,
            // starting with a blank cell so the names line up under one another.
            TableRow tr = null;
            TableCell tc = null;

            // create owner row
            if ((((int)AssetTypeOptionalFields.Owner) & m_AssetOptionalFields) > 0)
            {
                tr = new TableRow();
                tc = new TableCell();

                lblAssetOwner = new Label();
                lblAssetOwner.Text = "Owners:";

                // add label to row
                tc.Controls.Add(lblAssetOwner);
                tc.Wrap = false;
                tr.Cells.Add(tc);


                // add owner names
                string strName = String.Empty;


                // Only DisplayName is read from each customer, and it is encoded before display.
                foreach (Customer customer in owners)
                {
                    strName = customer.DisplayName;

                    // Once the label row already holds a name, that row is added to the table and
                    // a new one is started with a blank first cell. With owners A and B the rows
                    // are [Owners:, A] and [blank, B].
                    if (tr.Cells.Count >= 2)
                    {
                        tblAsset.Rows.Add(tr);
                        tr = new TableRow();

                        tc = new TableCell();
                        tc.Text = "&nbsp;";
                        tr.Cells.Add(tc);
                    }

                    tc = new TableCell();

                    tc.Wrap = false;
                    // A span of four plus the label or blank cell fills the five columns used by
                    // the rows above.
                    tc.ColumnSpan = 4;
                    txtAssetOwner = new Literal();
                    txtAssetOwner.Text = HttpUtility.HtmlEncode(strName);
                    tc.Controls.Add(txtAssetOwner);
                    tr.Cells.Add(tc);
                }

                // With no owners the loop never runs, and the label row gets a blank four-column
                // cell so it still spans the full width.
                if (tr.Cells.Count == 1)
                {
                    tc = new TableCell();
                    tc.ColumnSpan = 4;
                    tc.Text = "&nbsp;";
                    tr.Cells.Add(tc);
                }

                // The row built last, whether it is the label row or the last owner's row, is
                // added here; earlier rows were added inside the loop.
                tblAsset.Rows.Add(tr);
            }
        }
    }
}
