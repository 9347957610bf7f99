// Stand-in for the outside library Telerik.Web.UI, written for this build on Linux.
// RadGrid: a table of records asked for through NeedDataSource on every request, with columns
// kept in ViewState, paging, sorting, row selection, a command row from a template, and export.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Telerik.Web.UI
{
	public enum GridCommandItemDisplay { None, Top, Bottom, TopAndBottom }
	public enum GridSortOrder { None, Ascending, Descending }
	public enum GridItemType { Header, Item, AlternatingItem, CommandItem, Pager }

	public abstract class GridColumn
	{
		internal Hashtable State = new Hashtable();
		private TableItemStyle headerStyle, itemStyle;

		protected T Get<T>(string key, T fallback) { object v = State[key]; return v == null ? fallback : (T)v; }
		protected void Set(string key, object value) { State[key] = value; }

		public string HeaderText { get { return Get("HeaderText", ""); } set { Set("HeaderText", value); } }
		public string SortExpression { get { return Get("SortExpression", ""); } set { Set("SortExpression", value); } }
		public virtual string UniqueName { get { return Get("UniqueName", ""); } set { Set("UniqueName", value); } }
		public bool Visible { get { return Get("Visible", true); } set { Set("Visible", value); } }
		public Type DataType { get { string t = Get<string>("DataType", null); return t == null ? typeof(string) : Type.GetType(t); } set { Set("DataType", value == null ? null : value.AssemblyQualifiedName); } }
		public TableItemStyle HeaderStyle { get { return Style(ref headerStyle); } }
		public TableItemStyle ItemStyle { get { return Style(ref itemStyle); } }
		public GridTableView Owner { get; internal set; }

		private static TableItemStyle Style(ref TableItemStyle style)
		{
			if (style == null) { style = new TableItemStyle(); ((IStateManager)style).TrackViewState(); }
			return style;
		}

		/// <summary>Fills the cell of a record.</summary>
		internal abstract void FillCell(TableCell cell, object record, GridDataItem item);

		internal object Save()
		{
			return new object[] { GetType().AssemblyQualifiedName, State, headerStyle == null ? null : ((IStateManager)headerStyle).SaveViewState(), itemStyle == null ? null : ((IStateManager)itemStyle).SaveViewState() };
		}

		internal static GridColumn Load(object saved)
		{
			object[] s = (object[])saved;
			var column = (GridColumn)Activator.CreateInstance(Type.GetType((string)s[0], true));
			column.State = (Hashtable)s[1];
			if (s[2] != null) ((IStateManager)column.HeaderStyle).LoadViewState(s[2]);
			if (s[3] != null) ((IStateManager)column.ItemStyle).LoadViewState(s[3]);
			return column;
		}
	}

	public class GridBoundColumn : GridColumn
	{
		public string DataField { get { return Get("DataField", ""); } set { Set("DataField", value); } }
		public string DataFormatString { get { return Get("DataFormatString", ""); } set { Set("DataFormatString", value); } }
		public string EmptyDataText { get { return Get("EmptyDataText", "&nbsp;"); } set { Set("EmptyDataText", value); } }
		public override string UniqueName { get { string u = base.UniqueName; return u.Length > 0 ? u : DataField; } set { base.UniqueName = value; } }

		internal override void FillCell(TableCell cell, object record, GridDataItem item)
		{
			object v = ItemList.Eval(record, DataField);
			cell.Text = v == null || v is DBNull || v.ToString().Length == 0 ? EmptyDataText
				: DataFormatString.Length > 0 ? string.Format(CultureInfo.CurrentCulture, DataFormatString, v) : Convert.ToString(v, CultureInfo.CurrentCulture);
		}
	}

	/// <summary>A check box in each row that selects the row.</summary>
	public class GridClientSelectColumn : GridColumn
	{
		public override string UniqueName { get { string u = base.UniqueName; return u.Length > 0 ? u : "ClientSelectColumn"; } set { base.UniqueName = value; } }

		internal override void FillCell(TableCell cell, object record, GridDataItem item)
		{
			cell.Controls.Add(new CheckBox { ID = "sel", Checked = item.Selected });
		}
	}

	public class GridColumnCollection : List<GridColumn>
	{
		private readonly GridTableView owner;
		internal GridColumnCollection(GridTableView owner) { this.owner = owner; }
		public new void Add(GridColumn column) { column.Owner = owner; base.Add(column); }
		public GridColumn FindByUniqueName(string name) { return this.FirstOrDefault(c => c.UniqueName == name); }
		public GridColumn FindByDataField(string field) { return this.OfType<GridBoundColumn>().FirstOrDefault(c => c.DataField == field); }
	}

	public class GridSortExpression
	{
		public GridSortExpression() { }
		public GridSortExpression(string fieldName, GridSortOrder order) { FieldName = fieldName; SortOrder = order; }
		public string FieldName { get; set; }
		public GridSortOrder SortOrder { get; set; }
		public string SortOrderAsString() { return SortOrder == GridSortOrder.Descending ? "DESC" : SortOrder == GridSortOrder.Ascending ? "ASC" : ""; }
		public override string ToString() { return (FieldName + " " + SortOrderAsString()).Trim(); }
	}

	public class GridSortExpressionCollection : List<GridSortExpression>
	{
		public string GetSortString() { return string.Join(", ", this.Where(s => s.SortOrder != GridSortOrder.None).Select(s => s.ToString())); }
	}

	public class GridItem : TableRow, INamingContainer
	{
		public GridItem(GridTableView owner, GridItemType type, int index) { OwnerTableView = owner; ItemType = type; ItemIndex = index; }
		public GridTableView OwnerTableView { get; private set; }
		public GridItemType ItemType { get; private set; }
		public int ItemIndex { get; private set; }
		public object DataItem { get; set; }
		public bool Selected { get; set; }
	}

	public class GridHeaderItem : GridItem
	{
		public GridHeaderItem(GridTableView owner) : base(owner, GridItemType.Header, -1) { }
	}

	public class GridCommandItem : GridItem
	{
		public GridCommandItem(GridTableView owner) : base(owner, GridItemType.CommandItem, -1) { }
	}

	public class GridPagerItem : GridItem
	{
		public GridPagerItem(GridTableView owner) : base(owner, GridItemType.Pager, -1) { }
	}

	public class GridDataItem : GridItem
	{
		private readonly Dictionary<GridColumn, TableCell> cells = new Dictionary<GridColumn, TableCell>();
		internal readonly Dictionary<string, object> Keys = new Dictionary<string, object>();

		public GridDataItem(GridTableView owner, int index) : base(owner, index % 2 == 0 ? GridItemType.Item : GridItemType.AlternatingItem, index) { }

		internal void AddCell(GridColumn column, TableCell cell) { cells[column] = cell; Cells.Add(cell); }

		public TableCell this[GridColumn column] { get { return cells[column]; } }
		public TableCell this[string uniqueName] { get { return cells.First(c => c.Key.UniqueName == uniqueName).Value; } }

		public object GetDataKeyValue(string keyName) { object v; return Keys.TryGetValue(keyName, out v) ? v : null; }
	}

	public class GridItemEventArgs : EventArgs
	{
		public GridItemEventArgs(GridItem item) { Item = item; }
		public GridItem Item { get; private set; }
	}

	public enum GridRebindReason { InitialLoad, PostBackEvent, ExplicitRebind, PostbackViewStateNotPersisted }

	public class GridNeedDataSourceEventArgs : EventArgs
	{
		public GridNeedDataSourceEventArgs(GridRebindReason reason) { RebindReason = reason; }
		public GridRebindReason RebindReason { get; private set; }
		/// <summary>
		/// This is a fixed false in this stub, whereas RadGrid gives true when the data is asked
		/// for on behalf of a detail table.
		/// </summary>
		public bool IsFromDetailTable { get { return false; } }
	}

	public delegate void GridItemEventHandler(object sender, GridItemEventArgs e);
	public delegate void GridNeedDataSourceEventHandler(object sender, GridNeedDataSourceEventArgs e);

	public class GridClientEvents
	{
		public string OnRowClick { get; set; }
		public string OnRowDblClick { get; set; }
		public string OnRowSelected { get; set; }
	}

	public class GridSelecting
	{
		public bool AllowRowSelect { get; set; }
	}

	public class GridClientSettings
	{
		public GridClientSettings() { ClientEvents = new GridClientEvents(); Selecting = new GridSelecting(); }
		[PersistenceMode(PersistenceMode.InnerProperty)] public GridClientEvents ClientEvents { get; private set; }
		[PersistenceMode(PersistenceMode.InnerProperty)] public GridSelecting Selecting { get; private set; }
	}

	public class GridExportSettings
	{
		public string FileName { get; set; }
		public bool IgnorePaging { get; set; }
		public bool OpenInNewWindow { get; set; }
	}

	/// <summary>The table of a grid: its keys, sorting, command row and export.</summary>
	public class GridTableView
	{
		internal GridTableView(RadGrid grid) { Grid = grid; Columns = new GridColumnCollection(this); SortExpressions = new GridSortExpressionCollection(); }

		public RadGrid Grid { get; private set; }
		public GridColumnCollection Columns { get; private set; }
		public GridSortExpressionCollection SortExpressions { get; private set; }
		public string Name { get; set; }
		public string[] DataKeyNames { get; set; }
		public string[] ClientDataKeyNames { get; set; }
		public GridCommandItemDisplay CommandItemDisplay { get; set; }
		public ITemplate CommandItemTemplate { get; set; }
		public int CurrentPageIndex { get { return Grid.CurrentPageIndex; } set { Grid.CurrentPageIndex = value; } }
		public int PageSize { get { return Grid.PageSize; } set { Grid.PageSize = value; } }
		public IList<GridDataItem> Items { get { return Grid.DataItems; } }

		public void Rebind() { Grid.Rebind(); }
		public void ExportToExcel() { Grid.Export("xls"); }
		public void ExportToWord() { Grid.Export("doc"); }
		public void ExportToCSV() { Grid.Export("csv"); }
		public void ExportToPdf() { Grid.Export("pdf"); }

		internal object Save()
		{
			return new object[] { Columns.Select(c => c.Save()).ToArray(), Name, DataKeyNames, ClientDataKeyNames, (int)CommandItemDisplay,
				SortExpressions.Select(s => s.FieldName + "\n" + (int)s.SortOrder).ToArray() };
		}

		internal void Load(object saved)
		{
			object[] s = (object[])saved;
			Columns.Clear();
			foreach (object c in (object[])s[0]) Columns.Add(GridColumn.Load(c));
			Name = (string)s[1]; DataKeyNames = (string[])s[2]; ClientDataKeyNames = (string[])s[3]; CommandItemDisplay = (GridCommandItemDisplay)(int)s[4];
			SortExpressions.Clear();
			foreach (string e in (string[])s[5]) { string[] p = e.Split('\n'); SortExpressions.Add(new GridSortExpression(p[0], (GridSortOrder)int.Parse(p[1]))); }
		}
	}

	[ParseChildren(true), PersistChildren(false)]
	public class RadGrid : RadWebControl, INamingContainer, IPostBackEventHandler, IPostBackDataHandler
	{
		private readonly List<GridDataItem> dataItems = new List<GridDataItem>();
		private bool bound;
		private HashSet<int> postedSelection;

		public RadGrid() : base(HtmlTextWriterTag.Div)
		{
			MasterTableView = new GridTableView(this);
			ClientSettings = new GridClientSettings();
			ExportSettings = new GridExportSettings();
		}

		[PersistenceMode(PersistenceMode.InnerProperty)] public GridTableView MasterTableView { get; private set; }
		[PersistenceMode(PersistenceMode.InnerProperty)] public GridClientSettings ClientSettings { get; private set; }
		[PersistenceMode(PersistenceMode.InnerProperty)] public GridExportSettings ExportSettings { get; private set; }
		public GridColumnCollection Columns { get { return MasterTableView.Columns; } }
		public object DataSource { get; set; }

		private T Prop<T>(string key, T fallback) { object v = ViewState[key]; return v == null ? fallback : (T)v; }
		public bool AllowPaging { get { return Prop("AllowPaging", false); } set { ViewState["AllowPaging"] = value; } }
		public bool AllowCustomPaging { get { return Prop("AllowCustomPaging", false); } set { ViewState["AllowCustomPaging"] = value; } }
		public bool AllowSorting { get { return Prop("AllowSorting", false); } set { ViewState["AllowSorting"] = value; } }
		public bool AllowMultiRowSelection { get { return Prop("AllowMultiRowSelection", false); } set { ViewState["AllowMultiRowSelection"] = value; } }
		public int PageSize { get { return Prop("PageSize", 10); } set { ViewState["PageSize"] = value; } }
		public int CurrentPageIndex { get { return Prop("CurrentPageIndex", 0); } set { ViewState["CurrentPageIndex"] = value; } }
		public int VirtualItemCount { get { return Prop("VirtualItemCount", 0); } set { ViewState["VirtualItemCount"] = value; } }
		public int PageCount { get { return PageSize <= 0 ? 1 : Math.Max(1, (TotalCount + PageSize - 1) / PageSize); } }
		private int TotalCount { get { return Prop("TotalCount", 0); } set { ViewState["TotalCount"] = value; } }

		public event GridNeedDataSourceEventHandler NeedDataSource;
		public event GridItemEventHandler ItemCreated;
		public event GridItemEventHandler ItemDataBound;
		public event EventHandler PageIndexChanged;
		/// <summary>Raised once the rows are built from the data source.</summary>
		public event EventHandler DataBound;
		public event EventHandler SortCommand;

		internal IList<GridDataItem> DataItems { get { return dataItems; } }
		public IList<GridDataItem> Items { get { return dataItems; } }
		public IList<GridDataItem> SelectedItems { get { return dataItems.Where(i => i.Selected).ToList(); } }

		/// <summary>Asks for the data again and rebuilds the rows.</summary>
		public void Rebind() { Bind(GridRebindReason.ExplicitRebind); }

		/// <summary>Builds the rows from DataSource; with no DataSource it is asked for first.</summary>
		public override void DataBind()
		{
			if (DataSource == null && NeedDataSource != null) NeedDataSource(this, new GridNeedDataSourceEventArgs(GridRebindReason.ExplicitRebind));
			OnDataBinding(EventArgs.Empty);
			Build();
		}

		private void Bind(GridRebindReason reason)
		{
			if (NeedDataSource != null) NeedDataSource(this, new GridNeedDataSourceEventArgs(reason));
			OnDataBinding(EventArgs.Empty);
			Build();
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// Every postback asks NeedDataSource again here, unlike RadGrid, which rebuilds its
			// rows from ViewState on a plain postback and fires NeedDataSource only when it has to
			// rebind.
			if (Page != null && Page.IsPostBack && !bound) Bind(GridRebindReason.PostbackViewStateNotPersisted);
		}

		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);
			if (!bound) Bind(Page != null && Page.IsPostBack ? GridRebindReason.PostbackViewStateNotPersisted : GridRebindReason.InitialLoad);
			if (Page != null) { Page.RegisterRequiresPostBack(this); Page.ClientScript.GetPostBackEventReference(this, ""); }
		}

		/// <summary>The records of the data source, sorted and cut to the page unless the source does that itself.</summary>
		private IList<object> Records()
		{
			object source = DataSource;
			if (source is DataSet) source = ((DataSet)source).Tables.Count > 0 ? ((DataSet)source).Tables[0] : null;
			if (source is DataTable) source = ((DataTable)source).DefaultView;
			if (source is System.ComponentModel.IListSource) source = ((System.ComponentModel.IListSource)source).GetList();
			var view = source as DataView;
			string sort = MasterTableView.SortExpressions.GetSortString();
			if (view != null && sort.Length > 0 && !AllowCustomPaging && VirtualItemCount == 0) { view = new DataView(view.Table, view.RowFilter, sort, view.RowStateFilter); source = view; }
			List<object> records = source is IEnumerable ? ((IEnumerable)source).Cast<object>().ToList() : new List<object>();
			bool custom = AllowCustomPaging || VirtualItemCount > 0;
			TotalCount = custom ? VirtualItemCount : records.Count;
			if (AllowPaging && !custom && PageSize > 0)
			{
				if (CurrentPageIndex >= PageCount) CurrentPageIndex = PageCount - 1;
				records = records.Skip(CurrentPageIndex * PageSize).Take(PageSize).ToList();
			}
			return records;
		}

		private Table table;

		private void Build()
		{
			bound = true;
			Controls.Clear();
			dataItems.Clear();
			table = new Table { ID = "t" };
			Controls.Add(table);
			GridTableView view = MasterTableView;
			var display = view.CommandItemDisplay;
			if (view.CommandItemTemplate != null && (display == GridCommandItemDisplay.Top || display == GridCommandItemDisplay.TopAndBottom)) AddCommandItem("ct");
			var header = new GridHeaderItem(view) { ID = "h" };
			table.Rows.Add(header);
			foreach (GridColumn column in Columns)
			{
				var cell = new TableHeaderCell { Visible = column.Visible };
				cell.ApplyStyle(column.HeaderStyle);
				string field = column.SortExpression.Length > 0 ? column.SortExpression : (column as GridBoundColumn)?.DataField;
				if (column is GridClientSelectColumn && AllowMultiRowSelection)
				{
					var all = new CheckBox { ID = "all" };
					all.InputAttributes["onclick"] = "var b=document.querySelectorAll('input[name^=\"" + UniqueID + "$i\"][name$=\"$sel\"]');for(var i=0;i<b.length;i++)b[i].checked=this.checked;";
					cell.Controls.Add(all);
				}
				else if (AllowSorting && !string.IsNullOrEmpty(field)) cell.Controls.Add(new HyperLink { Text = column.HeaderText, NavigateUrl = Page == null ? "" : Page.ClientScript.GetPostBackClientHyperlink(this, "Sort:" + field) });
				else cell.Text = column.HeaderText;
				header.Cells.Add(cell);
			}
			Raise(ItemCreated, header);
			Raise(ItemDataBound, header);
			int index = 0;
			foreach (object record in Records())
			{
				var item = new GridDataItem(view, index) { ID = "i" + index, DataItem = record };
				item.Selected = postedSelection != null && postedSelection.Contains(index);
				foreach (string key in (view.DataKeyNames ?? new string[0]).Concat(view.ClientDataKeyNames ?? new string[0]).Distinct())
					item.Keys[key] = ItemList.Eval(record, key);
				table.Rows.Add(item);
				foreach (GridColumn column in Columns)
				{
					var cell = new TableCell { Visible = column.Visible };
					cell.ApplyStyle(column.ItemStyle);
					item.AddCell(column, cell);
					column.FillCell(cell, record, item);
				}
				Raise(ItemCreated, item);
				Raise(ItemDataBound, item);
				item.DataItem = null;
				dataItems.Add(item);
				index++;
			}
			if (view.CommandItemTemplate != null && (display == GridCommandItemDisplay.Bottom || display == GridCommandItemDisplay.TopAndBottom)) AddCommandItem("cb");
			if (AllowPaging && PageCount > 1)
			{
				var pager = new GridPagerItem(view) { ID = "p" };
				var cell = new TableCell { ColumnSpan = Math.Max(1, Columns.Count(c => c.Visible)) };
				for (int p = 0; p < PageCount; p++)
					cell.Controls.Add(p == CurrentPageIndex ? (Control)new Label { Text = " " + (p + 1) + " " }
						: new HyperLink { Text = " " + (p + 1) + " ", NavigateUrl = Page == null ? "" : Page.ClientScript.GetPostBackClientHyperlink(this, "Page:" + p) });
				pager.Cells.Add(cell);
				table.Rows.Add(pager);
			}
			if (DataBound != null) DataBound(this, EventArgs.Empty);
		}

		private void AddCommandItem(string id)
		{
			var item = new GridCommandItem(MasterTableView) { ID = id };
			var cell = new TableCell { ColumnSpan = Math.Max(1, Columns.Count(c => c.Visible)) };
			item.Cells.Add(cell);
			table.Rows.Add(item);
			MasterTableView.CommandItemTemplate.InstantiateIn(cell);
			Raise(ItemCreated, item);
		}

		private void Raise(GridItemEventHandler handler, GridItem item) { if (handler != null) handler(this, new GridItemEventArgs(item)); }

		protected override object SaveViewState() { return new Pair(base.SaveViewState(), MasterTableView.Save()); }

		protected override void LoadViewState(object savedState)
		{
			var pair = savedState as Pair;
			if (pair == null) { base.LoadViewState(savedState); return; }
			base.LoadViewState(pair.First);
			MasterTableView.Load(pair.Second);
		}

		public bool LoadPostData(string postDataKey, NameValueCollection post)
		{
			string prefix = UniqueID + "$i";
			postedSelection = new HashSet<int>(post.AllKeys.Where(k => k != null && k.StartsWith(prefix) && k.EndsWith("$sel"))
				.Select(k => int.Parse(k.Substring(prefix.Length, k.Length - prefix.Length - 4), CultureInfo.InvariantCulture)));
			foreach (GridDataItem item in dataItems) item.Selected = postedSelection.Contains(item.ItemIndex);
			return false;
		}

		public void RaisePostDataChangedEvent() { }

		/// <summary>Arguments: Page:index, Sort:field (none, ascending, descending in turn).</summary>
		public void RaisePostBackEvent(string eventArgument)
		{
			string[] a = eventArgument.Split(new[] { ':' }, 2);
			if (a[0] == "Page")
			{
				CurrentPageIndex = int.Parse(a[1], CultureInfo.InvariantCulture);
				if (PageIndexChanged != null) PageIndexChanged(this, EventArgs.Empty);
			}
			else if (a[0] == "Sort")
			{
				var sorts = MasterTableView.SortExpressions;
				GridSortExpression s = sorts.FirstOrDefault(x => x.FieldName == a[1]);
				if (s == null) { sorts.Clear(); sorts.Add(new GridSortExpression(a[1], GridSortOrder.Ascending)); }
				else if (s.SortOrder == GridSortOrder.Ascending) s.SortOrder = GridSortOrder.Descending;
				else sorts.Remove(s);
				// In this stub SortCommand fires after the sort order has already changed and
				// carries plain EventArgs. RadGrid raises it before the change with
				// GridSortCommandEventArgs, so a handler there can cancel the sort.
				if (SortCommand != null) SortCommand(this, EventArgs.Empty);
			}
			else return;
			Bind(GridRebindReason.PostBackEvent);
		}

		protected override void RenderContents(HtmlTextWriter writer)
		{
			// Only OnRowClick is wired in this stub; OnRowDblClick, OnRowSelected and
			// Selecting.AllowRowSelect are stored but never rendered. The handler also gets null
			// as its sender, whereas RadGrid passes its client object.
			string click = ClientSettings.ClientEvents.OnRowClick;
			string[] keys = MasterTableView.ClientDataKeyNames ?? new string[0];
			foreach (GridDataItem item in dataItems)
			{
				var js = new StringBuilder("{");
				foreach (string k in keys) js.AppendFormat("'{0}':'{1}',", ClientScript.Js(k), ClientScript.Js(Convert.ToString(item.GetDataKeyValue(k), CultureInfo.InvariantCulture)));
				string values = js.ToString().TrimEnd(',') + "}";
				item.Attributes["data-keys"] = values;
				if (!string.IsNullOrEmpty(click))
					item.Attributes["onclick"] = click + "(null,{_k:" + values + ",getDataKeyValue:function(n){return this._k[n];},get_itemIndexHierarchical:function(){return '" + item.ItemIndex + "';}});";
			}
			base.RenderContents(writer);
		}

		/// <summary>Sends the rows as a download and ends the response.</summary>
		internal void Export(string kind)
		{
			if (!bound) Bind(GridRebindReason.ExplicitRebind);
			var columns = Columns.Where(c => c.Visible && !(c is GridClientSelectColumn)).ToList();
			Func<string, string> plain = s => HttpUtility.HtmlDecode(Regex.Replace(s ?? "", "<[^>]*>", "")).Replace("\u00a0", " ").Trim();
			var rows = new List<string[]> { columns.Select(c => c.HeaderText).ToArray() };
			// Only the rows built for the current page are exported, because
			// ExportSettings.IgnorePaging is never read in this stub; RadGrid exports every record
			// when that setting is true.
			rows.AddRange(dataItems.Select(i => columns.Select(c => plain(i[c].Text)).ToArray()));
			byte[] body;
			string type;
			if (kind == "csv")
			{
				type = "text/csv";
				body = Encoding.UTF8.GetBytes(string.Join("\r\n", rows.Select(r => string.Join(",", r.Select(v => "\"" + v.Replace("\"", "\"\"") + "\"")))));
			}
			else if (kind == "pdf")
			{
				type = "application/pdf";
				body = SimplePdf.Write(rows.Select(r => string.Join("  |  ", r)).ToList());
			}
			else
			{
				type = kind == "xls" ? "application/vnd.ms-excel" : "application/msword";
				var html = new StringBuilder("<html><head><meta charset=\"utf-8\"></head><body><table border=\"1\">");
				foreach (string[] r in rows) html.Append("<tr>").Append(string.Concat(r.Select(v => "<td>" + HttpUtility.HtmlEncode(v) + "</td>"))).Append("</tr>");
				body = Encoding.UTF8.GetBytes(html.Append("</table></body></html>").ToString());
			}
			HttpResponse response = Context.Response;
			response.Clear();
			response.ContentType = type;
			string name = string.IsNullOrEmpty(ExportSettings.FileName) ? "RadGridExport" : ExportSettings.FileName;
			response.AddHeader("Content-Disposition", "attachment; filename=\"" + name.Replace("\"", "") + "." + kind + "\"");
			response.BinaryWrite(body);
			response.End();
		}
	}

	/// <summary>A plain PDF of text lines in Helvetica, fifty lines a landscape page.</summary>
	internal static class SimplePdf
	{
		public static byte[] Write(IList<string> lines)
		{
			var pages = new List<List<string>>();
			for (int i = 0; i < Math.Max(1, lines.Count); i += 50) pages.Add(lines.Skip(i).Take(50).ToList());
			var objects = new List<string> { "<</Type/Catalog/Pages 2 0 R>>", null, "<</Type/Font/Subtype/Type1/BaseFont/Helvetica/Encoding/WinAnsiEncoding>>" };
			var kids = new List<string>();
			foreach (List<string> page in pages)
			{
				var content = new StringBuilder("BT /F1 9 Tf 30 570 Td 11 TL\n");
				foreach (string line in page) content.Append('(').Append(line.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)")).Append(") '\n");
				content.Append("ET");
				objects.Add("<</Length " + content.Length + ">>\nstream\n" + content + "\nendstream");
				objects.Add("<</Type/Page/Parent 2 0 R/MediaBox[0 0 842 595]/Resources<</Font<</F1 3 0 R>>>>/Contents " + objects.Count + " 0 R>>");
				kids.Add(objects.Count + " 0 R");
			}
			objects[1] = "<</Type/Pages/Kids[" + string.Join(" ", kids) + "]/Count " + kids.Count + ">>";
			Encoding latin = Encoding.GetEncoding(1252);
			var output = new MemoryStream();
			var offsets = new List<long>();
			Action<string> put = s => { byte[] b = latin.GetBytes(s); output.Write(b, 0, b.Length); };
			put("%PDF-1.4\n");
			for (int i = 0; i < objects.Count; i++) { offsets.Add(output.Length); put((i + 1) + " 0 obj\n" + objects[i] + "\nendobj\n"); }
			long xref = output.Length;
			put("xref\n0 " + (objects.Count + 1) + "\n0000000000 65535 f \n" + string.Concat(offsets.Select(o => o.ToString("D10") + " 00000 n \n")));
			put("trailer\n<</Size " + (objects.Count + 1) + "/Root 1 0 R>>\nstartxref\n" + xref + "\n%%EOF\n");
			return output.ToArray();
		}
	}
}
