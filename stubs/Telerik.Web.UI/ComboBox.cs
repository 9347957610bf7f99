// Stand-in for the outside library Telerik.Web.UI, written for this build on Linux.
// RadComboBox: a drop-down list; with load on demand a text box whose typing asks the server
// for items through a callback (ItemsRequested). RadListBox: a list of entries.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Telerik.Web.UI
{
	public class RadComboBoxItem : ControlItem
	{
		public RadComboBoxItem() { }
		public RadComboBoxItem(string text) { Text = text; }
		public RadComboBoxItem(string text, string value) { Text = text; Value = value; }
		public RadComboBox ComboBoxParent { get { return Owner as RadComboBox; } }

		protected override void CreateChildControls()
		{
			base.CreateChildControls();
			if (ItemTemplate == null && ComboBoxParent != null && ComboBoxParent.ItemTemplate != null) ComboBoxParent.ItemTemplate.InstantiateIn(this);
		}

		/// <summary>The template's controls are made before the item binds, so that its DataBind binds them.</summary>
		protected override void OnDataBinding(EventArgs e)
		{
			EnsureChildControls();
			base.OnDataBinding(e);
		}
	}

	public class RadComboBoxItemCollection : ItemList<RadComboBoxItem>
	{
		public RadComboBoxItemCollection(Control owner) : base(owner) { }
		public RadComboBoxItem FindItemByValue(string value) { return this.FirstOrDefault(i => i.Value == value); }
		public RadComboBoxItem FindItemByText(string text) { return this.FirstOrDefault(i => i.Text == text); }
	}

	public class RadComboBoxItemsRequestedEventArgs : EventArgs
	{
		public string Text { get; set; }
		public int NumberOfItems { get; set; }
		public bool EndOfItems { get; set; }
		public string Message { get; set; }
	}

	public class RadComboBoxSelectedIndexChangedEventArgs : EventArgs
	{
		public RadComboBoxSelectedIndexChangedEventArgs(string text, string oldText, string value, string oldValue)
		{
			Text = text; OldText = oldText; Value = value; OldValue = oldValue;
		}
		public string Text { get; private set; }
		public string OldText { get; private set; }
		public string Value { get; private set; }
		public string OldValue { get; private set; }
	}

	public class RadComboBoxItemEventArgs : EventArgs
	{
		public RadComboBoxItemEventArgs(RadComboBoxItem item) { Item = item; }
		public RadComboBoxItem Item { get; private set; }
	}

	public delegate void RadComboBoxItemsRequestedEventHandler(object sender, RadComboBoxItemsRequestedEventArgs e);
	public delegate void RadComboBoxSelectedIndexChangedEventHandler(object sender, RadComboBoxSelectedIndexChangedEventArgs e);
	public delegate void RadComboBoxItemEventHandler(object sender, RadComboBoxItemEventArgs e);

	/// <summary>What the client sends a web service that fills a combo box.</summary>
	public class RadComboBoxContext
	{
		public string Text { get; set; }
		public int NumberOfItems { get; set; }
	}

	/// <summary>What such a web service answers.</summary>
	public class RadComboBoxData
	{
		public RadComboBoxItemData[] Items { get; set; }
		public bool EndOfItems { get; set; }
		public string Message { get; set; }
	}

	public class RadComboBoxItemData
	{
		public RadComboBoxItemData() { Enabled = true; Attributes = new Dictionary<string, object>(); }
		public string Text { get; set; }
		public string Value { get; set; }
		public bool Enabled { get; set; }
		public Dictionary<string, object> Attributes { get; set; }
	}

	[ParseChildren(true), PersistChildren(false)]
	public class RadComboBox : DataBoundControl, IPostBackDataHandler, ICallbackEventHandler, INamingContainer
	{
		private RadComboBoxItemCollection items;
		private RadComboBoxItemsRequestedEventArgs callbackArgs;
		private string oldText, oldValue;

		[PersistenceMode(PersistenceMode.InnerProperty)]
		public RadComboBoxItemCollection Items { get { return items ?? (items = new RadComboBoxItemCollection(this)); } }

		/// <summary>Content from the markup shown in each item that has no ItemTemplate of its own, items made in code included (Telerik's ItemTemplate); a click on it chooses the item.</summary>
		[PersistenceMode(PersistenceMode.InnerProperty), TemplateContainer(typeof(RadComboBoxItem))]
		public ITemplate ItemTemplate { get; set; }

		private T Prop<T>(string key, T fallback) { object v = ViewState[key]; return v == null ? fallback : (T)v; }
		public bool AutoPostBack { get { return Prop("AutoPostBack", false); } set { ViewState["AutoPostBack"] = value; } }
		public bool EnableLoadOnDemand { get { return Prop("EnableLoadOnDemand", false); } set { ViewState["EnableLoadOnDemand"] = value; } }
		public bool AllowCustomText { get { return Prop("AllowCustomText", false); } set { ViewState["AllowCustomText"] = value; } }
		public bool AppendDataBoundItems { get { return Prop("AppendDataBoundItems", false); } set { ViewState["AppendDataBoundItems"] = value; } }
		public string DataTextField { get { return Prop("DataTextField", ""); } set { ViewState["DataTextField"] = value; } }
		public string DataValueField { get { return Prop("DataValueField", ""); } set { ViewState["DataValueField"] = value; } }
		public string EmptyMessage { get { return Prop("EmptyMessage", ""); } set { ViewState["EmptyMessage"] = value; } }
		/// <summary>
		/// Skin and OnClientDropDownClosing are only stored here: no skin styles are written and
		/// the closing handler is never called. The real control applies the skin and calls the
		/// handler when the drop-down closes.
		/// </summary>
		public string Skin { get { return Prop("Skin", ""); } set { ViewState["Skin"] = value; } }
		public string OnClientDropDownClosing { get { return Prop("OnClientDropDownClosing", ""); } set { ViewState["OnClientDropDownClosing"] = value; } }
		public string OnClientSelectedIndexChanged { get { return Prop("OnClientSelectedIndexChanged", ""); } set { ViewState["OnClientSelectedIndexChanged"] = value; } }

		public event RadComboBoxItemsRequestedEventHandler ItemsRequested;
		public event RadComboBoxSelectedIndexChangedEventHandler SelectedIndexChanged;
		public event RadComboBoxItemEventHandler ItemDataBound;

		public RadComboBoxItem SelectedItem { get { return Items.FirstOrDefault(i => i.Selected); } }

		public int SelectedIndex
		{
			get { RadComboBoxItem i = SelectedItem; return i == null ? -1 : i.Index; }
			set { ClearSelection(); if (value >= 0 && value < Items.Count) Items[value].Selected = true; }
		}

		/// <summary>
		/// The value of the selected item, or the value posted for an item only the client had; with
		/// neither, a list without custom text answers its first item, which it shows as chosen.
		/// </summary>
		public string SelectedValue
		{
			get
			{
				RadComboBoxItem i = SelectedItem;
				string posted = Prop("Value", "");
				return i != null ? i.Value : (posted.Length == 0 && !AllowCustomText && Items.Count > 0 ? Items[0].Value : posted);
			}
			set
			{
				ClearSelection();
				RadComboBoxItem i = Items.FindItemByValue(value);
				if (i != null) i.Selected = true;
				ViewState["Value"] = value;
			}
		}

		public string Text
		{
			get { object t = ViewState["Text"]; if (t != null) return (string)t; RadComboBoxItem i = SelectedItem; return i == null ? "" : i.Text; }
			set { ViewState["Text"] = value; }
		}

		public void ClearSelection()
		{
			foreach (RadComboBoxItem i in Items) i.Selected = false;
			ViewState.Remove("Value");
			ViewState.Remove("Text");
		}

		public RadComboBoxItem FindItemByValue(string value) { return Items.FindItemByValue(value); }
		public RadComboBoxItem FindItemByText(string text) { return Items.FindItemByText(text); }

		/// <summary>Items are named by their place, "i0", "i1", as Telerik names them, so that a control of an item's template is found again on postback; the combo box is their naming container, so two combo boxes of a page name theirs apart.</summary>
		protected override void AddedControl(Control control, int index) { base.AddedControl(control, index); NameItems(); }
		protected override void RemovedControl(Control control) { base.RemovedControl(control); NameItems(); }
		private void NameItems() { for (int i = 0; i < Items.Count; i++) Items[i].ID = "i" + i; }

		protected override void PerformDataBinding(IEnumerable data)
		{
			base.PerformDataBinding(data);
			if (data == null) return;
			if (!AppendDataBoundItems) Items.Clear();
			foreach (object record in data)
			{
				var item = new RadComboBoxItem(ItemList.Field(record, DataTextField) ?? Convert.ToString(record), ItemList.Field(record, DataValueField) ?? "");
				item.DataItem = record;
				Items.Add(item);
				if (ItemDataBound != null) ItemDataBound(this, new RadComboBoxItemEventArgs(item));
				item.DataItem = null;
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

		private bool Templated { get { return Items.Any(i => i.HasContent); } }
		private bool PlainList { get { return !EnableLoadOnDemand && !AllowCustomText && !Templated; } }

		public bool LoadPostData(string postDataKey, NameValueCollection post)
		{
			oldText = Text; oldValue = SelectedValue;
			string value = post[UniqueID];
			string text = post[UniqueID + "$text"];
			if (value == null && text == null) return false;
			RadComboBoxItem item = value == null ? null : Items.FindItemByValue(value);
			foreach (RadComboBoxItem i in Items) i.Selected = i == item;
			if (item == null && value != null) ViewState["Value"] = value; else ViewState.Remove("Value");
			if (text != null && (item == null || text != item.Text)) ViewState["Text"] = text; else ViewState.Remove("Text");
			return Text != oldText || SelectedValue != oldValue;
		}

		public void RaisePostDataChangedEvent()
		{
			if (SelectedIndexChanged != null) SelectedIndexChanged(this, new RadComboBoxSelectedIndexChangedEventArgs(Text, oldText, SelectedValue, oldValue));
		}

		/// <summary>Argument: the number of items the client has, a colon, then the typed text.</summary>
		public void RaiseCallbackEvent(string eventArgument)
		{
			int colon = eventArgument.IndexOf(':');
			Items.Clear();
			callbackArgs = new RadComboBoxItemsRequestedEventArgs { NumberOfItems = int.Parse(eventArgument.Substring(0, colon)), Text = eventArgument.Substring(colon + 1) };
			if (ItemsRequested != null) ItemsRequested(this, callbackArgs);
		}

		/// <summary>The answer: end flag, message, then one "text\tvalue" line an item.</summary>
		public string GetCallbackResult()
		{
			var sb = new StringBuilder();
			sb.Append(callbackArgs.EndOfItems ? "1" : "0").Append('\n').Append((callbackArgs.Message ?? "").Replace('\n', ' '));
			foreach (RadComboBoxItem i in Items) sb.Append('\n').Append(i.Text.Replace('\t', ' ').Replace('\n', ' ')).Append('\t').Append(i.Value.Replace('\n', ' '));
			return sb.ToString();
		}

		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);
			if (Page == null) return;
			Page.RegisterRequiresPostBack(this);
			if (AutoPostBack) Page.ClientScript.GetPostBackEventReference(this, "");
			// With load on demand, client code gets no combo object here. For templated items it
			// gets one with only the members set below. The real client object also has get_value,
			// get_items, findItemByText and more.
			if (EnableLoadOnDemand)
				Page.ClientScript.RegisterClientScriptBlock(typeof(RadComboBox), "fill",
					"function radComboFill(r,id){var p=r.split('\\n'),s=document.getElementById(id+'_list');s.options.length=0;" +
					"for(var i=2;i<p.length;i++){var f=p[i].split('\\t');s.options.add(new Option(f[0],f[1]));}" +
					"document.getElementById(id+'_msg').innerHTML=p[1];s.style.display=p.length>2?'':'none';}", true);
			// $find(ClientID) answers a combo with templated items as the handlers use it: its text,
			// and its drop-down (ClientID_DropDown), which a click in the text box shows again. Set at
			// the end of the form, after the AJAX library's own $find, to which other ids go.
			if (Templated)
				Page.ClientScript.RegisterStartupScript(typeof(RadComboBox), "find",
					";(function(){var f=window.$find;window.$find=function(id){var t=document.getElementById(id+'_Input'),d=document.getElementById(id+'_DropDown');" +
					"if(!t)return f?f.apply(this,arguments):null;return {get_id:function(){return id},get_text:function(){return t.value},set_text:function(v){t.value=v}," +
					"showDropDown:function(){if(d)d.style.display=''},hideDropDown:function(){if(d)d.style.display='none'}};};})();", true);
		}

		/// <summary>
		/// The real RadComboBox always renders its own elements around a text input. Here a combo
		/// with no load on demand, no custom text and no templated items becomes a native select
		/// element.
		/// </summary>
		protected override HtmlTextWriterTag TagKey { get { return PlainList ? HtmlTextWriterTag.Select : HtmlTextWriterTag.Span; } }

		protected override void AddAttributesToRender(HtmlTextWriter w)
		{
			base.AddAttributesToRender(w);
			if (!PlainList) return;
			w.AddAttribute(HtmlTextWriterAttribute.Name, UniqueID);
			string change = AutoPostBack ? Page.ClientScript.GetPostBackEventReference(this, "") : "";
			// The client handler gets null as its second argument. The real control passes event
			// arguments with get_item(), so a handler that reads the item fails in a plain list.
			if (!string.IsNullOrEmpty(OnClientSelectedIndexChanged)) change = OnClientSelectedIndexChanged + "(this,null);" + change;
			if (change.Length > 0) w.AddAttribute(HtmlTextWriterAttribute.Onchange, change);
		}

		protected override void RenderContents(HtmlTextWriter w)
		{
			if (PlainList)
			{
				RadComboBoxItem selected = SelectedItem;
				foreach (RadComboBoxItem i in Items.Where(x => x.Visible))
				{
					w.AddAttribute(HtmlTextWriterAttribute.Value, i.Value);
					if (i == selected) w.AddAttribute(HtmlTextWriterAttribute.Selected, "selected");
					if (!i.Enabled) w.AddAttribute(HtmlTextWriterAttribute.Disabled, "disabled");
					w.RenderBeginTag(HtmlTextWriterTag.Option);
					w.WriteEncodedText(i.Text);
					w.RenderEndTag();
				}
				return;
			}
			string id = ClientID;
			w.AddAttribute(HtmlTextWriterAttribute.Type, "text");
			w.AddAttribute(HtmlTextWriterAttribute.Id, id + "_Input");
			w.AddAttribute(HtmlTextWriterAttribute.Name, UniqueID + "$text");
			if (Templated) w.AddAttribute(HtmlTextWriterAttribute.Onclick, "$find('" + id + "').showDropDown()");
			w.AddAttribute(HtmlTextWriterAttribute.Value, Text);
			if (EmptyMessage.Length > 0) w.AddAttribute("placeholder", EmptyMessage);
			// The client always sends 0 as its item count, so an ItemsRequested handler that pages
			// by NumberOfItems gets the first page each time. The real control sends the number of
			// items it already holds.
			if (EnableLoadOnDemand)
				w.AddAttribute("onkeyup", Page.ClientScript.GetCallbackEventReference(this, "'0:'+this.value", "radComboFill", "'" + id + "'", true));
			w.RenderBeginTag(HtmlTextWriterTag.Input);
			w.RenderEndTag();
			w.AddAttribute(HtmlTextWriterAttribute.Type, "hidden");
			w.AddAttribute(HtmlTextWriterAttribute.Id, id + "_value");
			w.AddAttribute(HtmlTextWriterAttribute.Name, UniqueID);
			w.AddAttribute(HtmlTextWriterAttribute.Value, SelectedValue);
			w.RenderBeginTag(HtmlTextWriterTag.Input);
			w.RenderEndTag();
			if (EnableLoadOnDemand)
			{
				string pick = "var o=this.options[this.selectedIndex];document.getElementById('" + id + "_value').value=o.value;this.parentNode.getElementsByTagName('input')[0].value=o.text;this.style.display='none';"
					+ (string.IsNullOrEmpty(OnClientSelectedIndexChanged) ? "" : OnClientSelectedIndexChanged + "(null,{get_item:function(){return {get_value:function(){return o.value},get_text:function(){return o.text}}}});")
					+ (AutoPostBack ? Page.ClientScript.GetPostBackEventReference(this, "") : "");
				w.AddAttribute(HtmlTextWriterAttribute.Id, id + "_list");
				w.AddAttribute(HtmlTextWriterAttribute.Size, "8");
				w.AddAttribute(HtmlTextWriterAttribute.Onchange, pick);
				if (Items.Count == 0) w.AddStyleAttribute(HtmlTextWriterStyle.Display, "none");
				w.RenderBeginTag(HtmlTextWriterTag.Select);
				foreach (RadComboBoxItem i in Items) { w.AddAttribute(HtmlTextWriterAttribute.Value, i.Value); w.RenderBeginTag(HtmlTextWriterTag.Option); w.WriteEncodedText(i.Text); w.RenderEndTag(); }
				w.RenderEndTag();
				w.AddAttribute(HtmlTextWriterAttribute.Id, id + "_msg");
				w.RenderBeginTag(HtmlTextWriterTag.Div);
				w.RenderEndTag();
			}
			else
			{
				w.AddAttribute(HtmlTextWriterAttribute.Id, id + "_DropDown");
				w.RenderBeginTag(HtmlTextWriterTag.Div);
				foreach (RadComboBoxItem i in Items.Where(x => x.Visible))
				{
					if (!i.HasContent) ItemList.RenderLink(w, i, null);
					else if (ItemTemplate == null || i.ItemTemplate != null) i.RenderContent(w);
					else
					{
						// An item made from the combo box's template: a click on it chooses it.
						w.AddAttribute(HtmlTextWriterAttribute.Onclick, "document.getElementById('" + id + "_value').value='" + ClientScript.Js(i.Value) + "';document.getElementById('" + id + "_Input').value='" + ClientScript.Js(i.Text) + "';"
							+ (AutoPostBack ? Page.ClientScript.GetPostBackEventReference(this, "") : ""));
						w.RenderBeginTag(HtmlTextWriterTag.Div);
						i.RenderContent(w);
						w.RenderEndTag();
					}
				}
				w.RenderEndTag();
			}
		}
	}

	public class RadListBoxItem : ControlItem
	{
		public RadListBoxItem() { }
		public RadListBoxItem(string text) { Text = text; }
		public RadListBoxItem(string text, string value) { Text = text; Value = value; }
	}

	public class RadListBoxItemCollection : ItemList<RadListBoxItem>
	{
		public RadListBoxItemCollection(Control owner) : base(owner) { }
		public RadListBoxItem FindItemByValue(string value) { return this.FirstOrDefault(i => i.Value == value); }
	}

	/// <summary>A list whose selected entries come back with the form.</summary>
	[ParseChildren(true), PersistChildren(false)]
	public class RadListBox : RadWebControl, IPostBackDataHandler
	{
		private RadListBoxItemCollection items;

		public RadListBox() : base(HtmlTextWriterTag.Select) { }

		[PersistenceMode(PersistenceMode.InnerProperty)]
		public RadListBoxItemCollection Items { get { return items ?? (items = new RadListBoxItemCollection(this)); } }

		public ListSelectionMode SelectionMode { get { return (ListSelectionMode?)ViewState["SelectionMode"] ?? ListSelectionMode.Single; } set { ViewState["SelectionMode"] = value; } }
		public RadListBoxItem SelectedItem { get { return Items.FirstOrDefault(i => i.Selected); } }
		public string SelectedValue { get { RadListBoxItem i = SelectedItem; return i == null ? "" : i.Value; } }
		public IList<RadListBoxItem> SelectedItems { get { return Items.Where(i => i.Selected).ToList(); } }
		public void ClearSelection() { foreach (RadListBoxItem i in Items) i.Selected = false; }

		protected override object SaveViewState() { return new Pair(base.SaveViewState(), Items.SaveItems()); }

		protected override void LoadViewState(object savedState)
		{
			var pair = savedState as Pair;
			if (pair == null) { base.LoadViewState(savedState); return; }
			base.LoadViewState(pair.First);
			Items.LoadItems(pair.Second);
		}

		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);
			if (Page != null) Page.RegisterRequiresPostBack(this);
		}

		public bool LoadPostData(string postDataKey, NameValueCollection post)
		{
			var chosen = new HashSet<string>(post.GetValues(UniqueID) ?? new string[0]);
			foreach (RadListBoxItem i in Items) i.Selected = chosen.Contains(i.Value);
			// Entries added in the browser (Telerik's items.add with commitChanges) come back as chosen
			// values that no item holds: they join the list.
			foreach (string added in chosen.Where(v => Items.FindItemByValue(v) == null).ToList()) Items.Add(new RadListBoxItem(added, added) { Selected = true });
			// No change is ever reported, so RaisePostDataChangedEvent is never called. The real
			// RadListBox raises SelectedIndexChanged when its selection changes.
			return false;
		}

		public void RaisePostDataChangedEvent() { }

		protected override void AddAttributesToRender(HtmlTextWriter w)
		{
			w.AddAttribute(HtmlTextWriterAttribute.Name, UniqueID);
			// The list is always five rows tall. The real RadListBox renders a styled div list
			// sized by its Height.
			w.AddAttribute(HtmlTextWriterAttribute.Size, "5");
			if (SelectionMode == ListSelectionMode.Multiple) w.AddAttribute(HtmlTextWriterAttribute.Multiple, "multiple");
			base.AddAttributesToRender(w);
		}

		protected override void RenderContents(HtmlTextWriter w)
		{
			foreach (RadListBoxItem i in Items.Where(x => x.Visible))
			{
				w.AddAttribute(HtmlTextWriterAttribute.Value, i.Value);
				if (i.Selected) w.AddAttribute(HtmlTextWriterAttribute.Selected, "selected");
				w.RenderBeginTag(HtmlTextWriterTag.Option);
				w.WriteEncodedText(i.Text);
				w.RenderEndTag();
			}
		}
	}
}
