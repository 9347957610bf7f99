/*
 * Renders its Rows as an HTML table using the styles held by DataViewBase. Render first sets
 * columnCount from the first row, writes the table tag with the control's own appearance settings,
 * then either a header section or, when the header is off and separators are on, a leading
 * separator row. Each DataViewRow becomes a tr whose items become td cells chosen by item Type,
 * with background colors alternating between rows and an optional separator after every row. Style
 * attributes are queued before each RenderBeginTag because the writer attaches pending attributes
 * to the next tag it opens.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Fenvolia.Web.UI.WebControls
{
	[
	DefaultProperty("HeaderEnabled"),
	Description("Implements a HorizontalDataView Control for use with the VerticalTabStrip control."),
	ParseChildren(false),
	ToolboxData("<{0}:HorizontalDataView runat=server></{0}:HorizontalDataView>")
	]
	public class HorizontalDataView : DataViewBase
	{
		private DataViewRowCollection rows;
		/// <summary>
		/// Fixed backgrounds used on every other row in place of DataBackColor and LabelBackColor;
		/// they are not exposed as properties.
		/// </summary>
		private Color _alternatingDataStyleBgColor = ColorTranslator.FromHtml("#F5F5F5");
		private Color _alternatingLabelStyleBgColor = ColorTranslator.FromHtml("#E6E6E6");

		public HorizontalDataView()
		{
			rows = new DataViewRowCollection();
			this.labelStyle.Font.Bold = true;
		}

		[
		Browsable(false),
		Bindable(true)
		]
		public DataViewRowCollection Rows
		{
			get {return rows;}
			set {rows = value;}
		}

		protected override void Render(HtmlTextWriter output)
		{
			// With no rows nothing is written at all, not even an empty table or the header.
			if(rows.Count == 0)
				return;

			// The item count of the first row becomes the colspan for the header and separators; a
			// Label or Data item is one cell, while a None item renders two.
			columnCount = rows[0].items.Count;

			/* *** begin table definition *** */
			if(this.ID != null && this.ID.Length > 0)
				output.AddAttribute(HtmlTextWriterAttribute.Id, base.ID);

			if(this.CssClass.Length > 0)
				output.AddAttribute(HtmlTextWriterAttribute.Class, base.CssClass);

			if(this.BackColor != Color.Empty) 
				output.AddStyleAttribute(HtmlTextWriterStyle.BackgroundColor, System.Drawing.ColorTranslator.ToHtml(base.BackColor));
			if(this.BorderColor != Color.Empty)
				output.AddStyleAttribute(HtmlTextWriterStyle.BorderColor, System.Drawing.ColorTranslator.ToHtml(base.BorderColor));
			// BorderStyle is emitted by enum name, such as Solid, only for defined values that
			// actually draw a border.
			if(Enum.IsDefined(typeof(BorderStyle), this.BorderStyle) && this.BorderStyle != BorderStyle.None && this.BorderStyle != BorderStyle.NotSet)
				output.AddStyleAttribute(HtmlTextWriterStyle.BorderStyle, Enum.GetName(typeof(BorderStyle), this.BorderStyle));
			// BorderWidth goes into the table's border attribute rather than a CSS style;
			// CellPadding is not set on the table but on a div inside each cell.
			if(this.BorderWidth != Unit.Empty)
				output.AddAttribute(HtmlTextWriterAttribute.Border, this.BorderWidth.ToString());
			if(this.CellSpacing != Unit.Empty)
				output.AddAttribute(HtmlTextWriterAttribute.Cellspacing, this.CellSpacing.ToString());
			if(this.Width != Unit.Empty)
				output.AddAttribute(HtmlTextWriterAttribute.Width, this.Width.ToString());
			output.RenderBeginTag(HtmlTextWriterTag.Table);
			/* *** end table definition *** */

			/* *** begin header definition *** */
			if(this.headerEnabled == true)
			{
				// These styles attach to the thead opened next, so they cover the whole header
				// section.
				output.AddStyleAttribute(HtmlTextWriterStyle.Color, System.Drawing.ColorTranslator.ToHtml(this.headerStyle.ForeColor));
				output.AddStyleAttribute(HtmlTextWriterStyle.BackgroundColor, System.Drawing.ColorTranslator.ToHtml(this.headerStyle.BackColor));
				output.RenderBeginTag(HtmlTextWriterTag.Thead);
				output.AddAttribute(HtmlTextWriterAttribute.Height, this.headerStyle.Height.Value.ToString());
				output.RenderBeginTag(HtmlTextWriterTag.Tr);
				{
					// if border color is NOT same as background color, then add borders to header
					if(this.headerStyle.BorderColor.ToArgb() != this.headerStyle.BackColor.ToArgb())
					{
						output.AddStyleAttribute(HtmlTextWriterStyle.BorderStyle, "solid");
						output.AddStyleAttribute(HtmlTextWriterStyle.BorderWidth, "1px");
						output.AddStyleAttribute(HtmlTextWriterStyle.BorderColor, System.Drawing.ColorTranslator.ToHtml(this.headerStyle.BorderColor));
					}
				
					// The font, alignment and colspan queued here land on the th, which spans all
					// columnCount columns.
					RenderFontAttributes(output, this.headerStyle.Font);
					output.AddStyleAttribute("text-align", "left");
					output.AddAttribute(HtmlTextWriterAttribute.Colspan, columnCount.ToString());
					output.RenderBeginTag(HtmlTextWriterTag.Th);
					output.AddStyleAttribute(HtmlTextWriterStyle.Padding, this.CellPadding.ToString());
					output.RenderBeginTag(HtmlTextWriterTag.Div);
					// Header text is HTML-encoded; an empty HeaderText writes a non-breaking space
					// so the cell is not empty.
					output.Write(headerText != String.Empty ? HttpUtility.HtmlEncode(headerText) : "&nbsp;");
					output.RenderEndTag();
					output.RenderEndTag();

					output.RenderEndTag();
					output.RenderEndTag();
				}
			}
			else if(this.rowSeperatorEnabled == true)
			{
				this.RenderRowSeperator(output);
			}
			/* *** end header definition *** */
			
			/* *** begin data definition *** */
			bool useAlternateStyle = false;
			foreach(DataViewRow r in rows)
			{
				output.RenderBeginTag(HtmlTextWriterTag.Tr);
			
				foreach(DataViewItem i in r.items)
				{
					switch(i.Type)
					{
						// Label items print their Data field, which holds the label text when they
						// come from DataViewItemCollection.Add(label, data).
						case DataViewItem.DataType.Label:
				
							RenderFontAttributes(output, this.labelStyle.Font);
					
							if(useAlternateStyle == true)
								output.AddStyleAttribute(HtmlTextWriterStyle.BackgroundColor, System.Drawing.ColorTranslator.ToHtml(this.labelStyle.BackColor));
							else
								output.AddStyleAttribute(HtmlTextWriterStyle.BackgroundColor, System.Drawing.ColorTranslator.ToHtml(this._alternatingLabelStyleBgColor));
					
							output.AddStyleAttribute(HtmlTextWriterStyle.Color, System.Drawing.ColorTranslator.ToHtml(this.labelStyle.ForeColor));

							// columns should use the same width
							output.AddStyleAttribute(HtmlTextWriterStyle.Width, "200px");

							output.RenderBeginTag(HtmlTextWriterTag.Td);

							// preform additional styling that cannot be put onto the <td> element to give the illusion of row padding
							output.AddStyleAttribute(HtmlTextWriterStyle.Padding, this.CellPadding.ToString());
							output.RenderBeginTag(HtmlTextWriterTag.Div);
							output.Write(HttpUtility.HtmlEncode(i.Data));
							output.RenderEndTag();
					
							output.RenderEndTag();
							break;
					
						case DataViewItem.DataType.Data:
							RenderFontAttributes(output, this.dataStyle.Font);
					
							if(useAlternateStyle == true)
								output.AddStyleAttribute(HtmlTextWriterStyle.BackgroundColor, System.Drawing.ColorTranslator.ToHtml(this.dataStyle.BackColor));
							else
								output.AddStyleAttribute(HtmlTextWriterStyle.BackgroundColor, System.Drawing.ColorTranslator.ToHtml(this._alternatingDataStyleBgColor));
					
							output.AddStyleAttribute(HtmlTextWriterStyle.Color, System.Drawing.ColorTranslator.ToHtml(this.dataStyle.ForeColor));
					
							output.RenderBeginTag(HtmlTextWriterTag.Td);
							output.AddStyleAttribute(HtmlTextWriterStyle.Padding, this.CellPadding.ToString());
							output.RenderBeginTag(HtmlTextWriterTag.Div);
							output.Write(HttpUtility.HtmlEncode(i.Data));
							output.RenderEndTag();
							output.RenderEndTag();
							break;
					
						// None, the Type left by the DataViewItem(string) and (string, string)
						// constructors, renders two cells from one item: the label in label style,
						// then the data in data style.
						default:

							RenderFontAttributes(output, this.labelStyle.Font);

							if(useAlternateStyle == true)
								output.AddStyleAttribute(HtmlTextWriterStyle.BackgroundColor, System.Drawing.ColorTranslator.ToHtml(this.labelStyle.BackColor));
							else
								output.AddStyleAttribute(HtmlTextWriterStyle.BackgroundColor, System.Drawing.ColorTranslator.ToHtml(this._alternatingLabelStyleBgColor));
					
							output.AddStyleAttribute(HtmlTextWriterStyle.Color, System.Drawing.ColorTranslator.ToHtml(this.labelStyle.ForeColor));
							output.RenderBeginTag(HtmlTextWriterTag.Td);

							output.AddStyleAttribute(HtmlTextWriterStyle.Padding, this.CellPadding.ToString());
							output.RenderBeginTag(HtmlTextWriterTag.Div);
							output.Write(HttpUtility.HtmlEncode(i.label));
							output.RenderEndTag();
							
							output.RenderEndTag();
							
							RenderFontAttributes(output, this.dataStyle.Font);
							
							if(useAlternateStyle == true)
								output.AddStyleAttribute(HtmlTextWriterStyle.BackgroundColor, System.Drawing.ColorTranslator.ToHtml(this.dataStyle.BackColor));
							else
								output.AddStyleAttribute(HtmlTextWriterStyle.BackgroundColor, System.Drawing.ColorTranslator.ToHtml(this._alternatingDataStyleBgColor));
							
							output.AddStyleAttribute(HtmlTextWriterStyle.Color, System.Drawing.ColorTranslator.ToHtml(this.dataStyle.ForeColor));
							output.RenderBeginTag(HtmlTextWriterTag.Td);
							output.AddStyleAttribute(HtmlTextWriterStyle.Padding, this.CellPadding.ToString());
							output.RenderBeginTag(HtmlTextWriterTag.Div);
							output.Write(HttpUtility.HtmlEncode(i.data));
							output.RenderEndTag();
							output.RenderEndTag();
							break;
					}
				}

				output.RenderEndTag();

				// A separator follows every row, including the last one.
				if(this.rowSeperatorEnabled == true)
				{
					this.RenderRowSeperator(output);
				}
				
				// Toggled once per row, not per item, so all cells of a row share one background
				// scheme.
				useAlternateStyle = !useAlternateStyle;
				
			}
			// Closes the table opened before the header section.
			output.RenderEndTag();
			/* *** end data definition *** */
		}
	}
}
