<%@ Control Language="C#" Inherits="Fenvolia.Desktop.UserControls.PortalComponentConfiguration" %>
<%@ Register Src="~/Desktop/UserControls/QueryEngine/QueryPicker.ascx" TagPrefix="uc" TagName="QueryPicker" %>
<%@ Register Src="~/Desktop/UserControls/QueryEngine/ChartPicker.ascx" TagPrefix="uc" TagName="ChartPicker" %>
<asp:Panel ID="uxPanel_Configuration" runat="server">
<table>
<tr><td>Title</td><td><asp:TextBox ID="uxTextBox_Title" runat="server" MaxLength="100" /></td></tr>
<tr><td>Width</td><td><asp:DropDownList ID="uxDropDownList_Width" runat="server">
	<asp:ListItem Value="31.60" Text="30%" />
	<asp:ListItem Value="48" Text="50%" />
	<asp:ListItem Value="64.50" Text="70%" />
	<asp:ListItem Value="100" Text="100%" />
</asp:DropDownList></td></tr>
<tr><td>Height</td><td><asp:DropDownList ID="uxDropDownList_Height" runat="server">
	<asp:ListItem Value="1" Text="1" />
	<asp:ListItem Value="2" Text="2" />
	<asp:ListItem Value="3" Text="3" />
	<asp:ListItem Value="4" Text="4" />
</asp:DropDownList></td></tr>
<tr><td>Refresh interval (minutes)</td><td><asp:TextBox ID="uxTextBox_RefreshInterval" runat="server" Columns="4" /></td></tr>
</table>
<asp:Panel ID="uxPanel_Parameter" runat="server">Address, feed, postal code or report: <asp:TextBox ID="uxTextBox_Parameter1" runat="server" Columns="60" /></asp:Panel>
<asp:Panel ID="uxPanel_Query" runat="server">View: <uc:QueryPicker ID="uxQueryPicker" runat="server" /></asp:Panel>
<asp:Panel ID="uxPanel_Chart" runat="server">Chart: <uc:ChartPicker ID="uxChartPicker" runat="server" /></asp:Panel>
<asp:Button ID="uxButton_Save" runat="server" Text="Save" OnClick="uxButton_Save_Click" />
<asp:Button ID="uxButton_Cancel" runat="server" Text="Cancel" OnClick="uxButton_Cancel_Click" CausesValidation="false" />
</asp:Panel>
