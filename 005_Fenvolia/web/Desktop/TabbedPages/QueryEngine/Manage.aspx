<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.Desktop.TabbedPages.QueryEngine.Manage" MasterPageFile="~/Desktop/Dock.Master" Title="Manage" %>
<%@ Register Src="~/Desktop/UserControls/QueryEngine/QueryPicker.ascx" TagPrefix="uc" TagName="QueryPicker" %>
<%@ Register Src="~/Desktop/UserControls/QueryEngine/ChartPicker.ascx" TagPrefix="uc" TagName="ChartPicker" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolderPageBody" runat="server">
<uc:QueryPicker ID="uxQueryPicker_Manager" runat="server" OnDeletedWithAssociatedCharts="uxQueryPicker_Manager_DeletedWithAssociatedCharts" />
<uc:ChartPicker ID="uxChartPicker_Manager" runat="server" />
<asp:UpdatePanel ID="uxUpdatePanel_ContentManager" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<div id="uxDiv_Help" runat="server"></div>
<asp:RadioButtonList ID="uxRadioButtonList_ContentType" runat="server" OnSelectedIndexChanged="uxRadioButtonList_ContentType_SelectedIndexChanged" />
<div id="uxDiv_QueryPicker" runat="server"></div>
<div id="uxDiv_ChartPicker" runat="server"></div>
<asp:Panel ID="uxPanel_AccessDenied" runat="server" />
</asp:Content>
