/*
 * Drives a save dialog for a problem record and reports the user's answers back to the hosting
 * page through events. All of its state lives in ViewState-backed properties, so the flags survive
 * the postbacks between opening the dialog and clicking its buttons. The host first calls
 * ShowSaveDialog or ShowCloseIncidentsDialog. Each resets the fields, picks which sections to show
 * (work history, related-incident closure, Kbase) and opens the client dialog with a startup
 * script. Continue validates time, may advance from the work-history panel to the other-actions
 * panel, then raises SaveCompleted or CloseIncidentsCompleted with a ProblemSaveDialogEventArgs
 * snapshot.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using Fenvolia.cSupport.Entities;

namespace Fenvolia.cSupport.Web.UI.ProblemPages.UserControls
{
    public partial class Save : System.Web.UI.UserControl
    {
        #region Variables

        #endregion


        #region Properties

        /// <summary>
        /// Chooses which event Continue raises: true sends the answers to CloseIncidentsCompleted,
        /// false to SaveCompleted. Reads false until set, because a missing ViewState entry is
        /// null.
        /// </summary>
        public bool OnlyCloseIncidents
        {
            get
            {
                bool returnValue = false;

                if (ViewState["OnlyCloseIncidents"] != null)
                {
                    returnValue = (bool)ViewState["OnlyCloseIncidents"];
                }

                return returnValue;
            }
            set
            {
                ViewState["OnlyCloseIncidents"] = value;
            }
        }

        /// <summary>
        /// Guard against reopening the dialog during one save. ShowSaveDialog sets it and returns
        /// false at once while it is true. Within this control only Cancel clears it, although the
        /// public setter lets the host reset it too.
        /// </summary>
        public bool SaveDialogShown
        {
            get
            {
                bool returnValue = false;

                if (ViewState["SaveDialogShown"] != null)
                {
                    returnValue = (bool)ViewState["SaveDialogShown"];
                }

                return returnValue;
            }
            set
            {
                ViewState["SaveDialogShown"] = value;
            }
        }

        public bool SaveAndCloseWindow
        {
            get
            {
                bool returnValue = false;

                if (ViewState["SaveAndCloseWindow"] != null)
                {
                    returnValue = (bool)ViewState["SaveAndCloseWindow"];
                }

                return returnValue;
            }
            set
            {
                ViewState["SaveAndCloseWindow"] = value;
            }
        }



        /// <summary>
        /// True when the host asked for the work-history stage; ShowSaveDialog derives this from
        /// its showSaveDialog argument.
        /// </summary>
        public bool ShowWorkHistory
        {
            get
            {
                bool returnValue = false;

                if (ViewState["ShowWorkHistory"] != null)
                {
                    returnValue = (bool)ViewState["ShowWorkHistory"];
                }

                return returnValue;
            }
            set
            {
                ViewState["ShowWorkHistory"] = value;
            }
        }

        /// <summary>
        /// Records whether the work-history panel was opened. Continue validates the hours and
        /// minutes only when this is true, so the close-incidents path skips time checks.
        /// </summary>
        private bool WorkHistoryShown 
        {
            get
            {
                bool returnValue = false;

                if (ViewState["WorkHistoryShown"] != null)
                {
                    returnValue = (bool)ViewState["WorkHistoryShown"];
                }

                return returnValue;
            }
            set
            {
                ViewState["WorkHistoryShown"] = value;
            }
        }


        /// <summary>
        /// True when the dialog must ask what to do with related incidents. This keeps the
        /// update-incidents and resolution rows visible and decides whether Continue switches to
        /// the second panel.
        /// </summary>
        public bool PromptForIncidentAction
        {
            get
            {
                bool returnValue = false;

                if (ViewState["PromptForIncidentAction"] != null)
                {
                    returnValue = (bool)ViewState["PromptForIncidentAction"];
                }

                return returnValue;
            }
            set
            {
                ViewState["PromptForIncidentAction"] = value;
            }
        }

        /// <summary>
        /// True when the Kbase row should be offered. Like PromptForIncidentAction, it makes
        /// Continue show the second panel.
        /// </summary>
        public bool PromptKbase
        {
            get
            {
                bool returnValue = false;

                if (ViewState["PromptKbase"] != null)
                {
                    returnValue = (bool)ViewState["PromptKbase"];
                }

                return returnValue;
            }
            set
            {
                ViewState["PromptKbase"] = value;
            }
        }

        /// <summary>
        /// Stored flag; ShowSaveDialog sets it to true only when promptOnClose is true and related
        /// incidents are in play.
        /// </summary>
        public bool CloseRelatedIncidents
        {
            get
            {
                bool returnValue = false;

                if (ViewState["CloseRelatedIncidents"] != null)
                {
                    returnValue = (bool)ViewState["CloseRelatedIncidents"];
                }

                return returnValue;
            }
            set
            {
                ViewState["CloseRelatedIncidents"] = value;
            }
        }

        /// <summary>
        /// Returns an empty string rather than null when unset. ShowSaveDialog copies the caller's
        /// current workaround here only when the related-incident prompt is triggered by a new
        /// workaround.
        /// </summary>
        public string CurrentWorkAround
        {
            get
            {
                string returnValue = string.Empty;

                if (ViewState["CurrentWorkAround"] != null)
                {
                    returnValue = (string)ViewState["CurrentWorkAround"];
                }

                return returnValue;
            }
            set
            {
                ViewState["CurrentWorkAround"] = value;
            }
        }

        /// <summary>
        /// Empty string when unset; filled only for a Closed problem with open related incidents
        /// and promptOnClose.
        /// </summary>
        public string CurrentResolution
        {
            get
            {
                string returnValue = string.Empty;

                if (ViewState["CurrentResolution"] != null)
                {
                    returnValue = (string)ViewState["CurrentResolution"];
                }

                return returnValue;
            }
            set
            {
                ViewState["CurrentResolution"] = value;
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Both events carry the same argument type; which one fires depends on OnlyCloseIncidents
        /// at the time Continue is clicked.
        /// </summary>
        public event ProblemSaveDialogHandler SaveCompleted;
        public event ProblemSaveDialogHandler CloseIncidentsCompleted;

        /// <summary>
        /// The null check lets the control run when the host attached no handler.
        /// </summary>
        protected void OnSaveCompleted(ProblemSaveDialogEventArgs e)
        {
            if (SaveCompleted != null)
            {
                SaveCompleted(this, e);
            }
        }

        protected void OnCloseIncidentsCompleted(ProblemSaveDialogEventArgs e)
        {
            if (CloseIncidentsCompleted != null)
            {
                CloseIncidentsCompleted(this, e);
            }
        }

        #endregion


        #region Page Events

        /// <summary>
        /// The include check keeps one script tag per page even if several instances of this
        /// control are on it. The hidden field is rewritten on every load from configuration, and
        /// ValidateTimeWorked compares it with bool.TrueString.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Register client side script
            if (!this.Page.ClientScript.IsClientScriptIncludeRegistered("ProblemSaveDialogJavascript"))
            {
                this.Page.ClientScript.RegisterClientScriptInclude("ProblemSaveDialogJavascript", this.ResolveClientUrl("Save.ascx.js"));
            }

            this.uxHiddenField_TimeRequired.Value = Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Incident.WorkHistory.WorkHistoryTimeRequired.ToString();
        }

        #endregion


        #region Methods


        /// <summary>
        /// Opens the dialog straight at the other-actions stage with only the resolution editor
        /// visible. Because the work-history flag stays false and the update-incidents row is
        /// hidden, Continue skips time validation and the resolution check. SaveDialogShown is left
        /// untouched.
        /// </summary>
        public void ShowCloseIncidentsDialog()
        {
            uxDiv_HistoryNoteSpellCheck.Visible = false;
            uxDiv_IncidentResolutionSpellCheck.Visible = true;
            uxDiv_AddWorkHistory.Visible = false;
            uxDiv_OtherActions.Visible = true;
            uxTableRow_IncidentResolution.Visible = true;
            uxTableRow_CreateKbase.Visible = false;
            uxTableRow_UpdateIncidents.Visible = false;

            txtTimeWorkedHr.Text = string.Empty;
            txtTimeWorkedMin.Text = string.Empty;
            txtWorkHistoryComment.Value = string.Empty;
            uxEditor_IncidentResolution.Html = string.Empty;
            // Taller editor than in ShowSaveDialog (179 vs 102 px) because no other rows share the
            // panel here.
            uxEditor_IncidentResolution.Height = Unit.Pixel(179);

            this.WorkHistoryShown = false;
            ShowWorkHistory = false;
            PromptForIncidentAction = true;
            PromptKbase = false;
            CloseRelatedIncidents = false;
            CurrentWorkAround = string.Empty;
            CurrentResolution = string.Empty;

            // Uses the same script key as ShowSaveDialog. ScriptManager emits a given type and key
            // pair once per request, so the open call is not duplicated.
            ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "showSaveDialog", string.Format("FenvoliaDialog.open('{0}');", uxFenvoliaDialog_SaveProblem.ClientID), true);
            // Refreshes the update panel so the visibility changes reach the browser on a partial
            // postback.
            uxUpdatePanel_Details.Update();
        }

        /// <summary>
        /// Show the Save Incident dialog, optionally prompting the user with additional questions/fields.
        /// </summary>
        public bool ShowSaveDialog(bool openRelatedIncidentsExist, string previousWorkAround, string currentWorkAround, bool promptOnClose, bool showSaveDialog, ProblemStatusTypes problemStatusTypes, string currentResolution, bool showKbaseOption, bool closedDate, bool solutionFromKbase)
        {
            // Save dialog already shown for this save event
            if (SaveDialogShown)
            {
                return false;
            }

            // Resets to the first-stage layout (work history plus spell check for the note) before
            // the flags below trim it down.
            uxDiv_HistoryNoteSpellCheck.Visible = true;
            uxDiv_IncidentResolutionSpellCheck.Visible = false;
            uxDiv_AddWorkHistory.Visible = true;
            uxDiv_OtherActions.Visible = false;
            uxTableRow_CreateKbase.Visible = true;
            uxTableRow_UpdateIncidents.Visible = true;

            txtTimeWorkedHr.Text = string.Empty;
            txtTimeWorkedMin.Text = string.Empty;
            txtWorkHistoryComment.Value = string.Empty;
            uxEditor_IncidentResolution.Html = string.Empty;
            uxEditor_IncidentResolution.Height = Unit.Pixel(102);

            this.WorkHistoryShown = false;
            ShowWorkHistory = false;
            PromptForIncidentAction = false;
            PromptKbase = false;
            CloseRelatedIncidents = false;
            CurrentWorkAround = string.Empty;
            CurrentResolution = string.Empty;

            // Set before any decision, so it stays true even when the method ends up returning
            // false without opening anything. Later calls then return false until Cancel or the
            // host clears it.
            SaveDialogShown = true;

            // Open incident exists and no previous Work around
            if (openRelatedIncidentsExist && string.IsNullOrEmpty(previousWorkAround) && !string.IsNullOrEmpty(currentWorkAround))
            {
                // Show dialog to ask what to do about the related incidents
                PromptForIncidentAction = true;

                // promptOnClose only affects the stored CloseRelatedIncidents flag here; the
                // prompt itself is shown either way.
                if (promptOnClose)
                {
                    CloseRelatedIncidents = true;
                }

                CurrentWorkAround = currentWorkAround;
            }

            if (showSaveDialog)
            {
                ShowWorkHistory = true;
            }

            // Example: Closed, open related incidents, promptOnClose true gives the incident
            // prompt with the resolution copied in. The Kbase prompt needs showKbaseOption,
            // closedDate and solutionFromKbase all true; any one false leaves PromptKbase false.
            if (problemStatusTypes == ProblemStatusTypes.Closed)
            {
                if (openRelatedIncidentsExist)
                {
                    if (promptOnClose)
                    {
                        CloseRelatedIncidents = true;
                        PromptForIncidentAction = true;
                        CurrentResolution = currentResolution;
                    }
                }

                if (showKbaseOption)
                {
                    if (closedDate)
                    {
                        if (solutionFromKbase)
                        {
                            PromptKbase = true;
                        }
                    }
                }
            }

            // Without work history the dialog opens directly on the second panel, with the
            // resolution editor and its spell check.
            if (!ShowWorkHistory)
            {
                uxDiv_OtherActions.Visible = true;
                uxDiv_AddWorkHistory.Visible = false;
                this.WorkHistoryShown = false;
                uxDiv_HistoryNoteSpellCheck.Visible = false;
                uxDiv_IncidentResolutionSpellCheck.Visible = true;
                uxTableRow_IncidentResolution.Visible = true;
            }
            else
            {
                this.WorkHistoryShown = true;
            }

            if (!PromptKbase)
            {
                uxTableRow_CreateKbase.Visible = false;
            }

            // When neither work history nor the incident prompt applies, only the Kbase row can
            // remain, so both spell-check links are hidden.
            if (!PromptForIncidentAction)
            {
                uxTableRow_UpdateIncidents.Visible = false;
                uxTableRow_IncidentResolution.Visible = false;

                if (!ShowWorkHistory)
                {
                    uxDiv_HistoryNoteSpellCheck.Visible = false;
                    uxDiv_IncidentResolutionSpellCheck.Visible = false;
                }
            }

            // Show the dialog
            if (ShowWorkHistory || PromptForIncidentAction || PromptKbase)
            {
                ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "showSaveDialog", string.Format("FenvoliaDialog.open('{0}');", uxFenvoliaDialog_SaveProblem.ClientID), true);
                uxUpdatePanel_Details.Update();
                return true;
            }
            else
            {
                return false;
            }
        }

        #endregion


        #region UI Events

        /// <summary>
        /// Continue serves both stages. The first click may only swap panels, and a later click
        /// builds the event arguments.
        /// </summary>
        protected void uxButton_Continue_Click(object sender, EventArgs e)
        {
            // Invalid or missing time stops here; ValidateTimeWorked has already queued the alert.
            if (this.WorkHistoryShown)
            {
                if (!ValidateTimeWorked())
                {
                    return;
                }
            }

            // Still on the work-history panel with more to ask: switch to the second panel and
            // return, so the user answers before anything is raised.
            if (uxDiv_OtherActions.Visible == false)
            {
                if (PromptForIncidentAction || PromptKbase)
                {
                    uxDiv_OtherActions.Visible = true;
                    uxDiv_AddWorkHistory.Visible = false;
                    uxDiv_HistoryNoteSpellCheck.Visible = false;
                    uxDiv_IncidentResolutionSpellCheck.Visible = true;
                    uxTableRow_IncidentResolution.Visible = true;

                    SetDialogFocus();

                    // Kbase only: the Kbase row takes the freed height and the resolution row and
                    // both spell-check links are hidden.
                    if (!PromptForIncidentAction)
                    {
                        uxTableRow_CreateKbase.Height = "179px";

                        uxDiv_HistoryNoteSpellCheck.Visible = false;
                        uxDiv_IncidentResolutionSpellCheck.Visible = false;
                        uxTableRow_IncidentResolution.Visible = false;
                    }
                    else if (!PromptKbase)
                    {
                        uxTableRow_IncidentResolution.Height = "149px";
                    }

                    return;
                }
            }

            // The first radio item is the one treated as closing the related incidents, the same
            // test that feeds closeIncidents below. Closing them requires non-empty resolution
            // HTML.
            if (uxTableRow_UpdateIncidents.Visible && uxRadioButtonList_UpdateRelatedIncidents.Items[0].Selected && string.IsNullOrEmpty(uxEditor_IncidentResolution.Html))
            {
                ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "resolutionRequired", "alert('A resolution entry is required for the closure of associated incidents.');", true);
                SetDialogFocus();
                return;
            }

            // Empty time boxes become 0. Hidden rows force createKbase and closeIncidents to false
            // whatever the radio lists hold.
            ProblemSaveDialogEventArgs dialogEventArgs = new ProblemSaveDialogEventArgs(
                txtWorkHistoryComment.Value,
                string.IsNullOrEmpty(txtTimeWorkedHr.Text) ? 0 : int.Parse(txtTimeWorkedHr.Text),
                string.IsNullOrEmpty(txtTimeWorkedMin.Text) ? 0 : int.Parse(txtTimeWorkedMin.Text),
                uxTableRow_CreateKbase.Visible && uxRadioButtonList_CreateKbase.Items[0].Selected,
                uxTableRow_UpdateIncidents.Visible && uxRadioButtonList_UpdateRelatedIncidents.Items[0].Selected,
                uxEditor_IncidentResolution.Html);

            // The close script is queued before the event is raised, so the dialog closes on the
            // client even if a handler adds more work.
            ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "closeSaveDialog", string.Format("FenvoliaDialog.close('{0}');", uxFenvoliaDialog_SaveProblem.ClientID), true);

            if (OnlyCloseIncidents)
            {
                OnCloseIncidentsCompleted(dialogEventArgs);
            }
            else
            {
                OnSaveCompleted(dialogEventArgs);
            }
        }

        /// <summary>
        /// Clearing the guard lets the next ShowSaveDialog call open the dialog again.
        /// </summary>
        protected void uxButton_Cancel_Click(object sender, EventArgs e)
        {
            SaveDialogShown = false;
        }

        #endregion


        #region Helpers

        /// <summary>
        /// Treats a blank box as "0". Example: hours "1", minutes blank gives 1 + 0 = 1, which
        /// passes. Example: both blank or "0" gives 0, which fails when time is required. Text that
        /// is not a whole number fails in every case.
        /// </summary>
        private bool ValidateTimeWorked()
        {
            int minutes;
            int hours;
            if (!int.TryParse(string.IsNullOrEmpty(txtTimeWorkedMin.Text) ? "0" : txtTimeWorkedMin.Text, out minutes)
                || !int.TryParse(string.IsNullOrEmpty(txtTimeWorkedHr.Text) ? "0" : txtTimeWorkedHr.Text, out hours))
            {
                ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "timeWorkedInvalid", "alert('Time Worked must be entered as whole numbers.');", true);
                return false;
            }

            // The hidden field holds a bool's ToString output, so the required check is on only
            // when it reads "True".
            if (uxHiddenField_TimeRequired.Value == bool.TrueString)
            {
                if ((hours + minutes) == 0)
                {
                    ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "timeWorkedRequired", "alert('You must enter Time Worked in order to save the Work History entry.');", true);
                    return false;
                }
                else
                {
                    return true;
                }
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Calls the client-side setSaveDialogFocus function after the response loads; used
        /// whenever Continue leaves the dialog open.
        /// </summary>
        private void SetDialogFocus()
        {
            ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "setSaveDialogFocusKey", "setSaveDialogFocus();", true);
        }
        #endregion

        #region Nested Types

        /// <summary>
        /// Immutable snapshot of the dialog answers, passed to both SaveCompleted and
        /// CloseIncidentsCompleted.
        /// </summary>
        public class ProblemSaveDialogEventArgs : System.EventArgs
        {
            private string _workHistoryEntry;
            private int _hours;
            private int _minutes;

            private bool _createKbase;
            private bool _closeIncidents;

            private string _incidentResolution;

            public ProblemSaveDialogEventArgs(string workHistoryEntry, int hours, int minutes, bool createKbase, bool closeIncidents, string incidentResolution)
            {
                _workHistoryEntry = workHistoryEntry;
                _hours = hours;
                _minutes = minutes;
                _createKbase = createKbase;
                _closeIncidents = closeIncidents;
                _incidentResolution = incidentResolution;
            }

            public string WorkHistoryEntry
            {
                get { return _workHistoryEntry; }
            }

            public int Hours
            {
                get { return _hours; }
            }

            public int Minutes
            {
                get { return _minutes; }
            }

            public bool CreateKbase
            {
                get { return _createKbase; }
            }

            public bool CloseIncidents
            {
                get { return _closeIncidents; }
            }

            public string IncidentResolution
            {
                get { return _incidentResolution; }
            }
        }

        /// <summary>
        /// Signature shared by SaveCompleted and CloseIncidentsCompleted.
        /// </summary>
        public delegate void ProblemSaveDialogHandler(object sender, ProblemSaveDialogEventArgs e);
        #endregion
    }
}
