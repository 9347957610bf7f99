<%@ Control Language="C#" Inherits="Fenvolia.cSupport.Web.UI.Common.UserControls.CompanySelect" %>
<%@ Register Assembly="Fenvolia" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fw" %>
<asp:Panel ID="uxPanel_CompanySearch" runat="server">
<asp:DropDownList ID="uxDropDownList_CompanySearchColumn" runat="server"><asp:ListItem Value="Name" Text="Name" /><asp:ListItem Value="Phone" Text="Phone" /><asp:ListItem Value="Location" Text="Location" /><asp:ListItem Value="Region" Text="Region" /><asp:ListItem Value="Industry" Text="Industry" /></asp:DropDownList>
<asp:DropDownList ID="uxDropDownListCompanySearchType" runat="server"><asp:ListItem Value="2" Text="Starts With" /><asp:ListItem Value="1" Text="Contains" /><asp:ListItem Value="3" Text="Ends With" /><asp:ListItem Value="4" Text="Is" /></asp:DropDownList>
<asp:TextBox ID="uxTextBox_CompanySearch" runat="server" />
<asp:Button ID="uxButton_CompanySearch" runat="server" OnClick="uxButton_CompanySearch_Click" Text="Search" />
<asp:Button ID="uxButton_CompanyShowAll" runat="server" OnClick="uxButton_CompanyShowAll_Click" Text="Show All" />
<asp:CheckBox ID="uxCheckBox_SearchWithinResults" runat="server" Text="Search Within Results" /></asp:Panel>
<div id="uxDiv_GridViewWrapper" runat="server">
<fw:FenvoliaGridView ID="uxGridView_Companies" DataSourceID="uxObjectDataSource_Companies" runat="server" OnDataBound="uxGridView_Companies_DataBound" OnRowDataBound="uxGridView_Companies_RowDataBound" DataKeyNames="Identifier" RowSelectorDataKeyName="Identifier" AutoGenerateColumns="false" AllowSorting="true" AllowPaging="true">
<Columns>
<asp:TemplateField HeaderText="Main Company"><ItemTemplate><input type="radio" name="uxRadio_PrimaryCompany" value='<%# Eval("Identifier") %>' onclick="document.getElementById('<%# uxHiddenField_PrimaryCompany.ClientID %>').value = this.value;" /></ItemTemplate></asp:TemplateField>
<asp:BoundField DataField="Name" HeaderText="Name" SortExpression="Name" />
<asp:HyperLinkField DataTextField="Name" HeaderText="Name" SortExpression="Name" Visible="false" />
<asp:BoundField DataField="Phone" HeaderText="Phone" SortExpression="Phone" />
<asp:BoundField DataField="Location" HeaderText="Location" SortExpression="Location" />
<asp:BoundField DataField="Region" HeaderText="Region" SortExpression="Region" />
<asp:BoundField DataField="Industry" HeaderText="Industry" SortExpression="Industry" />
<asp:TemplateField HeaderText="Relationship"><ItemTemplate><%# Eval("CompanyRelationshipLabel.Label") %></ItemTemplate></asp:TemplateField>
</Columns>
</fw:FenvoliaGridView></div>
<asp:ObjectDataSource ID="uxObjectDataSource_Companies" TypeName="Fenvolia.cSupport.Web.UI.Common.UserControls.CompanySelect" SelectMethod="Select" EnablePaging="true" SelectCountMethod="SelectCount" SortParameterName="sortExpression" runat="server" OnSelecting="uxObjectDataSource_Companies_Selecting">
<SelectParameters>
<asp:ControlParameter Name="searchColumn" ControlID="uxDropDownList_CompanySearchColumn" PropertyName="SelectedValue" />
<asp:ControlParameter Name="searchType" ControlID="uxDropDownListCompanySearchType" PropertyName="SelectedValue" />
<asp:ControlParameter Name="searchText" ControlID="uxTextBox_CompanySearch" PropertyName="Text" />
<asp:ControlParameter Name="appendSearch" ControlID="uxCheckBox_SearchWithinResults" PropertyName="Checked" Type="Boolean" />
</SelectParameters>
</asp:ObjectDataSource>
<asp:HiddenField ID="uxHiddenField_IncludeCloseJavascript" runat="server" Value="false" />
<asp:HiddenField ID="uxHiddenField_PrimaryCompany" runat="server" Value="0" />
<asp:HiddenField ID="uxHiddenField_IsAddCompanyDialog" runat="server" Value="false" />
