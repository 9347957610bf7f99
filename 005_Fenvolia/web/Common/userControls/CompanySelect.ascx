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
<fw:FenvoliaGridView ID="uxGridView_Companies" DataSourceID="uxObjectDataSource_Companies" runat="server" />
<asp:ObjectDataSource ID="uxObjectDataSource_Companies" TypeName="Fenvolia.cSupport.Web.UI.Common.UserControls.CompanySelect" SelectMethod="Select" EnablePaging="true" SelectCountMethod="SelectCount" SortParameterName="sortExpression" runat="server">
<SelectParameters>
<asp:ControlParameter Name="searchColumn" ControlID="uxDropDownList_CompanySearchColumn" PropertyName="SelectedValue" />
<asp:ControlParameter Name="searchType" ControlID="uxDropDownListCompanySearchType" PropertyName="SelectedValue" />
<asp:ControlParameter Name="searchText" ControlID="uxTextBox_CompanySearch" PropertyName="Text" />
<asp:ControlParameter Name="appendSearch" ControlID="uxCheckBox_SearchWithinResults" PropertyName="Checked" Type="Boolean" />
</SelectParameters>
</asp:ObjectDataSource>
<asp:HiddenField ID="uxHiddenField_IncludeCloseJavascript" runat="server" />
<asp:HiddenField ID="uxHiddenField_PrimaryCompany" runat="server" />
<asp:HiddenField ID="uxHiddenField_IsAddCompanyDialog" runat="server" />
