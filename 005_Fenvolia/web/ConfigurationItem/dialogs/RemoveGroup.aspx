<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.ConfigurationItemPages.dialogs.RemoveGroup" AutoEventWireup="false" %>
<%@ Register Assembly="Fenvolia" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fw" %>
<%@ Register Assembly="Fenvolia.cSupport.Web" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fwc" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
<title>Remove Group</title>

</head>
<body>
<form id="frmRemove" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" EnablePartialRendering="true"></asp:ScriptManager>
<asp:Label ID="lblSelectGroup" runat="server" Text="Select Group:" />
<fw:FenvoliaDataGrid ID="viwConfigurationItemGroups" runat="server" SourceXML="~/Common/data/FenvoliaDataGridViews.xml" ViewKey="CI_GROUPS">
<Columns><fwc:RowSelectorColumn IdentifierField="Identifier" AllowSelectAll="true" /></Columns>
</fw:FenvoliaDataGrid>
<asp:Label ID="lblConfirmRemove" runat="server" Text="Confirm Remove" />
<asp:Button ID="btnConfirmRemove" runat="server" Text="Confirm Remove" />
<input type="hidden" id="txtUnprocessedIdentifiers" runat="server" />
</form>
</body>
</html>
