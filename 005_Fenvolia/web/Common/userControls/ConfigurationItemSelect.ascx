<%@ Control Language="C#" Inherits="Fenvolia.cSupport.Web.UI.Common.UserControls.ConfigurationItemSelect" %>
<%@ Register Assembly="Fenvolia" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fw" %>
<asp:Panel ID="uxPanel_ConfigurationItemSearch" runat="server">
<asp:DropDownList ID="uxDropDownList_ConfigurationItemSearchColumn" runat="server"><asp:ListItem Value="Name" Text="Name" /><asp:ListItem Value="Type.Name" Text="Type" /></asp:DropDownList>
<asp:DropDownList ID="uxDropDownListConfigurationItemSearchType" runat="server"><asp:ListItem Value="2" Text="Starts With" /><asp:ListItem Value="1" Text="Contains" /><asp:ListItem Value="3" Text="Ends With" /><asp:ListItem Value="4" Text="Is" /></asp:DropDownList>
<asp:TextBox ID="uxTextBox_ConfigurationItemSearch" runat="server" />
<asp:Button ID="uxButton_ConfigurationItemSearch" runat="server" OnClick="uxButton_ConfigurationItemSearch_Click" Text="Search" />
<asp:Button ID="uxButton_ConfigurationItemShowAll" runat="server" OnClick="uxButton_ConfigurationItemShowAll_Click" Text="Show All" />
<asp:CheckBox ID="uxCheckBox_SearchWithinResults" runat="server" Text="Search Within Results" />
</asp:Panel>
<div id="uxDiv_GridViewWrapper" runat="server">
<fw:FenvoliaGridView ID="uxGridView_ConfigurationItems" DataSourceID="uxObjectDataSource_ConfigurationItems" runat="server" OnDataBound="uxGridView_ConfigurationItems_DataBound" OnSelectedIndexChanged="uxGridView_ConfigurationItems_SelectedIndexChanged" DataKeyNames="Identifier" RowSelectorDataKeyName="Identifier" AutoGenerateColumns="false" AllowSorting="true" AllowPaging="true">
<Columns>
<asp:BoundField DataField="Name" HeaderText="Name" SortExpression="Name" />
<asp:ButtonField DataTextField="Name" HeaderText="Name" SortExpression="Name" CommandName="Select" Visible="false" />
<asp:BoundField DataField="Type" HeaderText="Type" />
</Columns>
</fw:FenvoliaGridView>
</div>
<asp:ObjectDataSource ID="uxObjectDataSource_ConfigurationItems" TypeName="Fenvolia.cSupport.Web.UI.Common.UserControls.ConfigurationItemSelect" SelectMethod="Select" EnablePaging="true" SelectCountMethod="SelectCount" SortParameterName="sortExpression" runat="server" OnSelecting="uxObjectDataSource_ConfigurationItems_Selecting">
<SelectParameters>
<asp:ControlParameter Name="searchColumn" ControlID="uxDropDownList_ConfigurationItemSearchColumn" PropertyName="SelectedValue" />
<asp:ControlParameter Name="searchType" ControlID="uxDropDownListConfigurationItemSearchType" PropertyName="SelectedValue" />
<asp:ControlParameter Name="searchText" ControlID="uxTextBox_ConfigurationItemSearch" PropertyName="Text" />
<asp:ControlParameter Name="appendSearch" ControlID="uxCheckBox_SearchWithinResults" PropertyName="Checked" Type="Boolean" />
</SelectParameters>
</asp:ObjectDataSource>
