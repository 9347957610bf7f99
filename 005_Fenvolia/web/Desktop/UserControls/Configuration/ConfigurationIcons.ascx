<%@ Control Language="C#" Inherits="Fenvolia.Desktop.UserControls.Configuration.ConfigurationIcons" %>
<asp:Repeater ID="uxRepeaterMenu" runat="server" />
