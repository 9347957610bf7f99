<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.Common.dialogs.SelectWorkItem" %>
<%@ Register Src="~/Common/userControls/WorkItemSelect.ascx" TagPrefix="uc" TagName="WorkItemSelect" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
<title>Select Work Item</title>

</head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager" runat="server" EnablePartialRendering="true" />
<div id="uxDiv_Header" runat="server"></div>
<asp:Panel ID="uxPanel_ExistingServiceContract" runat="server">
<asp:UpdatePanel ID="UpdatePanel" runat="server"><ContentTemplate>
<uc:WorkItemSelect ID="uxWorkItemSelect" runat="server" SearchSettingsCookieName="WorkItemSearchSettings" />
</ContentTemplate></asp:UpdatePanel></asp:Panel>
<asp:Button ID="uxButton_OK" runat="server" OnClick="uxButton_OK_Click" Text="OK" />
<asp:Button ID="uxButton_Cancel" runat="server" Text="Cancel" />
</form>
</body>
</html>
