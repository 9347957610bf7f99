<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.Desktop.TabbedPages.Configuration.ApprovalManagement.ApprovalCycleDelete" MasterPageFile="~/Desktop/MasterPages/Configuration.Master" Title="Approval Cycle Delete" %>
<%@ Register Assembly="Fenvolia" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fw" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolderPageBody" runat="server">
<asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<div id="Div1" runat="server"></div>
<fw:FenvoliaGridView ID="uxGridView_ReferencedApprovalCycles" DataSourceID="uxObjectDataSource_ReferencedApprovalCycles" DataKeyNames="Identifier" AutoGenerateColumns="false" AllowSorting="true" runat="server">
<Columns>
<asp:BoundField DataField="Name" HeaderText="Approval Cycle" SortExpression="Name" />
<asp:BoundField DataField="Description" HeaderText="Description" />
</Columns>
</fw:FenvoliaGridView>
<asp:ObjectDataSource ID="uxObjectDataSource_ReferencedApprovalCycles" TypeName="Fenvolia.cSupport.Web.Desktop.TabbedPages.Configuration.ApprovalManagement.ApprovalCycleDelete" SelectMethod="SelectReferenced" SortParameterName="sortExpression" runat="server" OnSelecting="uxObjectDataSource_Selecting" />
<asp:UpdatePanel ID="UpdatePanel2" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:CheckBox ID="uxCheckBox_None" runat="server" AutoPostBack="true" OnCheckedChanged="uxCheckBox_None_CheckedChanged" Text="None" />
<div id="Div2" runat="server"></div>
<fw:FenvoliaGridView ID="uxGridView_AllApprovalCycles" DataSourceID="uxObjectDataSource_AllApprovalCycles" DataKeyNames="Identifier" AutoGenerateColumns="false" AllowSorting="true" runat="server" OnSelectedIndexChanged="uxGridView_AllApprovalCycles_SelectedIndexChanged">
<Columns>
<asp:ButtonField DataTextField="Name" CommandName="Select" HeaderText="Approval Cycle" SortExpression="Name" />
<asp:BoundField DataField="Description" HeaderText="Description" />
</Columns>
</fw:FenvoliaGridView>
<asp:ObjectDataSource ID="uxObjectDataSource_AllApprovalCycles" TypeName="Fenvolia.cSupport.Web.Desktop.TabbedPages.Configuration.ApprovalManagement.ApprovalCycleDelete" SelectMethod="SelectAll" SortParameterName="sortExpression" runat="server" OnSelecting="uxObjectDataSource_Selecting" />
<asp:UpdatePanel ID="uxUpdatePanel_Buttons" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:Button ID="uxButton_Ok" runat="server" Text="Ok" OnClick="uxButton_Ok_OnClick" Enabled="false" />
<asp:Button ID="uxButton_Cancel" runat="server" OnClick="uxButton_Cancel_Click" Text="Cancel" />
</asp:Content>
