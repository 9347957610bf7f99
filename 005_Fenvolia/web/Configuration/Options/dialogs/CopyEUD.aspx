<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.Configuration.Options.dialogs.CopyEUD" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>Copy EUD</title>

</head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" EnablePartialRendering="true" />
<asp:ValidationSummary ID="uxValidationSummary" runat="server" />
<asp:Label ID="Label1" runat="server" Text="New URL:" />
<asp:TextBox ID="txtNewURL" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtNewURL" Display="Dynamic" ErrorMessage="*" />
<asp:CustomValidator ID="eudURLValidator" runat="server" ControlToValidate="txtNewURL" OnServerValidate="eudURLValidator_ServerValidate" />
<asp:DropDownList ID="dllExistingEudList" runat="server" />
<input type="submit" id="btnSave" runat="server" OnServerClick="btnSave_ServerClick" value="Save" />
</form>
</body>
</html>
