<%@ Control Language="C#" Inherits="Fenvolia.cSupport.Web.UI.Common.userControls.SelectCustomerDialog" %>
<%@ Register Assembly="Fenvolia" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fw" %>
<%@ Register Src="~/Common/userControls/CustomerSelect.ascx" TagPrefix="uc" TagName="CustomerSelect" %>
<%@ Register Src="~/Common/userControls/ServiceCatalogSelect.ascx" TagPrefix="uc" TagName="ServiceCatalogSelect" %>
<fw:FenvoliaDialog ID="uxFenvoliaDialog_SelectCustomer" runat="server" OnDialogOpen="function () { $(this).parent().appendTo($('form:first')); }">
<asp:UpdatePanel ID="uxUpdatePanel_Details" runat="server" UpdateMode="Conditional"><ContentTemplate>
<asp:PlaceHolder ID="uxPlaceHolder_SelectCustomer" runat="server">
<table><tr id="uxtr_ViewSelection" runat="server"><td>
<asp:RadioButton ID="rdoSearchExistingCustomers" runat="server" GroupName="CustomerSource" AutoPostBack="true" OnCheckedChanged="ViewSelection_CheckedChanged" Text="Search Existing Customers" />
<asp:RadioButton ID="rdoAddNewCustomer" runat="server" GroupName="CustomerSource" AutoPostBack="true" OnCheckedChanged="ViewSelection_CheckedChanged" Text="Add New Customer" />
</td></tr></table>
<table><tr id="uxtr_CustomerList" runat="server"><td>
<uc:CustomerSelect ID="uxCustomerSelect" runat="server" SearchSettingsCookieName="CustomerSearchSettings" />
</td></tr></table>
<table><tr id="uxtr_AddNewCustomer" runat="server"><td>
<asp:Label ID="lblCustomerFirstName" runat="server" Text="Customer First Name:" />
<asp:TextBox ID="txtCustomerFirstName" runat="server" />
<asp:Label ID="lblCustomerLastName" runat="server" Text="Customer Last Name:" />
<asp:TextBox ID="txtCustomerLastName" runat="server" />
<asp:Label ID="lblCustomerNumber" runat="server" Text="Customer Number:" />
<asp:TextBox ID="txtCustomerNumber" runat="server" />
<asp:Label ID="lblCustomerLocation" runat="server" Text="Customer Location:" />
<asp:TextBox ID="txtCustomerLocation" runat="server" />
<asp:Label ID="lblCustomerDepartment" runat="server" Text="Customer Department:" />
<asp:TextBox ID="txtCustomerDepartment" runat="server" />
<asp:HyperLink ID="selectCompany" runat="server" Text="Select Company" NavigateUrl="javascript:pickCompany('txtCompanyID')" />
<asp:Label ID="lblCustomerCompany" runat="server" Text="Customer Company:" />
<asp:TextBox ID="txtCustomerCompany" runat="server" />
<asp:Label ID="lblCustomerPhone" runat="server" Text="Customer Phone:" />
<asp:TextBox ID="txtCustomerPhone" runat="server" />
<asp:Label ID="lblCustomerEmail" runat="server" Text="Customer Email:" />
<asp:TextBox ID="txtCustomerEmail" runat="server" />
</td></tr></table>
<table><tr id="trOKCancelButtons" runat="server"><td>
<input type="button" id="btnOK" runat="server" value="OK" CausesValidation="false" OnServerClick="btnOK_Click" />
</td></tr></table></asp:PlaceHolder>
<asp:PlaceHolder ID="uxPlaceHolder_SelectServiceCatalog" runat="server">
<uc:ServiceCatalogSelect ID="uxServiceCatalogSelect" runat="server" /></asp:PlaceHolder>
<asp:Button ID="uxButton_Cancel" runat="server" Text="Cancel" />
<asp:HiddenField ID="txtCustomerID" runat="server" />
<asp:HiddenField ID="txtCompanyID" runat="server" OnValueChanged="txtCompanyID_ValueChanged" />
<input type="hidden" id="txtSource" runat="server" />
<input type="hidden" id="boolPromptedScreen" runat="server" />
<asp:HiddenField ID="uxHiddenField_Finish" runat="server" />
<asp:HiddenField ID="uxHiddenField_InitiatedFrom" runat="server" />
<asp:HiddenField ID="uxHiddenField_NoNewCustomer" runat="server" />
<asp:HiddenField ID="uxHiddenField_ServiceCatalogID" runat="server" />
<asp:Button ID="uxButton_ShowDialog" runat="server" OnClick="uxButton_ShowDialog_Click" Text="Show Dialog" style="display:none" />
<asp:Button ID="uxButton_AdvanceToServiceCatalogSelection" runat="server" OnClick="uxButton_AdvanceToServiceCatalogSelection_Click" Text="Advance To Service Catalog Selection" style="display:none" />
<asp:Button ID="uxButton_Ok" runat="server" OnClick="uxButton_Ok_Click" Text="Ok" style="display:none" />
</ContentTemplate><Triggers><asp:PostBackTrigger ControlID="uxButton_Cancel" /></Triggers></asp:UpdatePanel>
</fw:FenvoliaDialog>
