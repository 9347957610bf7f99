// Stand-in for the outside library Telerik.Web.UI, written for this build on Linux.
// Date, time, number and colour inputs as the browser's own input fields, and a month calendar. The
// date, time and number fields are text fields (with the format they take shown in them), which the
// AJAX library's partial postbacks send, as they send no date, time or number fields.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using Telerik.Web.UI.Calendar;

namespace Telerik.Web.UI.Calendar
{
	/// <summary>
	/// Imitates Telerik's input controls and calendar with plain HTML: each InputControl writes its
	/// value into a named input, LoadPostData hands the posted text to TakePosted, and
	/// RaisePostDataChangedEvent raises the control's change event through OnChanged only when
	/// TakePosted reported a change, while RadCalendar posts day and month arguments back from
	/// links.
	/// </summary>
	public enum RecurringEvents { None, DayInMonth, DayAndMonth, Week, WeekAndMonth, Today }

	public class SelectedDateChangedEventArgs : EventArgs
	{
		public SelectedDateChangedEventArgs(DateTime? oldDate, DateTime? newDate) { OldDate = oldDate; NewDate = newDate; }
		public DateTime? OldDate { get; private set; }
		public DateTime? NewDate { get; private set; }
	}

	public delegate void SelectedDateChangedEventHandler(object sender, SelectedDateChangedEventArgs e);
}

namespace Telerik.Web.UI
{
	/// <summary>An input field whose value is read back from the form; raises Changed when it differs.</summary>
	public abstract class InputControl : RadWebControl, IPostBackDataHandler
	{
		protected InputControl() : base(HtmlTextWriterTag.Input) { }

		public bool AutoPostBack { get { return (bool?)ViewState["AutoPostBack"] ?? false; } set { ViewState["AutoPostBack"] = value; } }

		/// <summary>The value as the field holds it.</summary>
		protected abstract string FieldValue { get; }
		protected abstract string FieldType { get; }
		/// <summary>Takes the posted text; true when the value changed.</summary>
		protected abstract bool TakePosted(string text);
		protected abstract void OnChanged();

		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);
			if (Page != null && AutoPostBack) Page.ClientScript.GetPostBackEventReference(this, "");
		}

		protected override void AddAttributesToRender(HtmlTextWriter w)
		{
			w.AddAttribute(HtmlTextWriterAttribute.Type, FieldType);
			w.AddAttribute(HtmlTextWriterAttribute.Name, UniqueID);
			w.AddAttribute(HtmlTextWriterAttribute.Value, FieldValue);
			if (AutoPostBack && Page != null) w.AddAttribute(HtmlTextWriterAttribute.Onchange, Page.ClientScript.GetPostBackEventReference(this, ""));
			base.AddAttributesToRender(w);
		}

		public bool LoadPostData(string postDataKey, NameValueCollection post)
		{
			string text = post[UniqueID];
			return text != null && TakePosted(text);
		}

		public void RaisePostDataChangedEvent() { OnChanged(); }
	}

	/// <summary>A date (and for the subclasses, time) field holding a nullable DateTime.</summary>
	public abstract class DatePickerBase : InputControl
	{
		/// <summary>
		/// Created on first use of Calendar but never rendered or read by the picker, so settings
		/// made on it have no effect, unlike Telerik, where the date picker shows this RadCalendar
		/// as its pop-up.
		/// </summary>
		private RadCalendar calendar;

		public DateTime? SelectedDate
		{
			get { return (DateTime?)ViewState["SelectedDate"]; }
			set { ViewState["SelectedDate"] = value; }
		}

		public DateTime? DbSelectedDate { get { return SelectedDate; } set { SelectedDate = value; } }
		public DateTime MinDate { get { return (DateTime?)ViewState["MinDate"] ?? new DateTime(1980, 1, 1); } set { ViewState["MinDate"] = value; } }
		public DateTime MaxDate { get { return (DateTime?)ViewState["MaxDate"] ?? new DateTime(2099, 12, 31); } set { ViewState["MaxDate"] = value; } }
		public string SharedTimeViewID { get { return (string)ViewState["SharedTimeViewID"] ?? ""; } set { ViewState["SharedTimeViewID"] = value; } }

		/// <summary>Settings of the pop-up calendar; the browser's own picker is shown instead.</summary>
		public RadCalendar Calendar { get { return calendar ?? (calendar = new RadCalendar()); } }

		public event SelectedDateChangedEventHandler SelectedDateChanged;

		public void Clear() { SelectedDate = null; }

		protected abstract string Format { get; }
		protected override string FieldValue { get { return SelectedDate.HasValue ? SelectedDate.Value.ToString(Format, CultureInfo.InvariantCulture) : ""; } }
		private DateTime? previous;

		protected override bool TakePosted(string text)
		{
			previous = SelectedDate;
			DateTime parsed;
			DateTime? value = null;
			if (DateTime.TryParseExact(text.Trim(), new[] { Format, "yyyy-MM-dd'T'HH:mm", "yyyy-MM-dd'T'HH:mm:ss", "HH:mm:ss" }, CultureInfo.InvariantCulture, DateTimeStyles.None, out parsed)
				&& parsed >= MinDate && parsed <= MaxDate)
				value = parsed;
			SelectedDate = value;
			return value != previous;
		}

		protected override void OnChanged()
		{
			if (SelectedDateChanged != null) SelectedDateChanged(this, new SelectedDateChangedEventArgs(previous, SelectedDate));
		}

		protected override string FieldType { get { return "text"; } }

		protected override void AddAttributesToRender(HtmlTextWriter w)
		{
			w.AddAttribute("placeholder", Format.ToLowerInvariant());
			if (SharedTimeViewID.Length > 0 && NamingContainer != null)
			{
				Control view = NamingContainer.FindControl(SharedTimeViewID);
				if (view != null) w.AddAttribute("list", view.ClientID);
			}
			base.AddAttributesToRender(w);
		}
	}

	public class RadDatePicker : DatePickerBase
	{
		protected override string Format { get { return "yyyy-MM-dd"; } }
	}

	public class RadDateTimePicker : DatePickerBase
	{
		protected override string Format { get { return "yyyy-MM-dd HH:mm"; } }
	}

	/// <summary>Holds a time; the date part of SelectedDate is the date it was set with, else today.</summary>
	public class RadTimePicker : DatePickerBase
	{
		protected override string Format { get { return "HH:mm"; } }

		protected override bool TakePosted(string text)
		{
			DateTime day = (SelectedDate ?? DateTime.Today).Date;
			bool changed = base.TakePosted(text);
			if (SelectedDate.HasValue) SelectedDate = day + SelectedDate.Value.TimeOfDay;
			return changed;
		}
	}

	/// <summary>The times offered by time pickers that name it in SharedTimeViewID.</summary>
	public class RadTimeView : RadWebControl
	{
		public RadTimeView() : base(HtmlTextWriterTag.Unknown) { }
		public TimeSpan StartTime { get { return (TimeSpan?)ViewState["StartTime"] ?? TimeSpan.Zero; } set { ViewState["StartTime"] = value; } }
		public TimeSpan EndTime { get { return (TimeSpan?)ViewState["EndTime"] ?? TimeSpan.FromHours(24); } set { ViewState["EndTime"] = value; } }
		public TimeSpan Interval { get { return (TimeSpan?)ViewState["Interval"] ?? TimeSpan.FromHours(1); } set { ViewState["Interval"] = value; } }

		protected override void Render(HtmlTextWriter w)
		{
			w.AddAttribute(HtmlTextWriterAttribute.Id, ClientID);
			// Renders an HTML datalist of times that the browser offers as suggestions in any
			// field whose list attribute names it, unlike Telerik, which shows a clickable table
			// of times in the picker's pop-up.
			w.RenderBeginTag("datalist");
			for (TimeSpan t = StartTime; t < EndTime && Interval > TimeSpan.Zero; t += Interval)
			{
				w.AddAttribute(HtmlTextWriterAttribute.Value, new DateTime(t.Ticks).ToString("HH:mm", CultureInfo.InvariantCulture));
				w.RenderBeginTag(HtmlTextWriterTag.Option);
				w.RenderEndTag();
			}
			w.RenderEndTag();
		}
	}

	public class RadDate
	{
		public RadDate() { }
		public RadDate(DateTime date) { Date = date.Date; }
		public DateTime Date { get; set; }
		public static implicit operator DateTime(RadDate date) { return date.Date; }
	}

	public class RadCalendarDay
	{
		public RadCalendarDay() { }
		public RadCalendarDay(DateTime date) { Date = date; }
		public DateTime Date { get; set; }
		public RecurringEvents Repeatable { get; set; }
		public string ToolTip { get; set; }
		public bool IsDisabled { get; set; }

		internal bool Matches(DateTime day)
		{
			switch (Repeatable)
			{
				case RecurringEvents.Today: return day == DateTime.Today;
				case RecurringEvents.DayInMonth: return day.Day == Date.Day;
				case RecurringEvents.DayAndMonth: return day.Day == Date.Day && day.Month == Date.Month;
				case RecurringEvents.Week: return day.DayOfWeek == Date.DayOfWeek;
				case RecurringEvents.WeekAndMonth: return day.DayOfWeek == Date.DayOfWeek && day.Month == Date.Month;
				default: return day == Date.Date;
			}
		}
	}

	/// <summary>A month grid; a click on a day selects it (or with EnableMultiSelect toggles it), the arrows change month.</summary>
	public class RadCalendar : RadWebControl, IPostBackEventHandler
	{
		private readonly List<RadDate> selectedDates = new List<RadDate>();
		private readonly List<RadCalendarDay> specialDays = new List<RadCalendarDay>();
		private TableItemStyle tableStyle;

		public RadCalendar() : base(HtmlTextWriterTag.Table) { }

		public List<RadDate> SelectedDates { get { return selectedDates; } }
		public List<RadCalendarDay> SpecialDays { get { return specialDays; } }
		public TableItemStyle CalendarTableStyle { get { return tableStyle ?? (tableStyle = new TableItemStyle()); } }
		public bool EnableMultiSelect { get { return (bool?)ViewState["EnableMultiSelect"] ?? true; } set { ViewState["EnableMultiSelect"] = value; } }
		public bool ShowRowHeaders { get { return (bool?)ViewState["ShowRowHeaders"] ?? true; } set { ViewState["ShowRowHeaders"] = value; } }
		/// <summary>
		/// Ignored in this stub: day and month links always post back, unlike Telerik, where a
		/// calendar without AutoPostBack selects dates on the client and posts back only with the
		/// page.
		/// </summary>
		public bool AutoPostBack { get { return (bool?)ViewState["AutoPostBack"] ?? false; } set { ViewState["AutoPostBack"] = value; } }
		public DateTime FocusedDate { get { return (DateTime?)ViewState["FocusedDate"] ?? DateTime.Today; } set { ViewState["FocusedDate"] = value; } }

		public DateTime SelectedDate
		{
			get { return selectedDates.Count == 0 ? DateTime.MinValue : selectedDates[0].Date; }
			set { selectedDates.Clear(); selectedDates.Add(new RadDate(value)); }
		}

		public event SelectedDateChangedEventHandler SelectionChanged;

		protected override object SaveViewState()
		{
			return new Pair(base.SaveViewState(), selectedDates.Select(d => d.Date.Ticks).ToArray());
		}

		protected override void LoadViewState(object savedState)
		{
			var pair = savedState as Pair;
			if (pair == null) { base.LoadViewState(savedState); return; }
			base.LoadViewState(pair.First);
			selectedDates.Clear();
			selectedDates.AddRange(((long[])pair.Second).Select(t => new RadDate(new DateTime(t))));
		}

		/// <summary>Arguments: d + yyyyMMdd (a day), m + yyyyMM (a month to show).</summary>
		public void RaisePostBackEvent(string eventArgument)
		{
			DateTime date = DateTime.ParseExact(eventArgument.Substring(1).PadRight(8, '1').Substring(0, 8), "yyyyMMdd", CultureInfo.InvariantCulture);
			if (eventArgument[0] == 'm') { FocusedDate = date; return; }
			DateTime? old = selectedDates.Count == 0 ? (DateTime?)null : selectedDates[0].Date;
			RadDate existing = selectedDates.FirstOrDefault(d => d.Date == date);
			if (existing != null) selectedDates.Remove(existing);
			else { if (!EnableMultiSelect) selectedDates.Clear(); selectedDates.Add(new RadDate(date)); }
			if (SelectionChanged != null) SelectionChanged(this, new SelectedDateChangedEventArgs(old, existing == null ? date : (DateTime?)null));
		}

		protected override void AddAttributesToRender(HtmlTextWriter w)
		{
			base.AddAttributesToRender(w);
			if (tableStyle != null) tableStyle.AddAttributesToRender(w, this);
		}

		protected override void RenderContents(HtmlTextWriter w)
		{
			DateTime first = new DateTime(FocusedDate.Year, FocusedDate.Month, 1);
			string Link(string arg) { return Page.ClientScript.GetPostBackClientHyperlink(this, arg); }
			w.RenderBeginTag(HtmlTextWriterTag.Tr);
			w.AddAttribute(HtmlTextWriterAttribute.Colspan, ShowRowHeaders ? "8" : "7");
			w.RenderBeginTag(HtmlTextWriterTag.Th);
			w.Write("<a href=\"{0}\">&lt;</a> {1} <a href=\"{2}\">&gt;</a>", Link("m" + first.AddMonths(-1).ToString("yyyyMM")),
				first.ToString("MMMM yyyy", CultureInfo.CurrentCulture), Link("m" + first.AddMonths(1).ToString("yyyyMM")));
			w.RenderEndTag();
			w.RenderEndTag();
			// Weeks always start on Sunday in this stub, unlike Telerik, whose calendar follows
			// its FirstDayOfWeek setting or the culture's first day of the week.
			DateTime day = first.AddDays(-(int)first.DayOfWeek);
			for (int week = 0; week < 6; week++)
			{
				w.RenderBeginTag(HtmlTextWriterTag.Tr);
				if (ShowRowHeaders)
				{
					w.RenderBeginTag(HtmlTextWriterTag.Th);
					w.Write(CultureInfo.CurrentCulture.Calendar.GetWeekOfYear(day, CalendarWeekRule.FirstDay, DayOfWeek.Sunday));
					w.RenderEndTag();
				}
				for (int d = 0; d < 7; d++, day = day.AddDays(1))
				{
					RadCalendarDay special = specialDays.FirstOrDefault(s => s.Matches(day));
					var classes = new List<string>();
					if (selectedDates.Any(s => s.Date == day)) classes.Add("rcSelected");
					if (special != null) classes.Add("rcSpecial");
					if (day.Month != first.Month) classes.Add("rcOtherMonth");
					if (classes.Count > 0) w.AddAttribute(HtmlTextWriterAttribute.Class, string.Join(" ", classes));
					if (special != null && !string.IsNullOrEmpty(special.ToolTip)) w.AddAttribute(HtmlTextWriterAttribute.Title, special.ToolTip);
					w.RenderBeginTag(HtmlTextWriterTag.Td);
					if (special != null && special.IsDisabled) w.Write(day.Day);
					else w.Write("<a href=\"{0}\">{1}</a>", Link("d" + day.ToString("yyyyMMdd")), day.Day);
					w.RenderEndTag();
				}
				w.RenderEndTag();
			}
		}
	}

	public enum NumericType { Number, Currency, Percent }

	public class NumberFormat
	{
		public NumberFormat() { DecimalDigits = 2; }
		public int DecimalDigits { get; set; }
	}

	/// <summary>Names of client functions called on the field's events.</summary>
	public class InputClientEvents
	{
		public string OnKeyPress { get; set; }
		/// <summary>
		/// Never rendered by RadNumericTextBox in this stub, so the named function is not called,
		/// unlike Telerik, which calls it when the value changes on the client.
		/// </summary>
		public string OnValueChanged { get; set; }
		public string OnBlur { get; set; }
	}

	public class RadNumericTextBox : InputControl
	{
		private readonly NumberFormat numberFormat = new NumberFormat();
		private readonly InputClientEvents clientEvents = new InputClientEvents();
		private double? previous;

		public double? Value { get { return (double?)ViewState["Value"]; } set { ViewState["Value"] = value; } }
		public double? DbValue { get { return Value; } set { Value = value; } }
		public double MinValue { get { return (double?)ViewState["MinValue"] ?? double.MinValue; } set { ViewState["MinValue"] = value; } }
		public double MaxValue { get { return (double?)ViewState["MaxValue"] ?? double.MaxValue; } set { ViewState["MaxValue"] = value; } }
		/// <summary>
		/// Stored only: rendering and parsing here are the same for every NumericType, unlike
		/// Telerik, which shows currency symbols and percent signs for Currency and Percent.
		/// </summary>
		public NumericType Type { get { return (NumericType?)ViewState["Type"] ?? NumericType.Number; } set { ViewState["Type"] = value; } }
		[PersistenceMode(PersistenceMode.InnerProperty)]
		public NumberFormat NumberFormat { get { return numberFormat; } }
		[PersistenceMode(PersistenceMode.InnerProperty)]
		public InputClientEvents ClientEvents { get { return clientEvents; } }

		/// <summary>The value as text in the current culture; setting it parses it (empty clears it).</summary>
		public string Text
		{
			get { return Value.HasValue ? Value.Value.ToString(CultureInfo.CurrentCulture) : ""; }
			set { double d; Value = double.TryParse(value, NumberStyles.Any, CultureInfo.CurrentCulture, out d) ? d : (double?)null; }
		}

		public event EventHandler TextChanged;

		protected override string FieldType { get { return "text"; } }
		protected override string FieldValue { get { return Value.HasValue ? Math.Round(Value.Value, numberFormat.DecimalDigits).ToString(CultureInfo.InvariantCulture) : ""; } }

		protected override bool TakePosted(string text)
		{
			previous = Value;
			double d;
			Value = double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? Math.Max(MinValue, Math.Min(MaxValue, Math.Round(d, numberFormat.DecimalDigits))) : (double?)null;
			return Value != previous;
		}

		protected override void OnChanged() { if (TextChanged != null) TextChanged(this, EventArgs.Empty); }

		protected override void AddAttributesToRender(HtmlTextWriter w)
		{
			w.AddAttribute("inputmode", numberFormat.DecimalDigits <= 0 ? "numeric" : "decimal");
			// The handler gets the DOM element and DOM event here, unlike Telerik, which passes
			// its client-side control object and its own event arguments object.
			if (!string.IsNullOrEmpty(clientEvents.OnKeyPress)) w.AddAttribute("onkeypress", clientEvents.OnKeyPress + "(this,event)");
			if (!string.IsNullOrEmpty(clientEvents.OnBlur)) w.AddAttribute("onblur", clientEvents.OnBlur + "(this,event)");
			base.AddAttributesToRender(w);
		}
	}

	public class RadColorPicker : InputControl
	{
		public Color SelectedColor
		{
			get { object v = ViewState["SelectedColor"]; return v == null ? Color.Empty : Color.FromArgb((int)v); }
			set { ViewState["SelectedColor"] = value.ToArgb(); }
		}

		public event EventHandler ColorChanged;

		protected override string FieldType { get { return "color"; } }
		protected override string FieldValue { get { Color c = SelectedColor; return c.IsEmpty ? "#000000" : string.Format("#{0:x2}{1:x2}{2:x2}", c.R, c.G, c.B); } }

		protected override bool TakePosted(string text)
		{
			Color old = SelectedColor;
			try { SelectedColor = ColorTranslator.FromHtml(text); } catch (Exception) { return false; }
			return SelectedColor.ToArgb() != old.ToArgb();
		}

		protected override void OnChanged() { if (ColorChanged != null) ColorChanged(this, EventArgs.Empty); }
	}
}
