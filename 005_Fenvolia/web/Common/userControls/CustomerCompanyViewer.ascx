<%@ Control Language="C#" Inherits="Fenvolia.cSupport.Web.UI.Common.UserControls.CustomerCompanyViewer" %>
<%@ Register Assembly="Fenvolia" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fw" %>
<asp:LinkButton ID="uxLinkButton_AddNewCompany" runat="server" Text="Add New Company" />
<asp:LinkButton ID="uxLinkButton_AddCompany" runat="server" Text="Add Company" OnClientClick="addCompany(); return false;" />
<asp:LinkButton ID="uxLinkButton_DeleteCompany" runat="server" OnClick="uxLinkButton_DeleteCompany_Click" Text="Delete Company" />
<fw:FenvoliaGridView ID="uxGridView_Companies" DataSourceID="uxObjectDataSource_Companies" runat="server" OnRowDataBound="uxGridView_Products_RowDataBound" DataKeyNames="Identifier" RowSelectorDataKeyName="Identifier" AutoGenerateColumns="false" AllowSorting="true">
<Columns>
<asp:TemplateField HeaderText="Main Company"><ItemTemplate><input type="radio" name="uxRadio_PrimaryCompany" value='<%# Eval("Identifier") %>' onclick="document.getElementById('<%# uxHiddenField_NewPrimaryCompany.ClientID %>').value = this.value;" /></ItemTemplate></asp:TemplateField>
<asp:BoundField DataField="Name" HeaderText="Name" SortExpression="Name" />
<asp:TemplateField HeaderText="Primary Contact"><ItemTemplate><%# Eval("PrimaryContact.DisplayName") %></ItemTemplate></asp:TemplateField>
<asp:TemplateField HeaderText="Relationship"><ItemTemplate><%# Eval("CompanyRelationshipLabel.Label") %></ItemTemplate></asp:TemplateField>
</Columns>
</fw:FenvoliaGridView>
<asp:ObjectDataSource ID="uxObjectDataSource_Companies" TypeName="Fenvolia.cSupport.Web.UI.Common.UserControls.CustomerCompanyViewer" SelectMethod="uxObjectDataSource_Companies_Select" SortParameterName="sortExpression" runat="server" OnSelecting="uxObjectDataSource_Companies_Selecting" />
<asp:HiddenField ID="uxHiddenField_PreInsertIds" runat="server" />
<asp:HiddenField ID="uxHiddenField_CurrentCompanies" runat="server" />
<asp:HiddenField ID="uxHiddenField_NewCompanies" runat="server" OnValueChanged="uxHiddenField_NewCompanies_OnValueChanged" />
<asp:HiddenField ID="uxHiddenField_EntityId" runat="server" />
<asp:HiddenField ID="uxHiddenField_NewPrimaryCompany" runat="server" />
<asp:HiddenField ID="uxHiddenField_Enabled" runat="server" Value="true" />
<asp:HiddenField ID="uxHiddenField_SynchronizedCustomer" runat="server" Value="false" />
