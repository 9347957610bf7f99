<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.Desktop.TabbedPages.Configuration.CustomerManagement.CustomerGroup" MasterPageFile="~/Desktop/MasterPages/Configuration.Master" Title="Customer Group" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<%@ Register Assembly="Fenvolia" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fw" %>
<%@ Register Assembly="Fenvolia.cSupport.Web" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fwc" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolderPageBody" runat="server">
<telerik:RadTabStrip ID="uxRadTabStrip" runat="server" MultiPageID="uxRadMultiPage" SelectedIndex="0"><Tabs><telerik:RadTab Text="Details" PageViewID="uxPageViewDetails" /><telerik:RadTab Text="Membership" PageViewID="uxPageViewMembership" /></Tabs></telerik:RadTabStrip>
<telerik:RadMultiPage ID="uxRadMultiPage" runat="server"><telerik:RadPageView ID="uxPageViewDetails" runat="server">
<asp:TextBox ID="tbGroup" runat="server" />
<asp:DropDownList ID="ddlLocation" runat="server" />
<asp:ImageButton ID="uxImageButton_DescriptionSpellCheck" runat="server" ImageUrl="~/Common/image/spellcheck.png" AlternateText="Spell Check" ToolTip="Spell Check" OnClientClick="return cSupport.spellCheck('uxRadSpell_Description');" />
<telerik:RadSpell ID="uxRadSpell_Description" runat="server" ControlToCheck="tbDesc" ButtonType="None" />
<asp:TextBox ID="tbDesc" runat="server" />
</telerik:RadPageView><telerik:RadPageView ID="uxPageViewMembership" runat="server">
<a id="lblCreateCustomerGroup" runat="server" href="javascript:addGroupMembers();">Add</a>
<a id="lblDeleteCustomerGroup" runat="server" href="javascript:document.querySelector('[id$=&quot;btnDelete&quot;]').click();">Remove</a>
<asp:RadioButton ID="chgToCustomer" runat="server" Text="Customers" GroupName="MemberType" Checked="true" AutoPostBack="true" />
<asp:RadioButton ID="chgToCompany" runat="server" Text="Companies" GroupName="MemberType" AutoPostBack="true" />
<fw:FenvoliaDataGrid ID="viwCustomerGroups" SourceXML="~/Common/data/FenvoliaDataGridViews.xml" runat="server"><Columns><fwc:RowSelectorColumn IdentifierField="Identifier" AllowSelectAll="true" /></Columns></fw:FenvoliaDataGrid>
</telerik:RadPageView></telerik:RadMultiPage>
<input type="submit" id="btnSubmit" runat="server" OnServerClick="btnSubmit_ServerClick" value="Submit" />
<div id="idDeleteButton" runat="server">
<input type="button" id="btnDeleteEntry" runat="server" OnServerClick="btnDeleteEntry_ServerClick" value="Delete Entry" />
</div>
<input type="hidden" id="txtID" runat="server" />
<input type="hidden" id="txtCustomers" runat="server" />
<input type="hidden" id="txtCompanies" runat="server" />
<input type="hidden" id="txtRelatedCompCust" runat="server" value="false" />
<input type="hidden" id="txtAddComp" runat="server" />
<input type="button" id="btnAdd" runat="server" OnServerClick="btnAdd_ServerClick" value="Add" />
<input type="button" id="btnDelete" runat="server" OnServerClick="btnDelete_ServerClick" value="Delete" />
<script type="text/javascript">
// Add: the customers (or, with Companies chosen, the companies) picked in the selection dialog join the members
// the page keeps in txtCustomers / txtCompanies, and the page posts back to show them; Submit saves them.
function addGroupMembers() {
	var companies = document.querySelector('[id$="chgToCompany"]').checked;
	window.cSupportReturn = function (ids) {
		if (!ids) { return; }
		var field = document.querySelector('[id$="' + (companies ? 'txtCompanies' : 'txtCustomers') + '"]');
		field.value = field.value ? field.value + ',' + ids : ids;
		__doPostBack(field.name, '');
	};
	cSupport.openWindow(cSupportRoot + 'Common/dialogs/' + (companies ? 'multipleComapnySelect.aspx' : 'MultipleCustomerSelect.aspx'), 800, 550, null);
}
// A member's row (the grid's RowClick, set by the page for the members shown) opens the customer or the company.
function openGroupCustomers(id) { openCustomerEntry(id); }
function openGroupCompanies(id) { cSupport.openWindow(cSupportRoot + 'Company/Default.aspx?ID=' + encodeURIComponent(id), 795, 558, null); }
</script>
</asp:Content>
