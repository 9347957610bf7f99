<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.ChangePages.Dialogs.ScheduleChange" %>
<%@ Register Src="~/Common/userControls/ScheduleSetup.ascx" TagPrefix="uc" TagName="ScheduleSetup" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>Schedule Change</title>

</head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" EnablePartialRendering="true" />
<uc:ScheduleSetup ID="uxScheduleSetup1" runat="server" />
<asp:Button ID="uxButtonOk" runat="server" OnClick="uxButtonOk_Click" Text="Ok" />
<asp:Button ID="uxButtonCancel" runat="server" Text="Cancel" />
</form>
</body>
</html>
