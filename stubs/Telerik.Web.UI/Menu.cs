// Stand-in for the outside library Telerik.Web.UI, written for this build on Linux.
// Menus, context menus, the tool bar and the panel bar: nested lists of links; a click on an
// entry that posts back raises ItemClick.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Telerik.Web.UI
{
	/// <summary>Skin settings shared by the controls; kept, not drawn.</summary>
	public abstract class RadWebControl : WebControl
	{
		protected RadWebControl() { }
		protected RadWebControl(HtmlTextWriterTag tag) : base(tag) { }
		public string Skin { get { return (string)ViewState["Skin"] ?? ""; } set { ViewState["Skin"] = value; } }
		public bool EnableEmbeddedSkins { get { return (bool?)ViewState["EnableEmbeddedSkins"] ?? true; } set { ViewState["EnableEmbeddedSkins"] = value; } }
	}

	public class RadMenuItem : ControlItem
	{
		private RadMenuItemCollection items;
		public RadMenuItem() { }
		public RadMenuItem(string text) { Text = text; }
		public RadMenuItem(string text, string navigateUrl) { Text = text; NavigateUrl = navigateUrl; }

		public RadMenuItemCollection Items { get { return items ?? (items = new RadMenuItemCollection(this)); } }
		internal override IItemList ChildList { get { return Items; } }
		public bool IsSeparator { get { return Get("IsSeparator", false); } set { Set("IsSeparator", value); } }
		public bool PostBack { get { return Get("PostBack", true); } set { Set("PostBack", value); } }
		public RadMenu Menu { get { return RootControl as RadMenu; } }
	}

	public class RadMenuItemCollection : ItemList<RadMenuItem>
	{
		public RadMenuItemCollection(Control owner) : base(owner) { }
	}

	public class RadMenuEventArgs : EventArgs
	{
		public RadMenuEventArgs(RadMenuItem item) { Item = item; }
		public RadMenuItem Item { get; private set; }
	}

	public delegate void RadMenuEventHandler(object sender, RadMenuEventArgs e);

	[ParseChildren(true), PersistChildren(false)]
	public class RadMenu : HierarchicalDataBoundControl, IPostBackEventHandler
	{
		private RadMenuItemCollection items;

		[PersistenceMode(PersistenceMode.InnerProperty)]
		public RadMenuItemCollection Items { get { return items ?? (items = new RadMenuItemCollection(this)); } }

		public string Skin { get { return (string)ViewState["Skin"] ?? ""; } set { ViewState["Skin"] = value; } }
		public bool EnableEmbeddedSkins { get { return (bool?)ViewState["EnableEmbeddedSkins"] ?? true; } set { ViewState["EnableEmbeddedSkins"] = value; } }
		public string OnClientItemClicked { get { return (string)ViewState["OnClientItemClicked"] ?? ""; } set { ViewState["OnClientItemClicked"] = value; } }
		public string DataTextField { get { return (string)ViewState["DataTextField"] ?? "Text"; } set { ViewState["DataTextField"] = value; } }
		public string DataValueField { get { return (string)ViewState["DataValueField"] ?? "Value"; } set { ViewState["DataValueField"] = value; } }
		public string DataNavigateUrlField { get { return (string)ViewState["DataNavigateUrlField"] ?? "NavigateUrl"; } set { ViewState["DataNavigateUrlField"] = value; } }

		public event RadMenuEventHandler ItemClick;
		public event RadMenuEventHandler ItemDataBound;

		public IList<RadMenuItem> GetAllItems() { return ItemList.Flatten(Items).Cast<RadMenuItem>().ToList(); }
		public RadMenuItem FindItemByValue(string value) { return Items.Find(i => i.Value == value); }
		public RadMenuItem FindItemByText(string text) { return Items.Find(i => i.Text == text); }

		/// <summary>Builds the items from hierarchical data (an XmlDataSource: each element an item, its attributes the fields).</summary>
		protected override void PerformDataBinding()
		{
			base.PerformDataBinding();
			HierarchicalDataSourceView view = GetData("");
			if (view == null) return;
			Items.Clear();
			BindLevel(view.Select(), Items);
		}

		private void BindLevel(IHierarchicalEnumerable data, RadMenuItemCollection into)
		{
			if (data == null) return;
			foreach (object record in data)
			{
				IHierarchyData h = data.GetHierarchyData(record);
				object item = h == null ? record : h.Item;
				var menuItem = new RadMenuItem
				{
					Text = ItemList.Field(item, DataTextField) ?? "",
					Value = ItemList.Field(item, DataValueField) ?? "",
					NavigateUrl = ItemList.Field(item, DataNavigateUrlField) ?? "",
					ImageUrl = ItemList.Field(item, "ImageUrl") ?? "",
					Target = ItemList.Field(item, "Target") ?? "",
					ToolTip = ItemList.Field(item, "ToolTip") ?? "",
					DataItem = item
				};
				menuItem.IsSeparator = string.Equals(ItemList.Field(item, "IsSeparator"), "true", StringComparison.OrdinalIgnoreCase);
				into.Add(menuItem);
				if (ItemDataBound != null) ItemDataBound(this, new RadMenuEventArgs(menuItem));
				if (h != null && h.HasChildren) BindLevel(h.GetChildren(), menuItem.Items);
				menuItem.DataItem = null;
			}
		}

		protected override object SaveViewState() { return new Pair(base.SaveViewState(), Items.SaveItems()); }

		protected override void LoadViewState(object savedState)
		{
			var pair = savedState as Pair;
			if (pair == null) { base.LoadViewState(savedState); return; }
			base.LoadViewState(pair.First);
			Items.LoadItems(pair.Second);
		}

		/// <summary>Argument: the path of the clicked item.</summary>
		public virtual void RaisePostBackEvent(string eventArgument)
		{
			RadMenuItem item = (RadMenuItem)ItemList.ByPath(Items, eventArgument);
			if (item != null && ItemClick != null) ItemClick(this, new RadMenuEventArgs(item));
		}

		protected override HtmlTextWriterTag TagKey { get { return HtmlTextWriterTag.Div; } }

		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);
			ClientScript.ClientObjects(this);
		}

		protected override void AddAttributesToRender(HtmlTextWriter writer)
		{
			writer.AddAttribute("data-radclient", "menu");
			base.AddAttributesToRender(writer);
		}

		/// <summary>The link of one item: a postback with its path, unless it navigates.</summary>
		internal virtual string ItemHref(RadMenuItem item)
		{
			return item.PostBack ? Page.ClientScript.GetPostBackClientHyperlink(this, item.Path) : null;
		}

		protected override void RenderContents(HtmlTextWriter w) { RenderItems(w, Items); }

		private void RenderItems(HtmlTextWriter w, RadMenuItemCollection list)
		{
			if (list.Count == 0) return;
			w.RenderBeginTag(HtmlTextWriterTag.Ul);
			foreach (RadMenuItem item in list.Where(i => i.Visible))
			{
				if (item.Value.Length > 0) w.AddAttribute("data-value", item.Value);
				w.RenderBeginTag(HtmlTextWriterTag.Li);
				if (item.IsSeparator) { w.RenderBeginTag(HtmlTextWriterTag.Hr); w.RenderEndTag(); }
				else if (item.HasContent) item.RenderContent(w);
				else
				{
					// The handler gets null as sender and an argument object whose get_item()
					// offers only get_value and get_text, while Telerik passes the client menu
					// object as sender and full event arguments whose item has its whole client
					// API.
					if (!string.IsNullOrEmpty(OnClientItemClicked))
						w.AddAttribute(HtmlTextWriterAttribute.Onclick, OnClientItemClicked + "(null,{get_item:function(){return {get_value:function(){return '"
							+ ClientScript.Js(item.Value) + "'},get_text:function(){return '" + ClientScript.Js(item.Text) + "'}}}});");
					ItemList.RenderLink(w, item, ItemHref(item));
				}
				// Child items are written as a nested list inside their parent and are never
				// hidden, while Telerik's menu opens such a group only when the pointer rests on
				// the parent item.
				RenderItems(w, item.Items);
				w.RenderEndTag();
			}
			w.RenderEndTag();
		}
	}

	/// <summary>What a context menu is opened on.</summary>
	public abstract class ContextMenuTargetBase { }

	public class ContextMenuElementTarget : ContextMenuTargetBase
	{
		public string ElementID { get; set; }
	}

	public class ContextMenuControlTarget : ContextMenuTargetBase
	{
		public string ControlID { get; set; }
	}

	/// <summary>A menu hidden until the right mouse button is pressed on one of its targets.</summary>
	public class RadContextMenu : RadMenu
	{
		private readonly List<ContextMenuTargetBase> targets = new List<ContextMenuTargetBase>();

		[PersistenceMode(PersistenceMode.InnerProperty)]
		public List<ContextMenuTargetBase> Targets { get { return targets; } }

		/// <summary>The tree whose node the menu was opened on; the choice then goes to it.</summary>
		internal Control PostBackOwner { get; set; }

		internal override string ItemHref(RadMenuItem item)
		{
			if (!item.PostBack) return null;
			if (PostBackOwner == null) return base.ItemHref(item);
			return "javascript:" + ClientScript.PostBack(PostBackOwner,
				"'Menu:'+document.getElementById('" + ClientID + "').getAttribute('data-target')+':" + item.Path + "'");
		}

		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);
			Page.ClientScript.RegisterClientScriptBlock(typeof(RadContextMenu), "show",
				"function radShowMenu(e,id,target){var m=document.getElementById(id);if(!m)return true;m.setAttribute('data-target',target||'');" +
				"m.style.position='absolute';m.style.left=e.pageX+'px';m.style.top=e.pageY+'px';m.style.display='block';" +
				"setTimeout(function(){document.addEventListener('click',function h(){m.style.display='none';document.removeEventListener('click',h);});},0);return false;}", true);
			// $find(ClientID) answers the context menu's client object (ClientScript.ClientObjects): show(e) opens it where the user clicked.
			var script = new System.Text.StringBuilder();
			foreach (ContextMenuTargetBase t in targets)
			{
				string id = t is ContextMenuElementTarget ? ((ContextMenuElementTarget)t).ElementID : ((ContextMenuControlTarget)t).ControlID;
				if (t is ContextMenuControlTarget)
				{
					Control c = NamingContainer.FindControl(id);
					if (c != null) id = c.ClientID;
				}
				script.AppendFormat("(function(){{var el=document.getElementById('{0}');if(el)el.oncontextmenu=function(e){{return radShowMenu(e||window.event,'{1}','{0}');}};}})();", ClientScript.Js(id), ClientID);
			}
			if (script.Length > 0) ClientScript.Startup(this, "targets", script.ToString());
		}

		protected override void AddAttributesToRender(HtmlTextWriter writer)
		{
			writer.AddStyleAttribute(HtmlTextWriterStyle.Display, "none");
			writer.AddAttribute("data-target", "");
			base.AddAttributesToRender(writer);
		}
	}

	public abstract class RadToolBarItem : ControlItem
	{
		public bool IsSeparator { get { return Get("IsSeparator", false); } set { Set("IsSeparator", value); } }
		public bool PostBack { get { return Get("PostBack", true); } set { Set("PostBack", value); } }
	}

	public class RadToolBarButton : RadToolBarItem
	{
		public RadToolBarButton() { }
		public RadToolBarButton(string text) { Text = text; }
		public string CommandName { get { return Get("CommandName", ""); } set { Set("CommandName", value); } }
	}

	public class RadToolBarItemCollection : ItemList<RadToolBarItem>
	{
		public RadToolBarItemCollection(Control owner) : base(owner) { }
	}

	public class RadToolBarEventArgs : EventArgs
	{
		public RadToolBarEventArgs(RadToolBarItem item) { Item = item; }
		public RadToolBarItem Item { get; private set; }
	}

	public delegate void RadToolBarEventHandler(object sender, RadToolBarEventArgs e);

	[ParseChildren(true), PersistChildren(false)]
	public class RadToolBar : RadWebControl, IPostBackEventHandler
	{
		private RadToolBarItemCollection items;

		public RadToolBar() : base(HtmlTextWriterTag.Div) { }

		[PersistenceMode(PersistenceMode.InnerProperty)]
		public RadToolBarItemCollection Items { get { return items ?? (items = new RadToolBarItemCollection(this)); } }

		public event RadToolBarEventHandler ButtonClick;

		/// <summary>A client function called with the clicked button (its value and text), before its link.</summary>
		public string OnClientButtonClicked { get { return (string)ViewState["OnClientButtonClicked"] ?? ""; } set { ViewState["OnClientButtonClicked"] = value; } }

		protected override object SaveViewState() { return new Pair(base.SaveViewState(), Items.SaveItems()); }

		protected override void LoadViewState(object savedState)
		{
			var pair = savedState as Pair;
			if (pair == null) { base.LoadViewState(savedState); return; }
			base.LoadViewState(pair.First);
			Items.LoadItems(pair.Second);
		}

		void IPostBackEventHandler.RaisePostBackEvent(string eventArgument)
		{
			RadToolBarItem item = (RadToolBarItem)ItemList.ByPath(Items, eventArgument);
			if (item != null && ButtonClick != null) ButtonClick(this, new RadToolBarEventArgs(item));
		}

		protected override void RenderContents(HtmlTextWriter w)
		{
			foreach (RadToolBarItem item in Items.Where(i => i.Visible))
			{
				// A separator is written here as plain " | " text between the links, not as the
				// separator element Telerik's tool bar renders.
				if (item.IsSeparator) { w.Write(" | "); continue; }
				// As with the menu, the handler gets null as sender and an item that offers only
				// get_value and get_text, where Telerik passes the tool bar client object and a
				// full client button.
				if (!string.IsNullOrEmpty(OnClientButtonClicked))
					item.Attributes["onclick"] = OnClientButtonClicked + "(null,{get_item:function(){return {get_value:function(){return '"
						+ ClientScript.Js(item.Value) + "'},get_text:function(){return '" + ClientScript.Js(item.Text) + "'}}}});";
				ItemList.RenderLink(w, item, item.PostBack ? Page.ClientScript.GetPostBackClientHyperlink(this, item.Path) : null);
				item.Attributes.Remove("onclick");
				w.Write(" ");
			}
		}
	}

	public class RadPanelItem : ControlItem
	{
		private RadPanelItemCollection items;
		public RadPanelItem() { }
		public RadPanelItem(string text) { Text = text; }
		public RadPanelItem(string text, string navigateUrl) { Text = text; NavigateUrl = navigateUrl; }

		public RadPanelItemCollection Items { get { return items ?? (items = new RadPanelItemCollection(this)); } }
		internal override IItemList ChildList { get { return Items; } }
		public bool Expanded { get { return Get("Expanded", false); } set { Set("Expanded", value); } }
		public bool PreventCollapse { get { return Get("PreventCollapse", false); } set { Set("PreventCollapse", value); } }
		public Unit ChildGroupHeight { get { return Get("ChildGroupHeight", Unit.Empty); } set { Set("ChildGroupHeight", value); } }
	}

	public class RadPanelItemCollection : ItemList<RadPanelItem>
	{
		public RadPanelItemCollection(Control owner) : base(owner) { }
	}

	/// <summary>Headers with their child items below; a header opens or closes its group on the client.</summary>
	[ParseChildren(true), PersistChildren(false)]
	public class RadPanelBar : RadWebControl
	{
		private RadPanelItemCollection items;

		public RadPanelBar() : base(HtmlTextWriterTag.Div) { }

		[PersistenceMode(PersistenceMode.InnerProperty)]
		public RadPanelItemCollection Items { get { return items ?? (items = new RadPanelItemCollection(this)); } }

		protected override object SaveViewState() { return new Pair(base.SaveViewState(), Items.SaveItems()); }

		protected override void LoadViewState(object savedState)
		{
			var pair = savedState as Pair;
			if (pair == null) { base.LoadViewState(savedState); return; }
			base.LoadViewState(pair.First);
			Items.LoadItems(pair.Second);
		}

		protected override void RenderContents(HtmlTextWriter w) { RenderItems(w, Items, true, Unit.Empty); }

		private static void RenderItems(HtmlTextWriter w, RadPanelItemCollection list, bool shown, Unit height)
		{
			if (list.Count == 0) return;
			if (!shown) w.AddStyleAttribute(HtmlTextWriterStyle.Display, "none");
			if (!height.IsEmpty) { w.AddStyleAttribute(HtmlTextWriterStyle.Height, height.ToString()); w.AddStyleAttribute(HtmlTextWriterStyle.Overflow, "auto"); }
			w.RenderBeginTag(HtmlTextWriterTag.Ul);
			foreach (RadPanelItem item in list.Where(i => i.Visible))
			{
				if (!item.Height.IsEmpty) w.AddStyleAttribute(HtmlTextWriterStyle.Height, item.Height.ToString());
				w.RenderBeginTag(HtmlTextWriterTag.Li);
				if (item.Items.Count > 0 && !item.PreventCollapse)
					item.Attributes["onclick"] = "var u=this.parentNode.getElementsByTagName('ul')[0];if(u)u.style.display=u.style.display=='none'?'':'none';";
				// A panel item's link never posts back here, and the bar has no server ItemClick
				// event, while Telerik's panel items can post back and raise ItemClick.
				ItemList.RenderLink(w, item, null);
				item.Attributes.Remove("onclick");
				item.RenderContent(w);
				RenderItems(w, item.Items, item.Expanded || item.PreventCollapse, item.ChildGroupHeight);
				w.RenderEndTag();
			}
			w.RenderEndTag();
		}
	}
}
