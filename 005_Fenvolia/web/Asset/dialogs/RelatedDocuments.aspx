<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.AssetPages.Dialogs.ViewRelatedDocuments" AutoEventWireup="false" %>
<%@ Register Assembly="Fenvolia.cSupport.Web" Namespace="Fenvolia.cSupport.Web.UI.WebControls" TagPrefix="cs" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>View Related Documents</title>

</head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" EnablePartialRendering="true"></asp:ScriptManager>
<cs:cSupportDataGrid ID="viwRelatedDocuments" SourceXML="~/Common/data/FenvoliaDataGridViews.xml" runat="server" />
<asp:Literal ID="ltlWindowTitle" runat="server" />
<asp:Literal ID="ltlDialogTitle" runat="server" />
<asp:Label ID="lblFiltered" runat="server" Text="Filtered" />
</form>
</body>
</html>
