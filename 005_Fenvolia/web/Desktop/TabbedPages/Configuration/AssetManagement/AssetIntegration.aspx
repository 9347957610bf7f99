<%@ Page Language="C#" Inherits="Fenvolia.Desktop.TabbedPages.Configuration.AssetManagement.AssetIntegration" MasterPageFile="~/Desktop/MasterPages/Configuration.Master" Title="Asset Integration" %>
<%@ Register Assembly="Fenvolia" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fw" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolderPageBody" runat="server">
<asp:Panel ID="uxPanelIntegrationDefinitionList" runat="server" />
<asp:LinkButton ID="uxLinkButton_Create" runat="server" OnClick="uxLinkButton_Create_Click" Text="Create" />
<asp:LinkButton ID="uxLinkButton_Copy" runat="server" OnClick="uxLinkButton_Copy_Click" Text="Copy" />
<asp:LinkButton ID="uxLinkButton_Sync" runat="server" OnClick="uxLinkButton_Sync_Click" Text="Sync" />
<asp:LinkButton ID="uxLinkButton_Delete" runat="server" OnClick="uxLinkButton_Delete_Click" Text="Delete" />
<fw:FenvoliaGridView ID="uxGridView_IntegrationDefinitions" DataSourceID="uxObjectDataSource_IntegrationDefinitions" runat="server" DataKeyNames="Identifier" RowSelectorDataKeyName="Identifier" AutoGenerateRowSelector="true" AutoGenerateColumns="false" AllowSorting="true">
<Columns>
<asp:HyperLinkField DataTextField="Label" HeaderText="Name" SortExpression="Label" DataNavigateUrlFields="Identifier" DataNavigateUrlFormatString="AssetIntegrationDefinition.aspx?menuid=assetIntegration&amp;id={0}" />
<asp:BoundField DataField="ConnectionString" HeaderText="Connection String" SortExpression="ConnectionString" />
<asp:CheckBoxField DataField="Active" HeaderText="Active" SortExpression="Active" />
</Columns>
</fw:FenvoliaGridView>
<asp:ObjectDataSource ID="uxObjectDataSource_IntegrationDefinitions" TypeName="Fenvolia.Desktop.TabbedPages.Configuration.AssetManagement.AssetIntegration" SelectMethod="Select" SortParameterName="sortExpression" runat="server" OnSelecting="uxObjectDataSource_IntegrationDefinitions_Selecting" />
</asp:Content>
