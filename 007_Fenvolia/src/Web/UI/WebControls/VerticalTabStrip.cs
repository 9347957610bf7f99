/*
 * Renders an ASP.NET server control that lists its child tabs down the left and shows one tab's
 * content beside them, switching sections in the browser without a postback. Child tags whose
 * names end in "VerticalTab" are built as VerticalTab objects by the nested control builder and
 * gathered through AddParsedSubObject. Render then moves them into Controls and emits one table:
 * an optional header row, a tab column and a content column. Element ids are formed from the
 * strip's ID plus suffixes such as _TabCollection, _Tab{i} and _Content{i}, and the same strings
 * are baked into the registered startup script and the inline event handlers. Server markup and
 * client code must therefore agree on them. In printable mode the tab column and the switching
 * script are left out, and every section is rendered one below another.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Collections;
using System.Drawing;
using System.Text;
using System.ComponentModel;
using System.ComponentModel.Design;

namespace Fenvolia.Web.UI.WebControls
{
    /// <summary>
    /// ParseChildren(false) sends nested markup through the parser instead of mapping it to
    /// properties, and the ControlBuilder attribute decides which child tags become VerticalTab
    /// objects. INamingContainer makes this strip the naming container of the tabs that Render adds
    /// to Controls, and the id building in the render methods relies on that.
    /// </summary>
    [Description("Implements a set of vertical tabs."), ToolboxData("<{0}:VerticalTabStrip runat=server></{0}:VerticalTabStrip>"), ControlBuilderAttribute(typeof(VerticalTabStrip.VerticalTabControlBuilder)), ParseChildren(false)]
    public class VerticalTabStrip : WebControl, IParserAccessor, INamingContainer
    {

        /// <summary>
        /// Filled while the page is parsed. Render copies its tabs into Controls, and after that
        /// the render methods read Controls. ComputeHeight counts this collection directly.
        /// </summary>
        private VerticalTabCollection tabs;
        /// <summary>
        /// When true, the header spans one column, the tab column and the initial-selection script
        /// are left out, and all sections are rendered at once.
        /// </summary>
        private bool printableDisplay;
        private bool headerEnabled;
        private string headerCaption;
        private Font headerFont;
        private Color headerForeColor;
        private Color headerBackColor;
        /// <summary>
        /// Only controls whether the header shows a Print link. The PrintSelected function that the
        /// link calls is emitted in both display modes.
        /// </summary>
        private bool headerPrintEnabled;
        private Font tabFont;
        private Color tabForeColor;
        private Color tabBackColor;
        /// <summary>
        /// CSS filter strings. tabFilter also goes inline on every tab cell. tabFilter and
        /// tabHoverFilter are written into global script variables of the same names, and
        /// tabSelectFilter is written into the body of SelectTab.
        /// </summary>
        private string tabFilter;
        /// <summary>
        /// Tab padding in pixels, written as padding-* styles on each tab cell. ComputeHeight reads
        /// the top and bottom values as well.
        /// </summary>
        private int tabPaddingTop;
        private int tabPaddingRight;
        private int tabPaddingBottom;
        private int tabPaddingLeft;
        private Color tabstripBackColor;
        /// <summary>
        /// Padding in pixels for the whole tab column cell, as opposed to the padding of each tab.
        /// </summary>
        private int tabstripPaddingTop;
        private int tabstripPaddingRight;
        private int tabstripPaddingBottom;
        private int tabstripPaddingLeft;
        private Font tabHoverFont;
        private Color tabHoverForeColor;
        private Color tabHoverBackColor;
        private string tabHoverFilter;
        private Font tabSelectFont;
        private Color tabSelectForeColor;
        private Color tabSelectBackColor;
        private string tabSelectFilter;
        /// <summary>
        /// When true, a row tabSeperatorHeight pixels high sits between neighbouring tabs, so n
        /// tabs get n - 1 separator rows.
        /// </summary>
        private bool tabSeperatorsEnabled;
        private Color tabSeperatorColor;
        private int tabSeperatorHeight;
        /// <summary>
        /// Colour and pixel width of the right border of the tab column, which is the divider
        /// between the tabs and the content.
        /// </summary>
        private Color seperatorBorderColor;
        private int seperatorBorderWidth;
        /// <summary>
        /// Font for the content section divs. RenderTabsetTable also applies it to the div that
        /// wraps the tab list.
        /// </summary>
        private Font contentFont;
        private int contentPaddingTop;
        private int contentPaddingRight;
        private int contentPaddingBottom;
        private int contentPaddingLeft;


        /// <summary>
        /// Sets every style default. The local named hoverBackColor becomes the header background,
        /// both separator colours and BorderColor. The hover background default comes from the
        /// local tabHoverBackColor instead. tabstripBackColor serves as both the strip background
        /// and the normal tab background.
        /// </summary>
        public VerticalTabStrip()
        {
            Color hoverBackColor = Color.FromArgb(102, 153, 204);         Color tabstripBackColor = Color.FromArgb(238, 238, 238);    Color tabHoverBackColor = Color.FromArgb(192, 192, 192);    Color selectBackColor = Color.FromArgb(153, 153, 153);

            // This one Font instance becomes the normal, hover and selected tab font, so the three
            // start identical until a property is given a different Font.
            Font tabFont = new Font("Verdana", 8f, FontStyle.Regular);

            Font headerFont = new Font("Arial", 11f, FontStyle.Bold);

            Font contentFont = new Font("Verdana", 8f, FontStyle.Regular);

            // Starts empty. If no child tags are parsed and nothing is assigned to Tabs, Render
            // writes nothing.
            this.tabs = new VerticalTabCollection();
            this.printableDisplay = false;
            this.headerEnabled = false;
            this.headerCaption = string.Empty;
            this.headerFont = headerFont;
            this.headerForeColor = Color.White;
            this.headerBackColor = hoverBackColor;
            this.headerPrintEnabled = false;
            this.tabFont = tabFont;
            this.tabForeColor = Color.Black;
            this.tabBackColor = tabstripBackColor;
            this.tabFilter = string.Empty;
            this.tabPaddingTop = 7;
            this.tabPaddingRight = 7;
            this.tabPaddingBottom = 7;
            this.tabPaddingLeft = 7;
            this.tabstripBackColor = tabstripBackColor;
            this.tabstripPaddingTop = 2;
            this.tabstripPaddingRight = 0;
            this.tabstripPaddingBottom = 2;
            this.tabstripPaddingLeft = 2;
            this.tabHoverFont = tabFont;
            this.tabHoverForeColor = Color.Black;
            this.tabHoverBackColor = tabHoverBackColor;
            this.tabHoverFilter = string.Empty;
            this.tabSelectFont = tabFont;
            this.tabSelectForeColor = Color.White;
            this.tabSelectBackColor = selectBackColor;
            this.tabSelectFilter = string.Empty;
            this.tabSeperatorsEnabled = true;
            this.tabSeperatorColor = hoverBackColor;
            this.tabSeperatorHeight = 1;
            this.seperatorBorderColor = hoverBackColor;
            this.seperatorBorderWidth = 4;
            // BorderColor is the inherited WebControl property. Render uses it for the header's
            // bottom border and the outer borders of the tab and content cells.
            this.BorderColor = hoverBackColor;
            this.contentFont = contentFont;
            this.contentPaddingTop = 4;
            this.contentPaddingRight = 4;
            this.contentPaddingBottom = 4;
            this.contentPaddingLeft = 4;
        }

        #region Properties

        /// <summary>
        /// Kept out of the designer grid. Assigning a new collection replaces everything the parser
        /// added, and Render uses whichever collection is set when it runs.
        /// </summary>
        [Browsable(false)]
        public VerticalTabCollection Tabs
        {
            get { return this.tabs; }
            set { this.tabs = value; }
        }

        /// <summary>
        /// Render, RenderScriptBlock, RenderTabSelectScript and RenderContentTable all branch on
        /// this flag, so changing it alters the table from two columns to one.
        /// </summary>
        [Category("Appearance"), DefaultValue("false"), Description("Specifies if the controll should load in a printable formatt."), Browsable(true)]
        public bool PrintableDisplay
        {
            get { return this.printableDisplay; }
            set { this.printableDisplay = value; }
        }

        [Browsable(true), Category("Appearance"), Description("Specifies if a header section is placed above the tab strip."), DefaultValue("false")]
        public bool HeaderEnabled
        {
            get { return this.headerEnabled; }
            set { this.headerEnabled = value; }
        }

        /// <summary>
        /// Written unencoded into the header cell. It also goes into the print window's title after
        /// backslashes and apostrophes are escaped.
        /// </summary>
        [Category("Appearance"), Description("Specifies the caption for the header section."), DefaultValue(""), Browsable(true)]
        public string HeaderCaption
        {
            get { return this.headerCaption; }
            set { this.headerCaption = value; }
        }

        [Category("Appearance"), Description("Specifies the Font to be used on the header section."), DefaultValue("Arial, 11pt, style=Bold"), Browsable(true)]
        public Font HeaderFont
        {
            get { return this.headerFont; }
            set { this.headerFont = value; }
        }

        [Category("Appearance"), Description("Specifies the font color for the header section."), DefaultValue("White"), Browsable(true)]
        public Color HeaderForeColor
        {
            get { return this.headerForeColor; }
            set { this.headerForeColor = value; }
        }

        [Category("Appearance"), Description("Specifies the background color for the header section."), Browsable(true)]
        public Color HeaderBackColor
        {
            get { return this.headerBackColor; }
            set { this.headerBackColor = value; }
        }

        /// <summary>
        /// Hidden from the designer grid, so it can only be set in markup or code.
        /// </summary>
        [Category("Appearance"), Description("Specifies if the header section should include a print feature link."), Browsable(false)]
        public bool HeaderPrintEnabled
        {
            get { return this.headerPrintEnabled; }
            set { this.headerPrintEnabled = value; }
        }

        [Category("Appearance"), Description("Specifies the font to be used on the individual tabs."), Browsable(true)]
        public Font TabFont
        {
            get { return this.tabFont; }
            set { this.tabFont = value; }
        }

        [Category("Appearance"), Description("Specifies the font color for the individual tabs."), Browsable(true)]
        public Color TabForeColor
        {
            get { return this.tabForeColor; }
            set { this.tabForeColor = value; }
        }

        [Category("Appearance"), Description("Specifies the background color for the individual tabs."), Browsable(true)]
        public Color TabBackColor
        {
            get { return this.tabBackColor; }
            set { this.tabBackColor = value; }
        }

        [Category("Appearance"), Description("Specifies the filter for the individual tabs."), Browsable(true)]
        public string TabFilter
        {
            get { return this.tabFilter; }
            set { this.tabFilter = value; }
        }

        [Category("Appearance"), Description("Specifies the top padding/margin for the individual tabs."), Browsable(true)]
        public int TabPaddingTop
        {
            get { return this.tabPaddingTop; }
            set { this.tabPaddingTop = value; }
        }

        [Category("Appearance"), Description("Specifies the right padding/margin for the individual tabs."), Browsable(true)]
        public int TabPaddingRight
        {
            get { return this.tabPaddingRight; }
            set { this.tabPaddingRight = value; }
        }

        [Category("Appearance"), Description("Specifies the bottom padding/margin for the individual tabs."), Browsable(true)]
        public int TabPaddingBottom
        {
            get { return this.tabPaddingBottom; }
            set { this.tabPaddingBottom = value; }
        }

        [Category("Appearance"), Description("Specifies the left padding/margin for the individual tabs."), Browsable(true)]
        public int TabPaddingLeft
        {
            get { return this.tabPaddingLeft; }
            set { this.tabPaddingLeft = value; }
        }

        [Category("Appearance"), Description("Specifies the top padding/margin for the tab strip."), Browsable(true)]
        public int TabstripPaddingTop
        {
            get { return this.tabstripPaddingTop; }
            set { this.tabstripPaddingTop = value; }
        }

        [Category("Appearance"), Description("Specifies the right padding/margin for the tab strip."), Browsable(true)]
        public int TabstripPaddingRight
        {
            get { return this.tabstripPaddingRight; }
            set { this.tabstripPaddingRight = value; }
        }

        [Category("Appearance"), Description("Specifies the bottom padding/margin for the tab strip."), Browsable(true)]
        public int TabstripPaddingBottom
        {
            get { return this.tabstripPaddingBottom; }
            set { this.tabstripPaddingBottom = value; }
        }

        [Category("Appearance"), Description("Specifies the left padding/margin for the tab strip."), Browsable(true)]
        public int TabstripPaddingLeft
        {
            get { return this.tabstripPaddingLeft; }
            set { this.tabstripPaddingLeft = value; }
        }

        [Category("Appearance"), Description("Specifies the tab strip background color."), Browsable(true)]
        public Color TabstripBackColor
        {
            get { return this.tabstripBackColor; }
            set { this.tabstripBackColor = value; }
        }

        [Category("Appearance"), Description("Specifies the font to be used when a tab mouse over event is fired."), Browsable(true)]
        public Font TabHoverFont
        {
            get { return this.tabHoverFont; }
            set { this.tabHoverFont = value; }
        }

        [Category("Appearance"), Description("Specifies the font color to be used when a tab mouse over event is fired."), Browsable(true)]
        public Color TabHoverForeColor
        {
            get { return this.tabHoverForeColor; }
            set { this.tabHoverForeColor = value; }
        }

        [Category("Appearance"), Description("Specifies the background color to be used when a tab mouse over event is fired."), Browsable(true)]
        public Color TabHoverBackColor
        {
            get { return this.tabHoverBackColor; }
            set { this.tabHoverBackColor = value; }
        }

        [Category("Appearance"), Description("Specifies the filter to be used when a tab mouse over event is fired."), Browsable(true)]
        public string TabHoverFilter
        {
            get { return this.tabHoverFilter; }
            set { this.tabHoverFilter = value; }
        }

        [Category("Appearance"), Description("Specifies the font to be used when a tab is selected/clicked."), Browsable(true)]
        public Font TabSelectFont
        {
            get { return this.tabSelectFont; }
            set { this.tabSelectFont = value; }
        }

        [Category("Appearance"), Description("Specifies the font color to be used when a tab is selected/clicked."), Browsable(true)]
        public Color TabSelectForeColor
        {
            get { return this.tabSelectForeColor; }
            set { this.tabSelectForeColor = value; }
        }

        [Category("Appearance"), Description("Specifies the background color to be used when a tab is selected/clicked."), Browsable(true)]
        public Color TabSelectBackColor
        {
            get { return this.tabSelectBackColor; }
            set { this.tabSelectBackColor = value; }
        }

        [Category("Appearance"), Description("Specifies the filter to be used when a tab is selected/clicked."), Browsable(true)]
        public string TabSelectFilter
        {
            get { return this.tabSelectFilter; }
            set { this.tabSelectFilter = value; }
        }

        [Category("Appearance"), Description("Specifies if a seperator line should be placed between tabs."), Browsable(true)]
        public bool TabSeperatorsEnabled
        {
            get { return this.tabSeperatorsEnabled; }
            set { this.tabSeperatorsEnabled = value; }
        }

        [Category("Appearance"), Description("Specifies the seperator line color."), Browsable(true)]
        public Color TabSeperatorColor
        {
            get { return this.tabSeperatorColor; }
            set { this.tabSeperatorColor = value; }
        }

        [Category("Appearance"), Description("Specifies the height of the tab seperator line."), Browsable(true)]
        public int TabSeperatorHeight
        {
            get { return this.tabSeperatorHeight; }
            set { this.tabSeperatorHeight = value; }
        }

        [Category("Appearance"), Description("Specifies the width of the border between the tabs and content section."), Browsable(true)]
        public int SeperatorBorderWidth
        {
            get { return this.seperatorBorderWidth; }
            set { this.seperatorBorderWidth = value; }
        }

        [Category("Appearance"), Description("Specifies the color of the border between the tabs and content section."), Browsable(true)]
        public Color SeperatorBorderColor
        {
            get { return this.seperatorBorderColor; }
            set { this.seperatorBorderColor = value; }
        }

        [Category("Appearance"), Description("Specifies the font for the content section."), Browsable(true)]
        public Font ContentFont
        {
            get { return this.contentFont; }
            set { this.contentFont = value; }
        }

        [Category("Appearance"), Description("Specifies the top padding/margin of content section."), Browsable(true)]
        public int ContentPaddingTop
        {
            get { return this.contentPaddingTop; }
            set { this.contentPaddingTop = value; }
        }

        [Category("Appearance"), Description("Specifies the right padding/margin of content section."), Browsable(true)]
        public int ContentPaddingRight
        {
            get { return this.contentPaddingRight; }
            set { this.contentPaddingRight = value; }
        }

        [Category("Appearance"), Description("Specifies the bottom padding/margin of content section."), Browsable(true)]
        public int ContentPaddingBottom
        {
            get { return this.contentPaddingBottom; }
            set { this.contentPaddingBottom = value; }
        }

        [Category("Appearance"), Description("Specifies the left padding/margin of content section."), Browsable(true)]
        public int ContentPaddingLeft
        {
            get { return this.contentPaddingLeft; }
            set { this.contentPaddingLeft = value; }
        }

        // Hide these WebControl properties

        [Browsable(false)]
        public override BorderStyle BorderStyle
        { get { return base.BorderStyle; } set { base.BorderStyle = value; } }

        [Browsable(false)]
        public override Color BackColor
        { get { return base.BackColor; } set { base.BackColor = value; } }

        /// <summary>
        /// Still read by Render: its text, for example 2px, becomes the width of the content cell's
        /// right and bottom borders. An empty Unit gives empty text, so no width is written.
        /// </summary>
        [Browsable(false)]
        public override Unit BorderWidth
        { get { return base.BorderWidth; } set { base.BorderWidth = value; } }

        [Browsable(false)]
        public override string CssClass
        { get { return base.CssClass; } set { base.CssClass = value; } }

        /// <summary>
        /// Get-only, as on WebControl. Rendering here takes fonts from the System.Drawing Font
        /// properties through RenderFontAttributes instead.
        /// </summary>
        [Browsable(false)]
        public override FontInfo Font
        { get { return base.Font; } }

        [Browsable(false)]
        public override Color ForeColor
        { get { return base.ForeColor; } set { base.ForeColor = value; } }

        #endregion

        #region Private Rendering Methods

        /// <summary>
        /// Builds all output at render time. The shared script is registered before any markup is
        /// written. The per-strip selection script is registered after the table closes, so it is
        /// added after the shared block that defines SelectTab.
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {

            // Tabs become child controls only here, in collection order. The index i of each tab
            // in Controls then drives every _Tab{i} and _Content{i} id, and every tabindex.
            foreach (VerticalTab tab in tabs)
                Controls.Add(tab);

            // With no tabs, nothing is written at all, not even the script block.
            if (Controls.Count == 0)
                return;

            RenderScriptBlock(writer);

            // HtmlTextWriter applies queued attributes and styles to the next RenderBeginTag, so
            // each group of Add calls must come directly before its tag. Width comes from
            // this.Width's text, for example 600px.
            writer.AddAttribute(HtmlTextWriterAttribute.Cellspacing, "0");
            writer.AddAttribute(HtmlTextWriterAttribute.Cellpadding, "0");
            writer.AddAttribute(HtmlTextWriterAttribute.Width, this.Width.ToString());
            writer.AddAttribute(HtmlTextWriterAttribute.Border, "0");
            writer.AddStyleAttribute(HtmlTextWriterStyle.BorderCollapse, "collapse");

            writer.RenderBeginTag(HtmlTextWriterTag.Table);

            // The header sits in its own row above the tab and content cells.
            if (this.headerEnabled)
            {
                writer.RenderBeginTag(HtmlTextWriterTag.Tr);
                // Colspan 2 is added only when the tab column exists. In printable mode the row
                // has a single content cell, so the header spans one column.
                if (!this.PrintableDisplay)
                    writer.AddAttribute(HtmlTextWriterAttribute.Colspan, "2");
                writer.AddStyleAttribute("border-bottom", ColorToHex(this.BorderColor) + " 1px solid");
                writer.RenderBeginTag(HtmlTextWriterTag.Td);
                RenderHeaderTable(writer);
                writer.RenderEndTag();
                writer.RenderEndTag();

            }

            writer.RenderBeginTag(HtmlTextWriterTag.Tr);

            // The tab column cell is skipped in printable mode. With the defaults its right border
            // is written as "#6699cc 4px solid", from seperatorBorderColor (102, 153, 204) and
            // seperatorBorderWidth 4.
            if (!this.PrintableDisplay)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Valign, "top");
                writer.AddAttribute(HtmlTextWriterAttribute.Bgcolor, ColorToHex(this.tabstripBackColor));
                writer.AddStyleAttribute("border-right", ColorToHex(this.seperatorBorderColor) + " " + this.seperatorBorderWidth.ToString() + "px solid");
                writer.AddStyleAttribute("border-bottom", ColorToHex(this.BorderColor) + " 1px solid");
                writer.AddStyleAttribute("border-left", ColorToHex(this.BorderColor) + " 1px solid");
                writer.AddStyleAttribute("padding-top", this.tabstripPaddingTop.ToString() + "px");
                writer.AddStyleAttribute("padding-right", this.tabstripPaddingRight.ToString() + "px");
                writer.AddStyleAttribute("padding-bottom", this.tabstripPaddingBottom.ToString() + "px");
                writer.AddStyleAttribute("padding-left", this.tabstripPaddingLeft.ToString() + "px");
                writer.RenderBeginTag(HtmlTextWriterTag.Td);
                RenderTabsetTable(writer);
                writer.RenderEndTag();
            }

            // The content cell takes the width left over after the tab column.
            // adjustActiveContentWidth later sets the visible section's width in the browser.
            writer.AddAttribute(HtmlTextWriterAttribute.Width, "100%");
            writer.AddAttribute(HtmlTextWriterAttribute.Valign, "top");
            writer.AddStyleAttribute("border-right", ColorToHex(this.BorderColor) + " " + this.BorderWidth + " solid"); writer.AddStyleAttribute("border-bottom", ColorToHex(this.BorderColor) + " " + this.BorderWidth + " solid");
            writer.RenderBeginTag(HtmlTextWriterTag.Td);
            RenderContentTable(writer);
            writer.RenderEndTag();

            // Closes the body row, then the outer table.
            writer.RenderEndTag();

            writer.RenderEndTag();
            // The initial selection is registered only when the tab column and SelectTab exist on
            // the page.
            if (!this.PrintableDisplay)
                RenderTabSelectScript(writer);
        }


        /// <summary>
        /// Builds a single script element as a string and registers it as a startup script instead
        /// of writing it through the writer. Non-printable strips get the filter variables,
        /// ChangeColors, SelectTab and adjustActiveContentWidth. Both modes get PrintSelected,
        /// which the header's Print link needs.
        /// </summary>
        private void RenderScriptBlock(HtmlTextWriter writer)
        {
            StringBuilder scriptBlock = new StringBuilder();
            scriptBlock.Append("<script language=\"javascript\">\n\n");

            if (!this.PrintableDisplay)
            {
                scriptBlock.Append("\t var tabFilter = \"");
                scriptBlock.Append(this.tabFilter);
                scriptBlock.Append("\";\n");
                scriptBlock.Append("\t var tabHoverFilter = \"");
                scriptBlock.Append(this.tabHoverFilter);
                scriptBlock.Append("\";\n\n");

                // Bound to each tab's onmouseover and onmouseout. It leaves the active tab alone
                // because SelectTab sets its selected flag, so hovering never overwrites the
                // selection colours.
                scriptBlock.Append("   function ChangeColors(source, selectColor, newFilter, newBackColor, newForeColor)\n");
                scriptBlock.Append("   {\n");
                scriptBlock.Append("      if(!source.selected)\n");
                scriptBlock.Append("      {\n");
                scriptBlock.Append("\t\t   source.style.filter = newFilter;\n");
                scriptBlock.Append("         source.style.background = newBackColor;\n");
                scriptBlock.Append("         source.style.color = newForeColor;\n");
                scriptBlock.Append("      }\n");
                scriptBlock.Append("   }\n");

                // Keeps its state as expando properties activeTab and activeContent on the tab
                // collection table element. It restores the previous tab to normal colours and
                // tabFilter and hides the previous section. Then it highlights the new tab, shows
                // its section, records both, and recomputes the width. Clicking the third tab, for
                // example, passes the cell {ID}_Tab2 and the id {ID}_Content2.
                scriptBlock.Append("   function SelectTab(tabCollectionId, newActiveTab, newActiveContentId, selectBackColor, selectForeColor, normBackColor, normForeColor)\n");
                scriptBlock.Append("   {\n");
                scriptBlock.Append("var tabCollection = document.getElementById(tabCollectionId);");
                scriptBlock.Append("      \nvar newActiveContent = document.getElementById(newActiveContentId);");
                scriptBlock.Append("      \nif(tabCollection.activeTab)\n");
                scriptBlock.Append("      {\n");
                scriptBlock.Append("         tabCollection.activeTab.style.filter = tabFilter;\n");
                scriptBlock.Append("         tabCollection.activeTab.style.background = normBackColor;\n");
                scriptBlock.Append("         tabCollection.activeTab.style.color = normForeColor;\n");
                scriptBlock.Append("         tabCollection.activeTab.selected = false;\n");
                scriptBlock.Append("      }\n");
                scriptBlock.Append("      if(tabCollection.activeContent)\n");
                scriptBlock.Append("         tabCollection.activeContent.style.display = 'none';\n");
                // The select filter is inserted at render time as a single-quoted script literal,
                // so it is fixed by the strip that registered the block.
                scriptBlock.Append("\t\tnewActiveTab.style.filter='" + this.tabSelectFilter + "';\n");
                scriptBlock.Append("\t\tnewActiveTab.style.background=selectBackColor;\n");
                scriptBlock.Append("      newActiveTab.selected=true;\n");
                scriptBlock.Append("      newActiveTab.style.color = selectForeColor;\n");
                scriptBlock.Append("      newActiveContent.style.display = 'block';\n");
                scriptBlock.Append("      tabCollection.activeTab = newActiveTab;\n");
                scriptBlock.Append("      tabCollection.activeContent = newActiveContent;\n");
                scriptBlock.Append("      adjustActiveContentWidth();\n");
                scriptBlock.Append("   }\n");
                // AppendFormat treats braces as placeholders, so literal { and } are passed in as
                // arguments {1} and {2}, while {0} bakes this strip's ID into the element lookups.
                // The function, also hooked to body resize, sets the active section's width to
                // body width minus 5 minus the active tab's width. It subtracts 17 more when the
                // tab list is taller than its container. With a body 1000 wide and a tab 150 wide,
                // that gives 845, or 828 when the list overflows.
                scriptBlock.AppendFormat(@"    document.body.onresize = adjustActiveContentWidth;
    function adjustActiveContentWidth() 
    " + "{1}" + @"  
	    var tabCollectionContainer = document.getElementById('{0}_TabCollectionContainer');
	    var tabCollection = document.getElementById('{0}_TabCollection');
	    var activeTab = tabCollection.activeTab;
	    var activeContent = tabCollection.activeContent;
	    if (typeof(activeContent) != 'undefined' && activeContent != null &&
            typeof(activeTab) != 'undefined' && activeTab != null)
	    " + "{1}" + @"   		
			var width = document.body.clientWidth;
		    if(width > activeTab.clientWidth)
		    " + "{1}" + @"
                if(tabCollection.clientHeight > tabCollectionContainer.clientHeight)
                " + "{1}" + @"
                    width = width - 17;
                " + "{2}" + @"
		        activeContent.style.width = width - 5 - activeTab.clientWidth;
            " + "{2}" + @"         
	    " + "{2}" + @"   
    " + "{2}" + @"
", this.ID, "{", "}");
            }

            // Copies the active section's HTML, or section 0 when nothing has been selected, into
            // a new window that has Print and Close links. PrintSelected exists in both display
            // modes.
            scriptBlock.Append("   function PrintSelected()\n");
            scriptBlock.Append("   {\n");
            scriptBlock.AppendFormat("      if(document.getElementById('{0}_TabCollection') == null)\n", this.ID); scriptBlock.Append("      {\n");
            scriptBlock.Append("         alert('Unable to load content.');\n");
            scriptBlock.Append("         return;\n");
            scriptBlock.Append("      }\n");
            scriptBlock.AppendFormat("      var activeContent = document.getElementById('{0}_TabCollection').activeContent;\n", this.ID);
            scriptBlock.AppendFormat("      if ( typeof(activeContent) == 'undefined' || activeContent == null)\n", this.ID);
            scriptBlock.Append("      {\n");
            // When no tab has been selected yet, the first section is printed instead.
            scriptBlock.AppendFormat("         activeContent = document.getElementById('{0}_Content0');\n", this.ID);
            scriptBlock.Append("      }\n");
            // Overflow is made visible only while innerHTML is read and is set back to auto before
            // the window opens, so the page itself keeps its scrolling section.
            scriptBlock.Append("      activeContent.style.overflow = 'visible';\n");
            scriptBlock.Append("      var output = '';\n");
            scriptBlock.Append("      output += '<html>\\n';\n");
            scriptBlock.Append("      output += '   <head>\\n';\n");
            // Backslashes are doubled before apostrophes get a backslash, so the backslashes added
            // for apostrophes are not doubled again. For example, It's done becomes It\'s done
            // inside the single-quoted literal. A null caption becomes an empty title.
            scriptBlock.Append("      output += '      <title>" + (this.headerCaption ?? string.Empty).Replace("\\", "\\\\").Replace("'", "\\'") + "</title>\\n';\n");
            scriptBlock.Append("      output += '      <style type=\"text/css\">\\n';\n");
            scriptBlock.Append("      output += '        A, A:visited { font-family:verdana; FONT-SIZE:11pt; cursor:hand; color:#0000C8; }\\n';\n");

            scriptBlock.Append("      output += '      </style>\\n';\n");
            scriptBlock.Append("      output += '   </head>\\n';\n");

            scriptBlock.Append("      output += '   <body onLoad=\"self.focus()\" bottomMargin=\"0\" leftMargin=\"0\" topMargin=\"0\" rightMargin=\"0\">\\n';\n");
            scriptBlock.Append("      output += '<table width=\"100%\" >\\n'\n");
            scriptBlock.Append("      output += '<tr valign=top height=\"1%\">\\n<td>\\n';\n");
            scriptBlock.Append("      output += '<a href=\"javascript:self.print();\">Print</a>\\n&nbsp;\\n'\n");
            scriptBlock.Append("      output += '<a href=\"javascript:self.close();\">Close</a>\\n&nbsp;\\n'\n");
            scriptBlock.Append("      output += '</tr>\\n</td>\\n';\n");
            scriptBlock.Append("      output += '<tr valign=top height=\"99%\">\\n<td align=\"left\">\\n';\n");

            scriptBlock.Append("      output += activeContent.innerHTML + '\\n';\n");
            scriptBlock.Append("      output += '</tr>\\n</td>\\n';\n");
            scriptBlock.Append("      output += '</table>\\n'\n");
            scriptBlock.Append("      output += '   </body>\\n';\n");
            scriptBlock.Append("      output += '</html>\\n';\n");
            scriptBlock.Append("      activeContent.style.overflow = 'auto';\n");
            // window.open returns null when the browser blocks the pop-up, and that case ends with
            // an alert instead of writing to a missing window.
            scriptBlock.Append("      var printWin = window.open('about:blank');\n");
            scriptBlock.Append("      if(!printWin)\n");
            scriptBlock.Append("      {\n");
            scriptBlock.Append("      alert('Unable to open print window.');\n");
            scriptBlock.Append("      return;\n");
            scriptBlock.Append("      }\n");
            scriptBlock.Append("      printWin.document.open();\n");
            scriptBlock.Append("      printWin.document.writeln(output);\n");
            scriptBlock.Append("      printWin.document.close();\n");
            scriptBlock.Append("      return;\n");
            scriptBlock.Append("   }\n");
            scriptBlock.Append("</script>\n");

            // Non-printable strips share one key, so the first of them decides that script. A
            // printable strip registers under its own key only when no block is registered yet,
            // so SelectTab and ChangeColors exist whenever a non-printable strip renders.
            string scriptKey = this.PrintableDisplay ? "VerticalTabStripPrintable" : "VerticalTabStrip";
            // Keys are scoped by this.GetType(), so they cannot clash with same-named keys that
            // other control types register.
            if (this.Page != null && !this.Page.ClientScript.IsStartupScriptRegistered(this.GetType(), "VerticalTabStrip") && !this.Page.ClientScript.IsStartupScriptRegistered(this.GetType(), scriptKey))
                this.Page.ClientScript.RegisterStartupScript(this.GetType(), scriptKey, scriptBlock.ToString());
        }

        /// <summary>
        /// Registers a script for this strip that calls SelectTab for tab 0 and section 0, so the
        /// first section is shown and highlighted when the page loads. The key includes the ID, so
        /// each strip on a page gets its own call. The call depends on SelectTab from the shared
        /// block. ColorTranslator.ToHtml can return a colour name such as White instead of a hex
        /// string, and browsers accept either.
        /// </summary>
        private void RenderTabSelectScript(HtmlTextWriter writer)
        {
            if (Controls.Count == 0)
                return;

            StringBuilder scriptBlock = new StringBuilder();
            scriptBlock.Append("<script language=\"javascript\">");
            scriptBlock.AppendFormat("var tabToSelect = document.getElementById('{0}_Tab0');", this.ID);
            scriptBlock.AppendFormat("SelectTab('{0}_TabCollection',tabToSelect,'{0}_Content0','", this.ID);
            scriptBlock.Append(System.Drawing.ColorTranslator.ToHtml(this.TabSelectBackColor) + "','");
            scriptBlock.Append(System.Drawing.ColorTranslator.ToHtml(this.TabSelectForeColor) + "','");
            scriptBlock.Append(System.Drawing.ColorTranslator.ToHtml(this.TabBackColor) + "','");
            scriptBlock.Append(System.Drawing.ColorTranslator.ToHtml(this.TabSelectForeColor) + "');");
            scriptBlock.Append("</script>");

            this.Page.ClientScript.RegisterStartupScript(this.GetType(), this.ID + "TabSelectScript", scriptBlock.ToString());

        }

        /// <summary>
        /// Draws a table 25 high with five columns that paints a header bar in headerBackColor. The
        /// first two rows are 1 high: the first paints only the middle cell and the second the
        /// three inner cells, which leaves the top corners notched. The caption row and the two
        /// 1-high bottom rows paint all five cells.
        /// </summary>
        private void RenderHeaderTable(HtmlTextWriter writer)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Cellspacing, "0");
            writer.AddAttribute(HtmlTextWriterAttribute.Cellpadding, "0");
            writer.AddAttribute(HtmlTextWriterAttribute.Width, "100%");
            writer.AddAttribute(HtmlTextWriterAttribute.Border, "0");
            writer.AddAttribute(HtmlTextWriterAttribute.Height, "25");
            writer.AddStyleAttribute(HtmlTextWriterStyle.BorderCollapse, "collapse");

            writer.RenderBeginTag(HtmlTextWriterTag.Table);

            writer.AddAttribute(HtmlTextWriterAttribute.Height, "1");
            writer.RenderBeginTag(HtmlTextWriterTag.Tr);
            writer.AddAttribute(HtmlTextWriterAttribute.Width, "1");
            writer.RenderBeginTag(HtmlTextWriterTag.Td);
            writer.RenderEndTag();
            writer.AddAttribute(HtmlTextWriterAttribute.Width, "1");
            writer.RenderBeginTag(HtmlTextWriterTag.Td);
            writer.RenderEndTag();
            writer.AddAttribute(HtmlTextWriterAttribute.Bgcolor, ColorToHex(this.headerBackColor));
            writer.RenderBeginTag(HtmlTextWriterTag.Td);
            writer.RenderEndTag();
            writer.AddAttribute(HtmlTextWriterAttribute.Width, "1");
            writer.RenderBeginTag(HtmlTextWriterTag.Td);
            writer.RenderEndTag();
            writer.AddAttribute(HtmlTextWriterAttribute.Width, "1");
            writer.RenderBeginTag(HtmlTextWriterTag.Td);
            writer.RenderEndTag();
            writer.RenderEndTag();

            writer.AddAttribute(HtmlTextWriterAttribute.Height, "1");
            writer.RenderBeginTag(HtmlTextWriterTag.Tr);
            writer.AddAttribute(HtmlTextWriterAttribute.Width, "1");
            writer.RenderBeginTag(HtmlTextWriterTag.Td);
            writer.RenderEndTag();

            writer.AddAttribute(HtmlTextWriterAttribute.Width, "1");
            writer.AddAttribute(HtmlTextWriterAttribute.Bgcolor, ColorToHex(this.headerBackColor));
            writer.RenderBeginTag(HtmlTextWriterTag.Td);
            writer.RenderEndTag();

            writer.AddAttribute(HtmlTextWriterAttribute.Bgcolor, ColorToHex(this.headerBackColor));
            writer.RenderBeginTag(HtmlTextWriterTag.Td);
            writer.RenderEndTag();

            writer.AddAttribute(HtmlTextWriterAttribute.Width, "1");
            writer.AddAttribute(HtmlTextWriterAttribute.Bgcolor, ColorToHex(this.headerBackColor));
            writer.RenderBeginTag(HtmlTextWriterTag.Td);
            writer.RenderEndTag();

            writer.AddAttribute(HtmlTextWriterAttribute.Width, "1");
            writer.RenderBeginTag(HtmlTextWriterTag.Td);
            writer.RenderEndTag();
            writer.RenderEndTag();

            writer.RenderBeginTag(HtmlTextWriterTag.Tr);
            writer.AddAttribute(HtmlTextWriterAttribute.Width, "1");
            writer.AddAttribute(HtmlTextWriterAttribute.Bgcolor, ColorToHex(this.headerBackColor));
            writer.RenderBeginTag(HtmlTextWriterTag.Td);
            writer.RenderEndTag();

            writer.AddAttribute(HtmlTextWriterAttribute.Width, "1");
            writer.AddAttribute(HtmlTextWriterAttribute.Bgcolor, ColorToHex(this.headerBackColor));
            writer.RenderBeginTag(HtmlTextWriterTag.Td);
            writer.RenderEndTag();

            // The middle cell of the caption row holds a nested table: the caption sits on the
            // left and, when enabled, a right-aligned Print link follows it.
            writer.AddAttribute(HtmlTextWriterAttribute.Bgcolor, ColorToHex(this.headerBackColor));
            writer.RenderBeginTag(HtmlTextWriterTag.Td);
            writer.AddAttribute(HtmlTextWriterAttribute.Width, "100%");
            writer.AddStyleAttribute(HtmlTextWriterStyle.BorderCollapse, "collapse");
            writer.RenderBeginTag(HtmlTextWriterTag.Table);

            writer.RenderBeginTag(HtmlTextWriterTag.Tr);
            // Header font and colour are set as styles on the caption cell only, so the Print link
            // keeps its own fixed styles.
            RenderFontAttributes(writer, this.headerFont);
            writer.AddStyleAttribute(HtmlTextWriterStyle.Color, ColorToHex(this.headerForeColor));
            writer.RenderBeginTag(HtmlTextWriterTag.Td);
            writer.Write(this.headerCaption);
            writer.RenderEndTag();

            // The link calls PrintSelected, which RenderScriptBlock emits in both display modes.
            if (this.HeaderPrintEnabled)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Align, "right");
                writer.RenderBeginTag(HtmlTextWriterTag.Td);
                writer.AddStyleAttribute(HtmlTextWriterStyle.FontWeight, "normal");
                writer.AddStyleAttribute(HtmlTextWriterStyle.FontSize, "9pt");
                writer.AddStyleAttribute(HtmlTextWriterStyle.FontFamily, "arial");
                writer.AddStyleAttribute(HtmlTextWriterStyle.Color, "white");
                writer.AddAttribute(HtmlTextWriterAttribute.Href, "javascript:PrintSelected();");
                writer.RenderBeginTag(HtmlTextWriterTag.A);
                writer.Write("Print");
                writer.RenderEndTag();
                writer.Write("&nbsp;");
                writer.RenderEndTag();
            }

            // Closes the caption row, the nested table and the middle cell, in that order, before
            // the last two cells of the row.
            writer.RenderEndTag();
            writer.RenderEndTag();
            writer.RenderEndTag();

            writer.AddAttribute(HtmlTextWriterAttribute.Width, "1");
            writer.AddAttribute(HtmlTextWriterAttribute.Bgcolor, ColorToHex(this.headerBackColor));
            writer.RenderBeginTag(HtmlTextWriterTag.Td);
            writer.RenderEndTag();

            writer.AddAttribute(HtmlTextWriterAttribute.Width, "1");
            writer.AddAttribute(HtmlTextWriterAttribute.Bgcolor, ColorToHex(this.headerBackColor));
            writer.RenderBeginTag(HtmlTextWriterTag.Td);
            writer.RenderEndTag();

            writer.RenderEndTag();

            writer.AddAttribute(HtmlTextWriterAttribute.Height, "1");
            writer.RenderBeginTag(HtmlTextWriterTag.Tr);
            writer.AddAttribute(HtmlTextWriterAttribute.Width, "1");
            writer.AddAttribute(HtmlTextWriterAttribute.Bgcolor, ColorToHex(this.headerBackColor));
            writer.RenderBeginTag(HtmlTextWriterTag.Td);
            writer.RenderEndTag();
            writer.AddAttribute(HtmlTextWriterAttribute.Width, "1");
            writer.AddAttribute(HtmlTextWriterAttribute.Bgcolor, ColorToHex(this.headerBackColor));
            writer.RenderBeginTag(HtmlTextWriterTag.Td);
            writer.RenderEndTag();

            writer.AddAttribute(HtmlTextWriterAttribute.Bgcolor, ColorToHex(this.headerBackColor));
            writer.RenderBeginTag(HtmlTextWriterTag.Td);
            writer.RenderEndTag();

            writer.AddAttribute(HtmlTextWriterAttribute.Width, "1");
            writer.AddAttribute(HtmlTextWriterAttribute.Bgcolor, ColorToHex(this.headerBackColor));
            writer.RenderBeginTag(HtmlTextWriterTag.Td);
            writer.RenderEndTag();

            writer.AddAttribute(HtmlTextWriterAttribute.Width, "1");
            writer.AddAttribute(HtmlTextWriterAttribute.Bgcolor, ColorToHex(this.headerBackColor));
            writer.RenderBeginTag(HtmlTextWriterTag.Td);
            writer.RenderEndTag();
            writer.RenderEndTag();

            writer.AddAttribute(HtmlTextWriterAttribute.Height, "1");
            writer.RenderBeginTag(HtmlTextWriterTag.Tr);
            writer.AddAttribute(HtmlTextWriterAttribute.Width, "1");
            writer.AddAttribute(HtmlTextWriterAttribute.Bgcolor, ColorToHex(this.headerBackColor));
            writer.RenderBeginTag(HtmlTextWriterTag.Td);
            writer.RenderEndTag();

            writer.AddAttribute(HtmlTextWriterAttribute.Width, "1");
            writer.AddAttribute(HtmlTextWriterAttribute.Bgcolor, ColorToHex(this.headerBackColor));
            writer.RenderBeginTag(HtmlTextWriterTag.Td);
            writer.RenderEndTag();

            writer.AddAttribute(HtmlTextWriterAttribute.Bgcolor, ColorToHex(this.headerBackColor));
            writer.RenderBeginTag(HtmlTextWriterTag.Td);
            writer.RenderEndTag();

            writer.AddAttribute(HtmlTextWriterAttribute.Width, "1");
            writer.AddAttribute(HtmlTextWriterAttribute.Bgcolor, ColorToHex(this.headerBackColor));
            writer.RenderBeginTag(HtmlTextWriterTag.Td);
            writer.RenderEndTag();

            writer.AddAttribute(HtmlTextWriterAttribute.Width, "1");
            writer.AddAttribute(HtmlTextWriterAttribute.Bgcolor, ColorToHex(this.headerBackColor));
            writer.RenderBeginTag(HtmlTextWriterTag.Td);
            writer.RenderEndTag();

            writer.RenderEndTag();

            writer.RenderEndTag();

        }

        /// <summary>
        /// Wraps the tab table (_TabCollection) in a scrolling div (_TabCollectionContainer).
        /// adjustActiveContentWidth compares the clientHeight of the two to detect a scrollbar, and
        /// SelectTab stores the active tab and section on the table element.
        /// </summary>
        private void RenderTabsetTable(HtmlTextWriter writer)
        {
            string tabCollectionId = this.ID + "_TabCollection";
            writer.AddStyleAttribute("display", "block");
            writer.AddStyleAttribute("overflow", "auto");
            writer.AddStyleAttribute("top-margin", "0px");
            RenderFontAttributes(writer, this.contentFont);
            writer.AddAttribute(HtmlTextWriterAttribute.Id, this.ID + "_TabCollectionContainer");
            writer.RenderBeginTag(HtmlTextWriterTag.Div);
            writer.AddAttribute(HtmlTextWriterAttribute.Id, tabCollectionId);
            writer.AddAttribute(HtmlTextWriterAttribute.Cellspacing, "0");
            writer.AddAttribute(HtmlTextWriterAttribute.Cellpadding, "0");
            writer.AddAttribute(HtmlTextWriterAttribute.Width, "100%");
            writer.AddAttribute(HtmlTextWriterAttribute.Border, "0");
            writer.AddStyleAttribute(HtmlTextWriterStyle.BorderCollapse, "collapse");
            // The table background is TabBackColor, which is what shows behind the empty separator
            // cells.
            writer.AddAttribute(HtmlTextWriterAttribute.Bgcolor, ColorToHex(this.TabBackColor));
            writer.RenderBeginTag(HtmlTextWriterTag.Table);
            {

                string tabId;

                for (int i = 0; i < Controls.Count; i++)
                {

                    // Controls[i] was added to this strip, which is an INamingContainer, so its
                    // NamingContainer is this strip. The id therefore matches the {ID}_Tab{i} that
                    // RenderTabSelectScript looks up.
                    tabId = this.Controls[i].NamingContainer.ID + "_Tab" + i.ToString();

                    // Separators go before every tab except the first, so three tabs get two
                    // separator rows. ComputeHeight counts the same n - 1.
                    if (this.tabSeperatorsEnabled && i != 0)
                    {
                        writer.AddAttribute(HtmlTextWriterAttribute.Height, this.tabSeperatorHeight.ToString());
                        writer.RenderBeginTag(HtmlTextWriterTag.Tr);
                        writer.AddStyleAttribute("border-top", ColorToHex(this.tabSeperatorColor) + " " + this.TabSeperatorHeight.ToString() + "px solid");
                        writer.RenderBeginTag(HtmlTextWriterTag.Td);
                        writer.RenderEndTag();
                        writer.RenderEndTag();
                    }

                    writer.RenderBeginTag(HtmlTextWriterTag.Tr);

                    RenderFontAttributes(writer, this.TabFont);
                    writer.AddStyleAttribute(HtmlTextWriterStyle.Color, ColorToHex(this.TabForeColor));
                    writer.AddStyleAttribute("padding-top", this.TabPaddingTop.ToString() + "px");
                    writer.AddStyleAttribute("padding-right", this.TabPaddingRight.ToString() + "px");
                    writer.AddStyleAttribute("padding-bottom", this.TabPaddingBottom.ToString() + "px");
                    writer.AddStyleAttribute("padding-left", this.TabPaddingLeft.ToString() + "px");
                    writer.AddStyleAttribute("cursor", "hand;");
                    writer.AddAttribute(HtmlTextWriterAttribute.Width, "100%");
                    writer.AddAttribute(HtmlTextWriterAttribute.Id, tabId);
                    // Tabindex equals the tab's position: 0, 1, 2 and so on.
                    writer.AddAttribute(HtmlTextWriterAttribute.Tabindex, i.ToString());
                    // onclick passes the cell itself and the matching section id. The hover
                    // handlers pass the names of the global variables tabFilter and tabHoverFilter
                    // unquoted, so those values come from the shared script block.
                    writer.AddAttribute("onclick", "SelectTab('" + tabCollectionId + "', this, '" + this.ID + "_Content" + i.ToString() + "','" + ColorToHex(this.tabSelectBackColor) + "','" + ColorToHex(this.tabSelectForeColor) + "','" + ColorToHex(this.tabBackColor) + "','" + ColorToHex(this.tabForeColor) + "');");
                    writer.AddAttribute("onmouseout", "ChangeColors(this, '" + ColorToHex(this.tabSelectBackColor) + "',tabFilter,'" + ColorToHex(this.TabBackColor) + "','" + ColorToHex(this.tabForeColor) + "');");
                    writer.AddAttribute("onmouseover", "ChangeColors(this, '" + ColorToHex(this.tabSelectBackColor) + "',tabHoverFilter,'" + ColorToHex(this.tabHoverBackColor) + "','" + ColorToHex(this.tabHoverForeColor) + "')");
                    writer.AddAttribute("nowrap", "");
                    // The inline filter starts as tabFilter, the same value that SelectTab and
                    // onmouseout restore.
                    writer.AddStyleAttribute("filter", this.tabFilter);
                    writer.RenderBeginTag(HtmlTextWriterTag.Td);
                    // The tab's Name is written as it is, without encoding.
                    writer.Write(((VerticalTab)Controls[i]).Name);
                    writer.RenderEndTag();

                    writer.RenderEndTag();
                }
            }
            writer.RenderEndTag();
            writer.RenderEndTag();
        }

        /// <summary>
        /// Wraps all sections in a one-cell table with the id _ContentCollection.
        /// </summary>
        private void RenderContentTable(HtmlTextWriter writer)
        {

            writer.AddAttribute(HtmlTextWriterAttribute.Id, this.ID + "_ContentCollection");
            writer.AddAttribute(HtmlTextWriterAttribute.Cellspacing, "0");
            writer.AddAttribute(HtmlTextWriterAttribute.Cellpadding, "0");
            writer.AddAttribute(HtmlTextWriterAttribute.Width, "100%");
            writer.AddAttribute(HtmlTextWriterAttribute.Border, "0");
            writer.AddStyleAttribute(HtmlTextWriterStyle.BorderCollapse, "collapse");
            writer.RenderBeginTag(HtmlTextWriterTag.Table);

            writer.RenderBeginTag(HtmlTextWriterTag.Tr);
            writer.RenderBeginTag(HtmlTextWriterTag.Td);

            // Printable sections get no ids. PrintSelected then finds no tab collection and stops
            // with an alert.
            if (this.printableDisplay)
            {
                // Printable mode nests a table with one row per tab, and every section is visible
                // at once.
                writer.AddAttribute(HtmlTextWriterAttribute.Width, "100%");
                writer.RenderBeginTag(HtmlTextWriterTag.Table);

                for (int i = 0; i < Controls.Count; i++)
                {
                    writer.RenderBeginTag(HtmlTextWriterTag.Tr);
                    writer.RenderBeginTag(HtmlTextWriterTag.Td);
                    Controls[i].RenderControl(writer);
                    writer.RenderEndTag();
                    writer.RenderEndTag();
                }
                writer.RenderEndTag();
            }
            else
            {
                // Each section div starts hidden, and SelectTab shows one of them by id. The id
                // uses NamingContainer.ID just as the tab ids do, which gives {ID}_Content{i}.
                for (int i = 0; i < Controls.Count; i++)
                {

                    writer.AddAttribute(HtmlTextWriterAttribute.Id, Controls[i].NamingContainer.ID + "_Content" + i.ToString());
                    writer.AddStyleAttribute("display", "none");
                    writer.AddStyleAttribute("overflow", "auto");
                    writer.AddStyleAttribute("top-margin", "0px");
                    RenderFontAttributes(writer, this.contentFont);
                    writer.RenderBeginTag(HtmlTextWriterTag.Div);
                    // The tab renders itself inside its div, so its own markup becomes the section
                    // content that PrintSelected later copies.
                    Controls[i].RenderControl(writer);
                    writer.RenderEndTag();
                }
            }
            writer.RenderEndTag();
            writer.RenderEndTag();
            writer.RenderEndTag();

        }

        #endregion

        #region Private Support Methods

        /// <summary>
        /// Queues only font family, size and weight for the next tag, so italic and underline are
        /// not written. Arial 11pt bold, for example, gives font-family Arial, font-size 11pt and
        /// font-weight bold.
        /// </summary>
        private void RenderFontAttributes(HtmlTextWriter writer, Font font)
        {
            writer.AddStyleAttribute(HtmlTextWriterStyle.FontFamily, font.Name);
            writer.AddStyleAttribute(HtmlTextWriterStyle.FontSize, font.SizeInPoints.ToString() + "pt");
            writer.AddStyleAttribute(HtmlTextWriterStyle.FontWeight, font.Bold ? "bold" : "normal");

        }

        #endregion

        #region ParserAccessor Members

        /// <summary>
        /// Keeps only VerticalTab objects, so literal text and any other controls between the child
        /// tags are dropped. Tabs go into the collection rather than Controls, and Render adds them
        /// to Controls later.
        /// </summary>
        void IParserAccessor.AddParsedSubObject(Object obj)
        {
            if (obj is VerticalTab)
                tabs.Add((VerticalTab)obj);
        }

        #endregion

        #region Helper Methods

        /// <summary>
        /// Builds a lowercase #rrggbb string, two hex digits per channel, and drops alpha and any
        /// colour name. For example, (102, 153, 204) gives #6699cc, and White gives #ffffff.
        /// </summary>
        private string ColorToHex(Color color)
        {

            string red, green, blue;
            red = color.R.ToString("x2");
            green = color.G.ToString("x2");
            blue = color.B.ToString("x2");
            return "#" + red + green + blue;
        }

        /// <summary>
        /// Estimates the height the tab list needs and returns it as a pixel Unit, never smaller
        /// than Height. It adds strip padding, each tab's top and bottom padding, the separator
        /// rows and the tab font height per tab, then subtracts contentPaddingTop twice. With
        /// defaults and three tabs: 2 + 42 + 2 + 3×font height + 2 - 8, which is 40 + 3×font
        /// height.
        /// </summary>
        public Unit ComputeHeight()
        {
            double newHeight = 0;

            newHeight += this.TabstripPaddingTop;
            newHeight += (this.tabPaddingBottom + this.tabPaddingTop) * this.tabs.Count;
            // With zero tabs and separators enabled this adds -tabSeperatorHeight, and the sum
            // falls to -5 with defaults, so Math.Max returns Height.Value.
            newHeight += (this.tabSeperatorsEnabled) ? this.tabSeperatorHeight * (this.tabs.Count - 1) : 0;
            // TabFont.Height is the GDI+ line spacing of the font, used here as the height of one
            // tab's text.
            newHeight += this.TabFont.Height * this.tabs.Count;
            newHeight += this.TabstripPaddingBottom;
            newHeight -= this.contentPaddingTop + this.contentPaddingTop;
            // Height.Value is compared as a plain number whatever its unit type, and the result is
            // always in pixels.
            return new Unit(Math.Max((double)this.Height.Value, newHeight));
        }

        #endregion

        #region ControlBuilder Class

        /// <summary>
        /// Used through the class's ControlBuilder attribute. A child tag whose name ends in
        /// "VerticalTab", with or without a tag prefix, is built as a VerticalTab. The check is
        /// case-sensitive, and any other tag name gets no type from this builder.
        /// </summary>
        internal class VerticalTabControlBuilder : ControlBuilder
        {

            public override Type GetChildControlType(string tagName, IDictionary attributes)
            {
                if (tagName.EndsWith("VerticalTab"))
                    return typeof(VerticalTab);
                else
                    return null;
            }

        }

        #endregion

    }

}
