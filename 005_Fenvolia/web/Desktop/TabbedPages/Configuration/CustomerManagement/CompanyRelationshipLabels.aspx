<%@ Page Language="C#" Inherits="Fenvolia.Desktop.TabbedPages.Configuration.CustomerManagement.CompanyRelationshipLabels" MasterPageFile="~/Desktop/MasterPages/Configuration.Master" Title="Company Relationship Labels" %>
<%@ Register Assembly="Fenvolia" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fw" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolderPageBody" runat="server">
<asp:UpdatePanel ID="uxUpdatePanel_relationshipLabels" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:LinkButton ID="uxLinkButton_AddLabel" runat="server" OnClick="uxLinkButton_AddLabel_Click" Text="Add Label" />
<asp:LinkButton ID="uxLinkButton_DeleteLabel" runat="server" Text="Delete Label" OnClick="uxLinkButton_Delete_Click" />
<fw:FenvoliaGridView ID="uxGridView_Labels" DataSourceID="uxObjectDataSource_RelationshipLabels" DataKeyNames="Identifier" RowSelectorDataKeyName="Identifier" AutoGenerateRowSelector="true" AutoGenerateColumns="false" AllowSorting="true" runat="server" OnRowUpdating="uxGridView_RelationshipLabels_RowUpdating">
<Columns>
<asp:BoundField DataField="Label" HeaderText="Label" SortExpression="Label" />
<asp:BoundField DataField="Position" HeaderText="Position" SortExpression="Position" />
<asp:CommandField ShowEditButton="true" />
</Columns>
</fw:FenvoliaGridView>
<asp:ObjectDataSource ID="uxObjectDataSource_RelationshipLabels" TypeName="Fenvolia.Desktop.TabbedPages.Configuration.CustomerManagement.CompanyRelationshipLabels" SelectMethod="uxObjectDataSource_Labels_Select" SortParameterName="sortExpression" UpdateMethod="uxObjectDataSource_RelationshipLabels_Update" runat="server" OnSelecting="uxObjectDataSource_Labels_Selecting" OnSelected="uxObjectDataSource_Labels_Selected" />
</asp:Content>
