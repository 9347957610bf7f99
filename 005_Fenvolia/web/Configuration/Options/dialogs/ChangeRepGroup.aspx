<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.Configuration.Options.Dialogs.ChangeRepGroup" AutoEventWireup="false" %>
<%@ Register Assembly="Fenvolia" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fw" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>Change Rep Group</title>

</head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" EnablePartialRendering="true"></asp:ScriptManager>
<fw:FenvoliaDataGrid ID="viwGroups" SourceXML="~/Common/data/FenvoliaDataGridViews.xml" ViewKey="REP_GROUPS" runat="server" />
<input type="hidden" id="txtSelectedRepIDs" runat="server" />
<input type="hidden" id="txtSelectedGroupID" runat="server" />
<table><tr id="trCopyPermissions" runat="server"><td>
<input type="checkbox" id="chkCopyPermissions" runat="server" />
</td></tr></table>
<input type="button" id="btnChangeGroup" runat="server" value="Change Group" />
</form>
</body>
</html>
