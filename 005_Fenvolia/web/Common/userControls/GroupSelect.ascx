<%@ Control Language="C#" Inherits="Fenvolia.cSupport.Web.UI.Common.UserControls.GroupSelect" %>
<%@ Register Assembly="Fenvolia.cSupport.Web" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fwc" %>
<%@ Register Assembly="Fenvolia" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fw" %>
<asp:Panel ID="uxCustomersOnlyPanel" runat="server" Visible="false"><asp:Label ID="uxCustomersOnlyLabel" runat="server" Text="Select Customer Groups:" /></asp:Panel>
<asp:Panel ID="uxPanel_RepsOnly" runat="server" Visible="false"><asp:Label ID="uxLabel_RepsOnly" runat="server" Text="Select Support Rep Groups:" /></asp:Panel>
<asp:RadioButtonList ID="uxRadioButtonList_SelectionType" runat="server" OnSelectedIndexChanged="uxRadioButtonList_SelectionType_SelectedIndexChanged" AutoPostBack="true" RepeatDirection="Horizontal">
	<asp:ListItem Value="0" Text="Support Rep Groups" Selected="True" />
	<asp:ListItem Value="1" Text="Customer Groups" />
</asp:RadioButtonList>
<div id="uxDiv_GridFrame" runat="server" style="overflow:auto">
<fw:FenvoliaGridView ID="uxGridView_Groups" runat="server" OnRowDataBound="uxGridView_Groups_RowDataBound" DataSourceID="uxObjectDataSource_RepGroups" DataKeyNames="Identifier" RowSelectorDataKeyName="Identifier" AutoGenerateColumns="false" AllowSorting="true">
	<Columns>
		<asp:BoundField DataField="Name" HeaderText="Name" SortExpression="Name" />
		<fwc:DataHyperLinkField DataTextField="Name" HeaderText="Name" SortExpression="Name" Visible="false" />
		<asp:TemplateField HeaderText="Description" SortExpression="Description"><ItemTemplate><%# GetShortDescription((string)Eval("Description") ?? string.Empty) %></ItemTemplate></asp:TemplateField>
		<asp:BoundField DataField="Identifier" Visible="false" />
	</Columns>
</fw:FenvoliaGridView>
</div>
<asp:ObjectDataSource ID="uxObjectDataSource_CustomerGroups" runat="server" TypeName="Fenvolia.cSupport.Web.UI.Common.UserControls.GroupSelect" SelectMethod="SelectCustomerGroups" SortParameterName="sortExpression" OnSelecting="uxObjectDataSource_Selecting" />
<asp:ObjectDataSource ID="uxObjectDataSource_RepGroups" runat="server" TypeName="Fenvolia.cSupport.Web.UI.Common.UserControls.GroupSelect" SelectMethod="SelectSupportRepGroups" SortParameterName="sortExpression" OnSelecting="uxObjectDataSource_Selecting" />
