<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.Common.dialogs.SelectServiceContract" %>
<%@ Register Src="~/Common/userControls/ServiceContractSelect.ascx" TagPrefix="uc" TagName="ServiceContractSelect" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
<title>Select Service Contract</title>

</head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager" runat="server" EnablePartialRendering="true" />
<asp:Panel ID="uxPanel_ExistingServiceContract" runat="server">
<asp:UpdatePanel ID="UpdatePanel" runat="server"><ContentTemplate>
<uc:ServiceContractSelect ID="uxServiceContractSelect" runat="server" SearchSettingsCookieName="ServiceContractSearchSettings" />
</ContentTemplate></asp:UpdatePanel>
<asp:CheckBox ID="uxCheckBox_CourtesyTicket" runat="server" Text="Courtesy Ticket" /></asp:Panel>
<asp:Button ID="uxButton_Cancel" runat="server" Text="Cancel" />
<asp:Panel ID="uxPanel_NoServiceContracts" runat="server" Visible="false">
<asp:Button ID="uxButton_MakeCourtesy" runat="server" Text="Make Courtesy" />
<asp:Button ID="uxButton_None" runat="server" Text="None" /></asp:Panel>
</form>
</body>
</html>
