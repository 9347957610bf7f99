/*
 * Keeps a height for the expand dialog and copies it onto the dialog on every load, after adding
 * the control's script file to the page once.
 */
using System;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Fenvolia.cSupport.Web.UI.Common.userControls
{
    public partial class ExpandField : UserControl
    {
        /// <summary>
        /// Per-request cache of Height, filled from ViewState on first read.
        /// </summary>
        private Unit? _Height;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.ClientScript.IsClientScriptIncludeRegistered("ExpandFieldJavascript"))
            {
                Page.ClientScript.RegisterClientScriptInclude("ExpandFieldJavascript", ResolveClientUrl("~/Common/userControls/ExpandField.ascx.js"));
            }

            // Applied on every load so that a height restored from ViewState reaches the dialog.
            dialog.Height = this.Height;
        }

        /// <summary>
        /// Gets or sets the height of the expand dialog.
        /// </summary>
        /// <value>
        /// A <see cref="Unit"/> representing the height
        /// of the dialog. The default is <see cref="Unit.Empty"/>.
        /// </value>
        [Bindable(true)]
        [Category("Appearance")]
        [Description("The height for ExpandField.")]
        public Unit Height
        {
            get
            {
                // ViewState is read only while the cache is empty; with nothing stored, the height
                // is Unit.Empty.
                if (!_Height.HasValue && ViewState["ExpandFieldHeight"] != null)
                {
                    _Height = (Unit)ViewState["ExpandFieldHeight"];
                }

                return _Height ?? Unit.Empty;

            }
            set
            {
                // Writes both the cache and ViewState, so the value survives postbacks.
                ViewState["ExpandFieldHeight"] = _Height = value;
            }
        }
    }
}
