<%@ Control Language="C#" Inherits="Fenvolia.Desktop.UserControls.Configuration.ToggleButton" %>
<asp:Button ID="uxToggleButton" runat="server" OnClick="uxToggleButton_Click" Text="" />
<input type="hidden" id="uxOnState" runat="server" />
<input type="hidden" id="uxTextStyle" runat="server" value="0" />
<input type="hidden" id="uxAutoPostBack" runat="server" />
<input type="hidden" id="uxOnClientClick" runat="server" />
