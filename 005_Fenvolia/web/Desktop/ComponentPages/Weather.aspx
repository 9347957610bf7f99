<%@ Page Language="C#" Inherits="Fenvolia.Desktop.ComponentPages.Weather" %>
<%@ Register Src="~/Desktop/UserControls/PortalComponentConfiguration.ascx" TagPrefix="uc" TagName="PortalComponentConfiguration" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>Weather</title>

</head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" EnablePartialRendering="true" />
<asp:UpdatePanel ID="uxupn_Weather" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:Panel ID="uxPanel_Content" runat="server" />
<asp:Panel ID="uxPanel_ServiceError" runat="server" />
<asp:Label ID="uxLabel_ServiceError" runat="server" />
<asp:Panel ID="uxPanel_ZipCodeError" runat="server" />
<asp:Label ID="uxLabel_ZipCodeError" runat="server" />
<asp:DataList ID="uxdl_Forecast" runat="server" OnItemDataBound="uxdl_Forecast_ItemDataBound" />
<asp:Button ID="uxButton_Configuration" runat="server" OnClick="uxButton_Configuration_Click" Text="Configuration" />
<input type="hidden" id="uxHidden_PortalId" runat="server" />
<asp:Button ID="uxbtn_Refresh" runat="server" Text="Refresh" />
<uc:PortalComponentConfiguration ID="uxConfiguration" runat="server" Visible="false" />
</form>
</body>
</html>
