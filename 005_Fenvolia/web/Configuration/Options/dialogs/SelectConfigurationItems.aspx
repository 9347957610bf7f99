<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.Configuration.Options.Dialogs.SelectConfigurationItem" %>
<%@ Register Src="~/Common/userControls/ConfigurationItemSelect.ascx" TagPrefix="uc" TagName="ConfigurationItemSelect" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>Select Configuration Item</title>

</head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager" runat="server" EnablePartialRendering="true" />
<asp:Label ID="uxLabel_Header" runat="server" Text="Select Configuration Items" />
<uc:ConfigurationItemSelect ID="uxConfigurationItemSelect" runat="server" MultipleSelect="true" SearchSettingsCookieName="ConfigurationItemSearchSettings" />
<asp:Button ID="uxButton_OK" runat="server" OnClick="uxButton_OK_Click" Text="OK" />
<asp:Button ID="uxButton_Cancel" runat="server" Text="Cancel" />
</form>
</body>
</html>
