<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.ProblemPages.ProblemPage" %>
<%@ Register Src="~/Common/userControls/OthersToNotify.ascx" TagPrefix="uc" TagName="OthersToNotify" %>
<%@ Register Assembly="Fenvolia.cSupport.Web" Namespace="Fenvolia.cSupport.Web.UI.WebControls" TagPrefix="cs" %>
<%@ Register Src="~/Common/userControls/UrgencyImpactPrioritySelect.ascx" TagPrefix="uc" TagName="UrgencyImpactPrioritySelect" %>
<%@ Register Src="~/Common/userControls/WorkItemAttachments.ascx" TagPrefix="uc" TagName="WorkItemAttachments" %>
<%@ Register Src="~/Problem/UserControls/Save.ascx" TagPrefix="uc" TagName="Save" %>
<%@ Register Src="~/Common/userControls/AssigneeInfo.ascx" TagPrefix="uc" TagName="AssigneeInfo" %>
<%@ Register Src="~/Common/userControls/DateInfo.ascx" TagPrefix="uc" TagName="DateInfo" %>
<%@ Register Src="~/Common/userControls/CategorySelect.ascx" TagPrefix="uc" TagName="CategorySelect" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<%@ Register Src="~/Common/userControls/FENVOLIAEditor.ascx" TagPrefix="uc" TagName="FENVOLIAEditor" %>
<%@ Register Src="~/Common/userControls/ExpandField.ascx" TagPrefix="uc" TagName="ExpandField" %>
<%@ Register Assembly="AjaxControlToolkit" Namespace="AjaxControlToolkit" TagPrefix="ajax" %>
<%@ Register Src="~/Common/userControls/HistoryViewer.ascx" TagPrefix="uc" TagName="HistoryViewer" %>
<%@ Register Src="~/Common/userControls/AssetViewer.ascx" TagPrefix="uc" TagName="AssetViewer" %>
<%@ Register Src="~/Common/userControls/AssetScanViewer.ascx" TagPrefix="uc" TagName="AssetScanViewer" %>
<%@ Register Src="~/Common/userControls/CustomFields.ascx" TagPrefix="uc" TagName="CustomFields" %>
<%@ Register Assembly="Fenvolia" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fw" %>
<%@ Register Src="~/Common/userControls/AssociatedConfigurationItems.ascx" TagPrefix="uc" TagName="AssociatedConfigurationItems" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>Problem Page</title>

</head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager" runat="server" EnablePartialRendering="true" />
<uc:UrgencyImpactPrioritySelect ID="uxUIP_Select" runat="server" />
<cs:FenvoliaRadMenu ID="uxRadMenu" runat="server" />
<uc:Save ID="uxProblemSaveDialog" runat="server" OnCloseIncidentsCompleted="uxProblemSaveDialog_CloseIncidentsCompleted" OnSaveCompleted="uxProblemSaveDialog_SaveCompleted" />
<asp:UpdatePanel ID="updatePanel_MenuAndToolbar" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<div id="uxToolbar_Save" runat="server" onclick="WorkItem.HandleSave('false');">Save...</div>
<div id="uxToolbar_SaveAndClose" runat="server" onclick="WorkItem.HandleSave('true');">Save and Close Window...</div>
<div id="uxToolbar_Print" runat="server" onclick="WorkItem.doPrint('problem');">Print...</div>
<div id="uxToolbar_NewProblem" runat="server" onclick="window.open('Default.aspx');">Problem</div>
<div id="uxToolbar_Separator" runat="server" visible="false"></div>
<div id="uxToolbar_Categorize" runat="server" onclick="CategorySelect.ShowTreeView(); $find(tabs).findTabByText('Details').select();">Categorize...</div>
<div id="uxToolbar_Knowledge" runat="server" visible="false" onclick="WorkItem.checkKnowledge();">Knowledge for Categorization...</div>
<div id="uxToolbar_CategoryEndSeparator" runat="server"></div>
<div id="uxToolbar_Route" runat="server">Route...</div>
<div id="uxToolbar_RouteToSelf" runat="server" onclick="__doPostBack('uxButton_RouteToSelf','');">Route to Self</div>
<div id="uxToolbar_RemoveAssignement" runat="server" onclick="__doPostBack('uxButton_RemoveAssignment','');">Remove Assignment</div>
<div id="uxToolbar_RouteEndSeparator" runat="server"></div>
<div id="uxToolbar_AddWorkHistory" runat="server" onclick="WorkItem.addEntryToWorkHistory('problem');">Add to Work History...</div>
<div id="uxToolbar_SelectAsset" runat="server" onclick="AssetViewer.selectAsset();">Select Asset...</div>
<div id="uxToolbar_NewAssetScan" runat="server" onclick="AssetScanViewer.openNewScan();">Scan...</div>
<div id="uxToolbar_NewCorrespondence" runat="server" onclick="WorkItem.sendEmail('Problem', null);">Correspondence...</div>
<asp:UpdatePanel ID="uxUpdatePanel_Details" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<div id="uxDivAlternateNumber" runat="server">
<asp:Label ID="uxLabelAlternateNumber" runat="server" />
<asp:Label ID="uxLabelAlternateNumberReadOnly" runat="server" />
<asp:TextBox ID="uxTextBoxCustomNumber" runat="server" />
</div>
<asp:Label ID="uxLabel_ProblemNumberLabel" runat="server" Text="Problem Number:" />
<asp:Label ID="uxLabel_ProblemNumber" runat="server" />
<uc:AssigneeInfo ID="uxAssigneeInfo" runat="server" />
<uc:DateInfo ID="uxDateInfo" runat="server" />
<asp:Label ID="uxLabel_ProblemStatus" runat="server" Text="Problem Status:" />
<cs:ProblemStatusDropDownList ID="uxDropDownList_ProblemStatus" runat="server" />
<asp:Label ID="uxLabel_PublishStatus" runat="server" Text="Publish Status:" />
<asp:CheckBox ID="uxCheckBox_PublishStatus" runat="server" Text="Published" />
<asp:Label ID="uxLabel_ShortDescription" runat="server" Text="Short Description:" />
<asp:ImageButton ID="uxImageButton_ShortDescriptionSpellCheck" runat="server" ImageUrl="~/Common/image/spellcheck.png" AlternateText="Spell Check" ToolTip="Spell Check" OnClientClick="return cSupport.spellCheck('uxRadSpell_ShortDescription');" />
<telerik:RadSpell ID="uxRadSpell_ShortDescription" runat="server" ControlToCheck="uxTextBox_ShortDescription" ButtonType="None" />
<asp:TextBox ID="uxTextBox_ShortDescription" runat="server" />
<telerik:RadTabStrip ID="uxRadTabStrip" runat="server" MultiPageID="uxRadMultiPage" SelectedIndex="0"><Tabs><telerik:RadTab Text="Details" /><telerik:RadTab Text="History" /><telerik:RadTab Text="Assets" /><telerik:RadTab Text="Scans" /><telerik:RadTab Text="Custom" /><telerik:RadTab Text="Others To Notify" /><telerik:RadTab Text="Attachments" /><telerik:RadTab Text="Related Incidents" /><telerik:RadTab Text="Configuration Items" /></Tabs></telerik:RadTabStrip>
<telerik:RadMultiPage ID="uxRadMultiPage" runat="server"><telerik:RadPageView ID="uxPageView_Details" runat="server">
<uc:CategorySelect ID="uxcs_Categories" runat="server" OnCategorySelectionChanged="uxHiddenField_CategoryId_ValueChanged" />
<asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:Label ID="uxLabel_Description" runat="server" Text="Description:" />
<asp:ImageButton ID="imgSpellDescription" runat="server" ImageUrl="~/Common/image/spellcheck.png" AlternateText="Spell Check" ToolTip="Spell Check" OnClientClick="return cSupport.spellCheck('uxFenvoliaEditor_Description');" />
<uc:FENVOLIAEditor ID="uxFenvoliaEditor_Description" runat="server" />
<asp:Label ID="uxLabel_WorkAround" runat="server" Text="Workaround:" />
<asp:ImageButton ID="imgSpellWorkAround" runat="server" ImageUrl="~/Common/image/spellcheck.png" AlternateText="Spell Check" ToolTip="Spell Check" OnClientClick="return cSupport.spellCheck('uxFenvoliaEditor_WorkAround');" />
<uc:FENVOLIAEditor ID="uxFenvoliaEditor_WorkAround" runat="server" />
<asp:Label ID="uxLabel_RootCause" runat="server" Text="Root Cause:" />
<asp:ImageButton ID="imgSpellRootCause" runat="server" ImageUrl="~/Common/image/spellcheck.png" AlternateText="Spell Check" ToolTip="Spell Check" OnClientClick="return cSupport.spellCheck('uxFenvoliaEditor_RootCause');" />
<uc:FENVOLIAEditor ID="uxFenvoliaEditor_RootCause" runat="server" />
<asp:Label ID="uxLabel_Resolution" runat="server" Text="Resolution:" />
<asp:ImageButton ID="imgSpellResolution" runat="server" ImageUrl="~/Common/image/spellcheck.png" AlternateText="Spell Check" ToolTip="Spell Check" OnClientClick="return cSupport.spellCheck('uxFenvoliaEditor_Resolution');" />
<uc:FENVOLIAEditor ID="uxFenvoliaEditor_Resolution" runat="server" />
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
<asp:CheckBoxList ID="uxHistoryOptionsChkList" runat="server"><asp:ListItem Text="Work" /><asp:ListItem Text="Audit" /><asp:ListItem Text="Correspondence" /></asp:CheckBoxList>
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
<uc:OthersToNotify ID="uxOthersToNotify_Problem" runat="server" TypeOfOTN="Problem" />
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
<asp:LinkButton ID="uxLinkButton_RefreshAssociated" runat="server" OnClick="uxLinkButton_RefreshAssociated_Click" Text="Refresh Associated" />
<div id="uxDiv_RelatedIncidentsGrid" runat="server"></div>
<fw:FenvoliaGridView ID="uxGridView_RelatedIncidents" DataSourceID="uxObjectDataSource_RelatedIncidents" runat="server" OnDataBound="uxGridView_RelatedIncidents_DataBound" DataKeyNames="DataKey" RowSelectorDataKeyName="DataKey" AutoGenerateRowSelector="true" AutoGenerateColumns="false" AllowSorting="true">
<Columns>
<asp:TemplateField HeaderText="Number" SortExpression="Number"><ItemTemplate><asp:LinkButton ID="uxLinkButton_Number" runat="server" Text='<%# Eval("Number") %>' /><asp:Label ID="uxLabel_IsSource" runat="server" Text="*" Visible="false" /></ItemTemplate></asp:TemplateField>
<asp:BoundField DataField="EntityName" HeaderText="Type" SortExpression="EntityName" />
<asp:TemplateField HeaderText="Created" SortExpression="CreatedDate"><ItemTemplate><asp:Label ID="uxLabel_CreatedDateItemTemplate" runat="server" Text='<%# Eval("CreatedDate") %>' /></ItemTemplate></asp:TemplateField>
<asp:TemplateField HeaderText="Assignee"><ItemTemplate><%# Eval("Assignee.DisplayName") %></ItemTemplate></asp:TemplateField>
</Columns>
</fw:FenvoliaGridView>
<asp:ObjectDataSource ID="uxObjectDataSource_RelatedIncidents" TypeName="Fenvolia.cSupport.Web.UI.ProblemPages.ProblemPage" SelectMethod="Select" SortParameterName="sortExpression" runat="server" OnSelecting="uxObjectDataSource_RelatedIncidents_Selecting" />
<asp:Label ID="uxLabel_DenotesSource" runat="server" Text="* Denotes Source Work Item" />
</telerik:RadPageView><telerik:RadPageView ID="uxPageView_ConfigurationItems" runat="server">
<uc:AssociatedConfigurationItems ID="uxAssociatedConfigurationItems" runat="server" />
</telerik:RadPageView></telerik:RadMultiPage>
<uc:ExpandField ID="uxExpandField" runat="server" />
<asp:UpdatePanel ID="uxUpdatePanel_HiddenFields" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:HiddenField ID="uxHiddenField_Identifier" runat="server" />
<asp:HiddenField ID="uxHiddenField_Number" runat="server" />
<asp:HiddenField ID="uxHiddenField_RelatedIncidentIds" runat="server" />
<asp:HiddenField ID="uxHiddenField_NewRelatedIncidentIds" runat="server" OnValueChanged="uxHiddenField_NewRelatedIncidentIds_ValueChanged" />
<asp:HiddenField ID="uxHiddenField_AssigneeId" runat="server" />
<asp:HiddenField ID="uxHiddenField_PreviousAssigneeId" runat="server" />
<asp:HiddenField ID="uxHiddenField_PreviousStatusId" runat="server" />
<asp:HiddenField ID="uxHiddenField_CreatedDate" runat="server" />
<asp:HiddenField ID="uxHiddenField_TimeWorkedMin" runat="server" />
<asp:HiddenField ID="uxHiddenField_TimeWorkedHr" runat="server" />
<asp:HiddenField ID="uxHiddenField_ModifiedById" runat="server" />
<asp:HiddenField ID="uxHiddenField_ClosedDate" runat="server" />
<asp:HiddenField ID="uxHiddenField_ClosedBy" runat="server" />
<asp:HiddenField ID="uxHiddenField_AuthorId" runat="server" />
<asp:HiddenField ID="uxHiddenField_PreviousCategoryId" runat="server" />
<asp:HiddenField ID="uxHiddenField_GroupId" runat="server" />
<asp:HiddenField ID="uxHiddenField_SourceIncidentId" runat="server" Value="0" />
<asp:HiddenField ID="uxHiddenField_SourceChangeId" runat="server" Value="0" />
<asp:HiddenField ID="uxHiddenField_SourcePurchaseId" runat="server" Value="0" />
<asp:HiddenField ID="uxHiddenField_PromptOnClose" runat="server" />
<asp:HiddenField ID="uxHiddenField_OpenRelatedIncidentsExist" runat="server" />
<asp:HiddenField ID="uxHiddenField_PreviousWorkAround" runat="server" />
<asp:HiddenField ID="uxHiddenField_CloseRelatedIncidents" runat="server" Value="false" />
<asp:HiddenField ID="uxHiddenField_ResolutionForIncidents" runat="server" />
<asp:HiddenField ID="uxHiddenField_RoutingComments" runat="server" />
<asp:HiddenField ID="uxHiddenField_ShowSaveDialog" runat="server" />
<asp:HiddenField ID="uxHiddenField_ShowSaveToKbaseOption" runat="server" />
<asp:HiddenField ID="uxHiddenField_SaveDialogWorkHistory" runat="server" />
<asp:HiddenField ID="uxHiddenField_SaveKbaseEntry" runat="server" Value="false" />
<asp:HiddenField ID="uxHiddenField_ClearLoadBalRouteHistory" runat="server" />
<asp:HiddenField ID="uxHiddenField_RelatedChangeIds" runat="server" />
<asp:HiddenField ID="uxHiddenField_NewRelatedChangeIds" runat="server" OnValueChanged="uxHiddenField_NewRelatedChangeIds_ValueChanged" />
<asp:HiddenField ID="uxHiddenField_AssociatedPurchaseIds" runat="server" />
<asp:HiddenField ID="uxHiddenField_NewAssociatedPurchaseIds" runat="server" OnValueChanged="uxHiddenField_NewAssociatedPurchaseIds_ValueChanged" />
<asp:HiddenField ID="uxHiddenField_RequireCustomNumberOnSave" runat="server" />
<asp:HiddenField ID="txtSolutionFromKBASE" runat="server" />
<asp:Button ID="uxButton_Save" runat="server" OnClick="uxButton_Save_Click" Text="Save" style="display:none" />
<asp:Button ID="uxButton_SaveAndClose" runat="server" OnClick="uxButton_SaveAndClose_Click" Text="Save And Close" style="display:none" />
<asp:Button ID="uxButton_Delete" runat="server" OnClick="uxButton_Delete_Click" Text="Delete" style="display:none" />
<asp:Button ID="uxButton_RouteToSelf" runat="server" OnClick="uxButton_RouteToSelf_Click" Text="Route To Self" style="display:none" />
<asp:Button ID="uxButton_Route" runat="server" OnClick="uxButton_Route_Click" Text="Route" style="display:none" />
<asp:Button ID="uxButton_RemoveAssignment" runat="server" OnClick="uxButton_RemoveAssignment_Click" Text="Remove Assignment" style="display:none" />
<asp:Button ID="uxButton_PromptCloseRelatedIncidents" runat="server" OnClick="uxButton_PromptCloseRelatedIncidents_Click" Text="Prompt Close Related Incidents" style="display:none" />
</form>
<script type="text/javascript">var tabs = '<%= uxRadTabStrip.ClientID %>';</script>
</body>
</html>
