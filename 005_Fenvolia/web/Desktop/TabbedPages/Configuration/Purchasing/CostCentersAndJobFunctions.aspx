<%@ Page Language="C#" Inherits="Fenvolia.Desktop.TabbedPages.Configuration.Purchasing.CostCentersAndJobFunctions" MasterPageFile="~/Desktop/MasterPages/Configuration.Master" Title="Cost Centers And Job Functions" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<%@ Register Src="~/Common/userControls/CostCenterViewer.ascx" TagPrefix="uc" TagName="CostCenterViewer" %>
<%@ Register Src="~/Common/userControls/JobFunctionViewer.ascx" TagPrefix="uc" TagName="JobFunctionViewer" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolderPageBody" runat="server">
<telerik:RadTabStrip ID="uxRadTabStrip" runat="server" MultiPageID="uxRadMultiPage1" SelectedIndex="0"><Tabs><telerik:RadTab Text="Cost Centers" PageViewID="uxPageViewCostCenters" /><telerik:RadTab Text="Job Functions" PageViewID="uxPageViewJobFunctions" /></Tabs></telerik:RadTabStrip>
<telerik:RadMultiPage ID="uxRadMultiPage1" runat="server">
<telerik:RadPageView ID="uxPageViewCostCenters" runat="server">
<uc:CostCenterViewer ID="uxCostCenterViewer" runat="server" />
</telerik:RadPageView>
<telerik:RadPageView ID="uxPageViewJobFunctions" runat="server">
<uc:JobFunctionViewer ID="uxJobFunctionViewer" runat="server" />
</telerik:RadPageView>
</telerik:RadMultiPage>
</asp:Content>
