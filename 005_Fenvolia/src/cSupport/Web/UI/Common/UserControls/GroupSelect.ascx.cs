/*
 * Shows customer groups or support rep groups in a grid so the user can pick one or several, and
 * turns the grid's selections into group collections. On the first request Page_Load picks the
 * data source and column layout; on every request it applies a stored frame size. The radio list
 * can switch sources later and rebind. The two static select methods load groups, filter them by
 * an exclusion flag that the Selecting handler supplies, and sort them. SelectedGroups and
 * PreSelectedGroups are built lazily from the grid's row selector, and their change events write
 * edits back into that selector so the two stay in step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Web.UI.Common.UserControls
{
    public class GroupSelect : UserControl
    {
        private const string HEIGHT_KEY = "AssetSelectHeight";
        private const string WIDTH_KEY = "AssetSelectWidth";

        private GroupCollection _selectedGroups;
        private GroupCollection _preSelectedGroups;

        private bool _showCustomerOnly;
        private bool _showRepGroupsOnly;
        private bool _excludeGroupsWithAssociatedConfigurationItems;

        protected System.Web.UI.WebControls.Panel uxCustomersOnlyPanel;
        protected System.Web.UI.WebControls.Label uxCustomersOnlyLabel;
        protected System.Web.UI.WebControls.Panel uxPanel_RepsOnly;
        protected System.Web.UI.WebControls.Label uxLabel_RepsOnly;
        protected System.Web.UI.WebControls.RadioButtonList uxRadioButtonList_SelectionType;
        protected System.Web.UI.HtmlControls.HtmlGenericControl uxDiv_GridFrame;
        protected Fenvolia.Web.UI.WebControls.FenvoliaGridView uxGridView_Groups;
        protected System.Web.UI.WebControls.ObjectDataSource uxObjectDataSource_CustomerGroups;
        protected System.Web.UI.WebControls.ObjectDataSource uxObjectDataSource_RepGroups;

        /// <summary>
        /// Built once from the row selector's selected values and then cached, so later grid
        /// changes in the same control instance are not picked up. Each value goes through
        /// int.Parse, so a non-numeric value throws FormatException. Clearing the collection also
        /// clears the grid's selected rows.
        /// </summary>
        public GroupCollection SelectedGroups
        {
            get
            {
                if (_selectedGroups == null)
                {
                    _selectedGroups = new GroupCollection();

                    foreach (string i in uxGridView_Groups.RowSelector.SelectedValues)
                    {
                        _selectedGroups.Add(new Group(int.Parse(i), new GroupLoadSpan(true)));
                    }

                    _selectedGroups.Cleared += new CollectionClearedDelegate(SelectedGroups_Cleared);
                }
                return _selectedGroups;
            }
        }

        /// <summary>
        /// Built from the pre-selected values the same way as SelectedGroups. Inserts, removes and
        /// clears on the collection are mirrored into the row selector's PreSelectedValues by the
        /// handlers at the end of the class.
        /// </summary>
        public GroupCollection PreSelectedGroups
        {
            get
            {
                if (_preSelectedGroups == null)
                {
                    _preSelectedGroups = new GroupCollection();

                    foreach (string i in this.uxGridView_Groups.RowSelector.PreSelectedValues)
                    {
                        _preSelectedGroups.Add(new Group(int.Parse(i), new GroupLoadSpan(true)));
                    }

                    _preSelectedGroups.Inserted += new CollectionChangedDelegate(PreSelectedGroups_Inserted);
                    _preSelectedGroups.Removed += new CollectionChangedDelegate(PreSelectedGroups_Removed);
                    _preSelectedGroups.Cleared += new CollectionClearedDelegate(PreSelectedGroups_Cleared);
                }

                return _preSelectedGroups;
            }
        }

        public bool ShowCustomerGroupsOnly
        {
            get { return _showCustomerOnly; }
            set { _showCustomerOnly = value; }
        }

        public bool ShowRepGroupsOnly
        {
            get { return _showRepGroupsOnly; }
            set { _showRepGroupsOnly = value; }
        }

        public bool ExcludeGroupsWithAssociatedConfigurationItems
        {
            get { return _excludeGroupsWithAssociatedConfigurationItems; }
            set { _excludeGroupsWithAssociatedConfigurationItems = value; }
        }

        public bool MultipleSelect
        {
            get { return uxGridView_Groups.AutoGenerateRowSelector; }
            set { uxGridView_Groups.AutoGenerateRowSelector = value; }
        }

        #region size handling.

        /// <summary>
        /// Kept in ViewState so a size set on the first request still applies on postbacks. When
        /// nothing is stored, Unit.Empty comes back and Page_Load writes no size.
        /// </summary>
        public System.Web.UI.WebControls.Unit Height
        {
            get
            {
                if (this.ViewState[HEIGHT_KEY] == null)
                {
                    return System.Web.UI.WebControls.Unit.Empty;
                }
                else
                {
                    return (System.Web.UI.WebControls.Unit)this.ViewState[HEIGHT_KEY];
                }
            }
            set
            {
                this.ViewState[HEIGHT_KEY] = value;
            }
        }

        public System.Web.UI.WebControls.Unit Width
        {
            get
            {
                if (this.ViewState[WIDTH_KEY] == null)
                {
                    return System.Web.UI.WebControls.Unit.Empty;
                }
                else
                {
                    return (System.Web.UI.WebControls.Unit)this.ViewState[WIDTH_KEY];
                }
            }
            set
            {
                this.ViewState[WIDTH_KEY] = value;
            }
        }

        #endregion

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!this.Page.IsPostBack)
            {
                // If both flags are set, the customer-only branch wins. If neither is set, the
                // radio list stays visible and the grid keeps its configured data source.
                if (ShowCustomerGroupsOnly)
                {
                    // Hidden with a display style rather than Visible=false, so the list is still
                    // rendered.
                    uxRadioButtonList_SelectionType.Style.Add("display", "none");

                    uxCustomersOnlyPanel.Visible = true;
                    uxGridView_Groups.DataSourceID = uxObjectDataSource_CustomerGroups.ID;

                    if (!MultipleSelect)
                    {
                        uxCustomersOnlyLabel.Text = "Select Customer Group:";
                    }
                }
                else if (ShowRepGroupsOnly)
                {
                    uxRadioButtonList_SelectionType.Style.Add("display", "none");

                    uxPanel_RepsOnly.Visible = true;
                    uxGridView_Groups.DataSourceID = uxObjectDataSource_RepGroups.ID;

                    if (!MultipleSelect)
                    {
                        uxLabel_RepsOnly.Text = "Select Support Rep Group:";
                    }
                }

                // Single select drops column 1 and shows the column that then moves into position
                // 1. RowDataBound expects a hyperlink as the first control of cell 1 in this mode.
                if (!MultipleSelect)
                {
                    uxGridView_Groups.Columns.RemoveAt(1);
                    uxGridView_Groups.Columns[1].Visible = true;
                }
            }

            // Applied on every request, postbacks included, from the value kept in ViewState.
            if (this.Height != Unit.Empty)
            {
                uxDiv_GridFrame.Attributes.CssStyle[HtmlTextWriterStyle.Height] = Height.ToString();
            }

            if (this.Width != Unit.Empty)
            {
                uxDiv_GridFrame.Attributes.CssStyle[HtmlTextWriterStyle.Width] = Width.ToString();
            }
        }

        protected void uxGridView_Groups_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            // Header, footer and pager rows, and every row in multiple-select mode, are left
            // unchanged.
            if (!MultipleSelect && e.Row.RowType == DataControlRowType.DataRow)
            {
                // The grid's DataKeys must hold an int under Identifier, or this cast throws.
                int id = (int)((GridView)sender).DataKeys[e.Row.RowIndex]["Identifier"];
                HyperLink link = (HyperLink)e.Row.Cells[1].Controls[0];
                // Calls handleAssociatedItemReturn(typeCode, id) and then closes the window. The
                // type code is Group when the customer group source is currently bound and
                // RepGroup otherwise.
                link.NavigateUrl = string.Format("javascript:handleAssociatedItemReturn({0}, {1}); window.close();",
                    (((GridView)sender).DataSourceID == uxObjectDataSource_CustomerGroups.ID ? ((int)Fenvolia.cSupport.Enums.ConfigurationItemType.Group).ToString() : ((int)Fenvolia.cSupport.Enums.ConfigurationItemType.RepGroup).ToString()),
                        id);
            }
        }

        /// <summary>
        /// The exclusion keeps only groups whose associated configuration item identifier is DB
        /// null. Sorting runs only for a non-null, non-empty expression; otherwise groups come back
        /// in the order the service returns them.
        /// </summary>
        public static GroupCollection SelectCustomerGroups(string sortExpression, bool excludeGroupsWithAssociatedConfigurationItems)
        {
            EntityQuery query = new EntityQuery();
            if (excludeGroupsWithAssociatedConfigurationItems)
            {
                EntityQuery.SearchFilterCriteria criteria = new EntityQuery.SearchFilterCriteria("AssociatedConfigurationItem.Identifier", EntityQuery.SearchFilterCondition.IsDBNull, null);
                query.SearchFilters.Add(criteria);
            }
            GroupCollection groups = GroupCollectionService.GetCustomerGroups(query, new GroupLoadSpan(true));
            if (sortExpression != null && sortExpression != string.Empty)
            {
                groups.Sort(sortExpression);
            }
            return groups;
        }

        protected void uxObjectDataSource_Selecting(object sender, ObjectDataSourceSelectingEventArgs e)
        {
            // Adds the flag only when the data source has not supplied it already, so an existing
            // parameter takes precedence over the property.
            if (!e.InputParameters.Contains("excludeGroupsWithAssociatedConfigurationItems"))
            {
                e.InputParameters.Add("excludeGroupsWithAssociatedConfigurationItems", ExcludeGroupsWithAssociatedConfigurationItems);
            }
        }

        /// <summary>
        /// Applies the same filter and sorting rules as SelectCustomerGroups, but loads support rep
        /// groups.
        /// </summary>
        public static GroupCollection SelectSupportRepGroups(string sortExpression, bool excludeGroupsWithAssociatedConfigurationItems)
        {
            EntityQuery query = new EntityQuery();
            if (excludeGroupsWithAssociatedConfigurationItems)
            {
                EntityQuery.SearchFilterCriteria criteria = new EntityQuery.SearchFilterCriteria("AssociatedConfigurationItem.Identifier", EntityQuery.SearchFilterCondition.IsDBNull, null);
                query.SearchFilters.Add(criteria);
            }
            GroupCollection groups = GroupCollectionService.GetSupportRepGroups(query, new GroupLoadSpan(true));
            if (sortExpression != null && sortExpression != string.Empty)
            {
                groups.Sort(sortExpression);
            }
            return groups;
        }

        protected void uxRadioButtonList_SelectionType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Value "0" selects rep groups; any other value, including an empty selection, selects
            // customer groups. The grid is rebound at once so the new source shows in this
            // postback.
            if (uxRadioButtonList_SelectionType.SelectedValue.Equals("0"))
            {
                uxGridView_Groups.DataSourceID = uxObjectDataSource_RepGroups.ID;
                uxGridView_Groups.DataBind();
            }
            else
            {
                uxGridView_Groups.DataSourceID = uxObjectDataSource_CustomerGroups.ID;
                uxGridView_Groups.DataBind();
            }
        }

        /// <summary>
        /// Example: a 150-character description becomes its first 99 characters plus "...", 102
        /// characters in all. A description of exactly 100 characters is returned unchanged. A null
        /// description throws on Length.
        /// </summary>
        public string GetShortDescription(string description)
        {
            if (description.Length > 100)
            {
                return description.Substring(0, 99) + "...";
            }
            return description;
        }

        #region Preselect/Selected Checkbox handling

        private void SelectedGroups_Cleared()
        {
            // Runs when SelectedGroups is cleared, so emptying the collection also unticks the
            // grid rows.
            uxGridView_Groups.RowSelector.ClearSelectedRows(uxGridView_Groups);
        }

        private void PreSelectedGroups_Removed(int index, object value)
        {
            Group g = value as Group;
            if (g != null)
            {
                // Removes by the identifier's string form, which matches the form the values had
                // when the collection was built from them.
                uxGridView_Groups.RowSelector.PreSelectedValues.Remove(g.Identifier.ToString());
            }
        }

        private void PreSelectedGroups_Inserted(int index, object value)
        {
            Group g = value as Group;
            if (g != null)
            {
                // The Contains check keeps one entry per identifier when a group already present
                // is inserted again.
                if (!uxGridView_Groups.RowSelector.PreSelectedValues.Contains(g.Identifier.ToString()))
                {
                    uxGridView_Groups.RowSelector.PreSelectedValues.Add(g.Identifier.ToString());
                }
            }
        }

        private void PreSelectedGroups_Cleared()
        {
            uxGridView_Groups.RowSelector.PreSelectedValues.Clear();
        }

        #endregion
    }
}
