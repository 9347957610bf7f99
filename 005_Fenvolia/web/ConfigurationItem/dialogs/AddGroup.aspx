<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.ConfigurationItemPages.dialogs.AddGroup" AutoEventWireup="false" %>
<%@ Register Assembly="Fenvolia" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fw" %>
<%@ Register Assembly="Fenvolia.cSupport.Web" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fwc" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
<title>Add Group</title>

</head>
<body>
<form id="frmRemove" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" EnablePartialRendering="true"></asp:ScriptManager>
<asp:Label ID="lblSelectGroup" runat="server" Text="Select Group:" />
<fw:FenvoliaDataGrid ID="viwConfigurationItemGroups" runat="server" SourceXML="~/Common/data/FenvoliaDataGridViews.xml" ViewKey="CI_GROUPS">
<Columns><fwc:RowSelectorColumn IdentifierField="Identifier" AllowSelectAll="true" /></Columns>
</fw:FenvoliaDataGrid>
<asp:Label ID="lblConfirmAdd" runat="server" Text="Confirm Add" />
<asp:Button ID="btnConfirmAdd" runat="server" Text="Confirm Add" />
<input type="hidden" id="txtUnprocessedIdentifiers" runat="server" />
</form>
</body>
</html>
