<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.Common.Dialogs.SelectCompany" %>
<%@ Register Src="~/Common/userControls/CompanySelect.ascx" TagPrefix="uc" TagName="CompanySelect" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>Select Company</title>

</head>
<body>
<form id="selectCompany" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" EnablePartialRendering="true"></asp:ScriptManager>
<table><tr id="uxtr_ViewSelection" runat="server"><td>
<asp:RadioButton ID="searchExistingCompanies" runat="server" GroupName="ViewSelection" AutoPostBack="true" OnCheckedChanged="ViewSelection_CheckedChanged" Text="Search Existing Companies" />
<asp:RadioButton ID="addNewCompany" runat="server" GroupName="ViewSelection" AutoPostBack="true" OnCheckedChanged="ViewSelection_CheckedChanged" Text="Add New Company" />
<asp:RadioButton ID="noCompany" runat="server" GroupName="ViewSelection" AutoPostBack="true" OnCheckedChanged="ViewSelection_CheckedChanged" Text="No Company" />
</td></tr></table>
<table><tr id="uxtr_SearchExistingCompanies1" runat="server"><td></td></tr></table>
<uc:CompanySelect ID="uxCompanySelect" runat="server" SearchSettingsCookieName="CompanySearchSettings" />
<table><tr id="uxtr_AddNewCompany" runat="server"><td></td></tr></table>
<asp:Label ID="lblCompany" runat="server" Text="Company:" />
<asp:TextBox ID="txtCompanyName" runat="server" />
<asp:Label ID="lblCompanyNumber" runat="server" Text="Company Number:" />
<asp:TextBox ID="txtCompanyNumber" runat="server" />
<asp:Label ID="lblCompanyPhone" runat="server" Text="Company Phone:" />
<asp:TextBox ID="txtCompanyPhone" runat="server" />
<asp:Label ID="lblCompanyLocation" runat="server" Text="Company Location:" />
<asp:TextBox ID="txtCompanyLocation" runat="server" />
<table><tr id="uxtr_NoCompany" runat="server"><td></td></tr></table>
<table><tr id="trOKCancelButtons" runat="server"><td></td></tr></table>
<input type="button" id="btnOK" runat="server" value="OK" OnServerClick="btnOK_Click" />
<input type="hidden" id="txtCompanyID" runat="server" />
</form>
</body>
</html>
