<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.ChangePages.Dialogs.ViewHierarchy" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>View Hierarchy</title>

</head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="uxScriptManager" runat="server" EnablePartialRendering="true" />
<telerik:RadTreeView ID="uxTreeView_Hierarchy" runat="server" />
</form>
</body>
</html>
