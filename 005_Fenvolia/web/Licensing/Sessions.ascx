<%@ Control Language="C#" Inherits="Fenvolia.cSupport.Web.Licensing.Sessions" %>
<%@ Register Assembly="Fenvolia.cSupport.Web" Namespace="Fenvolia.cSupport.Web.UI.WebControls" TagPrefix="cs" %>
<asp:Label ID="lblSessions" runat="server" />
<asp:ImageButton ID="imgRefresh" runat="server" />
<a id="idDelete" runat="server"></a>
<asp:PlaceHolder ID="uxPlaceHolder_CurrentUtcDateTime" runat="server" />
<asp:Label ID="uxLabel_CurrentUtcDateTime" runat="server" />
<iframe id="idViewFrame" runat="server" frameborder="0"></iframe>
<cs:cSupportDataGrid ID="viwActiveSessions" runat="server" />
<input type="button" id="btnPerformDelete" runat="server" OnServerClick="btnPerformDelete_ServerClick" value="Perform Delete" />
