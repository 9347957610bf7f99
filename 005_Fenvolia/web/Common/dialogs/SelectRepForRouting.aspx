<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.Common.Dialogs.SelectRepForRouting" %>
<%@ Register Assembly="Fenvolia" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fw" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>Select Rep For Routing</title>

</head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" EnablePartialRendering="true"></asp:ScriptManager>
<fw:FenvoliaDataGrid ID="viewSelectRep" SourceXML="~/Common/data/FenvoliaDataGridViews.xml" runat="server" RowClick="parent.setNewAssignee" RowClickParamsEnabled="true" />
</form>
</body>
</html>
