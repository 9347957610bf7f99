<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.PurchasePages.PurchasePage" %>
<%@ Register Assembly="Fenvolia.cSupport.Web" Namespace="Fenvolia.cSupport.Web.UI.WebControls" TagPrefix="cs" %>
<%@ Register Src="~/Common/userControls/CustomerOrCompanyOrRepInfo.ascx" TagPrefix="uc" TagName="CustomerOrCompanyOrRepInfo" %>
<%@ Register Src="~/Purchase/UserControls/SavePurchase.ascx" TagPrefix="uc" TagName="SavePurchase" %>
<%@ Register Src="~/Common/userControls/WorkItemAttachments.ascx" TagPrefix="uc" TagName="WorkItemAttachments" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<%@ Register Src="~/Common/userControls/ServiceHierarchyDialog.ascx" TagPrefix="uc" TagName="ServiceHierarchyDialog" %>
<%@ Register Src="~/Common/userControls/AssigneeInfo.ascx" TagPrefix="uc" TagName="AssigneeInfo" %>
<%@ Register Src="~/Common/userControls/DateInfo.ascx" TagPrefix="uc" TagName="DateInfo" %>
<%@ Register Src="~/Common/userControls/CostCenterSelect.ascx" TagPrefix="uc" TagName="CostCenterSelect" %>
<%@ Register Src="~/Common/userControls/FENVOLIAEditor.ascx" TagPrefix="uc" TagName="FENVOLIAEditor" %>
<%@ Register Src="~/Common/userControls/PurchaseProductViewer.ascx" TagPrefix="uc" TagName="PurchaseProductViewer" %>
<%@ Register Src="~/Common/userControls/ExpandField.ascx" TagPrefix="uc" TagName="ExpandField" %>
<%@ Register Assembly="AjaxControlToolkit" Namespace="AjaxControlToolkit" TagPrefix="ajax" %>
<%@ Register Src="~/Common/userControls/HistoryViewer.ascx" TagPrefix="uc" TagName="HistoryViewer" %>
<%@ Register Src="~/Common/userControls/CustomFields.ascx" TagPrefix="uc" TagName="CustomFields" %>
<%@ Register Assembly="Fenvolia" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fw" %>
<%@ Register Src="~/Common/userControls/AssetViewer.ascx" TagPrefix="uc" TagName="AssetViewer" %>
<%@ Register Assembly="System.Web.Silverlight" Namespace="System.Web.UI.SilverlightControls" TagPrefix="sl" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>Purchase Page</title>

</head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager" runat="server" EnablePartialRendering="true" />
<cs:FenvoliaRadMenu ID="uxRadMenu" runat="server" />
<uc:CustomerOrCompanyOrRepInfo ID="uxRecipientInfo" runat="server" PersonTitle="Recipient" PersonClientClick="return pickImportantPerson('Recipient');" />
<uc:CustomerOrCompanyOrRepInfo ID="uxRequestedByInfo" runat="server" PersonTitle="Requested By" PersonClientClick="return pickImportantPerson('RequestedBy');" />
<uc:CustomerOrCompanyOrRepInfo ID="uxBillToInfo" runat="server" PersonTitle="Bill To" PersonClientClick="return pickImportantPerson('BillTo');" />
<uc:SavePurchase ID="uxSaveDialog" runat="server" OnSaveDialogCompleted="dialogSavePurchase_SaveDialogCompleted" />
<telerik:RadStyleSheetManager ID="uxRadStyleSheetManager" runat="server" />
<uc:ServiceHierarchyDialog ID="uxServiceHierarchyDialog" runat="server" />
<asp:UpdatePanel ID="updatePanel_MenuAndToolbar" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<div id="uxToolbar_Save" runat="server" onclick="WorkItem.HandleSave('false');">Save...</div>
<div id="uxToolbar_SaveAndClose" runat="server" onclick="WorkItem.HandleSave('true');">Save and Close Window...</div>
<div id="uxToolbar_Print" runat="server" onclick="WorkItem.doPrint('purchase');">Print...</div>
<div id="uxToolbar_NewPurchase" runat="server" onclick="window.open('default.aspx');">Purchase Request...</div>
<div id="uxToolbar_AddWorkHistory" runat="server" onclick="WorkItem.addEntryToWorkHistory('purchase');">Add to Work History...</div>
<div id="uxToolbar_UseTemplate" runat="server" onclick="useTemplate();">Use Purchase Request Template...</div>
<div id="uxToolbar_SelectAsset" runat="server" onclick="AssetViewer.selectAsset();">Select Asset...</div>
<div id="uxToolbar_NewCorrespondence" runat="server" onclick="WorkItem.sendEmail('Purchase', null);">Correspondence...</div>
<table id="uxTable_ApprovalActions" runat="server" visible="false"><tr><td><asp:Label ID="uxLabel_ApprovalBarText" runat="server" />
<asp:Button ID="uxButton_CancelApprovals" runat="server" Text="Cancel Approvals" />
<asp:Button ID="uxButton_CloseWindow" runat="server" Text="Close Window" />
<asp:DropDownList ID="uxDropDownList_ApprovalActions" runat="server"><asp:ListItem Value="0">Select an Action</asp:ListItem><asp:ListItem Value="1">Comment Only</asp:ListItem><asp:ListItem Value="2">Decline</asp:ListItem><asp:ListItem Value="3">Approve</asp:ListItem><asp:ListItem Value="4">Cancel Approvals</asp:ListItem></asp:DropDownList>
<span id="uxSpan_ApporverOverride" runat="server">
<asp:DropDownList ID="uxDropDownList_CurrentApprovers" runat="server" />
<asp:Label ID="uxLabel_CurrentApprover" runat="server" />
</span>
<asp:ImageButton ID="uxImageButton_ApprovalCommentSpellCheck" runat="server" ImageUrl="~/Common/image/spellcheck.png" AlternateText="Spell Check" ToolTip="Spell Check" OnClientClick="return cSupport.spellCheck('uxRadSpell_ApprovalComment');" />
<telerik:RadSpell ID="uxRadSpell_ApprovalComment" runat="server" ControlToCheck="uxTextBox_ApprovalComment" ButtonType="None" />
<asp:TextBox ID="uxTextBox_ApprovalComment" runat="server" />
<asp:Button ID="uxButton_CancelSubmitApproval" runat="server" Text="Cancel Submit Approval" />
<asp:Button ID="uxButton_SubmitApprovals" runat="server" OnClick="uxButton_SubmitApprovals_Click" Text="Submit Approvals" />
</td></tr></table>
<asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<uc:AssigneeInfo ID="uxAssigneeInfo" runat="server" />
<div id="uxDivAlternateNumber" runat="server">
<asp:Label ID="uxLabelAlternateNumber" runat="server" />
<asp:Label ID="uxLabelAlternateNumberReadOnly" runat="server" />
<asp:TextBox ID="uxTextBoxCustomNumber" runat="server" />
</div>
<asp:Label ID="uxLabel_PurchaseNumberLabel" runat="server" Text="Purchase Number:" />
<asp:Label ID="uxLabel_PurchaseNumber" runat="server" />
<asp:Label ID="uxLabel_ChangeStatus" runat="server" Text="Status:" />
<cs:PurchaseStatusDropDownList ID="uxDropDownList_PurchaseStatus" runat="server" />
<asp:Label ID="uxLabel_RequestNumber" runat="server" Text="Request Number:" />
<asp:TextBox ID="uxTextBox_RequestNumber" runat="server" />
<uc:DateInfo ID="uxDateInfo" runat="server" />
<uc:CostCenterSelect ID="uxCostCenterSelect" runat="server" />
<asp:PlaceHolder ID="uxPlaceHolder_AssociatedCost" runat="server">
<asp:Label ID="uxLabel_AssociatedCostLabel" runat="server" Text="Associated Cost:" />
<asp:Label ID="uxLabel_AssociatedCost" runat="server" />
</asp:PlaceHolder>
<asp:PlaceHolder ID="uxPlaceHolder_ViewApprovals" runat="server">
<asp:LinkButton ID="uxLinkButton_ViewApprovals" runat="server" Text="View Approvals" />
</asp:PlaceHolder>
<asp:PlaceHolder ID="uxPlaceHolder_ViewServiceHierarchy" runat="server">
<asp:LinkButton ID="uxLinkButton_ViewServiceHierarchy" runat="server" OnClick="uxLinkButton_ViewServiceHierarchy_Click" Text="View Service Hierarchy" />
</asp:PlaceHolder>
<asp:Label ID="uxLabel_ShortDescription" runat="server" Text="Short Description:" />
<asp:ImageButton ID="uxImageButton_ShortDescriptionSpellCheck" runat="server" Visible="false" />
<telerik:RadSpell ID="uxRadSpell_ShortDescription" runat="server" ControlToCheck="uxTextBox_ShortDescription" />
<asp:TextBox ID="uxTextBox_ShortDescription" runat="server" />
<asp:UpdatePanel ID="uxUpdatePanel_RadTabString" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<telerik:RadTabStrip ID="uxRadTabStrip" runat="server" MultiPageID="uxRadMultiPage" SelectedIndex="0"><Tabs><telerik:RadTab Text="Details" /><telerik:RadTab Text="History" /><telerik:RadTab Text="Custom" /><telerik:RadTab Text="Attachments" /><telerik:RadTab Text="Associated Items" /><telerik:RadTab Text="Assets" /><telerik:RadTab Text="Approval Graph" /></Tabs></telerik:RadTabStrip>
<telerik:RadMultiPage ID="uxRadMultiPage" runat="server"><telerik:RadPageView ID="uxPageView_Details" runat="server">
<asp:Label ID="uxLabel_Comments" runat="server" Text="Comments:" />
<asp:ImageButton ID="imgSpellComments" runat="server" ImageUrl="~/Common/image/spellcheck.png" AlternateText="Spell Check" ToolTip="Spell Check" OnClientClick="return cSupport.spellCheck('uxFenvoliaEditor_Comments');" />
<uc:FENVOLIAEditor ID="uxFenvoliaEditor_Comments" runat="server" />
<uc:PurchaseProductViewer ID="uxPurchaseProductViewer" runat="server" />
</telerik:RadPageView><telerik:RadPageView ID="uxPageView_History" runat="server">
<asp:UpdatePanel ID="UpdatePanel_History" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:Label ID="lblTotalTimeWorked" runat="server" Text="Total Time Worked:" />
<asp:Literal ID="ltlTotalTimeWorkedHr" runat="server" />
<asp:Literal ID="ltlTotalTimeWorkedMin" runat="server" />
<a id="uxExpandHistoryLink" runat="server">Expand History</a>
<asp:LinkButton ID="lbAddWorkHistory" runat="server" Text="Add Work History" />
<asp:Button ID="hiddenHistoryRefreshButton" runat="server" Text="hidden History Refresh Button" style="display:none" />
<div id="idAttachPopup" runat="server"></div>
<ajax:PopupControlExtender ID="historyExtender" runat="server" TargetControlID="form1" />
<asp:CheckBoxList ID="uxHistoryOptionsChkList" runat="server"><asp:ListItem Text="Work" /><asp:ListItem Text="Customer Work" /><asp:ListItem Text="Audit" /><asp:ListItem Text="Approval" /><asp:ListItem Text="Correspondence" /></asp:CheckBoxList>
<uc:HistoryViewer ID="uxHistoryViewer" runat="server" />
</telerik:RadPageView><telerik:RadPageView ID="uxPageView_CustomFields" runat="server">
<asp:UpdatePanel ID="updatePanel_CustomFields" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<uc:CustomFields ID="customFields" runat="server" />
</telerik:RadPageView><telerik:RadPageView ID="uxPageView_Attachments" runat="server">
<asp:UpdatePanel ID="updatePanel_Attachments" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<uc:WorkItemAttachments ID="uxWorkItemAttachments" runat="server" />
</telerik:RadPageView><telerik:RadPageView ID="uxPageView_AssociatedWorkItems" runat="server">
<asp:UpdatePanel ID="updatePanel_AssociatedWorkItems" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:LinkButton ID="uxLinkButton_RemoveAssociatedWorkItems" runat="server" OnClick="uxLinkButton_RemoveAssociatedWorkItems_Click" Text="Remove Associated Work Items" />
<asp:Label ID="uxLabel_AssociateWorkItems" runat="server" Text="Associate Work Items:" />
<asp:PlaceHolder ID="uxPlaceHolder_IncidentOpen" runat="server" />
<asp:LinkButton ID="uxLinkButton_AssociateNewIncident" runat="server" Text="Associate New Incident" />
<asp:PlaceHolder ID="uxPlaceHolder_IncidentSeparator" runat="server" />
<asp:LinkButton ID="uxLinkButton_AssociateExistingIncident" runat="server" Text="Associate Existing Incident" />
<asp:PlaceHolder ID="uxPlaceHolder_IncidentClose" runat="server" />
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
<asp:LinkButton ID="uxLinkButton_RefreshAssociated" runat="server" OnClick="uxLinkButton_RefreshAssociated_Click" Text="Refresh Associated" />
<div id="uxDiv_AssociatedWorkItemsGrid" runat="server"></div>
<fw:FenvoliaGridView ID="uxGridView_AssociatedWorkItems" DataSourceID="uxObjectDataSource_AssociatedWorkItems" runat="server" OnDataBound="uxGridView_AssociatedWorkItems_DataBound" DataKeyNames="DataKey" RowSelectorDataKeyName="DataKey" AutoGenerateColumns="false" AllowSorting="true">
<Columns>
<asp:TemplateField HeaderText="Number" SortExpression="Number"><ItemTemplate><asp:LinkButton ID="uxLinkButton_Number" runat="server" Text='<%# Eval("Number") %>' /><asp:Label ID="uxLabel_IsSource" runat="server" Text="*" Visible="false" /><asp:Label ID="uxLabel_PurchaseIsSource" runat="server" Text="**" Visible="false" /></ItemTemplate></asp:TemplateField>
<asp:BoundField DataField="EntityName" HeaderText="Type" SortExpression="EntityName" />
<asp:TemplateField HeaderText="Created" SortExpression="CreatedDate"><ItemTemplate><asp:Label ID="uxLabel_CreatedDateItemTemplate" runat="server" Text='<%# Eval("CreatedDate") %>' /></ItemTemplate></asp:TemplateField>
<asp:TemplateField HeaderText="Assignee"><ItemTemplate><%# Eval("Assignee.DisplayName") %></ItemTemplate></asp:TemplateField>
</Columns>
</fw:FenvoliaGridView>
<asp:ObjectDataSource ID="uxObjectDataSource_AssociatedWorkItems" TypeName="Fenvolia.cSupport.Web.UI.PurchasePages.PurchasePage" SelectMethod="Select" SortParameterName="sortExpression" runat="server" OnSelecting="uxObjectDataSource_AssociatedWorkItems_Selecting" />
<asp:Label ID="uxLabel_DenotesSource" runat="server" />
</telerik:RadPageView><telerik:RadPageView ID="uxPageView_Assets" runat="server">
<asp:UpdatePanel ID="updatePanel_AssetFrame" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<uc:AssetViewer ID="uxAssetViewer" runat="server" />
</telerik:RadPageView><telerik:RadPageView ID="uxPageView_ApprovalGraph" runat="server">
<asp:UpdatePanel ID="uxUpdatePanel_ApprovalGraph" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<a id="uxExpandApprovalHistoryLink" runat="server">Expand Approval History</a>
<div id="uxDiv_Silverlight" runat="server"></div>
<sl:Silverlight ID="uxSilverlight_ApprovalGraph" runat="server" />
</telerik:RadPageView></telerik:RadMultiPage>
<uc:ExpandField ID="uxExpandField" runat="server" />
<asp:UpdatePanel ID="uxUpdatePanel_HiddenFields" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:HiddenField ID="uxHiddenField_Identifier" runat="server" />
<asp:HiddenField ID="uxHiddenField_Number" runat="server" />
<asp:HiddenField ID="uxHiddenField_CreatedDate" runat="server" />
<asp:HiddenField ID="uxHiddenField_ModifiedById" runat="server" />
<asp:HiddenField ID="uxHiddenField_ClosedDate" runat="server" />
<asp:HiddenField ID="uxHiddenField_ClosedBy" runat="server" />
<asp:HiddenField ID="uxHiddenField_PreviousStatusId" runat="server" />
<asp:HiddenField ID="uxHiddenField_TimeWorkedMin" runat="server" />
<asp:HiddenField ID="uxHiddenField_TimeWorkedHr" runat="server" />
<asp:HiddenField ID="uxHiddenField_AuthorId" runat="server" />
<asp:HiddenField ID="uxHiddenField_SaveDialogWorkHistory" runat="server" />
<asp:HiddenField ID="uxHiddenField_SaveDialogCustomerWorkHistory" runat="server" />
<asp:HiddenField ID="uxHiddenField_CostCenterId" runat="server" Value="0" />
<asp:HiddenField ID="uxHiddenField_JobFunctionId" runat="server" Value="0" />
<asp:HiddenField ID="uxHiddenField_SourceIncidentId" runat="server" Value="0" />
<asp:HiddenField ID="uxHiddenField_SourceProblemId" runat="server" Value="0" />
<asp:HiddenField ID="uxHiddenField_SourceChangeId" runat="server" Value="0" />
<asp:HiddenField ID="uxHiddenField_SourceAssetId" runat="server" Value="0" />
<asp:HiddenField ID="uxHiddenField_VendorProductId" runat="server" />
<asp:HiddenField ID="uxHiddenField_VendorRate" runat="server" />
<asp:HiddenField ID="uxHiddenField_PurchaseProductId" runat="server" />
<asp:HiddenField ID="uxHiddenField_AssociatedIncidentIds" runat="server" />
<asp:HiddenField ID="uxHiddenField_NewAssociatedIncidentIds" runat="server" OnValueChanged="uxHiddenField_NewAssociatedIncidentIds_ValueChanged" />
<asp:HiddenField ID="uxHiddenField_AssociatedProblemIds" runat="server" />
<asp:HiddenField ID="uxHiddenField_NewAssociatedProblemIds" runat="server" OnValueChanged="uxHiddenField_NewAssociatedProblemIds_ValueChanged" />
<asp:HiddenField ID="uxHiddenField_AssociatedChangeIds" runat="server" />
<asp:HiddenField ID="uxHiddenField_NewAssociatedChangeIds" runat="server" OnValueChanged="uxHiddenField_NewAssociatedChangeIds_ValueChanged" />
<asp:HiddenField ID="uxHiddenField_CustomerRequestedById" runat="server" Value="0" />
<asp:HiddenField ID="uxHiddenField_CustomerRequestedByCompanyId" runat="server" Value="0" />
<asp:HiddenField ID="uxHiddenField_RepRequestedById" runat="server" Value="0" />
<asp:HiddenField ID="uxHiddenField_CustomerRecipientId" runat="server" Value="0" />
<asp:HiddenField ID="uxHiddenField_CustomerRecipientCompanyId" runat="server" Value="0" />
<asp:HiddenField ID="uxHiddenField_RepRecipientId" runat="server" Value="0" />
<asp:HiddenField ID="uxHiddenField_CustomerBillToId" runat="server" Value="0" />
<asp:HiddenField ID="uxHiddenField_CustomerBillToCompanyId" runat="server" Value="0" />
<asp:HiddenField ID="uxHiddenField_RepBillToId" runat="server" Value="0" />
<asp:HiddenField ID="uxHiddenField_AllReceived" runat="server" Value="false" />
<asp:HiddenField ID="uxHiddenField_ClosePurchase" runat="server" Value="false" />
<asp:HiddenField ID="uxHiddenField_TemplateId" runat="server" Value="0" OnValueChanged="uxHiddenField_TemplateId_ValueChanged" />
<asp:HiddenField ID="uxHiddenField_LineItemCount" runat="server" />
<asp:HiddenField ID="uxHiddenField_ShowSaveDialog" runat="server" />
<asp:HiddenField ID="uxHiddenField_PurchaseProductIdFromWorkHistory" runat="server" />
<asp:HiddenField ID="uxHiddenField_RequireCustomNumberOnSave" runat="server" />
<asp:HiddenField ID="uxHiddenField_CloseWindow" runat="server" />
<asp:Button ID="uxButton_Save" runat="server" OnClick="uxButton_Save_Click" Text="Save" style="display:none" />
<asp:Button ID="uxButton_SaveAndClose" runat="server" OnClick="uxButton_SaveAndClose_Click" Text="Save And Close" style="display:none" />
<asp:Button ID="uxButton_Delete" runat="server" Text="Delete" style="display:none" />
<asp:Button ID="uxButton_InitiateApprovals" runat="server" OnClick="uxButton_InitiateApprovals_Click" Text="Initiate Approvals" style="display:none" />
<asp:Button ID="uxButton_RemoveRecipient" runat="server" OnClick="uxButton_RemoveRecipient_Click" Text="Remove Recipient" style="display:none" />
<asp:Button ID="uxButton_RemoveRequestedBy" runat="server" OnClick="uxButton_RemoveRequestedBy_Click" Text="Remove Requested By" style="display:none" />
<asp:Button ID="uxButton_RemoveBillTo" runat="server" OnClick="uxButton_RemoveBillTo_Click" Text="Remove Bill To" style="display:none" />
</form>
<script type="text/javascript">var radMenu = '<%= uxRadMenu.ClientID %>';</script>
</body>
</html>
