/*
 * Shows read-only text in a dialog. Page_Load adds the control's script file to the page once.
 * ShowExpandDisplay fills the label, queues a script that opens the dialog with the given title,
 * and refreshes the update panel so both reach the browser on a partial postback.
 */
using System;
using System.Web;
using System.Web.UI;

namespace Fenvolia.cSupport.Web.UI.Common.userControls
{
    public partial class ExpandDisplay : UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.ClientScript.IsClientScriptIncludeRegistered("ExpandDisplayJavascript"))
            {
                Page.ClientScript.RegisterClientScriptInclude("ExpandDisplayJavascript", ResolveClientUrl("ExpandDisplay.ascx.js"));
            }
        }

        public void ShowExpandDisplay(string title, string text)
        {
            // The text is HTML-encoded before line breaks become <br />; "\r\n" is replaced first
            // so a Windows line end yields one break, not two.
            uxLabel_Content.Text = HttpUtility.HtmlEncode(text).Replace("\r\n", "<br />").Replace("\n", "<br />");
            
            ScriptManager.RegisterStartupScript(
                Page, 
                Page.GetType(), 
                "showExpandDialog", 
                String.Format("FenvoliaDialog.open('{0}', '{1}');", uxFenvoliaDialog_ExpandDisplay.ClientID, HttpUtility.JavaScriptStringEncode(title)), 
                true);

            uxUpdatePanel_Details.Update();
        }
    }
}
