<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.DesktopPages.Dialogs.ExportOptions" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>Export Options</title>

</head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="uxScriptManager" runat="server" EnablePartialRendering="true" />
<asp:UpdatePanel ID="uxUpdatePanel" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:RadioButtonList ID="uxRadioButtonList_ExportOptions" runat="server" OnSelectedIndexChanged="uxRadioButtonList_ExportOptions_SelectedIndexChanged"><asp:ListItem Value="0">0</asp:ListItem><asp:ListItem Value="1">1</asp:ListItem><asp:ListItem Value="2">2</asp:ListItem></asp:RadioButtonList>
<asp:DropDownList ID="uxDropDownList_From" runat="server" OnSelectedIndexChanged="uxDropDownList_From_SelectedIndexChanged" />
<asp:Label ID="uxLabel_To" runat="server" />
<asp:DropDownList ID="uxDropDownList_To" runat="server" />
<asp:DropDownList ID="uxDropDownList_ExportFormat" runat="server" />
<asp:Button ID="uxButton_Submit" runat="server" Text="Submit" />
<asp:Button ID="uxButton_Cancel" runat="server" Text="Cancel" />
<asp:HiddenField ID="uxHiddenField_PageSize" runat="server" />
<asp:HiddenField ID="uxHiddenField_RecordCount" runat="server" />
</form>
</body>
</html>
