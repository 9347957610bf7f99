<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.Common.dialogs.SelectCustomerOrRep" %>
<%@ Register Src="~/Common/userControls/CustomerAndRepSelect.ascx" TagPrefix="uc" TagName="CustomerAndRepSelect" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>Select Customer Or Rep</title>

</head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager" runat="server" EnablePartialRendering="true" />
<asp:Label ID="uxLabel_Header" runat="server" />
<uc:CustomerAndRepSelect ID="uxAddresseeSelect" runat="server" MultipleSelect="false" SearchSettingsCookieName="AddresseeSearchSettings" />
</form>
</body>
</html>
