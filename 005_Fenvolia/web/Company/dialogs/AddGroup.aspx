<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.CompanyPages.Dialogs.AddGroup" AutoEventWireup="false" %>
<%@ Register Assembly="Fenvolia" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fw" %>
<%@ Register Assembly="Fenvolia.cSupport.Web" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fwc" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>Add Group</title>

</head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" EnablePartialRendering="true"></asp:ScriptManager>
<fw:FenvoliaDataGrid ID="viwCompanyGroups" runat="server" SourceXML="~/Common/data/FenvoliaDataGridViews.xml" ViewKey="CUSTOMER_GROUPS" DataKeyField="Identifier">
<Columns>
<fwc:RowSelectorColumn IdentifierField="Identifier" HeaderText="Add" AllowSelectAll="true" />
<fwc:RowSelectorColumn HeaderText="Primary" />
</Columns>
</fw:FenvoliaDataGrid>
<asp:Button ID="btnConfirmAdd" runat="server" Text="Confirm Add" />
<input type="hidden" id="txtUnprocessedIdentifiers" runat="server" />
<asp:CheckBox ID="cboAddCustomers" runat="server" Text="o Add Customers" />
</form>
</body>
</html>
