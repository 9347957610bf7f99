<%@ Control Language="C#" Inherits="Fenvolia.Desktop.UserControls.Configuration.DefaultMappingSelect" %>
<%@ Register Assembly="Fenvolia" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fw" %>
<div id="uxDiv_GridViewWrapper" runat="server">
<fw:FenvoliaGridView ID="uxGridView_Mappings" DataSourceID="uxObjectDataSource_Mappings" runat="server" AutoGenerateColumns="false" AllowSorting="true">
<Columns>
<asp:TemplateField HeaderText="Impact" SortExpression="Impact.Name"><ItemTemplate><asp:LinkButton ID="uxLinkButton_SelectMapping" runat="server" Text='<%# Eval("Impact.Name") %>' CommandArgument='<%# Eval("Identifier") %>' OnCommand="uxGridView_Mapping_Command" /></ItemTemplate></asp:TemplateField>
<asp:TemplateField HeaderText="Urgency" SortExpression="Urgency.Name"><ItemTemplate><%# Eval("Urgency.Name") %></ItemTemplate></asp:TemplateField>
<asp:BoundField DataField="PriorityLabel" HeaderText="Priority" SortExpression="Priority" />
</Columns>
</fw:FenvoliaGridView>
<asp:ObjectDataSource ID="uxObjectDataSource_Mappings" TypeName="Fenvolia.Desktop.UserControls.Configuration.DefaultMappingSelect" SelectMethod="uxObjectDataSource_Mappings_Select" SortParameterName="sortExpression" runat="server" OnSelecting="uxObjectDataSource_Mappings_Selecting" />
</div>
<asp:HiddenField ID="uxHiddenField_DefaultMappingId" runat="server" />
