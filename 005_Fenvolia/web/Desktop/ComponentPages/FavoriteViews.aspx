<%@ Page Language="C#" Inherits="Fenvolia.Desktop.ComponentPages.FavoriteViews" %>
<%@ Register Assembly="Fenvolia" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fw" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>Favorite Views</title>

</head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="scriptManager" runat="server" EnablePartialRendering="true" />
<asp:Image ID="uxImage_Configuration" runat="server" />
<fw:FenvoliaGridView ID="uxGridView_FavoriteViews" runat="server" />
<input type="hidden" id="uxHidden_PortalId" runat="server" />
<asp:Button ID="uxbtn_Refresh" runat="server" Text="Refresh" style="display:none" />
</form>
</body>
</html>
