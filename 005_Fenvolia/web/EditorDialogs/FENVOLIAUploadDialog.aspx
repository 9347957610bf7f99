<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.EditorDialogs.FENVOLIAUploadDialog" AutoEventWireup="false" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>FENVOLIAUpload Dialog</title>
<script type="text/javascript" src="../Common/script/cSupport.js"></script>

</head>
<body>
<form id="form1" runat="server">
<telerik:RadScriptManager ID="RadScriptManager1" runat="server" />
<telerik:RadAjaxManager ID="RadAjaxManager1" runat="server" />
<asp:Panel ID="uxPanel_Image" runat="server" />
<telerik:RadUpload ID="RadUpload1" runat="server" />
<asp:Button ID="uxButton_Submit" runat="server" Text="Submit" />
<input type="hidden" id="hiddenField" runat="server" />
<asp:Label ID="ScriptLabel" runat="server" />
<input type="checkbox" id="uxCheckbox_Overwrite" runat="server" />
<asp:Panel ID="uxPanel_Folder" runat="server" />
<asp:TextBox ID="uxTextBox_FolderName" runat="server" />
<asp:Button ID="uxButton_OK" runat="server" Text="OK" />
<asp:Button ID="uxButton_Cancel" runat="server" Text="Cancel" />
<asp:HiddenField ID="uxHiddenField_SelectedFolder" runat="server" />
</form>
</body>
</html>
