// Stand-in for the outside library Telerik.Web.UI, written for this build on Linux.
// RadTabStrip with RadMultiPage: a row of tabs that shows one page view at a time. The chosen
// tab goes back in a hidden field; AutoPostBack tabs also raise TabClick.
using System;
using System.Collections.Specialized;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Telerik.Web.UI
{
	/// <summary>
	/// Keeps the chosen tab as an index in the strip's view state; setting it also selects a page
	/// view in the multipage that MultiPageID names in the strip's naming container. That page view
	/// is the one the tab's PageViewID names, else the one at the same index. Each tab click writes
	/// the index into a hidden field and hides the other page views in the browser, and with
	/// AutoPostBack it posts back so that RaisePostBackEvent raises TabClick.
	/// </summary>
	public class RadTab : ControlItem
	{
		public RadTab() { }
		public RadTab(string text) { Text = text; }
		public RadTab(string text, string value) { Text = text; Value = value; }
		public string PageViewID { get { return Get("PageViewID", ""); } set { Set("PageViewID", value); } }
		public RadTabStrip TabStrip { get { return Owner as RadTabStrip; } }
		public override bool Selected
		{
			get { return TabStrip != null ? TabStrip.SelectedIndex == Index : base.Selected; }
			set { if (TabStrip != null) { if (value) TabStrip.SelectedIndex = Index; } else base.Selected = value; }
		}
	}

	public class RadTabCollection : ItemList<RadTab>
	{
		public RadTabCollection(Control owner) : base(owner) { }
		public RadTab FindTabByText(string text) { return this.FirstOrDefault(t => t.Text == text); }
		public RadTab FindTabByValue(string value) { return this.FirstOrDefault(t => t.Value == value); }
	}

	public class RadTabStripEventArgs : EventArgs
	{
		public RadTabStripEventArgs(RadTab tab) { Tab = tab; }
		public RadTab Tab { get; private set; }
	}

	public delegate void RadTabStripEventHandler(object sender, RadTabStripEventArgs e);

	[ParseChildren(true), PersistChildren(false)]
	public class RadTabStrip : RadWebControl, IPostBackDataHandler, IPostBackEventHandler
	{
		private RadTabCollection tabs;

		public RadTabStrip() : base(HtmlTextWriterTag.Div) { }

		[PersistenceMode(PersistenceMode.InnerProperty)]
		public RadTabCollection Tabs { get { return tabs ?? (tabs = new RadTabCollection(this)); } }

		public int SelectedIndex
		{
			get { return (int?)ViewState["SelectedIndex"] ?? -1; }
			set { ViewState["SelectedIndex"] = value; RadMultiPage m = MultiPage; if (m != null && value >= 0) m.SelectedIndex = PageIndexOf(value); }
		}

		public RadTab SelectedTab { get { int i = SelectedIndex; return i >= 0 && i < Tabs.Count ? Tabs[i] : null; } }
		public string MultiPageID { get { return (string)ViewState["MultiPageID"] ?? ""; } set { ViewState["MultiPageID"] = value; } }
		public bool AutoPostBack { get { return (bool?)ViewState["AutoPostBack"] ?? false; } set { ViewState["AutoPostBack"] = value; } }
		public string OnClientTabSelected { get { return (string)ViewState["OnClientTabSelected"] ?? ""; } set { ViewState["OnClientTabSelected"] = value; } }

		public event RadTabStripEventHandler TabClick;

		public RadTab FindTabByText(string text) { return Tabs.FirstOrDefault(t => t.Text == text); }
		public RadTab FindTabByValue(string value) { return Tabs.FirstOrDefault(t => t.Value == value); }

		private RadMultiPage MultiPage
		{
			get { return string.IsNullOrEmpty(MultiPageID) || NamingContainer == null ? null : NamingContainer.FindControl(MultiPageID) as RadMultiPage; }
		}

		/// <summary>The page view of a tab: the one its PageViewID names, else the one at its index.</summary>
		private int PageIndexOf(int tabIndex)
		{
			RadMultiPage m = MultiPage;
			if (m == null || tabIndex >= Tabs.Count) return tabIndex;
			string id = Tabs[tabIndex].PageViewID;
			RadPageView view = m.PageViews.FirstOrDefault(v => v.ID == id);
			return view != null ? m.PageViews.IndexOf(view) : tabIndex;
		}

		/// <summary>The hidden field of the chosen tab (named apart from the strip, whose ID $find looks up).</summary>
		private string StateField { get { return UniqueID + "_ClientState"; } }

		/// <summary>The page view of the tab chosen in the markup is shown from the first load.</summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			RadMultiPage m = MultiPage;
			if (m != null && m.SelectedIndex < 0 && SelectedIndex >= 0) m.SelectedIndex = PageIndexOf(SelectedIndex);
		}

		protected override object SaveViewState() { return new Pair(base.SaveViewState(), Tabs.SaveItems()); }

		protected override void LoadViewState(object savedState)
		{
			var pair = savedState as Pair;
			if (pair == null) { base.LoadViewState(savedState); return; }
			base.LoadViewState(pair.First);
			Tabs.LoadItems(pair.Second);
		}

		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);
			if (Page == null) return;
			Page.RegisterRequiresPostBack(this);
			Page.ClientScript.RegisterHiddenField(StateField, SelectedIndex.ToString());
			if (AutoPostBack) Page.ClientScript.GetPostBackEventReference(this, "");
			ClientScript.ClientObjects(this);
		}

		protected override void AddAttributesToRender(HtmlTextWriter writer)
		{
			writer.AddAttribute("data-radclient", "tabs");
			base.AddAttributesToRender(writer);
		}

		public bool LoadPostData(string postDataKey, NameValueCollection postCollection)
		{
			int index;
			if (!int.TryParse(postCollection[StateField], out index) || index == SelectedIndex) return false;
			SelectedIndex = index;
			return false;
		}

		public void RaisePostDataChangedEvent() { }

		public void RaisePostBackEvent(string eventArgument)
		{
			int index;
			if (!int.TryParse(eventArgument, out index) || index < 0 || index >= Tabs.Count) return;
			SelectedIndex = index;
			if (TabClick != null) TabClick(this, new RadTabStripEventArgs(Tabs[index]));
		}

		protected override void RenderContents(HtmlTextWriter w)
		{
			RadMultiPage m = MultiPage;
			w.RenderBeginTag(HtmlTextWriterTag.Ul);
			foreach (RadTab tab in Tabs.Where(t => t.Visible))
			{
				int i = tab.Index;
				string show = "var f=document.getElementsByName('" + StateField + "')[0];if(f)f.value='" + i + "';";
				int pi = PageIndexOf(i);
				if (m != null && pi < m.PageViews.Count)
					show += "var vs=document.getElementById('" + m.ClientID + "').children;for(var k=0;k<vs.length;k++)vs[k].style.display=vs[k].id=='" + m.PageViews[pi].ClientID + "'?'':'none';";
				// The client handler gets null for both arguments in this stub, unlike Telerik,
				// which passes the client tab strip and event arguments that hold the tab.
				if (!string.IsNullOrEmpty(OnClientTabSelected)) show += OnClientTabSelected + "(null,null);";
				if (AutoPostBack) show += Page.ClientScript.GetPostBackEventReference(this, i.ToString()) + ";";
				tab.Attributes["onclick"] = show + "return false;";
				if (i == SelectedIndex) w.AddAttribute(HtmlTextWriterAttribute.Class, "rtsSelected");
				w.RenderBeginTag(HtmlTextWriterTag.Li);
				ItemList.RenderLink(w, tab, tab.NavigateUrl.Length > 0 ? null : "#");
				tab.Attributes.Remove("onclick");
				w.RenderEndTag();
			}
			w.RenderEndTag();
		}
	}

	/// <summary>The pages of a RadTabStrip; all are written, only the selected one shown.</summary>
	[ParseChildren(typeof(RadPageView)), PersistChildren(true)]
	public class RadMultiPage : RadWebControl
	{
		public RadMultiPage() : base(HtmlTextWriterTag.Div) { }

		public int SelectedIndex { get { return (int?)ViewState["SelectedIndex"] ?? -1; } set { ViewState["SelectedIndex"] = value; } }

		/// <summary>
		/// Each call builds a new list from the child controls, so adding to it adds no page view
		/// in this stub, unlike Telerik, whose PageViews.Add does.
		/// </summary>
		public System.Collections.Generic.IList<RadPageView> PageViews { get { return Controls.OfType<RadPageView>().ToList(); } }

		public RadPageView SelectedPageView
		{
			get { var v = PageViews; return SelectedIndex >= 0 && SelectedIndex < v.Count ? v[SelectedIndex] : null; }
		}

		public RadPageView FindPageViewByID(string id) { return PageViews.FirstOrDefault(v => v.ID == id); }

		protected override void RenderContents(HtmlTextWriter w)
		{
			RadPageView selected = SelectedPageView;
			foreach (RadPageView view in PageViews)
			{
				view.Shown = view == selected;
				view.RenderControl(w);
			}
		}
	}

	[ParseChildren(false), PersistChildren(true)]
	public class RadPageView : RadWebControl
	{
		public RadPageView() : base(HtmlTextWriterTag.Div) { }
		internal bool Shown = true;
		public bool Selected
		{
			get { var m = Parent as RadMultiPage; return m == null || m.SelectedPageView == this; }
			set { var m = Parent as RadMultiPage; if (m != null && value) m.SelectedIndex = m.PageViews.IndexOf(this); }
		}

		protected override void AddAttributesToRender(HtmlTextWriter writer)
		{
			if (!Shown) writer.AddStyleAttribute(HtmlTextWriterStyle.Display, "none");
			base.AddAttributesToRender(writer);
		}
	}
}
