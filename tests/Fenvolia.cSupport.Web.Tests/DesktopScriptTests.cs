using System.Linq;
using Jint;
using Xunit;

namespace Fenvolia.cSupport.Web.Tests
{
	/// <summary>
	/// The client functions of the rep desktop: the dashboard's docks and their component pages, the
	/// view and chart pickers, the query viewer's rows, the search dialog, the header's search and
	/// quick-create toolbar, the alerts and the licence's sessions.
	/// </summary>
	public class DesktopScriptTests
	{
		/// <summary>
		/// The browser's objects the functions touch: elements by id (add), the windows opened, the
		/// buttons clicked, the postbacks, the timers set, and confirm answering as told.
		/// </summary>
		private const string Host = @"
			var opened = [], clicked = [], postbacks = [], els = [], timers = [], answer = true, closed = false;
			function El(id, props) { this.id = id; this.name = id; this.value = ''; this.style = {}; for (var k in props) { this[k] = props[k]; } }
			El.prototype.click = function () { clicked.push(this.id); };
			function add(id, props) { var el = new El(id, props); els.push(el); return el; }
			var document = {
				forms: [],
				getElementsByTagName: function () { return []; },
				getElementById: function (id) { return els.filter(function (el) { return el.id == id; })[0] || null; },
				getElementsByName: function (name) { return els.filter(function (el) { return el.name == name; }); },
				querySelectorAll: function (sel) {
					var m = /id([$*])=""([^""]*)""/.exec(sel), end = m[2];
					return els.filter(function (el) { return m[1] == '*' ? el.id.indexOf(end) >= 0 : el.id.slice(-end.length) == end; });
				},
				querySelector: function (sel) { return this.querySelectorAll(sel)[0] || null; }
			};
			window.location = { pathname: '/Desktop/TabbedPages/TabbedDock.aspx', search: '', href: '' };
			window.open = function (url) { opened.push(url); return { focus: function () { } }; };
			window.close = function () { closed = true; };
			window.__doPostBack = function (target) { postbacks.push(target); };
			window.confirm = function () { return answer; };
			window.alert = function () { };
			window.setTimeout = function (f, ms) { timers.push({ run: f, ms: ms }); return timers.length; };
			window.clearTimeout = function () { };";

		private const string Shared = "005_Fenvolia/web/Common/script/cSupport.js";

		/// <summary>A page with the shared script and the given own scripts, set up as told.</summary>
		private static ClientScript Page(string setup, params string[] scripts)
		{
			ClientScript page = new ClientScript(Host, new[] { Shared }.Concat(scripts).ToArray());
			page.Run(setup);
			return page;
		}

		/// <summary>
		/// A picker's combo box (its text, its list) around its tree, the tree as the click handler's
		/// sender, and a click's arguments on a node of the given category.
		/// </summary>
		private const string Picker = @"
			var combo = add('p_uxRadComboBox_{0}', {{ text: '' }}), list = add('p_uxRadComboBox_{0}_DropDown');
			var field = add('p_uxHiddenField_Selected{1}'), tree = add('p_tree', {{ parentNode: combo }});
			window.$find = function (id) {{ return id == combo.id ? {{ get_id: function () {{ return id; }}, set_text: function (t) {{ combo.text = t; }}, hideDropDown: function () {{ list.style.display = 'none'; }} }} : null; }};
			function click(category, value, text) {{
				var node = {{ expanded: false, get_category: function () {{ return category; }}, get_value: function () {{ return value; }}, get_text: function () {{ return text; }},
					get_expanded: function () {{ return this.expanded; }}, set_expanded: function (e) {{ this.expanded = e; }} }};
				return {{ cancel: false, get_node: function () {{ return node; }}, set_cancel: function (c) {{ this.cancel = c; }} }};
			}}
			var sender = {{ get_element: function () {{ return tree; }} }};";

		/// <summary>A view clicked in the picker's tree goes into its combo box and hidden field, and the list closes.</summary>
		[Fact]
		public void QueryPickerPutsTheClickedViewInItsFields()
		{
			ClientScript page = Page(string.Format(Picker, "Queries", "Query"), "005_Fenvolia/web/Desktop/UserControls/QueryEngine/QueryPicker.ascx.js");
			page.Run("var args = click(null, '5', 'Open incidents'); queryNodeClicking(sender, args);");
			Assert.Equal("Open incidents|5|none|false", page.Run("combo.text + '|' + field.value + '|' + list.style.display + '|' + args.cancel").AsString());
		}

		/// <summary>A folder clicked in the chart picker's tree opens, and the click goes no further.</summary>
		[Fact]
		public void ChartPickerOpensAClickedFolder()
		{
			ClientScript page = Page(string.Format(Picker, "Charts", "Chart"), "005_Fenvolia/web/Desktop/UserControls/QueryEngine/ChartPicker.ascx.js");
			page.Run("var args = click('folder', 'Incidents', 'Incidents'); chartNodeClicking(sender, args);");
			Assert.Equal("true|true|", page.Run("args.get_node().get_expanded() + '|' + args.cancel + '|' + field.value").AsString());
		}

		/// <summary>
		/// A work items view's row opens the item by its kind ("id:type", EntityTypes); a survey
		/// view's rows have no entry page.
		/// </summary>
		[Fact]
		public void ViewerRowOfTheWorkItemsViewOpensTheItemOfItsKind()
		{
			ClientScript page = Page("function row(key) { return { getDataKeyValue: function () { return key; } }; }", "005_Fenvolia/web/Desktop/UserControls/QueryEngine/Viewer.ascx.js");
			page.Run("handleOpenWorkItems(null, row('42:64'))");
			Assert.Equal("/Change/Default.aspx?ID=42", page.Run("opened[0]").AsString());
			Assert.False(page.Run("handleOpenSurveys(null, row('3'))").AsBoolean());
		}

		/// <summary>A dock's refresh timer reloads the dock's frame once its interval has passed, and keeps timing.</summary>
		[Fact]
		public void DockRefreshTimerReloadsTheFrameEachInterval()
		{
			ClientScript page = Page("var frame = add('f', { name: 'iFrame_5', src: 'QueryViewer.aspx?QueryId=1' }); Object.defineProperty(frame, 'src', { get: function () { return this.s; }, set: function (v) { this.s = v; this.loads = (this.loads || 0) + 1; } }); frame.s = 'QueryViewer.aspx';", "005_Fenvolia/web/Desktop/TabbedPages/TabbedDock.aspx.js");
			page.Run("refreshTimer('iFrame_5', 3600000, true)");
			Assert.Equal("1|undefined", page.Run("timers.length + '|' + frame.loads").AsString());
			page.Run("timers[0].run()");
			Assert.Equal("2|1|3600000", page.Run("timers.length + '|' + frame.loads + '|' + timers[1].ms").AsString());
		}

		/// <summary>A component page whose settings changed has the tab load again from its own address.</summary>
		[Fact]
		public void RedirectTabbedDockToSelfLoadsTheTabAgain()
		{
			ClientScript page = Page("window.location.href = '/Desktop/TabbedPages/TabbedDock.aspx?DashboardId=3#top';", "005_Fenvolia/web/Desktop/TabbedPages/TabbedDock.aspx.js");
			page.Run("redirectTabbedDockToSelf()");
			Assert.Equal("/Desktop/TabbedPages/TabbedDock.aspx?DashboardId=3", page.Run("window.location.href").AsString());
		}

		/// <summary>A tab's Sharing &amp; Permissions... (TabMenuChoices.SaveTab and the tab) opens the tab page's availability options.</summary>
		[Fact]
		public void TabSharingAndPermissionsShowsTheTabsAvailability()
		{
			ClientScript page = Page("add('ctl00_uxButton_ShowAvailability');", "005_Fenvolia/web/Desktop/TabbedPages/TabbedDock.aspx.js", "005_Fenvolia/web/Desktop/UserControls/TabMenu.ascx.js");
			page.Run("contextMenuItemClicked(null, { get_item: function () { return { get_value: function () { return '5:3'; } }; } })");
			Assert.Equal("ctl00_uxButton_ShowAvailability", page.Run("clicked.join()").AsString());
		}

		/// <summary>A chart's column opens the chart's view filtered to the column's label on the counted column and date part.</summary>
		[Fact]
		public void ChartClickOpensTheViewFilteredToTheColumn()
		{
			ClientScript page = Page("add('uxHiddenField_QueryId', { value: '7' }); add('uxHiddenField_ChartFilterColumn', { value: 'Status' }); add('uxHiddenField_DatePart', { value: '-1' }); var aspNetChartClickThruValues = ['Open', 'On hold, waiting'];");
			page.Run("onAspNetChartClick(1)");
			Assert.Equal("/Desktop/ComponentPages/QueryViewer.aspx?FullScreen=true&QueryId=7&ChartFilterColumn=Status&ChartFilterValue=On%2520hold%253A%257C%253A%2520waiting&DatePart=-1", page.Run("opened[0]").AsString());
		}

		/// <summary>The chart viewer's "click here" without Silverlight posts the page's button that turns the rep's Silverlight charts off.</summary>
		[Fact]
		public void DisableSilverlightChartsClicksThePageButton()
		{
			ClientScript page = Page("add('form1_uxButton_DisableSilverlightCharts');");
			page.Run("disableSilverlightCharts()");
			Assert.Equal("form1_uxButton_DisableSilverlightCharts", page.Run("clicked.join()").AsString());
		}

		/// <summary>A loaded Silverlight chart tells the chart viewer that it needs no postback to show it.</summary>
		[Fact]
		public void LoadedSilverlightChartNeedsNoPostBack()
		{
			ClientScript page = Page("var needs = add('uxHiddenField_NeedsSilverlightPostBack', { value: 'true' });");
			page.Run("onVisifireLoad()");
			Assert.Equal("false", page.Run("needs.value").AsString());
		}

		/// <summary>A dock's Configure calls configure on its component page, which clicks the page's Configuration button.</summary>
		[Fact]
		public void DockConfigureClicksTheComponentPageConfigurationButton()
		{
			ClientScript page = Page("add('uxButton_Configuration');");
			page.Run("document.configure()");
			Assert.Equal("uxButton_Configuration", page.Run("clicked.join()").AsString());
		}

		/// <summary>A knowledge entry found by the knowledge search component opens in its own window.</summary>
		[Fact]
		public void KnowledgeSearchOpensTheEntry()
		{
			ClientScript page = Page("");
			page.Run("openKnowledge(12)");
			Assert.Equal("/KBase/KnowledgeEntry.aspx?ID=12", page.Run("opened[0]").AsString());
		}

		/// <summary>The search dialog hands its search and "within results" to the dashboard's fields, posts the filter's field and closes.</summary>
		[Fact]
		public void SearchDialogReturnsItsSearchToTheDashboard()
		{
			ClientScript page = Page(@"
				add('txtSQLQuery', { value: ""[Status] = 'Open'"" }); add('chkSearchWithinResults', { checked: true });
				var within = new El('b_uxHiddenField_SearchWithinResults'), filter = new El('b_uxHiddenField_AdvancedSearchFilter');
				var opener = { __doPostBack: function (t) { postbacks.push(t); }, document: { querySelector: function (sel) { return sel.indexOf('Within') > 0 ? within : filter; } } };
				window.opener = opener;");
			page.Run("returnSearch()");
			Assert.Equal("true|[Status] = 'Open'|b_uxHiddenField_AdvancedSearchFilter|true", page.Run("within.value + '|' + filter.value + '|' + postbacks.join() + '|' + closed").AsString());
		}

		/// <summary>A quick-create button opens the new entry of its kind; Service Request starts with the tab menu's Select Services.</summary>
		[Fact]
		public void QuickCreateButtonOpensTheNewEntryOfItsKind()
		{
			ClientScript page = Page("add('TabMenu_uxButton_SelectServices'); function button(kind) { return { get_item: function () { return { get_value: function () { return kind; } }; } }; }", "005_Fenvolia/web/Desktop/UserControls/DesktopCreateToolbar.ascx.js");
			page.Run("DesktopCreateToolbar.ButtonClicked(null, button('64')); DesktopCreateToolbar.ButtonClicked(null, button('8446208'));");
			Assert.Equal("/Change/Default.aspx|TabMenu_uxButton_SelectServices", page.Run("opened.join() + '|' + clicked.join()").AsString());
		}

		/// <summary>The header's search opens a chosen entry ("module:id"), and a kind's heading that allows it a new entry.</summary>
		[Fact]
		public void HeaderSearchOpensTheChosenEntry()
		{
			ClientScript page = Page("function item(value) { return { get_item: function () { return { get_value: function () { return value; } }; } }; }", "005_Fenvolia/web/Desktop/UserControls/LoginPanel.ascx.js");
			page.Run("LoginPanel.SearchItemSelected(null, item('3:15')); LoginPanel.SearchItemSelected(null, item('11:0:true')); LoginPanel.SearchItemSelected(null, item('8:0:false'));");
			Assert.Equal("/Company/Default.aspx?ID=15,/FAQ/Default.aspx", page.Run("opened.join()").AsString());
		}

		/// <summary>Add Alert opens the alert designer for a new alert; an alert opens there by its AlertId.</summary>
		[Fact]
		public void AlertViewerOpensTheAlertDesigner()
		{
			ClientScript page = Page("", "005_Fenvolia/web/Desktop/UserControls/Alerts/AlertViewer.ascx.js");
			page.Run("AlertViewer.openAlert(); AlertViewer.openAlert(4);");
			Assert.Equal("/Desktop/TabbedPages/Alerts/AlertDesigner.aspx,/Desktop/TabbedPages/Alerts/AlertDesigner.aspx?AlertId=4", page.Run("opened.join()").AsString());
		}

		/// <summary>Delete on the sessions list, confirmed, posts the ticked sessions through the control's delete button; with none ticked it posts nothing.</summary>
		[Fact]
		public void SessionsDeletePostsTheTickedSessions()
		{
			ClientScript page = Page("var box = add('g_ctl02_Column0_uxCheckBox_RowSelector', { checked: false }); add('s_btnPerformDelete');", "005_Fenvolia/web/Licensing/Sessions.ascx.js");
			page.Run("deleteSessions()");
			Assert.Equal("", page.Run("clicked.join()").AsString());
			page.Run("box.checked = true; deleteSessions()");
			Assert.Equal("s_btnPerformDelete", page.Run("clicked.join()").AsString());
		}

		/// <summary>The support rep picker's row makes that rep the change or problem settings' default assignee, shown by name, and closes.</summary>
		[Fact]
		public void SupportRepPickerSetsTheDefaultAssignee()
		{
			ClientScript page = Page(@"
				var field = new El('b_uxHiddenField_DefaultAssignee'), label = new El('b_uxLabel_DefaultAssignee');
				window.opener = { document: { querySelector: function (sel) { return sel.indexOf('Hidden') > 0 ? field : label; } } };");
			page.Run("selectSupportRep('7', 'Pat Lee', 'Support', 'pat@example.com')");
			Assert.Equal("7|Pat Lee|true", page.Run("field.value + '|' + label.innerText + '|' + closed").AsString());
		}
	}
}
