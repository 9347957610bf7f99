<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.CompanyPages.Dialogs.AddParentCompany" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>Add Parent Company</title>

</head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" EnablePartialRendering="true" />
<asp:UpdatePanel ID="uxUpdatePanel_Main" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:HiddenField ID="uxHiddenField_SelectedIdentifiers" runat="server" />
<a href="javascript:pickCompany('uxHiddenField_ParentCompanyIdentifier')">Select the parent company</a>
<asp:HiddenField ID="uxHiddenField_ParentCompanyIdentifier" runat="server" OnValueChanged="uxHiddenField_ParentCompanyIdentifier_OnValueChanged" />
<input type="hidden" id="txtUnprocessedIdentifiers" runat="server" />
</form>
</body>
</html>
