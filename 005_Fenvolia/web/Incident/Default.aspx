<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.IncidentPages.IncidentPage" %>
<%@ Register Assembly="Fenvolia" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fw" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<%@ Register Src="~/Common/userControls/DateInfo.ascx" TagPrefix="uc" TagName="DateInfo" %>
<%@ Register Src="~/Common/userControls/CategorySelect.ascx" TagPrefix="uc" TagName="CategorySelect" %>
<%@ Register Src="~/Common/userControls/FENVOLIAEditor.ascx" TagPrefix="uc" TagName="FENVOLIAEditor" %>
<%@ Register Src="~/Common/userControls/ExpandField.ascx" TagPrefix="uc" TagName="ExpandField" %>
<%@ Register Assembly="AjaxControlToolkit" Namespace="AjaxControlToolkit" TagPrefix="ajax" %>
<%@ Register Src="~/Common/userControls/HistoryViewer.ascx" TagPrefix="uc" TagName="HistoryViewer" %>
<%@ Register Src="~/Common/userControls/CustomFields.ascx" TagPrefix="uc" TagName="CustomFields" %>
<%@ Register Src="~/Common/userControls/AssetViewer.ascx" TagPrefix="uc" TagName="AssetViewer" %>
<%@ Register Src="~/Common/userControls/AssetScanViewer.ascx" TagPrefix="uc" TagName="AssetScanViewer" %>
<%@ Register Assembly="System.Web.Silverlight" Namespace="System.Web.UI.SilverlightControls" TagPrefix="sl" %>
<%@ Register Src="~/Common/userControls/AssociatedConfigurationItems.ascx" TagPrefix="uc" TagName="AssociatedConfigurationItems" %>
<%@ Register Src="~/Common/userControls/OthersToNotify.ascx" TagPrefix="uc" TagName="OthersToNotify" %>
<%@ Register Assembly="Fenvolia.cSupport.Web" Namespace="Fenvolia.cSupport.Web.UI.WebControls" TagPrefix="cs" %>
<%@ Register Src="~/Common/userControls/UrgencyImpactPrioritySelect.ascx" TagPrefix="uc" TagName="UrgencyImpactPrioritySelect" %>
<%@ Register Src="~/Common/userControls/AssigneeInfo.ascx" TagPrefix="uc" TagName="AssigneeInfo" %>
<%@ Register Src="~/Common/userControls/WorkItemAttachments.ascx" TagPrefix="uc" TagName="WorkItemAttachments" %>
<%@ Register Src="~/Common/userControls/ServiceContractInfo.ascx" TagPrefix="uc" TagName="ServiceContractInfo" %>
<%@ Register Src="~/Incident/UserControls/Save.ascx" TagPrefix="uc" TagName="Save" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
<title>Incident Page</title>

</head>
<body>
<form id="frmIncident" runat="server">
<asp:ScriptManager ID="uxScriptManager" runat="server" EnablePartialRendering="true" />
<fw:FenvoliaDialog ID="uxFenvoliaDialog_OpenIncidentsPrompt" runat="server">
<asp:Button ID="uxButton_ShowOpenIncidents" runat="server" Text="Show Open Incidents" OnClientClick="viewIncidentsForCustomer('BY_CUSTOMER', '1'); FenvoliaDialog.close('uxFenvoliaDialog_OpenIncidentsPrompt'); return false;" />
<asp:Button ID="uxButton_HideOpenIncidentsPrompt" runat="server" Text="Hide Open Incidents Prompt" OnClientClick="FenvoliaDialog.close('uxFenvoliaDialog_OpenIncidentsPrompt'); return false;" />
</fw:FenvoliaDialog>
<asp:UpdatePanel ID="uxUpdatePanel_MenuAndToolbar" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<div id="uxToolbarContainer" runat="server"></div>
<div id="uxToolbar_Save" runat="server" onclick="WorkItem.HandleSave('false');">Save...</div>
<div id="uxToolbar_SaveAndClose" runat="server" onclick="WorkItem.HandleSave('true');">Save and Close Window...</div>
<div id="uxToolbar_Print" runat="server" onclick="WorkItem.doPrint('incident');">Print...</div>
<div id="uxToolbar_NewIncident" runat="server" onclick="window.open('default.aspx');">Incident...</div>
<div id="uxToolbar_NewIncidentSameCustomer" runat="server">Incident Same Customer...</div>
<div id="uxToolbar_Separator" runat="server"></div>
<div id="uxToolbar_SelectCustomer" runat="server" onclick="WorkItem.selectCustomer('incident');">Select Customer...</div>
<div id="uxToolbar_ViewCustomer" runat="server" onclick="viewCustomerRecord();">View Customer...</div>
<div id="uxToolbar_ViewCompany" runat="server" onclick="viewCompanyRecord();">View Company...</div>
<div id="uxToolbar_CustomerEndSeparator" runat="server"></div>
<div id="uxToolbar_Categorize" runat="server" onclick="CategorySelect.ShowTreeView();">Categorize...</div>
<div id="uxToolbar_Knowledge" runat="server" onclick="WorkItem.checkKnowledge();">Knowledge for Categorization...</div>
<div id="uxToolbar_CategoryEndSeparator" runat="server"></div>
<div id="uxToolbar_Route" runat="server">Route...</div>
<div id="uxToolbar_RouteToSelf" runat="server" onclick="__doPostBack('uxButton_RouteToSelf','');">Route to Self</div>
<div id="uxToolbar_AddWorkHistory" runat="server" onclick="WorkItem.addEntryToWorkHistory('incident');">Add to Work History...</div>
<div id="uxToolbar_UseTemplate" runat="server" onclick="useTemplate();">Use Incident Template...</div>
<div id="uxToolbar_UseWorkflowTemplate" runat="server" onclick="useWorkflowTemplate();">Use Hierarchy Template...</div>
<div id="uxToolbar_Schedule" runat="server">Ticket Scheduling...</div>
<div id="uxToolbar_SelectAsset" runat="server" onclick="AssetViewer.selectAsset();">Select Asset...</div>
<div id="uxToolbar_NewAssetScan" runat="server" onclick="AssetScanViewer.openNewScan();">Scan...</div>
<div id="uxToolbar_NewSurvey" runat="server" onclick="showSurveySelectionDialog();">Survey...</div>
<div id="uxToolbar_NewCorrespondence" runat="server" onclick="WorkItem.sendEmail('Incident', null);">Correspondence...</div>
<table><tr id="uxTableRow_ServiceContractNotification" runat="server"><td></td></tr></table>
<table><tr id="acknowledgmentBar" runat="server" visible="false"><td>
<asp:Button ID="uxButton_AcknowledgeIncident" runat="server" OnClick="uxButton_AcknowledgeIncident_Click" Text="Acknowledge Incident" />
</td></tr></table>
<table><tr id="uxTableRow_ApprovalNotificationBar" runat="server" visible="false"><td><asp:Label ID="uxLabel_ApprovalBarText" runat="server" />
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
<asp:UpdatePanel ID="uxUpdatePanel_Details" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:ImageButton ID="uxImageButton_Customer" runat="server" />
<asp:LinkButton ID="uxLinkButton_CustomerName" runat="server" Text="Customer Name" />
<asp:Label ID="uxLabel_CustomerId" runat="server" />
<asp:Label ID="uxLabel_CustomerLocation" runat="server" />
<asp:Label ID="uxLabel_CustomerDepartment" runat="server" />
<asp:Label ID="uxLabel_CustomerCompany" runat="server" />
<asp:Label ID="uxLabel_CustomerPhone" runat="server" />
<asp:LinkButton ID="uxLinkButton_CustomerEmail" runat="server" Text="Customer Email" />
<asp:Label ID="uxLabel_CustomerEmail" runat="server" />
<asp:PlaceHolder ID="uxPlaceHolder_CustomerHistory" runat="server">
<asp:Label ID="uxLabel_CustomerHistory" runat="server" Text="Customer History:" />
<asp:LinkButton ID="uxLinkButton_OpenTickets" runat="server" Text="Open Tickets" />
<asp:LinkButton ID="uxLinkButton_SuspendedTickets" runat="server" Text="Suspended Tickets" />
<asp:LinkButton ID="uxLinkButton_ClosedTickets" runat="server" Text="Closed Tickets" />
<asp:LinkButton ID="uxLinkButton_ReopenedTickets" runat="server" Text="Reopened Tickets" />
<asp:Label ID="uxLabel_OpenTicketCount" runat="server" />
<asp:Label ID="uxLabel_SuspendedTicketCount" runat="server" />
<asp:Label ID="uxLabel_ClosedTicketCount" runat="server" />
<asp:Label ID="uxLabel_ReopenedTicketCount" runat="server" />
</asp:PlaceHolder>
<div id="uxDivAlternateNumber" runat="server">
<asp:Label ID="uxLabelAlternateNumber" runat="server" />
<asp:Label ID="uxLabelAlternateNumberReadOnly" runat="server" />
<asp:TextBox ID="uxTextBoxCustomNumber" runat="server" />
</div>
<asp:Label ID="uxLabel_NumberLabel" runat="server" Text="Number:" />
<asp:Label ID="uxLabel_Number" runat="server" />
<asp:Label ID="uxLabel_Status" runat="server" Text="Status:" />
<cs:IncidentStatusDropDownList ID="uxDropDownList_IncidentStatus" runat="server" />
<asp:UpdatePanel ID="uxUpdatePanel_AssigneeInfo" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<uc:DateInfo ID="uxDateInfo" runat="server" />
<asp:PlaceHolder ID="uxPlaceHolder_FollowupDate" runat="server">
<asp:Label ID="uxLabel_FollowupDate" runat="server" Text="Followup Date:" />
<telerik:RadDatePicker ID="uxRadDatePicker_FollowupDate" runat="server" />
</asp:PlaceHolder>
<asp:UpdatePanel ID="uxUpdatePanel_EffectiveSla" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:HiddenField ID="uxHiddenField_CategoryText" runat="server" />
<uc:CategorySelect ID="uxCategorySelect" runat="server" OnCategorySelectionChanged="uxHiddenField_CategoryId_ValueChanged" />
<asp:Label ID="uxLabel_EffectiveSlaLabel" runat="server" Text="Effective SLA:" />
<asp:HyperLink ID="uxHyperLink_EffectiveSla" runat="server" Text="Effective Sla" />
<asp:PlaceHolder ID="uxPlaceHolder_ViewApprovals" runat="server">
<asp:LinkButton ID="uxLinkButton_ViewApprovals" runat="server" Text="View Approvals" />
</asp:PlaceHolder>
<div id="uxDiv_AdditionalCustomersAndHierarchy" runat="server">
<asp:LinkButton ID="uxLinkButton_AdditionalCustomers" runat="server" Text="Additional Customers" />
<asp:Label ID="uxLabel_AdditionalCustomerCount" runat="server" />
<telerik:RadContextMenu ID="uxRadContextMenu_AdditionalCustomers" runat="server" />
<asp:LinkButton ID="uxLinkButton_ViewHierarchy" runat="server" Text="View Hierarchy" />
</div>
<asp:Button ID="uxButton_AdditionalCustomers" runat="server" OnClick="uxButton_AdditionalCustomers_Click" Text="Additional Customers" style="display:none" />
<div id="uxDiv_ShortDescription" runat="server">
<asp:Label ID="uxLabel_ShortDescription" runat="server" Text="Short Description:" />
<asp:ImageButton ID="uxImageButton_ShortDescriptionSpellCheck" runat="server" ImageUrl="~/Common/image/spellcheck.png" AlternateText="Spell Check" ToolTip="Spell Check" OnClientClick="return cSupport.spellCheck('uxRadSpell_ShortDescription');" />
<telerik:RadSpell ID="uxRadSpell_ShortDescription" runat="server" ControlToCheck="uxTextBox_ShortDescription" ButtonType="None" />
<asp:TextBox ID="uxTextBox_ShortDescription" runat="server" />
</div>
<asp:UpdatePanel ID="uxUpdatePanel_RadTabString" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<telerik:RadTabStrip ID="uxRadTabStrip" runat="server" MultiPageID="uxRadMultiPage" SelectedIndex="0"><Tabs><telerik:RadTab Text="Details" /><telerik:RadTab Text="History" /><telerik:RadTab Text="Custom" /><telerik:RadTab Text="Assets" /><telerik:RadTab Text="Scans" /><telerik:RadTab Text="Others To Notify" /><telerik:RadTab Text="Attachments" /><telerik:RadTab Text="Associated Items" /><telerik:RadTab Text="Approval Graph" /><telerik:RadTab Text="Configuration Items" /></Tabs></telerik:RadTabStrip>
<telerik:RadMultiPage ID="uxRadMultiPage" runat="server"><telerik:RadPageView ID="uxPageView_Details" runat="server">
<asp:UpdatePanel ID="uxUpdatePanel_EditorFields" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:Label ID="uxLabel_Description" runat="server" Text="Description:" />
<asp:ImageButton ID="imgSpellDescription" runat="server" ImageUrl="~/Common/image/spellcheck.png" AlternateText="Spell Check" ToolTip="Spell Check" OnClientClick="return cSupport.spellCheck('uxFenvoliaEditor_Description');" />
<uc:FENVOLIAEditor ID="uxFenvoliaEditor_Description" runat="server" />
<asp:Label ID="uxLabel_Resolution" runat="server" Text="Resolution:" />
<asp:ImageButton ID="imgSpellResolution" runat="server" ImageUrl="~/Common/image/spellcheck.png" AlternateText="Spell Check" ToolTip="Spell Check" OnClientClick="return cSupport.spellCheck('uxFenvoliaEditor_Resolution');" />
<uc:FENVOLIAEditor ID="uxFenvoliaEditor_Resolution" runat="server" />
</telerik:RadPageView><telerik:RadPageView ID="uxPageView_History" runat="server">
<asp:UpdatePanel ID="uxUpdatePanel_History" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:Label ID="lblTotalTimeWorked" runat="server" Text="Total Time Worked:" />
<asp:Literal ID="ltlTotalTimeWorkedHr" runat="server" /> hours
<asp:Literal ID="ltlTotalTimeWorkedMin" runat="server" /> minutes
<a id="uxExpandHistoryLink" runat="server">Expand History</a>
<asp:LinkButton ID="lbAddWorkHistory" runat="server" Text="Add Work History" OnClientClick="WorkItem.addEntryToWorkHistory('incident'); return false;" />
<asp:LinkButton ID="uxLinkButton_ViewTimeline" runat="server" Text="View Timeline" />
<asp:Button ID="hiddenHistoryRefreshButton" runat="server" Text="hidden History Refresh Button" style="display:none" />
<div id="idAttachPopup" runat="server"></div>
<ajax:PopupControlExtender ID="historyExtender" runat="server" TargetControlID="Head1" />
<asp:CheckBoxList ID="uxHistoryOptionsChkList" runat="server"><asp:ListItem Text="Work" /><asp:ListItem Text="Customer" /><asp:ListItem Text="Audit" /><asp:ListItem Text="SLA" /><asp:ListItem Text="Approval" /><asp:ListItem Text="Correspondence" /></asp:CheckBoxList>
<uc:HistoryViewer ID="uxHistoryViewer" runat="server" />
</telerik:RadPageView><telerik:RadPageView ID="uxPageView_CustomFields" runat="server">
<asp:UpdatePanel ID="uxUpdatePanel_CustomFields" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<uc:CustomFields ID="customFields" runat="server" />
</telerik:RadPageView><telerik:RadPageView ID="uxPageView_Assets" runat="server">
<asp:UpdatePanel ID="uxUpdatePanel_Assets" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<uc:AssetViewer ID="uxAssetViewer" runat="server" OnAssetsChanged="uxAssetViewer_AssetsChanged" />
</telerik:RadPageView><telerik:RadPageView ID="uxPageView_Scans" runat="server">
<asp:UpdatePanel ID="uxUpdatePanel_Scans" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<uc:AssetScanViewer ID="uxAssetScanViewer" runat="server" />
</telerik:RadPageView><telerik:RadPageView ID="uxPageView_OthersToNotify" runat="server">
<asp:UpdatePanel ID="uxUpdatePanel_OthersToNotify" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<uc:OthersToNotify ID="uxOthersToNotify_Incident" runat="server" TypeOfOTN="Incident" />
</telerik:RadPageView><telerik:RadPageView ID="uxPageView_Attachments" runat="server">
<asp:UpdatePanel ID="uxUpdatePanel_Attachments" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<uc:WorkItemAttachments ID="uxWorkItemAttachments" runat="server" />
</telerik:RadPageView><telerik:RadPageView ID="uxPageView_AssociatedWorkItems" runat="server">
<asp:UpdatePanel ID="uxUpdatePanel_AssociatedWorkItems" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:LinkButton ID="uxLinkButton_DisassociateWorkItems" runat="server" OnClick="uxLinkButton_DisassociateWorkItems_Click" Text="Disassociate Work Items" />
<asp:Label ID="uxLabel_AssociateWorkItems" runat="server" Text="Associate Work Items:" />
<asp:PlaceHolder ID="uxPlaceHolder_ProblemOpen" runat="server" />
<asp:LinkButton ID="uxLinkButton_AssociateNewProblem" runat="server" Text="Associate New Problem" />
<asp:PlaceHolder ID="uxPlaceHolder_ProblemSeparator" runat="server" />
<asp:LinkButton ID="uxLinkButton_AssociateExistingProblem" runat="server" Text="Associate Existing Problem" />
<asp:PlaceHolder ID="uxPlaceHolder_ProblemClose" runat="server" />
<asp:PlaceHolder ID="uxPlaceHolder_ChangeOpen" runat="server" />
<asp:LinkButton ID="uxLinkButton_AssociateNewChange" runat="server" Text="Associate New Change" />
<asp:PlaceHolder ID="uxPlaceHolder_ChangeSeparator" runat="server" />
<asp:LinkButton ID="uxLinkButton_AssociateExistingChange" runat="server" Text="Associate Existing Change" />
<asp:PlaceHolder ID="uxPlaceHolder_ChangeClose" runat="server" />
<asp:PlaceHolder ID="uxPlaceHolder_PurchaseOpen" runat="server" />
<asp:LinkButton ID="uxLinkButton_AssociateNewPurchase" runat="server" Text="Associate New Purchase" />
<asp:PlaceHolder ID="uxPlaceHolder_PurchaseSeparator" runat="server" />
<asp:LinkButton ID="uxLinkButton_AssociateExistingPurchase" runat="server" Text="Associate Existing Purchase" />
<asp:PlaceHolder ID="uxPlaceHolder_PurchaseClose" runat="server" />
<div id="uxDiv_AssociatedWorkItemsGrid" runat="server"></div>
<fw:FenvoliaGridView ID="uxGridView_AssociatedWorkItems" DataSourceID="uxObjectDataSource_AssociatedWorkItems" runat="server" DataKeyNames="DataKey" RowSelectorDataKeyName="DataKey" AutoGenerateRowSelector="true" AutoGenerateColumns="false" AllowSorting="true">
<Columns>
<asp:TemplateField HeaderText="Number" SortExpression="Number"><ItemTemplate><asp:LinkButton ID="uxLinkButton_Number" runat="server" Text='<%# Eval("Number") %>' OnClientClick='<%# String.Format("WorkItem.openWorkItem({0}, \"{1}\");return false;", Eval("Identifier"), Eval("EntityType")) %>' /></ItemTemplate></asp:TemplateField>
<asp:BoundField DataField="EntityName" HeaderText="Type" SortExpression="EntityName" />
<asp:BoundField DataField="CreatedDate" HeaderText="Created" SortExpression="CreatedDate" />
<asp:TemplateField HeaderText="Assignee"><ItemTemplate><%# Eval("Assignee.DisplayName") %></ItemTemplate></asp:TemplateField>
</Columns>
</fw:FenvoliaGridView>
<asp:ObjectDataSource ID="uxObjectDataSource_AssociatedWorkItems" TypeName="Fenvolia.cSupport.Web.UI.PurchasePages.PurchasePage" SelectMethod="Select" SortParameterName="sortExpression" runat="server" OnSelecting="uxObjectDataSource_AssociatedWorkItems_Selecting" />
<asp:Label ID="uxLabel_DenotesSource" runat="server" Text="* Denotes Source Work Item" />
<asp:LinkButton ID="uxLinkButton_RefreshAssociated" runat="server" Text="Refresh Associated" />
</telerik:RadPageView><telerik:RadPageView ID="uxPageView_ApprovalGraph" runat="server">
<asp:UpdatePanel ID="uxUpdatePanel_ApprovalGraph" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<a id="uxExpandApprovalHistoryLink" runat="server">Expand Approval History</a>
<div id="uxDiv_Silverlight" runat="server"></div>
<sl:Silverlight ID="uxSilverlight_ApprovalGraph" runat="server" />
</telerik:RadPageView><telerik:RadPageView ID="uxPageView_ConfigurationItems" runat="server">
<uc:AssociatedConfigurationItems ID="uxAssociatedConfigurationItems" runat="server" />
</telerik:RadPageView></telerik:RadMultiPage>
<uc:ExpandField ID="uxExpandField" runat="server" />
<asp:HiddenField ID="txtProblemIdFromCategory" runat="server" OnValueChanged="uxHiddenField_txtProblemIdFromCategory_ValueChanged" />
<input type="hidden" id="txtCreatedFromProblemNumber" runat="server" />
<asp:UpdatePanel ID="uxUpdatePanel_HiddenFields" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:HiddenField ID="uxHiddenField_Identifier" runat="server" Value="0" />
<asp:HiddenField ID="uxHiddenField_Number" runat="server" />
<asp:HiddenField ID="uxHiddenField_Guid" runat="server" />
<asp:HiddenField ID="uxHiddenField_AssigneeId" runat="server" />
<asp:HiddenField ID="uxHiddenField_AuthorId" runat="server" />
<asp:HiddenField ID="uxHiddenField_PreviousAssigneeId" runat="server" />
<asp:HiddenField ID="uxHiddenField_PreviousStatusId" runat="server" />
<asp:HiddenField ID="uxHiddenField_PreviousPriority" runat="server" />
<asp:HiddenField ID="uxHiddenField_ServiceContractId" runat="server" Value="0" />
<asp:HiddenField ID="uxHiddenField_ApplyTimeWorkedToServiceContract" runat="server" Value="false" />
<asp:HiddenField ID="uxHiddenField_CreatedDate" runat="server" />
<asp:HiddenField ID="uxHiddenField_TimeWorkedMin" runat="server" />
<asp:HiddenField ID="uxHiddenField_TimeWorkedHr" runat="server" />
<asp:HiddenField ID="uxHiddenField_ModifiedById" runat="server" />
<asp:HiddenField ID="uxHiddenField_ClosedDate" runat="server" />
<asp:HiddenField ID="uxHiddenField_FollowupDate" runat="server" />
<asp:HiddenField ID="uxHiddenField_ClosedBy" runat="server" />
<asp:HiddenField ID="uxHiddenField_CustomerId" runat="server" OnValueChanged="uxHiddenField_CustomerId_ValueChanged" />
<asp:HiddenField ID="uxHiddenField_CompanyId" runat="server" OnValueChanged="uxHiddenField_CompanyId_ValueChanged" />
<asp:HiddenField ID="uxHiddenField_EffectiveSLAId" runat="server" />
<asp:HiddenField ID="uxHiddenField_PreviousCategoryId" runat="server" />
<asp:HiddenField ID="uxHiddenField_GroupId" runat="server" />
<asp:HiddenField ID="uxHiddenField_SourceIncidentId" runat="server" />
<asp:HiddenField ID="uxHiddenField_SourceChangeId" runat="server" />
<asp:HiddenField ID="uxHiddenField_PromptOnClose" runat="server" />
<asp:HiddenField ID="uxHiddenField_OpenRelatedIncidentsExist" runat="server" />
<asp:HiddenField ID="uxHiddenField_IsWorkflowParent" runat="server" />
<asp:HiddenField ID="uxHiddenField_MissedEmergencyEscalationsCount" runat="server" />
<asp:HiddenField ID="uxHiddenField_EscalationsCount" runat="server" />
<asp:HiddenField ID="uxHiddenField_ChildTicketResolutions" runat="server" />
<asp:HiddenField ID="uxHiddenField_RequireCustomNumberOnSave" runat="server" />
<asp:HiddenField ID="uxHiddenField_RightAnswerOptions" runat="server" />
<asp:HiddenField ID="uxHiddenField_TemplateId" runat="server" OnValueChanged="uxHiddenField_TemplateId_ValueChanged" />
<asp:HiddenField ID="uxHiddenField_RoutingComments" runat="server" />
<asp:HiddenField ID="uxHiddenField_LastEscalationDate" runat="server" />
<asp:HiddenField ID="uxHiddenField_RouteCount" runat="server" />
<asp:HiddenField ID="uxHiddenField_CustomerSource" runat="server" />
<asp:HiddenField ID="uxHiddenField_CustomerSyncKey" runat="server" />
<asp:HiddenField ID="uxHiddenField_ShowSaveDialog" runat="server" />
<asp:HiddenField ID="uxHiddenField_ShowSaveToKbaseOption" runat="server" />
<asp:HiddenField ID="uxHiddenField_SaveDialogWorkHistory" runat="server" />
<asp:HiddenField ID="uxHiddenField_SaveDialogCustomerWorkHistory" runat="server" />
<asp:HiddenField ID="uxHiddenField_SaveKbaseEntry" runat="server" />
<asp:HiddenField ID="uxHiddenField_ClearLoadBalRouteHistory" runat="server" />
<asp:HiddenField ID="txtSolutionFromKBASE" runat="server" />
<asp:HiddenField ID="uxHiddenField_DisabledDescription" runat="server" />
<asp:HiddenField ID="uxHiddenField_DisabledResolution" runat="server" />
<asp:HiddenField ID="uxHiddenField_ShortDescriptionRequired" runat="server" />
<asp:HiddenField ID="uxHiddenField_ScheduleType" runat="server" />
<asp:HiddenField ID="uxHiddenField_StartDate" runat="server" />
<asp:HiddenField ID="uxHiddenField_WarningInterval" runat="server" />
<asp:HiddenField ID="uxHiddenField_GenerationInterval" runat="server" />
<asp:HiddenField ID="uxHiddenField_EndAfter" runat="server" />
<asp:HiddenField ID="uxHiddenField_EndDate" runat="server" />
<asp:HiddenField ID="uxHiddenField_RecurrenceType" runat="server" />
<asp:HiddenField ID="uxHiddenField_OccuranceCount" runat="server" />
<asp:HiddenField ID="uxHiddenField_ScheduleData1" runat="server" />
<asp:HiddenField ID="uxHiddenField_ScheduleData2" runat="server" />
<asp:HiddenField ID="uxHiddenField_ScheduleData3" runat="server" />
<asp:HiddenField ID="uxHiddenField_StatusIdentifier" runat="server" />
<asp:HiddenField ID="uxHiddenField_CloseStatusIdentifier" runat="server" />
<asp:HiddenField ID="uxHiddenField_LastStatus" runat="server" />
<asp:HiddenField ID="uxHiddenField_IndexProblemCloseStatus" runat="server" />
<asp:HiddenField ID="uxHiddenField_ClosedFromProblem" runat="server" />
<asp:HiddenField ID="uxHiddenField_AssociatedChangeIds" runat="server" />
<asp:HiddenField ID="uxHiddenField_NewAssociatedChangeIds" runat="server" OnValueChanged="uxHiddenField_NewAssociatedChangeIds_ValueChanged" />
<asp:HiddenField ID="uxHiddenField_AssociatedPurchaseIds" runat="server" />
<asp:HiddenField ID="uxHiddenField_NewAssociatedPurchaseIds" runat="server" OnValueChanged="uxHiddenField_NewAssociatedPurchaseIds_ValueChanged" />
<asp:HiddenField ID="uxHiddenField_AllowImages" runat="server" />
<asp:HiddenField ID="uxHiddenField_DisplayEscWarningAlert" runat="server" />
<asp:HiddenField ID="uxHiddenField_DeleteRelationshipAction" runat="server" OnValueChanged="uxHiddenField_DeleteRelationshipAction_ValueChanged" />
<asp:HiddenField ID="uxHiddenField_RelatedIncidentIds" runat="server" />
<asp:HiddenField ID="uxHiddenField_IsCourtesyTicket" runat="server" Value="false" />
<asp:HiddenField ID="uxHiddenField_AltNumberLabel" runat="server" />
<asp:Button ID="uxButton_Save" runat="server" OnClick="uxButton_Save_Click" Text="Save" style="display:none" />
<asp:Button ID="uxButton_SaveAndClose" runat="server" OnClick="uxButton_SaveAndClose_Click" Text="Save And Close" style="display:none" />
<asp:Button ID="uxButton_RouteToSelf" runat="server" OnClick="uxButton_RouteToSelf_Click" Text="Route To Self" style="display:none" />
<asp:Button ID="uxButton_Route" runat="server" Text="Route" style="display:none" />
<asp:Button ID="uxButton_InitiateApprovals" runat="server" Text="Initiate Approvals" OnClick="uxButton_InitiateApprovals_Click" style="display:none" />
<uc:UrgencyImpactPrioritySelect ID="uxUIP_Select" runat="server" />
<cs:FenvoliaRadMenu ID="uxRadMenu" runat="server" />
<uc:AssigneeInfo ID="uxAssigneeInfo" runat="server" />
<uc:ServiceContractInfo ID="uxServiceContractInfo" runat="server" />
<uc:Save ID="uxIncidentSaveDialog" runat="server" OnSaveCompleted="uxIncidentSaveDialog_SaveCompleted" />
<asp:HiddenField ID="uxHiddenField_TemplateIsAutoClose" runat="server" />
</form>
</body>
</html>
