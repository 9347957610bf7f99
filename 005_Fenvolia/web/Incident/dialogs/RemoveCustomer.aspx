<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.IncidentPages.Dialogs.RemoveCustomer" %>
<%@ Register Assembly="Fenvolia" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fw" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>Remove Customer</title>

</head>
<body>
<form id="frmRemoveCustomer" runat="server">
<asp:ScriptManager ID="uxScriptManager" runat="server" EnablePartialRendering="true" />
<fw:FenvoliaDataGrid ID="viwCustomersToRemove" SourceXML="~/Common/data/FenvoliaDataGridViews.xml" ViewKey="INCIDENT_ADDITIONAL_CUSTOMERS" RowClick="selectIncidentCustomer" runat="server" />
<input type="button" id="btnRemoveCustomer" runat="server" value="Remove Customer" OnServerClick="btnRemoveCustomer_OnClick" />
<input type="hidden" id="txtCustomerID" runat="server" />
<input type="hidden" id="txtNumberOfAdditionalCustomers" runat="server" />
</form>
</body>
</html>
