/*
 * Wraps a Telerik RadEditor in a user control that sets up its stylesheet, script and toolbar for
 * the current support rep, and gives it a separate read-only look. OnInit puts the control's
 * stylesheet link into the page head once. Page_Load then picks the toolbar mode from the rep's
 * settings, registers the client script, applies the enabled or disabled styling and only after
 * that subscribes the styling to EnabledChanged. From then on, changes to Enabled in the same
 * request restyle the editor through that event. A saved width lets a width that was released
 * while disabled come back when the editor is enabled again.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Web.Framework;
using Telerik.Web.UI;

namespace Fenvolia.cSupport.Web.UI.Common.userControls
{
    public class FENVOLIAEditor : System.Web.UI.UserControl
    {
        public delegate void EmptyEventHandler();
        /// <summary>
        /// Raised by the Enabled setter only after the editor's state has already changed, so
        /// handlers that read Enabled see the new value.
        /// </summary>
        public event EmptyEventHandler EnabledChanged;
        private bool _fullScreen;
        private bool _allowImages = true;
        /// <summary>
        /// Last non-empty width given to the editor. It outlives the disabled state, in which the
        /// editor's own Width is emptied, and is put back on re-enable.
        /// </summary>
        private Unit _enabledWidth = Unit.Empty;

        protected System.Web.UI.HtmlControls.HtmlGenericControl divEditorBorder;
        protected System.Web.UI.UpdatePanel uxUpdatePanel_RadEditor;
        protected System.Web.UI.HtmlControls.HtmlGenericControl RadEditor2_contentIframe;
        protected Telerik.Web.UI.RadEditor RadEditor2;

        public string Html
        {
            get
            {
                return RadEditor2.Content;
            }
            set
            {
                RadEditor2.Content = value;
            }
        }

        public bool Enabled
        {
            get
            {
                return RadEditor2.Enabled;
            }
            set
            {
                // Fires only for a real change and only when something is subscribed. Before
                // Page_Load subscribes the styling handler, a change just sets the flag, and
                // Page_Load applies the matching look itself.
                if ((value != RadEditor2.Enabled) && EnabledChanged != null)
                {
                    RadEditor2.Enabled = value;
                    EnabledChanged();
                }
                // Reached in every case, so the flag is set even when nothing listens or the value
                // is unchanged.
                RadEditor2.Enabled = value;
            }
        }

        public string RadEditorClientID
        {
            get
            {
                return RadEditor2.ClientID;
            }
        }

        public bool AllowImages
        {
            get
            {
                return _allowImages; 
            }
            set
            {
                _allowImages = value; 
            }
        }

        public bool FullScreen
        {
            get
            {
                return _fullScreen;
            }
            set
            {
                _fullScreen = value;
            }
        }

        public Unit Height
        {
            get
            {
                return RadEditor2.Height;
            }
            set
            {
                RadEditor2.Height = value;
            }
        }

        public Unit Width
        {
            get
            {
                return RadEditor2.Width;
            }
            set
            {
                RadEditor2.Width = value;
                // Also remembered here so that a width set while the editor is disabled is the one
                // restored on re-enable.
                _enabledWidth = value;
            }
        }

        public string ToolsFile
        {
            get
            {
                return RadEditor2.ToolsFile;
            }
            set
            {
                RadEditor2.ToolsFile = value;
            }
        }

        public Telerik.Web.UI.EditorToolbarMode ToolbarMode
        {
            get
            {
                return RadEditor2.ToolbarMode;
            }
            set
            {
                RadEditor2.ToolbarMode = value;
                if (RadEditor2.ToolbarMode == EditorToolbarMode.Default) //If we are in default mode, we want to make the smaller
                {
                    // The Contains check stops repeated assignments of Default from appending the
                    // class twice.
                    if (!RadEditor2.CssClass.Contains(" defaultToolBarMode"))
                    {
                        RadEditor2.CssClass += " defaultToolBarMode";
                    }
                }
                else
                {
                    // Matched with its leading space, the same way it is appended above, so the
                    // remaining classes stay separated.
                    RadEditor2.CssClass = RadEditor2.CssClass.Replace(" defaultToolBarMode", "");
                }
            }
        }

        private void FENVOLIAEditor_EnabledChanged()
        {
            // Read-only look: the content iframe is hidden and the width is released. Re-enabling
            // restores the width held before it was released.
            if (!this.Enabled)
            {
                RadEditor2.Style[HtmlTextWriterStyle.BorderColor] = "#3b5a82";
                RadEditor2.Style[HtmlTextWriterStyle.BorderWidth] = "1px";
                RadEditor2.Style[HtmlTextWriterStyle.BorderStyle] = "solid";
                RadEditor2.Style[HtmlTextWriterStyle.Overflow] = "auto";
                RadEditor2.Style[HtmlTextWriterStyle.TextAlign] = "left";
                RadEditor2.ForeColor = System.Drawing.Color.Black;
                RadEditor2.BackColor = System.Drawing.Color.White;
                RadEditor2_contentIframe.Visible = false;
                // Only a non-empty width is saved, so a second disabled pass, which finds the
                // width already emptied, keeps the earlier value.
                if (!RadEditor2.Width.IsEmpty)
                {
                    _enabledWidth = RadEditor2.Width;
                }
                RadEditor2.Width = Unit.Empty;
                RadEditor2.Style["padding-left"]="4px";
            }
            else
            {
                RadEditor2.Style[HtmlTextWriterStyle.BorderColor] = "#688caf";
                RadEditor2.Style[HtmlTextWriterStyle.BorderWidth] = "1px";
                RadEditor2.Style[HtmlTextWriterStyle.BorderStyle] = "solid";
                RadEditor2.Style[HtmlTextWriterStyle.Padding] = "0px";
                RadEditor2.Style[HtmlTextWriterStyle.BackgroundColor] = "White";
                RadEditor2.Style[HtmlTextWriterStyle.Overflow] = "hidden";
                RadEditor2_contentIframe.Visible = true;
                if (!_enabledWidth.IsEmpty)
                {
                    RadEditor2.Width = _enabledWidth;
                }
            }
        }

        protected override void OnInit(EventArgs e)
        {
            if (this.Page.Header == null)
            {
                // A head without runat="server" leaves Page.Header null, and the stylesheet link
                // below would have nowhere to go.
                throw new Exception("The head tag of the page must have runat=\"server\"");
            }

            // Looked up by ID so several editors on one page add only one stylesheet link.
            if (this.Page.Header.FindControl("FenvoliaEditorStyleSheetInclude") == null)
            {
                LiteralControl styleInclude = new LiteralControl(string.Format("{1}<link href=\"{0}\"  rel=\"stylesheet\" type=\"text/css\"/>", this.ResolveUrl("FENVOLIAEditor.ascx.css"), Environment.NewLine));
                styleInclude.ID = "FenvoliaEditorStyleSheetInclude";
                this.Page.Header.Controls.Add(styleInclude);
            }
            base.OnInit(e);
        }

        #region Event Handlers

        protected void Page_Load(object sender, EventArgs e)
        {
            // Set on every load, before any branch, so the image manager always uses this content
            // provider type.
            RadEditor2.ImageManager.ContentProviderTypeName = typeof(ImageDataContentProvider).AssemblyQualifiedName;
            if (!this.Page.ClientScript.IsClientScriptIncludeRegistered("FENVOLIAEditorJavascript"))
            {
                this.Page.ClientScript.RegisterClientScriptInclude("FENVOLIAEditorJavascript", this.ResolveClientUrl("FENVOLIAEditor.ascx.js"));
            }
            // Popup gives the default toolbar with a hidden-toolbar class, except in full screen.
            // Never gives the default toolbar even in full screen. When full screen meets Popup,
            // neither branch runs and the configured mode stays.
            if (!FullScreen && Data.Proxy.CurrentRepProxyService.SupportRepresentative.ToolbarMode == Fenvolia.cSupport.Entities.ToolbarMode.Popup)
            {
                this.ToolbarMode = Telerik.Web.UI.EditorToolbarMode.Default;
                // Assigning CssClass replaces the whole class list, including the class the
                // ToolbarMode setter has just appended.
                RadEditor2.CssClass = "hiddenToolbar";
            }
            else if (Data.Proxy.CurrentRepProxyService.SupportRepresentative.ToolbarMode == Fenvolia.cSupport.Entities.ToolbarMode.Never)
            {
                this.ToolbarMode = Telerik.Web.UI.EditorToolbarMode.Default;
            }
            if (!this.IsPostBack)
            {
                // Image handling is set up only on the first request. On postbacks the other
                // branch instead tells the client script that a postback took place.
                if (!AllowImages)
                {
                    RadEditor2.OnClientCommandExecuting = "OnClientCommandExecuting";
                    EditorTool tool=RadEditor2.FindTool("ImageManager");
                    if(tool!=null){
                        tool.Enabled=false;
                    }
                }
            }
            else
            {
                ScriptManager.RegisterClientScriptBlock(this.Page, this.Page.GetType(), "isPostBack", "FenvoliaEditor.IsPostBack = true;", true);
            }
            // Content holding only a line break is treated as empty, so Html then returns an empty
            // string.
            if (RadEditor2.Content == "\r\n")
            {
                RadEditor2.Content = "";
            }
            // Applies the look for the current state directly, because the styling handler is not
            // subscribed yet and the event fires only on changes.
            FENVOLIAEditor_EnabledChanged();
            // Subscribed after the direct call so that later Enabled changes in this request
            // restyle the editor.
            this.EnabledChanged += new EmptyEventHandler(FENVOLIAEditor_EnabledChanged);
        }

        protected void OnEditorLoad(object sender, EventArgs e)
        {
            // When the rep has tab support switched off, the flag is registered once per page
            // under the disableTab key.
            if (!CurrentRepProxyService.SupportRepresentative.EnableTab)
            {
                ScriptManager.RegisterClientScriptBlock(this.Page, GetType(), "disableTab", "disableTab = true;", true);
            }
        }

        #endregion
    }
}
