<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.IncidentPages.Dialogs.SelectGroup" %>
<%@ Register Assembly="Fenvolia.cSupport.Web" Namespace="Fenvolia.cSupport.Web.UI.WebControls" TagPrefix="cs" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>Select Group</title>

</head>
<body>
<form id="frmSelectGroup" runat="server">
<asp:ScriptManager ID="uxScriptManager" runat="server" EnablePartialRendering="true" />
<table><tr id="trDialogButtons" runat="server"><td></td></tr></table>
<cs:cSupportDataGrid ID="viwGroups" runat="server" SourceXML="~/Common/data/FenvoliaDataGridViews.xml" ViewKey="REP_GROUPS" RowClick="returnGroup" />
</form>
</body>
</html>
