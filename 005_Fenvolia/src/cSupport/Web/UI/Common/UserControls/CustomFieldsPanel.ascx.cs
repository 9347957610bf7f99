/*
 * Renders a list of custom fields as a table of input controls, reads the posted values back into
 * the field objects, validates them, and raises events that hand the results to the hosting page.
 * Two modes share the same table. ShowCustomFieldsPanel edits one list and finishes with
 * Submitted. ShowMultipleCustomFieldsPanel steps through several catalog entries, one per Next
 * click, raising ShowNextEntry between them and MultiFinished after the last. All state between
 * requests lives in ViewState, and while ShownPanel is true Page_Load rebuilds the dynamic
 * controls on each postback so the click handlers can find them by their "__cf" IDs.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Web.UI.Common.UserControls
{
    public partial class CustomFieldsPanel : UserControl
    {
        /// <summary>
        /// The list shown in the table. UpdateAndValidateCustomFields edits its CustomField objects
        /// in place, and the list and its items must be serializable for ViewState to keep them
        /// across postbacks.
        /// </summary>
        public List<CustomField> CurrentCustomFields
        {
            get
            {
                List<CustomField> value = new List<CustomField>();

                // When the key is absent, the new empty list is stored before it is returned, so
                // items added to the returned list are kept in ViewState.
                if (ViewState["CurrentCustomFields"] != null)
                {
                    value = (List<CustomField>)ViewState["CurrentCustomFields"];
                }
                else
                {
                    ViewState.Add("CurrentCustomFields", value);
                }

                return value;
            }
            set
            {
                ViewState["CurrentCustomFields"] = value;
            }
        }
        /// <summary>
        /// Entries for the multi-entry flow, each carrying its own custom field list;
        /// uxButton_Next_Click writes the edited list back into the entry at CurrentIndex before
        /// moving on.
        /// </summary>
        public List<ServiceCatalogCustomField> MultipleCustomFields
        {
            get
            {
                List<ServiceCatalogCustomField> value = new List<ServiceCatalogCustomField>();

                if (ViewState["MultipleCustomFields"] != null)
                {
                    value = (List<ServiceCatalogCustomField>)ViewState["MultipleCustomFields"];
                }
                else
                {
                    ViewState.Add("MultipleCustomFields", value);
                }

                return value;
            }
            set
            {
                ViewState["MultipleCustomFields"] = value;
            }
        }
        /// <summary>
        /// Casts the stored integer to the enum; before ShowMultipleCustomFieldsPanel has run this
        /// is -1, the same default the event args use.
        /// </summary>
        public CustomFieldsDialogOpenAction CustomFieldsPanelOpenAction
        {
            get
            {
                return (CustomFieldsDialogOpenAction)CustomFieldsPanelOpenActionInt;
            }
        }
        /// <summary>
        /// Stored as a plain int in ViewState; an unset value reads as -1 and is written back on
        /// first read.
        /// </summary>
        public int CustomFieldsPanelOpenActionInt
        {
            get
            {
                int value = -1;

                if (ViewState["CustomFieldsPanelOpenActionInt"] != null)
                {
                    value = (int)ViewState["CustomFieldsPanelOpenActionInt"];
                }
                else
                {
                    ViewState.Add("CustomFieldsPanelOpenActionInt", value);
                }

                return value;
            }
            set
            {
                ViewState["CustomFieldsPanelOpenActionInt"] = value;
            }
        }
        /// <summary>
        /// True from the moment a Show method loads the table until a successful Submit or the
        /// final Next; Page_Load uses it to decide whether to rebuild the controls.
        /// </summary>
        public bool ShownPanel
        {
            get
            {
                var value = false;

                if (ViewState["ShownPanel"] != null)
                {
                    value = (bool)ViewState["ShownPanel"];
                }
                else
                {
                    ViewState.Add("ShownPanel", value);
                }

                return value;
            }
            set
            {
                ViewState["ShownPanel"] = value;
            }
        }

        /// <summary>
        /// Sets the Enabled state of every generated input and, in ShowCustomFieldsPanel, whether
        /// Submit is visible; it is false by default, so the panel is read-only unless told
        /// otherwise.
        /// </summary>
        public bool EditMode
        {
            get
            {
                var value = false;

                if (ViewState["EditMode"] != null)
                {
                    value = (bool)ViewState["EditMode"];
                }
                else
                {
                    ViewState.Add("EditMode", value);
                }

                return value;
            }
            set
            {
                ViewState["EditMode"] = value;
            }
        }

        /// <summary>
        /// Zero-based position in MultipleCustomFields of the entry now displayed; only the
        /// multi-entry flow changes it.
        /// </summary>
        public int CurrentIndex
        {
            get
            {
                var value = 0;

                if (ViewState["CurrentIndex"] != null)
                {
                    value = (int)ViewState["CurrentIndex"];
                }
                else
                {
                    ViewState.Add("CurrentIndex", value);
                }

                return value;
            }
            set
            {
                ViewState["CurrentIndex"] = value;
            }
        }

        /// <summary>
        /// Raised after a valid Submit, with the edited CurrentCustomFields in the event args.
        /// </summary>
        public event CustomFieldsPanelHandler Submitted;

        protected void OnSubmitted(CustomFieldsPanelEventArgs e)
        {
            if (Submitted != null)
            {
                Submitted(this, e);
            }
        }

        /// <summary>
        /// Raised after Next on the last entry, carrying every entry and the open action passed to
        /// ShowMultipleCustomFieldsPanel.
        /// </summary>
        public event CustomFieldsPanelHandler MultiFinished;

        protected void OnMultiFinished(CustomFieldsPanelEventArgs e)
        {
            if (MultiFinished != null)
            {
                MultiFinished(this, e);
            }
        }

        /// <summary>
        /// Raised before each later entry is loaded, with that entry's EntryIdentifier and
        /// CategoryString.
        /// </summary>
        public event CustomFieldsPanelHandler ShowNextEntry;

        protected void OnShowNextEntry(CustomFieldsPanelEventArgs e)
        {
            if (ShowNextEntry != null)
            {
                ShowNextEntry(this, e);
            }
        }

        /// <summary>
        /// Requires a server-side head element; without runat="server" Page.Header is null and the
        /// control throws during init. The stylesheet link is inserted at the first position of the
        /// head, so stylesheets already there come later in the cascade and can override these
        /// rules.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            if (Page.Header == null)
            {
                throw new Exception("The head tag of the page must have runat=\"server\"");
            }

            // ResolveUrl resolves the relative name against the control's own folder, so the
            // stylesheet has to sit beside the .ascx file.
            var include = new LiteralControl(string.Format("{1}<link href=\"{0}\"  rel=\"stylesheet\" type=\"text/css\"/>",
                this.ResolveUrl("CustomFieldsPanel.ascx.css"), Environment.NewLine));

            Page.Header.Controls.AddAt(0, include);
            base.OnInit(e);
        }

        /// <summary>
        /// ASP.NET does not keep dynamically created controls between requests, so while the panel
        /// is open they are rebuilt here on every postback with the same IDs. Load runs before
        /// button click events, which lets the click handlers find the inputs and read the posted
        /// values.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (ShownPanel)
            {
                List<CustomField> customFields = this.CurrentCustomFields;
                LoadCustomFields(uxTable_CustomFields, customFields, true);
                this.CurrentCustomFields = customFields;
            }
        }

        /// <summary>
        /// Loads one list for viewing or editing. The Next button is hidden because this mode
        /// finishes through Submit.
        /// </summary>
        public void ShowCustomFieldsPanel(List<CustomField> customFields, bool editMode)
        {
            uxLabel_ValidationSummary.Visible = false;
            this.CurrentCustomFields = customFields;
            // Rows are cleared first because LoadCustomFields does nothing when the table already
            // has rows.
            uxTable_CustomFields.Rows.Clear();
            // EditMode has to be set before LoadCustomFields runs, because each generated control
            // takes its Enabled state from it.
            this.EditMode = editMode;
            LoadCustomFields(uxTable_CustomFields, this.CurrentCustomFields, true);
            this.ShownPanel = true;
            uxButton_Submit.Visible = true;
            uxButton_Next.Visible = false;
            // Submit's final visibility follows EditMode, so the read-only view has no Submit
            // button.
            uxButton_Submit.Visible = this.EditMode;
        }

        /// <summary>
        /// When any field fails, the panel stays open with the validation summary shown; only a
        /// valid submit closes it and raises Submitted.
        /// </summary>
        protected void uxButton_Submit_Click(object sender, EventArgs e)
        {
            if (UpdateAndValidateCustomFields())
            {
                this.ShownPanel = false; 
                uxLabel_ValidationSummary.Visible = false;
                OnSubmitted(new CustomFieldsPanelEventArgs(this.CurrentCustomFields));
            }
        }

        /// <summary>
        /// Starts the step-through and shows the first entry; sccfs needs at least one entry
        /// because index 0 is read right away. The button reads "Next" when more entries follow and
        /// "Finish" when there is only one, and the open action is stored so it can be handed back
        /// in MultiFinished.
        /// </summary>
        public void ShowMultipleCustomFieldsPanel(List<ServiceCatalogCustomField> sccfs, CustomFieldsDialogOpenAction customFieldsPanelOpenAction)
        {
            MultipleCustomFields = sccfs;
            ShownPanel = true;
            CurrentIndex = 0;
            
            uxButton_Next.Text = sccfs.Count > 1 ? "Next" : "Finish";
            uxButton_Submit.Visible = false;
            uxButton_Next.Visible = true;
            CustomFieldsPanelOpenActionInt = (int) customFieldsPanelOpenAction;
            uxLabel_ValidationSummary.Visible = false;
            CurrentCustomFields = MultipleCustomFields[CurrentIndex].CustomFields;
            // Clearing the rows makes LoadCustomFields build the first entry's fields instead of
            // returning early on leftover rows.
            uxTable_CustomFields.Rows.Clear();
            LoadCustomFields(uxTable_CustomFields, CurrentCustomFields, true);
        }

        /// <summary>
        /// Each click validates the visible entry, saves its fields into the entry and advances.
        /// With three entries, index 0 shows "Next". A click moves to 1, still "Next". The next
        /// click moves to 2, which equals Count - 1, so the text becomes "Finish". A last click
        /// makes the index 3, not less than Count, so the panel closes and MultiFinished fires.
        /// </summary>
        protected void uxButton_Next_Click(object sender, EventArgs e)
        {
            if (UpdateAndValidateCustomFields())
            {
                MultipleCustomFields[CurrentIndex].CustomFields = CurrentCustomFields;
                CurrentIndex += 1;

                if (CurrentIndex >= MultipleCustomFields.Count)
                {
                    ShownPanel = false;
                    OnMultiFinished(new CustomFieldsPanelEventArgs(MultipleCustomFields, CustomFieldsPanelOpenAction));
                }
                else
                {
                    if (CurrentIndex == MultipleCustomFields.Count - 1)
                    {
                        uxButton_Next.Text = "Finish";
                    }

                    // Raised before the next entry's fields are loaded, so handlers already see
                    // the new EntryId and CategoryString.
                    OnShowNextEntry(new CustomFieldsPanelEventArgs
                    {
                        EntryId = MultipleCustomFields[CurrentIndex].EntryIdentifier,
                        CategoryString = MultipleCustomFields[CurrentIndex].CategoryString
                    });
                    uxLabel_ValidationSummary.Visible = false;
                    CurrentCustomFields = MultipleCustomFields[CurrentIndex].CustomFields;
                    // Rows are cleared so the next entry's fields replace the previous ones rather
                    // than being skipped by LoadCustomFields.
                    uxTable_CustomFields.Rows.Clear();
                    LoadCustomFields(uxTable_CustomFields, CurrentCustomFields, true);
                }
            }
        }

        /// <summary>
        /// Appends one three-cell row per field: a red asterisk when required, the label, and an
        /// input chosen by field type. Each input's ID is "__cf" plus the field Id, which is what
        /// UpdateAndValidateCustomFields looks up.
        /// </summary>
        public void LoadCustomFields(Table customFieldTable, List<CustomField> customFields, bool isDialog)
        {
            if (customFields == null || customFields.Count == 0)
            {
                return;
            }

            // A table that already has rows is left untouched, so a second call in the same
            // request adds no duplicates; callers that want a fresh build clear Rows first.
            if (customFieldTable.Rows.Count > 0)
            {
                return;
            }

            foreach (var customField in customFields)
            {
                // With DataValue "" and DefaultValue "Low", "Low" is shown; with DataValue "High",
                // "High" is shown; with isDialog false, "Low" is shown either way.
                var selectedValue = isDialog
                    ? string.IsNullOrEmpty(customField.DataValue)
                        ? customField.DefaultValue
                        : customField.DataValue
                    : customField.DefaultValue;

                var customCell = new TableCell();
                var customLabel = new TableCell();
                var customField2 = new TableCell();
                
                customLabel.Width = new Unit(125, UnitType.Pixel);
                customLabel.Wrap = true;

                customCell.VerticalAlign = customLabel.VerticalAlign = customField2.VerticalAlign = VerticalAlign.Top;

                if (customField.IsRequired)
                {
                    customCell.Text = "<font color=\"red\">*</font>";
                }
                    
                var label = new Label();
                // Appends a colon unless the label already ends in one, so "Priority" and
                // "Priority:" both display as "Priority:".
                label.Text = customField.Label + (customField.Label.EndsWith(":") ? "" : ":");
                customLabel.Controls.Add(label);
                customLabel.Controls.Add(new LiteralControl("&nbsp;"));

                WebControl webControl = null;
                switch (customField.Type)
                {
                    case CustomFieldType.CHECKBOX:
                        webControl = new CheckBoxList();
                        foreach (var option in customField.Options)
                        {
                            ((CheckBoxList)webControl).Items.Add(new ListItem(option, option));
                        }

                        SelectListItem((ListControl)webControl, selectedValue);
                        break;
                    // The first item is a "Select" placeholder with value "-1", which
                    // UpdateAndValidateCustomFields turns back into an empty value.
                    case CustomFieldType.DROPDOWN:
                        webControl = new DropDownList();
                        ((DropDownList)webControl).Items.Add(new ListItem("Select", "-1"));
                        foreach (var option in customField.Options)
                        {
                            ((DropDownList)webControl).Items.Add(new ListItem(option, option));
                        }

                        SelectListItem((ListControl)webControl, selectedValue);
                        break;
                    // Multiple selection lets a comma-separated stored value select several items
                    // at once.
                    case CustomFieldType.LISTBOX:
                        webControl = new ListBox();
                        ((ListBox)webControl).SelectionMode = ListSelectionMode.Multiple;
                        foreach (var option in customField.Options)
                        {
                            ((ListBox)webControl).Items.Add(new ListItem(option, option));
                        }

                        SelectListItem((ListControl)webControl, selectedValue);
                        break;
                    case CustomFieldType.RADIO:
                        webControl = new RadioButtonList();
                        foreach (var option in customField.Options)
                        {
                            ((RadioButtonList)webControl).Items.Add(new ListItem(option, option));
                        }

                        SelectListItem((ListControl)webControl, selectedValue);
                        break;
                    case CustomFieldType.TEXT:
                    case CustomFieldType.TEXTAREA:
                    case CustomFieldType.DATE:
                    case CustomFieldType.DATETIME:
                        // Date and date-time fields use a plain text box; their format is only
                        // checked when the values are read back.
                        webControl = new TextBox();
                        ((TextBox)webControl).Text = selectedValue;

                        if (customField.Type == CustomFieldType.TEXTAREA || customField.Type == CustomFieldType.TEXT)
                        {
                            webControl.Width = new Unit(450, UnitType.Pixel);
                        }

                        if (customField.Type == CustomFieldType.TEXTAREA)
                        {
                            ((TextBox)webControl).Rows = 5;
                            ((TextBox)webControl).TextMode = TextBoxMode.MultiLine;
                        }

                        break;
                    // A label with the current culture's currency symbol is placed before this box
                    // further down.
                    case CustomFieldType.CURRENCY:
                        webControl = new TextBox();
                        ((TextBox)webControl).Text = selectedValue;
                        ((TextBox)webControl).Width = 305;
                        break;
                    case CustomFieldType.HYPERLINK:
                        webControl = new TextBox();
                        ((TextBox)webControl).Width = 320;
                        var url = selectedValue;
                        if (url.IndexOf("href=\"") != -1)
                        {
                            var urlStart = url.IndexOf("href=\"") + 6;
                            var urlEnd = url.IndexOf("\"", urlStart);
                            var readableUrl = url.Substring(urlStart, urlEnd - urlStart);
                            ((TextBox)webControl).Text = HttpUtility.HtmlDecode(readableUrl);
                        }
                        else
                        {
                            ((TextBox)webControl).Text = HttpUtility.HtmlDecode(url);
                        }
                        break;
                }

                // The ID must stay the same across requests so that postback data and FindControl
                // match the rebuilt control.
                webControl.ID = string.Concat("__cf", customField.Id);
                // In read-only mode the inputs are disabled rather than replaced, so the stored
                // values stay visible.
                webControl.Enabled = this.EditMode;
                label.AssociatedControlID = webControl.ClientID;
                
                if (customField.Type == CustomFieldType.CURRENCY)
                {
                    var lblSymbol = new Label();
                    lblSymbol.Width = 15;
                    lblSymbol.Style.Add("text-align", "center"); 
                    lblSymbol.ID = "lblSymbolFor" + webControl.ID;
                    lblSymbol.Text = System.Globalization.NumberFormatInfo.CurrentInfo.CurrencySymbol;
                    customField2.Controls.Add(lblSymbol);
                }

                customField2.Controls.Add(webControl);

                var tableRow = new TableRow();
                tableRow.Cells.Add(customCell);
                tableRow.Cells.Add(customLabel);
                tableRow.Cells.Add(customField2);
                customFieldTable.Rows.Add(tableRow);
            }

            if (customFieldTable.Rows.Count > 0)
            {
                customFieldTable.Visible = true;
            }
            else
            {
                customFieldTable.Visible = false;
            }
        }

        /// <summary>
        /// Marks the items whose text matches each comma-separated part of the stored value. "Red,
        /// Blue" splits into "Red" and " Blue", and both are found after Trim. A part that matches
        /// no option is added as a new selected item, so a stored value no longer among the options
        /// is still shown.
        /// </summary>
        private void SelectListItem(ListControl listControl, string defaultValue)
        {
            if (defaultValue == "" || defaultValue == null)
            {
                return;
            }

            string[] selectedValues = defaultValue.Split(',');
            foreach (var value in selectedValues)
            {
                var item = listControl.Items.FindByText(value.Trim());
                if (item == null)
                {
                    item = new ListItem(value.TrimStart());
                    item.Selected = true;
                    listControl.Items.Add(item);
                }
                else
                {
                    item.Selected = true;
                }
            }
        }

        /// <summary>
        /// Checks the scheme of an absolute URI: http, https, ftp and mailto return true, and other
        /// schemes such as file return false.
        /// </summary>
        private static bool IsWebLink(string url)
        {
            Uri uri;
            if (url == null || !Uri.TryCreate(url.Trim(), UriKind.Absolute, out uri))
            {
                return true;
            }

            return uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps
                || uri.Scheme == Uri.UriSchemeFtp || uri.Scheme == Uri.UriSchemeMailto;
        }

        /// <summary>
        /// Copies every input's value into its CustomField.DataValue and collects one message line
        /// per problem. Values are written into the objects of CurrentCustomFields even when
        /// validation fails, so what the user entered is still there when the table is rebuilt.
        /// Returns false, with the summary shown, if any message was added.
        /// </summary>
        private bool UpdateAndValidateCustomFields()
        {
            var validatationMessage = "";
            var customFields = this.CurrentCustomFields;
            foreach (var customField in customFields)
            {
                // Reset first so the list branch can append to it with +=.
                customField.DataValue = "";
                // Finds the control rebuilt in Page_Load by the same "__cf" plus Id pattern that
                // LoadCustomFields uses.
                var ctrl = uxTable_CustomFields.FindControl(string.Format("__cf{0}", customField.Id));
                switch (customField.Type)
                {
                    case CustomFieldType.CHECKBOX:
                    case CustomFieldType.RADIO:
                    case CustomFieldType.LISTBOX:
                        // Selected item texts are joined with commas, the inverse of
                        // SelectListItem's split. With Red and Blue selected, the loop builds
                        // "Red,Blue," and the trailing comma is removed to give "Red,Blue".
                        var listController = ctrl as ListControl;
                        if (listController != null)
                        {
                            foreach (ListItem item in listController.Items)
                            {
                                if (item.Selected)
                                {
                                    customField.DataValue += item.Text + ",";
                                }
                            }
                            if (customField.DataValue.Length != 0)
                            {
                                customField.DataValue = customField.DataValue.Substring(0, customField.DataValue.Length - 1);
                            }
                        }
                        break;
                    case CustomFieldType.DROPDOWN:
                        // The "-1" placeholder means nothing was chosen, so it is stored as empty.
                        if ((ctrl as DropDownList).SelectedValue == "-1")
                        {
                            customField.DataValue = "";
                        }
                        else
                        {
                            customField.DataValue = (ctrl as DropDownList).SelectedValue;
                        }
                        break;
                    case CustomFieldType.HYPERLINK:
                        var linkText = (ctrl as TextBox).Text;
                        // The text is HTML-encoded before it goes into the anchor's href and body;
                        // LoadCustomFields decodes it when the field is shown again.
                        var encodedLink = HttpUtility.HtmlEncode(linkText);
                        customField.DataValue = IsWebLink(linkText)
                            ? string.Format("<a href=\"{0}\" target=\"_blank\">{0}</a>", encodedLink)
                            : encodedLink;
                        break;
                    // TEXT, TEXTAREA, DATE, DATETIME and CURRENCY are all text boxes, so their raw
                    // text is stored.
                    default:
                        customField.DataValue = (ctrl as TextBox).Text;
                        break;
                }

                // Required fields must be non-blank after trimming. Non-blank required values and
                // non-blank optional values then get the same type checks, so a blank optional
                // field always passes.
                if (customField.IsRequired)
                {
                    if (customField.DataValue == null || customField.DataValue.Trim().Length == 0)
                    {
                        validatationMessage += "* " + customField.Label + "<br />";
                    }
                    else
                    {
                        // DateTime.Parse follows the current culture, so which date formats pass
                        // depends on the server's culture settings.
                        if (customField.Type == CustomFieldType.DATE || customField.Type == CustomFieldType.DATETIME)
                        {
                            try
                            {
                                DateTime.Parse(customField.DataValue);
                            }
                            catch
                            {
                                validatationMessage += "* " + customField.Label + " - Must be a valid date.<br />";
                            }
                        }
                        // NumberStyles.Any accepts signs, thousands separators, parentheses and
                        // currency symbols under the current culture.
                        if (customField.Type == CustomFieldType.CURRENCY || customField.Type == CustomFieldType.TEXT)
                        {
                            try
                            {
                                double.Parse(customField.DataValue, System.Globalization.NumberStyles.Any);
                            }
                            catch
                            {
                                validatationMessage += "* " + customField.Label + " - Must be a valid numeric value.<br />";
                            }
                            // Counts every character after the first '.', so "12.5" and "12.50"
                            // pass while "12.505" fails with three digits.
                            if (customField.Type == CustomFieldType.CURRENCY && customField.DataValue.IndexOf(".") != -1 && customField.DataValue.Substring(customField.DataValue.IndexOf(".") + 1).Length > 2)
                            {
                                validatationMessage += "* " + customField.Label + " - Only two decimal places allowed.<br />";
                            }
                        }
                    }
                }
                else
                {
                    if (customField.Type == CustomFieldType.DATE || customField.Type == CustomFieldType.DATETIME)
                    {
                        if (customField.DataValue != null && customField.DataValue.Trim().Length != 0)
                        {
                            try
                            {
                                DateTime.Parse(customField.DataValue);
                            }
                            catch
                            {
                                validatationMessage += "* " + customField.Label + " - Must be a valid date.<br />";
                            }
                        }
                    }
                    if (customField.Type == CustomFieldType.CURRENCY || customField.Type == CustomFieldType.TEXT)
                    {
                        if (customField.DataValue != null && customField.DataValue.Trim().Length != 0)
                        {
                            try
                            {
                                double.Parse(customField.DataValue, System.Globalization.NumberStyles.Any);
                            }
                            catch
                            {
                                validatationMessage += "* " + customField.Label + " - Must be a valid numeric value.<br />";
                            }
                            if (customField.Type == CustomFieldType.CURRENCY && customField.DataValue.IndexOf(".") != -1 && customField.DataValue.Substring(customField.DataValue.IndexOf(".") + 1).Length > 2)
                            {
                                validatationMessage += "* " + customField.Label + " - Only two decimal places allowed.<br />";
                            }
                        }
                    }
                }
            }

            // Each problem adds one "* Label ..." line, so a form with two failing fields lists
            // both under the header.
            if (validatationMessage.Length != 0)
            {
                uxLabel_ValidationSummary.Text = "The following fields must be completed before continuing:<br />" + validatationMessage;
                uxLabel_ValidationSummary.Visible = true;
                return false;
            }
            
            // Stores the same list, now holding the validated values, back in ViewState.
            CurrentCustomFields = customFields;
            return true;
        }

        /// <summary>
        /// Carries results to handlers. Submitted fills CustomFields; MultiFinished fills
        /// ServiceCatalogCustomFields and CustomFieldsDialogOpenAction; ShowNextEntry fills EntryId
        /// and CategoryString. Unset lists default to empty and the open action to -1.
        /// </summary>
        public class CustomFieldsPanelEventArgs : EventArgs
        {
            public CustomFieldsPanelEventArgs() { }

            public CustomFieldsPanelEventArgs(List<CustomField> customFields)
            {
                this.CustomFields = customFields;
            }

            public CustomFieldsPanelEventArgs(List<ServiceCatalogCustomField> serviceCatalogCustomFields, CustomFieldsDialogOpenAction customFieldsPanelOpenAction)
            {
                this.ServiceCatalogCustomFields = serviceCatalogCustomFields;
                this.CustomFieldsDialogOpenAction = customFieldsPanelOpenAction;
            }

            private int _entryId;
            private List<CustomField> _customFields = new List<CustomField>();
            private List<ServiceCatalogCustomField> _serviceCatalogCustomFields = new List<ServiceCatalogCustomField>();
            private CustomFieldsDialogOpenAction _customFieldsDialogOpenAction = (CustomFieldsDialogOpenAction)(-1);
            private string _categoryString = string.Empty;

            public List<CustomField> CustomFields
            {
                get { return _customFields; }
                set { _customFields = value; }
            }

            public List<ServiceCatalogCustomField> ServiceCatalogCustomFields
            {
                get { return _serviceCatalogCustomFields; }
                set { _serviceCatalogCustomFields = value; }
            }

            public CustomFieldsDialogOpenAction CustomFieldsDialogOpenAction
            {
                get { return _customFieldsDialogOpenAction; }
                set { _customFieldsDialogOpenAction = value; }
            }

            public int EntryId
            {
                get { return _entryId; }
                set { _entryId = value; }
            }

            public string CategoryString
            {
                get { return _categoryString; }
                set { _categoryString = value; }
            }
        }
        /// <summary>
        /// Handler signature shared by all three panel events.
        /// </summary>
        public delegate void CustomFieldsPanelHandler(object sender, CustomFieldsPanelEventArgs e);
    }
}
