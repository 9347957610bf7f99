<%@ Control Language="C#" Inherits="Fenvolia.cSupport.Web.UI.Common.UserControls.RepSelect" %>
<%@ Register Assembly="Fenvolia" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fw" %>
<asp:Panel ID="uxPanel_RepSearch" runat="server">
<asp:DropDownList ID="uxDropDownList_RepSearchColumn" runat="server"><asp:ListItem Value="LNAME">Last Name</asp:ListItem><asp:ListItem Value="FNAME">First Name</asp:ListItem><asp:ListItem Value="EMAIL">E-mail</asp:ListItem></asp:DropDownList>
<asp:DropDownList ID="uxDropDownListRepSearchType" runat="server"><asp:ListItem Value="0">Contains</asp:ListItem><asp:ListItem Value="1">Starts with</asp:ListItem><asp:ListItem Value="2">Ends with</asp:ListItem><asp:ListItem Value="3">Is</asp:ListItem></asp:DropDownList>
<asp:TextBox ID="uxTextBox_RepSearch" runat="server" />
<asp:Button ID="uxButton_RepSearch" runat="server" OnClick="uxButton_RepSearch_Click" Text="Search" />
<asp:Button ID="uxButton_RepShowAll" runat="server" OnClick="uxButton_RepShowAll_Click" Text="Show All" />
<asp:CheckBox ID="uxCheckBox_SearchWithinResults" runat="server" Text="Search Within Results" /></asp:Panel>
<div id="uxDiv_GridViewWrapper" runat="server">
<fw:FenvoliaGridView ID="uxGridView_Reps" DataSourceID="uxObjectDataSource_Reps" runat="server" OnDataBound="uxGridView_Reps_DataBound" OnRowDataBound="uxGridView_Reps_RowDataBound" DataKeyNames="ID" RowSelectorDataKeyName="ID" AutoGenerateColumns="false" AllowSorting="true">
<Columns>
<asp:BoundField DataField="LNAME" HeaderText="Last Name" SortExpression="LNAME" />
<asp:HyperLinkField DataTextField="LNAME" HeaderText="Last Name" SortExpression="LNAME" Visible="false" />
<asp:BoundField DataField="FNAME" HeaderText="First Name" SortExpression="FNAME" />
<asp:BoundField DataField="EMAIL" HeaderText="E-mail" SortExpression="EMAIL" />
<asp:BoundField DataField="GROUP_NAME" HeaderText="Group" SortExpression="GROUP_NAME" />
</Columns>
</fw:FenvoliaGridView></div>
<asp:HiddenField ID="uxHiddenField_LastSearch" runat="server" />
<asp:HiddenField ID="uxHiddenField_VendorsOnly" runat="server" />
<asp:HiddenField ID="uxHiddenField_ExcludeRepsWithConfigurationItems" runat="server" />
<asp:HiddenField ID="uxHiddenField_Height" runat="server" />
<asp:HiddenField ID="uxHiddenField_Width" runat="server" />
<asp:ObjectDataSource ID="uxObjectDataSource_Reps" TypeName="Fenvolia.cSupport.Web.UI.Common.UserControls.RepSelect" SelectMethod="Select" SortParameterName="sortExpression" runat="server">
<SelectParameters>
<asp:ControlParameter Name="searchColumn" ControlID="uxDropDownList_RepSearchColumn" PropertyName="SelectedValue" />
<asp:ControlParameter Name="searchType" ControlID="uxDropDownListRepSearchType" PropertyName="SelectedValue" />
<asp:ControlParameter Name="searchText" ControlID="uxTextBox_RepSearch" PropertyName="Text" />
<asp:ControlParameter Name="appendSearch" ControlID="uxCheckBox_SearchWithinResults" PropertyName="Checked" Type="Boolean" />
<asp:ControlParameter Name="previousSearch" ControlID="uxHiddenField_LastSearch" PropertyName="Value" />
<asp:ControlParameter Name="vendorsOnly" ControlID="uxHiddenField_VendorsOnly" PropertyName="Value" />
<asp:ControlParameter Name="excludeRepsWithConfigurationItems" ControlID="uxHiddenField_ExcludeRepsWithConfigurationItems" PropertyName="Value" />
</SelectParameters>
</asp:ObjectDataSource>
