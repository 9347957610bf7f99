<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.IncidentPages.Dialogs.AssignCustomerToIncident" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>Assign Customer To Incident</title>

</head>
<body>
<form id="frmAssignCustomerToIncident" runat="server">
<asp:ScriptManager ID="uxScriptManager" runat="server" EnablePartialRendering="true" />
<asp:RadioButton ID="rbNo" runat="server" GroupName="AssignCustomer" Text="No" />
<asp:RadioButton ID="rbReplace" runat="server" GroupName="AssignCustomer" Text="Replace" />
<asp:RadioButton ID="rbAddAdditional" runat="server" GroupName="AssignCustomer" Text="Add Additional" />
<input type="button" id="btnAddAdditionalCustomer" runat="server" value="Add Additional Customer" OnServerClick="btnAddAdditionalCustomer_OnClick" />
<input type="hidden" id="txtTicketNumber" runat="server" />
<input type="hidden" id="txtCustomerID" runat="server" />
</form>
</body>
</html>
