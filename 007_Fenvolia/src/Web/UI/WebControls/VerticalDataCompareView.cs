/*
 * Renders several DataViewBase controls side by side, each in its own cell of one HTML table row.
 * An optional header row and an optional full-width differences view sit above that row. Callers
 * fill Items, and may set Differences, before rendering; Render reads these together with the
 * styling fields inherited from the base class. When Items is empty, nothing at all is written.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Fenvolia.Web.UI.WebControls
	{
	[DefaultProperty("HeaderEnabled")]
	[ToolboxData("<{0}:VerticalDataCompareView runat=server></{0}:VerticalDataCompareView>")]
	[ParseChildren(false)]
	[Description("Implements a VerticalDataCompareView Control for use with the VerticalTabStrip control.")]
	public class VerticalDataCompareView : DataViewBase
		{
		private Color _alternatingItemBgColor = System.Drawing.ColorTranslator.FromHtml("#F5F5F5");
		private List<DataViewBase> _items;
		/// <summary>
		/// Optional view shown in its own full-width row between the header and the items; it is
		/// rendered only when it has at least one row.
		/// </summary>
		private HorizontalDataView _differences;

		public VerticalDataCompareView() : base()
			{
			// Sets the inherited padding and spacing fields to zero units for this control.
			this.cellPadding = new Unit(0);
			this.cellSpacing = new Unit(0);
			}

		public Color AlternatingItemBackgroundColor
			{
			get { return _alternatingItemBgColor; }
			set { _alternatingItemBgColor = value; }
			}

		public HorizontalDataView Differences
			{
			get { return _differences; }
			set { _differences = value; }
			}

		public List<DataViewBase> Items
			{
			get
				{
				// Created on first access, so callers can add to Items without a null check and
				// Render can test its count directly.
				if (_items == null)
					_items = new List<DataViewBase>();
				return _items;
				}
			}

		protected override void Render(HtmlTextWriter output)
			{
			if (Items.Count == 0)
				return;

			// One column per item, used below as the colspan of the header and differences cells;
			// three items give colspan 3.
			columnCount = Items.Count;
			// Attributes and styles added before RenderBeginTag collect on the writer and attach
			// to the next tag opened, so everything from here to the table tag lands on the table
			// element.
			if (ID != null && ID.Length > 0)
				output.AddAttribute(HtmlTextWriterAttribute.Id, ID);
			if (CssClass.Length > 0)
				output.AddAttribute(HtmlTextWriterAttribute.Class, CssClass);
			if (BackColor != Color.Empty)
				output.AddStyleAttribute(HtmlTextWriterStyle.BackgroundColor, ColorTranslator.ToHtml(BackColor));
			if (BorderColor != Color.Empty)
				output.AddStyleAttribute(HtmlTextWriterStyle.BorderColor, ColorTranslator.ToHtml(BorderColor));
			// Only defined, visible styles are written, by enum name; BorderStyle.Dashed, for
			// example, produces "Dashed".
			if (Enum.IsDefined(typeof(BorderStyle), BorderStyle) && BorderStyle != BorderStyle.None && BorderStyle != BorderStyle.NotSet)
				output.AddStyleAttribute(HtmlTextWriterStyle.BorderStyle, Enum.GetName(typeof(BorderStyle), BorderStyle));
			if (BorderWidth != Unit.Empty)
				output.AddAttribute(HtmlTextWriterAttribute.Border, BorderWidth.ToString());
			if (CellPadding != Unit.Empty)
				output.AddAttribute(HtmlTextWriterAttribute.Cellpadding, CellPadding.ToString());
			if (CellSpacing != Unit.Empty)
				output.AddAttribute(HtmlTextWriterAttribute.Cellspacing, CellSpacing.ToString());
			if (Width != Unit.Empty)
				output.AddAttribute(HtmlTextWriterAttribute.Width, Width.ToString());

			output.RenderBeginTag(HtmlTextWriterTag.Table);
			// The header and the separator exclude each other: the separator is drawn only when
			// the header is off.
			if (headerEnabled)
				{
				// Render header
				output.AddStyleAttribute(HtmlTextWriterStyle.Color, ColorTranslator.ToHtml(headerStyle.ForeColor));
				output.AddStyleAttribute(HtmlTextWriterStyle.BackgroundColor, ColorTranslator.ToHtml(headerStyle.BackColor));

				// The colour styles added just above attach to this thead element.
				output.RenderBeginTag(HtmlTextWriterTag.Thead);
				output.AddAttribute(HtmlTextWriterAttribute.Height, headerStyle.Height.Value.ToString());
				output.RenderBeginTag(HtmlTextWriterTag.Tr);

				// Compares ARGB values, so a border around the header cell is added only when its
				// colour actually differs from the background.
				if (headerStyle.BorderColor.ToArgb() != headerStyle.BackColor.ToArgb())
					{
					output.AddStyleAttribute(HtmlTextWriterStyle.BorderStyle, "solid");
					output.AddStyleAttribute(HtmlTextWriterStyle.BorderWidth, "1px");
					output.AddStyleAttribute(HtmlTextWriterStyle.BorderColor, ColorTranslator.ToHtml(headerStyle.BorderColor));
					}
				RenderFontAttributes(output, headerStyle.Font);
				output.AddStyleAttribute("text-align", "left");
				output.AddAttribute(HtmlTextWriterAttribute.Colspan, columnCount.ToString());
				output.RenderBeginTag(HtmlTextWriterTag.Th);

				// Render Header Text
				if (headerText != string.Empty)
					output.WriteEncodedText(headerText);
				else
					output.Write("&nbsp;");

				// Closes th, tr and thead in that order.
				output.RenderEndTag();
				output.RenderEndTag();
				output.RenderEndTag();
				}
			else if (rowSeperatorEnabled)
				{
				// Render row seperator below header.
				RenderRowSeperator(output);
				}
			if (Differences != null && Differences.Rows.Count > 0)
				{
				output.RenderBeginTag(HtmlTextWriterTag.Tr);
				output.AddAttribute(HtmlTextWriterAttribute.Colspan, columnCount.ToString());
				output.RenderBeginTag(HtmlTextWriterTag.Td);
				Differences.RenderControl(output);
				output.RenderEndTag();
				output.RenderEndTag();
				}
			// render rows
			output.RenderBeginTag(HtmlTextWriterTag.Tr);
			// Each item gets its own top-aligned cell in the same row, so items of different
			// heights line up at the top.
			foreach (DataViewBase item in Items)
				{
				output.AddAttribute(HtmlTextWriterAttribute.Valign, "top");
				output.RenderBeginTag(HtmlTextWriterTag.Td);
				item.RenderControl(output);
				output.RenderEndTag();
				}

			output.RenderEndTag();
			output.RenderEndTag();
			}
		}
	}
