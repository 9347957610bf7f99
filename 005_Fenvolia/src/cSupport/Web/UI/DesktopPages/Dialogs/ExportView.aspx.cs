/*
 * Exports a query's results from a RadGrid in one of four formats, driven by an ExportSettings
 * value stored in session under CurrentExportSettings. Page_Load reads the settings, lazily loads
 * the query, builds grid columns from its definition and rebinds the grid, which pulls rows
 * through radGrid_NeedDataSource and cleans each row in radGrid_ItemDataBound, then exports. The
 * settings must be in session before this page is requested; the page removes them and registers a
 * script closing the window whether or not anything was exported.
 */
using System;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using Telerik.Web.UI;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using Fenvolia.Web;

namespace Fenvolia.cSupport.Web.UI.DesktopPages.Dialogs
{
	/// <summary>
	/// As a struct, reading it out of session unboxes a copy, so changes to the page's field never
	/// reach the session entry.
	/// </summary>
	public struct ExportSettings
	{
		public enum FormatTypes
		{
			Excel,
			Word,
			PDF,
			CSV
		}
		
		private FormatTypes _format;

		private int _startPageIndex;

		private int _recordCount;

		private string _filterExpression;

		private string _sortExpression;

		private int _selectedQueryId;

		private int _pageSize;

	    public FormatTypes Format
	    {
	        get { return _format; }
	        set { _format = value; }
	    }

	    public int StartPageIndex
	    {
	        get { return _startPageIndex; }
	        set { _startPageIndex = value; }
	    }

	    public int RecordCount
	    {
	        get { return _recordCount; }
	        set { _recordCount = value; }
	    }

	    public string FilterExpression
	    {
	        get { return _filterExpression; }
	        set { _filterExpression = value; }
	    }

	    public string SortExpression
	    {
	        get { return _sortExpression; }
	        set { _sortExpression = value; }
	    }

	    public int SelectedQueryId
	    {
	        get { return _selectedQueryId; }
	        set { _selectedQueryId = value; }
	    }

	    public int PageSize
	    {
	        get { return _pageSize; }
	        set { _pageSize = value; }
	    }

		/// <summary>
		/// Defaults to Excel, empty expressions and zero counts; a default-constructed value
		/// instead has null expressions and a query id of 0.
		/// </summary>
		public ExportSettings(int selectedQueryId)
		{
			_format = FormatTypes.Excel;
			_startPageIndex = 0;
			_recordCount = 0;
			_filterExpression = string.Empty;
			_sortExpression = string.Empty;
			_selectedQueryId = selectedQueryId;
			_pageSize = 0;
		}
	}

	public class ExportView : PageBase
	{
		private Query _selectedQuery;

		private ExportSettings _currentExportSettings;

		private bool _exportSettingsLoaded;

		protected HtmlForm form1;

		protected ScriptManager uxScriptManager;

		protected RadGrid uxRadGrid_Results;

        /// <summary>
        /// Loaded once per request and cached in _selectedQuery. An id of 0 or less, or any
        /// exception from QueryService.Get, gives a fresh Query; the span requests only display
        /// name, query, view name and rep group access table.
        /// </summary>
        private Query SelectedQuery
		{
			get
			{
				if( _selectedQuery == null )
				{
					QueryLoadSpan loadSpan;
					ExportSettings exportSettings = CurrentExportSettings;

					if( exportSettings.SelectedQueryId > 0 )
					{
						try
						{
							loadSpan = new QueryLoadSpan(false);
							loadSpan.DisplayName.Load = true;
							loadSpan.Query.Load = true;
							loadSpan.ViewName.Load = true;
							loadSpan.RepGroupAccessTable.Load = true;
							
							_selectedQuery = QueryService.Get(CurrentExportSettings.SelectedQueryId, loadSpan);
						}
						catch
						{
							_selectedQuery = new Query();
						}
					}
					else
						_selectedQuery = new Query();
				}

				return _selectedQuery;
			}
		}

		/// <summary>
		/// The flag is set only after a valid session entry is found, so a missing or wrongly typed
		/// entry yields the default struct and is looked up again on each access.
		/// </summary>
		private ExportSettings CurrentExportSettings
		{
			get
			{
				if (!_exportSettingsLoaded)
				{
					if (Session["CurrentExportSettings"] is ExportSettings)
					{
						_currentExportSettings = (ExportSettings) Session["CurrentExportSettings"];
						_exportSettingsLoaded = true;
					}
				}
				return _currentExportSettings;
			}
		}

		protected void Page_Load(object sender, EventArgs e)
		{
			// If the user wants to export the current FROM page to the TO page number.

			if (!SelectedQuery.IsNew)
			{
				uxRadGrid_Results.CurrentPageIndex = CurrentExportSettings.StartPageIndex;
				// PageSize becomes the record count so the whole export fits one grid page; the
				// row offset still uses the settings' own PageSize in radGrid_NeedDataSource.
				uxRadGrid_Results.PageSize = CurrentExportSettings.RecordCount;
			
				// Columns must exist before Rebind, which raises NeedDataSource and binds rows
				// into them.
				BuildGrid();

				uxRadGrid_Results.Rebind();

				uxRadGrid_Results.ExportSettings.FileName = SelectedQuery.DisplayName;

				switch(CurrentExportSettings.Format)
				{
					case ExportSettings.FormatTypes.Excel:
						uxRadGrid_Results.MasterTableView.ExportToExcel();
						break;

					case ExportSettings.FormatTypes.Word:
						uxRadGrid_Results.MasterTableView.ExportToWord();
						break;

					case ExportSettings.FormatTypes.PDF:
						uxRadGrid_Results.MasterTableView.ExportToPdf();
						break;

					case ExportSettings.FormatTypes.CSV:
						uxRadGrid_Results.MasterTableView.ExportToCSV();
						break;
				}
			}
			// Removed on every request, so reloading the dialog finds no settings and exports
			// nothing.
			Session.Remove("CurrentExportSettings");

			ScriptManager.RegisterStartupScript(
				Page,
				Page.GetType(),
				"closeWindow", 
				"self.close();",
				true);
		}

		private void BuildGrid()
		{
			uxRadGrid_Results.Columns.Clear();

			List<QueryColumn> columns = SelectedQuery.QueryDefinition.Columns;
		    // Orders the definition's columns by DisplayOrder and CategorizationLevel through the
		    // comparer before they are added.
		    columns.Sort(new Fenvolia.Collections.GenericComparer<QueryColumn>(0, new string[] { "DisplayOrder", "CategorizationLevel" }));

			foreach(QueryColumn column in columns)
			{
				GridBoundColumn boundColumn = new GridBoundColumn();
				uxRadGrid_Results.Columns.Add(boundColumn);

				boundColumn.DataField = column.ColumnAlias;

				// Header Text will contain the user defined caption for the column
				boundColumn.HeaderText = column.Caption;

				// A column with neither a display order nor a categorization level above 0 is
				// still bound but hidden.
				boundColumn.Visible = column.DisplayOrder > 0 || column.CategorizationLevel > 0;
				
				// column.Width must be text Unit.Parse accepts, such as 120px.
				boundColumn.HeaderStyle.Width = Unit.Parse(column.Width);

				boundColumn.EmptyDataText = column.NullText;

				// None and MonthYear leave no format string; Date, DateTime and Time use the .NET
				// standard d, g and T patterns.
				switch( column.DateFormat )
				{
					case QueryColumn.DateColumnFormat.None:
						break;
					
					case QueryColumn.DateColumnFormat.Date:
						boundColumn.DataFormatString = "{0:d}";
						break;

					case QueryColumn.DateColumnFormat.DateTime:
						boundColumn.DataFormatString = "{0:g}";
						break;

					case QueryColumn.DateColumnFormat.MonthYear:
						break;

					case QueryColumn.DateColumnFormat.Time:
						boundColumn.DataFormatString = "{0:T}";
						break;
				
					case QueryColumn.DateColumnFormat.Year:
						boundColumn.DataFormatString = "{0:Y}";
						break;
				}

				// Set the field in the view this column is sorting by.
				if(!string.IsNullOrEmpty(column.SortExpression))
					boundColumn.SortExpression = column.TableName + column.SortExpression;

				// If the column is a check box versus number column
				if( column.FilterType == QueryFilter.FilterTypes.Boolean )
					boundColumn.DataType = typeof(bool);
			}
		}

		protected void radGrid_ItemDataBound(object sender, GridItemEventArgs e)
		{
			// Acts only on data rows of the master table, whose OwnerTableView has no Name.
			if (e.Item is GridDataItem && string.IsNullOrEmpty(e.Item.OwnerTableView.Name))
			{
				GridDataItem dataItem = e.Item as GridDataItem;

				RadGrid grid = (RadGrid)sender;

				foreach(GridColumn column in grid.Columns)
				{
					if(column is GridBoundColumn)
					{
						// Remove any HTML that may have been placed in the column
						string s = Fenvolia.Web.HtmlUtility.RemoveHtmlFromText(dataItem[column].Text, this.Page.Server);
						dataItem[column].Text = s;

						// If the column is bool/checkbox
						if(column.DataType == typeof(bool))
						{
							// Integers map by sign: 0 or -1 show FalseDisplayValue, 1 or more
							// TrueDisplayValue; true or false text maps the same way, and other
							// text stays as stripped. Display values come from the definition
							// column whose ColumnAlias equals the grid column's DataField.
							int i = -1;
							bool b = false;

							if (int.TryParse(dataItem[column].Text, out i))
							{
								if (i <= 0)
									dataItem[column].Text = SelectedQuery.QueryDefinition.Columns.Find(c => c.ColumnAlias == ((GridBoundColumn)column).DataField).FalseDisplayValue;
								else
									dataItem[column].Text = SelectedQuery.QueryDefinition.Columns.Find(c => c.ColumnAlias == ((GridBoundColumn)column).DataField).TrueDisplayValue;
							}
							else if (bool.TryParse(dataItem[column].Text, out b))
							{
								if (!b)
									dataItem[column].Text = SelectedQuery.QueryDefinition.Columns.Find(c => c.ColumnAlias == ((GridBoundColumn)column).DataField).FalseDisplayValue;
								else
									dataItem[column].Text = SelectedQuery.QueryDefinition.Columns.Find(c => c.ColumnAlias == ((GridBoundColumn)column).DataField).TrueDisplayValue;
							}
						}
					}
				}
			}
		}

		// Add the needed sqlBuilder to retrieve the results.
		protected void radGrid_NeedDataSource(object source, GridNeedDataSourceEventArgs e)
		{
			RadGrid grid = (RadGrid) source;

			// Detail tables get no data source, nor does a dialog with nothing to export: its grid
			// shows no rows.
			if (!e.IsFromDetailTable && !SelectedQuery.IsNew)
			{
				// StartPageIndex 2, settings PageSize 20 and RecordCount 60 give rowStart 40 and a
				// request for 60 rows, since grid.PageSize was set to RecordCount.
				int rowStart = grid.CurrentPageIndex*CurrentExportSettings.PageSize;
				// The total filtered row count becomes VirtualItemCount so the grid pages against
				// all rows, not only the fetched ones.
				grid.VirtualItemCount = QueryResultsService.GetQueryRowCount(SelectedQuery, CurrentExportSettings.FilterExpression);
		     
				grid.DataSource = QueryResultsService.GetQueryResults(
					SelectedQuery,
					rowStart,
					grid.PageSize,
					CurrentExportSettings.SortExpression, 
					CurrentExportSettings.FilterExpression);
			}
		}
	}
}
