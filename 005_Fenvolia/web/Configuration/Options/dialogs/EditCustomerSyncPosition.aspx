<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.Configuration.Options.dialogs.EditCustomerSyncPosition" AutoEventWireup="false" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>Edit Customer Sync Position</title>

</head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" EnablePartialRendering="true"></asp:ScriptManager>
<asp:Label ID="lblSource" runat="server" Text="Source:" />
<asp:TextBox ID="txtSource" runat="server" />
<asp:Label ID="lblPos" runat="server" Text="Position:" />
<asp:DropDownList ID="ddlPos" runat="server"><asp:ListItem Value="1">1</asp:ListItem><asp:ListItem Value="2">2</asp:ListItem><asp:ListItem Value="3">3</asp:ListItem><asp:ListItem Value="4">4</asp:ListItem><asp:ListItem Value="5">5</asp:ListItem><asp:ListItem Value="6">6</asp:ListItem><asp:ListItem Value="7">7</asp:ListItem><asp:ListItem Value="8">8</asp:ListItem></asp:DropDownList>
<input type="button" id="btnSubmit" runat="server" value="Submit" />
<input type="hidden" id="txtID" runat="server" />
</form>
</body>
</html>
