/*
 * Holds the constant text, per-request state fields, server-control fields and edit-permission
 * check behind a page for editing a change record. The constants are history and audit templates
 * whose placeholders are filled with numbers or names, and several carry inline HTML, so they are
 * meant to render as markup. The protected fields are bound by ASP.NET to the controls with
 * matching IDs in the page markup, and the hidden fields carry values across postbacks. AllowEdit
 * reads CurrentChange, the posted group field, the change service and the current rep proxy. It
 * computes its answer once, on first read, and caches it for the rest of that page instance.
 */
using System;
using System.Linq;
using System.Web.UI.HtmlControls;
using Fenvolia.cSupport.Data;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Web.Common;
using Fenvolia.cSupport.Web.UI.Common.UserControls;
using Fenvolia.cSupport.Web.UI.WebControls;
using mivaTix.Framework.Web;
using Proxy = Fenvolia.cSupport.Data.Proxy;

namespace Fenvolia.cSupport.Web.UI.ChangePages
{
    public partial class ChangePage : LicensedPageBase
    {
        #region ConstStrings

        // History Strings
        private const string HISTORY_CHANGE_CREATED = "- New change created.";
        /// <summary>
        /// Unlike the "from" templates below, the closed, reopened and routed entries have no
        /// placeholders and can be written as they stand.
        /// </summary>
        private const string HISTORY_CHANGE_CLOSED = "- Change closed.";
        private const string HISTORY_CHANGE_REOPENED = "- Change reopened.";
        private const string HISTORY_CHANGE_ROUTED = "- Change routed.";
        /// <summary>
        /// The single placeholder takes the source incident's identifying text, e.g. formatting
        /// with 1042 yields "- New change created from Incident 1042."
        /// </summary>
        private const string HISTORY_CHANGE_CREATED_FROM_INCIDENT = "- New change created from Incident {0}.";
        private const string HISTORY_CHANGE_CREATED_FROM_PROBLEM = "- New change created from Problem {0}.";
        /// <summary>
        /// This template takes two arguments, a label in {0} and an identifier in {1}, so
        /// formatting with only one argument throws a FormatException.
        /// </summary>
        private const string HISTORY_CHANGE_CREATED_FROM_PURCHASE = "- New change created from {0} {1}.";
        /// <summary>
        /// This and the next template have wording from the incident's side and take the change's
        /// identifying text, while the CHANGE_AUDIT_* ones describe the change's side.
        /// </summary>
        private const string INCIDENT_AUDIT_INCIDENT_ADDED = "- Incident associated with Change {0}.";
        private const string INCIDENT_AUDIT_INCIDENT_REMOVED = "- Incident removed from Change {0}.";
        private const string CHANGE_AUDIT_CHANGE_REMOVED = "- Change removed from Change {0}.";
        /// <summary>
        /// The trailing &lt;br /&gt; lets several of these entries be joined into one HTML history
        /// block, each on its own line.
        /// </summary>
        private const string CHANGE_AUDIT_INCIDENT_ADDED = "- Added to Associated Incidents: {0}.<br />";
        private const string CHANGE_AUDIT_INCIDENT_REMOVED = "- Removed from Associated Incidents: {0}.<br />";
        private const string CHANGES_AUDIT_CHANGE_REMOVED = "- Removed from Associated Changes: {0}.<br />";
        /// <summary>
        /// Two placeholders: {0} is the purchase label and {1} is the change's identifying text.
        /// </summary>
        private const string PURCHASE_AUDIT_PURCHASE_REMOVED = "- {0} removed from Change {1}.";
        private const string CHANGE_AUDIT_PURCHASE_REMOVED = "- Removed from Associated Purchases: {0}.<br />";
        private const string PROBLEM_AUDIT_PROBLEM_ADDED = "- Problem associated with Change {0}.";
        private const string PROBLEM_AUDIT_PROBLEM_REMOVED = "- Problem removed from Change {0}.";
        private const string CHANGE_AUDIT_PROBLEM_ADDED = "- Change associated with Problem {0}.";
        private const string CHANGE_AUDIT_PROBLEM_REMOVED = "- Change disassociated from Problem {0}.";
        /// <summary>
        /// The three "closed from" templates describe records closed as a side effect of closing
        /// another record, naming that record in {0}.
        /// </summary>
        private const string AUDIT_HISTORY_INCIDENT_CLOSED = "- Incident closed from Change {0}.";
        private const string AUDIT_HISTORY_PROBLEM_INCIDENT_CLOSED = "- Incident closed from Problem {0}.";
        private const string AUDIT_HISTORY_PROBLEM_CLOSED = "- Problem closed from Change {0}.";
        /// <summary>
        /// With "Open" and "Closed" as arguments this yields "- Changed Status
        /// &lt;b&gt;From:&lt;/b&gt; Open &lt;b&gt;To:&lt;/b&gt; Closed.", where the bold tags
        /// render in the history view.
        /// </summary>
        private const string AUDIT_HISTORY_STATUS_CHANGE = "- Changed Status <b>From:</b> {0} <b>To:</b> {1}.";
        private const string AUDIT_HISTORY_RESOLUTION_CHANGE = "- Changed Resolution <b>From:</b> {0} <b>To:</b> {1}.";
        /// <summary>
        /// Two placeholders in order: {0} is the purchase label and {1} is the identifier filled
        /// into the sentence.
        /// </summary>
        private const string PURCHASE_AUDIT_PURCHASE_ADDED = "- {0} associated with Problem {1}.";
        private const string CHANGE_AUDIT_PURCHASE_ADDED = "- Added to Associated Purchases: {0}.<br />";
        /// <summary>
        /// The relationship templates take one argument, the related record's identifying text,
        /// which follows the bold To: or From: label.
        /// </summary>
        private const string ADD_CHANGE_RELATIONSHIP = "- Added Relationship <b>To:</b> {0}.";
        private const string REMOVE_CHANGE_RELATIONSHIP = "- Removed Relationship <b>From:</b> {0}.";
        /// <summary>
        /// Hours and minutes are passed separately, so 90 minutes of work is given as 1 and 30 and
        /// yields "- Recorded 1 hour(s) and 30 minute(s) of time worked."
        /// </summary>
        private const string HISTORY_CHANGE_TIME_WORKED = "- Recorded {0} hour(s) and {1} minute(s) of time worked.";

        #endregion

        #region MemberVariables
        /// <summary>
        /// Starts null and is read and written only through the SelectedOverrider property.
        /// </summary>
        private IApprover _selectedOverrider = null;
        /// <summary>
        /// Guard for AllowEdit's lazy cache. While false, the next read of AllowEdit runs the group
        /// lookup and role checks. Once true, those are skipped for the rest of this page instance.
        /// </summary>
        private bool allowEditLoaded = false;
        /// <summary>
        /// Starts null on each request because the page object is created anew for every request.
        /// </summary>
        private Change _currentChange = null;
        /// <summary>
        /// This and the next two fields have no initializer, so as reference-type fields they hold
        /// null until assigned.
        /// </summary>
        private Incident _sourceIncident;
        private Problem _sourceProblem;
        private Purchase _sourcePurchase;
        /// <summary>
        /// Starts null. The "previous" status and SLA fields are kept apart from the current values
        /// so the old and new values can both be available at once.
        /// </summary>
        private ChangeStatus _previousStatus = null;
        private ServiceLevelAgreement _previousEffectiveSla = null;
        /// <summary>
        /// These view flags are C# bool fields with no initializer, so each is false until code on
        /// the page sets it.
        /// </summary>
        private bool m_ViewMyAssignedChanges;
        private bool m_ViewMyAuthoredChanges;
        private bool m_ViewMyGroupsChanges;
        private bool m_ViewMyLocationChanges;
        private bool m_ViewAllChanges;
        private bool m_ViewCustomers;
        private bool m_ViewAssets;
        /// <summary>
        /// Declared with no access modifier, so it is private to the class like the fields around
        /// it. It starts false.
        /// </summary>
        bool escOccurred = false;
        /// <summary>
        /// Starts null and has no initializer to load it at construction.
        /// </summary>
        private ChangeCustomNumberConfig customNumberConfig = null;
        #endregion

        #region ProtectedControls
        /// <summary>
        /// These protected fields are populated by ASP.NET from the controls with the same IDs in
        /// the markup. Renaming one without changing the markup ID leaves the field null at run
        /// time.
        /// </summary>
        protected Common.UserControls.OthersToNotify uxOthersToNotify_Change;
        protected WebControls.ChangeStatusDropDownList uxDropDownList_ChangeStatus;
        protected Fenvolia.cSupport.Web.UI.WebControls.CustomChangeTypeDropDownList uxDropDownList_ChangeType;
        protected Fenvolia.Common.userControls.UrgencyImpactPrioritySelect uxUIP_Select;
        protected WebControls.FenvoliaRadMenu uxRadMenu;
        protected Common.UserControls.ServiceContractInfo uxServiceContractInfo;
        /// <summary>
        /// The four date-time pickers (scheduled, actual, review, due) are separate controls,
        /// alongside the shared calendar and time view declared below.
        /// </summary>
        protected Telerik.Web.UI.RadDateTimePicker uxdp_ScheduledImplementation;
        protected Telerik.Web.UI.RadDateTimePicker uxdp_ActualImplementation;
        protected Telerik.Web.UI.RadDateTimePicker uxdp_Review;
        protected Telerik.Web.UI.RadDateTimePicker uxdp_Due;
        protected Telerik.Web.UI.RadCalendar uxrc_SharedCalendar;
        protected Telerik.Web.UI.RadTimeView uxrc_SharedTimeView;
        protected Fenvolia.Common.userControls.WorkItemAttachments uxWorkItemAttachments;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.ScriptManager ScriptManager;
        protected Common.userControls.ScheduleSetup uxScheduleSetup1;
        protected UI.ChangePages.UserControls.Save uxChangeSaveDialog;
        protected Common.userControls.ServiceHierarchyDialog uxServiceHierarchyDialog;
        protected Common.userControls.ExpandField uxExpandField;

        /// <summary>
        /// The toolbar items below are plain HTML elements rather than server buttons, so they can
        /// be shown or hidden on the server but raise no server events themselves.
        /// </summary>
        protected System.Web.UI.UpdatePanel updatePanel_MenuAndToolbar;
        protected System.Web.UI.HtmlControls.HtmlGenericControl uxToolbar_Save;
        protected System.Web.UI.HtmlControls.HtmlGenericControl uxToolbar_SaveAndClose;
        protected System.Web.UI.HtmlControls.HtmlGenericControl uxToolbar_Print;
        protected System.Web.UI.HtmlControls.HtmlGenericControl uxToolbar_NewChange;
        protected System.Web.UI.HtmlControls.HtmlGenericControl uxToolbar_Separator;
        protected System.Web.UI.HtmlControls.HtmlGenericControl uxToolbar_Categorize;
        protected System.Web.UI.HtmlControls.HtmlGenericControl uxToolbar_Knowledge;
        protected System.Web.UI.HtmlControls.HtmlGenericControl uxToolbar_CategoryEndSeparator;
        protected System.Web.UI.HtmlControls.HtmlGenericControl uxToolbar_Route;
        protected System.Web.UI.HtmlControls.HtmlGenericControl uxToolbar_RouteToSelf;
        protected System.Web.UI.HtmlControls.HtmlGenericControl uxToolbar_RemoveAssignement;
        protected System.Web.UI.HtmlControls.HtmlGenericControl uxToolbar_RouteEndSeparator;
        protected System.Web.UI.HtmlControls.HtmlGenericControl uxToolbar_AddWorkHistory;
        protected System.Web.UI.HtmlControls.HtmlGenericControl uxToolbar_UseTemplate;
        protected System.Web.UI.HtmlControls.HtmlGenericControl uxToolbar_UseWorkflowTemplate;
        protected System.Web.UI.HtmlControls.HtmlGenericControl uxToolbar_Schedule;
        protected System.Web.UI.HtmlControls.HtmlGenericControl uxToolbar_SelectAsset;
        protected System.Web.UI.HtmlControls.HtmlGenericControl uxToolbar_NewAssetScan;
        protected System.Web.UI.HtmlControls.HtmlGenericControl uxToolbar_NewCorrespondence;

        /// <summary>
        /// Being a server-side table row, it can be hidden as a whole, taking its cells with it.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlTableRow uxTableRow_ServiceContractNotification;

        /// <summary>
        /// Controls of the approval action bar: the action list, the current-approver selection, a
        /// comment box with its spell checker, and the submit and cancel buttons.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlTableRow uxTableRow_ApprovalActions;
        protected System.Web.UI.WebControls.Label uxLabel_ApprovalBarText;
        protected System.Web.UI.WebControls.Button uxButton_CancelApprovals;
        protected System.Web.UI.WebControls.Button uxButton_CloseWindow;
        protected System.Web.UI.WebControls.DropDownList uxDropDownList_ApprovalActions;
        protected System.Web.UI.HtmlControls.HtmlGenericControl uxSpan_ApporverOverride;
        protected System.Web.UI.WebControls.Label uxLabel_CurrentApprover;
        protected System.Web.UI.WebControls.DropDownList uxDropDownList_CurrentApprovers;
        protected System.Web.UI.WebControls.ImageButton uxImageButton_ApprovalCommentSpellCheck;
        protected Telerik.Web.UI.RadSpell uxRadSpell_ApprovalComment;
        protected System.Web.UI.WebControls.TextBox uxTextBox_ApprovalComment;
        protected System.Web.UI.WebControls.Button uxButton_CancelSubmitApproval;
        protected System.Web.UI.WebControls.Button uxButton_SubmitApprovals;

        /// <summary>
        /// Each UpdatePanel bounds a region that can be refreshed by a partial postback without
        /// reloading the whole page.
        /// </summary>
        protected System.Web.UI.UpdatePanel uxUpdatePanel_Details;
        protected System.Web.UI.WebControls.ImageButton uxImageButton_Customer;
        protected System.Web.UI.WebControls.LinkButton uxLinkButton_CustomerName;
        protected System.Web.UI.WebControls.Label uxLabel_CustomerId;
        protected System.Web.UI.WebControls.Label uxLabel_CustomerLocation;
        protected System.Web.UI.WebControls.Label uxLabel_CustomerDepartment;
        protected System.Web.UI.WebControls.Label uxLabel_CustomerCompany;
        protected System.Web.UI.WebControls.Label uxLabel_CustomerPhone;
        protected System.Web.UI.WebControls.LinkButton uxLinkButton_CustomerEmail;
        protected System.Web.UI.WebControls.Label uxLabel_CustomerEmail;
        /// <summary>
        /// Three alternate-number controls sit here side by side: a label, a read-only label and a
        /// text box for a custom number.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlGenericControl uxDivAlternateNumber;
        protected System.Web.UI.WebControls.Label uxLabelAlternateNumber;
        protected System.Web.UI.WebControls.Label uxLabelAlternateNumberReadOnly;
        protected System.Web.UI.WebControls.TextBox uxTextBoxCustomNumber;
        protected System.Web.UI.WebControls.Label uxLabel_ChangeNumberLabel;
        protected System.Web.UI.WebControls.Label uxLabel_ChangeNumber;
        protected System.Web.UI.WebControls.Label uxLabel_Status;

        protected System.Web.UI.UpdatePanel uxUpdatePanel_AssigneeInfo;
        protected Fenvolia.Common.userControls.AssigneeInfo uxAssigneeInfo;

        protected Fenvolia.Common.userControls.DateInfo uxDateInfo;

        protected System.Web.UI.WebControls.Label uxLabel_ChangeType;
        protected System.Web.UI.WebControls.Label uxLabel_ChangeTypeValue;
        protected System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_AssociatedCost;
        protected System.Web.UI.WebControls.Label uxLabel_AssociatedCostLabel;
        protected System.Web.UI.WebControls.Label uxLabel_AssociatedCost;

        protected System.Web.UI.UpdatePanel uxUpdatePanel_EffectiveSla;
        protected Fenvolia.Common.userControls.CategorySelect uxcs_Categories;
        protected System.Web.UI.WebControls.Label uxLabel_EffectiveSla;
        protected System.Web.UI.WebControls.Label uxLabel_EffectiveSlaValue;
        protected System.Web.UI.WebControls.Label uxLabel_SourceProblem;
        protected System.Web.UI.WebControls.LinkButton uxLinkButton_SourceProblem;
        protected System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_ViewApprovals;
        protected System.Web.UI.WebControls.LinkButton uxLinkButton_ViewApprovals;
        /// <summary>
        /// Holds the hierarchy links; uxLiteral_ViewSplitter is the separator between the two
        /// view-hierarchy links.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlGenericControl uxDiv_ViewHierarchies;
        protected System.Web.UI.WebControls.LinkButton uxLinkButton_ViewHierarchy;
        protected System.Web.UI.WebControls.Literal uxLiteral_ViewSplitter;
        protected System.Web.UI.WebControls.LinkButton uxLinkButton_ViewServiceHierarchy;
        protected System.Web.UI.WebControls.Label uxLabel_ScheduledImplementation;
        protected System.Web.UI.WebControls.Label uxLabel_ActualImplementation;
        protected System.Web.UI.WebControls.LinkButton uxLinkButton_ViewSchedules;
        protected System.Web.UI.WebControls.Label uxLabel_Due;
        protected System.Web.UI.WebControls.Label uxLabel_Review;

        protected System.Web.UI.HtmlControls.HtmlGenericControl uxDiv_AuthorizationInfo;
        protected System.Web.UI.WebControls.Label uxLabel_Authorized;
        protected System.Web.UI.WebControls.Label uxLabel_Authorizer;
        protected System.Web.UI.WebControls.Label uxLabel_AuthorizedValue;
        protected System.Web.UI.WebControls.Label uxLabel_AuthorizerValue;

        /// <summary>
        /// The tab strip and multipage work as a pair, each tab selecting one of the RadPageView
        /// controls declared below.
        /// </summary>
        protected Telerik.Web.UI.RadTabStrip uxRadTabStrip;
        protected Telerik.Web.UI.RadMultiPage uxRadMultiPage;

        protected Telerik.Web.UI.RadPageView uxPageView_Details;
        protected System.Web.UI.UpdatePanel uxUpdatePanel_ReasonField;
        protected System.Web.UI.WebControls.Label uxLabel_Reason;
        protected System.Web.UI.WebControls.ImageButton uxImageButton_ReasonSpellCheck;
        protected Telerik.Web.UI.RadSpell uxRadSpell_Reason;
        protected System.Web.UI.WebControls.TextBox uxTextBox_Reason;

        protected System.Web.UI.UpdatePanel uxUpdatePanel_EditorFields;
        protected System.Web.UI.WebControls.Label uxLabel_Description;
        /// <summary>
        /// Each rich-text editor (description, results) has its own spell-check image button next
        /// to it.
        /// </summary>
        protected System.Web.UI.WebControls.ImageButton imgSpellDescription;
        protected Common.userControls.FENVOLIAEditor uxFenvoliaEditor_Description;
        protected System.Web.UI.WebControls.Label uxLabel_Results;
        protected System.Web.UI.WebControls.ImageButton imgSpellResults;
        protected Common.userControls.FENVOLIAEditor uxFenvoliaEditor_Results;

        protected Telerik.Web.UI.RadPageView uxPageView_History;
        protected System.Web.UI.UpdatePanel UpdatePanel_History;
        /// <summary>
        /// Total time worked is shown as separate hour and minute literals, matching the hour and
        /// minute split in HISTORY_CHANGE_TIME_WORKED.
        /// </summary>
        protected System.Web.UI.WebControls.Label lblTotalTimeWorked;
        protected System.Web.UI.WebControls.Literal ltlTotalTimeWorkedHr;
        protected System.Web.UI.WebControls.Literal ltlTotalTimeWorkedMin;
        protected System.Web.UI.HtmlControls.HtmlAnchor uxExpandHistoryLink;
        protected System.Web.UI.WebControls.LinkButton lbAddWorkHistory;
        protected System.Web.UI.WebControls.LinkButton uxLinkButton_ViewTimeline;
        /// <summary>
        /// A hidden server button that can be clicked from client script to post back and refresh
        /// the history panel.
        /// </summary>
        protected System.Web.UI.WebControls.Button hiddenHistoryRefreshButton;
        protected System.Web.UI.HtmlControls.HtmlGenericControl idAttachPopup;
        /// <summary>
        /// The PopupControlExtender comes from AjaxControlToolkit and attaches a popup panel to a
        /// target control on the client.
        /// </summary>
        protected AjaxControlToolkit.PopupControlExtender historyExtender;
        protected System.Web.UI.WebControls.CheckBoxList uxHistoryOptionsChkList;
        protected Common.userControls.HistoryViewer uxHistoryViewer;

        protected Telerik.Web.UI.RadPageView uxPageView_Assets;
        protected System.Web.UI.UpdatePanel updatePanel_AssetFrame;
        protected Fenvolia.cSupport.Web.Common.userControls.AssetViewer uxAssetViewer;

        protected Telerik.Web.UI.RadPageView uxPageView_Scans;
        protected System.Web.UI.UpdatePanel uxUpdatePanel_Scans;
        protected Fenvolia.cSupport.Web.Common.userControls.AssetScanViewer uxAssetScanViewer;

        protected Telerik.Web.UI.RadPageView uxPageView_CustomFields;
        protected System.Web.UI.UpdatePanel updatePanel_CustomFields;
        protected Common.UserControls.CustomFields customFields;

        protected Telerik.Web.UI.RadPageView uxPageView_OthersToNotify;
        protected System.Web.UI.UpdatePanel updatePanel_OTN;

        protected Telerik.Web.UI.RadPageView uxPageView_Attachments;
        protected System.Web.UI.UpdatePanel updatePanel_Attachments;

        protected Telerik.Web.UI.RadPageView uxPageView_RelatedIncidents;
        protected System.Web.UI.UpdatePanel updatePanel_RelatedIncidents;
        protected System.Web.UI.WebControls.LinkButton uxLinkButton_RemoveRelatedIncidents;
        protected System.Web.UI.WebControls.Label uxLabel_AssociateWorkItems;
        /// <summary>
        /// The open, separator and close placeholders wrap each pair of incident and purchase
        /// links, so the whole group or just the separator can be hidden.
        /// </summary>
        protected System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_IncidentOpen;
        protected System.Web.UI.WebControls.LinkButton uxLinkButton_AssociateNewIncident;
        protected System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_IncidentSeparator;
        protected System.Web.UI.WebControls.LinkButton uxLinkButton_AssociateExistingIncident;
        protected System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_IncidentClose;
        protected System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_PurchaseOpen;
        protected System.Web.UI.WebControls.LinkButton uxLinkButton_AssociateNewPurchase;
        protected System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_PurchaseSeparator;
        protected System.Web.UI.WebControls.LinkButton uxLinkButton_AssociateExistingPurchase;
        protected System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_PurchaseClose;
        protected System.Web.UI.WebControls.LinkButton uxLinkButton_RefreshAssociated;
        protected System.Web.UI.HtmlControls.HtmlGenericControl uxDiv_RelatedIncidentsGrid;
        protected Fenvolia.Web.UI.WebControls.FenvoliaGridView uxGridView_RelatedIncidents;
        /// <summary>
        /// An ObjectDataSource that can feed the related-incidents grid through a data-access
        /// object named in the markup.
        /// </summary>
        protected System.Web.UI.WebControls.ObjectDataSource uxObjectDataSource_RelatedIncidents;
        protected System.Web.UI.WebControls.Label uxLabel_DenotesSource;

        protected Telerik.Web.UI.RadPageView uxPageView_ApprovalGraph;
        protected System.Web.UI.UpdatePanel uxUpdatePanel_ApprovalGraph;
        protected System.Web.UI.HtmlControls.HtmlAnchor uxExpandApprovalHistoryLink;
        /// <summary>
        /// Wraps the Silverlight approval-graph control, so the whole block can be hidden with this
        /// div.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlGenericControl uxDiv_Silverlight;
        protected System.Web.UI.SilverlightControls.Silverlight uxSilverlight_ApprovalGraph;

        protected Telerik.Web.UI.RadPageView uxPageView_ConfigurationItems;
        protected Common.UserControls.AssociatedConfigurationItems uxAssociatedConfigurationItems;

        protected System.Web.UI.UpdatePanel uxUpdatePanel_HiddenFields;
        /// <summary>
        /// HiddenField values travel in the posted form and come back as strings, so code reading
        /// them must parse them and cope with empty text.
        /// </summary>
        protected System.Web.UI.WebControls.HiddenField uxHiddenField_Identifier;
        protected System.Web.UI.WebControls.HiddenField uxHiddenField_Number;
        /// <summary>
        /// The "Related" and "NewRelated" pairs, here and for problems and purchases, keep existing
        /// and newly added associations in separate fields.
        /// </summary>
        protected System.Web.UI.WebControls.HiddenField uxHiddenField_RelatedIncidentIds;
        protected System.Web.UI.WebControls.HiddenField uxHiddenField_NewRelatedIncidentIds;
        protected System.Web.UI.WebControls.HiddenField uxHiddenField_RelatedProblemId;
        protected System.Web.UI.WebControls.HiddenField uxHiddenField_NewRelatedProblemId;
        protected System.Web.UI.WebControls.HiddenField uxHiddenField_AssigneeId;
        protected System.Web.UI.WebControls.HiddenField uxHiddenField_EffectiveSLAId;
        protected System.Web.UI.WebControls.HiddenField uxHiddenField_ServiceContractId;
        protected System.Web.UI.WebControls.HiddenField uxHiddenField_ApplyTimeWorkedToServiceContract;
        /// <summary>
        /// The "Previous" fields keep values from when the page was rendered, so a later postback
        /// can compare them with the edited values.
        /// </summary>
        protected System.Web.UI.WebControls.HiddenField uxHiddenField_PreviousAssigneeId;
        protected System.Web.UI.WebControls.HiddenField uxHiddenField_PreviousStatusId;
        protected System.Web.UI.WebControls.HiddenField uxHiddenField_CreatedDate;
        /// <summary>
        /// Time worked is carried as separate minute and hour strings.
        /// </summary>
        protected System.Web.UI.WebControls.HiddenField uxHiddenField_TimeWorkedMin;
        protected System.Web.UI.WebControls.HiddenField uxHiddenField_TimeWorkedHr;
        protected System.Web.UI.WebControls.HiddenField uxHiddenField_ModifiedById;
        protected System.Web.UI.WebControls.HiddenField uxHiddenField_ClosedDate;
        protected System.Web.UI.WebControls.HiddenField uxHiddenField_ClosedBy;
        protected System.Web.UI.WebControls.HiddenField uxHiddenField_CustomerId;
        protected System.Web.UI.WebControls.HiddenField uxHiddenField_CompanyId;
        protected System.Web.UI.WebControls.HiddenField uxHiddenField_AuthorId;
        protected System.Web.UI.WebControls.HiddenField uxHiddenField_PreviousCategoryId;
        /// <summary>
        /// AllowEdit passes this value to int.Parse for an unsaved change, so for new changes it
        /// must hold an integer string. Empty or non-numeric text throws a FormatException there.
        /// </summary>
        protected System.Web.UI.WebControls.HiddenField uxHiddenField_GroupId;
        protected System.Web.UI.WebControls.HiddenField uxHiddenField_SourceIncidentId;
        protected System.Web.UI.WebControls.HiddenField uxHiddenField_SourceProblemId;
        protected System.Web.UI.WebControls.HiddenField uxHiddenField_SourcePurchaseId;
        /// <summary>
        /// The PromptOnClose and Close/Resolution fields carry what the user chose about closing
        /// related incidents, problems and child changes.
        /// </summary>
        protected System.Web.UI.WebControls.HiddenField uxHiddenField_PromptOnClose;
        protected System.Web.UI.WebControls.HiddenField uxHiddenField_PromptProblemOnClose;
        protected System.Web.UI.WebControls.HiddenField uxHiddenField_OpenRelatedIncidentsExist;
        protected System.Web.UI.WebControls.HiddenField uxHiddenField_OpenRelatedProblemsExist;
        protected System.Web.UI.WebControls.HiddenField uxHiddenField_PreviousWorkAround;
        protected System.Web.UI.WebControls.HiddenField uxHiddenField_CloseRelatedIncidents;
        protected System.Web.UI.WebControls.HiddenField uxHiddenField_ResolutionForIncidents;
        protected System.Web.UI.WebControls.HiddenField uxHiddenField_CloseRelatedProblems;
        protected System.Web.UI.WebControls.HiddenField uxHiddenField_ResolutionForProblems;
        protected System.Web.UI.WebControls.HiddenField uxHiddenField_RoutingComments;
        protected System.Web.UI.WebControls.HiddenField uxHiddenField_SaveDialogWorkHistory;
        protected System.Web.UI.WebControls.HiddenField uxHiddenField_SaveDialogCustomerWorkHistory;
        protected System.Web.UI.WebControls.HiddenField uxHiddenField_ShowSaveDialog;
        protected System.Web.UI.WebControls.HiddenField uxHiddenField_CustomerSource;
        protected System.Web.UI.WebControls.HiddenField uxHiddenField_CustomerSyncKey;
        protected System.Web.UI.WebControls.HiddenField uxHiddenField_TemplateId;
        protected System.Web.UI.WebControls.HiddenField uxHiddenField_WorkflowHierarchyId;
        protected System.Web.UI.WebControls.HiddenField uxHiddenField_LastEscDate;
        protected System.Web.UI.WebControls.HiddenField uxHiddenField_DisplayEscWarningDialog;
        protected System.Web.UI.WebControls.HiddenField uxHiddenField_ClearLoadBalRouteHistory;
        protected System.Web.UI.WebControls.HiddenField uxHiddenField_RelatedChangeIds;
        protected System.Web.UI.WebControls.HiddenField uxHiddenField_RemoveFromHierarchy;
        protected System.Web.UI.WebControls.HiddenField uxHiddenField_OpenChildChangesExist;
        protected System.Web.UI.WebControls.HiddenField uxHiddenField_CloseChildChanges;
        protected System.Web.UI.WebControls.HiddenField uxHiddenField_ResultsForChildChanges;
        protected System.Web.UI.WebControls.HiddenField uxHiddenField_IsWorkflowParent;
        protected System.Web.UI.WebControls.HiddenField uxHiddenField_AssociatedPurchaseIds;
        protected System.Web.UI.WebControls.HiddenField uxHiddenField_NewAssociatedPurchaseIds;
        /// <summary>
        /// Unlike its neighbors this field has no uxHiddenField_ prefix, so its markup ID must be
        /// txtSolutionFromKBASE exactly.
        /// </summary>
        protected System.Web.UI.WebControls.HiddenField txtSolutionFromKBASE;
        protected System.Web.UI.WebControls.HiddenField uxHiddenField_IsCourtesyTicket;
        protected System.Web.UI.WebControls.HiddenField uxHiddenField_RequireCustomNumberOnSave;
        /// <summary>
        /// These server buttons raise the postback events for the matching actions, including the
        /// ones that the HTML toolbar items cannot raise themselves.
        /// </summary>
        protected System.Web.UI.WebControls.Button uxButton_Save;
        protected System.Web.UI.WebControls.Button uxButton_SaveAndClose;
        protected System.Web.UI.WebControls.Button uxButton_Delete;
        protected System.Web.UI.WebControls.Button uxButton_RouteToSelf;
        protected System.Web.UI.WebControls.Button uxButton_Route;
        protected System.Web.UI.WebControls.Button uxButton_RemoveAssignment;
        protected System.Web.UI.WebControls.Button uxButton_RemoveCustomer;
        protected System.Web.UI.WebControls.Button uxButton_CloseAssociatedIncidents;
        protected System.Web.UI.WebControls.Button uxButton_InitiateApprovals;
        #endregion
        #region Properties

        /// <summary>
        /// A private accessor with no checks: it stores and returns the field as given, including
        /// null.
        /// </summary>
        private IApprover SelectedOverrider
        {
            set
            {
                this._selectedOverrider = value;
            }

            get
            {
                return this._selectedOverrider;
            }
        }

        #endregion
        /// <summary>
        /// Lazily computed flag for whether the signed-in rep may edit the change. It reads
        /// CurrentChange, so that change must already be set up before first access. On first read
        /// it may parse the posted group ID and call the change service.
        /// </summary>
        private bool AllowEdit
        {
            get
            {
                // The permission work runs only on the first read. The change service call and
                // role checks then happen at most once per page instance, however often AllowEdit
                // is read.
                if (!allowEditLoaded)
                {
                    // A saved change's stored group, not the posted group field, is checked below.
                    Group changeGroup = this.CurrentChange.IsNew ? new Group(int.Parse(this.uxHiddenField_GroupId.Value)) : Services.ChangeService.Get(this.CurrentChange.Identifier, new ChangeLoadSpan(false) { Group = { Load = true } }).Group;

                    // If this user isn't a changes manager, is not the assigned support rep, is not the author and is not in the group or location the change is for, don't allow the user to edit the change
                    if (!Proxy.CurrentRepProxyService.IsInRole(PermissionRoleTypes.Change_Edit_All) &&
                        !(Proxy.CurrentRepProxyService.IsInRole(PermissionRoleTypes.Change_Edit_My_Assigned) && this.CurrentChange.PreviousAssignee == Proxy.CurrentRepProxyService.SupportRepresentative) &&
                        !(Proxy.CurrentRepProxyService.IsInRole(PermissionRoleTypes.Change_Edit_My_Authored) && this.CurrentChange.Author == Proxy.CurrentRepProxyService.SupportRepresentative) &&
                        !(Proxy.CurrentRepProxyService.IsInRole(PermissionRoleTypes.Change_Edit_My_Groups) && Proxy.CurrentRepProxyService.SupportRepresentative.Groups.Contains(changeGroup)) &&
                        !(Proxy.CurrentRepProxyService.IsInRole(PermissionRoleTypes.Change_Edit_My_Location) && !this.CurrentChange.PreviousAssignee.Location.IsNew && !Proxy.CurrentRepProxyService.SupportRepresentative.Location.IsNew && this.CurrentChange.PreviousAssignee.Location == Proxy.CurrentRepProxyService.SupportRepresentative.Location))
                    {
                        // Reached only when none of the five grants applies. Edit_All alone is
                        // enough. The other four need both the role and a match: the current rep
                        // is the previous assignee or the author, the change's group is among the
                        // rep's groups, or both reps have saved, equal locations. A location that
                        // is still new never satisfies the location grant. For example, a rep who
                        // holds only Change_Edit_My_Authored and is the change's author makes the
                        // fourth clause false, so this line is skipped.
                        _allowEdit = false;
                    }

                    // Set whether or not the flag was changed above, so a granted result is cached
                    // as well as a denied one and the checks are not repeated.
                    allowEditLoaded = true;
                }

                // Returns the cached flag. Within this property it is only ever written to false,
                // so a granted result is whatever value it already held.
                return _allowEdit;
            }
        }

    } // End ChangePage Class    
} // End Fenvolia.cSupport.Web.UI.ChangePages Namespace
