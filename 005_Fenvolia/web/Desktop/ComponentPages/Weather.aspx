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
<asp:UpdatePanel ID="uxupn_Weather" runat="server"><ContentTemplate>
<asp:Panel ID="uxPanel_Content" runat="server">
<asp:Panel ID="uxPanel_ServiceError" runat="server" Visible="false"><asp:Label ID="uxLabel_ServiceError" runat="server" Text="The weather service cannot be reached." /></asp:Panel>
<asp:Panel ID="uxPanel_ZipCodeError" runat="server" Visible="false"><asp:Label ID="uxLabel_ZipCodeError" runat="server" Text="No forecast was found for this ZIP code. Configure the component with another." /></asp:Panel>
<asp:DataList ID="uxdl_Forecast" runat="server" RepeatDirection="Horizontal" OnItemDataBound="uxdl_Forecast_ItemDataBound">
<ItemTemplate>
<div><%# Eval("Day") %></div>
<img src='<%# Eval("WeatherImage") %>' alt='<%# Eval("Day") %>' />
<div><asp:Label ID="HighLabel" runat="server" /></div>
<div><asp:Label ID="LowLabel" runat="server" /></div>
<div><a id="uxa_Yahoo" runat="server" target="_blank">Yahoo!</a> <a id="uxa_WeatherCom" runat="server" target="_blank">weather.com</a></div>
</ItemTemplate>
</asp:DataList>
</asp:Panel>
<asp:Button ID="uxButton_Configuration" runat="server" OnClick="uxButton_Configuration_Click" Text="Configuration" style="display:none" />
<input type="hidden" id="uxHidden_PortalId" runat="server" />
<asp:Button ID="uxbtn_Refresh" runat="server" Text="Refresh" style="display:none" />
<uc:PortalComponentConfiguration ID="uxConfiguration" runat="server" Visible="false" />
</ContentTemplate></asp:UpdatePanel>
</form>
</body>
</html>
