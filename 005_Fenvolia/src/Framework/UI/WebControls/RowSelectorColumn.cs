using System;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Fenvolia.Web.UI.WebControls
{
    /// <summary>
    /// A DataGrid column of check boxes that lets the user pick rows, the DataGrid sibling of
    /// <see cref="FenvoliaRowSelectorField"/>. Each data cell holds a check box and a hidden field
    /// with the row's identifier: the value of <see cref="IdentifierField"/> in the row's data item,
    /// or the row's item index when no field is named. With <see cref="AllowSelectAll"/> the header
    /// holds a check box that checks or clears every row of the column in the browser.
    /// The check boxes and hidden fields are posted back, so <see cref="SelectedIdentifiers"/> reads
    /// the user's choice on the postback without binding the grid again.
    /// </summary>
    public class RowSelectorColumn : DataGridColumn
    {
        #region Constants

        /// <summary>ID prefixes, followed by the column's index: unique per row because each DataGridItem
        /// is a naming container, and per column for a grid with two selector columns.</summary>
        private const string CheckBoxId = "uxCheckBox_RowSelector";
        private const string HiddenFieldId = "uxHiddenField_RowSelector";

        private const string IdentifierFieldKey = "IdentifierField";
        private const string AllowSelectAllKey = "AllowSelectAll";

        #endregion

        #region Properties

        /// <summary>
        /// The property (or data column) of the data item whose value identifies a row. Empty means
        /// the row's item index identifies it.
        /// </summary>
        public string IdentifierField
        {
            get { return (string)ViewState[IdentifierFieldKey] ?? string.Empty; }
            set
            {
                ViewState[IdentifierFieldKey] = value;
                OnColumnChanged();
            }
        }

        /// <summary>
        /// Whether the header shows a check box that checks or clears all rows. Off by default.
        /// </summary>
        public bool AllowSelectAll
        {
            get
            {
                object value = ViewState[AllowSelectAllKey];
                return value != null && (bool)value;
            }
            set
            {
                ViewState[AllowSelectAllKey] = value;
                OnColumnChanged();
            }
        }

        /// <summary>
        /// The identifiers of the rows checked, in row order: the bound identifier values, or the
        /// item indexes as text when <see cref="IdentifierField"/> is empty. Empty when the column
        /// is not in a grid or no row is checked.
        /// </summary>
        public string[] SelectedIdentifiers
        {
            get
            {
                List<string> identifiers = new List<string>();
                DataGrid grid = Owner;
                if (grid == null)
                {
                    return identifiers.ToArray();
                }

                int columnIndex = grid.Columns.IndexOf(this);
                if (columnIndex < 0)
                {
                    return identifiers.ToArray();
                }

                foreach (DataGridItem item in grid.Items)
                {
                    if (columnIndex >= item.Cells.Count)
                    {
                        continue;
                    }

                    TableCell cell = item.Cells[columnIndex];
                    CheckBox checkBox = cell.FindControl(CheckBoxId + columnIndex) as CheckBox;
                    // A grid bound again on the postback holds new check boxes: the posted form
                    // still carries the user's choice under the same name.
                    if (checkBox == null || !(checkBox.Checked || (grid.Page != null && grid.Page.IsPostBack
                        && grid.Page.Request.Form[checkBox.UniqueID] != null)))
                    {
                        continue;
                    }

                    HiddenField hiddenField = cell.FindControl(HiddenFieldId + columnIndex) as HiddenField;
                    identifiers.Add(hiddenField != null && hiddenField.Value.Length > 0
                        ? hiddenField.Value
                        : item.ItemIndex.ToString());
                }

                return identifiers.ToArray();
            }
        }

        #endregion

        #region Finding the column

        /// <summary>
        /// The first row selector column of the grid, or null when it has none.
        /// </summary>
        public static RowSelectorColumn FindColumn(DataGrid grid)
        {
            return FindColumn(grid, 0);
        }

        /// <summary>
        /// The first row selector column of the grid at or after the column index given, or null
        /// when there is none. A grid with two selector columns reaches the second this way.
        /// </summary>
        public static RowSelectorColumn FindColumn(DataGrid grid, int startIndex)
        {
            if (grid == null)
            {
                throw new ArgumentNullException("grid");
            }

            for (int i = Math.Max(0, startIndex); i < grid.Columns.Count; i++)
            {
                RowSelectorColumn column = grid.Columns[i] as RowSelectorColumn;
                if (column != null)
                {
                    return column;
                }
            }

            return null;
        }

        #endregion

        #region Cells

        public override void InitializeCell(TableCell cell, int columnIndex, ListItemType itemType)
        {
            base.InitializeCell(cell, columnIndex, itemType);

            switch (itemType)
            {
                case ListItemType.Header:
                    if (AllowSelectAll)
                    {
                        // Clearing the text keeps the header to the check box alone.
                        cell.Text = string.Empty;
                        CheckBox selectAll = new CheckBox();
                        selectAll.CssClass = "sysCheckBox";
                        selectAll.InputAttributes.Add("alt", "Toggle selected items");
                        // Checks or clears the enabled row check boxes of this column in the
                        // grid's table; the row boxes' client IDs end with their fixed ID.
                        selectAll.InputAttributes.Add("onclick", string.Format(
                            "var t = this; while (t && t.tagName != 'TABLE') {{ t = t.parentNode; }} if (t) {{ var boxes = t.getElementsByTagName('input'); for (var i = 0; i < boxes.length; i++) {{ var b = boxes[i]; if (b.type == 'checkbox' && !b.disabled && b.id.indexOf('{0}', b.id.length - {1}) >= 0) {{ b.checked = this.checked; }} }} }}",
                            CheckBoxId + columnIndex, (CheckBoxId + columnIndex).Length));
                        cell.Controls.Add(selectAll);
                    }
                    break;

                case ListItemType.Item:
                case ListItemType.AlternatingItem:
                case ListItemType.SelectedItem:
                case ListItemType.EditItem:
                    CheckBox checkBox = new CheckBox();
                    checkBox.ID = CheckBoxId + columnIndex;
                    checkBox.CssClass = "sysCheckBox";
                    checkBox.InputAttributes.Add("alt", "Toggle selected item");
                    cell.Controls.Add(checkBox);

                    HiddenField hiddenField = new HiddenField();
                    hiddenField.ID = HiddenFieldId + columnIndex;
                    hiddenField.DataBinding += new EventHandler(HiddenField_DataBinding);
                    cell.Controls.Add(hiddenField);
                    break;
            }
        }

        /// <summary>
        /// Writes the row's identifier into its hidden field when the grid binds. A null value
        /// leaves the field empty, and the row then answers with its item index.
        /// </summary>
        private void HiddenField_DataBinding(object sender, EventArgs e)
        {
            HiddenField hiddenField = (HiddenField)sender;
            DataGridItem item = hiddenField.NamingContainer as DataGridItem;
            if (item == null)
            {
                return;
            }

            if (IdentifierField.Length == 0)
            {
                hiddenField.Value = item.ItemIndex.ToString();
                return;
            }

            object value = DataBinder.Eval(item.DataItem, IdentifierField);
            hiddenField.Value = value == null || value == DBNull.Value ? string.Empty : value.ToString();
        }

        #endregion
    }
}
