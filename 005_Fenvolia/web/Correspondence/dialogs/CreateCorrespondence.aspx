<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.Correspondence.Dialogs.CreateCorrespondence" AutoEventWireup="false" %>
<%@ Register Assembly="Fenvolia" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fw" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>Create Correspondence</title>

</head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" EnablePartialRendering="true"></asp:ScriptManager>
<fw:FenvoliaDataGrid ID="viwCorrespondenceTemplates" SourceXML="~/Common/data/FenvoliaDataGridViews.xml" ViewKey="CORRESPONDENCE_TEMPLATE_SELECT" RowClick="createCorrespondenceFromTemplate" runat="server" />
<input type="hidden" id="txtSelectedIdentifiers" runat="server" />
<input type="hidden" id="txtModule" runat="server" />
<input type="hidden" id="txtCustomerID" runat="server" />
<input type="hidden" id="txtIncidentID" runat="server" />
<input type="hidden" id="txtProblemID" runat="server" />
<input type="hidden" id="txtPurchaseID" runat="server" />
<input type="hidden" id="txtServiceContractID" runat="server" />
<input type="hidden" id="txtConfigurationItemID" runat="server" />
<input type="hidden" id="txtChangeID" runat="server" />
<input type="hidden" id="txtRepEmail" runat="server" />
</form>
</body>
</html>
