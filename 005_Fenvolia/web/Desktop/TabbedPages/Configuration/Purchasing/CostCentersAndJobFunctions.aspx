<%@ Page Language="C#" Inherits="Fenvolia.Desktop.TabbedPages.Configuration.Purchasing.CostCentersAndJobFunctions" MasterPageFile="~/Desktop/MasterPages/Configuration.Master" Title="Cost Centers And Job Functions" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<%@ Register Src="~/Common/userControls/CostCenterViewer.ascx" TagPrefix="uc" TagName="CostCenterViewer" %>
<%@ Register Src="~/Common/userControls/JobFunctionViewer.ascx" TagPrefix="uc" TagName="JobFunctionViewer" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolderPageBody" runat="server">
<telerik:RadTabStrip ID="uxRadTabStrip" runat="server" />
<telerik:RadMultiPage ID="uxRadMultiPage1" runat="server"><telerik:RadPageView ID="uxPageViewCostCenters" runat="server"></telerik:RadPageView><telerik:RadPageView ID="uxPageViewJobFunctions" runat="server"></telerik:RadPageView></telerik:RadMultiPage>
<uc:CostCenterViewer ID="uxCostCenterViewer" runat="server" />
<uc:JobFunctionViewer ID="uxJobFunctionViewer" runat="server" />
</asp:Content>
