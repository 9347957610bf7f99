<%@ Page Language="C#" Inherits="Fenvolia.Desktop.ComponentPages.QueryChartViewer" %>
<%@ Register Src="~/Desktop/UserControls/PortalComponentConfiguration.ascx" TagPrefix="uc" TagName="PortalComponentConfiguration" %>
<%@ Register Assembly="System.Web.DataVisualization" Namespace="System.Web.UI.DataVisualization.Charting" TagPrefix="chart" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>Query Chart Viewer</title>

</head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="scriptManager" runat="server" EnablePartialRendering="true" />
<asp:Panel ID="uxPanel_Content" runat="server">
<div id="uxDiv_NotificationBar" runat="server"></div>
<div id="VisifireChartContainer" runat="server"></div>
<asp:UpdatePanel ID="uxUpdatePanel_AspNetChart" runat="server"><ContentTemplate>
<chart:Chart ID="uxChart" runat="server" />
</ContentTemplate></asp:UpdatePanel></asp:Panel>
<input type="hidden" id="uxHidden_PortalId" runat="server" />
<asp:Button ID="uxbtn_Refresh" runat="server" Text="Refresh" style="display:none" />
<asp:HiddenField ID="uxHiddenField_ChartColumn" runat="server" OnValueChanged="uxHiddenField_ChartColumn_ValueChanged" />
<asp:HiddenField ID="uxHiddenField_ChartColumn2" runat="server" />
<asp:HiddenField ID="uxHiddenField_ChartFilterColumn" runat="server" />
<asp:HiddenField ID="uxHiddenField_QueryId" runat="server" />
<asp:HiddenField ID="uxHiddenField_DatePart" runat="server" />
<asp:HiddenField ID="uxHiddenField_IsCloudChart" runat="server" />
<asp:HiddenField ID="uxHiddenField_IsSilverlightChart" runat="server" />
<asp:HiddenField ID="uxHiddenField_IsVisifireChart" runat="server" />
<asp:HiddenField ID="uxHiddenField_AspNetChartHeight" runat="server" Value="0" />
<asp:HiddenField ID="uxHiddenField_AspNetChartWidth" runat="server" Value="0" />
<asp:HiddenField ID="uxHiddenField_ClickedResizeButton" runat="server" />
<asp:Button ID="uxButton_ResizeAspNetChart" runat="server" OnClick="uxButton_ResizeAspNetChart_Click" Text="Resize Asp Net Chart" style="display:none" />
<asp:UpdatePanel ID="uxUpdatePanel_Configuration" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:UpdatePanel ID="uxUpdatePanel_HiddenFields" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:HiddenField ID="uxHiddenField_NeedsSilverlightPostBack" runat="server" Value="false" />
<asp:Button ID="uxButton_Configuration" runat="server" OnClick="uxButton_Configuration_Click" Text="Configuration" style="display:none" />
<asp:Button ID="uxButton_DisableSilverlightCharts" runat="server" OnClick="uxButton_DisableSilverlightCharts_Click" Text="Disable Silverlight Charts" style="display:none" />
<uc:PortalComponentConfiguration ID="uxConfiguration" runat="server" Visible="false" />
</form>
</body>
</html>
