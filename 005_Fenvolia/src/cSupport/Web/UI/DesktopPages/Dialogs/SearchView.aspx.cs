/*
 * Dialog page that lets the user build up to three search conditions on a saved query view and
 * sends the resulting query text back to the browser. On first load the column lists of all three
 * rows are filled from the view's definition, and each item value packs column alias, filter type
 * and null text. Choosing a column rebuilds that row's operator list and inputs, and choosing an
 * operator shows or hides the second value used for range searches. Add and remove buttons show or
 * hide rows two and three, shifting row contents through SwapConditionValues so the visible rows
 * stay contiguous. The search button turns each visible, selected row into a SearchCondition, asks
 * SQLSearchBuilder for the query, and hands it back through a hidden field and a startup script.
 */
namespace Fenvolia.cSupport.Web.UI.DesktopPages.Dialogs
{
    using System;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    using Fenvolia.cSupport.Entities;
    using Fenvolia.cSupport.Entities.LoadSpans;
    using Fenvolia.cSupport.Facade.Search;
    using Fenvolia.cSupport.Services;
    using Fenvolia.cSupport.Web.UI.WebControls;

    public class SearchView : LicensedPageBase
    {
        /// <summary>
        /// Groups the controls of one condition row so the row-shifting code can treat all rows
        /// alike. It is a struct, but its fields are control references, so a copy still edits the
        /// real controls on the page.
        /// </summary>
        protected struct SearchConditionUI
        {
            /// <summary>
            /// Null for row 1, which has no combination list because nothing comes before it.
            /// </summary>
            public DropDownList SearchCombination;
            public DropDownList SearchColumn;
            public DropDownList SearchOperator;
            public TextBox SearchString1;
            public TextBox SearchString2;
            public Control DatePicker1;
            public Control DatePicker2;
            public Label SearchBetweenString;
        }

        protected HtmlForm ViewSearch;
        protected ScriptManager uxScriptManager;
        protected Section advancedSearchSection;
        protected HtmlTableRow uxtr_AdvancedSearch1;
        protected DropDownList ddlSearchColumn1;
        protected DropDownList ddlSearchOperator1;
        protected TextBox txtSearchString1;
        protected HtmlImage imgDatePicker1;
        protected DropDownList ddlSearchString1;
        protected Label lblSearchBetweenString1;
        protected TextBox txtSearchString1val2;
        protected HtmlImage imgDatePicker1val2;
        protected LinkButton lbtnAdd1;
        protected LinkButton lbtnRemove1;
        protected HtmlTableRow uxtr_AdvancedSearch2;
        protected DropDownList ddlSearchCombination2;
        protected DropDownList ddlSearchColumn2;
        protected DropDownList ddlSearchOperator2;
        protected TextBox txtSearchString2;
        protected HtmlImage imgDatePicker2;
        protected DropDownList ddlSearchString2;
        protected Label lblSearchBetweenString2;
        protected TextBox txtSearchString2val2;
        protected HtmlImage imgDatePicker2val2;
        protected LinkButton lbtnAdd2;
        protected LinkButton lbtnRemove2;
        protected HtmlTableRow uxtr_AdvancedSearch3;
        protected DropDownList ddlSearchCombination3;
        protected DropDownList ddlSearchColumn3;
        protected DropDownList ddlSearchOperator3;
        protected TextBox txtSearchString3;
        protected HtmlImage imgDatePicker3;
        protected DropDownList ddlSearchString3;
        protected Label lblSearchBetweenString3;
        protected TextBox txtSearchString3val2;
        protected HtmlImage imgDatePicker3val2;
        protected LinkButton lbtnRemove3;
        protected CheckBox chkSearchWithinResults;
        protected Button uxButton_Search;
        /// <summary>
        /// Hidden input that carries the built query text back to the browser.
        /// </summary>
        protected HtmlInputHidden txtSQLQuery;

        /// <summary>
        /// View id parsed from the ID query-string value on every request; QueryService.Get uses it
        /// to fetch the view's columns.
        /// </summary>
        private int m_viewId = 0;

        #region Events Handling

        #region Page Events

        protected void Page_Load(object sender, EventArgs e)
        {
            // int.Parse throws when ID is absent or not an integer, so the dialog must be opened
            // with a numeric ID.
            m_viewId = int.Parse(Request.QueryString["ID"]);

            // This lets the user know that they can "search within results" instead of just display the results.
            if (!Page.IsPostBack && Request.QueryString["IsExistingSearch"] != null)
                chkSearchWithinResults.Visible = true;

            // Runs on every request, but returns at once when row 1's column list already holds
            // items.
            LoadAdvancedSearchDetails();
        }

        #endregion Page Events

        #region Methods

        /// <summary>
        /// Fills the three column lists identically from the view's query definition, each starting
        /// with a Select... item valued -1. Only row 1's list is checked, so all three are filled
        /// together or not at all. If the query comes back new, nothing is added and the lists stay
        /// empty, so the next request tries again.
        /// </summary>
        private void LoadAdvancedSearchDetails()
        {
            // Only load the columns first time
            if (ddlSearchColumn1.Items.Count > 0)
                return;

            var loadSpan = new QueryLoadSpan(false)
            {
                Query = { Load = true }
            };

            Query query = QueryService.Get(m_viewId, loadSpan);

            if (query.IsNew == false)
            {
                ddlSearchColumn1.Items.Clear();
                ddlSearchColumn2.Items.Clear();
                ddlSearchColumn3.Items.Clear();

                ddlSearchColumn1.Items.Add(new ListItem("Select...", "-1"));
                ddlSearchColumn2.Items.Add(new ListItem("Select...", "-1"));
                ddlSearchColumn3.Items.Add(new ListItem("Select...", "-1"));

                // Populating DropDowns
                foreach (QueryColumn column in query.QueryDefinition.Columns)
                {
                    // Only columns that are displayed or used for categorisation are offered.
                    if (column.DisplayOrder > 0 || column.CategorizationLevel > 0)
                    {
                        // Packs alias, filter type as an integer and null text into one
                        // colon-separated value, which the other handlers split back apart on ':'.
                        // Single quotes in the null text are doubled, as in SQL string literals.
                        // For example, alias Qty, type integer 2 and null text n'a give
                        // Qty:2:n''a.
                        string sqlAlias = column.ColumnAlias + ":" + (int)column.FilterType + ":" + column.NullText.Replace("'", "''");

                        ddlSearchColumn1.Items.Add(new ListItem(column.Caption, sqlAlias));
                        ddlSearchColumn2.Items.Add(new ListItem(column.Caption, sqlAlias));
                        ddlSearchColumn3.Items.Add(new ListItem(column.Caption, sqlAlias));
                    }
                }
            }
        }

        /// <summary>
        /// Maps a row number to that row's controls. Numbers 1 to 3 fill every field except row 1's
        /// combination; any other number gives a struct whose fields are all null.
        /// </summary>
        private SearchConditionUI GetSearchConditionUI(int conditionNumber)
        {
            var conditionUI = new SearchConditionUI();

            switch (conditionNumber)
            {
                case 1:
                    conditionUI.SearchCombination = null;
                    conditionUI.SearchColumn = ddlSearchColumn1;
                    conditionUI.SearchOperator = ddlSearchOperator1;
                    conditionUI.SearchString1 = txtSearchString1;
                    conditionUI.SearchString2 = txtSearchString1val2;
                    conditionUI.DatePicker1 = imgDatePicker1;
                    conditionUI.DatePicker2 = imgDatePicker1val2;
                    conditionUI.SearchBetweenString = lblSearchBetweenString1;
                    break;

                case 2:
                    conditionUI.SearchCombination = ddlSearchCombination2;
                    conditionUI.SearchColumn = ddlSearchColumn2;
                    conditionUI.SearchOperator = ddlSearchOperator2;
                    conditionUI.SearchString1 = txtSearchString2;
                    conditionUI.SearchString2 = txtSearchString2val2;
                    conditionUI.DatePicker1 = imgDatePicker2;
                    conditionUI.DatePicker2 = imgDatePicker2val2;
                    conditionUI.SearchBetweenString = lblSearchBetweenString2;
                    break;

                case 3:
                    conditionUI.SearchCombination = ddlSearchCombination3;
                    conditionUI.SearchColumn = ddlSearchColumn3;
                    conditionUI.SearchOperator = ddlSearchOperator3;
                    conditionUI.SearchString1 = txtSearchString3;
                    conditionUI.SearchString2 = txtSearchString3val2;
                    conditionUI.DatePicker1 = imgDatePicker3;
                    conditionUI.DatePicker2 = imgDatePicker3val2;
                    conditionUI.SearchBetweenString = lblSearchBetweenString3;
                    break;
            }

            return conditionUI;
        }

        private void SetFieldFocusInUI(string fieldName)
        {
            // $get looks the element up by the id it is given, and callers pass server IDs such as
            // ddlSearchCombination2. The script runs after the page or partial update has loaded.
            ScriptManager.RegisterStartupScript(this, GetType(), "fieldFocusJS",
                String.Format("$get('{0}').focus();", fieldName), true);
        }

        // This governs the chance when you insert a new search criteria in the middle of a condition set
        private void SwapConditionValues(SearchConditionUI srcCondition, SearchConditionUI targetCondition, bool eraseSource)
        {
            // Copies one row's state onto another: the column choice, the operator items and
            // choice, both value texts with their keypress attributes and sizes, and which inputs
            // are visible. With eraseSource the source row is reset afterwards. AddCondition uses
            // this to open a blank row in the middle, and RemoveCondition uses it to pull lower
            // rows up.
            targetCondition.SearchColumn.SelectedIndex = srcCondition.SearchColumn.SelectedIndex;

            // The target's operator items are rebuilt here, before its SelectedIndex is set
            // further down, so that the index refers to the copied list. The same ListItem objects
            // are added, not new ones.
            targetCondition.SearchOperator.Items.Clear();
            foreach (ListItem li in srcCondition.SearchOperator.Items)
            {
                targetCondition.SearchOperator.Items.Add(li);
            }

            // Row 1 has no combination list, so the combination choice moves only between rows 2
            // and 3.
            if (targetCondition.SearchCombination != null && srcCondition.SearchCombination != null)
            {
                targetCondition.SearchCombination.SelectedIndex = srcCondition.SearchCombination.SelectedIndex;
            }

            targetCondition.SearchOperator.SelectedIndex = srcCondition.SearchOperator.SelectedIndex;
            targetCondition.SearchString1.Text = srcCondition.SearchString1.Text;
            targetCondition.SearchString1.Attributes["onkeypress"] = srcCondition.SearchString1.Attributes["onkeypress"];
            targetCondition.SearchString1.Width = srcCondition.SearchString1.Width;
            targetCondition.SearchString1.MaxLength = srcCondition.SearchString1.MaxLength;

            targetCondition.SearchString2.Text = srcCondition.SearchString2.Text;
            targetCondition.SearchString2.Attributes["onkeypress"] = srcCondition.SearchString2.Attributes["onkeypress"];
            targetCondition.SearchString2.Width = srcCondition.SearchString2.Width;
            targetCondition.SearchString2.MaxLength = srcCondition.SearchString2.MaxLength;

            targetCondition.SearchString2.Visible = srcCondition.SearchString2.Visible;
            targetCondition.DatePicker1.Visible = srcCondition.DatePicker1.Visible;
            targetCondition.SearchBetweenString.Visible = srcCondition.SearchBetweenString.Visible;
            targetCondition.DatePicker2.Visible = srcCondition.DatePicker2.Visible;

            // Resetting the source also empties its operator list, which stays empty until a
            // column is chosen again.
            if (eraseSource)
            {
                if (targetCondition.SearchCombination != null && srcCondition.SearchCombination != null)
                {
                    srcCondition.SearchCombination.ClearSelection();
                }

                srcCondition.SearchColumn.ClearSelection();
                srcCondition.SearchOperator.Items.Clear();
                srcCondition.SearchString1.Text = "";
                srcCondition.SearchString2.Text = "";
                srcCondition.DatePicker1.Visible = false;
                srcCondition.DatePicker2.Visible = false;
                srcCondition.SearchBetweenString.Visible = false;
            }
        }

        /// <summary>
        /// Resets a row to the state it has when no column is chosen: empty operator list, empty
        /// values, and second value, label and date pickers hidden. The combination choice and the
        /// first text box's visibility are left as they are.
        /// </summary>
        private void ClearSearchConditionUI(SearchConditionUI conditionUI)
        {
            conditionUI.SearchColumn.ClearSelection();
            conditionUI.SearchOperator.Items.Clear();
            conditionUI.SearchString1.Text = "";
            conditionUI.SearchString2.Text = "";
            conditionUI.SearchString2.Visible = false;
            conditionUI.DatePicker1.Visible = false;
            conditionUI.DatePicker2.Visible = false;
            conditionUI.SearchBetweenString.Visible = false;
        }

        /// <summary>
        /// Reads row n's controls by ID from the page and builds a SearchCondition from them; rows
        /// outside 1 to 3 give a blank SearchCondition. The column value must be a packed
        /// alias:type:nulltext entry. The Select... item, valued -1, has no second part, so
        /// values[1] would throw, and callers call this only for rows with a real column chosen.
        /// </summary>
        private SearchCondition GetSearchCondition(int condition)
        {
            if (condition > 0 && condition < 4)
            {
                DropDownList ddlSearchCombination = null;
                DropDownList ddlSearchColumn = null;
                DropDownList ddlSearchOperator = null;
                TextBox txtSearchString = null;
                TextBox txtSearchString2 = null;

                string conditionNumber = condition.ToString();

                var searchCondition = new SearchCondition();

                string columnName = "";
                // The -1 casts are placeholders that are overwritten below before they are used.
                QueryFilter.FilterTypes dataType = (QueryFilter.FilterTypes)(-1);
                SearchOperator searchOperator = (SearchOperator)(-1);

                if (condition > 1)
                {
                    ddlSearchCombination = (DropDownList)FindControl("ddlSearchCombination" + conditionNumber);
                }

                ddlSearchColumn = (DropDownList)FindControl("ddlSearchColumn" + conditionNumber);
                ddlSearchOperator = (DropDownList)FindControl("ddlSearchOperator" + conditionNumber);
                txtSearchString = (TextBox)FindControl("txtSearchString" + conditionNumber);
                txtSearchString2 = (TextBox)FindControl("txtSearchString" + conditionNumber + "val2");

                // Without RemoveEmptyEntries, an empty null text still yields a third, empty
                // element, so values[2] exists. For example, Qty:2: splits into Qty, 2 and an
                // empty string.
                string[] values = ddlSearchColumn.SelectedValue.Split(':');
                columnName = values[0];
                dataType = (QueryFilter.FilterTypes)Int32.Parse(values[1]);
                searchOperator = (SearchOperator)Int32.Parse(ddlSearchOperator.SelectedItem.Value);

                // Only rows 2 and 3 carry how they join the condition before them.
                if (ddlSearchCombination != null)
                {
                    searchCondition.ConditionCombination = (SearchConditionCombination)Int32.Parse(ddlSearchCombination.SelectedItem.Value);
                }

                searchCondition.ColumnName = columnName;
                searchCondition.ColumnDataType = dataType;
                searchCondition.Operator = searchOperator;
                searchCondition.Value1 = txtSearchString.Text;
                searchCondition.Value2 = txtSearchString2.Text;
                searchCondition.NullText = values[2];

                return searchCondition;
            }
            else
            {
                return new SearchCondition();
            }
        }

        #endregion Methods

        #region Server Events Handling

        /// <summary>
        /// Rebuilds a row's operator list and inputs for the filter type of the newly chosen
        /// column. The row number is the last character of the sender's ID, so ddlSearchColumn2
        /// gives 2. Sibling controls are found through the sender's parent.
        /// </summary>
        protected void ddlSearchColumn_SelectedIndexChanged(object sender, EventArgs e)
        {
            var sendingDdl = (DropDownList)sender;
            DropDownList ddlSearchOperator = null;
            TextBox txtSearchString = null;
            Control imgDatePicker1 = null;
            Control imgDatePicker2 = null;
            Control lblSearchString2EqualsString = null;
            Control txtSearchString2Val2 = null;

            string conditionNumber = sendingDdl.ID.Substring(sendingDdl.ID.Length - 1);
            // The value is the packed alias:type:nulltext string, or -1 for Select....
            string searchColumn = sendingDdl.Items[sendingDdl.SelectedIndex].Value;
            // RemoveEmptyEntries drops an empty null text, and -1 splits to a single element. In
            // that case the type falls back to -1, which matches no case below, leaving the
            // operator list empty and the text box hidden.
            string[] fieldValues = searchColumn.Split(new[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
            QueryFilter.FilterTypes queryFilter = fieldValues.Length > 1 ? (QueryFilter.FilterTypes)Int32.Parse(fieldValues[1]) : (QueryFilter.FilterTypes)(-1);

            // reset all controls
            ddlSearchOperator = (DropDownList)sendingDdl.Parent.FindControl("ddlSearchOperator" + conditionNumber);
            txtSearchString = (TextBox)sendingDdl.Parent.FindControl("txtSearchString" + conditionNumber);
            imgDatePicker1 = sendingDdl.Parent.FindControl("imgDatePicker" + conditionNumber);
            imgDatePicker2 = sendingDdl.Parent.FindControl("imgDatePicker" + conditionNumber + "val2");
            lblSearchString2EqualsString = sendingDdl.Parent.FindControl("lblSearchBetweenString" + conditionNumber);
            txtSearchString2Val2 = sendingDdl.Parent.FindControl("txtSearchString" + conditionNumber + "val2");

            // Everything is reset first so that each case only turns on what its type needs.
            ddlSearchOperator.Items.Clear();

            imgDatePicker1.Visible = false;
            imgDatePicker2.Visible = false;
            txtSearchString2Val2.Visible = false;
            lblSearchString2EqualsString.Visible = false;

            // MaxLength 0 means no limit; the date case narrows it to 10.
            txtSearchString.MaxLength = 0;
            txtSearchString.Width = Unit.Pixel(150);
            txtSearchString.Visible = false;

            switch (queryFilter)
            {
                // Boolean conditions take no typed value. The hidden text box carries the fixed
                // value true, and the operator alone chooses between true and not true.
                case QueryFilter.FilterTypes.Boolean:
                    ddlSearchOperator.Items.Add(new ListItem("is true", ((int)SearchOperator.Equals).ToString()));
                    ddlSearchOperator.Items.Add(new ListItem("is not true", ((int)SearchOperator.NotEquals).ToString()));

                    // The key includes the row number, so each row gets its own keypress binding.
                    // A second registration with the same type and key in one request is ignored.
                    ClientScript.RegisterClientScriptBlock(
                            GetType(),
                            "searchField_" + conditionNumber,
                            String.Format(
                                "$().ready(function(){{$(\"#{0}\").bind(\"keypress\", Input.dateFieldKeyPressHandler);}});",
                                txtSearchString.ClientID),
                            true);

                    txtSearchString.Text = "true";
                    txtSearchString.Visible = false;
                    break;

                case QueryFilter.FilterTypes.String:
                case QueryFilter.FilterTypes.Enum:
                    ddlSearchOperator.Items.Add(new ListItem("contains", ((int)SearchOperator.Contains).ToString()));
                    ddlSearchOperator.Items.Add(new ListItem("does not contain", ((int)SearchOperator.NotContains).ToString()));
                    ddlSearchOperator.Items.Add(new ListItem("is", ((int)SearchOperator.Equals).ToString()));
                    ddlSearchOperator.Items.Add(new ListItem("is not", ((int)SearchOperator.NotEquals).ToString()));
                    ddlSearchOperator.Items.Add(new ListItem("starts with", ((int)SearchOperator.StartsWith).ToString()));
                    ddlSearchOperator.Items.Add(new ListItem("ends with", ((int)SearchOperator.EndsWith).ToString()));
                    // Strings take free text, so any onkeypress attribute left on the box is
                    // removed.
                    txtSearchString.Attributes.Remove("onkeypress");
                    txtSearchString.Visible = true;
                    break;

                case QueryFilter.FilterTypes.Number:
                    ddlSearchOperator.Items.Add(new ListItem("is less than", ((int)SearchOperator.LessThan).ToString()));
                    ddlSearchOperator.Items.Add(new ListItem("is greater than", ((int)SearchOperator.GreaterThan).ToString()));
                    ddlSearchOperator.Items.Add(new ListItem("is", ((int)SearchOperator.Equals).ToString()));
                    ddlSearchOperator.Items.Add(new ListItem("is not", ((int)SearchOperator.NotEquals).ToString()));
                    txtSearchString.Visible = true;

                    ClientScript.RegisterClientScriptBlock(
                        GetType(),
                        "searchField_" + conditionNumber,
                        String.Format(
                            "$().ready(function(){{$(\"#{0}\").bind(\"keypress\", Input.numericFieldKeyPressHandler);}});",
                            txtSearchString.ClientID),
                        true);

                    break;

                case QueryFilter.FilterTypes.Date:
                    ddlSearchOperator.Items.Add(new ListItem("is before", ((int)SearchOperator.Before).ToString()));
                    ddlSearchOperator.Items.Add(new ListItem("is after", ((int)SearchOperator.After).ToString()));
                    ddlSearchOperator.Items.Add(new ListItem("is", ((int)SearchOperator.Equals).ToString()));
                    ddlSearchOperator.Items.Add(new ListItem("is not", ((int)SearchOperator.NotEquals).ToString()));
                    ddlSearchOperator.Items.Add(new ListItem("is between", ((int)SearchOperator.Between).ToString()));
                    ddlSearchOperator.Items.Add(new ListItem("is not between", ((int)SearchOperator.NotBetween).ToString()));
                    // Ten characters and a narrower box suit a date typed in or picked through the
                    // first date picker, which is shown below.
                    txtSearchString.MaxLength = 10;
                    txtSearchString.Width = Unit.Pixel(85);

                    ClientScript.RegisterClientScriptBlock(
                        GetType(),
                        "searchField_" + conditionNumber,
                        String.Format(
                            "$().ready(function(){{$(\"#{0}\").bind(\"keypress\", Input.dateFieldKeyPressHandler);}});",
                            txtSearchString.ClientID),
                        true);

                    txtSearchString.Visible = true;
                    imgDatePicker1.Visible = true;
                    break;
            }

            SetFieldFocusInUI(sendingDdl.ID);
        }

        /// <summary>
        /// Shows or hides a row's second value, its label and its second date picker according to
        /// the chosen operator. Only Between and NotBetween use two values, and they are offered
        /// only for date columns, so the second box is set up as a date field.
        /// </summary>
        protected void ddlSearchOperator_SelectedIndexChanged(object sender, EventArgs e)
        {
            var sendingDdl = (DropDownList)sender;
            var searchOperator = (SearchOperator)Int32.Parse(sendingDdl.SelectedItem.Value);
            TextBox txtSearchString1 = null;
            TextBox txtSearchString2 = null;
            Control imgDatePicker2 = null;
            Control lblSearchString2EqualsString = null;

            string conditionNumber = sendingDdl.ID.Substring(sendingDdl.ID.Length - 1);

            imgDatePicker2 = sendingDdl.Parent.FindControl("imgDatePicker" + conditionNumber + "val2");
            lblSearchString2EqualsString = sendingDdl.Parent.FindControl("lblSearchBetweenString" + conditionNumber);
            txtSearchString1 = (TextBox)sendingDdl.Parent.FindControl("txtSearchString" + conditionNumber);
            txtSearchString2 = (TextBox)sendingDdl.Parent.FindControl("txtSearchString" + conditionNumber + "val2");

            switch (searchOperator)
            {
                case SearchOperator.Between:
                case SearchOperator.NotBetween:
                    lblSearchString2EqualsString.Visible = true;
                    txtSearchString2.Visible = true;
                    txtSearchString2.Width = Unit.Pixel(85);
                    txtSearchString2.MaxLength = 10;
                    imgDatePicker2.Visible = true;
                    txtSearchString1.Visible = true;

                    ClientScript.RegisterClientScriptBlock(
                        GetType(),
                        "searchFieldVal2_" + conditionNumber,
                        String.Format(
                            "$().ready(function(){{$(\"#{0}\").bind(\"keypress\", Input.dateFieldKeyPressHandler);}});",
                            txtSearchString2.ClientID),
                        true);

                    break;

                default:
                    txtSearchString1.Visible = true;
                    // The text is matched rather than the operator value, because the Boolean
                    // operators reuse Equals and NotEquals, which other types also use. 'is not
                    // true' does not contain 'is true', so each needs its own check; either one
                    // keeps the value true and hides the box.
                    if (sendingDdl.SelectedItem.Text.IndexOf("is true") > -1)
                    {
                        txtSearchString1.Text = "true";
                        txtSearchString1.Visible = false;
                    }

                    if (sendingDdl.SelectedItem.Text.IndexOf("is not true") > -1)
                    {
                        txtSearchString1.Text = "true";
                        txtSearchString1.Visible = false;
                    }

                    lblSearchString2EqualsString.Visible = false;
                    txtSearchString2.Visible = false;
                    imgDatePicker2.Visible = false;
                    break;
            }

            SetFieldFocusInUI(sendingDdl.ID);
        }

        // modifies the UI adding an empty search row
        protected void AddCondition(object sender, EventArgs e)
        {
            // Rows are added in order and capped at three. Pressing add on row 1 while row 2 is
            // showing moves row 2's content down to row 3 and clears row 2, so the new blank row
            // sits right under row 1. Once row 3 shows, both add buttons are disabled.
            var controlAdd = (Control)sender;
            string conditionNumber = "";

            // This can be called w/ or w/o a button sender, used for pre-populating an existing search
            if (sender != null)
            {
                // The row number is the last character of the button ID, so lbtnAdd1 gives 1.
                conditionNumber = controlAdd.ID.Substring(controlAdd.ID.Length - 1);

                // Prevent adding more than 3 lines
                if (uxtr_AdvancedSearch3.Visible)
                {
                    return;
                }

                if (conditionNumber == "1")
                {
                    if (!uxtr_AdvancedSearch2.Visible)
                    {
                        uxtr_AdvancedSearch2.Visible = true;
                    }
                    else if (!uxtr_AdvancedSearch3.Visible)
                    {
                        SearchConditionUI conditionUI2;
                        SearchConditionUI conditionUI3;

                        conditionUI2 = GetSearchConditionUI(2);
                        conditionUI3 = GetSearchConditionUI(3);
                        SwapConditionValues(conditionUI2, conditionUI3, true);
                        uxtr_AdvancedSearch3.Visible = true;
                        lbtnAdd1.Enabled = false;
                        lbtnAdd2.Enabled = false;
                    }

                    SetFieldFocusInUI("ddlSearchCombination2");
                }
                else if (conditionNumber == "2")
                {
                    if (!uxtr_AdvancedSearch3.Visible)
                    {
                        uxtr_AdvancedSearch3.Visible = true;
                        lbtnAdd1.Enabled = false;
                        lbtnAdd2.Enabled = false;
                        SetFieldFocusInUI("ddlSearchCombination3");
                    }
                }
            }
        }

        // modifies the UI removing a search row
        protected void RemoveCondition(object sender, EventArgs e)
        {
            // Removing a row pulls the rows below it up one place and hides the last visible row;
            // removing the only row just clears it. For example, with three rows, removing row 1
            // copies row 2 into row 1 and row 3 into row 2, then hides row 3 and re-enables both
            // add buttons.
            var controlRemove = (Control)sender;
            string conditionNumber = "";

            // This can be called w/ or w/o a button sender, used for pre-populating an existing search
            if (sender != null)
            {
                conditionNumber = controlRemove.ID.Substring(controlRemove.ID.Length - 1);

                if (conditionNumber == "1")
                {
                    SearchConditionUI conditionUI1, conditionUI2, conditionUI3;
                    conditionUI1 = GetSearchConditionUI(1);

                    if (!uxtr_AdvancedSearch2.Visible)
                    {
                        // Row 1 always stays visible, so it is cleared instead of hidden.
                        ClearSearchConditionUI(conditionUI1);
                    }
                    else
                    {
                        conditionUI2 = GetSearchConditionUI(2);
                        SwapConditionValues(conditionUI2, conditionUI1, true);

                        if (uxtr_AdvancedSearch3.Visible)
                        {
                            conditionUI3 = GetSearchConditionUI(3);
                            SwapConditionValues(conditionUI3, conditionUI2, true);
                            uxtr_AdvancedSearch3.Visible = false;
                            lbtnAdd1.Enabled = true;
                            lbtnAdd2.Enabled = true;
                        }
                        else
                        {
                            ClearSearchConditionUI(conditionUI2);
                            uxtr_AdvancedSearch2.Visible = false;
                        }
                    }

                    SetFieldFocusInUI("ddlSearchColumn1");
                }
                else if (conditionNumber == "2")
                {
                    SearchConditionUI conditionUI2, conditionUI3;
                    conditionUI2 = GetSearchConditionUI(2);

                    if (!uxtr_AdvancedSearch3.Visible)
                    {
                        ClearSearchConditionUI(conditionUI2);
                        uxtr_AdvancedSearch2.Visible = false;
                        SetFieldFocusInUI("ddlSearchColumn1");
                        return;
                    }
                    else
                    {
                        conditionUI3 = GetSearchConditionUI(3);
                        SwapConditionValues(conditionUI3, conditionUI2, true);
                        uxtr_AdvancedSearch3.Visible = false;
                        lbtnAdd1.Enabled = true;
                        lbtnAdd2.Enabled = true;
                    }

                    SetFieldFocusInUI("ddlSearchCombination2");
                }
                else
                {
                    // Any other suffix belongs to row 3's button; that is the last row, so nothing
                    // needs shifting.
                    SearchConditionUI conditionUI3;
                    conditionUI3 = GetSearchConditionUI(3);
                    ClearSearchConditionUI(conditionUI3);
                    uxtr_AdvancedSearch3.Visible = false;
                    lbtnAdd1.Enabled = true;
                    lbtnAdd2.Enabled = true;
                    SetFieldFocusInUI("ddlSearchCombination2");
                }
            }
        }

        // Builds the query and returns it to the client
        protected void uxButton_Search_Click(object sender, EventArgs e)
        {
            // Conditions are built only when row 1 has a column chosen. Otherwise the empty result
            // is still returned, so the client receives an empty query.
            SearchBuilder searchBuilder = new SQLSearchBuilder();

            string resultAdvanced = "";

            if (ddlSearchColumn1.SelectedIndex != 0)
            {
                searchBuilder.AddCondition(GetSearchCondition(1));

                // Hidden rows are skipped even if they still hold a selection, and index 0 is the
                // Select... item.
                if (uxtr_AdvancedSearch2.Visible && ddlSearchColumn2.SelectedIndex > 0)
                {
                    searchBuilder.AddCondition(GetSearchCondition(2));
                }

                if (uxtr_AdvancedSearch3.Visible && ddlSearchColumn3.SelectedIndex > 0)
                {
                    searchBuilder.AddCondition(GetSearchCondition(3));
                }

                // A FormatException here is reported to the user as an invalid date, and the
                // method returns without sending any query to the client.
                try
                {
                    resultAdvanced = searchBuilder.GetQuery();
                }
                catch (FormatException)
                {
                    ScriptManager.RegisterClientScriptBlock(
                        Page,
                        GetType(),
                        "incorrectFormat",
                        "alert('A valid date must be entered before continuing.')",
                        true);
                    return;
                }
            }

            // Focus goes back to row 1's value box when it is shown; the returnSearch script is
            // registered after it.
            if (txtSearchString1.Visible)
            {
                SetFieldFocusInUI("txtSearchString1");
            }

            ReturnQueryToClient(resultAdvanced);
        }

        /// <summary>
        /// Writes the query to the hidden field, then registers a startup script that calls
        /// returnSearch. The script runs after the page or partial update, when the field's value
        /// is already set.
        /// </summary>
        private void ReturnQueryToClient(string sql)
        {
            txtSQLQuery.Value = sql;
            ScriptManager.RegisterStartupScript(Page, GetType(), "returnQueryJS", "returnSearch();", true);
        }

        #endregion Server Events Handling

        #endregion Events Handling
    }
}
