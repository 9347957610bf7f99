/*
 * Builds an HTML table from two independent sources: a collection of label/data rows (Rows) and an
 * internal DataTable filled through AddColumn(s), AddRow and AddData. Render writes the optional
 * header, then the Rows section as a nested full-width table, then a row of column names and one
 * row per DataTable row. Both sections alternate background colours row by row, starting with an
 * alternate colour on the first row. Output is skipped only when both sources have no rows.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Fenvolia.Web.UI.WebControls
	{
	[ParseChildren(false)]
	[ToolboxData("<{0}:VerticalDataView runat=server></{0}:VerticalDataView>")]
	[DefaultProperty("HeaderEnabled")]
	[Description("Implements a VerticalDataView Control for use with the VerticalTabStrip control.")]
	public class VerticalDataView : DataViewBase
		{
		/// <summary>
		/// Holds the column-based data added through AddColumn, AddRow and AddData; it is rendered
		/// after the Rows section.
		/// </summary>
		private DataTable table;
		/// <summary>
		/// Label/data rows rendered as a nested table; the whole collection can be replaced through
		/// the Rows setter.
		/// </summary>
		private DataViewRowCollection rows;

		/// <summary>
		/// Label colours for the Rows section; the background is used on the second, fourth and
		/// later even-numbered rows.
		/// </summary>
		private Color _rowlabelStyleForeColor = System.Drawing.Color.FromArgb(0x18, 50, 0x4b);
		private Color _rowlabelStyleBackColor = System.Drawing.Color.FromArgb(0xee, 0xee, 0xee);
		/// <summary>
		/// Background of the first, third and later odd-numbered DataTable rows; the others use
		/// dataStyle.BackColor.
		/// </summary>
		private Color _alternatingItemBgColor = System.Drawing.ColorTranslator.FromHtml("#F5F5F5");
		private Color _alternatingRowDataStyleBgColor = System.Drawing.ColorTranslator.FromHtml("#F5F5F5");
		private Color _alternatingRowLabelStyleBgColor = System.Drawing.ColorTranslator.FromHtml("#E6E6E6");

		public VerticalDataView() : base()
			{
			this.rows = new DataViewRowCollection();
			table = new DataTable();
			}

		public Color AlternatingItemBackgroundColor
			{
			get { return _alternatingItemBgColor; }
			set { _alternatingItemBgColor = value; }
			}

		[Bindable(true)]
		[Browsable(false)]
		public DataViewRowCollection Rows
			{
			get { return rows; }
			set { rows = value; }
			}

		/// <summary>
		/// The header name is also the key that AddData uses to find the column.
		/// </summary>
		public void AddColumn(string headerName)
			{
			table.Columns.Add(headerName);
			}

		public void AddColumns(params string[] headerNames)
			{
			foreach (string header in headerNames)
				AddColumn(header);
			}

		/// <summary>
		/// Appends an empty row; because AddData always writes into the last row, call this once
		/// before each row's AddData calls.
		/// </summary>
		public void AddRow()
			{
			table.Rows.Add(table.NewRow());
			}

		public void AddData(string column, string data)
			{
			// Needs at least one row from AddRow and a column name added earlier; otherwise the
			// DataTable indexers fail.
			table.Rows[table.Rows.Count - 1][column] = data;
			}

		protected override void Render(HtmlTextWriter output)
			{
			if (table.Rows.Count == 0 && Rows.Count == 0)
				return;

			// Colspan for the header and for the Rows section is the DataTable column count; three
			// AddColumn calls give colspan 3.
			columnCount = table.Columns.Count;
			if (ID != null && ID.Length > 0)
				output.AddAttribute(HtmlTextWriterAttribute.Id, ID);
			if (CssClass.Length > 0)
				output.AddAttribute(HtmlTextWriterAttribute.Class, CssClass);
			if (BackColor != Color.Empty)
				output.AddStyleAttribute(HtmlTextWriterStyle.BackgroundColor, ColorTranslator.ToHtml(BackColor));
			if (BorderColor != Color.Empty)
				output.AddStyleAttribute(HtmlTextWriterStyle.BorderColor, ColorTranslator.ToHtml(BorderColor));
			if (Enum.IsDefined(typeof(BorderStyle), BorderStyle) && BorderStyle != BorderStyle.None && BorderStyle != BorderStyle.NotSet)
				output.AddStyleAttribute(HtmlTextWriterStyle.BorderStyle, Enum.GetName(typeof(BorderStyle), BorderStyle));
			if (BorderWidth != Unit.Empty)
				output.AddAttribute(HtmlTextWriterAttribute.Border, BorderWidth.ToString());
			// Cell padding is not put on the outer table here; it is applied as padding on inner
			// div elements instead.
			if (CellSpacing != Unit.Empty)
				output.AddAttribute(HtmlTextWriterAttribute.Cellspacing, CellSpacing.ToString());
			if (Width != Unit.Empty)
				output.AddAttribute(HtmlTextWriterAttribute.Width, Width.ToString());

			output.RenderBeginTag(HtmlTextWriterTag.Table);
			if (headerEnabled)
				{
				// Render header
				output.AddStyleAttribute(HtmlTextWriterStyle.Color, ColorTranslator.ToHtml(headerStyle.ForeColor));
				output.AddStyleAttribute(HtmlTextWriterStyle.BackgroundColor, ColorTranslator.ToHtml(headerStyle.BackColor));

				output.RenderBeginTag(HtmlTextWriterTag.Thead);
				output.AddAttribute(HtmlTextWriterAttribute.Height, headerStyle.Height.Value.ToString());
				output.RenderBeginTag(HtmlTextWriterTag.Tr);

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
				// Padding goes on a div inside the header cell rather than on the th itself.
				if (CellPadding != Unit.Empty)
					output.AddStyleAttribute(HtmlTextWriterStyle.Padding, CellPadding.ToString());
				output.RenderBeginTag(HtmlTextWriterTag.Div);

				// Render Header Text
				if (headerText != string.Empty)
					output.WriteEncodedText(headerText);
				else
					output.Write("&nbsp;");

				// Closes div, th, tr and thead.
				output.RenderEndTag();
				output.RenderEndTag();
				output.RenderEndTag();
				output.RenderEndTag();
				}
			else if (rowSeperatorEnabled)
				{
				// Render row seperator below header.
				RenderRowSeperator(output);
				}

			// Render rows

			bool alternate = false;
			// The Rows section is wrapped in one row whose cell spans all columns and holds its
			// own 100%-wide table, so label/data rows need not match the DataTable's column count.
			if (rows.Count > 0)
				{
				output.RenderBeginTag(HtmlTextWriterTag.Tr);
				output.AddAttribute(HtmlTextWriterAttribute.Colspan, columnCount.ToString());
				output.RenderBeginTag(HtmlTextWriterTag.Td);
				// These attributes land on the nested table opened below, not on the td already
				// begun.
				if (CellPadding != Unit.Empty)
					output.AddAttribute(HtmlTextWriterAttribute.Cellpadding, CellPadding.ToString());
				if (CellSpacing != Unit.Empty)
					output.AddAttribute(HtmlTextWriterAttribute.Cellspacing, CellSpacing.ToString());
				output.AddAttribute(HtmlTextWriterAttribute.Width, "100%");
				output.RenderBeginTag(HtmlTextWriterTag.Table);
				foreach (DataViewRow row in rows)
					{
					output.RenderBeginTag(HtmlTextWriterTag.Tr);
					// Each item becomes one cell styled by its type; an item whose type matches
					// neither case produces no cell.
					foreach (DataViewItem viewItem in row.items)
						{
						switch (viewItem.Type)
							{
							case DataViewItem.DataType.Label:
								RenderFontAttributes(output, labelStyle.Font);
								// The first row (alternate false) gives label cells
								// _alternatingRowLabelStyleBgColor, the second row
								// _rowlabelStyleBackColor, and so on in turn.
								if (alternate)
									{
									output.AddStyleAttribute(HtmlTextWriterStyle.BackgroundColor, ColorTranslator.ToHtml(_rowlabelStyleBackColor));
									}
								else
									{	// To alternate column colors in label and data columns.
									output.AddStyleAttribute(HtmlTextWriterStyle.BackgroundColor, ColorTranslator.ToHtml(_alternatingRowLabelStyleBgColor));
									}
								output.AddStyleAttribute(HtmlTextWriterStyle.Color, ColorTranslator.ToHtml(_rowlabelStyleForeColor));
								// Label cells are fixed at 200px wide in every row of the nested
								// table.
								output.AddStyleAttribute(HtmlTextWriterStyle.Width, "200px");
								output.RenderBeginTag(HtmlTextWriterTag.Td);

								output.WriteEncodedText(viewItem.Data);

								output.RenderEndTag();
								break;
							case DataViewItem.DataType.Data:
								RenderFontAttributes(output, dataStyle.Font);
								// Data cells follow the same phase: the first row gets
								// _alternatingRowDataStyleBgColor, the second dataStyle.BackColor.
								if (alternate)
									{
									output.AddStyleAttribute(HtmlTextWriterStyle.BackgroundColor, ColorTranslator.ToHtml(dataStyle.BackColor));
									}
								else
									{ // To alternate column colors in label and data columns.
									output.AddStyleAttribute(HtmlTextWriterStyle.BackgroundColor, ColorTranslator.ToHtml(_alternatingRowDataStyleBgColor));
									}

								output.AddStyleAttribute(HtmlTextWriterStyle.Color, ColorTranslator.ToHtml(dataStyle.ForeColor));
								output.RenderBeginTag(HtmlTextWriterTag.Td);

								output.WriteEncodedText(viewItem.Data);

								output.RenderEndTag();
								break;
							}
						}
					output.RenderEndTag();

					// A separator follows every row, including the last.
					if (rowSeperatorEnabled)
						{
						// Render row seperator 
						RenderRowSeperator(output);
						}
					// Flipped once per row, not per cell, so all cells in a row share the same
					// phase.
					alternate = !alternate;
					}
				// Closes the nested table, the spanning td and its tr.
				output.RenderEndTag();
				output.RenderEndTag();
				output.RenderEndTag();
				}

			// 
			// Render data column headers, if any.
			// 
			if (table.Columns.Count > 0)
				output.RenderBeginTag(HtmlTextWriterTag.Tr);
			// The column-name row is opened and closed only when columns exist, so a DataTable
			// without columns emits no empty tr.
			foreach (DataColumn column in table.Columns)
				{
				RenderFontAttributes(output, labelStyle.Font);
				// Column-name cells use labelStyle colours, not the Rows-section label colours.
				output.AddStyleAttribute(HtmlTextWriterStyle.BackgroundColor, ColorTranslator.ToHtml(labelStyle.BackColor));
				output.AddStyleAttribute(HtmlTextWriterStyle.Color, ColorTranslator.ToHtml(labelStyle.ForeColor));
				output.RenderBeginTag(HtmlTextWriterTag.Td);
				if (CellPadding != Unit.Empty)
					output.AddStyleAttribute(HtmlTextWriterStyle.Padding, CellPadding.ToString());
				output.RenderBeginTag(HtmlTextWriterTag.Div);

				// Render Header Text
				output.WriteEncodedText(column.ColumnName);

				output.RenderEndTag();
				output.RenderEndTag();
				}
			if (table.Columns.Count > 0)
				output.RenderEndTag();

			// 
			// Render the data table.
			// 
			alternate = false;
			// Alternation restarts for the DataTable rows: row 0 gets _alternatingItemBgColor, row
			// 1 dataStyle.BackColor, row 2 _alternatingItemBgColor again.
			foreach (DataRow row in table.Rows)
				{
				// The background is added before the tr begins, so it applies to the whole row
				// rather than to single cells.
				if (alternate)
					{
					output.AddStyleAttribute(HtmlTextWriterStyle.BackgroundColor, ColorTranslator.ToHtml(dataStyle.BackColor));
					}
				else
					{
					output.AddStyleAttribute(HtmlTextWriterStyle.BackgroundColor, ColorTranslator.ToHtml(_alternatingItemBgColor));
					}
				alternate = !alternate;
				output.RenderBeginTag(HtmlTextWriterTag.Tr);
				foreach (DataColumn column in table.Columns)
					{
					RenderFontAttributes(output, dataStyle.Font);
					output.AddStyleAttribute(HtmlTextWriterStyle.Color, ColorTranslator.ToHtml(dataStyle.ForeColor));
					output.RenderBeginTag(HtmlTextWriterTag.Td);

					if (CellPadding != Unit.Empty)
						output.AddStyleAttribute(HtmlTextWriterStyle.Padding, CellPadding.ToString());
					output.RenderBeginTag(HtmlTextWriterTag.Div);
					// Cells that AddData never set hold DBNull, which converts to an empty string
					// and renders as an empty div.
					output.WriteEncodedText(row[column].ToString());

					output.RenderEndTag();
					output.RenderEndTag();
					}
				output.RenderEndTag();

				if (rowSeperatorEnabled)
					{
					// Render row seperator 
					RenderRowSeperator(output);
					}
				}

			// Closes the outer table opened before the header.
			output.RenderEndTag();
			}
		}
	}
