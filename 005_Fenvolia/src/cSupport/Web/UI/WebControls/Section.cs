/*
 * Renders a titled panel that users can collapse: a top band, a header with the title, an optional
 * toggle image and extra title items, the child content, and a bottom band. OnInit adds two hidden
 * fields, one carrying the collapsed state and one saying whether that state should be saved. On
 * postback, Collapsed reads its value back from the first field. OnPreRender registers the
 * embedded script, a block of globals naming the toggle images and a cookie name, and a header
 * stylesheet link. RenderContents writes the markup and hides the content and bottom band while
 * collapsed.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Resources;

namespace Fenvolia.cSupport.Web.UI.WebControls
{
    [ToolboxData("<{0}:Section runat=\"server\"></{0}:Section>"), 
        Designer("System.Web.UI.Design.WebControls.PanelContainerDesigner, System.Design"),
        DefaultProperty("TitleText"),
        ParseChildren(ChildrenAsProperties = false)]
    public class Section : System.Web.UI.WebControls.Panel
    {
        /// <summary>
        /// Created in OnInit; Collapsed reads it only on postback, after OnInit has run.
        /// </summary>
        protected HiddenField collapsedHiddenField;

        #region Propeties

        #region TitleText
        [Category("Appearance"),
        Description("The title for the section, displayed above the content."),
        DefaultValue("Untitled"),
        Bindable(true)]
        public string TitleText
        {
            get
            {
                return _titleText;
            }
            set
            {
                _titleText = value;
            }
        }
        /// <summary>
        /// Has no initializer, so TitleText is null until set and the title span is then written
        /// empty.
        /// </summary>
        private string _titleText;
        #endregion

        #region TitleItems
        [Category("Appearance"),
        Description("Extra items to appear in the title of the section, displayed above the content."),
        DefaultValue(""),
        Bindable(true)]
        public string TitleItems
        {
            get
            {
                return _titleItems;
            }
            set
            {
                _titleItems = value;
            }
        }
        /// <summary>
        /// Starts empty, so RenderContents skips the extra title span until a value is given.
        /// </summary>
        private string _titleItems = string.Empty;
        #endregion

        #region Collapsed
        [Category("Behavior"),
        Description("Set to 'True' when the section should be collapsed by default; set to 'False' if it should be expanded."),
        DefaultValue(false),
        Bindable(false)]
        public bool Collapsed
        {
            get
            {
                    // On postback, the posted text replaces the stored value; bool.ToString wrote
                    // 'True' or 'False', which bool.Parse accepts, but any other text makes it
                    // throw.
                    if (this.Page.IsPostBack && AllowCollapse && !string.IsNullOrEmpty(collapsedHiddenField.Value))
                    {
                        _collapsed = bool.Parse(collapsedHiddenField.Value);
                    }
                // AllowCollapse is applied again here, so a section set to Collapsed=true while
                // collapsing was allowed reads false once AllowCollapse is switched off.
                return AllowCollapse && _collapsed;
            }
            set
            {
                // Order of assignment matters: with AllowCollapse already false, setting true
                // stores false, and switching AllowCollapse back on later does not restore it.
                _collapsed = value && AllowCollapse;
            }
        }
        private bool _collapsed;
        #endregion

        #region AllowCollapse
        [Category("Behavior"),
        Description("Set to 'True' when the user should be allowed to collapse the section; set to 'False' otherwise."),
        DefaultValue(true),
        Bindable(false)]
        public bool AllowCollapse
        {
            get
            {
                return _allowCollapse;
            }
            set
            {
                _allowCollapse = value;
            }
        }
        private bool _allowCollapse = true;
        #endregion

        #region SaveState
        [Category("Behavior"),
        Description("Set to 'True' when the state of the section is to be saved; set to 'False' otherwise."),
        DefaultValue(true),
        Bindable(false)] 
        public bool SaveState
        {
            get
            {
                return _saveState;
            }
            set
            {
                _saveState = value;
            }
        }
        private bool _saveState = true;
        #endregion

        #endregion

        #region Lifecycle
        
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            collapsedHiddenField = new HiddenField();
            // Built from ClientID so each section's fields get distinct IDs on the page.
            collapsedHiddenField.ID = this.ClientID + "_SectionCollapsedState";
            // Only the first request seeds the field from Collapsed; reading Collapsed here never
            // reaches its postback branch, which is the one that reads this field.
            if (!Page.IsPostBack)
            {
                collapsedHiddenField.Value = Collapsed.ToString();
            }
            // Being in the control tree lets the field load its posted value, and it renders among
            // the children inside the content div.
            this.Controls.Add(collapsedHiddenField);
            HiddenField saveStateHiddenField = new HiddenField();
            saveStateHiddenField.ID = this.ClientID + "_SectionSaveState";
            // Saving is reported only when collapsing is also allowed; for example, AllowCollapse
            // false with SaveState true writes 'False'.
            saveStateHiddenField.Value = (AllowCollapse && SaveState).ToString();
            this.Controls.Add(saveStateHiddenField);
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            // Register the client script
            Page.ClientScript.RegisterClientScriptResource(this.GetType(), "Fenvolia.cSupport.Web.Framework.UI.WebControls.Resources.Section.js");
            // The globals block is keyed 'Section.js' for this type, so sections on one page share
            // one copy of the image paths and cookie name.
            if (!Page.ClientScript.IsClientScriptBlockRegistered("Section.js"))
            {
                // The cookie name is the full name of the page's base type, which for a page with
                // a code-behind class is that class, so each page type gets its own name.
                Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "Section.js", string.Format(@"<script type=""text/javascript"">var section_CollapsePath = ""{0}"";var section_ExpandPath = ""{1}"";var section_CookieName = '{2}';</script>",
                    Page.ClientScript.GetWebResourceUrl(this.GetType(), "Fenvolia.cSupport.Web.Framework.UI.WebControls.Resources.SectionCollapse.gif"),
                    Page.ClientScript.GetWebResourceUrl(this.GetType(), "Fenvolia.cSupport.Web.Framework.UI.WebControls.Resources.SectionExpand.gif"),
                    Page.GetType().BaseType.FullName), false);
            }

            // Register the Css styles
            if (Page.Header.FindControl("SectionCssStyleSheetLink") == null)
            {
                // Page.Header must exist, which means the page needs a head element with
                // runat=server.
                string cssUrl = Page.ClientScript.GetWebResourceUrl(this.GetType(), "Fenvolia.cSupport.Web.Framework.UI.WebControls.Resources.Section.css");
                LiteralControl cssLink = new LiteralControl(string.Format("{1}<link href=\"{0}\"  rel=\"stylesheet\" type=\"text/css\"/>", cssUrl, Environment.NewLine));
                // This ID is what the FindControl check looks for, so only the first section on a
                // page adds the stylesheet.
                cssLink.ID = "SectionCssStyleSheetLink";
                Page.Header.Controls.Add(cssLink);
            }
        }

        protected override void RenderContents(HtmlTextWriter output)
        {
            // Attributes and styles added to the writer apply to the next RenderBeginTag, so each
            // Add call must come right before its tag.
            output.AddAttribute(HtmlTextWriterAttribute.Class, "SectionPanelTop");
            // The top band is an outer div holding l1 and l2 divs, each containing a non-breaking
            // space so it is not empty.
            output.RenderBeginTag(HtmlTextWriterTag.Div); output.WriteLine();
            output.AddAttribute(HtmlTextWriterAttribute.Class, "l1");
            output.RenderBeginTag(HtmlTextWriterTag.Div);
            output.Write("&nbsp;"); output.RenderEndTag(); output.WriteLine();
            output.AddAttribute(HtmlTextWriterAttribute.Class, "l2");
            // The writer puts a background image's URL in url(...) itself.
            output.AddStyleAttribute(HtmlTextWriterStyle.BackgroundImage, Page.ClientScript.GetWebResourceUrl(this.GetType(), "Fenvolia.cSupport.Web.Framework.UI.WebControls.Resources.SectionGradient.png"));
            output.RenderBeginTag(HtmlTextWriterTag.Div);
            output.Write("&nbsp;"); output.RenderEndTag(); output.WriteLine();
            output.RenderEndTag(); output.WriteLine();
            
            output.AddAttribute(HtmlTextWriterAttribute.Class, "SectionArea");
            output.RenderBeginTag(HtmlTextWriterTag.Div); output.WriteLine();
            // For example, with AllowCollapse on and TitleText 'Details', this writes an h2 with
            // class 'SectionHeader AllowCollapse', a span reading 'Details', then the toggle
            // image.
            output.AddAttribute(HtmlTextWriterAttribute.Class, (AllowCollapse ? "SectionHeader AllowCollapse" : "SectionHeader"));
            output.AddStyleAttribute(HtmlTextWriterStyle.BackgroundImage, Page.ClientScript.GetWebResourceUrl(this.GetType(), "Fenvolia.cSupport.Web.Framework.UI.WebControls.Resources.SectionGradient.png"));
            output.RenderBeginTag(HtmlTextWriterTag.H2); output.WriteLine();
            output.AddAttribute(HtmlTextWriterAttribute.Class, string.Format("SectionHeaderTitle {0}", (AllowCollapse ? "AllowCollapse" : string.Empty)));
            output.RenderBeginTag(HtmlTextWriterTag.Span);
            output.Write(TitleText);
            output.RenderEndTag(); output.WriteLine();
            if (AllowCollapse)
            {
                output.AddAttribute(HtmlTextWriterAttribute.Class, "SectionHeaderImage AllowCollapse");
                // A collapsed section shows the expand image and an expanded one the collapse
                // image; these are the same resource URLs the globals block hands to the script.
                if (Collapsed)
                {
                    output.AddAttribute(HtmlTextWriterAttribute.Src, this.Page.ClientScript.GetWebResourceUrl(this.GetType(), "Fenvolia.cSupport.Web.Framework.UI.WebControls.Resources.SectionExpand.gif"));
                    output.AddAttribute(HtmlTextWriterAttribute.Alt, "Expand Section");
                    output.AddAttribute(HtmlTextWriterAttribute.Title, "Expand Section");
                }
                else
                {
                    output.AddAttribute(HtmlTextWriterAttribute.Src, this.Page.ClientScript.GetWebResourceUrl(this.GetType(), "Fenvolia.cSupport.Web.Framework.UI.WebControls.Resources.SectionCollapse.gif"));
                    output.AddAttribute(HtmlTextWriterAttribute.Alt, "Collapse Section");
                    output.AddAttribute(HtmlTextWriterAttribute.Title, "Collapse Section");
                }
                output.RenderBeginTag(HtmlTextWriterTag.Img);
                output.RenderEndTag();
            }
            if (!string.IsNullOrEmpty(TitleItems))
            {
                output.AddAttribute(HtmlTextWriterAttribute.Class, "SectionHeaderTitleItems");
                output.RenderBeginTag(HtmlTextWriterTag.Span); output.WriteLine();
                output.Write(TitleItems);
                output.RenderEndTag(); output.WriteLine();
            }
            output.RenderEndTag(); output.WriteLine();

            // We have to wrap the content with a div or the effect won't work
                output.AddAttribute(HtmlTextWriterAttribute.Class, AllowCollapse ? "SectionContent AllowCollapse" : "SectionContent");

                // Content and bottom band both get display:none while collapsed, so the page
                // arrives already in the state the hidden field records.
                if (Collapsed)
                {
                    output.AddStyleAttribute(HtmlTextWriterStyle.Display, "none");
                }
                output.RenderBeginTag(HtmlTextWriterTag.Div);
            // base.RenderContents writes the child controls here, so this content div is what
            // display:none hides.
            base.RenderContents(output);
                output.RenderEndTag(); output.WriteLine();
            // Closes the SectionArea div opened before the header.
            output.RenderEndTag(); output.WriteLine();
            

            // The bottom band mirrors the top with l2 before l1, carries AllowCollapse in its
            // class like the header and content, and is hidden together with the content.
            output.AddAttribute(HtmlTextWriterAttribute.Class, AllowCollapse ? "SectionPanelBottom AllowCollapse" : "SectionPanelBottom");
            if (Collapsed)
            {
                output.AddStyleAttribute(HtmlTextWriterStyle.Display, "none");
            }
            output.RenderBeginTag(HtmlTextWriterTag.Div); output.WriteLine();
            output.AddAttribute(HtmlTextWriterAttribute.Class, "l2");
            output.RenderBeginTag(HtmlTextWriterTag.Div);
            output.Write("&nbsp;"); output.RenderEndTag(); output.WriteLine();
            output.AddAttribute(HtmlTextWriterAttribute.Class, "l1");
            output.RenderBeginTag(HtmlTextWriterTag.Div);
            output.Write("&nbsp;"); output.RenderEndTag(); output.WriteLine();
            output.RenderEndTag(); output.WriteLine();
        }

        #endregion
    }
}
