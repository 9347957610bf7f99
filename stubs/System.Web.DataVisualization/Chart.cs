// Stand-in for the outside library System.Web.DataVisualization (namespace
// System.Web.UI.DataVisualization.Charting), written for this build on Linux; Mono has none.
// The chart is written as HTML: its titles, then one bar a data point, as long as its value
// is against the largest value (or the Y axis maximum).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace System.Web.UI.DataVisualization.Charting
{
	public enum SeriesChartType { Point, FastPoint, Bubble, Line, Spline, StepLine, FastLine, Bar, StackedBar, StackedBar100, Column, StackedColumn, StackedColumn100, Area, SplineArea, StackedArea, StackedArea100, Pie, Doughnut }

	public class Axis
	{
		public Axis() { Maximum = double.NaN; Minimum = double.NaN; }
		public double Maximum { get; set; }
		public double Minimum { get; set; }
		public string Title { get; set; }
	}

	public class ChartArea
	{
		public ChartArea() { AxisX = new Axis(); AxisY = new Axis(); }
		public ChartArea(string name) : this() { Name = name; }
		public string Name { get; set; }
		public Axis AxisX { get; private set; }
		public Axis AxisY { get; private set; }
	}

	/// <summary>A list whose entries can also be reached by name.</summary>
	public class NamedList<T> : List<T>
	{
		private readonly Func<T, string> name;
		private readonly Func<string, T> make;
		internal NamedList(Func<T, string> name, Func<string, T> make) { this.name = name; this.make = make; }

		/// <summary>The entry of that name; one is added when there is none.</summary>
		public T this[string key]
		{
			// A name that no entry holds adds a new entry here. The real Chart's named collections
			// throw an ArgumentException for such a name. FindByName returns null in both.
			get { T found = this.FirstOrDefault(x => name(x) == key); if (found == null) { found = make(key); Add(found); } return found; }
		}

		public T Add(string key) { T item = make(key); Add(item); return item; }
		public T FindByName(string key) { return this.FirstOrDefault(x => name(x) == key); }
	}

	public class ChartAreaCollection : NamedList<ChartArea>
	{
		public ChartAreaCollection() : base(a => a.Name, n => new ChartArea(n)) { }
	}

	public class DataPoint
	{
		public DataPoint() { YValues = new double[] { 0 }; }
		public DataPoint(double x, double y) { XValue = x; YValues = new[] { y }; }
		public double XValue { get; set; }
		public double[] YValues { get; set; }
		public string AxisLabel { get; set; }
		public string ToolTip { get; set; }
		public string MapAreaAttributes { get; set; }
		public string Url { get; set; }
		public Color Color { get; set; }
	}

	public class DataPointCollection : List<DataPoint>
	{
		/// <summary>
		/// The x argument only becomes the point's AxisLabel text, and XValue stays 0. The real
		/// collection stores a numeric x as the point's XValue.
		/// </summary>
		public int AddXY(object x, params object[] y)
		{
			Add(new DataPoint { AxisLabel = Convert.ToString(x, CultureInfo.CurrentCulture), YValues = y.Select(v => Convert.ToDouble(v, CultureInfo.CurrentCulture)).ToArray() });
			return Count - 1;
		}

		public int AddY(params object[] y) { return AddXY(Count + 1, y); }
	}

	public class Series
	{
		private readonly Dictionary<string, string> custom = new Dictionary<string, string>();

		public Series() { Points = new DataPointCollection(); ChartType = SeriesChartType.Column; }
		public Series(string name) : this() { Name = name; }

		public string Name { get; set; }
		public SeriesChartType ChartType { get; set; }
		public int BorderWidth { get; set; }
		public int ShadowOffset { get; set; }
		public Color Color { get; set; }
		public string ToolTip { get; set; }
		public string XValueMember { get; set; }
		public string YValueMembers { get; set; }
		public string ChartArea { get; set; }
		public DataPointCollection Points { get; private set; }

		/// <summary>Custom drawing properties such as DrawingStyle.</summary>
		public string this[string name]
		{
			get { string v; return custom.TryGetValue(name, out v) ? v : null; }
			set { custom[name] = value; }
		}
	}

	public class SeriesCollection : NamedList<Series>
	{
		public SeriesCollection() : base(s => s.Name, n => new Series(n)) { }
	}

	public class Title
	{
		public Title() { }
		public Title(string text) { Text = text; }
		public string Text { get; set; }
		public string Name { get; set; }
		public Font Font { get; set; }
		public Color ForeColor { get; set; }
		public Color BackColor { get; set; }
		public Color BorderColor { get; set; }
		public ContentAlignment Alignment { get; set; }
		public string ToolTip { get; set; }
	}

	public class TitleCollection : List<Title>
	{
		public Title Add(string text) { var t = new Title(text); Add(t); return t; }
	}

	/// <summary>The clickable area of one data point.</summary>
	public class MapArea
	{
		public string ToolTip { get; set; }
		public string MapAreaAttributes { get; set; }
		public string Url { get; set; }
	}

	public class MapAreasCollection : List<MapArea> { }

	public class CustomizeMapAreasEventArgs : EventArgs
	{
		public CustomizeMapAreasEventArgs(MapAreasCollection items) { MapAreaItems = items; }
		public MapAreasCollection MapAreaItems { get; private set; }
	}

	public class Chart : DataBoundControl
	{
		public Chart()
		{
			Series = new SeriesCollection();
			ChartAreas = new ChartAreaCollection();
			Titles = new TitleCollection();
		}

		[PersistenceMode(PersistenceMode.InnerProperty)] public SeriesCollection Series { get; private set; }
		[PersistenceMode(PersistenceMode.InnerProperty)] public ChartAreaCollection ChartAreas { get; private set; }
		[PersistenceMode(PersistenceMode.InnerProperty)] public TitleCollection Titles { get; private set; }

		public event EventHandler<CustomizeMapAreasEventArgs> CustomizeMapAreas;

		/// <summary>Fills the points of each series from the records, by its XValueMember and YValueMembers.</summary>
		protected override void PerformDataBinding(IEnumerable data)
		{
			base.PerformDataBinding(data);
			if (data == null) return;
			foreach (Series s in Series.Where(x => !string.IsNullOrEmpty(x.YValueMembers)))
			{
				s.Points.Clear();
				foreach (object record in data)
				{
					string label = string.IsNullOrEmpty(s.XValueMember) ? null : Convert.ToString(Eval(record, s.XValueMember), CultureInfo.CurrentCulture);
					double[] y = s.YValueMembers.Split(',').Select(m => Eval(record, m.Trim())).Select(v => v == null || v is DBNull ? 0 : Convert.ToDouble(v, CultureInfo.CurrentCulture)).ToArray();
					s.Points.Add(new DataPoint { AxisLabel = label, YValues = y });
				}
			}
		}

		/// <summary>A field of a record: a column of a DataRow, else a property read by DataBinder.</summary>
		private static object Eval(object record, string field)
		{
			var row = record as System.Data.DataRow;
			return row != null ? row[field] : DataBinder.Eval(record, field);
		}

		protected override object SaveViewState()
		{
			var series = Series.Select(s => new object[] { s.Name, (int)s.ChartType, s.Color.ToArgb(), s.ToolTip,
				s.Points.Select(p => new object[] { p.AxisLabel, p.YValues, p.ToolTip, p.MapAreaAttributes }).ToArray() }).ToArray();
			return new Triplet(base.SaveViewState(), series, Titles.Select(t => t.Text).ToArray());
		}

		protected override void LoadViewState(object savedState)
		{
			var t = savedState as Triplet;
			if (t == null) { base.LoadViewState(savedState); return; }
			base.LoadViewState(t.First);
			Series.Clear();
			foreach (object[] s in (object[])t.Second)
			{
				var series = new Series((string)s[0]) { ChartType = (SeriesChartType)(int)s[1], Color = Color.FromArgb((int)s[2]), ToolTip = (string)s[3] };
				foreach (object[] p in (object[])s[4]) series.Points.Add(new DataPoint { AxisLabel = (string)p[0], YValues = (double[])p[1], ToolTip = (string)p[2], MapAreaAttributes = (string)p[3] });
				Series.Add(series);
			}
			Titles.Clear();
			foreach (string text in (string[])t.Third) Titles.Add(text);
		}

		protected override HtmlTextWriterTag TagKey { get { return HtmlTextWriterTag.Div; } }

		/// <summary>Puts a point's values in place of #INDEX, #VALX and #VALY.</summary>
		private static string Keywords(string text, DataPoint p, int index)
		{
			// Only these three keywords are replaced, and #VALX gives the axis label. Other
			// keywords the real Chart knows, such as #PERCENT or #SERIESNAME, stay in the text as
			// written.
			if (string.IsNullOrEmpty(text)) return text;
			return text.Replace("#INDEX", index.ToString(CultureInfo.InvariantCulture)).Replace("#VALX", p.AxisLabel ?? "")
				.Replace("#VALY", p.YValues.Length > 0 ? p.YValues[0].ToString(CultureInfo.CurrentCulture) : "");
		}

		protected override void RenderContents(HtmlTextWriter w)
		{
			foreach (Title title in Titles)
			{
				if (!title.ForeColor.IsEmpty) w.AddStyleAttribute(HtmlTextWriterStyle.Color, ColorTranslator.ToHtml(title.ForeColor));
				if (title.Font != null) { w.AddStyleAttribute(HtmlTextWriterStyle.FontFamily, title.Font.FontFamily.Name); w.AddStyleAttribute(HtmlTextWriterStyle.FontSize, title.Font.SizeInPoints.ToString(CultureInfo.InvariantCulture) + "pt"); if (title.Font.Bold) w.AddStyleAttribute(HtmlTextWriterStyle.FontWeight, "bold"); }
				w.AddStyleAttribute(HtmlTextWriterStyle.TextAlign, title.Alignment.ToString().EndsWith("Left") ? "left" : title.Alignment.ToString().EndsWith("Right") ? "right" : "center");
				if (!string.IsNullOrEmpty(title.ToolTip)) w.AddAttribute(HtmlTextWriterAttribute.Title, title.ToolTip);
				w.RenderBeginTag(HtmlTextWriterTag.Div);
				w.WriteEncodedText(title.Text ?? "");
				w.RenderEndTag();
			}
			foreach (Series s in Series)
			{
				var points = s.Points;
				var areas = new MapAreasCollection();
				areas.AddRange(points.Select((p, i) => new MapArea { ToolTip = Keywords(p.ToolTip ?? s.ToolTip, p, i), MapAreaAttributes = Keywords(p.MapAreaAttributes, p, i), Url = p.Url }));
				// The event fires once for each series, with only that series' areas. The real
				// Chart raises it once with every map area of the chart.
				if (CustomizeMapAreas != null) CustomizeMapAreas(this, new CustomizeMapAreasEventArgs(areas));
				ChartArea area = string.IsNullOrEmpty(s.ChartArea) ? ChartAreas.FirstOrDefault() : ChartAreas.FindByName(s.ChartArea);
				double max = area != null && !double.IsNaN(area.AxisY.Maximum) ? area.AxisY.Maximum : points.Select(p => p.YValues.Length > 0 ? p.YValues[0] : 0).DefaultIfEmpty(0).Max();
				double total = points.Sum(p => p.YValues.Length > 0 ? Math.Max(0, p.YValues[0]) : 0);
				bool pie = s.ChartType == SeriesChartType.Pie || s.ChartType == SeriesChartType.Doughnut;
				w.RenderBeginTag(HtmlTextWriterTag.Table);
				for (int i = 0; i < points.Count; i++)
				{
					DataPoint p = points[i];
					double y = p.YValues.Length > 0 ? p.YValues[0] : 0;
					double share = pie ? (total > 0 ? y / total : 0) : (max > 0 ? y / max : 0);
					w.RenderBeginTag(HtmlTextWriterTag.Tr);
					w.RenderBeginTag(HtmlTextWriterTag.Td);
					w.WriteEncodedText(p.AxisLabel ?? "");
					w.RenderEndTag();
					w.AddStyleAttribute(HtmlTextWriterStyle.Width, "100%");
					w.RenderBeginTag(HtmlTextWriterTag.Td);
					MapArea a = i < areas.Count ? areas[i] : null;
					// An area's Url is never written, so a point gets no link. The real Chart puts
					// the Url into the image map as the area's href.
					w.Write("<div" + (a != null && !string.IsNullOrEmpty(a.MapAreaAttributes) ? " " + a.MapAreaAttributes : ""));
					w.Write(" style=\"width:{0}%;height:1em;background-color:{1}\"{2}></div>", Math.Round(Math.Max(0, Math.Min(1, share)) * 100, 1).ToString(CultureInfo.InvariantCulture),
						ColorTranslator.ToHtml(p.Color.IsEmpty ? (s.Color.IsEmpty ? Color.SteelBlue : s.Color) : p.Color),
						a != null && !string.IsNullOrEmpty(a.ToolTip) ? " title=\"" + HttpUtility.HtmlAttributeEncode(a.ToolTip) + "\"" : "");
					w.RenderEndTag();
					w.RenderBeginTag(HtmlTextWriterTag.Td);
					w.WriteEncodedText(pie ? Math.Round(share * 100, 1).ToString(CultureInfo.CurrentCulture) + "%" : y.ToString(CultureInfo.CurrentCulture));
					w.RenderEndTag();
					w.RenderEndTag();
				}
				w.RenderEndTag();
			}
		}
	}
}
