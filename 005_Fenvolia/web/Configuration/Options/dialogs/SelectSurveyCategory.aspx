<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.Configuration.Options.dialogs.SelectSurveyCategory" AutoEventWireup="false" %>
<%@ Register Src="~/Common/userControls/CategorySelect.ascx" TagPrefix="uc" TagName="CategorySelect" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>Select Survey Category</title>

</head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" EnablePartialRendering="true"></asp:ScriptManager>
<uc:CategorySelect ID="uxcs_Categories" runat="server" />
</form>
</body>
</html>
