<%@ Control Language="C#" Inherits="Fenvolia.cSupport.Web.UI.Common.UserControls.ServiceContractViewer" %>
<%@ Register Assembly="Fenvolia" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fw" %>
<asp:LinkButton ID="uxLinkButton_AddNewServiceContract" runat="server" Text="Add New Service Contract" />
<asp:LinkButton ID="uxLinkButton_AddServiceContract" runat="server" Text="Add Service Contract" OnClientClick="addServiceContract(); return false;" />
<asp:LinkButton ID="uxLinkButton_DeleteServiceContract" runat="server" OnClick="uxLinkButton_DeleteServiceContract_Click" Text="Delete Service Contract" />
<fw:FenvoliaGridView ID="uxGridView_ServiceContracts" DataSourceID="uxObjectDataSource_ServiceContracts" runat="server" DataKeyNames="Identifier" RowSelectorDataKeyName="Identifier" AutoGenerateColumns="false" AllowSorting="true">
<Columns>
<asp:BoundField DataField="Name" HeaderText="Name" SortExpression="Name" />
<asp:BoundField DataField="ContractID" HeaderText="Contract ID" SortExpression="ContractID" />
<asp:BoundField DataField="ContractType" HeaderText="Type" />
<asp:BoundField DataField="DurationLabel" HeaderText="Duration" />
</Columns>
</fw:FenvoliaGridView>
<asp:ObjectDataSource ID="uxObjectDataSource_ServiceContracts" TypeName="Fenvolia.cSupport.Web.UI.Common.UserControls.ServiceContractViewer" SelectMethod="uxObjectDataSource_ServiceContracts_Select" SortParameterName="sortExpression" runat="server" OnSelecting="uxObjectDataSource_ServiceContracts_Selecting" />
<asp:HiddenField ID="uxHiddenField_PreInsertIds" runat="server" />
<asp:HiddenField ID="uxHiddenField_CurrentServiceContracts" runat="server" />
<asp:HiddenField ID="uxHiddenField_NewServiceContracts" runat="server" OnValueChanged="uxHiddenField_NewServiceContracts_OnValueChanged" />
<asp:HiddenField ID="uxHiddenField_EntityId" runat="server" />
<asp:HiddenField ID="uxHiddenField_Enabled" runat="server" Value="true" />
