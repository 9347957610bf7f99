<%@ Control Language="C#" Inherits="Fenvolia.Desktop.UserControls.Configuration.IncidentManagement.CategoryDetail" %>
<%@ Register Assembly="Fenvolia" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fw" %>
<%@ Register Src="~/Common/userControls/OthersToNotify.ascx" TagPrefix="uc" TagName="OthersToNotify" %>
<%@ Register Src="~/Common/userControls/RepSelect.ascx" TagPrefix="uc" TagName="RepSelect" %>
<%@ Register Src="~/Common/userControls/GroupSelect.ascx" TagPrefix="uc" TagName="GroupSelect" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<%@ Register Assembly="AjaxControlToolkit" Namespace="AjaxControlToolkit" TagPrefix="ajax" %>
<asp:ObjectDataSource ID="uxObjectDataSource_SkillLevels" TypeName="Fenvolia.Desktop.UserControls.Configuration.IncidentManagement.CategoryDetail" SelectMethod="SelectSkills" runat="server" />
<asp:Panel ID="uxPanel_DetailsView" runat="server" />
<telerik:RadTabStrip ID="uxRadTabStrip" runat="server" MultiPageID="uxRadMultiPage" SelectedIndex="0"><Tabs><telerik:RadTab Text="Basics" PageViewID="uxPageViewBasics" /><telerik:RadTab Text="Custom Fields" PageViewID="uxPageViewCustomFields" /><telerik:RadTab Text="Others To Notify" PageViewID="uxPageViewOthersToNotify" /><telerik:RadTab Text="Rep Skills" PageViewID="uxPageViewRepSkills" /><telerik:RadTab Text="Group Access" PageViewID="uxPageViewGroupAccess" /><telerik:RadTab Text="Correspondence Templates" PageViewID="uxPageViewAssociatedCorrespondenceTemplates" /></Tabs></telerik:RadTabStrip>
<telerik:RadMultiPage ID="uxRadMultiPage" runat="server"><telerik:RadPageView ID="uxPageViewBasics" runat="server">
<asp:Label ID="lblEntry" runat="server" Text="Entry:" />
<asp:TextBox ID="txtEntry" runat="server" />
<asp:Label ID="lblSLAType" runat="server" Text="SLA Type:" />
<asp:DropDownList ID="lstSLAType" runat="server" />
<asp:Label ID="uxLabel_ApprovalCycle" runat="server" Text="Approval Cycle:" />
<asp:DropDownList ID="uxDropDownList_ApprovalCycle" runat="server" />
<asp:Label ID="lblCallScript" runat="server" Text="Call Script:" />
<telerik:RadSpell ID="uxRadSpell_HistoryNote" runat="server" ControlToCheck="txtCallScript" />
<asp:TextBox ID="txtCallScript" runat="server" />
<asp:CheckBox ID="cboAvailableToEUD" runat="server" Text="Available To EUD" />
</telerik:RadPageView><telerik:RadPageView ID="uxPageViewCustomFields" runat="server">
<iframe id="ifrCustomFields" runat="server" frameborder="0"></iframe>
</telerik:RadPageView><telerik:RadPageView ID="uxPageViewOthersToNotify" runat="server">
<uc:OthersToNotify ID="uxOthersToNotify_Category" runat="server" TypeOfOTN="Category" ShowAddRemoveLinks="true" />
</telerik:RadPageView><telerik:RadPageView ID="uxPageViewRepSkills" runat="server">
<asp:UpdatePanel ID="updatePanel" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:Panel ID="uxPanel_SkilledRepsGrid" runat="server">
<fw:FenvoliaGridView ID="uxGridView_SkilledReps" DataSourceID="uxObjectDataSource_SkilledReps" DataKeyNames="RepId,RepDisplayName" RowSelectorDataKeyName="RepId" AutoGenerateRowSelector="true" AutoGenerateColumns="false" runat="server" OnRowUpdating="uxGridView_SkilledReps_RowUpdating">
<Columns>
<asp:BoundField DataField="RepDisplayName" HeaderText="Support Representative" ReadOnly="true" />
<asp:TemplateField HeaderText="Skill Level"><ItemTemplate><asp:DropDownList ID="uxDropDownList_SkillLevel" runat="server" DataSourceID="uxObjectDataSource_SkillLevels" DataTextField="LevelLabel" DataValueField="Level" SelectedValue='<%# Bind("Level") %>' AutoPostBack="true" OnSelectedIndexChanged="uxDropDownList_SkillLevel_SelectedIndexChanged" /></ItemTemplate></asp:TemplateField>
</Columns>
</fw:FenvoliaGridView>
<asp:LinkButton ID="uxLinkButton_ShowAddReps" runat="server" OnClick="uxLinkButton_ShowAddReps_Click" Text="Show Add Reps" />
<asp:LinkButton ID="uxLinkButton_RemoveReps" runat="server" OnClick="uxLinkButton_RemoveReps_Click" Text="Remove Reps" />
</asp:Panel>
<asp:ObjectDataSource ID="uxObjectDataSource_SkilledReps" TypeName="Fenvolia.Desktop.UserControls.Configuration.IncidentManagement.CategoryDetail" SelectMethod="Select" SortParameterName="sortExpression" UpdateMethod="Update" runat="server" OnSelecting="uxObjectDataSource_SkilledReps_Selecting" />
<asp:ObjectDataSource ID="uxObjectDataSource_Skills" TypeName="Fenvolia.Desktop.UserControls.Configuration.IncidentManagement.CategoryDetail" SelectMethod="SelectSkills" runat="server" />
<asp:Panel ID="uxPanel_AddSkills" runat="server" Visible="false">
<uc:RepSelect ID="uxRepSelect_Skills" runat="server" MultipleSelect="true" SearchSettingsCookieName="RepSearchSettings" />
</asp:Panel>
</telerik:RadPageView><telerik:RadPageView ID="uxPageViewGroupAccess" runat="server">
<asp:UpdatePanel ID="uxUpdatePanelGroupAccess" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:Panel ID="uxAccessGroupsGrid" runat="server">
<asp:Panel ID="optionsPanel" runat="server">
<asp:LinkButton ID="uxLinkButton_AddGroup" runat="server" OnClick="uxLinkButton_AddGroup_Click" Text="Add Group" />
<asp:LinkButton ID="uxLinkButton_RemoveGroup" runat="server" OnClick="uxLinkButton_RemoveGroup_Click" Text="Remove Group" />
</asp:Panel>
<iframe id="uxDiv_GridFrame" runat="server" frameborder="0"></iframe>
<fw:FenvoliaGridView ID="uxGridView_PermissionGroups" DataSourceID="uxObjectDataSource_GroupPermissions" DataKeyNames="Identifier" RowSelectorDataKeyName="Identifier" AutoGenerateRowSelector="true" AutoGenerateColumns="false" runat="server">
<Columns><asp:BoundField DataField="Name" HeaderText="Group" /></Columns>
</fw:FenvoliaGridView>
<asp:ObjectDataSource ID="uxObjectDataSource_GroupPermissions" TypeName="Fenvolia.Desktop.UserControls.Configuration.IncidentManagement.CategoryDetail" SelectMethod="Select" SortParameterName="sortExpression" runat="server" OnSelecting="uxObjectDataSource_PermissionGroups_Selecting" />
</asp:Panel>
<asp:Panel ID="uxPanel_AddGroups" runat="server" Visible="false">
<uc:GroupSelect ID="uxGroupSelect" runat="server" MultipleSelect="true" />
</asp:Panel>
</telerik:RadPageView><telerik:RadPageView ID="uxPageViewAssociatedCorrespondenceTemplates" runat="server">
<telerik:RadTreeView ID="uxRadTreeViewCorrTemplates" runat="server" />
</telerik:RadPageView></telerik:RadMultiPage>
<asp:Panel ID="uxCancelPromptingPanel" runat="server" />
<asp:RadioButtonList ID="uxRadGroupSaveChoices" runat="server"><asp:ListItem Value="0">None</asp:ListItem><asp:ListItem Value="1">Add Only</asp:ListItem></asp:RadioButtonList>
<asp:Button ID="OkButton" runat="server" Text="OK" />
<asp:Button ID="CancelButton" runat="server" Text="Cancel Button" />
<asp:LinkButton ID="uxLnkOpenCancelDialog" runat="server" Text="Lnk Open Cancel Dialog" />
<input type="button" id="uxBtnModalOk" runat="server" value="Btn Modal Ok" />
<ajax:ModalPopupExtender ID="uxModalPopupExtender1" runat="server" TargetControlID="uxPanel_DetailsView" />
<asp:UpdatePanel ID="updatePanel_Buttons" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:Panel ID="uxPanel_Buttons" runat="server">
<asp:Button ID="uxButton_OK" runat="server" OnClick="uxButton_OK_Click" Text="OK" />
<asp:Button ID="uxButton_Cancel" runat="server" OnClick="uxButton_Cancel_Click" Text="Cancel" />
</asp:Panel>
<asp:Panel ID="uxPanel_Add" runat="server" Visible="false">
<asp:Button ID="uxButton_AddRep" runat="server" OnClick="uxButton_AddRep_Click" Text="Add Rep" />
<asp:Button ID="uxButton_CancelAdd" runat="server" OnClick="uxButton_CancelAdd_Click" Text="Cancel Add" />
</asp:Panel>
<input type="hidden" id="txtGroupAccessChanged" runat="server" />
<input type="hidden" id="txtCategoryID" runat="server" />
<input type="hidden" id="txtGuid" runat="server" />
<input type="hidden" id="txtOldSLAID" runat="server" />
<input type="hidden" id="updateSla" runat="server" />
<input type="hidden" id="txtCustFieldCollID" runat="server" />
<input type="hidden" id="txtOtnList" runat="server" />
<input type="hidden" id="txtEditMode" runat="server" />
<input type="hidden" id="txtPreviousAvailableToEUDValue" runat="server" />
<input type="hidden" id="txtGroupAccessChangeType" runat="server" />
<input type="hidden" id="txtApplyGroupAccess" runat="server" />
<asp:Button ID="uxButton_TabAction" runat="server" OnClick="uxButton_TabAction_Click" Text="Tab Action" />
