<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Configuration.Options.Resources.CustomFieldsIframe" %>
<%@ Register Assembly="Fenvolia" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fw" %>
<%@ Register Assembly="Fenvolia.cSupport.Web" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fwc" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>Custom Fields Iframe</title>

</head>
<body>
<form id="frmCustomFieldsIframe" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" EnablePartialRendering="true"></asp:ScriptManager>
<asp:Label ID="lblAdd" runat="server" />
<a id="DeleteCustomFields" runat="server"></a>
<iframe id="idViewFrame" runat="server" frameborder="0"></iframe>
<fw:FenvoliaDataGrid ID="viwCustomFields" SourceXML="~/Common/data/FenvoliaDataGridViews.xml" ViewKey="CUSTOM_FIELDS" runat="server">
<Columns><fwc:RowSelectorColumn IdentifierField="ID" AllowSelectAll="true" /></Columns>
</fw:FenvoliaDataGrid>
<input type="hidden" id="txtCustFieldCollID" runat="server" />
<input type="button" id="btnPerformDelete" runat="server" OnServerClick="btnPerformDelete_ServerClick" value="Perform Delete" />
</form>
</body>
</html>
