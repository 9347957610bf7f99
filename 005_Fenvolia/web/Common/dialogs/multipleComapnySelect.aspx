<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.Common.Dialogs.MultipleCompanySelect" %>
<%@ Register Src="~/Common/userControls/CompanySelect.ascx" TagPrefix="uc" TagName="CompanySelect" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
<title>Multiple Company Select</title>

</head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager" runat="server" EnablePartialRendering="true" />
<uc:CompanySelect ID="uxCompanySelect" runat="server" MultipleSelect="true" SearchSettingsCookieName="CompanySearchSettings" />
<asp:UpdatePanel ID="UpdatePanel" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:Panel ID="uxPanel_ExistingCompany" runat="server" />
<asp:Button ID="uxButton_OK" runat="server" OnClick="uxButton_OK_Click" Text="OK" />
<asp:Button ID="uxButton_Cancel" runat="server" Text="Cancel" />
<asp:HiddenField ID="uxHiddenField_ServiceContractContactType" runat="server" />
</form>
</body>
</html>
