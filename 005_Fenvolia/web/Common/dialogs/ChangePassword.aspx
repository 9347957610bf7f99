<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.Common.Dialogs.ChangePassword" AutoEventWireup="false" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>Change Password</title>

</head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" EnablePartialRendering="true"></asp:ScriptManager>
<input type="button" id="btnOK" runat="server" value="OK" />
<asp:TextBox ID="tbPassword" runat="server" TextMode="Password" />
<asp:TextBox ID="tbPasswordValidate" runat="server" TextMode="Password" />
<asp:Label ID="lblPassword" runat="server" Text="Password:" />
<asp:Label ID="lblPasswordValidate" runat="server" Text="Validate Password:" />
</form>
</body>
</html>
