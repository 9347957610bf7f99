<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.Desktop.TabbedPages.QueryEngine.Manage" MasterPageFile="~/Desktop/Dock.Master" Title="Manage" %>
<%@ Register Src="~/Desktop/UserControls/QueryEngine/QueryPicker.ascx" TagPrefix="uc" TagName="QueryPicker" %>
<%@ Register Src="~/Desktop/UserControls/QueryEngine/ChartPicker.ascx" TagPrefix="uc" TagName="ChartPicker" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolderPageBody" runat="server">
<asp:UpdatePanel ID="uxUpdatePanel_ContentManager" runat="server"><ContentTemplate>
<div id="uxDiv_Help" runat="server">Pick a view or a chart to edit, copy or delete it.</div>
<asp:RadioButtonList ID="uxRadioButtonList_ContentType" runat="server" AutoPostBack="true" RepeatDirection="Horizontal" OnSelectedIndexChanged="uxRadioButtonList_ContentType_SelectedIndexChanged"><asp:ListItem Value="0" Selected="True">Views</asp:ListItem><asp:ListItem Value="1">Charts</asp:ListItem></asp:RadioButtonList>
<div id="uxDiv_QueryPicker" runat="server"><uc:QueryPicker ID="uxQueryPicker_Manager" runat="server" OnDeletedWithAssociatedCharts="uxQueryPicker_Manager_DeletedWithAssociatedCharts" /></div>
<div id="uxDiv_ChartPicker" runat="server" style="display:none"><uc:ChartPicker ID="uxChartPicker_Manager" runat="server" /></div>
<asp:Panel ID="uxPanel_AccessDenied" runat="server" Visible="false">You do not have permission to manage views or charts.</asp:Panel>
</ContentTemplate></asp:UpdatePanel>
</asp:Content>
