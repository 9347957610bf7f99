<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.Configuration.Options.Dialogs.ChangeRepPermissions" AutoEventWireup="false" %>
<%@ Register Src="~/Common/userControls/Permissions.ascx" TagPrefix="uc" TagName="Permissions" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>Change Rep Permissions</title>

</head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" EnablePartialRendering="true"></asp:ScriptManager>
<input type="button" id="btnPerformOK" runat="server" value="Perform OK" />
<input type="hidden" id="txtSelectedRepIDs" runat="server" />
<uc:Permissions ID="permissions" runat="server" />
</form>
</body>
</html>
