<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.Configuration.Options.Dialogs.SelectAsset" %>
<%@ Register Assembly="Fenvolia" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fw" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>Select Asset</title>

</head>
<body>
<form id="frmSelectAsset" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" EnablePartialRendering="true"></asp:ScriptManager>
<fw:FenvoliaDataGrid ID="viwAssets" SourceXML="~/Common/data/FenvoliaDataGridViews.xml" runat="server" />
<span id="uxSpanOkButton" runat="server">
<asp:Button ID="uxButtonOk" runat="server" OnClick="uxButtonOk_Click" Text="Ok" />
</span>
<input type="hidden" id="hidRunAutoAssetCreate" runat="server" />
</form>
</body>
</html>
