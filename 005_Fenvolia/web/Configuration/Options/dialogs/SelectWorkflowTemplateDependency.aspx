<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.Configuration.Options.Dialogs.SelectWorkflowTemplateDependency" AutoEventWireup="false" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>Select Workflow Template Dependency</title>

</head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" EnablePartialRendering="true"></asp:ScriptManager>
<input type="hidden" id="txtSelectedTemplateID" runat="server" />
<input type="button" id="btnCopyTemplate" runat="server" value="Copy Template" />
<table id="tblHierarchy" runat="server"></table>
</form>
</body>
</html>
