/*
 * Renders a saved query in one of three ways: a paged Telerik grid, a category tree beside the
 * grid, or a forced flat grid. The choice depends on the row count measured against a configured
 * limit. LoadQuery calls BuildGrid, which clears per-query state, checks that the view exists and
 * may be seen, and builds the permission and static SQL filter fragments, the grid columns and the
 * default sort; LoadQuery then picks the layout. The grid pulls its rows through
 * radGrid_NeedDataSource. Row counts, category levels and exports all ask GetFilterExpression to
 * join the permission, static, chart, tree-path and search fragments into one WHERE text.
 * Per-query state lives in ViewState under keys suffixed by CurrentQuerySessionKey, while the
 * selected query id, page size and export options travel in hidden fields.
 */
#region Namespace Declarations
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.Services;
using System.Reflection;
using System.Drawing;
using Fenvolia.cSupport.Web.UI.Desktop.UserControls.QueryEngine.Actions;
using Fenvolia.cSupport.Entities;
using global::mivaTix.Framework.Web;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Web.ObjectDataSources;
using Fenvolia.Collections;
using Fenvolia.Web;
using Telerik.Web.UI;
using Fenvolia.cSupport.Web.Desktop.TabbedPages;
using Fenvolia.cSupport.Web.UI.DesktopPages.Dialogs;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Web.UI;
#endregion

namespace Fenvolia.cSupport.Web.UI.Desktop.UserControls.QueryEngine
{
	public partial class Viewer : System.Web.UI.UserControl
	{
		#region Member Declarations

		/// <summary>
		/// Base height offset for the splitter; GetFilterExpression adds 15 to it whenever a chart
		/// filter is active.
		/// </summary>
		private int heightOffset = 80;
		private string chartFilter = string.Empty;
		private string chartFilterColumn = string.Empty;
		/// <summary>
		/// DatePart.Null makes GetFilterExpression compare the chart filter as plain text; any
		/// other part switches it to DATEPART comparisons.
		/// </summary>
		private DatePart datePart = DatePart.Null;

		// Tracks whether a callback (e.g. on sort) needs a refresh for the category tree.
		// This should occur when the view changes while in another module (e.g. dashboard)
		private bool callBackNeedsRefresh = false;

		/// <summary>
		/// Cache of the ViewState flag; _isPreviewLoaded records that ViewState was already read in
		/// this request, so later gets skip the lookup.
		/// </summary>
		private bool _isPreview = false;
		private bool _isPreviewLoaded = false;

		/// <summary>
		/// Per-request cache for SelectedQuery; it is not held in ViewState, so each request
		/// rebuilds it from the hidden query id.
		/// </summary>
		private Query _selectedQuery;

		private const string RadGridId = "uxRadGrid_Query";
		/// <summary>
		/// Value of the warning node shown when a level has more categories than the node limit.
		/// Clicking that node shows the flattened grid instead of filtering by a category value.
		/// </summary>
		private const string FlattenedResultSetValue = "FlattenedResultSetValue";
		/// <summary>
		/// ViewState key that holds the generated session key string, not the query object.
		/// </summary>
		private const string _currentQueryViewStateKey = "Query";

		private Telerik.Web.UI.RadGrid _queryGrid;
		private string _radTreeNodeImageUrl;
		private string _selectedRadTreeNodeImageUrl;
		/// <summary>
		/// Set only by a category node click within the current request; NeedDataSource reads it to
		/// decide whether the flattened node should reveal hidden category columns.
		/// </summary>
		private bool _categoryNodeClicked = false;

		#endregion

		#region Public Properties

		/// <summary>
		/// Builds a key of the form Query plus a GUID. The GUID is kept in the SID hidden field so
		/// it survives postbacks, and the result is cached in ViewState. Every ViewState-backed
		/// property below appends this key to its own prefix.
		/// </summary>
		public string CurrentQuerySessionKey
		{
			get
			{
				object currentQuery = this.ViewState[_currentQueryViewStateKey];
				if (currentQuery == null)
				{
					Guid sidGuid = new Guid();
					// The first request creates the GUID and writes it to the hidden field; later
					// posts parse it back, so the key stays the same for the life of the page.
					if (string.IsNullOrEmpty(uxHiddenField_SID.Value))
					{
						sidGuid = Guid.NewGuid();
						uxHiddenField_SID.Value = sidGuid.ToString();
					}
					else
					{
						sidGuid = new Guid(uxHiddenField_SID.Value);
					}
					string queryValue = string.Format("Query{0}", sidGuid.ToString());
					this.ViewState[_currentQueryViewStateKey] = queryValue;
					currentQuery = queryValue;
				}
				return (string)currentQuery;
			}
		}

		/// <summary>
		/// Gets or sets whether this control should act like a preview (embedded in the QueryViewer),
		/// or not as a regular query view.
		/// </summary>
		public bool IsPreview
		{
			get
			{
				// ViewState is read once per request. If nothing was stored, the default false is
				// returned and the lookup is repeated on the next get.
				if (!_isPreviewLoaded && this.ViewState["QueryViewer_IsPreview"] != null && this.ViewState["QueryViewer_IsPreview"] is bool)
				{
					_isPreview = (bool)this.ViewState["QueryViewer_IsPreview"];
					_isPreviewLoaded = true;
				}

				return _isPreview;
			}
			set
			{
				// Writes both ViewState and the cache, so the value persists across postbacks and
				// can be read at once.
				this.ViewState["QueryViewer_IsPreview"] = value;
				this._isPreview = value;
				this._isPreviewLoaded = true;
			}
		}

		/// <summary>
		/// Indicates the query currently displayed in the viewer.
		/// </summary>
		public Query SelectedQuery
		{
			get
			{
				// Resolves lazily: first the hidden field's value, then the raw posted form value
				// for that field, which covers a read made before the field has taken its posted
				// value. A missing, non-numeric or non-positive id yields an empty new Query.
				if (_selectedQuery == null)
				{
					int tempQueryId = 0;
					if (!string.IsNullOrEmpty(uxHiddenField_SelectedQueryId.Value) && int.TryParse(uxHiddenField_SelectedQueryId.Value, out tempQueryId) && tempQueryId > 0)
					{
						_selectedQuery = Utilities.GetQueryFromCache(tempQueryId, new QueryLoadSpan(true));
					}
					else if (!string.IsNullOrEmpty(Request.Form[uxHiddenField_SelectedQueryId.UniqueID]) && int.TryParse(Request.Form[uxHiddenField_SelectedQueryId.UniqueID], out tempQueryId) && tempQueryId > 0)
					{
						_selectedQuery = Utilities.GetQueryFromCache(tempQueryId, new QueryLoadSpan(true));
					}
					else
					{
						_selectedQuery = new Query();
					}
				}

				return _selectedQuery;
			}
			set
			{
				_selectedQuery = value;

				// Only a saved query writes its id and modified date to the hidden fields.
				// Page_Load compares that date on later posts to notice an edited query and reload
				// it.
				if (value != null && !value.IsNew)
				{
					uxHiddenField_SelectedQueryId.Value = value.Identifier.ToString();
					uxHiddenField_SelectedQueryLastModifiedDate.Value = value.ModifiedDate.ToString();
				}
				else
				{
					uxHiddenField_SelectedQueryId.Value = string.Empty;
					uxHiddenField_SelectedQueryLastModifiedDate.Value = string.Empty;
				}
			}
		}

		/// <summary>
		/// Allows tweaking of the height modifier for the splitter. This can be used to make it exactly match
		/// a window in which it is placed, such as a row summary or row detail window.
		/// </summary>
		public int HeightOffset
		{
			get
			{
				return heightOffset;
			}
			set
			{
				heightOffset = value;
			}
		}

		/// <summary>
		/// Allows setting of the a filter intended to entirely define the results of a query to a single row or single value,
		/// such as when used from a chart.
		/// </summary>
		public string ChartFilter
		{
			get
			{
				return chartFilter;
			}
			set
			{
				chartFilter = value;
			}
		}

		/// <summary>
		/// Allows setting of a column name to which to apply the ChartFilter filter. This only makes any
		/// effect if ChartFilter is also set.
		/// </summary>
		public string ChartFilterColumn
		{
			get
			{
				return chartFilterColumn;
			}
			set
			{
				chartFilterColumn = value;
			}
		}

		/// <summary>
		/// Sets whether the ChartFilter filter shoud be a date-based relational filter, and restricts to a single month or year.
		/// </summary>
		public DatePart DatePart
		{
			get
			{
				return datePart;
			}
			set
			{
				datePart = value;
			}
		}

		/// <summary>
		/// Returns a filter expression that is applied to every view whenever rendered
		/// on the current page. This filter remains in effect until the page is refreshed.
		/// </summary>
		private string StaticFilter
		{
			get
			{
				if (this.ViewState[string.Format("StaticFilter{0}", this.CurrentQuerySessionKey)] == null)
				{
					this.ViewState[string.Format("StaticFilter{0}", this.CurrentQuerySessionKey)] = string.Empty;
				}
				return (string)this.ViewState[string.Format("StaticFilter{0}", this.CurrentQuerySessionKey)];
			}
			set
			{
				this.ViewState[string.Format("StaticFilter{0}", this.CurrentQuerySessionKey)] = value;
			}
		}

		private string ModulePermissionsFilter
		{
			get
			{
				if (this.ViewState[string.Format("ModulePermissionsFilter{0}", this.CurrentQuerySessionKey)] == null)
				{
					this.ViewState[string.Format("ModulePermissionsFilter{0}", this.CurrentQuerySessionKey)] = string.Empty;
				}
				return (string)this.ViewState[string.Format("ModulePermissionsFilter{0}", this.CurrentQuerySessionKey)];
			}
			set
			{
				this.ViewState[string.Format("ModulePermissionsFilter{0}", this.CurrentQuerySessionKey)] = value;
			}
		}

		public List<string> QuickSearches
		{
			get
			{
				if (this.ViewState[string.Format("QuickSearches{0}", this.CurrentQuerySessionKey)] == null)
				{
					this.ViewState[string.Format("QuickSearches{0}", this.CurrentQuerySessionKey)] = new List<string>();
				}
				return (List<string>)this.ViewState[string.Format("QuickSearches{0}", this.CurrentQuerySessionKey)];
			}
			set
			{
				this.ViewState[string.Format("QuickSearches{0}", this.CurrentQuerySessionKey)] = value;
			}
		}

		private string SortExpression
		{
			get
			{
				if (this.ViewState[string.Format("SortExpression{0}", this.CurrentQuerySessionKey)] == null)
				{
					this.ViewState[string.Format("SortExpression{0}", this.CurrentQuerySessionKey)] = string.Empty;
				}
				return (string)this.ViewState[string.Format("SortExpression{0}", this.CurrentQuerySessionKey)];
			}
			set
			{
				this.ViewState[string.Format("SortExpression{0}", this.CurrentQuerySessionKey)] = value;
			}
		}

		public List<string> AdvancedSearches
		{
			get
			{
				if (this.ViewState[string.Format("AdvancedSearches{0}", this.CurrentQuerySessionKey)] == null)
				{
					this.ViewState[string.Format("AdvancedSearches{0}", this.CurrentQuerySessionKey)] = new List<string>();
				}
				return (List<string>)this.ViewState[string.Format("AdvancedSearches{0}", this.CurrentQuerySessionKey)];
			}
			set
			{
				this.ViewState[string.Format("AdvancedSearches{0}", this.CurrentQuerySessionKey)] = value;
			}
		}

		public ImageButton ClearSearchControl
		{
			get
			{
				// A saved, non-categorized, non-preview view keeps its cancel button inside the
				// grid's command template, which is attached in radGrid_NeedDataSource. Other
				// cases use the standalone button. The cast needs that template to be attached
				// already.
				if (!IsPreview && SelectedQuery != null && !SelectedQuery.IsNew && !SelectedQuery.Categorized)
				{
					return (QueryGrid.MasterTableView.CommandItemTemplate as ViewActionItemTemplate).CancelSearchImageButton;
				}
				else
				{
					return uxImageButton_CancelSearch;
				}
			}
		}

		/// <summary>
		/// Gets a reference to the printable grid object.
		/// </summary>
		public Telerik.Web.UI.RadGrid QueryGrid
		{
			get
			{
				if (_queryGrid == null)
				{
					_queryGrid = uxRadGrid_Results;
				}
				return _queryGrid;
			}
		}

		/// <summary>
		/// Contains the database Id of the QueryPicker tree. It's intended to be passed-through from one point to another.
		/// </summary>
		public string QueryPickerTreeUniqueId
		{
			get
			{
				// Read straight from the posted form, so it is empty on the first request even
				// after the setter has run.
				return Request.Form[uxHiddenField_QueryPickerId.UniqueID];
			}
			set
			{
				uxHiddenField_QueryPickerId.Value = value;
			}
		}

		public string RadTreeNodeImageUrl
		{
			get
			{
				// Resolved once per request and cached, since AddCategoryNode asks for it for
				// every node.
				if (string.IsNullOrEmpty(_radTreeNodeImageUrl))
				{
					_radTreeNodeImageUrl = ResolveUrl(@"~/Desktop/Images/folder.gif");
				}

				return _radTreeNodeImageUrl;
			}
		}

		public string SelectedRadTreeNodeImageUrl
		{
			get
			{
				if (string.IsNullOrEmpty(_selectedRadTreeNodeImageUrl))
				{
					_selectedRadTreeNodeImageUrl = ResolveUrl(@"~/Desktop/Images/folder_open.gif");
				}

				return _selectedRadTreeNodeImageUrl;
			}
		}	

		public UpdatePanel CategorizedTreeViewUpdatePanel
		{
			get
			{
				return UpdatePanel1;
			}
		}

		public UpdatePanel FlatViewUpdatePanel
		{
			get
			{
				return UpdatePanel2;
			}
		}

		/// <summary>
		/// Aliases of category columns that NeedDataSource made visible for a flattened view;
		/// NodeClick and HandleSearch hide exactly these again before clearing or rebinding.
		/// </summary>
		private List<string> CategoryDataFieldsVisible
		{
			get
			{
				if (this.ViewState[string.Format("CategoryNodesInserted{0}", this.CurrentQuerySessionKey)] == null)
				{
					this.ViewState[string.Format("CategoryNodesInserted{0}", this.CurrentQuerySessionKey)] = new List<string>();
				}
				return (this.ViewState[string.Format("CategoryNodesInserted{0}", this.CurrentQuerySessionKey)] as List<string>);
			}
			set
			{
				this.ViewState[string.Format("CategoryNodesInserted{0}", this.CurrentQuerySessionKey)] = value;
			}
		}

		public bool CategoryNodeClicked
		{
			get
			{
				return _categoryNodeClicked;
			}
			set
			{
				_categoryNodeClicked = value;
			}
		}

		/// <summary>
		/// Indicates whether the view engine should override its normal category behavior and force the flat view to render
		/// regardless of the amount of records.
		/// </summary>
		private bool ForceFlatView
		{
			// True when the row count exceeded the categorized limit. The grid then shows all rows
			// flat, and NeedDataSource reveals every hidden category column.
			get
			{
				if (this.ViewState[string.Format("ForceFlatView{0}", this.CurrentQuerySessionKey)] == null)
				{
					this.ViewState[string.Format("ForceFlatView{0}", this.CurrentQuerySessionKey)] = false;
				}
				return (bool)this.ViewState[string.Format("ForceFlatView{0}", this.CurrentQuerySessionKey)];
			}
			set
			{
				this.ViewState[string.Format("ForceFlatView{0}", this.CurrentQuerySessionKey)] = value;
			}
		}

		public int PageSize
		{
			get
			{
				// int.Parse throws on an empty field, so BuildGrid must set the size before any
				// read.
				return int.Parse(uxHiddenField_PageSize.Value);
			}
			set
			{
				uxHiddenField_PageSize.Value = value.ToString();
			}
		}

		#endregion

		#region Event Handlers

		/// <summary>
		/// Links the viewer's stylesheet object.
		/// </summary>
		protected override void OnInit(EventArgs e)
		{
			// The control injects its stylesheet into the page head, so a page without a
			// server-side head is rejected at once.
			if (this.Page.Header == null)
			{
				throw new Exception("The head tag of the page must have runat=\"server\"");
			}

			LiteralControl stylecontrol = new LiteralControl(string.Format(@"{1}<link href=""{0}""  rel=""stylesheet"" type=""text/css""/>", ResolveUrl("Viewer.ascx.css"), Environment.NewLine));
			this.Page.Header.Controls.Add(stylecontrol);

			// Adds an inline rule that sizes the flat view's update panel to full height and
			// width; the doubled braces are format escapes for literal braces.
			LiteralControl contentControl = new LiteralControl(string.Format(@"{0}<style  type=""text/css"">{0}#{1}{0}{{{0}height: 100%; width: 100%;{0}}}{0}</style>", Environment.NewLine, UpdatePanel2.ClientID));
			this.Page.Header.Controls.Add(contentControl);

			base.OnInit(e);
		}

		protected void Page_Load(object sender, EventArgs e)
		{
			ScriptManager.GetCurrent(this.Page).Scripts.Add(new ScriptReference(this.ResolveUrl("Viewer.ascx.js")));

			// The first request loads the query. Postbacks reload only when the selected query
			// changed since it was last loaded.
			if (!IsPostBack)
			{
				LoadQuery();

				uxHiddenField_IsPreview.Visible = IsPreview;
			}
			else
			{
				// If we're on a callback, and our selected query ID or LMD are different from what we last loaded,
				// we have to reload when the callback is complete. 

				if (SelectedQuery == null || (!SelectedQuery.IsNew && SelectedQuery.ModifiedDate.ToString() != uxHiddenField_SelectedQueryLastModifiedDate.Value))
				{
					// A tree callback cannot re-render the update panels, so the reload is
					// deferred by setting callBackNeedsRefresh, which
					// uxRadTreeView_Categories_NodeExpand checks.
					if (this.Page.IsCallback)
					{
						callBackNeedsRefresh = true;
					}
					else
					{
						// On a normal or async postback the view is rebuilt and both update panels
						// are refreshed. The stored modified date is then updated so the same
						// change is not reloaded again.
						this.LoadQuery();
						this.CategorizedTreeViewUpdatePanel.Update();
						this.FlatViewUpdatePanel.Update();
						if (this.Page is TabbedDock)
						{
							(this.Page as TabbedDock).SetEnableSearchWithinResultsValue(false);
							(this.Page as TabbedDock).ViewerUpdatePanel.Update();
						}
						uxHiddenField_SelectedQueryLastModifiedDate.Value = SelectedQuery.ModifiedDate.ToString();
					}
				}

				uxRadSplitter.VisibleDuringInit = true;
			}

			// When a survey client URL is configured, it is exposed to client script as the
			// strSurveyURL variable.
			if (SysConfig.Global.SurveyClientURL.Trim().Length > 0)
			{
				ScriptManager.RegisterClientScriptBlock(this.Page, this.Page.GetType(), "SurveyLinkURLDeclaration", "var strSurveyURL = '" + SysConfig.Global.SurveyClientURL.Trim() + "';", true);
			}
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Rebuilds the view in a fixed order. BuildGrid runs first; it resets state and may swap
		/// SelectedQuery for an empty query on failure. The layout choice therefore sees only a
		/// query that passed the checks. A preview is shown even unsaved when it has preview SQL.
		/// </summary>
		public void LoadQuery()
		{
			BuildGrid();

			if (SelectedQuery != null)
			{
				if (!SelectedQuery.IsNew || (IsPreview && !string.IsNullOrEmpty(SelectedQuery.PreviewSqlStatement)))
				{
					uxRadSplitter.Visible = true;
					if (SelectedQuery.Categorized)
					{
						// The count uses the permission and static filters BuildGrid just stored
						// but no tree node, so it counts every row the rep may see.
						int recordCount = QueryResultsService.GetQueryRowCount(SelectedQuery, this.GetFilterExpression(null));
                        // Zero rows: the grid is shown next to an open but empty category pane, so
                        // the empty result is visible.
                        if (recordCount == 0)
                        {
                            ForceFlatView = false;
                            uxRadGrid_Results.Visible = true;
                            uxRadPane_Grid.Width = Unit.Empty;
                            uxRadSplitBar.Visible = uxPlaceHolder_CategoriesPaneContent.Visible = true;
                            uxRadPane_Categories.Collapsed = false;
                        }
						else if (recordCount <= SysConfig.Global.CategorizedViewEngineLimit)
						{
                            uxHiddenField_TotalRecordCount.Value = recordCount.ToString();

                            uxRadGrid_Results.Visible = false;
                            uxRadPane_Grid.Width = Unit.Empty;
                            RenderCategoryTree(false);
                            uxRadSplitBar.Visible = uxPlaceHolder_CategoriesPaneContent.Visible = true;
                            uxRadPane_Categories.Collapsed = false;
                            ForceFlatView = false;

                            if (IsPreview)
                            {
                                uxPlaceHolder_CategoryCommands.Visible = false;
                            }
						}
						else
						{
                            // Too many rows to categorize: the grid takes the full width, the
                            // category pane collapses, and ForceFlatView makes NeedDataSource
                            // reveal the category columns.
                            ForceFlatView = true;
                            uxRadGrid_Results.Visible = true;
                            uxRadPane_Grid.Width = Unit.Percentage(100);
                            uxRadSplitBar.Visible = uxPlaceHolder_CategoriesPaneContent.Visible = false;
                            uxRadPane_Categories.Collapsed = true;
						}
					}
					else
					{
                        uxRadGrid_Results.Visible = true;
                        uxRadPane_Grid.Width = Unit.Percentage(100);
                        uxRadSplitBar.Visible = uxPlaceHolder_CategoriesPaneContent.Visible = false;
                        uxRadPane_Categories.Collapsed = true;
                        uxPlaceHolder_CategoriesPaneContent.Visible = false;
					}

					if (IsPostBack)
					{
						//only do this on a post back because the first load will take care of this binding.
						//We MUST set to null first to clear any view state when a new query is specified on a refresh
						uxRadGrid_Results.DataSource = null;

                        // Rebind raises radGrid_NeedDataSource, which fetches the first page of
                        // the newly loaded query.
                        uxRadGrid_Results.Rebind();
					}
				}
				else
				{
					//query is for a new query OR the query preview is showing and their SQL is empty
                    uxRadSplitter.Visible = false;
				}
			}
			else
			{
				//query object was null
                uxRadSplitter.Visible = false;
			}
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Resets all per-query state, validates the selected query, and prepares the grid
		/// definition: permission filter, columns, static filters and default sort. Every failure
		/// path shows a message, swaps in an empty query and calls ResetPage before returning.
		/// LoadQuery then sees a new query and hides the splitter.
		/// </summary>
		private void BuildGrid()
		{
			// These clears run before any check, so a rejected query leaves behind no filters,
			// searches or sort from the previous view.
			AdvancedSearches.Clear();
			StaticFilter = string.Empty;
			QuickSearches.Clear();
			uxRadTreeView_Categories.Nodes.Clear();

			uxDiv_AccessDenied.Visible = false;
            uxRadGrid_Results.CurrentPageIndex = 0;
			SortExpression = string.Empty;
			ModulePermissionsFilter = string.Empty;
            // Rows do nothing on click until a module-specific handler is attached further down.
            uxRadGrid_Results.ClientSettings.ClientEvents.OnRowClick = "handleOpenNone";

            uxRadGrid_Results.MasterTableView.DataKeyNames = null;
            uxRadGrid_Results.MasterTableView.ClientDataKeyNames = null;
            uxRadGrid_Results.MasterTableView.CommandItemTemplate = null;
            uxRadGrid_Results.MasterTableView.SortExpressions.Clear();
			CategoryDataFieldsVisible.Clear();
			this.CategoryNodeClicked = false;
			this.ForceFlatView = false;
            // Starts from the rep's preferred page size; wide views may lower it to 100 below.
            PageSize = CurrentRepProxyService.SupportRepresentative.ViewPageSize;

			// Early exit checks.

			if (SelectedQuery == null)
			{
				uxDiv_AccessDenied.InnerText = "The requested view no longer exists.";
				uxDiv_AccessDenied.Visible = true;
				SelectedQuery = new Query();
				ResetPage();
				return;
			}

            // On the dashboard page with no query chosen, the dashboard's default view for this
            // rep is loaded, and the favorite buttons are set to match it.
            if (this.Page is TabbedDock && SelectedQuery.IsNew)
            {
                TabbedDock tempquerydock = this.Page as TabbedDock;

                // Use the current dashboard's default view when no view is selected yet.
                NewDashboard currentDashboard = new NewDashboard(tempquerydock.DashboardId);
                if (currentDashboard != null && !currentDashboard.IsNew)
                {
                    Query query = Fenvolia.cSupport.Services.QueryService.GetDefaultQueryForRepDashboard(currentDashboard, CurrentRepProxyService.SupportRepresentative, new QueryLoadSpan(true));
                    if (query != null && !query.IsNew)
                    {
                        tempquerydock.HideMakeDefault();
                        SelectedQuery = query; // the setter will update the query's ID in the hidden field
                    }
                }

                // The favorite buttons change only when a saved query was found; otherwise they
                // keep their state.
                if (!SelectedQuery.IsNew && CurrentRepProxyService.SupportRepresentative.FavoriteQueries.Contains(SelectedQuery))
                {
                    tempquerydock.SetAddFavoriteVisibility(false);
                    tempquerydock.SetRemoveFavoriteVisibility(true);
                }
                else if (!SelectedQuery.IsNew)
                {
                    tempquerydock.SetAddFavoriteVisibility(true);
                    tempquerydock.SetRemoveFavoriteVisibility(false);
                }

                tempquerydock.LoadSelectedQuery();

            }
            else if (this.Page is TabbedDock)
            {
                // A query is already chosen: Make Default is hidden if the query is already the
                // dashboard default, and the favorite buttons reflect whether it is a favorite.
                TabbedDock tempquerydock = this.Page as TabbedDock;

                NewDashboard currentDashboard = new NewDashboard(tempquerydock.DashboardId);
                if (currentDashboard != null && !currentDashboard.IsNew)
                {
                    Query query = Fenvolia.cSupport.Services.QueryService.GetDefaultQueryForRepDashboard(currentDashboard, CurrentRepProxyService.SupportRepresentative, new QueryLoadSpan(true));
                    if (query != null && query.Identifier == this.SelectedQuery.Identifier)
                    {
                        tempquerydock.HideMakeDefault();
                    }
                }

                if (CurrentRepProxyService.SupportRepresentative.FavoriteQueries.Contains(SelectedQuery))
                {
                    tempquerydock.SetAddFavoriteVisibility(false);
                    tempquerydock.SetRemoveFavoriteVisibility(true);
                }
                else
                {
                    tempquerydock.SetAddFavoriteVisibility(true);
                    tempquerydock.SetRemoveFavoriteVisibility(false);
                }
            }

			// Checks run in order: the underlying view exists, the rep has permission, the query
			// is among those listed for the rep, and the query is enabled. The first failure stops
			// the build.
			if (!SelectedQuery.IsNew)
			{
				//query is not a new query
				if (!QueryResultsService.ValidateQueryExists(SelectedQuery.ViewName))
				{
					uxDiv_AccessDenied.InnerText = "The requested view no longer exists.";
					uxDiv_AccessDenied.Visible = true;
					SelectedQuery = new Query();
					ResetPage();
					return;
				}

				if (!QueryService.HasPermission(SelectedQuery, CurrentRepProxyService.SupportRepresentative))
				{
					uxDiv_AccessDenied.InnerText = "You do not have permission to view this view.";
					uxDiv_AccessDenied.Visible = true;
					SelectedQuery = new Query();
					ResetPage();
					return;
				}

				if (!Fenvolia.cSupport.Services.QueryCollectionService.Get(new QueryLoadSpan(false), CurrentRepProxyService.SupportRepresentative).Contains(SelectedQuery))
				{
					uxDiv_AccessDenied.Visible = true;
					uxDiv_AccessDenied.InnerHtml = "You are not authorized to view this view.";
					SelectedQuery = new Query();
					ResetPage();
					return;

				}

				if (!SelectedQuery.Enabled)
				{
					uxDiv_AccessDenied.InnerText = "The requested view is not enabled.";
					uxDiv_AccessDenied.Visible = true;
					SelectedQuery = new Query();
					ResetPage();
					return;
				}
			}
			else if (!IsPreview ||(IsPreview && string.IsNullOrEmpty(SelectedQuery.PreviewSqlStatement)))
			{
				//query is new AND not in preview mode or is in preview mode and the sql statement is null. Nothing can be shown yet.
				ResetPage();
				return;
			}

			//make sure we clear any existing columns... and any possible auto generated grouping and sorting expressions
			uxRadGrid_Results.Columns.Clear();

			// Module queries get selectable rows, a checkbox column and ID as the data key; the
			// module also picks the row-click handler and the permission filter.
			if (SelectedQuery.Module != QueryEngineModule.None)
			{
				uxRadGrid_Results.ClientSettings.Selecting.AllowRowSelect = true;
                uxRadGrid_Results.AllowMultiRowSelection = true;
                
				Telerik.Web.UI.GridClientSelectColumn chkBoxColumn = new Telerik.Web.UI.GridClientSelectColumn();
				uxRadGrid_Results.Columns.Add(chkBoxColumn);
                // The checkbox header is 20 pixels wide for IE versions other than 8, and 35
                // pixels otherwise.
                chkBoxColumn.HeaderStyle.Width = Unit.Pixel((Page.Request.Browser.Browser == "IE" && !Page.Request.Browser.Version.StartsWith("8")) ? 20 : 35);

                if (!IsPreview)
                {
                    // Attach the proper open method based on query module type.  The Javascript function itself checks if
                    // this query has any custom view columns defined.

					string formName = string.Empty;

					// The click handler name is handleOpen followed by a form name. The listed
					// modules map to fixed names; any other module uses its name with spaces
					// removed, so a module named A B gives handleOpenAB.
					switch ((int)SelectedQuery.Module)
					{
						case QueryEngineModule.SurveyResponses:
							formName = "SurveyRequests";
							break;
						case QueryEngineModule.None:
							formName = "None";
							break;
                        case QueryEngineModule.AssetScanComparison:
                            formName = "AssetScanComparison";
                            break;
                        case QueryEngineModule.DynamicAssetScan:
                            formName = "DynamicAssetScan";
                            break;
						case QueryEngineModule.InventoryAssetScan:
							formName = "InventoryScan";
							break;
						default:
							formName = SelectedQuery.Module.ToString().Replace(" ", "");
							break;
					}

                    uxRadGrid_Results.ClientSettings.ClientEvents.OnRowClick = string.Format("handleOpen{0}", formName);
                }

                // Rows are keyed by ID on both server and client; GetSortExpression falls back to
                // this first key when no sort is set.
                uxRadGrid_Results.MasterTableView.ClientDataKeyNames = new string[] { "ID" };

                // master column for pop up by default
                uxRadGrid_Results.MasterTableView.DataKeyNames = new string[] { "ID" };

				// Custom queries skip the module permission filter, so ModulePermissionsFilter
				// stays empty for them.
				if (!SelectedQuery.IsCustom)
				{
					StringBuilder filterExpression = new StringBuilder();
					StringBuilder permissionFilter = new StringBuilder();
	
					switch ((int)SelectedQuery.Module)
					{
						// Incidents: with permissions on and without the view-all role, the rep
						// sees rows that match any granted role, joined by OR. Example: rep 42
						// with the assigned and group roles, in groups 3 and 7, gives (assignee
						// column = 42 OR group column IN (3,7)). No granted role leaves the filter
						// empty.
						case QueryEngineModule.Incidents:
							//hide active incidents that are not assigned to me by sql, so that filtering still works etc
							if (SysConfig.Global.PermissionsEnabled && !CurrentRepProxyService.IsInRole(PermissionRoleTypes.Incident_View_All))
							{
								if (CurrentRepProxyService.IsInRole(PermissionRoleTypes.Incident_View_My_Assigned))
								{
									permissionFilter.AppendFormat("{0}{1} = {2}", permissionFilter.Length > 0 ? " OR " : string.Empty, SelectedQuery.PermissionsAssigneeColumnName, CurrentRepProxyService.SupportRepresentative.Identifier);
								}
								if (CurrentRepProxyService.IsInRole(PermissionRoleTypes.Incident_View_My_Authored))
								{
									permissionFilter.AppendFormat("{0}{1} = {2}", permissionFilter.Length > 0 ? " OR " : string.Empty, SelectedQuery.PermissionsAuthorColumnName, CurrentRepProxyService.SupportRepresentative.Identifier);
								}
								if (CurrentRepProxyService.IsInRole(PermissionRoleTypes.Incident_View_My_Groups))
								{
									string groups = string.Empty;
									foreach (Group group in CurrentRepProxyService.SupportRepresentative.Groups)
									{
										groups += string.Format("{0},", group.Identifier);
									}
									if (groups.Length > 0)
									{
										groups = groups.TrimEnd(',');
									}
									// A rep in no group gets IN (NULL), which no row matches (an empty list is not SQL).
									permissionFilter.AppendFormat("{0}{1} IN ({2})", permissionFilter.Length > 0 ? " OR " : string.Empty, SelectedQuery.PermissionsGroupColumnName, groups.Length > 0 ? groups : "NULL");
								}
								if (CurrentRepProxyService.IsInRole(PermissionRoleTypes.Incident_View_My_Location) && !CurrentRepProxyService.SupportRepresentative.Location.IsNew)
								{
									permissionFilter.AppendFormat("{0}{1} = {2}", permissionFilter.Length > 0 ? " OR " : string.Empty, SelectedQuery.PermissionsLocationColumnName, CurrentRepProxyService.SupportRepresentative.Location.Identifier);
								}
								if (permissionFilter.Length > 0)
								{
									filterExpression.AppendFormat("({0})", permissionFilter);
								}
							}
							break;
						// Changes use the same role pattern as incidents, with the change roles.
						case QueryEngineModule.Changes:
							//hide changes that the rep may not see by sql, so that filtering still works etc
							if (SysConfig.Global.PermissionsEnabled && !CurrentRepProxyService.IsInRole(PermissionRoleTypes.Change_View_All))
							{
								if (CurrentRepProxyService.IsInRole(PermissionRoleTypes.Change_View_My_Assigned))
								{
									permissionFilter.AppendFormat("{0}{1} = {2}", permissionFilter.Length > 0 ? " OR " : string.Empty, SelectedQuery.PermissionsAssigneeColumnName, CurrentRepProxyService.SupportRepresentative.Identifier);
								}
								if (CurrentRepProxyService.IsInRole(PermissionRoleTypes.Change_View_My_Authored))
								{
									permissionFilter.AppendFormat("{0}{1} = {2}", permissionFilter.Length > 0 ? " OR " : string.Empty, SelectedQuery.PermissionsAuthorColumnName, CurrentRepProxyService.SupportRepresentative.Identifier);
								}
								if (CurrentRepProxyService.IsInRole(PermissionRoleTypes.Change_View_My_Groups))
								{
									string groups = string.Empty;
									foreach (Group group in CurrentRepProxyService.SupportRepresentative.Groups)
									{
										groups += string.Format("{0},", group.Identifier);
									}
									if (groups.Length > 0)
									{
										groups = groups.TrimEnd(',');
									}
									permissionFilter.AppendFormat("{0}{1} IN ({2})", permissionFilter.Length > 0 ? " OR " : string.Empty, SelectedQuery.PermissionsGroupColumnName, groups.Length > 0 ? groups : "NULL");
								}
								if (CurrentRepProxyService.IsInRole(PermissionRoleTypes.Change_View_My_Location) && !CurrentRepProxyService.SupportRepresentative.Location.IsNew)
								{
									permissionFilter.AppendFormat("{0}{1} = {2}", permissionFilter.Length > 0 ? " OR " : string.Empty, SelectedQuery.PermissionsLocationColumnName, CurrentRepProxyService.SupportRepresentative.Location.Identifier);
								}
								if (permissionFilter.Length > 0)
								{
									filterExpression.AppendFormat("({0})", permissionFilter);
								}
							}
							break;
						// Problems use the same role pattern as incidents, with the problem roles.
						case QueryEngineModule.Problems:
							//hide problems that the rep may not see by sql, so that filtering still works etc
							if (SysConfig.Global.PermissionsEnabled && !CurrentRepProxyService.IsInRole(PermissionRoleTypes.Problem_View_All))
							{
								if (CurrentRepProxyService.IsInRole(PermissionRoleTypes.Problem_View_My_Assigned))
								{
									permissionFilter.AppendFormat("{0}{1} = {2}", permissionFilter.Length > 0 ? " OR " : string.Empty, SelectedQuery.PermissionsAssigneeColumnName, CurrentRepProxyService.SupportRepresentative.Identifier);
								}
								if (CurrentRepProxyService.IsInRole(PermissionRoleTypes.Problem_View_My_Authored))
								{
									permissionFilter.AppendFormat("{0}{1} = {2}", permissionFilter.Length > 0 ? " OR " : string.Empty, SelectedQuery.PermissionsAuthorColumnName, CurrentRepProxyService.SupportRepresentative.Identifier);
								}
								if (CurrentRepProxyService.IsInRole(PermissionRoleTypes.Problem_View_My_Groups))
								{
									string groups = string.Empty;
									foreach (Group group in CurrentRepProxyService.SupportRepresentative.Groups)
									{
										groups += string.Format("{0},", group.Identifier);
									}
									if (groups.Length > 0)
									{
										groups = groups.TrimEnd(',');
									}
									permissionFilter.AppendFormat("{0}{1} IN ({2})", permissionFilter.Length > 0 ? " OR " : string.Empty, SelectedQuery.PermissionsGroupColumnName, groups.Length > 0 ? groups : "NULL");
								}
								if (CurrentRepProxyService.IsInRole(PermissionRoleTypes.Problem_View_My_Location) && !CurrentRepProxyService.SupportRepresentative.Location.IsNew)
								{
									permissionFilter.AppendFormat("{0}{1} = {2}", permissionFilter.Length > 0 ? " OR " : string.Empty, SelectedQuery.PermissionsLocationColumnName, CurrentRepProxyService.SupportRepresentative.Location.Identifier);
								}
								if (permissionFilter.Length > 0)
								{
									filterExpression.AppendFormat("({0})", permissionFilter);
								}
							}
							break;
						// Knowledge base rows are limited by group whatever the permission
						// setting: rows for one of the rep's groups, or rows with no access group.
						// Groups 3 and 7 give (T.RepAccessGroupId IN (3,7) OR T.RepAccessGroupId
						// IS NULL), where T is the query's access table.
						case QueryEngineModule.Knowledgebase:
							string groupIdentifiers = string.Empty;
							foreach (Group group in CurrentRepProxyService.SupportRepresentative.Groups)
							{
								groupIdentifiers += string.Format("{0},", group.Identifier);
							}
							if (groupIdentifiers.Length > 0)
							{
								groupIdentifiers = groupIdentifiers.TrimEnd(',');
							}
							filterExpression.AppendFormat(groupIdentifiers.Length > 0 ? "({0}.RepAccessGroupId IN ({1}) OR {0}.RepAccessGroupId IS NULL)" : "({0}.RepAccessGroupId IS NULL)", SelectedQuery.RepGroupAccessTable, groupIdentifiers);
							break;
                        // Assets: when permissions are on and the rep lacks any role or feature in
                        // the full set, only assets linked to something the rep may see are kept.
                        // Each granted area adds one IS NOT NULL test, and the tests are joined by
                        // OR.
                        case QueryEngineModule.Asset:
                            if (SysConfig.Global.PermissionsEnabled)
                            {
                                if (!CurrentRepProxyService.IsInRole(PermissionRoleTypes.Asset_Edit) 
                                    || !CurrentRepProxyService.IsInRole(PermissionRoleTypes.Incident_View_All) || !SysConfig.Global.UseChangeManagement 
                                    || !CurrentRepProxyService.IsInRole(PermissionRoleTypes.Change_View_All) || !SysConfig.Global.UseProblemManagement 
                                    || !CurrentRepProxyService.IsInRole(PermissionRoleTypes.Problem_View_All) || !SysConfig.Asset.Enabled 
                                    || !SysConfig.Global.UsePurchasing || !CurrentRepProxyService.IsInRole(PermissionRoleTypes.Purchasing_View_Orders)  
                                    || !CurrentRepProxyService.IsInRole(PermissionRoleTypes.Purchasing_View_Requests))
                                {
                                    if (CurrentRepProxyService.IsInRole(PermissionRoleTypes.Incident_View_All))
                                    {
                                        permissionFilter.AppendFormat("{0}IncidentIdentifier IS NOT NULL", permissionFilter.Length > 0 ? " OR " : string.Empty);
                                    }
                                    if (SysConfig.Global.UseChangeManagement && CurrentRepProxyService.IsInRole(PermissionRoleTypes.Change_View_All))
                                    {
                                        permissionFilter.AppendFormat("{0}ChangeIdentifier IS NOT NULL", permissionFilter.Length > 0 ? " OR " : string.Empty);
                                    }
                                    if (SysConfig.Global.UseProblemManagement && CurrentRepProxyService.IsInRole(PermissionRoleTypes.Problem_View_All))
                                    {
                                        permissionFilter.AppendFormat("{0}ProblemIdentifier IS NOT NULL", permissionFilter.Length > 0 ? " OR " : string.Empty);
                                    }
                                    if (SysConfig.Asset.Enabled && SysConfig.Global.UsePurchasing
                                        && CurrentRepProxyService.IsInRole(PermissionRoleTypes.Purchasing_View_Orders) && CurrentRepProxyService.IsInRole(PermissionRoleTypes.Purchasing_View_Requests))
                                    {
                                        permissionFilter.AppendFormat("{0}PurchaseIdentifier IS NOT NULL", permissionFilter.Length > 0 ? " OR " : string.Empty);
                                    }
                                    if (CurrentRepProxyService.IsInRole(PermissionRoleTypes.Asset_Edit))
                                    {
                                        permissionFilter.AppendFormat("{0}CustomerIdentifier IS NOT NULL", permissionFilter.Length > 0 ? " OR " : string.Empty);
                                    }
                                    if (permissionFilter.Length > 0)
                                    {
                                        filterExpression.AppendFormat("({0})", permissionFilter);
                                    }
                                }
                            }
                            break;
                        // Purchases: a rep holding only the orders role sees IsRequest = 0 rows,
                        // and one holding only the requests role sees IsRequest = 1 rows.
                        case QueryEngineModule.Purchases:
                            if (SysConfig.Global.PermissionsEnabled)
                            {
                                if (!CurrentRepProxyService.IsInRole(PermissionRoleTypes.Purchasing_View_Orders)
                                    || !CurrentRepProxyService.IsInRole(PermissionRoleTypes.Purchasing_View_Requests))
                                {
                                    if (CurrentRepProxyService.IsInRole(PermissionRoleTypes.Purchasing_View_Orders))
                                    {
                                        filterExpression.Append("IsRequest = 0");
                                    }
                                    if (CurrentRepProxyService.IsInRole(PermissionRoleTypes.Purchasing_View_Requests))
                                    {
                                        filterExpression.Append("IsRequest = 1");
                                    }
                                }
                            }
                            break;
						case QueryEngineModule.Customers:
							//nothing to do here.. no restrictions
							break;
					}

					// Stored in ViewState, so GetFilterExpression can prefix it on every later
					// request without rebuilding it.
					ModulePermissionsFilter = filterExpression.ToString();
				}
			}


			#region Build View Columns

			// Sorts the query's own column list in place, keyed on DisplayOrder and
			// CategorizationLevel, so grid columns are added in that order.
			List<QueryColumn> columns = SelectedQuery.QueryDefinition.Columns;
			columns.Sort(new GenericComparer<QueryColumn>(0, "DisplayOrder", "CategorizationLevel"));

			string categoryColumn = null;
            int visibleColumnCount = 0;
            string columnWidth = "100";

			// Every query column gets a bound column, hidden ones included, so category columns
			// exist for NeedDataSource to reveal later.
			foreach (QueryColumn column in columns)
			{
				GridBoundColumn col = new GridBoundColumn();
				uxRadGrid_Results.Columns.Add(col);

                if (string.IsNullOrEmpty(column.DisplayValue))
                {
					col.DataField = column.ColumnAlias;
                }
                else
                {
					// When a display value is set, the column name inside the alias is replaced by
					// it. Example: alias t1Status, name Status and display value StatusName give
					// the data field t1StatusName.
					col.DataField = column.ColumnAlias.Replace(column.ColumnName, column.DisplayValue);
                }

				// Custom queries remember the first column's alias to use as their data key.
				if (SelectedQuery.IsCustom && string.IsNullOrEmpty(categoryColumn))
				{
					categoryColumn = column.ColumnAlias;
				}

				col.HeaderText = column.Caption;

                // A DisplayOrder of 0 hides the column. NeedDataSource reveals hidden columns that
                // have a categorization level when a flattened view is shown.
                bool isVisible = column.DisplayOrder >0;
                col.Visible = isVisible;
                visibleColumnCount = isVisible ? ++visibleColumnCount : visibleColumnCount;

                // After the loop this holds the last column's width. It is saved for client script
                // because that column's header is widened to 100 percent below.
                columnWidth = column.Width;
                col.HeaderStyle.Width = Unit.Parse(column.Width);
				col.EmptyDataText = column.NullText;
				col.ItemStyle.CssClass = "pointer";

				#region Column Formatting

				// -- Format special data types
				if (column.DateFormat != QueryColumn.DateColumnFormat.None)
				{
					// d is the short date, g the short date and time, T the long time, Y the month
					// and year, and yyyy the four-digit year.
					switch (column.DateFormat)
					{
						case QueryColumn.DateColumnFormat.Date:
							{ col.DataFormatString = "{0:d}"; } break;
						case QueryColumn.DateColumnFormat.DateTime:
							{ col.DataFormatString = "{0:g}"; } break;
						case QueryColumn.DateColumnFormat.Time:
							{ col.DataFormatString = "{0:T}"; } break;
						case QueryColumn.DateColumnFormat.MonthYear:
							{ col.DataFormatString = "{0:Y}"; } break;
						case QueryColumn.DateColumnFormat.Year:
							{ col.DataFormatString = "{0:yyyy}"; } break;
					}
				}
				#endregion

				#region Sorting Expressions

				if (!string.IsNullOrEmpty(column.SortExpression))
				{
					// The table alias is prefixed to the stored sort expression, the same form
					// colRef uses in the static filters.
					col.SortExpression = string.Format("{0}{1}", column.TableName, column.SortExpression);
				}
				#endregion

				if (column.FilterType == QueryFilter.FilterTypes.Boolean)
				{
					// Marks boolean columns, so ItemDataBound maps their raw values to display
					// text instead of stripping HTML from them.
					col.DataType = typeof(bool);
				}

				#region Static Filters
				// Support modules are handled differently 
				if (column.Filters.Count > 0 && column.FilterType == QueryFilter.FilterTypes.SupportRepGroup)
				{
					// The join whose child alias matches this column's table supplies the parent
					// alias and key used by the group conditions.
					QueryJoin join = SelectedQuery.QueryDefinition.Joins.Find(j => j.ChildAlias == column.TableName);
					// colRef is the alias alone, or the table alias plus the sort expression, with
					// t0 used when the table is empty.
					string colRef = string.IsNullOrEmpty(column.SortExpression) ? column.ColumnAlias : string.Format("{0}{1}", string.IsNullOrEmpty(column.TableName) ? "t0" : column.TableName, column.SortExpression);
					foreach (QueryFilter filter in column.Filters)
					{
						if (!string.IsNullOrEmpty(StaticFilter))
						{
							// Each filter's combination decides how it joins what came before, and
							// the first text in StaticFilter needs none. Example: Is Open followed
							// by OR IsNull gives t1Status = N'Open' OR t1Status IS NULL.
							StaticFilter += (filter.FilterCombination == QueryFilter.FilterCombinationTypes.And ? " AND " : " OR ");
						}
						switch (filter.FilterCondition)
						{
							case QueryFilter.FilterConditions.MyGroups:
                                StringBuilder groups = new StringBuilder();
                                foreach (Group group in CurrentRepProxyService.SupportRepresentative.Groups)
                                {
                                    groups.AppendFormat("{0},", group.Identifier);
                                }
                                StaticFilter += string.Format("{0}{1} IN ( {2} )", join.ParentAlias, join.ParentRelationalIdentifier, groups.ToString().TrimEnd(','));
								break;
							case QueryFilter.FilterConditions.MyPrimaryGroups:
								StaticFilter += string.Format("{0}{1} IN ( {2} )", join.ParentAlias, join.ParentRelationalIdentifier, CurrentRepProxyService.SupportRepresentative.DefaultGroup.Identifier);
								break;
							case QueryFilter.FilterConditions.Contains:
								// Single quotes in the value are doubled inside the N literal, so
								// O'Brien becomes N'%O''Brien%'.
								StaticFilter += string.Format("{0} LIKE N'%{1}%'", colRef, filter.Value1.ToString().Replace("'", "''"));
								break;
							case QueryFilter.FilterConditions.DoesNotContain:
								StaticFilter += string.Format("{0} NOT LIKE N'%{1}%'", colRef, filter.Value1.ToString().Replace("'", "''"));
								break;
							case QueryFilter.FilterConditions.Is:
								StaticFilter += string.Format("{0} = N'{1}'", colRef, filter.Value1.ToString().Replace("'", "''"));
								break;
							case QueryFilter.FilterConditions.IsNot:
								StaticFilter += string.Format("{0} <> N'{1}'", colRef, filter.Value1.ToString().Replace("'", "''"));
								break;
							case QueryFilter.FilterConditions.StartsWith:
								StaticFilter += string.Format("{0} LIKE N'{1}%'", colRef, filter.Value1.ToString().Replace("'", "''"));
								break;
							case QueryFilter.FilterConditions.EndsWith:
								StaticFilter += string.Format("{0} LIKE N'%{1}'", colRef, filter.Value1.ToString().Replace("'", "''"));
								break;
							case QueryFilter.FilterConditions.IsNull:
								StaticFilter += string.Format("{0} IS NULL", colRef);
								break;
							case QueryFilter.FilterConditions.IsNotNull:
								StaticFilter += string.Format("{0} IS NOT NULL", colRef);
								break;
						}
					}
				}

				// Support modules are handled differently 
				if (column.Filters.Count > 0 && column.FilterType == QueryFilter.FilterTypes.SupportRep)
				{
					QueryJoin join = SelectedQuery.QueryDefinition.Joins.Find(j => j.ChildAlias == column.TableName);
					string colRef = string.IsNullOrEmpty(column.SortExpression) ? column.ColumnAlias : string.Format("{0}{1}", string.IsNullOrEmpty(column.TableName) ? "t0" : column.TableName, column.SortExpression);
					foreach (QueryFilter filter in column.Filters)
					{
						if (!string.IsNullOrEmpty(StaticFilter))
						{
							StaticFilter += (filter.FilterCombination == QueryFilter.FilterCombinationTypes.And ? " AND " : " OR ");
						}
						switch (filter.FilterCondition)
						{
							case QueryFilter.FilterConditions.Me:
								StaticFilter += string.Format("{0}{1} = {2}", join.ParentAlias, join.ParentRelationalIdentifier, CurrentRepProxyService.SupportRepresentative.Identifier);
								break;
							case QueryFilter.FilterConditions.MyLocations:
								StaticFilter += string.Format("{0}{1} IN ( SELECT ID FROM REPS WHERE ID_LOCATION IN ( {2} ) )", join.ParentAlias, join.ParentRelationalIdentifier, CurrentRepProxyService.SupportRepresentative.Location.Identifier);
								break;
							case QueryFilter.FilterConditions.MyGroups:
								StringBuilder groups = new StringBuilder();
								foreach (Group group in CurrentRepProxyService.SupportRepresentative.Groups)
								{
									groups.AppendFormat("{0},", group.Identifier);
								}
								StaticFilter += string.Format("{0}{1} IN ( SELECT ID_MEMBER FROM REP_GROUPS WHERE ID_GROUP IN ( {2} ) )", join.ParentAlias, join.ParentRelationalIdentifier, groups.ToString().TrimEnd(','));
								break;
							case QueryFilter.FilterConditions.MyPrimaryGroups:
								StaticFilter += string.Format("{0}{1} IN ( SELECT ID FROM REPS WHERE ID_DEFAULT_GROUP IN ( {2} ) )", join.ParentAlias, join.ParentRelationalIdentifier, CurrentRepProxyService.SupportRepresentative.DefaultGroup.Identifier);
								break;
							case QueryFilter.FilterConditions.Contains:
								StaticFilter += string.Format("{0} LIKE N'%{1}%'", colRef, filter.Value1.ToString().Replace("'", "''"));
								break;
							case QueryFilter.FilterConditions.DoesNotContain:
								StaticFilter += string.Format("{0} NOT LIKE N'%{1}%'", colRef, filter.Value1.ToString().Replace("'", "''"));
								break;
							case QueryFilter.FilterConditions.Is:
								StaticFilter += string.Format("{0} = N'{1}'", colRef, filter.Value1.ToString().Replace("'", "''"));
								break;
							case QueryFilter.FilterConditions.IsNot:
								StaticFilter += string.Format("{0} <> N'{1}'", colRef, filter.Value1.ToString().Replace("'", "''"));
								break;
							case QueryFilter.FilterConditions.StartsWith:
								StaticFilter += string.Format("{0} LIKE N'{1}%'", colRef, filter.Value1.ToString().Replace("'", "''"));
								break;
							case QueryFilter.FilterConditions.EndsWith:
								StaticFilter += string.Format("{0} LIKE N'%{1}'", colRef, filter.Value1.ToString().Replace("'", "''"));
								break;
							case QueryFilter.FilterConditions.IsNull:
								StaticFilter += string.Format("{0} IS NULL", colRef);
								break;
							case QueryFilter.FilterConditions.IsNotNull:
								StaticFilter += string.Format("{0} IS NOT NULL", colRef);
								break;
						}
					}
				}
				#endregion
			}
            // setting the last column in regular cases description field use it as 100%

			uxRadGrid_Results.Columns[uxRadGrid_Results.Columns.Count - 1].HeaderStyle.Width = Unit.Percentage(100);
            uxHiddenField_LastColumnWidth.Value = columnWidth;

            //Adjust page size down in views that would be too wide to display
            if (visibleColumnCount > Properties.Settings.Default.Max_View_Columns_Before_Page_Size_Restriction && PageSize > 100)
            {
                PageSize = 100;
            }
			uxRadGrid_Results.PageSize = PageSize;
            
            //if custom view, use the column name as the identifier, some times there's no primary key in the audit view
            if (SelectedQuery.IsCustom && SelectedQuery.Module == QueryEngineModule.None)
            {
				// A custom query without a module is keyed by its first column instead of ID.
				uxRadGrid_Results.MasterTableView.DataKeyNames = new string[] { categoryColumn };
				uxRadGrid_Results.MasterTableView.ClientDataKeyNames = new string[] { categoryColumn };
            }

            #endregion


			#region Build Sort Expression

			// Re-sorts the column list by SortOrder ascending, so the default sort lists columns
			// by their configured priority.
			ObjectDataSources.Utilities<QueryColumn>.Sort("SortOrder ASC", columns);

			string sort = null;
			foreach (QueryColumn column in columns)
			{
				// Only columns with a positive sort order and a direction join the default sort.
				// Example: order 1 Name ascending and order 2 Priority descending give [Name] ASC,
				// [Priority] DESC once the trailing comma is trimmed. With no such column the sort
				// stays null.
				if (column.SortOrder > 0 && column.SortDirection != QueryColumn.ColumnSortDirection.None)
				{
					sort = string.Format("{0}[{1}] {2}, ", sort, string.IsNullOrEmpty(column.SortExpression) ? column.ColumnAlias : string.Format("{0}{1}", column.TableName, column.SortExpression), column.SortDirection == QueryColumn.ColumnSortDirection.Ascending ? "ASC" : "DESC");
				}
			}
			if (sort != null)
			{
				sort = sort.TrimEnd(new[] { ',', ' ' });
			}
			SortExpression = sort;

			#endregion
		}

		/// <summary>
		/// Returns the hosting page to a neutral state after a failed or empty load. The dashboard
		/// hides its default and favorite buttons and reloads its picker and selected query; the
		/// query viewer page resets its picker.
		/// </summary>
		private void ResetPage()
		{
			if (this.Page is TabbedDock)
			{
				TabbedDock query = this.Page as TabbedDock;
				query.HideMakeDefault();
				query.SetAddFavoriteVisibility(false);
				query.SetRemoveFavoriteVisibility(false);
                query.ReloadQueryPicker();
				query.LoadSelectedQuery();
			}
			else if (this.Page is Fenvolia.Desktop.ComponentPages.QueryViewer)
			{
				Fenvolia.Desktop.ComponentPages.QueryViewer temp = this.Page as Fenvolia.Desktop.ComponentPages.QueryViewer;
				temp.ResetQueryPicker();
			}
		}

		protected void radGrid_DataBound(object sender, EventArgs e)
		{
			// Runs after each bind. The cancel-search button is shown only while a quick or
			// advanced search is active, and the dashboard's search-within-results switch follows
			// it.
			ClearSearchControl.Visible = (QuickSearches.Count > 0 || AdvancedSearches.Count > 0);

			if (this.Page is TabbedDock)
			{
				(this.Page as TabbedDock).SetEnableSearchWithinResultsValue(this.ClearSearchControl.Visible);
			}
		}

		protected void radGrid_ItemDataBound(object sender, GridItemEventArgs e)
		{
			RadGrid grid = (RadGrid)sender;

			// Only rows of the master table are formatted here; header rows only get alt text on
			// the select-all checkbox.
			if (e.Item is GridDataItem && string.IsNullOrEmpty(e.Item.OwnerTableView.Name))
			{
				#region Row Highlighting

				GridDataItem item = (GridDataItem)e.Item;
				// A row whose highlight column text equals the condition, ignoring case, gets the
				// configured foreground color.
				if (!string.IsNullOrEmpty(SelectedQuery.RowHighlightColumn) && item[SelectedQuery.RowHighlightColumn].Text.ToLower() == SelectedQuery.RowHighlightCondition.ToLower())
				{
					item.ForeColor = ColorTranslator.FromHtml(SelectedQuery.RowHighlightColor);
				}
				#endregion

				#region Default HTML Encode / Strip
				foreach (GridColumn column in grid.Columns)
				{
					if (column is GridBoundColumn)
					{
						TableCell displayCell = item[column];

                        // Text cells are stripped of HTML and cut to 300 characters inside a
                        // no-wrap div, with a decoded tooltip of up to 500 characters. Example: a
                        // 420-character value shows its first 300 characters with an ellipsis, and
                        // the tooltip holds all of it.
                        if (column.DataType != typeof(bool))
                        {
                            //All columns will call HTML decoding on the data to make sure escape sequences are properly translated
                            //to readable characters, which is sometimes done for survey data.

                            string on_cell = HtmlUtility.RemoveHtmlFromTextLeaveEncoded(displayCell.Text);
                            displayCell.Text = on_cell.Length > 300 ? string.Format(@"<div class=""datacell""><nobr>{0}...</nobr></div>", on_cell.Substring(0, 300)) : string.Format(@"<div class=""datacell""><nobr>{0}</nobr></div>", on_cell);

                            on_cell = System.Web.HttpUtility.HtmlDecode(on_cell);
                            displayCell.ToolTip = on_cell.Length > 500 ? string.Format("{0}...", on_cell.Substring(0, 500)) : on_cell;
                        }
                        else
                        {
                            #region Store column text data
                            int tempint = -1;
                            bool tempbool = false;
                            // Boolean cells look up their query column by data field and show its
                            // true or false text. A number above 0, or true, maps to the true
                            // text; text that parses as neither stays unchanged.
                            QueryColumn tempColumn = this.SelectedQuery.QueryDefinition.Columns.Find(c => c.ColumnAlias == (column as GridBoundColumn).DataField);
                            if (int.TryParse(displayCell.Text, out tempint))
                            {
                                string displayText = tempint > 0 ? tempColumn.TrueDisplayValue : tempColumn.FalseDisplayValue;
                                displayCell.Text = string.Format(@"<div class=""datacell""><nobr>{0}</nobr></div>", displayText);
                                displayCell.ToolTip = displayText;
                            }
                            else if (bool.TryParse(displayCell.Text, out tempbool))
                            {
                                string displayText = tempbool ? tempColumn.TrueDisplayValue : tempColumn.FalseDisplayValue;
                                displayCell.Text = string.Format(@"<div class=""datacell""><nobr>{0}</nobr></div>", displayText);
                                displayCell.ToolTip = displayText;
                            }
                            #endregion
                        }
					}
					else if (column is GridClientSelectColumn)
					{
						CheckBox headerChkbox = (CheckBox)item[column].Controls[0];
						headerChkbox.InputAttributes["alt"] = "Select";
					}
				}
				#endregion

			}
			else if (e.Item is GridHeaderItem)
			{
				#region Bind AutomationId
				foreach (TableCell cell in ((TableRow)e.Item).Cells)
				{
					// Stops at the first header cell that holds a checkbox, which is the
					// select-all box.
					if (cell.Controls.Count > 0 && cell.Controls[0] is CheckBox)
					{
						CheckBox headerChkbox = (CheckBox)cell.Controls[0];
						headerChkbox.InputAttributes["alt"] = "Select All";
						break;
					}
				}
				#endregion
			}
		}

		/// <summary>
		/// Supplies one page of rows with custom paging: the grid gets the total count, and only
		/// the current page is fetched. An unsaved query outside preview binds nothing.
		/// </summary>
		protected void radGrid_NeedDataSource(object source, GridNeedDataSourceEventArgs e)
		{
			RadGrid radGrid = (RadGrid)source;

			if (!SelectedQuery.IsNew || IsPreview)
			{
				if (!IsPreview)
				{
					#region Attach Custom ViewActionItemTemplate

					// The action toolbar template is attached on every bind, and
					// ClearSearchControl relies on it being there.
					radGrid.MasterTableView.CommandItemDisplay = GridCommandItemDisplay.Top;
					radGrid.MasterTableView.CommandItemTemplate = new ViewActionItemTemplate(SelectedQuery);

					#endregion
				}

				// A clicked flattened node reveals hidden category columns deeper than its own
				// tree level. Example: a flattened node at level 1, under a first-level category,
				// reveals columns with CategorizationLevel 2 and above; one at root level 0
				// reveals them all.
				if (CategoryNodeClicked && uxRadTreeView_Categories.SelectedNode != null && uxRadTreeView_Categories.SelectedNode.Value == FlattenedResultSetValue)
				{
					List<QueryColumn> categoryColumn = SelectedQuery.QueryDefinition.Columns.FindAll(c => c.CategorizationLevel > uxRadTreeView_Categories.SelectedNode.Level && c.DisplayOrder == 0);
					foreach (QueryColumn column in categoryColumn)
					{
						CategoryDataFieldsVisible.Add(column.ColumnAlias);
						radGrid.Columns.FindByDataField(column.ColumnAlias).Visible = true;
					}
				}
				else if (ForceFlatView)
				{
					// A forced flat view reveals every hidden category column. Each revealed alias
					// is recorded so it can be hidden again.
					List<QueryColumn> categoryColumn = SelectedQuery.QueryDefinition.Columns.FindAll(c => c.CategorizationLevel > 0 && c.DisplayOrder == 0);
					foreach (QueryColumn column in categoryColumn)
					{
						CategoryDataFieldsVisible.Add(column.ColumnAlias);
						radGrid.Columns.FindByDataField(column.ColumnAlias).Visible = true;
					}
				}
				// Example: page index 2 with 50 rows per page starts at row 100.
				int startRowIndex = radGrid.CurrentPageIndex * PageSize;
				// The filter includes the selected tree node's path, so a clicked category limits
				// both the count and the rows to that category.
				string filterExpression = GetFilterExpression(uxRadTreeView_Categories.SelectedNode);

				radGrid.VirtualItemCount = QueryResultsService.GetQueryRowCount(SelectedQuery, filterExpression);

				// A flat view's export of all records takes its count from the grid; a categorized
				// view's count was kept when its category tree was rendered.
				if (!SelectedQuery.Categorized || ForceFlatView)
				{
					uxHiddenField_TotalRecordCount.Value = radGrid.VirtualItemCount.ToString();
				}
				// Fetches rows using the grid's page size, which BuildGrid set from PageSize.
				radGrid.DataSource = QueryResultsService.GetQueryResults(SelectedQuery, startRowIndex, radGrid.PageSize, GetSortExpression(), filterExpression);
			}
		}

		/// <summary>
		/// Rebuilds the category tree from the first categorization level. When asked to remember
		/// the selection, it records the selected node's value path, rebuilds the tree, then
		/// re-expands that path level by level, querying each child level, and reselects the
		/// deepest node still present.
		/// </summary>
		private void RenderCategoryTree(bool rememberSelection)
		{
			if (!SelectedQuery.Categorized)
			{
				return;
			}

			List<string> selectedNodeList = new List<string>();
			if (rememberSelection && uxRadTreeView_Categories.SelectedNode != null)
			{
				// Walks up to the root, inserting at the front, so the list runs root first.
				for (RadTreeNode tempNode = uxRadTreeView_Categories.SelectedNode; tempNode != null; tempNode = tempNode.ParentNode)
				{
					selectedNodeList.Insert(0, tempNode.Value);
				}
			}

			uxRadTreeView_Categories.Nodes.Clear();

			// Root nodes show the column with CategorizationLevel 1; each result row holds a value
			// and its count.
			QueryColumn firstCategory = SelectedQuery.QueryDefinition.Columns.Find(c => c.CategorizationLevel == 1);
			System.Data.DataTable results = QueryResultsService.GetQueryCategoriesByLevel(SelectedQuery, this.GetFilterExpression(null), firstCategory);

			bool hasChildNodes = false;
			//must use less than but accounting for the flattened node
			if (results.Rows.Count <= Properties.Settings.Default.View_Tree_Node_Limit)
			{
				// Nodes get a server callback for expanding only when a deeper categorization
				// level exists.
				hasChildNodes = SelectedQuery.QueryDefinition.Columns.Exists(c => c.CategorizationLevel > 1);
				foreach (System.Data.DataRow row in results.Rows)
				{
					this.AddCategoryNode(row, uxRadTreeView_Categories.Nodes, hasChildNodes, firstCategory);
				}
			}
			else
			{
				//force the flattened view
				RadTreeNode flattenedFirstNode = new RadTreeNode(firstCategory.Caption);
				// Over the limit, the root gets one warning node carrying FlattenedResultSetValue
				// instead of category nodes.
				flattenedFirstNode.ToolTip = "Too many results returned. Click to view flattened results.";
				flattenedFirstNode.ImageUrl = ResolveUrl(@"~/Desktop/Images/QueryEngine/WarningFolder.png");
				flattenedFirstNode.Value = FlattenedResultSetValue;
				uxRadTreeView_Categories.Nodes.Add(flattenedFirstNode);

			}

			//if we need to remember the node selection, do so now.
			if (rememberSelection && selectedNodeList.Count > 0)
			{
				RadTreeNodeCollection tempNodeCollection = uxRadTreeView_Categories.Nodes;
				RadTreeNode lastFoundNode = null;

				foreach (string value in selectedNodeList)
				{
					// Each saved value is looked up only among the children of the last expanded
					// node, so the descent follows the original path.
					RadTreeNode tempNode = tempNodeCollection.FindNodeByValue(value);
					if (tempNode != null)
					{
						if (value != FlattenedResultSetValue)
						{
							lastFoundNode = tempNode;
							// A node at tree level L shows categorization level L+1, so its
							// children come from level L+2. Example: a root node at level 0 loads
							// categorization level 2.
							QueryColumn category = SelectedQuery.QueryDefinition.Columns.Find(c => c.CategorizationLevel == (tempNode.Level + 2));
							if (category != null)
							{
								System.Data.DataTable childnodes = QueryResultsService.GetQueryCategoriesByLevel(SelectedQuery, this.GetFilterExpression(tempNode), category);

								if (childnodes.Rows.Count <= Properties.Settings.Default.View_Tree_Node_Limit)
								{
									hasChildNodes = SelectedQuery.QueryDefinition.Columns.Exists(c => c.CategorizationLevel > (tempNode.Level + 2));
									foreach (System.Data.DataRow row in childnodes.Rows)
									{
										this.AddCategoryNode(row, tempNode.Nodes, hasChildNodes, category);
									}

									// If children were found, the node is expanded client-side and
									// the descent continues into them; if not, this node becomes
									// the selection.
									if (tempNode.Nodes.Count > 0)
									{
										tempNodeCollection = tempNode.Nodes;
										tempNode.Expanded = true;
										tempNode.ExpandMode = TreeNodeExpandMode.ClientSide;
									}
									else
									{
										tempNode.Selected = true;
									}
								}
								else
								{
									//force the flattened view
									RadTreeNode flattenedNode = new RadTreeNode(category.Caption);
									flattenedNode.ToolTip = "Too many results returned. Click to view flattened results.";
									flattenedNode.ImageUrl = ResolveUrl(@"~/Desktop/Images/QueryEngine/WarningFolder.png");
									flattenedNode.Value = FlattenedResultSetValue;
									tempNode.Nodes.Add(flattenedNode);
									flattenedNode.Selected = true;
								}
							}
							else
							{
								tempNode.Selected = true;
							}
						}
						else
						{
							tempNode.Selected = true;
						}
					}
					else if (lastFoundNode != null)
					{
						// When a saved value no longer exists, the last matched node is expanded,
						// or selected if it has no children.
						if (lastFoundNode.Nodes.Count > 0)
						{
							lastFoundNode.Expanded = true;
							lastFoundNode.ExpandMode = TreeNodeExpandMode.ClientSide;
						}
						else
						{
							lastFoundNode.Selected = true;
						}
					}
				}
			}
		}

		/// <summary>
		/// Adds one category node for a row holding a value and its count. The node value joins the
		/// alias, value, null or false text, date format as a number and boolean flag with |*|, and
		/// GetFilterExpression splits it back.
		/// </summary>
		private void AddCategoryNode(System.Data.DataRow row, RadTreeNodeCollection radTreeNodeCollection, bool setExpandMode, QueryColumn column)
		{
			string columnValue = string.Empty;
			// A null value shows the column's false text for boolean columns and its null text
			// otherwise.
			columnValue = row[0] is System.DBNull ? (column.FilterType == QueryFilter.FilterTypes.Boolean ? column.FalseDisplayValue : column.NullText) : row[0].ToString();
			// A null value is encoded as the null text, and single quotes are doubled. Example:
			// Status value Open with null text None gives t1Status|*|Open|*|None|*|n|*|False,
			// where n is the date format number.
			string encodedValue = string.Format("{0}|*|{1}|*|{2}|*|{3}|*|{4}", column.ColumnAlias, row[0] is System.DBNull ? column.NullText.Replace("'", "''") : row[0].ToString().Replace("'", "''"), column.FilterType == QueryFilter.FilterTypes.Boolean ? column.FalseDisplayValue.Replace("'", "''") : column.NullText.Replace("'", "''"), (int)column.DateFormat, column.FilterType == QueryFilter.FilterTypes.Boolean);

			//overload filtering
			if (column.DateFormat != QueryColumn.DateColumnFormat.None)
			{
				// A value that does not parse as a date keeps its raw text, because the catch
				// ignores the failure.
				try
				{
					switch (column.DateFormat)
					{
						case QueryColumn.DateColumnFormat.Date:
						case QueryColumn.DateColumnFormat.DateTime:
							{
								DateTime tempDate = DateTime.Parse(columnValue);
								columnValue = tempDate.ToString("d");
							} break;
						case QueryColumn.DateColumnFormat.Time:
							{
								DateTime tempDate = DateTime.Parse(columnValue);
								columnValue = tempDate.ToString("T");
							} break;
						case QueryColumn.DateColumnFormat.MonthYear:
							{
								DateTime tempDate = DateTime.Parse(columnValue);
								columnValue = tempDate.ToString("Y");
							} break;
						case QueryColumn.DateColumnFormat.Year:
							{
								columnValue = DateTime.Parse(columnValue).ToString("yyyy");
							} break;
					}
				}
				catch
				{

				}
			}

			// Boolean display: the value parsed as true or false picks the matching text,
			// otherwise a number above 0 counts as true; text that parses as neither stays
			// unchanged.
			if (column.FilterType == QueryFilter.FilterTypes.Boolean)
			{
				try
				{
					columnValue = bool.Parse(columnValue) ? column.TrueDisplayValue : column.FalseDisplayValue;
				}
				catch
				{
					try
					{
						columnValue = int.Parse(columnValue) > 0 ? column.TrueDisplayValue : column.FalseDisplayValue;
					}
					catch
					{
						//nothing else to do...
					}
				}
			}
            
			// The node text is the value followed by its count, such as Open (12).
			// GetFilterExpression relies on this form to spot null nodes.
			RadTreeNode render = new RadTreeNode(string.Format("{0} ({1})", columnValue, row[1]), encodedValue);
            render.ImageUrl = RadTreeNodeImageUrl;
            render.ExpandedImageUrl = render.SelectedImageUrl = SelectedRadTreeNodeImageUrl;

			if (setExpandMode)
			{
				render.ExpandMode = TreeNodeExpandMode.ServerSideCallBack;
			}

			radTreeNodeCollection.Add(render);
		}			

		/// <summary>
		/// Loads the children of a node expanded through a callback. If Page_Load found that the
		/// query changed, it adds only a Loading node with a marker value and does not query the
		/// outdated view.
		/// </summary>
		protected void uxRadTreeView_Categories_NodeExpand(object o, RadTreeNodeEventArgs e)
		{
			if (callBackNeedsRefresh)
			{
				RadTreeNode fakeNode = new RadTreeNode("Loading");
				fakeNode.Value = "ViewChanged_ExecuteCallBackRefresh";
				e.Node.Nodes.Add(fakeNode);
				return;
			}

			// Children of a node at tree level L come from CategorizationLevel L+2, filtered by
			// the expanded node's path.
			QueryColumn column = SelectedQuery.QueryDefinition.Columns.Find(c => c.CategorizationLevel == (e.Node.Level + 2));
			System.Data.DataTable results = QueryResultsService.GetQueryCategoriesByLevel(SelectedQuery, this.GetFilterExpression(e.Node), column);

			bool hasChildNodes = SelectedQuery.QueryDefinition.Columns.Exists(c => c.CategorizationLevel > (e.Node.Level + 2));

			// More rows than the node limit produce a single flattened warning node instead.
			if (results.Rows.Count <= Properties.Settings.Default.View_Tree_Node_Limit)
			{
				foreach (System.Data.DataRow row in results.Rows)
				{
					AddCategoryNode(row, e.Node.Nodes, hasChildNodes, column);
				}
			}
			else
			{
				//force the flattened view
				RadTreeNode flattenedNode = new RadTreeNode(column.Caption);
				flattenedNode.ToolTip = "Too many results returned. Click to view flattened results.";
				flattenedNode.ImageUrl = ResolveUrl(@"~/Desktop/Images/QueryEngine/WarningFolder.png");
				flattenedNode.Value = FlattenedResultSetValue;
				e.Node.Nodes.Add(flattenedNode);
			}
		}

		/// <summary>
		/// Stores export settings in session and starts the client export script. When the
		/// tree-view flag is set, the filter ignores the selected node; a start page of -1 means
		/// the grid's current page. The flag is cleared afterwards, so the next export uses the
		/// node filter again.
		/// </summary>
		protected void uxButton_Export_Click(object sender, EventArgs e)
		{
            ExportSettings settings = new ExportSettings(SelectedQuery.Identifier);
			settings.FilterExpression = !string.IsNullOrEmpty(uxHiddenField_ExportOption_ExportedFromTreeView.Value) ? this.GetFilterExpression(null) : this.GetFilterExpression(uxRadTreeView_Categories.SelectedNode);
            // int.Parse throws if client script did not fill these hidden fields.
            settings.RecordCount = int.Parse(uxHiddenField_ExportOption_RecordCount.Value);
            settings.StartPageIndex = int.Parse(uxHiddenField_ExportOption_StartPageIndex.Value);
			settings.PageSize = PageSize;
            //we weren't passed back a valid start page, so set it to the current page, otherwise the start page we were given
            if (settings.StartPageIndex == -1)
            {
                settings.StartPageIndex = uxRadGrid_Results.CurrentPageIndex;
            }
			settings.SortExpression = GetSortExpression();
			settings.Format = (ExportSettings.FormatTypes)int.Parse(uxHiddenField_ExportOption_Format.Value);
			uxHiddenField_ExportOption_ExportedFromTreeView.Value = string.Empty;

			Session["CurrentExportSettings"] = settings;
			ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "doExport", "exportResults();", true);
		}

		/// <summary>
		/// Interrogates its internal state to rerender itself thoroughly based on current state.
		/// </summary>
		public void RefreshView()
		{
			// A categorized view rebuilds its tree, keeping the selected path, before the grid
			// rebinds with the same filters.
			if (SelectedQuery.Categorized)
			{
				RenderCategoryTree(true);
			}
			QueryGrid.Rebind();
		}

		/// <summary>
		/// Applies the current search lists. A categorized view recounts with the new filter.
		/// Within the limit it rebuilds the tree, keeping the selection, and shows the category
		/// pane; over the limit it clears the tree and switches to the flat grid. The grid always
		/// returns to the first page.
		/// </summary>
		public void HandleSearch()
		{
			if (SelectedQuery != null && !SelectedQuery.IsNew && SelectedQuery.Categorized)
			{
				int rowcount = QueryResultsService.GetQueryRowCount(SelectedQuery, this.GetFilterExpression(null));
				if (rowcount <= SysConfig.Global.CategorizedViewEngineLimit)
				{
					uxHiddenField_TotalRecordCount.Value = rowcount.ToString();

					RenderCategoryTree(true);
					ForceFlatView = false;
					uxRadSplitBar.Visible = uxRadPane_Categories.Visible = true;
					uxRadPane_Grid.Width = Unit.Empty;
				}
				else
				{
					uxRadTreeView_Categories.Nodes.Clear();
					ForceFlatView = true;
					uxRadPane_Grid.Width = Unit.Percentage(100);
					uxRadSplitBar.Visible = uxRadPane_Categories.Visible = false;
					foreach (string field in CategoryDataFieldsVisible)
					{
						// Hides the columns revealed earlier; the Rebind below, with ForceFlatView
						// set, reveals all category columns again.
						QueryGrid.Columns.FindByDataField(field).Visible = false;
					}
				}
				UpdatePanel1.Update();
				UpdatePanel2.Update();
			}
			QueryGrid.CurrentPageIndex = 0;
			QueryGrid.Rebind();
		}

		protected void uxButton_Refresh_Click(object sender, EventArgs e)
		{
			this.RefreshView();
		}

		protected void uxImageButton_CancelSearch_Click(object sender, EventArgs e)
		{
			// Both lists are replaced with new empty ones in ViewState, and the search is then
			// reapplied so counts and tree reflect no search.
			QuickSearches = new List<string>();
			AdvancedSearches = new List<string>();

			if (this.Page is TabbedDock)
			{
				(this.Page as TabbedDock).SetEnableSearchWithinResultsValue(false);
				(this.Page as TabbedDock).ViewerUpdatePanel.Update();
			}

			this.HandleSearch();

			uxImageButton_CancelSearch.Visible = false;
			// Flat views also hide the toolbar copy of the cancel button.
			if (!SelectedQuery.Categorized)
			{
				(this.QueryGrid.MasterTableView.CommandItemTemplate as ViewActionItemTemplate).CancelSearchImageButton.Visible = false;
			}
		}

		/// <summary>
		/// A tree node click shows the grid filtered to that node, starting from the first page.
		/// Category columns revealed earlier are hidden first; NeedDataSource reveals them again
		/// only when the flattened node was clicked.
		/// </summary>
		protected void uxRadTreeView_Categories_NodeClick(object sender, RadTreeNodeEventArgs e)
		{
			if (this.Page.IsCallback || uxRadTreeView_Categories.SelectedNode == null)
			{
				return;
			}

			this.CategoryNodeClicked = true;
			this.QueryGrid.Visible = true;
			foreach (string column in CategoryDataFieldsVisible)
			{
				QueryGrid.Columns.FindByDataField(column).Visible = false;
			}
			CategoryDataFieldsVisible.Clear();
			this.QueryGrid.MasterTableView.CurrentPageIndex = 0;
			this.QueryGrid.Rebind();
		}

		#endregion

		#region Helper Methods

		/// <summary>
		/// Builds the WHERE text used for counts, rows, category levels and exports. The parts are
		/// joined with AND in this order: module permission filter, static filter in parentheses,
		/// chart filter, the selected node and each ancestor, each quick search group, and each
		/// advanced search group.
		/// </summary>
		private string GetFilterExpression(RadTreeNode selectedNode)
		{
			StringBuilder filterExpression = new StringBuilder();

			if (!string.IsNullOrEmpty(ModulePermissionsFilter))
			{
				filterExpression.Append(ModulePermissionsFilter);
			}

			if (!string.IsNullOrEmpty(StaticFilter))
			{
				filterExpression.AppendFormat("{0}({1})", filterExpression.Length > 0 ? " AND " : "", StaticFilter);
			}

			#region Chart Filtering
			// A chart filter applies only when both the value and the column are set, and it also
			// raises the splitter offset by 15.
			if (!string.IsNullOrEmpty(this.ChartFilter) && !string.IsNullOrEmpty(this.ChartFilterColumn))
			{
				string chartFilterExpression = string.Empty;
				string nullText = SelectedQuery.GetColumnNullText(this.ChartFilterColumn);
				// A chart value equal to the column's null text selects rows where the column is
				// NULL.
				if (nullText == this.ChartFilter)
				{
					chartFilterExpression = string.Format("[{0}] IS NULL", this.ChartFilterColumn);
				}
				else if (this.DatePart == DatePart.Null)
				{
					//A custom string from the data, send as is
					chartFilterExpression = string.Format("[{0}] = '{1}'", this.ChartFilterColumn, this.ChartFilter.Replace("'", "''"));
				}
				else
				{
					// Year expects a number, Month expects the month and year separated by a dash,
					// and Day expects a value that parses as a date.
					switch ((int)this.DatePart)
					{
						case DatePart.Year:
							{
								int year;
								int.TryParse(this.ChartFilter, out year);
								chartFilterExpression = string.Format("DATEPART(YEAR, [{0}]) = {1}", this.ChartFilterColumn, year);
							} break;
						case DatePart.Month:
							{
								string[] dateParts = this.ChartFilter.Split("-".ToCharArray());
								int month, year;
								int.TryParse(dateParts[0], out month);
								int.TryParse(dateParts[1], out year);
								// Example: 3-2021 gives (DATEPART(MONTH, [col]) = 3 AND
								// DATEPART(YEAR, [col]) = 2021).
								chartFilterExpression = string.Format("(DATEPART(MONTH, [{0}]) = {1} AND DATEPART(YEAR, [{0}]) = {2})", this.ChartFilterColumn, month, year);
							} break;
						case DatePart.Day:
							{
								DateTime filter = DateTime.Parse(this.ChartFilter);
								chartFilterExpression = string.Format("(DATEPART(DAY, [{0}]) = {1} AND DATEPART(MONTH, [{0}]) = {2} AND DATEPART(YEAR, [{0}]) = {3})", this.ChartFilterColumn, filter.Day, filter.Month, filter.Year);
							} break;
					}
				}

				filterExpression.AppendFormat("{0} {1}", filterExpression.Length > 0 ? " AND " : "", chartFilterExpression);

				this.uxRadSplitter.HeightOffset = this.HeightOffset + 15;
			}
			else
			{
				this.uxRadSplitter.HeightOffset = this.HeightOffset;
			}
			#endregion

			string[] values;

			#region Selected Node
			if (selectedNode != null)
			{
				QueryColumn.DateColumnFormat dateFormat = QueryColumn.DateColumnFormat.None;
				bool equalCheckOnly = false;
				string dateFilter = string.Empty;
				bool treatAsNullValue = false;

				// The node value splits back into alias, value, null or false text, date format
				// number and boolean flag.
				values = selectedNode.Value.Split(new string[] { "|*|" }, StringSplitOptions.None);
				string formattedValue = string.Empty;
				// The flattened node adds no condition of its own; only its ancestors filter.
				if (selectedNode.Value != FlattenedResultSetValue)
				{
					NormalizeNodeValues(values);
					// A node counts as null when its text starts with the stored null text, or,
					// when that text is empty, when its trimmed text starts with the count's
					// parenthesis. Example: text (4) with empty null text is a null node. For
					// boolean columns the stored text is the false text.
					treatAsNullValue = string.IsNullOrEmpty(values[2]) ? selectedNode.Text.Trim().StartsWith("(") : selectedNode.Text.StartsWith(values[2]);
					dateFormat = (QueryColumn.DateColumnFormat)int.Parse(values[3]);
					equalCheckOnly = bool.Parse(values[4]);

					if (treatAsNullValue)
					{
						dateFilter = string.Format("[{0}] IS NULL", values[0]);
					}
					else if (dateFormat != QueryColumn.DateColumnFormat.None)
					{
						try
						{
							// Dates are rewritten with the invariant culture for the SQL CAST;
							// text that does not parse is used as stored.
							DateTime temp = DateTime.Parse(values[1]);
							formattedValue = temp.ToString(CultureInfo.InvariantCulture.DateTimeFormat);
						}
						catch
						{
							formattedValue = values[1];
						}
						switch (dateFormat)
						{
							case QueryColumn.DateColumnFormat.Date:
							case QueryColumn.DateColumnFormat.DateTime:
								// Truncates the column to the start of its day, month or year and
								// compares it with the node's value.
								dateFilter = string.Format("DATEADD(DAY, DATEDIFF(DAY, 0, [{0}]), 0) = CAST('{1}' as datetime)", values[0], formattedValue);
								break;
							case QueryColumn.DateColumnFormat.MonthYear:
								dateFilter = string.Format("DATEADD(MONTH, DATEDIFF(MONTH, 0, [{0}]), 0) = CAST('{1}' as datetime)", values[0], formattedValue);
								break;
							case QueryColumn.DateColumnFormat.Year:
								dateFilter = string.Format("DATEADD(YEAR, DATEDIFF(YEAR, 0, [{0}]), 0) = CAST('{1}' as datetime)", values[0], formattedValue);
								break;
						}
					}

					// Uses one of three shapes. Date columns append the date test; boolean columns
					// test [alias] = 0 for a false node and 1 otherwise; all others compare
					// ISNULL([alias], null text) with the value, so the stored null text of a null
					// node matches null rows. Example: ISNULL([t1Status], 'None') = 'Open'.
					filterExpression.AppendFormat(dateFormat != QueryColumn.DateColumnFormat.None ? "{0}{5}" : equalCheckOnly ? "{0}[{1}] = {4}" : "{0}ISNULL([{1}], '{3}') = '{2}'", filterExpression.Length > 0 ? " AND " : "", values[0], values[1], values[2], treatAsNullValue ? "0" : "1", dateFilter);
				}

				// Each ancestor adds its own condition the same way, so a second-level node
				// filters by its own value and its parent's.
				for (RadTreeNode parentNode = selectedNode.ParentNode; parentNode != null; parentNode = parentNode.ParentNode)
				{
					values = parentNode.Value.Split(new string[] { "|*|" }, StringSplitOptions.None);
					NormalizeNodeValues(values);
					dateFormat = (QueryColumn.DateColumnFormat)int.Parse(values[3]);
					equalCheckOnly = bool.Parse(values[4]);
					treatAsNullValue = string.IsNullOrEmpty(values[2]) ? parentNode.Text.Trim().StartsWith("(") : parentNode.Text.StartsWith(values[2]);

					formattedValue = string.Empty;
					if (treatAsNullValue)
					{
						dateFilter = string.Format("[{0}] IS NULL", values[0]);
					}
					else if (dateFormat != QueryColumn.DateColumnFormat.None)
					{
						try
						{
							DateTime temp = DateTime.Parse(values[1]);
							formattedValue = temp.ToString(CultureInfo.InvariantCulture.DateTimeFormat);
						}
						catch
						{
							formattedValue = values[1];
						}
						switch (dateFormat)
						{
							case QueryColumn.DateColumnFormat.Date:
							case QueryColumn.DateColumnFormat.DateTime:
								dateFilter = string.Format("DATEADD(DAY, DATEDIFF(DAY, 0, [{0}]), 0) = CAST('{1}' as datetime)", values[0], formattedValue);
								break;
							case QueryColumn.DateColumnFormat.MonthYear:
								dateFilter = string.Format("DATEADD(MONTH, DATEDIFF(MONTH, 0, [{0}]), 0) = CAST('{1}' as datetime)", values[0], formattedValue);
								break;
							case QueryColumn.DateColumnFormat.Year:
								dateFilter = string.Format("DATEADD(YEAR, DATEDIFF(YEAR, 0, [{0}]), 0) = CAST('{1}' as datetime)", values[0], formattedValue);
								break;
						}
					}
					filterExpression.AppendFormat(dateFormat != QueryColumn.DateColumnFormat.None ? "{0}{5}" : equalCheckOnly ? "{0}[{1}] = {4}" : "{0}ISNULL([{1}], '{3}') = '{2}'", filterExpression.Length > 0 ? " AND " : "", values[0], values[1], values[2], treatAsNullValue ? "0" : "1", dateFilter);
				}
			}
			#endregion

			// One AND joins the earlier parts to the quick searches; each quick group then ends
			// with its own closing ) AND.
			if (filterExpression.Length > 0 && QuickSearches.Count > 0)
			{
				filterExpression.Append(" AND ");
			}

			// Each search term becomes one OR group across the static quick search fields and
			// every column not marked Required; separate terms must all match.
			foreach (string searchItem in QuickSearches)
			{
				filterExpression.Append("(");

				bool firstColumn = true;
				//statically defined quick search fields
				if (!string.IsNullOrEmpty(SelectedQuery.StaticQuickSearchFields))
				{
					string[] staticColumns = SelectedQuery.StaticQuickSearchFields.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
					foreach (string staticColumn in staticColumns)
					{
						if (!firstColumn)
						{
							filterExpression.Append(" OR ");
						}
						firstColumn = false;
						filterExpression.AppendFormat("[{0}] LIKE '%{1}%'", staticColumn, searchItem.Replace("'", "''"));
					}
				}

				//columns
				foreach (QueryColumn column in this.SelectedQuery.QueryDefinition.Columns)
				{
					if (!column.Required)
					{
						// Records whether an OR was just written, so a boolean column with no
						// match can take it back.
						bool appendedOr = !firstColumn;
						if (!firstColumn)
						{
							filterExpression.Append(" OR ");
						}
						firstColumn = false;
						if (column.FilterType == QueryFilter.FilterTypes.Date)
						{
							DateTime tempDate;
							// A term that parses as a date matches date columns by day; otherwise
							// it is matched as text.
							if (DateTime.TryParse(searchItem, out tempDate))
							{
								filterExpression.AppendFormat("DATEADD(DAY, DATEDIFF(DAY, 0, [{0}]), 0) = CAST('{1}' as datetime)", column.ColumnAlias, tempDate.ToString(CultureInfo.InvariantCulture.DateTimeFormat));
							}
							else
							{
								filterExpression.AppendFormat("[{0}] LIKE '%{1}%'", column.ColumnAlias, searchItem.Replace("'", "''"));
							}
						}
						else if (column.FilterType == QueryFilter.FilterTypes.Boolean)
						{
							// Boolean columns match when the term appears in the true or false
							// display text, ignoring case. Example: term ye with true text Yes
							// gives [alias] = 1.
							if (column.TrueDisplayValue.ToLower().Contains(searchItem.ToLower()))
							{
								filterExpression.AppendFormat("[{0}] = 1", column.ColumnAlias);
							}
							else if (column.FalseDisplayValue.ToLower().Contains(searchItem.ToLower()))
							{
								filterExpression.AppendFormat("[{0}] = 0", column.ColumnAlias);
							}
							else if (appendedOr)
							{
								//no match or no false display value, so remove the OR we just added so we don't have OR at the end of the statement...
								filterExpression.Remove(filterExpression.Length - 4, 4);
							}
							else
							{
								// No OR was written before this column, so the next column still
								// counts as the first.
								firstColumn = true;
							}
						}
						else
						{
							// Other columns match the term anywhere in their text, with nulls
							// compared as the column's null text.
							filterExpression.AppendFormat("ISNULL([{0}], '{2}') LIKE '%{1}%'", column.ColumnAlias, searchItem.Replace("'", "''"), column.NullText.Replace("'", "''"));
						}
					}
				}

				filterExpression.Append(") AND ");
			}

			// Needed only when no quick search ran, since the quick search loop already ends with
			// AND.
			if (filterExpression.Length > 0 && AdvancedSearches.Count > 0 && QuickSearches.Count == 0)
			{
				filterExpression.Append(" AND ");
			}

			foreach (string searchItem in AdvancedSearches)
			{
				filterExpression.Append("(");

				// Advanced search items are inserted as stored, each in its own parentheses.
				filterExpression.Append(searchItem);

				filterExpression.Append(") AND ");
			}

			// Trim removes the trailing space of the last ") AND ", and TrimEnd strips the letters
			// A, N and D from the end, which removes the final connective.
			return filterExpression.ToString().Trim().TrimEnd("AND".ToCharArray());
		}

		/// <summary>
		/// Brings the parts of a category node value into the form used inside the filter expression:
		/// the column name is bracket-escaped and the literal values have every quote doubled.
		/// </summary>
		private static void NormalizeNodeValues(string[] values)
		{
			// Closing brackets are doubled so the alias stays inside its bracket quoting.
			values[0] = values[0].Replace("]", "]]");
			// Doubled quotes are collapsed first and then every quote is doubled, so each quote
			// ends up doubled exactly once. Example: O''Brien and O'Brien both become O''Brien.
			values[1] = values[1].Replace("''", "'").Replace("'", "''");
			values[2] = values[2].Replace("''", "'").Replace("'", "''");
		}

		/// <summary>
		/// Builds ORDER BY text from the grid's sort expressions followed by the query's default
		/// sort; with neither, it orders by the first data key.
		/// </summary>
		private string GetSortExpression()
		{
			string sortExpression = string.Empty;

			foreach (GridSortExpression expression in uxRadGrid_Results.MasterTableView.SortExpressions)
			{
				// Each expression is placed before the text gathered so far, so the last
				// expression in the collection comes first. Example: Name ASC then Date DESC gives
				// [Date] DESC, [Name] ASC.
				sortExpression = string.Format("[{0}] {1}, {2}", expression.FieldName, expression.SortOrderAsString(), sortExpression);
			}

			if (!string.IsNullOrEmpty(sortExpression))
			{
				// User sorts come before the default sort; the trim removes the trailing separator
				// when the default sort is empty.
				string toReturn = string.Format("{0}, {1}", sortExpression.TrimEnd(new char[] { ',', ' ' }), SortExpression);
				return toReturn.TrimEnd(new char[] { ',', ' ' });

			}
			else
			{
				if (string.IsNullOrEmpty(SortExpression))
				{
					//If no one explicitly sorts, order by the first data key.
					return string.Format("[{0}]", uxRadGrid_Results.MasterTableView.DataKeyNames[0]);
				}
				else
				{
					return SortExpression;
				}
			}
		}

		#endregion
	}
}
