<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.Common.Dialogs.MultipleCustomerSelect" %>
<%@ Register Src="~/Common/userControls/CustomerSelect.ascx" TagPrefix="uc" TagName="CustomerSelect" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>Multiple Customer Select</title>

</head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager" runat="server" EnablePartialRendering="true" />
<asp:UpdatePanel ID="UpdatePanel" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:RadioButtonList ID="uxRadioButtonList_Customer" runat="server" AutoPostBack="true"><asp:ListItem Value="0" Selected="True">Existing Customers</asp:ListItem><asp:ListItem Value="1">New Customer</asp:ListItem></asp:RadioButtonList>
<asp:Panel ID="uxPanel_ExistingCustomer" runat="server">
<uc:CustomerSelect ID="uxCustomerSelect_AddOTN" runat="server" MultipleSelect="true" SearchSettingsCookieName="CustomerSearchSettings" /></asp:Panel>
<asp:Panel ID="uxPanel_NewCustomer" runat="server">
<asp:Label ID="uxLabel_CustomerFirstName" runat="server" Text="Customer First Name:" />
<asp:TextBox ID="uxTextBox_CustomerFirstName" runat="server" />
<asp:Label ID="uxLabel_CustomerLastName" runat="server" Text="Customer Last Name:" />
<asp:TextBox ID="uxTextBox_CustomerLastName" runat="server" />
<asp:Label ID="uxLabel_CustomerNumber" runat="server" Text="Customer Number:" />
<asp:TextBox ID="uxTextBox_CustomerNumber" runat="server" />
<asp:Label ID="uxLabel_CustomerLocation" runat="server" Text="Customer Location:" />
<asp:TextBox ID="uxTextBox_CustomerLocation" runat="server" />
<asp:Label ID="uxLabel_CustomerDepartment" runat="server" Text="Customer Department:" />
<asp:TextBox ID="uxTextBox_CustomerDepartment" runat="server" />
<asp:HyperLink ID="uxHyperLink_SelectCompany" runat="server" Text="Select Company" NavigateUrl="javascript:pickCompany('uxHiddenField_CompanyId')" />
<asp:Label ID="uxLabel_CustomerCompany" runat="server" Text="Customer Company:" />
<asp:TextBox ID="uxTextBox_CustomerCompany" runat="server" />
<asp:Label ID="uxLabel_CustomerPhone" runat="server" Text="Customer Phone:" />
<asp:TextBox ID="uxTextBox_CustomerPhone" runat="server" />
<asp:Label ID="uxLabel_CustomerEmail" runat="server" Text="Customer Email:" />
<asp:TextBox ID="uxTextBox_CustomerEmail" runat="server" /></asp:Panel>
<asp:Button ID="uxButton_OK" runat="server" OnClick="uxButton_OK_Click" Text="OK" />
<asp:Button ID="uxButton_Cancel" runat="server" Text="Cancel" />
<input type="hidden" id="uxHiddenField_Source" runat="server" />
<asp:HiddenField ID="uxHiddenField_CompanyId" runat="server" OnValueChanged="uxHiddenField_CompanyId_ValueChanged" />
<asp:HiddenField ID="uxHiddenField_ServiceContractContactType" runat="server" />
</form>
</body>
</html>
