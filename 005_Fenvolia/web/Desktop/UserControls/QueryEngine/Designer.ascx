<%@ Control Language="C#" Inherits="Fenvolia.cSupport.Web.UI.Desktop.UserControls.QueryEngine.Designer" %>
<%@ Register Src="~/Desktop/UserControls/QueryEngine/QueryPicker.ascx" TagPrefix="uc" TagName="QueryPicker" %>
<div id="uxDiv_QueryDesigner">
<asp:Label ID="uxLabel_Message" runat="server" EnableViewState="false" />
<table>
<tr><td>Edit a view:</td><td><uc:QueryPicker ID="uxQueryPicker" runat="server" QueryPickerType="Designer" /></td></tr>
<tr><td>Entity:</td><td><asp:DropDownList ID="uxDropDownList_Entity" runat="server" AutoPostBack="true" OnSelectedIndexChanged="uxDropDownList_Entity_SelectedIndexChanged" /></td></tr>
<tr><td>Name:</td><td><asp:TextBox ID="uxTextBox_Name" runat="server" MaxLength="200" /></td></tr>
<tr><td>Subfolder:</td><td><asp:TextBox ID="uxTextBox_Subfolder" runat="server" MaxLength="50" /></td></tr>
<tr><td>Columns:</td><td><asp:CheckBoxList ID="uxCheckBoxList_Columns" runat="server" RepeatColumns="3" /></td></tr>
<tr><td>Filters:</td><td>
<asp:DropDownList ID="uxDropDownList_FilterCombination" runat="server"><asp:ListItem Value="1" Text="And" /><asp:ListItem Value="0" Text="Or" /></asp:DropDownList>
<asp:DropDownList ID="uxDropDownList_FilterColumn" runat="server" AutoPostBack="true" OnSelectedIndexChanged="uxDropDownList_FilterColumn_SelectedIndexChanged" />
<asp:DropDownList ID="uxDropDownList_FilterCondition" runat="server" />
<asp:TextBox ID="uxTextBox_FilterValue1" runat="server" />
<asp:TextBox ID="uxTextBox_FilterValue2" runat="server" />
<asp:LinkButton ID="uxLinkButton_AddFilter" runat="server" OnClick="uxLinkButton_AddFilter_Click" Text="Add" /><br />
<asp:ListBox ID="uxListBox_Filters" runat="server" Rows="4" />
<asp:LinkButton ID="uxLinkButton_RemoveFilter" runat="server" OnClick="uxLinkButton_RemoveFilter_Click" Text="Remove" />
</td></tr>
<tr><td>Sort by:</td><td><asp:DropDownList ID="uxDropDownList_SortColumn" runat="server" />
<asp:DropDownList ID="uxDropDownList_SortDirection" runat="server"><asp:ListItem Value="1" Text="Ascending" /><asp:ListItem Value="2" Text="Descending" /></asp:DropDownList></td></tr>
<tr><td>Team view:</td><td><asp:CheckBox ID="uxCheckBox_TeamQuery" runat="server" Text="Share with my team" /></td></tr>
</table>
<asp:Button ID="uxButton_Preview" runat="server" OnClick="uxButton_Preview_Click" Text="Preview" />
<asp:Button ID="uxButton_Save" runat="server" OnClick="uxButton_Save_Click" Text="Save" /><br />
<asp:TextBox ID="uxTextBox_PreviewSql" runat="server" TextMode="MultiLine" ReadOnly="true" Rows="10" Columns="100" Visible="false" />
<asp:HiddenField ID="uxHiddenField_QueryId" runat="server" />
</div>
