<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.Common.Dialogs.ViewRelatedDocuments" AutoEventWireup="false" %>
<%@ Register Assembly="Fenvolia" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fw" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>View Related Documents</title>

</head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" EnablePartialRendering="true"></asp:ScriptManager>
<fw:FenvoliaDataGrid ID="viwRelatedDocuments" SourceXML="~/Common/data/FenvoliaDataGridViews.xml" runat="server" />
<asp:Literal ID="ltlWindowTitle" runat="server" />
<asp:Literal ID="ltlDialogTitle" runat="server" />
<asp:Label ID="lblFiltered" runat="server" Visible="false" Text="Filtered by your permission level." />
<asp:Panel ID="uxPanel_Close" runat="server" />
<asp:Panel ID="uxPanel_OkCancel" runat="server" Visible="false">
<asp:Button ID="uxButton_Ok" runat="server" OnClick="uxButton_Ok_Click" Text="Ok" />
</asp:Panel>
<table><tr id="uxTableRow_Message" runat="server"><td>
<asp:Label ID="uxLabel_Message" runat="server" />
</td></tr></table>
</form>
</body>
</html>
