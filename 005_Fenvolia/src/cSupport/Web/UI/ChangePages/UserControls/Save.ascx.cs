/*
 * A user control that runs a save dialog for a change, one step per postback. ShowSaveDialog uses
 * configuration and the change's new and previous status to decide which steps apply. It stores
 * those decisions as ViewState flags, shows the first applicable panel and opens the client dialog
 * through a startup script. Each Continue postback hides every panel and shows the next step not
 * yet seen, in this order: customer work history, child change actions, then incident and problem
 * closure. After the last step it packs the entered values into ChangeSaveDialogEventArgs, closes
 * the dialog and raises SaveCompleted. SaveDialogShown blocks reopening until Cancel clears it.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Fenvolia.cSupport.Data;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Web.UI.Common.userControls;

namespace Fenvolia.cSupport.Web.UI.ChangePages.UserControls
{
    public partial class Save : System.Web.UI.UserControl
    {
        #region Delegates...

        public delegate void ChangeSaveDialogHandler(object sender, ChangeSaveDialogEventArgs e);

        /// <summary>
        /// Carries everything the dialog collected to SaveCompleted subscribers. Time worked
        /// arrives as the raw text box strings, hours and minutes separately, so subscribers must
        /// parse and validate them.
        /// </summary>
        public class ChangeSaveDialogEventArgs : EventArgs
        {
            private string _workHistoryEntry;
            private string _customerWorkHistoryEntry;
            private bool _closeIncidents;
            private string _incidentResolution;
            private bool _closeProblems;
            private string _problemResolution;
            private bool _closeChildChanges;
            private string _childChangeResolution;
            private bool _applyServiceContract;
            private string _timeWorkedMinutes;
            private string _timeWorkedHours;

            /// <summary>
            /// Minutes come before hours in the parameter list, and changeResolution is exposed as
            /// ChildChangesResolution.
            /// </summary>
            public ChangeSaveDialogEventArgs(string workHistoryEntry, string customerWorkHistoryEntry, bool closeIncidents, string incidentResolution, bool closeProblems, string problemResolution, bool closeChildChanges, string changeResolution, bool applyServiceContract, string timeWorkedMinutes, string timeWorkedHours)
            {
                _workHistoryEntry = workHistoryEntry;
                _customerWorkHistoryEntry = customerWorkHistoryEntry;
                _closeIncidents = closeIncidents;
                _closeProblems = closeProblems;
                _closeChildChanges = closeChildChanges;

                _incidentResolution = incidentResolution;
                _problemResolution = problemResolution;
                _childChangeResolution = changeResolution;
                _applyServiceContract = applyServiceContract;
                _timeWorkedMinutes = timeWorkedMinutes;
                _timeWorkedHours = timeWorkedHours;
            }

            public string WorkHistoryEntry { get { return _workHistoryEntry; } }
            public string CustomerWorkHistoryEntry { get { return _customerWorkHistoryEntry; } }

            public bool CloseIncidents { get { return _closeIncidents; } }
            public string IncidentResolution { get { return _incidentResolution; } }

            public bool CloseProblems { get { return _closeProblems; } }
            public string ProblemResolution { get { return _problemResolution; } }

            public bool CloseChildChanges { get { return _closeChildChanges; } }
            public string ChildChangesResolution { get { return _childChangeResolution; } }

            public bool ApplyServiceContract { get { return _applyServiceContract; } }

            public string TimeWorkedMinutes { get { return _timeWorkedMinutes; } }
            public string TimeWorkedHours { get { return _timeWorkedHours; } }
        }

        #endregion

        #region Properties...

        /// <summary>
        /// Each flag in this region is kept in ViewState so the Continue postback still knows which
        /// steps apply. A key that was never set reads as false.
        /// </summary>
        public bool ShowWorkHistory
        {
            get { return ViewState["ShowWorkHistory"] != null ? (bool)ViewState["ShowWorkHistory"] : false; }
            set { ViewState["ShowWorkHistory"] = value; }
        }

        public bool ShowCustomerWorkHistory
        {
            get { return ViewState["ShowCustomerWorkHistory"] != null ? (bool)ViewState["ShowCustomerWorkHistory"] : false; }
            set { ViewState["ShowCustomerWorkHistory"] = value; }
        }

        public bool ShowChildChangeActions
        {
            get { return ViewState["ShowChildChangeActions"] != null ? (bool)ViewState["ShowChildChangeActions"] : false; }
            set { ViewState["ShowChildChangeActions"] = value; }
        }

        public bool ShowIncidentClosurePrompt
        {
            get { return ViewState["ShowIncidentClosurePrompt"] != null ? (bool)ViewState["ShowIncidentClosurePrompt"] : false; }
            set { ViewState["ShowIncidentClosurePrompt"] = value; }
        }

        public bool ShowProblemClosurePrompt
        {
            get { return ViewState["ShowProblemClosurePrompt"] != null ? (bool)ViewState["ShowProblemClosurePrompt"] : false; }
            set { ViewState["ShowProblemClosurePrompt"] = value; }
        }

        /// <summary>
        /// ShowSaveDialog reads these three flags, so they only take effect if set before it is
        /// called.
        /// </summary>
        public bool OpenIncidentsExist
        {
            get { return ViewState["OpenIncidentsExist"] != null ? (bool)ViewState["OpenIncidentsExist"] : false; }
            set { ViewState["OpenIncidentsExist"] = value; }
        }

        public bool OpenProblemsExist
        {
            get { return ViewState["OpenProblemsExist"] != null ? (bool)ViewState["OpenProblemsExist"] : false; }
            set { ViewState["OpenProblemsExist"] = value; }
        }

        public bool OpenChangesExist
        {
            get { return ViewState["OpenChangesExist"] != null ? (bool)ViewState["OpenChangesExist"] : false; }
            set { ViewState["OpenChangesExist"] = value; }
        }

        /// <summary>
        /// When true, the child change choice is forced to its first item and locked in
        /// ShowSaveDialog.
        /// </summary>
        public bool IsWorkFlowParent
        {
            get { return ViewState["IsWorkFlowParent"] != null ? (bool)ViewState["IsWorkFlowParent"] : false; }
            set { ViewState["IsWorkFlowParent"] = value; }
        }

        /// <summary>
        /// This and the next two private flags record which steps this dialog pass has already
        /// displayed. ShowSaveDialog resets them, and the Continue handler sets each one as it
        /// shows that step.
        /// </summary>
        private bool CustomerWorkHistoryShown 
        {
            get { return ViewState["CustomerWorkHistoryShown"] != null ? (bool)ViewState["CustomerWorkHistoryShown"] : false; }
            set { ViewState["CustomerWorkHistoryShown"] = value; }
        }

        private bool ChildChangeActionsShown
        {
            get { return ViewState["ChildChangeActionsShown"] != null ? (bool)ViewState["ChildChangeActionsShown"] : false; }
            set { ViewState["ChildChangeActionsShown"] = value; }
        }

        private bool IncidentAndProblemClosurePromptsShown
        {
            get { return ViewState["IncidentAndProblemClosurePromptsShown"] != null ? (bool)ViewState["IncidentAndProblemClosurePromptsShown"] : false; }
            set { ViewState["IncidentAndProblemClosurePromptsShown"] = value; }
        }

        /// <summary>
        /// Set when ShowSaveDialog opens the dialog. While it is true, ShowSaveDialog returns false
        /// without doing anything.
        /// </summary>
        public bool SaveDialogShown
        {
            get { return ViewState["SaveDialogShown"] != null ? (bool)ViewState["SaveDialogShown"] : false; }
            set { ViewState["SaveDialogShown"] = value; }
        }

        public bool SaveAndCloseWindow
        {
            get { return ViewState["SaveAndCloseWindow"] != null ? (bool)ViewState["SaveAndCloseWindow"] : false; }
            set { ViewState["SaveAndCloseWindow"] = value; }
        }

        /// <summary>
        /// Caches the height read from ViewState; null means it has not been loaded yet on this
        /// request.
        /// </summary>
        private Unit? _Height;

        [Bindable(true), Category("Appearance"),
        Description("The height for ExpandField.")]
        public Unit Height
        {
            get
            {
                // Loads the height from ViewState on first access. If it was never set, the getter
                // returns Unit.Empty.
                if (_Height == null && ViewState["ExpandFieldHeight"] != null)
                {
                    _Height = (Unit)ViewState["ExpandFieldHeight"];
                }
                return _Height ?? System.Web.UI.WebControls.Unit.Empty;
            }
            // Writes the cache and ViewState together so later postbacks restore the same value.
            set { ViewState["ExpandFieldHeight"] = _Height = value; }
        }

        #endregion
        #region Events...

        public event ChangeSaveDialogHandler SaveCompleted;

        protected void OnSaveCompleted(ChangeSaveDialogEventArgs e)
        {
            // With no subscribers the event is skipped without error.
            if (SaveCompleted != null)
            {
                SaveCompleted(this, e);
            }
        }

        #endregion

        protected void Page_Load(object sender, EventArgs e)
        {
            // The key check means the script include is registered only once per page, even if
            // several instances of this control load.
            if (!this.Page.ClientScript.IsClientScriptIncludeRegistered("ChangeSaveDialogJavascript"))
            {
                this.Page.ClientScript.RegisterClientScriptInclude("ChangeSaveDialogJavascript", this.ResolveClientUrl("Save.ascx.js"));
            }

            // Copies Height onto the dialog on every load, since the dialog does not read it
            // itself.
            uxFenvoliaDialog_SaveChange.Height = this.Height;            
        }

        /// <summary>
        /// Returns true only when the dialog was opened. It returns false if the dialog is already
        /// shown or if no step applies.
        /// </summary>
        public bool ShowSaveDialog(Change change, Change previousChange)
        {
            if (SaveDialogShown) { return false; }

            // Hides every panel first, so only the branch chosen below becomes visible.
            uxPanel_WorkHistory.Visible = false;
            uxDiv_SpellCheck.Visible = false;
            uxPanel_CustomerWorkHistory.Visible = false;
            uxPanel_ChildActions.Visible = false;
            uxPanel_OtherActions.Visible = false;
            uxPanel_UpdateIncidents.Visible = false;
            uxPanel_UpdateProblems.Visible = false;

            // The time boxes start at "0" and the text entries start empty. All three editors are
            // preloaded with the change's Results.
            uxTextBox_TimeWorkedHours.Text = "0";
            uxTextBox_TimeWorkedMins.Text = "0";

            uxTextBox_WorkHistoryEntry.Text = string.Empty;
            uxTextBox_CustomerWorkHistoryEntry.Text = string.Empty;
            uxEditor_ChildResults.Html = change.Results;
            uxEditor_IncidentResolution.Html = change.Results;
            uxEditor_ProblemResolution.Html = change.Results;
            
            // Exposes the time-required setting to the page as the setting's ToString text.
            uxHiddenField_TimeWorkedRequired.Value = SysConfig.Incident.WorkHistory.WorkHistoryTimeRequired.ToString();

            uxRadSpell.ControlToCheck = uxTextBox_WorkHistoryEntry.ID;

            // Closure prompts fire only on a transition into Closed. For example, with the setting
            // on and open incidents present, a previous status of Open and a new status of Closed
            // gives a prompt. If the previous status was already Closed, there is no prompt. Child
            // actions need only the current Closed status and open child changes.
            bool closed = change.Status.Type == ChangeStatusTypes.Closed;
            bool previouslyClosed = previousChange.Status.Type == ChangeStatusTypes.Closed;
            ShowIncidentClosurePrompt = SysConfig.Change.CloseIncidentOnChangeClose && closed && !previouslyClosed && OpenIncidentsExist;
            ShowProblemClosurePrompt = SysConfig.Change.CloseProblemOnChangeClose && closed && !previouslyClosed && OpenProblemsExist;
            ShowChildChangeActions = closed && OpenChangesExist;
            ShowWorkHistory = SysConfig.Incident.WorkHistory.RepHistoryDialogEnabled;
            // Customer work history can only be offered when work history itself is enabled.
            ShowCustomerWorkHistory = ShowWorkHistory && SysConfig.Change.IncludeCustomerWorkHistory;

            // Only offer to apply the time worked when the change has a time-based service contract.
            if (SysConfig.Global.UseServiceContracts && SysConfig.ServiceContract.UseWithChanges && !change.ServiceContract.IsNew && change.ServiceContract.ContractType != ServiceContractType.Null && change.ServiceContract.ContractType != ServiceContractType.Duration && (change.ServiceContract.DurationCountType & DurationCountType.Hours) > 0 )
            {
                // The checkbox appears only for a saved contract whose type is neither Null nor
                // Duration and whose DurationCountType has the Hours flag set.
                uxCheckBox_ApplyToServiceContract.Visible = true;
            }
            else
            {
                uxCheckBox_ApplyToServiceContract.Visible = false;
            }

            // The first item is the choice that sets CloseChildChanges in the event args. A
            // workflow parent therefore always closes its child changes when that step applies.
            // Any other change starts on the second item and may switch.
            if (IsWorkFlowParent)
            {
                uxRadioButtonList_UpdateChildChanges.ClearSelection();
                uxRadioButtonList_UpdateChildChanges.Items[0].Selected = true;
                uxRadioButtonList_UpdateChildChanges.Enabled = false;
            }
            else
            {
                uxRadioButtonList_UpdateChildChanges.ClearSelection();
                uxRadioButtonList_UpdateChildChanges.Items[1].Selected = true;
                uxRadioButtonList_UpdateChildChanges.Enabled = true;
            }

            // These flags must be cleared per pass; otherwise a second opening would skip steps
            // the Continue handler believes were already shown.
            CustomerWorkHistoryShown = false;
            ChildChangeActionsShown = false;
            IncidentAndProblemClosurePromptsShown = false;
            if (ShowWorkHistory || ShowCustomerWorkHistory || ShowChildChangeActions || ShowIncidentClosurePrompt || ShowProblemClosurePrompt)
            {
                SaveDialogShown = true;
                // Only the highest-priority step is shown now. Showing work history leaves
                // CustomerWorkHistoryShown false, so the first Continue moves to the customer
                // entry.
                if (ShowWorkHistory)
                {                    
                    this.uxPanel_WorkHistory.Visible = true;
                    uxDiv_SpellCheck.Visible = true;
                    uxRadSpell.ControlToCheck = uxTextBox_WorkHistoryEntry.ID;
                }
                else if (ShowCustomerWorkHistory)
                {
                    this.uxPanel_CustomerWorkHistory.Visible = true;
                    uxDiv_SpellCheck.Visible = true;
                    uxRadSpell.ControlToCheck = uxTextBox_CustomerWorkHistoryEntry.ID;
                    CustomerWorkHistoryShown = true;
                }
                else if (ShowChildChangeActions)
                {
                    this.uxPanel_ChildActions.Visible = true;
                    ChildChangeActionsShown = true;
                }
                else if (ShowIncidentClosurePrompt || ShowProblemClosurePrompt)
                {
                    this.uxPanel_OtherActions.Visible = true;
                    this.uxPanel_UpdateIncidents.Visible = ShowIncidentClosurePrompt;
                    this.uxPanel_UpdateProblems.Visible = ShowProblemClosurePrompt;
                    // Both editors share the vertical space. With both prompts visible each is 148
                    // px high; with only one, that editor gets 317 px.
                    this.uxEditor_IncidentResolution.Height = this.uxEditor_ProblemResolution.Height = (ShowProblemClosurePrompt && ShowIncidentClosurePrompt) ? Unit.Pixel(148) : Unit.Pixel(317);
                    IncidentAndProblemClosurePromptsShown = true;
                }

                // The startup script opens the client dialog after the partial postback. Update
                // forces the update panel to re-render so the new panel visibility reaches the
                // browser.
                ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "showSaveDialog", string.Format("FenvoliaDialog.open('{0}');", uxFenvoliaDialog_SaveChange.ClientID), true);
                uxUpdatePanel_Details.Update();
                return true;
            }
            return false;
        }

        #region Save dialog handlers...
        /// <summary>
        /// Each click advances at most one step and returns. It finishes only after it passes every
        /// applicable step that has already been shown.
        /// </summary>
        protected void uxButton_Continue_Click(object sender, EventArgs e)
        {
            uxPanel_WorkHistory.Visible = false;
            uxDiv_SpellCheck.Visible = false;
            uxPanel_CustomerWorkHistory.Visible = false;
            uxPanel_ChildActions.Visible = false;
            uxPanel_OtherActions.Visible = false;
            uxPanel_UpdateIncidents.Visible = false;
            uxPanel_UpdateProblems.Visible = false;

            if (ShowCustomerWorkHistory && !CustomerWorkHistoryShown)
            {
                this.uxPanel_CustomerWorkHistory.Visible = true;
                uxDiv_SpellCheck.Visible = true;
                uxRadSpell.ControlToCheck = uxTextBox_CustomerWorkHistoryEntry.ID;
                CustomerWorkHistoryShown = true;
                SetDialogFocus();
                // The setting is switched on as an int, so the CustomerWorkHistoryPostMethod cases
                // compare as integer constants. Automatically copies the internal entry and goes
                // on to the later checks in this same click. WithReview copies it and stops so the
                // user can edit. Any other value stops and leaves the box as it is.
                switch ((int)SysConfig.Change.IncludeWorkHistoryNotes)
                {
                    case CustomerWorkHistoryPostMethod.Automatically:
                        uxTextBox_CustomerWorkHistoryEntry.Text = uxTextBox_WorkHistoryEntry.Text;
                        break;
                    case CustomerWorkHistoryPostMethod.WithReview:
                        uxTextBox_CustomerWorkHistoryEntry.Text = uxTextBox_WorkHistoryEntry.Text;
                        return;
                    default:
                        return;
                }
            }

            if (ShowChildChangeActions && !ChildChangeActionsShown)
            {
                this.uxPanel_ChildActions.Visible = true;
                ChildChangeActionsShown = true;
                SetDialogFocus();
                return;
            }

            // Once the closure prompts have been shown, this block falls through to building the
            // event args.
            if (ShowIncidentClosurePrompt || ShowProblemClosurePrompt)
            {
                if (!IncidentAndProblemClosurePromptsShown)
                {
                    this.uxPanel_OtherActions.Visible = true;
                    this.uxPanel_UpdateIncidents.Visible = ShowIncidentClosurePrompt;
                    this.uxPanel_UpdateProblems.Visible = ShowProblemClosurePrompt;
                    this.uxEditor_IncidentResolution.Height = this.uxEditor_ProblemResolution.Height = (ShowProblemClosurePrompt && ShowIncidentClosurePrompt) ? Unit.Pixel(148) : Unit.Pixel(317);
                    IncidentAndProblemClosurePromptsShown = true;
                    SetDialogFocus();
                    return;
                }
            }

            // Flags and entries for steps that did not apply become false or empty. The three
            // resolution HTML values and both time strings are passed whatever steps ran. Applying
            // to the service contract also requires work history to be enabled.
            ChangeSaveDialogEventArgs args = new ChangeSaveDialogEventArgs(
                ShowWorkHistory ? uxTextBox_WorkHistoryEntry.Text : string.Empty,
                ShowCustomerWorkHistory ? uxTextBox_CustomerWorkHistoryEntry.Text : string.Empty,
                ShowIncidentClosurePrompt && this.uxRadioButtonList_UpdateRelatedIncidents.Items[0].Selected,
                uxEditor_IncidentResolution.Html,
                ShowProblemClosurePrompt && this.uxRadioButtonList_UpdateRelatedProblems.Items[0].Selected,
                uxEditor_ProblemResolution.Html,
                ShowChildChangeActions && this.uxRadioButtonList_UpdateChildChanges.Items[0].Selected,
                uxEditor_ChildResults.Html,
                ShowWorkHistory && uxCheckBox_ApplyToServiceContract.Checked,
                uxTextBox_TimeWorkedMins.Text,
                uxTextBox_TimeWorkedHours.Text
                );

            // The close script is registered before the event is raised, so it is emitted even
            // though subscribers run afterwards.
            ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "closeSaveDialog", string.Format("FenvoliaDialog.close('{0}');", uxFenvoliaDialog_SaveChange.ClientID), true);
            OnSaveCompleted(args);
        }

        protected void uxButton_Cancel_Click(object sender, EventArgs e)
        {
            // Only the reopen guard is cleared. The step flags are reset by the next
            // ShowSaveDialog call.
            this.SaveDialogShown = false;
        }
        #endregion

        private void SetDialogFocus()
        {
            // Reusing one script key means that, however often this runs in a request, the focus
            // script is registered once.
            ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "setSaveDialogFocusKey", "setSaveDialogFocus();", true);
        }
    }
}
