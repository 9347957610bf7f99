<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.Configuration.Options.Dialogs.SelectSupportRep" AutoEventWireup="false" %>
<%@ Register Assembly="Fenvolia" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fw" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>Select Support Rep</title>

</head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" EnablePartialRendering="true"></asp:ScriptManager>
<fw:FenvoliaDataGrid ID="viwSupportReps" SourceXML="~/Common/data/FenvoliaDataGridViews.xml" ViewKey="REPS_WITH_GROUPS" RowClick="selectSupportRep" RowClickParamsEnabled="true" runat="server" />
</form>
</body>
</html>
