// Stand-in for the outside library Telerik.Web.UI, written for this build on Linux.
// RadTreeView: a tree of nodes rendered as nested lists; clicks, expands, edits, drops and
// context-menu choices come back as postbacks and are raised as events. A node of the WebService
// expand mode loads its children through the same server expansion (NodeExpand) as the
// ServerSide and ServerSideCallBack modes, not through WebServiceSettings' web method.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Telerik.Web.UI
{
	/// <summary>
	/// Renders nodes as nested lists whose links and handlers post back an action with a node's
	/// path, which RaisePostBackEvent splits and resolves to raise the matching event. Before that,
	/// LoadPostData selects a clicked node, applies moves made in the browser and sets each
	/// checkable node's checked state from the posted checkbox paths. ByPath looks moved nodes up
	/// by their posted paths first, so paths sent before a move still find them. Data binding makes
	/// one node per record and nests it under the record whose DataFieldID equals its
	/// DataFieldParentID, else at the root. View state keeps the nodes and the context menus'
	/// settings and items.
	/// </summary>
	public enum TreeNodeExpandMode { ClientSide, ServerSide, ServerSideCallBack, WebService }
	public enum RadTreeViewDropPosition { Over, Above, Below }

	public class RadTreeNode : ControlItem
	{
		private RadTreeNodeCollection nodes;

		public RadTreeNode() { }
		public RadTreeNode(string text) { Text = text; }
		public RadTreeNode(string text, string value) { Text = text; Value = value; }
		public RadTreeNode(string text, string value, string navigateUrl) : this(text, value) { NavigateUrl = navigateUrl; }

		public RadTreeNodeCollection Nodes { get { return nodes ?? (nodes = new RadTreeNodeCollection(this)); } }
		internal override IItemList ChildList { get { return Nodes; } }

		public string Category { get { return Get("Category", ""); } set { Set("Category", value); } }
		public string ContextMenuID { get { return Get("ContextMenuID", ""); } set { Set("ContextMenuID", value); } }
		public string ContentCssClass { get { return Get("ContentCssClass", ""); } set { Set("ContentCssClass", value); } }
		public string ExpandedImageUrl { get { return Get("ExpandedImageUrl", ""); } set { Set("ExpandedImageUrl", value); } }
		public string SelectedImageUrl { get { return Get("SelectedImageUrl", ""); } set { Set("SelectedImageUrl", value); } }
		public bool AllowDrag { get { return Get("AllowDrag", true); } set { Set("AllowDrag", value); } }
		public bool AllowDrop { get { return Get("AllowDrop", true); } set { Set("AllowDrop", value); } }
		public bool AllowEdit { get { return Get("AllowEdit", true); } set { Set("AllowEdit", value); } }
		public bool Checkable { get { return Get("Checkable", true); } set { Set("Checkable", value); } }
		public bool Checked { get { return Get("Checked", false); } set { Set("Checked", value); } }
		public bool Expanded { get { return Get("Expanded", false); } set { Set("Expanded", value); } }
		public bool PostBack { get { return Get("PostBack", true); } set { Set("PostBack", value); } }
		/// <summary>Selecting a node of a tree without MultipleSelect unselects the tree's other nodes, as the control does.</summary>
		public override bool Selected { get { return base.Selected; } set { if (value && TreeView != null && !TreeView.MultipleSelect) TreeView.ClearSelectedNodes(); base.Selected = value; } }
		public TreeNodeExpandMode ExpandMode { get { return Get("ExpandMode", TreeNodeExpandMode.ClientSide); } set { Set("ExpandMode", value); } }

		/// <summary>Content from the markup shown in the node, as Telerik's NodeTemplate (else the tree's): each node makes its own controls, which it finds by their IDs.</summary>
		[PersistenceMode(PersistenceMode.InnerProperty)]
		public ITemplate NodeTemplate { get; set; }

		protected override void CreateChildControls()
		{
			base.CreateChildControls();
			ITemplate template = NodeTemplate ?? (TreeView == null ? null : TreeView.NodeTemplate);
			if (template != null) template.InstantiateIn(this);
		}

		internal void BindTemplate() { EnsureChildControls(); foreach (Control c in Controls) if (!(c is ControlItem)) c.DataBind(); }

		public RadTreeNode ParentNode { get { return Owner as RadTreeNode; } }
		public RadTreeView TreeView { get { return RootControl as RadTreeView; } }
		public int Level { get { return ParentNode == null ? 0 : ParentNode.Level + 1; } }

		public void ExpandParentNodes() { for (RadTreeNode p = ParentNode; p != null; p = p.ParentNode) p.Expanded = true; }

		public bool IsAncestorOf(RadTreeNode node)
		{
			for (RadTreeNode p = node == null ? null : node.ParentNode; p != null; p = p.ParentNode) if (p == this) return true;
			return false;
		}

		public void Remove() { if (OwnerList != null) OwnerList.Detach(this); }

		public void InsertBefore(RadTreeNode node) { Place(node, 0); }
		public void InsertAfter(RadTreeNode node) { Place(node, 1); }

		private void Place(RadTreeNode node, int offset)
		{
			var list = (ItemList<RadTreeNode>)OwnerList;
			node.Remove();
			list.Insert(list.IndexOf(this) + offset, node);
		}

		public IList<RadTreeNode> GetAllNodes() { return ItemList.Flatten(Nodes).Cast<RadTreeNode>().ToList(); }

		/// <summary>The texts from the root down to this node, joined by the separator.</summary>
		public string GetFullPath(string separator) { return ParentNode == null ? Text : ParentNode.GetFullPath(separator) + separator + Text; }
	}

	public class RadTreeNodeCollection : ItemList<RadTreeNode>
	{
		public RadTreeNodeCollection(Control owner) : base(owner) { }
		public RadTreeNode FindNodeByValue(string value) { return FindNearest(n => n.Value == value); }
		public RadTreeNode FindNodeByText(string text) { return FindNearest(n => n.Text == text); }

		/// <summary>
		/// The first node of this collection that passes the test, else the first one below, the nearer levels first:
		/// a node's own children are found before their namesakes deeper down (an event's recipients repeat the events' values).
		/// </summary>
		private RadTreeNode FindNearest(Func<RadTreeNode, bool> test)
		{
			for (IEnumerable<RadTreeNode> level = this; level.Any(); level = level.SelectMany(n => n.Nodes).ToList())
			{
				RadTreeNode found = level.FirstOrDefault(test);
				if (found != null) return found;
			}
			return null;
		}
	}

	public class RadTreeNodeEventArgs : EventArgs
	{
		public RadTreeNodeEventArgs(RadTreeNode node) { Node = node; }
		public RadTreeNode Node { get; private set; }
	}

	public class RadTreeNodeEditEventArgs : RadTreeNodeEventArgs
	{
		public RadTreeNodeEditEventArgs(RadTreeNode node, string text) : base(node) { Text = text; }
		public string Text { get; private set; }
	}

	public class RadTreeNodeDragDropEventArgs : EventArgs
	{
		public RadTreeNode SourceDragNode { get; internal set; }
		public RadTreeNode DestDragNode { get; internal set; }
		public RadTreeViewDropPosition DropPosition { get; internal set; }
		public IList<RadTreeNode> DraggedNodes { get; internal set; }
		public string HtmlElementID { get; internal set; }
	}

	public class RadTreeViewContextMenuEventArgs : RadTreeNodeEventArgs
	{
		public RadTreeViewContextMenuEventArgs(RadTreeNode node, RadMenuItem item) : base(node) { MenuItem = item; }
		public RadMenuItem MenuItem { get; private set; }
	}

	public delegate void RadTreeViewEventHandler(object sender, RadTreeNodeEventArgs e);
	public delegate void RadTreeViewEditEventHandler(object sender, RadTreeNodeEditEventArgs e);
	public delegate void RadTreeViewDragDropEventHandler(object sender, RadTreeNodeDragDropEventArgs e);
	public delegate void RadTreeViewContextMenuEventHandler(object sender, RadTreeViewContextMenuEventArgs e);

	/// <summary>Where a WebService expand mode node asks for its children.</summary>
	public class TreeViewWebServiceSettings
	{
		public string Path { get; set; }
		public string Method { get; set; }
	}

	/// <summary>Binds a node's property to a field of its data item (of the properties, the expand mode).</summary>
	public class RadTreeNodeBinding
	{
		public string ExpandModeField { get; set; }
	}

	/// <summary>A context menu of a tree; nodes name it by ID in ContextMenuID.</summary>
	public class RadTreeViewContextMenu : RadContextMenu { }

	[ParseChildren(true), PersistChildren(false)]
	public class RadTreeView : DataBoundControl, IPostBackEventHandler, IPostBackDataHandler
	{
		private RadTreeNodeCollection nodes;
		private readonly List<RadTreeViewContextMenu> contextMenus = new List<RadTreeViewContextMenu>();

		public RadTreeView() { WebServiceSettings = new TreeViewWebServiceSettings(); }

		[PersistenceMode(PersistenceMode.InnerProperty)]
		public RadTreeNodeCollection Nodes { get { return nodes ?? (nodes = new RadTreeNodeCollection(this)); } }

		/// <summary>Content from the markup shown in each node that has no NodeTemplate of its own, nodes made in code included (Telerik's NodeTemplate).</summary>
		[PersistenceMode(PersistenceMode.InnerProperty)]
		public ITemplate NodeTemplate { get; set; }

		[PersistenceMode(PersistenceMode.InnerProperty)]
		public List<RadTreeViewContextMenu> ContextMenus { get { return contextMenus; } }

		[PersistenceMode(PersistenceMode.InnerProperty)]
		public TreeViewWebServiceSettings WebServiceSettings { get; private set; }

		private readonly List<RadTreeNodeBinding> dataBindings = new List<RadTreeNodeBinding>();
		[PersistenceMode(PersistenceMode.InnerProperty)]
		public List<RadTreeNodeBinding> DataBindings { get { return dataBindings; } }

		private T Prop<T>(string key, T fallback) { object v = ViewState[key]; return v == null ? fallback : (T)v; }
		public bool CheckBoxes { get { return Prop("CheckBoxes", false); } set { ViewState["CheckBoxes"] = value; } }
		public bool MultipleSelect { get { return Prop("MultipleSelect", false); } set { ViewState["MultipleSelect"] = value; } }
		public bool EnableDragAndDrop { get { return Prop("EnableDragAndDrop", false); } set { ViewState["EnableDragAndDrop"] = value; } }
		public bool AllowNodeEditing { get { return Prop("AllowNodeEditing", false); } set { ViewState["AllowNodeEditing"] = value; } }
		public string DataTextField { get { return Prop("DataTextField", ""); } set { ViewState["DataTextField"] = value; } }
		public string DataValueField { get { return Prop("DataValueField", ""); } set { ViewState["DataValueField"] = value; } }
		public string DataNavigateUrlField { get { return Prop("DataNavigateUrlField", ""); } set { ViewState["DataNavigateUrlField"] = value; } }
		public string DataFieldID { get { return Prop("DataFieldID", ""); } set { ViewState["DataFieldID"] = value; } }
		public string DataFieldParentID { get { return Prop("DataFieldParentID", ""); } set { ViewState["DataFieldParentID"] = value; } }
		public string OnClientNodeClicking { get { return Prop("OnClientNodeClicking", ""); } set { ViewState["OnClientNodeClicking"] = value; } }
		public string OnClientNodeClicked { get { return Prop("OnClientNodeClicked", ""); } set { ViewState["OnClientNodeClicked"] = value; } }
		/// <summary>Client handler of a node's checkbox once ticked or unticked (args: the node, as OnClientNodeClicking's).</summary>
		public string OnClientNodeChecked { get { return Prop("OnClientNodeChecked", ""); } set { ViewState["OnClientNodeChecked"] = value; } }
		/// <summary>Client handler of a drop before it posts (args: source and destination nodes, drop position, cancel); the nodes it moves between trackChanges and commitChanges are moved here before the page loads, as Telerik's client state moves them.</summary>
		public string OnClientNodeDropping { get { return Prop("OnClientNodeDropping", ""); } set { ViewState["OnClientNodeDropping"] = value; } }
		private readonly Dictionary<string, RadTreeNode> moved = new Dictionary<string, RadTreeNode>();
		private RadTreeNode ByPath(string path) { RadTreeNode n; return moved.TryGetValue(path, out n) ? n : (RadTreeNode)ItemList.ByPath(Nodes, path); }

		public event RadTreeViewEventHandler NodeClick;
		public event RadTreeViewEventHandler NodeExpand;
		public event RadTreeViewEventHandler NodeCollapse;
		public event RadTreeViewEventHandler NodeDataBound;
		public event RadTreeViewEditEventHandler NodeEdit;
		public event RadTreeViewDragDropEventHandler NodeDrop;
		public event RadTreeViewContextMenuEventHandler ContextMenuItemClick;

		public IList<RadTreeNode> GetAllNodes() { return ItemList.Flatten(Nodes).Cast<RadTreeNode>().ToList(); }
		public IList<RadTreeNode> SelectedNodes { get { return GetAllNodes().Where(n => n.Selected).ToList(); } }
		public IList<RadTreeNode> CheckedNodes { get { return GetAllNodes().Where(n => n.Checked).ToList(); } }
		public RadTreeNode SelectedNode { get { return GetAllNodes().FirstOrDefault(n => n.Selected); } }
		public string SelectedValue { get { RadTreeNode n = SelectedNode; return n == null ? "" : n.Value; } }

		public RadTreeNode FindNodeByValue(string value) { return Nodes.FindNodeByValue(value); }
		public RadTreeNode FindNodeByText(string text) { return Nodes.FindNodeByText(text); }
		public RadTreeNode FindNodeByAttribute(string name, string value) { return GetAllNodes().FirstOrDefault(n => n.Attributes[name] == value); }
		public void ClearSelectedNodes() { foreach (RadTreeNode n in GetAllNodes()) n.Selected = false; }
		public void ExpandAllNodes() { foreach (RadTreeNode n in GetAllNodes()) n.Expanded = true; }
		public void CollapseAllNodes() { foreach (RadTreeNode n in GetAllNodes()) n.Expanded = false; }

		/// <summary>Builds the nodes from the data: one node a record, placed under its parent when DataFieldID and DataFieldParentID are set.</summary>
		protected override void PerformDataBinding(IEnumerable data)
		{
			base.PerformDataBinding(data);
			// With no data the tree's own nodes stay, and DataBind binds what their templates hold (as Telerik binds static nodes' templates).
			if (data == null) { foreach (RadTreeNode n in GetAllNodes()) n.BindTemplate(); return; }
			Nodes.Clear();
			var byId = new Dictionary<string, RadTreeNode>();
			var pending = new List<KeyValuePair<RadTreeNode, string>>();
			foreach (object record in data)
			{
				var node = new RadTreeNode
				{
					Text = ItemList.Field(record, DataTextField) ?? Convert.ToString(record),
					Value = ItemList.Field(record, DataValueField) ?? "",
					NavigateUrl = ItemList.Field(record, DataNavigateUrlField) ?? "",
					DataItem = record
				};
				foreach (RadTreeNodeBinding binding in dataBindings)
				{
					string mode = ItemList.Field(record, binding.ExpandModeField);
					if (mode != null) node.ExpandMode = (TreeNodeExpandMode)Enum.Parse(typeof(TreeNodeExpandMode), mode);
				}
				string id = ItemList.Field(record, DataFieldID);
				if (id != null) byId[id] = node;
				pending.Add(new KeyValuePair<RadTreeNode, string>(node, ItemList.Field(record, DataFieldParentID)));
			}
			foreach (var p in pending)
			{
				RadTreeNode parent;
				if (p.Value != null && byId.TryGetValue(p.Value, out parent) && parent != p.Key) parent.Nodes.Add(p.Key);
				else Nodes.Add(p.Key);
			}
			foreach (var p in pending)
			{
				if (NodeDataBound != null) NodeDataBound(this, new RadTreeNodeEventArgs(p.Key));
				p.Key.DataItem = null;
			}
		}

		/// <summary>Keeps the nodes and the context menus (with their items) between requests.</summary>
		protected override object SaveViewState()
		{
			object menus = contextMenus.Select(m => new object[] { m.GetType().AssemblyQualifiedName, m.ID, m.Skin, m.EnableEmbeddedSkins, m.OnClientItemClicked, m.Items.SaveItems() }).ToArray();
			return new Triplet(base.SaveViewState(), Nodes.SaveItems(), menus);
		}

		protected override void LoadViewState(object savedState)
		{
			var saved = savedState as Triplet;
			if (saved == null) { base.LoadViewState(savedState); return; }
			base.LoadViewState(saved.First);
			Nodes.LoadItems(saved.Second);
			foreach (object[] m in (object[])saved.Third)
			{
				RadTreeViewContextMenu menu = contextMenus.FirstOrDefault(x => x.ID == (string)m[1]);
				if (menu == null)
				{
					menu = (RadTreeViewContextMenu)Activator.CreateInstance(Type.GetType((string)m[0], true));
					menu.ID = (string)m[1];
					contextMenus.Add(menu);
				}
				menu.Skin = (string)m[2];
				menu.EnableEmbeddedSkins = (bool)m[3];
				menu.OnClientItemClicked = (string)m[4];
				menu.Items.LoadItems(m[5]);
			}
		}

		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);
			if (Page == null) return;
			Page.RegisterRequiresPostBack(this);
			Page.ClientScript.GetPostBackEventReference(this, "");
			foreach (RadTreeViewContextMenu menu in contextMenus) if (menu.Parent == null) Controls.Add(menu);
			ClientScript.ClientObjects(this);
			// The arguments of OnClientNodeClicking and OnClientNodeChecked: the clicked or ticked node (text, value, category, expanded)
			// and its tree, as the handlers use them; a cancelled click does not post back.
			if (!string.IsNullOrEmpty(OnClientNodeClicking) || !string.IsNullOrEmpty(OnClientNodeChecked))
				Page.ClientScript.RegisterClientScriptBlock(typeof(RadTreeView), "nodeArgs",
					"function radTreeNodeArgs(span){var li=span.parentNode,t=li;while(t&&t.tagName!='DIV')t=t.parentNode;" +
					"var view={get_element:function(){return t},get_id:function(){return t.id}};" +
					"var node={get_element:function(){return li},get_treeView:function(){return view},get_text:function(){return span.textContent}," +
					"get_value:function(){return span.getAttribute('data-value')},get_category:function(){return span.getAttribute('data-category')}," +
					"get_expanded:function(){var u=li.getElementsByTagName('ul')[0];return !!u&&u.style.display!='none'}," +
					"set_expanded:function(e){var u=li.getElementsByTagName('ul')[0],a=li.firstChild;if(!u)return;u.style.display=e?'':'none';if(a&&a.tagName=='A')a.innerHTML=e?'-':'+';}};" +
					"return {_c:false,get_node:function(){return node},get_domEvent:function(){return window.event},set_cancel:function(c){this._c=c},get_cancel:function(){return this._c}};}", true);
		}

		bool IPostBackDataHandler.LoadPostData(string postDataKey, NameValueCollection postCollection)
		{
			// A clicked node is selected before the page loads, as Telerik's posted client state selects it.
			RadTreeNode clicked = postCollection["__EVENTTARGET"] == UniqueID && (postCollection["__EVENTARGUMENT"] ?? "").StartsWith("Click:") ? (RadTreeNode)ItemList.ByPath(Nodes, postCollection["__EVENTARGUMENT"].Substring(6)) : null;
			if (clicked != null) { if (!MultipleSelect) ClearSelectedNodes(); clicked.Selected = true; }
			// Moves made by the client ("source>destination", added last under it), found by the paths they had when posted.
			foreach (string move in (postCollection[UniqueID + "$moves"] ?? "").Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries))
			{
				string[] m = move.Split('>');
				RadTreeNode source = ByPath(m[0]), dest = ByPath(m[1]);
				if (source == null || dest == null || source == dest || source.IsAncestorOf(dest)) continue;
				moved[m[0]] = source; moved[m[1]] = dest;
				source.Remove();
				dest.Nodes.Add(source);
			}
			if (!CheckBoxes) return false;
			var posted = new HashSet<string>((postCollection.GetValues(UniqueID + "$check") ?? new string[0]));
			foreach (RadTreeNode n in GetAllNodes()) if (n.Checkable) n.Checked = posted.Contains(n.Path);
			return false;
		}

		void IPostBackDataHandler.RaisePostDataChangedEvent() { }

		/// <summary>Arguments: Click:path, Expand:path, Collapse:path, Edit:path:text, Drop:source:dest:position, Menu:path:itemPath.</summary>
		void IPostBackEventHandler.RaisePostBackEvent(string eventArgument)
		{
			string[] a = eventArgument.Split(new[] { ':' }, 3);
			RadTreeNode node = ByPath(a[1]);
			if (node == null) return;
			switch (a[0])
			{
				case "Click":
					if (!MultipleSelect) ClearSelectedNodes();
					node.Selected = true;
					if (NodeClick != null) NodeClick(this, new RadTreeNodeEventArgs(node));
					break;
				case "Expand":
					node.Expanded = true;
					if (NodeExpand != null && node.Nodes.Count == 0) NodeExpand(this, new RadTreeNodeEventArgs(node));
					break;
				case "Collapse":
					node.Expanded = false;
					if (NodeCollapse != null) NodeCollapse(this, new RadTreeNodeEventArgs(node));
					break;
				case "Edit":
					if (NodeEdit != null) NodeEdit(this, new RadTreeNodeEditEventArgs(node, a.Length > 2 ? a[2] : ""));
					break;
				case "Drop":
					string[] d = a[2].Split(':');
					var args = new RadTreeNodeDragDropEventArgs
					{
						SourceDragNode = node,
						DestDragNode = ByPath(d[0]),
						DropPosition = (RadTreeViewDropPosition)Enum.Parse(typeof(RadTreeViewDropPosition), d.Length > 1 ? d[1] : "Over"),
					};
					args.DraggedNodes = node.Selected ? SelectedNodes : new List<RadTreeNode> { node };
					// NodeDrop is raised only for a drop onto a node here, and HtmlElementID is
					// never set, unlike Telerik, which also raises NodeDrop for a drop onto an
					// HTML element and names that element there.
					if (NodeDrop != null && args.DestDragNode != null) NodeDrop(this, args);
					break;
				case "Menu":
					RadTreeViewContextMenu menu = contextMenus.FirstOrDefault(m => m.ID == node.ContextMenuID);
					RadMenuItem item = menu == null ? null : (RadMenuItem)ItemList.ByPath(menu.Items, a[2]);
					if (item != null && ContextMenuItemClick != null) ContextMenuItemClick(this, new RadTreeViewContextMenuEventArgs(node, item));
					break;
			}
		}

		private string Post(string argument) { return Page.ClientScript.GetPostBackClientHyperlink(this, argument); }

		protected override HtmlTextWriterTag TagKey { get { return HtmlTextWriterTag.Div; } }

		protected override void AddAttributesToRender(HtmlTextWriter writer)
		{
			writer.AddAttribute("data-radclient", "tree");
			base.AddAttributesToRender(writer);
		}

		protected override void RenderContents(HtmlTextWriter w)
		{
			RenderNodes(w, Nodes, true);
			if (EnableDragAndDrop && OnClientNodeDropping.Length > 0)
			{
				w.Write("<input type=\"hidden\" name=\"" + UniqueID + "$moves\" />");
				Page.ClientScript.RegisterClientScriptBlock(typeof(RadTreeView), "nodeDropping",
					"function radTreeDropping(tree,handler,source,dest){var moves=[];" +
					"var view={get_value:function(){},trackChanges:function(){moves=[]},commitChanges:function(){tree.querySelector('input[name$=\"$moves\"]').value=moves.join('|')}};" +
					"function node(p){var li=tree.querySelector('li[data-path=\"'+p+'\"]');return {get_value:function(){return li.getAttribute('data-value')}," +
					"get_parent:function(){var i=p.lastIndexOf('_');return i<0?view:node(p.substring(0,i))},get_treeView:function(){return view}," +
					"get_nodes:function(){return {add:function(n){moves.push(n._p+'>'+p)}}},_p:p}}" +
					"var a={_c:false,get_sourceNode:function(){return node(source)},get_destNode:function(){return node(dest)},get_dropPosition:function(){return 'over'},set_cancel:function(c){this._c=c},get_cancel:function(){return this._c}};" +
					"window[handler](view,a);return !a.get_cancel();}", true);
			}
			foreach (RadTreeViewContextMenu menu in contextMenus)
			{
				menu.PostBackOwner = this;
				menu.RenderControl(w);
			}
		}

		private void RenderNodes(HtmlTextWriter w, RadTreeNodeCollection list, bool shown)
		{
			if (list.Count == 0) return;
			if (!shown) w.AddStyleAttribute(HtmlTextWriterStyle.Display, "none");
			w.RenderBeginTag(HtmlTextWriterTag.Ul);
			foreach (RadTreeNode n in list.Where(x => x.Visible))
			{
				string path = n.Path;
				string js = ClientScript.Js(path);
				if (EnableDragAndDrop)
				{
					if (n.AllowDrag) { w.AddAttribute("draggable", "true"); w.AddAttribute("ondragstart", "event.stopPropagation();event.dataTransfer.setData('text','" + js + "')"); }
					if (n.AllowDrop)
					{
						w.AddAttribute("ondragover", "event.preventDefault()");
						string dropping = OnClientNodeDropping.Length == 0 ? "" : "if(radTreeDropping(document.getElementById('" + ClientID + "'),'" + ClientScript.Js(OnClientNodeDropping) + "',event.dataTransfer.getData('text'),'" + js + "'))";
						// Every drop posts Over in this stub, and the client handler's
						// get_dropPosition always returns over, unlike Telerik, which reports
						// Above, Below or Over by where the node lands.
						w.AddAttribute("ondrop", "event.preventDefault();event.stopPropagation();" + dropping + ClientScript.PostBack(this, "'Drop:'+event.dataTransfer.getData('text')+':" + js + ":Over'"));
					}
				}
				if (!string.IsNullOrEmpty(n.ContextMenuID))
				{
					var menu = contextMenus.FirstOrDefault(m => m.ID == n.ContextMenuID);
					if (menu != null) w.AddAttribute("oncontextmenu", "event.stopPropagation();return radShowMenu(event,'" + menu.ClientID + "','" + js + "')");
				}
				if (EnableDragAndDrop && OnClientNodeDropping.Length > 0) { w.AddAttribute("data-path", path); w.AddAttribute("data-value", n.Value); }
				w.RenderBeginTag(HtmlTextWriterTag.Li);
				bool hasChildren = n.Nodes.Count > 0;
				bool serverExpand = !hasChildren && n.ExpandMode != TreeNodeExpandMode.ClientSide;
				if (hasChildren || serverExpand)
				{
					// ServerSideCallBack nodes post back the whole page here, just as ServerSide
					// ones do, unlike Telerik, which loads their children by a callback without a
					// full postback.
					w.AddAttribute(HtmlTextWriterAttribute.Href, serverExpand || n.ExpandMode != TreeNodeExpandMode.ClientSide
						? Post((n.Expanded && hasChildren ? "Collapse:" : "Expand:") + path)
						: "javascript:void(0)");
					if (!serverExpand && n.ExpandMode == TreeNodeExpandMode.ClientSide)
						w.AddAttribute(HtmlTextWriterAttribute.Onclick, "var u=this.parentNode.getElementsByTagName('ul')[0];if(u){u.style.display=u.style.display=='none'?'':'none';this.innerHTML=u.style.display=='none'?'+':'-';}return false;");
					w.RenderBeginTag(HtmlTextWriterTag.A);
					w.Write(n.Expanded && hasChildren ? "-" : "+");
					w.RenderEndTag();
					w.Write(" ");
				}
				if (CheckBoxes && n.Checkable)
				{
					w.AddAttribute(HtmlTextWriterAttribute.Type, "checkbox");
					w.AddAttribute(HtmlTextWriterAttribute.Name, UniqueID + "$check");
					w.AddAttribute(HtmlTextWriterAttribute.Value, path);
					if (n.Checked) w.AddAttribute(HtmlTextWriterAttribute.Checked, "checked");
					if (!string.IsNullOrEmpty(OnClientNodeChecked))
						w.AddAttribute(HtmlTextWriterAttribute.Onclick, "var a=radTreeNodeArgs(this.nextElementSibling);" + OnClientNodeChecked + "(a.get_node().get_treeView(),a);");
					w.RenderBeginTag(HtmlTextWriterTag.Input);
					w.RenderEndTag();
				}
				if (AllowNodeEditing && n.AllowEdit)
					w.AddAttribute("ondblclick", "var t=prompt('','" + ClientScript.Js(n.Text) + "');if(t!==null)" + ClientScript.PostBack(this, "'Edit:" + js + ":'+t") + ";");
				// The tree object passed to the client handlers has only get_element and get_id,
				// and the node object only the few members built in radTreeNodeArgs, unlike
				// Telerik's client objects, which have many more.
				if (!string.IsNullOrEmpty(OnClientNodeClicking))
					w.AddAttribute(HtmlTextWriterAttribute.Onclick, "var a=radTreeNodeArgs(this);" + OnClientNodeClicking + "(a.get_node().get_treeView(),a);if(a.get_cancel())return false;");
				w.AddAttribute("data-value", n.Value);
				if (n.Category.Length > 0) w.AddAttribute("data-category", n.Category);
				string image = n.ImageUrl;
				if (n.Selected && n.SelectedImageUrl.Length > 0) image = n.SelectedImageUrl;
				else if (n.Expanded && n.ExpandedImageUrl.Length > 0) image = n.ExpandedImageUrl;
				string saved = n.ImageUrl;
				n.ImageUrl = image;
				w.AddAttribute(HtmlTextWriterAttribute.Class, ((n.Selected ? "rtSelected " : "") + n.ContentCssClass).Trim());
				w.RenderBeginTag(HtmlTextWriterTag.Span);
				ItemList.RenderLink(w, n, n.PostBack ? Post("Click:" + path) : null);
				w.RenderEndTag();
				n.ImageUrl = saved;
				n.RenderContent(w);
				RenderNodes(w, n.Nodes, n.Expanded);
				w.RenderEndTag();
			}
			w.RenderEndTag();
		}
	}
}
