<%@ Control Language="C#" Inherits="Fenvolia.Desktop.UserControls.Configuration.GroupAccessDialog" %>
<%@ Register Src="~/Common/userControls/GroupSelect.ascx" TagPrefix="uc" TagName="GroupSelect" %>
<%@ Register Assembly="Fenvolia" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fw" %>
<fw:FenvoliaDialog ID="uxFenvoliaDialog_GroupAccess" runat="server">
<asp:UpdatePanel ID="uxUpdatePanel_Details" runat="server" UpdateMode="Conditional"><ContentTemplate>
<asp:Panel ID="uxAccessGroupsGrid" runat="server">
<asp:Panel ID="optionsPanel" runat="server">
<asp:LinkButton ID="uxLinkButton_AddGroup" runat="server" OnClick="uxLinkButton_AddGroup_Click" Text="Add Group" />
<asp:LinkButton ID="uxLinkButton_RemoveGroup" runat="server" OnClick="uxLinkButton_RemoveGroup_Click" Text="Remove Group" />
</asp:Panel>
<iframe id="uxDiv_GridFrame" runat="server" frameborder="0"></iframe>
<fw:FenvoliaGridView ID="uxGridView_PermissionGroups" DataSourceID="uxObjectDataSource_GroupPermissions" runat="server" />
<asp:ObjectDataSource ID="uxObjectDataSource_GroupPermissions" TypeName="Fenvolia.Desktop.UserControls.Configuration.GroupAccessDialog" SelectMethod="uxObjectDataSource_PermissionGroups_Select" SortParameterName="sortExpression" runat="server" OnSelecting="uxObjectDataSource_PermissionGroups_Selecting" />
</asp:Panel>
<asp:Button ID="uxButton_Close" runat="server" OnClick="uxButton_Close_Click" Text="Close" />
<asp:Panel ID="uxPanel_AddGroups" runat="server" Visible="false">
<uc:GroupSelect ID="uxGroupSelect" runat="server" MultipleSelect="true" />
<asp:Button ID="uxButton_Add" runat="server" OnClick="uxButton_Add_Click" Text="Add" />
<asp:Button ID="uxButton_Cancel" runat="server" OnClick="uxButton_Cancel_Click" Text="Cancel" />
</asp:Panel>
</ContentTemplate><Triggers><asp:PostBackTrigger ControlID="uxButton_Close" /></Triggers></asp:UpdatePanel>
</fw:FenvoliaDialog>
