<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.Common.Dialogs.MultipleServiceContractSelect" %>
<%@ Register Src="~/Common/userControls/ServiceContractSelect.ascx" TagPrefix="uc" TagName="ServiceContractSelect" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
<title>Multiple Service Contract Select</title>

</head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager" runat="server" EnablePartialRendering="true" />
<asp:Panel ID="uxPanel_ExistingServiceContract" runat="server">
<asp:UpdatePanel ID="UpdatePanel" runat="server"><ContentTemplate>
<uc:ServiceContractSelect ID="uxServiceContractSelect" runat="server" MultipleSelect="true" SearchSettingsCookieName="ServiceContractSearchSettings" />
</ContentTemplate></asp:UpdatePanel></asp:Panel>
<asp:Button ID="uxButton_OK" runat="server" OnClick="uxButton_OK_Click" Text="OK" />
<asp:Button ID="uxButton_Cancel" runat="server" Text="Cancel" />
</form>
</body>
</html>
