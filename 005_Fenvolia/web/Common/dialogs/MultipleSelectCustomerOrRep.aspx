<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.Common.dialogs.MultipleSelectCustomerOrRep" %>
<%@ Register Src="~/Common/userControls/CustomerAndRepSelect.ascx" TagPrefix="uc" TagName="CustomerAndRepSelect" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title id="uxTitle" runat="server">Multiple Select Customer Or Rep</title>

</head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager" runat="server" EnablePartialRendering="true" />
<uc:CustomerAndRepSelect ID="uxAddresseeSelect" runat="server" MultipleSelect="true" SearchSettingsCookieName="AddresseeSearchSettings" />
<asp:Button ID="uxButton_OK" runat="server" OnClick="uxButton_OK_Click" Text="OK" />
<asp:Button ID="uxButton_Cancel" runat="server" Text="Cancel" />
<asp:Label ID="uxLabel_Header" runat="server" />
<asp:HiddenField ID="uxHiddenField_ServiceContractContactType" runat="server" />
</form>
</body>
</html>
