/*
 * Turns a Panel into a jQuery UI modal dialog. OnPreRender registers the embedded dialog scripts,
 * adds the stylesheet link to the page head once, and emits a script that on document ready calls
 * dialog() on the panel with options taken from the properties. Render hides the panel unless
 * DisplayOnLoad is set, so its content stays out of view until script opens it. The page needs a
 * server-side head, because the link goes into Page.Header.
 */
using System;
using System.Web.UI;
using System.ComponentModel;
using System.Web.UI.WebControls;

namespace Fenvolia.Web.UI.WebControls
{
    [ToolboxData("<{0}:FenvoliaDialog runat=\"server\"></{0}:FenvoliaDialog>")]
    [ParseChildren(ChildrenAsProperties = false)]
    [Designer("System.Web.UI.Design.WebControls.PanelContainerDesigner, System.Design")]
    [DefaultProperty("TitleText")]
    public class FenvoliaDialog : Panel
    {
        private string _titleText;
        private string _handleResizeFunction;
        private string _onDialogOpen;
        private bool _displayOnLoad;
        /// <summary>
        /// The title for the dialog, displayed in title bar.
        /// </summary>
        [Category("Appearance")]
        [Bindable(true)]
        [DefaultValue("Untitled")]
        [Description("The title for the dialog, displayed in title bar.")]
        public string TitleText
        {
            get { return _titleText; }
            set { _titleText = value; }
        }

        /// <summary>
        /// The javascript function to call on resize.
        /// </summary>
        [Bindable(true)]
        [DefaultValue("")]
        [Description("The javascript function to call on resize.")]
        [Category("Misc")]
        public string OnHandleResize
        {
            get { return _handleResizeFunction; }
            set { _handleResizeFunction = value; }
        }

        /// <summary>
        /// The javascript function to call when the dialog opens.
        /// </summary>
        [Description("The title for the dialog, displayed in title bar.")]
        [Bindable(true)]
        [DefaultValue("")]
        [Category("Misc")]
        
        public string OnDialogOpen
        {
            get { return _onDialogOpen; }
            set { _onDialogOpen = value; }
        }

        /// <summary>
        /// Whether the dialog is open when the page loads.
        /// </summary>
        [Bindable(true)]
        [DefaultValue(false)]
        [Description("The title for the dialog, displayed in title bar.")]
        [Category("Misc")]
        public bool DisplayOnLoad
        {
            get { return _displayOnLoad; }
            set { _displayOnLoad = value; }
        }

        /// <summary>
        /// Starts true, so a dialog is resizable unless markup or code turns it off.
        /// </summary>
        bool _allowResize = true;

        /// <summary>
        /// Whether or not the dialog is resizable.
        /// </summary>
        [Category("Appearance")]
        [Bindable(true)]
        [DefaultValue("Untitled")]
        [Description("Whether or not the dialog is resizable.")]
        public bool AllowResize
        {
            get { return _allowResize; }
            set { _allowResize = value; }
        }

        /// <summary>
        /// Runs after the panel's own pre-render. The generated script is registered once per
        /// control under its UniqueID, and it stores the jQuery object as
        /// FenvoliaDialog.&lt;ClientID&gt; so client code can open the dialog later. Height and
        /// Width fall back to 500 and 700 when empty; otherwise their numbers are truncated, so
        /// 320.7px gives 320. The title is JavaScript-encoded inside single quotes, and the
        /// booleans are lower-cased into JS literals. OnHandleResize and OnDialogOpen are inserted
        /// as raw expressions and become null when empty; resizeStop is set only while AllowResize
        /// is true.
        /// </summary>
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            Page.ClientScript.RegisterClientScriptResource(GetType(), "Fenvolia.Web.UI.WebControls.Resources.FenvoliaDialog.js");
            Page.ClientScript.RegisterClientScriptResource(GetType(), "Fenvolia.Web.UI.WebControls.Resources.jquery-ui-1.7.2.custom.min.js");

            // The literal's ID marks the stylesheet as already added, so a second dialog on the
            // page finds it and adds no duplicate link.
            if (Page.Header.FindControl("FenvoliaDialogCSS") == null)
            {
                string cssUrl = Page.ClientScript.GetWebResourceUrl(GetType(), "Fenvolia.Web.UI.WebControls.Resources.FenvoliaDialog.css");
                LiteralControl ctrlC = new LiteralControl(string.Format("{1}<link href=\"{0}\"  rel=\"stylesheet\" type=\"text/css\"/>", cssUrl, Environment.NewLine));
                ctrlC.ID = "FenvoliaDialogCSS";
                Page.Header.Controls.Add(ctrlC);
            }

            //emit jQuery code
            Page.ClientScript.RegisterClientScriptBlock(GetType(), UniqueID,
                string.Format(@"<script type='text/javascript'>
FenvoliaDialog.{0} = null;
$().ready(function() {{
   FenvoliaDialog.{0} = $('#{0}');
   FenvoliaDialog.{0}.dialog({{ autoOpen: {1}, height: {2}, width: {3}, modal: true, title: '{4}', resizable: {5}, resizeStop: {6}, open: {7}}});
}});
</script>",
            ClientID, 
            DisplayOnLoad.ToString().ToLower(), 
            Height.IsEmpty ? "500" : ((int)Height.Value).ToString(),
            Width.IsEmpty ? "700" : ((int)Width.Value).ToString(),
            System.Web.HttpUtility.JavaScriptStringEncode(TitleText),
            AllowResize.ToString().ToLower(),
            AllowResize && !String.IsNullOrEmpty(OnHandleResize) ? OnHandleResize : "null",
            String.IsNullOrEmpty(OnDialogOpen) ? "null" : OnDialogOpen),
            false);
        }

        /// <summary>
        /// The hidden style is added to the panel's tag before the base render writes it; with
        /// DisplayOnLoad true the panel renders as the framework would.
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
            if (!DisplayOnLoad)
            {
                writer.AddStyleAttribute(HtmlTextWriterStyle.Display, "none");
            }
            base.Render(writer);
        }
    }
}
