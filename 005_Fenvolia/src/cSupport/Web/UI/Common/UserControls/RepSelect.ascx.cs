/*
 * Lets a page pick support reps from a searchable grid, either several at once through the grid's
 * row selector or a single rep through a per-row link. On first load the search column and match
 * type are restored from a named cookie, and each search writes them back. The static Select
 * returns a sorted DataView, either of all reps or of reps matching a filter clause built by
 * SearchReps. After every data bind, HandleSearchWithinState stores the current filter in a hidden
 * field, protected with MachineKey, so that the next search can be narrowed to it. The vendor-only
 * and configuration-item flags reach Select as the string values written to hidden fields on first
 * load.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using System.Xml.XPath;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Web.UI.Common;
using Fenvolia.cSupport.Data.Proxy;

namespace Fenvolia.cSupport.Web.UI.Common.UserControls
{
    public class RepSelect : UserControl
    {
        /// <summary>
        /// ViewState key that holds the cookie name; the two keys below are value names inside that
        /// cookie.
        /// </summary>
        private const string SEARCH_SETTINGS_KEY = "Fenvolia.cSupport.SearchSettingsCookieName";
        private const string SEARCH_TYPE = "RepSearchType";
        private const string SEARCH_COLUMN = "RepSearchColumn";

        private const string ROW_SELECTOR_ITEM_CHECKBOX = "uxCheckBox_ItemRowSelector";
        private const string ROW_SELECTOR_HIDDEN_FIELD = "uxHiddenField_ItemRowSelectorValue";

        private const string HEIGHT_KEY = "RepSelectHeight";
        private const string WIDTH_KEY = "RepSelectWidth";

        /// <summary>
        /// Built lazily from the grid's row selector on first read and then cached, so selection
        /// changes made later in the same request are not reflected.
        /// </summary>
        private SupportRepresentativeCollection _selectedReps = null;
        /// <summary>
        /// Built lazily like the field above, but its Inserted, Removed and Cleared events are
        /// wired back to the row selector so that edits to the collection stay in step with the
        /// grid.
        /// </summary>
        private SupportRepresentativeCollection _preSelectedReps = null;

        /// <summary>
        /// These flags are plain fields, not ViewState, and are read only on first load, where they
        /// are copied into hidden fields; on postbacks those hidden fields carry the values.
        /// </summary>
        private bool _includeVendorsOnly = false;
        private bool _excludeRepsWithAssociatedConfigurationItems = false;

        protected Panel uxPanel_RepSearch;
        protected DropDownList uxDropDownList_RepSearchColumn;
        protected DropDownList uxDropDownListRepSearchType;
        protected TextBox uxTextBox_RepSearch;
        protected Button uxButton_RepSearch;
        protected Button uxButton_RepShowAll;
        protected CheckBox uxCheckBox_SearchWithinResults;
        protected HtmlGenericControl uxDiv_GridViewWrapper;
        protected Fenvolia.Web.UI.WebControls.FenvoliaGridView uxGridView_Reps;
        protected HiddenField uxHiddenField_LastSearch;
        protected HiddenField uxHiddenField_VendorsOnly;
        protected HiddenField uxHiddenField_ExcludeRepsWithConfigurationItems;
        protected HiddenField uxHiddenField_Height;
        protected HiddenField uxHiddenField_Width;
        protected ObjectDataSource uxObjectDataSource_Reps;

        public SupportRepresentativeCollection SelectedReps
        {
            get
            {
                // int.Parse throws FormatException if any selected value is not an integer.
                if (_selectedReps == null)
                {
                    _selectedReps = new SupportRepresentativeCollection();

                    foreach (string repId in uxGridView_Reps.RowSelector.SelectedValues)
                    {
                        _selectedReps.Add(new SupportRepresentative(int.Parse(repId)));
                    }

                    // Clearing this collection also clears the grid's selected rows; adding or
                    // removing items does not touch the grid.
                    _selectedReps.Cleared += new CollectionClearedDelegate(SelectedReps_Cleared);
                }

                return _selectedReps;
            }
        }

        public SupportRepresentativeCollection PreSelectedReps
        {
            get
            {
                if (_preSelectedReps == null)
                {
                    _preSelectedReps = new SupportRepresentativeCollection();

                    foreach (string repId in uxGridView_Reps.RowSelector.PreSelectedValues)
                    {
                        _preSelectedReps.Add(new SupportRepresentative(int.Parse(repId)));
                    }

                    // The handlers are attached after the initial fill, so loading the existing
                    // values does not echo back into the row selector.
                    _preSelectedReps.Inserted += new CollectionChangedDelegate(PreSelectedReps_Inserted);
                    _preSelectedReps.Removed += new CollectionChangedDelegate(PreSelectedReps_Removed);
                    _preSelectedReps.Cleared += new CollectionClearedDelegate(PreSelectedReps_Cleared);
                }

                return _preSelectedReps;
            }
        }

        public string SearchSettingsCookieName
        {
            get
            {
                return ViewState[SEARCH_SETTINGS_KEY] as string;
            }

            set
            {
                ViewState[SEARCH_SETTINGS_KEY] = value;
            }
        }

        public Unit Height
        {
            get
            {
                // Unit.Empty means no size was set, and no style is applied for it.
                if (ViewState[HEIGHT_KEY] == null)
                {
                    return Unit.Empty;
                }
                else
                {
                    return (Unit)ViewState[HEIGHT_KEY];
                }
            }

            set
            {
                ViewState[HEIGHT_KEY] = value;

                // The wrapper can be null when the property is set before child controls exist;
                // Page_Load re-applies the stored value on every request.
                if (value != Unit.Empty && uxDiv_GridViewWrapper != null)
                {
                    uxDiv_GridViewWrapper.Attributes.CssStyle[HtmlTextWriterStyle.Height] = value.ToString();
                }
            }
        }

        public Unit Width
        {
            get
            {
                if (ViewState[WIDTH_KEY] == null)
                {
                    return Unit.Empty;
                }
                else
                {
                    return (Unit)ViewState[WIDTH_KEY];
                }
            }

            set
            {
                ViewState[WIDTH_KEY] = value;

                if (value != Unit.Empty && uxDiv_GridViewWrapper != null)
                {
                    uxDiv_GridViewWrapper.Attributes.CssStyle[HtmlTextWriterStyle.Width] = value.ToString();
                }
            }
        }

        /// <summary>
        /// Reads and writes the grid setting directly. False switches to single-select mode, which
        /// Page_Load and RowDataBound handle by using a link column.
        /// </summary>
        public bool MultipleSelect
        {
            get
            {
                return uxGridView_Reps.AutoGenerateRowSelector;
            }

            set
            {
                uxGridView_Reps.AutoGenerateRowSelector = value;
            }
        }

        public bool IncludeVendorsOnly
        {
            get
            {
                return this._includeVendorsOnly;
            }
            set
            {
                this._includeVendorsOnly = value;
            }
        }

        public bool ExcludeRepsWithAssociatedConfigurationItems
        {
            get
            {
                return this._excludeRepsWithAssociatedConfigurationItems;
            }
            set
            {
                this._excludeRepsWithAssociatedConfigurationItems = value;
            }
        }

        private void SelectedReps_Cleared()
        {
            uxGridView_Reps.RowSelector.ClearSelectedRows(uxGridView_Reps);
        }

        private void PreSelectedReps_Removed(int index, object value)
        {
            SupportRepresentative item = value as SupportRepresentative;

            if (item != null)
            {
                // Reps are matched to selector values by the string form of Identifier.
                uxGridView_Reps.RowSelector.PreSelectedValues.Remove(item.Identifier.ToString());
            }
        }

        private void PreSelectedReps_Inserted(int index, object value)
        {
            SupportRepresentative item = value as SupportRepresentative;

            if (item != null)
            {
                // The Contains check keeps the selector free of duplicates when the same rep is
                // inserted twice.
                if (!uxGridView_Reps.RowSelector.PreSelectedValues.Contains(item.Identifier.ToString()))
                {
                    uxGridView_Reps.RowSelector.PreSelectedValues.Add(item.Identifier.ToString());
                }
            }
        }

        private void PreSelectedReps_Cleared()
        {
            uxGridView_Reps.RowSelector.PreSelectedValues.Clear();
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // Cookie settings, column layout and the hidden flags are set only on first load; on
            // postbacks the dropdowns and grid keep their posted state.
            if (!IsPostBack)
            {
                if (SearchSettingsCookieName != null)
                {
                    try
                    {
                        HttpCookie cookie = Request.Cookies[SearchSettingsCookieName];

                        if (cookie != null)
                        {
                            string searchColumnValue = cookie.Values[SEARCH_COLUMN];
                            string searchTypeValue = cookie.Values[SEARCH_TYPE];

                            if (searchColumnValue != null)
                            {
                                uxDropDownList_RepSearchColumn.ClearSelection();
                                // FindByValue returns null for a value that is not in the list, so
                                // a stale cookie value throws here. The exception is caught and
                                // logged, and the list is left with its selection cleared.
                                uxDropDownList_RepSearchColumn.Items.FindByValue(searchColumnValue).Selected = true;
                            }

                            if (searchTypeValue != null)
                            {
                                uxDropDownListRepSearchType.ClearSelection();
                                uxDropDownListRepSearchType.Items.FindByValue(searchTypeValue).Selected = true;
                            }
                        }
                    }
                    catch (Exception exception)
                    {
                        // A failure to read the cookie is only logged, and the page goes on
                        // loading with the default selections.
                        NameValueCollection details = new NameValueCollection();
                        details.Add("Exception:", exception.ToString());

                        Fenvolia.LoggingManagement.LoggingManager.Publish(string.Format("Unable to load settings from \"{0}\" cookie.", SearchSettingsCookieName), details, Fenvolia.LoggingManagement.LogEntryLevel.Error, 0);
                    }
                }

                if (!MultipleSelect)
                {
                    // After the column at index 1 is removed, the column that was at index 2 moves
                    // to index 1 and is shown; RowDataBound expects a HyperLink in cell 1 in this
                    // mode.
                    uxGridView_Reps.Columns.RemoveAt(1);
                    uxGridView_Reps.Columns[1].Visible = true;
                }

                // bool.ToString gives "True" or "False", which bool.Parse in Select reads back.
                uxHiddenField_VendorsOnly.Value = IncludeVendorsOnly.ToString();
                uxHiddenField_ExcludeRepsWithConfigurationItems.Value = ExcludeRepsWithAssociatedConfigurationItems.ToString();
            }

            // The ViewState sizes are applied first and the hidden field values last, so a
            // non-empty hidden field value overrides the property.
            if (Height != Unit.Empty)
            {
                uxDiv_GridViewWrapper.Attributes.CssStyle[HtmlTextWriterStyle.Height] = Height.ToString();
            }

            if (Width != Unit.Empty)
            {
                uxDiv_GridViewWrapper.Attributes.CssStyle[HtmlTextWriterStyle.Width] = Width.ToString();
            }

            if (!string.IsNullOrEmpty(uxHiddenField_Height.Value))
            {
                uxDiv_GridViewWrapper.Attributes.CssStyle[HtmlTextWriterStyle.Height] = uxHiddenField_Height.Value;
            }

            if (!string.IsNullOrEmpty(uxHiddenField_Width.Value))
            {
                uxDiv_GridViewWrapper.Attributes.CssStyle[HtmlTextWriterStyle.Width] = uxHiddenField_Width.Value;
            }
        }

        protected void uxButton_RepSearch_Click(object sender, EventArgs e)
        {
            // A search needs SearchSettingsCookieName. Without it the click throws before the data
            // source is queried.
            if (SearchSettingsCookieName != null)
            {
                HttpCookie cookie = Request.Cookies[SearchSettingsCookieName];

                if (cookie == null)
                {
                    cookie = new HttpCookie(SearchSettingsCookieName);
                }

                // Set replaces an existing value instead of adding a second one under the same
                // name.
                cookie.Values.Set(SEARCH_COLUMN, uxDropDownList_RepSearchColumn.SelectedValue);
                cookie.Values.Set(SEARCH_TYPE, uxDropDownListRepSearchType.SelectedValue);
                // The cookie is re-issued on every search, so its 30-day expiry restarts each
                // time.
                cookie.Expires = DateTime.Now + TimeSpan.FromDays(30);

                Response.Cookies.Add(cookie);
            }
            else
            {
                throw new Exception("The SearchSettingCookieName property is null and must be specified to persist setting.");
            }

            uxObjectDataSource_Reps.Select();
        }

        protected void uxButton_RepShowAll_Click(object sender, EventArgs e)
        {
            // "*" is the marker that Select treats as "all reps".
            uxTextBox_RepSearch.Text = "*";

            uxObjectDataSource_Reps.Select();
        }

        public void ResetSearchString()
        {
            uxTextBox_RepSearch.Text = "*";
        }

        /// <summary>
        /// Null or empty searchText returns an empty DataView without calling the service. "*"
        /// after trimming fetches all reps, filtered only when a flag is set; any other text goes
        /// to SearchReps. Both flag strings must parse as booleans or bool.Parse throws.
        /// </summary>
        public static DataView Select(string searchColumn, string searchType, string searchText, string sortExpression, bool appendSearch, string previousSearch, string vendorsOnly, string excludeRepsWithConfigurationItems)
        {
            DataSet dataSet = null;

            if (searchText != null && searchText != string.Empty)
            {
                if (searchText.Trim() == "*")
                {
                    if (bool.Parse(vendorsOnly) || bool.Parse(excludeRepsWithConfigurationItems))
                    {
                        // For example, "True" and "True" give "IS_VENDOR = 1 AND
                        // ID_CONFIGURATION_ITEM IS NULL", while "False" and "True" give
                        // "ID_CONFIGURATION_ITEM IS NULL".
                        string whereClause = bool.Parse(vendorsOnly) ? "IS_VENDOR = 1" : string.Empty;

                        bool repsExists = bool.Parse(excludeRepsWithConfigurationItems);

                        if (!string.IsNullOrEmpty(whereClause) && repsExists != false)
                        {
                            whereClause = string.Format("{0} AND ID_CONFIGURATION_ITEM IS NULL", whereClause);
                        }
                        else if (repsExists)
                        {
                            whereClause = "ID_CONFIGURATION_ITEM IS NULL";
                        }

                        using (Fenvolia.cSupport.Data.Proxy.RepProxyService svc = new Fenvolia.cSupport.Data.Proxy.RepProxyService())
                        {
                            dataSet = svc.GetAllRepsWhere(whereClause);
                        }
                    }
                    else
                    {
                        using (Fenvolia.cSupport.Data.Proxy.RepProxyService svc = new Fenvolia.cSupport.Data.Proxy.RepProxyService())
                        {
                            dataSet = svc.GetAllRepsForDisplay();
                        }
                    }
                }
                else
                {
                    dataSet = SearchReps(searchColumn, searchType, searchText, appendSearch, previousSearch, vendorsOnly, excludeRepsWithConfigurationItems);
                }
            }

            // Only the first table is used. An empty sortExpression leaves the view in its stored
            // order.
            if (DataProxyService.DataSetContainsTables(dataSet))
            {
                dataSet.Tables[0].DefaultView.Sort = sortExpression;
                return dataSet.Tables[0].DefaultView;
            }
            else
            {
                return new DataView();
            }
        }

        /// <summary>
        /// Every prefix condition ends in " AND " so that the column condition always completes the
        /// clause. For example, column NAME, Contains and text " o'b " give "NAME LIKE '%o''b%'".
        /// previousSearch must be a value produced by ProtectClause, or UnprotectClause throws.
        /// </summary>
        private static DataSet SearchReps(string searchColumn, string searchType, string searchText, bool appendSearch, string previousSearch, string vendorsOnly, string excludeRepsWithConfigurationItems)
        {
            StringBuilder sb = new StringBuilder();

            if (bool.Parse(vendorsOnly))
            {
                sb.Append("IS_VENDOR = 1 AND ");
            }

            if (bool.Parse(excludeRepsWithConfigurationItems))
            {
                sb.Append("ID_CONFIGURATION_ITEM IS NULL AND ");
            }

            if (appendSearch && !string.IsNullOrEmpty(previousSearch))
            {
                sb.AppendFormat("{0} AND ", UnprotectClause(previousSearch));
            }

            searchText = searchText.Trim();

            sb.Append(searchColumn);
            // searchType must be the integer text of a SelectCustomerSearchOption value.
            switch ((SelectCustomerSearchOption)int.Parse(searchType))
            {
                case SelectCustomerSearchOption.Contains:
                    sb.Append(" LIKE '%");
                    // Percent signs and asterisks are removed so user text adds no wildcards of
                    // its own, and single quotes are doubled so the text stays inside the quoted
                    // literal.
                    sb.Append(searchText.Replace("%", "").Replace("*", "").Replace("'", "''"));
                    sb.Append("%'");

                    break;
                case SelectCustomerSearchOption.StartsWith:
                    sb.Append(" LIKE '");
                    sb.Append(searchText.Replace("%", "").Replace("*", "").Replace("'", "''"));
                    sb.Append("%'");

                    break;
                case SelectCustomerSearchOption.EndsWith:
                    sb.Append(" LIKE '%");
                    sb.Append(searchText.Replace("%", "").Replace("*", "").Replace("'", "''"));
                    sb.Append("'");

                    break;
                case SelectCustomerSearchOption.Is:
                    sb.Append(" = '");
                    sb.Append(searchText.Replace("%", "").Replace("*", "").Replace("'", "''"));
                    sb.Append("'");

                    break;
            }

            using (Fenvolia.cSupport.Data.Proxy.RepProxyService svc = new Fenvolia.cSupport.Data.Proxy.RepProxyService())
            {
                return svc.GetAllRepsWhere(sb.ToString());
            }
        }

        /// <summary>
        /// Runs after every binding, so the stored filter always matches the search that produced
        /// the rows now shown.
        /// </summary>
        protected void uxGridView_Reps_DataBound(object sender, EventArgs e)
        {
            HandleSearchWithinState();
        }

        /// <summary>
        /// Builds the clause the same way as SearchReps but without the vendor and
        /// configuration-item prefixes, chained onto the last stored search. Each stored clause
        /// therefore contains all earlier narrowed searches, for example "A AND B AND C" after
        /// three chained searches.
        /// </summary>
        private string GetWhereClause(string searchText, string searchType, string searchColumn)
        {
            StringBuilder sb = new StringBuilder();

            if (uxHiddenField_LastSearch.Value.Length > 0)
            {
                sb.AppendFormat("{0} AND ", UnprotectClause(uxHiddenField_LastSearch.Value));
            }

            searchText = searchText.Trim();

            sb.Append(searchColumn);
            switch ((SelectCustomerSearchOption)int.Parse(searchType))
            {
                case SelectCustomerSearchOption.Contains:
                    sb.Append(" LIKE '%");
                    sb.Append(searchText.Replace("%", "").Replace("*", "").Replace("'", "''"));
                    sb.Append("%'");

                    break;
                case SelectCustomerSearchOption.StartsWith:
                    sb.Append(" LIKE '");
                    sb.Append(searchText.Replace("%", "").Replace("*", "").Replace("'", "''"));
                    sb.Append("%'");

                    break;
                case SelectCustomerSearchOption.EndsWith:
                    sb.Append(" LIKE '%");
                    sb.Append(searchText.Replace("%", "").Replace("*", "").Replace("'", "''"));
                    sb.Append("'");

                    break;
                case SelectCustomerSearchOption.Is:
                    sb.Append(" = '");
                    sb.Append(searchText.Replace("%", "").Replace("*", "").Replace("'", "''"));
                    sb.Append("'");

                    break;
            }

            return ProtectClause(sb.ToString());
        }

        /// <summary>
        /// The purpose string ties the value to this class, so Unprotect must use the same purpose.
        /// Base64 turns the protected bytes into text a hidden field can hold.
        /// </summary>
        private static string ProtectClause(string clause)
        {
            return Convert.ToBase64String(MachineKey.Protect(Encoding.UTF8.GetBytes(clause), typeof(RepSelect).FullName));
        }

        private static string UnprotectClause(string value)
        {
            return Encoding.UTF8.GetString(MachineKey.Unprotect(Convert.FromBase64String(value), typeof(RepSelect).FullName));
        }

        private void HandleSearchWithinState()
        {
            // An unchecked but enabled box discards the previous clause, so the new clause built
            // below starts fresh rather than being chained.
            if (!uxCheckBox_SearchWithinResults.Checked && uxCheckBox_SearchWithinResults.Enabled)
            {
                uxHiddenField_LastSearch.Value = string.Empty;
            }

            // Narrowing is offered only after a real search, meaning not "*" and not empty, that
            // returned rows; otherwise the stored clause is dropped and the checkbox is reset and
            // disabled.
            if (uxTextBox_RepSearch.Text != "*" && !string.IsNullOrEmpty(uxTextBox_RepSearch.Text) && uxGridView_Reps.Rows.Count > 0)
            {
                uxHiddenField_LastSearch.Value = this.GetWhereClause(this.uxTextBox_RepSearch.Text, this.uxDropDownListRepSearchType.SelectedValue, this.uxDropDownList_RepSearchColumn.SelectedValue);
                uxCheckBox_SearchWithinResults.Enabled = true;
            }
            else
            {
                uxHiddenField_LastSearch.Value = string.Empty;
                uxCheckBox_SearchWithinResults.Checked = false;
                uxCheckBox_SearchWithinResults.Enabled = false;
            }
        }

        protected void uxGridView_Reps_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (!MultipleSelect && e.Row.RowType == DataControlRowType.DataRow)
            {
                // The grid's DataKeys must include an "ID" field that boxes an int, or this cast
                // throws.
                int repId = (int)((GridView)sender).DataKeys[e.Row.RowIndex]["ID"];

                HyperLink link = (HyperLink)e.Row.Cells[1].Controls[0];
                // Each row's link runs the page script with 8 and the rep's ID, then closes the
                // window.
                link.NavigateUrl = string.Format("javascript:returnCustomerOrRep({0}, {1}); window.close();", 8, repId);
            }
        }
    }
}
