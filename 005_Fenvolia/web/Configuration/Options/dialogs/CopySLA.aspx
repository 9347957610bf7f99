<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.Configuration.Options.dialogs.CopySLA" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>Copy SLA</title>

</head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" EnablePartialRendering="true" />
<asp:ValidationSummary ID="uxValidationSummary" runat="server" />
<asp:Label ID="Label1" runat="server" Text="New SLA:" />
<asp:TextBox ID="txtNewSLA" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtNewSLA" Display="Dynamic" ErrorMessage="*" />
<asp:CustomValidator ID="slaValidator" runat="server" OnServerValidate="slaValidator_ServerValidate" />
<asp:DropDownList ID="dllExistingSLAList" runat="server" />
<input type="submit" id="btnSave" runat="server" OnServerClick="btnSave_ServerClick" value="Save" />
</form>
</body>
</html>
