<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.CompanyPages.Dialogs.RemoveGroup" AutoEventWireup="false" %>
<%@ Register Assembly="Fenvolia" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fw" %>
<%@ Register Assembly="Fenvolia.cSupport.Web" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fwc" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>Remove Group</title>

</head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" EnablePartialRendering="true"></asp:ScriptManager>
<fw:FenvoliaDataGrid ID="viwCompanyGroups" runat="server" SourceXML="~/Common/data/FenvoliaDataGridViews.xml" ViewKey="CUSTOMER_GROUPS">
<Columns><fwc:RowSelectorColumn IdentifierField="Identifier" HeaderText="Remove" AllowSelectAll="true" /></Columns>
</fw:FenvoliaDataGrid>
<asp:Button ID="btnConfirmRemove" runat="server" Text="Confirm Remove" />
<input type="hidden" id="txtUnprocessedIdentifiers" runat="server" />
<asp:CheckBox ID="cboRemoveCustomers" runat="server" Text="o Remove Customers" />
</form>
</body>
</html>
