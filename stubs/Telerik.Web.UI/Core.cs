// Stand-in for the outside library Telerik.Web.UI, written for this build on Linux.
// Shared pieces: list entries (nodes, items, tabs) and their lists, kept in the owner's ViewState; the client objects that $find answers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Telerik.Web.UI
{
	/// <summary>An entry of a list control. Its properties live in a table that the owner saves in its ViewState.</summary>
	[ParseChildren(true), PersistChildren(false)]
	public abstract class ControlItem : WebControl, INamingContainer
	{
		internal Hashtable State = new Hashtable();
		internal IItemList OwnerList;

		protected T Get<T>(string key, T fallback) { object v = State[key]; return v == null ? fallback : (T)v; }
		protected void Set(string key, object value) { State[key] = value; }

		public virtual string Text { get { return Get("Text", ""); } set { Set("Text", value); } }
		public virtual string Value { get { return Get("Value", ""); } set { Set("Value", value); } }
		public string ImageUrl { get { return Get("ImageUrl", ""); } set { Set("ImageUrl", value); } }
		public string NavigateUrl { get { return Get("NavigateUrl", ""); } set { Set("NavigateUrl", value); } }
		public string Target { get { return Get("Target", ""); } set { Set("Target", value); } }
		public override string ToolTip { get { return Get("ToolTip", ""); } set { Set("ToolTip", value); } }
		public override string CssClass { get { return Get("CssClass", ""); } set { Set("CssClass", value); } }
		public override string AccessKey { get { return Get("AccessKey", ""); } set { Set("AccessKey", value); } }
		public virtual bool Selected { get { return Get("Selected", false); } set { Set("Selected", value); } }
		public override bool Enabled { get { return Get("Enabled", true); } set { Set("Enabled", value); } }
		public override bool Visible { get { return Get("Visible", true); } set { Set("Visible", value); } }
		public override Unit Height { get { return Get("Height", Unit.Empty); } set { Set("Height", value); } }
		public override Unit Width { get { return Get("Width", Unit.Empty); } set { Set("Width", value); } }
		public object DataItem { get; set; }

		/// <summary>
		/// Content from the markup shown inside the entry. As in Telerik, an instance per entry: its
		/// controls are found with the entry's FindControl, and may share IDs with controls outside it.
		/// </summary>
		[PersistenceMode(PersistenceMode.InnerProperty), TemplateContainer(typeof(ControlItem))]
		public ITemplate ItemTemplate { get; set; }

		/// <summary>The control or parent entry that holds this entry.</summary>
		public Control Owner { get { return OwnerList == null ? null : OwnerList.Owner; } }
		public int Index { get { return OwnerList == null ? -1 : OwnerList.IndexOf(this); } }

		/// <summary>The entries below this one, for the hierarchical lists.</summary>
		internal virtual IItemList ChildList { get { return null; } }

		/// <summary>The list control at the root of the entry's tree.</summary>
		internal Control RootControl
		{
			get { Control o = Owner; return o is ControlItem ? ((ControlItem)o).RootControl : o; }
		}

		/// <summary>Position of the entry from the root, as "0_2_1".</summary>
		internal string Path
		{
			get { ControlItem p = Owner as ControlItem; return (p == null ? "" : p.Path + "_") + Index; }
		}

		protected override void CreateChildControls()
		{
			if (ItemTemplate != null) ItemTemplate.InstantiateIn(this);
		}

		/// <summary>Writes the template content (the controls that are not entries).</summary>
		internal void RenderContent(HtmlTextWriter writer)
		{
			EnsureChildControls();
			foreach (Control c in Controls) if (!(c is ControlItem)) c.RenderControl(writer);
		}

		internal bool HasContent
		{
			get { EnsureChildControls(); return Controls.Cast<Control>().Any(c => !(c is ControlItem)); }
		}

		internal object SaveItem()
		{
			var attrs = new Hashtable();
			foreach (string k in Attributes.Keys) attrs[k] = Attributes[k];
			return new object[] { GetType().AssemblyQualifiedName, State, attrs, ChildList == null ? null : ChildList.SaveItems() };
		}

		internal void LoadItem(object[] saved)
		{
			State = (Hashtable)saved[1];
			Attributes.Clear();
			foreach (DictionaryEntry e in (Hashtable)saved[2]) Attributes[(string)e.Key] = (string)e.Value;
			if (ChildList != null) ChildList.LoadItems(saved[3]);
		}
	}

	internal interface IItemList
	{
		Control Owner { get; }
		int IndexOf(ControlItem item);
		void Detach(ControlItem item);
		object SaveItems();
		void LoadItems(object saved);
		IEnumerable<ControlItem> Entries { get; }
	}

	/// <summary>A list of entries that keeps each entry's owner and puts the entries in the owner's control tree.</summary>
	public class ItemList<T> : IList<T>, IList, IItemList where T : ControlItem
	{
		private readonly List<T> items = new List<T>();
		private readonly Control owner;

		public ItemList(Control owner) { this.owner = owner; }

		Control IItemList.Owner { get { return owner; } }
		IEnumerable<ControlItem> IItemList.Entries { get { return items.Cast<ControlItem>(); } }
		int IItemList.IndexOf(ControlItem item) { return items.IndexOf(item as T); }
		void IItemList.Detach(ControlItem item) { items.Remove((T)item); owner.Controls.Remove(item); item.OwnerList = null; }

		public T this[int index] { get { return items[index]; } set { RemoveAt(index); Insert(index, value); } }
		public int Count { get { return items.Count; } }
		public bool IsReadOnly { get { return false; } }

		public void Add(T item) { Insert(items.Count, item); }
		public void AddRange(IEnumerable<T> range) { foreach (T item in range.ToList()) Add(item); }

		public void Insert(int index, T item)
		{
			if (item.OwnerList != null) item.OwnerList.Detach(item);
			if (index > items.Count) index = items.Count;
			items.Insert(index, item);
			item.OwnerList = this;
			owner.Controls.Add(item);
		}

		public bool Remove(T item)
		{
			if (!items.Contains(item)) return false;
			((IItemList)this).Detach(item);
			return true;
		}

		public void RemoveAt(int index) { Remove(items[index]); }
		public void Clear() { foreach (T item in items.ToList()) Remove(item); }
		public int IndexOf(T item) { return items.IndexOf(item); }
		public bool Contains(T item) { return items.Contains(item); }
		public void CopyTo(T[] array, int index) { items.CopyTo(array, index); }
		public T[] ToArray() { return items.ToArray(); }
		public IEnumerator<T> GetEnumerator() { return items.GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return items.GetEnumerator(); }

		object IList.this[int index] { get { return items[index]; } set { this[index] = (T)value; } }
		bool IList.IsFixedSize { get { return false; } }
		int IList.Add(object value) { Add((T)value); return items.Count - 1; }
		bool IList.Contains(object value) { return items.Contains(value as T); }
		int IList.IndexOf(object value) { return items.IndexOf(value as T); }
		void IList.Insert(int index, object value) { Insert(index, (T)value); }
		void IList.Remove(object value) { Remove((T)value); }
		void ICollection.CopyTo(Array array, int index) { ((ICollection)items).CopyTo(array, index); }
		bool ICollection.IsSynchronized { get { return false; } }
		object ICollection.SyncRoot { get { return this; } }

		/// <summary>The first entry, at any depth, that passes the test.</summary>
		internal T Find(Func<T, bool> test)
		{
			return ItemList.Flatten(this).OfType<T>().FirstOrDefault(test);
		}

		public object SaveItems() { return items.Select(i => i.SaveItem()).ToArray(); }

		public void LoadItems(object saved)
		{
			object[] all = (object[])saved ?? new object[0];
			for (int i = 0; i < all.Length; i++)
			{
				object[] one = (object[])all[i];
				if (i >= items.Count) Add((T)Activator.CreateInstance(Type.GetType((string)one[0], true)));
				items[i].LoadItem(one);
			}
			while (items.Count > all.Length) RemoveAt(items.Count - 1);
		}
	}

	internal static class ItemList
	{
		/// <summary>All entries of a list and of the lists below it, parents first.</summary>
		public static IEnumerable<ControlItem> Flatten(IItemList list)
		{
			foreach (ControlItem item in list.Entries)
			{
				yield return item;
				if (item.ChildList != null) foreach (ControlItem child in Flatten(item.ChildList)) yield return child;
			}
		}

		/// <summary>The entry at a path made by ControlItem.Path.</summary>
		public static ControlItem ByPath(IItemList list, string path)
		{
			ControlItem item = null;
			foreach (string part in path.Split('_'))
			{
				if (list == null) return null;
				item = list.Entries.ElementAtOrDefault(int.Parse(part));
				if (item == null) return null;
				list = item.ChildList;
			}
			return item;
		}

		/// <summary>Writes an entry as a link (or plain text) with its image.</summary>
		public static void RenderLink(HtmlTextWriter w, ControlItem item, string href)
		{
			if (!string.IsNullOrEmpty(item.NavigateUrl)) href = item.ResolveClientUrl(item.NavigateUrl);
			if (!string.IsNullOrEmpty(item.CssClass)) w.AddAttribute(HtmlTextWriterAttribute.Class, item.CssClass);
			if (!string.IsNullOrEmpty(item.ToolTip)) w.AddAttribute(HtmlTextWriterAttribute.Title, item.ToolTip);
			if (!string.IsNullOrEmpty(item.AccessKey)) w.AddAttribute(HtmlTextWriterAttribute.Accesskey, item.AccessKey);
			foreach (string k in item.Attributes.Keys) w.AddAttribute(k, item.Attributes[k]);
			bool link = item.Enabled && !string.IsNullOrEmpty(href);
			if (link)
			{
				w.AddAttribute(HtmlTextWriterAttribute.Href, href);
				if (!string.IsNullOrEmpty(item.Target)) w.AddAttribute(HtmlTextWriterAttribute.Target, item.Target);
			}
			w.RenderBeginTag(link ? HtmlTextWriterTag.A : HtmlTextWriterTag.Span);
			if (!string.IsNullOrEmpty(item.ImageUrl))
			{
				w.AddAttribute(HtmlTextWriterAttribute.Src, item.ResolveClientUrl(item.ImageUrl));
				w.AddAttribute(HtmlTextWriterAttribute.Alt, "");
				w.RenderBeginTag(HtmlTextWriterTag.Img);
				w.RenderEndTag();
			}
			w.Write(item.Text);
			w.RenderEndTag();
		}

		/// <summary>Reads a named field of a data item, or null when there is no such field.</summary>
		public static string Field(object dataItem, string field)
		{
			if (string.IsNullOrEmpty(field) || dataItem == null) return null;
			var node = dataItem as System.Xml.XmlNode;
			if (node != null) return node.Attributes != null && node.Attributes[field] != null ? node.Attributes[field].Value : null;
			object v = Eval(dataItem, field);
			return v == null || v is DBNull ? null : Convert.ToString(v, System.Globalization.CultureInfo.CurrentCulture);
		}

		/// <summary>A field of a record: a column of a DataRow, else a property (path) read by DataBinder.</summary>
		public static object Eval(object record, string field)
		{
			var row = record as System.Data.DataRow;
			return row != null ? row[field] : DataBinder.Eval(record, field);
		}
	}

	/// <summary>Writes a script block that runs after the page has loaded.</summary>
	internal static class ClientScript
	{
		public static string Js(string s) { return HttpUtility.JavaScriptStringEncode(s ?? ""); }

		/// <summary>A __doPostBack call to the control whose argument is the given script expression.</summary>
		public static string PostBack(Control c, string argumentExpression)
		{
			return c.Page.ClientScript.GetPostBackEventReference(c, "__ARG__").Replace("'__ARG__'", argumentExpression);
		}

		/// <summary>A script run at the end of the form. It starts with ";", so that it may follow a page's startup line that lacks its semicolon.</summary>
		public static void Startup(Control c, string key, string script)
		{
			if (c.Page != null) c.Page.ClientScript.RegisterStartupScript(c.GetType(), key + c.ClientID, ";" + script, true);
		}

		/// <summary>
		/// Gives the page the client objects that $find answers for the controls: an element marked
		/// data-radclient="kind" gets radClient[kind](element), with the members the pages call; other
		/// ids go on to the AJAX library's own $find. The elements are read when $find is called, so
		/// the objects hold after partial postbacks.
		/// </summary>
		public static void ClientObjects(Control c)
		{
			if (c.Page == null) return;
			c.Page.ClientScript.RegisterClientScriptBlock(typeof(ClientScript), "objects", ";window.radClient={cuts:{}," +
				"text:function(e){return e?e.textContent.replace(/^\\s+|\\s+$/g,''):''}," +
				// The tree: its selected node; a node's text, value, and startEdit, which edits it as a double click does.
				"tree:function(t){return {get_id:function(){return t.id},get_element:function(){return t}," +
				"get_selectedNode:function(){var s=t.querySelector('span.rtSelected');return s?radClient.node(s):null}}}," +
				"node:function(s){return {get_element:function(){return s.parentNode},get_text:function(){return radClient.text(s)}," +
				"get_value:function(){return s.getAttribute('data-value')},startEdit:function(){if(s.ondblclick)s.ondblclick.call(s)}}}," +
				// The editor: its HTML, its shortcuts, of which InsertTab (Tab inserts a tab) can be removed, and its commands (AjaxSpellCheck).
				"editor:function(e){return {get_id:function(){return e.id},get_element:function(){return e},get_html:function(){return e.value}," +
				"set_html:function(h){e.value=h},removeShortCut:function(n){(radClient.cuts[e.id]=radClient.cuts[e.id]||{})[n]=true}," +
				"fire:function(n){if(n=='AjaxSpellCheck')radClient.check(e)}}}," +
				// The spell check (RadSpell, and an editor's AjaxSpellCheck): the browser's spelling check on the text, focused.
				"spell:function(s){return {get_id:function(){return s.id},startSpellCheck:function(){radClient.check(document.getElementById(s.getAttribute('data-controltocheck')))}}}," +
				"check:function(t){if(t){t.spellcheck=true;t.setAttribute('spellcheck','true');t.blur();t.focus()}}," +
				"insertTab:function(e,ev){if(ev.keyCode!=9||ev.shiftKey||ev.ctrlKey||ev.altKey||(radClient.cuts[e.id]||{}).InsertTab)return true;" +
				"e.setRangeText('\\t',e.selectionStart,e.selectionEnd,'end');return false}," +
				// The tab strip: its tabs by text; select() does what a click on the tab does.
				"tabs:function(e){return {get_id:function(){return e.id},findTabByText:function(x){var a=e.querySelectorAll('li>a,li>span');" +
				"for(var i=0;i<a.length;i++)if(radClient.text(a[i])==x)return radClient.tab(a[i]);return null}}}," +
				"tab:function(a){return {get_text:function(){return radClient.text(a)},select:function(){a.click()}}}," +
				// The menu: its items by value or text, which can be hidden and shown; a context menu also opens where the user clicked.
				"menu:function(m){var o={get_id:function(){return m.id},get_element:function(){return m}," +
				"findItemByValue:function(v){var l=m.querySelectorAll('li');for(var i=0;i<l.length;i++)if(l[i].getAttribute('data-value')===v)return radClient.item(l[i]);return null}," +
				"findItemByText:function(x){var l=m.querySelectorAll('li');for(var i=0;i<l.length;i++)if(radClient.text(l[i].firstElementChild)==x)return radClient.item(l[i]);return null}};" +
				"if(m.hasAttribute('data-target'))o.show=function(e){return radShowMenu(e,m.id,'')};return o}," +
				"item:function(li){return {get_text:function(){return radClient.text(li.firstElementChild)},get_value:function(){return li.getAttribute('data-value')}," +
				"hide:function(){li.style.display='none'},show:function(){li.style.display=''}}}," +
				// A dock: undock takes it out of its zone (into the form), dock puts it in a zone; doPostBack posts the dock with its state.
				"dock:function(d){var f=document.getElementById(d.getAttribute('data-dockstate'));return {get_id:function(){return d.id},get_element:function(){return d}," +
				"get_collapsed:function(){var b=document.getElementById(d.id+'_C');return !!b&&b.style.display=='none'}," +
				"set_collapsed:function(c){var b=document.getElementById(d.id+'_C');if(b)b.style.display=c?'none':''}," +
				"undock:function(){if(d.parentNode.hasAttribute('data-dockzone')){d.parentNode.removeChild(d);document.forms[0].appendChild(d)}" +
				"var s=JSON.parse(f.value);s.DockZoneID='';f.value=JSON.stringify(s)}," +
				"doPostBack:function(n){radDockSync();__doPostBack(d.getAttribute('data-uniqueid'),n)}}}," +
				"zone:function(z){return {get_id:function(){return z.id},get_element:function(){return z}," +
				"dock:function(o){var d=document.getElementById(o.get_id());if(d){z.appendChild(d);radDockSync()}}}}};", true);
			c.Page.ClientScript.RegisterStartupScript(typeof(ClientScript), "find",
				";(function(){var f=window.$find;window.$find=function(id){var e=typeof id=='string'?document.getElementById(id):null,k=e&&e.getAttribute('data-radclient');" +
				"return k&&radClient[k]?radClient[k](e):f?f.apply(this,arguments):null;};})();", true);
		}
	}
}
