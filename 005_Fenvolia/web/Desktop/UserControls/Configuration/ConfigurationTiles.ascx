<%@ Control Language="C#" Inherits="Fenvolia.Desktop.UserControls.Configuration.ConfigurationTiles" %>
<asp:DataList ID="uxDataListConfiguration" runat="server" />
