<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.Common.pages.ApprovalsGraph" %>
<%@ Register Assembly="System.Web.Silverlight" Namespace="System.Web.UI.SilverlightControls" TagPrefix="sl" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>Approvals Graph</title>

</head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="uxScriptManager" runat="server" EnablePartialRendering="true" />
<div id="uxDiv_Wrapper" runat="server">
<sl:Silverlight ID="uxSilverlight_ApprovalGraph" runat="server" />
</div>
</form>
</body>
</html>
