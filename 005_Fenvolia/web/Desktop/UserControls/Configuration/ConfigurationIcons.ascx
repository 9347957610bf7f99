<%@ Control Language="C#" Inherits="Fenvolia.Desktop.UserControls.Configuration.ConfigurationIcons" %>
<asp:Repeater ID="uxRepeaterMenu" runat="server" OnItemDataBound="RepeaterMenu_ItemDataBound">
<ItemTemplate><asp:HyperLink ID="uxHyperlinkSimpleImageButton" runat="server" /></ItemTemplate>
</asp:Repeater>
