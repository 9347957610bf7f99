<%@ Control Language="C#" Inherits="Fenvolia.cSupport.Web.Desktop.UserControls.Configuration.SupportRepresentatives.DashboardsPage" %>
<%@ Register Src="~/Common/userControls/GroupSelect.ascx" TagPrefix="uc" TagName="GroupSelect" %>
<%@ Register Src="~/Common/userControls/RepSelect.ascx" TagPrefix="uc" TagName="RepSelect" %>
<%@ Register Assembly="Fenvolia" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fw" %>
<asp:UpdatePanel ID="uxUpdatePanel_PurchaseProducts" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:Panel ID="uxPanel_Dashboards" runat="server">
<asp:LinkButton ID="uxLinkButton_AddDashboard" runat="server" OnClick="uxLinkButton_AddDashboard_Click" Text="Add Dashboard" />
<asp:Literal ID="uxLiteral_LinkSpace" runat="server" />
<asp:LinkButton ID="uxLinkButton_DeleteDashboard" runat="server" OnClick="uxLinkButton_DeleteDashboard_Click" Text="Delete Dashboard" />
<fw:FenvoliaGridView ID="uxGridView_Dashboards" DataSourceID="uxObjectDataSource_Dashboards" DataKeyNames="Identifier,IsShared,IsDefault,AuthorIdentifier" RowSelectorDataKeyName="Identifier" AutoGenerateRowSelector="true" AutoGenerateColumns="false" AllowPaging="true" runat="server" OnDataBound="uxGridView_Dashboards_DataBound" OnRowDataBound="uxGridView_Dashboards_RowDataBound" OnRowUpdating="uxGridView_Dashboards_RowUpdating">
<Columns>
<asp:CommandField ShowEditButton="true" />
<asp:BoundField DataField="Name" HeaderText="Name" />
<asp:TemplateField HeaderText="Author"><ItemTemplate><%# Eval("Author.DisplayName") %></ItemTemplate></asp:TemplateField>
<asp:TemplateField HeaderText="Availability"><ItemTemplate><%# (bool)Eval("IsShared") ? "Shared" : "Private" %></ItemTemplate><EditItemTemplate><asp:DropDownList ID="uxDropDownList_Availability" runat="server" AutoPostBack="true" OnSelectedIndexChanged="uxDropDownList_Availability_SelectedIndexChanged"><asp:ListItem Value="1">Private</asp:ListItem><asp:ListItem Value="-1">Shared</asp:ListItem></asp:DropDownList> <asp:LinkButton ID="uxLinkButton_Access" runat="server" Text="Access" OnClick="uxLinkButton_ManageAvailability_Click" /></EditItemTemplate></asp:TemplateField>
<asp:TemplateField HeaderText="Default"><ItemTemplate><asp:CheckBox ID="uxCheckBox_IsDefault" runat="server" Enabled="false" Checked='<%# Eval("IsDefault") %>' /></ItemTemplate><EditItemTemplate><asp:CheckBox ID="uxCheckBox_IsDefault_EditItemTemplate" runat="server" Checked='<%# Eval("IsDefault") %>' /></EditItemTemplate></asp:TemplateField>
<asp:BoundField DataField="ComponentCount" HeaderText="Components" ReadOnly="true" />
<asp:BoundField DataField="RepCount" HeaderText="Reps" ReadOnly="true" />
</Columns>
</fw:FenvoliaGridView>
<asp:ObjectDataSource ID="uxObjectDataSource_Dashboards" TypeName="Fenvolia.cSupport.Web.Desktop.UserControls.Configuration.SupportRepresentatives.DashboardsPage" SelectMethod="uxObjectDataSource_Dashboards_Select" EnablePaging="true" SelectCountMethod="uxObjectDataSource_Dashboards_SelectCount" SortParameterName="sortExpression" UpdateMethod="uxObjectDataSource_Dashboards_Update" runat="server" OnSelected="uxObjectDataSource_Dashboards_Selected" OnSelecting="uxObjectDataSource_Dashboards_Selecting" />
</asp:Panel>
<asp:Panel ID="uxPanel_Availability" runat="server" Visible="false">
<asp:Panel ID="uxPanel_Options" runat="server" />
<asp:LinkButton ID="uxLinkButton_AddRestriction" runat="server" OnClick="uxLinkButton_AddRestriction_Click" Text="Add Restriction" />
<asp:LinkButton ID="uxLinkButton_RemoveRestriction" runat="server" OnClick="uxLinkButton_RemoveRestriction_Click" Text="Remove Restriction" />
<iframe id="uxDiv_GridFrame" runat="server" frameborder="0"></iframe>
<fw:FenvoliaGridView ID="uxGridView_Restrictions" DataSourceID="uxObjectDataSource_Restrictions" DataKeyNames="IdentifierAndType" RowSelectorDataKeyName="IdentifierAndType" AutoGenerateRowSelector="true" AutoGenerateColumns="false" runat="server">
<Columns><asp:BoundField DataField="DisplayName" HeaderText="Name" /><asp:BoundField DataField="RestrictorType" HeaderText="Type" /></Columns>
</fw:FenvoliaGridView>
<asp:ObjectDataSource ID="uxObjectDataSource_Restrictions" TypeName="Fenvolia.cSupport.Web.Desktop.UserControls.Configuration.SupportRepresentatives.DashboardsPage" SelectMethod="Select" SortParameterName="sortExpression" runat="server" OnSelecting="uxObjectDataSource_Restrictions_Selecting" />
<asp:Button ID="uxButton_Finish" runat="server" OnClick="uxButton_Finish_Click" Text="Finish" />
</asp:Panel>
<asp:Panel ID="uxPanel_AddRepsOrGroups" runat="server" Visible="false">
<asp:RadioButtonList ID="uxRadioButtonList_RepOrGroup" runat="server" RepeatDirection="Horizontal" AutoPostBack="true" OnSelectedIndexChanged="uxRadioButtonList_RepOrGroup_SelectedIndexChanged"><asp:ListItem Value="0" Selected="True">Groups</asp:ListItem><asp:ListItem Value="1">Support Representatives</asp:ListItem></asp:RadioButtonList>
<asp:Panel ID="uxPanel_Groups" runat="server"><uc:GroupSelect ID="uxGroupSelect" runat="server" MultipleSelect="true" /></asp:Panel>
<asp:Panel ID="uxPanel_Reps" runat="server" Visible="false"><uc:RepSelect ID="uxRepSelect" runat="server" MultipleSelect="true" SearchSettingsCookieName="RepSearchSettings" /></asp:Panel>
<asp:Button ID="uxButton_AddRestriction" runat="server" OnClick="uxButton_AddRestriction_Click" Text="Add Restriction" />
<asp:Button ID="uxButton_CancelAdd" runat="server" OnClick="uxButton_CancelAdd_Click" Text="Cancel Add" />
</asp:Panel>
