using System;
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Reflection;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Fenvolia.Web.UI.WebControls
{
    /// <summary>
    /// GridView that always has a row-selector column at index 0. It applies an initial sort on the
    /// first request, puts a sort-direction image in the header, and still renders a header row
    /// when there is no data.
    /// </summary>
    [ToolboxData("<{0}:FenvoliaGridView runat=server></{0}:FenvoliaGridView>")]
    public class FenvoliaGridView : GridView
    {
        private FenvoliaRowSelectorField _rowSelector;

        /// <summary>
        /// Gets or sets the image to use when sorting This property defaults to none.
        /// </summary>
        /// <value>The image to use if sorting is enabled.</value>
        [Localizable(false), Bindable(false), Category("Appearance"), DefaultValue("/Common/image/imgSortUp.gif")]
        public string SortImageAsc
        {
            get
            {
                string s = (string)ViewState["SortImageAsc"];
                return s != null ? s : String.Empty;
            }
            set
            {
                ViewState["SortImageAsc"] = value;
            }
        }

        [Category("Appearance"), Localizable(false), Bindable(false), DefaultValue("/Common/image/imgSortDown.gif")]
        public string SortImageDesc
        {
            get
            {
                string s = (string)ViewState["SortImageDesc"];
                return s != null ? s : String.Empty;
            }
            set
            {
                ViewState["SortImageDesc"] = value;
            }
        }

        [DefaultValue(""), Localizable(false), Bindable(false), Category("Appearance")]
        public string InitialSortExpression
        {
            get
            {
                string s = (string)ViewState["InitialSortExpression"];
                return s != null ? s : String.Empty;
            }
            set
            {
                ViewState["InitialSortExpression"] = value;
            }
        }

        [Localizable(false), Category("Appearance"), Bindable(false), DefaultValue(SortDirection.Ascending)]
        public SortDirection InitialSortDirection
        {
            get
            {
                object direction = ViewState["InitialSortDirection"];
                return direction != null ? (SortDirection)direction : SortDirection.Ascending;
            }
            set
            {
                ViewState["InitialSortDirection"] = value;
            }
        }

        [Localizable(false), Category("Behavior"), Bindable(false), DefaultValue(false)]
        public bool AutoGenerateRowSelector
        {
            get
            {
                object val = ViewState["AutoGenerateRowSelector"];
                return val != null && (bool)val;
            }
            set
            {
                bool oldval = AutoGenerateRowSelector;
                if (value != oldval)
                {
                    ViewState["AutoGenerateRowSelector"] = value;
                    if (Initialized)
                        RequiresDataBinding = true;
                }
            }
        }

        [Localizable(false), Category("Behavior"), Bindable(false), DefaultValue("!")]
        public string RowSelectorDataKeyName
        {
            get
            {
                string s = (string)ViewState["RowSelectorDataKeyName"];
                return s != null ? s : String.Empty;
            }
            set
            {
                string oldval = RowSelectorDataKeyName;
                if (value != oldval)
                {
                    ViewState["RowSelectorDataKeyName"] = value;
                    if (Initialized) RequiresDataBinding = true;
                }
            }
        }

        /// <summary>
        /// The result is cached after the first lookup. OnInit inserts the selector at index 0, so
        /// this normally finds that field.
        /// </summary>
        public FenvoliaRowSelectorField RowSelector
        {
            get
            {
                if (_rowSelector == null)
                {
                    foreach (DataControlField field in Columns)
                    {
                        if (field is FenvoliaRowSelectorField)
                        {
                            _rowSelector = field as FenvoliaRowSelectorField;
                            break;
                        }
                    }
                }
                return _rowSelector;
            }
        }

        /// <summary>
        /// The nullable fields cache the ViewState values. The getters read ViewState only while
        /// the cache is empty, and a missing value counts as false.
        /// </summary>
        private bool? _allowSortingInitalValue = null;

        private bool AllowSortingInitalValue
        {
            get
            {
                if (!_allowSortingInitalValue.HasValue && ViewState["AllowSortingInitalValue"] is bool)
                    _allowSortingInitalValue = (bool)ViewState["AllowSortingInitalValue"];
                return _allowSortingInitalValue ?? false;
            }
            set
            {
                _allowSortingInitalValue = value;
                ViewState["AllowSortingInitalValue"] = value;
            }
        }

        private bool? _sortingDisabledDueToNoRecords = null;

        private bool SortingDisabledDueToNoRecords
        {
            get
            {
                if (!_sortingDisabledDueToNoRecords.HasValue && ViewState["SortingDisabledDueToNoRecords"] is bool)
                    _sortingDisabledDueToNoRecords = (bool)ViewState["SortingDisabledDueToNoRecords"];
                return _sortingDisabledDueToNoRecords ?? false;
            }
            set
            {
                _sortingDisabledDueToNoRecords = value;
                ViewState["SortingDisabledDueToNoRecords"] = value;
            }
        }

        /// <summary>
        /// The selector is inserted before base.OnInit. From here on it is always Columns[0], and
        /// every declared column sits one index later.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            Columns.Insert(0, new FenvoliaRowSelectorField(RowSelectorDataKeyName));
            base.OnInit(e);
        }

        /// <summary>
        /// Handle the Load event to set the initial sort
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            // The initial sort runs only on the first request. The starting AllowSorting is
            // recorded here so DataBind can restore it after switching it off for an empty result.
            if (!Page.IsPostBack)
            {
                bool allowSorting = AllowSorting || SortingDisabledDueToNoRecords;
                if (allowSorting && !String.IsNullOrEmpty(this.InitialSortExpression))
                    Sort(InitialSortExpression, InitialSortDirection);
                AllowSortingInitalValue = allowSorting;
            }

            base.OnLoad(e);
        }

        protected override void OnPreRender(EventArgs e)
        {
            // This runs on every request, after event handling, so a change to
            // AutoGenerateRowSelector made in a handler still applies. The column always exists;
            // only its visibility changes.
            Columns[0].Visible = AutoGenerateRowSelector;
            base.OnPreRender(e);
        }

        /// <summary>
        /// Raises DataBound at the end of every bind, whether the page or the framework bound the grid.
        /// </summary>
        protected override void OnDataBound(EventArgs e)
        {
            // An empty result switches sorting off. Sorting comes back on only if it was on at
            // first load and this method turned it off. Example: 0 rows then 12 rows restores it,
            // while a grid that started unsortable stays unsortable.
            base.OnDataBound(e);

            //disable sorting if there are no records to sort. 
            if (Rows.Count < 1 && AllowSorting)
            {
                SortingDisabledDueToNoRecords = true;
                AllowSorting = false;
            }
            //enable sorting if there are records and sorting is active initally was enabled, but disabled on the rendering this data bind event
            if (Rows.Count > 0 && AllowSortingInitalValue && SortingDisabledDueToNoRecords)
            {
                SortingDisabledDueToNoRecords = false;
                AllowSorting = true;
            }
        }

        /// <summary>
        /// A hidden column's cells are hidden as well, as on .NET. Mono only leaves them out of the
        /// output, so a check box in them would take the post that lacks it for an unchecking.
        /// </summary>
        protected override void InitializeRow(GridViewRow row, DataControlField[] fields)
        {
            base.InitializeRow(row, fields);
            for (int i = 0; i < fields.Length && i < row.Cells.Count; i++)
            {
                if (!fields[i].Visible)
                    row.Cells[i].Visible = false;
            }
        }

        /// <summary>
        /// As on .NET, the grid no longer requires binding once its data has come. Under Mono a data
        /// source parameter read by the select would otherwise have the child controls bind the grid
        /// again from within this bind, and its rows then read their keys from the other select's table.
        /// </summary>
        protected override void PerformDataBinding(IEnumerable data)
        {
            RequiresDataBinding = false;
            base.PerformDataBinding(data);
        }

        protected override void OnRowCreated(GridViewRowEventArgs e)
        {
            //add sort direction images and tweak column styling
            if ((e.Row.RowType == DataControlRowType.Header))
            {
                //add sort images
                if (AllowSorting && !string.IsNullOrEmpty(SortImageAsc) && !string.IsNullOrEmpty(SortImageDesc))
                {
                    foreach (DataControlField field in Columns)
                    {
                        // Only the column matching the current SortExpression gets an image. When
                        // no sort is active, no image is added.
                        if (!string.IsNullOrEmpty(SortExpression) && field.SortExpression == SortExpression)
                        {
                            Image img = new Image();
                            img.Style.Add(HtmlTextWriterStyle.MarginLeft, "5px");
                            if (SortDirection == SortDirection.Ascending)
                            {
                                img.ImageUrl = SortImageAsc;
                                img.AlternateText = "Sorted ascending";
                            }
                            else
                            {
                                img.ImageUrl = SortImageDesc;
                                img.AlternateText = "Sorted descending";
                            }
                            int colIdx = (Columns.IndexOf(field));
                            if (AutoGenerateDeleteButton || AutoGenerateEditButton || AutoGenerateSelectButton)
                                colIdx++;

                            e.Row.Cells[colIdx].Controls.Add(img);
                            break;
                        }
                    }
                }
                foreach (TableCell cell in e.Row.Cells)
                {
                    cell.Wrap = false;
                }
            }
            // base raises RowCreated, so page handlers see the header with the sort image and
            // no-wrap already applied.
            base.OnRowCreated(e);//This had better stay last!
        }

        protected override int CreateChildControls(IEnumerable dataSource, bool dataBinding)
        {
            // A binding starts the rows' bound values again; OnRowDataBound adds each row's.
            if (dataBinding)
                ViewState["BoundRowValues"] = new ArrayList();
            int count = base.CreateChildControls(dataSource, dataBinding);

            // With zero data rows the base builds no header. A table holding one header row, built
            // from the column definitions, is added so the column headings still show. A row index
            // of -1 marks it as not a data row.
            if (count == 0)
            {
                var t = new Table();
                var r = CreateRow(-1, -1, DataControlRowType.Header, DataControlRowState.Normal);
                var fields = new DataControlField[Columns.Count];
                Columns.CopyTo(fields, 0);
                InitializeRow(r, fields);
                t.Rows.Add(r);
                Controls.Add(t);
            }
            return count;
        }

        /// <summary>Mono's cache of the data key properties, read from the first row (none on .NET).</summary>
        private static readonly FieldInfo _monoCachedKeyProperties = typeof(GridView).GetField("cachedKeyProperties", BindingFlags.Instance | BindingFlags.NonPublic);

        /// <summary>
        /// Keeps the values each data row was bound with (its two-way bound fields, the ones UpdateRow
        /// reads as new values), by row index, before the page's handlers see the row: UpdateRow hands
        /// them on as the old values of a row that isn't in edit mode. ViewState keeps a Hashtable
        /// compactly, where an OrderedDictionary would be serialized whole.
        /// </summary>
        protected override void OnRowDataBound(GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                var values = new OrderedDictionary();
                ExtractRowValues(values, e.Row, false, false);
                ((ArrayList)ViewState["BoundRowValues"]).Add(new Hashtable(values));
                // Mono reads every row's data keys through the properties of the first row's type
                // (.NET reads them from each row): a list of several types, such as the groups and
                // reps of an access list, has them found again from this row.
                if (_monoCachedKeyProperties != null)
                    _monoCachedKeyProperties.SetValue(this, null);
            }
            base.OnRowDataBound(e);
        }

        /// <summary>
        /// Mono updates only the row in edit mode and throws NotSupportedException for any other. A
        /// control in a row's item template that posts back (an order or skill level drop-down)
        /// updates its own row here: RowUpdating gets the row's keys, the values it was bound with as
        /// old values and its posted values as new values, and a grid bound to a data source control
        /// hands them on to the data source's update.
        /// </summary>
        public override void UpdateRow(int rowIndex, bool causesValidation)
        {
            if (rowIndex == EditIndex)
            {
                base.UpdateRow(rowIndex, causesValidation);
                return;
            }
            if (causesValidation && Page != null && !Page.IsValid)
                return;

            var oldValues = new OrderedDictionary();
            foreach (DictionaryEntry entry in (Hashtable)((ArrayList)ViewState["BoundRowValues"])[rowIndex])
                oldValues.Add(entry.Key, entry.Value);
            var newValues = new OrderedDictionary();
            ExtractRowValues(newValues, Rows[rowIndex], false, false);
            // Mono's public constructor leaves Keys, OldValues and NewValues null; its internal one
            // takes them.
            var e = (GridViewUpdateEventArgs)Activator.CreateInstance(typeof(GridViewUpdateEventArgs), BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { rowIndex, DataKeys[rowIndex].Values, oldValues, newValues }, null);
            OnRowUpdating(e);
            if (!e.Cancel && IsBoundUsingDataSourceID)
            {
                GetData().Update(e.Keys, e.NewValues, e.OldValues, delegate(int affectedRows, Exception exception)
                {
                    var updated = new GridViewUpdatedEventArgs(affectedRows, exception);
                    OnRowUpdated(updated);
                    return updated.ExceptionHandled;
                });
            }
        }
    }
}
