<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.DesktopPages.Dialogs.ExportView" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>Export View</title>

</head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="uxScriptManager" runat="server" EnablePartialRendering="true" />
<telerik:RadGrid ID="uxRadGrid_Results" runat="server" AllowPaging="true" AllowCustomPaging="true" OnNeedDataSource="radGrid_NeedDataSource" OnItemDataBound="radGrid_ItemDataBound" />
</form>
</body>
</html>
