<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.Configuration.Options.dialogs.EditCustomerSyncPosition" AutoEventWireup="false" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>Edit Customer Sync Position</title>

</head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" EnablePartialRendering="true"></asp:ScriptManager>
<asp:Label ID="lblSource" runat="server" />
<asp:TextBox ID="txtSource" runat="server" />
<asp:Label ID="lblPos" runat="server" />
<asp:DropDownList ID="ddlPos" runat="server" />
<input type="button" id="btnSubmit" runat="server" value="Submit" />
<input type="hidden" id="txtID" runat="server" />
</form>
</body>
</html>
