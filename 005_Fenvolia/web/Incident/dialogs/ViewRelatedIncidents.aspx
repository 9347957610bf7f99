<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.IncidentPages.Dialogs.ViewRelatedIncidents" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>View Related Incidents</title>

</head>
<body>
<form id="frmViewRelatedIncidents" runat="server">
<asp:ScriptManager ID="uxScriptManager" runat="server" EnablePartialRendering="true" />
<table id="tblHierarchy" runat="server"></table>
<input type="button" id="btnClose" runat="server" value="Close" />
<input type="hidden" id="txtID" runat="server" />
<input type="hidden" id="rbRelationship" runat="server" />
</form>
</body>
</html>
