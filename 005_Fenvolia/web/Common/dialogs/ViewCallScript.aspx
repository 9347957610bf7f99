<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.Common.Dialogs.ViewCallScript" AutoEventWireup="false" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>View Call Script</title>

</head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" EnablePartialRendering="true"></asp:ScriptManager>
<asp:TextBox ID="txtCallScript" runat="server" />
<asp:Button ID="btnOK" runat="server" Text="OK" OnClick="btnOK_onClick" />
</form>
</body>
</html>
