<%@ Control Language="C#" Inherits="Fenvolia.Desktop.UserControls.Configuration.ConfigurationTiles" %>
<asp:DataList ID="uxDataListConfiguration" runat="server" OnItemDataBound="DataListConfiguration_ItemDataBound">
<ItemTemplate><asp:HyperLink ID="uxHyperLinkSimpleImageButton" runat="server" Text='<%# Eval("Key") %>' /><asp:Repeater ID="uxRepeaterHyperlinks" runat="server"><ItemTemplate><div><asp:HyperLink ID="uxHyperLink" runat="server" NavigateUrl='<%# Eval("Value.Url") %>' Text='<%# Eval("Key") %>' /></div></ItemTemplate></asp:Repeater></ItemTemplate>
</asp:DataList>
