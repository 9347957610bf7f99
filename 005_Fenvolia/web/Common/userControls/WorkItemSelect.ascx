<%@ Control Language="C#" Inherits="Fenvolia.cSupport.Web.UI.Common.UserControls.WorkItemSelect" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<%@ Register Assembly="Fenvolia" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fw" %>
<asp:Panel ID="uxPanel_WorkItemSearch" runat="server">
<asp:DropDownList ID="uxDropDownList_WorkItemSearchColumn" runat="server" AutoPostBack="true" OnSelectedIndexChanged="uxDropDownList_WorkItemSearchColumn_SelectedIndexChanged"><asp:ListItem Value="Status.Label">Status</asp:ListItem><asp:ListItem Value="Status.Type">Status Type</asp:ListItem><asp:ListItem Value="Customer.FirstName">Customer First Name</asp:ListItem><asp:ListItem Value="Customer.LastName">Customer Last Name</asp:ListItem><asp:ListItem Value="Company.Name">Company</asp:ListItem><asp:ListItem Value="Category.Entry">Category</asp:ListItem><asp:ListItem Value="CreatedDate">Created Date</asp:ListItem><asp:ListItem Value="Priority">Priority</asp:ListItem></asp:DropDownList>
<asp:DropDownList ID="uxDropDownListWorkItemSearchType" runat="server" />
<asp:DropDownList ID="uxDropDownListWorkItemEnum" runat="server" />
<asp:TextBox ID="uxTextBox_WorkItemSearch" runat="server" />
<telerik:RadDatePicker ID="uxDatePicker_StartDate" runat="server" />
<telerik:RadDatePicker ID="uxDatePicker_EndDate" runat="server" />
<asp:Button ID="uxButton_WorkItemSearch" runat="server" OnClick="uxButton_WorkItemSearch_Click" Text="Search" OnClientClick="setFromSearchClick('true');" />
<asp:Button ID="uxButton_WorkItemShowAll" runat="server" OnClick="uxButton_WorkItemShowAll_Click" Text="Show All" OnClientClick="setFromSearchClick('true');" />
<telerik:RadCalendar ID="uxCalendar_SharedCalendar" runat="server" />
<asp:CheckBox ID="uxCheckBox_SearchWithinResults" runat="server" Text="Search Within Results" /></asp:Panel>
<div id="uxDiv_GridViewWrapper" runat="server">
<fw:FenvoliaGridView ID="uxGridView_WorkItems" DataSourceID="uxObjectDataSource_WorkItems" runat="server" OnDataBound="uxGridView_WorkItems_DataBound" DataKeyNames="Identifier" RowSelectorDataKeyName="Identifier" AutoGenerateColumns="false" AllowSorting="true" AllowPaging="true">
<Columns>
<asp:TemplateField HeaderText="Number" SortExpression="Number"><ItemTemplate><asp:LinkButton ID="uxLinkButton_Number" runat="server" Text='<%# Eval("Number") %>' /></ItemTemplate></asp:TemplateField>
<asp:BoundField DataField="StatusLabel" HeaderText="Status" SortExpression="Status.Label" />
<asp:TemplateField HeaderText="Customer" SortExpression="Customer.LastName"><ItemTemplate><%# Eval("Customer.DisplayName") %></ItemTemplate></asp:TemplateField>
<asp:TemplateField HeaderText="Company" SortExpression="Company.Name"><ItemTemplate><%# Eval("Company.Name") %></ItemTemplate></asp:TemplateField>
<asp:TemplateField HeaderText="Created" SortExpression="CreatedDate"><ItemTemplate><asp:Label ID="uxLabel_CreatedDateItemTemplate" runat="server" Text='<%# Eval("CreatedDate") %>' /></ItemTemplate></asp:TemplateField>
<asp:TemplateField HeaderText="Category" SortExpression="Category.Entry"><ItemTemplate><%# Eval("Category.Entry") %></ItemTemplate></asp:TemplateField>
<asp:BoundField DataField="Priority" HeaderText="Priority" SortExpression="Priority" />
<asp:TemplateField HeaderText="Assignee"><ItemTemplate><%# Eval("Assignee.DisplayName") %></ItemTemplate></asp:TemplateField>
<asp:BoundField DataField="Description" HeaderText="Description" />
</Columns>
</fw:FenvoliaGridView></div>
<asp:ObjectDataSource ID="uxObjectDataSource_WorkItems" TypeName="Fenvolia.cSupport.Web.UI.Common.UserControls.WorkItemSelect" SelectMethod="uxObjectDataSource_WorkItems_Select" EnablePaging="true" SelectCountMethod="uxObjectDataSource_WorkItems_SelectCount" SortParameterName="sortExpression" runat="server" OnSelecting="uxObjectDataSource_WorkItems_Selecting">
<SelectParameters>
<asp:ControlParameter Name="searchColumn" ControlID="uxDropDownList_WorkItemSearchColumn" PropertyName="SelectedValue" />
<asp:ControlParameter Name="searchType" ControlID="uxDropDownListWorkItemSearchType" PropertyName="SelectedValue" />
<asp:ControlParameter Name="searchText" ControlID="uxTextBox_WorkItemSearch" PropertyName="Text" />
<asp:ControlParameter Name="searchEnum" ControlID="uxDropDownListWorkItemEnum" PropertyName="SelectedValue" />
<asp:ControlParameter Name="appendSearch" ControlID="uxCheckBox_SearchWithinResults" PropertyName="Checked" Type="Boolean" />
<asp:ControlParameter Name="fromSearchClick" ControlID="uxHiddenField_FromSearchClick" PropertyName="Value" />
<asp:ControlParameter Name="selectedStartDate" ControlID="uxDatePicker_StartDate" PropertyName="SelectedDate" />
<asp:ControlParameter Name="selectedEndDate" ControlID="uxDatePicker_EndDate" PropertyName="SelectedDate" />
</SelectParameters>
</asp:ObjectDataSource>
<asp:HiddenField ID="uxHiddenField_FromSearchClick" runat="server" Value="false" />
