/*
 * Adds a checkbox column to a FenvoliaGridView for picking rows by a key value. Each data cell
 * holds a checkbox and a hidden field bound to the row's key, and the header holds an auto-posting
 * checkbox that toggles every enabled row. Selection lives in three view-state lists:
 * PreSelectedValues (checked and locked), DisabledSelectionValues (unchecked and locked) and
 * SelectedValues (the user's choices). Initialize hooks Page.PreLoad, which reads the posted
 * checkboxes into SelectedValues, and the grid's PreRender, which sets every checkbox from the
 * lists, so changes made by postback events or code in between show in the output.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Fenvolia.Web.UI.WebControls
{
    [ToolboxData("<{0}:FenvoliaRowSelectorField runat=server></{0}:FenvoliaRowSelectorField>")]
    public class FenvoliaRowSelectorField : DataControlField
    {
        #region Class Constants

        /// <summary>
        /// A DataField equal to this makes GetValue use the whole data item as the row's key
        /// instead of one of its properties.
        /// </summary>
        public static readonly string ThisExpression = "!";
        /// <summary>
        /// Fixed IDs let each row's FindControl locate its checkbox and hidden field; the
        /// GridViewRow naming container keeps them unique in the page.
        /// </summary>
        private const string CheckBoxId = "uxCheckBox_FenvoliaRowSelector";
        private const string HiddenFieldId = "uxHiddenField_FenvoliaRowSelector";

        #endregion

        #region Class Data Members

        // Property descriptor cached for the bound data field.
        private PropertyDescriptor _boundFieldDesc = null;

        #endregion

        #region Standard Control Constructors
        public FenvoliaRowSelectorField() { }

        /// <summary>
        /// FenvoliaGridView's OnInit uses this to insert the field at column 0 with its
        /// RowSelectorDataKeyName.
        /// </summary>
        public FenvoliaRowSelectorField(string dataField)
        {
            DataField = dataField;
        }

        #endregion

        #region Public Properties

        private string _dataField;
        /// <summary>
        /// Name of the data item property whose value becomes a row's key. The getter caches the
        /// view-state value and falls back to an empty string; the setter stores the value and
        /// raises OnFieldChanged only when it differs from the one in view state.
        /// </summary>
        public string DataField
        {
            get
            {
                if (_dataField == null)
                {
                    object o = ViewState["DataField"];
                    if (o != null)
                    {
                        _dataField = (string)o;
                    }
                    else
                    {
                        _dataField = string.Empty;
                    }
                }
                return _dataField;
            }
            set
            {
                if (!Object.Equals(value, ViewState["DataField"]))
                {
                    ViewState["DataField"] = value;
                    _dataField = value;
                    OnFieldChanged();
                }
            }
        }

        /// <summary>
        /// Values whose checkboxes render checked and disabled. Like the other two lists, the
        /// getter creates an empty list in view state on first read, so callers can add to it
        /// directly.
        /// </summary>
        public List<string> PreSelectedValues
        {
            get
            {
                if (ViewState["PreSelectedValues"] == null)
                {
                    ViewState["PreSelectedValues"] = new List<string>();
                }

                return ViewState["PreSelectedValues"] as List<string>;
            }
            private set
            {
                ViewState["PreSelectedValues"] = value;
                base.OnFieldChanged();
            }
        }

        /// <summary>
        /// Values whose checkboxes render unchecked and disabled, unless the value is also
        /// pre-selected or selected.
        /// </summary>
        public List<string> DisabledSelectionValues
        {
            get
            {
                if (ViewState["DisabledSelectionValues"] == null)
                {
                    ViewState["DisabledSelectionValues"] = new List<string>();
                }

                return ViewState["DisabledSelectionValues"] as List<string>;
            }
            private set
            {
                ViewState["DisabledSelectionValues"] = value;
                base.OnFieldChanged();
            }
        }

        /// <summary>
        /// Values the user has checked; PreLoad, the header toggle and ClearSelectedRows change it,
        /// and PreRender reads it.
        /// </summary>
        public List<string> SelectedValues
        {
            get
            {
                if (ViewState["SelectedValues"] == null)
                {
                    ViewState["SelectedValues"] = new List<string>();
                }

                return ViewState["SelectedValues"] as List<string>;
            }
            private set
            {
                ViewState["SelectedValues"] = value;
                base.OnFieldChanged();
            }
        }

        #endregion

        /// <summary>
        /// Carries DataField and the three lists over to the clone that CreateField returns, then
        /// lets the base copy its own properties.
        /// </summary>
        protected override void CopyProperties(DataControlField newField)
        {
            (newField as FenvoliaRowSelectorField).DataField = DataField;
            (newField as FenvoliaRowSelectorField).PreSelectedValues = PreSelectedValues;
            (newField as FenvoliaRowSelectorField).SelectedValues = SelectedValues;
            (newField as FenvoliaRowSelectorField).DisabledSelectionValues = DisabledSelectionValues;
            base.CopyProperties(newField);
        }

        protected override DataControlField CreateField()
        {
            return new FenvoliaRowSelectorField();
        }

        /// <summary>
        /// Hooks the two handlers that keep the checkboxes and lists in step, and drops the cached
        /// descriptor so the next bind looks the property up afresh.
        /// </summary>
        public override bool Initialize(bool enableSorting, Control control)
        {
            base.Initialize(enableSorting, control);
            control.Page.PreLoad += new EventHandler(Page_PreLoad);
            control.PreRender += new EventHandler(Control_PreRender);

            // Reset bound field descriptor.
            _boundFieldDesc = null;
            return false;
        }

        #region event handlers

        /// <summary>
        /// On postback, before Load, merges the posted checkboxes into SelectedValues. Disabled
        /// checkboxes are skipped, since a browser posts nothing for them and they would read as
        /// unchecked. A checked value is added only when it is in none of the three lists, so
        /// pre-selected and disabled values never enter SelectedValues; an unchecked one is
        /// removed. The owning control must be a FenvoliaGridView.
        /// </summary>
        private void Page_PreLoad(object sender, EventArgs e)
        {
            if (Control.Page.IsPostBack)
            {
                FenvoliaGridView grid = Control as FenvoliaGridView;
                foreach (GridViewRow row in grid.Rows)
                {
                    CheckBox checkBox = row.FindControl(FenvoliaRowSelectorField.CheckBoxId) as CheckBox;
                    HiddenField hiddenField = row.FindControl(FenvoliaRowSelectorField.HiddenFieldId) as HiddenField;
                    if (hiddenField != null && checkBox != null && checkBox.Enabled)
                    {
                        if (checkBox.Checked)
                        {
                            if (!this.SelectedValues.Contains(hiddenField.Value)
                                && !this.PreSelectedValues.Contains(hiddenField.Value)
                                && !this.DisabledSelectionValues.Contains(hiddenField.Value))
                                this.SelectedValues.Add(hiddenField.Value);
                        }
                        else if (this.SelectedValues.Contains(hiddenField.Value))
                            this.SelectedValues.Remove(hiddenField.Value);

                    }
                }
            }
        }

        /// <summary>
        /// Sets every row's checkbox from the lists in order of precedence: pre-selected wins over
        /// selected, which wins over disabled. For example, a value in both SelectedValues and
        /// DisabledSelectionValues renders checked and enabled, and a value in no list renders
        /// unchecked and enabled.
        /// </summary>
        private void Control_PreRender(object sender, EventArgs e)
        {
            FenvoliaGridView grid = Control as FenvoliaGridView;
            foreach (GridViewRow row in grid.Rows)
            {
                CheckBox checkBox = row.FindControl(FenvoliaRowSelectorField.CheckBoxId) as CheckBox;
                HiddenField hiddenField = row.FindControl(FenvoliaRowSelectorField.HiddenFieldId) as HiddenField;
                if (checkBox != null && hiddenField != null)
                {
                    if (this.PreSelectedValues.Contains(hiddenField.Value))
                    {
                        checkBox.Checked = true;
                        checkBox.Enabled = false;
                    }
                    else if (this.SelectedValues.Contains(hiddenField.Value))
                    {
                        checkBox.Enabled = true;
                        checkBox.Checked = true;
                    }
                    else if (this.DisabledSelectionValues.Contains(hiddenField.Value))
                    {
                        checkBox.Enabled = false;
                        checkBox.Checked = false;
                    }
                    else
                    {
                        checkBox.Checked = false;
                        checkBox.Enabled = true;
                    }
                }
            }
        }

        public override void InitializeCell(DataControlFieldCell cell, DataControlCellType cellType, DataControlRowState state, int rowIndex)
        {
            base.InitializeCell(cell, cellType, state, rowIndex);

            CheckBox checkBoxInput = new CheckBox();

            if (ShowHeader && cellType == DataControlCellType.Header)
            {
                checkBoxInput.InputAttributes.Add("alt", "Toggle selected items");
                cell.Width = new Unit("1px");
                cell.Controls.Add(checkBoxInput);
                // The header toggle posts back at once and skips validation, so it works even
                // while other inputs on the page are invalid.
                checkBoxInput.CausesValidation = false;
                checkBoxInput.AutoPostBack = true;
                checkBoxInput.CssClass = "sysCheckBox";
                checkBoxInput.CheckedChanged += new EventHandler(Header_CheckedChanged);
            }
            else if (cellType == DataControlCellType.DataCell)
            {
                checkBoxInput.InputAttributes.Add("alt", "Toggle selected item");
                cell.Controls.Add(checkBoxInput);
                checkBoxInput.ID = CheckBoxId;
                checkBoxInput.CssClass = "sysCheckBox";

                HiddenField hiddenField = new HiddenField();
                hiddenField.ID = HiddenFieldId;
                cell.Controls.Add(hiddenField);
                // A hidden column never binds the key into the hidden field.
                if (Visible)
                    hiddenField.DataBinding += new EventHandler(OnDataBindHiddenField);
            }
        }

        /// <summary>
        /// Reaches the row and then the grid through the naming containers, and writes the key as
        /// text only while the grid's AutoGenerateRowSelector is on; a null key leaves the value
        /// untouched.
        /// </summary>
        private void OnDataBindHiddenField (object sender, EventArgs e)
        {
            HiddenField hiddenField = (HiddenField) sender;
            GridViewRow row = (GridViewRow)hiddenField.NamingContainer;
            FenvoliaGridView grid = (FenvoliaGridView)row.NamingContainer;
            if (grid.AutoGenerateRowSelector)
            {
                object val = GetValue(row);
                if (val != null)
                {
                    hiddenField.Value = val.ToString();
                }
            }
        }

        /// <summary>
        /// Returns the row's key: the DataField property of the row's data item, or the item itself
        /// when DataField is the ThisExpression marker. A missing container always throws
        /// HttpException; outside design mode a missing data item or property does too. The
        /// descriptor is cached and looked up again whenever the item's type changes, so a list
        /// that mixes types still resolves. For example, DataField "Id" on an item whose Id is 42
        /// returns 42.
        /// </summary>
        protected virtual object GetValue(Control controlContainer)
        {
            object dataItem = null;
            string dataField = DataField;

            if (controlContainer == null)
            {
                throw new HttpException("NoContainer");
            }

            dataItem = DataBinder.GetDataItem(controlContainer);
            if (dataItem == null && !DesignMode)
            {
                throw new HttpException("DataItem_Not_Found");
            }

            if (_boundFieldDesc == null || _boundFieldDesc.ComponentType != dataItem.GetType())
            {
                if (!dataField.Equals(FenvoliaRowSelectorField.ThisExpression))
                {
                    _boundFieldDesc = TypeDescriptor.GetProperties(dataItem).Find(dataField, true);
                    if (_boundFieldDesc == null && !DesignMode)
                    {
                        throw new HttpException(string.Format("Field_Not_Found {0}", dataField));
                    }
                }
            }

            if ((_boundFieldDesc != null) && (dataItem != null))
            {
                return _boundFieldDesc.GetValue(dataItem);
            }

            return dataItem;
        }

        /// <summary>
        /// Handles the header checkbox's postback, which runs after PreLoad has already merged the
        /// posted rows. The header row is the checkbox's naming container and the grid is the
        /// row's. Every enabled row is set to the header's state, and SelectedValues follows by the
        /// same rules as PreLoad, so PreRender then shows the new state.
        /// </summary>
        private void Header_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox HeaderCheckBox = (CheckBox)sender;
            GridView sourceGrid = HeaderCheckBox.NamingContainer.NamingContainer as GridView;
            foreach (GridViewRow row in sourceGrid.Rows)
            {
                CheckBox checkBox = row.FindControl(FenvoliaRowSelectorField.CheckBoxId) as CheckBox;
                HiddenField hiddenField = row.FindControl(FenvoliaRowSelectorField.HiddenFieldId) as HiddenField;
                if (checkBox != null && hiddenField != null && checkBox.Enabled)
                {
                    checkBox.Checked = HeaderCheckBox.Checked;
                    if (checkBox.Checked)
                    {
                        if (!this.SelectedValues.Contains(hiddenField.Value)
                            && !this.PreSelectedValues.Contains(hiddenField.Value)
                            && !this.DisabledSelectionValues.Contains(hiddenField.Value))
                            this.SelectedValues.Add(hiddenField.Value);
                    }
                    else if (this.SelectedValues.Contains(hiddenField.Value))
                        this.SelectedValues.Remove(hiddenField.Value);
                }
            }
        }

        #endregion

        #region Public Helper Methods

        /// <summary>
        /// Unchecks and enables every row's checkbox and empties SelectedValues. If this runs
        /// before the grid's PreRender, that handler re-applies PreSelectedValues and
        /// DisabledSelectionValues, so those rows still render locked.
        /// </summary>
        public void ClearSelectedRows(FenvoliaGridView grid)
        {
            foreach (GridViewRow row in grid.Rows)
            {
                CheckBox checkBox = row.FindControl(FenvoliaRowSelectorField.CheckBoxId) as CheckBox;
                if (checkBox != null)
                {
                    checkBox.Checked = false;
                    checkBox.Enabled = true;
                }
            }
            this.SelectedValues.Clear();
            OnFieldChanged();
        }

        #endregion
    }
}
