<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.Configuration.Options.Dialogs.SelectSkillset" AutoEventWireup="false" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>Select Skillset</title>

</head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" EnablePartialRendering="true"></asp:ScriptManager>
<asp:DropDownList ID="ddlCat1" runat="server" />
<asp:DropDownList ID="ddlCat2" runat="server" />
<asp:DropDownList ID="ddlCat3" runat="server" />
<asp:DropDownList ID="ddlCat4" runat="server" />
<asp:DropDownList ID="ddlCat5" runat="server" />
<asp:Label ID="lblCat1" runat="server" Text="Category 1:" />
<asp:Label ID="lblCat2" runat="server" Text="Category 2:" />
<asp:Label ID="lblCat3" runat="server" Text="Category 3:" />
<asp:Label ID="lblCat4" runat="server" Text="Category 4:" />
<asp:Label ID="lblCat5" runat="server" Text="Category 5:" />
<input type="hidden" id="txtHasCallScript" runat="server" />
<asp:DropDownList ID="ddlSkill" runat="server" />
<asp:Label ID="lblSkill" runat="server" Text="Skill:" />
<input type="button" id="btnOk" runat="server" value="Ok" />
<input type="button" id="btnCancel" runat="server" value="Cancel" />
</form>
</body>
</html>
