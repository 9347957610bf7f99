<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.IncidentPages.Dialogs.AddCustomer" %>
<%@ Register Assembly="Fenvolia" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fw" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>Add Customer</title>

</head>
<body>
<form id="frmAddCustomer" runat="server">
<asp:ScriptManager ID="uxScriptManager" runat="server" EnablePartialRendering="true" />
<table><tr id="uxtr_ViewSelection" runat="server"><td>
<asp:RadioButton ID="rdoSearchExistingCustomers" runat="server" GroupName="CustomerSource" AutoPostBack="true" OnCheckedChanged="ViewSelection_CheckedChanged" Text="Search Existing Customers" />
<asp:RadioButton ID="rdoAddNewCustomer" runat="server" GroupName="CustomerSource" AutoPostBack="true" OnCheckedChanged="ViewSelection_CheckedChanged" Text="Add New Customer" />
</td></tr></table>
<table><tr id="uxtr_SearchExistingCustomer" runat="server"><td>
<asp:Label ID="lblSearchFor" runat="server" Text="Search For:" />
<asp:DropDownList ID="ddlSearchFields" runat="server"><asp:ListItem Value="LNAME">Last Name</asp:ListItem><asp:ListItem Value="FNAME">First Name</asp:ListItem><asp:ListItem Value="EMAIL">E-mail</asp:ListItem><asp:ListItem Value="CUSTOMER_NUMBER">Customer ID</asp:ListItem><asp:ListItem Value="PHONE">Phone</asp:ListItem><asp:ListItem Value="LOCATION">Location</asp:ListItem><asp:ListItem Value="DEPT">Department</asp:ListItem></asp:DropDownList>
<asp:DropDownList ID="ddlSearchParams" runat="server"><asp:ListItem Value="0">Contains</asp:ListItem><asp:ListItem Value="1">Starts With</asp:ListItem><asp:ListItem Value="2">Ends With</asp:ListItem><asp:ListItem Value="3">Is</asp:ListItem></asp:DropDownList>
<asp:TextBox ID="txtSearchText" runat="server" />
<asp:Button ID="btnSearch" runat="server" Text="Search" OnClick="btnSearch_Click" />
<asp:Button ID="btnShowAll" runat="server" Text="Show All" OnClick="btnShowAll_Click" />
</td></tr></table>
<table><tr id="uxtr_CustomerList" runat="server"><td>
<fw:FenvoliaDataGrid ID="viwAddExistingCustomer" SourceXML="~/Common/data/FenvoliaDataGridViews.xml" ViewKey="INCIDENT_ELIGIBLE_CUSTOMERS" RowClick="selectIncidentCustomer" runat="server" />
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
<table><tr id="uxtr_OpenCustomerIncidentsFound" runat="server" Visible="false"><td></td></tr></table>
<table><tr id="trOKCancelButtons" runat="server"><td>
<input type="button" id="btnOK" runat="server" value="OK" />
<input type="button" id="btnAddAdditionalCustomer" runat="server" value="Add Additional Customer" OnServerClick="btnAddAdditionalCustomer_OnClick" />
<input type="button" id="btnSubmit" runat="server" value="Submit" OnServerClick="btnSubmit_ServerClick" />
</td></tr></table>
<input type="hidden" id="txtCustomerID" runat="server" />
<asp:HiddenField ID="txtCompanyID" runat="server" OnValueChanged="txtCompanyID_ValueChanged" />
</form>
</body>
</html>
