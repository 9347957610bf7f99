/*
 * Renders a notice box as a single div with fixed inline styling, keeping its text, width and
 * visibility in view state. Render writes the whole tag itself without calling the base, so
 * WebControl styling such as CssClass or Style isn't output.
 */
using System;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Fenvolia.Web.UI.WebControls
{
    [Designer("System.Web.UI.Design.WebControls.PanelContainerDesigner, System.Design")]
    [ParseChildren(ChildrenAsProperties = false)]
    [DefaultProperty("MessageText")]
    [ToolboxData("<{0}:MessageBox runat=\"server\"></{0}:MessageBox>")]
    public class MessageBox : WebControl
    {
        private  const string DEFAULT_WIDTH = "400px";

        /// <summary>
        /// The text that appears in the message box when it is shown.
        /// </summary>
        [Localizable(true)]
        [Category("Appearance")]
        [Bindable(true)]
        [DefaultValue("")]
        public string Text
        {
            // Returns an empty string when unset, never null.
            get
            {
                String s = (String)ViewState["Text"];
                return ((s == null) ? String.Empty : s);
            }
            set
            {
                ViewState["Text"] = value;
            }
        }

        /// <summary>
        /// The width of the message box. This is specified in the same format as
        /// a CSS width. The default value is 400px.
        /// </summary>
        public string Width
        {
            // A CSS width string such as "60%" or "30em", which hides WebControl's Unit-typed
            // Width; it reads 400px until set.
            get
            {
                String s = (String)ViewState["Width"];
                return ((s == null) ? DEFAULT_WIDTH : s);
            }
            set
            {
                ViewState["Width"] = value;
            }
        }

        /// <summary>
        /// Whether the message box should be shown or not.
        /// </summary>
        public bool Show
        {
            // False until set, so a new box renders hidden.
            get
            {
                object o = ViewState["Show"];
                return o != null && (Boolean)o;
            }
            set
            {
                ViewState["Show"] = value;
            }
        }

        protected override void Render(HtmlTextWriter output)
        {
            // Colors, border, padding and margins are fixed; only the width and display vary with
            // the properties.
            output.AddStyleAttribute(HtmlTextWriterStyle.BorderStyle, "solid");
            output.AddStyleAttribute(HtmlTextWriterStyle.BorderWidth, "1px");
            output.AddStyleAttribute(HtmlTextWriterStyle.BorderColor, "#FF750C");
            output.AddStyleAttribute(HtmlTextWriterStyle.BackgroundColor, "#FFC321");
            output.AddStyleAttribute(HtmlTextWriterStyle.Color, "#222222");
            output.AddStyleAttribute(HtmlTextWriterStyle.PaddingTop, "6px");
            output.AddStyleAttribute(HtmlTextWriterStyle.PaddingBottom, "6px");
            output.AddStyleAttribute(HtmlTextWriterStyle.PaddingLeft, "10px");
            output.AddStyleAttribute(HtmlTextWriterStyle.PaddingRight, "10px");
            output.AddStyleAttribute(HtmlTextWriterStyle.TextAlign, "left");
            output.AddStyleAttribute(HtmlTextWriterStyle.Width, Width);
            output.AddStyleAttribute(HtmlTextWriterStyle.Height, "auto");
            output.AddStyleAttribute(HtmlTextWriterStyle.MarginTop, "10px");
            output.AddStyleAttribute(HtmlTextWriterStyle.MarginBottom, "10px");
            // The div is always rendered and only its display changes, so the element stays in the
            // page even when hidden.
            if (Show)
            {
                output.AddStyleAttribute(HtmlTextWriterStyle.Display, "block");
            }
            else
            {
                output.AddStyleAttribute(HtmlTextWriterStyle.Display, "none");
            }

            // The style attributes queued above attach to the div opened next, which gets the ID
            // as given in markup or code.
            output.AddAttribute(HtmlTextWriterAttribute.Id, this.ID);
            output.RenderBeginTag("div");
            // Text is written as it stands, without HTML encoding, so any markup in it renders as
            // markup.
            output.Write(Text);
            output.RenderEndTag();
        }
    }
}
