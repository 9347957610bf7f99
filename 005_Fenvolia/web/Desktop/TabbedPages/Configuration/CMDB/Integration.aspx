<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.Desktop.TabbedPages.Configuration.CMDB.Integration" MasterPageFile="~/Desktop/MasterPages/Configuration.Master" Title="Integration" %>
<%@ Register Assembly="Fenvolia" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fw" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolderPageBody" runat="server">
<asp:LinkButton ID="uxLinkButton_Create" runat="server" OnClick="uxLinkButton_Create_Click" Text="Create" />
<asp:LinkButton ID="uxLinkButton_Copy" runat="server" OnClick="uxLinkButton_Copy_Click" Text="Copy" />
<asp:LinkButton ID="uxLinkButton_Sync" runat="server" OnClick="uxLinkButton_Sync_Click" Text="Sync" />
<asp:LinkButton ID="uxLinkButton_Delete" runat="server" OnClick="uxLinkButton_Delete_Click" Text="Delete" />
<fw:FenvoliaGridView ID="uxGridView_IntegrationDefinitions" DataSourceID="uxObjectDataSource_IntegrationDefinitions" runat="server" DataKeyNames="Identifier" RowSelectorDataKeyName="Identifier" AutoGenerateRowSelector="true" AutoGenerateColumns="false" AllowSorting="true">
<Columns>
<asp:HyperLinkField DataTextField="Label" HeaderText="Name" SortExpression="Label" DataNavigateUrlFields="Identifier" DataNavigateUrlFormatString="IntegrationDefinition.aspx?menuid=cmdbIntegration&amp;id={0}" />
<asp:BoundField DataField="ConnectionString" HeaderText="Connection String" SortExpression="ConnectionString" />
<asp:CheckBoxField DataField="Active" HeaderText="Active" SortExpression="Active" />
</Columns>
</fw:FenvoliaGridView>
<asp:ObjectDataSource ID="uxObjectDataSource_IntegrationDefinitions" TypeName="Fenvolia.cSupport.Web.Desktop.TabbedPages.Configuration.CMDB.Integration" SelectMethod="Select" SortParameterName="sortExpression" runat="server" OnSelecting="uxObjectDataSource_IntegrationDefinitions_Selecting" />
</asp:Content>
