<%@ Control Language="C#" Inherits="Fenvolia.Desktop.UserControls.Configuration.Breadcrumb" %>
<asp:PlaceHolder ID="uxPlaceHolder" runat="server" />
<asp:ImageButton ID="uxImageButtonHelp" runat="server" AlternateText="Help" />
