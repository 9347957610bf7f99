<%@ Control Language="C#" Inherits="Fenvolia.cSupport.Web.UI.Common.UserControls.ConfigurationItemContactSelect" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<%@ Register Assembly="Fenvolia" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fw" %>
<asp:Panel ID="uxPanel_CIContactSearch" runat="server">
<asp:DropDownList ID="uxDropDownList_CIContactSearchColumn" runat="server"><asp:ListItem Value="LastName" Text="Last Name" /><asp:ListItem Value="FirstName" Text="First Name" /><asp:ListItem Value="EmailAddress" Text="E-mail" /><asp:ListItem Value="EntityType" Text="Entity Type" /><asp:ListItem Value="ContactType" Text="Contact Type" /></asp:DropDownList>
<asp:DropDownList ID="uxDropDownListCIContactSearchType" runat="server"><asp:ListItem Value="2" Text="Starts With" /><asp:ListItem Value="1" Text="Contains" /><asp:ListItem Value="3" Text="Ends With" /><asp:ListItem Value="4" Text="Is" /></asp:DropDownList>
<asp:TextBox ID="uxTextBox_CIContactSearch" runat="server" />
<asp:Button ID="uxButton_CIContactSearch" runat="server" OnClick="uxButton_CIContactSearch_Click" Text="Search" />
<asp:Button ID="uxButton_CIContactShowAll" runat="server" OnClick="uxButton_CIContactShowAll_Click" Text="Show All" />
<asp:CheckBox ID="uxCheckBox_SearchWithinResults" runat="server" Text="Search Within Results" />
</asp:Panel>
<div id="uxDiv_Link" runat="server">
<asp:LinkButton ID="uxLinkButton_ConfigurationItem" runat="server" Text="Configuration Item" OnClientClick="ConfigurationItemContactSelect.ShowTreeView(); return false;" />
<telerik:RadTreeView ID="uxTreeView_ConfigurationItems" runat="server" OnNodeClick="uxTreeView_ConfigurationItems_NodeClick" DataTextField="Text" DataValueField="Value" DataFieldID="ID" DataFieldParentID="ParentID" style="display:none" />
</div>
<div id="uxDiv_Label" runat="server">
<asp:Label ID="uxLabel_ConfigurationItem" runat="server" />
</div>
<div id="uxDiv_GridViewWrapper" runat="server">
<fw:FenvoliaGridView ID="uxGridView_CIContacts" DataSourceID="uxObjectDataSource_CIContacts" runat="server" OnDataBound="uxGridView_CIContacts_DataBound" DataKeyNames="Key" RowSelectorDataKeyName="Key" AutoGenerateRowSelector="true" AutoGenerateColumns="false" AllowSorting="true" AllowPaging="true" InitialSortExpression="LastName">
<Columns>
<asp:BoundField DataField="LastName" HeaderText="Last Name" SortExpression="LastName" />
<asp:BoundField DataField="FirstName" HeaderText="First Name" SortExpression="FirstName" />
<asp:BoundField DataField="EmailAddress" HeaderText="E-mail" SortExpression="EmailAddress" />
<asp:BoundField DataField="EntityType" HeaderText="Entity Type" SortExpression="EntityType" />
<asp:BoundField DataField="ContactType" HeaderText="Contact Type" SortExpression="ContactType" />
</Columns>
</fw:FenvoliaGridView>
</div>
<asp:ObjectDataSource ID="uxObjectDataSource_CIContacts" TypeName="Fenvolia.cSupport.Web.UI.Common.UserControls.ConfigurationItemContactSelect" SelectMethod="Select" EnablePaging="true" SelectCountMethod="SelectCount" SortParameterName="sortExpression" runat="server" OnSelecting="uxObjectDataSource_CIContacts_Selecting">
<SelectParameters>
<asp:ControlParameter Name="searchColumn" ControlID="uxDropDownList_CIContactSearchColumn" PropertyName="SelectedValue" />
<asp:ControlParameter Name="searchType" ControlID="uxDropDownListCIContactSearchType" PropertyName="SelectedValue" />
<asp:ControlParameter Name="searchText" ControlID="uxTextBox_CIContactSearch" PropertyName="Text" />
<asp:ControlParameter Name="appendSearch" ControlID="uxCheckBox_SearchWithinResults" PropertyName="Checked" Type="Boolean" />
</SelectParameters>
</asp:ObjectDataSource>
