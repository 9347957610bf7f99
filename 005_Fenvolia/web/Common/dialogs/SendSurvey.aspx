<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.Common.dialogs.SendSurvey" AutoEventWireup="false" %>
<%@ Register Assembly="Fenvolia" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fw" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>Send Survey</title>
<script type="text/javascript">
// A row click picks the survey and, once confirmed, sends it (btnSurveySelected posts back).
function selectSurvey(id) {
	document.getElementById("txtSurveyId").value = id;
	if (confirm(document.getElementById("txtConfirmMessage").value || "Send this survey?")) document.getElementById("btnSurveySelected").click();
}
</script>

</head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" EnablePartialRendering="true"></asp:ScriptManager>
<fw:FenvoliaDataGrid ID="dgSurveys" runat="server" SourceXML="~/Common/data/FenvoliaDataGridViews.xml" ViewKey="SURVEYS" RowClick="selectSurvey" />
<input type="hidden" id="txtSurveyId" runat="server" />
<input type="hidden" id="txtIsInitialLoad" runat="server" value="True" />
<input type="hidden" id="txtConfirmMessage" runat="server" />
<input type="hidden" id="txtSelectedIdentifiers" runat="server" />
<input type="hidden" id="txtModule" runat="server" />
<input type="button" id="btnSurveySelected" runat="server" value="Survey Selected" />
</form>
</body>
</html>
