/*
 * Holds the declarations for the incident details page, a partial class derived from
 * LicensedPageBase. It defines composite format strings for the incident's work, audit and
 * related-item histories. It declares the protected server-control fields that the Web Forms
 * markup binds by ID, along with per-request fields and wrapper properties used by the rest of the
 * class. ASP.NET builds a new page object for each request, so these fields reset on every
 * postback. Values that must survive a round trip are carried in the hidden fields instead.
 */
using System.Collections;
using System.Collections.Generic;
using Fenvolia.cSupport.Entities;
using System.Linq;
using System.Security.Policy;
using System.Web.UI;
using Telerik.Web.UI;

namespace Fenvolia.cSupport.Web.UI.IncidentPages
{
	/// <summary>
	///		Represents the details page for incidents.
	/// </summary>
	public partial class IncidentPage : LicensedPageBase
	{
		#region Declarations, Constants, and Properties

		#region Constants

    // incident history messages
    const string HISTORY_INCIDENT_CREATED				                = "- New incident created.";

		/// <summary>
		/// Takes the problem identifier in {0}. Class constants default to private, so only this
		/// class can use any of these strings.
		/// </summary>
		const string HISTORY_INCIDENT_CREATED_FROM_PROBLEM          = "- New incident created from Problem {0}.";
		const string HISTORY_INCIDENT_CREATED_FROM_CHANGE           = "- New incident created from Change {0}.";
		/// <summary>
		/// Needs two arguments, unlike the problem and change variants. Formatting it with "Order"
		/// and "17" gives "- New incident created from Order 17."
		/// </summary>
		const string HISTORY_INCIDENT_CREATED_FROM_PURCHASE         = "- New incident created from {0} {1}.";

		/// <summary>
		/// Together with the next line, this forms an associate/disassociate pair; each takes the
		/// problem identifier in {0}.
		/// </summary>
		const string HISTORY_INCIDENT_ASSOCIATED_WITH_PROBLEM       = "- Incident associated with Problem {0}.";
    const string HISTORY_INCIDENT_DISASSOCIATED_FROM_PROBLEM    = "- Incident disassociated from Problem {0}.";

		/// <summary>
		/// Has no placeholder, so it can be written as is without formatting.
		/// </summary>
		const string HISTORY_INCIDENT_CLOSED				                = "- Incident closed.";

  /// <summary>
  /// Has no placeholder, like the closed and routed messages.
  /// </summary>
  const string HISTORY_INCIDENT_REOPENED				                = "- Incident reopened.";

  const string HISTORY_INCIDENT_AUTO_CLOSED			                = "- Incident auto-closed using a template.";
 
  /// <summary>
  /// Hours go in {0} and minutes in {1}. Formatting it with 1 and 30 gives "- Recorded 1 hour(s)
  /// and 30 minute(s) of time worked." Formatting with fewer than two arguments throws
  /// FormatException.
  /// </summary>
  const string HISTORY_INCIDENT_TIME_WORKED           	        = "- Recorded {0} hour(s) and {1} minute(s) of time worked.";

  /// <summary>
  /// Has no placeholder; the From/To detail of a routing is carried by
  /// AUDIT_HISTORY_ASSIGNEE_CHANGE instead.
  /// </summary>
  const string HISTORY_INCIDENT_ROUTED				                  = "- Incident routed.";

  // audit history messages
  const string AUDIT_HISTORY_CUSTOMER_CHANGE			            = "- Changed Customer <b>From:</b> {0} <b>To:</b> {1}.";
  /// <summary>
  /// The INITIAL_ formats take only the new value in {0}. The matching _CHANGE formats take the old
  /// value in {0} and the new value in {1}.
  /// </summary>
  const string AUDIT_HISTORY_INITIAL_CUSTOMER			            = "- Set Customer <b>To:</b> {0}.";

  /// <summary>
  /// Formatting it with "Hardware" and "Software" gives "- Changed Categorization
  /// &lt;b&gt;From:&lt;/b&gt; Hardware &lt;b&gt;To:&lt;/b&gt; Software." The arguments are placed
  /// as given inside that HTML.
  /// </summary>
  const string AUDIT_HISTORY_CATEGORY_CHANGE			            = "- Changed Categorization <b>From:</b> {0} <b>To:</b> {1}.";
  const string AUDIT_HISTORY_INITIAL_CATEGORY			            = "- Set Categorization <b>To:</b> {0}.";

  /// <summary>
  /// Takes old and new priority values; the initial form on the next line takes only the new one.
  /// </summary>
  const string AUDIT_HISTORY_PRIORITY_CHANGE			            = "- Changed Priority <b>From:</b> {0} <b>To:</b> {1}.";
  const string AUDIT_HISTORY_INITIAL_PRIORITY			            = "- Set Priority <b>To:</b> {0}.";

  /// <summary>
  /// Takes old and new status values in {0} and {1}.
  /// </summary>
  const string AUDIT_HISTORY_STATUS_CHANGE			              = "- Changed Status <b>From:</b> {0} <b>To:</b> {1}.";
  const string AUDIT_HISTORY_INITIAL_STATUS			              = "- Set Status <b>To:</b> {0}.";

  /// <summary>
  /// Despite the ASSIGNEE name, its text reads "Routed incident", so an assignee change appears as
  /// routing in the audit entry.
  /// </summary>
  const string AUDIT_HISTORY_ASSIGNEE_CHANGE			            = "- Routed incident <b>From:</b> {0} <b>To:</b> {1}.";
  /// <summary>
  /// Group changes have From/To text only; no INITIAL_ group format is declared.
  /// </summary>
  const string AUDIT_HISTORY_GROUP_CHANGE				              = "- Changed Group <b>From:</b> {0} <b>To:</b> {1}.";

  /// <summary>
  /// The whole old and new description values are embedded in the entry, so long text produces a
  /// long audit line.
  /// </summary>
  const string AUDIT_HISTORY_DISCRIPTION_CHANGE		            = "- Changed Description <b>From:</b> {0} <b>To:</b> {1}.";
  const string AUDIT_HISTORY_RESOLUTION_CHANGE			          = "- Changed Resolution <b>From:</b> {0} <b>To:</b> {1}.";

  /// <summary>
  /// Uses the same single-value pattern as the other INITIAL_ formats.
  /// </summary>
  const string AUDIT_HISTORY_INITIAL_DISCRIPTION		            = "- Set Description <b>To:</b> {0}.";
  const string AUDIT_HISTORY_INITIAL_RESOLUTION		              = "- Set Resolution <b>To:</b> {0}.";

	/// <summary>
	/// Takes the problem identifier in {0}.
	/// </summary>
	const string AUDIT_HISTORY_INCIDENT_CLOSED_FROM_PROBLEM			= "- Incident closed from Problem {0}.";

  /// <summary>
  /// Together with the next line, this records an asset being added or removed, with the asset text
  /// in {0}.
  /// </summary>
  const string AUDIT_HISTORY_ADD_ASSET							            = "- Added to Assets: {0}.";
  const string AUDIT_HISTORY_REMOVE_ASSET							          = "- Removed from Assets: {0}.";

  /// <summary>
  /// Holds the key name "CustomerID" for a query-string value.
  /// </summary>
  const string CUSTOMER_ID_QUERY_STRING = "CustomerID";

		// not in transaction history...only for audit histories on problems
		const string PROBLEM_AUDIT_INCIDENT_ADDED                       = "- Problem associated with Incident {0}.";
		/// <summary>
		/// The PROBLEM_ and CHANGE_ strings are worded from the related item's side. The
		/// INCIDENT_AUDIT_ strings are worded from the incident's side and end in &lt;br /&gt;, so
		/// several can be joined into one multi-line HTML entry.
		/// </summary>
		const string PROBLEM_AUDIT_INCIDENT_REMOVED                     = "- Problem removed from Incident {0}.";
		const string CHANGE_AUDIT_INCIDENT_REMOVED                      = "- Change removed from Incident {0}.";
		const string INCIDENT_AUDIT_PROBLEM_REMOVED                     = "- Removed from Associated Problems: {0}.<br />";
		const string INCIDENT_AUDIT_CHANGE_REMOVED                      = "- Removed from Associated Changes: {0}.<br />";

		// not in transaction history...only for audit histories on changes
		const string CHANGE_AUDIT_CHANGE_ADDED                          = "- Change associated with Incident {0}.";
		/// <summary>
		/// Ends in &lt;br /&gt; like the other INCIDENT_AUDIT_ strings, so it can be appended to
		/// others.
		/// </summary>
		const string INCIDENT_AUDIT_CHANGE_ADDED                        = "- Added to Associated Changes: {0}.<br />";

		// not in transaction history...only for audit histories on purchases
		const string PURCHASE_AUDIT_PURCHASE_ADDED                      = "- {0} associated with Incident {1}.";
		/// <summary>
		/// Takes the item kind in {0} and the incident identifier in {1}, the same order as
		/// PURCHASE_AUDIT_PURCHASE_ADDED.
		/// </summary>
		const string PURCHASE_AUDIT_PURCHASE_REMOVED                    = "- {0} removed from Incident {1}.";
		/// <summary>
		/// Takes the purchase text in {0} and ends in &lt;br /&gt;.
		/// </summary>
		const string INCIDENT_AUDIT_PURCHASE_ADDED                      = "- Added to Associated Purchases: {0}.<br />";
		const string INCIDENT_AUDIT_PURCHASE_REMOVED                    = "- Removed from Associated Purchases: {0}.<br />";

    #endregion

		#region Controls

    /// <summary>
    /// The framework binds each protected field to the markup control whose ID matches its name.
    /// Renaming only one side leaves the field null at run time.
    /// </summary>
    protected System.Web.UI.HtmlControls.HtmlHead Head1;
    protected System.Web.UI.HtmlControls.HtmlForm frmIncident;
    /// <summary>
    /// ASP.NET AJAX needs exactly one ScriptManager on a page before any UpdatePanel declared below
    /// can do partial postbacks.
    /// </summary>
    protected System.Web.UI.ScriptManager uxScriptManager;

    // Prompt when opening an incident created by this service contract
    protected Fenvolia.Web.UI.WebControls.FenvoliaDialog uxFenvoliaDialog_OpenIncidentsPrompt;
    /// <summary>
    /// Together with the next field, these are the two buttons of the open-incidents prompt dialog
    /// declared above.
    /// </summary>
    protected System.Web.UI.WebControls.Button uxButton_ShowOpenIncidents;
    protected System.Web.UI.WebControls.Button uxButton_HideOpenIncidentsPrompt;

    // Toolbar
    protected System.Web.UI.UpdatePanel uxUpdatePanel_MenuAndToolbar;
    /// <summary>
    /// Holds the toolbar items listed next.
    /// </summary>
    protected System.Web.UI.HtmlControls.HtmlGenericControl uxToolbarContainer;
    /// <summary>
    /// Each toolbar item is a generic HTML element on the server. Setting Visible to false on one
    /// leaves it out of the rendered markup entirely.
    /// </summary>
    protected System.Web.UI.HtmlControls.HtmlGenericControl uxToolbar_Save, uxToolbar_SaveAndClose, uxToolbar_Print, 
        uxToolbar_NewIncident, uxToolbar_NewIncidentSameCustomer, uxToolbar_Separator, 
        uxToolbar_SelectCustomer, uxToolbar_ViewCustomer, uxToolbar_ViewCompany, uxToolbar_CustomerEndSeparator, 
        uxToolbar_Categorize, uxToolbar_Knowledge, uxToolbar_CategoryEndSeparator, 
        uxToolbar_Route, uxToolbar_RouteToSelf, uxToolbar_AddWorkHistory, uxToolbar_UseTemplate, uxToolbar_UseWorkflowTemplate, uxToolbar_Schedule,
        uxToolbar_SelectAsset, uxToolbar_NewAssetScan, uxToolbar_NewSurvey, uxToolbar_NewCorrespondence;

    // Service Contract Notification Bar
    protected System.Web.UI.HtmlControls.HtmlTableRow uxTableRow_ServiceContractNotification;

    // Acknowledgment Notification bar
    protected System.Web.UI.HtmlControls.HtmlTableRow acknowledgmentBar;
    /// <summary>
    /// The acknowledgment bar row and this button are declared as a pair.
    /// </summary>
    protected System.Web.UI.WebControls.Button uxButton_AcknowledgeIncident;

    // Approval Notification bar
    protected System.Web.UI.HtmlControls.HtmlTableRow uxTableRow_ApprovalNotificationBar;
    /// <summary>
    /// Holds the text shown in the approval bar, whose actions are the cancel and close buttons
    /// that follow.
    /// </summary>
    protected System.Web.UI.WebControls.Label uxLabel_ApprovalBarText;
    protected System.Web.UI.WebControls.Button uxButton_CancelApprovals;
    protected System.Web.UI.WebControls.Button uxButton_CloseWindow;

    // Initiate Approval
    protected System.Web.UI.WebControls.DropDownList uxDropDownList_ApprovalActions;
    /// <summary>
    /// Named uxSpan_ApporverOverride in the markup; the field name must match that ID exactly.
    /// </summary>
    protected System.Web.UI.HtmlControls.HtmlGenericControl uxSpan_ApporverOverride;
    protected System.Web.UI.WebControls.Label uxLabel_CurrentApprover;
    protected System.Web.UI.WebControls.DropDownList uxDropDownList_CurrentApprovers;
    protected System.Web.UI.WebControls.ImageButton uxImageButton_ApprovalCommentSpellCheck;
    /// <summary>
    /// Attaches Telerik's spell checker. The ImageButton, RadSpell and TextBox group here mirrors
    /// the short-description group further down.
    /// </summary>
    protected Telerik.Web.UI.RadSpell uxRadSpell_ApprovalComment;
    protected System.Web.UI.WebControls.TextBox uxTextBox_ApprovalComment;
    protected System.Web.UI.WebControls.Button uxButton_CancelSubmitApproval;
	protected System.Web.UI.WebControls.Button uxButton_SubmitApprovals;

    // Details
    protected System.Web.UI.UpdatePanel uxUpdatePanel_Details;
    // Customer Info
    protected System.Web.UI.WebControls.ImageButton uxImageButton_Customer;
    /// <summary>
    /// The customer name is a LinkButton rather than a Label, so clicking it posts back to the
    /// server.
    /// </summary>
    protected System.Web.UI.WebControls.LinkButton uxLinkButton_CustomerName;
    protected System.Web.UI.WebControls.Label uxLabel_CustomerId, uxLabel_CustomerLocation, uxLabel_CustomerDepartment, uxLabel_CustomerCompany;
		protected System.Web.UI.WebControls.Label uxLabel_CustomerPhone;
    protected System.Web.UI.WebControls.LinkButton uxLinkButton_CustomerEmail;
    protected System.Web.UI.WebControls.Label uxLabel_CustomerEmail;
    protected System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_CustomerHistory;
    protected System.Web.UI.WebControls.Label uxLabel_CustomerHistory;
    /// <summary>
    /// Each ticket-state link has a matching count label on the next line, in the same order: open,
    /// suspended, closed, reopened.
    /// </summary>
    protected System.Web.UI.WebControls.LinkButton uxLinkButton_OpenTickets, uxLinkButton_SuspendedTickets, uxLinkButton_ClosedTickets, uxLinkButton_ReopenedTickets;
    protected System.Web.UI.WebControls.Label uxLabel_OpenTicketCount, uxLabel_SuspendedTicketCount, uxLabel_ClosedTicketCount, uxLabel_ReopenedTicketCount;
    // Incident Info
	protected System.Web.UI.HtmlControls.HtmlGenericControl uxDivAlternateNumber;
    /// <summary>
    /// Shows the alternate number as a label, a read-only label or the editable
    /// TextBoxCustomNumber.
    /// </summary>
    protected System.Web.UI.WebControls.Label uxLabelAlternateNumber;
    protected System.Web.UI.WebControls.Label uxLabelAlternateNumberReadOnly;
    protected System.Web.UI.WebControls.TextBox uxTextBoxCustomNumber;
    /// <summary>
    /// Holds the number caption and the number value as two separate labels.
    /// </summary>
    protected System.Web.UI.WebControls.Label uxLabel_NumberLabel, uxLabel_Number;
    protected System.Web.UI.WebControls.Label uxLabel_Status;
    protected System.Web.UI.UpdatePanel uxUpdatePanel_AssigneeInfo;
    /// <summary>
    /// A shared date-display user control.
    /// </summary>
    protected Fenvolia.Common.userControls.DateInfo uxDateInfo;
    protected System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_FollowupDate;
    protected System.Web.UI.WebControls.Label uxLabel_FollowupDate;
    /// <summary>
    /// Telerik's RadDatePicker exposes a nullable SelectedDate, so a blank follow-up date reads
    /// back as null.
    /// </summary>
    protected Telerik.Web.UI.RadDatePicker uxRadDatePicker_FollowupDate;
    protected System.Web.UI.UpdatePanel uxUpdatePanel_EffectiveSla;
    /// <summary>
    /// HiddenField values are strings posted back with the form, so the category text here survives
    /// a postback.
    /// </summary>
    protected System.Web.UI.WebControls.HiddenField uxHiddenField_CategoryText;
    /// <summary>
    /// A shared category picker user control.
    /// </summary>
    protected Fenvolia.Common.userControls.CategorySelect uxCategorySelect;
    protected System.Web.UI.WebControls.Label uxLabel_EffectiveSlaLabel;
    protected System.Web.UI.WebControls.HyperLink uxHyperLink_EffectiveSla;
    // Incident Approval Info
    protected System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_ViewApprovals;
    /// <summary>
    /// Sits inside the ViewApprovals placeholder, so hiding the placeholder also hides the link.
    /// </summary>
    protected System.Web.UI.WebControls.LinkButton uxLinkButton_ViewApprovals;
    // Additional Customers
    protected System.Web.UI.HtmlControls.HtmlGenericControl uxDiv_AdditionalCustomersAndHierarchy;
    protected System.Web.UI.WebControls.LinkButton uxLinkButton_AdditionalCustomers;
    protected System.Web.UI.WebControls.Label uxLabel_AdditionalCustomerCount;
    /// <summary>
    /// Telerik context menu for the additional-customers list.
    /// </summary>
    protected Telerik.Web.UI.RadContextMenu uxRadContextMenu_AdditionalCustomers;
    protected System.Web.UI.WebControls.LinkButton uxLinkButton_ViewHierarchy;
    protected System.Web.UI.WebControls.Button uxButton_AdditionalCustomers;
    // Incident Details
    protected System.Web.UI.HtmlControls.HtmlGenericControl uxDiv_ShortDescription;
    protected System.Web.UI.WebControls.Label uxLabel_ShortDescription;
    protected System.Web.UI.WebControls.ImageButton uxImageButton_ShortDescriptionSpellCheck;
    protected Telerik.Web.UI.RadSpell uxRadSpell_ShortDescription;
		protected System.Web.UI.WebControls.TextBox uxTextBox_ShortDescription;
		protected System.Web.UI.UpdatePanel uxUpdatePanel_RadTabString;
		/// <summary>
		/// The tab strip above the RadMultiPage on the next line. Each RadPageView field below
		/// holds one tab's content, as its section comment names.
		/// </summary>
		protected Telerik.Web.UI.RadTabStrip uxRadTabStrip;
		protected Telerik.Web.UI.RadMultiPage uxRadMultiPage;

    // Details tab
		protected Telerik.Web.UI.RadPageView uxPageView_Details;
		/// <summary>
		/// The description and resolution editors share this one UpdatePanel, so they refresh
		/// together.
		/// </summary>
		protected System.Web.UI.UpdatePanel uxUpdatePanel_EditorFields;
		protected System.Web.UI.WebControls.Label uxLabel_Description;
		protected System.Web.UI.WebControls.ImageButton imgSpellDescription;
		/// <summary>
		/// This type lives in Common.userControls (lower-case u). C# is case-sensitive, so that
		/// namespace is distinct from Common.UserControls used elsewhere in this class.
		/// </summary>
		protected Common.userControls.FENVOLIAEditor uxFenvoliaEditor_Description;
		protected System.Web.UI.WebControls.Label uxLabel_Resolution;
		protected System.Web.UI.WebControls.ImageButton imgSpellResolution;
		protected Common.userControls.FENVOLIAEditor uxFenvoliaEditor_Resolution;
		protected Common.userControls.ExpandField uxExpandField;

    // History tab
		protected Telerik.Web.UI.RadPageView uxPageView_History;
		protected System.Web.UI.UpdatePanel uxUpdatePanel_History;
		/// <summary>
		/// Total time worked is split into separate hour and minute literals.
		/// </summary>
		protected System.Web.UI.WebControls.Label lblTotalTimeWorked;
		protected System.Web.UI.WebControls.Literal ltlTotalTimeWorkedHr;
		protected System.Web.UI.WebControls.Literal ltlTotalTimeWorkedMin;
		protected System.Web.UI.HtmlControls.HtmlAnchor uxExpandHistoryLink;
		protected System.Web.UI.WebControls.LinkButton lbAddWorkHistory,
			uxLinkButton_ViewTimeline;
		/// <summary>
		/// A server-side button declared for refreshing the history view.
		/// </summary>
		protected System.Web.UI.WebControls.Button hiddenHistoryRefreshButton;
		protected System.Web.UI.HtmlControls.HtmlGenericControl idAttachPopup;
		/// <summary>
		/// AjaxControlToolkit's PopupControlExtender attaches a popup panel to a target control on
		/// the client.
		/// </summary>
		protected AjaxControlToolkit.PopupControlExtender historyExtender;
		/// <summary>
		/// A CheckBoxList of history options; each item has its own Selected flag.
		/// </summary>
		protected System.Web.UI.WebControls.CheckBoxList uxHistoryOptionsChkList;
		protected Common.userControls.HistoryViewer uxHistoryViewer;

    // Custom Fields tab
    protected Telerik.Web.UI.RadPageView uxPageView_CustomFields;
    /// <summary>
    /// The unqualified UpdatePanel resolves through the using System.Web.UI directive, the same
    /// type as the fully qualified declarations.
    /// </summary>
    protected UpdatePanel uxUpdatePanel_CustomFields;
    /// <summary>
    /// This control lives in Common.UserControls (upper-case U), which is distinct from
    /// Common.userControls.
    /// </summary>
    protected Common.UserControls.CustomFields customFields;

    // Assets tab
    protected Telerik.Web.UI.RadPageView uxPageView_Assets;
    protected UpdatePanel uxUpdatePanel_Assets;
    /// <summary>
    /// Web.Common is a partial namespace name that C# resolves by searching the enclosing
    /// namespaces outward.
    /// </summary>
    protected Web.Common.userControls.AssetViewer uxAssetViewer;

    // Asset Scans tab
    protected Telerik.Web.UI.RadPageView uxPageView_Scans;
    protected UpdatePanel uxUpdatePanel_Scans;
    /// <summary>
    /// The asset scan viewer for the Asset Scans tab.
    /// </summary>
    protected Web.Common.userControls.AssetScanViewer uxAssetScanViewer;

    // Others to Notify tab
    protected Telerik.Web.UI.RadPageView uxPageView_OthersToNotify;
    /// <summary>
    /// The others-to-notify tab panel; the control it shows is uxOthersToNotify_Incident, declared
    /// with the buttons.
    /// </summary>
    protected System.Web.UI.UpdatePanel uxUpdatePanel_OthersToNotify;

    // Applications Attachments tab
    protected Telerik.Web.UI.RadPageView uxPageView_Attachments;
    /// <summary>
    /// The attachments tab panel; uxWorkItemAttachments is declared later with the other controls.
    /// </summary>
    protected System.Web.UI.UpdatePanel uxUpdatePanel_Attachments;

    // Associated Work Items tab
    protected Telerik.Web.UI.RadPageView uxPageView_AssociatedWorkItems;
    protected System.Web.UI.UpdatePanel uxUpdatePanel_AssociatedWorkItems;
    /// <summary>
    /// Together with the label on the next line, these sit above the work-item associate links.
    /// </summary>
    protected System.Web.UI.WebControls.LinkButton uxLinkButton_DisassociateWorkItems;
    protected System.Web.UI.WebControls.Label uxLabel_AssociateWorkItems;
    /// <summary>
    /// Problems, changes and purchases each use the same five controls: an Open placeholder, a New
    /// link, a Separator placeholder, an Existing link and a Close placeholder.
    /// </summary>
    protected System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_ProblemOpen;
    protected System.Web.UI.WebControls.LinkButton uxLinkButton_AssociateNewProblem;
    protected System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_ProblemSeparator;
    protected System.Web.UI.WebControls.LinkButton uxLinkButton_AssociateExistingProblem;
    protected System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_ProblemClose;
    /// <summary>
    /// Follows the same Open/New/Separator/Existing/Close pattern as the problem group.
    /// </summary>
    protected System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_ChangeOpen;
    protected System.Web.UI.WebControls.LinkButton uxLinkButton_AssociateNewChange;
    protected System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_ChangeSeparator;
    protected System.Web.UI.WebControls.LinkButton uxLinkButton_AssociateExistingChange;
    protected System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_ChangeClose;
    /// <summary>
    /// Follows the same five-control pattern for purchases.
    /// </summary>
    protected System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_PurchaseOpen;
    protected System.Web.UI.WebControls.LinkButton uxLinkButton_AssociateNewPurchase;
    protected System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_PurchaseSeparator;
    protected System.Web.UI.WebControls.LinkButton uxLinkButton_AssociateExistingPurchase;
    protected System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_PurchaseClose;
    protected System.Web.UI.HtmlControls.HtmlGenericControl uxDiv_AssociatedWorkItemsGrid;
    /// <summary>
    /// The associated work items grid, fed by the ObjectDataSource on the next line.
    /// </summary>
    protected Fenvolia.Web.UI.WebControls.FenvoliaGridView uxGridView_AssociatedWorkItems;
    /// <summary>
    /// An ObjectDataSource calls a select method on a business object when the bound grid
    /// data-binds.
    /// </summary>
    protected System.Web.UI.WebControls.ObjectDataSource uxObjectDataSource_AssociatedWorkItems;
    protected System.Web.UI.WebControls.Label uxLabel_DenotesSource;
    /// <summary>
    /// A WebControls HiddenField, while the next field is an HtmlControls HtmlInputHidden. Both
    /// post their value back with the form.
    /// </summary>
    protected System.Web.UI.WebControls.HiddenField txtProblemIdFromCategory;
	protected System.Web.UI.HtmlControls.HtmlInputHidden txtCreatedFromProblemNumber;
	/// <summary>
	/// The refresh link for the associated work items.
	/// </summary>
	protected System.Web.UI.WebControls.LinkButton uxLinkButton_RefreshAssociated;

    // Approval Info tab
		protected Telerik.Web.UI.RadPageView uxPageView_ApprovalGraph;
		/// <summary>
		/// The approval graph tab panel, with its expand link and Silverlight host below.
		/// </summary>
		protected System.Web.UI.UpdatePanel uxUpdatePanel_ApprovalGraph;
		protected System.Web.UI.HtmlControls.HtmlAnchor uxExpandApprovalHistoryLink;
		protected System.Web.UI.HtmlControls.HtmlGenericControl uxDiv_Silverlight;
		/// <summary>
		/// The Silverlight host control for the approval graph.
		/// </summary>
		protected System.Web.UI.SilverlightControls.Silverlight uxSilverlight_ApprovalGraph;

    // Configuration Items tab
		protected Telerik.Web.UI.RadPageView uxPageView_ConfigurationItems;
		/// <summary>
		/// Configuration items are shown by a single user control with no UpdatePanel field of
		/// their own.
		/// </summary>
		protected Common.UserControls.AssociatedConfigurationItems uxAssociatedConfigurationItems;

    // Other Hidden fields
    protected System.Web.UI.UpdatePanel uxUpdatePanel_HiddenFields;
    /// <summary>
    /// Each HiddenField.Value is a string posted back with the form. Ids, counts, flags and dates
    /// kept here must be parsed on every read.
    /// </summary>
    protected System.Web.UI.WebControls.HiddenField uxHiddenField_Identifier, uxHiddenField_Number, uxHiddenField_Guid, uxHiddenField_AssigneeId, uxHiddenField_AuthorId, uxHiddenField_PreviousAssigneeId;
    /// <summary>
    /// A new page object is created per request, so any earlier value compared on a later postback
    /// has to come back in a posted field like these.
    /// </summary>
    protected System.Web.UI.WebControls.HiddenField uxHiddenField_PreviousStatusId, uxHiddenField_PreviousPriority, uxHiddenField_ServiceContractId, uxHiddenField_ApplyTimeWorkedToServiceContract;
    protected System.Web.UI.WebControls.HiddenField uxHiddenField_CreatedDate, uxHiddenField_TimeWorkedMin, uxHiddenField_TimeWorkedHr, uxHiddenField_ModifiedById, uxHiddenField_ClosedDate, uxHiddenField_FollowupDate, uxHiddenField_ClosedBy;
    protected System.Web.UI.WebControls.HiddenField uxHiddenField_CustomerId, uxHiddenField_CompanyId, uxHiddenField_EffectiveSLAId, uxHiddenField_PreviousCategoryId, uxHiddenField_GroupId, uxHiddenField_SourceIncidentId, uxHiddenField_SourceChangeId;
    protected System.Web.UI.WebControls.HiddenField uxHiddenField_PromptOnClose, uxHiddenField_OpenRelatedIncidentsExist, uxHiddenField_IsWorkflowParent;
    /// <summary>
    /// Escalation counts and the last escalation date are also kept as strings.
    /// </summary>
    protected System.Web.UI.WebControls.HiddenField uxHiddenField_MissedEmergencyEscalationsCount, uxHiddenField_EscalationsCount, uxHiddenField_ChildTicketResolutions, uxHiddenField_RequireCustomNumberOnSave;
    protected System.Web.UI.WebControls.HiddenField uxHiddenField_RightAnswerOptions, uxHiddenField_TemplateId, uxHiddenField_RoutingComments, uxHiddenField_LastEscalationDate;
    protected System.Web.UI.WebControls.HiddenField uxHiddenField_RouteCount, uxHiddenField_CustomerSource, uxHiddenField_CustomerSyncKey;
    /// <summary>
    /// State for the save dialog and its optional work-history and knowledge-base entries.
    /// </summary>
    protected System.Web.UI.WebControls.HiddenField uxHiddenField_ShowSaveDialog, uxHiddenField_ShowSaveToKbaseOption, uxHiddenField_SaveDialogWorkHistory, uxHiddenField_SaveDialogCustomerWorkHistory, uxHiddenField_SaveKbaseEntry, uxHiddenField_ClearLoadBalRouteHistory;
    protected System.Web.UI.WebControls.HiddenField txtSolutionFromKBASE;
    protected System.Web.UI.WebControls.HiddenField uxHiddenField_DisabledDescription, uxHiddenField_DisabledResolution, uxHiddenField_ShortDescriptionRequired;
    /// <summary>
    /// Schedule settings are spread over these hidden fields and the next line's.
    /// </summary>
    protected System.Web.UI.WebControls.HiddenField uxHiddenField_ScheduleType, uxHiddenField_StartDate, uxHiddenField_WarningInterval, uxHiddenField_GenerationInterval, uxHiddenField_EndAfter, uxHiddenField_EndDate;
    protected System.Web.UI.WebControls.HiddenField uxHiddenField_RecurrenceType, uxHiddenField_OccuranceCount, uxHiddenField_ScheduleData1, uxHiddenField_ScheduleData2, uxHiddenField_ScheduleData3;
    /// <summary>
    /// Status identifiers plus the close-from-problem markers.
    /// </summary>
    protected System.Web.UI.WebControls.HiddenField uxHiddenField_StatusIdentifier, uxHiddenField_CloseStatusIdentifier, uxHiddenField_LastStatus, uxHiddenField_IndexProblemCloseStatus, uxHiddenField_ClosedFromProblem;
    /// <summary>
    /// Existing and newly added change and purchase ids are kept in separate fields.
    /// </summary>
    protected System.Web.UI.WebControls.HiddenField uxHiddenField_AssociatedChangeIds, uxHiddenField_NewAssociatedChangeIds, uxHiddenField_AssociatedPurchaseIds, uxHiddenField_NewAssociatedPurchaseIds;
    protected System.Web.UI.WebControls.HiddenField uxHiddenField_AllowImages, uxHiddenField_DisplayEscWarningAlert, uxHiddenField_DeleteRelationshipAction, uxHiddenField_RelatedIncidentIds;
    /// <summary>
    /// Courtesy-ticket flag, a string like the others.
    /// </summary>
    protected System.Web.UI.WebControls.HiddenField uxHiddenField_IsCourtesyTicket;
    protected System.Web.UI.WebControls.HiddenField uxHiddenField_AltNumberLabel;

    // Buttons
		protected System.Web.UI.WebControls.Button uxButton_Save;
		protected System.Web.UI.WebControls.Button uxButton_SaveAndClose;
		protected System.Web.UI.WebControls.Button uxButton_RouteToSelf;
		protected System.Web.UI.WebControls.Button uxButton_Route;
		protected System.Web.UI.WebControls.Button uxButton_InitiateApprovals;
    /// <summary>
    /// The others-to-notify user control, hosted on the others-to-notify tab.
    /// </summary>
    protected Common.UserControls.OthersToNotify uxOthersToNotify_Incident;

    // Controls
    protected Web.UI.WebControls.IncidentStatusDropDownList uxDropDownList_IncidentStatus;
		/// <summary>
		/// Urgency, impact and priority are chosen together through this one
		/// UrgencyImpactPrioritySelect control.
		/// </summary>
		protected Fenvolia.Common.userControls.UrgencyImpactPrioritySelect uxUIP_Select;
		protected Web.UI.WebControls.FenvoliaRadMenu uxRadMenu;
		protected Fenvolia.Common.userControls.AssigneeInfo uxAssigneeInfo;
		protected Fenvolia.Common.userControls.WorkItemAttachments uxWorkItemAttachments;
		/// <summary>
		/// Shows the service contract information for the incident.
		/// </summary>
		protected Common.UserControls.ServiceContractInfo uxServiceContractInfo;

    /// <summary>
    /// A save dialog user control, resolved from the UserControls namespace relative to this one.
    /// </summary>
    protected UserControls.Save uxIncidentSaveDialog;
	/// <summary>
	/// Holds the template's auto-close value as a string.
	/// </summary>
	protected System.Web.UI.WebControls.HiddenField uxHiddenField_TemplateIsAutoClose;
    #endregion  //Controls

		#region Fields

		// Declarations
		Queue m_queWorkHistory;         // Stores the formatted work history for the transactional history
		/// <summary>
		/// The non-generic System.Collections.Queue stores object items that need casting when
		/// dequeued. Dequeue on an empty queue throws InvalidOperationException. All five queues
		/// have no initializer, so each is null until constructed.
		/// </summary>
		Queue m_queNonEditableWorkHistory;
    Queue m_queCustomerWorkHistory; // stores the formatted formatted work history for the customer history
    Queue m_queAuditHistory;        // stores the formatted formatted work history for the audit history
    Queue m_queSystemCustomerWorkHistory;  //Stores queue of system messages of customer history. COR-1308
    /// <summary>
    /// View-scope flags; they have no initializer, so they are false until assigned in each
    /// request.
    /// </summary>
    bool m_ViewMyAssignedIncidents, m_ViewMyAuthoredIncidents, m_ViewMyGroupsIncidents, m_ViewMyLocationIncidents, m_ViewAllIncidents;
    /// <summary>
    /// False until assigned.
    /// </summary>
    bool m_ViewCustomers;
    /// <summary>
    /// False until assigned.
    /// </summary>
    bool m_ViewAssets;

    // added/private - to keep track of allow/edit loaded
    bool allowEditLoaded = false;

    // CORE-4239 keep track of esc firing while saving
    bool escOccurred = false;

		// Custom Number orig number when using auto numbers but override type.
		private IncidentCustomNumberConfig customNumberConfig;

    /// <summary>
    /// Backing field for SelectedOverrider; it is null until set.
    /// </summary>
    private IApprover _selectedOverrider;
    /// <summary>
    /// Backing field for PreviousStatus.
    /// </summary>
    private IncidentStatus _previousStatus;
    /// <summary>
    /// Has no initializer, so it stays null until assigned.
    /// </summary>
    private Incident _currentIncident;
    /// <summary>
    /// Null until assigned.
    /// </summary>
    private ServiceLevelAgreement _previousEffectiveSla;
    /// <summary>
    /// False by default.
    /// </summary>
    private bool _hasAdditionalCustomers;

    #endregion  //Fields

    #region Properties

    /// <summary>
    /// A plain wrapper with no validation, so null can be stored and read back.
    /// </summary>
    private IApprover SelectedOverrider
    {
      get { return _selectedOverrider; }
      set { _selectedOverrider = value; }
    }

    /// <summary>
    /// A plain wrapper with no checks. Like every field here, its value lasts only for the current
    /// request.
    /// </summary>
    private IncidentStatus PreviousStatus
    {
      get { return _previousStatus; }
      set { _previousStatus = value; }
    }

    #endregion

		#endregion //Declarations, Constants, and Properties

	}
}
