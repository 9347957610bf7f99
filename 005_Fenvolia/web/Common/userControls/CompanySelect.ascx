<%@ Control Language="C#" Inherits="Fenvolia.cSupport.Web.UI.Common.UserControls.CompanySelect" %>
<%@ Register Assembly="Fenvolia" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fw" %>
<asp:Panel ID="uxPanel_CompanySearch" runat="server" />
<asp:DropDownList ID="uxDropDownList_CompanySearchColumn" runat="server" />
<asp:DropDownList ID="uxDropDownListCompanySearchType" runat="server" />
<asp:TextBox ID="uxTextBox_CompanySearch" runat="server" />
<asp:Button ID="uxButton_CompanySearch" runat="server" Text="Company Search" />
<asp:Button ID="uxButton_CompanyShowAll" runat="server" Text="Company Show All" />
<asp:CheckBox ID="uxCheckBox_SearchWithinResults" runat="server" Text="Search Within Results" />
<div id="uxDiv_GridViewWrapper" runat="server"></div>
<fw:FenvoliaGridView ID="uxGridView_Companies" runat="server" />
<asp:ObjectDataSource ID="uxObjectDataSource_Companies" runat="server" />
<asp:HiddenField ID="uxHiddenField_IncludeCloseJavascript" runat="server" />
<asp:HiddenField ID="uxHiddenField_PrimaryCompany" runat="server" />
<asp:HiddenField ID="uxHiddenField_IsAddCompanyDialog" runat="server" />
