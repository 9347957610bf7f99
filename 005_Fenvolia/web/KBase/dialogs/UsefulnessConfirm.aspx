<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.KBase.dialogs.UsefulnessConfirm" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>Usefulness Confirm</title>

</head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" EnablePartialRendering="true"></asp:ScriptManager>
<asp:Label ID="lblUsefulnessQuestion" runat="server" />
<asp:Label ID="lblComments" runat="server" />
<asp:TextBox ID="txtComments" runat="server" />
<asp:Button ID="btnYes" runat="server" OnClick="btnYes_Click" Text="Yes" />
<asp:Button ID="btnNo" runat="server" OnClick="btnNo_Click" Text="No" />
<input type="hidden" id="txtKbaseID" runat="server" />
</form>
</body>
</html>
