<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.Common.AssetPages.Dialogs.DeleteScanComparison" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>Delete Scan Comparison</title>

</head>
<body>
<form id="uxForm_DeleteScanComparison" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" EnablePartialRendering="true"></asp:ScriptManager>
<table><tr><td id="uxtd_Delete" runat="server"></td></tr></table>
<asp:Label ID="uxlbl_MultipleDelete" runat="server" Text="OK to delete the selected scan comparisons?" />
<asp:Button ID="uxButton_ConfirmDelete" runat="server" OnClick="uxButton_ConfirmDelete_Click" Text="Confirm Delete" />
<asp:Button ID="uxButton_DenyDelete" runat="server" Text="Deny Delete" />
<input type="hidden" id="txtSelectedIdentifiers" runat="server" />
</form>
</body>
</html>
