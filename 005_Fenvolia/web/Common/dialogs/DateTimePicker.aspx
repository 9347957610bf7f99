<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.Common.Dialogs.DateTimePicker" AutoEventWireup="false" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>Select Date</title>
</head>
<body>
<form id="form1" runat="server">
<asp:Calendar ID="datePicker" runat="server" />
<div><input type="text" id="txtStartTimeHr" runat="server" size="2" maxlength="2" />:<input type="text" id="txtStartTimeMn" runat="server" size="2" maxlength="2" /> <input type="text" id="txtStartTimeDayPart" runat="server" size="2" maxlength="2" /></div>
<asp:Button ID="btnSubmit" runat="server" Text="OK" />
<input type="hidden" id="txtTargetField" runat="server" />
</form>
</body>
</html>
