/*
 * Declares part of the problem edit page: the audit and history text templates it formats, the
 * problem and source incident, change or purchase it works on, the server controls bound from
 * markup, and the hidden fields that carry state across postbacks. AllowEdit decides whether the
 * current support rep may edit CurrentProblem by walking the edit roles from broadest to
 * narrowest. For an existing problem it checks the stored group. The answer is cached through
 * allowEditLoaded, so the first read fixes the result for the rest of the request, and
 * CurrentProblem must already be available before that read.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using mivaTix.Framework.Web;

using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;

using Fenvolia.cSupport.Web.Common;
using Fenvolia.cSupport.Web.UI.Common.userControls;

namespace Fenvolia.cSupport.Web.UI.ProblemPages {
	public partial class ProblemPage : LicensedPageBase {
		#region Member Variables.
		/// <summary>
		/// History templates are passed to string.Format, so a literal brace in any of them would
		/// have to be doubled. This one has no placeholder and is the plain creation entry.
		/// </summary>
		private const string HISTORY_PROBLEM_CREATED					= "- New problem created.";

		/// <summary>
		/// The single placeholder follows the word Incident and identifies the source incident in
		/// the new problem's first history entry.
		/// </summary>
		private const string HISTORY_PROBLEM_CREATED_FROM_INCIDENT		= "- New problem created from Incident {0}.";

		private const string HISTORY_PROBLEM_CREATED_FROM_CHANGE		  = "- New problem created from Change {0}.";
		
		/// <summary>
		/// Two placeholders: {0} names the kind of purchase record and {1} identifies it. For
		/// example, formatting with X and 12 yields "- New problem created from X 12."
		/// </summary>
		private const string HISTORY_PROBLEM_CREATED_FROM_PURCHASE		 = "- New problem created from {0} {1}.";

		/// <summary>
		/// The INCIDENT_AUDIT_, CHANGE_AUDIT_ and PURCHASE_AUDIT_ templates are worded from the
		/// linked item's side and name the problem. The PROBLEM_AUDIT_ templates are worded from
		/// the problem's side and name the linked item.
		/// </summary>
		private const string INCIDENT_AUDIT_INCIDENT_ADDED				= "- Incident associated with Problem {0}.";

		private const string INCIDENT_AUDIT_INCIDENT_REMOVED			  = "- Incident removed from Problem {0}.";

		private const string CHANGE_AUDIT_CHANGE_REMOVED				= "- Change removed from Problem {0}.";

		/// <summary>
		/// {0} is the record kind and {1} the problem. PROBLEM_AUDIT_PURCHASE_REMOVED takes only
		/// one placeholder, so the two cannot share arguments.
		/// </summary>
		private const string PURCHASE_AUDIT_PURCHASE_REMOVED			  = "- {0} removed from Problem {1}.";

		/// <summary>
		/// Each PROBLEM_AUDIT_ template ends in &lt;br /&gt;, so several can be concatenated into
		/// one HTML entry, one line per change. The item-side templates carry no break.
		/// </summary>
		private const string PROBLEM_AUDIT_INCIDENT_ADDED				= "- Added to Associated Incidents: {0}.<br />";

		private const string PROBLEM_AUDIT_INCIDENT_REMOVED			  = "- Removed from Associated Incidents: {0}.<br />";

		private const string PROBLEM_AUDIT_CHANGE_REMOVED				= "- Removed from Associated Changes: {0}.<br />";

		private const string PROBLEM_AUDIT_PURCHASE_REMOVED			  = "- Removed from Associated Purchases: {0}.<br />";

		private const string CHANGE_AUDIT_CHANGE_ADDED					= "- Change associated with Problem {0}.";

		private const string PROBLEM_AUDIT_CHANGE_ADDED				  = "- Added to Associated Changes: {0}.<br />";

		private const string PURCHASE_AUDIT_PURCHASE_ADDED				= "- {0} associated with Problem {1}.";

		private const string PROBLEM_AUDIT_PURCHASE_ADDED				= "- Added to Associated Purchases: {0}.<br />";

		private const string AUDIT_HISTORY_INCIDENT_CLOSED				     = "- Incident closed from Problem {0}.";

		/// <summary>
		/// Holds &lt;b&gt; markup, so entries built from it are HTML. {0} is the old value and {1}
		/// the new one: A and B give "- Changed Status &lt;b&gt;From:&lt;/b&gt; A
		/// &lt;b&gt;To:&lt;/b&gt; B."
		/// </summary>
		private const string AUDIT_HISTORY_STATUS_CHANGE				     = "- Changed Status <b>From:</b> {0} <b>To:</b> {1}.";

		private const string AUDIT_HISTORY_RESOLUTION_CHANGE			     = "- Changed Resolution <b>From:</b> {0} <b>To:</b> {1}.";

		/// <summary>
		/// {0} is hours and {1} is minutes, each passed separately. Formatting with 1 and 30 gives
		/// "- Recorded 1 hour(s) and 30 minute(s) of time worked."
		/// </summary>
		private const string HISTORY_PROBLEM_TIME_WORKED					= "- Recorded {0} hour(s) and {1} minute(s) of time worked.";

        /// <summary>
        /// Set once AllowEdit has computed its answer. It keeps the role checks and the service
        /// call inside that getter from running more than once per page instance.
        /// </summary>
        private bool allowEditLoaded;

		private Problem					_currentProblem;

		/// <summary>
		/// Source work items a new problem can be created from. They line up with the three
		/// HISTORY_PROBLEM_CREATED_FROM_ templates and the SourceIncidentId, SourceChangeId and
		/// SourcePurchaseId hidden fields.
		/// </summary>
		private Incident				_sourceIncident;

		private Change					_sourceChange;

		private Purchase				_sourcePurchase;

		private ProblemStatus			_previousStatus;

        #endregion

        #region Protected Member Variables.

		/// <summary>
		/// ASP.NET binds these protected fields to the markup controls whose IDs match the field
		/// names. Renaming a control in the page markup without renaming its field here leaves the
		/// field null at run time.
		/// </summary>
		protected Fenvolia.cSupport.Web.UI.Common.UserControls.OthersToNotify uxOthersToNotify_Problem;
		protected Fenvolia.cSupport.Web.UI.WebControls.ProblemStatusDropDownList uxDropDownList_ProblemStatus;
		protected Fenvolia.Common.userControls.UrgencyImpactPrioritySelect uxUIP_Select;
		protected Fenvolia.cSupport.Web.UI.WebControls.FenvoliaRadMenu uxRadMenu;
		protected Fenvolia.Common.userControls.WorkItemAttachments uxWorkItemAttachments;
		protected System.Web.UI.HtmlControls.HtmlForm form1;
		protected System.Web.UI.ScriptManager ScriptManager;
		protected Fenvolia.cSupport.Web.UI.ProblemPages.UserControls.Save uxProblemSaveDialog;
		protected System.Web.UI.UpdatePanel updatePanel_MenuAndToolbar;
		protected System.Web.UI.HtmlControls.HtmlGenericControl uxToolbar_Save;
		protected System.Web.UI.HtmlControls.HtmlGenericControl uxToolbar_SaveAndClose;
		protected System.Web.UI.HtmlControls.HtmlGenericControl uxToolbar_Print;
		protected System.Web.UI.HtmlControls.HtmlGenericControl uxToolbar_NewProblem;
		protected System.Web.UI.HtmlControls.HtmlGenericControl uxToolbar_Separator;
		protected System.Web.UI.HtmlControls.HtmlGenericControl uxToolbar_Categorize;
		protected System.Web.UI.HtmlControls.HtmlGenericControl uxToolbar_Knowledge;
		protected System.Web.UI.HtmlControls.HtmlGenericControl uxToolbar_CategoryEndSeparator;
		protected System.Web.UI.HtmlControls.HtmlGenericControl uxToolbar_Route;
		protected System.Web.UI.HtmlControls.HtmlGenericControl uxToolbar_RouteToSelf;
		protected System.Web.UI.HtmlControls.HtmlGenericControl uxToolbar_RemoveAssignement;
		protected System.Web.UI.HtmlControls.HtmlGenericControl uxToolbar_RouteEndSeparator;
		protected System.Web.UI.HtmlControls.HtmlGenericControl uxToolbar_AddWorkHistory;
		protected System.Web.UI.HtmlControls.HtmlGenericControl uxToolbar_SelectAsset;
		protected System.Web.UI.HtmlControls.HtmlGenericControl uxToolbar_NewAssetScan;
		protected System.Web.UI.HtmlControls.HtmlGenericControl uxToolbar_NewCorrespondence;
        protected System.Web.UI.UpdatePanel uxUpdatePanel_Details;
        protected System.Web.UI.HtmlControls.HtmlGenericControl uxDivAlternateNumber;
        protected System.Web.UI.WebControls.Label uxLabelAlternateNumber;
        protected System.Web.UI.WebControls.Label uxLabelAlternateNumberReadOnly;
        protected System.Web.UI.WebControls.TextBox uxTextBoxCustomNumber;
        protected System.Web.UI.WebControls.Label uxLabel_ProblemNumberLabel;
        protected System.Web.UI.WebControls.Label uxLabel_ProblemNumber;
		protected Fenvolia.Common.userControls.AssigneeInfo uxAssigneeInfo;
		protected Fenvolia.Common.userControls.DateInfo uxDateInfo;
		protected System.Web.UI.WebControls.Label uxLabel_ProblemStatus;
		protected 
			System.Web.UI.WebControls.Label uxLabel_PublishStatus;
		protected System.Web.UI.WebControls.CheckBox uxCheckBox_PublishStatus;
		protected Fenvolia.Common.userControls.CategorySelect uxcs_Categories;
		protected System.Web.UI.WebControls.Label uxLabel_ShortDescription;
		protected System.Web.UI.WebControls.ImageButton uxImageButton_ShortDescriptionSpellCheck;
		protected Telerik.Web.UI.RadSpell uxRadSpell_ShortDescription;
		protected System.Web.UI.WebControls.TextBox uxTextBox_ShortDescription;
		protected Telerik.Web.UI.RadTabStrip uxRadTabStrip;
		protected Telerik.Web.UI.RadMultiPage uxRadMultiPage;
		protected Telerik.Web.UI.RadPageView uxPageView_Details;
		protected System.Web.UI.UpdatePanel UpdatePanel1;
		protected System.Web.UI.WebControls.Label uxLabel_Description;
		protected System.Web.UI.WebControls.ImageButton imgSpellDescription;
		protected Fenvolia.cSupport.Web.UI.Common.userControls.FENVOLIAEditor uxFenvoliaEditor_Description;
		protected System.Web.UI.WebControls.Label uxLabel_WorkAround;
		protected System.Web.UI.WebControls.ImageButton imgSpellWorkAround;
		protected Fenvolia.cSupport.Web.UI.Common.userControls.FENVOLIAEditor uxFenvoliaEditor_WorkAround;
		protected System.Web.UI.WebControls.Label uxLabel_RootCause;
		protected System.Web.UI.WebControls.ImageButton imgSpellRootCause;
		protected Fenvolia.cSupport.Web.UI.Common.userControls.FENVOLIAEditor uxFenvoliaEditor_RootCause;
		protected System.Web.UI.WebControls.Label uxLabel_Resolution;
		protected System.Web.UI.WebControls.ImageButton imgSpellResolution;
		protected Fenvolia.cSupport.Web.UI.Common.userControls.FENVOLIAEditor uxFenvoliaEditor_Resolution;
		protected Fenvolia.cSupport.Web.UI.Common.userControls.ExpandField uxExpandField;
		protected Telerik.Web.UI.RadPageView uxPageView_History;
		protected System.Web.UI.UpdatePanel UpdatePanel_History;
		protected System.Web.UI.WebControls.Label lblTotalTimeWorked;
		protected System.Web.UI.WebControls.Literal ltlTotalTimeWorkedHr;
		protected System.Web.UI.WebControls.Literal ltlTotalTimeWorkedMin;
		protected System.Web.UI.HtmlControls.HtmlAnchor uxExpandHistoryLink;
		protected System.Web.UI.WebControls.LinkButton lbAddWorkHistory;
		protected System.Web.UI.WebControls.LinkButton uxLinkButton_ViewTimeline;
		protected System.Web.UI.WebControls.Button hiddenHistoryRefreshButton;
		protected System.Web.UI.HtmlControls.HtmlGenericControl idAttachPopup;
		protected AjaxControlToolkit.PopupControlExtender historyExtender;
		protected System.Web.UI.WebControls.CheckBoxList uxHistoryOptionsChkList;
		protected Fenvolia.cSupport.Web.UI.Common.userControls.HistoryViewer uxHistoryViewer;
		protected Telerik.Web.UI.RadPageView uxPageView_Assets;
		protected System.Web.UI.UpdatePanel updatePanel_AssetFrame;
		protected Fenvolia.cSupport.Web.Common.userControls.AssetViewer uxAssetViewer;
		protected Telerik.Web.UI.RadPageView uxPageView_Scans;
		protected System.Web.UI.UpdatePanel uxUpdatePanel_Scans;
		protected Fenvolia.cSupport.Web.Common.userControls.AssetScanViewer uxAssetScanViewer;
		protected Telerik.Web.UI.RadPageView uxPageView_CustomFields;
		protected System.Web.UI.UpdatePanel updatePanel_CustomFields;
		protected Fenvolia.cSupport.Web.UI.Common.UserControls.CustomFields customFields;
		protected Telerik.Web.UI.RadPageView uxPageView_OthersToNotify;
		protected Telerik.Web.UI.RadPageView uxPageView_Attachments;
		protected System.Web.UI.UpdatePanel updatePanel_Attachments;
		protected Telerik.Web.UI.RadPageView uxPageView_RelatedIncidents;
		protected System.Web.UI.UpdatePanel updatePanel_RelatedIncidents;
		protected System.Web.UI.WebControls.LinkButton uxLinkButton_RemoveRelatedIncidents;
		protected System.Web.UI.WebControls.Label uxLabel_AssociateWorkItems;
		protected System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_IncidentOpen;
		protected System.Web.UI.WebControls.LinkButton uxLinkButton_AssociateNewIncident;
		protected System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_IncidentSeparator;
		protected System.Web.UI.WebControls.LinkButton uxLinkButton_AssociateExistingIncident;
		protected System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_IncidentClose;
		protected System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_ChangeOpen;
		protected System.Web.UI.WebControls.LinkButton uxLinkButton_AssociateNewChange;
		protected System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_ChangeSeparator;
		protected System.Web.UI.WebControls.LinkButton uxLinkButton_AssociateExistingChange;
		protected System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_ChangeClose;
		protected System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_PurchaseOpen;
		protected System.Web.UI.WebControls.LinkButton uxLinkButton_AssociateNewPurchase;
		protected System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_PurchaseSeparator;
		protected System.Web.UI.WebControls.LinkButton uxLinkButton_AssociateExistingPurchase;
		protected System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_PurchaseClose;
		protected System.Web.UI.WebControls.LinkButton uxLinkButton_RefreshAssociated;
		protected System.Web.UI.HtmlControls.HtmlGenericControl uxDiv_RelatedIncidentsGrid;
		protected Fenvolia.Web.UI.WebControls.FenvoliaGridView uxGridView_RelatedIncidents;
		protected System.Web.UI.WebControls.ObjectDataSource uxObjectDataSource_RelatedIncidents;
		protected System.Web.UI.WebControls.Label uxLabel_DenotesSource;
		protected Telerik.Web.UI.RadPageView uxPageView_ConfigurationItems;
		protected Fenvolia.cSupport.Web.UI.Common.UserControls.AssociatedConfigurationItems uxAssociatedConfigurationItems;
		protected System.Web.UI.UpdatePanel uxUpdatePanel_HiddenFields;
		/// <summary>
		/// Hidden fields carry values through the browser between requests, because the page object
		/// and its private fields are rebuilt on every postback. Their values come back as the
		/// strings the form posted.
		/// </summary>
		protected System.Web.UI.WebControls.HiddenField uxHiddenField_Identifier;
		protected System.Web.UI.WebControls.HiddenField uxHiddenField_Number;
		protected System.Web.UI.WebControls.HiddenField uxHiddenField_RelatedIncidentIds;
		protected System.Web.UI.WebControls.HiddenField uxHiddenField_NewRelatedIncidentIds;
		protected System.Web.UI.WebControls.HiddenField uxHiddenField_AssigneeId;
		protected System.Web.UI.WebControls.HiddenField uxHiddenField_PreviousAssigneeId;
		protected System.Web.UI.WebControls.HiddenField uxHiddenField_PreviousStatusId;
		protected System.Web.UI.WebControls.HiddenField uxHiddenField_CreatedDate;
		protected System.Web.UI.WebControls.HiddenField uxHiddenField_TimeWorkedMin;
		protected System.Web.UI.WebControls.HiddenField uxHiddenField_TimeWorkedHr;
		protected System.Web.UI.WebControls.HiddenField uxHiddenField_ModifiedById;
		protected System.Web.UI.WebControls.HiddenField uxHiddenField_ClosedDate;
		protected System.Web.UI.WebControls.HiddenField uxHiddenField_ClosedBy;
		protected System.Web.UI.WebControls.HiddenField uxHiddenField_AuthorId;
		protected System.Web.UI.WebControls.HiddenField uxHiddenField_PreviousCategoryId;
		protected System.Web.UI.WebControls.HiddenField uxHiddenField_GroupId;
		protected System.Web.UI.WebControls.HiddenField uxHiddenField_SourceIncidentId;
		protected System.Web.UI.WebControls.HiddenField uxHiddenField_SourceChangeId;
		protected System.Web.UI.WebControls.HiddenField uxHiddenField_SourcePurchaseId;
		protected System.Web.UI.WebControls.HiddenField uxHiddenField_PromptOnClose;
		protected System.Web.UI.WebControls.HiddenField uxHiddenField_OpenRelatedIncidentsExist;
		protected System.Web.UI.WebControls.HiddenField uxHiddenField_PreviousWorkAround;
		protected System.Web.UI.WebControls.HiddenField uxHiddenField_CloseRelatedIncidents;
		protected System.Web.UI.WebControls.HiddenField uxHiddenField_ResolutionForIncidents;
		protected System.Web.UI.WebControls.HiddenField uxHiddenField_RoutingComments;
		protected System.Web.UI.WebControls.HiddenField uxHiddenField_ShowSaveDialog;
		protected System.Web.UI.WebControls.HiddenField uxHiddenField_ShowSaveToKbaseOption;
		protected System.Web.UI.WebControls.HiddenField uxHiddenField_SaveDialogWorkHistory;
		protected System.Web.UI.WebControls.HiddenField uxHiddenField_SaveKbaseEntry;
		protected System.Web.UI.WebControls.HiddenField uxHiddenField_ClearLoadBalRouteHistory;
		protected System.Web.UI.WebControls.HiddenField uxHiddenField_RelatedChangeIds;
		protected System.Web.UI.WebControls.HiddenField uxHiddenField_NewRelatedChangeIds;
		protected System.Web.UI.WebControls.HiddenField uxHiddenField_AssociatedPurchaseIds;
		protected System.Web.UI.WebControls.HiddenField uxHiddenField_NewAssociatedPurchaseIds;
		protected System.Web.UI.WebControls.HiddenField uxHiddenField_RequireCustomNumberOnSave;
		protected System.Web.UI.WebControls.HiddenField txtSolutionFromKBASE;        
		protected System.Web.UI.WebControls.Button uxButton_Save;
		protected System.Web.UI.WebControls.Button uxButton_SaveAndClose;
		protected System.Web.UI.WebControls.Button uxButton_Delete;
		protected System.Web.UI.WebControls.Button uxButton_RouteToSelf;
		protected System.Web.UI.WebControls.Button uxButton_Route;
		protected System.Web.UI.WebControls.Button uxButton_RemoveAssignment;
		protected System.Web.UI.WebControls.Button uxButton_PromptCloseRelatedIncidents;
		#endregion

		#region Private Member Variables.
		/// <summary>
		/// Visibility flags, one per scope from the rep's own assignments up to all problems.
		/// AllowEdit does not read them; it tests the edit roles directly.
		/// </summary>
		private bool m_ViewMyAssignedProblems;
		private bool m_ViewMyAuthoredProblems;
		private bool m_ViewMyGroupsProblems;
		private bool m_ViewMyLocationProblems;
		private bool m_ViewAllProblems;
		
		private bool m_ViewCustomers;
		private bool m_ViewAssets;
		private ProblemCustomNumberConfig customNumberConfig;
		#endregion

		/// <summary>
		/// Edit is refused only when every path fails. The paths are: Problem_Edit_All;
		/// Problem_Edit_My_Assigned with the rep as PreviousAssignee; Problem_Edit_My_Authored with
		/// the rep as Author; Problem_Edit_My_Groups with the rep's Groups containing the group;
		/// Problem_Edit_My_Location with matching locations. A refusal writes false into
		/// _allowEdit, and a grant leaves it unchanged.
		/// </summary>
		private bool AllowEdit {
			get {
				if (!allowEditLoaded) {
					// The stored group decides, not the posted group field that a postback has already copied onto CurrentProblem.
					Group group3 = this.CurrentProblem.IsNew ? ((ProblemBase)this.CurrentProblem).Group : Fenvolia.cSupport.Services.ProblemService.Get(this.CurrentProblem.Identifier, new ProblemLoadSpan(false) { Group = { Load = true } }).Group;
					if (!CurrentRepProxyService.IsInRole(PermissionRoleTypes.Problem_Edit_All)) {
                        // The assigned path compares PreviousAssignee with the current rep. Only
                        // when that role is missing or the reps differ does the authored path run.
                        if (!CurrentRepProxyService.IsInRole(PermissionRoleTypes.Problem_Edit_My_Assigned) || !(((ProblemBase)this.CurrentProblem).PreviousAssignee == CurrentRepProxyService.SupportRepresentative)) {
							if (!CurrentRepProxyService.IsInRole(PermissionRoleTypes.Problem_Edit_My_Authored) || !(((ProblemBase)this.CurrentProblem).Author == CurrentRepProxyService.SupportRepresentative)) {
								if (!CurrentRepProxyService.IsInRole(PermissionRoleTypes.Problem_Edit_My_Groups) || !CurrentRepProxyService.SupportRepresentative.Groups.Contains(group3)) {
                                    // The location path fails as soon as either the
                                    // PreviousAssignee's location or the rep's location reports
                                    // IsNew, before equality is tried. Two locations that both
                                    // report IsNew therefore never count as a match.
                                    if (!CurrentRepProxyService.IsInRole(PermissionRoleTypes.Problem_Edit_My_Location) || ((SupportRepresentativeBase)((ProblemBase)this.CurrentProblem).PreviousAssignee).Location.IsNew || ((SupportRepresentativeBase)CurrentRepProxyService.SupportRepresentative).Location.IsNew || !(((SupportRepresentativeBase)((ProblemBase)this.CurrentProblem).PreviousAssignee).Location == ((SupportRepresentativeBase)CurrentRepProxyService.SupportRepresentative).Location)) {
										this._allowEdit = false;
									}
								}
							}
						}
					}
					// Set whether the checks granted or refused. A later read returns the cached
					// _allowEdit even if roles or CurrentProblem change later in the same request.
					this.allowEditLoaded = true;
				}
				// When any path granted edit, the value returned is whatever _allowEdit held
				// before this getter ran.
				return this._allowEdit;
			}
		}
	}
}
