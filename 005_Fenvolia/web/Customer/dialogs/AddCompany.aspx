<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.CustomerPages.Dialogs.AddCompany" %>
<%@ Register Src="~/Common/userControls/CompanySelect.ascx" TagPrefix="uc" TagName="CompanySelect" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>Add Company</title>

</head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager" runat="server" EnablePartialRendering="true" />
<input type="hidden" id="txtUnprocessedIdentifiers" runat="server" />
<uc:CompanySelect ID="uxCompanySelect" runat="server" MultipleSelect="true" SearchSettingsCookieName="CompanySearchSettings" IsAddCompanyDialog="true" />
<asp:UpdatePanel ID="UpdatePanel" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:Label ID="lblSelectCompany" runat="server" Text="Select Company" />
<asp:Label ID="lblConfirmAdd" runat="server" Text="OK to add the selected companies to the selected customers?" />
<asp:Button ID="btnConfirmAdd" runat="server" OnClick="btnConfirmAdd_Click" Text="Confirm Add" />
</form>
</body>
</html>
