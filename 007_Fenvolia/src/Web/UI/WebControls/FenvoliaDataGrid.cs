/*
 * Shows a sortable, pageable ASP.NET DataGrid whose columns come from a "view" element in an XML
 * file, chosen by SourceXML and ViewKey. DataBind loads that schema once, then turns the object
 * given to DataSource into a DataView stored in base.DataSource. That object can be a DataView, a
 * DataTable, the first table of a DataSet, or an enumerable of same-typed objects read by
 * reflection. DataBind then reapplies the sort kept in ViewState and decides whether paging is
 * needed before binding. Sort and page postbacks re-sort or re-page that view and call
 * base.DataBind directly. Each data row's cells are escaped and formatted by column type, and some
 * are wrapped in a javascript link that calls the RowClick function with the row's id or column
 * values.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Reflection;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Xml;
using Fenvolia.Exceptions;
using Fenvolia.Web;
using Fenvolia.Web.UI.WebControls;

namespace Fenvolia.Web.UI.WebControls
{
	/// <summary>
	/// Fenvolia enhanced DataGrid for HTML4.0 browsers.
	/// </summary>
	[
	ToolboxData("<{0}:FenvoliaDataGrid runat=\"server\"></{0}:FenvoliaDataGrid>"), 
	DefaultProperty("Name")
	]
	public class FenvoliaDataGrid : DataGrid, INamingContainer
	{

		#region Viewstate Key Constants

		/// <summary>
		/// ViewState key holding the active sort as "Field ASC" or "Field DESC". LoadSchema writes
		/// a default, OnSortCommand replaces it, and DataBind reapplies it to the view.
		/// </summary>
		private const string SORT_EXP_VIEW_STATE_KEY = "SortExp";

		#endregion
		#region Declarations

		private System.Web.HttpContext context = System.Web.HttpContext.Current;

		/// <summary>
		/// Raw object handed in by the caller. base.DataSource holds the DataView that
		/// SetDataSourceView builds from it.
		/// </summary>
		private object _dataSource;
		private string _viewKey = "";
		private string _sourceXML;
		private string _name = "";
		private string _rowClick = "";
		private string _ascendingSortImagePath = "";
		private string _descendingSortImagePath = "";
		/// <summary>
		/// Stays true unless some column in the XML carries a showValuesAsLinks attribute. While
		/// true, the first visible FenvoliaDataGridColumn in each row becomes the row-click link.
		/// </summary>
		private bool _useDefaultLinkBehavior = true;
		private bool _allowPaging;
		/// <summary>
		/// True until OnItemDataBound first runs for this instance. That first item gets
		/// scope="col" on every cell.
		/// </summary>
		private bool _onItemDataBoundCalledFirstTime = true;
		/// <summary>
		/// Set only at the end of a successful LoadSchema. The SourceXML and ViewKey setters clear
		/// it so the next DataBind rebuilds the columns.
		/// </summary>
		private bool _isSchemaLoaded;
		private bool _rowClickParamsEnabled;
		private IDateFormatter _dateFormatter;

		#endregion
		#region Web Control Attributes

		[
		Category("Misc"), 
		Browsable(true)
		]
		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}
		

		[
		Category("Data"), 
		DefaultValue("FenvoliaDataGridViews.xml"), 
		Bindable(true), 
		Description("The relative path and filename to the XML view definition file."),
		Browsable(true)
		]
		public string SourceXML
		{
			get { return _sourceXML; }
			set 
			{ 
				// A new file invalidates the loaded columns.
				_sourceXML = value;
				_isSchemaLoaded = false;
			}
		}


		[
		Category("Data"), 
		DefaultValue(""), 
		Bindable(true), 
		Description("The ID of the View to display."), 
		Browsable(true)
		]
		public string ViewKey
		{
			get { return _viewKey; }
			set 
			{ 
				// A new view key also forces a schema reload on the next DataBind.
				_viewKey = value;
				_isSchemaLoaded = false;
			}
		}

		[
		Browsable(false)
		]
		public new object DataSource
		{
			get { return _dataSource; }
			set 
			{
				// Clearing base.DataSource makes DataSourceView rebuild the view from the new
				// object on its next read.
				_dataSource = value ; 
				base.DataSource = null;
			}
		}

		/// <summary>
		/// Returns the DataSource as a DataView
		/// </summary>
		public DataView DataSourceView
		{
			get 
			{ 
				// Builds the view on demand. SetDataSourceView throws when no DataSource was set.
				if (!(base.DataSource is DataView))
				{
					SetDataSourceView();
				}

				return (DataView) base.DataSource; 
			}
		}

		public bool AllowPaging
		{
			// Hides the base property and only records a request. DataBind switches base paging on
			// only when the rows fill more than one page.
			get { return _allowPaging;  }
			set { _allowPaging = value; }
		}

		[
		Bindable(false), 
		Browsable(false),
		Description("An IDateFormatter object used for formatting dates.")
		]
		public IDateFormatter DateFormatter
		{
			get 
			{
				if (_dateFormatter == null)
				{
					// A DefaultDateFormatter is created on first read when none was assigned.
					_dateFormatter = new DefaultDateFormatter();
				}

				return _dateFormatter;
			}
			set { _dateFormatter = value; }
		}

		[
		Category("Appearance"),
		DefaultValue("13px"),
		Browsable(false)
		]
		public new Unit HeaderRowHeight
		{
			// Reads and writes HeaderStyle.Height, which the constructor sets to 10 pixels.
			get { return HeaderStyle.Height; }
			set { HeaderStyle.Height = value; }
		}

		[
		Category("Appearance"),
		DefaultValue(""),
		Bindable(true), 
		UrlProperty(),
		Description("The file path to an image used for ascending sorted columns."), 
		Browsable(true)
		]
		public string AscendingSortImage
		{
			get { return _ascendingSortImagePath; }
			set { _ascendingSortImagePath = value; }
		}

		[
		Category("Appearance"),
		DefaultValue(""),
		Bindable(true), 
		UrlProperty(),
		Description("The file path to an image to use for descending sorted columns."), 
		Browsable(true)
		]
		public string DescendingSortImage
		{
			get { return _descendingSortImagePath; }
			set { _descendingSortImagePath = value; }
		}

		[
		Category("Appearance"),
		DefaultValue("#ffffff"),
		Bindable(true), 
		Description(""),
		Browsable(true)
		]
		public bool RowClickParamsEnabled
		{
			get { return _rowClickParamsEnabled; }
			set { _rowClickParamsEnabled = value; }
		}

		[
		Category("Appearance"),
		DefaultValue("#ffffff"),
		Bindable(true), 
		Description(""),
		Browsable(true)
		]
		public string RowClick
		{
			get { return _rowClick; }
			set { _rowClick = value; }
		}

		#endregion
		#region Constructor

		public FenvoliaDataGrid() : base()
		{
			// Set some stuff up
			AutoGenerateColumns = false;
			AllowSorting = true;
			ShowFooter = false;
			PageSize = 25;
			PagerStyle.Mode = PagerMode.NumericPages;
			Width = Unit.Percentage(100);

			// Set the base styles...
			GridLines = GridLines.Both;
			CellPadding = 4;
			BorderStyle = BorderStyle.None;
			BorderColor = Color.Transparent;

			Font.Names = new string[]{"Verdana","Arial"};
			Font.Size = FontUnit.Point(8);
			HeaderStyle.BackColor = ColorTranslator.FromHtml("#6699cc");
			HeaderStyle.ForeColor = Color.White;
			HeaderStyle.Height = Unit.Pixel(10);
			HeaderStyle.HorizontalAlign = HorizontalAlign.Left;
			AlternatingItemStyle.BackColor = Color.FromArgb(245,245,245);

			// Attached as an event handler, so it runs when base.OnItemDataBound raises the event,
			// after the override has set the scope attributes.
			ItemDataBound += new DataGridItemEventHandler(View_ItemDataBound);

		}
		#endregion

		/// <summary>
		/// The schema is loaded before the view is built because ConvertToDataView creates its
		/// table columns from the loaded grid columns.
		/// </summary>
		public override void DataBind()
		{
			//
			// Load Schema file if necessary
			//
			if (!_isSchemaLoaded)
			{
				LoadSchema();
			}

			//
			// Get the datasource of type dataview
			//
			SetDataSourceView();

			//
			// Reapply the previous sort expression if its column is still present
			//
			if (ViewState[SORT_EXP_VIEW_STATE_KEY] != null && _dataSource != null)
			{
				// The column name is everything before the last space. "Price DESC" gives "Price",
				// and a value with no space is used whole.
				string sort = ViewState[SORT_EXP_VIEW_STATE_KEY].ToString();
				string sortColumn = sort;
				if (sortColumn.IndexOf(" ") > -1)
				{
					sortColumn = sort.Substring(0, sort.LastIndexOf(" "));
				}
				// The stored sort is applied only when the table has that column, so a sort left
				// from another view is not handed to DataView.Sort.
				if (DataSourceView.Table.Columns.Contains(sortColumn))
				{
					DataSourceView.Sort = sort;
				}
			}

			//
			// Set paging
			//
			if (_allowPaging)
			{
				// With 60 rows and PageSize 25 this gives 2.4, so paging turns on. With 25 rows it
				// gives 1.0, so paging turns off and every row shows.
				double PageCount = (double) DataSourceView.Count / PageSize;
				if(PageCount <= 1)
				{
					base.AllowPaging = false;
				}
				else
				{
					// An index past the end, such as 3 when only 2.4 pages exist, returns to the
					// first page.
					if(CurrentPageIndex >= PageCount)
					{
						CurrentPageIndex = 0;
					}
					base.AllowPaging = true;
				}
			}

			//
			// NOW WE'RE READY TO BIND!
			//
			base.DataBind();
		}

		#region DataGrid Overrides

		protected override void OnItemCreated(DataGridItemEventArgs e)
		{
			// Pager rows get a "|<" control before the numeric links and a " >|" control after
			// them. Each is a LinkButton when that end is not the current page, otherwise a plain
			// Label. PageCount here is the DataGrid's own count.
			if(e.Item.ItemType == ListItemType.Pager)
			{
				// The first cell of the pager row holds the page links
				TableCell pager = e.Item.Cells[0];
				
				// if the table is not on the first record, you need to display
				// a LinkButton that goes to the first page
				if(CurrentPageIndex > 0)
				{
					LinkButton FirstPage = new LinkButton();
					FirstPage.ForeColor = PagerStyle.ForeColor;
					FirstPage.Text = "|< ";
					// Pager controls are rebuilt on every item creation, so the Click handler has
					// to be wired each time for postbacks to reach GoToFirstPage.
					FirstPage.Click += new EventHandler(GoToFirstPage);
					
					// insert the control at the zero position will add it before the pager link
					pager.Controls.AddAt(0, FirstPage);
				}
				else
				{
					Label FirstPage = new Label();
					FirstPage.Text = "|< ";					
					pager.Controls.AddAt(0, FirstPage);
				}

				// if the user is not on the last page, you need to display
				// a LinkButton that goes to the last page
				if(CurrentPageIndex < (PageCount - 1))
				{
					LinkButton LastPage = new LinkButton();
					LastPage.ForeColor = PagerStyle.ForeColor;
					LastPage.Text = " >|";
					// The last-page link goes through GoToLastPage, which uses the PageCount from
					// the last bind.
					LastPage.Click += new EventHandler(GoToLastPage);
					pager.Controls.Add(LastPage);
				}
				else
				{
					Label LastPage = new Label();
					LastPage.Text = " >|";
					pager.Controls.Add(LastPage);
				}
			}

			base.OnItemCreated(e);
		}

		protected override void OnItemDataBound(DataGridItemEventArgs e)
		{
			// Each item's first cell is marked as a row header.
			TableCell tc = (TableCell)e.Item.Controls[0];
      tc.Attributes.Add("scope", "row");

      if (_onItemDataBoundCalledFirstTime)
      {
        // The loop covers every cell, including the first, so on that first item the first cell
        // ends up with scope="col".
        for (int i = 0; i < e.Item.Controls.Count; i++)
        {
          ((TableCell)e.Item.Controls[i]).Attributes.Add("scope", "col");
        }
        _onItemDataBoundCalledFirstTime = false;
      }
      
      base.OnItemDataBound(e);
		}
		
		protected override void OnSortCommand(DataGridSortCommandEventArgs e)
		{

			//
			// Need the current mode for removing column sort images later on
			//
			string currentSortColumn = "";

			string sortExpression = e.SortExpression;
			// With no expression or no rows the method returns early and the SortCommand event is
			// not raised.
			if (sortExpression.Equals(String.Empty) || DataSourceView == null || DataSourceView.Count == 0)
			{
				return;
			}

			//
			// Get the current sort mode from the ViewState
			//			
			if (ViewState[SORT_EXP_VIEW_STATE_KEY] != null)
			{
				// The previous sort column is taken from ViewState the same way DataBind does, so
				// its arrow can be stripped below.
				currentSortColumn = (string) ViewState[SORT_EXP_VIEW_STATE_KEY];
				if (currentSortColumn.IndexOf(" ") > -1)
				{
					currentSortColumn = currentSortColumn.Substring(0, currentSortColumn.LastIndexOf(" "));
				}
			}

			// 
			// Parse the new sort request
			// 
			string [] sortItems = sortExpression.Split(' ');
			// The header's SortExpression drives the toggle. "Price ASC" becomes "Price DESC" with
			// the descending image. "Price DESC" or "Price Unsorted" becomes "Price ASC" with the
			// ascending image. A bare "Price" becomes "Price ASC" with no image, because
			// sortImagePath stays empty.
			string column = sortItems[0];
			string currentOrder = "ASC";
			string sortImagePath = "";

			if (sortItems.Length > 1)
			{
				if (sortItems[1].ToUpper() == "ASC"){
					currentOrder = "DESC";
					sortImagePath = this.DescendingSortImage;
				}
				else{
					currentOrder = "ASC";
					sortImagePath = this.AscendingSortImage;
				}
			}

			sortExpression = column + " " + currentOrder;

			BoundColumn tempColumn = null;
	
			//
			// Resetting all the sort information for the columns
			//
			foreach(DataGridColumn column2 in Columns)
			{
				if(column2 is BoundColumn)
				{
					tempColumn = (BoundColumn) column2;

					//
					// Set the sort string for the requested column
					//
					if(tempColumn.DataField == column)
					{
						column2.SortExpression = sortExpression;

						// reset the column header names
						if (column2.HeaderText.IndexOf("&nbsp;<img") > 0)
						{
							// Everything from "&nbsp;<img" onward is cut before the new arrow is
							// added. With an empty image path GetSortImageHtml returns "", so the
							// header is left without an arrow.
							column2.HeaderText = column2.HeaderText.Substring(0, column2.HeaderText.IndexOf("&nbsp;<img")) + this.GetSortImageHtml(sortImagePath);
						}
						else
						{
							column2.HeaderText = column2.HeaderText + this.GetSortImageHtml(sortImagePath);
						}

						if (ViewState[SORT_EXP_VIEW_STATE_KEY] == null)
						{
							// Both branches store the same value under the sort key.
							ViewState.Add(SORT_EXP_VIEW_STATE_KEY, sortExpression);
						}
						else
						{
							ViewState[SORT_EXP_VIEW_STATE_KEY] = sortExpression;
						}
					}
					//
					// Remove the sorting sequence for all the other columns
					//
					else if(tempColumn.DataField.Equals(currentSortColumn))
					{
						// Only the arrow is removed. This column's SortExpression is left as it
						// was, so its next click toggles from the order it last had.
						if (tempColumn.HeaderText.IndexOf("&nbsp;<img") > -1)
						{
							tempColumn.HeaderText = tempColumn.HeaderText.Substring(0, tempColumn.HeaderText.IndexOf("&nbsp;<img"));
						} 
					}
				}
			}
			
			//
			// Sort and bind the datagrid
			//
			DataSourceView.Sort = sortExpression;
			// Rebinding through base skips the override, so the schema, paging and stored sort
			// logic do not run again here.
			base.DataBind();			

			//
			// Call Base Class
			//
			base.OnSortCommand(e);
		}

		protected override void OnPageIndexChanged(DataGridPageChangedEventArgs e)
		{
			// The new page index is applied and the existing view is rebound through base.
			CurrentPageIndex = e.NewPageIndex;
			base.DataBind();
			
			base.OnPageIndexChanged(e);
		}

		#endregion
		
		#region Event Handlers
		
		/// <summary>
		/// Formats only Item and AlternatingItem rows. Header, footer and pager rows pass through
		/// unchanged.
		/// </summary>
		private void View_ItemDataBound(object sender, DataGridItemEventArgs e)
		{

			DataGridItem row = e.Item;

			//
			// Horrible way to get the id column, but we have to know it.
			//
			string idColumn = string.Empty;
			bool setDefaultLinkBehavior = true;

			if (row.ItemType == ListItemType.Item || row.ItemType == ListItemType.AlternatingItem)
			{
				// The id column is the DataField of the first hidden BoundColumn. GetRowClick uses
				// it when row-click params are disabled.
				for (int i = 0; i < Columns.Count; i++)
				{
					if (Columns[i] is BoundColumn && !Columns[i].Visible)
					{
						idColumn = ((BoundColumn) Columns[i]).DataField;
						break;
					}
				}
				
				//
				// Format the cells
				//
				for (int c=0; c < Columns.Count; c++)
				{
					if (Columns[c] is BoundColumn)
					{
						// "<" and ">" in bound text become entities, so "a<b" shows as "a&lt;b".
						// The "&nbsp;" that marks empty values has neither character and still
						// matches the checks below.
						row.Cells[c].Text = row.Cells[c].Text.Replace("<", "&lt;").Replace(">", "&gt;");
					}
					else if (Columns[c] is HyperLinkColumn && row.Cells[c].Controls.Count > 0 && row.Cells[c].Controls[0] is HyperLink)
					{
						HyperLink link = (HyperLink) row.Cells[c].Controls[0];
						link.Text = link.Text.Replace("<", "&lt;").Replace(">", "&gt;");
					}

					//
					// Set ViewState to false for performance
					//
					row.Cells[c].EnableViewState = false;

					//
					// Columns are usually of the FenvoliaDataGridColumn class, but they can also
					// be static HyperLinkColumns
					//
					if (Columns[c] is BoundColumn) 
					{
						
						//
						// If Column is not visible, we use is as the id column...
						// Note that we only want the id column from the first invisible found... (the second if stmt)
						//
						if (!Columns[c].Visible && idColumn.Equals(string.Empty)) 
						{
							idColumn = ((BoundColumn) Columns[c]).DataField;
						}
						else if (Columns[c].Visible && Columns[c] is FenvoliaDataGridColumn) 
						{
							FenvoliaDataGridColumn column = (FenvoliaDataGridColumn) Columns[c];
							TableCell cell = row.Cells[c];

							//
							// Are we null?
							//
							if (cell.Text.Trim().Equals("&nbsp;"))
							{
								cell.Text = column.NullText;
							}
							else if (column.DataType == FenvoliaDataGridColumnDataType.DateTime) 
							{
								try 
								{
									// Parsing uses the current culture. Any parse or format
									// failure shows NullText instead.
									DateTime dt = DateTime.Parse(cell.Text, System.Globalization.CultureInfo.CurrentCulture);
									cell.Text = DateFormatter.Format(dt, column.DateFormat);
								}
								catch
								{
									cell.Text = column.NullText; 
								}
							}
							else if (column.DataType == FenvoliaDataGridColumnDataType.Double  && column.StringFormat != String.Empty)
							{
								try 
								{
									// This runs only when a stringformat is given. Under en-US,
									// "1234.5" with "N2" shows as "1,234.50".
									cell.Text = Double.Parse(cell.Text).ToString(column.StringFormat);
								}
								catch
								{
									cell.Text = column.NullText; 
								}
							}
							else if (column.DataType == FenvoliaDataGridColumnDataType.Currency) 
							{
								try 
								{
									// Currency uses the current culture, so "12.5" shows as
									// "$12.50" under en-US.
									cell.Text = String.Format("{0:C}", Double.Parse(cell.Text));
								}
								catch
								{
									cell.Text = column.NullText; 
								}
							}
							else if (column.DataType == FenvoliaDataGridColumnDataType.Bool) 
							{
								try 
								{
									// Only a case-insensitive "true" shows "yes"; any other text
									// shows "no".
									cell.Text = cell.Text.ToLower() == "true" ? "yes" : "no";
								}
								catch
								{
									cell.Text = column.NullText; 
								}
							}

							//
							// Sets the first cell to rowclick by default
							//
							if ((_useDefaultLinkBehavior && setDefaultLinkBehavior) || column.ShowValuesAsLinks)
							{
								// The flag is stored on the shared column object, so this column
								// keeps linking on later rows and binds.
								column.ShowValuesAsLinks = true;
								
								if (cell.Text.Trim().Equals("&nbsp;") && column.NullText.Trim().Equals(String.Empty))
								{
									cell.Text = "(Unspecified)";
								}

								StringBuilder sb = new StringBuilder();
								sb.Append("<a href=\"javascript:");
								// The script is attribute-encoded so quotes in it cannot end the
								// href value. An empty result from GetRowClick leaves a bare
								// "javascript:" link.
								sb.Append(HttpUtility.HtmlAttributeEncode(GetRowClick(row, idColumn)));
								sb.Append("\">");
								sb.Append(cell.Text);
								sb.Append("</a>");
								cell.Text = sb.ToString();
								
								if (_useDefaultLinkBehavior)
								{
									// Under default behaviour only one cell per row becomes a
									// link.
									setDefaultLinkBehavior = false;
								}
							}
							else if (cell.Text.Trim().Equals("&nbsp;") && !column.NullText.Trim().Equals(String.Empty))
							{
								cell.Text = column.NullText;
							}

						} // end Column is FenvoliaDataGridColumn && is visible
					} // end Column is BoundColumn

				} // end for - format cells
			} // end if

		}

		#endregion
		#region Paging Methods

		private void GoToFirstPage(object sender, System.EventArgs e)
		{
			// Goes back to page 0 and rebinds the current view through base.
			CurrentPageIndex = 0;
			base.DataBind();				
		}
		
		private void GoToLastPage(object sender, System.EventArgs e)
		{
			// PageCount comes from the last bind. 60 rows at 25 per page gives 3 pages, so index
			// 2.
			CurrentPageIndex = PageCount - 1;
			base.DataBind();			
		}

		#endregion

		#region Schema Loading Methods

		/// <summary>
		/// Throws FenvoliaException when SourceXML or ViewKey is empty.
		/// </summary>
		private void LoadSchema()
		{

			//
			// Validate the path and view key values...
			//
			if (_sourceXML == null || _sourceXML == String.Empty)
			{
				// A missing file name or view key stops DataBind with an exception rather than
				// showing an empty grid.
				throw new Fenvolia.Exceptions.FenvoliaException("The SourceXML property must have a value");
			}
			if (_viewKey == null || _viewKey == String.Empty)
			{
				throw new Fenvolia.Exceptions.FenvoliaException("The ViewKey property must have a value");
			}


			//
			// Load the source xml
			//
			XmlDocument xDoc = GetXmlDocument(_sourceXML);
			// An unreadable file or a missing view returns without an exception. The columns stay
			// as they were and _isSchemaLoaded stays false, so the next DataBind tries again.
			if (xDoc == null) 
			{
				return;
			}
			
			//
			// Now load the node...
			//
			XmlNode xNode = GetNode(xDoc, FenvoliaDataGridXmlMap.View_Node, FenvoliaDataGridXmlMap.View_Node_Key_Attrib, _viewKey);
			if (xNode == null) 
			{
				return;
			}

			//
			// Here we go.
			//
			ID = ID + "_Table";

			//
			// Set the Columns
			//
			for (int i = Columns.Count - 1; i >= 0; i--)
			{
				// Removing from the end keeps the indexes of unvisited columns valid. Only
				// Fenvolia columns are removed, so columns declared in markup stay in front of the
				// new ones.
				if (Columns[i] is FenvoliaDataGridColumn)
				{
					Columns.RemoveAt(i);
				}
			}
			this.Name = GetNodeAttributeValue(xNode, FenvoliaDataGridXmlMap.View_Node_Name_Attrib);
			FenvoliaDataGridColumn column = null;

			//
			// Get any preloaded sortexpression from the viewstate
			//			
			string currentSortExpression = (ViewState[SORT_EXP_VIEW_STATE_KEY] == null) ? "" :  ViewState[SORT_EXP_VIEW_STATE_KEY].ToString();
			// Working state for the sort setup. defaultSortSet becomes true once a sortable column
			// has taken the default sort.
			string sortExpression = "";
			string defaultSortOrder = "";
			bool isSortable = false;
			bool defaultSortSet = false;

			//
			// Iterate through children
			//
			foreach (XmlNode cn in xNode.ChildNodes)
			{
				// Child nodes other than "column" elements, including comments and whitespace, are
				// skipped.
				if (cn.Name == FenvoliaDataGridXmlMap.Column_Node)
				{
					column = new FenvoliaDataGridColumn();
					// The field comes from the inner text of the child "value" element. The other
					// settings are attributes, and a missing attribute reads as "".
					column.DataField = GetChildNodeValue(cn, FenvoliaDataGridXmlMap.Column_Value_Node);
					column.HeaderText = GetNodeAttributeValue(cn, FenvoliaDataGridXmlMap.Column_Node_Header_Attrib);
					column.NullText = GetNodeAttributeValue(cn, FenvoliaDataGridXmlMap.Column_Node_Null_Text_Attrib);
					// Only the exact lowercase "true" counts. A missing or "True" visible
					// attribute hides the column.
					column.Visible = GetNodeAttributeValue(cn, FenvoliaDataGridXmlMap.Column_Node_Visible_Attrib) == "true" ? true : false;
					column.DefaultSortColumn  = GetNodeAttributeValue(cn, FenvoliaDataGridXmlMap.Column_Node_Default_Sort_Col_Attrib) == "true" ? true : false;
					column.StringFormat  = GetNodeAttributeValue(cn, FenvoliaDataGridXmlMap.Column_Node_String_Format_Attrib);
					column.ItemStyle.VerticalAlign = VerticalAlign.Top;

					isSortable = GetNodeAttributeValue(cn, FenvoliaDataGridXmlMap.Column_Node_Sortable_Attrib) == "true" ? true : false;

					//
					// Set the last few attributes externally since they're optional
					//
					string val = GetNodeAttributeValue(cn, FenvoliaDataGridXmlMap.Column_Node_dataSource_Type);
					if (val != "") 
					{
						// Names are matched ignoring case. An unknown name makes Enum.Parse throw,
						// which leaves LoadSchema through DataBind.
						column.DataType = (FenvoliaDataGridColumnDataType) Enum.Parse(typeof(FenvoliaDataGridColumnDataType), val, true);
					}
					
					val = GetNodeAttributeValue(cn, FenvoliaDataGridXmlMap.Column_Node_Date_Format);
					if (val != "") 
					{
						column.DateFormat = (DateFormat) Enum.Parse(typeof(DateFormat), val, true);
					}

					val = GetNodeAttributeValue(cn, FenvoliaDataGridXmlMap.Column_Node_Show_Values_As_Links_Attrib);
					if (!val.Equals(""))
					{
						// Any value at all, even "false", switches off default first-column links
						// for the whole grid.
						_useDefaultLinkBehavior = false;
						column.ShowValuesAsLinks = val == "true" ? true : false;
					}

					val = GetNodeAttributeValue(cn, FenvoliaDataGridXmlMap.Column_Node_Include_In_Row_Click_Params_Attrib);
					if (!val.Equals(""))
					{
						// Without this attribute the column keeps its default of being included in
						// row-click params.
						column.IncludeInRowClickParams = val == "true" ? true : false;
					}

					//
					// If the column needs to change their sort value, set it now...
					//
					if (isSortable)
					{
						//
						// Track current sort command
						//
						sortExpression = currentSortExpression;

						//
						// Set sort graphic
						//
						if (sortExpression.Equals("") && (!defaultSortSet || column.DefaultSortColumn))
						{
							// This runs when no sort is stored and this is the first sortable
							// column or one marked defaultSortColumn. Example: "Name" is first, so
							// it gets "Name ASC" (or "Name DESC" when defaultSortOrder is exactly
							// "DESC"). A later "Price" marked default then gets "Price ASC" and
							// overwrites the ViewState entry, while "Name" keeps its own
							// expression and arrow.
							defaultSortOrder = GetNodeAttributeValue(cn, FenvoliaDataGridXmlMap.Column_Node_Default_Sort_Order_Attrib);
							sortExpression = defaultSortOrder;
							if (defaultSortOrder == "DESC") 
							{
								sortExpression = column.DataField + " DESC";
							}
							else
							{
								sortExpression = column.DataField + " ASC";
							}
							// StateBag.Add overwrites an existing key, so the last default column
							// processed wins.
							ViewState.Add(SORT_EXP_VIEW_STATE_KEY, sortExpression);
							defaultSortSet = true;
						}
						else if (!sortExpression.StartsWith(column.DataField)) 
						{
							// Sortable columns that do not match the active sort become "Field
							// Unsorted". With "Price DESC" stored, "Name" gets "Name Unsorted" and
							// no arrow.
							sortExpression = column.DataField + " Unsorted";
						}
						
						// Non-sortable columns keep an empty SortExpression, so their header is
						// not a sort link.
						column.SortExpression = sortExpression;
						
						// DESC gets the descending image, "Unsorted" gets none, and everything
						// else gets the ascending image.
						if (sortExpression.EndsWith("DESC")) 
						{
							column.HeaderText = column.HeaderText + GetSortImageHtml(DescendingSortImage);
						} 
						else if (!sortExpression.EndsWith("Unsorted")) 
						{
							column.HeaderText = column.HeaderText + GetSortImageHtml(AscendingSortImage);
						}
					} // end if - sortable

					Columns.Add(column);

				} // end if - column type

			} // end foreach

			// Reached only when the view node was found and all columns parsed.
			_isSchemaLoaded = true;

		} // end method

		#endregion

		#region View Convert Methods

		private void SetDataSourceView()
		{
			// A null DataSource throws here, so DataBind and DataSourceView cannot run without
			// one.
			if (_dataSource == null)
			{
				throw new NullReferenceException("The DataSource property cannot be null.");
			}

			// The type checks run in order. A DataView is used as is, a DataTable or DataSet goes
			// through its DefaultView (a DataSet uses only its first table), and any other
			// enumerable is converted.
			if (_dataSource is DataView)
			{
				base.DataSource = _dataSource as DataView;
			}
			else if (_dataSource is DataTable)
			{
				base.DataSource = (_dataSource as DataTable).DefaultView;
			}
			else if (_dataSource is DataSet)
			{
				if ((_dataSource as DataSet).Tables == null || (_dataSource as DataSet).Tables.Count == 0)
				{
					throw new DataSourceException("A DataSource of type DataSet must contain a DataTable");
				}
				base.DataSource = (_dataSource as DataSet).Tables[0].DefaultView;
			}
			else if (_dataSource is IEnumerable)
			{
				base.DataSource = ConvertToDataView((IEnumerable) _dataSource);
			}
			else
			{
				throw new NotSupportedException("Only objects tha implement IEnumerable are supported");
			}

		}

		/// <summary>
		/// Converts an enumerable of objects into a table whose columns are the Fenvolia columns'
		/// DataFields, with types taken from the first item's properties. Every later item must be
		/// that type or derive from it. An empty enumerable gives an empty table with no columns.
		/// Every failure, including the exceptions thrown inside, surfaces as a DataSourceException
		/// wrapping the cause.
		/// </summary>
		private DataView ConvertToDataView(IEnumerable enumerable)
		{
			try
			{
				//
				// Set up a return table
				//
				if (!_isSchemaLoaded)
				{
					// Columns must exist before the table can be shaped from them.
					LoadSchema();
				}
				DataTable returnTable = new DataTable();
				DataColumn dataColumn = null;
				DataRow dataRow = null;
				IEnumerator iterator = enumerable.GetEnumerator();
				
				if (iterator.MoveNext()) 
				{
					
					//
					// Check for nulls.
					//
					if (iterator.Current == null) 
					{
						throw new NullReferenceException("Items of the DataSource must not be null");
					}

					PropertyInfo property = null;
					Type type = iterator.Current.GetType();

					//
					// Set up the columns.
					//
					foreach (DataGridColumn column in Columns)
					{
						// Only FenvoliaDataGridColumns become table columns.
						if (column is FenvoliaDataGridColumn) 
						{
							string columnName = ((FenvoliaDataGridColumn) column).DataField;
							property = GetPropertyInfo(columnName, type);
							
							if (property != null) 
							{
								// Property names are case-sensitive, and a dotted DataField such
								// as "Customer.Name" is resolved through GetPropertyInfo.
								dataColumn = new DataColumn(columnName, property.PropertyType);
								returnTable.Columns.Add(dataColumn);
							}
							else 
							{
								DataSourceException ex = new DataSourceException("Could not find a public property in the data source with the same name as the column name. Property names are case-sensitive.");
								ex.AdditionalInformation.Add("Column Name", columnName);
								throw ex;
							}
						} // end if
					} // end foreach


					// 
					// Reset enumerator
					//
					iterator.Reset();

					//
					// Now add the rows...
					//
					while (iterator.MoveNext()) 
					{ 
						if (iterator.Current == null) 
						{
							throw new NullReferenceException("Items of the DataSource must not be null");
						}

						// IsInstanceOfType accepts subclasses of the first item's type, so the
						// table columns still resolve on them.
						if (!type.IsInstanceOfType(iterator.Current)) 
						{
							DataSourceException ex = new DataSourceException("All objects must be the same type.");
							ex.AdditionalInformation.Add("Expected Type", type.FullName);
							ex.AdditionalInformation.Add("Current Type", iterator.Current.GetType().FullName);
							throw ex;
						}

						dataRow = returnTable.NewRow();
						foreach (DataColumn col in returnTable.Columns)
						{
							object columnValue = GetPropertyValue(col.ColumnName, iterator.Current);
							// Null values and DateTime.MinValue are stored as DBNull, so the grid
							// renders them as "&nbsp;" and View_ItemDataBound swaps in NullText.
							if (columnValue == null)
							{
								columnValue = DBNull.Value;
							}
							else if (columnValue is DateTime && ((DateTime) columnValue) == DateTime.MinValue)
							{
								columnValue = DBNull.Value;
							}

							dataRow[col.ColumnName] = columnValue;
						}
						returnTable.Rows.Add(dataRow);
					}
				}

				return returnTable.DefaultView;
			}
			catch (Exception ex) 
			{
				throw new DataSourceException("An error occurred converting the data source to a DataView.", ex);
			}
		}

		/// <summary>
		/// Resolves a dotted path one segment at a time. For "Customer.Address.City" it finds
		/// Customer on the type, then resolves "Address.City" on Customer's property type. Returns
		/// null when the last segment is missing, and a missing middle segment fails on the null
		/// PropertyType.
		/// </summary>
		private PropertyInfo GetPropertyInfo(string propertyFullName, Type type)
		{

			// store parsed properties
			if (propertyFullName.IndexOf(Type.Delimiter) != -1)
			{
				string parentProperty = propertyFullName.Substring(0, propertyFullName.IndexOf(Type.Delimiter));
				string childProperty = propertyFullName.Substring(propertyFullName.IndexOf(Type.Delimiter) + 1);
				
				return GetPropertyInfo(childProperty, GetPropertyInfo(parentProperty, type).PropertyType);
			}

			return type.GetProperty(propertyFullName);
		}

		private object GetPropertyValue(string propertyFullName, object item)
		{
			
			//
			// Return null if item is null
			//
			if (item == null)
            {
                // A null value part-way along a dotted path yields null, so "Customer.Name" with a
                // null Customer becomes DBNull in the table.
                return null;
            }

			// store parsed properties
			if (propertyFullName.IndexOf(Type.Delimiter) != -1)
			{
				string parentProperty = propertyFullName.Substring(0, propertyFullName.IndexOf(Type.Delimiter));
				string childProperty = propertyFullName.Substring(propertyFullName.IndexOf(Type.Delimiter) + 1);
				
				// Splits at the first dot and recurses on the value of the parent property.
				return GetPropertyValue(childProperty, GetPropertyValue(parentProperty, item));
			}


			// Looked up on the item's runtime type, so subclass items still resolve.
			return item.GetType().GetProperty(propertyFullName).GetValue(item, null);
		}

		#endregion

		#region Helper Methods

		private string GetSortImageHtml(string imagePath)
		{
			// An empty path means no arrow, which also lets OnSortCommand drop an arrow by passing
			// "".
			if (imagePath.Equals("")) return "";
			// Keep the "&nbsp;<img" prefix, because the sort handler finds and removes old arrows
			// by it. If both images share a path, the alt text always says ascending.
			return "&nbsp;<img src=\"" + this.Page.ResolveUrl(imagePath) + "\" align=\"middle\" style=\"border: 0;\" alt=\"" +
				(string.Equals(imagePath, this.AscendingSortImage) ? "Sorted ascending" : "Sorted descending") + 
				"\" />";
		}

		private string GetRowClick(DataGridItem row, string idColumn)
		{
			// Builds "RowClick(args)". With params disabled and id 42 this gives openRow(42), and
			// with id "A-7" it gives openRow("A-7"). With params enabled it gives one
			// unescape('...') argument per included column, such as
			// openRow(unescape('42'),unescape('Smith')). Any failure outside the per-column try
			// returns "".
			StringBuilder retStr = new StringBuilder();
			StringBuilder strBuild = null;
			bool appendComma = false;

			retStr.Append(RowClick);
			retStr.Append("(");
			
			try
			{
				//
				// Build a rowclick callback with all column data
				//
				if (RowClickParamsEnabled)
				{
					//
					// We iterate left to right because that's how the data is ordered in the row object...
					//
					foreach (DataGridColumn column in this.Columns)
					{
						// Arguments follow Columns order and include hidden columns. Bound columns
						// that are not FenvoliaDataGridColumns are always included.
						// HyperLinkColumns never are, since they are not BoundColumns.
						if (!(column is FenvoliaDataGridColumn) || ((FenvoliaDataGridColumn) column).IncludeInRowClickParams)
						{
							if (column is BoundColumn) 
							{
								try 
								{
									// A column whose value cannot be read contributes an empty
									// unescape('') argument, so later arguments keep their
									// positions.
									strBuild = new StringBuilder();
									strBuild.Append(EncodeScriptString(DataBinder.Eval(row.DataItem, ((BoundColumn) column).DataField).ToString(), false));
								}
								catch
								{
									strBuild = new StringBuilder("");
								}

								if (appendComma)
								{
									retStr.Append(",");
								}
								retStr.Append("unescape('" + strBuild.ToString() + "')");
								appendComma = true;
							}
						}
					}
				} // end if - asdvanced row click
			
				else 
				{
					// With no hidden bound column idColumn is empty, so DataBinder.Eval throws and
					// the catch below returns "".
					retStr.Append(GetScriptArgument(DataBinder.Eval(row.DataItem, idColumn).ToString()));
				}

				retStr.Append(")");
			}
			catch
			{
				return "";
			}

			return retStr.ToString();
		}

		private static string GetScriptArgument(string value)
		{
			double number;
			// Values that parse as a number in the invariant culture, such as "42" or "1.5e3", go
			// out unquoted. Anything else is encoded and quoted.
			if (Double.TryParse(value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out number))
			{
				return value;
			}
			return EncodeScriptString(value, true);
		}

		private static string EncodeScriptString(string value, bool addQuotes)
		{
			return HttpUtility.JavaScriptStringEncode(value, addQuotes).Replace("%", "\\u0025");
		}
		#endregion

		#region Xml Helper Methods

		private XmlDocument GetXmlDocument(string xmlDocument)
		{
			try
			{
				XmlDocument xDoc = new XmlDocument();
				XmlReaderSettings settings = new XmlReaderSettings();
				// DTDs are skipped during parsing, and any load failure returns null, which
				// LoadSchema treats as no schema.
				settings.DtdProcessing = DtdProcessing.Ignore;
				using (XmlReader reader = XmlReader.Create(ValidateServerFile(xmlDocument), settings))
				{
					xDoc.Load(reader);
				}
				return xDoc;
			}
			catch
			{
				return null;
			}
		}

		private string ValidateServerFile(string path) 
		{
			if (path.IndexOf("\\:") == -1 && path.ToUpper().IndexOf("HTTP://") == -1)
			{
				path = MapPathSecure(path);
			}
			return path;
		}

		private XmlNode GetNode(XmlDocument xmlDoc, string tag, string attrib, string id)
		{
			try
			{
				// Selects matching elements under the root and returns the first whose attribute
				// equals id exactly (case-sensitive). Returns null when none match or the query
				// fails.
				foreach (XmlNode node in xmlDoc.DocumentElement.SelectNodes(tag))
				{
					if (GetNodeAttributeValue(node, attrib) == id)
					{
						return node;
					}
				}
				return null;
			}
			catch
			{
				return null;
			}
		}

		private string GetNodeAttributeValue(XmlNode xNode, string attrib)
		{
			try
			{
				if( xNode == null ||
					xNode.Attributes == null || 
					xNode.Attributes.Count<1) 
				{
					// Missing nodes and attributes give "" rather than null, so callers can
					// compare directly with "" and "true".
					return string.Empty;
				}

				XmlAttribute xAttr = xNode.Attributes[attrib];
				
				if( xAttr == null || 
					xAttr.Value == null) 
				{
					return string.Empty;
				}

				return xAttr.Value.ToString();
			}
			catch
			{
				return string.Empty;
			}
		}

		private string GetChildNodeAttributeValue(XmlNode xNode, string tag, string attrib)
		{
			try
			{
				// Any missing element or attribute along the chain gives "".
				return xNode.SelectSingleNode(tag).Attributes.GetNamedItem(attrib).Value.ToString();
			}
			catch
			{
				return "";
			}
		}

		private string GetChildNodeValue(XmlNode xNode, string tag)
		{
			try
			{
				// Inner text of the first matching child, or "" when there is none.
				return xNode.SelectSingleNode(tag).InnerText.ToString();
			}
			catch
			{
				return "";
			}
		}

		private string GetNodeValue(XmlNode xNode, string tag)
		{
			try
			{
				return xNode.InnerText.ToString();
			}
			catch
			{
				return "";
			}
		}

		#endregion


	} // end class

	#region Xml Map Class

	/// <summary>
	/// Constants for FenvoliaDataGrid XML tags and attributes mapping
	/// </summary>
	internal class FenvoliaDataGridXmlMap
	{
		/// <summary>
		/// Element and attribute names read from the view file, matched case-sensitively.
		/// </summary>
		public const string View_Node = "view";
		public const string View_Node_Key_Attrib = "key";
		public const string View_Node_Name_Attrib = "name";

		public const string Column_Node = "column";
		public const string Column_Node_Sortable_Attrib = "sortable";
		public const string Column_Node_Show_Values_As_Links_Attrib = "showValuesAsLinks";
		public const string Column_Node_Default_Sort_Order_Attrib = "defaultSortOrder";
		public const string Column_Node_Visible_Attrib = "visible";
		public const string Column_Node_Header_Attrib = "header";
		public const string Column_Node_Null_Text_Attrib = "nullText";
		public const string Column_Value_Node = "value";
		public const string Column_Node_dataSource_Type = "dataType";
		public const string Column_Node_Date_Format = "dateFormat";
		public const string Column_Node_Include_In_Row_Click_Params_Attrib = "includeInRowClickParams";
		public const string Column_Node_String_Format_Attrib = "stringformat";
		public const string Column_Node_Default_Sort_Col_Attrib = "defaultSortColumn";
	}

	#endregion

	#region Custom Fenvolia Column Class

	/// <summary>
	/// BoundColumn carrying the per-column settings read from the XML. By default it is a String
	/// column with DateAndTime date format, included in row-click params, and not linked.
	/// </summary>
	internal class FenvoliaDataGridColumn : BoundColumn
	{
		#region Public Properties

		public string NullText 
		{
			get { return _nullText;	}
			set { _nullText = value; }
		}

		public string StringFormat 
		{
			get { return _stringFormat;	}
			set { _stringFormat = value; }
		}

		public bool ShowValuesAsLinks 
		{
			get { return _showValuesAsLinks;	}
			set { _showValuesAsLinks = value; }
		}
		public bool DefaultSortColumn 
		{
			get { return _defaultSortColumn;	}
			set { _defaultSortColumn = value; }
		}
		
		public bool IncludeInRowClickParams 
		{
			get { return _includeInRowClickParams;	}
			set { _includeInRowClickParams = value; }
		}
	
		public FenvoliaDataGridColumnDataType DataType 
		{
			get { return _dataSourceType; }
			set { _dataSourceType = value; }
		}

		public DateFormat DateFormat 
		{
			get { return _dateTimeFormat; }
			set { _dateTimeFormat = value; }
		}
		#endregion

		#region Constructors

		public FenvoliaDataGridColumn()
		{
		}

		#endregion

		#region Private Properties

		private string _nullText = string.Empty;
		private bool _showValuesAsLinks = false;
		/// <summary>
		/// Columns count as row-click params unless the XML sets the attribute to something other
		/// than "true".
		/// </summary>
		private bool _includeInRowClickParams = true;
		private DateFormat _dateTimeFormat = DateFormat.DateAndTime;
		private FenvoliaDataGridColumnDataType _dataSourceType = FenvoliaDataGridColumnDataType.String;
		private string _stringFormat = string.Empty;
		private bool _defaultSortColumn = false;

		#endregion

	}

	#endregion

} // end namespace
