/*
 * Supplies the shared settings and rendering helpers for table-style data views. The constructor
 * fills three Style objects (header, label, data) plus padding, spacing and row-separator
 * settings, and the public properties read and write straight through to that state, so designer
 * edits land in the same objects the renderer reads. A subclass implements Render and must set
 * columnCount before calling RenderRowSeperator, because that helper spans its single cell across
 * that many columns. RenderFontAttributes and StringArrayToString turn a FontInfo into pending
 * inline style attributes on an HtmlTextWriter, which the writer attaches to whatever tag is begun
 * next.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Fenvolia.Web.UI.WebControls
{
	[
	DefaultProperty("HeaderEnabled"),
	Description("Implements a DataViewBase Control for use with the VerticalTabStrip control."),
	ParseChildren(false),
	ToolboxData("<{0}:DataViewBase runat=server></{0}:DataViewBase>")
	]
	public abstract class DataViewBase : WebControl
	{
		/// <summary>
		/// Backing state that subclass Render methods read directly; each public property below
		/// forwards to one of these fields or to a member of the three Style objects.
		/// </summary>
		protected bool headerEnabled;
		protected string headerText;
		protected Style headerStyle;
		protected Style labelStyle;
		protected Style dataStyle;
		protected Unit cellPadding;
		protected Unit cellSpacing;
		protected bool rowSeperatorEnabled;
		protected Color rowSeperatorColor;
		protected Unit rowSeperatorHeight;
		/// <summary>
		/// Number of columns a full-width row spans; it stays 0 from the constructor until a
		/// subclass assigns it, and RenderRowSeperator writes it as the colspan.
		/// </summary>
		protected int columnCount;

		public DataViewBase()
		{
			// These local colors are the same values the DefaultValue attributes on the properties
			// below state (for example 102,153,204 for HeaderBackColor), so the designer treats
			// untouched properties as unchanged and does not persist them.
			Color cornflowerBlue = Color.FromArgb(102, 153, 204);
			Color darkRed = Color.FromArgb(24, 50, 75);
			Color black = Color.Black;

			Color gainsboro = Color.FromArgb(238, 238, 238);
			Color silver = Color.FromArgb(192, 192, 192);
			Color darkGray = Color.FromArgb(153, 153, 153);
			Color white = Color.White;

			// Set Default Width
			this.Width = new Unit("100%");

			// initalize header props
			this.headerEnabled = false;
			this.headerText = String.Empty;
			this.headerStyle = new Style();
			this.headerStyle.Font.Bold = true;
			this.headerStyle.Font.Italic = false;
			this.headerStyle.Font.Name = "Arial";
			this.headerStyle.Font.Overline = false;
			this.headerStyle.Font.Size = new FontUnit("11pt");
			this.headerStyle.Font.Strikeout = false;
			this.headerStyle.Font.Underline = false;
			this.headerStyle.ForeColor = white;
			this.headerStyle.BackColor = cornflowerBlue;
			// Header border equal to header background is the default, which HorizontalDataView
			// reads as a header with no border.
			this.headerStyle.BorderColor = cornflowerBlue;
			// A zero height is later written by HorizontalDataView as the header row's height
			// attribute "0".
			this.headerStyle.Height = new Unit(0);

			this.labelStyle = new Style();
			this.labelStyle.Font.Bold = true;
			this.labelStyle.Font.Italic = false;
			this.labelStyle.Font.Name = "Verdana";
			this.labelStyle.Font.Overline = false;
			this.labelStyle.Font.Size = new FontUnit("8pt");
			this.labelStyle.Font.Strikeout = false;
			this.labelStyle.Font.Underline = false;
			this.labelStyle.ForeColor = darkRed;
			this.labelStyle.BackColor = gainsboro;
			this.labelStyle.BorderColor = cornflowerBlue;
			this.labelStyle.Height = new Unit(0);

			this.dataStyle = new Style();
			this.dataStyle.Font.Bold = false;
			this.dataStyle.Font.Italic = false;
			this.dataStyle.Font.Name = "Verdana";
			this.dataStyle.Font.Overline = false;
			this.dataStyle.Font.Size = new FontUnit("8pt");
			this.dataStyle.Font.Strikeout = false;
			this.dataStyle.Font.Underline = false;
			this.dataStyle.ForeColor = black;
			this.dataStyle.BackColor = white;
			this.dataStyle.BorderColor = cornflowerBlue;
			this.dataStyle.Height = new Unit(0);

			// A Unit built from an int is in pixels, giving the 4px and 2px that the CellPadding
			// and CellSpacing DefaultValue attributes state.
			this.cellPadding = new Unit(4);
			this.cellSpacing = new Unit(2);
			this.rowSeperatorEnabled = false;
			this.rowSeperatorColor = darkRed;
			this.rowSeperatorHeight = new Unit(1);
			this.columnCount = 0;
		}

		[
		Bindable(false),
		DefaultValue(typeof(bool), "false"),
		Category("Appearance"),
		Description("Indicates whether a header should be rendered for the resulting table."),
		]
		public bool HeaderEnabled
		{
			get {return this.headerEnabled;}
			set {this.headerEnabled = value;}
		}

		[
		Bindable(false),
		DefaultValue(""),
		Category("Appearance"),
		Description("The text to display within the header when enabled.")
		]
		public string HeaderText
		{
			get {return this.headerText;}
			set {this.headerText = value;}
		}

        /// <summary>
        /// No setter: callers change the header font by editing the returned FontInfo of
        /// headerStyle, and Content serialization lets the designer persist its sub-properties.
        /// </summary>
        [NotifyParentProperty(true), DefaultValue(null), Category("Appearance"), Description("The font used for the header text when enabled."), Bindable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public FontInfo HeaderFont
		{
			get {return this.headerStyle.Font;}
		}

		[
		Bindable(false),
		DefaultValue(typeof(Color), "White"),
		Category("Appearance"),
		Description("The color used for the header text when enabled.")
		]
		public Color HeaderForeColor
		{
			get {return this.headerStyle.ForeColor;}
			set {this.headerStyle.ForeColor = value;}
		}

		[
		Bindable(false),
		DefaultValue(typeof(Color), "102, 153, 204"),
		Category("Appearance"),
		Description("Indicates the background color for the header.")
		]
		public Color HeaderBackColor
		{
			get {return this.headerStyle.BackColor;}
			set {this.headerStyle.BackColor = value;}
		}

		[
		Bindable(false),
		DefaultValue(typeof(Color), "102, 153, 204"),
		Category("Appearance"),
		Description("Indicates the border color for the header.")
		]
		public Color HeaderBorderColor
		{
			get {return this.headerStyle.BorderColor;}
			set {this.headerStyle.BorderColor = value;}
		}

        [NotifyParentProperty(true), DefaultValue(null), Category("Appearance"), Description("Specifies the font used for the data labels."), Bindable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public FontInfo LabelFont
		{
			get {return this.labelStyle.Font;}
		}

		[
		Bindable(false),
		DefaultValue(typeof(Color), "24, 50, 75"),
		Category("Appearance"),
		Description("Specifies the foreground color for the data label cells.")
		]
		public Color LabelForeColor
		{
			get {return this.labelStyle.ForeColor;}
			set {this.labelStyle.ForeColor = value;}
		}

		[
		Bindable(false),
		DefaultValue(typeof(Color), "238, 238, 238"),
		Category("Appearance"),
		Description("Specifies the background color for the data labels.")
		]
		public Color LabelBackColor
		{
			get {return this.labelStyle.BackColor;}
			set {this.labelStyle.BackColor = value;}
		}

        [NotifyParentProperty(true), DefaultValue(null), Category("Appearance"), Description(""), Bindable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public FontInfo DataFont
		{
			get {return this.dataStyle.Font;}
		}

		[
		Bindable(false),
		DefaultValue(typeof(Color), "Black"),
		Category("Appearance"),
		Description("Specifies the foreground color for the data cells.")
		]
		public Color DataForeColor
		{
			get {return this.dataStyle.ForeColor;}
			set {this.dataStyle.ForeColor = value;}
		}

		[
		Bindable(false),
		DefaultValue(typeof(Color), "White"),
		Category("Appearance"),
		Description("Specifies the background color for the data cells.")
		]
		public Color DataBackColor
		{
			get {return this.dataStyle.BackColor;}
			set {this.dataStyle.BackColor = value;}
		}

		[
		Bindable(false),
		DefaultValue(typeof(Unit), "4px"),
		Category("Appearance"),
		Description("Specifies the padding of the data view cells."),
		]
		public Unit CellPadding
		{
			get {return this.cellPadding;}
			set {this.cellPadding = value;}
		}

		[
		Bindable(false),
		DefaultValue(typeof(Unit), "2px"),
		Category("Appearance"),
		Description("Specifies the spacing of the data view cells."),
		]
		public Unit CellSpacing
		{
			get {return this.cellSpacing;}
			set {this.cellSpacing = value;}
		}

		[
		Bindable(false),
		DefaultValue(typeof(bool), "false"),
		Category("Appearance"),
		Description("Indicates whether row seperators are rendered.")
		]
		public bool RowSeperatorEnabled
		{
			get {return this.rowSeperatorEnabled;}
			set {this.rowSeperatorEnabled = value;}
		}

		[
		Bindable(false),
		DefaultValue(typeof(Color), "24, 50, 75"),
		Category("Appearance"),
		Description("Specifies the color for the row seperators if enabled.")
		]
		public Color RowSeperatorColor
		{
			get {return this.rowSeperatorColor;}
			set {this.rowSeperatorColor = value;}
		}

		[
		Bindable(false),
		DefaultValue(typeof(Unit), "1px"),
		Category("Appearance"),
		Description("Specifies the height/thickness of the row seperators if enabled.")
		]
		public Unit RowSeperatorHeight
		{
			get {return this.rowSeperatorHeight;}
			set {this.rowSeperatorHeight = value;}
		}

		/// <summary>
		/// Overriding only the getter keeps WebControl's setter, so these values can still be set
		/// in code; Browsable(false) only hides them from the property grid.
		/// </summary>
		[
		Browsable(false)
		]
		public override Color ForeColor
		{
			get {return base.ForeColor;}
		}

		[
		Browsable(false)
		]
		public override FontInfo Font
		{
			get {return base.Font;}
		}

		[
		Browsable(false)
		]
		public override Unit Height
		{
			get {return base.Height;}
		}

		// helper methods
		protected void RenderRowSeperator(HtmlTextWriter output)
		{
			// Only the numeric part of the Unit is written, with no unit suffix, so the default
			// Unit(1) becomes height 1.
			output.AddStyleAttribute("height", rowSeperatorHeight.Value.ToString());
			// ColorTranslator.ToHtml yields a "#RRGGBB" string for colors built with FromArgb,
			// such as the default separator color.
			output.AddAttribute(HtmlTextWriterAttribute.Bgcolor, System.Drawing.ColorTranslator.ToHtml(this.rowSeperatorColor));
			output.RenderBeginTag(HtmlTextWriterTag.Tr);
			// colspan comes from columnCount, so a subclass has to assign it before calling this
			// helper; with the constructor's 0 the attribute is written as colspan 0.
			output.AddAttribute(HtmlTextWriterAttribute.Colspan, this.columnCount.ToString());
			// The cell is left empty; the separator is drawn only by the row's height and
			// background color.
			output.RenderBeginTag(HtmlTextWriterTag.Td);
			output.RenderEndTag();
			output.RenderEndTag();
		}

		/// <summary>
		/// Queues style attributes on the writer without rendering any tag, so the caller must
		/// begin the element that should carry them right after this call.
		/// </summary>
		protected void RenderFontAttributes(HtmlTextWriter writer, System.Web.UI.WebControls.FontInfo font)
		{
			// Strikeout, underline and overline share one text-decoration value, so they are
			// collected here and written once at the end.
			System.String fontDecorators = String.Empty;

			// Multiple family names are joined with commas, for example Names {"Arial","Verdana"}
			// gives font-family Arial,Verdana; with no names no font-family is emitted.
			if(font.Names.Length > 0)
				writer.AddStyleAttribute(HtmlTextWriterStyle.FontFamily, this.StringArrayToString(font.Names, ','));

			FontUnit fu = font.Size;
			if(!fu.IsEmpty)
				writer.AddStyleAttribute(HtmlTextWriterStyle.FontSize, font.Size.ToString(System.Globalization.CultureInfo.InvariantCulture));
			if(font.Bold == true)
				writer.AddStyleAttribute(HtmlTextWriterStyle.FontWeight, "bold");
			if(font.Italic == true)
				writer.AddStyleAttribute(HtmlTextWriterStyle.FontStyle, "italic");
			if(font.Strikeout == true)
				fontDecorators += " line-through";
			if(font.Underline == true)
				fontDecorators += " underline";
			if(font.Overline == true)
				fontDecorators += " overline";
			if(fontDecorators.Length > 0)
				writer.AddStyleAttribute(HtmlTextWriterStyle.TextDecoration, fontDecorators);
		}

		/// <summary>
		/// Joins the strings by appending the delimiter after every element and then removing one
		/// trailing delimiter: {"a","b"} with ',' builds "a,b," and returns "a,b"; an empty array
		/// returns an empty string.
		/// </summary>
		protected string StringArrayToString(string[] stringArray, char delimiter)
		{
			string s = String.Empty;

			foreach(string i in stringArray)
				s += i + delimiter;

			// Only one character is trimmed, so a delimiter that belongs to the last element
			// itself survives: {"a,"} builds "a,," and returns "a,".
			if(s.Length > 0 && s.EndsWith(delimiter.ToString()))
				s = s.Substring(0, s.Length-1);

			return s;
		}

		/// <summary>
		/// Abstract so that each concrete view supplies its own table layout.
		/// </summary>
		protected abstract override void Render(HtmlTextWriter output);
	}
}
