<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.Desktop.TabbedPages.Configuration.CustomerManagement.CustomerGroup" MasterPageFile="~/Desktop/MasterPages/Configuration.Master" Title="Customer Group" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<%@ Register Assembly="Fenvolia" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fw" %>
<%@ Register Assembly="Fenvolia.cSupport.Web" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fwc" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolderPageBody" runat="server">
<telerik:RadTabStrip ID="uxRadTabStrip" runat="server" />
<telerik:RadMultiPage ID="uxRadMultiPage" runat="server"><telerik:RadPageView ID="uxPageViewDetails" runat="server"></telerik:RadPageView><telerik:RadPageView ID="uxPageViewMembership" runat="server"></telerik:RadPageView></telerik:RadMultiPage>
<asp:TextBox ID="tbGroup" runat="server" />
<asp:DropDownList ID="ddlLocation" runat="server" />
<asp:ImageButton ID="uxImageButton_DescriptionSpellCheck" runat="server" />
<telerik:RadSpell ID="uxRadSpell_Description" runat="server" />
<asp:TextBox ID="tbDesc" runat="server" />
<a id="lblCreateCustomerGroup" runat="server"></a>
<a id="lblDeleteCustomerGroup" runat="server"></a>
<asp:RadioButton ID="chgToCustomer" runat="server" Text="Customers" GroupName="MemberType" Checked="true" AutoPostBack="true" />
<asp:RadioButton ID="chgToCompany" runat="server" Text="Companies" GroupName="MemberType" AutoPostBack="true" />
<fw:FenvoliaDataGrid ID="viwCustomerGroups" SourceXML="~/Common/data/FenvoliaDataGridViews.xml" runat="server"><Columns><fwc:RowSelectorColumn IdentifierField="Identifier" AllowSelectAll="true" /></Columns></fw:FenvoliaDataGrid>
<input type="submit" id="btnSubmit" runat="server" OnServerClick="btnSubmit_ServerClick" value="Submit" />
<div id="idDeleteButton" runat="server"></div>
<input type="hidden" id="txtID" runat="server" />
<input type="hidden" id="txtCustomers" runat="server" />
<input type="hidden" id="txtCompanies" runat="server" />
<input type="hidden" id="txtRelatedCompCust" runat="server" value="false" />
<input type="hidden" id="txtAddComp" runat="server" />
<input type="button" id="btnAdd" runat="server" OnServerClick="btnAdd_ServerClick" value="Add" />
<input type="button" id="btnDelete" runat="server" OnServerClick="btnDelete_ServerClick" value="Delete" />
<input type="button" id="btnDeleteEntry" runat="server" OnServerClick="btnDeleteEntry_ServerClick" value="Delete Entry" />
</asp:Content>
