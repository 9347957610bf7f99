<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.Desktop.TabbedPages.Configuration.CMDB.CustomStatuses" MasterPageFile="~/Desktop/MasterPages/Configuration.Master" Title="Custom Statuses" %>
<%@ Register Assembly="Fenvolia" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fw" %>
<%@ Register Assembly="Fenvolia.cSupport.Web" Namespace="Fenvolia.cSupport.Web.UI.WebControls" TagPrefix="cs" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolderPageBody" runat="server">
<asp:UpdatePanel ID="uxUpdatePanel_Statuses" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:PlaceHolder ID="uxPlaceHolder_AllStatuses" runat="server">
<asp:LinkButton ID="uxLinkButton_AddStatus" runat="server" OnClick="uxLinkButton_AddStatus_Click" Text="Add Status" />
<asp:LinkButton ID="uxLinkButton_Delete" runat="server" OnClick="uxLinkButton_Delete_Click" Text="Delete" />
<fw:FenvoliaGridView ID="uxGridView_AllStatuses" DataSourceID="uxObjectDataSource_AllStatuses" DataKeyNames="Identifier" RowSelectorDataKeyName="Identifier" AutoGenerateRowSelector="true" AutoGenerateColumns="false" AllowSorting="true" runat="server" OnRowEditing="uxGridView_AllStatuses_RowEditing">
<Columns>
<asp:ButtonField DataTextField="Label" CommandName="Edit" HeaderText="Status" SortExpression="Label" />
<asp:BoundField DataField="LabelOnEud" HeaderText="Status on End User Desktop" SortExpression="LabelOnEud" />
</Columns>
</fw:FenvoliaGridView>
</asp:PlaceHolder>
<asp:ObjectDataSource ID="uxObjectDataSource_AllStatuses" TypeName="Fenvolia.cSupport.Web.Desktop.TabbedPages.Configuration.CMDB.CustomStatuses" SelectMethod="uxObjectDataSource_AllStatuses_Select" SortParameterName="sortExpression" runat="server" OnSelecting="uxObjectDataSource_AllStatuses_Selecting" />
<asp:PlaceHolder ID="uxPlaceHolder_Status" runat="server" Visible="false">
<asp:Label ID="uxLabel_Label" runat="server" Text="Label:" />
<asp:TextBox ID="uxTextBox_Label" runat="server" />
<asp:Label ID="uxLabel_LabelOnEud" runat="server" Text="Label On End User Desktop:" />
<asp:TextBox ID="uxTextBox_LabelOnEud" runat="server" />
<asp:Panel ID="uxPanel_Membership" runat="server" />
<cs:Section ID="uxSection_NoMembership" runat="server" TitleText="No Membership" />
<asp:ListBox ID="uxListBox_NonMembers" runat="server" />
<cs:Section ID="uxSection_Membership" runat="server" TitleText="Membership" />
<asp:ListBox ID="uxListBox_MembersDisplay" runat="server" OnDataBound="uxListBox_MembersDisplay_DataBound" />
<asp:ListBox ID="uxListBox_Members" runat="server" SelectionMode="Multiple" />
<asp:Button ID="uxButton_Save" runat="server" OnClick="uxButton_Save_Click" Text="Save" />
<asp:Button ID="uxButton_Cancel" runat="server" OnClick="uxButton_Cancel_Click" Text="Cancel" />
</asp:PlaceHolder>
</asp:Content>
