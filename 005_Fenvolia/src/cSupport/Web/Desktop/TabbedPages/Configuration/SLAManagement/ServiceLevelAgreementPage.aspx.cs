/*
 * Declares the server-side class for a page that edits a service level agreement; it derives from
 * LicensedPageBase and exposes its markup controls as protected fields. The controls are grouped
 * into tabs, with a RadTabStrip switching the page views of a RadMultiPage. The tabs hold basic
 * settings with per-day working hours and blocked dates, change and incident notification choices
 * shown three ways, and four auto-reassignment and four priority-increment levels each for changes
 * and incidents. Further tabs hold incident closure and acknowledgment limits and chains of change
 * and incident approval cycles. Next to the controls it keeps display constants, a per-request
 * agreement reference and one XmlDocument shared by every instance.
 */
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Web.UI;
using System.Xml;
using System.Web.Script.Services;
using System.Net.Mail;
using Telerik.Web.UI;

namespace Fenvolia.cSupport.Web.Desktop.TabbedPages.Configuration.SLAManagement
{
    public partial class ServiceLevelAgreementPage : LicensedPageBase
    {
        #region Constants
        /// <summary>
        /// Text and value of a "None" choice; the value is the string "0", so any test against it
        /// is a string comparison, not a numeric one.
        /// </summary>
        const string NoneText           = "None";
        const string NoneValue          = "0";
        /// <summary>
        /// Display strings for the three sources an approval cycle can be associated with:
        /// customer, company and category. Being const, their text is fixed at compile time, so
        /// changing the wording means rebuilding.
        /// </summary>
        const string AssociatedCustomerText = "Cycle associated with customer";
        const string AssociatedCompanyText  = "Cycle associated with company";
        const string AssociatedCategoryText = "Cycle associated with category";
        #endregion

        #region Class Variables
        /// <summary>
        /// Per-request reference to the agreement being edited. ASP.NET builds a fresh page object
        /// for each request, so this starts as null on every request and postback; nothing assigned
        /// here survives to the next round trip.
        /// </summary>
        private ServiceLevelAgreement _currentSLA = null;
        /// <summary>
        /// Static, so one XmlDocument is shared by every instance of this page, and so by all
        /// requests and users in the application domain, until the domain unloads. The null
        /// initializer runs once for the type, not once per request.
        /// </summary>
        private static XmlDocument _document = null;
        #endregion

        #region Controls
        /// <summary>
        /// Top-level tab strip and the multi-page it drives; with Telerik controls the selected tab
        /// picks which RadPageView below is shown. Every control field here must keep the same name
        /// as its ID in the markup, or ASP.NET will not bind it and the field stays null.
        /// </summary>
        protected RadTabStrip uxRadTabStrip_Main;
        protected RadMultiPage uxRadMultiPage;
        /// <summary>
        /// Basics tab: agreement name and two separate default flags, one of them for changes.
        /// </summary>
        protected RadPageView uxPageViewBasics;
        protected Label lblName;
        protected TextBox txtName;
        protected CheckBox cbIsDefault;
        protected CheckBox cbIsChangeDefault;
        protected Label Label1;
        /// <summary>
        /// Independent approval-requirement switches for incidents and for changes.
        /// </summary>
        protected CheckBox uxCheckBox_IncidentRequireApprovals;
        protected CheckBox uxCheckBox_ChangeRequireApprovals;
        protected Label lblEscalationType;
        /// <summary>
        /// Escalation type dropdown and the routing type used when work is automatically
        /// reassigned.
        /// </summary>
        protected DropDownList ddlType;
        protected Label lblAutoReassignRoutingType;
        protected RadioButtonList rbAutoReassignRoutingType;
        protected Label lblDaysEnabled;
        /// <summary>
        /// Each weekday from Sunday to Saturday uses the same trio: a plain HTML checkbox read
        /// through its Checked property, then a start and an end time picker. Being an
        /// HtmlInputCheckBox rather than a web CheckBox, it has no AutoPostBack, so its state
        /// arrives only with the next form post.
        /// </summary>
        protected HtmlInputCheckBox chkSunEnabled;
        protected RadTimePicker uxdp_SundayStartTime;
        protected RadTimePicker uxdp_SundayEndTime;
        /// <summary>
        /// A single RadTimeView that time pickers can point to so one time grid is rendered and
        /// reused, rather than one per picker.
        /// </summary>
        protected RadTimeView uxrc_SharedTimeView;
        /// <summary>
        /// Same enabled-flag, start and end trio as Sunday.
        /// </summary>
        protected HtmlInputCheckBox chkMonEnabled;
        protected RadTimePicker uxdp_MondayStartTime;
        protected RadTimePicker uxdp_MondayEndTime;
        protected HtmlInputCheckBox chkTueEnabled;
        protected RadTimePicker uxdp_TuesdayStartTime;
        protected RadTimePicker uxdp_TuesdayEndTime;
        protected HtmlInputCheckBox chkWedEnabled;
        protected RadTimePicker uxdp_WednesdayStartTime;
        protected RadTimePicker uxdp_WednesdayEndTime;
        protected HtmlInputCheckBox chkThuEnabled;
        protected RadTimePicker uxdp_ThursdayStartTime;
        protected RadTimePicker uxdp_ThursdayEndTime;
        protected HtmlInputCheckBox chkFriEnabled;
        protected RadTimePicker uxdp_FridayStartTime;
        protected RadTimePicker uxdp_FridayEndTime;
        protected HtmlInputCheckBox chkSatEnabled;
        protected RadTimePicker uxdp_SaturdayStartTime;
        protected RadTimePicker uxdp_SaturdayEndTime;
        /// <summary>
        /// Blocked dates are listed in a ListBox and picked on a RadCalendar placed inside an
        /// UpdatePanel, so calendar clicks can refresh that region with a partial postback and
        /// leave the rest of the page as it is.
        /// </summary>
        protected Label lblBlockedDates;
        protected ListBox lstBlockDates;
        protected UpdatePanel uxPanel_Calendar;
        protected RadCalendar BlockedDatesCalendar;
        /// <summary>
        /// Change notifications tab; its UpdatePanel lets the view switches below refresh without a
        /// full page reload.
        /// </summary>
        protected RadPageView uxPageViewChangeNotifications;
        protected UpdatePanel UpdatePanel_Notifications;
        /// <summary>
        /// Three link buttons paired with three panels that present the same change-event
        /// notification settings: one event at a time, all events together, and a read-only
        /// summary.
        /// </summary>
        protected LinkButton uxLinkButton_ViewSingle;
        protected LinkButton uxLinkButton_ViewAll;
        protected LinkButton uxLinkButton_ViewSummary;
        /// <summary>
        /// Single-event view: a dropdown of events and one CheckBoxList of recipients per event.
        /// </summary>
        protected Panel uxPanel_ViewSingle;
        protected Label uxLabel_Events;
        protected DropDownList uxDropDownList_Events;
        protected CheckBoxList uxCheckBoxList_Creation;
        protected CheckBoxList uxCheckBoxList_CustomerCreation;
        protected CheckBoxList uxCheckBoxList_AddWorkHistory;
        protected CheckBoxList uxCheckBoxList_Reassignment;
        protected CheckBoxList uxCheckBoxList_Resolve;
        /// <summary>
        /// Each dated event has a warning group wrapped in a PlaceHolder, so the interval label,
        /// interval box and warning list can be shown or hidden as one unit.
        /// </summary>
        protected PlaceHolder uxPlaceHolder_ScheduledImpDateWarning;
        protected Label uxLabel_ScheduledImpDateWarningInterval;
        /// <summary>
        /// Plain TextBox, so the interval arrives as free text with no numeric limit at the control
        /// level, unlike the RadNumericTextBox fields further down.
        /// </summary>
        protected TextBox uxTextBox_ScheduledImpDateWarningInterval;
        protected CheckBoxList uxCheckBoxList_ScheduledImpDateWarning;
        protected CheckBoxList uxCheckBoxList_ScheduledImpDate;
        protected PlaceHolder uxPlaceHolder_ReviewDateWarning;
        protected Label uxLabel_ReviewDateWarningInterval;
        protected TextBox uxTextBox_ReviewDateWarningInterval;
        protected CheckBoxList uxCheckBoxList_ReviewDateWarning;
        protected CheckBoxList uxCheckBoxList_ReviewDate;
        protected PlaceHolder uxPlaceHolder_DueDateWarning;
        protected Label uxLabel_DueDateWarningInterval;
        protected TextBox uxTextBox_DueDateWarningInterval;
        protected CheckBoxList uxCheckBoxList_DueDateWarning;
        protected CheckBoxList uxCheckBoxList_DueDate;
        /// <summary>
        /// Remaining single-view event lists; as elsewhere in this view, each has a counterpart
        /// with the suffix 1 in the all-events panel.
        /// </summary>
        protected CheckBoxList uxCheckBoxList_ResultsRecorded;
        protected CheckBoxList uxCheckBoxList_ScheduledChangeOpening;
        protected CheckBoxList uxCheckBoxList_ScheduledChangeOpeningWarning;
        protected CheckBoxList uxCheckBoxList_ScheduledChangeGenerated;
        protected CheckBoxList uxCheckBoxList_AddCustomerWorkHistory;
        /// <summary>
        /// All-events view: every list from the single view appears again with the suffix 1, each
        /// with its own caption label. The same setting therefore lives in two controls, so a new
        /// event needs a list in both panels plus a label pair in the summary panel.
        /// </summary>
        protected Panel uxPanel_ViewAll;
        protected Label uxLabel_InitialChangeSave;
        protected CheckBoxList uxCheckBoxList_Creation1;
        protected Label uxLabel_ChangeCustomerCreation;
        protected CheckBoxList uxCheckBoxList_CustomerCreation1;
        protected Label uxLabel_ChangeWorkHistoryAdded;
        protected CheckBoxList uxCheckBoxList_AddWorkHistory1;
        protected Label uxLabel_ChangeCustomerWorkHistoryAdded;
        protected CheckBoxList uxCheckBoxList_AddCustomerWorkHistory1;
        protected Label uxLabel_ChangeRoute;
        protected CheckBoxList uxCheckBoxList_Reassignment1;
        protected Label uxLabel_ChangeClosure;
        protected CheckBoxList uxCheckBoxList_Resolve1;
        protected Label uxLabel_ResultsRecordedViewAll;
        protected CheckBoxList uxCheckBoxList_ResultsRecorded1;
        protected Label uxLabel_ScheduledImpDateWarningViewAll;
        /// <summary>
        /// Warning-interval textboxes are also repeated with the suffix 1, and they are likewise
        /// plain TextBoxes.
        /// </summary>
        protected Label uxLabel_ScheduledImpDateWarningInterval1;
        protected TextBox uxTextBox_ScheduledImpDateWarningInterval1;
        protected CheckBoxList uxCheckBoxList_ScheduledImpDateWarning1;
        protected Label uxLabel_ScheduledImpDateViewAll;
        protected CheckBoxList uxCheckBoxList_ScheduledImpDate1;
        protected Label uxLabel_ReviewDateWarningViewAll;
        protected Label uxLabel_ReviewDateWarningInterval1;
        protected TextBox uxTextBox_ReviewDateWarningInterval1;
        protected CheckBoxList uxCheckBoxList_ReviewDateWarning1;
        protected Label uxLabel_ReviewDateViewAll;
        protected CheckBoxList uxCheckBoxList_ReviewDate1;
        protected Label uxLabel_DueDateWarningViewAll;
        protected Label uxLabel_DueDateWarningInterval1;
        protected TextBox uxTextBox_DueDateWarningInterval1;
        protected CheckBoxList uxCheckBoxList_DueDateWarning1;
        protected Label uxLabel_DueDateViewAll;
        protected CheckBoxList uxCheckBoxList_DueDate1;
        /// <summary>
        /// Captions with generic numeric names for the scheduled-change lists; their roles can only
        /// be told from the list declared right after each one.
        /// </summary>
        protected Label Label12;
        protected CheckBoxList uxCheckBoxList_ScheduledChangeOpening1;
        protected Label Label13;
        protected CheckBoxList uxCheckBoxList_ScheduledChangeOpeningWarning1;
        protected Label Label15;
        protected CheckBoxList uxCheckBoxList_ScheduledChangeGenerated1;
        /// <summary>
        /// Summary panel: for each event, one label names the event and the next label shows what
        /// is selected for it.
        /// </summary>
        protected Panel uxPanel_SelectionSummary;
        protected Label uxLabel_CreationSummary;
        protected Label uxLabel_CreationSelectionSummary;
        protected Label uxLabel_CustomerCreationSummary;
        protected Label uxLabel_CustomerCreationSelectionSummary;
        protected Label uxLabel_AddWorkHistorySummary;
        protected Label uxLabel_AddWorkHistorySelectionSummary;
        protected Label uxLabel_AddCustomerWorkHistorySummary;
        protected Label uxLabel_AddCustomerWorkHistorySelectionSummary;
        protected Label uxLabel_ReassignmentSummary;
        protected Label uxLabel_ReassignmentSelectionSummary;
        protected Label uxLabel_ClosedSummary;
        protected Label uxLabel_ClosedSelectionSummary;
        protected Label uxLabel_ScheduledImpDateWarningSummary;
        protected Label uxLabel_ScheduledImpDateWarningSelectionSummary;
        protected Label uxLabel_ScheduledImpDateSummary;
        protected Label uxLabel_ScheduledImpDateSelectionSummary;
        protected Label uxLabel_ReviewDateWarningSummary;
        protected Label uxLabel_ReviewDateWarningSelectionSummary;
        protected Label uxLabel_ReviewDateSummary;
        protected Label uxLabel_ReviewDateSelectionSummary;
        protected Label uxLabel_DueDateWarningSummary;
        protected Label uxLabel_DueDateWarningSelectionSummary;
        protected Label uxLabel_DueDateSummary;
        protected Label uxLabel_DueDateSelectionSummary;
        protected Label uxLabel_ResultsRecordedSummary;
        protected Label uxLabel_ResultsRecordedSelectionSummary;
        protected Label uxLabel_ScheduledChangeOpeningSummary;
        protected Label uxLabel_ScheduledChangeOpeningSelectionSummary;
        protected Label uxLabel_ScheduledChangeOpeningWarningSummary;
        protected Label uxLabel_ScheduledChangeOpeningWarningSelectionSummary;
        protected Label uxLabel_ScheduledChangeGeneratedSummary;
        protected Label uxLabel_ScheduledChangeGeneratedSelectionSummary;
        /// <summary>
        /// Change auto-reassignment tab, with its own nested tab strip and multi-page holding one
        /// page view per level, numbered 1 to 4.
        /// </summary>
        protected RadPageView uxPageViewChangeAutoReassignment;
        protected RadTabStrip uxRadTabStrip_ChangeAutoReassignment;
        protected RadMultiPage uxRadMultiPage_ChangeAutoReassignment;
        protected RadPageView uxPageView_ChangeAutoReassign1;
        /// <summary>
        /// Every level uses the same six parts: a switch that turns the limit on, a time limit, a
        /// list of people to notify, a warning switch, a warning interval, and a list of people to
        /// warn. A change to one level's layout normally has to be copied to the other three.
        /// </summary>
        protected Label lblImplementChangeReassign1SLA;
        protected RadioButtonList rbImplementChangeReassign1SLA;
        protected Label lblChangeReassign1TimeLimit;
        /// <summary>
        /// RadNumericTextBox exposes its Value as a nullable double, so an empty box reads as null,
        /// not as zero.
        /// </summary>
        protected RadNumericTextBox txtChangeReassign1TimeLimit;
        protected Label lblChangeReassign1Notify;
        protected ListBox lbChangeReassign1Notify;
        protected Label lblEnableChangeReassign1Warning;
        protected RadioButtonList rbEnableChangeReassign1Warning;
        protected Label lblChangeReassign1WarningInterval;
        protected RadNumericTextBox txtChangeReassign1WarningInterval;
        protected Label lblChangeReassign1WarningNotify;
        protected ListBox lbChangeReassign1WarningNotify;
        protected RadPageView uxPageView_ChangeAutoReassign2;
        /// <summary>
        /// Level 2, same six-part layout as level 1.
        /// </summary>
        protected Label lblImplementChangeReassign2SLA;
        protected RadioButtonList rbImplementChangeReassign2SLA;
        protected Label lblChangeReassign2TimeLimit;
        protected RadNumericTextBox txtChangeReassign2TimeLimit;
        protected Label lblChangeReassign2Notify;
        protected ListBox lbChangeReassign2Notify;
        protected Label lblEnableChangeReassign2Warning;
        protected RadioButtonList rbEnableChangeReassign2Warning;
        protected Label lblChangeReassign2WarningInterval;
        protected RadNumericTextBox txtChangeReassign2WarningInterval;
        protected Label lblChangeReassign2WarningNotify;
        protected ListBox lbChangeReassign2WarningNotify;
        protected RadPageView uxPageView_ChangeAutoReassign3;
        /// <summary>
        /// Level 3, same layout.
        /// </summary>
        protected Label lblImplementChangeReassign3SLA;
        protected RadioButtonList rbImplementChangeReassign3SLA;
        protected Label lblChangeReassign3TimeLimit;
        protected RadNumericTextBox txtChangeReassign3TimeLimit;
        protected Label lblChangeReassign3Notify;
        protected ListBox lbChangeReassign3Notify;
        protected Label lblEnableChangeReassign3Warning;
        protected RadioButtonList rbEnableChangeReassign3Warning;
        protected Label lblChangeReassign3WarningInterval;
        protected RadNumericTextBox txtChangeReassign3WarningInterval;
        protected Label lblChangeReassign3WarningNotify;
        protected ListBox lbChangeReassign3WarningNotify;
        protected RadPageView uxPageView_ChangeAutoReassign4;
        /// <summary>
        /// Level 4, same layout.
        /// </summary>
        protected Label lblImplementChangeReassign4SLA;
        protected RadioButtonList rbImplementChangeReassign4SLA;
        protected Label lblChangeReassign4TimeLimit;
        protected RadNumericTextBox txtChangeReassign4TimeLimit;
        protected Label lblChangeReassign4Notify;
        protected ListBox lbChangeReassign4Notify;
        protected Label lblEnableChangeReassign4Warning;
        protected RadioButtonList rbEnableChangeReassign4Warning;
        protected Label lblChangeReassign4WarningInterval;
        protected RadNumericTextBox txtChangeReassign4WarningInterval;
        protected Label lblChangeReassign4WarningNotify;
        protected ListBox lbChangeReassign4WarningNotify;
        /// <summary>
        /// Change priority-increment tab; levels numbered 1 to 4 are declared after the Low,
        /// Medium, High and Emergency page views in turn, each with the same six parts as the
        /// reassignment levels.
        /// </summary>
        protected RadPageView uxPageViewChangeIncrementPriority;
        protected RadTabStrip uxRadTabStrip_ChangeIncrementPriority;
        protected RadMultiPage uxRadMultiPage_ChangeIncrementPriority;
        protected RadPageView uxPageView_ChangePriorityLow;
        protected Label lblImplementChangePriority1SLA;
        protected RadioButtonList rbImplementChangePriority1SLA;
        protected Label lblChangePriority1TimeLimit;
        protected RadNumericTextBox txtChangePriority1TimeLimit;
        protected Label lblChangePriority1Notify;
        protected ListBox lbChangePriority1Notify;
        protected Label lblEnableChangePriority1Warning;
        protected RadioButtonList rbEnableChangePriority1Warning;
        protected Label lblChangePriority1WarningInterval;
        protected RadNumericTextBox txtChangePriority1WarningInterval;
        protected Label lblChangePriority1WarningNotify;
        protected ListBox lbChangePriority1WarningNotify;
        protected RadPageView uxPageView_ChangePriorityMedium;
        /// <summary>
        /// Priority 2, same layout.
        /// </summary>
        protected Label lblImplementChangePriority2SLA;
        protected RadioButtonList rbImplementChangePriority2SLA;
        protected Label lblChangePriority2TimeLimit;
        protected RadNumericTextBox txtChangePriority2TimeLimit;
        protected Label lblChangePriority2Notify;
        protected ListBox lbChangePriority2Notify;
        protected Label lblEnableChangePriority2Warning;
        protected RadioButtonList rbEnableChangePriority2Warning;
        protected Label lblChangePriority2WarningInterval;
        protected RadNumericTextBox txtChangePriority2WarningInterval;
        protected Label lblChangePriority2WarningNotify;
        protected ListBox lbChangePriority2WarningNotify;
        protected RadPageView uxPageView_ChangePriorityHigh;
        /// <summary>
        /// Priority 3, same layout.
        /// </summary>
        protected Label lblImplementChangePriority3SLA;
        protected RadioButtonList rbImplementChangePriority3SLA;
        protected Label lblChangePriority3TimeLimit;
        protected RadNumericTextBox txtChangePriority3TimeLimit;
        protected Label lblChangePriority3Notify;
        protected ListBox lbChangePriority3Notify;
        protected Label lblEnableChangePriority3Warning;
        protected RadioButtonList rbEnableChangePriority3Warning;
        protected Label lblChangePriority3WarningInterval;
        protected RadNumericTextBox txtChangePriority3WarningInterval;
        protected Label lblChangePriority3WarningNotify;
        protected ListBox lbChangePriority3WarningNotify;
        protected RadPageView uxPageView_ChangePriorityEmergency;
        /// <summary>
        /// A max-stamps box appears only beside the Emergency view and is a plain TextBox, so its
        /// value is an unchecked string.
        /// </summary>
        protected Label lblChangeMaxStamps;
        protected TextBox txtChangeMaxStamps;
        protected Label lblImplementChangePriority4SLA;
        protected RadioButtonList rbImplementChangePriority4SLA;
        protected Label lblChangePriority4TimeLimit;
        protected RadNumericTextBox txtChangePriority4TimeLimit;
        protected Label lblChangePriority4Notify;
        protected ListBox lbChangePriority4Notify;
        protected Label lblEnableChangePriority4Warning;
        protected RadioButtonList rbEnableChangePriority4Warning;
        protected Label lblChangePriority4WarningInterval;
        protected RadNumericTextBox txtChangePriority4WarningInterval;
        protected Label lblChangePriority4WarningNotify;
        protected ListBox lbChangePriority4WarningNotify;
        /// <summary>
        /// Incident notifications tab, with the same single, all and summary arrangement as the
        /// change tab and its own UpdatePanel and link buttons.
        /// </summary>
        protected RadPageView uxPageViewIncidentNotifications;
        protected UpdatePanel UpdatePanel_IncidentNotifications;
        protected LinkButton uxLinkButton_IncidentViewSingle;
        protected LinkButton uxLinkButton_IncidentViewAll;
        protected LinkButton uxLinkButton_IncidentViewSummary;
        protected Panel uxPanel_IncidentViewSingle;
        /// <summary>
        /// Single-event incident view: an event dropdown and one recipient list per incident event.
        /// </summary>
        protected Label Label8;
        protected DropDownList uxDropDownList_IncidentEvents;
        protected CheckBoxList uxCheckBoxList_IncidentCreation;
        protected CheckBoxList uxCheckBoxList_IncidentCustomerCreation;
        protected CheckBoxList uxCheckBoxList_IncidentEmailCreation;
        protected CheckBoxList uxCheckBoxList_IncidentReopen;
        protected CheckBoxList uxCheckBoxList_IncidentRoute;
        protected CheckBoxList uxCheckBoxList_IncidentWorkHistorySave;
        protected CheckBoxList uxCheckBoxList_ScheduledTicketOpening;
        protected CheckBoxList uxCheckBoxList_ScheduledTicketOpeningWarning;
        protected CheckBoxList uxCheckBoxList_ScheduledTicketGenerated;
        /// <summary>
        /// All-events incident view, again repeating each list with the suffix 1 next to a caption
        /// label; several captions carry generic numeric names.
        /// </summary>
        protected Panel uxPanel_IncidentViewAll;
        protected Label Label9;
        protected CheckBoxList uxCheckBoxList_IncidentCreation1;
        protected Label uxLabel_CustomerCreation;
        protected CheckBoxList uxCheckBoxList_IncidentCustomerCreation1;
        protected Label Label10;
        protected CheckBoxList uxCheckBoxList_IncidentEmailCreation1;
        protected Label Label11;
        protected CheckBoxList uxCheckBoxList_IncidentReopen1;
        protected Label Label14;
        protected CheckBoxList uxCheckBoxList_IncidentRoute1;
        protected Label uxLabel_WorkHistorySave;
        protected CheckBoxList uxCheckBoxList_IncidentWorkHistorySave1;
        protected Label uxLabel_ScheduledTicketOpening;
        protected CheckBoxList uxCheckBoxList_ScheduledTicketOpening1;
        protected Label uxLabel_ScheduledTicketOpeningWarning;
        protected CheckBoxList uxCheckBoxList_ScheduledTicketOpeningWarning1;
        protected Label uxLabel_ScheduledTicketGenerated;
        protected CheckBoxList uxCheckBoxList_ScheduledTicketGenerated1;
        /// <summary>
        /// Incident summary: label pairs with an event name and its selection. The PlaceHolder lets
        /// one summary row be hidden as a block.
        /// </summary>
        protected Panel uxPanel_IncidentSelectionSummary;
        protected Label uxLabel_IncidentCreationSummary;
        protected Label uxLabel_IncidentCreationSelectionSummary;
        protected Label uxLabel_IncidentCustomerCreationSummary;
        protected Label uxLabel_IncidentCustomerCreationSelectionSummary;
        protected Label uxLabel_IncidentEmailCreationSummary;
        protected Label uxLabel_IncidentEmailCreationSelectionSummary;
        protected Label uxLabel_IncidentReopenSummary;
        protected Label uxLabel_IncidentReopenSelectionSummary;
        protected Label uxLabel_IncidentRouteSummary;
        protected Label uxLabel_IncidentRouteSelectionSummary;
        protected PlaceHolder uxPlaceHolder_CustomerWorkHistorySummary;
        protected Label uxLabel_IncidentWorkHistorySaveSummary;
        protected Label uxLabel_IncidentWorkHistorySaveSelectionSummary;
        protected Label uxLabel_ScheduledTicketOpeningSummary;
        protected Label uxLabel_ScheduledTicketOpeningSelectionSummary;
        protected Label uxLabel_ScheduledTicketOpeningWarningSummary;
        protected Label uxLabel_ScheduledTicketOpeningWarningSelectionSummary;
        protected Label uxLabel_ScheduledTicketGeneratedSummary;
        protected Label uxLabel_ScheduledTicketGeneratedSelectionSummary;
        /// <summary>
        /// Incident auto-reassignment tab, mirroring the change version: levels 1 to 4, each with
        /// the six-part switch, limit, notify, warning switch, interval and warn layout.
        /// </summary>
        protected RadPageView uxPageViewIncidentAutoReassignment;
        protected RadTabStrip uxRadTabStrip_AutoReassignment;
        protected RadMultiPage uxRadMultiPage_AutoReassignment;
        protected RadPageView uxPageView_AutoReassign1;
        protected Label lblImplementReassign1SLA;
        protected RadioButtonList rbImplementReassign1SLA;
        protected Label lblReassign1TimeLimit;
        protected RadNumericTextBox txtReassign1TimeLimit;
        protected Label lblReassign1Notify;
        protected ListBox lbReassign1Notify;
        protected Label lblEnableReassign1Warning;
        protected RadioButtonList rbEnableReassign1Warning;
        protected Label lblReassign1WarningInterval;
        protected RadNumericTextBox txtReassign1WarningInterval;
        protected Label lblReassign1WarningNotify;
        protected ListBox lbReassign1WarningNotify;
        protected RadPageView uxPageView_AutoReassign2;
        /// <summary>
        /// Level 2, same layout.
        /// </summary>
        protected Label lblImplementReassign2SLA;
        protected RadioButtonList rbImplementReassign2SLA;
        protected Label lblReassign2TimeLimit;
        protected RadNumericTextBox txtReassign2TimeLimit;
        protected Label lblReassign2Notify;
        protected ListBox lbReassign2Notify;
        protected Label lblEnableReassign2Warning;
        protected RadioButtonList rbEnableReassign2Warning;
        protected Label lblReassign2WarningInterval;
        protected RadNumericTextBox txtReassign2WarningInterval;
        protected Label lblReassign2WarningNotify;
        protected ListBox lbReassign2WarningNotify;
        protected RadPageView uxPageView_AutoReassign3;
        /// <summary>
        /// Level 3, same layout.
        /// </summary>
        protected Label lblImplementReassign3SLA;
        protected RadioButtonList rbImplementReassign3SLA;
        protected Label lblReassign3TimeLimit;
        protected RadNumericTextBox txtReassign3TimeLimit;
        protected Label lblReassign3Notify;
        protected ListBox lbReassign3Notify;
        protected Label lblEnableReassign3Warning;
        protected RadioButtonList rbEnableReassign3Warning;
        protected Label lblReassign3WarningInterval;
        protected RadNumericTextBox txtReassign3WarningInterval;
        protected Label lblReassign3WarningNotify;
        protected ListBox lbReassign3WarningNotify;
        protected RadPageView uxPageView_AutoReassign4;
        /// <summary>
        /// Level 4, same layout.
        /// </summary>
        protected Label lblImplementReassign4SLA;
        protected RadioButtonList rbImplementReassign4SLA;
        protected Label lblReassign4TimeLimit;
        protected RadNumericTextBox txtReassign4TimeLimit;
        protected Label lblReassign4Notify;
        protected ListBox lbReassign4Notify;
        protected Label lblEnableReassign4Warning;
        protected RadioButtonList rbEnableReassign4Warning;
        protected Label lblReassign4WarningInterval;
        protected RadNumericTextBox txtReassign4WarningInterval;
        protected Label lblReassign4WarningNotify;
        protected ListBox lbReassign4WarningNotify;
        /// <summary>
        /// Incident priority-increment tab, mirroring the change one, with Low, Medium, High and
        /// Emergency views holding levels 1 to 4.
        /// </summary>
        protected RadPageView uxPageViewIncidentIncrementPriority;
        protected RadTabStrip uxRadTabStrip_IncrementPriority;
        protected RadMultiPage uxRadMultiPage_IncrementPriority;
        protected RadPageView uxPageView_PriorityLow;
        protected Label lblImplementPriority1SLA;
        protected RadioButtonList rbImplementPriority1SLA;
        protected Label lblPriority1TimeLimit;
        protected RadNumericTextBox txtPriority1TimeLimit;
        protected Label lblPriority1Notify;
        protected ListBox lbPriority1Notify;
        protected Label lblEnablePriority1Warning;
        protected RadioButtonList rbEnablePriority1Warning;
        protected Label lblPriority1WarningInterval;
        protected RadNumericTextBox txtPriority1WarningInterval;
        protected Label lblPriority1WarningNotify;
        protected ListBox lbPriority1WarningNotify;
        protected RadPageView uxPageView_PriorityMedium;
        /// <summary>
        /// Priority 2, same layout.
        /// </summary>
        protected Label lblImplementPriority2SLA;
        protected RadioButtonList rbImplementPriority2SLA;
        protected Label lblPriority2TimeLimit;
        protected RadNumericTextBox txtPriority2TimeLimit;
        protected Label lblPriority2Notify;
        protected ListBox lbPriority2Notify;
        protected Label lblEnablePriority2Warning;
        protected RadioButtonList rbEnablePriority2Warning;
        protected Label lblPriority2WarningInterval;
        protected RadNumericTextBox txtPriority2WarningInterval;
        protected Label lblPriority2WarningNotify;
        protected ListBox lbPriority2WarningNotify;
        protected RadPageView uxPageView_PriorityHigh;
        /// <summary>
        /// Priority 3, same layout.
        /// </summary>
        protected Label lblImplementPriority3SLA;
        protected RadioButtonList rbImplementPriority3SLA;
        protected Label lblPriority3TimeLimit;
        protected RadNumericTextBox txtPriority3TimeLimit;
        protected Label lblPriority3Notify;
        protected ListBox lbPriority3Notify;
        protected Label lblEnablePriority3Warning;
        protected RadioButtonList rbEnablePriority3Warning;
        protected Label lblPriority3WarningInterval;
        protected RadNumericTextBox txtPriority3WarningInterval;
        protected Label lblPriority3WarningNotify;
        protected ListBox lbPriority3WarningNotify;
        protected RadPageView uxPageView_PriorityEmergency;
        /// <summary>
        /// Incident max-stamps box, also a plain TextBox, declared only with the Emergency view.
        /// </summary>
        protected Label lblMaxStamps;
        protected TextBox txtMaxStamps;
        protected Label lblImplementPriority4SLA;
        protected RadioButtonList rbImplementPriority4SLA;
        protected Label lblPriority4TimeLimit;
        protected RadNumericTextBox txtPriority4TimeLimit;
        protected Label lblPriority4Notify;
        protected ListBox lbPriority4Notify;
        protected Label lblEnablePriority4Warning;
        protected RadioButtonList rbEnablePriority4Warning;
        protected Label lblPriority4WarningInterval;
        protected RadNumericTextBox txtPriority4WarningInterval;
        protected Label lblPriority4WarningNotify;
        protected ListBox lbPriority4WarningNotify;
        /// <summary>
        /// Closure tab: a notification list for when an incident is closed and a choice about
        /// including the resolution in the customer close email, then the six-part close time
        /// limit. The closed-notify list and the close-limit notify list are separate controls.
        /// </summary>
        protected RadPageView uxPageViewIncidentClosure;
        protected Label lblIncidentCloseNotify;
        protected ListBox lbIncidentClosedNotify;
        protected Label lblIncludeResInCustCloseEmail;
        protected RadioButtonList rbIncludeResInCustCloseEmail;
        protected Label lblImplementCloseSLA;
        protected RadioButtonList rbImplementCloseSLA;
        protected Label lblCloseTimeLimit;
        protected RadNumericTextBox txtCloseTimeLimit;
        protected Label lblCloseNotify;
        protected ListBox lbCloseNotify;
        protected Label lblEnableCloseWarning;
        protected RadioButtonList rbEnableCloseWarning;
        protected Label lblCloseWarningInterval;
        protected RadNumericTextBox txtCloseWarningInterval;
        protected Label lblCloseWarningNotify;
        protected ListBox lbCloseWarningNotify;
        /// <summary>
        /// Acknowledgment tab with the same arrangement: a standalone notification list followed by
        /// the six-part acknowledgment time limit.
        /// </summary>
        protected RadPageView uxPageViewIncidentAcknowledgment;
        protected Label lblIncidentAcknowledgmentNotify;
        protected ListBox lbIncidentAcknowledgmentNotify;
        protected Label lblImplementAcknowledgmentSLA;
        protected RadioButtonList rbImplementAcknowledgmentSLA;
        protected Label lblAcknowledgmentTimeLimit;
        protected RadNumericTextBox txtAcknowledgmentTimeLimit;
        protected Label lblAcknowledgmentNotify;
        protected ListBox lbAcknowledgmentNotify;
        protected Label lblEnableAcknowledgmentWarning;
        protected RadioButtonList rbEnableAcknowledgmentWarning;
        protected Label lblAcknowledgmentWarningInterval;
        protected RadNumericTextBox txtAcknowledgmentWarningInterval;
        protected Label lblAcknowledgmentWarningNotify;
        protected ListBox lbAcknowledgmentWarningNotify;
        /// <summary>
        /// Change approvals tab, inside an UpdatePanel: dropdowns for the first cycle to run, up to
        /// three associated cycles, a fallback when none is configured, and the last cycle.
        /// </summary>
        protected RadPageView uxPageViewChangeApprovals;
        protected UpdatePanel uxUpdatePanel_ChangeApprovals;
        protected Label uxLabel_InitialChangeApprovalCycle;
        protected DropDownList uxDropDownList_FirstChangeApprovalCycleToRun;
        protected Panel uxPanel_AssociatedChangeApprovalCycles;
        protected Label uxLabel_FirstChangeAssociatedApprovalCycle;
        protected DropDownList uxDropDownList_FirstConfiguredChangeApprovalCycleToRun;
        protected Label uxLabel_SecondChangeAssociatedApprovalCylce;
        protected DropDownList uxDropDownList_SecondConfiguredChangeApprovalCycleToRun;
        /// <summary>
        /// The third associated-cycle row is an HtmlTableRow server control; setting its Visible to
        /// false leaves the whole row out of the rendered HTML.
        /// </summary>
        protected HtmlTableRow uxTableRow_ThirdConfiguredChangeApprovalCycleToRun;
        protected Label uxLabel_ThirdChangeAssociatedApprovalCylce;
        protected DropDownList uxDropDownList_ThirdConfiguredChangeApprovalCycleToRun;
        protected Label uxLabel_ChangeApprovalCycleIfNoneRequired;
        protected DropDownList uxDropDownList_ChangeApprovalCycleToRunIfNoneConfigured;
        protected Label uxLabel_FinalChangeApprovalCycle;
        protected DropDownList uxDropDownList_LastChangeApprovalCycleToRun;
        /// <summary>
        /// Incident approvals tab with the same cycle-chain dropdowns as the change tab, but with
        /// generic names for its UpdatePanel, panel and labels.
        /// </summary>
        protected RadPageView uxPageViewIncidentApprovals;
        protected UpdatePanel UpdatePanel1;
        protected Label Label2;
        protected DropDownList uxDropDownList_FirstApprovalCycleToRun;
        protected Panel Panel1;
        protected Label Label3;
        protected DropDownList uxDropDownList_FirstConfiguredApprovalCycleToRun;
        protected Label Label4;
        protected DropDownList uxDropDownList_SecondConfiguredApprovalCycleToRun;
        /// <summary>
        /// Server-side row for the third incident cycle, which can be hidden the same way.
        /// </summary>
        protected HtmlTableRow uxTableRow_ThirdConfiguredApprovalCycleToRun;
        protected Label Label5;
        protected DropDownList uxDropDownList_ThirdConfiguredApprovalCycleToRun;
        protected Label Label6;
        protected DropDownList uxDropDownList_ApprovalCycleToRunIfNoneConfigured;
        protected Label Label7;
        protected DropDownList uxDropDownList_LastApprovalCycleToRun;
        /// <summary>
        /// ObjectDataSource for approval cycles; a data source control calls the select method
        /// named in its markup on a business type each time a bound control data-binds.
        /// </summary>
        protected ObjectDataSource uxObjectDataSource_ApprovalCycles;
        /// <summary>
        /// Plain HTML submit input; it posts the whole form, and its server-side work runs through
        /// the ServerClick event.
        /// </summary>
        protected HtmlInputSubmit btnSubmit;
        /// <summary>
        /// Hidden inputs send their Value back as strings with each form post, holding whatever the
        /// browser submits; an identifier and two blocked-date values travel this way between
        /// requests.
        /// </summary>
        protected HtmlInputHidden txtID;
        protected HtmlInputHidden txtBlockedDates;
        protected HtmlInputHidden txtOrigBlockedDates;
        #endregion
    }
}
