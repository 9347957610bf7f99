<%@ Control Language="C#" Inherits="Fenvolia.cSupport.Web.UI.Common.UserControls.CustomerSelect" %>
<%@ Register Assembly="Fenvolia" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fw" %>
<asp:Panel ID="uxPanel_CustomerSearch" runat="server" />
<asp:DropDownList ID="uxDropDownList_CustomerSearchColumn" runat="server" />
<asp:DropDownList ID="uxDropDownListCustomerSearchType" runat="server" />
<asp:TextBox ID="uxTextBox_CustomerSearch" runat="server" />
<asp:Button ID="uxButton_CustomerSearch" runat="server" OnClick="uxButton_CustomerSearch_Click" Text="Customer Search" />
<asp:Button ID="uxButton_CustomerShowAll" runat="server" OnClick="uxButton_CustomerShowAll_Click" Text="Customer Show All" />
<asp:CheckBox ID="uxCheckBox_SearchWithinResults" runat="server" Text="Search Within Results" />
<div id="uxDiv_GridViewWrapper" runat="server"></div>
<fw:FenvoliaGridView ID="uxGridView_Customers" runat="server" OnDataBound="uxGridView_Customers_DataBound" OnRowDataBound="uxGridView_Customers_RowDataBound" />
<asp:ObjectDataSource ID="uxObjectDataSource_Customers" runat="server" OnSelecting="uxObjectDataSource_Customers_Selecting" />
