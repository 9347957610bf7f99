<%@ Page Language="C#" Inherits="Fenvolia.Desktop.UserControls.Configuration.Images.GenerateImage" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>Generate Image</title>

</head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" EnablePartialRendering="true"></asp:ScriptManager>
</form>
</body>
</html>
