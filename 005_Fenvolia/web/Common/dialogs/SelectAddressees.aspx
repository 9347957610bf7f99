<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.Common.dialogs.SelectAddressees" %>
<%@ Register Src="~/Common/userControls/CustomerAndRepSelect.ascx" TagPrefix="uc" TagName="CustomerAndRepSelect" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>Select Addressees</title>

</head>
<body>
<form id="frmSelectAddressees" runat="server">
<asp:ScriptManager ID="ScriptManager" runat="server" EnablePartialRendering="true" />
<asp:TextBox ID="txtAddFromField" runat="server" />
<asp:Button ID="btnAddFromField" runat="server" OnClick="btnAddFromField_Click" Text="Add From Field" />
<table><tr id="trFrom" runat="server"><td></td></tr></table>
<asp:UpdatePanel ID="updatePanel_Addresses" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<uc:CustomerAndRepSelect ID="uxAddresseeSelect" runat="server" SearchSettingsCookieName="AddresseeSearchSettings" />
<asp:Button ID="btnAddToField" runat="server" OnClick="btnAddToField_Click" Text="Add To Field" />
<asp:TextBox ID="txtAddToField" runat="server" />
<asp:Button ID="btnAddCcField" runat="server" OnClick="btnAddCcField_Click" Text="Add Cc Field" />
<asp:TextBox ID="txtAddCcField" runat="server" />
<asp:Button ID="btnAddBccField" runat="server" OnClick="btnAddBccField_Click" Text="Add Bcc Field" />
<asp:TextBox ID="txtAddBccField" runat="server" />
<table><tr id="trOKCancelButtons" runat="server"><td></td></tr></table>
<input type="button" id="btnOK" runat="server" value="OK" />
</form>
</body>
</html>
