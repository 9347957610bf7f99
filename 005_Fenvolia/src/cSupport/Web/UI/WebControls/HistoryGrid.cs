/*
 * Renders the rows of a DataTable as a stacked list of history entries. Each outer table row holds
 * an inner table with a date-and-name stamp, an optional hours-and-minutes figure and the
 * HTML-encoded entry text. OnLoad builds a style block from the row font and colour properties and
 * puts it first in the page header. Render then walks DataSourceTable, gives each row an
 * alternating CSS class, adds the built table as a child control and renders the children. The
 * per-row getters read the columns named by the *Column properties and return an empty string when
 * a read or cast fails, so a missing or mistyped column blanks that part instead of stopping the
 * render.
 */
using System;
using System.Data;
using System.Text;
using System.Drawing;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Fenvolia.cSupport.Web.UI.WebControls
{
	/// <summary>
	/// Render never writes the control's own tag, so the base appearance properties overridden
	/// below only matter where Render reads them, which here is Width alone.
	/// </summary>
	[DefaultProperty("Text"), ToolboxData("<{0}:HistoryGrid runat=server></{0}:HistoryGrid>")]
	public class HistoryGrid : System.Web.UI.WebControls.WebControl
	{
		#region Member Variables
		/// <summary>
		/// The column-name fields start null, not at the DefaultValue shown on their properties,
		/// because that attribute is only designer metadata; each column in use must be set
		/// explicitly.
		/// </summary>
		private string idColumn;
		private string givenNameColumn;
		private string familyNameColumn;
		private string fullNameColumn;
		private string dateColumn;
		private string entryColumn;
		private string timeWorkedColumn;
		private string historyTypeColumn;
		/// <summary>
		/// Both fields refer to the same data, since the DataSource and DataSourceTable setters
		/// each set the other.
		/// </summary>
		DataSet dataSource;
		DataTable dataSourceTable;

		// font attributes
		private Font rowFont;
		/// <summary>
		/// An empty colour means "not set", and the Row* getters substitute their own default
		/// whenever IsEmpty is true.
		/// </summary>
		private Color rowFontColor;
		private Color rowAltColor;
		private Color rowBackColor;
		private Color rowHoverColor;
		private string rowClick;

		// base data
		Unit width;
		/// <summary>
		/// These are backing fields for the overridden base properties. As plain instance fields
		/// they are not kept in view state, so their values must be set again on every request.
		/// </summary>
		Unit height;

		Color backColor;
		Color borderColor;
		Unit borderWidth;
		bool enableViewState;
		string accessKey;
		short tabIndex;
		string toolTip;
		BorderStyle borderStyle;
		Color foreColor;
		#endregion

		#region Properties - Data

		/// <summary>
		/// IdColumn is read only by GetId, which supplies the first argument of the RowClick call.
		/// </summary>
		[
		Category("Data"),
		Bindable(true),
		Browsable(true),
		DefaultValue(""),
		Description("The name of the id column, if any, found in the datasource.")
		]
		public string IdColumn
		{
			get
			{
				return idColumn;
			}
			set
			{
				idColumn = value;
			}
		}

		[
		Category("Data"),
		Bindable(true),
		Browsable(true),
		DefaultValue(""),
		Description("The name of the given name (first name) column, if any, found in the datasource.")
		]
		public string GivenNameColumn
		{
			get
			{
				return givenNameColumn;
			}
			set
			{
				givenNameColumn = value;
			}
		}

		[
		Category("Data"),
		Bindable(true),
		Browsable(true),
		DefaultValue(""),
		Description("The name of the family name (last name) column, if any, found in the datasource.")
		]
		public string FamilyNameColumn
		{
			get
			{
				return familyNameColumn;
			}
			set
			{
				familyNameColumn = value;
			}
		}

		[
		Category("Data"),
		Bindable(true),
		Browsable(true),
		DefaultValue(""),
		Description("The name of the full name (first & last name) column, if any, found in the datasource.")
		]
		public string FullNameColumn
		{
			get
			{
				return fullNameColumn;
			}
			set
			{
				fullNameColumn = value;
			}
		}

		[
		Category("Data"),
		Bindable(true),
		Browsable(true),
		DefaultValue(""),
		Description("The name of the date column, if any, found in the datasource.")
		]
		public string DateColumn
		{
			get
			{
				return dateColumn;
			}
			set
			{
				dateColumn = value;
			}
		}

		[
		Category("Data"),
		Bindable(true),
		Browsable(true),
		DefaultValue(""),
		Description("The name of the entry (textual data) column, if any, found in the datasource.")
		]
		public string EntryColumn
		{
			get
			{
				return entryColumn;
			}
			set
			{
				entryColumn = value;
			}
		}

		[
		Category("Data"),
		Bindable(true),
		Browsable(true),
		DefaultValue("TIME_WORKED"),
		Description("The name of the time worked column, if any, found in the datasource.")
		]
		public string TimeWorkedColumn
		{
			get
			{
				return timeWorkedColumn;
			}
			set
			{
				timeWorkedColumn = value;
			}
		}

		[
		Category("Data"),
		Bindable(true),
		Browsable(true),
		DefaultValue("HISTORY_TYPE"),
		Description("The name of the history type column, if any, found in the datasource.  This column indicates the type of history entry being displayed.")
		]
		public string HistoryTypeColumn
		{
			get
			{
				return historyTypeColumn;
			}
			set
			{
				historyTypeColumn = value;
			}
		}

		[
		Category("Data"),
		Bindable(false),
		Browsable(true),
		DefaultValue(""),
		Description("The DataSet that is to be bound to this control.")
		]
		public DataSet DataSource
		{
			get
			{
				return dataSource;
			}
			// The setter also points DataSourceTable at Tables[0], so the set must not be null and
			// must hold at least one table; only that first table is rendered.
			set
			{
				dataSource = value;
				DataSourceTable = dataSource.Tables[0];
			}
		}

		[
		Category("Data"),
		Bindable(false),
		Browsable(true),
		DefaultValue(""),
		Description("The DataTable that is to be bound to this control.")
		]
		public DataTable DataSourceTable
		{
			get
			{
				return dataSourceTable;
			}
			// dataSource is taken from the table's owning DataSet, so a table that belongs to no
			// DataSet leaves DataSource null, and Render then prints the no-data message.
			set
			{
				dataSourceTable = value;
				dataSource = dataSourceTable.DataSet;
			}
		}

		#endregion

		#region Properties - Layout
		[
		Category("Layout"),
		Bindable(false),
		Browsable(true),
		DefaultValue("100%"),
		Description("The width of the element.")
		]
		public override Unit Width
		{
			get
			{
				return width;
			}
			// This value is written verbatim into the outer table's width attribute; left unset,
			// Unit.Empty gives an empty attribute despite the 100% DefaultValue.
			set
			{
				width = value;
			}
		}

		[
		Browsable(false)
		]
		public override Unit Height
		{
			get
			{
				return height;
			}
			set
			{
				height = value;
			}
		}

		[
		Browsable(false)
		]
		public override Color ForeColor
		{
			get
			{
				return foreColor;
			}
			set
			{
				foreColor = value;
			}
		}


		[
		Browsable(false)
		]
		public override Color BackColor
		{
			get
			{
				return backColor;
			}
			set
			{
				backColor = value;
			}
		}

		[
		Browsable(false)
		]
		public override Color BorderColor
		{
			get
			{
				return borderColor;
			}
			set
			{
				borderColor = value;
			}
		}

		[
		Browsable(false)
		]
		public override Unit BorderWidth
		{
			get
			{
				return borderWidth;
			}
			set
			{
				borderWidth = value;
			}
		}

		[
		Browsable(false)
		]
		public override bool EnableViewState
		{
			get
			{
				return enableViewState;
			}
			set
			{
				enableViewState = value;
			}
		}

		[
		Browsable(false)
		]
		public override string AccessKey
		{
			get
			{
				return accessKey;
			}
			set
			{
				accessKey = value;
			}
		}

		[
		Browsable(false)
		]
		public override short TabIndex
		{
			get
			{
				return tabIndex;
			}
			set
			{
				tabIndex = value;
			}
		}

		[
		Browsable(false)
		]
		public override string ToolTip
		{
			get
			{
				return toolTip;
			}
			set
			{
				toolTip = value;
			}
		}

		[
		Browsable(false)
		]
		public override BorderStyle BorderStyle
		{
			get
			{
				return borderStyle;
			}
			set
			{
				borderStyle = value;
			}
		}

		[Browsable(false)]
		public override FontInfo Font
		{
			// Returns null instead of the base FontInfo; row text styling comes from RowFont
			// through the style block.
			get { return null; }
		}
		#endregion

		#region Properties - Appearance

		[
		Category("Appearance"),
		Bindable(true),
		Browsable(true),
		DefaultValue(""),
		Description("The font used for the individual rows.")
		]
		public System.Drawing.Font RowFont
		{
			// When unset, each read returns a new 12-point Tahoma instance, and
			// RegisterClientScripts reads this property five times.
			get
			{
				if (rowFont != null)
				{
					return rowFont;
				}
				else
				{
					return new System.Drawing.Font("Tahoma", 12);
				}
			}
			set
			{
				rowFont = value;
			}
		}

		[
		Category("Appearance"),
		Bindable(true),
		Browsable(true),
		DefaultValue("Black"),
		Description("The font color used for the individual rows.")
		]
		public Color RowFontColor
		{
			get
			{
				if (!rowFontColor.IsEmpty)
				{
					return rowFontColor;
				}
				else
				{
					return Color.Black;
				}
			}
			set
			{
				rowFontColor = value;
			}
		}

		[
		Category("Appearance"),
		Bindable(true),
		Browsable(true),
		DefaultValue("WhiteSmoke"),
		Description("Defines the row alternating background color.")
		]
		public Color RowAltColor
		{
			get
			{
				if (!rowAltColor.IsEmpty)
				{
					return rowAltColor;
				}
				else
				{
					return Color.WhiteSmoke;
				}
			}
			set
			{
				rowAltColor = value;
			}
		}

		[
		Category("Appearance"),
		Bindable(true),
		Browsable(true),
		DefaultValue("White"),
		Description("Defines the row background color.")
		]
		public Color RowBackColor
		{
			get
			{
				if (!rowBackColor.IsEmpty)
				{
					return rowBackColor;
				}
				else
				{
					return Color.White;
				}
			}
			set
			{
				rowBackColor = value;
			}
		}

		[
		Category("Appearance"),
		Bindable(true),
		Browsable(true),
		DefaultValue("Ivory"),
		Description("Defines the row background color when moused over.")
		]
		public Color RowHoverColor
		{
			get
			{
				return rowHoverColor;
			}
			set
			{
				rowHoverColor = value;
			}
		}

		string dateFormat;
		[Category("Appearance"),
		Description("Defines formatting of the date value."),
		DefaultValue("dd-MMM-yyyy hh:mm tt zzz 'GMT'"),
		Bindable(true),
		Browsable(true)]
		public string DateFormat
		{
			get
			{
				if (dateFormat==null || dateFormat.Length==0)
					return "dd-MMM-yyyy hh:mm tt zzz 'GMT'";
				else
					return dateFormat;
			}
			set { dateFormat = value; }
		}
		#endregion

		#region Properties - Behavior
		[
		Bindable(true),
		Browsable(true),
		Category("Behavior"),
		Description("The client side code to be run on an onclick event.  This event will be called with the ID, if provided, as its paramater."),
		DefaultValue("#ffffff")
		]
		public string RowClick
		{
			get
			{
				return rowClick;
			}
			// The name is trimmed before it is stored, so the assigned value must not be null.
			// Leaving the property unset is how rows end up with no click handler and a default
			// cursor.
			set
			{
				rowClick = value.Trim();
			}
		}
		#endregion

		#region Date Formatter
        private Fenvolia.Web.IDateFormatter _dateFormatter;
        [Browsable(false)]
        public Fenvolia.Web.IDateFormatter DateFormatter
        {
            // Creates a DefaultDateFormatter on the first read when none was assigned and keeps
            // it; GetDateValue formats every date through it.
            get
            {
                if(_dateFormatter == null) 
                {
                    _dateFormatter = new Fenvolia.Web.DefaultDateFormatter(); 
                }
                return _dateFormatter;
            }
            set { _dateFormatter = value; }
        }
		#endregion

		#region Private Core Functions

		/// <summary>
		/// Writes the channels as decimal rgb() text and drops alpha; for example (245,245,245)
		/// gives "RGB(245,245,245)".
		/// </summary>
		private string GetRGBColor(Color c)
		{
			string returnValue = null;
			
			try 
			{
				returnValue = "RGB(" + c.R.ToString() + "," +
					c.G.ToString() + "," +
					c.B.ToString() + ")";
			} 
			catch
			{ 
				returnValue = ""; 
			}
			return returnValue;
		}

		/// <summary>
		/// Builds #rrggbb with two lowercase hex digits per channel and no alpha. Color.WhiteSmoke
		/// (245,245,245) gives "#f5f5f5", and a channel of 9 is padded to "09".
		/// </summary>
		private string GetHexColor(Color c)
		{
			string returnValue = null;

			try 
			{
				returnValue = "#" + c.R.ToString("x2") + 
					c.G.ToString("x2") +
					c.B.ToString("x2");
			} 
			catch
			{ 
				returnValue = ""; 
			}
			return returnValue;
		}

		/// <summary>
		/// The caller's counter is incremented before the test, so the first row tested is number 1
		/// and counts as odd. IEEERemainder returns 0 only for even counts; odd counts yield 1 or
		/// -1 (1 for 1, -1 for 3), and both fail the test.
		/// </summary>
		private bool IsEvenNumber(ref int rowCount)
		{
			rowCount++;
			if (Math.IEEERemainder(rowCount, 2) == 0) 
			{
				return true;
			}
			else
			{
				return false;
			}

		}
		#endregion


		#region Private Data Retreival Functions
		/// <summary>
		/// The column is unboxed as DateTime, so a DBNull or any other type falls into the catch
		/// and leaves the date blank. A valid date is formatted with the ShortDate style of
		/// DateFormatter.
		/// </summary>
		private string GetDateValue(DataRow row)
		{
			string returnValue = "";
			if (DataSource == null) { return returnValue; }
			try 
			{
				System.DateTime tempDate = (DateTime)row[this.DateColumn];
                returnValue = this.DateFormatter.Format( tempDate, Fenvolia.Web.DateFormat.ShortDate );
			} 
			catch 
			{
				returnValue = "";
			}
			return returnValue;
		}

		/// <summary>
		/// Uses the first configured source: FullNameColumn, then given plus family, then given
		/// alone, then family alone; with none set the result is empty. The two-column branch
		/// concatenates objects, so a DBNull part becomes empty text (given "A" with family DBNull
		/// gives "A "). The single-column branches cast to string, so a DBNull there lands in the
		/// catch and the result is empty.
		/// </summary>
		private string GetNameValue(DataRow row)
		{
			string returnValue = "";
			if (DataSource == null) { return returnValue; }
			try 
			{
				if (this.FullNameColumn != null)
				{
					returnValue = (string)row[FullNameColumn];
				}
				else if (this.GivenNameColumn != null) 
				{
					if (this.FamilyNameColumn != null) 
					{
						returnValue = row[GivenNameColumn] + " " + row[FamilyNameColumn];
					} 
					else 
					{
						returnValue = (string)row[GivenNameColumn];
					}
				} 
				else if (FamilyNameColumn != null) 
				{
					returnValue = (string)row[FamilyNameColumn];
				}
			} 
			catch 
			{
                returnValue = "";
			}
			return returnValue;
		}

		/// <summary>
		/// The text is HTML-encoded before &lt;br /&gt; is inserted, so the breaks survive as
		/// markup while the entry's own characters cannot form tags. CRLF is replaced before a lone
		/// CR, so "a\r\nb" becomes one break, "a&lt;br /&gt;b"; a lone \n is left unchanged.
		/// </summary>
		private string GetEntry(DataRow row)
		{
			string returnValue = "";
			if (DataSource == null) { return returnValue; }
			try 
			{
				returnValue = HttpUtility.HtmlEncode((string)row[this.EntryColumn]).Replace("\r\n", "<br />").Replace("\r", "<br />");
			} 
			catch 
			{
				returnValue = "";
			}
			return returnValue;
		}

		/// <summary>
		/// Both parts are encoded because the result goes into a cell's Text, which is written out
		/// unencoded. They are joined as "date - name", or whichever one is non-empty is returned
		/// alone.
		/// </summary>
		private string GetEntryStamp(DataRow row)
		{
            string dateString = HttpUtility.HtmlEncode(this.GetDateValue(row) ?? "");
            string nameString = HttpUtility.HtmlEncode(this.GetNameValue(row) ?? "");
            
            if(dateString.Length == 0)
                return nameString;
            
            if(nameString.Length == 0)
                return dateString;

            return dateString + " - " + nameString;
		}

		/// <summary>
		/// The column is treated as whole minutes, so 135 gives "2 Hr(s) 15 Min(s)". The unboxing
		/// cast needs an Int32; DBNull or another numeric type such as Int64 or decimal lands in
		/// the catch and yields an empty cell. Zero yields &amp;nbsp; so the cell still has
		/// content.
		/// </summary>
		private string GetTimeWorked(DataRow row)
		{
			string returnValue = "";
			if (DataSource == null) { return returnValue; }
			if (TimeWorkedColumn == null) { return returnValue; }
			try 
			{
				int workTime = (int)(row[TimeWorkedColumn]);
                if(workTime == 0)
                    returnValue = "&nbsp;";
                else
				    returnValue = string.Format("{0} Hr(s) {1} Min(s)", workTime / 60, workTime % 60 );
			} 
			catch 
			{
				returnValue = "";
			}
			return returnValue;
		}

		/// <summary>
		/// ToString accepts any column type, and a DBNull value gives an empty string.
		/// </summary>
		private string GetHistoryType(DataRow row)
		{
			string returnValue = "";
			if (DataSource == null) { return returnValue; }
			if (HistoryTypeColumn == null) { return returnValue; }
			try 
			{
				returnValue = row[HistoryTypeColumn].ToString();
			} 
			catch 
			{
				returnValue = "";
			}
			return returnValue;
		}

		/// <summary>
		/// Unlike the other getters this one has no try/catch, so a missing or unset IdColumn
		/// throws out of Render. It is only called when RowClick is set.
		/// </summary>
		private string GetId(DataRow row)
		{
			return row[IdColumn].ToString();
		}
		#endregion

		#region Private Child Control Management
		/// <summary>
		/// Builds a CSS block from the row properties and inserts it at index 0 of the page header,
		/// ahead of everything already there, so later stylesheets with equal selectors override
		/// it. It runs from OnLoad, so row font or colour changes made after Load do not reach the
		/// style.
		/// </summary>
		private void RegisterClientScripts(Control control)
		{
			// Must have assigned a page to the control,
			if (control.Page == null) 
				throw new ArgumentException("A Control must be added to the Page before registering the script block.");

			// When the browser reports no script support the style is skipped; rows still render
			// with their class names but unstyled.
			if (control.Page.Request.Browser.EcmaScriptVersion.Major < 1)
				return;

			StringBuilder style = new StringBuilder();
			style.Append("<style type=\"text/css\">");
				style.Append(".clsInnerCell {");
					style.Append("font-style:" + (RowFont.Italic ? "italic" : "normal") + ";");
					style.Append("font-weight:" + (RowFont.Bold ? "bold" : "normal") + ";");
					style.Append("font-size:" + RowFont.Size + "pt;");
					style.Append("font-height:" + RowFont.Height + ";");
					style.Append("font-family:" + RowFont.FontFamily.Name + ";");
				style.Append("}");
				// Even rows use RowBackColor and odd rows use RowAltColor. Because of how
				// IsEvenNumber counts, the first data row is odd and gets RowAltColor.
				style.Append(".clsOuterRowEven {");
					style.Append("background-color:" + GetHexColor(RowBackColor) + ";");
				style.Append("}");
				style.Append(".clsOuterRowOdd {");
					style.Append("background-color:" + GetHexColor(RowAltColor) + ";");
				style.Append("}");
				style.Append("TABLE TR TD.clsInnerCell, TR.clsOuterRowEven, TR.clsOuterRowOdd {");
					// The hand cursor appears only when RowClick is set, matching the onClick that
					// Render adds to each row.
					style.Append("cursor:" + (RowClick != null ? "hand" : "default") + ";");
				style.Append("}");
			style.Append("</style>");
			
			LiteralControl lc = new LiteralControl(style.ToString());
			Page.Header.Controls.AddAt(0, lc);

			return;
		}
		#endregion

		#region Render functions
		/// <summary>
		/// Child controls are rendered from last to first, the reverse of the base order. Render
		/// adds only the table, so with no other children the order makes no difference.
		/// </summary>
		protected override void RenderChildren(HtmlTextWriter output) 
		{     
            if (HasControls())
            {
                for (int i=Controls.Count-1;i>=0;i--) 
                {
                    Controls[i].RenderControl(output);
                }
            }
		}
		#endregion

		#region Public Methods
		/// <summary>
		/// Builds a standalone sample set: one table HIST with an auto-increment ID starting at 0
		/// (rows get 0 to 19) and twenty identical rows dated now. Its column names match none of
		/// the column properties, so a caller binding it must set IdColumn, DateColumn,
		/// GivenNameColumn, FamilyNameColumn and EntryColumn to those names for every part to show.
		/// </summary>
		public DataSet InitDataSource()
		{
			DataTable data = new DataTable("HIST");
			DataSet returnValue = new DataSet();
			returnValue.Tables.Add(data);
			returnValue.Tables["HIST"].Columns.Add("ID", Type.GetType("System.Int32"));
			returnValue.Tables["HIST"].Columns[0].AutoIncrement = true;
			returnValue.Tables["HIST"].Columns[0].AutoIncrementSeed = 0;
			returnValue.Tables["HIST"].Columns[0].AutoIncrementStep = 1;
			returnValue.Tables["HIST"].Columns.Add("DT_CREATED", Type.GetType("System.DateTime"));
			returnValue.Tables["HIST"].Columns.Add("FNAME", Type.GetType("System.String"));
			returnValue.Tables["HIST"].Columns.Add("LNAME", Type.GetType("System.String"));
			returnValue.Tables["HIST"].Columns.Add("ENTRY", Type.GetType("System.String"));
			for (int i=0;i<20;i++) 
			{
				DataRow newRow = returnValue.Tables["HIST"].NewRow();
				newRow["DT_CREATED"]= System.DateTime.Now;
				newRow["FNAME"] = "Jordan";
				newRow["LNAME"] = "Sample";
				newRow["ENTRY"] = "This is a test.";
				returnValue.Tables["HIST"].Rows.Add(newRow);
			}
			return returnValue;
		}
		#endregion

		#region Page Life Cycle Handlers
		protected override void Render(HtmlTextWriter output)
		{
			// make sure we have a datasource to use!
			if (DataSource == null) 
			{
				output.Write("No data source present.");
				return;
			}

			// create the parent table
			Table tbl = new Table();
			tbl.CssClass = "HistoryGridClass";
			TableRow tr;
			TableCell tc;
			tbl.Attributes.Add("width", this.Width.ToString());
			tbl.CellPadding = 5;
			tbl.CellSpacing = 0;
			// This counter is shared with IsEvenNumber, and it also numbers the row IDs starting
			// from 1.
			int rows = 0;

			// start processing each row
			foreach (DataRow dr in this.DataSourceTable.Rows) 
			{
				tr = new TableRow();
				tc = new TableCell();
				tr.CssClass = this.IsEvenNumber(ref rows) ? "clsOuterRowEven" : "clsOuterRowOdd";
				// The ID is the control's ID plus "hgrow" plus the 1-based row number; an ID of
				// "hist" gives "histhgrow1", "histhgrow2", and so on.
				tr.ID = this.ID + "hgrow" + rows;

				if (this.RowClick != null) 
				{
					// Emits a call such as show(42, 'Note');. The ID is inserted raw and the
					// history type is escaped for a JavaScript string, so the ID must already be a
					// valid script literal, such as a number.
					tr.Attributes.Add("onClick",  RowClick + "(" + this.GetId(dr) + ", '" + HttpUtility.JavaScriptStringEncode(this.GetHistoryType(dr)) + "');");
				}

				Table tbl2 = new Table();
				tbl2.Attributes.Add("width", "100%");
				
				// add the entry stamp
				TableRow tr2 = new TableRow();
				TableCell tc2 = new TableCell();
				
				tc2.Text = this.GetEntryStamp(dr);
				tc2.CssClass = "clsInnerCell";
				tc2.ForeColor = System.Drawing.Color.Blue;
                // The 99% and 1% widths, with no wrap on the time cell, push the time figure to
                // the right edge and give the stamp the rest of the row.
                tc2.Width = Unit.Percentage(99);
                
				tr2.Cells.Add(tc2);

                tc2 = new TableCell();
                tc2.Text = this.GetTimeWorked(dr);
                tc2.CssClass = "clsInnerCell";
                tc2.ForeColor = System.Drawing.Color.Blue;
                tc2.HorizontalAlign = HorizontalAlign.Right;
                tc2.Wrap = false;
                tc2.Width = Unit.Percentage(1);
                
                tr2.Cells.Add(tc2);
				tbl2.Rows.Add(tr2);

                tr2 = new TableRow();
                tc2 = new TableCell();
                // This cell spans both columns of the stamp row, so the entry runs the full width
                // beneath it.
                tc2.ColumnSpan = 2;

                Table tblComment = new Table();
                tblComment.CellPadding = 0;
                tblComment.CellSpacing = 0;

                TableRow rowComment = new TableRow();
                TableCell cellComment = new TableCell();
                // A cell holding a non-breaking space sits before the entry and indents the text
                // slightly.
                cellComment.Text = "&nbsp;";
                tc2.CssClass = "clsInnerCell";
                rowComment.Cells.Add(cellComment);

                cellComment = new TableCell();
				cellComment.CssClass = "clsInnerCell";
                cellComment.Text = this.GetEntry(dr);
                rowComment.Cells.Add(cellComment);

                tblComment.Rows.Add( rowComment );

                tc2.Controls.Add(tblComment);    				
				tr2.Cells.Add(tc2);
				tbl2.Rows.Add(tr2);

				// add the first-level table to the page
				tc.Controls.Add(tbl2);

				// finish the row
				tr.Cells.Add(tc);

				// add the row to the parent table
				tbl.Rows.Add(tr);
			}

			// Add Parent Table to this
			this.Controls.Add(tbl);

			// render the children
			RenderChildren(output);
		}

		/// <summary>
		/// The style is registered during Load so it is already in the header before the page
		/// renders.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			RegisterClientScripts(this);
		}
		#endregion
	}

}
