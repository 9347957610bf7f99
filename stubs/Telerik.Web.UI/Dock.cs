// Stand-in for the outside library Telerik.Web.UI, written for this build on Linux.
// RadDockLayout, RadDockZone and RadDock: boxes with a title and command links, moved between
// zones by dragging; each box's state goes back in a hidden field as JSON (DockState).
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using System.Web.Script.Serialization;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Telerik.Web.UI
{
	public enum DockMode { Default, Docked, Floating, DockableAndFloating, PositionIndicatorWithDocking }

	/// <summary>Where a dock is and how it looks, as saved between requests.</summary>
	public class DockState
	{
		public string UniqueName { get; set; }
		public string DockZoneID { get; set; }
		public int Index { get; set; }
		public bool Closed { get; set; }
		public bool Collapsed { get; set; }
		public Unit Width { get; set; }
		public Unit Height { get; set; }
		public string Title { get; set; }
		public string Text { get; set; }
		public string Tag { get; set; }

		/// <summary>The state as JSON.</summary>
		public override string ToString()
		{
			return new JavaScriptSerializer().Serialize(new Dictionary<string, object>
			{
				{ "UniqueName", UniqueName }, { "DockZoneID", DockZoneID }, { "Index", Index }, { "Closed", Closed }, { "Collapsed", Collapsed },
				{ "Width", Width.ToString(CultureInfo.InvariantCulture) }, { "Height", Height.ToString(CultureInfo.InvariantCulture) },
				{ "Title", Title }, { "Text", Text }, { "Tag", Tag }
			});
		}

		public static DockState Deserialize(string json)
		{
			var d = new JavaScriptSerializer().Deserialize<Dictionary<string, object>>(json);
			Func<string, string> s = k => d.ContainsKey(k) && d[k] != null ? Convert.ToString(d[k], CultureInfo.InvariantCulture) : null;
			return new DockState
			{
				UniqueName = s("UniqueName"), DockZoneID = s("DockZoneID"), Title = s("Title"), Text = s("Text"), Tag = s("Tag"),
				Index = s("Index") == null ? 0 : int.Parse(s("Index"), CultureInfo.InvariantCulture),
				Closed = s("Closed") == "True" || s("Closed") == "true", Collapsed = s("Collapsed") == "True" || s("Collapsed") == "true",
				Width = Unit.Parse(s("Width") ?? "", CultureInfo.InvariantCulture), Height = Unit.Parse(s("Height") ?? "", CultureInfo.InvariantCulture)
			};
		}
	}

	public class DockCommand
	{
		public DockCommand() { AutoPostBack = false; }
		public string Name { get; set; }
		public string Text { get; set; }
		public string CssClass { get; set; }
		public string OnClientCommand { get; set; }
		public bool AutoPostBack { get; set; }
	}

	public class DockCloseCommand : DockCommand
	{
		public DockCloseCommand() { Name = "Close"; Text = "Close"; }
	}

	public class DockExpandCollapseCommand : DockCommand
	{
		public DockExpandCollapseCommand() { Name = "ExpandCollapse"; Text = "Expand/Collapse"; }
	}

	public class DockCommandEventArgs : EventArgs
	{
		public DockCommandEventArgs(DockCommand command) { Command = command; }
		public DockCommand Command { get; private set; }
	}

	public delegate void DockCommandEventHandler(object sender, DockCommandEventArgs e);

	public class DockLayoutEventArgs : EventArgs
	{
		public DockLayoutEventArgs(Dictionary<string, string> positions, Dictionary<string, int> indices) { Positions = positions; Indices = indices; }
		/// <summary>Zone client ID of each dock, by unique name.</summary>
		public Dictionary<string, string> Positions { get; private set; }
		/// <summary>Place of each dock within its zone, by unique name.</summary>
		public Dictionary<string, int> Indices { get; private set; }
	}

	public delegate void DockLayoutEventHandler(object sender, DockLayoutEventArgs e);

	/// <summary>The body of a dock.</summary>
	public class DockContentContainer : WebControl, INamingContainer
	{
		public DockContentContainer() : base(HtmlTextWriterTag.Div) { }
	}

	public class RadDock : RadWebControl, IPostBackEventHandler, IPostBackDataHandler, INamingContainer
	{
		private readonly List<DockCommand> commands = new List<DockCommand>();
		private DockContentContainer content;

		public RadDock() : base(HtmlTextWriterTag.Div) { }

		private T Prop<T>(string key, T fallback) { object v = ViewState[key]; return v == null ? fallback : (T)v; }
		public string UniqueName { get { return Prop("UniqueName", ID ?? ""); } set { ViewState["UniqueName"] = value; } }
		public string Title { get { return Prop("Title", ""); } set { ViewState["Title"] = value; } }
		public string Text { get { return Prop("Text", ""); } set { ViewState["Text"] = value; } }
		public string Tag { get { return Prop<string>("Tag", null); } set { ViewState["Tag"] = value; } }
		public bool Closed { get { return Prop("Closed", false); } set { ViewState["Closed"] = value; } }
		public bool Collapsed { get { return Prop("Collapsed", false); } set { ViewState["Collapsed"] = value; } }
		public bool AutoPostBack { get { return Prop("AutoPostBack", false); } set { ViewState["AutoPostBack"] = value; } }
		public bool CommandsAutoPostBack { get { return Prop("CommandsAutoPostBack", false); } set { ViewState["CommandsAutoPostBack"] = value; } }
		public bool EnableDrag { get { return Prop("EnableDrag", true); } set { ViewState["EnableDrag"] = value; } }
		public DockMode DockMode { get { return Prop("DockMode", DockMode.Default); } set { ViewState["DockMode"] = value; } }

		[PersistenceMode(PersistenceMode.InnerProperty)]
		public List<DockCommand> Commands { get { return commands; } }

		[PersistenceMode(PersistenceMode.InnerProperty), TemplateInstance(TemplateInstance.Single)]
		public ITemplate ContentTemplate { get; set; }

		public DockContentContainer ContentContainer { get { EnsureChildControls(); return content; } }

		public string DockZoneID { get { var z = Parent as RadDockZone; return z == null ? "" : z.ClientID; } }
		public int Index { get { var z = Parent as RadDockZone; return z == null ? -1 : z.Docks.IndexOf(this); } }

		public event DockCommandEventHandler Command;
		public event EventHandler DockPositionChanged;

		protected override void CreateChildControls()
		{
			content = new DockContentContainer { ID = "C" };
			Controls.Add(content);
			if (ContentTemplate != null) ContentTemplate.InstantiateIn(content);
		}

		public DockState GetState()
		{
			return new DockState { UniqueName = UniqueName, DockZoneID = DockZoneID, Index = Index, Closed = Closed, Collapsed = Collapsed, Width = Width, Height = Height, Title = Title, Text = Text, Tag = Tag };
		}

		public void ApplyState(DockState state)
		{
			if (!string.IsNullOrEmpty(state.UniqueName)) UniqueName = state.UniqueName;
			Closed = state.Closed;
			Collapsed = state.Collapsed;
			if (!state.Width.IsEmpty) Width = state.Width;
			if (!state.Height.IsEmpty) Height = state.Height;
			if (state.Title != null) Title = state.Title;
			if (state.Text != null) Text = state.Text;
			if (state.Tag != null) Tag = state.Tag;
		}

		/// <summary>The state the browser sent back (after dragging or closing).</summary>
		internal DockState PostedState { get; private set; }

		public bool LoadPostData(string postDataKey, NameValueCollection post)
		{
			string json = post[UniqueID + "$state"];
			if (string.IsNullOrEmpty(json)) return false;
			PostedState = DockState.Deserialize(json);
			bool moved = PostedState.DockZoneID != DockZoneID || PostedState.Index != Index;
			Closed = PostedState.Closed;
			Collapsed = PostedState.Collapsed;
			return moved;
		}

		private bool positionChangedRaised;

		public void RaisePostDataChangedEvent()
		{
			positionChangedRaised = true;
			if (DockPositionChanged != null) DockPositionChanged(this, EventArgs.Empty);
		}

		/// <summary>Argument: the name of the command, or DockPositionChanged (the client's doPostBack after a move), raised once a request.</summary>
		public void RaisePostBackEvent(string eventArgument)
		{
			if (eventArgument == "DockPositionChanged")
			{
				if (!positionChangedRaised) RaisePostDataChangedEvent();
				return;
			}
			DockCommand command = commands.FirstOrDefault(c => c.Name == eventArgument) ?? new DockCommand { Name = eventArgument };
			if (command is DockCloseCommand) Closed = true;
			if (command is DockExpandCollapseCommand) Collapsed = !Collapsed;
			if (Command != null) Command(this, new DockCommandEventArgs(command));
		}

		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);
			if (Page == null) return;
			Page.RegisterRequiresPostBack(this);
			Page.ClientScript.GetPostBackEventReference(this, "");
			RegisterScript(this);
		}

		/// <summary>The scripts of the docks and zones: keeping the docks' states, dropping, and their client objects ($find).</summary>
		internal static void RegisterScript(Control c)
		{
			ClientScript.ClientObjects(c);
			c.Page.ClientScript.RegisterClientScriptBlock(typeof(RadDock), "dock",
				"function radDockSync(){var zs=document.querySelectorAll('[data-dockzone]');for(var z=0;z<zs.length;z++){var ds=zs[z].querySelectorAll('[data-dockstate]');" +
				"for(var i=0;i<ds.length;i++){var f=document.getElementById(ds[i].getAttribute('data-dockstate')),s=JSON.parse(f.value);s.DockZoneID=zs[z].id;s.Index=i;" +
				"s.Closed=ds[i].style.display=='none';f.value=JSON.stringify(s);}}}" +
				"function radDockDrop(e,zone){e.preventDefault();var d=document.getElementById(e.dataTransfer.getData('text'));if(d){zone.appendChild(d);radDockSync();}}" +
				// The dock as the command handlers see it (sender): its id and whether its content is collapsed.
				"function radDock(id,content){var b=document.getElementById(content);return {get_id:function(){return id},get_collapsed:function(){return b.style.display=='none'}," +
				"set_collapsed:function(c){b.style.display=c?'none':''}};}", true);
		}

		protected override void AddAttributesToRender(HtmlTextWriter w)
		{
			w.AddAttribute("data-radclient", "dock");
			w.AddAttribute("data-uniqueid", UniqueID);
			w.AddAttribute("data-dockstate", ClientID + "_state");
			if (EnableDrag && DockMode != DockMode.Floating) { w.AddAttribute("draggable", "true"); w.AddAttribute("ondragstart", "event.dataTransfer.setData('text',this.id)"); }
			if (Closed) w.AddStyleAttribute(HtmlTextWriterStyle.Display, "none");
			base.AddAttributesToRender(w);
		}

		protected override void RenderContents(HtmlTextWriter w)
		{
			w.AddAttribute(HtmlTextWriterAttribute.Type, "hidden");
			w.AddAttribute(HtmlTextWriterAttribute.Id, ClientID + "_state");
			w.AddAttribute(HtmlTextWriterAttribute.Name, UniqueID + "$state");
			w.AddAttribute(HtmlTextWriterAttribute.Value, GetState().ToString());
			w.RenderBeginTag(HtmlTextWriterTag.Input);
			w.RenderEndTag();
			w.RenderBeginTag(HtmlTextWriterTag.Div);
			w.RenderBeginTag(HtmlTextWriterTag.Span);
			w.WriteEncodedText(Title);
			w.RenderEndTag();
			foreach (DockCommand c in commands)
			{
				string js = "";
				// A handler that cancels the command (eventArgs.set_cancel(true)) stops its own action and postback.
				if (!string.IsNullOrEmpty(c.OnClientCommand))
					js += "var a={_c:false,Command:{get_name:function(){return '" + ClientScript.Js(c.Name) + "'}},set_cancel:function(c){this._c=c},get_cancel:function(){return this._c}};"
						+ c.OnClientCommand + "(radDock('" + ClientID + "','" + ContentContainer.ClientID + "'),a);if(a._c)return false;";
				if (c is DockCloseCommand) js += "var d=document.getElementById('" + ClientID + "');d.style.display='none';radDockSync();";
				if (c is DockExpandCollapseCommand) js += "var b=document.getElementById('" + ContentContainer.ClientID + "');b.style.display=b.style.display=='none'?'':'none';";
				if (c.AutoPostBack || CommandsAutoPostBack || AutoPostBack) js += Page.ClientScript.GetPostBackEventReference(this, c.Name) + ";";
				if (!string.IsNullOrEmpty(c.CssClass)) w.AddAttribute(HtmlTextWriterAttribute.Class, c.CssClass);
				w.AddAttribute(HtmlTextWriterAttribute.Href, "#");
				w.AddAttribute(HtmlTextWriterAttribute.Title, c.Text ?? c.Name);
				w.AddAttribute(HtmlTextWriterAttribute.Onclick, js + "return false;");
				w.RenderBeginTag(HtmlTextWriterTag.A);
				w.WriteEncodedText(" [" + (c.Text ?? c.Name) + "]");
				w.RenderEndTag();
			}
			w.RenderEndTag();
			if (Collapsed) ContentContainer.Style[HtmlTextWriterStyle.Display] = "none";
			if (!ContentContainer.HasControls() && Text.Length > 0) ContentContainer.Controls.Add(new LiteralControl(Text));
			ContentContainer.RenderControl(w);
		}
	}

	[ParseChildren(false), PersistChildren(true)]
	public class RadDockZone : RadWebControl
	{
		public RadDockZone() : base(HtmlTextWriterTag.Div) { }
		/// <summary>
		/// Orientation is only stored in this stub, and the zone renders the same for both values,
		/// unlike RadDockZone, which lays its docks out side by side when it is Horizontal.
		/// </summary>
		public Orientation Orientation { get { return (Orientation?)ViewState["Orientation"] ?? Orientation.Vertical; } set { ViewState["Orientation"] = value; } }
		public IList<RadDock> Docks { get { return Controls.OfType<RadDock>().ToList(); } }

		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);
			if (Page != null) RadDock.RegisterScript(this);
		}

		protected override void AddAttributesToRender(HtmlTextWriter w)
		{
			w.AddAttribute("data-radclient", "zone");
			w.AddAttribute("data-dockzone", "1");
			w.AddAttribute("ondragover", "event.preventDefault()");
			w.AddAttribute("ondrop", "radDockDrop(event,this)");
			base.AddAttributesToRender(w);
		}
	}

	/// <summary>Holds the zones and docks; asks for their places when the page loads and reports them when it is saved.</summary>
	[ParseChildren(false), PersistChildren(true)]
	public class RadDockLayout : Control
	{
		public event DockLayoutEventHandler LoadDockLayout;
		public event DockLayoutEventHandler SaveDockLayout;

		private static IEnumerable<T> Below<T>(Control c) where T : Control
		{
			foreach (Control child in c.Controls)
			{
				if (child is T) yield return (T)child;
				foreach (T t in Below<T>(child)) yield return t;
			}
		}

		public IList<RadDock> RegisteredDocks { get { return Below<RadDock>(this).ToList(); } }
		public IList<RadDockZone> RegisteredZones { get { return Below<RadDockZone>(this).ToList(); } }

		public List<DockState> GetRegisteredDocksState() { return GetRegisteredDocksState(false); }

		/// <summary>The states of the docks; with omitClosedDocks the closed ones are left out.</summary>
		public List<DockState> GetRegisteredDocksState(bool omitClosedDocks)
		{
			return RegisteredDocks.Where(d => !omitClosedDocks || !d.Closed).Select(d => d.GetState()).ToList();
		}

		protected override void OnInit(EventArgs e)
		{
			base.OnInit(e);
			// In this stub the handler always gets empty Positions and Indices, whereas
			// RadDockLayout fills them with each registered dock's zone and place. A handler here
			// has to read those places through GetRegisteredDocksState instead.
			if (Page != null) Page.SaveStateComplete += (s, a) => { if (SaveDockLayout != null) SaveDockLayout(this, new DockLayoutEventArgs(new Dictionary<string, string>(), new Dictionary<string, int>())); };
		}

		/// <summary>Places the docks: where the browser moved them, else where LoadDockLayout says.</summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			var args = new DockLayoutEventArgs(new Dictionary<string, string>(), new Dictionary<string, int>());
			if (LoadDockLayout != null) LoadDockLayout(this, args);
			foreach (RadDock dock in RegisteredDocks)
			{
				if (dock.PostedState != null)
				{
					args.Positions[dock.UniqueName] = dock.PostedState.DockZoneID;
					args.Indices[dock.UniqueName] = dock.PostedState.Index;
				}
			}
			IList<RadDockZone> zones = RegisteredZones;
			foreach (RadDock dock in RegisteredDocks.OrderBy(d => args.Indices.ContainsKey(d.UniqueName) ? args.Indices[d.UniqueName] : int.MaxValue))
			{
				string zoneId;
				if (!args.Positions.TryGetValue(dock.UniqueName, out zoneId)) continue;
				RadDockZone zone = zones.FirstOrDefault(z => z.ClientID == zoneId || z.ID == zoneId);
				if (zone == null) continue;
				int index = args.Indices.ContainsKey(dock.UniqueName) ? args.Indices[dock.UniqueName] : zone.Controls.Count;
				if (dock.Parent != null) dock.Parent.Controls.Remove(dock);
				zone.Controls.AddAt(Math.Max(0, Math.Min(index, zone.Controls.Count)), dock);
			}
		}
	}
}
