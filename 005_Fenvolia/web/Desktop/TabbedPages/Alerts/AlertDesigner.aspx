<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.Desktop.TabbedPages.Alerts.AlertDesigner" MasterPageFile="~/Desktop/Dock.Master" Title="Alert Designer" %>
<%@ Register Src="~/Desktop/UserControls/QueryEngine/QueryPicker.ascx" TagPrefix="uc" TagName="QueryPicker" %>
<%@ Register Src="~/Desktop/UserControls/QueryEngine/ChartPicker.ascx" TagPrefix="uc" TagName="ChartPicker" %>
<%@ Register Src="~/Common/userControls/GroupSelect.ascx" TagPrefix="uc" TagName="GroupSelect" %>
<%@ Register Src="~/Common/userControls/RepSelect.ascx" TagPrefix="uc" TagName="RepSelect" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<%@ Register Assembly="Fenvolia" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fw" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolderPageBody" runat="server">
<uc:QueryPicker ID="uxQueryPicker_Manager" runat="server" OnSelectedValueChanged="uxQueryPicker_Manager_SelectedValueChanged" />
<uc:ChartPicker ID="uxChartPicker" runat="server" OnSelectedValueChanged="uxChartPicker_SelectedValueChanged" />
<uc:GroupSelect ID="uxGroupSelect" runat="server" MultipleSelect="true" />
<uc:RepSelect ID="uxRepSelect" runat="server" MultipleSelect="true" />
<asp:ScriptManagerProxy ID="uxScriptManagerProxy" runat="server" />
<asp:UpdatePanel ID="uxUpdatePanel_Body" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<div id="uxDiv_NotificationBar" runat="server"></div>
<div id="uxDiv_Wrapper" runat="server"></div>
<div id="uxDiv_ChartArea" runat="server"></div>
<asp:Label ID="uxLabel_StepOne" runat="server" />
<asp:Label ID="uxLabel_QueryPicker" runat="server" />
<asp:Label ID="uxLabel_ChartPicker" runat="server" />
<asp:Label ID="uxLabel_StepThree" runat="server" />
<asp:Label ID="uxLabel_AlertTitle" runat="server" />
<asp:TextBox ID="uxTextBox_AlertTitle" runat="server" />
<asp:Label ID="uxLabel_ComparisonTypes" runat="server" />
<telerik:RadComboBox ID="uxRadComboBox_ComparisonTypes" runat="server" />
<asp:Label ID="uxLabel_Threshold" runat="server" />
<asp:TextBox ID="uxTextBox_Threshold" runat="server" />
<asp:Label ID="uxLabel_ReinstatementInterval" runat="server" />
<asp:TextBox ID="uxTextBox_TimeWorkedHr" runat="server" />
<asp:TextBox ID="uxTextBox_TimeWorkedMin" runat="server" />
<asp:Label ID="uxLabel_CurrentValue" runat="server" />
<asp:Label ID="uxLabel_CurrentValue_Display" runat="server" />
<asp:Label ID="uxLabel_AlertViaDashboard" runat="server" />
<asp:RadioButtonList ID="uxRadioButtonList_AlertViaDashboard" runat="server" />
<asp:Label ID="uxLabel_AlertViaEmail" runat="server" />
<asp:RadioButtonList ID="uxRadioButtonList_AlertViaEmail" runat="server" />
<asp:Label ID="uxLabel_EmailCustomNotification" runat="server" />
<telerik:RadComboBox ID="uxRadComboBox_EmailCustomNotifications" runat="server" />
<asp:Label ID="uxLabel_AlertViaPager" runat="server" />
<asp:RadioButtonList ID="uxRadioButtonList_AlertViaPager" runat="server" />
<asp:Label ID="uxLabel_PagerCustomNotification" runat="server" />
<telerik:RadComboBox ID="uxRadComboBox_PagerCustomNotifications" runat="server" />
<asp:PlaceHolder ID="uxPlaceHolder_AvailabilityOptions" runat="server" />
<asp:Label ID="uxLabel_Availability" runat="server" />
<asp:LinkButton ID="uxLinkButton_ManageAvailability" runat="server" OnClick="uxLinkButton_ManageAvailability_Click" Text="Manage Availability" />
<asp:Button ID="uxButton_Save" runat="server" OnClick="uxButton_Save_Click" Text="Save" />
<asp:Button ID="uxButton_SaveAs" runat="server" OnClick="uxButton_SaveAs_Click" Text="Save As" />
<asp:Button ID="uxButton_Delete" runat="server" OnClick="uxButton_Delete_Click" Text="Delete" />
<asp:Button ID="uxButton_Cancel" runat="server" OnClick="uxButton_Cancel_Click" Text="Cancel" />
<asp:Label ID="uxLabel_StepTwo" runat="server" />
<telerik:RadTreeView ID="uxRadTreeView_AlertConfig" runat="server" OnNodeClick="uxRadTreeView_AlertConfig_NodeClick" OnNodeEdit="uxRadTreeView_AlertConfig_NodeEdit" />
<div id="uxDiv_Help" runat="server"></div>
<asp:Panel ID="uxPanel_Availability" runat="server" />
<asp:Panel ID="uxPanel_Options" runat="server" />
<asp:LinkButton ID="uxLinkButton_AddRestriction" runat="server" OnClick="uxLinkButton_AddRestriction_Click" Text="Add Restriction" />
<asp:LinkButton ID="uxLinkButton_RemoveRestriction" runat="server" OnClick="uxLinkButton_RemoveRestriction_Click" Text="Remove Restriction" />
<iframe id="uxDiv_GridFrame" runat="server" frameborder="0"></iframe>
<fw:FenvoliaGridView ID="uxGridView_Restrictions" DataSourceID="uxObjectDataSource_Restrictions" runat="server" />
<asp:ObjectDataSource ID="uxObjectDataSource_Restrictions" TypeName="Fenvolia.cSupport.Web.UI.Desktop.TabbedPages.Alerts.AlertDesigner" SelectMethod="Select" SortParameterName="sortExpression" runat="server" OnSelecting="uxObjectDataSource_Restrictions_Selecting" />
<asp:Button ID="uxButton_Finish" runat="server" OnClick="uxButton_Finish_Click" Text="Finish" />
<asp:Panel ID="uxPanel_AddRepsOrGroups" runat="server" />
<asp:RadioButtonList ID="uxRadioButtonList_RepOrGroup" runat="server" OnSelectedIndexChanged="uxRadioButtonList_RepOrGroup_SelectedIndexChanged" />
<asp:Panel ID="uxPanel_Groups" runat="server" />
<asp:Panel ID="uxPanel_Reps" runat="server" />
<asp:Button ID="uxButton_AddRestriction" runat="server" OnClick="uxButton_AddRestriction_Click" Text="Add Restriction" />
<asp:Button ID="uxButton_CancelAdd" runat="server" OnClick="uxButton_CancelAdd_Click" Text="Cancel Add" />
<asp:Button ID="uxButton_ReturnFromEdit" runat="server" Text="Return From Edit" OnClick="uxButton_ReturnFromEdit_OnClick" />
</asp:Content>
