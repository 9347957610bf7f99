<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.CustomerPages.Dialogs.RemoveCompany" %>
<%@ Register Src="~/Common/userControls/CompanySelect.ascx" TagPrefix="uc" TagName="CompanySelect" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
<title>Remove Company</title>

</head>
<body>
<form id="frmRemove" runat="server">
<asp:ScriptManager ID="ScriptManager" runat="server" EnablePartialRendering="true" />
<uc:CompanySelect ID="uxCompanySelect" runat="server" MultipleSelect="true" SearchSettingsCookieName="CompanySearchSettings" />
<asp:UpdatePanel ID="UpdatePanel" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:Label ID="lblSelectCompany" runat="server" Text="Select Company" />
<asp:Label ID="lblConfirmRemove" runat="server" Text="OK to remove the selected companies from the selected customers?" />
<asp:Button ID="btnConfirmRemove" runat="server" OnClick="btnConfirmRemove_Click" Text="Confirm Remove" />
<input type="hidden" id="txtUnprocessedIdentifiers" runat="server" />
</form>
</body>
</html>
