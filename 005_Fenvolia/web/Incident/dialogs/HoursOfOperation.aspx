<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.IncidentPages.Dialogs.HoursOfOperation" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>Hours Of Operation</title>

</head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="uxScriptManager" runat="server" EnablePartialRendering="true" />
<asp:Label ID="slaName" runat="server" />
<asp:Table ID="hoursOfOpTable" runat="server" />
</form>
</body>
</html>
