/*
 * Declares the members of the purchase page, a partial class that derives from LicensedPageBase:
 * text templates for history and audit entries, cached work-item entities, per-request flags, and
 * one protected field per server control. The templates take their values through {0} and {1}
 * composite-format placeholders. Every "Added to" and "Removed from" template ends in an HTML line
 * break, so several can be joined into one block. Entity and flag fields start at null or false on
 * every request, because Web Forms builds a new page instance for each request, while the hidden
 * fields carry values between postbacks.
 */
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.SilverlightControls;
using System.Web.UI.WebControls;
using Fenvolia.cSupport;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Web.UI.Common.userControls;
using Fenvolia.Web.UI.WebControls;
using Telerik.Web.UI;
using System.Security.Cryptography;
using Fenvolia.Common.userControls;
using Fenvolia.cSupport.Workflow;
using System.Web.Script.Serialization;
using Fenvolia.cSupport.Web.UI.Common.UserControls;
using Fenvolia.cSupport.Web.UI.WebControls;
using AjaxControlToolkit;

namespace Fenvolia.cSupport.Web.UI.PurchasePages
{
    public partial class PurchasePage : LicensedPageBase
    {
        #region Constants

        /// <summary>
        /// Only this template has no placeholder. The four "created from" variants below take one
        /// value as {0}; for example, formatting the Incident variant with 42 gives "- New purchase
        /// request created from Incident 42.".
        /// </summary>
        private const string HISTORY_PURCHASE_CREATED = "- New purchase request created.";
        private const string HISTORY_PURCHASE_CREATED_FROM_INCIDENT = "- New purchase request created from Incident {0}.";
        private const string HISTORY_PURCHASE_CREATED_FROM_CHANGE = "- New purchase request created from Change {0}.";
        private const string HISTORY_PURCHASE_CREATED_FROM_PROBLEM = "- New purchase request created from Problem {0}.";
        private const string HISTORY_PURCHASE_CREATED_FROM_ASSET = "- New purchase request created from Asset {0}.";
        /// <summary>
        /// Hours come first and minutes second; formatting with 2 and 30 gives "- Recorded 2
        /// hour(s) and 30 minute(s) of time worked.". Swapping the arguments swaps the units in the
        /// text without raising an error.
        /// </summary>
        private const string HISTORY_PURCHASE_TIME_WORKED = "- Recorded {0} hour(s) and {1} minute(s) of time worked.";

        /// <summary>
        /// The incident, problem and change groups each pair two kinds of template. The first kind
        /// takes two values, written with a space between them and no trailing break. The
        /// "Associated Incidents/Problems/Changes" kind takes one value and ends in "&lt;br /&gt;",
        /// so it is HTML meant to be appended to other audit lines.
        /// </summary>
        private const string INCIDENT_AUDIT_INCIDENT_ADDED = "- Incident associated with {0} {1}.";
        private const string INCIDENT_AUDIT_INCIDENT_REMOVED = "- Incident removed from {0} {1}.";
        private const string PURCHASE_AUDIT_INCIDENT_ADDED = "- Added to Associated Incidents: {0}.<br />";
        private const string PURCHASE_AUDIT_INCIDENT_REMOVED = "- Removed from Associated Incidents: {0}.<br />";

        // Problem
        private const string PROBLEM_AUDIT_PROBLEM_ADDED = "- Problem associated with {0} {1}.";
        private const string PROBLEM_AUDIT_PROBLEM_REMOVED = "- Problem removed from {0} {1}.";
        private const string PURCHASE_AUDIT_PROBLEM_ADDED = "- Added to Associated Problems: {0}.<br />";
        private const string PURCHASE_AUDIT_PROBLEM_REMOVED = "- Removed from Associated Problems: {0}.<br />";

        // Change
        private const string CHANGE_AUDIT_CHANGE_ADDED = "- Change associated with {0} {1}.";
        private const string CHANGE_AUDIT_CHANGE_REMOVED = "- Change removed from {0} {1}.";
        private const string PURCHASE_AUDIT_CHANGE_ADDED = "- Added to Associated Changes: {0}.<br />";
        private const string PURCHASE_AUDIT_CHANGE_REMOVED = "- Removed from Associated Changes: {0}.<br />";

        // Purchase
        private const string PURCHASE_AUDIT_PURCHASE_REMOVED = "- Purchase removed from {0} {1}.";
        /// <summary>
        /// PURCHASES_AUDIT_PURCHASE_REMOVED differs from PURCHASE_AUDIT_PURCHASE_REMOVED by one
        /// letter. It takes one value and ends in a line break, while the other takes two values
        /// and has none, so choosing the wrong one changes both the argument count and the layout.
        /// </summary>
        private const string PURCHASES_AUDIT_PURCHASE_REMOVED = "- Removed from Associated Purchases: {0}.<br />";
        private const string PURCHASE_AUDIT_PRODUCT_ADDED = "- Added to Line Items: {0}.<br />";
        /// <summary>
        /// {0} is the line item and {1} follows a line break. When rendered as HTML, the change
        /// details start on their own line, and any breaks inside {1} are kept as they are.
        /// </summary>
        private const string PURCHASE_AUDIT_PRODUCT_MODIFIED = "- Line Item {0} modified:<br />{1}";

        #endregion

        #region Global Variables

        /// <summary>
        /// All five start as null, which C# would also give them by default. A page instance lives
        /// for a single request, so whatever these hold is lost at the next postback unless it is
        /// written to view state, session or a form field.
        /// </summary>
        private Purchase _currentPurchase = null;
        private Incident _sourceIncident = null;
        private Problem _sourceProblem = null;
        private Change _sourceChange = null;
        private Asset _sourceAsset = null;

        /// <summary>
        /// These controls are declared here rather than in the Controls region. Like the others,
        /// they are protected so that the class generated from the markup can assign the controls
        /// whose IDs match these names.
        /// </summary>
        protected PurchaseStatusDropDownList uxDropDownList_PurchaseStatus;
        protected FenvoliaRadMenu uxRadMenu;
        protected CustomerOrCompanyOrRepInfo uxRecipientInfo;
        protected CustomerOrCompanyOrRepInfo uxRequestedByInfo;
        protected CustomerOrCompanyOrRepInfo uxBillToInfo;
        protected UserControls.SavePurchase uxSaveDialog;
        protected Fenvolia.Common.userControls.WorkItemAttachments uxWorkItemAttachments;

        #endregion

        /// <summary>
        /// Two flags declared on one line. Both default to false on every request.
        /// </summary>
        private bool m_ViewPurchaseOrders; private bool m_ViewPurchaseRequests;
        /// <summary>
        /// Set to false explicitly. Like every instance field here, it goes back to this value
        /// whenever a new page instance is created for a request.
        /// </summary>
        private bool allowEditLoaded = false;
        private PurchaseStatus _previousStatus;
        private IApprover _selectedOverrider;
        /// <summary>
        /// Starts false on each request, so a handled state from an earlier postback does not carry
        /// over.
        /// </summary>
        private bool _saveDialogHandled = false;
        /// <summary>
        /// Null until assigned. Nothing here initialises it.
        /// </summary>
        private PurchaseCustomNumberConfig customNumberConfig;

        #region Controls

        /// <summary>
        /// In Web Forms, the page class built from the markup derives from this class and assigns
        /// each control to the protected field whose name matches the control's ID. Renaming a
        /// field without changing the ID leaves that field null.
        /// </summary>
        protected HtmlForm form1;
        protected ScriptManager ScriptManager;
        protected RadStyleSheetManager uxRadStyleSheetManager;
        protected Fenvolia.cSupport.Web.UI.Common.userControls.ServiceHierarchyDialog uxServiceHierarchyDialog;
        protected UpdatePanel updatePanel_MenuAndToolbar;
        protected HtmlGenericControl uxToolbar_Save;
        protected HtmlGenericControl uxToolbar_SaveAndClose;
        protected HtmlGenericControl uxToolbar_Print;
        protected HtmlGenericControl uxToolbar_NewPurchase;
        protected HtmlGenericControl uxToolbar_AddWorkHistory;
        protected HtmlGenericControl uxToolbar_UseTemplate;
        protected HtmlGenericControl uxToolbar_SelectAsset;
        protected HtmlGenericControl uxToolbar_NewCorrespondence;
        /// <summary>
        /// Approval area. It holds an action list, a current-approver list, a comment box with a
        /// spellchecker, and submit and cancel buttons.
        /// </summary>
        protected HtmlTable uxTable_ApprovalActions;
        protected Label uxLabel_ApprovalBarText;
        protected Button uxButton_CancelApprovals;
        protected Button uxButton_CloseWindow;
        protected DropDownList uxDropDownList_ApprovalActions;
        protected HtmlGenericControl uxSpan_ApporverOverride;
        protected Label uxLabel_CurrentApprover;
        protected DropDownList uxDropDownList_CurrentApprovers;
        protected ImageButton uxImageButton_ApprovalCommentSpellCheck;
        protected RadSpell uxRadSpell_ApprovalComment;
        protected TextBox uxTextBox_ApprovalComment;
        protected Button uxButton_CancelSubmitApproval;
        protected Button uxButton_SubmitApprovals;
        protected UpdatePanel UpdatePanel1;
        protected Fenvolia.Common.userControls.AssigneeInfo uxAssigneeInfo;
        protected HtmlGenericControl uxDivAlternateNumber;
        protected Label uxLabelAlternateNumber;
        protected Label uxLabelAlternateNumberReadOnly;
        protected TextBox uxTextBoxCustomNumber;
        protected Label uxLabel_PurchaseNumberLabel;
        protected Label uxLabel_PurchaseNumber;
        protected Label uxLabel_ChangeStatus;
        protected Label uxLabel_RequestNumber;
        protected TextBox uxTextBox_RequestNumber;
        protected Fenvolia.Common.userControls.DateInfo uxDateInfo;
        protected Fenvolia.cSupport.Web.UI.Common.UserControls.CostCenterSelect uxCostCenterSelect;
        protected PlaceHolder uxPlaceHolder_AssociatedCost;
        protected Label uxLabel_AssociatedCostLabel;
        protected Label uxLabel_AssociatedCost;
        protected PlaceHolder uxPlaceHolder_ViewApprovals;
        protected LinkButton uxLinkButton_ViewApprovals;
        protected PlaceHolder uxPlaceHolder_ViewServiceHierarchy;
        protected LinkButton uxLinkButton_ViewServiceHierarchy;
        protected Label uxLabel_ShortDescription;
        protected ImageButton uxImageButton_ShortDescriptionSpellCheck;
        protected RadSpell uxRadSpell_ShortDescription;
        protected TextBox uxTextBox_ShortDescription;
        protected UpdatePanel uxUpdatePanel_RadTabString;
        /// <summary>
        /// A Telerik tab strip and a multi-page container. The seven RadPageView fields that follow
        /// are named Details, History, CustomFields, Attachments, AssociatedWorkItems, Assets and
        /// ApprovalGraph.
        /// </summary>
        protected RadTabStrip uxRadTabStrip;
        protected RadMultiPage uxRadMultiPage;
        protected RadPageView uxPageView_Details;
        protected Label uxLabel_Comments;
        protected ImageButton imgSpellComments;
        protected Fenvolia.cSupport.Web.UI.Common.userControls.FENVOLIAEditor uxFenvoliaEditor_Comments;
        protected Fenvolia.cSupport.Web.UI.Common.UserControls.PurchaseProductViewer uxPurchaseProductViewer;
        protected Fenvolia.cSupport.Web.UI.Common.userControls.ExpandField uxExpandField;
        protected RadPageView uxPageView_History;
        protected UpdatePanel UpdatePanel_History;
        protected Label lblTotalTimeWorked;
        protected Literal ltlTotalTimeWorkedHr;
        protected Literal ltlTotalTimeWorkedMin;
        protected HtmlAnchor uxExpandHistoryLink;
        protected LinkButton lbAddWorkHistory;
        protected Button hiddenHistoryRefreshButton;
        protected HtmlGenericControl idAttachPopup;
        /// <summary>
        /// PopupControlExtender comes from AjaxControlToolkit, imported above, and attaches a
        /// client-side popup to a target control.
        /// </summary>
        protected PopupControlExtender historyExtender;
        protected CheckBoxList uxHistoryOptionsChkList;
        protected Fenvolia.cSupport.Web.UI.Common.userControls.HistoryViewer uxHistoryViewer;
        protected RadPageView uxPageView_CustomFields;
        protected UpdatePanel updatePanel_CustomFields;
        protected Fenvolia.cSupport.Web.UI.Common.UserControls.CustomFields customFields;
        protected RadPageView uxPageView_Attachments;
        protected UpdatePanel updatePanel_Attachments;
        protected RadPageView uxPageView_AssociatedWorkItems;
        protected UpdatePanel updatePanel_AssociatedWorkItems;
        protected LinkButton uxLinkButton_RemoveAssociatedWorkItems;
        protected Label uxLabel_AssociateWorkItems;
        /// <summary>
        /// Incidents, problems and changes each get the same five controls in order: an Open
        /// placeholder, a link for a new item, a Separator placeholder, a link for an existing
        /// item, and a Close placeholder.
        /// </summary>
        protected PlaceHolder uxPlaceHolder_IncidentOpen;
        protected LinkButton uxLinkButton_AssociateNewIncident;
        protected PlaceHolder uxPlaceHolder_IncidentSeparator;
        protected LinkButton uxLinkButton_AssociateExistingIncident;
        protected PlaceHolder uxPlaceHolder_IncidentClose;
        protected PlaceHolder uxPlaceHolder_ProblemOpen;
        protected LinkButton uxLinkButton_AssociateNewProblem;
        protected PlaceHolder uxPlaceHolder_ProblemSeparator;
        protected LinkButton uxLinkButton_AssociateExistingProblem;
        protected PlaceHolder uxPlaceHolder_ProblemClose;
        protected PlaceHolder uxPlaceHolder_ChangeOpen;
        protected LinkButton uxLinkButton_AssociateNewChange;
        protected PlaceHolder uxPlaceHolder_ChangeSeparator;
        protected LinkButton uxLinkButton_AssociateExistingChange;
        protected PlaceHolder uxPlaceHolder_ChangeClose;
        protected LinkButton uxLinkButton_RefreshAssociated;
        protected HtmlGenericControl uxDiv_AssociatedWorkItemsGrid;
        protected FenvoliaGridView uxGridView_AssociatedWorkItems;
        protected ObjectDataSource uxObjectDataSource_AssociatedWorkItems;
        protected Label uxLabel_DenotesSource;
        protected RadPageView uxPageView_Assets;
        protected UpdatePanel updatePanel_AssetFrame;
        protected Fenvolia.cSupport.Web.Common.userControls.AssetViewer uxAssetViewer;
        protected RadPageView uxPageView_ApprovalGraph;
        protected UpdatePanel uxUpdatePanel_ApprovalGraph;
        protected HtmlAnchor uxExpandApprovalHistoryLink;
        protected HtmlGenericControl uxDiv_Silverlight;
        /// <summary>
        /// This control type comes from System.Web.UI.SilverlightControls, imported above.
        /// </summary>
        protected Silverlight uxSilverlight_ApprovalGraph;
        protected UpdatePanel uxUpdatePanel_HiddenFields;
        /// <summary>
        /// A HiddenField's Value is posted back with the form and restored on the next request,
        /// which lets state outlive the page instance. Value is always a string, so identifiers,
        /// dates and times read from these fields have to be parsed.
        /// </summary>
        protected HiddenField uxHiddenField_Identifier;
        protected HiddenField uxHiddenField_Number;
        protected HiddenField uxHiddenField_CreatedDate;
        protected HiddenField uxHiddenField_ModifiedById;
        protected HiddenField uxHiddenField_ClosedDate;
        protected HiddenField uxHiddenField_ClosedBy;
        protected HiddenField uxHiddenField_PreviousStatusId;
        /// <summary>
        /// Minutes and hours are kept in two separate string fields rather than one combined value.
        /// </summary>
        protected HiddenField uxHiddenField_TimeWorkedMin;
        protected HiddenField uxHiddenField_TimeWorkedHr;
        protected HiddenField uxHiddenField_AuthorId;
        protected HiddenField uxHiddenField_SaveDialogWorkHistory;
        protected HiddenField uxHiddenField_SaveDialogCustomerWorkHistory;
        protected HiddenField uxHiddenField_CostCenterId;
        protected HiddenField uxHiddenField_JobFunctionId;
        protected HiddenField uxHiddenField_SourceIncidentId;
        protected HiddenField uxHiddenField_SourceProblemId;
        protected HiddenField uxHiddenField_SourceChangeId;
        protected HiddenField uxHiddenField_SourceAssetId;
        protected HiddenField uxHiddenField_VendorProductId;
        protected HiddenField uxHiddenField_VendorRate;
        protected HiddenField uxHiddenField_PurchaseProductId;
        /// <summary>
        /// Incidents, problems and changes each have an Associated and a NewAssociated field.
        /// Because each field holds a single string, any list of identifiers has to be packed into
        /// that one value.
        /// </summary>
        protected HiddenField uxHiddenField_AssociatedIncidentIds;
        protected HiddenField uxHiddenField_NewAssociatedIncidentIds;
        protected HiddenField uxHiddenField_AssociatedProblemIds;
        protected HiddenField uxHiddenField_NewAssociatedProblemIds;
        protected HiddenField uxHiddenField_AssociatedChangeIds;
        protected HiddenField uxHiddenField_NewAssociatedChangeIds;
        /// <summary>
        /// Requested-by, recipient and bill-to each get three fields: a customer ID, a customer
        /// company ID and a rep ID. These mirror the three CustomerOrCompanyOrRepInfo controls
        /// declared earlier.
        /// </summary>
        protected HiddenField uxHiddenField_CustomerRequestedById;
        protected HiddenField uxHiddenField_CustomerRequestedByCompanyId;
        protected HiddenField uxHiddenField_RepRequestedById;
        protected HiddenField uxHiddenField_CustomerRecipientId;
        protected HiddenField uxHiddenField_CustomerRecipientCompanyId;
        protected HiddenField uxHiddenField_RepRecipientId;
        protected HiddenField uxHiddenField_CustomerBillToId;
        protected HiddenField uxHiddenField_CustomerBillToCompanyId;
        protected HiddenField uxHiddenField_RepBillToId;
        protected HiddenField uxHiddenField_AllReceived;
        protected HiddenField uxHiddenField_ClosePurchase;
        protected HiddenField uxHiddenField_TemplateId;
        protected HiddenField uxHiddenField_LineItemCount;
        protected HiddenField uxHiddenField_ShowSaveDialog;
        protected HiddenField uxHiddenField_PurchaseProductIdFromWorkHistory;
        protected HiddenField uxHiddenField_RequireCustomNumberOnSave;
        protected HiddenField uxHiddenField_CloseWindow;
        /// <summary>
        /// A Button posts its form back when clicked, so the hidden fields above reach the server
        /// in the same request as the click.
        /// </summary>
        protected Button uxButton_Save;
        protected Button uxButton_SaveAndClose;
        protected Button uxButton_Delete;
        protected Button uxButton_InitiateApprovals;
        /// <summary>
        /// There is one remove button for each of the recipient, requested-by and bill-to parties,
        /// matching the three groups of hidden ID fields.
        /// </summary>
        protected Button uxButton_RemoveRecipient;
        protected Button uxButton_RemoveRequestedBy;
        protected Button uxButton_RemoveBillTo;

        #endregion
	}
}
