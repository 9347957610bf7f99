<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.Desktop.TabbedPages.Configuration.Administration.ImageManagementDetails" MasterPageFile="~/Desktop/MasterPages/Configuration.Master" Title="Image Management Details" %>
<%@ Register Src="~/Common/userControls/GroupSelect.ascx" TagPrefix="uc" TagName="GroupSelect" %>
<%@ Register Assembly="Fenvolia" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fw" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolderPageBody" runat="server">
<asp:UpdatePanel ID="uxUpdatePanel_ImageDirectoryDetails" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:Panel ID="uxPanel_GroupAccess" runat="server">
Folder: <asp:Label ID="uxLabel_GroupAccessFolderName" runat="server" /><br />
<asp:LinkButton ID="uxLinkButton_AddGroup" runat="server" OnClick="uxLinkButton_AddGroup_Click" Text="Add Group" /> |
<asp:LinkButton ID="uxLinkButton_RemoveGroup" runat="server" OnClick="uxLinkButton_RemoveGroup_Click" Text="Remove Group" />
<div id="uxDiv_GridFrame" runat="server" style="overflow:auto">
<fw:FenvoliaGridView ID="uxGridView_GroupAccess" DataSourceID="uxObjectDataSource_GroupAccess" runat="server" DataKeyNames="Identifier" RowSelectorDataKeyName="Identifier" AutoGenerateRowSelector="true" AutoGenerateColumns="false" AllowSorting="true">
<Columns>
<asp:BoundField DataField="Name" HeaderText="Name" SortExpression="Name" />
<asp:BoundField DataField="Description" HeaderText="Description" SortExpression="Description" />
</Columns>
</fw:FenvoliaGridView>
</div>
<asp:ObjectDataSource ID="uxObjectDataSource_GroupAccess" TypeName="Fenvolia.cSupport.Web.Desktop.TabbedPages.Configuration.Administration.ImageManagementDetails" SelectMethod="SelectGroupAccess" SortParameterName="sortExpression" runat="server" OnSelecting="uxObjectDataSource_GroupAccess_Selecting" />
<asp:CheckBox ID="uxCheckBox_AvailableToEud" runat="server" Text="Available To Eud" /><br />
<asp:Button ID="uxButton_Save" runat="server" OnClick="uxButton_Save_Click" Text="Save" />
<asp:Button ID="uxButton_Cancel" runat="server" OnClick="uxButton_Cancel_Click" Text="Cancel" />
</asp:Panel>
<asp:Panel ID="uxPanel_GroupSelect" runat="server" Visible="false">
<uc:GroupSelect ID="uxGroupSelect" runat="server" MultipleSelect="true" />
<asp:Button ID="uxButton_AddSelectedGroups" runat="server" OnClick="uxButton_AddSelectedGroups_Click" Text="Add Selected Groups" />
<asp:Button ID="uxButton_CancelAddGroups" runat="server" OnClick="uxButton_CancelAddGroups_Click" Text="Cancel Add Groups" />
</asp:Panel>
</asp:Content>
