<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.ChangePages.ChangePage" %>
<%@ Register Src="~/Common/userControls/OthersToNotify.ascx" TagPrefix="uc" TagName="OthersToNotify" %>
<%@ Register Assembly="Fenvolia.cSupport.Web" Namespace="Fenvolia.cSupport.Web.UI.WebControls" TagPrefix="cs" %>
<%@ Register Src="~/Common/userControls/UrgencyImpactPrioritySelect.ascx" TagPrefix="uc" TagName="UrgencyImpactPrioritySelect" %>
<%@ Register Src="~/Common/userControls/ServiceContractInfo.ascx" TagPrefix="uc" TagName="ServiceContractInfo" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<%@ Register Src="~/Common/userControls/WorkItemAttachments.ascx" TagPrefix="uc" TagName="WorkItemAttachments" %>
<%@ Register Src="~/Common/userControls/ScheduleSetup.ascx" TagPrefix="uc" TagName="ScheduleSetup" %>
<%@ Register Src="~/Change/UserControls/Save.ascx" TagPrefix="uc" TagName="Save" %>
<%@ Register Src="~/Common/userControls/ServiceHierarchyDialog.ascx" TagPrefix="uc" TagName="ServiceHierarchyDialog" %>
<%@ Register Src="~/Common/userControls/ExpandField.ascx" TagPrefix="uc" TagName="ExpandField" %>
<%@ Register Src="~/Common/userControls/AssigneeInfo.ascx" TagPrefix="uc" TagName="AssigneeInfo" %>
<%@ Register Src="~/Common/userControls/DateInfo.ascx" TagPrefix="uc" TagName="DateInfo" %>
<%@ Register Src="~/Common/userControls/CategorySelect.ascx" TagPrefix="uc" TagName="CategorySelect" %>
<%@ Register Src="~/Common/userControls/FENVOLIAEditor.ascx" TagPrefix="uc" TagName="FENVOLIAEditor" %>
<%@ Register Assembly="AjaxControlToolkit" Namespace="AjaxControlToolkit" TagPrefix="ajax" %>
<%@ Register Src="~/Common/userControls/HistoryViewer.ascx" TagPrefix="uc" TagName="HistoryViewer" %>
<%@ Register Src="~/Common/userControls/AssetViewer.ascx" TagPrefix="uc" TagName="AssetViewer" %>
<%@ Register Src="~/Common/userControls/AssetScanViewer.ascx" TagPrefix="uc" TagName="AssetScanViewer" %>
<%@ Register Src="~/Common/userControls/CustomFields.ascx" TagPrefix="uc" TagName="CustomFields" %>
<%@ Register Assembly="Fenvolia" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fw" %>
<%@ Register Assembly="System.Web.Silverlight" Namespace="System.Web.UI.SilverlightControls" TagPrefix="sl" %>
<%@ Register Src="~/Common/userControls/AssociatedConfigurationItems.ascx" TagPrefix="uc" TagName="AssociatedConfigurationItems" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>Change Page</title>

</head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager" runat="server" EnablePartialRendering="true" />
<uc:UrgencyImpactPrioritySelect ID="uxUIP_Select" runat="server" />
<cs:FenvoliaRadMenu ID="uxRadMenu" runat="server" />
<uc:ServiceContractInfo ID="uxServiceContractInfo" runat="server" />
<telerik:RadCalendar ID="uxrc_SharedCalendar" runat="server" />
<telerik:RadTimeView ID="uxrc_SharedTimeView" runat="server" />
<uc:ScheduleSetup ID="uxScheduleSetup1" runat="server" />
<uc:Save ID="uxChangeSaveDialog" runat="server" OnSaveCompleted="uxConfigurationItemSaveDialog_SaveCompleted" />
<uc:ServiceHierarchyDialog ID="uxServiceHierarchyDialog" runat="server" />
<uc:ExpandField ID="uxExpandField" runat="server" />
<asp:UpdatePanel ID="updatePanel_MenuAndToolbar" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<div id="uxToolbar_Save" runat="server" onclick="WorkItem.HandleSave('false');">Save...</div>
<div id="uxToolbar_SaveAndClose" runat="server" onclick="WorkItem.HandleSave('true');">Save and Close Window...</div>
<div id="uxToolbar_Print" runat="server" onclick="WorkItem.doPrint('change');">Print...</div>
<div id="uxToolbar_NewChange" runat="server" onclick="window.open('default.aspx');">Change...</div>
<div id="uxToolbar_Separator" runat="server" visible="false"></div>
<div id="uxToolbar_Categorize" runat="server" onclick="CategorySelect.ShowTreeView(); $find(tabs).findTabByText('Details').select();">Categorize...</div>
<div id="uxToolbar_Knowledge" runat="server" visible="false" onclick="WorkItem.checkKnowledge();">Knowledge for Categorization...</div>
<div id="uxToolbar_CategoryEndSeparator" runat="server"></div>
<div id="uxToolbar_Route" runat="server">Route...</div>
<div id="uxToolbar_RouteToSelf" runat="server" onclick="__doPostBack('uxButton_RouteToSelf','');">Route to Self</div>
<div id="uxToolbar_RemoveAssignement" runat="server" onclick="__doPostBack('uxButton_RemoveAssignment','');">Remove Assignment</div>
<div id="uxToolbar_RouteEndSeparator" runat="server"></div>
<div id="uxToolbar_AddWorkHistory" runat="server" onclick="WorkItem.addEntryToWorkHistory('change');">Add to Work History...</div>
<div id="uxToolbar_UseTemplate" runat="server" onclick="useTemplate();">Use Change Template</div>
<div id="uxToolbar_UseWorkflowTemplate" runat="server" onclick="useWorkflowTemplate();">Use Hierarchy Template...</div>
<div id="uxToolbar_Schedule" runat="server">Schedule Change...</div>
<div id="uxToolbar_SelectAsset" runat="server" onclick="AssetViewer.selectAsset();">Select Asset...</div>
<div id="uxToolbar_NewAssetScan" runat="server" onclick="AssetScanViewer.openNewScan();">Scan...</div>
<div id="uxToolbar_NewCorrespondence" runat="server" onclick="WorkItem.sendEmail('Change', null);">Correspondence...</div>
<table><tr id="uxTableRow_ServiceContractNotification" runat="server"><td></td></tr></table>
<table><tr id="uxTableRow_ApprovalActions" runat="server" visible="false"><td><asp:Label ID="uxLabel_ApprovalBarText" runat="server" />
<asp:Button ID="uxButton_CancelApprovals" runat="server" Text="Cancel Approvals" />
<asp:Button ID="uxButton_CloseWindow" runat="server" Text="Close Window" />
<asp:DropDownList ID="uxDropDownList_ApprovalActions" runat="server"><asp:ListItem Value="0">Select an Action</asp:ListItem><asp:ListItem Value="1">Approve</asp:ListItem><asp:ListItem Value="2">Decline</asp:ListItem><asp:ListItem Value="3">Comment Only</asp:ListItem><asp:ListItem Value="4">Cancel Approvals</asp:ListItem></asp:DropDownList>
<span id="uxSpan_ApporverOverride" runat="server">
<asp:DropDownList ID="uxDropDownList_CurrentApprovers" runat="server" />
<asp:Label ID="uxLabel_CurrentApprover" runat="server" />
</span>
<asp:ImageButton ID="uxImageButton_ApprovalCommentSpellCheck" runat="server" ImageUrl="~/Common/image/spellcheck.png" AlternateText="Spell Check" ToolTip="Spell Check" OnClientClick="return cSupport.spellCheck('uxRadSpell_ApprovalComment');" />
<telerik:RadSpell ID="uxRadSpell_ApprovalComment" runat="server" ControlToCheck="uxTextBox_ApprovalComment" ButtonType="None" />
<asp:TextBox ID="uxTextBox_ApprovalComment" runat="server" />
<asp:Button ID="uxButton_CancelSubmitApproval" runat="server" Text="Cancel Submit Approval" />
<asp:Button ID="uxButton_SubmitApprovals" runat="server" Text="Submit Approvals" OnClick="uxButton_SubmitApprovals_Click" />
</td></tr></table>
<asp:UpdatePanel ID="uxUpdatePanel_Details" runat="server" UpdateMode="Conditional"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:ImageButton ID="uxImageButton_Customer" runat="server" />
<asp:LinkButton ID="uxLinkButton_CustomerName" runat="server" />
<asp:Label ID="uxLabel_CustomerId" runat="server" />
<asp:Label ID="uxLabel_CustomerLocation" runat="server" />
<asp:Label ID="uxLabel_CustomerDepartment" runat="server" />
<asp:Label ID="uxLabel_CustomerCompany" runat="server" />
<asp:Label ID="uxLabel_CustomerPhone" runat="server" />
<asp:LinkButton ID="uxLinkButton_CustomerEmail" runat="server" />
<asp:Label ID="uxLabel_CustomerEmail" runat="server" />
<div id="uxDivAlternateNumber" runat="server">
<asp:Label ID="uxLabelAlternateNumber" runat="server" />
<asp:Label ID="uxLabelAlternateNumberReadOnly" runat="server" />
<asp:TextBox ID="uxTextBoxCustomNumber" runat="server" />
</div>
<asp:Label ID="uxLabel_ChangeNumberLabel" runat="server" Text="Change Number:" />
<asp:Label ID="uxLabel_ChangeNumber" runat="server" />
<asp:Label ID="uxLabel_Status" runat="server" Text="Status:" />
<cs:ChangeStatusDropDownList ID="uxDropDownList_ChangeStatus" runat="server" />
<asp:UpdatePanel ID="uxUpdatePanel_AssigneeInfo" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<uc:AssigneeInfo ID="uxAssigneeInfo" runat="server" />
<uc:DateInfo ID="uxDateInfo" runat="server" />
<asp:Label ID="uxLabel_ChangeType" runat="server" Text="Change Type:" />
<cs:CustomChangeTypeDropDownList ID="uxDropDownList_ChangeType" runat="server" />
<asp:Label ID="uxLabel_ChangeTypeValue" runat="server" />
<asp:PlaceHolder ID="uxPlaceHolder_AssociatedCost" runat="server">
<asp:Label ID="uxLabel_AssociatedCostLabel" runat="server" Text="Associated Cost:" />
<asp:Label ID="uxLabel_AssociatedCost" runat="server" />
</asp:PlaceHolder>
<asp:Label ID="uxLabel_SourceProblem" runat="server" />
<asp:LinkButton ID="uxLinkButton_SourceProblem" runat="server" />
<asp:PlaceHolder ID="uxPlaceHolder_ViewApprovals" runat="server">
<asp:LinkButton ID="uxLinkButton_ViewApprovals" runat="server" Text="View Approvals" />
</asp:PlaceHolder>
<div id="uxDiv_ViewHierarchies" runat="server">
<asp:LinkButton ID="uxLinkButton_ViewHierarchy" runat="server" Text="View Hierarchy" />
<asp:Literal ID="uxLiteral_ViewSplitter" runat="server" />
<asp:LinkButton ID="uxLinkButton_ViewServiceHierarchy" runat="server" OnClick="uxLinkButton_ViewServiceHierarchy_Click" Text="View Service Hierarchy" />
</div>
<telerik:RadTabStrip ID="uxRadTabStrip" runat="server" MultiPageID="uxRadMultiPage" SelectedIndex="0"><Tabs><telerik:RadTab Text="Details" /><telerik:RadTab Text="History" /><telerik:RadTab Text="Assets" /><telerik:RadTab Text="Scans" /><telerik:RadTab Text="Custom" /><telerik:RadTab Text="Others To Notify" /><telerik:RadTab Text="Attachments" /><telerik:RadTab Text="Related Incidents" /><telerik:RadTab Text="Approval Graph" /><telerik:RadTab Text="Configuration Items" /></Tabs></telerik:RadTabStrip>
<telerik:RadMultiPage ID="uxRadMultiPage" runat="server"><telerik:RadPageView ID="uxPageView_Details" runat="server">
<asp:UpdatePanel ID="uxUpdatePanel_EffectiveSla" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<uc:CategorySelect ID="uxcs_Categories" runat="server" OnCategorySelectionChanged="uxHiddenField_CategoryId_ValueChanged" />
<asp:Label ID="uxLabel_EffectiveSla" runat="server" Text="Effective SLA:" />
<asp:Label ID="uxLabel_EffectiveSlaValue" runat="server" />
<asp:Label ID="uxLabel_ScheduledImplementation" runat="server" Text="Scheduled Implementation:" />
<telerik:RadDateTimePicker ID="uxdp_ScheduledImplementation" runat="server" />
<asp:Label ID="uxLabel_ActualImplementation" runat="server" Text="Actual Implementation:" />
<telerik:RadDateTimePicker ID="uxdp_ActualImplementation" runat="server" />
<asp:LinkButton ID="uxLinkButton_ViewSchedules" runat="server" Text="View Schedules" />
<asp:Label ID="uxLabel_Due" runat="server" Text="Due:" />
<telerik:RadDateTimePicker ID="uxdp_Due" runat="server" />
<asp:Label ID="uxLabel_Review" runat="server" Text="Review:" />
<telerik:RadDateTimePicker ID="uxdp_Review" runat="server" />
<div id="uxDiv_AuthorizationInfo" runat="server">
<asp:Label ID="uxLabel_Authorized" runat="server" Text="Authorized:" />
<asp:Label ID="uxLabel_AuthorizedValue" runat="server" />
<asp:Label ID="uxLabel_Authorizer" runat="server" Text="Authorizer:" />
<asp:Label ID="uxLabel_AuthorizerValue" runat="server" />
</div>
<asp:UpdatePanel ID="uxUpdatePanel_ReasonField" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:Label ID="uxLabel_Reason" runat="server" Text="Reason:" />
<asp:ImageButton ID="uxImageButton_ReasonSpellCheck" runat="server" ImageUrl="~/Common/image/spellcheck.png" AlternateText="Spell Check" ToolTip="Spell Check" OnClientClick="return cSupport.spellCheck('uxRadSpell_Reason');" />
<telerik:RadSpell ID="uxRadSpell_Reason" runat="server" ControlToCheck="uxTextBox_Reason" ButtonType="None" />
<asp:TextBox ID="uxTextBox_Reason" runat="server" />
<asp:UpdatePanel ID="uxUpdatePanel_EditorFields" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:Label ID="uxLabel_Description" runat="server" Text="Description:" />
<asp:ImageButton ID="imgSpellDescription" runat="server" ImageUrl="~/Common/image/spellcheck.png" AlternateText="Spell Check" ToolTip="Spell Check" OnClientClick="return cSupport.spellCheck('uxFenvoliaEditor_Description');" />
<uc:FENVOLIAEditor ID="uxFenvoliaEditor_Description" runat="server" />
<asp:Label ID="uxLabel_Results" runat="server" Text="Results:" />
<asp:ImageButton ID="imgSpellResults" runat="server" ImageUrl="~/Common/image/spellcheck.png" AlternateText="Spell Check" ToolTip="Spell Check" OnClientClick="return cSupport.spellCheck('uxFenvoliaEditor_Results');" />
<uc:FENVOLIAEditor ID="uxFenvoliaEditor_Results" runat="server" />
</telerik:RadPageView><telerik:RadPageView ID="uxPageView_History" runat="server">
<asp:UpdatePanel ID="UpdatePanel_History" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:Label ID="lblTotalTimeWorked" runat="server" Text="Total Time Worked:" />
<asp:Literal ID="ltlTotalTimeWorkedHr" runat="server" /> hours
<asp:Literal ID="ltlTotalTimeWorkedMin" runat="server" /> minutes
<a id="uxExpandHistoryLink" runat="server">Expand History</a>
<asp:LinkButton ID="lbAddWorkHistory" runat="server" Text="Add Work History" />
<asp:LinkButton ID="uxLinkButton_ViewTimeline" runat="server" Text="View Timeline" />
<asp:Button ID="hiddenHistoryRefreshButton" runat="server" Text="hidden History Refresh Button" style="display:none" />
<div id="idAttachPopup" runat="server"></div>
<ajax:PopupControlExtender ID="historyExtender" runat="server" TargetControlID="form1" />
<asp:CheckBoxList ID="uxHistoryOptionsChkList" runat="server"><asp:ListItem Text="Work" /><asp:ListItem Text="Customer Work" /><asp:ListItem Text="Audit" /><asp:ListItem Text="SLA" /><asp:ListItem Text="Approval" /><asp:ListItem Text="Correspondence" /></asp:CheckBoxList>
<uc:HistoryViewer ID="uxHistoryViewer" runat="server" />
</telerik:RadPageView><telerik:RadPageView ID="uxPageView_Assets" runat="server">
<asp:UpdatePanel ID="updatePanel_AssetFrame" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<uc:AssetViewer ID="uxAssetViewer" runat="server" OnAssetsChanged="uxAssetViewer_AssetsChanged" />
</telerik:RadPageView><telerik:RadPageView ID="uxPageView_Scans" runat="server">
<asp:UpdatePanel ID="uxUpdatePanel_Scans" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<uc:AssetScanViewer ID="uxAssetScanViewer" runat="server" />
</telerik:RadPageView><telerik:RadPageView ID="uxPageView_CustomFields" runat="server">
<asp:UpdatePanel ID="updatePanel_CustomFields" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<uc:CustomFields ID="customFields" runat="server" />
</telerik:RadPageView><telerik:RadPageView ID="uxPageView_OthersToNotify" runat="server">
<asp:UpdatePanel ID="updatePanel_OTN" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<uc:OthersToNotify ID="uxOthersToNotify_Change" runat="server" TypeOfOTN="Change" />
</telerik:RadPageView><telerik:RadPageView ID="uxPageView_Attachments" runat="server">
<asp:UpdatePanel ID="updatePanel_Attachments" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<uc:WorkItemAttachments ID="uxWorkItemAttachments" runat="server" />
</telerik:RadPageView><telerik:RadPageView ID="uxPageView_RelatedIncidents" runat="server">
<asp:UpdatePanel ID="updatePanel_RelatedIncidents" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:LinkButton ID="uxLinkButton_RemoveRelatedIncidents" runat="server" OnClick="uxLinkButton_RemoveRelatedIncidents_Click" Text="Remove Related Incidents" />
<asp:Label ID="uxLabel_AssociateWorkItems" runat="server" Text="Associate Work Items:" />
<asp:PlaceHolder ID="uxPlaceHolder_IncidentOpen" runat="server" />
<asp:LinkButton ID="uxLinkButton_AssociateNewIncident" runat="server" Text="Associate New Incident" />
<asp:PlaceHolder ID="uxPlaceHolder_IncidentSeparator" runat="server" />
<asp:LinkButton ID="uxLinkButton_AssociateExistingIncident" runat="server" Text="Associate Existing Incident" />
<asp:PlaceHolder ID="uxPlaceHolder_IncidentClose" runat="server" />
<asp:PlaceHolder ID="uxPlaceHolder_PurchaseOpen" runat="server" />
<asp:LinkButton ID="uxLinkButton_AssociateNewPurchase" runat="server" Text="Associate New Purchase" />
<asp:PlaceHolder ID="uxPlaceHolder_PurchaseSeparator" runat="server" />
<asp:LinkButton ID="uxLinkButton_AssociateExistingPurchase" runat="server" Text="Associate Existing Purchase" />
<asp:PlaceHolder ID="uxPlaceHolder_PurchaseClose" runat="server" />
<asp:LinkButton ID="uxLinkButton_RefreshAssociated" runat="server" Text="Refresh Associated" />
<div id="uxDiv_RelatedIncidentsGrid" runat="server"></div>
<fw:FenvoliaGridView ID="uxGridView_RelatedIncidents" DataSourceID="uxObjectDataSource_RelatedIncidents" runat="server" OnDataBound="uxGridView_RelatedIncidents_DataBound" DataKeyNames="DataKey" RowSelectorDataKeyName="DataKey" AutoGenerateRowSelector="true" AutoGenerateColumns="false" AllowSorting="true">
<Columns>
<asp:TemplateField HeaderText="Number" SortExpression="Number"><ItemTemplate><asp:LinkButton ID="uxLinkButton_Number" runat="server" Text='<%# Eval("Number") %>' /><asp:Label ID="uxLabel_IsSource" runat="server" Text="*" Visible="false" /></ItemTemplate></asp:TemplateField>
<asp:BoundField DataField="EntityName" HeaderText="Type" SortExpression="EntityName" />
<asp:TemplateField HeaderText="Created" SortExpression="CreatedDate"><ItemTemplate><asp:Label ID="uxLabel_CreatedDateItemTemplate" runat="server" Text='<%# Eval("CreatedDate") %>' /></ItemTemplate></asp:TemplateField>
<asp:TemplateField HeaderText="Assignee"><ItemTemplate><%# Eval("Assignee.DisplayName") %></ItemTemplate></asp:TemplateField>
</Columns>
</fw:FenvoliaGridView>
<asp:ObjectDataSource ID="uxObjectDataSource_RelatedIncidents" TypeName="Fenvolia.cSupport.Web.UI.ChangePages.ChangePage" SelectMethod="Select" SortParameterName="sortExpression" runat="server" OnSelecting="uxObjectDataSource_RelatedIncidents_Selecting" />
<asp:Label ID="uxLabel_DenotesSource" runat="server" Text="* Denotes Source Work Item" />
</telerik:RadPageView><telerik:RadPageView ID="uxPageView_ApprovalGraph" runat="server">
<asp:UpdatePanel ID="uxUpdatePanel_ApprovalGraph" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<a id="uxExpandApprovalHistoryLink" runat="server">Expand Approval History</a>
<div id="uxDiv_Silverlight" runat="server"></div>
<sl:Silverlight ID="uxSilverlight_ApprovalGraph" runat="server" />
</telerik:RadPageView><telerik:RadPageView ID="uxPageView_ConfigurationItems" runat="server">
<uc:AssociatedConfigurationItems ID="uxAssociatedConfigurationItems" runat="server" />
</telerik:RadPageView></telerik:RadMultiPage>
<asp:UpdatePanel ID="uxUpdatePanel_HiddenFields" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:HiddenField ID="uxHiddenField_Identifier" runat="server" />
<asp:HiddenField ID="uxHiddenField_Number" runat="server" />
<asp:HiddenField ID="uxHiddenField_RelatedIncidentIds" runat="server" />
<asp:HiddenField ID="uxHiddenField_NewRelatedIncidentIds" runat="server" OnValueChanged="uxHiddenField_NewRelatedIncidentIds_ValueChanged" />
<asp:HiddenField ID="uxHiddenField_RelatedProblemId" runat="server" OnValueChanged="uxHiddenField_RelatedProblemId_ValueChanged" />
<asp:HiddenField ID="uxHiddenField_NewRelatedProblemId" runat="server" OnValueChanged="uxHiddenField_NewRelatedProblemId_ValueChanged" />
<asp:HiddenField ID="uxHiddenField_AssigneeId" runat="server" />
<asp:HiddenField ID="uxHiddenField_EffectiveSLAId" runat="server" />
<asp:HiddenField ID="uxHiddenField_ServiceContractId" runat="server" />
<asp:HiddenField ID="uxHiddenField_ApplyTimeWorkedToServiceContract" runat="server" Value="false" />
<asp:HiddenField ID="uxHiddenField_PreviousAssigneeId" runat="server" />
<asp:HiddenField ID="uxHiddenField_PreviousStatusId" runat="server" />
<asp:HiddenField ID="uxHiddenField_CreatedDate" runat="server" />
<asp:HiddenField ID="uxHiddenField_TimeWorkedMin" runat="server" />
<asp:HiddenField ID="uxHiddenField_TimeWorkedHr" runat="server" />
<asp:HiddenField ID="uxHiddenField_ModifiedById" runat="server" />
<asp:HiddenField ID="uxHiddenField_ClosedDate" runat="server" />
<asp:HiddenField ID="uxHiddenField_ClosedBy" runat="server" />
<asp:HiddenField ID="uxHiddenField_CustomerId" runat="server" Value="0" OnValueChanged="uxHiddenField_CustomerId_ValueChanged" />
<asp:HiddenField ID="uxHiddenField_CompanyId" runat="server" Value="0" OnValueChanged="uxHiddenField_CompanyId_ValueChanged" />
<asp:HiddenField ID="uxHiddenField_AuthorId" runat="server" />
<asp:HiddenField ID="uxHiddenField_PreviousCategoryId" runat="server" />
<asp:HiddenField ID="uxHiddenField_GroupId" runat="server" />
<asp:HiddenField ID="uxHiddenField_SourceIncidentId" runat="server" Value="0" />
<asp:HiddenField ID="uxHiddenField_SourceProblemId" runat="server" Value="0" />
<asp:HiddenField ID="uxHiddenField_SourcePurchaseId" runat="server" Value="0" />
<asp:HiddenField ID="uxHiddenField_PromptOnClose" runat="server" />
<asp:HiddenField ID="uxHiddenField_PromptProblemOnClose" runat="server" />
<asp:HiddenField ID="uxHiddenField_OpenRelatedIncidentsExist" runat="server" />
<asp:HiddenField ID="uxHiddenField_OpenRelatedProblemsExist" runat="server" />
<asp:HiddenField ID="uxHiddenField_PreviousWorkAround" runat="server" />
<asp:HiddenField ID="uxHiddenField_CloseRelatedIncidents" runat="server" Value="false" />
<asp:HiddenField ID="uxHiddenField_ResolutionForIncidents" runat="server" />
<asp:HiddenField ID="uxHiddenField_CloseRelatedProblems" runat="server" Value="false" />
<asp:HiddenField ID="uxHiddenField_ResolutionForProblems" runat="server" />
<asp:HiddenField ID="uxHiddenField_RoutingComments" runat="server" />
<asp:HiddenField ID="uxHiddenField_SaveDialogWorkHistory" runat="server" />
<asp:HiddenField ID="uxHiddenField_SaveDialogCustomerWorkHistory" runat="server" />
<asp:HiddenField ID="uxHiddenField_ShowSaveDialog" runat="server" />
<asp:HiddenField ID="uxHiddenField_CustomerSource" runat="server" />
<asp:HiddenField ID="uxHiddenField_CustomerSyncKey" runat="server" />
<asp:HiddenField ID="uxHiddenField_TemplateId" runat="server" Value="0" />
<asp:HiddenField ID="uxHiddenField_WorkflowHierarchyId" runat="server" Value="0" />
<asp:HiddenField ID="uxHiddenField_LastEscDate" runat="server" />
<asp:HiddenField ID="uxHiddenField_DisplayEscWarningDialog" runat="server" />
<asp:HiddenField ID="uxHiddenField_ClearLoadBalRouteHistory" runat="server" />
<asp:HiddenField ID="uxHiddenField_RelatedChangeIds" runat="server" OnValueChanged="uxHiddenField_RelatedChangeIds_ValueChanged" />
<asp:HiddenField ID="uxHiddenField_RemoveFromHierarchy" runat="server" OnValueChanged="uxHiddenField_RemoveFromHierarchy_ValueChanged" />
<asp:HiddenField ID="uxHiddenField_OpenChildChangesExist" runat="server" />
<asp:HiddenField ID="uxHiddenField_CloseChildChanges" runat="server" Value="false" />
<asp:HiddenField ID="uxHiddenField_ResultsForChildChanges" runat="server" />
<asp:HiddenField ID="uxHiddenField_IsWorkflowParent" runat="server" />
<asp:HiddenField ID="uxHiddenField_AssociatedPurchaseIds" runat="server" />
<asp:HiddenField ID="uxHiddenField_NewAssociatedPurchaseIds" runat="server" OnValueChanged="uxHiddenField_NewAssociatedPurchaseIds_ValueChanged" />
<asp:HiddenField ID="txtSolutionFromKBASE" runat="server" />
<asp:HiddenField ID="uxHiddenField_IsCourtesyTicket" runat="server" Value="false" />
<asp:HiddenField ID="uxHiddenField_RequireCustomNumberOnSave" runat="server" />
<asp:Button ID="uxButton_Save" runat="server" OnClick="uxButton_Save_Click" Text="Save" style="display:none" />
<asp:Button ID="uxButton_SaveAndClose" runat="server" OnClick="uxButton_SaveAndClose_Click" Text="Save And Close" style="display:none" />
<asp:Button ID="uxButton_Delete" runat="server" Text="Delete" style="display:none" />
<asp:Button ID="uxButton_RouteToSelf" runat="server" OnClick="uxButton_RouteToSelf_Click" Text="Route To Self" style="display:none" />
<asp:Button ID="uxButton_Route" runat="server" OnClick="uxButton_Route_Click" Text="Route" style="display:none" />
<asp:Button ID="uxButton_RemoveAssignment" runat="server" OnClick="uxButton_RemoveAssignment_Click" Text="Remove Assignment" style="display:none" />
<asp:Button ID="uxButton_RemoveCustomer" runat="server" OnClick="uxButton_RemoveCustomer_Click" Text="Remove Customer" style="display:none" />
<asp:Button ID="uxButton_CloseAssociatedIncidents" runat="server" Text="Close Associated Incidents" style="display:none" />
<asp:Button ID="uxButton_InitiateApprovals" runat="server" Text="Initiate Approvals" OnClick="uxButton_InitiateApprovals_Click" style="display:none" />
</form>
<script type="text/javascript">var tabs = '<%= uxRadTabStrip.ClientID %>', radMenu = '<%= uxRadMenu.ClientID %>';</script>
</body>
</html>
