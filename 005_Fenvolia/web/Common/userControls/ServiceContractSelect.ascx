<%@ Control Language="C#" Inherits="Fenvolia.cSupport.Web.UI.Common.UserControls.ServiceContractSelect" %>
<%@ Register Assembly="Fenvolia" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fw" %>
<asp:Panel ID="uxPanel_ServiceContractSearch" runat="server">
<asp:DropDownList ID="uxDropDownList_ServiceContractSearchColumn" runat="server"><asp:ListItem Value="Name" Text="Name" /><asp:ListItem Value="Number" Text="Number" /></asp:DropDownList>
<asp:DropDownList ID="uxDropDownListServiceContractSearchType" runat="server"><asp:ListItem Value="2" Text="Starts With" /><asp:ListItem Value="1" Text="Contains" /><asp:ListItem Value="3" Text="Ends With" /><asp:ListItem Value="4" Text="Is" /></asp:DropDownList>
<asp:TextBox ID="uxTextBox_ServiceContractSearch" runat="server" />
<asp:Button ID="uxButton_ServiceContractSearch" runat="server" OnClick="uxButton_ServiceContractSearch_Click" Text="Search" />
<asp:Button ID="uxButton_ServiceContractShowAll" runat="server" OnClick="uxButton_ServiceContractShowAll_Click" Text="Show All" />
<asp:CheckBox ID="uxCheckBox_SearchWithinResults" runat="server" Text="Search Within Results" /></asp:Panel>
<div id="uxDiv_GridViewWrapper" runat="server">
<fw:FenvoliaGridView ID="uxGridView_ServiceContracts" DataSourceID="uxObjectDataSource_ServiceContracts" runat="server" OnDataBound="uxGridView_ServiceContracts_DataBound" OnRowDataBound="uxGridView_ServiceContracts_RowDataBound" DataKeyNames="Identifier" RowSelectorDataKeyName="Identifier" AutoGenerateColumns="false" AllowSorting="true" AllowPaging="true">
<Columns>
<asp:BoundField DataField="Name" HeaderText="Name" SortExpression="Name" />
<asp:HyperLinkField DataTextField="Name" HeaderText="Name" Visible="false" />
<asp:BoundField DataField="DurationLabel" HeaderText="Duration" />
<asp:BoundField DataField="WithinHoursOfOperation" HeaderText="Within Hours of Operation" />
<asp:BoundField DataField="Number" HeaderText="Number" Visible="false" />
</Columns>
</fw:FenvoliaGridView></div>
<asp:ObjectDataSource ID="uxObjectDataSource_ServiceContracts" TypeName="Fenvolia.cSupport.Web.UI.Common.UserControls.ServiceContractSelect" SelectMethod="Select" EnablePaging="true" SelectCountMethod="SelectCount" SortParameterName="sortExpression" runat="server" OnSelecting="uxObjectDataSource_ServiceContracts_Selecting">
<SelectParameters>
<asp:ControlParameter Name="searchColumn" ControlID="uxDropDownList_ServiceContractSearchColumn" PropertyName="SelectedValue" />
<asp:ControlParameter Name="searchType" ControlID="uxDropDownListServiceContractSearchType" PropertyName="SelectedValue" />
<asp:ControlParameter Name="searchText" ControlID="uxTextBox_ServiceContractSearch" PropertyName="Text" />
<asp:ControlParameter Name="appendSearch" ControlID="uxCheckBox_SearchWithinResults" PropertyName="Checked" Type="Boolean" />
</SelectParameters>
</asp:ObjectDataSource>
