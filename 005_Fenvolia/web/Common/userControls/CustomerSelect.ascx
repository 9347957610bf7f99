<%@ Control Language="C#" Inherits="Fenvolia.cSupport.Web.UI.Common.UserControls.CustomerSelect" %>
<%@ Register Assembly="Fenvolia" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fw" %>
<asp:Panel ID="uxPanel_CustomerSearch" runat="server">
<asp:DropDownList ID="uxDropDownList_CustomerSearchColumn" runat="server"><asp:ListItem Value="LastName" Text="Last Name" /><asp:ListItem Value="FirstName" Text="First Name" /><asp:ListItem Value="EmailAddress" Text="E-mail" /><asp:ListItem Value="Phone" Text="Phone" /><asp:ListItem Value="CustomerID" Text="Customer ID" /><asp:ListItem Value="Company.Name" Text="Company" /></asp:DropDownList>
<asp:DropDownList ID="uxDropDownListCustomerSearchType" runat="server"><asp:ListItem Value="2" Text="Starts With" /><asp:ListItem Value="1" Text="Contains" /><asp:ListItem Value="3" Text="Ends With" /><asp:ListItem Value="4" Text="Is" /></asp:DropDownList>
<asp:TextBox ID="uxTextBox_CustomerSearch" runat="server" />
<asp:Button ID="uxButton_CustomerSearch" runat="server" OnClick="uxButton_CustomerSearch_Click" Text="Search" />
<asp:Button ID="uxButton_CustomerShowAll" runat="server" OnClick="uxButton_CustomerShowAll_Click" Text="Show All" />
<asp:CheckBox ID="uxCheckBox_SearchWithinResults" runat="server" Text="Search Within Results" /></asp:Panel>
<div id="uxDiv_GridViewWrapper" runat="server">
<fw:FenvoliaGridView ID="uxGridView_Customers" DataSourceID="uxObjectDataSource_Customers" runat="server" OnDataBound="uxGridView_Customers_DataBound" OnRowDataBound="uxGridView_Customers_RowDataBound" DataKeyNames="Identifier,CompanyIdentifier" RowSelectorDataKeyName="Identifier" AutoGenerateColumns="false" AllowSorting="true" AllowPaging="true">
<Columns>
<asp:BoundField DataField="DisplayName" HeaderText="Name" SortExpression="DisplayName" />
<asp:HyperLinkField DataTextField="DisplayName" HeaderText="Name" SortExpression="DisplayName" Visible="false" />
<asp:BoundField DataField="EmailAddress" HeaderText="E-mail" SortExpression="EmailAddress" />
<asp:TemplateField HeaderText="Company" Visible="false"><ItemTemplate><asp:DropDownList ID="uxDropDownList_CompaniesItemTemplate" runat="server" DataTextField="Name" DataValueField="Identifier" /><asp:Label ID="uxLabel_CompaniesItemTemplate" runat="server" Text='<%# Eval("CompanyName") %>' /><asp:HiddenField ID="uxHiddenField_CompaniesId" runat="server" /></ItemTemplate></asp:TemplateField>
<asp:BoundField DataField="Phone" HeaderText="Phone" SortExpression="Phone" />
<asp:BoundField DataField="CustomerID" HeaderText="Customer ID" SortExpression="CustomerID" />
<asp:TemplateField HeaderText="Company" SortExpression="CompanyName"><ItemTemplate><%# Eval("CompanyName") %><asp:HiddenField ID="uxHiddenField_CompanyId" runat="server" /></ItemTemplate></asp:TemplateField>
</Columns>
</fw:FenvoliaGridView></div>
<asp:ObjectDataSource ID="uxObjectDataSource_Customers" TypeName="Fenvolia.cSupport.Web.UI.Common.UserControls.CustomerSelect" SelectMethod="Select" EnablePaging="true" SelectCountMethod="SelectCount" SortParameterName="sortExpression" runat="server" OnSelecting="uxObjectDataSource_Customers_Selecting">
<SelectParameters>
<asp:ControlParameter Name="searchColumn" ControlID="uxDropDownList_CustomerSearchColumn" PropertyName="SelectedValue" />
<asp:ControlParameter Name="searchType" ControlID="uxDropDownListCustomerSearchType" PropertyName="SelectedValue" />
<asp:ControlParameter Name="searchText" ControlID="uxTextBox_CustomerSearch" PropertyName="Text" />
<asp:ControlParameter Name="appendSearch" ControlID="uxCheckBox_SearchWithinResults" PropertyName="Checked" Type="Boolean" />
</SelectParameters>
</asp:ObjectDataSource>
