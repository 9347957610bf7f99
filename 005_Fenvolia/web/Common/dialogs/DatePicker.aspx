<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.Common.Dialogs.DatePicker" AutoEventWireup="false" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>Select Date</title>
</head>
<body>
<form id="form1" runat="server">
<asp:Calendar ID="datePicker" runat="server" />
<input type="hidden" id="txtTargetField" runat="server" />
</form>
</body>
</html>
