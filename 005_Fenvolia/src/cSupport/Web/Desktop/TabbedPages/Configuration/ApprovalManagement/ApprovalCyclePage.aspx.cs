/*
 * Edits one approval cycle through a tabbed form that covers basic settings, status mappings,
 * notification recipients and an approvers grid, and keeps the cycle object in Session between
 * postbacks. On the first request, CurrentApprovalCycle loads the cycle named by the ID query
 * value or creates a new one, and Page_Load binds the dropdowns and fills the form from it. On
 * each postback, Page_Load first copies the form's values back into that same session-held object,
 * so the event handlers that run afterwards see the user's edits. Approvers are added, removed and
 * reordered in memory, and UpdateApproverSequence keeps their Sequence numbers contiguous. Nothing
 * is stored until Save passes PageIsValid, which stops at the first rule that fails.
 */
namespace Fenvolia.cSupport.Web.Desktop.TabbedPages.Configuration.ApprovalManagement {
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.Linq;
    using System.Text;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    using AjaxControlToolkit;

    using Fenvolia.cSupport.Data.Proxy.Config;
    using Fenvolia.cSupport.Entities;
    using Fenvolia.cSupport.Entities.Collections;
    using Fenvolia.cSupport.Entities.LoadSpans;
    using Fenvolia.cSupport.Services;
    using Fenvolia.cSupport.Web.UI.Common.UserControls;
    using Fenvolia.cSupport.Web.UI.WebControls;
    using Fenvolia.Desktop.UserControls.Configuration;
    using Fenvolia.Exceptions;
    using Fenvolia.Web.UI.WebControls;

    using Telerik.Web.UI;

    /// <summary>
    /// State that must survive postbacks lives in two places: ViewState holds the key of this
    /// instance's Session slot, and Session holds the cycle being edited.
    /// </summary>
    public class ApprovalCyclePage : Fenvolia.cSupport.Web.UI.LicensedPageBase {
        #region Private Members

        /// <summary>
        /// ViewState key under which SessionKey keeps its generated GUID string; the constant
        /// itself is never used as a Session key.
        /// </summary>
        private const string SESSION_KEY = "Fenvolia.cSupport.SessionKey";
        /// <summary>
        /// Per-request cache of the dictionary that SessionItems finds or creates in Session; it is
        /// null at the start of every request.
        /// </summary>
        private ListDictionary _sessionItems;
        /// <summary>
        /// Per-request cache for CurrentApprovalCycle; the copy that lasts across requests is the
        /// one kept in SessionItems under "CurrentApprovalCycle".
        /// </summary>
        private ApprovalCycle _currentApprovalCycle;

        #endregion

        #region Controls

        protected CustomerAndRepSelect uxSelectApprovers;
        protected IncidentStatusDropDownList uxDropDownList_InitalStatus;
        protected IncidentStatusDropDownList uxDropDownList_FinalApprovalStatus;
        protected IncidentStatusDropDownList uxDropDownList_FinalDeclineStatus;
        protected IncidentStatusDropDownList uxDropDownList_CanceledStatus;
        protected ChangeStatusDropDownList uxDropDownList_ChangeInitalStatus;
        protected ChangeStatusDropDownList uxDropDownList_ChangeFinalApprovalStatus;
        protected ChangeStatusDropDownList uxDropDownList_ChangeFinalDeclineStatus;
        protected ChangeStatusDropDownList uxDropDownList_ChangeCanceledStatus;
        protected PurchaseStatusDropDownList uxDropDownList_PurchasingInitalStatus;
        protected PurchaseStatusDropDownList uxDropDownList_PurchasingFinalApprovalStatus;
        protected PurchaseStatusDropDownList uxDropDownList_PurchasingFinalDeclineStatus;
        protected PurchaseStatusDropDownList uxDropDownList_PurchasingCanceledStatus;
        protected ValidationSummary uxValidationSummary;
        protected RadTabStrip uxRadTabStrip;
        protected RadMultiPage uxRadMultiPage;
        protected RadPageView uxPageViewBasics;
        protected Label uxLabel_Name;
        protected TextBox uxTextBox_Name;
        protected RequiredFieldValidator uxRequiredFieldValidator_Name;
        protected Label uxLabel_Description;
        protected TextBox uxTextBox_Description;
        protected Label Label1;
        protected RadioButtonList uxRadioButtonList_AdHoc;
        protected Label uxLabel_ApprovalType;
        protected UpdatePanel UpdatePanel1;
        protected RadioButtonList uxRadioButtonList_ApprovalType;
        protected UpdatePanel uxUpdatePanel_ConcurrentCounts;
        protected Panel uxPanel_ConcurrentCounts;
        protected Literal Literal1;
        protected Label uxLabel_FinalApprovalCount;
        protected TextBox uxTextBox_FinalApprovalCount;
        protected FilteredTextBoxExtender uxFilteredTextBoxExtender_FinalApprovalCount;
        protected Label uxLabel_FinalDeclineCount;
        protected TextBox uxTextBox_FinalDeclineCount;
        protected FilteredTextBoxExtender uxFilteredTextBoxExtender_FinalDeclineCount;
        protected Literal Literal2;
        protected Literal uxLiteral_ChangeApprovalText;
        protected Literal uxLiteral_PurchasingApprovalText;
        protected Label uxLabel_InitalStatus;
        protected Label uxLabel_FinalApprovalStatus;
        protected Label uxLabel_FinalDeclineStatus;
        protected Label uxLabel_CanceledStatus;
        protected PlaceHolder uxPlaceHolder_ChangeApprovalOptions;
        protected Label Label2;
        protected Label Label3;
        protected Label Label4;
        protected Label Label5;
        protected PlaceHolder uxPlaceHolder_PurchasingApprovalOptions;
        protected Label uxLabel_PurchasingInitialStatus;
        protected Label uxLabel_PurchasingFinalApprovalStatus;
        protected Label uxLabel_PurchasingFinalDeclineStatus;
        protected Label uxLabel_PurchasingCancellationStatus;
        protected RadPageView uxPageViewNotifications;
        protected LinkButton uxLinkButton_ViewSingle;
        protected LinkButton uxLinkButton_ViewAll;
        protected LinkButton uxLinkButton_ViewSummary;
        protected Panel uxPanel_ViewSingle;
        protected Label uxLabel_EventSelection;
        protected DropDownList uxDropDownList_Events;
        protected Label uxLabel_InitiatedNotification;
        protected CheckBoxList uxCheckBoxList_Initiated;
        protected HtmlGenericControl uxDivRequestedNotifications;
        protected Label uxLabel_RequestNotification;
        protected CheckBoxList uxCheckBoxList_Requested;
        protected Panel uxPanelReminderOptions;
        protected Label uxLabelEnableReminders;
        protected ToggleButton uxToggleButtonEnableReminders;
        protected HtmlGenericControl uxDivReminderSettings;
        protected Label uxLabelMaxRemindersAllowed;
        protected TextBox uxTextBoxMaxRemindersAllowed;
        protected Label uxLabelReminderTimeIntervalBefore;
        protected TextBox uxTextBoxReminderTimeInterval;
        protected Label uxLabelReminderTimeIntervalAfter;
        protected Label uxLabel_RequestApprovedNotification;
        protected CheckBoxList uxCheckBoxList_Approved;
        protected Label uxLabel_RequestDeclinedNotification;
        protected CheckBoxList uxCheckBoxList_Declined;
        protected Label uxLabel_FinalApprovalNotification;
        protected CheckBoxList uxCheckBoxList_FinalApproval;
        protected Label uxLabel_FinalDeclineNotification;
        protected CheckBoxList uxCheckBoxList_FinalDecline;
        protected Label uxLabel_CommentsAddedNotification;
        protected CheckBoxList uxCheckBoxList_CommentsAdded;
        protected Label uxLabel_CanceledNotification;
        protected CheckBoxList uxCheckBoxList_Cancelled;
        protected Panel uxPanel_SelectionSummary;
        protected RadPageView uxPageViewApprovers;
        protected UpdatePanel uxUpdatePanel_Approvers;
        protected PlaceHolder uxPlaceHolder_ApproversGrid;
        protected Panel Panel1;
        protected LinkButton uxLinkButton_ShowAddApprovers;
        protected LinkButton uxLinkButton_RemoveApprovers;
        protected FenvoliaGridView uxGridView_Approvers;
        protected ObjectDataSource uxObjectDataSource_Approvers;
        protected PlaceHolder uxPlaceHolder_AddApprovers;
        protected UpdatePanel UpdatePanel2;
        protected Panel uxPanel_StandardButtons;
        protected Button uxButton_Save;
        protected PlaceHolder uxPlaceHolder_DeleteButton;
        protected Button uxButton_Delete;
        protected ConfirmButtonExtender uxConfirmButtonExtender_Delete;
        protected Button uxButton_Cancel;
        protected Panel uxPanel_AddApproverButtons;
        protected Button uxButton_AddApporvers;
        protected Button uxButton_CancelAddApprovers;
        /// <summary>
        /// PageIsValid reads both hidden fields with bool.TryParse. Any value that does not parse
        /// as true, including empty, counts as false and leaves the matching EUD check active.
        /// </summary>
        protected HiddenField uxHiddenField_IsDisabledEudOk;
        protected HiddenField uxHiddenField_IsEudAccesGrantOk;
        protected Button uxButton_TabAction;

        #endregion

        #region Private Properties

        /// <summary>
        /// Gives each instance of the page its own Session slot. A new GUID is generated on first
        /// access and saved in ViewState, so it travels with the form and stays the same on every
        /// postback of that instance. Two open copies of the page therefore get different keys and
        /// do not overwrite each other's cycle.
        /// </summary>
        private string SessionKey {
            get {
                // The is-string test also covers a missing entry, because the ViewState indexer
                // returns null for an unknown key.
                if (!(ViewState[SESSION_KEY] is string)) {
                    var guid = Guid.NewGuid();
                    ViewState.Add(ApprovalCyclePage.SESSION_KEY, guid.ToString());
                }

                return (string)ViewState[SESSION_KEY];
            }
        }

        /// <summary>
        /// Returns the ListDictionary stored in Session under SessionKey. When the slot is empty or
        /// holds another type, it creates and stores an empty one. The result is cached in
        /// _sessionItems, so the Session lookup happens once per request.
        /// </summary>
        private ListDictionary SessionItems {
            get {
                if (_sessionItems == null) {
                    if (Session[SessionKey] is ListDictionary)
                        _sessionItems = Session[SessionKey] as ListDictionary;
                    else
                        Session[SessionKey] = _sessionItems = new ListDictionary();
                }

                return _sessionItems;
            }
        }

        /// <summary>
        /// The current Approval Cycle.
        /// </summary>
        private ApprovalCycle CurrentApprovalCycle {
            // Where the cycle comes from depends on the kind of request. On the first GET it is
            // read from the service, or created new, and then placed in SessionItems. On a
            // postback it can only come from SessionItems. The setter replaces both the cached
            // field and the session entry.
            get {
                if (_currentApprovalCycle == null) {
                    if (!Page.IsPostBack) {
                        // Determine if this is a new approval cycle or if we are editing an exiting one.
                        if (Request.QueryString["ID"] != null) {
                            // Load the existing approval cycle.
                            var loadSpan = new ApprovalCycleLoadSpan(true);
                            // The load span asks for all approver properties plus the Type and
                            // Label of each of the twelve incident, change and purchase statuses,
                            // so these are present when HandleInitialLoad fills the form.
                            loadSpan.Approvers.LoadAllProperties();
                            loadSpan.InitialStatus.Type.Load = loadSpan.FinalApprovalStatus.Type.Load = loadSpan.FinalDeclineStatus.Type.Load = loadSpan.CanceledStatus.Type.Load = loadSpan.InitialChangeStatus.Type.Load = loadSpan.FinalApprovalChangeStatus.Type.Load = loadSpan.FinalDeclineChangeStatus.Type.Load = loadSpan.CanceledChangeStatus.Type.Load = loadSpan.InitialPurchaseStatus.Type.Load = loadSpan.FinalApprovalPurchaseStatus.Type.Load = loadSpan.FinalDeclinePurchaseStatus.Type.Load = loadSpan.CanceledPurchaseStatus.Type.Load = true;
                            loadSpan.InitialStatus.Label.Load = loadSpan.FinalApprovalStatus.Label.Load = loadSpan.FinalDeclineStatus.Label.Load = loadSpan.CanceledStatus.Label.Load = loadSpan.InitialChangeStatus.Label.Load = loadSpan.FinalApprovalChangeStatus.Label.Load = loadSpan.FinalDeclineChangeStatus.Label.Load = loadSpan.CanceledChangeStatus.Label.Load = loadSpan.InitialPurchaseStatus.Label.Load = loadSpan.FinalApprovalPurchaseStatus.Label.Load = loadSpan.FinalDeclinePurchaseStatus.Label.Load = loadSpan.CanceledPurchaseStatus.Label.Load = true;
                            // The ID value goes through int.Parse, so it must be a whole number.
                            // Any ID value that is present, even an empty one, takes this branch
                            // rather than the one that creates a new cycle.
                            _currentApprovalCycle = ApprovalCycleService.Get(int.Parse(Request.QueryString["ID"]), loadSpan);
                        }
                        else {
                            _currentApprovalCycle = new ApprovalCycle();
                        }

                        // Storing the cycle here is what lets later postbacks find it; without
                        // this line every postback would take the session-expired redirect below.
                        SessionItems["CurrentApprovalCycle"] = _currentApprovalCycle;
                    }
                    else {
                        // A missing entry, or one that is not a cycle, sends the user to the error
                        // page with the current path and query URL-encoded. The true argument ends
                        // the current request.
                        if (SessionItems["CurrentApprovalCycle"] is ApprovalCycle)
                            _currentApprovalCycle = SessionItems["CurrentApprovalCycle"] as ApprovalCycle;
                        else
                            Response.Redirect("~/ErrorPages/CustomError.aspx?Error=SessionExpired&URL=" + HttpUtility.UrlEncode(Request.Url.PathAndQuery), true);
                    }
                }

                return _currentApprovalCycle;
            }
            set {
                _currentApprovalCycle = value;
                SessionItems["CurrentApprovalCycle"] = _currentApprovalCycle;
            }
        }

        #endregion

        #region Page Events

        /// <summary>
        /// On the first request the dropdowns must be bound before HandleInitialLoad selects values
        /// in them and removes recipient checkboxes. On a postback the form is copied into the
        /// cycle here. Because Page_Load runs before control event handlers, Save, Delete and the
        /// grid handlers all work on the updated object.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e) {
            if (!Page.IsPostBack) {
                InitializeFormElements();
                HandleInitialLoad();
            }
            else {
                UpdateCurrentApprovalCycle();
            }
        }

        /// <summary>
        /// NotificationOrderType already holds the newly chosen value here, because Page_Load's
        /// UpdateCurrentApprovalCycle runs before this handler.
        /// </summary>
        protected void uxRadioButtonList_ApprovalType_SelectedIndexChanged(object sender, EventArgs e) {
            bool sortApprovers = false;

            // Concurrent mode enables the verdict-count inputs and hides grid column 1. A grid
            // sorted by Sequence is then resorted by display name. Sort rebinds the grid by
            // itself, so only the other case needs an explicit DataBind.
            if (CurrentApprovalCycle.NotificationOrderType == ApprovalCycleNotificationOrderType.Concurrent) {
                uxPanel_ConcurrentCounts.Enabled = true;
                uxGridView_Approvers.Columns[1].Visible = false;
                // sortApprovers stays false in serial mode, so switching to serial only rebinds
                // the grid and keeps its current sort.
                sortApprovers = uxGridView_Approvers.SortExpression == "Sequence";
            }
            else {
                uxPanel_ConcurrentCounts.Enabled = false;
                uxGridView_Approvers.Columns[1].Visible = true;
            }

            if (sortApprovers)
                uxGridView_Approvers.Sort("EntityDisplayName", SortDirection.Ascending);
            else
                uxGridView_Approvers.DataBind();
        }

        /// <summary>
        /// The cycle was already updated from the form in Page_Load, so only validation and saving
        /// remain. If PageIsValid fails, the user stays on the page with whatever alert or
        /// confirmation script it registered.
        /// </summary>
        protected void uxButton_Save_OnClick(object sender, EventArgs e) {
            if (PageIsValid()) {
                try {
                    ApprovalCycleService.Save(CurrentApprovalCycle);
                    // Returns to the configuration list and carries the menuid query value through
                    // unchanged; this line is reached only when Save did not throw.
                    Response.Redirect(string.Format("../ViewConfigDocuments.aspx?menuid={0}", Page.Request.QueryString["menuid"]));
                }
                catch (DuplicateEntryException ex) {
                    // Save reports a name clash through DuplicateEntryException. The Name
                    // parameter is JavaScript-string-encoded, so quotes or backslashes in it
                    // cannot break the alert call. The user stays on the page, with their edits
                    // still in session.
                    ScriptManager.RegisterClientScriptBlock(this, GetType(), "duplicateEntryJS", string.Format("alert('An approval cycle with the name \"{0}\" already exists.')", HttpUtility.JavaScriptStringEncode(Convert.ToString(ex.Parameters.Get("Name")))), true);
                }
            }
        }

        /// <summary>
        /// A new, unsaved cycle is skipped entirely; InitializeFormElements also hides the button
        /// for it. A cycle that is still referenced goes to ApprovalCycleDelete.aspx, with its
        /// identifier as both the previousCycle and the delete value. Otherwise it is deleted at
        /// once and the user returns to the list.
        /// </summary>
        protected void uxButton_Delete_Click(object sender, EventArgs e) {
            if (!CurrentApprovalCycle.IsNew) {
                if (ApprovalCycleService.IsReferenced(CurrentApprovalCycle))
                    Response.Redirect(string.Format("ApprovalCycleDelete.aspx?previousCycle={0}&delete={0}", CurrentApprovalCycle.Identifier.ToString()), true);
                else {
                    ApprovalCycleService.Delete(CurrentApprovalCycle);
                    Response.Redirect(String.Format("../ViewConfigDocuments.aspx?menuid={0}", Page.Request.QueryString["menuid"]));
                }
            }
        }

        /// <summary>
        /// Leaves without saving. Edits that Page_Load already copied into the session-held cycle
        /// are not stored by the service.
        /// </summary>
        protected void uxButton_Cancel_Click(object sender, EventArgs e) {
            Response.Redirect(String.Format("../ViewConfigDocuments.aspx?menuid={0}", Page.Request.QueryString["menuid"]));
        }

        /// <summary>
        /// If the add-approvers view is open, closes it, discards the unconfirmed picks, and
        /// restores the approvers grid and the standard buttons. If the view is already closed,
        /// nothing changes.
        /// </summary>
        protected void uxButton_TabAction_Click(object sender, EventArgs e) {
            if (uxPlaceHolder_AddApprovers.Visible) {
                uxPlaceHolder_AddApprovers.Visible = false;
                uxPanel_AddApproverButtons.Visible = false;
                uxSelectApprovers.ClearSelectedCustomersAndReps();
                uxPlaceHolder_ApproversGrid.Visible = true;
                uxPanel_StandardButtons.Visible = true;
                // adjustApproversSize is a client-side function the page's script must provide.
                // Every handler that changes the approvers area registers it under the same key,
                // so it is registered once per response.
                ScriptManager.RegisterStartupScript(this, GetType(), "resizeApprovers", "adjustApproversSize();", true);
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Binds every status dropdown before HandleInitialLoad tries to select values in them.
        /// Initial statuses come from Open types only. The three final-status choices share one
        /// collection: Active or Closed for incidents, Open or Closed for change and purchase
        /// statuses. The change and purchasing sections are bound only when those features are on,
        /// and are hidden otherwise.
        /// </summary>
        private void InitializeFormElements() {
            var statusLoadSpan = new IncidentStatusLoadSpan(false);
            statusLoadSpan.Label.Load = statusLoadSpan.PendingDeletion.Load = statusLoadSpan.Type.Load = true;

            IncidentStatusCollection initalStatusSource = IncidentStatusCollectionService.Get(statusLoadSpan, IncidentStatusTypes.Open, false, true);
            uxDropDownList_InitalStatus.DataSource = initalStatusSource;
            uxDropDownList_InitalStatus.DataBind();

            IncidentStatusCollection finalStatusSource = IncidentStatusCollectionService.Get(statusLoadSpan, IncidentStatusTypes.Active | IncidentStatusTypes.Closed, false, true);
            uxDropDownList_FinalApprovalStatus.DataSource = finalStatusSource;
            uxDropDownList_FinalApprovalStatus.DataBind();

            // The same collection instance is the data source for all three final-status
            // dropdowns; each DataBind builds its own items from it.
            uxDropDownList_FinalDeclineStatus.DataSource = finalStatusSource;
            uxDropDownList_FinalDeclineStatus.DataBind();

            uxDropDownList_CanceledStatus.DataSource = finalStatusSource;
            uxDropDownList_CanceledStatus.DataBind();

            // Set up the Change Status options.
            if (SysConfig.Global.UseChangeManagement) {
                var changeStatusLoadSpan = new ChangeStatusLoadSpan(false);
                changeStatusLoadSpan.Label.Load = changeStatusLoadSpan.PendingDeletion.Load = changeStatusLoadSpan.Type.Load = true;

                ChangeStatusCollection changeInitalStatusSource = ChangeStatusCollectionService.Get(changeStatusLoadSpan, ChangeStatusTypes.Open, false, true);
                uxDropDownList_ChangeInitalStatus.DataSource = changeInitalStatusSource;
                uxDropDownList_ChangeInitalStatus.DataBind();

                ChangeStatusCollection changeFinalStatusSource = ChangeStatusCollectionService.Get(changeStatusLoadSpan, ChangeStatusTypes.Open | ChangeStatusTypes.Closed, false, true);
                uxDropDownList_ChangeFinalApprovalStatus.DataSource = changeFinalStatusSource;
                uxDropDownList_ChangeFinalApprovalStatus.DataBind();

                uxDropDownList_ChangeFinalDeclineStatus.DataSource = changeFinalStatusSource;
                uxDropDownList_ChangeFinalDeclineStatus.DataBind();

                uxDropDownList_ChangeCanceledStatus.DataSource = changeFinalStatusSource;
                uxDropDownList_ChangeCanceledStatus.DataBind();
            }
            else {
                uxPlaceHolder_ChangeApprovalOptions.Visible = false;
                uxLiteral_ChangeApprovalText.Visible = false;
            }

            // Set up the Purchasing Status options.
            if (SysConfig.Global.UsePurchasing) {
                var purchaseStatusLoadSpan = new PurchaseStatusLoadSpan(false);
                purchaseStatusLoadSpan.Label.Load = purchaseStatusLoadSpan.PendingDeletion.Load = purchaseStatusLoadSpan.Type.Load = true;

                PurchaseStatusCollection changeInitalStatusSource = PurchaseStatusCollectionService.Get(purchaseStatusLoadSpan, PurchaseStatusTypes.Open, false, true);
                uxDropDownList_PurchasingInitalStatus.DataSource = changeInitalStatusSource;
                uxDropDownList_PurchasingInitalStatus.DataBind();

                PurchaseStatusCollection changeFinalStatusSource = PurchaseStatusCollectionService.Get(purchaseStatusLoadSpan, PurchaseStatusTypes.Open | PurchaseStatusTypes.Closed, false, true);
                uxDropDownList_PurchasingFinalApprovalStatus.DataSource = changeFinalStatusSource;
                uxDropDownList_PurchasingFinalApprovalStatus.DataBind();

                uxDropDownList_PurchasingFinalDeclineStatus.DataSource = changeFinalStatusSource;
                uxDropDownList_PurchasingFinalDeclineStatus.DataBind();

                uxDropDownList_PurchasingCanceledStatus.DataSource = changeFinalStatusSource;
                uxDropDownList_PurchasingCanceledStatus.DataBind();
            }
            else {
                uxPlaceHolder_PurchasingApprovalOptions.Visible = false;
                uxLiteral_PurchasingApprovalText.Visible = false;
            }

            // On the initial request this is the first read of CurrentApprovalCycle, so it is the
            // line that loads or creates the cycle and stores it in session.
            uxPlaceHolder_DeleteButton.Visible = !CurrentApprovalCycle.IsNew;
        }

        /// <summary>
        /// Puts the cycle's values into the form on the first request. A new cycle only gets an
        /// ascending Sequence sort. An existing cycle fills the text boxes, radio lists, verdict
        /// counts, status dropdowns, notification checkboxes, reminder settings and pre-selected
        /// approvers. Recipient checkboxes for disabled features are removed last, for new and
        /// existing cycles alike.
        /// </summary>
        private void HandleInitialLoad() {
            // Setup defaults specific to a new or existing cycle.
            if (CurrentApprovalCycle.IsNew) {
                uxGridView_Approvers.InitialSortExpression = "Sequence";
                uxGridView_Approvers.InitialSortDirection = SortDirection.Ascending;
            }
            else {
                // Load the cycle's particulars.
                uxTextBox_Name.Text = CurrentApprovalCycle.Name;
                uxTextBox_Description.Text = CurrentApprovalCycle.Description;
                uxRadioButtonList_AdHoc.ClearSelection();
                // The ad hoc list uses "1" for true and "0" for false, matching the comparison in
                // UpdateCurrentApprovalCycle. The approval type list uses the enum's integer value
                // as text.
                uxRadioButtonList_AdHoc.Items.FindByValue(CurrentApprovalCycle.IsAdHoc ? "1" : "0").Selected = true;
                uxRadioButtonList_ApprovalType.ClearSelection();
                uxRadioButtonList_ApprovalType.Items.FindByValue(((int)CurrentApprovalCycle.NotificationOrderType).ToString()).Selected = true;

                // Concurrent cycles start sorted by approver name, with grid column 1 hidden and
                // their verdict counts shown. Serial cycles start sorted by Sequence.
                if (CurrentApprovalCycle.NotificationOrderType == ApprovalCycleNotificationOrderType.Concurrent) {
                    uxPanel_ConcurrentCounts.Enabled = true;
                    uxGridView_Approvers.Columns[1].Visible = false;

                    uxGridView_Approvers.InitialSortExpression = "EntityDisplayName";
                    uxGridView_Approvers.InitialSortDirection = SortDirection.Ascending;

                    uxTextBox_FinalApprovalCount.Text = CurrentApprovalCycle.NumberOfVerdictsToApprove.ToString();
                    uxTextBox_FinalDeclineCount.Text = CurrentApprovalCycle.NumberOfVerdictsToDecline.ToString();
                }
                else {
                    uxGridView_Approvers.InitialSortExpression = "Sequence";
                    uxGridView_Approvers.InitialSortDirection = SortDirection.Ascending;
                }

                // Load the cycle's statuses.
                uxDropDownList_InitalStatus.SelectedIncidentStatus = CurrentApprovalCycle.InitialStatus;
                uxDropDownList_FinalApprovalStatus.SelectedIncidentStatus = CurrentApprovalCycle.FinalApprovalStatus;
                uxDropDownList_FinalDeclineStatus.SelectedIncidentStatus = CurrentApprovalCycle.FinalDeclineStatus;
                uxDropDownList_CanceledStatus.SelectedIncidentStatus = CurrentApprovalCycle.CanceledStatus;

                // The four change statuses are selected only when the cycle's initial change
                // status is not new; otherwise those dropdowns keep their default selection.
                // Purchase statuses follow the same rule below.
                if (!CurrentApprovalCycle.InitialChangeStatus.IsNew) {
                    uxDropDownList_ChangeInitalStatus.SelectedChangeStatus = CurrentApprovalCycle.InitialChangeStatus;
                    uxDropDownList_ChangeFinalApprovalStatus.SelectedChangeStatus = CurrentApprovalCycle.FinalApprovalChangeStatus;
                    uxDropDownList_ChangeFinalDeclineStatus.SelectedChangeStatus = CurrentApprovalCycle.FinalDeclineChangeStatus;
                    uxDropDownList_ChangeCanceledStatus.SelectedChangeStatus = CurrentApprovalCycle.CanceledChangeStatus;
                }

                if (!CurrentApprovalCycle.InitialPurchaseStatus.IsNew) {
                    uxDropDownList_PurchasingInitalStatus.SelectedPurchaseStatus = CurrentApprovalCycle.InitialPurchaseStatus;
                    uxDropDownList_PurchasingFinalApprovalStatus.SelectedPurchaseStatus = CurrentApprovalCycle.FinalApprovalPurchaseStatus;
                    uxDropDownList_PurchasingFinalDeclineStatus.SelectedPurchaseStatus = CurrentApprovalCycle.FinalDeclinePurchaseStatus;
                    uxDropDownList_PurchasingCanceledStatus.SelectedPurchaseStatus = CurrentApprovalCycle.CanceledPurchaseStatus;
                }

                // Load the notifications for the cycle's events.
                SetSelectedNotifRecipients(uxCheckBoxList_Initiated, CurrentApprovalCycle.WhoToNotifyOnInitiated);
                SetSelectedNotifRecipients(uxCheckBoxList_Requested, CurrentApprovalCycle.WhoToNotifyOnRequest);
                uxTextBoxMaxRemindersAllowed.Text = CurrentApprovalCycle.MaxNumberOfReminders.ToString();
                uxToggleButtonEnableReminders.On = CurrentApprovalCycle.RemindersEnabled;
                // SendRemindersThreshold is shown divided by 60 and rounded to two decimals, and
                // UpdateCurrentApprovalCycle multiplies by 60 on the way back. For example, 90
                // shows as 1.5 and returns as 90. 100 shows as 1.67 and returns as 100, since 1.67
                // × 60 = 100.2 rounds to 100. Zero or negative thresholds show as 0.
                uxTextBoxReminderTimeInterval.Text = CurrentApprovalCycle.SendRemindersThreshold > 0 ? Math.Round(CurrentApprovalCycle.SendRemindersThreshold / 60d, 2).ToString() : "0";
                SetSelectedNotifRecipients(uxCheckBoxList_Approved, CurrentApprovalCycle.WhoToNotifyOnRequestApproved);
                SetSelectedNotifRecipients(uxCheckBoxList_Declined, CurrentApprovalCycle.WhoToNotifyOnRequestDeclined);
                SetSelectedNotifRecipients(uxCheckBoxList_FinalApproval, CurrentApprovalCycle.WhoToNotifyOnFinalApproval);
                SetSelectedNotifRecipients(uxCheckBoxList_FinalDecline, CurrentApprovalCycle.WhoToNotifyOnFinalDecline);
                SetSelectedNotifRecipients(uxCheckBoxList_CommentsAdded, CurrentApprovalCycle.WhoToNotifyOnCommentAdded);
                SetSelectedNotifRecipients(uxCheckBoxList_Cancelled, CurrentApprovalCycle.WhoToNotifyOnCanceled);

                // Load the cycle's approvers.
                foreach (Approver approver in CurrentApprovalCycle.Approvers) {
                    // Approvers become pre-selected entries in the selector as new objects built
                    // from the identifier alone. Approvers of any entity type other than rep or
                    // customer are not pre-selected.
                    if (approver.Entity is SupportRepresentative)
                        uxSelectApprovers.PreSelectedReps.Add(new SupportRepresentative(approver.Entity.Identifier));
                    else if (approver.Entity is Customer)
                        uxSelectApprovers.PreSelectedCustomers.Add(new Customer(approver.Entity.Identifier));
                }
            }

            // Remove incident notification recipients if necessary.
            if (!SysConfig.Global.OthersToNotifyEnabled) {
                // Removal happens after the checkboxes were set. A saved recipient removed here is
                // no longer in any list, so it drops out of the flags on the next save.
                RemoveRecipient(IncidentNotificationRecipient.OthersToNotify);
                RemoveRecipient(IncidentNotificationRecipient.CustomerAndCcOthersToNotify);
                RemoveRecipient(IncidentNotificationRecipient.AssigneeAndCcOthersToNotify);
            }

            // Remove purchasing notification recipients if necessary.
            if (!SysConfig.Global.UsePurchasing) {
                RemoveRecipient(IncidentNotificationRecipient.RequestedBy);
                RemoveRecipient(IncidentNotificationRecipient.Recipient);
                RemoveRecipient(IncidentNotificationRecipient.BillTo);
                RemoveRecipient(IncidentNotificationRecipient.Vendor);
            }
        }

        /// <summary>
        /// Every recipient checkbox list uses the enum's integer value as text for its item Value,
        /// so removal finds the item by that string in each of the eight lists. Lists without that
        /// item are left alone.
        /// </summary>
        private void RemoveRecipient(IncidentNotificationRecipient recipient) {
            string value = ((int)recipient).ToString();

            // Approved
            RemoveValueFromList(value, uxCheckBoxList_Approved);

            // Cancelled
            RemoveValueFromList(value, uxCheckBoxList_Cancelled);

            // Comments Added
            RemoveValueFromList(value, uxCheckBoxList_CommentsAdded);

            // Declined
            RemoveValueFromList(value, uxCheckBoxList_Declined);

            // Final Approval
            RemoveValueFromList(value, uxCheckBoxList_FinalApproval);

            // Final Decline
            RemoveValueFromList(value, uxCheckBoxList_FinalDecline);

            // Initiated
            RemoveValueFromList(value, uxCheckBoxList_Initiated);

            // Requested
            RemoveValueFromList(value, uxCheckBoxList_Requested);
        }

        /// <summary>
        /// FindByValue returns null when no item has the value, so missing items are skipped
        /// without error.
        /// </summary>
        private void RemoveValueFromList(string value, CheckBoxList control) {
            ListItem item = null;

            item = control.Items.FindByValue(value);
            if (item != null)
                control.Items.Remove(item);
        }

        /// <summary>
        /// Copies the posted form into the session-held cycle on every postback. Verdict counts are
        /// read only in concurrent mode, and serial mode zeroes them. When change management or
        /// purchasing is off, all four statuses of that kind are set to the first Open status the
        /// service returns.
        /// </summary>
        private void UpdateCurrentApprovalCycle() {
            CurrentApprovalCycle.Name = uxTextBox_Name.Text.Trim();
            CurrentApprovalCycle.Description = uxTextBox_Description.Text.Trim();
            CurrentApprovalCycle.NotificationOrderType = (ApprovalCycleNotificationOrderType)int.Parse(uxRadioButtonList_ApprovalType.SelectedValue);
            CurrentApprovalCycle.IsAdHoc = uxRadioButtonList_AdHoc.SelectedValue == "1";

            if (CurrentApprovalCycle.NotificationOrderType == ApprovalCycleNotificationOrderType.Concurrent) {
                int verdictCount = 0;

                // A failed TryParse leaves the previous count in place, so clearing a box does not
                // reset it; PageIsValid then checks the kept value.
                if (int.TryParse(uxTextBox_FinalApprovalCount.Text, out verdictCount))
                    CurrentApprovalCycle.NumberOfVerdictsToApprove = verdictCount;

                if (int.TryParse(uxTextBox_FinalDeclineCount.Text, out verdictCount))
                    CurrentApprovalCycle.NumberOfVerdictsToDecline = verdictCount;
            }
            else {
                // Serial cycles store zero counts; PageIsValid checks the counts only for
                // concurrent cycles.
                CurrentApprovalCycle.NumberOfVerdictsToApprove = 0;
                CurrentApprovalCycle.NumberOfVerdictsToDecline = 0;
            }

            // Recreate the status objects to strip out all of the labels.
            CurrentApprovalCycle.InitialStatus = new IncidentStatus(uxDropDownList_InitalStatus.SelectedIncidentStatus.Identifier);
            CurrentApprovalCycle.FinalApprovalStatus = new IncidentStatus(uxDropDownList_FinalApprovalStatus.SelectedIncidentStatus.Identifier);
            CurrentApprovalCycle.FinalDeclineStatus = new IncidentStatus(uxDropDownList_FinalDeclineStatus.SelectedIncidentStatus.Identifier);
            CurrentApprovalCycle.CanceledStatus = new IncidentStatus(uxDropDownList_CanceledStatus.SelectedIncidentStatus.Identifier);

            if (SysConfig.Global.UseChangeManagement) {
                CurrentApprovalCycle.InitialChangeStatus = new ChangeStatus(uxDropDownList_ChangeInitalStatus.SelectedChangeStatus.Identifier);
                CurrentApprovalCycle.FinalApprovalChangeStatus = new ChangeStatus(uxDropDownList_ChangeFinalApprovalStatus.SelectedChangeStatus.Identifier);
                CurrentApprovalCycle.FinalDeclineChangeStatus = new ChangeStatus(uxDropDownList_ChangeFinalDeclineStatus.SelectedChangeStatus.Identifier);
                CurrentApprovalCycle.CanceledChangeStatus = new ChangeStatus(uxDropDownList_ChangeCanceledStatus.SelectedChangeStatus.Identifier);
            }
            else {
                // Only the identifier of the first returned Open status is used. Each of the four
                // properties gets its own new ChangeStatus object built from it.
                ChangeStatusCollection changeStatusCollection = ChangeStatusCollectionService.Get(new ChangeStatusLoadSpan(false), ChangeStatusTypes.Open, false, true);
                ChangeStatus activeChangeStatus = changeStatusCollection[0];

                CurrentApprovalCycle.InitialChangeStatus = new ChangeStatus(activeChangeStatus.Identifier);
                CurrentApprovalCycle.FinalApprovalChangeStatus = new ChangeStatus(activeChangeStatus.Identifier);
                CurrentApprovalCycle.FinalDeclineChangeStatus = new ChangeStatus(activeChangeStatus.Identifier);
                CurrentApprovalCycle.CanceledChangeStatus = new ChangeStatus(activeChangeStatus.Identifier);
            }

            if (SysConfig.Global.UsePurchasing) {
                CurrentApprovalCycle.InitialPurchaseStatus = new PurchaseStatus(uxDropDownList_PurchasingInitalStatus.SelectedPurchaseStatus.Identifier);
                CurrentApprovalCycle.FinalApprovalPurchaseStatus = new PurchaseStatus(uxDropDownList_PurchasingFinalApprovalStatus.SelectedPurchaseStatus.Identifier);
                CurrentApprovalCycle.FinalDeclinePurchaseStatus = new PurchaseStatus(uxDropDownList_PurchasingFinalDeclineStatus.SelectedPurchaseStatus.Identifier);
                CurrentApprovalCycle.CanceledPurchaseStatus = new PurchaseStatus(uxDropDownList_PurchasingCanceledStatus.SelectedPurchaseStatus.Identifier);
            }
            else {
                // Same fallback as for change statuses: the first Open purchase status fills all
                // four purchase properties.
                PurchaseStatusCollection purchaseStatusCollection = PurchaseStatusCollectionService.Get(new PurchaseStatusLoadSpan(false), PurchaseStatusTypes.Open, false, true);
                PurchaseStatus activePurchaseStatus = purchaseStatusCollection[0];

                CurrentApprovalCycle.InitialPurchaseStatus = new PurchaseStatus(activePurchaseStatus.Identifier);
                CurrentApprovalCycle.FinalApprovalPurchaseStatus = new PurchaseStatus(activePurchaseStatus.Identifier);
                CurrentApprovalCycle.FinalDeclinePurchaseStatus = new PurchaseStatus(activePurchaseStatus.Identifier);
                CurrentApprovalCycle.CanceledPurchaseStatus = new PurchaseStatus(activePurchaseStatus.Identifier);
            }

            // Update the notification recipients.
            CurrentApprovalCycle.WhoToNotifyOnInitiated = GetSelectedNotifRecipients(uxCheckBoxList_Initiated);
            CurrentApprovalCycle.WhoToNotifyOnRequest = GetSelectedNotifRecipients(uxCheckBoxList_Requested);
            // Empty text means 0. Otherwise the text is parsed, as an integer for the reminder
            // count and as a number for the interval. The interval is then multiplied by 60 and
            // rounded to a whole number, so 2.5 becomes 150.
            CurrentApprovalCycle.MaxNumberOfReminders = string.IsNullOrEmpty(uxTextBoxMaxRemindersAllowed.Text) ? 0 : int.Parse(uxTextBoxMaxRemindersAllowed.Text);
            CurrentApprovalCycle.SendRemindersThreshold = string.IsNullOrEmpty(uxTextBoxReminderTimeInterval.Text) ? 0 : (int)Math.Round(double.Parse(uxTextBoxReminderTimeInterval.Text) * 60, 0);
            CurrentApprovalCycle.RemindersEnabled = uxToggleButtonEnableReminders.On;
            CurrentApprovalCycle.WhoToNotifyOnRequestApproved = GetSelectedNotifRecipients(uxCheckBoxList_Approved);
            CurrentApprovalCycle.WhoToNotifyOnRequestDeclined = GetSelectedNotifRecipients(uxCheckBoxList_Declined);
            CurrentApprovalCycle.WhoToNotifyOnFinalApproval = GetSelectedNotifRecipients(uxCheckBoxList_FinalApproval);
            CurrentApprovalCycle.WhoToNotifyOnFinalDecline = GetSelectedNotifRecipients(uxCheckBoxList_FinalDecline);
            CurrentApprovalCycle.WhoToNotifyOnCommentAdded = GetSelectedNotifRecipients(uxCheckBoxList_CommentsAdded);
            CurrentApprovalCycle.WhoToNotifyOnCanceled = GetSelectedNotifRecipients(uxCheckBoxList_Cancelled);
        }

        /// <summary>
        /// Checks each item whose integer Value shares at least one bit with the flags value, and
        /// clears the rest. With flags 5 and items valued 1, 2 and 4, items 1 and 4 end up checked
        /// and item 2 unchecked.
        /// </summary>
        private void SetSelectedNotifRecipients(CheckBoxList recipientList, IncidentNotificationRecipient recipients) {
            foreach (ListItem item in recipientList.Items) {
                if (((int)recipients & int.Parse(item.Value)) > 0)
                    item.Selected = true;
                else
                    item.Selected = false;
            }
        }

        /// <summary>
        /// Builds the flags value by OR-ing the integer Values of all checked items: checking items
        /// 1 and 4 gives 5, and none checked gives 0. Items removed by RemoveRecipient cannot
        /// contribute.
        /// </summary>
        private IncidentNotificationRecipient GetSelectedNotifRecipients(ListControl recipientList) {
            int recipient = 0;

            foreach (ListItem item in recipientList.Items) {
                if (item.Selected)
                    recipient = recipient | int.Parse(item.Value);
            }

            return (IncidentNotificationRecipient)recipient;
        }

        /// <summary>
        /// Checks run in a fixed order. The first failure registers one client script and returns
        /// false, so at most one of these scripts is sent per save attempt. Concurrent cycles need
        /// at least two approvers, and verdict counts that are non-zero and not above the approver
        /// count. Serial cycles need at least one approver. The EUD checks follow, and the page
        /// validators decide only when everything else passes.
        /// </summary>
        private bool PageIsValid() {
            int approverCount = CurrentApprovalCycle.Approvers.Count;
            int approvalCount, declineCount;

            // Example: with three approvers, counts of 2 and 3 pass; 0 and 2 fail the non-zero
            // rule; 2 and 4 fail the Final Decline rule.
            if (CurrentApprovalCycle.NotificationOrderType == ApprovalCycleNotificationOrderType.Concurrent) {
                approvalCount = CurrentApprovalCycle.NumberOfVerdictsToApprove;
                declineCount = CurrentApprovalCycle.NumberOfVerdictsToDecline;

                // There should at least be two approvers...
                if (approverCount <= 1) {
                    ScriptManager.RegisterStartupScript(this, GetType(), "ConcurrentApproverCountValidation", "alert('At least two approvers must be selected for a concurrent approval cycle.');", true);
                    return false;
                }
                // The verdict counts should not be zero...
                else if (approvalCount == 0 || declineCount == 0) {
                    ScriptManager.RegisterStartupScript(this, GetType(), "VerdictCountValidation", "alert('The number of verdicts required for Final Approval\\r\\nand Final Decline must be greater than zero.');", true);
                    return false;
                }
                // The approval count should not be greater than the number of approvers...
                else if (approvalCount > approverCount) {
                    ScriptManager.RegisterStartupScript(this, GetType(), "FinalApprovalCountValidation", "alert('The number of verdicts required for Final Approval cannot\\r\\nbe greater than the number of approvers.');", true);
                    return false;
                }
                // The decline count should not be greater than the number of approvers...
                else if (declineCount > approverCount) {
                    ScriptManager.RegisterStartupScript(this, GetType(), "FinalDeclineCountValidation", "alert('The number of verdicts required for Final Decline cannot\\r\\nbe greater than the number of approvers.');", true);
                    return false;
                }
            }
            else {
                // There should be at least one approver...
                if (approverCount <= 0) {
                    ScriptManager.RegisterStartupScript(this, GetType(), "SerialApproverCountValidation", "alert('At least one approver must be selected.');", true);
                    return false;
                }
            }

            // When EUD is off, any customer approver stops the save and calls the client function
            // IsDisabledEudOk, unless the hidden field already reads true.
            bool isDisabledEudOk;
            bool.TryParse(uxHiddenField_IsDisabledEudOk.Value, out isDisabledEudOk);
            if (!SysConfig.Global.EUDEnabled && !isDisabledEudOk) {
                foreach (Approver approver in CurrentApprovalCycle.Approvers) {
                    if (approver.Entity is Customer) {
                        ScriptManager.RegisterStartupScript(this, GetType(), "DisabledEudValidation", "IsDisabledEudOk();", true);
                        return false;
                    }
                }
            }

            // This check runs only when the approvers list's load span is Dirty, as
            // UpdateApproverSequence marks it; otherwise it is skipped. Customers whose
            // ApprovedToAccessEUD is false are gathered by display name, unless the hidden field
            // already reads true.
            if (CurrentApprovalCycle.Approvers.LoadSpan.State == LoadSpanState.Dirty) {
                bool isEudAccessGrantOk;
                bool.TryParse(uxHiddenField_IsEudAccesGrantOk.Value, out isEudAccessGrantOk);
                if (!isEudAccessGrantOk) {
                    Customer curCustomer = null;
                    StringBuilder sb = new StringBuilder();
                    foreach (Approver approver in CurrentApprovalCycle.Approvers) {
                        if (approver.Entity is Customer) {
                            curCustomer = approver.Entity as Customer;
                            curCustomer.LoadSpan.DisplayName.Load = true;
                            curCustomer.LoadSpan.ApprovedToAccessEUD.Load = true;
                            if (!curCustomer.ApprovedToAccessEUD)
                                sb.AppendFormat("{0}\\r\\n", HttpUtility.JavaScriptStringEncode(curCustomer.DisplayName));
                        }
                    }
                    if (sb.Length > 0) {
                        // Each name is JavaScript-string-encoded and followed by a literal \r\n
                        // escape, and the whole list becomes one string argument. For example,
                        // names A and B give ConfirmEudAccessGrant('A\r\nB\r\n');.
                        sb.Insert(0, "ConfirmEudAccessGrant('");
                        sb.Append("');");
                        ScriptManager.RegisterStartupScript(this, GetType(), "GrantEudAccessWarning", sb.ToString(), true);
                        return false;
                    }
                }
            }

            // Page.IsValid reflects the form's validators, such as the required name field; it is
            // reached only after every custom rule above has passed.
            return Page.IsValid;
        }

        #endregion

        #region Approvers GridView Events

        /// <summary>
        /// Each selected approver is first moved to the last sequence position, which shifts
        /// everyone after it down by one, and is then removed, so the remaining sequences stay
        /// contiguous. Example: with sequences 1 to 4, removing 2 moves it to 4 and turns 3 and 4
        /// into 2 and 3, then drops it. The approver also leaves the selector's pre-selected lists.
        /// </summary>
        protected void uxLinkButton_RemoveApprovers_Click(object sender, EventArgs e) {
            var approversToRemove = new List<string>();

            // Row selector values are entity GUID strings. A value with no matching approver is
            // ignored and stays selected.
            foreach (string guidString in uxGridView_Approvers.RowSelector.SelectedValues) {
                var selectedEntityGuid = new Guid(guidString);
                var curApprover = CurrentApprovalCycle.Approvers.Find(approver => approver.EntityGuid == selectedEntityGuid);
                if (curApprover != null) {
                    UpdateApproverSequence(curApprover.Sequence, CurrentApprovalCycle.Approvers.Count, CurrentApprovalCycle.Approvers);
                    CurrentApprovalCycle.Approvers.Remove(curApprover);
                    approversToRemove.Add(guidString);
                    if ((curApprover.Entity is SupportRepresentative) && uxSelectApprovers.PreSelectedReps.Contains(curApprover.Entity as SupportRepresentative))
                        uxSelectApprovers.PreSelectedReps.Remove(curApprover.Entity as SupportRepresentative);
                    else if ((curApprover.Entity is Customer) && uxSelectApprovers.PreSelectedCustomers.Contains(curApprover.Entity as Customer))
                        uxSelectApprovers.PreSelectedCustomers.Remove(curApprover.Entity as Customer);
                }
            }

            // Selections are cleared after the loop, so the collection enumerated above is not
            // changed while it is being walked.
            foreach (string guidString in approversToRemove)
                uxGridView_Approvers.RowSelector.SelectedValues.Remove(guidString);

            uxGridView_Approvers.DataBind();
            ScriptManager.RegisterStartupScript(this, GetType(), "resizeApprovers", "adjustApproversSize();", true);
        }

        /// <summary>
        /// Switches the approvers area to the selector. It hides the grid and the standard buttons,
        /// resets the selector's search string, and shows the add and cancel buttons.
        /// </summary>
        protected void uxLinkButton_ShowAddApprovers_Click(object sender, EventArgs e) {
            uxPlaceHolder_ApproversGrid.Visible = false;
            uxPlaceHolder_AddApprovers.Visible = true;
            uxSelectApprovers.ResetSearchString();
            uxPanel_AddApproverButtons.Visible = true;
            uxPanel_StandardButtons.Visible = false;
        }

        /// <summary>
        /// Adds the selector's chosen reps, then its customers, and skips any the list already
        /// reports through Contains. Each new approver gets Sequence Count + 1, which puts it at
        /// the end: with three approvers, the next one added gets 4 and the one after that gets 5.
        /// The selector is then cleared and the grid view restored.
        /// </summary>
        protected void uxButton_AddApporvers_Click(object sender, EventArgs e) {
            Approver approver;

            // Add the selected support reps to the approvers collection...
            foreach (SupportRepresentative rep in uxSelectApprovers.SelectedReps) {
                approver = new Approver(rep);

                if (!CurrentApprovalCycle.Approvers.Contains(approver)) {
                    // Flags the entity's display name and GUID for loading before the approver is
                    // shown in the grid.
                    rep.LoadSpan.DisplayName.Load = true;
                    rep.LoadSpan.Guid.Load = true;

                    approver.Sequence = CurrentApprovalCycle.Approvers.Count + 1;
                    CurrentApprovalCycle.Approvers.Add(approver);
                    uxSelectApprovers.PreSelectedReps.Add(new SupportRepresentative(approver.Entity.Identifier));
                }
            }

            // Add the selected customers to the approvers collection...
            foreach (Customer customer in uxSelectApprovers.SelectedCustomers) {
                approver = new Approver(customer);

                if (!CurrentApprovalCycle.Approvers.Contains(approver)) {
                    customer.LoadSpan.DisplayName.Load = true;
                    customer.LoadSpan.Guid.Load = true;

                    approver.Sequence = CurrentApprovalCycle.Approvers.Count + 1;
                    CurrentApprovalCycle.Approvers.Add(approver);
                    uxSelectApprovers.PreSelectedCustomers.Add(new Customer(approver.Entity.Identifier));
                }
            }

            uxSelectApprovers.ClearSelectedCustomersAndReps();
            uxPlaceHolder_AddApprovers.Visible = false;
            uxPlaceHolder_ApproversGrid.Visible = true;
            uxPanel_AddApproverButtons.Visible = false;
            uxPanel_StandardButtons.Visible = true;
            uxGridView_Approvers.DataBind();
            ScriptManager.RegisterStartupScript(this, GetType(), "resizeApprovers", "adjustApproversSize();", true);
        }

        /// <summary>
        /// Drops the selector's picks without changing the approvers list and returns to the grid.
        /// The result is the same as the tab action when the add view is open.
        /// </summary>
        protected void uxButton_CancelAddApporvers_Click(object sender, EventArgs e) {
            uxSelectApprovers.ClearSelectedCustomersAndReps();
            uxPlaceHolder_AddApprovers.Visible = false;
            uxPlaceHolder_ApproversGrid.Visible = true;
            uxPanel_AddApproverButtons.Visible = false;
            uxPanel_StandardButtons.Visible = true;
            ScriptManager.RegisterStartupScript(this, GetType(), "resizeApprovers", "adjustApproversSize();", true);
        }

        /// <summary>
        /// Fires from the order dropdown inside a grid row. UpdateRow is called with
        /// causesValidation false, so the page validators cannot block a reorder, and it raises
        /// RowUpdating for that row.
        /// </summary>
        protected void uxDropDownList_Order_SelectedIndexChanged(object sender, EventArgs e) {
            GridViewRow gridViewRow = (sender as DropDownList).NamingContainer as GridViewRow;
            (uxGridView_Approvers as GridView).UpdateRow(gridViewRow.RowIndex, false);
        }

        /// <summary>
        /// Only data rows that are not in edit mode are changed. Serial cycles show the name as a
        /// select-command link, concurrent ones as plain text. The FindControl lookups expect both
        /// template controls in every such row.
        /// </summary>
        protected void uxGridView_Approvers_RowCreated(object sender, GridViewRowEventArgs e) {
            if (e.Row.RowType == DataControlRowType.DataRow && (e.Row.RowState & DataControlRowState.Edit) == 0) {
                var label = e.Row.FindControl("uxLabel_NameItemTemplate") as Label;
                var linkButton = e.Row.FindControl("uxLinkButton_NameItemTemplate_SelectCommand") as LinkButton;

                if (CurrentApprovalCycle.NotificationOrderType == ApprovalCycleNotificationOrderType.Serial) {
                    linkButton.Visible = true;
                    label.Visible = false;
                }
                else {
                    label.Visible = true;
                    linkButton.Visible = false;
                }
            }
        }

        /// <summary>
        /// Passes the in-memory approvers list to the data source's Select method as its approvers
        /// parameter, so the grid shows the session-held list with unsaved changes.
        /// </summary>
        protected void uxObjectDataSource_Approvers_Selecting(object sender, ObjectDataSourceSelectingEventArgs e) {
            e.InputParameters.Add("approvers", CurrentApprovalCycle.Approvers);
        }

        /// <summary>
        /// The old and new Sequence values come from the row's bound fields. After renumbering, a
        /// grid sorted by Sequence is resorted in its current direction so rows appear in their new
        /// order; other sorts are left unchanged.
        /// </summary>
        protected void uxGridView_Approvers_RowUpdating(object sender, GridViewUpdateEventArgs e) {
            int oldSequence = int.Parse(e.OldValues["Sequence"].ToString());
            int newSequence = int.Parse(e.NewValues["Sequence"].ToString());

            UpdateApproverSequence(oldSequence, newSequence, CurrentApprovalCycle.Approvers);

            var gridView = sender as GridView;
            if (gridView.SortExpression.Contains("Sequence"))
                gridView.Sort(gridView.SortExpression, gridView.SortDirection);
        }

        /// <summary>
        /// Select method for the approvers data source. It sorts the given list in place by the
        /// grid's sort expression, if there is one, and returns that same list. A null or empty
        /// expression returns the list in its current order.
        /// </summary>
        public static EntityList<Approver, ApproverLoadSpan> Select(EntityList<Approver, ApproverLoadSpan> approvers, string sortExpression) {
            if (sortExpression != null && sortExpression != string.Empty)
                approvers.Sort(sortExpression);

            return approvers;
        }

        public static void Update(int sequence) {
        }

        /// <summary>
        /// Moves the approver at oldSequence to newSequence and shifts those in between by one to
        /// close the gap, so numbers stay unique and contiguous if they were before. Moving 2 to 4
        /// turns 3 into 2 and 4 into 3; moving 4 to 2 turns 2 into 3 and 3 into 4. Equal values
        /// change nothing and leave the load span state alone; otherwise the state becomes Dirty,
        /// which enables the EUD access check in PageIsValid.
        /// </summary>
        public static void UpdateApproverSequence(int oldSequence, int newSequence, EntityList<Approver, ApproverLoadSpan> approvers) {
            if (newSequence != oldSequence) {
                approvers.LoadSpan.SetState(LoadSpanState.Dirty);

                foreach (Approver approver in approvers) {
                    if (approver.Sequence == oldSequence)
                        approver.Sequence = newSequence;
                    else if (newSequence > oldSequence) {
                        // Larger target: sequences above oldSequence and up to newSequence drop by
                        // one.
                        if (approver.Sequence <= newSequence && approver.Sequence > oldSequence)
                            approver.Sequence = approver.Sequence - 1;
                    }
                    else {
                        // Smaller target: sequences from newSequence up to just below oldSequence
                        // rise by one.
                        if (approver.Sequence >= newSequence && approver.Sequence < oldSequence)
                            approver.Sequence = approver.Sequence + 1;
                    }
                }
            }
        }

        #endregion
    }
}
