<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.Desktop.TabbedPages.Alerts.AlertDesigner" MasterPageFile="~/Desktop/Dock.Master" Title="Alert Designer" %>
<%@ Register Src="~/Desktop/UserControls/QueryEngine/QueryPicker.ascx" TagPrefix="uc" TagName="QueryPicker" %>
<%@ Register Src="~/Desktop/UserControls/QueryEngine/ChartPicker.ascx" TagPrefix="uc" TagName="ChartPicker" %>
<%@ Register Src="~/Common/userControls/GroupSelect.ascx" TagPrefix="uc" TagName="GroupSelect" %>
<%@ Register Src="~/Common/userControls/RepSelect.ascx" TagPrefix="uc" TagName="RepSelect" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<%@ Register Assembly="Fenvolia" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fw" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolderPageBody" runat="server">
<asp:ScriptManagerProxy ID="uxScriptManagerProxy" runat="server" />
<div id="uxDiv_NotificationBar" runat="server" visible="false">The alert's field is no longer in its view.</div>
<asp:UpdatePanel ID="uxUpdatePanel_Body" runat="server"><ContentTemplate>
<div id="uxDiv_Wrapper" runat="server">
<div id="uxDiv_Help" runat="server">Pick a view or chart, the field the alert counts, then when and how it alerts you.</div>
<asp:Label ID="uxLabel_StepOne" runat="server" Text="Step 1: pick a view or chart" />
<asp:Label ID="uxLabel_QueryPicker" runat="server" Text="View" /> <uc:QueryPicker ID="uxQueryPicker_Manager" runat="server" OnSelectedValueChanged="uxQueryPicker_Manager_SelectedValueChanged" />
<asp:Label ID="uxLabel_ChartPicker" runat="server" Text="Chart" /> <uc:ChartPicker ID="uxChartPicker" runat="server" OnSelectedValueChanged="uxChartPicker_SelectedValueChanged" />
<asp:Label ID="uxLabel_StepTwo" runat="server" Text="Step 2: pick what the alert counts" />
<telerik:RadTreeView ID="uxRadTreeView_AlertConfig" runat="server" OnNodeClick="uxRadTreeView_AlertConfig_NodeClick" OnNodeEdit="uxRadTreeView_AlertConfig_NodeEdit" />
<div id="uxDiv_ChartArea" runat="server"><iframe id="uxDiv_GridFrame" runat="server" frameborder="0"></iframe></div>
<asp:Label ID="uxLabel_StepThree" runat="server" Text="Step 3: when and how to alert" />
<table>
<tr><td><asp:Label ID="uxLabel_AlertTitle" runat="server" Text="Title" /></td><td><asp:TextBox ID="uxTextBox_AlertTitle" runat="server" /></td></tr>
<tr><td><asp:Label ID="uxLabel_ComparisonTypes" runat="server" Text="Alert when the count is" /></td><td><telerik:RadComboBox ID="uxRadComboBox_ComparisonTypes" runat="server" /> <asp:Label ID="uxLabel_Threshold" runat="server" Text="Threshold" /> <asp:TextBox ID="uxTextBox_Threshold" runat="server" Columns="6" /></td></tr>
<tr><td><asp:Label ID="uxLabel_CurrentValue" runat="server" Text="Current value" /></td><td><asp:Label ID="uxLabel_CurrentValue_Display" runat="server" /></td></tr>
<tr><td><asp:Label ID="uxLabel_ReinstatementInterval" runat="server" Text="Alert again after (hours, minutes)" /></td><td><asp:TextBox ID="uxTextBox_TimeWorkedHr" runat="server" Columns="3" Text="24" /> <asp:TextBox ID="uxTextBox_TimeWorkedMin" runat="server" Columns="3" Text="0" /></td></tr>
<tr><td><asp:Label ID="uxLabel_AlertViaDashboard" runat="server" Text="Alert on the dashboard" /></td><td><asp:RadioButtonList ID="uxRadioButtonList_AlertViaDashboard" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="0" Selected="True">Yes</asp:ListItem><asp:ListItem Value="1">No</asp:ListItem></asp:RadioButtonList></td></tr>
<tr><td><asp:Label ID="uxLabel_AlertViaEmail" runat="server" Text="Alert by e-mail" /></td><td><asp:RadioButtonList ID="uxRadioButtonList_AlertViaEmail" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="0">Yes</asp:ListItem><asp:ListItem Value="1" Selected="True">No</asp:ListItem></asp:RadioButtonList>
<asp:Label ID="uxLabel_EmailCustomNotification" runat="server" Text="Notification" /> <telerik:RadComboBox ID="uxRadComboBox_EmailCustomNotifications" runat="server" DataTextField="Subject" DataValueField="Identifier" AppendDataBoundItems="true"><Items><telerik:RadComboBoxItem Text="(Default)" Value="0" /></Items></telerik:RadComboBox></td></tr>
<tr><td><asp:Label ID="uxLabel_AlertViaPager" runat="server" Text="Alert by pager" /></td><td><asp:RadioButtonList ID="uxRadioButtonList_AlertViaPager" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="0">Yes</asp:ListItem><asp:ListItem Value="1" Selected="True">No</asp:ListItem></asp:RadioButtonList>
<asp:Label ID="uxLabel_PagerCustomNotification" runat="server" Text="Notification" /> <telerik:RadComboBox ID="uxRadComboBox_PagerCustomNotifications" runat="server" DataTextField="Subject" DataValueField="Identifier" AppendDataBoundItems="true"><Items><telerik:RadComboBoxItem Text="(Default)" Value="0" /></Items></telerik:RadComboBox></td></tr>
</table>
<asp:PlaceHolder ID="uxPlaceHolder_AvailabilityOptions" runat="server"><asp:Label ID="uxLabel_Availability" runat="server" Text="Availability" /> <asp:LinkButton ID="uxLinkButton_ManageAvailability" runat="server" OnClick="uxLinkButton_ManageAvailability_Click" Text="Manage Availability" /></asp:PlaceHolder>
<asp:Panel ID="uxPanel_Availability" runat="server" Visible="false">
<asp:Panel ID="uxPanel_Options" runat="server"><asp:LinkButton ID="uxLinkButton_AddRestriction" runat="server" OnClick="uxLinkButton_AddRestriction_Click" Text="Add Restriction" /> <asp:LinkButton ID="uxLinkButton_RemoveRestriction" runat="server" OnClick="uxLinkButton_RemoveRestriction_Click" Text="Remove Restriction" /></asp:Panel>
<fw:FenvoliaGridView ID="uxGridView_Restrictions" DataSourceID="uxObjectDataSource_Restrictions" DataKeyNames="IdentifierAndType" RowSelectorDataKeyName="IdentifierAndType" AutoGenerateRowSelector="true" AutoGenerateColumns="false" AllowSorting="true" runat="server">
<Columns>
<asp:BoundField DataField="DisplayName" HeaderText="Name" SortExpression="DisplayName" />
<asp:BoundField DataField="RestrictorType" HeaderText="Type" SortExpression="RestrictorType" />
</Columns>
</fw:FenvoliaGridView>
<asp:ObjectDataSource ID="uxObjectDataSource_Restrictions" TypeName="Fenvolia.cSupport.Web.UI.Desktop.TabbedPages.Alerts.AlertDesigner" SelectMethod="Select" SortParameterName="sortExpression" runat="server" OnSelecting="uxObjectDataSource_Restrictions_Selecting" />
<asp:Button ID="uxButton_Finish" runat="server" OnClick="uxButton_Finish_Click" Text="Finish" />
</asp:Panel>
<asp:Panel ID="uxPanel_AddRepsOrGroups" runat="server" Visible="false">
<asp:RadioButtonList ID="uxRadioButtonList_RepOrGroup" runat="server" AutoPostBack="true" RepeatDirection="Horizontal" OnSelectedIndexChanged="uxRadioButtonList_RepOrGroup_SelectedIndexChanged"><asp:ListItem Value="0" Selected="True">Groups</asp:ListItem><asp:ListItem Value="1">Support Representatives</asp:ListItem></asp:RadioButtonList>
<asp:Panel ID="uxPanel_Groups" runat="server"><uc:GroupSelect ID="uxGroupSelect" runat="server" MultipleSelect="true" /></asp:Panel>
<asp:Panel ID="uxPanel_Reps" runat="server" Visible="false"><uc:RepSelect ID="uxRepSelect" runat="server" MultipleSelect="true" SearchSettingsCookieName="RepSearchSettings" /></asp:Panel>
<asp:Button ID="uxButton_AddRestriction" runat="server" OnClick="uxButton_AddRestriction_Click" Text="Add Restriction" />
<asp:Button ID="uxButton_CancelAdd" runat="server" OnClick="uxButton_CancelAdd_Click" Text="Cancel Add" />
</asp:Panel>
<asp:Button ID="uxButton_Save" runat="server" OnClick="uxButton_Save_Click" Text="Save" />
<asp:Button ID="uxButton_SaveAs" runat="server" OnClick="uxButton_SaveAs_Click" Text="Save As" />
<asp:Button ID="uxButton_Delete" runat="server" OnClick="uxButton_Delete_Click" Text="Delete" OnClientClick="return confirm('Delete this alert?');" />
<asp:Button ID="uxButton_Cancel" runat="server" OnClick="uxButton_Cancel_Click" Text="Cancel" />
<asp:Button ID="uxButton_ReturnFromEdit" runat="server" Text="Return From Edit" OnClick="uxButton_ReturnFromEdit_OnClick" style="display:none" />
</div>
</ContentTemplate></asp:UpdatePanel>
</asp:Content>
