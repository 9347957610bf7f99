/*
 * Builds a table of data-driven form fields inside a user control: field definitions fetched
 * through CustomFieldProxyService each become one table row, with a label cell and an input cell
 * whose control type follows the field type. A page calls AddCustomFields or
 * AddCustomFieldsWithDefaults on every request so the dynamic controls exist. LoadCustomFields
 * then fills them from stored values, and SubmitCustField reads them back, writes the values
 * through the proxy and records audit text. Controls are found again by ID rules built from the
 * field ID, such as "__cf" plus the ID, "lblFor" plus the control ID, and a "_d" suffix for
 * read-only checkbox lists. Shared state lives in m_aryControls, the ViewState list of loaded
 * field IDs and the audit queue, and settings such as IsReadOnly only act on controls built after
 * they are set.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Text;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Web.UI.Common.UserControls
{
    /// <summary>
    /// Reusuable control providing an easy way to create screens containing custom fields.
    /// </summary>
    public class CustomFields : System.Web.UI.UserControl, INamingContainer
    {
        /// <summary>
        /// CSS height string that LoadCustomFields applies to the container div; the Height
        /// property overwrites it through Unit.ToString, so a value of 180 pixels stays "180px".
        /// </summary>
        private string heigt = "180px";
        #region Private Declarations
        private const string BORDER = "1px inset";

        /// <summary>
        /// Audit line filled with the label, the old value and the new value, inserted as they are
        /// next to the bold tags. Example: label Priority, old Low and new High give "Changed
        /// custom field Priority &lt;b&gt;From:&lt;/b&gt; Low &lt;b&gt;To:&lt;/b&gt; High."
        /// </summary>
        private const string AUDIT_HISTORY_CHANGE = "Changed custom field {0} <b>From:</b> {1} <b>To:</b> {2}.";

        protected Button btnTest;
        /// <summary>
        /// Receives one row per field; ClearCustomFields empties it.
        /// </summary>
        protected Table tblCustomFields;
        protected HtmlInputHidden txtType;
        /// <summary>
        /// Container div whose height and borders are set each time LoadCustomFields runs.
        /// </summary>
        protected HtmlContainerControl customFieldsDivContent;

        /// <summary>
        /// Read only by LoadCustomFields; when true, all four sides of the div get the BORDER
        /// style.
        /// </summary>
        private bool m_bolUseBorder = true;
        /// <summary>
        /// Every field control built in this request, in creation order. LoadCustomFields takes the
        /// last entry as the control just built, SaveCustomFieldValues walks all entries, and
        /// GetFieldCount returns the size. AddCustomFields or AddCustomFieldsWithDefaults creates
        /// the list, so one of them must run before any other path adds to it.
        /// </summary>
        private ArrayList m_aryControls;
        /// <summary>
        /// Read while each control, label, date picker and hyperlink editor is built;
        /// LoadCustomFields sets it to true for a moment for stored values that have no control
        /// yet.
        /// </summary>
        private bool m_bolIsReadOnly;
        private bool m_labelWrap;
        /// <summary>
        /// Width of every label cell; 1 percent by default, used together with m_labelWrap.
        /// </summary>
        private Unit m_labelWidth = Unit.Percentage(1);
        /// <summary>
        /// Audit lines gathered by SaveCustomFieldValues and drained by UpdateAuditHistory within
        /// one SubmitCustField call; the queue is created on the first entry.
        /// </summary>
        private Queue m_queAuditHistory;
        #endregion

        #region Public Properties
        /// <summary>
        /// Only the generated table is affected, not the user control as a whole.
        /// </summary>
        public bool ViewStateEnabled
        {
            set { this.tblCustomFields.EnableViewState = value; }
        }

        /// <summary>
        /// Must be set before AddCustomFields, because read-only handling is applied while each
        /// control and its label are built, not afterwards.
        /// </summary>
        public bool IsReadOnly
        {
            set{ m_bolIsReadOnly = value; }
        }

        /// <summary>
        /// Takes effect only if it is set before LoadCustomFields runs.
        /// </summary>
        public bool UseBorder
        {
            set { m_bolUseBorder = value; }
        }

        /// <summary>
        /// Stored as text, so 200 pixels becomes "200px", and applied by LoadCustomFields.
        /// </summary>
        public Unit Height
        {
            set { heigt = value.ToString(); }
        }

        /// <summary>
        /// Like LabelWrap, this affects only rows built after it is set, because CreateCustomField
        /// copies the value into each new label cell.
        /// </summary>
        public Unit LabelWidth
        {
            set { m_labelWidth = value; }
        }

        public bool LabelWrap
        {
            set { m_labelWrap = value; }
        }
        #endregion

        #region Page Level Events

        /// <summary>
        /// On the first request only, registers a jQuery ready script that attaches keypress
        /// handlers through live to elements with the decimal-number and currency classes, which
        /// GetCustomFieldControl puts on NUMBERONLY and CURRENCY boxes. Because it uses live,
        /// elements added to the page later are covered too. The fixed key means the script is
        /// registered once per page, even when several instances load.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            if (!IsPostBack)
            {
                this.Page.ClientScript.RegisterStartupScript(this.GetType(), "decimalNumberFieldKeyPressHandler", 
                    @"$().ready(function() { 
                        $('.decimalNumberFieldKeyPressHandler').live('keypress', Input.decimalNumberFieldKeyPressHandler); 
                        $('.currencyFieldKeyPressHandler').live('keypress', Input.currencyFieldKeyPressHandler);
                    });", true);
            }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Clears any custom field controls that have been generated.
        /// </summary>
        public void ClearCustomFields()
        {
            // Removes the rows only; m_aryControls and the ViewState list of IDs keep their
            // entries.
            this.tblCustomFields.Rows.Clear();
        }

        /// <summary>
        /// Adds a set of custom fields using the active collection id for the specified collection type
        /// </summary>
        public void AddCustomFields(CustomCollectionType collectionType)
        {
            // Resolves the default collection for the type, then builds from that collection ID; 0
            // is only the value held before the proxy call.
            int collectionID = 0;
            using (CustomFieldProxyService proxy = new CustomFieldProxyService())
            {
                collectionID = proxy.GetDefaultCustomFieldCollectionID(collectionType);
            }
            AddCustomFields(collectionID);
        }


        /// <summary>
        /// Same flow as AddCustomFields, but every field shows its definition default, not only
        /// fields that are new to this page.
        /// </summary>
        public void AddCustomFieldsWithDefaults(CustomCollectionType collectionType)
        {
            int collectionID = 0;
            using (CustomFieldProxyService proxy = new CustomFieldProxyService())
            {
                collectionID = proxy.GetDefaultCustomFieldCollectionID(collectionType);
            }
            AddCustomFieldsWithDefaults(collectionID);
        }

        /// <summary>
        /// Loads custom values for the specified collection type and identifier
        /// </summary>
        public void AddCustomFields(Int32 collectionTypeID)
        {
            DataSet dsOwner = null;
            DataTable tblResult = null;
            // Created on first use, so repeated calls append to one list instead of replacing it.
            if (m_aryControls == null)
            {
                m_aryControls = new ArrayList();
            }

            using (CustomFieldProxyService proxy = new CustomFieldProxyService())
            {
                dsOwner = proxy.GetCustomFieldsInCollection(collectionTypeID);
            }

            // A null DataSet means there is nothing to build, and the table is left as it is.
            if (dsOwner == null)
            {
                return;
            }

            // Each row of CUSTOM_FIELD_DEFS is one definition, with the ID, TYPE, OPTIONS, LABEL,
            // REQUIRED, REQUIRED_ON_CLOSE and DEFAULT_VALUE columns that CreateCustomField reads.
            tblResult = dsOwner.Tables["CUSTOM_FIELD_DEFS"];

            try
            {
                this.CreateCustomFields(tblResult.Rows);
            }
            finally
            {
                // The DataSet is disposed even if building a field throws.
                dsOwner.Dispose();
            }
        }

        /// <summary>
        /// Identical to AddCustomFields(Int32) except that it calls CreateCustomFieldsWithDefaults,
        /// so every field gets its default.
        /// </summary>
        public void AddCustomFieldsWithDefaults(Int32 collectionTypeID)
        {
            DataSet dsOwner = null;
            DataTable tblResult = null;
            if (m_aryControls == null)
            {
                m_aryControls = new ArrayList();
            }

            using (CustomFieldProxyService proxy = new CustomFieldProxyService())
            {
                dsOwner = proxy.GetCustomFieldsInCollection(collectionTypeID);
            }

            if (dsOwner == null)
            {
                return;
            }

            tblResult = dsOwner.Tables["CUSTOM_FIELD_DEFS"];

            try
            {
                this.CreateCustomFieldsWithDefaults(tblResult.Rows);
            }
            finally
            {
                dsOwner.Dispose();
            }
        }

       
        /// <summary>
        /// Loads custom values for the specified collection type / object id combination.
        /// </summary>
        /// <param name="incidentID">
        /// In version 6.5 custom fields cannot cross over tables in the database.  Therefore, if
        /// the custom fields weren't displayed for incident collection types but instead displayed
        /// for the tabs, a field wasn't load from the incidents table.  IncidentID was added as a
        /// way to determine whether the current screen was in ui enterprise or ui web.  The screen
        /// will pass in an id if loading fields from the incident table.
        /// </param>
        public void LoadCustomFields(string identifier, CustomCollectionType collectionType)
        {
            // Passes 0 for incidentID.
            this.LoadCustomFields(identifier, collectionType, 0);
        }

        /// <see cref="LoadCustomFields(string, CustomCollectionType)" />
        public void LoadCustomFields(string identifier, CustomCollectionType collectionType, int incidentID)
        {
            // Styling is applied before the identifier check, so an empty or new record still gets
            // the sized, bordered container.
            this.customFieldsDivContent.Style["HEIGHT"] = heigt;
            if (m_bolUseBorder)
            {
                this.customFieldsDivContent.Style.Add("BORDER-RIGHT", BORDER);
                this.customFieldsDivContent.Style.Add("BORDER-LEFT", BORDER);
                this.customFieldsDivContent.Style.Add("BORDER-TOP", BORDER);
                this.customFieldsDivContent.Style.Add("BORDER-BOTTOM", BORDER);
            }

            // A null, empty or "0" identifier means there are no stored values, so the fields keep
            // whatever they were built with, such as defaults.
            if (identifier == null || identifier.Equals(string.Empty) || identifier.Equals("0"))
            {
                return;
            }

            DataSet dsCustomFields = null;
            DataTable tblCustomFieldData = null;

            WebControl crcControl = null;
            string strData = "";

            using (CustomFieldProxyService proxy = new CustomFieldProxyService())
            {
                dsCustomFields = proxy.GetCustomFieldValues(identifier, collectionType, incidentID);
            }

            tblCustomFieldData = dsCustomFields.Tables[0];

            if (tblCustomFieldData == null)
            {
                return;
            }

            // Making ID_FIELD the key means the DataTable rejects duplicate field IDs in the
            // fetched values and throws here.
            tblCustomFieldData.PrimaryKey = new DataColumn[] { tblCustomFieldData.Columns["ID_FIELD"] };

            String strControlID = string.Empty;
            foreach(DataRow drCurrentRow in tblCustomFieldData.Rows)
            {
                // Field controls are found as "__cf" plus the field ID, so ID_FIELD 12 gives
                // "__cf12"; read-only checkbox lists carry a "_d" suffix, hence the second lookup.
                strControlID = "__cf" + drCurrentRow["ID_FIELD"].ToString();
                crcControl = (WebControl)this.FindControl(strControlID);
                if (crcControl == null)
                {
                    crcControl = (WebControl)this.FindControl(strControlID + "_d");
                }

                // A stored value whose field has no control here, for example because it is
                // outside the collection that was built, gets a control built on the spot. That
                // control is always read-only, and the earlier flag is restored afterwards so
                // later fields are unaffected.
                if (crcControl == null)
                {
                    bool bolOldIsReadOnly = m_bolIsReadOnly;
                    m_bolIsReadOnly = true;
                    LoadCustomFieldByID((int)drCurrentRow["ID_FIELD"]);
                    m_bolIsReadOnly = bolOldIsReadOnly;
                    // LoadCustomFieldByID appends to m_aryControls, so the last entry is the
                    // control it just built.
                    crcControl = (WebControl)m_aryControls[m_aryControls.Count - 1];
                }

                if (crcControl != null)
                {
                    // DATA holds the stored text; list values are comma separated, as
                    // SaveCustomFieldValues writes them.
                    strData = drCurrentRow["DATA"].ToString();
                    if (crcControl is TextBox)
                    {
                        ((TextBox) crcControl).Text = strData;
                        
                        // load the hyper link field's extra fields, if necessary
                        if (this.FindControl("txtHyperLinkTextFor_cf" + drCurrentRow["ID_FIELD"].ToString()) != null)
                        {
                            // CreateCustomField parsed the hidden box before this value was
                            // loaded, so the text box, URL box and displayed anchor are filled
                            // again from the stored value.
                            InitializeHyperLinkFields(
                                drCurrentRow["ID_FIELD"].ToString(),
                                strData);
                        }
                    }
                    else if (crcControl is ListControl)
                    {
                        // Selects each comma-separated value and adds an item for any value that
                        // no option matches.
                        SelectListItem((ListControl) crcControl, strData);
                    }
                }
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Generates custom field controls and adds them to the Controls tblCustomFields collection.
        /// </summary>
        /// <param name="rowsToLoad">DataRows returned from the database.</param>
        private void CreateCustomFields(DataRowCollection rowsToLoad)
        {
            // Only fields whose ID is not yet in the ViewState list LOADED_CUSTOM_FIELDS get their
            // default. The list survives postbacks, so a field gets its default once and is
            // rebuilt without it on later requests. Example: the list {3, 5} and rows 3, 5, 7 give
            // a default only to 7, and the list becomes {3, 5, 7}.
            bool justLoaded = false;
            int fieldID;

            ArrayList loadedList = new ArrayList();
            if (this.ViewState["LOADED_CUSTOM_FIELDS"] != null)
            {
                loadedList.AddRange((int[])this.ViewState["LOADED_CUSTOM_FIELDS"]);
            }

            foreach (DataRow row in rowsToLoad)
            {
                // The ID column is cast straight to int, so it must hold an integer; the list is
                // kept in ViewState as an int array.
                fieldID = (int)row["ID"];
                if (!loadedList.Contains(fieldID))
                {
                    justLoaded = true;
                    loadedList.Add(fieldID);
                }

                this.CreateCustomField(row, justLoaded);
                // Reset on every pass so the flag applies to one row only.
                justLoaded = false;
            }
            // Saved back so the next request knows these fields have already been shown.
            this.ViewState["LOADED_CUSTOM_FIELDS"] = (int[])loadedList.ToArray(typeof(int));
        }

        /// <summary>
        /// Every field is built with its default, but the IDs are still recorded so a later
        /// AddCustomFields call treats them as already loaded.
        /// </summary>
        private void CreateCustomFieldsWithDefaults(DataRowCollection rowsToLoad)
        {
            int fieldID;

            ArrayList loadedList = new ArrayList();
            if (this.ViewState["LOADED_CUSTOM_FIELDS"] != null)
            {
                loadedList.AddRange((int[])this.ViewState["LOADED_CUSTOM_FIELDS"]);
            }

            foreach (DataRow row in rowsToLoad)
            {
                fieldID = (int)row["ID"];
                if (!loadedList.Contains(fieldID))
                {
                    loadedList.Add(fieldID);
                }

                this.CreateCustomField(row, true);
            }
            this.ViewState["LOADED_CUSTOM_FIELDS"] = (int[])loadedList.ToArray(typeof(int));
        }

        /// <summary>
        /// Generates a custom field control and adds it to the Controls tblCustomFields collection.
        /// </summary>
        /// <param name="customFieldData">DataRow containing custom field information from the database.</param>
        private void CreateCustomField(DataRow customFieldData, bool useDefaultValue)
        {
            // Builds one table row: a label cell, then a value cell holding the input plus
            // type-specific extras such as a currency symbol, a date picker image, or the
            // hyperlink display and editor.
            TableRow tr = null;
            TableCell td = null;
            Label lbl = null;
            WebControl ctl = null;
            CustomFieldType fieldType = 0;

            HtmlImage img;
            Label lblSymbol = null;

            string strOptions = "";
            string strLabel = "";
            string strControlID = "";
            string zstrCurFieldDefaultValue = "";
            bool bolRequiredOnSave = false;
            bool bolRequiredOnClose = false;
            
            // TYPE is parsed from text into the enum, and the two required flags go through
            // bool.Parse, which accepts "True" or "False" in any case.
            fieldType = (CustomFieldType)int.Parse(customFieldData["TYPE"].ToString());
            strOptions = customFieldData["OPTIONS"].ToString();
            bolRequiredOnSave = bool.Parse(customFieldData["REQUIRED"].ToString());
            bolRequiredOnClose = bool.Parse(customFieldData["REQUIRED_ON_CLOSE"].ToString());
            strControlID = customFieldData["ID"].ToString();
            zstrCurFieldDefaultValue = customFieldData["DEFAULT_VALUE"].ToString();



            // The control is built first because the label and the script strings below need its
            // ClientID.
            ctl = GetCustomFieldControl(strControlID, fieldType, strOptions, bolRequiredOnSave, bolRequiredOnClose,
                zstrCurFieldDefaultValue, useDefaultValue);

            tr = new TableRow();
            td = new TableCell();

            td.Width = m_labelWidth;
            td.Wrap = m_labelWrap;
            // Add the expand field anchor tag if field type of memo and field is not read only.
            if (fieldType == CustomFieldType.TEXTAREA && !m_bolIsReadOnly)
            {
                // For editable memo fields the label becomes an anchor that calls
                // expandField.expandResults with the label text and a jQuery lookup of the text
                // area. The label is escaped to fit inside the single-quoted script argument: each
                // backslash turns into four, and each apostrophe gets a backslash before it.
                StringBuilder anchorBuilder = new StringBuilder(
                    "<a href=\"javascript:expandField.expandResults('");
                anchorBuilder.Append(customFieldData["LABEL"].ToString().Replace("\\", "\\\\\\\\").Replace("'", "\\'"));
                anchorBuilder.Append("', $('#");
                // The element ID is built as this control's ClientID, an underscore, then the
                // field control's ClientID; the date picker and hyperlink scripts below use the
                // same pattern.
                anchorBuilder.Append(this.ClientID);
                anchorBuilder.Append("_");
                anchorBuilder.Append(ctl.ClientID);
                anchorBuilder.Append("'), false);\">");
                anchorBuilder.Append(customFieldData["LABEL"].ToString());
                anchorBuilder.Append("</a>");

                strLabel = anchorBuilder.ToString();
            }
            else
            {
                strLabel = customFieldData["LABEL"].ToString();
            }

            // Add a trailing Colon if there is not one already there.
            if (!strLabel.EndsWith(":"))
            {
                // Example: "Priority" becomes "Priority:", while an anchor label ends with "</a>"
                // and so gets its colon after the tag.
                strLabel += ':';
            }

            lbl = new Label();
            // Label IDs are "lblFor" plus the field control's ID; SaveCustomFieldValues and
            // ToggleCustomField find labels by that rule.
            lbl.ID = "lblFor__cf" + strControlID;
            // HACK: tiny hack not sure why it screws up on these anyway.
            // needed to make custom field labels unique.
            if (this.m_bolIsReadOnly && fieldType == CustomFieldType.CHECKBOX)
            {
                // Keeps the label ID in step with the "_d" that GetCustomFieldControl adds to
                // read-only checkbox lists, so "lblFor" plus the control ID still resolves.
                lbl.ID += "_d";
            }
            lbl.Text = strLabel;
            lbl.AssociatedControlID = ctl.ClientID;
            td.Controls.Add(lbl);
            tr.Controls.Add(td);

            td = new TableCell();

            if (fieldType == CustomFieldType.CURRENCY)
            {
                lblSymbol = new Label();
                lblSymbol.Width = Unit.Pixel(20);
                lblSymbol.Style.Add("text-align", "center");
                lblSymbol.ID = "lblSymbolFor_cf" + strControlID;
                // Uses the currency symbol from the current culture's number format, shown in a
                // fixed 20 pixel label before the box.
                lblSymbol.Text = System.Globalization.NumberFormatInfo.CurrentInfo.CurrencySymbol;
                td.Controls.Add(lblSymbol);
            }
            
            td.Controls.Add(ctl);

            if (fieldType == CustomFieldType.DATE ||
                fieldType == CustomFieldType.DATETIME)
            {
                // The picker image is added only for editable fields; ToggleCustomField treats a
                // missing image as the read-only case.
                if (!this.m_bolIsReadOnly)
                {
                    img = new HtmlImage();
                    img.ID = "imgDatePickerFor_cf" + strControlID;
                    img.Src = @"../image/btnDatePicker.gif";
                    img.Attributes.Add("class", "sysImageButton");
                    img.Alt = "Choose Date";
                    if (fieldType == CustomFieldType.DATE)
                    {
                        img.Attributes.Add("title", "Choose Date");
                        // The picker is handed the text box element itself, found through jQuery
                        // with the combined client ID.
                        img.Attributes.Add("onclick",
                            "cSupport.openDatePicker('../Common', $('#" + this.ClientID + "_" + ctl.ClientID + "')[0]);");
                    }
                    else // Date Time
                    {
                        img.Attributes.Add("title", "Choose Date Time");
                        img.Attributes.Add("onclick",
                            "cSupport.openDateTimePicker('../Common', $('#" + this.ClientID + "_" + ctl.ClientID + "')[0]);");
                    }
                    
                    // Narrows the box to 14em to leave room for the image beside it.
                    ctl.Width = Unit.Parse("14em");
                    
                    td.Controls.Add(img);
                }
            }

            // Handle creation of custom field type HyperLink
            if (fieldType == CustomFieldType.HYPERLINK)
            {
                // Initialize holder divs and inputs
                HtmlGenericControl divWrapper = new HtmlGenericControl("div"),
                    divWrapperDisplayed = new HtmlGenericControl("div"),
                    divWrapperEditable = new HtmlGenericControl("div");
                HtmlInputText txtInput = new HtmlInputText(),
                    txtUrl = new HtmlInputText();
                // Read-only fields hide the wrapper that holds the Edit link; editable fields
                // instead copy the required flags onto both inputs as attributes for client
                // script.
                if (m_bolIsReadOnly)
                {
                    divWrapper.Style.Add("display", "none");
                }
                else
                {
                    txtInput.Attributes.Add("requiredOnSave", bolRequiredOnSave.ToString());
                    txtInput.Attributes.Add("requiredOnClose", bolRequiredOnClose.ToString());
                    txtUrl.Attributes.Add("requiredOnSave", bolRequiredOnSave.ToString());
                    txtUrl.Attributes.Add("requiredOnClose", bolRequiredOnClose.ToString());
                }

                // Build displayed anchor
                HtmlAnchor lnkDisplayed = new HtmlAnchor();
                lnkDisplayed.ID = "lnkActiveLinkFor_cf" + strControlID;
                lnkDisplayed.Target = "_blank";
                // GetCustomFieldControl always makes a TextBox for HYPERLINK, so this cast holds;
                // the text is the default value when one was applied, and empty otherwise.
                string textBoxValue = ((TextBox)ctl).Text;
                if (!string.IsNullOrEmpty(textBoxValue))
                {
                    // A stored value can be anchor markup. The URL is taken from after href=" up
                    // to the next quote, and the text from after the first ">" up to the next "<".
                    // Example: <a href="/kb/7">Docs</a> gives a start of 3 + 6 = 9 and the URL
                    // "/kb/7" up to the quote at 14, then a text start of 16 and the text "Docs"
                    // up to the "<" at 20.
                    if (textBoxValue.IndexOf("href=\"") != -1)
                    {
                        int hrefStart = textBoxValue.IndexOf("href=\"") + 6,
                            hrefEnd = textBoxValue.IndexOf("\"", hrefStart);
                        string href = textBoxValue.Substring(hrefStart, hrefEnd - hrefStart);
                        hrefStart = textBoxValue.IndexOf(">") + 1;
                        hrefEnd = textBoxValue.IndexOf("<", hrefStart);
                        string text = textBoxValue.Substring(hrefStart, hrefEnd - hrefStart);
                        lnkDisplayed.InnerText = text;
                        txtInput.Value = text;
                        // The displayed anchor goes through GetLinkHref, while txtUrl keeps the
                        // raw URL for editing.
                        lnkDisplayed.HRef = GetLinkHref(href);
                        txtUrl.Value = href;
                    }
                    else
                    {
                        // A plain value serves as both the link text and the URL.
                        lnkDisplayed.InnerText = textBoxValue;
                        lnkDisplayed.HRef = GetLinkHref(textBoxValue);
                        txtInput.Value = textBoxValue;
                        txtUrl.Value = textBoxValue;
                    }
                }

                // Create labels and text boxes for non-readonly fields
                Label lblText = new Label(), lblUrl = new Label();
                // These IDs use "_cf" plus the field ID; LoadCustomFields and
                // InitializeHyperLinkFields rely on these exact prefixes.
                txtInput.ID = "txtHyperLinkTextFor_cf" + strControlID;
                txtUrl.ID = "txtHyperLinkUrlFor_cf" + strControlID;
                txtInput.Style.Add("width", "230px");
                txtUrl.Style.Add("width", "230px");
                lblText.ID = "lblLinkText_cf" + strControlID;
                lblText.AssociatedControlID = txtInput.ClientID;
                lblText.Text = "Text:";
                lblText.Style.Add("padding-right", "15px");
                lblUrl.ID = "lblLinkUrl_cf" + strControlID;
                lblUrl.AssociatedControlID = txtUrl.ClientID;
                lblUrl.Text = "URL:";
                lblUrl.Style.Add("padding-right", "18px");

                // Stuff wrappers with elements
                divWrapperDisplayed.Controls.Add(lnkDisplayed);
                divWrapperDisplayed.Style.Add("width", "290px");
                divWrapperDisplayed.Style.Add("float", "left");
                divWrapperDisplayed.ID = "divHyperLinkFor_cf" + strControlID;
                divWrapperEditable.Controls.Add(lblText);
                divWrapperEditable.Controls.Add(txtInput);
                divWrapperEditable.Controls.Add(new LiteralControl("<br />"));
                divWrapperEditable.Controls.Add(lblUrl);
                divWrapperEditable.Controls.Add(txtUrl);
                divWrapperEditable.Style.Add("width", "290px");
                divWrapperEditable.Style.Add("float", "left");
                // The editor starts hidden; the Edit link's script swaps it in for the displayed
                // link.
                divWrapperEditable.Style.Add(HtmlTextWriterStyle.Display, "none");
                divWrapperEditable.ID = "divHyperLinkFieldsFor_cf" + strControlID;

                // Build Edit link
                HtmlAnchor lnkEdit = new HtmlAnchor();
                lnkEdit.InnerText = "Edit";
                // The HRef only gives the anchor a target; the onclick returns false, so the
                // browser does not follow it.
                lnkEdit.HRef = Page.Request.Url.AbsoluteUri;
                lnkEdit.ID = "lnkEditFor_cf" + strControlID;
                // Passes seven element IDs, each prefixed with this control's ClientID and an
                // underscore: the edit link, the displayed anchor, the editor div, the URL box,
                // the text box, the hidden value box and the display div.
                lnkEdit.Attributes.Add(
                    "onclick",
                    string.Format(
                        "CustomFields.editHyperLink('{0}_{1}', '{0}_{2}', '{0}_{3}', '{0}_{4}', '{0}_{5}', '{0}_{6}', '{0}_{7}'); return false;",
                        this.ClientID, lnkEdit.ID, lnkDisplayed.ClientID, divWrapperEditable.ID,
                        txtUrl.ID, txtInput.ID, ctl.ClientID, divWrapperDisplayed.ID));

                // Finish stuffing
                divWrapper.Style.Add("float", "left");
                divWrapper.Controls.Add(lnkEdit);
                td.Controls.Add(divWrapperDisplayed);
                td.Controls.Add(divWrapperEditable);
                // The cell holds the display, then the editor, then the Edit link, in that order.
                td.Controls.Add(divWrapper);

                // Make sure the hyper link is updated after every (even a partial) postback
                ScriptManager.RegisterStartupScript(Page, Page.GetType(), 
                    string.Format("updateHyperlink{0}", lnkDisplayed.ClientID),
                    string.Format("updateHyperLink('{0}_{1}', '{0}_{2}', '{0}_{3}');",
                        this.ClientID, lnkDisplayed.ID, txtInput.ID, txtUrl.ID), true);
            }

            // The row is appended last, so rows appear in the order the definitions arrive.
            tr.Cells.Add(td);

            this.tblCustomFields.Rows.Add(tr);
        }

        /// <summary>
        /// Returns a custom field control based on the specified values.
        /// </summary>
        /// <param name="strOptions">Comma separated list of options for list views.</param>
        private WebControl GetCustomFieldControl(string strID, CustomFieldType fieldType, string strOptions, bool bolIsRequiredOnSave,
            bool bolIsRequiredOnClose, string zstrCurFieldDefaultValue, bool useDefaultValue)
        {
            WebControl ctl = null;
            string[] astrOptions = null;

            // An empty OPTIONS string leaves the array null, which PopulateListOptions treats as
            // no options. Otherwise "A,B, C" splits into "A", "B" and " C", with the space kept.
            if (strOptions != "")
            {
                astrOptions = strOptions.Split(new char[] { ',' });
            }

            switch (fieldType)
            {
                case CustomFieldType.TEXT:
                    ctl = new TextBox();
                    ((TextBox)ctl).MaxLength = 50;
                    ((TextBox)ctl).Width = (Unit)320;
                    ctl.CssClass = "clsInput";

                    break;

                case CustomFieldType.TEXTAREA:
                    ctl = new TextBox();
                    ((TextBox)ctl).TextMode = TextBoxMode.MultiLine;
                    ((TextBox)ctl).Rows = 3;
                    ((TextBox)ctl).Wrap = true;
                    ((TextBox)ctl).Width = (Unit)320;
                    ctl.CssClass = "clsInput";

                    break;

                case CustomFieldType.CHECKBOX:
                    // Checkbox and radio lists lay out their options three per row, left to right.
                    ctl = new CheckBoxList();
                    ((CheckBoxList)ctl).RepeatColumns = 3;
                    ((CheckBoxList)ctl).RepeatDirection = RepeatDirection.Horizontal;
                    ctl.CssClass = "sysCheckBox";
                    this.PopulateListOptions((ListControl)ctl, astrOptions);

                    break;

                case CustomFieldType.RADIO:
                    ctl = new RadioButtonList();
                    ((RadioButtonList) ctl).RepeatColumns = 3;
                    ctl.CssClass = "sysCheckBox";
                    ((RadioButtonList)ctl).RepeatDirection = RepeatDirection.Horizontal;
                    this.PopulateListOptions((ListControl)ctl, astrOptions);

                    break;

                case CustomFieldType.LISTBOX:
                    // Multiple selection lets several values be saved together as one
                    // comma-separated string.
                    ctl = new ListBox();
                    ((ListBox)ctl).SelectionMode = ListSelectionMode.Multiple;
                    this.PopulateListOptions((ListControl)ctl, astrOptions);

                    break;

                case CustomFieldType.DROPDOWN:
                    ctl = new DropDownList();
                    this.PopulateListOptions((ListControl)ctl, astrOptions);

                    break;

                case CustomFieldType.DATE:
                case CustomFieldType.DATETIME:
                    ctl = new TextBox();
                    ((TextBox)ctl).MaxLength = 50;
                    ctl.CssClass = "clsInput";
                    // With this setting the date box is marked readonly, so values come only from
                    // the picker; SaveCustomFieldValues still saves such boxes while the setting
                    // is on.
                    if (SysConfig.Global.ForceCustomFieldsDatePicker)
                    {
                        ctl.Attributes.Add("ReadOnly", "readonly");
                    }

                    break;

                case CustomFieldType.NUMBERONLY:
                    ctl = new TextBox();
                    ((TextBox)ctl).Width = (Unit)320;
                    ctl.CssClass = "clsInput decimalNumberFieldKeyPressHandler";

                    break;

                case CustomFieldType.CURRENCY:
                    ctl = new TextBox();
                    ((TextBox)ctl).Width = (Unit)300;
                    ctl.CssClass = "clsInput currencyFieldKeyPressHandler";

                    break;

                case CustomFieldType.HYPERLINK:
                    ctl = new TextBox();
                    // The hidden box holds the raw stored value; the user sees the anchor and the
                    // editor that CreateCustomField builds instead.
                    ctl.Style.Add(HtmlTextWriterStyle.Display, "none");
                    break;
            }

            // "__cf" plus the field ID is how every other method finds the control;
            // SaveCustomFieldValues strips these four characters to get the field ID back.
            ctl.ID = "__cf" + strID;

            if (fieldType == CustomFieldType.DATE || fieldType == CustomFieldType.DATETIME)
            {
                // A class is appended with a space only when one is already present. Example:
                // "clsInput" becomes "clsInput isDate", and an editable field required on save and
                // on close ends as "clsInput isDate requiredOnSave requiredOnClose".
                ctl.CssClass = string.Format("{0}{1}isDate", ctl.CssClass, string.IsNullOrEmpty(ctl.CssClass) ? string.Empty : " ");
            }

            if (this.m_bolIsReadOnly)
            {
                // List controls are disabled instead of marked readonly; SaveCustomFieldValues
                // skips disabled controls, so read-only lists are never written.
                if (ctl is ListControl)
                {
                    ctl.Enabled = false;
                    //HACK: to fix different ID's
                    if (fieldType == CustomFieldType.CHECKBOX)
                    {
                        // Matches the "_d" added to the label ID and looked for by
                        // LoadCustomFields.
                        ctl.ID += "_d";
                    }
                }
                else
                {
                    // Text controls stay enabled but carry a readonly attribute and the
                    // clsReadOnly class.
                    ctl.Attributes.Add("ReadOnly", "readonly");
                    ctl.CssClass = string.Format("{0}{1}clsReadOnly", ctl.CssClass, string.IsNullOrEmpty(ctl.CssClass) ? string.Empty : " ");
                }
            }
            else
            {
                // The required flags become classes only on editable fields.
                if (bolIsRequiredOnSave)
                {
                    ctl.CssClass = string.Format("{0}{1}requiredOnSave", ctl.CssClass, string.IsNullOrEmpty(ctl.CssClass) ? string.Empty : " ");
                }
                if (bolIsRequiredOnClose)
                {
                    ctl.CssClass = string.Format("{0}{1}requiredOnClose", ctl.CssClass, string.IsNullOrEmpty(ctl.CssClass) ? string.Empty : " ");
                }
            }

            // Text-based types take the default as their text; list types select the
            // comma-separated default entries through SelectListItem.
            if (useDefaultValue)
            {
                switch (fieldType)
                {
                    case CustomFieldType.TEXT:
                    case CustomFieldType.TEXTAREA:
                    case CustomFieldType.DATE:
                    case CustomFieldType.DATETIME:
                    case CustomFieldType.NUMBERONLY:
                    case CustomFieldType.CURRENCY:
                    case CustomFieldType.HYPERLINK:
                        ((TextBox)ctl).Text = zstrCurFieldDefaultValue;
                        break;

                    case CustomFieldType.RADIO:
                    case CustomFieldType.CHECKBOX:
                    case CustomFieldType.LISTBOX:
                    case CustomFieldType.DROPDOWN:
                        SelectListItem((ListControl)ctl, zstrCurFieldDefaultValue);
                        break;
                }
            }
            

            // Registered here so that every built field, including those from LoadCustomFieldByID,
            // is saved and counted.
            m_aryControls.Add(ctl);

            return ctl;
        }

        private void SelectListItem(ListControl listControl, string defaultValue)
        {
            // Existing selections are cleared first, so only the listed values end up selected.
            listControl.ClearSelection();
            string[] astrDefaultValue = defaultValue.Split(new char[] { ',' });
            foreach (string strDefaultValue in astrDefaultValue)
            {
                if (strDefaultValue.Length != 0)
                {
                    // Items are matched by text after trimming both ends. Example: with items Red
                    // and Green, the value "Red, Blue" selects Red, then adds and selects a new
                    // item "Blue".
                    ListItem li = listControl.Items.FindByText(
                        strDefaultValue.TrimStart().TrimEnd());

                    if (li == null)
                    {
                        // Only the start is trimmed when adding, so a trailing space stays in the
                        // new item's text.
                        li = new ListItem(strDefaultValue.TrimStart());
                        li.Selected = true;
                        listControl.Items.Add(li);
                    }
                    else
                    {
                        li.Selected = true;
                    }
                }
            }
            
        }

        /// <summary>
        /// Adds an option to List controls.  Currently CheckBoxList, 
        /// RadioButtonList, DropDownList, and ListBox.
        /// </summary>
        /// <param name="listControl">List control to add options to.</param>
        /// <param name="astrOptions">List of options</param>
        private void PopulateListOptions(ListControl listControl, string[] astrOptions)
        {
            // A drop-down list gets a leading "Select" item with value "-1", which
            // SaveCustomFieldValues leaves out of the saved text.
            if (listControl is DropDownList)
            {
                listControl.Items.Add(new ListItem("Select", "-1"));
            }

            foreach (string strOption in astrOptions ?? new string[0])
            {
                // Each other item takes its text as its value, so both saving and selecting work
                // on the text.
                listControl.Items.Add(new ListItem(strOption));
            }
            
        }

        /// <summary>
        /// Loads a custom field by ID from the database
        /// and adds it to the Controls collection
        /// </summary>
        private void LoadCustomFieldByID(Int32 id)
        {            
            DataSet dsCustomField = null;

            // The proxy is disposed in the finally block even if the fetch or the build throws.
            CustomFieldProxyService proxy = new CustomFieldProxyService();

            try
            {
                dsCustomField = proxy.GetCustomFieldByID(id);
                if (dsCustomField.Tables[0].Rows.Count > 0)
                {
                    // useDefaultValue is false here, so the control shows only what
                    // LoadCustomFields then writes into it; when no row comes back, nothing is
                    // built.
                    this.CreateCustomField(dsCustomField.Tables[0].Rows[0], false);
                }
            }
            finally
            {
                proxy.Dispose();
            }
        }

        /// <summary>
        /// Fills the hyperlink text box, URL box and displayed anchor from a stored value, parsing
        /// it the same way CreateCustomField does; the controls must already exist under the "_cf"
        /// ID prefixes.
        /// </summary>
        private void InitializeHyperLinkFields(string id, string value)
        {
            HtmlInputText txtText = (HtmlInputText)FindControl(string.Format("txtHyperLinkTextFor_cf{0}", id));
            HtmlInputText txtUrl = (HtmlInputText)FindControl(string.Format("txtHyperLinkUrlFor_cf{0}", id));
            HtmlAnchor lnk = (HtmlAnchor)FindControl(string.Format("lnkActiveLinkFor_cf{0}", id));

            if (value.IndexOf("href=\"") != -1)
            {
                int hrefStart = value.IndexOf("href=\"") + 6,
                    hrefEnd = value.IndexOf("\"", hrefStart);
                string href = value.Substring(hrefStart, hrefEnd - hrefStart);
                hrefStart = value.IndexOf(">") + 1;
                hrefEnd = value.IndexOf("<", hrefStart);
                string actualValue = value.Substring(hrefStart, hrefEnd - hrefStart);
                lnk.InnerText = actualValue;
                txtText.Value = actualValue;
                lnk.HRef = GetLinkHref(href);
                txtUrl.Value = href;
            }
            else
            {
                lnk.InnerText = value;
                lnk.HRef = GetLinkHref(value);
                txtText.Value = value;
                txtUrl.Value = value;
            }
        }

        /// <summary>
        /// Returns the link target for display, leaving out targets that run script in the browser.
        /// </summary>
        private static string GetLinkHref(string href)
        {
            // The scheme is the text before the first colon, with whitespace and control
            // characters dropped and letters lower-cased, so " Java Script:" still reads as
            // "javascript". Example: "JavaScript:x" yields "javascript" and returns empty,
            // "mailto:a" yields "mailto" and returns the input, and "/kb/7" has no colon, is
            // compared whole and comes back unchanged.
            StringBuilder scheme = new StringBuilder();
            foreach (char c in href)
            {
                if (c == ':')
                {
                    break;
                }
                if (!char.IsWhiteSpace(c) && !char.IsControl(c))
                {
                    scheme.Append(char.ToLowerInvariant(c));
                }
            }
            string name = scheme.ToString();
            // Only these three names are blanked, and the anchor then renders with an empty
            // target.
            if (name == "javascript" || name == "vbscript" || name == "data")
            {
                return string.Empty;
            }
            return href;
        }

        /// <summary>
        /// Updates the dataset with values entered in the custom fields.
        /// </summary>
        private void SaveCustomFieldValues(DataSet dsCustomFields, DataSet dsCustomFieldDefs, CustomCollectionType collectionType)
        {
            // Turns each built control into text, compares it with the stored value and queues an
            // audit line for each change; SubmitCustField calls it between fetching the values and
            // UpdateCustomFieldValues.
            DataTable dt = null;
            DataTable dtDef = null;
            DataRow drCustomFieldRow = null;
            DataRow drCustomFieldDef = null;
            StringBuilder sb = null;
            string strID = "";

            dt = dsCustomFields.Tables[0];
            dtDef = dsCustomFieldDefs.Tables[0];
            // The keys let Rows.Find look up a value row by ID_FIELD and a definition row by ID,
            // using the field ID taken from the control.
            dt.PrimaryKey = new DataColumn[] { dt.Columns["ID_FIELD"] };
            dtDef.PrimaryKey = new DataColumn[] { dtDef.Columns["ID"] };


            foreach (WebControl ctl in m_aryControls)
            {
                bool bolReadOnly = (ctl.Attributes["ReadOnly"] != null);

                // Disabled controls are skipped, and so are readonly ones, unless they are marked
                // isDate or the forced date-picker setting is on, since that setting itself makes
                // date boxes readonly.
                if (!ctl.Enabled || (bolReadOnly && ctl.Attributes["isDate"] == null && !SysConfig.Global.ForceCustomFieldsDatePicker))
                {
                    continue;
                }

                sb = new StringBuilder();

                if (ctl is TextBox)
                {
                    // A text control contributes its text as it is.
                    sb.Append(((TextBox)ctl).Text);

                }
                else if (ctl is ListControl)
                {
                    foreach (ListItem li in ((ListControl)ctl).Items)
                    {
                        // Selected items are joined with commas, leaving out the "-1" placeholder.
                        // Example: with Red and Blue selected, the builder holds "Red,Blue," and
                        // becomes "Red,Blue" once the last comma is removed.
                        if (li.Selected && li.Value != "-1")
                        {
                            sb.Append(li.Text + ",");

                        }

                    }

                    if (sb.Length > 0)
                    {
                        sb.Remove(sb.Length - 1, 1);
                    }
                }

                // Example: "__cf12" becomes "12".
                strID = ctl.ID.Remove(0, 4);

                drCustomFieldRow = dt.Rows.Find(strID);
                drCustomFieldDef = dtDef.Rows.Find(strID);
                #region New Row
                // With no stored row, a new one is added, and an audit line is queued only when
                // the entered value differs from the definition's default.
                if (drCustomFieldRow == null)
                {
                    drCustomFieldRow = dt.NewRow();
                    drCustomFieldRow["ID_FIELD"] = strID;
                    drCustomFieldRow["DATA"] = sb.ToString();
                    dt.Rows.Add(drCustomFieldRow);

                    switch (collectionType)
                    {
                        case CustomCollectionType.INCIDENTS:
                        case CustomCollectionType.CUSTOMERS:
                        case CustomCollectionType.COMPANIES:
                        case CustomCollectionType.ASSETS:
                        case CustomCollectionType.PROBLEMS:
                        case CustomCollectionType.CHANGES:
                        case CustomCollectionType.PURCHASES:
                        case CustomCollectionType.SERVICE_CONTRACTS:
                        case CustomCollectionType.CONFIGURATION_ITEMS:
                        case CustomCollectionType.KNOWLEDGE_ENTRY:

                            if ((drCustomFieldDef != null) && (sb.ToString() != drCustomFieldDef["DEFAULT_VALUE"].ToString()))
                            {
                                // Correct the label value for the new field.
                                string label = ((Label)this.tblCustomFields.FindControl("lblFor" + ctl.ID)).Text;
                                // Memo labels are anchors, so only the text between the first ">"
                                // and the next "<" is kept, and a trailing colon is then removed.
                                // Example: "Priority:" becomes "Priority".
                                if (label.StartsWith("<"))
                                {
                                    int start = label.IndexOf(">") + 1;
                                    int end = label.IndexOf("<", start);
                                    label = label.Substring(start, end - start);
                                }
                                if (label.EndsWith(":"))
                                {
                                    label = label.Remove(label.Length - 1, 1);
                                }

                                this.AddEntryToAuditHistoryQueue(
                                    ref this.m_queAuditHistory,
                                    string.Format(
                                    AUDIT_HISTORY_CHANGE,
                                    label,
                                    drCustomFieldDef["DEFAULT_VALUE"],
                                    sb.ToString()));
                            }

                            break;
                    }
                }
                #endregion New Row
                else
                {
                    // For an existing row, unchanged values are skipped; a changed value is
                    // audited with its old and new text, then written.
                    if (drCustomFieldRow["DATA"].ToString() != sb.ToString())
                    {
                        switch (collectionType)
                        {
                            case CustomCollectionType.INCIDENTS:
                            case CustomCollectionType.CUSTOMERS:
                            case CustomCollectionType.COMPANIES:
                            case CustomCollectionType.ASSETS:
                            case CustomCollectionType.PROBLEMS:
                            case CustomCollectionType.CHANGES:
                            case CustomCollectionType.PURCHASES:
                            case CustomCollectionType.SERVICE_CONTRACTS:
                            case CustomCollectionType.CONFIGURATION_ITEMS:
                            case CustomCollectionType.KNOWLEDGE_ENTRY:
                                string label = ((Label)this.tblCustomFields.FindControl("lblFor" + ctl.ID)).Text;
                                if (label.StartsWith("<"))
                                {
                                    int start = label.IndexOf(">") + 1;
                                    int end = label.IndexOf("<", start);
                                    label = label.Substring(start, end - start);
                                }
                                if (label.EndsWith(":"))
                                {
                                    label = label.Remove(label.Length - 1, 1);
                                }
                                this.AddEntryToAuditHistoryQueue(
                                    ref this.m_queAuditHistory,
                                    string.Format(
                                    AUDIT_HISTORY_CHANGE,
                                    label,
                                    drCustomFieldRow["DATA"],
                                    sb.ToString()));

                                break;
                        }

                        drCustomFieldRow.BeginEdit();
                        drCustomFieldRow["DATA"] = sb.ToString();
                        drCustomFieldRow.EndEdit();
                        // Marks the edited row as unchanged after the new DATA is stored.
                        drCustomFieldRow.AcceptChanges();
                    }
                    else
                    {
                        continue;
                    }
                }

                // Commits the pending changes in the table and the DataSet after each control is
                // handled.
                if (dsCustomFields.HasChanges())
                {
                    dt.AcceptChanges();
                    dsCustomFields.AcceptChanges();

                }             

            }
        }

        /// <summary>
        /// Submits a set of custom fields
        /// to the database using the proxy
        /// </summary>
        public void SubmitCustField(string identifier, CustomCollectionType collectionType)
        {
            // Passes 0 for incidentID.
            this.SubmitCustField(identifier, collectionType, 0);
        }

        /// <summary>
        /// Needs the controls from AddCustomFields in this same request, because
        /// SaveCustomFieldValues reads m_aryControls. The values and definitions are fetched fresh,
        /// updated in memory and sent back, and then the audit queue is written.
        /// </summary>
        public void SubmitCustField(string identifier, CustomCollectionType collectionType, int incidentID)
        {
            CustomFieldProxyService proxy = new CustomFieldProxyService();

            DataSet dsCustomFields = null;
            DataSet dsCustomFieldDefs = null;

            try
            {
                dsCustomFields = proxy.GetCustomFieldValues(identifier, collectionType, incidentID);
                dsCustomFieldDefs = proxy.GetCustomFieldsInCollection(collectionType);

                this.SaveCustomFieldValues(dsCustomFields, dsCustomFieldDefs, collectionType);

                // Audit history is written only after UpdateCustomFieldValues returns; the proxy
                // is disposed in the finally block either way.
                proxy.UpdateCustomFieldValues(identifier, collectionType, dsCustomFields, incidentID);

                // Write to audit history
                switch (collectionType)
                {
                    case CustomCollectionType.INCIDENTS:
                    case CustomCollectionType.CUSTOMERS:
                    case CustomCollectionType.COMPANIES:
                    case CustomCollectionType.ASSETS:
                    case CustomCollectionType.PROBLEMS:
                    case CustomCollectionType.CHANGES:
                    case CustomCollectionType.PURCHASES:
                    case CustomCollectionType.SERVICE_CONTRACTS:
                    case CustomCollectionType.CONFIGURATION_ITEMS:
                    case CustomCollectionType.KNOWLEDGE_ENTRY:
                        // These are the same ten collection types for which SaveCustomFieldValues
                        // queues lines.
                        this.UpdateAuditHistory(ref this.m_queAuditHistory, identifier, collectionType);
                        break;
                }
            }
            finally
            {
                proxy.Dispose();
            }
        }

        /// <summary>
        /// Gets the number of custom fields in the collection.
        /// </summary>
        /// <returns>Number of custom fields in the collection.</returns>
        public int GetFieldCount()
        {
            // Stays 0 until fields have been built in this request.
            int count = 0;
            if (this.m_aryControls != null)
            {
                count = this.m_aryControls.Count;
            }
            return count;
        }

        #region Audit History
        private void AddEntryToAuditHistoryQueue(ref Queue queHistory, string strEntry)
        {
            // Creates the queue through the ref parameter, so the caller's field holds the new
            // queue.
            if (queHistory == null)
            {
                queHistory = new Queue();
            }
            queHistory.Enqueue(strEntry);
        }

        /// <summary>
        /// Joins all queued lines into one entry and saves it through the audit service for the
        /// collection type; the queue is emptied as it is read, so each submit writes its lines
        /// once.
        /// </summary>
        private void UpdateAuditHistory(ref Queue queHistory, string identifier, CustomCollectionType collectionType)
        {
            // Nothing is written when the queue is null or empty.
            if (queHistory != null && queHistory.Count > 0)
            {
                object obj = null;
                StringBuilder sb = new StringBuilder();
                while (queHistory.Count > 0)
                {
                    obj = queHistory.Dequeue();
                    // Each entry is preceded by CRLF, so the combined text starts with a line
                    // break and holds one change per line.
                    sb.Append("\r\n");
                    sb.Append((string)obj);
                }
                switch (collectionType)
                {
                    case CustomCollectionType.ASSETS:

                        AssetAuditHistory objAssetAuditHistory = new AssetAuditHistory();
                        // CreatedDate uses the server's local time, and Owner is the current
                        // representative.
                        objAssetAuditHistory.CreatedDate = DateTime.Now;
                        objAssetAuditHistory.Owner = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
                        objAssetAuditHistory.Entry = sb.ToString();
                        // int.Parse throws FormatException for a non-numeric identifier; this
                        // applies to the asset, company, customer, service contract, configuration
                        // item and knowledge entry cases.
                        objAssetAuditHistory.Asset = new Asset(int.Parse(identifier));
                        AssetAuditHistoryService.Save(objAssetAuditHistory);

                        break;

                    case CustomCollectionType.COMPANIES:

                        CompanyAuditHistory objCompanyAuditHistory = new CompanyAuditHistory();
                        objCompanyAuditHistory.CreatedDate = DateTime.Now;
                        objCompanyAuditHistory.Owner = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
                        objCompanyAuditHistory.Entry = sb.ToString();
                        objCompanyAuditHistory.Company = new Company(int.Parse(identifier));
                        CompanyAuditHistoryService.Save(objCompanyAuditHistory);

                        break;

                    case CustomCollectionType.CUSTOMERS:

                        CustomerAuditHistory objCustomerAuditHistory = new CustomerAuditHistory();
                        objCustomerAuditHistory.CreatedDate = DateTime.Now;
                        objCustomerAuditHistory.Owner = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
                        objCustomerAuditHistory.Entry = sb.ToString();
                        objCustomerAuditHistory.Customer = new Customer(int.Parse(identifier));
                        CustomerAuditHistoryService.Save(objCustomerAuditHistory);

                        break;

                    case CustomCollectionType.INCIDENTS:

                        IncidentAuditHistory objIncidentAuditHistory = new IncidentAuditHistory();
                        objIncidentAuditHistory.CreatedDate = DateTime.Now;
                        objIncidentAuditHistory.Owner = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
                        objIncidentAuditHistory.Entry = sb.ToString();
                        // Incidents, problems, changes and purchases keep the identifier as text.
                        objIncidentAuditHistory.IncidentNumber = identifier;
                        IncidentAuditHistoryService.Save(objIncidentAuditHistory);

                        break;

                    case CustomCollectionType.PROBLEMS:

                        ProblemAuditHistory objProblemAuditHistory = new ProblemAuditHistory();
                        objProblemAuditHistory.CreatedDate = DateTime.Now;
                        objProblemAuditHistory.Owner = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
                        objProblemAuditHistory.Entry = sb.ToString();
                        objProblemAuditHistory.ProblemNumber = identifier;
                        ProblemAuditHistoryService.Save(objProblemAuditHistory);

                        break;

                    case CustomCollectionType.CHANGES:

                        ChangeAuditHistory objChangeAuditHistory = new ChangeAuditHistory();
                        objChangeAuditHistory.CreatedDate = DateTime.Now;
                        objChangeAuditHistory.Owner = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
                        objChangeAuditHistory.Entry = sb.ToString();
                        objChangeAuditHistory.ChangeNumber = identifier;
                        ChangeAuditHistoryService.Save(objChangeAuditHistory);

                        break;

                    case CustomCollectionType.PURCHASES:

                        PurchaseAuditHistory objPurchaseAuditHistory = new PurchaseAuditHistory();
                        objPurchaseAuditHistory.CreatedDate = DateTime.Now;
                        objPurchaseAuditHistory.Owner = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
                        objPurchaseAuditHistory.Entry = sb.ToString();
                        objPurchaseAuditHistory.PurchaseNumber = identifier;
                        PurchaseAuditHistoryService.Save(objPurchaseAuditHistory);

                        break;

                    case CustomCollectionType.SERVICE_CONTRACTS:

                        ServiceContractAuditHistory objServiceContractAuditHistory = new ServiceContractAuditHistory();
                        objServiceContractAuditHistory.CreatedDate = DateTime.Now;
                        objServiceContractAuditHistory.Owner = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
                        objServiceContractAuditHistory.Entry = sb.ToString();
                        objServiceContractAuditHistory.ServiceContract = new ServiceContract(int.Parse(identifier));
                        ServiceContractAuditHistoryService.Save(objServiceContractAuditHistory);

                        break;

                    case CustomCollectionType.CONFIGURATION_ITEMS:
                        
                        ConfigurationItemAuditHistory objConfigurationItemAuditHistory = new ConfigurationItemAuditHistory();
                        objConfigurationItemAuditHistory.CreatedDate = DateTime.Now;
                        objConfigurationItemAuditHistory.Owner = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
                        objConfigurationItemAuditHistory.Entry = sb.ToString();
                        objConfigurationItemAuditHistory.ConfigurationItem = new ConfigurationItem(int.Parse(identifier));
                        ConfigurationItemAuditHistoryService.Save(objConfigurationItemAuditHistory);
                        
                        break;

                    case CustomCollectionType.KNOWLEDGE_ENTRY:

                        KnowledgeEntryAuditHistory objKnowledgeEntryAuditHistory = new KnowledgeEntryAuditHistory();
                        objKnowledgeEntryAuditHistory.CreatedDate = DateTime.Now;
                        objKnowledgeEntryAuditHistory.Owner = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
                        objKnowledgeEntryAuditHistory.Entry = sb.ToString();
                        objKnowledgeEntryAuditHistory.KnowledgeEntry = new KnowledgeEntry(int.Parse(identifier));
                        KnowledgeEntryAuditHistoryService.Save(objKnowledgeEntryAuditHistory);

                        break;
                }
            }
        }
        #endregion

        #region Show/Hide

        /// <summary>
        /// Finds the field's value control, label, edit link, currency symbol and date image by the
        /// same ID rules used at build time, and enables or disables each one that exists.
        /// </summary>
        public void ToggleCustomField(int fieldID, bool on)
        {
            WebControl ctrlValue = (WebControl)this.FindControl("__cf" + fieldID.ToString());
            WebControl ctrlLabel = (WebControl)this.FindControl("lblFor__cf" + fieldID.ToString());
            HtmlControl ctrlEditLink = (HtmlControl)this.FindControl("lnkEditFor_cf" + fieldID.ToString());
            WebControl ctrlCurrencySymbol = (WebControl)this.FindControl("lblSymbolFor_cf" + fieldID.ToString());
            HtmlControl dateImage = (HtmlControl)this.FindControl("imgDatePickerFor_cf" + fieldID.ToString());

            if (ctrlValue != null)
            {
                ctrlValue.Enabled = on;
            }

            if (ctrlLabel != null)
            {
                ctrlLabel.Enabled = on;
                // bool.ToString gives "True" or "False", lower-cased here, so the onclick becomes
                // "return true;" or "return false;", which lets the browser's default click action
                // happen or stops it.
                ctrlLabel.Attributes["onclick"] = "return " + on.ToString().ToLower() + ";";
            }

            if (ctrlEditLink != null)
            {
                ctrlEditLink.Disabled = !on;
                ctrlEditLink.Attributes["onclick"] = "return " + on.ToString().ToLower() + ";";
            }

            if (ctrlCurrencySymbol != null)
            {
                ctrlCurrencySymbol.Enabled = on;
            }

            // Setting Visible to false stops the image from rendering at all, rather than
            // disabling it.
            if (dateImage != null)
            {
                // not there if read only
                dateImage.Visible = on;
            }
        }
        #endregion

        #endregion

        #region Page Events
        /// <summary>
        /// Custom control initization.
        /// </summary>
        /// <param name="e">An EventArgs that contains the event data.</param>
        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            // InitializeComponent runs first, so the ID "CustomFields" and the Load handler are
            // set before base initialization; every generated script builds element IDs from this
            // control's ClientID.
            base.OnInit(e);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.ID = "CustomFields";
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion
    }
}
