/*
 * Shows a save dialog that asks for a status-change reason, a work-history entry, or both, one
 * step after another, before a configuration item is saved. The host calls ShowSaveDialog. If it
 * returns false, no input is needed. If it returns true, the dialog is opened on the client and
 * the host waits for SaveCompleted, which Continue raises with the entered text once the last step
 * is done. The dialog's state lives in ViewState so it survives the postbacks between clicks.
 * SaveDialogShown blocks a second open, and ShowWorkHistory with WorkHistoryShown tracks which
 * step is showing.
 */
namespace Fenvolia.cSupport.Web.UI.ConfigurationItemPages.UserControls
{
    #region using
    using System;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    using Fenvolia.cSupport.Entities;
    #endregion
    public partial class  Save : System.Web.UI.UserControl
    {
        /// <summary>
        /// Carries the two text box values. A step that was never shown gives an empty string,
        /// because ShowSaveDialog clears both boxes.
        /// </summary>
        public class ConfigurationItemSaveDialogEventArgs : EventArgs
        {
            private string _statusChangedReason;
            private string _workHistoryEntry;
            public ConfigurationItemSaveDialogEventArgs(string statusChangedReason, string workHistoryEntry)
            {
                _statusChangedReason = statusChangedReason;
                _workHistoryEntry = workHistoryEntry;
            }
            public string StatusChangedReason { get { return _statusChangedReason; } }
            public string WorkHistoryEntry { get { return _workHistoryEntry; } }
        }
        public delegate void ConfigurationItemSaveDialogHandler(object sender, ConfigurationItemSaveDialogEventArgs e);
        /// <summary>
        /// Backing field for SaveCompleted; it is null until a handler is added.
        /// </summary>
        private ConfigurationItemSaveDialogHandler _saveCompleted;
        /// <summary>
        /// Like the flags below, this is kept in ViewState and reads as false when never set.
        /// </summary>
        public bool ShowStatusChanged
        {
            get
            {
                bool showStatusChanged = false;
                if (ViewState["ShowStatusChanged"] != null)
                {
                    showStatusChanged = (bool)ViewState["ShowStatusChanged"];
                }
                return showStatusChanged;
            }
            set { ViewState["ShowStatusChanged"] = value; }
        }
        public bool ShowWorkHistory
        {
            get
            {
                bool showWorkHistory = false;
                if (ViewState["ShowWorkHistory"] != null)
                {
                    showWorkHistory = (bool)ViewState["ShowWorkHistory"];
                }
                return showWorkHistory;
            }
            set { ViewState["ShowWorkHistory"] = value; }
        }
        /// <summary>
        /// Becomes true once the work-history panel is visible, which tells the first Continue
        /// click apart from the final one.
        /// </summary>
        private bool WorkHistoryShown
        {
            get
            {
                bool workHistoryShown = false;
                if (ViewState["WorkHistoryShown"] != null)
                {
                    workHistoryShown = (bool)ViewState["WorkHistoryShown"];
                }
                return workHistoryShown;
            }
            set { ViewState["WorkHistoryShown"] = value; }
        }
        /// <summary>
        /// Set by ShowSaveDialog and cleared by the final Continue or by Cancel, so the dialog
        /// cannot be opened twice while in use.
        /// </summary>
        public bool SaveDialogShown
        {
            get
            {
                bool dialogShown = false;
                if (ViewState["SaveDialogShown"] != null)
                {
                    dialogShown = (bool)ViewState["SaveDialogShown"];
                }
                return dialogShown;
            }
            set { ViewState["SaveDialogShown"] = value; }
        }
        public bool SaveAndCloseWindow
        {
            get
            {
                bool saveAndCloseWindow = false;
                if (ViewState["SaveAndCloseWindow"] != null)
                {
                    saveAndCloseWindow = (bool)ViewState["SaveAndCloseWindow"];
                }
                return saveAndCloseWindow;
            }
            set { ViewState["SaveAndCloseWindow"] = value; }
        }
        /// <summary>
        /// Adds and removes use a compare-exchange loop. If another thread changes the field
        /// between the read and the swap, the combine is retried on the new value, so no subscriber
        /// is lost.
        /// </summary>
        public event ConfigurationItemSaveDialogHandler SaveCompleted
        {   
            add
            {
                ConfigurationItemSaveDialogHandler handler = _saveCompleted;
                ConfigurationItemSaveDialogHandler comparand;
                do
                {
                    comparand = handler;
                    ConfigurationItemSaveDialogHandler newValue = (ConfigurationItemSaveDialogHandler)System.Delegate.Combine(comparand, value);
                    handler = System.Threading.Interlocked.CompareExchange<ConfigurationItemSaveDialogHandler>(ref _saveCompleted, newValue, comparand);
                }
                while ((object)handler != (object)comparand);
            }
            remove
            {
                ConfigurationItemSaveDialogHandler handler = _saveCompleted;
                ConfigurationItemSaveDialogHandler comparand;
                do
                {
                    comparand = handler;
                    ConfigurationItemSaveDialogHandler newValue = (ConfigurationItemSaveDialogHandler)System.Delegate.Remove(comparand, value);
                    handler = System.Threading.Interlocked.CompareExchange<ConfigurationItemSaveDialogHandler>(ref _saveCompleted, newValue, comparand);
                }
                while ((object)handler != (object)comparand);
            }
        }
        /// <summary>
        /// The null check makes raising the event with no subscribers do nothing.
        /// </summary>
        protected void OnSaveCompleted(ConfigurationItemSaveDialogEventArgs e)
        {
            if (_saveCompleted != null)
            {
                _saveCompleted(this, e);
            }
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            // The key means the script is included once per page, even if the control appears
            // several times.
            if (!Page.ClientScript.IsClientScriptIncludeRegistered("ConfigurationItemSaveDialogJavascript"))
            {
                Page.ClientScript.RegisterClientScriptInclude("ConfigurationItemSaveDialogJavascript", ResolveClientUrl("Save.ascx.js"));
            }
        }
        /// <summary>
        /// Example: with showStatusChanged false and a type that requires work history, the dialog
        /// opens directly on the work-history step with WorkHistoryShown already true. A single
        /// Continue then completes the save.
        /// </summary>
        public bool ShowSaveDialog(ConfigurationItem configurationItem, bool showStatusChanged)
        {
            // Returns false without changing anything while a dialog is already open.
            if (SaveDialogShown)
            {
                return false;
            }
            // Resets visibility and text from any earlier use before the steps are decided.
            uxDiv_StatusChangedReason.Visible = true;
            uxDiv_WorkHistory.Visible = false;
            uxTextBox_StatusChangedReason.Text = string.Empty;
            uxTextBox_WorkHistoryEntry.Text = string.Empty;
            ShowStatusChanged = showStatusChanged;
            ShowWorkHistory = configurationItem.Type.RequireWorkHistoryOnSave;
            WorkHistoryShown = false;
            if (ShowWorkHistory || ShowStatusChanged)
            {
                SaveDialogShown = true;
                if (!ShowStatusChanged)
                {
                    uxDiv_StatusChangedReason.Visible = false;
                    uxDiv_WorkHistory.Visible = true;
                    WorkHistoryShown = true;
                }
                // The ClientID is used so the client script can find the dialog element under the
                // control's naming container.
                ScriptManager.RegisterStartupScript(Page, Page.GetType(), "showSaveDialog", "FenvoliaDialog.open('" + uxFenvoliaDialog_SaveConfigurationItem.ClientID + "');", true);
                // Updating the panel sends the new panel visibility to the client during a partial
                // postback.
                uxUpdatePanel_Details.Update();
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// With both steps required, the first click swaps the reason panel for the work-history
        /// panel and the second click completes. With only the status reason required, the first
        /// click completes.
        /// </summary>
        protected void uxButton_Continue_Click(object sender, EventArgs e)
        {
            if (ShowWorkHistory && !WorkHistoryShown)
            {
                uxDiv_StatusChangedReason.Visible = false;
                uxDiv_WorkHistory.Visible = true;
                WorkHistoryShown = true;
            }
            else
            {
                ConfigurationItemSaveDialogEventArgs args = new ConfigurationItemSaveDialogEventArgs(uxTextBox_StatusChangedReason.Text, uxTextBox_WorkHistoryEntry.Text);
                // SaveDialogShown is cleared before the event is raised, so a handler can call
                // ShowSaveDialog again.
                ScriptManager.RegisterStartupScript(Page, Page.GetType(), "closeSaveDialog", "FenvoliaDialog.close('" + uxFenvoliaDialog_SaveConfigurationItem.ClientID + "');", true);
                SaveDialogShown = false;
                OnSaveCompleted(args);
            }
        }
        /// <summary>
        /// Raises no event. The entered text stays until the next ShowSaveDialog clears it.
        /// </summary>
        protected void uxButton_Cancel_Click(object sender, EventArgs e)
        {
            SaveDialogShown = false;
        }
    }
}
